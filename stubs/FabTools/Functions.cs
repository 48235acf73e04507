// Stand-in for the outside "FabTools" helper library: the FabTools.Functions members the code calls.
using System;
using System.Collections.Generic;
using System.IO;
using XSharp;

namespace FabTools
{
	public static unsafe class Functions
	{
		/// <summary>The strings of a list "a\0b\0\0" (as the profile functions return section and entry names) as an array.</summary>
		public static __Array FabGetStringArrayInPsz(void* pBuffer)
		{
			var a = new __Array();
			if (pBuffer == null) return a;
			byte* p = (byte*)pBuffer;
			while (*p != 0)
			{
				string s = new __Psz((IntPtr)p).ToString();
				a.Add((__Usual)s);
				p += s.Length + 1;
			}
			return a;
		}

		/// <summary>Splits cString at every cDelimiter into an array of strings (empty pieces kept, nothing trimmed); "" gives an empty array.</summary>
		public static __Array FabString2Array(string cString, string cDelimiter)
		{
			var a = new __Array();
			if (string.IsNullOrEmpty(cString)) return a;
			if (string.IsNullOrEmpty(cDelimiter)) { a.Add((__Usual)cString); return a; }
			foreach (string s in cString.Split(new[] { cDelimiter }, StringSplitOptions.None)) a.Add((__Usual)s);
			return a;
		}

		/// <summary>Share of nValue in nMax as a whole percentage 0..100 (0 when nMax is 0).</summary>
		public static int FabGetPercent(__Usual nValue, __Usual nMax)
		{
			double max = (double)nMax;
			if (max == 0) return 0;
			return (int)Math.Max(0, Math.Min(100, Math.Round((double)nValue * 100.0 / max)));
		}

		/// <summary>Creates a new empty file "&lt;temp&gt;&lt;prefix&gt;NNNN[.ext]" and returns its name in cFile.</summary>
		public static bool FabGetTempFile(ref string cFile, string cPrefix, string cExt)
		{
			string dir = Path.GetTempPath();
			string ext = string.IsNullOrEmpty(cExt) ? "" : (cExt.StartsWith(".") ? cExt : "." + cExt);
			var rnd = new Random();
			for (int i = 0; i < 1000; i++)
			{
				string name = Path.Combine(dir, (cPrefix ?? "") + rnd.Next(0, 0xFFFF).ToString("X4") + ext);
				try
				{
					using (new FileStream(name, FileMode.CreateNew)) { }
					cFile = name;
					return true;
				}
				catch (IOException) when (File.Exists(name)) { }
				catch (Exception) { return false; }
			}
			return false;
		}

		/// <summary>Deletes the files matching cMask in cPath; returns how many were deleted.</summary>
		public static int FabDeleteFiles(string cPath, string cMask)
		{
			if (string.IsNullOrEmpty(cPath) || !Directory.Exists(cPath)) return 0;
			int n = 0;
			foreach (string f in Directory.GetFiles(cPath, string.IsNullOrEmpty(cMask) || cMask == "*.*" ? "*" : cMask))
			{
				try { File.Delete(f); n++; } catch (Exception) { }
			}
			return n;
		}

		/// <summary>True when the drive (or directory) exists and is ready.</summary>
		public static bool FabIsDiskReady(string cDrive)
		{
			if (string.IsNullOrEmpty(cDrive)) return false;
			try
			{
				foreach (DriveInfo d in DriveInfo.GetDrives())
					if (string.Equals(d.Name.TrimEnd('/', '\\'), cDrive.TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase)) return d.IsReady;
			}
			catch (Exception) { }
			return Directory.Exists(cDrive);
		}

		/// <summary>The machine's drives as { {cName, nType}, ... } (nType: 2 removable, 3 fixed, 4 network, 5 CD); lRemovable: removable ones only.</summary>
		public static __Array FabGetLogicalDrivesArray(bool lRemovable)
		{
			var a = new __Array();
			try
			{
				foreach (DriveInfo d in DriveInfo.GetDrives())
				{
					int type;
					switch (d.DriveType)
					{
						case DriveType.Removable: type = 2; break;
						case DriveType.Fixed: type = 3; break;
						case DriveType.Network: type = 4; break;
						case DriveType.CDRom: type = 5; break;
						default: continue;
					}
					if (lRemovable && type != 2) continue;
					a.Add((__Usual)new __Array(new __Usual[] { d.Name, type }));
				}
			}
			catch (Exception) { }
			return a;
		}

		/// <summary>Centres a window on the screen: there is no screen here, so it stays where it is.</summary>
		public static void FabCenterWindow(object oWindow) { }

		/// <summary>Message boxes: shown as a line on the VO console's screen ("[title] text").</summary>
		public static void FabMessageAlert(__Usual cText, __Usual cTitle) => Show(cTitle, cText);
		public static void FabMessageInfo(__Usual cText, __Usual cTitle) => Show(cTitle, cText);
		private static void Show(__Usual cTitle, __Usual cText) => (VO.Screen.Output ?? Console.Out).WriteLine("[" + AsText(cTitle) + "] " + AsText(cText));
		private static string AsText(__Usual u) => u.IsNil ? "" : u.ToString();

		/// <summary>Input box: the VO console asks with the prompt and the preset text; the next line is the answer (at the end of input the preset text stays).</summary>
		public static string FabInputBox(__Usual cTitle, __Usual cPrompt, __Usual cDefault, __Usual lOkCancel, __Usual cOk, __Usual cCancel, __Usual uExtra)
		{
			string cAnswer = VO.Screen.AskLine("[" + AsText(cTitle) + "] " + AsText(cPrompt) + " (" + AsText(cDefault) + "): enter the text");
			return cAnswer ?? AsText(cDefault);
		}
	}

	/// <summary>A 1-based list of values (what FabZip's Contents hands out).</summary>
	public class FabArray
	{
		private readonly List<__Usual> items = new List<__Usual>();
		public FabArray() { }
		public FabArray(IEnumerable<__Usual> values) { items.AddRange(values); }
		public uint Len => (uint)items.Count;
		public __Usual Get(uint n) => n >= 1 && n <= items.Count ? items[(int)n - 1] : __Usual._NIL;
		public void Add(__Usual u) => items.Add(u);
	}
}
