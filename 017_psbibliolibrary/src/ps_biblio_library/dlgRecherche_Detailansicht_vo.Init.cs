/*
 * Shows one media record in a display-only dialog. The constructor lays out caption and value
 * texts, a cover image and four buttons. When the given server sits on a record, it reads that
 * record's MNUMMER and lets ZeigeMedium fill the values. ZeigeMedium loads a full record set for
 * that number, checks the loan table for the status, fetches the two long texts and looks for the
 * cover file; Wert turns each field into trimmed text. The constructor disables each button whose
 * value is still empty only after ZeigeMedium has run, so that order has to stay.
 */
using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

namespace ps_biblio_library
{
/// <summary>
/// Detailansicht eines Treffers der Recherche (dtaMedien_Recherche:ShowDetails): die Angaben des aktuellen Datensatzes
/// von oServer aus dbMedien:getRecordSetWithAllInformation, das Cover (DIR_MEDIENFOTOS\&lt;MNUMMER&gt;.jpg), Kurzbeschreibung
/// und Inhaltsangabe aus mediendbt. Nicht modal.
/// </summary>
public partial class dlgRecherche_Detailansicht_vo
{
	/// <summary>
	/// Arguments are positional: args[0] is the owner, handed to the base dialog together with the
	/// resource name and false, and args[1] is the server whose current record is shown.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "oServer" })]
	public dlgRecherche_Detailansicht_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgRecherche_Detailansicht_vo", false)
	{
		// The as cast gives null when args[1] is missing or is no psAdoServer; the null check
		// further down then skips loading and leaves every button but OK disabled.
		oServer = __Usual.ToObject(Dialoghilfe.Argument(args, 1)) as psAdoServer;

		// Each row pairs a caption at x 8 (110 wide) with an empty value text at x 120 (340 wide);
		// rows are 22 apart from y 24 to y 310, and ZeigeMedium writes only the value texts.
		oDCfixBlueSpace = Dialoghilfe.Benannt(new FixedText(this, 100, Dialoghilfe.Punkt(0, 0), Dialoghilfe.Groesse(620, 8), ""), "fixBlueSpace", "");
		oDCfixWhiteSpace = Dialoghilfe.Benannt(new FixedText(this, 101, Dialoghilfe.Punkt(0, 8), Dialoghilfe.Groesse(620, 8), ""), "fixWhiteSpace", "");
		oDCtext0 = Dialoghilfe.Benannt(new FixedText(this, 102, Dialoghilfe.Punkt(8, 24), Dialoghilfe.Groesse(110, 20), "Titel:"), "text0", "Titel:");
		oDCfixTitel = Dialoghilfe.Benannt(new FixedText(this, 103, Dialoghilfe.Punkt(120, 24), Dialoghilfe.Groesse(340, 20), ""), "fixTitel", "");
		oDCfixAutor12 = Dialoghilfe.Benannt(new FixedText(this, 104, Dialoghilfe.Punkt(8, 46), Dialoghilfe.Groesse(110, 20), "Zusatz:"), "fixAutor12", "Zusatz:");
		oDCfixZusatz = Dialoghilfe.Benannt(new FixedText(this, 105, Dialoghilfe.Punkt(120, 46), Dialoghilfe.Groesse(340, 20), ""), "fixZusatz", "");
		oDCfixAutor1 = Dialoghilfe.Benannt(new FixedText(this, 106, Dialoghilfe.Punkt(8, 68), Dialoghilfe.Groesse(110, 20), "Autor:"), "fixAutor1", "Autor:");
		oDCfixAutor = Dialoghilfe.Benannt(new FixedText(this, 107, Dialoghilfe.Punkt(120, 68), Dialoghilfe.Groesse(340, 20), ""), "fixAutor", "");
		oDCfixAutor2 = Dialoghilfe.Benannt(new FixedText(this, 108, Dialoghilfe.Punkt(8, 90), Dialoghilfe.Groesse(110, 20), "Verlag:"), "fixAutor2", "Verlag:");
		oDCfixVerlag = Dialoghilfe.Benannt(new FixedText(this, 109, Dialoghilfe.Punkt(120, 90), Dialoghilfe.Groesse(340, 20), ""), "fixVerlag", "");
		oDCfixAutor11 = Dialoghilfe.Benannt(new FixedText(this, 110, Dialoghilfe.Punkt(8, 112), Dialoghilfe.Groesse(110, 20), "Erscheinungsjahr:"), "fixAutor11", "Erscheinungsjahr:");
		oDCfixEJahr = Dialoghilfe.Benannt(new FixedText(this, 111, Dialoghilfe.Punkt(120, 112), Dialoghilfe.Groesse(340, 20), ""), "fixEJahr", "");
		oDCfixAutor3 = Dialoghilfe.Benannt(new FixedText(this, 112, Dialoghilfe.Punkt(8, 134), Dialoghilfe.Groesse(110, 20), "Umfang:"), "fixAutor3", "Umfang:");
		oDCfixUmfang = Dialoghilfe.Benannt(new FixedText(this, 113, Dialoghilfe.Punkt(120, 134), Dialoghilfe.Groesse(340, 20), ""), "fixUmfang", "");
		oDCfixAutor4 = Dialoghilfe.Benannt(new FixedText(this, 114, Dialoghilfe.Punkt(8, 156), Dialoghilfe.Groesse(110, 20), "ISBN:"), "fixAutor4", "ISBN:");
		oDCfixISBN = Dialoghilfe.Benannt(new FixedText(this, 115, Dialoghilfe.Punkt(120, 156), Dialoghilfe.Groesse(340, 20), ""), "fixISBN", "");
		oDCfixAutor5 = Dialoghilfe.Benannt(new FixedText(this, 116, Dialoghilfe.Punkt(8, 178), Dialoghilfe.Groesse(110, 20), "Signatur:"), "fixAutor5", "Signatur:");
		oDCfixSignatur = Dialoghilfe.Benannt(new FixedText(this, 117, Dialoghilfe.Punkt(120, 178), Dialoghilfe.Groesse(340, 20), ""), "fixSignatur", "");
		oDCfixAutor6 = Dialoghilfe.Benannt(new FixedText(this, 118, Dialoghilfe.Punkt(8, 200), Dialoghilfe.Groesse(110, 20), "Sachgruppe:"), "fixAutor6", "Sachgruppe:");
		oDCfixSachgruppe = Dialoghilfe.Benannt(new FixedText(this, 119, Dialoghilfe.Punkt(120, 200), Dialoghilfe.Groesse(340, 20), ""), "fixSachgruppe", "");
		oDCfixAutor10 = Dialoghilfe.Benannt(new FixedText(this, 120, Dialoghilfe.Punkt(8, 222), Dialoghilfe.Groesse(110, 20), "Statistikgruppe:"), "fixAutor10", "Statistikgruppe:");
		oDCfixStatistikGruppe = Dialoghilfe.Benannt(new FixedText(this, 121, Dialoghilfe.Punkt(120, 222), Dialoghilfe.Groesse(340, 20), ""), "fixStatistikGruppe", "");
		oDCfixAutor7 = Dialoghilfe.Benannt(new FixedText(this, 122, Dialoghilfe.Punkt(8, 244), Dialoghilfe.Groesse(110, 20), "Medientyp:"), "fixAutor7", "Medientyp:");
		oDCfixMedientyp = Dialoghilfe.Benannt(new FixedText(this, 123, Dialoghilfe.Punkt(120, 244), Dialoghilfe.Groesse(340, 20), ""), "fixMedientyp", "");
		oDCfixAutor8 = Dialoghilfe.Benannt(new FixedText(this, 124, Dialoghilfe.Punkt(8, 266), Dialoghilfe.Groesse(110, 20), "Zweigstelle:"), "fixAutor8", "Zweigstelle:");
		oDCfixZweigstelle = Dialoghilfe.Benannt(new FixedText(this, 125, Dialoghilfe.Punkt(120, 266), Dialoghilfe.Groesse(340, 20), ""), "fixZweigstelle", "");
		oDCfixAutor9 = Dialoghilfe.Benannt(new FixedText(this, 126, Dialoghilfe.Punkt(8, 288), Dialoghilfe.Groesse(110, 20), "Standort:"), "fixAutor9", "Standort:");
		oDCfixStandort = Dialoghilfe.Benannt(new FixedText(this, 127, Dialoghilfe.Punkt(120, 288), Dialoghilfe.Groesse(340, 20), ""), "fixStandort", "");
		oDCfixFixBis = Dialoghilfe.Benannt(new FixedText(this, 128, Dialoghilfe.Punkt(8, 310), Dialoghilfe.Groesse(110, 20), "Status:"), "fixFixBis", "Status:");
		// The status row splits the value column: fixStatus covers 120 to 270 and fixBis 280 to
		// 460, so both end where the other value texts end (120 + 340 = 460).
		oDCfixStatus = Dialoghilfe.Benannt(new FixedText(this, 129, Dialoghilfe.Punkt(120, 310), Dialoghilfe.Groesse(150, 20), ""), "fixStatus", "");
		oDCfixBis = Dialoghilfe.Benannt(new FixedText(this, 130, Dialoghilfe.Punkt(280, 310), Dialoghilfe.Groesse(180, 20), ""), "fixBis", "");

		// The cover sits right of the value column, from x 476 to 612.
		oDCccImage = new ccImage(this, 131, new Point(476, 24), new Dimension(136, 190));
		oDCccImage.HyperLabel = new HyperLabel(new __Symbol("ccImage"), "", "", "");

		// Buttons are 108 wide with 8 between them (x 8, 124, 240); OK at 504 ends at 612, flush
		// with the cover.
		oCCpshWerHat = Dialoghilfe.Knopf(this, 132, 8, 344, "pshWerHat", "&Wer hat?", 108, 26);
		oCCpshKurzbeschreibung = Dialoghilfe.Knopf(this, 133, 124, 344, "pshKurzbeschreibung", "&Kurzbeschreibung", 108, 26);
		oCCpshInhaltsangabe = Dialoghilfe.Knopf(this, 134, 240, 344, "pshInhaltsangabe", "&Inhaltsangabe", 108, 26);
		oCCpshOK = Dialoghilfe.Knopf(this, 135, 504, 344, "pshOK", "OK", 108, 26);

		this.Caption = "Detailansicht";
		this.Size = new Dimension(628, 410);

		// These empty starting values make a missing server, or a server at EoF, disable all three
		// lookup buttons below.
		cMNUMMER = "";
		cKurzbeschreibung = "";
		cInhalt = "";
		if (oServer != null && !oServer.EoF)
		{
			// A blank MNUMMER still goes through ZeigeMedium; it only leads to Wer hat? being
			// disabled.
			cMNUMMER = AllTrim(AsString(oServer.FIELDGET(new __Symbol("MNUMMER"))));
			ZeigeMedium();
		}
		if (cMNUMMER == "")
		{
			oCCpshWerHat.Disable();
		}
		if (cKurzbeschreibung == "")
		{
			oCCpshKurzbeschreibung.Disable();
		}
		if (cInhalt == "")
		{
			oCCpshInhaltsangabe.Disable();
		}
	}

