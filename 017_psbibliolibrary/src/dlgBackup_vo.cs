/*
 * Backs up a list of files by zipping them into a temporary archive and then copying that archive
 * block by block onto a target drive. Show builds the file list, checks that the temp file's drive
 * has room and hands the files to the zip control before showing the dialog. PostInit picks the
 * target name and drive and sets lAlreadyExposed to "F", so the first Expose starts DoBackup,
 * which ends the dialog with a result code. The lCompressing, lCopying and lNeedCancel flags are
 * shared between DoBackup, the cancel button and the zip progress handler. A cancel request
 * reaches the zip progress through OnFabZipProgress's return value.
 */
using System;
using System.Collections.Generic;
using XSharp;
using XSharp.Internal;
using VO;
using static c.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

/// <summary>
/// The dlgBackup_vo WorkClass
/// </summary>
public partial class dlgBackup_vo : DialogWindow
{
    /// <summary>
    /// Size in bytes of the copy buffer allocated in DoBackup, and the upper bound for each read
    /// and write.
    /// </summary>
    private const uint BLOCKSIZ = 32000;
    /// <summary>
    /// Compared with GetLastError after FabIsDiskReady fails, to treat the medium as unformatted
    /// rather than merely not ready.
    /// </summary>
    private const uint ERROR_GEN_FAILURE = 31;

    protected FixedText oDCWork;
    protected FixedText oDCFileText;
    protected ProgressBar oDCProgressBar1;
    protected PushButton oCCpshAbbrechen;
    protected FabZip.FabZipFileCtrl oDCfabZipCtrl;

