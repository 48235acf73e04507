/*
 * Data-access classes for a library application, each derived from psAdoServer. Some methods work
 * through the inherited record API (order, seek, skip, record number), and others build SQL text
 * that runs through getRecordset or adoExec. Every method reads its Clipper-style params array by
 * position and uses NIL for any argument that is missing. Keyword copying chains getSwoerterArray
 * into setNewSwort, and synonym lookups need ladeSynonymTabelle to fill aSynTable before
 * getSynonyme or getSynonymeAlsArray is called.
 */
using System;
using XSharp;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using psFunctions = c.Functions;

public class dbSerie : psAdoServer
{
    /// <summary>
    /// Passed to orderInfo to read the name of the active order, so existiertSerie can switch back
    /// to it after seeking on SNAME.
    /// </summary>
    private const int DBOI_NAME = 5;

    [XSharp.Internal.ClipperCallingConvention(new string[] { "cSerienName" })]
    public virtual __Usual existiertSerie(params __Usual[] args)
    {
        __Usual cSerienName = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        int nOldRec;
        int nNummer = 0;
        string cSName = "";
        // The current order and record number are saved before the seek, so the caller's order and
        // position are restored afterwards.
        cSName = (string)orderInfo(DBOI_NAME);
        nOldRec = (int)((VO.DataServer)this).RecNo;
        SetOrder("SNAME");
        // Trimming drops stray blanks so the value matches the SNAME key. GoTop before Seek starts
        // the search from a known position.
        cSerienName = Core.AllTrim((string)cSerienName);
        ((VO.DataServer)this).GoTop();
        ((VO.DataServer)this).Seek(cSerienName);
        // When Seek finds no record, nNummer keeps its initial 0, so a result of 0 means no series
        // with that name exists.
        if ((bool)Found)
        {
            nNummer = (int)((VO.DataServer)this).FIELDGET(new __Symbol("SNUMMER"));
        }
        // Restores the saved order and record. Without this, callers iterating the server would
        // find their order and position changed.
        SetOrder(cSName);
        ((VO.DataServer)this).RecNo = nOldRec;
        return nNummer;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "cSerie" })]
    public virtual __Usual setSerie(params __Usual[] args)
    {
        __Usual cSerie = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        int nSerie;
        // existiertSerie returns the existing series number, or 0 when the name is not found.
        nSerie = (int)existiertSerie(cSerie);
        if (nSerie == 0)
        {
            // In the not-found branch an error box is shown and a new record is appended holding
            // the name and nSerie's current value (0) as SNUMMER. Both branches return nSerie.
            psFunctions.FehlerBox("setSerie:Fix");
            ((VO.DataServer)this).Append();
            ((VO.DataServer)this).FIELDPUT(new __Symbol("SNUMMER"), nSerie);
            ((VO.DataServer)this).FIELDPUT(new __Symbol("SNAME"), cSerie);
            return nSerie;
        }
        return nSerie;
    }
}

public class dbStatistik : psAdoServer
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual addNewDay(params __Usual[] args)
    {
        // Counts statist rows whose ATAG date equals the database server's current date. Only when
        // that count is 0 is a row for today inserted, so a second call on the same day inserts
        // nothing.
        if (RT.Send(psFunctions.getRecordset("SELECT count(*) as anzahl from statist where convert(date, atag)=convert(date, GETDATE());"), "FIELDGET", new __Symbol("ANZAHL")) == 0)
        {
            psFunctions.adoExec("INSERT INTO statist (ATAG) values(convert(date, getdate()));");
        }

        return __Usual._NIL;
    }
}

