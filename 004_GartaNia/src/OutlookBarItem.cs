/*
 * Represents one clickable entry in a header: an image-list icon, an optional caption drawn in a
 * separate label rectangle, and a gradient colour. It reaches the bar only through its parent
 * header, which AddItem sets, so Control, Draw and Update all depend on that link. Draw, HiLite
 * and Press pick a routine by the bar's style. DrawStd paints a one-pixel frame around the area
 * whose colours mark the normal, highlighted or pressed state, then the icon and caption, all
 * clipped to the bar's inside rectangle. TotalHeight gives the vertical space the header's layout
 * reserves for the item.
 */
using XSharp;
using System;

using System.Collections.Generic;
using VO;


namespace GartaNia
{
    /// <summary>
    /// The OutlookBarItem class.
    /// </summary>
    public partial class OutlookBarItem : OutlookBarBase
    {
        /// <summary>
        /// Win32 GDI, image-list and DrawText constants for the calls in DrawStd.
        /// </summary>
        private const Int32 PS_SOLID = 0;
        private const UInt32 ILD_NORMAL = 0;
        private const Int32 ANSI_VAR_FONT = 12;
        private const Int32 TRANSPARENT = 1;
        private const UInt32 DT_CENTER = 1;
        private const UInt32 DT_WORDBREAK = 16;

        /// <summary>
        /// 1-based image position; DrawStd subtracts one before calling ImageList_Draw.
        /// </summary>
        protected Int32 _iImage;
        protected OutlookBarHeader _oParentHeader;
        protected WRect _oLabelArea;
        protected VO.Color _oGradientColor;

        public virtual OutlookBarHeader __ParentHeader
        {
	    set
	    {
                var _oParentHeaderPar = value;
                _oParentHeader = _oParentHeaderPar;
	    }
        }

        public override OutlookBar Control
        {
	    get
	    {
                return _oParentHeader.Control;
	    }
        }

        public virtual VO.Color GradientColor
        {
	    get
	    {
                return _oGradientColor;
	    }
	    set
	    {
                var _oGradientColorPar = value;
                _oGradientColor = _oGradientColorPar;
	    }
        }

        public virtual __Usual Header
        {
	    get
	    {
                return _oParentHeader;
	    }
        }

        public virtual Int32 ImageIndex
        {
	    get
	    {
                return _iImage;
	    }
        }

        public virtual VO.BoundingBox LabelArea
        {
	    get
	    {
                // Read and written through WRect.BoundingBox, so _oLabelArea must be assigned
                // before use.
                return _oLabelArea.BoundingBox;
	    }
	    set
	    {
                var _oLabelAreaPar = value;
                _oLabelArea.BoundingBox = _oLabelAreaPar;
	    }
        }

        public virtual Int32 TotalHeight
        {
	    get
	    {
                Int32 iResult = 0;
                 // Caption space is added only when Caption is not empty. Area height 32,
                 // LabelSpacing 2 and label height 16 give 50; without a caption the result is 32.
                 iResult = Area.Height;
                if (! XSharp.RT.Functions.Empty(Caption))
                {
                    iResult = iResult + Control.LabelSpacing;
                    iResult = (Int32)(iResult + LabelArea.Height);
                }
                return iResult;
	    }
        }

        public virtual unsafe bool Draw( void* hDC )
        {
            if (_oParentHeader.BarStyle == SymbolNames._fabstyle)
            {
                DrawFab(hDC, false);
            }
            else if (_oParentHeader.BarStyle == SymbolNames._newstyle)
            {
                DrawNew(hDC, false);
            }
            else
            {
                DrawStd(hDC, false);
            }
            return true;

        }

        public virtual unsafe bool DrawBackground( void* hDC, _winRECT* Rect )
        {
            void* hBrush = null;
            UInt32 nColor = 0;
            // A brush is created and deleted on every call; the caller owns both the DC and the
            // rectangle being filled.
            nColor = (UInt32)_oParentHeader.BackgroundColor.ColorRef;
            hBrush = VOWin32APILibrary.Functions.CreateSolidBrush(nColor);
            VOWin32APILibrary.Functions.FillRect(hDC, Rect, hBrush);
            VOWin32APILibrary.Functions.DeleteObject(hBrush);
            return true;

        }

