/*
 * Runs a tool window beside an owning rich-edit control (_oOwnerControl). It provides a formatting
 * menu and toolbar, plus three pickers: a tree of text snippets, a list of recently used snippets
 * and an autocorrection list. Snippets come from the INI file _cIniFile, which is created with
 * default entries if it does not exist. Each snippet's second token is macro-evaluated into a code
 * block. Picking an entry by double-click, Space or Return goes through paste_wcr, which evaluates
 * the block with _oServer as its argument, pastes the result into the owner, records it in the
 * last-used list and hands focus back. Focus goes back in two steps, driven by window timers 1 and
 * 2 that Dispatch handles. FillTreeViewIniItems creates the tree, so it must run before
 * FillTreeViewVariables and before any Tab handling that moves focus to the tree.
 */
#pragma warning disable 1591
#pragma warning disable 218
#pragma warning disable 162

#pragma warning disable 1591

using System;
using System.Text;
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Win32 = VOWin32APILibrary.Functions;
using ClipperCallingConvention = XSharp.Internal.ClipperCallingConventionAttribute;

public partial class winRichEdit : VO.SplitWindow
{
	// Menü- und Toolbar-IDs
	private const int fe_SelectFont        = 13515;
	private const int fe_Bold              = 13517;
	private const int fe_Italic            = 13518;
	private const int fe_Underlined        = 13519;
	private const int fe_Left              = 13520;
	private const int fe_Center            = 13521;
	private const int fe_Right             = 13522;
	private const int fe_Justification     = 13523;
	private const int fe_Enumeration       = 13524;
	private const int fe_UndoAction        = 13525;
	private const int fe_Redo              = 13526;
	private const int fe_Normal            = 13527;
	private const int fe_Cut               = 13528;
	private const int fe_Copy              = 13529;
	private const int fe_Paste             = 13530;
	private const int fe_BulletEnumeration = 13531;
	private const int fe_NumberEnumeration = 13532;
	private const int fe_ABCEnumeration    = 13533;
	private const int fe_Notepad           = 13534;
	private const int fe_Maximize          = 13535;
	private const int fe_Minimize          = 13536;

	/// <summary>
	/// Passed to ToolBar.ButtonStyle in CreateToolbar.
	/// </summary>
	private const int nBUTTONSTYLE         = 1;
	/// <summary>
	/// Show mode used by Show when the caller passes no mode.
	/// </summary>
	private const int SHOW_DEFAULTMODE     = 3;

	// Win32
	private const int  WM_SYSCOMMAND       = 0x0112;
	private const int  WM_TIMER            = 0x0113;
	/// <summary>
	/// Command ID of the item that CreateSystemMenu appends to the system menu. Its checked state
	/// is kept equal to the window's topmost state, both here and in Dispatch.
	/// </summary>
	private const uint SC_ABOUTBOX         = 4711;
	private const uint MF_BYCOMMAND        = 0;
	private const uint MF_ENABLED          = 0;
	private const uint MF_UNCHECKED        = 0;
	private const uint MF_CHECKED          = 8;
	private const uint MF_SEPARATOR        = 0x0800;
	private const uint SWP_NOSIZE          = 0x0001;
	private const uint SWP_NOMOVE          = 0x0002;
	private const int  VK_TAB              = 9;
	private const int  VK_SHIFT            = 16;
	private const int  VK_MENU             = 18;
	private const int  VK_SPACE            = 32;
	private const int  WS_CHILD            = 0x40000000;
	private const int  WS_BORDER           = 0x00800000;
	private const int  WS_TABSTOP          = 0x00010000;
	private const int  LVS_REPORT          = 0x0001;
	private const int  LVS_SINGLESEL       = 0x0004;
	private const int  LVS_SHOWSELALWAYS   = 0x0008;
	private const int  TVS_HASBUTTONS      = 0x0001;
	private const int  TVS_HASLINES        = 0x0002;
	private const int  TVS_LINESATROOT     = 0x0004;
	private const int  TVS_SHOWSELALWAYS   = 0x0020;

	/// <summary>
	/// The control that receives every formatting command, paste and focus restore. It must be set
	/// before any handler runs, because none of them check it for null.
	/// </summary>
	protected NewRTF      _oOwnerControl;
	/// <summary>
	/// Passed as the single argument to each snippet block when paste_wcr evaluates it.
	/// </summary>
	protected VO.DbServer _oServer;

	/// <summary>
	/// Created in FillTreeViewIniItems. Root nodes are folders whose value is NIL; only child nodes
	/// carry a code block.
	/// </summary>
	protected trvZoom     _oTV_Variables;
	protected livZoom     _oLV_LastUsed;
	protected livZoom     _oLV_AC;

	/// <summary>
	/// Path of the snippet INI file. It is also shown in the Notepad tooltip, so it must be set
	/// before AddTooltips runs.
	/// </summary>
	protected string      _cIniFile;
	/// <summary>
	/// When true, the "Variablen" folder is added to the tree and filled by FillTreeViewVariables.
	/// </summary>
	protected bool        _lVariablen;

	/// <summary>
	/// Rebuilt by FillTreeViewAutoCorrection's counterpart FillListViewAutoCorrection. It holds one
	/// two-element array per autocorrection entry: the upper-cased shortcut and its evaluated
	/// block.
	/// </summary>
	protected __Array     _aACItems;

	public virtual __Array ACItems
	{
		get { return _aACItems; }
	}

	/// <summary>
	/// Returns NIL for an argument the caller omitted, so each Clipper-style method here can be
	/// called with fewer arguments than it names.
	/// </summary>
	private static __Usual GetArg(__Usual[] a, int nIndex)
	{
		return (a != null && a.Length > nIndex) ? a[nIndex] : __Usual._NIL;
	}

	/// <summary>
	/// Reads an instance variable by name through late binding. The event objects are accessed only
	/// this way.
	/// </summary>
	private static __Usual GetIVar(__Usual oObject, string cName)
	{
		return RT.IVarGet(__Usual.ToObject(oObject), cName);
	}

