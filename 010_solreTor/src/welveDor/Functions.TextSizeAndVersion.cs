/*
 * Measures text and answers small platform questions: the pixel size of a string (rotated for
 * slanted fonts), a module's self-reported version, fixed flag values for three auto-edit symbols,
 * the low and high alignment bytes, and a cached OS-version code. bfntSizeText selects a font into
 * a device context, borrowing the desktop DC when the caller gives none. DrawText then computes
 * the bounding rectangle, and the method puts the old font back and releases only a DC it fetched
 * itself. bGetDLLVersionInfo loads a module only when it is not already mapped, and frees only
 * what it loaded. bGetOSVersionID fills the shared OsVersionCache on its first call and returns
 * the stored value on every later call.
 */
using System;
using System.Collections.Generic;
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

namespace welveDor
{
    public static partial class Functions
    {
        /// <summary>
        /// Returns the width and height of cText in pixels. uFont may be empty, which gives the
        /// stock GUI font. It may be an object, whose Handle is requested, or a raw font pointer;
        /// any other type also falls back to the stock font. With lWordBreak, iWidthMax fixes the
        /// rectangle width so that DrawText grows only the height. Null or empty text returns 0 x 0
        /// before any DC or font is touched.
        /// </summary>
        public static unsafe Dimension bfntSizeText(string cText, __Usual uFont = default, bool lWordBreak = false, bool lPrefix = false, uint iWidthMax = 0, void* hDC = null)
        {
            const int DEFAULT_GUI_FONT = 17;
            const uint DT_LEFT = 0x0000;
            const uint DT_TOP = 0x0000;
            const uint DT_WORDBREAK = 0x0010;
            const uint DT_SINGLELINE = 0x0020;
            const uint DT_EXTERNALLEADING = 0x0040;
            const uint DT_CALCRECT = 0x0400;
            const uint DT_NOPREFIX = 0x0800;
            const uint DT_EDITCONTROL = 0x2000;

            // Collects every native string made by String2Psz so the finally block can release
            // them all, including on the early return.
            List<IntPtr> aStr = new List<IntPtr>();
            Dimension dDim;
            uint dwDrawStyle;
            void* hObject;
            void* hOld;
            uint iLen;
            int iSinTable = 0;
            // Set only when this method fetched the desktop DC, so that only a DC it obtained
            // itself is released.
            bool lDCPassed = false;
            _winLOGFONT logFont = default;
            _winRECT rc = default;

            try
            {
                iLen = cText == null ? 0u : (uint)cText.Length;
                if (iLen == 0)
                {
                    dDim = new Dimension(0, 0);
                    return dDim;
                }
                if (hDC == null)
                {
                    // No DC was supplied, so the screen DC of the desktop window stands in for
                    // measuring.
                    hDC = GetDC(GetDesktopWindow());
                    lDCPassed = true;
                }

                if (Empty(uFont))
                {
                    hObject = GetStockObject(DEFAULT_GUI_FONT);
                }
                else if (IsObject(uFont))
                {
                    hObject = (void*)Send(uFont, "Handle");
                }
                else if (IsPtr(uFont))
                {
                    hObject = (void*)uFont;
                }
                else
                {
                    hObject = GetStockObject(DEFAULT_GUI_FONT);
                }
                // The previously selected object is kept so it can be reselected before the DC is
                // released or handed back to the caller.
                hOld = SelectObject(hDC, hObject);

                // The flags are distinct bits, so adding them equals OR-ing them. DT_CALCRECT
                // makes DrawText only measure and write the extent into rc, without drawing.
                dwDrawStyle = DT_LEFT + DT_TOP + DT_CALCRECT + DT_EXTERNALLEADING + DT_EDITCONTROL;
                if (!lPrefix)
                {
                    // Without lPrefix an ampersand is measured as a literal character rather than
                    // as a mnemonic marker.
                    dwDrawStyle += DT_NOPREFIX;
                }
                if (lWordBreak)
                {
                    dwDrawStyle += DT_WORDBREAK;
                    // Only with word break does rc get a right edge of iWidthMax; otherwise it
                    // stays 0,0,0,0 and DrawText widens it to fit the text.
                    SetRect(&rc, 0, 0, (int)iWidthMax, 0);
                }

                // lfEscapement is in tenths of a degree, so iSinTable holds whole degrees. For
                // example, 900 becomes 90, and 2700 becomes 270, which reduces to 270 % 180 = 90.
                if (bfntGetLogFont((__Usual)hObject, &logFont))
                {
                    if (logFont.lfEscapement > 0)
                    {
                        dwDrawStyle += DT_SINGLELINE;
                    }
                    iSinTable = logFont.lfEscapement / 10;

                    if (iSinTable > 180)
                    {
                        iSinTable %= 180;
                    }
                }
                // iLen is the character count of cText, so the whole string is measured.
                DrawText(hDC, new __Psz(CompilerServices.String2Psz(cText, aStr)), (int)iLen, &rc, dwDrawStyle);

                dDim = new Dimension(rc.right, rc.bottom);
                // For a rotated font the box is recomputed from the measured width and height. At
                // 90 degrees the two are only exchanged. At 45 degrees with width 100 and height
                // 20, iWidth = 20 + (int)(100 * 0.7071) = 90 and iHeight = (int)(100 * 1.6071) =
                // 160. 57.29577951308232 is the number of degrees in one radian.
                if (iSinTable > 0)
                {
                    int iHeight, iWidth;

                    if (iSinTable == 90)
                    {
                        iWidth = (int)dDim.Width;
                        iHeight = (int)dDim.Height;
                    }
                    else
                    {
                        iWidth = (int)dDim.Height + (int)((int)dDim.Width * Math.Sin(iSinTable / 57.29577951308232));
                        iHeight = (int)(dDim.Width * (Math.Sin((90 - iSinTable) / 57.29577951308232) + 0.9));
                        if (!(iHeight > WP_MDICLOSEBUTTON))
                        {
                            iHeight += 3;
                        }
                    }
                    // The computed values are crossed over: iWidth becomes the height and iHeight
                    // becomes the width.
                    dDim.Height = iWidth;
                    dDim.Width = iHeight;
                }

                // The old font goes back in before a borrowed DC is returned to the desktop
                // window.
                SelectObject(hDC, hOld);
                if (lDCPassed)
                {
                    ReleaseDC(GetDesktopWindow(), hDC);
                }

                return dDim;
            }
            finally
            {
                CompilerServices.String2PszRelease(aStr);
            }
        }

