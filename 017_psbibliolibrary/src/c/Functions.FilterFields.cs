/*
 * Converts hexadecimal text to numbers and characters, lists the filterable fields of a data
 * server, and prepares strings for seeking. GetFilterFields returns {caption, {field, type}}
 * entries built through AddFilterField. It uses fixed lists for the BENUTZER and MEDIEN names, and
 * for other ADO servers it derives the list from the server structure. prepareHex splits
 * space-separated hex bytes and converts each one through Hex2Dec and Chr. MyFilterHandler reports
 * a filter error and rethrows it, and convertUmlautsForSeek folds selected character codes to
 * plain uppercase letters.
 */
#pragma warning disable 1591

using XSharp;

namespace c
{
	public static partial class Functions
	{
[XSharp.Internal.ClipperCallingConvention(new string[] { "cHexNum" })]
public static __Usual Hex2Dec(params __Usual[] args)
{
	__Usual cHexNum = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
	string xHex = "0123456789ABCDEF";
	uint i;
	uint aDec = 0u;
	uint nMul = 1u;
	int ncHexNum;
	string ocHexNum = "";
	// Spaces are removed and the text is upper-cased, so "1f" and "1 F" are both read as "1F".
	ocHexNum = XSharp.Core.Functions.Upper(XSharp.RT.Functions.StrTran(new __Usual[] { cHexNum, (__Usual)" ", (__Usual)"" }));
	// Every character must occur in xHex; a single invalid one makes the whole result 0. An empty
	// input skips both loops and also gives 0.
	for (ncHexNum = 1; ncHexNum <= XSharp.RT.Functions.Len((__Usual)ocHexNum); ncHexNum++)
	{
		if (XSharp.Core.Functions.At(XSharp.RT.Functions.SubStr(new __Usual[] { (__Usual)ocHexNum, (__Usual)ncHexNum, (__Usual)1 }), xHex) == 0u)
		{
			return (__Usual)0;
		}
	}
	// Digits are summed from the rightmost, with nMul growing by 16 each step. For "1F", 'F' adds
	// 15 * 1, then '1' adds 1 * 16, giving 31. The checked arithmetic throws on overflow rather
	// than wrapping.
	for (i = XSharp.Core.Functions.SLen(ocHexNum); i >= 1u; i--)
	{
		aDec = checked(aDec + (XSharp.Core.Functions.At(XSharp.RT.Functions.SubStr(new __Usual[] { (__Usual)ocHexNum, (__Usual)i, (__Usual)1 }), xHex) - 1u) * nMul);
		nMul = checked(nMul * 16u);
	}
	return (__Usual)aDec;
}
public static string HexString2String(string cHex) 
{
	// Spaces are stripped before Hex2C turns the hex pairs into characters.
	return XSharp.Core.Functions.Hex2C(XSharp.RT.Functions.StrTran(new __Usual[] { (__Usual)cHex, (__Usual)" ", (__Usual)"" }));
}
[XSharp.Internal.ClipperCallingConvention(new string[] { "cHexString" })]
public static __Usual prepareHex(params __Usual[] args)
{
	__Usual cHexString = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
	__Usual cHexS;
	string cReturn = "";
	__Array aArray;
	// The trimmed text is wrapped in "|" and its spaces become "|", so "41 42" becomes "|41|42|"
	// for TrennString2Array.
	cHexS = (__Usual)("|" + XSharp.RT.Functions.StrTran(new __Usual[] { (__Usual)XSharp.Core.Functions.AllTrim((string)cHexString), (__Usual)" ", (__Usual)"|" }) + "|");
	aArray = (__Array)TrennString2Array((string)cHexS);
	for (int nA = 1; nA <= XSharp.RT.Functions.ALen(aArray); nA++)
	{
		// Each array element goes through Hex2Dec and Chr, so an element that is not valid hex
		// becomes Chr(0).
		cReturn += XSharp.Core.Functions.Chr((uint)Hex2Dec(new __Usual[] { aArray[nA - 1] }));
	}
	return (__Usual)cReturn;
}
public static string[] XSStringArray2CSStringArray(XSharp.__Array input) 
{
	// The result has one slot per element, and each element is cast to string. An empty array
	// gives a zero-length result.
	string[] output = new string[checked((int)XSharp.RT.Functions.ALen(input))];
	for (int nA = 1; nA <= XSharp.RT.Functions.ALen(input); nA++)
	{
		output[nA - 1] = (string)input[nA - 1];
	}
	return output;
}
private static void AddFilterField(__Array oFieldArray, __Usual cCaption, string cField, string cType)
{
	// Each entry is {caption, {field name, type letter}}, where C, D, N and L are the xBase
	// character, date, numeric and logical types.
	XSharp.RT.Functions.AAdd(oFieldArray, (__Usual)new __Array(new __Usual[] { cCaption, (__Usual)new __Array(new __Usual[] { (__Usual)cField, (__Usual)cType }) }));
}
[XSharp.Internal.ClipperCallingConvention(new string[] { "uServer" })]
public static __Usual GetFilterFields(params __Usual[] args)
{
	__Usual uServer = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
	__Array oFieldArray;
	uint nA;
	__Array aStruct;
	string cServerName = "";
	oFieldArray = new __Array(new __Usual[0]);
	psAdoServer oServer = default;
	// An ADO server object supplies its Name unchanged. A string is upper-cased first, so only
	// string input is matched case-insensitively against the names below.
	if (XSharp.RT.Functions.IsObject(uServer) && XSharp.RT.Functions.IsInstanceOf(__Usual.ToObject(uServer), (string)m._adoserver))
	{
		oServer = (psAdoServer)__Usual.ToObject(uServer);
		cServerName = (string)((VO.DataServer)oServer).Name;
	}
	else if (XSharp.RT.Functions.IsString(uServer))
	{
		cServerName = XSharp.Core.Functions.Upper((string)uServer);
	}
	else
	{
		// Any other argument shows an error and returns an empty array.
		FehlerBox("String oder DBServer-Object notwendig.");
		return (__Usual)new __Array(new __Usual[0]);
	}
	if (cServerName == "BENUTZER")
	{
		AddFilterField(oFieldArray, "B-Nr.", "BNUMMER", "C");
		AddFilterField(oFieldArray, "Anmeldedatum", "ANMDATUM", "D");
		AddFilterField(oFieldArray, "Geschlecht", "GENUS", "C");
		AddFilterField(oFieldArray, "Titel", "TITEL", "C");
		AddFilterField(oFieldArray, "Nachname", "NACHNAME", "C");
		AddFilterField(oFieldArray, "Vorname", "VORNAME", "C");
		AddFilterField(oFieldArray, "Klasse", "KLASSE", "C");
		AddFilterField(oFieldArray, "Straße", "STRASSE", "C");
		AddFilterField(oFieldArray, "PLZ", "PLZ", "C");
		AddFilterField(oFieldArray, "Ort", "ORT", "C");
		AddFilterField(oFieldArray, "Telefon", "TELEFON", "C");
		AddFilterField(oFieldArray, "Geburtsdatum", "GEBDAT", "D");
		AddFilterField(oFieldArray, "Mobil / Fax", "TELEFAX", "C");
		AddFilterField(oFieldArray, "Email", "EMAIL", "C");
		AddFilterField(oFieldArray, "Nachname2", "NACHNAME2", "C");
		AddFilterField(oFieldArray, "Vorname2", "VORNAME2", "C");
		AddFilterField(oFieldArray, "Straße2", "STRASSE2", "C");
		AddFilterField(oFieldArray, "PLZ2", "PLZ2", "C");
		AddFilterField(oFieldArray, "Ort2", "ORT2", "C");
		AddFilterField(oFieldArray, "Nationalität", "NATION", "C");
		AddFilterField(oFieldArray, "Sprachenzug", "ZUG", "N");
		AddFilterField(oFieldArray, "Konfession", "KONFESSION", "N");
		AddFilterField(oFieldArray, "Status", "STATUS", "N");
		AddFilterField(oFieldArray, "Sperrcode", "SPERRUNG", "N");
		AddFilterField(oFieldArray, "Sperrdatum", "SPRDATUM", "D");
		AddFilterField(oFieldArray, "LetzteAusleihe", "LDATUM", "D");
		AddFilterField(oFieldArray, "Kontostand", "KONTO", "N");
		AddFilterField(oFieldArray, "JahresgebührBezahlt", "JGBEZAHLT", "L");
		AddFilterField(oFieldArray, "DatenschutzUnterschrieben", "DATENSCHUTZ_UNTERSCHRIEBEN", "L");
		AddFilterField(oFieldArray, "Leihfrequenz", "AUS_FREQ", "N");
		AddFilterField(oFieldArray, "Bemerkung", "BEMERKUNG", "C");
		AddFilterField(oFieldArray, "Selektiert", "SELEKT", "L");
	}
	else if (cServerName == "MEDIEN")
	{
		AddFilterField(oFieldArray, "MNummer", "MNUMMER", "C");
		AddFilterField(oFieldArray, "Signatur", "SIG", "C");
		AddFilterField(oFieldArray, "Autor", "AUTOR", "C");
		AddFilterField(oFieldArray, "Titel", "TITEL", "C");
		// The caption of this entry comes from a global instead of a fixed literal.
		AddFilterField(oFieldArray, brirevex.Functions.GetGlobal(m._untertitelcaption), "UTITEL", "C");
		AddFilterField(oFieldArray, "Zusatz", "BAND", "C");
		AddFilterField(oFieldArray, "Verlag", "VERLAG", "C");
		AddFilterField(oFieldArray, "EJahr", "EJAHR", "C");
		AddFilterField(oFieldArray, "ISBN", "ISBN", "C");
		AddFilterField(oFieldArray, "Zweigstelle", "ZWST", "N");
		AddFilterField(oFieldArray, "Preis", "PREIS", "N");
		AddFilterField(oFieldArray, "Standort", "STANDORT", "C");
		AddFilterField(oFieldArray, "Zugangsdatum", "ZUDATUM", "D");
		AddFilterField(oFieldArray, "letzte Ausleihe", "LDATUM", "D");
		AddFilterField(oFieldArray, "letzte Ausleihe von", "ZULETZT", "C");
		AddFilterField(oFieldArray, "Statistikgruppe", "GRUPPE1", "N");
		AddFilterField(oFieldArray, "Sachgruppe", "GRUPPE2", "C");
		AddFilterField(oFieldArray, "Medienart", "MCODE", "N");
		AddFilterField(oFieldArray, "Lesealter", "LALTER", "N");
		AddFilterField(oFieldArray, "FSK-Angabe", "FSK", "N");
		AddFilterField(oFieldArray, "Zustand", "ZUSTAND", "N");
		AddFilterField(oFieldArray, "Sprache", "SPRACHE", "N");
		AddFilterField(oFieldArray, "Kontrollcode", "KCODE", "N");
		AddFilterField(oFieldArray, "Leihstatus", "LSTAT", "N");
		AddFilterField(oFieldArray, "Leihfrequenz", "LFREQ", "N");
		AddFilterField(oFieldArray, "Leihfrequenz gesamt", "LFREQ2", "N");
		AddFilterField(oFieldArray, "Etat-Nr.", "ETATNR", "N");
		AddFilterField(oFieldArray, "Auflage", "AUFLAGE", "C");
		AddFilterField(oFieldArray, "Bemerkung", "BEMERKUNG", "C");
		AddFilterField(oFieldArray, "Band-Nr.", "BANDNR", "C");
		AddFilterField(oFieldArray, "Selektiert", "SELEKT", "L");
		AddFilterField(oFieldArray, "Inhaltsangabe", "INHALT", "C");
		AddFilterField(oFieldArray, "Kurzbeschreibung", "KURZBESCHR", "C");
		AddFilterField(oFieldArray, "Abschreibungsgrund", "A_GRUND", "N");
		AddFilterField(oFieldArray, "weitere Verwendung", "A_NUTZUNG", "N");
	}
	else if (oServer != null)
	{
		// The array is pre-sized to FCount rows of two slots. Slot 1 takes the field name, and
		// slot 2 takes {name, type} from column 2 of DBStruct.
		oFieldArray = XSharp.RT.Functions.ArrayNew(new __Usual[] { ((VO.DataServer)oServer).FCount, (__Usual)2 });
		aStruct = (__Array)((VO.DataServer)oServer).DBStruct;
		for (nA = 1u; (__Usual)nA <= ((VO.DataServer)oServer).FCount; nA++)
		{
			((IIndexer)oFieldArray[checked((int)nA) - 1])[0] = ((VO.DataServer)oServer).FieldName(new __Usual[] { (__Usual)nA });
			if (XSharp.RT.Functions.IsInstanceOf((object)oServer, (string)m._adoserver))
			{
				__Usual cType = ((IIndexer)aStruct[checked((int)nA) - 1])[1];
				((IIndexer)oFieldArray[checked((int)nA) - 1])[1] = (__Usual)new __Array(new __Usual[] { cType == (__Usual)"C" ? ((VO.DataServer)oServer).FieldName(new __Usual[] { (__Usual)nA }) : (__Usual)"" + ((VO.DataServer)oServer).FieldName(new __Usual[] { (__Usual)nA }), cType });
			}
		}
	}
	return (__Usual)oFieldArray;
}
[XSharp.Internal.ClipperCallingConvention(new string[] { "oError" })]
public static __Usual MyFilterHandler(params __Usual[] args)
{
	__Usual oError = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
	// After the message, the error object is rethrown wrapped, so the failure propagates to the
	// caller instead of being handled here.
	FehlerBox("My Filtre HAndler");
	throw new XSharp.Internal.WrappedException((object)__Usual.ToObject(oError));
}
[XSharp.Internal.ClipperCallingConvention(new string[] { "cString" })]
public static __Usual convertUmlautsForSeek(params __Usual[] args)
{
	__Usual cString = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
	int i;
	string ccString = "";
	for (i = 1; i <= XSharp.RT.Functions.Len(cString); i++)
	{
		// Each character is upper-cased before its code is read, so the result is upper-case even
		// where no mapping applies.
		int nAsc = checked((int)XSharp.Core.Functions.Asc(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(new __Usual[] { cString, (__Usual)i, (__Usual)1 }))));
		// Codes 192–198 become 65 ('A') and codes 217–220 become 85 ('U'). Codes 210–214 take the
		// numeric value of LL_OPTION_INCLUDEFONTDESCENT, and all other codes pass through
		// unchanged.
		if (nAsc >= 192 && nAsc <= 198)
		{
			nAsc = 65;
		}
		else if (nAsc >= 210 && nAsc <= 214)
		{
			nAsc = (int)(Functions.LL_OPTION_INCLUDEFONTDESCENT);
		}
		else if (nAsc >= 217 && nAsc <= 220)
		{
			nAsc = 85;
		}
		ccString += XSharp.Core.Functions.Chr(checked((uint)nAsc));
	}
	return (__Usual)ccString;
}
	}
}
#pragma warning restore 1591
