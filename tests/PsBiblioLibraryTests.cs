/*
 * Runs the library's X# routines against real files and a throwaway database: ISBN conversion,
 * JSON parsing, media-code lookups, INI settings with ADO error logging, media-table servers,
 * number and e-mail helpers, and DbServer behaviour. The constructor saves a fixed list of X#
 * globals and moves the process into a fresh temporary directory. Dispose writes the saved globals
 * back, restores the directory and deletes the temporary one, so globals that a test overwrites do
 * not reach later tests. All tests in the "VO console" collection run one after another, because
 * they change process-wide globals and the current directory.
 */
using System;
using System.IO;
using XSharp;
using Xunit;
using F = c.Functions;
using G = brirevex.Functions;

namespace Tests
{
	// jobs L25, L26, L37, L38, L45 through 017_psbibliolibrary's own code.
	[Collection("VO console")]
	public class PsBiblioLibraryTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "psbiblio-lib-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		readonly string oldDir = Environment.CurrentDirectory;
		readonly string[] names = { "ADOCONNECTION", "AMC", "PSBIBLIO_LOKAL_INI", "ADOERRORLOGFILE", "DIR_TEMP", "ERRORBLOCK", "PRUEFZIFFER", "BNUMMERFORMAT" };
		/// <summary>
		/// Holds each global's value from before the test, at the same index as its entry in names.
		/// </summary>
		readonly __Usual[] saved;

		public PsBiblioLibraryTests()
		{
			saved = Array.ConvertAll(names, n => G.GetGlobal(new __Symbol(n)));
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
		}

		public void Dispose()
		{
			// Every listed global is written back, including ones the test never touched, so any
			// value a test sets is undone.
			for (int i = 0; i < names.Length; i++) G.AddGlobal(new __Symbol(names[i]), saved[i]);
			Environment.CurrentDirectory = oldDir;
			Directory.Delete(dir, true);
		}

