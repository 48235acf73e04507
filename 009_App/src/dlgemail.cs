/*
 * Drives a tabbed e-mail dialog that stores messages as records in an e-mail database, sends the
 * current record over MAPI or SMTP, and keeps the shared push buttons in step with the selected
 * tab. OpenServer must create _oDbEmails before CreateEmail, the send methods or Close touch it.
 * The send methods read the record the database is positioned on, so callers position it first,
 * for example through GoTo. Button clicks and menu commands are forwarded by name to the current
 * tab page. EnableSendingControls hides the buttons during a send and sets _lSending, which
 * QueryClose checks to refuse closing.
 */
using System;
using XSharp;
using PS_BIBLIO_Library_C_Sharp;
using XsCore = XSharp.Core.Functions;
using XsRt = XSharp.RT.Functions;
using Win32 = VOWin32APILibrary.Functions;
using Cavo = brirevex.Functions;
using InetFn = VOInternetClasses.Functions;

public partial class dlgEMail : dlgEMail_vo
{
    /// <summary>
    /// Command id of the custom system menu item; CreateSystemMenu adds the item under this id and
    /// Dispatch recognises its WM_SYSCOMMAND by comparing wParam with it.
    /// </summary>
    private const uint idMnTop = 4711u;
    private const uint WM_SYSCOMMAND = 0x0112u;
    private const uint MF_BYCOMMAND = 0x0000u;
    private const uint MF_UNCHECKED = 0x0000u;
    private const uint MF_CHECKED = 0x0008u;
    private const uint MF_SEPARATOR = 0x0800u;
    /// <summary>
    /// SWP_NOSIZE and SWP_NOMOVE together make SetWindowPos change only the Z-order, so toggling
    /// topmost never moves or resizes the dialog.
    /// </summary>
    private const uint SWP_NOSIZE = 0x0001u;
    private const uint SWP_NOMOVE = 0x0002u;
    private const int SW_SHOWMAXIMIZED = 3;
    private const int SW_RESTORE = 9;
    /// <summary>
    /// ListView next-item flags used by StrgA: LVNI_ALL fetches the first item and LVNI_BELOW walks
    /// downward from a given index.
    /// </summary>
    private const int LVNI_ALL = 0x0000;
    private const int LVNI_BELOW = 0x0200;

    protected dbEmails _oDbEmails;
    protected EMailSetup _oSetup;
    /// <summary>
    /// Marks the edited record as new; GoTo clears it because it loads an existing record.
    /// </summary>
    protected bool _lNew;
    protected __Array _aMode;
    protected string _cEmailAn;
    protected string _cAdresse;
    /// <summary>
    /// True between EnableSendingControls(false) and EnableSendingControls(true); QueryClose
    /// returns false while it is set.
    /// </summary>
    protected bool _lSending;
    /// <summary>
    /// Seven flags recording which buttons were visible when sending began: index 0 to 5 stand for
    /// oCCpsh1 to oCCpsh6 and index 6 for oCCpshSchliessen.
    /// </summary>
    protected __Array _aSendBtn;
    protected __Array _aAdressen;

    public virtual string Adresse
    {
        get { return _cAdresse; }
    }

    public virtual __Array Adressen
    {
        get { return _aAdressen; }
    }

    public virtual dbEmails DbEmails
    {
        get { return _oDbEmails; }
    }

    public virtual string EmailAn
    {
        get { return _cEmailAn; }
    }

    public virtual __Array Mode
    {
        get { return _aMode; }
    }

    public virtual EMailSetup Setup
    {
        get { return _oSetup; }
    }

    public virtual bool NEW
    {
        get { return _lNew; }
        set { _lNew = value; }
    }

    /// <summary>
    /// The icon number is 1-based: nIcon 1 asks ExtractIcon for index 0 in the DLL, which defaults
    /// to iw_icons.dll. When ExtractIcon returns null, a VO.Icon built from the fixed value 5 is
    /// returned in its place.
    /// </summary>
    public virtual unsafe __Usual GetIcon(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual nIcon = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cDll = nArgs >= 2 ? args[1] : __Usual._NIL;
        VO.Icon oIcon;

        XsRt.Default(ref cDll, "iw_icons.dll");

        void* hIcon = Win32.ExtractIcon(null, (string)cDll, (uint)(nIcon - 1));
        if (hIcon != null)
        {
            oIcon = new VO.Icon((__Usual)hIcon);
        }
        else
        {
            oIcon = new VO.Icon((__Usual)5);
        }
        return new __Usual(oIcon);
    }

    public override __Usual ButtonClick(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

        // The base handler runs first; then, if the current tab page has a method named like the
        // clicked control's nameSym, that method is invoked. Each tab page therefore implements
        // its own button actions and SelectButtons only sets captions.
        base.ButtonClick(oEvent);

        // Aktion des Controls in der aktuellen Lasche ausfuehren (falls vorhanden)
        if (XsRt.IsMethod(__Usual.ToObject(_oTabControl.CurrentPage), (string)XsRt.IVarGet(__Usual.ToObject(oEvent), "nameSym")))
        {
            XsRt.Send(_oTabControl.CurrentPage, XsRt.IVarGet(__Usual.ToObject(oEvent), "nameSym"));
        }
        return __Usual._NIL;
    }

    public override __Usual Close(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

        // The database is closed before the base close. When the owner is the application object,
        // that owner is also told to quit, so closing a top-level dialog ends the program.
        _oDbEmails.Close();

        if (XsRt.IsInstanceOf(__Usual.ToObject(this.Owner), (string)ResourceSymbols._app))
        {
            XsRt.Send(this.Owner, (__Usual)"quit");
        }

        base.Close(oEvent);
        return __Usual._NIL;
    }

