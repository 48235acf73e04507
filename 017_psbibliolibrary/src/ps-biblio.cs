/*
 * Implements an error-report dialog, a crash-details dialog, a sortable list view, a clickable
 * hyperlink label, a download-progress dialog and a lookup pool that fetches a catalogue record by
 * ISBN over HTTP. The crash-details dialog hands its details text to the report dialog, which
 * POSTs it with an optional reply address. A download dialog exposes its feedback label as
 * oDCfixFeedback and holds a Pool. The Pool's giveFeedback finds that label through the owner
 * object and writes progress text into it, and the dialog's cancel button sets the Pool's abort
 * flag. InternetPool stores the fetched record in the Pool's target file and parses author and
 * title out of it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using XSharp;
using XSharp.Internal;
using VO;


public unsafe partial class dlgFehlerAnBelbevelSenden : dlgWindow
{
    protected PushButton oCCpshSenden;

    protected PushButton oCCpshAbbruch;

    protected FixedText oDCfixWhiteSpace;

    protected FixedText oDCfixBeschreibung;

    protected FixedText oDCfixCaption;

    protected FixedBitmap oDCFixedBitmap2;

    protected MultiLineEdit oDCmleDetails;

    protected SingleLineEdit oDCsleEmail;

    protected FixedText oDCfixMail;

    protected FixedText oDCFixMail2;

    [ClipperCallingConvention(new string[] {
        "oParent",
        "uExtra" })]
    public override __Usual PostInit(params __Usual[] a)
    {
        // PostInit is called with oParent first and the extra value second. The extra value is the
        // crash details text that the crash-details dialog passes in, and it stays NIL when fewer
        // than two arguments arrive.
        int nArgs = ((a != null) ? a.Length : 0);
        __Usual uExtra = ((nArgs >= 2) ? a[1] : __Usual._NIL);
        string cDatum = "";
        string cVersion = "";
        // The displayed date is the file date of the executable in the working directory,
        // formatted by DToC and trimmed when it is inserted below.
        cDatum = XSharp.RT.Functions.DToC(c.Functions.GetFileDate(XSharp.Core.Functions.WorkDir() + "\\ps-biblio.exe")).ToString();
        cVersion = (string)brirevex.Functions.GetGlobal(new __Symbol("VERSION"));
        oDCfixBeschreibung.CurrentText = "Damit ps-biblio immer besser wird, sind wir auf Ihre Mithilfe angewiesen. Mit der 'Senden'-Funktion senden Sie uns nur die hier dargestellten Daten.\r\n\r\nSie würden uns sehr helfen, wenn Sie kurz eine Fehlerbeschreibung hinterlassen würden. Ihr Name und Ihre Kontaktemail-Adresse sind freiwillige Angaben.";
        // The report text that is sent is whatever the user leaves in this edit. It holds a header
        // with version and date, blank lines for optional notes and a name, and the incoming
        // details between separator lines.
        oDCmleDetails.CurrentText = "--------------------------------------------------------------\r\nVersion: " + cVersion + " (" + XSharp.Core.Functions.AllTrim(cDatum) + ")\r\n--------------------------------------------------------------\r\nIch habe folgendes gemacht, bevor der Fehler aufgetreten ist (freiwillig): \r\n\r\n\r\nName (freiwillig): \r\n--------------------------------------------------------------\r\n" + uExtra + "\r\n--------------------------------------------------------------";
        oDCfixMail.CurrentText = "Wenn Sie hier Ihre E-Mail-Adresse angeben, können wir ggf. mit Ihnen in Kontakt treten. Sie erhalten dann auch eine Kopie der Fehler-E-Mail an Ihren Posteingang geschickt. Die Angabe Ihrer E-Mail-Adresse ist selbstverständlich freiwillig.";
        // The contact address is prefilled from the registry value that pshSenden writes back, so
        // the last address used appears again next time.
        oDCsleEmail.CurrentText = c.Functions.psQueryRTRegString("SCHUTZENGEL_MAIL", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshAbbruch(
        params __Usual[] a)
    {
        EndDialog();
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshSenden(
        params __Usual[] a)
    {
        string cText = "";
        string cMail = "";
        // The target URL comes from the SCHUTZENGEL_URL setting. The built-in default is used when
        // that setting is absent.
        string cURL = c.Functions.SettingOr("SCHUTZENGEL_URL", "https://support.example/tools/sendErrorMail.php");
        cMail = XSharp.Core.Functions.AllTrim((string)oDCsleEmail.CurrentText);
        // The trimmed address is stored before sending, so an empty field also overwrites the
        // saved address.
        c.Functions.psSetRTRegString("SCHUTZENGEL_MAIL", cMail, VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
        // The reply address is appended after two line breaks so it still travels with the report
        // when the user has deleted the address from the details text.
        cText = (string)(oDCmleDetails.CurrentText + "\r\n" + "\r\n" + "Antwortmail: " + cMail);
        try
        {
            using (System.Net.WebClient webClient = new System.Net.WebClient())
            {
                System.Collections.Specialized.NameValueCollection nameValueCollection = new System.Collections.Specialized.NameValueCollection();
                nameValueCollection[""] = cText;
                // SecurityProtocol is a process-wide setting, so this assignment also affects
                // every later connection that ServicePointManager makes in the process.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
                // UploadValues sends the collection as a form-encoded HTTP POST and discards the
                // response body.
                webClient.UploadValues(cURL, nameValueCollection);
            }
        }
        catch (System.Net.WebException ex)
        {
            // Only WebException is caught and logged. The dialog then closes either way, so the
            // user gets no message when a send fails.
            c.Functions.logWrite("Fehlerbericht konnte nicht gesendet werden: " + ex.Message);
        }
        EndDialog();
        return default(__Usual);
    }
}


public partial class dlgSchutzengel : dlgWindow
{
    protected PushButton oCCpshOK;

    protected PushButton oCCpshExtend;

    protected FixedText oDCfixWhiteSpace;

    protected FixedText oDCfixBeschreibung;

    protected FixedText oDCfixCaption;

    protected FixedBitmap oDCFixedBitmap2;

    protected MultiLineEdit oDCmleDetails;

    protected PushButton oCCpshSendToBelbevel;

    protected int defaultHeight;

    /// <summary>
    /// lMin is true while the dialog is collapsed, with the details edit and send button hidden.
    /// defaultHeight is the collapsed height that pshExtend restores.
    /// </summary>
    protected bool lMin;

    private void showDetails(__Usual cDetails)
    {
        oDCmleDetails.CurrentText = cDetails;
        // The details are logged as well as displayed, so they survive even if the user never
        // sends them.
        c.Functions.logWrite("Details:" + cDetails);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshAbbrechen(
        params __Usual[] a)
    {
        // Does nothing and leaves the dialog open.
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshBeenden(
        params __Usual[] a)
    {
        EndDialog();
        // _Quit ends the whole application after the dialog closes, not just this window.
        XSharp.Core.Functions._Quit();
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshDebug(
        params __Usual[] a)
    {
        if (System.Diagnostics.Debugger.IsAttached)
        {
            // Break is only reached when a debugger is attached, so in normal runs this button has
            // no effect.
            System.Diagnostics.Debugger.Break();
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshExtend(
        params __Usual[] a)
    {
        // The button toggles between two states. Expanding keeps the current width, sets the
        // height to 510 and shows the details and send button, while collapsing returns to
        // defaultHeight and hides them.
        if (lMin)
        {
            base.Size = new Dimension(XSharp.RT.Functions.IVarGet(__Usual.ToObject(Size), "width"), 510);
            RePaint();
            lMin = false;
            oDCmleDetails.Show();
            oCCpshSendToBelbevel.Show();
        }
        else
        {
            lMin = true;
            base.Size = new Dimension(XSharp.RT.Functions.IVarGet(__Usual.ToObject(Size), "width"), defaultHeight);
            RePaint();
            oDCmleDetails.Hide();
            oCCpshSendToBelbevel.Hide();
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshOK(
        params __Usual[] a)
    {
        EndDialog();
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshSendToBelbevel(
        params __Usual[] a)
    {
        // The current details text becomes the second constructor argument, which the report
        // dialog's PostInit reads as uExtra.
        new dlgFehlerAnBelbevelSenden(this, oDCmleDetails.CurrentText).Show(3);
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshSuppresS(
        params __Usual[] a)
    {
        // The current Seconds() value, which counts seconds since midnight, is stored under the
        // global ASKED_TO_SUPRESS_ERRORS. The message shown below tells the user this suppresses
        // errors for sixty seconds.
        brirevex.Functions.AddGlobal(new __Symbol("ASKED_TO_SUPRESS_ERRORS"), (__Usual)XSharp.Core.Functions.Seconds());
        c.Functions.FehlerBox("Fehlermeldungen werden für eine Minute unterdrückt. Achtung, dies kann die nächsten 60 Sekunden zu unerwünschten Abstürzen oder Verhalten in ps-biblio führen.");
        EndDialog();
        return default(__Usual);
    }

    public virtual __Usual setDetails
    {
		set
		{
		    // The property is write-only. Assigning it both fills the details edit and writes a
		    // log line through showDetails.
		    showDetails(value);

		}
    }
}


public class FastSortListView : VO.ListView
{
    public ListViewColumn oSortColumn;

    public bool lDescend;

    /// <summary>
    /// These static fields hold a comparison delegate, a flag that starts out true and a lock
    /// object shared by all instances of the list view.
    /// </summary>
    internal static ListView_CompareColumnValues_delegate compareDelegate;

    internal static bool compareDelegateInit = true;

    internal static object compareDelegateLock = new object();

    [ClipperCallingConvention(new string[] {
        "xVal1",
        "xVal2" })]
    public virtual __Usual SortRule(
        params __Usual[] a)
    {
        int nArgs = ((a != null) ? a.Length : 0);
        __Usual xVal1 = ((nArgs >= 1) ? a[0] : __Usual._NIL);
        __Usual xVal2 = ((nArgs >= 2) ? a[1] : __Usual._NIL);
        // If either value is NIL, the pair counts as equal, so rows with missing values keep no
        // defined order relative to others.
        if (XSharp.RT.Functions.IsNil(xVal1) || XSharp.RT.Functions.IsNil(xVal2))
        {
            return 0;
        }
        // Returns 1, -1 or 0 like a comparer. For example, with xVal1 = 5 and xVal2 = 3, ascending
        // order returns 1, and when lDescend is set the signs flip and it returns -1.
        if (lDescend)
        {
            if (xVal1 < xVal2)
            {
                return 1;
            }
            if (xVal1 > xVal2)
            {
                return -1;
            }
            return 0;
        }
        if (xVal1 > xVal2)
        {
            return 1;
        }
        if (xVal1 < xVal2)
        {
            return -1;
        }
        return 0;
    }
}


public class _fthBrush : VO.Brush
{
    ~_fthBrush()
    {
        // The finalizer calls Destroy, so the brush's underlying resources are released when the
        // garbage collector collects the wrapper, even if no one destroys it explicitly.
        Destroy();
    }
}
public class FixedTextHyperlink : VO.FixedText
{
    protected _fthBrush brush;

    protected unsafe void* hOldCursor;

    public string link;

    [ClipperCallingConvention(new string[] { "oE" })]
    public unsafe override __Usual Dispatch(
        params __Usual[] a)
    {
        int nArgs = ((a != null) ? a.Length : 0);
        __Usual oE = ((nArgs >= 1) ? a[0] : __Usual._NIL);
        string cLink = "";
        // A non-empty link field wins. Otherwise the label's own caption is opened, so a label
        // whose caption is a URL works without setting link.
        cLink = (string)(XSharp.RT.Functions.Empty(link) ? (__Usual)Caption : ((__Usual)link));
        if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oE), "message") == (__Usual)VOWin32APILibrary.Functions.WM_LBUTTONDOWN)
        {
            // On a left button press, the target is opened through the shell with the "open" verb,
            // with the owner window's handle as parent. The event is still passed on to the base
            // Dispatch afterwards.
            VOWin32APILibrary.Functions.ShellExecute((void*)XSharp.RT.Functions.Send(Owner, "handle"), new __Psz("open"), new __Psz(cLink), IntPtr.Zero, IntPtr.Zero, 1);
        }
        return base.Dispatch(oE);
    }

    [ClipperCallingConvention(new string[] { })]
    public unsafe virtual __Usual MouseEnter(
        params __Usual[] a)
    {
        // The class-level value is cleared and the hand cursor is set directly. The value
        // SetCursor returns is kept in hOldCursor so MouseExit can put it back.
        _ = VOWin32APILibrary.Functions.SetClassLong(Handle(), -12, 0u);
        hOldCursor = VOWin32APILibrary.Functions.SetCursor(new CurHand().Handle());
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public unsafe virtual __Usual MouseExit(
        params __Usual[] a)
    {
        // Writes the saved handle back into the class value. This relies on MouseEnter having run
        // first, and hOldCursor is never reset afterwards.
        _ = VOWin32APILibrary.Functions.SetClassLong(Handle(), -12, (uint)hOldCursor);
        return default(__Usual);
    }
}


public partial class dlgMedienDownload_vo : dlgWindow
{
    protected FixedText oDC_fixFeedback;

    protected PushButton oCCpshAbbrechen;

    protected FixedText oDCfixFeedback1;

    protected FixedBitmap oDCFixedBitmap1;

    public Pool oPool;

    private __Usual getFeedbackControl()
    {
        // The leading-underscore control is exposed through the oDCfixFeedback property below,
        // which is the name Pool.giveFeedback checks for on its owner.
        return oDC_fixFeedback;
    }

    [ClipperCallingConvention(new string[] { "oParent" })]
    public override __Usual PostInit(
        params __Usual[] a)
    {
        SetStyle(128, true);
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshAbbrechen(
        params __Usual[] a)
    {
        // Only sets the pool's abort flag. The running query is not interrupted here.
        oPool.abortThisQuery();
        return default(__Usual);
    }

    public virtual __Usual oDCfixFeedback => getFeedbackControl();
}


public partial class InternetPool : Pool
{
    protected myCHttp2 oHTTP;

    protected string cServerURL;

    protected string cSelnovioServerURL;

    protected string cLastError;

    [ClipperCallingConvention(new string[] { })]
    public override __Usual CloseConnection(
        params __Usual[] a)
    {
        oHTTP.CloseRemote();
        return default(__Usual);
    }

    public override bool getDataByIsbn(
        string cISBN)
    {
        string cAntwort = "";
        string cURL = "";
        string cDaten = "";
        string cZeile = "";
        // The error and abort flags and the last error text are reset at the start of each lookup,
        // so values from an earlier query never leak into this one.
        lError = false;
        lAbortThisQuery = false;
        cLastError = "";
        cURL = cSelnovioServerURL + "yaz.php?v5&isbn=" + cISBN;
        giveFeedback("Datenanbieter wird kontaktiert ...");
        c.Functions.logWrite("Aufgerufene URL: " + cURL);
        cAntwort = (string)oHTTP.GetDocumentByURL(cURL);
        c.Functions.logWrite("\r\n______ Neuer Test ______\r\n");
        c.Functions.logWrite("\r\n_Session_GetDoc:" + oHTTP.ErrorMsg);
        c.Functions.logWrite("\r\n_Session_Result:\r\n\r\n" + cAntwort);
        cDaten = XSharp.Core.Functions.AllTrim(cAntwort);
        // Format code 3 from mabtyp_getFormat marks the record as MARC, and any other code is
        // handled as MAB. The format is decided on the raw record before a header line is added.
        bool lMarc = ((c.Functions.mabtyp_getFormat(cDaten) == (__Usual)3) ? true : false);
        // A reply of just "FALSE", in any case, means the server refused. LASTERROR gets an
        // overload message and the method returns false without setting _lError.
        if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper(XSharp.Core.Functions.AllTrim(cDaten)), "FALSE"))
        {
            brirevex.Functions.AddGlobal(new __Symbol("LASTERROR"), (__Usual)"Server der Deutschen Nationalbibliothek scheinbar überlastet. Bitte versuchen Sie es zu einem späteren Zeitpunkt.");
            return false;
        }
        if (!XSharp.RT.Functions.Empty(cDaten))
        {
            cDaten = (string)(lMarc ? ("### MARC-Datensatz\r\n" + cDaten) : ("### MAB-Datensatz h\r\n" + cDaten));
            // The record, with the header line added, replaces the target file's contents in
            // UTF-8, with a trailing line break.
            File.WriteAllText(_cTargetFile, cDaten + "\r\n", System.Text.Encoding.UTF8);
            // The author line is the first line starting with field 100, or with 700 if there is
            // none. At returns a 1-based position that points at the newline before the tag, or 0
            // when the tag is missing.
            int nAutor = (int)XSharp.Core.Functions.At("\n100", cDaten);
            if (nAutor == 0)
            {
                nAutor = (int)XSharp.Core.Functions.At("\n700", cDaten);
            }
            if (nAutor != 0)
            {
                uint nAutorEnde = XSharp.Core.Functions.At3("\n", cDaten, (uint)(nAutor + 1));
                if (nAutorEnde == 0)
                {
                    // Without a later newline, the end is set to the length plus 2 so the
                    // substring runs to the end. For example, with a length of 50 and nAutor at
                    // 20, the substring length is 51 minus 20, which is 31, covering characters 20
                    // to 50.
                    nAutorEnde = (uint)cDaten.Length + 2u;
                }
                cZeile = (string)XSharp.RT.Functions.SubStr(cDaten, nAutor, checked((int)(nAutorEnde - 1u) - nAutor));
                // For MARC, getMarcToken extracts subfield a from the line. For MAB, the whole
                // line, including the leading newline and tag, is kept as the author.
                cAutor = (__Usual)(lMarc ? c.Functions.getMarcToken("a", (__Usual)cZeile) : ((__Usual)cZeile));
            }
            else
            {
                cAutor = "";
            }
            // The title comes from field 245 in MARC or field 331 in MAB, and is cut out the same
            // way as the author line.
            int nTitel = (int)XSharp.Core.Functions.At("\n" + (lMarc ? "245" : "331"), cDaten);
            if (nTitel != 0)
            {
                uint nTitelEnde = XSharp.Core.Functions.At3("\n", cDaten, (uint)(nTitel + 1));
                if (nTitelEnde == 0)
                {
                    nTitelEnde = (uint)cDaten.Length + 2u;
                }
                cZeile = (string)XSharp.RT.Functions.SubStr(cDaten, nTitel, checked((int)(nTitelEnde - 1u) - nTitel));
                cTitel = (__Usual)(lMarc ? c.Functions.getMarcToken("a", (__Usual)cZeile) : ((__Usual)cZeile));
            }
            else
            {
                cTitel = "";
            }
            brirevex.Functions.AddGlobal(new __Symbol("LASTERROR"), (__Usual)"");
            return true;
        }
        // An empty reply counts as a transport failure. The HTTP object's last error is then
        // copied into cLastError and the LASTERROR global, and _lError is set.
        cLastError = (string)oHTTP.getLastError();
        _lError = true;
        brirevex.Functions.AddGlobal(new __Symbol("LASTERROR"), (__Usual)cLastError);
        return false;
    }

    [ClipperCallingConvention(new string[] { "cLine" })]
    public virtual __Usual removeATags(
        params __Usual[] a)
    {
        int nArgs = ((a != null) ? a.Length : 0);
        __Usual cLine = ((nArgs >= 1) ? a[0] : __Usual._NIL);
        checked
        {
            try
            {
                string cGross = "";
                while (true)
                {
                    // Each pass takes an uppercase copy so the tag search is case-insensitive,
                    // while cutting is done on the original string. For example, "x<a
                    // href='u'>T</a>y" becomes "xTy".
                    cGross = XSharp.Core.Functions.Upper((string)cLine);
                    int nStart = (int)XSharp.Core.Functions.At("<A HREF", cGross);
                    if (nStart == 0)
                    {
                        break;
                    }
                    // The opening tag is removed up to the first ">" found from its start. The
                    // loop stops when no opening tag or no closing ">" is left.
                    int nEnde = (int)XSharp.Core.Functions.At3(">", cGross, (uint)nStart);
                    if (nEnde == 0)
                    {
                        break;
                    }
                    cLine = XSharp.RT.Functions.SubStr(cLine, 1, nStart - 1) + XSharp.RT.Functions.SubStr(cLine, nEnde + 1, XSharp.RT.Functions.Len(cLine));
                    cGross = XSharp.Core.Functions.Upper((string)cLine);
                    // After an opening tag, the first "</A>" is removed. If none exists, the loop
                    // ends and any later anchors stay in place.
                    nStart = (int)XSharp.Core.Functions.At("</A>", cGross);
                    if (nStart == 0)
                    {
                        break;
                    }
                    nEnde = nStart + (int)XSharp.RT.Functions.Len((__Usual)"</A>");
                    cLine = XSharp.RT.Functions.SubStr(cLine, 1, nStart - 1) + XSharp.RT.Functions.SubStr(cLine, nEnde, XSharp.RT.Functions.Len(cLine));
                }
                // Once the tags are stripped, the escaped angle brackets are decoded back, so they
                // cannot be mistaken for tags during the loop.
                cLine = XSharp.RT.Functions.StrTran(cLine, "&lt;", "<");
                cLine = XSharp.RT.Functions.StrTran(cLine, "&gt;", ">");
                return cLine;
            }
            finally
            {
                if (nArgs >= 1)
                {
                    // The result is written back into the argument array, so a caller that passed
                    // the line by reference also sees the cleaned text.
                    a[0] = cLine;
                }
            }
        }
    }
}


public unsafe class Pool
{
    /// <summary>
    /// The base class supplies no-op defaults for connection, temp-file and lookup calls.
    /// Subclasses such as InternetPool override them and share the result fields below.
    /// </summary>
    protected unsafe void* ptrMabFile;

    protected string _cTitel = "";

    protected string _cAutor = "";

    protected string _cTargetFile = "";

    protected string _cError = "";

    protected bool _lError;

    protected string cLastMABRecord = "";

    protected object _oOwner;

    protected bool lAbortThisQuery;

    protected string cProxyUsername = "";

    protected string cProxyPassword = "";

    protected string cProxy = "";

    protected int nPort;

    public virtual __Usual cAutor
    {
        get
        {
            return _cAutor;
        }
        set
        {
            __Usual usual = value;
            // The setters cast the incoming usual to string or bool, so assigning a value of
            // another type fails at the cast.
            _cAutor = (string)usual;
        }
    }

    public virtual __Usual cError => _cError;

    public virtual __Usual cTargetFile => _cTargetFile;

    public virtual __Usual cTitel
    {
        get
        {
            return _cTitel;
        }
        set
        {
            __Usual usual = value;
            _cTitel = (string)usual;
        }
    }

    public virtual __Usual lError
    {
        get
        {
            return _lError;
        }
        set
        {
            __Usual usual = value;
            _lError = (bool)usual;
        }
    }

    public virtual __Usual oOwner
    {
	set
	{
	    // The owner is write-only and stored as a plain object. giveFeedback uses it to find a
	    // feedback label on the owner.
	    _oOwner = __Usual.ToObject(value);

	}
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual abortThisQuery(
        params __Usual[] a)
    {
        lAbortThisQuery = true;
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual CloseConnection(
        params __Usual[] a)
    {
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual closeTempFile(
        params __Usual[] a)
    {
        return default(__Usual);
    }

    public virtual bool getDataByIsbn(string cString)
    {
        return true;
    }

    [ClipperCallingConvention(new string[] { "cText" })]
    public virtual __Usual giveFeedback(
        params __Usual[] a)
    {
        int nArgs = ((a != null) ? a.Length : 0);
        __Usual cText = ((nArgs >= 1) ? a[0]: __Usual._NIL);
        // Feedback is only shown when an owner is set and exposes oDCfixFeedback. The label's text
        // is set and then the application object's Exec is called, so the new text can be painted
        // while the lookup continues.
        if (!XSharp.RT.Functions.IsNil(new __Usual(_oOwner)) && XSharp.RT.Functions.IsAccess(_oOwner, "oDCfixFeedback"))
        {
            XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(_oOwner, "oDCfixFeedback")), "CurrentText", cText);
            VOGUIClasses.Functions.GetAppObject().Exec(1);
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "cTargetFile" })]
    public Pool(
        params __Usual[] a)
    {
        __Usual uTargetFile = ((a != null) ? a.Length : 0) >= 1 ? a[0]: __Usual._NIL;
        _cError = "";
        cLastMABRecord = "";
        string text = "";
        // An explicit target file is used as given. Otherwise a temporary file is created, and if
        // that fails the error flag and message are set and the target stays empty.
        if (uTargetFile != __Usual._NIL)
        {
            _cTargetFile = (string)uTargetFile;
        }
        else if (!FabTools.Functions.FabGetTempFile(ref text, "bib", ""))
        {
            _lError = true;
            _cError = "Kann keine temporären Dateien erzeugen!";
            _cTargetFile = "";
        }
        else
        {
            _cTargetFile = text;
        }
        // Port, proxy and user name are read from the registry and trimmed, and the stored
        // password is passed through PSDeCrypt before it is kept.
        nPort = (int)XSharp.RT.Functions.Val((string)c.Functions.psQueryRTRegString("ONLINE_KAT_PORT", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE));
        cProxyUsername = XSharp.Core.Functions.AllTrim((string)c.Functions.psQueryRTRegString("ONLINE_KAT_USERNAME", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE));
        cProxyPassword = c.Functions.PSDeCrypt(XSharp.Core.Functions.AllTrim((string)c.Functions.psQueryRTRegString("ONLINE_KAT_PASSWORT", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE)));
        cProxy = XSharp.Core.Functions.AllTrim((string)c.Functions.psQueryRTRegString("ONLINE_KAT_PROXY", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE));
        // Ports outside 1 to 9998 fall back to 80. For example, a missing registry value gives Val
        // 0 and therefore port 80.
        if (nPort <= 0 || nPort >= 9999)
        {
            nPort = 80;
        }
    }
}