        /// <summary>
        /// Returns true only when the module exports DllGetVersion and that call returns 0; the
        /// structure is filled by the callee. cbSize is set first because DllGetVersion reads it to
        /// learn the structure size.
        /// </summary>
        public static unsafe bool bGetDLLVersionInfo(string cDLL, _winDLLVERSIONINFO* pDLLVersionInfo)
        {
            List<IntPtr> aStr = new List<IntPtr>();
            void* hDLL;
            bool lOk = false;
            bool lRelease = false;
            void* lpDllGetVersion;

            try
            {
                // GetModuleHandle is tried first so an already-loaded module is reused; lRelease
                // records that this call loaded it and must free it.
                hDLL = GetModuleHandle(new __Psz(CompilerServices.String2Psz(cDLL, aStr)));
                if (hDLL == null)
                {
                    hDLL = LoadLibrary(new __Psz(CompilerServices.String2Psz(cDLL, aStr)));
                    lRelease = true;
                }
                if (hDLL != null)
                {
                    lpDllGetVersion = GetProcAddress(hDLL, new __Psz(CompilerServices.String2Psz("DllGetVersion", aStr)));
                    if (lpDllGetVersion != null)
                    {
                        pDLLVersionInfo->cbSize = (uint)sizeof(_winDLLVERSIONINFO);
                        if (DelegateFromPointer<DllVersionGetter>((IntPtr)lpDllGetVersion).Invoke(pDLLVersionInfo) == 0)
                        {
                            lOk = true;
                        }
                    }
                    // FreeLibrary runs only for a module this call loaded, so the load count of a
                    // module that was already mapped is left unchanged.
                    if (lRelease)
                    {
                        FreeLibrary(hDLL);
                    }
                }
                return lOk;
            }
            finally
            {
                CompilerServices.String2PszRelease(aStr);
            }
        }

