/*
 * Extends the push button with five bitmaps, one for each visual state, and chooses among them
 * from the inherited flags inside a BeginPaint/EndPaint pair. Setting the up bitmap fills every
 * state that is still empty, so one bitmap is enough.
 */
using VO;
using XSharp;
using static XSharp.RT.Functions;

public class MLPushButtonBmp : MLPushButton
{
    private const int TRANSPARENT = 1;

    protected Bitmap _oButtonUp;
    protected Bitmap _oButtonDown;
    protected Bitmap _oButtonFocus;
    protected Bitmap _oButtonDisabled;
    protected Bitmap _oButtonHiLight;

    public virtual Bitmap BitmapDisable
    {
        set { _oButtonDisabled = value; }
    }

    public virtual Bitmap BitmapDown
    {
        set
        {
            // It also becomes the up image if none is set yet; setting BitmapUp afterwards keeps
            // this down image and replaces only the up one.
            if (_oButtonUp == null)
            {
                _oButtonUp = value;
            }
            _oButtonDown = value;
        }
    }

    public virtual Bitmap BitmapFocus
    {
        set { _oButtonFocus = value; }
    }

    public virtual Bitmap BitmapHiLight
    {
        set { _oButtonHiLight = value; }
    }

    public virtual Bitmap BitmapUp
    {
        // Example: BitmapUp(A) then BitmapDown(B) gives up A and down B, with focus, disabled and
        // hilight all A; the reverse order ends the same way.
        set
        {
            if (_oButtonDown == null)
            {
                _oButtonDown = value;
            }
            if (_oButtonFocus == null)
            {
                _oButtonFocus = value;
            }
            if (_oButtonDisabled == null)
            {
                _oButtonDisabled = value;
            }
            if (_oButtonHiLight == null)
            {
                _oButtonHiLight = value;
            }
            _oButtonUp = value;
        }
    }

    public virtual unsafe void DrawTheButton()
    {
        void* hWnd = this.Handle();
        void* hMemDC;
        _winRECT tRect;
        _winPAINTSTRUCT tPaint;

        hMemDC = VOWin32APILibrary.Functions.BeginPaint(hWnd, &tPaint);
        VOWin32APILibrary.Functions.SetBkMode(hMemDC, TRANSPARENT);

        tRect.top = 0;
        tRect.bottom = (int)IVarGet(__Usual.ToObject(this.Size), "Height");
        tRect.left = 0;
        tRect.right = (int)IVarGet(__Usual.ToObject(this.Size), "Width");

        // Priority: disabled first, then pressed over focus, then, when mouse sensitivity is on,
        // hilight unless the mouse has left; otherwise up.
        Bitmap uButton;
        if (this._lDisabled)
        {
            uButton = this._oButtonDisabled;
        }
        else if (this._lFocus || this._lPressed)
        {
            if (this._lPressed)
            {
                uButton = this._oButtonDown;
            }
            else
            {
                uButton = this._oButtonFocus;
            }
        }
        else if (this._lMouseSenseStyle)
        {
            if (this._lMRelease)
            {
                uButton = this._oButtonUp;
            }
            else
            {
                uButton = this._oButtonHiLight;
            }
        }
        else
        {
            uButton = this._oButtonUp;
        }
        // EndPaint must pair with the BeginPaint above on the same window handle.
        VOWin32APILibrary.Functions.EndPaint(hWnd, &tPaint);
    }
}
