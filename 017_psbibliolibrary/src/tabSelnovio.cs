/*
 * Tab control that keeps its own list of disabled tab symbols. Clicks on those tabs are swallowed,
 * and the tab is redrawn when its state changes. Key codes listed in _aKeys move the selection to
 * the first, next, previous or last enabled tab, through SearchTab. Each aPages row holds a tab
 * symbol in its first column. Its second column holds either a number compared with native tab
 * indexes or a page object made by CreatePage. Disable and DeleteTab keep _aSymDisable in step
 * with the tabs, so a tab is enabled exactly when its symbol is absent from that list.
 */
using System;
using XSharp;
using Functions = brirevex.Functions;

public unsafe partial class tabSelnovio : VO.TabControl
{
	/// <summary>
	/// TCIF_TEXT makes the TC_ITEM calls use only the pszText and cchTextMax fields.
	/// </summary>
	private const uint TCIF_TEXT = 0x0001;
	private const int WM_KEYDOWN = 0x0100;
	private const int WM_LBUTTONDOWN = 0x0201;

	/// <summary>
	/// Navigation styles for SearchTab; the second column of each _aKeys row holds one of them.
	/// </summary>
	private const int SK_FIRST = 1;
	private const int SK_NEXT = 2;
	private const int SK_PREV = 3;
	private const int SK_LAST = 4;

	/// <summary>
	/// Rows of key code and SK_ style; Dispatch compares the first column with wParam on
	/// WM_KEYDOWN.
	/// </summary>
	protected __Array _aKeys;
	/// <summary>
	/// Flat array of disabled tab symbols; Disable checks for the symbol first, so none appears
	/// twice.
	/// </summary>
	protected __Array _aSymDisable;
	protected __Symbol _symCurrentTab;

	public virtual __Usual CurrentPage
	{
		set { oCurrentPage = (VO.Window)__Usual.ToObject(value); }
	}

	public virtual __Usual CurrentTab
	{
		get { return _symCurrentTab; }
		set { _symCurrentTab = (__Symbol)value; }
	}

	public override __Array Pages
	{
		get { return aPages; }
	}

	private static __Usual Arg(__Usual[] args, int index)
	{
		return args != null && args.Length > index ? args[index] : __Usual._NIL;
	}

