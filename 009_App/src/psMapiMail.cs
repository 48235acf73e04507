/*
 * Queues mails and sends them through Simple MAPI, using the installed default mail client.
 * addMail appends one six-slot array per mail. sendMails logs on once and, for each queued mail,
 * fills fixed 100-entry recipient and attachment buffers and an unmanaged MapiMessage. It then
 * sends the message and frees every string it allocated. The mails that were sent are removed from
 * the front of the queue before logging off, so any that were not sent stay for a later call.
 */
using System;
using XSharp;
using App.Mail;

public class psMapiMail
{
    /// <summary>
    /// Each entry holds, in order: recipients, CC, BCC, subject, text and files; sendMails reads
    /// only slots 1, 4, 5 and 6.
    /// </summary>
    protected XSharp.__Array aMails = new XSharp.__Array(new XSharp.__Usual[0]);

    public psMapiMail()
    {
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "aRecipient", "aCC", "aBCC", "cSubject", "cText", "aFiles" })]
    public virtual XSharp.__Usual addMail(params XSharp.__Usual[] args)
    {
        // Missing arguments become NIL, so every entry has six slots; for example, addMail(aTo,
        // aCC) stores aTo, aCC and four NILs, and arguments past the sixth are dropped.
        int count = args != null ? args.Length : 0;
        XSharp.__Usual[] mail = new XSharp.__Usual[6];
        for (int i = 0; i < 6; i++)
        {
            mail[i] = i < count ? args[i] : XSharp.__Usual._NIL;
        }
        XSharp.RT.Functions.AAdd(aMails, (XSharp.__Usual)new XSharp.__Array(mail));
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual unsafe XSharp.__Usual sendMails(params XSharp.__Usual[] args)
    {
        int i;
        uint pSession = 0u;
        uint liError;
        string cSubject = "", cText = "";
        XSharp.__Array aRecipient, aFileIn;
        MapiMessage* pcMsg;
        // These buffers are shared by every mail in the queue and are refilled for each one.
        MapiRecipDesc[] pMapiRecip = new MapiRecipDesc[100];
        MapiFileDesc[] pMapiFileda = new MapiFileDesc[100];
        uint dwRecipCount, dwFileCount, wi, nSent = 0u;
        bool llRet = true;

        // An empty queue returns false without logging on.
        if (XSharp.RT.Functions.ALen(aMails) == 0u)
        {
            return (XSharp.__Usual)false;
        }

        // Pinning keeps the buffer addresses fixed while MAPISendMail reads them through lpRecips
        // and lpFiles.
        fixed (MapiRecipDesc* pRecips = &pMapiRecip[0])
        fixed (MapiFileDesc* pFiles = &pMapiFileda[0])
        {
            if (llRet)
            {
                // This logs on with no profile name or password; flag 1 is MAPI_LOGON_UI, which
                // lets MAPI prompt for a logon if it needs to.
                liError = App.Mail.Functions.MAPILogon(0u, new XSharp.__Psz(IntPtr.Zero), new XSharp.__Psz(IntPtr.Zero), 1u, 0u, ref pSession);
                if (liError != 0u)
                {
                    Logging.Functions.logWrite("Failed MAPILogon(): " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)liError)));
                    brirevex.Functions.FehlerBox("Das Senden über den installierten Mailclient schlägt leider fehl. Der Fehlercode der MAPI-Schnittstelle lautet: " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)liError)) +
                        "\r\nBitte prüfen Sie, ob Sie in den Einstellungen von Windows einen Standard-Mailclient gesetzt haben.");
                    // With llRet false, the loop below sends nothing, nSent stays 0 and the whole
                    // queue is kept.
                    llRet = false;
                }

                // Once llRet is false, every later mail is skipped, so the first failure stops the
                // rest of the queue.
                for (i = 1; i <= XSharp.RT.Functions.ALen(aMails); i++)
                {
                    aRecipient = (XSharp.__Array)((XSharp.__Array)aMails[i - 1])[0];
                    cSubject = (string)((XSharp.__Array)aMails[i - 1])[3];
                    cText = (string)((XSharp.__Array)aMails[i - 1])[4];
                    aFileIn = (XSharp.__Array)((XSharp.__Array)aMails[i - 1])[5];

                    dwRecipCount = XSharp.RT.Functions.ALen(aRecipient);
                    dwFileCount = XSharp.RT.Functions.ALen(aFileIn);

                    // More than 100 recipients or files would not fit the buffers, so such a mail
                    // is not sent and blocks the ones after it.
                    if (dwRecipCount > 100u)
                    {
                        llRet = false;
                    }
                    else if (dwFileCount > 100u)
                    {
                        llRet = false;
                    }
                    if (llRet)
                    {
                        for (wi = 1u; wi <= dwRecipCount; wi++)
                        {
                            pMapiRecip[wi - 1].ulReserved = 0u;
                            // Class 1 is MAPI_TO, so every address becomes a direct recipient, and
                            // the same string serves as both display name and address.
                            pMapiRecip[wi - 1].ulRecipClass = 1u;
                            pMapiRecip[wi - 1].lpszName = (XSharp.__Psz)XSharp.RT.Functions.StringAlloc((string)aRecipient[(int)wi - 1]);
                            pMapiRecip[wi - 1].lpszAddress = (XSharp.__Psz)XSharp.RT.Functions.StringAlloc((string)aRecipient[(int)wi - 1]);
                            pMapiRecip[wi - 1].ulEIDSize = 0u;
                            pMapiRecip[wi - 1].lpEntryID = null;
                        }

                        for (wi = 1u; wi <= dwFileCount; wi++)
                        {
                            pMapiFileda[wi - 1].ulReserved = 0u;
                            pMapiFileda[wi - 1].flFlags = 0u;
                            // 0xffffffff tells MAPI not to place the attachment inside the body
                            // text; the empty file name below lets the client take the name from
                            // the path.
                            pMapiFileda[wi - 1].nPosition = 0xffffffffu;

                            pMapiFileda[wi - 1].lpszPathName = (XSharp.__Psz)XSharp.RT.Functions.StringAlloc((string)aFileIn[(int)wi - 1]);
                            pMapiFileda[wi - 1].lpszFileName = default(XSharp.__Psz);
                            pMapiFileda[wi - 1].lpFileType = null;
                        }
                        // The message lives in unmanaged memory, and its strings are StringAlloc
                        // copies; all of these are freed after the send, whatever the result.
                        pcMsg = (MapiMessage*)(void*)XSharp.RT.Functions.MemAlloc((uint)sizeof(MapiMessage));
                        pcMsg->ulReserved = 0u;
                        pcMsg->lpszSubject = (XSharp.__Psz)XSharp.RT.Functions.StringAlloc(cSubject);
                        pcMsg->lpszNoteText = (XSharp.__Psz)XSharp.RT.Functions.StringAlloc(cText);
                        pcMsg->lpszMessageType = default(XSharp.__Psz);
                        pcMsg->lpszDateReceived = default(XSharp.__Psz);
                        pcMsg->lpszConversationID = default(XSharp.__Psz);
                        pcMsg->flFlags = 0u;
                        pcMsg->lpOriginator = IntPtr.Zero;
                        pcMsg->nRecipCount = dwRecipCount;
                        pcMsg->lpRecips = (IntPtr)pRecips;
                        pcMsg->nFileCount = dwFileCount;
                        pcMsg->lpFiles = (IntPtr)pFiles;

                        // Any non-zero MAPI result counts as failure; it leaves this mail unsent
                        // and stops the ones after it.
                        llRet = App.Mail.Functions.MAPISendMail(pSession, 0u, (void*)pcMsg, 1u, 0u) == 0u;
                        if (llRet)
                        {
                            nSent++;
                        }
                        XSharp.RT.Functions.MemFree((IntPtr)pcMsg->lpszSubject);
                        XSharp.RT.Functions.MemFree((IntPtr)pcMsg->lpszNoteText);
                        XSharp.RT.Functions.MemFree((IntPtr)pcMsg);
                        for (wi = 1u; wi <= dwRecipCount; wi++)
                        {
                            XSharp.RT.Functions.MemFree((IntPtr)pMapiRecip[wi - 1].lpszName);
                            XSharp.RT.Functions.MemFree((IntPtr)pMapiRecip[wi - 1].lpszAddress);
                        }
                        for (wi = 1u; wi <= dwFileCount; wi++)
                        {
                            XSharp.RT.Functions.MemFree((IntPtr)pMapiFileda[wi - 1].lpszPathName);
                        }
                    }
                }
                // The sent mails leave the queue: the first nSent, as a failed mail skips every later one.
                for (wi = 1u; wi <= nSent; wi++)
                {
                    // ADel shifts the remaining entries forward and leaves NIL at the end, and
                    // ASize then trims those slots. For example, with 3 queued and 2 sent, the
                    // array goes [m3, NIL, NIL] and then [m3].
                    XSharp.RT.Functions.ADel(aMails, (XSharp.__Usual)1);
                }
                XSharp.RT.Functions.ASize(aMails, (XSharp.__Usual)(XSharp.RT.Functions.ALen(aMails) - nSent));
                // Logoff runs even when logon failed, passing the session value as it stands.
                App.Mail.Functions.MAPILogoff(pSession, 0u, 0u, 0u);
            }
        }
        // This is true only when every queued mail was sent.
        return (XSharp.__Usual)llRet;
    }
}
