// Stand-in for the X# runtime: XSharp.Core.Functions (strings, low-level files, binary conversions, SET functions).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using XSharp.Internal;

namespace XSharp.Core
{
	public static unsafe partial class Functions
	{
		public static readonly IntPtr F_ERROR = new IntPtr(-1);
		public const int FO_READ = 0, FO_WRITE = 1, FO_READWRITE = 2, FO_COMPAT = 0, FO_EXCLUSIVE = 0x10, FO_DENYWRITE = 0x20, FO_DENYREAD = 0x30, FO_DENYNONE = 0x40, FO_SHARED = 0x40;
		public const int FS_SET = 0, FS_RELATIVE = 1, FS_END = 2;
		public const int FC_NORMAL = 0, FC_READONLY = 1, FC_HIDDEN = 2, FC_SYSTEM = 4, FC_ARCHIVED = 32;

		// ================= strings =================
		public static string AllTrim(string c) => c == null ? "" : c.Trim(' ', '\t', '\0');
		public static string Trim(string c) => c == null ? "" : c.TrimEnd(' ', '\t', '\0');
		public static string RTrim(string c) => Trim(c);
		public static string LTrim(string c) => c == null ? "" : c.TrimStart(' ', '\t', '\0');
		public static string Upper(string c) => c?.ToUpper() ?? "";
		public static string UpperA(ref string c) { c = Upper(c); return c; }
		public static string Lower(string c) => c?.ToLower() ?? "";
		public static uint SLen(string c) => (uint)(c?.Length ?? 0);
		public static string Space(int n) => n <= 0 ? "" : new string(' ', n);
		public static string Space(uint n) => Space((int)n);
		public static string Buffer(uint n) => new string('\0', (int)n);
		public static string Buffer(int n) => n <= 0 ? "" : new string('\0', n);

		public static string Left(string c, uint n) => c == null ? "" : n >= c.Length ? c : c.Substring(0, (int)n);
		public static string Left(string c, int n) => n <= 0 ? "" : Left(c, (uint)n);
		public static string Right(string c, uint n) => c == null ? "" : n >= c.Length ? c : c.Substring(c.Length - (int)n);
		public static string Right(string c, int n) => n <= 0 ? "" : Right(c, (uint)n);

		/// <summary>Rest of the string from the 1-based position.</summary>
		public static string SubStr2(string c, uint start)
		{
			if (c == null || start == 0 && c.Length == 0) return "";
			int s = (int)Math.Max(start, 1u) - 1;
			return s >= c.Length ? "" : c.Substring(s);
		}
		public static string SubStr2(string c, int start) => SubStr2(c, (uint)Math.Max(start, 0));

		/// <summary>Part of the string from the 1-based position with the given length.</summary>
		public static string SubStr3(string c, uint start, uint len)
		{
			if (c == null) return "";
			int s = (int)Math.Max(start, 1u) - 1;
			if (s >= c.Length) return "";
			return c.Substring(s, (int)Math.Min(len, (uint)(c.Length - s)));
		}
		public static string SubStr3(string c, int start, int len) => len <= 0 ? "" : SubStr3(c, (uint)Math.Max(start, 0), (uint)len);
		public static string SubStr3(string c, uint start, int len) => len <= 0 ? "" : SubStr3(c, start, (uint)len);

