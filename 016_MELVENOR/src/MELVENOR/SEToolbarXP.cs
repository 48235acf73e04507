/*
 * Paints toolbar buttons in a flat, highlighted style during toolbar custom draw, using the colors
 * and fonts of an SEViewScheme. __InitDrawing prepares each drawing pass: it supplies a scheme if
 * none is set, picks the font, and caches in fields the icon size, the list style, the menu-bar
 * mode and the vertical icon and text offsets. __DrawFrame, __DrawImage and __DrawArrow depend on
 * those fields and on the item state in the custom-draw record to paint the highlight rectangle,
 * the state-dependent icon and the drop-down arrow. The instance owns the cached LOGFONT buffer
 * and the font handle, and Destroy releases them.
 */
using System;
using XSharp;
using VO;
using static VOWin32APILibrary.Functions;

namespace MELVENOR
{
    public unsafe partial class SEToolbarXP : SEToolBar
    {
        /// <summary>
        /// Value of _dwArrow that marks a split button: the arrow goes right of the rect and
        /// __DrawFrame adds a divider line.
        /// </summary>
        private const uint TBARROW_DOUBLE = 2u;
        /// <summary>
        /// Used only to place the split-button divider, TB_SYSBTN_WIDTH + 2 = 13 pixels left of the
        /// right edge.
        /// </summary>
        private const int TB_SYSBTN_WIDTH = 11;
        /// <summary>
        /// Minimum gap the stacked layout needs between icon and text; it is used only in the fit
        /// test of __InitDrawing.
        /// </summary>
        private const int TB_DIST_ICON_TEXT = 3;

        /// <summary>
        /// Item state bits tested against nmcd.uItemState of the custom-draw record.
        /// </summary>
        private const uint CDIS_SELECTED = 0x0001u;
        private const uint CDIS_DISABLED = 0x0004u;
        private const uint CDIS_CHECKED = 0x0008u;
        private const uint CDIS_HOT = 0x0040u;

        /// <summary>
        /// Toolbar messages sent to the control named in hdr.hwndFrom.
        /// </summary>
        private const uint TB_GETIMAGELIST = 1073u;
        private const uint TB_GETHOTIMAGELIST = 1077u;
        private const uint TB_GETDISABLEDIMAGELIST = 1079u;
        private const uint TB_GETSTYLE = 1081u;
        private const uint TB_GETBUTTONSIZE = 1082u;
        private const int TBSTYLE_LIST = 0x1000;

        /// <summary>
        /// GDI and DrawState flags for the stock pen, the icon drawing and the icon-title font
        /// query.
        /// </summary>
        private const int BLACK_PEN = 7;
        private const int PS_SOLID = 0;
        private const uint ILD_NORMAL = 0u;
        private const uint DST_ICON = 0x0003u;
        private const uint DSS_NORMAL = 0x0000u;
        private const uint DSS_DISABLED = 0x0020u;
        private const uint DSS_MONO = 0x0080u;
        private const uint SPI_GETICONTITLELOGFONT = 31u;

        /// <summary>
        /// Color and font source; set through Scheme, or filled with the default scheme by
        /// __InitDrawing while still null.
        /// </summary>
        protected SEViewScheme _oViewScheme;
        /// <summary>
        /// Unmanaged copy of the last icon-title LOGFONT, allocated on first use so that a new font
        /// is created only when the system font changes; freed in Destroy.
        /// </summary>
        protected _winLOGFONT* _sIconFont;
        /// <summary>
        /// Font whose height is stored in _liFontHeight; the old handle is deleted whenever a
        /// different one is stored, and the current one in Destroy.
        /// </summary>
        protected void* _hFont;
        protected int _liIconWidth;
        protected int _liIconHeight;
        protected int _liFontHeight;
        /// <summary>
        /// _lList is true for TBSTYLE_LIST toolbars, with the icon beside the text; _lMenuBar can
        /// only be true when _lList is.
        /// </summary>
        protected bool _lList;
        protected bool _lMenuBar;
        /// <summary>
        /// Zero draws no arrow, TBARROW_DOUBLE draws a split-button arrow plus divider, and any
        /// other nonzero value draws a plain drop-down arrow.
        /// </summary>
        protected uint _dwArrow;
        /// <summary>
        /// Vertical offsets from the button top, computed by __InitDrawing; _liTextYPos is -1 when
        /// the text does not fit under the icon.
        /// </summary>
        protected int _liIconYPos;
        protected int _liTextYPos;