        public virtual unsafe bool DrawHiLiteBackground( void* hDC, _winRECT* Rect )
        {
            void* hBrush = null;
            UInt32 nColor = 0;
            nColor = (UInt32)_oParentHeader.HiliteBackgroundColor.ColorRef;
            hBrush = VOWin32APILibrary.Functions.CreateSolidBrush(nColor);
            VOWin32APILibrary.Functions.FillRect(hDC, Rect, hBrush);
            VOWin32APILibrary.Functions.DeleteObject(hBrush);
            return true;

        }

        public virtual unsafe void DrawStd( void* hDC, bool lOnOff )
        {
            List<IntPtr> pszAllocations = new List<IntPtr>();
            try
            {
                _winRECT oItem = new _winRECT();
                void* hPen = null;
                void* hOldPen = null;
                UInt32 nClr1 = 0;
                UInt32 nClr2 = 0;
                OutlookBar oParent = null;
                VO.Color oBackground = null;
                _winRECT rcInside = new _winRECT();
                void* hRgn = null;
                void* hSaved = null;
                Int32 y = 0;
                void* hIml = null;
                Int32 x = 0;
                Int32 z = 0;
                _winRECT rcItem = new _winRECT();
                void* hFont = null;
                void* hOldFont = null;
                UInt32 nOldTextColor = 0;
                Int32 nOldBkMode = 0;
                Area.GetRectWin(&oItem);
                // Growing the rectangle by one pixel on each side puts the frame just outside the
                // item's area, clear of the icon drawn at Area's top-left.
                VOWin32APILibrary.Functions.InflateRect(&oItem, 1, 1);
                Control.GetInsideRect(&rcInside);
                // The saved state is restored by RestoreDC(hDC, -1) at the end, which also removes
                // the clip region selected here.
                hSaved = (void*)VOWin32APILibrary.Functions.SaveDC(hDC);
                hRgn = VOWin32APILibrary.Functions.CreateRectRgnIndirect(&rcInside);
                VOWin32APILibrary.Functions.SelectClipRgn(hDC, hRgn);
                // SelectClipRgn keeps its own copy of the region, so the handle can be deleted
                // right away.
                VOWin32APILibrary.Functions.DeleteObject(hRgn);
                // Pressed takes priority over lOnOff. A pressed item gets a black top-left and a
                // system-colour bottom-right, and a highlighted one gets the reverse. Otherwise
                // both edges use the bar background, so any earlier frame is erased.
                if (_lPressed)
                {
                    nClr1 = XSharp.Core.Functions.RGB(0, 0, 0);
                    nClr2 = VOWin32APILibrary.Functions.GetSysColor(20);
                }
                else if (lOnOff)
                {
                    nClr1 = VOWin32APILibrary.Functions.GetSysColor(20);
                    nClr2 = XSharp.Core.Functions.RGB(0, 0, 0);
                }
                else
                {
                    oParent = Control;
                    oBackground = oParent.BackgroundColor;
                    nClr2 = (UInt32)oBackground.ColorRef;
                    nClr1 = nClr2;
                }
                hPen = VOWin32APILibrary.Functions.CreatePen(PS_SOLID, 1, nClr1);
                hOldPen = VOWin32APILibrary.Functions.SelectObject(hDC, hPen);
                // The first pen draws the top edge from right to left, then the left edge
                // downward.
                VOWin32APILibrary.Functions.MoveToEx(hDC, oItem.right, oItem.top, (_winPOINT*)null);
                VOWin32APILibrary.Functions.LineTo(hDC, oItem.left, oItem.top);
                VOWin32APILibrary.Functions.LineTo(hDC, oItem.left, oItem.bottom);
                // The pen is deselected before DeleteObject, since a GDI object still selected
                // into a DC is not deleted.
                VOWin32APILibrary.Functions.SelectObject(hDC, hOldPen);
                VOWin32APILibrary.Functions.DeleteObject(hPen);

                hPen = VOWin32APILibrary.Functions.CreatePen(PS_SOLID, 1, nClr2);
                // hOldPen still holds the DC's original pen, so restoring it below also releases
                // this second pen, which draws the bottom edge and then the right edge upward.
                VOWin32APILibrary.Functions.SelectObject(hDC, hPen);
                VOWin32APILibrary.Functions.MoveToEx(hDC, oItem.left, oItem.bottom, (_winPOINT*)null);
                VOWin32APILibrary.Functions.LineTo(hDC, oItem.right, oItem.bottom);
                VOWin32APILibrary.Functions.LineTo(hDC, oItem.right, oItem.top);
                VOWin32APILibrary.Functions.SelectObject(hDC, hOldPen);
                VOWin32APILibrary.Functions.DeleteObject(hPen);
                x = Area.Left;
                z = Area.Top;
                y = _iImage - 1; // ImageList starts at index 0
                hIml = Control.ImageList.Handle();
                // The icon is drawn at the item's top-left corner.
                VOWin32APILibrary.Functions.ImageList_Draw(hIml, y, hDC, x, z, ILD_NORMAL);
                if (! XSharp.RT.Functions.Empty(Caption))
                {
                    _oLabelArea.GetRectWin(&rcItem);
                    hFont = VOWin32APILibrary.Functions.GetStockObject(ANSI_VAR_FONT);
                    hOldFont = VOWin32APILibrary.Functions.SelectObject(hDC, hFont);
                    nOldTextColor = VOWin32APILibrary.Functions.SetTextColor(hDC, XSharp.Core.Functions.RGB(255, 255, 255));
                    nOldBkMode = VOWin32APILibrary.Functions.SetBkMode(hDC, TRANSPARENT);
                    // A length of -1 lets DrawText measure the caption itself. The text is white
                    // on a transparent background, centred and word-wrapped inside the label
                    // rectangle, and the font, colour and mode are restored afterwards.
                    VOWin32APILibrary.Functions.DrawText(hDC, new __Psz(XSharp.Internal.CompilerServices.String2Psz(_cCaption, pszAllocations)), -1, &rcItem, DT_CENTER | DT_WORDBREAK);
                    VOWin32APILibrary.Functions.SelectObject(hDC, hOldFont);
                    VOWin32APILibrary.Functions.SetTextColor(hDC, nOldTextColor);
                    VOWin32APILibrary.Functions.SetBkMode(hDC, nOldBkMode);
                }
                VOWin32APILibrary.Functions.RestoreDC(hDC, - 1);
            }
            finally
            {
                // Frees the native string buffers made by String2Psz, even if drawing throws.
                XSharp.Internal.CompilerServices.String2PszRelease(pszAllocations);
            }
            return;
        }

