using System;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

// Init of the ADO servers: a SQL statement or table name opens that source; without one (NIL or the DBF-era
// flags lShare/lReadOnly) a server class opens its own table (getServerList), optionally with a standard WHERE clause.
public partial class psAdoServer
{
	[ClipperCallingConvention(new string[] { "uSource", "uConn", "nCursor", "nLock", "nOptions", "lLongNames", "cStandardWhereClause" })]
	public psAdoServer(params __Usual[] args) : base(QuellArgumente(args))
	{
		__Usual cWhere = (args != null && args.Length > 6) ? args[6] : __Usual._NIL;
		if (IsString(cWhere))
		{
			cStandardWhereClause = XSharp.Core.Functions.AllTrim((string)cWhere);
		}
		if (oRs == null)
		{
			cTableName = TabelleDerKlasse(GetType().Name);
			OeffneTabelle((args != null && args.Length > 1) ? args[1] : __Usual._NIL);
		}
		else
		{
			cTableName = symName.ToString().ToLowerInvariant();
		}
	}

	// Quelle für AdoServer: nur eine SQL-Anweisung/Tabelle oder ein Recordset, sonst öffnet der Server selbst seine Tabelle
	private static __Usual[] QuellArgumente(__Usual[] args)
	{
		if (args == null || args.Length == 0)
		{
			return new __Usual[0];
		}
		__Usual uSource = args[0];
		if ((IsString(uSource) && !Empty(uSource)) || (IsObject(uSource) && __Usual.ToObject(uSource) is Xs2Ado.AdoRecordSet))
		{
			__Usual[] aRet = new __Usual[Math.Min(args.Length, 5)];
			System.Array.Copy(args, aRet, aRet.Length);
			return aRet;
		}
		return new __Usual[0];
	}

	// Tabelle eines Server-Klassennamens laut getServerList (z.B. dbStatistikGruppe -> statgru), sonst der Name ohne "db"
	public static string TabelleDerKlasse(string cKlasse)
	{
		__Array aServer = (__Array)c.Functions.getServerList();
		for (int i = 1; i <= aServer.Length; i++)
		{
			__Array aEintrag = (__Array)aServer[i - 1];
			if (string.Equals(aEintrag[0].ToString().TrimStart('#'), cKlasse, StringComparison.OrdinalIgnoreCase))
			{
				return (string)aEintrag[2];
			}
		}
		string cName = cKlasse.ToLowerInvariant();
		return cName.StartsWith("db") ? cName.Substring(2) : cName;
	}

	// öffnet SELECT * FROM <cTableName> [WHERE <cStandardWhereClause>] über die übergebene oder die globale Verbindung
	protected virtual void OeffneTabelle(__Usual uConn)
	{
		string cSql = "SELECT * FROM " + cTableName + (cStandardWhereClause != "" ? " WHERE " + cStandardWhereClause : "");
		try
		{
			oConn = __Usual.ToObject(uConn) as Xs2Ado.AdoConnection ?? Xs2Ado_Runtime.Functions.AdoGetConnection();
			cSource = cSql;
			Xs2Ado.AdoRecordSet oNeu = new Xs2Ado.AdoRecordSet();
			oNeu.CursorLocation = 3;	// adUseClient
			oNeu.Open(cSql, new __Usual((object)oConn), 1, 3, -1);	// adOpenKeyset, adLockOptimistic
			symName = new __Symbol(cTableName.ToUpperInvariant());
			SetRecordSet(oNeu);
		}
		catch (Exception e)
		{
			Error(new __Usual((object)e), "INIT");
		}
	}
}

// Init of dbQuery: a SQL statement, the name its grid settings are stored under, and the search condition it came from.
public partial class dbQuery
{
	[ClipperCallingConvention(new string[] { "cSQL", "cAlternateServerName", "cFilter" })]
	public dbQuery(params __Usual[] args) : base((args != null && args.Length > 0) ? args[0] : __Usual._NIL)
	{
		__Usual cName = (args != null && args.Length > 1) ? args[1] : __Usual._NIL;
		__Usual cBedingung = (args != null && args.Length > 2) ? args[2] : __Usual._NIL;
		_cAlternateServerName = IsString(cName) ? (string)cName : "";
		cFilter = IsString(cBedingung) ? (string)cBedingung : "";
		if (oRs != null)
		{
			this.AssignNiceColumnNames();
		}
	}
}
