using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using XSharp;
using XSharp.Internal;
using VO;
using __WIN32 = VOWin32APILibrary.Functions;
using __WINGUI = VOGUIClasses.Functions;

public partial class SETopShellWindow : ShellWindow
{
	public override __Usual Menu
	{
		set { base.Menu = MELVENOR.Functions._SEWindowInitMenu((VO.Menu)__Usual.ToObject(value)); }
	}

	public virtual __Usual Placement
	{
		get { return MELVENOR.Functions.SEGetPlacement(this); }

		set { MELVENOR.Functions.SEShowPlacement(this, (string)value); }
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual MenuInit(params __Usual[] a)
	{
		__Usual oEvent = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;
		MELVENOR.Functions._SEWindowMenuInit((MenuInitEvent)__Usual.ToObject(oEvent));
		return base.MenuInit(oEvent);
	}

	[ClipperCallingConvention(new string[] { "oMenuCommandEvent" })]
	public virtual __Usual PreMenuCommand(params __Usual[] a)
	{
		__Usual oMenuCommandEvent = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;
		return MELVENOR.Functions._SEWindowPreMenuCommand(this, (MenuCommandEvent)__Usual.ToObject(oMenuCommandEvent));
	}
}

internal static class MessageSymbols
{
	internal static readonly __Symbol SeVoGen = new __Symbol("__SEVOGEN__");
	internal static readonly __Symbol HotImageList = new __Symbol("HOTIMAGELIST");
	internal static readonly __Symbol DisabledImageList = new __Symbol("DISABLEDIMAGELIST");
	internal static readonly __Symbol SetImageList = new __Symbol("SETIMAGELIST");
	internal static readonly __Symbol Handle = new __Symbol("HANDLE");
	internal static readonly __Symbol ImageList = new __Symbol("IMAGELIST");
	internal static readonly __Symbol MainToolBar = new __Symbol("MAINTOOLBAR");
	internal static readonly __Symbol InnerMenuBar = new __Symbol("__MENUBAR");
	internal static readonly __Symbol MenuBar = new __Symbol("MENUBAR");
	internal static readonly __Symbol AppendItem = new __Symbol("APPENDITEM");
	internal static readonly __Symbol InsertItem = new __Symbol("INSERTITEM");
	internal static readonly __Symbol PreCreate = new __Symbol("PRECREATE");
	internal static readonly __Symbol PostCreate = new __Symbol("POSTCREATE");
	internal static readonly __Symbol GetTipText = new __Symbol("GETTIPTEXT");
	internal static readonly __Symbol SetToolBarState = new __Symbol("SETTOOLBARSTATE");
	internal static readonly __Symbol ButtonId = new __Symbol("BUTTONID");
	internal static readonly __Symbol Init = new __Symbol("INIT");
	internal static readonly __Symbol SeToolBarImageList = new __Symbol("SETOOLBARIMAGELIST");
	internal static readonly __Symbol InitMenu = new __Symbol("INITMENU");
	internal static readonly __Symbol _settoolbarstate = SetToolBarState, _buttonid = ButtonId;
	internal static readonly __Symbol _imagelist = ImageList, _hotimagelist = HotImageList, _disabledimagelist = DisabledImageList;
}

namespace MELVENOR
{
	public static class Functions
	{
		internal static unsafe void* IsAppThemedPointer;

		#region defines
		public const int WM_MENUBARPOPUP = 0x6400;
		public const uint TBN_INITCUSTOMIZE = unchecked((0U - 700U) - 23U);
		public const int TBNRF_HIDEHELP = 1;
		public const int RBHT_NOWHERE = 1;
		public const int RBHT_CLIENT = 3;
		public const string VSI_Comment = "X# 2.0\\0";
		public const string VSI_VersionNo = "1,7,0,0";
		public const string VSI_Version = "1.7.0.0";
		public const int MenuBar_Add = 1;
		public const int MenuBar_ID = 0;
		public const int MenuBar_Del = 2;
		public const int Button_BitmapID = 1;
		public const int Button_CommandID = 2;
		public const int Button_Text = 3;
		public const int Button_TipText = 4;
		public const int Button_Style = 5;
		public const int Button_TextID = 6;
		#endregion

