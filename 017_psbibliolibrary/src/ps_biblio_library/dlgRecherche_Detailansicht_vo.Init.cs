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
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "oServer" })]
	public dlgRecherche_Detailansicht_vo(params __Usual[] args) : base(K017.A(args, 0), "dlgRecherche_Detailansicht_vo", false)
	{
		oServer = __Usual.ToObject(K017.A(args, 1)) as psAdoServer;

		oDCfixBlueSpace = Feld("fixBlueSpace", 100, 0, 0, 620, 8, "");
		oDCfixWhiteSpace = Feld("fixWhiteSpace", 101, 0, 8, 620, 8, "");
		oDCtext0 = Feld("text0", 102, 8, 24, 110, 20, "Titel:");
		oDCfixTitel = Feld("fixTitel", 103, 120, 24, 340, 20, "");
		oDCfixAutor12 = Feld("fixAutor12", 104, 8, 46, 110, 20, "Zusatz:");
		oDCfixZusatz = Feld("fixZusatz", 105, 120, 46, 340, 20, "");
		oDCfixAutor1 = Feld("fixAutor1", 106, 8, 68, 110, 20, "Autor:");
		oDCfixAutor = Feld("fixAutor", 107, 120, 68, 340, 20, "");
		oDCfixAutor2 = Feld("fixAutor2", 108, 8, 90, 110, 20, "Verlag:");
		oDCfixVerlag = Feld("fixVerlag", 109, 120, 90, 340, 20, "");
		oDCfixAutor11 = Feld("fixAutor11", 110, 8, 112, 110, 20, "Erscheinungsjahr:");
		oDCfixEJahr = Feld("fixEJahr", 111, 120, 112, 340, 20, "");
		oDCfixAutor3 = Feld("fixAutor3", 112, 8, 134, 110, 20, "Umfang:");
		oDCfixUmfang = Feld("fixUmfang", 113, 120, 134, 340, 20, "");
		oDCfixAutor4 = Feld("fixAutor4", 114, 8, 156, 110, 20, "ISBN:");
		oDCfixISBN = Feld("fixISBN", 115, 120, 156, 340, 20, "");
		oDCfixAutor5 = Feld("fixAutor5", 116, 8, 178, 110, 20, "Signatur:");
		oDCfixSignatur = Feld("fixSignatur", 117, 120, 178, 340, 20, "");
		oDCfixAutor6 = Feld("fixAutor6", 118, 8, 200, 110, 20, "Sachgruppe:");
		oDCfixSachgruppe = Feld("fixSachgruppe", 119, 120, 200, 340, 20, "");
		oDCfixAutor10 = Feld("fixAutor10", 120, 8, 222, 110, 20, "Statistikgruppe:");
		oDCfixStatistikGruppe = Feld("fixStatistikGruppe", 121, 120, 222, 340, 20, "");
		oDCfixAutor7 = Feld("fixAutor7", 122, 8, 244, 110, 20, "Medientyp:");
		oDCfixMedientyp = Feld("fixMedientyp", 123, 120, 244, 340, 20, "");
		oDCfixAutor8 = Feld("fixAutor8", 124, 8, 266, 110, 20, "Zweigstelle:");
		oDCfixZweigstelle = Feld("fixZweigstelle", 125, 120, 266, 340, 20, "");
		oDCfixAutor9 = Feld("fixAutor9", 126, 8, 288, 110, 20, "Standort:");
		oDCfixStandort = Feld("fixStandort", 127, 120, 288, 340, 20, "");
		oDCfixFixBis = Feld("fixFixBis", 128, 8, 310, 110, 20, "Status:");
		oDCfixStatus = Feld("fixStatus", 129, 120, 310, 150, 20, "");
		oDCfixBis = Feld("fixBis", 130, 280, 310, 180, 20, "");

		oDCccImage = new ccImage(this, 131, new Point(476, 24), new Dimension(136, 190));
		oDCccImage.HyperLabel = new HyperLabel(new __Symbol("ccImage"), "", "", "");

		oCCpshWerHat = Knopf("pshWerHat", 132, 8, 344, "&Wer hat?");
		oCCpshKurzbeschreibung = Knopf("pshKurzbeschreibung", 133, 124, 344, "&Kurzbeschreibung");
		oCCpshInhaltsangabe = Knopf("pshInhaltsangabe", 134, 240, 344, "&Inhaltsangabe");
		oCCpshOK = Knopf("pshOK", 135, 504, 344, "OK");

		this.Caption = "Detailansicht";
		this.Size = new Dimension(628, 410);

		cMNUMMER = "";
		cKurzbeschreibung = "";
		cInhalt = "";
		if (oServer != null && !oServer.EoF)
		{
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
		dbMedien oMedien = oServer as dbMedien ?? new dbMedien("SELECT MNUMMER FROM medien WHERE 1=0");
		psAdoRecordSet oRS = (psAdoRecordSet)__Usual.ToObject(oMedien.getRecordSetWithAllInformation(cMNUMMER, false));
		if (!ReferenceEquals(oMedien, oServer))
		{
			oMedien.Close();
		}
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
			if (Wert(oRS, "AKT_AUSLEIHER") != "")
			{
				oDCfixStatus.Caption = "ausgeliehen";
				oDCfixBis.Caption = "bis " + Wert(oRS, "RDATUM");
			}
			else
			{
				oDCfixStatus.Caption = "verfügbar";
				oDCfixBis.Caption = "";
			}
		}
		oRS.Close();

		cKurzbeschreibung = AsString(oServer.GetMedienKurzbeschreibung(cMNUMMER));
		cInhalt = AsString(oServer.GetMedienInhalt(cMNUMMER));

		string cCover = AsString(brirevex.Functions.GetGlobal(m._dir_medienfotos)) + cMNUMMER + ".jpg";
		if (File(cCover))
		{
			oDCccImage.FileName = cCover;
		}
	}

	// Feldinhalt als Text: Datum als Datum, NIL (NULL) als ""
	private static string Wert(psAdoRecordSet oRS, string cFeld)
	{
		__Usual u = oRS.FieldGet(new __Symbol(cFeld));
		if (u.IsNil)
		{
			return "";
		}
		return AllTrim(u.IsDate ? DToC((__Date)u) : AsString(u));
	}

	private FixedText Feld(string cName, int nId, int x, int y, int nBreite, int nHoehe, string cText)
	{
		FixedText oFT = new FixedText(this, nId, new Point(x, y), new Dimension(nBreite, nHoehe), cText);
		oFT.HyperLabel = new HyperLabel(new __Symbol(cName), cText, "", "");
		return oFT;
	}

	private PushButton Knopf(string cName, int nId, int x, int y, string cText)
	{
		PushButton oPB = new PushButton(this, nId, new Point(x, y), new Dimension(108, 26), cText);
		oPB.HyperLabel = new HyperLabel(new __Symbol(cName), cText, "", "");
		return oPB;
	}

}
}
