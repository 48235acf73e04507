/*
 * Extends the base ToolBar with rebar band management, drop-down button menus, a keyboard-driven
 * menu bar built from a VO.Menu, per-toolbar configuration objects, context menus and a map from
 * command IDs to event symbols. Five arrays hold the shared state: command pairs, button command
 * rows, context menu rows, configuration rows and menu-bar toolbar handles. Band methods turn a
 * number, handle or symbol into a rebar index through __FindBandIndex and then send RB_ messages.
 * A button menu is opened when message 25600 reaches __OnWindowEvent, which passes it to
 * __PopUpMenu and then ShowButtonMenu, using the static hook state in MenuBarStore. Commands
 * picked from menus come back through __CommandEvent and go out through __SendCommand. Most band
 * and toolbar methods do nothing until the window exists, and several also require a rebar.
 */
using System;
using System.Runtime.InteropServices;
using XSharp;
using XSharp.Internal;
using VO;
using MELVENOR;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

public unsafe partial class SEToolBar : ToolBar
{
	/// <summary>
	/// Rows of {menu, band symbol}, one row per band symbol, kept by SetContextMenu. The symbol is
	/// the default value when no symbol was given or the control is not a rebar.
	/// </summary>
	protected __Array _aContextMenu;
	/// <summary>
	/// Flat list of toolbar handles (as IntPtr) that act as menu bars. __MenuBar sets it to null
	/// when the last one is removed, so __HasMenuBar can test for null.
	/// </summary>
	protected __Array _aMenuBar;
	/// <summary>
	/// Rows of {button command ID, toolbar symbol, Menu or symbol, extra}, written by SetDropDown
	/// and keyed on the first two columns. __PopUpMenu passes the extra column to ShowButtonMenu as
	/// the submenu position.
	/// </summary>
	protected __Array _aButtonCmd;
	/// <summary>
	/// Rows of {menu item ID, symbol} added by AddCommand. Duplicate IDs are allowed;
	/// __CommandEvent uses the last matching row.
	/// </summary>
	protected __Array _aCommand;
	/// <summary>
	/// Rows of {toolbar handle, SEToolBarConfig}, one per configured toolbar, found by
	/// __GetConfigID.
	/// </summary>
	protected __Array _aConfig;
	/// <summary>
	/// Static field, so the delegate stays reachable for as long as the native function pointer
	/// made from it can be called by the message hook.
	/// </summary>
	internal static __WCMenuBarMessageHookDelegate MenuBarHookDelegate;
	/// <summary>
	/// Built lazily, once per process, in __PopUpMenu and shared by every instance. It is never
	/// reset.
	/// </summary>
	internal static IntPtr MenuBarHookPointer;

	/// <summary>
	/// Asks the owner for its HANDLE by late-bound send. ShowButtonMenu uses the result as the
	/// window that owns and receives the popup menu.
	/// </summary>
	public virtual void* OwnerHandle
	{
		get
		{
			return (void*)(IntPtr)Send(Owner, new __Symbol("HANDLE"));
		}
	}

	/// <summary>
	/// True while at least one menu-bar toolbar is registered, because __MenuBar clears the array
	/// when its last entry goes.
	/// </summary>
	public virtual bool __HasMenuBar
	{
		get
		{
			return (object)_aMenuBar != null;
		}
	}

	/// <summary>
	/// Returns {command ID, image} pairs. Before the window exists they come from pending updates;
	/// afterwards they are read live from every child toolbar that belongs to this object.
	/// </summary>
	public virtual __Usual Buttons
	{
		get
		{
			uint uCount;
			uint liItem;
			uint dwButtonID;
			__Array aMenu = null;
			_winTBBUTTON sTBButton;
			void* hWndTB;
			uint uIndex;
			__VOToolBarChild oChild;
			uint dwCount;
			__VOToolBarUpdate aUpdate;
			// ---If CREATED QUERY array of TBBUTTONS ELSE RETURN aUpdates
			if ((IntPtr)hWnd == IntPtr.Zero)
			{
				// ---If Updates Exist Return Those
				dwCount = ALen(aUpdates);
				if (dwCount > 0)
				{
					// An array is created only when updates exist. Before creation, with no
					// updates, the result is null, while a created toolbar with no buttons returns
					// an empty array.
					aMenu = new __Array(new __Usual[0]);
					liItem = 1;
					while (liItem <= dwCount)
					{
						aUpdate = (__VOToolBarUpdate)__Usual.ToObject(aUpdates[(int)liItem - 1]);
						// Only append and insert updates with a non-negative button ID are
						// reported. Here the second value is the button ID as stored, with no +1.
						if (aUpdate.symAction == new __Symbol("APPENDITEM") || aUpdate.symAction == new __Symbol("INSERTITEM"))
						{
							if (aUpdate.nButtonID >= 0)
							{
								AAdd(aMenu, new __Array(new __Usual[] { aUpdate.nMenuItemID, aUpdate.nButtonID }));
							}
						}
						liItem++;
					}
				}
				return aMenu;
			}
			aMenu = new __Array(new __Usual[0]);
			// --for all toolbars
			dwCount = ALen(aChildren);
			uIndex = 1;
			while (uIndex <= dwCount)
			{
				oChild = (__VOToolBarChild)__Usual.ToObject(aChildren[(int)uIndex - 1]);
				hWndTB = oChild.Handle;
				// Skips children whose handle maps back to some other object, so only this
				// toolbar's own buttons are listed.
				if ((object)VOGUIClasses.Functions.GetObjectByHandle(hWndTB) == (object)this)
				{
					uCount = (uint)SendMessage(hWndTB, TB_BUTTONCOUNT, 0, 0);
					dwButtonID = 1;
					while (dwButtonID <= uCount)
					{
						// ---if button is valid
						if (SendMessage(hWndTB, TB_GETBUTTON, dwButtonID - 1, (int)(&sTBButton)) != 0)
						{
							// --if is not separator
							if (sTBButton.idCommand != 0)
							{
								// The image index is made 1-based. A button with command 101 and
								// iBitmap 4 yields {101, 5}.
								AAdd(aMenu, new __Array(new __Usual[] { sTBButton.idCommand, sTBButton.iBitmap + 1 }));
							}
						}
						dwButtonID++;
					}
				}
				uIndex++;
			}
			// --if no buttons exists
			return aMenu;
		}
	}

	public override __Usual ContextMenu
	{
		get
		{
			// Reads go to GetContextMenu. Writes call SetContextMenu with only the menu, so they
			// store or replace the row for the default band symbol.
			return GetContextMenu();
		}
		set
		{
			SetContextMenu(value);
		}
	}

	public override __Usual Flat
	{
		set
		{
			// The value is always stored. It is applied at once only when the main toolbar window
			// already exists; SetStyle then targets MAINTOOLBAR by default.
			lFlat = (bool)value;
			if (IsWindow(hwndMainTB))
			{
				SetStyle(TBSTYLE_FLAT, lFlat);
			}
		}
	}

	/// <summary>
	/// Layout is a flat array with three entries per band: ID, width, style. Two bands give six
	/// elements, and band 2 is at 0-based slots 3, 4 and 5. On a non-rebar the getter returns null.
	/// </summary>
	public virtual __Array Layout
	{
		get
		{
			uint liI, liIndex;
			_winREBARBANDINFO sRBBand;
			__Array aLayout = null;
			// --return for each band the ID, the width and the style
			if (__IsRebar)
			{
				// --for each band
				liIndex = (uint)SendMessage(hWnd, RB_GETBANDCOUNT, 0, 0);
				// Zeroing the structure and setting cbSize once is enough for every loop pass,
				// because RB_GETBANDINFO needs a correct cbSize and only fMask is reset each time.
				MemSet((IntPtr)(&sRBBand), 0, (uint)sizeof(_winREBARBANDINFO));
				sRBBand.cbSize = (uint)sizeof(_winREBARBANDINFO);
				aLayout = ArrayCreate(liIndex * 3);
				liI = 1;
				while (liI <= liIndex)
				{
					// --get info
					sRBBand.fMask = RBBIM_ID + RBBIM_SIZE + RBBIM_STYLE;
					SendMessage(hWnd, RB_GETBANDINFO, liI - 1, (int)(&sRBBand));
					// --set values
					aLayout[(int)liI * 3 - 3] = sRBBand.wID;
					aLayout[(int)liI * 3 - 2] = sRBBand.cx;
					aLayout[(int)liI * 3 - 1] = sRBBand.fStyle;
					liI++;
				}
			}
			return aLayout;
		}
		set
		{
			if (__IsRebar)
			{
				uint liI, liIndex;
				int liToIndex;
				_winREBARBANDINFO sRBBand;
				__Array aLayout;
				// ---read the parameters
				aLayout = value;
				// Integer division ignores a trailing incomplete triple. For example, seven
				// elements describe two bands.
				liIndex = ALen(aLayout) / 3;
				// --move the bands to the correct positions
				liI = 1;
				while (liI <= liIndex)
				{
					// ---find toolbar band index
					liToIndex = SendMessage(hWnd, RB_IDTOINDEX, (uint)aLayout[(int)liI * 3 - 3], 0);
					// --move toolbar band
					if (liToIndex >= 0 && liToIndex != (int)liI - 1)
					{
						SendMessage(hWnd, RB_MOVEBAND, (uint)liToIndex, (int)liI - 1);
					}
					liI++;
				}
				// --apply the values
				MemSet((IntPtr)(&sRBBand), 0, (uint)sizeof(_winREBARBANDINFO));
				sRBBand.cbSize = (uint)sizeof(_winREBARBANDINFO);
				liI = 1;
				while (liI <= liIndex)
				{
					// --set values
					sRBBand.fMask = RBBIM_SIZE + RBBIM_STYLE;
					sRBBand.cx = (uint)aLayout[(int)liI * 3 - 2];
					sRBBand.fStyle = (uint)aLayout[(int)liI * 3 - 1];
					SendMessage(hWnd, RB_SETBANDINFO, liI - 1, (int)(&sRBBand));
					liI++;
				}
			}
		}
	}

