// Stand-in for the X# runtime: XSharp.RT.Functions, part 2 (type tests, strings on usuals, arrays, codeblocks, memory, files, misc).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using XSharp.Internal;
using CoreF = XSharp.Core.Functions;

namespace XSharp.RT
{
	public static unsafe partial class Functions
	{
		// ================= type tests =================
		public static bool IsNil(__Usual u) => u.IsNil;
		public static bool IsNumeric(__Usual u) => u.IsNumeric;
		public static bool IsLogic(__Usual u) => u.IsLogic;
		public static bool IsString(__Usual u) => u.IsString;
		public static bool IsSymbol(__Usual u) => u.IsSymbol;
		public static bool IsObject(__Usual u) => u.IsObject;
		public static bool IsArray(__Usual u) => u.IsArray;
		public static bool IsLong(__Usual u) => u.IsLong;
		public static bool IsFloat(__Usual u) => u.IsFloat;
		public static bool IsDate(__Usual u) => u.IsDate;
		public static bool IsPtr(__Usual u) => u.IsPtr;
		public static bool IsCodeBlock(__Usual u) => u.IsCodeblock || u.IsObject && u.Value is ICodeblock;
		public static uint UsualType(__Usual u) => (uint)u.Type;

		public static string ValType(__Usual u)
		{
			switch (u.Type)
			{
				case __UsualType.Void: return "U";
				case __UsualType.Long: case __UsualType.Float: return "N";
				case __UsualType.String: return "C";
				case __UsualType.Logic: return "L";
				case __UsualType.Date: return "D";
				case __UsualType.Array: return "A";
				case __UsualType.Codeblock: return "B";
				case __UsualType.Symbol: return "#";
				case __UsualType.Ptr: return "-";
				default: return "O";
			}
		}

		/// <summary>True for NIL, "", blanks, 0, .F., the null date, an empty array, a null object or pointer.</summary>
		public static bool Empty(__Usual u)
		{
			switch (u.Type)
			{
				case __UsualType.Void: return true;
				case __UsualType.String: return ((string)u).Trim(' ', '\t', '\r', '\n', '\0').Length == 0;
				case __UsualType.Long: case __UsualType.Float: return (double)u == 0;
				case __UsualType.Logic: return !(bool)u;
				case __UsualType.Date: return ((__Date)u).IsEmpty;
				case __UsualType.Array: return ALen((__Array)u) == 0;
				case __UsualType.Symbol: return ((__Symbol)u) == default(__Symbol);
				case __UsualType.Ptr: return (IntPtr)u == IntPtr.Zero;
				default: return u.Value == null;
			}
		}

		/// <summary>Gives the variable the default value when it is NIL.</summary>
		public static void Default(ref __Usual u, __Usual dflt) { if (u.IsNil) u = dflt; }

		/// <summary>NIL becomes the empty value of the type; another type raises an error.</summary>
		public static void EnforceType(ref __Usual u, uint type)
		{
			if (u.IsNil) u = EmptyUsual(type);
			else if ((uint)u.Type != type && !(type == (uint)__UsualType.Float && u.IsNumeric)) throw new Error("Data type error: expected type " + type + ", got " + u.Type) { Gencode = 33, Args = new __Array(u) };
		}
		public static void EnforceType(__Usual u, uint type) { EnforceType(ref u, type); }

		private static __Usual EmptyUsual(uint type)
		{
			switch ((__UsualType)type)
			{
				case __UsualType.String: return "";
				case __UsualType.Long: return 0;
				case __UsualType.Float: return 0.0;
				case __UsualType.Logic: return false;
				case __UsualType.Date: return default(__Date);
				case __UsualType.Array: return new __Array();
				case __UsualType.Symbol: return default(__Symbol);
				case __UsualType.Ptr: return IntPtr.Zero;
				default: return __Usual._NIL;
			}
		}