public partial class dbSWort : psAdoServer
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer_source", "cMNummer_dest" })]
    public virtual __Usual copySWoerter(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual cMNummer_source = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cMNummer_dest = nArgs >= 2 ? args[1] : __Usual._NIL;
        __Array aSworte;
        aSworte = (__Array)getSwoerterArray(cMNummer_source);
        // The loop is 1-based like ALen, while the array indexer here is 0-based, hence w - 1.
        // setNewSwort skips words the destination already has.
        for (int w = 1; w <= RT.ALen(aSworte); w++)
        {
            setNewSwort(cMNummer_dest, aSworte[w - 1]);
        }
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "MNUMMER" })]
    public override __Usual getSWoerter(params __Usual[] args)
    {
        __Usual MNUMMER = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        string cReturn = "";
        cReturn = "";
        Xs2Ado.AdoRecordSet oRS;
        string cMNummer;
        // Doubling single quotes keeps the number inside the quoted SQL literal.
        cMNummer = RT.StrTran(Core.AllTrim((string)MNUMMER), "'", "''");
        string cSql;
        cSql = "SELECT s.wort FROM SWORT S where S.INVNUM='" + cMNummer + "' order by s.wort asc;";

        oRS = (Xs2Ado.AdoRecordSet)__Usual.ToObject(psFunctions.getRecordset(cSql));
        while (!oRS.EOF)
        {
            // Each trimmed word is followed by ", ", so the string always ends with a trailing
            // separator until it is cut below.
            cReturn += Core.AllTrim((string)oRS.FieldGet(new __Symbol("WORT"))) + ", ";
            oRS.MoveNext();
        }
        oRS.Close();

        if (!RT.Empty(cReturn))
        {
            // Cuts at the last comma. For "A, B, " RAt finds the comma at position 5, and
            // SubStr(1, 4) returns "A, B". When no rows are found, the empty string is returned
            // unchanged.
            return RT.SubStr(cReturn, 1, (int)Core.RAt(",", cReturn) - 1);
        }
        return cReturn;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer" })]
    public virtual __Usual getSwoerterArray(params __Usual[] args)
    {
        __Usual cMNummerParam = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        __Array aSwoerter = new __Array();
        Xs2Ado.AdoRecordSet oRS;
        string cSql;
        string cMNummer;
        cMNummer = RT.StrTran(Core.AllTrim((string)cMNummerParam), "'", "''");
        // Unlike getSWoerter this query has no ORDER BY, and the words are added untrimmed.
        cSql = "SELECT s.wort, s.invnum FROM SWORT S where S.INVNUM='" + cMNummer + "';";

        oRS = (Xs2Ado.AdoRecordSet)__Usual.ToObject(psFunctions.getRecordset(cSql));
        while (!oRS.EOF)
        {
            RT.AAdd(aSwoerter, oRS.FieldGet(new __Symbol("WORT")));
            oRS.MoveNext();
        }

        oRS.Close();
        return aSwoerter;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer", "cSWort" })]
    public virtual __Usual setNewSwort(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual cMNummer = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cSWort = nArgs >= 2 ? args[1] : __Usual._NIL;
        string cSqlCheck;

        // The word goes through sqlEscape, and the number gets the same quote doubling as the
        // other SWORT queries.
        cSWort = psFunctions.sqlEscape((string)cSWort);
        cMNummer = RT.StrTran(Core.AllTrim((string)cMNummer), "'", "''");

        // The existence check and the INSERT are sent as one batch in a single adoExec call, whose
        // return value is passed back to the caller.
        cSqlCheck = "IF NOT EXISTS (";
        cSqlCheck += "SELECT * FROM SWORT WHERE INVNUM='" + Core.AllTrim((string)cMNummer) + "' AND Upper(WORT)='" + Core.AllTrim((string)cSWort) + "'";
        cSqlCheck += ") ";
        cSqlCheck += "BEGIN ";
        cSqlCheck += " INSERT INTO SWORT (INVNUM, WORT) VALUES ('" + Core.AllTrim((string)cMNummer) + "','" + Core.AllTrim((string)cSWort) + "')";
        cSqlCheck += "end ";
        return psFunctions.adoExec(cSqlCheck);
    }
}

public partial class dbSynonyme : psAdoServer
{
    /// <summary>
    /// Flat list of two-element [word, synonym] pairs in upper case, rebuilt from scratch by
    /// ladeSynonymTabelle.
    /// </summary>
    protected __Array aSynTable;

    [XSharp.Internal.ClipperCallingConvention(new string[] { "cWort" })]
    public virtual __Usual getSynonyme(params __Usual[] args)
    {
        __Usual cWort = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        __Array aSynonyms = new __Array();
        // Upper-casing and trimming make the input comparable with the upper-case entries of
        // aSynTable.
        cWort = Core.AllTrim(Core.Upper((string)cWort));
        // The searched word itself is always the first element, so the result has at least one
        // entry.
        RT.AAdd(aSynonyms, cWort);

        for (int nFor = 1; nFor <= RT.ALen(aSynTable); nFor++)
        {
            // Only the first element of each pair is compared. Symmetry comes from
            // ladeSynonymTabelle storing each pair in both directions.
            if (cWort == ((__Array)aSynTable[nFor - 1])[0])
            {
                RT.AAdd(aSynonyms, ((__Array)aSynTable[nFor - 1])[1]);
            }
        }
        return aSynonyms;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "aSuchArray" })]
    public virtual __Usual getSynonymeAlsArray(params __Usual[] args)
    {
        __Usual aSuchArray = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        __Array aReturn;
        __Array aTemp;
        int nFor;
        string cAll = "";
        aReturn = new __Array();
        // Builds one sub-array per search term: the term followed by its synonyms.
        for (nFor = 1; nFor <= RT.ALen((__Array)aSuchArray); nFor++)
        {
            cAll = (string)((__Array)aSuchArray)[nFor - 1];
            aTemp = (__Array)getSynonyme(cAll);
            if (RT.ALen(aTemp) > 0)
            {
                RT.AAdd(aReturn, aTemp);
            }
            else
            {
                RT.AAdd(aReturn, new __Array(new __Usual[] { cAll }));
            }
        }
        return aReturn;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual ladeSynonymTabelle(params __Usual[] args)
    {
        // The table is replaced, not extended, so repeated loads do not duplicate pairs. Scanning
        // moves the record pointer to end of file.
        aSynTable = new __Array();
        ((VO.DataServer)this).GoTop();
        while (!(bool)((VO.DataServer)this).EoF)
        {
            __Array aTemp;
            // The SYNONYME field is upper-cased, each "=" becomes "|", and the result is wrapped
            // in "|". For "auto=wagen" the string passed to TrennString2Array is "|AUTO|WAGEN|".
            aTemp = (__Array)psFunctions.TrennString2Array("|" + RT.StrTran(Core.Upper((string)((VO.DataServer)this).FIELDGET(new __Symbol("SYNONYME"))), "=", "|") + "|");
            int nLen = (int)RT.ALen(aTemp);
            // Every unordered pair of entries is added in both directions. With three entries that
            // gives 3 pairs and 6 table rows.
            for (int nFirst = 1; nFirst <= nLen - 1; nFirst++)
            {
                for (int nSecond = nFirst + 1; nSecond <= nLen; nSecond++)
                {
                    RT.AAdd(aSynTable, new __Array(new __Usual[] { aTemp[nFirst - 1], aTemp[nSecond - 1] }));
                    RT.AAdd(aSynTable, new __Array(new __Usual[] { aTemp[nSecond - 1], aTemp[nFirst - 1] }));
                }
            }
            ((VO.DataServer)this).Skip();
        }

        return __Usual._NIL;
    }
}