        public virtual __Usual Scheme
        {
            // Write-only; the value is unwrapped and cast, so an object of another type throws on
            // the cast.
            set { _oViewScheme = (SEViewScheme)__Usual.ToObject(value); }
        }

        public virtual void __DrawArrow(void* hDC, _winRECT* sRect, bool lBtnText, bool lImage)
        {
            int x, y;
            if (_dwArrow != 0)
            {
                // Split buttons and image-only buttons put the arrow just past the right edge
                // (right + 4 or right - 1), centered vertically.
                if (_dwArrow == TBARROW_DOUBLE || (lImage && !lBtnText))
                {
                    x = sRect->right + (_dwArrow == TBARROW_DOUBLE ? 4 : -1);
                    y = sRect->top + (sRect->bottom - sRect->top) / 2 - 1;
                }
                else
                {
                    // List style: 9 pixels in from the right edge, centered vertically.
                    if (_lList)
                    {
                        x = sRect->right - 9;
                        y = sRect->top + (sRect->bottom - sRect->top) / 2 - 1;
                    }
                    else
                    {
                        // Stacked layout puts the arrow right of the centered icon at half the
                        // icon height. Example: left 0, right 40 and a 16x16 icon give x = (40 -
                        // 16) / 2 + 16 + 4 = 32 and y = top + 7. With no image, x is the
                        // horizontal center plus 4 and y is top - 1.
                        x = lImage ? _liIconWidth : 0;
                        y = lImage ? _liIconHeight : 0;
                        x = ((sRect->left + sRect->right - x) / 2 + x + 4);
                        y = sRect->top + (y / 2 - 1);
                    }
                }
                // The shape is a downward triangle with rows 5, 3 and 1 pixels wide; LineTo stops
                // before its end point, so the first row covers x to x + 4.
                void* hPen = GetStockObject(BLACK_PEN);
                void* hOldPen = SelectObject(hDC, hPen);
                MoveToEx(hDC, x, y, null);
                LineTo(hDC, x + 5, y);
                x++;
                y++;
                MoveToEx(hDC, x, y, null);
                LineTo(hDC, x + 2, y);
                LineTo(hDC, x, y + 2);

                // The previous pen is restored before the pen is deleted.
                SelectObject(hDC, hOldPen);
                DeleteObject(hPen);
            }
        }

        public virtual void __DrawFrame(void* hDC, _winRECT* sRect, _winNMTBCUSTOMDRAW* sNMTBCD)
        {
            uint uState = sNMTBCD->nmcd.uItemState;
            void* hPen;
            uint dwColorFill;
            void* hBrush, hOldPen, hOldBrush;

            // Only buttons that are hot, checked or pressed and also enabled get a frame; any
            // other state leaves the button background untouched.
            if ((uState & (CDIS_HOT | CDIS_CHECKED | CDIS_SELECTED)) > 0 && (uState & CDIS_DISABLED) == 0)
            {
                // Menu bars use the bar colors for pressed or checked items and the normal hot
                // colors for plain hover.
                if (_lMenuBar)
                {
                    if ((uState & (CDIS_SELECTED | CDIS_CHECKED)) != 0)
                    {
                        hPen = CreatePen(PS_SOLID, 1, _oViewScheme.ColorBarButtonFrame);
                        dwColorFill = _oViewScheme.ColorBarButtonSelect;
                    }
                    else
                    {
                        hPen = CreatePen(PS_SOLID, 1, _oViewScheme.ColorButtonFrame);
                        dwColorFill = _oViewScheme.ColorButtonHot;
                    }
                }
                else
                {
                    hPen = CreatePen(PS_SOLID, 1, _oViewScheme.ColorButtonFrame);
                    // On a normal toolbar the select fill needs both a pressed or checked bit and
                    // hover, so a checked button without the mouse over it gets the hot fill.
                    if ((uState & (CDIS_SELECTED | CDIS_CHECKED)) > 0 && (uState & CDIS_HOT) == CDIS_HOT)
                    {
                        dwColorFill = _oViewScheme.ColorButtonSelect;
                    }
                    else
                    {
                        dwColorFill = _oViewScheme.ColorButtonHot;
                    }
                }
                hBrush = CreateSolidBrush(dwColorFill);
                hOldPen = SelectObject(hDC, hPen);
                hOldBrush = SelectObject(hDC, hBrush);
                // Rectangle outlines with the selected pen and fills with the selected brush in
                // one call.
                Rectangle(hDC, sRect->left, sRect->top, sRect->right, sRect->bottom);
                // Split buttons get a vertical divider 13 pixels left of the right edge, which
                // separates the arrow part.
                if (_dwArrow == TBARROW_DOUBLE)
                {
                    MoveToEx(hDC, sRect->right - (TB_SYSBTN_WIDTH + 2), sRect->top, null);
                    LineTo(hDC, sRect->right - (TB_SYSBTN_WIDTH + 2), sRect->bottom);
                }
                // Both created objects are deselected before deletion, since GDI objects still
                // selected into a DC should not be deleted.
                SelectObject(hDC, hOldPen);
                SelectObject(hDC, hOldBrush);
                DeleteObject(hPen);
                DeleteObject(hBrush);
            }
        }