		// ================= strings on usuals =================
		public static string AsString(__Usual u)
		{
			switch (u.Type)
			{
				case __UsualType.String: return (string)u;
				case __UsualType.Void: return "NIL";
				case __UsualType.Symbol: return ((__Symbol)u).ToString();
				case __UsualType.Long: case __UsualType.Float: return Str(u);
				case __UsualType.Date: return DToC((__Date)u);
				case __UsualType.Logic: return (bool)u ? ".T." : ".F.";
				case __UsualType.Array: return u.ToString();
				default: return u.ToString();
			}
		}
		public static string _AsString(__Usual u) => AsString(u);
		public static string AsHexString(__Usual u) => u.IsString ? string.Concat(((string)u).Select(c => ((int)Ansi.ToByte(c)).ToString("X2"))) : ((long)u).ToString("X8");

		/// <summary>Length of a string (or of an array).</summary>
		public static uint Len(__Usual u)
		{
			if (u.IsString) return (uint)((string)u).Length;
			if (u.IsArray) return ALen((__Array)u);
			if (u.IsNil) return 0;
			throw __Usual.TypeError("Len", u);
		}

		private static __Usual Arg(__Usual[] a, int i) => a != null && i < a.Length ? a[i] : __Usual._NIL;

		/// <summary>SubStr(cString, nStart [, nCount]); a negative start counts from the end.</summary>
		public static string SubStr(params __Usual[] args)
		{
			__Usual s = Arg(args, 0), st = Arg(args, 1), ct = Arg(args, 2);
			string c = s.IsNil ? "" : (string)s;
			int start = st.IsNil ? 1 : (int)st;
			if (start < 0) start = c.Length + start + 1;
			if (start == 0) start = 1;
			if (start > c.Length || start < 1) return "";
			int count = ct.IsNil ? c.Length - start + 1 : Math.Min((int)ct, c.Length - start + 1);
			return count <= 0 ? "" : c.Substring(start - 1, count);
		}

		/// <summary>StrTran(cTarget, cSearch [, cReplace [, nStart [, nCount]]]).</summary>
		public static string StrTran(params __Usual[] args)
		{
			__Usual t = Arg(args, 0), se = Arg(args, 1), re = Arg(args, 2), st = Arg(args, 3), ct = Arg(args, 4);
			string target = t.IsNil ? "" : (string)t, search = se.IsNil ? "" : (string)se, repl = re.IsNil ? "" : (string)re;
			if (search.Length == 0) return target;
			int start = st.IsNil ? 1 : Math.Max(1, (int)st), count = ct.IsNil ? int.MaxValue : (int)ct;
			var sb = new StringBuilder(); int pos = 0, n = 0, occ = 0;
			while (true)
			{
				int f = target.IndexOf(search, pos, StringComparison.Ordinal);
				if (f < 0) break;
				occ++;
				if (occ >= start && n < count)
				{
					sb.Append(target, pos, f - pos).Append(repl); n++;
				}
				else sb.Append(target, pos, f - pos + search.Length);
				pos = f + search.Length;
			}
			sb.Append(target, pos, target.Length - pos);
			return sb.ToString();
		}

		public static string PadR(__Usual u, int len, string fill = " ") => Pad(u, len, fill);
		public static string Pad(__Usual u, int len, string fill = " ")
		{
			string s = PadText(u);
			if (len <= 0) return "";
			return s.Length >= len ? s.Substring(0, len) : s + new string(string.IsNullOrEmpty(fill) ? ' ' : fill[0], len - s.Length);
		}
		public static string PadL(__Usual u, int len, string fill = " ")
		{
			string s = PadText(u);
			if (len <= 0) return "";
			return s.Length >= len ? s.Substring(s.Length - len) : new string(string.IsNullOrEmpty(fill) ? ' ' : fill[0], len - s.Length) + s;
		}
		public static string PadC(__Usual u, int len, string fill = " ")
		{
			string s = PadText(u);
			if (len <= 0) return "";
			if (s.Length >= len) return s.Substring(0, len);
			char f = string.IsNullOrEmpty(fill) ? ' ' : fill[0];
			int left = (len - s.Length) / 2;
			return new string(f, left) + s + new string(f, len - s.Length - left);
		}
		private static string PadText(__Usual u) => u.IsString ? (string)u : u.IsNumeric ? NTrim(u) : u.IsDate ? DToC((__Date)u) : u.IsNil ? "" : AsString(u);

