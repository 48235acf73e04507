/*
 * When an edit control in this window gains focus, the description of its hyperlabel is written to
 * the status bar of the owner's shell. Nothing is written if either the status bar or the
 * hyperlabel is missing.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public class subWindow : dtaAbstract {
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual EditFocusChange(params __Usual[] args) {
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		base.EditFocusChange(oEvent);
		if ((bool)IVarGet(__Usual.ToObject(oEvent), "gotFocus")) {
			// The shell is looked up from this window's owner.
			object oStatusBar = __Usual.ToObject(IVarGet(brirevex.Functions.GetShell(__Usual.ToObject(this.Owner)), "statusBar"));
			object oHyperLabel = __Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "hyperLabel"));
			if (oStatusBar != null && oHyperLabel != null) {
				IVarPut(oStatusBar, "controlText", IVarGet(oHyperLabel, "description"));
			}
		}
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { "oOwner", "nCtrlID", "oServer" })]
	public subWindow(params __Usual[] args) : base(args) {
	}
}
