/*
 * Sets up the loan desk dialog and holds the methods its panes, list and menu call. The
 * constructor reads receipt options and template names from the registry and opens the media,
 * user, loan, history, statistics and fee servers. It then builds the panes, puts them into pane
 * slots 1 to 4 (5 and 6 for RFID) and calls PostInit. PostInit refreshes the loan periods stored
 * in mcode, resets the display and starts in user input mode. The other methods share the current
 * borrower and medium numbers, the lending and input mode, and the public cBNummer and cMNummer.
 * They query or update the database through dbAusleih.Abfrage and Ausfuehren, or write to the
 * detail pane. Ausleihtage derives reminder dates from a due date, and the icon classes load named
 * icon resources.
 */
using System;
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static c.Functions;
using Usual = XSharp.__Usual;

// Init of the loan desk: its fields, servers, panes (detail pane on top, list, buttons on the right, RFID stack below
// when licensed for it) and the methods its pieces call that no piece holds.
public partial class dlgNLeihverkehr
{
	// Leihmodus: 1 Ausleihe, 2 Rückgabe, 3 Vormerkung, 4 Verlängerung; Eingabemodus: 1 Benutzer, 2 Medium
	protected int _nLeihModus;
	protected int _nEingabeModus;

	protected panLeihverkehrTop _oDetailPane;
	protected panLeihverkehrRight _oControlPane;
	protected livLeihverkehr _oListPane;
	protected topImage _oImagePane;
	/// <summary>
	/// These stay null unless the RFID branch of the constructor runs, so AddItemToRFIDListView may
	/// only be called after that branch created the list.
	/// </summary>
	public livRFID oRFIDListPane;
	public panRFIDInfo oRFIDInfoPane;

	/// <summary>
	/// Created once in the constructor and handed to other objects through the Get...Server
	/// methods, so callers share the same record positions.
	/// </summary>
	protected ps_biblio_library.dbMedien _oMedienServer;
	protected dbBenutzer _oBenutzerServer;
	protected dbAusleih _oAusleihServer;
	protected dbHistory oHistoryServer;
	protected dbStatistik oStatistikServer;
	protected dbGebuehren oGebuehrenServer;
	protected Ausleihtage oAusleihtage;

	protected psAdoRecordSet oAusleihRecordSet;
	protected psAdoRecordSet oBenutzerStackRecordSet;
	protected psAdoRecordSet oMedienStackRecordSet;

	/// <summary>
	/// An empty value means no card has been scanned: benutzerSofortSperren and
	/// benutzerSofortEntsperren refuse to act, and CountCode falls back to it only when cBNummer is
	/// empty.
	/// </summary>
	protected string _cAktuellerAusleiherNummer = "";
	protected string _cAktuelleMedienNummer = "";
	public string cAktuellerAusleiherName = "";
	/// <summary>
	/// berechneVerzugsgebuehren reads the medium from this field, not from an argument, so it must
	/// be set before that call; ClearMData empties it.
	/// </summary>
	public string cMNummer = "";
	/// <summary>
	/// When not empty, CountCode counts this borrower's loans in preference to
	/// _cAktuellerAusleiherNummer.
	/// </summary>
	public string cBNummer = "";
	public string cKlasse = "";
	public string cLetzterRueckgeber = "";
	public string cLiegenderAusweis = "";
	/// <summary>
	/// Reset in PostInit and again in ClearBData, so its entries last only while one borrower is
	/// shown.
	/// </summary>
	protected __Array aZurueckgegebeneMedien = new __Array();
	protected __Array aPreviousStack = new __Array();
	public bool lVerbuchbar;
	public bool lAusweisLiegt;
	public bool lEbenVerbucht;
	/// <summary>
	/// Filled from registry switches in the constructor; lBelegAusleihe also presets the receipt
	/// checkbox in PostInit.
	/// </summary>
	protected bool lBelegAusleihe, lBelegRueckgabe, lBelegVerlaengerung, lBelegVormerkung;
	protected VO.ListViewItem oListViewItem_Quittung;
	protected int nQuittungAnzahlTitel;