		/// <summary>Picture formatting of numbers ("999.99", "@E" swaps separators) and strings ("@!" upper case).</summary>
		public static string Transform(__Usual u, string picture)
		{
			picture = picture ?? "";
			string func = "";
			if (picture.StartsWith("@"))
			{
				int sp = picture.IndexOf(' ');
				func = (sp < 0 ? picture : picture.Substring(0, sp)).ToUpperInvariant();
				picture = sp < 0 ? "" : picture.Substring(sp + 1);
			}
			if (u.IsNumeric)
			{
				double v = (double)u;
				string r;
				if (picture.Length == 0) r = NTrim(u);
				else
				{
					int dot = picture.IndexOf('.');
					int dec = dot < 0 ? 0 : picture.Length - dot - 1;
					string num = Math.Abs(Math.Round(v, dec, MidpointRounding.AwayFromZero)).ToString("F" + dec, CultureInfo.InvariantCulture);
					string intPart = dec > 0 ? num.Substring(0, num.Length - dec - 1) : num, decPart = dec > 0 ? num.Substring(num.Length - dec) : "";
					string intPic = dot < 0 ? picture : picture.Substring(0, dot);
					var sb = new StringBuilder(); int k = intPart.Length - 1;
					for (int i = intPic.Length - 1; i >= 0; i--)
					{
						char p = intPic[i];
						if (p == '9' || p == '#') sb.Insert(0, k >= 0 ? intPart[k--] : ' ');
						else if (p == ',') sb.Insert(0, k >= 0 ? ',' : ' ');
						else sb.Insert(0, p);
					}
					if (k >= 0) return new string('*', picture.Length);
					r = sb.ToString() + (dec > 0 ? "." + decPart : "");
					if (v < 0) { int f = r.LastIndexOf(' '); r = f >= 0 ? r.Substring(0, f) + "-" + r.Substring(f + 1) : "-" + r; }
				}
				if (func.Contains("E")) r = r.Replace(',', '\u0001').Replace('.', ',').Replace('\u0001', '.');
				return r;
			}
			// In this stub, a picture on a string is ignored, and of the function letters only !
			// (here) and E (for numbers) take effect. The X# Transform, like Clipper's, also
			// applies template characters such as ! and X to each position of a string. It also
			// honours functions such as @B, @Z, @R and @X.
			string s = u.IsString ? (string)u : u.IsDate ? DToC((__Date)u) : AsString(u);
			if (func.Contains("!")) s = s.ToUpper();
			return s;
		}

		public static uint ToWord(__Usual u) => (uint)(ushort)(long)u;

		/// <summary>True when the first value equals one of the others (inexact, as "=").</summary>
		public static bool InList(__Usual u, params __Usual[] list)
		{
			foreach (__Usual x in list ?? new __Usual[0]) if (__Usual.__InexactEquals(u, x)) return true;
			return false;
		}

		public static bool Between(__Usual u, __Usual lo, __Usual hi) => u >= lo && u <= hi;

