/*
 * Holds one text string for an SEMenuList entry: Refresh shows MenuItemText as the label, and
 * AddItem compares TextValue to find duplicates.
 */
using XSharp;
using XSharp.Internal;

public class SEMenuListItem
{
	protected string _cTextValue;

	public virtual string MenuItemText
	{
		get { return _cTextValue; }
	}

	public virtual string TextValue
	{
		get { return _cTextValue; }
		set { _cTextValue = value; }
	}

	[ClipperCallingConvention(new string[] { "cItemText" })]
	public SEMenuListItem(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual cItemText = pCount >= 1 ? args[0] : __Usual._NIL;
		this.TextValue = (string)cItemText;
	}
}