	[ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgNLeihverkehr(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), true, true)
	{
		// The dialog opens in lending mode and expects a user card first.
		_nLeihModus = 1;
		_nEingabeModus = 1;
		this.Caption = "Ausleihe";
		this.HyperLabel = new VO.HyperLabel(new __Symbol("dlgNLeihverkehr"), "Ausleihe", "", "");

		// Each flag is true only when the registry value, trimmed and upper-cased, equals "JA":
		// "ja " gives true, a missing value or "nein" gives false.
		lBelegAusleihe = BelegOption("BELEG_AUSLEIHE");
		lBelegRueckgabe = BelegOption("BELEG_RUECKGABE");
		lBelegVerlaengerung = BelegOption("BELEG_VERLAENGERUNG");
		lBelegVormerkung = BelegOption("BELEG_VORMERKUNG");
		QuittungsVorlagen();

		_oMedienServer = new ps_biblio_library.dbMedien();
		_oBenutzerServer = new dbBenutzer();
		_oAusleihServer = new dbAusleih();
		// The loan server is ordered by borrower number for lookups of one borrower's loans.
		_oAusleihServer.SetOrder("BNUM");
		oHistoryServer = new dbHistory();
		oStatistikServer = new dbStatistik();
		oGebuehrenServer = new dbGebuehren();
		oAusleihtage = new Ausleihtage();

		// All four panes must exist before PostInit, because PostInit, ClearBData and ClearMData
		// write to the detail, control and list panes without creating them.
		_oDetailPane = new panLeihverkehrTop(this);
		_oImagePane = new topImage(this, 102);
		_oControlPane = new panLeihverkehrRight(this);
		_oListPane = ListViewInit();

		this.SetPaneClient(new Usual((object)_oDetailPane), 1);
		this.SetPaneClient(new Usual((object)_oImagePane), 2);
		this.SetPaneClient(new Usual((object)_oListPane), 3);
		this.SetPaneClient(new Usual((object)_oControlPane), 4);

		// The RFID stack and info panes are added only when the global m._userfid is true, the
		// licence global equals "7", and the owner passed as the first argument is not a
		// dlgWerhat.
		if ((bool)brirevex.Functions.GetGlobal(m._userfid) && brirevex.Functions.GetGlobal(m._lizenzart) == (Usual)"7" && !IsInstanceOf(__Usual.ToObject(Dialoghilfe.Argument(args, 0)), "dlgWerhat"))
		{
			oRFIDInfoPane = new panRFIDInfo(this);
			ListViewInitRFID();
			this.SetPaneClient(new Usual((object)oRFIDListPane), 5);
			this.SetPaneClient(new Usual((object)oRFIDInfoPane), 6);
		}

		this.Size = new VO.Dimension(900, 600);
		// PostInit gets the same owner argument the base constructor received.
		this.PostInit(Dialoghilfe.Argument(args, 0));
	}