		internal static T GetFunctionDelegate<T>(IntPtr p)
		{
			return (T)(object)Marshal.GetDelegateForFunctionPointer(p, typeof(T));
		}

		public static unsafe string SEGetPlacement(Window oWindow)
		{
			_winWINDOWPLACEMENT w_placement = default(_winWINDOWPLACEMENT);
			w_placement.length = (uint)sizeof(_winWINDOWPLACEMENT);
			if (__WIN32.GetWindowPlacement(oWindow.Handle(), &w_placement))
			{
				return XSharp.RT.Functions.NTrim(w_placement.Flags) + "," + XSharp.RT.Functions.NTrim(w_placement.showCmd) + ","
					+ XSharp.RT.Functions.NTrim(w_placement.ptMinPosition.x) + "," + XSharp.RT.Functions.NTrim(w_placement.ptMinPosition.y) + ","
					+ XSharp.RT.Functions.NTrim(w_placement.ptMaxPosition.x) + "," + XSharp.RT.Functions.NTrim(w_placement.ptMaxPosition.y) + ","
					+ XSharp.RT.Functions.NTrim(w_placement.rcNormalPosition.left) + "," + XSharp.RT.Functions.NTrim(w_placement.rcNormalPosition.top) + ","
					+ XSharp.RT.Functions.NTrim(w_placement.rcNormalPosition.right) + "," + XSharp.RT.Functions.NTrim(w_placement.rcNormalPosition.bottom);
			}
			else
			{
				return "";
			}
		}

		public static unsafe void SEShowPlacement(Window oWindow, string cPlacement)
		{
			_winWINDOWPLACEMENT w_placement = default(_winWINDOWPLACEMENT);
			__Array aPlacement = null;
			uint nStart, nEnd;

			if (XSharp.RT.Functions.IsString(cPlacement) && XSharp.RT.Functions.Len(cPlacement) != 0)
			{
				aPlacement = new __Array(new __Usual[0]);
				nStart = 1;

				while (true)
				{
					nEnd = XSharp.Core.Functions.At3(",", cPlacement, nStart - 1);
					XSharp.RT.Functions.AAdd(aPlacement, XSharp.RT.Functions.Val(nEnd > 0 ? XSharp.Core.Functions.SubStr3(cPlacement, nStart, nEnd - nStart) : XSharp.Core.Functions.SubStr2(cPlacement, nStart)));
					if (nEnd == 0)
					{
						break;
					}
					nStart = nEnd + 1;
				}
			}

			if (XSharp.RT.Functions.ALen(aPlacement) == 10)
			{
				w_placement.length = (uint)sizeof(_winWINDOWPLACEMENT);
				w_placement.Flags = (uint)aPlacement[0];
				uint showCmd = (uint)aPlacement[1];
				w_placement.showCmd = showCmd;
				w_placement.ptMinPosition.x = (int)aPlacement[2];
				w_placement.ptMinPosition.y = (int)aPlacement[3];
				w_placement.ptMaxPosition.x = (int)aPlacement[4];
				w_placement.ptMaxPosition.y = (int)aPlacement[5];
				w_placement.rcNormalPosition.left = (int)aPlacement[6];
				w_placement.rcNormalPosition.top = (int)aPlacement[7];
				w_placement.rcNormalPosition.right = (int)aPlacement[8];
				w_placement.rcNormalPosition.bottom = (int)aPlacement[9];

				__WIN32.SetWindowPlacement(oWindow.Handle(), &w_placement);

				uint showMode;
				switch (showCmd)
				{
					case __WIN32.SW_MAXIMIZE:
						showMode = __WINGUI.SHOWZOOMED;
						break;
					case __WIN32.SW_MINIMIZE:
					case __WIN32.SW_SHOWMINNOACTIVE:
					case __WIN32.SW_SHOWMINIMIZED:
						showMode = __WINGUI.SHOWICONIZED;
						break;
					case __WIN32.SW_SHOWNOACTIVATE:
						showMode = __WINGUI.SHOWINACTIVE;
						break;
					default:
						showMode = __WINGUI.SHOWNORMAL;
						break;
				}
				oWindow.Show((__Usual)showMode);
			}
			else
			{
				oWindow.Show((__Usual)__WINGUI.SHOWCENTERED);
			}
		}

