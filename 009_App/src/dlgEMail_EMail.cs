/*
 * Edits one e-mail record of the owner's dbEmails table. Controls are matched to table fields by
 * their nameSym: Read copies fields into controls, Write copies them back and stamps dates, and
 * Empty clears them for a new mail. The owner's New flag, set by Empty, decides whether Write
 * appends a record or locks the current one. The attachment field EINFUEGEN holds paths joined by
 * ", ". Dropped files and the open dialog append to it, and GetSize sums their sizes into a
 * caption. The folder list classes below send records through the owner's Send and move them with
 * MoveItem mode strings.
 */
using XSharp;
using XSharp.Internal;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class dlgEMail_EMail : dlgEMail_EMail_vo
{
    /// <summary>
    /// The base handler runs first. After that, only the HTML checkbox gets extra handling: it
    /// switches the body editor's HTML mode to the checkbox's new state.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual ButtonClick(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        __Symbol code;

        base.ButtonClick(oEvent);
        // nameSym names the control that raised the event; it is compared against the resource
        // symbols.
        code = (__Symbol)RT.IVarGet(__Usual.ToObject(oEvent), "nameSym");

        if (code == ResourceSymbols._chkhtml)
        {
            oDCBODY.Html = RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oEvent), "control")), "checked");
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Drop(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        uint i, nCount;
        string cFile = "";

        // Only drops onto the EINFUEGEN control are handled. Drops elsewhere return NIL without
        // touching the attachment list.
        if ((__Symbol)RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oEvent), "window")), "nameSym") == ResourceSymbols._einfuegen)
        {
            nCount = (uint)RT.IVarGet(__Usual.ToObject(oEvent), "fileCount");
            cFile = "";
            // File names are 1-based, up to fileCount. Names that Core.File does not find are
            // skipped.
            for (i = 1; i <= nCount; i = checked(i + 1))
            {
                if (Core.File((string)RT.Send(oEvent, "fileName", i)))
                {
                    cFile += Core.AllTrim((string)RT.Send(oEvent, "fileName", i)) + ", ";
                }
            }
            if (Core.SLen(cFile) > 0)
            {
                // An empty field is reset to "" so that += appends to a string. A non-empty field
                // gets a separator before the new names.
                if (RT.Empty(oDCEINFUEGEN.TextValue))
                {
                    oDCEINFUEGEN.TextValue = "";
                }
                else
                {
                    oDCEINFUEGEN.TextValue += ", ";
                }
                // cFile always ends in ", ". For example, "a.txt, b.txt, " has length 14, and
                // Left(cFile, 12) gives "a.txt, b.txt".
                oDCEINFUEGEN.TextValue += Core.Left(cFile, checked(Core.SLen(cFile) - 2));
            }
            // GetSize runs even when no dropped file was accepted.
            GetSize();
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual EditFocusChange(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;

        base.EditFocusChange(oEvent);
        // Sizes are recomputed only when focus leaves EINFUEGEN after its value changed by hand.
        // Resetting valueChanged keeps the next focus loss from recomputing again.
        if (!(bool)RT.IVarGet(__Usual.ToObject(oEvent), "gotFocus") &&
            (__Symbol)RT.IVarGet(__Usual.ToObject(oEvent), "nameSym") == ResourceSymbols._einfuegen &&
            (bool)RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oEvent), "control")), "valueChanged"))
        {
            RT.IVarPut(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oEvent), "control")), "valueChanged", false);
            GetSize();
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Clears every control whose nameSym is a field of DbEmails. The recipient is prefilled from
    /// the owner's EmailAn when that is set, and the HTML and ZIP checkboxes come from the owner's
    /// Setup.
    /// </summary>
    public virtual void Empty()
    {
        dbEmails oDB;
        __Array aControls;
        uint i, nControls;

        oDB = (dbEmails)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "DbEmails"));
        aControls = brirevex.Functions.GetAllControls(this);

        nControls = RT.ALen(aControls);
        for (i = 1; i <= nControls; i = checked(i + 1))
        {
            // FieldPos returns 0 for names that are not fields, so controls such as buttons and
            // labels are left alone.
            if ((uint)oDB.FieldPos(RT.IVarGet(__Usual.ToObject(aControls[checked((int)i - 1)]), "nameSym")) > 0)
            {
                // Leerstring übergeben wegen CommonControls
                RT.IVarPut(__Usual.ToObject(aControls[checked((int)i - 1)]), "value", "");
            }
        }
        if (!RT.Empty(RT.IVarGet(__Usual.ToObject(this.Owner), "EmailAn")))
        {
            oDCAN.TextValue = RT.IVarGet(__Usual.ToObject(this.Owner), "EmailAn");
        }
        oDCchkHtml.Checked = RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "Setup")), "Html");
        oDCchkZip.Checked = RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "Setup")), "Zip");
        oDCtxtModus.Caption = "Modus: Neue E-Mail";
        oDCBODY.Html = oDCchkHtml.Checked;
        // Setting New makes the next Write append a record instead of locking the current one.
        RT.IVarPut(__Usual.ToObject(this.Owner), "New", true);
    }

    public virtual void FeedbackHide()
    {
        oDCtxtEmails.Hide();
        oDCbarEmails.Hide();
    }

    /// <summary>
    /// nItem should lie in the range set by FeedbackStart, which runs from 1 to nItems.
    /// </summary>
    public virtual void FeedbackShow(string cCaption, uint nItem)
    {
        oDCtxtEmails.Caption = cCaption;
        oDCbarEmails.Position = nItem;
    }

    public virtual unsafe void FeedbackStart(string cCaption, uint nItems)
    {
        // The body shrinks by the vertical space between the label and the progress bar plus 10
        // pixels. FeedbackStop adds exactly that amount back, so each FeedbackStart needs one
        // matching FeedbackStop or the body keeps shrinking.
        VOWin32APILibrary.Functions.SetWindowPos(oDCBODY.Handle(), (void*)System.IntPtr.Zero, 0, 0,
            (int)RT.IVarGet(__Usual.ToObject(oDCBODY.Size), "width"),
            (int)(RT.IVarGet(__Usual.ToObject(oDCBODY.Size), "height") - RT.IVarGet(__Usual.ToObject(oDCtxtEmails.Origin), "y") - RT.IVarGet(__Usual.ToObject(oDCtxtEmails.Size), "height") + RT.IVarGet(__Usual.ToObject(oDCbarEmails.Origin), "y") - 10),
            534u);

        oDCtxtEmails.Show();
        oDCbarEmails.Show();

        oDCtxtEmails.Caption = cCaption;
        oDCbarEmails.Range = new Range(1, nItems);
    }

    public virtual unsafe void FeedbackStop()
    {
        FeedbackHide();
        // The height formula mirrors FeedbackStart's with the signs reversed, which restores the
        // body's earlier height.
        VOWin32APILibrary.Functions.SetWindowPos(oDCBODY.Handle(), (void*)System.IntPtr.Zero, 0, 0,
            (int)RT.IVarGet(__Usual.ToObject(oDCBODY.Size), "width"),
            (int)(RT.IVarGet(__Usual.ToObject(oDCBODY.Size), "height") + RT.IVarGet(__Usual.ToObject(oDCtxtEmails.Origin), "y") + RT.IVarGet(__Usual.ToObject(oDCtxtEmails.Size), "height") - RT.IVarGet(__Usual.ToObject(oDCbarEmails.Origin), "y") + 10),
            534u);
    }

    public virtual void FeedbackText(string cCaption)
    {
        oDCtxtEmails.Caption = cCaption;
    }

    /// <summary>
    /// Splits the attachment list on ", " and sums FileSize over the parts. Totals below 10000 are
    /// shown in bytes; larger ones are integer-divided by 1024, so 25000 bytes shows as 24 KB.
    /// </summary>
    public virtual void GetSize()
    {
        uint nSize = 0;
        // The sum uses checked uint arithmetic, so a total beyond the uint range throws an
        // OverflowException instead of wrapping.
        RT.AEval(VOInternetClasses.Functions.__StrList2Array((string)oDCEINFUEGEN.TextValue, ", "),
            new CodeBlock(new ParamResultFunc<__Usual, __Usual>(cFile => nSize = checked(nSize + App.Mail.Functions.FileSize((string)cFile))), " { | cFile | nSize += FileSize (cFile) }"));
        if (RT.Empty(oDCEINFUEGEN.TextValue))
        {
            oDCtxtSize.Caption = "Anhang: <keine Dateien>";
        }
        else
        {
            if (nSize < 10000)
            {
                oDCtxtSize.Caption = "Anhang: " + Core.LTrim(RT.Transform((__Float)nSize, "###,###,###")) + " Bytes";
            }
            else
            {
                oDCtxtSize.Caption = "Anhang: " + Core.LTrim(RT.Transform((__Float)(nSize / 1024), "###,###,###")) + " KB";
            }
        }
    }

    /// <summary>
    /// The form is cleared only after a successful Write. If the append or lock fails, the input
    /// stays in place.
    /// </summary>
    public virtual void SaveAndNew()
    {
        if (Write())
        {
            Empty();
        }
    }

    public virtual void NewEmail()
    {
        Empty();
    }

    public virtual void SaveAndSend()
    {
        if (Write())
        {
            // After Write, the table still sits on the saved record. Its recno is passed to the
            // owner's Send as a one-element array, and only then is the form cleared.
            RT.Send(this.Owner, "Send", (__Usual)new __Array(new __Usual[] { RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "DbEmails")), "recno") }));
            Empty();
        }
    }

    public virtual void pshEinfuegen()
    {
        OpenDialog dlgOpen;
        string cDefault = "";
        string cFiles = "";

        // The dialog starts in the user's Ablage folder, but only when Directory finds entries
        // there; otherwise the dialog opens with its own default.
        cDefault = (string)(brirevex.Functions.GetGlobal(ResourceSymbols._dbdir) + "Ablage\\" + App.Mail.Functions.BenutzerName() + "\\*.*");

        if (RT.ALen(RT.Directory(cDefault, __Usual._NIL)) > 0)
        {
            dlgOpen = new OpenDialog(this, cDefault);
        }
        else
        {
            dlgOpen = new OpenDialog(this);
        }

        dlgOpen.SetStyle(512);

        dlgOpen.SetStyle(8);
        dlgOpen.SetStyle(4);

        dlgOpen.Show();

        // A separator is added only when the field already has text and the dialog returned a
        // name.
        if (RT.Empty(oDCEINFUEGEN.TextValue))
        {
            oDCEINFUEGEN.TextValue = "";
        }
        else if (!RT.Empty(dlgOpen.FileName))
        {
            oDCEINFUEGEN.TextValue += ", ";
        }
        // With several files selected, FileName is an array. Each name is followed by ", ", and
        // the last separator is cut off with Left.
        if (RT.IsArray(dlgOpen.FileName))
        {
            cFiles = "";
            RT.AEval((__Array)dlgOpen.FileName,
                new CodeBlock(new ParamResultFunc<__Usual, __Usual>(cFile => cFiles = (string)(cFiles + (cFile + ", "))), " { | cFile | cFiles += cFile + \", \" }"));
            oDCEINFUEGEN.TextValue += Core.Left(cFiles, checked(Core.SLen(cFiles) - 2));
        }
        else
        {
            oDCEINFUEGEN.TextValue += dlgOpen.FileName;
        }
        GetSize();
    }

    public virtual void Read()
    {
        dbEmails oDB;
        __Array aControls;
        uint i, nControls, nFPos;
        uint nModus;

        oDB = (dbEmails)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "DbEmails"));
        // At EoF nothing is read, and the form keeps its current values.
        if (!(bool)oDB.EoF)
        {
            // The stored mode string plus 1, minus 1 again at the indexer, selects the entry of
            // the owner's Mode array. Mode "0" therefore picks the first entry.
            nModus = (uint)(RT.Val((string)oDB.FIELDGET(ResourceSymbols._modus)) + 1);

            aControls = brirevex.Functions.GetAllControls(this);
            nControls = RT.ALen(aControls);
            for (i = 1; i <= nControls; i = checked(i + 1))
            {
                // Controls and fields are paired by name, the same way Write and Empty pair them.
                nFPos = (uint)oDB.FieldPos(RT.IVarGet(__Usual.ToObject(aControls[checked((int)i - 1)]), "nameSym"));
                if (nFPos > 0)
                {
                    RT.IVarPut(__Usual.ToObject(aControls[checked((int)i - 1)]), "value", oDB.FIELDGET(nFPos));
                }
            }
            // Format and zip flags are stored as "1" or "0", matching what Write puts.
            oDCchkHtml.Checked = Core.AllTrim((string)oDB.FIELDGET(ResourceSymbols._format)) == "1";
            oDCchkZip.Checked = Core.AllTrim((string)oDB.FIELDGET(ResourceSymbols._zipped)) == "1";
            oDCtxtModus.Caption = "Modus: " + ((IIndexer)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "Mode")))[checked((int)nModus - 1)];
            oDCBODY.Html = oDCchkHtml.Checked;
            GetSize();
        }
    }

    public virtual bool Write()
    {
        dbEmails oDB;
        __Array aControls;
        uint i, nControls, nFPos;
        string cTime = "";
        __Date dGlobalDate;
        bool lOk;

        oDB = (dbEmails)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "DbEmails"));
        // Appends a record when New is set; otherwise it takes a network record lock on the
        // current record. A false result means nothing is written and false is returned.
        lOk = (bool)RT.IVarGet(__Usual.ToObject(this.Owner), "New") ? (bool)oDB.Append() : (bool)oDB.NetRLock();
        if (lOk)
        {
            aControls = brirevex.Functions.GetAllControls(this);
            nControls = RT.ALen(aControls);
            for (i = 1; i <= nControls; i = checked(i + 1))
            {
                nFPos = (uint)oDB.FieldPos(RT.IVarGet(__Usual.ToObject(aControls[checked((int)i - 1)]), "nameSym"));
                // Body is skipped here because it is written separately below.
                if (nFPos > 0 && __Usual.__InexactNotEquals(RT.IVarGet(__Usual.ToObject(aControls[checked((int)i - 1)]), "nameSym"), ResourceSymbols.Body))
                {
                    oDB.FIELDPUT(nFPos, RT.IVarGet(__Usual.ToObject(aControls[checked((int)i - 1)]), "value"));
                }
            }

            // In HTML mode the editor's Value is stored; otherwise its plain TextValue is stored.
            oDB.FIELDPUT(ResourceSymbols.Body, (bool)oDCchkHtml.Checked ? oDCBODY.Value : oDCBODY.TextValue);

            oDB.FIELDPUT(ResourceSymbols._format, (bool)oDCchkHtml.Checked ? "1" : "0");
            oDB.FIELDPUT(ResourceSymbols._zipped, (bool)oDCchkZip.Checked ? "1" : "0"); // 0 = Normal / 1 = Gepackt
            oDB.FIELDPUT(ResourceSymbols._username, RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "Setup")), "UserLogin"));

            // Every save sets the mode to "0" and clears the send date and time, so a saved mail
            // counts as new and unsent.
            oDB.FIELDPUT(ResourceSymbols._modus, "0"); // Einstellung für Neue E-Mail
            dGlobalDate = RT.Today();
            cTime = Core.Time();

            // Creation stamps are set only for a new record; change stamps are set on every save.
            if ((bool)RT.IVarGet(__Usual.ToObject(this.Owner), "New"))
            {
                oDB.FIELDPUT(ResourceSymbols._created_am, dGlobalDate);
                oDB.FIELDPUT(ResourceSymbols._created_um, cTime);
            }
            oDB.FIELDPUT(ResourceSymbols._changed_am, dGlobalDate);
            oDB.FIELDPUT(ResourceSymbols._changed_um, cTime);

            // wann ist E-Mail gesendet worden?
            oDB.FIELDPUT(ResourceSymbols._send_am, __Date.NullDate());
            oDB.FIELDPUT(ResourceSymbols._send_um, "");

            // Commit runs before UnLock, so the record is written while it is still held.
            oDB.Commit();
            oDB.UnLock();

            RT.Send(this.Owner, "DeleteListViews");
        }
        return lOk;
    }
}

