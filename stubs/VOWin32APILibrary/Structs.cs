// Stand-in for the VO Win32 API library: the _winXXX structs (namespace VO) with their Win32 sequential layouts (32-bit VO field types).
using System.Runtime.InteropServices;
using XSharp;

namespace VO
{
	[StructLayout(LayoutKind.Sequential)] public struct _winRECT { public int left, top, right, bottom; }
	[StructLayout(LayoutKind.Sequential)] public struct _winPOINT { public int x, y; }
	[StructLayout(LayoutKind.Sequential)] public struct _winSIZE { public int cx, cy; }
	[StructLayout(LayoutKind.Sequential)] public struct _WINcharrange { public int cpMin, cpMax; }
	[StructLayout(LayoutKind.Sequential)] public struct _WINFILETIME { public uint dwLowDateTime, dwHighDateTime; }
	[StructLayout(LayoutKind.Sequential)] public struct _WINRGBQUAD { public byte rgbBlue, rgbGreen, rgbRed, rgbReserved; }
	[StructLayout(LayoutKind.Sequential)] public struct _winLOGBRUSH { public uint lbStyle; public uint lbColor; public int lbHatch; }
	[StructLayout(LayoutKind.Sequential)] public struct _winTPMPARAMS { public uint cbSize; public _winRECT rcExclude; }
	[StructLayout(LayoutKind.Sequential)] public struct _winTC_HITTESTINFO { public _winPOINT pt; public uint flags; }
	[StructLayout(LayoutKind.Sequential)] public struct _winDLLVERSIONINFO { public uint cbSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformID; }
	[StructLayout(LayoutKind.Sequential)] public struct _winNMHDR { public unsafe void* hwndFrom; public uint idFrom; public uint code; }
	[StructLayout(LayoutKind.Sequential)] public struct _WINPROCESS_INFORMATION { public unsafe void* hProcess; public unsafe void* hThread; public uint dwProcessId, dwThreadId; }
	[StructLayout(LayoutKind.Sequential)] public struct _winICONINFO { public int fIcon; public uint xHotspot, yHotspot; public unsafe void* hbmMask; public unsafe void* hbmColor; }
	[StructLayout(LayoutKind.Sequential)] public struct _wineditstream { public uint dwCookie; public uint dwError; public unsafe void* pfnCallback; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _WINBITMAP { public int bmType, bmWidth, bmHeight, bmWidthBytes; public ushort bmPlanes, bmBitsPixel; public void* bmBits; }

	[StructLayout(LayoutKind.Sequential)]
	public struct _winTBBUTTON { public int iBitmap; public int idCommand; public byte fsState; public byte fsStyle; public byte bReserved1, bReserved2; public int dwData; public int iString; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _winREBARBANDINFO
	{
		public uint cbSize, fMask, fStyle, clrFore, clrBack;
		public __Psz lpText;
		public uint cch;
		public int iImage;
		public void* hwndChild;
		public uint cxMinChild, cyMinChild, cx;
		public void* hbmBack;
		public uint wID, cyChild, cyMaxChild, cyIntegral, cxIdeal;
		public int lParam;
		public uint cxHeader;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct _winWINDOWPLACEMENT { public uint length, Flags, showCmd; public _winPOINT ptMinPosition, ptMaxPosition; public _winRECT rcNormalPosition; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _WINOSVERSIONINFO { public uint dwOSVersionInfoSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformId; public fixed byte szCSDVersion[128]; }

	[StructLayout(LayoutKind.Sequential)]
	public struct _winTC_ITEM { public uint mask, dwState, dwStateMask; public __Psz pszText; public int cchTextMax, iImage, lParam; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _winMENUITEMINFO
	{
		public uint cbSize, fMask, fType, fState, wID;
		public void* hSubMenu, hbmpChecked, hbmpUnchecked;
		public uint dwItemData;
		public __Psz dwTypeData;
		public uint cch;
		public void* hbmpItem;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _WINCHARFORMAT
	{
		public uint cbSize, dwMask, dwEffects;
		public int yHeight, yOffset;
		public uint crTextColor;
		public byte bCharSet, bPitchAndFamily;
		public fixed byte szFaceName[32];
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct _WINBITMAPINFOHEADER
	{
		public uint biSize; public int biWidth, biHeight; public ushort biPlanes, biBitCount;
		public uint biCompression, biSizeImage; public int biXPelsPerMeter, biYPelsPerMeter; public uint biClrUsed, biClrImportant;
	}

	[StructLayout(LayoutKind.Sequential)] public struct _WINBITMAPINFO { public _WINBITMAPINFOHEADER bmiHeader; public _WINRGBQUAD bmiColors; }

	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public struct _WINBITMAPFILEHEADER { public ushort bfType; public uint bfSize; public ushort bfReserved1, bfReserved2; public uint bfOffBits; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _winformatrange { public void* hdc, hdcTarget; public _winRECT rc, rcPage; public _WINcharrange chrg; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _winMSG { public void* hwnd; public uint message; public uint wParam; public int lParam; public uint time; public _winPOINT pt; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _winLOGFONT
	{
		public int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
		public byte lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
		public fixed byte lfFaceName[32];
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _winPAINTSTRUCT { public void* hdc; public int fErase; public _winRECT rcPaint; public int fRestore, fIncUpdate; public fixed byte rgbReserved[32]; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _winNMCUSTOMDRAW { public _winNMHDR hdr; public uint dwDrawStage; public void* hdc; public _winRECT rc; public uint dwItemSpec, uItemState; public int lItemlParam; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _winSHFILEOPSTRUCT
	{
		public void* hWnd; public uint wFunc; public __Psz pFrom, pTo; public ushort fFlags;
		public int fAnyOperationsAborted; public void* hNameMappings; public __Psz lpszProgressTitle;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct _winLV_ITEM { public uint mask; public int iItem, iSubItem; public uint state, stateMask; public __Psz pszText; public int cchTextMax, iImage, lParam, iIndent; }

	[StructLayout(LayoutKind.Sequential)]
	public struct _winLV_FINDINFO { public uint flags; public __Psz psz; public int lParam; public _winPOINT pt; public uint vkDirection; }

	[StructLayout(LayoutKind.Sequential)]
	public struct _WINTEXTMETRIC
	{
		public int tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth, tmMaxCharWidth,
			tmWeight, tmOverhang, tmDigitizedAspectX, tmDigitizedAspectY;
		public byte tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar, tmItalic, tmUnderlined, tmStruckOut, tmPitchAndFamily, tmCharSet;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _WINSTARTUPINFO
	{
		public uint cb; public __Psz lpReserved, lpDesktop, lpTitle;
		public uint dwX, dwY, dwXSize, dwYSize, dwXCountChars, dwYCountChars, dwFillAttribute, dwFlags;
		public ushort wShowWindow, cbReserved2; public byte* lpReserved2; public void* hStdInput, hStdOutput, hStdError;
	}

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _winSHFILEINFO { public void* hIcon; public int iIcon; public uint dwAttributes; public fixed byte szDisplayName[260]; public fixed byte szTypeName[80]; }

	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct _WINDEVMODE
	{
		public fixed byte dmDeviceName[32];
		public ushort dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
		public uint dmFields;
		/// <summary>
		/// Windows puts a union over these eight shorts (16 bytes), which also holds the display
		/// fields dmPosition, dmDisplayOrientation and dmDisplayFixedOutput; this stub declares
		/// only the printer fields, so those display fields have no names here.
		/// </summary>
		public short dmOrientation, dmPaperSize, dmPaperLength, dmPaperWidth, dmScale, dmCopies, dmDefaultSource, dmPrintQuality;
		public short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
		public fixed byte dmFormName[32];
		public ushort dmLogPixels;
		public uint dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
		public uint dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2, dmPanningWidth, dmPanningHeight;
	}
}
