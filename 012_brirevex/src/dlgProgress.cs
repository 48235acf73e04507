/*
 * Shows a progress dialog that a long-running loop drives: the caller sets Count, then calls
 * Update, UpdateBar or UpdateText on each step and stops when the call returns false. Each update
 * first lets the application process pending messages, so a Cancel click or cancel command
 * reaching pshCancel or Dispatch can set the shared cancel flag in between. The bar position is
 * the step expressed as a percentage of Count.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public partial class dlgProgress : dlgProgress_vo
{
    /// <summary>
    /// Standard Win32 message and command id; Dispatch uses them to catch a cancel command.
    /// </summary>
    private const int WM_COMMAND = 0x0111;
    private const int IDCANCEL = 2;

    protected uint _nCount;
    protected uint _nCurrent;
    protected bool _lCancel;
    protected bool _lPercent;
    protected bool _lCanCancel;

    /// <summary>
    /// Library handle released by EndDialog.
    /// </summary>
    protected unsafe void* _hShell32DLL;

    protected AnimationControl _oAVIControl;

    // {++ ACCESS/ASSIGN - Variables
    public virtual __Usual Cancel
    {
        set
        {
            _lCanCancel = (bool)value;
            // Setting false disables the cancel button; setting true does not enable it again.
            if (!_lCanCancel)
            {
                oCCpshCancel.Disable();
            }
        }
    }

    public virtual __Usual Count
    {
        get
        {
            return _nCount;
        }
        set
        {
            _nCount = (uint)value;
        }
    }

    public virtual __Usual Percent
    {
        get
        {
            return _lPercent;
        }
        set
        {
            _lPercent = (bool)value;
        }
    }
    // -->

    // {++ METHOD Dispatch()
    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] a)
    {
        __Usual oEvent = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;

        if (IVarGet(__Usual.ToObject(oEvent), "message") == WM_COMMAND &&
            IVarGet(__Usual.ToObject(oEvent), "wParam") == IDCANCEL)
        {
            _lCancel = true;
        }

        return base.Dispatch(oEvent);
    }
    // -->

    // {++ METHOD EndDialog()
    [ClipperCallingConvention(new string[] { })]
    public override unsafe __Usual EndDialog(params __Usual[] a)
    {
        // Result 99 marks the dialog as ended, so the library is freed and the base close runs
        // only once.
        if (Result != 99)
        {
            VOWin32APILibrary.Functions.FreeLibrary(_hShell32DLL);
            base.EndDialog(99);
        }
        return __Usual._NIL;
    }
    // -->

    // {++ method pshCancel()
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshCancel(params __Usual[] a)
    {
        _lCancel = true;
        return __Usual._NIL;
    }
    // -->

    // {++ method Update()
    [ClipperCallingConvention(new string[] { "nPos", "cCaption" })]
    public override __Usual Update(params __Usual[] a)
    {
        int nArgs = a != null ? a.Length : 0;
        __Usual nPos = nArgs >= 1 ? a[0] : __Usual._NIL;
        __Usual cCaption = nArgs >= 2 ? a[1] : __Usual._NIL;

        // Processes pending messages so the dialog repaints and cancel input is seen during the
        // caller's loop.
        VOGUIClasses.Functions.ApplicationExec(1);

        // Scales the step to a percentage: with Count 200, step 25 gives 25 * 100 / 200 = 12.
        oDCbarFeedback.Position = ToWord(nPos * 100 / (__Usual)_nCount);

        // Captions are rewritten only when the bar moves, so repeated calls at the same percentage
        // leave them untouched.
        if (oDCbarFeedback.Position != _nCurrent)
        {
            // The stored percent is capped at 100 for the caption.
            _nCurrent = (uint)Min(oDCbarFeedback.Position, 100);

            if (!IsNil(cCaption))
            {
                oDCtxtFeedback.Caption = cCaption;
            }

            if (_lPercent)
            {
                oDCtxtPercent.Caption = NTrim(_nCurrent) + " %";
            }
        }

        // True means keep going; false once the user has asked to cancel.
        return !_lCancel;
    }
    // -->

    // {++ method UpdateBar()
    [ClipperCallingConvention(new string[] { "nPos" })]
    public virtual __Usual UpdateBar(params __Usual[] a)
    {
        __Usual nPos = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;

        VOGUIClasses.Functions.ApplicationExec(1);

        // Same scaling as Update, without touching the feedback text.
        oDCbarFeedback.Position = ToWord(nPos * 100 / (__Usual)_nCount);

        if (oDCbarFeedback.Position != _nCurrent)
        {
            _nCurrent = (uint)Min(oDCbarFeedback.Position, 100);

            if (_lPercent)
            {
                oDCtxtPercent.Caption = NTrim(_nCurrent) + " %";
            }
        }

        return !_lCancel;
    }
    // -->

    // {++ method UpdateText()
    [ClipperCallingConvention(new string[] { "cCaption" })]
    public virtual __Usual UpdateText(params __Usual[] a)
    {
        __Usual cCaption = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;

        VOGUIClasses.Functions.ApplicationExec(1);

        // Sets only the text; the bar and the percent stay as they are.
        oDCtxtFeedback.Caption = cCaption;

        return !_lCancel;
    }
    // -->
}
