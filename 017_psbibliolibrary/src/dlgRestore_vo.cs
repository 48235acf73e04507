/*
 * Finds backup archives matching cWildCard on Drive and sorts them newest first by the date
 * embedded in each name. If there are several, it lets the user pick one, optionally asks for
 * confirmation, and then extracts every entry of the chosen zip into Target while showing progress
 * per file. PostInit fills Drive, Target and cWildCard and sets lAlreadyExposed to "F", so the
 * first Expose starts DoRestore; DoRestore switches the flag to "T" so later repaints do not start
 * it again. While extracting, pshCancel only sets lNeedCancel, which OnFabZipProgress hands back
 * to the zip control on each callback. dlgWiederherstellenSelect_vo lists the backup names and
 * ends with the chosen item number, or 0 if the user cancels.
 */
using System;
using XSharp;
using VO;

public partial class dlgRestore_vo : DialogWindow
{
    protected FixedText oDCWork;
    protected FixedText oDCFileText;
    protected ProgressBar oDCProgressBar1;
    protected PushButton oCCpshCancel;
    protected FabZip.FabZipFileCtrl oDCFabZIPCtrl;
    public string Drive = "";
    public string Target = "";
    public string TempFile = "";
    protected bool lNeedCancel = false;
    protected string lAlreadyExposed = "";
    protected bool lDeComp = false;
    protected bool lCopying = false;
    public bool Debug = false;
    public string cWildCard = "";
    public bool lConfirmation = false;

