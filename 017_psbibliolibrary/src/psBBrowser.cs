/*
 * Extends a third-party data browser with behaviour for tables served by an ADO-based server.
 * Column widths and column order persist per table in the registry: SaveBrowserToRegistry writes
 * them when the browser is destroyed, and createColumns and AssignBrowserColumnCaptions read them
 * back. The table key is the server's alternate name when one is set, otherwise its trimmed name.
 * Several paths suspend server notifications while moving the record pointer, then resume them:
 * typing a column's leading characters seeks in the current sort order, caption clicks toggle the
 * sort direction, and Delete removes all selected records by their RECID. PostUseInit must run
 * after Use, because it rebuilds the captions of columns that only exist then.
 */
using System;
using System.Linq;
using XSharp;

using xsx = XSharp.RT.Functions;
using static XSharp.RT.Functions;
using static c.Functions;
using static VOWin32APILibrary.Functions;

public unsafe partial class psBBrowser : solreTor.bBrowser.bBrowser
{
    /// <summary>
    /// GetTickCount value from the last type-ahead key. A gap over 1200 ms starts a new search
    /// string.
    /// </summary>
    protected UInt32 nLastKeyPressTime;
    /// <summary>
    /// Search text built up from consecutive keystrokes in Dispatch. It is shortened whenever a
    /// seek fails.
    /// </summary>
    protected string cSeek;
    protected string cIndex;
    /// <summary>
    /// Set to an empty codeblock in PostUseInit.
    /// </summary>
    protected Codeblock cbOnDoubleClick;
    /// <summary>
    /// Server handed to Use in createColumns, so it must be assigned before that method runs.
    /// </summary>
    protected psAdoServer oServerToUse;
    /// <summary>
    /// Direction for the next SortBrowserColumn call: false sorts ASC, true sorts DESC. It is
    /// flipped after every sort and shared by all columns.
    /// </summary>
    public bool lDescend;

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual unsafe __Usual __AutoResize(params __Usual[] args)
    {
        // Area the browser is stretched to fill. It comes from the owner's __FormWindow when the
        // owner exposes one, otherwise from the owner itself.
        VO.BoundingBox oArea;
        if (IsAccess(__Usual.ToObject(Owner), "__FormWindow"))
            oArea = (VO.BoundingBox)__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "__FormWindow")), "CanvasArea"));
        else
            oArea = (VO.BoundingBox)__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "CanvasArea"));
        // Pins the control to 0,0 at the canvas size. SWP_NOZORDER keeps its place in the window
        // stack.
        SetWindowPos(Handle(), (void*)IntPtr.Zero, 0, 0, (Int32)oArea.Width, (Int32)oArea.Height, SWP_NOZORDER);
        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "iNotify" })]
    public virtual __Usual __NotifyChanges(params __Usual[] args)
    {
        var iNotify = args.Length >= 1 ? args[0] : __Usual._NIL;
        // Code 15 shows the control and gives it focus. Code 16 hides it, and any other code
        // changes nothing, but every call returns true.
        if (iNotify == 15)
        {
            this.Show();
            SetFocus();
        }
        else if (iNotify == 16)
        {
            this.Hide();
        }
        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual __RefreshData(params __Usual[] args)
    {
        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "uField" })]
    public virtual __Usual __RefreshField(params __Usual[] args)
    {
        __Usual uField = (args.Length) < 1 ? __Usual._NIL : args[0];
        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual __StatusOK(params __Usual[] args)
    {
        // An open cell editor that refuses to close leaves a pending edit, so the user is told
        // instead of the status being silently accepted.
        if (InEdit() && !EditClose())
            FehlerBox("§§§!EditCellSTatusOK");
        return default(solreTor.bBrowser.bDataColumn);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual AddColors(params __Usual[] args)
    {
        // Rows alternate between two pale blue brushes by record number parity. For example, RecNo
        // 3 gives 3%2 = 1 > 0 and takes the first colour, while RecNo 4 takes the second. Both
        // conditions are strings evaluated against Server.
        solreTor.bBrowser.bColorCondition oColor1 = new solreTor.bBrowser.bColorCondition(new __Usual[] { "Server:RecNo%2>0", Server, __Usual._NIL, new VO.Brush(new __Usual[] { new VO.Color(new __Usual[] { 235, 235, 255 }) }) });
        solreTor.bBrowser.bColorCondition oColor2 = new solreTor.bBrowser.bColorCondition(new __Usual[] { "Server:RecNo%2==0", Server, __Usual._NIL, new VO.Brush(new __Usual[] { new VO.Color(new __Usual[] { 221, 221, 255 }) }) });
        // Condition is the literal false, so this brush is registered but its condition never
        // holds.
        solreTor.bBrowser.bColorCondition oColor3 = new solreTor.bBrowser.bColorCondition(new __Usual[] { false, Server, __Usual._NIL, new VO.Brush(new __Usual[] { new VO.Color(new __Usual[] { 0, 0, 255 }) }) });
        xsx.__InternalSend(ColorCondition, "Add", new __Usual((object)oColor1));
        xsx.__InternalSend(ColorCondition, "Add", new __Usual((object)oColor2));
        xsx.__InternalSend(ColorCondition, "Add", new __Usual((object)oColor3));
        return default(__Usual);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual AssignBrowserColumnCaptions(params __Usual[] args)
    {
        __Array aColumns;
        int i;
        string cTableName = "";
        __Array aTempWidthArray;
        string cTempWidthString;
        __Array aFieldArray2;
        int ScanResult;

        // Servers without a FieldArray have no captions or sizes to map, so nothing is touched.
        if (!IsAccess(__Usual.ToObject(this.Server), "FieldArray"))
            return default(__Usual);

        aColumns = (__Array)ColumnOpenList;
        // The registry key uses the alternate server name when present, which keeps it consistent
        // with SaveBrowserToRegistry and createColumns.
        cTableName = XSharp.Core.Functions.AllTrim((string)IVarGet(__Usual.ToObject(Server), "name"));
        if (IsAccess(__Usual.ToObject(Server), "cAlternateServerName") && (!Empty(IVarGet(__Usual.ToObject(Server), "cAlternateServerName"))))
            cTableName = (string)IVarGet(__Usual.ToObject(Server), "cAlternateServerName");

        // Breitenwerte aus der Registry holen
        cTempWidthString = (string)psQueryRTRegString("BROWSER_WIDTH_" + cTableName, HKEY_LOCAL_MACHINE);

        // The stored string has the form "|w1|w2|…" as written by SaveBrowserToRegistry;
        // TrennString2Array turns it into the element list used below.
        aTempWidthArray = (__Array)TrennString2Array(cTempWidthString);

        aFieldArray2 = (__Array)IVarGet(__Usual.ToObject(Server), "FieldArray");

        // Stored widths are applied only when there are no more of them than open columns.
        // Otherwise aColumns[i - 1] could run past the end, and the else branch recomputes every
        // width instead.
        if (!Empty(cTempWidthString) && (Len(aTempWidthArray) <= Len(aColumns)))
        {
            // Alle Breiten in der Registry stimmen mit den Breiten der FieldArray  überein
            for (i = 1; i <= ALen(aTempWidthArray); i += 1)
            {
                // Widths are matched by position, so they rely on the column order restored from
                // BROWSER_ORDER_ in createColumns.
                IVarPut(__Usual.ToObject(aColumns[i - 1]), "Width", Val((string)aTempWidthArray[i - 1])); // :Width takes the Value from registry into account
                // the following lines makes sure that the right caption is selected
                ScanResult = ScanFieldArray((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray"), aColumns[i - 1]);
                if (ScanResult > 0 && ScanResult <= ALen((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray")))
                {
                    // Element [4] of a FieldArray row holds the caption text shown in the header.
                    IVarPut(__Usual.ToObject(aColumns[i - 1]), "Caption", ((__Array)((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray"))[ScanResult - 1])[4]);
                }

            } // for
        }
        else
        {
            // Anzahl Spaltenbreiten stimmt nicht mit Anzahl der Spalten überein:
            // automatisch einstellen der aktuellen Werte!
            for (i = 1; i <= ALen(aColumns); i += 1)
            {
                // No usable stored widths exist, so each column's width is derived from its
                // FieldArray row.
                ScanResult = ScanFieldArray(aFieldArray2, aColumns[i - 1]);
                if (ScanResult > 0 && ScanResult <= ALen(aFieldArray2))
                {
                    // caption soll im Browse-Fenster erscheinen
                    IVarPut(__Usual.ToObject(aColumns[i - 1]), "Caption", ((__Array)aFieldArray2[ScanResult - 1])[4]);
                    // Width is the larger of element [2] times 10 and the caption length times 10.
                    // For example, element [2] = 8 with caption "Name" gives Max(80, 40) = 80.
                    IVarPut(__Usual.ToObject(aColumns[i - 1]), "Width", Max(((__Array)aFieldArray2[ScanResult - 1])[2] * 10, Len(((__Array)aFieldArray2[ScanResult - 1])[4]) * 10));
                }
            } // for
        }

        ((solreTor.bBrowser.bTextStyle)CaptionView).Alignment = 1;

        try
        {
            // If Recalculate or Refresh throws, an error box is shown, but Redraw and RePaint
            // below still run.
            Recalculate();
            Refresh();
        }
        catch (Exception)
        {
            FehlerBox("BO2F");
        }
        Redraw();
        RePaint();
        return default(__Usual);
    }

    /// <summary>
    /// Finds a column's FieldArray row by comparing the upper-cased element [0] with the column's
    /// FieldName, so case does not matter. It returns the first 1-based position that matches, or 0
    /// for none or an empty array.
    /// </summary>
    private static int ScanFieldArray(__Array aFieldArray, __Usual oColumn)
    {
        for (int n = 1; n <= ALen(aFieldArray); n++)
        {
            if (__StringEquals(XSharp.Core.Functions.Upper((string)((__Array)aFieldArray[n - 1])[0]), XSharp.Core.Functions.Upper((string)IVarGet(__Usual.ToObject(oColumn), "FieldName"))))
                return n;
        }
        return 0;
    }

    public override bool CaptionClick(object oColumn)
    {
        // The sort itself is keyed by the column's FieldName, not by its caption.
        base.CaptionClick(oColumn);   // "Click-Feedback" in der Spaltenüberschrift 
        // Par1:FieldName
        SortBrowserColumn(xsx.IVarGet(oColumn, "FieldName"));
        return true;
    }

    // das Layout/Ausehen der Browser-Spalten anpassen
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual createColumns(params __Usual[] args)
    {
        // Fügt alle Spalten aus der FieldArray dem Browser in der in der Registry sortierten Reihenfolge hinzu
        __Array aColumnNameList = new __Array();
        // Field names in the order the columns are passed to Use. It stays empty when nothing is
        // stored and no field is flagged, and then Use receives no column list.
        __Array aTempOrder;
        string cTempOrder = "";

        // Reads the BROWSER_ORDER_ value written by SaveBrowserToRegistry, under the same table
        // naming rule.
        logWrite("createColumns!");
        aTempOrder = new __Array();
        if (IsAccess(__Usual.ToObject(this.Server), "FieldArray"))
        {
            string cOrderTableName = XSharp.Core.Functions.AllTrim((string)IVarGet(__Usual.ToObject(Server), "name"));
            if (IsAccess(__Usual.ToObject(Server), "cAlternateServerName") && (!Empty(IVarGet(__Usual.ToObject(Server), "cAlternateServerName"))))
                cOrderTableName = (string)IVarGet(__Usual.ToObject(Server), "cAlternateServerName");
            cTempOrder = (string)(psQueryRTRegString("BROWSER_ORDER_" + cOrderTableName, HKEY_LOCAL_MACHINE));
            if (!Empty(cTempOrder))
            {
                aTempOrder = (__Array)TrennString2Array(cTempOrder);
            }
            else
            {
                // With no stored order, only fields whose FieldArray row has more than five
                // elements and element [5] set to true are opened, in FieldArray order.
                for (var i = 1; i <= ALen((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray")); i++)
                {
                    if (ALen((__Array)((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray"))[i - 1]) > 5
                        && ((__Array)((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray"))[i - 1])[5] == true)
                    {
                        AAdd(aTempOrder, String2Symbol((string)((__Array)((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray"))[i - 1])[0]));
                    }
                } // for
            }
        }

        // Use rebuilds the browser on oServerToUse. After it runs, Server and ColumnOpenList refer
        // to the new server and its columns, which the loop below relies on.
        if (ALen(aTempOrder) > 0)
            this.Use(new __Usual((object)oServerToUse), aTempOrder);
        else
            this.Use(new __Usual((object)oServerToUse));

        if (IsAccess(__Usual.ToObject(this.Server), "FieldArray"))
        {
            // Fields whose row has more than six elements and element [6] == false get a read-only
            // column, if that column is open.
            for (int i = 1; i <= ALen((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray")); i++)
            {
                if (ALen((__Array)((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray"))[i - 1]) > 6
                    && ((__Array)((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray"))[i - 1])[6] == false)
                {
                    // is NOT Browse Element?
                    for (int n = 1; n <= ALen((__Array)ColumnOpenList); n++)
                        AAdd(aColumnNameList, IVarGet(__Usual.ToObject(((__Array)ColumnOpenList)[n - 1]), "FieldName"));
                    // The name list is appended again for every such field, but AScan returns the
                    // first match, which lies in the first copy, so the index still maps onto
                    // ColumnOpenList.
                    int ScanResult = (int)AScan(aColumnNameList, ((__Array)((__Array)IVarGet(__Usual.ToObject(Server), "FieldArray"))[i - 1])[0]);
                    if (ScanResult > 0 && ScanResult <= ALen((__Array)ColumnOpenList))
                    {
                        IVarPut(__Usual.ToObject(((__Array)ColumnOpenList)[ScanResult - 1]), "Editable", false);
                    }
                }
            } // for
        }

        // Below status 2 of the ANWSTATUS global, the whole browser is made read-only, overriding
        // per-column editability.
        if (brirevex.Functions.GetGlobal(String2Symbol("ANWSTATUS")) < 2)
            Editable = false;

        // Returns the browser itself rather than a status value.
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual DeleteRecord(params __Usual[] args)
    {
        int i;
        __Array aSelectedIDs;
        int nanswer;

        // RECIDs are collected before anything is deleted, so each record is found by its ID and
        // not by a row position that deletions could shift.
        aSelectedIDs = (__Array)this.getSelectedRecIDs();

        // The prompt shows the number of selected records. With nothing selected, it asks about 0
        // records.
        nanswer = (Int32)new VO.TextBox(new __Usual[] { this.Owner, "Datensätze löschen?", "Alle " + XSharp.Core.Functions.AllTrim(Str(ALen(aSelectedIDs))) + " Datensätze wirklich löschen?" }) { Type = MB_ICONQUESTION | MB_OKCANCEL }.Show();

        // The return value 4 leads to deletion. Only 1 returns false explicitly, and any other
        // value falls through to the default return.
        if (nanswer == 4)
        {
            // The progress dialog has a cancel button and a count equal to the number of selected
            // IDs, so Update(i, …) can report progress per record.
            dlgPSProgress progress = new dlgPSProgress(new __Usual[] { this.Owner });
            ((VO.Window)progress).Caption = "Lösche...";
            progress.Cancel = true;
            progress.Count = ALen(aSelectedIDs);
            ((VO.Window)progress).Show(3);

            // Notifications stay suspended for the whole loop, so repositioning and deleting do
            // not repaint the browser record by record.
            xsx.__InternalSend(Server, "SuspendNotification");

            for (i = 1; i <= ALen(aSelectedIDs); i++)
            {
                xsx.__InternalSend(Server, "gotoRecID", aSelectedIDs[i - 1]);
                // Each record is dropped from the selection before it is deleted, using the record
                // number it currently has.
                SelectionRemove(String2Symbol("SINGLE"), IVarGet(__Usual.ToObject(this.Server), "RECNO"));
                // A failed DeleteSQL shows the server's LastError and the loop moves on to the
                // next ID.
                if (!(bool)xsx.__InternalSend(Server, "DeleteSQL"))
                {
                    // wenn das Löschen eines Datensatzes nicht funktioniert hat, wird eine Meldung geworfen
                    FehlerBox((string)IVarGet(__Usual.ToObject(Server), "LastError"));
                }
                // Update: returns FALSE if the cancel button was pressed
                if (!(bool)((VO.Window)progress).Update(i, "Lösche..."))
                {
                    // On cancel, records already deleted stay deleted, and the requery and cleanup
                    // below still run.
                    FehlerBox("Löschvorgang abgebrochen!");
                    break;
                }
            } // for

            // Requery reloads the result set without the deleted rows before notifications resume
            // and the browser refreshes.
            xsx.__InternalSend(Server, "Requery");

            xsx.__InternalSend(Server, "ResetNotification");
            Refresh();
            SelectionRemove(String2Symbol("ALL"));
            ((VO.DialogWindow)progress).EndDialog();
        }
        else if (nanswer == 1)
            return false;
        return default(__Usual);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual DeleteRecord_DEP(params __Usual[] args)
    {
        // Without an opened server or a selection there is nothing to delete.
        if (!Used)
            return default(__Usual);

        if (SelectionRowCount == 0)
            return default(__Usual);

        if (SelectionRowCount == 1)
        {
            // For a single selected row, the server's current record is deleted after a yes/no
            // prompt.
            if (JN_BOX(Owner, "Datensatz löschen?", "Möchten Sie den Datensatz wirklich löschen?"))
            {
                xsx.__InternalSend(Server, "SuspendNotification");
                xsx.__InternalSend(Server, "DELETE");
                xsx.__InternalSend(Server, "ResetNotification");
                Refresh();
            }
        }
        else
        {
            if (SelectionRowCount > 1)
            {
                if (JN_BOX(Owner, "Datensätze löschen?", "Möchten Sie wirklich alle ausgewählten Datensätze löschen?"))
                {
                    // Walks the selection from the first row until SelectionNextRow yields 0,
                    // moving the server to each row number before deleting it.
                    int nRow = (int)SelectionFirstRow();
                    while (nRow > 0)
                    {
                        xsx.__InternalSend(Server, "GoTo", nRow);
                        this.SuspendNotification();
                        xsx.__InternalSend(Server, "DELETE");
                        nRow = (int)SelectionNextRow();
                        this.ResetNotification();
                    }
                    Refresh();
                }
            }
        }
        return default(__Usual);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual Destroy(params __Usual[] args)
    {
        // Widths and order are saved first, while the columns still exist, because base.Destroy
        // tears the browser down.
        SaveBrowserToRegistry();
        return base.Destroy();
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        var oEvent = args.Length >= 1 ? args[0] : __Usual._NIL;
        bool lCtrl;
        __Usual uRetVal = default(__Usual);

        // Installs the error block held in the ERRORBLOCK global before any event is handled.
        ErrorBlock((Codeblock)brirevex.Functions.GetGlobal(String2Symbol("ERRORBLOCK")));

        try
        {
            // ESCape zum Verlassen
            if (IVarGet(__Usual.ToObject(oEvent), "message") == WM_KEYDOWN)
            {
                // Escape closes the owner's owner, but only when that window has an ENDWindow
                // method.
                if (IVarGet(__Usual.ToObject(oEvent), "wParam") == VK_ESCAPE && IsMethod(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "owner")), "ENDWindow"))
                    xsx.__InternalSend(IVarGet(__Usual.ToObject(Owner), "owner"), "ENDWindow");
                GetKeyState(VK_SHIFT);
                // The high bit (32768) of GetKeyState is set while Ctrl is held. Ctrl combinations
                // are left to the base class and skip type-ahead search.
                lCtrl = (GetKeyState(VK_CONTROL) & 32768) != 0;

                // textbasierte Suche im Sortierindex BEGIN
                if (IsAccess(this, "Server"))
                {
                    if (lCtrl == false)
                    {
                        // Only key codes 48 through 255 extend the search string.
                        if (IVarGet(__Usual.ToObject(oEvent), "wParam") >= 48 && IVarGet(__Usual.ToObject(oEvent), "wParam") <= 255)
                        {

                            var tickcount = GetTickCount();
                            // More than 1200 ms since the last key starts a fresh search. For
                            // example, typing "M" and then "U" 500 ms later searches "MU", while
                            // "U" typed 2 s later searches just "U".
                            if ((tickcount - nLastKeyPressTime) > 1200)
                                this.cSeek = "";

                            // These three virtual key codes are mapped to Ü, Ä and Ö. Any other
                            // code is converted directly with Chr.
                            if (IVarGet(__Usual.ToObject(oEvent), "wParam") == 186)
                            {
                                cSeek += "Ü";
                            }
                            else if (IVarGet(__Usual.ToObject(oEvent), "wParam") == 222)
                            {
                                cSeek += "Ä";
                            }
                            else if (IVarGet(__Usual.ToObject(oEvent), "wParam") == 192)
                            {
                                cSeek += "Ö";
                            }
                            else
                            {
                                cSeek += XSharp.Core.Functions.Chr((uint)IVarGet(__Usual.ToObject(oEvent), "wParam"));
                            }

                            xsx.__InternalSend(Server, "suspendnotification");

                            // Umlauts are converted before the seek. The converted form is what
                            // stays in cSeek for the next keystroke.
                            cSeek = (string)convertUmlautsForSeek(cSeek);

                            // A failed seek drops the last character. For example, if "MUX" finds
                            // nothing, cSeek becomes "MU" and the next key builds on that.
                            if (!(bool)xsx.__InternalSend(Server, "seek", cSeek))
                                cSeek = SubStr(cSeek, 1, Len(cSeek) - 1);
                            xsx.__InternalSend(Server, "resetnotification");

                            // Seeks again with the possibly shortened text after notifications are
                            // active again, so the final position is announced to the browser.
                            xsx.__InternalSend(Server, "seek", cSeek);
                            nLastKeyPressTime = tickcount;
                        }
                    }
                }
            }
        }// of textbasierte Suche im Sortierindex END 
        catch (Exception e)
        {
            logWrite("psBBrowser Dispatch1 Exception aufgefangen" + e.ToString());
        }

        // The base class still receives every event, even when the search code above threw. Its
        // exceptions are logged and the return value stays at its default.
        try
        {
            uRetVal = base.Dispatch(oEvent);
        }
        catch (Exception e)
        {
            logWrite("psBBrowser Dispatch2 Exception aufgefangen" + e.ToString());
        }
        return uRetVal;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual getSelectedRecIDs(params __Usual[] args)
    {
        int nRow;
        __Array aTempSelecedIDs = new __Array();

        xsx.__InternalSend(Server, "suspendnotification");
        // SelectionFirstRow and SelectionNextRow yield row numbers and end with 0, so an empty
        // selection returns an empty array. The server is left on the last visited row.
        for (nRow = (int)SelectionFirstRow(); nRow != 0; nRow = (int)SelectionNextRow())
        {
            xsx.__InternalSend(Server, "goto", nRow);
            // Reads the RECID field of each selected row. DeleteRecord depends on this field
            // existing.
            xsx.AAdd(aTempSelecedIDs, xsx.__InternalSend(Server, "fieldget", String2Symbol("RECID")));
        }
        xsx.__InternalSend(Server, "resetnotification");
        return aTempSelecedIDs;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual getSelectedRecNos_DEPRECATED(params __Usual[] args)
    {
        int nRow;
        __Array aTempSelectionList = new __Array();

        xsx.__InternalSend(Server, "suspendnotification");
        for (nRow = (int)SelectionFirstRow(); nRow != 0; nRow = (int)SelectionNextRow())
        {
            xsx.__InternalSend(Server, "goto", nRow);
            // Collects the server's Bookmark for each selected row instead of a RECID.
            var oBookmark = xsx.IVarGet(__Usual.ToObject(Server), "Bookmark");
            xsx.AAdd(aTempSelectionList, oBookmark);
        }
        xsx.__InternalSend(Server, "resetnotification");
        return aTempSelectionList;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual PostUseInit(params __Usual[] args)
    {
        __Array aColumns;
        solreTor.bBrowser.bCompoundValue oCaption;
        uint iMax;
        VO.Font oMarlett;

        // Absolute row mode, with block selection for the right mouse button.
        this.RowMode = String2Symbol("ABSOLUTE");
        this.PropertyPut(String2Symbol("RMASELECTIONMODE"), String2Symbol("BLOCK"));
        cbOnDoubleClick = MCompile("{||}");

        // die Überschrift "Caption" wird um 80% Verbreitert (Großeres Höhenmaß für Erkennbarkeit als Button)
        CaptionHeight = Convert.ToInt32((Double)CaptionHeight + Convert.ToDouble(CaptionHeight) * 0.8);

        Editable = true;
        Recalculate();
        ToolTipMode = String2Symbol("CELL");
        EnableCaptionSortMarker(true);
        PropertyPut(String2Symbol("CAPTIONPOINTER"), new VO.CurHand());

        ((solreTor.bBrowser.bItemList)KeyCommand).Add(new __Usual[] {
            new solreTor.bBrowser.bKeyCommand(new __Usual[] { VK_DELETE, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, this, String2Symbol("DELETERECORD") })
        });

        ((solreTor.bBrowser.bItemList)KeyCommand).Add(new __Usual[] {
            new solreTor.bBrowser.bKeyCommand(new __Usual[] { VK_INSERT, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, this, String2Symbol("APPENDRECORD") })
        });

        ViewLogicAs = String2Symbol("CHECK");
        SelectionMode = String2Symbol("MULTIPLE");
        CurrentMode = String2Symbol("LINE");

        // Rows grow by 30%. For example, 20 becomes 26.
        RowHeight = Convert.ToInt32((Double)RowHeight + Convert.ToDouble(RowHeight) * 0.3);

        // Marlett font at height -9, used for the sort-marker part of every caption.
        oMarlett = new VO.Font(new __Usual[] { __Usual._NIL, -9, "Marlett" });
        Recalculate();
        // Columns only exist after Use, so this must run after Use (see the existing hint).
        EnableCaptionClick(true);  // hint: muss noch nach self:Use() stehen, da erst nach Use() über die Browser-Spalten verfügt  - 

        // 13 is the width of the sorting indicator, it is important to have it at least as wide as sort-marker size
        // 20 is chosen to make sure the text in the column seems centered
        aColumns = (__Array)ColumnList;
        iMax = ALen(aColumns);
        for (uint i = 1; i <= iMax; i++)
        {
            oCaption = new solreTor.bBrowser.bCompoundValue();
            // Each caption becomes a compound value: its text is Width - 20 wide from the left
            // edge, followed by an empty 13-wide Marlett part at x = Width - 20. For example,
            // Width 100 gives text over 0–80 and the marker over 80–93. SortBrowserColumn later
            // fills that marker part through the ValueList.
            oCaption.AddValue(new __Usual[] {
                new solreTor.bBrowser.bCompoundValue(new __Usual[] {
                    IVarGet(__Usual.ToObject(aColumns[(int)i - 1]), "Caption"),
                    new VO.Point(new __Usual[] { 0, 0 }),
                    new VO.Dimension(new __Usual[] { IVarGet(__Usual.ToObject(aColumns[(int)i - 1]), "Width") - 20, -1 })
                })
            });
            oCaption.AddValue(new __Usual[] {
                new solreTor.bBrowser.bCompoundValue(new __Usual[] { "",
                    new VO.Point(new __Usual[] { IVarGet(__Usual.ToObject(aColumns[(int)i - 1]), "Width") - 20, -1 }),
                    new VO.Dimension(new __Usual[] { 13, -1 }), __Usual._NIL, __Usual._NIL, __Usual._NIL, oMarlett
                })
            });

            // Replaces the plain caption string with the compound value, which SortBrowserColumn
            // detects through IsObject.
            IVarPut(__Usual.ToObject(aColumns[(int)i - 1]), "Caption", oCaption);
        }
        Recalculate();

        ((solreTor.bBrowser.bItemList)KeyCommand).Add(new __Usual[] {
            new solreTor.bBrowser.bKeyCommand(new __Usual[] { VK_DELETE, __Usual._NIL, true, __Usual._NIL, __Usual._NIL, this, String2Symbol("ONDELETE") })
        });

        ((solreTor.bBrowser.bItemList)KeyCommand).Add(new __Usual[] {
            new solreTor.bBrowser.bKeyCommand(new __Usual[] { VK_INSERT, __Usual._NIL, true, __Usual._NIL, __Usual._NIL, this, String2Symbol("ONINSERT") })
        });

        // AutoEdit is off, so typing does not open a cell editor and key presses reach the
        // type-ahead search in Dispatch.
        this.AutoEdit = false;
        return default(__Usual);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override bool RowSelect(params __Usual[] args)
    {

        // When the owner's owner is a DtaGeneral window with a status bar, its SELECTED pane shows
        // the current selection count.
        if (IsInstanceOf(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "owner")), "DtaGeneral"))
        {
            if (!IsNil(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "owner")), "StatusBar")))
            {
                xsx.__InternalSend(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "owner")), "StatusBar"), "SetText", "Ausgewählt: " + XSharp.Core.Functions.AllTrim(Str(SelectionRowCount, 7)), String2Symbol("SELECTED"));
            }
        }

        if (IsInstanceOf(__Usual.ToObject(Owner), "DtaGeneral"))
        {
            FehlerBox("Noch zu implementieren");
        }

        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual SaveBrowserToRegistry(params __Usual[] args)
    {
        __Array aColumns;
        solreTor.bBrowser.bDataColumn oColumn;
        string cTableName;

        // Nothing is saved for servers without a FieldArray, which matches the guards on the
        // loading side.
        if (!IsAccess(__Usual.ToObject(this.Server), "FieldArray"))
            return default(__Usual);

        if (IsAccess(this, "ColumnList"))
        {
            aColumns = (__Array)ColumnOpenList;
            string cTempWidthString1 = "|";
            string cTempWidthString2 = "|";
            int i2;
            // Columns without a FieldName are skipped in both strings, so widths and names stay
            // aligned by position. For example, NAME at width 120 and CITY at width 80 give
            // "|120|80|" and "|NAME|CITY|".
            for (i2 = 1; i2 <= Len(aColumns); i2 = i2 + 1)
            {
                oColumn = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(aColumns[i2 - 1]);
                if (!Empty(oColumn.FieldName))
                {
                    cTempWidthString1 += XSharp.Core.Functions.AllTrim(Str(((solreTor.bBrowser.bBrowserColumn)oColumn).Width)) + "|";
                    cTempWidthString2 += oColumn.FieldName + "|";
                }
            }
            cTableName = XSharp.Core.Functions.AllTrim((string)IVarGet(__Usual.ToObject(Server), "name"));
            if (IsAccess(__Usual.ToObject(this.Server), "cAlternateServerName") && (!Empty(IVarGet(__Usual.ToObject(Server), "cAlternateServerName"))))
                cTableName = (string)IVarGet(__Usual.ToObject(this.Server), "cAlternateServerName");

            // Widths and order are stored as separate values under the same table suffix. The
            // order value is read back by createColumns, and the width value by
            // AssignBrowserColumnCaptions.
            psSetRTRegString("BROWSER_WIDTH_" + cTableName, cTempWidthString1, HKEY_LOCAL_MACHINE);
            psSetRTRegString("BROWSER_ORDER_" + cTableName, cTempWidthString2, HKEY_LOCAL_MACHINE);
        }
        return default(__Usual);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual setIdealColumnWidths(params __Usual[] args)
    {
        __Array aColumns;
        aColumns = (__Array)ColumnOpenList;

        // Each open column is sized to its content, one at a time.
        for (int i = 1; i <= ALen(aColumns); i += 1)
            ResizeColumnAuto(aColumns[i - 1]);

        return default(__Usual);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "cfieldname" })]
    public virtual unsafe __Usual SortBrowserColumn(params __Usual[] args)
    {
        var cfieldname = (args.Length) < 1 ? __Usual._NIL : args[0];
        psAdoServer oServer;
        string index = "";
        __Array aColumns;

        solreTor.bBrowser.bDataColumn itActualColumn;
        int recid = 0;
        string richtung = "";

        // A missing field name or server shows an error and leaves the order unchanged.
        if (IsNil(cfieldname) || IsNil(Server))
        {
            FehlerBox("Keine Sortierung in dieser Spalte möglich.");
            return default(__Usual);
        }

        // der Names des Datenbankfelds, nach dem sortiert werden soll
        index = (string)cfieldname;

        // Shows the busy cursor while the server reorders.
        SetCursor(LoadCursor((void*)IntPtr.Zero, new __Psz((IntPtr)IDC_APPSTARTING)));

        // nach Feld RECID pruefen!
        oServer = (psAdoServer)__Usual.ToObject(this.Server);

        // An empty table has no record to restore after sorting, so the sort is refused with a
        // message.
        if (((VO.DataServer)oServer).RecCount == 0)
        {
            FehlerBox("Keine Datensätze vorhanden. Sortierung daher nicht möglich. Bitte legen Sie zunächst ein paar Datensätze an.");
            return default(__Usual);
        }

        // The current record is remembered by RECID when that field exists, otherwise by record
        // number, and is restored after OrderBy below.
        if (oServer.existiertFeld(new __Usual[] { "RECID" }))
            recid = (int)((VO.DataServer)oServer).FIELDGET(String2Symbol("RECID"));
        else
            recid = (int)((VO.DataServer)oServer).RecNo;

        if (this.lDescend)
            richtung = "DESC";
        else
            richtung = "ASC";

        // Appends the direction to the field name. For example, "NAME" with lDescend false becomes
        // "NAME ASC".
        index = index + " " + richtung;

        oServer.OrderBy(index);

        if (oServer.existiertFeld(new __Usual[] { "RECID" }))
            oServer.gotoRecID(recid);
        else
            ((VO.DataServer)oServer).GoTo(recid);
        // Flipped after sorting, so from here on lDescend describes the next click. If this call
        // sorted ASC, it is now true.
        this.lDescend = !(this.lDescend);

        // The field that was sorted on is shown in the owner's SUCHEERFOLGTNACH status bar pane.
        if (IsAccess(__Usual.ToObject(this.Owner), "StatusBar") && !IsNil(IVarGet(__Usual.ToObject(this.Owner), "statusbar")) && !IsNil(cfieldname))
        {
            xsx.__InternalSend(IVarGet(__Usual.ToObject(this.Owner), "statusbar"), "SetText", "Suchkriterium: " + cfieldname, String2Symbol("SUCHEERFOLGTNACH"));
        }

        aColumns = (__Array)ColumnList;

        uint iMax = ALen(aColumns);
        for (uint ii = 1; ii <= iMax; ii++)
        {
            if (IsObject(IVarGet(__Usual.ToObject(aColumns[(int)ii - 1]), "Caption")))
            {
                // Columns whose field differs lose their marker text. The clicked column gets "6"
                // or "5", chosen by the already flipped lDescend.
                if (__Usual.__InexactNotEquals(IVarGet(__Usual.ToObject(aColumns[(int)ii - 1]), "FieldName"), cfieldname))
                {
                    IVarPut(__Usual.ToObject(((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(aColumns[(int)ii - 1]), "Caption")), "ValueList")))[1]), "Value", "");
                }
                else if (lDescend)
                {
                    IVarPut(__Usual.ToObject(((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(aColumns[(int)ii - 1]), "Caption")), "ValueList")))[1]), "Value", "6");
                }
                else
                {
                    IVarPut(__Usual.ToObject(((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(aColumns[(int)ii - 1]), "Caption")), "ValueList")))[1]), "Value", "5");
                }

                // Caption repaint runs once for each compound caption.
                Redraw(String2Symbol("CAPTION"));
            }
        }

        for (uint i = 1; i <= iMax; i++)
        {
            itActualColumn = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(aColumns[(int)i - 1]);
            // Only the clicked column keeps highlighted caption and data. All others have their
            // sort marker reset to 0 and their highlighting removed.
            if (__Usual.__InexactNotEquals(itActualColumn.FieldName, cfieldname))
            {
                // Löschen der Sortiermarkierungen bei den anderen Spalten
                ((solreTor.bBrowser.bBrowserColumn)itActualColumn).CaptionSortMarker = 0u;
                ((solreTor.bBrowser.bBrowserColumn)itActualColumn).CaptionHighlighted = false;
                itActualColumn.DataHighlighted = false;
            }
            else
            {
                // neue Sortiermarkierung setzen
                if (lDescend)
                {
                    ((solreTor.bBrowser.bBrowserColumn)itActualColumn).CaptionSortMarker = 65536u;
                    ((solreTor.bBrowser.bBrowserColumn)itActualColumn).CaptionHighlighted = true;
                    itActualColumn.DataHighlighted = true;
                }
                else
                {
                    ((solreTor.bBrowser.bBrowserColumn)itActualColumn).CaptionSortMarker = 32768u;
                    ((solreTor.bBrowser.bBrowserColumn)itActualColumn).CaptionHighlighted = true;
                    itActualColumn.DataHighlighted = true;
                }
            }
        }
        // Captions and data are repainted, then the browser is refreshed and regains focus, so
        // type-ahead search works in the new order right away.
        this.Redraw(String2Symbol("CAPTION"));
        this.Redraw(String2Symbol("DATA"));

        this.Refresh();
        this.SetFocus();

        return default(__Usual);
    }

}
