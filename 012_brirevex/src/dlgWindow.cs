/*
 * A dialog window that will not close while its Valid flag is false; a control such as cmbStandard
 * clears this flag when its validation fails. A cancel command is routed to a pshCancel method
 * when the subclass defines one. The system menu item at position 1 is greyed while the dialog is
 * invalid, and Center places the dialog in the middle of its owner or of the screen.
 */
using XSharp;
using VO;
using VOWin32APILibrary;
using RT = XSharp.RT.Functions;
using Win32 = VOWin32APILibrary.Functions;

public partial class dlgWindow : DialogWindow
{
	private const int WM_COMMAND = 0x0111;
	private const int IDCANCEL = 2;
	private const int SW_SHOWNORMAL = 1;
	private const int MF_GRAYED = 0x0001;
	private const int MF_BYPOSITION = 0x0400;

	/// <summary>
	/// The control that should get focus back, set by a control whose validation failed.
	/// </summary>
	protected Control _oDCCurrentControl;
	/// <summary>
	/// EndDialog and the system menu item in MenuInit both depend on this flag; EndDialog closes
	/// the dialog only while it is true.
	/// </summary>
	protected bool _lValid;
	/// <summary>
	/// Each element is a two-element array {nKey, bAktion} that SetKey appends.
	/// </summary>
	protected __Array _aSetKey;

	public virtual __Usual CurrentControl
	{
		get { return _oDCCurrentControl; }
		set { _oDCCurrentControl = (Control)__Usual.ToObject(value); }
	}

	public virtual __Usual getSetKey
	{
		get { return _aSetKey; }
	}

	public virtual __Usual Valid
	{
		get { return _lValid; }
		set { _lValid = (bool)value; }
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override __Usual Center(params __Usual[] a)
	{
		uint dx, dy;

		if (RT.IsAccess(__Usual.ToObject(this.Owner), (string)SymbolNames._size))
		{
			__Usual ownerSize = RT.IVarGet(__Usual.ToObject(this.Owner), "size");
			dx = (uint)RT.IVarGet(__Usual.ToObject(ownerSize), "width");
			dy = (uint)RT.IVarGet(__Usual.ToObject(ownerSize), "height");
			// If the owner is smaller than the dialog in either dimension, the owner is shown
			// normally and its size is read again.
			if ((__Usual)dx < RT.IVarGet(__Usual.ToObject(this.Size), "width") || (__Usual)dy < RT.IVarGet(__Usual.ToObject(this.Size), "height"))
			{
				RT.Send(this.Owner, "show", SW_SHOWNORMAL);
				ownerSize = RT.IVarGet(__Usual.ToObject(this.Owner), "size");
				dx = (uint)RT.IVarGet(__Usual.ToObject(ownerSize), "width");
				dy = (uint)RT.IVarGet(__Usual.ToObject(ownerSize), "height");
			}
		}
		else
		{
			// A checked conversion throws OverflowException for a negative screen size.
			dx = checked((uint)brirevex.Functions.GetScreenX());
			dy = checked((uint)brirevex.Functions.GetScreenY());
		}

		// For example, an 800x600 owner and a 400x300 dialog give an origin of (200, 150).
		__Usual x = RT.ToWord(((__Usual)dx - RT.IVarGet(__Usual.ToObject(this.Size), "width")) / (__Usual)2);
		__Usual y = RT.ToWord(((__Usual)dy - RT.IVarGet(__Usual.ToObject(this.Size), "height")) / (__Usual)2);
		this.Origin = new Point(x, y);
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Dispatch(params __Usual[] a)
	{
		__Usual dispatchEvent = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;

		if (RT.IVarGet(__Usual.ToObject(dispatchEvent), "message") == (__Usual)WM_COMMAND && RT.IVarGet(__Usual.ToObject(dispatchEvent), "wParam") == (__Usual)IDCANCEL)
		{
			// Cancel runs pshCancel when it exists, or otherwise EndDialog(2), which still does
			// nothing while the dialog is invalid. The message goes on to base Dispatch in both
			// cases.
			if (RT.IsMethod(this, (string)SymbolNames._pshcancel))
			{
				RT.Send(this, SymbolNames._pshcancel);
			}
			else
			{
				this.EndDialog(2);
			}
		}

		return base.Dispatch(dispatchEvent);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "nMode" })]
	public override __Usual EndDialog(params __Usual[] a)
	{
		__Usual nMode = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;
		if (this._lValid)
		{
			base.EndDialog(nMode);
		}
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
	public override unsafe __Usual MenuInit(params __Usual[] a)
	{
		// MF_BYPOSITION makes 1 a menu position rather than a command ID, and MF_GRAYED is added
		// only while the dialog is invalid.
		Win32.EnableMenuItem(Win32.GetSystemMenu(this.Handle(0), false), 1u, (uint)(MF_BYPOSITION + (this._lValid ? 0 : MF_GRAYED)));
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "nKey", "bAktion" })]
	public virtual __Usual SetKey(params __Usual[] a)
	{
		int count = a != null ? a.Length : 0;
		__Usual nKey = count >= 1 ? a[0] : __Usual._NIL;
		__Usual bAktion = count >= 2 ? a[1] : __Usual._NIL;
		// Duplicates are not checked, so the same key added twice gives two entries.
		RT.AAdd(this._aSetKey, new __Array(new __Usual[] { nKey, bAktion }));
		return __Usual._NIL;
	}
}