		public static unsafe bool SEIsAppThemed()
		{
			List<IntPtr> aRefs = new List<IntPtr>();

			try
			{
				if (__WINGUI.IsThemeSupported())
				{
					if (IsAppThemedPointer == null)
					{
						void* pLib = __WIN32.LoadLibrary(new __Psz(CompilerServices.String2Psz("uxtheme.dll", aRefs)));
						if (pLib != null)
						{
							IsAppThemedPointer = __WIN32.GetProcAddress(pLib, new __Psz(CompilerServices.String2Psz("IsAppThemed", aRefs)));
						}
					}
					if (IsAppThemedPointer != null)
					{
						return GetFunctionDelegate<IsAppThemedProc>((IntPtr)IsAppThemedPointer)();
					}
				}

				return false;
			}
			finally
			{
				CompilerServices.String2PszRelease(aRefs);
			}
		}

		public static unsafe void FadeHor(void* hDC, _winRECT* sRect, uint dwStartColor, uint dwEndColor)
		{
			int iRed;
			int iGreen;
			int iBlue;
			int iStartRed = __WIN32.GetRValue(dwStartColor);
			int iStartGreen = __WIN32.GetGValue(dwStartColor);
			int iStartBlue = __WIN32.GetBValue(dwStartColor);
			int iDiffRed = __WIN32.GetRValue(dwEndColor) - iStartRed;
			int iDiffGreen = __WIN32.GetGValue(dwEndColor) - iStartGreen;
			int iDiffBlue = __WIN32.GetBValue(dwEndColor) - iStartBlue;
			int r = sRect->right - sRect->left;
			void* hOld = __WIN32.GetCurrentObject(hDC, __WIN32.OBJ_PEN);
			void* hX;
			void* hLast = null;

			for (int i = 0; i < r; i++)
			{
				iRed = iStartRed + __WIN32.MulDiv(iDiffRed, i, r);
				iGreen = iStartGreen + __WIN32.MulDiv(iDiffGreen, i, r);
				iBlue = iStartBlue + __WIN32.MulDiv(iDiffBlue, i, r);

				hX = __WIN32.CreatePen(__WIN32.PS_SOLID, 1, XSharp.Core.Functions.RGB((byte)iRed, (byte)iGreen, (byte)iBlue));

				if (hX != null)
				{
					__WIN32.SelectObject(hDC, hX);

					if (hLast != null)
					{
						__WIN32.DeleteObject(hLast);
					}

					hLast = hX;

					__WIN32.MoveToEx(hDC, sRect->left + i, sRect->top, (_winPOINT*)null);
					__WIN32.LineTo(hDC, sRect->left + i, sRect->bottom);
				}
			}

			__WIN32.SelectObject(hDC, hOld);
			if (hLast != null)
			{
				__WIN32.DeleteObject(hLast);
			}
		}

		public static SEViewScheme SESetDefaultScheme(SEViewScheme oViewScheme)
		{
			SEViewScheme oScheme = SchemeStore.oglDefaultScheme;

			SchemeStore.oglDefaultScheme = oViewScheme;

			return oScheme;
		}

		public static SEViewScheme SEGetDefaultScheme()
		{
			if (SchemeStore.oglDefaultScheme == null)
			{
				SchemeStore.oglDefaultScheme = new SEViewScheme();
			}
			return SchemeStore.oglDefaultScheme;
		}