public class dbSysdata : psAdoServer
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "cStufeHash", "cUser" })]
    public virtual __Usual GetStufe(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual cStufeHash = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cUser = nArgs >= 2 ? args[1] : __Usual._NIL;
        string cPrefix = "";

        // If either argument is missing, an error box is shown and NIL is returned instead of a
        // level.
        if (RT.IsNil(cStufeHash) || RT.IsNil(cUser))
        {
            psFunctions.FehlerBox("Bitte Eingabeparameter prüfen!");
            return __Usual._NIL;
        }

        // The stored hash is compared with MD5_XS of the user name followed by "1", "2" and "3" in
        // turn, and the first match gives the level.
        cPrefix = (string)(cUser + "1");
        if ((__Usual)Core.AllTrim(psFunctions.MD5_XS(cPrefix)) == cStufeHash)
        {
            return 1;
        }

        cPrefix = (string)(cUser + "2");
        if ((__Usual)Core.AllTrim(psFunctions.MD5_XS(cPrefix)) == cStufeHash)
        {
            return 2;
        }

        cPrefix = (string)(cUser + "3");
        if ((__Usual)Core.AllTrim(psFunctions.MD5_XS(cPrefix)) == cStufeHash)
        {
            return 3;
        }

        // A hash that matches none of the three levels also yields level 1.
        return 1;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "cUser", "nStufe" })]
    public virtual __Usual SetStufe(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual cUser = nArgs >= 1 ? args[0] : __Usual._NIL;   //Name User
        __Usual nStufe = nArgs >= 2 ? args[1] : __Usual._NIL;  //neue Stufe
        string cStufe = "";
        string cStufeH = "";

        // The level is converted to text and trimmed, so 2 becomes "2". The stored value is the
        // trimmed MD5 of user name plus that text.
        cStufe = Core.AllTrim(RT.Str(nStufe));
        cStufeH = Core.AllTrim(psFunctions.MD5((string)(cUser + cStufe), (string)(cUser + cStufe)));
        psFunctions.adoExec("UPDATE SYSDATA SET stufe='" + cStufeH + "' where USERNAME='" + RT.StrTran(cUser, "'", "''") + "'");

        return __Usual._NIL;
    }
}

