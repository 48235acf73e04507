/*
 * Keeps the Z39.50 source list of the dialog in step with the Z3950 table. FillZ3950List rebuilds
 * the oDClivServer2 list view from the table. The add, delete and factory-reset handlers each run
 * SQL through c.Functions.adoExec and then call FillZ3950List again. Each row carries its record's
 * RECID as the value of the lvcanbieter column, and pshDelete reads that value back to build its
 * DELETE statement. Double-click and the change button both hand off to ChangeItem(0), while OK
 * and cancel close the window with no write of their own.
 */
using System;
using XSharp;
using VO;


public partial class dlgErweitert : dlgErweitert_vo
{
    protected ImageList oImageList;

    /// <summary>
    /// Clears the list view and adds one row per Z3950 record in ascending ORDER, so it can be
    /// called after any write to bring the view back in step with the table; the args are ignored.
    /// </summary>
    public virtual __Usual FillZ3950List(params __Usual[] args)
    {
        psAdoRecordSet oRs;
        int i;
        string cPrio;
        ListViewItem oItem;
        string cProvider;
        string cISBNPrefix;

        ((ListView)this.oDClivServer2).DeleteAll();

        // ORDER is bracketed because it is an SQL keyword, and the ascending sort makes a row's
        // position in the list follow its priority number.
        oRs = (psAdoRecordSet)__Usual.ToObject(c.Functions.getRecordset("SELECT * FROM Z3950 ORDER BY [ORDER] ASC"));

        // The counter only counts records; the current record is moved by skip at the end of each
        // pass, and an empty table adds no rows.
        for (i = 1; i <= oRs.RecordCount; i++)
        {
            oItem = new ListViewItem();
            cProvider = (string)oRs.FieldGet(new __Symbol("PROVIDER"));
            cISBNPrefix = (string)oRs.FieldGet(new __Symbol("ISBNPREFIX"));
            // A record with an empty ISBN prefix is shown with the literal text "alle" instead of
            // a blank cell.
            if (XSharp.RT.Functions.Empty(cISBNPrefix))
            {
                cISBNPrefix = "alle";
            }
            // Str pads a number to a fixed width, so AllTrim is needed to show an ORDER of 2 as
            // "2" rather than as space-padded text.
            cPrio = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRs.FieldGet(new __Symbol("ORDER"))));
            oItem.SetText(cProvider, new __Symbol("lvcanbieter"));
            oItem.SetText(cPrio, new __Symbol("lvcpriority"));
            oItem.SetText(cISBNPrefix, new __Symbol("lvccountrycode"));
            // pshDelete and ToggleServer read the RECID back with getValue under the same
            // lvcanbieter symbol, so both sides must keep using that column.
            oItem.SetValue(oRs.FieldGet(new __Symbol("RECID")), new __Symbol("lvcanbieter"));
            // Active records get state image 1 and inactive ones state image 2.
            if ((bool)oRs.FieldGet(new __Symbol("AKTIV")))
            {
                oItem.StateImageIndex = 1;
            }
            else
            {
                oItem.StateImageIndex = 2;
            }
            ((ListView)this.oDClivServer2).AddItem(new __Usual(oItem));

