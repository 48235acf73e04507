using System;
using System.Collections.Generic;
using System.IO;
using Xs2Ado;
using XSharp;
using Xunit;

namespace Tests
{
	// J5/J6/J9: the OPAC search window dlgRecherche (mode 1) through its real panes, against a test database.
	[Collection("netOPAC")]
	public class NetOpacSearchTests
	{
		const string Db = "netopac_suche";
		static readonly string Ini = Path.Combine(Path.GetTempPath(), "netopac_suche_test.ini");
		static readonly StringWriter Screen = new StringWriter();

		static NetOpacSearchTests()
		{
			global::c.Functions.GetIniGlobals();		// the program's folders and defaults, as at start
			var c = new AdoConnection();
			c.Open("Provider=sqloledb.1;Trusted_Connection=yes;Initial Catalog=PSBIB5;Data Source=(local)", "", "", -1);
			c.Execute("DROP DATABASE IF EXISTS " + Db, out int _);
			c.Execute("CREATE DATABASE " + Db, out int _);
			c.Close();
			c = new AdoConnection();
			c.Open("Provider=sqloledb.1;Trusted_Connection=yes;Initial Catalog=" + Db + ";Data Source=(local)", "", "", -1);
			string schema = File.ReadAllText(Path.Combine(Root(), "017_psbibliolibrary/src/c/psbiblio_schema.sql"));
			foreach (string s in schema.Split(new[] { ";\n" }, StringSplitOptions.RemoveEmptyEntries))
				if (s.Trim().Length > 0) c.Execute(s, out int _);
			foreach (string s in new[] {
				"INSERT INTO medien (MNUMMER, AUTOR, TITEL, UTITEL, ISBN, ZUDATUM, MCODE, ZWST, GRUPPE1, SZAHL) VALUES " +
				"('1000001','Kästner, Erich','Emil und die Detektive','','3-7915-3012-8','2019-03-15',1,1,1,98)," +
				"('1000002','Preußler, Otfried','Krabat','Roman','3-522-17534-6','2020-01-10',1,1,1,400)," +
				"('1000003','Ende, Michael','Die unendliche Geschichte','','3522128001','2021-06-01',2,1,2,480)," +
				"('1000004','Funke, Cornelia','Tintenherz','','3-7915-0465-8','2018-11-20',1,1,2,560)",
				"INSERT INTO mediendbt (MNUMMER, KURZBESCHR, INHALT) VALUES ('1000002','Ein Müllerbursche lernt Zauberei','')",
				"INSERT INTO swort (INVNUM, WORT) VALUES ('1000001','Berlin'),('1000002','Zauberei'),('1000004','Zauberei'),('1000004','Buch')",
				"INSERT INTO wortstop (STOPWORT) VALUES ('DIE'),('UND')",
				"INSERT INTO synonyme (SYNONYME) VALUES ('Zauberei=Magie=Hexerei')",
				"INSERT INTO mcode (MCODE, MTEXT, ART) VALUES (1,'Buch','MC'),(2,'Hörbuch','MC')",
				"INSERT INTO zweigstellen (ID, ZWSTNAME) VALUES (1,'Hauptstelle')",
				"INSERT INTO sachgru (GRUPPE, GRUPPETEXT) VALUES (1,'Kinderbuch'),(2,'Jugendbuch')",
				"INSERT INTO liefer (LIEFNUM, LIEFNAME) VALUES (7,'Buchhandlung Müller')", "UPDATE medien SET LIEFERANT=7 WHERE MNUMMER='1000002'" })
				c.Execute(s, out int _);
			Xs2Ado_Runtime.Functions.AdoSetConnection(c);
			brirevex.Functions.AddGlobal(new __Symbol("ADOCONNECTION"), new __Usual((object)c));
			brirevex.Functions.AddGlobal(new __Symbol("PSBIBLIO_LOKAL_INI"), Ini);
			brirevex.Functions.AddGlobal(new __Symbol("ANWSTATUS"), 1);
			File.WriteAllText(Ini, "[LOCAL_MACHINE]\r\n");
			VO.Screen.Output = Screen;
			VO.Screen.Input = new StringReader("");
		}

