/*
 * Keeps a bounded, ordered list of SEMenuListItem entries and mirrors it as numbered commands into
 * one or more registered Win32 menus. _aItems holds the entries. _aMenu holds one [handle,
 * position, inserted count] row per registered menu. Every change to the list or the registrations
 * calls Refresh, which deletes the previously inserted entries of each menu and inserts the
 * current ones again. Item n gets command ID _dwCommandID + n, and GetItem maps such an ID back to
 * its entry.
 */
using System.Collections.Generic;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

public class SEMenuList
{
	private const uint MF_STRING = 0x0000;
	private const uint MF_BYPOSITION = 0x0400;
	private const uint MF_SEPARATOR = 0x0800;

	protected __Array _aItems;
	protected __Array _aMenu;
	protected uint _dwCommandID;
	protected uint _dwMaxItemCount;

	/// <summary>
	/// The setter replaces the whole list. It truncates the list to MaxItemCount before refreshing
	/// the menus.
	/// </summary>
	public virtual __Usual AllItems
	{
		get { return (__Usual)_aItems; }
		set
		{
			_aItems = (__Array)__Usual.ToObject(value);
			if (_dwMaxItemCount < ALen(_aItems))
			{
				ASize(_aItems, _dwMaxItemCount);
			}
			this.Refresh();
		}
	}

	public virtual __Usual CommandID
	{
		get { return (__Usual)_dwCommandID; }
		set { _dwCommandID = (uint)value; }
	}

	public virtual uint MaxItemCount
	{
		get { return _dwMaxItemCount; }
		// Lowering the limit below the current length cuts entries off the end and refreshes.
		// Otherwise only the limit changes.
		set
		{
			_dwMaxItemCount = value;
			if (_dwMaxItemCount < ALen(_aItems))
			{
				ASize(_aItems, _dwMaxItemCount);
				this.Refresh();
			}
		}
	}

