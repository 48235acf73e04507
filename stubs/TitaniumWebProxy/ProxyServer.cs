// Stand-in for Titanium.Web.Proxy: an explicit HTTP proxy on a local endpoint that forwards plain HTTP requests.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Titanium.Web.Proxy.EventArguments;
using Titanium.Web.Proxy.Models;

namespace Titanium.Web.Proxy.Models
{
	public class ExplicitProxyEndPoint
	{
		public IPAddress IpAddress { get; }
		public int Port { get; }
		public bool DecryptSsl { get; }

		/// <summary>
		/// DecryptSsl is only stored here and nothing reads it, whereas Titanium.Web.Proxy decrypts
		/// HTTPS traffic through the endpoint when it is true.
		/// </summary>
		public ExplicitProxyEndPoint(IPAddress ipAddress, int port, bool decryptSsl)
		{
			IpAddress = ipAddress;
			Port = port;
			DecryptSsl = decryptSsl;
		}
	}
}

namespace Titanium.Web.Proxy.EventArguments
{
	public class Request
	{
		public Uri Url { get; internal set; }
	}

	public class HttpWebClient
	{
		public Request Request { get; } = new Request();
	}

	public class SessionEventArgs : EventArgs
	{
		public HttpWebClient WebSession { get; } = new HttpWebClient();
	}
}

namespace Titanium.Web.Proxy
{
	public delegate Task AsyncEventHandler<TEventArgs>(object sender, TEventArgs e);

	public class ProxyServer
	{
		private readonly System.Collections.Generic.List<ExplicitProxyEndPoint> endPoints = new System.Collections.Generic.List<ExplicitProxyEndPoint>();
		private readonly System.Collections.Generic.List<TcpListener> listeners = new System.Collections.Generic.List<TcpListener>();

		public event AsyncEventHandler<SessionEventArgs> BeforeRequest;

		public void AddEndPoint(ExplicitProxyEndPoint endPoint) => endPoints.Add(endPoint);

		public void Start()
		{
			foreach (var ep in endPoints)
			{
				var listener = new TcpListener(ep.IpAddress, ep.Port);
				listener.Start();
				listeners.Add(listener);
				new Thread(() => AcceptLoop(listener)) { IsBackground = true }.Start();
			}
		}

		public void Stop()
		{
			foreach (var l in listeners)
				l.Stop();
			listeners.Clear();
		}

		private void AcceptLoop(TcpListener listener)
		{
			try
			{
				while (true)
				{
					var client = listener.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(_ => Handle(client));
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
			catch (InvalidOperationException) { }
		}

		// Reads one request "METHOD absolute-URI HTTP/x", sends it on to the target and copies the answer back.
		private void Handle(TcpClient client)
		{
			// Each connection carries one request and only its head is sent on. A request body is
			// not forwarded and no CONNECT tunnel is built, unlike Titanium.Web.Proxy, which does
			// both.
			using (client)
			{
				var stream = client.GetStream();
				var head = ReadHead(stream);
				var lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
				var parts = lines[0].Split(' ');
				if (parts.Length < 3 || !Uri.TryCreate(parts[1], UriKind.Absolute, out var url))
					return;
				var args = new SessionEventArgs();
				args.WebSession.Request.Url = url;
				BeforeRequest?.Invoke(this, args).Wait();
				var sb = new StringBuilder(parts[0] + " " + url.PathAndQuery + " " + parts[2] + "\r\n");
				for (int i = 1; i < lines.Length; i++)
					if (lines[i].Length > 0 && !lines[i].StartsWith("Proxy-", StringComparison.OrdinalIgnoreCase))
						sb.Append(lines[i]).Append("\r\n");
				sb.Append("\r\n");
				try
				{
					using (var target = new TcpClient(url.Host, url.Port))
					{
						var ts = target.GetStream();
						var bytes = Encoding.ASCII.GetBytes(sb.ToString());
						ts.Write(bytes, 0, bytes.Length);
						ts.CopyTo(stream);
					}
				}
				catch (SocketException)
				{
					// the target cannot be reached: the proxy answers so itself, as a proxy does
					var bad = Encoding.ASCII.GetBytes("HTTP/1.1 502 Bad Gateway\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
					stream.Write(bad, 0, bad.Length);
				}
			}
		}

		private static string ReadHead(Stream stream)
		{
			var sb = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				sb.Append((char)b);
				if (sb.Length >= 4 && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n")
					break;
			}
			return sb.ToString();
		}
	}
}