public partial class dlgEMail_Postausgang : dlgEMail_ListRtf
{
    public virtual void SendMarkedItems()
    {
        __Array aMarkedItems = MarkedItems;
        __Array aReturn;
        uint i;
        uint nItems = RT.ALen(aMarkedItems);

        aReturn = RT.ArrayNew(nItems);
        for (i = 1; i <= nItems; i = checked(i + 1))
        {
            // The To value of each marked item is collected and passed to Send. The same value
            // serves as the record's BookMark in dlgEMail_Geloescht.Delete. With nothing marked,
            // Send receives an empty array.
            aReturn[checked((int)i - 1)] = RT.Send(aMarkedItems[checked((int)i - 1)], "getValue", ResourceSymbols.To);
        }
        RT.Send(this.Owner, "Send", aReturn);
        FillListView();
    }

    public virtual void SendAllItems()
    {
        __Array aEmails = AllItems;
        __Array aReturn;
        uint i;
        uint nItems = RT.ALen(aEmails);

        aReturn = RT.ArrayNew(nItems);
        for (i = 1; i <= nItems; i = checked(i + 1))
        {
            // Works like SendMarkedItems, but for every item in the list.
            aReturn[checked((int)i - 1)] = RT.Send(aEmails[checked((int)i - 1)], "getValue", ResourceSymbols.To);
        }
        RT.Send(this.Owner, "Send", aReturn);
        FillListView();
    }