	// füllt die Felder aus dem Datensatz des Mediums cMNUMMER mit allen Angaben (Texte der Gruppen, laufende Ausleihe)
	private void ZeigeMedium()
	{
		// A server that is itself a dbMedien is reused; otherwise a temporary dbMedien on a query
		// that matches no rows is made only to call getRecordSetWithAllInformation.
		dbMedien oMedien = oServer as dbMedien ?? new dbMedien("SELECT MNUMMER FROM medien WHERE 1=0");
		psAdoRecordSet oRS = (psAdoRecordSet)__Usual.ToObject(oMedien.getRecordSetWithAllInformation(cMNUMMER, false));
		// Only the temporary server is closed, never the caller's; oRS is still read after this
		// point.
		if (!ReferenceEquals(oMedien, oServer))
		{
			oMedien.Close();
		}
		// With no matching row the values stay empty and the caption stays "Detailansicht", but
		// the long texts and the cover are still looked up.
		if (!oRS.EOF)
		{
			this.Caption = "Detailansicht: " + Wert(oRS, "TITEL");
			oDCfixTitel.Caption = Wert(oRS, "TITEL");
			oDCfixZusatz.Caption = Wert(oRS, "UTITEL");
			oDCfixAutor.Caption = Wert(oRS, "AUTOR");
			oDCfixVerlag.Caption = Wert(oRS, "VERLAG");
			oDCfixEJahr.Caption = Wert(oRS, "EJAHR");
			oDCfixUmfang.Caption = Wert(oRS, "SZAHL");
			oDCfixISBN.Caption = Wert(oRS, "ISBN");
			oDCfixSignatur.Caption = Wert(oRS, "SIG");
			oDCfixSachgruppe.Caption = Wert(oRS, "SACHGRUPPE");
			oDCfixStatistikGruppe.Caption = Wert(oRS, "STATISTIKGRUPPE");
			oDCfixMedientyp.Caption = Wert(oRS, "MEDIENART");
			oDCfixZweigstelle.Caption = Wert(oRS, "ZWSTNAME");
			oDCfixStandort.Caption = Wert(oRS, "STANDORT");
			// ausgeliehen, auch wenn vorgemerkt (ASTATUS 1 und 3, wie in der Trefferliste)
			Xs2Ado.AdoRecordSet oLeihe = dbAusleih.Abfrage("SELECT RDATUM FROM ausleih WHERE MNUM=? AND (ASTATUS=1 OR ASTATUS=3)", cMNUMMER);
			// Only the first matching loan is shown; when RDATUM is a date, Wert formats it
			// through DToC after "bis ".
			if (!oLeihe.EOF)
			{
				oDCfixStatus.Caption = "ausgeliehen";
				oDCfixBis.Caption = "bis " + Wert(oLeihe, "RDATUM");
			}
			else
			{
				oDCfixStatus.Caption = "verfügbar";
				oDCfixBis.Caption = "";
			}
			oLeihe.Close();
		}
		// Both record sets are closed on either branch, oLeihe inside the block and oRS here.
		oRS.Close();

		// These two calls go to oServer, not to oMedien, and their results decide in the
		// constructor whether the Kurzbeschreibung and Inhaltsangabe buttons stay enabled.
		cKurzbeschreibung = AsString(oServer.GetMedienKurzbeschreibung(cMNUMMER));
		cInhalt = AsString(oServer.GetMedienInhalt(cMNUMMER));

		// The path is plain concatenation: a global of "Fotos\" and MNUMMER "4711" give
		// "Fotos\4711.jpg", so the folder setting has to end with a separator.
		string cCover = AsString(brirevex.Functions.GetGlobal(m._dir_medienfotos)) + cMNUMMER + ".jpg";
		// When the file does not exist, the image control keeps the content it was created with.
		if (File(cCover))
		{
			oDCccImage.FileName = cCover;
		}
	}

	// Feldinhalt als Text: Datum als Datum, NIL (NULL) als ""
	private static string Wert(Xs2Ado.AdoRecordSet oRS, string cFeld)
	{
		// A NIL field (NULL in the data) gives "" instead of text; any other value is trimmed,
		// e.g. "  Roman " becomes "Roman", and a date takes the runtime date format of DToC.
		__Usual u = oRS.FieldGet(new __Symbol(cFeld));
		if (u.IsNil)
		{
			return "";
		}
		return AllTrim(u.IsDate ? DToC((__Date)u) : AsString(u));
	}

}
}
