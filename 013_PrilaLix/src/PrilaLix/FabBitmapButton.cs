/*
 * Draws a push button by hand and keeps its pressed, hover and focus state in the _l flags. Mouse
 * and window messages change those flags and then call Update, and Draw repaints in a fixed order:
 * colours, background, themed or classic frame, image, text and, when focused, a focus mark. A
 * click reaches the owner by sending it the method named by NameSym, if the owner has one. That
 * happens on BM_CLICK, on a left-button release while pressed, and on Enter or Space seen through
 * WM_GETDLGCODE.
 */
using VO;
using XSharp;
using static VOWin32APILibrary.Functions;
using System;
using System.Runtime.InteropServices;

namespace PrilaLix
{
    public partial class FabBitmapButton : ZalvozoCustomTextCntrl
    {
        private const uint WM_SETFOCUS = 0x0007;
        private const uint WM_KILLFOCUS = 0x0008;
        private const uint WM_ENABLE = 0x000A;
        private const uint WM_SETTEXT = 0x000C;
        private const uint WM_ERASEBKGND = 0x0014;
        private const uint WM_GETDLGCODE = 0x0087;
        private const uint BM_SETSTATE = 0x00F3;
        private const uint BM_CLICK = 0x00F5;
        private const uint WM_LBUTTONUP = 0x0202;
        private const uint WM_KEYDOWN = 0x0100;
        private const uint VK_RETURN = 0x0D;
        private const uint VK_SPACE = 0x20;
        /// <summary>
        /// Value Dispatch returns for WM_GETDLGCODE, so dialog navigation treats the control as a
        /// button.
        /// </summary>
        private const int DLGC_BUTTON = 0x2000;
        private const uint DFC_BUTTON = 4;
        /// <summary>
        /// DFCS_BUTTONPUSH plus DFCS_PUSHED is 0x0210, the classic pressed frame that _DrawControl
        /// uses.
        /// </summary>
        private const int DFCS_BUTTONPUSH = 0x0010;
        private const int DFCS_PUSHED = 0x0200;

        protected ImageList _oImgList;
        /// <summary>
        /// True while the left button is down and the pointer is inside the canvas; a left-button
        /// release only counts as a click while this is set.
        /// </summary>
        protected bool _lPressed;
        /// <summary>
        /// Always one of the five position symbols, because the CaptionPos setter ignores any other
        /// value.
        /// </summary>
        protected __Symbol _symCaptionPos;
        protected bool _lAsFocus;
        /// <summary>
        /// Set by MouseMove while the pointer is over the canvas, and cleared whenever BM_SETSTATE
        /// changes the pressed state.
        /// </summary>
        protected bool _lHiLite;
        protected bool _lUseXP;

        public virtual __Symbol CaptionPos
        {
            get
            {
                return _symCaptionPos;
            }
            set
            {
                __Symbol sym = value;

                // Any other symbol is dropped without an error, and the previous position stays in
                // force.
                if (sym == ControlSymbols._top
                    || sym == ControlSymbols._left
                    || sym == ControlSymbols._bottom
                    || sym == ControlSymbols._right
                    || sym == ControlSymbols._center)
                {
                    _symCaptionPos = sym;
                }
            }
        }

        public virtual ImageList ImageList
        {
            get
            {
                return _oImgList;
            }
            set
            {
                _oImgList = value;
                // Every state change in this class is followed by Update.
                Update();
            }
        }

        public virtual bool UseXPTheme
        {
            get
            {
                return _lUseXP;
            }
            set
            {
                _lUseXP = value;
                Update();
            }
        }

        /// <summary>
        /// Uses _oImgList, so an image list must be set before this is called. For a 100x40 client
        /// area, a 32x32 icon and a bottom caption, the rectangle becomes top 8, left (100-0-32)/2
        /// = 34, right 66, bottom 40, which leaves the lower part for the text.
        /// </summary>
        public virtual unsafe void _CalcImageRect(void* hDC, _winRECT* Canvas)
        {
            _winSIZE oSize = default(_winSIZE);

            ImageList_GetIconSize(_oImgList.Handle(), &oSize.cx, &oSize.cy);

            _GetClientRect(Canvas);

            // The caption side gets the free space and the image is pushed 8 pixels in from the
            // opposite edge; CENTER, or an unset position, centres the image on both axes.
            if (_symCaptionPos == ControlSymbols._bottom)
            {
                Canvas->top = Canvas->top + 8;
                Canvas->left = (Canvas->right - Canvas->left - oSize.cx) / 2;
                Canvas->right = Canvas->left + oSize.cx;
                Canvas->bottom = Canvas->top + oSize.cy;
            }
            else if (_symCaptionPos == ControlSymbols._top)
            {
                Canvas->bottom = Canvas->bottom - 8;
                Canvas->left = (Canvas->right - Canvas->left - oSize.cx) / 2;
                Canvas->right = Canvas->left + oSize.cx;
                Canvas->top = Canvas->bottom - oSize.cy;
            }
            else if (_symCaptionPos == ControlSymbols._right)
            {
                Canvas->left = Canvas->left + 8;
                Canvas->top = (Canvas->bottom - Canvas->top - oSize.cy) / 2;
                Canvas->bottom = Canvas->top + oSize.cy;
                Canvas->right = Canvas->left + oSize.cx;
            }
            else if (_symCaptionPos == ControlSymbols._left)
            {
                Canvas->right = Canvas->right - 8;
                Canvas->top = (Canvas->bottom - Canvas->top - oSize.cy) / 2;
                Canvas->bottom = Canvas->top + oSize.cy;
                Canvas->left = Canvas->right - oSize.cx;
            }
            else
            {
                Canvas->top = (Canvas->bottom - Canvas->top - oSize.cy) / 2;
                Canvas->bottom = Canvas->top + oSize.cy;
                Canvas->left = (Canvas->right - Canvas->left - oSize.cx) / 2;
                Canvas->right = Canvas->left + oSize.cx;
            }

            // A pressed or disabled button draws its image 2 pixels lower, so it appears sunk.
            if (_lPressed || !IsWindowEnabled(this.Handle()))
            {
                OffsetRect(Canvas, 0, 2);
            }
        }

