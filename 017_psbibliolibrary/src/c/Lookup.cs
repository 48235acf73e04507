using System;
using System.IO;
using XSharp;
using static XSharp.Core.Functions;

namespace c
{
// Einstellungen und Programmaufrufe der Katalogabfragen und Downloads (Z39.50, HTTP, Cover, Fehlerberichte).
public static partial class Functions
{
	// Wert einer Einstellung (Abschnitt LOCAL_MACHINE der lokalen INI-Datei), sonst cVorgabe
	public static string SettingOr(string cName, string cVorgabe)
	{
		string cWert = AllTrim((string)psQueryRTRegString(cName));
		return cWert == "" ? cVorgabe : cWert;
	}

	// Befehlszeile für ein Programm oder eine Batch-Datei: eine .bat/.cmd startet Windows über den Befehlsinterpreter,
	// auf anderen Systemen startet sie hier /bin/sh (die Batch-Dateien der Z39.50-Abfrage sind eine Befehlszeile)
	public static string BatchAufruf(string cDatei)
	{
		string cEndung = Path.GetExtension(cDatei ?? "").ToLowerInvariant();
		if ((cEndung == ".bat" || cEndung == ".cmd") && Environment.OSVersion.Platform == PlatformID.Unix)
		{
			return "/bin/sh \"" + cDatei + "\"";
		}
		return cDatei;
	}
}
}
