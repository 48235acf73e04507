/*
 * Makes a dialog whose registered controls move or stretch with the window and which cannot be
 * dragged smaller than a minimum size. RegisterDynControl stores pairs of a control and a mode
 * symbol. On each Resize, the change in size relative to _oCurSize is sent to every control, using
 * the horizontal change for x and width and the vertical change for y and height. Dispatch handles
 * WM_SIZING while _oMinSize is set, and Resize does its work only while _oCurSize is set. Close
 * destroys the registered controls and drops the list.
 */
using XSharp;
using VO;
using Rt = XSharp.RT.Functions;
using Win32 = VOWin32APILibrary.Functions;

public partial class dlgSizeable : dlgWindow
{
    /// <summary>
    /// WMSZ values tell which edge or corner of the window is being dragged.
    /// </summary>
    private const int WM_SIZING = 0x0214;
    private const int WMSZ_RIGHT = 2;
    private const int WMSZ_TOP = 3;
    private const int WMSZ_TOPLEFT = 4;
    private const int WMSZ_TOPRIGHT = 5;
    private const int WMSZ_BOTTOMRIGHT = 8;

    /// <summary>
    /// Each element is a two-item array: the control and its mode symbol.
    /// </summary>
    protected __Array _aDynControl;
    /// <summary>
    /// _oCurSize is the size that deltas are measured from, stored with the 5-pixel gap already
    /// removed; _oMinSize left null turns the minimum-size check off.
    /// </summary>
    protected Dimension _oCurSize, _oMinSize;
    protected bool _lReadOnly;

    private static __Usual Arg(__Usual[] args, int index)
    {
        return args != null && args.Length > index ? args[index] : __Usual._NIL;
    }

    public virtual __Usual ReadOnly
    {
        get { return _lReadOnly; }
        set { _lReadOnly = (bool)value; }
    }

    public override __Usual Close(params __Usual[] args)
    {
        __Usual oEvent = Arg(args, 0);
        uint aLen = Rt.ALen(_aDynControl);
        // The loop is 1-based, as ALen counts, so the index is reduced by one when accessing the
        // array.
        for (uint ii = 1; ii <= aLen; ii++)
        {
            Rt.Send(_aDynControl[(int)ii - 1, 0], "destroy");
        }
        _aDynControl = null;
        base.Close(oEvent);
        return __Usual._NIL;
    }

    public override unsafe __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = Arg(args, 0);
        object eventObj = __Usual.ToObject(oEvent);

        if (Rt.IVarGet(eventObj, "message") == (__Usual)WM_SIZING && _oMinSize != null)
        {
            // WM_SIZING's lParam points at the proposed window rectangle, and changing it in place
            // changes the size Windows applies.
            _winRECT* pRect = (_winRECT*)((System.IntPtr)Rt.IVarGet(eventObj, "lParam")).ToPointer();
            uint dwCode = (uint)Rt.IVarGet(eventObj, "wParam");
            // Widens the rectangle on the side being dragged, e.g. min width 300, left 100, right
            // 350 dragged on the right gives right = 400; other drags move left out instead.
            if (checked(pRect->right - pRect->left) < _oMinSize.Width)
            {
                if (Rt.InList(dwCode, WMSZ_BOTTOMRIGHT, WMSZ_RIGHT, WMSZ_TOPRIGHT))
                {
                    pRect->right = checked(pRect->left + (int)_oMinSize.Width);
                }
                else
                {
                    pRect->left = checked(pRect->right - (int)_oMinSize.Width);
                }
            }
            if (checked(pRect->bottom - pRect->top) < _oMinSize.Height)
            {
                // Dragging a top edge moves the top up; any other drag extends the bottom.
                if (Rt.InList(dwCode, WMSZ_TOP, WMSZ_TOPLEFT, WMSZ_TOPRIGHT))
                {
                    pRect->top = checked(pRect->bottom - (int)_oMinSize.Height);
                }
                else
                {
                    pRect->bottom = checked(pRect->top + (int)_oMinSize.Height);
                }
            }
            // Returns 1 without calling the base, which marks WM_SIZING as handled.
            return 1;
        }
        return base.Dispatch(oEvent);
    }

    public virtual __Usual RegisterDynControl(params __Usual[] args)
    {
        __Usual oControl = Arg(args, 0);
        __Usual symMode = Arg(args, 1);
        // A mode other than the four symbols checked in Resize is stored but never acted on.
        Rt.AAdd(_aDynControl, new __Array(new __Usual[] { oControl, symMode }));
        return __Usual._NIL;
    }

    public override unsafe __Usual Resize(params __Usual[] args)
    {
        __Usual oEvent = Arg(args, 0);
        // The base runs first; if _oCurSize is still null, nothing else happens.
        base.Resize(oEvent);

        if (_oCurSize != null)
        {
            object eventObj = __Usual.ToObject(oEvent);
            // The gap is taken from both the delta and the stored size so later deltas stay
            // consistent, e.g. stored 395, new width 420 gives 420-395-5 = 20.
            int nAddGap = 5;
            int _width = (int)(Rt.IVarGet(eventObj, "width") - _oCurSize.Width - nAddGap);
            int _height = (int)(Rt.IVarGet(eventObj, "height") - _oCurSize.Height);

            // While minimized, controls are left in place and the stored size is kept, so
            // restoring the window is measured from the last normal size.
            if (!Win32.IsIconic(Handle()))
            {
                // The new size becomes the base, so the next resize sends only the further change.
                _oCurSize = new Dimension(Rt.IVarGet(eventObj, "width") - nAddGap, Rt.IVarGet(eventObj, "height"));
                uint aLen = Rt.ALen(_aDynControl);

                // Window drawing is locked while the controls move and unlocked by passing null
                // afterwards.
                Win32.LockWindowUpdate(Handle());
                for (uint ii = 1; ii <= aLen; ii++)
                {
                    __Symbol symSizeMode = (__Symbol)_aDynControl[(int)ii - 1, 1];
                    if (symSizeMode == ResourceSymbols._x)
                    {
                        Rt.Send(_aDynControl[(int)ii - 1, 0], "SetDynXPos", _width);
                    }
                    else if (symSizeMode == ResourceSymbols._y)
                    {
                        Rt.Send(_aDynControl[(int)ii - 1, 0], "SetDynYPos", _height);
                    }
                    else if (symSizeMode == ResourceSymbols._width)
                    {
                        Rt.Send(_aDynControl[(int)ii - 1, 0], "SetDynWidth", _width);
                    }
                    else if (symSizeMode == ResourceSymbols._height)
                    {
                        Rt.Send(_aDynControl[(int)ii - 1, 0], "SetDynHeight", _height);
                    }
                }
                Win32.LockWindowUpdate(null);
            }
        }
        return __Usual._NIL;
    }
}