		public static unsafe uint SEGetMaxColorBits()
		{
			void* hDC = __WIN32.GetDC(null);
			uint dwBits = (uint)__WIN32.GetDeviceCaps(hDC, __WIN32.BITSPIXEL);
			__WIN32.ReleaseDC(null, hDC);

			if (dwBits == 32)
			{
				if (new WinDLLVersion("COMCTL32").MajorVersion < 6)
				{
					dwBits = 24;
				}
			}

			return dwBits;
		}

		public static bool _SEWindowPreMenuCommand(Window oWindow, MenuCommandEvent oMenuCommandEvent)
		{
			if (__Usual.ToObject(oMenuCommandEvent.HyperLabel) == null)
			{
				object oOwner = oWindow;

				while (oOwner is Window)
				{
					Window oCurrent = (Window)oOwner;

					SEToolBar oToolBar = __Usual.ToObject(oCurrent.ToolBar) as SEToolBar;
					if (oToolBar != null)
					{
						if ((bool)oToolBar.__CommandEvent(oMenuCommandEvent.ItemID, oWindow))
						{
							return true;
						}
					}

					oOwner = __Usual.ToObject(oCurrent.Owner);
				}
			}

			return false;
		}

		public static SEToolBar _SEWindow__MenuBar(__Usual oToolBar)
		{
			SEToolBar oResult = __Usual.ToObject(oToolBar) as SEToolBar;

			if (oResult != null && oResult.__HasMenuBar)
			{
				return oResult;
			}

			return null;
		}

		public static VO.Menu _SEWindowInitMenu(VO.Menu oMenu)
		{
			if (oMenu != null)
			{
				if (XSharp.RT.Functions.IsMethod(oMenu, (string)MessageSymbols.InitMenu))
				{
					XSharp.RT.Functions.Send(oMenu, MessageSymbols.InitMenu);
				}
			}

			return oMenu;
		}

		public static void _SEWindowMenuInit(MenuInitEvent oMenuInitEvent)
		{
			object oMenu = oMenuInitEvent.Menu;

			if (oMenu != null)
			{
				if (XSharp.RT.Functions.IsMethod(oMenu, (string)MessageSymbols.InitMenu))
				{
					XSharp.RT.Functions.Send(oMenu, MessageSymbols.InitMenu, oMenuInitEvent);
				}
			}
		}

		public static bool _SEWindowMenuBarDispatch(SEToolBar oMenuBar, Event oEvent)
		{
			if (oMenuBar != null)
			{
				switch (oEvent.uMsg)
				{
					case __WIN32.WM_INITMENUPOPUP:
					case __WIN32.WM_MENUSELECT:
					case __WIN32.WM_SYSKEYDOWN:
					case WM_MENUBARPOPUP:
						if (oMenuBar.__OnWindowEvent(oEvent))
						{
							return true;
						}
						break;
				}
			}

			return false;
		}

		internal delegate bool IsAppThemedProc();
	}

	internal static partial class MenuBarStore
	{
		internal static MenuBar sMenuBar;
	}

