using System;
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
				"INSERT INTO medien (MNUMMER, AUTOR, TITEL, UTITEL, ISBN, ZUDATUM, MCODE, ZWST, GRUPPE1) VALUES " +
				"('1000001','Kästner, Erich','Emil und die Detektive','','3-7915-3012-8','2019-03-15',1,1,1)," +
				"('1000002','Preußler, Otfried','Krabat','Roman','3-522-17534-6','2020-01-10',1,1,1)," +
				"('1000003','Ende, Michael','Die unendliche Geschichte','','3522128001','2021-06-01',2,1,2)," +
				"('1000004','Funke, Cornelia','Tintenherz','','3-7915-0465-8','2018-11-20',1,1,2)",
				"INSERT INTO mediendbt (MNUMMER, KURZBESCHR, INHALT) VALUES ('1000002','Ein Müllerbursche lernt Zauberei','')",
				"INSERT INTO swort (INVNUM, WORT) VALUES ('1000001','Berlin'),('1000002','Zauberei'),('1000004','Zauberei'),('1000004','Buch')",
				"INSERT INTO wortstop (STOPWORT) VALUES ('DIE'),('UND')",
				"INSERT INTO synonyme (SYNONYME) VALUES ('Zauberei=Magie=Hexerei')",
				"INSERT INTO mcode (MCODE, MTEXT, ART) VALUES (1,'Buch','MC'),(2,'Hörbuch','MC')",
				"INSERT INTO zweigstellen (ID, ZWSTNAME) VALUES (1,'Hauptstelle')",
				"INSERT INTO sachgru (GRUPPE, GRUPPETEXT) VALUES (1,'Kinderbuch'),(2,'Jugendbuch')" })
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

		[Fact]
		public void J5_VolltextOhneStoppwortMitSynonymAlleOderEines()
		{
			var w = new dlgRecherche(__Usual._NIL, 1);
			var tab1 = ((panRechercheTop)__Usual.ToObject(w.oTopPane)).oTPPANRECHERCHETOP_TAB1;
			tab1.oDCsleVolltext.CurrentText = "die Magie Krabat";		// "die" stop word, Magie = Zauberei
			Assert.StartsWith("Treffer: 1 (", Suche(w, "PANRECHERCHETOP_TAB1"));
			tab1.oCCrdbEines.Pressed = true;
			Assert.StartsWith("Treffer: 2 (", Suche(w, "PANRECHERCHETOP_TAB1"));
		}

		[Fact]
		public void J5_SchlagwortAlleOderEines()
		{
			var w = new dlgRecherche(__Usual._NIL, 1);
			var tab2 = ((panRechercheTop)__Usual.ToObject(w.oTopPane)).oTPPANRECHERCHETOP_TAB2;
			tab2.oDCsleSchlagwort.CurrentText = "Zauberei, Buch";
			Assert.StartsWith("Treffer: 1 (", Suche(w, "PANRECHERCHETOP_TAB2"));
			tab2.oDCsleSchlagwort.CurrentText = "Zauberei,Berlin";
			tab2.oCCrdbEines.Pressed = true;
			Assert.StartsWith("Treffer: 3 (", Suche(w, "PANRECHERCHETOP_TAB2"));
		}

		[Fact]
		public void J5_ProfiDatumUndIsbnMitOderOhneBindestriche()
		{
			var w = new dlgRecherche(new __Usual((object)new VO.ShellWindow()), 1);		// SucheProfi focuses the main window
			var tab3 = ((panRechercheTop)__Usual.ToObject(w.oTopPane)).oTPPANRECHERCHETOP_TAB3;
			tab3.oDCcmbFeld1.CurrentItem = "Zugangsdatum";
			tab3.oDCcmbOp1.CurrentItem = "größer als";
			tab3.oDCcmbFeld1_Suche.CurrentText = "01.01.2020";
			Assert.StartsWith("Treffer: 2 (", Suche(w, "PANRECHERCHETOP_TAB3"));
			tab3.oDCcmbFeld1_Suche.CurrentText = "";
			tab3.oDCcmbFeld2.CurrentItem = "ISBN";
			tab3.oDCcmbOp2.CurrentItem = "ist gleich";
			foreach (string isbn in new[] { "3522128001", "3-522-12800-1" })
			{
				tab3.oDCcmbFeld2_Suche.CurrentText = isbn;
				Assert.StartsWith("Treffer: 1 (", Suche(w, "PANRECHERCHETOP_TAB3"));
			}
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
			var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "netOpac.exe") + "\"")
				{ WorkingDirectory = run, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			string screen;
			using (var p = System.Diagnostics.Process.Start(start))
			{
				p.StandardInput.Write("activate Recherche im\nset sleVolltext Krabat\nclick pshSuchen\nshow\nquit\n");
				p.StandardInput.Close();
				screen = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
			}
			Directory.Delete(run, true);
			Assert.Contains(">[Leihstatus0.jpg] |  | [keinCoverKlein.jpg] | 1000002 |", screen);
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
