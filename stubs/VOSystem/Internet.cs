// Stand-in for the VO Internet classes CSession, CHttp, CFtp (over System.Net) and the handle bookkeeping they share.
using System;
using System.IO;
using System.Net;
using System.Threading;
using XSharp;
using XSharp.Internal;

namespace VO
{
	/// <summary>An Internet session: handles, host, user, proxy and status callbacks.</summary>
	public class CSession
	{
		public IntPtr hSession;
		public IntPtr hConnect;
		public string cHostAddress = "";
		public string cUserName = "";
		public string cPassWord = "";
		public string cProxy = "";
		public string cProxyBypass = "";
		public uint nPort;
		protected string cAgent = "";
		protected uint nError;
		protected uint nContext;

		private static int nLastHandle;
		/// <summary>
		/// Handles here are numbers from a shared counter and nothing is opened with them, unlike
		/// VO, where hSession and hConnect are WinINet handles.
		/// </summary>
		internal static IntPtr NewHandle() => new IntPtr(Interlocked.Increment(ref nLastHandle));

		[ClipperCallingConvention(new string[] { "cCaption", "n", "lStat" })]
		public CSession(params __Usual[] args)
		{
			cAgent = U.Str(U.Arg(args, 0));
			nContext = (uint)Interlocked.Increment(ref nLastHandle);
		}

		[ClipperCallingConvention(new string[] { "nType", "cProxy", "cProxyBypass" })]
		public virtual __Usual Open(params __Usual[] args)
		{
			if (!U.IsNil(U.Arg(args, 1))) cProxy = U.Str(U.Arg(args, 1));
			if (!U.IsNil(U.Arg(args, 2))) cProxyBypass = U.Str(U.Arg(args, 2));
			if (hSession == IntPtr.Zero) hSession = NewHandle();
			return true;
		}

		/// <summary>
		/// Connects to cIP. For FTP (this is a CFtp) the user logs in: hConnect stays zero when that fails.
		/// Not virtual: a subclass's ConnectRemote reaches this one through SendClass(#CONNECTREMOTE, #CSESSION).
		/// </summary>
		[ClipperCallingConvention(new string[] { "cIP", "nService", "nFlags", "nContext" })]
		public __Usual ConnectRemote(params __Usual[] args)
		{
			string cIP = U.Str(U.Arg(args, 0));
			long nFlags = U.Int(U.Arg(args, 2));
			if (hSession == IntPtr.Zero) Open();
			cHostAddress = cIP;
			hConnect = IntPtr.Zero;
			if (this is CFtp ftp)
			{
				if (!ftp.LogIn((nFlags & 0x08000000) != 0)) return false;
			}
			hConnect = NewHandle();
			InternetStatus(nContext, 21, IntPtr.Zero, 0);
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual CloseRemote(params __Usual[] args)
		{
			// Only the number in hConnect is cleared: no connection is held here, unlike VO, which
			// closes the WinINet connection handle.
			hConnect = IntPtr.Zero;
			return true;
		}

		[ClipperCallingConvention(new string[] { "nContext", "nStatus", "pStatusInfo", "nStatusLength" })]
		public virtual __Usual InternetStatus(params __Usual[] args) => __Usual._NIL;

		public virtual uint __GetStatusContext() => nContext;
		public virtual void __SetStatusObject() { }
		public virtual void __DelStatusObject() { }
		public virtual void __SetStatus(IntPtr hInternet) { }

		internal IWebProxy MakeProxy()
		{
			if (string.IsNullOrEmpty(cProxy)) return null;
			string p = cProxy.Contains("://") ? cProxy : "http://" + cProxy;
			return new WebProxy(p, true, string.IsNullOrEmpty(cProxyBypass) ? new string[0] : cProxyBypass.Split(new[] { ';', ' ', ',' }, StringSplitOptions.RemoveEmptyEntries));
		}
	}

	/// <summary>HTTP client: documents and files by URL, through a proxy when one is set.</summary>
	public class CHttp : CSession
	{
		public IntPtr hRequest;
		public string cCurrentUrl = "";
		public string cResponse = "";
		protected string cResponseHeader = "";
		protected string cErrorMsg = "";

		[ClipperCallingConvention(new string[] { "cCaption", "nPort", "lNoOpen" })]
		public CHttp(params __Usual[] args) : base(args)
		{
			long n = U.Int(U.Arg(args, 1));
			nPort = n > 0 ? (uint)n : 80u;
			if (!U.Logic(U.Arg(args, 2))) Open();
		}

		public virtual string ErrorMsg => cErrorMsg;

		[ClipperCallingConvention(new string[] { "cIP" })]
		public new virtual __Usual ConnectRemote(params __Usual[] args) => base.ConnectRemote(args);

		/// <summary>The URL of a file on the connected host (cRemoteFile itself when it is a URL).</summary>
		[ClipperCallingConvention(new string[] { "cRemoteFile" })]
		public virtual __Usual __GetUrl(params __Usual[] args)
		{
			string cFile = U.Str(U.Arg(args, 0));
			if (cFile.Contains("://")) return cFile;
			string cBase = cHostAddress.Contains("://") ? cHostAddress : "http://" + cHostAddress + (nPort != 80 && nPort != 0 ? ":" + nPort : "");
			return cBase.TrimEnd('/') + "/" + cFile.TrimStart('/');
		}