		public static __Usual Min(__Usual a, __Usual b) => a <= b ? a : b;
		public static __Usual Max(__Usual a, __Usual b) => a >= b ? a : b;
		public static __Usual Abs(__Usual u) => u.IsLong ? (__Usual)Math.Abs((long)u) : __Usual.FromFloat(Math.Abs((double)u), u.FloatDecimals);
		public static __Usual Integer(__Usual u) => u.IsLong ? u : (__Usual)(long)Math.Truncate((double)u);
		public static __Usual Round(__Usual u, int dec)
		{
			double v = Math.Round((double)u, Math.Max(dec, 0), MidpointRounding.AwayFromZero);
			if (dec < 0) { double f = Math.Pow(10, -dec); v = Math.Round(v / f, MidpointRounding.AwayFromZero) * f; }
			return dec <= 0 ? (__Usual)(long)v : __Usual.FromFloat(v, dec);
		}
		public static __Float Frac(__Float f) => new __Float(f.Value - Math.Truncate(f.Value), f.Digits, f.Decimals);
		public static string FloatFormat(double f, int len, int dec) => FormatNumber(f, len, dec);

		// ================= symbols =================
		public static __Symbol String2Symbol(string c) => new __Symbol(c);
		public static string Symbol2String(__Symbol s) => s.ToString();

		// ================= arrays =================
		public static uint ALen(__Array a) => a == null ? 0u : (uint)a.Length;
		public static __Usual AAdd(__Array a, __Usual u) { a.Add(u); return u; }

		/// <summary>Array with the given dimensions, filled with NIL (nested arrays for more dimensions).</summary>
		public static __Array ArrayNew(params __Usual[] dims)
		{
			if (dims == null || dims.Length == 0) return new __Array();
			return MakeArray(dims.Select(d => d.IsNil ? 0 : (int)d).ToArray(), 0);
		}
		private static __Array MakeArray(int[] dims, int level)
		{
			var a = new __Array();
			for (int i = 0; i < dims[level]; i++) a.Add(level + 1 < dims.Length ? (__Usual)MakeArray(dims, level + 1) : __Usual._NIL);
			return a;
		}
		public static __Array ArrayCreate(__Usual n) => ArrayNew(n);
		public static __Array Array(params __Usual[] dims) => ArrayNew(dims);
		public static __Usual ArrayGet(__Array a, __Usual n) => a[(int)n - 1];

		public static __Array ASize(__Array a, __Usual n) { a.Resize((int)(long)n); return a; }

		/// <summary>Removes the element at the 1-based position and appends NIL (length unchanged).</summary>
		public static __Array ADel(__Array a, __Usual n)
		{
			int p = (int)(long)n;
			if (p >= 1 && p <= a.Length) { a.RemoveAt(p - 1); a.Add(__Usual._NIL); }
			return a;
		}

		/// <summary>Inserts NIL at the 1-based position; the last element drops off (length unchanged).</summary>
		public static __Array AIns(__Array a, __Usual n)
		{
			int p = (int)(long)n;
			if (p >= 1 && p <= a.Length) { a.Insert(p - 1, __Usual._NIL); a.RemoveAt(a.Length - 1); }
			return a;
		}

		public static __Array AClone(__Array a)
		{
			if (a == null) return null;
			var r = new __Array();
			foreach (__Usual u in a) r.Add(u.IsArray ? (__Usual)AClone((__Array)u) : u);
			return r;
		}
		public static __Array AClone(__Usual a) => AClone((__Array)a);

		public static __Array AFill(__Array a, __Usual value, __Usual start = default, __Usual count = default)
		{
			int s = start.IsNil ? 1 : (int)start, c = count.IsNil ? a.Length - s + 1 : (int)count;
			for (int i = s; i < s + c && i <= a.Length; i++) a[i - 1] = value;
			return a;
		}

		public static __Array ACopy(__Array src, __Array dst, __Usual start = default, __Usual count = default, __Usual target = default)
		{
			int s = start.IsNil ? 1 : (int)start, c = count.IsNil ? src.Length - s + 1 : (int)count, t = target.IsNil ? 1 : (int)target;
			for (int i = 0; i < c && s + i <= src.Length && t + i <= dst.Length; i++) dst[t + i - 1] = src[s + i - 1];
			return dst;
		}

