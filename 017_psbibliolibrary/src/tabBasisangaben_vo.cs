/*
 * Handles the basic-data tab of a media record. It keeps the ISBN-10 and ISBN-13 fields in step,
 * guards the media number and the lending status against unwanted edits, and forwards button
 * actions to the owning window, its server or helper objects. EditFocusChange and ListBoxSelect
 * intercept control events and either pass them to the base handler or cut them short. PostInit
 * configures the media-number control and hides some fields for one language setting. Each
 * push-button method runs one task: a cover-image download loop over the whole server, label
 * printing for the current record, commit-then-complete, an RFID write, a help box, or opening a
 * dialog or browser page.
 */
using System;
using XSharp;

public partial class tabBasisangaben_vo : tabWindow
{
    public sleSelnovio oDCMNUMMER;
    public VO.PushButton oCCpshSchreibeRFIDNummer;
    public sleISBN oDCISBN13;
    public VO.PushButton oCCpshISBNInfo;
    public VO.PushButton oCCpshInternetComplete;
    public VO.PushButton oCCpshDruckeBarcode;
    public sleSelnovio oDCSIG;
    public sleSelnovio oDCAUTOR;
    public sleSelnovio oDCTITEL;
    public sleSelnovio oDCUTITEL;
    public sleSelnovio oDCBAND;
    public sleSelnovio oDCVERLAG;
    public VO.PushButton oCCpshShowVerlage;
    public sleSelnovio oDCEJAHR;
    public sleSelnovio oDCAUFLAGE;
    public sleSelnovio oDCEXEMPLAR;
    public sleSelnovio oDCBANDNR;
    public sleSelnovio oDCSZAHL;
    public cmbStandard oDCSPRACHE;
    public VO.ComboBoxEx oDCLSTAT;
    public sleISBN oDCISBN;
    public ccImageDeluxe oDCimgFoto;
    public VO.FixedText oDCSC_MNUMMER;
    public VO.FixedText oDCSC_AUTOR;
    public VO.FixedText oDCSC_BAND;
    public VO.FixedText oDCSC_UTITEL;
    public VO.FixedText oDCSC_ISBN;
    public VO.FixedText oDCSC_EJAHR;
    public VO.FixedText oDCSC_VERLAG;
    public VO.FixedText oDCSC_TITEL;
    public VO.FixedText oDCSC_SIG;
    public VO.FixedText oDCSC_SZAHL;
    public VO.FixedText oDCSC_LSTAT1;
    public VO.FixedText oDCSC_AUFLAGE;
    public VO.FixedText oDCSC_EXEMPLAR;
    public VO.FixedText oDCSC_LSTAT2;
    public VO.FixedText oDCSC_BANDNR;
    public VO.FixedText oDCSC_AUFLAGE1;
    public VO.FixedIcon oDCicoIstPraesenz;
    public pushAntolin oCCpshAntolin;
    public bool lAbort;
    public System.Windows.Forms.PictureBox PictureBox1;

    /// <summary>
    /// Wraps the publisher button in a usual so that _pshShowVerlage can hand it to callers working
    /// with usual values.
    /// </summary>
    private XSharp.__Usual getShowVerlageButton()
    {
        return new XSharp.__Usual((object)this.oCCpshShowVerlage);
    }

