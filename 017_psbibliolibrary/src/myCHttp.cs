/*
 * Extends CHttp with downloads that report their size and progress. getDocumentByProxyServer
 * reuses or reopens the WinINet connection for a host and sends a request with a given method,
 * headers and body. It then parses Content-Length into nFileSize through setFileSize and reads the
 * body with getResponseWithSize, which counts bytes and passes both numbers to the owner's
 * setDownloadScrollBar. GetFile checks its arguments and calls GetFileByURL, which opens the URL
 * and passes the request to GetResponse; GetResponse reads 2500-byte blocks, lets the owner cancel
 * through advance, and writes the bytes to the target file. hRequest is shared, so each read runs
 * between the opening of a request and its CloseRequest.
 */
using System;
using System.Collections.Generic;
using XSharp;
using VO;

public partial class myCHttp : CHttp
{
    /// <summary>
    /// Body length parsed from the Content-Length header by setFileSize and exposed through
    /// FileSize.
    /// </summary>
    protected uint nFileSize;
    /// <summary>
    /// Running byte count of the body currently being read, reset to zero at the start of
    /// getResponseWithSize.
    /// </summary>
    protected uint nDownloadFileSize;
    /// <summary>
    /// GetResponse checks this window at run time for DOWNLOADSIZE and ADVANCE before casting it to
    /// dlgUpDownload.
    /// </summary>
    public Window oOwner;

    /// <summary>
    /// Multiplied by 2500 to give the byte count above which GetResponse reports the available size
    /// to the owner.
    /// </summary>
    protected uint dwBlocks;

    public virtual __Usual downloadFileSize
    {
        get { return nDownloadFileSize; }
    }

    public virtual __Usual FileSize
    {
        get { return nFileSize; }
    }

