/*
 * Button handlers, lookup lists and housekeeping for the lending window, a split window with list,
 * control and detail panes. The psh handlers do one of three things: switch the input mode kept in
 * _nEingabeModus, switch the lending mode through the setzeAuf methods, or send a named message to
 * the owner window. The MultiMatch methods run prefix queries and return rows of display text and
 * key. QueryClose saves state and closes the shared data servers, which resetServers requeries or
 * recreates. recalculatePaneSizes lays out the panes from registry values.
 */
using System;
using XSharp;
using XSharp.Internal;
using Functions = c.Functions;

public partial class dlgNLeihverkehr : VO.SplitWindow
{
    /// <summary>
    /// Values of _nEingabeModus. In mode 1, VerlaengerungOK renews all items of a borrower; in mode
    /// 2 it renews the single item in the entry field.
    /// </summary>
    private const int EINGABEBENUTZER = 1;
    private const int EINGABEMEDIEN = 2;

    /// <summary>
    /// The fragment is uppercased and compared with upper(nachname) as a prefix (LIKE 'fragment%'),
    /// so matching ignores case. Single quotes are doubled so they stay inside the SQL literal.
    /// Each row is {display text, trimmed user number}, and no match gives an empty array.
    /// </summary>
    [ClipperCallingConvention(new string[] { "cBruchstueck" })]
    public virtual __Usual MultiMatchBenutzer(params __Usual[] args)
    {
        __Usual cBruchstueck = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        __Array aArray;
        string Zeile1 = "";
        string Zeile2 = "";
        string Zeile3 = "";
        aArray = new __Array(new __Usual[0]);
        cBruchstueck = XSharp.Core.Functions.Upper((string)cBruchstueck);
        Xs2Ado.AdoRecordSet oRS;
        oRS = (Xs2Ado.AdoRecordSet)__Usual.ToObject(Functions.getRecordset("SELECT recid, bnummer, nachname, vorname, gebdat, klasse from benutzer where upper(nachname) like '" + XSharp.Core.Functions.AllTrim((string)cBruchstueck).Replace("'", "''") + "%';"));
        Functions.logWrite("Multimatch");
        while (!oRS.EOF)
        {
            Zeile1 = XSharp.Core.Functions.AllTrim((string)oRS.FieldGet(new __Symbol("BNUMMER"))) + ": " + XSharp.Core.Functions.Trim((string)oRS.FieldGet(new __Symbol("NACHNAME"))) + ", " + XSharp.Core.Functions.Trim((string)oRS.FieldGet(new __Symbol("VORNAME")));
            Zeile1 = XSharp.Core.Functions.AllTrim(Zeile1);
            // Pads so the birth date starts after column 46. A 20-character first part gets 26
            // spaces. From 45 characters on, Min caps the padding at one space, so longer names
            // push date and class to the right.
            Zeile2 = XSharp.Core.Functions.Space((uint)(46 - Math.Min(Zeile1.Length, 45))) + XSharp.RT.Functions.DToC((__Date)oRS.FieldGet(new __Symbol("GEBDAT"))) + "   " + (string)oRS.FieldGet(new __Symbol("KLASSE"));
            Zeile3 = Zeile1 + Zeile2;
            XSharp.RT.Functions.AAdd(aArray, new __Array(new __Usual[] { Zeile3, XSharp.Core.Functions.AllTrim((string)oRS.FieldGet(new __Symbol("BNUMMER"))) }));
            oRS.MoveNext();
        }
        oRS.Close();
        return aArray;
    }

