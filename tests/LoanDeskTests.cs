using System;
using System.IO;
using VO;
using XSharp;
using Xunit;
using F = c.Functions;
using G = brirevex.Functions;

namespace Tests
{
	// loan desk (L31-L35) against the running MariaDB (stubs/mariadb/start.sh); yes/no boxes are answered by the VO console script
	// (no answer = "no"). The desk runs without an owner, so its red messages come as error boxes.
	public class LoanDeskTests : IDisposable
	{
		static readonly string Db = "loan_t" + Guid.NewGuid().ToString("N").Substring(0, 8);
		static readonly object dbLock = new object();
		static bool dbMade;
		readonly string dir = Path.Combine(Path.GetTempPath(), "loan-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		readonly string oldDir = Environment.CurrentDirectory, oldFormat = XSharp.Core.Functions.SetDateFormat("DD.MM.YYYY");	// as XApp.Start sets it
		readonly bool oldCentury = XSharp.Core.Functions.SetCentury(true);
		readonly string b1, b2, m1, m2, m3;	// numbers in the formats below

		public LoanDeskTests()
		{
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			G.AddGlobal(new __Symbol("ERRORBLOCK"), XSharp.RT.Functions.ErrorBlock());
			string ini = "[LOCAL_MACHINE]\r\nSQL_DATENBANKSERVER=127.0.0.1\r\nSQL_DATENBANKNAME={0}\r\nSQL_AUTH_MODUS=1\r\nSQL_VerwendeServer=1\r\n";
			lock (dbLock)
			{
				if (!dbMade)
				{
					File.WriteAllText(Path.Combine(dir, "psbiblio_lokal.ini"), string.Format(ini, ""));
					F.GetIniGlobals();
					Assert.True(F.createDatabase(Db));
					dbMade = true;
				}
				File.WriteAllText(Path.Combine(dir, "psbiblio_lokal.ini"), string.Format(ini, Db));
				F.GetIniGlobals();
				foreach (string t in new[] { "ausleih", "benutzer", "medien", "mcode", "fsk", "gebuehren", "history", "statist" }) Exec("DELETE FROM " + t);
			}
			foreach (var g in new (string, __Usual)[] { ("USERFID", false), ("PRUEFZIFFER", false), ("SAVELASTUSER", false), ("VERWENDE_VORMERKUNG_ZUKUNFT", false),
				("PRUEFE_OB_MEDIUM_SCHON_AUSGELIEHEN_WAR", false), ("HISTORYTAGE", 30), ("NKONTOAUTOMATIK", 0), ("WAEHRUNG", "EUR"), ("USEKCODE", false),
				("BNUMMERFORMAT", "9999999"), ("MNUMMERFORMAT", "99999999"), ("PSBIBLIO_GLOBAL_INI", Path.Combine(dir, "global.ini")) })
				G.AddGlobal(new __Symbol(g.Item1), g.Item2);
			(b1, b2, m1, m2, m3) = ((string)F.bgen("1"), (string)F.bgen("2"), (string)F.mgen("2"), (string)F.mgen("3"), (string)F.mgen("4"));	// mgen("1") would need check digit 10: 2
			Exec("INSERT INTO mcode (MCODE, ART, MTEXT, FRIST, VERLFRIST, MAXVERL, TARIF, MAXANZAHL, MAHNGEBTAG, MAHNGEBWOCHE, VORMERKGEB, NOCHMAL) VALUES (1,'MC','Buch',28,14,2,0.50,5,0.10,0,0.30,1)");
			Exec("INSERT INTO fsk (ID, MINALTER, BESCHREIB) VALUES (16, 16, 'FSK 16')");
			Exec("INSERT INTO benutzer (BNUMMER, NACHNAME, VORNAME, GEBDAT, KONTO, HISTORY) VALUES ('" + b1 + "','Kind','Karl',DATE_SUB(CURDATE(), INTERVAL 10 YEAR),5.00,1), ('" + b2 + "','Alt','Anna','1970-01-01',0,0)");
			Exec("INSERT INTO medien (MNUMMER, TITEL, AUTOR, MCODE, FSK, LSTAT) VALUES ('" + m1 + "','Eins','A',1,NULL,0), ('" + m2 + "','Zwei','B',1,NULL,0), ('" + m3 + "','Film','C',1,16,0)");
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = oldDir;
			XSharp.Core.Functions.SetDateFormat(oldFormat);
			XSharp.Core.Functions.SetCentury(oldCentury);
			Screen.Reset();												// no ended input or open dialog for the next class's test
			Screen.Input = null;
			Screen.Output = null;
		}

		static void Exec(string sql) => ((Xs2Ado.AdoConnection)__Usual.ToObject(F.getAdoConnection())).Execute(sql, out int _);
		static __Usual Value(string sql) => ((Xs2Ado.AdoRecordSet)dbAusleih.Abfrage(sql)).FieldGet(1);

		static string Run(string script, Action action)
		{
			Screen.Reset();
			var output = new StringWriter();
			Screen.Input = new StringReader(script);
			Screen.Output = output;
			action();
			return output.ToString();
		}

		// a desk in lending mode with reader bnr on it
		static dlgNLeihverkehr Desk(string bnr, int modus = 1)
		{
			var d = new dlgNLeihverkehr(__Usual._NIL);
			if (modus == 2) d.setzeAufRueckgabe(); else d.setzeAufAusleihe();
			if (bnr != null) { Input(d, bnr); d.VerbucheAusweis(); }
			return d;
		}

		static void Input(dlgNLeihverkehr d, string text) => ((panLeihverkehrRight)__Usual.ToObject(d.oControlPane)).oDCsleBNummer.CurrentText = text;

		[Fact]
		public void L31_LendThenReturn_ThroughTheDeskWindow_BooksFeeDayCounterAndHistory()
		{
			string screen = Run("set sleBNummer " + b1 + "\nclick pshBOk\nset sleBNummer " + m1 + "\nclick pshBOk\nshow\n"
				+ "click pshRueckgabe\nset sleBNummer " + m1 + "\nclick pshBOk\nclick pshSchliessen\n", () =>
			{
				new dlgNLeihverkehr(__Usual._NIL).Show();
				new App().Exec();
			});
			Assert.Contains("FIXBENNAME fixStandard: Kind, Karl", screen);
			Assert.Contains("| Eins |", screen);
			Assert.Contains("FIXFAELLIGAM fixStandard: Fällig am: " + XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today() + 28), screen);
			Assert.Contains("FIXKONTO fixStandard: 4.50 EUR", screen);
			Assert.Equal(-0.50, (double)Value("SELECT GEBUEHR FROM gebuehren WHERE VORGANG=1"), 2);
			Assert.Equal(1, (int)Value("SELECT MAUS FROM statist"));
			Assert.Equal(0, (int)Value("SELECT COUNT(*) FROM ausleih"));
			Assert.Equal(0, (int)Value("SELECT LSTAT FROM medien WHERE MNUMMER='" + m1 + "'"));
			Assert.Equal(b1, (string)Value("SELECT BNUMMER FROM history WHERE MNUMMER='" + m1 + "'"));
		}

