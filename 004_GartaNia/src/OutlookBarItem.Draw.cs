/*
 * Draws one item of an Outlook-style bar in two looks. DrawNew first paints the flat look through
 * DrawFab, then adds a sunken or raised edge around the image and, if the bar boxes its items, a
 * frame around the item. DrawFab fills the item background, clipped to the control's inside
 * rectangle, then calls __DrawImageAndLabel. The methods share the pressed flag _lPressed, the
 * image rectangle Area and the caption rectangle _oLabelArea, whose width decides how far the fill
 * reaches to the left.
 */
using XSharp;
using System;

using System.Collections.Generic;
using VO;


namespace GartaNia
{
    /// <summary>
    /// The OutlookBarItem class: constructor and the flat (FABSTYLE) and boxed (NEWSTYLE) drawing.
    /// </summary>
    public partial class OutlookBarItem
    {
        /// <summary>
        /// Arguments: symName, cCaption, iImage (one-based image of the bar's ImageList).
        /// </summary>
        public OutlookBarItem( params __Usual[] args )
        {
            // args may be null. A missing symbol, a non-string caption or a NIL image fall back to
            // an empty symbol, an empty caption and image 0. Image 0 draws no image.
            Int32 argCount = args != null ? args.Length : 0;
            _symName = argCount >= 1 ? (__Symbol)args[0] : default(__Symbol);
            _cCaption = argCount >= 2 && args[1].IsString ? (String)args[1] : "";
            _iImage = argCount >= 3 && !args[2].IsNil ? (Int32)args[2] : 0;
            // The label area starts empty, with zero width. DrawFab only widens the fill leftward
            // once the label area has some width.
            _oLabelArea = new WRect();
        }

        internal WRect _oLabelAreaRect
        {
            get
            {
                return _oLabelArea;
            }
        }

        /// <summary>
        /// Flat style: the image and label sit on the items background; hilite or pressed fills
        /// them with the hilite color, in the header's gradient color when one is set.
        /// </summary>
        public virtual unsafe void DrawFab( void* hDC, bool lOnOff )
        {
            _winRECT rcItem = new _winRECT();
            _winRECT rcInside = new _winRECT();
            void* hBrush = null;
            Area.GetRectWin(&rcItem);
            // The fill covers the image area joined with the label area. For example, with an item
            // bottom of 40 and a label bottom of 70, the fill reaches 70. An empty label area with
            // left 0 does not stretch the fill to x = 0.
            rcItem.bottom = _oLabelArea.Bottom > rcItem.bottom ? _oLabelArea.Bottom : rcItem.bottom;
            rcItem.left = _oLabelArea.Left < rcItem.left && _oLabelArea.Width > 0 ? _oLabelArea.Left : rcItem.left;
            rcItem.right = _oLabelArea.Right > rcItem.right ? _oLabelArea.Right : rcItem.right;
            Control.GetInsideRect(&rcInside);
            // The DC state is saved before the clip region is selected, so RestoreDC(hDC, -1) at
            // the end removes the clip again.
            VOWin32APILibrary.Functions.SaveDC(hDC);
            void* hRgn = VOWin32APILibrary.Functions.CreateRectRgnIndirect(&rcInside);
            VOWin32APILibrary.Functions.SelectClipRgn(hDC, hRgn);
            // SelectClipRgn keeps its own copy of the region, so the region handle can be freed
            // right away.
            VOWin32APILibrary.Functions.DeleteObject(hRgn);
            // Pressed or highlighted (lOnOff) items get the hilite fill. All other items get the
            // control's items background color.
            if (_lPressed || lOnOff)
            {
                if (_oGradientColor != null)
                {
                    hBrush = VOWin32APILibrary.Functions.CreateSolidBrush((UInt32)_oGradientColor.ColorRef);
                    VOWin32APILibrary.Functions.FillRect(hDC, &rcItem, hBrush);
                    VOWin32APILibrary.Functions.DeleteObject(hBrush);
                }
                else
                {
                    DrawHiLiteBackground(hDC, &rcItem);
                }
            }
            else
            {
                hBrush = VOWin32APILibrary.Functions.CreateSolidBrush((UInt32)Control.ItemsBackgroundColor.ColorRef);
                VOWin32APILibrary.Functions.FillRect(hDC, &rcItem, hBrush);
                VOWin32APILibrary.Functions.DeleteObject(hBrush);
            }
            // A pressed item draws its image one pixel right and down.
            __DrawImageAndLabel(hDC, _lPressed ? 1 : 0);
            VOWin32APILibrary.Functions.RestoreDC(hDC, -1);
        }