		/// <summary>1-based position of the search text (0 = not found).</summary>
		public static uint At(string search, string target) => string.IsNullOrEmpty(search) || target == null ? 0u : (uint)(target.IndexOf(search, StringComparison.Ordinal) + 1);
		public static uint At2(string search, string target) => At(search, target);
		/// <summary>Like At, searching after the given number of characters.</summary>
		public static uint At3(string search, string target, uint offset)
		{
			if (string.IsNullOrEmpty(search) || target == null || offset >= target.Length) return 0;
			return (uint)(target.IndexOf(search, (int)offset, StringComparison.Ordinal) + 1);
		}
		public static uint At3(string search, string target, int offset) => At3(search, target, (uint)Math.Max(offset, 0));
		public static uint RAt(string search, string target) => string.IsNullOrEmpty(search) || target == null ? 0u : (uint)(target.LastIndexOf(search, StringComparison.Ordinal) + 1);
		public static uint RAt(string search, __Usual target) => RAt(search, target.IsString ? (string)target : "");
		public static uint RAt2(string search, string target) => RAt(search, target);
		public static bool Instr(string search, string target) => At(search, target) > 0;
		public static uint Occurs(string search, string target) => Occurs2(search, target);
		public static uint Occurs2(string search, string target)
		{
			if (string.IsNullOrEmpty(search) || target == null) return 0;
			uint n = 0; int p = 0;
			while ((p = target.IndexOf(search, p, StringComparison.Ordinal)) >= 0) { n++; p += search.Length; }
			return n;
		}

		public static string CharPos(string c, uint pos) => c == null || pos < 1 || pos > c.Length ? "" : c[(int)pos - 1].ToString();
		public static string CharPos(string c, int pos) => pos < 1 ? "" : CharPos(c, (uint)pos);
		public static string Stuff(string c, uint start, uint del, string insert)
		{
			c = c ?? ""; int s = (int)Math.Min(Math.Max(start, 1u) - 1, (uint)c.Length);
			int d = (int)Math.Min(del, (uint)(c.Length - s));
			return c.Substring(0, s) + (insert ?? "") + c.Substring(s + d);
		}
		public static string Stuff(string c, uint start, int del, string insert) => Stuff(c, start, (uint)Math.Max(del, 0), insert);

		public static uint Asc(string c) => string.IsNullOrEmpty(c) ? 0u : Ansi.ToByte(c[0]);
		public static string Chr(uint n) => Ansi.ToChar((byte)(n & 0xFF)).ToString();
		public static string Chr(int n) => Chr((uint)n);
		public static bool IsDigit(string c) => !string.IsNullOrEmpty(c) && char.IsDigit(c[0]);
		public static bool IsAlNum(string c) => !string.IsNullOrEmpty(c) && char.IsLetterOrDigit(c[0]);
		public static string Proper(string c)
		{
			if (string.IsNullOrEmpty(c)) return c ?? "";
			var sb = new StringBuilder(c.Length); bool start = true;
			foreach (char ch in c) { sb.Append(start ? char.ToUpper(ch) : char.ToLower(ch)); start = !char.IsLetterOrDigit(ch); }
			return sb.ToString();
		}
		/// <summary>
		/// In this stub the conversion always goes between the fixed code pages 1252 and 850,
		/// unlike X#, which uses the ANSI and OEM code pages of the Windows system; if a conversion
		/// throws, the text comes back unchanged.
		/// </summary>
		public static string Ansi2Oem(string c) => Recode(c, 1252, 850);
		public static string Oem2Ansi(string c) => Recode(c, 850, 1252);
		private static string Recode(string c, int from, int to)
		{
			try
			{
				byte[] b = Ansi.GetBytes(c);
				string text = Encoding.GetEncoding(from).GetString(b);
				return Ansi.GetString(Encoding.GetEncoding(to).GetBytes(text), text.Length);
			}
			catch (Exception) { return c; }
		}
		public static string Hex2C(string c)
		{
			var sb = new StringBuilder();
			for (int i = 0; i + 1 < (c ?? "").Length; i += 2) sb.Append(Ansi.ToChar(Convert.ToByte(c.Substring(i, 2), 16)));
			return sb.ToString();
		}