		// a database made from the schema, set as the program's connection; dropped afterwards
		static void WithDb(string[] rows, Action action)
		{
			// The random suffix gives each call its own database, so runs never share tables or
			// rows.
			string db = "psbiblio_t" + Guid.NewGuid().ToString("N").Substring(0, 8);
			var c = new Xs2Ado.AdoConnection();
			// This connection has no catalog; it only creates the test database and later drops
			// it.
			c.Open("Provider=sqloledb.1;Trusted_Connection=yes;Data Source=127.0.0.1", "", "", -1);
			c.Execute("CREATE DATABASE " + db, out int _);
			try
			{
				var d = new Xs2Ado.AdoConnection();
				d.Open("Provider=sqloledb.1;Trusted_Connection=yes;Initial Catalog=" + db + ";Data Source=(local)", "", "", -1);
				string root = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(root, "netOPAC.sln"))) root = Path.GetDirectoryName(root);
				// The script is split on a semicolon followed by a line feed, so its statements
				// must end that way; blank pieces are skipped.
				foreach (string s in File.ReadAllText(Path.Combine(root, "017_psbibliolibrary/src/c/psbiblio_schema.sql")).Split(new[] { ";\n" }, StringSplitOptions.RemoveEmptyEntries))
					if (s.Trim().Length > 0) d.Execute(s, out int _);
				foreach (string s in rows) d.Execute(s, out int _);
				// The connection is set both as the ADOCONNECTION global and as the ADO runtime's
				// connection. The runtime's previous connection is restored even if the action
				// throws; Dispose restores the global.
				G.AddGlobal(new __Symbol("ADOCONNECTION"), new __Usual((object)d));
				var oldAdo = Xs2Ado_Runtime.Functions.AdoSetConnection(d);
				try { action(); } finally { Xs2Ado_Runtime.Functions.AdoSetConnection(oldAdo); }
				d.Close();
			}
			finally
			{
				// Dropping the database in finally removes it even when schema loading, the
				// inserts or the action fail.
				c.Execute("DROP DATABASE IF EXISTS " + db, out int _);
				c.Close();
			}
		}

		[Fact]
		public void L25_IsbnValidateConvertHyphenate()
		{
			// For the ISBN-13, the weighted sum of 978352212800 with weights 1 and 3 is 89, so the
			// check digit is 10 - 9 = 1, matching the ISBN-10's.
			var i10 = new ISBN("3-522-12800-1");
			Assert.Equal("3522128001", (string)i10.ISBN10);
			Assert.Equal("9783522128001", (string)i10.ISBN13);
			Assert.Equal("3-52-212800-1", (string)i10.HISBN10);		// group 3: the code's fixed 1-2-6 split
			Assert.Equal("978-3-52-212800-1", (string)i10.HISBN13);
			var i13 = new ISBN("978-3-522-12800-1");
			Assert.Equal("3-52-212800-1", (string)i13.HISBN10);
			Assert.Equal("9783522128001", (string)i13.ISBN13);
			Assert.Equal("0-306-40615-2", i10.hyphernateISBN10("0306406152"));

			// A wrong check digit sets the error text and leaves ISBN13 empty; it does not throw.
			var bad = new ISBN("3-522-12800-2");
			Assert.StartsWith("Prüfzifferfehler!", bad.getLastError());
			Assert.Equal("", (string)bad.ISBN13);
			Assert.False(bad.isISBN13Valid("9783522128002"));
			// Besides the check digit, isISBN13Valid requires the 978 prefix and stores the reason
			// in cLastError.
			Assert.False(bad.isISBN13Valid("9793522128001"));
			Assert.Equal("ISBN13 beginnt nicht mit 978.", bad.cLastError);
		}

		[Fact]
		public void L26_JsonParseEditSerialise()
		{
			var p = new JsonParser();
			Assert.True(p.LoadFromString("{ \"titel\": \"Krabat \\\"1\\\"\", \"jahr\": 1971, \"preis\": 9.50,\r\n \"neu\": false, \"autoren\": [\"Preu\\u00dfler\", null], \"alt\": {} }"), p.cErrMsg);
			JsonObject o = p.RootJson.ValAsObject;
			Assert.Equal("Krabat \"1\"", (string)o.GetString("titel"));
			Assert.Equal(1971, (int)o.GetUsual("jahr"));
			Assert.Equal(9.5, (double)o.GetUsual("preis"));
			Assert.False((bool)o.GetUsual("neu"));
			JsonArray a = o.GetJsonValue("autoren").ValAsArray;
			// Array positions are 1-based.
			Assert.Equal("Preußler", a.GetJson(1).ValAsString);
			// A null element reads back as the text "null".
			Assert.Equal("null", a.GetJson(2).ValAsString);

			Assert.True(o.Remove("preis"));		// reals are left out: the X# stand-in's Str(r, -1, -1) rounds to "10"
			o.Add("seiten", 400);
			a.Remove(2);
			a.Add("Tripp");
			string text = p.SaveToString(false);
			Assert.Contains("{\"titel\":\"Krabat \\\"1\\\"\",\"jahr\":", text);
			// Integers are serialised through Str, so the expected text is built with Str rather
			// than a literal.
			Assert.EndsWith(",\"neu\":false,\"autoren\":[\"Preußler\",\"Tripp\"],\"alt\":{},\"seiten\":" + XSharp.RT.Functions.Str(400) + "}", text);
			Assert.True(p.LoadFromString(text), p.cErrMsg);
			o = p.RootJson.ValAsObject;
			Assert.Equal(1971, (int)o.GetUsual("jahr"));
			Assert.Equal(400, (int)o.GetUsual("seiten"));
			// After the edits the object holds six keys: titel, jahr, neu, autoren, alt and
			// seiten.
			Assert.Equal(6u, o.Size);

			// A trailing comma and an unknown bare word are both rejected, and the message names
			// the offending key.
			Assert.False(p.LoadFromString("{\"a\": 1,}"));
			Assert.Contains("End of object '}' not allowed", p.cErrMsg);
			Assert.False(p.LoadFromString("{\"a\": wahr}"));
			Assert.Contains("Invalid value = 'wahr' for key = 'a'", p.cErrMsg);
		}

		[Fact]
		public void L37_MediaCodesLoadedAndLookedUp()
		{
			// Two rows with ART 'MC' and one with another ART let the test check the filter.
			WithDb(new[] { "INSERT INTO mcode (MCODE, ART, MTEXT, FRIST, TARIF, NOCHMAL) VALUES (1,'MC','Buch',28,0.50,1),(3,'MC','DVD',7,1.00,0),(2,'SG','Sachgruppe',0,0,0)" }, () =>
			{
				var aMC = (__Array)F.ladeMCODEs();
				Assert.Equal(2, aMC.Length);		// only ART 'MC'
				// Getting the same object from the result and from the AMC global shows that
				// ladeMCODEs stores its array in that global.
				Assert.Same(__Usual.ToObject(aMC[0]), __Usual.ToObject(G.GetGlobal(new __Symbol("AMC"))[0]));
				var dvd = (Mediencode)__Usual.ToObject(F.getMCode(3));
				Assert.Equal("DVD", dvd.cMText);
				Assert.Equal(7, dvd.nFrist);
				Assert.Equal(1.0, (double)dvd.nTarif);
				Assert.False(dvd.lNochmal);
				Assert.True(((Mediencode)__Usual.ToObject(F.getMCode(1))).lNochmal);
				// Code 2 exists only under ART 'SG', so getMCode returns a fallback object with
				// text "unbekannt" and code 0.
				var none = (Mediencode)__Usual.ToObject(F.getMCode(2));
				Assert.Equal("unbekannt", none.cMText);
				Assert.Equal(0, none.nMCode);
			});
		}

		[Fact]
		public void L38_SettingsRoundTripAndAdoErrorLog()
		{
			string ini = Path.Combine(dir, "psbiblio_lokal.ini");
			// The INI starts with an old value, so the write must replace the entry rather than
			// add a second one.
			File.WriteAllText(ini, "[LOCAL_MACHINE]\r\nSQL_DATENBANKNAME=alt\r\n");
			G.AddGlobal(new __Symbol("PSBIBLIO_LOKAL_INI"), ini);
			// Surrounding spaces are trimmed when the value is stored.
			F.psSetRTRegString("SQL_DATENBANKNAME", "  neu ");
			F.psSetRTRegString("DIR_TEMP", "C:\\temp\\");
			Assert.Equal("neu", (string)F.psQueryRTRegString("SQL_DATENBANKNAME"));
			Assert.Equal("C:\\temp\\", (string)F.psQueryRTRegString("DIR_TEMP"));
			Assert.Equal("", (string)F.psQueryRTRegString("GIBTESNICHT"));
			Assert.Contains("SQL_DATENBANKNAME=neu", File.ReadAllText(ini));

			string log = Path.Combine(dir, "adoerror.log");
			G.AddGlobal(new __Symbol("ADOERRORLOGFILE"), log);
			G.AddGlobal(new __Symbol("DIR_TEMP"), dir);
			// An error block is installed only if none is set; Dispose restores the global either
			// way.
			if (G.GetGlobal(new __Symbol("ERRORBLOCK")).IsNil) G.AddGlobal(new __Symbol("ERRORBLOCK"), XSharp.RT.Functions.ErrorBlock());
			WithDb(new string[0], () =>
			{
				Assert.True((bool)F.adoExec("INSERT INTO wortstop (STOPWORT) VALUES ('DER')", false));
				// A successful statement writes nothing, so the log file does not exist yet.
				Assert.False(File.Exists(log));
				// A failing statement returns false instead of throwing, and logs both the command
				// and the server's error text.
				Assert.False((bool)F.adoExec("SELECT * FROM keine_tabelle", false));
			});
			string text = File.ReadAllText(log);
			Assert.Contains("Befehl: \r\n\r\nSELECT * FROM keine_tabelle", text);
			Assert.Contains("Fehler:", text);
			Assert.Contains("keine_tabelle", text.Substring(text.IndexOf("Fehler:")));
			Assert.Contains("AdoExec(): SELECT * FROM keine_tabelle", File.ReadAllText(Path.Combine(dir, "psbiblio.log")));
		}

		// the media tables' servers: a table whose key is not its first column appends under the key's type, the filter
		// fields name the media table's columns, deleting the texts of a medium that is not there leaves order and position
		[Fact]
		public void L47_MediaServersAppendUnderTheKeyFilterByColumnAndKeepTheirPlace()
		{
			WithDb(new[] { "INSERT INTO mediendbt (MNUMMER, INHALT) VALUES ('M1', 'eins'), ('M2', 'zwei')" }, () =>
			{
				// With two seeded rows, the appended record gets key 3 and the record count rises
				// to 3.
				var dbt = new dbMedienDBT(__Usual._NIL);
				Assert.True((bool)dbt.Append());
				Assert.Equal(3, (int)dbt.FIELDGET(new __Symbol("RECID")));
				Assert.Equal(3, (int)dbt.RecCount);
				dbt.SetOrder("INHALT");
				dbt.GoTop();
				dbt.Skip(1);
				// Remembers the position on the second record in INHALT order, to compare after
				// the failed delete.
				int nRecNo = (int)dbt.RecNo;
				Assert.False((bool)dbt.deleteMedienTexte("FEHLT"));
				Assert.Equal("INHALT", (string)dbt.orderInfo());
				Assert.Equal(nRecNo, (int)dbt.RecNo);

				// Each filter field is an array made of a display label and an array whose first
				// element is the column name.
				var fields = (__Array)F.GetFilterFields(new ps_biblio_library.dbMedien(__Usual._NIL));
				Assert.Contains(fields, f => (string)((__Array)f)[0] == "Etat-Nr." && (string)((__Array)((__Array)f)[1])[0] == "ETATNR");
			});
		}

		[Fact]
		public void L45_FunctionsHelpers()
		{
			// The encoded text is trimmed before the comparison, but Base64Dec receives it
			// untrimmed.
			string b64 = F.Base64Enc("Hallo Welt!");
			Assert.Equal("SGFsbG8gV2VsdCE=", b64.Trim());
			Assert.Equal("Hallo Welt!", F.Base64Dec(b64));

			// Each character becomes its decimal code between bars: A is 65, b 98, space 32 and 1
			// is 49.
			Assert.Equal("|65|98|32|49|", (string)F.ChrStringEnc("Ab 1"));
			Assert.Equal("Ab 1", (string)F.ChrStringDec((string)F.ChrStringEnc("Ab 1")));
			Assert.Equal("", (string)F.ChrStringDec("|300|"));		// codes above 255 are dropped

			G.AddGlobal(new __Symbol("BNUMMERFORMAT"), "9999999");
			G.AddGlobal(new __Symbol("PRUEFZIFFER"), true);
			Assert.Equal("0000029", (string)F.bgen("1"));		// 000001 would need check digit 10: next number
			// With PRUEFZIFFER on, the number is padded to six digits and a seventh check digit
			// follows, so 1234 gives 001234 plus 2.
			Assert.Equal("0012342", (string)F.bgen("1234"));
			Assert.True((bool)F.bpruef("0000029"));
			Assert.False((bool)F.bpruef("0000028"));
			// Without check digits bgen only pads, and bpruef accepts the number it rejected
			// before.
			G.AddGlobal(new __Symbol("PRUEFZIFFER"), false);
			Assert.Equal("0000001", (string)F.bgen("1"));
			Assert.True((bool)F.bpruef("0000028"));

			// Surrounding spaces are accepted. A domain without a dot, a second @, a space and a
			// trailing dot are each rejected.
			Assert.True((bool)F.ValidateEMail(" info@stadt-bibliothek.de "));
			Assert.False((bool)F.ValidateEMail("info@bibliothek"));
			Assert.False((bool)F.ValidateEMail("a@b@c.de"));
			Assert.False((bool)F.ValidateEMail("a b@c.de"));
			Assert.False((bool)F.ValidateEMail("info@bibliothek.de."));
		}

		// X# and DbServer semantics under the project's code
		[Fact]
		public void XSharpAndDbServerSemantics()
		{
			// bDBServer: the flush's lock release writes the row (the other user sees it) and NULL_ARRAY clears the
			// buffer, so a second flush writes no stale values over the other user's change
			XSharp.RT.Functions.DbCreate("leser.dbf", new __Array(new __Usual[] { new __Array(new __Usual[] { "NAME", "C", 10, 0 }), new __Array(new __Usual[] { "KONTO", "N", 6, 2 }) }));
			// Two servers on the same file act as two users; a's change is staged through the
			// array that RecordInfo returns.
			var a = new solreTor.bServer.bDBServer("leser.dbf");
			a.Append(); a.FIELDPUT("NAME", "Kind"); a.FIELDPUT("KONTO", 5.00);
			a.UnLock();																// the append's lock
			var b = new solreTor.bServer.bDBServer("leser.dbf");
			a.RecordInfo(6001, __Usual._NIL, true);
			((__Array)a.RecordInfo(6002, __Usual._NIL, true))[1] = 4.75;
			Assert.True((bool)a.RecordFlush());
			b.GoTo(1);
			Assert.Equal(4.75, (double)b.FIELDGET("KONTO"), 2);
			b.FIELDPUT("KONTO", 9.99);
			b.Commit();
			// The second flush on a, after b's commit, must not write 4.75 back.
			Assert.True((bool)a.RecordFlush());
			b.GoTo(1);
			Assert.Equal(9.99, (double)b.FIELDGET("KONTO"), 2);
			a.Close();
			b.Close();

			string text = "Gebühr 5 € – bezahlt";									// one code page (1252) both ways
			Assert.Equal(text, F.Base64Dec(F.Base64Enc(text)));
			// With one byte per character, the two characters encode to two bytes, which is four
			// Base64 characters including padding.
			Assert.Equal("gJY=", F.Base64Enc("€–").Trim());

			string src = Path.Combine(dir, "quelle"), dest = Path.Combine(dir, "ziel");
			Directory.CreateDirectory(Path.Combine(src, "unter"));
			File.WriteAllText(Path.Combine(src, "a.txt"), "A");
			File.WriteAllText(Path.Combine(src, "unter", "b.txt"), "B");
			Assert.True((bool)F.IsDir(src));										// FFirst with FA_DIRECTORY finds the folder
			Assert.False((bool)F.IsDir(Path.Combine(dir, "fehlt")));
			Assert.True(F.CopyDir(src, dest, new VO.ShellWindow()));				// a new destination takes the folder's content
			Assert.Equal("A", File.ReadAllText(Path.Combine(dest, "a.txt")));
			Assert.Equal("B", File.ReadAllText(Path.Combine(dest, "unter", "b.txt")));
			// The contents land directly in the destination, with no subfolder named after the
			// source.
			Assert.False(Directory.Exists(Path.Combine(dest, "quelle")));
		}
	}
}