    /// <summary>
    /// Either a string, which Show replaces with an array of paths from the owner's list view, or
    /// an array of file paths.
    /// </summary>
    public __Usual Files;
    public string Drive;
    public string Target;
    public string TempFile;
    /// <summary>
    /// Set by the cancel button or by the copy loop. It is checked after zipping and in both copy
    /// loops, and returned from OnFabZipProgress.
    /// </summary>
    protected bool lNeedCancel;
    /// <summary>
    /// String flag holding "F" or "T". Expose runs the backup only while it is "F".
    /// </summary>
    protected string lAlreadyExposed;
    /// <summary>
    /// While this or lCopying is true, pshAbbrechen only requests cancellation instead of ending
    /// the dialog.
    /// </summary>
    protected bool lCompressing;
    protected bool lCopying;
    public bool Debug;
    public bool lDeleteFiles;
    public string TargetPath;

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual DoBackup(params __Usual[] args)
    {
        int nResult = 0;
        uint nFile = 0, nCopied, nTotal, nFileSize, nBlock, nNum;
        double nDiskSize;
        IntPtr ptrSrc, ptrDest, pbyCopyBuff;
        string cFile;
        int iDriveType;
        // Collects the native strings made by String2Psz so the finally block can release them.
        List<IntPtr> aPsz = new List<IntPtr>();

        try
        {
            cFile = "";
            // GetDriveType returns 2 for a removable drive. That value decides below whether old
            // files on the target are deleted.
            iDriveType = checked((int)VOWin32APILibrary.Functions.GetDriveType(new __Psz(CompilerServices.String2Psz(Drive, aPsz))));
            oDCfabZipCtrl.ZipFile.AddOptions.DirNames = true;
            // Set before any long work, so an Expose handled while Exec(1) processes messages does
            // not start DoBackup a second time.
            lAlreadyExposed = "T";

            lCompressing = true;
            oDCWork.TextValue = "Komprimiere";
            // GetTempFileName in Show creates the file, so when Show generated the name, a file
            // usually exists here and must be erased before zipping.
            if (Core.File(TempFile))
            {
                logWrite("Backup: Alte Temp-Datei existiert - " + TempFile);
                if (!Core.FErase(TempFile))
                {
                    // Result -5 means the stale temp file could not be erased, so nothing was
                    // zipped.
                    EndDialog(-5);
                    logWrite("Konnte Datei nicht löschen!!");
                    return __Usual._NIL;
                }
            }

            // Compression runs while lCompressing is true. A cancel press during it only sets
            // lNeedCancel, which is tested right after this returns.
            oDCfabZipCtrl.ZipFile.Add();
            lCompressing = false;
            if (lNeedCancel)
            {
                logWrite("Cancel aufgerufen");
                EndDialog(0);
                // A cancelled archive is discarded.
                Core.FErase(oDCfabZipCtrl.ZipFile.FileName);
                return __Usual._NIL;
            }

            lCopying = true;
            oDCWork.TextValue = "Kopiere auf Datenträger";
            oDCFileText.TextValue = Target;
            // The progress bar switches from per-file steps to a 1..100 range for the copy phase.
            oDCProgressBar1.Range = new Range(1, 100);
            oDCProgressBar1.UnitSize = 1;
            oDCProgressBar1.Position = 1;
            logWrite("Kopiere auf Datenträger");
            logWrite("Target: " + oDCFileText.TextValue);
            logWrite("Zip ist: " + oDCfabZipCtrl.ZipFile.FileName);
            nFileSize = (uint)new FileSpec(oDCfabZipCtrl.ZipFile.FileName).Size;
            logWrite("Größe: " + RT.Str(nFileSize));

            ptrSrc = Core.FOpen(oDCfabZipCtrl.ZipFile.FileName);
            // Result -2 means the finished archive could not be opened for reading.
            if (ptrSrc == Core.F_ERROR)
            {
                EndDialog(-2);
                logWrite("BACKUP_ERROR_OPENTEMP");
                return __Usual._NIL;
            }
            // Globalen Puffer erzeugen
            pbyCopyBuff = RT.MemAlloc(BLOCKSIZ);
            //** Loop until everything is copied **
            nTotal = nFileSize;
            // Each pass checks the drive, creates the target file and copies what remains. On a
            // write failure or a "change medium" answer the pass repeats with the same remainder.
            while (nTotal > 0)
            {
                //VODispatch() Workaround (keine Threads in VO)
                VOGUIClasses.Functions.GetAppObject().Exec(1);

                // Prüfen ob Zieldatenträger verfügbar und bereit...
                //(IsDriveReady Funktioniert bei USB-Laufwerken nicht richtig.)
                if (!FabTools.Functions.FabIsDiskReady(Drive))
                {
                    logWrite("Disk nicht 'ready'");
                    // Both not-ready cases cancel the backup, with different messages.
                    if (VOWin32APILibrary.Functions.GetLastError() == ERROR_GEN_FAILURE)
                    {
                        FabMessageStop("Datenträger ist nicht formatiert.");
                        lNeedCancel = true;
                        break;
                    }
                    FabTools.Functions.FabMessageAlert("Fehler", "Datenträger ist nicht zum schreiben bereit.");
                    logWrite("Datenträger nicht zum Schreiben bereit");
                    lNeedCancel = true;
                    break;
                }
                // On a removable drive with lDeleteFiles set, the target is emptied before each
                // attempt.
                if (iDriveType == 2 && lDeleteFiles)
                {
                    FabTools.Functions.FabDeleteFiles(Target, "*.*");
                    logWrite("Lösche Files auf " + Target);
                }

                // Neuen Dateinamen erzeugen
                cFile = PathCorrect(TargetPath) + "\\Sicherung vom " + RT.DToC(RT.Today()) + " " + Core.SubStr3(Core.Time24(), 1, 2) + "." + Core.SubStr3(Core.Time24(), 4, 2) + " Uhr.zip";
                logWrite("cFile: " + cFile);
                // If a backup with this dated name exists, answering no cancels the whole backup.
                if (Core.File(cFile))
                {
                    logWrite(cFile + " existiert");
                    if (!FabMessageYesNo("Im Zielverzeichnis besteht bereits eine Sicherung von heute mit genau dieser Uhrzeit. Soll diese überschrieben werden?", "Überschreiben?", 2))
                    {
                        lNeedCancel = true;
                        break;
                    }
                }
                // PostInit sets Target to "SHERLOCK" followed by today's date from DToS.
                cFile = Target + ".zip";
                logWrite("cFile ist jetzt " + cFile);

                // Zieldatei erzeugen
                ptrDest = Core.FCreate(cFile);

                // Result -3 means the target file could not be created.
                if (ptrDest != Core.F_ERROR)
                {
                    // Datei auf der Disk kopieren
                    nDiskSize = Core.DiskFree(Drive);
                    // Remembers the bytes still to copy when this pass began, so a write error can
                    // rewind the source to the start of this pass's part.
                    nNum = nTotal;
                    // Copies blocks while free space, remaining data and no cancel request all
                    // hold.
                    while (nDiskSize > 0 && nTotal > 0 && !lNeedCancel)
                    {
                        // wird die restliche Datei nicht mehr auf den Datenträger passen?
                        if (nTotal >= nDiskSize)
                        {
                            if (!FabMessageOkCancel("Datenträger voll", "Der Speicherplatz auf dem Datenträger reicht nicht aus. Bitte wechseln...", 1))
                            {
                                // Cancel
                                lNeedCancel = true;
                            }
                            break;
                        }
                        else
                        {
                            // Kopieren
                            nBlock = (uint)Math.Min(BLOCKSIZ, Math.Min(nTotal, nDiskSize));
                            nCopied = RT.FRead3(ptrSrc, pbyCopyBuff, nBlock);

                            // Result -4 means the source archive could not be read.
                            if (Core.FError() != 0)
                            {
                                FabTools.Functions.FabMessageAlert("Kann Quelldatei nicht lesen.\r\nOperation abgebrochen.", "Fehler");
                                nResult = -4;
                                break;
                            }

                            RT.FWrite3(ptrDest, pbyCopyBuff, nCopied);
                            if (Core.FError() != 0)
                            {
                                FabTools.Functions.FabMessageAlert("Kann nicht auf den Datenträger schreiben.\r\nBitte wechseln Sie den Datenträger oder überprüfen Sie Ihre Schreibrechte.", "Fehler");
                                logWrite("Kann nicht auf den Datenträger schreiben.");
                                // Rewinds to the pass's starting point. With nFileSize 100000 and
                                // nNum 100000 the seek goes to offset 0, and the outer loop
                                // rewrites the whole part.
                                nTotal = nNum;
                                Core.FSeek3(ptrSrc, (int)(nFileSize - nNum), 0u);
                                break;
                            }

                            // Kopierte Anzahl Bytes vom gesamt abziehen
                            nTotal -= nCopied;
                            nDiskSize -= nCopied;

                            // Update progress meter
                            oDCProgressBar1.Position = FabTools.Functions.FabGetPercent(nFileSize - nTotal, nFileSize);
                            //VODispatch() Workaround (keine Threads in VO)
                            VOGUIClasses.Functions.GetAppObject().Exec(1);
                        }
                    }

                    Core.FClose(ptrDest);

                    if (nDiskSize == 0)
                    {
                        // Datenträger ist voll. Neuen Datenträger einlegen lassen und eine weitere
                        // Datei erzeugen
                        nFile += 1;
                        lNeedCancel = !FabMessageOkCancel("Der Datenträger ist voll. Bitte Datenträger #" + RT.NTrim(nFile) + "\r\nin das Laufwerk " + Drive + " einlegen.", "Kopiere", 1);
                        logWrite("Voller Datenträger");
                    }
                }
                else
                {
                    logWrite("Fehler beim Erzeugen der Datei " + cFile);
                    FabTools.Functions.FabMessageAlert("Fehler beim Erzeugen der Datei.\r\nBitte entfernen Sie den Datenträger.", "Fehler");
                    nResult = -3;
                    break;
                }
                // Otherwise the outer loop continues until nTotal reaches 0.
                if (lNeedCancel || nResult != 0)
                {
                    break;
                }
            }

            // Aufräumen....
            Core.FClose(ptrSrc);
            lCopying = false;
            // The temp archive is erased whether the copy succeeded, failed or was cancelled.
            Core.FErase(oDCfabZipCtrl.ZipFile.FileName);
            RT.MemFree(pbyCopyBuff);
            // Dialog results: 0 for cancel, a negative code for an error, 1 for success.
            if (lNeedCancel)
            {
                EndDialog(0);
            }
            else if (nResult != 0)
            {
                logWrite("Backup-Error");
                EndDialog(nResult);
            }
            else
            {
                logWrite("Backup-Success");
                EndDialog(1);
            }
        }
        finally
        {
            // Runs on every exit path, including the early returns.
            CompilerServices.String2PszRelease(aPsz);
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oExposeEvent" })]
    public override __Usual Expose(params __Usual[] args)
    {
        __Usual oExposeEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        base.Expose(oExposeEvent);

        // Starts the backup on the first Expose after PostInit. DoBackup sets the flag to "T" at
        // once.
        if (lAlreadyExposed == "F")
        {
            DoBackup();
        }

        return __Usual._NIL;
    }

    public virtual __Usual OnFabZipProgress(object oCtrl, __Symbol symEvent, string cFile, long nSize)
    {
        // On NEW, the bar gets one step per 32768 bytes. For example, nSize 100000 gives range
        // 1..3, and nSize 20000 gives range 1..1 with one Advance so the bar shows full.
        if (symEvent == new __Symbol("NEW"))
        {
            cFile = RT.StrTran(cFile, "/", "\\");
            oDCFileText.TextValue = cFile;
            oDCProgressBar1.Range = new Range(1, 10);
            oDCProgressBar1.UnitSize = 1;
            oDCProgressBar1.Position = 1;

            if (nSize / 32768 > 1)
            {
                oDCProgressBar1.Range = new Range(1, nSize / 32768);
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
            // Advances only while below the range's Max, so extra updates do not overrun the bar.
            if (oDCProgressBar1.Position < RT.IVarGet(__Usual.ToObject(oDCProgressBar1.Range), "Max"))
            {
                oDCProgressBar1.Advance();
            }
        }
        else if (symEvent == new __Symbol("END"))
        {
            oDCFileText.TextValue = "";
            oDCProgressBar1.Range = new Range(1, 10);
            oDCProgressBar1.UnitSize = 1;
            oDCProgressBar1.Position = 1;
        }
        // Processes pending messages so the cancel button can respond during compression.
        VOGUIClasses.Functions.GetAppObject().Exec(1);
        // Hands the cancel request back to the caller of this handler.
        return lNeedCancel;
    }

    [ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
    public override __Usual PostInit(params __Usual[] args)
    {
        Target = "SHERLOCK" + RT.DToS(RT.Today());
        __Array files = FabTools.Functions.FabGetLogicalDrivesArray(true);
        if (!RT.Empty(files))
        {
            // Drive is the first element of the first entry returned by FabGetLogicalDrivesArray.
            // When that array is empty, Drive is left unchanged.
            Drive = (string)((__Array)files[0])[0];
        }
        lAlreadyExposed = "F";
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshAbbrechen(params __Usual[] args)
    {
        // During work, cancellation is only flagged so DoBackup can stop and clean up. Otherwise
        // the dialog closes at once.
        if (lCompressing || lCopying)
        {
            lNeedCancel = true;
        }
        else
        {
            EndDialog(0);
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "nMode" })]
    public override __Usual Show(params __Usual[] args)
    {
        __Usual nMode = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        uint i, nSize;
        FileSpec oFileSpec;
        int nRet = 0;
        logWrite("Starte dlgBackup:Show()");
        // GetTempFileName creates an empty file and returns its full path.
        if (RT.Empty(TempFile))
        {
            string tmpFileName = System.IO.Path.GetTempFileName();
            TempFile = tmpFileName;
            logWrite("self:TempFile=" + tmpFileName);
        }

        if (!RT.Empty(TempFile))
        {
            logWrite("self:tempfile nicht leer");
            oDCfabZipCtrl.ZipFile.FileName = TempFile;
            // A string in Files means the list is rebuilt from the owner's database list view:
            // DATADIR plus "\datenbanken\" plus each item's LVCDATENBANK text.
            if (RT.IsString(Files))
            {
                logWrite("self:Files=" + Files);

                Files = new __Array();
                __Usual oLivSaveDatenbanken = RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(Owner), "oTPdlgSicherungTab1_vo")), "odcLivSaveDatenbanken");
                // List view items are counted from 1 here.
                for (i = 1; (__Usual)i <= RT.IVarGet(__Usual.ToObject(oLivSaveDatenbanken), "ItemCount"); i++)
                {
                    ListViewItem oLVI = (ListViewItem)__Usual.ToObject(RT.Send(oLivSaveDatenbanken, "GetItemAttributes", i));
                    logWrite("DataDir: " + brirevex.Functions.GetGlobal(new __Symbol("DATADIR")));
                    RT.AAdd((__Array)Files, PathCorrect(brirevex.Functions.GetGlobal(new __Symbol("DATADIR"))) + "\\datenbanken\\" + oLVI.GetText(new __Symbol("LVCDATENBANK")));
                }
                logWrite("Array1 ist: " + brirevex.Functions.Array2String(Files, "; "));
            }
            nSize = 0;
            // Sums the source sizes as an estimate of the archive size.
            for (i = 1; i <= RT.ALen((__Array)Files); i++)
            {
                oFileSpec = new FileSpec(((__Array)Files)[(int)i - 1]);
                nSize += (uint)oFileSpec.Size;
            }
            FileSpec oTempFileSpec = new FileSpec(TempFile);
            string cDrive = (string)oTempFileSpec.Drive;
            // Passt der zukünftige Temp-File auf Laufwerk C noch drauf?
            // Annahme: Schlimmstenfalls wird der Speicherplatz nahezu gleich groß sein...
            if (Core.DiskFree(cDrive) >= nSize + 60000)
            {
                logWrite("Übergebe Dateiliste an FabZipCtrl");

                for (i = 1; i <= RT.ALen((__Array)Files); i++)
                {
                    oDCfabZipCtrl.ZipFile.FilesArg.Add((string)((__Array)Files)[(int)i - 1]);
                }

                logWrite("Array2 ist: " + brirevex.Functions.Array2String(Files, "; "));

                // Result after base.Show is the code DoBackup passed to EndDialog. Show returns
                // it, or -1 when space is short.
                base.Show(nMode);
                nRet = (int)Result;
            }
            else
            {
                logWrite("Nicht genügend Speicherplatz für die temporäre Datei");
                FabTools.Functions.FabMessageAlert("Nicht genügend Speicherplatz für die temporäre Datei.", "Fehler");
                nRet = -1;
            }
        }
        else
        {
            nRet = -1;
        }

        return nRet;
    }
}