	/// <summary>
	/// Registers a tooltip for each toolbar command ID on the toolbar passed as the first argument.
	/// fe_Enumeration gets no tooltip, matching its absence from the toolbar.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oTb" })]
	public virtual __Usual AddTooltips(params __Usual[] a)
	{
		__Usual o = GetArg(a, 0);

		RT.Send(o, "AddTipText", 0, fe_Left,              "Linksbündig (STRG+L)");
		RT.Send(o, "AddTipText", 0, fe_Center,            "Zentriert (STRG+E)");
		RT.Send(o, "AddTipText", 0, fe_Right,             "Rechtsbündig (STRG+R)");
		RT.Send(o, "AddTipText", 0, fe_Justification,     "Blocksatz (in Vorbereitung)");

		RT.Send(o, "AddTipText", 0, fe_BulletEnumeration, "Aufzählung, Punkte");
		RT.Send(o, "AddTipText", 0, fe_NumberEnumeration, "Aufzählung, 123");
		RT.Send(o, "AddTipText", 0, fe_ABCEnumeration,    "Aufzählung, abc");

		RT.Send(o, "AddTipText", 0, fe_SelectFont,        "Schriftart wählen... (STRG+S)");
		RT.Send(o, "AddTipText", 0, fe_Normal,            "Ohne Auszeichnungen (STRG+N)");
		RT.Send(o, "AddTipText", 0, fe_Bold,              "Fett (im Text: \"*Text*\") (STRG+F)");
		RT.Send(o, "AddTipText", 0, fe_Italic,            "Kursiv (im Text: \"/Text/\") (STRG+K)");
		RT.Send(o, "AddTipText", 0, fe_Underlined,        "Unterstrichen (im Text: \"_Text_\") (STRG+U)");

		RT.Send(o, "AddTipText", 0, fe_UndoAction,        "Letzte Aktion rückgängig");
		RT.Send(o, "AddTipText", 0, fe_Redo,              "Rückgängig widerrufen");

		RT.Send(o, "AddTipText", 0, fe_Cut,               "Ausschneiden");
		RT.Send(o, "AddTipText", 0, fe_Copy,              "Kopieren");
		RT.Send(o, "AddTipText", 0, fe_Paste,             "Einfügen");

		RT.Send(o, "AddTipText", 0, fe_Notepad,           "Texte konfigurieren in Notepad (\"" + _cIniFile + "\")");
		RT.Send(o, "AddTipText", 0, fe_Maximize,          "Auswahl-Steuerelemente einblenden");
		RT.Send(o, "AddTipText", 0, fe_Minimize,          "Auswahl-Steuerelemente ausblenden");

		return __Usual._NIL;
	}

	/// <summary>
	/// Builds a report-style list view from column descriptors of the form {nameSym, caption,
	/// [width], [align]}. A width or alignment that is missing or not numeric falls back to 8 and
	/// 0. For example, {_var, "Kürzel", 10} gives a column of width 10 with alignment 0.
	/// </summary>
	public virtual livZoom CreateListView(__Array aColumns)
	{
		livZoom oLV;
		uint i, nColumns, usWidth, ulAlign;

		oLV = new livZoom(new __Usual(this), -1, new __Usual(new VO.Point()), new __Usual(new VO.Dimension()),
			WS_CHILD | WS_BORDER | WS_TABSTOP | LVS_REPORT | LVS_SINGLESEL | LVS_SHOWSELALWAYS);

		((VO.ListView)oLV).GridLines      = true;
		((VO.ListView)oLV).FullRowSelect  = true;
		((VO.ListView)oLV).HeaderDragDrop = true;

		oLV.ZoomFont = new ZoomFont(8, "Microsoft Sans Serif");

		((VO.ListView)oLV).SmallImageList = new __Usual(new VO.ImageList(0, new __Usual(new VO.Dimension(1, 16))));

		// The loop counter is 1-based while the arrays are indexed from zero, hence the "i - 1" in
		// each access.
		nColumns = RT.ALen(aColumns);
		for (i = 1; i <= nColumns; i++)
		{
			// 20180127 Breite hinzu (und Standardbreite auf 8 geändert)
			if (RT.ALen((__Array)aColumns[(int)i - 1]) >= 3 && RT.IsNumeric(aColumns[(int)i - 1, 2]))
			{
				usWidth = (uint)aColumns[(int)i - 1, 2];
			}
			else
			{
				usWidth = 8;		// Standardbreite
			}

			// 20180127 Ausrichtung hinzu
			if (RT.ALen((__Array)aColumns[(int)i - 1]) >= 4 && RT.IsNumeric(aColumns[(int)i - 1, 3]))
			{
				ulAlign = (uint)aColumns[(int)i - 1, 3];
			}
			else
			{
				ulAlign = 0;		// links ausrichten
			}

			((VO.ListView)oLV).AddColumn(new __Usual(new VO.ListViewColumn(usWidth,
				new __Usual(new VO.HyperLabel(aColumns[(int)i - 1, 0], aColumns[(int)i - 1, 1])),
				ulAlign)));
		}

		// Sizes the columns once after all of them have been added.
		oLV.AutoSize();

		return oLV;
	}

	public virtual void CreateListViewAutoCorrection()
	{
		// These column symbols are the keys that FillListViewAutoCorrection writes to, and _text
		// is the column OnListViewReturnKey reads for this list.
		__Array a = new __Array(new __Usual[] {
			new __Array(new __Usual[] { ResourceSymbols._var,  "Kürzel",        10 }),
			new __Array(new __Usual[] { ResourceSymbols._text, "Autokorrektor", 20 }) });
		_oLV_AC = CreateListView(a);
		((VO.Control)_oLV_AC).ToolTipText = "Autokorrektur: Kürzel tippen und\r\nWort-Endezeichen wie Leerzeichen, \".\", \",\" etc.";
	}

	public virtual void CreateListViewLastUsed()
	{
		// ListViewAddLastUsed fills these three columns, and OnListViewReturnKey reads _var for
		// this list.
		__Array a = new __Array(new __Usual[] {
			new __Array(new __Usual[] { ResourceSymbols._pos,   "Pos.", 3 }),
			new __Array(new __Usual[] { ResourceSymbols._var,   "Var.", 10 }),
			new __Array(new __Usual[] { ResourceSymbols._count, "Anz.", 3 }) });
		_oLV_LastUsed = CreateListView(a);
		((VO.Control)_oLV_LastUsed).ToolTipText = "Zuletzt verwendete Kürzel, Autokorrektoren etc.\r\nAuswahl per Maus-Doppeklick, Return, Leertaste.";
		// Sort methods are given by symbol and resolved on the list view.
		_oLV_LastUsed.SortingUpMethod   = ResourceSymbols._sortinguptext;
		_oLV_LastUsed.SortingDownMethod = ResourceSymbols._sortingdowntext;
	}