	/// <summary>
	/// Shrinks the child rectangle a rebar proposes, so a button that would be cut off by the
	/// band's right edge is pushed out of view instead of drawn partly.
	/// </summary>
	public virtual void __ChildResize(_winNMREBARCHILDSIZE* sNMREBARCHILDSIZE)
	{
		// --Force Toolbars on the same band to be on the same line
		int liI;
		_winPOINT sSIZE;
		_winRECT sRect;
		void* hWndL;

		// --must be a valid toolbar
		hWndL = __GetChild(hWnd, sNMREBARCHILDSIZE->uBand);
		// Acts only when the band's child toolbar is registered to this object.
		if ((object)VOGUIClasses.Functions.__WCGetControlByHandle(hWndL) == (object)this)
		{
			// --find last button on child toolbar
			sSIZE.x = sNMREBARCHILDSIZE->rcChild.right - sNMREBARCHILDSIZE->rcChild.left;
			sSIZE.y = (sNMREBARCHILDSIZE->rcChild.bottom - sNMREBARCHILDSIZE->rcChild.top) / 2;
			liI = SendMessage(hWndL, TB_HITTEST, 0, (int)(&sSIZE));
			// TB_HITTEST returns a non-negative button index when the point lies on a button.
			if (liI >= 0)
			{
				SendMessage(hWndL, TB_GETITEMRECT, (uint)liI, (int)(&sRect));
				// If the button under the edge extends past it, the child ends at that button's
				// left side. Example: a button spanning 180..230 with x = 200 sets right to 10 +
				// 180 = 190.
				if (sRect.right > sSIZE.x)
				{
					sNMREBARCHILDSIZE->rcChild.right = sNMREBARCHILDSIZE->rcChild.left + sRect.left;
				}
			}
		}
	}

	// Methods

	[ClipperCallingConvention(new string[] { "dwItemID", "oWindow" })]
	public virtual __Usual __CommandEvent(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual dwItemID = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual oWindow = nArgs >= 2 ? args[1] : __Usual._NIL;
		uint uIndex, uCount;
		VO.Menu oMenu, oLastMenu;
		VO.HyperLabel oHyper;
		__Symbol symItem = default(__Symbol);
		// ---Get the event's method name from symCommands
		uCount = ALen(_aCommand);
		uIndex = 1;
		while (uIndex <= uCount)
		{
			// There is no break here, so when an ID was added twice the later symbol wins.
			if (__Usual.__InexactEquals(_aCommand[(int)uIndex - 1, 0], dwItemID))
			{
				symItem = (__Symbol)_aCommand[(int)uIndex - 1, 1];
			}
			uIndex++;
		}
		// ---Find the event's method name from oContext Menus
		if (symItem == default(__Symbol))
		{
			oLastMenu = null;
			uCount = ALen(_aButtonCmd);
			uIndex = 1;
			while (uIndex <= uCount)
			{
				// Only rows whose command column holds a Menu are searched. Rows holding a symbol
				// run their command directly in __PopUpMenu.
				if (__Usual.ToObject(_aButtonCmd[(int)uIndex - 1, 2]) is VO.Menu)
				{
					oMenu = (VO.Menu)__Usual.ToObject(_aButtonCmd[(int)uIndex - 1, 2]);
					// Skips a menu that repeats in consecutive rows. SetMenuBar writes one row per
					// top-level item, all with the same menu, so that menu is searched once.
					if ((object)oMenu != (object)oLastMenu)
					{
						oHyper = (VO.HyperLabel)__Usual.ToObject(oMenu.HyperLabel(dwItemID));
						if ((object)oHyper != null)
						{
							symItem = (__Symbol)oHyper.NameSym;
							break;
						}
						oLastMenu = oMenu;
					}
				}
				uIndex++;
			}
		}
		// ---Find the event's method name from oToolbar Menus
		if (symItem == default(__Symbol))
		{
			uCount = ALen(_aContextMenu);
			uIndex = 1;
			while (uIndex <= uCount)
			{
				// Every row in this array holds a Menu, because SetContextMenu stores only VO.Menu
				// objects.
				oMenu = (VO.Menu)__Usual.ToObject(_aContextMenu[(int)uIndex - 1, 0]);
				oHyper = (VO.HyperLabel)__Usual.ToObject(oMenu.HyperLabel(dwItemID));
				if ((object)oHyper != null)
				{
					symItem = (__Symbol)oHyper.NameSym;
					break;
				}
				uIndex++;
			}
		}
		// ---Send the event to the apporpriate method
		if (symItem != default(__Symbol) && symItem != new __Symbol("__SEVOGEN__"))
		{
			__SendCommand(symItem, __Usual.ToObject(oWindow));
			return true;
		}
		return false;
	}

	/// <summary>
	/// Removes every button command row for one toolbar. A default symbol does nothing.
	/// </summary>
	public virtual void __DelButtonCommands(__Symbol symTB)
	{
		// --remove the command(s) of a button
		uint liIndex, liCount;
		if (symTB != default(__Symbol))
		{
			liCount = ALen(_aButtonCmd);
			liIndex = 1;
			while (liIndex <= liCount)
			{
				// ADel shifts the later rows up, so the index advances only when nothing was
				// deleted. Otherwise the row that moved into this slot would be skipped.
				if (__Usual.__InexactEquals(_aButtonCmd[(int)liIndex - 1, 1], symTB))
				{
					ADel(_aButtonCmd, liIndex);
					liCount--;
				}
				else
				{
					liIndex++;
				}
			}
			// liCount is the number of rows left. The trailing slots that ADel emptied are cut
			// off, and no rows left means null.
			if (liCount == 0)
			{
				_aButtonCmd = null;
			}
			else
			{
				ASize(_aButtonCmd, liCount);
			}
		}
	}

