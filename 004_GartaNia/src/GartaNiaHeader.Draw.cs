using XSharp;
using System;

using System.Collections.Generic;
using VO;


namespace GartaNia
{
    /// <summary>
    /// The OutlookBarHeader class: constructor and drawing of the header button in the three
    /// bar styles.
    /// </summary>
    public partial class OutlookBarHeader
    {
        private const UInt32 DFC_BUTTON = 4;
        private const UInt32 DFCS_BUTTONPUSH = 0x0010;
        private const UInt32 DFCS_PUSHED = 0x0200;
        private const UInt32 DFCS_FLAT = 0x4000;
        private const UInt32 DT_CENTER = 1;
        private const UInt32 DT_VCENTER = 4;
        private const UInt32 DT_SINGLELINE = 32;
        private const Int32 TRANSPARENT = 1;
        private const Int32 ANSI_VAR_FONT = 12;

        /// <summary>
        /// Arguments: symName, cCaption, iImage. The header starts without items (first visible
        /// position -1, see AddItem) and with its up and down arrows.
        /// </summary>
        public OutlookBarHeader( params __Usual[] args )
        {
            Int32 argCount = args != null ? args.Length : 0;
            _symName = argCount >= 1 ? (__Symbol)args[0] : default(__Symbol);
            _cCaption = argCount >= 2 && args[1].IsString ? (String)args[1] : "";
            _iImage = argCount >= 3 && !args[2].IsNil ? (Int32)args[2] : 0;
            _aItems = new __Array();
            _iFirstVisibleItem = -1;
            _iLastVisibleItem = 0;
            _oUpArrow = new OutlookBarArrow(SymbolNames.UpSymbol, this);
            _oDownArrow = new OutlookBarArrow(SymbolNames.__down, this);
        }

        /// <summary>
        /// Standard style: a push button with the caption.
        /// </summary>
        public virtual unsafe void DrawStd( void* hDC )
        {
            _winRECT rc = new _winRECT();
            Area.GetRectWin(&rc);
            VOWin32APILibrary.Functions.DrawFrameControl(hDC, &rc, DFC_BUTTON, DFCS_BUTTONPUSH + (_lPressed ? DFCS_PUSHED : 0));
            __DrawCaption(hDC, &rc, XSharp.Core.Functions.RGB(0, 0, 0));
        }

        /// <summary>
        /// Flat style: the header is filled with its gradient color (the bar's background without
        /// one), after the bar's own background hook.
        /// </summary>
        public virtual unsafe void DrawFab( void* hDC )
        {
            _winRECT rc = new _winRECT();
            void* hBrush = null;
            _DrawFabBack(hDC);
            Area.GetRectWin(&rc);
            hBrush = VOWin32APILibrary.Functions.CreateSolidBrush((UInt32)(_lPressed ? HiliteBackgroundColor : (_oGradientColor ?? BackgroundColor)).ColorRef);
            VOWin32APILibrary.Functions.FillRect(hDC, &rc, hBrush);
            VOWin32APILibrary.Functions.DeleteObject(hBrush);
            __DrawCaption(hDC, &rc, _oTextColor != null ? (UInt32)_oTextColor.ColorRef : XSharp.Core.Functions.RGB(255, 255, 255));
        }

        /// <summary>
        /// Boxed style: a flat push button with the caption in the hilite color when pressed.
        /// </summary>
        public virtual unsafe void DrawNew( void* hDC )
        {
            _winRECT rc = new _winRECT();
            Area.GetRectWin(&rc);
            VOWin32APILibrary.Functions.DrawFrameControl(hDC, &rc, DFC_BUTTON, DFCS_BUTTONPUSH + DFCS_FLAT + (_lPressed ? DFCS_PUSHED : 0));
            __DrawCaption(hDC, &rc, _lPressed && _oHiLiteColor != null ? (UInt32)_oHiLiteColor.ColorRef : (_oTextColor != null ? (UInt32)_oTextColor.ColorRef : XSharp.Core.Functions.RGB(0, 0, 0)));
        }

        protected virtual unsafe void __DrawCaption( void* hDC, _winRECT* rc, UInt32 nColor )
        {
            List<IntPtr> pszAllocations = new List<IntPtr>();
            void* hOldFont = null;
            UInt32 nOldTextColor = 0;
            Int32 nOldBkMode = 0;
            try
            {
                if (_oOutlookBar.ImageList != null && _iImage > 0)
                {
                    VOWin32APILibrary.Functions.ImageList_Draw(_oOutlookBar.ImageList.Handle(), _iImage - 1, hDC, rc->left + 2, rc->top + 2, 0);
                }
                hOldFont = VOWin32APILibrary.Functions.SelectObject(hDC, VOWin32APILibrary.Functions.GetStockObject(ANSI_VAR_FONT));
                nOldTextColor = VOWin32APILibrary.Functions.SetTextColor(hDC, nColor);
                nOldBkMode = VOWin32APILibrary.Functions.SetBkMode(hDC, TRANSPARENT);
                VOWin32APILibrary.Functions.DrawText(hDC, new __Psz(XSharp.Internal.CompilerServices.String2Psz(_cCaption ?? "", pszAllocations)), -1, rc, DT_CENTER | DT_VCENTER | DT_SINGLELINE);
                VOWin32APILibrary.Functions.SelectObject(hDC, hOldFont);
                VOWin32APILibrary.Functions.SetTextColor(hDC, nOldTextColor);
                VOWin32APILibrary.Functions.SetBkMode(hDC, nOldBkMode);
            }
            finally
            {
                XSharp.Internal.CompilerServices.String2PszRelease(pszAllocations);
            }
        }

    }

}
