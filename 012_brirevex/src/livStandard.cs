/*
 * Extends the VO list view with keyboard shortcuts, column sorting with caption markers,
 * comparison callbacks, extended-style helpers, a zoom mode and helpers that push one item's state
 * to the native control. SetSortColumn flips _lSortUp, hands the method symbol stored through
 * SortingUpMethod or SortingDownMethod to EnableSort and then calls SortItems, which may ask or
 * refuse depending on the item count. The Sorting* comparers all read _symSortCol, so it must name
 * the column before a sort runs. Ascending columns carry a " / " caption prefix and descending
 * ones " \ ", and _symOldSort remembers which column was last marked. Pressing F12 switches
 * between Stretch, which hides sibling controls and fills the owner's canvas, and the inherited
 * Reset.
 */
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Win32 = VOWin32APILibrary.Functions;

public unsafe partial class livStandard : VO.ListView
{
	/// <summary>
	/// Win32 list-view messages, flags and virtual-key codes used with SendMessage and the
	/// ListView_ helpers; BUTTON_YESNO and REPLY_YES are the TextBox button style and reply value
	/// used in SortItems.
	/// </summary>
	private const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1036;
	private const int LVM_GETEXTENDEDLISTVIEWSTYLE = 0x1037;
	private const int LVFI_PARAM = 0x0001;
	private const int LVIF_IMAGE = 0x0002;
	private const int LVIS_FOCUSED = 0x0001;
	private const int LVIS_SELECTED = 0x0002;
	private const int LVIS_OVERLAYMASK = 0x0F00;
	private const int LVIS_STATEIMAGEMASK = 0xF000;
	private const int WM_KEYDOWN = 0x0100;
	private const int WM_KEYUP = 0x0101;
	private const int VK_RETURN = 0x0D;
	public const int VK_CONTROL = 0x11;
	private const int VK_ADD = 0x6B;
	private const int VK_F12 = 0x7B;
	private const int BUTTON_YESNO = 4;
	private const int REPLY_YES = 6;

	/// <summary>
	/// Column read by every Sorting* comparer; while it is the default symbol those comparers
	/// return 0 for every pair.
	/// </summary>
	protected __Symbol _symSortCol;
	/// <summary>
	/// Flipped at the start of each SetSortColumn call, so the first call on a new control sorts
	/// ascending.
	/// </summary>
	protected bool _lSortUp;
	/// <summary>
	/// Column whose caption carries the sort marker; only SetSortColumn sets it and
	/// RemoveSortHeader reads it.
	/// </summary>
	protected __Symbol _symOldSort;
	protected __Symbol _symSortUp;
	protected __Symbol _symSortDown;
	protected bool _lIsSorted;
	/// <summary>
	/// Toggled on each F12 key-up in Dispatch; true while Stretch is in effect.
	/// </summary>
	protected bool _lZoomed;
	protected VO.Dimension _oSize;
	protected VO.Point _oPoint;

	public virtual __Usual IsSorted
	{
		get { return _lIsSorted; }
		set { _lIsSorted = (bool)value; }
	}

	public virtual __Usual SortColumn
	{
		get { return _symSortCol; }
		set { _symSortCol = (__Symbol)value; }
	}

	public virtual __Usual SortingDownMethod
	{
		set { _symSortDown = (__Symbol)value; }
	}

	public virtual __Usual SortingUpMethod
	{
		set { _symSortUp = (__Symbol)value; }
	}

	public virtual __Usual SortUp
	{
		get { return _lSortUp; }
		set { _lSortUp = (bool)value; }
	}

	/// <summary>
	/// Returns NIL when args is null or too short, so every params method here can be called with
	/// fewer arguments; RT.Default then replaces NIL where a default applies.
	/// </summary>
	private static __Usual Arg(__Usual[] args, int index)
	{
		if (args != null && args.Length > index)
		{
			return args[index];
		}
		return __Usual._NIL;
	}

