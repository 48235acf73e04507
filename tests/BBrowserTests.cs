using System;
using System.IO;
using System.Text;
using solreTor.bBrowser;
using solreTor.bServer;
using VO;
using XSharp;
using Xs2Ado;
using Xunit;

namespace Tests
{
	// L22 (011 bDBServer) and the 010 grid bBrowser over a bArrayServer and an AdoServer on MariaDB, shown by the VO console.
	[Collection("VO console")]
	public class BBrowserTests
	{
		const int BUFFERED_VALID = 6001, BUFFERED_DATA = 6002;

		// A dBase III table NAME C(10), ORT C(10) with the given rows.
		static string WriteDbf(params string[][] rows)
		{
			string file = Path.Combine(Path.GetTempPath(), "bdb" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".dbf");
			var b = new MemoryStream();
			var w = new BinaryWriter(b);
			w.Write((byte)3); w.Write(new byte[] { 124, 1, 1 }); w.Write(rows.Length);
			w.Write((short)(32 + 2 * 32 + 1)); w.Write((short)21); w.Write(new byte[20]);
			foreach (string name in new[] { "NAME", "ORT" })
			{
				w.Write(Encoding.ASCII.GetBytes(name.PadRight(11, '\0'))); w.Write((byte)'C');
				w.Write(new byte[4]); w.Write((byte)10); w.Write((byte)0); w.Write(new byte[14]);
			}
			w.Write((byte)0x0D);
			foreach (string[] r in rows)
				w.Write(Encoding.ASCII.GetBytes(" " + r[0].PadRight(10) + r[1].PadRight(10)));
			w.Write((byte)0x1A);
			File.WriteAllBytes(file, b.ToArray());
			return file;
		}

		static __Array Buffer(bDBServer s) => (__Array)s.RecordInfo(BUFFERED_DATA, __Usual._NIL, true);

		[Fact]
		public void RecordFlushSavesBufferedEditsAndRefusesWithoutLock()
		{
			string file = WriteDbf(new[] { "Anna", "Bonn" }, new[] { "Bert", "Koeln" });
			var a = new bDBServer(file);
			var b = new bDBServer(file);
			a.RecordInfo(BUFFERED_VALID, __Usual._NIL, true);

			Buffer(a)[1] = "Berlin";
			Assert.True((bool)a.RecordFlush());
			a.Commit();
			b.GoTo(1);
			Assert.Equal("Berlin", ((string)b.FIELDGET("ORT")).Trim());
			Assert.True((bool)a.RecordInfo(BUFFERED_VALID));

			// b holds the lock of row 2: a's buffered edit is refused and the row stays as it was
			a.GoTo(2);
			b.GoTo(2);
			Assert.True((bool)b.RLOCK(2));
			Buffer(a)[0] = "Carl";
			Assert.False((bool)a.RecordFlush());
			a.GoTo(2);
			Assert.Equal("Bert", ((string)a.FIELDGET("NAME")).Trim());
			a.Close();
			b.Close();
			File.Delete(file);
		}

		// L22 filter check: a grid on a filtered table shows the rows the filter passes; a buffered edit of a field
		// the filter names is flushed with the notification that makes the grid read its rows again.
		[Fact]
		public void RecordFlushOfAFilteredFieldRereadsTheGrid()
		{
			string file = WriteDbf(new[] { "Anna", "Bonn" }, new[] { "Bert", "Koeln" }, new[] { "Carl", "Bonn" });
			var srv = new bDBServer(file);
			Assert.True((bool)srv.SetFilter("ORT='Bonn'"));
			var grid = Grid(srv, "Liste", out StringWriter _);
			Assert.Equal(new[] { " NAME | ORT", ">Anna | Bonn", " Carl | Bonn" }, Lines(grid.ToString()));

			srv.RecordInfo(BUFFERED_VALID, __Usual._NIL, true);
			Buffer(srv)[1] = "Berlin";
			Assert.True((bool)srv.RecordFlush());
			Assert.Equal(new[] { " NAME | ORT", " Carl | Bonn" }, Lines(grid.ToString()));

			srv.ClearFilter();
			srv.GoTop();
			Assert.Equal(new[] { " NAME | ORT", ">Anna | Berlin", " Bert | Koeln", " Carl | Bonn" }, Lines(grid.ToString()));
			srv.Close();
			File.Delete(file);
		}

		static __Array Row(params __Usual[] values) => new __Array(values);

