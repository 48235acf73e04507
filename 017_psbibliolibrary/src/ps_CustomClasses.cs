/*
 * Defines Windows edit and combo controls with extra behaviour. A hyperlink edit opens its link,
 * or its caption, through the shell on a left click, and swaps the window-class cursor to a hand
 * while hovered. The combo and multi-line edit classes recolour their background from the
 * BRUSHFOCUS and BRUSHNOTFOCUS globals on each focus change, and an owner that exposes a true
 * ReadOnly forces the unfocused brush. Two edits react to key-up messages: one calls the owner's
 * LOOKUP, the other simulates Enter once the caret moves past the end of the picture.
 */
using System;
using XSharp;
using XSharp.Internal;

#region vFP VO
public class SLEHyperlink : VO.SingleLineEdit
{
    /// <summary>
    /// This is the target handed to ShellExecute. When it is empty, the control's Caption is opened
    /// instead.
    /// </summary>
    public string link;

    [ClipperCallingConvention(new string[] { "oE" })]
    public override unsafe __Usual MouseButtonDown(params __Usual[] args)
    {
        __Usual oE = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        string cPath = "";
        // Base handling runs first for every button, and its result is returned unchanged.
        __Usual xRet = base.MouseButtonDown(oE);
        cPath = (string)(XSharp.RT.Functions.Empty(link) ? this.Caption : (__Usual)link);
        if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oE), "isleftbutton"))
        {
            // The owner's window handle is passed as the parent. The final 1 is the show command
            // for whatever the shell launches.
            VOWin32APILibrary.Functions.ShellExecute((void*)XSharp.RT.Functions.Send(this.Owner, "Handle"), new __Psz("open"), new __Psz(cPath), IntPtr.Zero, IntPtr.Zero, 1);
        }
        return xRet;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual unsafe __Usual MouseEnter(params __Usual[] args)
    {
        // Index -12 is the class cursor slot that MouseExit restores. Clearing it stops Windows
        // from redrawing the class cursor, so the hand set on the next line stays visible. Being a
        // class setting, it affects every window of that class until it is restored.
        VOWin32APILibrary.Functions.SetClassLong(this.Handle(), -12, 0);
        VOWin32APILibrary.Functions.SetCursor(new VO.CurHand().Handle());
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual unsafe __Usual MouseExit(params __Usual[] args)
    {
        // Puts the class cursor back to the standard I-beam when the mouse leaves.
        VOWin32APILibrary.Functions.SetClassLong(this.Handle(), -12, VOWin32APILibrary.Functions.LoadCursor(0, new __Psz((IntPtr)VOWin32APILibrary.Functions.IDC_IBEAM)));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public SLEHyperlink(params __Usual[] args) : base(args)
    {
        // A null link would still be read by the Empty test in MouseButtonDown. Normalising it to
        // "" makes the Caption fallback the default.
        if (link == null)
        {
            link = "";
        }
    }
}
#endregion

#region selnovio
public partial class sleLookup : sleSelnovio
{
    protected uint dwTimer;
    protected uint dwInterval;

    public virtual __Usual DelayInterval
    {
        get
        {
            return dwInterval;
        }
        set
        {
            // The incoming usual is converted to an unsigned 32-bit value before it is stored.
            uint dw = (uint)value;
            dwInterval = dw;
        }
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        // On every key-up (257), the owner's LOOKUP is called with this control as its argument,
        // so lookups follow each released key. Owners without a LOOKUP method are skipped, and
        // base dispatch runs in all cases.
        if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "message") == (__Usual)257 &&
            XSharp.RT.Functions.IsMethod(__Usual.ToObject(this.Owner), "LOOKUP"))
        {
            XSharp.RT.Functions.Send(this.Owner, new __Symbol("LOOKUP"), this);
        }
        // call the standard event handler
        return base.Dispatch(oEvent);
    }

    [ClipperCallingConvention(new string[] { "cString" })]
    public virtual __Usual MagicFill(params __Usual[] args)
    {
        __Usual cString = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        // The current selection is captured before the text is replaced so that its start can be
        // reused.
        VO.Selection oSel = (VO.Selection)__Usual.ToObject(((VO.Edit)this).Selection);
        this.TextValue = cString;
        ((VO.Edit)this).Selection = new VO.Selection(oSel.Start, XSharp.Core.Functions.SLen((string)this.TextValue));
        return __Usual._NIL;
    }
}
#endregion

