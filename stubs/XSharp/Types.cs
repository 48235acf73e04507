// Stand-in for the X# runtime: __Symbol, __Date, __Float, __Psz, __WinBool, __Array, IIndexer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using XSharp.Internal;

namespace XSharp
{
	/// <summary>Indexed access with 0-based positions (as compiled code uses it).</summary>
	public interface IIndexer
	{
		__Usual this[int index] { get; set; }
		__Usual this[int index, int index2] { get; set; }
	}

	/// <summary>Upper-case interned symbol; the number is its slot in the symbol table (0 = null symbol).</summary>
	[Serializable]
	public struct __Symbol : IEquatable<__Symbol>
	{
		private static readonly List<string> names = new List<string> { "" };
		private static readonly Dictionary<string, uint> index = new Dictionary<string, uint>(StringComparer.Ordinal);
		private readonly uint id;

		public __Symbol(string name)
		{
			string key = (name ?? "").ToUpperInvariant();
			lock (names)
			{
				if (!index.TryGetValue(key, out id))
				{
					id = (uint)names.Count;
					names.Add(key);
					index[key] = id;
				}
			}
			if (key.Length == 0) id = 0;
		}

		private __Symbol(uint id) { this.id = id; }

		internal uint Id => id;
		public override string ToString() { lock (names) return id < names.Count ? names[(int)id] : ""; }
		public bool Equals(__Symbol other) => id == other.id;
		public override bool Equals(object obj) => obj is __Symbol s && s.id == id;
		public override int GetHashCode() => (int)id;

		public static implicit operator __Symbol(string s) => new __Symbol(s);
		public static explicit operator string(__Symbol s) => s.ToString();
		public static explicit operator uint(__Symbol s) => s.id;
		public static explicit operator __Symbol(uint n) { lock (names) return n < names.Count ? new __Symbol(n) : default; }
		public static bool operator ==(__Symbol a, __Symbol b) => a.id == b.id;
		public static bool operator !=(__Symbol a, __Symbol b) => a.id != b.id;
	}

	/// <summary>Date value; default is the null date.</summary>
	[Serializable]
	public struct __Date : IComparable<__Date>, IEquatable<__Date>
	{
		// days since 0001-01-01 plus one; 0 = null date
		private readonly int days;

		public __Date(int year, int month, int day)
		{
			days = 0;
			try { days = (int)(new DateTime(year, month, day).Ticks / TimeSpan.TicksPerDay) + 1; } catch (ArgumentOutOfRangeException) { days = 0; }
		}

		public __Date(DateTime dt) { days = dt == DateTime.MinValue ? 0 : (int)(dt.Date.Ticks / TimeSpan.TicksPerDay) + 1; }

		private __Date(int dayNumber, bool raw) { days = dayNumber < 0 ? 0 : dayNumber; }

		public static __Date NullDate() => default;
		public bool IsEmpty => days == 0;
		public int Year => IsEmpty ? 0 : Value.Year;
		public int Month => IsEmpty ? 0 : Value.Month;
		public int Day => IsEmpty ? 0 : Value.Day;
		public DateTime Value => IsEmpty ? DateTime.MinValue : new DateTime((long)(days - 1) * TimeSpan.TicksPerDay);
		internal int DayNumber => days;
		internal static __Date FromDayNumber(int n) => new __Date(n, true);

		/// <summary>Julian day number (as stored by Date2Bin); 0 for the null date.</summary>
		internal int Julian => IsEmpty ? 0 : days + 1721425;
		internal static __Date FromJulian(int j) => j <= 1721425 ? default : new __Date(j - 1721425, true);

		public override string ToString() => XSharp.RT.Functions.DToC(this);
		public int CompareTo(__Date other) => days.CompareTo(other.days);
		public bool Equals(__Date other) => days == other.days;
		public override bool Equals(object obj) => obj is __Date d && d.days == days;
		public override int GetHashCode() => days;

		public static explicit operator DateTime(__Date d) => d.Value;
		public static explicit operator __Date(DateTime dt) => new __Date(dt);
		public static __Date operator +(__Date d, int n) => d.IsEmpty ? d : new __Date(d.days + n, true);
		public static __Date operator +(__Date d, double n) => d.IsEmpty ? d : new __Date(d.days + (int)n, true);
		public static __Date operator -(__Date d, int n) => d.IsEmpty ? d : new __Date(d.days - n, true);
		public static __Date operator -(__Date d, double n) => d.IsEmpty ? d : new __Date(d.days - (int)n, true);
		public static int operator -(__Date a, __Date b) => a.days - b.days;
		public static bool operator ==(__Date a, __Date b) => a.days == b.days;
		public static bool operator !=(__Date a, __Date b) => a.days != b.days;
		public static bool operator <(__Date a, __Date b) => a.days < b.days;
		public static bool operator >(__Date a, __Date b) => a.days > b.days;
		public static bool operator <=(__Date a, __Date b) => a.days <= b.days;
		public static bool operator >=(__Date a, __Date b) => a.days >= b.days;
	}