		/// <summary>GET of a URL; the body as an ANSI string, "" on failure (ErrorMsg tells why).</summary>
		[ClipperCallingConvention(new string[] { "cURL" })]
		public virtual __Usual GetDocumentByURL(params __Usual[] args)
		{
			string cURL = U.Str(U.Arg(args, 0));
			byte[] data = Download(cURL);
			cResponse = data == null ? "" : U.Ansi.GetString(data);
			return cResponse;
		}

		/// <summary>Downloads cRemoteFile of the connected host into cNewFile.</summary>
		[ClipperCallingConvention(new string[] { "cRemoteFile", "cNewFile", "lFailIfExists" })]
		public virtual __Usual GetFile(params __Usual[] args)
		{
			string cRemote = U.Str(U.Arg(args, 0));
			string cNew = U.Str(U.Arg(args, 1));
			if (cRemote.Length == 0) return false;
			if (cNew.Length == 0) cNew = Path.GetFileName(cRemote);
			if (U.Logic(U.Arg(args, 2)) && File.Exists(cNew)) return false;
			byte[] data = Download(U.Str(__GetUrl(cRemote)));
			if (data == null) return false;
			File.WriteAllBytes(cNew, data);
			return true;
		}

		[ClipperCallingConvention(new string[] { "cNewFile" })]
		public virtual __Usual GetResponse(params __Usual[] args) => cResponse;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GetResponseHeader(params __Usual[] args) => cResponseHeader;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual CloseRequest(params __Usual[] args)
		{
			hRequest = IntPtr.Zero;
			return true;
		}

		private byte[] Download(string cURL)
		{
			cErrorMsg = "";
			cCurrentUrl = cURL;
			cResponseHeader = "";
			if (hSession == IntPtr.Zero) Open();
			try
			{
				var req = (HttpWebRequest)WebRequest.Create(cURL);
				req.Method = "GET";
				req.UserAgent = string.IsNullOrEmpty(cAgent) ? "VO" : cAgent;
				req.Timeout = 30000;
				req.Proxy = MakeProxy();
				if (cUserName.Length > 0) req.Credentials = new NetworkCredential(cUserName, cPassWord);
				hRequest = NewHandle();
				using (var resp = (HttpWebResponse)req.GetResponse())
				using (var s = resp.GetResponseStream())
				using (var m = new MemoryStream())
				{
					cResponseHeader = "HTTP/" + resp.ProtocolVersion + " " + (int)resp.StatusCode + " " + resp.StatusDescription + "\r\n" + resp.Headers;
					s.CopyTo(m);
					return m.ToArray();
				}
			}
			catch (WebException e)
			{
				cErrorMsg = e.Message;
				nError = e.Response is HttpWebResponse r ? (uint)r.StatusCode : 12029u;
				return null;
			}
			catch (Exception e)
			{
				cErrorMsg = e.Message;
				nError = 12005u;
				return null;
			}
			finally
			{
				hRequest = IntPtr.Zero;
			}
		}
	}

	/// <summary>FTP client: log-in test of the connection (passive or active).</summary>
	public class CFtp : CSession
	{
		[ClipperCallingConvention(new string[] { "cCaption", "n", "lStat" })]
		public CFtp(params __Usual[] args) : base(args)
		{
			nPort = 21;
			Open();
		}

		public virtual __Usual Error { get => nError; set => nError = (uint)U.Int(value); }
		public virtual __Usual UserName { get => cUserName; set => cUserName = U.Str(value); }
		public virtual __Usual PassWord { get => cPassWord; set => cPassWord = U.Str(value); }
		public virtual __Usual Port { get => nPort; set => nPort = (uint)U.Int(value); }
		public virtual __Usual Proxy { get => cProxy; set => cProxy = U.Str(value); }

		[ClipperCallingConvention(new string[] { "cIP", "cID", "cPw" })]
		public new virtual __Usual ConnectRemote(params __Usual[] args)
		{
			if (!U.IsNil(U.Arg(args, 1))) cUserName = U.Str(U.Arg(args, 1));
			if (!U.IsNil(U.Arg(args, 2))) cPassWord = U.Str(U.Arg(args, 2));
			return base.ConnectRemote(U.Arg(args, 0), 1, 0x08000000, nContext);
		}

		/// <summary>
		/// Tests the log-in with a single PWD request whose response is closed at once, so no FTP
		/// session stays open after ConnectRemote, unlike VO's CFtp, where hConnect is a live FTP
		/// connection.
		/// </summary>
		internal bool LogIn(bool lPassive)
		{
			try
			{
				string host = cHostAddress.Contains("://") ? new Uri(cHostAddress).Host : cHostAddress;
				var req = (FtpWebRequest)WebRequest.Create("ftp://" + host + ":" + (nPort == 0 ? 21 : nPort) + "/");
				req.Method = WebRequestMethods.Ftp.PrintWorkingDirectory;
				req.Credentials = new NetworkCredential(cUserName.Length > 0 ? cUserName : "anonymous", cPassWord);
				req.UsePassive = lPassive;
				req.Timeout = 15000;
				req.Proxy = null;
				using (req.GetResponse()) { }
				nError = 0;
				return true;
			}
			catch (WebException e)
			{
				nError = e.Response is FtpWebResponse r && (int)r.StatusCode == 530 ? 12014u : 12029u;
				VOInternetClasses.Functions.nLastSocketError = (int)nError;
				return false;
			}
		}
	}
}
