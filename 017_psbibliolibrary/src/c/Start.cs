using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

namespace c
{
// Der Start von netOPAC (und ps-biblio): Einstellungen aus psbiblio_lokal.ini in globale Variablen, die ADO-Verbindung,
// das Anlegen und Nachführen der Datenbankstruktur (psbiblio_schema.sql), die Lizenz und die Mediencodes.
public static partial class Functions
{
	private static class StartSym
	{
		internal static readonly __Symbol PSBIBLIO_LOKAL_INI = new __Symbol("PSBIBLIO_LOKAL_INI");
		internal static readonly __Symbol SQL_SERVERNAME = new __Symbol("SQL_SERVERNAME");
		internal static readonly __Symbol SQL_DATENBANKNAME = new __Symbol("SQL_DATENBANKNAME");
		internal static readonly __Symbol SQL_BENUTZERNAME = new __Symbol("SQL_BENUTZERNAME");
		internal static readonly __Symbol SQL_PASSWORT = new __Symbol("SQL_PASSWORT");
		internal static readonly __Symbol SQL_AUTH_MODUS = new __Symbol("SQL_AUTH_MODUS");
		internal static readonly __Symbol SQL_VERWENDESQLSERVER = new __Symbol("SQL_VERWENDESQLSERVER");
		internal static readonly __Symbol SQL_ALTERNATIVERCONNECTIONSTRING = new __Symbol("SQL_ALTERNATIVERCONNECTIONSTRING");
		internal static readonly __Symbol ADOCONNECTION = new __Symbol("ADOCONNECTION");
		internal static readonly __Symbol LASTERROR = new __Symbol("LASTERROR");
		internal static readonly __Symbol DATADIR = new __Symbol("DATADIR");
		internal static readonly __Symbol DIR_MEDIA_PRG = new __Symbol("DIR_MEDIA_PRG");
		internal static readonly __Symbol DIR_MCODEPICS = new __Symbol("DIR_MCODEPICS");
		internal static readonly __Symbol DIR_MEDIENFOTOS = new __Symbol("DIR_MEDIENFOTOS");
		internal static readonly __Symbol DIR_TEMP = new __Symbol("DIR_TEMP");
		internal static readonly __Symbol USEFOTOINMBROWSER = new __Symbol("USEFOTOINMBROWSER");
		internal static readonly __Symbol ADOERRORLOGFILE = new __Symbol("ADOERRORLOGFILE");
		internal static readonly __Symbol ANWSTATUS = new __Symbol("ANWSTATUS");
		internal static readonly __Symbol ISTOPAC = new __Symbol("ISTOPAC");
		internal static readonly __Symbol RECHERCHE_TABIMVORDERGRUND = new __Symbol("RECHERCHE_TABIMVORDERGRUND");
		internal static readonly __Symbol LIZENZNEHMER = new __Symbol("LIZENZNEHMER");
		internal static readonly __Symbol LIZENZART = new __Symbol("LIZENZART");
		internal static readonly __Symbol FREISCHALTCODE = new __Symbol("FREISCHALTCODE");
		internal static readonly __Symbol AMC = new __Symbol("AMC");
	}

	// Name der Datei mit der Datenbankstruktur, neben der Bibliothek
	public const string SCHEMA_DATEI = "psbiblio_schema.sql";

	// ---------------------------------------------------------------- J1 Einstellungen