	/// <summary>
	/// Entries are matched by TextValue, so adding an existing text moves it instead of duplicating
	/// it. lInsertTop defaults to true. A MaxItemCount of 0 makes this a no-op.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oMenuListItem", "lInsertTop" })]
	public virtual __Usual AddItem(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual oMenuListItem = pCount >= 1 ? args[0] : __Usual._NIL;
		__Usual lInsertTop = pCount >= 2 ? args[1] : __Usual._NIL;
		bool lAdded = false;
		if (__Usual.ToObject(oMenuListItem) is SEMenuListItem && _dwMaxItemCount != 0)
		{
			SEMenuListItem oC = (SEMenuListItem)__Usual.ToObject(oMenuListItem);
			bool lOnTop = IsLogic(lInsertTop) ? (bool)lInsertTop : true;
			uint dwALen;
			uint dwIndexCounter = 1;
			dwALen = ALen(_aItems);
			while (dwIndexCounter <= dwALen)
			{
				SEMenuListItem oExisting = (SEMenuListItem)__Usual.ToObject(_aItems[(int)dwIndexCounter - 1]);
				if (oExisting.TextValue == oC.TextValue)
				{
					// ADel shifts the later entries left and frees the last slot. The found entry
					// is then placed either first, after AIns opens slot 1, or into that freed
					// last slot. Example: [A,B,C] with B added at the bottom gives [A,C,B].
					ADel(_aItems, dwIndexCounter);
					if (lOnTop)
					{
						AIns(_aItems, 1);
						_aItems[0] = new __Usual((object)oExisting);
					}
					else
					{
						_aItems[(int)dwALen - 1] = new __Usual((object)oExisting);
					}
					this.Refresh();
					return __Usual._NIL;
				}
				++dwIndexCounter;
			}
			dwIndexCounter = ALen(_aItems);
			// If there is room, a free slot is appended. When the list is full, AIns drops the
			// last entry for a top insert, and ADel(1) drops the first entry for a bottom insert.
			// Example with a limit of 3 and [A,B,C]: D on top gives [D,A,B], and D at the bottom
			// gives [B,C,D].
			if (dwIndexCounter < _dwMaxItemCount)
			{
				if (_aItems == null)
				{
					_aItems = new __Array(new __Usual[0]);
				}
				AAdd(_aItems, __Usual._NIL);
				dwIndexCounter++;
				lAdded = true;
			}
			if (lOnTop)
			{
				AIns(_aItems, 1);
				dwIndexCounter = 1;
			}
			else
			{
				if (!lAdded)
				{
					ADel(_aItems, 1);
				}
			}
			_aItems[(int)dwIndexCounter - 1] = new __Usual((object)oC);
			this.Refresh();
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nCommandID" })]
	public virtual __Usual GetItem(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual nCommandID = pCount >= 1 ? args[0] : __Usual._NIL;
		uint dwIndex;
		// Maps a command ID back to an entry. Example: with the base 30000, 30003 gives index 3
		// and the third entry. The base ID itself, or any index past the list, returns NIL.
		if (IsLong(nCommandID) && nCommandID >= (__Usual)_dwCommandID)
		{
			dwIndex = (uint)(nCommandID - (__Usual)_dwCommandID);
			if (dwIndex > 0 && dwIndex <= ALen(_aItems))
			{
				return _aItems[(int)dwIndex - 1];
			}
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nMaxItemCount", "nCommandID" })]
	public SEMenuList(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual nMaxItemCount = pCount >= 1 ? args[0] : __Usual._NIL;
		__Usual nCommandID = pCount >= 2 ? args[1] : __Usual._NIL;
		// A non-long or negative count falls back to 10 entries, and a non-positive command base
		// falls back to 30000.
		if (IsLong(nMaxItemCount) && nMaxItemCount >= (__Usual)0)
		{
			_dwMaxItemCount = (uint)nMaxItemCount;
		}
		else
		{
			_dwMaxItemCount = 10;
		}

		if (IsLong(nCommandID) && nCommandID > (__Usual)0)
		{
			_dwCommandID = (uint)nCommandID;
		}
		else
		{
			_dwCommandID = 30000;
		}
	}

	public virtual unsafe void Refresh()
	{
		uint dwIndexMenuItem, dwIndexCounter, dwIndex, dwALen, dwMenuCount;
		List<System.IntPtr> aPointers = new List<System.IntPtr>();
		try
		{
			dwMenuCount = ALen(_aMenu);
			for (dwIndexMenuItem = 1; dwIndexMenuItem <= dwMenuCount; dwIndexMenuItem++)
			{
				void* hMenu;
				hMenu = (void*)(System.IntPtr)_aMenu[(int)dwIndexMenuItem - 1, 0];
				dwIndex = (uint)_aMenu[(int)dwIndexMenuItem - 1, 1];
				dwALen = (uint)_aMenu[(int)dwIndexMenuItem - 1, 2];
				// The stored count says how many commands were inserted last time. A non-zero
				// position also had a leading separator, hence the extra deletion. Deleting
				// repeatedly at the same position works because each deletion shifts the later
				// items up.
				if (dwALen != 0)
				{
					if (dwIndex != 0)
					{
						dwALen++;
					}
					for (dwIndexCounter = 1; dwIndexCounter <= dwALen; dwIndexCounter++)
					{
						VOWin32APILibrary.Functions.DeleteMenu(hMenu, dwIndex, MF_BYPOSITION);
					}
				}

				// The number of entries shown is capped at MaxItemCount, even if the list is
				// longer.
				dwALen = (uint)Min((__Usual)ALen(_aItems), (__Usual)_dwMaxItemCount);
				if (dwALen != 0)
				{
					if (dwIndex != 0)
					{
						VOWin32APILibrary.Functions.InsertMenu(hMenu, dwIndex++, MF_BYPOSITION + MF_SEPARATOR, 0, new __Psz(XSharp.Internal.CompilerServices.String2Psz("", aPointers)));
					}
					for (dwIndexCounter = 1; dwIndexCounter <= dwALen; dwIndexCounter++)
					{
						SEMenuListItem oC = (SEMenuListItem)__Usual.ToObject(_aItems[(int)dwIndexCounter - 1]);
						// Labels are "&n text", so the digit works as a keyboard accelerator.
						// Example: the second entry "Report" becomes "&2 Report" with ID
						// _dwCommandID + 2.
						VOWin32APILibrary.Functions.InsertMenu(hMenu, dwIndex++, MF_BYPOSITION + MF_STRING, _dwCommandID + dwIndexCounter, new __Psz(XSharp.Internal.CompilerServices.String2Psz("&" + NTrim((__Usual)dwIndexCounter) + " " + oC.MenuItemText, aPointers)));
					}
				}
				// The count is stored so the next Refresh knows how many items to remove.
				_aMenu[(int)dwIndexMenuItem - 1, 2] = (__Usual)dwALen;
			}
		}
		finally
		{
			// Strings converted for the Win32 calls are collected in aPointers and released here,
			// even if an insertion throws.
			XSharp.Internal.CompilerServices.String2PszRelease(aPointers);
		}
	}

	[ClipperCallingConvention(new string[] { "hMenu", "nPosition" })]
	public virtual __Usual RegisterMenu(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual hMenu = pCount >= 1 ? args[0] : __Usual._NIL;
		__Usual nPosition = pCount >= 2 ? args[1] : __Usual._NIL;
		// Only a pointer with a non-negative position is registered. The new row starts with count
		// 0, so the first Refresh deletes nothing before inserting.
		if (IsPtr(hMenu) && IsLong(nPosition) && nPosition >= (__Usual)0)
		{
			if (_aMenu == null)
			{
				_aMenu = new __Array(new __Usual[0]);
			}
			AAdd(_aMenu, (__Usual)new __Array(new __Usual[] { hMenu, nPosition, (__Usual)0 }));
			this.Refresh();
		}
		return new __Usual((object)this);
	}

	[ClipperCallingConvention(new string[] { "hMenu" })]
	public virtual __Usual UnRegisterMenu(params __Usual[] args)
	{
		int pCount = args != null ? args.Length : 0;
		__Usual hMenu = pCount >= 1 ? args[0] : __Usual._NIL;
		uint dwIndex;
		uint dwALen;
		uint dwALen2;
		try
		{
			// NIL is treated like a zero pointer, and either one drops every registration at once.
			if (IsNil(hMenu))
			{
				hMenu = (__Usual)System.IntPtr.Zero;
			}

			if (IsPtr(hMenu))
			{
				if (__Usual.__InexactEquals(hMenu, (__Usual)System.IntPtr.Zero))
				{
					_aMenu = null;
				}
				else
				{
					dwALen2 = dwALen = ALen(_aMenu);
					for (dwIndex = 1; dwIndex <= dwALen; dwIndex++)
					{
						// After ADel the next row moves into the current slot, so the index and
						// length step back to check that slot again. ASize then removes the
						// emptied slots at the end.
						if (__Usual.__InexactEquals(_aMenu[(int)dwIndex - 1, 0], hMenu))
						{
							ADel(_aMenu, dwIndex);
							dwALen--;
							dwIndex--;
						}
					}
					if (dwALen < dwALen2)
					{
						ASize(_aMenu, dwALen);
					}
				}
			}
		}
		finally
		{
			// The normalized handle is written back into args[0], so a NIL argument becomes a zero
			// pointer in the argument array.
			if (pCount >= 1)
			{
				args[0] = hMenu;
			}
		}
		return new __Usual((object)this);
	}
}
