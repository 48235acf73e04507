/*
 * Builds the controls of two media-record tab pages (reservations and loan history) and of the
 * RFID test dialog, each inside its constructor, at fixed positions and with control IDs counted
 * up from 100. Named controls get HyperLabels carrying their symbol names. Both list pages define
 * their columns through the shared Spalten helper, so their column layouts are written the same
 * way. The RFID dialog also opens its reader while it is being built and shows the outcome in its
 * status field.
 */
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

// Init of the media record's pages "Vormerkungen" and "Leihhistorie" (with the columns of their lists) and of the RFID
// test dialog: the controls their methods use.
public partial class tabVormerkungenMedium
{
	/// <summary>
	/// Only oWindow and iCtlID, or NIL when they are missing, reach the base constructor.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabVormerkungenMedium(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, args != null && args.Length > 1 ? args[1] : __Usual._NIL)
	{
		oDCFixedText2 = new FixedText(this, 100, new Point(8, 8), new Dimension(300, 16), "Vormerkungen für dieses Medium:");
		// The numeric style value is passed through unchanged, and the history list below uses the
		// same value.
		oDClivVormerkungen = new livVormerkungen(this, 101, new Point(8, 28), new Dimension(560, 260), 1082163721);
		oDClivVormerkungen.HyperLabel = new HyperLabel(new __Symbol("livVormerkungen"), "", "", "");
		// Arguments come in triples of symbol name, caption and width, so these 15 values give
		// five columns.
		Spalten(oDClivVormerkungen, "LVC_BNUMMER", "Benutzernr.", 12, "LVC_NACHNAME", "Nachname", 20, "LVC_VORNAME", "Vorname", 16,
			"LVC_VORMERKDATUM", "Vorgemerkt am", 12, "LVC_STATUS", "Status", 12);
		// The button sits under the list, which starts at y 28 with height 260 and so ends at 288.
		oCCpshVormerkungLoeschen = new PushButton(this, 102, new Point(8, 296), new Dimension(160, 24), "Vormerkung &löschen");
		oCCpshVormerkungLoeschen.HyperLabel = new HyperLabel(new __Symbol("pshVormerkungLoeschen"), "Vormerkung &löschen", "", "");
	}

	// die Spalten einer Liste (je Name, Überschrift, Breite), deren Namen UpdateListView und pshVormerkungLoeschen lesen
	internal static void Spalten(ListView oListe, params object[] aSpalten)
	{
		// The loop steps by three and runs only while a full triple remains. With 15 values i
		// takes 0, 3, 6, 9 and 12, giving five columns. With 16 values the extra trailing name
		// adds no column.
		for (int i = 0; i + 2 < aSpalten.Length; i += 3)
		{
			// The casts expect each triple to be (string, string, int). Any other type in a slot
			// throws InvalidCastException.
			oListe.AddColumn(new ListViewColumn((int)aSpalten[i + 2], new HyperLabel(new __Symbol((string)aSpalten[i]), (string)aSpalten[i + 1])));
		}
	}
}

public partial class tabLeihhistorieMedium
{
	/// <summary>
	/// Unlike the reservations page, this page hands all of its arguments to the base constructor.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabLeihhistorieMedium(params __Usual[] args) : base(args)
	{
		oDCGroupBox2 = new GroupBox(this, 100, new Point(8, 8), new Dimension(560, 220), "Ausleihen dieses Mediums");
		oDClivMedienHistory = new livMedienHistory(this, 101, new Point(16, 28), new Dimension(540, 190), 1082163721);
		oDClivMedienHistory.HyperLabel = new HyperLabel(new __Symbol("livMedienHistory"), "", "", "");
		// Reuses the reservations page's helper. The first three columns have the same names as in
		// that list.
		tabVormerkungenMedium.Spalten(oDClivMedienHistory, "LVC_BNUMMER", "Benutzernr.", 12, "LVC_NACHNAME", "Nachname", 20, "LVC_VORNAME", "Vorname", 16,
			"LVC_ADATUM", "Ausgeliehen am", 12, "LVC_FRIST", "Rückgabe", 12);
		oDCGroupBox4 = new GroupBox(this, 102, new Point(8, 236), new Dimension(270, 70), "Ausleihhäufigkeit");
		oDCFixedText5 = new FixedText(this, 103, new Point(16, 256), new Dimension(150, 16), "seit Jahresbeginn:");
		// LFREQ and LFREQ2 start empty and sit beside the "seit Jahresbeginn" and "insgesamt"
		// labels.
		oDCLFREQ = new FixedText(this, 104, new Point(170, 256), new Dimension(60, 16), "");
		oDCLFREQ.HyperLabel = new HyperLabel(new __Symbol("LFREQ"), "", "", "");
		oDCFixedText6 = new FixedText(this, 105, new Point(16, 276), new Dimension(150, 16), "insgesamt:");
		oDCLFREQ2 = new FixedText(this, 106, new Point(170, 276), new Dimension(60, 16), "");
		oDCLFREQ2.HyperLabel = new HyperLabel(new __Symbol("LFREQ2"), "", "", "");
		oDCGroupBox5 = new GroupBox(this, 107, new Point(290, 236), new Dimension(278, 140), "Ausleihen je Jahr");
		oDCFixedText1 = new FixedText(this, 108, new Point(298, 256), new Dimension(260, 16), "");
		oDCFixedText2 = new FixedText(this, 109, new Point(16, 316), new Dimension(260, 16), "");
		// The browser sits inside the "Ausleihen je Jahr" box, below the empty text line at its
		// top.
		oDCbrwJahreszahlen = new psBBrowser(this, 110, new Point(298, 276), new Dimension(260, 92));
	}
}

