/*
 * Extends the user-record data window (dtaBenutzer) of a library program. It adds an optional
 * photo column and a GENUS combobox to the list browser, and builds or loads small JPEG thumbnails
 * per user. It accepts a dropped file as the user photo and refreshes the caption, photo and tab
 * pages whenever Notify fires with an event code from 3 to 5. Notify stores the record's trimmed
 * BNUMMER in cAlteBNummer. The save branch of pshBearbeiten compares that value with the edited
 * number, and when they differ it renames the user with an SQL UPDATE, so Notify must have run for
 * the current record before saving.
 */
using System;
using VO;
using XSharp;
using XSharp.Internal;
using solreTor.bBrowser;
using Usual = XSharp.__Usual;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Cavo = brirevex.Functions;
using Gui = VOGUIClasses.Functions;
using Biblio = c.Functions;

public partial class dtaBenutzer : dtaBenutzer_vo
{
    protected Usual uBookmarkLastRecord;
    /// <summary>
    /// Trimmed BNUMMER of the record as last loaded by Notify. pshBearbeiten treats it as the old
    /// number, and a difference from the edited number triggers the rename UPDATE.
    /// </summary>
    protected string cAlteBNummer = "";

    public override Usual cmbIndex
    {
        get { return base.cmbIndex; }
    }

    public virtual Usual menDtaBrowser
    {
        get { return Sym.MenDtaBrowserMedien; }
    }

