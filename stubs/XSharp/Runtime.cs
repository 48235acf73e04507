// Stand-in for the X# runtime: RuntimeState and settings, XSharpDialect, VObject, attributes, CompilerServices, RDD enums.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace XSharp
{
	public enum XSharpDialect { Core = 0, VO = 1, Vulcan = 2, Harbour = 3, FoxPro = 4, XPP = 5, dBase = 6 }

	/// <summary>Numbers of the SET settings (Set()).</summary>
	public enum Set
	{
		Exact = 1, Fixed = 2, Decimals = 3, DateFormat = 4, Epoch = 5, Path = 6, Default = 7, Exclusive = 8,
		SoftSeek = 9, Unique = 10, Deleted = 11, Century = 98, DecimalSep = 99, ThousandSep = 100, International = 101,
		Collation = 102, Ansi = 103, DateCountry = 104,
	}

	/// <summary>Global state of the runtime: compiler options of the main module and the SET values.</summary>
	public static class RuntimeState
	{
		public static Module AppModule;
		public static bool CompilerOptionOVF;
		public static bool CompilerOptionVO11;
		public static bool CompilerOptionVO13;
		public static bool CompilerOptionFox2;
		public static XSharpDialect Dialect = XSharpDialect.Core;

		private static readonly Dictionary<Set, object> settings = new Dictionary<Set, object>
		{
			{ Set.Exact, false }, { Set.Fixed, false }, { Set.Decimals, 2 }, { Set.DateFormat, "MM/DD/YY" }, { Set.Epoch, 1900 },
			{ Set.Exclusive, true }, { Set.Deleted, false }, { Set.Century, false }, { Set.DecimalSep, (int)'.' }, { Set.ThousandSep, (int)',' },
			{ Set.International, "CLIPPER" }, { Set.Collation, "CLIPPER" }, { Set.Ansi, true }, { Set.DateCountry, 1 }, { Set.Default, "" }, { Set.Path, "" },
		};

		public static object GetValue(Set s) { lock (settings) return settings.TryGetValue(s, out object v) ? v : null; }

		public static object SetValue(Set s, object value)
		{
			lock (settings)
			{
				settings.TryGetValue(s, out object old);
				if (value != null) settings[s] = value;
				return old;
			}
		}

		internal static T Get<T>(Set s, T dflt) { object v = GetValue(s); return v is T t ? t : dflt; }

		public static bool Exact => Get(Set.Exact, false);
		public static int Decimals => Get(Set.Decimals, 2);
		public static bool Fixed => Get(Set.Fixed, false);
		public static char DecimalSep => (char)Get(Set.DecimalSep, (int)'.');
		public static char ThousandSep => (char)Get(Set.ThousandSep, (int)',');
		public static string DateFormat => Get(Set.DateFormat, "MM/DD/YY");
		public static int Epoch => Get(Set.Epoch, 1900);

		/// <summary>String order: ordinal for CLIPPER collation, culture order for WINDOWS collation.</summary>
		internal static int StringCompare(string a, string b)
		{
			a = a ?? ""; b = b ?? "";
			if (!Exact && b.Length < a.Length && b.Length > 0) a = a.Substring(0, b.Length);
			if (!Exact && b.Length == 0) return 0;
			if (string.Equals(Get(Set.Collation, "CLIPPER"), "WINDOWS", StringComparison.OrdinalIgnoreCase))
				return string.Compare(a, b, System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CompareOptions.None);
			// Every collation other than WINDOWS ends in plain ordinal order in this stub. The X#
			// runtime has more collation modes and compares CLIPPER strings through a collation
			// weight table, so sort results can differ from it.
			return string.CompareOrdinal(a, b);
		}
	}

	/// <summary>Root class of the VO class libraries; lets their objects go into a USUAL.</summary>
	[Serializable]
	public class VObject
	{
		public VObject() { }
		public virtual void Destroy() { }
		public virtual __Usual Axit() => __Usual._NIL;
	}
}

namespace XSharp.Internal
{
	/// <summary>Marks a CLIPPER method (params __Usual[]) and names its declared parameters.</summary>
	[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ClipperCallingConventionAttribute : Attribute
	{
		public ClipperCallingConventionAttribute(string[] parameterNames) { ParameterNames = parameterNames ?? new string[0]; }
		public string[] ParameterNames { get; }
	}

	/// <summary>VO structure with its size and alignment.</summary>
	[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = false)]
	public sealed class VoStructAttribute : Attribute
	{
		public VoStructAttribute(int size, int largestMember) { Size = size; LargestMember = largestMember; }
		public int Size { get; }
		public int LargestMember { get; }
	}

	/// <summary>The declared (X#) type of a parameter typed differently in IL.</summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ActualTypeAttribute : Attribute
	{
		public ActualTypeAttribute(Type value) { Value = value; }
		public Type Value { get; }
	}

	/// <summary>Default value of an optional parameter (value and kind).</summary>
	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
	public sealed class DefaultParameterValueAttribute : Attribute
	{
		public DefaultParameterValueAttribute(object value, int flag) { Value = value; Flag = flag; }
		public object Value { get; }
		public int Flag { get; }
	}

	/// <summary>Helpers the compiler calls: temporary PSZ strings, BEGIN SEQUENCE bookkeeping.</summary>
	public static class CompilerServices
	{
		[ThreadStatic] private static int sequenceLevel;

		public static IntPtr String2Psz(string s, List<IntPtr> list)
		{
			IntPtr p = Ansi.ToUnmanaged(s ?? "");
			list?.Add(p);
			return p;
		}

		public static void String2PszRelease(List<IntPtr> list)
		{
			if (list == null) return;
			foreach (IntPtr p in list) LowMemory.Free(p);
			list.Clear();
		}

		public static void EnterBeginSequence() { sequenceLevel++; }
		public static void ExitBeginSequence() { if (sequenceLevel > 0) sequenceLevel--; }
		internal static bool InSequence => sequenceLevel > 0;
	}
}

namespace XSharp.RDD.Enums
{
	public enum DbOrder_Info { DBOI_CONDITION = 1, DBOI_EXPRESSION = 2, DBOI_POSITION = 3, DBOI_RECNO = 4, DBOI_NAME = 5, DBOI_NUMBER = 6, DBOI_BAGNAME = 7, DBOI_BAGEXT = 8, DBOI_ISCOND = 15, DBOI_ISDESC = 16, DBOI_UNIQUE = 17 }
	public enum DbInfo { DBI_ISDBF = 1, DBI_CANPUTREC = 2, DBI_GETHEADERSIZE = 3, DBI_LASTUPDATE = 4, DBI_GETDELIMITER = 5, DBI_SETDELIMITER = 6, DBI_GETRECSIZE = 7, DBI_GETLOCKARRAY = 8, DBI_TABLEEXT = 9, DBI_ISFLOCK = 20, DBI_FULLPATH = 10, DBI_FILEHANDLE = 11, DBI_SHARED = 36 }
	public enum DbRecordInfo { DBRI_DELETED = 1, DBRI_LOCKED = 2, DBRI_RECSIZE = 3, DBRI_RECNO = 4, DBRI_UPDATED = 5 }
}

namespace XSharp.RDD { internal static class RddNamespace { } }
namespace XSharp.Data { internal static class DataNamespace { } }
namespace XSharp.Core.Native { internal static class NativeNamespace { } }
namespace XSharp.Core.Internal { internal static class InternalNamespace { } }