	/// <summary>
	/// Appends a separator and a checked item to the window's system menu, then makes the window
	/// topmost, so the check mark and the topmost state start out in agreement. It needs an
	/// existing window handle.
	/// </summary>
	public virtual unsafe void CreateSystemMenu()
	{
		void* hSysMenu;

		hSysMenu = Win32.GetSystemMenu(this.Handle(), false);
		Win32.AppendMenu(hSysMenu, MF_SEPARATOR, 0, default(__Psz));
		Win32.AppendMenu(hSysMenu, MF_ENABLED, SC_ABOUTBOX, MapiStrings.AlwaysOnTopMenu);
		Win32.CheckMenuItem(hSysMenu, SC_ABOUTBOX, MF_CHECKED);
		Win32.SetWindowPos(this.Handle(), Win32.HWND_TOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE);
	}

	/// <summary>
	/// Registers the menu items before the menu is assigned, then builds a flat toolbar. In
	/// AppendItem, the first argument is an image index into the toolbar bitmap and 0 adds a
	/// separator. The toolbar is as wide as the window at the time of the call.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual CreateToolbar(params __Usual[] a)
	{
		VO.ToolBar oTB;

		// Menu
		VO.Menu oMenu = new VO.Menu();
		this.RegisterMenuItems(new __Usual(oMenu));
		this.Menu = new __Usual(oMenu);

		// Toolbar
		oTB             = new VO.ToolBar();
		oTB.ButtonStyle = nBUTTONSTYLE;
		oTB.Flat        = true;
		oTB.Bitmap      = new __Usual(new BMPTOOLBAR());
		oTB.ImageCount  = 132;
		oTB.ButtonSize  = new __Usual(new VO.Dimension(16, 16));
		((VO.Control)oTB).Size = new __Usual(new VO.Dimension(GetIVar(this.Size, "width"), 16));
		oTB.Location    = 4;

		oTB.AppendItem(14, fe_SelectFont);
		oTB.AppendItem(0);

		oTB.AppendItem(17, fe_Normal);
		oTB.AppendItem(7,  fe_Bold);
		oTB.AppendItem(8,  fe_Italic);
		oTB.AppendItem(9,  fe_Underlined);
		oTB.AppendItem(0);

		oTB.AppendItem(21, fe_Left);
		oTB.AppendItem(22, fe_Center);
		oTB.AppendItem(23, fe_Right);
		oTB.AppendItem(24, fe_Justification);
		oTB.AppendItem(0);

		oTB.AppendItem(11, fe_BulletEnumeration);
		oTB.AppendItem(12, fe_NumberEnumeration);
		oTB.AppendItem(13, fe_ABCEnumeration);
		oTB.AppendItem(0);

		oTB.AppendItem(15, fe_UndoAction);
		oTB.AppendItem(16, fe_Redo);
		oTB.AppendItem(0);

		oTB.AppendItem(18, fe_Cut);
		oTB.AppendItem(19, fe_Copy);
		oTB.AppendItem(20, fe_Paste);
		oTB.AppendItem(0);

		oTB.AppendItem(132, fe_Notepad);
		oTB.AppendItem(0);
		oTB.AppendItem(28, fe_Maximize);
		oTB.AppendItem(29, fe_Minimize);

		// Tooltips are added while the toolbar is still a local object, before it is assigned to
		// the window.
		this.AddTooltips(new __Usual(oTB));

		this.ToolBar = new __Usual(oTB);
		// Only fe_Minimize starts out visible among the two show/hide buttons. The message goes to
		// the assigned ToolBar property, so the assignment must come first.
		RT.Send(this.ToolBar, "hideItem", fe_Maximize);

		return __Usual._NIL;
	}

	/// <summary>
	/// Handles the system-menu toggle and the two focus timers, then forwards every event, handled
	/// or not, to the base Dispatch. Trace: a double-click pastes with lTimer true, which arms
	/// timer 1. After 50 ms, timer 1 calls RestoreFocus; if the owner lacks focus, its owner window
	/// is focused and timer 2 is armed. Timer 2 then focuses the owner control. Each timer is
	/// killed when it first fires, so each acts once per arming.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override unsafe __Usual Dispatch(params __Usual[] a)
	{
		__Usual oEvent = GetArg(a, 0);

		if (GetIVar(oEvent, "message") == WM_SYSCOMMAND && GetIVar(oEvent, "wParam") == SC_ABOUTBOX)
		{
			void* hSysMenu;
			hSysMenu = Win32.GetSystemMenu(this.Handle(), false);

			// The item counts as checked only when its state equals MF_CHECKED exactly. In that
			// case the topmost state and the check mark are both cleared; otherwise both are set.
			if (Win32.GetMenuState(hSysMenu, SC_ABOUTBOX, MF_BYCOMMAND) == MF_CHECKED)
			{
				Win32.CheckMenuItem(hSysMenu, SC_ABOUTBOX, MF_UNCHECKED);
				Win32.SetWindowPos(this.Handle(), Win32.HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE);
			}
			else
			{
				Win32.CheckMenuItem(hSysMenu, SC_ABOUTBOX, MF_CHECKED);
				Win32.SetWindowPos(this.Handle(), Win32.HWND_TOPMOST, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE);
			}
		}
		else if (GetIVar(oEvent, "message") == WM_TIMER)
		{
			// Any timer ID other than 2 takes the else branch and is handled as timer 1.
			if (GetIVar(oEvent, "wParam") == 2)
			{
				((VO.Control)_oOwnerControl).SetFocus();
				Win32.KillTimer(this.Handle(), 2);
			}
			else
			{
				RestoreFocus();
				Win32.KillTimer(this.Handle(), 1);
			}
		}

		return base.Dispatch(oEvent);
	}

	/// <summary>
	/// Sets the owner's numbering style to the given value and hands focus back to the owner.
	/// </summary>
	[ClipperCallingConvention(new string[] { "nStyle" })]
	public virtual __Usual Enum(params __Usual[] a)
	{
		__Usual nStyle = GetArg(a, 0);
		_oOwnerControl.Numbering = nStyle;
		RestoreFocus();
		return __Usual._NIL;
	}

