/*
 * Stores key/value pairs as two parallel arrays, keys in aStrKeys and JsonValue items in
 * aJsonValues, so position n in one matches position n in the other. Add, Clear and Remove each
 * update both arrays together. Add does not check for an existing key, so duplicate keys are
 * allowed: a string lookup finds the first match, AllValuesForKey returns all matches and Remove
 * drops only the first. For a missing key, or a position outside 1..Size, the getters return null,
 * an empty string or NIL.
 */
using XSharp;

public class JsonObject : XSharp.VObject {
	protected __Array aStrKeys;
	/// <summary>
	/// Returns the stored key array itself; editing it without aJsonValues would break the pairing
	/// by position.
	/// </summary>
	public virtual __Array AllKeys {
		get {
			return this.aStrKeys;
		}
	}
	public virtual uint Size {
		get {
			return XSharp.RT.Functions.ALen(this.aStrKeys);
		}
	}
	protected __Array aJsonValues;
	public virtual JsonValue Add(string cKey, XSharp.__Usual uValue)
	{
		JsonValue oJsonValue = null;
		object oJson;
		bool lNew;
		lNew = true;
		if (XSharp.RT.Functions.IsObject(uValue))
		{
			oJson = XSharp.__Usual.ToObject(uValue);
			if (XSharp.RT.Functions.IsInstanceOf(oJson, m._jsonvalue))
			{
				lNew = false;
				oJsonValue = (JsonValue)oJson;
			}
		}
		if (lNew)
		{
			oJsonValue = new JsonValue(new XSharp.__Usual[] { uValue});
		}
		XSharp.RT.Functions.AAdd(this.aStrKeys, cKey);
		XSharp.RT.Functions.AAdd(this.aJsonValues, oJsonValue);
		return oJsonValue;
	}
	public virtual void AddArray(__Array aKeys, __Array aValues)
	{
		uint n;
		uint dwSizeKeys;
		uint dwSizeValues;
		dwSizeKeys = XSharp.RT.Functions.ALen(aKeys);
		dwSizeValues = XSharp.RT.Functions.ALen(aValues);
		n = 1;
		// The number of keys drives the loop: with 3 keys and 2 values the third key gets NIL, and
		// values past the last key are ignored.
		while (n <= dwSizeKeys)
		{
			if (n <= dwSizeValues)
			{
				this.Add((string)(aKeys[(int)(n - 1)]), aValues[(int)(n - 1)]);
			}
			else
			{
				this.Add((string)(aKeys[(int)(n - 1)]), XSharp.__Usual._NIL);
			}
			n = n + 1;
		}
		return ;
	}
	public virtual __Array AllValuesForKey(string cKey)
	{
		__Array aResults;
		uint n;
		uint aSize;
		aResults = new __Array(new XSharp.__Usual[]{});
		aSize = XSharp.RT.Functions.ALen(this.aStrKeys);
		n = 1;
		while (n <= aSize)
		{
			// Collects every value whose key equals cKey, in the order they were added; an unknown
			// key gives an empty array.
			if (this.aStrKeys[(int)(n - 1)] == cKey)
			{
				XSharp.RT.Functions.AAdd(aResults, this.aJsonValues[(int)(n - 1)]);
			}
			n = n + 1;
		}
		return aResults;
	}
	public virtual void Clear()
	{
		this.aStrKeys = new __Array(new XSharp.__Usual[]{});
		this.aJsonValues = new __Array(new XSharp.__Usual[]{});
		return ;
	}
	public virtual JsonValue GetJsonValue(XSharp.__Usual uKeyOrIndex)
	{
		uint dwIndex;
		string cKey;
		JsonValue oJsonValue;
		cKey = "";
		dwIndex = 0;
		oJsonValue = null;
		if (XSharp.RT.Functions.IsString(uKeyOrIndex))
		{
			cKey = XSharp.RT.Functions.AsString(uKeyOrIndex);
			// AScan returns the first matching position, or 0 if there is none, and 0 falls
			// through to a null result below.
			dwIndex = XSharp.RT.Functions.AScan(this.aStrKeys, cKey);
		}
		else
		{
			// Any value that is not a string is converted to a 1-based position.
			dwIndex = (uint)(uKeyOrIndex);
		}
		if (!((dwIndex <= 0) || (dwIndex > XSharp.RT.Functions.ALen(this.aJsonValues))))
		{
			oJsonValue = (JsonValue)XSharp.__Usual.ToObject(this.aJsonValues[(int)(dwIndex - 1)]);
		}
		return oJsonValue;
	}
	public virtual XSharp.__Usual GetString(XSharp.__Usual uKeyOrIndex)
	{
		JsonValue oJsonValue;
		string cRetVal;
		cRetVal = "";

		cRetVal = "";
		oJsonValue = this.GetJsonValue(uKeyOrIndex);
		if (!(oJsonValue == null))
		{
			cRetVal = oJsonValue.ValAsString;
		}
		return (XSharp.__Usual)cRetVal;
	}
	public virtual XSharp.__Usual GetUsual(XSharp.__Usual uKeyOrIndex)
	{
		JsonValue oJsonValue;
		XSharp.__Usual uRetVal;
		uRetVal = XSharp.__Usual._NIL;
		oJsonValue = this.GetJsonValue(uKeyOrIndex);
		if (!(oJsonValue == null))
		{
			uRetVal = oJsonValue.ValAsUsual;
		}
		return uRetVal;
	}
	[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
	public JsonObject([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] a)
	{
		if (a != null){}
		this.Clear();
	}
	public virtual bool Remove(string cKey)
	{
		bool lRemoved;
		uint n;
		uint dwSize;
		lRemoved = false;
		n = XSharp.RT.Functions.AScan(this.aStrKeys, cKey);
		if (n > 0)
		{
			dwSize = XSharp.RT.Functions.ALen(this.aStrKeys);
			// Both arrays are deleted at, and shrunk by, the same position so keys and values stay
			// aligned; dwSize is read once because the two arrays share a length.
			XSharp.RT.Functions.ADel(this.aStrKeys, n);
			XSharp.RT.Functions.ADel(this.aJsonValues, n);
			XSharp.RT.Functions.ASize(this.aStrKeys, checked(dwSize - 1));
			XSharp.RT.Functions.ASize(this.aJsonValues, checked(dwSize - 1));
			lRemoved = true;
		}
		return lRemoved;
	}
}