        /// <summary>
        /// Same dispatch as Draw, but lOnOff is passed on, so the standard style draws the
        /// highlight frame for true and the normal frame for false.
        /// </summary>
        public virtual unsafe void HiLite( void* hDC, bool lOnOff )
        {
            if (_oParentHeader.BarStyle == SymbolNames._fabstyle)
            {
                DrawFab(hDC, lOnOff);
            }
            else if (_oParentHeader.BarStyle == SymbolNames._newstyle)
            {
                DrawNew(hDC, lOnOff);
            }
            else
            {
                DrawStd(hDC, lOnOff);
            }
            return;
        }

        public virtual unsafe void Press( bool lOnOff )
        {
            void* hDC = null;
            if (lOnOff)
            {
                // Repaints only on a state change and always with lOnOff false, so the new look
                // comes from _lPressed alone; the DC is released after drawing.
                if (! _lPressed)
                {
                    _lPressed = true;
                    hDC = VOWin32APILibrary.Functions.GetDC(((VO.Control)Control).Handle());
                    if (_oParentHeader.BarStyle == SymbolNames._fabstyle)
                    {
                        DrawFab(hDC, false);
                    }
                    else if (_oParentHeader.BarStyle == SymbolNames._newstyle)
                    {
                        DrawNew(hDC, false);
                    }
                    else
                    {
                        DrawStd(hDC, false);
                    }
                    VOWin32APILibrary.Functions.ReleaseDC(((VO.Control)Control).Handle(), hDC);
                }
            }
            else
            {
                if (_lPressed)
                {
                    _lPressed = false;
                    hDC = VOWin32APILibrary.Functions.GetDC(((VO.Control)Control).Handle());
                    if (_oParentHeader.BarStyle == SymbolNames._fabstyle)
                    {
                        DrawFab(hDC, false);
                    }
                    else if (_oParentHeader.BarStyle == SymbolNames._newstyle)
                    {
                        DrawNew(hDC, false);
                    }
                    else
                    {
                        DrawStd(hDC, false);
                    }
                    VOWin32APILibrary.Functions.ReleaseDC(((VO.Control)Control).Handle(), hDC);
                }
            }
            return;
        }

        public override void Update( params __Usual[] args )
        {
            // Passes the refresh up through the header to the bar; without a parent header nothing
            // happens.
            if (_oParentHeader != null)
            {
                _oParentHeader.Update();
            }
        }

    }

}
