/*
 * Runs catalogue lookup, download, error-report and error-dialog tests against local HTTP, FTP and
 * Z39.50 servers that a shell script starts, together with a throwaway SQL database. LookupTests
 * holds the shared helpers. Its started Lazy runs the script at most once per test process, Serve
 * writes files into the HTTP root that later requests read back, and Requests reads the server's
 * log to show which way a request went. Lookup017Tests builds its database once through dbMade,
 * and its constructor writes a fresh INI into a per-test temp folder and reloads the program's
 * globals from it. DropDb removes that database after the class, and only if it was made.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PS_BIBLIO_Library_C_Sharp;
using Xunit;

namespace Tests
{
	// catalogue lookups and downloads (L12, L27-L30, L39) against the local servers of stubs/servers/start.sh
	// (HTTP with proxy and POST store, FTP, Z39.50 on 127.0.0.1); the tests start them once when they are not running.
	public class LookupTests
	{
		/// <summary>
		/// Root folder of the local servers. Serve writes documents under www, Requests reads
		/// http.log, and the report tests read POST bodies from posts. SERVERS_DIR overrides the
		/// default.
		/// </summary>
		internal static readonly string Dir = Environment.GetEnvironmentVariable("SERVERS_DIR") ?? "/tmp/netopac-servers";
		internal static int HttpPort => Port("HTTP_PORT", 18080);
		internal static int FtpPort => Port("FTP_PORT", 2121);
		internal static int Z3950Port => Port("Z3950_PORT", 2100);
		/// <summary>
		/// The base ends with a slash, so callers append a name with no leading slash: Http +
		/// "a.txt" puts the name straight after the port's slash.
		/// </summary>
		internal static string Http => "http://127.0.0.1:" + HttpPort + "/";

		/// <summary>
		/// Reads a port from the named environment variable and falls back to def when it is unset
		/// or not an integer. For example, HTTP_PORT=abc gives 18080.
		/// </summary>
		static int Port(string name, int def) => int.TryParse(Environment.GetEnvironmentVariable(name), out int p) ? p : def;

		/// <summary>
		/// Lazy's default thread-safe mode runs the script once even when test classes run in
		/// parallel. A failed Assert inside the factory is cached by Lazy, so every later Value
		/// rethrows it instead of running the script again.
		/// </summary>
		static readonly Lazy<bool> started = new Lazy<bool>(() =>
		{
			// The path is quoted so that a Root containing spaces stays one argument to sh.
			// WaitForExit means the script must return once the servers are up, or every test
			// would block here.
			var p = Process.Start(new ProcessStartInfo("sh", "\"" + Path.Combine(MailTests.Root, "stubs", "servers", "start.sh") + "\"") { UseShellExecute = false });
			p.WaitForExit();
			Assert.Equal(0, p.ExitCode);
			return true;
		});

		/// <summary>Starts the local servers once; puts a document under the HTTP root and returns its name.</summary>
		internal static string Serve(string name, string content)
		{
			// Forces the Lazy, so the servers are running before any file is written or request is
			// made.
			Assert.True(started.Value);
			string file = Path.Combine(Dir, "www", name);
			// A name may contain folders, such as "kat/yaz.php?v5&isbn=…" or "cover/x", so the
			// parent folder is created first. Tests also use this to get a folder they then fill
			// with binary files.
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, content);
			return name;
		}

		/// <summary>A cover picture to serve: 2000 bytes that begin as a JPEG does.</summary>
		internal static byte[] Jpeg()
		{
			byte[] jpg = new byte[2000];
			// The byte cast keeps only the low 8 bits, so the pattern repeats: i = 100 gives 300,
			// which is stored as 44.
			for (int i = 0; i < jpg.Length; i++) jpg[i] = (byte)(i * 3);
			// Overwrites the first two bytes with the JPEG start-of-image marker named in the
			// summary.
			jpg[0] = 0xFF; jpg[1] = 0xD8;
			return jpg;
		}

		/// <summary>The HTTP server's log lines ("METHOD direct|proxy PATH") for this path.</summary>
		internal static string[] Requests(string path) => File.ReadAllLines(Path.Combine(Dir, "http.log")).Where(l => l.EndsWith(" " + path)).ToArray();

		/// <summary>A port on 127.0.0.1 where nothing listens.</summary>
		internal static int DeadPort()
		{
			// Port 0 makes the OS pick a free port. The listener is read and stopped at once, so
			// connections to that port are refused.
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		/// <summary>
		/// Eight hex characters of a new GUID give each call its own file name. Since http.log
		/// keeps the lines of earlier runs, this is what lets L12 compare Requests with an exact
		/// array.
		/// </summary>
		static string Unique(string what) => what + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt";

		[Fact]
		public void L12_GetDocumentByURL_DirectAndThroughHttpProxy()
		{
			string name = Serve(Unique("l12"), "Katalog 12");
			// Without proxy arguments the request goes straight to the server; the log line says
			// "direct".
			Assert.Equal("Katalog 12", new MyCHttp2_CS().GetDocumentByURL(Http + name));
			// through the local proxy; the document's host is a name only the proxy answers for (a loopback URL bypasses any proxy)
			var viaProxy = new MyCHttp2_CS("http", "127.0.0.1", HttpPort);
			Assert.Equal("Katalog 12", viaProxy.GetDocumentByURL("http://katalog.example/" + name));
			// GetLastError carries the proxy description even though the fetch succeeded.
			Assert.Contains("ProxyType: http, ProxyHost: 127.0.0.1:" + HttpPort, viaProxy.GetLastError());
			// Exactly two log lines, direct first and then through the proxy, prove that both
			// fetches reached this server and in that order.
			Assert.Equal(new[] { "GET direct /" + name, "GET proxy /" + name }, Requests("/" + name));
		}

		[Fact]
		public void L12_Socks_GoesThroughTheLocalProxy()
		{
			// The upstream port is a dead one, yet the constructor still reports its local proxy
			// as started. The test then only checks that the request is routed through it.
			var http = new MyCHttp2_CS("socks5", "127.0.0.1", DeadPort());
			Assert.Contains("Titanium Proxy erfolgreich gestartet", http.GetLastError());
			// The proxy writes its request trace to Console.Out, so the console is captured and is
			// put back in finally before the proxy is stopped.
			var console = Console.Out;
			var seen = new StringWriter();
			Console.SetOut(seen);
			try
			{
				// a loopback URL bypasses any proxy: a host that only a proxy could reach shows the way the request takes
				string url = "http://katalog.example/" + Unique("socks");
				// The document comes back empty, because the upstream proxy the request is sent to
				// does not answer.
				Assert.Equal("", http.GetDocumentByURL(url));
				Assert.Contains("[Titanium Proxy] Anforderung an: " + url, seen.ToString());
			}
			finally
			{
				Console.SetOut(console);
				http.StopProxy();
			}
		}

		[Fact]
		public void L12_ServerDoesNotAnswer_EmptyDocumentAndError()
		{
			var http = new MyCHttp2_CS();
			// A refused connection gives an empty document, and the error text starts with
			// "Fehler:".
			Assert.Equal("", http.GetDocumentByURL("http://127.0.0.1:" + DeadPort() + "/x.txt"));
			Assert.Contains("Fehler:", http.GetLastError());
			// An unsupported proxy type also gives an empty document, and the error names the
			// type.
			var bad = new MyCHttp2_CS("ftp", "127.0.0.1", HttpPort);
			Assert.Equal("", bad.GetDocumentByURL(Http + "x.txt"));
			Assert.Contains("Ungültiger Proxy-Typ: ftp", bad.GetLastError());
		}
	}

	// The 017 jobs against the same servers and a test database with table z3950 (the schema file's Z39.50 section);
	// settings in psbiblio_lokal.ini of a test folder, read by GetIniGlobals. Needs the running MariaDB (tools/test.sh).
	[Collection("VO console")]
	public class Lookup017Tests : IDisposable, IClassFixture<Lookup017Tests.DropDb>
	{
		/// <summary>
		/// xUnit disposes a class fixture after the last test of the class. IsValueCreated skips
		/// the drop, and the connection, when no test created the database.
		/// </summary>
		public sealed class DropDb : IDisposable
		{
			public void Dispose()
			{
				if (!dbMade.IsValueCreated) return;
				var c = new Xs2Ado.AdoConnection();
				c.Open("Provider=sqloledb.1;Trusted_Connection=yes;Data Source=127.0.0.1", "", "", -1);
				c.Execute("DROP DATABASE IF EXISTS " + Db, out int _);
				c.Close();
			}
		}

		/// <summary>
		/// One database name per test process, with a random suffix, so parallel or repeated runs
		/// do not share tables.
		/// </summary>
		static readonly string Db = "netopac_l" + Guid.NewGuid().ToString("N").Substring(0, 8);
		/// <summary>
		/// Copies only the z3950 table from the program's schema file into a fresh database.
		/// </summary>
		static readonly Lazy<bool> dbMade = new Lazy<bool>(() =>
		{
			string schema = File.ReadAllText(Path.Combine(MailTests.Root, "017_psbibliolibrary", "src", "c", "psbiblio_schema.sql"));
			// When the schema has no "CREATE TABLE z3950", IndexOf returns -1 and Substring
			// throws. That fails every test of the class at dbMade.Value.
			string z = schema.Substring(schema.IndexOf("CREATE TABLE z3950"));
			var c = new Xs2Ado.AdoConnection();
			c.Open("Provider=sqloledb.1;Trusted_Connection=yes;Data Source=127.0.0.1", "", "", -1);
			c.Execute("CREATE DATABASE " + Db, out int _);
			c.Execute("USE " + Db, out int _);
			// Cuts the statement at its first ");" and keeps the ")" but not the ";". For example,
			// "CREATE TABLE z3950 (A INT);…" becomes "CREATE TABLE z3950 (A INT)".
			c.Execute(z.Substring(0, z.IndexOf(");") + 1), out int _);
			c.Close();
			return true;
		});
		/// <summary>
		/// xUnit creates a new instance for each test, so every test gets its own temp folder.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "netopac-l13-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		/// <summary>
		/// Field initializers run before the constructor body, so this captures the folder that was
		/// current before it is changed below.
		/// </summary>
		readonly string oldDir = Environment.CurrentDirectory;

		public Lookup017Tests()
		{
			Assert.True(dbMade.Value);
			// Serve also makes sure the servers are running before any test of this class.
			LookupTests.Serve("leer.txt", "");
			Directory.CreateDirectory(Path.Combine(dir, "fotos"));
			// GetIniGlobals reads psbiblio_lokal.ini from the working folder, so the folder
			// changes before the INI is written and read.
			Environment.CurrentDirectory = dir;
			// Every online URL points at the local HTTP server. {ISBN} is filled in without
			// hyphens: in L30, "3-8266-1234-5" fetches cover/3826612345.jpg.
			File.WriteAllText(Path.Combine(dir, "psbiblio_lokal.ini"), "[LOCAL_MACHINE]\r\nSQL_DATENBANKSERVER=127.0.0.1\r\nSQL_DATENBANKNAME=" + Db
				+ "\r\nSQL_AUTH_MODUS=1\r\nSQL_VerwendeServer=1\r\nDIR_TEMP=" + dir + "\r\nDIR_MEDIENFOTOS=" + Path.Combine(dir, "fotos")
				+ "\r\nONLINE_KAT_URL=" + LookupTests.Http + "kat/\r\nSCHUTZENGEL_URL=" + LookupTests.Http + "tools/sendErrorMail.php"
				+ "\r\nBUCHCOVER_URL=" + LookupTests.Http + "cover/{ISBN}.jpg\r\n");
			c.Functions.GetIniGlobals();
			// All tests of the class share the database, so each test starts with an empty source
			// table.
			Sql("DELETE FROM z3950");
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = oldDir;
			// An IOException while deleting the folder is ignored, so cleanup never fails a test.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		/// <summary>
		/// Runs on the program's own connection. It therefore uses whichever database the INI
		/// currently loaded names; the factory-settings test relies on this after switching to its
		/// second database.
		/// </summary>
		static void Sql(string sql) => ((Xs2Ado.AdoConnection)XSharp.__Usual.ToObject(c.Functions.getAdoConnection())).Execute(sql, out int _);

		/// <summary>
		/// Values are joined into the SQL text unquoted-escaped, so names must not contain a quote.
		/// ORDER is bracketed because it is a reserved word. ISBNPREFIX and HYPHER get fixed
		/// values, and aktiv defaults to 1.
		/// </summary>
		static void Server(string name, string address, int order, int aktiv = 1) =>
			Sql("INSERT INTO z3950 (PROVIDER, ADDRESS, ISBNPREFIX, HYPHER, [ORDER], AKTIV) VALUES ('" + name + "', '" + address + "', '', 0, " + order + ", " + aktiv + ")");

		[Fact]
		public void L27_Z3950_GetsAuthorAndTitleFromTheLocalServer()
		{
			// The address has the form host:port/database.
			Server("Lokal", "127.0.0.1:" + LookupTests.Z3950Port + "/Default", 1);
			var pool = new Z3950Pool(XSharp.__Usual._NIL, XSharp.__Usual._NIL);
			Assert.True(pool.getDataByIsbn("3826612345"));
			Assert.Equal("Jack Collins", (string)pool.cAutor);
			Assert.Equal("How to program a computer", (string)pool.cTitel);
			// The pool also writes the fetched record to cTargetFile, which starts with this
			// header.
			Assert.StartsWith("### MARC-Datensatz", File.ReadAllText((string)pool.cTargetFile));
		}

		[Fact]
		public void L27_Z3950_ServerDoesNotAnswer_TheNextServersRecordComesBack()
		{
			// The dead source has order 1 and the live one order 2, so the pool has to move on
			// after the failure.
			Server("Tot", "127.0.0.1:" + LookupTests.DeadPort(), 1);
			Server("Lokal", "127.0.0.1:" + LookupTests.Z3950Port + "/Default", 2);
			var pool = new Z3950Pool(XSharp.__Usual._NIL, XSharp.__Usual._NIL);
			Assert.True(pool.getDataByIsbn("3826612345"));
			Assert.Equal("Jack Collins", (string)pool.cAutor);
		}

		[Fact]
		public void L28_UsedServers_OnlyActiveSortedByOrder()
		{
			// Inserted out of order, with an inactive source at the lowest order. The expected
			// result is the two active ones sorted by ORDER: Erster (2), then Zweiter (5).
			Server("Zweiter", "b:210/x", 5);
			Server("Aus", "c:210/x", 1, 0);
			Server("Erster", "a:210/x", 2);
			var db = new dbZ3950(true, true);
			// Each row is an array; element 0 holds the provider and element 1 the address, as the
			// asserts below read them.
			var a = (XSharp.__Array)db.getUsedServerArray();
			db.Close();
			Assert.Equal(2, (int)a.Length);
			Assert.Equal("Erster", (string)((XSharp.__Array)a[0])[0]);
			Assert.Equal("b:210/x", (string)((XSharp.__Array)a[1])[1]);
		}

		/// <summary>
		/// Counts the comma-separated fields, runs the same query once per field, takes field i
		/// (1-based) trimmed, and joins the results with "|". recid is raw SQL, so "RECID" gives
		/// WHERE RECID=RECID, which matches every row. Field expressions must not contain commas.
		/// </summary>
		static string Z3950(string recid, string fields) => string.Join("|", Enumerable.Range(1, fields.Split(',').Length)
			.Select(i => ((Xs2Ado.AdoRecordSet)dbAusleih.Abfrage("SELECT " + fields + " FROM z3950 WHERE RECID=" + recid)).FieldGet(i).ToString().Trim()));

		// the source list dialog driven from the VO console: its buttons open dtaZ3950_Edit_vo on the selected row
		static string Dialog(params string[] script)
		{
			// Resets the console so no window from an earlier test takes the script. The final
			// "click pshOK" closes the dialog, so Show returns when the script runs out.
			VO.Screen.Reset();
			var screen = new StringWriter();
			VO.Screen.Output = screen;
			VO.Screen.Input = new StringReader(string.Join("\n", script) + "\nclick pshOK\n");
			try { new dlgErweitert(XSharp.__Usual._NIL).Show(); }
			finally { VO.Screen.Input = null; VO.Screen.Output = null; }
			return screen.ToString();
		}

		[Fact]
		public void L28_SourceList_DeleteWithoutSelectionKeepsTheList()
		{
			Server("Bleibt", "a:210/x", 1);
			Assert.DoesNotContain("!!", Dialog("click pshDelete", "yes"));   // no row picked: nothing happens
			// The one source is still there.
			Assert.Equal("1", Z3950("RECID", "COUNT(*)"));
		}

		[Fact]
		public void L28_SourceList_AddChangeAndCancel()
		{
			Server("Alt", "a:210/x", 1);
			// Adds a source, starts a change and cancels it, then changes ORDER and the hyphen box
			// on the same row and saves.
			Dialog("click pshAdd", "set Provider Lokal", "set Address 127.0.0.1:2100/Default", "click pshOK",
				"pick livServer2 Alt", "click pshChange", "set Provider Falsch", "click pshAbbrechen",
				"pick livServer2 Alt", "click pshChange", "set ORDER 7", "check hypher on", "show", "click pshOK");	// show leaves the record
			// The lowest RECID is the row inserted first. The cancelled provider name did not
			// stick, and HYPHER reads back as ".T.".
			Assert.Equal("Alt|7|.T.", Z3950("(SELECT MIN(RECID) FROM z3950)", "PROVIDER,[ORDER],HYPHER"));
			// The added source comes back with ORDER 2, although the script set no order.
			Assert.Equal("Lokal|127.0.0.1:2100/Default|2", Z3950("(SELECT MAX(RECID) FROM z3950)", "PROVIDER,ADDRESS,[ORDER]"));
		}

		// a database the program creates holds the factory sources (RECID 3-9, 1009): "Werkseinstellung" resets a changed one
		[Fact]
		public void L28_SourceList_DeleteAndFactorySettings()
		{
			// A second database, created by the program itself, so it holds the factory sources.
			// It is dropped in finally; DropDb only removes Db.
			string neu = Db + "w";
			Assert.True(c.Functions.createDatabase(neu));
			string ini = Path.Combine(dir, "psbiblio_lokal.ini");
			// Points the INI at the new database and reloads it. From here on Sql, Server and
			// Z3950 all work on the new database.
			File.WriteAllText(ini, File.ReadAllText(ini).Replace("SQL_DATENBANKNAME=" + Db, "SQL_DATENBANKNAME=" + neu));
			c.Functions.GetIniGlobals();
			try
			{
				// The freshly created database holds eight sources.
				Assert.Equal("8", Z3950("RECID", "COUNT(*)"));
				Sql("UPDATE z3950 SET PROVIDER='Eigener', ADDRESS='a:210/x', [ORDER]=9 WHERE RECID=5");
				Server("Weg", "b:210/x", 1);
				// Deletes the extra source, answers yes, then resets to factory settings and
				// answers yes again.
				Dialog("pick livServer2 Weg", "click pshDelete", "yes", "click pshWerkseinstellung", "yes");
				Assert.Equal("8", Z3950("RECID", "COUNT(*)"));
				// The changed RECID 5 has its factory provider, address and order back.
				Assert.Equal("Library of Congress|z3950.loc.gov:7090/voyager|5", Z3950("5", "PROVIDER,ADDRESS,[ORDER]"));
			}
			finally
			{
				Sql("DROP DATABASE " + neu);
			}
		}

		[Fact]
		public void L29_InternetPool_ReadsTheRecordOverHttp()
		{
			// The served name includes the query string, so the pool's request under
			// ONLINE_KAT_URL must resolve to exactly this file. The $b part of the 245 line is not
			// expected in cTitel.
			LookupTests.Serve("kat/yaz.php?v5&isbn=9783826612345", "100 1  $a Muster, Erika\r\n245 10 $a Bibliotheken heute $b ein Handbuch\r\n");
			var pool = new InternetPool(XSharp.__Usual._NIL, XSharp.__Usual._NIL);
			Assert.True(pool.getDataByIsbn("9783826612345"));
			Assert.Equal("Muster, Erika", (string)pool.cAutor);
			Assert.Equal("Bibliotheken heute", (string)pool.cTitel);
			LookupTests.Serve("kat/yaz.php?v5&isbn=0000000000", "FALSE");	// the service's answer when it finds nothing
			Assert.False(new InternetPool(XSharp.__Usual._NIL, XSharp.__Usual._NIL).getDataByIsbn("0000000000"));
			// On a miss, the pool stores its message in the LASTERROR global.
			Assert.Contains("überlastet", (string)brirevex.Functions.GetGlobal(new XSharp.__Symbol("LASTERROR")));
		}

		[Fact]
		public void L30_CoverDownload_AndDocumentFromTheConnectedHost()
		{
			byte[] jpg = new byte[3000];
			for (int i = 0; i < jpg.Length; i++) jpg[i] = (byte)(i * 7);
			// Only creates images/P and starts the servers. The picture is written as bytes next,
			// because Serve writes text.
			LookupTests.Serve("images/P/x", "");
			File.WriteAllBytes(Path.Combine(LookupTests.Dir, "www", "images", "P", "3826612345.03.LZZZZZZZ.jpg"), jpg);
			string target = Path.Combine(dir, "fotos", "M0001.jpg");
			var http = new myCHttp("Test");
			// GetFile names are resolved against the folder URL given to ConnectRemote.
			http.ConnectRemote(LookupTests.Http + "images/P/");
			Assert.True((bool)http.GetFile("3826612345.03.LZZZZZZZ.jpg", target));
			Assert.Equal(jpg, File.ReadAllBytes(target));
			string name = LookupTests.Serve("l30.txt", "Dokument 30");
			// Asks the local server directly by host, absolute path and port.
			Assert.Equal("Dokument 30", http.getDocumentByProxyServer("127.0.0.1", "/" + name, "", "", "GET", (uint)LookupTests.HttpPort, 0, null));
			// Fails only if GetFile reports success for the missing name and also leaves a file
			// over 100 bytes behind.
			Assert.False((bool)http.GetFile("fehlt.jpg", Path.Combine(dir, "fehlt.jpg")) && File.Exists(Path.Combine(dir, "fehlt.jpg")) && new FileInfo(Path.Combine(dir, "fehlt.jpg")).Length > 100);
		}

		// the media card's cover download (BildBuchcoverOnlineSuchen, fill by ISBN): the picture at BUCHCOVER_URL becomes the
		// medium's photo, <DIR_MEDIENFOTOS><MNUMMER>.jpg, the file the card and the detail view show for the record
		[Fact]
		public void L30_BookCover_IsSavedAsTheMediumsPhoto()
		{
			byte[] jpg = LookupTests.Jpeg();
			LookupTests.Serve("cover/x", "");
			File.WriteAllBytes(Path.Combine(LookupTests.Dir, "www", "cover", "3826612345.jpg"), jpg);
			// The hyphenated ISBN is matched against cover/3826612345.jpg, and the second argument
			// becomes the file name under DIR_MEDIENFOTOS.
			Assert.True((bool)c.Functions.completeBookCover("3-8266-1234-5", "00000042", false));
			Assert.Equal(jpg, File.ReadAllBytes(Path.Combine(dir, "fotos", "00000042.jpg")));
		}

		[Fact]
		public void L30_Ftp_PassiveThenActive_AndNoServer()
		{
			var ftp = new psFTP("Test");
			ftp.Port = LookupTests.FtpPort;
			// The first connection uses passive mode.
			Assert.True((bool)ftp.ConnectRemote("127.0.0.1", "anonymous", "bib@example.org"));
			// A program-wide global, so finally sets it back to false for later tests.
			brirevex.Functions.AddGlobal(new XSharp.__Symbol("FTP_SKIP_PASSIVE_MODE"), true);
			try
			{
				Assert.True((bool)new psFTP("Test") { Port = LookupTests.FtpPort }.ConnectRemote("127.0.0.1", "anonymous", "x"));
				var dead = new psFTP("Test") { Port = LookupTests.DeadPort() };
				Assert.False((bool)dead.ConnectRemote("127.0.0.1", "anonymous", "x"));
				// A refused connection leaves a non-zero Error code.
				Assert.NotEqual(0, (int)dead.Error);
				// The FTP steps of this test are logged to psbiblio.log in the test folder.
				string log = File.ReadAllText(Path.Combine(dir, "psbiblio.log"));
				// The passive attempt is logged before the active one.
				Assert.True(log.IndexOf("Verwende Passive-Mode") < log.IndexOf("Vermeide Passive-Mode"));
				Assert.Contains("METHOd3 failed", log);
			}
			finally
			{
				brirevex.Functions.AddGlobal(new XSharp.__Symbol("FTP_SKIP_PASSIVE_MODE"), false);
			}
		}

		[Fact]
		public void L39_ErrorReport_IsPostedToTheReportAddress()
		{
			var dlg = new dlgFehlerAnBelbevelSenden(XSharp.__Usual._NIL, "Fehler 4711 beim Drucken");
			// Snapshot of the POST files that already exist, so the one this test creates can be
			// picked out. The e-mail edit is then set through its non-public instance field.
			string before = string.Join("|", Directory.GetFiles(Path.Combine(LookupTests.Dir, "posts")));
			((VO.SingleLineEdit)typeof(dlgFehlerAnBelbevelSenden).GetField("oDCsleEmail", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dlg)).CurrentText = "leser@example.org";
			dlg.pshSenden();
			// Single fails unless exactly one new POST file appeared.
			string post = Directory.GetFiles(Path.Combine(LookupTests.Dir, "posts")).Where(f => !before.Contains(f)).Select(File.ReadAllText).Single();
			Assert.StartsWith("POST /tools/sendErrorMail.php", post);
			// Takes the body after the last blank line. '+' is turned into a space before
			// unescaping, as form encoding requires; done afterwards, a real plus sent as %2B
			// would turn into a space too.
			string body = Uri.UnescapeDataString(post.Substring(post.LastIndexOf("\r\n\r\n") + 4).Replace('+', ' '));
			Assert.Contains("Fehler 4711 beim Drucken", body);
			Assert.Contains("Antwortmail: leser@example.org", body);
			// The reply address is also kept as the SCHUTZENGEL_MAIL setting.
			Assert.Equal("leser@example.org", (string)c.Functions.psQueryRTRegString("SCHUTZENGEL_MAIL"));
		}

		// the print path's error handler: the guardian dialog shows the details, its send dialog posts them
		[Fact]
		public void L39_ErrorHandler_GuardianDialogPostsTheReport()
		{
			string before = string.Join("|", Directory.GetFiles(Path.Combine(LookupTests.Dir, "posts")));
			VO.Screen.Reset();
			VO.Screen.Output = new StringWriter();
			// Opens the send dialog, fills in the address, sends, then closes the guardian dialog
			// with OK.
			VO.Screen.Input = new StringReader("click pshSendToBelbevel\nset sleEmail hilfe@example.org\nclick pshSenden\nclick pshOK\n");
			// Per the assertion below, ArgTypeReq 7 is printed as STRING.
			try { c.Functions.psErrorHandler(new XSharp.Error("Druckvorlage fehlt") { SubSystem = "LL17", ArgTypeReq = 7 }); }
			finally { VO.Screen.Input = null; VO.Screen.Output = null; }
			// Unescapes the whole file, request line included, which is why StartsWith can check
			// the request line.
			string post = Uri.UnescapeDataString(Directory.GetFiles(Path.Combine(LookupTests.Dir, "posts")).Where(f => !before.Contains(f)).Select(File.ReadAllText).Single().Replace('+', ' '));
			Assert.StartsWith("POST /tools/sendErrorMail.php", post);
			Assert.Contains("Druckvorlage fehlt", post);
			Assert.Contains("Subsystem: LL17\r\nArgument-Art: NIL\r\nErwarteter Parameter-Typ: STRING", post);
			Assert.Contains("Antwortmail: hilfe@example.org", post);
			// The handler also writes the error to the program's log.
			Assert.Contains("Schutzengel: Druckvorlage fehlt", File.ReadAllText(Path.Combine(dir, "psbiblio.log")));
		}

		// retry and ignore end the dialog with 2 and 1; view log opens the program's log with notepad (stubs/servers/notepad)
		[Fact]
		public void L39_ErrorDialog_RetryIgnoreAndViewLog()
		{
			string log = Path.Combine(dir, "notepad.log"), path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("NOTEPAD_LOG", log);
			// The stub folder goes in front of PATH, so its notepad is found before any other.
			Environment.SetEnvironmentVariable("PATH", Path.Combine(MailTests.Root, "stubs", "servers") + Path.PathSeparator + path);
			VO.Screen.Reset();
			VO.Screen.Output = new StringWriter();
			VO.Screen.Input = new StringReader("click pshView\nclick pshRetry\nclick pshIgnore\n");
			try
			{
				var err = new XSharp.Error("Datei gesperrt");
				// The script's view and retry clicks go to the first dialog, which returns 2.
				// Ignore ends the second, which returns 1.
				Assert.Equal(2, (int)new galmeto.biblio.dlgErrorHandler(XSharp.__Usual._NIL, err).Show());
				Assert.Equal(1, (int)new galmeto.biblio.dlgErrorHandler(XSharp.__Usual._NIL, err).Show());
				// The stub runs as a separate process, so this waits up to 50 × 100 ms = 5 s for
				// it to write its log.
				for (int i = 0; i < 50 && !File.Exists(log); i++) System.Threading.Thread.Sleep(100);
				// Notepad was given the path of the program's log.
				Assert.Equal(Path.Combine(dir, "psbiblio.log"), File.ReadAllText(log).Trim());
			}
			finally
			{
				VO.Screen.Input = null; VO.Screen.Output = null;
				// PATH and NOTEPAD_LOG are process-wide, so they are restored for later tests.
				Environment.SetEnvironmentVariable("PATH", path);
				Environment.SetEnvironmentVariable("NOTEPAD_LOG", null);
			}
		}
	}
}