		[Fact]
		public void L31_ReserveLendToReserverRenewAndPermanentLoan()
		{
			string shown = Run("", () =>
			{
				Assert.Equal(1, (int)Desk(b1).AusleiheMedium(m1));
				var v = new dlgNLeihverkehr(__Usual._NIL);
				v.setzeAufVormerkung();
				Input(v, b2);
				v.VerbucheAusweis();
				Assert.Equal(1, (int)v.AusleiheMedium(m1));									// reserved for b2, fee 0.30
				Desk(null, 2).RueckgabeMedium(m1);												// back: waits for b2 (4)
				Assert.Equal(4, (int)Value("SELECT ASTATUS FROM ausleih WHERE MNUM='" + m1 + "'"));
				Assert.Equal(1, (int)Desk(b2).AusleiheMedium(m1));							// IF NOT EXISTS … BEGIN … END
				Assert.Equal("1 1", (string)Value("SELECT CONCAT(COUNT(*), ' ', MAX(ASTATUS)) FROM ausleih WHERE MNUM='" + m1 + "'"));
				Assert.Equal(-0.80, (double)Value("SELECT KONTO FROM benutzer WHERE BNUMMER='" + b2 + "'"), 2);

				Exec("UPDATE ausleih SET ADATUM=DATE_SUB(CURDATE(), INTERVAL 20 DAY)");
				var r = Desk(b2);
				r.setzeAufVerlaengerung();
				r.VerlaengerungMedium(m1);
				Assert.Equal(1, (int)Value("SELECT ANZ_VERL FROM ausleih WHERE MNUM='" + m1 + "'"));
				r.ToggleDauerAusleiheMedium(m1);
				Assert.True((bool)Value("SELECT ISTDAUER FROM ausleih WHERE MNUM='" + m1 + "'"));

				// a reservation from a future date (RDATUM-1): the loan ends the day before
				Exec("INSERT INTO ausleih (MNUM, BNUM, ADATUM, RDATUM, ASTATUS) VALUES ('" + m2 + "','" + b2 + "',CURDATE(),DATE_ADD(CURDATE(), INTERVAL 10 DAY),2)");
				Assert.Equal(1, (int)Desk(b1).AusleiheMedium(m2));
				Assert.Equal(XSharp.RT.Functions.Today() + 9, (__Date)Value("SELECT RDATUM FROM ausleih WHERE MNUM='" + m2 + "' AND ASTATUS=1"));
			});
			Assert.Contains("vorzeitig fällig", shown);
		}

