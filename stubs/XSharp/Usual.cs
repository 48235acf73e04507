// Stand-in for the X# runtime: __Usual, the variant type (NIL, logic, long, float, string, date, symbol, array, object, pointer).
using System;
using System.Collections.Generic;
using System.Globalization;
using XSharp.Internal;

namespace XSharp
{
	/// <summary>Type numbers of a usual (the values UsualType() returns).</summary>
	public enum __UsualType : byte
	{
		Void = 0, Long = 1, Date = 2, Float = 3, Array = 5, Object = 6, String = 7, Logic = 8, Codeblock = 9,
		Symbol = 10, Byte = 11, ShortInt = 12, Word = 13, DWord = 14, Real4 = 15, Real8 = 16, Psz = 17, Ptr = 18, Usual = 19,
		Int64 = 22, UInt64 = 23, Char = 24, Dynamic = 25, DateTime = 26, Decimal = 27, Memo = 32, Invalid = 99,
	}

	[Serializable]
	public unsafe struct __Usual : IIndexer, IComparable
	{
		private readonly __UsualType type;
		private readonly long l;      // long, logic (0/1), date day number, symbol id, pointer
		private readonly double d;    // float value
		private readonly int dec;     // float decimals (-1 = not set)
		private readonly object o;    // string, array, object, codeblock

		public static readonly __Usual _NIL = default;

		private __Usual(__UsualType t, long l, double d, int dec, object o) { type = t; this.l = l; this.d = d; this.dec = dec; this.o = o; }

		/// <summary>Wraps any value: numbers, strings, logics, dates, symbols, arrays, pointers and objects keep their type.</summary>
		public __Usual(object value) { this = From(value); }

		internal static __Usual From(object v)
		{
			switch (v)
			{
				case null: return _NIL;
				case __Usual u: return u;
				case string s: return new __Usual(__UsualType.String, 0, 0, 0, s);
				case bool b: return new __Usual(__UsualType.Logic, b ? 1 : 0, 0, 0, null);
				case int i: return FromLong(i);
				case uint ui: return FromLong(ui);
				case short sh: return FromLong(sh);
				case ushort us: return FromLong(us);
				case byte by: return FromLong(by);
				case sbyte sb: return FromLong(sb);
				case long lg: return FromLong(lg);
				case ulong ul: return FromLong((long)ul);
				case char ch: return FromLong(ch);
				// Decimal and DateTime values lose their own type here: a decimal becomes a Float
				// usual, and a DateTime becomes a Date usual without its time of day. The X#
				// runtime has Decimal and DateTime usual types for these values.
				case double db: return FromFloat(db, -1);
				case float fl: return FromFloat(fl, -1);
				case decimal dm: return FromFloat((double)dm, -1);
				case __Float f: return FromFloat(f.Value, f.Decimals);
				case __Date dt: return new __Usual(__UsualType.Date, dt.DayNumber, 0, 0, null);
				case DateTime dtm: return new __Date(dtm);
				case __Symbol sym: return new __Usual(__UsualType.Symbol, sym.Id, 0, 0, null);
				case IntPtr p: return new __Usual(__UsualType.Ptr, (long)p, 0, 0, null);
				case System.Reflection.Pointer rp: unsafe { return new __Usual(__UsualType.Ptr, (long)System.Reflection.Pointer.Unbox(rp), 0, 0, null); }
				case UIntPtr up: return new __Usual(__UsualType.Ptr, (long)(ulong)up, 0, 0, null);
				case __Psz psz: return psz;
				case __WinBool wb: return new __Usual(__UsualType.Logic, (bool)wb ? 1 : 0, 0, 0, null);
				case __Array a: return new __Usual(__UsualType.Array, 0, 0, 0, a);
				case Codeblock cb: return new __Usual(__UsualType.Codeblock, 0, 0, 0, cb);
				case DBNull _: return _NIL;
				default:
					if (v.GetType().IsEnum) return FromLong(Convert.ToInt64(v));
					return new __Usual(__UsualType.Object, 0, 0, 0, v);
			}
		}

		private static __Usual FromLong(long v) => new __Usual(__UsualType.Long, v, 0, 0, null);
		internal static __Usual FromFloat(double v, int decimals) => new __Usual(__UsualType.Float, 0, v, decimals, null);

