// Stand-in for the VO GUI list controls (ListBox, ComboBox, ComboBoxEx, ListView with items and columns, TreeView with items, TabControl).
using System;
using System.Collections.Generic;
using System.Linq;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;

namespace VO
{
	/// <summary>A list of texts, each with a return value; CurrentItemNo is 1-based (0 = none).</summary>
	public class BaseListBox : TextControl
	{
		protected internal __Array aDisplayValues = new __Array();
		protected internal __Array aRetValues = new __Array();
		protected int nCurrent;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public BaseListBox(params __Usual[] args) : base(args) { }

		protected override void __InitText(string c) { }

		public virtual __Usual ItemCount => aDisplayValues.Length;
		public virtual __Usual CurrentItemNo
		{
			get => nCurrent;
			set { int n = G.Int(value); nCurrent = n >= 1 && n <= aDisplayValues.Length ? n : 0; __SyncFromSelection(); }
		}
		public virtual __Usual CurrentItem
		{
			get => nCurrent > 0 ? aDisplayValues[nCurrent - 1] : (__Usual)"";
			set { int n = __Find(G.Str(value), true, 0); if (n > 0) CurrentItemNo = n; else { cText = G.Str(value); } }
		}
		public override __Usual Value
		{
			get => nCurrent > 0 ? aRetValues[nCurrent - 1] : uValue;
			set
			{
				uValue = value; lChanged = true; lValueChanged = true;
				for (int i = 0; i < aRetValues.Length; i++) if (aRetValues[i] == value) { nCurrent = i + 1; cText = G.Str(aDisplayValues[i]); return; }
				nCurrent = 0; cText = __ValueToText(value);
			}
		}
		public override __Usual __Value { get => Value; set => Value = value; }
		public override __Usual TextValue
		{
			get => nCurrent > 0 ? aDisplayValues[nCurrent - 1] : (__Usual)cText;
			set { int n = __Find(G.Str(value), true, 0); if (n > 0) { nCurrent = n; __SyncFromSelection(); } else cText = G.Str(value); lChanged = true; }
		}

		private void __SyncFromSelection()
		{
			if (nCurrent > 0) { cText = G.Str(aDisplayValues[nCurrent - 1]); uValue = aRetValues[nCurrent - 1]; }
		}

		protected int __Find(string c, bool whole, int start)
		{
			for (int i = Math.Max(start, 0); i < aDisplayValues.Length; i++)
			{
				string d = G.Str(aDisplayValues[i]);
				if (whole ? G.SameName(d.TrimEnd(), c.TrimEnd()) : d.StartsWith(c, StringComparison.OrdinalIgnoreCase)) return i + 1;
			}
			return 0;
		}

		[ClipperCallingConvention(new string[] { "cItem", "nItemNumber", "uRetValue" })]
		public virtual __Usual AddItem(params __Usual[] args)
		{
			__Usual item = G.Arg(args, 0);
			int at = G.Int(G.Arg(args, 1));
			__Usual ret = args != null && args.Length > 2 ? args[2] : item;
			if (at >= 1 && at <= aDisplayValues.Length)
			{
				G.Ins(ref aDisplayValues, at - 1, item);
				G.Ins(ref aRetValues, at - 1, ret);
				if (nCurrent >= at) nCurrent++;
				return at;
			}
			aDisplayValues.Add(item);
			aRetValues.Add(ret);
			return aDisplayValues.Length;
		}

		[ClipperCallingConvention(new string[] { "nItemNumber" })]
		public virtual __Usual DeleteItem(params __Usual[] args)
		{
			int n = args != null && args.Length > 0 && !args[0].IsNil ? G.Int(args[0]) : nCurrent;
			if (n < 1 || n > aDisplayValues.Length) return false;
			G.Del(ref aDisplayValues, n - 1);
			G.Del(ref aRetValues, n - 1);
			if (nCurrent == n) nCurrent = 0; else if (nCurrent > n) nCurrent--;
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual DeleteAll(params __Usual[] args) { aDisplayValues = new __Array(); aRetValues = new __Array(); nCurrent = 0; cText = ""; return true; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Clear(params __Usual[] args) => DeleteAll();

		[ClipperCallingConvention(new string[] { "nItemNumber", "nLength" })]
		public virtual __Usual GetItem(params __Usual[] args)
		{
			int n = G.Int(G.Arg(args, 0), nCurrent);
			if (n == 0) n = nCurrent;
			return n >= 1 && n <= aDisplayValues.Length ? aDisplayValues[n - 1] : (__Usual)"";
		}

		[ClipperCallingConvention(new string[] { "nItemNumber" })]
		public virtual __Usual GetItemValue(params __Usual[] args)
		{
			int n = G.Int(G.Arg(args, 0), nCurrent);
			if (n == 0) n = nCurrent; // VO: item 0 is the current item
			return n >= 1 && n <= aRetValues.Length ? aRetValues[n - 1] : __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "cItem", "lWholeItem", "nStart" })]
		public virtual __Usual FindItem(params __Usual[] args) => __Find(G.Str(G.Arg(args, 0)), G.Logic(G.Arg(args, 1), true), G.Int(G.Arg(args, 2)));

		[ClipperCallingConvention(new string[] { "nItemNumber", "lSelect" })]
		public virtual __Usual SelectItem(params __Usual[] args) { CurrentItemNo = G.Arg(args, 0); return nCurrent > 0; }

		[ClipperCallingConvention(new string[] { "nItemNumber", "cNewItem" })]
		public virtual __Usual SetItem(params __Usual[] args)
		{
			int n = G.Int(G.Arg(args, 0));
			if (n < 1 || n > aDisplayValues.Length) return false;
			aDisplayValues[n - 1] = G.Arg(args, 1);
			return true;
		}

