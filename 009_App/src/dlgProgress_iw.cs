/*
 * Shows a progress dialog with a bar, a text line and an optional percent caption, and tells a
 * long-running loop whether to continue. The caller sets Count, then calls Update, UpdateBar or
 * UpdateText for each step, and stops once a call returns false. The cancel flag that drives that
 * result can be set in three ways: by the cancel button handler, by a cancel command seen in
 * Dispatch, or by a close request that arrives before EndDialog. EndDialog closes the dialog once
 * and sets the flag that lets QueryClose accept the close.
 */
using XSharp;
using VO;
using Rt = XSharp.RT.Functions;
using Win32 = VOWin32APILibrary.Functions;

public class dlgProgress_iw : dlgProgress_iw_vo
{
    private const int WM_COMMAND = 0x0111;
    private const int IDCANCEL = 2;
    /// <summary>
    /// Result passed to the base EndDialog; EndDialog compares Result with it so that a second call
    /// does nothing.
    /// </summary>
    private const int ClosedResult = 99;

    /// <summary>
    /// _nCount is the total that positions are scaled against; _nCurrent is the last percentage
    /// shown, so captions are redrawn only when it changes.
    /// </summary>
    protected uint _nCount;
    protected uint _nCurrent;
    /// <summary>
    /// Every Update method returns this flag inverted, so once it is set each later call returns
    /// false.
    /// </summary>
    protected bool _lCancel;
    protected bool _lPercent;
    protected bool _lCanCancel;
    // AVI Suport
    protected bool _lClose;
    protected unsafe void* _hShell32DLL;
    protected AnimationControl _oAVIControl;

    /// <summary>
    /// Returns NIL when args is null or too short, so callers may leave out trailing arguments.
    /// </summary>
    private static __Usual Arg(__Usual[] args, int index)
    {
        return args != null && args.Length > index ? args[index] : __Usual._NIL;
    }

    public virtual __Usual Cancel
    {
        get { return _lCancel; }
        set
        {
            // The setter writes the "may cancel" flag, not the cancel request the getter reads;
            // passing false only disables the button.
            _lCanCancel = (bool)value;
            if (!_lCanCancel)
            {
                // disable pushbutton
                oCCpshCancel.Disable();
            }
        }
    }

    public virtual __Usual Count
    {
        get { return _nCount; }
        set { _nCount = (uint)value; }
    }

    public virtual __Usual Percent
    {
        get { return _lPercent; }
        set { _lPercent = (bool)value; }
    }

    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = Arg(args, 0);
        object eventObj = __Usual.ToObject(oEvent);
        // WM_COMMAND with wParam IDCANCEL is the standard Windows cancel command; it becomes a
        // cancel request and is still passed on to the base.
        if (Rt.IVarGet(eventObj, "message") == (__Usual)WM_COMMAND && Rt.IVarGet(eventObj, "wParam") == (__Usual)IDCANCEL)
        {
            _lCancel = true;
        }
        return base.Dispatch(oEvent);
    }

    public override unsafe __Usual EndDialog(params __Usual[] args)
    {
        if (__Usual.__InexactNotEquals(Result, (__Usual)ClosedResult))
        {
            Win32.FreeLibrary(_hShell32DLL);
            // Set before the base EndDialog so that QueryClose, reached during closing, returns
            // true.
            _lClose = true;
            base.EndDialog(ClosedResult);
        }
        return __Usual._NIL;
    }

    public virtual __Usual pshCancel(params __Usual[] args)
    {
        _lCancel = true;
        return __Usual._NIL;
    }

    public override __Usual QueryClose(params __Usual[] args)
    {
        // Until EndDialog has run, closing is refused and the attempt is turned into a cancel
        // request instead.
        if (!_lClose)
        {
            _lCancel = true;
        }
        return _lClose;
    }

    public override __Usual Update(params __Usual[] args)
    {
        __Usual nPos = Arg(args, 0);
        __Usual cCaption = Arg(args, 1);
        // Scales the position to a percentage, e.g. nPos 30 with _nCount 120 gives 30*100/120 =
        // 25.
        oDCbarFeedback.Position = Rt.ToWord(nPos * 100 / (__Usual)_nCount);

        if (__Usual.__InexactNotEquals(oDCbarFeedback.Position, (__Usual)_nCurrent))
        {
            // Event processing runs only when the shown percent changes, which is where the cancel
            // flag can be set between calls.
            VOGUIClasses.Functions.ApplicationExec(1);
            // Clamped so a position past the count, e.g. 150 of 100, shows 100 %.
            _nCurrent = (uint)Rt.Min(oDCbarFeedback.Position, 100);
            // Passing NIL leaves the current text unchanged.
            if (__Usual.__InexactNotEquals(cCaption, __Usual._NIL))
            {
                oDCtxtFeedback.Caption = cCaption;
            }
            if (_lPercent)
            {
                oDCtxtPercent.Caption = Rt.NTrim(_nCurrent) + " %";
            }
        }
        return !_lCancel;
    }

    public virtual __Usual UpdateBar(params __Usual[] args)
    {
        __Usual nPos = Arg(args, 0);
        oDCbarFeedback.Position = Rt.ToWord(nPos * 100 / (__Usual)_nCount);

        if (__Usual.__InexactNotEquals(oDCbarFeedback.Position, (__Usual)_nCurrent))
        {
            VOGUIClasses.Functions.ApplicationExec(1);
            _nCurrent = (uint)Rt.Min(oDCbarFeedback.Position, 100);
            if (_lPercent)
            {
                oDCtxtPercent.Caption = Rt.NTrim(_nCurrent) + " %";
            }
        }
        return !_lCancel;
    }

    public virtual __Usual UpdateText(params __Usual[] args)
    {
        __Usual cCaption = Arg(args, 0);
        // Unlike the bar updates, this processes events and sets the text on every call.
        VOGUIClasses.Functions.ApplicationExec(1);
        oDCtxtFeedback.Caption = cCaption;
        return !_lCancel;
    }
}
