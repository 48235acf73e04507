using System;
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using Usual = XSharp.__Usual;

// What the loan desk asks of the loans table AUSLEIH. ASTATUS: 1 ausgeliehen, 2 vorgemerkt, 3 ausgeliehen und
// vorgemerkt, 4 Vormerkung zur Abholung bereit (der Vormerker ist benachrichtigt).
public partial class dbAusleih
{
	// SQL mit ?-Parametern über die globale Verbindung; liefert das Recordset
	public static Xs2Ado.AdoRecordSet Abfrage(string cSQL, params object[] aWerte)
	{
		int nRecords;
		return Befehl(cSQL, aWerte).Execute(out nRecords);
	}

	// SQL mit ?-Parametern ausführen; liefert die Zahl der betroffenen Zeilen
	public static int Ausfuehren(string cSQL, params object[] aWerte)
	{
		int nRecords;
		Befehl(cSQL, aWerte).Execute(out nRecords);
		return nRecords;
	}

	// der Befehl mit seinen ?-Parametern (für Recordsets, die getRecordset öffnet)
	internal static Xs2Ado.AdoCommand Befehl(string cSQL, object[] aWerte)
	{
		var oCmd = new Xs2Ado.AdoCommand();
		oCmd.ActiveConnection = (Xs2Ado.AdoConnection)__Usual.ToObject(c.Functions.getAdoConnection());
		oCmd.CommandText = cSQL;
		for (int i = 0; i < aWerte.Length; i++)
		{
			object o = aWerte[i];
			if (o is __Date d)
			{
				o = d.IsEmpty ? null : (object)d.Value;
			}
			int nTyp = o is int ? 3 : o is double ? 5 : o is DateTime ? 133 : 200;	// adInteger, adDouble, adDBDate, adVarChar
			oCmd.Parameters.Append(oCmd.CreateParameter("P" + i.ToString(), nTyp, 1, o is string s ? Math.Max(1, s.Length) : 0, Wert(o)));
		}
		return oCmd;
	}

	private static Usual Wert(object o) => o is string s ? (Usual)s : o is int n ? (Usual)n : o is double f ? (Usual)f : o is DateTime t ? (Usual)t : Usual._NIL;

	private static string Text(Usual u) => IsNil(u) ? "" : AllTrim(AsString(u));

	// Benutzernummer des ältesten Vormerkers (zur Abholung bereite zuerst), "" ohne Vormerkung; eine Vormerkung für einen
	// späteren Stichtag zählt erst ab diesem Tag. lBenachrichtigen (bei der Rückgabe): seine Vormerkung wird abholbereit.
	[ClipperCallingConvention(new string[] { "cMNummer", "lBenachrichtigen" })]
	public virtual Usual getAeltestenVormerker(params Usual[] args)
	{
		string cMNummer = args != null && args.Length > 0 ? Text(args[0]) : "";
		bool lBenachrichtigen = args != null && args.Length > 1 && IsLogic(args[1]) && (bool)args[1];
		Xs2Ado.AdoRecordSet oRS = Abfrage("SELECT RECID, BNUM, ASTATUS FROM ausleih WHERE MNUM=? AND (ASTATUS=2 OR ASTATUS=4) AND (RDATUM IS NULL OR RDATUM<=?) ORDER BY ASTATUS DESC, ADATUM ASC, RECID ASC",
			cMNummer, DateTime.Today);
		string cBNum = "";
		if (!oRS.EOF)
		{
			cBNum = Text(oRS.FieldGet("BNUM"));
			if (lBenachrichtigen && (int)oRS.FieldGet("ASTATUS") == 2)
			{
				Ausfuehren("UPDATE ausleih SET ASTATUS=4, ADATUM=? WHERE RECID=?", DateTime.Today, (int)oRS.FieldGet("RECID"));
			}
		}
		oRS.Close();
		return cBNum;
	}

	[ClipperCallingConvention(new string[] { "cBNummer", "cMNummer" })]
	public virtual Usual hatVormerkerMediumBereitsVorgemerkt(params Usual[] args)
	{
		Xs2Ado.AdoRecordSet oRS = Abfrage("SELECT COUNT(*) AS ANZAHL FROM ausleih WHERE BNUM=? AND MNUM=? AND (ASTATUS=2 OR ASTATUS=4)", Text(args[0]), Text(args[1]));
		bool lJa = (int)oRS.FieldGet("ANZAHL") > 0;
		oRS.Close();
		return lJa;
	}

