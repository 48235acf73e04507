// Stand-in helpers of the VO System/Internet classes: reading CLIPPER arguments and late-bound calls.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using XSharp;

namespace VO
{
	/// <summary>
	/// Turns CLIPPER argument arrays of __Usual into plain .NET values, where a missing argument or
	/// NIL gives an empty string or zero, numbers round half to even (2.5 gives 2) and text that
	/// does not parse gives zero. It also calls a method by name through reflection, searching from
	/// the object's own type up through its base types.
	/// </summary>
	internal static class U
	{
		internal static readonly Encoding Ansi = GetAnsi();

		static Encoding GetAnsi()
		{
			try { return Encoding.GetEncoding(1252); } catch { return Encoding.GetEncoding(28591); }
		}

		internal static __Usual Arg(__Usual[] args, int i) => args != null && args.Length > i ? args[i] : __Usual._NIL;

		internal static bool IsNil(__Usual u) => __Usual.ToObject(u) == null;

		internal static bool IsNumber(object o) =>
			o is int || o is uint || o is long || o is ulong || o is short || o is ushort || o is byte || o is sbyte
			|| o is double || o is float || o is decimal || o is __Float;

		internal static string Str(__Usual u)
		{
			object o = __Usual.ToObject(u);
			if (o == null) return "";
			if (o is string s) return s;
			if (o is __Symbol sym) return (string)sym;
			return o.ToString();
		}

		internal static __Symbol Sym(__Usual u)
		{
			object o = __Usual.ToObject(u);
			if (o is __Symbol s) return s;
			return new __Symbol(o == null ? "" : o.ToString());
		}

		internal static long Int(__Usual u) => Int(__Usual.ToObject(u));

		internal static long Int(object o)
		{
			if (o == null) return 0;
			if (o is __Float f) return (long)Math.Round(f.Value);
			if (o is bool b) return b ? 1 : 0;
			if (IsNumber(o)) return (long)Math.Round(Convert.ToDouble(o, CultureInfo.InvariantCulture));
			long.TryParse(o.ToString().Trim(), out long n);
			return n;
		}

		internal static double Num(object o)
		{
			if (o == null) return 0;
			if (o is __Float f) return f.Value;
			if (IsNumber(o)) return Convert.ToDouble(o, CultureInfo.InvariantCulture);
			double.TryParse(o.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d);
			return d;
		}

		internal static bool Logic(__Usual u)
		{
			object o = __Usual.ToObject(u);
			return o is bool b ? b : o != null && IsNumber(o) && Num(o) != 0;
		}

		/// <summary>Late-bound call of a CLIPPER method (or any method) by name, ignoring case, on the most derived class that has it.</summary>
		internal static bool TryCall(object target, string name, out __Usual result, params __Usual[] args)
		{
			result = __Usual._NIL;
			if (target == null) return false;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				object r;
				if (ps.Length == 1 && ps[0].ParameterType == typeof(__Usual[]))
					r = m.Invoke(target, new object[] { args });
				else
				{
					object[] a = new object[ps.Length];
					for (int i = 0; i < ps.Length; i++)
					{
						object v = i < args.Length ? __Usual.ToObject(args[i]) : null;
						if (ps[i].ParameterType == typeof(__Usual)) a[i] = i < args.Length ? args[i] : __Usual._NIL;
						else if (v != null && !ps[i].ParameterType.IsInstanceOfType(v)) a[i] = Convert.ChangeType(v, ps[i].ParameterType, CultureInfo.InvariantCulture);
						else a[i] = v ?? (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
					}
					r = m.Invoke(target, a);
				}
				result = r is __Usual u ? u : (m.ReturnType == typeof(void) ? __Usual._NIL : new __Usual(r));
				return true;
			}
			return false;
		}
	}
}