        /// <summary>
        /// Fills the whole client area with the background colour currently set in hDC; Draw calls
        /// __SetColors on hDC before this runs. The brush is created and deleted on each call.
        /// </summary>
        public virtual unsafe void _DrawBackground(void* hDC)
        {
            uint dwColor = 0;
            void* hBrush;
            _winRECT oCanvas = default(_winRECT);

            dwColor = GetBkColor(hDC);

            GetClientRect(this.Handle(), &oCanvas);
            hBrush = CreateSolidBrush(dwColor);
            FillRect(hDC, &oCanvas, hBrush);
            DeleteObject(hBrush);
        }

        public virtual unsafe void _DrawControl(void* hDC)
        {
            _winRECT Canvas = default(_winRECT);
            int dwState;
            void* ThemeHandle;

            GetClientRect(this.Handle(), &Canvas);

            // FabXPThemesLoaded always returns true, so only UseXPTheme decides which branch draws
            // the frame.
            if (Functions.FabXPThemesLoaded() && UseXPTheme)
            {
                ThemeHandle = Functions.OpenThemeData(this.Handle(), "BUTTON");
                // The checks run in order of precedence: pressed beats hover, hover beats focus,
                // and focus beats disabled.
                if (_lPressed)
                {
                    dwState = 3;
                }
                else if (_lHiLite)
                {
                    dwState = 2;
                }
                else if (_lAsFocus)
                {
                    dwState = 5;
                }
                else if (!IsWindowEnabled(this.Handle()))
                {
                    dwState = 4;
                }
                else
                {
                    dwState = 1;
                }
                Functions.DrawThemeBackground(ThemeHandle, hDC, 1, dwState, &Canvas, null);
                Functions.CloseThemeData(ThemeHandle);
            }
            else
            {
                // When focused, the classic frame shrinks by one pixel on each side.
                if (_lAsFocus)
                {
                    InflateRect(&Canvas, -1, -1);
                }

                if (_lPressed)
                {
                    dwState = DFCS_BUTTONPUSH + DFCS_PUSHED;
                }
                else
                {
                    dwState = DFCS_BUTTONPUSH;
                }

                DrawFrameControl(hDC, &Canvas, DFC_BUTTON, (uint)dwState);
            }
        }

        public virtual unsafe void _GetClientRect(_winRECT* Canvas)
        {
            GetClientRect(this.Handle(), Canvas);
        }

        public virtual unsafe void CaptureMouse(params __Usual[] uParam)
        {
            SetCapture(this.Handle(0));
        }

