/*
 * Extends a rich edit control that turns plain text into RTF on assignment, toggles Stretch and
 * Reset with F12 and controls its sibling controls. The Value setter wraps text that does not
 * start with "{\rtf" in a fixed Arial header. It changes one specific Courier New RTF prefix to
 * Arial and passes other RTF through unchanged. GetBuddyGroupbox finds, once, the group box named
 * "FRM" plus this control's name from its fourth character on. ShowAllControls then shows or hides
 * every control on the owner except this one and that group box. SetStyle turns the disabled style
 * into ReadOnly.
 */
using XSharp;
using VO;
using Rt = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class rtfStandard : RichEdit
{
    private const int WM_KEYUP = 0x0101;
    private const int VK_F12 = 0x7B;
    private const int WS_DISABLED = 0x08000000;

    /// <summary>
    /// Flipped on each F12 key-up to choose between Stretch and Reset.
    /// </summary>
    protected bool _lZoomed;
    protected Dimension _oSize;
    protected Point _oPoint;
    /// <summary>
    /// Set on the first GetBuddyGroupbox call, so the search runs once even when nothing matches.
    /// </summary>
    protected bool _lGroupbox;
    protected GroupBox _oGroupbox;
    protected Dimension _oGroupSize;
    protected Point _oGroupPoint;

    /// <summary>
    /// Font size used by Header; RTF \fs counts half-points, so 10 becomes \fs20.
    /// </summary>
    protected uint _nHeight;

    private static __Usual Arg(__Usual[] args, int index)
    {
        return args != null && args.Length > index ? args[index] : __Usual._NIL;
    }

    private static __Usual ToUsual(object value)
    {
        return new __Usual(value);
    }

    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = Arg(args, 0);
        object eventObj = __Usual.ToObject(oEvent);
        if (Rt.IVarGet(eventObj, "message") == (__Usual)WM_KEYUP && Rt.IVarGet(eventObj, "wParam") == (__Usual)VK_F12)
        {
            // The assignment flips the flag and tests its new value: the first press calls
            // Stretch, the second calls Reset.
            if (_lZoomed = !_lZoomed)
            {
                Stretch();
            }
            else
            {
                Reset();
            }
        }
        return base.Dispatch(oEvent);
    }

    public virtual string Header
    {
        get
        {
            return @"{\rtf1\ansi\ansicpg1252\deff0\deflang1031\deflangfe1031" +
                @"{\colortbl\red0\green0\blue0;\red255\green0\blue0;\red0\green255\blue0;\red0\green0\blue255;\red128\green128\blue128;}" +
                @"{\fonttbl{\f0\fmodern\fprq1\fcharset0 Courier New;}}" + "\r\n" +
                @"\viewkind4\uc1\pard\f0\fs" + Rt.NTrim(checked(_nHeight * 2)) + " " + "\r\n";
        }
    }

    public override __Usual Value
    {
        set
        {
            // Compares the first five characters in lower case, so any text not starting with
            // "{\rtf" is treated as plain text.
            if (Core.Lower(Core.Left((string)value, 5)) != @"{\rtf")
            {
                base.Value = Text2Rtf(value);
            }
            else if (__Usual.__InexactEquals(value, @"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Courier New;}"))
            {
                base.Value = Text2Arial(value);
            }
            else
            {
                base.Value = value;
            }
        }
    }

    public override __Usual FocusChange(params __Usual[] args)
    {
        __Usual oEvent = Arg(args, 0);
        base.FocusChange(oEvent);
        // On gaining focus the selection is set to 0,0, putting the caret at the start.
        if ((bool)Rt.IVarGet(__Usual.ToObject(oEvent), "GotFocus"))
        {
            Selection = ToUsual(new Selection(0, 0));
        }
        return __Usual._NIL;
    }

    public virtual __Usual GetBuddyGroupbox(params __Usual[] args)
    {
        NameSymbolFilter filter = new NameSymbolFilter();
        __Array ctrls;
        uint ii;

        if (!_lGroupbox)
        {
            _lGroupbox = true;
            // A DataWindow keeps its controls on its form surface, so the controls are collected
            // from there.
            if (__Usual.ToObject(Owner) is DataWindow)
            {
                ctrls = brirevex.Functions.GetAllControls((DialogWindow)__Usual.ToObject(Rt.Send(Owner, "__getFormSurface")));
            }
            else
            {
                ctrls = brirevex.Functions.GetAllControls((DialogWindow)__Usual.ToObject(Owner));
            }
            // E.g. a Name of "RTFNOTES" gives SubStr2 from position 4, "NOTES", and the symbol for
            // "FRMNOTES".
            filter.symName = Rt.String2Symbol("FRM" + Core.SubStr2((string)Name, 4));
            // The delegate does the matching; the string restates the same test in X# syntax.
            ii = Rt.AScan(ctrls, ToUsual(new CodeBlock(new ParamResultFunc<__Usual, __Usual>(filter.MatchesNameSymbol),
                "{ | o | IIF (o != NULL_OBJECT .and. IsAccess (o, #NameSym), o:nameSym == symName, FALSE) }")));
            // AScan returns a 1-based index, or 0 when no control matches; on a match, the group
            // box, its size and its origin are kept.
            if (ii > 0)
            {
                _oGroupbox = (GroupBox)__Usual.ToObject(ctrls[(int)ii - 1]);
                _oGroupSize = (Dimension)__Usual.ToObject(_oGroupbox.Size);
                _oGroupPoint = (Point)__Usual.ToObject(_oGroupbox.Origin);
            }
        }
        return __Usual._NIL;
    }

    public virtual __Usual HideAllControls(params __Usual[] args)
    {
        ShowAllControls(false);
        return __Usual._NIL;
    }

    public virtual __Usual ShowAllControls(params __Usual[] args)
    {
        __Usual lShow = Arg(args, 0);
        __Array ctrls;

        // Defaults to showing; HideAllControls passes false.
        Rt.Default(ref lShow, true);
        if (__Usual.ToObject(Owner) is DataWindow)
        {
            ctrls = brirevex.Functions.GetAllControls((DialogWindow)__Usual.ToObject(Rt.Send(Owner, "__getFormSurface")));
        }
        else
        {
            ctrls = brirevex.Functions.GetAllControls((DialogWindow)__Usual.ToObject(Owner));
        }

        uint count = Rt.ALen(ctrls);
        for (uint i = 1; i <= count; i++)
        {
            __Usual ctrl = ctrls[(int)i - 1];
            object ctrlObj = __Usual.ToObject(ctrl);
            // Skips objects without a Show method, this control and the buddy group box, which
            // stay as they are.
            if (ctrlObj != null && Rt.IsMethod(ctrlObj, (string)ResourceSymbols._show) && !ReferenceEquals(ctrlObj, this) && !ReferenceEquals(ctrlObj, _oGroupbox))
            {
                if ((bool)lShow)
                {
                    Rt.Send(ctrl, "Show");
                }
                else
                {
                    Rt.Send(ctrl, "Hide");
                }
            }
        }
        return __Usual._NIL;
    }

    public override __Usual SetStyle(params __Usual[] args)
    {
        __Usual nStyle = Arg(args, 0);
        __Usual lSet = Arg(args, 1);
        Rt.Default(ref lSet, true);
        // Disabling maps to ReadOnly, so lSet true makes the text read-only; all other styles go
        // to the base.
        if (nStyle == (__Usual)WS_DISABLED)
        {
            ReadOnly = lSet;
        }
        else
        {
            base.SetStyle(nStyle, lSet);
        }
        return __Usual._NIL;
    }

    public virtual __Usual Text2Arial(params __Usual[] args)
    {
        __Usual cText = Arg(args, 0);
        // Replaces every "Courier New" in the text with "Arial".
        return Rt.StrTran(cText, "Courier New", "Arial");
    }

    public virtual __Usual Text2Rtf(params __Usual[] args)
    {
        __Usual cText = Arg(args, 0);
        // Each CRLF becomes "\par" plus CR inside a 10-point Arial header, e.g. "a\r\nb" ends in
        // "a\par\rb\par}".
        return @"{\rtf1\ansi\ansicpg1252\deff0\deflang1031{\fonttbl{\f0\fnil\fcharset0 Arial;}}\viewkind4\uc1\pard\f0\fs20 "
            + Rt.StrTran(cText, "\r\n", "\\par\r")
            + @"\par}";
    }

    /// <summary>
    /// Holds the symbol that the scan delegate compares each control's NameSym against.
    /// </summary>
    private sealed class NameSymbolFilter
    {
        public __Symbol symName;

        internal __Usual MatchesNameSymbol(__Usual o)
        {
            object control = __Usual.ToObject(o);
            // Null entries and controls without a NameSym access count as no match.
            if (control == null || !Rt.IsAccess(control, (string)ResourceSymbols._namesym))
            {
                return false;
            }
            return (__Symbol)Rt.IVarGet(control, "nameSym") == symName;
        }
    }
}
