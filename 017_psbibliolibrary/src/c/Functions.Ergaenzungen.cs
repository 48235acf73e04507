using System;
using System.Globalization;
using System.IO;
using System.Text;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

namespace c
{
// Die Hilfsfunktionen, die die Aufrufer der Bibliothek (unter c, ps_biblio, ps_biblio_library(2), BiblioLibrary,
// galmeto.biblio, Lib/Biblio/AppFunctions/psFunctions/BiblioFunctions) erwarten und die sonst fehlen.
public static partial class Functions
{
	// ---------------------------------------------------------------- Protokoll

	// schreibt eine Zeile mit Datum und Uhrzeit in das Protokoll psbiblio.log im Temp-Verzeichnis
	[ClipperCallingConvention(new string[] { "cText" })]
	public static __Usual logWrite(__Usual cText)
	{
		string cDir = "";
		try
		{
			__Usual uDir = brirevex.Functions.GetGlobal(m._dir_temp);
			cDir = IsString(uDir) && !Empty(uDir) ? (string)uDir : Path.GetTempPath();
			System.IO.File.AppendAllText(Path.Combine(cDir, "psbiblio.log"),
				DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture) + " " + (IsNil(cText) ? "NIL" : AsString(cText)) + "\r\n",
				Encoding.UTF8);
		}
		catch (IOException)
		{
		}
		catch (UnauthorizedAccessException)
		{
		}
		return __Usual._NIL;
	}

	// ---------------------------------------------------------------- Meldungen

	// FehlerBox der Bibliothek brirevex, unter c.Functions erreichbar
	public static __Usual FehlerBox(__Usual cText)
	{
		return brirevex.Functions.FehlerBox(IsNil(cText) ? "" : AsString(cText));
	}

	[ClipperCallingConvention(new string[] { "uText", "uTitle", "nDefButton" })]
	public static bool FabMessageYesNo(params __Usual[] args)
	{
		var PCount = args?.Length ?? 0;
		var uText = PCount >= 1 ? args[0] : __Usual._NIL;
		var uTitle = PCount >= 2 ? args[1] : __Usual._NIL;
		var nDefButton = PCount >= 3 ? args[2] : __Usual._NIL;

		if (IsNil(nDefButton))
			nDefButton = 1;
		if (IsNil(uTitle))
			uTitle = "Question";
		if (IsNil(uText))
			uText = "";

		var oBox = new TextBox(__Usual._NIL, AsString(uTitle), AsString(uText));
		oBox.Type = 36 + (((int)nDefButton - 1) << 8);		// MB_YESNO + MB_ICONQUESTION, Vorgabeknopf
		FabTools.Functions.FabCenterWindow(oBox);
		return oBox.Show() == 6;							// IDYES
	}

	// Ja/Nein-Abfrage: TRUE bei Ja
	[ClipperCallingConvention(new string[] { "oOwner", "cTitel", "cText" })]
	public static bool JN_BOX(__Usual oOwner, __Usual cTitel, __Usual cText)
	{
		var oBox = new TextBox(oOwner, IsNil(cTitel) ? "" : AsString(cTitel), IsNil(cText) ? "" : AsString(cText));
		oBox.Type = 36;										// MB_YESNO + MB_ICONQUESTION
		return oBox.Show() == 6;							// IDYES
	}

	// Ereignisklang n (1 = verbucht, sonst Warnung): prgdir\ereignis<n>.wav, sonst gebucht.wav bzw. warnung.wav
	public static unsafe __Usual PlayEreignisSound(int nEreignis)
	{
		string cSound = (string)(brirevex.Functions.GetGlobal(m._prgdir) + "ereignis" + AllTrim(Str(nEreignis)) + ".wav");
		if (XSharp.Core.Functions.File(cSound))
		{
			VOWin32APILibrary.Functions.PlaySound(new __Psz(cSound), 0, VOWin32APILibrary.Functions.SND_ASYNC);
		}
		else if (nEreignis == 1)
		{
			DoneBeep();
		}
		else
		{
			ERRORBEEP(1);
		}
		return __Usual._NIL;
	}

