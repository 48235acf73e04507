/*
 * Extends a combo box so that its background brush follows focus, a validation codeblock can keep
 * focus on the control when focus leaves it, and Enter moves to the next dialog control, or to the
 * previous one with Shift held. A validation result is written to the owner's Valid and
 * CurrentControl properties, which the dialog window class in this document checks before it ends
 * a dialog. The data column class below builds the single-line edit control used to edit a
 * column's value in place.
 */
using System.ComponentModel;
using XSharp;
using VO;
using VOWin32APILibrary;
using RT = XSharp.RT.Functions;
using Win32 = VOWin32APILibrary.Functions;

public partial class cmbStandard : ComboBox
{
	private const int WM_SETFOCUS = 0x0007;
	private const int WM_KILLFOCUS = 0x0008;
	private const int WM_NEXTDLGCTL = 0x0028;
	private const int WM_GETDLGCODE = 0x0087;
	private const int VK_RETURN = 0x0D;
	private const int VK_SHIFT = 0x10;
	private const int WS_DISABLED = 0x08000000;

	/// <summary>
	/// Keeps the tooltip text with its "%1" placeholder still in it; only the ToolTipText setter
	/// sets it, and only when the text contains "%1".
	/// </summary>
	protected string _cFullTooltipText;
	/// <summary>
	/// Window handle that receives the posted WM_NEXTDLGCTL message when Enter is pressed.
	/// </summary>
	protected unsafe void* _hHandle;
	/// <summary>
	/// Codeblock evaluated with this control as its argument when focus leaves the control; null
	/// turns validation off.
	/// </summary>
	protected Codeblock _bValid;

	public virtual __Usual DisplayValues
	{
		get { return this.aDisplayValues; }
	}

	public virtual __Usual FullTooltipText
	{
		get { return _cFullTooltipText; }
	}

	public virtual __Usual RetValues
	{
		get { return this.aRetValues; }
	}

	public override __Usual ToolTipText
	{
		set
		{
			__Usual a = value;
			// "**" marks a line break, so "Name**Required" is shown on two lines.
			a = RT.StrTran(a, "**", "\r\n");
			// Only text that contains "%1" is kept in full; the tooltip that is shown has the
			// placeholder removed.
			if (XSharp.Core.Functions.Instr("%1", (string)a))
			{
				this._cFullTooltipText = (string)a;
				a = RT.StrTran(a, "%1", "");
			}
			base.ToolTipText = a;
		}
	}

