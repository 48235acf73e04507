/*
 * Draws and tracks one scroll arrow of a header using the Win32 DrawFrameControl scroll glyphs. It
 * reaches the bar through the parent header passed at construction, and Press repaints it only
 * when its pressed state changes.
 */
using System;
using VO;
using XSharp;
namespace GartaNia
{
    /// <summary>
    /// The OutlookBarArrow class.
    /// </summary>
    public class OutlookBarArrow : OutlookBarElement
    {
        /// <summary>
        /// args[0] is the name symbol handled by the base constructor; args[1] is the parent
        /// header, with NIL used when it is absent.
        /// </summary>
        public OutlookBarArrow(params __Usual[] args) : base(args) { _oParent = (OutlookBarHeader)__Usual.ToObject(args != null && args.Length >= 2 ? args[1] : __Usual._NIL); }
        private const UInt32 DFC_SCROLL = 3;
        private const UInt32 DFCS_SCROLLUP = 0;
        private const UInt32 DFCS_SCROLLDOWN = 1;
        /// <summary>
        /// The flag values are distinct bits, so adding them in Draw gives the same result as
        /// OR-ing them.
        /// </summary>
        private const UInt32 DFCS_PUSHED = 512;
        private const UInt32 DFCS_FLAT = 16384;

        protected OutlookBarHeader _oParent;
        public override OutlookBar Control
        {
	    get
	    {
                    return (OutlookBar)_oParent.Control;
	    }
        }

        public virtual unsafe bool Draw( void* hDC )
        {
            _winRECT r = new _winRECT();
            UInt32   s = 0;
            s = 0;
            Area.GetRectWin(&r);
            // A pressed down arrow in fab style gives 1 + 512 + 16384 = 16897. A name that is
            // neither up nor down leaves 0, the same value as the up glyph.
            if (_symName == SymbolNames.UpSymbol)
            {
                s = DFCS_SCROLLUP;
            }
            else
            if (_symName == SymbolNames.__down)
            {
                s = DFCS_SCROLLDOWN;
            }
            if (_lPressed)
            {
                s = s + DFCS_PUSHED;
            }
            if (Control.BarStyle == SymbolNames._fabstyle)
            {
                s = s + DFCS_FLAT;
            }
            VOWin32APILibrary.Functions.DrawFrameControl(hDC, &r, DFC_SCROLL, s);
            return true;

        }

        public virtual unsafe void Press( bool lOnOff )
        {
            void* r = null;
            if (lOnOff)
            {
                // Each state change repaints only this arrow, using a DC from the bar's window
                // that is then released.
                if (! _lPressed)
                {
                    _lPressed = true;
                    r = VOWin32APILibrary.Functions.GetDC(((VO.Control)Control).Handle());
                    Draw(r);
                    VOWin32APILibrary.Functions.ReleaseDC(((VO.Control)Control).Handle(), r);
                }

            }
            else
            {
                if (_lPressed)
                {
                    _lPressed = false;
                    r = VOWin32APILibrary.Functions.GetDC(((VO.Control)Control).Handle());
                    Draw(r);
                    VOWin32APILibrary.Functions.ReleaseDC(((VO.Control)Control).Handle(), r);
                }
            }
            return;

        }

        public override void Update( params __Usual[] args )
        {
            _oParent.Update();

        }

    }

}