	public virtual __Usual AddExStyle(params __Usual[] args)
	{
		__Usual nStyle = Arg(args, 0);
		// Reads the current extended style and ORs in the new bits, so existing bits survive; e.g.
		// current 0x21 with nStyle 0x04 gives 0x25.
		Win32.SendMessage(this.Handle(), LVM_SETEXTENDEDLISTVIEWSTYLE, 0u, (int)((uint)nStyle | (uint)Win32.SendMessage(this.Handle(), LVM_GETEXTENDEDLISTVIEWSTYLE, 0u, 0)));
		return __Usual._NIL;
	}

	public virtual __Usual AutoSize(params __Usual[] args)
	{
		uint count = (uint)ColumnCount;
		for (uint i = 1; i <= count; i++)
		{
			// The loop counter is 1-based and the native column index 0-based; width -2 makes the
			// list view fit each column to both its content and its header.
			Win32.ListView_SetColumnWidth(this.Handle(), (int)(i - 1), -2);
		}
		return __Usual._NIL;
	}

	public virtual __Usual AutoSizeVisible(params __Usual[] args)
	{
		uint count = (uint)ColumnCount;
		for (uint i = 1; i <= count; i++)
		{
			ListViewColumn column = (ListViewColumn)__Usual.ToObject(GetColumn(i));
			// Zero-width columns are skipped so columns hidden by width 0 stay hidden.
			if (column.Width > 0)
			{
				Win32.ListView_SetColumnWidth(this.Handle(), (int)(i - 1), -2);
			}
		}
		return __Usual._NIL;
	}

	public override __Usual Dispatch(params __Usual[] args)
	{
		__Usual oEvent = Arg(args, 0);
		object myEvent = __Usual.ToObject(oEvent);
		// Ctrl+numeric-keypad plus: GetKeyState is negative while Control is held down. The event
		// is consumed and base.Dispatch is not called.
		if (RT.IVarGet(myEvent, "message") == WM_KEYDOWN && RT.IVarGet(myEvent, "wParam") == VK_ADD && Win32.GetKeyState(VK_CONTROL) < 0)
		{
			// nach beiden Seiten anpassen
			AutoSizeVisible();
			return 1;
		}
		else if (RT.IVarGet(myEvent, "message") == WM_KEYDOWN && RT.IVarGet(myEvent, "wParam") == VK_RETURN && RT.IsMethod(__Usual.ToObject(this.Owner), (string)SymbolNames._onlistviewreturnkey))
		{
			RT.Send(this.Owner, SymbolNames._onlistviewreturnkey, new __Usual(this));
			return 1;
		}
		else if (RT.IVarGet(myEvent, "message") == WM_KEYUP && RT.IVarGet(myEvent, "wParam") == VK_F12)
		{
			_lZoomed = !_lZoomed;
			if (_lZoomed)
			{
				Stretch();
			}
			else
			{
				Reset();
			}
		}
		return base.Dispatch(oEvent);
	}

	public virtual unsafe int FindParam(int iStart, int xParam)
	{
		// Works 1-based in both directions: iStart is the 1-based item after which to search, so 0
		// becomes native -1 and searches from the start. A hit at native index 4 returns 5 and no
		// hit (-1) returns 0.
		_winLV_FINDINFO li = default(_winLV_FINDINFO);
		iStart--;
		li.flags = LVFI_PARAM;
		li.lParam = xParam;
		return Win32.ListView_FindItem(this.Handle(), iStart, &li) + 1;
	}

	public virtual __Usual HideAllControls(params __Usual[] args)
	{
		ShowAllControls(false);
		return __Usual._NIL;
	}

	public virtual __Usual IsChecked(params __Usual[] args)
	{
		__Usual nItem = Arg(args, 0);
		// The state image index sits in bits 12–15; shifting by 13 yields 1 for indexes 2 and 3,
		// so index 2 (0x2000) is checked and index 1 (0x1000) is not. nItem is passed unchanged as
		// the native index.
		return (Win32.ListView_GetItemState(this.Handle(), (uint)nItem, LVIS_STATEIMAGEMASK) >> 13) == 1u;
	}

	public virtual __Usual RemoveExStyle(params __Usual[] args)
	{
		__Usual nStyle = Arg(args, 0);
		Win32.SendMessage(this.Handle(), LVM_SETEXTENDEDLISTVIEWSTYLE, 0u, (int)(~(uint)nStyle & (uint)Win32.SendMessage(this.Handle(), LVM_GETEXTENDEDLISTVIEWSTYLE, 0u, 0)));
		return __Usual._NIL;
	}

