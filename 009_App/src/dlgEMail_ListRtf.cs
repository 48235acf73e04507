/*
 * Lists e-mail records from the owner's database in a list view and shows the selected record's
 * body in a rich-text control, with a caption and progress bar for feedback. FillListView stores
 * each record's bookmark as the value of the To column. ViewListViewItem, EditListViewItem and
 * MoveItem read that bookmark back to reach the record. The owner is reached only through
 * late-bound calls such as DbEmails, Setup, Mode, GetImageList, goto and DeleteListViews.
 * FeedbackStart and FeedbackStop resize the rich-text control by opposite amounts, so they must be
 * called in pairs.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using Xs2Ado;
using RT = XSharp.RT.Functions;
using Win32 = VOWin32APILibrary.Functions;

public partial class dlgEMail_ListRtf : dlgEMail_ListRtf_vo
{
	/// <summary>
	/// SetWindowPos flags that resize only, keeping position and z-order and not activating the
	/// window.
	/// </summary>
	private const uint SWP_NOMOVE = 0x0002;
	private const uint SWP_NOZORDER = 0x0004;
	private const uint SWP_NOACTIVATE = 0x0010;
	private const uint SWP_NOOWNERZORDER = 0x0200;
	/// <summary>
	/// Message box style bits and the Yes result that TextBoxEx.Show is compared with in MoveItem.
	/// </summary>
	private const int MB_YESNO = 0x0004;
	private const int MB_ICONEXCLAMATION = 0x0030;
	private const int IDYES = 6;

	/// <summary>
	/// Folder mode compared with the modus field; an empty value lists records of every mode.
	/// </summary>
	protected string _cMode;

	/// <summary>
	/// Returns every row whose To value, the record bookmark, is above zero, so the placeholder row
	/// holding 0 is left out; list view indices start at 1.
	/// </summary>
	public virtual __Array AllItems
	{
		get
		{
			uint i;
			uint l;
			ListViewItem o;
			__Array oAll;

			oAll = new __Array();
			l = (uint)oDClivEmails.ItemCount;

			for (i = 1; i <= l; i++)
			{
				o = (ListViewItem)__Usual.ToObject(oDClivEmails.GetItemAttributes(i));

				if (o != null)
				{
					if (o.GetValue(ResourceSymbols.To) > 0)
					{
						RT.AAdd(oAll, o);
					}
				}
			}

			return oAll;
		}
	}

	/// <summary>
	/// Same filter as AllItems, but keeps only rows that are selected or carry state image 2.
	/// </summary>
	public virtual __Array MarkedItems
	{
		get
		{
			uint i;
			uint l;
			ListViewItem o;
			__Array oAll;

			oAll = new __Array();
			l = (uint)oDClivEmails.ItemCount;

			for (i = 1; i <= l; i++)
			{
				o = (ListViewItem)__Usual.ToObject(oDClivEmails.GetItemAttributes(i));

				if (o != null)
				{
					if (o.GetValue(ResourceSymbols.To) > 0)
					{
						if ((bool)o.Selected || o.StateImageIndex == 2)
						{
							RT.AAdd(oAll, o);
						}
					}
				}
			}

			return oAll;
		}
	}

	public virtual __Usual getOdClivEMails
	{
		get
		{
			return oDClivEmails;
		}
	}

	/// <summary>
	/// Reads and writes properties by name at runtime on objects held as usuals.
	/// </summary>
	private static __Usual LateGet(__Usual oObject, string cName)
	{
		return RT.IVarGet(__Usual.ToObject(oObject), cName);
	}

	private static void LatePut(__Usual oObject, string cName, __Usual uValue)
	{
		RT.IVarPut(__Usual.ToObject(oObject), cName, uValue);
	}

	/// <summary>
	/// Column symbols double as field names that FillListView reads, so a new column must match a
	/// database field or be filled separately.
	/// </summary>
	public virtual void CreateListView()
	{
		oDClivEmails.AddColumn(new ListViewColumn(20, new HyperLabel(ResourceSymbols.To, "An")));
		oDClivEmails.AddColumn(new ListViewColumn(20, new HyperLabel(ResourceSymbols._betreff, "Betreff")));
		oDClivEmails.AddColumn(new ListViewColumn(15, new HyperLabel(ResourceSymbols._created, "Erzeugt am")));
		oDClivEmails.AddColumn(new ListViewColumn(15, new HyperLabel(ResourceSymbols._changed, "Geändert am")));
		oDClivEmails.AddColumn(new ListViewColumn(15, new HyperLabel(ResourceSymbols._send, "Gesendet am")));
		oDClivEmails.AddColumn(new ListViewColumn(20, new HyperLabel(ResourceSymbols.Cc, "CC")));
		oDClivEmails.AddColumn(new ListViewColumn(20, new HyperLabel(ResourceSymbols.Bcc, "BCC")));
		oDClivEmails.AddColumn(new ListViewColumn(20, new HyperLabel(ResourceSymbols._einfuegen, "Einfügen")));
		oDClivEmails.AddColumn(new ListViewColumn(3, new HyperLabel(ResourceSymbols._format, "Html")));
		oDClivEmails.AddColumn(new ListViewColumn(3, new HyperLabel(ResourceSymbols._zipped, "Zip")));

		oDClivEmails.SmallImageList = RT.Send(this.Owner, "GetImageList", __Usual._NIL, new Range(119, 125));
	}

	/// <summary>
	/// Removing all rows makes Show refill the list the next time it runs; the sort header is
	/// cleared as well.
	/// </summary>
	public virtual void DeleteListView()
	{
		if (oDClivEmails.ItemCount > 0)
		{
			oDClivEmails.DeleteAll();
			oDClivEmails.RemoveSortHeader();
		}
	}

	/// <summary>
	/// Only a NIL value is skipped, so the placeholder row's 0 is still sent to the owner's goto.
	/// </summary>
	public virtual void EditListViewItem(ListViewItem oLVI)
	{
		__Usual uAn;

		if (oLVI != null)
		{
			uAn = oLVI.GetValue(ResourceSymbols.To);
			if (!RT.IsNil(uAn))
			{
				RT.Send(this.Owner, "goto", uAn);
			}
		}
	}

	public virtual void FeedbackHide()
	{
		oDCtxtEmails.Hide();
		oDCbarEmails.Hide();
	}

	public virtual void FeedbackShow(string cCaption, uint nItem)
	{
		oDCtxtEmails.Caption = cCaption;
		oDCbarEmails.Position = nItem;
	}

	/// <summary>
	/// Shrinks the rich-text control to make room for the caption and bar: height 300, caption y
	/// 200, caption height 20, bar y 225 gives 300-200-20+225-10 = 295. FeedbackStop adds the same
	/// amount back, so an unpaired call leaves the size wrong.
	/// </summary>
	public virtual unsafe void FeedbackStart(string cCaption, uint nItems)
	{
		Win32.SetWindowPos(oDCrtfEMail.Handle(), null, 0, 0, (int)LateGet(oDCrtfEMail.Size, "width"), (int)(LateGet(oDCrtfEMail.Size, "height") - LateGet(oDCtxtEmails.Origin, "y") - LateGet(oDCtxtEmails.Size, "height") + LateGet(oDCbarEmails.Origin, "y") - 10), SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_NOOWNERZORDER);

		oDCtxtEmails.Show();
		oDCbarEmails.Show();

		oDCtxtEmails.Caption = cCaption;
		// The bar range starts at 1, so FeedbackShow takes 1-based positions up to nItems.
		oDCbarEmails.Range = new Range(1, nItems);
	}

	public virtual unsafe void FeedbackStop()
	{
		FeedbackHide();

		Win32.SetWindowPos(oDCrtfEMail.Handle(), null, 0, 0, (int)LateGet(oDCrtfEMail.Size, "width"), (int)(LateGet(oDCrtfEMail.Size, "height") + LateGet(oDCtxtEmails.Origin, "y") + LateGet(oDCtxtEmails.Size, "height") - LateGet(oDCbarEmails.Origin, "y") + 10), SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_NOOWNERZORDER);
	}

	public virtual void FeedbackText(string cCaption)
	{
		oDCtxtEmails.Caption = cCaption;
	}

	public virtual unsafe void FillListView()
	{
		uint i, nCount, nFields;
		dbEmails oDb;
		ListViewItem oItem;
		__Symbol oSym;
		uint uMax;

		if (oDClivEmails.ItemCount > 0)
		{
			oDClivEmails.DeleteAll();
		}

		oDb = (dbEmails)__Usual.ToObject(LateGet(this.Owner, "DbEmails"));

		oDb.GoTop();

		// The loop condition also tests modus, so reading stops at the first record whose mode
		// differs.
		if (_cMode != "")
		{
			oDb.SetFilter("modus=" + _cMode);
		}

		// Upper bound on rows read, taken from the owner's setup.
		uMax = (uint)LateGet(LateGet(this.Owner, "Setup"), "MaxCount");

		nCount = 0;
		nFields = (uint)oDClivEmails.ColumnCount;

		while (!(bool)oDb.EoF && (RT.Empty(_cMode) || oDb.FIELDGET(ResourceSymbols._modus) == _cMode) && nCount < uMax)
		{
			oItem = new ListViewItem();

			for (i = 1; i <= nFields; i++)
			{
				oSym = (__Symbol)LateGet(oDClivEmails.GetColumn(i), "nameSym");

				// To and the three date columns are filled separately below; every other column is
				// read as the field of the same name.
				if (!RT.InList(oSym, ResourceSymbols.To, ResourceSymbols._created, ResourceSymbols._changed, ResourceSymbols._send))
				{
					oItem.SetValue(oDb.FIELDGET(oSym), oSym);
				}
			}

			// The icon index is the numeric mode plus 8, e.g. mode "2" gives image 10.
			oItem.ImageIndex = RT.Val((string)oDb.FIELDGET(ResourceSymbols._modus)) + 8;

			// The bookmark goes into the value and the address into the text, so later code
			// reaches the record through the value.
			oItem.SetValue(oDb.BookMark, ResourceSymbols.To);

			oItem.SetText(oDb.FIELDGET(ResourceSymbols.To), ResourceSymbols.To);

			// Date and time fields are joined as "date - time" text.
			oItem.SetText(RT.DToC((__Date)oDb.FIELDGET(ResourceSymbols._created_am)) + " - " + oDb.FIELDGET(ResourceSymbols._created_um), ResourceSymbols._created);
			oItem.SetText(RT.DToC((__Date)oDb.FIELDGET(ResourceSymbols._changed_am)) + " - " + oDb.FIELDGET(ResourceSymbols._changed_um), ResourceSymbols._changed);

			if (!RT.Empty(oDb.FIELDGET(ResourceSymbols._send_am)))
			{
				oItem.SetText(RT.DToC((__Date)oDb.FIELDGET(ResourceSymbols._send_am)) + " - " + oDb.FIELDGET(ResourceSymbols._send_um), ResourceSymbols._send);
			}

			oDClivEmails.AddItem(oItem);

			nCount++;
			oDb.Skip(1);
		}

		// With nothing found, or when the limit was reached, one extra row with value 0 and the
		// image after the last one carries a message. Exactly uMax records also show the limit
		// text.
		if (nCount == 0 || nCount >= uMax)
		{
			oItem = new ListViewItem();

			oItem.SetValue(0, ResourceSymbols.To);
			oItem.ImageIndex = Win32.ImageList_GetImageCount((void*)RT.Send(oDClivEmails.SmallImageList, "handle")) + 1;

			if (nCount == 0)
			{
				oItem.SetText("Keine Einträge vorhanden.", ResourceSymbols.To);
			}
			else
			{
				oItem.SetText("Anzeige auf " + RT.NTrim(uMax) + " beschränkt.", ResourceSymbols.To);
			}

			oDClivEmails.AddItem(oItem);
		}

		if (nCount == 0)
		{
			oDCrtfEMail.TextValue = "";
		}
		else
		{
			oDClivEmails.SelectItem(1);
		}

		oDCrtfEMail.Html = true;

		oDClivEmails.AutoSize();

		// Removes the filter so the owner's database is not left filtered.
		oDb.clearFilter();
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewColumnClick(params __Usual[] args)
	{
		__Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		__Usual oLVC;

		base.ListViewColumnClick(oEvent);

		oLVC = LateGet(oEvent, "listViewColumn");

		// Date columns switch to the value-based sort methods; every other column uses the plain
		// ones.
		if (RT.InList(LateGet(oLVC, "nameSym"), ResourceSymbols._created, ResourceSymbols._changed, ResourceSymbols._send))
		{
			LatePut(LateGet(oEvent, "control"), "SortingDownMethod", ResourceSymbols._sortingdownvalue);
			LatePut(LateGet(oEvent, "control"), "SortingUpMethod", ResourceSymbols._sortingupvalue);
		}
		else
		{
			LatePut(LateGet(oEvent, "control"), "SortingDownMethod", ResourceSymbols._sortingdown);
			LatePut(LateGet(oEvent, "control"), "SortingUpMethod", ResourceSymbols._sortingup);
		}

		RT.Send(LateGet(oEvent, "control"), "SetSortColumn", LateGet(oLVC, "nameSym"));

		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewItemChanged(params __Usual[] args)
	{
		__Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		ListViewItem oLVI;

		base.ListViewItemChanged(oEvent);

		oLVI = (ListViewItem)__Usual.ToObject(LateGet(oEvent, "listViewItem"));

		if (oLVI != null)
		{
			if ((bool)oLVI.Selected)
			{
				ViewListViewItem(oLVI);
			}
		}

		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewMouseButtonDoubleClick(params __Usual[] args)
	{
		__Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		ListViewItem oLVI;

		base.ListViewMouseButtonDoubleClick(oEvent);

		oLVI = (ListViewItem)__Usual.ToObject(LateGet(oEvent, "listViewItem"));

		if (oLVI != null)
		{
			if ((bool)oLVI.Selected)
			{
				EditListViewItem(oLVI);
			}
		}

		return default(__Usual);
	}

	/// <summary>
	/// Asks for confirmation with the count and the target folder name, which is taken from the
	/// owner's Mode list at the numeric value of cMode.
	/// </summary>
	public virtual void MoveItem(string cMode)
	{
		uint i, nEntries;
		dbEmails oDb;
		__Array oAll;

		oDb = (dbEmails)__Usual.ToObject(LateGet(this.Owner, "DbEmails"));

		oAll = MarkedItems;

		nEntries = RT.ALen(oAll);

		if (nEntries > 0 && new TextBoxEx(this.Owner, "Achtung", "Die markierten " + RT.NTrim(nEntries) + " Einträge" + "\r\n" + "in den Ordner " + "\"" + ((IIndexer)__Usual.ToObject(LateGet(this.Owner, "Mode")))[(int)RT.Val(cMode)] + "\"" + " verschieben?", MB_ICONEXCLAMATION + MB_YESNO).Show() == IDYES)
		{
			// Walks from the last marked row to the first, so deleting a row does not shift the
			// indices of rows still to be removed.
			for (i = nEntries; i >= 1; i--)
			{
				oDb.RecNo = RT.Send(oAll[(int)i - 1], "getValue", ResourceSymbols.To);

				// The field is written only when the record is reached and locked, but the row
				// leaves the view either way.
				if (!(bool)oDb.EoF && (bool)oDb.NetRLock())
				{
					oDb.FIELDPUT(ResourceSymbols._modus, cMode);
					oDb.UnLock();
				}

				oDClivEmails.DeleteItem(LateGet(oAll[(int)i - 1], "itemIndex"));
			}

			// The owner rebuilds its views, so the moved records appear in their new folder.
			RT.Send(this.Owner, "DeleteListViews");
		}
	}

	public virtual void EditSelectedListViewItem()
	{
		EditListViewItem((ListViewItem)__Usual.ToObject(oDClivEmails.GetSelectedItem()));
	}

	/// <summary>
	/// Fills the list only when it is empty, so a filled list keeps its rows and sort order across
	/// shows.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public override __Usual Show(params __Usual[] args)
	{
		base.Show();

		if (oDClivEmails.ItemCount == 0)
		{
			FillListView();
		}

		return default(__Usual);
	}

	/// <summary>
	/// Positions the owner's database by the stored bookmark, then loads its Body field into the
	/// rich-text control.
	/// </summary>
	public virtual void ViewListViewItem(ListViewItem oLVI)
	{
		__Usual uBookmark;

		uBookmark = oLVI.GetValue(ResourceSymbols.To);

		if (!RT.IsNil(uBookmark))
		{
			LatePut(LateGet(this.Owner, "dbEMails"), "bookmark", uBookmark);
			oDCrtfEMail.Value = RT.Send(LateGet(this.Owner, "dbEMails"), "fieldGet", ResourceSymbols.Body);
		}
	}
}
