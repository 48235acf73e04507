/*
 * Tests netOPAC's start against a test database: the settings file read into globals, the single
 * shared connection, the connection dialog saving settings, creating databases and rejecting ones
 * without the schema, the schema update check, the licence check and the start of the main window.
 * Each test gets its own temporary folder as working directory, where Settings writes the settings
 * file that GetIniGlobals reads. One database per test run, named by the static Db, is created by
 * the first test that calls TestDb; the dbMade flag records that, and the class fixture drops the
 * database after the class's tests. Run scripts the VO console in process, while NetOpac starts
 * the program as a separate mono process and feeds it a script.
 */
using System;
using System.IO;
using System.Linq;
using VO;
using XSharp;
using Xunit;
using F = c.Functions;
using G = brirevex.Functions;

namespace Tests
{
	// netOPAC's start (J1-J4) against the running MariaDB (stubs/mariadb/start.sh); the VO console is scripted.
	public class NetOpacStartTests : IDisposable, IClassFixture<NetOpacStartTests.DropTestDb>
	{
		/// <summary>
		/// xUnit disposes the class fixture once, after all tests of the class; it connects without
		/// a catalog so it can drop the database.
		/// </summary>
		public sealed class DropTestDb : IDisposable
		{
			public void Dispose()
			{
				// No test called TestDb, so there is nothing to drop.
				if (!dbMade) return;
				var c = new Xs2Ado.AdoConnection();
				c.Open("Provider=sqloledb.1;Trusted_Connection=yes;Data Source=127.0.0.1", "", "", -1);
				c.Execute("DROP DATABASE IF EXISTS " + Db, out int _);
				c.Close();
			}
		}