	/// <summary>
	/// Orders by StateImageIndex ascending, then by the upper-cased text of the database column; 0
	/// means both keys are equal.
	/// </summary>
	public virtual __Usual ListViewSortByPriority(params __Usual[] args)
	{
		__Usual oItem1 = Arg(args, 0);
		__Usual oItem2 = Arg(args, 1);
		// 1. nach Status
		if (RT.IVarGet(__Usual.ToObject(oItem1), "StateImageIndex") < RT.IVarGet(__Usual.ToObject(oItem2), "StateImageIndex"))
		{
			return -1;
		}
		else if (RT.IVarGet(__Usual.ToObject(oItem1), "StateImageIndex") > RT.IVarGet(__Usual.ToObject(oItem2), "StateImageIndex"))
		{
			return 1;
		}
		// 2. nach Datenbank-Zugehoerigkeit
		string database1 = Core.Upper((string)RT.Send(oItem1, "GetText", SymbolNames._lvcdatenbank));
		string database2 = Core.Upper((string)RT.Send(oItem2, "GetText", SymbolNames._lvcdatenbank));
		if (RT.__StringCompare(database1, database2) < 0)
		{
			return -1;
		}
		else if (RT.__StringCompare(database1, database2) > 0)
		{
			return 1;
		}
		return 0;
	}