		/// <summary>1-based position of the first element equal to the value (inexact) or for which the codeblock returns TRUE; 0 if none.</summary>
		public static uint AScan(__Array a, __Usual value, __Usual start = default, __Usual count = default)
		{
			if (a == null) return 0;
			int s = start.IsNil ? 1 : (int)start, c = count.IsNil ? a.Length - s + 1 : (int)count;
			ICodeblock cb = value.Value as ICodeblock;
			for (int i = s; i < s + c && i <= a.Length; i++)
			{
				__Usual e = a[i - 1];
				if (cb != null ? (bool)cb.Eval(e) : e.Type == value.Type || (e.IsNumeric && value.IsNumeric) ? __Usual.__InexactEquals(e, value) : false) return (uint)i;
			}
			return 0;
		}
		public static uint AScan(__Array a, ICodeblock cb) => AScan(a, new __Usual((object)cb));

		public static __Array AEval(__Array a, ICodeblock cb, __Usual start = default, __Usual count = default)
		{
			int s = start.IsNil ? 1 : (int)start, c = count.IsNil ? a.Length - s + 1 : (int)count;
			for (int i = s; i < s + c && i <= a.Length; i++) cb.Eval(a[i - 1], i);
			return a;
		}
		public static __Array AEval(__Usual a, ICodeblock cb, __Usual start = default, __Usual count = default) => AEval((__Array)a, cb, start, count);

		/// <summary>Like AEval, storing each block result back into the array.</summary>
		public static __Array AEvalA(__Array a, ICodeblock cb, __Usual start = default, __Usual count = default)
		{
			int s = start.IsNil ? 1 : (int)start, c = count.IsNil ? a.Length - s + 1 : (int)count;
			for (int i = s; i < s + c && i <= a.Length; i++) a[i - 1] = cb.Eval(a[i - 1], i);
			return a;
		}

		/// <summary>Sorts ascending, or by a codeblock {|a,b| a should come before b}; stable.</summary>
		public static __Array ASort(__Array a, __Usual start = default, __Usual count = default, __Usual order = default)
		{
			int s = start.IsNil ? 1 : (int)start, c = count.IsNil ? a.Length - s + 1 : (int)count;
			c = Math.Min(c, a.Length - s + 1);
			if (c <= 1) return a;
			List<__Usual> part = a.items.GetRange(s - 1, c);
			ICodeblock cb = order.Value as ICodeblock;
			Comparison<__Usual> cmp = cb != null
				? (x, y) => (bool)cb.Eval(x, y) ? -1 : (bool)cb.Eval(y, x) ? 1 : 0
				: new Comparison<__Usual>((x, y) => __Usual.Compare(x, y));
			var sorted = part.Select((v, i) => (v, i)).ToList();
			sorted.Sort((p, q) => { int r = cmp(p.v, q.v); return r != 0 ? r : p.i.CompareTo(q.i); });
			for (int i = 0; i < c; i++) a.items[s - 1 + i] = sorted[i].v;
			return a;
		}

		public static string ADimPic(__Array a)
		{
			var sb = new StringBuilder();
			__Usual cur = a;
			while (cur.IsArray && (__Array)cur != null) { var x = (__Array)cur; sb.Append("[" + x.Length + "]"); if (x.Length == 0) break; cur = x[0]; }
			return sb.ToString();
		}

		// ================= codeblocks and errors =================
		public static __Usual Eval(__Usual block, params __Usual[] args)
		{
			object o = block.Value;
			if (o is ICodeblock cb) return cb.Eval(args ?? new __Usual[0]);
			if (o != null && IsMethod(o, "Eval")) return Send(o, "Eval", args);
			throw new Error("Eval: no codeblock") { Gencode = 33, Args = new __Array(block) };
		}

		private static __Usual errorBlock = __Usual._NIL;

