/*
 * Builds the media card's pages when each page object is constructed. Every page constructor
 * places captions and fields through the Medienseiten helpers and names each control by the MEDIEN
 * column it shows. It fills the combo boxes with lookup lists read at that moment from database
 * servers or SQL queries, and calls PostInit last. The lookup lists get a trailing "-" entry for
 * no value; the loan-state box instead gets a fixed three-entry list. Control IDs are the
 * MedienDefines constants under the alias D. dbVerlag's constructor passes its arguments straight
 * to the base.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using Usual = XSharp.__Usual;
using D = BiblioDialogDefines.MedienDefines;

// The media card's tab pages (dtaMedien_vo): basic data, further data, stock data and contents, each with the controls its
// fields declare, named by the MEDIEN columns they show; the combo boxes hold the lists of the result list's lookup columns
// (dtaMedien:createBrowser). The publisher server's constructor.
internal static class Medienseiten
{
	// die Beschriftung eines Feldes
	internal static VO.FixedText Text(VO.Window oOwner, int nId, int x, int y, string cName, string cText, int nBreite = 126)
	{
		// Captions are 20 high against 22 for fields. Callers narrow them with nBreite where the
		// space is tight, for example "Band:" at 50.
		return Dialoghilfe.Benannt(new VO.FixedText(oOwner, nId, Dialoghilfe.Punkt(x, y), Dialoghilfe.Groesse(nBreite, 20), cText), cName, cText);
	}

	/// <summary>
	/// Fields default to 240 wide and 22 high. Callers pass nBreite to end them at a shared right
	/// edge.
	/// </summary>
	internal static sleSelnovio Feld(VO.Window oOwner, int nId, int x, int y, string cName, string cText, int nBreite = 240)
	{
		return Dialoghilfe.Benannt(new sleSelnovio(oOwner, nId, Dialoghilfe.Punkt(x, y), Dialoghilfe.Groesse(nBreite, 22)), cName, cText);
	}

	internal static cmbStandard Auswahl(VO.Window oOwner, int nId, int x, int y, string cName, string cText, Usual aListe)
	{
		// Each combo is 240 wide and 160 high and is filled as soon as it is created. Every
		// Auswahl box therefore has its entries before the page's PostInit runs.
		cmbStandard oCmb = Dialoghilfe.Benannt(new cmbStandard(oOwner, nId, Dialoghilfe.Punkt(x, y), Dialoghilfe.Groesse(240, 160)), cName, cText);
		oCmb.FillUsing(aListe);
		return oCmb;
	}

	// die Liste einer Nachschlagespalte der Trefferliste ({Text, Wert} je Satz), dahinter "-" für keinen Wert
	internal static Usual Liste(Usual aListe, Usual uKeinWert)
	{
		// The "-" entry is added to the passed array itself, and that same array is returned. With
		// uKeinWert 0, {{"Deutsch", 1}} becomes {{"Deutsch", 1}, {"-", 0}}.
		AAdd((__Array)aListe, new __Array(new Usual[] { "-", uKeinWert }));
		return aListe;
	}

	internal static Usual Liste(string cSQL, string cWert, string cText, Usual uKeinWert)
	{
		// The query result is cast to psAdoRecordSet. cWert names the value column and cText the
		// text column, for example MCODE and MTEXT for the media types.
		psAdoRecordSet oQuery = (psAdoRecordSet)Usual.ToObject(c.Functions.getRecordset(cSQL));
		return Liste(oQuery.getValueTransformList(new __Symbol(cWert), new __Symbol(cText)), uKeinWert);
	}
}

public partial class tabBasisangaben_vo
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabBasisangaben_vo(params Usual[] args) : base(args)
	{
		// Captions sit at x 8 and fields at x 140, one row every 28 pixels from y 8 down to 344.
		oDCSC_MNUMMER = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_MNUMMER, 8, 8, "SC_MNUMMER", "Mediennummer:");
		// The media number field is only 160 wide, which leaves room for the RFID and Barcode
		// buttons at x 308 and 386.
		oDCMNUMMER = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_MNUMMER, 140, 8, "MNUMMER", "Mediennummer", 160);
		oCCpshSchreibeRFIDNummer = Dialoghilfe.Knopf(this, D.TABBASISANGABEN_VO_PSHSCHREIBERFIDNUMMER, 308, 8, "pshSchreibeRFIDNummer", "RFID", 70, 22);
		oCCpshDruckeBarcode = Dialoghilfe.Knopf(this, D.TABBASISANGABEN_VO_PSHDRUCKEBARCODE, 386, 8, "pshDruckeBarcode", "Barcode", 70, 22);
		oDCSC_AUFLAGE1 = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_AUFLAGE1, 8, 36, "SC_AUFLAGE1", "ISBN-13:");
		// Both ISBN fields are sleISBN controls built directly, not sleSelnovio fields from
		// Medienseiten.Feld.
		oDCISBN13 = Dialoghilfe.Benannt(new sleISBN(this, D.TABBASISANGABEN_VO_ISBN13, Dialoghilfe.Punkt(140, 36), Dialoghilfe.Groesse(160, 22)), "ISBN13", "ISBN-13");
		oCCpshISBNInfo = Dialoghilfe.Knopf(this, D.TABBASISANGABEN_VO_PSHISBNINFO, 308, 36, "pshISBNInfo", "?", 22, 22);
		oCCpshInternetComplete = Dialoghilfe.Knopf(this, D.TABBASISANGABEN_VO_PSHINTERNETCOMPLETE, 338, 36, "pshInternetComplete", "Aus dem Internet ergänzen", 180, 22);
		oCCpshInternetComplete.Disable();				// nur beim Bearbeiten (dtaMedien:pshBearbeiten)
		oDCSC_ISBN = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_ISBN, 8, 64, "SC_ISBN", "ISBN-10:");
		oDCISBN = Dialoghilfe.Benannt(new sleISBN(this, D.TABBASISANGABEN_VO_ISBN, Dialoghilfe.Punkt(140, 64), Dialoghilfe.Groesse(160, 22)), "ISBN", "ISBN-10");
		oDCSC_SIG = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_SIG, 8, 92, "SC_SIG", "Signatur:");
		oDCSIG = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_SIG, 140, 92, "SIG", "Signatur");
		oDCSC_AUTOR = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_AUTOR, 8, 120, "SC_AUTOR", "Autor:");
		// Autor, Titel and Untertitel are 380 wide and end at 520 (140 + 380), just short of the
		// photo at x 540.
		oDCAUTOR = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_AUTOR, 140, 120, "AUTOR", "Autor", 380);
		oDCSC_TITEL = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_TITEL, 8, 148, "SC_TITEL", "Titel:");
		oDCTITEL = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_TITEL, 140, 148, "TITEL", "Titel", 380);
		oDCSC_UTITEL = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_UTITEL, 8, 176, "SC_UTITEL", "Untertitel:");
		oDCUTITEL = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_UTITEL, 140, 176, "UTITEL", "Untertitel", 380);
		oDCSC_BAND = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_BAND, 8, 204, "SC_BAND", "Reihe:");
		// Reihe is cut to 260, ending at 400. This lets the Band caption fit at 408 and its field
		// at 460; the field is 60 wide and again ends at 520.
		oDCBAND = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_BAND, 140, 204, "BAND", "Reihe", 260);
		oDCSC_BANDNR = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_BANDNR, 408, 204, "SC_BANDNR", "Band:", 50);
		oDCBANDNR = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_BANDNR, 460, 204, "BANDNR", "Band", 60);
		oDCSC_VERLAG = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_VERLAG, 8, 232, "SC_VERLAG", "Verlag:");
		oDCVERLAG = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_VERLAG, 140, 232, "VERLAG", "Verlag", 350);
		// The button sits 6 pixels past the Verlag field's end (140 + 350 = 490).
		oCCpshShowVerlage = Dialoghilfe.Knopf(this, D.TABBASISANGABEN_VO_PSHSHOWVERLAGE, 496, 232, "pshShowVerlage", "...", 24, 22);
		oCCpshShowVerlage.Disable();					// nur beim Bearbeiten
		oDCSC_EJAHR = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_EJAHR, 8, 260, "SC_EJAHR", "Erscheinungsjahr:");
		// Year, Auflage and Exemplar share the row at y 260, with narrow captions at 240 and 400.
		// Exemplar ends at 520 (472 + 48).
		oDCEJAHR = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_EJAHR, 140, 260, "EJAHR", "Erscheinungsjahr", 80);
		oDCSC_AUFLAGE = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_AUFLAGE, 240, 260, "SC_AUFLAGE", "Auflage:", 70);
		oDCAUFLAGE = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_AUFLAGE, 312, 260, "AUFLAGE", "Auflage", 80);
		oDCSC_EXEMPLAR = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_EXEMPLAR, 400, 260, "SC_EXEMPLAR", "Exemplar:", 70);
		oDCEXEMPLAR = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_EXEMPLAR, 472, 260, "EXEMPLAR", "Exemplar", 48);
		oDCSC_SZAHL = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_SZAHL, 8, 288, "SC_SZAHL", "Seitenzahl:");
		oDCSZAHL = Medienseiten.Feld(this, D.TABBASISANGABEN_VO_SZAHL, 140, 288, "SZAHL", "Seitenzahl", 80);
		oDCSC_LSTAT1 = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_LSTAT1, 8, 316, "SC_LSTAT1", "Sprache:");
		// The language list uses ID as value and SPRACHE as text. It is read once, when the page
		// is built, so later additions appear only on pages built after them.
		oDCSPRACHE = Medienseiten.Auswahl(this, D.TABBASISANGABEN_VO_SPRACHE, 140, 316, "SPRACHE", "Sprache",
			Medienseiten.Liste(new dbSprache(true, true).getValueTransformList(new __Symbol("ID"), new __Symbol("SPRACHE")), 0));
		oDCSC_LSTAT2 = Medienseiten.Text(this, D.TABBASISANGABEN_VO_SC_LSTAT2, 8, 344, "SC_LSTAT2", "Ausleihstatus:");
		oDCLSTAT = Dialoghilfe.Benannt(new VO.ComboBoxEx(this, D.TABBASISANGABEN_VO_LSTAT, Dialoghilfe.Punkt(140, 344), Dialoghilfe.Groesse(240, 100)), "LSTAT", "Ausleihstatus");
		// LSTAT gets a fixed list with no "-" entry. A value of 0, 1 or 2 shows as verfügbar,
		// ausgeliehen or vorgemerkt.
		oDCLSTAT.FillUsing(new __Array(new Usual[] {
			new __Array(new Usual[] { "verfügbar", 0 }),
			new __Array(new Usual[] { "ausgeliehen", 1 }),
			new __Array(new Usual[] { "vorgemerkt", 2 }) }));
		oDCicoIstPraesenz = Dialoghilfe.Benannt(new VO.FixedIcon(this, D.TABBASISANGABEN_VO_ICOISTPRAESENZ, Dialoghilfe.Punkt(388, 344), Dialoghilfe.Groesse(24, 24)), "icoIstPraesenz", "Präsenzbestand");
		oCCpshAntolin = Dialoghilfe.Benannt(new pushAntolin(this, D.TABBASISANGABEN_VO_PSHANTOLIN, Dialoghilfe.Punkt(420, 344), Dialoghilfe.Groesse(100, 24), "Antolin"), "pshAntolin", "Antolin");
		oDCimgFoto = Dialoghilfe.Benannt(new ccImageDeluxe(this, D.TABBASISANGABEN_VO_IMGFOTO, Dialoghilfe.Punkt(540, 8), Dialoghilfe.Groesse(200, 260)), "imgFoto");
		oDCimgFoto.ContextMenu = new Usual((object)new menBild(new Usual((object)this)));	// Bild* der Kartei (dtaGeneral, dtaMedien)
		// PostInit gets the same argument array after every control on the page exists.
		this.PostInit(args);
	}
}

public partial class tabErweiterteAngaben_vo
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabErweiterteAngaben_vo(params Usual[] args) : base(args)
	{
		// Captions at x 16 and combos at x 148 lie inside the Einordnung box, which spans x 8 to
		// 408, one row every 28 pixels from y 30.
		oDCGroupBox3 = Dialoghilfe.Benannt(new VO.GroupBox(this, D.TABERWEITERTEANGABEN_VO_GROUPBOX3, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(400, 200), "Einordnung"), "GroupBox3");
		oDCSC_MCODE = Medienseiten.Text(this, D.TABERWEITERTEANGABEN_VO_SC_MCODE, 16, 30, "SC_MCODE", "Medienart:");
		// Media types and control hints both come from table MCODE and differ only in ART, 'MC' or
		// 'KC'. Both use MCODE as value and MTEXT as text.
		oDCMCode = Medienseiten.Auswahl(this, D.TABERWEITERTEANGABEN_VO_MCODE, 148, 30, "MCODE", "Medienart",
			Medienseiten.Liste("SELECT * FROM MCODE WHERE ART='MC'", "MCODE", "MTEXT", 0));
		oDCSC_KCODE = Medienseiten.Text(this, D.TABERWEITERTEANGABEN_VO_SC_KCODE, 16, 58, "SC_KCODE", "Kontrollhinweis:");
		oDCKCode = Medienseiten.Auswahl(this, D.TABERWEITERTEANGABEN_VO_KCODE, 148, 58, "KCODE", "Kontrollhinweis",
			Medienseiten.Liste("SELECT * FROM MCODE WHERE ART='KC'", "MCODE", "MTEXT", 0));
		oDCSC_GRUPPE1 = Medienseiten.Text(this, D.TABERWEITERTEANGABEN_VO_SC_GRUPPE1, 16, 86, "SC_GRUPPE1", "Statistikgruppe:");
		oDCGRUPPE1 = Medienseiten.Auswahl(this, D.TABERWEITERTEANGABEN_VO_GRUPPE1, 148, 86, "GRUPPE1", "Statistikgruppe",
			Medienseiten.Liste(new dbStatistikGruppe(true, true).getValueTransformList(new __Symbol("GRUPPE"), new __Symbol("GRUPPETEXT")), 0));
		oDCSC_GRUPPE3 = Medienseiten.Text(this, D.TABERWEITERTEANGABEN_VO_SC_GRUPPE3, 16, 114, "SC_GRUPPE3", "Sachgruppe:");
		// Unlike the other lookup lists here, the Sachgruppe list's "-" entry carries "" instead
		// of 0.
		oDCGRUPPE2 = Medienseiten.Auswahl(this, D.TABERWEITERTEANGABEN_VO_GRUPPE2, 148, 114, "GRUPPE2", "Sachgruppe",
			Medienseiten.Liste(new dbSachGruppe(true, true).getValueTransformList(new __Symbol("GRUPPE"), new __Symbol("GRUPPETEXT")), ""));
		oDCSC_LALTER = Medienseiten.Text(this, D.TABERWEITERTEANGABEN_VO_SC_LALTER, 16, 142, "SC_LALTER", "Lesealter:");
		oDCLALTER = Medienseiten.Auswahl(this, D.TABERWEITERTEANGABEN_VO_LALTER, 148, 142, "LALTER", "Lesealter",
			Medienseiten.Liste(new dbLesealter(true, true).getValueTransformList(new __Symbol("LALTER"), new __Symbol("BESCHREIB")), 0));
		oDCSC_FSK = Medienseiten.Text(this, D.TABERWEITERTEANGABEN_VO_SC_FSK, 16, 170, "SC_FSK", "FSK:");
		// FSK is a plain ComboBoxEx, not a cmbStandard, so it is filled here rather than through
		// Medienseiten.Auswahl. Its list still ends with the "-" entry.
		oDCFSK = Dialoghilfe.Benannt(new VO.ComboBoxEx(this, D.TABERWEITERTEANGABEN_VO_FSK, Dialoghilfe.Punkt(148, 170), Dialoghilfe.Groesse(240, 160)), "FSK", "FSK");
		oDCFSK.FillUsing(Medienseiten.Liste("SELECT ID, BESCHREIB FROM FSK", "ID", "BESCHREIB", 0));
		oDCfrm1 = Dialoghilfe.Benannt(new VO.GroupBox(this, D.TABERWEITERTEANGABEN_VO_FRM1, Dialoghilfe.Punkt(8, 216), Dialoghilfe.Groesse(560, 120), "Schlagwörter"), "frm1");
		// The keyword text starts empty. It is 90 high, which leaves room for several lines inside
		// the Schlagwörter box.
		oDCfixSWort = Dialoghilfe.Benannt(new VO.FixedText(this, D.TABERWEITERTEANGABEN_VO_FIXSWORT, Dialoghilfe.Punkt(16, 236), Dialoghilfe.Groesse(400, 90), ""), "fixSWort");
		oCCpshSWortAendern = Dialoghilfe.Knopf(this, D.TABERWEITERTEANGABEN_VO_PSHSWORTAENDERN, 424, 236, "pshSWortAendern", "Schlagwörter ändern", 136, 24);
		oCCpshSWortAendern.Disable();					// nur beim Bearbeiten
		this.PostInit(args);
	}
}

public partial class TABBESTANDSDATEN_VO
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public TABBESTANDSDATEN_VO(params Usual[] args) : base(args)
	{
		oDCfrm2 = Dialoghilfe.Benannt(new VO.GroupBox(this, D.TABBESTANDSDATEN_VO_FRM2, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(400, 112), "Erwerb"), "frm2");
		oDCSC_ZUDATUM = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_ZUDATUM, 16, 30, "SC_ZUDATUM", "Zugang am:");
		oDCZUDATUM = Medienseiten.Feld(this, D.TABBESTANDSDATEN_VO_ZUDATUM, 148, 30, "ZUDATUM", "Zugangsdatum", 100);
		oDCSC_PREIS = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_PREIS, 16, 58, "SC_PREIS", "Preis:");
		oDCPREIS = Medienseiten.Feld(this, D.TABBESTANDSDATEN_VO_PREIS, 148, 58, "PREIS", "Preis", 100);
		// The currency text is read from the global once, when the page is built. A later change
		// to the global does not update this label.
		oDCfixWaehrung = Dialoghilfe.Benannt(new VO.FixedText(this, D.TABBESTANDSDATEN_VO_FIXWAEHRUNG, Dialoghilfe.Punkt(254, 60), Dialoghilfe.Groesse(50, 20),
			AsString(brirevex.Functions.GetGlobal(m._waehrung))), "fixWaehrung");
		oDCSC_LIEFERANT = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_LIEFERANT, 16, 86, "SC_LIEFERANT", "Lieferant:");
		// Suppliers come from a dbLiefer server created with no arguments, with LIEFNUM as value
		// and LIEFNAME as text.
		oDCLIEFERANT = Medienseiten.Auswahl(this, D.TABBESTANDSDATEN_VO_LIEFERANT, 148, 86, "LIEFERANT", "Lieferant",
			Medienseiten.Liste(new dbLiefer().getValueTransformList(new __Symbol("LIEFNUM"), new __Symbol("LIEFNAME")), 0));
		oDCfrmInterneDaten = Dialoghilfe.Benannt(new VO.GroupBox(this, D.TABBESTANDSDATEN_VO_FRMINTERNEDATEN, Dialoghilfe.Punkt(8, 128), Dialoghilfe.Groesse(400, 84), "Ausleihe"), "frmInterneDaten");
		oDCSC_LDATUM1 = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_LDATUM1, 16, 150, "SC_LDATUM1", "Letzte Ausleihe:");
		oDCLDATUM = Medienseiten.Feld(this, D.TABBESTANDSDATEN_VO_LDATUM, 148, 150, "LDATUM", "Letzte Ausleihe", 100);
		oDCSC_ZULETZT1 = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_ZULETZT1, 16, 178, "SC_ZULETZT1", "Letzter Leser:");
		oDCZULETZT = Medienseiten.Feld(this, D.TABBESTANDSDATEN_VO_ZULETZT, 148, 178, "ZULETZT", "Letzter Leser", 100);
		oCCpshOeffneBenutzerKartei = Dialoghilfe.Knopf(this, D.TABBESTANDSDATEN_VO_PSHOEFFNEBENUTZERKARTEI, 256, 178, "pshOeffneBenutzerKartei", "Benutzerkartei", 140, 22);
		oDCfrmInterneDaten1 = Dialoghilfe.Benannt(new VO.GroupBox(this, D.TABBESTANDSDATEN_VO_FRMINTERNEDATEN1, Dialoghilfe.Punkt(416, 8), Dialoghilfe.Groesse(330, 112), "Standort"), "frmInterneDaten1");
		oDCSC_ZWST1 = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_ZWST1, 424, 30, "SC_ZWST1", "Zweigstelle:", 90);
		// Branches come from dbZweigstellen, with ID as value and ZWSTNAME as text, followed by
		// "-" with value 0.
		oDCZWST = Medienseiten.Auswahl(this, D.TABBESTANDSDATEN_VO_ZWST, 516, 30, "ZWST", "Zweigstelle",
			Medienseiten.Liste(new dbZweigstellen(true, true).getValueTransformList(new __Symbol("ID"), new __Symbol("ZWSTNAME")), 0));
		oDCSC_STANDORT1 = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_STANDORT1, 424, 58, "SC_STANDORT1", "Standort:", 90);
		oDCSTANDORT = Medienseiten.Feld(this, D.TABBESTANDSDATEN_VO_STANDORT, 516, 58, "STANDORT", "Standort", 220);
		oDCSC_ZUSTAND = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_ZUSTAND, 424, 86, "SC_ZUSTAND", "Zustand:", 90);
		// Conditions are read by SQL from table ZUSTAND, with ID as value and ZUSTAND as text.
		oDCZUSTAND = Medienseiten.Auswahl(this, D.TABBESTANDSDATEN_VO_ZUSTAND, 516, 86, "ZUSTAND", "Zustand",
			Medienseiten.Liste("SELECT ID, ZUSTAND FROM ZUSTAND", "ID", "ZUSTAND", 0));
		oDCfrmInterneDaten2 = Dialoghilfe.Benannt(new VO.GroupBox(this, D.TABBESTANDSDATEN_VO_FRMINTERNEDATEN2, Dialoghilfe.Punkt(416, 128), Dialoghilfe.Groesse(330, 84), "Sichtbarkeit"), "frmInterneDaten2");
		// The three check boxes are named PRAESENZ, NONETOPAC and NOWEBOPAC after their columns
		// and stacked 22 pixels apart, from y 146 to 190.
		oDCpraesenz = Dialoghilfe.Benannt(new VO.CheckBox(this, D.TABBESTANDSDATEN_VO_PRAESENZ, Dialoghilfe.Punkt(424, 146), Dialoghilfe.Groesse(300, 20), "Präsenzbestand"), "PRAESENZ", "Präsenzbestand");
		oDCnonetopac = Dialoghilfe.Benannt(new VO.CheckBox(this, D.TABBESTANDSDATEN_VO_NONETOPAC, Dialoghilfe.Punkt(424, 168), Dialoghilfe.Groesse(300, 20), "nicht im netOPAC zeigen"), "NONETOPAC", "nicht im netOPAC zeigen");
		oDCnowebopac = Dialoghilfe.Benannt(new VO.CheckBox(this, D.TABBESTANDSDATEN_VO_NOWEBOPAC, Dialoghilfe.Punkt(424, 190), Dialoghilfe.Groesse(300, 20), "nicht im WebOPAC zeigen"), "NOWEBOPAC", "nicht im WebOPAC zeigen");
		oDCfrmInterneDaten3 = Dialoghilfe.Benannt(new VO.GroupBox(this, D.TABBESTANDSDATEN_VO_FRMINTERNEDATEN3, Dialoghilfe.Punkt(8, 220), Dialoghilfe.Groesse(400, 84), "Abschreibung"), "frmInterneDaten3");
		oDCSC_Abschreibungsgrund = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_ABSCHREIBUNGSGRUND, 16, 242, "SC_Abschreibungsgrund", "Abschreibungsgrund:");
		// The write-off reason and further-use boxes are cmbStandard controls that get no list in
		// this constructor.
		oDCA_GRUND = Dialoghilfe.Benannt(new cmbStandard(this, D.TABBESTANDSDATEN_VO_A_GRUND, Dialoghilfe.Punkt(148, 242), Dialoghilfe.Groesse(240, 160)), "A_GRUND", "Abschreibungsgrund");
		oDCSC_Weitere_Nutzung = Medienseiten.Text(this, D.TABBESTANDSDATEN_VO_SC_WEITERE_NUTZUNG, 16, 270, "SC_Weitere_Nutzung", "weitere Verwendung:");
		oDCA_NUTZUNG = Dialoghilfe.Benannt(new cmbStandard(this, D.TABBESTANDSDATEN_VO_A_NUTZUNG, Dialoghilfe.Punkt(148, 270), Dialoghilfe.Groesse(240, 160)), "A_NUTZUNG", "weitere Verwendung");
		this.PostInit(args);
	}
}

public partial class tabInhalt_vo
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabInhalt_vo(params Usual[] args) : base(args)
	{
		// Each text edit sits 20 pixels below the top of its group box: y 28 in the box at 8, and
		// y 166 in the box at 146.
		oDCGroupBox2 = Dialoghilfe.Benannt(new VO.GroupBox(this, D.TABINHALT_VO_GROUPBOX2, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(740, 130), "Kurzbeschreibung"), "GroupBox2");
		oDCrtfKurzbeschreibung = Dialoghilfe.Benannt(new VO.MultiLineEdit(this, D.TABINHALT_VO_RTFKURZBESCHREIBUNG, Dialoghilfe.Punkt(16, 28), Dialoghilfe.Groesse(724, 100)), "rtfKurzbeschreibung", "Kurzbeschreibung");
		oDCGroupBox1 = Dialoghilfe.Benannt(new VO.GroupBox(this, D.TABINHALT_VO_GROUPBOX1, Dialoghilfe.Punkt(8, 146), Dialoghilfe.Groesse(740, 280), "Inhalt"), "GroupBox1");
		oDCrtfInhalt = Dialoghilfe.Benannt(new VO.MultiLineEdit(this, D.TABINHALT_VO_RTFINHALT, Dialoghilfe.Punkt(16, 166), Dialoghilfe.Groesse(724, 250)), "rtfInhalt", "Inhalt");
		this.PostInit(args);
	}
}

public partial class dbVerlag
{
	// (NIL): die ganze Tabelle VERLAG
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbVerlag(params Usual[] args) : base(args) { }
}