		// ---- type information ----
		public __UsualType Type => type;
		// As X#'s IsNil: NIL, or a usual that holds a null reference (a NULL_ARRAY keeps its type ARRAY).
		public bool IsNil => type == __UsualType.Void || (type == __UsualType.Array && o == null);
		public bool IsArray => type == __UsualType.Array;
		public bool IsString => type == __UsualType.String;
		public bool IsLong => type == __UsualType.Long;
		public bool IsFloat => type == __UsualType.Float;
		public bool IsNumeric => type == __UsualType.Long || type == __UsualType.Float;
		public bool IsLogic => type == __UsualType.Logic;
		public bool IsDate => type == __UsualType.Date;
		public bool IsSymbol => type == __UsualType.Symbol;
		public bool IsObject => type == __UsualType.Object;
		public bool IsCodeblock => type == __UsualType.Codeblock;
		public bool IsPtr => type == __UsualType.Ptr;
		internal int FloatDecimals => type == __UsualType.Float ? dec : 0;
		internal double AsDouble => type == __UsualType.Float ? d : type == __UsualType.Long ? l : type == __UsualType.Logic ? l : type == __UsualType.Ptr ? l : type == __UsualType.Date ? l : 0;

		/// <summary>The value as a .NET object (NIL gives null).</summary>
		public object Value
		{
			get
			{
				switch (type)
				{
					case __UsualType.Void: return null;
					case __UsualType.Long: return l >= int.MinValue && l <= int.MaxValue ? (object)(int)l : l;
					case __UsualType.Float: return new __Float(d, 0, dec);
					case __UsualType.Logic: return l != 0;
					case __UsualType.Date: return __Date.FromDayNumber((int)l);
					case __UsualType.Symbol: return (__Symbol)(uint)l;
					case __UsualType.Ptr: return new IntPtr(l);
					default: return o;
				}
			}
		}

		public static object ToObject(__Usual u) => u.Value;

		public override string ToString()
		{
			switch (type)
			{
				case __UsualType.Void: return "NIL";
				case __UsualType.String: return (string)o;
				case __UsualType.Logic: return l != 0 ? ".T." : ".F.";
				case __UsualType.Long: return l.ToString(CultureInfo.InvariantCulture);
				case __UsualType.Float: return XSharp.RT.Functions.NTrim(this);
				case __UsualType.Date: return XSharp.RT.Functions.DToC(__Date.FromDayNumber((int)l));
				case __UsualType.Symbol: return "#" + ((__Symbol)(uint)l).ToString();
				case __UsualType.Ptr: return "0x" + l.ToString("X8");
				default: return o?.ToString() ?? "";
			}
		}

		public override bool Equals(object obj) => obj is __Usual u ? ExactEquals(this, u) : ExactEquals(this, From(obj));
		public override int GetHashCode() => type == __UsualType.String || o != null ? (o?.GetHashCode() ?? 0) : l.GetHashCode() ^ d.GetHashCode();

		public int CompareTo(object obj) => Compare(this, obj is __Usual u ? u : From(obj));

		// ---- IIndexer (0-based) ----
		public __Usual this[int index]
		{
			get => Indexer[index];
			set => Indexer[index] = value;
		}

		public __Usual this[int index, int index2]
		{
			get => Indexer[index, index2];
			set => Indexer[index, index2] = value;
		}

		private IIndexer Indexer
		{
			get
			{
				if (o is IIndexer ix) return ix;
				throw new Error("Indexed access on a value of type " + type) { Gencode = 2 };
			}
		}

		// ---- errors ----
		internal static Error TypeError(string what, __Usual u) => new Error("Data type error: " + what + " of " + u.type) { Gencode = 33, Args = new __Array(u) };
		private static Error BinError(string op, __Usual a, __Usual b) => new Error("Data type error: " + a.type + " " + op + " " + b.type) { Gencode = 33, Args = new __Array(a, b) };

