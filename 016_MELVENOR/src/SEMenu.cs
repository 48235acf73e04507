/*
 * Extends the menu class so items can be found, re-identified and given submenus anywhere in a
 * nested menu tree, not only at the top level. __FindItem does a depth-first walk of the Win32
 * menu handles and returns the containing menu, the position and any submenu of the item. Handle,
 * SetDefaultItem and SetSubMenu use that result to address a nested item. AppendItem temporarily
 * swaps the hMenu field so the inherited append targets a submenu.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

public class SEMenu : VO.Menu
{
	private const uint MIIM_ID = 0x0002;
	private const uint MIIM_SUBMENU = 0x0004;
	private const uint MIIM_DATA = 0x0020;
	private const uint MF_BYPOSITION = 0x0400;

	/// <summary>
	/// Items are checked in position order, and each item's submenu is searched before moving to
	/// the next position, so the first match in that order wins. If nothing matches, it returns
	/// false and sResult is left unwritten.
	/// </summary>
	public virtual unsafe bool __FindItem(void* hMenu, uint dwItemId, _SEMENUPOSITION* sResult)
	{
		int index;
		int count;
		VO._winMENUITEMINFO info = default(VO._winMENUITEMINFO);
		count = VOWin32APILibrary.Functions.GetMenuItemCount(hMenu);
		for (index = 0; index <= count - 1; index++)
		{
			// cbSize and fMask are set again before every GetMenuItemInfo call, so each query asks
			// for the ID, the submenu handle and the item data.
			info.cbSize = (uint)sizeof(VO._winMENUITEMINFO);
			info.fMask = MIIM_ID + MIIM_SUBMENU + MIIM_DATA;
			VOWin32APILibrary.Functions.GetMenuItemInfo(hMenu, (uint)index, true, &info);
			if (info.wID == dwItemId)
			{
				// hMenu here is the menu that holds the item, which may be a nested popup and not
				// the root, so later by-position calls must use it.
				sResult->hMenu = hMenu;
				sResult->dwPosition = (uint)index;
				sResult->hSubMenu = info.hSubMenu;
				return true;
			}
			if (info.hSubMenu != null)
			{
				if (this.__FindItem(info.hSubMenu, dwItemId, sResult))
				{
					return true;
				}
			}
		}

		return false;
	}

	public virtual unsafe bool __SetItemId(void* hMenu, uint nPosition, uint dwID)
	{
		VO._winMENUITEMINFO info = default(VO._winMENUITEMINFO);
		info.cbSize = (uint)sizeof(VO._winMENUITEMINFO);
		// Only the ID is written, so the item's text, state and submenu stay as they are.
		info.fMask = MIIM_ID;
		info.wID = dwID;
		return VOWin32APILibrary.Functions.SetMenuItemInfo(hMenu, nPosition, true, &info);
	}

	[ClipperCallingConvention(new string[] { "nItemID", "xNewItem", "nSubMenuID" })]
	public override unsafe __Usual AppendItem(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual a1 = pCount >= 1 ? args[0] : __Usual._NIL;
		__Usual a2 = pCount >= 2 ? args[1] : __Usual._NIL;
		__Usual a3 = pCount >= 3 ? args[2] : __Usual._NIL;
		// A numeric first argument sends the append to the submenu selected by nSubMenuID. With
		// nSubMenuID NIL, Handle returns the current hMenu, so the item goes into the root menu.
		if (IsNumeric(a1))
		{
			void* oOld;
			// The inherited AppendItem works on the hMenu field, so that field is pointed at the
			// target submenu and then restored on every path.
			oOld = hMenu;
			hMenu = this.Handle(a3);
			if (hMenu != null)
			{
				if ((bool)base.AppendItem(a1, a2))
				{
					hMenu = oOld;
					return (__Usual)true;
				}
			}
			hMenu = oOld;
			return (__Usual)false;
		}
		else
		{
			return base.AppendItem(a1, a2);
		}
	}

	[ClipperCallingConvention(new string[] { "nItemID" })]
	public override unsafe void* Handle(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual uItemID = pCount >= 1 ? args[0] : __Usual._NIL;
		// A pointer is returned unchanged. A long is treated as an item ID, and the result is that
		// item's submenu handle. The result is null when the ID is not found or the item has no
		// submenu. Any other value gives the root hMenu.
		if (IsPtr(uItemID))
		{
			return (void*)(System.IntPtr)uItemID;
		}

		if (IsLong(uItemID))
		{
			_SEMENUPOSITION sResult;
			if (!this.__FindItem(hMenu, (uint)uItemID, &sResult))
			{
				return null;
			}
			return sResult.hSubMenu;
		}

		return hMenu;
	}

	[ClipperCallingConvention(new string[] { "oMenu", "nBeforID", "nAddPositions" })]
	public virtual __Usual InsertMenu(params __Usual[] args)
	{
		return (__Usual)false;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "oHyperLabel", "hParentMenu", "nPosition" })]
	public override unsafe __Usual RegisterItem(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual nItemID = pCount >= 1 ? args[0] : __Usual._NIL;
		__Usual oHyperLabel = pCount >= 2 ? args[1] : __Usual._NIL;
		__Usual hParentMenu = pCount >= 3 ? args[2] : __Usual._NIL;
		__Usual nPosition = pCount >= 4 ? args[3] : __Usual._NIL;
		// With exactly two arguments only the base registration runs. Otherwise the item at
		// nPosition in hParentMenu also gets nItemID as its command ID.
		if (pCount == 2)
		{
			base.RegisterItem(nItemID, oHyperLabel);
		}
		else
		{
			base.RegisterItem(nItemID, oHyperLabel, hParentMenu, nPosition);
			this.__SetItemId((void*)(System.IntPtr)hParentMenu, (uint)nPosition, (uint)nItemID);
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "lChecked" })]
	public virtual __Usual SetCheckState(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual nItemID = pCount >= 1 ? args[0] : __Usual._NIL;
		__Usual lChecked = pCount >= 2 ? args[1] : __Usual._NIL;
		// Any value other than a logical true, including NIL, unchecks the item. The method
		// returns this so calls can be chained.
		if (IsLogic(lChecked) && (bool)lChecked)
		{
			this.CheckItem(nItemID);
		}
		else
		{
			this.UncheckItem(nItemID);
		}
		return new __Usual((object)this);
	}

	[ClipperCallingConvention(new string[] { "uItemID", "lSet" })]
	public virtual unsafe __Usual SetDefaultItem(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual uItemID = pCount >= 1 ? args[0] : __Usual._NIL;
		__Usual lSet = pCount >= 2 ? args[1] : __Usual._NIL;
		if (IsNumeric(uItemID) && uItemID > (__Usual)0)
		{
			_SEMENUPOSITION sResult;
			if (this.__FindItem(hMenu, (uint)uItemID, &sResult))
			{
				// Only an explicit false clears the default. Passing 0xFFFFFFFF, the Win32 value
				// -1, to SetMenuDefaultItem removes the default item from that menu.
				if (IsLogic(lSet) && !(bool)lSet)
				{
					sResult.dwPosition = 0xFFFFFFFF;
				}
				return (__Usual)VOWin32APILibrary.Functions.SetMenuDefaultItem(sResult.hMenu, sResult.dwPosition, MF_BYPOSITION);
			}
		}
		return (__Usual)false;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "lEnable" })]
	public virtual __Usual SetEnableState(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual nItemID = pCount >= 1 ? args[0] : __Usual._NIL;
		__Usual lEnable = pCount >= 2 ? args[1] : __Usual._NIL;
		if (IsLogic(lEnable) && (bool)lEnable)
		{
			this.EnableItem(nItemID);
		}
		else
		{
			this.DisableItem(nItemID);
		}
		return new __Usual((object)this);
	}

	[ClipperCallingConvention(new string[] { "nItemID", "hSubMenu" })]
	public virtual unsafe __Usual SetSubMenu(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual nItemID = pCount >= 1 ? args[0] : __Usual._NIL;
		__Usual hSubMenu = pCount >= 2 ? args[1] : __Usual._NIL;
		_SEMENUPOSITION sResult;
		VO._winMENUITEMINFO mii = default(VO._winMENUITEMINFO);
		bool lCreate = false;
		if (IsLong(nItemID) && this.__FindItem(hMenu, (uint)nItemID, &sResult))
		{
			mii.cbSize = (uint)sizeof(VO._winMENUITEMINFO);
			mii.fMask = MIIM_SUBMENU;
			// A pointer argument attaches that existing popup. Anything else attaches a newly
			// created empty popup.
			if (IsPtr(hSubMenu))
			{
				mii.hSubMenu = (void*)(System.IntPtr)hSubMenu;
			}
			else
			{
				mii.hSubMenu = VOWin32APILibrary.Functions.CreatePopupMenu();
				lCreate = true;
			}
			if (VOWin32APILibrary.Functions.SetMenuItemInfo(sResult.hMenu, sResult.dwPosition, true, &mii))
			{
				// After a successful attach the handle is registered with this menu and returned
				// to the caller.
				if (mii.hSubMenu != null)
				{
					VOGUIClasses.Functions.__WCRegisterMenu(this, mii.hSubMenu);
				}
				return (__Usual)(System.IntPtr)mii.hSubMenu;
			}
			// If attaching fails, a popup created here is destroyed so it does not leak. The
			// method then returns a zero pointer, as it also does when the ID is not a long or is
			// not found.
			if (lCreate)
			{
				VOWin32APILibrary.Functions.DestroyMenu(mii.hSubMenu);
			}
		}

		return (__Usual)System.IntPtr.Zero;
	}
}