	internal static class SchemeStore
	{
		internal static SEViewScheme oglDefaultScheme;
	}
}

/// <exclude />
[VoStruct(36, 4)]
public struct MenuBar
{
	public unsafe void* hHook;
	public unsafe void* hToolbar;
	public int iButtonID;
	public unsafe void* hMenu;
	public uint dwMenuExit;
	public __WinBool lLeftAvail;
	public __WinBool lRightAvail;
	public int iBtnIndex;
	public unsafe void* hHotMenuBar;
}

/// <exclude />
[VoStruct(12, 4)]
public struct _SEMENUPOSITION
{
	public unsafe void* hMenu;
	public uint dwPosition;
	public unsafe void* hSubMenu;
}

/// <exclude/>
public delegate int __WCMenuBarMessageHookDelegate(int nCode, uint wParam, int lParam);

#region structs
/// <summary>
/// A structure that contains information about the display of a chevron on a rebar band.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
[VoStruct(44, 4)]
public struct _winNMREBARCHEVRON
{
	/// <summary>
	/// Standard notification message header.
	/// </summary>
	public _winNMHDR hdr;
	/// <summary>
	/// Zero-based index of the band in the rebar control.
	/// </summary>
	public uint uBand;
	/// <summary>
	/// Zero-based identifier for the band in the rebar control.
	/// </summary>
	public uint wID;
	/// <summary>
	/// lParam value of the band's data structure.
	/// </summary>
	public int lParam;
	/// <summary>
	/// The client coordinates of the chevron.
	/// </summary>
	public _winRECT rc;
	/// <summary>
	/// Application-defined data for this notification.
	/// </summary>
	public int lParamNM;
}

/// <summary>
/// A structure used to get information about the size of a rebar band's child window. 
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
[VoStruct(52, 4)]
public struct _winNMREBARCHILDSIZE
{
	/// <summary>
	/// Standard notification message header. 
	/// </summary>
	public _winNMHDR hdr;
	/// <summary>
	/// Zero-based index of the band in the rebar control. 
	/// </summary>
	public uint uBand;
	/// <summary>
	/// Zero-based identifier for the band in the rebar control.
	/// </summary>
	public uint wID;
	/// <summary>
	/// If the MinChildSize member is 0, this member contains the window's minimum size, in logical units. If the MaxChildSize member is 0, this member contains the actual size of the child window, in logical units.
	/// </summary>
	public _winRECT rcChild;
	/// <summary>
	/// Size and position of the band's window. 
	/// </summary>
	public _winRECT rcBand;
}

/// <summary>
/// A structure used to retrieve and configure the display of the custom draw entCexts for a system control. 
/// </summary>
[VoStruct(108, 4)]
public struct _winNMTBCUSTOMDRAW
{
	/// <summary>
	/// An NMCUSTOMDRAW structure containing information about the drawing operation.
	/// </summary>
	public _winNMCUSTOMDRAW nmcd;

	/// <summary>
	/// Handle to a brush to draw dithered lines next to the highlighted edge of a button.
	/// </summary>
	public unsafe void* hbrMonoDither;
	/// <summary>
	/// Handle to a brush to draw lines on the inner edge of a separator.
	/// </summary>
	public unsafe void* hbrLines;
	/// <summary>
	/// Handle to a pen to draw lines on the inner edge of a separator.
	/// </summary>
	public unsafe void* hpenLines;
	/// <summary>
	/// Application-defined text color. 
	/// </summary>
	public uint clrText;
	/// <summary>
	/// Application-defined background color.
	/// </summary>
	public uint clrMark;
	/// <summary>
	/// Application-defined text color for highlighted text. This value is ignored unless the TBCDRF_USECDHIGHLIGHT flag is set.
	/// </summary>
	public uint clrTextHighlight;
	/// <summary>
	/// Application-defined background color for highlighted objects. This value is ignored unless the TBCDRF_USECDHIGHLIGHT flag is set.
	/// </summary>
	public uint clrBtnFace;
	/// <summary>
	/// Application-defined highlight color. This value is ignored unless the TBCDRF_USECDHIGHLIGHT flag is set.
	/// </summary>
	public uint clrBtnHighlight;
	/// <summary>
	/// Application-defined color for hot tracking. This value is ignored unless the TBCDRF_USECDHIGHLIGHT flag is set.
	/// </summary>
	public uint clrHighlightHotTrack;
	/// <summary>
	/// Contains the text rectangle when the dwDrawStage member contains CDDS_ITEMPREPAINT. When this notification is received, // you can change this rectangle to adjust the text placement on a toolbar button.
	/// </summary>
	public _winRECT rcText;

