using System;
using System.IO;
using Xs2Ado;
using XSharp;
using Xunit;
using RT = XSharp.RT.Functions;

namespace Tests
{
	// J7 detail view, J8 printing the hits, L36 a loan list: through the real windows and llDrucken/llLeihliste,
	// printed by the List & Label stand-in into <DIR_TEMP>/<template>.txt.
	[Collection("netOPAC")]
	public class NetOpacPrintTests
	{
		const string Db = "netopac_druck";
		static readonly string Out = Path.Combine(Path.GetTempPath(), "netopac_druck_test");

		static NetOpacPrintTests()
		{
			var c = new AdoConnection();
			c.Open("Provider=sqloledb.1;Trusted_Connection=yes;Initial Catalog=PSBIB5;Data Source=(local)", "", "", -1);
			c.Execute("DROP DATABASE IF EXISTS " + Db, out int _);
			c.Execute("CREATE DATABASE " + Db, out int _);
			c.Close();
			c = new AdoConnection();
			c.Open("Provider=sqloledb.1;Trusted_Connection=yes;Initial Catalog=" + Db + ";Data Source=(local)", "", "", -1);
			foreach (string s in File.ReadAllText(Path.Combine(Root(), "017_psbibliolibrary/src/c/psbiblio_schema.sql")).Split(new[] { ";\n" }, StringSplitOptions.RemoveEmptyEntries))
				if (s.Trim().Length > 0) c.Execute(s, out int _);
			foreach (string s in new[] {
				"INSERT INTO medien (MNUMMER, SIG, AUTOR, TITEL, UTITEL, VERLAG, EJAHR, SZAHL, ISBN, ZWST, STANDORT, GRUPPE1, MCODE, ZUDATUM, LDATUM) VALUES " +
				"('2000001','KÄS','Kästner, Erich','Emil und die Detektive','Roman','Dressler','1929','176','3-7915-3012-8',1,'Regal 3',1,1,'2019-03-15','2024-01-05')," +
				"('2000002','END','Ende, Michael','Momo','','Thienemann','1973','304','3-522-11260-1',1,'Regal 4',1,1,'2019-03-15','2019-03-15')",
				"INSERT INTO mediendbt (MNUMMER, KURZBESCHR, INHALT) VALUES ('2000001','Detektivgeschichte in Berlin','Emil wird im Zug bestohlen.')",
				"INSERT INTO zweigstellen (ID, ZWSTNAME) VALUES (1,'Hauptstelle')",
				"INSERT INTO sachgru (GRUPPE, GRUPPETEXT) VALUES (1,'Kinderbuch')",
				"INSERT INTO mcode (MCODE, MTEXT, ART) VALUES (1,'Buch','MC')",
				"INSERT INTO benutzer (BNUMMER, NACHNAME, VORNAME, KLASSE) VALUES ('A100','Ohne','Olga','5a'), ('B100','Muster','Max','5a')",
				"INSERT INTO ausleih (MNUM, BNUM, ADATUM, RDATUM, ASTATUS) VALUES ('2000001','B100','2024-01-05','2024-02-02',3)",
				"INSERT INTO abonnement (ABOID, ABONAME) VALUES (7,'Geolino')",
				"INSERT INTO zeitschriftenumlauf (ABOID, BNUMMER, ORDERID) VALUES (7,'B100',1)" })
				c.Execute(s, out int _);
			Conn = c;
			Directory.CreateDirectory(Out);
		}

		static readonly AdoConnection Conn;

