/*
 * Builds the loan desk's right and top panes in code, shows the reader-number field's edit hint as
 * a tooltip, and registers the hyperlabels of four loan desk menu commands. The right pane stacks
 * a number field with its OK button above a column of command buttons. The top pane holds reader
 * details on the left, loan counts in the middle and medium details on the right, plus a receipt
 * check box and two animation controls. Both panes set their size and then call PostInit with the
 * owner argument their base constructor received.
 */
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
		// Ids run from 200 to 215 in this pane and from 300 to 322 in the top pane.
		oDCfixBNummerText = new FixedText(this, 200, new Point(8, 8), new Dimension(140, 16), "B.-Nr./Nachname");
		oDCfixBNummerText.HyperLabel = new HyperLabel(new __Symbol("fixBNummerText"), "B.-Nr./Nachname", "", "");
		oDCsleBNummer = new SLEBNUMMER(this, 201, new Point(8, 26), new Dimension(110, 22));
		oDCsleBNummer.HyperLabel = new HyperLabel(new __Symbol("sleBNummer"), "", "Ausweis- bzw. Mediennummer", "");
		// Judging by the values, Dialoghilfe.Knopf takes owner, id, x, y, name, caption, width and
		// height; the OK button sits at 120, right of the field (8 + 110 + 2).
		oCCpshBOK = Dialoghilfe.Knopf(this, 202, 120, 26, "pshBOk", "OK", 28, 22);
		oCCpshBenutzerMedium = Dialoghilfe.Knopf(this, 203, 8, 52, "pshBenutzerMedium", "Benutzer/Medium", 140, 22);
		// Buttons follow every 26 px (80, 106, 132 …); larger gaps before Konto (210 → 242) and
		// before Schließen (346 → 380) set those buttons apart.
		oCCpshAusleihe = Dialoghilfe.Knopf(this, 204, 8, 80, "pshAusleihe", "&Ausleihe", 140, 22);
		oCCpshRueckgabe = Dialoghilfe.Knopf(this, 205, 8, 106, "pshRueckgabe", "&Rückgabe", 140, 22);
		oCCpshVerlaengerungMedium = Dialoghilfe.Knopf(this, 206, 8, 132, "pshVerlaengerungMedium", "Verlängerung &Medium", 140, 22);
		oCCpshVerlaengerungBenutzer = Dialoghilfe.Knopf(this, 207, 8, 158, "pshVerlaengerungBenutzer", "Verlängerung &Benutzer", 140, 22);
		oCCpshAllesVerlaengern = Dialoghilfe.Knopf(this, 208, 8, 184, "pshAllesVerlaengern", "Alles verlängern (F9)", 140, 22);
		oCCpshVormerkung = Dialoghilfe.Knopf(this, 209, 8, 210, "pshVormerkung", "&Vormerkung", 140, 22);
		oCCpshKonto = Dialoghilfe.Knopf(this, 210, 8, 242, "pshKonto", "&Konto", 140, 22);
		oCCpshBenutzerKartei = Dialoghilfe.Knopf(this, 211, 8, 268, "pshBenutzerKartei", "Benutzerkartei", 140, 22);
		oCCpshMedienkartei = Dialoghilfe.Knopf(this, 212, 8, 294, "pshMedienkartei", "Medienkartei", 140, 22);
		oCCpshDruckeListe = Dialoghilfe.Knopf(this, 213, 8, 320, "pshDruckeListe", "Leihliste drucken", 140, 22);
		oCCpshQuittungsbon = Dialoghilfe.Knopf(this, 214, 8, 346, "pshQuittungsbon", "Quittung drucken", 140, 22);
		oCCpshSchliessen = Dialoghilfe.Knopf(this, 215, 8, 380, "pshSchliessen", "Schließen", 140, 22);
		// 155 × 420 holds the whole column: the last button ends at 380 + 22 = 402.
		this.Size = new Dimension(155, 420);
		// PostInit runs once all controls exist and gets the owner the base got, or NIL without
		// arguments.
		this.PostInit(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
	}
}