		// ================= binary conversions =================
		public static string L2Bin(int n) => Ansi.GetString(BitConverter.GetBytes(n), 4);
		public static int Bin2L(string c) => BitConverter.ToInt32(Ansi.GetBytes((c ?? "").PadRight(4, '\0')), 0);
		public static string DW2Bin(uint n) => Ansi.GetString(BitConverter.GetBytes(n), 4);
		public static uint Bin2DW(string c) => BitConverter.ToUInt32(Ansi.GetBytes((c ?? "").PadRight(4, '\0')), 0);
		public static ushort LoWord(uint n) => (ushort)(n & 0xFFFF);
		public static ushort HiWord(uint n) => (ushort)(n >> 16);
		public static byte LoByte(ushort n) => (byte)(n & 0xFF);
		public static byte HiByte(ushort n) => (byte)(n >> 8);
		public static int MakeLong(ushort lo, ushort hi) => (int)((uint)lo | ((uint)hi << 16));
		public static uint RGB(byte r, byte g, byte b) => (uint)(r | (g << 8) | (b << 16));

		public static int EncodeBase64(IntPtr hSource, IntPtr hTarget)
		{
			Stream s = FGetStream(hSource), t = FGetStream(hTarget);
			if (s == null || t == null) return 0;
			var ms = new MemoryStream(); s.CopyTo(ms);
			string b64 = Convert.ToBase64String(ms.ToArray(), Base64FormattingOptions.InsertLineBreaks);
			byte[] o = Encoding.ASCII.GetBytes(b64); t.Write(o, 0, o.Length);
			return o.Length;
		}

		public static int DecodeBase64(string cText, IntPtr hTarget)
		{
			Stream t = FGetStream(hTarget);
			if (t == null) return 0;
			byte[] b = Convert.FromBase64String(new string((cText ?? "").Where(ch => !char.IsWhiteSpace(ch)).ToArray()));
			t.Write(b, 0, b.Length);
			return b.Length;
		}

		// ================= time =================
		public static string Time() => DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
		public static string Time24() => Time();
		public static double Seconds() => Math.Round(DateTime.Now.TimeOfDay.TotalSeconds, 2);

		// ================= SET functions =================
		public static bool SetDeleted() => RuntimeState.Get(Set.Deleted, false);
		public static bool SetDeleted(bool l) => (bool)RuntimeState.SetValue(Set.Deleted, l);
		public static bool SetExclusive(bool l) => (bool)RuntimeState.SetValue(Set.Exclusive, l);
		public static bool SetAnsi(bool l) => (bool)RuntimeState.SetValue(Set.Ansi, l);
		public static bool SetCentury(bool l) => (bool)RuntimeState.SetValue(Set.Century, l);
		public static bool SetFixed(bool l) => (bool)RuntimeState.SetValue(Set.Fixed, l);
		public static uint SetDecimal(uint n) => (uint)(int)RuntimeState.SetValue(Set.Decimals, (int)n);
		public static uint SetDecimalSep(uint n) => (uint)(int)RuntimeState.SetValue(Set.DecimalSep, (int)n);
		public static uint SetThousandSep(uint n) => (uint)(int)RuntimeState.SetValue(Set.ThousandSep, (int)n);
		public static string SetDateFormat(string c) => (string)RuntimeState.SetValue(Set.DateFormat, (c ?? "").ToUpperInvariant());
		public static string SetCollation(string c) => (string)RuntimeState.SetValue(Set.Collation, (c ?? "").ToUpperInvariant());
		public static string SetInternational(string c) => (string)RuntimeState.SetValue(Set.International, (c ?? "").ToUpperInvariant());

		/// <summary>Country date formats of SetDateCountry (1 American … 7 Japanese …).</summary>
		public static uint SetDateCountry(uint n)
		{
			string[] formats = { "MM/DD/YY", "MM/DD/YY", "YY.MM.DD", "DD/MM/YY", "DD/MM/YY", "DD.MM.YY", "DD-MM-YY", "YY/MM/DD", "MM-DD-YY" };
			object old = RuntimeState.SetValue(Set.DateCountry, (int)n);
			if (n >= 1 && n < formats.Length) RuntimeState.SetValue(Set.DateFormat, formats[n]);
			return (uint)(int)old;
		}

