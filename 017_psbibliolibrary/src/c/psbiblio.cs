/*
 * Shared helpers and declarations for the library application. Settings are read from and written
 * to the LOCAL_MACHINE section of an INI file whose path sits in the global PSBIBLIO_LOKAL_INI,
 * and each accessor opens its own IniFile. Other helpers trim paths, derive printer-file names and
 * open a print job that takes its preview temp path from the global DIR_TEMP. The two thread
 * functions run fixed or flag-driven loops, and the RFID loop is controlled through the EXITTHREAD
 * global. A list view sort callback, Win32-layout structs, delegates and dialog classes that only
 * declare control fields complete the file.
 */
using System;

namespace c
{
    public static partial class Functions
    {
        public static string AppName = "PS-BIBLIO 5.0";

        /// <summary>
        /// Three date-matching choices, kept in this order as a runtime array wrapped in a usual.
        /// </summary>
        public static XSharp.__Usual comboDate = new XSharp.__Array(new XSharp.__Usual[] { "exakt", "ab", "bis" });
        public static int Codelaenge = 18;
        public static int Codetrennung = 3;
        /// <summary>
        /// Eighteen field captions in the order listed; the last two entries break the otherwise
        /// alphabetical run.
        /// </summary>
        public static XSharp.__Usual ComboFeldSuche = new XSharp.__Array(new XSharp.__Usual[] {
            "Anmeldung",
            "Bemerkung",
            "e-Mail",
            "Frequenz",
            "Geburtsdatum",
            "Geschlecht",
            "Gesperrt",
            "Jahresgebühr bezahlt",
            "Leihstatus",
            "Letzte Ausleihe",
            "Nationalität",
            "Offene Gebühren",
            "Ort",
            "PLZ",
            "Straße",
            "Titel",
            "Mobil / Fax",
            "Telefon" });

        /// <summary>
        /// Returns a logic that is true only when FFirst, given the trimmed path and attribute mask
        /// 16, reports a match.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "cPath" })]
        public static XSharp.__Usual IsDir(params XSharp.__Usual[] args)
        {
            // Following the Clipper convention, a missing argument arrives as NIL instead of
            // raising an error.
            XSharp.__Usual cPath = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;
            bool lRetu = false;

            if (XSharp.Core.Functions.FFirst(XSharp.Core.Functions.AllTrim((string)cPath), 16u))
            {
                lRetu = true;
            }
            return lRetu;
        }

        /// <summary>
        /// Trims the path and removes at most one trailing backslash. For example, " C:\Daten\ "
        /// becomes "C:\Daten". A path ending in two backslashes keeps one of them.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "cOldPfad" })]
        public static string PathCorrect(params XSharp.__Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            XSharp.__Usual cOldPfad = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
            try
            {
                cOldPfad = XSharp.Core.Functions.AllTrim((string)cOldPfad);
                // The length is taken after trimming, so SubStr with nLength - 1 drops exactly the
                // final backslash.
                int nLength = (int)XSharp.RT.Functions.Len(cOldPfad);
                if (XSharp.Core.Functions.Right((string)cOldPfad, 1u) == "\\")
                {
                    return XSharp.RT.Functions.SubStr(cOldPfad, 1, nLength - 1);
                }
                return (string)cOldPfad;
            }
            finally
            {
                // The trimmed value is written back for a caller that passed by reference, but the
                // trailing backslash is still present in that value, because only the return value
                // is shortened.
                if (nArgs >= 1)
                {
                    args[0] = cOldPfad;
                }
            }
        }

        /// <summary>
        /// Reads integer key cSubKey from the LOCAL_MACHINE section. A new IniFile is built from
        /// the global path on every call, so this works only after PSBIBLIO_LOKAL_INI has been set.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "cSubKey", "nVisibility" })]
        public static XSharp.__Usual psQueryRTRegInt(params XSharp.__Usual[] args)
        {
            XSharp.__Usual cSubKey = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;
            IniFile oINI;
            XSharp.__Usual nWert;

            oINI = new IniFile(brirevex.Functions.GetGlobal(new XSharp.__Symbol("PSBIBLIO_LOKAL_INI")));
            nWert = oINI.GetInt("LOCAL_MACHINE", cSubKey);

            return nWert;
        }