public partial class dbVerlag : psAdoServer
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "cISBN" })]
    public virtual __Usual getVerlagByISBN(params __Usual[] args)
    {
        __Usual cISBN = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        string Verlag = "";

        string cSql;
        Xs2Ado.AdoRecordSet oRs;

        int nFirstMinus, nSecndMinus, nMOnth, nYear;
        string cPrefix = "";
        // The prefix runs up to the second hyphen. For "3-16-148410-0" the hyphens sit at 2 and 5,
        // so the prefix is "3-16".
        nFirstMinus = (int)Core.At("-", (string)cISBN);
        nSecndMinus = (int)Core.At3("-", (string)cISBN, (uint)(nFirstMinus + 1));
        cPrefix = RT.SubStr(cISBN, 1, nSecndMinus - 1);

        // For the "3-00" group the prefix is extended up to the fourth hyphen. For "3-00-01-02-X"
        // it becomes "3-00-01-02".
        if (cPrefix == "3-00")
        {
            nMOnth = (int)Core.At3("-", (string)cISBN, (uint)(nSecndMinus + 1));
            nYear = (int)Core.At3("-", (string)cISBN, (uint)(nMOnth + 1));
            cPrefix = RT.SubStr(cISBN, 1, nYear - 1);
        }

        cSql = "SELECT * FROM VERLAG WHERE ISBN = '" + RT.StrTran(cPrefix, "'", "''") + "'";
        oRs = (Xs2Ado.AdoRecordSet)__Usual.ToObject(psFunctions.getRecordset(cSql));

        // Only the first matching record is read, giving "ORT: VERLAG". With no match the result
        // is "".
        if (oRs.RecordCount > 0)
        {
            Verlag = Core.AllTrim((string)oRs.FieldGet(new __Symbol("ORT"))) + ": " + Core.AllTrim((string)oRs.FieldGet(new __Symbol("VERLAG")));
        }
        else
        {
            Verlag = "";
        }
        oRs.Close();

        return Verlag;
    }
}

public partial class dbZ3950 : psAdoServer
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual getUsedServerArray(params __Usual[] args)
    {
        __Array aAllActiveServers = new __Array();
        // The record number is saved so it can be restored after the scan, on success and on
        // error.
        int nOldRecNo = (int)((VO.DataServer)this).RecNo;
        ((VO.DataServer)this).GoTop();
        try
        {
            while (!(bool)((VO.DataServer)this).EoF)
            {
                if ((bool)((VO.DataServer)this).FIELDGET(new __Symbol("AKTIV")))
                {
                    // Each active row becomes a nine-element array. Index 6 holds ORDER, which the
                    // sort below relies on.
                    RT.AAdd(aAllActiveServers, new __Array(new __Usual[] {
                        Core.AllTrim((string)((VO.DataServer)this).FIELDGET(new __Symbol("PROVIDER"))),
                        Core.AllTrim((string)((VO.DataServer)this).FIELDGET(new __Symbol("ADDRESS"))),
                        Core.AllTrim((string)((VO.DataServer)this).FIELDGET(new __Symbol("ISBNPREFIX"))),
                        ((VO.DataServer)this).FIELDGET(new __Symbol("HYPHER")),
                        Core.AllTrim((string)((VO.DataServer)this).FIELDGET(new __Symbol("USERNAME"))),
                        Core.AllTrim((string)((VO.DataServer)this).FIELDGET(new __Symbol("PASSWORT"))),
                        ((VO.DataServer)this).FIELDGET(new __Symbol("ORDER")),
                        ((VO.DataServer)this).FIELDGET(new __Symbol("ISGOOGLE")),
                        ((VO.DataServer)this).FIELDGET(new __Symbol("ISAMAZON"))
                    }));
                }
                ((VO.DataServer)this).Skip();
            }
            ((VO.DataServer)this).RecNo = nOldRecNo;
            // Sorts the active servers by ORDER, lowest first.
            RT.ASort(aAllActiveServers, __Usual._NIL, __Usual._NIL, new OrderComparer());
        }
        catch (Exception e)
        {
            ((VO.DataServer)this).RecNo = nOldRecNo;
            // On an exception the record number is restored and the message shown. The rows
            // collected so far are returned unsorted.
            psFunctions.FehlerBox(e.Message);
        }
        return aAllActiveServers;
    }

    /// <summary>
    /// Two-parameter codeblock used by ASort. It compares element 6 (ORDER) of two server rows and
    /// yields true when the first is not greater than the second.
    /// </summary>
    private sealed class OrderComparer : XSharp.Codeblock
    {
        public OrderComparer() : base(2)
        {
        }

        public override __Usual Eval(params __Usual[] args)
        {
            return ((__Array)args[0])[6] <= ((__Array)args[1])[6];
        }
    }
}

