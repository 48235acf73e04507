/*
 * Several tab pages of one owner window, each handling its own controls and events. The
 * extended-details tab hides some fields based on a global language setting and opens selection
 * dialogs for groups and keywords. The remarks tab fills a template combo from SQL and puts the
 * user signature and template text in front of the remark. The hyperlinks tab lists links, opens
 * them by double click, and edits, deletes or adds them through a dialog and SQL on the HYPERLINKS
 * table. After each change it asks the owner to reload the list with RefreshHyperLinkListView.
 */
using System;
using XSharp;
using static VOWin32APILibrary.Functions;
using Functions = c.Functions;

public partial class tabErweiterteAngaben_vo : tabWindow
{
    public VO.PushButton oCCpshSWortAendern;
    public cmbStandard oDCMCode;
    public cmbStandard oDCKCode;
    public cmbStandard oDCGRUPPE2;
    public cmbStandard oDCGRUPPE1;
    public VO.GroupBox oDCfrm1;
    public cmbStandard oDCLALTER;
    public VO.ComboBoxEx oDCFSK;
    public VO.FixedText oDCfixSWort;
    public VO.FixedText oDCSC_GRUPPE1;
    public VO.FixedText oDCSC_GRUPPE3;
    public VO.FixedText oDCSC_KCODE;
    public VO.FixedText oDCSC_MCODE;
    public VO.GroupBox oDCGroupBox3;
    public VO.FixedText oDCSC_LALTER;
    public VO.FixedText oDCSC_FSK;

    /// <summary>
    /// Takes the key from the event's ASCIIChar, or from KeyCode when ASCIIChar is NIL, and 0 when
    /// there is no event. Then it passes the event to the base handler.
    /// </summary>
    public override __Usual KeyUp(params __Usual[] args)
    {
        // The event is the first argument, or NIL when the call has no arguments.
        __Usual oKeyEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        __Usual cKeyCode = __Usual._NIL;
        object keyEvent = __Usual.ToObject(oKeyEvent);
        cKeyCode = keyEvent != null
            ? (!XSharp.RT.Functions.IsNil(XSharp.RT.Functions.IVarGet(keyEvent, "ASCIIChar")) ? XSharp.RT.Functions.IVarGet(keyEvent, "ASCIIChar") : XSharp.RT.Functions.IVarGet(keyEvent, "KeyCode"))
            : (__Usual)0;
        base.KeyUp(oKeyEvent);
        return __Usual._NIL;
    }

    public override __Usual PostInit(params __Usual[] args)
    {
        // Runs after the controls exist, so hiding them here takes effect on the displayed tab.
        versteckeFelder();
        return __Usual._NIL;
    }

    public virtual __Usual pshSachgruppe(params __Usual[] args)
    {
        // Passes this tab as owner, a new group data server and a two-column layout: Code 10 wide
        // and Bezeichnung 30 wide.
        new dlgSachgruppe(new __Usual(this), "Bitte Sachgruppe auswählen", new __Usual(new dbSachGruppe()),
            new __Array(new __Usual[] { new __Array(new __Usual[] { "Code", 10 }), new __Array(new __Usual[] { "Bezeichnung", 30 }) })).Show(3);
        return __Usual._NIL;
    }

    public virtual __Usual pshStatistikgruppe(params __Usual[] args)
    {
        new dlgStatistikGruppe(new __Usual(this), "Bitte Statistikgruppe auswählen", new __Usual(new dbStatistikGruppe(true, true)),
            new __Array(new __Usual[] { new __Array(new __Usual[] { "Code", 10 }), new __Array(new __Usual[] { "Bezeichnung", 30 }) })).Show(3);
        return __Usual._NIL;
    }

    public virtual __Usual pshSWortAendern(params __Usual[] args)
    {
        // The keyword dialog gets only this tab as its owner; nothing is read back here.
        new dlgSWort(new __Usual(this)).Show(3);
        return __Usual._NIL;
    }

    public virtual __Usual versteckeFelder(params __Usual[] args)
    {
        // Only the exact string "language2.dll" in GPLANGUAGE hides the GRUPPE1 and LALTER fields
        // with their labels. Any other value leaves every field visible.
        if (brirevex.Functions.GetGlobal(new __Symbol("GPLANGUAGE")) == (__Usual)"language2.dll")
        {
            oDCGRUPPE1.Hide(); oDCSC_GRUPPE1.Hide();
            oDCLALTER.Hide(); oDCSC_LALTER.Hide();
        }
        return __Usual._NIL;
    }
}


