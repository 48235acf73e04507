using System;
using XSharp;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

public partial class llDrucken
{
	/// <summary>
	/// Variables every template can use besides the record's fields: DATUM (today, as List &amp; Label date), UHRZEIT,
	/// LIZENZNEHMER, DATENPFAD and, with a server, ANZAHL (the records to print: the marked ones, else all).
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "hJob", "oServer" })]
	public virtual unsafe __Usual LlDefineAdditionalVariables(params __Usual[] args)
	{
		int hJob = (int)(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
		object oServer = args != null && args.Length > 1 ? __Usual.ToObject(args[1]) : null;

		// List & Label dates are Julian day numbers (11.12.1998 = 2451158, as in LlDefineData)
		int nJulian = 2451158 + (DateTime.Today - new DateTime(1998, 12, 11)).Days;
		c.Functions.LlDefineVariableExt(hJob, "DATUM", nJulian.ToString(), c.Functions.LL_DATE, null);
		c.Functions.LlDefineVariableExt(hJob, "UHRZEIT", DateTime.Now.ToString("HH:mm"), c.Functions.LL_TEXT, null);
		c.Functions.LlDefineVariableExt(hJob, "LIZENZNEHMER", Text(brirevex.Functions.GetGlobal(new __Symbol("LIZENZNEHMER"))), c.Functions.LL_TEXT, null);
		c.Functions.LlDefineVariableExt(hJob, "DATENPFAD", Text(brirevex.Functions.GetGlobal(m._datadir)), c.Functions.LL_TEXT, null);
		if (oServer != null)
		{
			__Array aMarkiert = IsAccess(oServer, "aSelection") ? __Usual.ToObject(IVarGet(oServer, "aSelection")) as __Array : null;
			long nAnzahl = aMarkiert != null && aMarkiert.Length > 0 ? aMarkiert.Length : (long)IVarGet(oServer, "RecCount");
			c.Functions.LlDefineVariableExt(hJob, "ANZAHL", nAnzahl.ToString(), c.Functions.LL_NUMERIC, null);
		}
		return __Usual._NIL;
	}

	// Zahl bzw. Datum (List & Label: Julianischer Tag, 11.12.1998 = 2451158, unabhängig vom Datumsformat) eines Feldes; NULL (NIL) und ein leeres Datum ergeben einen leeren Wert
	private static string LlZahl(__Usual u)
	{
		return IsNil(u) ? "" : Str(u);
	}

	private static string LlDatum(__Usual u)
	{
		return IsNil(u) || IsDate(u) && Empty(u) ? "" : Str((__Usual)2451158 + (u - (__Usual)ConDate(1998, 12, 11)));
	}

	private static string Text(__Usual u)
	{
		return IsString(u) ? AllTrim((string)u) : "";
	}
}