	/// <summary>Floating point number with display length and decimals.</summary>
	[Serializable]
	public struct __Float : IComparable<__Float>, IEquatable<__Float>
	{
		private readonly double value;
		private readonly int digits;
		private readonly int decimals; // -1 = not set (SetDecimal applies)

		public __Float(double value, int digits, int decimals) { this.value = value; this.digits = digits; this.decimals = decimals; }
		public __Float(double value) : this(value, 0, -1) { }

		public double Value => value;
		public int Digits => digits;
		public int Decimals => decimals;

		/// <summary>Floats compare equal within a small delta relative to their size (ten significant digits), as the runtime's float delta lets them.</summary>
		internal static bool Near(double a, double b) => a == b || Math.Abs(a - b) <= 1e-10 * Math.Max(1.0, Math.Max(Math.Abs(a), Math.Abs(b)));

		public override string ToString() => XSharp.RT.Functions.NTrim(this);
		public int CompareTo(__Float other) => Near(value, other.value) ? 0 : value.CompareTo(other.value);
		public bool Equals(__Float other) => Near(value, other.value);
		public override bool Equals(object obj) => obj is __Float f && Near(f.value, value);
		public override int GetHashCode() => value.GetHashCode();

		public static implicit operator __Float(double d) => new __Float(d);
		public static implicit operator double(__Float f) => f.value;
		public static explicit operator float(__Float f) => (float)f.value;
		public static explicit operator int(__Float f) => (int)f.value;
		public static explicit operator long(__Float f) => (long)f.value;
		public static explicit operator uint(__Float f) => (uint)f.value;
		public static __Float operator +(__Float a, __Float b) => new __Float(a.value + b.value, Math.Max(a.digits, b.digits), Math.Max(a.decimals, b.decimals));
		public static __Float operator -(__Float a, __Float b) => new __Float(a.value - b.value, Math.Max(a.digits, b.digits), Math.Max(a.decimals, b.decimals));
		public static __Float operator *(__Float a, __Float b) => new __Float(a.value * b.value, 0, a.decimals < 0 || b.decimals < 0 ? -1 : a.decimals + b.decimals);
		public static __Float operator /(__Float a, __Float b) => new __Float(a.value / b.value);
		public static __Float operator -(__Float a) => new __Float(-a.value, a.digits, a.decimals);
		public static bool operator ==(__Float a, __Float b) => Near(a.value, b.value);
		public static bool operator !=(__Float a, __Float b) => !Near(a.value, b.value);
		public static bool operator <(__Float a, __Float b) => a.CompareTo(b) < 0;
		public static bool operator >(__Float a, __Float b) => a.CompareTo(b) > 0;
		public static bool operator <=(__Float a, __Float b) => a.CompareTo(b) <= 0;
		public static bool operator >=(__Float a, __Float b) => a.CompareTo(b) >= 0;
	}

	/// <summary>Pointer to a zero-terminated ANSI string in unmanaged memory.</summary>
	public unsafe struct __Psz
	{
		private readonly IntPtr ptr;

		public __Psz(IntPtr p) { ptr = p; }
		public __Psz(void* p) { ptr = (IntPtr)p; }
		public __Psz(string s) { ptr = Ansi.ToUnmanaged(s); }

		public IntPtr Address => ptr;
		public bool IsNull => ptr == IntPtr.Zero;
		public int Length => ptr == IntPtr.Zero ? 0 : Ansi.Length(ptr);
		public byte this[int index] => ((byte*)ptr)[index];
		public override string ToString() => Ansi.FromUnmanaged(ptr);
		public void Free() { LowMemory.Free(ptr); }
		public override bool Equals(object obj) => obj is __Psz p && p.ptr == ptr;
		public override int GetHashCode() => ptr.GetHashCode();

		public static explicit operator IntPtr(__Psz p) => p.ptr;
		public static explicit operator void*(__Psz p) => (void*)p.ptr;
		public static explicit operator byte*(__Psz p) => (byte*)p.ptr;
		public static explicit operator string(__Psz p) => p.ToString();
		public static explicit operator __Psz(IntPtr p) => new __Psz(p);
		public static explicit operator __Psz(string s) => new __Psz(s);
		public static explicit operator int(__Psz p) => (int)(long)p.ptr;
		public static bool operator ==(__Psz a, __Psz b) => a.ptr == b.ptr;
		public static bool operator !=(__Psz a, __Psz b) => a.ptr != b.ptr;
	}

	/// <summary>Windows BOOL (4 bytes).</summary>
	[Serializable]
	public struct __WinBool
	{
		private readonly int value;
		public __WinBool(bool b) { value = b ? 1 : 0; }
		public static explicit operator __WinBool(bool b) => new __WinBool(b);
		public static implicit operator bool(__WinBool b) => b.value != 0;
		public override string ToString() => (value != 0).ToString();
	}