		/// <summary>Fills the list: an array of texts or of {text, value} pairs, or a data server with a display and a value field.</summary>
		[ClipperCallingConvention(new string[] { "aContents", "symField1", "symField2" })]
		public virtual __Usual FillUsing(params __Usual[] args)
		{
			DeleteAll();
			__Usual src = G.Arg(args, 0);
			if (src.IsArray)
			{
				foreach (__Usual e in (__Array)src)
				{
					if (e.IsArray && ((__Array)e).Length >= 2) AddItem(((__Array)e)[0], 0, ((__Array)e)[1]);
					else if (e.IsArray && ((__Array)e).Length == 1) AddItem(((__Array)e)[0], 0, ((__Array)e)[0]);
					else AddItem(e, 0, e);
				}
			}
			else if (src.IsObject && src.Value != null)
			{
				object srv = src.Value;
				__Usual f1 = G.Arg(args, 1), f2 = args != null && args.Length > 2 ? args[2] : G.Arg(args, 1);
				if (f1.IsNil) f1 = 1;
				if (f2.IsNil) f2 = f1;
				try
				{
					RT.Send(srv, "GoTop");
					int guard = 0;
					while (!(bool)RT.IVarGet(srv, "EoF") && guard++ < 100000)
					{
						AddItem(RT.Send(srv, "FIELDGET", f1), 0, RT.Send(srv, "FIELDGET", f2));
						RT.Send(srv, "Skip", 1);
					}
				}
				catch (Exception) { }
			}
			return true;
		}

		internal override string __ScreenValue => nCurrent > 0 ? "<" + G.Str(aDisplayValues[nCurrent - 1]) + ">" : "<" + cText + ">";
		internal override IEnumerable<string> __ScreenRows()
		{
			for (int i = 0; i < aDisplayValues.Length; i++)
				yield return (i + 1 == nCurrent ? "* " : "  ") + (i + 1) + ". " + G.Str(aDisplayValues[i]);
		}

		internal override bool __UserPick(string c)
		{
			int n = int.TryParse(c.Trim(), out int k) && k >= 1 && k <= aDisplayValues.Length ? k : __Find(c, true, 0);
			if (n == 0) n = __Find(c, false, 0);
			if (n == 0) return false;
			CurrentItemNo = n;
			lChanged = true;
			__Raise(NotifyKind.ListSelect);
			return true;
		}

		internal override bool __UserSet(string c)
		{
			if (__Find(c, true, 0) > 0) return __UserPick(c);
			cText = c; nCurrent = 0; uValue = c; lChanged = true;
			__Raise(NotifyKind.EditChange);
			return true;
		}
	}

	public class ListBox : BaseListBox
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public ListBox(params __Usual[] args) : base(args) { }

