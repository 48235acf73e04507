/*
 * Holds an ordered list of JsonValue items with 1-based positions, and the constructor starts it
 * empty through Clear. Add and SetJson store an object that passes the IsInstanceOf test as it is
 * and wrap anything else in a new JsonValue. GetJson reads an item back by position. Remove
 * deletes an item and shrinks the array, so Size always equals the item count.
 */
using XSharp;

public class JsonArray : XSharp.VObject {
	public virtual uint Size {
		get {
			// Comes straight from ALen, so it is 0 after Clear.
			return checked((uint)(XSharp.RT.Functions.ALen(this.aJsonValues)));
		}
	}
	public __Array aJsonValues;
	public virtual JsonValue Add(XSharp.__Usual uValue)
	{
		JsonValue oJsonValue;
		if (XSharp.RT.Functions.IsObject(uValue))
		{
			// An object that passes this test is stored as the same instance, so later edits
			// through the returned reference show up in the array.
			if (XSharp.RT.Functions.IsInstanceOf(XSharp.__Usual.ToObject(uValue), m._jsonvalue))
			{
				oJsonValue = (JsonValue)XSharp.__Usual.ToObject(uValue);
			}
			else
			{
				oJsonValue = new JsonValue(uValue);
			}
		}
		else
		{
			oJsonValue = new JsonValue(uValue);
		}
		XSharp.RT.Functions.AAdd(this.aJsonValues, oJsonValue);
		return oJsonValue;
	}
	public virtual void Clear()
	{
		this.aJsonValues = new __Array(new XSharp.__Usual[]{});
	}
	public virtual JsonValue GetJson(uint dwIndex)
	{
		JsonValue oJsonValue;
		oJsonValue = null;
		// Position 0, or any position above the current length, returns null instead of throwing;
		// a valid position n reads slot n-1.
		if (!((dwIndex < 1) || (dwIndex > XSharp.RT.Functions.ALen(this.aJsonValues))))
		{
			oJsonValue = (JsonValue)XSharp.__Usual.ToObject(this.aJsonValues[(int)(dwIndex - 1)]);
		}
		return oJsonValue;
	}
	[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
	public JsonArray([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] a)
	{
		if (a != null){}
		this.Clear();
	}
	public virtual bool Remove(uint dwIndex)
	{
		bool lRemoved;
		uint dwSize;
		lRemoved = false;
		dwSize = XSharp.RT.Functions.ALen(this.aJsonValues);
		if (!((dwIndex < 1) || (dwIndex > dwSize)))
		{
			// ADel shifts later items left and leaves an empty last slot, which ASize then trims;
			// for example, removing 2 from [a,b,c] gives [a,c].
			XSharp.RT.Functions.ADel(this.aJsonValues, dwIndex);
			XSharp.RT.Functions.ASize(this.aJsonValues, checked(dwSize - 1));
			lRemoved = true;
		}
		return lRemoved;
	}
	public virtual JsonValue SetJson(uint dwIndex, JsonValue uValue)
	{
		JsonValue oJsonValue;
		oJsonValue = null;
		if (!((dwIndex < 1) || (dwIndex > XSharp.RT.Functions.ALen(this.aJsonValues))))
		{
			if (XSharp.RT.Functions.IsObject((XSharp.__Usual)uValue))
			{
				if (XSharp.RT.Functions.IsInstanceOf(uValue, m._jsonvalue))
				{
					oJsonValue = uValue;
				}
				else
				{
					oJsonValue = new JsonValue((XSharp.__Usual)uValue);
				}
			}
			else
			{
				oJsonValue = new JsonValue((XSharp.__Usual)uValue);
			}
			// Replaces the item in place; an out-of-range position leaves the array unchanged and
			// returns null.
			this.aJsonValues[(int)(dwIndex - 1)] = oJsonValue;
		}
		return oJsonValue;
	}}