		/// <summary>Returns the current error block; with an argument, installs it.</summary>
		public static __Usual ErrorBlock() => errorBlock;
		public static __Usual ErrorBlock(Codeblock cb)
		{
			__Usual old = errorBlock;
			errorBlock = cb == null ? __Usual._NIL : new __Usual((object)cb);
			return old;
		}

		/// <summary>BREAK: leaves the BEGIN SEQUENCE, handing the value to RECOVER USING.</summary>
		public static __Usual _Break(__Usual value) => throw new WrappedException(value.Value);

		/// <summary>Compiles a macro codeblock of the forms {|a,b| a:Method(...)} / {|| literal} for the simple cases the code builds.</summary>
		public static __Usual Evaluate(string cExpression) => new __Usual((object)Macro.Compile(cExpression));

		// ================= memory =================
		public static IntPtr MemAlloc(uint n) => LowMemory.Alloc(n);
		public static IntPtr MemAlloc(int n) => LowMemory.Alloc(Math.Max(n, 0));
		public static ushort MemFree(IntPtr p) { LowMemory.Free(p); return 0; }
		public static IntPtr MemRealloc(IntPtr p, uint n) => LowMemory.Realloc(p, n);
		public static IntPtr StringAlloc(string c) => Ansi.ToUnmanaged(c ?? "");

		/// <summary>Pointer to the first byte equal to the value within the count, or IntPtr.Zero.</summary>
		public static IntPtr MemChr(IntPtr p, byte b, uint count)
		{
			if (p == IntPtr.Zero) return IntPtr.Zero;
			byte* q = (byte*)p;
			for (uint i = 0; i < count; i++) if (q[i] == b) return (IntPtr)(q + i);
			return IntPtr.Zero;
		}
		public static IntPtr MemChr(IntPtr p, int b, uint count) => MemChr(p, (byte)b, count);
		public static IntPtr MemChr(IntPtr p, int b, int count) => count <= 0 ? IntPtr.Zero : MemChr(p, (byte)b, (uint)count);
		public static IntPtr MemByte(IntPtr p, byte b, uint count) => MemChr(p, b, count);
		public static IntPtr MemByte(IntPtr p, byte b, int count) => count <= 0 ? IntPtr.Zero : MemChr(p, b, (uint)count);

		public static IntPtr MemCopy(IntPtr dst, IntPtr src, uint count)
		{
			if (dst != IntPtr.Zero && src != IntPtr.Zero && count > 0) System.Buffer.MemoryCopy((void*)src, (void*)dst, count, count);
			return dst;
		}
		public static IntPtr MemCopyString(IntPtr dst, string c, uint count)
		{
			byte* d = (byte*)dst; byte[] b = Ansi.GetBytes(c);
			for (int i = 0; i < count && i < b.Length; i++) d[i] = b[i];
			return dst;
		}
		public static IntPtr MemCopyString(IntPtr dst, string c, __Usual count) => MemCopyString(dst, c, count.IsNil ? (uint)(c ?? "").Length : (uint)count);
		public static IntPtr MemSet(IntPtr p, byte b, uint count) { byte* q = (byte*)p; for (uint i = 0; i < count; i++) q[i] = b; return p; }
		public static IntPtr MemSet(IntPtr p, int b, uint count) => MemSet(p, (byte)b, count);
		public static IntPtr MemClear(IntPtr p, uint count) => MemSet(p, (byte)0, count);
		public static IntPtr MemClear(IntPtr p, int count) => count <= 0 ? p : MemSet(p, (byte)0, (uint)count);
		public static int MemComp(IntPtr a, IntPtr b, uint count)
		{
			byte* x = (byte*)a, y = (byte*)b;
			for (uint i = 0; i < count; i++) if (x[i] != y[i]) return x[i] < y[i] ? -1 : 1;
			return 0;
		}

