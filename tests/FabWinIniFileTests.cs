/*
 * Tests FabWinIniFile, which is expected to keep WIN.INI in the folder named by the windir
 * environment variable, and FabIniFile, which keeps its own file. NewWinDir points windir at a
 * fresh temporary folder, so each test starts from an empty or hand-written WIN.INI.
 */
using System;
using System.IO;
using System.Linq;
using XSharp;
using Xunit;

namespace Tests
{
	public class FabWinIniFileTests
	{
		/// <summary>
		/// Turns an __Array of strings into a string[] for Assert.Equal.
		/// </summary>
		static string[] Names(__Usual a) => ((__Array)a).Select(u => (string)u).ToArray();

		static string NewWinDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "windir" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(dir);
			// The variable is process-wide and is set before a FabWinIniFile is created.
			Environment.SetEnvironmentVariable("windir", dir);
			return dir;
		}

		[Fact]
		public void WritesAndReadsWinIniEntriesAndSections()
		{
			string dir = NewWinDir();
			var ini = new FabWinIniFile();
			ini.WriteString("Devices", "Drucker", "HP LaserJet,winspool,LPT1:");
			ini.WriteInt("Devices", "Anzahl", 3);
			ini.SetString("intl", "sCountry", "Deutschland");

			// Section and key names are matched without regard to case.
			Assert.Equal("HP LaserJet,winspool,LPT1:", (string)ini.GetString("DEVICES", "drucker"));
			Assert.Equal(3, (int)ini.GetInt("Devices", "Anzahl"));
			// Sections and entries are listed in the order they were first written.
			Assert.Equal(new[] { "Devices", "intl" }, Names(ini.GetSections()));
			Assert.Equal(new[] { "Drucker", "Anzahl" }, Names(ini.GetEntries("Devices")));
			// The file is named WIN.INI and uses CRLF line ends.
			Assert.Contains("[intl]\r\nsCountry=Deutschland", File.ReadAllText(Path.Combine(dir, "WIN.INI")));
			ini.SetString("intl", "sOrt", "Bücherei – Süd, 2 €");							// the ANSI code page (1252), as Windows
			Assert.Equal("Bücherei – Süd, 2 €", (string)ini.GetString("intl", "sOrt"));

			ini.DeleteEntry("Devices", "Anzahl");
			Assert.Equal(new[] { "Drucker" }, Names(ini.GetEntries("Devices")));
			ini.DeleteSection("intl");
			Assert.Equal(new[] { "Devices" }, Names(ini.GetSections()));
		}

		[Fact]
		public void MissingEntriesGiveTheDefaults()
		{
			string dir = NewWinDir();
			File.WriteAllText(Path.Combine(dir, "WIN.INI"), "[windows]\r\nBeep = \"yes\" \r\nDelay=250ms\r\n");
			var ini = new FabWinIniFile();
			Assert.Equal("yes", (string)ini.GetString("windows", "Beep"));       // blanks and quotes stripped
			Assert.Equal(250, (int)ini.GetInt("windows", "Delay", 5));           // leading digits count
			Assert.Equal(5, (int)ini.GetInt("windows", "Fehlt", 5));
			Assert.Equal("", (string)ini.GetString("windows", "Fehlt"));         // default " " loses its blank
			Assert.Equal("nein", (string)ini.GetString("nirgends", "Fehlt", "nein"));
			Assert.Empty(Names(ini.GetEntries("nirgends")));
		}

		[Fact]
		public void FabIniFileUsesItsOwnFile()
		{
			string file = Path.Combine(NewWinDir(), "eigene.ini");
			var ini = new FabIniFile(file);
			ini.WriteString("Pfade", "Daten", "/srv/daten");
			Assert.Equal("/srv/daten", (string)ini.GetString("Pfade", "Daten"));
			Assert.True(File.Exists(file));
			// FabIniFile writes only to its own path and creates no WIN.INI in windir.
			Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(file), "WIN.INI")));
		}
	}
}