		/// <summary>
		/// In this stub the argument is ignored and FALSE is always returned, unlike X#, where
		/// NetErr with a value sets the network error flag that a later NetErr() reports.
		/// </summary>
		public static bool NetErr(bool l) => false;
		public static string ProcName(int level) => new System.Diagnostics.StackFrame(level + 1).GetMethod()?.Name?.ToUpperInvariant() ?? "";
		public static void _DebOut32(string c) => System.Diagnostics.Debug.WriteLine(c);
		public static void _Quit() => Environment.Exit(0);
		public static string DosErrString(uint n) => new System.ComponentModel.Win32Exception((int)n).Message;
		/// <summary>
		/// In this stub any error number gives only "Error " followed by the number, unlike X#,
		/// which returns the message text that belongs to that error code.
		/// </summary>
		public static string ErrString(uint n) => "Error " + n;
		public static string WorkDir() { string d = AppDomain.CurrentDomain.BaseDirectory; return d.EndsWith(Path.DirectorySeparatorChar.ToString()) ? d : d + Path.DirectorySeparatorChar; }

		// ================= files by name =================
		public static bool File(string c)
		{
			if (string.IsNullOrEmpty(c)) return false;
			if (c.IndexOfAny(new[] { '*', '?' }) >= 0) return FFCount(c) > 0;
			return System.IO.File.Exists(c) || System.IO.Directory.Exists(c);
		}

		public static bool FErase(string c)
		{
			if (!System.IO.File.Exists(c) && !System.IO.Directory.Exists(c)) { lastError = 2; return false; }	// as X#: no such file, FALSE and FError() 2
			try { System.IO.File.Delete(c); lastError = System.IO.File.Exists(c) ? 5u : 0u; return lastError == 0; }
			catch (Exception e) { lastError = ErrorOf(e); return false; }
		}

		/// <summary>Renames a file; a backslash in either name is a separator, as on Windows.</summary>
		public static bool FRename(string oldName, string newName)
		{
			try { System.IO.File.Move(oldName.Replace('\\', Path.DirectorySeparatorChar), newName.Replace('\\', Path.DirectorySeparatorChar)); lastError = 0; return true; }
			catch (Exception e) { lastError = ErrorOf(e); return false; }
		}

		public static int DirMake(string c)
		{
			try { System.IO.Directory.CreateDirectory(c); return 0; }
			catch (Exception e) { return (int)ErrorOf(e); }
		}

