// Stand-in for the VO GUI menu, tool bar and status bar classes (Menu, ToolBar, StatusBar, StatusBarItem and the tool bar's helper records).
using System;
using System.Collections.Generic;
using System.Linq;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;

namespace VO
{
	/// <summary>A menu: items with ids, texts and HyperLabels, checked/enabled state.</summary>
	public unsafe class Menu : VObject
	{
		protected void* hMenu;
		protected __Usual uAccelerator;
		protected __Usual uToolBar;
		protected internal readonly List<MenuItem> aItems = new List<MenuItem>();
		protected internal Window __Owner;

		/// <summary>One menu item.</summary>
		public class MenuItem
		{
			public int ID;
			public string Text = "";
			public HyperLabel HyperLabel;
			public bool Checked, Disabled;
			public object SubMenu;
		}

		/// <summary>
		/// xResourceID is ignored, so the menu starts empty, whereas VO loads the menu from the
		/// named resource.
		/// </summary>
		[ClipperCallingConvention(new string[] { "xResourceID" })]
		public Menu(params __Usual[] args)
		{
			hMenu = G.NewHandle(this);
		}

		public virtual __Usual Accelerator { get => uAccelerator; set => uAccelerator = value; }
		public virtual __Usual ToolBar { get => uToolBar; set => uToolBar = value; }
		public IList<MenuItem> __Items => aItems;

		private MenuItem Item(__Usual id)
		{
			if (G.IsNum(id)) { int n = G.Int(id); return aItems.FirstOrDefault(i => i.ID == n) ?? aItems.Select(i => (i.SubMenu as Menu)?.Item(id)).FirstOrDefault(x => x != null); }
			string name = G.Str(id);
			return aItems.FirstOrDefault(i => i.HyperLabel != null && G.SameName(i.HyperLabel.Name, name)) ?? aItems.Select(i => (i.SubMenu as Menu)?.Item(id)).FirstOrDefault(x => x != null);
		}

		internal HyperLabel __ItemHyperLabel(int id) => Item(id)?.HyperLabel;
		internal MenuItem __Find(string nameOrId) => int.TryParse(nameOrId, out int n) ? Item(n) : Item(nameOrId);

		/// <summary>The item whose caption is this (without the & of its access key and the shortcut text after a tab), also in sub menus.</summary>
		internal MenuItem __FindCaption(string caption)
		{
			foreach (MenuItem i in aItems)
			{
				if (i.SubMenu is Menu m) { if (m.__FindCaption(caption) is MenuItem x) return x; continue; }
				if (G.SameName(i.Text.Split('\t')[0].Replace("&", "").Trim(), caption.Replace("&", "").Trim())) return i;
			}
			return null;
		}

		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual void* Handle(params __Usual[] args) => hMenu;

		[ClipperCallingConvention(new string[] { "nItemID", "xNewItem" })]
		public virtual __Usual AppendItem(params __Usual[] args)
		{
			var it = new MenuItem { ID = G.Int(G.Arg(args, 0)) };
			object x = G.Obj(args, 1);
			if (x is Menu m) it.SubMenu = m;
			else it.Text = G.Str(G.Arg(args, 1));
			aItems.Add(it);
			return true;
		}

		[ClipperCallingConvention(new string[] { "nItemID", "oHyperLabel", "hParentMenu", "nPosition" })]
		public virtual __Usual RegisterItem(params __Usual[] args)
		{
			int id = G.Int(G.Arg(args, 0));
			MenuItem it = aItems.FirstOrDefault(i => i.ID == id);
			if (it == null) { it = new MenuItem { ID = id }; aItems.Add(it); }
			it.HyperLabel = G.Obj(args, 1) as HyperLabel;
			if (it.Text.Length == 0 && it.HyperLabel != null) it.Text = it.HyperLabel.Caption ?? "";
			return true;
		}

		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual __Usual HyperLabel(params __Usual[] args) => G.U(Item(G.Arg(args, 0))?.HyperLabel);

		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual __Usual NameSym(params __Usual[] args) { HyperLabel h = Item(G.Arg(args, 0))?.HyperLabel; return h == null ? __Usual._NIL : (__Usual)h.NameSym; }

		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual __Usual CheckItem(params __Usual[] args) { MenuItem i = Item(G.Arg(args, 0)); if (i != null) i.Checked = true; return i != null; }
		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual __Usual UncheckItem(params __Usual[] args) { MenuItem i = Item(G.Arg(args, 0)); if (i != null) i.Checked = false; return i != null; }
		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual __Usual EnableItem(params __Usual[] args) { MenuItem i = Item(G.Arg(args, 0)); if (i != null) i.Disabled = false; return i != null; }
		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual __Usual DisableItem(params __Usual[] args) { MenuItem i = Item(G.Arg(args, 0)); if (i != null) i.Disabled = true; return i != null; }
		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual __Usual GetItemID(params __Usual[] args) { MenuItem i = Item(G.Arg(args, 0)); return i == null ? 0 : i.ID; }
		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual __Usual IsChecked(params __Usual[] args) => Item(G.Arg(args, 0))?.Checked ?? false;
		[ClipperCallingConvention(new string[] { "nItemID" })]
		public virtual __Usual DeleteItem(params __Usual[] args) { MenuItem i = Item(G.Arg(args, 0)); if (i != null) aItems.Remove(i); return i != null; }

