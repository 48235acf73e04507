/*
 * Writes fee (Gebuehren) bookings. AddGebuehrRecord inserts one row directly with SQL, with text
 * values trimmed and quote-escaped by its own EscapeSql.
 */
using System;
using XSharp;
using XSharp.Internal;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Lib = c.Functions;

public class dbGebuehren : psAdoServer
{
	private static string EscapeSql(string value)
	{
		return value == null ? value : value.Replace("'", "''");
	}

	/// <summary>
	/// The amount is stored with its sign flipped, so nGebuehr 3.00 is written as -3.00, while
	/// nKontoNeu is stored as given. datum is set by the database to CURRENT_TIMESTAMP, and a
	/// missing cKommentar becomes an empty string.
	/// </summary>
	[ClipperCallingConvention(new string[] { "cBNummer", "cMNummer", "nVorgang", "nGebuehr", "nKontoNeu", "cKommentar" })]
	public virtual __Usual AddGebuehrRecord(params __Usual[] args)
	{
		int nArgs = args != null ? args.Length : 0;
		__Usual cBNummer = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual cMNummer = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual nVorgang = nArgs >= 3 ? args[2] : __Usual._NIL;
		__Usual nGebuehr = nArgs >= 4 ? args[3] : __Usual._NIL;
		__Usual nKontoNeu = nArgs >= 5 ? args[4] : __Usual._NIL;
		__Usual cKommentar = nArgs >= 6 ? args[5] : __Usual._NIL;
		RT.Default(ref cKommentar, "");
		Lib.adoExec("INSERT INTO gebuehren (bnummer, datum, vorgang, gebuehr, mnummer, kontoneu, kommentar) values ('" +
			EscapeSql(Core.AllTrim((string)cBNummer)) + "', CURRENT_TIMESTAMP, " + RT.Str(nVorgang) + ", " +
			Lib.toSQLDecimalString(nGebuehr * -1) + ", '" +
			EscapeSql(Core.AllTrim((string)cMNummer)) + "', " +
			Lib.toSQLDecimalString(nKontoNeu) + ", '" + EscapeSql((string)cKommentar) + "')");
		return default(__Usual);
	}
}
