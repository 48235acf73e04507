// Stand-in for the VO Win32 API library: the WinINet calls the code makes, done for real over System.Net (handles are keys of a table).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using XSharp;

namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		private sealed class NetHandle
		{
			public string Host, User, Password, Verb = "GET", Path = "/", Url;
			public int Port;
			public List<string> Headers = new List<string>();
			public string ResponseHeader = "";
			public MemoryStream Body;
		}

		private static readonly Dictionary<long, NetHandle> netHandles = new Dictionary<long, NetHandle>();
		private static long nextNetHandle = 0x40000000;

		private static IntPtr NewNet(NetHandle h) { lock (netHandles) { long k = nextNetHandle++; netHandles[k] = h; return new IntPtr(k); } }
		private static NetHandle Net(IntPtr h) { lock (netHandles) return netHandles.TryGetValue((long)h, out NetHandle n) ? n : null; }

		private static void AddHeaders(NetHandle h, string headers)
		{
			foreach (string line in (headers ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
				if (line.IndexOf(':') > 0) h.Headers.Add(line);
		}

		private static bool Send(NetHandle h, byte[] body)
		{
			// Any failure below, whatever its cause, returns false with the same lastError code.
			// WinINet instead sets a code that matches the failure, such as a timeout or an
			// unresolved name.
			try
			{
				var req = (HttpWebRequest)WebRequest.Create(h.Url);
				req.Method = h.Verb;
				req.Timeout = 30000;
				if (!string.IsNullOrEmpty(h.User)) req.Credentials = new NetworkCredential(h.User, h.Password ?? "");
				foreach (string line in h.Headers)
				{
					string name = line.Substring(0, line.IndexOf(':')).Trim(), value = line.Substring(line.IndexOf(':') + 1).Trim();
					try
					{
						switch (name.ToLowerInvariant())
						{
							case "accept": req.Accept = value; break;
							case "content-type": req.ContentType = value; break;
							case "user-agent": req.UserAgent = value; break;
							case "referer": req.Referer = value; break;
							case "connection": case "host": case "content-length": break;
							default: req.Headers[name] = value; break;
						}
					}
					catch (ArgumentException) { }
				}
				if (body != null && body.Length > 0 && h.Verb != "GET")
				{
					req.ContentLength = body.Length;
					using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
				}
				HttpWebResponse resp;
				try { resp = (HttpWebResponse)req.GetResponse(); }
				catch (WebException e) when (e.Response is HttpWebResponse r) { resp = r; }
				using (resp)
				using (Stream s = resp.GetResponseStream())
				{
					h.ResponseHeader = "HTTP/" + resp.ProtocolVersion + " " + (int)resp.StatusCode + " " + resp.StatusDescription + "\r\n" + resp.Headers;
					h.Body = new MemoryStream();
					s.CopyTo(h.Body);
					h.Body.Position = 0;
				}
				return true;
			}
			catch (Exception) { lastError = 12029; return false; }
		}

		/// <summary>A connection to a host (nothing is sent yet).</summary>
		public static IntPtr InternetConnect(IntPtr hInternet, __Psz lpszServerName, ushort nServerPort, __Psz lpszUserName, __Psz lpszPassword, uint dwService, uint dwFlags, uint dwContext)
		{
			// hInternet is only checked for zero, not looked up, so any non-zero value passes as
			// an open session, unlike in WinINet.
			if (hInternet == IntPtr.Zero) { lastError = 6; return IntPtr.Zero; }
			return NewNet(new NetHandle { Host = S(lpszServerName), Port = nServerPort, User = S(lpszUserName), Password = S(lpszPassword) });
		}

		public static IntPtr HttpOpenRequest(IntPtr hConnect, __Psz lpszVerb, __Psz lpszObjectName, __Psz lpszVersion, __Psz lpszReferrer, IntPtr lplpszAcceptTypes, uint dwFlags, uint dwContext)
		{
			NetHandle c = Net(hConnect);
			if (c == null) { lastError = 6; return IntPtr.Zero; }
			string host = c.Host ?? "";
			string path = S(lpszObjectName) ?? "/";
			if (!path.StartsWith("/")) path = "/" + path;
			string scheme = (dwFlags & 0x00800000) != 0 || c.Port == 443 ? "https" : "http";
			string url = host.Contains("://") ? host.TrimEnd('/') + path : scheme + "://" + host + (c.Port == 0 || c.Port == 80 || c.Port == 443 ? "" : ":" + c.Port) + path;
			var r = new NetHandle { Host = c.Host, Port = c.Port, User = c.User, Password = c.Password, Verb = string.IsNullOrEmpty(S(lpszVerb)) ? "GET" : S(lpszVerb).ToUpperInvariant(), Path = path, Url = url };
			if (!lpszReferrer.IsNull) r.Headers.Add("Referer: " + S(lpszReferrer));
			return NewNet(r);
		}

		public static bool HttpAddRequestHeaders(IntPtr hRequest, __Psz lpszHeaders, uint dwHeadersLength, uint dwModifiers)
		{
			NetHandle r = Net(hRequest);
			if (r == null) return false;
			string h = S(lpszHeaders) ?? "";
			if (dwHeadersLength != 0xFFFFFFFF && dwHeadersLength < h.Length) h = h.Substring(0, (int)dwHeadersLength);
			AddHeaders(r, h);
			return true;
		}

		public static bool HttpSendRequest(IntPtr hRequest, __Psz lpszHeaders, uint dwHeadersLength, void* lpOptional, uint dwOptionalLength)
		{
			NetHandle r = Net(hRequest);
			if (r == null) { lastError = 6; return false; }
			AddHeaders(r, S(lpszHeaders));
			byte[] body = new byte[lpOptional == null ? 0 : dwOptionalLength];
			for (int i = 0; i < body.Length; i++) body[i] = ((byte*)lpOptional)[i];
			return Send(r, body);
		}

		/// <summary>GET of a URL (http, https, file); the returned handle reads the body.</summary>
		public static IntPtr InternetOpenUrl(IntPtr hInternet, __Usual lpszUrl, __Psz lpszHeaders, uint dwHeadersLength, uint dwFlags, uint dwContext)
		{
			if (hInternet == IntPtr.Zero) { lastError = 6; return IntPtr.Zero; }
			var r = new NetHandle { Url = (string)lpszUrl };
			string h = S(lpszHeaders) ?? "";
			if (dwHeadersLength != 0xFFFFFFFF && dwHeadersLength < h.Length) h = h.Substring(0, (int)dwHeadersLength);
			AddHeaders(r, h);
			// The whole response is fetched and held in memory before the handle is returned,
			// whereas WinINet lets InternetReadFile read the body as it arrives.
			return Send(r, null) ? NewNet(r) : IntPtr.Zero;
		}
		public static IntPtr InternetOpenUrl(IntPtr hInternet, string lpszUrl, __Psz lpszHeaders, uint dwHeadersLength, uint dwFlags, uint dwContext)
			=> InternetOpenUrl(hInternet, (__Usual)lpszUrl, lpszHeaders, dwHeadersLength, dwFlags, dwContext);

		/// <summary>Reads the next block of the response body; *lpdwNumberOfBytesRead 0 at the end.</summary>
		public static bool InternetReadFile(IntPtr hFile, byte* lpBuffer, uint dwNumberOfBytesToRead, uint* lpdwNumberOfBytesRead)
		{
			NetHandle r = Net(hFile);
			if (lpdwNumberOfBytesRead != null) *lpdwNumberOfBytesRead = 0;
			if (r == null || r.Body == null) { lastError = 6; return false; }
			byte[] tmp = new byte[dwNumberOfBytesToRead];
			int n = r.Body.Read(tmp, 0, tmp.Length);
			for (int i = 0; i < n; i++) lpBuffer[i] = tmp[i];
			if (lpdwNumberOfBytesRead != null) *lpdwNumberOfBytesRead = (uint)n;
			return true;
		}

		/// <summary>Bytes of the response body not read yet.</summary>
		public static bool InternetQueryDataAvailable(IntPtr hFile, uint* lpdwNumberOfBytesAvailable, uint dwFlags, uint dwContext)
		{
			NetHandle r = Net(hFile);
			if (r == null || r.Body == null) { lastError = 6; return false; }
			if (lpdwNumberOfBytesAvailable != null) *lpdwNumberOfBytesAvailable = (uint)(r.Body.Length - r.Body.Position);
			return true;
		}

		/// <summary>HTTP_QUERY_RAW_HEADERS_CRLF (22): the status line and headers of the response, "" for an unknown handle.</summary>
		public static string HttpQueryRawHeaders(IntPtr hRequest) => Net(hRequest)?.ResponseHeader ?? "";

		public static bool InternetCloseHandle(IntPtr hInternet)
		{
			// An unknown or already closed handle still gives true, whereas WinINet fails with an
			// invalid-handle error.
			lock (netHandles) { if (netHandles.TryGetValue((long)hInternet, out NetHandle n)) { n.Body?.Dispose(); netHandles.Remove((long)hInternet); } }
			return true;
		}
	}
}