	/// <summary>
	/// Reads the item count from section "AutoKorrektur", key "Items", then splits each ItemN line
	/// into a shortcut token and a code-block token. It requires _oLV_AC to exist already, and each
	/// call replaces _aACItems.
	/// </summary>
	public virtual void FillListViewAutoCorrection()
	{
		IniFile oIniFile;
		uint o, uAnzAC;
		VO.ListViewItem oLVItem;
		string cToken1 = "";
		string cToken2 = "";
		string cToken0 = "";

		oIniFile = new IniFile(_cIniFile);
		uAnzAC   = (uint)oIniFile.GetInt("AutoKorrektur", "Items");

		_aACItems = RT.ArrayNew(uAnzAC);

		for (o = 1; o <= uAnzAC; o++)
		{
			oLVItem = new VO.ListViewItem();

			// The key is "Item" plus the trimmed number, giving Item1, Item2 and so on up to the
			// count.
			cToken0 = (string)oIniFile.GetString("AutoKorrektur", "Item" + RT.NTrim(o));

			// Commas separate the tokens in the INI line, so commas inside an entry are stored as
			// ";" and swapped back here. For example, "Left (Time (); 5)" becomes "Left (Time (),
			// 5)".
			cToken1 = RT.StrTran(Core.AllTrim(brirevex.Functions.Token(cToken0, 1)), ";", ",");
			cToken2 = RT.StrTran(Core.AllTrim(brirevex.Functions.Token(cToken0, 2)), ";", ",");

			// Evaluate runs the token as a macro. For the "{ || ... }" entries this yields a code
			// block, which Eval later runs. The shortcut is stored upper-cased, while the list
			// shows it as written.
			_aACItems[(int)o - 1] = new __Array(new __Usual[] { Core.Upper(cToken1), RT.Evaluate(cToken2) });

			oLVItem.SetValue(cToken1, ResourceSymbols._var);
			oLVItem.SetValue(_aACItems[(int)o - 1, 1], ResourceSymbols._text);
			// The _text column keeps the block as its value, but its display text is the block's
			// result, computed once at fill time. A paste evaluates the stored block again.
			oLVItem.SetText(RT.Eval(_aACItems[(int)o - 1, 1]), ResourceSymbols._text);

			((VO.ListView)_oLV_AC).AddItem(new __Usual(oLVItem));
		}

		_oLV_AC.AutoSize();
	}

	/// <summary>
	/// Creates the snippet tree and picks the folder set (including "Variablen" only when
	/// _lVariablen is true). If the INI file is missing, it writes the default file. It then adds
	/// one bold root node per folder and fills the children of each folder, except "Variablen",
	/// from the INI section named after the folder's symbol.
	/// </summary>
	public virtual void FillTreeViewIniItems()
	{
		VO.TreeViewItem oTreeViewItem;
		__Array aFolders;
		uint j, i, nItems, nAnzF;
		IniFile oIni;

		string cFolder = "";
		string cItem   = "";

		_oTV_Variables = new trvZoom(new __Usual(this), -1, new __Usual(new VO.Point()), new __Usual(new VO.Dimension()),
			WS_CHILD | WS_BORDER | TVS_HASBUTTONS | TVS_HASLINES | TVS_LINESATROOT | TVS_SHOWSELALWAYS);

		((VO.Control)_oTV_Variables).ToolTipText = "Auswahl per Maus-Doppeklick, Return, Leertaste.";
		_oTV_Variables.ZoomFont = new ZoomFont(8, "Microsoft Sans Serif");

		if (_lVariablen)
		{
			aFolders = new __Array(new __Usual[] {
				new __Array(new __Usual[] { ResourceSymbols._floskeln,  "Floskeln" }),
				new __Array(new __Usual[] { ResourceSymbols._variablen, "Variablen" }),
				new __Array(new __Usual[] { ResourceSymbols._datum,     "Datum" }),
				new __Array(new __Usual[] { ResourceSymbols._uhrzeit,   "Uhrzeit" }) });
		}
		else
		{
			aFolders = new __Array(new __Usual[] {
				new __Array(new __Usual[] { ResourceSymbols._floskeln,  "Floskeln" }),
				new __Array(new __Usual[] { ResourceSymbols._datum,     "Datum" }),
				new __Array(new __Usual[] { ResourceSymbols._uhrzeit,   "Uhrzeit" }) });
		}

		nAnzF = RT.ALen(aFolders);

		// Defaults are written only when the file does not exist, so an existing file is left as
		// it is. Each entry is a padded label, a comma and block source text, with ";" standing
		// for inner commas, as the ";WICHTIG" line in each section notes.
		if (!Core.File(_cIniFile))
		{
			oIni = new IniFile(_cIniFile);

			// Floskeln
			oIni.WriteString("Floskeln", ";WICHTIG: ",
				"\",\" als \";\" schreiben; wird später getauscht!");

			// The Items count must match the number of ItemN keys written below, because readers
			// loop from 1 to this count.
			oIni.WriteInt("Floskeln", "Items", 2);

			oIni.WriteString("Floskeln", "Item1",
				"MfG" + Core.Space(11) + "," +
				" { || \"Mit freundlichen Grüßen\" }");

			oIni.WriteString("Floskeln", "Item2",
				"SgDuH" + Core.Space(9) + "," +
				" { || \"Sehr geehrte Damen und Herren;\" + Chr (13)+Chr(10) }");

			// Datum
			oIni.WriteString("Datum", ";WICHTIG: ",
				"\",\" als \";\" schreiben; wird später getauscht!");

			oIni.WriteInt("Datum", "Items", 6);

			oIni.WriteString("Datum", "Item1",
				"TT.MM.JJJJ" + Core.Space(4) + "," +
				" { || DtoC (Today ()) }");

			oIni.WriteString("Datum", "Item2",
				"Komplett" + Core.Space(6) + "," +
				" { || CDoW (Today ()) + \"; der \" + LTrim (Str (Day (Today ()))) + \". \" + CMonth (Today ()) + \" \" + LTrim (Str (Year (Today ()))) }");

			oIni.WriteString("Datum", "Item3",
				"TT. Monat JJJJ," +
				" { || LTrim (Str (Day (Today ()))) + \". \" + CMonth (Today ()) + \" \" + LTrim (Str (Year (Today ()))) }");

			oIni.WriteString("Datum", "Item4",
				"TT. MMM JJJJ" + Core.Space(2) + "," +
				" { || LTrim (Str (Day (Today ()))) + \". \" + Left (CMonth (Today ()); 3) + \" \" + LTrim (Str (Year (Today ()))) }");

			oIni.WriteString("Datum", "Item5",
				"Monat JJJJ" + Core.Space(4) + "," +
				" { || CMonth (Today ()) + \" \" + LTrim (Str (Year (Today ()))) }");

			oIni.WriteString("Datum", "Item6",
				"Jetzt" + Core.Space(9) + "," +
				" { || DtoC (Today ()) + \" um \" + Time () }");

			// Uhrzeit
			oIni.WriteString("Uhrzeit", ";WICHTIG: ",
				"\",\" als \";\" schreiben; wird später getauscht!");

			oIni.WriteInt("Uhrzeit", "Items", 4);

			oIni.WriteString("Uhrzeit", "Item1",
				"HH:MM:SS" + Core.Space(6) + "," +
				" { || Time () }");

			oIni.WriteString("Uhrzeit", "Item2",
				"HH:MM:SS Uhr" + Core.Space(2) + "," +
				" { || Time () + \" Uhr\"  }");

			oIni.WriteString("Uhrzeit", "Item3",
				"HH:MM" + Core.Space(9) + "," +
				" { || Left (Time (); 5) }");

			oIni.WriteString("Uhrzeit", "Item4",
				"HH:MM Uhr" + Core.Space(5) + "," +
				" { || Left (Time (); 5) + \" Uhr\" }");

			// AutoKorrektur
			oIni.WriteString("AutoKorrektur", ";WICHTIG: ",
				"\",\" als \";\" schreiben; wird später getauscht!");

			oIni.WriteInt("AutoKorrektur", "Items", 2);

			oIni.WriteString("AutoKorrektur", "Item1",
				"MfG" + Core.Space(11) + "," +
				" { || \"Mit freundlichen Grüßen\" }");

			oIni.WriteString("AutoKorrektur", "Item2",
				"SgDuH" + Core.Space(9) + "," +
				" { || \"Sehr geehrte Damen und Herren;\" + Chr (13) }");
		}

		// Reopens the file so the reads below see any defaults that were just written.
		oIni = new IniFile(_cIniFile);

		for (j = 1; j <= nAnzF; j++)
		{
			oTreeViewItem = new VO.TreeViewItem(aFolders[(int)j - 1, 0], aFolders[(int)j - 1, 1], __Usual._NIL);
			oTreeViewItem.Bold = true;
			((VO.TreeView)_oTV_Variables).AddItem(ResourceSymbols._root, new __Usual(oTreeViewItem));

			// The "Variablen" folder has no INI section. Its children come from
			// FillTreeViewVariables.
			if (aFolders[(int)j - 1, 0] != ResourceSymbols._variablen)
			{
				cFolder = RT.Symbol2String((__Symbol)aFolders[(int)j - 1, 0]);
				nItems  = (uint)oIni.GetInt(cFolder, "Items");

				for (i = 1; i <= nItems; i++)
				{
					cItem = (string)oIni.GetString(cFolder, "Item" + RT.NTrim(i));

					// Child nodes get the symbol folder name plus index, such as "Floskeln" + "1",
					// and their value is the evaluated block. Because the value is non-NIL,
					// OnTreeViewReturnKey can paste them, which it cannot do for folder nodes.
					oTreeViewItem = new VO.TreeViewItem(
						RT.String2Symbol(cFolder + RT.NTrim(i)),
						RT.StrTran(Core.AllTrim(brirevex.Functions.Token(cItem, 1)), ";", ","),
						RT.Evaluate(RT.StrTran(Core.AllTrim(brirevex.Functions.Token(cItem, 2)), ";", ",")));
					((VO.TreeView)_oTV_Variables).AddItem(aFolders[(int)j - 1, 0], new __Usual(oTreeViewItem));
				}
			}
		}
	}