	/// <summary>
	/// Liest die Einstellungen aus [LOCAL_MACHINE] von psbiblio_lokal.ini im Arbeitsverzeichnis in die globalen
	/// Variablen: Verbindung (SQL_*), Verzeichnisse, Anzeige- und Rechercheeinstellungen. Haben sich die
	/// Verbindungsdaten geändert, wird die bestehende Verbindung (ADOCONNECTION) verworfen.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public static __Usual GetIniGlobals(params __Usual[] args)
	{
		brirevex.Functions.AddGlobal(StartSym.PSBIBLIO_LOKAL_INI, Path.Combine(System.IO.Directory.GetCurrentDirectory(), "psbiblio_lokal.ini"));

		// Verbindung; das Kennwort wird umgekehrt zu pshOK entschlüsselt
		string cServer = IniText("SQL_DATENBANKSERVER");
		string cDatenbank = IniText("SQL_DATENBANKNAME");
		string cBenutzer = IniText("SQL_BENUTZERNAME");
		string cPasswort = IniText("SQL_PASSWORT");
		if (cPasswort.Length > 0)
		{
			cPasswort = XSharp.VO.Functions.Crypt(AsString(ChrStringDec(cPasswort)), CRYPT_KEY);
		}
		int nAuthModus = (int)psQueryRTRegInt("SQL_AUTH_MODUS");
		bool lSQLServer = (int)psQueryRTRegInt("SQL_VerwendeServer") == 1;
		string cAlternativ = IniText("SQL_ALTERNATIVERCONNECTIONSTRING");

		if (!(GlobalText(StartSym.SQL_SERVERNAME) == cServer && GlobalText(StartSym.SQL_DATENBANKNAME) == cDatenbank
			&& GlobalText(StartSym.SQL_BENUTZERNAME) == cBenutzer && GlobalText(StartSym.SQL_PASSWORT) == cPasswort
			&& brirevex.Functions.GetGlobal(StartSym.SQL_AUTH_MODUS) == nAuthModus
			&& brirevex.Functions.GetGlobal(StartSym.SQL_VERWENDESQLSERVER) == lSQLServer
			&& GlobalText(StartSym.SQL_ALTERNATIVERCONNECTIONSTRING) == cAlternativ))
		{
			brirevex.Functions.AddGlobal(StartSym.ADOCONNECTION, __Usual._NIL);
		}
		brirevex.Functions.AddGlobal(StartSym.SQL_SERVERNAME, cServer);
		brirevex.Functions.AddGlobal(StartSym.SQL_DATENBANKNAME, cDatenbank);
		brirevex.Functions.AddGlobal(StartSym.SQL_BENUTZERNAME, cBenutzer);
		brirevex.Functions.AddGlobal(StartSym.SQL_PASSWORT, cPasswort);
		brirevex.Functions.AddGlobal(StartSym.SQL_AUTH_MODUS, nAuthModus);
		brirevex.Functions.AddGlobal(StartSym.SQL_VERWENDESQLSERVER, lSQLServer);
		brirevex.Functions.AddGlobal(StartSym.SQL_ALTERNATIVERCONNECTIONSTRING, cAlternativ);

		// Verzeichnisse (mit abschließendem Trenner; die Aufrufer hängen Dateinamen direkt an)
		string cDataDir = IniVerzeichnis("DATADIR", System.IO.Directory.GetCurrentDirectory());
		string cPrgDir = IniVerzeichnis("DIR_MEDIA_PRG", WorkDir());
		string cTempDir = IniVerzeichnis("DIR_TEMP", Path.GetTempPath());
		brirevex.Functions.AddGlobal(StartSym.DATADIR, cDataDir);
		brirevex.Functions.AddGlobal(StartSym.DIR_MEDIA_PRG, cPrgDir);
		brirevex.Functions.AddGlobal(new __Symbol("PRGDIR"), cPrgDir);
		brirevex.Functions.AddGlobal(StartSym.DIR_MCODEPICS, IniVerzeichnis("DIR_MCODEPICS", Path.Combine(cPrgDir, "pics", "mcode")));
		brirevex.Functions.AddGlobal(StartSym.DIR_MEDIENFOTOS, IniVerzeichnis("DIR_MEDIENFOTOS", Path.Combine(cDataDir, "medienfotos")));
		brirevex.Functions.AddGlobal(new __Symbol("DIR_BENUTZERFOTOS"), IniVerzeichnis("DIR_BENUTZERFOTOS", Path.Combine(cDataDir, "benutzerfotos")));
		brirevex.Functions.AddGlobal(StartSym.DIR_TEMP, cTempDir);
		brirevex.Functions.AddGlobal(new __Symbol("DIR_DRUCKVORLAGEN"), IniVerzeichnis("DIR_DRUCKVORLAGEN", Path.Combine(cPrgDir, "Druckvorlagen")).TrimEnd('\\', '/'));	// ohne Trenner: die Aufrufer hängen "\Leihlisten\…" an
		brirevex.Functions.AddGlobal(StartSym.ADOERRORLOGFILE, cTempDir + "adoerror.log");
		brirevex.Functions.AddGlobal(StartSym.USEFOTOINMBROWSER, (int)psQueryRTRegInt("USEFOTOINMBROWSER") == 1);
		brirevex.Functions.AddGlobal(new __Symbol("USEFOTOINMKARTEI"), (int)psQueryRTRegInt("USEFOTOINMKARTEI") == 1);	// Bild in der Medienkartei (dtaMedien:Notify)
		brirevex.Functions.AddGlobal(new __Symbol("USEFOTOINBKARTEI"), (int)psQueryRTRegInt("USEFOTOINBKARTEI") == 1);	// Bild in der Benutzerkartei (dtaBenutzer:Notify)
		brirevex.Functions.AddGlobal(new __Symbol("BRASAZO_GLOBAL_INI"), IniText("BRASAZO_GLOBAL_INI", cDataDir + "psbiblio_global.ini"));	// dtaMedien:pshBearbeiten merkt sich dort beim Speichern eines neuen Mediums LastMNUM
		brirevex.Functions.AddGlobal(m._psbiblio_global_ini, IniText("PSBIBLIO_GLOBAL_INI", cDataDir + "psbiblio_global.ini"));	// dbMedien/dbBenutzer lesen dort LastMNUM/LastBNUM
		brirevex.Functions.AddGlobal(m._bnummerformat, IniText("BNUMMERFORMAT", "9999999"));	// Picture der Benutzernummer
		brirevex.Functions.AddGlobal(m._mnummerformat, IniText("MNUMMERFORMAT", "99999999"));	// Picture der Mediennummer (Medienkartei)

		// der letzte Leser am Ausleihtisch (dlgNLeihverkehr setzt ihn): noch keiner
		if (IsNil(brirevex.Functions.GetGlobal(m._lastbnummer)))
		{
			brirevex.Functions.AddGlobal(m._lastbnummer, "");
		}

		// Anwenderstatus: im OPAC (und solange sich niemand angemeldet hat) nur lesen
		if (IsNil(brirevex.Functions.GetGlobal(StartSym.ANWSTATUS)) || brirevex.Functions.GetGlobal(StartSym.ISTOPAC) == true)
		{
			brirevex.Functions.AddGlobal(StartSym.ANWSTATUS, 1);
		}
		if (IsNil(brirevex.Functions.GetGlobal(m._username)))		// angemeldeter Anwender (Signatur der Bemerkungen, geae_durch): noch keiner
		{
			brirevex.Functions.AddGlobal(m._username, "");
		}

		// Voreinstellungen der Recherche (dlgRecherche:QueryClose schreibt sie zurück)
		brirevex.Functions.AddGlobal(StartSym.RECHERCHE_TABIMVORDERGRUND, IniText("Recherche_TabImVordergrund"));
		foreach (string cName in new[] { "Feld1", "Feld2", "Feld3", "Op1", "Op2", "Op3", "Bool1", "Bool2" })
		{
			brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_COMBO" + cName), psQueryRTRegInt("Recherche_Voreinstellung" + cName));
		}
		return __Usual._NIL;
	}