	// Mauszeiger als Sanduhr
	public static unsafe __Usual MausZeigerAufUhr()
	{
		VOWin32APILibrary.Functions.SetCursor(VOWin32APILibrary.Functions.LoadCursor(null, (IntPtr)VOWin32APILibrary.Functions.IDC_WAIT));
		return __Usual._NIL;
	}

	// wählt Eintrag nItem der Combobox und meldet das dem Besitzer wie eine Auswahl des Anwenders
	public static __Usual SimulateListBoxSelect(__Usual oControl, __Usual nItem)
	{
		object oCtl = __Usual.ToObject(oControl);
		if (oCtl == null || IsNil(nItem) || (int)nItem < 1)
		{
			return __Usual._NIL;
		}
		IVarPut(oCtl, "CurrentItemNo", nItem);
		Send(IVarGet(oCtl, "Owner"), "ListBoxSelect", new __Usual(new ControlEvent(oControl)));
		return __Usual._NIL;
	}

	// ---------------------------------------------------------------- Datenbank

	// führt eine Abfrage über die globale ADO-Verbindung aus und liefert ein psAdoRecordSet (statisch, alle Zeilen)
	[ClipperCallingConvention(new string[] { "cSQL" })]
	public static __Usual getRecordset(__Usual cSQL)
	{
		var oRS = new galmeto.biblio.psAdoRecordSet();
		try
		{
			oRS.Open(cSQL, getAdoConnection(), 3, 3, 1);	// adOpenStatic, adLockOptimistic, adCmdText
		}
		catch (Exception e)
		{
			logWrite("getRecordset(): " + cSQL + " --> " + e.Message);
			throw;
		}
		return new __Usual(oRS);
	}

	// verdoppelt einfache Anführungszeichen für SQL-Zeichenketten
	public static string sqlEscape(string cText)
	{
		return (cText ?? "").Replace("'", "''");
	}

	// Zahl als SQL-Dezimalzahl (Punkt als Trennzeichen, ohne Tausender)
	public static string toSQLDecimalString(__Usual nZahl)
	{
		return (IsNil(nZahl) ? 0.0 : (double)nZahl).ToString("0.##########", CultureInfo.InvariantCulture);
	}

	// Text des Kontrollcodes nKCode (Tabelle MCODE, ART='KC')
	public static string kcod(int nKCode)
	{
		var oCmd = new Xs2Ado.AdoCommand();
		oCmd.ActiveConnection = (Xs2Ado.AdoConnection)__Usual.ToObject(getAdoConnection());
		oCmd.CommandText = "SELECT MTEXT FROM MCODE WHERE ART='KC' AND MCODE=?";
		oCmd.Parameters.Append(oCmd.CreateParameter("MCODE", 3, 1, 4, nKCode));	// adInteger, adParamInput
		int nRecords;
		Xs2Ado.AdoRecordSet oRS = oCmd.Execute(out nRecords);
		string cText = oRS.EOF ? "" : AllTrim(AsString(oRS.FieldGet("MTEXT")));
		oRS.Close();
		return cText;
	}

	// merkt sich die zuletzt vergebene Mediennummer bzw. Benutzernummer in der globalen INI
	public static __Usual SetNewMNUM(__Usual cMNummer)
	{
		new IniFile(brirevex.Functions.GetGlobal(m._psbiblio_global_ini)).WriteString("Schalter", "LastMNUM", AllTrim(AsString(cMNummer)));
		return __Usual._NIL;
	}

	public static __Usual SetNewBNUM(__Usual cBNummer)
	{
		new IniFile(brirevex.Functions.GetGlobal(m._psbiblio_global_ini)).WriteString("Schalter", "LastBNUM", AllTrim(AsString(cBNummer)));
		return __Usual._NIL;
	}

	// ---------------------------------------------------------------- Mediennummern mit Prüfziffer (wie bgen/bpruef)

