/*
 * Turns numeric status notifications from the SMTP base class into a short text and, when a dialog
 * is attached, passes that text to the dialog's current tab page. Status 31 adds the length of
 * each reported chunk to the byte counter _nBytes, so the total keeps growing across calls.
 * InternetStatus returns true for every status.
 */
using XSharp;
using XSharp.Internal;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class CSmtpStandard : CSMTPAuthentication
{
    protected dlgEMail _oDlg;
    /// <summary>
    /// Running total of bytes reported by status 31. It is only ever increased here, so it covers
    /// every send made through this object.
    /// </summary>
    protected uint _nBytes;

    [ClipperCallingConvention(new string[] { "nContext", "nStatus", "pStatusInfo", "nStatusLength" })]
    public override __Usual InternetStatus(params __Usual[] args)
    {
        // args may be null or shorter than four entries; missing positions become NIL instead of
        // causing an index error.
        int nArgs = args != null ? args.Length : 0;
        __Usual nStatus = nArgs >= 2 ? args[1] : __Usual._NIL;
        __Usual pStatusInfo = nArgs >= 3 ? args[2] : __Usual._NIL;
        string cStatus = "";

        if (nStatus == 10)
        {
            cStatus = "";
        }
        else if (nStatus == 11)
        {
            cStatus = "";
        }
        else if (nStatus == 20)
        {
            cStatus = (string)pStatusInfo;
        }
        else if (nStatus == 21)
        {
            cStatus = "Verbindung zum Server hergestellt.";
        }
        else if (nStatus == 30)
        {
            cStatus = "Sende Daten... ";
        }
        else if (nStatus == 31)
        {
            // Checked arithmetic throws an OverflowException rather than wrapping past the uint
            // range. For example, a total of 1000 plus a 250-character chunk gives 1250, which is
            // formatted with thousands grouping and has its leading blanks removed by LTrim.
            _nBytes = checked(_nBytes + Core.SLen((string)pStatusInfo));
            cStatus = Core.LTrim(RT.Transform((__Float)_nBytes, "###,###,###,###")) + " Bytes gesendet...";
        }
        else if (nStatus == 40)
        {
            cStatus = "Receiving response ...";
        }
        else if (nStatus == 41)
        {
            cStatus = "Response received";
        }
        else if (nStatus == 42)
        {
            cStatus = "CTL Response received";
        }
        else if (nStatus == 43)
        {
            cStatus = "Prefetch";
        }
        else if (nStatus == 50)
        {
            cStatus = "Schließe Verbindung...";
        }
        else if (nStatus == 51)
        {
            cStatus = "Verbindung geschlossen";
        }
        else if (nStatus == 60 || nStatus == 70 || nStatus == 100 || nStatus == 110)
        {
            cStatus = "";
        }
        else
        {
            cStatus = "Unkown FTP Status";
        }

        // The current page is resolved by late binding and gets the text only if it has a
        // feedbacktext method, so pages without that method are silently skipped.
        if (_oDlg != null && RT.IsMethod(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(_oDlg.TabControl), "currentPage")), (string)ResourceSymbols._feedbacktext))
        {
            RT.Send(RT.IVarGet(__Usual.ToObject(_oDlg.TabControl), "currentPage"), ResourceSymbols._feedbacktext, cStatus);
        }
        return true;
    }
}
