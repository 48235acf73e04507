/*
 * Tests for the brirevex globals store, IniFile and dlgProgress, and for the main window's SE menu
 * and tool bar. All of them drive the shared VO console and check its captured output. NewScreen
 * resets that console and redirects its output to a fresh writer, so each test calls it before
 * building windows and then reads everything that "show" printed. The "VO console" collection
 * keeps these tests from running alongside other classes that use the same static Screen.
 */
using System;
using System.IO;
using MELVENOR;
using VO;
using XSharp;
using Xunit;
using B = brirevex.Functions;

namespace Tests
{
	/// <summary>012 brirevex (globals, IniFile, dlgProgress) and 016 MELVENOR (SE menu and tool bar of the main window).</summary>
	[Collection("VO console")]
	public class BrirevexTests
	{
		/// <summary>
		/// Gives the console empty input, so any read it makes finds nothing rather than waiting.
		/// Returns a new writer that collects all console output from this point on.
		/// </summary>
		static StringWriter NewScreen()
		{
			Screen.Reset();
			Screen.Input = new StringReader("");
			var o = new StringWriter();
			Screen.Output = o;
			return o;
		}

		[Fact]
		public void GlobalsStoreAndIniFileRoundTrip()
		{
			var sym = new __Symbol("BRT_LASTMNUM");
			// The global must be absent (NIL) before AddGlobal, and again after KillGlobal.
			Assert.True(B.GetGlobal(sym).IsNil);
			B.AddGlobal(sym, "M0001");
			Assert.Equal("M0001", (string)B.GetGlobal(sym));
			Assert.Equal("M0001", (string)B.SetGlobal(sym, "M0002")); // SetGlobal hands back the old value
			Assert.Equal("M0002", (string)B.GetGlobal(sym));
			B.KillGlobal(sym);
			Assert.True(B.GetGlobal(sym).IsNil);

			// A unique temporary name keeps repeated or parallel runs off each other's ini file;
			// the test deletes the file at the end.
			string path = Path.Combine(Path.GetTempPath(), "brt" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".ini");
			var ini = new IniFile(path);
			ini.WriteString("Schalter", "LastMNUM", "M0042");
			ini.WriteInt("Schalter", "Anzahl", 7);
			ini.WriteLogic("Schalter", "Aktiv", true);
			ini.WriteString("Pfade", "Daten", "c:\\daten");
			ini.WriteString("Pfade", "Bilder", "ja");

			// A second IniFile on the same path reads the values back, so the checks do not rely
			// on the writing instance.
			var again = new IniFile(path);
			Assert.Equal("M0042", (string)again.GetString("Schalter", "LastMNUM"));
			Assert.Equal(7, (int)again.GetInt("Schalter", "Anzahl"));
			Assert.True((bool)again.GetLogic("Schalter", "Aktiv"));
			Assert.True((bool)again.GetLogic("Pfade", "Bilder"));           // "ja" counts as true
			// A key that was never written reads as false, and at 241 a deleted integer key reads
			// as 0.
			Assert.False((bool)again.GetLogic("Pfade", "Fehlt"));
			Assert.Equal("C:\\DATEN\\", (string)again.GetPath("Pfade", "Daten")); // upper case, closing backslash
			again.DeleteEntry("Schalter", "Anzahl");
			Assert.Equal(0, (int)again.GetInt("Schalter", "Anzahl"));
			File.Delete(path);
		}

		/// <summary>
		/// DoSearch counts its calls, so the test can see whether a command reached the window's
		/// method by its symbol name.
		/// </summary>
		class TestShell : winShellAbstract
		{
			public int Searches;
			public TestShell() : base() { Caption = "netOPAC"; }
			public __Usual DoSearch(params __Usual[] a) { Searches++; return __Usual._NIL; }
		}

		[Fact]
		public void MainWindowShowsSeMenuAndToolbarAndRoutesToolbarCommands()
		{
			StringWriter screen = NewScreen();
			var shell = new TestShell();
			var menu = new SEMenu();
			menu.AppendItem(100, "&Datei");
			menu.RegisterItem(100, new HyperLabel(new __Symbol("DoOpen"), "&Datei"));
			menu.AppendItem(101, "&Suchen");
			menu.RegisterItem(101, new HyperLabel(new __Symbol("DoSearch"), "&Suchen"));
			shell.Menu = menu;
			var tb = new SEToolbarXP(shell, __Usual._NIL, __Usual._NIL, __Usual._NIL, false);
			tb.AppendItem(1, 101);
			tb.AddCommand(200, new __Symbol("DoSearch"));  // a tool bar command that is no menu item
			shell.ToolBar = tb;
			shell.Show();
			Screen.Execute("show");
			string s = screen.ToString();
			// The output shows the caption with the class name in brackets, and each menu id with
			// its upper-cased symbol and its text without the ampersand.
			Assert.Contains("=== netOPAC [TestShell]", s);
			Assert.Contains("100 DOOPEN: Datei", s);
			Assert.Contains("101 DOSEARCH: Suchen", s);
			Assert.Contains("toolbar: [101]", s);

			// A command without a menu item reaches the window's method through the tool bar's command table.
			Assert.True((bool)shell.PreMenuCommand(new MenuCommandEvent(menu, 200, shell)));
			Assert.Equal(1, shell.Searches);
			// A menu item (it has a HyperLabel) is left to MenuCommand.
			Assert.False((bool)shell.PreMenuCommand(new MenuCommandEvent(menu, 101, shell)));
			// Id 300 is neither a menu item nor a tool bar command, so PreMenuCommand returns
			// false and the counter stays at 1.
			Assert.False((bool)shell.PreMenuCommand(new MenuCommandEvent(menu, 300, shell)));
			Assert.Equal(1, shell.Searches);
		}

		[Fact]
		public void ProgressDialogShowsPercentAndStopsAfterCancel()
		{
			StringWriter screen = NewScreen();
			var dlg = new dlgProgress(__Usual._NIL);
			// With Count 200, Update(50) is 50 / 200 = 25 %, shown both as the percent text and as
			// the bar position on a 0..100 scale.
			dlg.Count = 200;
			dlg.Percent = true;
			dlg.Show();
			Assert.True((bool)dlg.Update(50, "Kopiere Medien"));
			Screen.Execute("show");
			string s = screen.ToString();
			Assert.Contains("TXTFEEDBACK FixedText: Kopiere Medien", s);
			Assert.Contains("TXTPERCENT FixedText: 25 %", s);
			Assert.Contains("BARFEEDBACK ProgressBar: 25 of 0..100", s);

			// Clicking pshCancel on the console marks the dialog as cancelled, so the next
			// UpdateBar returns false.
			Screen.Execute("click pshCancel");
			Assert.False((bool)dlg.UpdateBar(60));   // the user cancelled
			dlg.EndDialog();
			Assert.Equal(99, (int)dlg.Result);
		}
	}
}