	// der Text eines Eintrags von psbiblio_lokal.ini, ohne ihn die Vorgabe
	private static string IniText(string cEintrag, string cVorgabe = "")
	{
		__Usual u = psQueryRTRegString(cEintrag);
		return IsString(u) && ((string)u).Length > 0 ? (string)u : cVorgabe;
	}

	private static string GlobalText(__Symbol sym)
	{
		__Usual u = brirevex.Functions.GetGlobal(sym);
		return IsString(u) ? (string)u : null;
	}

	private static string IniVerzeichnis(string cEintrag, string cVorgabe)
	{
		string cDir = IniText(cEintrag, cVorgabe);
		return cDir.EndsWith("\\") || cDir.EndsWith("/") ? cDir : cDir + Path.DirectorySeparatorChar;
	}

	// ---------------------------------------------------------------- J2 Verbindung

	/// <summary>
	/// Die ADO-Verbindung zur Datenbank: einmal geöffnet (Verbindungszeichenfolge von cCCallBack aus den SQL_*-Globalen),
	/// in ADOCONNECTION gehalten und als Standardverbindung von Xs2Ado angemeldet. NIL, wenn sie nicht zustande kommt;
	/// der Grund steht dann in LASTERROR.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public static __Usual getAdoConnection(params __Usual[] args)
	{
		if (__Usual.ToObject(brirevex.Functions.GetGlobal(StartSym.ADOCONNECTION)) is Xs2Ado.AdoConnection oVorhanden && oVorhanden.State == 1)
		{
			return new __Usual((object)oVorhanden);
		}
		var oConn = new Xs2Ado.AdoConnection();
		try
		{
			oConn.ConnectionString = (string)new cCCallBack().ConnectionString();
			oConn.Open(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL);
			oConn.CursorLocation = 3;			// adUseClient
		}
		catch (Exception e)
		{
			string cFehler = FehlerText(e);
			logWrite("getAdoConnection(): " + cFehler);
			brirevex.Functions.AddGlobal(StartSym.LASTERROR, cFehler);
			brirevex.Functions.AddGlobal(StartSym.ADOCONNECTION, __Usual._NIL);
			return __Usual._NIL;
		}
		Xs2Ado_Runtime.Functions.AdoSetConnection(oConn);
		brirevex.Functions.AddGlobal(StartSym.ADOCONNECTION, new __Usual((object)oConn));
		return new __Usual((object)oConn);
	}