	/// <summary>
	/// Adds six fixed child nodes under the _variablen folder, with symbols Variablen1 to
	/// Variablen6. Each one's value is a CodeBlockText that pairs a delegate returning a
	/// placeholder, such as "&amp;Kopf", with matching source text. The _variablen folder must
	/// already exist, so FillTreeViewIniItems must have run with _lVariablen set.
	/// </summary>
	public virtual void FillTreeViewVariables()
	{
		if (_lVariablen)
		{
			__Array aVariable = new __Array(new __Usual[] {
				new __Array(new __Usual[] { "Kopf",       new __Usual(new CodeBlockText(new ResultFunc<__Usual>(() => "&Kopf"),       " { || \"&Kopf\" }")) }),
				new __Array(new __Usual[] { "SGAnrede",   new __Usual(new CodeBlockText(new ResultFunc<__Usual>(() => "&SGAnrede"),   " { || \"&SGAnrede\" }")) }),
				new __Array(new __Usual[] { "NurAnredeN", new __Usual(new CodeBlockText(new ResultFunc<__Usual>(() => "&NurAnredeN"), " { || \"&NurAnredeN\" }")) }),
				new __Array(new __Usual[] { "NurAnrede",  new __Usual(new CodeBlockText(new ResultFunc<__Usual>(() => "&NurAnrede"),  " { || \"&NurAnrede\" }")) }),
				new __Array(new __Usual[] { "Ort",        new __Usual(new CodeBlockText(new ResultFunc<__Usual>(() => "&Ort"),        " { || \"&Ort\" }")) }),
				new __Array(new __Usual[] { "Name",       new __Usual(new CodeBlockText(new ResultFunc<__Usual>(() => "&Name"),       " { || \"&Name\" }")) }) });

			VO.TreeViewItem oTreeViewItem;
			uint i, uiLen;

			uiLen = RT.ALen(aVariable);
			for (i = 1; i <= uiLen; i++)
			{
				oTreeViewItem = new VO.TreeViewItem(
					RT.String2Symbol("Variablen" + RT.NTrim(i)),
					aVariable[(int)i - 1, 0],
					aVariable[(int)i - 1, 1]);
				((VO.TreeView)_oTV_Variables).AddItem(ResourceSymbols._variablen, new __Usual(oTreeViewItem));
			}
		}
	}