		// A grid named LISTE on a shown window, using srv; the VO console writes to the returned writer.
		static bBrowser Grid(object srv, string name, out StringWriter screen)
		{
			Screen.Reset();
			Screen.Input = new StringReader("");
			screen = new StringWriter();
			Screen.Output = screen;
			var win = new DataWindow();
			win.Caption = "Treffer";
			var grid = new bBrowser(win, 100, new Point(0, 0), new Dimension(400, 200));
			grid.NameSym = new __Symbol(name);
			grid.Use(new __Usual(srv));
			win.Show();
			return grid;
		}

		static string[] Lines(string s) => s.Replace("\r", "").Split('\n');

		[Fact]
		public void GridShowsAnArrayServersRowsMovesAndSelects()
		{
			var srv = new bArrayServer(Row(Row("NAME", "C", 10, 0), Row("ALTER", "N", 3, 0)),
				Row(Row("Anna", 30), Row("Bert", 41), Row("Carl", 25)));
			var grid = Grid(srv, "Liste", out StringWriter screen);
			Assert.Equal(2, ((__Array)grid.ColumnOpenList).Length);
			Assert.Equal(new[] { " NAME | ALTER", ">Anna | 30", " Bert | 41", " Carl | 25" }, Lines(grid.ToString()));

			grid.GoBottom();
			Assert.Equal(3, (int)grid.CurrentRecNo);
			grid.Skip(-1);
			Assert.Equal(2, (int)grid.CurrentRecNo);
			Assert.Equal("Bert", (string)srv.FIELDGET("NAME"));
			grid.GoTop();
			Assert.Equal(1, (int)srv.RecNo);

			// #MULTIPLE: moving selects the row moved to; the control key (0x10) adds another, a second time removes it
			grid.SelectionMode = new __Symbol("MULTIPLE");
			grid.Skip(2);
			grid.SelectionChange(0x10u, 1, 1, 1);
			grid.SelectionChange(0x10u, 1, 2, 2);
			grid.SelectionChange(0x10u, 1, 2, 2);
			var selected = new System.Collections.Generic.List<int>();
			for (__Usual n = grid.SelectionFirstRow(); (int)n != 0; n = grid.SelectionNextRow())
				selected.Add((int)n);
			Assert.Equal(new[] { 3, 1 }, selected);

			Screen.Execute("show");
			string shown = screen.ToString();
			Assert.Contains("LISTE bBrowser: 2 columns, current record 2", shown);
			Assert.Contains("       NAME | ALTER\n      *Anna | 30\n      >Bert | 41\n      *Carl | 25", shown.Replace("\r", ""));

			// on the console, pick clicks row N (grid and server move there, the selection is that row), check Ctrl+clicks it
			Screen.Input = new StringReader("pick LISTE 2\ncheck LISTE 3\n");
			new App().Exec();
			selected.Clear();
			for (__Usual n = grid.SelectionFirstRow(); (int)n != 0; n = grid.SelectionNextRow())
				selected.Add((int)n);
			selected.Add((int)srv.RecNo);
			Assert.Equal(new[] { 2, 3, 3 }, selected);
		}

		[Fact]
		public void GridShowsAnAdoServersRowsAndFollowsIt()
		{
			var c = new AdoConnection();
			c.Open("Provider=sqloledb.1;Trusted_Connection=yes;Initial Catalog=PSBIB5;Data Source=(local)", "", "", -1);
			string t = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
			c.Execute("CREATE TABLE " + t + " (ID int PRIMARY KEY, TITEL varchar(30))", out int _);
			try
			{
				c.Execute("INSERT INTO " + t + " VALUES (1,'Faust'),(2,'Emil'),(3,'Momo')", out int _);
				var srv = new AdoServer(t, new __Usual((object)c), 1, 3, 2);
				var grid = Grid(srv, "Medien", out StringWriter screen);
				Assert.Equal(new[] { " ID | TITEL", ">1 | Faust", " 2 | Emil", " 3 | Momo" }, Lines(grid.ToString()));
				grid.GoBottom();
				Assert.Equal("Momo", ((string)srv.FIELDGET("TITEL")).Trim());
				grid.Skip(-1);
				Assert.Equal("Emil", ((string)srv.FIELDGET("TITEL")).Trim());

				// the server moved by the program: the grid follows its notification
				srv.GoTop();
				Assert.Equal(1, (int)grid.CurrentRecNo);
				Screen.Execute("show");
				Assert.Contains("       ID | TITEL\n      >1 | Faust\n       2 | Emil", screen.ToString().Replace("\r", ""));
				srv.Close();
			}
			finally
			{
				c.Execute("DROP TABLE " + t, out int _);
			}
		}
	}
}