	private static string FehlerText(Exception e)
	{
		if (e is System.Reflection.TargetInvocationException && e.InnerException != null)
		{
			e = e.InnerException;
		}
		if (e is XSharp.Internal.WrappedException w && w.Value is Exception inner)
		{
			e = inner;
		}
		string cText = e is XSharp.Error err && !string.IsNullOrEmpty(err.Description) ? err.Description : e.Message;
		return string.IsNullOrEmpty(cText) ? e.GetType().Name : cText;
	}

	// ---------------------------------------------------------------- Datenbankstruktur

	/// <summary>Legt die Datenbank cDBName an und darin die Tabellen und Sichten aus psbiblio_schema.sql. TRUE bei Erfolg.</summary>
	[ClipperCallingConvention(new string[] { "cDBName" })]
	public static bool createDatabase(__Usual cDBName)
	{
		string cName = IsString(cDBName) ? AllTrim((string)cDBName) : "";
		if (!Regex.IsMatch(cName, "^[A-Za-z_][A-Za-z0-9_]{0,63}$"))
		{
			brirevex.Functions.FehlerBox("Der Datenbankname '" + cName + "' ist ungültig. Erlaubt sind Buchstaben, Ziffern und '_' (ohne Umlaute, höchstens 64 Zeichen).");
			return false;
		}
		var oConn = new Xs2Ado.AdoConnection();
		try
		{
			oConn.ConnectionString = (string)new cCCallBack().ConnectionString();
			oConn.Open(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL);
			logWrite("createDatabase(): " + cName);
			oConn.Execute("CREATE DATABASE " + cName, out int _);
			oConn.DefaultDatabase = cName;
			SchemaNachfuehren(oConn);
			return true;
		}
		catch (Exception e)
		{
			string cFehler = FehlerText(e);
			logWrite("createDatabase(): " + cFehler);
			brirevex.Functions.AddGlobal(StartSym.LASTERROR, cFehler);
			brirevex.Functions.FehlerBox("Die Datenbank " + cName + " konnte nicht erstellt werden: \r\n\r\n" + cFehler);
			return false;
		}
		finally
		{
			if (oConn.State == 1)
			{
				oConn.Close();
			}
		}
	}

	/// <summary>
	/// Bringt die Struktur der verbundenen Datenbank auf den Stand von psbiblio_schema.sql: fehlende Tabellen und
	/// Spalten werden angelegt, die Sichten und die Trigger jedes Mal neu erstellt (CREATE OR ALTER; eine Sicht zählt als
	/// Änderung, wenn sie fehlte oder Tabellen geändert wurden). Liefert die Zahl der Änderungen; 0, wenn die Datenbank aktuell ist.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public static __Usual checkForDatabaseUpdates(params __Usual[] args)
	{
		if (!(__Usual.ToObject(getAdoConnection()) is Xs2Ado.AdoConnection oConn))
		{
			return 0;
		}
		try
		{
			return SchemaNachfuehren(oConn);
		}
		catch (Exception e)
		{
			string cFehler = FehlerText(e);
			logWrite("checkForDatabaseUpdates(): " + cFehler);
			brirevex.Functions.AddGlobal(StartSym.LASTERROR, cFehler);
			brirevex.Functions.FehlerBox("Die Datenbankstruktur konnte nicht aktualisiert werden: \r\n\r\n" + cFehler);
			return -1;
		}
	}

