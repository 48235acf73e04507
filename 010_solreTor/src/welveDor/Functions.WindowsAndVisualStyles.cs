/*
 * Win32 helpers for a browser control. They cover icon drawing and sizing, string utilities (an
 * RTF check, character scanning, case-insensitive replacement, date formatting), colour packing,
 * system error text, and default-button and tab-focus handling in dialogs. They also give lazy
 * access to the visual-styles theme API. Theme entry points are resolved once by
 * bvsInitVisualStyles into static pointers on ThemeApi. ThemeApi.__biVSInit records progress: 0
 * means not tried, 1 means tried, 2 means uxtheme loaded, and 3 means bvsEnableVisualStyles has
 * run. Each bvs wrapper checks its pointer: a zero pointer gives the result 1, a null handle, or a
 * plain system-colour fallback, and otherwise the native call is made through a delegate.
 * Clipper-convention functions write their by-reference parameters back into args in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using XSharp;
using XSharp.Internal;

namespace welveDor
{
	public static partial class Functions
	{
		/// <summary>
		/// The pointer to the bicoDrawState function.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public static unsafe void* bicoDrawStateProcPtr(params __Usual[] args)
		{
			// The delegate is kept in the static DrawStateProc2 and created once. A function
			// pointer from GetFunctionPointerForDelegate stays valid only while its delegate
			// remains reachable.
			if (DrawStateProc2 == null)
			{
				DrawStateProc2 = new solreTor.bBrowser.bicoDrawStateProcDelegate(bicoDrawState);
			}
			return (void*)Marshal.GetFunctionPointerForDelegate(DrawStateProc2);
		}

		/// <summary>
		/// The bicoDrawState function.
		/// </summary>
		public static unsafe bool bicoDrawState(void* hDC, int iLData, uint iWParam, int iWidth, int iHeight)
		{
			const uint DI_NORMAL = 3u;
			// iLData is passed in the icon-handle position, so the icon is drawn at the DC origin
			// scaled to iWidth by iHeight. The function reports success whatever DrawIconEx
			// returns.
			VOWin32APILibrary.Functions.DrawIconEx(hDC, 0, 0, iLData, iWidth, iHeight, 0u, null, DI_NORMAL);
			return true;
		}

		/// <summary>
		/// The bicoGetSize function.
		/// </summary>
		public static unsafe VO.Dimension bicoGetSize(__Usual uIcon)
		{
			VO.Dimension oDimension;
			void* hIcon = null;
			// Accepts a raw icon pointer or an object of the Icon class; any other value leaves
			// hIcon null and yields 0 x 0.
			if (XSharp.RT.Functions.IsPtr(uIcon))
			{
				hIcon = (void*)uIcon;
			}
			else if (XSharp.RT.Functions.IsInstanceOfUsual(uIcon, (string)Symbols._icon))
			{
				hIcon = (void*)XSharp.RT.Functions.__InternalSend(uIcon, "Handle", new __Usual[0]);
			}
			if (hIcon == null)
			{
				oDimension = new VO.Dimension(new __Usual[] { 0, 0 });
			}
			else
			{
				VO._winICONINFO i;
				// GetIconInfo hands back copies of the mask and colour bitmaps that the caller
				// owns, hence the two DeleteObject calls once the size is read from the mask
				// bitmap.
				VOWin32APILibrary.Functions.GetIconInfo(hIcon, &i);
				VO._WINBITMAP b;
				VOWin32APILibrary.Functions.GetObject(i.hbmMask, sizeof(VO._WINBITMAP), (void*)(&b));
				oDimension = new VO.Dimension(new __Usual[] { b.bmWidth, b.bmHeight });
				VOWin32APILibrary.Functions.DeleteObject(i.hbmMask);
				VOWin32APILibrary.Functions.DeleteObject(i.hbmColor);
			}
			return oDimension;
		}

		/// <summary>
		/// The bIsRTFText function.
		/// </summary>
		public static bool bIsRTFText(string cValue)
		{
			bool lIsText = false;
			// Compares the first five characters case-insensitively, so text beginning "{\RTF1"
			// also counts as RTF.
			if (XSharp.Core.Functions.Lower(XSharp.Core.Functions.Left(cValue, 5u)) == "{\\rtf")
			{
				lIsText = true;
			}
			return lIsText;
		}

		/// <summary>
		/// The bMergeColorSpec function.
		/// </summary>
		public static __Array bMergeColorSpec(__Array aoColorSpec1, __Array aoColorSpec2)
		{
			// Builds six slots. Each slot takes the entry from aoColorSpec1 when that array is
			// non-empty and the entry is not NIL. Otherwise it takes the slot from aoColorSpec2
			// when that array is non-empty, and else NIL. Each non-empty input is indexed up to
			// element 6.
			__Array aoResult = XSharp.RT.Functions.ArrayCreate(6u);
			for (uint dwI = 1u; dwI <= 6u; dwI++)
			{
				if (!XSharp.RT.Functions.Empty(aoColorSpec1) && __Usual.__InexactNotEquals(aoColorSpec1[(int)dwI - 1], new __Usual((object)null)))
				{
					aoResult[(int)dwI - 1] = aoColorSpec1[(int)dwI - 1];
				}
				else if (!XSharp.RT.Functions.Empty(aoColorSpec2))
				{
					aoResult[(int)dwI - 1] = aoColorSpec2[(int)dwI - 1];
				}
				else
				{
					aoResult[(int)dwI - 1] = new __Usual((object)null);
				}
			}
			return aoResult;
		}

		/// <summary>
		/// The bRGB function.
		/// </summary>
		public static uint bRGB(VO.Color oColor)
		{
			// Each colour component is cast to a byte before being packed into one RGB value.
			uint dwColor = XSharp.Core.Functions.RGB((byte)oColor.Red, (byte)oColor.Green, (byte)oColor.Blue);
			return dwColor;
		}

		/// <summary>
		/// The bStrScan function.
		/// </summary>
		[ClipperCallingConvention(new string[] { "cTarget", "uSearch", "iStart", "iCount" })]
		public static __Usual bStrScan(params __Usual[] args)
		{
			// Missing trailing arguments become NIL. The finally block copies the possibly
			// defaulted uSearch, iStart and iCount back into args, so callers passing by reference
			// see those values. The result is the 1-based position of the first character for
			// which uSearch evaluates true, or 0 if none does.
			int iArgCount = args != null ? args.Length : 0;
			__Usual cTarget = iArgCount >= 1 ? args[0] : __Usual._NIL;
			__Usual uSearch = iArgCount >= 2 ? args[1] : __Usual._NIL;
			__Usual iStart = iArgCount >= 3 ? args[2] : __Usual._NIL;
			__Usual iCount = iArgCount >= 4 ? args[3] : __Usual._NIL;
			try
			{
				if (XSharp.RT.Functions.IsString(uSearch))
				{
					// A string search value is turned into a compiled code block that compares
					// each character with that string.
					uSearch = XSharp.RT.Functions.MCompile("{|cChar| cChar=\"" + (string)uSearch + "\"}");
				}
				if (XSharp.RT.Functions.IsNil(iStart))
				{
					iStart = 1;
				}
				if (XSharp.RT.Functions.IsNil(iCount))
				{
					// The default count runs to the end of cTarget: for a 6-character target
					// starting at 3, the count is 6 - 3 + 1 = 4.
					iCount = (__Usual)(uint)((string)cTarget == null ? 0 : ((string)cTarget).Length) - iStart + (__Usual)1;
				}

				// Last position tested = start + count - 1; continuing the example, 3 + 4 - 1 = 6,
				// so positions 3 to 6 are scanned.
				uint dwCount = (uint)(iStart + iCount - (__Usual)1);
				for (uint dwPos = (uint)iStart; dwPos <= dwCount; dwPos++)
				{
					if ((bool)XSharp.RT.Functions.Eval(uSearch, new __Usual[] { XSharp.Core.Functions.CharPos((string)cTarget, dwPos) }))
					{
						return (__Usual)dwPos;
					}
				}
				return (__Usual)0;
			}
			finally
			{
				// The nesting writes back only to slots the caller actually supplied, so args is
				// never indexed past its length.
				if (iArgCount >= 2)
				{
					args[1] = uSearch;
					if (iArgCount >= 3)
					{
						args[2] = iStart;
						if (iArgCount >= 4)
						{
							args[3] = iCount;
						}
					}
				}
			}
		}

		/// <summary>
		/// The bStrTran function.
		/// </summary>
		public static string bStrTran(string cString, string cSearch, string cReplace, [XSharp.Internal.DefaultParameterValue(true, 0)] bool lCaseSensitive)
		{
			string cUpper = "";
			uint dwPos = 0u;
			uint dwLenSearch, dwLenReplace;
			// A null or empty cString is returned unchanged without any search.
			uint dwLenString = (uint)(cString == null ? 0 : cString.Length);
			if (dwLenString != 0u)
			{
				if (lCaseSensitive)
				{
					// The case-sensitive path is handed entirely to the runtime StrTran.
					cString = XSharp.RT.Functions.StrTran(new __Usual[] { cString, cSearch, cReplace });
				}
				else
				{
					dwLenSearch = (uint)(cSearch == null ? 0 : cSearch.Length);
					dwLenReplace = (uint)(cReplace == null ? 0 : cReplace.Length);
					// The case-insensitive path searches an uppercase shadow copy but applies
					// every Stuff to both strings at the same position, so the two stay aligned
					// even though the replacement goes in with its own case.
					cUpper = XSharp.Core.Functions.Upper(cString);
					cSearch = XSharp.Core.Functions.Upper(cSearch);
					while ((dwPos = XSharp.Core.Functions.At3(cSearch, cUpper, dwPos)) != 0u)
					{
						cUpper = XSharp.Core.Functions.Stuff(cUpper, dwPos, dwLenSearch, cReplace);
						cString = XSharp.Core.Functions.Stuff(cString, dwPos, dwLenSearch, cReplace);
						// The position moves to the last inserted character so the next search
						// starts after the replacement. For example, with "X" replaced by "yy"
						// found at 2, dwPos becomes 2 + 2 - 1 = 3.
						dwPos = dwPos + dwLenReplace - 1u;
					}
				}
			}
			return cString;
		}

		/// <summary>
		/// The bSwapValue function.
		/// </summary>
		[ClipperCallingConvention(new string[] { "uValue1", "uValue2" })]
		public static __Usual bSwapValue(params __Usual[] args)
		{
			// The values are exchanged in locals; only the write-back in finally makes the swap
			// visible to callers that passed by reference. The return value is always NIL.
			int iArgCount = args != null ? args.Length : 0;
			__Usual uValue1 = iArgCount >= 1 ? args[0] : __Usual._NIL;
			__Usual uValue2 = iArgCount >= 2 ? args[1] : __Usual._NIL;
			try
			{
				__Usual uValue = uValue1;
				uValue1 = uValue2;
				uValue2 = uValue;
				return __Usual._NIL;
			}
			finally
			{
				if (iArgCount >= 1)
				{
					args[0] = uValue1;
					if (iArgCount >= 2)
					{
						args[1] = uValue2;
					}
				}
			}
		}

		/// <summary>
		/// The bsysGetLanguageID function.
		/// </summary>
		public static ushort bsysGetLanguageID()
		{
			// PRIMARYLANGID keeps the low 10 bits of the user's language ID, dropping the
			// sublanguage; e.g. 0x0407 gives 0x07.
			ushort wPrimaryLangID = VOWin32APILibrary.Functions.PRIMARYLANGID(VOWin32APILibrary.Functions.GetUserDefaultLangID());
			return wPrimaryLangID;
		}

		/// <summary>
		/// The bTransformDate function.
		/// </summary>
		public static string bTransformDate(__Date dDate, string cFormat)
		{
			string cBuffer = "";
			string cChar = "";
			string cUpperChar = "";
			uint dwLength = (uint)(cFormat == null ? 0 : cFormat.Length);
			uint dwIndex;
			cBuffer = "";

			// Walks the format once. Runs of D, M or Y, in any case, are replaced by date parts,
			// and every other character is copied as is. A single D or M gives the number without
			// padding, so day 5 becomes "5". A run of two or more is zero-padded to the run
			// length, so "DD" gives "05".
			for (uint dwI = 1u; dwI <= dwLength; dwI++)
			{
				cChar = XSharp.Core.Functions.CharPos(cFormat, dwI);
				cUpperChar = XSharp.Core.Functions.Upper(cChar);
				if (XSharp.RT.Functions.__StringEquals(cUpperChar, "D"))
				{
					dwIndex = 1u;
					// Counts how many more of the same letter follow, so dwIndex ends as the run
					// length.
					while ("D" == XSharp.Core.Functions.Upper(XSharp.Core.Functions.CharPos(cFormat, dwI + dwIndex)))
					{
						dwIndex++;
					}
					if (dwIndex < 2u)
					{
						cBuffer += XSharp.RT.Functions.NTrim((__Usual)XSharp.RT.Functions.Day(dDate));
					}
					else
					{
						cBuffer += XSharp.RT.Functions.StrZero((__Usual)XSharp.RT.Functions.Day(dDate), (int)dwIndex);
					}
					// Skips the remaining letters of the run; the loop increment then moves past
					// it, e.g. a run of 2 starting at 1 resumes at 3.
					dwI += (dwIndex - 1u);
				}
				else if (XSharp.RT.Functions.__StringEquals(cUpperChar, "M"))
				{
					dwIndex = 1u;
					while ("M" == XSharp.Core.Functions.Upper(XSharp.Core.Functions.CharPos(cFormat, dwI + dwIndex)))
					{
						dwIndex++;
					}
					if (dwIndex < 2u)
					{
						cBuffer += XSharp.RT.Functions.NTrim((__Usual)XSharp.RT.Functions.Month(dDate));
					}
					else
					{
						cBuffer += XSharp.RT.Functions.StrZero((__Usual)XSharp.RT.Functions.Month(dDate), (int)dwIndex);
					}

					dwI += (dwIndex - 1u);
				}
				else if (XSharp.RT.Functions.__StringEquals(cUpperChar, "Y"))
				{
					dwIndex = 1u;
					while ("Y" == XSharp.Core.Functions.Upper(XSharp.Core.Functions.CharPos(cFormat, dwI + dwIndex)))
					{
						dwIndex++;
					}
					// Runs shorter than four take that many rightmost digits of the year, so "YY"
					// keeps the last two; four or more zero-pad the year to the run length.
					if (dwIndex < 4u)
					{
						cBuffer += XSharp.Core.Functions.Right(XSharp.RT.Functions.NTrim((__Usual)XSharp.RT.Functions.Year(dDate)), dwIndex);
					}
					else
					{
						cBuffer += XSharp.RT.Functions.StrZero((__Usual)XSharp.RT.Functions.Year(dDate), (int)dwIndex);
					}
					dwI += (dwIndex - 1u);
				}
				else
				{
					cBuffer += cChar;
				}
			}
			return cBuffer;
		}

		/// <summary>
		/// The bwinErrString function.
		/// </summary>
		public static unsafe string bwinErrString(uint iError)
		{
			const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100u;
			const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000u;
			__Psz psz;
			string cBuffer = "";
			// With FORMAT_MESSAGE_ALLOCATE_BUFFER the system allocates the text and writes its
			// address into psz, which is why psz's address is passed and LocalFree follows once
			// the text is copied. Language 0 lets the system choose.
			VOWin32APILibrary.Functions.FormatMessage(FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM, null,
				iError, 0u, (void*)(&psz), 0u, new __Psz(IntPtr.Zero));
			cBuffer = XSharp.RT.Functions.Psz2String(psz);
			VOWin32APILibrary.Functions.LocalFree((void*)psz);
			return cBuffer;
		}

		/// <summary>
		/// The bwinGetDefaultButton function.
		/// </summary>
		public static unsafe void* bwinGetDefaultButton(void* hWindow)
		{
			const uint DM_GETDEFID = 0x0400u;
			const int DC_HASDEFID = 0x534B;
			const uint WM_GETDLGCODE = 0x0087u;
			const uint DLGC_BUTTON = 0x2000u;
			const uint DLGC_DEFPUSHBUTTON = 0x0010u;
			void* hWND = null;
			void* hCurrent;
			int iResult;
			object oObject;
			uint dwStyle;
			// Climbs the parent chain from hWindow. At each enabled window it asks DM_GETDEFID; a
			// high word of DC_HASDEFID means the low word is the default control's ID. That
			// control is accepted only if WM_GETDLGCODE reports it as the default push button. The
			// function returns null when none is found.
			while (hWindow != null)
			{
				if (bwinIsEnabled(hWindow))
				{
					iResult = VOWin32APILibrary.Functions.SendMessage(hWindow, DM_GETDEFID, 0u, 0);
					if (XSharp.Core.Functions.HiWord((uint)iResult) == DC_HASDEFID)
					{
						hCurrent = VOWin32APILibrary.Functions.GetDlgItem(hWindow, (int)XSharp.Core.Functions.LoWord((uint)iResult));
						if (hCurrent != null)
						{
							dwStyle = (uint)VOWin32APILibrary.Functions.SendMessage(hCurrent, WM_GETDLGCODE, 0u, 0);
							if ((dwStyle & DLGC_BUTTON) > 0u && (dwStyle & DLGC_DEFPUSHBUTTON) != 0u)
							{
								hWND = hCurrent;
								break;
							}
						}
					}
				}
				// The window's GUI object decides whether to keep climbing. A data window whose
				// owner is not a data window, an app window and a dialog window all end the
				// search. Form-dialog and app-frame windows, and windows with no recognised
				// object, pass it on to the parent.
				oObject = VOGUIClasses.Functions.GetObjectByHandle(hWindow);
				if (XSharp.RT.Functions.IsInstanceOf(oObject, (string)Symbols._datawindow))
				{
					if (!XSharp.RT.Functions.IsInstanceOf((object)__Usual.ToObject(XSharp.RT.Functions.IVarGet(oObject, "Owner")), (string)Symbols._datawindow))
					{
						break;
					}
				}
				else if (XSharp.RT.Functions.IsInstanceOf(oObject, (string)Symbols.___formdialogwindow) || XSharp.RT.Functions.IsInstanceOf(oObject, (string)Symbols.___windapp))
				{
					// keep walking up to the parent
				}
				else if (XSharp.RT.Functions.IsInstanceOf(oObject, (string)Symbols._appwindow) || XSharp.RT.Functions.IsInstanceOf(oObject, (string)Symbols._dialogwindow))
				{
					break;
				}
				hWindow = VOWin32APILibrary.Functions.GetParent(hWindow);
			}
			return hWND;
		}

		/// <summary>
		/// The bwinIsEnabled function.
		/// </summary>
		public static unsafe bool bwinIsEnabled(void* hWindow)
		{
			bool lIsEnabled = false;
			if (VOWin32APILibrary.Functions.IsWindowEnabled(hWindow))
			{
				lIsEnabled = true;
			}
			return lIsEnabled;
		}

		/// <summary>
		/// The bwinIsVisible function.
		/// </summary>
		public static unsafe bool bwinIsVisible(void* hWindow)
		{
			const int GWL_STYLE = -16;
			const int WS_VISIBLE = 0x10000000;
			bool lIsVisible = false;
			// Reads only this window's own WS_VISIBLE style bit, so a hidden parent does not
			// change the result.
			if ((VOWin32APILibrary.Functions.GetWindowLong(hWindow, GWL_STYLE) & WS_VISIBLE) != 0)
			{
				lIsVisible = true;
			}
			return lIsVisible;
		}

		/// <summary>
		/// The bwinSkipFocus function.
		/// </summary>
		public static unsafe bool bwinSkipFocus(__Symbol symDirection, void* hWindow)
		{
			const uint DM_GETDEFID = 0x0400u;
			const int DC_HASDEFID = 0x534B;
			const uint WM_GETDLGCODE = 0x0087u;
			const uint BM_SETSTYLE = 0x00F4u;
			const uint BS_PUSHBUTTON = 0u;
			const uint BS_DEFPUSHBUTTON = 1u;
			const uint DLGC_BUTTON = 0x2000u;
			const uint DLGC_DEFPUSHBUTTON = 0x0010u;
			const uint DLGC_UNDEFPUSHBUTTON = 0x0020u;
			bool lFocus = false;
			// Moves focus to the next tab stop of the parent dialog, or the previous one when
			// symDirection is #previous.
			void* hDialog = VOWin32APILibrary.Functions.GetParent(hWindow);
			void* hNextTab = VOWin32APILibrary.Functions.GetNextDlgTabItem(hDialog, hWindow, symDirection == Symbols._previous);
			if (hNextTab != null)
			{
				uint dwStyle = (uint)VOWin32APILibrary.Functions.SendMessage(hNextTab, WM_GETDLGCODE, 0u, 0);
				// A target that is an ordinary push button is given the default style. The button
				// DM_GETDEFID names as default is then reset to a plain push button, so the
				// default highlight follows focus.
				if ((dwStyle & DLGC_BUTTON) > 0u && (dwStyle & DLGC_UNDEFPUSHBUTTON) != 0u)
				{
					VOWin32APILibrary.Functions.SendMessage(hNextTab, BM_SETSTYLE, BS_DEFPUSHBUTTON, 1);
				}
				int iResult = VOWin32APILibrary.Functions.SendMessage(hDialog, DM_GETDEFID, 0u, 0);
				if (XSharp.Core.Functions.HiWord((uint)iResult) == DC_HASDEFID)
				{
					void* hCurrent = VOWin32APILibrary.Functions.GetDlgItem(hDialog, (int)XSharp.Core.Functions.LoWord((uint)iResult));
					if (hCurrent != null)
					{
						dwStyle = (uint)VOWin32APILibrary.Functions.SendMessage(hCurrent, WM_GETDLGCODE, 0u, 0);
						if ((dwStyle & DLGC_BUTTON) > 0u && (dwStyle & DLGC_DEFPUSHBUTTON) != 0u)
						{
							VOWin32APILibrary.Functions.SendMessage(hCurrent, BM_SETSTYLE, BS_PUSHBUTTON, 1);
						}
					}
				}
				VOWin32APILibrary.Functions.SetFocus(hNextTab);
			}
			// Returns true only when a next tab stop existed and focus actually left hWindow; if
			// the only tab stop is hWindow itself, the result is false.
			if (hNextTab != null && VOWin32APILibrary.Functions.GetFocus() != hWindow)
			{
				lFocus = true;
			}
			return lFocus;
		}

		/// <summary>
		/// The __bVSAutoInit function.
		/// </summary>
		public static void __bVSAutoInit()
		{
			// Visual styles are enabled only when the theme library was loaded successfully.
			if (bvsInitVisualStyles())
			{
				bvsEnableVisualStyles(true);
			}
		}

		/// <summary>
		/// The bvsGetInitState function.
		/// </summary>
		public static int bvsGetInitState()
		{
			return ThemeApi.__biVSInit;
		}

		/// <summary>
		/// The bvsVerifyVisualStylesState function.
		/// </summary>
		public static bool bvsVerifyVisualStylesState([XSharp.Internal.DefaultParameterValue(true, 0)] bool lAutoInit)
		{
			// Optionally initialises the theme API, then enables visual styles once if they were
			// never enabled; the result is the shared enabled flag, not whether this call changed
			// anything.
			if (bvsIsVisualStylesInit(lAutoInit))
			{
				if (ThemeApi.__biVSInit < 3)
				{
					bvsEnableVisualStyles(true);
				}
			}
			return ThemeApi.__blVSEnabled;
		}

		/// <summary>
		/// The bvsCloseThemeData function.
		/// </summary>
		public static unsafe int bvsCloseThemeData(void* hTheme)
		{
			int iResult;
			// A zero entry point means the theme library or this export is unavailable, and 1 is
			// returned instead of calling through; the same pattern is used by the wrappers below.
			if ((nint)ThemeApi.__bfpCloseThemeData == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<CloseThemeDataProc>((nint)ThemeApi.__bfpCloseThemeData).Invoke(hTheme);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsDrawThemeBackground function.
		/// </summary>
		public static unsafe int bvsDrawThemeBackground(void* hTheme, void* hDC, int iPartID, int iStateID, VO._winRECT* pRect, VO._winRECT* pClipRect)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpDrawThemeBackground == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<DrawThemeBackgroundProc>((nint)ThemeApi.__bfpDrawThemeBackground).Invoke(hTheme, hDC, iPartID, iStateID, pRect, pClipRect);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsDrawThemeEdge function.
		/// </summary>
		public static unsafe int bvsDrawThemeEdge(void* hTheme, void* hDC, int iPartID, int iStateID, VO._winRECT* pDestRect, uint iEdge, uint iFlags, VO._winRECT* pContentRect)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpDrawThemeEdge == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<DrawThemeEdgeProc>((nint)ThemeApi.__bfpDrawThemeEdge).Invoke(hTheme, hDC, iPartID, iStateID, pDestRect, iEdge, iFlags, pContentRect);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsDrawThemeParentBackground function.
		/// </summary>
		public static unsafe int bvsDrawThemeParentBackground(void* hWindow, void* hDC, VO._winRECT* pRect)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpDrawThemeParentBackground == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<DrawThemeParentBackgroundProc>((nint)ThemeApi.__bfpDrawThemeParentBackground).Invoke(hWindow, hDC, pRect);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsEnableThemeDialogTexture function.
		/// </summary>
		public static unsafe int bvsEnableThemeDialogTexture(void* hWindow, uint iStyle)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpEnableThemeDialogTexture == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<EnableDialogTextureProc>((nint)ThemeApi.__bfpEnableThemeDialogTexture).Invoke(hWindow, iStyle);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsEnableVisualStyles function.
		/// </summary>
		public static unsafe bool bvsEnableVisualStyles(bool lEnable)
		{
			// Raising the level to 3 first, whatever the outcome, stops bvsVerifyVisualStylesState
			// from calling this again.
			if (ThemeApi.__biVSInit < 3)
			{
				ThemeApi.__biVSInit = 3;
			}
			bool lResult = false;
			// When the application is not themed, or IsAppThemed was never resolved, styles are
			// recorded as disabled and false is returned.
			if (!bvsIsAppThemed())
			{
				ThemeApi.__blVSEnabled = false;
			}
			else if ((nint)ThemeApi.__bfpSetThemeAppProperties != IntPtr.Zero)
			{
				uint dwFlags = 7u;
				if (lEnable)
				{
					ThemeApi.__blVSEnabled = true;
				}
				else
				{
					// Disabling passes the complement of 7, which clears the low three bits and
					// sets all the others.
					dwFlags = ~dwFlags;
					ThemeApi.__blVSEnabled = false;
				}
				DelegateFromPointer<ThemeAppPropertiesProc>((nint)ThemeApi.__bfpSetThemeAppProperties).Invoke(dwFlags);
				// True means only that SetThemeAppProperties was called. If that export is missing
				// while the app is themed, __blVSEnabled is left unchanged.
				lResult = true;
			}
			return lResult;
		}

		/// <summary>
		/// The bvsGetWindowTheme function.
		/// </summary>
		public static unsafe void* bvsGetWindowTheme(void* hWindow)
		{
			void* hTheme = null;
			if ((nint)ThemeApi.__bfpGetWindowTheme != IntPtr.Zero)
			{
				hTheme = DelegateFromPointer<GetWindowThemeProc>((nint)ThemeApi.__bfpGetWindowTheme).Invoke(hWindow);
			}
			return hTheme;
		}

		/// <summary>
		/// The bvsInitVisualStyles function.
		/// </summary>
		public static unsafe bool bvsInitVisualStyles()
		{
			List<nint> aPsz = new List<nint>();
			try
			{
				// The level becomes 1 before any check, so a failed attempt is not retried on
				// later calls.
				if (ThemeApi.__biVSInit == 0)
				{
					ThemeApi.__biVSInit = 1;
					VO._winDLLVERSIONINFO oVersion;
					// Theme functions are looked up only when COMCTL32 reports major version 6 or
					// later.
					if (bGetDLLVersionInfo("COMCTL32", &oVersion) && oVersion.dwMajorVersion >= 6u)
					{
						// The module handle is not stored anywhere, so the library stays loaded
						// and the resolved pointers remain callable.
						void* hModule = VOWin32APILibrary.Functions.LoadLibrary(new __Psz(XSharp.Internal.CompilerServices.String2Psz("uxtheme.dll", aPsz)));
						if (hModule != null)
						{
							// A missing export leaves its pointer zero, and its wrapper falls
							// back; the level still becomes 2 once the module has loaded.
							ThemeApi.__bfpEnableThemeDialogTexture = GetThemeProc(hModule, "EnableThemeDialogTexture", aPsz);
							ThemeApi.__bfpCloseThemeData = GetThemeProc(hModule, "CloseThemeData", aPsz);
							ThemeApi.__bfpDrawThemeBackground = GetThemeProc(hModule, "DrawThemeBackground", aPsz);
							ThemeApi.__bfpDrawThemeBackgroundEx = GetThemeProc(hModule, "DrawThemeBackgroundEx", aPsz);
							ThemeApi.__bfpDrawThemeParentBackground = GetThemeProc(hModule, "DrawThemeParentBackground", aPsz);
							ThemeApi.__bfpDrawThemeEdge = GetThemeProc(hModule, "DrawThemeEdge", aPsz);
							ThemeApi.__bfpOpenThemeData = GetThemeProc(hModule, "OpenThemeData", aPsz);
							ThemeApi.__bfpGetThemeBackgroundContentRect = GetThemeProc(hModule, "GetThemeBackgroundContentRect", aPsz);
							ThemeApi.__bfpGetThemeBackgroundExtent = GetThemeProc(hModule, "GetThemeBackgroundExtent", aPsz);
							ThemeApi.__bfpGetThemeColor = GetThemeProc(hModule, "GetThemeColor", aPsz);
							ThemeApi.__bfpGetThemeMargins = GetThemeProc(hModule, "GetThemeMargins", aPsz);
							ThemeApi.__bfpGetThemeMetric = GetThemeProc(hModule, "GetThemeMetric", aPsz);
							ThemeApi.__bfpGetThemeRect = GetThemeProc(hModule, "GetThemeRect", aPsz);
							ThemeApi.__bfpGetThemeSysColor = GetThemeProc(hModule, "GetThemeSysColor", aPsz);
							ThemeApi.__bfpGetThemeSysColorBrush = GetThemeProc(hModule, "GetThemeSysColorBrush", aPsz);
							ThemeApi.__bfpGetWindowTheme = GetThemeProc(hModule, "GetWindowTheme", aPsz);
							ThemeApi.__bfpIsAppThemed = GetThemeProc(hModule, "IsAppThemed", aPsz);
							ThemeApi.__bfpSetThemeAppProperties = GetThemeProc(hModule, "SetThemeAppProperties", aPsz);
							ThemeApi.__bfpSetWindowTheme = GetThemeProc(hModule, "SetWindowTheme", aPsz);
							ThemeApi.__biVSInit = 2;
						}
					}
				}
				return ThemeApi.__biVSInit >= 2;
			}
			finally
			{
				XSharp.Internal.CompilerServices.String2PszRelease(aPsz);
			}

			// The local helper adds each export name to the caller's aPsz list, so the finally
			// block releases every name.
			static void* GetThemeProc(void* hModule, string cName, List<nint> aPszList)
			{
				return VOWin32APILibrary.Functions.GetProcAddress(hModule, new __Psz(XSharp.Internal.CompilerServices.String2Psz(cName, aPszList)));
			}
		}

		/// <summary>
		/// The bvsIsVisualStylesEnabled function.
		/// </summary>
		public static bool bvsIsVisualStylesEnabled()
		{
			return ThemeApi.__blVSEnabled;
		}

		/// <summary>
		/// The bvsIsVisualStylesInit function.
		/// </summary>
		public static bool bvsIsVisualStylesInit([XSharp.Internal.DefaultParameterValue(true, 0)] bool lAutoInit)
		{
			// Initialises only when no attempt has been made yet and lAutoInit allows it; the
			// result is true only at level 2 or higher.
			if (ThemeApi.__biVSInit == 0 & lAutoInit)
			{
				bvsInitVisualStyles();
			}
			return ThemeApi.__biVSInit >= 2;
		}

		/// <summary>
		/// The bvsOpenThemeData function.
		/// </summary>
		public static unsafe void* bvsOpenThemeData(void* hWindow, string cClassList)
		{
			void* hTheme = null;
			if ((nint)ThemeApi.__bfpOpenThemeData != IntPtr.Zero)
			{
				// The class list is copied into a Unicode buffer for the native call and freed
				// right after; allocation failure returns a null theme like a missing export.
				void* pClassList = bAllocUnicodeString(cClassList);
				if (pClassList != null)
				{
					hTheme = DelegateFromPointer<OpenThemeDataProc>((nint)ThemeApi.__bfpOpenThemeData).Invoke(hWindow, pClassList);
					XSharp.RT.Functions.MemFree((nint)pClassList);
				}
			}
			return hTheme;
		}

		/// <summary>
		/// The bvsSetThemeAppProperties function.
		/// </summary>
		public static unsafe int bvsSetThemeAppProperties(uint iStyle)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpSetThemeAppProperties == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				// Reports 0 after the call whatever the native function did, and unlike
				// bvsEnableVisualStyles it does not change __blVSEnabled.
				DelegateFromPointer<SetThemeAppPropertiesProc>((nint)ThemeApi.__bfpSetThemeAppProperties).Invoke(iStyle);
				iResult = 0;
			}
			return iResult;
		}

		/// <summary>
		/// The bvsSetWindowTheme function.
		/// </summary>
		public static unsafe int bvsSetWindowTheme(void* hWindow, string cAppName, string cIDList)
		{
			int iResult;
			void* pAppName = null, pIDList = null;
			if ((nint)ThemeApi.__bfpSetWindowTheme == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				// An empty string is passed as a null pointer rather than as an empty Unicode
				// string.
				if (cAppName != "")
				{
					pAppName = bAllocUnicodeString(cAppName);
				}
				if (cIDList != "")
				{
					pIDList = bAllocUnicodeString(cIDList);
				}
				iResult = DelegateFromPointer<PointerTripleProc>((nint)ThemeApi.__bfpSetWindowTheme).Invoke(hWindow, pAppName, pIDList);
				// Both buffers allocated for the call are freed after it, whatever result it
				// returned.
				if (pIDList != null)
				{
					XSharp.RT.Functions.MemFree((nint)pIDList);
				}
				if (pAppName != null)
				{
					XSharp.RT.Functions.MemFree((nint)pAppName);
				}
			}
			return iResult;
		}

		/// <summary>
		/// The bvsDrawThemeBackgroundEx function.
		/// </summary>
		public static unsafe int bvsDrawThemeBackgroundEx(void* hTheme, void* hDC, int iPartID, int iStateID, VO._winRECT* pRect, solreTor.bBrowser._winDTBGOPTS* pOptions)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpDrawThemeBackgroundEx == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<DrawThemeBackgroundExProc>((nint)ThemeApi.__bfpDrawThemeBackgroundEx).Invoke(hTheme, hDC, iPartID, iStateID, pRect, pOptions);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsGetThemeBackgroundContentRect function.
		/// </summary>
		public static unsafe int bvsGetThemeBackgroundContentRect(void* hTheme, void* hDC, int iPartID, int iStateID, VO._winRECT* pBoundingRect, VO._winRECT* pContentRect)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpGetThemeBackgroundContentRect == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<GetThemeBackgroundContentRectProc>((nint)ThemeApi.__bfpGetThemeBackgroundContentRect).Invoke(hTheme, hDC, iPartID, iStateID, pBoundingRect, pContentRect);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsGetThemeBackgroundExtent function.
		/// </summary>
		public static unsafe int bvsGetThemeBackgroundExtent(void* hTheme, void* hDC, int iPartID, int iStateID, VO._winRECT* pContentRect, VO._winRECT* pExtentRect)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpGetThemeBackgroundExtent == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<GetThemeBackgroundExtentProc>((nint)ThemeApi.__bfpGetThemeBackgroundExtent).Invoke(hTheme, hDC, iPartID, iStateID, pContentRect, pExtentRect);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsGetThemeMargins function.
		/// </summary>
		public static unsafe int bvsGetThemeMargins(void* hTheme, void* hDC, int iPartID, int iStateID, int iPropID, VO._winRECT* pRect, solreTor.bBrowser._winMargins* pMargins)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpGetThemeMargins == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<GetThemeMarginsProc>((nint)ThemeApi.__bfpGetThemeMargins).Invoke(hTheme, hDC, iPartID, iStateID, iPropID, pRect, pMargins);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsGetThemeSysColor function.
		/// </summary>
		public static unsafe uint bvsGetThemeSysColor(void* hTheme, int iColorID)
		{
			uint dwColor;
			if ((nint)ThemeApi.__bfpGetThemeSysColor == IntPtr.Zero)
			{
				// Without the theme export, the plain system colour for the same index is returned
				// instead of an error code.
				dwColor = VOWin32APILibrary.Functions.GetSysColor(iColorID);
			}
			else
			{
				dwColor = DelegateFromPointer<GetThemeSysColorProc>((nint)ThemeApi.__bfpGetThemeSysColor).Invoke(hTheme, iColorID);
			}
			return dwColor;
		}

		/// <summary>
		/// The bvsGetThemeSysColorBrush function.
		/// </summary>
		public static unsafe void* bvsGetThemeSysColorBrush(void* hTheme, int iColorID)
		{
			void* hBrush;
			if ((nint)ThemeApi.__bfpGetThemeSysColorBrush == IntPtr.Zero)
			{
				// Likewise falls back to the system colour brush when the theme export is missing.
				hBrush = VOWin32APILibrary.Functions.GetSysColorBrush(iColorID);
			}
			else
			{
				hBrush = DelegateFromPointer<GetThemeSysColorBrushProc>((nint)ThemeApi.__bfpGetThemeSysColorBrush).Invoke(hTheme, iColorID);
			}
			return hBrush;
		}

		/// <summary>
		/// The bvsGetThemeRect function.
		/// </summary>
		public static unsafe int bvsGetThemeRect(void* hTheme, int iPartID, int iStateID, int iPropID, VO._winRECT* pRect)
		{
			int iResult;
			if ((nint)ThemeApi.__bfpGetThemeRect == IntPtr.Zero)
			{
				iResult = 1;
			}
			else
			{
				iResult = DelegateFromPointer<GetThemeRectProc>((nint)ThemeApi.__bfpGetThemeRect).Invoke(hTheme, iPartID, iStateID, iPropID, pRect);
			}
			return iResult;
		}

		/// <summary>
		/// The bvsIsAppThemed function.
		/// </summary>
		public static unsafe bool bvsIsAppThemed()
		{
			bool lThemed = false;
			if ((nint)ThemeApi.__bfpIsAppThemed != IntPtr.Zero)
			{
				// Returns false when IsAppThemed was never resolved, which makes
				// bvsEnableVisualStyles record styles as disabled.
				lThemed = DelegateFromPointer<BoolGetter>((nint)ThemeApi.__bfpIsAppThemed).Invoke();
			}
			return lThemed;
		}

		public static readonly int BBS_NONE = 5;
		public static readonly uint BGCGFPO_POINTTOUCHEDGE = 30u;
		public static readonly uint BGFFCO_FORMATSETTINGS_ALL = 134217724u;
		/// <summary>
		/// Adds 1 to the format-settings value, giving 134217725.
		/// </summary>
		public static readonly uint BGFFCO_AUTO = 1u + BGFFCO_FORMATSETTINGS_ALL;
		public static readonly uint BCGISO_AUTO = 524292u;

		/// <summary>
		/// Delegate types that describe native function signatures; DelegateFromPointer turns a raw
		/// entry point into a callable of such a type, as the theme wrappers above do.
		/// </summary>
		internal unsafe delegate bool AlphaBlendDelegate(void* hdcDest, int xDest, int yDest, int widthDest, int heightDest, void* hdcSource, int xSource, int ySource, int widthSource, int heightSource, solreTor.bBrowser._winBlendFunction blendFunction);

		internal unsafe delegate void AcquireMemStreamProc(void* stream, uint* size);

		internal unsafe delegate void CompositeProc(void* image, bool useFileBackground, VO._WINRGBQUAD* backgroundColor, void* background);

		internal unsafe delegate void ContrastProc(void* image, double percentage, byte flags);

		internal unsafe delegate void* CreateBitmapProc(int width, int height, ushort bitsPerPixel, bool useGdi);

		internal unsafe delegate void* CreateCopyProc(void* image, int flags);

		internal unsafe delegate void* CreateFromFileProc(__Psz fileName);

		internal unsafe delegate void* CreateFromFileExProc(__Psz fileName, int flags);

		internal unsafe delegate void* CreateFromHBitmapProc(void* hBitmap);

		internal unsafe delegate void* CreateFromHDibProc(void* hDib);

		internal unsafe delegate void* CreateFromPtrProc(byte* data, int size);

		internal delegate void CreateMemStreamProc();

		internal unsafe delegate void CropProc(void* image, int left, int top, int right, int bottom);

		internal unsafe delegate void DeleteProc(void* image);

		internal delegate void DeleteMemStreamProc();

		internal unsafe delegate bool FromClipboardProc(void* image, uint format);
	}
}
