/*
 * Integration tests that run the ADO wrapper classes against a live database. Each database test
 * opens a connection with Open, builds a throwaway table through Table, exercises transactions,
 * recordsets, servers, commands, the catalog or shape relations, and checks the stored result with
 * Scalar. The finally blocks drop what was created and close the connection, so a failed assertion
 * does not leave tables behind. Client records the notification codes that servers send to
 * registered clients. The stream test uses a temporary file instead of the database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Vn2Ado;
using Xs2Ado;
using XSharp;
using Xunit;

namespace Tests
{
	// L6–L9: the Xs2Ado wrapper (007) and AdoShapeServer (006) against the running MariaDB (stubs/mariadb/start.sh).
	public class AdoTests
	{
		const string ConnStr = "Provider=sqloledb.1;Trusted_Connection=yes;Initial Catalog=PSBIB5;Data Source=(local)";

		/// <summary>
		/// Passes the fixed connection string, an empty user and password, and -1 as the last
		/// argument; the caller must Close the connection.
		/// </summary>
		static AdoConnection Open()
		{
			var c = new AdoConnection();
			c.Open(ConnStr, "", "", -1);
			return c;
		}

		/// <summary>
		/// The name is "t" plus ten hex digits of a new GUID, so repeated or parallel runs do not
		/// collide. A null rows argument skips the insert; otherwise rows is a VALUES list such as
		/// "(1,'Anna'),(2,'Bert')".
		/// </summary>
		static string Table(AdoConnection c, string cols, string rows)
		{
			string t = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
			c.Execute("CREATE TABLE " + t + " (" + cols + ")", out int _);
			if (rows != null) c.Execute("INSERT INTO " + t + " VALUES " + rows, out int _);
			return t;
		}

		/// <summary>
		/// Returns field 1 of the first row, unwrapped from __Usual. Numeric results keep the
		/// provider's type, which is why callers pass them through Convert.
		/// </summary>
		static object Scalar(AdoConnection c, string sql) => __Usual.ToObject(c.Execute(sql, out int _).FieldGet(1));

		public class Client
		{
			public List<int> Seen = new List<int>();
			/// <summary>
			/// Each call adds the first argument, the notification code, as an int and returns
			/// true.
			/// </summary>
			public __Usual Notify(params __Usual[] args) { Seen.Add((int)args[0]); return true; }
		}

		[Fact]
		public void L6_SqlTransactionsAndRecordsetMoveFindChangeSave()
		{
			var c = Open();
			string t = Table(c, "ID int PRIMARY KEY, NAME varchar(20)", "(1,'Anna'),(2,'Bert'),(3,'Carl')");
			try
			{
				c.BeginTrans();
				c.Execute("INSERT INTO " + t + " VALUES (4,'Dora')", out int n);
				Assert.Equal(1, n);
				// The insert of row 4 is undone, so the count below is 3 and not 4.
				c.RollbackTrans();
				c.BeginTrans();
				c.Execute("UPDATE " + t + " SET NAME='Berta' WHERE ID=2", out n);
				c.CommitTrans();
				// A count of 3 shows that the rollback discarded row 4 while the commit kept the
				// rename of row 2, which is read back below.
				Assert.Equal(3L, Convert.ToInt64(Scalar(c, "SELECT COUNT(*) FROM " + t)));

				var rs = new AdoRecordSet();
				rs.Open("SELECT * FROM " + t + " ORDER BY ID", new __Usual((object)c), 1, 3, 1);
				Assert.Equal(3, rs.RecordCount);
				rs.MoveNext();
				Assert.Equal("Berta", (string)rs.FieldGet("name"));
				// The search starts from the current row 2 and lands on row 3.
				rs.Find("NAME = 'Carl'");
				Assert.Equal(3, (int)rs.FieldGet("ID"));
				rs.FieldPut("NAME", "Carla");
				rs.Update();
				// AddNew, the two FieldPut calls and Update together insert row 5.
				rs.AddNew();
				rs.FieldPut("ID", 5);
				rs.FieldPut("NAME", "Emil");
				rs.Update();
				rs.MoveFirst();
				rs.Delete(1);                  // adAffectCurrent
				rs.Close();
				Assert.Equal("Carla", (string)Scalar(c, "SELECT NAME FROM " + t + " WHERE ID=3"));
				// Row 1 was deleted after MoveFirst, row 4 was rolled back and row 5 was appended,
				// which gives "2,3,5".
				Assert.Equal("2,3,5", (string)Scalar(c, "SELECT GROUP_CONCAT(ID ORDER BY ID) FROM " + t));
			}
			finally { c.Execute("DROP TABLE " + t, out int _); c.Close(); }
		}

		[Fact]
		public void L6_AdoServerNavigatesEditsAppendsAndNotifiesItsClients()
		{
			var c = Open();
			string t = Table(c, "ID int AUTO_INCREMENT PRIMARY KEY, NAME varchar(20)", "(1,'Anna'),(2,'Bert')");
			try
			{
				var srv = new AdoServer(t, new __Usual((object)c), 1, 3, 2);
				var cl = new Client();
				srv.RegisterClient(new __Usual((object)cl));
				// The server reports the table name in upper case.
				Assert.Equal(t.ToUpperInvariant(), (string)srv.Name);
				Assert.Equal(2, (int)srv.FCount);
				srv.GoTop();
				// Skipping back from the first row sets BoF and leaves the position on record 1.
				srv.Skip(-1);
				Assert.True((bool)srv.BoF);
				Assert.Equal(1, (int)srv.RecNo);
				srv.Skip();
				srv.Skip();
				// Two skips from record 1 of 2 pass the last row. At EoF, FIELDGET returns NIL.
				Assert.True((bool)srv.EoF);
				Assert.True(srv.FIELDGET(new __Symbol("NAME")).IsNil);
				srv.GoTop();
				Assert.True((bool)srv.Find("NAME = 'Bert'", 0, 1));
				srv.FIELDPUT(new __Symbol("NAME"), "Berta");
				srv.Commit();
				srv.Append();
				srv.FIELDPUT(new __Symbol("NAME"), "Carl");
				srv.Commit();
				Assert.Equal(3, (int)srv.RecCount);
				// The column is AUTO_INCREMENT, so the appended row gets ID 3, which can be read
				// after Commit.
				Assert.Equal(3, (int)srv.FIELDGET(new __Symbol("ID")));
				srv.OrderBy("NAME DESC");
				// In NAME DESC order the rows are Carl, Berta, Anna. GoTop gives Carl, and Skip(2)
				// reaches Anna.
				srv.GoTop();
				Assert.Equal("Carl", (string)srv.FIELDGET(2));
				srv.Skip(2);
				srv.Delete();                            // Anna; the server stays on a row
				Assert.Equal("Berta", (string)srv.FIELDGET(2));
				Assert.Equal(2, (int)srv.RecCount);
				Assert.Contains(2, cl.Seen);   // intent to move asked
				Assert.Contains(7, cl.Seen);   // append
				Assert.Contains(6, cl.Seen);   // delete
				srv.Close();
				// ID 1 is gone, ID 2 was renamed and ID 3 was appended.
				Assert.Equal("2Berta,3Carl", (string)Scalar(c, "SELECT GROUP_CONCAT(ID, NAME ORDER BY ID) FROM " + t));
			}
			finally { c.Execute("DROP TABLE " + t, out int _); c.Close(); }
		}

		[Fact]
		public void L6_WrongSqlReachesErrorAndTheErrorBlock()
		{
			var c = Open();
			var cmd = new AdoCommand();
			cmd.ActiveConnection = c;
			cmd.CommandText = "SELEC * FROM nirgends";
			__Usual n = 0;
			// The misspelled SELECT makes Execute throw. The same Error object stays in cmd.Error,
			// and the connection's Errors collection is filled.
			var e = Assert.Throws<XSharp.Error>(() => cmd.Execute(ref n, __Usual._NIL, 0));
			Assert.Same(e, cmd.Error);
			Assert.Equal("XS2ADO", e.SubSystem);
			Assert.Contains("SQL syntax", e.Description);
			Assert.True(c.Errors.Count > 0);

			XSharp.Error seen = null;
			// ErrorBlock returns the previous block. The new block stores the error and returns
			// false, and the finally block restores the old one so later code is unaffected.
			__Usual old = XSharp.RT.Functions.ErrorBlock(new CodeBlock(new Func<__Usual, __Usual>(x => { seen = (XSharp.Error)__Usual.ToObject(x); return false; }), "{|e| ...}"));
			try
			{
				// The constructor reports through the error block, not by throwing. Afterwards
				// ErrorInfo holds the same error and Used is false.
				var srv = new AdoServer("SELECT nix FROM nirgends", new __Usual((object)c));
				Assert.NotNull(seen);
				Assert.Same(seen, __Usual.ToObject(srv.ErrorInfo));
				Assert.Contains("nirgends", seen.Description);
				Assert.False(srv.Used);
			}
			finally { XSharp.RT.Functions.ErrorBlock((Codeblock)__Usual.ToObject(old)); c.Close(); }
		}

		[Fact]
		public void L7_CatalogListsTablesAndColumnsCreatesATableAndGrantsOnIt()
		{
			var c = Open();
			string t = "k" + Guid.NewGuid().ToString("N").Substring(0, 10);
			// Columns are appended with ADO type codes and sizes before the table is added to the
			// catalog.
			var cat = new AdoCatalog(new Xs2Ado.AdoX.CatalogClass());
			cat.ActiveConnection = c;
			var tbl = new AdoTable();
			tbl.Name = t;
			tbl.Columns.Append("NR", 3, 0);            // adInteger
			tbl.Columns.Append("TITEL", 202, 40);      // adVarWChar
			Assert.True(cat.Tables.Append(new __Usual((object)tbl)));
			try
			{
				// Tables are looked up by name, columns by 1-based index or by name in any case.
				AdoTable found = cat.Tables[t];
				Assert.Equal(t, found.Name);
				Assert.Equal(2, found.Columns.Count);
				Assert.Equal("TITEL", found.Columns[2].Name);
				Assert.Equal(202, found.Columns["titel"].Type);
				Assert.Equal(40, found.Columns["TITEL"].DefinedSize);
				bool listed = false;
				// ForEach passes each table to the block; listed becomes true once the new table
				// appears.
				cat.Tables.ForEach(new CodeBlock(new Func<__Usual, __Usual>(x => { listed |= ((AdoTable)__Usual.ToObject(x)).Name == t; return true; }), "{|o| ...}"));
				Assert.True(listed);

				// a new user granted read and insert on the table has those rights
				const int adPermObjTable = 1, adAccessGrant = 1, adRightInsert = 0x8000, adRightRead = unchecked((int)0x80000000);
				Assert.True(cat.Users.Append("u" + t, "geheim"));
				AdoUser user = cat.Users["u" + t];
				Assert.True(user.SetPermissions(t, adPermObjTable, adAccessGrant, adRightRead | adRightInsert, 0, __Usual._NIL));
				// The rights are combined with OR, and reading them back must give the same mask.
				Assert.Equal(adRightRead | adRightInsert, user.GetPermissions(t, adPermObjTable, __Usual._NIL));
			}
			finally { cat.Users.Delete("u" + t); cat.Tables.Delete(t); c.Close(); }
		}

		[Fact]
		public void L6_DeleteWithoutArgumentRemovesOnlyTheCurrentRecord()
		{
			var c = Open();
			string t = Table(c, "ID int PRIMARY KEY, NAME varchar(20)", "(1,'Anna'),(2,'Bert'),(3,'Carl')");
			try
			{
				var rs = new AdoRecordSet();
				rs.Open("SELECT * FROM " + t + " ORDER BY ID", new __Usual((object)c), 1, 3, 1);
				rs.MoveNext();
				// Delete with no argument removes only row 2, leaving "1,3".
				rs.Delete();
				rs.Close();
				Assert.Equal("1,3", Scalar(c, "SELECT GROUP_CONCAT(ID ORDER BY ID) FROM " + t).ToString());
			}
			finally { c.Execute("DROP TABLE " + t, out int _); c.Close(); }
		}

		[Fact]
		public void L6_ParameterMadeWithoutArgumentsCarriesItsValueIntoTheCommand()
		{
			var c = Open();
			string t = Table(c, "ID int, NAME varchar(20)", "(1,'Anna'),(2,'Bert')");
			try
			{
				// The parameter is built without arguments and configured through its properties.
				// It binds to the single "?" placeholder, so only Bert's ID 2 is returned.
				var p = new AdoParameter();
				p.Type = 200;					// adVarChar
				p.Size = 20;
				p.Value = "Bert";
				var cmd = new AdoCommand();
				cmd.ActiveConnection = c;
				cmd.CommandText = "SELECT ID FROM " + t + " WHERE NAME = ?";
				cmd.Parameters.Append(p);
				Assert.Equal(2, Convert.ToInt32(__Usual.ToObject(cmd.Execute().FieldGet(1))));
			}
			finally { c.Execute("DROP TABLE " + t, out int _); c.Close(); }
		}

		[Fact]
		public void L8_RecordOfAFileIsTheSourceOfAStream_AMissingFileRaisesAnXs2AdoError()
		{
			string file = Path.Combine(Path.GetTempPath(), "s" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt");
			// The non-ASCII letters make the byte comparison below catch any recoding between
			// file, record and stream.
			File.WriteAllText(file, "Bücherei Süd\r\nZeile 2");
			try
			{
				var rec = new AdoRecord();
				rec.Open(file, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL);
				var s = new AdoStream();
				s.Type = 1;                                 // adTypeBinary
				s.Open(new __Usual((object)rec), __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL);
				// Read(-1) returns the whole content, after which EOS is true.
				Assert.Equal(File.ReadAllBytes(file), (byte[])__Usual.ToObject(s.Read(-1)));
				Assert.True(s.EOS);

				var e = Assert.Throws<XSharp.Error>(() => new AdoRecord().Open(file + ".fehlt", __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL));
				Assert.Equal("XS2ADO", e.SubSystem);
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void L9_ShapeServerChildFollowsParentThroughTheRelationField()
		{
			var c = Open();
			string p = Table(c, "ID int PRIMARY KEY, NAME varchar(20)", "(1,'Anna'),(2,'Bert'),(3,'Carl')");
			string k = Table(c, "NR int PRIMARY KEY, PID int, TITEL varchar(20)", "(10,1,'Faust'),(11,1,'Emil'),(12,2,'Momo')");
			try
			{
				// The parent query's two columns plus the AUSLEIHEN chapter column give an FCount
				// of 3.
				var srv = new AdoShapeServer("SHAPE {SELECT * FROM " + p + " ORDER BY ID} APPEND ({SELECT * FROM " + k + " ORDER BY NR} RELATE ID TO PID) AS AUSLEIHEN", new __Usual((object)c));
				Assert.Equal(3, (int)srv.FCount);
				// SetRelation returns the child server that follows the parent, and Relation(1)
				// gives the relation's name back as a symbol.
				var child = (AdoShapeServer)__Usual.ToObject(srv.SetRelation(new __Symbol("AUSLEIHEN")));
				Assert.Equal("AUSLEIHEN", (string)(__Symbol)srv.Relation(1));
				var cl = new Client();
				child.RegisterClient(new __Usual((object)cl));
				srv.GoTop();
				// Parent 1 has children 10 and 11, ordered by NR, so Faust comes first. Parent 2
				// has only Momo.
				Assert.Equal(2, (int)child.RecCount);
				Assert.Equal("Faust", (string)child.FIELDGET(new __Symbol("TITEL")));
				srv.Skip();
				Assert.Equal(1, (int)child.RecCount);
				Assert.Equal("Momo", (string)child.FIELDGET(new __Symbol("TITEL")));
				Assert.Contains(20, cl.Seen);            // the child heard of the parent's move
				srv.Skip();
				// Parent 3 has no children, so the child is at EoF.
				Assert.True((bool)child.EoF);
				srv.ClearRelation();
				srv.GoTop();
				// After ClearRelation, moving the parent leaves the child where it was.
				Assert.True((bool)child.EoF);            // no longer kept in step
				srv.Close();
			}
			finally { c.Execute("DROP TABLE " + k + "; DROP TABLE " + p, out int _); c.Close(); }
		}
	}
}