	// die Anweisungen der Schemadatei: je Anweisung ihr Text; bei Tabellen Name und Spaltenzeilen
	private sealed class SchemaAnweisung
	{
		internal string cText = "";
		internal string cTabelle;
		internal string cSicht;
		internal string cTrigger;	// CREATE OR ALTER TRIGGER: bei jeder Nachführung
		internal string cDaten;		// Zeilen (INSERT, SET IDENTITY_INSERT) dieser Tabelle, nur beim Anlegen
		internal readonly List<KeyValuePair<string, string>> aSpalten = new List<KeyValuePair<string, string>>();
	}

	private static List<SchemaAnweisung> LiesSchema()
	{
		string cDatei = Path.Combine(Path.GetDirectoryName(typeof(Functions).Assembly.Location) ?? "", SCHEMA_DATEI);
		var aAnweisungen = new List<SchemaAnweisung>();
		var oAktuell = new SchemaAnweisung();
		foreach (string cRoh in System.IO.File.ReadAllLines(cDatei))
		{
			string cZeile = cRoh.TrimEnd();
			if (cZeile.TrimStart().StartsWith("--") || cZeile.Trim().Length == 0)
			{
				continue;
			}
			oAktuell.cText += cZeile + "\n";
			Match mKopf = Regex.Match(cZeile, @"^\s*CREATE\s+TABLE\s+(\w+)", RegexOptions.IgnoreCase);
			Match mSicht = Regex.Match(cZeile, @"^\s*CREATE\s+(?:OR\s+ALTER\s+)?VIEW\s+(\w+)", RegexOptions.IgnoreCase);
			Match mDaten = Regex.Match(cZeile, @"^\s*(?:INSERT\s+INTO|SET\s+IDENTITY_INSERT)\s+(\w+)", RegexOptions.IgnoreCase);
			Match mTrigger = Regex.Match(cZeile, @"^\s*CREATE\s+OR\s+ALTER\s+TRIGGER\s+(\w+)", RegexOptions.IgnoreCase);
			if (mKopf.Success)
			{
				oAktuell.cTabelle = mKopf.Groups[1].Value;
			}
			else if (mSicht.Success)
			{
				oAktuell.cSicht = mSicht.Groups[1].Value;
			}
			else if (mDaten.Success)
			{
				oAktuell.cDaten = mDaten.Groups[1].Value;
			}
			else if (mTrigger.Success)
			{
				oAktuell.cTrigger = mTrigger.Groups[1].Value;
			}
			else if (oAktuell.cTabelle != null && !cZeile.EndsWith(";"))
			{
				string cSpalte = cZeile.Trim().TrimEnd(',');
				string cSpaltenName = cSpalte.Split(' ')[0].Trim('[', ']');
				if (!Regex.IsMatch(cSpaltenName, "^(PRIMARY|KEY|INDEX|UNIQUE|CONSTRAINT)$", RegexOptions.IgnoreCase))
				{
					oAktuell.aSpalten.Add(new KeyValuePair<string, string>(cSpaltenName, cSpalte));
				}
			}
			if (cZeile.EndsWith(";"))
			{
				oAktuell.cText = oAktuell.cText.TrimEnd('\n', ';');
				aAnweisungen.Add(oAktuell);
				oAktuell = new SchemaAnweisung();
			}
		}
		return aAnweisungen;
	}