#region selnovio combos
public class cmbExSelnovio : VO.ComboBoxEx
{
    /// <summary>
    /// The getter always reports 22 whatever the real size is. The setter does not resize the combo
    /// itself but a child window obtained by message from it.
    /// </summary>
    public virtual unsafe __Usual Height
    {
        get
        {
            return 22;
        }
        set
        {
            if ((IntPtr)hWnd != IntPtr.Zero)
            {
                // The handle returned by message 1030 is treated as a child window. Its current
                // client width is kept, and only its height is set to the assigned value, using a
                // 0,0 position and flags 22.
                int hEdit = VOWin32APILibrary.Functions.SendMessage(hWnd, 1030u, 0u, 0);
                VO._winRECT aRect;
                VOWin32APILibrary.Functions.GetClientRect((void*)hEdit, &aRect);
                VOWin32APILibrary.Functions.SetWindowPos((void*)hEdit, (void*)null, 0, 0, aRect.right, (int)value, 22u);
            }
            else
            {
                // Without a window handle nothing is resized, and an error box is shown instead.
                c.Functions.FehlerBox("NULL_PTR");
            }
        }
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual FocusChange(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        base.FocusChange(oEvent);
        // The base handler runs first, and the brush chosen here overrides its background. If the
        // owner exposes READONLY, a read-only owner keeps the unfocused brush even while focused.
        // Otherwise the brush simply follows gotFocus.
        if (XSharp.RT.Functions.IsAccess(__Usual.ToObject(this.Owner), "READONLY"))
        {
            if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "gotFocus") && !(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "ReadOnly"))
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHFOCUS"));
            }
            else
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHNOTFOCUS"));
            }
        }
        else
        {
            if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "gotFocus"))
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHFOCUS"));
            }
            else
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHNOTFOCUS"));
            }
        }
        return __Usual._NIL;
    }
}

public class cmbSelnovio : cmbStandard
{
    [ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
    public cmbSelnovio(params __Usual[] args) : base(args) { }

    /// <summary>
    /// Builds an N×2 array of {display, return} pairs from the parallel aDisplayValues and
    /// aRetValues arrays. N comes from aRetValues, so aDisplayValues must be at least as long. For
    /// example, two return values give {{display1, ret1}, {display2, ret2}}. The count is a checked
    /// ushort, so more than 65535 entries throw an overflow exception.
    /// </summary>
    public virtual __Usual ArrayValues
    {
        get
        {
            ushort count = checked((ushort)XSharp.RT.Functions.Len(aRetValues));
            __Array aTmp = XSharp.RT.Functions.ArrayNew((int)count, 2);
            // The loop counter runs 1..count in xBase style and is shifted to 0-based array
            // indexes.
            for (ushort dwI = 1; dwI <= count; dwI = checked((ushort)(dwI + 1)))
            {
                ((IIndexer)aTmp[dwI - 1])[0] = aDisplayValues[dwI - 1];
                ((IIndexer)aTmp[dwI - 1])[1] = aRetValues[dwI - 1];
            }
            return aTmp;
        }
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        // Escape (key code 27) is swallowed by returning 0 before base dispatch, so the combo
        // ignores it.
        if (XSharp.RT.Functions.IsInstanceOf(__Usual.ToObject(oEvent), "KEYEVENT") && XSharp.RT.Functions.Send(oEvent, "KeyCode") == (__Usual)27)
        {
            return 0;
        }
        return base.Dispatch(oEvent);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual FocusChange(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        base.FocusChange(oEvent);
        // Uses the same focus and read-only colouring rule as cmbExSelnovio.FocusChange.
        if (XSharp.RT.Functions.IsAccess(__Usual.ToObject(this.Owner), "READONLY"))
        {
            if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "gotFocus") && !(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "ReadOnly"))
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHFOCUS"));
            }
            else
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHNOTFOCUS"));
            }
        }
        else
        {
            if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "gotFocus"))
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHFOCUS"));
            }
            else
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHNOTFOCUS"));
            }
        }
        return __Usual._NIL;
    }
}
#endregion

