/*
 * Tests that export recordsets to an xlsx workbook and to csv files against a live database. Each
 * test creates a table with a random name, fills a few rows, exports them and drops the table in a
 * finally block. The Excel test pairs Xs2Ado.Ado.ConnectionClass with an ADODB.Recordset and reads
 * the workbook back with ClosedXML. The csv tests pair Xs2Ado.AdoConnection with psAdoRecordSet
 * and compare the file text exactly.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using PS_BIBLIO_Library_C_Sharp;
using Xunit;

namespace Tests
{
	// L15, L43: exports of recordsets and marked rows, against the running MariaDB (stubs/mariadb/start.sh).
	[Collection("VO console")]
	public class ExportTests
	{
		internal const string ConnStr = "Provider=sqloledb.1;Trusted_Connection=yes;Initial Catalog=PSBIB5;Data Source=(local)";

		/// <summary>
		/// Returns a table named "x" plus 10 hex digits. Its third row has a NULL TITEL, so the
		/// tests can check how an empty value is exported.
		/// </summary>
		static string Table(Xs2Ado.Ado.ConnectionClass c)
		{
			string t = "x" + Guid.NewGuid().ToString("N").Substring(0, 10);
			c.Execute("CREATE TABLE " + t + " (ID int, TITEL varchar(40))", out object _);
			c.Execute("INSERT INTO " + t + " VALUES (1,'Faust'),(2,'Woyzeck'),(3,NULL)", out object _);
			return t;
		}

		[Fact]
		public void L15_RecordsetGoesToTheFixedXlsxPath()
		{
			var c = new Xs2Ado.Ado.ConnectionClass();
			c.Open(ConnStr);
			string t = Table(c);
			var dir = Path.Combine(Path.GetTempPath(), "excel-export-test");
			Directory.CreateDirectory(dir);
			var old = Environment.CurrentDirectory;
			Environment.CurrentDirectory = dir;   // under Mono c:\temp\... is a file name in the working folder
			try
			{
				var rs = new ADODB.Recordset();
				rs.Open("SELECT * FROM " + t + " ORDER BY ID", c);
				// Row 1 holds the headings and the data starts at row 2, so ID 2 is in row 3. The
				// NULL title gives an empty cell, and an empty row 5 shows that exactly three rows
				// were written.
				new psExcel().ExportToExcelWithFilters(rs);
				using (var wb = new XLWorkbook(@"c:\temp\YourDataWithFilters.xlsx"))
				{
					var ws = wb.Worksheet("Exported Data");
					Assert.Equal(new[] { "ID", "TITEL" }, ws.Row(1).Cells(1, 2).Select(x => x.GetString()));
					Assert.Equal(2, ws.Cell(3, 1).GetValue<int>());
					Assert.Equal("Woyzeck", ws.Cell(3, 2).GetString());
					Assert.True(ws.Cell(4, 2).IsEmpty());
					Assert.True(ws.Cell(5, 1).IsEmpty());
				}
			}
			finally
			{
				// Restores the working directory before the cleanup, because the process and its
				// other tests share it.
				Environment.CurrentDirectory = old;
				c.Execute("DROP TABLE " + t, out object _);
				c.Close();
			}
		}

		[Fact]
		public void L43_RecordsetToCsvWithHeadingsAndBackToItsRow()
		{
			brirevex.Functions.AddGlobal(new XSharp.__Symbol("ERRORBLOCK"), XSharp.RT.Functions.ErrorBlock());
			var c = new Xs2Ado.AdoConnection();
			c.Open(ConnStr, "", "", -1);
			string t = "x" + Guid.NewGuid().ToString("N").Substring(0, 10);
			c.Execute("CREATE TABLE " + t + " (ID int, TITEL varchar(40))", out int _);
			// ' Faust ' is stored with blanks, but the expected csv shows Faust, so the export
			// trims text fields.
			c.Execute("INSERT INTO " + t + " VALUES (1,' Faust '),(2,'Woyzeck'),(3,NULL)", out int _);
			string file = Path.GetTempFileName();
			try
			{
				var rs = new galmeto.biblio.psAdoRecordSet();
				rs.Open("SELECT * FROM " + t + " ORDER BY ID", new XSharp.__Usual((object)c), 3, 3, 1);
				rs.MoveNext();
				Assert.True((bool)rs.export2csv(file, "|", "\n", true));
				// The true argument adds the heading line. Every field, the last one included, is
				// followed by the separator, and a NULL writes nothing between separators.
				Assert.Equal("ID|TITEL|\n1|Faust|\n2|Woyzeck|\n3||\n", File.ReadAllText(file));
				Assert.Equal(2, (int)rs.FieldGet("ID"));     // the bookmark brings it back to its row
				// Empty input lets the error box shown for the failing export read nothing rather
				// than wait.
				VO.Screen.Input = new StringReader("");
				Assert.False((bool)rs.export2csv(Path.Combine(file, "x.csv")));   // cannot be created: error box, FALSE
			}
			finally
			{
				VO.Screen.Input = null;
				File.Delete(file);
				c.Execute("DROP TABLE " + t, out int _);
				c.Close();
			}
		}

		[Fact]
		public void L43_RecordsetToCsvWritesDatesAndLeavesNullDatesEmpty()
		{
			brirevex.Functions.AddGlobal(new XSharp.__Symbol("ERRORBLOCK"), XSharp.RT.Functions.ErrorBlock());
			var c = new Xs2Ado.AdoConnection();
			c.Open(ConnStr, "", "", -1);
			string t = "x" + Guid.NewGuid().ToString("N").Substring(0, 10);
			c.Execute("CREATE TABLE " + t + " (ID int, DATUM date)", out int _);
			c.Execute("INSERT INTO " + t + " VALUES (1,'2024-03-05'),(2,NULL)", out int _);
			string file = Path.GetTempFileName();
			try
			{
				var rs = new galmeto.biblio.psAdoRecordSet();
				rs.Open("SELECT * FROM " + t + " ORDER BY ID", new XSharp.__Usual((object)c), 3, 3, 1);
				Assert.True((bool)rs.export2csv(file, "|", "\n"));
				// The expected date text comes from DToC, so the check follows the runtime's
				// current date format rather than a fixed pattern. No heading line is written
				// because the fourth argument is omitted.
				Assert.Equal("1|" + XSharp.RT.Functions.DToC(XSharp.RT.Functions.ConDate(2024, 3, 5)) + "|\n2||\n", File.ReadAllText(file));
			}
			finally { File.Delete(file); c.Execute("DROP TABLE " + t, out int _); c.Close(); }
		}
	}
}