	private static int SchemaNachfuehren(Xs2Ado.AdoConnection oConn)
	{
		var aVorhanden = new HashSet<string>(StringComparer.OrdinalIgnoreCase);		// "tabelle" und "tabelle.spalte"
		Xs2Ado.AdoRecordSet oRS = oConn.Execute("SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS", out int _);
		while (!oRS.EOF)
		{
			string cTabelle = AllTrim(AsString(oRS.FieldGet(1)));
			aVorhanden.Add(cTabelle);
			aVorhanden.Add(cTabelle + "." + AllTrim(AsString(oRS.FieldGet(2))));
			oRS.MoveNext();
		}
		oRS.Close();

		int nAenderungen = 0;
		var aSichten = new List<SchemaAnweisung>();
		var aNeu = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		foreach (SchemaAnweisung oAnw in LiesSchema())
		{
			if (oAnw.cSicht != null)
			{
				aSichten.Add(oAnw);
			}
			else if (oAnw.cTabelle != null && !aVorhanden.Contains(oAnw.cTabelle))
			{
				Ausfuehren(oConn, oAnw.cText);
				aNeu.Add(oAnw.cTabelle);
				nAenderungen++;
			}
			else if (oAnw.cDaten != null && aNeu.Contains(oAnw.cDaten) || oAnw.cTrigger != null)	// Zeilen einer neuen Tabelle; Trigger jedes Mal
			{
				Ausfuehren(oConn, oAnw.cText);
			}
			else if (oAnw.cTabelle != null)
			{
				foreach (KeyValuePair<string, string> oSpalte in oAnw.aSpalten)
				{
					if (!aVorhanden.Contains(oAnw.cTabelle + "." + oSpalte.Key))
					{
						Ausfuehren(oConn, "ALTER TABLE " + oAnw.cTabelle + " ADD " + oSpalte.Value);
						nAenderungen++;
					}
				}
			}
		}
		foreach (SchemaAnweisung oAnw in aSichten)
		{
			Ausfuehren(oConn, oAnw.cText);		// CREATE OR ALTER jedes Mal: so kommt auch eine geänderte Sicht in die Datenbank
			if (nAenderungen > 0 || !aVorhanden.Contains(oAnw.cSicht))
			{
				nAenderungen++;
			}
		}
		return nAenderungen;
	}

	private static void Ausfuehren(Xs2Ado.AdoConnection oConn, string cSQL)
	{
		logWrite("Datenbankstruktur: " + cSQL);
		oConn.Execute(cSQL, out int _);
	}

	// ---------------------------------------------------------------- J3 Lizenz

	/// <summary>
	/// Liest die Lizenz (Tabelle lizenz) in LIZENZNEHMER, LIZENZART und FREISCHALTCODE. Die Lizenzart gilt nur, wenn
	/// checkCode ihren Freischaltcode bestätigt, sonst (und ohne Eintrag) unlizenziert: "", Text wie die Codes LICENCE_*, mit
	/// denen der Leihverkehr sie vergleicht, aber keiner von ihnen. TRUE, wenn ein Eintrag gefunden wurde; lMeldung zeigt
	/// Lesefehler an.
	/// </summary>
	[ClipperCallingConvention(new string[] { "lMeldung" })]
	public static bool getLizDat(__Usual lMeldung)
	{
		string cNehmer = "", cCode = "";
		__Usual uArt = "";
		bool lGefunden = false;
		try
		{
			if (__Usual.ToObject(getAdoConnection()) is Xs2Ado.AdoConnection oConn)
			{
				Xs2Ado.AdoRecordSet oRS = oConn.Execute("SELECT LIZENZNEHMER, LIZENZART, FREISCHALTCODE FROM lizenz ORDER BY RECID", out int _);
				if (!oRS.EOF)
				{
					cNehmer = AllTrim(AsString(oRS.FieldGet(1)));
					string cArt = AllTrim(AsString(oRS.FieldGet(2)));
					cCode = AllTrim(AsString(oRS.FieldGet(3)));
					if (checkCode(cNehmer, cCode, cArt))
					{
						uArt = cArt;
					}
					lGefunden = true;
				}
				oRS.Close();
			}
		}
		catch (Exception e)
		{
			logWrite("getLizDat(): " + FehlerText(e));
			if (IsLogic(lMeldung) && (bool)lMeldung)
			{
				brirevex.Functions.FehlerBox("Die Lizenzdaten konnten nicht gelesen werden: \r\n\r\n" + FehlerText(e));
			}
		}
		brirevex.Functions.AddGlobal(StartSym.LIZENZNEHMER, cNehmer);
		brirevex.Functions.AddGlobal(StartSym.LIZENZART, uArt);
		brirevex.Functions.AddGlobal(StartSym.FREISCHALTCODE, cCode);
		return lGefunden;
	}