		/// <summary>
		/// Eight hex digits of a new GUID give each test run its own database name.
		/// </summary>
		static readonly string Db = "netopac_t" + Guid.NewGuid().ToString("N").Substring(0, 8);
		/// <summary>
		/// xUnit makes a new instance per test, so each test gets a fresh, empty folder.
		/// </summary>
		readonly string dir = Path.Combine(Path.GetTempPath(), "netopac-start-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		readonly string oldDir = Environment.CurrentDirectory;

		/// <summary>
		/// The working directory decides where the settings file is looked for; J1 asserts that
		/// PSBIBLIO_LOKAL_INI is the file in this folder.
		/// </summary>
		public NetOpacStartTests()
		{
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			G.AddGlobal(new __Symbol("ERRORBLOCK"), XSharp.RT.Functions.ErrorBlock());
		}

		/// <summary>
		/// Detaching the console streams keeps a leftover script or writer from reaching the next
		/// test.
		/// </summary>
		public void Dispose()
		{
			Environment.CurrentDirectory = oldDir;
			Screen.Input = null;
			Screen.Output = null;
		}

		static __Usual Global(string name) => G.GetGlobal(new __Symbol(name));

		/// <summary>
		/// Auth mode 1 with the server flag on; `more` is appended as further lines of the same
		/// section.
		/// </summary>
		static string Ini(string db, string more = "") =>
			"[LOCAL_MACHINE]\r\nSQL_DATENBANKSERVER=127.0.0.1\r\nSQL_DATENBANKNAME=" + db + "\r\nSQL_AUTH_MODUS=1\r\nSQL_VerwendeServer=1\r\n" + more;

		// settings file in the working folder, globals read from it
		void Settings(string db, string more = "")
		{
			// Writing the file must come before GetIniGlobals, which reloads every global from it.
			File.WriteAllText(Path.Combine(dir, "psbiblio_lokal.ini"), Ini(db, more));
			F.GetIniGlobals();
		}

		/// <summary>
		/// Resetting the screen first clears windows of an earlier run; the returned text is
		/// everything printed while the action ran.
		/// </summary>
		static string Run(string script, Action action)
		{
			Screen.Reset();
			var output = new StringWriter();
			Screen.Input = new StringReader(script);
			Screen.Output = output;
			action();
			return output.ToString();
		}

		// the test database, created once through createDatabase
		static readonly object dbLock = new object();
		/// <summary>
		/// Static and shared by all instances and by DropTestDb; read and written only under dbLock
		/// in TestDb.
		/// </summary>
		static bool dbMade;
		void TestDb()
		{
			// With an empty database name createDatabase works on the server alone; afterwards
			// every call points the settings at Db.
			lock (dbLock)
			{
				if (!dbMade)
				{
					Settings("");
					Assert.True(F.createDatabase(Db));
					dbMade = true;
				}
			}
			Settings(Db);
		}

		/// <summary>
		/// Goes through whatever connection the current settings give, so the database named by the
		/// last Settings call.
		/// </summary>
		static void Exec(string sql) => ((Xs2Ado.AdoConnection)__Usual.ToObject(F.getAdoConnection())).Execute(sql, out int _);

		[Fact]
		public void J1_SettingsFileIsReadIntoGlobals()
		{
			// The file holds the password encrypted; the assertion below expects the global to
			// hold the plain text again.
			string pw = (string)F.ChrStringEnc(XSharp.VO.Functions.Crypt("geheim", "CRYPT_KEY_PLACEHOLDER"));
			File.WriteAllText(Path.Combine(dir, "psbiblio_lokal.ini"), "[LOCAL_MACHINE]\r\nSQL_DATENBANKSERVER=srv\\SQLEXPRESS\r\nSQL_DATENBANKNAME=Bib\r\n"
				+ "SQL_BENUTZERNAME=leser\r\nSQL_PASSWORT=" + pw + "\r\nSQL_AUTH_MODUS=2\r\nSQL_VerwendeServer=1\r\nUSEFOTOINMBROWSER=1\r\n"
				+ "Recherche_TabImVordergrund=2\r\nRecherche_VoreinstellungFeld1=3\r\n");
			F.GetIniGlobals();

			Assert.Equal(Path.Combine(dir, "psbiblio_lokal.ini"), (string)Global("PSBIBLIO_LOKAL_INI"));
			Assert.Equal("geheim", (string)Global("SQL_PASSWORT"));
			Assert.Equal(2, (int)Global("SQL_AUTH_MODUS"));
			// The file key SQL_VerwendeServer lands in the global SQL_VERWENDESQLSERVER, and
			// Recherche_VoreinstellungFeld1 in RECHERCHE_COMBOFELD1 as a number, while the tab
			// setting stays the string "2".
			Assert.True((bool)Global("SQL_VERWENDESQLSERVER"));
			Assert.True((bool)Global("USEFOTOINMBROWSER"));
			Assert.Equal("2", (string)Global("RECHERCHE_TABIMVORDERGRUND"));
			Assert.Equal(3, (int)Global("RECHERCHE_COMBOFELD1"));
			// Reading settings opens no connection.
			Assert.True(Global("ADOCONNECTION").IsNil);
			string cs = (string)new cCCallBack().ConnectionString();
			Assert.Contains("Data Source=srv\\SQLEXPRESS;Initial Catalog=Bib", cs);
			Assert.Contains("User ID=leser;Password=geheim", cs);
		}

		[Fact]
		public void J2_ConnectsOnceWithSettingsAndNotWithWrongOnes()
		{
			TestDb();
			// The same connection object comes back on the second call and is the one registered
			// with Xs2Ado_Runtime.
			object conn = __Usual.ToObject(F.getAdoConnection());
			Assert.IsType<Xs2Ado.AdoConnection>(conn);
			Assert.Same(conn, Xs2Ado_Runtime.Functions.AdoGetConnection());
			Assert.Same(conn, __Usual.ToObject(F.getAdoConnection()));

			// A database that does not exist gives NIL, and LASTERROR names the database.
			Settings("gibt_es_nicht_" + Db);
			Assert.True(F.getAdoConnection().IsNil);
			Assert.Contains("gibt_es_nicht_", (string)Global("LASTERROR"));
		}

		[Fact]
		public void J2_DialogOkSavesWorkingSettings()
		{
			TestDb();
			Settings("gibt_es_nicht_" + Db);
			int result = 0;
			// Each script line is one console action in the dialog; with these settings Show
			// returns 0, and the file must not contain the password in plain text.
			string screen = Run("pick cmbAuthentifizierung 2\nset sleSQLBenutzername netopac\nset sleSQLPasswort netopac\nset cmbDatenbankName " + Db + "\nclick pshOK\n",
				() => result = (int)new dlgEnterConnectionString_vo(__Usual._NIL).Show(3));

			Assert.Equal(0, result);
			string ini = File.ReadAllText(Path.Combine(dir, "psbiblio_lokal.ini"));
			Assert.Contains("SQL_DATENBANKNAME=" + Db, ini);
			Assert.DoesNotContain("SQL_PASSWORT=netopac", ini);
			F.GetIniGlobals();
			Assert.Equal("netopac", (string)Global("SQL_PASSWORT"));
			Assert.Equal(2, (int)Global("SQL_AUTH_MODUS"));
			Assert.False(F.getAdoConnection().IsNil);
		}

		[Fact]
		public void J2_DialogCreatesDatabaseAndSchemaIsKeptUpToDate()
		{
			TestDb();
			Settings("");
			string neu = Db + "n";
			// "yes" answers the question before the database is created.
			string screen = Run("set cmbDatenbankName " + neu + "\nclick pshDatenbankErstellen\nyes\nclick pshOK\n",
				() => new dlgEnterConnectionString_vo(__Usual._NIL).Show(3));
			try
			{
				Assert.Contains("wurde erfolgreich erstellt", screen);
				Assert.Contains("SQL_DATENBANKNAME=" + neu, File.ReadAllText(Path.Combine(dir, "psbiblio_lokal.ini")));
				F.GetIniGlobals();
				Assert.Equal(0, (int)F.checkForDatabaseUpdates());		// current: nothing to do
				// Dropping one column and the view must make the update check report at least two
				// steps.
				Exec("ALTER TABLE medien DROP COLUMN ISBN13");
				Exec("DROP VIEW medien_meta");
				Assert.True((int)F.checkForDatabaseUpdates() >= 2);		// the column, then the views
				Exec("SELECT ISBN13, SWOERTER, RECID FROM medien_meta");
				Assert.Equal(0, (int)F.checkForDatabaseUpdates());
				Exec("CREATE OR REPLACE VIEW medien_meta AS SELECT MNUMMER, RECID FROM medien");	// a view of an earlier build: the update brings its new columns
				F.checkForDatabaseUpdates();
				Exec("SELECT LIEFERANT FROM medien_meta");
				// A name carrying SQL is refused with a message containing "ungültig", and no
				// database is created.
				Assert.Contains("ungültig", Run("", () => Assert.False(F.createDatabase("x; DROP DATABASE " + Db))));
			}
			finally
			{
				// Runs even when an assertion failed, so the extra database does not outlive the
				// test.
				Exec("DROP DATABASE " + neu);
			}
		}

		[Fact]
		public void J2_DialogRejectsDatabaseWithoutTheSchema()
		{
			TestDb();
			string leer = Db + "l";
			Exec("CREATE DATABASE " + leer);
			try
			{
				Settings("");
				string screen = Run("set cmbDatenbankName " + leer + "\nclick pshOK\n", () => new dlgEnterConnectionString_vo(__Usual._NIL).Show(3));
				Assert.Contains("ohne ps-biblio-Struktur", screen);     // tables of the other databases don't count
				Assert.DoesNotContain("SQL_DATENBANKNAME=" + leer, File.ReadAllText(Path.Combine(dir, "psbiblio_lokal.ini")));
			}
			finally
			{
				// The settings go back to Db first, so Exec connects to the test database and not
				// to the one being dropped.
				Settings(Db);
				Exec("DROP DATABASE " + leer);
			}
		}

		// netOPAC itself in the folder run, the script as its console input: what it printed, once it ended (within 30 s)
		internal static string NetOpac(string run, string script)
		{
			// MONO_IOMAP=all lets mono resolve the program's Windows-style paths on this file
			// system.
			var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "netOpac.exe") + "\"")
				{ WorkingDirectory = run, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (var p = System.Diagnostics.Process.Start(start))
			{
				// Closing the input gives the program end of input after the last script line.
				p.StandardInput.Write(script);
				p.StandardInput.Close();
				// Output is read while waiting, so a full pipe cannot stall the program before it
				// exits.
				var screen = p.StandardOutput.ReadToEndAsync();
				bool ended = p.WaitForExit(30000);
				// After 30 s the process is killed and the assertion fails, naming the script.
				if (!ended) p.Kill();
				Assert.True(ended, "the program still ran after: " + script);
				return screen.Result;
			}
		}