        public virtual void __DrawImage(void* hDC, _winRECT* sRect, int iButton, _winNMTBCUSTOMDRAW* sNMTBCD)
        {
            void* hTBCtrl = sNMTBCD->nmcd.hdr.hwndFrom;
            void* hBrush, hIList, hIcon;
            uint uMess;
            uint uState = sNMTBCD->nmcd.uItemState;
            // Image list chosen by state: disabled wins over hot, otherwise the normal list is
            // used.
            if ((uState & CDIS_DISABLED) == CDIS_DISABLED)
            {
                uMess = TB_GETDISABLEDIMAGELIST;
            }
            else if ((uState & CDIS_HOT) == CDIS_HOT)
            {
                uMess = TB_GETHOTIMAGELIST;
            }
            else
            {
                uMess = TB_GETIMAGELIST;
            }
            hIList = (void*)SendMessage(hTBCtrl, uMess, 0u, 0);
            bool lIconShadowed = false;
            // With no list for that state the normal list is used instead; a disabled button then
            // gets DSS_DISABLED so it still looks disabled.
            if (hIList == null)
            {
                hIList = (void*)SendMessage(hTBCtrl, TB_GETIMAGELIST, 0u, 0);
                if ((uState & CDIS_DISABLED) > 0)
                {
                    lIconShadowed = true;
                }
            }

            // ImageList_GetIcon returns a new icon copy, which is destroyed at the end.
            hIcon = ImageList_GetIcon(hIList, iButton, ILD_NORMAL);
            int x, y;
            // List style puts the icon 3 pixels from the left edge; otherwise it is centered, e.g.
            // left 0, right 40 and width 16 give x = 12.
            if (_lList)
            {
                x = sRect->left + 3;
            }
            else
            {
                x = ((sRect->left + sRect->right) - _liIconWidth) / 2;
            }
            y = sRect->top + _liIconYPos;
            // Hot buttons with Shadow on: a one-color silhouette in ColorImageShadow is drawn at
            // (x, y), then the icon one pixel up and left, so the shadow shows at the lower right.
            if ((uState & CDIS_HOT) == CDIS_HOT && _oViewScheme.Shadow)
            {
                hBrush = CreateSolidBrush(_oViewScheme.ColorImageShadow);
                DrawState(hDC, hBrush, null, (int)hIcon, 0u, x, y, 0, 0, DST_ICON | DSS_MONO);
                DrawState(hDC, null, null, (int)hIcon, 0u, x - 1, y - 1, 0, 0, DST_ICON | DSS_NORMAL);
                DeleteObject(hBrush);
            }
            else
            {
                DrawState(hDC, null, null, (int)hIcon, 0u, x, y, 0, 0, DST_ICON | DSS_NORMAL | (lIconShadowed ? DSS_DISABLED : 0u));
            }
            if (hIcon != null)
            {
                DestroyIcon(hIcon);
            }
        }

