/*
 * Drives library dialogs and data windows through temporary folders, the VO console script
 * (Screen) and database connections opened from ExportTests.ConnStr. Each instance creates its own
 * folder, stores ErrorBlock under ERRORBLOCK, makes one App if none exists, and starts Screen with
 * empty input. Database tests create uniquely named tables, or shared tables with IF NOT EXISTS.
 * They swap the ADOCONNECTION global and the current ADO connection, and restore both and delete
 * their rows in finally blocks. Run feeds a script and captures what the dialogs print. The nested
 * Karte, Linkkarte and Leiste subclasses null out or expose members so the windows work without
 * their full surroundings.
 */
using System;
using System.IO;
using System.Linq;
using VO;
using XSharp;
using Xunit;
using RT = XSharp.RT.Functions;
using G = brirevex.Functions;

namespace Tests
{
	// library jobs of 017 (L40 backup/restore, L41 web-OPAC journal, L42 calendar, L44 record pictures, L46 building blocks).
	// Message boxes are answered by the VO console script (no answer = cancel/no).
	[Collection("VO console")]
	public class LibraryJobsTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "jobs14-" + Guid.NewGuid().ToString("N").Substring(0, 8));

		public LibraryJobsTests()
		{
			Directory.CreateDirectory(dir);
			G.AddGlobal(new __Symbol("ERRORBLOCK"), RT.ErrorBlock());
			// The App is made only when none exists, so later instances reuse the first one.
			if (VOGUIClasses.Functions.GetAppObject() == null) new App();
			Screen.Reset();
			// Reset comes before the empty input, so nothing left over from a previous test's
			// script is answered here.
			Screen.Input = new StringReader("");
		}

		public void Dispose()
		{
			Screen.Input = null;
			Directory.Delete(dir, true);
		}

		[Fact]
		public void L41_LoanIsAppendedToTheSyncJournal()
		{
			G.AddGlobal(new __Symbol("DATADIR"), dir + Path.DirectorySeparatorChar);
			string snc = Path.Combine(dir, "webopac.snc");
			File.WriteAllText(snc, "BEGIN\r\n");
			new webOPAC().setAusgeliehen("M'1");
			// The quote in M'1 is doubled inside the SQL literal, and the statement is appended
			// after the existing BEGIN line with CRLF.
			Assert.Equal("BEGIN\r\nUPDATE dbmedien SET lstat=0 WHERE mnummer='M''1'\r\n", File.ReadAllText(snc));
		}

		[Fact]
		public void L42_CalendarMovesWithinItsLimitsAndFillsTheDialogsDate()
		{
			// SetDateFormat and SetCentury return the previous settings; the finally restores both
			// so other tests parse dates as before.
			string cOldFormat = XSharp.Core.Functions.SetDateFormat("DD.MM.YYYY");   // as XApp.Start sets it
			bool lOldCentury = XSharp.Core.Functions.SetCentury(true);
			try { Kalender(); }
			finally { XSharp.Core.Functions.SetDateFormat(cOldFormat); XSharp.Core.Functions.SetCentury(lOldCentury); }
		}

		static void Kalender()
		{
			var dlg = new galmeto.biblio.dlgKalender(__Usual._NIL);
			CalendarControl cal = dlg.oDCCalendarControl;
			cal.CurrentDate = RT.ConDate(2026, 12, 24);
			// CToD parses the edit's text under DD.MM.YYYY, and DToS gives yyyymmdd: "24.12.2026"
			// becomes "20261224".
			Assert.Equal("20261224", RT.DToS(RT.CToD(dlg.oDCSingleLineEdit1.CurrentText)));   // DateChanged of the owner
			cal.MoveDays(8);
			cal.MoveMonths(1);
			// Traced: 24.12.2026 plus 8 days is 01.01.2027, and one month on from that is
			// 01.02.2027.
			Assert.Equal("20270201", RT.DToS((__Date)cal.CurrentDate));    // 1 Jan + 1 month
			cal.dmaxdate = RT.ConDate(2027, 2, 10);
			cal.MoveDays(14);
			// With the maximum set to 10.02.2027, moving 14 days from 01.02.2027 would reach
			// 15.02.2027, so the date does not move.
			Assert.Equal("20270201", RT.DToS((__Date)cal.CurrentDate));    // past the last date: stays
			// No assertion follows; the drawing path must only run without throwing.
			cal.Expose(new ExposeEvent(cal));                                  // draws month, weekdays, days, current day
			dlg.pshHeute();
			Assert.Equal(RT.DToS(RT.Today()), RT.DToS((__Date)cal.CurrentDate));
			Assert.False(cal.IstSchliesstag(RT.ConDate(2027, 2, 1)));
		}

		[Fact]
		public void L42_ClosingDayAddedToTableNulltagIsGreyInTheCalendar()
		{
			var c = new Xs2Ado.AdoConnection();
			c.Open(ExportTests.ConnStr, "", "", -1);
			// The table is shared between runs, so only this test's date is deleted in finally.
			c.Execute("CREATE TABLE IF NOT EXISTS nulltag (RECID int AUTO_INCREMENT PRIMARY KEY, DATUM date, ANLASS varchar(60))", out int _);
			var sym = new __Symbol("ADOCONNECTION");
			// The previous global and the previous ADO connection are saved here and put back in
			// finally, so later tests keep their own connection.
			__Usual old = G.GetGlobal(sym);
			G.AddGlobal(sym, new __Usual((object)c));
			var oldAdo = Xs2Ado_Runtime.Functions.AdoSetConnection(c);
			try
			{
				var tage = new dbNulltag();
				// The occasion text is passed with surrounding spaces; only the date is checked
				// afterwards: 17.07.2031 is closed, the next day is not.
				Assert.True((bool)tage.neuerSchliesstag(RT.ConDate(2031, 7, 17), " Betriebsausflug "));   // psAdoServer.Append: sp_pkeys, declare @newID
				CalendarControl cal = new galmeto.biblio.dlgKalender(__Usual._NIL).oDCCalendarControl;
				Assert.True(cal.IstSchliesstag(RT.ConDate(2031, 7, 17)));
				Assert.False(cal.IstSchliesstag(RT.ConDate(2031, 7, 18)));
			}
			finally
			{
				G.AddGlobal(sym, old);
				Xs2Ado_Runtime.Functions.AdoSetConnection(oldAdo);
				c.Execute("DELETE FROM nulltag WHERE DATUM='2031-07-17'", out int _);
				c.Close();
			}
		}

		[Fact]
		public void L40_BackupZipsTheListedDatabaseAndRestoreExtractsIt()
		{
			// DATADIR\datenbanken\<db>: under Mono the backslashes are part of the folder's name
			string data = Path.Combine(dir, "daten");
			string db = Path.Combine(dir, "daten\\datenbanken\\PSBIB5");
			string ziel = Path.Combine(dir, "ziel"), zurueck = Path.Combine(dir, "zurueck");
			foreach (string d in new[] { db, ziel, zurueck }) Directory.CreateDirectory(d);
			// The bytes follow i*7 truncated to a byte (i = 37 gives 259, stored as 3), so a
			// faulty round trip shows up in the comparison.
			File.WriteAllBytes(Path.Combine(db, "medien.dbf"), Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray());
			File.WriteAllText(Path.Combine(db, "mcode.dbf"), "Buch");
			G.AddGlobal(new __Symbol("DATADIR"), data);
			// DIR_TEMP ends with a slash; restore output is searched for below zurueck rather than
			// at a fixed path.
			G.AddGlobal(new __Symbol("DIR_TEMP"), zurueck + "/");

			var owner = new dlgSicherung(__Usual._NIL);
			// The owner's list must hold exactly the one database folder created above.
			Assert.Equal(1, (int)owner.oTPdlgSicherungTab1_vo.odcLivSaveDatenbanken.ItemCount);
			var backup = new dlgBackup_vo(owner);
			backup.Files = "";                       // a string: take the owner's list
			backup.Drive = ziel + "/";
			backup.TargetPath = ziel;
			// Target starts as a bare name and is made into a full path inside ziel.
			backup.Target = Path.Combine(ziel, backup.Target);
			Assert.Equal(1, (int)backup.Show());     // its first paint runs the backup, which ends the dialog
			// The expected archive name is SHERLOCK plus today's date as yyyymmdd, for example
			// SHERLOCK20270201.zip.
			string zip = Path.Combine(ziel, "SHERLOCK" + RT.DToS(RT.Today()) + ".zip");
			Assert.True(File.Exists(zip));

			var restore = new dlgRestore_vo(__Usual._NIL, "SHERLOCK*.zip");
			restore.Drive = ziel + "/";
			Assert.Equal(1, (int)restore.Show());
			// Single requires exactly one medien.dbf anywhere below zurueck, wherever the stored
			// folders place it.
			string medien = Directory.GetFiles(zurueck, "medien.dbf", SearchOption.AllDirectories).Single();
			Assert.Equal(File.ReadAllBytes(Path.Combine(db, "medien.dbf")), File.ReadAllBytes(medien));
			Assert.Equal("Buch", File.ReadAllText(Path.Combine(Path.GetDirectoryName(medien), "mcode.dbf")));
		}

		// a record card of the library: the data window base with its picture commands
		public class Karte : ps_biblio_library.dtaGeneral
		{
			public Karte(object oOwner) : base(new __Usual(oOwner), __Usual._NIL, __Usual._NIL, false) { }
			/// <summary>
			/// All six getters return null; the card is used here with no such buttons or tab
			/// control.
			/// </summary>
			public override PushButton getPshBearbeiten => null;
			public override PushButton getPshAbbrechen => null;
			public override PushButton getPshNeu => null;
			public override PushButton getPshSchliessen => null;
			public override PushButton getPshLoeschen => null;
			public override TabControl getTabControl => null;
		}

		[Fact]
		public void L44_RecordPictureFromFileNameToClipboardAndRemoved()
		{
			var c = new Xs2Ado.AdoConnection();
			c.Open(ExportTests.ConnStr, "", "", -1);
			// A random table name per run; the table is dropped in finally even if the assertions
			// fail.
			string t = "k" + Guid.NewGuid().ToString("N").Substring(0, 10);
			c.Execute("CREATE TABLE " + t + " (MNUMMER varchar(10))", out int _);
			c.Execute("INSERT INTO " + t + " VALUES ('M0001')", out int _);
			try { Bilder(new psAdoServer("SELECT * FROM " + t, new __Usual((object)c))); }
			finally { c.Execute("DROP TABLE " + t, out int _); c.Close(); }
		}

		void Bilder(psAdoServer oServer)
		{
			string png = Path.Combine(dir, "scan.png");
			using (var bmp = new System.Drawing.Bitmap(40, 30))
				bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
			// The picture paths are set to M0001.jpg and M0001_t.jpg in the temp folder, matching
			// the record's MNUMMER.
			var karte = new Karte(new ShellWindow()) { cBilddatei = Path.Combine(dir, "M0001.jpg"), cBilddateiThumb = Path.Combine(dir, "M0001_t.jpg") };
			karte.Use(oServer);
			karte.BildEinfuegenAusDatei(png);
			byte[] jpg = File.ReadAllBytes(karte.cBilddatei);
			// FF D8 is the start-of-image marker every JPEG file begins with.
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpg.Take(2));          // saved as JPEG under the record's name
			karte.BildDateinameInZwischenablage();
			Assert.Equal(karte.cBilddatei, (string)new Clipboard().RetrieveString());
			karte.BildEinfuegenAusDatei(png);                               // exists: "overwrite?" not answered = no
			Assert.Equal(jpg, File.ReadAllBytes(karte.cBilddatei));
			Screen.Reset();
			// Reset first, then "yes" answers the removal question.
			Screen.Input = new StringReader("yes\n");
			karte.BildEntfernen();
			Assert.False(File.Exists(karte.cBilddatei));
			karte.BildMitWebcamAufnehmen();                                 // no camera here: nothing taken
			Assert.False(File.Exists(karte.cBilddatei));
		}

		static string Run(string script, Action action)
		{
			Screen.Reset();
			var output = new StringWriter();
			Screen.Input = new StringReader(script);
			Screen.Output = output;
			// Output is detached in finally even when the action throws; the captured text is
			// returned afterwards.
			try { action(); } finally { Screen.Output = null; }
			return output.ToString();
		}

		/// <summary>
		/// Each inner string array becomes one row array, e.g. {"Kind, Karl", "1"}; the rows are
		/// wrapped into an outer __Array.
		/// </summary>
		static __Array Zeilen(params string[][] a) => new __Array(a.Select(z => (__Usual)new __Array(z.Select(x => (__Usual)x).ToArray())).ToArray());

		[Fact]
		public void L46_MultiMatchReturnsThePickedRowOrMinusOne()
		{
			var d = new dlgMultiMatch(new ShellWindow(), Zeilen(new[] { "Kind, Karl", "1" }, new[] { "Kind, Kai", "2" }));
			// Picking row 2 and clicking OK must leave 2 in nErgebnis; cancelling instead leaves
			// -1.
			Run("pick lstFoundMedien 2\nclick pshOK\n", () => d.Show(3));
			Assert.Equal(2, (int)d.nErgebnis);
			d = new dlgMultiMatch(new ShellWindow(), Zeilen(new[] { "Kind, Karl", "1" }, new[] { "Kind, Kai", "2" }));
			Run("click pshAbbrechen\n", () => d.Show(3));
			Assert.Equal(-1, (int)d.nErgebnis);
		}

		[Fact]
		public void L46_ListViewShowsTheServersRowsAndReturnsThePickedOne()
		{
			var c = new Xs2Ado.AdoConnection();
			c.Open(ExportTests.ConnStr, "", "", -1);
			string t = "v" + Guid.NewGuid().ToString("N").Substring(0, 10);
			c.Execute("CREATE TABLE " + t + " (VERLAG varchar(40))", out int _);
			c.Execute("INSERT INTO " + t + " VALUES ('Arena'), ('Beltz'), ('Carlsen')", out int _);
			try
			{
				var srv = new psAdoServer("SELECT VERLAG FROM " + t, new __Usual((object)c));
				srv.SetOrder("VERLAG");
				var d = new dlgListView(new ShellWindow(), "Bitte Verlag auswählen", srv, Zeilen(new[] { "Verlag", "40" }));
				// Key 66 is ASCII "B". The captured screen marks Beltz with ">", and OK returns
				// it.
				string screen = Run("show\nkey bBrowser 66\nshow\nclick pshOK\n", () => d.Show(3));     // typing "B" seeks in the grid's order
				Assert.Contains(">Beltz", screen);
				Assert.Equal("Beltz", (string)d.resultString);
			}
			finally { c.Execute("DROP TABLE " + t, out int _); c.Close(); }
		}

		[Fact]
		public void L46_KeywordPickerOfTheSearchSeeksTheTypedWordAndAddsIt()
		{
			var c = new Xs2Ado.AdoConnection();
			c.Open(ExportTests.ConnStr, "", "", -1);
			// Two words share a random prefix and differ only in their last letter, e.g.
			// "ZqS1a2b3c4da" and "ZqS1a2b3c4db", so no other rows can match.
			string inv = "S" + Guid.NewGuid().ToString("N").Substring(0, 8), w1 = "Zq" + inv + "a", w2 = "Zq" + inv + "b";
			c.Execute("CREATE TABLE IF NOT EXISTS swort (INVNUM varchar(20) NOT NULL, WORT varchar(80) NOT NULL, RECID int AUTO_INCREMENT PRIMARY KEY)", out int _);
			c.Execute("INSERT INTO swort (INVNUM, WORT) VALUES ('" + inv + "','" + w1 + "'), ('" + inv + "','" + w2 + "')", out int _);
			var oldAdo = Xs2Ado_Runtime.Functions.AdoSetConnection(c);
			try
			{
				var seite = new PANRECHERCHETOP_TAB2(new ShellWindow());
				seite.oDCsleSchlagwort.CurrentText = "Berlin";
				Run("set sleFilterausdruck " + w2.Substring(0, w2.Length - 1) + "\nkey sleFilterausdruck 66\nclick pshOK\n", () => seite.pshSchlagwoerter());	// B types the last letter
				// The picked word is appended to the existing "Berlin" after a comma.
				Assert.Equal("Berlin," + w2, (string)seite.oDCsleSchlagwort.CurrentText);
			}
			finally
			{
				Xs2Ado_Runtime.Functions.AdoSetConnection(oldAdo);
				c.Execute("DELETE FROM swort WHERE INVNUM='" + inv + "'", out int _);
				c.Close();
			}
		}

		// the medium card around the hyperlinks page: its server and the list refresh the page asks for
		public class Linkkarte : Karte
		{
			public dbHyperlinks oHyperlinkServer;
			public int nRefresh;
			public Linkkarte(object oOwner) : base(oOwner) { }
			/// <summary>
			/// Counts calls from the hyperlinks page; params accepts whatever arguments it passes.
			/// </summary>
			public __Usual RefreshHyperLinkListView(params __Usual[] a) { nRefresh++; return __Usual._NIL; }
		}

		[Fact]
		public void L46_NewHyperlinkIsStoredForTheCardsMedium()
		{
			var c = new Xs2Ado.AdoConnection();
			c.Open(ExportTests.ConnStr, "", "", -1);
			// The medium number reuses eight characters of the random table name, so its hyperlink
			// rows are unique to this run.
			string t = "h" + Guid.NewGuid().ToString("N").Substring(0, 10), mnr = "H" + t.Substring(1, 8);
			c.Execute("CREATE TABLE IF NOT EXISTS hyperlinks (MNUMMER varchar(20), HYPERLINK varchar(250), BESCHREIB varchar(250), RECID int AUTO_INCREMENT PRIMARY KEY)", out int _);
			c.Execute("CREATE TABLE " + t + " (MNUMMER varchar(10))", out int _);
			c.Execute("INSERT INTO " + t + " VALUES ('" + mnr + "')", out int _);
			var sym = new __Symbol("ADOCONNECTION");
			__Usual old = G.GetGlobal(sym);
			G.AddGlobal(sym, new __Usual((object)c));
			var oldAdo = Xs2Ado_Runtime.Functions.AdoSetConnection(c);
			try
			{
				var karte = new Linkkarte(new ShellWindow());
				karte.Use(new psAdoServer("SELECT * FROM " + t, new __Usual((object)c)));
				var seite = new TABLINKS_VO(karte);
				Assert.NotNull(karte.oHyperlinkServer);
				// The link is typed with a double space before it and a trailing space after it;
				// the stored value checked below has neither.
				Run("set sleHyperlink  c:\\doc\\Rezension.pdf \nset sleBeschreibung Rezension\nclick pshOK\n", () => seite.pshNewHyperlink());
				Assert.Equal(1, karte.nRefresh);
				// The script ends without OK; the record count of 1 below proves this second entry
				// was not stored.
				Run("set sleHyperlink x\n", () => seite.pshNewHyperlink());          // closed without OK: nothing stored
				var rs = new Xs2Ado.AdoRecordSet();
				rs.Open("SELECT HYPERLINK, BESCHREIB FROM hyperlinks WHERE MNUMMER='" + mnr + "'", new __Usual((object)c), 1, 3, 1);
				Assert.Equal(1, (int)rs.RecordCount);
				Assert.Equal("c:\\doc\\Rezension.pdf|Rezension", (string)rs.FieldGet(1) + "|" + (string)rs.FieldGet(2));
			}
			finally
			{
				G.AddGlobal(sym, old);
				Xs2Ado_Runtime.Functions.AdoSetConnection(oldAdo);
				c.Execute("DELETE FROM hyperlinks WHERE MNUMMER='" + mnr + "'", out int _);
				c.Execute("DROP TABLE " + t, out int _);
				c.Close();
			}
		}

		[Fact]
		public void L46_SelnovioEditGreysWhenReadOnlyAndKeepsTheSelectionInsideTheText()
		{
			var dlg = new dlgNewHyperlink_vo(new ShellWindow());
			sleSelnovio sle = dlg.oDCsleHyperlink;
			sle.CurrentText = "ABC  ";
			sle.Selection = new Selection(0, 5);
			// Selecting 0..5 over "ABC  " ends at 3, so the trailing blanks are left out of the
			// selection.
			Assert.Equal(3, (int)((Selection)__Usual.ToObject(sle.Selection)).Finish);
			sle.ReadOnly = true;
			Assert.Equal(0x7A7A7Au, (uint)((Color)__Usual.ToObject(sle.TextColor)).ColorRef);
			sle.ReadOnly = false;
			// Switching ReadOnly back resets the ColorRef to 0.
			Assert.Equal(0u, (uint)((Color)__Usual.ToObject(sle.TextColor)).ColorRef);
		}

		public class Leiste : menShellToolbar
		{
			public Leiste(object oOwner) : base(new __Usual(oOwner)) { }
			/// <summary>
			/// Makes the toolbar's _oMenu readable from the test.
			/// </summary>
			public menShell Menue => _oMenu;
		}

		[Fact]
		public void L46_ShellToolbarGivesTheMenuItsButtonImages()
		{
			var leiste = new Leiste(new ShellWindow());
			leiste.PreCreate();
			leiste.PostCreate();
			// __GetImage gives a menu ID's button image index, or -1 for an item without a button.
			Assert.Equal(25, leiste.Menue.__GetImage(24161));               // Medienkartei
			Assert.Equal(11, leiste.Menue.__GetImage(24127));               // Ausleihe
			Assert.Equal(-1, leiste.Menue.__GetImage(24215));               // "Text anzeigen" has no button
			Assert.False((bool)leiste.Menue.IsChecked(24215));              // DISPLAY_TOOLBAR_TEXT not set
			// After PostCreate, the TOOLBAROBJECT global holds this very toolbar.
			Assert.Same(leiste, __Usual.ToObject(G.GetGlobal(new __Symbol("TOOLBAROBJECT"))));
		}
	}
}