        /// <summary>
        /// Maps three auto-edit symbols to fixed flag values; any other symbol, including an empty
        /// one, gives 0.
        /// </summary>
        public static uint bGetECFFromAutoEdit(__Symbol symAutoEdit)
        {
            uint dwECF;

            if (symAutoEdit == Symbols._permanent)
            {
                dwECF = 576983114u;
            }
            else if (symAutoEdit == Symbols._sensitive)
            {
                dwECF = 2u;
            }
            else if (symAutoEdit == Symbols._excel)
            {
                dwECF = 7356492u;
            }
            else
            {
                dwECF = 0u;
            }

            return dwECF;
        }

        /// <summary>
        /// Same symbol mapping as bGetECFFromAutoEdit, but for a second flag set; unmatched symbols
        /// give 33 rather than 0.
        /// </summary>
        public static uint bGetESFFromAutoEdit(__Symbol symAutoEdit)
        {
            uint dwESF;

            if (symAutoEdit == Symbols._permanent)
            {
                dwESF = 2147483648u;
            }
            else if (symAutoEdit == Symbols._sensitive)
            {
                dwESF = 57u;
            }
            else if (symAutoEdit == Symbols._excel)
            {
                dwESF = 56u;
            }
            else
            {
                dwESF = 33u;
            }

            return dwESF;
        }

        /// <summary>
        /// Keeps the low byte, e.g. 0x0102 gives 0x02.
        /// </summary>
        public static int bGetHorizontalAlignment(int iAlignment)
        {
            return iAlignment & 0xFF; // LoByte
        }

        /// <summary>
        /// The value 0 in OsVersionCache means "not yet computed". Because every branch stores a
        /// nonzero code, including -1 for unknown, GetVersionEx runs at most once per process.
        /// Platform 2 gives codes 4 to 8 by major and minor version, with 6.1 and 6.2 or later both
        /// giving 8. Platform 1 gives 2 or 3, and platform 0 gives 1.
        /// </summary>
        public static unsafe int bGetOSVersionID()
        {
            _WINOSVERSIONINFO osv = default;

            if (OsVersionCache == 0) // lazy initialization
            {
                // GetVersionEx needs the structure size filled in before the call.
                osv.dwOSVersionInfoSize = (uint)sizeof(_WINOSVERSIONINFO);
                GetVersionEx(&osv);
                if (osv.dwPlatformId == 2u)
                {
                    // Windows NT or higher
                    if (osv.dwMajorVersion == 6 && osv.dwMinorVersion >= 2)
                    {
                        OsVersionCache = 8;
                    }
                    else if (osv.dwMajorVersion == 6 && osv.dwMinorVersion == 1)
                    {
                        OsVersionCache = 8;
                    }
                    else if (osv.dwMajorVersion == 6 && osv.dwMinorVersion == 0)
                    {
                        OsVersionCache = 7;
                    }
                    else if (osv.dwMajorVersion == 5 && osv.dwMinorVersion != 0)
                    {
                        OsVersionCache = 6;
                    }
                    else if (osv.dwMajorVersion == 5 && osv.dwMinorVersion == 0)
                    {
                        OsVersionCache = 5;
                    }
                    else if (osv.dwMajorVersion <= 4)
                    {
                        OsVersionCache = 4;
                    }
                    else
                    {
                        OsVersionCache = -1; // unknown
                    }
                }
                else if (osv.dwPlatformId == 1u)
                {
                    // Windows 95/98
                    if (osv.dwMajorVersion > 4 || (osv.dwMajorVersion == 4 && osv.dwMinorVersion != 0))
                    {
                        OsVersionCache = 3;
                    }
                    else
                    {
                        OsVersionCache = 2;
                    }
                }
                else if (osv.dwPlatformId == 0u)
                {
                    OsVersionCache = 1;
                }
                else
                {
                    OsVersionCache = -1; // unknown
                }
            }
            return OsVersionCache;
        }

        /// <summary>
        /// Keeps the high byte in place without shifting it, so 0x0102 gives 0x0100, not 0x01.
        /// </summary>
        public static int bGetVerticalAlignment(int iAlignment)
        {
            return iAlignment & 0xFF00; // HiByte
        }
    }
}
