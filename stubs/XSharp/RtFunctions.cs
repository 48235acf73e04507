// Stand-in for the X# runtime: XSharp.RT.Functions (strings, numbers, dates, arrays, type tests, codeblocks, memory, files).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using XSharp.Internal;

namespace XSharp.RT
{
	public static unsafe partial class Functions
	{
		// ================= conversion helper =================
		/// <summary>Converts a usual to a .NET parameter type (late binding and codeblock calls).</summary>
		public static object ConvertTo(__Usual u, Type t)
		{
			if (t == typeof(__Usual)) return u;
			if (t.IsByRef) t = t.GetElementType();
			if (t == typeof(__Usual)) return u;
			if (t == typeof(object)) return u.Value;
			if (u.IsNil) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return u.IsString ? (string)u : u.IsSymbol ? (string)u : u.Value?.ToString();
			if (t == typeof(bool)) return (bool)u;
			if (t == typeof(int)) return (int)u;
			if (t == typeof(uint)) return (uint)u;
			if (t == typeof(long)) return (long)u;
			if (t == typeof(ulong)) return (ulong)u;
			if (t == typeof(short)) return (short)u;
			if (t == typeof(ushort)) return (ushort)u;
			if (t == typeof(byte)) return (byte)u;
			if (t == typeof(sbyte)) return (sbyte)u;
			if (t == typeof(double)) return (double)u;
			if (t == typeof(float)) return (float)u;
			if (t == typeof(decimal)) return (decimal)u;
			if (t == typeof(__Float)) return (__Float)u;
			if (t == typeof(__Date)) return (__Date)u;
			if (t == typeof(DateTime)) return (DateTime)u;
			if (t == typeof(__Symbol)) return (__Symbol)u;
			if (t == typeof(__Array)) return (__Array)u;
			if (t == typeof(IntPtr)) return (IntPtr)u;
			if (t == typeof(__Psz)) return (__Psz)u;
			if (t.IsEnum) return Enum.ToObject(t, (long)u);
			object v = u.Value;
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
			return v;
		}

		// ================= settings-dependent number and date text =================
		internal static string FormatNumber(double value, int len, int dec)
		{
			string s = Math.Round(value, Math.Max(dec, 0), MidpointRounding.AwayFromZero).ToString("F" + Math.Max(dec, 0), CultureInfo.InvariantCulture);
			if (dec > 0 && RuntimeState.DecimalSep != '.') s = s.Replace('.', RuntimeState.DecimalSep);
			if (len > 0)
			{
				if (s.Length > len) return new string('*', len);
				s = s.PadLeft(len);
			}
			return s;
		}

		private static void NumberLayout(__Usual u, out int len, out int dec)
		{
			if (u.IsFloat)
			{
				dec = u.FloatDecimals >= 0 ? u.FloatDecimals : RuntimeState.Decimals;
				if (RuntimeState.Fixed) dec = RuntimeState.Decimals;
				len = 10 + (dec > 0 ? dec + 1 : 0);
			}
			else { dec = 0; len = 10; }
		}

		/// <summary>Number as text of the given length and decimals (default: 10 digits, SetDecimal for floats; a length without
		/// decimals: none, as Str2).</summary>
		public static string Str(params __Usual[] args)
		{
			__Usual nNumber = args != null && args.Length > 0 ? args[0] : __Usual._NIL, nLength = args != null && args.Length > 1 ? args[1] : __Usual._NIL, nDecimals = args != null && args.Length > 2 ? args[2] : __Usual._NIL;
			if (!nNumber.IsNumeric) throw __Usual.TypeError("Str", nNumber);
			NumberLayout(nNumber, out int len, out int dec);
			if (!nLength.IsNil && nDecimals.IsNil) dec = 0;
			if (!nDecimals.IsNil && (int)nDecimals >= 0) dec = (int)nDecimals; // -1: the default decimals
			if (!nLength.IsNil) len = (int)nLength;
			else if (!nDecimals.IsNil) len = 10 + (dec > 0 ? dec + 1 : 0);
			if (len < 0) len = 0;
			return FormatNumber(nNumber.IsFloat ? (double)nNumber : (long)nNumber, len, dec);
		}

		public static string Str2(__Float f, uint nLen) => FormatNumber(f.Value, (int)nLen, 0);
		public static string Str2(__Usual f, __Usual nLen) => FormatNumber((double)f, (int)nLen, 0);