    public virtual XSharp.__Usual _pshShowVerlage
    {
        get
        {
            return this.getShowVerlageButton();
        }
    }
    public override XSharp.__Usual EditFocusChange([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        XSharp.__Usual oFocusChangeEvt = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;
        string cISBN13 = "";
        string cISBTemp = "";
        string cMNUmmernNeu = "";
        string cMNUmmernAlt = "";
        // The control that lost focus is identified by the NameSym of the event's Hyperlabel. Only
        // the ISBN-13 and media-number fields get special handling; every other control goes
        // straight to the base handler.
        if ((XSharp.__Symbol)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oFocusChangeEvt), "Hyperlabel")), "NameSym") == m._isbn13)
        {
            // ValueChanged limits the conversion to real edits, so tabbing through an unchanged
            // ISBN neither rewrites either field nor queries the publisher.
            if ((Boolean)this.oDCISBN13.ValueChanged)
            {
                cISBN13 = XSharp.Core.Functions.AllTrim((string)this.oDCISBN13.CurrentText);
                // Any text whose first three characters are not 978, such as a ten-digit entry, is
                // passed to ISBN10toISBN13; an empty result leaves the typed value untouched.
                if (XSharp.RT.Functions.SubStr(cISBN13, 1, 3) != "978")
                {
                    /* Versuche, aus einer ISBN-10 eine ISBN-13 zu erzeugen und zeige Vorschlag an */
                    cISBTemp = new ISBN().ISBN10toISBN13(cISBN13);
                    if (cISBTemp != "")
                    {
                        this.oDCISBN13.Value = cISBTemp;
                    }
                }
                /* Wandle auch die ISBN-13 zurück nach ISBN-10, denn beide müssen für eine Suche gefunden werden */
                this.oDCISBN.Value = new ISBN().ISBN13toISBN10((string)this.oDCISBN13.CurrentText);

                // The publisher is filled in only when the field is blank after trimming, so one
                // already entered is never overwritten; the lookup uses the freshly derived
                // ISBN-10 through the owner's oVerlagServer.
                if (XSharp.RT.Functions.Empty(XSharp.Core.Functions.AllTrim((string)this.oDCVERLAG.CurrentText)))
                {
                    this.oDCVERLAG.Value = XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Owner), "oVerlagServer"), "getVerlagByISBN", this.oDCISBN.Value);
                }
            }
        }
        else if ((XSharp.__Symbol)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oFocusChangeEvt), "Hyperlabel")), "NameSym") == m._mnummer && (Boolean)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Owner), "lBearbeitenModus"))
        {
            /* 24.03.17 Mediennummer darf nicht geändert werden zu leerem Feld oder zu bereits vergebener Nummer */
            cMNUmmernNeu = XSharp.Core.Functions.AllTrim((string)this.oDCMNUMMER.CurrentText);
            // The baseline comes from the owner's cAlteMNUmmer; when it is blank, no check is made
            // and any entry is accepted.
            cMNUmmernAlt = (string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Owner), "cAlteMNUmmer");

            // Checks run only when the trimmed entry differs from the baseline: old 000123 and new
            // 000123 pass untouched, while a cleared field or a different number is tested below.
            if (XSharp.Core.Functions.AllTrim(cMNUmmernAlt) != "" && cMNUmmernNeu != cMNUmmernAlt)
            {
                // Both rejections show a balloon tip, put focus back into the field and return
                // without calling the base handler, so the focus change is not passed on.
                if (XSharp.RT.Functions.Empty(cMNUmmernNeu))
                {
                    this.oDCMNUMMER.ShowEditBalloonTip("Leere Nummer", "Die Mediennummer darf nicht leer sein. Bitte geben Sie eine ein. Mit <F9> erhalten Sie einen Vorschlag.", 2);
                    this.oDCMNUMMER.SetFocus();
                    return XSharp.__Usual._NIL;
                }

                // The duplicate test is asked of the owner's Server, while the balloon text is
                // read from lasterror on this tab's own Server.
                if ((Boolean)XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Owner), "Server"), "istDuplikatVorhanden", cMNUmmernNeu))
                {
                    this.oDCMNUMMER.ShowEditBalloonTip("Ungültige Nummer. Mit <F9> erhalten Sie einen Vorschlag.", XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Server), "lasterror"), 2);
                    this.oDCMNUMMER.SetFocus();
                    return false;
                }
            }
        }
        return base.EditFocusChange(oFocusChangeEvt);
    }

    public override XSharp.__Usual ListBoxSelect([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        XSharp.__Usual oControlEvent = (args == null || args.Length < 1) ? XSharp.__Usual._NIL : args[0];
        VO.Control  oControlMeldung;
        XSharp.__Usual uOriginaleMediennummer, uAktuelleMediennummer;
        string cMeldung = "";

        oControlMeldung = (VO.Control)XSharp.__Usual.ToObject(XSharp.RT.Functions.IsNil(oControlEvent) ? XSharp.__Usual._NIL : XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControlEvent), "Control"));
        // The control's value is captured before the base handler runs, so it can be written back
        // afterwards.
        uAktuelleMediennummer = oControlMeldung.Value;

        base.ListBoxSelect(oControlEvent);

        // A change to the lending-status box is always refused: the error box is shown and the
        // value captured before base.ListBoxSelect is written back, whatever was picked.
        if ((XSharp.__Symbol)oControlMeldung.NameSym == m._lstat)
        {
            /* 31.07.17 Ausleihstatuswechsel von 1 nach 0 verhindern */
            uOriginaleMediennummer = oControlMeldung.Value;

            cMeldung = "Der Ausleihstatus kann hier nicht geändert werden.";

            // The value read after the base handler decides whether the extra paragraph is added:
            // when that value is 0 or 9 and the earlier value was 1 or 2 (for example 1, then 0),
            // the user is told to run a normal return instead.
            if (uOriginaleMediennummer == 0 || uOriginaleMediennummer == 9)
            {
                if (uAktuelleMediennummer == 2 || uAktuelleMediennummer == 1)
                {
                    cMeldung += "\r\n\r\nSie haben offensichtlich ein Medium vorliegen, das laut System ausgeliehen ist. " +
                        "Wenn Sie den Ausleihstatus auf 'Im Bestand' ändern möchten, führen Sie bitte eine normale Rückgabe durch.";
                }
            }

            c.Functions.FehlerBox(cMeldung);

            oControlMeldung.Value = uAktuelleMediennummer;
        }

        return XSharp.__Usual._NIL;
    }

    public override XSharp.__Usual PostInit([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        XSharp.__Usual oWindow = (args == null || args.Length < 1) ? XSharp.__Usual._NIL : args[0];
        XSharp.__Usual iCtlID = (args == null || args.Length < 2) ? XSharp.__Usual._NIL : args[1];
        XSharp.__Usual oServer = (args == null || args.Length < 3) ? XSharp.__Usual._NIL : args[2];
        XSharp.__Usual uExtra = (args == null || args.Length < 4) ? XSharp.__Usual._NIL : args[3];
        // AutoFocusChange is switched on for the media-number field, and its input picture is
        // taken from a global format before versteckeFelder hides fields for the language setting.
        this.oDCMNUMMER.AutoFocusChange = true;
        this.oDCMNUMMER.Picture = brirevex.Functions.GetGlobal(m._mnummerformat);
        this.versteckeFelder();

        return XSharp.__Usual._NIL;
    }

    public virtual XSharp.__Usual pshBilderAbrufen([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        VO.CHttp uWWW;
        string cISBN;
        string cISBTemp;
        string cMNUmmer;
        string cAmazonISBN;
        string cURLString;
        int n;
        string cFilename;

        // The server is rewound so the loop visits every record from the first; afterwards the
        // record pointer stands at end of file, not on the record the user had open.
        XSharp.RT.Functions.__InternalSend(this.Server, "goTop");
        
        uWWW = new myCHttp("Test");

        c.Functions.FehlerBox("Sie möchten Bilder aus dem Internet abrufen und haben einen Registrierungsschlüssel eingefügt, um diese Funktion \r\n" +
            "aufzurufen.\r\n\r\n" +
            "Beachten Sie, dass diese Funktionalität nicht zum offiziellen Funktionsumfang von brasazo gehört und wir daher deren " +
            "Funktionsweise nicht gewährleisten.\r\n\r\n" +
            "brasazo wird nun versuchen, fehlende Bilder von Amazon zu ergänzen. \r\n" +
            "Wir möchten Sie darauf hinweisen, dass das Speichern der Bilder über einen längeren Zeitraum nicht gestattet ist \r\n" +
            "und eine Urheberrechtsverletzung gegenüber Amazon darstellt.\r\n" +
            "Bitte deaktivieren Sie diese Funktion nach ihrer Benutzung wieder.\r\n\r\n" +
            "Dieser Vorgang lässt sich nicht fehlerfrei beenden. Gehen Sie sich am besten solange einen Kaffee holen :-) ");

        // Each pass handles the current record and ends with skip, so the loop stops once the
        // server reports Eof.
        while (!(Boolean)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Server), "Eof"))
        {
            cISBN = (string)XSharp.RT.Functions.__InternalSend(this.Server, "FIELDGET", m._isbn);
            cMNUmmer = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.__InternalSend(this.Server, "FIELDGET", m._mnummer));

            /* Entferne alle "-" aus der übergebenen ISBN */
            cISBTemp = "";
            // Hyphens are removed one character at a time, so 3-16-148410-0 becomes 3161484100,
            // and the bare digits form both the URL and the remote file name.
            for (n = 1; n <= XSharp.RT.Functions.Len(cISBN); n++)
            {
                cAmazonISBN = XSharp.RT.Functions.SubStr(cISBN, n, 1);
                if (cAmazonISBN != "-")
                {
                    cISBTemp += cAmazonISBN;
                }
            }
            // The base address comes from the COVER_URL setting, falling back to the built-in
            // default, and the ISBN and a fixed image suffix are appended to it.
            cURLString = c.Functions.SettingOr("COVER_URL", "https://images-na.ssl-images-amazon.com/images/P/") + cISBTemp + ".03.LZZZZZZZ.jpg";

            // The full URL is also placed on the clipboard for each record, replacing the
            // clipboard's previous contents.
            VO.Clipboard uClipboardItems = new VO.Clipboard();
            uClipboardItems.Clear();
            uClipboardItems.Insert(cURLString);

            // The local file is named after the trimmed media number in the global media-photo
            // directory; if that file already exists, the record is skipped without any network
            // access.
            cFilename = (string)(brirevex.Functions.GetGlobal(m._dir_medienfotos) + cMNUmmer + ".jpg");

            if (!XSharp.Core.Functions.File(cFilename))
            {
                uWWW.ConnectRemote(c.Functions.SettingOr("COVER_URL", "https://images-na.ssl-images-amazon.com/images/P/"));
                uWWW.GetDocumentByURL(cURLString);
                uWWW.GetFile(cISBTemp + ".03.LZZZZZZZ.jpg", cFilename);

                // FFirst loads the file's directory entry so FSize can report its size; files
                // under 1000 bytes are deleted, which also lets a later run try that record again.
                XSharp.Core.Functions.FFirst(cFilename, 0u);
                if (XSharp.Core.Functions.FSize() < 1000)
                {
                    XSharp.Core.Functions.FErase(cFilename);
                }
            }

            // For each record, the application object's Exec runs and the owner is notified with
            // 3, before the server moves on.
            VOGUIClasses.Functions.GetAppObject().Exec(1);
            XSharp.RT.Functions.__InternalSend(this.Owner, "Notify", 3);

            XSharp.RT.Functions.__InternalSend(this.Server, "skip");
        }

        // The remote connection is closed once, after the last record.
        uWWW.CloseRemote();
        return XSharp.__Usual._NIL;
    }

    public virtual unsafe XSharp.__Usual pshDruckeBarcode([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        // The wait cursor is loaded by its IDC_WAIT id with no module handle and set before the
        // print call.
        VOWin32APILibrary.Functions.SetCursor(VOWin32APILibrary.Functions.LoadCursor((void*)System.IntPtr.Zero, new XSharp.__Psz((System.IntPtr)VOWin32APILibrary.Functions.IDC_WAIT)));

        // aSelection holds a one-element array with the current RECNO only for the duration of the
        // SystemEtikettenDrucken call, and is then reset to an empty array so this record is not
        // left selected for later uses.
        XSharp.RT.Functions.IVarPut(XSharp.__Usual.ToObject(this.Server), "aSelection", new XSharp.__Array(new XSharp.__Usual[] { XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Server), "RECNO") }));
        XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)brirevex.Functions.GetShell(this)), "SystemEtikettenDrucken", true);
        XSharp.RT.Functions.IVarPut(XSharp.__Usual.ToObject(this.Server), "aSelection", new XSharp.__Array());

        return XSharp.__Usual._NIL;
    }

    public virtual XSharp.__Usual pshInternetComplete([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        c.Functions.logWrite("Vor Commit()");
        // The owner commits pending edits before completeRecordWithInternetData runs, and the log
        // lines around both calls show which step was reached.
        XSharp.RT.Functions.__InternalSend(this.Owner, "commit");
        c.Functions.logWrite("Nach Commit()");
        XSharp.RT.Functions.__InternalSend(this.Owner, "completeRecordWithInternetData");
        c.Functions.logWrite("Nach completeRecordWithInternetData()");
        return XSharp.__Usual._NIL;
    }

    public virtual XSharp.__Usual pshISBNInfo([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        // Shows both ISBN fields as currently typed, followed by help text, through FehlerBox;
        // nothing is converted or saved here.
        c.Functions.FehlerBox((string)("ISBN-10: " + this.oDCISBN.CurrentText + (XSharp.__Usual)"\r\n" +
            "ISBN-13: " + this.oDCISBN13.CurrentText + (XSharp.__Usual)"\r\n" +
            "\r\n" +
            "\r\n" +
            "Hinweis: " + (XSharp.__Usual)"\r\n" +
            "\r\n" +
            "Geben Sie hier entweder eine 10-stellige oder eine 13-stellige ISBN ein, oder noch einfacher: scannen Sie den EAN-Barcode auf dem Buchrücken." + (XSharp.__Usual)"\r\n" +
            "\r\n" +
            "brasazo wandelt die eingegebene ISBN jeweils um in eine gültige ISBN-10 und ISBN-13 und speichert beide in der Datenbank." + (XSharp.__Usual)"\r\n" +
            "Bei der Recherche lassen sich sowohl ISBN-10 als auch ISBN-13 problemlos auffinden." + (XSharp.__Usual)"\r\n" +
            "\r\n" +
            "Angezeigt wird in der Medienkartei nur die ISBN-13 (Neu ab Version 5.0.7. Bis dahin wurde die ISBN-10 angezeigt)."));

        return XSharp.__Usual._NIL;
    }

    public virtual XSharp.__Usual pshSchreibeRFIDNummer([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        XSharp.__Usual uRFIDReader;

        string cMNummer;

        // The reader is built with this tab as its argument and is used only through
        // __InternalSend, by method name.
        uRFIDReader = new XSharp.__Usual((object)new rfidReader(new XSharp.__Usual((object)this)));

        // A NIL text gives an empty number, which is still logged and sent to the reader.
        cMNummer = !XSharp.RT.Functions.IsNil(this.oDCMNUMMER.CurrentText) ? XSharp.Core.Functions.AllTrim((string)this.oDCMNUMMER.CurrentText) : "";

        c.Functions.logWrite("tabBasisangaben_vo:pshSchreibeRFIDNummer() - cMNummer='" + cMNummer + "'");

        // Schliesseleser is sent only when oeffneLeser succeeded. A failed write is only logged,
        // while a failed open is logged and also shown in an error box.
        if((Boolean)XSharp.RT.Functions.__InternalSend(uRFIDReader, "oeffneLeser"))
        {
            if ((Boolean)XSharp.RT.Functions.__InternalSend(uRFIDReader, "schreibeNummer", cMNummer, 2))
            {
                c.Functions.logWrite("tabBasisangaben_vo:pshSchreibeRFIDNummer() - Schreiben erfolgreich");
                brirevex.Functions.InformationsBox("Die Mediennummer '" + cMNummer + "' wurde erfolgreich geschrieben.");
            }
            else
            {
                c.Functions.logWrite("tabBasisangaben_vo:pshSchreibeRFIDNummer() - schreibeNummer lieferte FALSE");
            }
            XSharp.RT.Functions.__InternalSend(uRFIDReader, "Schliesseleser");
        }
        else
        {
            c.Functions.logWrite("tabBasisangaben_vo:pshSchreibeRFIDNummer() - oeffneLeser lieferte FALSE");
            c.Functions.FehlerBox("RFID-Leser lässt sich nicht öffnen!");
        }

        return XSharp.__Usual._NIL;
    }

    public virtual XSharp.__Usual pshSerie([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        // Opens dlgSerie with this tab passed in, shown maximized.
        dlgSerie uSerie = new dlgSerie(new XSharp.__Usual((object)this));

        uSerie.Show(VO.ShowState.Maximized);
        return XSharp.__Usual._NIL;
    }

    public virtual XSharp.__Usual pshShowVerlage([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        // Showing the publishers is left entirely to the owner's showverlage.
        XSharp.RT.Functions.__InternalSend(this.Owner, "showverlage");
        return XSharp.__Usual._NIL;
    }

    public virtual XSharp.__Usual versteckeFelder([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        // The fields are hidden only when the global language setting equals language2.dll
        // exactly; for any other value every field stays visible.
        if ((XSharp.__Usual)brirevex.Functions.GetGlobal(m._gplanguage) == (XSharp.__Usual)"language2.dll")
        {
            this.oDCSC_SZAHL.Hide();
            this.oDCSZAHL.Hide();
            this.oDCSC_ISBN.Hide();
            this.oDCISBN.Hide();
            this.oCCpshInternetComplete.Hide();
        }
        return XSharp.__Usual._NIL;
    }

    public virtual XSharp.__Usual pshAntolin([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        string cAntolinID = "";
        // Str pads the numeric id, so AllTrim is needed before it is appended to the book-detail
        // address; 4711 yields 4711 rather than a padded string. The page then opens through
        // Process.Start with the system's default handler.
        cAntolinID = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.FIELDGET(m._antolin_id)));

        System.Diagnostics.Process.Start("https://antolin.westermann.de/all/bookdetail.jsp?book_id=" + cAntolinID);

        return XSharp.__Usual._NIL;
    }
}
