/*
 * Provides a data window base that shows its server in a psBBrowser grid, with an optional
 * toolbar, search box and status bar. PostInit builds the toolbar and status bar only if
 * lShowToolbar was set beforehand. CreateToolbar then calls CreateToolbarControls to place the
 * index combo and the search field on that toolbar. __AutoCreateBrowser creates or reuses the
 * browser, tells it the current view and hands it to BrowseViewInit, which opens the server with
 * the field lists held in the BrowserField properties. Clicking a column caption reorders the ADO
 * server by that column, alternating ascending and descending, and updates the caption markers and
 * the status bar.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using solreTor.bBrowser;
using static XSharp.RT.Functions;

public class dtaGeneral2 : dtaWindow
{
	protected PushButton oCCviewAsTable;
	protected psBBrowser oDCbBrowser1;
	/// <summary>
	/// Field, open and format lists for the browser. Each stays null, and is passed as NIL, unless
	/// it is set through its BrowserField property.
	/// </summary>
	protected __Array auBVField;
	protected __Array auBVFieldOpen;
	protected __Array auBVFieldFormat;
	protected sleSuche sleSuche;
	protected ComboBox _oCmbTBIndex;
	protected ComboBox cmbIndex;
	protected __Array aListBox;
	protected __Array aToolbarControls;
	protected string _cCaption = "";
	public bool filterGesetzt = false;
	public string filterAusdruck = "";
	protected bool lFrozen = false;
	protected bool lBearbeitenModus = false;
	protected bool lNeuerDatensatz = false;
	protected bool lPrinterIconVisible = false;
	protected FixedText fixRecNo;
	protected FixedText fixSuche;
	protected FixedText fixIndex;
	protected bool _lShowToolbar = false;
	protected string cBilddatei;
	protected __Usual lLastRecordWasCopied;
	protected ComboBox oVehiclesList;
	protected bool _lReadOnly = false;

	/// <summary>
	/// Sort direction used by the next caption click. It starts false, so the first click sorts
	/// ascending, and every click flips it.
	/// </summary>
	protected bool lDescend = false;

	public virtual __Usual BrowserFieldFormat
	{
		get { return auBVFieldFormat; }
		// The value is stored as an __Array and read back by BrowseViewInit when the browser is
		// opened.
		set { auBVFieldFormat = (__Array)value; }
	}

	public virtual __Usual BrowserFieldList
	{
		get { return auBVField; }
		set { auBVField = (__Array)value; }
	}

	public virtual __Usual BrowserFieldOpenList
	{
		get { return auBVFieldOpen; }
		set { auBVFieldOpen = (__Array)value; }
	}

	/// <summary>
	/// Write-only. It must be set before PostInit runs, because PostInit reads _lShowToolbar once
	/// to decide whether to build the toolbar and status bar.
	/// </summary>
	public virtual __Usual lShowToolbar
	{
		set { _lShowToolbar = (bool)value; }
	}

	/// <summary>
	/// Create a Browser for a the window. Create the proper  Browser according to the size dimensions of
	/// the window. oGBrowse holds the Browser after a call to __Autocreatebrowser().
	/// </summary>
	/// <returns>
	/// The current window. See __AutoCreateBrowser for usage
	/// </returns>
	public override DataWindow __AutoCreateBrowser()
	{
		// A new psBBrowser is created only when none exists, so repeated calls reuse the same
		// browser.
		if (IsNil(new __Usual(oGBrowse)))
		{
			this.oGBrowse = (Control)CreateInstance(new __Symbol("psBBrowser"), new __Usual(this));
		}
		// Each view symbol sends its own code to __NotifyChanges. A view that matches none of the
		// three sends nothing.
		if (sCurrentView == new __Symbol("ViewSwitch"))
		{
			Send(new __Usual(oGBrowse), "__NotifyChanges", 14);
		}
		else if (sCurrentView == new __Symbol("BrowseView"))
		{
			Send(new __Usual(oGBrowse), "__NotifyChanges", 15);
		}
		else if (sCurrentView == new __Symbol("FormView"))
		{
			Send(new __Usual(oGBrowse), "__NotifyChanges", 16);
		}
		// Reopens the browser on the attached server on every call, after the view notification
		// has been sent.
		BrowseViewInit(new __Usual(oAttachedServer));
		return this;
	}

	/// <summary>
	/// Initialize the Browser. Open the default or the assigned server with the assigned fields
	/// </summary>
	/// <param name="oServer">
	/// Access method for a server within the window. See Message for details.
	/// </param>
	/// <returns>
	/// Logic. Open done
	/// </returns>
	[ClipperCallingConvention(new string[] { "oServer" })]
	public virtual __Usual BrowseViewInit(params __Usual[] args)
	{
		__Usual oServer = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		__Usual BVFieldlist = __Usual._NIL;
		__Usual BVFieldOpenList = __Usual._NIL;
		__Usual BVFieldFormatlist = __Usual._NIL;

		// With no argument, the window's attached server is used.
		if (IsNil(oServer))
		{
			oServer = new __Usual(oAttachedServer);
		}

		// Only a bBrowser receives the field, open and format lists. Any list that is still null
		// is passed as NIL.
		if (IsInstanceOf(oGBrowse, "bBrowser"))
		{
			if (auBVField != null)
			{
				BVFieldlist = auBVField;
			}

			if (auBVFieldOpen != null)
			{
				BVFieldOpenList = auBVFieldOpen;
			}

			if (auBVFieldFormat != null)
			{
				BVFieldFormatlist = auBVFieldFormat;
			}

			Send(new __Usual(oGBrowse), "Use", oServer, BVFieldlist, BVFieldOpenList, BVFieldFormatlist);
		}
		else
		{
			// Static Quick/Text/BrowserView
			Send(new __Usual(oGBrowse), "Use", oServer);
		}

		// Returns true whatever Use did, because its result is not checked.
		return true;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public virtual unsafe __Usual CaptionClick(params __Usual[] args)
	{
		__Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		psAdoServer oServer;
		string cCaption = "";
		string cDescend = "";
		string cFieldName = "";
		uint i;
		uint iLen;
		__Array aFields;
		int iCurrentRecordNo;

		VOWin32APILibrary.Functions.SetCursor(VOWin32APILibrary.Functions.LoadCursor(null, new __Psz((IntPtr)VOWin32APILibrary.Functions.IDC_APPSTARTING)));
		oServer = (psAdoServer)__Usual.ToObject(this.Server);
		// The record number is saved before reordering and written back below, so the server
		// returns to the same record number after OrderBy.
		iCurrentRecordNo = (int)((DataServer)oServer).RecNo;
		cCaption = (string)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "Column")), "FieldName");
		IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "Column")), "FieldSpec")), "UsualType");
		// The direction used now comes from lDescend before it is flipped further down. With
		// lDescend false, clicking a column named NAME sends "NAME ASC" to OrderBy.
		if (lDescend)
		{
			cDescend = "DESC";
		}
		else
		{
			cDescend = "ASC";
		}
		oServer.OrderBy(cCaption + " " + cDescend);
		aFields = (__Array)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "Control")), "ColumnList");
		iLen = ALen(aFields);
		for (i = 1; i <= iLen; i++)
		{
			// Only columns whose caption is an object get a value written. Among them, the clicked
			// column gets a direction value and the others get an empty string.
			if (IsObject(IVarGet(__Usual.ToObject(aFields[(int)i - 1]), "Caption")))
			{
				IIndexer oValueList = (IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(aFields[(int)i - 1]), "Caption")), "ValueList"));
				if (__Usual.__InexactNotEquals(IVarGet(__Usual.ToObject(aFields[(int)i - 1]), "FieldName"), IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "Column")), "FieldName")))
				{
					IVarPut(__Usual.ToObject(oValueList[1]), "Value", "");
				}
				else if (lDescend)
				{
					IVarPut(__Usual.ToObject(oValueList[1]), "Value", "6");
				}
				else
				{
					IVarPut(__Usual.ToObject(oValueList[1]), "Value", "5");
				}
				Send(IVarGet(__Usual.ToObject(oEvent), "Control"), "Redraw", new __Symbol("Caption"));
			}
		}
		// The status bar is updated only when the window has a Statusbar access and the bar is not
		// null. It then names the field that was sorted by.
		if (IsAccess(this, "Statusbar"))
		{
			if (__Usual.__InexactNotEquals(this.StatusBar, new __Usual((object)null)))
			{
				cFieldName = (string)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "Column")), "FieldName");
				if (!IsNil(cFieldName))
				{
					Send(this.StatusBar, "SetText", "Suchkriterium: " + cFieldName, new __Symbol("Sucheerfolgtnach"));
				}
			}
		}
		((DataServer)oServer).RecNo = iCurrentRecordNo;
		// Flipped here so the next click on a caption reverses the order. The marker loop below
		// reads the already flipped value.
		lDescend = !lDescend;
		aFields = (__Array)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "Control")), "ColumnList");
		iLen = ALen(aFields);
		// Clears the sort marker and highlighting on every other column and highlights only the
		// clicked one. The marker value is chosen from the flipped flag.
		for (i = 1; i <= iLen; i++)
		{
			bDataColumn oColumn = (bDataColumn)__Usual.ToObject(aFields[(int)i - 1]);
			if (__Usual.__InexactNotEquals(oColumn.FieldName, IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "Column")), "FieldName")))
			{
				oColumn.CaptionSortMarker = 0u;
				oColumn.CaptionHighlighted = false;
				oColumn.DataHighlighted = false;
			}
			else if (lDescend)
			{
				oColumn.CaptionSortMarker = 65536u;
				oColumn.CaptionHighlighted = true;
				oColumn.DataHighlighted = true;
			}
			else
			{
				oColumn.CaptionSortMarker = 32768u;
				oColumn.CaptionHighlighted = true;
				oColumn.DataHighlighted = true;
			}
		}
		// The captions are redrawn once, after every column has been updated.
		Send(IVarGet(__Usual.ToObject(oEvent), "Control"), "Redraw", new __Symbol("Caption"));

		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual CreateToolbar(params __Usual[] args)
	{
		SEToolbarXP oToolbar = new SEToolbarXP(new __Usual(this), __Usual._NIL, __Usual._NIL, __Usual._NIL, false);

		RIBTOOLBAR2 oRibToolbar = new RIBTOOLBAR2();

		oToolbar.ButtonStyle = 2;
		oToolbar.Flat = true;
		oToolbar.ButtonSize = new __Usual(new Dimension(24, 24));
		oToolbar.Bitmap = new __Usual(oRibToolbar);

		// Each button pairs a command ID with a menu ID and an image index in RIBTOOLBAR2. The tip
		// text is attached through the same ID pair.
		oToolbar.AppendItem(133, 24117, new __Usual(oRibToolbar), 1);
		oToolbar.AddTipText(133, 24117, "Erster Datensatz (Strg-Pos1)");

		oToolbar.AppendItem(134, 24115, new __Usual(oRibToolbar), 2);
		oToolbar.AddTipText(134, 24115, "Vorheriger Datensatz (Bild ab)");

		oToolbar.AppendItem(135, 24116, new __Usual(oRibToolbar), 3);
		oToolbar.AddTipText(135, 24116, "Nächster Datensatz (Bild auf)");

		oToolbar.AppendItem(136, 24118, new __Usual(oRibToolbar), 4);
		oToolbar.AddTipText(136, 24118, "Letzter Datensatz (Strg-Ende)");

		oToolbar.AppendItem(0);    // seperator

		oToolbar.AppendItem(137, 24210, new __Usual(oRibToolbar), 6);
		oToolbar.AddTipText(137, 24210, "Umschalten auf Eingabemaske");

		oToolbar.AppendItem(138, 24211, new __Usual(oRibToolbar), 5);
		oToolbar.AddTipText(138, 24211, "Umschalten auf Tabellenansicht");

		oToolbar.AppendItem(0);    // seperator

		oToolbar.AppendItem(139, 24122, new __Usual(oRibToolbar), 7);
		oToolbar.AddTipText(139, 24122, "Suchfilter setzen");

		oToolbar.AppendItem(147, 24123, new __Usual(oRibToolbar), 8);
		oToolbar.AddTipText(147, 24123, "Suchfilter aufheben");

		// The printer button and its separator appear only if lPrinterIconVisible is true when
		// this runs. Changing the flag later does not add the button.
		if (this.lPrinterIconVisible)
		{
			oToolbar.AppendItem(0);    // seperator

			oToolbar.AppendItem(146, 24101, new __Usual(oRibToolbar), 9);
			oToolbar.AddTipText(146, 24101, "Briefe, Listen, Etiketten drucken");
		}

		oToolbar.EnableDrag(true);

		oToolbar.SetBandBackground(__Usual._NIL, new __Usual(new TBBackground()));
		this.ToolBar = new __Usual(oToolbar);

		// This call must follow the ToolBar assignment. CreateToolbarControls does nothing while
		// ToolBar is NIL, and it uses the toolbar as the parent of its controls.
		this.CreateToolbarControls();

		if (!IsNil(this.ToolBar))
		{
			Send(this.ToolBar, "Show");
		}

		// Status bar items are addressed by symbol, with widths of 120, 190 and 100. CaptionClick
		// later writes to the Sucheerfolgtnach item.
		this.StatusBar = new __Usual(new VO.StatusBar(new __Usual(this)));
		if (!IsNil(this.StatusBar))
		{
			Send(this.StatusBar, "Show");
			Send(this.StatusBar, "AddItem", new __Usual(new StatusBarItem(new __Symbol("Recno"), 120)));
			Send(this.StatusBar, "SetText", "Satz 1 von 1", new __Symbol("Recno"));
			Send(this.StatusBar, "AddItem", new __Usual(new StatusBarItem(new __Symbol("Sucheerfolgtnach"), 190)));
			Send(this.StatusBar, "SetText", "Suchkriterium: ", new __Symbol("Sucheerfolgtnach"));
			Send(this.StatusBar, "AddItem", new __Usual(new StatusBarItem(new __Symbol("Nomatch"), 100)));
			Send(this.StatusBar, "SetText", "", new __Symbol("Nomatch"));
		}

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual CreateToolbarControls(params __Usual[] args)
	{
		uint uCtlWidth = 150;
		__Usual uWidth;

		// Without a toolbar no controls are created, and fixIndex, cmbIndex, fixSuche and sleSuche
		// stay unset.
		if (!IsNil(this.ToolBar))
		{
			uCtlWidth = 150;
			uWidth = IVarGet(__Usual.ToObject(this.Size), "width") - uCtlWidth - 15;

			// The controls sit at fixed x positions (340, 420, 520 and 575) on the toolbar. These
			// positions are not derived from the window width.
			this.fixIndex = new FixedText(this.ToolBar, 853211, new __Usual(new Point(340, 5)), new __Usual(new Dimension(80, 20)), "S&ortiert nach:");
			this.fixIndex.Show();

			this.cmbIndex = new ComboBox(this.ToolBar, 555555, new __Usual(new Point(420, 5)), new __Usual(new Dimension(80, 23)), 2);
			this.cmbIndex.Show();

			uWidth = IVarGet(__Usual.ToObject(this.Size), "width") - uCtlWidth - 150;

			// Suchtextfeld:
			this.fixSuche = new FixedText(this.ToolBar, 8534, new __Usual(new Point(520, 5)), new __Usual(new Dimension(50, 20)), "S&uche:");
			this.fixSuche.Show();

			this.sleSuche = new sleSuche(this.ToolBar, 4444442, new __Usual(new Point(575, 5)), new __Usual(new Dimension(80, 23)));
			this.sleSuche.CurrentText = "";
			this.sleSuche.Show();
			// Adds the search field to the toolbar as a separate band named SearchSle.
			Send(this.ToolBar, "AddBand", new __Symbol("SearchSle"), new __Usual(this.sleSuche), -1, 80, 20, "Customer number");
		}

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public override __Usual PostInit(params __Usual[] args)
	{
		// The list is created before any toolbar work, so it is not null after PostInit whether or
		// not the toolbar is shown.
		this.aToolbarControls = new __Array();

		if (_lShowToolbar)
		{
			CreateToolbar();
		}

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual viewAsTable(params __Usual[] args)
	{
		// Switches the window to table view through ViewTable and returns NIL.
		this.ViewTable();

		return __Usual._NIL;
	}
}
