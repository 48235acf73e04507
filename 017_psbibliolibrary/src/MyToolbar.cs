/*
 * MyToolbar extends a toolbar so that single buttons can be changed after they are created, by
 * sending Win32 toolbar messages that carry a TBBUTTONINFO structure. Each button method defaults
 * the toolbar symbol to MAINTOOLBAR and looks up its native handle; if no handle is found, the
 * method does nothing. EnableButtonDropDown keeps menu objects in _aDropDownMenus, and Destroy
 * later sends Destroy to each one. IsChecked reads a button's state back, and SetButtonText reads
 * the current style before writing it.
 */
using System;
using System.Collections.Generic;
using XSharp;
using MELVENOR;
using XSharp.Internal;
using static VOWin32APILibrary.Functions;

public class MyToolbar : SEToolbarXP
{
	/// <summary>
	/// These are the ANSI message forms (WM_USER+65 and WM_USER+66), which match the byte string
	/// that SetButtonText passes.
	/// </summary>
	private const uint TB_GETBUTTONINFO = 1089;
	private const uint TB_SETBUTTONINFO = 1090;
	/// <summary>
	/// The TBIF flags choose which TBBUTTONINFO fields the control reads or writes, and fields left
	/// out of dwMask are ignored.
	/// </summary>
	private const uint TBIF_TEXT = 0x02;
	private const uint TBIF_STATE = 0x04;
	private const uint TBIF_STYLE = 0x08;
	private const uint TBIF_LPARAM = 0x10;
	private const uint TBIF_SIZE = 0x40;
	private const byte TBSTYLE_CHECK = 0x02;
	private const byte TBSTYLE_GROUP = 0x04;
	private const byte TBSTYLE_DROPDOWN = 0x08;
	private const byte TBSTYLE_AUTOSIZE = 0x10;
	private const byte TBSTATE_CHECKED = 0x01;

