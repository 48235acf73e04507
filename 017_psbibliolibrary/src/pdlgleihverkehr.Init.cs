using VO;
using XSharp;
using XSharp.Internal;

// Init of the loan desk's panes: the buttons on the right (a button calls the loan desk's method of its name) and the
// reader/medium details on top.
public partial class panLeihverkehrRight
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public panLeihverkehrRight(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "panLeihverkehrRight", false)
	{
		oDCfixBNummerText = new FixedText(this, 200, new Point(8, 8), new Dimension(140, 16), "B.-Nr./Nachname");
		oDCfixBNummerText.HyperLabel = new HyperLabel(new __Symbol("fixBNummerText"), "B.-Nr./Nachname", "", "");
		oDCsleBNummer = new SLEBNUMMER(this, 201, new Point(8, 26), new Dimension(110, 22));
		oDCsleBNummer.HyperLabel = new HyperLabel(new __Symbol("sleBNummer"), "", "Ausweis- bzw. Mediennummer", "");
		oCCpshBOK = Knopf(202, 120, 26, 28, "pshBOk", "OK");
		oCCpshBenutzerMedium = Knopf(203, 8, 52, 140, "pshBenutzerMedium", "Benutzer/Medium");
		oCCpshAusleihe = Knopf(204, 8, 80, 140, "pshAusleihe", "&Ausleihe");
		oCCpshRueckgabe = Knopf(205, 8, 106, 140, "pshRueckgabe", "&Rückgabe");
		oCCpshVerlaengerungMedium = Knopf(206, 8, 132, 140, "pshVerlaengerungMedium", "Verlängerung &Medium");
		oCCpshVerlaengerungBenutzer = Knopf(207, 8, 158, 140, "pshVerlaengerungBenutzer", "Verlängerung &Benutzer");
		oCCpshAllesVerlaengern = Knopf(208, 8, 184, 140, "pshAllesVerlaengern", "Alles verlängern (F9)");
		oCCpshVormerkung = Knopf(209, 8, 210, 140, "pshVormerkung", "&Vormerkung");
		oCCpshKonto = Knopf(210, 8, 242, 140, "pshKonto", "&Konto");
		oCCpshBenutzerKartei = Knopf(211, 8, 268, 140, "pshBenutzerKartei", "Benutzerkartei");
		oCCpshMedienkartei = Knopf(212, 8, 294, 140, "pshMedienkartei", "Medienkartei");
		oCCpshDruckeListe = Knopf(213, 8, 320, 140, "pshDruckeListe", "Leihliste drucken");
		oCCpshQuittungsbon = Knopf(214, 8, 346, 140, "pshQuittungsbon", "Quittung drucken");
		oCCpshSchliessen = Knopf(215, 8, 380, 140, "pshSchliessen", "Schließen");
		this.Size = new Dimension(155, 420);
		this.PostInit(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
	}

	private PushButton Knopf(int nId, int x, int y, int nBreite, string cName, string cText)
	{
		var oKnopf = new PushButton(this, nId, new Point(x, y), new Dimension(nBreite, 22), cText);
		oKnopf.HyperLabel = new HyperLabel(new __Symbol(cName), cText, "", "");
		return oKnopf;
	}
}