		public static string NTrim(__Usual nNumber)
		{
			if (nNumber.IsNil) return "";
			if (nNumber.IsDate) return DToC((__Date)nNumber);
			if (!nNumber.IsNumeric) throw __Usual.TypeError("NTrim", nNumber);
			NumberLayout(nNumber, out int len, out int dec);
			return FormatNumber(nNumber.IsFloat ? (double)nNumber : (long)nNumber, 0, dec).Trim();
		}

		public static string StrZero(__Usual nNumber, __Usual nLength = default, __Usual nDecimals = default)
		{
			string s = Str(nNumber, nLength, nDecimals);
			bool neg = s.Contains("-");
			string t = s.Replace("-", " ").Replace(' ', '0');
			return neg ? "-" + t.Substring(1) : t;
		}

		/// <summary>Number in a text: leading blanks skipped, digits up to the first other char; the decimal separator set by SetDecimalSep (or '.') starts the decimals.</summary>
		public static __Usual Val(__Usual cNumber)
		{
			string s = cNumber.IsString ? (string)cNumber : cNumber.IsNil ? "" : cNumber.ToString();
			s = s.TrimStart(' ', '\t');
			char dsep = RuntimeState.DecimalSep;
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				long hv = 0; int k = 2;
				while (k < s.Length && Uri.IsHexDigit(s[k])) { hv = hv * 16 + Convert.ToInt32(s[k].ToString(), 16); k++; }
				return hv;
			}
			int i = 0; bool neg = false;
			if (i < s.Length && (s[i] == '-' || s[i] == '+')) { neg = s[i] == '-'; i++; }
			var sb = new StringBuilder();
			int decimals = -1;
			for (; i < s.Length; i++)
			{
				char c = s[i];
				if (c >= '0' && c <= '9') { sb.Append(c); if (decimals >= 0) decimals++; }
				else if ((c == dsep || c == '.') && decimals < 0) { sb.Append('.'); decimals = 0; }
				else if (c == ' ' && sb.Length == 0) continue;
				else if ((c == 'e' || c == 'E') && sb.Length > 0 && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
				{
					int j = i + 1; var exp = new StringBuilder(); if (s[j] == '-' || s[j] == '+') { exp.Append(s[j]); j++; }
					while (j < s.Length && char.IsDigit(s[j])) { exp.Append(s[j]); j++; }
					double m = double.Parse(sb.ToString().TrimEnd('.') == "" ? "0" : sb.ToString(), CultureInfo.InvariantCulture) * Math.Pow(10, int.Parse(exp.ToString(), CultureInfo.InvariantCulture));
					return __Usual.FromFloat(neg ? -m : m, Math.Max(decimals, 0));
				}
				else break;
			}
			string num = sb.ToString();
			if (num.Length == 0 || num == ".") return decimals >= 0 ? __Usual.FromFloat(0, decimals) : (__Usual)0;
			if (decimals < 0)
			{
				if (long.TryParse(num, NumberStyles.None, CultureInfo.InvariantCulture, out long lv) && lv <= int.MaxValue) return neg ? -lv : lv;
				double big = double.Parse(num, CultureInfo.InvariantCulture);
				return __Usual.FromFloat(neg ? -big : big, 0);
			}
			double dv = double.Parse(num.EndsWith(".") ? num + "0" : num, CultureInfo.InvariantCulture);
			return __Usual.FromFloat(neg ? -dv : dv, decimals);
		}

		// ================= dates =================
		private static string DateFormatNow()
		{
			string f = RuntimeState.DateFormat.ToUpperInvariant();
			bool century = RuntimeState.Get(XSharp.Set.Century, false);
			if (century && !f.Contains("YYYY")) f = f.Replace("YY", "YYYY");
			if (!century && f.Contains("YYYY")) f = f.Replace("YYYY", "YY");
			return f;
		}

		/// <summary>Date as text in the format of SetDateFormat/SetCentury; the null date gives blanks in that layout.</summary>
		public static string DToC(__Date dDate)
		{
			string f = DateFormatNow();
			if (dDate.IsEmpty)
			{
				var sb = new StringBuilder();
				foreach (char c in f) sb.Append(c == 'D' || c == 'M' || c == 'Y' ? ' ' : c);
				return sb.ToString();
			}
			string r = f;
			r = r.Contains("YYYY") ? r.Replace("YYYY", dDate.Year.ToString("0000")) : r.Replace("YY", (dDate.Year % 100).ToString("00"));
			r = r.Replace("MM", dDate.Month.ToString("00")).Replace("DD", dDate.Day.ToString("00"));
			return r;
		}