        /// <summary>
        /// Same lookup as psQueryRTRegInt, but reads a string and trims it, so padding added when
        /// the file is edited by hand is removed on read.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "cSubKey", "nVisibility" })]
        public static XSharp.__Usual psQueryRTRegString(params XSharp.__Usual[] args)
        {
            XSharp.__Usual cSubKey = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;
            IniFile oINI;
            string cWert;

            oINI = new IniFile(brirevex.Functions.GetGlobal(new XSharp.__Symbol("PSBIBLIO_LOKAL_INI")));
            cWert = (string)oINI.GetString("LOCAL_MACHINE", cSubKey);

            return XSharp.Core.Functions.AllTrim(cWert);
        }

        /// <summary>
        /// Writes nContent under cSubKey in the LOCAL_MACHINE section of the same INI file and
        /// returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "cSubKey", "nContent", "nVisibility" })]
        public static XSharp.__Usual psSetRTRegInt(params XSharp.__Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            XSharp.__Usual cSubKey = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
            XSharp.__Usual nContent = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;
            IniFile oINI;

            oINI = new IniFile(brirevex.Functions.GetGlobal(new XSharp.__Symbol("PSBIBLIO_LOKAL_INI")));
            oINI.WriteInt("LOCAL_MACHINE", cSubKey, nContent);

            return XSharp.__Usual._NIL;
        }

        /// <summary>
        /// Trims the content before writing, which matches the trimming psQueryRTRegString applies
        /// when reading.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "cSubKey", "cContent", "nVisibility" })]
        public static XSharp.__Usual psSetRTRegString(params XSharp.__Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            XSharp.__Usual cSubKey = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
            XSharp.__Usual cContent = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;
            IniFile oINI;

            oINI = new IniFile(brirevex.Functions.GetGlobal(new XSharp.__Symbol("PSBIBLIO_LOKAL_INI")));
            oINI.WriteString("LOCAL_MACHINE", cSubKey, XSharp.Core.Functions.AllTrim((string)cContent));

            return XSharp.__Usual._NIL;
        }

        public static void fh()
        {
        }

        public static void fi()
        {
        }

        /// <summary>
        /// Replaces the last character of the trimmed name with "p". For example, "liste.lst"
        /// becomes "liste.lsp". An empty or null name yields just "p", because Math.Max keeps the
        /// SubStr length at 0.
        /// </summary>
        public static XSharp.__Usual ps_LlGetPrinterFile(string cFile)
        {
            string cTrimmed = XSharp.Core.Functions.AllTrim(cFile) ?? "";
            string cPfadKomplett = XSharp.RT.Functions.SubStr(cTrimmed, 1, Math.Max(0, cTrimmed.Length - 1)) + "p";
            return cPfadKomplett;
        }

        /// <summary>
        /// Opens a print job for the given language, applies two numeric options and sets the
        /// preview temp directory. The job handle is returned, and the caller owns it.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "nLanguage" })]
        public static XSharp.__Usual ps_LlJobOpen(params XSharp.__Usual[] args)
        {
            XSharp.__Usual nLanguage = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;
            int hLlJob;
            string cLocalPath = "";

            // Every later call is made on this handle, so the job must be opened before any option
            // is set.
            hLlJob = LlJobOpen((int)nLanguage);

            LlSetOptionString(hLlJob, 44, "LL_LICENSING_INFO_PLACEHOLDER");

            LlSetOption(hLlJob, 100, 1);

            // The preview temp directory comes from the DIR_TEMP global and is also written to the
            // log so it can be checked later.
            cLocalPath = (string)brirevex.Functions.GetGlobal(new XSharp.__Symbol("DIR_TEMP"));

            LlPreviewSetTempPath(hLlJob, cLocalPath); // Preview temp path

            logWrite("LL Preview Temp Path: " + cLocalPath);

            return hLlJob;
        }

        /// <summary>
        /// Passing null for the last argument of MoveToEx means the previous current position is
        /// not reported back.
        /// </summary>
        public static unsafe XSharp.__Usual MoveTo(void* hWnd, int x, int y)
        {
            return VOWin32APILibrary.Functions.MoveToEx(hWnd, x, y, null);
        }

        /// <summary>
        /// Moves all four edges of the rectangle in place. For example, {left 10, top 20, right 50,
        /// bottom 60} shifted by x=5, y=-3 becomes {15, 17, 55, 57}. The sums are computed as
        /// usuals and then cast back to int.
        /// </summary>
        public static unsafe XSharp.__Usual ShiftRect(VO._winRECT* lprect, XSharp.__Usual x, XSharp.__Usual y)
        {
            lprect->top = (int)((XSharp.__Usual)lprect->top + y);
            lprect->bottom = (int)((XSharp.__Usual)lprect->bottom + y);
            lprect->left = (int)((XSharp.__Usual)lprect->left + x);
            lprect->right = (int)((XSharp.__Usual)lprect->right + x);

            return XSharp.__Usual._NIL;
        }
    }

