/*
 * Builds the database connection dialog entirely in code: each control is created with a fixed ID,
 * position and HyperLabel, the window is sized, and then the controls are preset from the SQL_*
 * globals. The server list starts with the saved server name and three common local choices,
 * skipping blanks and names already listed. The database list comes from fillDatenbankCombo; if
 * that call fails, the failure is only logged, so the dialog still opens without a reachable
 * server. Once every field holds its preset, enableDisableDBFeld and enableDisablePasswortFelder
 * set which controls are enabled, and EditChange repeats the first of them while the database name
 * is being typed.
 */
using System;
using XSharp;
using VO;
using static brirevex.Functions;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

/// <summary>
/// Der Dialog zur Eingabe der Datenbankverbindung: Art des Servers (LocalDB / SQL-Server), Server, Datenbank
/// (Liste der Datenbanken, neue anlegen), Authentifizierung (1 = Windows, 2 = SQL-Server), Benutzer, Kennwort,
/// freie Verbindungszeichenfolge. Vorbelegt mit den aktuellen Verbindungsdaten (SQL_*-Globale).
/// </summary>
public unsafe partial class dlgEnterConnectionString_vo
{
	/// <summary>
	/// Only the first argument, the owner, is passed on; with no arguments the owner is NIL.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgEnterConnectionString_vo(params __Usual[] args) : base((args != null && args.Length > 0) ? args[0] : __Usual._NIL, "dlgEnterConnectionString", true)
	{
		this.Caption = "Verbindung zur Datenbank";

		oDCFixedBitmap2 = new FixedBitmap(this, 100, new Point(8, 8), new Dimension(48, 48));
		oDCFixedBitmap2.HyperLabel = new HyperLabel(new __Symbol("FixedBitmap2"), "", "", "");
		oDCfixCaption = new FixedText(this, 101, new Point(64, 8), new Dimension(420, 20), "Verbindung zur Datenbank");
		oDCfixCaption.HyperLabel = new HyperLabel(new __Symbol("fixCaption"), "", "", "");
		oDCfixBeschreibung = new FixedText(this, 102, new Point(64, 30), new Dimension(420, 34), "Bitte geben Sie an, mit welchem Datenbankserver und welcher Datenbank gearbeitet werden soll.");
		oDCfixBeschreibung.HyperLabel = new HyperLabel(new __Symbol("fixBeschreibung"), "", "", "");
		// A blank text covering the full 500-pixel width and the top 70 pixels, behind the bitmap
		// and the two caption texts.
		oDCfixWhiteSpace = new FixedText(this, 103, new Point(0, 0), new Dimension(500, 70), "");
		oDCfixWhiteSpace.HyperLabel = new HyperLabel(new __Symbol("fixWhiteSpace"), "", "", "");

		oDCGroupBox1 = new GroupBox(this, 110, new Point(8, 76), new Dimension(480, 110), "Server");
		oDCGroupBox1.HyperLabel = new HyperLabel(new __Symbol("GroupBox1"), "Server", "", "");
		oCCrdbLocalDB = new RadioButton(this, 111, new Point(20, 96), new Dimension(150, 20), "LocalDB");
		oCCrdbLocalDB.HyperLabel = new HyperLabel(new __Symbol("rdbLocalDB"), "LocalDB", "Lokale Datenbank auf diesem Rechner", "");
		oCCrdbSQLServer = new RadioButton(this, 112, new Point(180, 96), new Dimension(150, 20), "SQL-Server");
		oCCrdbSQLServer.HyperLabel = new HyperLabel(new __Symbol("rdbSQLServer"), "SQL-Server", "Datenbankserver im Netz", "");
		oDCFixedText1 = new FixedText(this, 113, new Point(20, 124), new Dimension(120, 20), "Server:");
		oDCFixedText1.HyperLabel = new HyperLabel(new __Symbol("FixedText1"), "", "", "");
		// The drop-down style keeps the field editable, so a server that is not in the list can be
		// typed in.
		oDCcmbDatenbankServer = new ComboBox(this, 114, new Point(150, 122), new Dimension(320, 120), 0x0042);	// CBS_DROPDOWN + CBS_AUTOHSCROLL
		oDCcmbDatenbankServer.HyperLabel = new HyperLabel(new __Symbol("cmbDatenbankServer"), "", "Name des Datenbankservers", "");
		oDCFixedText5 = new FixedText(this, 115, new Point(20, 152), new Dimension(120, 20), "Datenbank:");
		oDCFixedText5.HyperLabel = new HyperLabel(new __Symbol("FixedText5"), "", "", "");
		oDCcmbDatenbankName = new cmbDBName(this, 116, new Point(150, 150), new Dimension(200, 120), 0x0042);
		oDCcmbDatenbankName.HyperLabel = new HyperLabel(new __Symbol("cmbDatenbankName"), "", "Name der Datenbank", "");
		oCCpshDatenbankErstellen = new PushButton(this, 117, new Point(360, 148), new Dimension(110, 24), "Erstellen...");
		oCCpshDatenbankErstellen.HyperLabel = new HyperLabel(new __Symbol("pshDatenbankErstellen"), "Erstellen...", "Neue, leere Datenbank anlegen", "");

		oDCGroupBox2 = new GroupBox(this, 120, new Point(8, 192), new Dimension(480, 110), "Anmeldung");
		oDCGroupBox2.HyperLabel = new HyperLabel(new __Symbol("GroupBox2"), "Anmeldung", "", "");
		oDCFixedText6 = new FixedText(this, 121, new Point(20, 212), new Dimension(120, 20), "Authentifizierung:");
		oDCFixedText6.HyperLabel = new HyperLabel(new __Symbol("FixedText6"), "", "", "");
		// A drop-down list accepts only its own entries, so the authentication choice is always
		// item 1 or item 2.
		oDCcmbAuthentifizierung = new ComboBox(this, 122, new Point(150, 210), new Dimension(320, 80), 0x0003);	// CBS_DROPDOWNLIST
		oDCcmbAuthentifizierung.HyperLabel = new HyperLabel(new __Symbol("cmbAuthentifizierung"), "", "Art der Anmeldung am Server", "");
		oDCFixedText7 = new FixedText(this, 123, new Point(20, 240), new Dimension(120, 20), "Benutzername:");
		oDCFixedText7.HyperLabel = new HyperLabel(new __Symbol("FixedText7"), "", "", "");
		oDCsleSQLBenutzername = new sleSelnovio(this, 124, new Point(150, 238), new Dimension(200, 20));
		oDCsleSQLBenutzername.HyperLabel = new HyperLabel(new __Symbol("sleSQLBenutzername"), "", "Benutzername der SQL-Server-Anmeldung", "");
		oDCFixedText8 = new FixedText(this, 125, new Point(20, 268), new Dimension(120, 20), "Kennwort:");
		oDCFixedText8.HyperLabel = new HyperLabel(new __Symbol("FixedText8"), "", "", "");
		// The password style masks the typed characters.
		oDCsleSQLPasswort = new sleSelnovio(this, 126, new Point(150, 266), new Dimension(200, 20), 0x0020);	// ES_PASSWORD
		oDCsleSQLPasswort.HyperLabel = new HyperLabel(new __Symbol("sleSQLPasswort"), "", "Kennwort der SQL-Server-Anmeldung", "");

		oDCGroupBox3 = new GroupBox(this, 130, new Point(8, 308), new Dimension(480, 80), "Erweitert");
		oDCGroupBox3.HyperLabel = new HyperLabel(new __Symbol("GroupBox3"), "Erweitert", "", "");
		oDCFixedText9 = new FixedText(this, 131, new Point(20, 326), new Dimension(450, 20), "Eigene Verbindungszeichenfolge (ersetzt die Angaben oben):");
		oDCFixedText9.HyperLabel = new HyperLabel(new __Symbol("FixedText9"), "", "", "");
		// A free ADO connection string goes in this multi-line field; its label says it replaces
		// the settings above.
		oDCsleSQLString = new MultiLineEdit(this, 132, new Point(20, 346), new Dimension(450, 36));
		oDCsleSQLString.HyperLabel = new HyperLabel(new __Symbol("sleSQLString"), "", "Verbindungszeichenfolge (ADO)", "");

		oCCpshOK = new PushButton(this, 140, new Point(288, 398), new Dimension(96, 26), "OK");
		oCCpshOK.HyperLabel = new HyperLabel(new __Symbol("pshOK"), "OK", "Verbindung prüfen und speichern", "");
		oCCpshAbbrechen = new PushButton(this, 141, new Point(392, 398), new Dimension(96, 26), "Abbrechen");
		oCCpshAbbrechen.HyperLabel = new HyperLabel(new __Symbol("pshAbbrechen"), "Abbrechen", "", "");

		this.Size = new Dimension(500, 460);

		// Vorbelegung aus den aktuellen Verbindungsdaten
		if ((bool)GetGlobal(new __Symbol("SQL_VERWENDESQLSERVER")))
		{
			// Exactly one of the two radio buttons is pressed: SQL-Server when
			// SQL_VERWENDESQLSERVER is true, LocalDB otherwise.
			oCCrdbSQLServer.Pressed = true;
		}
		else
		{
			oCCrdbLocalDB.Pressed = true;
		}

		// GlobalString returns "" when the global is not a string, so the length test below also
		// covers an unset name.
		string cServer = GlobalString("SQL_SERVERNAME");
		foreach (string cEintrag in new[] { cServer, "127.0.0.1", "(localdb)\\MSSQLLocalDB", Environment.MachineName + "\\SQLEXPRESS" })
		{
			if (cEintrag.Length > 0 && (int)oDCcmbDatenbankServer.FindItem(cEintrag) == 0)
			{
				oDCcmbDatenbankServer.AddItem(cEintrag);
			}
		}
		// The saved name is shown even when it is empty, rather than the first list entry.
		oDCcmbDatenbankServer.CurrentText = cServer;

		oDCcmbAuthentifizierung.AddItem("Windows-Authentifizierung");
		oDCcmbAuthentifizierung.AddItem("SQL-Server-Authentifizierung");
		// Any SQL_AUTH_MODUS other than 2 selects item 1, Windows authentication; items count from
		// 1 in the order they were added.
		oDCcmbAuthentifizierung.CurrentItemNo = GetGlobal(new __Symbol("SQL_AUTH_MODUS")) == 2 ? 2 : 1;
		oDCsleSQLBenutzername.CurrentText = GlobalString("SQL_BENUTZERNAME");
		oDCsleSQLPasswort.CurrentText = GlobalString("SQL_PASSWORT");
		oDCsleSQLString.CurrentText = GlobalString("SQL_ALTERNATIVERCONNECTIONSTRING");

		// die Datenbanken des Servers; ohne Verbindung bleibt die Liste leer
		try
		{
			// Reaching the server can throw here; the exception is caught and logged, and the
			// database list stays empty.
			this.fillDatenbankCombo();
		}
		catch (Exception e)
		{
			c.Functions.logWrite("dlgEnterConnectionString: keine Datenbankliste: " + e.Message);
		}
		// The database name is set after the list is filled, so a saved name that is missing from
		// the list still shows as text.
		oDCcmbDatenbankName.CurrentText = GlobalString("SQL_DATENBANKNAME");
		// Both enable steps run last because they depend on the values preset above.
		this.enableDisableDBFeld();
		this.enableDisablePasswortFelder();
	}

	/// <summary>
	/// Any non-string global, including NIL, yields "", so callers can use Length and CurrentText
	/// without further checks.
	/// </summary>
	private static string GlobalString(string cName)
	{
		__Usual u = GetGlobal(new __Symbol(cName));
		return IsString(u) ? (string)u : "";
	}

	/// <summary>Ein neuer Datenbankname gibt "Erstellen" frei, ein vorhandener sperrt es.</summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oControlEvent" })]
	public override __Usual EditChange(params __Usual[] args)
	{
		// The base handling runs first, for every control.
		base.EditChange(args);
		// The event's Control is read late-bound from the first argument and compared by reference
		// with the database combo. Edits in the server, user or password fields do not re-evaluate
		// the Erstellen button. The method always returns NIL.
		if (args != null && args.Length > 0 && ReferenceEquals(__Usual.ToObject(IVarGet(__Usual.ToObject(args[0]), "Control")), oDCcmbDatenbankName))
		{
			this.enableDisableDBFeld();
		}
		return __Usual._NIL;
	}
}