	public virtual __Usual RemoveSortHeader(params __Usual[] args)
	{
		// Strips both markers from the last marked column but leaves _symOldSort set.
		if (_symOldSort != default(__Symbol))
		{
			ListViewColumn oCol = (ListViewColumn)__Usual.ToObject(GetColumn(_symOldSort));
			oCol.Caption = RT.StrTran(oCol.Caption, " / ", "");
			oCol.Caption = RT.StrTran(oCol.Caption, @" \ ", "");
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Scans the list passed in oLV rather than this control, 1-based, and returns the first item
	/// whose value in symCol equals uValue. The counter stays at or below the count only when the
	/// loop broke on a match; an empty list or no match returns a null object.
	/// </summary>
	public virtual __Usual SeekLVI(params __Usual[] args)
	{
		__Usual oLV = Arg(args, 0);
		__Usual uValue = Arg(args, 1);
		__Usual symCol = Arg(args, 2);
		ListViewItem oLVI = null;
		uint uiCount = (uint)RT.IVarGet(__Usual.ToObject(oLV), "itemCount");
		uint uiCnt;
		for (uiCnt = 1; uiCnt <= uiCount; uiCnt++)
		{
			oLVI = (ListViewItem)__Usual.ToObject(RT.Send(oLV, "getItemAttributes", uiCnt));
			if (oLVI != null)
			{
				if (oLVI.GetValue(symCol) == uValue)
				{
					break;
				}
			}
		}
		if (uiCnt <= uiCount)
		{
			return new __Usual(oLVI);
		}
		return new __Usual((object)null);
	}

	public virtual __Usual SetSortColumn(params __Usual[] args)
	{
		ListViewColumn oCol;
		_symSortCol = (__Symbol)Arg(args, 0);
		// A changed column loses its old marker first; the direction is not reset, so each call
		// still alternates it even across columns.
		if (_symOldSort != default(__Symbol) && _symSortCol != _symOldSort)
		{
			oCol = (ListViewColumn)__Usual.ToObject(GetColumn(_symOldSort));
			oCol.Caption = RT.StrTran(oCol.Caption, " / ", "");
			oCol.Caption = RT.StrTran(oCol.Caption, @" \ ", "");
		}
		oCol = (ListViewColumn)__Usual.ToObject(GetColumn(_symSortCol));
		// Assigns and tests at once: the toggled direction picks the comparer and the marker.
		if (_lSortUp = !_lSortUp)
		{
			EnableSort(_symSortUp);
			// Both markers are removed before one is prefixed, so repeated calls never stack them;
			// e.g. "Name" becomes " / Name", then " \ Name".
			oCol.Caption = RT.StrTran(oCol.Caption, @" \ ", "");
			oCol.Caption = RT.StrTran(oCol.Caption, " / ", "");
			oCol.Caption = (__Usual)" / " + oCol.Caption;
		}
		else
		{
			EnableSort(_symSortDown);
			oCol.Caption = RT.StrTran(oCol.Caption, @" \ ", "");
			oCol.Caption = RT.StrTran(oCol.Caption, " / ", "");
			oCol.Caption = (__Usual)@" \ " + oCol.Caption;
		}
		// When sorting fails an error box is shown, and _symOldSort is updated either way.
		if (!(bool)SortItems())
		{
			brirevex.Functions.FehlerBox("Sortieren fehlgeschlagen.");
		}
		_symOldSort = _symSortCol;
		return __Usual._NIL;
	}

	/// <summary>
	/// Only changes captions and does not sort or record the column in _symOldSort; lUp defaults to
	/// true (ascending marker) and a column that cannot be found is skipped.
	/// </summary>
	public virtual __Usual SetSortHeader(params __Usual[] args)
	{
		__Usual symSortColumn = Arg(args, 0);
		__Usual lUp = Arg(args, 1);
		RT.Default(ref lUp, true);
		RemoveSortHeader();
		ListViewColumn oCol = (ListViewColumn)__Usual.ToObject(GetColumn(symSortColumn));
		if (oCol != null)
		{
			oCol.Caption = RT.StrTran(oCol.Caption, " / ", "");
			oCol.Caption = RT.StrTran(oCol.Caption, @" \ ", "");
			oCol.Caption = (__Usual)((bool)lUp ? " / " : @" \ ") + oCol.Caption;
		}
		return __Usual._NIL;
	}

	public virtual __Usual ShowAllControls(params __Usual[] args)
	{
		__Usual lShow = Arg(args, 0);
		__Array aAll;
		RT.Default(ref lShow, true);
		// For a data window the controls live on its form surface, so they are collected from
		// there.
		if (RT.IsInstanceOf(__Usual.ToObject(this.Owner), (string)SymbolNames._datawindow))
		{
			aAll = brirevex.Functions.GetAllControls((DialogWindow)__Usual.ToObject(RT.Send(this.Owner, "__getFormSurface")));
		}
		else
		{
			aAll = brirevex.Functions.GetAllControls((DialogWindow)__Usual.ToObject(this.Owner));
		}
		uint count = RT.ALen(aAll);
		for (uint i = 1; i <= count; i++)
		{
			__Usual control = aAll[(int)i - 1];
			// Skips null entries, objects without a Show method and this list view itself, so
			// Stretch never hides the list it enlarges.
			if (control != new __Usual((object)null) && RT.IsMethod(__Usual.ToObject(control), (string)SymbolNames._show) && control != new __Usual(this))
			{
				if ((bool)lShow)
				{
					RT.Send(control, "show");
				}
				else
				{
					RT.Send(control, "hide");
				}
			}
		}
		return __Usual._NIL;
	}

	public virtual __Usual SortingDown(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		__Usual x, y;
		// The kind of comparison depends on the first item only: if its text parses as a date,
		// both texts compare as dates; else a string value compares upper-cased texts; else raw
		// texts.
		bool lDate = RT.CToD((string)RT.Send(oLVI1, "getText", _symSortCol)) != __Date.NullDate();
		if (_symSortCol != default(__Symbol))
		{
			if (RT.IsString(RT.Send(oLVI1, "getValue", _symSortCol)) && !lDate)
			{
				x = Core.Upper((string)RT.Send(oLVI1, "getText", _symSortCol));
				y = Core.Upper((string)RT.Send(oLVI2, "getText", _symSortCol));
			}
			else if (lDate)
			{
				x = RT.CToD((string)RT.Send(oLVI1, "getText", _symSortCol));
				y = RT.CToD((string)RT.Send(oLVI2, "getText", _symSortCol));
			}
			else
			{
				x = RT.Send(oLVI1, "getText", _symSortCol);
				y = RT.Send(oLVI2, "getText", _symSortCol);
			}
			if (x == y)
			{
				return 0;
			}
			else if (x < y)
			{
				// Descending: the smaller key returns 1, so "B" against "a" compares "B" with "A"
				// and returns -1, placing "B" first.
				return 1;
			}
			else
			{
				return -1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingDownImage(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		if (_symSortCol != default(__Symbol))
		{
			// Compares the item image indexes; ties return 0.
			uint ix = (uint)RT.IVarGet(__Usual.ToObject(oLVI1), "imageIndex");
			uint iy = (uint)RT.IVarGet(__Usual.ToObject(oLVI2), "imageIndex");
			if (ix == iy)
			{
				return 0;
			}
			else if (ix < iy)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingDownStateImage(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		if (_symSortCol != default(__Symbol))
		{
			uint ix = (uint)RT.IVarGet(__Usual.ToObject(oLVI1), "stateImageIndex");
			uint iy = (uint)RT.IVarGet(__Usual.ToObject(oLVI2), "stateImageIndex");
			if (ix == iy)
			{
				return 0;
			}
			else if (ix < iy)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingDownSum(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		string x, y;
		if (_symSortCol != default(__Symbol))
		{
			x = (string)RT.Send(oLVI1, "getText", _symSortCol);
			y = (string)RT.Send(oLVI2, "getText", _symSortCol);
			// An item at the last position (itemIndex equal to ItemCount) compares equal to any
			// other item.
			if (x == y || RT.IVarGet(__Usual.ToObject(oLVI1), "itemIndex") == ItemCount || RT.IVarGet(__Usual.ToObject(oLVI2), "itemIndex") == ItemCount)
			{
				return 0;
			}
			else if (RT.__StringCompare(x, y) < 0)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingDownText(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		string x, y;
		if (_symSortCol != default(__Symbol))
		{
			x = (string)RT.Send(oLVI1, "getText", _symSortCol);
			y = (string)RT.Send(oLVI2, "getText", _symSortCol);
			if (x == y)
			{
				return 0;
			}
			else if (RT.__StringCompare(x, y) < 0)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingDownVal(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		__Usual x, y;
		if (_symSortCol != default(__Symbol))
		{
			// Every "." is removed before Val, so "1.234" becomes 1234 and compares numerically.
			x = RT.Val(RT.StrTran(RT.Send(oLVI1, "getText", _symSortCol), "."));
			y = RT.Val(RT.StrTran(RT.Send(oLVI2, "getText", _symSortCol), "."));
			if (x == y)
			{
				return 0;
			}
			else if (x < y)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingDownValue(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		__Usual x, y;
		if (_symSortCol != default(__Symbol))
		{
			// Compares the stored values directly, without any conversion.
			x = RT.Send(oLVI1, "getValue", _symSortCol);
			y = RT.Send(oLVI2, "getValue", _symSortCol);
			if (x == y)
			{
				return 0;
			}
			else if (x < y)
			{
				return 1;
			}
			else
			{
				return -1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingThisUp(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		__Usual x, y;
		if (_symSortCol != default(__Symbol))
		{
			// Ascending on the item value, upper-casing strings; unlike SortingUp there is no date
			// detection.
			if (RT.IsString(RT.Send(oLVI1, "getValue", _symSortCol)))
			{
				x = Core.Upper((string)RT.Send(oLVI1, "getValue", _symSortCol));
				y = Core.Upper((string)RT.Send(oLVI2, "getValue", _symSortCol));
			}
			else
			{
				x = RT.Send(oLVI1, "getValue", _symSortCol);
				y = RT.Send(oLVI2, "getValue", _symSortCol);
			}
			if (x == y)
			{
				return 0;
			}
			else if (x < y)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingUp(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		__Usual x, y;
		// Same kind selection as SortingDown, checking the first item only, but ascending: the
		// smaller key returns -1.
		bool lDate = RT.CToD((string)RT.Send(oLVI1, "getText", _symSortCol)) != __Date.NullDate();
		if (_symSortCol != default(__Symbol))
		{
			if (RT.IsString(RT.Send(oLVI1, "getValue", _symSortCol)) && !lDate)
			{
				x = Core.Upper((string)RT.Send(oLVI1, "getText", _symSortCol));
				y = Core.Upper((string)RT.Send(oLVI2, "getText", _symSortCol));
			}
			else if (lDate)
			{
				x = RT.CToD((string)RT.Send(oLVI1, "getText", _symSortCol));
				y = RT.CToD((string)RT.Send(oLVI2, "getText", _symSortCol));
			}
			else
			{
				x = RT.Send(oLVI1, "getText", _symSortCol);
				y = RT.Send(oLVI2, "getText", _symSortCol);
			}
			if (x == y)
			{
				return 0;
			}
			else if (x < y)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingUpImage(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		if (_symSortCol != default(__Symbol))
		{
			// Ascending image index order; ties return 0.
			uint ix = (uint)RT.IVarGet(__Usual.ToObject(oLVI1), "imageIndex");
			uint iy = (uint)RT.IVarGet(__Usual.ToObject(oLVI2), "imageIndex");
			if (ix == iy)
			{
				return 0;
			}
			else if (ix < iy)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingUpStateImage(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		if (_symSortCol != default(__Symbol))
		{
			uint ix = (uint)RT.IVarGet(__Usual.ToObject(oLVI1), "stateImageIndex");
			uint iy = (uint)RT.IVarGet(__Usual.ToObject(oLVI2), "stateImageIndex");
			if (ix == iy)
			{
				return 0;
			}
			else if (ix < iy)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingUpSum(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		string x, y;
		if (_symSortCol != default(__Symbol))
		{
			x = (string)RT.Send(oLVI1, "getText", _symSortCol);
			y = (string)RT.Send(oLVI2, "getText", _symSortCol);
			// As in SortingDownSum, the last-position item compares equal to any other.
			if (x == y || RT.IVarGet(__Usual.ToObject(oLVI1), "itemIndex") == ItemCount || RT.IVarGet(__Usual.ToObject(oLVI2), "itemIndex") == ItemCount)
			{
				return 0;
			}
			else if (RT.__StringCompare(x, y) < 0)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingUpText(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		string x, y;
		if (_symSortCol != default(__Symbol))
		{
			x = (string)RT.Send(oLVI1, "getText", _symSortCol);
			y = (string)RT.Send(oLVI2, "getText", _symSortCol);
			if (x == y)
			{
				return 0;
			}
			else if (RT.__StringCompare(x, y) < 0)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingUpVal(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		__Usual x, y;
		if (_symSortCol != default(__Symbol))
		{
			// Dots are removed before Val, so "1.234" sorts as 1234, ascending.
			x = RT.Val(RT.StrTran(RT.Send(oLVI1, "getText", _symSortCol), "."));
			y = RT.Val(RT.StrTran(RT.Send(oLVI2, "getText", _symSortCol), "."));
			if (x == y)
			{
				return 0;
			}
			else if (x < y)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		return 0;
	}

	public virtual __Usual SortingUpValue(params __Usual[] args)
	{
		__Usual oLVI1 = Arg(args, 0);
		__Usual oLVI2 = Arg(args, 1);
		__Usual x, y;
		if (_symSortCol != default(__Symbol))
		{
			// Ascending on raw values without conversion.
			x = RT.Send(oLVI1, "getValue", _symSortCol);
			y = RT.Send(oLVI2, "getValue", _symSortCol);
			if (x == y)
			{
				return 0;
			}
			else if (x < y)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		return 0;
	}

	public override __Usual SortItems(params __Usual[] args)
	{
		this.Handle();
		bool lSort = false;
		uint dwAnz = (uint)ItemCount;
		// Up to 2000 items sort without asking. Over 5000 the sort is refused with a message. From
		// 2001 to 5000 the user must confirm.
		if (dwAnz <= 200)
		{
			lSort = true;
		}
		else if (ItemCount > 5000)
		{
			lSort = false;
			new TextBox(__Usual._NIL, "", "Das Sortieren von " + RT.NTrim(dwAnz) + " Elementen ist nicht möglich!").Show();
		}
		else if (ItemCount > 2000)
		{
			// Sorts only when the user answers yes in the yes/no box.
			lSort = new TextBox(__Usual._NIL, "", "Das Sortieren von " + RT.NTrim(dwAnz) + " Elementen kann einige Minuten dauern!\r\nTrotzdem sortieren?", BUTTON_YESNO).Show() == REPLY_YES;
		}
		else
		{
			lSort = true;
		}
		if (lSort)
		{
			// Set only when a sort actually runs; a declined sort returns NIL and leaves the flag
			// as it was.
			_lIsSorted = true;
			return base.SortItems();
		}
		return __Usual._NIL;
	}

	public virtual __Usual Stretch(params __Usual[] args)
	{
		// Hides sibling controls first; they are not shown again here.
		HideAllControls();
		object canvasArea = __Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "canvasArea"));
		// Leaves a margin from the owner's canvas, e.g. an 800×600 canvas gives 788×585 at origin
		// (6,6).
		_oSize = new VO.Dimension(RT.IVarGet(canvasArea, "width") - 12, RT.IVarGet(canvasArea, "height") - 15);
		_oPoint = new VO.Point(6, 6);
		this.Size = new __Usual(_oSize);
		this.Origin = new __Usual(_oPoint);
		return __Usual._NIL;
	}

	public virtual __Usual UpdateFocused(params __Usual[] args)
	{
		object oLVI = __Usual.ToObject(Arg(args, 0));
		// itemIndex is 1-based and converted to 0-based; the mask limits the change to the focus
		// bit.
		Win32.ListView_SetItemState(this.Handle(), (uint)(RT.IVarGet(oLVI, "itemIndex") - 1), (uint)((bool)RT.IVarGet(oLVI, "focused") ? LVIS_FOCUSED : 0), LVIS_FOCUSED);
		return __Usual._NIL;
	}

	public virtual unsafe __Usual UpdateImage(params __Usual[] args)
	{
		object oLVI = __Usual.ToObject(Arg(args, 0));
		_winLV_ITEM lvi = default(_winLV_ITEM);
		// Both itemIndex and imageIndex are 1-based here, so imageIndex 1 sets native image 0; the
		// mask makes only the image change.
		lvi.iItem = (int)(RT.IVarGet(oLVI, "itemIndex") - 1);
		lvi.mask = LVIF_IMAGE;
		lvi.iImage = (int)(RT.IVarGet(oLVI, "imageIndex") - 1);
		Win32.ListView_SetItem(this.Handle(), (int)(&lvi));
		return __Usual._NIL;
	}

	public virtual __Usual UpdateOverlayImage(params __Usual[] args)
	{
		object oLVI = __Usual.ToObject(Arg(args, 0));
		// INDEXTOOVERLAYMASK moves the overlay index into bits 8–11, and the mask keeps the other
		// state bits.
		Win32.ListView_SetItemState(this.Handle(), (uint)(RT.IVarGet(oLVI, "itemIndex") - 1), (uint)Win32.INDEXTOOVERLAYMASK((ushort)RT.IVarGet(oLVI, "overlayImageIndex")), LVIS_OVERLAYMASK);
		return __Usual._NIL;
	}

	public virtual __Usual UpdateSelected(params __Usual[] args)
	{
		object oLVI = __Usual.ToObject(Arg(args, 0));
		// Changes only the selection bit, from the item's selected flag.
		Win32.ListView_SetItemState(this.Handle(), (uint)(RT.IVarGet(oLVI, "itemIndex") - 1), (uint)((bool)RT.IVarGet(oLVI, "selected") ? LVIS_SELECTED : 0), LVIS_SELECTED);
		return __Usual._NIL;
	}

	public virtual __Usual UpdateStateImage(params __Usual[] args)
	{
		object oLVI = __Usual.ToObject(Arg(args, 0));
		// INDEXTOSTATEIMAGEMASK moves the index into bits 12–15, e.g. 2 becomes 0x2000, which
		// IsChecked reads as checked.
		Win32.ListView_SetItemState(this.Handle(), (uint)(RT.IVarGet(oLVI, "itemIndex") - 1), Win32.INDEXTOSTATEIMAGEMASK((ushort)RT.IVarGet(oLVI, "stateImageIndex")), LVIS_STATEIMAGEMASK);
		return __Usual._NIL;
	}

	public virtual __Usual UpdateText(params __Usual[] args)
	{
		__Usual oLVI = Arg(args, 0);
		// Text and other attributes are written through the inherited SetItemAttributes.
		SetItemAttributes(oLVI);
		return __Usual._NIL;
	}
}