    internal static class StringHelper
    {
        /// <summary>
        /// Returns at most 40 characters of the value's string form. For an array, the ADimPic
        /// dimension picture and a fixed note are appended, so the result can exceed 40 characters.
        /// </summary>
        internal static string LString(XSharp.__Usual x)
        {
            string c = "";
            try
            {
                c = XSharp.Core.Functions.Left(XSharp.RT.Functions._AsString(x), 40u);
                if (x.IsArray)
                {
                    c += " " + XSharp.RT.Functions.ADimPic((XSharp.__Array)x);
                    c += " APageCount() NOT IMPLEMENTET UNDER VO 2.x";
                }
            }
            catch (Exception)
            {
                // Any exception thrown while converting replaces the whole result with this marker
                // text.
                c = "oErrorCheck";
            }

            return c;
        }
    }

    /// <summary>
    /// Resource IDs only need to be distinct within one dialog, so values such as 100 to 103 recur
    /// under different dialog prefixes.
    /// </summary>
    internal static class SearchDialogDefines
    {
        internal const int DLGLISTVIEW_VO_PSHOK = 100;
        internal const int DLGLISTVIEW_VO_PSHABBRECHEN = 101;
        internal const int DLGLISTVIEW_VO_LISTVIEW = 102;
        internal const int DLGMEDIUMSUCHEN_VO_SLEMNUMMER = 101;
        internal const int DLGMEDIUMSUCHEN_VO_TXT1 = 100;
        internal const int DLGMEDIUMSUCHEN_VO_TXT2 = 104;
        internal const int DLGMEDIUMSUCHEN_VO_FIXCAPTION = 105;
        internal const int DLGMEDIUMSUCHEN_VO_FIXBESCHREIBUNG = 106;
        internal const int DLGMEDIUMSUCHEN_VO_ICOMEDIEN = 107;
        internal const int DLGMEDIUMSUCHEN_VO_PSHOK = 102;
        internal const int DLGMEDIUMSUCHEN_VO_PSHABBRECHEN = 103;
        internal const int DLGSWORT_VO_SLESWORT = 100;
        internal const int DLGSWORT_VO_PSHHINZUFUEGEN = 101;
        internal const int DLGSWORT_VO_PSHERWEITERT = 102;
        internal const int DLGSWORT_VO_PSHSCHLIESSEN = 103;
        internal const int DLGSWORT_CHOICE_DBBCITY = 100;
        internal const int DLGSWORT_VO_BRWSWORT = 104;
        internal const int DLGSWORT_VO_PSHLOESCHEN = 105;
        internal const int DLGSWORT_VO_FIXWHITESPACE = 106;
        internal const int DLGSWORT_VO_FIXCAPTION = 107;
        internal const int DLGSWORT_VO_FIXBESCHREIBUNG = 108;
        internal const int DLGSWORT_VO_GRPLISTE = 109;

        /// <summary>
        /// Writes the thread number to the debug output once per second, 100 times (about 100
        /// seconds), and then ends the VO thread. Because the cast is checked, a negative nThread
        /// throws instead of wrapping around.
        /// </summary>
        internal static unsafe uint __ThreadFunc(_THREADDATA* pTData)
        {
            uint dwtmp, dw;

            dwtmp = checked((uint)pTData->nThread);

            for (dw = 1u; dw <= 100u; dw++)
            {
                XSharp.Core.Functions._DebOut32("Thread " + XSharp.RT.Functions.NTrim(dwtmp));
                VOWin32APILibrary.Functions.Sleep(1000u);
            }
            XSharp.VO.Functions.ExitVOThread(0);

            return 0u;
        }
    }

    internal static class RfidDefines
    {
        internal const int EM_BENUTZER = 1;
        internal const int EM_MEDIUM = 2;
        internal const int PANRFIDINFO_FIXANZAHL = 100;
        internal const int PANRFIDINFO_FIXSTATUS = 101;
        internal const int PANRFIDINFO_PSHVERBUCHEN = 102;