    /// <summary>
    /// Unlike the user search, the fragment is not uppercased and goes straight into LIKE
    /// 'fragment%' on the author. The key in each row is the MNUMMER field as read, not trimmed.
    /// </summary>
    [ClipperCallingConvention(new string[] { "cString" })]
    public virtual __Usual MultiMatchMedien(params __Usual[] args)
    {
        __Usual cString = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        __Array aResult;
        string Zeile1 = "";
        string Zeile2 = "";

        aResult = new __Array(new __Usual[0]);
        Xs2Ado.AdoRecordSet oRS;
        oRS = (Xs2Ado.AdoRecordSet)__Usual.ToObject(Functions.getRecordset("SELECT recid, autor, titel, mnummer from medien where autor like '" + XSharp.Core.Functions.AllTrim((string)cString).Replace("'", "''") + "%';"));
        while (!oRS.EOF)
        {
            Zeile1 = XSharp.Core.Functions.AllTrim((string)oRS.FieldGet(new __Symbol("MNUMMER"))) + ": " + XSharp.Core.Functions.AllTrim((string)oRS.FieldGet(new __Symbol("AUTOR")));
            // Keeps titles aligned after 35 characters. A first part of up to 32 characters is
            // padded to 32 and followed by three spaces. A longer one, for example 40 characters,
            // is cut to 29 characters plus "...   ", which is also 35.
            if (Zeile1.Length <= 32)
            {
                Zeile2 = XSharp.Core.Functions.Space((uint)(32 - Zeile1.Length)) + "   " + XSharp.Core.Functions.AllTrim((string)oRS.FieldGet(new __Symbol("TITEL")));
            }
            else
            {
                Zeile1 = XSharp.Core.Functions.SubStr3(Zeile1, 1, 29) + "...   ";
                Zeile2 = XSharp.Core.Functions.AllTrim((string)oRS.FieldGet(new __Symbol("TITEL")));
            }
            XSharp.RT.Functions.AAdd(aResult, new __Array(new __Usual[] { Zeile1 + Zeile2, oRS.FieldGet(new __Symbol("MNUMMER")) }));
            oRS.MoveNext();
        }
        oRS.Close();
        return aResult;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshAusleihe(params __Usual[] args)
    {
        this.setzeAufAusleihe();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshBenutzerKartei(params __Usual[] args)
    {
        // The owner window receives the message by name and must provide a method of that name.
        XSharp.RT.Functions.Send(this.Owner, "BenutzerKarteiOeffnen");
        return __Usual._NIL;
    }

    // schaltet die Eingabe zwischen Benutzer- und Mediennummer um; das Bild des Knopfes zeigt die aktuelle
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshBenutzerMedium(params __Usual[] args)
    {
        // Any mode other than 1 switches to 1, so an unexpected value falls back to borrower
        // entry.
        this.SetEingabeModus(_nEingabeModus == EINGABEBENUTZER ? EINGABEMEDIEN : EINGABEBENUTZER);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshKonto(params __Usual[] args)
    {
        XSharp.RT.Functions.Send(this.Owner, "AusleiheGebuehren");
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshMedienKartei(params __Usual[] args)
    {
        XSharp.RT.Functions.Send(this.Owner, "MedienKarteiOeffnen");
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshRueckgabe(params __Usual[] args)
    {
        this.setzeAufRueckgabe();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshVerlaengerungBenutzer(params __Usual[] args)
    {
        // The two renewal buttons differ only in the input mode set here before the lending mode
        // is switched. That mode decides in VerlaengerungOK whether one item or all items of the
        // borrower are renewed.
        this.SetEingabeModus(EINGABEBENUTZER);
        this.setzeAufVerlaengerung();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshVerlaengerungMedium(params __Usual[] args)
    {
        this.SetEingabeModus(EINGABEMEDIEN);
        this.setzeAufVerlaengerung();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshVormerkung(params __Usual[] args)
    {
        this.setzeAufVormerkung();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual QueryClose(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        __Usual result = true;

        // Hides the window and stores the list layout before the base close handling runs.
        this.Hide();
        this.saveBrowserToRegistry();

        result = base.QueryClose(oEvent);

        if (XSharp.RT.Functions.IsInstanceOf(__Usual.ToObject(this.Owner), "WinShell"))   //Ansonsten kommt beim herausschreiben einschlaegiger Messages ein Laufzeitfehler
        {
            XSharp.RT.Functions.Send(this.Owner, "UnregisterChild", new __Usual(this)); //OWNER = WinShell
        }

        this.SaveBelegOptions();

        // The servers are closed after the base call whatever it returned. resetServers later
        // recreates any server whose Used is false.
        _oMedienServer.Close();
        _oBenutzerServer.Close();
        _oAusleihServer.Close();
        _oAusleihServer.Close();
        oStatistikServer.Close();
        oGebuehrenServer.Close();
        oHistoryServer.Close();
        // This is the same licence check (USERFID set and LIZENZART "7") under which
        // recalculatePaneSizes sizes the extra panes 5 and 6.
        if ((bool)brirevex.Functions.GetGlobal(new __Symbol("USERFID")) && brirevex.Functions.GetGlobal(new __Symbol("LIZENZART")) == (__Usual)"7")
        {
            oRFIDInfoPane.closeIt();
        }

        return result;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual unsafe __Usual recalculatePaneSizes(params __Usual[] args)
    {
        VO.Dimension pdim;
        int hoeheBuch, hoehePanel;
        int aussenseite;

        // Sizes are read from HKEY_LOCAL_MACHINE. A zero book height falls back to 110, and a
        // panel height below 50 is also replaced by 110.
        hoehePanel = (int)Functions.psQueryRTRegInt("RFID_FENSTER_HOEHE", (__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
        hoeheBuch = (int)Functions.psQueryRTRegInt("AUSLEIHE_FENSTER_HOEHE", (__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);

        if (hoeheBuch == 0)
        {
            hoeheBuch = 110;
        }

        if (hoehePanel < 50)
        {
            hoehePanel = 110;
        }

        // recalculate browse height
        if (XSharp.RT.Functions.Empty(this.GetPaneSize(1)))
        {
            // Without a size for pane 1 the method returns at once, leaving every pane unchanged.
            return __Usual._NIL;
        }

        pdim = (VO.Dimension)__Usual.ToObject(this.GetPaneSize(1));
        pdim.Height = hoeheBuch;
        this.SetPaneSize(new __Usual(pdim), 1);

        // recalulate right pane width
        aussenseite = (int)Functions.psQueryRTRegInt("AUSLEIHE_FENSTER_BREITE", (__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);

        if (aussenseite == 0)
        {
            aussenseite = 155;
        }

        pdim = (VO.Dimension)__Usual.ToObject(this.GetPaneSize(3));
        // Example with an 800x600 window and default values: pane 3 is 645 wide and 490 high. With
        // the RFID panes shown it is 380 high (600-110-110).
        pdim.Width = (int)(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Size), "Width") - aussenseite);
        if ((bool)brirevex.Functions.GetGlobal(new __Symbol("USERFID")) && brirevex.Functions.GetGlobal(new __Symbol("LIZENZART")) == (__Usual)"7" && !XSharp.RT.Functions.IsInstanceOf(__Usual.ToObject(this.Owner), "dlgWerhat"))
        {
            pdim.Height = (int)(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Size), "height") - (hoeheBuch + hoehePanel));
        }
        else
        {
            pdim.Height = (int)(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Size), "height") - hoeheBuch);
        }
        this.SetPaneSize(new __Usual(pdim), 3);

        // pdim still holds pane 3's height, so pane 4 gets that height and the outer width (155 by
        // default).
        pdim.Width = aussenseite;

        this.SetPaneSize(new __Usual(pdim), 4);

        // Panes für Firebox-Anzeige nur wenn auch lizensiert //

        if ((bool)brirevex.Functions.GetGlobal(new __Symbol("USERFID")) && brirevex.Functions.GetGlobal(new __Symbol("LIZENZART")) == (__Usual)"7" && !XSharp.RT.Functions.IsInstanceOf(__Usual.ToObject(this.Owner), "dlgWerhat"))
        {
            // Panes 5 and 6 form a strip of height hoehePanel, split like panes 3 and 4, for
            // example 645 and 155 wide.
            pdim = (VO.Dimension)__Usual.ToObject(this.GetPaneSize(5));
            pdim.Width = (int)(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Size), "Width") - aussenseite);
            pdim.Height = hoehePanel;
            this.SetPaneSize(new __Usual(pdim), 5);

            pdim = (VO.Dimension)__Usual.ToObject(this.GetPaneSize(6));
            pdim.Width = aussenseite;
            pdim.Height = hoehePanel;
            this.SetPaneSize(new __Usual(pdim), 6);
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual resetServers(params __Usual[] args)
    {
        // Each server is requeried while still open and otherwise created anew. Only a recreated
        // loan server gets its order set (BNUM) here.
        if ((bool)_oAusleihServer.Used)
        {
            _oAusleihServer.Requery();
        }
        else
        {
            Functions.logWrite("dlgNLeihverkehr: oAusleihServer ist geschlossen");
            _oAusleihServer = new dbAusleih();
            _oAusleihServer.SetOrder("BNUM");
        }
        if ((bool)_oMedienServer.Used)
        {
            _oMedienServer.Requery();
        }
        else
        {
            _oMedienServer = new dbMedien();
        }
        if ((bool)_oBenutzerServer.Used)
        {
            _oBenutzerServer.Requery();
        }
        else
        {
            _oBenutzerServer = new dbBenutzer();
        }
        if ((bool)oHistoryServer.Used)
        {
            oHistoryServer.Requery();
        }
        else
        {
            oHistoryServer = new dbHistory();
        }
        if ((bool)oStatistikServer.Used)                      //Server zum bucehen der Statistiken
        {
            oStatistikServer.Requery();
        }
        else
        {
            oStatistikServer = new dbStatistik();
        }
        if ((bool)oGebuehrenServer.Used)
        {
            oGebuehrenServer.Requery();
        }
        else
        {
            oGebuehrenServer = new dbGebuehren();
        }
        // Sicherstellen, dass der aktuelle Ausleiher aufgerufen wird. Im DialogOption kann sonst die
        // SQL-Abfrage zerschossen werden.
        if (!XSharp.RT.Functions.Empty(_cAktuellerAusleiherNummer))
        {
            // Switching the user server to the bnummer order before the seek leaves it positioned
            // on the current borrower. A failed seek only shows an error box and the method still
            // returns NIL.
            _oBenutzerServer.SetOrder("bnummer");
            if (!(bool)_oBenutzerServer.Seek(_cAktuellerAusleiherNummer))
            {
                Functions.FehlerBox("Konnte Ausleiher nicht finden.");
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual RueckgabeAusListView(params __Usual[] args)
    {
        __Array aItems;
        int i, imstate;

        // Only selected rows with state image 1 to 3 are returned. State 4, which a renewal sets,
        // and any other state are skipped. The item number comes from the LVCMNUMMER column. The
        // array is indexed from 0 while i counts from 1.
        aItems = (__Array)_oListPane.GetAllSelectedItems();
        for (i = 1; i <= (int)XSharp.RT.Functions.ALen(aItems); i++)
        {
            imstate = (int)XSharp.RT.Functions.IVarGet(__Usual.ToObject(aItems[i - 1]), "StateImageIndex");
            if (imstate >= 1 && imstate <= 3)
            {
                this.RueckgabeMedium(XSharp.RT.Functions.Send(aItems[i - 1], "getText", new __Symbol("LVCMNUMMER")));
            }
        }
        return __Usual._NIL;
    }
}
