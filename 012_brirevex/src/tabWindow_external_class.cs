/*
 * Switches every control on a form between read-only and editable. Both directions set _lReadOnly,
 * walk aControls by 1-based index and then set ReadOnly. Edit controls only toggle their readOnly
 * flag, while other controls are disabled or enabled. Going read-only keeps focus on the control
 * that had it. Going editable moves focus to the first control. KeyUp adds nothing beyond the base
 * handling.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public class tabWindow_external_class : tabWindow
{
	[ClipperCallingConvention(new string[] { })]
	public override __Usual SetReadOnly(params __Usual[] a)
	{
		_lReadOnly = true;
		Control x;
		uint temp = ALen(aControls), i;
		// The focused control is taken before any control is disabled, so the same control can get
		// focus back once the loop ends.
		x = (Control)__Usual.ToObject(CurrentControl);
		for (i = 1; i <= temp; i++)
		{
			// Edit controls stay enabled and only become readOnly. Any other control is disabled
			// unless its hyperlabel exists and its NameSym equals _fixswort, which leaves those
			// controls active.
			if (IsInstanceOf(__Usual.ToObject(aControls[(int)i - 1]), (string)SymbolNames._edit))
			{
				IVarPut(__Usual.ToObject(aControls[(int)i - 1]), "readOnly", true);
			}
			else if (__Usual.ToObject(IVarGet(__Usual.ToObject(aControls[(int)i - 1]), "Hyperlabel")) == null || IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(aControls[(int)i - 1]), "Hyperlabel")), "NameSym") != (__Usual)SymbolNames._fixswort)
			{
				Send(aControls[(int)i - 1], "disable");
			}
			// This check is separate from the branch above, so controls of this class get
			// colorControl whether they were made read-only, disabled or left alone.
			if (IsInstanceOf(__Usual.ToObject(aControls[(int)i - 1]), (string)SymbolNames._slepaido))
			{
				Send(aControls[(int)i - 1], "colorControl");
			}
		}
		ReadOnly = true;
		if (x != null)
		{
			x.SetFocus();
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oKeyEvent" })]
	public override __Usual KeyUp(params __Usual[] a)
	{
		__Usual oKeyEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
		base.KeyUp(oKeyEvent);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual SetReadWrite(params __Usual[] a)
	{
		_lReadOnly = false;
		uint temp = ALen(aControls), i;
		for (i = 1; i <= temp; i++)
		{
			if (IsInstanceOf(__Usual.ToObject(aControls[(int)i - 1]), (string)SymbolNames._edit))
			{
				IVarPut(__Usual.ToObject(aControls[(int)i - 1]), "readOnly", false);
			}
			else
			{
				// All non-edit controls are enabled here, including those SetReadOnly left active.
				Send(aControls[(int)i - 1], "enable");
			}
		}
		ReadOnly = false;
		// Without this guard, an empty aControls would make aControls[0] fail.
		if (temp > 0)
		{
			Send(aControls[0], "SetFocus");
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oOwner", "nCtrlID", "oServer" })]
	public tabWindow_external_class(params __Usual[] a) : base(a)
	{
	}
}
