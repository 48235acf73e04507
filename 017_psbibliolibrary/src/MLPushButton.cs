/*
 * A push button that keeps its own visual state in flags (pressed, focused, disabled, mouse
 * release) and asks its owner to repaint its bounding box when one of them changes, so a subclass
 * can draw the face from those flags. Mouse clicks, BM_SETSTATE messages and focus and enable
 * changes set the flags before the repaint request. WM_PAINT goes to Expose instead of the default
 * handler. Return is claimed in WM_GETDLGCODE, and in KeyDown it calls the owner method named like
 * the button's NameSym. A symbol list records the groups the button belongs to, without
 * duplicates.
 */
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

public class MLPushButton : PushButton
{
    /// <summary>
    /// Win32 message and key codes, compared against the event's Message, uMsg and wParam in
    /// Dispatch and KeyDown.
    /// </summary>
    private const int BM_SETSTATE = 0x00F3;
    private const int WM_PAINT = 0x000F;
    private const int WM_GETDLGCODE = 0x0087;
    private const int VK_RETURN = 0x0D;

    protected unsafe void* _nHandle;
    protected bool _lPressed;
    protected bool _lFocus;
    protected bool _lDisabled;
    protected bool _lMouseOver;
    /// <summary>
    /// True once the mouse has left the button and false after it enters; it changes only while
    /// mouse sensitivity is on.
    /// </summary>
    protected bool _lMRelease;
    protected bool _lFirstDraw;
    protected bool _lMouseSenseStyle;
    /// <summary>
    /// Symbols of the groups this button belongs to; AScan positions are 1-based, so 0 means not a
    /// member.
    /// </summary>
    protected __Array _aGroups;

    public virtual bool MouseSensitive
    {
        set { _lMouseSenseStyle = value; }
    }

    public virtual void Assign2Group(__Symbol symGroup)
    {
        // AScan returns 0 when the symbol is absent, so each symbol is added at most once.
        if ((int)AScan(_aGroups, symGroup) == 0)
        {
            AAdd(_aGroups, symGroup);
        }
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual Disable(params __Usual[] args)
    {
        // The repaint happens only on the change to disabled; the base Disable runs every time.
        if (!_lDisabled)
        {
            _lDisabled = true;
            Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
        }
        base.Disable();

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        if (IVarGet(__Usual.ToObject(oEvent), "Message") == BM_SETSTATE)
        {
            // wParam 1 marks pressed and 0 released; the flag checks make a repeated state message
            // skip the repaint.
            if (!_lPressed && IVarGet(__Usual.ToObject(oEvent), "wParam") == 1)
            {
                _lPressed = true;
                Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
            }
            else if (_lPressed && IVarGet(__Usual.ToObject(oEvent), "wParam") == 0)
            {
                _lPressed = false;
                Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
            }
        }
        else if (IVarGet(__Usual.ToObject(oEvent), "uMsg") == WM_PAINT)
        {
            // Expose handles painting and 0 is returned, so the base dispatcher never sees
            // WM_PAINT.
            this.Expose(oEvent);
            return 0;
        }
        if (IVarGet(__Usual.ToObject(oEvent), "uMsg") == WM_GETDLGCODE)
        {
            if (IVarGet(__Usual.ToObject(oEvent), "wParam") != VK_RETURN) // TAB oder E_UP etc.
            {
                return base.Dispatch(oEvent);
            }
            else
            {
                // For Return the button sets its own event return value and returns without the
                // base handler, which leaves Return to KeyDown; other keys such as Tab take the
                // default path.
                EventReturnValue = 4;
                return true;
            }
        }
        return base.Dispatch(oEvent);
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual Enable(params __Usual[] args)
    {
        if (_lDisabled)
        {
            _lDisabled = false;
            Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
        }
        base.Enable();

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual FocusChange(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        // Base focus handling runs first, and a repaint is requested whether focus was gained or
        // lost.
        base.FocusChange(oEvent);

        if ((bool)IVarGet(__Usual.ToObject(oEvent), "GotFocus"))
        {
            _lFocus = true;
        }
        else
        {
            _lFocus = false;
        }
        Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
        return __Usual._NIL;
    }

    public virtual bool IsInGroup(__Symbol symGroup)
    {
        if ((int)AScan(_aGroups, symGroup) == 0)
        {
            return false;
        }
        return true;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual KeyDown(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        base.KeyDown(oEvent);
        if (IVarGet(__Usual.ToObject(oEvent), "wParam") == VK_RETURN)
        {
            // The owner method is called only if it exists; for example, a button whose NameSym is
            // #OK calls the owner's OK method.
            if (IsMethod(__Usual.ToObject(this.Owner), (string)this.NameSym))
            {
                Send(this.Owner, this.NameSym);
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual MouseButtonDown(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        // Only the left button changes the pressed flag, but base handling runs for every button.
        if (IVarGet(__Usual.ToObject(oEvent), "IsLeftButton") == true)
        {
            _lPressed = true;
            Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
        }
        return base.MouseButtonDown(oEvent);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual MouseButtonUp(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        if (IVarGet(__Usual.ToObject(oEvent), "IsLeftButton") == true)
        {
            _lPressed = false;
            Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
        }
        return base.MouseButtonUp(oEvent);
    }

    public virtual void MouseEnter()
    {
        if (this._lMouseSenseStyle)
        {
            _lMRelease = false;
            // While the button is focused or pressed its face does not depend on hover, so no
            // repaint is needed.
            if (!this._lFocus && !this._lPressed)
            {
                Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
            }
        }
    }

    public virtual void MouseExit()
    {
        if (this._lMouseSenseStyle)
        {
            _lMRelease = true;
            if (!this._lFocus && !this._lPressed)
            {
                Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
            }
        }
    }

    public virtual void RemoveFromGroup(__Symbol symGroup)
    {
        int uGroup;
        // Example: removing #B from {#A,#B,#C}: AScan gives 2, ADel shifts the array to
        // {#A,#C,NIL}, and ASize trims it to {#A,#C}.
        if ((uGroup = (int)AScan(_aGroups, symGroup)) > 0)
        {
            ADel(_aGroups, (uint)uGroup);
            ASize(_aGroups, ALen(_aGroups) - 1u);
        }
    }
}
