/*
 * Extends the tab control with per-tab disabling, keyboard navigation and pages that are created
 * on first selection. Disabled tabs are kept as symbols in _aSymDisable: Disable, Enable,
 * DeleteTab and DeleteAllTabs keep that list in step with the tabs, IsEnabled reads it, and
 * SearchTab uses it to pick a usable tab. Dispatch ignores clicks on disabled tabs and turns keys
 * listed in _aKeys into SearchTab moves. A tab can be appended without a page window; SelectTab
 * then calls CheckPage, which creates an instance of the class named by the tab symbol before the
 * base class shows it.
 */
using System;
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Win32 = VOWin32APILibrary.Functions;

public unsafe partial class tabStandard : VO.TabControl
{
	/// <summary>
	/// Rows of key bindings: Dispatch compares the first element with the key code of a key press
	/// and passes the second element to SearchTab as its style.
	/// </summary>
	protected __Array _aKeys;
	/// <summary>
	/// Symbols of disabled tabs, each held at most once because Disable adds only after a failed
	/// scan.
	/// </summary>
	protected __Array _aSymDisable;

	protected __Symbol _symCurrentTab;

	/// <summary>
	/// Removes one symbol from the disabled list; ADel leaves an empty last slot, so the array is
	/// then shrunk by one to keep ALen equal to the number of disabled tabs.
	/// </summary>
	public virtual __Usual _RemoveDisable(params __Usual[] args)
	{
		__Usual symItem = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		uint nPos;

		if (RT.IsSymbol(symItem))
		{
			nPos = RT.AScan(_aSymDisable, new CodeBlock(new ValueTransform<__Usual, __Usual>(a => a == symItem), " { | a | a == symItem }"));
			if (nPos > 0)
			{
				RT.ADel(_aSymDisable, nPos);
				RT.ASize(_aSymDisable, RT.ALen(_aSymDisable) - 1);
			}
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Repaints only the rectangle of the given tab, erasing its background, so a change in its
	/// enabled state shows without redrawing the whole control.
	/// </summary>
	public virtual unsafe __Usual _UpdateTabBar(params __Usual[] args)
	{
		__Usual symItem = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		_winRECT oSize;

		Win32.TabCtrl_GetItemRect(this.Handle(), __GetIndexFromSymbol((__Symbol)symItem), &oSize);
		Win32.InvalidateRect(this.Handle(), &oSize, true);
		return __Usual._NIL;
	}

	/// <summary>
	/// Sets a tab caption through a native string buffer that is freed right after the control
	/// call; it returns false when the symbol is not a tab or the caption is NIL or empty.
	/// </summary>
	public virtual unsafe __Usual ChangeTabText(params __Usual[] args)
	{
		__Usual symTabName = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Usual cCaption = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
		int nIndex;
		__Psz psz;
		_winTC_ITEM tcitem;
		bool lResult = false;
		nIndex = __GetIndexFromSymbol((__Symbol)symTabName);
		if (nIndex != -1 && !RT.IsNil(cCaption) && __Usual.__InexactNotEquals("", cCaption))
		{
			psz = (__Psz)RT.StringAlloc((string)cCaption);
			tcitem.mask = Win32.TCIF_TEXT;
			tcitem.cchTextMax = 128;
			tcitem.pszText = psz;
			lResult = Win32.TabCtrl_SetItem(this.Handle(), nIndex, &tcitem);
			RT.MemFree((IntPtr)(void*)psz);
		}
		return lResult;
	}

	/// <summary>
	/// The disabled list is cleared only if the base call reports success, so a failed delete keeps
	/// the old disabled states.
	/// </summary>
	public override __Usual DeleteAllTabs(params __Usual[] args)
	{
		bool lResult;
		lResult = (bool)base.DeleteAllTabs();
		if (lResult)
		{
			_aSymDisable = new __Array(new __Usual[0]);
		}
		return lResult;
	}

	/// <summary>
	/// Non-symbol arguments return false without calling the base class; after a successful delete
	/// the symbol is also dropped from the disabled list so a later tab with the same symbol starts
	/// enabled.
	/// </summary>
	public override __Usual DeleteTab(params __Usual[] args)
	{
		__Usual symItem = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		bool lResult = false;
		if (RT.IsSymbol(symItem))
		{
			lResult = (bool)base.DeleteTab(symItem);
			if (lResult)
			{
				this._RemoveDisable(symItem);
			}
		}
		return lResult;
	}

	/// <summary>
	/// Disabling the selected tab moves the selection to the first enabled tab, because SearchTab
	/// style 1 skips disabled tabs.
	/// </summary>
	public override __Usual Disable(params __Usual[] args)
	{
		__Usual symItem = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		if (RT.IsSymbol(symItem) &&
			RT.AScan(_aSymDisable, new CodeBlock(new ValueTransform<__Usual, __Usual>(a => a == symItem), " { | a | a == symItem }")) == 0)
		{
			RT.AAdd(_aSymDisable, symItem);
			if (this.SelectedTab == symItem)
			{
				this.SelectTab(this.SearchTab(1));
			}
			else
			{
				this._UpdateTabBar(symItem);
			}
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Disables every page except the given symbol, or except the selected tab when no symbol is
	/// passed; aPages column one holds the tab symbols.
	/// </summary>
	public virtual __Usual DisableAllEx(params __Usual[] args)
	{
		__Usual symItem = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		uint i;
		if (RT.IsNil(symItem))
		{
			symItem = this.SelectedTab;
		}
		// Rows of aPages are numbered from 1 here and converted to 0-based indexes when read.
		for (i = 1; i <= RT.ALen(aPages); i++)
		{
			if (__Usual.__InexactNotEquals(aPages[(int)i - 1, 0], symItem))
			{
				this.Disable(aPages[(int)i - 1, 0]);
			}
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Returns 1 to mark an event handled; any other event, or a key with no binding, goes on to
	/// the base class.
	/// </summary>
	public override __Usual Dispatch(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Symbol symSelected;
		uint nposKey;

		// Activate keyboard input
		if (RT.IVarGet(__Usual.ToObject(oEvent), "message") == Win32.WM_KEYDOWN)
		{
			symSelected = (__Symbol)this.SelectedTab;
			// Key bindings act only while the selected tab is found in the control.
			if (__GetIndexFromSymbol(symSelected) != -1)
			{
				nposKey = RT.AScan(_aKeys, new CodeBlock(new ValueTransform<__Usual, __Usual>(a => ((IIndexer)a)[0] == RT.IVarGet(__Usual.ToObject(oEvent), "wParam")), " { | a | , a[1] == oEvent:wParam }"));
				if (nposKey > 0)
				{
					symSelected = (__Symbol)this.SearchTab(_aKeys[(int)nposKey - 1, 1]);
					if (symSelected != (__Symbol)this.SelectedTab)
					{
						this.SelectTab(symSelected);
					}
					// Focus goes back to the control even when the bound key leaves the selection
					// unchanged.
					Win32.SetFocus(this.Handle());
					return 1;
				}
			}
		}
		// Handle clicks on disabled tab
		else if (RT.IVarGet(__Usual.ToObject(oEvent), "message") == Win32.WM_LBUTTONDOWN)
		{
			// For mouse messages lParam carries the x coordinate in its low word and y in its high
			// word; the hit test turns them into a tab symbol.
			symSelected = (__Symbol)this.GetSymItemFromPos(new VO.Point(
				Core.LoWord((uint)RT.IVarGet(__Usual.ToObject(oEvent), "lParam")),
				Core.HiWord((uint)RT.IVarGet(__Usual.ToObject(oEvent), "lParam"))));
			if (!(bool)this.IsEnabled(symSelected))
			{
				return 1;
			}
		}

		return base.Dispatch(oEvent);
	}

	public override __Usual Enable(params __Usual[] args)
	{
		__Usual symItem = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		if (RT.IsSymbol(symItem))
		{
			this._RemoveDisable(symItem);
			this._UpdateTabBar(symItem);
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Enables every page except the given symbol, or except the selected tab when none is given;
	/// that one tab keeps its current state.
	/// </summary>
	public virtual __Usual EnableAllEx(params __Usual[] args)
	{
		__Usual symItem = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		uint i;
		if (RT.IsNil(symItem))
		{
			symItem = this.SelectedTab;
		}
		for (i = 1; i <= RT.ALen(aPages); i++)
		{
			if (__Usual.__InexactNotEquals(aPages[(int)i - 1, 0], symItem))
			{
				this.Enable(aPages[(int)i - 1, 0]);
			}
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// The disabled items are drawn after the base painting.
	/// </summary>
	public override __Usual Expose(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		base.Expose(oEvent);
		this._DrawDisabledItems();
		return __Usual._NIL;
	}

	/// <summary>
	/// Only POINT instances are hit tested; a point on no tab, or any other argument, returns an
	/// empty symbol.
	/// </summary>
	public virtual unsafe __Usual GetSymItemFromPos(params __Usual[] args)
	{
		__Usual oPoint = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		_winTC_HITTESTINFO tc_hit = default;
		int nPage;
		__Symbol xRet = default;
		if (RT.IsInstanceOf(__Usual.ToObject(oPoint), "POINT"))
		{
			tc_hit.pt.x = (int)RT.IVarGet(__Usual.ToObject(oPoint), "x");
			tc_hit.pt.y = (int)RT.IVarGet(__Usual.ToObject(oPoint), "y");
			nPage = Win32.TabCtrl_HitTest(this.Handle(), &tc_hit);
			if (nPage > -1)
			{
				xRet = __GetSymbolFromIndex(nPage);
			}
		}
		return xRet;
	}

	/// <summary>
	/// Reads a caption into a 128-character buffer; a symbol that is not a tab gives an empty
	/// string.
	/// </summary>
	public virtual unsafe __Usual GetTabText(params __Usual[] args)
	{
		__Usual symTabName = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		int nIndex;
		__Psz psz;
		string xRet = "";
		_winTC_ITEM tcitem;
		nIndex = __GetIndexFromSymbol((__Symbol)symTabName);
		if (nIndex != -1)
		{
			psz = (__Psz)RT.StringAlloc(Core.Space(128));
			tcitem.mask = Win32.TCIF_TEXT;
			tcitem.cchTextMax = 128;
			tcitem.pszText = psz;
			brirevex.Functions.TabCtrl_GetItem(this.Handle(), nIndex, &tcitem);
			xRet = RT.Psz2String(psz);
			RT.MemFree((IntPtr)(void*)psz);
		}
		return xRet;
	}

	public override __Usual IsEnabled(params __Usual[] args)
	{
		__Usual symItem = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		bool xRet;
		xRet = false;
		// A tab counts as enabled only if the argument is a symbol and is absent from the disabled
		// list.
		if (RT.IsSymbol(symItem) &&
			RT.AScan(_aSymDisable, new CodeBlock(new ValueTransform<__Usual, __Usual>(a => a == symItem), " { | a | a == symItem }")) == 0)
		{
			xRet = true;
		}
		return xRet;
	}

	/// <summary>
	/// After padding, each caption is set again from its own text and the selected tab is selected
	/// again; nothing happens unless both sizes are numeric.
	/// </summary>
	public override __Usual PadTabs(params __Usual[] args)
	{
		__Usual nWidth = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Usual nHeight = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
		if (RT.IsNumeric(nWidth) && RT.IsNumeric(nHeight))
		{
			base.PadTabs(nWidth, nHeight);
			uint i;
			for (i = 1; i <= (uint)this.TabCount; i++)
			{
				this.ChangeTabText(aPages[(int)i - 1, 0], this.GetTabText(aPages[(int)i - 1, 0]));
			}
			this.SelectTab(this.SelectedTab);
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Style 1 finds the first enabled tab, 4 the last, 2 the next after the selection and 3 the
	/// previous one, using 1-based positions; if no enabled tab is found, the selected tab is
	/// returned.
	/// </summary>
	public virtual __Usual SearchTab(params __Usual[] args)
	{
		__Usual kStyle = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		uint i;
		__Symbol symRet = default;
		__Symbol symSelected;
		uint nCount;
		int nIndex;
		uint start = 0, finish = 0;

		RT.Default(ref kStyle, 1);

		if (RT.IsNumeric(kStyle))
		{
			nCount = (uint)this.TabCount;
			symSelected = (__Symbol)this.SelectedTab;
			// Turns the 0-based index into a 1-based position; an unknown selection gives 0.
			nIndex = __GetIndexFromSymbol(symSelected) + 1;

			if (kStyle == 1)
			{
				symRet = __GetSymbolFromIndex(0);
				if (!(bool)IsEnabled(symRet))
				{
					symRet = default;
					// A disabled first tab becomes a forward search over all tabs.
					kStyle = 2;
					start = 1;
					finish = nCount;
				}
			}
			else if (kStyle == 4)
			{
				symRet = __GetSymbolFromIndex((int)nCount - 1);
				if (!(bool)IsEnabled(symRet))
				{
					symRet = default;
					// A disabled last tab becomes a backward search from the last tab down to the
					// first.
					kStyle = 3;
					start = nCount;
					finish = 1;
				}
			}
			else if (kStyle == 2)
			{
				// Example: five tabs with the third selected gives nIndex 3, so the search runs
				// from 4 to 5; with the fifth selected it stays at 5.
				if (nIndex + 1 > nCount)
				{
					nIndex = (int)nCount;
				}
				else
				{
					++nIndex;
				}
				start = (uint)nIndex;
				finish = nCount;
			}
			else if (kStyle == 3)
			{
				if (nIndex - 1 < 1)
				{
					nIndex = 1;
				}
				else
				{
					--nIndex;
				}
				start = (uint)nIndex;
				finish = 1;
			}
			// When start equals finish the else branch runs once, so a single position is still
			// checked.
			if (RT.InList(kStyle, 2, 3))
			{
				if (finish > start)
				{
					for (i = start; i <= finish; i++)
					{
						symRet = (__Symbol)aPages[(int)i - 1, 0];
						if ((bool)this.IsEnabled(symRet))
						{
							break;
						}
						symRet = default;
					}
				}
				else
				{
					for (i = start; i >= finish; i--)
					{
						symRet = (__Symbol)aPages[(int)i - 1, 0];
						if ((bool)this.IsEnabled(symRet))
						{
							break;
						}
						symRet = default;
					}
				}
			}
			if (symRet == default(__Symbol))
			{
				symRet = symSelected;
			}
		}
		return symRet;
	}

	public override __Usual CurrentPage
	{
		get { return this.oCurrentPage; }
		set { this.oCurrentPage = (VO.Window)__Usual.ToObject(value); }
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

	public override __Usual AppendTab(params __Usual[] args)
	{
		__Usual symTabName = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Usual cCaption = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
		__Usual oPage = args != null && args.Length >= 3 ? args[2] : __Usual._NIL;
		__Usual nImage = args != null && args.Length >= 4 ? args[3] : __Usual._NIL;
		// Without a page, a temporary window owned by the same owner stands in during the base
		// call and is destroyed after it; CheckPage later treats a WINDOW-class page as missing.
		bool lPlaceholder = oPage == __Usual._NIL;
		if (lPlaceholder)
		{
			oPage = new VO.Window(this.Owner);
		}
		base.AppendTab(symTabName, cCaption, oPage, nImage);
		if (lPlaceholder)
		{
			RT.Send(oPage, "Destroy");
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Creates the real page when the stored page for this tab is NIL or a plain WINDOW, as left by
	/// AppendTab.
	/// </summary>
	public virtual __Usual CheckPage(params __Usual[] args)
	{
		__Usual symTab = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		if (RT.IsNil(this.GetPageSym(symTab)) ||
			RT.ClassName(__Usual.ToObject(this.GetPageSym(symTab))) == new __Symbol("WINDOW"))
		{
			this.CreatePage(symTab, this.Owner);
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Instantiates the class named by the tab symbol with the given owner and stores it in the
	/// third column of that tab's aPages row; an unknown symbol changes nothing.
	/// </summary>
	public virtual __Usual CreatePage(params __Usual[] args)
	{
		__Usual symPage = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Usual oOwner = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
		uint nPos;
		nPos = RT.AScan(aPages, new CodeBlock(new ValueTransform<__Usual, __Usual>(a => ((IIndexer)a)[0] == symPage), " { | a | a [1] == symPage }"));
		if (nPos > 0)
		{
			aPages[(int)nPos - 1, 2] = RT.CreateInstance(symPage, oOwner, 0);
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Converts a 1-based page number to the 0-based index used by __GetPageFromIndex.
	/// </summary>
	public virtual __Usual GetPageNum(params __Usual[] args)
	{
		__Usual nPage = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		return __GetPageFromIndex((int)(nPage - 1));
	}

	public virtual __Usual GetPageSym(params __Usual[] args)
	{
		__Usual symPage = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		return __GetPageFromIndex(__GetIndexFromSymbol((__Symbol)symPage));
	}

	/// <summary>
	/// CheckPage runs first so the base class selects a tab whose page object already exists.
	/// </summary>
	public override __Usual SelectTab(params __Usual[] args)
	{
		__Usual symTab = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		this.CheckPage(symTab, this.Owner);
		base.SelectTab(symTab);
		return __Usual._NIL;
	}
}