public partial class panLeihverkehrTop
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public panLeihverkehrTop(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "panLeihverkehrTop", false)
	{
		// Dialoghilfe.Benannt attaches the given name, and where a third argument is given that
		// caption too, to each fixStandard; the reader and medium fields therefore start empty.
		oDCfixBenName = Dialoghilfe.Benannt(new fixStandard(this, 300, Dialoghilfe.Punkt(8, 4), Dialoghilfe.Groesse(260, 16), ""), "fixBenName");
		oDCfixBenStrasse = Dialoghilfe.Benannt(new fixStandard(this, 301, Dialoghilfe.Punkt(8, 22), Dialoghilfe.Groesse(260, 16), ""), "fixBenStrasse");
		oDCfixBenStadt = Dialoghilfe.Benannt(new fixStandard(this, 302, Dialoghilfe.Punkt(8, 40), Dialoghilfe.Groesse(260, 16), ""), "fixBenStadt");
		oDCfixBenGebDat = Dialoghilfe.Benannt(new fixStandard(this, 303, Dialoghilfe.Punkt(8, 58), Dialoghilfe.Groesse(120, 16), ""), "fixBenGebDat");
		oDCfixBenNummer = Dialoghilfe.Benannt(new fixStandard(this, 304, Dialoghilfe.Punkt(136, 58), Dialoghilfe.Groesse(130, 16), ""), "fixBenNummer");
		oDCfixKlasse = Dialoghilfe.Benannt(new fixStandard(this, 305, Dialoghilfe.Punkt(8, 76), Dialoghilfe.Groesse(260, 16), ""), "fixKlasse");
		oDCfixBemerkung = Dialoghilfe.Benannt(new fixStandard(this, 306, Dialoghilfe.Punkt(8, 94), Dialoghilfe.Groesse(260, 16), ""), "fixBemerkung");
		// The middle column pairs a caption at x 280 with its value at x 372, in rows 18 px apart
		// (4, 22, 40).
		oDCfixAusgeliehenTxt = Dialoghilfe.Benannt(new fixStandard(this, 307, Dialoghilfe.Punkt(280, 4), Dialoghilfe.Groesse(90, 16), "Ausgeliehen:"), "fixAusgeliehenTxt", "Ausgeliehen:");
		oDCfixAusgeliehen = Dialoghilfe.Benannt(new fixStandard(this, 308, Dialoghilfe.Punkt(372, 4), Dialoghilfe.Groesse(40, 16), ""), "fixAusgeliehen");
		oDCfixAbgelaufenTxt = Dialoghilfe.Benannt(new fixStandard(this, 309, Dialoghilfe.Punkt(280, 22), Dialoghilfe.Groesse(90, 16), "Überfällig:"), "fixAbgelaufenTxt", "Überfällig:");
		oDCfixAbgelaufen = Dialoghilfe.Benannt(new fixStandard(this, 310, Dialoghilfe.Punkt(372, 22), Dialoghilfe.Groesse(40, 16), ""), "fixAbgelaufen");
		oDCfixKontoTxt = Dialoghilfe.Benannt(new fixStandard(this, 311, Dialoghilfe.Punkt(280, 40), Dialoghilfe.Groesse(90, 16), "Konto:"), "fixKontoTxt", "Konto:");
		oDCfixKonto = Dialoghilfe.Benannt(new fixStandard(this, 312, Dialoghilfe.Punkt(372, 40), Dialoghilfe.Groesse(90, 16), ""), "fixKonto");
		oDCfixMedTitel = Dialoghilfe.Benannt(new fixStandard(this, 313, Dialoghilfe.Punkt(480, 4), Dialoghilfe.Groesse(300, 16), ""), "fixMedTitel");
		oDCfixMedAutor = Dialoghilfe.Benannt(new fixStandard(this, 314, Dialoghilfe.Punkt(480, 22), Dialoghilfe.Groesse(300, 16), ""), "fixMedAutor");
		oDCfixMedNummer = Dialoghilfe.Benannt(new fixStandard(this, 315, Dialoghilfe.Punkt(480, 40), Dialoghilfe.Groesse(140, 16), ""), "fixMedNummer");
		oDCfixFaelligAm = Dialoghilfe.Benannt(new fixStandard(this, 316, Dialoghilfe.Punkt(480, 58), Dialoghilfe.Groesse(200, 16), ""), "fixFaelligAm");
		oDCfixMessage = Dialoghilfe.Benannt(new fixStandard(this, 317, Dialoghilfe.Punkt(280, 76), Dialoghilfe.Groesse(500, 16), ""), "fixMessage");
		// txtAvi and both animation controls share the point 780, 76, so they occupy one spot.
		oDCtxtAvi = Dialoghilfe.Benannt(new fixStandard(this, 318, Dialoghilfe.Punkt(780, 76), Dialoghilfe.Groesse(10, 16), ""), "txtAvi");
		oDCchkBeleg = new CheckBox(this, 319, new Point(280, 94), new Dimension(160, 18), "Quittung");
		oDCchkBeleg.HyperLabel = new HyperLabel(new __Symbol("chkBeleg"), "Quittung", "", "");
		// A 1 × 1 text at 800, 4; the two ccImage objects below are created without owner or
		// position.
		oDCbmpBenutzerPoint = new FixedText(this, 320, new Point(800, 4), new Dimension(1, 1), "");
		oDCbmpBenutzer = new ccImage();
		oDCccImage = new ccImage();
		oAVIControl = new AnimationControl(this, 321, new Point(780, 76), new Dimension(32, 32), "");
		oAVIControl.HyperLabel = new HyperLabel(new __Symbol("AVIControl"), "", "", "");
		oAVIControlGruen = new AnimationControl(this, 322, new Point(780, 76), new Dimension(32, 32), "");
		oAVIControlGruen.HyperLabel = new HyperLabel(new __Symbol("AVIControlGruen"), "", "", "");
		// 900 × 115 covers the lowest control: the check box ends at 94 + 18 = 112, and the
		// animation controls end at 76 + 32 = 108.
		this.Size = new Dimension(900, 115);
		this.PostInit(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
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
		// Title and text are joined by a colon and a blank, so ("Hinweis", "Nummer unbekannt", …)
		// gives "Hinweis: Nummer unbekannt"; the method then returns true.
		this.ToolTipText = cTitel + ": " + cText;
		return true;
	}
}

public partial class menLeihverkehr
{
	/// <summary>
	/// The menu is built without an owner; the constructor only attaches hyperlabels to four item
	/// ids.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public menLeihverkehr(params __Usual[] args) : base()
	{
		// RegisterItem ties each command id to a HyperLabel whose symbol names the command and
		// whose third text is its description; each id must match the id of its menu item.
		this.RegisterItem(24300, new VO.HyperLabel(new __Symbol("RueckgabeAusListView"), "&Rückgabe", "Markierte Medien zurückgeben", ""));
		this.RegisterItem(24301, new VO.HyperLabel(new __Symbol("VerlaengernBis"), "&Verlängern bis...", "Markierte Medien bis zu einem Datum verlängern", ""));
		this.RegisterItem(24302, new VO.HyperLabel(new __Symbol("VormerkungLoeschen"), "Vormerkung &löschen", "Markierte Vormerkung löschen", ""));
		this.RegisterItem(15004, new VO.HyperLabel(new __Symbol("AufDauerausleiheSetzen"), "Auf &Dauerausleihe setzen", "Markiertes Medium auf Dauerausleihe setzen bzw. zurück", ""));
	}
}