	/// <summary>
	/// Turns a band reference into a 0-based rebar index, or -1. A positive integer is a 1-based
	/// position (3 gives 2) and is not checked against the band count. A pointer is a child window
	/// handle. A symbol names a child toolbar, and any other value means MAINTOOLBAR. Zero or
	/// negative integers give -1.
	/// </summary>
	public virtual int __FindBandIndex(__Usual uBand, _winREBARBANDINFO* sRbBand)
	{
		__VOToolBarChild oChild;
		void* hWndChild = null;
		// --find the band index
		if ((IntPtr)hWnd != IntPtr.Zero && __IsRebar)
		{
			// Callers reuse this structure for their own RB_GETBANDINFO and RB_SETBANDINFO calls
			// and rely on cbSize being set here.
			sRbBand->cbSize = (uint)sizeof(_winREBARBANDINFO);
			// --numeric primary index, note if OPTIONAL __Usual was NIL it would be 0
			if (IsLong(uBand))
			{
				if (uBand > 0)
				{
					return (int)(uBand - 1); // ---convert from 1-based to 0-based index
				}
			}
			else
			{
				// --no toolbar handle without a __Usual
				if (IsPtr(uBand))
				{
					hWndChild = (void*)(IntPtr)uBand;
				}
				else
				{
					if (!IsSymbol(uBand))
					{
						uBand = new __Symbol("MAINTOOLBAR");
					}
					oChild = (__VOToolBarChild)__FindToolBar((__Symbol)uBand);
					if ((object)oChild != null)
					{
						hWndChild = oChild.Handle;
					}
				}
				// --find index of toolbar
				if ((IntPtr)hWndChild != IntPtr.Zero)
				{
					int liIndex;
					liIndex = SendMessage(hWnd, RB_GETBANDCOUNT, 0, 0);
					sRbBand->fMask = RBBIM_CHILD;
					// Bands are scanned from last to first, returning the first match found from
					// the end.
					while (liIndex > 0)
					{
						liIndex--;
						SendMessage(hWnd, RB_GETBANDINFO, (uint)liIndex, (int)sRbBand);
						if ((IntPtr)hWndChild == (IntPtr)sRbBand->hwndChild)
						{
							return liIndex;
						}
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns the 1-based row in _aButtonCmd matching both command ID and toolbar symbol, or 0
	/// when there is none.
	/// </summary>
	public virtual uint __GetButtonCmd(__Symbol symTB, int iItem)
	{
		// --find the command(s)
		__Array aCommand;
		uint dwIndex, dwCount;
		dwCount = ALen(_aButtonCmd);
		dwIndex = 1;
		while (dwIndex <= dwCount)
		{
			aCommand = (__Array)__Usual.ToObject(_aButtonCmd[(int)dwIndex - 1]);
			if (__Usual.__InexactEquals(aCommand[0], iItem) && __Usual.__InexactEquals(aCommand[1], symTB))
			{
				return dwIndex;
			}
			dwIndex++;
		}
		return 0;
	}

	public virtual string __GetButtonText(void* hWndTB, uint dwButtonID, SEToolBarConfig oConfig)
	{
		// -- convert to psz
		__Psz pszText;
		int liLen;
		string cText;
		// --read in the text
		liLen = SendMessage(hWndTB, TB_GETBUTTONTEXT, dwButtonID, 0);
		if (liLen > 0)
		{
			// One extra byte is allocated for the terminator. The buffer is freed once the text
			// has been copied into a managed string.
			pszText = new __Psz(MemAlloc((uint)(liLen + 1)));
			SendMessage(hWndTB, TB_GETBUTTONTEXT, dwButtonID, (int)pszText);
			cText = Psz2String(pszText);
			MemFree((IntPtr)(void*)pszText);
		}
		else
		{
			cText = "";
		}
		return cText;
	}

	/// <summary>
	/// The value passed in is used as the band's position for RB_GETBANDINFO, and only the child
	/// window handle is requested.
	/// </summary>
	public virtual void* __GetChild(void* hWndRB, uint dwBandID)
	{
		// --Get the child handle for a band
		_winREBARBANDINFO sRBBand = default(_winREBARBANDINFO);
		sRBBand.cbSize = (uint)sizeof(_winREBARBANDINFO);
		sRBBand.fMask = RBBIM_CHILD;
		SendMessage(hWndRB, RB_GETBANDINFO, dwBandID, (int)(&sRBBand));
		return sRBBand.hwndChild;
	}

	/// <summary>
	/// Returns the 1-based row of the toolbar handle in _aConfig, or 0. The 0 result is what
	/// SetConfiguration and DeleteBand test for.
	/// </summary>
	public virtual uint __GetConfigID(void* hWndTB)
	{
		// --find the config for a toolbar
		uint liI, liIndex;
		uint pConfig = 0;
		liIndex = ALen(_aConfig);
		liI = 1;
		while (liI <= liIndex)
		{
			if (__Usual.__InexactEquals(_aConfig[(int)liI - 1, 0], (IntPtr)hWndTB))
			{
				pConfig = liI;
				break;
			}
			liI++;
		}
		return pConfig;
	}

	/// <summary>
	/// Returns the name symbol of the child toolbar with this handle, or the default symbol. If
	/// several children match, the last one wins.
	/// </summary>
	public virtual __Symbol __GetNameSym(void* hWndTB)
	{
		// --find the child in
		uint uIndex, uCount;
		__VOToolBarChild oChild;
		__Symbol symTB = default(__Symbol);
		uCount = ALen(aChildren);
		uIndex = 1;
		while (uIndex <= uCount)
		{
			oChild = (__VOToolBarChild)__Usual.ToObject(aChildren[(int)uIndex - 1]);
			if ((IntPtr)oChild.Handle == (IntPtr)hWndTB)
			{
				symTB = oChild.NameSym;
			}
			uIndex++;
		}
		return symTB;
	}

	/// <summary>
	/// A button counts as visible only if its whole rectangle lies inside the toolbar's client
	/// area. Example: client 0..300 and button 280..320 intersect to 280..300, which differs from
	/// the button, so the result is false.
	/// </summary>
	public virtual bool __IsButtonVisible(void* hWndTB, int liIndex, bool lCommandID = false)
	{
		// --returns true if the button is visible on the toolbar
		_winRECT sRectTB;
		bool lVisible;
		_winRECT sRectButton;
		_winRECT sRectOut;
		GetClientRect(hWndTB, &sRectTB);
		// ---if command id use correct index
		if (lCommandID)
		{
			// Turns a command ID into a button index first.
			liIndex = SendMessage(hWndTB, TB_COMMANDTOINDEX, (uint)liIndex, 0);
		}
		// --get buttonrect
		lVisible = SendMessage(hWndTB, TB_GETITEMRECT, (uint)liIndex, (int)(&sRectButton)) != 0;
		if (lVisible)
		{
			IntersectRect(&sRectOut, &sRectButton, &sRectTB);
			lVisible = EqualRect(&sRectOut, &sRectButton);
		}
		return lVisible;
	}

	/// <summary>
	/// Returns the 1-based position of the handle in _aMenuBar, or 0 when it is not found. Adding
	/// always returns 0 and does not check for duplicates.
	/// </summary>
	public virtual uint __MenuBar(void* hWndTB, uint dwCmd)
	{
		uint dwIndex = 0;
		uint liI, liCount;
		// --1 adds, 2 removes, any other value only looks up the menu bar
		if (dwCmd == 1)
		{
			if ((object)_aMenuBar == null)
			{
				this._aMenuBar = new __Array(new __Usual[] { (IntPtr)hWndTB });
			}
			else
			{
				AAdd(_aMenuBar, (IntPtr)hWndTB);
			}
			// Whenever a menu bar is added, an owner with an assignable __MENUBAR member is given
			// this toolbar object.
			if (IsAssign(__Usual.ToObject(Owner), "__MENUBAR"))
			{
				IVarPut(__Usual.ToObject(Owner), "__MENUBAR", new __Usual(this));
			}
		}
		else
		{
			liCount = ALen(_aMenuBar);
			liI = 1;
			while (liI <= liCount)
			{
				if (__Usual.__InexactEquals(_aMenuBar[(int)liI - 1], (IntPtr)hWndTB))
				{
					dwIndex = liI;
					break;
				}
				liI++;
			}
			if (dwCmd == 2 && dwIndex != 0)
			{
				ADel(_aMenuBar, dwIndex);
				// liCount still counts the entry just deleted, so 1 means the list is now empty.
				// The array becomes null and __HasMenuBar turns false.
				if (liCount == 1)
				{
					_aMenuBar = null;
					if (IsAssign(__Usual.ToObject(Owner), "__MENUBAR"))
					{
						IVarPut(__Usual.ToObject(Owner), "__MENUBAR", new __Usual(this));
					}
				}
				else
				{
					ASize(_aMenuBar, liCount - 1);
				}
			}
		}
		return dwIndex;
	}

	public virtual bool __OnWindowEvent(VO.Event oEvent)
	{
		// ---any messages needed by the window
		switch (oEvent.Message)
		{
		case WM_INITMENUPOPUP:
			// --set flag for menubar
			if ((IntPtr)MenuBarStore.sMenuBar.hHook != IntPtr.Zero && (IntPtr)MenuBarStore.sMenuBar.hMenu == IntPtr.Zero)
			{
				MenuBarStore.sMenuBar.dwMenuExit = 0;
				MenuBarStore.sMenuBar.lRightAvail = (__WinBool)true;
				MenuBarStore.sMenuBar.lLeftAvail = (__WinBool)true;
				MenuBarStore.sMenuBar.hMenu = (void*)oEvent.wParam;
			}
			break;
		case 25600:
			// wParam carries the toolbar handle and lParam the button command ID; the button menu
			// is opened in menu-bar mode.
			__PopUpMenu((void*)oEvent.wParam, (int)oEvent.lParam, true);
			return true;
		case WM_SYSKEYDOWN:
			// --activate first button on menu bar
			if ((object)_aMenuBar == null)
			{
				return false;
			}
			void* hWndTB;
			hWndTB = (void*)(IntPtr)_aMenuBar[0];
			if ((IntPtr)GetFocus() == (IntPtr)hWndTB)
			{
				// uint.MaxValue is passed as -1, which clears the hot item.
				SendMessage(hWndTB, TB_SETHOTITEM, uint.MaxValue, 0);
				return true;
			}
			VOWin32APILibrary.Functions.SetFocus(hWndTB);
			return true;
		case WM_MENUSELECT:
			// --attempt to move left/right on toolbar
			if ((IntPtr)MenuBarStore.sMenuBar.hHook != IntPtr.Zero)
			{
				// Moving right is allowed only when bit 16 is clear in the high word of wParam.
				// Moving left is allowed only while the selection is in the top-level menu
				// recorded at WM_INITMENUPOPUP; lParam is the menu handle.
				MenuBarStore.sMenuBar.lRightAvail = (__WinBool)((XSharp.Core.Functions.HiWord((uint)oEvent.wParam) & 16) != 16);
				MenuBarStore.sMenuBar.lLeftAvail = (__WinBool)((IntPtr)MenuBarStore.sMenuBar.hMenu == (IntPtr)oEvent.lParam);
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Opens the drop-down for one button and handles what follows. For a menu row it presses the
	/// button and, in menu-bar mode, installs a message-filter hook. It then shows the menu and
	/// reacts to the key that closed it, which can reopen another button's menu in the loop. For a
	/// symbol row it sends the command to the owner.
	/// </summary>
	public virtual void __PopUpMenu(void* hWndTB, int iItem, bool lMenuBar)
	{
		// --handle the selection of a popup button menu
		_winTBBUTTON sTBButton;
		__Symbol pConfig;
		int iCommand, iSavItem = 0, iSavIndex;
		__Array aConfig;
		bool lDone = false;

		// --get index
		MenuBarStore.sMenuBar.iBtnIndex = -1;
		iSavIndex = SendMessage(hWndTB, TB_COMMANDTOINDEX, (uint)iItem, 0);

		// --get item
		SendMessage(hWndTB, TB_GETBUTTON, (uint)iSavIndex, (int)(&sTBButton));

		// ---only for enabled, visible buttons
		if ((sTBButton.fsState & (TBSTATE_ENABLED + TBSTATE_HIDDEN)) != TBSTATE_ENABLED)
		{
			return;
		}
		MenuBarStore.sMenuBar.hHotMenuBar = null;

		//  --get command name
		pConfig = __GetNameSym(hWndTB);
		// pConfig holds the toolbar's name symbol. A toolbar that is not one of this object's
		// children has no symbol, and nothing happens.
		if (pConfig != default(__Symbol))
		{
			while (!lDone)
			{
				// Each pass ends the loop unless a left, right or down exit key clears lDone to
				// open another button's menu.
				lDone = true;
				iCommand = (int)__GetButtonCmd(pConfig, iItem);
				if (iCommand > 0)
				{
					aConfig = (__Array)__Usual.ToObject(_aButtonCmd[iCommand - 1]);
					if (__Usual.ToObject(aConfig[2]) is VO.Menu)
					{
						// --highlight button
						SendMessage(hWndTB, TB_SETHOTITEM, (uint)iSavIndex, 0);

						// --check state
						iSavItem = SendMessage(hWndTB, TB_GETSTATE, (uint)iItem, 0);
						// TB_GETSTATE returns -1 on failure. The pressed bit is added, and later
						// the state is restored, only when a valid state was read.
						if (iSavItem >= 0)
						{
							SendMessage(hWndTB, TB_SETSTATE, (uint)iItem, iSavItem | TBSTATE_PRESSED);
						}

						// --popup the button menu
						if (lMenuBar && (IntPtr)MenuBarStore.sMenuBar.hHook == IntPtr.Zero)
						{
							MenuBarStore.sMenuBar.hToolbar = hWndTB;
							MenuBarStore.sMenuBar.iButtonID = iItem;
							// --menubar key press processing
							if (MenuBarHookPointer == IntPtr.Zero)
							{
								MenuBarHookDelegate = new __WCMenuBarMessageHookDelegate(MenuBarStore.__WCMenuBarMessageHook);
								MenuBarHookPointer = Marshal.GetFunctionPointerForDelegate((Delegate)MenuBarHookDelegate);
							}
							MenuBarStore.sMenuBar.hHook = SetWindowsHookEx(WH_MSGFILTER, (void*)MenuBarHookPointer, null, GetCurrentThreadId());
						}
						// Both values are cleared before the menu is shown. This way
						// WM_INITMENUPOPUP records this menu, and a leftover exit key cannot drive
						// the logic below.
						MenuBarStore.sMenuBar.dwMenuExit = 0;
						MenuBarStore.sMenuBar.hMenu = null;
						// The fourth column, the extra value, becomes the menu position. For
						// SetMenuBar rows it is the 1-based top-level item index.
						ShowButtonMenu(iItem, aConfig[2], aConfig[3], pConfig);
						// The hook is removed right after the menu closes. hHook is cleared only
						// in the block below, so the second test sees the same value.
						if ((IntPtr)MenuBarStore.sMenuBar.hHook != IntPtr.Zero)
						{
							UnhookWindowsHookEx(MenuBarStore.sMenuBar.hHook);
						}
						if (iSavItem >= 0)
						{
							SendMessage(hWndTB, TB_SETSTATE, (uint)iItem, iSavItem);
						}
						if ((IntPtr)MenuBarStore.sMenuBar.hHook != IntPtr.Zero)
						{
							// --menubar key press processing
							MenuBarStore.sMenuBar.hHook = null;
							// Escape gives the toolbar focus and keeps the same button hot, so
							// keyboard navigation stays on the menu bar.
							if (MenuBarStore.sMenuBar.dwMenuExit == VK_ESCAPE)
							{
								// --keep the button hot
								VOWin32APILibrary.Functions.SetFocus(hWndTB);
								SendMessage(hWndTB, TB_SETHOTITEM, (uint)iSavIndex, 0);
								MenuBarStore.sMenuBar.iButtonID = 0;
							}
							// --check for toolbar switch
							else if (MenuBarStore.sMenuBar.dwMenuExit == VK_LEFT || MenuBarStore.sMenuBar.dwMenuExit == VK_RIGHT)
							{
								// --move right
								iCommand = SendMessage(hWndTB, TB_BUTTONCOUNT, 0, 0);
								// --find next item
								while (true)
								{
									// An exit code of 37 steps the index backwards and wraps to
									// the last button. Any other code steps forwards and wraps to
									// 0. Example: with 5 buttons, moving forward from index 4
									// gives 0.
									if (MenuBarStore.sMenuBar.dwMenuExit == 37)
									{
										iSavIndex--;
										if (iSavIndex < 0)
										{
											iSavIndex = iCommand - 1;
										}
									}
									else
									{
										iSavIndex++;
										if (iSavIndex >= iCommand)
										{
											iSavIndex = 0;
										}
									}
									SendMessage(hWndTB, TB_GETBUTTON, (uint)iSavIndex, (int)(&sTBButton));
									// The search skips buttons that are disabled, hidden or
									// clipped by the toolbar edge. The first button that passes
									// supplies the next command ID, and lDone = false reopens its
									// menu.
									if ((sTBButton.fsState & (TBSTATE_ENABLED + TBSTATE_HIDDEN)) == TBSTATE_ENABLED)
									{
										// ---test visible on toolbar
										if (__IsButtonVisible(hWndTB, iSavIndex, false))
										{
											iItem = sTBButton.idCommand;
											break;
										}
									}
								}
								lDone = false;
							}
							else if (MenuBarStore.sMenuBar.dwMenuExit == VK_DOWN)
							{
								// --activate a command button
								iItem = MenuBarStore.sMenuBar.iButtonID;
								iSavIndex = SendMessage(hWndTB, TB_COMMANDTOINDEX, (uint)iItem, 0);
								SendMessage(hWndTB, TB_GETBUTTON, (uint)iSavIndex, (int)(&sTBButton));
								if ((sTBButton.fsState & (TBSTATE_ENABLED + TBSTATE_HIDDEN)) == TBSTATE_ENABLED)
								{
									lDone = false;
								}
								else
								{
									MenuBarStore.sMenuBar.iButtonID = 0;
									if ((IntPtr)GetFocus() != (IntPtr)hWndTB)
									{
										VOWin32APILibrary.Functions.SetFocus(hWndTB);
									}
									SendMessage(hWndTB, TB_SETHOTITEM, (uint)iSavIndex, 0);
									MenuBarStore.sMenuBar.hHotMenuBar = hWndTB;
								}
							}
							else if (MenuBarStore.sMenuBar.dwMenuExit == 0)
							{
								// --restore focus
								if ((IntPtr)GetFocus() == (IntPtr)hWndTB)
								{
									((VO.Window)__Usual.ToObject(Owner)).SetFocus();
								}
							}
							// ---no sequential invocation of menus (nulldrop)
							if (MenuBarStore.sMenuBar.dwMenuExit != 0 || iSavIndex != MenuBarStore.sMenuBar.iBtnIndex)
							{
								MenuBarStore.sMenuBar.iBtnIndex = -1;
							}
						}
					}
					else if (IsSymbol(aConfig[2]))
					{
						// A symbol row runs its command directly on the owner. lDone stays true,
						// so the loop ends.
						__SendCommand((__Symbol)aConfig[2], __Usual.ToObject(Owner));
					}
				}
			}
		}
		return;
	}

	public virtual void __SendCommand(__Symbol symCommand, object oFromWindow)
	{
		// --VOGUI uses __CommandFromEvent when WM_COMMAND received
		VO.Window oWindow;
		// Only VO.Window receivers get the event; any other object is ignored.
		oWindow = oFromWindow as VO.Window;
		if ((object)oWindow != null)
		{
			oWindow.__CommandFromEvent(new SEToolBarEvent(symCommand));
		}
		return;
	}

	[ClipperCallingConvention(new string[] { "nMenuItemID", "symCommand" })]
	public virtual __Usual AddCommand(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual nMenuItemID = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual symCommand = nArgs >= 2 ? args[1] : __Usual._NIL;
		bool lValid;
		// Invalid arguments are silently ignored. The method always returns the toolbar, so calls
		// can be chained.
		lValid = IsLong(nMenuItemID) && IsSymbol(symCommand);
		if (lValid)
		{
			if ((object)this._aCommand == null)
			{
				this._aCommand = new __Array(new __Usual[0]);
			}
			AAdd(this._aCommand, new __Array(new __Usual[] { nMenuItemID, symCommand }));
		}
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "lChevron", "iPos", "symToolBar" })]
	public virtual __Usual AddMenuBar(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual lChevron = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual iPos = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual symToolBar = nArgs >= 3 ? args[2] : __Usual._NIL;
		void* hWndTB;

		// --Add a menu popup toolbar band
		if ((IntPtr)hWnd == IntPtr.Zero || !this.__IsRebar)
		{
			return false;
		}
		Default(ref symToolBar, new __Symbol("MENUBAR"));
		Default(ref iPos, 0);
		Default(ref lChevron, false);

		// --create band
		this.ButtonStyle = 0;
		this.ButtonSize = new __Usual(new Dimension(0, 0));
		this.AddSubToolBarBand(symToolBar, iPos, __Usual._NIL, 6144);
		hWndTB = this.__FindToolBarHandle((__Symbol)symToolBar);
		if ((IntPtr)hWndTB != IntPtr.Zero)
		{
			// --style toolbar
			this.SetExStyle(WS_EX_TOOLWINDOW, true, symToolBar);
			if (IsLogic(lChevron) && (bool)lChevron)
			{
				// The handle is passed as an IntPtr, so __FindBandIndex finds the band by its
				// child window.
				this.SetBandStyle((IntPtr)hWndTB, RBBS_USECHEVRON, true);
			}
			// --attach menubar
			this.__MenuBar(hWndTB, 1);
		}
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "symTB" })]
	public override __Usual Configure(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual symTB = nArgs >= 1 ? args[0] : __Usual._NIL;
		// --Show the customize dialog for a configured toolbar
		void* hWndL;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		// --test valid toolbar
		if ((IntPtr)(hWndL = this.__FindToolBarHandle((__Symbol)symTB)) != IntPtr.Zero)
		{
			// --customize toolbar
			if (this.__GetConfigID(hWndL) != 0)
			{
				SendMessage(hWndL, TB_CUSTOMIZE, 0, 0);
			}
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual Create(params __Usual[] args)
	{
		uint dwIndex;
		// Nothing runs if the window already exists. Styles set here go through SetStyle's branch
		// for an uncreated window and take effect at creation.
		if ((IntPtr)hWnd == IntPtr.Zero)
		{
			// ---base styles
			this.SetStyle(WS_CLIPCHILDREN + TBSTYLE_TRANSPARENT);

			// ---local pre-creation
			if (IsMethod(this, "PRECREATE"))
			{
				Send(new __Usual(this), new __Symbol("PRECREATE"));
			}

			dwIndex = ALen(aUpdates);
			// Without pending updates, a rebar keeps fixed band heights by clearing RBS_VARHEIGHT
			// before creation.
			if (__IsRebar && dwIndex == 0)
			{
				// --fixed band height
				this.SetStyle(RBS_VARHEIGHT, false);
			}

			// ---create
			base.Create();

			// ---local post creation
			if (IsMethod(this, "POSTCREATE"))
			{
				Send(new __Usual(this), new __Symbol("POSTCREATE"));
			}
		}
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "uBand" })]
	public virtual __Usual DeleteBand(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		__VOToolBarChild oChild;
		_winREBARBANDINFO sRbBand;

		// --delete toolbar/band
		int liIndex;
		uint liI, liCount;

		// ---locate band
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			sRbBand.fMask = RBBIM_CHILD;
			SendMessage(hWnd, RB_GETBANDINFO, (uint)liIndex, (int)(&sRbBand));
			// ---locate child
			liCount = ALen(aChildren);
			liI = 1;
			while (liI <= liCount)
			{
				oChild = (__VOToolBarChild)__Usual.ToObject(aChildren[(int)liI - 1]);
				void* hWndTB;
				VO.Control oParent;
				hWndTB = oChild.Handle;
				oParent = (VO.Control)VOGUIClasses.Functions.GetObjectByHandle(hWndTB);
				if ((IntPtr)hWndTB == (IntPtr)sRbBand.hwndChild)
				{
					// For a toolbar owned by this object, the menu-bar entry, button commands and
					// configuration row are removed, and the control is unregistered, before the
					// window is destroyed. A child owned by another control is destroyed through
					// that control.
					if ((object)oParent == (object)this)
					{
						// --Destroy Toolbar AutoMenu
						this.__MenuBar(hWndTB, 2);
						// --Remove toolbar command
						this.__DelButtonCommands(this.__GetNameSym(hWndTB));
						// --free config
						uint nIndex;
						if ((nIndex = this.__GetConfigID(hWndTB)) != 0)
						{
							ADel(_aConfig, nIndex);
							ASize(_aConfig, ALen(_aConfig) - 1);
						}
						// --remove registration
						VOGUIClasses.Functions.__WCUnRegisterControl(hWndTB);
						// --destroy
						if (IsWindow(hWndTB))
						{
							DestroyWindow(hWndTB);
						}
					}
					else
					{
						oParent.Destroy();
					}
					// The child is taken out of aChildren before the band is deleted. The result
					// is true even if no child matched.
					ADel(aChildren, liI);
					ASize(aChildren, ALen(aChildren) - 1);
					break;
				}
				liI++;
			}
			SendMessage(hWnd, RB_DELETEBAND, (uint)liIndex, 0);
			return true;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual Destroy(params __Usual[] args)
	{
		// All bookkeeping arrays are dropped before the base destroy, so __HasMenuBar reports
		// false afterwards.
		this._aButtonCmd = null;
		this._aContextMenu = null;
		this._aConfig = null;
		this._aMenuBar = null;
		this._aCommand = null;
		base.Destroy();
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "lEnable", "symToolBar" })]
	public virtual __Usual EnableChevron(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual lEnable = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual symToolBar = nArgs >= 2 ? args[1] : __Usual._NIL;
		// --Enable Chevron in Band
		__Symbol symTB;
		if ((IntPtr)hWnd == IntPtr.Zero || !this.__IsRebar)
		{
			return false;
		}

		// --get Chevron
		if (!IsLogic(lEnable))
		{
			lEnable = true;
		}
		if (IsSymbol(symToolBar))
		{
			symTB = (__Symbol)symToolBar;
		}
		else
		{
			symTB = new __Symbol("MAINTOOLBAR");
		}
		this.SetBandStyle(symTB, RBBS_USECHEVRON, (bool)lEnable);
		// --read in toolbar size
		Dimension sSize;
		// The maximum size is the full width of the toolbar's buttons.
		sSize = this.GetSize(symTB, true);
		// With the chevron on, the minimum width is 1 so the band can shrink, and the ideal width
		// is the full width. Example: a 240x22 toolbar gives min 1, height 22, ideal 240. With it
		// off, the minimum is 240 as well.
		if ((bool)lEnable)
		{
			// --adjust size of band to fit exactly
			this.SetBandSize(symTB, 1, sSize.Height, __Usual._NIL, sSize.Width);
		}
		else
		{
			this.SetBandSize(symTB, sSize.Width, sSize.Height, __Usual._NIL, sSize.Width);
		}
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "uBand" })]
	public virtual __Usual GetBandIndex(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		// --return index of band
		_winREBARBANDINFO sRbBand;
		// Gives a 1-based band position, and 0 when the band is not found.
		return this.__FindBandIndex(uBand, &sRbBand) + 1;
	}

	[ClipperCallingConvention(new string[] { "uBand" })]
	public virtual __Usual GetBandStyle(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		// --Get style of band
		_winREBARBANDINFO sRbBand;
		int liIndex;
		// Reads only the style of the resolved band. The other band-info methods follow the same
		// resolve-then-query pattern.
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			sRbBand.fMask = RBBIM_STYLE;
			SendMessage(hWnd, RB_GETBANDINFO, (uint)liIndex, (int)(&sRbBand));
		}
		return sRbBand.fStyle;
	}