		// the other netOPAC test classes set their own database and globals
		public NetOpacPrintTests()
		{
			var ini = brirevex.Functions.GetGlobal(new __Symbol("PSBIBLIO_LOKAL_INI"));
			c.Functions.GetIniGlobals();		// the start chain's globals (directories, settings), then this test's
			brirevex.Functions.AddGlobal(new __Symbol("PSBIBLIO_LOKAL_INI"), ini);
			Xs2Ado_Runtime.Functions.AdoSetConnection(Conn);
			brirevex.Functions.AddGlobal(new __Symbol("ADOCONNECTION"), new __Usual((object)Conn));
			brirevex.Functions.AddGlobal(new __Symbol("ANWSTATUS"), 1);
			brirevex.Functions.AddGlobal(new __Symbol("DIR_TEMP"), Out + Path.DirectorySeparatorChar);
			brirevex.Functions.AddGlobal(new __Symbol("DIR_MEDIENFOTOS"), Out + Path.DirectorySeparatorChar);
			VO.Screen.Output = new StringWriter();
		}

		static string Root()
		{
			string d = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(d, "netOPAC.sln"))) d = Path.GetDirectoryName(d);
			return d;
		}

		static string Feld(object w, string name) => ((string)((VO.Control)__Usual.ToObject(RT.IVarGet(w, name))).Caption).Trim();

		// pshWerHat shows its answer as a message box line on the console screen
		static string WerHat(ps_biblio_library.dlgRecherche_Detailansicht_vo w)
		{
			var o = VO.Screen.Output; var s = new StringWriter();
			VO.Screen.Output = s;
			string fmt = XSharp.Core.Functions.SetDateFormat("DD.MM.YYYY");	// as XApp.Start sets it
			bool century = XSharp.Core.Functions.SetCentury(true);
			try { w.pshWerHat(); } finally { VO.Screen.Output = o; XSharp.Core.Functions.SetDateFormat(fmt); XSharp.Core.Functions.SetCentury(century); }
			return s.ToString();
		}

		// the detail window ShowDetails opens for the grid's current hit (double-click or Enter on the hit)
		static ps_biblio_library.dlgRecherche_Detailansicht_vo Details(dlgRecherche r)
		{
			((ps_biblio_library.dtaMedien_Recherche)__Usual.ToObject(r.oDisplayPane)).ShowDetails();
			return (ps_biblio_library.dlgRecherche_Detailansicht_vo)System.Linq.Enumerable.Last(VO.Screen.OpenWindows, x => x is ps_biblio_library.dlgRecherche_Detailansicht_vo);
		}

		[Fact]
		public void J7_DetailansichtUndWerHat_VerliehenUndNichtVerliehen()
		{
			new winShell(__Usual._NIL, false);
			var r = new dlgRecherche(__Usual._NIL, 1);
			var grid = (solreTor.bBrowser.bBrowser)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(r.oDisplayPane), "Browser"));
			var w = Details(r);
			Assert.Equal("Emil und die Detektive", Feld(w, "oDCfixTitel"));
			Assert.Equal("Kästner, Erich", Feld(w, "oDCfixAutor"));
			Assert.Equal("Hauptstelle", Feld(w, "oDCfixZweigstelle"));
			Assert.Equal("Kinderbuch", Feld(w, "oDCfixSachgruppe"));
			Assert.Equal("ausgeliehen", Feld(w, "oDCfixStatus"));		// lent and reserved (ASTATUS 3): as in the hit list
			Assert.Equal("bis " + RT.DToC(RT.ConDate(2024, 2, 2)), Feld(w, "oDCfixBis"));
			string wer = WerHat(w);
			Assert.Contains("Muster, Max", wer);
			Assert.Contains("Klasse: 5a", wer);
			Assert.Contains("02.02.2024", wer);
			w.pshKurzbeschreibung();
			var kurz = (dlgUmstellung_Duplikate_vo)System.Linq.Enumerable.Last(VO.Screen.OpenWindows, x => x is dlgUmstellung_Duplikate_vo);
			Assert.Equal("Detektivgeschichte in Berlin", (string)kurz.oDCmleText.CurrentText);

			grid.Skip(1);
			grid.CellDoubleClick();		// the grid's own path (double click, Enter): Owner:owner = dtaMedien_Recherche:ShowDetails
			var w2 = (ps_biblio_library.dlgRecherche_Detailansicht_vo)System.Linq.Enumerable.Last(VO.Screen.OpenWindows, x => x is ps_biblio_library.dlgRecherche_Detailansicht_vo);
			Assert.Equal("Momo", Feld(w2, "oDCfixTitel"));
			Assert.Equal("verfügbar", Feld(w2, "oDCfixStatus"));
			Assert.Contains("Medium ist derzeit nicht verliehen.", WerHat(w2));
		}

		// J8: "alles drucken" and "markierte drucken" of the search window: dlgDrucken lists the OPAC templates, prints
		// the chosen list with every field of the rows (after opening it in the designer); the stand-in's output holds one record per printed row.
		[Fact]
		public void J8_AllesUndMarkierteTrefferDrucken()
		{
			string datei = Path.Combine(Out, "Trefferliste.lst.txt");
			var w = new dlgRecherche(__Usual._NIL, 1);
			var grid = (solreTor.bBrowser.bBrowser)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(w.oDisplayPane), "Browser"));
			var screen = new StringWriter();
			VO.Screen.Output = screen;

			File.Delete(datei);
			VO.Screen.Input = new StringReader("show\nclick pshBearbeiten\nclick pshDrucken\nclick pshAbbrechen\n");
			w.opacDrucken();
			Assert.Contains("Trefferliste (Titel, Autor, Signatur, Standort)", screen.ToString());
			Assert.DoesNotContain("!! ", screen.ToString());		// "Bearbeiten" hands the template (a PSZ) to the designer
			string alles = File.ReadAllText(datei);
			Assert.Contains("TITEL=Emil und die Detektive", alles);
			Assert.Contains("TITEL=Momo", alles);
			Assert.Contains("SIG=END", alles);
			Assert.Contains("records=2", alles);

			// the second row marked with the control key: no question, only that row
			File.Delete(datei);
			grid.SelectionChange(0x10u, 1, 2, 2);
			VO.Screen.Input = new StringReader("click pshDrucken\nclick pshAbbrechen\n");
			w.opacMarkierteDrucken();
			string markiert = File.ReadAllText(datei);
			Assert.Contains("TITEL=Momo", markiert);
			Assert.DoesNotContain("Emil", markiert);
			Assert.Contains("records=1", markiert);
		}

		// L43 from the console: one of two hits marked in the result list, then "Markierte exportieren" of the grid's context
		// menu (dtaGeneral.pshMarkierteExportieren, the shell's SystemExportieren) opens the print/export dialog on that row only,
		// with netOPAC's templates, and prints it
		[Fact]
		public void L43_MarkierteExportierenAusDemKontextmenueDerTrefferliste()
		{
			string datei = Path.Combine(Out, "Trefferliste.lst.txt");
			File.Delete(datei);
			VO.Screen.Reset();
			var shell = new winShell(__Usual._NIL, false);
			shell.Show();
			new dlgRecherche(shell, 1).Show();
			var screen = new StringWriter();
			VO.Screen.Output = screen;
			VO.Screen.Input = new StringReader("show\nclick pshDrucken\nclick pshAbbrechen\n");
			foreach (string line in new[] { "pick tabSuche PANRECHERCHETOP_TAB1", "set sleVolltext Emil Momo", "check rdbEines", "click pshSuchen", "show",
				"focus bDataBrowser_Recherche", "check bDataBrowser_Recherche 2", "menu pshMarkierteExportieren" })
				VO.Screen.Execute(line);
			Assert.Contains("Treffer: 2 (", screen.ToString());
			Assert.Contains("=== Listen und Etiketten drucken [dlgDrucken] (modal)", screen.ToString());
			Assert.Contains("Es werden die 1 markierten Datensätze gedruckt.", screen.ToString());
			Assert.Contains("LSTVORLAGEN ListBox: <Trefferliste (Titel, Autor, Signatur, Standort) (Trefferliste.lst)>", screen.ToString());
			Assert.Contains("records=1", File.ReadAllText(datei));
		}

		// L36: labels from a record window of the shell: "markierte drucken" (dtaGeneral) prints the marked rows' labels,
		// the barcode button's SystemEtikettenDrucken(TRUE) the current record's label only, whatever is marked.
		[Fact]
		public void L36_EtikettenDerMarkiertenOderDesAktuellenDatensatzes()
		{
			string datei = Path.Combine(Out, "Signaturetikett.lbl.txt");
			var shell = new winShell(__Usual._NIL, false);
			var karte = new LibraryJobsTests.Karte(shell);
			karte.Use(new psAdoServer("SELECT * FROM medien_meta ORDER BY MNUMMER", new __Usual((object)Conn)));
			karte.ViewAs(new __Symbol("BROWSEVIEW"));
			karte.Show();
			var grid = (solreTor.bBrowser.bBrowser)__Usual.ToObject(karte.Browser);
			grid.SelectionChange(0x10u, 1, 1, 1);				// the current row 1 (Emil) unmarked, row 2 (Momo) marked
			grid.SelectionChange(0x10u, 1, 2, 2);
			File.Delete(datei);
			VO.Screen.Input = new StringReader("click pshDrucken\nclick pshAbbrechen\n");
			karte.pshMarkierteDrucken();
			string markiert = File.ReadAllText(datei);
			Assert.Contains("TITEL=Momo", markiert);
			Assert.Contains("records=1", markiert);
			File.Delete(datei);
			VO.Screen.Input = new StringReader("click pshDrucken\nclick pshAbbrechen\n");
			RT.Send(shell, "SystemEtikettenDrucken", true);
			string einzeln = File.ReadAllText(datei);
			Assert.Contains("TITEL=Emil und die Detektive", einzeln);
			Assert.Contains("records=1", einzeln);
		}

		// L36: loan list 3 (per reader): the reader as variables, his loans as rows (a reader without any is left out); a magazine's circulation list.
		[Fact]
		public void L36_LeihlisteNachLesernUndUmlaufliste()
		{
			string datei = Path.Combine(Out, "Leihliste_Benutzer.lst.txt");
			File.Delete(datei);
			VO.Screen.Input = new StringReader("");
			var owner = new dlgMemoField(__Usual._NIL, "");
			new llLeihliste(new __Usual((object)owner)).DruckeLeihliste(false, 3, "", "", __Usual._NIL);
			string liste = File.ReadAllText(datei);
			Assert.Contains("NACHNAME=Muster", liste);
			Assert.DoesNotContain("Olga", liste);
			Assert.Contains("MNUMMER=2000001", liste);
			Assert.Contains("RDATUM=   2460342\n", liste);		// 02.02.2024 as List & Label's Julian day
			Assert.Contains("MAHNDAT1=\n", liste);			// NULL date: empty
			Assert.DoesNotContain("Momo", liste);
			Assert.Contains("records=1", liste);

			new llLeihliste(new __Usual((object)owner)).DruckeUmlaufliste(false, 7);
			string umlauf = File.ReadAllText(Path.Combine(Out, "Umlaufliste.lst.txt"));
			Assert.Contains("ABONAME=Geolino", umlauf);
			Assert.Contains("NACHNAME=Muster", umlauf);
			Assert.Contains("records=1", umlauf);
		}

		// only the second reader sort set: the loan list per reader still prints, sorted by it
		[Fact]
		public void L36_LeihlisteNurMitZweiterLeserSortierung()
		{
			string datei = Path.Combine(Out, "Leihliste_Benutzer.lst.txt");
			File.Delete(datei);
			c.Functions.psSetRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_FELD2", "NACHNAME");
			c.Functions.psSetRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_REIHENFOLGE2", "ASC");
			try
			{
				VO.Screen.Input = new StringReader("");
				new llLeihliste(new __Usual((object)new dlgMemoField(__Usual._NIL, ""))).DruckeLeihliste(false, 3, "", "", __Usual._NIL);
				Assert.Contains("NACHNAME=Muster", File.ReadAllText(datei));
			}
			finally
			{
				c.Functions.psSetRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_FELD2", "");
				c.Functions.psSetRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_REIHENFOLGE2", "");
			}
		}
	}
}