		// ---- conversions into a usual ----
		public static implicit operator __Usual(int v) => FromLong(v);
		public static implicit operator __Usual(uint v) => FromLong(v);
		/// <summary>
		/// Every 64-bit value gets type Long here, even outside the int range. The X# runtime keeps
		/// INT64 values in a usual of the separate Int64 type.
		/// </summary>
		public static implicit operator __Usual(long v) => FromLong(v);
		public static implicit operator __Usual(ulong v) => FromLong((long)v);
		public static implicit operator __Usual(short v) => FromLong(v);
		public static implicit operator __Usual(ushort v) => FromLong(v);
		public static implicit operator __Usual(byte v) => FromLong(v);
		public static implicit operator __Usual(sbyte v) => FromLong(v);
		public static implicit operator __Usual(bool v) => new __Usual(__UsualType.Logic, v ? 1 : 0, 0, 0, null);
		public static implicit operator __Usual(double v) => FromFloat(v, -1);
		public static implicit operator __Usual(float v) => FromFloat(v, -1);
		public static implicit operator __Usual(decimal v) => FromFloat((double)v, -1);
		public static implicit operator __Usual(__Float v) => FromFloat(v.Value, v.Decimals);
		public static implicit operator __Usual(string v) => v == null ? new __Usual(__UsualType.String, 0, 0, 0, "") : new __Usual(__UsualType.String, 0, 0, 0, v);
		// As in X#: NULL_ARRAY in a usual stays of type ARRAY (IsArray, ValType "A").
		public static implicit operator __Usual(__Array v) => new __Usual(__UsualType.Array, 0, 0, 0, v);
		public static implicit operator __Usual(__Symbol v) => new __Usual(__UsualType.Symbol, v.Id, 0, 0, null);
		public static implicit operator __Usual(__Date v) => new __Usual(__UsualType.Date, v.DayNumber, 0, 0, null);
		public static implicit operator __Usual(DateTime v) => (__Date)v;
		public static implicit operator __Usual(IntPtr v) => new __Usual(__UsualType.Ptr, (long)v, 0, 0, null);
		public static implicit operator __Usual(void* v) => new __Usual(__UsualType.Ptr, (long)v, 0, 0, null);
		// As in X#: a usual keeps a PSZ's text as a string (a null PSZ stays a null pointer).
		public static implicit operator __Usual(__Psz v) => v.IsNull ? new __Usual(__UsualType.Ptr, 0, 0, 0, null) : new __Usual(__UsualType.String, 0, 0, 0, v.ToString());
		public static implicit operator __Usual(__WinBool v) => (bool)v;
		public static implicit operator __Usual(Codeblock v) => v == null ? _NIL : new __Usual(__UsualType.Codeblock, 0, 0, 0, v);
		public static implicit operator __Usual(VObject v) => v == null ? _NIL : new __Usual(__UsualType.Object, 0, 0, 0, v);
		public static implicit operator __Usual(Exception v) => v == null ? _NIL : new __Usual(__UsualType.Object, 0, 0, 0, v);

		// ---- conversions out of a usual ----
		private long ToLong(string target)
		{
			switch (type)
			{
				case __UsualType.Long: case __UsualType.Logic: case __UsualType.Ptr: case __UsualType.Date: return l;
				case __UsualType.Float: return (long)Math.Round(d, MidpointRounding.AwayFromZero);
				case __UsualType.Void: return 0;
				case __UsualType.Symbol: return l;
				case __UsualType.Object:
					if (o is IConvertible c) return Convert.ToInt64(c);
					break;
			}
			throw TypeError("conversion to " + target, this);
		}

		private double ToDouble()
		{
			switch (type)
			{
				case __UsualType.Float: return d;
				case __UsualType.Long: case __UsualType.Logic: case __UsualType.Ptr: return l;
				case __UsualType.Void: return 0;
				case __UsualType.Object:
					if (o is IConvertible c) return Convert.ToDouble(c);
					break;
			}
			throw TypeError("conversion to FLOAT", this);
		}

		public static explicit operator int(__Usual u) => unchecked((int)u.ToLong("LONG"));
		public static explicit operator uint(__Usual u) => unchecked((uint)u.ToLong("DWORD"));
		public static explicit operator long(__Usual u) => u.ToLong("INT64");
		public static explicit operator ulong(__Usual u) => unchecked((ulong)u.ToLong("UINT64"));
		public static explicit operator short(__Usual u) => unchecked((short)u.ToLong("SHORT"));
		public static explicit operator ushort(__Usual u) => unchecked((ushort)u.ToLong("WORD"));
		public static explicit operator byte(__Usual u) => unchecked((byte)u.ToLong("BYTE"));
		public static explicit operator sbyte(__Usual u) => unchecked((sbyte)u.ToLong("SBYTE"));
		public static explicit operator char(__Usual u) => u.type == __UsualType.String && ((string)u.o).Length > 0 ? ((string)u.o)[0] : (char)u.ToLong("CHAR");
		public static explicit operator double(__Usual u) => u.ToDouble();
		public static explicit operator float(__Usual u) => (float)u.ToDouble();
		public static explicit operator decimal(__Usual u) => (decimal)u.ToDouble();
		public static explicit operator __Float(__Usual u) => new __Float(u.ToDouble(), 0, u.type == __UsualType.Float ? u.dec : 0);

