/*
 * Shared behaviour for the program's data windows: a browse or form view over an ADO-backed
 * server, with a record toolbar, sort and search controls, a status bar and Edit/Save, Cancel,
 * New, Delete and Close buttons that subclasses supply through abstract getters.
 * __AutoCreateBrowser builds the grid and turns lookup columns into combo boxes. Notify keeps the
 * record counter and the first/previous/next/last items of toolbar and owner menu in step with the
 * server position. pshBearbeiten switches between read-only browsing and a modal edit mode held in
 * _lBearbeitenModus, which navigation and QueryClose check before acting; pshNeu and pshAbbrechen
 * enter and leave that mode for new records.
 */
using System;
using XSharp;
using VO;
using solreTor.bBrowser;
using static XSharp.RT.Functions;
using Functions = c.Functions;
using MELVENOR;

namespace ps_biblio_library
{
    public abstract partial class dtaGeneral : dtaWindow
    {
        #region "Variables"
        public psBBrowser oDCbBrowser1;
        /// <summary>
        /// Column field list passed to the browser's Use call in BrowseViewInit, only when the
        /// browser is a bBrowser; while it is null, NIL goes in its place.
        /// </summary>
        public __Array auBVField;
        /// <summary>
        /// Exposes auBVFieldFormat as a usual for late-bound callers; the setter casts the assigned
        /// value to an array, so callers are expected to assign an array of column formats.
        /// </summary>
        public virtual __Usual BrowserFieldFormat
        {
            get
            {
                return (__Usual)auBVFieldFormat;
            }
            set
            {
                var temp = value;
                auBVFieldFormat = (__Array)temp;
            }
        }
        /// <summary>
        /// Usual wrapper around auBVField, the field list BrowseViewInit hands to a bBrowser; the
        /// setter casts the value to an array before storing it.
        /// </summary>
        public virtual __Usual BrowserFieldList
        {
            get
            {
                return (__Usual)auBVField;
            }
            set
            {
                var temp = value;
                auBVField = (__Array)temp;
            }
        }
        /// <summary>
        /// Usual wrapper around auBVFieldOpen, passed to the bBrowser Use call as its third
        /// argument; assignments are cast to an array.
        /// </summary>
        public virtual __Usual BrowserFieldOpenList
        {
            get
            {
                return (__Usual)auBVFieldOpen;
            }
            set
            {
                var temp = value;
                auBVFieldOpen = (__Array)temp;
            }
        }
        public __Array auBVFieldOpen;
        public __Array auBVFieldFormat;
        public ps_biblio_library.sleSuche _sleSuche;
        /// <summary>
        /// Read-only wrapper for the sort-order combo box that Createtoolbarcontrols creates on the
        /// toolbar; ListBoxSelect reacts to this combo box by its name symbol CMBINDEX.
        /// </summary>
        public virtual __Usual cmbIndex
        {
            get
            {
                return new __Usual(_cmbIndex);
            }
        }
        public VO.ComboBox _oCmbTBIndex;
        public VO.ComboBox _cmbIndex;
        public __Array aListBox;
        public __Array aToolbarControls;

        /// <summary>
        /// Usual view of _lBearbeitenModus; GoTop, GoBottom, SkipNext, SkipPrevious and QueryClose
        /// all read the backing field to decide whether moving or closing is allowed.
        /// </summary>
        public virtual __Usual lBearbeitenModus
        {
            get
            {
                return _lBearbeitenModus;
            }
            set
            {
                var temp = value;
                _lBearbeitenModus = (bool)temp;
            }
        }

        public virtual __Usual lFrozen
        {
            get
            {
                return _lFrozen;
            }
            set
            {
                var temp = value;
                _lFrozen = (bool)temp;
            }
        }

        /// <summary>
        /// Write-only switch for the toolbar part of Notify: while _lShowToolbar is false, Notify
        /// passes the event to the base class but leaves the status bar and the navigation items
        /// untouched.
        /// </summary>
        public virtual __Usual lShowToolbar
        {
            set
            {
                var temp = value;
                _lShowToolbar = (bool)temp;
            }
        }

        /// <summary>
        /// Subclasses supply the buttons; Notify checks getPshBearbeiten for null, but PostInit,
        /// pshAbbrechen and pshBearbeiten call these getters and use the results directly, so a
        /// subclass that uses those paths has to return real buttons.
        /// </summary>
        public abstract VO.PushButton getPshBearbeiten { get; }
        public abstract VO.PushButton getPshAbbrechen { get; }
        public abstract VO.PushButton getPshNeu { get; }
        public abstract VO.PushButton getPshSchliessen { get; }
        public abstract VO.PushButton getPshLoeschen { get; }
        public abstract VO.TabControl getTabControl { get; }

        /// <summary>
        /// Usual wrappers around the abstract getters for late-bound use; the saving branch of
        /// pshBearbeiten sets the caption and the focus through getoCCpshBearbeiten with IVarPut
        /// and Send.
        /// </summary>
        public virtual __Usual getODCtabControl
        {
            get
            {
                return new __Usual(getTabControl);
            }
        }
        public virtual __Usual getoCCpshBearbeiten
        {
            get
            {
                return new __Usual(getPshBearbeiten);
            }
        }
        public virtual __Usual getoCCpshSChliessen
        {
            get
            {
                return new __Usual(getPshSchliessen);
            }
        }
        public virtual __Usual sleSuche
        {
            get
            {
                return new __Usual(_sleSuche);
            }
        }
        /// <summary>
        /// The toolbar is told enableBands false before the base class stores it, so every toolbar
        /// assigned through this property, including the one from CreateToolbar, gets that call
        /// first.
        /// </summary>
        public override __Usual ToolBar
        {
            get { return base.ToolBar; }
            set
            {
                var temp = value;
                Send(temp, "enableBands", false);
                base.ToolBar = temp;
            }
        }

        public VO.TabControl oDCtabControl;
        /// <summary>
        /// Window caption saved when edit mode starts; on leaving edit mode an empty value means
        /// nothing was saved, so the current caption is stored instead of restored.
        /// </summary>
        public string _cCaption = "";
        public bool filterGesetzt = false;
        public string filterAusdruck = "";
        public bool _lFrozen = false;
        /// <summary>
        /// True while a record is being edited; set by pshBearbeiten and pshNeu, cleared by
        /// pshAbbrechen and the saving branch of pshBearbeiten.
        /// </summary>
        public bool _lBearbeitenModus = false;
        /// <summary>
        /// Set by pshNeu after an append; it picks the edit-mode caption and makes pshAbbrechen
        /// delete the appended record instead of refreshing it, and it is reset whenever edit mode
        /// ends.
        /// </summary>
        public bool lNeuerDatensatz = false;
        /// <summary>
        /// Read only by CreateToolbar, so it has to be set before the toolbar is built for the
        /// print button to appear.
        /// </summary>
        public bool lPrinterIconVisible = false;
        public VO.FixedText fixRecNo;
        public VO.FixedText fixSuche;
        public VO.FixedText fixIndex;
        public bool _lShowToolbar = false;
        /// <summary>
        /// Target path for every image command: file, clipboard and webcam images are written here
        /// and BildEntfernen deletes it.
        /// </summary>
        public string cBilddatei = "";
        /// <summary>
        /// Thumbnail path that goes along with cBilddatei; it is erased whenever the main image is
        /// replaced or removed, and no error is shown if that erase fails.
        /// </summary>
        public string cBilddateiThumb = "";
        public __Usual lLastRecordWasCopied;
        public VO.ComboBox oVehiclesList;
        public bool _lReadOnly = false;
        /// <summary>
        /// Direction for the next SortBrowserColumn call: false sorts ascending, true descending,
        /// and each call flips it, so repeated clicks on a column alternate.
        /// </summary>
        public bool lDescend = false;
        public bool CaptionClickable = false;
        /// <summary>
        /// Class name that __AutoCreateBrowser instantiates; when it is still the default symbol,
        /// PSBBROWSER is used.
        /// </summary>
        public __Symbol benutzteBrowserKlasse;
        /// <summary>
        /// Bookmark of the record the server was on when pshNeu ran, updated again after the append
        /// and commit so the new record can be found after the requery.
        /// </summary>
        public __Usual uBookmarkLastRecord;
        /// <summary>
        /// Record number read just before pshNeu appends.
        /// </summary>
        public int nLastRecnoBeforeAppend = 0;
        /// <summary>
        /// Last control to receive focus, recorded by EditFocusChange; SetReadOnly gives focus back
        /// to it after locking the controls.
        /// </summary>
        public VO.Control currentControl = null;
        #endregion

        #region "Event Methods"