        /// <summary>
        /// Polls oInfo.Timer every 200 ms until EXITTHREAD becomes true. The global PANRFIDINFO
        /// must hold a panRFIDInfo before this thread starts.
        /// </summary>
        internal static unsafe uint __RFIDReadThreadFunc(_THREADDATA* pTData)
        {
            panRFIDInfo oInfo = (panRFIDInfo)XSharp.__Usual.ToObject(brirevex.Functions.GetGlobal(new XSharp.__Symbol("PANRFIDINFO")));

            // The flag is reset to false on entry, so a stop request made before the thread starts
            // is overwritten. Stopping therefore requires setting EXITTHREAD to true after this
            // line has run.
            brirevex.Functions.AddGlobal(new XSharp.__Symbol("EXITTHREAD"), false);
            while (!(bool)brirevex.Functions.GetGlobal(new XSharp.__Symbol("EXITTHREAD")))
            {
                oInfo.Timer();
                VOWin32APILibrary.Functions.Sleep(200u);
            }
            XSharp.VO.Functions.ExitVOThread(0);

            return 0u;
        }
    }

    internal static class ListViewSortFunctions
    {
        /// <summary>
        /// Sort callback in which lParam1 and lParam2 are 1-based item keys. For example, lParam1 =
        /// 3 reads __ValueList[2] of the current sort column. The result of SortRule is returned as
        /// is.
        /// </summary>
        internal static int ListView_CompareColumnValues(int lParam1, int lParam2, int lHandle)
        {
            FastSortListView oCtrl = (FastSortListView)VOGUIClasses.Functions.__WCGetControlByHandle(lHandle);

            if (oCtrl != null)
            {
                XSharp.__Usual uValue1 = oCtrl.oSortColumn.__ValueList[lParam1 - 1];
                XSharp.__Usual uValue2 = oCtrl.oSortColumn.__ValueList[lParam2 - 1];
                return (int)oCtrl.SortRule(uValue1, uValue2);
            }

            // If the handle does not resolve to a control, the two items are reported as equal.
            return 0;
        }
    }
}

/// <summary>
/// This class and the five empty psAdoServer subclasses after it add no members, so all of their
/// behavior is inherited.
/// </summary>
public class dbLizenz : psAdoServer
{
}

public class dbClient : psAdoServer
{
}

public class dbGazetten : psAdoServer
{
}

public class dbBAblage : psAdoServer
{
}

public class dbMAblage : psAdoServer
{
}

public class dbAntolin : psAdoServer
{
}

/// <summary>
/// Field order and sizes must match the Win32 ANSI DEVMODE layout. The total is 32 + 4×2 + 4 + 13×2
/// + 32 + 2 + 5×4 = 124 bytes, which agrees with the VoStruct size. Reordering or resizing any
/// field breaks interop.
/// </summary>
[XSharp.Internal.VoStruct(124, 4)]
public unsafe struct DEVMODEA
{
    public fixed byte dmDeviceName[32];
    public ushort dmSpecVersion;
    public ushort dmDriverVersion;
    public ushort dmSize;
    public ushort dmDriverExtra;
    public int dmFields;
    public short dmOrientation;
    public short dmPaperSize;
    public short dmPaperLength;
    public short dmPaperWidth;
    public short dmScale;
    public short dmCopies;
    public short dmDefaultSource;
    public short dmPrintQuality;
    public short dmColor;
    public short dmDuplex;
    public short dmYResolution;
    public short dmTTOption;
    public short dmCollate;
    public fixed byte dmFormName[32];
    public ushort dmUnusedPadding;
    public int dmBitsPerPel;
    public int dmPelsWidth;
    public int dmPelsHeight;
    public int dmDisplayFlags;
    public int dmDisplayFrequency;
}

/// <summary>
/// Variable-argument delegate using the Clipper convention; it returns a logic.
/// </summary>
public delegate bool ExitCAPaint_delegate(params XSharp.__Usual[] args);

/// <summary>
/// Its signature matches ListView_CompareColumnValues, so that method can be wrapped as the sort
/// callback.
/// </summary>
public delegate int ListView_CompareColumnValues_delegate(int lParam1, int lParam2, int lHandle);

/// <summary>
/// The declared 4-byte size matches a single 32-bit pointer.
/// </summary>
[XSharp.Internal.VoStruct(4, 4)]
public unsafe struct MedienDownloadParams
{
    public void* CountControl;
}

/// <summary>
/// Four ints totalling 16 bytes, in the same order as the Win32 RECT.
/// </summary>
[XSharp.Internal.VoStruct(16, 4)]
public struct RECT
{
    /// <summary>
    /// Specifies the x-coordinate of the upper-left corner of the rectangle.
    /// </summary>
    public int left;

    /// <summary>
    /// Specifies the y-coordinate of the upper-left corner of the rectangle.
    /// </summary>
    public int top;

