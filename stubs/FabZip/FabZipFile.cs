// Stand-in for FabZip's engine FabZipFile: zips and unzips the named files with DotNetZip (Ionic.Zip) and reports progress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FabTools;
using Ionic.Zip;
using XSharp;

namespace FabZip
{
	/// <summary>Options of Add(): DirNames keeps each file's folder path in the archive.</summary>
	public class FabZipAddOptions
	{
		public bool DirNames;
	}

	/// <summary>Options of Extract(): OverWrite replaces existing files, DirNames recreates the stored folders.</summary>
	public class FabZipExtractOptions
	{
		public bool OverWrite;
		public bool DirNames;
	}

	/// <summary>
	/// The archive FileName. Add() puts the files, folders or patterns in FilesArg into it (creating or
	/// updating it); Extract() writes the entries named in FilesArg (all when it is empty) below ExtractDir.
	/// Before each the owner hears OnFabOperationSize(files, bytes), after Add OnFabZipDirUpdate();
	/// DotNetZip's progress events are handed on through SaveProgress and ExtractProgress.
	/// </summary>
	public class FabZipFile
	{
		private readonly object oOwner;

		public FabZipFile(object oOwner)
		{
			this.oOwner = oOwner;
		}

		public string FileName { get; set; } = "";
		public string ExtractDir { get; set; } = "";
		public List<string> FilesArg { get; } = new List<string>();
		public FabZipAddOptions AddOptions { get; } = new FabZipAddOptions();
		public FabZipExtractOptions ExtractOptions { get; } = new FabZipExtractOptions();

		public event EventHandler<SaveProgressEventArgs> SaveProgress;
		public event EventHandler<ExtractProgressEventArgs> ExtractProgress;

		/// <summary>The entries (Ionic.Zip.ZipEntry, with FileName, UncompressedSize…) of the archive; empty when there is none.</summary>
		public FabArray Contents
		{
			get
			{
				var a = new FabArray();
				if (!HasArchive())
					return a;
				using (ZipFile zip = ZipFile.Read(FileName))
				{
					foreach (ZipEntry e in zip.Entries)
						a.Add(new __Usual((object)e));
				}
				return a;
			}
		}

		public void Add()
		{
			var aFiles = new List<string>();
			foreach (string cArg in FilesArg)
				aFiles.AddRange(Expand(cArg));
			ReflectionLib.InvokeMethod(oOwner, "OnFabOperationSize", new object[] { (long)aFiles.Count, aFiles.Sum(f => new FileInfo(f).Length) });
			using (ZipFile zip = HasArchive() ? ZipFile.Read(FileName) : new ZipFile())
			{
				foreach (string cFile in aFiles)
					zip.UpdateFile(cFile, AddOptions.DirNames ? ArchiveDir(cFile) : "");
				zip.SaveProgress += (s, e) => SaveProgress?.Invoke(this, e);
				zip.Save(FileName);
			}
			ReflectionLib.InvokeMethod(oOwner, "OnFabZipDirUpdate", new object[0]);
		}

		public void Extract()
		{
			using (ZipFile zip = ZipFile.Read(FileName))
			{
				List<Regex> aSpec = FilesArg.Select(Pattern).ToList();
				List<ZipEntry> aEntries = zip.Entries.Where(e => !e.IsDirectory && (aSpec.Count == 0 || aSpec.Any(r => r.IsMatch(e.FileName)))).ToList();
				ReflectionLib.InvokeMethod(oOwner, "OnFabOperationSize", new object[] { (long)aEntries.Count, aEntries.Sum(e => e.UncompressedSize) });
				zip.FlattenFoldersOnExtract = !ExtractOptions.DirNames;
				zip.ExtractProgress += (s, e) => ExtractProgress?.Invoke(this, e);
				string cDir = string.IsNullOrEmpty(ExtractDir) ? Directory.GetCurrentDirectory() : ExtractDir;
				foreach (ZipEntry e in aEntries)
					e.Extract(cDir, ExtractOptions.OverWrite ? ExtractExistingFileAction.OverwriteSilently : ExtractExistingFileAction.DoNotOverwrite);
			}
		}

		private bool HasArchive() => !string.IsNullOrEmpty(FileName) && File.Exists(FileName) && new FileInfo(FileName).Length > 0;

		/// <summary>A file, every file below a folder, or the files matching a pattern like "dir\*.dbf".</summary>
		private static IEnumerable<string> Expand(string cArg)
		{
			if (Directory.Exists(cArg))
				return Directory.GetFiles(cArg, "*", SearchOption.AllDirectories);
			string cName = Path.GetFileName(cArg);
			if (cName.IndexOfAny(new[] { '*', '?' }) >= 0)
			{
				string cDir = Path.GetDirectoryName(cArg);
				cDir = string.IsNullOrEmpty(cDir) ? "." : cDir;
				return Directory.Exists(cDir) ? Directory.GetFiles(cDir, cName) : new string[0];
			}
			if (!File.Exists(cArg))
				throw new FileNotFoundException("FabZip: file not found", cArg);
			return new[] { cArg };
		}

		/// <summary>The folder of a file as stored in the archive: its path without drive or root.</summary>
		private static string ArchiveDir(string cFile)
		{
			string cDir = Path.GetDirectoryName(Path.GetFullPath(cFile)) ?? "";
			return cDir.Substring(Path.GetPathRoot(cDir).Length);
		}

		/// <summary>An entry name or pattern (either slash, no regard to case) as a match for entry names.</summary>
		private static Regex Pattern(string cSpec)
		{
			string c = Regex.Escape(cSpec.Replace('\\', '/')).Replace(@"\*", ".*").Replace(@"\?", ".");
			return new Regex("^" + c + "$", RegexOptions.IgnoreCase);
		}
	}
}