	/// <summary>
	/// Linear search of the first column; returns a 1-based row number, or 0 when no row matches.
	/// </summary>
	private static uint ScanFirstColumn(__Array array, __Usual value)
	{
		uint count = XSharp.RT.Functions.ALen(array);
		for (uint i = 1; i <= count; i++)
		{
			if (array[(int)i - 1, 0] == value)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Same search over a flat array: 1-based position, or 0 when absent.
	/// </summary>
	private static uint ScanValue(__Array array, __Usual value)
	{
		uint count = XSharp.RT.Functions.ALen(array);
		for (uint i = 1; i <= count; i++)
		{
			if (array[(int)i - 1] == value)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Removes the native tab first and its aPages row only if that succeeded. Numeric
	/// second-column values above the deleted index are lowered by one to stay aligned. For
	/// example, deleting native index 1 turns a stored 2 into 1.
	/// </summary>
	public virtual __Usual myDeleteTab(params __Usual[] args)
	{
		__Usual symTabName = Arg(args, 0);
		uint dwIndex;
		int i, n, nMax;
		bool lSuccess = false;

		i = __GetIndexFromSymbol((__Symbol)symTabName);
		if (i != -1)
		{
			lSuccess = VOWin32APILibrary.Functions.TabCtrl_DeleteItem(Handle(), i);
			if (lSuccess)
			{
				dwIndex = ScanFirstColumn(aPages, symTabName);
				if (dwIndex != 0)
				{
					XSharp.RT.Functions.ADel(aPages, dwIndex);
					// ADel shifts the later rows up and leaves a NIL last slot; shrinking by one
					// drops it.
					nMax = (int)XSharp.RT.Functions.ALen(aPages) - 1;
					XSharp.RT.Functions.ASize(aPages, (uint)nMax);
					for (n = 1; n <= nMax; n++)
					{
						__Array row = (__Array)aPages[n - 1];
						if (XSharp.RT.Functions.IsNumeric(row[1]) && row[1] > i)
						{
							row[1] = row[1] - 1;
						}
					}
					// After a deletion the selection always goes back to the first tab and its
					// page gets focus.
					if (TabCount > 0)
					{
						VOWin32APILibrary.Functions.TabCtrl_SetCurSel(Handle(), 0u);
						__FocusPage(0);
					}
				}
			}
		}
		return lSuccess;
	}

	/// <summary>
	/// Non-symbols and symbols not in the list are ignored.
	/// </summary>
	public virtual __Usual _RemoveDisable(params __Usual[] args)
	{
		__Usual symItem = Arg(args, 0);
		uint dwIndex;

		if (XSharp.RT.Functions.IsSymbol(symItem))
		{
			dwIndex = ScanValue(_aSymDisable, symItem);
			if (dwIndex > 0)
			{
				XSharp.RT.Functions.ADel(_aSymDisable, dwIndex);
				XSharp.RT.Functions.ASize(_aSymDisable, XSharp.RT.Functions.ALen(_aSymDisable) - 1u);
			}
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Invalidates only that tab's rectangle so the next paint redraws it in its current enabled or
	/// disabled look.
	/// </summary>
	public virtual unsafe __Usual _UpdateTabBar(params __Usual[] args)
	{
		__Usual symItem = Arg(args, 0);
		VO._winRECT TabRect = default;

		VOWin32APILibrary.Functions.TabCtrl_GetItemRect(Handle(), __GetIndexFromSymbol((__Symbol)symItem), &TabRect);

		VOWin32APILibrary.Functions.InvalidateRect(Handle(), &TabRect, true);

		return __Usual._NIL;
	}

	/// <summary>
	/// A NIL or empty caption leaves the tab unchanged and returns false. The text is copied into
	/// an allocated buffer that is freed right after TabCtrl_SetItem.
	/// </summary>
	public virtual unsafe __Usual ChangeTabText(params __Usual[] args)
	{
		__Usual symTabName = Arg(args, 0);
		__Usual cCaption = Arg(args, 1);
		int dwIndex;
		bool lSuccess = false;
		__Psz Caption;
		VO._winTC_ITEM r = default;

		dwIndex = __GetIndexFromSymbol((__Symbol)symTabName);
		if (dwIndex != -1)
		{
			if (!XSharp.RT.Functions.IsNil(cCaption) && __Usual.__InexactNotEquals((__Usual)"", cCaption))
			{
				Caption = new XSharp.__Psz(XSharp.RT.Functions.StringAlloc((string)cCaption));
				r.mask = TCIF_TEXT;
				r.cchTextMax = 128;
				r.pszText = Caption;
				lSuccess = VOWin32APILibrary.Functions.TabCtrl_SetItem(Handle(), dwIndex, &r);
				XSharp.RT.Functions.MemFree((IntPtr)(void*)Caption);
			}
		}
		return lSuccess;
	}

	/// <summary>
	/// Builds the page through CreatePage when no page object is stored or the stored one's class
	/// name is WINDOW.
	/// </summary>
	public virtual __Usual CheckPage(params __Usual[] args)
	{
		__Usual symTab = Arg(args, 0);
		if (__Usual.ToObject(GetPageSym(symTab)) == null
			|| XSharp.RT.Functions.ClassName(__Usual.ToObject(GetPageSym(symTab))) == new __Symbol("WINDOW"))
		{
			CreatePage(symTab, Owner);
		}
		return __Usual._NIL;
	}

	public virtual __Usual CreatePage(params __Usual[] args)
	{
		__Usual symPage = Arg(args, 0);
		__Usual oOwner = Arg(args, 1);
		uint dwIndex;

		// Instantiates the class named by the symbol with the given owner and stores it in that
		// row's second column; an unknown symbol does nothing.
		dwIndex = ScanFirstColumn(aPages, symPage);
		if (dwIndex > 0)
		{
			aPages[(int)dwIndex - 1, 1] = new __Usual(XSharp.RT.Functions.CreateInstance(symPage, oOwner, 0));
		}
		return __Usual._NIL;
	}

	public override __Usual DeleteAllTabs(params __Usual[] args)
	{
		bool lSuccess;
		lSuccess = (bool)base.DeleteAllTabs();
		if (lSuccess)
		{
			// Cleared only when the base call succeeded, so a failed delete keeps the disabled
			// states.
			_aSymDisable = new __Array(new __Usual[0]);
		}
		return lSuccess;
	}

	public override __Usual DeleteTab(params __Usual[] args)
	{
		__Usual symItem = Arg(args, 0);
		bool lSuccess = false;
		if (XSharp.RT.Functions.IsSymbol(symItem))
		{
			lSuccess = (bool)base.DeleteTab(symItem);
			if (lSuccess)
			{
				// Dropping the symbol means a later tab with the same symbol starts enabled.
				_RemoveDisable(symItem);
			}
		}
		return lSuccess;
	}

	/// <summary>
	/// If the tab being disabled is selected, the selection moves to the first enabled tab;
	/// otherwise only its rectangle is repainted.
	/// </summary>
	public override __Usual Disable(params __Usual[] args)
	{
		__Usual symItem = Arg(args, 0);
		if (XSharp.RT.Functions.IsSymbol(symItem) && ScanValue(_aSymDisable, symItem) == 0)
		{
			XSharp.RT.Functions.AAdd(_aSymDisable, symItem);
			if (SelectedTab == symItem)
			{
				SelectTab(SearchTab(SK_FIRST));
			}
			else
			{
				_UpdateTabBar(symItem);
			}
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Disables every page except symItem, which defaults to the selected tab.
	/// </summary>
	public virtual __Usual DisableAllEx(params __Usual[] args)
	{
		__Usual symItem = Arg(args, 0);
		XSharp.RT.Functions.Default(ref symItem, SelectedTab);
		uint i;
		uint nCount = XSharp.RT.Functions.ALen(aPages);
		for (i = 1; i <= nCount; i++)
		{
			if (__Usual.__InexactNotEquals(aPages[(int)i - 1, 0], symItem))
			{
				Disable(aPages[(int)i - 1, 0]);
			}
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Returning 1 stops the base handler from seeing the event. A mapped key is handled only when
	/// the selected tab has a valid index. The selection then moves by the mapped SK_ style, and
	/// focus returns to the control. A left click on a disabled tab is swallowed so it cannot be
	/// selected.
	/// </summary>
	public override __Usual Dispatch(params __Usual[] args)
	{
		__Usual oEvent = Arg(args, 0);
		__Symbol symbol;
		__Symbol symSelected;
		uint i;

		if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "message") == WM_KEYDOWN)
		{
			symbol = (__Symbol)SelectedTab;
			symSelected = symbol;
			if (__GetIndexFromSymbol(symSelected) != -1)
			{
				i = ScanFirstColumn(_aKeys, XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "wParam"));
				if (i > 0)
				{
					symbol = (__Symbol)SearchTab(_aKeys[(int)i - 1, 1]);
					if (symbol != symSelected)
					{
						SelectTab(symbol);
					}
					VOWin32APILibrary.Functions.SetFocus(Handle());
					return 1;
				}
			}
		}
		else if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "message") == WM_LBUTTONDOWN)
		{
			uint lParam = (uint)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "lParam");
			// lParam packs the click position: low word x, high word y.
			VO.Point p = new VO.Point((int)XSharp.Core.Functions.LoWord(lParam), (int)XSharp.Core.Functions.HiWord(lParam));
			symbol = (__Symbol)GetSymItemFromPos(new __Usual(p));
			if (!(bool)IsEnabled(symbol))
			{
				return 1;
			}
		}
		return base.Dispatch(oEvent);
	}

	public override __Usual Enable(params __Usual[] args)
	{
		__Usual symItem = Arg(args, 0);
		if (XSharp.RT.Functions.IsSymbol(symItem))
		{
			_RemoveDisable(symItem);
			_UpdateTabBar(symItem);
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Mirror of DisableAllEx: enables every page except symItem, which defaults to the selected
	/// tab.
	/// </summary>
	public virtual __Usual EnableAllEx(params __Usual[] args)
	{
		__Usual symItem = Arg(args, 0);
		XSharp.RT.Functions.Default(ref symItem, SelectedTab);
		uint i;
		uint nCount = XSharp.RT.Functions.ALen(aPages);
		for (i = 1; i <= nCount; i++)
		{
			if (__Usual.__InexactNotEquals(aPages[(int)i - 1, 0], symItem))
			{
				Enable(aPages[(int)i - 1, 0]);
			}
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Disabled tabs are drawn after the base painting so their look is laid over the standard one.
	/// </summary>
	public override __Usual Expose(params __Usual[] args)
	{
		__Usual oEvent = Arg(args, 0);
		base.Expose(oEvent);
		_DrawDisabledItems();
		return __Usual._NIL;
	}

	public virtual __Usual GetPageNum(params __Usual[] args)
	{
		__Usual nPage = Arg(args, 0);
		// Page numbers are 1-based; the native index is 0-based.
		return new __Usual((object)__GetPageFromIndex((int)(nPage - 1)));
	}

	public virtual __Usual GetPageSym(params __Usual[] args)
	{
		__Usual symPage = Arg(args, 0);
		return new __Usual((object)__GetPageFromIndex(__GetIndexFromSymbol((__Symbol)symPage)));
	}

	/// <summary>
	/// Hit-tests a POINT in control coordinates; returns an empty symbol for any other argument or
	/// when no tab is under the point.
	/// </summary>
	public virtual unsafe __Usual GetSymItemFromPos(params __Usual[] args)
	{
		__Usual oPoint = Arg(args, 0);
		int wItem;
		VO._winTC_HITTESTINFO Custom = default;
		__Symbol symItem = default;

		if (XSharp.RT.Functions.IsInstanceOf(__Usual.ToObject(oPoint), "POINT"))
		{
			Custom.pt.x = (int)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oPoint), "x");
			Custom.pt.y = (int)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oPoint), "y");
			wItem = VOWin32APILibrary.Functions.TabCtrl_HitTest(Handle(), &Custom);
			if (wItem > -1)
			{
				symItem = __GetSymbolFromIndex(wItem);
			}
		}

		return symItem;
	}

	/// <summary>
	/// Reads at most 128 characters into a buffer prefilled with 128 spaces; an unknown symbol
	/// gives "".
	/// </summary>
	public virtual unsafe __Usual GetTabText(params __Usual[] args)
	{
		__Usual symTabName = Arg(args, 0);
		int i;
		string cExit = "";
		__Psz Caption;
		VO._winTC_ITEM r = default;
		i = __GetIndexFromSymbol((__Symbol)symTabName);
		if (i != -1)
		{
			Caption = new XSharp.__Psz(XSharp.RT.Functions.StringAlloc(XSharp.Core.Functions.Space(128u)));
			r.mask = TCIF_TEXT;
			r.cchTextMax = 128;
			r.pszText = Caption;
			Functions.TabCtrl_GetItem(Handle(), i, &r);
			cExit = XSharp.RT.Functions.Psz2String(Caption);
			XSharp.RT.Functions.MemFree((IntPtr)(void*)Caption);
		}
		return cExit;
	}

	/// <summary>
	/// Anything that is not a symbol counts as disabled.
	/// </summary>
	public override __Usual IsEnabled(params __Usual[] args)
	{
		__Usual symItem = Arg(args, 0);
		bool lEnabled = false;
		if (XSharp.RT.Functions.IsSymbol(symItem) && ScanValue(_aSymDisable, symItem) == 0)
		{
			lEnabled = true;
		}
		return lEnabled;
	}

	/// <summary>
	/// Runs only with numeric width and height. After the base resize, each tab's text is read and
	/// written back, then the selected tab is selected again.
	/// </summary>
	public override __Usual PadTabs(params __Usual[] args)
	{
		__Usual nWidth = Arg(args, 0);
		__Usual nHeight = Arg(args, 1);
		uint i;
		if (XSharp.RT.Functions.IsNumeric(nWidth) && XSharp.RT.Functions.IsNumeric(nHeight))
		{
			base.PadTabs(nWidth, nHeight);
			uint nTabs = (uint)TabCount;
			for (i = 1; i <= nTabs; i++)
			{
				ChangeTabText(aPages[(int)i - 1, 0], GetTabText(aPages[(int)i - 1, 0]));
			}
			SelectTab(SelectedTab);
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Returns the symbol of an enabled tab for the given style, SK_FIRST by default; a non-numeric
	/// style returns an empty symbol.
	/// </summary>
	public virtual __Usual SearchTab(params __Usual[] args)
	{
		__Usual kStyle = Arg(args, 0);
		uint i;
		uint lIndex = 0, lLast = 0;
		__Symbol symCurrentTab = default;
		XSharp.RT.Functions.Default(ref kStyle, SK_FIRST);
		if (XSharp.RT.Functions.IsNumeric(kStyle))
		{
			uint kTotal;
			int currentIndex;
			kTotal = (uint)TabCount;
			__Symbol symSelected = (__Symbol)SelectedTab;
			// currentIndex is the selected tab's 1-based position, matching the aPages row
			// numbers.
			currentIndex = __GetIndexFromSymbol(symSelected) + 1;

			if (kStyle == SK_FIRST)
			{
				// If the first tab is disabled, the scan goes forward over all tabs from position
				// 1.
				if (!(bool)IsEnabled(symCurrentTab = __GetSymbolFromIndex(0)))
				{
					symCurrentTab = default;
					kStyle = SK_NEXT;
					lIndex = 1;
					lLast = kTotal;
				}
			}
			else if (kStyle == SK_LAST)
			{
				if (!(bool)IsEnabled(symCurrentTab = __GetSymbolFromIndex((int)(kTotal - 1))))
				{
					symCurrentTab = default;
					kStyle = SK_PREV;
					lIndex = kTotal;
					lLast = 1;
				}
			}
			else if (kStyle == SK_NEXT)
			{
				// Example: with 4 tabs and the 2nd selected, the scan starts at 3. If tab 3 is
				// disabled it is skipped and tab 4 is returned.
				if (currentIndex + 1 > kTotal)
				{
					currentIndex = (int)kTotal;
				}
				else
				{
					currentIndex = currentIndex + 1;
				}
				lIndex = (uint)currentIndex;
				lLast = kTotal;
			}
			else if (kStyle == SK_PREV)
			{
				if (currentIndex - 1 < 1)
				{
					currentIndex = 1;
				}
				else
				{
					currentIndex = currentIndex - 1;
				}
				lIndex = (uint)currentIndex;
				lLast = 1;
			}

			// Direction comes from comparing lIndex with lLast. When they are equal, for example
			// SK_NEXT with the last of 3 tabs selected (3 and 3), the downward loop checks only
			// that one tab.
			if (XSharp.RT.Functions.InList(kStyle, SK_NEXT, SK_PREV))
			{
				if (lLast > lIndex)
				{
					for (i = lIndex; i <= lLast; i++)
					{
						symCurrentTab = (__Symbol)aPages[(int)i - 1, 0];
						if ((bool)IsEnabled(symCurrentTab))
						{
							break;
						}
						symCurrentTab = default;
					}
				}
				else
				{
					for (i = lIndex; i >= lLast; i--)
					{
						symCurrentTab = (__Symbol)aPages[(int)i - 1, 0];
						if ((bool)IsEnabled(symCurrentTab))
						{
							break;
						}
						symCurrentTab = default;
					}
				}
			}

			// If no enabled tab is found, the current selection is kept.
			if (symCurrentTab == default(__Symbol))
			{
				symCurrentTab = symSelected;
			}
		}
		return symCurrentTab;
	}
}
