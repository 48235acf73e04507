/*
 * Holds the settings for an icon push button: icons and bitmaps for the button states, text colour
 * and style, icon borders and size, and flat-style switches, all set through write-only
 * properties. Setting IconUp fills every icon state not yet set, and IconDown also fills an empty
 * up icon. An icon setter asks the owner to repaint only when the new icon is the one the current
 * state shows and _lFirstDraw is false.
 */
using VO;
using XSharp;
using static XSharp.RT.Functions;

public class MLPushButtonIcon : MLPushButton
{
    protected Bitmap _oButtonUp;
    protected Bitmap _oButtonDown;
    protected Bitmap _oButtonFocus;
    protected Bitmap _oButtonDisabled;
    protected Bitmap _oButtonHiLight;

    protected Icon _oIconUp;
    protected Icon _oIconDown;
    protected Icon _oIconDisabled;
    protected Icon _oIconHiLight;

    protected uint _nLeft;
    protected uint _nTop;
    protected uint _nButtonColor;
    protected bool _lFlatStyle;
    protected bool _lDrawFlatFrame;
    protected bool _lAllowResize;
    protected uint _dwTextStyle;
    protected Dimension _oIconSize;

    protected Bitmap _oBmpUp;
    protected Bitmap _oBmpDown;

    public virtual bool AllowIconResize
    {
        set { _lAllowResize = value; }
    }

    public virtual Bitmap BmpDown
    {
        set
        {
            if (_oBmpUp == null)
            {
                _oBmpUp = value;
            }
            _oBmpDown = value;
        }
    }

    /// <summary>
    /// Mirrors BmpDown: whichever is set first also fills the other, and a later set replaces only
    /// its own slot.
    /// </summary>
    public virtual Bitmap BmpUp
    {
        set
        {
            if (_oBmpDown == null)
            {
                _oBmpDown = value;
            }
            _oBmpUp = value;
        }
    }

    public virtual int ButtonTextColor
    {
        // The checked cast makes a negative value throw OverflowException instead of wrapping to a
        // large unsigned number; LeftIconBorder and TopIconBorder follow the same rule.
        set { _nButtonColor = checked((uint)value); }
    }

    public virtual bool DrawFlatFrame
    {
        set { _lDrawFlatFrame = value; }
    }

    public virtual bool FlatButton
    {
        set { _lFlatStyle = value; }
    }

    public virtual Icon IconDisabled
    {
        set
        {
            _oIconDisabled = value;
            if (!_lFirstDraw && _lDisabled)
            {
                Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
            }
        }
    }

    public virtual Icon IconDown
    {
        set
        {
            _oIconDown = value;
            if (_oIconUp == null)
            {
                _oIconUp = value;
            }
            // The repaint happens only when the down icon is the one on screen, that is, when the
            // button is pressed and enabled.
            if (!_lFirstDraw && _lPressed && !_lDisabled)
            {
                Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
            }
        }
    }

    public virtual Icon IconHiLight
    {
        set { _oIconHiLight = value; }
    }

    public virtual Dimension IconSize
    {
        set { _oIconSize = value; }
    }

    public virtual Icon IconUp
    {
        set
        {
            _oIconUp = value;
            if (_oIconDown == null)
            {
                _oIconDown = value;
            }
            if (_oIconDisabled == null)
            {
                _oIconDisabled = value;
            }
            if (_oIconHiLight == null)
            {
                _oIconHiLight = value;
            }
            // The up icon shows only when the button is neither pressed nor disabled; in other
            // states a change waits for the next repaint.
            if (!_lFirstDraw && !_lPressed && !_lDisabled)
            {
                Send(this.Owner, "RepaintBoundingBox", new BoundingBox(this.Origin, this.Size));
            }
        }
    }

    public virtual int LeftIconBorder
    {
        set { _nLeft = checked((uint)value); }
    }

    public virtual uint TextStyle
    {
        set { _dwTextStyle = value; }
    }

    public virtual int TopIconBorder
    {
        set { _nTop = checked((uint)value); }
    }
}
