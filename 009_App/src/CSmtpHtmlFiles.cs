/*
 * Sends the mail body over SMTP. When attachments follow, the body is wrapped as a text/html MIME
 * part. Otherwise it is sent as raw text.
 */
using System;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;

public class CSmtpHtmlFiles : CSmtpStandard
{
    [ClipperCallingConvention(new string[] { "oDlg", "oEMail", "cAppname", "nMethod", "oCredentials" })]
    public CSmtpHtmlFiles(params __Usual[] args) : base(args)
    {
    }

    [ClipperCallingConvention(new string[] { "lAttach" })]
    public virtual __Usual SendMailBody(params __Usual[] args)
    {
        __Usual lAttach = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        bool l;
        string cBuffer;
        RT.Default(ref lAttach, false);
        cBuffer = "";
        if (RT.IsLogic(lAttach) && (bool)lAttach)
        {
            // With attachments, the body becomes one multipart section: the boundary line, the
            // Content-Type header and a blank line, then the body, then a blank line before the
            // next part starts.
            cBuffer = (string)((__Usual)"--" + oEmail.Boundary + (__Usual)"\r\n");
            cBuffer += "Content-Type: text/html; ";
            cBuffer += "charset=" + "\"" + "us-ascii" + "\"" + "\r\n" + "\r\n";
            cBuffer = (string)((__Usual)cBuffer + oEmail.MailBody);
            cBuffer += "\r\n" + "\r\n";
            l = (bool)this.SendRaw(cBuffer);
        }
        else
        {
            // Without attachments, the body goes out unchanged, ended by a single CRLF.
            cBuffer = (string)oEmail.MailBody;
            l = (bool)this.SendRaw(cBuffer + "\r\n");
        }
        return l;
    }
}