    public virtual __Usual CreateEmail(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual cAdresse = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cCC = nArgs >= 2 ? args[1] : __Usual._NIL;
        __Usual cBCC = nArgs >= 3 ? args[2] : __Usual._NIL;
        __Usual cBetreff = nArgs >= 4 ? args[3] : __Usual._NIL;
        __Usual cBody = nArgs >= 5 ? args[4] : __Usual._NIL;
        __Usual cDateien = nArgs >= 6 ? args[5] : __Usual._NIL;
        __Usual lZip = nArgs >= 7 ? args[6] : __Usual._NIL;
        bool lDone;
        string mess = "";
        __Date dadat;

        EMailSetup oSetup = new EMailSetup(new __Usual(this));
        oSetup.ReadIni();

        XsRt.Default(ref cCC, "");
        XsRt.Default(ref cBCC, "");
        XsRt.Default(ref cBetreff, "");
        XsRt.Default(ref cBody, "");
        XsRt.Default(ref cDateien, "");
        XsRt.Default(ref lZip, oSetup.Zip);

        lDone = (bool)_oDbEmails.Append();
        if (lDone)
        {
            _oDbEmails.FIELDPUT(ResourceSymbols.To, cAdresse);
            _oDbEmails.FIELDPUT(ResourceSymbols.Cc, cCC);
            _oDbEmails.FIELDPUT(ResourceSymbols.Bcc, cBCC);
            _oDbEmails.FIELDPUT(ResourceSymbols._betreff, cBetreff);
            _oDbEmails.FIELDPUT(ResourceSymbols.Body, cBody);
            _oDbEmails.FIELDPUT(ResourceSymbols._einfuegen, cDateien);
            _oDbEmails.FIELDPUT(ResourceSymbols._format, "0");		// "0" = TEXT | "1" = HTML
            _oDbEmails.FIELDPUT(ResourceSymbols._zipped, (bool)lZip ? "1" : "0");
            _oDbEmails.FIELDPUT(ResourceSymbols._username, oSetup.UserLogin);
            _oDbEmails.FIELDPUT(ResourceSymbols._modus, "0");		// 0 = Postausgang || 1 = Gesendet

            // Date and time are read once, so the created and changed stamps are identical. The
            // send date stays null and the send time empty until the mail goes out.
            dadat = XsRt.Today();
            mess = XsCore.Time();

            _oDbEmails.FIELDPUT(ResourceSymbols._created_am, dadat);
            _oDbEmails.FIELDPUT(ResourceSymbols._created_um, mess);
            _oDbEmails.FIELDPUT(ResourceSymbols._changed_am, dadat);
            _oDbEmails.FIELDPUT(ResourceSymbols._changed_um, mess);

            _oDbEmails.FIELDPUT(ResourceSymbols._send_am, __Date.NullDate());
            _oDbEmails.FIELDPUT(ResourceSymbols._send_um, "");

            // Commit is followed by UnLock to release the lock on the appended record; on a failed
            // Append nothing is written and false is returned.
            _oDbEmails.Commit();
            _oDbEmails.UnLock();
        }

        return lDone;
    }

    public virtual unsafe void CreateSystemMenu()
    {
        // Passing false returns the window's own system menu for editing. The separator keeps the
        // new item apart from the standard entries, and Dispatch toggles the item's check mark.
        void* hSysMenu = Win32.GetSystemMenu(this.Handle(), false);

        // Bereits bestehende Eintraege mit Trennstrichen versehen
        Win32.AppendMenu(hSysMenu, MF_SEPARATOR, 0u, default(__Psz));

        // Immer im Vordergrund
        Win32.AppendMenu(hSysMenu, 0u, idMnTop, MapiStrings.SystemMenuItemText);
    }

    public virtual void CreateTabs(__Symbol symTab)
    {
        // Tab pages are appended in a fixed order with image indexes 1 to 7 from the image list.
        // The function-key mapping is set only after all tabs exist, and the requested tab is
        // selected before its buttons are set up.
        _oTabControl = oDCtabControl;

        // Imagelist definieren
        _oTabControl.ImageList = this.GetImageList(__Usual._NIL, new __Usual(new VO.Range(119, 129)));

        // Add tabs
        this.AppendTab(ResourceSymbols._dlgemail_email, "&1: E-Mail", 1);
        this.AppendTab(ResourceSymbols._dlgemail_postausgang, "&2: Postausgang", 2);
        this.AppendTab(ResourceSymbols._dlgemail_gesendet, "&3: Gesendet", 3);
        this.AppendTab(ResourceSymbols._dlgemail_geloescht, "&4: Gelöscht", 4);
        this.AppendTab(ResourceSymbols._dlgemail_entwuerfe, "&5: Entwürfe", 5);
        this.AppendTab(ResourceSymbols._dlgemail_uebersicht, "&6: Übersicht", 6);
        this.AppendTab(ResourceSymbols._dlgemail_setup, "&7: Setup", 7);

        // dem TabControl die aktuelle Tastaturbelegung für Laschen kenntlich machen
        this.SetTabFunctionkeys();

        // Lasche waehlen.
        // Im Property "symTab" wurde die Lasche uebergeben.
        this.SelectTab(symTab);

        // Buttons setzen.
        this.SelectButtons(symTab);
    }

    /// <summary>
    /// GetTempFileName with uUnique 0 builds a unique name from the setup's ZipPath and the prefix,
    /// creates that file, and writes the full path into the 144-character buffer. Trim strips the
    /// trailing padding.
    /// </summary>
    public virtual string CreateTempFileName()
    {
        string csTemp;

        csTemp = XsCore.Space(144u);									// Mindestgröße
        __Psz pszTemp = new __Psz(csTemp);                          // der Puffer, in den der Name geschrieben wird
        Win32.GetTempFileName(new __Psz(_oSetup.ZipPath), MapiStrings.TempFilePrefix, 0u, pszTemp);
        csTemp = XsCore.Trim(pszTemp.ToString());

        return csTemp;
    }

