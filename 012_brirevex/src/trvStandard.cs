/*
 * Adds helpers to a tree view: recursive walks of its items, expanding or collapsing whole
 * subtrees, and counting, indexing or deleting the children of an item given as an object or a
 * name symbol. Items are found through their nameSym with the GetFirstChildItem,
 * GetNextSiblingItem and GetParentItem lookups. Dispatch sends the Enter key to the owner and
 * opens the context menu for the Apps key or Shift+F10. The class also supplies a comparator that
 * orders items by ImageIndex and then by text.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using Win32 = VOWin32APILibrary.Functions;

public class trvStandard : TreeView
{
	[ClipperCallingConvention(new string[] { "oTVI", "i" })]
	public virtual __Usual __OutputTreeView(params __Usual[] a)
	{
		int count = a != null ? a.Length : 0;
		__Usual oTVI = count >= 1 ? a[0] : __Usual._NIL;
		__Usual i = count >= 2 ? a[1] : __Usual._NIL;

		// The counter is checked before it is incremented. Starting from 0, calls one to
		// twenty-one raise i to 21. The twenty-second call sees 21 > 20, resets i to 0, shows a
		// TextBox and leaves i at 1.
		if (!IsNil(oTVI) && i > (__Usual)20)
		{
			i = 0;
			new TextBox().Show();
		}
		i++;

		oTVI = IVarGet(__Usual.ToObject(oTVI), "firstChild");
		while (!IsNil(oTVI))
		{
			// The counter is handed down through an array and read back afterwards, so increments
			// made deep in the recursion carry on to later siblings.
			__Usual[] args = { oTVI, i };
			__OutputTreeView(args);
			i = args[1];
			oTVI = IVarGet(__Usual.ToObject(oTVI), "nextSibling");
		}

		if (count >= 1)
		{
			// The array is written back so the caller can read the updated counter from a[1]. a[0]
			// gets the item reached at the end of the loop.
			a[0] = oTVI;
			if (count >= 2)
			{
				a[1] = i;
			}
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual __OutputTreeViewItems(params __Usual[] a)
	{
		TreeViewItem oTVI;
		uint i = 0;

		oTVI = (TreeViewItem)__Usual.ToObject(GetRootItem()); //RETURN OBJECT Pointer to item.

		// Each top-level item is walked in turn through NextSibling, with one counter threaded
		// through all the subtrees.
		while (oTVI != null)
		{
			__Usual[] args = { new __Usual(oTVI), i };
			__OutputTreeView(args);
			i = (uint)args[1];
			oTVI = (TreeViewItem)__Usual.ToObject(oTVI.NextSibling);
		}

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual __OutputTreeViewVisible(params __Usual[] a)
	{
		TreeViewItem oTVI;
		uint i = 0;

		oTVI = (TreeViewItem)__Usual.ToObject(GetRootItem()); //RETURN OBJECT Pointer to item.

		while (oTVI != null)
		{
			// The counter follows the same rule as __OutputTreeView: it is tested for > 20 before
			// the increment, but here items are visited in visible order instead of recursively.
			if (i > 20)
			{
				i = 0;
				new TextBox().Show();
			}
			i = i + 1;
			oTVI = (TreeViewItem)__Usual.ToObject(GetNextVisibleItem(oTVI.NameSym));
		}

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual unsafe __Usual CollapseAll(params __Usual[] a)
	{
		TreeViewItem oTVI;

		// The cursor is set to the wait cursor, and window repainting is locked while every root
		// subtree is collapsed. Passing null afterwards releases the lock.
		Win32.SetCursor(Win32.LoadCursor(null, new __Psz((IntPtr)Win32.IDC_WAIT)));
		Win32.LockWindowUpdate(Handle());
		oTVI = (TreeViewItem)__Usual.ToObject(GetRootItem());
		while (oTVI != null)
		{
			ExpandCollapseAll(false, new __Usual(oTVI));
			oTVI = (TreeViewItem)__Usual.ToObject(oTVI.NextSibling);
		}
		Win32.LockWindowUpdate(null);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oTVI_symName" })]
	public virtual __Usual CountChildren(params __Usual[] a)
	{
		__Usual oTVI_symName = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
		TreeViewItem oCurrItem = null;
		uint i = 0;

		// The argument may be an item object or a name symbol. Any other type leaves oCurrItem
		// null, and the count is then 0.
		if (IsObject(oTVI_symName))
		{
			oCurrItem = (TreeViewItem)__Usual.ToObject(GetFirstChildItem(IVarGet(__Usual.ToObject(oTVI_symName), "nameSym")));
		}
		else if (IsSymbol(oTVI_symName)) //Yet another VO upper/lower quirk rears it head!
		{
			oCurrItem = (TreeViewItem)__Usual.ToObject(GetFirstChildItem(oTVI_symName));
		}

		while (oCurrItem != null)
		{
			i++;
			oCurrItem = (TreeViewItem)__Usual.ToObject(GetNextSiblingItem(oCurrItem.NameSym));
		}

		return i;
	}

	[ClipperCallingConvention(new string[] { "oTVI_symName" })]
	public virtual __Usual DeleteAllChildren(params __Usual[] a)
	{
		__Usual oTVI_symName = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
		TreeViewItem oTV_Child = null;
		__Array aSymTVIs = new __Array(); //We store the symbols of the children to delete

		if (IsObject(oTVI_symName))
		{
			oTV_Child = (TreeViewItem)__Usual.ToObject(GetFirstChildItem(IVarGet(__Usual.ToObject(oTVI_symName), "nameSym")));
		}
		else if (IsSymbol(oTVI_symName)) //Yet another VO upper/lower discrepancy.
		{
			oTV_Child = (TreeViewItem)__Usual.ToObject(GetFirstChildItem(oTVI_symName)); //get the first child
		}

		// All child symbols are collected before any item is deleted, so removing an item cannot
		// break the sibling walk.
		while (oTV_Child != null)
		{
			AAdd(aSymTVIs, oTV_Child.NameSym);
			oTV_Child = (TreeViewItem)__Usual.ToObject(GetNextSiblingItem(oTV_Child.NameSym)); //get next child
		}

		// The loop counts down with a uint. After i reaches 1 the decrement gives 0 and the loop
		// stops. An empty list skips the loop entirely.
		for (uint i = ALen(aSymTVIs); i >= 1; i--) //Note that we have to delete the items starting by the end
		{
			DeleteItem(aSymTVIs[(int)i - 1]);
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oTVI_symName" })]
	public virtual __Usual DeleteAllChildrenAndParent(params __Usual[] a)
	{
		__Usual oTVI_symName = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
		// The children go first, then the item itself.
		DeleteAllChildren(oTVI_symName);
		DeleteItem(oTVI_symName);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Dispatch(params __Usual[] a)
	{
		__Usual oEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;

		// Handling of keys such as virtual keys to menu or a modified key ctrl<alt<shift
		// to follow the MouseButtonDown and MouseButtonUp events

		if (IVarGet(__Usual.ToObject(oEvent), "message") == (__Usual)Win32.WM_KEYDOWN)
		{
			// Returning 1 marks the key as handled, so base.Dispatch is skipped. If the owner has
			// no such method, the key falls through to the base.
			if (IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)Win32.VK_RETURN && IsMethod(__Usual.ToObject(Owner), (string)SymbolNames._ontreeviewreturnkey))
			{
				Send(Owner, SymbolNames._ontreeviewreturnkey, new __Usual(this));
				return 1;
			}
			else if (IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)Win32.VK_APPS || (IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)Win32.VK_F10 && Win32.GetKeyState(Win32.VK_SHIFT) < 0))
			{
				if (!IsNil(ContextMenu))
				{
					Send(ContextMenu, "showAsPopup", __Usual._NIL, Origin);
					return 1;
				}
			}
		}
		return base.Dispatch(oEvent);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual unsafe __Usual ExpandAll(params __Usual[] a)
	{
		TreeViewItem oTVI;

		Win32.SetCursor(Win32.LoadCursor(null, new __Psz((IntPtr)Win32.IDC_WAIT)));
		Win32.LockWindowUpdate(Handle());
		oTVI = (TreeViewItem)__Usual.ToObject(GetRootItem());
		while (oTVI != null)
		{
			ExpandCollapseAll(true, new __Usual(oTVI));
			oTVI = (TreeViewItem)__Usual.ToObject(oTVI.NextSibling);
		}
		Win32.LockWindowUpdate(null);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "lExpanding", "oTVI" })]
	public virtual __Usual ExpandCollapseAll(params __Usual[] a)
	{
		int count = a != null ? a.Length : 0;
		__Usual lExpanding = count >= 1 ? a[0] : __Usual._NIL;
		__Usual oTVI = count >= 2 ? a[1] : __Usual._NIL;
		__Usual oTVICurrSibling;

		// When no item is given, the selected item is used, or the root item if nothing is
		// selected. A selected item with a non-nil value is replaced by its parent.
		if (IsNil(oTVI))
		{
			oTVI = GetSelectedItem();
			if (IsNil(oTVI))
			{
				oTVI = GetRootItem();
			}
			else
			{
				if (!IsNil(IVarGet(__Usual.ToObject(oTVI), "value"))) //oTVI is a data item - go on to the parent!
				{
					oTVI = GetParentItem(IVarGet(__Usual.ToObject(oTVI), "nameSym"));
				}
			}
		}

		if ((bool)lExpanding)
		{
			Send(oTVI, "expand");
		}
		else
		{
			Send(oTVI, "collapse");
		}
		// The item is expanded or collapsed, its attributes are refreshed through its
		// treeViewControl, and then each child is handled recursively with the same flag.
		Send(IVarGet(__Usual.ToObject(oTVI), "treeViewControl"), "setItemAttributes", oTVI);
		oTVICurrSibling = IVarGet(__Usual.ToObject(oTVI), "firstChild");
		while (!IsNil(oTVICurrSibling))
		{
			ExpandCollapseAll(lExpanding, oTVICurrSibling);
			oTVICurrSibling = IVarGet(__Usual.ToObject(oTVICurrSibling), "nextSibling");
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oTVI_symName" })]
	public virtual __Usual GetChildIndex(params __Usual[] a) //Returns 1-based index of an item from parent node
	{
		__Usual oTVI_symName = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
		TreeViewItem oCurrItem;
		TreeViewItem oChild;
		uint i = 0;
		__Symbol nameSym = default(__Symbol);
		if (IsObject(oTVI_symName))
		{
			nameSym = (__Symbol)IVarGet(__Usual.ToObject(oTVI_symName), "nameSym");
		}
		else if (IsSymbol(oTVI_symName))
		{
			nameSym = (__Symbol)oTVI_symName;
		}
		// GetParentItem gets the original object or symbol, while nameSym is kept only to compare
		// against the children.
		oCurrItem = (TreeViewItem)__Usual.ToObject(GetParentItem(oTVI_symName));
		// The result is 0 for an item without a parent or one not found among its parent's
		// children. For children A, B, C, asking for C gives 3.
		if (oCurrItem != null) //The root node has no siblings!
		{
			i = 1; //Start at 1
			oChild = (TreeViewItem)__Usual.ToObject(GetFirstChildItem(new __Usual(oCurrItem)));
			while (oChild != null && oChild.NameSym != (__Usual)nameSym)
			{
				i = i + 1;
				oChild = (TreeViewItem)__Usual.ToObject(GetNextSiblingItem(oChild.NameSym));
			}
			if (oChild == null) //Not found?
			{
				i = 0; //return 0
			}
		}
		return i;
	}

	[ClipperCallingConvention(new string[] { "oItem1", "oItem2" })]
	public virtual __Usual TreeViewSortByMahnstufe(params __Usual[] a)
	{
		int count = a != null ? a.Length : 0;
		__Usual oItem1 = count >= 1 ? a[0] : __Usual._NIL;
		__Usual oItem2 = count >= 2 ? a[1] : __Usual._NIL;
		// ImageIndex 2 against 5 returns 1 and 5 against 2 returns -1. Equal indexes fall back to
		// an uppercase compare of TextValue, so "abc" and "ABC" return 0.
		if (IVarGet(__Usual.ToObject(oItem1), "ImageIndex") < IVarGet(__Usual.ToObject(oItem2), "ImageIndex"))
		{
			return 1;
		}
		else if (IVarGet(__Usual.ToObject(oItem1), "ImageIndex") > IVarGet(__Usual.ToObject(oItem2), "ImageIndex"))
		{
			return -1;
		}
		else
		{
			if (__StringCompare(XSharp.Core.Functions.Upper((string)IVarGet(__Usual.ToObject(oItem1), "TextValue")), XSharp.Core.Functions.Upper((string)IVarGet(__Usual.ToObject(oItem2), "TEXTValue"))) < 0)
			{
				return -1;
			}
			else if (__StringCompare(XSharp.Core.Functions.Upper((string)IVarGet(__Usual.ToObject(oItem1), "TextValue")), XSharp.Core.Functions.Upper((string)IVarGet(__Usual.ToObject(oItem2), "TextValue"))) > 0)
			{
				return 1;
			}
		}
		return 0;
	}

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public trvStandard(params __Usual[] a) : base(a)
	{
	}
}