public partial class panLeihverkehrTop
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public panLeihverkehrTop(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "panLeihverkehrTop", false)
	{
		oDCfixBenName = Text(300, 8, 4, 260, "fixBenName");
		oDCfixBenStrasse = Text(301, 8, 22, 260, "fixBenStrasse");
		oDCfixBenStadt = Text(302, 8, 40, 260, "fixBenStadt");
		oDCfixBenGebDat = Text(303, 8, 58, 120, "fixBenGebDat");
		oDCfixBenNummer = Text(304, 136, 58, 130, "fixBenNummer");
		oDCfixKlasse = Text(305, 8, 76, 260, "fixKlasse");
		oDCfixBemerkung = Text(306, 8, 94, 260, "fixBemerkung");
		oDCfixAusgeliehenTxt = Text(307, 280, 4, 90, "fixAusgeliehenTxt", "Ausgeliehen:");
		oDCfixAusgeliehen = Text(308, 372, 4, 40, "fixAusgeliehen");
		oDCfixAbgelaufenTxt = Text(309, 280, 22, 90, "fixAbgelaufenTxt", "Überfällig:");
		oDCfixAbgelaufen = Text(310, 372, 22, 40, "fixAbgelaufen");
		oDCfixKontoTxt = Text(311, 280, 40, 90, "fixKontoTxt", "Konto:");
		oDCfixKonto = Text(312, 372, 40, 90, "fixKonto");
		oDCfixMedTitel = Text(313, 480, 4, 300, "fixMedTitel");
		oDCfixMedAutor = Text(314, 480, 22, 300, "fixMedAutor");
		oDCfixMedNummer = Text(315, 480, 40, 140, "fixMedNummer");
		oDCfixFaelligAm = Text(316, 480, 58, 200, "fixFaelligAm");
		oDCfixMessage = Text(317, 280, 76, 500, "fixMessage");
		oDCtxtAvi = Text(318, 780, 76, 10, "txtAvi");
		oDCchkBeleg = new CheckBox(this, 319, new Point(280, 94), new Dimension(160, 18), "Quittung");
		oDCchkBeleg.HyperLabel = new HyperLabel(new __Symbol("chkBeleg"), "Quittung", "", "");
		oDCbmpBenutzerPoint = new FixedText(this, 320, new Point(800, 4), new Dimension(1, 1), "");
		oDCbmpBenutzer = new ccImage();
		oDCccImage = new ccImage();
		oAVIControl = new AnimationControl(this, 321, new Point(780, 76), new Dimension(32, 32), "");
		oAVIControl.HyperLabel = new HyperLabel(new __Symbol("AVIControl"), "", "", "");
		oAVIControlGruen = new AnimationControl(this, 322, new Point(780, 76), new Dimension(32, 32), "");
		oAVIControlGruen.HyperLabel = new HyperLabel(new __Symbol("AVIControlGruen"), "", "", "");
		this.Size = new Dimension(900, 115);
		this.PostInit(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
	}

	private fixStandard Text(int nId, int x, int y, int nBreite, string cName, string cText = "")
	{
		var oText = new fixStandard(this, nId, new Point(x, y), new Dimension(nBreite, 16), cText);
		oText.HyperLabel = new HyperLabel(new __Symbol(cName), cText, "", "");
		return oText;
	}
}

public partial class SLEBNUMMER
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public SLEBNUMMER(params __Usual[] args) : base(args)
	{
	}

	// Edit-Hinweis (EM_SHOWBALLOONTIP): hier der Tooltip des Eingabefelds
	public virtual __Usual ShowEditBalloonTip(string cTitel, string cText, int nIcon)
	{
		this.ToolTipText = cTitel + ": " + cText;
		return true;
	}
}

public partial class menLeihverkehr
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public menLeihverkehr(params __Usual[] args) : base()
	{
		this.RegisterItem(24300, new VO.HyperLabel(new __Symbol("RueckgabeAusListView"), "&Rückgabe", "Markierte Medien zurückgeben", ""));
		this.RegisterItem(24301, new VO.HyperLabel(new __Symbol("VerlaengernBis"), "&Verlängern bis...", "Markierte Medien bis zu einem Datum verlängern", ""));
		this.RegisterItem(24302, new VO.HyperLabel(new __Symbol("VormerkungLoeschen"), "Vormerkung &löschen", "Markierte Vormerkung löschen", ""));
		this.RegisterItem(15004, new VO.HyperLabel(new __Symbol("AufDauerausleiheSetzen"), "Auf &Dauerausleihe setzen", "Markiertes Medium auf Dauerausleihe setzen bzw. zurück", ""));
	}
}