	/// <summary>
	/// String mixing mode used to draw unhighlighted text. Typically set to TRANSPARENT.
	/// </summary>
	public int nStringBkMode;
	/// <summary>
	/// String mixing mode used to draw highlighted text. Typically set to TRANSPARENT.
	/// </summary>
	public int nHLStringBkMode;
}

/// <summary>
/// A structure that contains information when a toolbar's hot item is changed. 
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
[VoStruct(24, 4)]
public struct _winNMTBHOTITEM
{
	/// <summary>
	/// An NMHDR structure that contains additional information about this notification.
	/// </summary>
	public _winNMHDR hdr;
	/// <summary>
	/// The command identifier of the old hot item or -1 if there is no hot item before the change.
	/// </summary>
	public int idOld;
	/// <summary>
	/// The command identifier of the new hot item or -1 if there is no hot item after the change.
	/// </summary>
	public int idNew;
	/// <summary>
	/// Contains information about why the hot item is changed, such as from a keystroke or mouse stroke.
	/// </summary>
	public uint dwFlags;
}

/// <summary>
/// A structure that contacts information about a toolbar button.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
[VoStruct(60, 4)]
public struct _winNMTOOLBAR
{
	/// <summary>
	/// Standard notification message header.
	/// </summary>
	public _winNMHDR hdr;
	/// <summary>
	/// Ignored.
	/// </summary>
	public int iItem;
	/// <summary>
	/// A TBBUTTON structure that contains information about the button.
	/// </summary>
	public _winTBBUTTON tbButton;
	/// <summary>
	/// Ignored.
	/// </summary>
	public int cchText;
	/// <summary>
	/// If the pszText member of tbButton is NULL, the buffer pointed to by this member contains text for the button. This is useful when customizing a toolbar, as you cannot return a string in the pszText member. Rather, the control sends the notification with a pointer to the customized buffer.
	/// </summary>
	public __Psz pszText;
	/// <summary>
	/// Required. A RECT structure that represents the bounding rectangle of the button, in client coordinates.
	/// </summary>
	public _winRECT rcButton;
}

/// <summary>
/// A structure that contains information about a control rebar hit test. This structure is used with the RB_HITTEST message.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
[VoStruct(16, 4)]
public struct _winRBHITTESTINFO
{
	/// <summary>
	/// A POINT structure that contains the coordinates to hit test, in client coordinates of the rebar control.
	/// </summary>
	public _winPOINT pt;
	/// <summary>
	/// The result of the test. 
	/// </summary>
	public uint flags;
	/// <summary>
	/// If the hit is on a band, this member receives the 0-based index of the band. Otherwise, this member is set to -1. 
	/// </summary>
	public int iBand;
}

/// <summary>
/// A structure that contains extended information about a toolbar button.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
[VoStruct(32, 4)]
public struct _winTBBUTTONINFO
{
	/// <summary>
	/// Size, in bytes, of this structure.
	/// </summary>
	public uint cbSize;
	/// <summary>
	/// Variable that contains or receives the attributes of the button.
	/// </summary>
	public uint dwMask;
	/// <summary>
	/// Variable that contains or receives the command identifier associated with the button.
	/// </summary>
	public int idCommand;
	/// <summary>
	/// Variable that contains or receives the image index of the button.
	/// </summary>
	public int iImage;
	/// <summary>
	/// Variable that contains or receives the state of the button. 
	/// </summary>
	public byte fsState;
	/// <summary>
	/// Variable that contains or receives the button style. 
	/// </summary>
	public byte fsStyle;
	/// <summary>
	/// Variable that contains or receives the width of the button, in pixels.
	/// </summary>
	public ushort cx;
	/// <summary>
	/// Variable that contains or receives the application-defined value associated with the button.
	/// </summary>
	public int lParam;
	/// <summary>
	/// Pointer to a buffer that contains or receives the button text.
	/// </summary>
	public __Psz pszText;
	/// <summary>
	/// Variable that contains or receives the size of the text buffer that pszText points to, if pszText is set to LPSTR_TEXTCALLBACK. If pszText is not set to LPSTR_TEXTCALLBACK, this member is ignored.
	/// </summary>
	public int cchText;
}
#endregion
