/*
 * Provides a custom control base whose caption, font and text colour are kept in fields and pushed
 * to the underlying window through Win32 calls. Caption reads lazily from the window text via
 * __GetText and writes through __SetText, which sends WM_SETTEXT. TextValue is routed through
 * Caption, so both share the same type check and cache. Font assignment and SetFont both create
 * the VO font and send WM_SETFONT, falling back to stock fonts when given null, while GetFont
 * supplies a font on demand. Painting goes through Expose, which borrows a device context and
 * hands it to the overridable Draw hook.
 */
using System.Collections.Generic;
using XSharp;
using VO;
using VOWin32APILibrary;
using XSharp.RDD;
using XSharp.RT;
using XSharp.RDD.Enums;
using System.Linq;
using System;
#pragma warning disable 649
#pragma warning disable 169
#pragma warning disable 1591
#pragma warning disable 1998
using XSharp.Internal;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static VOWin32APILibrary.Functions;
using Functions = VOWin32APILibrary.Functions;

namespace PrilaLix
{
    public class ZalvozoCustomTextCntrl : CustomControl
    {
        public ZalvozoCustomTextCntrl(params __Usual[] args) : base(args) { }

        #region Attributes

        /// <summary>
        /// Font last assigned through Font or SetFont, or created by GetFont; null means none has
        /// been chosen yet, and GetFont then looks to the parent first.
        /// </summary>
        protected Font oFont;
        protected Color oTextColor;

        #endregion


        #region Access/Assign

        override public __Usual Caption {
            get {
                // cCaption acts as a cache: until a string is stored, the getter reads the current
                // window text once and keeps it, so later reads skip the Win32 call.
                if (!IsString(cCaption)) cCaption = (string) __GetText();
                return (__Usual) cCaption;
            }
            set {
                __Usual x_oValue = value;

                // Only strings are accepted; anything else, including NIL, raises a WCError before
                // the cache or the window changes.
                if (!IsString(x_oValue)) {
                    Error oError = new WCError(ControlSymbols._caption, ControlSymbols._fabcustomtextcntrl, "Invalid argument type.", x_oValue, 1) ;
	                oError.Throw() ;
                }
                cCaption = (string) x_oValue;
                __SetText(x_oValue);
            
            }
        }

        virtual public unsafe __Usual Font {
            get {
                return GetFont();
            }

            set {
                const int STOCK_SYSTEM_FONT = 13, DEFAULT_GUI_FONT = 17;
                __Usual x_oValue = value;
                void * hFont = null;

                // No type check happens here, unlike SetFont. A null font selects
                // DEFAULT_GUI_FONT, and if that stock object comes back as a zero handle,
                // STOCK_SYSTEM_FONT is used instead.
                oFont = (VO.Font) __Usual.ToObject(x_oValue);
                if (oFont != null) {
                    oFont.Create();
                    hFont = oFont.Handle();
                } else {
                    hFont = VOWin32APILibrary.Functions.GetStockObject(DEFAULT_GUI_FONT);
                    if ((IntPtr)hFont == IntPtr.Zero) {
                        hFont = VOWin32APILibrary.Functions.GetStockObject(STOCK_SYSTEM_FONT);
                    }
                }
                // The lParam of 1 asks the control to redraw with the new font at once.
                VOWin32APILibrary.Functions.SendMessage(Handle(), WM_SETFONT, hFont, 1);
            }
        }

        virtual public unsafe __Usual TextColor {
            get {
                return oTextColor;
            }

            set {
                __Usual x_oValue = value;

                void * hWnd = null;

                if (!IsInstanceOfUsual(x_oValue, (string) ControlSymbols._color)) {
                    Error oError = new WCError(ControlSymbols._textcolor, ControlSymbols._fabcustomtextcntrl, "Invalid argument type.", x_oValue, 1) ;
	                oError.Throw() ;
                }
                oTextColor = (VO.Color) __Usual.ToObject(x_oValue);
                hWnd = Handle();
                // Repaint only when a window exists; invalidating with erase and then calling
                // UpdateWindow makes the new colour show immediately rather than at the next
                // paint.
                if ((IntPtr)hWnd != IntPtr.Zero) {
                    VOWin32APILibrary.Functions.InvalidateRect(hWnd, null, true);
                    VOWin32APILibrary.Functions.UpdateWindow(hWnd);
                }
            }
        }
        #endregion


        #region Methods


        override public __Usual TextValue {
            get {
                return Caption;
            }
            set {
                __Usual uValue = value;

                // Assigning TextValue goes through Caption, so it gets the same string check and
                // window update.
                this.Caption = uValue;
            }
        }



        public virtual unsafe __Usual __GetText(params __Usual[] _Args) {
            string cText = "";

            void * psz = null;
            int nLen = 0, nLenCopied = 0;

            // The buffer is sized at length plus one for the terminator, e.g. text "Hello" gives
            // nLen 5 and a 6-byte allocation. If GetWindowText copies fewer characters than
            // reported, the result is cut to the copied count. With zero length nothing is
            // allocated and an empty string is returned.
            nLen = VOWin32APILibrary.Functions.GetWindowTextLength(hWnd);
            if (nLen > 0) {
                psz = (void * ) MemAlloc((uint) (nLen + 1));
                nLenCopied = VOWin32APILibrary.Functions.GetWindowText(hWnd, new __Psz((IntPtr) psz), nLen + 1);
                cText = Psz2String(new __Psz((IntPtr) psz));
                if (nLenCopied != nLen) cText = Left(cText, (uint) nLenCopied) ;
                MemFree((IntPtr) psz);
            }
            return cText;
        }