            // The skip must stay last in the loop, or the same record would be added RecordCount
            // times.
            oRs.skip();
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// The base handler runs first; ChangeItem is called only when the event carries a list item,
    /// so a double-click on an empty area of the list does nothing.
    /// </summary>
    public override __Usual ListViewMouseButtonDoubleClick(params __Usual[] args)
    {
        __Usual oListViewMouseEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

        base.ListViewMouseButtonDoubleClick(oListViewMouseEvent);
        if (__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oListViewMouseEvent), "ListViewItem"), new __Usual((object)null)))
        {
            this.ChangeItem(0);
        }
        return __Usual._NIL;
    }

    public virtual __Usual pshAbbrechen(params __Usual[] args)
    {
        this.EndWindow();
        return __Usual._NIL;
    }

    public virtual __Usual pshAdd(params __Usual[] args)
    {
        // COALESCE turns the NULL from MAX on an empty table into 0, so the first record gets
        // ORDER 1; with a current maximum of 8 the new record gets 9.
        c.Functions.adoExec("INSERT INTO Z3950 (PROVIDER, \"ORDER\") VALUES ('<Neuer Anbieter>', (SELECT COALESCE(MAX(\"ORDER\"), 0) + 1 FROM Z3950));");

        // The new record has the highest ORDER, so after the reload it is the last row, and
        // selecting by ItemCount picks it for ChangeItem.
        this.FillZ3950List();

        ((ListView)this.oDClivServer2).SelectItem(((ListView)this.oDClivServer2).ItemCount);
        this.ChangeItem(0);

        return __Usual._NIL;
    }

    public virtual __Usual pshChange(params __Usual[] args)
    {
        this.ChangeItem(0);

        return __Usual._NIL;
    }

    public virtual __Usual pshWerkseinstellung(params __Usual[] args)
    {
        // Nothing is written unless the user answers yes.
        if (c.Functions.FabMessageYesNo("Möchten Sie die Einstellungen für die Z39.50-Quellen auf Werkseinstellungen zurücksetzen? Dieser Vorgang kann nicht rückgängig gemacht werden. " +
            "Wir empfehlen, vorher eine Datensicherung durchzuführen.\r\n\r\nZurücksetzen?"))
        {
            try
            {
                // A single batch of UPDATE statements keyed on fixed RECIDs. Records with other
                // RECIDs, such as those added through pshAdd, are left untouched, and a listed
                // record that was deleted is not recreated.
                c.Functions.adoExec("UPDATE Z3950 SET Provider = 'Spanische Nationalbibliothek', Address = 'z3950.bne.es:210/34BNE_INST', AKTIV = 1, [ORDER] = 2, ISBNPrefix = 84, hypher = 0, Username = NULL, Passwort = NULL, PRIORITAET = NULL, ISGOOGLE = NULL, ISAMAZON = NULL, VERWENDEN = NULL WHERE RECID = 3;" +
                "UPDATE Z3950 SET Provider = 'Hessischer Bibliotheksverbund', Address = 'tok.hebis.de:22000/hebis', AKTIV = 0, [ORDER] = 8, ISBNPrefix = 3, hypher = 0, Username = NULL, Passwort = NULL, PRIORITAET = NULL, ISGOOGLE = NULL, ISAMAZON = NULL, VERWENDEN = NULL WHERE RECID = 4;" +
                "UPDATE Z3950 SET Provider = 'Library of Congress', Address = 'z3950.loc.gov:7090/voyager', AKTIV = 1, [ORDER] = 5, ISBNPrefix = 0, hypher = 0, Username = NULL, Passwort = NULL, PRIORITAET = NULL, ISGOOGLE = NULL, ISAMAZON = NULL, VERWENDEN = NULL WHERE RECID = 5;" +
                "UPDATE Z3950 SET Provider = 'University of Californiaget', Address = 'z3950.library.ucla.edu:1921/01UCS_LAL', AKTIV = 1, [ORDER] = 5, ISBNPrefix = 0, hypher = 0, Username = NULL, Passwort = NULL, PRIORITAET = NULL, ISGOOGLE = NULL, ISAMAZON = NULL, VERWENDEN = NULL WHERE RECID = 6;" +
                "UPDATE Z3950 SET Provider = 'Schweizer Bibverbund', Address = 'slsp-network.alma.exlibrisgroup.com:1921/41SLSP_NETWORK', AKTIV = 0, [ORDER] = 8, ISBNPrefix = 3, hypher = 0, Username = NULL, Passwort = NULL, PRIORITAET = NULL, ISGOOGLE = NULL, ISAMAZON = NULL, VERWENDEN = NULL WHERE RECID = 7;" +
                "UPDATE Z3950 SET Provider = 'Gemeinsamer Bibliotheksverbund', Address = 'z3950.k10plus.de/opac-de-627', AKTIV = 1, [ORDER] = 1, ISBNPrefix = 0, hypher = 0, Username = NULL, Passwort = NULL, PRIORITAET = NULL, ISGOOGLE = NULL, ISAMAZON = NULL, VERWENDEN = NULL WHERE RECID = 8;" +
                "UPDATE Z3950 SET Provider = 'Italienische Nationalbibliothek', Address = 'opac.sbn.it:2100/nopac', AKTIV = 1, [ORDER] = 4, ISBNPrefix = 88, hypher = 0, Username = NULL, Passwort = NULL, PRIORITAET = NULL, ISGOOGLE = NULL, ISAMAZON = NULL, VERWENDEN = NULL WHERE RECID = 9;" +
                "UPDATE Z3950 SET Provider = 'Französische Nationalbibliothek', Address = 'z3950.bnf.fr:9909/DB-BNF', AKTIV = 1, [ORDER] = 3, ISBNPrefix = 3, hypher = 0, Username = 'Z3950', Passwort = 'YOUR_BNF_PASSWORD', PRIORITAET = NULL, ISGOOGLE = NULL, ISAMAZON = NULL, VERWENDEN = NULL WHERE RECID = 1009;");

                // The refresh and the success message are reached only when the batch ran without
                // throwing; any exception skips both and shows the failure message instead.
                this.FillZ3950List();
                c.Functions.FehlerBox("Erfolgreich zurückgesetzt.");
            }
            catch (Exception)
            {
                c.Functions.FehlerBox("Quellen konnten nicht zurückgesetzt werden.");
            }
        }
        return __Usual._NIL;
    }

    public virtual __Usual pshDelete(params __Usual[] args)
    {
        // Nothing is deleted unless the user confirms.
        if (c.Functions.FabMessageYesNo("Möchten Sie diesen Server wirklich aus der Liste löschen?", "Löschen?", 1))
        {
            __Usual uSelItem = ((ListView)this.oDClivServer2).GetSelectedItem();
            // With no row selected the handler does nothing.
            if (__Usual.__InexactNotEquals(uSelItem, new __Usual((object)null)))
            {
                int intItem = (int)XSharp.RT.Functions.Send(uSelItem, "getValue", new __Symbol("lvcanbieter"));

                // The RECID comes from the selected row's value, and the padding that Str adds is
                // trimmed before it goes into the WHERE clause.
                c.Functions.adoExec("DELETE FROM Z3950 WHERE RECID=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(intItem)));
                this.FillZ3950List();
            }
        }
        return __Usual._NIL;
    }

    public virtual __Usual pshOK(params __Usual[] args)
    {
        this.EndWindow();
        return __Usual._NIL;
    }
}
