// Stand-in for the VO Win32 API library: profile (INI) functions on real files; WIN.INI is $windir/WIN.INI (windir: a setting with a default).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using XSharp;

namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		/// <summary>The Windows directory: environment variable "windir", else a folder under the user's local data.</summary>
		public static string WindowsDirectory
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("windir");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "VOWin32", "Windows");
				return dir;
			}
		}

		/// <summary>The file the profile functions (Get/WriteProfileString, GetProfileInt) use.</summary>
		public static string WinIniPath => Path.Combine(WindowsDirectory, "WIN.INI");

		// INI files are read and written in the ANSI code page (Windows-1252), as Windows' ANSI profile calls and the psz strings do.
		private static readonly Encoding IniEncoding = AnsiEncoding();
		/// <summary>
		/// The code page is fixed at Windows-1252 here, with Latin-1 (28591) as the fallback where
		/// 1252 is unavailable, whereas the ANSI profile functions of Windows read and write in the
		/// system's active ANSI code page, whichever that is.
		/// </summary>
		private static Encoding AnsiEncoding() { try { return Encoding.GetEncoding(1252); } catch (Exception) { return Encoding.GetEncoding(28591); } }
		private static readonly object IniLock = new object();

		private static string IniFileName(string file)
		{
			if (string.IsNullOrEmpty(file)) return WinIniPath;
			if (file.IndexOf('/') < 0 && file.IndexOf('\\') < 0) return Path.Combine(WindowsDirectory, file);
			return file;
		}

		private static string S(__Psz p) => p.IsNull ? null : p.ToString();

		private sealed class IniSection { public string Name; public List<KeyValuePair<string, string>> Lines = new List<KeyValuePair<string, string>>(); }

		// A line of a section: Key = entry name (null for a line that is no entry, kept as it is in Value).
		private static List<IniSection> ReadIni(string path)
		{
			var sections = new List<IniSection>();
			var current = new IniSection { Name = null };
			sections.Add(current);
			if (!File.Exists(path)) return sections;
			foreach (string raw in File.ReadAllLines(path, IniEncoding))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.IndexOf(']') > 0)
				{
					current = new IniSection { Name = line.Substring(1, line.IndexOf(']') - 1).Trim() };
					sections.Add(current);
				}
				else
				{
					int eq = line.IndexOf('=');
					if (eq > 0 && !line.StartsWith(";"))
						current.Lines.Add(new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim()));
					else if (line.Length > 0)
						current.Lines.Add(new KeyValuePair<string, string>(null, raw));
				}
			}
			return sections;
		}

		private static void WriteIni(string path, List<IniSection> sections)
		{
			var sb = new StringBuilder();
			foreach (IniSection s in sections)
			{
				if (s.Name != null) sb.Append('[').Append(s.Name).Append("]\r\n");
				foreach (var kv in s.Lines)
					sb.Append(kv.Key == null ? kv.Value : kv.Key + "=" + kv.Value).Append("\r\n");
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString(), IniEncoding);
		}

		private static IniSection FindSection(List<IniSection> sections, string name)
		{
			foreach (IniSection s in sections)
				if (s.Name != null && string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}

		private static string Unquote(string v)
		{
			if (v.Length >= 2 && (v[0] == '"' || v[0] == '\'') && v[v.Length - 1] == v[0]) return v.Substring(1, v.Length - 2);
			return v;
		}

		/// <summary>Copies a string (or a double-zero terminated list) into the caller's buffer the way the profile API does; returns the count without the last zero.</summary>
		private static uint CopyToBuffer(__Psz buffer, uint size, string text, bool list)
		{
			if (buffer.IsNull || size == 0) return 0;
			byte* b = (byte*)buffer.Address;
			byte[] bytes = IniEncoding.GetBytes(text);
			if (!list)
			{
				uint n = (uint)Math.Min(bytes.Length, (int)size - 1);
				for (int i = 0; i < n; i++) b[i] = bytes[i];
				b[n] = 0;
				return n;
			}
			// a list "a\0b\0" ends with one more zero; when it does not fit, it is cut and ends with two zeros
			if (size < 2) { b[0] = 0; return 0; }
			if (bytes.Length <= size - 1)
			{
				for (int i = 0; i < bytes.Length; i++) b[i] = bytes[i];
				b[bytes.Length] = 0;
				if (bytes.Length == 0 && size > 1) b[1] = 0;
				return (uint)bytes.Length;
			}
			for (int i = 0; i < size - 2; i++) b[i] = bytes[i];
			b[size - 2] = 0; b[size - 1] = 0;
			return size - 2;
		}

		private static uint ProfileString(string section, string key, string def, __Psz buffer, uint size, string path)
		{
			lock (IniLock)
			{
				List<IniSection> sections = ReadIni(path);
				if (section == null)
				{
					var sb = new StringBuilder();
					foreach (IniSection s in sections) if (s.Name != null) sb.Append(s.Name).Append('\0');
					return CopyToBuffer(buffer, size, sb.ToString(), true);
				}
				IniSection sec = FindSection(sections, section);
				if (key == null)
				{
					var sb = new StringBuilder();
					if (sec != null) foreach (var kv in sec.Lines) if (kv.Key != null) sb.Append(kv.Key).Append('\0');
					return CopyToBuffer(buffer, size, sb.ToString(), true);
				}
				if (sec != null)
					foreach (var kv in sec.Lines)
						if (kv.Key != null && string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase))
							return CopyToBuffer(buffer, size, Unquote(kv.Value), false);
				// the default loses its trailing blanks
				return CopyToBuffer(buffer, size, (def ?? "").TrimEnd(' '), false);
			}
		}

		private static bool WriteProfile(string section, string key, string value, string path)
		{
			if (section == null) return false;
			try
			{
				lock (IniLock)
				{
					List<IniSection> sections = ReadIni(path);
					IniSection sec = FindSection(sections, section);
					if (key == null)
					{
						if (sec != null) sections.Remove(sec);
					}
					else if (value == null)
					{
						if (sec != null) sec.Lines.RemoveAll(kv => kv.Key != null && string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase));
					}
					else
					{
						if (sec == null) { sec = new IniSection { Name = section }; sections.Add(sec); }
						int i = sec.Lines.FindIndex(kv => kv.Key != null && string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase));
						var line = new KeyValuePair<string, string>(i >= 0 ? sec.Lines[i].Key : key, value);
						if (i >= 0) sec.Lines[i] = line; else sec.Lines.Add(line);
					}
					WriteIni(path, sections);
					return true;
				}
			}
			catch (Exception) { return false; }
		}

		private static int ProfileInt(string section, string key, int def, string path)
		{
			if (section == null || key == null) return def;
			lock (IniLock)
			{
				IniSection sec = FindSection(ReadIni(path), section);
				if (sec == null) return def;
				foreach (var kv in sec.Lines)
					if (kv.Key != null && string.Equals(kv.Key, key, StringComparison.OrdinalIgnoreCase))
					{
						string v = Unquote(kv.Value);
						int n = 0, i = 0; bool neg = false;
						if (i < v.Length && v[i] == '-') { neg = true; i++; }
						if (i + 1 < v.Length && v[i] == '0' && (v[i + 1] == 'x' || v[i + 1] == 'X'))
						{
							for (i += 2; i < v.Length && Uri.IsHexDigit(v[i]); i++) n = n * 16 + Convert.ToInt32(v[i].ToString(), 16);
						}
						else for (; i < v.Length && v[i] >= '0' && v[i] <= '9'; i++) n = n * 10 + (v[i] - '0');
						return neg ? -n : n;
					}
				return def;
			}
		}

		public static uint GetPrivateProfileString(__Psz lpAppName, __Psz lpKeyName, __Psz lpDefault, __Psz lpReturnedString, uint nSize, __Psz lpFileName)
			=> ProfileString(S(lpAppName), S(lpKeyName), S(lpDefault), lpReturnedString, nSize, IniFileName(S(lpFileName)));

		public static bool WritePrivateProfileString(__Psz lpAppName, __Psz lpKeyName, __Psz lpString, __Psz lpFileName)
			=> WriteProfile(S(lpAppName), S(lpKeyName), S(lpString), IniFileName(S(lpFileName)));

		public static int GetPrivateProfileInt(__Psz lpAppName, __Psz lpKeyName, int nDefault, __Psz lpFileName)
			=> ProfileInt(S(lpAppName), S(lpKeyName), nDefault, IniFileName(S(lpFileName)));

		public static uint GetProfileString(__Psz lpAppName, __Psz lpKeyName, __Psz lpDefault, __Psz lpReturnedString, uint nSize)
			=> ProfileString(S(lpAppName), S(lpKeyName), S(lpDefault), lpReturnedString, nSize, WinIniPath);

		public static bool WriteProfileString(__Psz lpAppName, __Psz lpKeyName, __Psz lpString)
			=> WriteProfile(S(lpAppName), S(lpKeyName), S(lpString), WinIniPath);

		public static int GetProfileInt(__Psz lpAppName, __Psz lpKeyName, int nDefault)
			=> ProfileInt(S(lpAppName), S(lpKeyName), nDefault, WinIniPath);
	}
}