		public static string DToC(__Usual dDate) => dDate.IsNil ? DToC(default(__Date)) : DToC((__Date)dDate);

		/// <summary>Text in the SetDateFormat layout to a date; an invalid text gives the null date. Two-digit years follow SetEpoch.</summary>
		public static __Date CToD(string cDate)
		{
			if (string.IsNullOrWhiteSpace(cDate)) return default;
			string f = DateFormatNow();
			int posD = f.IndexOf("DD", StringComparison.Ordinal), posM = f.IndexOf("MM", StringComparison.Ordinal), posY = f.IndexOf("YY", StringComparison.Ordinal);
			var order = new List<(int pos, char kind)> { (posD, 'D'), (posM, 'M'), (posY, 'Y') };
			order.Sort((a, b) => a.pos.CompareTo(b.pos));
			string[] parts = cDate.Trim().Split(new[] { '.', '/', '-', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 3) return default;
			int d = 0, m = 0, y = 0;
			for (int i = 0; i < 3; i++)
			{
				if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out int v)) return default;
				switch (order[i].kind) { case 'D': d = v; break; case 'M': m = v; break; default: y = v; if (parts[i].Length <= 2) y = ExpandYear(v); break; }
			}
			return new __Date(y, m, d);
		}

		public static __Date CToD(__Usual cDate) => cDate.IsString ? CToD((string)cDate) : default;

		private static int ExpandYear(int yy)
		{
			int epoch = RuntimeState.Epoch;
			int century = epoch / 100 * 100;
			int y = century + yy;
			if (y < epoch) y += 100;
			return y;
		}

		public static string DToS(__Date dDate) => dDate.IsEmpty ? "        " : dDate.Year.ToString("0000") + dDate.Month.ToString("00") + dDate.Day.ToString("00");
		public static string DToS(__Usual dDate) => DToS(dDate.IsNil ? default : (__Date)dDate);

		public static __Date SToD(string cDate)
		{
			if (string.IsNullOrWhiteSpace(cDate) || cDate.Length < 8) return default;
			if (!int.TryParse(cDate.Substring(0, 4), out int y) || !int.TryParse(cDate.Substring(4, 2), out int m) || !int.TryParse(cDate.Substring(6, 2), out int d)) return default;
			return new __Date(y, m, d);
		}

		public static __Date Today() => new __Date(DateTime.Today);
		public static __Date ConDate(__Usual dwYear, __Usual dwMonth, __Usual dwDay) => new __Date((int)dwYear, (int)dwMonth, (int)dwDay);
		public static uint Year(__Date d) => (uint)d.Year;
		public static uint Year(__Usual d) => (uint)((__Date)d).Year;
		public static uint Month(__Date d) => (uint)d.Month;
		public static uint Month(__Usual d) => (uint)((__Date)d).Month;
		public static uint Day(__Date d) => (uint)d.Day;
		public static uint Day(__Usual d) => (uint)((__Date)d).Day;
		public static uint DoW(__Usual d) { __Date x = (__Date)d; return x.IsEmpty ? 0u : (uint)x.Value.DayOfWeek + 1; }

		/// <summary>4-byte string holding the Julian day number of the date.</summary>
		public static string Date2Bin(__Usual dValue) => XSharp.Core.Functions.L2Bin(((__Date)dValue).Julian);
		public static __Date Bin2Date(__Usual cString) => __Date.FromJulian(XSharp.Core.Functions.Bin2L((string)cString));

		/// <summary>12-byte string: the 8 bytes of the double, then 2 bytes length and 2 bytes decimals.</summary>
		public static string F2Bin(__Float f)
		{
			byte[] b = new byte[12];
			BitConverter.GetBytes(f.Value).CopyTo(b, 0);
			BitConverter.GetBytes((short)f.Digits).CopyTo(b, 8);
			BitConverter.GetBytes((short)f.Decimals).CopyTo(b, 10);
			return Ansi.GetString(b, 12);
		}

		public static __Float Bin2F(__Usual cString)
		{
			byte[] b = Ansi.GetBytes(((string)cString ?? "").PadRight(12, '\0'));
			return new __Float(BitConverter.ToDouble(b, 0), BitConverter.ToInt16(b, 8), BitConverter.ToInt16(b, 10));
		}
	}
}
