using System;
using System.IO;
using System.Text;
using solreTor.bServer;
using XSharp;
using Xunit;

namespace Tests
{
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
	}
}