		public static implicit operator bool(__Usual u)
		{
			switch (u.type)
			{
				case __UsualType.Logic: case __UsualType.Long: return u.l != 0;
				case __UsualType.Void: return false;
				case __UsualType.Object when u.o is bool b: return b;
			}
			throw TypeError("conversion to LOGIC", u);
		}

		public static explicit operator __WinBool(__Usual u) => new __WinBool((bool)u);

		public static explicit operator string(__Usual u)
		{
			switch (u.type)
			{
				case __UsualType.String: return (string)u.o;
				case __UsualType.Void: return null;
				case __UsualType.Symbol: return ((__Symbol)(uint)u.l).ToString();
				case __UsualType.Object when u.o is string || u.o == null: return (string)u.o;
			}
			throw TypeError("conversion to STRING", u);
		}

		public static explicit operator __Array(__Usual u)
		{
			switch (u.type)
			{
				case __UsualType.Array: return (__Array)u.o;
				case __UsualType.Void: return null;
				case __UsualType.Object when u.o == null: return null;
			}
			throw TypeError("conversion to ARRAY", u);
		}

		public static explicit operator __Symbol(__Usual u)
		{
			switch (u.type)
			{
				case __UsualType.Symbol: return (__Symbol)(uint)u.l;
				case __UsualType.String: return new __Symbol((string)u.o);
				case __UsualType.Void: return default;
			}
			throw TypeError("conversion to SYMBOL", u);
		}

		public static explicit operator __Date(__Usual u)
		{
			switch (u.type)
			{
				case __UsualType.Date: return __Date.FromDayNumber((int)u.l);
				case __UsualType.Void: return default;
				case __UsualType.Object when u.o is DateTime dt: return new __Date(dt);
			}
			throw TypeError("conversion to DATE", u);
		}

		public static explicit operator DateTime(__Usual u) => ((__Date)u).Value;

		public static explicit operator IntPtr(__Usual u)
		{
			switch (u.type)
			{
				case __UsualType.Ptr: case __UsualType.Long: return new IntPtr(u.l);
				case __UsualType.Void: return IntPtr.Zero;
				case __UsualType.Object when u.o is IntPtr p: return p;
			}
			throw TypeError("conversion to PTR", u);
		}

		public static explicit operator void*(__Usual u) => (void*)(IntPtr)u;
		public static explicit operator __Psz(__Usual u) => u.type == __UsualType.String ? new __Psz((string)u.o) : new __Psz((IntPtr)u);

		public static explicit operator Codeblock(__Usual u)
		{
			switch (u.type)
			{
				case __UsualType.Codeblock: return (Codeblock)u.o;
				case __UsualType.Void: return null;
				case __UsualType.Object when u.o is Codeblock cb: return cb;
			}
			throw TypeError("conversion to CODEBLOCK", u);
		}

		// ---- comparisons ----
		/// <summary>Exact comparison (the == operator): strings must be equal in full.</summary>
		internal static bool ExactEquals(__Usual a, __Usual b)
		{
			if (a.type == __UsualType.String && b.type == __UsualType.String) return string.Equals((string)a.o, (string)b.o, StringComparison.Ordinal);
			return BaseEquals(a, b, true);
		}

