// Stand-in for the X# runtime: string compare helpers and the work-area functions (DbCreate writes a real dBase III table; the others act on the work area a DbServer stand-in registers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using XSharp.Internal;

namespace XSharp.RT
{
	public static partial class Functions
	{
		/// <summary>String comparison of the "&lt;" "&gt;" operators (SetExact/SetCollation rules).</summary>
		public static int __StringCompare(string a, string b) => Math.Sign(RuntimeState.StringCompare(a, b));
		/// <summary>The "=" comparison of two strings (prefix rule unless SetExact).</summary>
		public static bool __StringEquals(string a, string b) => __Usual.StringEqualsInexact(a, b);

		private static readonly Dictionary<uint, object> workAreas = new Dictionary<uint, object>();
		private static uint currentArea = 1;

		/// <summary>The object (a DbServer stand-in) serving the current work area; a DbServer registers itself here.</summary>
		public static object CurrentWorkArea
		{
			get { lock (workAreas) return workAreas.TryGetValue(currentArea, out object o) ? o : null; }
			set { lock (workAreas) workAreas[currentArea] = value; }
		}

		private static object Area(string func) => CurrentWorkArea ?? throw new Error(func + ": no table open in work area " + currentArea) { Gencode = 33, FuncSym = func };

		public static uint VoDbGetSelect() => currentArea;
		public static int VoDbSetSelect(int n) { int old = (int)currentArea; if (n > 0) currentArea = (uint)n; return old; }
		public static bool VoDbSelect(uint n, out uint old) { old = currentArea; if (n > 0) currentArea = n; return true; }
		public static uint Select(__Usual area = default) => area.IsNil ? currentArea : (uint)area;

		public static __Usual FieldGetSym(__Symbol field) => Send(Area("FieldGetSym"), "FieldGetSym", field);
		public static uint FieldPos(__Usual field) => (uint)Send(Area("FieldPos"), "FieldPos", field);
		public static string FieldName(uint n) => (string)Send(Area("FieldName"), "FieldName", n);
		public static uint IndexOrd() => (uint)Send(Area("IndexOrd"), "IndexOrd");
		public static __Usual DbOrderInfo(int kind) => Send(Area("DbOrderInfo"), "OrderInfo", kind);
		public static bool VoDbInfo(uint kind, ref __Usual value) { value = Send(Area("VoDbInfo"), "Info", kind, value); return true; }
		public static bool VoDbRecordInfo(uint kind, int recno, ref __Usual value) { value = Send(Area("VoDbRecordInfo"), "RecordInfo", kind, recno, value); return true; }

		/// <summary>Creates an empty dBase III table from a structure array of {name, type C/N/D/L/M, length, decimals}.</summary>
		public static bool DbCreate(string file, __Array structure)
		{
			if (string.IsNullOrEmpty(Path.GetExtension(file))) file += ".dbf";
			int n = (int)ALen(structure), recLen = 1;
			var fields = new List<byte[]>();
			for (int i = 0; i < n; i++)
			{
				__Array f = (__Array)structure[i];
				string name = ((string)f[0]).ToUpperInvariant();
				char type = char.ToUpperInvariant(((string)f[1])[0]);
				int len = type == 'D' ? 8 : type == 'L' ? 1 : type == 'M' ? 10 : (int)f[2], dec = f.Length > 3 && !f[3].IsNil ? (int)f[3] : 0;
				byte[] d = new byte[32];
				byte[] nb = Ansi.GetBytes(name.Length > 10 ? name.Substring(0, 10) : name);
				System.Array.Copy(nb, d, nb.Length);
				d[11] = (byte)type; d[16] = (byte)len; d[17] = (byte)dec;
				fields.Add(d); recLen += len;
			}
			try
			{
				using (var fs = new FileStream(file, FileMode.Create, FileAccess.Write))
				{
					DateTime now = DateTime.Today;
					int header = 32 + 32 * n + 1;
					byte[] h = new byte[32];
					h[0] = 3; h[1] = (byte)(now.Year - 1900); h[2] = (byte)now.Month; h[3] = (byte)now.Day;
					BitConverter.GetBytes((short)header).CopyTo(h, 8);
					BitConverter.GetBytes((short)recLen).CopyTo(h, 10);
					fs.Write(h, 0, 32);
					foreach (byte[] d in fields) fs.Write(d, 0, 32);
					fs.WriteByte(0x0D); fs.WriteByte(0x1A);
				}
				return true;
			}
			catch (Exception e) { throw new Error("DbCreate: " + e.Message) { Gencode = 21, FileName = file }; }
		}
	}
}
