/*
 * Fetches a web page as text, optionally through a proxy chosen in the constructor. For http and
 * https proxy types each request builds its own HttpClient with a WebProxy for host and port. For
 * socks4 and socks5 the constructor starts a Titanium proxy on the loopback address at the given
 * port, and requests go to that local endpoint instead. Notes and errors pile up in lastError,
 * which GetLastError returns and each fetch resets. StopProxy stops the local listener.
 */
using System;
using System.Text;
using System.Net;
using System.Net.Http;
using Titanium.Web.Proxy;
using Titanium.Web.Proxy.Models;
using Titanium.Web.Proxy.EventArguments;
using System.Threading.Tasks;

namespace PS_BIBLIO_Library_C_Sharp
{
    public class MyCHttp2_CS
    {
        private string proxyType;
        private string proxyHost;
        private int proxyPort;
        private string proxyUser;
        private string proxyPassword;
        private string lastError;
        private ProxyServer proxyServer; // Titanium Proxy
        private Titanium.Web.Proxy.Models.ExplicitProxyEndPoint explicitProxyEndPoint; // endpoint for Titanium Proxy


        public MyCHttp2_CS(string proxyType = "", string proxyHost = "", int proxyPort = 0, string proxyUser = "", string proxyPassword = "")
        {
            // The type is lower-cased here and compared in lower case later, so "SOCKS5" and
            // "socks5" behave alike.
            this.proxyType = proxyType.ToLower();
            this.proxyHost = proxyHost;
            this.proxyPort = proxyPort;
            this.proxyUser = proxyUser;
            this.proxyPassword = proxyPassword;
            this.lastError = "";

            if (this.proxyType == "socks4" || this.proxyType == "socks5")
            {
                // Falls SOCKS4/5, 127.0.0.1 als lokalen Proxy starten
                StartTitaniumProxy();
            }
        }

        public string GetDocumentByURL(string url)
        {
            // This is reset on each fetch, so the message written when the Titanium proxy started
            // in the constructor is gone after the first call.
            lastError = "";

            try
            {
                HttpClientHandler httpClientHandler = new HttpClientHandler();

                // Proxy settings count only when type and host are non-empty and the port is above
                // zero; otherwise the request uses the handler's defaults. This check also guards
                // the socks branch, so socks requests need a host set too.
                if (!string.IsNullOrEmpty(proxyType) && !string.IsNullOrEmpty(proxyHost) && proxyPort > 0)
                {
                    lastError += $"ProxyType: {proxyType}, ProxyHost: {proxyHost}:{proxyPort}\n";
                    if (proxyType == "http" || proxyType == "https")
                    {
                        // Example: host proxy.local and port 8080 give the proxy address
                        // "proxy.local:8080". Credentials are attached only when both user and
                        // password are given.
                        WebProxy webProxy = new WebProxy($"{proxyHost}:{proxyPort}");
                        if (!string.IsNullOrEmpty(proxyUser) && !string.IsNullOrEmpty(proxyPassword))
                        {
                            webProxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                        }
                        httpClientHandler.Proxy = webProxy;
                        httpClientHandler.UseProxy = true;
                    }
                    else if (proxyType == "socks4" || proxyType == "socks5")
                    {
                        return GetDocumentViaTitaniumProxy(url);
                    }
                    else
                    {
                        lastError += $"Ungültiger Proxy-Typ: {proxyType}\n";
                        return "";
                    }
                }

                // Erzwungene Nutzung von TLS 1.2 / 1.3
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

                // Return the text of the message body, decoded with the system's ANSI code page
                using (HttpClient httpClient = new HttpClient(httpClientHandler))
                {
                    // Result blocks on the asynchronous calls, so failures arrive wrapped in an
                    // AggregateException, whose inner exceptions the catch below walks. The status
                    // code is not checked, so an error page's body is returned like any other.
                    byte[] text = httpClient.GetAsync(url).Result.Content.ReadAsByteArrayAsync().Result;
                    return Encoding.Default.GetString(text);
                }
            }
            catch (Exception e)
            {
                lastError += ("\nFehler: " + e.Message);
                try
                {
                    // Walks up to three levels of inner exceptions. Where a level is null the
                    // access throws, and the empty catch ends the walk, keeping the messages
                    // already added.
                    lastError += ("\n" + e.InnerException.Message);
                    lastError += ("\n" + e.InnerException.InnerException.Message);
                    lastError += ("\n" + e.InnerException.InnerException.InnerException.Message);
                }
                catch (Exception) { /* nothing to do */}
                return "";
            }
        }

        // Holt Dokument über den internen Titanium HTTP-Proxy
        private string GetDocumentViaTitaniumProxy(string url)
        {
            try
            {
                // This is set once StartTitaniumProxy has created the endpoint. A later failure in
                // Start still leaves it set, and the request then fails in the catch below.
                if (explicitProxyEndPoint == null)
                {
                    lastError += "\nTitanium Proxy ist nicht gestartet!";
                    return "";
                }

                // Ziel-URL mit lokalem Titanium HTTP-Proxy 127.0.0.1:Port verwenden
                WebProxy webProxy = new WebProxy($"http://127.0.0.1:{proxyPort}");
                HttpClientHandler httpClientHandler = new HttpClientHandler();
                httpClientHandler.Proxy = webProxy;
                httpClientHandler.UseProxy = true;

                using (HttpClient httpClient = new HttpClient(httpClientHandler))
                {
                    // Unlike the direct path, ReadAsStringAsync decodes the body using the charset
                    // the response declares.
                    return httpClient.GetAsync(url).Result.Content.ReadAsStringAsync().Result;
                }
            }
            catch (Exception ex)
            {
                lastError += "\nFehler (Titanium Proxy): " + ex.Message;
                return "";
            }
        }

        // Startet Titanium als lokalen HTTP-Proxy für SOCKS4/5
        private void StartTitaniumProxy()
        {
            try
            {
                proxyServer = new ProxyServer();

                // Neuen Ziel-Endpunkt verwenden (Explicit Proxy auf 127.0.0.1:ProxyPort)
                explicitProxyEndPoint = new ExplicitProxyEndPoint(System.Net.IPAddress.Loopback, proxyPort, false);

                // Setze Proxy als lokalen HTTP-Proxy
                proxyServer.AddEndPoint(explicitProxyEndPoint);
                proxyServer.Start();

                // Registriere die Ereignisbehandlung für Anforderungen (protokolliert die URL)
                proxyServer.BeforeRequest += async (sender, e) =>
                {
                    Console.WriteLine($"[Titanium Proxy] Anforderung an: {e.WebSession.Request.Url}");
                    await Task.CompletedTask;
                };

                lastError += "\nTitanium Proxy erfolgreich gestartet!";
            }
            catch (Exception ex)
            {
                lastError += "\nFehler beim Starten von Titanium Proxy: " + ex.Message;
            }
        }

        // Gibt den letzten Fehler zurück
        public string GetLastError()
        {
            return lastError;
        }

        // Beendet den Titanium-Proxy (wichtig für SOCKS4/5)
        public void StopProxy()
        {
            try
            {
                if (proxyServer != null)
                {
                    proxyServer.Stop();
                    lastError += "\nTitanium Proxy gestoppt.";
                }
            }
            catch (Exception ex)
            {
                lastError += "\nFehler beim Stoppen von Titanium Proxy: " + ex.Message;
            }
        }
    }
} // end of namespace