#region selnovio mle
public class mleSelnovio : VO.MultiLineEdit
{
    public override __Usual ReadOnly
    {
        get
        {
            return base.ReadOnly;
        }
        set
        {
            // After setting the base flag, the setter greys the text when the control is read-only
            // and makes it black otherwise. It always resets the background to the unfocused
            // brush, so a control switched to read-only while focused loses its focus colour.
            base.ReadOnly = value;
            if ((bool)value)
            {
                this.TextColor = new VO.Color(122, 122, 122);
            }
            else
            {
                this.TextColor = new VO.Color(0, 0, 0);
            }
            this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHNOTFOCUS"));
        }
    }

    [ClipperCallingConvention(new string[] { "OFocusChangeEvent" })]
    public override __Usual FocusChange(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        base.FocusChange(oEvent);
        // In an editable context, gaining focus selects the whole trimmed text. Losing focus, or a
        // read-only owner, restores the unfocused brush and collapses the selection to (0, 0).
        // Every path returns NIL.
        if (XSharp.RT.Functions.IsAccess(__Usual.ToObject(this.Owner), "READONLY"))
        {
            if (!(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "ReadOnly"))
            {
                if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "gotFocus"))
                {
                    this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHFOCUS"));
                    // Trim drops trailing spaces, so for "abc  " the selection is (0, 3) and the
                    // padding is left unselected.
                    this.Selection = new VO.Selection(0, XSharp.RT.Functions.Len(XSharp.Core.Functions.Trim((string)this.CurrentText)));
                }
                else
                {
                    this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHNOTFOCUS"));
                    this.Selection = new VO.Selection(0, 0);
                    return __Usual._NIL;
                }
            }
            else
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHNOTFOCUS"));
                this.Selection = new VO.Selection(0, 0);
                return __Usual._NIL;
            }
        }
        else
        {
            if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "gotFocus"))
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHFOCUS"));
                this.Selection = new VO.Selection(0, XSharp.RT.Functions.Len(XSharp.Core.Functions.Trim((string)this.CurrentText)));
            }
            else
            {
                this.Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHNOTFOCUS"));
                this.Selection = new VO.Selection(0, 0);
                return __Usual._NIL;
            }
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public mleSelnovio(params __Usual[] args) : base(args)
    {
    }
}
#endregion

#region bar
public class sleEndeNachPictureVoll : sleSelnovio
{
    [ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public sleEndeNachPictureVoll(params __Usual[] args) : base(args) { }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override unsafe __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        // This fires only when the SCANNERSENDETENTER global is false, the message is key-up
        // (257), and the caret __CurPos sits one past the picture length, meaning the picture is
        // full. For an 8-character picture that is position 9.
        if (!(bool)brirevex.Functions.GetGlobal(new __Symbol("SCANNERSENDETENTER")) &&
            XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "message") == (__Usual)257 &&
            __CurPos == checked(XSharp.RT.Functions.Len(Picture) + 1u))
        {
            // Posts a key-down and key-up of 13 to this control. The application object's Exec(1)
            // is then called before the value is cleared and 0 is returned, so base dispatch is
            // skipped for this key-up.
            VOWin32APILibrary.Functions.PostMessage(this.Handle(), 256u, 13u, 1);
            VOWin32APILibrary.Functions.PostMessage(this.Handle(), 257u, 13u, 1);
            VOGUIClasses.Functions.GetAppObject().Exec(1);
            this.Value = "";
            return 0;
        }
        // call the standard event handler
        return base.Dispatch(oEvent);
    }
}
#endregion