        /// <summary>
        /// Boxed style: like the flat style, with a sunken (pressed) or raised (hilite) edge
        /// around the image, and a frame around each item when the bar boxes its items.
        /// </summary>
        public virtual unsafe void DrawNew( void* hDC, bool lOnOff )
        {
            const UInt32 BDR_RAISEDINNER = 4, BDR_SUNKENOUTER = 2, BF_RECT = 15;
            _winRECT rcItem = new _winRECT();
            void* hBrush = null;
            // The whole flat look is painted first. This method only adds edges and the frame on
            // top of it.
            DrawFab(hDC, lOnOff);
            Area.GetRectWin(&rcItem);
            // The edge is pushed 2 pixels outside the image area, so it does not cover the image.
            VOWin32APILibrary.Functions.InflateRect(&rcItem, 2, 2);
            // Pressed wins over highlighted. An item that is neither gets no edge, only the flat
            // fill.
            if (_lPressed)
            {
                VOWin32APILibrary.Functions.DrawEdge(hDC, &rcItem, BDR_SUNKENOUTER, BF_RECT);
            }
            else if (lOnOff)
            {
                VOWin32APILibrary.Functions.DrawEdge(hDC, &rcItem, BDR_RAISEDINNER, BF_RECT);
            }
            if (Control.IsItemsBoxed)
            {
                // The frame keeps the inflated image top but takes its left, right and bottom from
                // the label area. This makes it enclose both the image and the caption.
                rcItem.left = _oLabelArea.Left;
                rcItem.right = _oLabelArea.Right;
                rcItem.bottom = _oLabelArea.Bottom;
                // This is a stock object, so it is not deleted afterwards.
                hBrush = VOWin32APILibrary.Functions.GetStockObject(4); // BLACK_BRUSH
                VOWin32APILibrary.Functions.FrameRect(hDC, &rcItem, hBrush);
            }
        }

        /// <summary>
        /// Draws the image (moved by nOffset pixels when pressed) and the wrapped caption in the
        /// header's text color (white without one).
        /// </summary>
        protected virtual unsafe void __DrawImageAndLabel( void* hDC, Int32 nOffset )
        {
            // This list collects the native string buffers made for DrawText. The finally block
            // frees them even when drawing throws.
            List<IntPtr> pszAllocations = new List<IntPtr>();
            _winRECT rcItem = new _winRECT();
            void* hOldFont = null;
            UInt32 nOldTextColor = 0;
            Int32 nOldBkMode = 0;
            VO.Color oTextColor = null;
            try
            {
                if (Control.ImageList != null && _iImage > 0)
                {
                    // The stored image number is one-based, so image 3 draws ImageList index 2.
                    VOWin32APILibrary.Functions.ImageList_Draw(Control.ImageList.Handle(), _iImage - 1, hDC, Area.Left + nOffset, Area.Top + nOffset, ILD_NORMAL);
                }
                // An empty caption leaves the font, text color and background mode of the DC
                // untouched.
                if (! XSharp.RT.Functions.Empty(Caption))
                {
                    oTextColor = _oParentHeader.TextColor;
                    _oLabelArea.GetRectWin(&rcItem);
                    hOldFont = VOWin32APILibrary.Functions.SelectObject(hDC, VOWin32APILibrary.Functions.GetStockObject(ANSI_VAR_FONT));
                    // Without a header text color, the text is drawn white.
                    nOldTextColor = VOWin32APILibrary.Functions.SetTextColor(hDC, oTextColor != null ? (UInt32)oTextColor.ColorRef : XSharp.Core.Functions.RGB(255, 255, 255));
                    nOldBkMode = VOWin32APILibrary.Functions.SetBkMode(hDC, TRANSPARENT);
                    // A length of -1 lets DrawText measure the zero-terminated string. The text is
                    // centered and wraps inside the label area.
                    VOWin32APILibrary.Functions.DrawText(hDC, new __Psz(XSharp.Internal.CompilerServices.String2Psz(_cCaption, pszAllocations)), -1, &rcItem, DT_CENTER | DT_WORDBREAK);
                    // The previous font, text color and background mode are put back, so the DC
                    // leaves this call as it came in.
                    VOWin32APILibrary.Functions.SelectObject(hDC, hOldFont);
                    VOWin32APILibrary.Functions.SetTextColor(hDC, nOldTextColor);
                    VOWin32APILibrary.Functions.SetBkMode(hDC, nOldBkMode);
                }
            }
            finally
            {
                XSharp.Internal.CompilerServices.String2PszRelease(pszAllocations);
            }
        }

    }

}
