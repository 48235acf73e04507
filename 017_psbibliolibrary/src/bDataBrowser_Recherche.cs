/*
 * Provides a split search window with a top pane of search controls and a browse pane built by
 * createDisplayPane, where _nMode decides whether the browse pane keeps its toolbar and whether
 * Escape closes the window. Printing goes through the browse pane's server: opacMarkierteDrucken
 * stores the chosen row numbers in its aSelection, opacDrucken opens the print dialog on that
 * server, and the list is emptied afterwards. On close, QueryClose saves the browser layout and
 * the combo-box choices to the registry and then reloads them into globals. The browser subclass
 * records the selected row's RECID in a global and forwards double clicks. The edit control turns
 * Escape and Return into closing the window and starting a search.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;
using static VOWin32APILibrary.Functions;
using static c.Functions;
using solreTor.bServer;
using Usual = XSharp.__Usual;

public partial class bDataBrowser_Recherche : psBBrowser
{
/// <summary>
/// Forwards the double click two levels up, to the owner of the browser's owner, which must answer
/// ShowDetails; returning true reports the event as handled.
/// </summary>
[ClipperCallingConvention(new string[] { })]
public override bool CellDoubleClick([CompilerGenerated] params Usual[] args)
{XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(Usual.ToObject(Owner), "owner"), "ShowDetails");
return true;
}
[ClipperCallingConvention(new string[] { "oEvent" })]
[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
public virtual Usual Dispatch2( [CompilerGenerated] params Usual[] args )
{
// Missing or null arguments leave oEvent as NIL, so the casts below then work on NIL.
int PCount = args == null ? 0 : args.Length;
var oEvent = PCount < 1 ? Usual._NIL : args[0];
var oEv = (VO.Event)Usual.ToObject(oEvent);
var msg = XSharp.RT.Functions.IVarGet(Usual.ToObject(oEvent), "uMsg"); 
// The high word of wParam picks the case, e.g. a wParam of 0x01FE0000 gives 510 and takes the
// branch below. EventReturnValue is reset first so that branch returns 0 unless the handler
// changes it.
this.EventReturnValue = 0;var uCode = XSharp.Core.Functions.HiWord((uint)XSharp.RT.Functions.IVarGet(Usual.ToObject(oEvent), "wParam"));
if (uCode == 510 || uCode == 526)
{
// The late-bound send is made only when the object actually has a CELLDOUBLECLICK method, which
// avoids a runtime error on a missing method.
if (XSharp.RT.Functions.IsMethod(this, "CELLDOUBLECLICK"))
{
FehlerBox("Dispatcher");
XSharp.RT.Functions.Send(new Usual(this), "CELLDOUBLECLICK");
}
// These two codes are consumed here and never reach the base dispatcher.
return this.EventReturnValue;
}
// Every other code falls through to the normal event handling.
var RETVAL5=base.Dispatch(oEvent);
return RETVAL5;
}
[ClipperCallingConvention(new string[] { })]
public override bool RowSelect([CompilerGenerated] params Usual[] args)
	{
	// With no server attached there is no record to read, so the global keeps its previous value.
	if (!XSharp.RT.Functions.IsNil(Server))
	{	brirevex.Functions.AddGlobal(new __Symbol("LASTMRECNO"), XSharp.RT.Functions.__InternalSend(Server, "FIELDGET", new __Symbol("RECID")))	;}
	// The global is written before the base selection logic runs, so anything that base call
	// triggers already sees the new value.
	return base.RowSelect();
	}
}
/// <summary>
/// The Dialog Window Class
/// </summary>
public partial class dlgRecherche : VO.SplitWindow
{
	protected panRechercheTop _oTopPane;
	protected dtaMedien_Recherche _oDisplayPane;
	/// <summary>
	/// The three server fields are exposed read-only through the Usual properties below.
	/// </summary>
	protected dbMedien _oMedienServer;
	protected dbSWort _oSWortServer;
	protected dbSynonyme _oSynonymServer;
	protected string _cMatchFile;
	/// <summary>
	/// Mode 1 builds the browse pane with false and a hidden toolbar, and it stops Escape from
	/// closing the window in Dispatch.
	/// </summary>
	protected int _nMode;
	/// <summary>
	/// Holds the height that Resize reapplies to pane 1, so the top pane keeps its height while the
	/// width follows the window.
	/// </summary>
	protected int nPaneHeight;
	/// <summary>
	/// Set to true in QueryClose.
	/// </summary>
	public bool lViaRotesKreuz;
	public __Array aStopWoerter;

	/// <summary>
	/// Each property below only wraps a field in a Usual for late-bound callers. None of them has a
	/// setter, so the fields change only inside the class.
	/// </summary>
	public virtual Usual cMatchFile
	{
		get { return _cMatchFile; }
	}
	public virtual Usual nMode
	{
		get { return _nMode; }
	}
	public virtual Usual oDisplayPane
	{
		get { return new Usual((object)_oDisplayPane); }
	}
	public virtual Usual oMedienServer
	{
		get { return new Usual((object)_oMedienServer); }
	}
	public virtual Usual oSWortServer
	{
		get { return new Usual((object)_oSWortServer); }
	}
	public virtual Usual oSynonymServer
	{
		get { return new Usual((object)_oSynonymServer); }
	}
	public virtual Usual oTopPane
	{
		get { return new Usual((object)_oTopPane); }
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public override Usual Activate([CompilerGenerated] params Usual[] args)
	{
		int PCount = args == null ? 0 : args.Length;
		var oEvent = PCount < 1 ? Usual._NIL : args[0];
		// The base activation runs first, and only then is the window registered with an owner
		// that supports SETCHILD.
		base.Activate(oEvent);

		// Checking for the method first lets this window work under owners that don't track a
		// child.
		if (XSharp.RT.Functions.IsMethod(Usual.ToObject(Owner), "SETCHILD"))
		{
			XSharp.RT.Functions.Send(Owner, "SETCHILD", new Usual(this));
		}

		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public virtual Usual createDisplayPane([CompilerGenerated] params Usual[] args)
	{
		// The second constructor argument and the toolbar state both depend on the mode: mode 1
		// passes false and hides the toolbar, and every other mode passes true and leaves it.
		if (_nMode == 1)
		{
			_oDisplayPane = new dtaMedien_Recherche(new Usual(this), false);
			XSharp.RT.Functions.__InternalSend(((VO.Window)_oDisplayPane).ToolBar, "Hide");
		}
		else
		{
			_oDisplayPane = new dtaMedien_Recherche(new Usual(this), true);
		}
		((VO.DataWindow)_oDisplayPane).ViewAs(new __Symbol("BROWSEVIEW"));

		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public override Usual DeActivate([CompilerGenerated] params Usual[] args)
	{
		var oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : Usual._NIL;
		// Mirrors Activate, but SETCHILD is sent with no argument here rather than with this
		// window.
		base.DeActivate(oEvent);

		if (XSharp.RT.Functions.IsMethod(Usual.ToObject(Owner), "SETCHILD"))
		{
			XSharp.RT.Functions.Send(Owner, "SETCHILD");
		}

		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public virtual Usual getStopWoerterArray([CompilerGenerated] params Usual[] args)
	{
		psAdoRecordSet oRS;
		__Array aWoerter = new __Array(new Usual[0]);

		// Reads the whole WORTSTOP table. Each STOPWORT value is trimmed on both sides and
		// appended in recordset order, so an empty table yields an empty array.
		oRS = (psAdoRecordSet)Usual.ToObject(getRecordset("SELECT * FROM WORTSTOP"));

		while (!oRS.EOF)
		{
			XSharp.RT.Functions.AAdd(aWoerter, XSharp.Core.Functions.AllTrim((string)oRS.FieldGet(new __Symbol("STOPWORT"))));
			oRS.MoveNext();
		}
		// The recordset is closed only after the loop has reached EOF. An exception inside the
		// loop skips this close.
		XSharp.RT.Functions.Send(new Usual(oRS), "Close");

		return aWoerter;
	}

	[ClipperCallingConvention(new string[] { })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public virtual Usual opacDrucken([CompilerGenerated] params Usual[] args)
	{
		dlgDrucken oWin;

		// The print dialog gets this window as owner and the server behind the browse pane, so it
		// prints whatever that server currently holds, including any aSelection set by
		// opacMarkierteDrucken.
		oWin = new dlgDrucken(new Usual(this), XSharp.RT.Functions.IVarGet(Usual.ToObject(((VO.DataWindow)_oDisplayPane).Browser), "Server"), "netOPAC\\", true);
		((VO.Window)oWin).Show(VOGUIClasses.Functions.SHOW_MAXIMIZED);

		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public virtual unsafe Usual opacMarkierteDrucken([CompilerGenerated] params Usual[] args)
	{
		// Sets the wait cursor before the selection is collected and printing starts.
		SetCursor(LoadCursor(null, (IntPtr)IDC_WAIT));

		try
		{
			__Array aTMP = new __Array(new Usual[0]);
			int n;

			// Walks the browser's multi-row selection. A return of 0 ends the loop, so with rows 3
			// and 7 selected aTMP becomes {3, 7}, and with no selection it stays empty.
			n = (int)XSharp.RT.Functions.__InternalSend(((VO.DataWindow)_oDisplayPane).Browser, "SelectionFirstRow");
			while (n != 0)
			{
				XSharp.RT.Functions.AAdd(aTMP, n);
				n = (int)XSharp.RT.Functions.__InternalSend(((VO.DataWindow)_oDisplayPane).Browser, "selectionNextRow");
			}

			// The row numbers are handed to the server rather than passed as an argument, because
			// opacDrucken only passes the server to the print dialog.
			XSharp.RT.Functions.IVarPut(Usual.ToObject(XSharp.RT.Functions.IVarGet(Usual.ToObject(((VO.DataWindow)_oDisplayPane).Browser), "server")), "aSelection", aTMP);
		}
		catch (Exception)
		{
			// wenn _oDisplayPane:Browser:selectionFirstRow denn undiagnostizierten Fehler liefert
			XSharp.RT.Functions.IVarPut(Usual.ToObject(XSharp.RT.Functions.IVarGet(Usual.ToObject(((VO.DataWindow)_oDisplayPane).Browser), "server")), "aSelection", new __Array(new Usual[] { XSharp.RT.Functions.IVarGet(Usual.ToObject(XSharp.RT.Functions.IVarGet(Usual.ToObject(((VO.DataWindow)_oDisplayPane).Browser), "Server")), "RecNo") }));
		}
		// Printing runs with aSelection in place, from either the loop or the single-record
		// fallback.
		this.opacDrucken();
		// Afterwards the selection is emptied so later uses of the same server don't keep printing
		// only these rows.
		XSharp.RT.Functions.IVarPut(Usual.ToObject(XSharp.RT.Functions.IVarGet(Usual.ToObject(((VO.DataWindow)_oDisplayPane).Browser), "server")), "aSelection", new __Array(new Usual[0]));
		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public virtual Usual pshZuruecksetzen([CompilerGenerated] params Usual[] args)
	{
		// The result browser is hidden first, whichever tab is active.
		XSharp.RT.Functions.__InternalSend(((VO.DataWindow)_oDisplayPane).Browser, "Hide");

		// Only the input fields of the active tab are cleared. If the selected tab matches none of
		// the three symbols, nothing is cleared before resetSuche.
		if ((__Symbol)_oTopPane.oDCtabSuche.SelectedTab == new __Symbol("PANRECHERCHETOP_TAB1"))
		{
			_oTopPane.oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.CurrentText = "";
		}
		else if ((__Symbol)_oTopPane.oDCtabSuche.SelectedTab == new __Symbol("PANRECHERCHETOP_TAB2"))
		{
			_oTopPane.oTPPANRECHERCHETOP_TAB2.oDCsleSchlagwort.CurrentText = "";
		}
		else if ((__Symbol)_oTopPane.oDCtabSuche.SelectedTab == new __Symbol("PANRECHERCHETOP_TAB3"))
		{
			// The third tab has three search-term combo boxes, and each one's text is blanked.
			// Their field, operator and boolean selections are left as they are.
			_oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1_Suche.CurrentText = "";
			_oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2_Suche.CurrentText = "";
			_oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3_Suche.CurrentText = "";
		}

		// resetSuche runs on every path, after the fields are cleared.
		_oTopPane.resetSuche();

		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public override unsafe Usual QueryClose([CompilerGenerated] params Usual[] args)
	{
		Usual uRetVal;

		// The value stays true on every path, so this method never refuses the close itself.
		uRetVal = true;

		lViaRotesKreuz = true;

		// The browser layout is saved before anything else on close.
		_oDisplayPane.SaveBrowserToRegistry();

		// A registry value of 0 for this key means the pane size is saved, and any other value
		// skips it. The stored value is the height of pane 1, the same pane that Resize sizes.
		if (psQueryRTRegInt("RECHERCHE_FENSTER_GROESSE_NICHT_SPEICHERN", (Usual)HKEY_LOCAL_MACHINE) == 0)
		{
			psSetRTRegInt("RECHERCHE_FENSTER_GROESSE", XSharp.RT.Functions.IVarGet(Usual.ToObject(this.GetPaneSize(1)), "height"), (Usual)HKEY_LOCAL_MACHINE);
		}
		// The active tab comes from a global here, not from the tab control.
		psSetRTRegString("Recherche_TabImVordergrund", brirevex.Functions.GetGlobal(new __Symbol("RECHERCHE_TABIMVORDERGRUND")), (Usual)HKEY_LOCAL_MACHINE);
		// Stores the selected item numbers of the eight combo boxes on the third tab, all under
		// HKEY_LOCAL_MACHINE.
		psSetRTRegInt("Recherche_VoreinstellungFeld1", _oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1.CurrentItemNo, (Usual)HKEY_LOCAL_MACHINE);
		psSetRTRegInt("Recherche_VoreinstellungFeld2", _oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2.CurrentItemNo, (Usual)HKEY_LOCAL_MACHINE);
		psSetRTRegInt("Recherche_VoreinstellungFeld3", _oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3.CurrentItemNo, (Usual)HKEY_LOCAL_MACHINE);
		psSetRTRegInt("Recherche_VoreinstellungOp1", _oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbOp1.CurrentItemNo, (Usual)HKEY_LOCAL_MACHINE);
		psSetRTRegInt("Recherche_VoreinstellungOp2", _oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbOp2.CurrentItemNo, (Usual)HKEY_LOCAL_MACHINE);
		psSetRTRegInt("Recherche_VoreinstellungOp3", _oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbOp3.CurrentItemNo, (Usual)HKEY_LOCAL_MACHINE);
		psSetRTRegInt("Recherche_VoreinstellungBool1", _oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbBool1.CurrentItemNo, (Usual)HKEY_LOCAL_MACHINE);
		psSetRTRegInt("Recherche_VoreinstellungBool2", _oTopPane.oTPPANRECHERCHETOP_TAB3.oDCcmbBool2.CurrentItemNo, (Usual)HKEY_LOCAL_MACHINE);

		//Globale zurueckschreiben
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_TABIMVORDERGRUND"), psQueryRTRegString("Recherche_TabImVordergrund", (Usual)HKEY_LOCAL_MACHINE));
		// Each value is read back right after it was written above, so the globals take the
		// choices just saved, in the form the registry returns them.
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_COMBOFELD1"), psQueryRTRegInt("Recherche_VoreinstellungFeld1", (Usual)HKEY_LOCAL_MACHINE));
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_COMBOFELD2"), psQueryRTRegInt("Recherche_VoreinstellungFeld2", (Usual)HKEY_LOCAL_MACHINE));
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_COMBOFELD3"), psQueryRTRegInt("Recherche_VoreinstellungFeld3", (Usual)HKEY_LOCAL_MACHINE));
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_COMBOOP1"), psQueryRTRegInt("Recherche_VoreinstellungOp1", (Usual)HKEY_LOCAL_MACHINE));
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_COMBOOP2"), psQueryRTRegInt("Recherche_VoreinstellungOp2", (Usual)HKEY_LOCAL_MACHINE));
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_COMBOOP3"), psQueryRTRegInt("Recherche_VoreinstellungOp3", (Usual)HKEY_LOCAL_MACHINE));
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_COMBOBOOL1"), psQueryRTRegInt("Recherche_VoreinstellungBool1", (Usual)HKEY_LOCAL_MACHINE));
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_COMBOBOOL2"), psQueryRTRegInt("Recherche_VoreinstellungBool2", (Usual)HKEY_LOCAL_MACHINE));

		return uRetVal;
	}

	[ClipperCallingConvention(new string[] { "oRE" })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public override Usual Resize([CompilerGenerated] params Usual[] args)
	{
		int PCount = args == null ? 0 : args.Length;
		var oRE = PCount < 1 ? Usual._NIL : args[0];
		Usual oErrHand;

		// The current error block is swapped for ErrorHandlerBlock and kept in oErrHand so it can
		// be restored at the end.
		oErrHand = XSharp.RT.Functions.ErrorBlock(new ErrorHandlerBlock());

		base.Resize(oRE);
		// Lets pending window messages be processed after the base resize and before the panes are
		// resized.
		VOGUIClasses.Functions.ApplicationExec(1);

		try
		{
			// A NIL size is skipped. Pane 1 gets the full window width and the fixed nPaneHeight,
			// e.g. a 900-wide window with nPaneHeight 180 gives pane 1 a size of 900 by 180.
			if (!XSharp.RT.Functions.IsNil(this.Size))
			{
				this.SetPaneSize(new Usual(new VO.Dimension(XSharp.RT.Functions.IVarGet(Usual.ToObject(this.Size), "width"), nPaneHeight)), 1);
			}
		}
		catch (Exception)
		{
		}

		// Restores the caller's error block on both paths, because the catch above swallows any
		// exception.
		XSharp.RT.Functions.ErrorBlock((Codeblock)oErrHand);
		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "uEvent" })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public override Usual Dispatch([CompilerGenerated] params Usual[] args)
	{
		int PCount = args == null ? 0 : args.Length;
		var uEvent = PCount < 1 ? Usual._NIL : args[0];
		VO.Event oEvent = (VO.Event)Usual.ToObject(uEvent);
		// Escape on key-down ends the window unless _nMode is 1. The event still goes to the base
		// dispatcher afterwards.
		if (oEvent.Message == WM_KEYDOWN && oEvent.wParam == VK_ESCAPE && _nMode != 1)
		{
			((VO.AppWindow)this).EndWindow();
		}
		return base.Dispatch(new Usual(oEvent));
	}

	private sealed class ErrorHandlerBlock : Codeblock
	{
		/// <summary>
		/// Passes 1 to the Codeblock base, matching the single error argument that Eval reads.
		/// </summary>
		public ErrorHandlerBlock() : base(1)
		{
		}

		public override Usual Eval(params Usual[] args)
		{
			// A missing argument is passed on as NIL rather than failing.
			var oError = args == null || args.Length < 1 ? Usual._NIL : args[0];
			return brirevex.Functions.MyErrorHandler(oError);
		}
	}
}

public class sleRecherche : sleSelnovio
{
	[ClipperCallingConvention(new string[] { "uEvent" })]
	[SuppressMessage("Xs2Vo","XSOIF0001",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0001:XsUntypedAccessNeedsChecking",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002",Justification="Unknown")]
	[SuppressMessage("Xs2Vo","XSOIF0002:XsUntypedMethodCallNeedsChecking",Justification="Unknown")]
	public override Usual Dispatch([CompilerGenerated] params Usual[] args)
	{
		int PCount = args == null ? 0 : args.Length;
		var uEvent = PCount < 1 ? Usual._NIL : args[0];
		VO.Event oEvent = (VO.Event)Usual.ToObject(uEvent);
		// Escape is caught during the dialog-code query, and only while lEscapeAkzeptieren is
		// true. EndWindow goes three owner levels up, from the control through its pane to the
		// window.
		if (oEvent.Message == WM_GETDLGCODE && oEvent.wParam == VK_ESCAPE && lEscapeAkzeptieren)
		{
			XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(Usual.ToObject(XSharp.RT.Functions.IVarGet(Usual.ToObject(Owner), "Owner")), "owner"), "EndWindow");
			return Usual._NIL;
		}
		else if (oEvent.Message == WM_GETDLGCODE && oEvent.wParam == VK_RETURN)
		{
			// Return starts the search on the owner's owner. Both handled cases return NIL without
			// reaching the base dispatcher.
			XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(Usual.ToObject(Owner), "Owner"), "pshSuchen");
			return Usual._NIL;
		}

		// Every other message, including Escape when lEscapeAkzeptieren is false, gets the normal
		// edit-control handling.
		return base.Dispatch(new Usual(oEvent));
	}

	public bool lEnterAkzeptieren = true;
	public bool lEscapeAkzeptieren = true;

	/// <summary>
	/// All construction arguments go unchanged to sleSelnovio.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner", "nID", "oPoint", "oDimension", "kStyle" })]
	public sleRecherche([CompilerGenerated] params Usual[] args) : base(args)
	{
	}
}