public partial class dlgRFIDInterface
{
	/// <summary>
	/// Takes only the owner, which the base receives together with the dialog's name and TRUE.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgRFIDInterface(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "dlgRFIDInterface", true)
	{
		this.Caption = "RFID-Schnittstelle";
		oDCGroupBox1 = new GroupBox(this, 100, new Point(8, 8), new Dimension(330, 110), "Nummer schreiben");
		oCCrdbMedien = new RadioButton(this, 101, new Point(16, 28), new Dimension(100, 20), "Medium");
		oCCrdbMedien.HyperLabel = new HyperLabel(new __Symbol("rdbMedien"), "Medium", "", "");
		oCCrdbBenutzer = new RadioButton(this, 102, new Point(120, 28), new Dimension(100, 20), "Benutzer");
		oCCrdbBenutzer.HyperLabel = new HyperLabel(new __Symbol("rdbBenutzer"), "Benutzer", "", "");
		oDCfixNummer = new FixedText(this, 103, new Point(16, 54), new Dimension(110, 16), "Mediennummer");
		oDCsleNummer = new sleStandard(this, 104, new Point(130, 52), new Dimension(120, 22));
		oDCsleNummer.HyperLabel = new HyperLabel(new __Symbol("sleNummer"), "", "", "");
		oCCpshSchreiben = Dialoghilfe.Knopf(this, 105, 16, 84, "pshSchreiben", "&Schreiben", 150);
		oDCGroupBox2 = new GroupBox(this, 106, new Point(8, 124), new Dimension(330, 60), "Status");
		oDCFixedText5 = new FixedText(this, 107, new Point(16, 142), new Dimension(60, 16), "Status:");
		oDCfixStatus = new FixedText(this, 108, new Point(80, 142), new Dimension(250, 16), "");
		oDCFixedText6 = new FixedText(this, 109, new Point(16, 160), new Dimension(60, 16), "Leser:");
		oDCfixBeschreibung = new FixedText(this, 110, new Point(80, 160), new Dimension(250, 16), "");
		oDCbmpRFID = new FixedBitmap(this, 111, new Point(300, 8), new Dimension(32, 32), "");
		oCCpshWasLiegt = Dialoghilfe.Knopf(this, 112, 350, 8, "pshWasLiegt", "Was liegt?", 150);
		oCCpshWievielLiegt = Dialoghilfe.Knopf(this, 113, 350, 36, "pshWievielLiegt", "Wie viel liegt?", 150);
		oCCpshWelcheNummerLiegt = Dialoghilfe.Knopf(this, 114, 350, 64, "pshWelcheNummerLiegt", "Welche Nummer liegt?", 150);
		oCCpshAuto = Dialoghilfe.Knopf(this, 115, 350, 92, "pshAuto", "Automatik", 150);
		oCCpshCheckout = Dialoghilfe.Knopf(this, 116, 350, 120, "pshCheckout", "Checkout", 150);
		oCCpshCheckin = Dialoghilfe.Knopf(this, 117, 350, 148, "pshCheckin", "Checkin", 150);
		oDCmleCommands = new MultiLineEdit(this, 118, new Point(8, 192), new Dimension(492, 160));
		oDCmleCommands.HyperLabel = new HyperLabel(new __Symbol("mleCommands"), "", "", "");
		oDCchkDebugModus = new CheckBox(this, 119, new Point(8, 360), new Dimension(120, 20), "Debug-Modus");
		oDCchkDebugModus.HyperLabel = new HyperLabel(new __Symbol("chkDebugModus"), "Debug-Modus", "", "");
		oCCpshClear = Dialoghilfe.Knopf(this, 120, 196, 358, "pshClear", "Leeren", 150);
		oCCpshSchliessen = Dialoghilfe.Knopf(this, 121, 350, 358, "pshSchliessen", "Schließen", 150);
		// "Medium" is preselected, which matches the "Mediennummer" label and the media-number
		// picture set on the edit field on the next line.
		oCCrdbMedien.Pressed = true;
		oDCsleNummer.Picture = brirevex.Functions.GetGlobal(new __Symbol("MNUMMERFORMAT"));

		// The reader is opened only after all controls exist, because the result is written into
		// fixStatus. The dialog is built either way, and only the status text shows whether
		// opening failed.
		oReader = new rfidReader();
		if ((bool)oReader.oeffneLeser())
		{
			oDCfixStatus.CurrentText = "Leser geöffnet";
		}
		else
		{
			oDCfixStatus.CurrentText = "Leser lässt sich nicht öffnen";
		}
	}
}
