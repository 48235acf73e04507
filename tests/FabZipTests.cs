/*
 * Zips a folder of random files with the progress-reporting zip control and checks the progress
 * events its owner collects, then extracts the archive into another folder and compares the bytes.
 * A second test makes an archive with no owner and reads it back with DotNetZip directly. ZipOwner
 * records each progress callback as an (event, file, size) tuple, and CheckPerFile checks that
 * sequence against the expected file sizes. Each test instance works in its own temporary folder,
 * which the constructor creates and Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using XSharp;
using Xunit;

namespace Tests
{
	// L23: zip a folder and unzip it through 015's FabZipFileCtrl (engine FabZipFile over DotNetZip),
	// with the progress its owner window receives by OnFabZipProgress.
	public class FabZipTests : IDisposable
	{
		/// <summary>
		/// The folder name carries a new GUID per instance, and xUnit builds one instance per fact,
		/// so tests never see each other's archives.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "FabZipTests_" + Guid.NewGuid().ToString("N"));

		public FabZipTests() { Directory.CreateDirectory(dir); }

		/// <summary>
		/// The delete is recursive, so it removes the archive and both the source and extracted
		/// trees.
		/// </summary>
		public void Dispose() { Directory.Delete(dir, true); }

		// the owner as dlgBackup_vo / dlgRestore_vo declare it
		public class ZipOwner : VO.DialogWindow
		{
			/// <summary>
			/// Events are kept in arrival order; CheckPerFile depends on that order and not just on
			/// their counts.
			/// </summary>
			public List<Tuple<string, string, long>> Events = new List<Tuple<string, string, long>>();
			public ZipOwner() : base() { }
			/// <summary>
			/// Returns false after recording. The type assertion fails the test if anything other
			/// than the zip control is passed as sender.
			/// </summary>
			public virtual __Usual OnFabZipProgress(object oCtrl, __Symbol symEvent, string cFile, long nSize)
			{
				Assert.IsType<FabZip.FabZipFileCtrl>(oCtrl);
				Events.Add(Tuple.Create(symEvent.ToString(), cFile, nSize));
				return false;
			}
			public IEnumerable<Tuple<string, string, long>> Of(string sym) => Events.Where(e => e.Item1 == sym);
		}

		// per file: NEW (name, size), UPDATEs adding up to the size, END
		private static void CheckPerFile(ZipOwner o, Dictionary<string, long> sizes)
		{
			// For the three files in the first test, TOTALFILES must carry 3 and TOTALSIZE must
			// carry 300000 + 100 + 70000 = 370100.
			Assert.Equal(sizes.Count, o.Of("TOTALFILES").Single().Item3);
			Assert.Equal(sizes.Values.Sum(), o.Of("TOTALSIZE").Single().Item3);
			// Skipping two events assumes the two totals come first; everything after them is
			// treated as per-file events.
			var ev = o.Events.Skip(2).ToList();
			Assert.Equal(sizes.Count, ev.Count(e => e.Item1 == "END"));
			for (int i = 0; i < ev.Count; i++)
			{
				if (ev[i].Item1 != "NEW") continue;
				string name = ev[i].Item2;
				Assert.Equal(sizes[name], ev[i].Item3);
				// FindIndex from the NEW finds the END closing that file. Every event in between
				// must be an UPDATE, and their sizes must add up, for example to 300000 for a.dbf.
				int end = ev.FindIndex(i, e => e.Item1 == "END");
				Assert.All(ev.Skip(i + 1).Take(end - i - 1), e => Assert.Equal("UPDATE", e.Item1));
				Assert.Equal(sizes[name], ev.Skip(i + 1).Take(end - i - 1).Sum(e => e.Item3));
				// Removing the name means a file announced twice throws on its second lookup. The
				// final Assert.Empty proves each file had its own NEW.
				sizes.Remove(name);
			}
			Assert.Empty(sizes);
		}

		[Fact]
		public void ZipFolderUnzipElsewhereWithProgress()
		{
			string src = Path.Combine(dir, "daten");
			Directory.CreateDirectory(Path.Combine(src, "unter"));
			// The fixed seed makes every run write the same file contents.
			var rnd = new Random(4);
			var files = new Dictionary<string, byte[]> { ["a.dbf"] = new byte[300000], ["b.txt"] = new byte[100], [Path.Combine("unter", "c.ntx")] = new byte[70000] };
			foreach (var f in files) { rnd.NextBytes(f.Value); File.WriteAllBytes(Path.Combine(src, f.Key), f.Value); }
			string zipName = Path.Combine(dir, "sicherung.zip");
			// The expected entry prefix is the source path without its root, with forward slashes
			// and a trailing slash. For example, "/tmp/FabZipTests_x/daten" becomes
			// "tmp/FabZipTests_x/daten/".
			string stored = src.Substring(Path.GetPathRoot(src).Length).Replace('\\', '/') + "/";

			// zip, as dlgBackup_vo.Show/DoBackup drive it
			var backup = new ZipOwner();
			var ctrl = new FabZip.FabZipFileCtrl(backup, 101);
			ctrl.ZipFile.FileName = zipName;
			// With DirNames on, entries keep their folder paths; the expected names built from
			// stored depend on it.
			ctrl.ZipFile.AddOptions.DirNames = true;
			ctrl.ZipFile.FilesArg.Add(src);
			ctrl.ZipFile.Add();
			Assert.True(File.Exists(zipName));
			CheckPerFile(backup, files.ToDictionary(f => stored + f.Key.Replace('\\', '/'), f => (long)f.Value.Length));

			// unzip elsewhere, as dlgRestore_vo.DoRestore drives it
			string target = Path.Combine(dir, "ziel");
			var restore = new ZipOwner();
			var ctrl2 = new FabZip.FabZipFileCtrl(restore, 102);
			ctrl2.ZipFile.FileName = zipName;
			ctrl2.ZipFile.ExtractOptions.OverWrite = true;
			ctrl2.ZipFile.ExtractOptions.DirNames = true;
			ctrl2.ZipFile.ExtractDir = target;
			// Contents lists the archive entries. Its Get is 1-based, hence the loop runs from 1
			// to Len.
			FabTools.FabArray all = ctrl2.ZipFile.Contents;
			Assert.Equal(3u, all.Len);
			for (uint i = 1; i <= all.Len; i++)
				ctrl2.ZipFile.FilesArg.Add((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(all.Get(i)), "FileName"));
			ctrl2.ZipFile.Extract();
			foreach (var f in files)
				Assert.Equal(f.Value, File.ReadAllBytes(Path.Combine(target, stored, f.Key)));
			CheckPerFile(restore, files.ToDictionary(f => stored + f.Key.Replace('\\', '/'), f => (long)f.Value.Length));
		}

		[Fact]
		public void WithoutOwnerNothingIsSentAndTheArchiveIsStillMade()
		{
			File.WriteAllText(Path.Combine(dir, "x.txt"), "Hallo");
			// With a NIL owner there is nobody to receive progress; the test only requires that
			// Add still writes a readable archive.
			var ctrl = new FabZip.FabZipFileCtrl(__Usual._NIL, 103);
			ctrl.ZipFile.FileName = Path.Combine(dir, "x.zip");
			ctrl.ZipFile.FilesArg.Add(Path.Combine(dir, "x.txt"));
			ctrl.ZipFile.Add();
			using (var zip = Ionic.Zip.ZipFile.Read(Path.Combine(dir, "x.zip")))	// read back with DotNetZip itself
			using (var text = new StreamReader(zip["x.txt"].OpenReader()))
				Assert.Equal("Hallo", text.ReadToEnd());
		}
	}
}