		// "Alles verlängern" (F9): the reader's two loans get the renewal date; the medium he has only reserved stays with its borrower
		[Fact]
		public void L31_AllesVerlaengernRenewsTheLoansNotTheReservation()
		{
			Exec("INSERT INTO ausleih (MNUM, BNUM, ADATUM, RDATUM, ASTATUS) VALUES ('" + m1 + "','" + b1 + "',DATE_SUB(CURDATE(), INTERVAL 20 DAY),DATE_ADD(CURDATE(), INTERVAL 8 DAY),1),"
				+ " ('" + m2 + "','" + b1 + "',DATE_SUB(CURDATE(), INTERVAL 20 DAY),DATE_ADD(CURDATE(), INTERVAL 8 DAY),1),"
				+ " ('" + m3 + "','" + b2 + "',DATE_SUB(CURDATE(), INTERVAL 20 DAY),DATE_ADD(CURDATE(), INTERVAL 8 DAY),3), ('" + m3 + "','" + b1 + "',DATE_SUB(CURDATE(), INTERVAL 5 DAY),CURDATE(),2)");
			Run("set sleBNummer " + b1 + "\nclick pshBOk\nclick pshAllesVerlaengern\nyes\nyes\nclick pshSchliessen\n", () =>	// the second yes: "Rückgabe?"
			{
				new dlgNLeihverkehr(__Usual._NIL).Show();
				new App().Exec();
			});
			Assert.Equal(2, (int)Value("SELECT COUNT(*) FROM ausleih WHERE BNUM='" + b1 + "' AND ASTATUS=1 AND ANZ_VERL=1 AND RDATUM>DATE_ADD(CURDATE(), INTERVAL 8 DAY)"));
			Assert.Equal(1, (int)Value("SELECT COUNT(*) FROM ausleih WHERE MNUM='" + m3 + "' AND BNUM='" + b2 + "' AND ASTATUS=3"));
		}

		[Fact]
		public void Rules_MaxCountAgeCheckAndReservationByAnotherReaderRefuse()
		{
			Exec("UPDATE mcode SET MAXANZAHL=1");
			string shown = Run("", () =>
			{
				var d = Desk(b1);
				Assert.Equal(1, (int)d.AusleiheMedium(m1));
				Assert.False((bool)d.AusleiheMedium(m2));			// max count of code 1 reached, "no"
				Exec("UPDATE mcode SET MAXANZAHL=5");
				F.ladeMCODEs();
				Assert.False((bool)d.AusleiheMedium(m3));			// FSK 16, reader is 10, "no"
			});
			Assert.Contains("Leihgrenze erreicht", shown);
			Assert.Contains("FSK", shown);
			Run("yes\n", () => Assert.Equal(1, (int)Desk(b1).AusleiheMedium(m3)));	// "yes" lends anyway

			Exec("INSERT INTO ausleih (MNUM, BNUM, ADATUM, ASTATUS) VALUES ('" + m2 + "','" + b2 + "',CURDATE(),4)");
			Exec("UPDATE medien SET LSTAT=2 WHERE MNUMMER='" + m2 + "'");
			shown = Run("", () => Assert.False((bool)Desk(b1).AusleiheMedium(m2)));
			Assert.Contains("reserviert für " + b2, shown);
			Assert.Equal(0, (int)Value("SELECT COUNT(*) FROM ausleih WHERE MNUM='" + m2 + "' AND BNUM='" + b1 + "'"));
		}