	/// <summary>
	/// Edits up to three attributes of the owner's font. Each mask enables one attribute, which is
	/// either set to the given value or, when lToggle is true, flipped from its current value. For
	/// example, (NIL, NIL, NIL, true, false, false, true) flips bold only. The changed font is then
	/// assigned back to the owner.
	/// </summary>
	[ClipperCallingConvention(new string[] { "lBold", "lItalic", "lUnderline", "lMask1", "lMask2", "lMask3", "lToggle" })]
	public virtual __Usual FontProperty(params __Usual[] a)
	{
		__Usual lBold      = GetArg(a, 0);
		__Usual lItalic    = GetArg(a, 1);
		__Usual lUnderline = GetArg(a, 2);
		__Usual lMask1     = GetArg(a, 3);
		__Usual lMask2     = GetArg(a, 4);
		__Usual lMask3     = GetArg(a, 5);
		__Usual lToggle    = GetArg(a, 6);
		VO.Font oFont = (VO.Font)__Usual.ToObject(((VO.Control)_oOwnerControl).Font());

		// An omitted toggle flag means the given values are set directly.
		RT.Default(ref lToggle, false);

		if ((bool)lMask1)
		{
			oFont.Bold = (bool)lToggle ? (__Usual)(!(bool)oFont.Bold) : lBold;
		}

		if ((bool)lMask2)
		{
			oFont.Italic = (bool)lToggle ? (__Usual)(!(bool)oFont.Italic) : lItalic;
		}

		if ((bool)lMask3)
		{
			oFont.Underline = (bool)lToggle ? (__Usual)(!(bool)oFont.Underline) : lUnderline;
		}

		((VO.Control)_oOwnerControl).Font(oFont);
		RestoreFocus();

		return __Usual._NIL;
	}

	/// <summary>
	/// Searches the last-used list by the displayed _var text. A match has its count raised by one;
	/// otherwise a new row is appended. With 3 rows and no match, the loop ends at i = 4, which is
	/// greater than 3, so a row with position 4 and count 1 is added. A match whose count shows "1"
	/// is updated to show "2".
	/// </summary>
	public virtual void ListViewAddLastUsed(string cText, __Usual bVar)
	{
		VO.ListViewItem oLVItem = null;
		uint i;
		uint nCount = (uint)((VO.ListView)_oLV_LastUsed).ItemCount;

		for (i = 1; i <= nCount; i++)
		{
			// Item indexes passed to GetItemAttributes are 1-based, matching the loop.
			oLVItem = (VO.ListViewItem)__Usual.ToObject(((VO.ListView)_oLV_LastUsed).GetItemAttributes(i));
			if (oLVItem.GetText(ResourceSymbols._var) == cText)
			{
				break;
			}
		}

		// A loop that ran to completion without a break leaves i at nCount + 1, which is what
		// signals that no row matched.
		if (i > nCount)
		{
			oLVItem = new VO.ListViewItem();

			oLVItem.SetValue(nCount + 1, ResourceSymbols._pos);
			oLVItem.SetValue(bVar,       ResourceSymbols._var);
			oLVItem.SetText(cText,       ResourceSymbols._var);
			oLVItem.SetValue(1,          ResourceSymbols._count);

			((VO.ListView)_oLV_LastUsed).AddItem(new __Usual(oLVItem));
		}
		else
		{
			// The count is read back as display text, converted with Val, incremented and written
			// back as trimmed text.
			oLVItem.SetText(RT.NTrim(RT.Val((string)oLVItem.GetText(ResourceSymbols._count)) + 1), ResourceSymbols._count);
			((VO.ListView)_oLV_LastUsed).SetItemAttributes(new __Usual(oLVItem));
		}

		_oLV_LastUsed.AutoSize();
	}