    /// <summary>
    /// Returns the response body, or an empty string when there is no session, when the connection
    /// or request cannot be opened, or when the send fails.
    /// </summary>
    public virtual unsafe string getDocumentByProxyServer(string cIP, string cDocument, string cData, string cHeader, string cMethod, uint nP, uint nFlags, object oOwner)
    {
        // Collects every unmanaged string made by String2Psz, so the finally block frees them all
        // on a normal return and on an exception alike.
        List<IntPtr> aPsz = new List<IntPtr>();
        string cResponse, cResponseHeader;
        uint dwLength;

        try
        {
            cResponse = "";
            cResponseHeader = "";

            // An empty method defaults to GET, and a port of 0 falls back to this.nPort.
            if (cMethod == "")
            {
                cMethod = "GET";
            }

            if (nP == 0)
            {
                nP = this.nPort;
            }

            if (this.hSession != null)
            {
                // An open connection is reused only for the same host; for a new host the old
                // handle is closed before it is replaced.
                if (this.hConnect == null || this.cHostAddress != cIP)
                {
                    if (this.hConnect != null)
                    {
                        VOWin32APILibrary.Functions.InternetCloseHandle(this.hConnect);
                    }
                    // The host is stored so the next call can tell whether the connection can be
                    // reused.
                    this.cHostAddress = cIP;
                    // 3 = INTERNET_SERVICE_HTTP
                    this.hConnect = VOWin32APILibrary.Functions.InternetConnect(this.hSession,
                        new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cHostAddress, aPsz)),
                        checked((ushort)nP),
                        new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cUserName, aPsz)),
                        new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cPassWord, aPsz)),
                        3u, nFlags, 0u);
                }

                if (this.hConnect != null)
                {
                    // The status object is set before the request is opened and removed
                    // afterwards, whether or not the request could be opened.
                    this.__SetStatusObject();
                    // 0x80000000 = INTERNET_FLAG_RELOAD
                    this.hRequest = VOWin32APILibrary.Functions.HttpOpenRequest(this.hConnect,
                        new __Psz(XSharp.Internal.CompilerServices.String2Psz(cMethod, aPsz)),
                        new __Psz(XSharp.Internal.CompilerServices.String2Psz(cDocument, aPsz)),
                        new __Psz(XSharp.Internal.CompilerServices.String2Psz("HTTP/1.1", aPsz)),
                        default(__Psz), IntPtr.Zero, 0x80000000u, (uint)this.__GetStatusContext());

                    if (this.hRequest != null)
                    {
                        this.__SetStatus(this.hRequest);
                        // 0x20000000 = HTTP_ADDREQ_FLAG_ADD
                        VOWin32APILibrary.Functions.HttpAddRequestHeaders(this.hRequest,
                            new __Psz(XSharp.Internal.CompilerServices.String2Psz(cHeader, aPsz)),
                            XSharp.Core.Functions.SLen(cHeader), 0x20000000u);
                        // The body length passed to HttpSendRequest is the character count of
                        // cData.
                        dwLength = XSharp.Core.Functions.SLen(cData);

                        if (VOWin32APILibrary.Functions.HttpSendRequest(this.hRequest, default(__Psz), 0u, (void*)new __Psz(XSharp.Internal.CompilerServices.String2Psz(cData, aPsz)), dwLength))
                        {
                            // The header is read before the body so that setFileSize knows the
                            // total before getResponseWithSize starts reporting progress against
                            // it.
                            cResponseHeader = (string)this.GetResponseHeader();
                            this.setFileSize(cResponseHeader);
                            cResponse = this.getResponseWithSize(new __Usual(oOwner));
                        }

                        // The request is closed after every send attempt, whether it succeeded or
                        // failed.
                        this.CloseRequest();
                    }
                    this.__DelStatusObject();
                }
            }

            return cResponse;
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(aPsz);
        }
    }

    /// <summary>
    /// Returns true only when a non-empty body was received; the argument checks fail before any
    /// network access.
    /// </summary>
    public override __Usual GetFile(params __Usual[] args)
    {
        __Usual cRemoteFile = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        __Usual cNewFile = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
        __Usual lFailIfExists = args != null && args.Length >= 3 ? args[2] : __Usual._NIL;
        string cURL;

        XSharp.RT.Functions.Default(ref lFailIfExists, false);

        XSharp.RT.Functions.Default(ref cRemoteFile, "");
        XSharp.RT.Functions.Default(ref cNewFile, "");

        if (XSharp.Core.Functions.SLen((string)cRemoteFile) == 0)
        {
            return false;
        }

        // Without a target name, the remote name is used as the local file name.
        if (XSharp.Core.Functions.SLen((string)cNewFile) == 0)
        {
            cNewFile = cRemoteFile;
        }

        // When lFailIfExists is set and the target exists, the method returns false without
        // downloading.
        if ((bool)lFailIfExists && XSharp.Core.Functions.File((string)cNewFile))
        {
            return false;
        }

        cURL = (string)this.__GetUrl(cRemoteFile);
        // An empty body counts as failure, and that includes a download cancelled through the
        // owner, because GetResponse clears its result in that case.
        if (XSharp.Core.Functions.SLen((string)this.GetFileByURL(cURL, cNewFile)) == 0)
        {
            return false;
        }

        return true;
    }

    public virtual unsafe __Usual GetFileByURL(params __Usual[] args)
    {
        __Usual cURL = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        __Usual cNewFile = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
        __Usual nFlags = args != null && args.Length >= 3 ? args[2] : __Usual._NIL;
        string cr;
        string g;
        List<IntPtr> aPsz = new List<IntPtr>();

        cr = "";
        // 0x04000000 = INTERNET_FLAG_NO_CACHE_WRITE
        XSharp.RT.Functions.Default(ref nFlags, 0x04000000);
        // Without a URL argument, cCurrentUrl is used.
        XSharp.RT.Functions.Default(ref cURL, this.cCurrentUrl);
        cr = "";
        g = "Accept: */*\r\n\r\n";

        // The session is opened on first use with the proxy settings, and an empty string is
        // returned if that fails.
        if (this.hSession == null)
        {
            if (!(bool)this.Open(__Usual._NIL, this.cProxy, this.cProxyBypass))
            {
                return cr;
            }
        }
        this.__SetStatusObject();

        this.hRequest = VOWin32APILibrary.Functions.InternetOpenUrl(
                            this.hSession,
                            cURL,
                            new __Psz(XSharp.Internal.CompilerServices.String2Psz(g, aPsz)),
                            XSharp.Core.Functions.SLen(g),
                            (uint)nFlags,
                            (uint)this.__GetStatusContext()
                        );
        // The header strings are freed once InternetOpenUrl returns, since no later call uses
        // them.
        XSharp.Internal.CompilerServices.String2PszRelease(aPsz);

        if (!(this.hRequest == null))
        {
            this.__SetStatus(this.hRequest);
            this.GetResponseHeader();
            // cNewFile is passed on so that GetResponse writes the downloaded bytes to that file.
            cr = (string)this.GetResponse(cNewFile);

            this.CloseRequest();
        }
        this.__DelStatusObject();

        return cr;
    }

    /// <summary>
    /// Returns the body as a string, or an empty string when no data was available or the owner
    /// cancelled.
    /// </summary>
    public override unsafe __Usual GetResponse(params __Usual[] args)
    {
        __Usual cNewFile = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        // The raw bytes are kept in a MemoryStream alongside the string, and the file is written
        // from these bytes rather than from the string.
        System.IO.MemoryStream oDatei = new System.IO.MemoryStream();
        uint nLen;
        byte[] aData = new byte[2500];
        string cBlock;
        string cr;

        cr = "";

        fixed (byte* pData = &aData[0])
        {
            // If the query for available data fails, nothing is read and the result stays empty.
            if (VOWin32APILibrary.Functions.InternetQueryDataAvailable(this.hRequest, &nLen, 0u, 0u))
            {
                // ApplicationExec runs the application's event processing, both here and between
                // reads.
                VOGUIClasses.Functions.ApplicationExec(1);
                // For example, with dwBlocks at 4 the size is passed to the owner only when more
                // than 10000 bytes are reported as available.
                if (nLen > checked(this.dwBlocks * 2500u) && XSharp.RT.Functions.IsAssign(this.oOwner, "DOWNLOADSIZE"))
                {
                    ((dlgUpDownload)this.oOwner).DownloadSize = nLen;
                }

                while (VOWin32APILibrary.Functions.InternetReadFile(this.hRequest, pData, 2500u, &nLen))
                {
                    // A successful read of zero bytes marks the end of the body.
                    if (nLen == 0)
                    {
                        break;
                    }
                    cBlock = XSharp.RT.Functions.Mem2String((IntPtr)pData, nLen);
                    cr += cBlock;
                    oDatei.Write(aData, 0, (int)nLen);

                    VOGUIClasses.Functions.ApplicationExec(1);
                    // When the owner's advance returns false, the result is cleared so that no
                    // file is written and the caller sees a failure.
                    if (XSharp.RT.Functions.IsMethod(this.oOwner, "ADVANCE") && !(bool)((dlgUpDownload)this.oOwner).advance())
                    {
                        cr = "";
                        break;
                    }
                }
            }
        }
        // GetFileByURL(cURL, cNewFile): die Antwort wird in cNewFile gespeichert
        if (XSharp.RT.Functions.IsString(cNewFile) && !XSharp.RT.Functions.Empty(cNewFile) && cr != "")
        {
            // Skipped when the download was cancelled or returned nothing, so an existing file is
            // left as it was.
            System.IO.File.WriteAllBytes((string)cNewFile, oDatei.ToArray());
        }

        return cr;
    }

    /// <summary>
    /// Reads the whole body of the current hRequest into a string, reports progress after every
    /// read, and also stores the result in cResponse.
    /// </summary>
    public virtual unsafe string getResponseWithSize(__Usual oOwner)
    {
        byte[] aData = new byte[2500];
        uint nLen;
        string cr;

        cr = "";

        fixed (byte* pData = &aData[0])
        {
            this.nDownloadFileSize = 0;

            while (VOWin32APILibrary.Functions.InternetReadFile(this.hRequest, pData, 2500u, &nLen))
            {
                // The count is added before the zero-length check, so the final empty read adds
                // nothing but still sends the owner one last progress update with the complete
                // total.
                this.nDownloadFileSize = checked(this.nDownloadFileSize + nLen);

                if (XSharp.RT.Functions.IsMethod(__Usual.ToObject(oOwner), "SETDOWNLOADSCROLLBAR"))
                {
                    XSharp.RT.Functions.Send(oOwner, "setDownloadScrollBar", this.nFileSize, this.nDownloadFileSize);
                }

                if (nLen == 0)
                {
                    break;
                }

                cr += XSharp.RT.Functions.Mem2String((IntPtr)pData, nLen);
            }

            this.cResponse = cr;

            return cr;
        }
    }

    public virtual void setFileSize(__Usual cRespHeader)
    {
        if (XSharp.Core.Functions.SLen((string)cRespHeader) > 0)
        {
            // Reading starts 16 characters after the start of the header name, which is past the
            // colon and one space, and Val parses the leading number; for "Content-Length: 5120"
            // that yields 5120. An empty header leaves the previous value in place.
            this.nFileSize = (uint)XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(cRespHeader, checked(XSharp.Core.Functions.At("Content-Length:", (string)cRespHeader) + 16u), 20));
        }
    }
}
