/*
 * Fills list views with a medium's loan history and its reservations, and defines small entry
 * controls and dialogs used around medium records. Each list's UpdateListView takes a medium
 * number, clears the list, runs one SQL query through getRecordset and adds one ListViewItem per
 * row. The reservation tab reads back the status value stored in each reservation row to decide
 * which delete operation to run, then tells its owner to refresh. The two list views pass
 * mouse-wheel messages up to the window two levels above them unless that window's
 * lBearbeitenModus is set. The duplicate and supplement dialogs read or change the current record
 * around their OK and cancel buttons.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using VO;
using VOWin32APILibrary;
using XSharp.RDD.Enums;
using static XSharp.Core.Functions;
using static VOWin32APILibrary.Functions;
using static VOGUIClasses.Functions;
using Functions = c.Functions;


public class livMedienHistory : livStandard
{
    [ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public livMedienHistory(params __Usual[] args) : base(args) { }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        // Mouse-wheel messages go to the window that owns this list's owner whenever its
        // lBearbeitenModus flag is false, and the list does not handle them itself. In every other
        // case, and for all other messages, the base list view handles the event.
        if (IVarGet(__Usual.ToObject(oEvent), "Message") == WM_MOUSEWHEEL && (bool)!IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(this.Owner), "Owner")), "lBearbeitenModus"))
        {
            return Send(IVarGet(__Usual.ToObject(this.Owner), "Owner"), "Dispatch", oEvent);
        }
        return base.Dispatch(oEvent);
    }



    [ClipperCallingConvention(new string[] { "cMNummer" })]
    public virtual __Usual UpdateListView(params __Usual[] args)
    {
        __Usual cMNummer = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

        ListViewItem oLI;
        int i;
        i = 1;

        // Existing rows are removed first, so that each call replaces the list instead of adding
        // to it.
        this.DeleteAll();

        // Doubling single quotes keeps the medium number inside the quoted SQL literal; for
        // example, A'1 becomes A''1.
        string cMNr = AsString(cMNummer).Replace("'", "''");

        string cSql;
        // Leihhistorie
        cSql =
        "(SELECT b.BNUMMER AS 'BNummer', b.nachname AS 'Nachname', b.vorname AS 'Vorname',  h.adatum AS 'ADATUM', h.rdatum AS 'RDATUM' " +
        " FROM history h JOIN benutzer b ON h.bnummer = b.bnummer " +
        " WHERE h.MNUMMER = '" + cMNr + "') " +
        " UNION ALL " +
        "(SELECT b.BNUMMER AS 'BNummer', b.nachname AS 'Nachname', b.vorname AS 'Vorname', " +
        " a.adatum AS 'ADATUM', a.rdatum AS 'RDATUM' " +
        " FROM ausleih a JOIN benutzer b ON a.bnum = b.bnummer " +
        " WHERE a.mnum = '" + cMNr + "' AND (a.astatus = 1 OR a.astatus = 3)) " +
        " ORDER BY ADATUM DESC;";

        psAdoRecordSet oRs;
        oRs = (psAdoRecordSet)__Usual.ToObject(Functions.getRecordset(cSql));
        // If the query returns no rows, the loop never runs and the list stays empty.
        while (!oRs.EOF)
        {
            oLI = new ListViewItem();
            oLI.SetText(AllTrim((string)oRs.FieldGet(String2Symbol("BNUMMER"))), String2Symbol("LVC_BNUMMER"));
            // i counts rows in the order they are read, so the third row read stores 3 as the
            // value of the LVC_BNUMMER column.
            oLI.SetValue(i, String2Symbol("LVC_BNUMMER"));
            oLI.SetText(AllTrim((string)oRs.FieldGet(String2Symbol("NACHNAME"))), String2Symbol("LVC_NACHNAME"));
            oLI.SetText(AllTrim((string)oRs.FieldGet(String2Symbol("VORNAME"))), String2Symbol("LVC_VORNAME"));
            // The RDATUM field is shown in the LVC_FRIST column. Both dates are turned into text
            // with DToC, so they follow the runtime's date format.
            oLI.SetText(DToC((__Date)oRs.FieldGet(String2Symbol("RDATUM"))), String2Symbol("LVC_FRIST"));
            oLI.SetText(DToC((__Date)oRs.FieldGet(String2Symbol("ADATUM"))), String2Symbol("LVC_ADATUM"));
            this.AddItem(oLI);
            i = i + 1;
            oRs.MoveNext();
        }


        return __Usual._NIL;
    }
}

public class livVormerkungen : livStandard
{
    [ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public livVormerkungen(params __Usual[] args) : base(args) { }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        if (IVarGet(__Usual.ToObject(oEvent), "Message") == WM_MOUSEWHEEL && (bool)!IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(this.Owner), "Owner")), "lBearbeitenModus"))
        {
            return Send(IVarGet(__Usual.ToObject(this.Owner), "Owner"), "Dispatch", oEvent);
        }
        return base.Dispatch(oEvent);
    }



    [ClipperCallingConvention(new string[] { "cMNummer" })]
    public virtual __Usual UpdateListView(params __Usual[] args)
    {
        __Usual cMNummer = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

        ListViewItem oLI;
        int i;
        i = 1;

        this.DeleteAll();

        string cMNr = AsString(cMNummer).Replace("'", "''");

        psAdoRecordSet oRs;
        // The SQL formats the reservation date as dd.MM.yyyy text and builds the status label:
        // astatus 2 becomes vorgemerkt and astatus 4 becomes abholbereit. Only rows with astatus 2
        // or 4 are returned, newest first.
        oRs = (psAdoRecordSet)__Usual.ToObject(Functions.getRecordset("select b.BNUMMER as 'BNummer', b.nachname as 'Nachname', b.vorname as 'Vorname', FORMAT(a.adatum, 'dd.MM.yyyy') as 'Vormerkdatum', iif(astatus=2, 'vorgemerkt', 'abholbereit') AS 'Status', MNum as 'MNummer', astatus from ausleih a join  benutzer b on a.bnum=b.bnummer where a.mnum='" + cMNr + "' AND (a.astatus=2 or a.astatus=4)  order by a.adatum desc;"));
        while (!oRs.EOF)
        {
            oLI = new ListViewItem();
            oLI.SetText(AllTrim((string)oRs.FieldGet(String2Symbol("BNUMMER"))), String2Symbol("LVC_BNUMMER"));
            oLI.SetValue(i, String2Symbol("LVC_BNUMMER"));
            oLI.SetText(AllTrim((string)oRs.FieldGet(String2Symbol("NACHNAME"))), String2Symbol("LVC_NACHNAME"));
            oLI.SetText(AllTrim((string)oRs.FieldGet(String2Symbol("VORNAME"))), String2Symbol("LVC_VORNAME"));
            oLI.SetText(oRs.FieldGet(String2Symbol("VORMERKDATUM")), String2Symbol("LVC_VORMERKDATUM"));
            oLI.SetText(oRs.FieldGet(String2Symbol("STATUS")), String2Symbol("LVC_STATUS"));
            // The raw astatus is stored as the LVC_STATUS value next to the label.
            // tabVormerkungenMedium.pshVormerkungLoeschen reads it back to choose which delete to
            // run.
            oLI.SetValue(oRs.FieldGet(String2Symbol("ASTATUS")), String2Symbol("LVC_STATUS"));
            // astatus 2 gets state image 2. The only other status this query returns is 4, which
            // gets state image 1.
            if (oRs.FieldGet(String2Symbol("ASTATUS")) == 2)
            {
                oLI.StateImageIndex = 2;
            }
            else
            {
                oLI.StateImageIndex = 1;
            }
            this.AddItem(oLI);
            i = i + 1;
            oRs.MoveNext();
        }


        return __Usual._NIL;
    }
}


public class sleDataSearch : sleSelnovio
{

    /// <summary>
    /// This server is searched by word. Its current WORT field is what the owner's word list shows.
    /// </summary>
    protected dbSWort oSWortServer;

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        int liReturnValue;
        // The base control handles the event first, and its result is returned unchanged whatever
        // happens below.
        liReturnValue = (int)base.Dispatch(oEvent);
        // On each key-down, the server does a soft seek to the typed text. The owner's oDClstSWort
        // list is then emptied with an empty array and given a single entry: the WORT of the
        // record the seek lands on.
        if (IVarGet(__Usual.ToObject(oEvent), "message") == WM_KEYDOWN)
        {
            oSWortServer.Seek(this.CurrentText, true);
            Send(IVarGet(__Usual.ToObject(this.Owner), "oDClstSWort"), "FillUsing", new __Array());
            Send(IVarGet(__Usual.ToObject(this.Owner), "oDClstSWort"), "AddItem", oSWortServer.FIELDGET(String2Symbol("WORT")));
        }
        return liReturnValue;
    }

}

public class sleISBN : sleSelnovio
{

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        // This triggers only on key-up when the trimmed text has exactly 13 characters and starts
        // with 978, and the selection's Start and Finish are both 13, which means the caret sits
        // after the last character with nothing selected.
        if (IVarGet(__Usual.ToObject(oEvent), "message") == WM_KEYUP && Len(AllTrim((string)this.CurrentText)) == 13 &&
            SubStr(this.CurrentText, 1, 3) == "978" &&
            IVarGet(__Usual.ToObject(this.Selection), "Finish") == 13 && IVarGet(__Usual.ToObject(this.Selection), "Start") == 13)
        {
            // The key is handled here and 1 is returned, so the base Dispatch never sees this
            // event.
            GetAppObject().Exec(1);
            this.SetFocus(); //focus zurücksetzen, da wir das eigentliche 13 unterdrücken.
            return 1;
        }
        return base.Dispatch(oEvent);
    }

    [ClipperCallingConvention(new string[] { "oOwner", "nID", "oPoint", "oDimension", "kStyle" })]
    public sleISBN(params __Usual[] args) : base(args)
    {
    }

}

public partial class tabVormerkungenMedium : DataWindow
{
    public PushButton oCCpshVormerkungLoeschen;
    public FixedText oDCFixedText2;
    public livVormerkungen oDClivVormerkungen;

    [ClipperCallingConvention(new string[] { "oListViewColumnClickEvent" })]
    public override __Usual ListViewColumnClick(params __Usual[] args)
    {
        __Usual oListViewColumnClickEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        base.ListViewColumnClick(oListViewColumnClickEvent);
        // After the base handling, the list is sorted by the column whose NameSym the click event
        // carries.
        oDClivVormerkungen.SetSortColumn(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oListViewColumnClickEvent), "ListViewColumn")), "NameSym"));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshVormerkungLoeschen(params __Usual[] args)
    {
        int iStatus;
        string cBNummer = "", cMNummer = "";
        dbAusleih oSrvLoeschen;

        // The medium number comes from the owner's server. The reader number and status come from
        // the selected reservation row, whose LVC_STATUS value was set by
        // livVormerkungen.UpdateListView.
        cMNummer = AllTrim((string)Send(IVarGet(__Usual.ToObject(this.Owner), "Server"), "Fieldget", String2Symbol("MNUMMER")));
        cBNummer = AllTrim((string)Send(oDClivVormerkungen.GetSelectedItem(), "getText", String2Symbol("LVC_BNUMMER")));
        iStatus = (int)Send(oDClivVormerkungen.GetSelectedItem(), "getValue", String2Symbol("LVC_STATUS"));
        oSrvLoeschen = new dbAusleih();
        // Status 2 removes the reservation after confirmation and shows lastError if
        // loescheVormerkung returns false. Status 4 removes the pickup notice after confirmation,
        // and its result is not checked. Any other status does nothing here.
        if (iStatus == 2)
        {

            if (Functions.FabMessageYesNo("Möchten Sie die Vormerkung wirklich löschen?", "Vormerkung löschen?", 2))
            {
                if (!(bool)oSrvLoeschen.loescheVormerkung(cBNummer, cMNummer))
                {
                    Functions.FehlerBox((string)("Fehler: " + oSrvLoeschen.lastError));
                }
            }

        }
        else if (iStatus == 4)
        {

            if (Functions.FabMessageYesNo("Möchte der Leser die Abholung nicht vollziehen - und soll damit die Vormerkung gelöscht werden? Ein möglicher nächster Leser in der Schlange wird dann benachrichtigt.", "Vormerkungsbenachrichtigung löschen?", 2))
            {
                oSrvLoeschen.loescheVormerkungsNachricht(cBNummer, cMNummer);
            }
        }
        // The server is closed and the owner is notified with 3 on every path, including when the
        // user declines or the status matches neither branch.
        oSrvLoeschen.Close();

        Send(this.Owner, "Notify", 3);

        return __Usual._NIL;
    }
}

public partial class tabLeihhistorieMedium : tabWindow
{
    public FixedText oDCFixedText1;
    public psBBrowser oDCbrwJahreszahlen;
    public FixedText oDCFixedText2;
    public FixedText oDCFixedText5;
    public FixedText oDCLFREQ;
    public FixedText oDCFixedText6;
    public FixedText oDCLFREQ2;
    public GroupBox oDCGroupBox4;
    public GroupBox oDCGroupBox5;
    public GroupBox oDCGroupBox2;
    public livMedienHistory oDClivMedienHistory;

    [ClipperCallingConvention(new string[] { "oListViewColumnClickEvent" })]
    public override __Usual ListViewColumnClick(params __Usual[] args)
    {
        __Usual oListViewColumnClickEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        base.ListViewColumnClick(oListViewColumnClickEvent);
        // After the base handling, the history list is sorted by the NameSym of the clicked
        // column.
        oDClivMedienHistory.SetSortColumn(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oListViewColumnClickEvent), "ListViewColumn")), "NameSym"));
        return __Usual._NIL;
    }

    public virtual __Usual LFREQ
    {
        get
        {
            // LFREQ reads and writes the field of the same name through the window's FIELDGET and
            // FIELDPUT.
            return this.FIELDGET(String2Symbol("LFREQ"));
        }
        set
        {
            this.FIELDPUT(String2Symbol("LFREQ"), value);
        }
    }

}

public unsafe class dlgMedien_Duplizieren_vo : dlgStandard
{

    protected sleSelnovio oDCsleAnzahl;
    protected sleSelnovio oDCsleMNummer;
    protected PushButton oCCpshOK;
    protected PushButton oCCpshAbbrechen;
    protected FixedText oDCFixedText1;
    protected FixedText oDCFixedText2;
    protected FixedText oDCfixBeschreibung;
    protected GroupBox oDCGroupBox1;
    protected FixedText oDCFixedText3;
    protected FixedText oDCFixedText4;
    protected CheckBox oDCchkSWort;
    protected CheckBox oDCchkKurzbeschr;
    protected CheckBox oDCchkHyperlinks;

    [ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
    public override __Usual PostInit(params __Usual[] args)
    {
        // Each checkbox is ticked only when its HKEY_LOCAL_MACHINE value equals 1. Any other
        // number leaves it unticked.
        oDCchkHyperlinks.Checked = Functions.psQueryRTRegInt("DUPLICATE_HYPERLINKS", HKEY_LOCAL_MACHINE) == 1;
        oDCchkSWort.Checked = Functions.psQueryRTRegInt("DUPLICATE_SWORT", HKEY_LOCAL_MACHINE) == 1;
        oDCchkKurzbeschr.Checked = Functions.psQueryRTRegInt("DUPLICATE_KURZBESCHR", HKEY_LOCAL_MACHINE) == 1;
        return __Usual._NIL;
    }
}


public partial class dlgMedienErgaenzung : DataDialog
{

    public sleSelnovio oDCDatum;
    public sleSelnovio oDCUmfang;
    public sleSelnovio oDCBemerkung;
    public PushButton oCCpshOK;
    public PushButton oCCpshAbbrechen;
    public FixedText oDCfixWhiteSpace;
    public FixedText oDCfixCaption;
    public FixedText oDCfixBeschreibung;

    public FixedText oDCSC_RECHNUNGSNUMMER;
    public FixedText oDCSC_RECHNUNGSDATUM;
    public FixedText oDCSC_BEMERKUNG;

    /// <summary>
    /// lNeu is set in PostInit when the dialog was opened with uExtra true. pshAbbrechen then uses
    /// it to delete the server's current record.
    /// </summary>
    public bool lNeu;

    public virtual __Usual Bemerkung
    {
        get
        {
            // Each property below maps straight to the server field with the same upper-case name.
            return this.FIELDGET(String2Symbol("BEMERKUNG"));
        }
        set
        {
            this.FIELDPUT(String2Symbol("BEMERKUNG"), value);
        }
    }

    public virtual __Usual Datum
    {
        get
        {
            return this.FIELDGET(String2Symbol("DATUM"));
        }
        set
        {
            this.FIELDPUT(String2Symbol("DATUM"), value);
        }
    }

    public virtual __Usual Redatum
    {
        get
        {
            return this.FIELDGET(String2Symbol("REDATUM"));
        }
        set
        {
            this.FIELDPUT(String2Symbol("REDATUM"), value);
        }
    }

    public virtual __Usual REEINGANG
    {
        get
        {
            return this.FIELDGET(String2Symbol("REEINGANG"));
        }
        set
        {
            this.FIELDPUT(String2Symbol("REEINGANG"), value);
        }
    }

    public virtual __Usual Umfang
    {
        get
        {
            return this.FIELDGET(String2Symbol("UMFANG"));
        }
        set
        {
            this.FIELDPUT(String2Symbol("UMFANG"), value);
        }
    }


    [ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override __Usual PostInit(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual oWindow = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual iCtlID = nArgs >= 2 ? args[1] : __Usual._NIL;
        __Usual oServer = nArgs >= 3 ? args[2] : __Usual._NIL;
        __Usual uExtra = nArgs >= 4 ? args[3] : __Usual._NIL;

        // Only a uExtra exactly equal to true sets lNeu. NIL or any other value leaves it at its
        // previous value.
        if (uExtra == true)
        {
            lNeu = true;
        }
        // All four arguments are passed on to the base PostInit unchanged, after lNeu has been
        // set.
        base.PostInit(oWindow, iCtlID, oServer, uExtra);

        return __Usual._NIL;
    }


    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshAbbrechen(params __Usual[] args)
    {
        if (lNeu)
        {
            // When the dialog was opened for a new entry, cancelling deletes the server's current
            // record before the window closes. Otherwise the record is left as it is.
            Send(this.Server, "Delete");
        }
        this.EndWindow();

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshOK(params __Usual[] args)
    {
        // Commit writes the server's pending changes before the window closes.
        Send(this.Server, "Commit");

        this.EndWindow();

        return __Usual._NIL;
    }
}