	/// <summary>TRUE, wenn die gelesene Lizenz netOPAC erlaubt: eine OPAC- oder Ultimate-Lizenz, deren Freischaltcode checkCode bestätigt.</summary>
	[ClipperCallingConvention(new string[] { })]
	public static bool istOpacLizensiert(params __Usual[] args)
	{
		__Usual uNehmer = brirevex.Functions.GetGlobal(StartSym.LIZENZNEHMER);
		__Usual uArt = brirevex.Functions.GetGlobal(StartSym.LIZENZART);
		__Usual uCode = brirevex.Functions.GetGlobal(StartSym.FREISCHALTCODE);
		if (!IsString(uNehmer) || Empty(uNehmer) || !IsString(uArt) || !IsString(uCode) || Empty(uCode))
		{
			return false;
		}
		if (!((string)uArt == LICENCE_OPAC || (string)uArt == LICENCE_ULTIMATE))
		{
			return false;
		}
		return checkCode(uNehmer, uCode, uArt);
	}

	// Der Schlüsselerzeuger des Herstellers fehlt (sein Geheimnis). Dieser Ersatz liefert ein Objekt, dem kein
	// gespeicherter Freischaltcode gleicht: checkCode bestätigt damit keinen Code.
	private sealed class KeinSchluessel
	{
	}

	public static __Usual erzeugePELRENIX5Key(string cLizenznehmer, string cLizenzart)
	{
		return new __Usual((object)new KeinSchluessel());
	}

	// ---------------------------------------------------------------- Mediencodes

	/// <summary>Lädt die Medientypen (Tabelle mcode, ART 'MC') als Mediencode-Objekte in die globale Liste AMC.</summary>
	[ClipperCallingConvention(new string[] { })]
	public static __Usual ladeMCODEs(params __Usual[] args)
	{
		var aMC = new __Array();
		if (__Usual.ToObject(getAdoConnection()) is Xs2Ado.AdoConnection oConn)
		{
			string cBildDir = PathCorrect(brirevex.Functions.GetGlobal(StartSym.DIR_MCODEPICS)) + "\\";
			Xs2Ado.AdoRecordSet oRS = oConn.Execute("SELECT MCODE, MTEXT, FRIST, VERLFRIST, TARIF, RDATUM, VERLDATUM, MAHNGEBWOCHE, MAXANZAHL, MAHNGEBTAG, NOCHMAL, VORMERKGEB FROM mcode WHERE ART = 'MC' ORDER BY MCODE", out int _);
			while (!oRS.EOF)
			{
				string cMText = AllTrim(AsString(oRS.FieldGet("MTEXT")));
				AAdd(aMC, new __Usual((object)new Mediencode(cMText, Zahl(oRS.FieldGet("FRIST")), Zahl(oRS.FieldGet("VERLFRIST")),
					Betrag(oRS.FieldGet("TARIF")), Datum(oRS.FieldGet("RDATUM")), Datum(oRS.FieldGet("VERLDATUM")),
					Betrag(oRS.FieldGet("MAHNGEBWOCHE")), Zahl(oRS.FieldGet("MCODE")), Zahl(oRS.FieldGet("MAXANZAHL")),
					Betrag(oRS.FieldGet("MAHNGEBTAG")), Logisch(oRS.FieldGet("NOCHMAL")), Betrag(oRS.FieldGet("VORMERKGEB")),
					cBildDir + cMText + ".jpg", cBildDir + cMText + "_gross.jpg")));
				oRS.MoveNext();
			}
			oRS.Close();
		}
		brirevex.Functions.AddGlobal(StartSym.AMC, aMC);
		return aMC;
	}

	private static __Usual Zahl(__Usual u) => IsNumeric(u) ? (__Usual)(int)u : (__Usual)0;

	private static __Usual Betrag(__Usual u) => new __Float(IsNumeric(u) ? (double)u : 0.0, 10, 2);

	private static __Usual Datum(__Usual u) => IsDate(u) ? u : (__Usual)__Date.NullDate();

	private static __Usual Logisch(__Usual u) => IsLogic(u) ? u : (__Usual)(IsNumeric(u) && (int)u != 0);
} // class Functions
} // namespace c