		[Fact]
		public void Rules_OverdueFeeOnReturnAndBlockDate()
		{
			Exec("INSERT INTO ausleih (MNUM, BNUM, ADATUM, RDATUM, ASTATUS) VALUES ('" + m1 + "','" + b1 + "',DATE_SUB(CURDATE(), INTERVAL 40 DAY),DATE_SUB(CURDATE(), INTERVAL 10 DAY),1)");
			Exec("UPDATE medien SET LSTAT=1 WHERE MNUMMER='" + m1 + "'");
			Run("", () => Desk(null, 2).RueckgabeMedium(m1));
			Assert.Equal(-1.00, (double)Value("SELECT GEBUEHR FROM gebuehren WHERE VORGANG=7"), 2);
			Assert.Equal(4.00, (double)Value("SELECT KONTO FROM benutzer WHERE BNUMMER='" + b1 + "'"), 2);

			// blocked from a date (9): the loan ends on that date; blocked until a date (1): no reader on the desk
			Exec("UPDATE benutzer SET SPERRUNG=9, SPRDATUM=DATE_ADD(CURDATE(), INTERVAL 5 DAY) WHERE BNUMMER='" + b1 + "'");
			string shown = Run("", () => Desk(b1).AusleiheMedium(m2));
			Assert.Contains("vorzeitig fällig am " + XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today() + 5) + " (Sperrung)", shown);
			Assert.Equal(XSharp.RT.Functions.Today() + 5, (__Date)Value("SELECT RDATUM FROM ausleih WHERE MNUM='" + m2 + "'"));	// stored as named
			Exec("UPDATE benutzer SET SPERRUNG=1 WHERE BNUMMER='" + b1 + "'");
			shown = Run("", () => Assert.Equal(1, (int)Desk(b1).nEingabeModus));
			Assert.Contains("gesperrt", shown);
		}