	private static int MPruefziffer(string cZiffern)
	{
		int nLen = cZiffern.Length, nSum = 0;
		for (int n = 1; n <= nLen; n++)
		{
			nSum += (cZiffern[n - 1] - '0') * (nLen + 1 - n);
		}
		return nSum % 11 == 0 ? 0 : 11 - nSum % 11;
	}

	// hängt an die 7-stellige Nummer die Prüfziffer an; ergibt sie 10, wird die nächste Nummer genommen
	[ClipperCallingConvention(new string[] { "cZahl" })]
	public static __Usual mgen(__Usual cZahl)
	{
		int nLang = Math.Max(1, (int)Len(brirevex.Functions.GetGlobal(m._mnummerformat)) - 1);
		long nZahl = (long)Val(AsString(cZahl));
		string cZiffern = (string)StrZero(nZahl, nLang);
		while (MPruefziffer(cZiffern) == 10)
		{
			nZahl++;
			cZiffern = (string)StrZero(nZahl, nLang);
		}
		return cZiffern + AllTrim(Str(MPruefziffer(cZiffern)));
	}

	// prüft die Prüfziffer einer Mediennummer (immer gültig, wenn ohne Prüfziffer gearbeitet wird)
	[ClipperCallingConvention(new string[] { "cMNummer" })]
	public static __Usual mpruef(__Usual cMNummer)
	{
		string cNr = IsNil(cMNummer) ? "" : AllTrim(AsString(cMNummer));
		if (!(bool)brirevex.Functions.GetGlobal(m._pruefziffer) || Empty(Val(cNr)))
		{
			return true;
		}
		if (cNr.Length < 2)
		{
			return false;
		}
		foreach (char ch in cNr)
		{
			if (ch < '0' || ch > '9')
			{
				return false;
			}
		}
		return MPruefziffer(cNr.Substring(0, cNr.Length - 1)) == cNr[cNr.Length - 1] - '0';
	}

	// ---------------------------------------------------------------- Zeichenketten

	// "|a|b|c|" -> {"a","b","c"}; ohne Trenner ein Element, "" ein leeres Array
	public static __Array TrennString2Array(string cString)
	{
		var aRet = new __Array();
		string c = cString ?? "";
		if (c.StartsWith("|"))
			c = c.Substring(1);
		if (c.EndsWith("|"))
			c = c.Substring(0, c.Length - 1);
		if (c.Length == 0 && !(cString ?? "").Contains("||"))
			return aRet;
		foreach (string cTeil in c.Split('|'))
		{
			AAdd(aRet, cTeil);
		}
		return aRet;
	}

	// ersetzt alle Vorkommen von cSuche durch cErsatz, auf Wunsch ohne Groß-/Kleinschreibung
	public static string StrReplace(string cString, string cSuche, string cErsatz, bool lIgnoreCase = false)
	{
		if (string.IsNullOrEmpty(cString) || string.IsNullOrEmpty(cSuche))
			return cString ?? "";
		var sb = new StringBuilder();
		var cmp = lIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
		int nPos = 0, nFound;
		while ((nFound = cString.IndexOf(cSuche, nPos, cmp)) >= 0)
		{
			sb.Append(cString, nPos, nFound - nPos).Append(cErsatz ?? "");
			nPos = nFound + cSuche.Length;
		}
		return sb.Append(cString, nPos, cString.Length - nPos).ToString();
	}

	// MD5 als Hex-Text (008 EasyMD5)
	public static string MD5_XS(string cText)
	{
		return PS_BIBLIO_Library_C_Sharp.EasyMD5.Hash(cText ?? "");
	}

	// die Aufrufer übergeben den Text zweimal; gehasht wird der erste (gleich MD5_XS)
	public static string MD5(string cText, string cText2)
	{
		return MD5_XS(cText);
	}

	// umkehrbare Verschlüsselung für gespeicherte Kennwörter: Zeichen um Position verschoben, Base64
	public static string PSCrypt(string cText)
	{
		byte[] a = Encoding.UTF8.GetBytes(cText ?? "");
		for (int i = 0; i < a.Length; i++)
			a[i] = (byte)(a[i] + 7 + i % 13);
		return Convert.ToBase64String(a);
	}

