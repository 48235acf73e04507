// Stand-in for the VO Internet classes CSocket, CEmail, CSmtp and CPop: SMTP and POP3 over TCP sockets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using XSharp;
using XSharp.Internal;

namespace VO
{
	/// <summary>A TCP connection that sends text and reads reply lines.</summary>
	public class CSocket
	{
		private TcpClient oClient;
		private NetworkStream oStream;
		private readonly List<byte> aPending = new List<byte>();
		public uint Error;
		public int Timeout = 30000;

		public bool Connected => oClient != null && oClient.Connected;

		public bool connect(string cHost, ushort nPort)
		{
			Close();
			try
			{
				oClient = new TcpClient();
				IAsyncResult r = oClient.BeginConnect(cHost, nPort, null, null);
				if (!r.AsyncWaitHandle.WaitOne(Timeout) || !oClient.Connected)
					throw new SocketException(10060);
				oClient.EndConnect(r);
				oClient.ReceiveTimeout = Timeout;
				oClient.SendTimeout = Timeout;
				oStream = oClient.GetStream();
				Error = 0;
				return true;
			}
			catch (SocketException e)
			{
				Error = (uint)e.ErrorCode;
				VOInternetClasses.Functions.nLastSocketError = e.ErrorCode;
				Close();
				return false;
			}
		}

		internal bool Send(string cData)
		{
			try
			{
				byte[] b = U.Ansi.GetBytes(cData);
				oStream.Write(b, 0, b.Length);
				return true;
			}
			catch (Exception e) when (e is IOException || e is SocketException || e is NullReferenceException || e is ObjectDisposedException)
			{
				Error = 10054;
				VOInternetClasses.Functions.nLastSocketError = 10054;
				return false;
			}
		}

		/// <summary>One line without its CR LF; null when the connection ended or timed out.</summary>
		internal string ReadLine()
		{
			try
			{
				while (true)
				{
					int i = aPending.IndexOf((byte)'\n');
					if (i >= 0)
					{
						string line = U.Ansi.GetString(aPending.GetRange(0, i).ToArray()).TrimEnd('\r');
						aPending.RemoveRange(0, i + 1);
						return line;
					}
					byte[] b = new byte[4096];
					int n = oStream.Read(b, 0, b.Length);
					if (n <= 0) return null;
					for (int k = 0; k < n; k++) aPending.Add(b[k]);
				}
			}
			catch (Exception e) when (e is IOException || e is SocketException || e is NullReferenceException || e is ObjectDisposedException)
			{
				Error = 10060;
				VOInternetClasses.Functions.nLastSocketError = 10060;
				return null;
			}
		}

		public void Close()
		{
			aPending.Clear();
			try { oStream?.Dispose(); oClient?.Close(); } catch (Exception) { }
			oStream = null;
			oClient = null;
		}
	}

	/// <summary>An e-mail: sender, recipients, subject, body, attachments, extra header (Cargo).</summary>
	public class CEmail
	{
		[ClipperCallingConvention(new string[] { "cRawMail", "uStorage" })]
		public CEmail(params __Usual[] args)
		{
			// cRawMail and uStorage are ignored, so a raw message given here is not parsed into
			// the properties, unlike VO's CEmail, which decodes it.
			Boundary = "----=_NextPart_" + Guid.NewGuid().ToString("N");
		}

		public virtual __Usual FromAddress { get; set; } = "";
		public virtual __Usual FromName { get; set; } = "";
		public virtual __Usual ReplyTo { get; set; } = "";
		public virtual __Usual Subject { get; set; } = "";
		public virtual __Usual DestList { get; set; }
		public virtual __Usual CCList { get; set; }
		public virtual __Usual BCCList { get; set; }
		public virtual __Usual AttachmentFileList { get; set; }
		public virtual __Usual MailBody { get; set; } = "";
		public virtual __Usual Cargo { get; set; } = "";
		public virtual __Usual Boundary { get; set; }
	}

