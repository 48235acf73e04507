/*
 * Opens an FTP connection in up to three attempts: a passive-mode CONNECTREMOTE call unless the
 * FTP_SKIP_PASSIVE_MODE global is set, a second call with no flags, and finally the base class
 * ConnectRemote. The second attempt runs when passive mode is skipped or the first left hConnect
 * at zero, and the third runs only if hConnect is still zero. If every attempt fails, an error
 * status is raised and Error is taken from WSAGetLastError, with a fixed fallback code. The
 * defaulted user name, password and bypass flag are written back into the caller's argument array.
 */
using System;
using XSharp;
using XSharp.Internal;

public class psFTP : VO.CFtp
{
    [ClipperCallingConvention(new string[] { "cIP", "cID", "cPw", "lBypass" })]
    public override unsafe __Usual ConnectRemote(params __Usual[] args)
    {
        // Missing arguments become NIL. By-reference semantics are emulated by copying the locals
        // back into args in the finally block.
        int argCount = args == null ? 0 : args.Length;
        __Usual cIP = argCount < 1 ? __Usual._NIL : args[0];
        __Usual cID = argCount < 2 ? __Usual._NIL : args[1];
        __Usual cPw = argCount < 3 ? __Usual._NIL : args[2];
        __Usual lBypass = argCount < 4 ? __Usual._NIL : args[3];
        bool lConnectionHelper = false;
        bool skipPassiveMode;
        __Usual result;
        try
        {
            XSharp.RT.Functions.Default(ref cID, "");
            XSharp.RT.Functions.Default(ref cPw, "");
            XSharp.RT.Functions.Default(ref lBypass, false);
            this.PassWord = cPw;
            this.UserName = cID;
            c.Functions.logWrite((__Usual)"Verwendeter Benutzername: " + this.UserName);
            c.Functions.logWrite("Verwendetes Passwort: NICHT ANGEZEIGT");
            c.Functions.logWrite((__Usual)"Verwendeter Proxy: " + this.Proxy);
            c.Functions.logWrite((__Usual)"Verwendeter Host: " + cIP);
            c.Functions.logWrite(string.Concat("Verwendeter Port: ", XSharp.RT.Functions.Str(this.Port)));
            // The global is cast straight to a logical and decides whether the passive-mode
            // attempt is made at all.
            skipPassiveMode = (bool)brirevex.Functions.GetGlobal(new __Symbol("FTP_SKIP_PASSIVE_MODE"));
            if (!skipPassiveMode)
            {
                // first try with PASSIVE_MODE on
                c.Functions.logWrite("Verwende Passive-Mode");
                lConnectionHelper = (bool)XSharp.VO.Functions.SendClass(this,
                    new __Symbol("CONNECTREMOTE"),
                    new __Symbol("CSESSION"),
                    cIP,
                    1, //FTP_TRANSFER_TYPE_ASCII
                    134217728, // iflags
                    this.__GetStatusContext());
            }
            // Success is judged by hConnect being non-zero rather than by the returned logical, so
            // a failed passive attempt falls through to this one.
            if (skipPassiveMode || (IntPtr)hConnect == IntPtr.Zero)
            {
                // second try without Flags / Passive-Mode
                c.Functions.logWrite("Vermeide Passive-Mode");
                lConnectionHelper = (bool)XSharp.VO.Functions.SendClass(this,
                    new __Symbol("CONNECTREMOTE"),
                    new __Symbol("CSESSION"),
                    cIP,
                    1, //FTP_TRANSFER_TYPE_ASCII
                    0, // iflags = 0
                    this.__GetStatusContext());
            }
            if ((IntPtr)hConnect == IntPtr.Zero)
            {
                // try with the baseclass-method
                c.Functions.logWrite("METHOd2 failed");
                // Only cIP, cID and cPw are forwarded to the base method, not lBypass.
                lConnectionHelper = (bool)base.ConnectRemote(cIP, cID, cPw);
            }
            if ((IntPtr)hConnect == IntPtr.Zero)
            {
                c.Functions.logWrite("METHOd3 failed");
                this.InternetStatus(this.__GetStatusContext(),
                    51,
                    IntPtr.Zero,
                    0);
                // If the socket layer reports no error, 12007 is stored instead, so a failed
                // connect never leaves Error at zero.
                this.Error = VOInternetClasses.Functions.WSAGetLastError();
                c.Functions.logWrite(XSharp.RT.Functions.Str(this.Error));
                if (this.Error == 0)
                {
                    this.Error = 12007;
                }
            }
            // The returned value is the logical from the last attempt made, not a fresh check of
            // hConnect.
            result = lConnectionHelper;
        }
        finally
        {
            // The nested checks write back only the positions the caller actually supplied, so a
            // short args array is never indexed past its end. They also run when an exception
            // escapes.
            if (argCount >= 2)
            {
                args[1] = cID;
                if (argCount >= 3)
                {
                    args[2] = cPw;
                    if (argCount >= 4)
                    {
                        args[3] = lBypass;
                    }
                }
            }
        }
        return result;
    }

    [ClipperCallingConvention(new string[] { "cCaption", "n", "lStat" })]
    public psFTP(params __Usual[] args) : base(args)
    {
    }
}