    /// <summary>
    /// Specifies the x-coordinate of the lower-right corner of the rectangle.
    /// </summary>
    public int right;

    /// <summary>
    /// Specifies the y-coordinate of the lower-right corner of the rectangle.
    /// </summary>
    public int bottom;
}

public class StdDataWindow : VO.DataWindow
{
    /// <summary>
    /// Owning SDI window; the shown code never assigns it.
    /// </summary>
    protected StandardSDIWindow oOwner;
}

[XSharp.Internal.VoStruct(4, 4)]
public struct _THREADDATA
{
    /// <summary>
    /// Thread number that __ThreadFunc prints, read through a pointer to this struct.
    /// </summary>
    public int nThread;
}

/// <summary>
/// Both delegates match the thread-function signature, a _THREADDATA pointer in and a uint exit
/// code out.
/// </summary>
public unsafe delegate uint __RFIDReadThreadFunc2_delegate(_THREADDATA* pTData);

public unsafe delegate uint __RFIDReadThreadFunc_delegate(_THREADDATA* pTData);

[XSharp.Internal.VoStruct(4, 4)]
public unsafe struct _winITEMIDLIST
{
    /// <summary>
    /// Pointer to the first item ID of the list.
    /// </summary>
    public _winSHITEMID* mkid;
}

[XSharp.Internal.VoStruct(1, 1)]
public struct _winSHITEMID
{
    /// <summary>
    /// One byte with alignment 1, so the layout adds no padding.
    /// </summary>
    public byte mkid;
}

public class dlgBenutzerSuchen_vo : dlgStandard
{
    /// <summary>
    /// Only control fields are declared here; this class defines no behavior.
    /// </summary>
    public VO.FixedText oDCtxt1;
    public sleEndeNachPictureVoll oDCsleBNummer;
    public VO.PushButton oCCpshOK;
    public VO.PushButton oCCpshAbbrechen;
    public VO.FixedText oDCtxt2;
    public VO.FixedText oDCfixCaption;
    public VO.FixedText oDCfixBeschreibung;
    public VO.FixedBitmap oDCFixedBitmap1;
}

public partial class dlgDrucken_vo : dlgStandard
{
    /// <summary>
    /// Fields for the print dialog controls, including a ccImage preview.
    /// </summary>
    public VO.ListBox oDClstVorlagen;
    public VO.RadioButton oCCrdbListen;
    public VO.RadioButton oCCrdbEtiketten;
    public VO.PushButton oCCpshLoeschen;
    public VO.PushButton oCCpshNeu;
    public VO.PushButton oCCpshBearbeiten;
    public ccImage oDCcusPreview;
    public VO.PushButton oCCpshDrucken;
    public VO.PushButton oCCpshAbbrechen;
    public VO.FixedText oDCtxt1;
    public VO.FixedText oDCfixHeadline;
    public VO.FixedText oDCfixBeschreibung;
    public VO.GroupBox oDCfrm1;
    public VO.FixedText oDCfixFilter;
}

public partial class dlgErrorHandler_vo : VO.DialogWindow
{
    /// <summary>
    /// The error dialog's controls are protected, so only this class and its subclasses can reach
    /// them.
    /// </summary>
    protected VO.PushButton oCCpshView;
    protected VO.PushButton oCCpshIgnore;
    protected VO.PushButton oCCpshRetry;
    protected VO.PushButton oCCpshCancel;
    protected VO.PushButton oCCpshPrint;
    protected VO.PushButton oCCpshOsCode;
    protected VO.PushButton oCCpshNetwork;
    protected VO.ListBox oDClstStack;
    protected VO.FixedText oDCtxtNetUser;
    protected VO.FixedText oDCtxtNetVersion;
    protected VO.GroupBox oDCgrpErrorMain;
    protected VO.FixedText oDCtxtMeldung;
    protected VO.FixedIcon oDCicoApp;
    protected VO.FixedText oDCtxtAppVer;
    protected VO.FixedText oDCtxtDateTxt;
    protected VO.FixedText oDCtxtDateTime;
    protected VO.FixedText oDCtxtAppVerDatum;
    protected VO.FixedText oDCtxtLogFile;
    protected VO.GroupBox oDCgrpWorkstation;
    protected VO.FixedText oDCtxtGenCode;
    protected VO.FixedText oDCtxtSeverity;
    protected VO.FixedText oDCtxtSubSystem;
    protected VO.FixedText oDCtxtArbeitsstation;
    protected VO.FixedText oDCtxtSubCode;
    protected VO.FixedText oDCtxtNetzwerk;
    protected VO.FixedText oDCtxtFuncSym;
    protected VO.FixedText oDCtxtDescriptionTxt;
    protected VO.FixedText oDCtxtDescription;
    protected VO.FixedText oDCtxtFileName;
    protected VO.FixedText oDCtxtCanRetry;
    protected VO.FixedText oDCtxtOperation;
    protected VO.FixedText oDCtxtFileHandle;
    protected VO.FixedText oDCtxtOsCode;
    protected VO.FixedText oDCtxtArgumentsTxt;
    protected VO.FixedText oDCtxtArgNum;
    protected VO.FixedText oDCtxtArgNum2;
    protected VO.FixedText oDCtxtArgTypeIs;
    protected VO.FixedText oDCtxtArgTypeReq;
    protected VO.FixedText oDCtxtMaxSize;
    protected VO.FixedText oDCtxtCanSubstitute;
    protected VO.FixedText oDCtxtMethodSelf;
    protected VO.FixedText oDCfixwhite;
    protected VO.FixedText oDCfixCaption;
    protected VO.FixedText oDCfixBeschreibung;
    protected VO.PushButton oCCpshDetails;
}

