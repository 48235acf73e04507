/*
 * Menu subclass exposing the base item collection through Items; its constructor passes all
 * arguments to the base unchanged.
 */
using VO;
using XSharp;
using Internal = XSharp.Internal;

public class menShell : menShell_vo
{
	protected object oOwner;
	private __Array aRegItems;
	protected SEToolBarConfig _oConfig;
	protected menPopup_ToolbarConfig _oContext;

	public override __Usual Items => aItem;

	[Internal.ClipperCallingConvention( new string[]{"oOwner"} )]
	public menShell(params __Usual[] a) : base(a)
	{
	}
}
