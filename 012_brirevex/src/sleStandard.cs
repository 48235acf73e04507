/*
 * Extends the single-line edit with per-key blocks, a right-click block, and when/valid blocks
 * that run on focus gain and loss; a failing valid block marks the owner invalid and pulls focus
 * back. Data binding writes through FIELDPUT or a get/set block, and reads through FIELDGET with
 * strings trimmed, or seeds an empty value from the field spec type. Up, Down and Enter move
 * between dialog controls by posting WM_NEXTDLGCTL. Focus changes set the background brush, the
 * overwrite mode and the selection. SetKey and SetRightMouseKey register the blocks that KeyUp and
 * MouseButtonDown later run.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

public partial class sleStandard : SingleLineEdit {
	/// <summary>
	/// Window that receives the WM_NEXTDLGCTL messages posted for Up, Down and Enter.
	/// </summary>
	protected unsafe void* _hHandle;
	/// <summary>
	/// List of {key code, block} pairs appended by SetKey and searched by KeyUp.
	/// </summary>
	protected __Array _aSetKey;
	protected Codeblock _bMouseRight;
	protected Codeblock _bWhen;
	protected Codeblock _bValid;

	public override __Usual Picture {
		set {
			base.Picture = value;
			// Clearing both flags after the picture is set keeps the change from being reported as
			// a user edit.
			this.ValueChanged = false;
			this.Modified = false;
		}
	}

	public override __Usual ReadOnly {
		set {
			base.ReadOnly = value;
			this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushnotfocus);
		}
	}

	public virtual __Usual ValidBlock {
		set { _bValid = (Codeblock)value; }
	}

	public virtual __Usual WhenBlock {
		set { _bWhen = (Codeblock)value; }
	}

	public override bool __Gather() {
		bool l = true;
		this.__Update();
		// Nothing is written unless __Update marked the value as changed, and l then stays true.
		if (lChanged) {
			if (IsInstanceOfUsual(oServer, (string)SymbolNames._dataserver)) {
				// The field is chosen in this order: the field index for a base server, then the
				// explicit data field symbol, then the control's own name.
				if (lBaseServer) {
					Send(oServer, "FIELDPUT", siDataField, this.Value);
				} else if (symDataField != default(__Symbol)) {
					Send(oServer, "FIELDPUT", symDataField, this.Value);
				} else {
					Send(oServer, "FIELDPUT", this.NameSym, this.Value);
				}
				// The write counts as successful only when the server's Status is NIL afterwards;
				// a get/set block write leaves l true.
				l = IVarGet(oServer, "Status") == __Usual._NIL;
			} else if (cbGetSetBlock != null) {
				if (uGetSetOwner == __Usual._NIL) {
					Eval(cbGetSetBlock, this.Value);
				} else {
					Eval(cbGetSetBlock, uGetSetOwner, this.Value);
				}
			}
		}
		return l;
	}

	public override VO.Control __Scatter() {
		__Usual u;
		string cValType = "";
		if (IsInstanceOfUsual(oServer, (string)SymbolNames._dataserver)) {
			// Both the base-server and the explicit-field branches read by symDataField.
			if (lBaseServer) {
				u = Send(oServer, "FIELDGET", symDataField);
			} else if (symDataField != default(__Symbol)) {
				u = Send(oServer, "FIELDGET", symDataField);
			} else {
				u = Send(oServer, "FIELDGET", this.NameSym);
			}
			// Strings are right-trimmed so that padded field contents do not bring trailing blanks
			// into the edit.
			if (IsString(u)) {
				this.__Value = XSharp.Core.Functions.RTrim((string)u);
			} else {
				this.__Value = u;
			}
			oHlStatus = null;
			this.ValueChanged = false;
		} else if (this.Value == __Usual._NIL && IsInstanceOf(oFieldSpec, (string)SymbolNames._fieldspec)) {
			cValType = (string)IVarGet(oFieldSpec, "ValType");
			if (cValType == "C" || cValType == "M") {
				this.Value = "";
			} else if (cValType == "D") {
				this.Value = __Date.NullDate();   // Null Date
			} else if (cValType == "N") {
				this.Value = 0;
			} else if (cValType == "L") {
				this.Value = false;
			}
		}
		return this;
	}

	#region Methodes vom Event-FSM
	/// <summary>
	/// Pastes the caption of the chosen context menu entry
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override unsafe __Usual Dispatch(params __Usual[] args) {
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		object oEventObject = __Usual.ToObject(oEvent);
		__Usual nMessage = IVarGet(oEventObject, "message");
		if (nMessage == WM_COMMAND) {
			if (XSharp.Core.Functions.HiWord((uint)IVarGet(oEventObject, "wParam")) == 0 && IVarGet(oEventObject, "lParam") == 0) {
				if (!Empty(SubStr(this.TextValue, IVarGet(__Usual.ToObject(this.Selection), "start"), 1))) {
					__Usual oHyper = Send(this.ContextMenu, "hyperLabel", XSharp.Core.Functions.LoWord((uint)IVarGet(oEventObject, "wParam")));
					// Unlike the multi-line edit, the caption is pasted as it is, without turning
					// ";" into line breaks.
					this.Paste((__Usual)" " + IVarGet(__Usual.ToObject(oHyper), "caption"));
				} else {
					__Usual oHyper = Send(this.ContextMenu, "hyperLabel", XSharp.Core.Functions.LoWord((uint)IVarGet(oEventObject, "wParam")));
					this.Paste(IVarGet(__Usual.ToObject(oHyper), "caption"));
				}
			}
		} else if (nMessage == WM_SETFOCUS) {
			// The when block runs on focus gain, but its result is not used.
			if (_bWhen != null) {
				Eval(_bWhen, this);
			}
		} else if (nMessage == WM_KILLFOCUS) {
			if (_bValid != null) {
				// A false result marks the owner invalid, makes this the current control, takes
				// focus back and returns 1, so the base dispatcher never sees the focus loss.
				if (!(bool)Eval(_bValid, this)) {
					IVarPut(__Usual.ToObject(this.Owner), "Valid", false);
					IVarPut(__Usual.ToObject(this.Owner), "CurrentControl", this);
					this.SetFocus();
					return 1;
				}
				IVarPut(__Usual.ToObject(this.Owner), "Valid", true);
			}
		} else if (nMessage == WM_KEYDOWN) {
			if (IVarGet(oEventObject, "wParam") == VK_DOWN) {
				// A wParam of 0 moves focus to the next control and 1 to the previous one.
				PostMessage(_hHandle, WM_NEXTDLGCTL, 0, 0);
			} else if (IVarGet(oEventObject, "wParam") == VK_UP) {
				PostMessage(_hHandle, WM_NEXTDLGCTL, 1, 0);
			} else if ((IVarGet(oEventObject, "wParam") == VK_APPS || IVarGet(oEventObject, "wParam") == VK_F1 && GetKeyState(VK_SHIFT) < 0)
				&& __Usual.ToObject(this.ContextMenu) != null) {
				Send(this.ContextMenu, "showAsPopup", this, this.Origin);
			}
		} else if (nMessage == WM_GETDLGCODE) {
			if (IVarGet(oEventObject, "wParam") == VK_RETURN) {
				PostMessage(_hHandle, WM_NEXTDLGCTL, 0, 0);	         // To SetFocus on NextArea
			}
		} else if (nMessage == WM_RBUTTONDOWN) {
			// Right-button presses are consumed here and never passed to the base dispatcher.
			return 1;
		}
		return base.Dispatch(oEvent);
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual FocusChange(params __Usual[] args) {
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		object oEventObject = __Usual.ToObject(oEvent);
		base.FocusChange(oEvent);

		if ((bool)IVarGet(oEventObject, "gotFocus") && !(bool)((VO.Control)this).ReadOnly) {
			this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushfocus);
			// Numeric and date fields (valType N or D) get overwrite mode 2 on focus; all others
			// get insert mode 0.
			if (__Usual.ToObject(this.FieldSpec) != null && XSharp.Core.Functions.Instr((string)IVarGet(__Usual.ToObject(this.FieldSpec), "valType"), "ND")) {
				OverWrite = 2;    // Replace
			} else {
				OverWrite = 0;    // Insert
			}
		} else {
			this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushnotfocus);
		}
		if ((bool)IVarGet(oEventObject, "gotFocus")) {
			// On focus gain the caret goes to the start with nothing selected, except in numeric
			// fields, which keep their selection.
			if (__Usual.ToObject(this.FieldSpec) == null || IVarGet(__Usual.ToObject(this.FieldSpec), "valType") != "N") {
				this.Selection = new VO.Selection(0, 0);
			}
		}
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual KeyUp(params __Usual[] args) {
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		KeyCodeMatcher matcher = new KeyCodeMatcher();
		base.KeyUp(oEvent);
		matcher.nKey = (uint)IVarGet(__Usual.ToObject(oEvent), "keyCode");
		// Example: after SetKey(VK_F2, b) the list holds {{VK_F2, b}}; a key-up with VK_F2 makes
		// AScan return 1, and b runs with this edit. Only the first matching pair runs.
		uint n = AScan(_aSetKey, new CodeBlock(new ValueTransform<__Usual, __Usual>(matcher.MatchesKey), " { | aKey | aKey [1] == nKey }"));
		if (n > 0) {
			// AScan is 1-based, so n - 1 is the row index; column 1 holds the block.
			Eval(_aSetKey[(int)n - 1, 1], this);
		}
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual MouseButtonDown(params __Usual[] args) {
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		base.MouseButtonDown(oEvent);
		// The right-click block runs after the base handler, and only if SetRightMouseKey supplied
		// one.
		if ((bool)IVarGet(__Usual.ToObject(oEvent), "isRightButton") && _bMouseRight != null) {
			Eval(_bMouseRight, this);
		}
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { "nKeyCode", "bKeyBlock" })]
	public virtual __Usual SetKey(params __Usual[] args) {
		int nArgs = args != null ? args.Length : 0;
		__Usual nKeyCode = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual bKeyBlock = nArgs >= 2 ? args[1] : __Usual._NIL;
		// Pairs are only appended, so a second SetKey for the same key never runs, because KeyUp
		// stops at the first match.
		AAdd(_aSetKey, (__Usual)new __Array(new __Usual[] { nKeyCode, bKeyBlock }));
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { "bKeyBlock" })]
	public virtual __Usual SetRightMouseKey(params __Usual[] args) {
		__Usual bKeyBlock = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		_bMouseRight = (Codeblock)bKeyBlock;
		return default(__Usual);
	}
	#endregion

	/// <summary>
	/// Passes the key code into the AScan predicate; MatchesKey compares it with the first element
	/// of each pair.
	/// </summary>
	private sealed class KeyCodeMatcher {
		public uint nKey;

		internal __Usual MatchesKey(__Usual aKey) {
			return ((__Array)aKey)[0] == nKey;
		}
	}
}