	/// <summary>Common part of the mail protocols: host, port, socket, last reply, status callbacks.</summary>
	public class CMailAbstract
	{
		protected CSocket oSocket = new CSocket();
		protected uint nError;
		protected string cReply = "";
		protected ushort wHostPort;
		protected string cHostAddress = "";
		protected string cDomainName = "localhost";
		protected int nTimeout = 30000;

		[ClipperCallingConvention(new string[] { })]
		public CMailAbstract(params __Usual[] args)
		{
		}

		public virtual __Usual RemoteHost { get => cHostAddress; set => cHostAddress = U.Str(value); }
		public virtual __Usual Timeout { get => nTimeout; set { nTimeout = (int)U.Int(value); oSocket.Timeout = nTimeout; } }
		public virtual __Usual Error => nError;
		public virtual __Usual Reply => cReply;

		[ClipperCallingConvention(new string[] { "nContext", "nStatus", "pStatusInfo", "nStatusLength" })]
		public virtual __Usual InternetStatus(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "cBuffer" })]
		public virtual __Usual SendRemote(params __Usual[] args) => oSocket.Send(U.Str(U.Arg(args, 0)));

		/// <summary>Host and port of RemoteHost ("host" or "host:port"; the port otherwise from wHostPort).</summary>
		protected void SplitHost(out string cHost, out ushort nPort)
		{
			cHost = cHostAddress.Trim();
			nPort = wHostPort;
			int i = cHost.LastIndexOf(':');
			if (i > 0 && ushort.TryParse(cHost.Substring(i + 1), out ushort p))
			{
				nPort = p;
				cHost = cHost.Substring(0, i);
			}
		}
	}

	/// <summary>SMTP: sends the CEmail given to the constructor with SendMail.</summary>
	public class CSmtp : CMailAbstract
	{
		protected CEmail oEmail;

		[ClipperCallingConvention(new string[] { "oEmail", "cServer" })]
		public CSmtp(params __Usual[] args) : base(args)
		{
			wHostPort = 25;
			foreach (__Usual u in args ?? new __Usual[0])
			{
				object o = __Usual.ToObject(u);
				if (o is CEmail m) oEmail = m;
				else if (o is string s) cHostAddress = s;
			}
		}

		/// <summary>Reads one reply (all its continuation lines) into cReply.</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual RecvRemote(params __Usual[] args)
		{
			var sb = new StringBuilder();
			string line;
			do
			{
				line = oSocket.ReadLine();
				if (line == null) { cReply = sb.ToString(); return false; }
				if (sb.Length > 0) sb.Append("\r\n");
				sb.Append(line);
			} while (line.Length > 3 && line[3] == '-');
			cReply = sb.ToString();
			InternetStatus(0u, 41, cReply, (uint)cReply.Length);
			return true;
		}

		/// <summary>TRUE for a positive reply (2xx, or 3xx that asks for more); else the reply code goes to nError.</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual CheckReply(params __Usual[] args)
		{
			if (cReply.Length > 0 && (cReply[0] == '2' || cReply[0] == '3'))
				return true;
			uint.TryParse(cReply.Length >= 3 ? cReply.Substring(0, 3) : "", out uint code);
			nError = code == 0 ? 1u : code;
			return false;
		}

		/// <summary>Connects to the server and greets it (EHLO, else HELO).</summary>
		[ClipperCallingConvention(new string[] { "cIP", "nPort" })]
		public virtual __Usual ConnectRemote(params __Usual[] args)
		{
			string cIP = U.Str(U.Arg(args, 0));
			long nPort = U.Int(U.Arg(args, 1));
			if (!oSocket.connect(cIP, (ushort)(nPort > 0 ? nPort : wHostPort)))
			{
				nError = oSocket.Error;
				return false;
			}
			if (!(bool)RecvRemote() || !(bool)CheckReply()) return false;
			if (Command("EHLO " + cDomainName)) return true;
			return Command("HELO " + cDomainName);
		}

		/// <summary>Sends the e-mail: connect, MAIL FROM, RCPT TO for every recipient, DATA, QUIT.</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual SendMail(params __Usual[] args)
		{
			nError = 0;
			if (oEmail == null) return false;
			SplitHost(out string cHost, out ushort nPort);
			InternetStatus(0u, 20, cHost, (uint)cHost.Length);
			try
			{
				if (!oSocket.Connected && !(bool)ConnectRemote(cHost, nPort))
					return false;
				InternetStatus(0u, 21, IntPtr.Zero, 0);
				if (!Command("MAIL FROM:<" + Address(U.Str(oEmail.FromAddress)) + ">")) return false;
				var aTo = List(oEmail.DestList);
				var aCc = List(oEmail.CCList);
				var aBcc = List(oEmail.BCCList);
				var all = new List<string>(aTo);
				all.AddRange(aCc);
				all.AddRange(aBcc);
				if (all.Count == 0) { nError = 501; return false; }
				foreach (string r in all)
					if (!Command("RCPT TO:<" + Address(r) + ">")) return false;
				if (!Command("DATA")) return false;
				InternetStatus(0u, 30, IntPtr.Zero, 0);

				var aFiles = List(oEmail.AttachmentFileList);
				bool lAttach = aFiles.Count > 0;
				string cCargo = U.Str(oEmail.Cargo).Trim();
				var h = new StringBuilder();
				string cFromName = U.Str(oEmail.FromName);
				h.Append("From: " + (cFromName.Length > 0 ? (Encode(cFromName) == cFromName ? "\"" + cFromName + "\"" : Encode(cFromName)) + " " : "") + "<" + Address(U.Str(oEmail.FromAddress)) + ">\r\n");
				h.Append("To: " + string.Join(", ", aTo) + "\r\n");
				if (aCc.Count > 0) h.Append("Cc: " + string.Join(", ", aCc) + "\r\n");
				if (U.Str(oEmail.ReplyTo).Length > 0) h.Append("Reply-To: " + U.Str(oEmail.ReplyTo) + "\r\n");
				h.Append("Subject: " + Encode(U.Str(oEmail.Subject)) + "\r\n");
				h.Append("Date: " + DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss ", System.Globalization.CultureInfo.InvariantCulture) + DateTime.Now.ToString("zzz").Replace(":", "") + "\r\n");
				h.Append("MIME-Version: 1.0\r\n");
				if (lAttach)
					h.Append("Content-Type: multipart/mixed; boundary=\"" + U.Str(oEmail.Boundary) + "\"\r\n\r\nThis is a multi-part message in MIME format.\r\n\r\n");
				else
					h.Append(ContentType(cCargo) + "Content-Transfer-Encoding: 8bit\r\n\r\n");
				if (!(bool)SendRaw(h.ToString())) return false;

				U.TryCall(this, "SendMailBody", out __Usual ok, lAttach);
				if (!U.Logic(ok)) return false;

				if (lAttach)
				{
					foreach (string f in aFiles)
					{
						string cName = Path.GetFileName(f);
						var sb = new StringBuilder();
						sb.Append("--" + U.Str(oEmail.Boundary) + "\r\n");
						sb.Append("Content-Type: application/octet-stream; name=\"" + cName + "\"\r\n");
						sb.Append("Content-Transfer-Encoding: base64\r\n");
						sb.Append("Content-Disposition: attachment; filename=\"" + cName + "\"\r\n\r\n");
						sb.Append(Convert.ToBase64String(File.ReadAllBytes(f), Base64FormattingOptions.InsertLineBreaks));
						sb.Append("\r\n\r\n");
						if (!(bool)SendRaw(sb.ToString())) return false;
					}
					if (!(bool)SendRaw("--" + U.Str(oEmail.Boundary) + "--\r\n")) return false;
				}
				if (!Command("\r\n.")) return false;
				Command("QUIT");
				return true;
			}
			finally
			{
				InternetStatus(0u, 50, IntPtr.Zero, 0);
				oSocket.Close();
				InternetStatus(0u, 51, IntPtr.Zero, 0);
			}
		}

		/// <summary>The mail body: as the first MIME part when there are attachments.</summary>
		[ClipperCallingConvention(new string[] { "lAttach" })]
		public virtual __Usual SendMailBody(params __Usual[] args)
		{
			string cBody = U.Str(oEmail.MailBody);
			if (U.Logic(U.Arg(args, 0)))
				return SendRaw("--" + U.Str(oEmail.Boundary) + "\r\n" + ContentType(U.Str(oEmail.Cargo).Trim()) + "Content-Transfer-Encoding: 8bit\r\n\r\n" + cBody + "\r\n\r\n");
			return SendRaw(cBody + "\r\n");
		}

		/// <summary>Sends message text as it is (lines starting with a dot are doubled).</summary>
		[ClipperCallingConvention(new string[] { "cData" })]
		public virtual __Usual SendRaw(params __Usual[] args)
		{
			string cData = U.Str(U.Arg(args, 0));
			cData = (cData.StartsWith(".") ? "." : "") + cData.Replace("\n.", "\n..");
			bool ok = (bool)SendRemote(cData);
			if (ok) InternetStatus(0u, 31, cData, (uint)cData.Length);
			return ok;
		}

		private bool Command(string cLine) =>
			(bool)SendRemote(cLine + "\r\n") && (bool)RecvRemote() && (bool)CheckReply();

		private static string ContentType(string cCargo) =>
			(cCargo.Length > 0 ? cCargo.TrimEnd(';', '\r', '\n') : "Content-Type: text/plain") + "; charset=\"windows-1252\"\r\n";

		private static string Address(string c)
		{
			int i = c.IndexOf('<'), j = c.IndexOf('>');
			return (i >= 0 && j > i ? c.Substring(i + 1, j - i - 1) : c).Trim();
		}

		private static string Encode(string c)
		{
			foreach (char ch in c)
				if (ch > 126) return "=?windows-1252?B?" + Convert.ToBase64String(U.Ansi.GetBytes(c)) + "?=";
			return c;
		}

		private static List<string> List(__Usual u)
		{
			var l = new List<string>();
			object o = __Usual.ToObject(u);
			if (o is __Array a)
			{
				foreach (__Usual x in a) { string s = U.Str(x).Trim(); if (s.Length > 0) l.Add(s); }
			}
			else if (o != null)
			{
				foreach (string s in U.Str(u).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
					if (s.Trim().Length > 0) l.Add(s.Trim());
			}
			return l;
		}
	}

	/// <summary>POP3: log on (also used before SMTP) and disconnect.</summary>
	public class CPop : CMailAbstract
	{
		protected string cUserName = "";
		/// <summary>
		/// Only log-on and disconnect exist here: no message can be listed, fetched or deleted,
		/// unlike VO's CPop.
		/// </summary>
		protected string cPassWord = "";

		[ClipperCallingConvention(new string[] { "cServer", "cUser", "cPassword" })]
		public CPop(params __Usual[] args) : base(args)
		{
			wHostPort = 110;
			cHostAddress = U.Str(U.Arg(args, 0));
			cUserName = U.Str(U.Arg(args, 1));
			cPassWord = U.Str(U.Arg(args, 2));
		}

		[ClipperCallingConvention(new string[] { "cUser", "cPassword" })]
		public virtual __Usual LogOn(params __Usual[] args)
		{
			if (!U.IsNil(U.Arg(args, 0))) cUserName = U.Str(U.Arg(args, 0));
			if (!U.IsNil(U.Arg(args, 1))) cPassWord = U.Str(U.Arg(args, 1));
			SplitHost(out string cHost, out ushort nPort);
			oSocket.Timeout = nTimeout;
			if (!oSocket.connect(cHost, nPort)) { nError = oSocket.Error; return false; }
			if (Reply() && Command("USER " + cUserName) && Command("PASS " + cPassWord))
				return true;
			oSocket.Close();
			return false;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Disconnect(params __Usual[] args)
		{
			if (oSocket.Connected) Command("QUIT");
			oSocket.Close();
			return true;
		}

		private bool Reply()
		{
			cReply = oSocket.ReadLine() ?? "";
			if (cReply.StartsWith("+OK")) return true;
			nError = 1;
			return false;
		}

		private bool Command(string cLine) => (bool)SendRemote(cLine + "\r\n") && Reply();
	}
}