		private static bool BaseEquals(__Usual a, __Usual b, bool exact)
		{
			if (a.IsNumeric && b.IsNumeric)
			{
				if (a.type == __UsualType.Long && b.type == __UsualType.Long) return a.l == b.l;
				return __Float.Near(a.AsDouble, b.AsDouble);
			}
			if (a.type == __UsualType.Void || b.type == __UsualType.Void)
			{
				if (a.type == b.type) return true;
				__Usual other = a.type == __UsualType.Void ? b : a;
				return other.o == null && (other.type == __UsualType.Object || other.type == __UsualType.Array || other.type == __UsualType.Codeblock);
			}
			switch (a.type)
			{
				case __UsualType.Logic:
					if (b.type == __UsualType.Logic) return (a.l != 0) == (b.l != 0);
					break;
				case __UsualType.Date:
					if (b.type == __UsualType.Date) return a.l == b.l;
					break;
				case __UsualType.Symbol:
					if (b.type == __UsualType.Symbol) return a.l == b.l;
					if (b.type == __UsualType.String) return string.Equals(((__Symbol)(uint)a.l).ToString(), (string)b.o, StringComparison.OrdinalIgnoreCase);
					break;
				case __UsualType.String:
					if (b.type == __UsualType.Symbol) return string.Equals((string)a.o, ((__Symbol)(uint)b.l).ToString(), StringComparison.OrdinalIgnoreCase);
					break;
				case __UsualType.Ptr:
					if (b.type == __UsualType.Ptr || b.type == __UsualType.Long) return a.l == b.l;
					break;
				case __UsualType.Array: case __UsualType.Object: case __UsualType.Codeblock:
					if (b.type == __UsualType.Array || b.type == __UsualType.Object || b.type == __UsualType.Codeblock)
						return ReferenceEquals(a.o, b.o) || (a.o != null && !a.o.GetType().IsClass && a.o.Equals(b.o));
					return false;
			}
			if (b.type == __UsualType.Object || b.type == __UsualType.Array || b.type == __UsualType.Codeblock) return false;
			throw BinError("==", a, b);
		}

		/// <summary>The X# "=" comparison: with SetExact off a string equals another when it starts with it (an empty right side always matches).</summary>
		public static bool __InexactEquals(__Usual a, __Usual b)
		{
			if (a.type == __UsualType.String && b.type == __UsualType.String) return StringEqualsInexact((string)a.o, (string)b.o);
			return BaseEquals(a, b, false);
		}

		public static bool __InexactNotEquals(__Usual a, __Usual b)
		{
			if (a.type == __UsualType.String && b.type == __UsualType.String) return !StringEqualsInexact((string)a.o, (string)b.o);
			return !BaseEquals(a, b, false);
		}

		internal static bool StringEqualsInexact(string a, string b)
		{
			a = a ?? ""; b = b ?? "";
			if (RuntimeState.Exact) return string.Equals(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.Ordinal);
			if (b.Length == 0) return true;
			if (a.Length < b.Length) return false;
			return string.CompareOrdinal(a, 0, b, 0, b.Length) == 0;
		}

		internal static int Compare(__Usual a, __Usual b)
		{
			if (a.IsNumeric && b.IsNumeric)
			{
				if (a.type == __UsualType.Long && b.type == __UsualType.Long) return a.l.CompareTo(b.l);
				double x = a.AsDouble, y = b.AsDouble;
				return __Float.Near(x, y) ? 0 : x.CompareTo(y);
			}
			if (a.type == __UsualType.String && b.type == __UsualType.String) return RuntimeState.StringCompare((string)a.o, (string)b.o);
			if (a.type == __UsualType.Date && b.type == __UsualType.Date) return a.l.CompareTo(b.l);
			if (a.type == __UsualType.Logic && b.type == __UsualType.Logic) return (a.l != 0).CompareTo(b.l != 0);
			if (a.type == __UsualType.Symbol && b.type == __UsualType.Symbol) return string.CompareOrdinal(((__Symbol)(uint)a.l).ToString(), ((__Symbol)(uint)b.l).ToString());
			if (a.type == __UsualType.Ptr && b.type == __UsualType.Ptr) return a.l.CompareTo(b.l);
			if (a.type == __UsualType.Void && b.type == __UsualType.Void) return 0;
			throw BinError("compare", a, b);
		}

		public static bool operator ==(__Usual a, __Usual b) => ExactEquals(a, b);
		public static bool operator !=(__Usual a, __Usual b) => !ExactEquals(a, b);
		public static bool operator <(__Usual a, __Usual b) => Compare(a, b) < 0;
		public static bool operator >(__Usual a, __Usual b) => Compare(a, b) > 0;
		public static bool operator <=(__Usual a, __Usual b) => Compare(a, b) <= 0;
		public static bool operator >=(__Usual a, __Usual b) => Compare(a, b) >= 0;
		public static bool operator !(__Usual u) => !(bool)u;
		public static bool operator true(__Usual u) => (bool)u;
		public static bool operator false(__Usual u) => !(bool)u;