public class dlgFilter_vo : dlgStandard
{
    /// <summary>
    /// Field, operator and value combos plus an and/or combo feed the filter dialog, and the filter
    /// text is shown in a multi-line edit.
    /// </summary>
    public cmbSelnovio oDCcmbFeld1;
    public VO.FixedText oDCtxtOperatoren;
    public cmbSelnovio oDCcmbOp1;
    public cmbSelnovio oDCcmbFeld1_Suche;
    public cmbSelnovio oDCcmbUndOder;
    public VO.PushButton oCCpshFilter;
    public mleStandard oDCmleFilter;
    public VO.PushButton oCCpshLeeren;
    public VO.PushButton oCCpshNurSelektierte;
    public VO.PushButton oCCpshSetzen;
    public VO.PushButton oCCpshClose;
    public VO.FixedText oDCtxtFelder;
    public VO.FixedText oDCtxtWert;
    public VO.FixedText oDCtxtUndOder;
    public VO.FixedText oDCtxtFilter;
    public VO.GroupBox oDCfrm1;
    public VO.GroupBox oDCfrm2;
    public VO.FixedText oDCtxt5;
    public VO.FixedText oDCtxt6;
    public VO.FixedText oDCtxt7;
    public VO.FixedBitmap oDCFixedBitmap1;
}

public class dlgGebuehrenProtokoll_vo : dlgStandard
{
    /// <summary>
    /// Fee-log dialog built from a list view and three buttons.
    /// </summary>
    protected VO.ListView oDClivGebuehren;
    protected VO.PushButton oCCpshDelete;
    protected VO.PushButton oCCpshDetails;
    protected VO.PushButton oCCpshOK;
    protected VO.FixedText oDCFixedText1;
}

public class dlgKonto_vo : dlgStandard
{
    /// <summary>
    /// Account dialog controls, including the payment edit and the annual-fee checkbox.
    /// </summary>
    protected sleSelnovio oDCsleEinzahlung;
    protected VO.CheckBox oDCchkJahresgebuehr;
    protected VO.PushButton oCCpshOK;
    protected VO.PushButton oCCpshAbbrechen;
    protected VO.PushButton oCCpshProtokoll;
    protected VO.FixedText oDCfixBenutzer;
    protected VO.FixedText oDCfixKontostand;
    protected VO.FixedText oDCfixEinzahlung;
    protected VO.FixedText oDCtxtWaehrung1;
    protected VO.FixedText oDCtxtBenutzer;
    protected VO.FixedText oDCtxtKonto;
    protected VO.GroupBox oDCfrm1;
    protected VO.FixedText oDCtxtWaehrung2;
    protected VO.FixedText oDCfixWhiteSpace;
    protected VO.FixedText oDCfixCaption;
    protected VO.FixedText oDCfixBeschreibung;
}

public partial class dlgListView_vo : dlgWindow
{
    /// <summary>
    /// Dialog controls, with psBBrowser acting as the list.
    /// </summary>
    protected VO.PushButton oCCpshOK;
    protected VO.PushButton oCCpshAbbrechen;
    protected VO.FixedText oDCFixedText1;
    protected VO.FixedText oDCfixCaption;
    protected VO.FixedText oDCfixBeschreibung;
    protected psBBrowser oDCbBrowser;
}