        public override __Usual Dispatch(params __Usual[] oEvt)
        {
            __Usual uRetVal;
            Event oWinMsg;
            bool lPressed;

            // The message is handled by comparing its number, and each branch decides whether
            // base.Dispatch also runs and what Dispatch returns.
            oWinMsg = (Event)__Usual.ToObject(oEvt[0]);

            if (oWinMsg.Message == WM_ERASEBKGND)
            {
                // A nonzero result tells Windows that the background is already erased; Draw
                // paints the background itself.
                EventReturnValue = 1;
                uRetVal = 1;
            }
            else if (oWinMsg.Message == BM_CLICK)
            {
                if (XSharp.RT.Functions.IsMethodUsual(Owner, (string)NameSym))
                {
                    XSharp.RT.Functions.Send(Owner, NameSym);
                }
                uRetVal = base.Dispatch(oWinMsg);
            }
            else if (oWinMsg.Message == BM_SETSTATE)
            {
                base.Dispatch(oWinMsg);
                // Only a wParam of exactly 1 counts as pressed. The control repaints only when the
                // state actually changes, and the hover mark is cleared.
                lPressed = oWinMsg.wParam == 1;
                if (_lPressed != lPressed)
                {
                    _lPressed = lPressed;
                    _lHiLite = false;
                    Update();
                }
                uRetVal = 0;
            }
            else if (oWinMsg.Message == WM_SETFOCUS)
            {
                // Hilite control
                _lAsFocus = true;
                Update();
                uRetVal = base.Dispatch(oWinMsg);
            }
            else if (oWinMsg.Message == WM_KILLFOCUS)
            {
                // UnHilite Control
                _lAsFocus = false;
                Update();
                uRetVal = base.Dispatch(oWinMsg);
            }
            else if (oWinMsg.Message == WM_ENABLE)
            {
                Update();
                uRetVal = base.Dispatch(oWinMsg);
            }
            else if (oWinMsg.Message == WM_SETTEXT)
            {
                base.Dispatch(oWinMsg);
                Update();
                uRetVal = 0;
            }
            else if (oWinMsg.Message == WM_LBUTTONUP)
            {
                // _lPressed is read before base.Dispatch runs, so it still shows the state that
                // MouseButtonDown and MouseDrag left; releasing the button outside the canvas
                // sends nothing.
                if (_lPressed)
                {
                    if (XSharp.RT.Functions.IsMethodUsual(Owner, (string)NameSym))
                    {
                        XSharp.RT.Functions.Send(Owner, NameSym);
                        SetFocus();
                    }
                }
                uRetVal = base.Dispatch(oWinMsg);
            }
            else if (oWinMsg.Message == WM_GETDLGCODE)
            {
                // lParam points to the key's MSG, whose message field comes right after the window
                // handle, at offset IntPtr.Size. A null pointer is treated the same as a key-down.
                IntPtr pKeyMsg = (IntPtr)oWinMsg.lParam;
                if ((oWinMsg.wParam == VK_RETURN || oWinMsg.wParam == VK_SPACE)
                    && (pKeyMsg == IntPtr.Zero || (uint)Marshal.ReadInt32(pKeyMsg, IntPtr.Size) == WM_KEYDOWN))
                {
                    if (XSharp.RT.Functions.IsMethodUsual(Owner, (string)NameSym))
                    {
                        XSharp.RT.Functions.Send(Owner, NameSym);
                    }
                }

                // Even when no key matches, the control still reports itself as a button.
                EventReturnValue = DLGC_BUTTON;
                uRetVal = 1;
            }
            else
            {
                uRetVal = base.Dispatch(oWinMsg);
            }

            return uRetVal;
        }

        /// <summary>
        /// Paint order matters: every later step draws over the earlier ones, so the background
        /// comes first and the focus mark comes last.
        /// </summary>
        public override unsafe void Draw(void* hDC)
        {
            ((Control)this).__SetColors(hDC);

            _DrawBackground(hDC);
            _DrawControl(hDC);
            _DrawImage(hDC);
            _DrawText(hDC);
            if (_lAsFocus)
            {
                _DrawFocus(hDC);
            }
        }

        public virtual __Usual DrawDisabled(params __Usual[] oCanvas)
        {
            return this;
        }

        public override __Usual MouseButtonDown(params __Usual[] uParam)
        {
            MouseEvent oMouseEvent = (MouseEvent)__Usual.ToObject(uParam[0]);

            // The mouse is captured so that the release still arrives when it happens outside the
            // control.
            base.MouseButtonDown(oMouseEvent);
            CaptureMouse();
            _lPressed = true;
            SetFocus();
            Update();
            return this;
        }

        public override __Usual MouseButtonUp(params __Usual[] uParam)
        {
            MouseEvent oMouseEvent = (MouseEvent)__Usual.ToObject(uParam[0]);

            base.MouseButtonUp(oMouseEvent);
            ReleaseMouse();

            _lPressed = false;
            Update();
            return this;
        }

        public override __Usual MouseDrag(params __Usual[] uParam)
        {
            MouseEvent oMouseEvent = null;

            base.MouseDrag(uParam[0]);
            oMouseEvent = (MouseEvent)__Usual.ToObject(uParam[0]);

            // Dragging outside the canvas makes the button look released, and dragging back in
            // presses it again.
            _lPressed = (bool)XSharp.RT.Functions.Send(CanvasArea, "PointInSide", oMouseEvent.Position);
            Update();
            return this;
        }

        public override __Usual MouseMove(params __Usual[] uParam)
        {
            MouseEvent oMouseEvent = null;

            oMouseEvent = (MouseEvent)__Usual.ToObject(uParam[0]);
            base.MouseMove(oMouseEvent);

            // While the pointer is inside, mouse capture keeps move messages arriving, so the move
            // that leaves the canvas clears the hover mark and releases capture.
            _lHiLite = (bool)XSharp.RT.Functions.Send(CanvasArea, "PointInSide", oMouseEvent.Position);
            if (_lHiLite)
            {
                CaptureMouse();
            }
            else
            {
                ReleaseMouse();
            }
            Update();
            return this;
        }

        public virtual void ReleaseMouse(params __Usual[] uParam)
        {
            ReleaseCapture();
        }
    }
}
