/*
 * A single-line edit control that adds focus-dependent background brushes, When/Valid codeblocks,
 * per-key and right-click codeblocks, and keeps the caret and selection from running into trailing
 * blanks. Dispatch handles raw messages: the When block runs on WM_SETFOCUS, the Valid block runs
 * on WM_KILLFOCUS, and arrow, End and Enter keys get their own handling. Dispatched filters
 * clipboard and undo input by the window's read-only style bit. FocusChange and ColorControl
 * choose the brush from the owner's ReadOnly state when the owner exposes one. SetKey,
 * SetCodeBlock and SetRightMouseKey register the blocks that KeyUp, Dispatch and MouseButtonDown
 * later evaluate.
 */
using VO;
using XSharp;
using XSharp.Internal;
using static brirevex.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public unsafe partial class sleSelnovio : SingleLineEdit
{
    /// <summary>
    /// Win32 message identifiers, compared with the event's message or umsg value in Dispatch and
    /// Dispatched.
    /// </summary>
    private const uint WM_SETFOCUS = 7;
    private const uint WM_KILLFOCUS = 8;
    private const uint WM_NEXTDLGCTL = 40;
    private const uint WM_GETDLGCODE = 135;
    private const uint EM_SETSEL = 177;
    private const uint WM_KEYDOWN = 256;
    protected const uint WM_KEYUP = 257;
    private const uint WM_CHAR = 258;
    private const uint WM_LBUTTONDOWN = 513;
    private const uint WM_CUT = 768;
    private const uint WM_PASTE = 770;
    private const uint WM_UNDO = 772;

    /// <summary>
    /// Win32 virtual-key codes, compared with wParam or passed to GetKeyState.
    /// </summary>
    private const uint VK_RETURN = 13;
    private const uint VK_ESCAPE = 27;
    private const int VK_SHIFT = 16;
    private const int VK_CONTROL = 17;
    private const uint VK_END = 35;
    private const uint VK_HOME = 36;
    private const uint VK_LEFT = 37;
    private const uint VK_UP = 38;
    private const uint VK_RIGHT = 39;
    private const uint VK_DOWN = 40;

    /// <summary>
    /// Control-character codes for Ctrl+C, Ctrl+V, Ctrl+X and Ctrl+Z, which Dispatched swallows by
    /// returning 1.
    /// </summary>
    private const uint CTRL_C = 3;
    private const uint CTRL_V = 22;
    private const uint CTRL_X = 24;
    private const uint CTRL_Z = 26;

    /// <summary>
    /// Used to read the window style and test its read-only bit, which decides whether Dispatched
    /// filters any input.
    /// </summary>
    private const int GWL_STYLE = -16;
    private const int ES_READONLY = 0x0800;

    /// <summary>
    /// Names of global brushes that GetGlobal resolves each time a background is assigned, so the
    /// brushes can be changed globally between focus changes.
    /// </summary>
    private static readonly __Symbol BrushFocusSymbol = new __Symbol("BRUSHFOCUS");
    private static readonly __Symbol BrushNotFocusSymbol = new __Symbol("BRUSHNOTFOCUS");

    /// <summary>
    /// Window that receives WM_NEXTDLGCTL on Up and Down arrow keys.
    /// </summary>
    protected void* _hHandle;
    /// <summary>
    /// List of two-element arrays {key code, codeblock} appended by SetKey and searched in order by
    /// KeyUp.
    /// </summary>
    protected __Array _aSetKey;
    protected Codeblock _bMouseRight;
    protected Codeblock _bWhen;
    protected Codeblock _bValid;
    /// <summary>
    /// Only when this is set does Enter in WM_GETDLGCODE evaluate cbEnterMethod. SetCodeBlock sets
    /// both together.
    /// </summary>
    protected bool lVerlassenBeiEnter;
    protected Codeblock cbEnterMethod;

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public sleSelnovio(params __Usual[] args) : base(args) { }

    public override __Usual ReadOnly
    {
        set
        {
            // Text is grey when read-only and black otherwise. The not-focus brush is applied in
            // both cases, so the control loses any focus highlight.
            base.ReadOnly = value;
            if (!value)
            {
                this.TextColor = new VO.Color(0, 0, 0);
            }
            else
            {
                this.TextColor = new VO.Color(122, 122, 122);
            }
            this.Background = GetGlobal(BrushNotFocusSymbol);
        }
    }

    public override __Usual Selection
    {
        set
        {
            // Clamps the selection end to the length of the text without trailing blanks before
            // passing it on; e.g. text "abc  " with finish 5 becomes finish 3.
            __Usual aSel = value;
            if (IVarGet(__Usual.ToObject(aSel), "finish") > SLen(RTrim((string)this.TextValue)))
            {
                IVarPut(__Usual.ToObject(aSel), "finish", SLen(RTrim((string)this.TextValue)));
            }
            base.Selection = aSel;
        }
    }

    public virtual __Usual ValidBlock
    {
        set
        {
            // The cast means a non-codeblock value fails here rather than later in Dispatch.
            _bValid = (Codeblock)value;
        }
    }

    public virtual __Usual WhenBlock
    {
        set
        {
            _bWhen = (Codeblock)value;
        }
    }

    [ClipperCallingConvention(new string[] { "lFocus" })]
    public virtual __Usual ColorControl(params __Usual[] args)
    {
        // Always clears the selection first. The focus brush is used only when lFocus is true and
        // the owner either has no ReadOnly access or reports it false.
        __Usual lFocus = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        this.Selection = new VO.Selection(0, 0);
        if (IsAccess(__Usual.ToObject(this.Owner), "ReadOnly"))
        {
            if (!IVarGet(__Usual.ToObject(this.Owner), "ReadOnly"))
            {
                if ((bool)lFocus)
                {
                    this.Background = GetGlobal(BrushFocusSymbol);
                }
                else
                {
                    this.Background = GetGlobal(BrushNotFocusSymbol);
                }
            }
            else
            {
                this.Background = GetGlobal(BrushNotFocusSymbol);
            }
        }
        else if ((bool)lFocus)
        {
            this.Background = GetGlobal(BrushFocusSymbol);
        }
        else
        {
            this.Background = GetGlobal(BrushNotFocusSymbol);
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        // Each branch only acts on the event. Except for a failed Valid, every message still
        // reaches base.Dispatch at the end.
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        object evt = __Usual.ToObject(oEvent);
        if (IVarGet(evt, "message") == WM_SETFOCUS)
        {
            if (_bWhen != null)
            {
                // The When block's result is ignored; it cannot stop the focus change.
                Eval(_bWhen, this);
            }
        }
        else if (IVarGet(evt, "message") == WM_KILLFOCUS)
        {
            if (_bValid != null)
            {
                // A false Valid result marks the owner invalid, makes this control current and
                // takes focus back. Returning 1 skips base.Dispatch for the kill-focus message.
                if (!Eval(_bValid, this))
                {
                    IVarPut(__Usual.ToObject(this.Owner), "Valid", false);
                    IVarPut(__Usual.ToObject(this.Owner), "CurrentControl", this);
                    this.SetFocus();
                    return 1;
                }
                // Reached only when a Valid block exists and passes; without a Valid block the
                // owner's Valid is left untouched.
                IVarPut(__Usual.ToObject(this.Owner), "Valid", true);
            }
        }
        else if (IVarGet(evt, "message") == WM_KEYDOWN)
        {
            int nTxtL;
            if (IVarGet(evt, "wParam") == VK_END)
            {
                // PostMessage queues EM_SETSEL, so it is processed after the edit has handled End
                // itself. The caret then lands at the trimmed end; e.g. "ab   " puts the caret at
                // 2.
                nTxtL = (int)SLen(RTrim((string)this.CurrentText));
                VOWin32APILibrary.Functions.PostMessage(this.Handle(), EM_SETSEL, (uint)nTxtL, nTxtL);
            }
            else if (IVarGet(evt, "wParam") == VK_RIGHT)
            {
                int start = (int)IVarGet(__Usual.ToObject(this.Selection), "start");
                int finish = (int)IVarGet(__Usual.ToObject(this.Selection), "finish");
                // Only with no selection and the caret at or past the trimmed end; the caret is
                // pinned there so Right cannot step into trailing blanks.
                if (start == finish && finish >= SLen(RTrim((string)this.TextValue)))
                {
                    nTxtL = (int)SLen(RTrim((string)this.TextValue));
                    VOWin32APILibrary.Functions.PostMessage(this.Handle(), EM_SETSEL, (uint)nTxtL, nTxtL);
                }
            }
            else if (IVarGet(evt, "wParam") == VK_DOWN)
            {
                // WM_NEXTDLGCTL with wParam 0 moves to the next control and with wParam 1 to the
                // previous one; lParam 0 makes wParam a direction.
                VOWin32APILibrary.Functions.PostMessage(_hHandle, WM_NEXTDLGCTL, 0u, 0);
            }
            else if (IVarGet(evt, "wParam") == VK_UP)
            {
                VOWin32APILibrary.Functions.PostMessage(_hHandle, WM_NEXTDLGCTL, 1u, 0);
            }
        }
        else if (IVarGet(evt, "message") == WM_GETDLGCODE)
        {
            // Enter runs cbEnterMethod only after SetCodeBlock was called. The message still goes
            // on to the base class.
            if (IVarGet(evt, "wParam") == VK_RETURN && lVerlassenBeiEnter)
            {
                Eval(cbEnterMethod, this);
            }
        }
        else if (IVarGet(evt, "message") == WM_LBUTTONDOWN)
        {
            // Clicking an already focused, empty control puts the caret at position 0.
            if (VOWin32APILibrary.Functions.GetFocus() == this.Handle() && Empty(this.TextValue))
            {
                VOWin32APILibrary.Functions.PostMessage(this.Handle(), EM_SETSEL, 0u, 0);
            }
        }
        return base.Dispatch(oEvent);
    }

    [ClipperCallingConvention(new string[] { "oE" })]
    public virtual __Usual Dispatched(params __Usual[] args)
    {
        __Usual oE = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        // Reads umsg here, while Dispatch reads message.
        uint nMessage = (uint)IVarGet(__Usual.ToObject(oE), "umsg");
        uint wSymbol = (uint)IVarGet(__Usual.ToObject(oE), "wParam");
        // Escape is handed to the owner's Escape method if it has one. It is always consumed with
        // 1, even when the owner has no such method.
        if (nMessage == WM_GETDLGCODE && wSymbol == VK_ESCAPE)
        {
            if (IsMethod(__Usual.ToObject(this.Owner), "Escape"))
            {
                Send(this.Owner, "Escape");
            }
            return 1;
        }

        // All filtering below applies only when the window lacks the ES_READONLY style; a
        // read-only window passes every message straight through.
        if ((VOWin32APILibrary.Functions.GetWindowLong(hWnd, GWL_STYLE) & ES_READONLY) == 0)
        {
            if (nMessage == WM_KEYDOWN || nMessage == WM_KEYUP || nMessage == WM_CHAR)
            {
                // Bit 0x8000 of GetKeyState is set while the key is held down.
                bool lShiftDown = (VOWin32APILibrary.Functions.GetKeyState(VK_SHIFT) & 0x8000) != 0;
                bool lControlDown = (VOWin32APILibrary.Functions.GetKeyState(VK_CONTROL) & 0x8000) != 0;
                bool lAllSelection = false;
                if (lShiftDown)
                {
                    if (nMessage == WM_KEYDOWN || nMessage == WM_KEYUP)
                    {
                        // Shift with Left, Right, End or Home on key down or up counts as a
                        // selection gesture. When lAllowSelection is also true, that gesture skips
                        // the control-code check.
                        lAllSelection = wSymbol == VK_LEFT ||
                                        wSymbol == VK_RIGHT ||
                                        wSymbol == VK_END ||
                                        wSymbol == VK_HOME;
                    }
                }
                // With Control held, only WM_CHAR messages are checked. Ctrl+key WM_KEYDOWN and
                // WM_KEYUP messages pass to the base class.
                if (!(lAllowSelection && lAllSelection) && (!lControlDown || nMessage == WM_CHAR))
                {
                    if (wSymbol == CTRL_C)
                    {
                        return 1;
                    }
                    else if (wSymbol == CTRL_V)
                    {
                        return 1;
                    }
                    else if (wSymbol == CTRL_X)
                    {
                        return 1;
                    }
                    else if (wSymbol == CTRL_Z)
                    {
                        return 1;
                    }
                }
            }
            else
            {
                // Messages other than key messages: paste, cut and undo are routed to this
                // object's own methods and consumed instead of reaching the base class.
                if (nMessage == WM_PASTE)
                {
                    this.Paste();
                    return 1;
                }
                else if (nMessage == WM_CUT)
                {
                    this.Cut();
                    return 1;
                }
                else if (nMessage == WM_UNDO)
                {
                    this.Undo();
                    return 1;
                }
            }
        }
        // This goes to the base class Dispatch, so this class's When/Valid and key handling in
        // Dispatch do not run on this path.
        return base.Dispatch(oE);
    }

    [ClipperCallingConvention(new string[] { "OFocusChangeEvent" })]
    public override __Usual FocusChange(params __Usual[] args)
    {
        __Usual oFocusChangeEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        // The base handler runs first, so the brush and selection set here override whatever it
        // applied.
        base.FocusChange(oFocusChangeEvent);
        __CurPos = 1;
        if (IsAccess(__Usual.ToObject(this.Owner), "ReadOnly"))
        {
            if (!IVarGet(__Usual.ToObject(this.Owner), "ReadOnly"))
            {
                // On gaining focus, the text is selected from 0 to its length with blanks trimmed
                // at both ends; on losing focus, the selection is cleared.
                if ((bool)IVarGet(__Usual.ToObject(oFocusChangeEvent), "gotFocus"))
                {
                    this.Background = GetGlobal(BrushFocusSymbol);
                    this.Selection = new VO.Selection(0, SLen(AllTrim((string)this.TextValue)));
                }
                else
                {
                    this.Background = GetGlobal(BrushNotFocusSymbol);
                    this.Selection = new VO.Selection(0, 0);
                }
            }
            else
            {
                // A read-only owner returns here, as do the branches below for owners without
                // ReadOnly access. The edit-position code after these branches runs only for an
                // owner that reports ReadOnly false.
                this.Background = GetGlobal(BrushNotFocusSymbol);
                this.Selection = new VO.Selection(0, 0);
                return default(__Usual);
            }
        }
        else if ((bool)IVarGet(__Usual.ToObject(oFocusChangeEvent), "gotFocus"))
        {
            this.Background = GetGlobal(BrushFocusSymbol);
            this.Selection = new VO.Selection(0, SLen(AllTrim((string)this.TextValue)));
            return default(__Usual);
        }
        else
        {
            this.Background = GetGlobal(BrushNotFocusSymbol);
            this.Selection = new VO.Selection(0, 0);
            return default(__Usual);
        }

        ushort wSel;
        if ((bool)IVarGet(__Usual.ToObject(oFocusChangeEvent), "GotFocus") && oEditString != null)
        {
            // wFocusSel picks where the caret goes: 2 puts it at the first edit position, 3 after
            // the last one, 1 selects the trimmed text.
            oEditString.lEndKey = false;
            if (wFocusSel == 2)
            {
                wSel = 1;
                // Starts at position 1. If that is not an edit position, it moves to the next one.
                // Subtracting 1 turns the one-based position into the zero-based offset that
                // EM_SETSEL uses.
                wSel = oEditString.IsEditPos(wSel)
                    ? wSel
                    : (ushort)oEditString.NextEditPos(wSel);
                wSel = (ushort)(wSel - 1);
                // Sent synchronously here, while the other two cases post theirs and take effect
                // later.
                VOWin32APILibrary.Functions.SendMessage(this.Handle(), EM_SETSEL, wSel, wSel);
            }
            else if (wFocusSel == 3)
            {
                wSel = (ushort)oEditString.PrevEditPos((int)SLen((string)this.CurrentText));
                VOWin32APILibrary.Functions.PostMessage(this.Handle(), EM_SETSEL, wSel, wSel);
            }
            else if (wFocusSel == 1)
            {
                wSel = (ushort)SLen(RTrim((string)this.TextValue));
                VOWin32APILibrary.Functions.PostMessage(this.Handle(), EM_SETSEL, 0u, wSel);
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual KeyUp(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        // Finds the first registered entry for the released key, so for duplicate key codes only
        // the earliest SetKey block runs. nPos is one-based and 0 means no match.
        uint nKey = (uint)IVarGet(__Usual.ToObject(oEvent), "keyCode");
        uint nPos = 0;
        for (int i = 0; i < ALen(_aSetKey); i++)
        {
            if (_aSetKey[i, 0] == nKey)
            {
                nPos = (uint)(i + 1);
                break;
            }
        }
        if (nPos > 0)
        {
            Eval(_aSetKey[(int)nPos - 1, 1], this);
        }
        // The base KeyUp always runs, whether or not a block matched.
        base.KeyUp(oEvent);
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual MouseButtonDown(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        // The base handler runs before the right-button block, so the block sees the state after
        // the click.
        base.MouseButtonDown(oEvent);
        if ((bool)IVarGet(__Usual.ToObject(oEvent), "isRightButton"))
        {
            if (_bMouseRight != null)
            {
                Eval(_bMouseRight, this);
            }
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual MouseButtonUp(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        base.MouseButtonUp(oEvent);
        int nStart = (int)IVarGet(__Usual.ToObject(this.Selection), "start");
        int nFinish = (int)IVarGet(__Usual.ToObject(this.Selection), "finish");
        // If the caret sits at or past the trimmed end, it is pinned at that end. If only the
        // selection's finish runs past it, the finish is cut back and the start kept; e.g. text
        // "abc  " with selection 1..5 becomes 1..3.
        if (nStart == nFinish && nFinish >= SLen(RTrim((string)this.TextValue)))
        {
            int nTxtL = (int)SLen(RTrim((string)this.TextValue));
            VOWin32APILibrary.Functions.PostMessage(this.Handle(), EM_SETSEL, (uint)nTxtL, nTxtL);
        }
        else if (nFinish > SLen(RTrim((string)this.TextValue)))
        {
            VOWin32APILibrary.Functions.PostMessage(this.Handle(), EM_SETSEL, (uint)nStart, (int)SLen(RTrim((string)this.TextValue)));
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "cbCodeBlock" })]
    public virtual __Usual SetCodeBlock(params __Usual[] args)
    {
        __Usual cbCodeBlock = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        // Also turns on lVerlassenBeiEnter; this class has no code that turns it off again.
        cbEnterMethod = (Codeblock)cbCodeBlock;
        lVerlassenBeiEnter = true;
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "nKeyCode", "bKeyBlock" })]
    public virtual __Usual SetKey(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual nKeyCode = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual bKeyBlock = nArgs >= 2 ? args[1] : __Usual._NIL;
        // Entries are appended without a duplicate check; KeyUp uses only the first match for a
        // key.
        AAdd(_aSetKey, new __Array(new __Usual[] { nKeyCode, bKeyBlock }));
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "bKeyBlock" })]
    public virtual __Usual SetRightMouseKey(params __Usual[] args)
    {
        __Usual bKeyBlock = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        // Evaluated by MouseButtonDown on right-button presses; a later call replaces the earlier
        // block.
        _bMouseRight = (Codeblock)bKeyBlock;
        return default(__Usual);
    }
}