public partial class tabInhalt_vo : tabWindow
{
    public VO.GroupBox oDCGroupBox1;
    public VO.GroupBox oDCGroupBox2;
    public VO.MultiLineEdit oDCrtfInhalt;
    public VO.MultiLineEdit oDCrtfKurzbeschreibung;

    public override __Usual PostInit(params __Usual[] args)
    {
        // Focus is set twice, so the content editor ends up with focus.
        oDCrtfKurzbeschreibung.SetFocus();
        oDCrtfInhalt.SetFocus();
        return __Usual._NIL;
    }
}


public partial class TABINTERNEBEMERKUNGEN_VO : tabWindow
{
    public cmbStandard oDCcmbVorlage;
    public VO.FixedText oDCFixedText1;
    public VO.PushButton oCCpshNeu;
    public VO.MultiLineEdit oDCrtfBemerkung;

    public virtual __Usual cmbVorlage
    {
        // Reads and writes go through the window's field binding under the symbol CMBVORLAGE, not
        // directly through the control.
        get { return this.FIELDGET(new __Symbol("CMBVORLAGE")); }
        set { this.FIELDPUT(new __Symbol("CMBVORLAGE"), value); }
    }

    public virtual __Usual rtfBemerkung
    {
        get { return this.FIELDGET(new __Symbol("RTFBEMERKUNG")); }
        set { this.FIELDPUT(new __Symbol("RTFBEMERKUNG"), value); }
    }

    public override __Usual ListBoxSelect(params __Usual[] args)
    {
        __Usual oControlEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        string cValue = "";
        object controlEvent = __Usual.ToObject(oControlEvent);
        // The event's Control is cast to VO.Control, so the symbol compare below needs a control
        // in the event.
        VO.Control oControl = (VO.Control)__Usual.ToObject(controlEvent != null ? XSharp.RT.Functions.IVarGet(controlEvent, "Control") : __Usual._NIL);

        base.ListBoxSelect(oControlEvent);

        // Only a selection in the template combo changes the remark; other list boxes reach just
        // the base handler.
        if ((__Symbol)oControl.NameSym == new __Symbol("CMBVORLAGE"))
        {
            cValue = (string)Functions.getRTFSignature();
            // The result is the signature, CRLF, the template text and two CRLFs. With signature
            // "S" and template "T" it is "S\r\nT\r\n\r\n".
            cValue = (string)((__Usual)cValue + ("\r\n" + oControl.TextValue + "\r\n" + "\r\n"));
            // The new block goes in front of the existing remark, so the newest entry comes first.
            oDCrtfBemerkung.Value = (__Usual)cValue + oDCrtfBemerkung.Value;
        }
        return __Usual._NIL;
    }

    public override __Usual PostInit(params __Usual[] args)
    {
        this.refreshdropdown();
        return __Usual._NIL;
    }

    public virtual __Usual pshNeu(params __Usual[] args)
    {
        // Same prepending as a template selection, but only the signature, with no line breaks
        // added here.
        oDCrtfBemerkung.Value = Functions.getRTFSignature() + oDCrtfBemerkung.Value;
        return __Usual._NIL;
    }

    public virtual __Usual pshRueckgaengig(params __Usual[] args)
    {
        oDCrtfBemerkung.Undo();
        return __Usual._NIL;
    }

    public virtual __Usual refreshdropdown(params __Usual[] args)
    {
        dbQuery oQ;
        string cSQL = "";
        // The last user number is a global. Its single quotes are doubled only when it is a
        // string, then it is put into the SQL text.
        __Usual lastBnummer = brirevex.Functions.GetGlobal(new __Symbol("LASTBNUMMER"));
        if (XSharp.RT.Functions.IsString(lastBnummer))
            lastBnummer = ((string)lastBnummer).Replace("'", "''");
        // The batch first builds "Vorname Nachname (B-Nr.: X)" for that user into @BENUTZER. It
        // then replaces the <BENUTZER> placeholder in each template, using 'Benutzer' when no user
        // row matched.
        cSQL = (string)((__Usual)"DECLARE @BENUTZER VARCHAR(200); SELECT @BENUTZER=CONCAT(VORNAME, ' ', NACHNAME, ' (B-Nr.: ',RTRIM(BNUMMER),')') FROM BENUTZER WHERE BNUMMER='" + lastBnummer + "'; " +
                "SELECT ID, REPLACE(BESCHREIB, '<BENUTZER>', IIF(@BENUTZER IS NULL, 'Benutzer', @BENUTZER)) AS BESCHREIB FROM VORLAGEN_BEMERKUNGEN_MEDIEN;");
        oQ = new dbQuery(cSQL);
        // The combo shows BESCHREIB and keeps ID as each entry's value.
        oDCcmbVorlage.FillUsing(new __Usual(oQ), new __Symbol("BESCHREIB"), new __Symbol("ID"));

        return __Usual._NIL;
    }
}