	/// <summary>
	/// After base handling, asks the clicked control to sort by the clicked column's name symbol,
	/// which is the same symbol given to CreateListView.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewColumnClick(params __Usual[] a)
	{
		__Usual oEvent = GetArg(a, 0);
		base.ListViewColumnClick(oEvent);
		RT.Send(GetIVar(oEvent, "control"), "SetSortColumn", GetIVar(GetIVar(oEvent, "listViewColumn"), "nameSym"));

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewItemChanged(params __Usual[] a)
	{
		__Usual oEvent = GetArg(a, 0);
		base.ListViewItemChanged(oEvent);

		return __Usual._NIL;
	}

	/// <summary>
	/// Space without Alt pastes the selected item, just like Return. Tab moves focus forward
	/// through tree → last-used → autocorrection → tree, and Shift+Tab moves backward.
	/// TreeViewKeyDown handles the tree's part of this cycle. When the target control has no
	/// selection, its first entry (or the _floskeln folder) is selected so that a key press has
	/// something to act on.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewKeyDown(params __Usual[] a)
	{
		__Usual oEvent = GetArg(a, 0);
		base.ListViewKeyDown(oEvent);

		__Usual oControl = GetIVar(oEvent, "control");

		// GetKeyState is negative while a key is held, so ">= 0" means Alt is up and Alt+Space is
		// not treated as a paste.
		if (GetIVar(oEvent, "keyCode") == VK_SPACE && Win32.GetKeyState(VK_MENU) >= 0)
		{
			OnListViewReturnKey(oControl);
		}
		else if (GetIVar(oEvent, "keyCode") == VK_TAB)
		{
			// Tab bei einem der unteren Kästchen nach oben
			if ((oControl == new __Usual(_oLV_LastUsed) && Win32.GetKeyState(VK_SHIFT) < 0) ||
				(oControl == new __Usual(_oLV_AC) && Win32.GetKeyState(VK_SHIFT) >= 0))
			{
				((VO.Control)_oTV_Variables).SetFocus();
				if (((VO.TreeView)_oTV_Variables).GetSelectedItem() == new __Usual((object)null))
				{
					((VO.TreeView)_oTV_Variables).SelectItem(ResourceSymbols._floskeln);
				}
			}
			// Tab bei einem der oberen Kästchen nach unten
			else if (oControl == new __Usual(_oLV_LastUsed))
			{
				((VO.Control)_oLV_AC).SetFocus();
				if (((VO.ListView)_oLV_AC).GetSelectedItem() == new __Usual((object)null))
				{
					((VO.ListView)_oLV_AC).SelectItem(1);
				}
			}
			else if (oControl == new __Usual(_oLV_AC) && Win32.GetKeyState(VK_SHIFT) < 0)
			{
				((VO.Control)_oLV_LastUsed).SetFocus();
				if (((VO.ListView)_oLV_LastUsed).GetSelectedItem() == new __Usual((object)null))
				{
					((VO.ListView)_oLV_LastUsed).SelectItem(1);
				}
			}
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Pastes only when the event carries an item that is selected. lTimer is true, so focus is
	/// handed back through timer 1 instead of directly.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewMouseButtonDoubleClick(params __Usual[] a)
	{
		__Usual oEvent = GetArg(a, 0);
		base.ListViewMouseButtonDoubleClick(oEvent);

		VO.ListViewItem oLVItem = (VO.ListViewItem)__Usual.ToObject(GetIVar(oEvent, "listViewItem"));
		if (oLVItem != null && (bool)oLVItem.Selected)
		{
			OnListViewReturnKey(GetIVar(oEvent, "control"), true);
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Pastes the selected row of the given list. The last-used list supplies its _var column and
	/// the autocorrection list its _text column, each as display text plus stored block. With no
	/// selection, or a control that is neither list, nothing happens.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oLV", "lTimer" })]
	public virtual __Usual OnListViewReturnKey(params __Usual[] a)
	{
		__Usual oLV    = GetArg(a, 0);
		__Usual lTimer = GetArg(a, 1);
		VO.ListViewItem oLVItem;

		RT.Default(ref lTimer, false);
		oLVItem = (VO.ListViewItem)__Usual.ToObject(RT.Send(oLV, "getSelectedItem"));

		if (oLVItem != null)
		{
			if (oLV == new __Usual(_oLV_LastUsed))
			{
				paste_wcr((string)oLVItem.GetText(ResourceSymbols._var),  oLVItem.GetValue(ResourceSymbols._var),  (bool)lTimer);
			}
			else if (oLV == new __Usual(_oLV_AC))
			{
				paste_wcr((string)oLVItem.GetText(ResourceSymbols._text), oLVItem.GetValue(ResourceSymbols._text), (bool)lTimer);
			}
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Folder nodes hold NIL and are skipped. A child node pastes its display text and stored
	/// block.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oTV", "lTimer" })]
	public virtual __Usual OnTreeViewReturnKey(params __Usual[] a)
	{
		__Usual oTV    = GetArg(a, 0);
		__Usual lTimer = GetArg(a, 1);
		VO.TreeViewItem oTVItem;

		RT.Default(ref lTimer, false);
		oTVItem = (VO.TreeViewItem)__Usual.ToObject(RT.Send(oTV, "getSelectedItem"));

		if (oTVItem != null && !RT.IsNil(oTVItem.Value))
		{
			paste_wcr((string)oTVItem.TextValue, oTVItem.Value, (bool)lTimer);
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Evaluates bVar with _oServer as argument and sends the result to the owner's paste method,
	/// if it has one, while FloskelError is installed as the error block. On failure, a message
	/// naming cText is shown and nothing is recorded. On success, the entry is added to the
	/// last-used list and focus is handed back, either now or after timer 1 when lTimer is set.
	/// </summary>
	public virtual unsafe void paste_wcr(string cText, __Usual bVar, bool lTimer)
	{
		__Usual oErrorBlock = RT.ErrorBlock(new CodeBlock(
			new ParamResultFunc<__Usual, __Usual>(oErr => App.Mail.RichEditMenuIds.FloskelError(oErr)),
			"{ | oError | FloskelError (oError) }"));
		__Usual oError = __Usual._NIL;

		try
		{
			try
			{
				XSharp.Internal.CompilerServices.EnterBeginSequence();
				// If the owner has no paste method, nothing is pasted, but the call still counts
				// as a success and is recorded.
				if (RT.IsMethod(_oOwnerControl, (string)ResourceSymbols._paste))
				{
					RT.Send(new __Usual(_oOwnerControl), ResourceSymbols._paste, RT.Eval(bVar, new __Usual(_oServer)));
				}
			}
			finally
			{
				XSharp.Internal.CompilerServices.ExitBeginSequence();
			}
		}
		catch (Exception ex)
		{
			if (ex is XSharp.Internal.WrappedException)
			{
				oError = new __Usual(((XSharp.Internal.WrappedException)ex).Value);
			}
			else if (ex is XSharp.Error)
			{
				oError = new __Usual(ex);
			}
			else
			{
				oError = new __Usual(XSharp.Error.WrapRawException(ex));
			}
			new TextBoxEx(new __Usual(this), "", "Falscher Ausdruck in " + cText + "!", 16).Show();
		}

		// Restored on both the success path and the error path, since the restore comes after the
		// catch block.
		RT.ErrorBlock((XSharp.Codeblock)oErrorBlock);

		if (RT.IsNil(oError))
		{
			ListViewAddLastUsed(cText, bVar);
			if (lTimer)
			{
				// Timer 1 fires after 50 ms, and Dispatch then calls RestoreFocus.
				Win32.SetTimer(this.Handle(), 1, 50, null);
			}
			else
			{
				RestoreFocus();
			}
		}
	}

	/// <summary>
	/// Detaches the toolbar from the owner and returns true, so closing is always allowed.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual QueryClose(params __Usual[] a)
	{
		_oOwnerControl.UnregisterToolbar();

		return true;
	}

	/// <summary>
	/// Binds each command ID to a HyperLabel named by a resource symbol on the given menu.
	/// fe_Enumeration is registered here even though the toolbar has no button for it.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oMenu" })]
	public virtual __Usual RegisterMenuItems(params __Usual[] a)
	{
		__Usual oMenu = GetArg(a, 0);

		RT.Send(oMenu, "registerItem", fe_SelectFont,        new __Usual(new VO.HyperLabel(ResourceSymbols._setfont)));

		RT.Send(oMenu, "registerItem", fe_Bold,              new __Usual(new VO.HyperLabel(ResourceSymbols._bold)));
		RT.Send(oMenu, "registerItem", fe_Italic,            new __Usual(new VO.HyperLabel(ResourceSymbols._kursiv)));
		RT.Send(oMenu, "registerItem", fe_Underlined,        new __Usual(new VO.HyperLabel(ResourceSymbols._underlined)));

		RT.Send(oMenu, "registerItem", fe_Left,              new __Usual(new VO.HyperLabel(ResourceSymbols._left)));
		RT.Send(oMenu, "registerItem", fe_Center,            new __Usual(new VO.HyperLabel(ResourceSymbols._centered)));
		RT.Send(oMenu, "registerItem", fe_Right,             new __Usual(new VO.HyperLabel(ResourceSymbols._right)));
		RT.Send(oMenu, "registerItem", fe_Justification,     new __Usual(new VO.HyperLabel(ResourceSymbols._blocksatz)));
		RT.Send(oMenu, "registerItem", fe_Enumeration,       new __Usual(new VO.HyperLabel(ResourceSymbols._enum)));

		RT.Send(oMenu, "registerItem", fe_UndoAction,        new __Usual(new VO.HyperLabel(ResourceSymbols._undoaction)));
		RT.Send(oMenu, "registerItem", fe_Redo,              new __Usual(new VO.HyperLabel(ResourceSymbols._redo)));

		RT.Send(oMenu, "registerItem", fe_Normal,            new __Usual(new VO.HyperLabel(ResourceSymbols._normal)));
		RT.Send(oMenu, "registerItem", fe_BulletEnumeration, new __Usual(new VO.HyperLabel(ResourceSymbols._enumeration_bullet)));
		RT.Send(oMenu, "registerItem", fe_NumberEnumeration, new __Usual(new VO.HyperLabel(ResourceSymbols._enumeration_number)));
		RT.Send(oMenu, "registerItem", fe_ABCEnumeration,    new __Usual(new VO.HyperLabel(ResourceSymbols._enumeration_smallabc)));

		RT.Send(oMenu, "registerItem", fe_Cut,               new __Usual(new VO.HyperLabel(ResourceSymbols._cut)));
		RT.Send(oMenu, "registerItem", fe_Copy,              new __Usual(new VO.HyperLabel(ResourceSymbols._copy)));
		RT.Send(oMenu, "registerItem", fe_Paste,             new __Usual(new VO.HyperLabel(ResourceSymbols._paste)));

		RT.Send(oMenu, "registerItem", fe_Notepad,           new __Usual(new VO.HyperLabel(ResourceSymbols._notepad)));
		RT.Send(oMenu, "registerItem", fe_Maximize,          new __Usual(new VO.HyperLabel(ResourceSymbols._maximize)));
		RT.Send(oMenu, "registerItem", fe_Minimize,          new __Usual(new VO.HyperLabel(ResourceSymbols._minimize)));

		return __Usual._NIL;
	}

	/// <summary>
	/// Does nothing when the owner control already has focus. Otherwise it focuses the owner's
	/// owner window first and arms timer 2, whose handler in Dispatch then focuses the owner
	/// control itself after 50 ms.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual unsafe __Usual RestoreFocus(params __Usual[] a)
	{
		if ((IntPtr)Win32.GetFocus() != (IntPtr)((VO.Control)_oOwnerControl).Handle())
		{
			RT.Send(((VO.Control)_oOwnerControl).Owner, "setFocus");
			Win32.SetTimer(this.Handle(), 2, 50, null);
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Sets the owner's paragraph alignment to the given value, then hands focus back.
	/// </summary>
	[ClipperCallingConvention(new string[] { "nVal" })]
	public virtual __Usual RTFAlign(params __Usual[] a)
	{
		__Usual nVal = GetArg(a, 0);
		_oOwnerControl.Alignment = nVal;
		RestoreFocus();
		return __Usual._NIL;
	}

	/// <summary>
	/// Has the owner run its font change, then hands focus back.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual SetFont(params __Usual[] a)
	{
		_oOwnerControl.RTFChangeFont();
		RestoreFocus();
		return __Usual._NIL;
	}

	/// <summary>
	/// A caller that gives no mode gets SHOW_DEFAULTMODE.
	/// </summary>
	[ClipperCallingConvention(new string[] { "nMode" })]
	public override __Usual Show(params __Usual[] a)
	{
		__Usual nMode = GetArg(a, 0);
		RT.Default(ref nMode, SHOW_DEFAULTMODE);
		base.Show(nMode);
		return __Usual._NIL;
	}

	/// <summary>
	/// Space without Alt pastes the selected node. For the tree's part of the Tab cycle, Tab moves
	/// to the last-used list and Shift+Tab to the autocorrection list, each selecting its first row
	/// if none is selected.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual TreeViewKeyDown(params __Usual[] a)
	{
		__Usual oEvent = GetArg(a, 0);
		base.TreeViewKeyDown(oEvent);

		__Usual oControl = GetIVar(oEvent, "control");

		if (GetIVar(oEvent, "keyCode") == VK_SPACE && Win32.GetKeyState(VK_MENU) >= 0)
		{
			OnTreeViewReturnKey(oControl);
		}
		else if (GetIVar(oEvent, "keyCode") == VK_TAB)
		{
			// Tab bei einem der oberen Kästchen nach unten
			if (oControl == new __Usual(_oTV_Variables) && Win32.GetKeyState(VK_SHIFT) >= 0)
			{
				((VO.Control)_oLV_LastUsed).SetFocus();
				if (((VO.ListView)_oLV_LastUsed).GetSelectedItem() == new __Usual((object)null))
				{
					((VO.ListView)_oLV_LastUsed).SelectItem(1);
				}
			}
			else if (oControl == new __Usual(_oTV_Variables))
			{
				((VO.Control)_oLV_AC).SetFocus();
				if (((VO.ListView)_oLV_AC).GetSelectedItem() == new __Usual((object)null))
				{
					((VO.ListView)_oLV_AC).SelectItem(1);
				}
			}
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Pastes only when the event carries a tree item, with the focus hand-back deferred through
	/// timer 1. Folder nodes are then filtered out in OnTreeViewReturnKey.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual TreeViewMouseButtonDoubleClick(params __Usual[] a)
	{
		__Usual oEvent = GetArg(a, 0);
		base.TreeViewMouseButtonDoubleClick(oEvent);

		if ((VO.TreeViewItem)__Usual.ToObject(GetIVar(oEvent, "treeViewItem")) != null)
		{
			OnTreeViewReturnKey(GetIVar(oEvent, "control"), true);
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Sends the message number chosen by the caller to the owner's window with both parameters set
	/// to zero, then hands focus back.
	/// </summary>
	[ClipperCallingConvention(new string[] { "nMessage" })]
	public virtual unsafe __Usual UndoRedo(params __Usual[] a)
	{
		__Usual nMessage = GetArg(a, 0);
		Win32.SendMessage(((VO.Control)_oOwnerControl).Handle(), (uint)nMessage, 0, 0);
		RestoreFocus();
		return __Usual._NIL;
	}
}