    public virtual void MoveToSent()
    {
        // Each Move method passes a mode string to MoveItem unchanged. Write stores "0" for a
        // freshly saved mail.
        MoveItem("2");
    }

    public virtual void MoveToDrafts()
    {
        MoveItem("3");
    }
}

public partial class dlgEMail_Gesendet : dlgEMail_ListRtf
{
    public virtual void MoveToOutbox()
    {
        MoveItem("0");
    }

    public virtual void MoveToDrafts()
    {
        MoveItem("2");
    }

    public virtual void MoveToDeleted()
    {
        MoveItem("3");
    }
}

public partial class dlgEMail_Geloescht : dlgEMail_ListRtf
{
    public virtual void Delete()
    {
        uint i, nMarkedItems;
        __Array aMarkedItems;
        dbEmails oDbEmails;
        string cMsg = "";

        oDbEmails = (dbEmails)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(this.Owner), "DbEMails"));

        aMarkedItems = MarkedItems;
        nMarkedItems = RT.ALen(aMarkedItems);

        if (nMarkedItems > 0)
        {
            if (nMarkedItems == 1)
            {
                // With one item marked, the prompt names its subject and recipient; with more, it
                // names only their count.
                cMsg = (string)("Die E-Mail \"" + RT.Send(aMarkedItems[0], "getText", ResourceSymbols._betreff) + "\"" + "\r\n" +
                                "an \"" + RT.Send(aMarkedItems[0], "getText", ResourceSymbols.To) + "\"" + "\r\n");
            }
            else
            {
                cMsg = "Die markierten " + RT.NTrim(nMarkedItems) + " E-Mails ";
            }
            if (new TextBoxEx(this.Owner, "Achtung", cMsg + "endgültig löschen?", 52).Show() == 6)
            {
                // The loop runs backwards so that removing an item by itemIndex does not shift the
                // indexes of items not yet processed.
                for (i = nMarkedItems; i >= 1; i = checked(i - 1))
                {
                    oDbEmails.BookMark = RT.Send(aMarkedItems[checked((int)i - 1)], "getValue", ResourceSymbols.To);

                    // EoF after setting BookMark means no record matched. The list item is removed
                    // anyway.
                    if (!(bool)oDbEmails.EoF)
                    {
                        oDbEmails.NetDelete(true);
                    }

                    oDClivEmails.DeleteItem(RT.IVarGet(__Usual.ToObject(aMarkedItems[checked((int)i - 1)]), "itemIndex"));
                }
                // The overview list is told to refresh only when the user confirmed the deletion.
                RT.Send(this.Owner, "DeleteListView", ResourceSymbols._dlgedit_uebersicht);
            }
        }
    }

    public virtual void DeleteSelected()
    {
        Delete();
    }

    public virtual void MoveToOutbox()
    {
        MoveItem("0");
    }

    public virtual void MoveToSent()
    {
        MoveItem("3");
    }
}

public partial class dlgEMail_Entwuerfe : dlgEMail_ListRtf
{
    public virtual void MoveToOutbox()
    {
        MoveItem("0");
    }

    public virtual void MoveToSent()
    {
        MoveItem("2");
    }
}

public partial class dlgEMail_Uebersicht : dlgEMail_ListRtf
{
    /// <summary>
    /// All arguments pass unchanged to dlgEMail_ListRtf.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oOwner" })]
    public dlgEMail_Uebersicht(params __Usual[] args) : base(args)
    {
    }
}