    /// <summary>
    /// Returns "" for an empty list. A list with no comma whose name ends in .ZIP, in any case, is
    /// returned unchanged, for example "c:\out\data.zip". Any other list is packed into a new
    /// archive in the temp path, whose name is returned.
    /// </summary>
    public virtual string CreateZip(string cFiles)
    {
        string cZipFile = "";

        if (!XsRt.Empty(cFiles))
        {
            // Ist das die ZIP-Datei?
            if ((XsCore.Occurs2(",", cFiles) + 1u) == 1u &&
                XsCore.Upper(XsCore.Right(cFiles, 4u)) == ".ZIP")
            {
                // Die Datei "cFiles" ist eine Zip-Datei
                cZipFile = cFiles;
            }
            else
            {
                // eine zipfile in den Temp-Pfad legen
                cZipFile = CreateTempFileName();
                // Keeps everything up to and including the first dot of the temp name and appends
                // ZIP, so a name like ABC12.tmp becomes ABC12.ZIP.
                cZipFile = XsCore.Left(cZipFile, XsCore.At2(".", cZipFile)) + "ZIP";

                // ZipArchiveMode.Create opens the file with CreateNew, so an existing archive of
                // the same name would make ZipFile.Open throw; it is deleted first.
                if (XsCore.File(cZipFile))
                {
                    Win32.DeleteFile(new __Psz(cZipFile));
                }
                // die Dateien in die Zip-Datei packen
                using (var oZip = System.IO.Compression.ZipFile.Open(cZipFile, System.IO.Compression.ZipArchiveMode.Create))
                {
                    // Each listed file becomes an entry named by its bare file name, so folder
                    // paths are not kept inside the archive.
                    foreach (__Usual cFile in InetFn.__StrList2Array(cFiles, ", "))
                    {
                        System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(oZip, (string)cFile, System.IO.Path.GetFileName((string)cFile));
                    }
                }
            }
        }
        return cZipFile;
    }

    /// <summary>
    /// Pages is a two-dimensional array: column 0 holds the tab symbol and column 2 the page
    /// object. A page is skipped while its object is still of class _window or lacks a
    /// deletelistview method; only the page matching symTab is told to drop its list view.
    /// </summary>
    public virtual void DeleteListView(__Symbol symTab)
    {
        uint nPages = XsRt.ALen(_oTabControl.Pages);

        for (uint x = 1u; x <= nPages; x++)
        {
            // Workaround für Bug in TabPage
            if (XsRt.ClassName(__Usual.ToObject(_oTabControl.Pages[(int)x - 1, 2])) != ResourceSymbols._window &&
                (__Symbol)_oTabControl.Pages[(int)x - 1, 0] == symTab &&
                XsRt.IsMethod(__Usual.ToObject(_oTabControl.Pages[(int)x - 1, 2]), (string)ResourceSymbols._deletelistview))
            {
                XsRt.Send(_oTabControl.Pages[(int)x - 1, 2], ResourceSymbols._deletelistview);
            }
        }
    }

    public virtual void DeleteListViews()
    {
        // Works like DeleteListView but reaches every page except the selected one and the address
        // page, so their list views stay.
        uint nPages = XsRt.ALen(_oTabControl.Pages);
        __Symbol symTab = (__Symbol)_oTabControl.SelectedTab;

        for (uint x = 1u; x <= nPages; x++)
        {
            // Workaround für Bug in TabPage
            if (XsRt.ClassName(__Usual.ToObject(_oTabControl.Pages[(int)x - 1, 2])) != ResourceSymbols._window &&
                !XsRt.InList(_oTabControl.Pages[(int)x - 1, 0], symTab, ResourceSymbols._dlgemail_adressen) &&
                XsRt.IsMethod(__Usual.ToObject(_oTabControl.Pages[(int)x - 1, 2]), (string)ResourceSymbols._deletelistview))
            {
                XsRt.Send(_oTabControl.Pages[(int)x - 1, 2], ResourceSymbols._deletelistview);
            }
        }
    }

    public override unsafe __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