        public virtual unsafe __Usual __SetText(params __Usual[] _Args) {
            const int nArgCaption = 1;
            __Usual cNewText = _Args != null && _Args.Length >= nArgCaption ? _Args[nArgCaption - 1] : __Usual._NIL;

            List<IntPtr> aPsz = new List<IntPtr>();

            try {
                if (!(IsString(cNewText))) {
                    Error oError = new WCError(ControlSymbols.___settext, ControlSymbols._fabcustomtextcntrl, "Invalid argument type.", cNewText, 1) ;
	                oError.Throw() ;
                }

                // WM_SETTEXT is sent only when ValidateControl reports a usable control, but the
                // text is returned either way. The native string copies collected in aPsz are
                // released in the finally block, even when the type check throws.
                if ((bool) ValidateControl()) VOWin32APILibrary.Functions.SendMessage(hWnd, WM_SETTEXT, 0u, (int) CompilerServices.String2Psz((string) cNewText, aPsz));

                return cNewText;
            }
             finally {
                CompilerServices.String2PszRelease(aPsz);
            }
        }


        override public __Usual Destroy(params __Usual[] _Args) {
            // The font reference is dropped before the base teardown runs.
            oFont = null;
            base.Destroy();
            return this;
        }


        /// <summary>
        /// Empty hook for subclasses. Expose calls it with a device context that is released right
        /// after it returns, so the handle must not be kept.
        /// </summary>
        virtual public unsafe void Draw(void * hDC) { }

        override public unsafe __Usual Expose(params __Usual[] args) {
            const int nArgOEvent = 1;
            __Usual oEvent = args != null && args.Length >= nArgOEvent ? args[nArgOEvent - 1] : __Usual._NIL;

            void * hDC = null;

            hDC = VOWin32APILibrary.Functions.GetDC(Handle());

            Draw(hDC);

            VOWin32APILibrary.Functions.ReleaseDC(Handle(), hDC);

            return this;

        }

        virtual public unsafe __Usual SetFont(params __Usual[] args) {
            const int nArgONewFont = 1;
            __Usual oNewFont = args != null && args.Length >= nArgONewFont ? args[nArgONewFont - 1] : __Usual._NIL;

            VO.Font oOldFont = null;

            const int STOCK_SYSTEM_FONT = 13, ANSI_VAR_FONT = 12;
            void * hFont = null;

            if (!(IsNil(oNewFont))) {
                if (!(IsInstanceOfUsual(oNewFont, (string) ControlSymbols._font))) {
                    Error oError = new WCError(ControlSymbols._font, ControlSymbols._fabcustomtextcntrl, "Invalid argument type.", oNewFont, 1) ;
	                oError.Throw() ;
                }

            }
            // Unlike the Font setter, NIL is accepted here and selects ANSI_VAR_FONT, or
            // STOCK_SYSTEM_FONT if that fails. The previous font object is returned so callers can
            // restore it.
            oOldFont = oFont;
            oFont = (VO.Font) __Usual.ToObject(oNewFont);
            if (oFont != null) {
                oFont.Create();
                hFont = oFont.Handle();
            } else {
                hFont = VOWin32APILibrary.Functions.GetStockObject(ANSI_VAR_FONT);
                if ((IntPtr)hFont == IntPtr.Zero) hFont = VOWin32APILibrary.Functions.GetStockObject(STOCK_SYSTEM_FONT);
            }
            VOWin32APILibrary.Functions.SendMessage(Handle(), WM_SETFONT, hFont, 1);
            return oOldFont;
        }


        virtual public unsafe VO.Font GetFont(params __Usual[] _Args) {

            const int ANSI_VAR_FONT = 12;
            void * hFont = null;

            // When no font is stored, a non-null Font on the parent is returned without caching
            // it. Otherwise a new font is created and stored in oFont, so later calls return that
            // same object.
            if (oFont == null) {
                // Try to get Font from Owner Window
                if (__Usual.__InexactNotEquals(IVarGet(oParent, "Font"), new __Usual((object) null))) return (VO.Font) __Usual.ToObject(IVarGet(oParent, "Font"));

                // Get System font from ctrl
                hFont = (void*)VOWin32APILibrary.Functions.SendMessage((void * )Handle(0), (uint) WM_GETFONT, 0u, 0);
                if ((IntPtr)hFont == IntPtr.Zero) hFont = VOWin32APILibrary.Functions.GetStockObject(ANSI_VAR_FONT);
                oFont = new VO.Font(15);
                oFont.Create();
            }
            return oFont;
        }


        virtual public unsafe void Update(params __Usual[] args) {

            // Invalidates the whole client area with background erase; the repaint happens on the
            // next paint cycle, not here.
            VOWin32APILibrary.Functions.InvalidateRect(Handle(0), null, true);
        }

        #endregion
    }
}
