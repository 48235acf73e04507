// Stand-in for the VO Win32 API library: calls that mean something on this machine (temp files, file times, paths, processes, macros) done for real.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using XSharp;

namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		[ThreadStatic] private static uint lastError;

		private static uint CopyPath(__Psz buffer, uint size, string text)
		{
			// returns the length copied, or the size needed (with the zero) when the buffer is too small
			byte[] bytes = IniEncoding.GetBytes(text ?? "");
			if (buffer.IsNull || bytes.Length + 1 > size) return (uint)bytes.Length + 1;
			byte* b = (byte*)buffer.Address;
			for (int i = 0; i < bytes.Length; i++) b[i] = bytes[i];
			b[bytes.Length] = 0;
			return (uint)bytes.Length;
		}

		private static string WithSlash(string dir) => dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;

		// ---- init and exit procedures the start-up module calls ----
		/// <summary>Init procedure: the Windows directory (home of WIN.INI) exists.</summary>
		public static void __n9f7b49565799606c48825301() { try { Directory.CreateDirectory(WindowsDirectory); } catch (Exception) { } }
		/// <summary>Exit procedure: processes and Internet handles still held are released.</summary>
		public static void __n8d3551ed425ab232d0c4330b()
		{
			lock (processes) { foreach (Process p in processes.Values) p.Dispose(); processes.Clear(); }
			lock (netHandles) { foreach (NetHandle n in netHandles.Values) n.Body?.Dispose(); netHandles.Clear(); }
		}

		// ---- macros ----
		public static uint MAKEWPARAM(ushort wLow, ushort wHigh) => (uint)wLow | ((uint)wHigh << 16);
		public static uint MAKEWPARAM(int wLow, int wHigh) => MAKEWPARAM((ushort)wLow, (ushort)wHigh);
		public static byte GetRValue(uint rgb) => (byte)(rgb & 0xFF);
		public static byte GetGValue(uint rgb) => (byte)((rgb >> 8) & 0xFF);
		public static byte GetBValue(uint rgb) => (byte)((rgb >> 16) & 0xFF);
		public static uint INDEXTOOVERLAYMASK(ushort i) => (uint)i << 8;
		public static uint INDEXTOSTATEIMAGEMASK(ushort i) => (uint)i << 12;
		public static ushort PRIMARYLANGID(ushort lgid) => (ushort)(lgid & 0x3FF);

		/// <summary>number * numerator / denominator with a 64-bit intermediate, rounded half away from zero; -1 when denominator is 0.</summary>
		public static int MulDiv(int nNumber, int nNumerator, int nDenominator)
		{
			if (nDenominator == 0) return -1;
			long p = (long)nNumber * nNumerator;
			long q = nDenominator;
			bool neg = (p < 0) != (q < 0);
			p = Math.Abs(p); q = Math.Abs(q);
			long r = (p + q / 2) / q;
			if (r > int.MaxValue) return -1;
			return (int)(neg ? -r : r);
		}

		// ---- time, threads, errors ----
		public static uint GetTickCount() => (uint)Environment.TickCount;
		public static void Sleep(uint dwMilliseconds) => Thread.Sleep((int)Math.Min(dwMilliseconds, int.MaxValue));
		public static uint GetLastError() => lastError;
		public static uint GetCurrentThreadId() => (uint)Thread.CurrentThread.ManagedThreadId;

		/// <summary>The user's language: 0x0407 (German) unless the culture says otherwise.</summary>
		public static ushort GetUserDefaultLangID()
		{
			int lcid = System.Globalization.CultureInfo.CurrentCulture.LCID;
			return lcid == 0x7F || lcid == 0 || lcid == 0x1000 ? (ushort)0x0407 : (ushort)lcid;
		}

		/// <summary>Reports Windows 7 (6.1, NT platform): the version the code's feature checks expect.</summary>
		public static bool GetVersionEx(VO._WINOSVERSIONINFO* info)
		{
			if (info == null) return false;
			info->dwMajorVersion = 6; info->dwMinorVersion = 1; info->dwBuildNumber = 7601; info->dwPlatformId = 2;
			return true;
		}

		// ---- directories and paths ----
		public static uint GetTempPath(uint nBufferLength, __Psz lpBuffer) => CopyPath(lpBuffer, nBufferLength, WithSlash(Path.GetTempPath()));

		public static uint GetWindowsDirectory(__Psz lpBuffer, uint uSize) => CopyPath(lpBuffer, uSize, Directory.CreateDirectory(WindowsDirectory).FullName);
		public static uint GetSystemDirectory(__Psz lpBuffer, uint uSize) => CopyPath(lpBuffer, uSize, Directory.CreateDirectory(Path.Combine(WindowsDirectory, "system32")).FullName);

		/// <summary>Creates the file "&lt;path&gt;&lt;first 3 chars of prefix&gt;&lt;hex&gt;.TMP" (uUnique 0: a new unique empty file) and returns the number used.</summary>
		public static uint GetTempFileName(__Psz lpPathName, __Psz lpPrefixString, uint uUnique, __Psz lpTempFileName)
		{
			string dir = S(lpPathName);
			if (string.IsNullOrEmpty(dir)) dir = ".";
			string prefix = S(lpPrefixString) ?? "";
			if (prefix.Length > 3) prefix = prefix.Substring(0, 3);
			if (!Directory.Exists(dir)) { lastError = 267; return 0; }
			uint n = uUnique != 0 ? uUnique & 0xFFFF : (uint)(Environment.TickCount & 0xFFFF);
			for (int tries = 0; tries < 0x10000; tries++)
			{
				if (n == 0) n = 1;
				string name = Path.Combine(dir, prefix + n.ToString("X") + ".TMP");
				if (uUnique != 0) { CopyPath(lpTempFileName, 260, name); return n; }
				try
				{
					using (new FileStream(name, FileMode.CreateNew)) { }
					CopyPath(lpTempFileName, 260, name);
					return n;
				}
				catch (IOException) { n = (n + 1) & 0xFFFF; }
			}
			lastError = 80;
			return 0;
		}
		public static uint GetTempFileName(__Psz lpPathName, string lpPrefixString, uint uUnique, __Psz lpTempFileName)
			=> GetTempFileName(lpPathName, new __Psz(lpPrefixString), uUnique, lpTempFileName);

		public static uint GetFullPathName(__Psz lpFileName, uint nBufferLength, __Psz lpBuffer, void* lpFilePart)
		{
			string full = Path.GetFullPath(S(lpFileName) ?? ".");
			uint n = CopyPath(lpBuffer, nBufferLength, full);
			if (lpFilePart != null && n < nBufferLength)
				*(IntPtr*)lpFilePart = lpBuffer.Address + IniEncoding.GetByteCount(full) - IniEncoding.GetByteCount(Path.GetFileName(full));
			return n;
		}
		public static uint GetFullPathName(__Psz lpFileName, int nBufferLength, __Psz lpBuffer, void* lpFilePart) => GetFullPathName(lpFileName, (uint)nBufferLength, lpBuffer, lpFilePart);

		/// <summary>There are no 8.3 names here: the short name is the long name.</summary>
		public static uint GetShortPathName(void* lpszLongPath, __Psz lpszShortPath, uint cchBuffer) => CopyPath(lpszShortPath, cchBuffer, new __Psz(lpszLongPath).ToString());

		public static uint GetModuleFileName(void* hModule, __Psz lpFilename, int nSize)
		{
			string name = System.Reflection.Assembly.GetEntryAssembly()?.Location ?? Process.GetCurrentProcess().MainModule.FileName;
			uint n = CopyPath(lpFilename, (uint)nSize, name);
			return n >= nSize ? (uint)nSize : n;
		}

		/// <summary>DRIVE_FIXED (3) for an existing root or directory, DRIVE_NO_ROOT_DIR (1) otherwise.</summary>
		public static uint GetDriveType(__Psz lpRootPathName)
		{
			string root = S(lpRootPathName);
			if (string.IsNullOrEmpty(root)) return 3;
			if (root.Length >= 2 && root[1] == ':') return 3;
			return Directory.Exists(root) ? 3u : 1u;
		}

		// ---- files ----
		public static bool DeleteFile(__Psz lpFileName)
		{
			string name = S(lpFileName);
			if (string.IsNullOrEmpty(name) || !File.Exists(name)) { lastError = 2; return false; }
			try { File.Delete(name); return true; } catch (Exception) { lastError = 5; return false; }
		}

		/// <summary>Read-only (1), hidden (2), system (4), archive (0x20), normal (0x80) as far as the file system keeps them.</summary>
		public static bool SetFileAttributes(__Psz lpFileName, uint dwFileAttributes)
		{
			string name = S(lpFileName);
			if (string.IsNullOrEmpty(name) || !(File.Exists(name) || Directory.Exists(name))) { lastError = 2; return false; }
			try { File.SetAttributes(name, dwFileAttributes == 0 ? FileAttributes.Normal : (FileAttributes)dwFileAttributes); return true; }
			catch (Exception) { lastError = 5; return false; }
		}

		private static string HandleFile(void* hFile) => XSharp.Core.Functions.FGetFileName((IntPtr)hFile);

		private static void ToFileTime(DateTime t, VO._WINFILETIME* ft)
		{
			if (ft == null) return;
			long v = t.ToFileTimeUtc();
			ft->dwLowDateTime = (uint)(v & 0xFFFFFFFF);
			ft->dwHighDateTime = (uint)(v >> 32);
		}

		private static DateTime FromFileTime(VO._WINFILETIME* ft) => DateTime.FromFileTimeUtc(((long)ft->dwHighDateTime << 32) | ft->dwLowDateTime);

		/// <summary>Creation, last access and last write time (UTC FILETIME) of the file behind an FOpen/FCreate handle.</summary>
		public static bool GetFileTime(void* hFile, VO._WINFILETIME* lpCreationTime, VO._WINFILETIME* lpLastAccessTime, VO._WINFILETIME* lpLastWriteTime)
		{
			string name = HandleFile(hFile);
			if (string.IsNullOrEmpty(name)) { lastError = 6; return false; }
			var fi = new FileInfo(name);
			ToFileTime(fi.CreationTimeUtc, lpCreationTime);
			ToFileTime(fi.LastAccessTimeUtc, lpLastAccessTime);
			ToFileTime(fi.LastWriteTimeUtc, lpLastWriteTime);
			return true;
		}

		public static bool SetFileTime(void* hFile, VO._WINFILETIME* lpCreationTime, VO._WINFILETIME* lpLastAccessTime, VO._WINFILETIME* lpLastWriteTime)
		{
			string name = HandleFile(hFile);
			if (string.IsNullOrEmpty(name)) { lastError = 6; return false; }
			try
			{
				XSharp.Core.Functions.FGetStream((IntPtr)hFile)?.Flush();
				if (lpCreationTime != null) File.SetCreationTimeUtc(name, FromFileTime(lpCreationTime));
				if (lpLastAccessTime != null) File.SetLastAccessTimeUtc(name, FromFileTime(lpLastAccessTime));
				if (lpLastWriteTime != null) File.SetLastWriteTimeUtc(name, FromFileTime(lpLastWriteTime));
				return true;
			}
			catch (Exception) { lastError = 5; return false; }
		}

		// ---- processes and the shell ----
		private static readonly Dictionary<long, Process> processes = new Dictionary<long, Process>();
		private static long nextProcessHandle = 0x7000;

		private static string[] SplitCommandLine(string cmd)
		{
			cmd = (cmd ?? "").Trim();
			if (cmd.StartsWith("\""))
			{
				int end = cmd.IndexOf('"', 1);
				if (end > 0) return new[] { cmd.Substring(1, end - 1), cmd.Substring(end + 1).Trim() };
			}
			int sp = cmd.IndexOf(' ');
			return sp < 0 ? new[] { cmd, "" } : new[] { cmd.Substring(0, sp), cmd.Substring(sp + 1).Trim() };
		}

		// Under MONO_IOMAP (the start scripts set it) Mono's file calls take '\' as a separator, so the files the program
		// made lie at the mapped paths. A started program reads its command line as it is, the shell a batch file's lines,
		// and the program of such a line the file given as its input ("< file"): all get the separators mapped, as a
		// Windows program would read them.
		private static string MapSeparators(string cmd)
		{
			if (cmd == null || string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MONO_IOMAP"))) return cmd;
			cmd = cmd.Replace('\\', '/');
			foreach (string batch in FileNames(cmd, "", @"\.(?:bat|cmd)"))
			{
				MapSeparatorsInFile(batch);
				foreach (string input in FileNames(File.ReadAllText(batch), @"<\s*", ""))
					MapSeparatorsInFile(input);
			}
			return cmd;
		}

		// the existing files of a command line named (bare or in quotes) after the prefix and ending as given
		private static IEnumerable<string> FileNames(string line, string prefix, string ending)
		{
			foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line,
				prefix + @"(?:""([^""]+" + ending + @")""|([^""\s<>|]+" + ending + @"))(?=[\s""<>|]|$)", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
			{
				string file = m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value;
				if (File.Exists(file)) yield return file;
			}
		}

		private static void MapSeparatorsInFile(string file) =>
			File.WriteAllBytes(file, Array.ConvertAll(File.ReadAllBytes(file), b => b == (byte)'\\' ? (byte)'/' : b));

		/// <summary>Starts the program of the command line; the process handle is a key to the started process.</summary>
		public static bool CreateProcess(__Psz lpApplicationName, __Psz lpCommandLine, void* lpProcessAttributes, void* lpThreadAttributes,
			bool bInheritHandles, uint dwCreationFlags, void* lpEnvironment, __Psz lpCurrentDirectory,
			VO._WINSTARTUPINFO* lpStartupInfo, VO._WINPROCESS_INFORMATION* lpProcessInformation)
		{
			string[] parts = SplitCommandLine(MapSeparators(S(lpCommandLine)));
			string app = MapSeparators(S(lpApplicationName)) ?? parts[0];
			try
			{
				var psi = new ProcessStartInfo(app, parts[1]) { UseShellExecute = false };
				string dir = S(lpCurrentDirectory);
				if (!string.IsNullOrEmpty(dir)) psi.WorkingDirectory = dir;
				Process p = Process.Start(psi);
				lock (processes)
				{
					long h = nextProcessHandle++;
					processes[h] = p;
					if (lpProcessInformation != null)
					{
						lpProcessInformation->hProcess = (void*)h;
						lpProcessInformation->hThread = null;
						lpProcessInformation->dwProcessId = (uint)p.Id;
					}
				}
				return true;
			}
			catch (Exception) { lastError = 2; return false; }
		}

		private static Process ProcessOf(void* h) { lock (processes) return processes.TryGetValue((long)h, out Process p) ? p : null; }

		/// <summary>WAIT_OBJECT_0 (0) when the process has ended, WAIT_TIMEOUT (258) otherwise, WAIT_FAILED for an unknown handle.</summary>
		public static uint WaitForSingleObject(void* hHandle, uint dwMilliseconds)
		{
			Process p = ProcessOf(hHandle);
			if (p == null) return 0xFFFFFFFF;
			return p.WaitForExit(dwMilliseconds == 0xFFFFFFFF ? -1 : (int)Math.Min(dwMilliseconds, int.MaxValue)) ? 0u : 258u;
		}

		/// <summary>The exit code, or STILL_ACTIVE (259) while the process runs.</summary>
		public static bool GetExitCodeProcess(void* hProcess, uint* lpExitCode)
		{
			Process p = ProcessOf(hProcess);
			if (p == null) return false;
			if (lpExitCode != null) *lpExitCode = p.HasExited ? (uint)p.ExitCode : 259u;
			return true;
		}

		public static bool CloseHandle(void* hObject)
		{
			lock (processes) { if (processes.TryGetValue((long)hObject, out Process p)) { processes.Remove((long)hObject); p.Dispose(); } }
			return true;
		}

		/// <summary>Opens a document or URL with the desktop's handler; returns &gt; 32 on success, SE_ERR_FNF (2) otherwise.</summary>
		public static int ShellExecute(void* hwnd, __Psz lpOperation, __Psz lpFile, __Psz lpParameters, __Psz lpDirectory, int nShowCmd)
		{
			string file = S(lpFile);
			if (string.IsNullOrEmpty(file)) return SE_ERR_FNF;
			try
			{
				var psi = new ProcessStartInfo(file, S(lpParameters) ?? "") { UseShellExecute = true };
				string dir = S(lpDirectory);
				if (!string.IsNullOrEmpty(dir)) psi.WorkingDirectory = dir;
				if (Environment.OSVersion.Platform == PlatformID.Unix)
					psi = new ProcessStartInfo("xdg-open", "\"" + file + "\"") { UseShellExecute = false };
				Process.Start(psi)?.Dispose();
				return 42;
			}
			catch (Exception) { return SE_ERR_FNF; }
		}
		public static int ShellExecute(void* hwnd, __Psz lpOperation, __Psz lpFile, IntPtr lpParameters, IntPtr lpDirectory, int nShowCmd)
			=> ShellExecute(hwnd, lpOperation, lpFile, new __Psz(lpParameters), new __Psz(lpDirectory), nShowCmd);
		public static int ShellExecute(void* hwnd, int lpOperation, __Psz lpFile, IntPtr lpParameters, IntPtr lpDirectory, int nShowCmd)
			=> ShellExecute(hwnd, new __Psz((IntPtr)lpOperation), lpFile, new __Psz(lpParameters), new __Psz(lpDirectory), nShowCmd);

		/// <summary>Copies files (FO_COPY) from the double-zero terminated pFrom list to pTo; other operations are not used.
		/// As on Windows, one folder copied to a pTo that does not exist yet becomes pTo (its content lands there);
		/// else each folder is copied into pTo.</summary>
		public static int SHFileOperation(VO._winSHFILEOPSTRUCT* lpFileOp)
		{
			if (lpFileOp == null || lpFileOp->wFunc != FO_COPY) return 0x4C7;
			try
			{
				string to = lpFileOp->pTo.ToString();
				var sources = new List<string>();
				byte* p = (byte*)lpFileOp->pFrom.Address;
				while (p != null && *p != 0)
				{
					string from = new __Psz((IntPtr)p).ToString();
					p += IniEncoding.GetByteCount(from) + 1;
					sources.Add(from);
				}
				bool lRename = sources.Count == 1 && Directory.Exists(sources[0]) && !Directory.Exists(to) && !File.Exists(to);
				foreach (string from in sources)
				{
					foreach (string f in Directory.Exists(from) ? Directory.GetFiles(from, "*", SearchOption.AllDirectories) : ExpandPattern(from))
					{
						string sub = Directory.Exists(from) ? f.Substring(from.TrimEnd('/', '\\').Length + 1) : null;
						string rel = sub == null ? Path.GetFileName(f) : lRename ? sub : Path.Combine(Path.GetFileName(from.TrimEnd('/', '\\')), sub);
						string target = Path.Combine(to, rel);
						Directory.CreateDirectory(Path.GetDirectoryName(target));
						File.Copy(f, target, true);
					}
				}
				return 0;
			}
			catch (Exception) { return 0x4C7; }
		}

		private static IEnumerable<string> ExpandPattern(string path)
		{
			string dir = Path.GetDirectoryName(path);
			string pat = Path.GetFileName(path);
			if (pat.IndexOfAny(new[] { '*', '?' }) < 0) return new[] { path };
			return Directory.GetFiles(string.IsNullOrEmpty(dir) ? "." : dir, pat);
		}

		// ---- memory and text ----
		public static void* LocalFree(void* hMem) => null;

		/// <summary>ANSI to UTF-16: writes the wide characters into lpWideCharStr (or returns the count needed when cchWideChar is 0).</summary>
		public static int MultiByteToWideChar(uint CodePage, int dwFlags, __Psz lpMultiByteStr, int cbMultiByte, __Psz lpWideCharStr, int cchWideChar)
		{
			if (lpMultiByteStr.IsNull) return 0;
			int len = cbMultiByte < 0 ? lpMultiByteStr.Length + 1 : cbMultiByte;
			byte* src = (byte*)lpMultiByteStr.Address;
			byte[] bytes = new byte[len];
			for (int i = 0; i < len; i++) bytes[i] = src[i];
			Encoding enc;
			try { enc = Encoding.GetEncoding(1252); } catch (Exception) { enc = IniEncoding; }
			char[] chars = enc.GetChars(bytes);
			if (cchWideChar == 0) return chars.Length;
			if (chars.Length > cchWideChar) { lastError = 122; return 0; }
			char* dst = (char*)lpWideCharStr.Address;
			for (int i = 0; i < chars.Length; i++) dst[i] = chars[i];
			return chars.Length;
		}
		public static int MultiByteToWideChar(int CodePage, int dwFlags, __Psz lpMultiByteStr, int cbMultiByte, __Psz lpWideCharStr, int cchWideChar)
			=> MultiByteToWideChar((uint)CodePage, dwFlags, lpMultiByteStr, cbMultiByte, lpWideCharStr, cchWideChar);

		/// <summary>FORMAT_MESSAGE_FROM_SYSTEM text of an error code; with FORMAT_MESSAGE_ALLOCATE_BUFFER (0x100) lpBuffer receives a new psz.</summary>
		public static uint FormatMessage(uint dwFlags, void* lpSource, uint dwMessageId, uint dwLanguageId, void* lpBuffer, uint nSize, __Psz Arguments)
		{
			string text = new System.ComponentModel.Win32Exception((int)dwMessageId).Message + "\r\n";
			if ((dwFlags & 0x100) != 0)
			{
				if (lpBuffer != null) *(IntPtr*)lpBuffer = new __Psz(text).Address;
				return (uint)text.Length;
			}
			return CopyPath(new __Psz(lpBuffer), nSize, text);
		}

		/// <summary>Plays nothing (no sound device): reports success.</summary>
		public static bool PlaySound(__Psz pszSound, int hmod, int fdwSound) => true;
		public static bool MessageBeep(uint uType) => true;

		/// <summary>Atoms: the same string gives the same atom (0xC000 and up).</summary>
		private static readonly Dictionary<string, ushort> atoms = new Dictionary<string, ushort>(StringComparer.OrdinalIgnoreCase);
		public static ushort GlobalAddAtom(string lpString)
		{
			lock (atoms) { if (!atoms.TryGetValue(lpString ?? "", out ushort a)) atoms[lpString ?? ""] = a = (ushort)(0xC000 + atoms.Count); return a; }
		}
		public static ushort GlobalAddAtom(__Psz lpString) => GlobalAddAtom(lpString.ToString());
	}
}