		static string Root()
		{
			string d = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(d, "netOPAC.sln"))) d = Path.GetDirectoryName(d);
			return d;
		}

		static string Suche(dlgRecherche w, string tab)
		{
			var top = (panRechercheTop)__Usual.ToObject(w.oTopPane);
			top.oDCtabSuche.SelectTab(new __Symbol(tab));
			top.pshSuchen();
			return (string)top.oDCfixTreffer.CurrentText;
		}

		// the media numbers of the hits in the result grid, sorted
		static string Gefunden(dlgRecherche w)
		{
			var grid = (solreTor.bBrowser.bBrowser)__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(w.oDisplayPane), "Browser"));
			var server = (VO.DataServer)__Usual.ToObject(grid.Server);
			var nummern = new List<string>();
			for (server.GoTop(); !(bool)server.EoF; server.Skip(1)) nummern.Add(((string)server.FIELDGET(new __Symbol("MNUMMER"))).Trim());
			nummern.Sort();
			return string.Join(",", nummern);
		}

		[Fact]
		public void J5_VolltextOhneStoppwortMitSynonymAlleOderEines()
		{
			var w = new dlgRecherche(__Usual._NIL, 1);
			var tab1 = ((panRechercheTop)__Usual.ToObject(w.oTopPane)).oTPPANRECHERCHETOP_TAB1;
			tab1.oDCsleVolltext.CurrentText = "die Magie Krabat";		// "die" stop word, Magie = Zauberei
			Assert.StartsWith("Treffer: 1 (", Suche(w, "PANRECHERCHETOP_TAB1"));
			Assert.Equal("1000002", Gefunden(w));
			tab1.oCCrdbEines.Pressed = true;
			Assert.StartsWith("Treffer: 2 (", Suche(w, "PANRECHERCHETOP_TAB1"));
			Assert.Equal("1000002,1000004", Gefunden(w));
		}

		[Fact]
		public void J5_SchlagwortAlleOderEines()
		{
			var w = new dlgRecherche(__Usual._NIL, 1);
			var tab2 = ((panRechercheTop)__Usual.ToObject(w.oTopPane)).oTPPANRECHERCHETOP_TAB2;
			tab2.oDCsleSchlagwort.CurrentText = "Zauberei, Buch";
			Assert.StartsWith("Treffer: 1 (", Suche(w, "PANRECHERCHETOP_TAB2"));
			Assert.Equal("1000004", Gefunden(w));
			tab2.oDCsleSchlagwort.CurrentText = "Zauberei,Berlin";
			tab2.oCCrdbEines.Pressed = true;
			Assert.StartsWith("Treffer: 3 (", Suche(w, "PANRECHERCHETOP_TAB2"));
			Assert.Equal("1000001,1000002,1000004", Gefunden(w));
		}

		// from the console as the user searches: two rows joined by UND and by ODER on a date, a number and an ISBN (with or
		// without hyphens); each set/pick/click moves the focus out of a combo of the page (cmbStandard's WM_KILLFOCUS)
		[Fact]
		public void J5_ProfiDatumUndIsbnMitOderOhneBindestriche()
		{
			var w = new dlgRecherche(new __Usual((object)new VO.ShellWindow()), 1);		// SucheProfi focuses the main window
			w.Show();
			VO.Screen.Execute("pick tabSuche PANRECHERCHETOP_TAB3");
			string Profi(string feld1, string op1, string wert1, string bool1, string feld2, string op2, string wert2)
			{
				foreach (string line in new[] { "pick cmbFeld1 " + feld1, "pick cmbOp1 " + op1, "set cmbFeld1_Suche " + wert1, "pick cmbBool1 " + bool1,
					"pick cmbFeld2 " + feld2, "pick cmbOp2 " + op2, "set cmbFeld2_Suche " + wert2, "click pshSuchen" })
					VO.Screen.Execute(line);
				return Gefunden(w);
			}
			Assert.Equal("1000002", Profi("Zugangsdatum", "größer als", "01.01.2020", "UND", "Seitenzahl", "kleiner als", "450"));
			Assert.Equal("1000001,1000002,1000003", Profi("Zugangsdatum", "größer als", "01.01.2020", "ODER", "Seitenzahl", "kleiner als", "450"));
			Assert.Equal("1000003,1000004", Profi("ISBN", "ist gleich", "3-522-12800-1", "ODER", "Seitenzahl", "größer als", "500"));
			Assert.Equal("1000003", Profi("ISBN", "ist gleich", "3522128001", "UND", "Zugangsdatum", "größer als", "01.01.2020"));
		}

		[Fact]
		public void J5_KeinTrefferMeldetUndSetztZurueck()
		{
			var w = new dlgRecherche(__Usual._NIL, 1);
			var top = (panRechercheTop)__Usual.ToObject(w.oTopPane);
			top.oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.CurrentText = "Xyzzy";
			Assert.Equal("", Suche(w, "PANRECHERCHETOP_TAB1"));
			Assert.Contains("Es wurde keine Übereinstimmung gefunden!", Screen.ToString());
			Assert.Equal("", (string)top.oDCfixSuchstatus.CurrentText);
		}

		// J5/J6 from the console: ESCAPE in the hit list asks the result pane's QueryClose, which keeps it, so the next search
		// shows the grid again; the loan-status and media-type pictures show by their file names
		[Fact]
		public void J5_J6_EscapeImTrefferRasterDannNeueSucheZeigtRasterMitBildern()
		{
			string pics = Path.Combine(Path.GetTempPath(), "netopac_suche_bilder_" + Guid.NewGuid().ToString("N").Substring(0, 8)) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(pics);
			foreach (string f in new[] { "\\pics\\Leihstatus0.jpg", "\\pics\\Leihstatus1.jpg", "\\pics\\Leihstatus2.jpg", "Buch_t.jpg" }) File.WriteAllText(pics + f, "");
			var dirs = new[] { new __Symbol("DIR_MEDIA_PRG"), new __Symbol("DIR_MCODEPICS") };
			__Usual[] old = Array.ConvertAll(dirs, d => brirevex.Functions.GetGlobal(d));
			foreach (__Symbol d in dirs) brirevex.Functions.AddGlobal(d, pics);
			var screen = new StringWriter();
			try
			{
				VO.Screen.Reset();
				VO.Screen.Output = screen;
				global::c.Functions.ladeMCODEs();		// the media codes, as at start (their texts name the media-type pictures)
				new dlgRecherche(__Usual._NIL, 1).Show();
				foreach (string line in new[] { "pick tabSuche PANRECHERCHETOP_TAB1", "set sleVolltext Krabat", "click pshSuchen", "key bDataBrowser_Recherche ESCAPE", "click pshSuchen", "show" })
					VO.Screen.Execute(line);
			}
			finally
			{
				VO.Screen.Output = Screen;
				for (int i = 0; i < dirs.Length; i++) brirevex.Functions.AddGlobal(dirs[i], old[i]);
				Directory.Delete(pics, true);
			}
			string shown = screen.ToString();
			shown = shown.Substring(shown.LastIndexOf("Treffer [dtaMedien_Recherche]"));
			Assert.Contains("BDATABROWSER_RECHERCHE bDataBrowser_Recherche: 43 columns, current record 1\n", shown.Replace("\r", ""));
			Assert.Matches(@"\n +><Leihstatus0\.jpg> \| <Buch_t\.jpg> \| 1000002 \| .*\| Krabat \|", shown.Replace("\r", ""));
		}

		// keys as on Windows: letters typed into the search field enter at the caret (WM_CHAR), Enter there searches (its
		// WM_GETDLGCODE reaches sleRecherche.Dispatch); after a search Escape in the field is no longer taken, before one it
		// ends the search window
		[Fact]
		public void Tasten_TippenUndEnterSuchen_EscapeBeendetNurVorDerSuche()
		{
			var screen = new StringWriter();
			try
			{
				VO.Screen.Reset();
				VO.Screen.Output = screen;
				VO.Screen.Input = new StringReader("pick tabSuche PANRECHERCHETOP_TAB1\nset sleVolltext Kra\nkey sleVolltext B\nkey sleVolltext Shift+A\nkey sleVolltext t\nkey sleVolltext RETURN\n"
					+ "key sleVolltext ESCAPE\n");
				var w = new dlgRecherche(new __Usual((object)new VO.ShellWindow()), 1);
				w.Show();
				new VO.App().Exec();
				var top = (panRechercheTop)__Usual.ToObject(w.oTopPane);
				Assert.Equal("KrabAt", (string)top.oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.CurrentText);
				Assert.StartsWith("Treffer: 1 (", (string)top.oDCfixTreffer.CurrentText);
				Assert.Equal("1000002", Gefunden(w));
				Assert.Contains(w, VO.Screen.OpenWindows);
				VO.Screen.Reset();
				VO.Screen.Input = new StringReader("key sleVolltext ESCAPE\n");
				var w2 = new dlgRecherche(new __Usual((object)new VO.ShellWindow()), 1);
				w2.Show();
				new VO.App().Exec();
				Assert.DoesNotContain(w2, VO.Screen.OpenWindows);
			}
			finally
			{
				VO.Screen.Output = Screen;
				VO.Screen.Input = new StringReader("");
			}
		}

		// the result pane shows its browse view, where VO hides the form (Neu, Löschen, …): the console neither prints
		// nor clicks those buttons, nor the grid the pane hides before any search
		[Fact]
		public void Ergebnisfenster_InDerTabellenansichtOhneFormularknoepfe()
		{
			var screen = new StringWriter();
			try
			{
				VO.Screen.Reset();
				VO.Screen.Output = screen;
				new dlgRecherche(__Usual._NIL, 1).Show();
				foreach (string line in new[] { "show", "click pshNeu", "click Löschen" })
					VO.Screen.Execute(line);
			}
			finally { VO.Screen.Output = Screen; }
			string shown = screen.ToString();
			Assert.Contains("=== Treffer [dtaMedien_Recherche]", shown);
			Assert.DoesNotContain("!!", shown);
			Assert.DoesNotContain("PSHNEU", shown);
			Assert.DoesNotContain("BDATABROWSER_RECHERCHE", shown);
			Assert.Contains("?? pshNeu is hidden\n?? Löschen is hidden", shown.Replace("\r", ""));
		}

		// a record move on the reader card (opened in the main window, as the media card's Bestandsdaten page opens it)
		// writes its status bar's ControlText (the record's last change, here none) and the main window's (the record's place)
		[Fact]
		public void Leserkarte_SatzwechselSchreibtDieStatuszeilen()
		{
			var conn = (AdoConnection)__Usual.ToObject(brirevex.Functions.GetGlobal(new __Symbol("ADOCONNECTION")));
			conn.Execute("INSERT INTO benutzer (BNUMMER, NACHNAME, VORNAME) VALUES ('0000001','Kind','Karl'),('0000002','Lustig','Lisa')", out int _);
			try
			{
				var shell = new winShell(__Usual._NIL, false);
				var karte = new dtaBenutzer(new __Usual((object)shell));
				var status = (VO.StatusBar)__Usual.ToObject(karte.StatusBar);
				status.ControlText = "alt";
				karte.Skip(1);
				Assert.Equal("", (string)status.ControlText);
				Assert.Equal("Letzter Datensatz", (string)((VO.StatusBar)__Usual.ToObject(shell.StatusBar)).ControlText);
			}
			finally { conn.Execute("DELETE FROM benutzer", out int _); }
		}

		// a keyword of a medium edited in the keyword grid of dlgSWort (double click: FabInputBox asks for the new word)
		[Fact]
		public void Schlagwort_DoppelklickFragtNachDemNeuenWort()
		{
			var conn = (AdoConnection)__Usual.ToObject(brirevex.Functions.GetGlobal(new __Symbol("ADOCONNECTION")));
			conn.Execute("INSERT INTO swort (INVNUM, WORT) VALUES ('1000003','Fantasie')", out int _);
			try
			{
				VO.Screen.Reset();
				var dlg = new VO.DialogWindow(__Usual._NIL, "dlgSWort", false);
				var grid = new ps_biblio_library.psBBrowser_SWORT(dlg, 104, new VO.Point(8, 90), new VO.Dimension(300, 200));
				grid.HyperLabel = new VO.HyperLabel(new __Symbol("brwSWort"));
				grid.Use(new psAdoServer("SELECT * FROM swort WHERE INVNUM='1000003' ORDER BY WORT", new __Usual((object)conn)));
				dlg.Show();
				VO.Screen.Input = new StringReader("Phantasie\n");
				VO.Screen.Execute("dblclick brwSWort");
				Assert.Contains("[Schlagwort editieren] Bitte ändern Sie das Schlagwort: (Fantasie)", Screen.ToString());
				var q = new dbQuery("SELECT WORT FROM swort WHERE INVNUM='1000003'", "SWORT");
				Assert.Equal("Phantasie", ((string)q.FIELDGET("WORT")).Trim());
				VO.Screen.Input = new StringReader("\n");			// an empty answer keeps the keyword
				VO.Screen.Execute("dblclick brwSWort");
				Assert.Equal("Phantasie", ((string)new dbQuery("SELECT WORT FROM swort WHERE INVNUM='1000003'", "SWORT").FIELDGET("WORT")).Trim());
			}
			finally
			{
				VO.Screen.Input = new StringReader("");
				conn.Execute("DELETE FROM swort WHERE INVNUM='1000003'", out int _);
			}
		}

		[Fact]
		public void J6_ErgebnisZeilenMitDeutschenSpaltenUndNachschlagelisten()
		{
			var q = new dbQuery("SELECT m.* from medien_meta m where MNUMMER='1000002'", "RECHERCHE");
			Assert.Equal(1, (int)q.RecCount);
			__Array f = (__Array)q.fieldArray;
			Func<string, __Array> feld = n => { foreach (__Usual e in f) if (((string)((__Array)e)[0]).ToUpper() == n) return (__Array)e; return null; };
			Assert.Equal("Titel", (string)feld("TITEL")[4]);
			Assert.Equal("Sachgruppe", (string)feld("SACHGRUPPE")[4]);
			Assert.False((bool)feld("RECID")[5]);
			Assert.Equal("Kinderbuch", ((string)q.FIELDGET("SACHGRUPPE")).Trim());
			__Array l = (__Array)new dbZweigstellen(true, true).getValueTransformList(new __Symbol("ID"), new __Symbol("ZWSTNAME"));
			Assert.Equal("Hauptstelle", ((string)((__Array)l[0])[0]).Trim());

			// the cover column (USEFOTOINMBROWSER): the hit's cover, at the Windows path the code builds, gives a thumbnail of 70 pixels
			string fotos = Path.Combine(Path.GetTempPath(), "netopac_suche_fotos" + Path.DirectorySeparatorChar);
			Directory.CreateDirectory(fotos);
			File.Delete(fotos + "1000002_t.jpg");
			using (var cover = new System.Drawing.Bitmap(140, 200))
			using (var file = File.Create(global::c.Functions.PathCorrect(fotos) + "\\1000002.jpg"))
				cover.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
			brirevex.Functions.AddGlobal(new __Symbol("DIR_MEDIENFOTOS"), fotos);
			brirevex.Functions.AddGlobal(new __Symbol("USEFOTOINMBROWSER"), true);
			try
			{
				var w = new dlgRecherche(__Usual._NIL, 1);
				((panRechercheTop)__Usual.ToObject(w.oTopPane)).oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.CurrentText = "Krabat";
				Suche(w, "PANRECHERCHETOP_TAB1");
				VO.Screen.Execute("show");
			}
			finally { brirevex.Functions.AddGlobal(new __Symbol("USEFOTOINMBROWSER"), false); }
			Assert.Contains("| Buchhandlung Müller |", Screen.ToString());		// the hit's supplier (LIEFERANT) by its name
			var thumb = new FabPaintLib.FabPaintLib();
			Assert.True(thumb.CreateFromFile(fotos + "1000002_t.jpg"));
			Assert.Equal(70u, Math.Max(thumb.Width, thumb.Height));
		}

		[Fact]
		public void J9_BeispieleZeigtDieHilfeZurRecherche()
		{
			var w = new dlgRecherche(new __Usual((object)new winShell(__Usual._NIL, false)), 1);
			var screen = new StringWriter();
			VO.Screen.Output = screen;
			try { ((panRechercheTop)__Usual.ToObject(w.oTopPane)).pshBeispiele(); }
			finally { VO.Screen.Output = Screen; }
			Assert.Contains("*** Hilfe netopac.chm: Recherche\nBeispiele zur Recherche im netOPAC", screen.ToString().Replace("\r", ""));
		}

		// netOPAC run as its start command runs it (MONO_IOMAP: the code's Windows paths) with the pictures switched on: the
		// loan-status and cover cells show the placeholders shipped in the program folder (pics\Leihstatus0.jpg, pics\keinCoverKlein.jpg)
		[Fact]
		public void J6_BilderDerTrefferlisteAusDemProgrammordner()
		{
			string run = Path.Combine(Path.GetTempPath(), "netopac-j6-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(run);
			File.WriteAllText(Path.Combine(run, "psbiblio_lokal.ini"), "[LOCAL_MACHINE]\r\nSQL_DATENBANKSERVER=127.0.0.1\r\nSQL_DATENBANKNAME=" + Db
				+ "\r\nSQL_AUTH_MODUS=1\r\nSQL_VerwendeServer=1\r\nUSEFOTOINMBROWSER=1\r\nDIR_MEDIENFOTOS=" + run + "\r\n");
			string screen = NetOpacStartTests.NetOpac(run, "activate Recherche im\nset sleVolltext Krabat\nclick pshSuchen\nshow\nquit\n");
			Directory.Delete(run, true);
			Assert.Contains("><Leihstatus0.jpg> |  | <keinCoverKlein.jpg> | 1000002 |", screen);
		}

		// netOPAC started in the folder run, the console lines of script typed in; what the console printed
		// J6: with OPAC_DATENSPALTEN_GROESSE/_POS = 1 a drag on the hit list's caption row resizes a column (from its right edge)
		// and moves one (a caption onto another); closing saves both and the next start shows them; with the settings off
		// the same drags change nothing. Caption row y 0..19; from x 12 (row selector): Status 32, Art 30, M-Nr. 200, Signatur 400.
		[Fact]
		public void J6_SpaltenBreiteUndReihenfolgeZiehenNurMitEinstellung()
		{
			string run = Path.Combine(Path.GetTempPath(), "netopac-j6-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			string ini = Path.Combine(run, "psbiblio_lokal.ini");
			Directory.CreateDirectory(run);
			File.WriteAllText(ini, "[LOCAL_MACHINE]\r\nSQL_DATENBANKSERVER=127.0.0.1\r\nSQL_DATENBANKNAME=" + Db
				+ "\r\nSQL_AUTH_MODUS=1\r\nSQL_VerwendeServer=1\r\nOPAC_DATENSPALTEN_GROESSE=1\r\nOPAC_DATENSPALTEN_POS=1\r\n");
			const string suche = "activate Recherche im\nset sleVolltext Krabat\nclick pshSuchen\n";
			string screen = NetOpacStartTests.NetOpac(run, suche + "drag bDataBrowser_Recherche 274 10 324 10\ndrag bDataBrowser_Recherche 500 10 100 10\nshow\nclose\nquit\n");
			Assert.Contains(" Status | Art | Signatur | M-Nr. | Autor | Titel |", screen);
			Assert.Contains("BROWSER_WIDTH_MEDIEN_META=|400|250|", File.ReadAllText(ini));

			// the settings off: the saved order and widths come back (M-Nr.'s right edge at 12+32+30+400+250), the drags do nothing
			File.WriteAllText(ini, File.ReadAllText(ini).Replace("OPAC_DATENSPALTEN_GROESSE=1", "").Replace("OPAC_DATENSPALTEN_POS=1", ""));
			screen = NetOpacStartTests.NetOpac(run, suche + "drag bDataBrowser_Recherche 724 10 824 10\ndrag bDataBrowser_Recherche 100 10 800 10\nshow\nclose\nquit\n");
			Assert.Contains(" Status | Art | Signatur | M-Nr. | Autor | Titel |", screen);
			Assert.Contains("BROWSER_WIDTH_MEDIEN_META=|400|250|", File.ReadAllText(ini));
			Directory.Delete(run, true);
		}

		[Fact]
		public void J9_SchliessenSpeichertFensterReiterUndVoreinstellungen()
		{
			var w = new dlgRecherche(__Usual._NIL, 1);
			var top = (panRechercheTop)__Usual.ToObject(w.oTopPane);
			top.oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1.CurrentItemNo = 5;
			top.oTPPANRECHERCHETOP_TAB3.oDCcmbBool1.CurrentItemNo = 2;
			top.oDCtabSuche.SelectTab(new __Symbol("PANRECHERCHETOP_TAB3"));
			top.TabSelect();
			w.SetPaneSize(new VO.Dimension(1000, 260), 1);
			Assert.True((bool)w.QueryClose());
			string ini = File.ReadAllText(Ini);
			Assert.Contains("RECHERCHE_FENSTER_GROESSE=260", ini);
			Assert.Contains("Recherche_VoreinstellungFeld1=5", ini);

			var w2 = new dlgRecherche(__Usual._NIL, 1);
			var top2 = (panRechercheTop)__Usual.ToObject(w2.oTopPane);
			Assert.Equal(5, (int)top2.oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1.CurrentItemNo);
			Assert.Equal(2, (int)top2.oTPPANRECHERCHETOP_TAB3.oDCcmbBool1.CurrentItemNo);
			Assert.Equal(new __Symbol("PANRECHERCHETOP_TAB3"), (__Symbol)top2.oDCtabSuche.SelectedTab);
			Assert.Equal(260, (int)((VO.Dimension)__Usual.ToObject(w2.GetPaneSize(1))).Height);
		}
	}
}