    /// <summary>
    /// Ends the dialog with 0 on any cancel or when no backups exist, with -2 if the archive cannot
    /// be opened, and with 1 after extraction. A cancel flagged during extraction also ends with 0.
    /// </summary>
    protected virtual __Usual DoRestore(params __Usual[] args)
    {
        IntPtr bFile = IntPtr.Zero;
        string cSource = "";
        string cTarget = "";
        string cZipFile = "";
        // Set first, so any Expose triggered while messages are pumped or the selection dialog is
        // open cannot start a second restore.
        lAlreadyExposed = "T";
        __Array aFiles;
        FabTools.FabArray aFilesAll;
        int i;
        int x;
        int nError = 0;
        VOGUIClasses.Functions.GetAppObject().Exec(1);
        aFiles = XSharp.RT.Functions.Directory(Drive + cWildCard, __Usual._NIL);
        // The comparer parses characters 15 to 24 of each name as a date, so aFiles[0] is the
        // newest backup.
        aFiles = XSharp.RT.Functions.ASort(aFiles, __Usual._NIL, __Usual._NIL, new BackupDateDescending());
        // es gibt keine Sicherungsdaten, bereits fertig
        if (XSharp.RT.Functions.Empty(aFiles))
        {
            c.Functions.FehlerBox("Keine Sicherungsdaten auf dem Datenträger vorhanden.\r\nBitte wechseln.");
            lNeedCancel = true;
            EndDialog(0);
            return __Usual._NIL;
        }
        // x is a 1-based index into aFiles; without a choice it stays 1, the newest backup.
        x = 1;
        if (XSharp.RT.Functions.ALen(aFiles) > 1)
        {
            // Wenn mehr als 1 Sicherung vorhanden ist, dann Dialog zur Auswahl starten
            __Array cDat;
            dlgWiederherstellenSelect_vo dlg;
            dlg = new dlgWiederherstellenSelect_vo(this);
            cDat = XSharp.RT.Functions.ArrayCreate(XSharp.RT.Functions.ALen(aFiles));
            for (i = 1; i <= XSharp.RT.Functions.ALen(aFiles); i++)
            {
                // Column 0 of a Directory entry is the file name; cDat keeps aFiles' order, so the
                // list position chosen matches the aFiles index.
                cDat[i - 1] = ((__Array)aFiles[i - 1])[0];
            }
            XSharp.RT.Functions.Send(dlg.oDClibSicherungen, "FillUsing", cDat);
            dlg.Show(3);
            if (dlg.Result == 0)
            {
                // es wurde abgebrochen
                dlg.EndDialog();
                lNeedCancel = true;
                EndDialog();
                return __Usual._NIL;
            }
            // es wurde ein Wert gewählt
            x = (int)dlg.Result;
        }
        // Datei ist vorhangen
        cSource = (string)((__Array)aFiles[x - 1])[0];
        // Drops the extension, e.g. "name.zip" gives RAt 5 and keeps "name"; a name with no dot
        // makes the checked unsigned subtraction overflow and throw.
        cSource = XSharp.RT.Functions.SubStr(cSource, 1, checked(XSharp.Core.Functions.RAt(".", cSource) - 1u));
        cZipFile = cSource;
        // wiederherstellen aus Datei
        cZipFile = XSharp.RT.Functions.SubStr(cZipFile, 15);
        XSharp.Core.Functions.FFirst(cSource + ".zip", 0);
        XSharp.Core.Functions.FSize();
        if (lConfirmation)
        {
            if (!c.Functions.FabMessageYesNo("Möchten Sie die Sicherung vom " + cZipFile + " wiederherstellen?\r\nGleichnamige Dateien im Zielverzeichnis werden überschrieben!",
                                "Wiederherstellung", 2))
            {
                // hier soll nix eingespielt werden
                lNeedCancel = true;
                EndDialog(0);
                return __Usual._NIL;
            }
        }
        // Directory returns bare names, so Drive is prefixed again to build the full archive path.
        cTarget = Drive + cSource + ".zip";
        // The handle is used only to check that the archive can be opened and is closed straight
        // away; the zip control opens the file itself.
        if ((bFile = XSharp.Core.Functions.FOpen(cTarget)) == XSharp.Core.Functions.F_ERROR)
        {
            c.Functions.FabMessageStop("Fehler beim Öffnen der Datei.\r\nOperation abgebrochen.", "Fehler");
            nError = -2;
            EndDialog(nError);
            return __Usual._NIL;
        }
        else
        {
            XSharp.Core.Functions.FClose(bFile);
        }
        // Dekomprimieren
        lDeComp = true;
        oDCWork.TextValue = "Dekomprimiere";
        oDCFabZIPCtrl.ZipFile.FileName = cTarget;
        oDCFabZIPCtrl.ZipFile.ExtractOptions.OverWrite = true;
        oDCFabZIPCtrl.ZipFile.ExtractOptions.DirNames = true;
        oDCFabZIPCtrl.ZipFile.ExtractDir = Target;
        // Every entry name is added to FilesArg, so Extract processes the whole archive.
        aFilesAll = oDCFabZIPCtrl.ZipFile.Contents;
        for (i = 1; i <= aFilesAll.Len; i++)
        {
            cZipFile = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(aFilesAll.Get((uint)i)), "FileName");
            oDCFabZIPCtrl.ZipFile.FilesArg.Add(cZipFile);
        }
        // This file-count range is replaced by OnFabZipProgress at the first NEW event.
        oDCProgressBar1.Range = new Range(1, aFilesAll.Len);
        oDCFabZIPCtrl.ZipFile.Extract();
        if (lNeedCancel)
        {
            EndDialog(0);
        }
        else if (nError != 0)
        {
            EndDialog(nError);
        }
        else
        {
            EndDialog(1);
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Only the first Expose after PostInit, while the flag is still "F", runs DoRestore; the base
    /// class paints first, so the dialog is visible before the restore starts.
    /// </summary>
    public override __Usual Expose(params __Usual[] args)
    {
        __Usual oExposeEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        BoundingBox oBoundingBox;
        if (__Usual.ToObject(oExposeEvent) != null)
        {
            oBoundingBox = (BoundingBox)__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oExposeEvent), "ExposedArea")); // Region exposed
        }
        base.Expose(oExposeEvent);

        if (lAlreadyExposed == "F")
        {
            DoRestore();
        }
        return __Usual._NIL;
    }

    public override __Usual PostInit(params __Usual[] args)
    {
        // The second PostInit argument is taken as the wildcard searched for on Drive.
        __Usual uExtra = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
        // Target defaults to Temp dir
        Target = (string)brirevex.Functions.GetGlobal(new __Symbol("DIR_TEMP"));

        this.cWildCard = (string)uExtra;
        __Array aDrives;
        aDrives = FabTools.Functions.FabGetLogicalDrivesArray(true);
        if (!XSharp.RT.Functions.Empty(aDrives))
        {
            // wenn logische Drives zur verfügung stehen, dann zeig auf A:
            Drive = (string)((__Array)aDrives[0])[0];
        }
        lAlreadyExposed = "F";
        return __Usual._NIL;
    }


    /// <summary>
    /// Outside extraction the dialog closes at once with result 0.
    /// </summary>
    public virtual __Usual pshCancel(params __Usual[] args)
    {
        if (lDeComp || lCopying)
        {
            lNeedCancel = true;
        }
        else
        {
            this.EndDialog(0);
        }
        return __Usual._NIL;
    }


    /// <summary>
    /// Callback from the zip control: the bar shows one file in steps of 32768 bytes. For example,
    /// nSize 100000 gives Integer(3.05) = 3, so the range is 1..3; nSize 20000 gives range 1..1 and
    /// is advanced immediately. The returned lNeedCancel lets the control stop when Cancel was
    /// pressed.
    /// </summary>
    public virtual __Usual OnFabZipProgress(object oCtrl, __Symbol symEvent, string cFile, long nSize)
    {
        if (symEvent == new __Symbol("NEW"))
        {
            // decompressing
            cFile = XSharp.RT.Functions.StrTran(cFile, "/", "\\");
            oDCFileText.TextValue = cFile;
            oDCProgressBar1.Range = new Range(1, 10);
            oDCProgressBar1.UnitSize = 1;
            oDCProgressBar1.Position = 1;
            if (XSharp.RT.Functions.Integer((double)nSize / 32768) > 1)
            {
                oDCProgressBar1.Range = new Range(1, XSharp.RT.Functions.Integer((double)nSize / 32768));
            }
            else
            {
                oDCProgressBar1.Range = new Range(1, 1);
            }
            if (nSize < 32768)
            {
                oDCProgressBar1.Advance();
            }
        }
        else if (symEvent == new __Symbol("UPDATE"))
        {
            // decompressing
            oDCFileText.TextValue = cFile;
            // handling of uncorrect datafile of size of 0
            if (oDCProgressBar1.Position < XSharp.RT.Functions.IVarGet(__Usual.ToObject(oDCProgressBar1.Range), "Max"))
            {
                oDCProgressBar1.Advance();
            }
        }
        else if (symEvent == new __Symbol("END"))
        {
            // decompressing
            oDCFileText.TextValue = "";
            oDCProgressBar1.Range = new Range(1, 10);
            oDCProgressBar1.UnitSize = 1;
            oDCProgressBar1.Position = 1;
        }
        // Pumping pending events here lets a Cancel click run between callbacks, so lNeedCancel
        // can change during Extract.
        VOGUIClasses.Functions.GetAppObject().Exec(1);
        return lNeedCancel;
    }

    /// <summary>
    /// Must be called before Show, because DoRestore reads lConfirmation during the first Expose.
    /// </summary>
    public virtual __Usual SetConfirmation(params __Usual[] args)
    {
        __Usual lConfirmation = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        this.lConfirmation = (bool)lConfirmation;
        return __Usual._NIL;
    }


    /// <summary>
    /// Returns the value passed to EndDialog. GetTempFileName fills TempFile when it is empty, so
    /// the -6 branch runs only if TempFile is still empty.
    /// </summary>
    public override __Usual Show(params __Usual[] args)
    {
        string cTempFile;
        int iRes;
        if (XSharp.RT.Functions.Empty(this.TempFile))
        {
            cTempFile = System.IO.Path.GetTempFileName();
            this.TempFile = cTempFile;
        }
        if (!XSharp.RT.Functions.Empty(this.TempFile))
        {
            base.Show();
            iRes = (int)this.Result;
        }
        else
        {
            iRes = -6;
        }
        return iRes;
    }

    /// <summary>
    /// Two-argument sort block: it returns true when x's date (characters 15 to 24 of the name) is
    /// on or after y's, so ASort puts newer backups first.
    /// </summary>
    private sealed class BackupDateDescending : Codeblock
    {
        public BackupDateDescending() : base(2)
        {
        }

        public override __Usual Eval(params __Usual[] args)
        {
            __Usual x = args[0];
            __Usual y = args[1];
            return XSharp.RT.Functions.CToD(XSharp.RT.Functions.SubStr(((__Array)x)[0], 15, 10)) >= XSharp.RT.Functions.CToD(XSharp.RT.Functions.SubStr(((__Array)y)[0], 15, 10));
        }
    }
}

public partial class dlgWiederherstellenSelect_vo : dlgWindow
{
    protected ListBox oDC_libSicherungen;
    protected PushButton oCCpshOK;
    protected PushButton oCCpshAbbrechen;
    protected FixedText oDCFixedText1;

    private __Usual GetLibSicherungen()
    {
        return oDC_libSicherungen;
    }

    public virtual __Usual pshAbbrechen(params __Usual[] args)
    {
        this.EndDialog(0);

        return __Usual._NIL;
    }

    /// <summary>
    /// The selected item number becomes the dialog result, which DoRestore uses as its 1-based
    /// index into aFiles.
    /// </summary>
    public virtual __Usual pshOK(params __Usual[] args)
    {
        __Usual x;
        x = this.oDC_libSicherungen.CurrentItemNo;
        this.EndDialog(x);

        return __Usual._NIL;
    }

    /// <summary>
    /// Exposes the list box to DoRestore, which fills it with the backup names through FillUsing.
    /// </summary>
    public virtual __Usual oDClibSicherungen
    {
        get
        {
            return GetLibSicherungen();
        }
    }
}