		// the program itself: Abbrechen in the connection dialog ends the program with its message (no second dialog);
		// quit there ends it too
		[Fact]
		public void J2_AbbrechenOrQuitInTheConnectionDialogEndsTheProgram()
		{
			// Two cases: cancel and then quit, or quit alone; each must open the connection dialog
			// exactly once, and the last printed line must end with the given text.
			foreach (var (script, last) in new[] { ("click pshAbbrechen\nquit\n", "Die Datenbankverbindung kann nicht hergestellt werden."), ("quit\n", "; the program ends") })
			{
				// The test folder holds no settings file, so the program starts in the connection
				// dialog.
				string[] lines = NetOpac(dir, script).Replace("\r", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
				Assert.Equal(1, lines.Count(l => l.StartsWith("=== Verbindung zur Datenbank [dlgEnterConnectionString_vo] opened")));
				Assert.EndsWith(last, lines.Last());
			}
		}

		[Fact]
		public void J3_NoKeyOrCodePassesTheLicenceCheck()
		{
			TestDb();
			// A row whose code does not check: getLizDat still finds the licensee, but the licence
			// type stays empty and the OPAC counts as unlicensed.
			Exec("DELETE FROM lizenz");
			Exec("INSERT INTO lizenz (LIZENZNEHMER, LIZENZART, FREISCHALTCODE) VALUES ('Stadtbücherei', '9', 'ABCD-1234-EFGH')");
			Assert.True(F.getLizDat(false));
			Assert.Equal("Stadtbücherei", (string)Global("LIZENZNEHMER"));
			Assert.Equal("", (string)Global("LIZENZART"));		// the type counts only with a confirmed code
			Assert.False(F.istOpacLizensiert());
			foreach (__Usual code in new[] { (__Usual)"ABCD-1234-EFGH", (__Usual)"", __Usual._NIL, (__Usual)0 })
				Assert.False(F.checkCode("Stadtbücherei", code, "9"));
			Exec("DELETE FROM lizenz");
			// Without any row getLizDat fails.
			Assert.False(F.getLizDat(false));
			Assert.False(F.istOpacLizensiert());
		}

		[Fact]
		public void J3_J4_StartShowsUnlicensedMainWindowWithMenuReminderAndMediaCodes()
		{
			TestDb();
			Exec("DELETE FROM lizenz");
			Exec("INSERT INTO lizenz (LIZENZNEHMER, LIZENZART, FREISCHALTCODE) VALUES ('Stadtbücherei', '9', 'irgendein-Code')");
			Exec("DELETE FROM mcode");
			Exec("INSERT INTO mcode (MCODE, ART, MTEXT, FRIST, TARIF) VALUES (1, 'MC', 'Buch', 28, 0.5), (2, 'MC', 'CD', 14, 1), (1, 'KC', 'beschädigt', 0, 0)");
			File.WriteAllText(Path.Combine(dir, "psbiblio_lokal.ini"), Ini(Db));
			// 46 is the character code of '.'; the previous values are kept and restored in
			// finally, so other tests run with their own settings.
			uint dec = XSharp.Core.Functions.SetDecimalSep(46), country = XSharp.Core.Functions.SetDateCountry(1);
			string fmt = XSharp.Core.Functions.SetDateFormat("MM/DD/YYYY");
			bool century = XSharp.Core.Functions.SetCentury(false), deleted = XSharp.Core.Functions.SetDeleted(false);
			string screen;
			try
			{
				// Lists the windows, activates the main window, prints it, fires its timer and
				// quits.
				screen = Run("windows\nactivate netOPAC 1.0h\nshow\ntimer\nquit\n", () => netOpac.Exe.Functions.Start());
			}
			finally
			{
				XSharp.Core.Functions.SetDecimalSep(dec); XSharp.Core.Functions.SetDateCountry(country); XSharp.Core.Functions.SetDateFormat(fmt);
				XSharp.Core.Functions.SetCentury(century); XSharp.Core.Functions.SetDeleted(deleted);
			}
			Assert.Contains("=== netOPAC 1.0h - ps-biblio 5.0 lite [winShell] opened", screen);
			Assert.Contains("19478 OPACDRUCKEN: alles drucken", screen);
			Assert.Contains("19479 OPACMARKIERTEDRUCKEN: markierte Datensätze drucken", screen);
			Assert.Contains("unlizenzierten Version des netOPAC", screen);

			F.GetIniGlobals();
			// Of the three rows only the two with ART 'MC' are loaded, in code order.
			var amc = (__Array)F.ladeMCODEs();
			Assert.Equal(2, amc.Length);
			var buch = (Mediencode)__Usual.ToObject(F.getMCode(1));
			Assert.Equal("Buch", buch.cMText);
			Assert.Equal(28, buch.nFrist);
			Assert.Equal("CD", ((Mediencode)__Usual.ToObject(amc[1])).cMText);
		}
	}
}