public partial class dbEmails : psAdoServer
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "cEmpfaenger", "cBetreff", "cBody" })]
    public virtual __Usual CreateSimpleEMail(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual cEmpfaenger = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cBetreff = nArgs >= 2 ? args[1] : __Usual._NIL;
        __Usual cBody = nArgs >= 3 ? args[2] : __Usual._NIL;
        bool lRueckgabe = true;
        string cAktzeit = "";

        // Single and double quotes are doubled in body and subject before they are placed in the
        // SQL literals.
        cBody = RT.StrTran(cBody, "'", "''");
        cBody = RT.StrTran(cBody, "\"", "\"\"");
        cBetreff = RT.StrTran(cBetreff, "'", "''");
        cBetreff = RT.StrTran(cBetreff, "\"", "\"\"");
        // The time of day is taken as a string once and stored in both created_um and changed_um.
        // The date columns use CURRENT_TIMESTAMP.
        cAktzeit = Core.Time();

        psFunctions.adoExec("insert into emails " +
            "(modus, an, body, betreff, created_am, created_um, changed_am,changed_um) " +
            "values (0, '" + RT.StrTran(cEmpfaenger, "'", "''") + "', '" + cBody + "', '" + cBetreff + "', CURRENT_TIMESTAMP, "
            + "'" + cAktzeit + "', " + "CURRENT_TIMESTAMP, '" + cAktzeit + "')");

        // Returns true whatever adoExec reports.
        return lRueckgabe;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "lUnlock" })]
    public virtual __Usual NetDelete(params __Usual[] args)
    {
        __Usual lUnlock = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        bool lDelete = false;

        // Unlocking after the delete is the default.
        RT.Default(ref lUnlock, true);

        // The record is deleted only if the lock is obtained. Otherwise false is returned and
        // nothing changes. With lUnlock false, the lock stays held after deleting.
        if ((bool)((VO.DataServer)this).RLOCK())
        {
            lDelete = (bool)((VO.DataServer)this).Delete();
            if ((bool)lUnlock)
            {
                ((VO.DataServer)this).UnLock();
            }
        }
        return lDelete;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "nRecNo", "cText" })]
    public virtual __Usual NetRLock(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual nRecNo = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cText = nArgs >= 2 ? args[1] : __Usual._NIL;
        bool lSuccess;

        RT.Default(ref cText, "Der Datensatz kann nicht gesperrt werden, da er\r\nvon einem anderen Rechner bearbeitet wird.");
        // Retries until the lock succeeds or the user's choice makes Show return 1, pausing one
        // second between attempts. On success the record is refreshed before returning.
        while (true)
        {
            lSuccess = (bool)((VO.DataServer)this).RLOCK(nRecNo);
            if (lSuccess)
            {
                Refresh();
                break;
            }
            if (new VO.TextBox(__Usual._NIL, "Netzwerksperrung", cText, 21).Show() == 1)
            {
                break;
            }
            VOWin32APILibrary.Functions.Sleep(1000u);
        }
        return lSuccess;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "uField", "xValue" })]
    public override __Usual NoIVarPut(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual uField = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual xValue = nArgs >= 2 ? args[1] : __Usual._NIL;
        // Before every set, check to see if we are getting a string, if so substitute Currency string
        if (RT.IsString(xValue))
        {
            // Every euro sign in a string value is replaced by Chr(254) before the base
            // assignment. Values that are not strings pass through unchanged.
            return base.NoIVarPut(uField, RT.StrTran(xValue, "€", Core.Chr(254u)));
        }

        // return the default
        return base.NoIVarPut(uField, xValue);
    }
}
