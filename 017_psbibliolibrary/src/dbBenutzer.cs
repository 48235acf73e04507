/*
 * Implements the library-user (Benutzer) record on top of psAdoServer, using the current row's
 * fields through FIELDGET/FIELDPUT and building ad hoc SQL against BENUTZER, AUSLEIH and the table
 * in cTableName for lookups that concern other rows. The user number BNUMMER links the methods
 * together: it is trimmed, quote-escaped with EscapeSql and then used for deletion checks, loan
 * and reservation lookups, the dunning level and the fee booking. GetNewBNUM, istBNummerGueltig
 * and ExistsBNummer work as a set to produce a free number, and the PRUEFZIFFER global decides
 * whether a check digit is generated and checked. istVormerkungDa stores its result list in the
 * instance field.
 */
using System;
using XSharp;
using XSharp.Internal;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Glob = brirevex.Functions;
using Lib = c.Functions;

public class dbBenutzer : psAdoServer
{
	/// <summary>
	/// Holds the MNUM values found by the last istVormerkungDa call, and is replaced with a fresh
	/// array on every call that gets past the empty-number check.
	/// </summary>
	protected __Array aVormerkungenZurAbholung;

	/// <summary>
	/// True only when the row's HISTORY flag is set and the global HISTORYTAGE is above zero.
	/// </summary>
	public virtual __Usual historySpeichern
	{
		get
		{
			if (this.FIELDGET(new __Symbol("HISTORY")) == true && Glob.GetGlobal(new __Symbol("HISTORYTAGE")) > 0)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Doubles each single quote so that a value can sit inside a '...' SQL literal, and passes
	/// null through unchanged.
	/// </summary>
	private static string EscapeSql(string value)
	{
		return value == null ? value : value.Replace("'", "''");
	}

	/// <summary>
	/// Refuses the delete while AUSLEIH still has any row for this BNUM and sets lastError. After a
	/// successful base delete it renames the user's photo to Geloescht_&lt;BNUM&gt;.jpg.
	/// lBackupRecord defaults to true.
	/// </summary>
	[ClipperCallingConvention(new string[] { "lBackupRecord" })]
	public override __Usual DeleteSQL(params __Usual[] args)
	{
		__Usual lBackupRecord = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		string cBnum;
		bool result = true;
		// Capture BNUMMER before the base delete, because it is still needed afterwards for the
		// photo file name.
		RT.Default(ref lBackupRecord, true);
		cBnum = Core.AllTrim((string)this.FIELDGET(new __Symbol("BNUMMER")));
		if ((int)RT.Send(Lib.getRecordset("SELECT count(*) as anzahl From AUSLEIH WHERE BNUM='" + EscapeSql(cBnum) + "'"), "fieldget", new __Symbol("ANZAHL")) != 0)
		{
			lastError = "Ausleiher kann nicht gelöscht werden. Es sind noch Medien ausgeliehen!";
			result = false;
		}
		else
		{
			if ((bool)base.DeleteSQL(lBackupRecord))
			{
				Core.FRename((string)(Glob.GetGlobal(new __Symbol("DIR_BENUTZERFOTOS")) + "\\" + cBnum + ".jpg"), (string)(Glob.GetGlobal(new __Symbol("DIR_BENUTZERFOTOS")) + "\\Geloescht_" + cBnum + ".jpg"));
			}
			else
			{
				lastError = "Datensatz kann momentan nicht gelöscht werden.";
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// With a user number, reads ERMAESSIGT and GEBDAT from BENUTZER for that number, and an
	/// unknown number gives false; without one, uses the current row. The age compares calendar
	/// years only, so someone born 16 years before the current year counts as 16 all year long when
	/// checked against JUGENDSTATUSBIS.
	/// </summary>
	[ClipperCallingConvention(new string[] { "cBNum" })]
	public virtual __Usual ermaessigt(params __Usual[] args)
	{
		__Usual cBNum = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		if (!RT.IsNil(cBNum))
		{
			Xs2Ado.AdoRecordSet rs = (Xs2Ado.AdoRecordSet)__Usual.ToObject(Lib.getRecordset("SELECT ERMAESSIGT, GEBDAT FROM BENUTZER WHERE BNUMMER='" + EscapeSql(Core.AllTrim((string)cBNum)) + "'"));
			if (rs.RecordCount > 0)
			{
				if ((bool)rs.FieldGet(new __Symbol("ERMAESSIGT")) || (int)RT.Year(RT.Today()) - (int)RT.Year((__Date)rs.FieldGet(new __Symbol("GEBDAT"))) <= Glob.GetGlobal(new __Symbol("JUGENDSTATUSBIS")))
				{
					return true;
				}
			}
			else
			{
				return false;
			}
		}
		else
		{
			// anhand des jahrgangs
			if ((bool)this.FIELDGET(new __Symbol("ERMAESSIGT")) || (int)RT.Year(RT.Today()) - (int)RT.Year((__Date)this.FIELDGET(new __Symbol("GEBDAT"))) <= Glob.GetGlobal(new __Symbol("JUGENDSTATUSBIS")))
			{
				return true;
			}
			return false;
		}
		// Reached when the user exists but is neither reduced nor young enough.
		return false;
	}

	[ClipperCallingConvention(new string[] { "cBNummer" })]
	public virtual __Usual ExistsBNummer(params __Usual[] args)
	{
		__Usual cBNummer = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		if (RT.Empty(cBNummer))
		{
			return false;
		}
		psAdoRecordSet rs = (psAdoRecordSet)__Usual.ToObject(Lib.getRecordset("select bnummer from " + cTableName + " where bnummer='" + EscapeSql(Core.AllTrim((string)cBNummer)) + "'"));
		if (rs.RecordCount >= 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Exact age in whole years. Example: GEBDAT on day 15 of month 6, today day 10 of month 6, so
	/// the year difference is reduced by 1 because the birthday has not yet come.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual getAlter(params __Usual[] args)
	{
		__Date dGebdat = (__Date)this.FIELDGET(new __Symbol("GEBDAT"));
		int dd = (int)RT.Day(dGebdat);
		int mm = (int)RT.Month(dGebdat);
		int yy = (int)RT.Year(dGebdat);
		int nAlter = (int)RT.Year(RT.Today()) - yy;
		if ((int)RT.Month(RT.Today()) < mm)
		{
			nAlter--;
		}
		else if ((int)RT.Month(RT.Today()) == mm && (int)RT.Day(RT.Today()) < dd)
		{
			nAlter--;
		}
		return nAlter;
	}

	/// <summary>
	/// Highest dunning level across all of this user's AUSLEIH rows, with levels 4 and 5 counted as
	/// 0. A user flagged NOMAHNUNG, or one with no loans, gets 0.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual getMahnstufe(params __Usual[] args)
	{
		dbAusleih dbAusleih;
		int nMstufe = 0, nTemp = 0;
		string cBNum = "";
		dbAusleih = new dbAusleih();
		dbAusleih.SetOrder("BNUM");
		cBNum = Core.AllTrim((string)this.FIELDGET(new __Symbol("BNUMMER")));
		if ((bool)dbAusleih.Seek(cBNum) && !(bool)this.FIELDGET(new __Symbol("NOMAHNUNG")))
		{
			// The BNUM order keeps one user's loans together, so the loop stops at the first row
			// belonging to a different user or at EOF.
			while (Core.AllTrim((string)dbAusleih.FIELDGET(new __Symbol("BNUM"))) == cBNum && !(bool)dbAusleih.EoF)
			{
				nTemp = (int)dbAusleih.getMahnstufe();
				if (nTemp == 4 || nTemp == 5)
				{
					nTemp = 0;
				}
				nMstufe = (int)RT.Max(nMstufe, nTemp);
				dbAusleih.Skip();
			}
		}
		else
		{
			nMstufe = 0;
		}
		// Runs on both paths, so the temporary dbAusleih server is closed whether or not a loan
		// was found.
		dbAusleih.Close();
		return nMstufe;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual getName(params __Usual[] args)
	{
		// Builds "DTITEL NACHNAME, VORNAME", leaving out the title and its space when DTITEL is
		// empty, for example "Dr. N, V" or "N, V".
		return (RT.Empty(Core.AllTrim((string)this.FIELDGET(new __Symbol("DTITEL")))) ? "" : Core.AllTrim((string)this.FIELDGET(new __Symbol("DTITEL"))) + " ") + Core.AllTrim((string)this.FIELDGET(new __Symbol("NACHNAME"))) + ", " + Core.AllTrim((string)this.FIELDGET(new __Symbol("VORNAME")));
	}

	/// <summary>
	/// Without an argument, continues from LastBNUM in the [Schalter] section of the global ini
	/// file, and an empty or invalid start value falls back to ten zeros. It increments until a
	/// number is both valid and unused, then records it through Lib.SetNewBNUM.
	/// </summary>
	[ClipperCallingConvention(new string[] { "cLastBnum" })]
	public virtual __Usual GetNewBNUM(params __Usual[] args)
	{
		__Usual cLastBnum = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		string cTemp = "";
		if (RT.IsNil(cLastBnum))
		{
			cLastBnum = new IniFile(Glob.GetGlobal(new __Symbol("PSBIBLIO_GLOBAL_INI"))).GetString("Schalter", "LastBNUM");
		}

		if (RT.Empty(cLastBnum) || !(bool)istBNummerGueltig((string)cLastBnum))
		{
			cLastBnum = "0000000000";
		}

		while (true)
		{
			// loop um auf jeden Fall eine noch nicht vergebene Nummer zu erhalten
			if ((bool)Glob.GetGlobal(new __Symbol("PRUEFZIFFER")))
			{
				// +1 um eine Nummer hochzählen, StrZero mit Länge des Formats
				cLastBnum = RT.StrZero(RT.Val(Core.Left((string)cLastBnum, RT.Len(Glob.GetGlobal(new __Symbol("BNUMMERFORMAT"))) - 1u)) + 1, (int)(RT.Len(Glob.GetGlobal(new __Symbol("BNUMMERFORMAT"))) - 1u));
				cTemp = (string)Lib.bgen(cLastBnum);
			}
			else
			{
				cLastBnum = RT.StrZero(RT.Val((string)cLastBnum) + 1, (int)RT.Len(Glob.GetGlobal(new __Symbol("BNUMMERFORMAT"))));
				cTemp = (string)cLastBnum;
			}
			// Feeds the finished number back in, so the next pass counts up from it if it is
			// taken.
			cLastBnum = cTemp;
			if ((bool)istBNummerGueltig((string)cLastBnum) && !(bool)ExistsBNummer(cLastBnum))
			{
				break;
			}
		}

		Lib.SetNewBNUM(cLastBnum);
		return cLastBnum;
	}

	/// <summary>
	/// Empty numbers are invalid. With PRUEFZIFFER off, any non-empty number passes.
	/// </summary>
	public virtual __Usual istBNummerGueltig(string cBNummer)
	{
		cBNummer = Core.AllTrim(cBNummer);
		if (RT.Empty(cBNummer))
		{
			return false;
		}
		if ((bool)Glob.GetGlobal(new __Symbol("PRUEFZIFFER")))
		{
			return Lib.bpruef(cBNummer);
		}
		else
		{
			return true;
		}
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual istDatensatzLeer(params __Usual[] args)
	{
		if (RT.Empty(Core.AllTrim((string)this.FIELDGET(new __Symbol("BNUMMER")))) &&
			RT.Empty(Core.AllTrim((string)this.FIELDGET(new __Symbol("NACHNAME")))) &&
			RT.Empty(Core.AllTrim((string)this.FIELDGET(new __Symbol("VORNAME")))))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true both for a failed check digit and for a real duplicate, setting a different
	/// lastError in each case. The query leaves out this row's own RECID, so saving an unchanged
	/// number is not reported as a duplicate.
	/// </summary>
	public virtual __Usual istDuplikatVorhanden(string cBNummer)
	{
		cBNummer = Core.AllTrim(cBNummer);
		if ((bool)Glob.GetGlobal(new __Symbol("PRUEFZIFFER")) && !(bool)Lib.bpruef(cBNummer))
		{
			lastError = "Die Benutzernummer ist nicht Prüfzifferkonform. Mit <F9> im Eingabfeld erhalten Sie einen Vorschlag.";
			return true;
		}
		int nRecid = (int)this.FIELDGET(new __Symbol("RECID"));
		if ((int)RT.Send(Lib.getRecordset("SELECT COUNT(*) as anzahl FROM BENUTZER WHERE BNUMMER='" +
			EscapeSql(Core.AllTrim(cBNummer)) + "' AND RECID!=" + Core.AllTrim(RT.Str(nRecid))), "Fieldget", new __Symbol("ANZAHL")) == 0)
		{
			return false;
		}
		lastError = "Die eingegebene Benutzernummer existiert bereits. " + "\r\n" +
			"Bitte wählen Sie eine andere, um Verwechslungen zu vermeiden.";
		return true;
	}

	/// <summary>
	/// Collects the MNUM of every AUSLEIH row with astatus 4 for this user into
	/// aVormerkungenZurAbholung and returns whether there was any.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual istVormerkungDa(params __Usual[] args)
	{
		string cBnum;
		cBnum = Core.AllTrim((string)this.FIELDGET(new __Symbol("BNUMMER")));
		if (RT.Empty(cBnum))
		{
			Lib.logWrite("Fehler: istVormerkungDa() liefert leere Benutzernummer");
			return false;
		}
		psAdoRecordSet rs = (psAdoRecordSet)__Usual.ToObject(Lib.getRecordset("SELECT mnum FROM ausleih where astatus=4 and bnum='" + EscapeSql(cBnum) + "';"));
		aVormerkungenZurAbholung = new __Array(new __Usual[0]);
		while (!rs.EOF)
		{
			RT.AAdd(aVormerkungenZurAbholung, rs.FieldGet(new __Symbol("MNUM")));
			rs.MoveNext();
		}
		if (RT.ALen(aVormerkungenZurAbholung) > 0)
		{
			return true;
		}
		return false;
	}

	public virtual __Usual setNeueBNummer(string cNeueBNummer)
	{
		Lib.FehlerBox("setNeueBNummer kann entfernt werden. Das regeln jetzt die Trigger");
		return default(__Usual);
	}

	/// <summary>
	/// Stamps geae_am with the SQL Server getdate() and geae_durch with the global USERNAME on
	/// every BENUTZER row carrying this number.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual updateLetzteAenderung(params __Usual[] args)
	{
		string cBnum;
		cBnum = Core.AllTrim((string)this.FIELDGET(new __Symbol("BNUMMER")));
		Lib.adoExec("update benutzer set geae_am=getdate(), geae_durch='" + EscapeSql((string)Glob.GetGlobal(new __Symbol("USERNAME"))) + "' where bnummer='" + EscapeSql(cBnum) + "'");
		return default(__Usual);
	}

	/// <summary>
	/// wirdGemahnt, zahltLeihgeb and zahltMahngeb each return the inverse of their NO* flag field.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual wirdGemahnt(params __Usual[] args)
	{
		if ((bool)this.FIELDGET(new __Symbol("NOMAHNUNG")))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Books a payment given as text. A zero amount books nothing. A positive amount is written
	/// with VORGANG 5 and a negative one with 6, and the new balance goes both into the fee row's
	/// KONTONEU and into this row's KONTO.
	/// </summary>
	[ClipperCallingConvention(new string[] { "cAmount" })]
	public virtual __Usual zahleEin(params __Usual[] args)
	{
		__Usual cAmount = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		__Float fAmount;
		string cBNummer;
		// Sets the runtime's decimal and fixed-format settings to two decimals before the amount
		// text is parsed.
		Core.SetDecimal(2u);
		Core.SetFixed(true);
		// 1. totalbetrag
		fAmount = (__Float)RT.Val((string)cAmount);
		if (fAmount == 0)
		{
			return default(__Usual);
		}
		dbGebuehren oG = new dbGebuehren();
		// Example: KONTO 10.00 and cAmount "2.50" give 12.50.
		__Float konto = (__Float)(this.FIELDGET(new __Symbol("KONTO")) + fAmount);
		oG.Append();
		if (fAmount > 0)
		{
			oG.FIELDPUT(new __Symbol("VORGANG"), 5);
		}
		else if (fAmount < 0)
		{
			oG.FIELDPUT(new __Symbol("VORGANG"), 6);
		}
		cBNummer = Core.AllTrim((string)this.FIELDGET(new __Symbol("BNUMMER")));
		oG.FIELDPUT(new __Symbol("BNUMMER"), cBNummer);
		oG.FIELDPUT(new __Symbol("DATUM"), RT.Today());
		oG.FIELDPUT(new __Symbol("GEBUEHR"), fAmount);
		oG.FIELDPUT(new __Symbol("MNUMMER"), "");
		oG.FIELDPUT(new __Symbol("KONTONEU"), konto);
		this.FIELDPUT(new __Symbol("KONTO"), konto); // self ist die Benutzerdatei
		oG.Close();
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual zahltLeihgeb(params __Usual[] args)
	{
		if ((bool)this.FIELDGET(new __Symbol("NOLEIHGEB")))
		{
			return false;
		}
		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual zahltMahngeb(params __Usual[] args)
	{
		if ((bool)this.FIELDGET(new __Symbol("NOMAHNGEB")))
		{
			return false;
		}
		return true;
	}
}