	/// <summary>Dynamic array of usuals. The C# indexer is 0-based (compiled code subtracts 1); the functions count from 1.</summary>
	[Serializable]
	public class __Array : IIndexer, IEnumerable<__Usual>
	{
		internal readonly List<__Usual> items;

		public __Array() { items = new List<__Usual>(); }
		public __Array(params __Usual[] elements) { items = new List<__Usual>(elements ?? new __Usual[0]); }
		public __Array(object[] elements) : this()
		{
			if (elements != null) foreach (object o in elements) items.Add(new __Usual(o));
		}
		public __Array(IEnumerable<__Usual> elements) { items = new List<__Usual>(elements); }

		public int Length => items.Count;
		internal int Count => items.Count;

		public __Usual this[int index]
		{
			get
			{
				if (index < 0 || index >= items.Count) throw BoundError(index + 1);
				return items[index];
			}
			set
			{
				if (index < 0 || index >= items.Count) throw BoundError(index + 1);
				items[index] = value;
			}
		}

		public __Usual this[int index, int index2]
		{
			get => Sub(index)[index2];
			set => Sub(index)[index2] = value;
		}

		public __Usual this[int index, int index2, int index3]
		{
			get => Sub(index).Sub(index2)[index3];
			set => Sub(index).Sub(index2)[index3] = value;
		}

		public __Usual this[params int[] indices]
		{
			get
			{
				__Array a = this;
				for (int i = 0; i < indices.Length - 1; i++) a = a.Sub(indices[i]);
				return a[indices[indices.Length - 1]];
			}
			set
			{
				__Array a = this;
				for (int i = 0; i < indices.Length - 1; i++) a = a.Sub(indices[i]);
				a[indices[indices.Length - 1]] = value;
			}
		}

		private __Array Sub(int index)
		{
			__Usual u = this[index];
			if (u.IsArray) return (__Array)u;
			throw new Error("Array access: element " + (index + 1) + " is not an array") { Gencode = 2 };
		}

		private static Error BoundError(int pos) => new Error("Array index out of bounds: " + pos) { Gencode = 2 };

		public void Add(__Usual u) => items.Add(u);
		public void Add(object o) => items.Add(new __Usual(o));
		internal void Resize(int n)
		{
			if (n < 0) n = 0;
			if (n < items.Count) items.RemoveRange(n, items.Count - n);
			while (items.Count < n) items.Add(__Usual._NIL);
		}
		internal void Insert(int pos0, __Usual u) => items.Insert(pos0, u);
		internal void RemoveAt(int pos0) => items.RemoveAt(pos0);
		public __Usual[] ToArray() => items.ToArray();

		public IEnumerator<__Usual> GetEnumerator() => items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
		public override string ToString() => "{[" + items.Count + "]}";
	}
}

namespace XSharp.Internal
{
	/// <summary>ANSI (single byte, Windows-1252 both ways) conversions used by psz, memory and file functions.</summary>
	internal static unsafe class Ansi
	{
		internal static byte[] GetBytes(string s)
		{
			if (s == null) return new byte[0];
			byte[] b = new byte[s.Length];
			for (int i = 0; i < s.Length; i++) b[i] = ToByte(s[i]);
			return b;
		}

		private static readonly Encoding cp1252 = TryGet1252();
		private static Encoding TryGet1252() { try { return Encoding.GetEncoding(1252); } catch { return null; } }

		internal static byte ToByte(char c)
		{
			if (c < 256) return (byte)c;
			if (cp1252 != null) { byte[] b = cp1252.GetBytes(new[] { c }); if (b.Length == 1) return b[0]; }
			return (byte)'?';
		}

		/// <summary>The character of a byte in the same code page ToByte writes (Windows-1252: 0x80 is €, 0x96 is –).</summary>
		internal static char ToChar(byte b)
		{
			if (b < 0x80 || b >= 0xA0 || cp1252 == null) return (char)b;
			return cp1252.GetChars(new[] { b })[0];
		}

		internal static string GetString(byte* p, int len)
		{
			if (p == null || len <= 0) return "";
			char[] c = new char[len];
			for (int i = 0; i < len; i++) c[i] = ToChar(p[i]);
			return new string(c);
		}

		internal static string GetString(byte[] b, int len)
		{
			char[] c = new char[len];
			for (int i = 0; i < len; i++) c[i] = ToChar(b[i]);
			return new string(c);
		}

		internal static int Length(IntPtr p)
		{
			byte* b = (byte*)p; int n = 0;
			while (b[n] != 0) n++;
			return n;
		}

		internal static IntPtr ToUnmanaged(string s)
		{
			if (s == null) return IntPtr.Zero;
			IntPtr p = LowMemory.Alloc(s.Length + 1);
			byte* b = (byte*)p;
			for (int i = 0; i < s.Length; i++) b[i] = ToByte(s[i]);
			b[s.Length] = 0;
			return p;
		}

		internal static string FromUnmanaged(IntPtr p) => p == IntPtr.Zero ? "" : GetString((byte*)p, Length(p));
	}
}