	public virtual __Usual ValidBlock
	{
		set { this._bValid = (Codeblock)value; }
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual FocusChange(params __Usual[] a)
	{
		__Usual oEvent = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;
		base.FocusChange(oEvent);
		// When the owner exposes ReadOnly, a read-only owner keeps the unfocused brush even when
		// the control gains focus.
		if (RT.IsAccess(__Usual.ToObject(this.Owner), (string)SymbolNames._readonly))
		{
			if ((bool)RT.IVarGet(__Usual.ToObject(oEvent), "gotFocus") && !(bool)RT.IVarGet(__Usual.ToObject(this.Owner), "ReadOnly"))
			{
				this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushfocus);
			}
			else
			{
				this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushnotfocus);
			}
		}
		else if ((bool)RT.IVarGet(__Usual.ToObject(oEvent), "gotFocus"))
		{
			this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushfocus);
		}
		else
		{
			this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushnotfocus);
		}

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override __Usual Disable(params __Usual[] a)
	{
		this.SetStyle(WS_DISABLED, true);
		// A disabled control shows black text on the unfocused brush; base Disable is not called.
		this.TextColor = new Color(0);
		this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushnotfocus);
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
	public override unsafe __Usual Dispatch(params __Usual[] a)
	{
		__Usual dpEvent = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;

		if (RT.IVarGet(__Usual.ToObject(dpEvent), "message") == (__Usual)WM_SETFOCUS)
		{
			this.Background = brirevex.Functions.GetGlobal(SymbolNames._brushfocus);
		}
		else if (RT.IVarGet(__Usual.ToObject(dpEvent), "message") == (__Usual)WM_KILLFOCUS)
		{
			if (this._bValid != null)
			{
				// When the block fails, the failure and this control are recorded on the owner and
				// focus is pulled back. The method then returns 1 without calling base Dispatch,
				// so the kill-focus message is not passed on.
				if (!(bool)RT.Eval(this._bValid, this))
				{
					RT.IVarPut(__Usual.ToObject(this.Owner), "Valid", false);
					RT.IVarPut(__Usual.ToObject(this.Owner), "CurrentControl", this);
					this.SetFocus();
					return 1;
				}
				else
				{
					RT.IVarPut(__Usual.ToObject(this.Owner), "Valid", true);
				}
			}

			// Once the owner reports a valid state, the background goes back to the default brush.
			if (RT.IsAccess(__Usual.ToObject(this.Owner), (string)SymbolNames._valid) && (bool)RT.IVarGet(__Usual.ToObject(this.Owner), "Valid"))
			{
				this.Background = new __Usual((object)null);
			}
		}
		else if (RT.IVarGet(__Usual.ToObject(dpEvent), "message") == (__Usual)WM_GETDLGCODE && RT.IVarGet(__Usual.ToObject(dpEvent), "wParam") == (__Usual)VK_RETURN)
		{
			// GetKeyState returns a negative value while Shift is held, so WM_NEXTDLGCTL gets
			// wParam 1 (previous control) instead of 0 (next control).
			Win32.PostMessage(this._hHandle, WM_NEXTDLGCTL, Win32.GetKeyState(VK_SHIFT) < 0 ? 1u : 0u, 0);
		}

		return base.Dispatch(dpEvent);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override __Usual Enable(params __Usual[] a)
	{
		// base Enable runs first, and then WS_DISABLED is cleared from the style.
		base.Enable();
		this.SetStyle(WS_DISABLED, false);
		return __Usual._NIL;
	}
}

public partial class colStandard : DataColumn
{
	private const int ES_AUTOHSCROLL = 0x0080;
	private const int WS_EX_CLIENTEDGE = 0x0200;

	public virtual unsafe __Usual PixelWidth
	{
		get { return strucFI->cxPxlWidth; }
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "iID", "oPoint", "oDim" })]
	public override __Usual GetEditObject(params __Usual[] a)
	{
		int count = a != null ? a.Length : 0;
		__Usual oOwner = count >= 1 ? a[0] : __Usual._NIL;
		__Usual iID = count >= 2 ? a[1] : __Usual._NIL;
		__Usual oPoint = count >= 3 ? a[2] : __Usual._NIL;
		__Usual oDim = count >= 4 ? a[3] : __Usual._NIL;

		// ES_AUTOHSCROLL lets the edit scroll horizontally for values wider than the cell.
		SingleLineEdit o = new SingleLineEdit(oOwner, iID, oPoint, oDim, ES_AUTOHSCROLL);
		if (oFieldSpec != null)
		{
			o.FieldSpec = oFieldSpec;
		}
		if (RT.IsAssign(o, (string)SymbolNames._overwrite))
		{
			RT.IVarPut(o, (string)SymbolNames._overwrite, 1);
		}
		// Removes the sunken client edge so the edit blends into the column cell.
		o.SetExStyle(WS_EX_CLIENTEDGE, false);
		o.Font(RT.IVarGet(__Usual.ToObject(oOwner), "EditFont"), false);
		// Trailing spaces are trimmed, so the edit starts with only the value itself.
		o.TextValue = XSharp.Core.Functions.RTrim((string)TextValue);
		return o;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "nWidth", "xColumnID" })]
	public colStandard(params __Usual[] a) : base(a)
	{
	}
}