	[ClipperCallingConvention(new string[] { "uBand" })]
	public virtual uint GetBandWidth(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		// --return the width of a band
		int liIndex;
		_winREBARBANDINFO sRbBand;
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			sRbBand.fMask = RBBIM_SIZE;
			SendMessage(hWnd, RB_GETBANDINFO, (uint)liIndex, (int)(&sRbBand));
		}
		return sRbBand.cx;
	}

	[ClipperCallingConvention(new string[] { "symTB" })]
	public virtual SEToolBarConfig GetConfiguration(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual symTB = nArgs >= 1 ? args[0] : __Usual._NIL;
		// --Get config
		void* hWndL;
		uint nIndex;
		// Returns null when the toolbar or its configuration is missing.
		SEToolBarConfig oConfig = null;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		// --selected toolbar
		if ((IntPtr)(hWndL = this.__FindToolBarHandle((__Symbol)symTB)) != IntPtr.Zero)
		{
			// --find toolbar in config
			if ((nIndex = this.__GetConfigID(hWndL)) != 0)
			{
				oConfig = (SEToolBarConfig)__Usual.ToObject(_aConfig[(int)nIndex - 1, 1]);
			}
		}
		return oConfig;
	}

	[ClipperCallingConvention(new string[] { "symTB", "lMaxSize" })]
	public virtual Dimension GetSize(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual symTB = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lMaxSize = nArgs >= 2 ? args[1] : __Usual._NIL;
		// --determine selected toolbar
		void* hWndL;
		_winSIZE sSize = default(_winSIZE);
		_winRECT sRect;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		// --size of toolbar
		if ((IntPtr)(hWndL = this.__FindToolBarHandle((__Symbol)symTB)) != IntPtr.Zero)
		{
			// TB_GETMAXSIZE reports the total size of the buttons. Otherwise the window's outer
			// rectangle is used. An unknown toolbar gives 0x0.
			if (IsLogic(lMaxSize) && (bool)lMaxSize)
			{
				// --return max h/w
				SendMessage(hWndL, TB_GETMAXSIZE, 0, (int)(&sSize));
			}
			else
			{
				// --get window height/width
				GetWindowRect(hWndL, &sRect);
				sSize.cx = sRect.right - sRect.left;
				sSize.cy = sRect.bottom - sRect.top;
			}
		}
		return new Dimension(sSize.cx, sSize.cy);
	}

	[ClipperCallingConvention(new string[] { "nID", "symLookUp" })]
	public override __Usual GetTipText(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual nID = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual symLookUp = nArgs >= 2 ? args[1] : __Usual._NIL;
		// --find tip from configuration
		uint dwIndex, dwCount;
		__Usual uRet;
		dwCount = ALen(_aConfig);
		dwIndex = 1;
		// Each configuration is asked in turn through a late-bound GETTIPTEXT, and the first
		// string answer wins. If none answers, the base lookup is used.
		while (dwIndex <= dwCount)
		{
			if (IsString(uRet = Send(_aConfig[(int)dwIndex - 1, 1], new __Symbol("GETTIPTEXT"), nID, symLookUp)))
			{
				return uRet;
			}
			dwIndex++;
		}
		return base.GetTipText(nID, symLookUp);
	}

	[ClipperCallingConvention(new string[] { "symTB" })]
	public override void* Handle(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual symTB = nArgs >= 1 ? args[0] : __Usual._NIL;
		// Asking for the handle creates the window on demand. A symbol returns that child
		// toolbar's handle instead of the rebar's.
		if ((IntPtr)hWnd == IntPtr.Zero)
		{
			this.Create();
		}
		if (IsSymbol(symTB))
		{
			return this.__FindToolBarHandle((__Symbol)symTB);
		}
		return hWnd;
	}

	[ClipperCallingConvention(new string[] { "uBand" })]
	public virtual bool IsBandVisible(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		// --return visibility for a band
		int liIndex;
		_winREBARBANDINFO sRbBand;
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			sRbBand.fMask = RBBIM_STYLE;
			SendMessage(hWnd, RB_GETBANDINFO, (uint)liIndex, (int)(&sRbBand));
			// A band is visible when RBBS_HIDDEN is clear. An unresolved band reports false.
			return (sRbBand.fStyle & RBBS_HIDDEN) != RBBS_HIDDEN;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "uBand", "lIdeal" })]
	public virtual bool MaximizeBand(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lIdeal = nArgs >= 2 ? args[1] : __Usual._NIL;
		int liIndex, liFlag = 0;
		_winREBARBANDINFO sRbBand;
		// --Maximize the band
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			// A true lIdeal makes the rebar size the band to its ideal width rather than the
			// largest width.
			if (IsLogic(lIdeal) && (bool)lIdeal)
			{
				liFlag = 1;
			}
			SendMessage(hWnd, RB_MAXIMIZEBAND, (uint)liIndex, liFlag);
			return true;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "uBand" })]
	public virtual bool MinimizeBand(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		// --Minimize the band
		int liIndex;
		_winREBARBANDINFO sRbBand;
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			SendMessage(hWnd, RB_MINIMIZEBAND, (uint)liIndex, 0);
			return true;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "uBand", "uBeforBand" })]
	public virtual bool MoveBand(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual uBeforBand = nArgs >= 2 ? args[1] : __Usual._NIL;
		// --move one band before another
		int liToIndex, liIndex;
		_winREBARBANDINFO sRbBand;
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			// The second lookup reuses the same structure, but only the returned index matters.
			// Example: in bands [A, B, C], MoveBand(C, A) moves index 2 to 0, giving [C, A, B].
			liToIndex = this.__FindBandIndex(uBeforBand, &sRbBand);
			if (liToIndex >= 0)
			{
				if (liIndex != liToIndex)
				{
					SendMessage(hWnd, RB_MOVEBAND, (uint)liIndex, liToIndex);
					return true;
				}
			}
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "uBand", "cText", "iImageIndex", "nWidth", "oForeColor" })]
	public virtual bool SetBandHeader(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual cText = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual iImageIndex = nArgs >= 3 ? args[2] : __Usual._NIL;
		__Usual nWidth = nArgs >= 4 ? args[3] : __Usual._NIL;
		__Usual oForeColor = nArgs >= 5 ? args[4] : __Usual._NIL;
		int liIndex;
		_winREBARBANDINFO sRbBand;
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			// --set color
			VO.Color oColor = __Usual.ToObject(oForeColor) as VO.Color;
			// The current colors are read first, so the background color is kept when only the
			// foreground color is replaced.
			if ((object)oColor != null || IsLong(oForeColor))
			{
				sRbBand.fMask = RBBIM_COLORS;
				SendMessage(hWnd, RB_GETBANDINFO, (uint)liIndex, (int)(&sRbBand));
				sRbBand.fMask = RBBIM_COLORS;
				if (IsLong(oForeColor))
				{
					sRbBand.clrFore = (uint)oForeColor;
				}
				else
				{
					sRbBand.clrFore = (uint)oColor.ColorRef;
				}
			}
			else
			{
				sRbBand.fMask = 0;
			}
			// --set text
			if (IsString(cText))
			{
				sRbBand.fMask |= RBBIM_TEXT;
				// The text buffer from StringAlloc is needed only for the duration of
				// RB_SETBANDINFO and is freed right after it.
				sRbBand.lpText = (__Psz)StringAlloc((string)cText);
				sRbBand.cch = (uint)((string)cText == null ? 0 : ((string)cText).Length);
			}
			// --set image index
			if (IsLong(iImageIndex) && iImageIndex >= 0)
			{
				sRbBand.fMask |= RBBIM_IMAGE;
				sRbBand.iImage = (int)iImageIndex;
			}
			// --set width
			if (IsLong(nWidth) && nWidth >= 0)
			{
				sRbBand.fMask |= RBBIM_HEADERSIZE;
				sRbBand.cxHeader = (uint)nWidth;
			}
			// --update if any changes
			if (sRbBand.fMask != 0)
			{
				SendMessage(hWnd, RB_SETBANDINFO, (uint)liIndex, (int)(&sRbBand));
				if (sRbBand.lpText != default(__Psz))
				{
					MemFree((IntPtr)(void*)sRbBand.lpText);
				}
				return true;
			}
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "uBand", "nMinWidth", "nMinHeight", "nWidth", "nIdealWidth" })]
	public virtual bool SetBandSize(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual nMinWidth = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual nMinHeight = nArgs >= 3 ? args[2] : __Usual._NIL;
		__Usual nWidth = nArgs >= 4 ? args[3] : __Usual._NIL;
		__Usual nIdealWidth = nArgs >= 5 ? args[4] : __Usual._NIL;
		// --Change sizes
		int liIndex;
		_winREBARBANDINFO sRbBand;
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			sRbBand.fMask = RBBIM_CHILDSIZE + RBBIM_SIZE + RBBIM_IDEALSIZE;
			// The current values are loaded first, so any argument that is not numeric leaves its
			// field unchanged. EnableChevron relies on this by passing NIL for the width.
			SendMessage(hWnd, RB_GETBANDINFO, (uint)liIndex, (int)(&sRbBand));
			sRbBand.fMask = RBBIM_CHILDSIZE + RBBIM_SIZE + RBBIM_IDEALSIZE;
			if (IsNumeric(nMinWidth))
			{
				sRbBand.cxMinChild = (uint)nMinWidth;
			}
			if (IsNumeric(nMinHeight))
			{
				sRbBand.cyMinChild = (uint)nMinHeight;
			}
			if (IsNumeric(nWidth))
			{
				sRbBand.cx = (uint)nWidth;
			}
			if (IsNumeric(nIdealWidth))
			{
				sRbBand.cxIdeal = (uint)nIdealWidth;
			}
			SendMessage(hWnd, RB_SETBANDINFO, (uint)liIndex, (int)(&sRbBand));
			return true;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "uBand", "nStyle", "lEnable" })]
	public virtual uint SetBandStyle(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual nStyle = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual lEnable = nArgs >= 3 ? args[2] : __Usual._NIL;
		// --Set style on band
		int liIndex;
		_winREBARBANDINFO sRbBand;
		// The previous style is returned, or 0 if the band is not found. Example: style 4 with 512
		// enabled becomes 516, and 4 is returned.
		uint dwStyle = 0;
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			if (!IsLogic(lEnable))
			{
				lEnable = true;
			}
			sRbBand.fMask = RBBIM_STYLE;
			SendMessage(hWnd, RB_GETBANDINFO, (uint)liIndex, (int)(&sRbBand));
			dwStyle = sRbBand.fStyle;
			if ((bool)lEnable)
			{
				sRbBand.fStyle = dwStyle | (uint)nStyle;
			}
			else
			{
				sRbBand.fStyle = dwStyle & ~(uint)nStyle;
			}
			sRbBand.fMask = RBBIM_STYLE;
			SendMessage(hWnd, RB_SETBANDINFO, (uint)liIndex, (int)(&sRbBand));
		}
		return dwStyle;
	}

	[ClipperCallingConvention(new string[] { "uBand", "nHeight", "nMaxHeight", "nIntegral" })]
	public virtual bool SetBandVarHeightSize(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual nHeight = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual nMaxHeight = nArgs >= 3 ? args[2] : __Usual._NIL;
		__Usual nIntegral = nArgs >= 4 ? args[3] : __Usual._NIL;
		int liIndex;
		_winREBARBANDINFO sRbBand;
		// --Change sizes
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			sRbBand.fMask = RBBIM_CHILDSIZE;
			// As in SetBandSize, only numeric arguments overwrite the child height values that
			// were read.
			SendMessage(hWnd, RB_GETBANDINFO, (uint)liIndex, (int)(&sRbBand));
			sRbBand.fMask = RBBIM_CHILDSIZE;
			if (IsNumeric(nHeight))
			{
				sRbBand.cyChild = (uint)nHeight;
			}
			if (IsNumeric(nMaxHeight))
			{
				sRbBand.cyMaxChild = (uint)nMaxHeight;
			}
			if (IsNumeric(nIntegral))
			{
				sRbBand.cyIntegral = (uint)nIntegral;
			}
			SendMessage(hWnd, RB_SETBANDINFO, (uint)liIndex, (int)(&sRbBand));
			return true;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "nMinWidth", "nMaxWidth", "symTB" })]
	public virtual bool SetButtonWidth(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual nMinWidth = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual nMaxWidth = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual symTB = nArgs >= 3 ? args[2] : __Usual._NIL;
		// --find the toolbar handle
		ushort uWidth;
		void* hWndTB;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		// --selected toolbar
		if ((IntPtr)(hWndTB = this.__FindToolBarHandle((__Symbol)symTB)) != IntPtr.Zero)
		{
			// --require width
			if (IsNumeric(nMinWidth))
			{
				// Defaults are 22 and 100. MakeLong puts the minimum in the low word and the
				// maximum in the high word, so the defaults give 100*65536 + 22.
				uWidth = (ushort)nMinWidth;
			}
			else
			{
				uWidth = 22;
			}
			// --max width
			ushort uMax;
			if (IsNumeric(nMaxWidth))
			{
				uMax = (ushort)nMaxWidth;
			}
			else
			{
				uMax = 100;
			}
			return SendMessage(hWndTB, TB_SETBUTTONWIDTH, 0, XSharp.Core.Functions.MakeLong(uWidth, uMax)) != 0;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "lClicked", "symTb" })]
	public virtual void SetCheckState(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual nItemID = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lClicked = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual symTb = nArgs >= 3 ? args[2] : __Usual._NIL;
		// Checking and enabling both go to the base item methods, chosen by the logical argument.
		if ((bool)lClicked)
		{
			this.ClickItem(nItemID, symTb);
		}
		else
		{
			this.UnClickItem(nItemID, symTb);
		}
		return;
	}

	[ClipperCallingConvention(new string[] { "symTB", "oConfig", "lInit" })]
	public virtual void SetConfiguration(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual symTB = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual oConfig = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual lInit = nArgs >= 3 ? args[2] : __Usual._NIL;
		// --find the toolbar
		void* hWndL;
		uint nIndex;
		SEToolBarConfig oC;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		Default(ref lInit, true);
		// --selected toolbar
		if ((IntPtr)(hWndL = this.__FindToolBarHandle((__Symbol)symTB)) != IntPtr.Zero)
		{
			// --find toolbar in config
			if (__Usual.ToObject(oConfig) is SEToolBarConfig)
			{
				oC = (SEToolBarConfig)__Usual.ToObject(oConfig);
				// lInit defaults to true and links the configuration to this toolbar and its
				// handle before storing it.
				if ((bool)lInit)
				{
					oC.Initialize(new __Usual(this), (IntPtr)hWndL);
				}
			}
			else
			{
				oC = null;
			}
			if ((nIndex = this.__GetConfigID(hWndL)) != 0)
			{
				// Passing something other than a configuration removes the toolbar's existing row.
				// A configuration replaces the row or adds a new one.
				if (oC == null)
				{
					ADel(_aConfig, nIndex);
					ASize(_aConfig, ALen(_aConfig) - 1);
				}
				else
				{
					_aConfig[(int)nIndex - 1, 1] = new __Usual(oC);
				}
			}
			else if (oC != null)
			{
				if ((object)_aConfig == null)
				{
					_aConfig = new __Array(new __Usual[0]);
				}
				AAdd(_aConfig, new __Array(new __Usual[] { (IntPtr)hWndL, new __Usual(oC) }));
			}
		}
		return;
	}

	[ClipperCallingConvention(new string[] { "oMenu", "symBandTB" })]
	public virtual VO.Menu SetContextMenu(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual oMenu = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual symBandTB = nArgs >= 2 ? args[1] : __Usual._NIL;
		uint uIndex;
		__Array aCMenu = null;
		__Symbol sSymBand;
		// A band symbol is kept only on a rebar. Otherwise every menu shares the default symbol,
		// so only one context menu is kept.
		if (IsSymbol(symBandTB) && this.__IsRebar)
		{
			sSymBand = (__Symbol)symBandTB;
		}
		else
		{
			sSymBand = default(__Symbol);
		}
		if (__Usual.ToObject(oMenu) is VO.Menu)
		{
			aCMenu = new __Array(new __Usual[] { oMenu, sSymBand });
		}
		// Finds the existing row for this band symbol. A non-menu value deletes it and a menu
		// replaces it.
		uIndex = AScan(this._aContextMenu, new __Usual(new CodeBlock(new Mapper<__Usual, __Usual>(aIt => __Usual.__InexactEquals(((__Array)__Usual.ToObject(aIt))[1], sSymBand)), " {|aIt|aIt[2]=symBand}")));
		if (uIndex != 0)
		{
			if ((object)aCMenu == null)
			{
				ADel(this._aContextMenu, uIndex);
				ASize(this._aContextMenu, ALen(this._aContextMenu) - 1);
			}
			else
			{
				this._aContextMenu[(int)uIndex - 1] = aCMenu;
			}
		}
		else if ((object)aCMenu != null)
		{
			if ((object)this._aContextMenu == null)
			{
				this._aContextMenu = new __Array(new __Usual[] { aCMenu });
			}
			else
			{
				AAdd(this._aContextMenu, aCMenu);
			}
		}
		return (VO.Menu)__Usual.ToObject(oMenu);
	}

	[ClipperCallingConvention(new string[] { "nMenuItemID", "uCommand", "uExtra", "symTB" })]
	public virtual void SetDropDown(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual nMenuItemID = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual uCommand = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual uExtra = nArgs >= 3 ? args[2] : __Usual._NIL;
		__Usual symTB = nArgs >= 4 ? args[3] : __Usual._NIL;
		// --set toolbar dropdown button
		uint dwbutton;
		int iCommand;
		__Symbol sTb;
		__Array aCommand = null;
		// A button command needs an integer command ID, and the toolbar defaults to MAINTOOLBAR.
		if (IsLong(nMenuItemID))
		{
			iCommand = (int)nMenuItemID;
			if (IsSymbol(symTB))
			{
				sTb = (__Symbol)symTB;
			}
			else
			{
				sTb = new __Symbol("MAINTOOLBAR");
			}
			// A NIL command removes the existing row for this button. Anything else replaces the
			// row or appends a new one.
			if (!IsNil(uCommand))
			{
				aCommand = new __Array(new __Usual[] { iCommand, sTb, uCommand, uExtra });
			}
			if ((dwbutton = this.__GetButtonCmd(sTb, iCommand)) != 0)
			{
				// --change button command
				if ((object)aCommand == null)
				{
					ADel(this._aButtonCmd, dwbutton);
					ASize(this._aButtonCmd, ALen(this._aButtonCmd) - 1);
				}
				else
				{
					this._aButtonCmd[(int)dwbutton - 1] = aCommand;
				}
			}
			else if ((object)aCommand != null)
			{
				// --add command
				if ((object)this._aButtonCmd == null)
				{
					this._aButtonCmd = new __Array(new __Usual[] { aCommand });
				}
				else
				{
					AAdd(this._aButtonCmd, aCommand);
				}
			}
		}
		return;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "lEnable", "symTb" })]
	public virtual void SetEnableState(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual nItemID = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lEnable = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual symTb = nArgs >= 3 ? args[2] : __Usual._NIL;
		if ((bool)lEnable)
		{
			this.EnableItem(nItemID, symTb);
		}
		else
		{
			this.DisableItem(nItemID, symTb);
		}
		return;
	}

	[ClipperCallingConvention(new string[] { "kStyle", "lEnable", "symTB" })]
	public override __Usual SetExStyle(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual kStyle = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lEnable = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual symTB = nArgs >= 3 ? args[2] : __Usual._NIL;
		// --manage style
		void* hWndSave;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		// hWnd is pointed at the child toolbar so the base method acts on it, then restored. It is
		// restored even when the toolbar is not found.
		hWndSave = this.hWnd;
		this.hWnd = this.__FindToolBarHandle((__Symbol)symTB);
		if ((IntPtr)this.hWnd != IntPtr.Zero)
		{
			base.SetExStyle(kStyle, lEnable);
		}
		this.hWnd = hWndSave;
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "nRowCount", "symTB" })]
	public virtual bool SetMaxTextRows(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual nRowCount = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual symTB = nArgs >= 2 ? args[1] : __Usual._NIL;
		// --set the maximum text rows that will be displayed for a toolbar
		void* hWndTB;
		// --locate toolbar
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		if ((IntPtr)(hWndTB = this.__FindToolBarHandle((__Symbol)symTB)) != IntPtr.Zero)
		{
			// Values that are not numeric or are negative become 0.
			if (!IsNumeric(nRowCount) || nRowCount < 0)
			{
				nRowCount = 0;
			}
			return SendMessage(hWndTB, TB_SETMAXTEXTROWS, (uint)nRowCount, 0) != 0;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "oMenu", "symToolBar" })]
	public virtual bool SetMenuBar(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual oMenu = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual symToolBar = nArgs >= 2 ? args[1] : __Usual._NIL;
		// --convert menu into popup toolbar buttons
		uint dwBand, dwIndex, dwItem, dwStyle;
		__Symbol symTB;
		void* hWndTB;
		VO.Menu oMnu;
		Dimension sSize;
		// --must be valid toolbar
		if ((IntPtr)hWnd == IntPtr.Zero || !this.__IsRebar)
		{
			return false;
		}
		// --find band
		if (IsSymbol(symToolBar))
		{
			symTB = (__Symbol)symToolBar;
			hWndTB = this.__FindToolBarHandle(symTB);
			// A named toolbar must already be a registered menu bar. dwBand is its 1-based
			// position in _aMenuBar.
			if ((dwBand = this.__MenuBar(hWndTB, 0)) == 0)
			{
				return false;
			}
		}
		else
		{
			if ((object)this._aMenuBar == null)
			{
				return false;
			}
			// --get first
			dwBand = 1;
			hWndTB = (void*)(IntPtr)this._aMenuBar[0];
			symTB = this.__GetNameSym(hWndTB);
		}
		// --remove buttons
		this.__DelButtonCommands(symTB);
		// --add Buttons
		if (__Usual.ToObject(oMenu) is VO.Menu)
		{
			// Button IDs are numbered in blocks of 100 per menu bar. On the first menu bar, "File"
			// and "Edit" become buttons 100 and 101, with extra values 1 and 2.
			dwBand = dwBand * 100;
			oMnu = (VO.Menu)__Usual.ToObject(oMenu);
			void* hMenu;
			hMenu = oMnu.Handle();
			dwItem = (uint)GetMenuItemCount(hMenu);
			dwIndex = 1;
			while (dwIndex <= dwItem)
			{
				__Psz pszText;
				uint dwLen;
				// --get menu text length
				dwLen = (uint)GetMenuString(hMenu, dwIndex - 1, default(__Psz), 0, MF_BYPOSITION);
				if (dwLen != 0)
				{
					// --get text
					pszText = new __Psz(MemAlloc(dwLen + 1));
					if (pszText != default(__Psz))
					{
						GetMenuString(hMenu, dwIndex - 1, pszText, (int)dwLen + 1, MF_BYPOSITION);
						// --add dropdown button
						this.AppendItem(-2, dwBand, __Usual._NIL, __Usual._NIL, Psz2String(pszText), __Usual._NIL, __Usual._NIL, TBSTYLE_DROPDOWN + TBSTYLE_AUTOSIZE, symTB);
						MemFree((IntPtr)(void*)pszText);
						// --add command
						this.SetDropDown(dwBand, new __Usual(oMnu), dwIndex, symTB);
						dwBand++;
					}
				}
				dwIndex++;
			}
			// --get toolbar size
			sSize = this.GetSize(symTB, true);
			dwStyle = (uint)this.GetBandStyle((IntPtr)hWndTB);
			// With a chevron the minimum width is 0 so the band can shrink; otherwise the band
			// keeps the full button width.
			if ((dwStyle & RBBS_USECHEVRON) == RBBS_USECHEVRON)
			{
				this.SetBandSize(symTB, 0, sSize.Height, __Usual._NIL, sSize.Width);
			}
			else
			{
				this.SetBandSize(symTB, sSize.Width, sSize.Height, __Usual._NIL, sSize.Width);
			}
			VO.Window oWnd;
			if ((object)(oWnd = this.oParent as VO.Window) != null)
			{
				// ---transfer menu accelerators to owner
				if (__Usual.__InexactEquals(oWnd.Accelerator, new __Usual((object)null)))
				{
					oWnd.Accelerator = oMnu.Accelerator;
				}
			}
		}
		return true;
	}

	[ClipperCallingConvention(new string[] { "nHorizontal", "nVertical", "symTB" })]
	public virtual uint SetPadding(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual nHorizontal = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual nVertical = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual symTB = nArgs >= 3 ? args[2] : __Usual._NIL;
		void* hWndTB;
		ushort uH, uV;
		uint dwPad = 0;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		if ((IntPtr)(hWndTB = this.__FindToolBarHandle((__Symbol)symTB)) != IntPtr.Zero)
		{
			// The previous padding is returned. A missing value keeps the matching half. Example:
			// current horizontal 7 and vertical 6, with horizontal 10 given, sets MakeLong(10, 6).
			dwPad = (uint)SendMessage(hWndTB, TB_GETPADDING, 0, 0);
			if (IsNumeric(nHorizontal))
			{
				uH = (ushort)nHorizontal;
			}
			else
			{
				uH = XSharp.Core.Functions.LoWord(dwPad);
			}
			if (IsNumeric(nVertical))
			{
				uV = (ushort)nVertical;
			}
			else
			{
				uV = XSharp.Core.Functions.HiWord(dwPad);
			}
			SendMessage(hWndTB, TB_SETPADDING, 0, XSharp.Core.Functions.MakeLong(uH, uV));
		}
		return dwPad;
	}

	[ClipperCallingConvention(new string[] { "kStyle", "lEnable" })]
	public virtual void SetReBarStyle(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual kStyle = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lEnable = nArgs >= 2 ? args[1] : __Usual._NIL;
		// --set the style of the rebar
		if ((IntPtr)hWnd != IntPtr.Zero && this.__IsRebar)
		{
			// Calls base.SetStyle directly, not the override, so the style applies to the rebar
			// window itself and not to a child toolbar.
			base.SetStyle(kStyle, lEnable);
		}
		return;
	}

	[ClipperCallingConvention(new string[] { "kStyle", "lEnable", "symTB" })]
	public override __Usual SetStyle(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual kStyle = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lEnable = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual symTB = nArgs >= 3 ? args[2] : __Usual._NIL;
		void* hWndSave;
		// --manage style
		if ((IntPtr)hWnd == IntPtr.Zero)
		{
			return base.SetStyle(kStyle, lEnable);
		}
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		hWndSave = this.hWnd;
		this.hWnd = this.__FindToolBarHandle((__Symbol)symTB);
		if ((IntPtr)this.hWnd != IntPtr.Zero)
		{
			base.SetStyle(kStyle, lEnable);
		}
		this.hWnd = hWndSave;
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "kStyle", "lEnable", "symTB" })]
	public virtual void SetTBExStyle(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual kStyle = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lEnable = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual symTB = nArgs >= 3 ? args[2] : __Usual._NIL;
		void* hWndTB;
		uint dwCache;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		// ---locate toolbar
		if ((IntPtr)(hWndTB = this.__FindToolBarHandle((__Symbol)symTB)) != IntPtr.Zero)
		{
			// ---style flag
			dwCache = (uint)SendMessage(hWndTB, TB_GETEXTENDEDSTYLE, 0, 0);
			// A non-logical lEnable counts as true and sets the flags.
			if (!IsLogic(lEnable) || (bool)lEnable)
			{
				dwCache = dwCache | (uint)kStyle;
			}
			else
			{
				dwCache = dwCache & ~(uint)kStyle;
			}
			SendMessage(hWndTB, TB_SETEXTENDEDSTYLE, 0, (int)dwCache);
		}
		return;
	}

	[ClipperCallingConvention(new string[] { "kStyle", "lEnable", "symTB" })]
	public virtual void SetTBStyle(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual kStyle = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lEnable = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual symTB = nArgs >= 3 ? args[2] : __Usual._NIL;
		// --set style of toolbar window
		void* hWndTB;
		uint dwStyle;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		if ((IntPtr)(hWndTB = this.__FindToolBarHandle((__Symbol)symTB)) != IntPtr.Zero)
		{
			dwStyle = (uint)SendMessage(hWndTB, TB_GETSTYLE, 0, 0);
			// As in SetTBExStyle, a missing lEnable sets the bits.
			if (!IsLogic(lEnable) || (bool)lEnable)
			{
				dwStyle = (uint)kStyle | dwStyle;
			}
			else
			{
				dwStyle = dwStyle & ~(uint)kStyle;
			}
			SendMessage(hWndTB, TB_SETSTYLE, 0, (int)dwStyle);
		}
		return;
	}

	[ClipperCallingConvention(new string[] { "uBand", "lShow" })]
	public override __Usual ShowBand(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual uBand = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual lShow = nArgs >= 2 ? args[1] : __Usual._NIL;
		// --Show or Hide a band
		int liIndex;
		_winREBARBANDINFO sRbBand;
		Default(ref lShow, true);
		liIndex = this.__FindBandIndex(uBand, &sRbBand);
		if (liIndex >= 0)
		{
			// lShow defaults to true. A nonzero result from RB_SHOWBAND counts as success.
			return SendMessage(hWnd, RB_SHOWBAND, (uint)liIndex, (int)lShow) > 0;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "nButtonID", "oMenu", "nMenuIndex", "symTB" })]
	public virtual void ShowButtonMenu(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual nButtonID = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual oMenu = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual nMenuIndex = nArgs >= 3 ? args[2] : __Usual._NIL;
		__Usual symTB = nArgs >= 4 ? args[3] : __Usual._NIL;
		// --Show the ButtonMenu for a button or Use click button
		uint uCmd;
		uint dwIndex;
		void* hWndTB, hWndMenu;
		_winTPMPARAMS sTPM = default(_winTPMPARAMS);
		// --calculate params
		uCmd = (uint)nButtonID;
		Default(ref symTB, new __Symbol("MAINTOOLBAR"));
		hWndTB = this.__FindToolBarHandle((__Symbol)symTB);
		// --get location of button
		uCmd = (uint)nButtonID;
		// TB_GETRECT takes the command ID. If it fails, no menu is shown.
		if (SendMessage(hWndTB, TB_GETRECT, uCmd, (int)(&sTPM.rcExclude)) != 0)
		{
			// --convert to screen coords
			ClientToScreen(hWndTB, (_winPOINT*)(&sTPM.rcExclude));
			ClientToScreen(hWndTB, (_winPOINT*)(&sTPM.rcExclude.right));
			// --find params
			if (IsPtr(nMenuIndex))
			{
				hWndMenu = (void*)(IntPtr)nMenuIndex;
			}
			else
			{
				if (IsLong(nMenuIndex) && nMenuIndex > 0)
				{
					dwIndex = (uint)(nMenuIndex - 1);
				}
				else
				{
					dwIndex = 0;
				}
				hWndMenu = GetSubMenu(((VO.Menu)__Usual.ToObject(oMenu)).Handle(), (int)dwIndex);
			}
			// --popup button menu
			if ((IntPtr)hWndMenu != IntPtr.Zero)
			{
				sTPM.cbSize = (uint)sizeof(_winTPMPARAMS);
				// The menu opens at the button's bottom-left corner. rcExclude keeps it from
				// covering the button, and the owner window receives its command.
				TrackPopupMenuEx(hWndMenu, TPM_RIGHTBUTTON, sTPM.rcExclude.left, sTPM.rcExclude.bottom, this.OwnerHandle, &sTPM);
			}
		}
	}
}