		public static long DiskFree(string c)
		{
			try { return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(string.IsNullOrEmpty(c) ? "." : c))).AvailableFreeSpace; }
			catch (Exception) { return 0; }
		}

		public static string MemoRead(string c)
		{
			try { byte[] b = System.IO.File.ReadAllBytes(c); lastError = 0; return Ansi.GetString(b, b.Length); }
			catch (Exception e) { lastError = ErrorOf(e); return ""; }
		}

		private static List<FileSystemInfo> found = new List<FileSystemInfo>();
		private static int foundPos;

		internal static List<FileSystemInfo> Matches(string pattern, bool withDirs)
		{
			string dir = Path.GetDirectoryName(pattern);
			if (string.IsNullOrEmpty(dir)) dir = ".";
			string mask = Path.GetFileName(pattern);
			if (string.IsNullOrEmpty(mask)) mask = "*";
			var r = new List<FileSystemInfo>();
			if (!System.IO.Directory.Exists(dir)) return r;
			var di = new DirectoryInfo(dir);
			foreach (var f in di.GetFiles(mask)) r.Add(f);
			if (withDirs) foreach (var d in di.GetDirectories(mask)) r.Add(d);
			return r;
		}

		public static uint FFCount(string pattern) => (uint)Matches(pattern, false).Count;
		/// <summary>Finds the first entry of the pattern: the files, and the folders too when the attributes hold FA_DIRECTORY (16).</summary>
		public static bool FFirst(string pattern, uint attr = 0)
		{
			found = Matches(pattern, (attr & 16) != 0); foundPos = 0;
			return found.Count > 0;
		}
		public static bool FNext() { if (foundPos + 1 < found.Count) { foundPos++; return true; } return false; }
		public static uint FSize() => foundPos < found.Count && found[foundPos] is FileInfo f ? (uint)f.Length : 0u;
		public static string FName() => foundPos < found.Count ? found[foundPos].Name : "";

		// ================= low-level files =================
		private class OpenFile { public FileStream Stream; public string Name; }
		private static readonly Dictionary<long, OpenFile> files = new Dictionary<long, OpenFile>();
		private static long nextHandle = 0x1000;
		[ThreadStatic] private static uint lastError;

		internal static uint ErrorOf(Exception e)
		{
			switch (e)
			{
				case FileNotFoundException _: return 2;
				case DirectoryNotFoundException _: return 3;
				case UnauthorizedAccessException _: return 5;
				case IOException io when (io.HResult & 0xFFFF) == 32 || io.Message.IndexOf("sharing", StringComparison.OrdinalIgnoreCase) >= 0: return 32;
				case IOException io2: return (uint)(io2.HResult & 0xFFFF) == 0 ? 29u : (uint)(io2.HResult & 0xFFFF);
				default: return 29;
			}
		}

		/// <summary>The stream behind a file handle of FOpen/FCreate (null for an unknown handle).</summary>
		public static FileStream FGetStream(IntPtr hFile) { lock (files) return files.TryGetValue((long)hFile, out OpenFile f) ? f.Stream : null; }
		/// <summary>The full name of the file behind a handle of FOpen/FCreate ("" for an unknown handle).</summary>
		public static string FGetFileName(IntPtr hFile) { lock (files) return files.TryGetValue((long)hFile, out OpenFile f) ? f.Name : ""; }

		private static IntPtr Register(FileStream fs, string name)
		{
			lock (files) { long h = nextHandle++; files[h] = new OpenFile { Stream = fs, Name = name }; lastError = 0; return new IntPtr(h); }
		}

		private static FileStream S(IntPtr h)
		{
			FileStream fs = FGetStream(h);
			lastError = fs == null ? 6u : 0u;
			return fs;
		}

		/// <summary>Opens a file: mode bits 0 read, 1 write, 2 read/write; 0x10 exclusive, 0x20 deny write, 0x30 deny read, 0x40 shared.</summary>
		public static IntPtr FOpen2(string name, uint mode)
		{
			FileAccess acc = (mode & 3) == 1 ? FileAccess.Write : (mode & 3) == 2 ? FileAccess.ReadWrite : FileAccess.Read;
			FileShare share;
			switch (mode & 0x70)
			{
				case 0x10: share = FileShare.None; break;
				case 0x20: share = FileShare.Read; break;
				case 0x30: share = FileShare.Write; break;
				default: share = FileShare.ReadWrite; break;
			}
			try { return Register(new FileStream(name, FileMode.Open, acc, share), Path.GetFullPath(name)); }
			catch (Exception e) { lastError = ErrorOf(e); return F_ERROR; }
		}
		public static IntPtr FOpen(string name) => FOpen2(name, 0);
		public static IntPtr FOpen(string name, uint mode) => FOpen2(name, mode);
		public static IntPtr FOpen(string name, int mode) => FOpen2(name, (uint)mode);

		public static IntPtr FCreate2(string name, uint attr)
		{
			try
			{
				// In this stub the attribute argument is ignored, so the file always gets the
				// default attributes of the file system, unlike X#, which applies FC_READONLY,
				// FC_HIDDEN and the other FC_ values to the new file.
				var fs = new FileStream(name, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
				return Register(fs, Path.GetFullPath(name));
			}
			catch (Exception e) { lastError = ErrorOf(e); return F_ERROR; }
		}
		public static IntPtr FCreate(string name) => FCreate2(name, 0);
		public static IntPtr FCreate(string name, uint attr) => FCreate2(name, attr);

		public static bool FClose(IntPtr h)
		{
			OpenFile f;
			lock (files) { if (!files.TryGetValue((long)h, out f)) { lastError = 6; return false; } files.Remove((long)h); }
			f.Stream.Dispose(); lastError = 0; return true;
		}

		public static uint FError() => lastError;
		public static void FCommit(IntPtr h) { S(h)?.Flush(true); }
		public static bool FEof(IntPtr h) { var s = S(h); return s == null || s.Position >= s.Length; }
		public static long FTell(IntPtr h) => S(h)?.Position ?? -1;
		public static void FRewind(IntPtr h) { var s = S(h); if (s != null) s.Position = 0; }

		/// <summary>Moves the file pointer (origin 0 start, 1 current, 2 end); returns the new position.</summary>
		public static int FSeek3(IntPtr h, int offset, uint origin)
		{
			var s = S(h); if (s == null) return -1;
			try { return (int)s.Seek(offset, origin == 1 ? SeekOrigin.Current : origin == 2 ? SeekOrigin.End : SeekOrigin.Begin); }
			catch (Exception e) { lastError = ErrorOf(e); return -1; }
		}

		internal static uint ReadBytes(IntPtr h, byte* p, uint count)
		{
			var s = S(h); if (s == null || count == 0) return 0;
			byte[] b = new byte[count];
			int n = 0, r;
			while (n < count && (r = s.Read(b, n, (int)count - n)) > 0) n += r;
			for (int i = 0; i < n; i++) p[i] = b[i];
			return (uint)n;
		}

		internal static uint WriteBytes(IntPtr h, byte[] b, int count)
		{
			var s = S(h); if (s == null) return 0;
			try { s.Write(b, 0, count); return (uint)count; }
			catch (Exception e) { lastError = ErrorOf(e); return 0; }
		}

		public static string FReadStr(IntPtr h, uint count)
		{
			var s = S(h); if (s == null) return "";
			byte[] b = new byte[count]; int n = 0, r;
			while (n < count && (r = s.Read(b, n, (int)count - n)) > 0) n += r;
			return Ansi.GetString(b, n);
		}

		public static uint FRead(IntPtr h, ref string buffer, uint count)
		{
			buffer = FReadStr(h, count);
			return (uint)buffer.Length;
		}

		/// <summary>Reads one line (up to CR/LF or the maximum length) and places the pointer after the line end.</summary>
		public static string FReadLine2(IntPtr h, uint max)
		{
			var s = S(h); if (s == null) return "";
			var sb = new StringBuilder(); int c;
			if (max == 0) max = 256;
			while (sb.Length < max && (c = s.ReadByte()) >= 0)
			{
				if (c == 13) { int nx = s.ReadByte(); if (nx != 10 && nx >= 0) s.Position--; break; }
				if (c == 10) break;
				sb.Append(Ansi.ToChar((byte)c));
			}
			return sb.ToString();
		}
		public static string FReadLine(IntPtr h, uint max = 256) => FReadLine2(h, max);

		public static uint FWrite(IntPtr h, string c) => FWrite(h, c, SLen(c));
		public static uint FWrite(IntPtr h, string c, uint count)
		{
			byte[] b = Ansi.GetBytes(c);
			return WriteBytes(h, b, (int)Math.Min(count, (uint)b.Length));
		}
		public static uint FWrite(IntPtr h, string c, __Usual count) => count.IsNil ? FWrite(h, c) : FWrite(h, c, (uint)count);
		public static uint FWriteLine(IntPtr h, string c) => FWrite(h, (c ?? "") + "\r\n");
		public static uint FWriteLine3(IntPtr h, string c, uint count) => FWrite(h, Left(c ?? "", count) + "\r\n");
	}
}