	// heute ausgeliehen oder heute schon verlängert (die Frist ist dann schon die Verlängerungsfrist des Medientyps)
	[ClipperCallingConvention(new string[] { "cMNummer", "cBNummer" })]
	public virtual Usual heuteSchonVerlaengert(params Usual[] args)
	{
		Xs2Ado.AdoRecordSet oRS = Abfrage("SELECT a.ADATUM, a.RDATUM, m.MCODE FROM ausleih a JOIN medien m ON a.MNUM=m.MNUMMER WHERE a.MNUM=? AND a.BNUM=? AND (a.ASTATUS=1 OR a.ASTATUS=3)",
			Text(args[0]), Text(args[1]));
		bool lJa = false;
		if (!oRS.EOF)
		{
			__Date dVerl = (__Date)IVarGet(__Usual.ToObject(c.Functions.getMCode(IsNumeric(oRS.FieldGet("MCODE")) ? (int)oRS.FieldGet("MCODE") : 0)), "dVerlDatum");
			lJa = AlsDatum(oRS.FieldGet("ADATUM")) == Today() || (!dVerl.IsEmpty && AlsDatum(oRS.FieldGet("RDATUM")) == dVerl);
		}
		oRS.Close();
		return lJa;
	}

	[ClipperCallingConvention(new string[] { "cMNummer" })]
	public virtual Usual istDauerausleihe(params Usual[] args)
	{
		Xs2Ado.AdoRecordSet oRS = Abfrage("SELECT COUNT(*) AS ANZAHL FROM ausleih WHERE MNUM=? AND (ASTATUS=1 OR ASTATUS=3) AND ISTDAUER=1", Text(args[0]));
		bool lJa = (int)oRS.FieldGet("ANZAHL") > 0;
		oRS.Close();
		return lJa;
	}

	// löscht die Vormerkung (ASTATUS 2) des Benutzers; TRUE bei Erfolg, sonst steht der Grund in lastError
	[ClipperCallingConvention(new string[] { "cBNummer", "cMNummer" })]
	public virtual Usual loescheVormerkung(params Usual[] args)
	{
		string cBNum = Text(args[0]), cMNum = Text(args[1]);
		if (Ausfuehren("DELETE FROM ausleih WHERE BNUM=? AND MNUM=? AND ASTATUS=2", cBNum, cMNum) == 0)
		{
			lastError = "Keine Vormerkung von " + cBNum + " für " + cMNum + " gefunden.";
			return false;
		}
		StatusNachVormerkung(cMNum);
		return true;
	}

	// löscht die Vormerkung (auch die abholbereite) des Benutzers; der nächste Vormerker wird bei der nächsten Rückgabe
	// bzw. jetzt, wenn das Medium im Haus ist, abholbereit
	[ClipperCallingConvention(new string[] { "cBNummer", "cMNummer" })]
	public virtual Usual loescheVormerkungsNachricht(params Usual[] args)
	{
		string cBNum = Text(args[0]), cMNum = Text(args[1]);
		Ausfuehren("DELETE FROM ausleih WHERE BNUM=? AND MNUM=? AND (ASTATUS=2 OR ASTATUS=4)", cBNum, cMNum);
		StatusNachVormerkung(cMNum);
		return true;
	}

	// MEDIEN.LSTAT und die Ausleihe nach dem Wegfall einer Vormerkung: 2 bei weiteren Vormerkungen, sonst 1 (verliehen) oder 0
	private static void StatusNachVormerkung(string cMNum)
	{
		Xs2Ado.AdoRecordSet oRS = Abfrage("SELECT SUM(CASE WHEN ASTATUS=2 OR ASTATUS=4 THEN 1 ELSE 0 END) AS VORM, SUM(CASE WHEN ASTATUS=1 OR ASTATUS=3 THEN 1 ELSE 0 END) AS AUSL FROM ausleih WHERE MNUM=?", cMNum);
		int nVorm = IsNumeric(oRS.FieldGet("VORM")) ? (int)oRS.FieldGet("VORM") : 0;
		int nAusl = IsNumeric(oRS.FieldGet("AUSL")) ? (int)oRS.FieldGet("AUSL") : 0;
		oRS.Close();
		if (nVorm == 0)
		{
			Ausfuehren("UPDATE ausleih SET ASTATUS=1 WHERE MNUM=? AND ASTATUS=3", cMNum);
		}
		Ausfuehren("UPDATE medien SET LSTAT=? WHERE MNUMMER=?", nVorm > 0 ? 2 : (nAusl > 0 ? 1 : 0), cMNum);
	}

	// Mahnstufe der aktuellen Ausleihe: 1-3 ab dem geplanten Mahndatum, 4 ab dem Sperrdatum, 0 sonst (auch bei Vormerkungen)
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual getMahnstufe(params Usual[] args)
	{
		int nStatus = IsNumeric(FIELDGET(m._astatus)) ? (int)FIELDGET(m._astatus) : 0;
		if (nStatus != 1 && nStatus != 3)
		{
			return 0;
		}
		__Date dHeute = Today();
		string[] aFelder = { "GEPL_SPERRDAT", "GEPL_MAHNDAT3", "GEPL_MAHNDAT2", "GEPL_MAHNDAT1" };
		for (int i = 0; i < aFelder.Length; i++)
		{
			__Date d = AlsDatum(FIELDGET(new __Symbol(aFelder[i])));
			if (!d.IsEmpty && d <= dHeute)
			{
				return 4 - i;
			}
		}
		return 0;
	}

	internal static __Date AlsDatum(Usual u) => IsDate(u) ? (__Date)u : __Date.NullDate();
}