        //WM_SYSCOMMAND und zw. mit wParam von Eintrag idMnTop
        if (XsRt.IVarGet(__Usual.ToObject(oEvent), "message") == (__Usual)WM_SYSCOMMAND &&
            XsRt.IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)idMnTop)
        {
            // Only the custom item's WM_SYSCOMMAND is handled here. A checked item is unchecked
            // and the window leaves the topmost band; otherwise it is checked and made topmost, so
            // each click flips the state.
            void* hSysMenu = Win32.GetSystemMenu(this.Handle(), false);

            // Menueintrag mit Check versehen.
            if (Win32.GetMenuState(hSysMenu, idMnTop, MF_BYCOMMAND) == MF_CHECKED)
            {
                Win32.CheckMenuItem(hSysMenu, idMnTop, MF_BYCOMMAND | MF_UNCHECKED);
                Win32.SetWindowPos(this.Handle(), Win32.HWND_NOTOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE);
            }
            else
            {
                Win32.CheckMenuItem(hSysMenu, idMnTop, MF_BYCOMMAND | MF_CHECKED);
                Win32.SetWindowPos(this.Handle(), Win32.HWND_TOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE);
            }
        }

        // The event always goes on to the base Dispatch, so standard system commands and the rest
        // of message handling still run.
        return base.Dispatch(oEvent);
    }

    public virtual void EnableButton1(bool lEnable)
    {
        if (lEnable)
        {
            oCCpsh1.Enable();
        }
        else
        {
            oCCpsh1.Disable();
        }
    }

    public virtual void EnableButton2(bool lEnable)
    {
        if (lEnable)
        {
            oCCpsh2.Enable();
        }
        else
        {
            oCCpsh2.Disable();
        }
    }

    public virtual void EnableSendingControls(bool lEnable)
    {
        // _lValid and _lSending always hold opposite values, so disabling the controls marks a
        // send in progress.
        _lValid = lEnable;
        _lSending = !lEnable;
        if (lEnable)
        {
            // STATIC-TEXT für Sent ausblenden
            oDCtxtSending.Hide();

            // Buttons wieder einblenden
            if ((bool)_aSendBtn[0])
            {
                // Buttons are shown again only if their flag was set by the preceding disable
                // call. This path depends on _aSendBtn having been filled by
                // EnableSendingControls(false) first.
                oCCpsh1.Show();
            }
            if ((bool)_aSendBtn[1])
            {
                oCCpsh2.Show();
            }
            if ((bool)_aSendBtn[2])
            {
                oCCpsh3.Show();
            }
            if ((bool)_aSendBtn[3])
            {
                oCCpsh4.Show();
            }
            if ((bool)_aSendBtn[4])
            {
                oCCpsh5.Show();
            }
            if ((bool)_aSendBtn[5])
            {
                oCCpsh6.Show();
            }
            if ((bool)_aSendBtn[6])
            {
                oCCpshSchliessen.Show();
            }
        }
        else
        {
            // Arraybit zurücksetzen
            _aSendBtn = new __Array(new __Usual[] { false, false, false, false, false, false, false });

            // Buttons und Schließen-Button verstecken
            if (Cavo.IsVisible(oCCpsh1))
            {
                // Each visible button is flagged before it is hidden, so that the later enable
                // call brings back exactly the buttons that were showing and no others.
                _aSendBtn[0] = true;
                oCCpsh1.Hide();
            }
            if (Cavo.IsVisible(oCCpsh2))
            {
                _aSendBtn[1] = true;
                oCCpsh2.Hide();
            }
            if (Cavo.IsVisible(oCCpsh3))
            {
                _aSendBtn[2] = true;
                oCCpsh3.Hide();
            }
            if (Cavo.IsVisible(oCCpsh4))
            {
                _aSendBtn[3] = true;
                oCCpsh4.Hide();
            }
            if (Cavo.IsVisible(oCCpsh5))
            {
                _aSendBtn[4] = true;
                oCCpsh5.Hide();
            }
            if (Cavo.IsVisible(oCCpsh6))
            {
                _aSendBtn[5] = true;
                oCCpsh6.Hide();
            }
            if (Cavo.IsVisible(oCCpshSchliessen))
            {
                _aSendBtn[6] = true;
                oCCpshSchliessen.Hide();
            }

            // STATIC-TEXT mit "sending..." einblenden
            oDCtxtSending.Caption = "Emails werden gerade versendet. Bitte warten...";
            // The waiting text is visible only while the buttons are hidden; the enable path hides
            // it again.
            oDCtxtSending.Show();
        }
    }

    public virtual void GoTo(__Usual uBookmark)
    {
        // A NIL bookmark does nothing. Otherwise the record is positioned before the e-mail tab is
        // selected, because the page's Read method loads its fields from the current record.
        if (!XsRt.IsNil(uBookmark))
        {
            // Marker für neuen Datensatz auf FALSE setzen
            this._lNew = false;

            // Datensatz positionieren
            _oDbEmails.BookMark = uBookmark;

            // E-Mail-Laschen gezielt aufrufen und dort den Datensatz wieder holen
            _oTabControl.SelectTab(ResourceSymbols._dlgemail_email);
            SelectButtons(ResourceSymbols._dlgemail_email);
            XsRt.Send(_oTabControl.CurrentPage, (__Usual)"Read");
        }
    }

    public override __Usual MenuCommand(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

        // Works the same way as ButtonClick: after the base handler, the command's nameSym is
        // forwarded to the current tab page when that page has a method of that name.
        base.MenuCommand(oEvent);

        // Aktion des Controls in der aktuellen Lasche ausfuehren (falls vorhanden)
        if (XsRt.IsMethod(__Usual.ToObject(_oTabControl.CurrentPage), (string)XsRt.IVarGet(__Usual.ToObject(oEvent), "nameSym")))
        {
            XsRt.Send(_oTabControl.CurrentPage, XsRt.IVarGet(__Usual.ToObject(oEvent), "nameSym"));
        }
        return __Usual._NIL;
    }

    public virtual void OpenServer()
    {
        // EMail-Datenbank öffnen
        _oDbEmails = new dbEmails();

        // The inner call switches the ANSI setting off and returns the previous value, which the
        // outer call sets again.
        XsCore.SetAnsi(XsCore.SetAnsi(false));
    }

    public virtual void pshSchliessen()
    {
        // Ends the dialog with result 1.
        this.EndDialog(1);
    }

    /// <summary>
    /// Blocks every close request while a send is running, so the database and the send controls
    /// stay in place until EnableSendingControls(true).
    /// </summary>
    public override __Usual QueryClose(params __Usual[] args)
    {
        // falls aktuell E-Mails gerade gesendet werden, soll das Fenster nicht geschlossen werden
        if (_lSending)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Each tab gets its own list of caption and tooltip pairs for up to six buttons; SetButtons
    /// hides the buttons left without a pair. An unknown symbol changes nothing. The address and
    /// browser tabs are handled here although CreateTabs does not append them.
    /// </summary>
    public virtual void SelectButtons(__Symbol symTab)
    {
        if (symTab == ResourceSymbols._dlgemail_email)
        {
            SetButtons(new __Array(new __Usual[] { "&Speichern", "E-Mail speichern und im Postausgang ablegen" }),
                       new __Array(new __Usual[] { "&Abbrechen", "Eingaben verwerfen" }),
                       new __Array(new __Usual[] { "Sen&den", "E-Mail sofort senden" }));
        }
        else if (symTab == ResourceSymbols._dlgemail_postausgang)
        {
            SetButtons(new __Array(new __Usual[] { "&Bearbeiten",
                                                   "Aktuelle E-Mail auf der ersten Lasche bearbeiten" }),
                       new __Array(new __Usual[] { "&Senden",
                                                   "Markierte E-Mail(s) senden" }),
                       new __Array(new __Usual[] { "&Alle senden",
                                                   "Alle E-Mails senden" }),
                       new __Array(new __Usual[] { "-> &Gelöscht",
                                                   "Markierte E-Mail(s) in Lasche \"Gelöscht\" verschieben" }),
                       new __Array(new __Usual[] { "-> &Entwürfe",
                                                   "Markierte E-Mail(s) in Lasche \"Entwürfe\" verschieben" }));
        }
        else if (symTab == ResourceSymbols._dlgemail_gesendet)
        {
            SetButtons(new __Array(new __Usual[] { "&Bearbeiten",
                                                   "Aktuelle E-Mail auf der ersten Lasche bearbeiten" }),
                       new __Array(new __Usual[] { "-> &Postausgang",
                                                   "Markierte E-Mail(s) in Lasche \"Postausgang\" verschieben" }),
                       new __Array(new __Usual[] { "-> &Gelöscht",
                                                   "Markierte E-Mail(s) in Lasche \"Gelöscht\" verschieben" }),
                       new __Array(new __Usual[] { "-> &Entwürfe",
                                                   "Markierte E-Mail(s) in Lasche \"Entwürfe\" verschieben" }));
        }
        else if (symTab == ResourceSymbols._dlgemail_geloescht)
        {
            SetButtons(new __Array(new __Usual[] { "&Bearbeiten",
                                                   "Aktuelle E-Mail auf der ersten Lasche bearbeiten" }),
                       new __Array(new __Usual[] { "&Löschen",
                                                   "Markierte E-Mail(s) endgültig löschen" }),
                       new __Array(new __Usual[] { "-> &Postausgang",
                                                   "Markierte E-Mail(s) in Lasche \"Postausgang\" verschieben" }),
                       new __Array(new __Usual[] { "-> &Entwürfe",
                                                   "Markierte E-Mail(s) in Lasche \"Entwürfe\" verschieben" }));
        }
        else if (symTab == ResourceSymbols._dlgemail_entwuerfe)
        {
            SetButtons(new __Array(new __Usual[] { "&Bearbeiten",
                                                   "Aktuelle E-Mail auf der ersten Lasche bearbeiten" }),
                       new __Array(new __Usual[] { "-> &Postausgang",
                                                   "Markierte E-Mail(s) in Lasche \"Postausgang\" verschieben" }),
                       new __Array(new __Usual[] { "-> &Gelöscht",
                                                   "Markierte E-Mail(s) in Lasche \"Gelöscht\" verschieben" }));
        }
        else if (symTab == ResourceSymbols._dlgemail_uebersicht)
        {
            SetButtons(new __Array(new __Usual[] { "&Bearbeiten",
                                                   "Aktuelle E-Mail auf der ersten Lasche bearbeiten" }));
        }
        else if (symTab == ResourceSymbols._dlgemail_adressen)
        {
            SetButtons(new __Array(new __Usual[] { "&Alle markieren", "Alle Adressen markieren" }),
                       new __Array(new __Usual[] { "&Keine markieren", "Alle Adressen ent-markieren" }),
                       new __Array(new __Usual[] { "Mark. &umkehren", "Markierungen der Adressen umkehren" }));
        }
        else if (symTab == ResourceSymbols._dlgemail_setup)
        {
            SetButtons(new __Array(new __Usual[] { "&Speichern", "Änderungen in der USER-Datenbank speichern" }),
                       new __Array(new __Usual[] { "&Abbrechen", "Änderungen verwerfen" }));
        }
        else if (symTab == ResourceSymbols._dlgemail_browser)
        {
            SetButtons(new __Array(new __Usual[] { "<-- &Zurück", "Zurückblättern" }),
                       new __Array(new __Usual[] { "&Vorwärts -->", "Weiterblättern" }),
                       new __Array(new __Usual[] { "&Aktualisieren", "Aktuelle Web-Seite erneut einlesen" }));
        }
    }

    /// <summary>
    /// Chooses the transport from the setup, logs which one is used, and returns that path's
    /// success flag.
    /// </summary>
    public virtual __Usual sendMail(params __Usual[] args)
    {
        if (_oSetup.UseMAPI)  // Modus MAPI
        {
            Logging.Functions.logWrite("SENDMAIL: MAPI");
            return SendMailMapi();
        }
        // Modus SMTP
        Logging.Functions.logWrite("SENDMAIL: NOMAPI");
        return SendMailDirekt();
    }

    public virtual bool SendMailDirekt()
    {
        __Array aAn;
        __Array aCC;
        __Array aBCC;
        __Array aAdds;
        string[] aAnList;
        string[] aCCList;
        string[] aBCCList;
        string cBody = "";
        string cBetreff = "";
        bool lRet = true;

        // Recipients, copy lists and attachments come from the current record, split on ", ". When
        // the record is marked zipped, the attachment list is first replaced by the single archive
        // that CreateZip returns.
        aAn = InetFn.__StrList2Array(XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols.To)), ", ");
        aCC = InetFn.__StrList2Array(XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols.Cc)), ", ");
        aBCC = InetFn.__StrList2Array(XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols.Bcc)), ", ");

        if (_oDbEmails.FIELDGET(ResourceSymbols._zipped) == (__Usual)"1")
        {
            aAdds = InetFn.__StrList2Array(CreateZip(XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols._einfuegen))), ", ");
        }
        else
        {
            aAdds = InetFn.__StrList2Array(XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols._einfuegen)), ", ");
        }

        // Empty Cc, Bcc and attachment arrays are set to null before conversion; the To list is
        // passed on even when empty.
        if (XsRt.ALen(aCC) == 0u)
        {
            aCC = null;
        }
        if (XsRt.ALen(aBCC) == 0u)
        {
            aBCC = null;
        }
        if (XsRt.ALen(aAdds) == 0u)
        {
            aAdds = null;
        }

        aAnList = Logging.Functions.XSStringArray2CSStringArray(aAn);
        aCCList = Logging.Functions.XSStringArray2CSStringArray(aCC);
        aBCCList = Logging.Functions.XSStringArray2CSStringArray(aBCC);

        cBody = (string)_oDbEmails.FIELDGET(ResourceSymbols.Body);
        cBetreff = (string)_oDbEmails.FIELDGET(ResourceSymbols._betreff);

        try
        {
            // Any exception from the send is shown in an error box that names a login problem and
            // makes the method return false; otherwise it returns true.
            psMail.SendMail(_oSetup.ServerName, _oSetup.Port, (int)_oSetup.AuthMode, _oSetup.AuthUser, _oSetup.AuthPassword, _oSetup.UserAddress, _oSetup.UserName,
                aAnList, aCCList, aBCCList, cBetreff, cBody, Logging.Functions.XSStringArray2CSStringArray(aAdds));
        }
        catch (Exception e)
        {
            Cavo.FehlerBox("Fehler bei der Anmeldung am Mailanbieter.\r\n\r\nDie Rückmeldung des Mailanbieters lautet: \r\n\r\n'" + e.Message + "'\r\n\r\nBitte überprüfen Sie Ihre Anmeldeinformationen.");
            lRet = false;
        }

        return lRet;
    }

    public virtual bool SendMailMapi()
    {
        bool lError = true;
        string cBody = "";
        string AnList = "";
        string cCC = "";
        string cBCC = "";
        string cBetreff = "";
        string cErr = "";

        // Only To, Cc, Bcc, subject and body of the current record are handed to the MAPI helper.
        AnList = XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols.To));
        cCC = XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols.Cc));
        cBCC = XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols.Bcc));
        cBody = (string)_oDbEmails.FIELDGET(ResourceSymbols.Body);
        cBetreff = (string)_oDbEmails.FIELDGET(ResourceSymbols._betreff);

        try
        {
            // The helper reports problems through a non-empty return string; that string or an
            // exception sets the result to false. Despite its name, lError is true when the mail
            // was sent.
            cErr = psMail.SendMailWithOutlook(cBetreff, cBody, AnList, cCC, cBCC);
            if (cErr != "")
            {
                Cavo.FehlerBox(cErr);
                Logging.Functions.logWrite(cErr);
                lError = false;
            }
        }
        catch (Exception e)
        {
            Cavo.FehlerBox("Fehler beim Versand über Outlook: " + e.Message);
            Logging.Functions.logWrite("Exception: " + e.Message);
            lError = false;
        }

        if (lError)
        {
            Logging.Functions.logWrite("MAPI SENT");
        }
        else
        {
            Logging.Functions.logWrite("MAPI NOT SENT");
        }

        return lError;
    }

    public virtual bool SendMailMapi_DEPRECATED_JAN2023()
    {
        psMapiMail oMapi;
        bool lError;

        // Sends one message through psMapiMail: the trimmed To field prefixed with "SMTP:" as the
        // only recipient, empty copy lists, the subject and the body. The result of sendMails is
        // returned and logged.
        oMapi = new psMapiMail();
        oMapi.addMail(new __Array(new __Usual[] { "SMTP:" + XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols.To)) }),
                      new __Array(new __Usual[0]),
                      new __Array(new __Usual[0]),
                      XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols._betreff)),
                      _oDbEmails.FIELDGET(ResourceSymbols.Body));
        lError = (bool)oMapi.sendMails();

        if (lError)
        {
            Logging.Functions.logWrite("MAPI SENT");
        }
        else
        {
            Logging.Functions.logWrite("MAPI NOT SENT");
        }

        return lError;
    }

    /// <summary>
    /// Sends the current record to a single recipient by SMTP and returns true on success. The
    /// recipient's placeholders are filled into the body, and the recipient object receives a copy
    /// of the body either way.
    /// </summary>
    public virtual bool SendMailToGroup(Email_Empfaenger oEmpfaenger)
    {
        CEmailStandard oMail;
        CSmtpStandard oSmtp;
        SMTPCredentials credentials;
        __Array aAdds;
        __Array akeyword;
        __Array avariable;
        uint x, n;
        bool lHtml;
        bool lError;
        string cBody = "";

        // Attachments are prepared as in SendMailDirekt: zipped into one archive when the record
        // says so, and null when the list is empty.
        if (_oDbEmails.FIELDGET(ResourceSymbols._zipped) == (__Usual)"1")
        {
            aAdds = InetFn.__StrList2Array(CreateZip(XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols._einfuegen))), ", ");
        }
        else
        {
            aAdds = InetFn.__StrList2Array(XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols._einfuegen)), ", ");
        }
        if (XsRt.ALen(aAdds) == 0u)
        {
            aAdds = null;
        }

        oMail = new CEmailStandard();

        oMail.FromAddress = _oSetup.UserAddress;
        oMail.FromName = _oSetup.UserName;
        oMail.Subject = XsCore.Trim((string)_oDbEmails.FIELDGET(ResourceSymbols._betreff));
        oMail.DestList = XsCore.Trim(oEmpfaenger.EMail);
        oMail.ReplyTo = _oSetup.UserAddress;
        oMail.CCList = (__Array)null;
        oMail.BCCList = (__Array)null;
        oMail.AttachmentFileList = aAdds;

        // Format "1" marks an HTML body; its Content-Type header is passed through Cargo, and any
        // other value leaves Cargo empty for plain text.
        lHtml = _oDbEmails.FIELDGET(ResourceSymbols._format) == (__Usual)"1";
        if (lHtml)
        {
            oMail.Cargo = "Content-Type: text/html"; // HTML Body is enabled
        }
        else
        {
            oMail.Cargo = "";
        }

        cBody = (string)_oDbEmails.FIELDGET(ResourceSymbols.Body);

        // BodyPlaceHolder
        akeyword = new __Array(new __Usual[] { "&Kopf", "&SGAnrede", "&NurAnredeN", "&NurAnrede", "&Ort", "&Name" });
        // Keywords are replaced in order by the recipient's Variables at the same position, so
        // Variables needs at least six entries. "&NurAnredeN" comes before "&NurAnrede", because
        // the shorter keyword would otherwise match the start of the longer one and leave a stray
        // N. Line breaks in a value are turned from CR into CR LF.
        n = XsRt.ALen(akeyword);
        avariable = oEmpfaenger.Variables;

        for (x = 1u; x <= n; x++)
        {
            cBody = XsRt.StrTran(cBody, akeyword[(int)x - 1], XsRt.StrTran(avariable[(int)x - 1], "\r", "\r\n"));
        }

        oMail.MailBody = cBody;

        // The same user and password serve SMTP authentication and the POP login of the relay
        // server.
        credentials = new SMTPCredentials();
        credentials.cUserID = _oSetup.AuthUser;
        credentials.cPassword = _oSetup.AuthPassword;

        // Zusaetzliche Parameter fuer POP-RelaisServer
        credentials.cPOPServer = _oSetup.AuthPop3;
        credentials.cPOPUserID = _oSetup.AuthUser;
        credentials.cPOPPassword = _oSetup.AuthPassword;

        if (lHtml && !XsRt.Empty(_oDbEmails.FIELDGET(ResourceSymbols._einfuegen)))
        {
            // HTML mail with a non-empty attachment field takes the CSmtpHtmlFiles sender; every
            // other combination uses CSmtpStandard.
            oSmtp = new CSmtpHtmlFiles(new __Usual(this), new __Usual(oMail), "BRASAZO", _oSetup.AuthMode, new __Usual(credentials));
        }
        else
        {
            oSmtp = new CSmtpStandard(new __Usual(this), new __Usual(oMail), "BRASAZO", _oSetup.AuthMode, new __Usual(credentials));
        }
        oSmtp.lDebug = _oSetup.LogSmtp;		// Protokoll

        oSmtp.RemoteHost = _oSetup.ServerName;
        // The timeout is set before SendMail is called.
        oSmtp.Timeout = 5000;

        lError = (bool)oSmtp.SendMail();

        if (lError)
        {
            // A successful send is logged on the recipient with the current date and time as
            // stamp; a failed one with an empty stamp.
            oEmpfaenger.AddMail(XsRt.DToC(XsRt.Today()) + " - " + XsCore.Time(), cBody);
        }
        else
        {
            oEmpfaenger.AddMail("", cBody);
        }

        return lError;
    }

    /// <summary>
    /// Takes up to six arrays, each {caption, tooltip}, for oCCpsh1 to oCCpsh6 in that order. An
    /// argument that is not an array, including a missing one, hides its button. The close button
    /// is never touched here.
    /// </summary>
    public virtual __Usual SetButtons(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual a1 = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual a2 = nArgs >= 2 ? args[1] : __Usual._NIL;
        __Usual a3 = nArgs >= 3 ? args[2] : __Usual._NIL;
        __Usual a4 = nArgs >= 4 ? args[3] : __Usual._NIL;
        __Usual a5 = nArgs >= 5 ? args[4] : __Usual._NIL;
        __Usual a6 = nArgs >= 6 ? args[5] : __Usual._NIL;

        // Buttons setzen (sichtbar machen)
        if (XsRt.IsArray(a1))
        {
            oCCpsh1.Caption = ((__Array)a1)[0];
            oCCpsh1.ToolTipText = ((__Array)a1)[1];
            oCCpsh1.Show();
        }
        else
        {
            oCCpsh1.Hide();
        }

        if (XsRt.IsArray(a2))
        {
            oCCpsh2.Caption = ((__Array)a2)[0];
            oCCpsh2.ToolTipText = ((__Array)a2)[1];
            oCCpsh2.Show();
        }
        else
        {
            oCCpsh2.Hide();
        }

        if (XsRt.IsArray(a3))
        {
            oCCpsh3.Caption = ((__Array)a3)[0];
            oCCpsh3.ToolTipText = ((__Array)a3)[1];
            oCCpsh3.Show();
        }
        else
        {
            oCCpsh3.Hide();
        }

        if (XsRt.IsArray(a4))
        {
            oCCpsh4.Caption = ((__Array)a4)[0];
            oCCpsh4.ToolTipText = ((__Array)a4)[1];
            oCCpsh4.Show();
        }
        else
        {
            oCCpsh4.Hide();
        }

        if (XsRt.IsArray(a5))
        {
            oCCpsh5.Caption = ((__Array)a5)[0];
            oCCpsh5.ToolTipText = ((__Array)a5)[1];
            oCCpsh5.Show();
        }
        else
        {
            oCCpsh5.Hide();
        }

        if (XsRt.IsArray(a6))
        {
            oCCpsh6.Caption = ((__Array)a6)[0];
            oCCpsh6.ToolTipText = ((__Array)a6)[1];
            oCCpsh6.Show();
        }
        else
        {
            oCCpsh6.Hide();
        }

        return __Usual._NIL;
    }

    public override unsafe __Usual SetFocus(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual symTab = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual uExtra = nArgs >= 2 ? args[1] : __Usual._NIL;

        // Window restaurieren
        if (Win32.IsIconic(this.Handle()))
        {
            // A minimised window is restored first so that the tab switch below becomes visible.
            Win32.ShowWindow(this.Handle(), SW_RESTORE);
        }

        // Werte einstreuen: MUSS vor dem Setzen der Lasche gemacht werden (wegen Inhalt von Textboxen!)
        __Usual[] aTab = new __Usual[] { symTab, uExtra };
        // aTab is passed as the params array itself, so when SetupParameters writes args[0] the
        // change is seen here in aTab[0]. Example: an unconfigured setup turns a request for the
        // outbox tab into the setup tab.
        this.SetupParameters(aTab);
        symTab = aTab[0];

        // Lasche setzen
        if (XsRt.IsSymbol(symTab))
        {
            // Only a symbol selects a tab; with NIL or any other value the current tab and its
            // buttons stay as they are.
            this.SelectTab(symTab);
            this.SelectButtons((__Symbol)symTab);
        }

        base.SetFocus();
        return __Usual._NIL;
    }

    public virtual __Usual SetupParameters(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual symTab = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual uExtra = nArgs >= 2 ? args[1] : __Usual._NIL;

        // The address tab needs no parameter. The e-mail and browser tabs take a string extra as
        // the target address. Every other case, including those tabs without a string, goes on to
        // the configuration check.
        if ((__Symbol)symTab == ResourceSymbols._dlgemail_adressen)
        {
            // keine
        }
        else if ((__Symbol)symTab == ResourceSymbols._dlgemail_email && XsRt.IsString(uExtra))
        {
            // [Optional] Email-Adresse, die bearbeitet werden soll
            this._cEmailAn = (string)uExtra;
        }
        else if ((__Symbol)symTab == ResourceSymbols._dlgemail_browser && XsRt.IsString(uExtra))
        {
            // [Optional] Aufzurufende Adresse (Web oder FTP)
            this._cAdresse = (string)uExtra;
        }
        // Wenn Setup nicht konfiguriert, dann Setup aufrufen
        else if (XsRt.Empty(_oSetup.ServerName) || XsRt.Empty(_oSetup.UserName))		// Benutzername oder SMTP-Servername leer?
        {
            // An empty SMTP server or user name redirects the caller to the setup tab. The change
            // is written back into args only when a first argument was passed.
            symTab = ResourceSymbols._dlgemail_setup;
            if (nArgs >= 1)
            {
                args[0] = symTab;
            }
        }

        return __Usual._NIL;
    }

    /// <summary>
    /// The arguments are ignored: the dialog is always shown maximised, and the cursor is then set
    /// to the standard arrow.
    /// </summary>
    public override unsafe __Usual Show(params __Usual[] args)
    {
        // allgemeiner und baut auf dem SUPER auf
        base.Show(SW_SHOWMAXIMIZED);

        // Mauszeiger garantiert als Standard-Pfeil setzen
        Win32.SetCursor(Win32.LoadCursor(null, new __Psz((nint)Win32.IDC_ARROW)));
        return __Usual._NIL;
    }

    public virtual __Usual StrgA(params __Usual[] args)
    {
        // In der Mailadressenauswahl:
        if (XsRt.IsAccess(__Usual.ToObject(oDCtabControl.SelectedTabPage), (string)ResourceSymbols._odclivemails))
        {
            VO.ListViewItem liItem;
            // Only a selected page that has an oDClivEMails access is handled; any other page
            // leaves the method without effect.
            VO.ListView oLV = (VO.ListView)__Usual.ToObject(XsRt.IVarGet(__Usual.ToObject(oDCtabControl.SelectedTabPage), "oDClivEMails"));
            int iItem = 0;

            // erstes Item holen
            liItem = (VO.ListViewItem)__Usual.ToObject(oLV.GetNextItem(LVNI_ALL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, 0));
            while (liItem != null)
            {
                // Das Item im Listview auch hervorheben
                iItem = (int)liItem.ItemIndex;
                oLV.SelectItem(iItem);

                // naechstes Item holen
                liItem = (VO.ListViewItem)__Usual.ToObject(oLV.GetNextItem(LVNI_BELOW, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, iItem));
            }
            oLV.SetFocus();
        }

        return __Usual._NIL;
    }

    public override __Usual TabSelect(params __Usual[] args)
    {
        // An event that is itself a tab control supplies selectedTab directly. Otherwise the base
        // handler runs first so that the child pages do their work, and the tab is read from the
        // event's control.
        __Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

        if (XsRt.IsInstanceOf(__Usual.ToObject(oEvent), (string)ResourceSymbols._tabstandard))
        {
            // gewaehlte Lasche ablesen und zu zeigende Buttons raussuchen
            this.SelectButtons((__Symbol)XsRt.IVarGet(__Usual.ToObject(oEvent), "selectedTab"));
        }
        else
        {
            base.TabSelect(oEvent);		// damit in den Kindern alle Actions ausgefuehrt werden
            this.SelectButtons((__Symbol)XsRt.IVarGet(__Usual.ToObject(XsRt.IVarGet(__Usual.ToObject(oEvent), "control")), "selectedTab"));		// zu zeigende Buttons raussuchen
        }

        return __Usual._NIL;
    }
}