		// ---- arithmetic ----
		private static __Usual Number(__Usual a, __Usual b, double r)
		{
			int dd = Math.Max(a.type == __UsualType.Float ? a.dec : 0, b.type == __UsualType.Float ? b.dec : 0);
			return FromFloat(r, dd);
		}

		public static __Usual operator +(__Usual a, __Usual b)
		{
			if (a.type == __UsualType.String && b.type == __UsualType.String) return (string)a.o + (string)b.o;
			if (a.type == __UsualType.Long && b.type == __UsualType.Long) return FromLong(a.l + b.l);
			if (a.IsNumeric && b.IsNumeric) return Number(a, b, a.AsDouble + b.AsDouble);
			if (a.type == __UsualType.Date && b.IsNumeric) return __Date.FromDayNumber((int)a.l) + (int)b.AsDouble;
			if (b.type == __UsualType.Date && a.IsNumeric) return __Date.FromDayNumber((int)b.l) + (int)a.AsDouble;
			if (a.type == __UsualType.Ptr && b.IsNumeric) return new __Usual(__UsualType.Ptr, a.l + (long)b.AsDouble, 0, 0, null);
			throw BinError("+", a, b);
		}

		public static __Usual operator -(__Usual a, __Usual b)
		{
			if (a.type == __UsualType.String && b.type == __UsualType.String)
			{
				string s1 = (string)a.o, t1 = s1.TrimEnd(' ');
				return t1 + (string)b.o + new string(' ', s1.Length - t1.Length);
			}
			if (a.type == __UsualType.Long && b.type == __UsualType.Long) return FromLong(a.l - b.l);
			if (a.IsNumeric && b.IsNumeric) return Number(a, b, a.AsDouble - b.AsDouble);
			if (a.type == __UsualType.Date && b.type == __UsualType.Date) return FromLong(a.l - b.l);
			if (a.type == __UsualType.Date && b.IsNumeric) return __Date.FromDayNumber((int)a.l) - (int)b.AsDouble;
			if (a.type == __UsualType.Ptr && b.IsNumeric) return new __Usual(__UsualType.Ptr, a.l - (long)b.AsDouble, 0, 0, null);
			throw BinError("-", a, b);
		}

		public static __Usual operator *(__Usual a, __Usual b)
		{
			if (a.type == __UsualType.Long && b.type == __UsualType.Long) return FromLong(a.l * b.l);
			if (a.IsNumeric && b.IsNumeric)
			{
				int dd = (a.type == __UsualType.Float ? Math.Max(0, a.dec) : 0) + (b.type == __UsualType.Float ? Math.Max(0, b.dec) : 0);
				return FromFloat(a.AsDouble * b.AsDouble, dd);
			}
			throw BinError("*", a, b);
		}

		public static __Usual operator /(__Usual a, __Usual b)
		{
			if (a.IsNumeric && b.IsNumeric)
			{
				double y = b.AsDouble;
				if (y == 0) throw new Error("Division by zero") { Gencode = 5, Args = new __Array(a, b) };
				if (a.type == __UsualType.Long && b.type == __UsualType.Long && a.l % b.l == 0) return FromLong(a.l / b.l);
				return FromFloat(a.AsDouble / y, -1);
			}
			throw BinError("/", a, b);
		}

		public static __Usual operator %(__Usual a, __Usual b)
		{
			if (a.type == __UsualType.Long && b.type == __UsualType.Long)
			{
				if (b.l == 0) throw new Error("Division by zero") { Gencode = 5 };
				return FromLong(a.l % b.l);
			}
			if (a.IsNumeric && b.IsNumeric) return Number(a, b, a.AsDouble % b.AsDouble);
			throw BinError("%", a, b);
		}

		public static __Usual operator -(__Usual a)
		{
			if (a.type == __UsualType.Long) return FromLong(-a.l);
			if (a.type == __UsualType.Float) return FromFloat(-a.d, a.dec);
			throw TypeError("negation", a);
		}

		public static __Usual operator +(__Usual a) => a;
		public static __Usual operator ++(__Usual a) => a + 1;
		public static __Usual operator --(__Usual a) => a - 1;
	}
}
