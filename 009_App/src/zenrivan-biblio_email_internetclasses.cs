/*
 * SMTP client that adds AUTH LOGIN authentication, a POP logon check and a Base64 encoder to the
 * runtime CSmtp class. SendMail opens a transcript file when lDebug is set, and closes it once the
 * base send returns. While that file is open, the SendRemote and CheckReply overrides write each
 * outgoing buffer as [tx] and each server reply as [rx]. They also always write the same lines to
 * the application log. AuthConnect runs the whole handshake in a fixed order, and any failed send,
 * receive or reply check ends it with false.
 */
using System;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class CSMTPAuthentication : VO.CSmtp
{
    /// <summary>
    /// Transcript file handle. F_ERROR means no file is open, and SendMail sets it back to F_ERROR
    /// after closing.
    /// </summary>
    protected IntPtr _hFile;
    protected int _nMethod;
    /// <summary>
    /// AuthConnect reads the user name and password from here. POPConnect returns -1 when this is
    /// null.
    /// </summary>
    protected SMTPCredentials _oCredentials;
    public bool lDebug;

    [ClipperCallingConvention(new string[] { "cIP", "n" })]
    public virtual __Usual AuthConnect(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual cIP = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual n = nArgs >= 2 ? args[1] : __Usual._NIL;
        string c;
        int nPort;
        // A non-numeric port argument falls back to wHostPort. The checked cast below throws for a
        // port outside 0–65535.
        if (RT.IsNumeric(n))
        {
            nPort = (int)n;
        }
        else
        {
            nPort = wHostPort;
        }
        Logging.Functions.logWrite("Port in AuthConnect: " + RT.Str(nPort));
        // Only a socket connect failure copies the socket error into nError. EHLO sets 213, and
        // the later steps return false without setting nError.
        if (!oSocket.connect((string)cIP, checked((ushort)nPort)))
        {
            Logging.Functions.logWrite("Socket-Verbindung klappt nicht");
            nError = oSocket.Error;
            return false;
        }
        // The server's greeting must be read before EHLO is sent.
        if (!(bool)this.RecvRemote())
        {
            Logging.Functions.logWrite("Keine Antwort von Server.");
            return false;
        }

        c = "EHLO " + cDomainName;

        c += "\r\n";
        if (!(bool)SendRemote(c))
        {
            return false;
        }
        if (!(bool)this.RecvRemote())
        {
            return false;
        }
        if (!(bool)this.CheckReply())
        {
            nError = 213;
            return false;
        }
        // AUTH LOGIN is followed by the user name and then the password, each Base64-encoded on
        // its own line. Each reply is checked before the next line is sent.
        c = "AUTH LOGIN";
        c += "\r\n";
        if (!(bool)SendRemote(c))
        {
            return false;
        }

        if (!(bool)this.RecvRemote())
        {
            return false;
        }
        if (!(bool)this.CheckReply())
        {
            return false;
        }
        c = Logging.Functions.Base64Enc(_oCredentials.cUserID);
        // A trailing CRLF from the encoder is cut off and exactly one is added back. Example: a
        // 10-character result ending in CRLF keeps its first 8 characters plus CRLF.
        c = Core.Left(c, Core.SLen(c) - (Core.Right(c, 2) == "\r\n" ? 2u : 0u)) + "\r\n";   // one line, ended
        if (!(bool)SendRemote(c))
        {
            return false;
        }
        if (!(bool)this.RecvRemote())
        {
            return false;
        }
        if (!(bool)this.CheckReply())
        {
            return false;
        }
        c = Logging.Functions.Base64Enc(_oCredentials.cPassword);
        c = Core.Left(c, Core.SLen(c) - (Core.Right(c, 2) == "\r\n" ? 2u : 0u)) + "\r\n";   // one line, ended
        // Calling base.SendRemote skips this class's override, so the password line is neither
        // written to the transcript nor to the log.
        if (!(bool)base.SendRemote(c))
        {
            return false;
        }
        if (!(bool)this.RecvRemote())
        {
            return false;
        }
        if (!(bool)this.CheckReply())
        {
            Logging.Functions.logWrite("Server nimmt Authentifizierung nicht an");
            return false;
        }


        return true;
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual CheckReply(params __Usual[] args)
    {
        // Each reply is logged before the base class checks it.
        if (_hFile != Core.F_ERROR)
        {
            Core.FWriteLine(_hFile, "[rx] " + cReply);
        }
        Logging.Functions.logWrite("[rx] " + cReply);
        return base.CheckReply();
    }

    [ClipperCallingConvention(new string[] { "cStr" })]
    public virtual __Usual EncodeBase64(params __Usual[] args)
    {
        __Usual cStr = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        string cCodes = "";
        uint nLenStr, nLenStrMod, n, n1, n2, n3;
        string cRes = "";

        // Standard Base64 alphabet. SubStr counts from 1, so every 6-bit index is offset by one.
        cCodes = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz" +
                 "0123456789+/";
        nLenStr = Core.SLen((string)cStr);                         // determines the lenght of the string
        // The length is rounded down to a multiple of 3. Example: length 7 gives 6, the loop
        // handles n = 1 and 4, and n ends at 7, pointing at the leftover character.
        nLenStrMod = nLenStr - (nLenStr % 3);

        cRes = "";

        for (n = 1; n <= nLenStrMod; n += 3)
        {
            n1 = Core.Asc(RT.SubStr(cStr, n, 1));            //convert the character to ASCII
            n2 = Core.Asc(RT.SubStr(cStr, n + 1, 1));        //... and next ...
            n3 = Core.Asc(RT.SubStr(cStr, n + 2, 1));        //... and next ...

            // Three bytes become four 6-bit indices. Example: "Man" is 77, 97, 110. That gives 19,
            // 1*16+6=22, 1*4+1=5 and 46, which encode as "TWFu".
            cRes += RT.SubStr(cCodes, (n1 / 4) + 1, 1);
            cRes += RT.SubStr(cCodes, ((n1 % 4) * 16) + (n2 / 16) + 1, 1);
            cRes += RT.SubStr(cCodes, ((n2 % 16) * 4) + (n3 / 64) + 1, 1);
            cRes += RT.SubStr(cCodes, (n3 % 64) + 1, 1);
        }

        // Leftover bytes are padded with "=" to a full group of four characters. An empty string
        // returns "".
        if (Core.SLen((string)cStr) % 3 != 0)
        {
            if (Core.SLen((string)cStr) % 3 == 2)  // in this case at the end are two characters left
            {
                cRes +=
                    RT.SubStr(cCodes, Core.Asc(RT.SubStr(cStr, n, 1)) / 4 + 1, 1) +
                    RT.SubStr(cCodes, (Core.Asc(RT.SubStr(cStr, n, 1)) % 4) * 16 + Core.Asc(RT.SubStr(cStr, n + 1, 1)) / 16 + 1, 1) +
                    RT.SubStr(cCodes, (Core.Asc(RT.SubStr(cStr, n + 1, 1)) % 16) * 4 + 1, 1) +
                    "=";
            }
            else if (Core.SLen((string)cStr) % 3 == 1) // in this case at the end is one character left
            {
                cRes +=
                    RT.SubStr(cCodes, Core.Asc(RT.SubStr(cStr, n, 1)) / 4 + 1, 1) +
                    RT.SubStr(cCodes, (Core.Asc(RT.SubStr(cStr, n, 1)) % 4) * 16 + 1, 1) +
                    "==";
            }
        }

        return cRes;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual POPConnect(params __Usual[] args)
    {
        // Result codes: -1 for no credentials, -2 when the POP logon fails, and 1 after a
        // successful logon and disconnect.
        if (_oCredentials == null)
        {
            return -1;
        }
        VO.CPop oPop;
        oPop = new VO.CPop(_oCredentials.cPOPServer, _oCredentials.cPOPUserID, _oCredentials.cPOPPassword);
        if ((bool)oPop.LogOn(_oCredentials.cPOPUserID, _oCredentials.cPOPPassword))
        {
            oPop.Disconnect();
        }
        else
        {
            return -2;
        }

        return 1;
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual SendMail(params __Usual[] args)
    {
        if (lDebug)
        {
            // With lDebug set, SMTPTransaction.log is created anew in the directory held in the
            // dbdir global for each send.
            _hFile = Core.FCreate((string)(brirevex.Functions.GetGlobal(ResourceSymbols._dbdir) + (__Usual)"SMTPTransaction.log"));
        }

        bool l;
        l = (bool)base.SendMail();
        // Closing the file and resetting the handle stops later SendRemote or CheckReply calls
        // from writing to a closed file. A failed FCreate leaves F_ERROR, and nothing is written.
        if (_hFile != Core.F_ERROR)
        {
            Core.FClose(_hFile);
            _hFile = Core.F_ERROR;
        }

        return l;
    }

    [ClipperCallingConvention(new string[] { "cBuffer" })]
    public override __Usual SendRemote(params __Usual[] args)
    {
        __Usual cBuffer = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        if (_hFile != Core.F_ERROR)
        {
            Core.FWriteLine(_hFile, (string)((__Usual)"[tx] " + cBuffer));
        }
        Logging.Functions.logWrite((__Usual)"[tx] " + cBuffer);
        return base.SendRemote(cBuffer);
    }
}

/// <summary>
/// Plain holder of server names and logon data. All strings start empty rather than null.
/// </summary>
public class SMTPCredentials
{
    public string cUserID = "";
    public string cPassword = "";
    public string cPOPServer = "";
    public string cPOPUserID = "";
    public string cPOPPassword = "";
    public string cSMTPServer = "";
    public int Port;
}
