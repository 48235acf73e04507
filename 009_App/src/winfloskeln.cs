/*
 * Lets the user pick text snippets and variables from a tree view and paste their evaluated
 * values, with a second list that records what was used. FillTreeViewIniItems builds the tree from
 * four fixed groups, filling all but the Variablen group from an INI file, and
 * FillTreeViewVariables then adds hard-coded variables under Variablen. A double click or Space on
 * an item calls Paste. Paste evaluates the item's code block with _oServer and either sends the
 * result to _oOwner or shows it, and on success it records the item in the last-used list with a
 * use count. Tab and Shift+Tab move focus between the tree and the two lists, and a system menu
 * entry toggles always-on-top.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using App.Mail;
using Rt = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Win32 = VOWin32APILibrary.Functions;
using Cavo = brirevex.Functions;

public class winFloskeln : SplitWindow
{
	/// <summary>
	/// Receives pasted values when it has a pastephrase method; otherwise Paste shows the value in
	/// a text box.
	/// </summary>
	protected object _oOwner;
	/// <summary>
	/// Passed as the single argument to every item's code block when Paste evaluates it.
	/// </summary>
	protected DbServer _oServer;
	/// <summary>
	/// Created by FillTreeViewIniItems, so that method must run before FillTreeViewVariables or any
	/// key handler touches the tree.
	/// </summary>
	protected trvZoom _oTV_Variables;
	protected livZoom _oLV_LastUsed;
	protected livZoom _oLV_Words;

	/// <summary>
	/// Wraps a CLR object so it can go into the runtime's late-bound calls and be compared with
	/// values read from event objects.
	/// </summary>
	private static __Usual ToUsual(object oValue)
	{
		return new __Usual(oValue);
	}

	/// <summary>
	/// Reads an instance variable by name through late binding, because the event objects passed to
	/// the handlers are untyped.
	/// </summary>
	private static __Usual EventVar(__Usual oEvent, string cName)
	{
		return Rt.IVarGet(__Usual.ToObject(oEvent), cName);
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Close(params __Usual[] args)
	{
		// A missing argument becomes NIL, which is the Clipper calling convention; every handler
		// below repeats this pattern.
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		base.Close(new __Usual[] { oEvent });
		return __Usual._NIL;
	}

	public virtual livZoom CreateListView(__Array aColumns)
	{
		livZoom oLV;
		uint n;
		uint i;
		uint l;
		uint o;

		// Each column entry is {name symbol, caption, width, fourth value}, and the width and
		// fourth value are optional. For example, {_pos, "Pos.", 3} gives width 3, and o falls
		// back to 0.
		oLV = new livZoom(ToUsual(this), -1, ToUsual(new Point()), ToUsual(new Dimension()), 1082195981);
		((ListView)oLV).GridLines = true;
		((ListView)oLV).FullRowSelect = true;
		((ListView)oLV).HeaderDragDrop = true;
		oLV.ZoomFont = new ZoomFont(8, "Microsoft Sans Serif");
		((ListView)oLV).SmallImageList = ToUsual(new ImageList(0, ToUsual(new Dimension(16, 16))));
		n = Rt.ALen(aColumns);
		// Runtime arrays are counted from 1, so the 1-based counter is shifted by one for the
		// zero-based indexer.
		for (i = 1; i <= n; i++)
		{
			if (Rt.ALen((__Array)aColumns[(int)i - 1]) >= 3 && Rt.IsNumeric(aColumns[(int)i - 1, 2]))
			{
				l = (uint)aColumns[(int)i - 1, 2];
			}
			else
			{
				l = 8;
			}
			if (Rt.ALen((__Array)aColumns[(int)i - 1]) >= 4 && Rt.IsNumeric(aColumns[(int)i - 1, 3]))
			{
				o = (uint)aColumns[(int)i - 1, 3];
			}
			else
			{
				o = 0;
			}
			((ListView)oLV).AddColumn(ToUsual(new ListViewColumn(l, ToUsual(new HyperLabel(aColumns[(int)i - 1, 0], aColumns[(int)i - 1, 1])), o)));
		}
		oLV.AutoSize();
		return oLV;
	}

	public virtual void CreateListViewLastUsed()
	{
		_oLV_LastUsed = CreateListView(new __Array(new __Usual[] {
			new __Array(new __Usual[] { ResourceSymbols._pos, "Pos.", 3 }),
			new __Array(new __Usual[] { ResourceSymbols._var, "Var.", 10 }),
			new __Array(new __Usual[] { ResourceSymbols._count, "Anz.", 3 }) }));
		// Clicking a header selects the sort column (see ListViewColumnClick), and these methods
		// sort it up or down by text.
		_oLV_LastUsed.SortingUpMethod = ResourceSymbols._sortinguptext;
		_oLV_LastUsed.SortingDownMethod = ResourceSymbols._sortingdowntext;
	}

	public virtual void CreateListViewWords()
	{
		_oLV_Words = CreateListView(new __Array(new __Usual[] {
			new __Array(new __Usual[] { ResourceSymbols._text, "Text", 20 }) }));
	}

	public virtual unsafe void CreateSystemMenu()
	{
		void* hMenu;

		// Appends a separator and a checked menu item with command id 4711 and makes the window
		// topmost, so the check mark and the window state start out matching. Dispatch relies on
		// the same id.
		hMenu = Win32.GetSystemMenu(this.Handle(), false);
		Win32.AppendMenu(hMenu, Win32.MF_SEPARATOR, 0, default(__Psz));
		Win32.AppendMenu(hMenu, 0, 4711, MapiStrings.AlwaysOnTopMenuThird);
		Win32.CheckMenuItem(hMenu, 4711, Win32.MF_CHECKED);
		Win32.SetWindowPos(this.Handle(), Win32.HWND_TOPMOST, 0, 0, 0, 0, Win32.SWP_NOSIZE | Win32.SWP_NOMOVE);
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override unsafe __Usual Dispatch(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		void* hMenu;

		// The menu check mark is the only record of the current state: a checked item is unchecked
		// and the window made non-topmost, and an unchecked item does the reverse. All messages,
		// including this one, still go on to the base class.
		if (EventVar(oEvent, "message") == Win32.WM_SYSCOMMAND && EventVar(oEvent, "wParam") == 4711)
		{
			hMenu = Win32.GetSystemMenu(this.Handle(), false);
			if (Win32.GetMenuState(hMenu, 4711, Win32.MF_BYCOMMAND) == Win32.MF_CHECKED)
			{
				Win32.CheckMenuItem(hMenu, 4711, Win32.MF_UNCHECKED);
				Win32.SetWindowPos(this.Handle(), Win32.HWND_NOTOPMOST, 0, 0, 0, 0, Win32.SWP_NOSIZE | Win32.SWP_NOMOVE);
			}
			else
			{
				Win32.CheckMenuItem(hMenu, 4711, Win32.MF_CHECKED);
				Win32.SetWindowPos(this.Handle(), Win32.HWND_TOPMOST, 0, 0, 0, 0, Win32.SWP_NOSIZE | Win32.SWP_NOMOVE);
			}
		}
		return base.Dispatch(new __Usual[] { oEvent });
	}

	public virtual void FillTreeViewIniItems()
	{
		uint nItem;
		uint nItems;
		uint nIniItem;
		uint nIniItems;
		TreeViewItem oItem;
		string cItem = "";
		string cText = "";
		__Array aItems;
		IniFile oIni;

		_oTV_Variables = new trvZoom(ToUsual(this), -1, ToUsual(new Point()), ToUsual(new Dimension()), 1082130471);
		_oTV_Variables.ZoomFont = new ZoomFont(8, "Microsoft Sans Serif");
		// Each group symbol doubles as the INI section name, and every group node is added as bold
		// under the root.
		aItems = new __Array(new __Usual[] {
			new __Array(new __Usual[] { ResourceSymbols._floskeln, "Floskeln" }),
			new __Array(new __Usual[] { ResourceSymbols._variablen, "Variablen" }),
			new __Array(new __Usual[] { ResourceSymbols._datum, "Datum" }),
			new __Array(new __Usual[] { ResourceSymbols._uhrzeit, "Uhrzeit" }) });
		nItems = Rt.ALen(aItems);
		oIni = new IniFile("belvevik.ini");
		for (nItem = 1; nItem <= nItems; nItem++)
		{
			oItem = new TreeViewItem(aItems[(int)nItem - 1, 0], aItems[(int)nItem - 1, 1], __Usual._NIL);
			oItem.Bold = true;
			((TreeView)_oTV_Variables).AddItem(ResourceSymbols._root, ToUsual(oItem));
			// Variablen is skipped here because FillTreeViewVariables fills it. For another group,
			// the section's Items count sets how many ItemN keys are read: with Items=2, it reads
			// Item1 and Item2 and creates child symbols named after the section plus 1 and 2. The
			// first token of each entry becomes the shown text, and the second is compiled by
			// Evaluate into the node value. Semicolons in both parts become commas only after the
			// split.
			if (aItems[(int)nItem - 1, 0] != ResourceSymbols._variablen)
			{
				cItem = Rt.Symbol2String((__Symbol)aItems[(int)nItem - 1, 0]);
				nIniItems = (uint)oIni.GetInt(cItem, "Items");
				for (nIniItem = 1; nIniItem <= nIniItems; nIniItem++)
				{
					cText = (string)oIni.GetString(cItem, "Item" + Rt.NTrim(nIniItem));
					oItem = new TreeViewItem(Rt.String2Symbol(cItem + Rt.NTrim(nIniItem)),
						Rt.StrTran(Core.AllTrim(Cavo.Token(cText, 1)), ";", ","),
						Rt.Evaluate(Rt.StrTran(Core.AllTrim(Cavo.Token(cText, 2)), ";", ",")));
					((TreeView)_oTV_Variables).AddItem(aItems[(int)nItem - 1, 0], ToUsual(oItem));
				}
			}
		}
	}

	public virtual void FillTreeViewVariables()
	{
		TreeViewItem oVariable;
		__Array aVariables;
		uint nVariable;
		uint nVariables;

		// Each entry pairs a caption with a code block. The block's node gets the symbol Variablen
		// plus its position, for example Variablen1.
		aVariables = new __Array(new __Usual[] {
			new __Array(new __Usual[] { "SGanrede",
				ToUsual(new CodeBlock(oServer => "oServer:fieldGet (#Nachname)", " { | oServer | \"oServer:fieldGet (#Nachname)\" }")) }) });

		nVariables = Rt.ALen(aVariables);
		for (nVariable = 1; nVariable <= nVariables; nVariable++)
		{
			oVariable = new TreeViewItem(Rt.String2Symbol("Variablen" + Rt.NTrim(nVariable)), aVariables[(int)nVariable - 1, 0], aVariables[(int)nVariable - 1, 1]);
			((TreeView)_oTV_Variables).AddItem(ResourceSymbols._variablen, ToUsual(oVariable));
		}
	}

	/// <summary>
	/// Looks up a row by its _var text with a linear search. A match leaves the loop early with i
	/// at most n, so i greater than n means no match was found.
	/// </summary>
	public virtual void ListViewAddLastUsed(string cText, __Usual bVar)
	{
		uint i;
		uint n;
		ListViewItem oLVI = null;

		n = (uint)((ListView)_oLV_LastUsed).ItemCount;
		for (i = 1; i <= n; i++)
		{
			oLVI = (ListViewItem)__Usual.ToObject(((ListView)_oLV_LastUsed).GetItemAttributes(i));
			if (oLVI.GetText(ResourceSymbols._var) == cText)
			{
				break;
			}
		}
		if (i > n)
		{
			// A new row gets position n+1 and a count of 1. Its _var value keeps the code block,
			// so picking it again from this list can re-evaluate it.
			oLVI = new ListViewItem();
			oLVI.SetValue(n + 1, ResourceSymbols._pos);
			oLVI.SetValue(bVar, ResourceSymbols._var);
			oLVI.SetText(cText, ResourceSymbols._var);
			oLVI.SetValue(1, ResourceSymbols._count);
			((ListView)_oLV_LastUsed).AddItem(ToUsual(oLVI));
		}
		else
		{
			// Parses the count text and adds one, so "3" becomes "4", then writes the row back to
			// the control.
			oLVI.SetText(Rt.NTrim(Rt.Val((string)oLVI.GetText(ResourceSymbols._count)) + 1), ResourceSymbols._count);
			((ListView)_oLV_LastUsed).SetItemAttributes(ToUsual(oLVI));
		}
		_oLV_LastUsed.AutoSize();
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewColumnClick(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		base.ListViewColumnClick(new __Usual[] { oEvent });
		// Sorts the clicked list view by the name symbol of the column that was clicked.
		Rt.Send(EventVar(oEvent, "control"), "SetSortColumn", EventVar(EventVar(oEvent, "listViewColumn"), "nameSym"));
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewItemChanged(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		base.ListViewItemChanged(new __Usual[] { oEvent });
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewKeyDown(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		base.ListViewKeyDown(new __Usual[] { oEvent });
		// Space without Alt acts like picking the item; GetKeyState is negative while a key is
		// held down.
		if (EventVar(oEvent, "keyCode") == Win32.VK_SPACE && Win32.GetKeyState(Win32.VK_MENU) >= 0)
		{
			OnListViewReturnKey((livStandard)__Usual.ToObject(EventVar(oEvent, "control")));
		}
		else if (EventVar(oEvent, "keyCode") == Win32.VK_TAB)
		{
			// Tab moves focus from the tree to last-used, then to words, then back to the tree,
			// and Shift+Tab goes the other way. When the target has no selection, its first entry
			// is selected so that Space has something to act on.
			if (EventVar(oEvent, "control") == ToUsual(_oLV_LastUsed) && Win32.GetKeyState(Win32.VK_SHIFT) < 0
				|| EventVar(oEvent, "control") == ToUsual(_oLV_Words) && Win32.GetKeyState(Win32.VK_SHIFT) >= 0)
			{
				((Control)_oTV_Variables).SetFocus();
				if (((TreeView)_oTV_Variables).GetSelectedItem() == ToUsual(null))
				{
					((TreeView)_oTV_Variables).SelectItem(ResourceSymbols._floskeln);
				}
			}
			else if (EventVar(oEvent, "control") == ToUsual(_oLV_LastUsed))
			{
				((Control)_oLV_Words).SetFocus();
				if (((ListView)_oLV_Words).GetSelectedItem() == ToUsual(null))
				{
					((ListView)_oLV_Words).SelectItem(1);
				}
			}
			else if (EventVar(oEvent, "control") == ToUsual(_oLV_Words) && Win32.GetKeyState(Win32.VK_SHIFT) < 0)
			{
				((Control)_oLV_LastUsed).SetFocus();
				if (((ListView)_oLV_LastUsed).GetSelectedItem() == ToUsual(null))
				{
					((ListView)_oLV_LastUsed).SelectItem(1);
				}
			}
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewMouseButtonDoubleClick(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		ListViewItem oLVI;

		base.ListViewMouseButtonDoubleClick(new __Usual[] { oEvent });
		oLVI = (ListViewItem)__Usual.ToObject(EventVar(oEvent, "listViewItem"));
		// Only a selected row is pasted, which keeps clicks that miss a row from pasting anything.
		if (oLVI != null && (bool)oLVI.Selected)
		{
			OnListViewReturnKey((livStandard)__Usual.ToObject(EventVar(oEvent, "control")));
		}
		return __Usual._NIL;
	}

	public virtual void OnListViewReturnKey(livStandard oLV)
	{
		ListViewItem oLVI;

		// Handles last-used rows as well as other rows, because both keep the shown text and the
		// code block in the _var column; Paste then raises that row's count.
		oLVI = (ListViewItem)__Usual.ToObject(((ListView)oLV).GetSelectedItem());
		if (oLVI != null)
		{
			Paste((string)oLVI.GetText(ResourceSymbols._var), oLVI.GetValue(ResourceSymbols._var));
		}
	}

	public virtual void OnTreeViewReturnKey(trvStandard oTV)
	{
		TreeViewItem oTVI;

		oTVI = (TreeViewItem)__Usual.ToObject(((TreeView)oTV).GetSelectedItem());
		// Group nodes are created with a NIL value, so double-clicking a header or pressing Space
		// on it pastes nothing.
		if (oTVI != null && !Rt.IsNil(oTVI.Value))
		{
			Paste((string)oTVI.TextValue, oTVI.Value);
		}
	}

	public virtual void Paste(string cText, __Usual bVar)
	{
		__Usual oErrHndl;
		__Usual nSequence = __Usual._NIL;

		// Points runtime errors at FloskelError while the code block runs. The previous handler is
		// restored after the try, whether or not the block failed.
		oErrHndl = Rt.ErrorBlock(new CodeBlock(oError => ErrorRaiser.FloskelError(oError), "{ | oError | FloskelError (oError) }"));
		try
		{
			try
			{
				CompilerServices.EnterBeginSequence();
				if (Rt.IsMethod(_oOwner, (string)ResourceSymbols._pastephrase))
				{
					// Sends the evaluated value to the owner when it has a pastephrase method;
					// otherwise the value is shown with a prefix in a text box.
					Rt.Send(ToUsual(_oOwner), ResourceSymbols._pastephrase, Rt.Eval(bVar, ToUsual(_oServer)));
				}
				else
				{
					new TextBoxEx(ToUsual(this), "", (__Usual)"Floskel: " + Rt.Eval(bVar, ToUsual(_oServer))).Show();
				}
			}
			finally
			{
				CompilerServices.ExitBeginSequence();
			}
		}
		catch (Exception oException)
		{
			// Any exception makes nSequence non-NIL, and that alone stops the item from being
			// recorded as used.
			if (oException is WrappedException)
			{
				nSequence = ToUsual(((WrappedException)oException).Value);
			}
			else if (oException is XSharp.Error)
			{
				nSequence = ToUsual(oException);
			}
			else
			{
				nSequence = ToUsual(XSharp.Error.WrapRawException(oException));
			}
			new TextBoxEx(ToUsual(this), "", "Falscher Ausdruck in " + cText + "!", Win32.MB_ICONSTOP).Show();
		}
		Rt.ErrorBlock((Codeblock)oErrHndl);
		if (Rt.IsNil(nSequence))
		{
			ListViewAddLastUsed(cText, bVar);
		}
	}

	[ClipperCallingConvention(new string[] { "nMode" })]
	public override __Usual Show(params __Usual[] args)
	{
		__Usual nMode = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		// Opens maximized unless the caller passes a show mode.
		Rt.Default(ref nMode, Win32.SW_SHOWMAXIMIZED);
		base.Show(new __Usual[] { nMode });
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual TreeViewKeyDown(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		base.TreeViewKeyDown(new __Usual[] { oEvent });
		if (EventVar(oEvent, "keyCode") == Win32.VK_SPACE && Win32.GetKeyState(Win32.VK_MENU) >= 0)
		{
			OnTreeViewReturnKey((trvStandard)__Usual.ToObject(EventVar(oEvent, "control")));
		}
		else if (EventVar(oEvent, "keyCode") == Win32.VK_TAB)
		{
			// Tab moves on to the last-used list and Shift+Tab to the words list, which matches
			// the cycle in ListViewKeyDown.
			if (EventVar(oEvent, "control") == ToUsual(_oTV_Variables) && Win32.GetKeyState(Win32.VK_SHIFT) >= 0)
			{
				((Control)_oLV_LastUsed).SetFocus();
				if (((ListView)_oLV_LastUsed).GetSelectedItem() == ToUsual(null))
				{
					((ListView)_oLV_LastUsed).SelectItem(1);
				}
			}
			else if (EventVar(oEvent, "control") == ToUsual(_oTV_Variables))
			{
				((Control)_oLV_Words).SetFocus();
				if (((ListView)_oLV_Words).GetSelectedItem() == ToUsual(null))
				{
					((ListView)_oLV_Words).SelectItem(1);
				}
			}
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual TreeViewMouseButtonDoubleClick(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

		base.TreeViewMouseButtonDoubleClick(new __Usual[] { oEvent });
		// Acts only when the double click landed on an item; OnTreeViewReturnKey then skips items
		// whose value is NIL.
		if ((TreeViewItem)__Usual.ToObject(EventVar(oEvent, "treeViewItem")) != null)
		{
			OnTreeViewReturnKey((trvStandard)__Usual.ToObject(EventVar(oEvent, "control")));
		}
		return __Usual._NIL;
	}
}