		/// <summary>
		/// At most 1 in this stub, because only one current item is kept; a VO list box that allows
		/// multiple selection counts every selected item.
		/// </summary>
		public virtual __Usual SelectedCount => nCurrent > 0 ? 1 : 0;
	}

	public class ComboBox : ListBox
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public ComboBox(params __Usual[] args) : base(args) { }

		public override __Usual CurrentText { get => TextValue; set => TextValue = value; }

		/// <summary>
		/// ShowDropDown and HideDropDown change nothing in this stub and only return true; in VO
		/// they open and close the combo box's list.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual ShowDropDown(params __Usual[] args) => true;
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual HideDropDown(params __Usual[] args) => true;
	}

	public class ComboBoxEx : ComboBox
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public ComboBoxEx(params __Usual[] args) : base(args) { }

		public virtual __Usual ImageList { get; set; }
	}

	/// <summary>A column of a list view: width, name and caption.</summary>
	public class ListViewColumn : VObject
	{
		protected int nWidth;
		protected __Symbol symName;
		protected string cCaption = "";
		protected int kAlign;
		protected internal object oOwner;
		protected internal __Array aValueList = new __Array();

		[ClipperCallingConvention(new string[] { "nWidth", "xColumnID", "kAlignment" })]
		public ListViewColumn(params __Usual[] args)
		{
			nWidth = G.Int(G.Arg(args, 0), 10);
			object id = G.Obj(args, 1);
			if (id is HyperLabel hl) { symName = hl.NameSym; cCaption = hl.Caption ?? ""; }
			else if (id is __Symbol s) { symName = s; cCaption = s.ToString(); }
			else if (id is string c) { symName = new __Symbol(c); cCaption = c; }
			kAlign = G.Int(G.Arg(args, 2));
		}

		public virtual __Usual Width { get => nWidth; set => nWidth = G.Int(value); }
		public virtual __Usual Caption { get => cCaption; set => cCaption = G.Str(value); }
		public virtual __Symbol NameSym { get => symName; set => symName = value; }
		public virtual __Usual Alignment { get => kAlign; set => kAlign = G.Int(value); }
		public virtual __Usual Owner => G.U(oOwner);
		public virtual __Usual HyperLabel => new __Usual((object)new HyperLabel(symName, cCaption));
		public virtual __Usual __ValueList => aValueList;
		public virtual __Usual Index => oOwner is ListView lv ? lv.__ColumnIndex(this) : 0;
	}

	/// <summary>A row of a list view: a text and a value per column, images and state.</summary>
	public class ListViewItem : VObject
	{
		protected readonly Dictionary<__Symbol, string> aTexts = new Dictionary<__Symbol, string>();
		protected readonly Dictionary<__Symbol, __Usual> aValues = new Dictionary<__Symbol, __Usual>();
		protected int nImage = -1, nStateImage, nOverlay;
		protected bool lSelected, lChecked, lFocused;
		protected int nIndex;
		protected __Usual uLParam;
		protected internal ListView oOwner;

		[ClipperCallingConvention(new string[] { })]
		public ListViewItem(params __Usual[] args) { }

		private __Symbol Col(__Usual u)
		{
			if (u.IsSymbol) return (__Symbol)u;
			if (u.IsString) return new __Symbol((string)u);
			if (oOwner != null && oOwner.__ColumnCount > 0) return oOwner.__ColumnSym(G.IsNum(u) ? G.Int(u) : 1);
			return default;
		}

		[ClipperCallingConvention(new string[] { "symColumnName", "nLength" })]
		public virtual __Usual GetText(params __Usual[] args) => aTexts.TryGetValue(Col(G.Arg(args, 0)), out string t) ? t : "";

		[ClipperCallingConvention(new string[] { "cNewText", "symColumnName" })]
		public virtual __Usual SetText(params __Usual[] args) { aTexts[Col(G.Arg(args, 1))] = G.Str(G.Arg(args, 0)); return true; }

		[ClipperCallingConvention(new string[] { "symColumnName" })]
		public virtual __Usual GetValue(params __Usual[] args) => aValues.TryGetValue(Col(G.Arg(args, 0)), out __Usual v) ? v : __Usual._NIL;

		[ClipperCallingConvention(new string[] { "uNewValue", "symColumnName" })]
		public virtual __Usual SetValue(params __Usual[] args)
		{
			__Symbol c = Col(G.Arg(args, 1));
			aValues[c] = G.Arg(args, 0);
			if (!aTexts.ContainsKey(c)) aTexts[c] = G.Str(G.Arg(args, 0));
			return true;
		}

		public virtual __Usual ImageIndex { get => nImage; set => nImage = G.Int(value); }
		public virtual __Usual StateImageIndex { get => nStateImage; set => nStateImage = G.Int(value); }
		public virtual __Usual OverlayImageIndex { get => nOverlay; set => nOverlay = G.Int(value); }
		public virtual __Usual Selected { get => lSelected; set => lSelected = G.Logic(value); }
		public virtual __Usual Checked { get => lChecked; set => lChecked = G.Logic(value); }
		public virtual __Usual Focused { get => lFocused; set => lFocused = G.Logic(value); }
		public virtual __Usual ItemIndex { get => nIndex; set => nIndex = G.Int(value); }
		public virtual __Usual Disabled { get; set; }
		public virtual __Usual DropTarget { get; set; }
		public virtual __Usual Indent { get; set; }
		public virtual __Usual Cut { get; set; }
		public virtual __Usual Lparam { get => uLParam; set => uLParam = value; }

		internal ListViewItem __Clone()
		{
			var c = (ListViewItem)MemberwiseClone();
			return c;
		}

		internal string __Row(IList<ListViewColumn> cols)
		{
			if (cols.Count == 0) return string.Join(" | ", aTexts.Values);
			return string.Join(" | ", cols.Select(c => aTexts.TryGetValue(c.NameSym, out string t) ? t : ""));
		}
	}

	/// <summary>A list view: columns and rows; GetItemAttributes/SelectItem take 1-based row numbers.</summary>
	public class ListView : TextControl
	{
		protected readonly List<ListViewColumn> aColumns = new List<ListViewColumn>();
		protected readonly List<ListViewItem> aItems = new List<ListViewItem>();
		protected __Usual uSmallImageList, uLargeImageList, uStateImageList;
		protected __Symbol symView = new __Symbol("REPORTVIEW");
		protected __Symbol symSort;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
		public ListView(params __Usual[] args) : base(args) { lDataAware = false; }

		internal int __ColumnCount => aColumns.Count;
		internal __Symbol __ColumnSym(int n) => n >= 1 && n <= aColumns.Count ? aColumns[n - 1].NameSym : default;
		internal int __ColumnIndex(ListViewColumn c) => aColumns.IndexOf(c) + 1;
		public IList<ListViewItem> __Items => aItems;

		private void Renumber() { for (int i = 0; i < aItems.Count; i++) aItems[i].ItemIndex = i + 1; }

		public virtual __Usual ItemCount => aItems.Count;
		public virtual __Usual ColumnCount => aColumns.Count;
		public virtual __Usual SelectedCount => aItems.Count(i => (bool)i.Selected);
		public virtual __Usual SmallImageList { get => uSmallImageList; set => uSmallImageList = value; }
		public virtual __Usual LargeImageList { get => uLargeImageList; set => uLargeImageList = value; }
		public virtual __Usual StateImageList { get => uStateImageList; set => uStateImageList = value; }
		public virtual __Usual FullRowSelect { get; set; }
		public virtual __Usual GridLines { get; set; }
		public virtual __Usual HeaderDragDrop { get; set; }
		public virtual __Usual CheckBoxes { get; set; }
		public virtual __Usual CurrentView => symView;
		public virtual __Usual ColumnOrderArray
		{
			// Always the columns in their stored order, 1 to n, in this stub; in VO this gives the
			// order in which the columns are shown.
			get { var a = new __Array(); for (int i = 1; i <= aColumns.Count; i++) a.Add((__Usual)i); return a; }
			// A new column order is ignored in this stub; in VO setting it rearranges the shown
			// columns.
			set { }
		}
		public virtual __Usual __SortRoutineName => symSort;

		[ClipperCallingConvention(new string[] { "oListViewColumn" })]
		public virtual __Usual AddColumn(params __Usual[] args)
		{
			if (!(G.Obj(args, 0) is ListViewColumn c)) return false;
			c.oOwner = this;
			aColumns.Add(c);
			return true;
		}

		[ClipperCallingConvention(new string[] { "oListViewColumn", "nInsertAfter" })]
		public virtual __Usual InsertColumn(params __Usual[] args)
		{
			if (!(G.Obj(args, 0) is ListViewColumn c)) return false;
			c.oOwner = this;
			int at = Math.Min(Math.Max(G.Int(G.Arg(args, 1)), 0), aColumns.Count);
			aColumns.Insert(at, c);
			return true;
		}

		[ClipperCallingConvention(new string[] { "xColumnID" })]
		public virtual __Usual GetColumn(params __Usual[] args)
		{
			__Usual x = G.Arg(args, 0);
			if (G.IsNum(x)) { int n = G.Int(x); return n >= 1 && n <= aColumns.Count ? new __Usual(aColumns[n - 1]) : __Usual._NIL; }
			string name = G.Str(x);
			foreach (ListViewColumn c in aColumns) if (G.SameName(c.NameSym.ToString(), name)) return new __Usual(c);
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "xColumnID" })]
		public virtual __Usual DeleteColumn(params __Usual[] args)
		{
			if (G.Obj(GetColumn(args)) is ListViewColumn c) { aColumns.Remove(c); return true; }
			return false;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual DeleteAllColumns(params __Usual[] args) { aColumns.Clear(); return true; }

		[ClipperCallingConvention(new string[] { "oListViewItem" })]
		public virtual __Usual AddItem(params __Usual[] args)
		{
			if (!(G.Obj(args, 0) is ListViewItem it)) return 0;
			it = it.__Clone();
			it.oOwner = this;
			aItems.Add(it);
			Renumber();
			return aItems.Count;
		}

		[ClipperCallingConvention(new string[] { "oListViewItem" })]
		public virtual __Usual InsertItem(params __Usual[] args)
		{
			if (!(G.Obj(args, 0) is ListViewItem it)) return 0;
			int at = Math.Min(Math.Max(G.Int(it.ItemIndex) - 1, 0), aItems.Count);
			it = it.__Clone();
			it.oOwner = this;
			aItems.Insert(at, it);
			Renumber();
			return at + 1;
		}

		[ClipperCallingConvention(new string[] { "nItem" })]
		public virtual __Usual DeleteItem(params __Usual[] args)
		{
			int n = G.Obj(args, 0) is ListViewItem li ? G.Int(li.ItemIndex) : G.Int(G.Arg(args, 0));
			if (n < 1 || n > aItems.Count) return false;
			aItems.RemoveAt(n - 1);
			Renumber();
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual DeleteAll(params __Usual[] args) { aItems.Clear(); return true; }

		/// <summary>A copy of row n (1-based); changes go back with SetItemAttributes.</summary>
		[ClipperCallingConvention(new string[] { "nItem" })]
		public virtual __Usual GetItemAttributes(params __Usual[] args)
		{
			int n = G.Int(G.Arg(args, 0));
			return n >= 1 && n <= aItems.Count ? new __Usual(aItems[n - 1].__Clone()) : __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "oListViewItem" })]
		public virtual __Usual SetItemAttributes(params __Usual[] args)
		{
			if (!(G.Obj(args, 0) is ListViewItem it)) return false;
			int n = G.Int(it.ItemIndex);
			if (n < 1 || n > aItems.Count) return false;
			it = it.__Clone();
			it.oOwner = this;
			aItems[n - 1] = it;
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GetSelectedItem(params __Usual[] args)
		{
			ListViewItem it = aItems.FirstOrDefault(i => (bool)i.Selected);
			return it == null ? __Usual._NIL : new __Usual(it.__Clone());
		}

		/// <summary>The next row after nItemStart (1-based; 0 = from the top) that has the asked state.</summary>
		[ClipperCallingConvention(new string[] { "kRelationship", "lDisabled", "lDropTarget", "lFocused", "lSelected", "nItemStart" })]
		public virtual __Usual GetNextItem(params __Usual[] args)
		{
			bool sel = G.Logic(G.Arg(args, 4)), foc = G.Logic(G.Arg(args, 3));
			int start = G.Int(G.Arg(args, 5));
			int kRel = G.Int(G.Arg(args, 0));
			if (kRel == 0x0100 && start > 0) { int k = start - 2; return k >= 0 && k < aItems.Count ? new __Usual(aItems[k].__Clone()) : __Usual._NIL; }
			for (int i = Math.Max(start, 0); i < aItems.Count; i++)
			{
				if (sel && !(bool)aItems[i].Selected) continue;
				if (foc && !(bool)aItems[i].Focused) continue;
				return new __Usual(aItems[i].__Clone());
			}
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "nItem", "lSelect" })]
		public virtual __Usual SelectItem(params __Usual[] args)
		{
			int n = G.Obj(args, 0) is ListViewItem li ? G.Int(li.ItemIndex) : G.Int(G.Arg(args, 0));
			bool on = G.Logic(G.Arg(args, 1), true);
			if (n < 1 || n > aItems.Count) return false;
			if (on) foreach (ListViewItem i in aItems) { i.Selected = false; i.Focused = false; }
			aItems[n - 1].Selected = on;
			aItems[n - 1].Focused = on;
			return true;
		}

		[ClipperCallingConvention(new string[] { "nItem", "lSelect" })]
		public virtual __Usual DeselectItem(params __Usual[] args) => SelectItem(G.Arg(args, 0), false);

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual DeselectAll(params __Usual[] args) { foreach (ListViewItem i in aItems) i.Selected = false; return true; }

		/// <summary>
		/// Scrolls nothing in this stub and only returns true; in VO the list view scrolls until
		/// the row can be seen.
		/// </summary>
		[ClipperCallingConvention(new string[] { "nItem", "lPartial" })]
		public virtual __Usual EnsureVisible(params __Usual[] args) => true;

		/// <summary>
		/// Only the mode symbol is kept in this stub, and no other way of showing the rows follows
		/// from it.
		/// </summary>
		[ClipperCallingConvention(new string[] { "symViewMode" })]
		public virtual __Usual ViewAs(params __Usual[] args) { symView = G.Sym(G.Arg(args, 0)); return true; }

		[ClipperCallingConvention(new string[] { "symMethodName" })]
		public virtual __Usual EnableSort(params __Usual[] args) { symSort = G.Sym(G.Arg(args, 0)); return true; }

		/// <summary>Sorts the rows with the list view's own method named by EnableSort (it gets two items, returns -1/0/1).</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual SortItems(params __Usual[] args)
		{
			string m = symSort.ToString();
			if (m.Length == 0 || !RT.IsMethod(this, m)) return false;
			var sorted = aItems.ToList();
			sorted.Sort((a, b) => G.Int(RT.Send(this, m, new __Usual(a), new __Usual(b))));
			aItems.Clear(); aItems.AddRange(sorted); Renumber();
			return true;
		}

		/// <summary>
		/// Does nothing in this stub and ignores nItem.
		/// </summary>
		[ClipperCallingConvention(new string[] { "nItem" })]
		public virtual __Usual Update(params __Usual[] args) => true;

		internal override string __ScreenValue => aItems.Count + " rows";
		internal override IEnumerable<string> __ScreenRows()
		{
			yield return "   # | " + string.Join(" | ", aColumns.Select(c => c.Caption.ToString()));
			foreach (ListViewItem i in aItems)
				yield return ((bool)i.Selected ? " * " : "   ") + G.Int(i.ItemIndex) + " | " + i.__Row(aColumns);
		}

		internal override bool __UserSet(string c) => false;

		internal override bool __UserPick(string c)
		{
			if (!int.TryParse(c.Trim(), out int n))
				n = aItems.FindIndex(i => i.__Row(aColumns).IndexOf(c, StringComparison.OrdinalIgnoreCase) >= 0) + 1;
			if (n < 1 || n > aItems.Count) return false;
			SelectItem(n);
			__Raise(NotifyKind.ItemChanged, aItems[n - 1].__Clone());
			return true;
		}

		internal bool __UserDoubleClick()
		{
			ListViewItem it = aItems.FirstOrDefault(i => (bool)i.Selected);
			__Raise(NotifyKind.ListDoubleClick, it?.__Clone());
			return true;
		}

		internal bool __UserColumnClick(string c)
		{
			ListViewColumn col = int.TryParse(c, out int n) && n >= 1 && n <= aColumns.Count ? aColumns[n - 1] : aColumns.FirstOrDefault(x => G.SameName(x.NameSym.ToString(), c));
			if (col == null) return false;
			__Raise(NotifyKind.ColumnClick, col);
			return true;
		}
	}

	/// <summary>A node of a tree view.</summary>
	public class TreeViewItem : VObject
	{
		protected __Symbol symName;
		protected string cText = "";
		protected __Usual uValue;
		protected bool lBold, lExpanded, lSelected;
		protected int nImage, nSelImage;
		protected internal TreeView oTree;
		protected internal __Symbol symParent;

		[ClipperCallingConvention(new string[] { "symName", "cText", "uValue", "nImage", "nSelectedImage" })]
		public TreeViewItem(params __Usual[] args)
		{
			symName = G.Sym(G.Arg(args, 0));
			cText = G.Str(G.Arg(args, 1));
			uValue = G.Arg(args, 2);
			nImage = G.Int(G.Arg(args, 3));
			nSelImage = G.Int(G.Arg(args, 4));
		}

		public virtual __Symbol NameSym { get => symName; set => symName = value; }
		public virtual __Usual TextValue { get => cText; set => cText = G.Str(value); }
		public virtual __Usual Value { get => uValue; set => uValue = value; }
		public virtual __Usual Bold { get => lBold; set => lBold = G.Logic(value); }
		public virtual __Usual Expanded { get => lExpanded; set => lExpanded = G.Logic(value); }
		public virtual __Usual Selected { get => lSelected; set => lSelected = G.Logic(value); }
		public virtual __Usual ImageIndex { get => nImage; set => nImage = G.Int(value); }
		public virtual __Usual SelectedImageIndex { get => nSelImage; set => nSelImage = G.Int(value); }
		public virtual __Usual TreeViewControl => G.U(oTree);
		public virtual __Usual Parent => oTree == null ? __Usual._NIL : oTree.GetParentItem(this);
		public virtual __Usual FirstChild => oTree == null ? __Usual._NIL : oTree.GetFirstChildItem(this);
		public virtual __Usual NextSibling => oTree == null ? __Usual._NIL : oTree.GetNextSiblingItem(this);
		public virtual __Usual PreviousSibling => oTree == null ? __Usual._NIL : oTree.GetPreviousSiblingItem(this);
	}

	/// <summary>A tree view: items under parents named by symbol (#ROOT is the top).</summary>
	public class TreeView : TextControl
	{
		protected readonly List<TreeViewItem> aItems = new List<TreeViewItem>();
		protected static readonly __Symbol symRoot = new __Symbol("ROOT");
		protected __Usual uImageList;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
		public TreeView(params __Usual[] args) : base(args) { lDataAware = false; }

		public virtual __Usual ImageList { get => uImageList; set => uImageList = value; }
		public virtual __Usual ItemCount => aItems.Count;

		private TreeViewItem Find(__Usual x)
		{
			object o = G.Obj(x);
			if (o is TreeViewItem t) return aItems.Contains(t) ? t : aItems.FirstOrDefault(i => i.NameSym == t.NameSym);
			__Symbol s = G.Sym(x);
			return aItems.FirstOrDefault(i => i.NameSym == s);
		}

		private IEnumerable<TreeViewItem> ChildrenOf(__Symbol parent) => aItems.Where(i => i.symParent == parent);

		[ClipperCallingConvention(new string[] { "symParentName", "oTreeViewItem" })]
		public virtual __Usual AddItem(params __Usual[] args)
		{
			if (!(G.Obj(args, 1) is TreeViewItem it)) return false;
			__Usual p = G.Arg(args, 0);
			TreeViewItem pi = Find(p);
			it.symParent = pi != null ? pi.NameSym : symRoot;
			it.oTree = this;
			aItems.Add(it);
			return true;
		}

		/// <summary>
		/// symInsertAfter is ignored in this stub, so the item is added last under its parent; in
		/// VO it is placed after the named item.
		/// </summary>
		[ClipperCallingConvention(new string[] { "symParentName", "oTreeViewItem", "symInsertAfter" })]
		public virtual __Usual InsertItem(params __Usual[] args) => AddItem(G.Arg(args, 0), G.Arg(args, 1));

		[ClipperCallingConvention(new string[] { "uItem", "lChildrenOnly" })]
		public virtual __Usual DeleteItem(params __Usual[] args)
		{
			TreeViewItem it = Find(G.Arg(args, 0));
			if (it == null) return false;
			foreach (TreeViewItem c in ChildrenOf(it.NameSym).ToList()) DeleteItem(new __Usual(c));
			if (!G.Logic(G.Arg(args, 1))) aItems.Remove(it);
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual DeleteAll(params __Usual[] args) { aItems.Clear(); return true; }

		[ClipperCallingConvention(new string[] { "symItem" })]
		public virtual __Usual GetItemAttributes(params __Usual[] args) => G.U(Find(G.Arg(args, 0)));

		/// <summary>
		/// The item is ignored in this stub and true is returned; in VO the item's text, state and
		/// images are written back to the tree.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oItem" })]
		public virtual __Usual SetItemAttributes(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GetRootItem(params __Usual[] args) => G.U(ChildrenOf(symRoot).FirstOrDefault());

		[ClipperCallingConvention(new string[] { "uItem" })]
		public virtual __Usual GetFirstChildItem(params __Usual[] args)
		{
			__Usual x = G.Arg(args, 0);
			__Symbol p = x.IsNil ? symRoot : Find(x)?.NameSym ?? G.Sym(x);
			return G.U(ChildrenOf(p).FirstOrDefault());
		}

		private TreeViewItem Sibling(__Usual x, int step)
		{
			TreeViewItem it = Find(x);
			if (it == null) return null;
			var sibs = ChildrenOf(it.symParent).ToList();
			int k = sibs.IndexOf(it) + step;
			return k >= 0 && k < sibs.Count ? sibs[k] : null;
		}

		[ClipperCallingConvention(new string[] { "uItem" })]
		public virtual __Usual GetNextSiblingItem(params __Usual[] args) => G.U(Sibling(G.Arg(args, 0), 1));

		[ClipperCallingConvention(new string[] { "uItem" })]
		public virtual __Usual GetPreviousSiblingItem(params __Usual[] args) => G.U(Sibling(G.Arg(args, 0), -1));

		[ClipperCallingConvention(new string[] { "uItem" })]
		public virtual __Usual GetParentItem(params __Usual[] args)
		{
			TreeViewItem it = Find(G.Arg(args, 0));
			return it == null ? __Usual._NIL : G.U(aItems.FirstOrDefault(i => i.NameSym == it.symParent));
		}

		/// <summary>The next item in display order (depth first).</summary>
		[ClipperCallingConvention(new string[] { "uItem" })]
		public virtual __Usual GetNextVisibleItem(params __Usual[] args)
		{
			var order = Ordered(symRoot).ToList();
			TreeViewItem it = Find(G.Arg(args, 0));
			int k = order.IndexOf(it);
			return k >= 0 && k + 1 < order.Count ? new __Usual(order[k + 1]) : __Usual._NIL;
		}

		private IEnumerable<TreeViewItem> Ordered(__Symbol parent)
		{
			foreach (TreeViewItem c in ChildrenOf(parent).ToList())
			{
				yield return c;
				foreach (TreeViewItem d in Ordered(c.NameSym)) yield return d;
			}
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GetSelectedItem(params __Usual[] args) => G.U(aItems.FirstOrDefault(i => (bool)i.Selected));

		[ClipperCallingConvention(new string[] { "uItem", "symType", "lSelect" })]
		public virtual __Usual SelectItem(params __Usual[] args)
		{
			TreeViewItem it = Find(G.Arg(args, 0));
			if (it == null) return false;
			foreach (TreeViewItem i in aItems) i.Selected = false;
			it.Selected = true;
			return true;
		}

		[ClipperCallingConvention(new string[] { "uItem", "lExpandChildren" })]
		public virtual __Usual Expand(params __Usual[] args) { TreeViewItem it = Find(G.Arg(args, 0)); if (it != null) it.Expanded = true; return it != null; }

		[ClipperCallingConvention(new string[] { "uItem" })]
		public virtual __Usual Collapse(params __Usual[] args) { TreeViewItem it = Find(G.Arg(args, 0)); if (it != null) it.Expanded = false; return it != null; }

		/// <summary>
		/// Scrolls and expands nothing in this stub and only returns true.
		/// </summary>
		[ClipperCallingConvention(new string[] { "uItem" })]
		public virtual __Usual EnsureVisible(params __Usual[] args) => true;

		internal override string __ScreenValue => aItems.Count + " items";
		internal override IEnumerable<string> __ScreenRows()
		{
			foreach (TreeViewItem i in Ordered(symRoot))
			{
				int depth = 0;
				for (__Symbol p = i.symParent; p != symRoot && depth < 50; depth++) p = aItems.FirstOrDefault(x => x.NameSym == p)?.symParent ?? symRoot;
				yield return ((bool)i.Selected ? " * " : "   ") + new string(' ', depth * 2) + i.NameSym + ": " + G.Str(i.TextValue);
			}
		}

		internal override bool __UserSet(string c) => false;

		internal override bool __UserPick(string c)
		{
			TreeViewItem it = aItems.FirstOrDefault(i => G.SameName(i.NameSym.ToString(), c.Trim())) ?? aItems.FirstOrDefault(i => G.SameName(G.Str(i.TextValue), c.Trim()));
			if (it == null) return false;
			SelectItem(new __Usual(it));
			__Raise(NotifyKind.TreeSelect, it);
			return true;
		}

		internal bool __UserDoubleClick()
		{
			__Raise(NotifyKind.TreeDoubleClick, aItems.FirstOrDefault(i => (bool)i.Selected));
			return true;
		}
	}

	/// <summary>Tabs, each a page window named by a symbol; aPages rows are {symbol, caption, page, image}.</summary>
	public class TabControl : TextControl
	{
		protected __Array aPages = new __Array();
		protected Window oCurrentPage;
		protected __Symbol symSelected;
		protected __Usual uImageList;
		protected readonly HashSet<__Symbol> aDisabled = new HashSet<__Symbol>();
		protected readonly Dictionary<__Symbol, string> aTips = new Dictionary<__Symbol, string>();

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
		public TabControl(params __Usual[] args) : base(args) { lDataAware = false; }

		public virtual __Array Pages => aPages;
		public virtual __Usual TabCount => aPages.Length;
		public virtual __Usual SelectedTab => symSelected;
		public virtual __Usual SelectedTabPage => new __Usual(__GetIndexFromSymbol(symSelected) + 1);
		public virtual __Usual CurrentPage { get => G.U(oCurrentPage); set => oCurrentPage = G.Obj(value) as Window; }
		public virtual __Usual ImageList { get => uImageList; set => uImageList = value; }

		public virtual int __GetIndexFromSymbol(__Symbol sym)
		{
			for (int i = 0; i < aPages.Length; i++) if (G.Sym(((__Array)aPages[i])[0]) == sym) return i;
			return -1;
		}

		public virtual __Symbol __GetSymbolFromIndex(int nIndex) => nIndex >= 0 && nIndex < aPages.Length ? G.Sym(((__Array)aPages[nIndex])[0]) : default;

		/// <summary>The page window of a tab; a page given as a class name is created on first use.</summary>
		public virtual __Usual __GetPageFromIndex(int nIndex)
		{
			if (nIndex < 0 || nIndex >= aPages.Length) return __Usual._NIL;
			__Array row = (__Array)aPages[nIndex];
			__Usual p = row[2];
			if (p.IsSymbol || p.IsString)
			{
				p = new __Usual((object)RT.CreateInstance(p, G.U(oParent), 0));
				row[2] = p;
			}
			__AddPageTo(__Usual.ToObject(p));
			return p;
		}

		[ClipperCallingConvention(new string[] { "nIndex" })]
		public virtual __Usual __FocusPage(params __Usual[] args)
		{
			int n = G.Int(G.Arg(args, 0));
			symSelected = __GetSymbolFromIndex(n);
			oCurrentPage = __Usual.ToObject(__GetPageFromIndex(n)) as Window;
			oCurrentPage?.Show();
			return true;
		}

		[ClipperCallingConvention(new string[] { "symTabName", "cCaption", "xPage", "nImage" })]
		public virtual __Usual AppendTab(params __Usual[] args)
		{
			aPages.Add(new __Array(G.Sym(G.Arg(args, 0)), G.Arg(args, 1), G.Arg(args, 2), G.Arg(args, 3)));
			__AddPageTo(G.Obj(args, 2));
			if (aPages.Length == 1) __FocusPage(0);
			return true;
		}

		// a data window page is a sub form of the data window that holds the tab control (a page given as a class name: when it is made)
		private void __AddPageTo(object oPage)
		{
			if (oPage is Window pw) pw.__PageOf = this;
			if (oPage is DataWindow dw && oParent is DataWindow ow) ow.__AddSubForm(dw);
		}

		[ClipperCallingConvention(new string[] { "nPosition", "symTabName", "cCaption", "xPage", "nImage" })]
		public virtual __Usual InsertTab(params __Usual[] args)
		{
			int at = Math.Min(Math.Max(G.Int(G.Arg(args, 0)) - 1, 0), aPages.Length);
			G.Ins(ref aPages, at, new __Array(G.Sym(G.Arg(args, 1)), G.Arg(args, 2), G.Arg(args, 3), G.Arg(args, 4)));
			__AddPageTo(G.Obj(args, 3));
			return true;
		}

		[ClipperCallingConvention(new string[] { "symTabName" })]
		public virtual __Usual DeleteTab(params __Usual[] args)
		{
			int n = __GetIndexFromSymbol(G.Sym(G.Arg(args, 0)));
			if (n < 0) return false;
			G.Del(ref aPages, n);
			if (symSelected == G.Sym(G.Arg(args, 0))) { symSelected = default; oCurrentPage = null; if (aPages.Length > 0) __FocusPage(0); }
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual DeleteAllTabs(params __Usual[] args) { aPages = new __Array(); symSelected = default; oCurrentPage = null; return true; }

		/// <summary>Shows the tab's page; when another tab than before is selected, the owner gets the tab change (TabSelect).</summary>
		[ClipperCallingConvention(new string[] { "symTabName" })]
		public virtual __Usual SelectTab(params __Usual[] args)
		{
			int n = __GetIndexFromSymbol(G.Sym(G.Arg(args, 0)));
			if (n < 0) return false;
			bool changed = __GetSymbolFromIndex(n) != symSelected;
			__FocusPage(n);
			if (changed) __Raise(NotifyKind.TabSelect);
			return true;
		}

		[ClipperCallingConvention(new string[] { "symTabName" })]
		public virtual __Usual GetPage(params __Usual[] args) => __GetPageFromIndex(__GetIndexFromSymbol(G.Sym(G.Arg(args, 0))));

		[ClipperCallingConvention(new string[] { "symTabName" })]
		public virtual __Usual GetCaption(params __Usual[] args) { int n = __GetIndexFromSymbol(G.Sym(G.Arg(args, 0))); return n < 0 ? (__Usual)"" : ((__Array)aPages[n])[1]; }

		[ClipperCallingConvention(new string[] { "symTabName" })]
		public virtual __Usual GetTabText(params __Usual[] args) => GetCaption(args);

		[ClipperCallingConvention(new string[] { "symTabName", "cCaption" })]
		public virtual __Usual ChangeTabText(params __Usual[] args)
		{
			int n = __GetIndexFromSymbol(G.Sym(G.Arg(args, 0)));
			if (n < 0) return false;
			((__Array)aPages[n])[1] = G.Arg(args, 1);
			return true;
		}

		[ClipperCallingConvention(new string[] { "symTabName" })]
		public virtual __Usual GetTipText(params __Usual[] args) => aTips.TryGetValue(G.Sym(G.Arg(args, 0)), out string t) ? t : "";

		[ClipperCallingConvention(new string[] { "cText", "symTabName" })]
		public virtual __Usual SetTipText(params __Usual[] args) { aTips[G.Sym(G.Arg(args, 1))] = G.Str(G.Arg(args, 0)); return true; }

		[ClipperCallingConvention(new string[] { "symTabName" })]
		public override __Usual IsEnabled(params __Usual[] args) => args == null || args.Length == 0 ? (__Usual)lEnabled : !aDisabled.Contains(G.Sym(args[0]));

		[ClipperCallingConvention(new string[] { "symTabName" })]
		public override __Usual Enable(params __Usual[] args) { if (args != null && args.Length > 0 && !args[0].IsNil) aDisabled.Remove(G.Sym(args[0])); else lEnabled = true; return true; }

		[ClipperCallingConvention(new string[] { "symTabName" })]
		public override __Usual Disable(params __Usual[] args) { if (args != null && args.Length > 0 && !args[0].IsNil) aDisabled.Add(G.Sym(args[0])); else lEnabled = false; return true; }

		/// <summary>
		/// Ignores nWidth and nHeight in this stub and only returns true; in VO it sets the padding
		/// of the tabs.
		/// </summary>
		[ClipperCallingConvention(new string[] { "nWidth", "nHeight" })]
		public virtual __Usual PadTabs(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual _DrawDisabledItems(params __Usual[] args) => __Usual._NIL;

		internal override string __ScreenValue => "tab " + symSelected;
		internal override IEnumerable<string> __ScreenRows()
		{
			foreach (__Usual r in aPages)
			{
				__Array row = (__Array)r;
				__Symbol s = G.Sym(row[0]);
				yield return (s == symSelected ? " * " : "   ") + s + ": " + G.Str(row[1]) + (aDisabled.Contains(s) ? " (disabled)" : "");
			}
		}

		internal override bool __UserSet(string c) => false;

		internal override bool __UserPick(string c)
		{
			__Symbol s = new __Symbol(c.Trim());
			int n = __GetIndexFromSymbol(s);
			if (n < 0 && int.TryParse(c, out int k)) n = k - 1;
			// else by the tab's text as the user reads it (no '&'): the tab of that text, else the first whose text holds it
			Func<int, string> text = i => G.Str(((__Array)aPages[i])[1]).Replace("&", "").Trim();
			for (int i = 0; n < 0 && i < aPages.Length; i++) if (string.Equals(text(i), c.Trim(), StringComparison.OrdinalIgnoreCase)) n = i;
			for (int i = 0; n < 0 && c.Trim().Length > 0 && i < aPages.Length; i++) if (text(i).IndexOf(c.Trim(), StringComparison.OrdinalIgnoreCase) >= 0) n = i;
			if (n < 0 || n >= aPages.Length || !(bool)IsEnabled(__GetSymbolFromIndex(n))) return false;
			if (__GetSymbolFromIndex(n) == symSelected) return true;	// the current tab: no change
			__FocusPage(n);
			__Raise(NotifyKind.TabSelect);
			return true;
		}

		/// <summary>The page window shown under the tabs.</summary>
		internal Window __CurrentPageWindow => oCurrentPage;
		/// <summary>The page windows made so far (a page given as a class name is made when its tab is first selected).</summary>
		internal IEnumerable<Window> __PageWindows => aPages.Select(r => __Usual.ToObject(((__Array)r)[2])).OfType<Window>().ToList();
	}
}