public partial class TABLINKS_VO : tabWindow
{
    public VO.GroupBox oDCGroupBox1;
    public VO.ListView oDClivHyperlinks;
    public VO.PushButton oCCpshNewHyperlink;
    public VO.PushButton oCCpshDeleteHyperlink;
    public VO.PushButton oCCpshBearbeiteLink;

    public override __Usual KeyUp(params __Usual[] args)
    {
        __Usual oKeyEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        __Usual cKeyCode = __Usual._NIL;
        object keyEvent = __Usual.ToObject(oKeyEvent);
        cKeyCode = keyEvent != null
            ? (!XSharp.RT.Functions.IsNil(XSharp.RT.Functions.IVarGet(keyEvent, "ASCIIChar")) ? XSharp.RT.Functions.IVarGet(keyEvent, "ASCIIChar") : XSharp.RT.Functions.IVarGet(keyEvent, "KeyCode"))
            : (__Usual)0;
        base.KeyUp(oKeyEvent);
        return __Usual._NIL;
    }

    public override __Usual ListViewKeyDown(params __Usual[] args)
    {
        __Usual oListViewKeyEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        // The base handler runs before the key check.
        base.ListViewKeyDown(oListViewKeyEvent);
        if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oListViewKeyEvent), "KeyCode") == (__Usual)46) //ENTF
            this.pshDeleteHyperlink();
        else if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oListViewKeyEvent), "KeyCode") == (__Usual)45) //EINFG
            this.pshNewHyperlink();
        return __Usual._NIL;
    }

    public override unsafe __Usual ListViewMouseButtonDoubleClick(params __Usual[] args)
    {
        __Usual oListViewMouseEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        VO.ListViewItem oListViewItem;
        string cLink = "";
        base.ListViewMouseButtonDoubleClick(oListViewMouseEvent);

        // Reads the item under the double click. With no item, nothing is opened.
        oListViewItem = (VO.ListViewItem)__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oListViewMouseEvent), "ListViewItem"));
        if (oListViewItem != null)
        {
            // The URL comes from the LINK column and is opened with the shell "open" verb, with
            // the owner's handle as parent window.
            cLink = (string)oListViewItem.GetValue(new __Symbol("LINK"));
            ShellExecute((void*)XSharp.RT.Functions.Send(this.Owner, "Handle"), new __Psz("open"), new __Psz(cLink), IntPtr.Zero, IntPtr.Zero, SW_SHOWNORMAL);
        }
        return __Usual._NIL;
    }

    public override __Usual PostInit(params __Usual[] args)
    {
        // Stores a new hyperlink server on the owner under oHyperlinkServer.
        XSharp.RT.Functions.IVarPut(__Usual.ToObject(this.Owner), "oHyperlinkServer", new __Usual(new dbHyperlinks()));
        oDClivHyperlinks.ViewAs(new __Symbol("ICONVIEW"));
        oDClivHyperlinks.AddColumn(new __Usual(new VO.ListViewColumn(140, "Hyperlinks")));
        // The Link column has width 0, so it holds the URL out of sight for the double-click
        // handler.
        oDClivHyperlinks.AddColumn(new __Usual(new VO.ListViewColumn(0, "Link")));
        return __Usual._NIL;
    }

    public virtual __Usual pshBearbeiteLink(params __Usual[] args)
    {
        string cBeschreib;
        string cLink;
        string cRecid;
        int nID;
        dlgNewHyperlink_vo oDlg;
        VO.ListViewItem oLVI;
        psAdoRecordSet oRs;

        cLink = "";
        cBeschreib = "";
        cRecid = "";
        oLVI = (VO.ListViewItem)__Usual.ToObject(oDClivHyperlinks.GetSelectedItem());
        if (oLVI != null)
        {
            oDlg = new dlgNewHyperlink_vo(new __Usual(this), true);
            // The HYPERLINKS column value is used as the record id.
            nID = (int)oLVI.GetValue(new __Symbol("HYPERLINKS"));

            // Loads the current stored values, so the dialog shows the database state rather than
            // the list text.
            oRs = (psAdoRecordSet)__Usual.ToObject(Functions.getRecordset("SELECT * FROM HYPERLINKS WHERE RECID=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nID))));

            oDlg.oDCsleHyperlink.CurrentText = oRs.FieldGet(new __Symbol("HYPERLINK"));
            oDlg.oDCsleBeschreibung.CurrentText = oRs.FieldGet(new __Symbol("BESCHREIB"));

            oDlg.oDCsleHyperlink.SetFocus();
            oDlg.Show(3);

            // Anything other than result 1 leaves the record unchanged.
            if (oDlg.Result == (__Usual)1) // OK gedrückt
            {
                cLink = XSharp.Core.Functions.AllTrim((string)oDlg.oDCsleHyperlink.CurrentText);
                cBeschreib = XSharp.Core.Functions.AllTrim((string)oDlg.oDCsleBeschreibung.CurrentText);
                // RECID is read back from the loaded record set, not taken from the list item.
                cRecid = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRs.FieldGet(new __Symbol("RECID"))));

                // Single quotes in both texts are doubled to keep the SQL string literals intact.
                Functions.adoExec("UPDATE HYPERLINKS SET HYPERLINK='" + cLink.Replace("'", "''") + "', BESCHREIB='" + cBeschreib.Replace("'", "''") + "' WHERE RECID=" + cRecid);
                XSharp.RT.Functions.Send(this.Owner, "RefreshHyperLinkListView");
            }
        }
        return __Usual._NIL;
    }

    public virtual __Usual pshDeleteHyperlink(params __Usual[] args)
    {
        VO.ListViewItem oLVI;
        int nInt, i;

        if (oDClivHyperlinks.SelectedCount > (__Usual)0)	// Hyperlinkzeile selektiert
        {
            if (Functions.FabMessageYesNo(oDClivHyperlinks.SelectedCount > (__Usual)1 ? "Gewählte Hyperlinks löschen?" : "Hyperlink löschen?", "Löschen?", 1))
            {
                // The count is taken once before deleting, because each pass removes items from
                // the list.
                int nSelected = (int)oDClivHyperlinks.SelectedCount;
                for (nInt = 0; nInt <= nSelected; nInt++)
                {
                    // Each pass takes the first item still selected. It deletes the item's row and
                    // then its list entry, so the next pass finds the following selected item.
                    oLVI = (VO.ListViewItem)__Usual.ToObject(oDClivHyperlinks.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, true, 0));
                    // When no selected item is left, the pass does nothing.
                    if (oLVI != null)
                    {
                        i = (int)oLVI.GetValue(new __Symbol("HYPERLINKS"));	// recid des Hyperlinks
                        Functions.adoExec("DELETE FROM HYPERLINKS WHERE RECID='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i)) + "'");
                        oDClivHyperlinks.DeleteItem(oLVI.ItemIndex);
                    }
                }
                // The first item of the list is picked before the refresh and selected again after
                // it.
                oLVI = (VO.ListViewItem)__Usual.ToObject(oDClivHyperlinks.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, 0));
                XSharp.RT.Functions.Send(this.Owner, "RefreshHyperLinkListView");		// neu Selektierung auf das oben selektierte setzen
                if (oLVI != null)
                {
                    oDClivHyperlinks.SelectItem(oLVI.ItemIndex, true);
                }
            }
        }
        return __Usual._NIL;
    }

    public virtual __Usual pshInsertLink(params __Usual[] args)
    {
        dlgNewHyperlink_vo oDlg;
        string cText;
        cText = "";
        // Inhalt der Zwischenablage holen, wenn Text, dann Inhalt holen
        cText = (string)new VO.Clipboard().RetrieveString();
        if (cText != "")
        {
            oDlg = new dlgNewHyperlink_vo(new __Usual(this));
            oDlg.oDCsleHyperlink.CurrentText = cText;
            oDlg.oDCsleBeschreibung.SetFocus();
            oDlg.Show(3);
            // The owner reloads the list after the dialog closes, whatever the dialog result.
            XSharp.RT.Functions.Send(this.Owner, "RefreshHyperLinkListView");
        }
        else
        {
            Functions.FehlerBox("EMPTY");
        }
        return __Usual._NIL;
    }

    public virtual __Usual pshNewHyperlink(params __Usual[] args)
    {
        dlgNewHyperlink_vo oDlg;
        oDlg = new dlgNewHyperlink_vo(new __Usual(this));
        oDlg.Show(3);
        // Same as inserting from the clipboard, but with empty fields. The reload runs even if the
        // dialog was cancelled.
        XSharp.RT.Functions.Send(this.Owner, "RefreshHyperLinkListView");
        return __Usual._NIL;
    }
}