        /// <summary>
        /// Creates the browser by class name, tells it the current view, binds it to the attached
        /// server and then prepares the lookup columns. Each known lookup column found in the
        /// browser becomes a combo box whose value list comes from its own table or query and gets
        /// an extra "-" entry.
        /// </summary>
        public override VO.DataWindow __AutoCreateBrowser()
        {
            bDataColumn oColumn;
            psAdoServer oServer;
            // A subclass can set benutzteBrowserKlasse before this runs to use another browser
            // class; CreateInstance passes this window as the owner.
            if (benutzteBrowserKlasse == default(__Symbol))
            {
                benutzteBrowserKlasse = String2Symbol("PSBBROWSER");
            }
            this.oGBrowse = (VO.Control)CreateInstance(benutzteBrowserKlasse, new __Usual(this));
            // The view symbol is mapped to a __NotifyChanges code; any other view symbol sends
            // nothing.
            if (sCurrentView == String2Symbol("VIEWSWITCH"))
            {
                Send(new __Usual(oGBrowse), "__NotifyChanges", 14);
            }
            else if (sCurrentView == String2Symbol("BROWSEVIEW"))
            {
                Send(new __Usual(oGBrowse), "__NotifyChanges", 15);
            }
            else if (sCurrentView == String2Symbol("FORMVIEW"))
            {
                Send(new __Usual(oGBrowse), "__NotifyChanges", 16);
            }
            // Binding goes through BrowseViewInit so the field, open-field and format arrays reach
            // the browser when it is a bBrowser.
            this.BrowseViewInit(new __Usual(oAttachedServer));
            // With an ANWSTATUS global below 2 the grid is made non-editable; Notify and
            // pshBearbeiten use the same threshold for the Edit and Delete buttons.
            if (brirevex.Functions.GetGlobal(String2Symbol("ANWSTATUS")) < 2)
            {
                IVarPut(__Usual.ToObject(Browser), "Editable", false);
            }
            // Windows of class dtaMedien keep whatever context menus they set themselves; all
            // others get the caption and row menus built here.
            if (!IsInstanceOf(this, "dtaMedien"))
            {
                Send(Browser, "SetContextMenu", new __Usual(new menDtaBBrowserCaption(new __Usual(this))), new __Usual(new menDtaBBrowser(new __Usual(this))), __Usual._NIL, __Usual._NIL);
            }
            // getColumn yields null for a field the grid does not show, so each lookup below is
            // built only when its column is present and its lookup server is closed again after
            // its value list has been copied.
            if (!IsNil(Browser))
            {
                oColumn = (bDataColumn)__Usual.ToObject(Send(Browser, "getColumn", String2Symbol("MCODE")));
                if (oColumn != null)
                {
                    oServer = new dbMCode(__Usual._NIL, true, true);
                    // Only rows with ART 'MC' supply MCODE entries, mapping MCODE values to MTEXT
                    // labels.
                    oServer.SetFilter("ART='MC'");
                    oColumn.ViewValueAs = String2Symbol("COMBOBOX");
                    oColumn.ValueTransformList = oServer.getValueTransformList(String2Symbol("MCODE"), String2Symbol("MTEXT"));
                    AAdd((__Array)oColumn.ValueTransformList, (__Usual)new __Array(new __Usual[] { "-", 0 }));
                    oServer.Close();
                }
                oColumn = (bDataColumn)__Usual.ToObject(Send(Browser, "getColumn", String2Symbol("LIEFERANT")));
                if (oColumn != null)
                {
                    oServer = new dbLiefer();
                    oColumn.ViewValueAs = String2Symbol("COMBOBOX");
                    oColumn.ValueTransformList = oServer.getValueTransformList(String2Symbol("LIEFNUM"), String2Symbol("LIEFNAME"));
                    AAdd((__Array)oColumn.ValueTransformList, (__Usual)new __Array(new __Usual[] { "-", 0 }));
                    oServer.Close();
                }
                oColumn = (bDataColumn)__Usual.ToObject(Send(Browser, "getColumn", String2Symbol("GRUPPE1")));
                if (oColumn != null)
                {
                    oColumn.ViewValueAs = String2Symbol("COMBOBOX");
                    dbStatistikGruppe oStatistikGruppe = new dbStatistikGruppe(true, true);
                    oColumn.ValueTransformList = oStatistikGruppe.getValueTransformList(String2Symbol("GRUPPE"), String2Symbol("GRUPPETEXT"));
                    AAdd((__Array)oColumn.ValueTransformList, (__Usual)new __Array(new __Usual[] { "-", 0 }));
                    oStatistikGruppe.Close();
                }
                oColumn = (bDataColumn)__Usual.ToObject(Send(Browser, "getColumn", String2Symbol("GRUPPE2")));
                if (oColumn != null)
                {
                    oColumn.ViewValueAs = String2Symbol("COMBOBOX");
                    dbSachGruppe oSachGruppe = new dbSachGruppe(true, true);
                    oColumn.ValueTransformList = oSachGruppe.getValueTransformList(String2Symbol("GRUPPE"), String2Symbol("GRUPPETEXT"));
                    // The extra entry for GRUPPE2 uses an empty string as its value where the
                    // other lookups use 0.
                    AAdd((__Array)oColumn.ValueTransformList, (__Usual)new __Array(new __Usual[] { "-", "" }));
                    oSachGruppe.Close();
                }
                oColumn = (bDataColumn)__Usual.ToObject(Send(Browser, "getColumn", String2Symbol("ETATNR")));
                if (oColumn != null)
                {
                    oColumn.ViewValueAs = String2Symbol("COMBOBOX");
                    // Each label joins the trimmed cost centre, department and year with " / ",
                    // giving a text such as "A / B / 2020" for ETATNR.
                    dbQuery oEtatQuery = new dbQuery("SELECT ETATNR, CONCAT(RTRIM(KSTELLE), ' / ', RTRIM(ABT), ' / ', JAHR) as ETATBEZ FROM ETAT ");
                    oColumn.ValueTransformList = oEtatQuery.getValueTransformList(String2Symbol("ETATNR"), String2Symbol("ETATBEZ"));
                    AAdd((__Array)oColumn.ValueTransformList, (__Usual)new __Array(new __Usual[] { "-", 0 }));
                    oEtatQuery.Close();
                }
            }
            return this;
        }

        /// <summary>
        /// Stores the control that just gained focus so SetReadOnly can give focus back to it after
        /// disabling controls, then lets the base class handle the event.
        /// </summary>
        public override __Usual EditFocusChange(params __Usual[] uPar)
        {
            __Usual oFocusChangeEvt = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            currentControl = (VO.Control)__Usual.ToObject(IVarGet(__Usual.ToObject(oFocusChangeEvt), "Control"));
            return base.EditFocusChange(oFocusChangeEvt);
        }
        /// <summary>
        /// After base activation, registers this window with the owner when the owner has a
        /// SetChild method; enableItemsForDtaGeneral is sent in any case, so the owner has to
        /// provide that method.
        /// </summary>
        public override __Usual Activate(params __Usual[] uPar)
        {
            __Usual oEvent = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;

            base.Activate(oEvent);
            if (IsMethod(__Usual.ToObject(Owner), "SetChild"))
            {
                Send(Owner, "SetChild", new __Usual(this));
            }
            Send(Owner, "enableItemsForDtaGeneral", new __Usual(this));
            return __Usual._NIL;
        }