    /// <summary>
    /// Builds on the base browser. When the global USEFOTOINBBROWSER is set, it adds a "Foto"
    /// column whose value comes from ImageBlock, which calls GetImage per row. It then removes any
    /// BEMINTERN column, turns on variable row height and applies the GENUS combobox through
    /// createBrowser.
    /// </summary>
    public override DataWindow __AutoCreateBrowser()
    {
        DataWindow oBrw = base.__AutoCreateBrowser();
        bDataColumn oColPic = null;

        // The global is cast straight to bool, so it must hold a logic value.
        if ((bool)Cavo.GetGlobal(Sym.UseFotoInBBrowser))
        {
            // ImageBlock takes the server and this window as its two arguments. ValType "O"
            // declares the column value as an object, which is the bitmap GetImage returns.
            oColPic = new bDataColumn(Browser, RT.IVarGet(Usual.ToObject(Browser), "Server"),
                new Usual(new ImageBlock()), Sym.Expression, new Usual(this));

            oColPic.Caption = "Foto";
            oColPic.HyperLabel = new HyperLabel(Sym.BenutzerFoto, "", "Benutzerfoto");
            oColPic.ValType = "O";
            oColPic.Alignment = 3;
            oColPic.Width = 60;

            RT.Send(Browser, "AddColumn", new Usual(oColPic));
        }

        // When the photo option is off, oColPic is still null here and null is what gets passed.
        RT.Send(Browser, "OpenColumn", new Usual(oColPic), 1);
        RT.Send(Browser, "Recalculate");
        RT.Send(Browser, "Refresh");
        // Removes the BEMINTERN column only if it exists, so the internal remark never shows as a
        // list column.
        if ((bDataColumn)Usual.ToObject(RT.Send(Browser, "getColumn", Sym.BemIntern)) != null)
        {
            RT.Send(Browser, "removeColumn", Sym.BemIntern, true);
        }

        RT.Send(Browser, "EnableRowHeightVariable", true);

        // A second Recalculate follows the column removal and the row-height change.
        RT.Send(Browser, "Recalculate");

        RT.Send(Browser, "OpenColumn", new Usual((object)null), 2);

        createBrowser();

        return oBrw;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual Usual createBrowser(params Usual[] a)
    {
        // Shows the single-letter GENUS codes as readable choices in a combobox. For example, "w"
        // is shown as "weiblich" and an empty value as "-". Nothing happens if the browser has no
        // GENUS column.
        bDataColumn oCol = (bDataColumn)Usual.ToObject(RT.Send(Browser, "getColumn", Sym.Genus));
        if (oCol != null)
        {
            oCol.ValueTransformList = new __Array(new Usual[] {
                new __Array(new Usual[] { "männlich", "m" }),
                new __Array(new Usual[] { "weiblich", "w" }),
                new __Array(new Usual[] { "divers", "d" }),
                new __Array(new Usual[] { "Institution", "i" }),
                new __Array(new Usual[] { "-", "" }) });
            oCol.ViewValueAs = Sym.Combobox;
        }

        return Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual Usual DragLeave(params Usual[] a)
    {
        return Usual._NIL;
    }

    /// <param name="oDragEvent"/>
    [ClipperCallingConvention(new string[] { "oDragEvent" })]
    public virtual Usual DragOver(params Usual[] a)
    {
        Usual oDragEvent = (a != null && a.Length >= 1) ? a[0] : Usual._NIL;
        string cFile = "";
        bool lFound = false;

        for (int i = 1; i <= (int)RT.Min(1, RT.IVarGet(Usual.ToObject(oDragEvent), "FileCount")); i++)
        {
            cFile = (string)RT.Send(oDragEvent, "FileName", i);

            if (Core.RAt(".jpg", cFile) != 0)
            {
                lFound = true;
            }
            else
            {
                lFound = false;
            }
        }
        return lFound;
    }

    /// <param name="oDragEvent"/>
    [ClipperCallingConvention(new string[] { "oDragEvent" })]
    public override Usual Drop(params Usual[] a)
    {
        Usual oDragEvent = (a != null && a.Length >= 1) ? a[0] : Usual._NIL;
        Usual n = RT.IVarGet(Usual.ToObject(oDragEvent), "FileCount");
        string cFile = "";

        // maximal eine Datei zugleich
        for (int i = 1; i <= (int)RT.Min(1, n); i++)
        {
            cFile = (string)RT.Send(oDragEvent, "FileName", i);
            if (Core.File(cFile))
            {
                BildEinfuegenAusDatei(cFile);
            }
        }

        return Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual Usual getAStatusImage(params Usual[] a)
    {
        return new Usual(new pdbFabPaintLib((string)(Cavo.GetGlobal(Sym.DirMediaPrg) + "\\pics\\Leihstatus0.jpg"), this));
    }

    /// <param name="oServer"/>
    [ClipperCallingConvention(new string[] { "oServer" })]
    public virtual Usual GetImage_WORKS_BUT_SIMPLE(params Usual[] a)
    {
        Usual oSrv = (a == null || a.Length < 1) ? Usual._NIL : a[0];
        string cNoPicOri = "";
        string cPicture = "";

        // The thumbnail path joins the global directly to the number with no separator, so it
        // relies on DIR_BENUTZERFOTOS ending in a backslash.
        cPicture = (string)(Cavo.GetGlobal(Sym.DirBenutzerFotos) + Core.AllTrim((string)RT.Send(oSrv, "FIELDGET", Sym.BNummer)) + "_t" + ".jpg");
        if (Core.Upper((string)RT.Send(oSrv, "fieldget", Sym.Genus)) == "W")
        {
            cNoPicOri = Biblio.PathCorrect(Cavo.GetGlobal(Sym.DirMediaPrg)) + "\\pics\\keinFoto_w_klein.jpg";
        }
        else
        {
            cNoPicOri = Biblio.PathCorrect(Cavo.GetGlobal(Sym.DirMediaPrg)) + "\\pics\\keinFoto_m_klein.jpg";
        }

        if (Core.File(cPicture))
        {
            return new Usual(Biblio.getVOBitmap(cPicture));
        }

        // kein Grafikbild, aber auch kein Benutzerbild
        return new Usual((object)null);
    }

    /// <param name="oServer"/>
    [ClipperCallingConvention(new string[] { "oServer" })]
    public virtual Usual GetImage(params Usual[] a)
    {
        Usual oSrv = (a == null || a.Length < 1) ? Usual._NIL : a[0];
        pdbFabPaintLib oImage;
        string cPicture = "";
        string cPictureSmall = "";
        string cNoPicOri = "";
        int nH_w, width, nHoeheNeu, nBreiteNeu;
        double newHeight, nDif;
        VO.Bitmap oBmp;

        cPictureSmall = (string)(Cavo.GetGlobal(Sym.DirBenutzerFotos) + Core.AllTrim((string)RT.Send(oSrv, "FIELDGET", Sym.BNummer)) + "_t" + ".jpg");

        if (Core.Upper((string)RT.Send(oSrv, "fieldget", Sym.Genus)) == "W")
        {
            cNoPicOri = Biblio.PathCorrect(Cavo.GetGlobal(Sym.DirMediaPrg)) + "\\pics\\keinFoto_w_klein.jpg";
        }
        else
        {
            cNoPicOri = Biblio.PathCorrect(Cavo.GetGlobal(Sym.DirMediaPrg)) + "\\pics\\keinFoto_m_klein.jpg";
        }

        if (!Core.File(cPictureSmall))
        {
            // The full photo path is built with PathCorrect plus a backslash, unlike the thumbnail
            // path above.
            cPicture = Biblio.PathCorrect(Cavo.GetGlobal(Sym.DirBenutzerFotos)) + "\\" + Core.AllTrim((string)RT.Send(oSrv, "FIELDGET", Sym.BNummer)) + ".jpg";
            if (!Core.File(cPicture))
            {
                oImage = new pdbFabPaintLib(cNoPicOri, this);
            }
            else
            {
                oImage = new pdbFabPaintLib(cPicture, this);

                // An invalid image, such as a damaged file, is not scaled, so no thumbnail is
                // written and the placeholder is used further down.
                if (oImage.IsValid)
                {
                    nH_w = (int)oImage.Height;
                    width = (int)oImage.Width;

                    // Scales so that the longer side becomes 70 pixels. For a 1400 x 1000 photo,
                    // nDif = 70 / 1400 = 0.05, giving width 70 and height 50.
                    newHeight = Math.Max(nH_w, width);
                    nDif = 70 / newHeight;
                    nHoeheNeu = (int)RT.Integer(RT.Round(nH_w * nDif, 0));
                    nBreiteNeu = (int)RT.Integer(RT.Round(width * nDif, 0));
                    oImage.ResizeBilinear(nBreiteNeu, nHoeheNeu);
                    // Saving the thumbnail means later calls skip scaling. A full photo replaced
                    // later is not rescaled as long as the old thumbnail exists.
                    oImage.SaveAsJPEG(cPictureSmall);
                }
            }
        }

        // The file is checked again because the branch above may just have created the thumbnail.
        if (Core.File(cPictureSmall))
        {
            oBmp = Biblio.getVOBitmap(cPictureSmall);
        }
        else
        {
            oBmp = Biblio.getVOBitmap(cNoPicOri);
        }

        return new Usual(oBmp);
    }

    /// <param name="oServer"/>
    [ClipperCallingConvention(new string[] { "oServer" })]
    public virtual Usual GetImage_NON_FUNCTÌONAL_FOR_XS(params Usual[] a)
    {
        Usual oSrv = (a == null || a.Length < 1) ? Usual._NIL : a[0];
        pdbFabPaintLib oImage;
        string cPicture = "";
        string cPictureSmall = "";
        string cNoPicOri = "";
        int nH_w, width, nHoeheNeu, nBreiteNeu;
        double newHeight, nDif;

        cPictureSmall = (string)(Cavo.GetGlobal(Sym.DirBenutzerFotos) + Core.AllTrim((string)RT.Send(oSrv, "FIELDGET", Sym.BNummer)) + "_t" + ".jpg");

        if (Core.Upper((string)RT.Send(oSrv, "fieldget", Sym.Genus)) == "W")
        {
            cNoPicOri = Biblio.PathCorrect(Cavo.GetGlobal(Sym.DirMediaPrg)) + "\\pics\\keinFoto_w_klein.jpg";
        }
        else
        {
            cNoPicOri = Biblio.PathCorrect(Cavo.GetGlobal(Sym.DirMediaPrg)) + "\\pics\\keinFoto_m_klein.jpg";
        }

        if (Core.File(cPictureSmall))
        {
            oImage = new pdbFabPaintLib(cPictureSmall, this);
        }
        else
        {
            cPicture = Biblio.PathCorrect(Cavo.GetGlobal(Sym.DirBenutzerFotos)) + "\\" + Core.AllTrim((string)RT.Send(oSrv, "FIELDGET", Sym.BNummer)) + ".jpg";
            if (!Core.File(cPicture))
            {
                oImage = new pdbFabPaintLib(cNoPicOri, this);
            }
            else
            {
                oImage = new pdbFabPaintLib(cPicture, this);

                if (oImage.IsValid)
                {
                    nH_w = (int)oImage.Height;
                    width = (int)oImage.Width;

                    newHeight = Math.Max(nH_w, width);
                    nDif = 70 / newHeight;
                    nHoeheNeu = (int)RT.Integer(RT.Round(nH_w * nDif, 0));
                    nBreiteNeu = (int)RT.Integer(RT.Round(width * nDif, 0));
                    oImage.ResizeBilinear(nBreiteNeu, nHoeheNeu);
                    oImage.SaveAsJPEG(cPictureSmall);
                }
            }
        }

        return new Usual(oImage);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual Usual inaktiv(params Usual[] a)
    {
        dlgKalender oFilter;
        __Date dDate;

        oFilter = new dlgKalender(new Usual(this));
        oFilter.Caption = "Inaktive Benutzer";
        oFilter.oDCfixHeadline.CurrentText = "Inaktive Benutzer";
        oFilter.oDCfixBeschreibung.CurrentText = "Bitte wählen Sie ein Stichdatum für die letzte Ausleihe aus, ab dem ein Benutzer als inaktiv gilt.";
        oFilter.Show();

        // dSelectedDate is read right after Show returns, and the filter is set from that value.
        dDate = (__Date)oFilter.dSelectedDate;

        RT.Send(Server, "SetFilter", new Usual(new InactiveFilterBlock(dDate)));

        return Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "kEvent", "uDescription" })]
    public override Usual Notify(params Usual[] a)
    {
        int nArgs = a != null ? a.Length : 0;
        Usual kEvent = nArgs >= 1 ? a[0] : Usual._NIL;
        Usual uDescription = nArgs >= 2 ? a[1] : Usual._NIL;

        Usual ux = base.Notify(kEvent, uDescription);

        string cBild = "";
        string cClass = "";
        string cThumb = "";

        if (kEvent >= 3 && kEvent <= 5)
        {
            // KLASSE is checked for NIL before AllTrim. With an empty class, the caption is just
            // "Benutzerkartei: Nachname, Vorname" with no parentheses.
            if (!RT.IsNil(RT.Send(Server, "FIELDGET", Sym.Klasse)))
            {
                cClass = Core.AllTrim((string)RT.Send(Server, "FIELDGET", Sym.Klasse));
            }
            else
            {
                cClass = "";
            }

            Caption = "Benutzerkartei: " + Core.Trim((string)RT.Send(Server, "FIELDGET", Sym.Nachname)) + ", " + Core.Trim((string)RT.Send(Server, "FIELDGET", Sym.Vorname)) + (!RT.Empty(cClass) ? " (" + cClass + ")" : "");

            cBild = (string)(Cavo.GetGlobal(Sym.DirBenutzerFotos) + Core.AllTrim((string)RT.Send(Server, "FIELDGET", Sym.BNummer)) + ".jpg");
            cThumb = (string)(Cavo.GetGlobal(Sym.DirBenutzerFotos) + Core.AllTrim((string)RT.Send(Server, "FIELDGET", Sym.BNummer)) + "_t.jpg");

            // This is the old-number snapshot that pshBearbeiten relies on when saving.
            cAlteBNummer = Core.AllTrim((string)RT.Send(Server, "fieldget", Sym.BNummer));

            // The inherited photo path fields always get the user's own paths, even when the files
            // are missing. The placeholder swap below changes only the local cBild.
            cBilddatei = cBild;
            cBilddateiThumb = cThumb;

            // Only a USEEMAIL value equal to true selects e-mail. False or NIL selects letter, and
            // the two radio buttons are always set as a pair.
            if (RT.Send(Server, "FIELDGET", Sym.UseEmail) == true)
            {
                oTPTABCONTROL1_PAGE3.oCCrdbEMail.Pressed = true;
                oTPTABCONTROL1_PAGE3.oCCrdbBrief.Pressed = false;
            }
            else
            {
                oTPTABCONTROL1_PAGE3.oCCrdbBrief.Pressed = true;
                oTPTABCONTROL1_PAGE3.oCCrdbEMail.Pressed = false;
            }

            // The form controls are refreshed only in form view and only for the tab being shown.
            // Switching tabs later is handled by TabSelect.
            if ((__Symbol)CurrentView == Sym.FormView)
            {
                oTPTABINTERNEBEMERKUNGENBENUTZER_VO.oDCrtfBemerkung.Value = RT.Send(Server, "FIELDGET", Sym.BemIntern);

                if ((__Symbol)oDCtabControl.SelectedTab == Sym.TabPage1)
                {
                    // The inventory reset button is shown only for GENUS "I" and hidden for every
                    // other value.
                    if (Core.Upper((string)RT.Send(Server, "FIELDGET", Sym.Genus)) == "I") // Institution
                    {
                        oTPTABCONTROL1_PAGE1.oCCpshInventurZurueckSetzen.Show();
                    }
                    else
                    {
                        oTPTABCONTROL1_PAGE1.oCCpshInventurZurueckSetzen.Hide();
                    }

                    // Photo order: the user's photo, then the full-size placeholder for the
                    // gender, then an empty FileName. In the last case the image control is
                    // neither shown nor hidden.
                    if (Cavo.GetGlobal(Sym.UseFotoInBKartei) == true) // Benutzerfoto aktiviert?
                    {
                        if (!Core.File(cBild))
                        {
                            if (Core.Upper((string)RT.Send(Server, "FIELDGET", Sym.Genus)) == "W")
                            {
                                cBild = (string)(Cavo.GetGlobal(Sym.DirMediaPrg) + "\\pics\\keinFoto_w.jpg");
                            }
                            else
                            {
                                cBild = (string)(Cavo.GetGlobal(Sym.DirMediaPrg) + "\\pics\\keinFoto_m.jpg");
                            }
                            if (!Core.File(cBild))
                            {
                                oTPTABCONTROL1_PAGE1.oDCimgFoto.FileName = "";
                            }
                            else
                            {
                                oTPTABCONTROL1_PAGE1.oDCimgFoto.FileName = cBild;
                                oTPTABCONTROL1_PAGE1.oDCimgFoto.Show();
                            }
                        }
                        else
                        {
                            oTPTABCONTROL1_PAGE1.oDCimgFoto.FileName = cBild;
                            oTPTABCONTROL1_PAGE1.oDCimgFoto.Show();
                        }
                    }
                }
                else if ((__Symbol)oDCtabControl.SelectedTab == Sym.TabPage4)
                {
                    RT.Send(oTPTABCONTROL1_PAGE4.oDClivAusgeliehen, "UpdateListView", Core.AllTrim((string)RT.Send(Server, "FIELDGET", Sym.BNummer)));
                }
                else if ((__Symbol)oDCtabControl.SelectedTab == Sym.TabPage5)
                {
                    oTPTABCONTROL1_PAGE5.oDC_livBenutzerHistory.UpdateListView(Core.AllTrim((string)RT.Send(Server, "FIELDGET", Sym.BNummer)));
                }
            }
        }

        return ux;
    }

    [ClipperCallingConvention(new string[] { })]
    public override Usual pshBearbeiten(params Usual[] a)
    {
        string cBNum = "";
        string cBNumAlt = "";
        Usual nBookmark;
        IniFile ini;

        if (Core.AllTrim((string)oCCpshBearbeiten.Caption) == "&Speichern")
        {
            cBNum = Core.AllTrim((string)oTPTABCONTROL1_PAGE1.oDCBNUMMER.CurrentText);
            cBNumAlt = cAlteBNummer;
            // An empty or blank number is rejected and focus goes back to the number field.
            if (RT.Empty(cBNum))
            {
                Biblio.FehlerBox("Die Benutzernummer darf nicht leer sein!");
                oTPTABCONTROL1_PAGE1.oDCBNUMMER.SetFocus();
                return Usual._NIL;
            }

            // Shows the server's own LastError text when istDuplikatVorhanden reports the number
            // as taken.
            if ((bool)RT.Send(Server, "istDuplikatVorhanden", cBNum))
            {
                Biblio.FehlerBox((string)RT.IVarGet(Usual.ToObject(Server), "LastError"));
                return Usual._NIL;
            }

            // USEEMAIL is written into the record before the e-mail check, so a rejected address
            // still leaves this field changed.
            if ((bool)oTPTABCONTROL1_PAGE3.oCCrdbBrief.Pressed)
            {
                RT.Send(Server, "FIELDPUT", Sym.UseEmail, false);
            }
            else
            {
                RT.Send(Server, "FIELDPUT", Sym.UseEmail, true);
            }

            // The address is validated only when e-mail is chosen. The letter choice accepts any
            // address.
            if ((bool)oTPTABCONTROL1_PAGE3.oCCrdbEMail.Pressed && !Biblio.ValidateEMail(oTPTABCONTROL1_PAGE1.oDCEMAIL.CurrentText))
            {
                Biblio.FehlerBox("Die E-Mail-Adresse ist ungültig! Bitte geben Sie eine korrekte Adresse ein oder wählen Sie 'Brief'!");
                oDCtabControl.SelectTab(Sym.TabPage1);
                oTPTABCONTROL1_PAGE1.oDCEMAIL.SetFocus();
                return Usual._NIL;
            }

            oTPTABCONTROL1_PAGE3.oCCrdbEMail.Disable();
            oTPTABCONTROL1_PAGE3.oCCrdbBrief.Disable();
            oTPTABINTERNEBEMERKUNGENBENUTZER_VO.oCCpshNeu.Disable();

            if (lNeuerDatensatz)
            {
                // The check digit is tested only for new records and only when the global
                // PRUEFZIFFER is set. lNeuerDatensatz is cleared only after that test passes.
                if ((bool)Cavo.GetGlobal(Sym.Pruefziffer) && !Biblio.bpruef(cBNum))
                {
                    Biblio.FehlerBox("Prüfzifferfehler!");
                    return Usual._NIL;
                }
                lNeuerDatensatz = false;
            }

            // Renaming runs with notifications suspended. The record position is moved off and
            // back with Skip, the UPDATE is sent, then the server is re-queried and the saved
            // bookmark restored, so the window stays on the same user.
            if (cBNumAlt != cBNum)
            {
                nBookmark = RT.IVarGet(Usual.ToObject(Server), "Bookmark");
                RT.Send(Server, "suspendnotification");
                Skip(1);
                Skip(-1);
                // Both numbers pass through SqlText, so a quote inside a number is doubled instead
                // of ending the string literal.
                Biblio.adoExec("UPDATE benutzer set BNUMMER='" + SqlText(Core.AllTrim(cBNum)) + "' WHERE BNUMMER='" + SqlText(Core.AllTrim(cBNumAlt)) + "'");

                RT.Send(Server, "requery");
                RT.IVarPut(Usual.ToObject(Server), "Bookmark", nBookmark);

                RT.Send(Server, "resetnotification");
            }

            // The new number is written to the global INI under Schalter/LastBNUM on every save,
            // renamed or not.
            cBNumAlt = cBNum;

            ini = new IniFile(Cavo.GetGlobal(Sym.GlobalIni));
            ini.WriteString("Schalter", "LastBNUM", cBNumAlt);

            // The rich-text remark is copied into BEMINTERN before updateLetzteAenderung and
            // before the base save runs.
            RT.Send(Server, "fieldput", Sym.BemIntern, oTPTABINTERNEBEMERKUNGENBENUTZER_VO.oDCrtfBemerkung.Value);
            RT.Send(Server, "updateLetzteAenderung");
        }
        else
        {
            oTPTABCONTROL1_PAGE3.oCCrdbEMail.Enable();
            oTPTABCONTROL1_PAGE3.oCCrdbBrief.Enable();
            oTPTABINTERNEBEMERKUNGENBENUTZER_VO.oCCpshNeu.Enable();
        }

        base.pshBearbeiten();

        return Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual Usual pshBearbeitenPopUp(params Usual[] a)
    {
        AnsichtFormular();
        pshBearbeiten();

        return Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual Usual pshCustomExe(params Usual[] a) // nutzt USERBUTTONEXE und USERBUTTONEXEPARAMS als Parameter
    {
        string cExe = "";
        string cParams = "";
        cExe = (string)Cavo.GetGlobal(Sym.BenutzerkarteiUserButtonExe);
        cParams = (string)Cavo.GetGlobal(Sym.BenutzerkarteiUserButtonExeParams);
        Gui.GetAppObject().Run(cExe + " " + cParams);

        return Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public override Usual pshNeu(params Usual[] a)
    {
        bool lSicher;
        lSicher = (bool)base.pshNeu();

        if (lSicher)
        {
            RT.Send(Server, "FIELDPUT", Sym.AnmDatum, RT.Today());

            int nHistoryTage = (int)Cavo.GetGlobal(Sym.HistoryTage);
            RT.Send(Server, "FIELDPUT", Sym.History, nHistoryTage > 0);
            RT.Send(Server, "FIELDPUT", Sym.BemIntern, "");
            RT.Send(Server, "resetnotification");
            return true;
        }
        return false;
    }

    /// <param name="oEvent"></param>
    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override Usual QueryClose(params Usual[] a)
    {
        Usual oEvent = (a != null && a.Length >= 1) ? a[0] : Usual._NIL;
        bool lClose;

        lClose = (bool)base.QueryClose(oEvent);

        if (lClose)
        {
            Cavo.AddGlobal(Sym.LastBRecid, RT.Send(Server, "fieldget", Sym.RecId));
            Cavo.AddGlobal(Sym.LastBNummer, RT.Send(Server, "fieldget", Sym.BNummer));
        }
        return lClose;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual Usual RefreshLeihhistorieListView_DEPRECATED(params Usual[] a)
    {
        string cBefehl = "";
        string cB = "";

        if (!(bool)RT.Send(Server, "FIELDGET", Sym.History))
        {
            oTPTABCONTROL1_PAGE5.oDCfixDeaktiviert.Show();
            oTPTABCONTROL1_PAGE5.oDC_livBenutzerHistory.Hide();
            return Usual._NIL;
        }

        oTPTABCONTROL1_PAGE5.oDCfixDeaktiviert.Hide();

        cB = (string)RT.Send(Server, "FIELDGET", Sym.BNummer);
        cBefehl = "SELECT" +
            " SIG," +
            "M.MNUMMER, AUTOR, TITEL, UTITEL, BAND," +
            " H.ADATUM AS 'ADATUM'," +
            " H.RDATUM AS 'RDATUM'," +
            " SIG" +
            " FROM HISTORY H" +
            " JOIN MEDIEN M on H.MNUMMER=M.MNUMMER" +
            " WHERE H.BNUMMER='" + SqlText(Core.AllTrim(cB)) + "'" +
            " ORDER BY ADATUM DESC";

        new dbQuery(cBefehl, "HISTORY_BENUTZER");

        return Usual._NIL;
    }

    /// <param name="oEvent"></param>
    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override Usual TabSelect(params Usual[] a)
    {
        Usual oEvent = (a != null && a.Length >= 1) ? a[0] : Usual._NIL;
        base.TabSelect(oEvent);
        if ((__Symbol)oDCtabControl.SelectedTab == Sym.TabPage4)
        {
            RT.Send(oTPTABCONTROL1_PAGE4.oDClivAusgeliehen, "UpdateListView", Core.AllTrim((string)RT.Send(Server, "FIELDGET", Sym.BNummer)));
        }
        else if ((__Symbol)oDCtabControl.SelectedTab == Sym.TabPage5)
        {
            oTPTABCONTROL1_PAGE5.oDC_livBenutzerHistory.UpdateListView(Core.AllTrim((string)RT.Send(Server, "FIELDGET", Sym.BNummer)));
        }
        else if ((__Symbol)oDCtabControl.SelectedTab == Sym.TabInterneBemerkungen)
        {
            oTPTABINTERNEBEMERKUNGENBENUTZER_VO.RefreshDropDown();
        }
        return Usual._NIL;
    }

    /// <summary>
    /// Turns null into an empty string and doubles each single quote for use inside an SQL literal.
    /// For example, O'Neil becomes O''Neil.
    /// </summary>
    private static string SqlText(string value)
    {
        return (value ?? "").Replace("'", "''");
    }

    /// <summary>
    /// Codeblock with two parameters. Eval takes the server from the first argument and the owner
    /// from the second, then returns whatever the owner's GetImage returns for that server.
    /// </summary>
    private sealed class ImageBlock : Codeblock
    {
        public ImageBlock() : base(2)
        {
        }

        public override Usual Eval(params Usual[] args)
        {
            Usual server = (args != null && args.Length >= 1) ? args[0] : Usual._NIL;
            Usual owner = (args != null && args.Length >= 2) ? args[1] : Usual._NIL;
            return RT.Send(owner, "GetImage", server);
        }
    }

    /// <summary>
    /// Filter codeblock that captures the cutoff date once. Eval reads LDATUM and ANMDATUM of the
    /// current record and passes only if both are strictly earlier. A user whose last loan falls on
    /// the cutoff day itself is filtered out.
    /// </summary>
    private sealed class InactiveFilterBlock : Codeblock
    {
        private readonly __Date dDate;

        public InactiveFilterBlock(__Date cutOff) : base(0)
        {
            dDate = cutOff;
        }

        public override Usual Eval(params Usual[] args)
        {
            return (__Date)RT.FieldGetSym(Sym.LDatum) < dDate && (__Date)RT.FieldGetSym(Sym.AnmDatum) < dDate;
        }
    }

    /// <summary>
    /// Symbols for field names, global setting keys, view names and tab names, created once and
    /// reused. Each string must match the field, global or control name exactly, since lookups go
    /// by these symbols.
    /// </summary>
    private static class Sym
    {
        public static readonly __Symbol UseFotoInBBrowser = new __Symbol("USEFOTOINBBROWSER");
        public static readonly __Symbol UseFotoInBKartei = new __Symbol("USEFOTOINBKARTEI");
        public static readonly __Symbol Expression = new __Symbol("EXPRESSION");
        public static readonly __Symbol BenutzerFoto = new __Symbol("BENUTZERFOTO");
        public static readonly __Symbol BemIntern = new __Symbol("BEMINTERN");
        public static readonly __Symbol Genus = new __Symbol("GENUS");
        public static readonly __Symbol Combobox = new __Symbol("COMBOBOX");
        public static readonly __Symbol DirMediaPrg = new __Symbol("DIR_MEDIA_PRG");
        public static readonly __Symbol DirBenutzerFotos = new __Symbol("DIR_BENUTZERFOTOS");
        public static readonly __Symbol BNummer = new __Symbol("BNUMMER");
        public static readonly __Symbol Klasse = new __Symbol("KLASSE");
        public static readonly __Symbol Nachname = new __Symbol("NACHNAME");
        public static readonly __Symbol Vorname = new __Symbol("VORNAME");
        public static readonly __Symbol UseEmail = new __Symbol("USEEMAIL");
        public static readonly __Symbol FormView = new __Symbol("FORMVIEW");
        public static readonly __Symbol TabPage1 = new __Symbol("TABCONTROL1_PAGE1");
        public static readonly __Symbol TabPage4 = new __Symbol("TABCONTROL1_PAGE4");
        public static readonly __Symbol TabPage5 = new __Symbol("TABCONTROL1_PAGE5");
        public static readonly __Symbol TabInterneBemerkungen = new __Symbol("TABINTERNEBEMERKUNGENBENUTZER_VO");
        public static readonly __Symbol Pruefziffer = new __Symbol("PRUEFZIFFER");
        public static readonly __Symbol GlobalIni = new __Symbol("BRASAZO_GLOBAL_INI");
        public static readonly __Symbol BenutzerkarteiUserButtonExe = new __Symbol("BENUTZERKARTEIUSERBUTTONEXE");
        public static readonly __Symbol BenutzerkarteiUserButtonExeParams = new __Symbol("BENUTZERKARTEIUSERBUTTONEXEPARAMS");
        public static readonly __Symbol AnmDatum = new __Symbol("ANMDATUM");
        public static readonly __Symbol LDatum = new __Symbol("LDATUM");
        public static readonly __Symbol HistoryTage = new __Symbol("HISTORYTAGE");
        public static readonly __Symbol History = new __Symbol("HISTORY");
        public static readonly __Symbol LastBRecid = new __Symbol("LASTBRECID");
        public static readonly __Symbol RecId = new __Symbol("RECID");
        public static readonly __Symbol LastBNummer = new __Symbol("LASTBNUMMER");
        public static readonly __Symbol MenDtaBrowserMedien = new __Symbol("MENDTABROWSERMEDIEN");
    }
}