        public virtual void __InitDrawing(_winNMCUSTOMDRAW* sNMCD)
        {
            // The default scheme is created lazily, and Update runs on every call.
            if (_oViewScheme == null)
            {
                _oViewScheme = MELVENOR.Functions.SEGetDefaultScheme();
            }
            _oViewScheme.Update();
            _winLOGFONT sNewLogFont;
            void* hOldFont, hFont;
            _WINTEXTMETRIC sTM;
            hFont = _oViewScheme.FontNormal;
            // Without a scheme font the system icon-title font is used; its LOGFONT is compared
            // with the cached copy, so a new font is created only when it differs, otherwise the
            // existing _hFont is kept. If the query fails, hFont stays null.
            if (hFont == null)
            {
                if (SystemParametersInfo(SPI_GETICONTITLELOGFONT, (uint)sizeof(_winLOGFONT), &sNewLogFont, 0u))
                {
                    if (_sIconFont == null)
                    {
                        _sIconFont = (_winLOGFONT*)(void*)(IntPtr)XSharp.RT.Functions.MemAlloc((uint)sizeof(_winLOGFONT));
                    }
                    if (XSharp.RT.Functions.MemComp((IntPtr)(&sNewLogFont), (IntPtr)_sIconFont, (uint)sizeof(_winLOGFONT)) != 0)
                    {
                        XSharp.RT.Functions.MemCopy((IntPtr)_sIconFont, (IntPtr)(&sNewLogFont), (uint)sizeof(_winLOGFONT));
                        hFont = CreateFontIndirect(&sNewLogFont);
                    }
                    else
                    {
                        hFont = _hFont;
                    }
                }
            }

            // On a handle change the old font is deleted, and the new one is selected only long
            // enough to read its height before the DC's font is restored.
            if (_hFont != hFont)
            {
                if (_hFont != null)
                {
                    DeleteObject(_hFont);
                }
                _hFont = hFont;
                hOldFont = SelectObject(sNMCD->hdc, _hFont);
                GetTextMetrics(sNMCD->hdc, &sTM);
                _liFontHeight = sTM.tmHeight;
                SelectObject(sNMCD->hdc, hOldFont);
            }
            void* hIList = (void*)SendMessage(sNMCD->hdr.hwndFrom, TB_GETIMAGELIST, 0u, 0);
            int iWidth, iHeight;
            // With no image list the icon size counts as 0 x 0.
            if (hIList != null)
            {
                ImageList_GetIconSize(hIList, &iWidth, &iHeight);
            }
            else
            {
                iWidth = iHeight = 0;
            }
            _liIconWidth = iWidth;
            _liIconHeight = iHeight;

            // Menu-bar mode requires list style and a nonzero __MenuBar result for the control.
            _lList = (SendMessage(sNMCD->hdr.hwndFrom, TB_GETSTYLE, 0u, 0) & TBSTYLE_LIST) == TBSTYLE_LIST;
            _lMenuBar = _lList && __MenuBar(sNMCD->hdr.hwndFrom, 0u) != 0u;
            // The high word of the TB_GETBUTTONSIZE result is the button height.
            int iBarHeight = XSharp.Core.Functions.HiWord((uint)SendMessage(sNMCD->hdr.hwndFrom, TB_GETBUTTONSIZE, 0u, 0));
            // List style centers icon and text separately: height 22, icon 16 and font 13 give an
            // icon offset of 3 and a text offset of 4.
            if (_lList)
            {
                _liIconYPos = (iBarHeight - _liIconHeight) / 2;
                _liTextYPos = (iBarHeight - _liFontHeight) / 2;
            }
            else
            {
                // The stacked layout needs icon + font + TB_DIST_ICON_TEXT to fit. Height 36, icon
                // 16 and font 13 need 32, which fits, so icon y = (36 - 16 - 13 - 1) / 2 = 3 and
                // text y = 3 + 16 + 1 = 20. When it does not fit, the icon is centered alone and
                // text y is -1.
                if (!(_liIconHeight + _liFontHeight + TB_DIST_ICON_TEXT > iBarHeight))
                {
                    _liIconYPos = (iBarHeight - _liIconHeight - _liFontHeight - 1) / 2;
                    _liTextYPos = _liIconYPos + _liIconHeight + 1;
                }
                else
                {
                    _liIconYPos = (iBarHeight - _liIconHeight) / 2;
                    _liTextYPos = -1;
                }
            }
        }

        public override __Usual Destroy(params __Usual[] args)
        {
            // Frees the buffer and the font and nulls each, so a repeated call skips them, then
            // lets the base class finish.
            if (_sIconFont != null)
            {
                XSharp.RT.Functions.MemFree((IntPtr)_sIconFont);
                _sIconFont = null;
            }
            if (_hFont != null)
            {
                DeleteObject(_hFont);
                _hFont = null;
            }
            return base.Destroy();
        }
    }
}
