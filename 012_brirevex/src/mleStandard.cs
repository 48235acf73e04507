/*
 * Extends the multi-line edit so that choosing a context menu entry pastes that entry's caption,
 * with each ";" turned into a line break. The Apps key, or Shift+F1, opens the context menu at the
 * control's origin. The background brush follows focus and read-only state: the focus brush only
 * while focused and editable, and the not-focus brush otherwise, including right after ReadOnly is
 * set.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

/// <summary>
/// The Standard Multi Line Edit Control
/// </summary>
public partial class mleStandard : MultiLineEdit {
	public override __Usual ReadOnly {
		set {
			base.ReadOnly = value;
			// Setting ReadOnly always resets the not-focus brush; FocusChange chooses the brush
			// again on the next focus event.
			this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushnotfocus);
		}
	}

	/// <summary>
	/// Pastes the caption of the chosen context menu entry, one line per ";"
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Dispatch(params __Usual[] args) {
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		object oEventObject = __Usual.ToObject(oEvent);
		__Usual nMessage = IVarGet(oEventObject, "message");
		if (nMessage == WM_COMMAND) {
			// A high word of zero with lParam zero marks a menu command rather than a control
			// notification; the low word is the menu item ID used to look up the hyperlabel below.
			if (XSharp.Core.Functions.HiWord((uint)IVarGet(oEventObject, "wParam")) == 0 && IVarGet(oEventObject, "lParam") == 0) {
				// If the character at the selection start is not blank, a leading space is pasted
				// so the caption does not run into the existing text.
				if (!Empty(SubStr(this.TextValue, IVarGet(__Usual.ToObject(this.Selection), "start"), 1))) {
					__Usual oHyper = Send(this.ContextMenu, "hyperLabel", XSharp.Core.Functions.LoWord((uint)IVarGet(oEventObject, "wParam")));
					this.Paste(string.Concat(" ", StrTran(IVarGet(__Usual.ToObject(oHyper), "caption"), ";", "\r\n")));
				} else {
					__Usual oHyper = Send(this.ContextMenu, "hyperLabel", XSharp.Core.Functions.LoWord((uint)IVarGet(oEventObject, "wParam")));
					this.Paste(StrTran(IVarGet(__Usual.ToObject(oHyper), "caption"), ";", "\r\n"));
				}
			}
		} else if (nMessage == WM_KEYDOWN) {
			if (IVarGet(oEventObject, "wParam") == VK_APPS || IVarGet(oEventObject, "wParam") == VK_F1 && GetKeyState(VK_SHIFT) < 0) {
				if (__Usual.ToObject(this.ContextMenu) != null) {
					Send(this.ContextMenu, "showAsPopup", this, this.Origin);
				}
			}
		}
		// Every message, handled or not, still reaches the base dispatcher.
		return base.Dispatch(oEvent);
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual FocusChange(params __Usual[] args) {
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		base.FocusChange(oEvent);
		if ((bool)IVarGet(__Usual.ToObject(oEvent), "gotFocus") && !(bool)((VO.Control)this).ReadOnly) {
			this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushfocus);
		} else {
			this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushnotfocus);
		}
		return default(__Usual);
	}
}