	// Quittungsvorlagen (DIR_DRUCKVORLAGEN\Quittungen\...): Einstellung QUITTUNGSVORLAGE_<Art>, sonst Quittung_<Art>.lst
	private static unsafe void QuittungsVorlagen()
	{
		// The global key has no underscore (QUITTUNGSVORLAGEAUSLEIHE), while the registry key has
		// one (QUITTUNGSVORLAGE_AUSLEIHE).
		foreach (string cArt in new[] { "AUSLEIHE", "RUECKGABE", "VERLAENGERUNG", "VORMERKUNG" })
		{
			// A global that already holds a string is kept, so a later dialog does not read the
			// registry again for that type.
			if (!IsString(brirevex.Functions.GetGlobal(new __Symbol("QUITTUNGSVORLAGE" + cArt))))
			{
				string cVorlage = AllTrim(AsString(psQueryRTRegString("QUITTUNGSVORLAGE_" + cArt, (Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE)));
				// Example: an empty registry value for RUECKGABE stores "Quittung_Rueckgabe.lst",
				// with Proper giving the capitalised type name.
				brirevex.Functions.AddGlobal(new __Symbol("QUITTUNGSVORLAGE" + cArt), cVorlage != "" ? cVorlage : "Quittung_" + Proper(cArt) + ".lst");
			}
		}
	}

	private static unsafe bool BelegOption(string cName)
	{
		return Upper(AllTrim(AsString(psQueryRTRegString(cName, (Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE)))) == "JA";
	}

	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public override Usual PostInit(params Usual[] args)
	{
		// The period refresh runs before the media codes are loaded, and both run before any
		// display reset.
		aktualisiereFristen();
		ladeMCODEs();
		aZurueckgegebeneMedien = new __Array();
		aPreviousStack = new __Array();
		_oDetailPane.oDCchkBeleg.Checked = lBelegAusleihe;
		_oDetailPane.oDCchkBeleg.CurrentText = "Quittung";
		ClearBData();
		ClearMData();
		// Every control is enabled first and then the lending button is disabled again, so that
		// button starts greyed out.
		_oControlPane.EnableAll();
		_oControlPane.oCCpshAusleihe.Disable();
		SetEingabeModus(1);
		return Usual._NIL;
	}

	// Rückgabe- und Verlängerungsdatum der Medientypen (MCODE.RDATUM/VERLDATUM) für heute: heute + FRIST bzw. VERLFRIST,
	// wenn das gespeicherte Datum fehlt oder vergangen ist
	public static void aktualisiereFristen()
	{
		// Rows are read first and changes are collected in a list, so the updates run only after
		// the record set is closed.
		Xs2Ado.AdoRecordSet oRS = dbAusleih.Abfrage("SELECT MCODE, FRIST, VERLFRIST, RDATUM, VERLDATUM FROM mcode WHERE ART='MC'");
		var aAenderungen = new System.Collections.Generic.List<object[]>();
		while (!oRS.EOF)
		{
			// A FRIST or VERLFRIST that is not numeric counts as 0, and the matching date is then
			// never rewritten.
			int nFrist = IsNumeric(oRS.FieldGet("FRIST")) ? (int)oRS.FieldGet("FRIST") : 0;
			int nVerl = IsNumeric(oRS.FieldGet("VERLFRIST")) ? (int)oRS.FieldGet("VERLFRIST") : 0;
			__Date dR = dbAusleih.AlsDatum(oRS.FieldGet("RDATUM")), dV = dbAusleih.AlsDatum(oRS.FieldGet("VERLDATUM"));
			// A row is updated only if at least one of its dates needs a new value; a stored date
			// equal to today counts as current.
			if ((nFrist > 0 && (dR.IsEmpty || dR < Today())) || (nVerl > 0 && (dV.IsEmpty || dV < Today())))
			{
				// Each date is replaced on its own terms. Example: FRIST 28 with RDATUM yesterday
				// gives RDATUM = today + 28, while VERLFRIST 0 keeps VERLDATUM as read.
				aAenderungen.Add(new object[] { nFrist > 0 && (dR.IsEmpty || dR < Today()) ? Today() + nFrist : dR,
					nVerl > 0 && (dV.IsEmpty || dV < Today()) ? Today() + nVerl : dV, (int)oRS.FieldGet("MCODE") });
			}
			oRS.MoveNext();
		}
		oRS.Close();
		foreach (object[] a in aAenderungen)
		{
			dbAusleih.Ausfuehren("UPDATE mcode SET RDATUM=?, VERLDATUM=? WHERE ART='MC' AND MCODE=?", a);
		}
	}

	// die Liste der Medien des Ausleihers (Spalten wie AddMediumToListView sie füllt, Reihenfolge/Breiten aus der Registry)
	protected virtual livLeihverkehr ListViewInit()
	{
		var oList = new livLeihverkehr(this, 101, new VO.Point(0, 0), new VO.Dimension(700, 400), 1082163721);
		string[,] aSpalten = {
			{ "LVCMEDIENTYP", "Medientyp", "10" }, { "LVCMNUMMER", "M-Nr.", "9" }, { "LVCTITEL", "Titel", "30" },
			{ "LVCUTITEL", "Untertitel", "20" }, { "LVCBAND", "Band", "8" }, { "LVCAUTOR", "Autor", "18" },
			{ "LVCSIGNATUR", "Signatur", "10" }, { "LVCSTANDORT", "Standort", "10" }, { "LVCFRIST", "Frist", "10" },
			{ "LVCAUSLEIHDATUM", "Ausgeliehen am", "12" } };
		// Each row of aSpalten is column key, header text and width as a string, which Val turns
		// into a number.
		for (int i = 0; i < aSpalten.GetLength(0); i++)
		{
			oList.AddColumn(new Usual((object)new VO.ListViewColumn(Val(aSpalten[i, 2]), new Usual((object)new VO.HyperLabel(new __Symbol(aSpalten[i, 0]), aSpalten[i, 1])))));
		}
		oList.GridLines = true;
		oList.FullRowSelect = true;
		oList.ContextMenu = new Usual((object)new menLeihverkehr(this));
		// The order of the Add calls fixes the state numbers that items use. Counting from 1,
		// AddItemToRFIDListView's states 1, 3, 5 and 7 show the green, red, V and Benutzer icons.
		var il = new VO.ImageList(7, new Usual((object)new VO.Dimension(16, 16)), Usual._NIL, 33);
		il.Add(new Usual((object)new ICOGREENBALL()));
		il.Add(new Usual((object)new ICOYELLOWBALL()));
		il.Add(new Usual((object)new ICOREDBALL()));
		il.Add(new Usual((object)new ICOBLUEBALL()));
		il.Add(new Usual((object)new ICOVBALL()));
		il.Add(new Usual((object)new ICOHAND()));
		il.Add(new Usual((object)new ICOBENUTZER()));
		oList.StateImageList = new Usual((object)il);
		return oList;
	}

	// ---------------------------------------------------------------- Zugriffe

	public virtual Usual nEingabeModus => _nEingabeModus;
	public virtual Usual nLeihModus => _nLeihModus;
	public virtual Usual oDetailPane => new Usual((object)_oDetailPane);
	public virtual Usual oControlPane => new Usual((object)_oControlPane);
	public virtual Usual oListPane => new Usual((object)_oListPane);

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual GetAktuelleMedienNummer(params Usual[] args) => _cAktuelleMedienNummer;
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual GetAktuellerAusleiherNummer(params Usual[] args) => _cAktuellerAusleiherNummer;
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual GetAusleihServer(params Usual[] args) => new Usual((object)_oAusleihServer);
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual GetBenutzerServer(params Usual[] args) => new Usual((object)_oBenutzerServer);
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual GetMedienServer(params Usual[] args) => new Usual((object)_oMedienServer);

	// OK im Ausleihmodus (pshBOk): im Eingabemodus 1 ist die Eingabe ein Ausweis, sonst ein Medium für den aktuellen Ausleiher
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual AusleiheOK(params Usual[] args)
	{
		// In input mode 1 the scanned text is treated as a card, in any other mode as a medium;
		// either way the entry field is then emptied and refocused for the next scan.
		if (_nEingabeModus == 1)
		{
			VerbucheAusweis();
		}
		else
		{
			AusleiheMedium();
		}
		_oControlPane.oDCsleBNummer.CurrentText = "";
		_oControlPane.oDCsleBNummer.SetFocus();
		return Usual._NIL;
	}

	// Kontextmenü "Auf Dauerausleihe setzen": schaltet das markierte Medium zwischen Ausleihe und Dauerausleihe um
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual AufDauerausleiheSetzen(params Usual[] args)
	{
		Usual uItem = _oListPane.GetSelectedItem();
		// When nothing is selected, GetSelectedItem gives no ListViewItem and nothing happens.
		if (IsObject(uItem) && __Usual.ToObject(uItem) is VO.ListViewItem oLVI)
		{
			// The item itself is passed along with its M-Nr. text, so the toggle can update that
			// row.
			ToggleDauerAusleiheMedium(oLVI.GetText(new __Symbol("LVCMNUMMER")), uItem);
		}
		return Usual._NIL;
	}

	// ---------------------------------------------------------------- Regeln

	// Zahl der Medien des Medientyps nMCode, die der aktuelle Ausleiher zur Zeit ausgeliehen hat (ASTATUS 1 oder 3)
	[ClipperCallingConvention(new string[] { "nMCode" })]
	public virtual Usual CountCode(params Usual[] args)
	{
		int nMCode = (int)Dialoghilfe.Argument(args, 0);
		// Example: with cBNummer empty and _cAktuellerAusleiherNummer " 123", the query counts
		// loans of "123".
		string cBNum = AllTrim(string.IsNullOrEmpty(cBNummer) ? _cAktuellerAusleiherNummer : cBNummer);
		Xs2Ado.AdoRecordSet oRS = dbAusleih.Abfrage("SELECT COUNT(*) AS ANZAHL FROM ausleih a JOIN medien m ON a.MNUM=m.MNUMMER WHERE a.BNUM=? AND m.MCODE=? AND (a.ASTATUS=1 OR a.ASTATUS=3)", cBNum, nMCode);
		// COUNT returns one row, and an EOF result still yields 0, so the return value is always
		// an int count.
		int nAnzahl = oRS.EOF ? 0 : (int)oRS.FieldGet("ANZAHL");
		oRS.Close();
		return nAnzahl;
	}

	// Kontostand des Benutzers laut Datenbank (0, wenn es ihn nicht gibt)
	[ClipperCallingConvention(new string[] { "cBNummer" })]
	public virtual Usual getKontostand(params Usual[] args)
	{
		Xs2Ado.AdoRecordSet oRS = dbAusleih.Abfrage("SELECT KONTO FROM benutzer WHERE BNUMMER=?", AllTrim(AsString(Dialoghilfe.Argument(args, 0))));
		// A missing user or a NULL KONTO gives 0; the result is a float with two decimals, for
		// example 0.00.
		double nKonto = oRS.EOF || IsNil(oRS.FieldGet("KONTO")) ? 0.0 : (double)oRS.FieldGet("KONTO");
		oRS.Close();
		return new __Float(nKonto, 10, 2);
	}

	// gesperrt: Sperrung 1 = gesperrt bis SPRDATUM, 9 = gesperrt ab SPRDATUM (bis dahin kürzt SPRDATUM die Leihfrist)
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual BenutzerGesperrt(params Usual[] args)
	{
		// Reads the current record of _oBenutzerServer, so that server must already be positioned
		// on the borrower being checked.
		int nSperrung = IsNumeric(_oBenutzerServer.FIELDGET(new __Symbol("SPERRUNG"))) ? (int)_oBenutzerServer.FIELDGET(new __Symbol("SPERRUNG")) : 0;
		Usual uDatum = _oBenutzerServer.FIELDGET(new __Symbol("SPRDATUM"));
		__Date dSperre = IsDate(uDatum) ? (__Date)uDatum : __Date.NullDate();
		bool lGesperrt = false;
		string cText = "";
		// Examples: SPERRUNG 1 without SPRDATUM blocks with no end date, and with SPRDATUM equal
		// to today still blocks. With SPRDATUM yesterday it does not block.
		if (nSperrung == 1 && (dSperre == __Date.NullDate() || Today() <= dSperre))
		{
			lGesperrt = true;
			cText = "Benutzer ist gesperrt" + (dSperre == __Date.NullDate() ? "!" : " bis " + DToC(dSperre) + "!");
		}
		else if (nSperrung == 9 && dSperre != __Date.NullDate() && Today() >= dSperre)
		{
			lGesperrt = true;
			cText = "Benutzer ist gesperrt seit " + DToC(dSperre) + "!";
		}
		if (lGesperrt)
		{
			zeigeRoteMessage(cText, 5);
		}
		return lGesperrt;
	}

	// Verzugsgebühr des Mediums cMNummer beim Ausleiher cBNummer: je angefangene Woche nMahngebWoche, sonst je Tag
	// nMahngebTag des Medientyps; belastet Konto und GEBUEHREN (Vorgang 7), wenn der Benutzer Mahngebühren zahlt.
	[ClipperCallingConvention(new string[] { "lSilent" })]
	public virtual Usual berechneVerzugsgebuehren(params Usual[] args)
	{
		// The only argument is lSilent; the medium comes from the cMNummer field and the borrower
		// from the loan row.
		string cMNum = AllTrim(cMNummer), cBNum;
		// Only loans with ASTATUS 1 or 3 count, the same test CountCode uses, and only the first
		// matching row is read.
		Xs2Ado.AdoRecordSet oRS = dbAusleih.Abfrage("SELECT a.BNUM, a.RDATUM, a.ISTDAUER, m.MCODE, b.NOMAHNGEB, b.KONTO FROM ausleih a JOIN medien m ON a.MNUM=m.MNUMMER JOIN benutzer b ON a.BNUM=b.BNUMMER WHERE a.MNUM=? AND (a.ASTATUS=1 OR a.ASTATUS=3)", cMNum);
		if (oRS.EOF)
		{
			oRS.Close();
			return 0;
		}
		cBNum = AllTrim(AsString(oRS.FieldGet("BNUM")));
		Usual uRDatum = oRS.FieldGet("RDATUM");
		// ISTDAUER and NOMAHNGEB may arrive as logic or number: a nonzero number counts as true,
		// and any other type counts as false.
		bool lDauer = IsLogic(oRS.FieldGet("ISTDAUER")) ? (bool)oRS.FieldGet("ISTDAUER") : IsNumeric(oRS.FieldGet("ISTDAUER")) && (int)oRS.FieldGet("ISTDAUER") != 0;
		bool lKeineGeb = IsLogic(oRS.FieldGet("NOMAHNGEB")) ? (bool)oRS.FieldGet("NOMAHNGEB") : IsNumeric(oRS.FieldGet("NOMAHNGEB")) && (int)oRS.FieldGet("NOMAHNGEB") != 0;
		int nMCode = IsNumeric(oRS.FieldGet("MCODE")) ? (int)oRS.FieldGet("MCODE") : 0;
		double nKonto = IsNil(oRS.FieldGet("KONTO")) ? 0.0 : (double)oRS.FieldGet("KONTO");
		oRS.Close();
		__Date dRueck = dbAusleih.AlsDatum(uRDatum);
		// No fee is charged for permanent loans, exempt users, a missing due date or a due date of
		// today or later, so one day late is the first charged case.
		if (lDauer || lKeineGeb || dRueck == __Date.NullDate() || dRueck >= Today())
		{
			return 0;
		}
		int nTage = (int)(Today() - dRueck);
		object oMC = __Usual.ToObject(getMCode(nMCode));
		double nWoche = (double)IVarGet(oMC, "nMahngebWoche"), nTag = (double)IVarGet(oMC, "nMahngebTag");
		// Example: 10 days late with nMahngebWoche 0.50 gives ceiling(10/7) = 2 weeks = 1.00; with
		// nMahngebWoche 0 and nMahngebTag 0.10 it gives 10 × 0.10 = 1.00.
		double nGeb = nWoche > 0 ? Math.Ceiling(nTage / 7.0) * nWoche : nTage * nTag;
		if (nGeb <= 0)
		{
			return 0;
		}
		// The balance is lowered and written first, so the fee record receives the new balance.
		nKonto -= nGeb;
		dbAusleih.Ausfuehren("UPDATE benutzer SET KONTO=? WHERE BNUMMER=?", nKonto, cBNum);
		oGebuehrenServer.AddGebuehrRecord(cBNum, cMNum, 7, nGeb, nKonto, AllTrim(Str(nTage)) + " Tage überfällig");
		string cText = "Verzugsgebühr " + AllTrim(Str(nGeb, 10, 2)) + " " + AsString(brirevex.Functions.GetGlobal(m._waehrung)) + " (" + AllTrim(Str(nTage)) + " Tage überfällig)";
		logWrite(cText + ": " + cMNum + " / " + cBNum);
		// Only an explicit logical true for lSilent suppresses the display update; NIL or any
		// other value shows the new balance and the message.
		if (!(bool)(IsLogic(Dialoghilfe.Argument(args, 0)) && (bool)Dialoghilfe.Argument(args, 0)) && _oDetailPane != null)
		{
			_oDetailPane.setNeuerKontoStand(nKonto);
			zeigeRoteMessage(cText, 5);
		}
		// Returns the fee charged; every early exit returns 0, so callers can test for a charge by
		// comparing with 0.
		return nGeb;
	}

	// %SPERREN% / %ENTSPERREN%: sperrt bzw. entsperrt den angezeigten Benutzer sofort
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual benutzerSofortSperren(params Usual[] args)
	{
		if (Empty(_cAktuellerAusleiherNummer))
		{
			zeigeRoteMessage("Bitte zuerst einen Ausweis einscannen!", 5);
			return false;
		}
		// SPERRUNG 1 with SPRDATUM NULL is the state BenutzerGesperrt reports as blocked with no
		// end date.
		dbAusleih.Ausfuehren("UPDATE benutzer SET SPERRUNG=1, SPRDATUM=NULL WHERE BNUMMER=?", _cAktuellerAusleiherNummer);
		// Requery and re-seek move the server back onto the changed user, so later reads of
		// SPERRUNG see the new value.
		_oBenutzerServer.Requery();
		_oBenutzerServer.SetOrder("BNUMMER");
		_oBenutzerServer.Seek(_cAktuellerAusleiherNummer);
		zeigeRoteMessage("Benutzer " + _cAktuellerAusleiherNummer + " wurde gesperrt!", 5);
		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual benutzerSofortEntsperren(params Usual[] args)
	{
		if (Empty(_cAktuellerAusleiherNummer))
		{
			zeigeRoteMessage("Bitte zuerst einen Ausweis einscannen!", 5);
			return false;
		}
		// SPERRUNG 0 with no date makes BenutzerGesperrt return false for this user.
		dbAusleih.Ausfuehren("UPDATE benutzer SET SPERRUNG=0, SPRDATUM=NULL WHERE BNUMMER=?", _cAktuellerAusleiherNummer);
		_oBenutzerServer.Requery();
		_oBenutzerServer.SetOrder("BNUMMER");
		_oBenutzerServer.Seek(_cAktuellerAusleiherNummer);
		ZeigeGrueneMessage("Sperrung von " + _cAktuellerAusleiherNummer + " aufgehoben.");
		return true;
	}

	// ---------------------------------------------------------------- Anzeige

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual clearWarnung(params Usual[] args)
	{
		// Returns quietly when no detail pane exists, so it can be called at any time.
		if (_oDetailPane == null)
		{
			return Usual._NIL;
		}
		_oDetailPane.oDCfixMessage.CurrentText = "";
		_oDetailPane.oAVIControl.Stop();
		_oDetailPane.oAVIControl.Hide();
		_oDetailPane.oAVIControlGruen.Hide();
		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cText" })]
	public virtual Usual ZeigeGrueneMessage(params Usual[] args)
	{
		Usual cText = Dialoghilfe.Argument(args, 0);
		// When the owner is not a winshell, the text is only logged and placed in the message
		// field, with no animation shown.
		if (!IsInstanceOf(__Usual.ToObject(Owner), "winshell"))
		{
			logWrite(AsString(cText));
			if (_oDetailPane != null)
			{
				_oDetailPane.oDCfixMessage.CurrentText = cText;
			}
			return Usual._NIL;
		}
		_oDetailPane.oDCfixMessage.CurrentText = cText;
		_oDetailPane.oDCfixMessage.Show();
		_oDetailPane.oAVIControl.Hide();
		_oDetailPane.oAVIControlGruen.Show();
		_oDetailPane.oAVIControlGruen.Play();
		return Usual._NIL;
	}

	// Benutzerangaben im Detailbereich leeren, die Liste seiner Medien auch
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual ClearBData(params Usual[] args)
	{
		// Resets the public borrower fields too, so CountCode falls back to an empty number until
		// a new card is read.
		_cAktuellerAusleiherNummer = "";
		cAktuellerAusleiherName = "";
		cBNummer = "";
		cKlasse = "";
		foreach (fixStandard oFix in new[] { _oDetailPane.oDCfixBenName, _oDetailPane.oDCfixBenStrasse, _oDetailPane.oDCfixBenStadt, _oDetailPane.oDCfixBenGebDat,
			_oDetailPane.oDCfixBenNummer, _oDetailPane.oDCfixAusgeliehen, _oDetailPane.oDCfixAbgelaufen, _oDetailPane.oDCfixKonto, _oDetailPane.oDCfixBemerkung, _oDetailPane.oDCfixKlasse })
		{
			oFix.CurrentText = "";
		}
		_oDetailPane.oDCfixKontoTxt.Hide();
		_oDetailPane.oDCfixAusgeliehenTxt.Hide();
		_oDetailPane.oDCfixAbgelaufenTxt.Hide();
		_oDetailPane.oDCbmpBenutzer.Hide();
		_oListPane.DeleteAll();
		aZurueckgegebeneMedien = new __Array();
		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual ClearMData(params Usual[] args)
	{
		// Clears the medium fields only; the borrower and the list stay as they are.
		_cAktuelleMedienNummer = "";
		cMNummer = "";
		_oDetailPane.oDCfixMedTitel.CurrentText = "";
		_oDetailPane.oDCfixMedAutor.CurrentText = "";
		_oDetailPane.oDCfixMedNummer.CurrentText = "";
		_oDetailPane.oDCfixFaelligAm.CurrentText = "";
		return Usual._NIL;
	}

	// Quittung: über den Quittungsport direkt (Registry QUITTUNG_PORT), sonst über die Druckvorlage der Leihliste
	[ClipperCallingConvention(new string[] { })]
	public virtual unsafe Usual DruckeQuittung(params Usual[] args)
	{
		string cPort = AllTrim(AsString(psQueryRTRegString("QUITTUNG_PORT", (Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE)));
		// An empty port or the value "deaktiviert" selects the template print, which receives the
		// current lending mode.
		if (cPort != "" && cPort != "deaktiviert")
		{
			return DruckeQuittung_DirektUeberPort();
		}
		return DruckeQuittung_ListLabel(_nLeihModus);
	}

	// ein Eintrag des RFID-Stapels: 1 Medium (oRS: Medium mit Ausleihe), 2 Ausweis (oRS: Benutzer), 3 unbekanntes Medium,
	// 4 unbekannter Ausweis. TRUE, wenn der Eintrag im aktuellen Modus verbucht werden kann.
	[ClipperCallingConvention(new string[] { "nTyp", "cNummer", "oRecordSet" })]
	public virtual Usual AddItemToRFIDListView(params Usual[] args)
	{
		int nTyp = (int)Dialoghilfe.Argument(args, 0);
		string cNummer = AllTrim(AsString(Dialoghilfe.Argument(args, 1)));
		psAdoRecordSet oRS = __Usual.ToObject(Dialoghilfe.Argument(args, 2)) as psAdoRecordSet;
		var oLVI = new VO.ListViewItem();
		int nState;
		string cStatus;
		oLVI.SetText(cNummer, new __Symbol("LVCMNUMMER"));
		if (nTyp == 1 && oRS != null)
		{
			Usual uStatus = oRS.FieldGet(new __Symbol("ASTATUS"));
			int nAStatus = IsNumeric(uStatus) ? (int)uStatus : 0;
			// ASTATUS 1 or 3 means the medium is lent out; a non-numeric status counts as 0.
			bool lAusgeliehen = nAStatus == 1 || nAStatus == 3;
			switch (_nLeihModus)
			{
				// Lending mode: lent gives red, ASTATUS 2 or 4 gives the V icon (reserved), and
				// anything else gives green. Reservation mode: lent gives green, otherwise state
				// 2. Any other mode: lent gives green, otherwise red.
				case 1:
					nState = lAusgeliehen ? 3 : (nAStatus == 2 || nAStatus == 4 ? 5 : 1);
					cStatus = lAusgeliehen ? "ausgeliehen" : (nState == 5 ? "vorgemerkt" : "ausleihbar");
					break;
				case 3:
					nState = lAusgeliehen ? 1 : 2;
					cStatus = lAusgeliehen ? "vormerkbar" : "nicht ausgeliehen";
					break;
				default:
					nState = lAusgeliehen ? 1 : 3;
					cStatus = lAusgeliehen ? "ausgeliehen" : "nicht ausgeliehen";
					break;
			}
			// A non-numeric MCODE is looked up as code 0 for the media type text.
			oLVI.SetText(IVarGet(__Usual.ToObject(getMCode(IsNumeric(oRS.FieldGet(new __Symbol("MCODE"))) ? (int)oRS.FieldGet(new __Symbol("MCODE")) : 0)), "cMText"), new __Symbol("LVCMEDIENTYP"));
			oLVI.SetText(AllTrim(AsString(oRS.FieldGet(new __Symbol("TITEL")))), new __Symbol("LVCTITEL"));
			oLVI.SetText(AllTrim(AsString(oRS.FieldGet(new __Symbol("UTITEL")))), new __Symbol("LVCUTITEL"));
			oLVI.SetText(AllTrim(AsString(oRS.FieldGet(new __Symbol("AUTOR")))), new __Symbol("LVCAUTOR"));
			// Due and loan dates are filled only for media that are lent out.
			if (lAusgeliehen)
			{
				oLVI.SetText(DToC(Datum(oRS.FieldGet(new __Symbol("RDATUM")))), new __Symbol("LVCFRIST"));
				oLVI.SetText(DToC(Datum(oRS.FieldGet(new __Symbol("ADATUM")))), new __Symbol("LVCAUSLEIHDATUM"));
			}
		}
		else if (nTyp == 2 && oRS != null)
		{
			nState = 7;
			cStatus = "Ausweis";
			oLVI.SetText("Ausweis", new __Symbol("LVCMEDIENTYP"));
			oLVI.SetText(AllTrim(AsString(oRS.FieldGet(new __Symbol("NACHNAME")))) + ", " + AllTrim(AsString(oRS.FieldGet(new __Symbol("VORNAME")))), new __Symbol("LVCTITEL"));
		}
		else
		{
			// Types 3 and 4, and type 1 or 2 with no record set, end up here; any type other than
			// 4 gets "Medium unbekannt".
			nState = 3;
			cStatus = nTyp == 4 ? "Ausweis unbekannt" : "Medium unbekannt";
		}
		oLVI.StateImageIndex = nState;
		oLVI.SetText(cStatus, new __Symbol("LVCSTATUS"));
		oRFIDListPane.AddItem(new Usual((object)oLVI));
		// Example: in lending mode a medium with ASTATUS 2 gets state 5 and returns false, while a
		// known card (state 7) always returns true.
		return nState == 1 || nState == 7;
	}

	/// <summary>
	/// Turns a loan-table date value into a date through dbAusleih.AlsDatum.
	/// </summary>
	private static __Date Datum(Usual u) => dbAusleih.AlsDatum(u);

	// Fehlerblock für die Anzeige der Animation: Fehler werden protokolliert und brechen die Anzeige ab
	public static Usual MyErrorHandler(Usual oError)
	{
		// Logs the error description and rethrows the error wrapped, so it never returns normally.
		logWrite("dlgNLeihverkehr: " + AsString(IVarGet(__Usual.ToObject(oError), "Description")));
		throw new WrappedException(__Usual.ToObject(oError));
	}
}

/// <summary>Mahntermine einer Ausleihe: drei Mahnungen und die Sperre, je MAHNINTERVALL Tage (Vorgabe 7) nach der Frist.</summary>
public class Ausleihtage
{
	/// <summary>
	/// Filled only by BerechneMahndaten: the first three are the reminder dates and the fourth is
	/// the block date.
	/// </summary>
	public __Date dMahndat1, dMahndat2, dMahndat3, dMahndat4;

	[ClipperCallingConvention(new string[] { "dRueckgabe" })]
	public virtual Usual BerechneMahndaten(params Usual[] args)
	{
		// A missing argument, a non-date value or an empty date falls back to today as the due
		// date.
		Usual uDatum = args != null && args.Length > 0 ? args[0] : Usual._NIL;
		__Date dFrist = IsDate(uDatum) && uDatum != __Date.NullDate() ? (__Date)uDatum : Today();
		Usual uTage = brirevex.Functions.GetGlobal(new __Symbol("MAHNINTERVALL"));
		// A MAHNINTERVALL that is missing, not numeric or not above 0 becomes 7. Example: due date
		// D with interval 10 gives D+10, D+20, D+30 and D+40.
		int nTage = IsNumeric(uTage) && (int)uTage > 0 ? (int)uTage : 7;
		dMahndat1 = dFrist + nTage;
		dMahndat2 = dFrist + 2 * nTage;
		dMahndat3 = dFrist + 3 * nTage;
		dMahndat4 = dFrist + 4 * nTage;
		return Usual._NIL;
	}
}

// Zustandsbilder der Leihliste (grün: heute verbucht, gelb: ausgeliehen, rot: überfällig, blau: verlängert, V: vorgemerkt,
// Hand: zur Abholung, Benutzer: Ausweis/Dauerausleihe) und die Knopfbilder für Benutzer- bzw. Medieneingabe
public class ICOGREENBALL : VO.Icon { public ICOGREENBALL(params Usual[] a) : base("ICOGREENBALL") { } }
/// <summary>
/// Each icon class loads the resource with the given name and ignores its constructor arguments.
/// </summary>
public class ICOYELLOWBALL : VO.Icon { public ICOYELLOWBALL(params Usual[] a) : base("ICOYELLOWBALL") { } }
public class ICOREDBALL : VO.Icon { public ICOREDBALL(params Usual[] a) : base("ICOREDBALL") { } }
public class ICOBLUEBALL : VO.Icon { public ICOBLUEBALL(params Usual[] a) : base("ICOBLUEBALL") { } }
public class ICOVBALL : VO.Icon { public ICOVBALL(params Usual[] a) : base("ICOVBALL") { } }
public class ICOHAND : VO.Icon { public ICOHAND(params Usual[] a) : base("ICOHAND") { } }
public class ICOBENUTZER : VO.Icon { public ICOBENUTZER(params Usual[] a) : base("ICOBENUTZER") { } }
/// <summary>
/// The class name is mixed case, but the resource it loads is "ICOBENUTZER24".
/// </summary>
public class icoBenutzer24 : VO.Icon { public icoBenutzer24(params Usual[] a) : base("ICOBENUTZER24") { } }
public class ICOMEDIUM24 : VO.Icon { public ICOMEDIUM24(params Usual[] a) : base("ICOMEDIUM24") { } }