	/// <summary>
	/// This 1-based array holds menus in the order they were registered. A drop-down button's
	/// lParam stores its position in the array.
	/// </summary>
	protected __Array _aDropDownMenus = new __Array();

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "lEnableBands" })]
	public MyToolbar(params __Usual[] a) : base(a)
	{
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual Destroy(params __Usual[] a)
	{
		// The base toolbar is destroyed first, and the menus are destroyed after it.
		base.Destroy();

		for (uint i = 1; i <= XSharp.RT.Functions.ALen(_aDropDownMenus); i++)
		{
			// NIL entries are skipped, for example when oMenu was omitted. Outside a
			// garbage-collection pass the slot is reset to NIL; during a collection the slot is
			// left as it is.
			if (__Usual.__InexactNotEquals(_aDropDownMenus[(int)i - 1], new __Usual((object)null)))
			{
				XSharp.RT.Functions.Send(_aDropDownMenus[(int)i - 1], "Destroy");
				if (!XSharp.RT.Functions.InCollect())
				{
					_aDropDownMenus[(int)i - 1] = new __Usual((object)null);
				}
			}
		}

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "symTB" })]
	public virtual unsafe __Usual EnableButtonCheck(params __Usual[] a)
	{
		__Usual nItemID = a != null && a.Length >= 1 ? a[0] : __Usual._NIL;
		__Usual symTB = a != null && a.Length >= 2 ? a[1] : __Usual._NIL;
		_winTBBUTTONINFO lpTBButton = default;
		uint dwMask = 0;
		void* hdlToolBar;

		XSharp.RT.Functions.Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		hdlToolBar = this.__FindToolBarHandle((__Symbol)symTB);

		if (hdlToolBar != null)
		{
			// Only TBIF_STYLE is requested, so fsStyle is replaced as a whole. Any other style
			// bits the button had are cleared.
			dwMask = TBIF_STYLE;
			lpTBButton.cbSize = (uint)sizeof(_winTBBUTTONINFO);
			lpTBButton.dwMask = dwMask;
			lpTBButton.fsStyle = TBSTYLE_CHECK;

			// dwMask does not include TBIF_BYINDEX, so nItemID is taken as the button's command
			// identifier, not its position.
			SendMessage(hdlToolBar, TB_SETBUTTONINFO, (uint)nItemID, (int)(&lpTBButton));
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "symTB" })]
	public virtual unsafe __Usual EnableButtonCheckGroup(params __Usual[] a)
	{
		__Usual nItemID = a != null && a.Length >= 1 ? a[0] : __Usual._NIL;
		__Usual symTB = a != null && a.Length >= 2 ? a[1] : __Usual._NIL;
		_winTBBUTTONINFO lpTBButton = default;
		uint dwMask = 0;
		void* hdlToolBar;

		XSharp.RT.Functions.Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		hdlToolBar = this.__FindToolBarHandle((__Symbol)symTB);

		if (hdlToolBar != null)
		{
			dwMask = TBIF_STYLE;
			lpTBButton.cbSize = (uint)sizeof(_winTBBUTTONINFO);
			lpTBButton.dwMask = dwMask;
			// Check plus group makes a checked button in a group behave like a radio button.
			lpTBButton.fsStyle = (byte)(TBSTYLE_CHECK | TBSTYLE_GROUP);

			SendMessage(hdlToolBar, TB_SETBUTTONINFO, (uint)nItemID, (int)(&lpTBButton));
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nItemId", "symTB", "oMenu", "nSize" })]
	public virtual unsafe __Usual EnableButtonDropDown(params __Usual[] a)
	{
		__Usual nItemId = a != null && a.Length >= 1 ? a[0] : __Usual._NIL;
		__Usual symTB = a != null && a.Length >= 2 ? a[1] : __Usual._NIL;
		__Usual oMenu = a != null && a.Length >= 3 ? a[2] : __Usual._NIL;
		__Usual nSize = a != null && a.Length >= 4 ? a[3] : __Usual._NIL;
		uint dwMask = 0;
		_winTBBUTTONINFO lpTBButton = default;
		void* hdlToolBar;

		XSharp.RT.Functions.Default(ref symTB, new __Symbol("MAINTOOLBAR"));

		hdlToolBar = this.__FindToolBarHandle((__Symbol)symTB);
		if (hdlToolBar != null)
		{
			// The menu is appended even if it is NIL, so the positions stay in step with the
			// calls. For example, the third registration stores lParam 3.
			XSharp.RT.Functions.AAdd(_aDropDownMenus, oMenu);
			// When nSize is numeric, TBIF_SIZE is added and cx sets the button width; otherwise
			// the width is left unchanged.
			if (XSharp.RT.Functions.IsNumeric(nSize))
			{
				dwMask = TBIF_STYLE | TBIF_LPARAM | TBIF_SIZE;
			}
			else
			{
				dwMask = TBIF_STYLE | TBIF_LPARAM;
			}

			lpTBButton.cbSize = (uint)sizeof(_winTBBUTTONINFO);
			lpTBButton.dwMask = dwMask;
			lpTBButton.fsStyle = TBSTYLE_DROPDOWN;
			lpTBButton.lParam = (int)XSharp.RT.Functions.ALen(_aDropDownMenus);
			if (XSharp.RT.Functions.IsNumeric(nSize))
			{
				lpTBButton.cx = (ushort)nSize;
			}

			SendMessage(hdlToolBar, TB_SETBUTTONINFO, (uint)nItemId, (int)(&lpTBButton));
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "symTB" })]
	public virtual unsafe __Usual IsChecked(params __Usual[] a)
	{
		__Usual nItemID = a != null && a.Length >= 1 ? a[0] : __Usual._NIL;
		__Usual symTB = a != null && a.Length >= 2 ? a[1] : __Usual._NIL;
		_winTBBUTTONINFO lpTBButton = default;
		void* hdlToolBar;
		bool lIsChecked = false;

		XSharp.RT.Functions.Default(ref symTB, new __Symbol("MAINTOOLBAR"));

		hdlToolBar = this.__FindToolBarHandle((__Symbol)symTB);
		if (hdlToolBar != null)
		{
			lpTBButton.cbSize = (uint)sizeof(_winTBBUTTONINFO);
			lpTBButton.dwMask = TBIF_STATE;

			// Only the state is requested. If the message fails, fsState keeps its zero default
			// and the method returns false.
			SendMessage(hdlToolBar, TB_GETBUTTONINFO, (uint)nItemID, (int)(&lpTBButton));
			if ((lpTBButton.fsState & TBSTATE_CHECKED) == TBSTATE_CHECKED)
			{
				lIsChecked = true;
			}
		}
		return lIsChecked;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "symTB", "cText" })]
	public virtual unsafe __Usual SetButtonText(params __Usual[] a)
	{
		__Usual nItemID = a != null && a.Length >= 1 ? a[0] : __Usual._NIL;
		__Usual symTB = a != null && a.Length >= 2 ? a[1] : __Usual._NIL;
		__Usual cText = a != null && a.Length >= 3 ? a[2] : __Usual._NIL;
		_winTBBUTTONINFO lpTBButton = default;
		void* hdlToolBar;
		List<IntPtr> aFree = new List<IntPtr>();

		try
		{
			XSharp.RT.Functions.Default(ref symTB, new __Symbol("MAINTOOLBAR"));

			hdlToolBar = this.__FindToolBarHandle((__Symbol)symTB);
			if (hdlToolBar != null)
			{
				lpTBButton.cbSize = (uint)sizeof(_winTBBUTTONINFO);
				lpTBButton.dwMask = TBIF_STYLE;

				// The style is read first so that the later set keeps the bits the button already
				// has.
				SendMessage(hdlToolBar, TB_GETBUTTONINFO, (uint)nItemID, (int)(&lpTBButton));
				byte dwSave = lpTBButton.fsStyle;

				lpTBButton.dwMask = TBIF_TEXT | TBIF_STYLE;
				// Dropdown and autosize are always added. For example, a check button with style
				// 0x02 becomes 0x1A.
				lpTBButton.fsStyle = (byte)(dwSave | TBSTYLE_DROPDOWN | TBSTYLE_AUTOSIZE);
				// String2Psz makes a native copy and tracks it in aFree. The finally block frees
				// that copy after SendMessage, so the buffer lasts only for this call.
				lpTBButton.pszText = new __Psz(CompilerServices.String2Psz((string)cText, aFree));
				lpTBButton.cchText = (int)XSharp.Core.Functions.SLen((string)cText);
				SendMessage(hdlToolBar, TB_SETBUTTONINFO, (uint)nItemID, (int)(&lpTBButton));
			}
		}
		finally
		{
			CompilerServices.String2PszRelease(aFree);
		}

		return __Usual._NIL;
	}
}