	public static string PSDeCrypt(string cText)
	{
		byte[] a;
		try
		{
			a = Convert.FromBase64String(cText ?? "");
		}
		catch (FormatException)
		{
			return "";
		}
		for (int i = 0; i < a.Length; i++)
			a[i] = (byte)(a[i] - 7 - i % 13);
		return Encoding.UTF8.GetString(a);
	}

	// ---------------------------------------------------------------- MARC (Zeilenformat von yaz)

	// 3 = MARC-Zeilenformat (Felder mit Unterfeldern $a ...), 1 = MAB2, 0 = unbekannt
	public static int mabtyp_getFormat(__Usual cDaten)
	{
		string c = IsNil(cDaten) ? "" : AsString(cDaten);
		bool lTags = false;
		foreach (string cZeile in c.Replace("\r", "").Split('\n'))
		{
			if (cZeile.Length >= 4 && char.IsDigit(cZeile[0]) && char.IsDigit(cZeile[1]) && char.IsDigit(cZeile[2]))
			{
				lTags = true;
				if (cZeile.Contains("$a"))
					return 3;
			}
		}
		return lTags || c.StartsWith("###") ? 1 : 0;
	}

	// Inhalt des Unterfelds $<cToken> einer MARC-Zeile, ohne abschließende Satzzeichen
	public static string getMarcToken(__Usual cToken, __Usual cEntry)
	{
		string cZeile = IsNil(cEntry) ? "" : AsString(cEntry);
		string cMarke = "$" + (IsNil(cToken) ? "a" : AsString(cToken));
		int nPos = cZeile.IndexOf(cMarke, StringComparison.Ordinal);
		if (nPos < 0)
			return "";
		string cWert = cZeile.Substring(nPos + cMarke.Length);
		int nEnde = cWert.IndexOf(" $", StringComparison.Ordinal);
		if (nEnde >= 0)
			cWert = cWert.Substring(0, nEnde);
		return cWert.Trim().TrimEnd('/', ':', ';', '=', ',', ' ').Trim();
	}

	// ---------------------------------------------------------------- Dateien und Bilder

	// Datum der letzten Änderung einer Datei (leeres Datum, wenn es sie nicht gibt)
	public static __Date GetFileDate(string cFile)
	{
		return System.IO.File.Exists(cFile) ? new __Date(System.IO.File.GetLastWriteTime(cFile)) : __Date.NullDate();
	}

	// Bitmap aus einer Bilddatei (NULL_OBJECT, wenn es die Datei nicht gibt)
	public static VO.Bitmap getVOBitmap(string cFile)
	{
		if (Empty(cFile) || !System.IO.File.Exists(cFile))
		{
			return null;
		}
		return new VO.Bitmap(cFile, 0x00000010);			// LR_LOADFROMFILE
	}
	// Bild (Dateiinhalt) auf das Rechteck *prc verkleinert, Seitenverhältnis bleibt; NULL_OBJECT bei ungültigen Daten
	public static unsafe VO.Bitmap CreateInrectBitmap(byte[] aBild, _winRECT* prc)
	{
		int nBreite = Math.Max(1, prc->right - prc->left), nHoehe = Math.Max(1, prc->bottom - prc->top);
		try
		{
			using (var oStream = new MemoryStream(aBild ?? new byte[0]))
			using (var oBild = System.Drawing.Image.FromStream(oStream))
			{
				double nFaktor = Math.Min(1.0, Math.Min((double)nBreite / oBild.Width, (double)nHoehe / oBild.Height));
				using (var oNeu = new System.Drawing.Bitmap(oBild, Math.Max(1, (int)(oBild.Width * nFaktor)), Math.Max(1, (int)(oBild.Height * nFaktor))))
				{
					return new VO.Bitmap(oNeu.GetHbitmap(), 0, oNeu.Width, oNeu.Height);
				}
			}
		}
		catch (ArgumentException)
		{
			return null;
		}
	}
} // class Functions
} // namespace c
