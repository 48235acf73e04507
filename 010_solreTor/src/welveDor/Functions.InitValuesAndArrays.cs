/*
 * Helpers for native image, event and message plumbing and for stepping or comparing runtime
 * values. bFabPaintInit and AlphaBlend each load a native library on first use and cache the
 * handle or entry point in static state, so later calls skip the lookup. The event-handler helpers
 * register a global atom once and hand out a function pointer to a delegate kept alive in a static
 * field. _bValueDecrease and _bValueIncrease step a value one unit down or up according to its
 * runtime type, and string stepping walks a character table from AsciiTableHelpers. bArrayCompare
 * returns the 1-based position of the first difference between two arrays, or 0.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using XSharp;
using VO;

namespace welveDor
{
    public static partial class Functions
    {
        /// <summary>
        /// Loads FabPaint.DLL once and fills every DibApi function-pointer field from its exports.
        /// The while (true) loop runs at most one pass and serves only as a block that break can
        /// leave early. A non-zero library handle from an earlier call returns true at once without
        /// reloading. A failed LoadLibrary returns false and leaves the handle zero, so a later
        /// call tries again. Once the library loads the result is true, whatever the single
        /// GetProcAddress lookups return.
        /// </summary>
        public static unsafe bool bFabPaintInit()
        {
            //check if paint dll is loaded
            bool bReturn = false;
            // Every ANSI string made by ToPsz is recorded here so the finally block can free them
            // all together. The pointers are only needed for the duration of each LoadLibrary or
            // GetProcAddress call.
            List<IntPtr> pszList = new List<IntPtr>();
            __Psz ToPsz(string cValue) => new __Psz(XSharp.Internal.CompilerServices.String2Psz(cValue, pszList));
            try
            {
                while (true)
                {
                    if ((IntPtr)DibApi.__bhFabPaint != IntPtr.Zero)
                    {
                        bReturn = true;
                        break;
                    }

                    // The handle is stored before it is checked. On failure the field stays zero,
                    // which is the condition the check at the top of the loop relies on for a
                    // retry.
                    DibApi.__bhFabPaint = VOWin32APILibrary.Functions.LoadLibrary(ToPsz("FabPaint.DLL"));
                    if ((IntPtr)DibApi.__bhFabPaint == IntPtr.Zero)
                    {
                        break;
                    }

                    DibApi.__bpfDIBAcquireMemStream          = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBAcquireMemStream"));
                    DibApi.__bpfDIBComposite                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBComposite"));
                    DibApi.__bpfDIBContrast                  = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBContrast"));
                    DibApi.__bpfDIBCreate                    = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBCreate"));
                    DibApi.__bpfDIBCreateCopy                = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBCreateCopy"));
                    DibApi.__bpfDIBCreateFromFile            = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBCreateFromFile"));
                    DibApi.__bpfDIBCreateFromFileEx          = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBCreateFromFileEx"));
                    DibApi.__bpfDIBCreateFromHBitmap         = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBCreateFromHBitmap"));
                    DibApi.__bpfDIBCreateFromHDib            = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBCreateFromHDib"));
                    DibApi.__bpfDIBCreateFromPTR             = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBCreateFromPTR"));
                    DibApi.__bpfDIBCreateMemStream           = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBCreateMemStream"));
                    DibApi.__bpfDIBCrop                      = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBCrop"));
                    DibApi.__bpfDIBDelete                    = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBDelete"));
                    DibApi.__bpfDIBDeleteMemStream           = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBDeleteMemStream"));
                    DibApi.__bpfDIBFromClipboard             = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBFromClipboard"));
                    DibApi.__bpfDIBGetBackgroundColor        = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBGetBackgroundColor"));
                    DibApi.__bpfDIBGetBits                   = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBGetBits"));
                    DibApi.__bpfDIBGetHandle                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBGetHandle"));
                    DibApi.__bpfDIBGetInfo                   = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBGetInfo"));
                    DibApi.__bpfDIBGetUseGDI                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBGetUseGDI"));
                    DibApi.__bpfDIBHasBackgroundColor        = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBHasBackgroundColor"));
                    DibApi.__bpfDIBIntensity                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBIntensity"));
                    DibApi.__bpfDIBInvert                    = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBInvert"));
                    DibApi.__bpfDIBIsTransparent             = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBIsTransparent"));
                    DibApi.__bpfDIBLastError                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBLastError"));
                    DibApi.__bpfDIBLastErrorMsg              = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBLastErrorMsg"));
                    DibApi.__bpfDIBLightness                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBLightness"));
                    DibApi.__bpfDIBMakeGrayscale             = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBMakeGrayscale"));
                    DibApi.__bpfDIBPasteSub                  = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBPasteSub"));
                    DibApi.__bpfDIBResizeBilinear            = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBResizeBilinear"));
                    DibApi.__bpfDIBResizeBox                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBResizeBox"));
                    DibApi.__bpfDIBResizeGaussian            = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBResizeGaussian"));
                    DibApi.__bpfDIBResizeHamming             = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBResizeHamming"));
                    DibApi.__bpfDIBRotate                    = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBRotate"));
                    DibApi.__bpfDIBRotateDeg                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBRotateDeg"));
                    DibApi.__bpfDIBSaveAs                    = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSaveAs"));
                    DibApi.__bpfDIBSaveAsJPEG                = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSaveAsJPEG"));
                    DibApi.__bpfDIBSaveAsJPEGEx2             = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSaveAsJPEGEx2"));
                    DibApi.__bpfDIBSaveAsPNG                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSaveAsPNG"));
                    DibApi.__bpfDIBSaveAsTIFF                = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSaveAsTIFF"));
                    DibApi.__bpfDIBSaveToMemStream           = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSaveToMemStream"));
                    DibApi.__bpfDIBSetBackgroundColor        = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSetBackgroundColor"));
                    DibApi.__bpfDIBSetProgressControl        = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSetProgressControl"));
                    DibApi.__bpfDIBSetTransparent            = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSetTransparent"));
                    DibApi.__bpfDIBSetUseGDI                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBSetUseGDI"));
                    DibApi.__bpfDIBShow                      = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBShow"));
                    DibApi.__bpfDIBShowDC                    = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBShowDC"));
                    DibApi.__bpfDIBShowErrors                = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBShowErrors"));
                    DibApi.__bpfDIBShowEx                    = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBShowEx"));
                    DibApi.__bpfDIBShowExDC                  = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBShowExDC"));
                    DibApi.__bpfDIBStretch                   = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBStretch"));
                    DibApi.__bpfDIBStretchDC                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBStretchDC"));
                    DibApi.__bpfDIBStretchDraw               = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBStretchDraw"));
                    DibApi.__bpfDIBStretchDrawDC             = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBStretchDrawDC"));
                    DibApi.__bpfDIBStretchEx                 = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBStretchEx"));
                    DibApi.__bpfDIBStretchExDC               = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBStretchExDC"));
                    DibApi.__bpfDIBStretchExDrawDCBackground = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBStretchExDrawDCBackground"));
                    DibApi.__bpfDIBToClipboard               = VOWin32APILibrary.Functions.GetProcAddress(DibApi.__bhFabPaint, ToPsz("FabDIBToClipboard"));
                    // Reached only after the library loaded, so true here means the table was
                    // filled, not that each export was found.
                    bReturn = true;
                }
                return bReturn;
            }
            finally
            {
                // Runs on every exit path, including the early breaks, so no converted string
                // outlives the call.
                XSharp.Internal.CompilerServices.String2PszRelease(pszList);
            }
        }

        /// <summary>
        /// Registers the event-handler list name as a global atom and sets the init flag, so
        /// repeated calls add the atom only once. The arguments are ignored, and the result is
        /// always true.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual bEventHandlerInit(params __Usual[] args)
        {
            if (EventHandlerState.__biEventHandlerInit < 1)
            {
                EventHandlerState.__batomEventHandlerList = VOWin32APILibrary.Functions.GlobalAddAtom(SymbolNames.EventHandlerListName);
                EventHandlerState.__biEventHandlerInit = 1;
            }
            return true;
        }

        /// <summary>
        /// Reports whether bEventHandlerInit has run in this process. It reads the same flag that
        /// bEventHandlerInit sets.
        /// </summary>
        public static bool bIsEventHandlerInit()
        {
            return EventHandlerState.__biEventHandlerInit >= 1;
        }

        /// <summary>
        /// Returns a native function pointer that calls bEventHandler. The delegate is created once
        /// and kept in the static EventHandlerProc field. A pointer from
        /// Marshal.GetFunctionPointerForDelegate stays valid only while its delegate is alive, so
        /// the field must keep holding it for as long as native code may call the pointer.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static unsafe void* bEventHandlerProcPtr(params __Usual[] args)
        {
            if (EventHandlerProc == null)
            {
                EventHandlerProc = new solreTor.bBrowser.__bEventHandlerProcDelegate(bEventHandler);
            }
            return (void*)Marshal.GetFunctionPointerForDelegate(EventHandlerProc);
        }

        /// <summary>
        /// Pumps the calling thread's message queue for messages to any window. It returns true as
        /// soon as a message equal to iEndMessage and addressed to hWindow has been dispatched. It
        /// returns false if the time runs out or the queue empties first. An iEndMessage of 0 turns
        /// off the early exit.
        /// </summary>
        public static unsafe bool bDispatchMessages(void* hWindow, uint iEndMessage, uint iDuration)
        {
            _winMSG oMsg;

            // With a duration the loop keeps polling until the deadline, even while the queue is
            // empty. For example, iDuration 500 sets a deadline 500 ms after the current tick
            // count. Without a duration it drains only the messages already queued.
            if (iDuration > 0)
            {
                uint uTimeStamp = VOWin32APILibrary.Functions.GetTickCount() + iDuration;
                while (VOWin32APILibrary.Functions.GetTickCount() < uTimeStamp)
                {
                    if (VOWin32APILibrary.Functions.PeekMessage(&oMsg, IntPtr.Zero, 0, 0, VOWin32APILibrary.Functions.PM_REMOVE))
                    {
                        VOWin32APILibrary.Functions.DispatchMessage(&oMsg);
                        // The end message is dispatched before it is tested, so its own handler
                        // has run by the time true is returned.
                        if (iEndMessage > 0 && (IntPtr)hWindow == (IntPtr)oMsg.hwnd && oMsg.message == iEndMessage)
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                while (VOWin32APILibrary.Functions.PeekMessage(&oMsg, IntPtr.Zero, 0, 0, VOWin32APILibrary.Functions.PM_REMOVE))
                {
                    VOWin32APILibrary.Functions.DispatchMessage(&oMsg);
                    if (iEndMessage > 0 && (IntPtr)hWindow == (IntPtr)oMsg.hwnd && oMsg.message == iEndMessage)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Steps a value one unit down according to its runtime type. Logic values are negated, so
        /// false becomes true as well. Dates lose one day and longs lose one. Types not listed fall
        /// through and return the default __Usual.
        /// </summary>
        public static __Usual _bValueDecrease(__Usual uValue)
        {
            __Usual uReturn = default;
            uint dwCount;
            int iPos;
            __Array aASCII;
            byte bCheck;

            switch ((__UsualType)XSharp.RT.Functions.UsualType(uValue))
            {
                case __UsualType.Logic:
                    uReturn = !uValue;
                    break;

                case __UsualType.Date:
                    uReturn = uValue - 1;
                    break;

                case __UsualType.Long:
                    uReturn = uValue - 1;
                    break;

                case __UsualType.Float:
                    // The step size comes from the digits of the fractional part. Frac gives that
                    // part, NTrim turns it into text, and SubStr2 from position 3 drops the
                    // leading "0.". For example, 2.35 gives "0.35", then "35", so dwCount is 2 and
                    // the value falls by 1/10^2 = 0.01 to 2.34.
                    dwCount = XSharp.Core.Functions.SLen(XSharp.Core.Functions.SubStr2(XSharp.RT.Functions.NTrim(XSharp.RT.Functions.Frac((__Float)uValue)), 3));
                    uReturn = uValue - (1 / Math.Pow(10, dwCount));
                    break;

                case __UsualType.String:
                    dwCount = XSharp.Core.Functions.SLen((string)uValue);
                    if (dwCount == 0)
                    {
                        uReturn = "";
                    }
                    else
                    {
                        // String decrement works only on the last character. Its 1-based position
                        // in the character table is looked up, and the character is replaced by
                        // the table entry one position earlier. aASCII is indexed from zero, so
                        // iPos - 2 is the entry before position iPos.
                        aASCII = AsciiTableHelpers._bGetASCIITable();
                        uReturn = uValue;
                        bCheck = (byte)XSharp.Core.Functions.Asc(XSharp.Core.Functions.CharPos((string)uReturn, dwCount));
                        iPos = (int)XSharp.RT.Functions.AScan(aASCII, bCheck);
                        // When the last character is the table's first entry there is nothing
                        // before it, so that character is removed and the string gets one shorter.
                        if (iPos == 1)
                        {
                            uReturn = XSharp.Core.Functions.Left((string)uReturn, dwCount - 1);
                        }
                        else
                        {
                            uReturn = XSharp.Core.Functions.Left((string)uReturn, dwCount - 1) + XSharp.Core.Functions.Chr((uint)aASCII[iPos - 2]);
                        }
                    }
                    break;
            }

            return uReturn;
        }

        /// <summary>
        /// Mirror of _bValueDecrease. Logic values are negated, dates gain one day, longs gain one,
        /// and floats gain one unit in their last shown decimal digit. An empty string becomes the
        /// first character of the table.
        /// </summary>
        public static __Usual _bValueIncrease(__Usual uValue)
        {
            __Usual uReturn = default;
            uint dwCount;
            int iPos = 0;
            __Array aASCII;
            byte bCheck;
            uint nI;
            bool lFound = false;

            switch ((__UsualType)XSharp.RT.Functions.UsualType(uValue))
            {
                case __UsualType.Logic:
                    uReturn = !uValue;
                    break;

                case __UsualType.Date:
                    uReturn = uValue + 1;
                    break;

                case __UsualType.Long:
                    uReturn = uValue + 1;
                    break;

                case __UsualType.Float:
                    dwCount = XSharp.Core.Functions.SLen(XSharp.Core.Functions.SubStr2(XSharp.RT.Functions.NTrim(XSharp.RT.Functions.Frac((__Float)uValue)), 3));
                    uReturn = uValue + (1 / Math.Pow(10, dwCount));
                    break;

                case __UsualType.String:
                    dwCount = XSharp.Core.Functions.SLen((string)uValue);
                    if (dwCount == 0)
                    {
                        aASCII = AsciiTableHelpers._bGetASCIITable();
                        uReturn = XSharp.Core.Functions.Chr((uint)aASCII[0]);
                    }
                    else
                    {
                        aASCII = AsciiTableHelpers._bGetASCIITable();
                        uReturn = uValue;
                        // Scans from the right for the first character whose table position is
                        // below 256. Characters to its right keep their values. nI is left at that
                        // character's position when the loop breaks.
                        for (nI = dwCount; nI >= 1; nI--)
                        {
                            bCheck = (byte)XSharp.Core.Functions.Asc(XSharp.Core.Functions.CharPos((string)uReturn, nI));
                            iPos = (int)XSharp.RT.Functions.AScan(aASCII, bCheck);
                            if (iPos < 256)
                            {
                                lFound = true;
                                break;
                            }
                        }
                        // No character could be raised, so the string grows by the table's first
                        // entry instead.
                        if (!lFound)
                        {
                            uReturn += XSharp.Core.Functions.Chr((uint)aASCII[0]);
                        }
                        else
                        {
                            // Splices in the next table entry. Zero-based aASCII[iPos] is the
                            // entry at 1-based position iPos + 1. For example, a character found
                            // at position 5 is replaced by the entry at position 6, and the text
                            // before and after it is kept.
                            uReturn = XSharp.Core.Functions.Left((string)uReturn, nI - 1) + XSharp.Core.Functions.Chr((uint)aASCII[iPos]) + XSharp.Core.Functions.SubStr2((string)uReturn, nI + 1);
                        }
                    }
                    break;
            }

            return uReturn;
        }

        /// <summary>
        /// Calls the AlphaBlend export of msimg32.dll through a pointer resolved on first use and
        /// cached in AlphaBlendProc. If the library or export cannot be found, -1 is cached
        /// instead. Later calls then return false without trying the lookup again.
        /// </summary>
        public static unsafe bool AlphaBlend(void* hDCDest, int iXDest, int iYDest, int iWidthDest, int iHeightDest, void* hDCSrc, int iXSrc, int iYSrc, int iWidthSrc, int iHeightSrc, solreTor.bBrowser._winBlendFunction sBlendFunction)
        {
            bool bReturn = false;
            List<IntPtr> pszList = new List<IntPtr>();
            try
            {
                if ((IntPtr)AlphaBlendProc == IntPtr.Zero)
                {
                    void* hModule = VOWin32APILibrary.Functions.LoadLibrary(new __Psz(XSharp.Internal.CompilerServices.String2Psz("msimg32.dll", pszList)));
                    if ((IntPtr)hModule != IntPtr.Zero)
                    {
                        AlphaBlendProc = VOWin32APILibrary.Functions.GetProcAddress(hModule, new __Psz(XSharp.Internal.CompilerServices.String2Psz("AlphaBlend", pszList)));
                    }
                    if ((IntPtr)AlphaBlendProc == IntPtr.Zero)
                    {
                        AlphaBlendProc = (void*)(-1);
                    }
                }

                // Zero means the lookup has not yet been tried and -1 means it failed. Only a real
                // address reaches the native call, and its result becomes the return value.
                if ((IntPtr)AlphaBlendProc != new IntPtr(-1))
                {
                    bReturn = DelegateFromPointer<AlphaBlendDelegate>((IntPtr)AlphaBlendProc)(hDCDest, iXDest, iYDest, iWidthDest, iHeightDest, hDCSrc, iXSrc, iYSrc, iWidthSrc, iHeightSrc, sBlendFunction);
                }
                return bReturn;
            }
            finally
            {
                XSharp.Internal.CompilerServices.String2PszRelease(pszList);
            }
        }

        /// <summary>
        /// Allocates (length + 1) * 2 bytes and converts the ANSI string from the system code page
        /// into UTF-16 in them. For example, "abc" gets 8 bytes. The returned block is not freed
        /// here, so freeing it is left to the caller. A failed allocation returns a zero pointer
        /// without converting.
        /// </summary>
        public static unsafe void* bAllocUnicodeString(string cValue)
        {
            void* hMem;
            uint dwLen = XSharp.Core.Functions.SLen(cValue);
            List<IntPtr> pszList = new List<IntPtr>();
            try
            {
                hMem = (void*)XSharp.RT.Functions.MemAlloc((dwLen + 1) * 2);
                if ((IntPtr)hMem != IntPtr.Zero)
                {
                    // dwLen is passed as both the source length and the destination capacity. The
                    // conversion therefore writes at most dwLen UTF-16 units and leaves the extra
                    // slot of the allocation untouched.
                    VOWin32APILibrary.Functions.MultiByteToWideChar(VOWin32APILibrary.Functions.CP_ACP, 1, new __Psz(XSharp.Internal.CompilerServices.String2Psz(cValue, pszList)), (int)dwLen, new __Psz((IntPtr)hMem), (int)dwLen);
                }
                return hMem;
            }
            finally
            {
                XSharp.Internal.CompilerServices.String2PszRelease(pszList);
            }
        }

        /// <summary>
        /// Returns the 1-based index of the first element that differs between the two arrays, or 0
        /// when the compared range matches. iStart defaults to 1. iCount limits how many elements
        /// are compared, and the end of the range is clamped to the length of both arrays.
        /// </summary>
        public static uint bArrayCompare(__Array aSource, __Array aTarget, __Usual iStart = default(__Usual), __Usual iCount = default(__Usual))
        {
            uint dwSourceLen;
            uint dwTargetLen;

            dwSourceLen = XSharp.RT.Functions.ALen(aSource);
            dwTargetLen = XSharp.RT.Functions.ALen(aTarget);
            // Without iCount, arrays of different lengths count as different at once. The result
            // is the first position that exists in only one of them. For example, lengths 3 and 5
            // give 4.
            if (dwSourceLen != dwTargetLen && XSharp.RT.Functions.IsNil(iCount))
            {
                return Math.Min(dwSourceLen, dwTargetLen) + 1;
            }

            if (XSharp.RT.Functions.IsNil(iStart))
            {
                iStart = 1;
            }

            uint iEnd;
            uint iLoop;
            if (XSharp.RT.Functions.IsNil(iCount))
            {
                iEnd = dwSourceLen;
            }
            else if (iStart + iCount - 1 > dwSourceLen)
            {
                iEnd = dwSourceLen;
            }
            else
            {
                // For example, iStart 2 with iCount 3 compares positions 2 to 4, unless either
                // array is shorter.
                iEnd = (uint)(iStart + iCount - 1);
            }
            if (iEnd > dwTargetLen)
            {
                iEnd = dwTargetLen;
            }

            for (iLoop = (uint)iStart; iLoop <= iEnd; iLoop++)
            {
                if (XSharp.RT.Functions.IsArray(aSource[(int)iLoop - 1]))
                {
                    if (!XSharp.RT.Functions.IsArray(aTarget[(int)iLoop - 1]))
                    {
                        return iLoop;
                    }
                    // Nested arrays are compared in full by the recursive call, with no start or
                    // count. Any difference inside them reports the outer position iLoop.
                    if (bArrayCompare((__Array)aSource[(int)iLoop - 1], (__Array)aTarget[(int)iLoop - 1]) != 0)
                    {
                        return iLoop;
                    }
                }
                else
                {
                    // Types are checked before values, so equal-looking values of different types
                    // still count as different. A source element that is not an array against a
                    // target array also fails here.
                    if (XSharp.RT.Functions.ValType(aSource[(int)iLoop - 1]) != XSharp.RT.Functions.ValType(aTarget[(int)iLoop - 1]))
                    {
                        return iLoop;
                    }
                    if (!(aSource[(int)iLoop - 1] == aTarget[(int)iLoop - 1]))
                    {
                        return iLoop;
                    }
                }
            }

            return 0;
        }
    }
}