		[Fact]
		public void L32_AccountDepositIsBookedAndLargeOnesRefused()
		{
			Run("", () =>
			{
				var k = new dlgKonto(__Usual._NIL, b1);
				XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(k, "oDCsleEinzahlung")), "CurrentText", "60");
				k.pshOK();
				XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(k, "oDCsleEinzahlung")), "CurrentText", "10");
				k.pshOK();
			});
			Assert.Equal(15.00, (double)Value("SELECT KONTO FROM benutzer WHERE BNUMMER='" + b1 + "'"), 2);
			Assert.Equal(1, (int)Value("SELECT COUNT(*) FROM gebuehren WHERE VORGANG=5"));
			var b = new dbBenutzer();
			b.SetOrder("BNUMMER");
			b.Seek(b2);
			b.zahleEin("-2.50");                                   // a charge, booked through psAdoServer.Append
			Assert.Equal(-2.50, (double)Value("SELECT KONTONEU FROM gebuehren WHERE VORGANG=6 AND BNUMMER='" + b2 + "'"), 2);
		}

		// the reader card's internal remarks page lists the remark templates, <BENUTZER> replaced by the
		// reader last taken on the desk (SELECT @v = … assigns and returns no rows)
		[Fact]
		public void InternalRemarksTemplatesNameTheLastReader()
		{
			Exec("INSERT INTO vorlagen_bemerkungen_medien (BESCHREIB) VALUES ('Zurück von <BENUTZER>'), ('Beschädigt')");
			try
			{
				Run("", () => Assert.Equal(1, (int)Desk(b1).AusleiheMedium(m1)));
				var seite = new TABINTERNEBEMERKUNGENBENUTZER_VO(new ShellWindow(), 2014, __Usual._NIL, __Usual._NIL);
				seite.RefreshDropDown();
				Assert.Equal(2, (int)seite.oDCcmbVorlage.ItemCount);
				Assert.Equal("Zurück von Karl Kind (B-Nr.: " + b1 + ")", (string)seite.oDCcmbVorlage.GetItem(1));
				Assert.Equal("Beschädigt", (string)seite.oDCcmbVorlage.GetItem(2));
			}
			finally
			{
				Exec("DELETE FROM vorlagen_bemerkungen_medien");
			}
		}

		[Fact]
		public void L33_NewReaderNumberDeleteRefusedWhileLentAndName()
		{
			G.AddGlobal(new __Symbol("PRUEFZIFFER"), true);
			var b = new dbBenutzer();
			string neu = (string)b.GetNewBNUM();
			Assert.True((bool)F.bpruef(neu));
			Assert.Equal(neu, (string)new IniFile(Path.Combine(dir, "global.ini")).GetString("Schalter", "LastBNUM"));
			Assert.Equal("Kind, Karl", F.getAusleiherName(b1));
			Exec("INSERT INTO ausleih (MNUM, BNUM, ADATUM, ASTATUS) VALUES ('" + m1 + "','" + b1 + "',CURDATE(),1)");
			b.SetOrder("BNUMMER");
			b.Seek(b1);
			Assert.False((bool)b.DeleteSQL());
			Assert.Contains("noch Medien ausgeliehen", (string)b.lastError);
			Exec("DELETE FROM ausleih");
			string fotos = Path.Combine(dir, "benutzerfotos");										// DIR_BENUTZERFOTOS beside the data
			Directory.CreateDirectory(fotos);
			File.WriteAllText(Path.Combine(fotos, b1 + ".jpg"), "");
			Assert.True((bool)b.DeleteSQL());
			Assert.Equal(0, (int)Value("SELECT COUNT(*) FROM benutzer WHERE BNUMMER='" + b1 + "'"));
			Assert.True(File.Exists(Path.Combine(fotos, "Geloescht_" + b1 + ".jpg")));
		}

		// media numbers with check digit (7 digits weighted 7..1, as bgen/bpruef weight theirs by the format's length)
		[Fact]
		public void L33_NewMediaNumberWithCheckDigitAndEightCharReaderNumbers()
		{
			G.AddGlobal(new __Symbol("PRUEFZIFFER"), true);
			Assert.Equal("00047114", (string)F.mgen("4711"));
			string neu = (string)new ps_biblio_library.dbMedien().GetNewMNUM(m1);		// m2, m3 are taken
			Assert.Equal("00000056", neu);
			Assert.True((bool)F.mpruef(neu));
			G.AddGlobal(new __Symbol("BNUMMERFORMAT"), "99999999");
			Assert.Equal(new[] { "12345674", "12345683" }, new[] { (string)F.bgen("1234567"), (string)F.bgen("1234568") });
			Assert.True((bool)F.bpruef("12345674") && (bool)F.bpruef("12345683") && !(bool)F.bpruef("12345684"));
		}

		[Fact]
		public void L33_BlockAReaderThroughTheDialog()
		{
			string bis = XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today() + 7);
			string screen = Run("set sleBNummer " + b2 + "\nclick pshBOk\npick cmbAbBis bis\nset sleSperrdatum " + bis + "\nclick pshSperren\n"
				+ "set sleBNummer " + b2 + "\nclick pshBOk\nshow\n", () => new ps_biblio_library.dlgSperren(__Usual._NIL).Show());
			Assert.Contains("Benutzer gesperrt bis " + bis, screen);
			Assert.Equal(1, (int)Value("SELECT SPERRUNG FROM benutzer WHERE BNUMMER='" + b2 + "'"));
			Assert.Contains("CMBABBIS ComboBox: <bis>", screen);										// shown again as blocked until
		}

		// a reader on the desk, then "Benutzer/Medium" back to reader input, another reader reserves the medium and takes the receipt
		[Fact]
		public void L31_ReservationReceiptThroughTheDeskWindow()
		{
			G.AddGlobal(new __Symbol("DIR_TEMP"), dir + Path.DirectorySeparatorChar);			// the print job's folder
			Run("set sleBNummer " + b1 + "\nclick pshBOk\nset sleBNummer " + m1 + "\nclick pshBOk\nclick pshBenutzerMedium\nclick pshVormerkung\n"
				+ "set sleBNummer " + b2 + "\nclick pshBOk\ncheck chkBeleg on\nset sleBNummer " + m1 + "\nclick pshBOk\nset sleBNummer\nclick pshBOk\n", () =>
			{
				new dlgNLeihverkehr(__Usual._NIL).Show();
				new App().Exec();
			});
			string quittung = File.ReadAllText(Path.Combine(dir, "Quittung_Vormerkung.lst.txt"));
			Assert.Contains("NACHNAME=Alt", quittung);
			Assert.Contains("BNUM=" + b2 + "\nADATUM", quittung);
			Assert.Contains("ASTATUS=         2", quittung);
			Assert.Contains("records=1", quittung);
		}

		[Fact]
		public void L34_HistoryAndReservationListsOfAMedium()
		{
			Exec("INSERT INTO history (BNUMMER, MNUMMER, ADATUM, RDATUM) VALUES ('" + b1 + "','" + m1 + "','2024-01-01','2024-01-20')");
			Exec("INSERT INTO ausleih (MNUM, BNUM, ADATUM, ASTATUS) VALUES ('" + m1 + "','" + b2 + "',CURDATE(),2)");
			var h = new livMedienHistory(__Usual._NIL, 1, new Point(), new Dimension(200, 100), 0);
			h.UpdateListView(m1);
			Assert.Equal(1, (int)h.ItemCount);
			var v = new livVormerkungen(__Usual._NIL, 2, new Point(), new Dimension(200, 100), 0);
			v.UpdateListView(m1);
			Assert.Equal(b2, (string)((ListViewItem)__Usual.ToObject(v.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, 0))).GetText(new __Symbol("LVC_BNUMMER")));
			var l = new livBenutzerHistorie(__Usual._NIL, 3, new Point(), new Dimension(200, 100), 0);		// the reader's history tab
			l.UpdateListView(b1);
			Assert.Equal("Eins", (string)((ListViewItem)__Usual.ToObject(l.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, 0))).GetText(new __Symbol("Titel")));
		}

		// tabs and dialogs of the record windows on their tables: keywords of a medium (swort), a subscription's
		// circulation list (zeitschriftenumlauf)
		[Fact]
		public void RecordWindows_KeywordsAndCirculationList()
		{
			var karte = new LibraryJobsTests.Karte(new ShellWindow());
			karte.Use(new psAdoServer("SELECT * FROM medien WHERE MNUMMER='" + m1 + "'"));
			try
			{
				string screen = Run("set sleSWort Zauber'stab\nclick pshHinzufuegen\nshow\nclick pshLoeschen\nclick pshSchliessen\n", () => new dlgSWort(karte).Show(3));
				Assert.Contains("Zauber'stab", screen);
				Assert.Equal(0, (int)Value("SELECT COUNT(*) FROM swort"));

				Exec("INSERT INTO abonnement (ABOID, ABONAME) VALUES (7, 'Geolino')");
				Exec("INSERT INTO zeitschriftenumlauf (ABOID, BNUMMER, ORDERID) VALUES (7, '" + b2 + "', 2), (7, '" + b1 + "', 1)");
				var umlauf = new TABABOUMLAUF(karte, 100, __Usual._NIL, __Usual._NIL);
				umlauf.Use(new psAdoServer("SELECT * FROM abonnement"));
				umlauf.listBoxRefresh();
				Assert.Equal(b1 + "," + b2, (string)umlauf.oDClbUmlauf.GetItem(1) + "," + (string)umlauf.oDClbUmlauf.GetItem(2));
			}
			finally
			{
				foreach (string t in new[] { "swort", "abonnement", "zeitschriftenumlauf" }) Exec("DELETE FROM " + t);
			}
		}

		// RFID switched on, a licence row of type 7 whose code is not confirmed: the desk opens and lends without RFID
		[Fact]
		public void L35_UnlicensedDeskWithRfidSwitchedOnLendsWithoutRfid()
		{
			Exec("DELETE FROM lizenz");
			Exec("INSERT INTO lizenz (LIZENZNEHMER, LIZENZART, FREISCHALTCODE) VALUES ('Stadtbücherei', '7', 'irgendein-Code')");
			F.getLizDat(false);
			G.AddGlobal(new __Symbol("USERFID"), true);
			dlgNLeihverkehr d = null;
			string screen = Run("set sleBNummer " + b1 + "\nclick pshBOk\nset sleBNummer " + m1 + "\nclick pshBOk\nshow\nclick pshSchliessen\n", () =>
			{
				(d = new dlgNLeihverkehr(__Usual._NIL)).Show();
				new App().Exec();
			});
			Exec("DELETE FROM lizenz");
			Assert.Null(d.oRFIDInfoPane);
			Assert.Contains("| Eins |", screen);
			Assert.Equal(1, (int)Value("SELECT COUNT(*) FROM ausleih WHERE MNUM='" + m1 + "'"));
		}

		// the desk's Medienkartei goes through the shell (MedienKarteiOeffnen) and opens the media card at the
		// medium just lent; its pages show the record (its Sachgruppe by its text code) and the loan history; contents, Sachgruppe,
		// a remark template and a link are saved; a new record gets the next number and needs one
		[Fact]
		public void MediaCard_PagesShowTheMediumAndSaveAChange()
		{
			Exec("INSERT INTO history (BNUMMER, MNUMMER, ADATUM, RDATUM) VALUES ('" + b1 + "','" + m2 + "','2024-01-01','2024-01-20')");
			Exec("INSERT INTO sachgru (GRUPPE, GRUPPETEXT) VALUES ('1','Kinderbuch'),('2','Jugendbuch'); INSERT INTO vorlagen_bemerkungen_medien (BESCHREIB) VALUES ('Rücken geklebt')");
			Exec("UPDATE medien SET GRUPPE2='2', LFREQ=2 WHERE MNUMMER='" + m2 + "'");
			try
			{
				string screen = Run("set sleBNummer " + b1 + "\nclick pshBOk\nset sleBNummer " + m2 + "\nclick pshBOk\nclick pshMedienKartei\nshow\n"
					+ "pick tabControl TABLEIHHISTORIEMEDIUM\nshow\npick tabControl TABERWEITERTEANGABEN_VO\nshow\nclick pshBearbeiten\npick GRUPPE2 Kinderbuch\n"
					+ "pick tabControl TABBASISANGABEN_VO\nset TITEL Zwei Freunde\npick tabControl TABINHALT_VO\nset rtfInhalt Zwei Freunde\n"
					+ "pick tabControl TABINTERNEBEMERKUNGEN_VO\npick cmbVorlage 1\n"
					+ "pick tabControl TABLINKS_VO\nclick pshNewHyperlink\nset sleHyperlink https://example.org/zwei\nclick pshOK\nclick pshBearbeiten\n"
					+ "click pshNeu\npick tabControl TABBASISANGABEN_VO\nshow\nset MNUMMER\nclick pshBearbeiten\nclick pshAbbrechen\nclick pshSchliessen\n", () =>
				{
					var shell = new winShell();
					shell.Show();
					new dlgNLeihverkehr(new __Usual((object)shell)).Show();
					new App().Exec();
				});
				Assert.Contains("TITEL sleSelnovio: Zwei", screen);
				Assert.Contains("| " + b1 + " | Kind | Karl | 01.01.2024 | 20.01.2024", screen);
				Assert.Matches(@"seit Jahresbeginn:\s+LFREQ FixedText: 3\s+FIXEDTEXT6 FixedText: insgesamt:", screen);	// this year's count, one more by the loan, under its caption
				Assert.Contains("GRUPPE2 cmbStandard: <Jugendbuch>", screen);
				Assert.Contains("MNUMMER sleSelnovio: " + (DateTime.Today.Year % 100).ToString("00") + "000001", screen);	// dbMedien.GetNewMNUM: year and number
				Assert.Contains("Die Mediennummer darf nicht leer sein!", screen);
				Assert.Equal("Zwei Freunde", (string)Value("SELECT INHALT FROM mediendbt WHERE MNUMMER='" + m2 + "'"));
				Assert.Equal("Zwei Freunde|1", (string)Value("SELECT CONCAT(TITEL, '|', GRUPPE2) FROM medien WHERE MNUMMER='" + m2 + "'"));
				Assert.Contains("\r\nRücken geklebt\r\n", (string)Value("SELECT BEMERKUNG FROM medien WHERE MNUMMER='" + m2 + "'"));
				Assert.Equal("https://example.org/zwei", (string)Value("SELECT HYPERLINK FROM hyperlinks WHERE MNUMMER='" + m2 + "'"));
				Assert.Equal(3, (int)Value("SELECT COUNT(*) FROM medien"));		// the new record went with Abbrechen
			}
			finally
			{
				foreach (string t in new[] { "mediendbt", "hyperlinks", "sachgru", "vorlagen_bemerkungen_medien" }) Exec("DELETE FROM " + t);
			}
		}

		// on the media card, fill by ISBN (pshInternetComplete) against the local Z39.50 server and the cover server
		// (BUCHCOVER_URL): the title and the ISBN the card shows are saved, the cover becomes the medium's photo; the picture's
		// context menu removes it and looks the cover up again
		[Fact]
		public void MediaCard_FillByIsbnFromTheLocalServersAndThePictureMenu()
		{
			byte[] jpg = LookupTests.Jpeg();
			LookupTests.Serve("cover/x", "");
			foreach (string isbn in new[] { "3826612345", "9783826612343" }) File.WriteAllBytes(Path.Combine(LookupTests.Dir, "www", "cover", isbn + ".jpg"), jpg);
			Exec("DELETE FROM z3950; INSERT INTO z3950 (PROVIDER, ADDRESS, ISBNPREFIX, HYPHER, [ORDER], AKTIV) VALUES ('Lokal', '127.0.0.1:" + LookupTests.Z3950Port + "/Default', '', 0, 1, 1)");
			File.AppendAllText(Path.Combine(dir, "psbiblio_lokal.ini"), "BUCHCOVER_URL=" + LookupTests.Http + "cover/{ISBN}.jpg\r\n");
			string screen = Run("set sleBNummer " + b1 + "\nclick pshBOk\nset sleBNummer " + m2 + "\nclick pshBOk\nclick pshMedienKartei\nclick pshBearbeiten\n"
				+ "set ISBN13 9783826612343\nset TITEL\nclick pshInternetComplete\nclick pshBearbeiten\nfocus imgFoto\nmenu Entfernen\nyes\nshow\nmenu Buchcover online suchen\nshow\n", () =>
			{
				var shell = new winShell();
				shell.Show();
				new dlgNLeihverkehr(new __Usual((object)shell)).Show();
				new App().Exec();
			});
			Assert.Equal("How to program a computer|9783826612343", (string)Value("SELECT CONCAT(TITEL, '|', ISBN13) FROM medien WHERE MNUMMER='" + m2 + "'"));
			Assert.DoesNotContain("Konnte die Datei", screen);
			Assert.Contains("** Suche erfolgreich **", screen);
			Assert.Equal(jpg, File.ReadAllBytes(Path.Combine(dir, "medienfotos", m2 + ".jpg")));	// DIR_MEDIENFOTOS, default <data folder>/medienfotos
		}

		[Fact]
		public void L35_RfidStackIsReadAndAMediumCheckedOut()
		{
			string tags = Path.Combine(dir, "tags.txt");
			File.WriteAllText(tags, m1 + ";0;0;1;DE;EI;U1\n" + b1 + ";1;0;0;DE;EI;U2\n");
			Environment.SetEnvironmentVariable("EASYCHECK_INPUT", tags);
			var r = new rfidReader();
			Assert.True((bool)r.oeffneLeser());
			r.aktualisiereStack();
			Assert.Equal(1, r.nMNummern);
			Assert.Equal(1, r.nBNummern);
			Assert.True((int)r.checkOutItem(r.getTrpNrFromMNummer(m1)) >= 0);
			Assert.StartsWith(m1 + ";0;1;", File.ReadAllLines(tags)[0]);
			Assert.Equal(-1, (int)r.getTrpNrFromMNummer("fehlt"));
			var tag = (rfidTag)__Usual.ToObject(r.oEasyCheck.getItem(0));							// WriteItem hands the tag's texts to the driver
			tag.cItemID = "W" + m1;
			Assert.True((bool)r.oEasyCheck.WriteItem(tag));
			Assert.StartsWith("W" + m1 + ";", File.ReadAllLines(tags)[0]);
			var t = new dlgRFIDInterface(__Usual._NIL);											// the test dialog reads the same stack
			t.pshWievielLiegt();
			Assert.Contains("1 Medien", (string)t.oDCmleCommands.CurrentText);
		}

		// the desk with netOPAC's shell as owner; Konto and Benutzerkartei go through the shell (AusleiheGebuehren,
		// BenutzerKarteiOeffnen); after a deposit in the account dialog the desk shows the stored balance; the card's pages
		// (picked by number or tab text) show the reader (they share its server) and a change typed on a page is saved
		[Fact]
		public void L36_ReaderCardAndAccountFromTheDeskThroughTheShell()
		{
			Exec("INSERT INTO ausleih (MNUM, BNUM, ADATUM, RDATUM, ASTATUS) VALUES ('" + m1 + "','" + b1 + "',CURDATE(),DATE_ADD(CURDATE(), INTERVAL 28 DAY),1)");
			string b7 = (string)F.bgen("7");								// his new number: his loan follows (trigger benutzer_bnummer)
			string screen = Run("set sleBNummer " + b1 + "\nclick pshBOk\nclick pshKonto\nshow\nset sleEinzahlung 5\nclick pshOK\nshow\nclick pshBenutzerKartei\nshow\n"
				+ "pick tabControl Ausleihen\nshow\nclick pshBearbeiten\npick tabControl 1\nset ORT Bonn\nset BNUMMER " + b7 + "\npick tabControl 5\nset BEMINTERN Zahlt bar\nclick pshBearbeiten\n", () =>
			{
				var shell = new winShell();
				shell.Show();
				new dlgNLeihverkehr(new __Usual((object)shell)).Show();
				new App().Exec();
			});
			Assert.Contains("FIXBENUTZER FixedText: Karl Kind (" + b1 + ")", screen);
			Assert.Contains("FIXKONTO fixStandard: 10.00 EUR", screen);
			Assert.Contains("NACHNAME sleSelnovio: Kind", screen);
			Assert.Contains("| " + m1 + " | Eins |", screen);
			Assert.Equal("Bonn|Zahlt bar|" + m1, (string)Value("SELECT CONCAT(ORT, '|', BEMINTERN, '|', MNUM) FROM benutzer JOIN ausleih ON BNUM=BNUMMER WHERE BNUMMER='" + b7 + "'"));
		}
	}
}