		/// <summary>The given number of bytes at the pointer as a string (one char per byte).</summary>
		public static string Mem2String(IntPtr p, uint count) => Ansi.GetString((byte*)p, (int)count);
		public static string Mem2String(IntPtr p, int count) => Ansi.GetString((byte*)p, count);
		public static string Psz2String(__Psz p) => p.ToString();
		public static uint PszLen(__Psz p) => (uint)p.Length;

		// ================= GC and objects =================
		public static void CollectForced() { GC.Collect(); GC.WaitForPendingFinalizers(); }
		public static bool InCollect() => false;
		public static void RegisterAxit(object o) { }
		public static void UnRegisterAxit(object o) { GC.SuppressFinalize(o); }

		// ================= files =================
		public static int FSeek(IntPtr h, __Usual offset, __Usual origin = default) => CoreF.FSeek3(h, offset.IsNil ? 0 : (int)(long)offset, origin.IsNil ? 0u : (uint)origin);
		public static uint FRead3(IntPtr h, IntPtr buf, uint count) => CoreF.ReadBytes(h, (byte*)buf, count);
		/// <summary>
		/// The ansi flag is ignored in this stub, so the bytes arrive exactly as read. In the X#
		/// runtime, FRead4 converts the read bytes from OEM to ANSI when that flag is FALSE.
		/// </summary>
		public static uint FRead4(IntPtr h, IntPtr buf, uint count, bool ansi) => CoreF.ReadBytes(h, (byte*)buf, count);
		public static uint FWrite3(IntPtr h, IntPtr buf, uint count)
		{
			byte[] b = new byte[count];
			for (int i = 0; i < count; i++) b[i] = ((byte*)buf)[i];
			return CoreF.WriteBytes(h, b, (int)count);
		}
		public static uint FWriteText(IntPtr h, string c) => CoreF.FWrite(h, c);

		public static bool MemoWrit(string file, string text)
		{
			try { File.WriteAllBytes(file, Ansi.GetBytes(text)); return true; }
			catch (Exception) { return false; }
		}

		public static int DirMake(__Psz path) => CoreF.DirMake(path.ToString());

		/// <summary>Files matching the pattern: rows {name, size, date, time, attributes}; "D" in the attributes includes directories.</summary>
		public static __Array Directory(string pattern, __Usual attributes = default)
		{
			string attr = attributes.IsString ? ((string)attributes).ToUpperInvariant() : "";
			var r = new __Array();
			foreach (FileSystemInfo f in CoreF.Matches(pattern ?? "*", attr.Contains("D")))
			{
				string a = (f.Attributes & FileAttributes.ReadOnly) != 0 ? "R" : "";
				if ((f.Attributes & FileAttributes.Hidden) != 0) a += "H";
				if ((f.Attributes & FileAttributes.System) != 0) a += "S";
				if ((f.Attributes & FileAttributes.Directory) != 0) a += "D";
				if ((f.Attributes & FileAttributes.Archive) != 0) a += "A";
				DateTime t = f.LastWriteTime;
				r.Add(new __Array(f.Name, f is FileInfo fi ? fi.Length : 0L, new __Date(t), t.ToString("HH:mm:ss", CultureInfo.InvariantCulture), a));
			}
			return r;
		}
		public static __Array Directory(__Usual pattern, __Usual attributes = default) => Directory(pattern.IsNil ? "*" : (string)pattern, attributes);

		// ================= SET =================
		public static __Usual Set(Set setting, __Usual value)
		{
			object old = RuntimeState.SetValue(setting, value.IsNil ? null : value.Value);
			return new __Usual(old);
		}

		/// <summary>
		/// This stub writes the value and then a line break, and takes only one value. The X# QOut,
		/// like Clipper's, starts a new line before it prints, and it accepts a list of values.
		/// </summary>
		public static void QOut(__Usual u) => Console.WriteLine(u.IsString ? (string)u : AsString(u));

		// ================= init / exit procedures of the runtime =================
		public static void __n9f7b49565799606c48825301() { }
		public static void __n8d3551ed425ab232d0c4330b() { }
	}
}
