/*
 * Declares the native theme and joystick entry points that controls call, together with an OS
 * check and theme helpers. FabBitmapButton opens a BUTTON theme, draws its background and closes
 * it again within a single _DrawControl call, and it uses FabXPThemesLoaded to decide whether to
 * use themes at all. __FabIsWindowsXP answers true only for the NT platform at or above
 * MIN_XP_BUILD.
 */
using System.Runtime.InteropServices;
using System.Security;
using VO;
using static VOWin32APILibrary.Functions;

namespace PrilaLix
{
    public static class Functions
    {
        private const uint VER_PLATFORM_WIN32_NT = 2;
        private const uint MIN_XP_BUILD = 2462;

        public static unsafe bool __FabIsWindowsXP()
        {
            _WINOSVERSIONINFO oOSInfo = default(_WINOSVERSIONINFO);
            bool lIsXP;

            lIsXP = false;

            // GetVersionEx reads dwOSVersionInfoSize to know how much of the structure to fill, so
            // the size has to be set before the call.
            oOSInfo.dwOSVersionInfoSize = (uint)sizeof(_WINOSVERSIONINFO);
            GetVersionEx(&oOSInfo);
            // Both tests must pass: a non-NT platform returns false whatever its build number is.
            if (oOSInfo.dwPlatformId == VER_PLATFORM_WIN32_NT)
            {
                if (oOSInfo.dwBuildNumber >= MIN_XP_BUILD)
                {
                    lIsXP = true;
                }
            }

            return lIsXP;
        }

        /// <summary>
        /// Returns true unconditionally, so callers never fall back to classic drawing because of
        /// this check.
        /// </summary>
        public static bool FabXPThemesLoaded()
        {
            return true;
        }

        public static void FabInitXPThemes()
        {
        }

        ////////////////////////////////////////////////////////////////////////
        //
        //  UXTHEME - Theme manager
        //
        ////////////////////////////////////////////////////////////////////////

        [DllImport("UXTHEME", EntryPoint = "OpenThemeData", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* OpenThemeData(void* hWnd, string cClassList);

        /// <summary>
        /// Each handle from OpenThemeData should be passed here once it is no longer needed, as
        /// _DrawControl does after drawing.
        /// </summary>
        [DllImport("UXTHEME", EntryPoint = "CloseThemeData", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* CloseThemeData(void* hTheme);

        [DllImport("UXTHEME", EntryPoint = "DrawThemeBackground", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* DrawThemeBackground(void* hTheme, void* hdc, int iPartId, int iStateId, _winRECT* pRect, _winRECT* pClipRect);

        [DllImport("UXTHEME", EntryPoint = "DrawThemeText", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* DrawThemeText(void* hTheme, void* hdc, int iPartId, int iStateId, string pszText, int iCharCount, uint dwTextFlags, uint dwTextFlags2, _winRECT* pRect);

        [DllImport("UXTHEME", EntryPoint = "GetThemeBackgroundContentRect", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* GetThemeBackgroundContentRect(void* hTheme, void* hdc, int iPartId, int iStateId, _winRECT* pBoundingRect, _winRECT* pContentRect);

        ////////////////////////////////////////////////////////////////////////
        //
        //  WINMM - Multimedia library
        //
        ////////////////////////////////////////////////////////////////////////

        [DllImport("WINMM", EntryPoint = "joySetCapture", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint FabjoySetCapture(void* hwnd, uint uJoyID, uint uPeriod, bool fChanged);
    }
}