		/// <summary>
		/// Nothing is shown and success is reported, whereas VO opens the menu as a popup at the
		/// given point.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oOwner", "oPoint", "kButton" })]
		public virtual __Usual ShowAsPopup(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { })]
		public override void Destroy() { G.Forget(hMenu); }

		internal IEnumerable<string> __ScreenRows(string indent = "")
		{
			foreach (MenuItem i in aItems)
			{
				string name = i.HyperLabel != null ? i.HyperLabel.Name : "";
				yield return indent + i.ID + (name.Length > 0 ? " " + name : "") + ": " + i.Text.Replace("&", "") + (i.Checked ? " [x]" : "") + (i.Disabled ? " (disabled)" : "");
				if (i.SubMenu is Menu m) foreach (string s in m.__ScreenRows(indent + "  ")) yield return s;
			}
		}
	}

	/// <summary>A tool band of a tool bar (the tool bar's internal record).</summary>
	public unsafe class __VOToolBarChild : VObject
	{
		public void* Handle;
		public __Symbol NameSym;
		public __Usual ImageList;

		[ClipperCallingConvention(new string[] { "symName", "hWnd" })]
		public __VOToolBarChild(params __Usual[] args)
		{
			NameSym = G.Sym(G.Arg(args, 0));
			__Usual h = G.Arg(args, 1);
			Handle = h.IsPtr ? (void*)(IntPtr)h : G.NewHandle(this);
		}
	}

	/// <summary>A pending change of a tool bar before it exists (the tool bar's internal record).</summary>
	public class __VOToolBarUpdate : VObject
	{
		public __Symbol symAction;
		public int nButtonID;
		public int nMenuItemID;
		public __Symbol symToolBar;
		public __Usual uParam;

		[ClipperCallingConvention(new string[] { "symAction", "nMenuItemID", "nButtonID", "symToolBar", "uParam" })]
		public __VOToolBarUpdate(params __Usual[] args)
		{
			symAction = G.Sym(G.Arg(args, 0));
			nMenuItemID = G.Int(G.Arg(args, 1));
			nButtonID = G.Int(G.Arg(args, 2), -1);
			symToolBar = G.Sym(G.Arg(args, 3));
			uParam = G.Arg(args, 4);
		}
	}

	/// <summary>A tool bar: buttons tied to menu item ids; a click acts like the menu command.</summary>
	public unsafe partial class ToolBar : Control
	{
		protected __Array aUpdates = new __Array();
		protected __Array aChildren = new __Array();
		protected void* hwndMainTB;
		protected bool lFlat;
		protected bool lEnableBands;
		protected __Usual uButtonSize, uButtonStyle, uBitmap, uImageCount, uLocation;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "lEnableBands" })]
		public ToolBar(params __Usual[] args) : base(args)
		{
			lDataAware = false;
			lEnableBands = G.Logic(G.Arg(args, 4));
		}

		public virtual __Usual Flat { get => lFlat; set => lFlat = G.Logic(value); }
		public virtual __Usual ButtonSize { get => uButtonSize; set => uButtonSize = value; }
		public virtual __Usual ButtonStyle { get => uButtonStyle; set => uButtonStyle = value; }
		public virtual __Usual Bitmap { get => uBitmap; set => uBitmap = value; }
		public virtual __Usual ImageCount { get => uImageCount; set => uImageCount = value; }
		public virtual __Usual Location { get => uLocation; set => uLocation = value; }
		public virtual bool __IsRebar => lEnableBands;
		public virtual __Usual ButtonCount => aUpdates.Count(u => __Usual.ToObject(u) is __VOToolBarUpdate x && x.nButtonID >= 0);

		private void Add(string action, __Usual[] args)
		{
			aUpdates.Add(new __VOToolBarUpdate(new __Symbol(action), G.Arg(args, 1), G.Arg(args, 0), G.Arg(args, 2)));
		}

		/// <summary>AppendItem(nButtonID, nMenuItemID, oBmp, nPosition, cTitle, nImgCount, bState, bStyle, symTB).</summary>
		[ClipperCallingConvention(new string[] { "nButtonID", "nMenuItemID", "oBmp", "nPosition", "cTitle", "nImgCount", "bState", "bStyle", "symTB" })]
		public virtual __Usual AppendItem(params __Usual[] args)
		{
			aUpdates.Add(new __VOToolBarUpdate(new __Symbol("APPENDITEM"), G.Arg(args, 1), G.Int(G.Arg(args, 0), -1), G.Arg(args, 8), G.Arg(args, 4)));
			return true;
		}

		/// <summary>
		/// nBeforeID and symTB are dropped, so the button goes to the end as with AppendItem rather
		/// than before nBeforeID as in VO.
		/// </summary>
		[ClipperCallingConvention(new string[] { "nButtonID", "nMenuItemID", "nBeforeID", "symTB" })]
		public virtual __Usual InsertItem(params __Usual[] args) => AppendItem(G.Arg(args, 0), G.Arg(args, 1));

		/// <summary>
		/// ClickItem, UnClickItem, EnableItem and DisableItem only return true and change no button
		/// state, unlike VO, where they press, release, enable or disable the button.
		/// </summary>
		[ClipperCallingConvention(new string[] { "nMenuItemID", "symTB" })]
		public virtual __Usual ClickItem(params __Usual[] args) => true;
		[ClipperCallingConvention(new string[] { "nMenuItemID", "symTB" })]
		public virtual __Usual UnClickItem(params __Usual[] args) => true;
		[ClipperCallingConvention(new string[] { "nMenuItemID", "symTB" })]
		public virtual __Usual EnableItem(params __Usual[] args) => true;
		[ClipperCallingConvention(new string[] { "nMenuItemID", "symTB" })]
		public virtual __Usual DisableItem(params __Usual[] args) => true;
		/// <summary>
		/// Nothing is removed: the entry stays in aUpdates, so ButtonCount and the screen text
		/// still list it, while VO deletes the button.
		/// </summary>
		[ClipperCallingConvention(new string[] { "nMenuItemID", "symTB" })]
		public virtual __Usual DeleteItem(params __Usual[] args) => true;
		// the buttons hidden by HideItem (TB_HIDEBUTTON): not on the screen until ShowItem
		private readonly HashSet<int> aHiddenItems = new HashSet<int>();
		[ClipperCallingConvention(new string[] { "nMenuItemID", "symTB" })]
		public virtual __Usual HideItem(params __Usual[] args) { aHiddenItems.Add(G.Int(G.Arg(args, 0))); return true; }
		[ClipperCallingConvention(new string[] { "nMenuItemID", "symTB" })]
		public virtual __Usual ShowItem(params __Usual[] args) { aHiddenItems.Remove(G.Int(G.Arg(args, 0))); return true; }

		[ClipperCallingConvention(new string[] { "symToolBar", "nPosition", "nWidth", "kStyle" })]
		public virtual __Usual AddSubToolBarBand(params __Usual[] args)
		{
			aChildren.Add(new __VOToolBarChild(G.Arg(args, 0)));
			return true;
		}

		/// <summary>
		/// ShowBand and HideBand have no effect here, whereas VO shows or hides the named band.
		/// </summary>
		[ClipperCallingConvention(new string[] { "symToolBar" })]
		public virtual __Usual ShowBand(params __Usual[] args) => true;
		[ClipperCallingConvention(new string[] { "symToolBar" })]
		public virtual __Usual HideBand(params __Usual[] args) => true;

		/// <summary>The handle of a band's tool bar (the main one when none is named).</summary>
		public virtual void* __FindToolBarHandle(__Symbol symTB)
		{
			object o = __FindToolBar(symTB);
			return o is __VOToolBarChild c ? c.Handle : hWnd;
		}

		public virtual object __FindToolBar(__Symbol symTB)
		{
			foreach (__Usual u in aChildren)
				if (__Usual.ToObject(u) is __VOToolBarChild c && (c.NameSym == symTB || symTB.ToString().Length == 0)) return c;
			return null;
		}

		/// <summary>
		/// The text is always empty, unlike VO, which gives the button's tool tip.
		/// </summary>
		[ClipperCallingConvention(new string[] { "nButtonID", "symLookUp" })]
		public virtual __Usual GetTipText(params __Usual[] args) => "";

		[ClipperCallingConvention(new string[] { "symImageList", "symTB" })]
		public virtual __Usual GetImageList(params __Usual[] args) => __Usual._NIL;

		/// <summary>
		/// No image list is kept, so GetImageList stays NIL, whereas VO attaches the image list to
		/// the tool bar.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oImageList", "symType", "symTB" })]
		public virtual __Usual SetImageList(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Create(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Configure(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "nMenuItemID", "lDisable", "symTB" })]
		public virtual __Usual SetState(params __Usual[] args) => true;

		internal override string __ScreenValue => string.Join(" ", aUpdates.Select(u => __Usual.ToObject(u) is __VOToolBarUpdate x && x.nButtonID >= 0 && !aHiddenItems.Contains(x.nMenuItemID) ? "[" + x.nMenuItemID + "]" : "").Where(s => s.Length > 0));
		internal override bool __UserSet(string c) => false;
	}

	/// <summary>A region of a status bar.</summary>
	public class StatusBarItem : VObject
	{
		protected internal __Symbol symName;
		protected internal int nWidth;
		protected internal string cText = "";

		[ClipperCallingConvention(new string[] { "symName", "nWidth", "kStyle", "oIcon" })]
		public StatusBarItem(params __Usual[] args)
		{
			symName = G.Sym(G.Arg(args, 0));
			nWidth = G.Int(G.Arg(args, 1));
		}

		public virtual __Symbol NameSym => symName;
		public virtual __Usual Width { get => nWidth; set => nWidth = G.Int(value); }
	}

	/// <summary>A status bar: a message area and named items.</summary>
	public class StatusBar : Control
	{
		protected readonly List<StatusBarItem> aItems = new List<StatusBarItem>();

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension" })]
		public StatusBar(params __Usual[] args) : base(args)
		{
			lDataAware = false;
			if (oParent is Window w) { w.__RemoveControl(this); if (w.StatusBar.IsNil) w.StatusBar = this; }
		}

		/// <summary>
		/// nPosition is ignored and the item always goes to the end, whereas VO places it at that
		/// position.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oStatusBarItem", "nPosition" })]
		public virtual __Usual AddItem(params __Usual[] args)
		{
			if (G.Obj(args, 0) is StatusBarItem i) { aItems.Add(i); return true; }
			return false;
		}

		[ClipperCallingConvention(new string[] { "cText", "symItemName" })]
		public virtual __Usual SetText(params __Usual[] args)
		{
			__Usual n = G.Arg(args, 1);
			StatusBarItem it = n.IsNil ? null : aItems.FirstOrDefault(i => i.symName == G.Sym(n));
			if (it != null) it.cText = G.Str(G.Arg(args, 0));
			else cText = G.Str(G.Arg(args, 0));
			return true;
		}

		[ClipperCallingConvention(new string[] { "symItemName" })]
		public virtual __Usual GetText(params __Usual[] args)
		{
			__Usual n = G.Arg(args, 0);
			StatusBarItem it = n.IsNil ? null : aItems.FirstOrDefault(i => i.symName == G.Sym(n));
			return it != null ? it.cText : cText;
		}

		/// <summary>
		/// nType is ignored, so every kind of message overwrites the one text that CurrentText and
		/// ErrorText also use, whereas in VO nType picks the kind of message, such as MESSAGEERROR.
		/// </summary>
		[ClipperCallingConvention(new string[] { "cText", "nType" })]
		public virtual __Usual SetMessage(params __Usual[] args) { cText = G.Str(G.Arg(args, 0)); return true; }

		public virtual __Usual CurrentText { get => cText; set => cText = G.Str(value); }
		// an error message, shown in the message area (as SetMessage with MESSAGEERROR)
		public virtual __Usual ErrorText { get => cText; set => cText = G.Str(value); }
		// the message area's text about the current control (or record), as VO's ControlText
		public virtual __Usual ControlText { get => cControlText; set => cControlText = G.Str(value); }
		protected string cControlText = "";
		public virtual __Usual Items => new __Array(aItems.Select(i => new __Usual(i)).ToArray());

		internal override string __ScreenValue => cText + (cControlText == "" ? "" : " | " + cControlText) + string.Concat(aItems.Select(i => " | " + i.cText));
		internal override bool __UserSet(string c) => false;
	}
}