        /// <summary>
        /// Switches to form view under a local error handler; if ViewAs throws, the catch block
        /// does the switch by hand: lay out or focus controls, hide the form frame, set the view
        /// symbol, notify the browser and scatter the record into the controls.
        /// </summary>
        public virtual unsafe __Usual AnsichtFormular(params __Usual[] uPar)
        {
            ErrorBlock(new MyErrorHandlerBlock());
            try
            {
                this.ViewAs(String2Symbol("FORMVIEW"));
                this.Notify(3);
            }
            catch (Exception)
            {
                // A window without child controls is laid out automatically; otherwise the first
                // control in aControls gets focus.
                if (ALen((__Array)GetAllChildren()) == 0)
                {
                    __AutoLayout();
                }
                else if (ALen(aControls) > 0)
                {
                    Send(aControls[0], "SetFocus");
                    // The extra message is posted only for an enabled SingleLineEdit, using that
                    // control's window handle.
                    if (IsInstanceOf(__Usual.ToObject(aControls[0]), "SingleLineEdit") && VOWin32APILibrary.Functions.IsWindowEnabled((void*)Send(aControls[0], "Handle")))
                    {
                        VOWin32APILibrary.Functions.PostMessage((void*)Send(aControls[0], "Handle"), 177u, 0u, -1);
                    }
                }
                Send(oFormFrame, "ViewAs", false);
                sCurrentView = String2Symbol("FORMVIEW");
                if (oGBrowse != null)
                {
                    Send(new __Usual(oGBrowse), "__NotifyChanges", 16);
                }
                this.__Scatter();
            }
            // The global ERRORBLOCK is put back after both the normal and the fallback path,
            // because the handler installed above would otherwise stay active for later code.
            ErrorBlock((Codeblock)brirevex.Functions.GetGlobal(String2Symbol("ERRORBLOCK")));
            return new __Usual(this);
        }
        /// <summary>
        /// Table view is shown without resizing and focus moves into the browser so keyboard
        /// navigation works at once.
        /// </summary>
        public virtual __Usual AnsichtTabelle(params __Usual[] uPar)
        {
            this.SetNonResize(true);
            this.ViewTable();
            Send(this.Browser, "SetFocus");
            return __Usual._NIL;
        }
        /// <summary>
        /// Default only shows an error box; the message says the feature exists in the media
        /// window, which can override this.
        /// </summary>
        public virtual __Usual BildBuchcoverOnlineSuchen(params __Usual[] uPar)
        {
            Functions.FehlerBox("Nicht verfügbar. Nur in der Medienkartei.");
            return __Usual._NIL;
        }
        /// <summary>
        /// Replaces the clipboard contents with the image path, not the image.
        /// </summary>
        public virtual __Usual BildDateinameInZwischenablage(params __Usual[] uPar)
        {
            VO.Clipboard oClipboard;
            oClipboard = new VO.Clipboard();
            oClipboard.Clear();
            oClipboard.Insert(cBilddatei);
            return __Usual._NIL;
        }
        /// <summary>
        /// Loads an image from the given path, or from an open dialog when the argument is NIL or
        /// empty, and saves it as JPEG to cBilddatei. It stops without saving when the dialog is
        /// cancelled, the file cannot be decoded, the user declines to overwrite, or the old file
        /// cannot be deleted.
        /// </summary>
        public virtual __Usual BildEinfuegenAusDatei(params __Usual[] uPar)
        {
            __Usual cDateiname = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            try
            {
                VO.OpenDialog oDialog;
                FabPaintLib.FabPaintLib oFab;
                if (IsNil(cDateiname) || Empty(cDateiname))
                {
                    oDialog = new VO.OpenDialog(new __Usual(this), "*.jpg");
                    // Two filter entries: common image extensions first, all files second; the
                    // trailing 1 selects an entry.
                    oDialog.SetFilter((__Usual)new __Array(new __Usual[] { "*.jpg;*.tif;*.bmp;*.tga;*.png;*.pcx;*.pct", "*.*" }), (__Usual)new __Array(new __Usual[] { "Bilddateien", "Alle Dateien" }), 1);
                    oDialog.SetStyle(4);
                    oDialog.Show(3);
                    if (Empty(oDialog.FileName))
                    {
                        return __Usual._NIL;
                    }
                    cDateiname = oDialog.FileName;
                }
                oFab = new FabPaintLib.FabPaintLib();
                // Reading into FabPaintLib is the format check; a file it cannot read stops here
                // before anything on disk is touched.
                if (!oFab.CreateFromFile((string)cDateiname))
                {
                    Functions.FehlerBox("Die Bilddatei hat ein unbekanntes Format!\r\n\r\n" + "Bitte konvertieren Sie die Datei mit einem Grafikprogramm " + "\r\n" + "in ein lesbares Format und versuchen Sie es erneut.");
                    return __Usual._NIL;
                }
                // An existing image is erased only after a yes answer; the thumbnail is erased
                // after the main file and its result is not checked.
                if (XSharp.Core.Functions.File(cBilddatei))
                {
                    if (Functions.FabMessageYesNo("" + "Es besteht bereits eine Datei mit dem Namen " + "\r\n"
                                            + "\r\n" + cBilddatei + "\r\n" + "\r\n" + "Möchten Sie die Datei überschreiben?", "Überschreiben?", 1))
                    {
                        if (!XSharp.Core.Functions.FErase(cBilddatei))
                        {
                            Functions.FehlerBox("Konnte die Datei nicht löschen! Bitte löschen Sie die Datei manuell und versuchen es erneut!");
                            return __Usual._NIL;
                        }
                        XSharp.Core.Functions.FErase(cBilddateiThumb);
                    }
                    else
                    {
                        return __Usual._NIL;
                    }
                }
                // The picture is written in JPEG format to cBilddatei whatever type the source
                // file had, then Notify with code 3 runs so the window shows the new picture.
                oFab.SaveAsJPEG(cBilddatei);
                this.Notify(3);
            }
            finally
            {
                // Writes the chosen file name back into the caller's argument array so a caller
                // that passed the array by reference sees the path that was used.
                if (uPar != null && uPar.Length >= 1) { uPar[0] = cDateiname; }
            }
            return __Usual._NIL;
        }
        public virtual __Usual BildEinfuegenAusDateiAusMenue(params __Usual[] uPar)
        {
            // Passing an empty string makes BildEinfuegenAusDatei open the file dialog.
            BildEinfuegenAusDatei("");
            return __Usual._NIL;
        }
        /// <summary>
        /// Pastes an image from the clipboard into cBilddatei as JPEG, asking before it replaces an
        /// existing file.
        /// </summary>
        public virtual __Usual BildEinfuegenAusZwischenablage(params __Usual[] uPar)
        {
            string cDatei = "";
            FabPaintLib.FabPaintLib oFab;
            cDatei = "";
            oFab = new FabPaintLib.FabPaintLib();
            // A 16x16 image is created first and then filled from the clipboard; a height still
            // equal to 16 is read as "no image was pasted", so a clipboard image exactly 16 pixels
            // high is rejected as well.
            oFab.Create(16, 16, 8, false);
            oFab.FromClipboard(2);
            if (oFab.Height == 16)
            {
                Functions.FehlerBox("Keine gültige Bilddaten in der Zwischenablage!");
                return __Usual._NIL;
            }

            cDatei = cBilddatei;
            if (XSharp.Core.Functions.File(cDatei))
            {
                // Here the thumbnail is erased before the main file; if the main file cannot be
                // deleted the thumbnail is already gone and nothing new is saved.
                if (!Functions.FabMessageYesNo("Zu dem aktuellen Datensatz besteht bereits eine Bilddatei. Möchten Sie die vorhandene überschreiben?", "Überschreiben?", 2))
                {
                    return __Usual._NIL;
                }
                XSharp.Core.Functions.FErase(cBilddateiThumb);
                if (!XSharp.Core.Functions.FErase(cDatei))
                {
                    Functions.FehlerBox("Die aktuelle Bilddatei konnte nicht gelöscht werden!");
                    return __Usual._NIL;
                }
            }
            oFab.SaveAsJPEG(cDatei);
            this.Notify(3);
            return __Usual._NIL;
        }
        /// <summary>
        /// After a yes answer, deletes the image file and then its thumbnail and notifies the
        /// window; if the main file cannot be deleted the method returns and the thumbnail is kept.
        /// </summary>
        public virtual __Usual BildEntfernen(params __Usual[] uPar)
        {
            if (Functions.FabMessageYesNo("Möchten Sie das Bild entfernen?", "Entfernen?", 1))
            {
                if (!XSharp.Core.Functions.FErase(cBilddatei))
                {
                    Functions.FehlerBox("Konnte die Datei " + cBilddatei + " nicht löschen!");
                    return __Usual._NIL;
                }
                XSharp.Core.Functions.FErase(cBilddateiThumb);
                this.Notify(3);
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// The webcam dialog gets cBilddatei as its target path and runs modally; Notify follows
        /// whether or not a picture was taken.
        /// </summary>
        public virtual __Usual BildMitWebcamAufnehmen(params __Usual[] uPar)
        {
            Snapshot_Maker.WebcamForm oWebForm;
            oWebForm = new Snapshot_Maker.WebcamForm(cBilddatei, "Bild aufnehmen");
            oWebForm.ShowDialog();
            this.Notify(3);
            return __Usual._NIL;
        }
        /// <summary>
        /// Binds the browser to a server, by default the attached one. A bBrowser also receives the
        /// three column arrays, each as NIL while still null; any other browser gets only the
        /// server. It returns true unless the Use call throws.
        /// </summary>
        public virtual __Usual BrowseViewInit(params __Usual[] uPar)
        {
            __Usual oServer = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            __Usual aFields = __Usual._NIL;
            __Usual aFieldsOpen = __Usual._NIL;
            __Usual aFormat = __Usual._NIL;
            try
            {
                if (IsNil(oServer))
                {
                    oServer = new __Usual(oAttachedServer);
                }
                if (IsInstanceOf(oGBrowse, "bBrowser"))
                {
                    if (auBVField != null)
                    {
                        aFields = (__Usual)auBVField;
                    }
                    if (auBVFieldOpen != null)
                    {
                        aFieldsOpen = (__Usual)auBVFieldOpen;
                    }
                    if (auBVFieldFormat != null)
                    {
                        aFormat = (__Usual)auBVFieldFormat;
                    }
                    Send(new __Usual(oGBrowse), "Use", oServer, aFields, aFieldsOpen, aFormat);
                }
                else
                {
                    Send(new __Usual(oGBrowse), "Use", oServer);
                }
                return true;
            }
            finally
            {
                // Writes the server actually used back to the caller's argument array, so a caller
                // that passed NIL gets the attached server.
                if (uPar != null && uPar.Length >= 1) { uPar[0] = oServer; }
            }
        }
        /// <summary>
        /// After a cell edit with EditMode 7, user and media servers stamp their last-change data
        /// through updateLetzteAenderung; the method returns true in every case.
        /// </summary>
        public virtual __Usual CellEdit(params __Usual[] uPar)
        {
            __Usual oCellEditEvent = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            if (__Usual.__InexactEquals(IVarGet(__Usual.ToObject(oCellEditEvent), "EditMode"), 7))
            {
                if (IsInstanceOf(__Usual.ToObject(Server), "dbBenutzer") || IsInstanceOf(__Usual.ToObject(Server), "dbMedien"))
                {
                    Send(Server, "updateLetzteAenderung");
                }
            }
            return true;
        }
        /// <summary>
        /// Rebuilds the record-number text on the toolbar so that it ends 15 pixels left of nXPos;
        /// it does nothing unless fixRecNo already holds a FixedText and a toolbar exists.
        /// </summary>
        public virtual __Usual createFixRecNo(params __Usual[] uPar)
        {
            __Usual nXPos = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            if (IsInstanceOf(fixRecNo, "FixedText") && !IsNil(ToolBar))
            {
                fixRecNo.Destroy();
                int width = 120;
                // Example: nXPos 800 gives a left edge of 800 - 120 - 15 = 665, so the 120-pixel
                // text spans 665 to 785.
                nXPos = nXPos - width - 15;
                this.fixRecNo = new VO.FixedText(ToolBar, 8699, new __Usual(new VO.Point(nXPos, 2)), new __Usual(new VO.Dimension(width, 20)), "");
                fixRecNo.SetStandardStyle(2);
                fixRecNo.lUseDrawText = false;
                fixRecNo.TextColor = new __Usual(new VO.Color(1));
                fixRecNo.Show();
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Builds the XP toolbar with navigation, view and filter buttons, optional print and RFID
        /// buttons, then the sort and search controls, and finally the status bar with its four
        /// named panes.
        /// </summary>
        public virtual __Usual CreateToolbar(params __Usual[] uPar)
        {
            SEToolbarXP oToolbar;
            oToolbar = new SEToolbarXP(new __Usual(this), __Usual._NIL, __Usual._NIL, __Usual._NIL, false);
            RIBTOOLBAR2 oImageList;
            oImageList = new RIBTOOLBAR2();

            oToolbar.ButtonStyle = 2;
            oToolbar.Flat = true;
            oToolbar.ButtonSize = new __Usual(new VO.Dimension(24, 24));
            oToolbar.Bitmap = new __Usual(oImageList);

            // Each button is an item ID plus a command ID and image index; the command IDs 24115
            // to 24118 are the ones Notify enables and disables, with 24117 first, 24115 previous,
            // 24116 next and 24118 last record.
            oToolbar.AppendItem(133, 24117, new __Usual(oImageList), 1);
            oToolbar.AddTipText(133, 24117, "Erster Datensatz (Strg-Pos1)");
            oToolbar.AppendItem(134, 24115, new __Usual(oImageList), 2);
            oToolbar.AddTipText(134, 24115, "Vorheriger Datensatz (Bild auf)");
            oToolbar.AppendItem(135, 24116, new __Usual(oImageList), 3);
            oToolbar.AddTipText(135, 24116, "Nächster Datensatz (Bild ab)");
            oToolbar.AppendItem(136, 24118, new __Usual(oImageList), 4);
            oToolbar.AddTipText(136, 24118, "Letzter Datensatz (Strg-Ende)");
            oToolbar.AppendItem(0);                                   // Separator
            oToolbar.AppendItem(137, 24210, new __Usual(oImageList), 6);
            oToolbar.AddTipText(137, 24210, "Umschalten auf Eingabemaske");
            oToolbar.AppendItem(138, 24211, new __Usual(oImageList), 5);
            oToolbar.AddTipText(138, 24211, "Umschalten auf Tabellenansicht");
            oToolbar.AppendItem(0);                                   // Separator
            oToolbar.AppendItem(139, 24122, new __Usual(oImageList), 7);
            oToolbar.AddTipText(139, 24122, "Suchfilter setzen");
            oToolbar.AppendItem(147, 24123, new __Usual(oImageList), 8);
            oToolbar.AddTipText(147, 24123, "Suchfilter aufheben");
            if (lPrinterIconVisible)
            {
                oToolbar.AppendItem(0);                               // Separator
                oToolbar.AppendItem(146, 24101, new __Usual(oImageList), 9);
                oToolbar.AddTipText(146, 24101, "Briefe, Listen, Etiketten drucken");
            }
            // The RFID button appears only when the USERFID global is true; casting that global to
            // bool expects it to hold a logical value.
            if ((bool)brirevex.Functions.GetGlobal(String2Symbol("USERFID")))
            {
                oToolbar.AppendItem(0);                               // Separator
                oToolbar.AppendItem(148, 5002, new __Usual(oImageList), 12);
                oToolbar.AddTipText(148, 5002, "Gehe zu RFID-Element auf dem Leser (<Strg>-<G>)");
            }
            oToolbar.EnableDrag(true);
            oToolbar.SetBandBackground(__Usual._NIL, new __Usual(new TBBackground()));
            // Assigning through the ToolBar property sends enableBands false first; this has to
            // come before Createtoolbarcontrols, which adds nothing while ToolBar is NIL.
            this.ToolBar = new __Usual(oToolbar);
            this.Createtoolbarcontrols();
            if (!IsNil(ToolBar))
            {
                Send(ToolBar, "Show");
            }

            // The pane symbols RECNO, SELECTED, SUCHEERFOLGTNACH and NOMATCH are the keys later
            // SetText calls use, for example Notify for RECNO and SortBrowserColumn for
            // SUCHEERFOLGTNACH.
            this.StatusBar = new __Usual(new VO.StatusBar(new __Usual(this)));
            if (!IsNil(StatusBar))
            {
                Send(StatusBar, "Show");
                Send(StatusBar, "AddItem", new __Usual(new VO.StatusBarItem(String2Symbol("RECNO"), 120)));
                Send(StatusBar, "SetText", "Satz 1 von 1", String2Symbol("RECNO"));
                Send(StatusBar, "AddItem", new __Usual(new VO.StatusBarItem(String2Symbol("SELECTED"), 120)));
                Send(StatusBar, "SetText", "Ausgewählt: 0", String2Symbol("SELECTED"));
                Send(StatusBar, "AddItem", new __Usual(new VO.StatusBarItem(String2Symbol("SUCHEERFOLGTNACH"), 190)));
                Send(StatusBar, "SetText", "Suchkriterium: ", String2Symbol("SUCHEERFOLGTNACH"));
                Send(StatusBar, "AddItem", new __Usual(new VO.StatusBarItem(String2Symbol("NOMATCH"), 80)));
                Send(StatusBar, "SetText", "", String2Symbol("NOMATCH"));
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Places the sort label and combo box and the search label and edit field on the toolbar
        /// at fixed x positions 360, 440, 540 and 595; nothing is created while ToolBar is NIL.
        /// </summary>
        public virtual __Usual Createtoolbarcontrols(params __Usual[] uPar)
        {
            if (!IsNil(ToolBar))
            {
                this.fixIndex = new VO.FixedText(ToolBar, 853211, new __Usual(new VO.Point(360, 5)), new __Usual(new VO.Dimension(80, 20)), "S&ortiert nach:");

                // The recherche window gets a separate background brush for its labels; all other
                // windows keep the default.
                if (IsInstanceOf(this, "dtaMedien_recherche"))
                {
                    fixIndex.Background = new __Usual(new VO.Brush(5));
                }
                fixIndex.Show();
                this._cmbIndex = new VO.ComboBox(ToolBar, 555555, new __Usual(new VO.Point(440, 5)), new __Usual(new VO.Dimension(80, 23)), 2);
                _cmbIndex.HyperLabel = new __Usual(new VO.HyperLabel(String2Symbol("CMBINDEX"), "", "", ""));
                _cmbIndex.Show();
                this.fixSuche = new VO.FixedText(ToolBar, 8534, new __Usual(new VO.Point(540, 5)), new __Usual(new VO.Dimension(50, 20)), "S&uche:");
                if (IsInstanceOf(this, "dtaMedien_recherche"))
                {
                    fixSuche.Background = new __Usual(new VO.Brush(5));
                }
                fixSuche.Show();

                // The search field's picture holds fifty X positions; the field is also added to
                // the toolbar as the SEARCHSLE band.
                this._sleSuche = new ps_biblio_library.sleSuche(ToolBar, 4444442, new __Usual(new VO.Point(595, 5)), new __Usual(new VO.Dimension(80, 23)));
                _sleSuche.SetStyle(0x40010080, true);
                _sleSuche.CurrentText = "";
                _sleSuche.Picture = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";
                _sleSuche.Show();

                Send(ToolBar, "AddBand", String2Symbol("SEARCHSLE"), new __Usual(_sleSuche), -1, 80, 20, "Customer number");
            }
            return __Usual._NIL;
        }

        /// <summary>
        /// Mirrors Activate: SetChild is sent with no window when the owner supports it, and
        /// disableItemsForDtaGeneral is sent unconditionally.
        /// </summary>
        public override __Usual DeActivate(params __Usual[] uPar)
        {
            __Usual oEvent = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            base.DeActivate(oEvent);
            if (IsMethod(__Usual.ToObject(Owner), "SetChild"))
            {
                Send(Owner, "SetChild");
            }
            Send(Owner, "disableItemsForDtaGeneral", new __Usual(this));
            return __Usual._NIL;
        }
        /// <summary>
        /// Asks before deleting the current record. It returns true after a successful DeleteSQL
        /// and a browser buffer refresh, false when the user picks the button coded 1 or the delete
        /// fails, and NIL for any other answer.
        /// </summary>
        public virtual __Usual DeleteDlg(params __Usual[] uPar)
        {
            VO.TextBox oDlg;
            int nRes;
            oDlg = new VO.TextBox(new __Usual(this), "Datensatz löschen?", "Datensatz wirklich löschen?");
            oDlg.Type = 33;
            nRes = (int)oDlg.Show();
            if (nRes == 4)
            {
                if (!(bool)Send(Server, "DeleteSQL"))
                {
                    // The server's LastError text is shown when the server exposes it and it is
                    // not empty; otherwise a generic message appears.
                    if (IsAccess(__Usual.ToObject(Server), "LastError") && !Empty(IVarGet(__Usual.ToObject(Server), "LastError")))
                    {
                        Functions.FehlerBox((string)("Löschen nicht möglich.\r\n\r\n" + IVarGet(__Usual.ToObject(Server), "LastError")));
                    }
                    else
                    {
                        Functions.FehlerBox("Datensatz konnte nicht gelöscht werden!");
                    }
                    return false;
                }
                if (!IsNil(Browser))
                {
                    Send(Browser, "refresh", String2Symbol("REFRESHBUFFER"));
                }
                return true;
            }
            else if (nRes == 1)
            {
                return false;
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Clears the selection flag of every row in MEDIEN or BENUTZER with one UPDATE, then
        /// returns to the record that was current. Notifications are suspended during the update
        /// and resumed before the requery so the browser refreshes only once.
        /// </summary>
        public virtual __Usual deselectEverything(params __Usual[] uPar)
        {
            Send(this.Server, "suspendnotification");
            Functions.MausZeigerAufUhr();
            int nThisID;
            // The current RECID is read before the bulk update because the requery can change the
            // position; gotoRecid restores it.
            nThisID = (int)Send(this.Server, "fieldget", String2Symbol("RECID"));
            if (IsInstanceOf(__Usual.ToObject(Server), "dbMedien") || IsInstanceOf(__Usual.ToObject(Server), "dbBenutzer"))
            {
                if (IsInstanceOf(__Usual.ToObject(Server), "dbMedien"))
                {
                    Functions.adoExec("UPDATE MEDIEN SET SELEKT=0");
                }
                else if (IsInstanceOf(__Usual.ToObject(Server), "dbBenutzer"))
                {
                    Functions.adoExec("UPDATE BENUTZER SET SELEKT=0");
                }
                Send(Server, "gotoRecid", nThisID);
                Send(Server, "Resetnotification");
                Send(Server, "requery");
                Send(Browser, "Refresh");
            }
            else
            {
                Send(Server, "Resetnotification");
            }
            return __Usual._NIL;
        }
        public virtual __Usual DisableToolbar(params __Usual[] uPar)
        {
            Send(Owner, "disableToolbarForDtaGeneral", new __Usual(this));
            return __Usual._NIL;
        }
        /// <summary>
        /// Paints a FabPaintLib picture cell into the event's device context at the top-left corner
        /// of the cell area; other values are left to the caller, and true is returned in both
        /// cases.
        /// </summary>
        public virtual unsafe __Usual DrawValue(params __Usual[] uPar)
        {
            __Usual oEvent = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            __Usual oValue = IVarGet(__Usual.ToObject(oEvent), "Value");

            if (IsInstanceOfUsual(oValue, "FabPaintLib"))
            {
                FabPaintLib.FabPaintLib oPic;
                oPic = (FabPaintLib.FabPaintLib)__Usual.ToObject(oValue);
                VO._winRECT* area;
                area = (VO._winRECT*)(void*)(IntPtr)IVarGet(__Usual.ToObject(oEvent), "Area");
                oPic.ShowExDC((void*)IVarGet(__Usual.ToObject(oEvent), "DeviceContext"), area->left, area->top);
            }
            return true;
        }
        public override __Usual EnableToolBar(params __Usual[] uPar)
        {
            Send(Owner, "enableToolbarForDtaGeneral", new __Usual(this));
            return __Usual._NIL;
        }

        /// <summary>
        /// Builds a one-line log entry before passing the error to the base handler. The calling
        /// function symbol is included only when it is set and differs from FuncSym, Arg is cut to
        /// its first 40 characters, and SubCodeText is appended when present, all without
        /// separators.
        /// </summary>
        public override __Usual Error(params __Usual[] uPar)
        {
            __Usual oError = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            string cArgValue;
            string cSubCodeText;
            string cErrMsg;
            cArgValue = (string)IVarGet(__Usual.ToObject(oError), "Arg");
            cSubCodeText = "";
            cErrMsg = "";

            if (__Usual.__InexactNotEquals(IVarGet(__Usual.ToObject(oError), "CallFuncSym"), default(__Symbol)) && __Usual.__InexactNotEquals(IVarGet(__Usual.ToObject(oError), "CallFuncSym"), IVarGet(__Usual.ToObject(oError), "FuncSym")))
            {
                cErrMsg += Symbol2String((__Symbol)IVarGet(__Usual.ToObject(oError), "CallFuncSym"));
            }
            if (cArgValue != "")
            {
                cErrMsg += XSharp.Core.Functions.Left(cArgValue, 40);
            }
            if (!IsNil(IVarGet(__Usual.ToObject(oError), "SubCodeText")))
            {
                cErrMsg += (string)IVarGet(__Usual.ToObject(oError), "SubCodeText");
            }
            Functions.logWrite(cErrMsg);
            base.Error(oError);
            return __Usual._NIL;
        }
        /// <summary>
        /// Collects selected row numbers by asking the browser for the first selected row and then
        /// the next one until it returns 0; with no selection the array is empty.
        /// </summary>
        public virtual __Usual getSelectedRowArray(params __Usual[] uPar)
        {
            int nRow;
            __Array aSelectedRows;
            aSelectedRows = new __Array();
            for (nRow = (int)Send(Browser, "SelectionFirstRow"); nRow != 0; nRow = (int)Send(Browser, "selectionNextRow"))
            {
                AAdd(aSelectedRows, nRow);
            }
            return (__Usual)aSelectedRows;
        }
        /// <summary>
        /// Moving to the last or first record is ignored while a record is being edited, so the
        /// edit buffer stays on the same record.
        /// </summary>
        public override __Usual GoBottom(params __Usual[] uPar)
        {
            if (!_lBearbeitenModus)
                Send(this.Server, "GoBottom");
            return __Usual._NIL;
        }
        public override __Usual GoTop(params __Usual[] uPar)
        {
            if (!_lBearbeitenModus)
            {
                Send(this.Server, "GoTop");
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Stores the passed value as aListBox; the cast expects an array.
        /// </summary>
        public virtual __Usual ListBoxArrayAssign(params __Usual[] uPar)
        {
            __Usual aArray = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            aListBox = (__Array)aArray;
            return __Usual._NIL;
        }
        /// <summary>
        /// Applies a new sort order chosen in the toolbar combo box. Events from controls with
        /// other names return after the base handler. With a browser bound to a server the browser
        /// column and the server order are both set, otherwise the server is ordered directly. The
        /// choice is saved per server name and the window is notified.
        /// </summary>
        public override __Usual ListBoxSelect(params __Usual[] uPar)
        {
            __Usual oEvent = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            string cAlias = "";
            Functions.logWrite("ListBoxSelect() - Entering");
            base.ListBoxSelect(oEvent);
            object oControl = __Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "control"));
            // Any control whose name symbol is not CMBINDEX leaves here, after the base class has
            // already handled the event.
            if (__Usual.__InexactNotEquals(IVarGet(oControl, "Namesym"), String2Symbol("CMBINDEX")))
            {
                return __Usual._NIL;
            }
            if ((__Symbol)IVarGet(oControl, "Namesym") == String2Symbol("ZNUMJAHR"))
            {
                return __Usual._NIL;
            }
            if (!IsNil(Browser) && !IsNil(IVarGet(__Usual.ToObject(Browser), "server")))
            {
                Send(Browser, "SortBrowserColumn", IVarGet(oControl, "Value"));
                Send(Server, "SetOrder", IVarGet(oControl, "Value"));
            }
            else
            {
                Send(Server, "OrderBy", IVarGet(oControl, "Value"));
            }
            // Searching is disabled when the chosen order is RECID and enabled again for any other
            // order.
            if (IVarGet(oControl, "Value") == "RECID")
            {
                _sleSuche.Disable();
            }
            else
            {
                _sleSuche.Enable();
            }
            // The key is LASTORDER_ plus the trimmed server name, e.g. LASTORDER_MEDIEN, so each
            // table keeps its own saved combo position, which LoadLastOrder reads back.
            cAlias = XSharp.Core.Functions.AllTrim((string)IVarGet(__Usual.ToObject(Server), "name"));
            Functions.psSetRTRegInt("LASTORDER_" + cAlias, _cmbIndex.CurrentItemNo);
            Functions.logWrite("ListBoxSelect() - vor NotiyRecordChange()");
            this.Notify(3);
            Functions.logWrite("ListBoxSelect() - Exiting");
            return __Usual._NIL;
        }
        /// <summary>
        /// Reads the combo item number that ListBoxSelect saved under LASTORDER_ plus the trimmed
        /// server name and passes it with the sort combo box to SimulateListBoxSelect.
        /// </summary>
        public virtual __Usual LoadLastOrder(params __Usual[] uPar)
        {
            string cAlias = "";
            cAlias = XSharp.Core.Functions.AllTrim((string)IVarGet(__Usual.ToObject(Server), "name"));

            Functions.SimulateListBoxSelect(new __Usual(_cmbIndex), Functions.psQueryRTRegInt("LASTORDER_" + cAlias));
            return __Usual._NIL;
        }
        /// <summary>
        /// Deletes every record whose RECID the browser reports as selected, with a cancellable
        /// progress dialog. Notifications on the browser's server are suspended for the loop and
        /// resumed afterwards, and the whole selection is cleared at the end, including rows whose
        /// delete failed.
        /// </summary>
        public virtual __Usual multipleDelete(params __Usual[] uPar)
        {
            int nRes;
            int nI;
            dlgPSProgress oDlg;
            __Array aSelectedIDs = (__Array)Send(Browser, "getSelectedRecIDs");
            VO.TextBox oDlgDelete;
            oDlgDelete = new VO.TextBox(new __Usual(this), "Datensätze löschen?", "Alle " + XSharp.Core.Functions.AllTrim(Str(ALen(aSelectedIDs))) + " Datensätze wirklich löschen?");
            oDlgDelete.Type = 33;
            nRes = (int)oDlgDelete.Show();
            if (nRes == 4)
            {
                oDlg = new dlgPSProgress(new __Usual(this));
                oDlg.Caption = "Lösche...";
                oDlg.Cancel = true;
                oDlg.Count = ALen(aSelectedIDs);
                oDlg.Show(3);
                Send(IVarGet(__Usual.ToObject(Browser), "server"), "suspendNotification");
                // aSelectedIDs is 0-based while nI counts from 1, so item nI - 1 is used; each ID
                // is positioned with gotoRecID before DELETESQL.
                for (nI = 1; nI <= ALen(aSelectedIDs); nI++)
                {
                    Send(IVarGet(__Usual.ToObject(Browser), "server"), "gotoRecID", aSelectedIDs[nI - 1]);
                    if (!(bool)Send(IVarGet(__Usual.ToObject(Browser), "server"), "DELETESQL"))
                    {
                        // A failed delete shows the window server's LastError and continues with
                        // the next ID, without advancing the progress dialog.
                        Functions.FehlerBox((string)IVarGet(__Usual.ToObject(Server), "LastError"));
                    }
                    else
                    {
                        Send(Browser, "selectionremove", String2Symbol("SINGLE"), IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Browser), "server")), "RECNO"));
                        Send(IVarGet(__Usual.ToObject(Browser), "server"), "requery");
                        Send(Browser, "Refresh");
                        // Progress is updated only after a successful delete; when Update returns
                        // false the loop stops and later IDs are kept.
                        if (!(bool)oDlg.Update(nI, "Lösche..."))
                        {
                            Functions.FehlerBox("Löschvorgang abgebrochen!");
                            break;
                        }
                    }
                }
                Send(IVarGet(__Usual.ToObject(Browser), "server"), "resetNotification");
                Send(Browser, "selectionremove", String2Symbol("ALL"));
                oDlg.EndDialog();
            }
            else if (nRes == 1)
            {
                return false;
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Forwards the event to the base class and then works out where the server stands. For
        /// events 3 to 5, when _lShowToolbar is set, it writes "Satz n von m", the last-change
        /// stamp of user or media records, and the enabled state of the first/previous/next/last
        /// items on the toolbar and on the shell window's menu.
        /// </summary>
        public override __Usual Notify(params __Usual[] uPar)
        {
            __Usual kEvent = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            __Usual uDescription = uPar != null && uPar.Length >= 2 ? uPar[1] : __Usual._NIL;

            __Usual uRetVal = __Usual._NIL;

            int lastRec = 0, nCurrentRecord = 0;
            object oWindow;
            // Menu and status text belong to the shell: when the owner is not a winshell, the
            // owner's owner is used.
            oWindow = __Usual.ToObject(this.Owner);
            if (!IsInstanceOf(oWindow, "winshell"))
            {
                oWindow = __Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "Owner"));
            }
            // The base Notify runs under the local error handler; if it throws, only a log line is
            // written and lastRec and nCurrentRecord stay 0, which is treated as an empty table
            // below.
            ErrorBlock(new MyErrorHandlerBlock());
            Xs2Ado.AdoRecordSet oStatus = null;
            try
            {
                IVarGet(__Usual.ToObject(Server), "RecNo");
                Functions.logWrite("Notify() - vor Super:Notify");
                uRetVal = base.Notify(kEvent, uDescription);
                Functions.logWrite("Notify() - nach Super:Notify");
                lastRec = (int)IVarGet(__Usual.ToObject(Server), "lastRec");
                if (lastRec == 0)
                {
                    nCurrentRecord = 0;
                }
                else
                {
                    nCurrentRecord = (int)IVarGet(__Usual.ToObject(Server), "RecNo");
                }
            }
            catch (Exception)
            {
                Functions.logWrite("Fehler beim Skippen");
            }
            ErrorBlock((Codeblock)brirevex.Functions.GetGlobal(String2Symbol("ERRORBLOCK")));
            Send(Server, "suspendNotification");
            // Position flags are read with notifications suspended so these reads trigger no
            // further events; record 1 counts as the start and lastrec equal to recno counts as
            // the end.
            bool startOfTurn = (bool)IVarGet(__Usual.ToObject(Server), "bof");
            if (__Usual.__InexactEquals(IVarGet(__Usual.ToObject(Server), "RecNo"), 1))
            {
                startOfTurn = true;
            }

            bool lEof = (bool)IVarGet(__Usual.ToObject(Server), "eof");
            if (IVarGet(__Usual.ToObject(Server), "lastrec") == IVarGet(__Usual.ToObject(Server), "recno"))
            {
                lEof = true;
            }

            Send(Server, "resetNotification");

            if (_lShowToolbar)
            {
                ErrorBlock((Codeblock)brirevex.Functions.GetGlobal(String2Symbol("ERRORBLOCK")));
                // Only events 3 to 5 update the counter and items; other codes return after the
                // base class result has been saved.
                if (kEvent >= 3 && kEvent <= 5)
                {
                    if (lastRec == 0)
                    {
                        nCurrentRecord = 0;
                    }
                    else
                    {
                        nCurrentRecord = (int)IVarGet(__Usual.ToObject(Server), "RecNo");
                    }
                    if (!IsNil(StatusBar))
                    {
                        Send(StatusBar, "SetText", "Satz " + XSharp.Core.Functions.AllTrim(Str(nCurrentRecord)) + " von " + XSharp.Core.Functions.AllTrim(Str(lastRec)), String2Symbol("RECNO"));
                        // Shows who changed the record and when, read with a separate query by
                        // BNUMMER or MNUMMER; single quotes in the key are doubled inside the SQL
                        // literal.
                        if (IsInstanceOf(__Usual.ToObject(Server), "dbBenutzer") || IsInstanceOf(__Usual.ToObject(Server), "dbMedien") && __Usual.__InexactNotEquals(IVarGet(__Usual.ToObject(Server), "reccount"), 0))
                        {
                            string oMyAlias;
                            if (IsInstanceOf(__Usual.ToObject(Server), "dbBenutzer"))
                            {
                                // The date is formatted with CONVERT style 104 and the time with
                                // style 108 cut to five characters, joined by a space.
                                oMyAlias = "select CONVERT(varchar(19), geae_am, 104)"
                                    + "+' '"
                                    + "+convert(varchar(5), geae_am, 108) as geae_am"
                                    + ", geae_durch from benutzer where bnummer='" + XSharp.Core.Functions.AllTrim((string)Send(Server, "FIELDGET", String2Symbol("BNUMMER")))?.Replace("'", "''") + "'";
                                oStatus = (Xs2Ado.AdoRecordSet)__Usual.ToObject(Functions.getRecordset(oMyAlias));
                            }
                            if (IsInstanceOf(__Usual.ToObject(Server), "dbMedien"))
                            {
                                oMyAlias = "select CONVERT(varchar(19), geae_am, 104)"
                                    + "+' '"
                                    + "+convert(varchar(5), geae_am, 108) as geae_am"
                                    + ", geae_durch from MEDIEN where mnummer='" + XSharp.Core.Functions.AllTrim((string)Send(Server, "FIELDGET", String2Symbol("MNUMMER")))?.Replace("'", "''") + "'";
                                oStatus = (Xs2Ado.AdoRecordSet)__Usual.ToObject(Functions.getRecordset(oMyAlias));
                            }
                            if (!Empty(oStatus.FieldGet(String2Symbol("GEAE_AM"))))
                            {
                                IVarPut(__Usual.ToObject(StatusBar), "controlText", "Geändert: " + oStatus.FieldGet(String2Symbol("GEAE_AM")) + " (" + oStatus.FieldGet(String2Symbol("GEAE_DURCH")) + ")");
                            }
                            else
                            {
                                IVarPut(__Usual.ToObject(StatusBar), "controlText", "");
                            }
                        }
                    }
                    // Edit and Delete are enabled only at ANWSTATUS 2 or higher; with no records
                    // the branch below disables them again.
                    if (getPshBearbeiten != null && brirevex.Functions.GetGlobal(String2Symbol("ANWSTATUS")) >= 2)
                    {
                        getPshBearbeiten.Enable();
                        getPshLoeschen.Enable();
                    }

                    // Branches are tried in order empty, end, start, middle. Example: lastRec 1
                    // and recno 1 make both lEof and startOfTurn true; the end branch wins, so
                    // next and last are disabled, first and previous enabled, and the text reads
                    // "Letzter Datensatz".
                    if (lastRec == 0)
                    {
                        Send(IVarGet(oWindow, "Menu"), "DisableItem", 24116);
                        Send(IVarGet(oWindow, "Menu"), "DisableItem", 24118);
                        Send(ToolBar, "DisableItem", 24116);
                        Send(ToolBar, "DisableItem", 24118);
                        Send(IVarGet(oWindow, "Menu"), "DisableItem", 24115);
                        Send(IVarGet(oWindow, "Menu"), "DisableItem", 24117);
                        Send(ToolBar, "DisableItem", 24115);
                        Send(ToolBar, "DisableItem", 24117);
                        IVarPut(__Usual.ToObject(IVarGet(oWindow, "StatusBar")), "controlText", "Kein Datensatz");
                        if (getPshBearbeiten != null)
                        {
                            getPshBearbeiten.Disable();
                            getPshLoeschen.Disable();
                        }
                    }
                    else if (lEof)
                    {
                        Send(IVarGet(oWindow, "Menu"), "DisableItem", 24116);
                        Send(IVarGet(oWindow, "Menu"), "DisableItem", 24118);
                        Send(ToolBar, "DisableItem", 24116);
                        Send(ToolBar, "DisableItem", 24118);
                        IVarPut(__Usual.ToObject(IVarGet(oWindow, "statusBar")), "controlText", "Letzter Datensatz");
                        Send(IVarGet(oWindow, "Menu"), "EnableItem", 24115);
                        Send(IVarGet(oWindow, "Menu"), "EnableItem", 24117);
                        Send(ToolBar, "EnableItem", 24115);
                        Send(ToolBar, "EnableItem", 24117);
                    }
                    else if (startOfTurn)
                    {
                        Send(IVarGet(oWindow, "Menu"), "DisableItem", 24115);
                        Send(IVarGet(oWindow, "Menu"), "DisableItem", 24117);
                        Send(ToolBar, "DisableItem", 24115);
                        Send(ToolBar, "DisableItem", 24117);
                        IVarPut(__Usual.ToObject(IVarGet(oWindow, "statusBar")), "controlText", "Erster Datensatz");
                        Send(IVarGet(oWindow, "Menu"), "EnableItem", 24116);
                        Send(IVarGet(oWindow, "Menu"), "EnableItem", 24118);
                        Send(ToolBar, "EnableItem", 24116);
                        Send(ToolBar, "EnableItem", 24118);
                    }
                    else
                    {
                        Send(IVarGet(oWindow, "Menu"), "EnableItem", 24116);
                        Send(IVarGet(oWindow, "Menu"), "EnableItem", 24118);
                        Send(ToolBar, "EnableItem", 24116);
                        Send(ToolBar, "EnableItem", 24118);
                        Send(IVarGet(oWindow, "Menu"), "EnableItem", 24115);
                        Send(IVarGet(oWindow, "Menu"), "EnableItem", 24117);
                        Send(ToolBar, "EnableItem", 24115);
                        Send(ToolBar, "EnableItem", 24117);
                    }
                }
            }
            return uRetVal;
        }
        public virtual __Usual ondelete(params __Usual[] uPar)
        {
            Functions.FehlerBox("Delete");
            return __Usual._NIL;
        }
        /// <summary>
        /// Tells an existing browser about two views, then, when the server is a psAdoServer with
        /// no records, disables Edit and Delete and shows a message.
        /// </summary>
        public override __Usual PostInit(params __Usual[] uPar)
        {
            if (oGBrowse != null)
            {
                Send(new __Usual(oGBrowse), "__NotifyChanges", 15);
                Send(new __Usual(oGBrowse), "__NotifyChanges", 16);
            }

            psAdoServer loServer = (psAdoServer)__Usual.ToObject(Server);
            if (loServer != null && loServer.RecCount == 0)
            {
                getPshBearbeiten.Disable();
                getPshLoeschen.Disable();
                Functions.FehlerBox("Kein Datensatz vorhanden bisher.");
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Leaves edit mode without saving. A new record is committed and then removed with
        /// DELETESQL false; an existing one is reloaded through ReFresh, with an error box if that
        /// fails. The buttons, toolbar, caption, modal state, lock and read-only state are then
        /// reset as in the saving branch of pshBearbeiten.
        /// </summary>
        public virtual __Usual pshAbbrechen(params __Usual[] uPar)
        {
            if (this.lNeuerDatensatz)
            {
                Send(this.Server, "commit");
                Send(this.Server, "DELETESQL", false);
            }
            else
            {
                if (!(bool)Send(this.Server, "ReFresh"))
                {
                    Functions.FehlerBox("Die Daten konnten nicht zurückgesetzt werden.");
                }
            }

            getPshBearbeiten.Caption = "&Bearbeiten";
            getPshBearbeiten.SetFocus();
            _lBearbeitenModus = false;

            getPshSchliessen.Enable();
            getPshNeu.Enable();
            getPshLoeschen.Enable();
            getPshAbbrechen.Disable();
            EnableToolBar();
            // When edit mode never stored a caption, the current caption is saved instead of
            // overwriting it with an empty string.
            if (_cCaption == "")
            {
                _cCaption = (string)Caption;
            }
            else
            {
                Caption = _cCaption;
            }
            SetModal(false);
            Send(Server, "Unlock");
            // With subforms, SetReadOnly goes to each subform that has that method; without
            // subforms this window locks its own controls.
            if (Len(SubForms) != 0)
            {
                AEval((__Array)SubForms, new CallIfMethodBlock("SetReadOnly"));
            }
            else
            {
                this.SetReadOnly();
            }
            // Unlike the saving branch of pshBearbeiten, dtaAbonnements is not in this list, so
            // its sort and search controls are not enabled again here.
            if (IsInstanceOf(this, "dtaMedien") || IsInstanceOf(this, "dtaBenutzer"))
            {
                _cmbIndex.Enable();
                _sleSuche.Enable();
                _sleSuche.ReadOnly = false;
            }
            lNeuerDatensatz = false;
            return __Usual._NIL;
        }
        /// <summary>
        /// One button, two roles. Outside edit mode it makes the form editable, disables navigation
        /// and the other buttons, changes the caption and makes the window modal. In edit mode it
        /// restores the browsing state, commits the server and resets its notifications.
        /// </summary>
        public virtual __Usual pshBearbeiten(params __Usual[] uPar)
        {
            if (!_lBearbeitenModus)
            {
                getPshBearbeiten.Caption = "&Speichern";
                getPshBearbeiten.Enable();
                _lBearbeitenModus = true;
                if (Len(SubForms) != 0)
                {
                    AEval((__Array)SubForms, new CallIfMethodBlock("SetReadWrite"));
                }
                else
                {
                    this.SetReadWrite();
                }
                if (IsInstanceOf(this, "dtaMedien") || IsInstanceOf(this, "dtaBenutzer"))
                {
                    _cmbIndex.Disable();
                    _sleSuche.Disable();
                    _sleSuche.ReadOnly = true;
                }
                // Commit runs before editing starts, so pending changes are written before the
                // form goes modal.
                Commit();

                getPshSchliessen.Disable();
                getPshNeu.Disable();
                getPshLoeschen.Disable();
                getPshAbbrechen.Enable();

                // The caption is saved before being replaced; lNeuerDatensatz, set by pshNeu,
                // selects the text for a new record.
                _cCaption = (string)Caption;
                if (lNeuerDatensatz)
                {
                    Caption = "Neuer Datensatz...";
                }
                else
                {
                    Caption = "Datensatz in Bearbeitung...";
                }
                SetModal(true);
                DisableToolbar();

                // The tabbed windows focus the current page's current control and then its first
                // control; other windows focus their first control. Any exception from a missing
                // page or control is ignored so the switch to edit mode still completes.
                try
                {
                    if (IsInstanceOf(this, "dtaMedien") || IsInstanceOf(this, "dtaBenutzer") || IsInstanceOf(this, "dtaBestell") || IsInstanceOf(this, "dtaAbonnements"))
                    {
                        if (IsAccess(__Usual.ToObject(this.getTabControl.CurrentPage), "CurrentControl"))
                        {
                            Send(IVarGet(__Usual.ToObject(this.getTabControl.CurrentPage), "CurrentControl"), "SetFocus");
                            Send(((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(this.getTabControl.CurrentPage), "Controls")))[0], "SetFocus");
                        }
                    }
                    else
                    {
                        Send(((IIndexer)__Usual.ToObject(Controls))[0], "SetFocus");
                    }
                }
                catch (Exception)
                {
                }

            }
            else
            {
                IVarPut(__Usual.ToObject(getoCCpshBearbeiten), "Caption", "&Bearbeiten");
                Send(getoCCpshBearbeiten, "SetFocus");
                _lBearbeitenModus = false;

                getPshSchliessen.Enable();
                getPshNeu.Enable();
                // Delete stays disabled when the table is empty after saving.
                if (IVarGet(__Usual.ToObject(Server), "reccount") == 0)
                {
                    getPshLoeschen.Disable();
                }
                else
                {
                    getPshLoeschen.Enable();
                }
                getPshAbbrechen.Disable();
                EnableToolBar();
                if (_cCaption == "")
                {
                    _cCaption = (string)Caption;
                }
                else
                {
                    Caption = _cCaption;
                }
                SetModal(false);

                Send(Server, "Unlock");
                if (Len(SubForms) != 0)
                {
                    AEval((__Array)SubForms, new CallIfMethodBlock("SetReadOnly"));
                }
                else
                {
                    this.SetReadOnly();
                }
                if (IsInstanceOf(this, "dtaMedien") || IsInstanceOf(this, "dtaBenutzer") || IsInstanceOf(this, "dtaAbonnements"))
                {
                    _cmbIndex.Enable();
                    _sleSuche.Enable();
                    _sleSuche.ReadOnly = false;
                }

                lNeuerDatensatz = false;
                // The server commit comes after the controls are back in read-only mode and
                // lNeuerDatensatz is cleared; resetnotification then resumes server notifications.
                Send(Server, "commit");

                Send(Server, "resetnotification");
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Sets the browser's freeze value to 4; pshFreezeRemove sets it back to 0.
        /// </summary>
        public virtual __Usual pshFreeze(params __Usual[] uPar)
        {
            IVarPut(__Usual.ToObject(Browser), "freeze", 4);
            return __Usual._NIL;
        }
        public virtual __Usual pshFreezeRemove(params __Usual[] uPar)
        {
            IVarPut(__Usual.ToObject(Browser), "freeze", 0);
            return __Usual._NIL;
        }
        /// <summary>
        /// Form view always deletes the current record; browse view uses multipleDelete when more
        /// than one row is selected and DeleteDlg otherwise. Other views delete nothing, and focus
        /// is set again in every case.
        /// </summary>
        public virtual __Usual pshLoeschen(params __Usual[] uPar)
        {
            if ((__Symbol)this.CurrentView == String2Symbol("FORMVIEW"))
            {
                DeleteDlg();
            }
            else if ((__Symbol)this.CurrentView == String2Symbol("BROWSEVIEW"))
            {
                if (IVarGet(__Usual.ToObject(Browser), "SelectionRowCount") > 1)
                {
                    multipleDelete();
                }
                else
                {
                    DeleteDlg();
                }
            }
            SetFocus();
            return __Usual._NIL;
        }

        /// <summary>
        /// Passes the selected row numbers to the shell's label printing through the server's
        /// aSelection; if collecting the selection throws, only the current record number is
        /// passed, and afterwards aSelection is reset to an empty array.
        /// </summary>
        public virtual unsafe __Usual pshMarkierteDrucken(params __Usual[] uPar)
        {
            VOWin32APILibrary.Functions.SetCursor(VOWin32APILibrary.Functions.LoadCursor(null, new __Psz((IntPtr)VOWin32APILibrary.Functions.IDC_WAIT)));
            try
            {
                IVarPut(__Usual.ToObject(IVarGet(__Usual.ToObject(Browser), "server")), "aSelection", getSelectedRowArray());
            }
            catch (Exception)
            {
                IVarPut(__Usual.ToObject(IVarGet(__Usual.ToObject(Browser), "server")), "aSelection", (__Usual)new __Array(new __Usual[] { IVarGet(__Usual.ToObject(Server), "RECNO") }));
            }
            Send(new __Usual(brirevex.Functions.GetShell(this)), "SystemEtikettenDrucken", false);

            IVarPut(__Usual.ToObject(Server), "aSelection", (__Usual)new __Array(new __Usual[0]));
            return __Usual._NIL;
        }

        /// <summary>
        /// Same pattern as pshMarkierteDrucken, but for the shell's export: the selection goes in
        /// through aSelection, which is emptied after the export call returns.
        /// </summary>
        public virtual unsafe __Usual pshMarkierteExportieren(params __Usual[] uPar)
        {
            VOWin32APILibrary.Functions.SetCursor(VOWin32APILibrary.Functions.LoadCursor(null, new __Psz((IntPtr)VOWin32APILibrary.Functions.IDC_WAIT)));
            try
            {
                IVarPut(__Usual.ToObject(IVarGet(__Usual.ToObject(Browser), "server")), "aSelection", getSelectedRowArray());
            }
            catch (Exception)
            {
                IVarPut(__Usual.ToObject(IVarGet(__Usual.ToObject(Browser), "server")), "aSelection", (__Usual)new __Array(new __Usual[] { IVarGet(__Usual.ToObject(Server), "RECNO") }));
            }

            Send(new __Usual(brirevex.Functions.GetShell(this)), "SystemExportieren");
            IVarPut(__Usual.ToObject(Server), "aSelection", (__Usual)new __Array(new __Usual[0]));
            return __Usual._NIL;
        }
        /// <summary>
        /// Appends a record, as a copy of the current one if the user agrees, then opens it for
        /// editing. It refuses while the server reports a filter, positions on the new record by
        /// its bookmark after commit and requery, and returns true, or NIL when the append fails.
        /// </summary>
        public virtual __Usual pshNeu(params __Usual[] uPar)
        {
            // With records present, EOF is moved to the last and BOF to the first record so the
            // saved bookmark points at a real row.
            if (IVarGet(__Usual.ToObject(Server), "reccount") > 0)
            {
                if ((bool)IVarGet(__Usual.ToObject(Server), "EOF"))
                {
                    Send(Server, "goBottom");
                }
                if ((bool)IVarGet(__Usual.ToObject(Server), "BOF"))
                {
                    Send(Server, "gotop");
                }
                uBookmarkLastRecord = IVarGet(__Usual.ToObject(Server), "bookmark");
            }
            if ((bool)Send(Server, "istFilterGesetzt"))
            {
                Functions.FehlerBox("Keine Neuanlage bei gesetztem Filter möglich! Bitte deaktivieren Sie den Filter.");
                return false;
            }
            lNeuerDatensatz = true;

            nLastRecnoBeforeAppend = (int)IVarGet(__Usual.ToObject(Server), "recno");

            bool lreturnMe;
            // A plain Append is used when the table is empty, the KOPIERABFRAGE global is false,
            // or the user answers no; only a yes answer to the question leads to AppendCopy.
            if (IVarGet(__Usual.ToObject(Server), "reccount") == 0 || !(bool)brirevex.Functions.GetGlobal(String2Symbol("KOPIERABFRAGE")) || !Functions.FabMessageYesNo("Aktuellen Datensatz als Vorlage benutzen?", "Daten übernehmen?", 1))
            {
                lreturnMe = (bool)Send(Server, "Append");
            }
            else
            {
                lreturnMe = (bool)Send(Server, "AppendCopy");
            }

            if (IVarGet(__Usual.ToObject(Server), "reccount") == 1)
            {
                uBookmarkLastRecord = IVarGet(__Usual.ToObject(Server), "bookmark");
            }
            if (!lreturnMe)
            {
                Functions.FehlerBox("Datensatz konnte nicht erstellt werden!");
                return __Usual._NIL;
            }

            // The commit writes the new row, its bookmark is taken, and the requery reloads the
            // data; resetting the bookmark brings the server back to the new row even if the
            // requery moved it.
            Send(Server, "Commit");
            uBookmarkLastRecord = IVarGet(__Usual.ToObject(Server), "bookmark");
            if (!(bool)Send(Server, "requery"))
            {
                Functions.FehlerBox("Erneutes Laden des Datensatzes fehlgeschlagen.");
            }
            IVarPut(__Usual.ToObject(Server), "bookmark", uBookmarkLastRecord);

            // Stepping one record forward and back again ends on the same record through the
            // normal skip path.
            Skip();
            Skip(-1);

            // pshBearbeiten sees lNeuerDatensatz true and labels the window "Neuer Datensatz...";
            // setting _lBearbeitenModus again keeps edit mode on whatever state pshBearbeiten was
            // in.
            pshBearbeiten();
            _lBearbeitenModus = true;

            if (!IsNil(Browser))
            {
                Send(Browser, "Refresh");
            }
            return true;
        }
        /// <summary>
        /// Older append path: appends without a copy question and fills the first field itself, a
        /// character key with an empty string and a numeric key with the server's getNewID for that
        /// field name, before entering edit mode.
        /// </summary>
        public virtual __Usual pshNeu_DEPRECATED(params __Usual[] uPar)
        {
            lNeuerDatensatz = true;
            lLastRecordWasCopied = false;
            string cReturn;
            if (IVarGet(__Usual.ToObject(Server), "reccount") > 0)
            {
                uBookmarkLastRecord = IVarGet(__Usual.ToObject(Server), "bookmark");
            }
            if (!(bool)Send(Server, "Append"))
            {
                Functions.FehlerBox("Datensatz konnte nicht erstellt werden! Überprüfen Sie Schreibrechte und Speicherplatz!");
                return __Usual._NIL;
            }

            if (IVarGet(__Usual.ToObject(Server), "reccount") == 1)
            {
                uBookmarkLastRecord = IVarGet(__Usual.ToObject(Server), "bookmark");
            }
            if (IsAccess(__Usual.ToObject(Server), "FIELDARRAY"))
            {
                __Array aFieldArray = (__Array)IVarGet(__Usual.ToObject(Server), "FIELDARRAY");
                // Each FIELDARRAY row holds the field name at index 0 and the type letter at index
                // 1; only the first row, the first field, is checked.
                cReturn = (string)((__Array)aFieldArray[0])[1];
                if (cReturn == "C")
                {
                    Send(Server, "FIELDPUT", 1, "");
                }
                else if (cReturn == "N")
                {
                    int nReturn = (int)Send(Server, "getNewID", String2Symbol((string)((__Array)aFieldArray[0])[0]));
                    Send(Server, "FIELDPUT", 1, nReturn);
                }
                else
                {
                    Functions.FehlerBox("Unbekannter Feldtyp. Bitte Funktion überprüfen.");
                    return __Usual._NIL;
                }
            }
            pshBearbeiten();
            _lBearbeitenModus = true;

            return __Usual._NIL;
        }
        public virtual __Usual pshOK(params __Usual[] uPar)
        {
            this.EndWindow();
            return __Usual._NIL;
        }
        /// <summary>
        /// Puts "." into the owner's status bar before closing.
        /// </summary>
        public virtual __Usual pshSchliessen(params __Usual[] uPar)
        {
            IVarPut(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "statusbar")), "controltext", ".");

            this.EndWindow();
            return __Usual._NIL;
        }
        public virtual __Usual pshUndo(params __Usual[] uPar)
        {
            this.UndoAll();
            return __Usual._NIL;
        }
        /// <summary>
        /// While editing, asks whether to save: the answer coded 6 saves through pshBearbeiten, 3
        /// cancels through pshAbbrechen and 1 stops the close by returning false. Outside edit
        /// mode, focus goes to the borrowing dialog's number field if that dialog is open. The
        /// browser layout is saved before the base class decides.
        /// </summary>
        public override __Usual QueryClose(params __Usual[] uPar)
        {
            __Usual oEvent = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;

            if (_lBearbeitenModus)
            {
                VO.TextBox oDlg;
                oDlg = new VO.TextBox(new __Usual(this), "Speichern?", "Möchten Sie die Daten vor Beenden speichern?");
                oDlg.Type = 35;
                int nRes;
                nRes = (int)oDlg.Show();
                if (nRes == 6)
                {
                    this.pshBearbeiten();
                }
                else if (nRes == 1)
                {
                    return false;
                }
                else if (nRes == 3)
                {
                    this.pshAbbrechen();
                }
            }
            else if (IsMethod(__Usual.ToObject(Owner), "FirstChild"))
            {
                // FirstChild is asked for the DLGNLEIHVERKEHR child twice, once for the class
                // check and once to reach oControlPane and its oDCsleBNummer.
                if (IsInstanceOf(__Usual.ToObject(Send(Owner, "FirstChild", String2Symbol("DLGNLEIHVERKEHR"))), "dlgNLeihverkehr"))
                {
                    Send(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Send(Owner, "FirstChild", String2Symbol("DLGNLEIHVERKEHR"))), "oControlPane")), "oDCsleBNummer"), "SetFocus");
                }
            }
            SaveBrowserToRegistry();
            return base.QueryClose(oEvent);
        }

        public virtual __Usual RegisterServer(params __Usual[] uPar)
        {
            __Usual oServer = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            this.Use(oServer);
            return __Usual._NIL;
        }
        /// <summary>
        /// Appends the control to aToolbarControls.
        /// </summary>
        public virtual __Usual RegisterToolbarControl(params __Usual[] uPar)
        {
            __Usual oControl = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;
            AAdd(aToolbarControls, oControl);
            return __Usual._NIL;
        }
        /// <summary>
        /// Stores the browser layout through the browser's own method. Custom report windows skip
        /// it, as does a window whose Browser is NIL, or one that has no Browser access while its
        /// browser's server has no FIELDARRAY.
        /// </summary>
        public virtual __Usual SaveBrowserToRegistry(params __Usual[] uPar)
        {
            if (IsInstanceOf(this, "dtaCustomReport"))
            {
                return __Usual._NIL;
            }
            if (IsNil(Browser) || !IsAccess(this, "Browser") && !IsAccess(__Usual.ToObject(IVarGet(__Usual.ToObject(Browser), "Server")), "FIELDARRAY"))
            {
                return __Usual._NIL;
            }
            Send(Browser, "SaveBrowserToRegistry");
            return __Usual._NIL;
        }
        /// <summary>
        /// The tabbed windows focus the current page's current control when the page exposes one;
        /// other windows focus their first control. The result of SetFocus is not used.
        /// </summary>
        public override __Usual SetFocus(params __Usual[] uPar)
        {
            if (IsInstanceOf(this, "dtaMedien") || IsInstanceOf(this, "dtaBenutzer") || IsInstanceOf(this, "dtaBestell") || IsInstanceOf(this, "dtaAbonnements"))
            {
                if (IsAccess(__Usual.ToObject(this.getTabControl.CurrentPage), "CurrentControl"))
                {
                    __Usual xSuccess = Send(IVarGet(__Usual.ToObject(this.getTabControl.CurrentPage), "CurrentControl"), "SetFocus");
                }
            }
            else
            {
                __Usual xSuccess = Send(((IIndexer)__Usual.ToObject(Controls))[0], "SetFocus");
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Locks every non-FixedText control: controls with a ReadOnly assign become read-only and
        /// the others are disabled, and sleSelnovio controls are recoloured. Focus then returns to
        /// the control recorded by EditFocusChange, if any.
        /// </summary>
        public override __Usual SetReadOnly(params __Usual[] uPar)
        {
            int nI;
            VO.Control oWasFocused;

            _lReadOnly = true;
            oWasFocused = currentControl;
            // aControls is indexed from 0 while nI runs from 1, so element nI - 1 is used.
            for (nI = 1; nI <= ALen(aControls); nI++)
            {
                if (!IsInstanceOf(__Usual.ToObject(aControls[nI - 1]), "FixedText"))
                {
                    if (IsAssign(__Usual.ToObject(aControls[nI - 1]), "ReadOnly"))
                    {
                        IVarPut(__Usual.ToObject(aControls[nI - 1]), "readOnly", true);
                    }
                    else
                    {
                        Send(aControls[nI - 1], "disable");
                    }
                    if (IsInstanceOf(__Usual.ToObject(aControls[nI - 1]), "sleSelnovio"))
                    {
                        Send(aControls[nI - 1], "ColorControl");
                    }
                }
            }
            if (oWasFocused != null)
            {
                oWasFocused.SetFocus();
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Reverse of SetReadOnly, but list views are also skipped here, so a list view disabled by
        /// SetReadOnly is not enabled again.
        /// </summary>
        public override __Usual SetReadWrite(params __Usual[] uPar)
        {
            int nI;

            _lReadOnly = false;
            for (nI = 1; nI <= ALen(aControls); nI++)
            {
                if (!IsInstanceOf(__Usual.ToObject(aControls[nI - 1]), "FixedText") && !IsInstanceOf(__Usual.ToObject(aControls[nI - 1]), "listview"))
                {
                    if (IsAssign(__Usual.ToObject(aControls[nI - 1]), "ReadOnly"))
                    {
                        IVarPut(__Usual.ToObject(aControls[nI - 1]), "readOnly", false);
                    }
                    else
                    {
                        Send(aControls[nI - 1], "enable");
                    }
                }
            }

            return __Usual._NIL;
        }
        /// <summary>
        /// In browse view it pages the browser forward even in edit mode; in other views it skips
        /// one record only when no record is being edited.
        /// </summary>
        public override __Usual SkipNext(params __Usual[] uPar)
        {
            ErrorBlock((Codeblock)brirevex.Functions.GetGlobal(String2Symbol("ERRORBLOCK")));
            if ((__Symbol)this.CurrentView == String2Symbol("BROWSEVIEW"))
            {
                Send(this.Browser, "Skip", String2Symbol("PAGEFORWARDS"));
            }
            else
            {
                if (!_lBearbeitenModus)
                {
                    Send(this.Server, "Skip", 1);
                }
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Mirror of SkipNext: browse view pages back, other views step back one record unless a
        /// record is being edited.
        /// </summary>
        public override __Usual SkipPrevious(params __Usual[] uPar)
        {
            ErrorBlock((Codeblock)brirevex.Functions.GetGlobal(String2Symbol("ERRORBLOCK")));
            if ((__Symbol)this.CurrentView == String2Symbol("BROWSEVIEW"))
            {
                Send(this.Browser, "Skip", String2Symbol("PAGEBACKWARDS"));
            }
            else
            {
                if (!_lBearbeitenModus)
                {
                    Send(this.Server, "Skip", -1);
                }
            }
            return __Usual._NIL;
        }
        /// <summary>
        /// Orders the browser's server by one column, keeping the current record through its
        /// bookmark, flips lDescend for the next call and marks the sorted column in the caption
        /// row. An empty field name or an empty table shows a message and changes nothing.
        /// </summary>
        public virtual unsafe __Usual SortBrowserColumn(params __Usual[] uPar)
        {
            __Usual cFieldName = uPar != null && uPar.Length >= 1 ? uPar[0] : __Usual._NIL;

            if (cFieldName == "")
            {
                Functions.FehlerBox("Keine Sortierung in dieser Spalte möglich.");
                return __Usual._NIL;
            }
            psAdoServer oServer;
            string cField = "";
            uint numberOfFields;
            __Array aColumns;
            string cNewOrder = "";
            string cSort = "";

            cField = (string)cFieldName;

            // The cursor is set to the app-starting shape here, and this method does not set it
            // back.
            VOWin32APILibrary.Functions.SetCursor(VOWin32APILibrary.Functions.LoadCursor(null, new __Psz((IntPtr)VOWin32APILibrary.Functions.IDC_APPSTARTING)));
            oServer = (psAdoServer)__Usual.ToObject(IVarGet(__Usual.ToObject(Browser), "Server"));
            if (oServer.RecCount == 0)
            {
                Functions.FehlerBox("Keine Datensätze vorhanden. Sortierung daher nicht möglich. Bitte legen Sie zunächst ein paar Datensätze an.");
                return __Usual._NIL;
            }

            // Example: a first call with lDescend false orders "FIELD ASC" and then flips lDescend
            // to true, so the marker code below takes its lDescend branch for this ascending sort.
            __Usual xLastBookmark;
            xLastBookmark = oServer.BookMark;
            if (lDescend)
            {
                cSort = "DESC";
            }
            else
            {
                cSort = "ASC";
            }
            cNewOrder = cField + " " + cSort;
            oServer.OrderBy(cNewOrder);
            oServer.BookMark = xLastBookmark;
            lDescend = !lDescend;

            // Writes "Suchkriterium: " and the field name into the SUCHEERFOLGTNACH pane created
            // by CreateToolbar.
            if (IsAccess(this, "StatusBar") && !IsNil(StatusBar) && !IsNil(cFieldName))
            {
                Send(this.StatusBar, "SetText", "Suchkriterium: " + cFieldName, String2Symbol("SUCHEERFOLGTNACH"));
            }

            // First pass: columns whose caption is an object get the caption value "" when not
            // sorted, "6" or "5" otherwise, taken from item 1 of the caption's ValueList.
            if (!IsNil(Browser))
            {
                aColumns = (__Array)IVarGet(__Usual.ToObject(Browser), "ColumnList");
                numberOfFields = ALen(aColumns);
                for (int nI = 1; nI <= numberOfFields; nI++)
                {
                    object oColumn = __Usual.ToObject(aColumns[nI - 1]);
                    if (IsObject(IVarGet(oColumn, "Caption")))
                    {
                        object xColumn = __Usual.ToObject(((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(oColumn, "Caption")), "ValueList")))[1]);
                        if (__Usual.__InexactNotEquals(IVarGet(oColumn, "FieldName"), cFieldName))
                        {
                            IVarPut(xColumn, "Value", "");
                        }
                        else if (lDescend)
                        {
                            IVarPut(xColumn, "Value", "6");
                        }
                        else
                        {
                            IVarPut(xColumn, "Value", "5");
                        }

                        Send(Browser, "Redraw", String2Symbol("CAPTION"));
                    }
                }

                // Second pass sets the sort marker and highlighting on the data columns; every
                // column other than the sorted one is cleared, so only one column is marked at a
                // time.
                for (int nI = 1; nI <= numberOfFields; nI++)
                {
                    bDataColumn pDataColumn = (bDataColumn)__Usual.ToObject(aColumns[nI - 1]);
                    if (__Usual.__InexactNotEquals(pDataColumn.FieldName, cFieldName))
                    {
                        pDataColumn.CaptionSortMarker = 0;
                        pDataColumn.CaptionHighlighted = false;
                        pDataColumn.DataHighlighted = false;
                    }
                    else if (lDescend)
                    {
                        pDataColumn.CaptionSortMarker = 0x10000;
                        pDataColumn.CaptionHighlighted = true;
                        pDataColumn.DataHighlighted = true;
                    }
                    else
                    {
                        pDataColumn.CaptionSortMarker = 0x8000;
                        pDataColumn.CaptionHighlighted = true;
                        pDataColumn.DataHighlighted = true;
                    }
                }

                // Captions and data are redrawn and the browser refreshed once, after both passes.
                Send(Browser, "Redraw", String2Symbol("CAPTION"));
                Send(Browser, "Redraw", String2Symbol("DATA"));
                Send(Browser, "refresh");
            }
            return __Usual._NIL;
        }
        #endregion

        /// <summary>
        /// One-parameter codeblock that hands the error object to MyErrorHandler; AnsichtFormular
        /// and Notify install it with ErrorBlock and then restore the ERRORBLOCK global.
        /// </summary>
        private sealed class MyErrorHandlerBlock : Codeblock
        {
            public MyErrorHandlerBlock() : base(1)
            {
            }

            public override __Usual Eval(params __Usual[] args)
            {
                __Usual oError = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
                return brirevex.Functions.MyErrorHandler(oError);
            }
        }

        /// <summary>
        /// One-parameter codeblock for AEval over SubForms: it sends the stored method name to an
        /// element only when that element has such a method, and returns NIL for the others.
        /// </summary>
        private sealed class CallIfMethodBlock : Codeblock
        {
            private readonly string cMethod;

            public CallIfMethodBlock(string method) : base(1)
            {
                cMethod = method;
            }

            public override __Usual Eval(params __Usual[] args)
            {
                __Usual aElement = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
                return IsMethod(__Usual.ToObject(aElement), cMethod) ? Send(aElement, cMethod) : __Usual._NIL;
            }
        }
    }
}
