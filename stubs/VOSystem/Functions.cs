// Stand-in for the functions of the VO System, RDD and Internet class libraries (VOSystemClasses, VORDDClasses, VOInternetClasses .Functions).
using System;
using XSharp;

namespace VOSystemClasses
{
	public static class Functions
	{
		/// <summary>Start-up procedure of the library (called by the program's start code); nothing to set up.</summary>
		public static void __n9f7b49565799606c48825301() { }

		/// <summary>Exit procedure of the library; nothing to release.</summary>
		public static void __n8d3551ed425ab232d0c4330b() { }
	}
}

namespace VORDDClasses
{
	/// <summary>The RDD classes' functions: the code imports the namespace (using VORDDClasses) but calls none.</summary>
	public static class Functions
	{
	}
}

namespace VOInternetClasses
{
	public static class Functions
	{
		internal static int nLastSocketError;

		/// <summary>Splits a list ("a, b") at the delimiter's non-blank characters (blanks only when it has no other) into trimmed, non-empty strings.</summary>
		public static __Array __StrList2Array(__Usual cList, __Usual cDelimiters)
		{
			string c = __Usual.ToObject(cList) as string ?? "";
			string d = __Usual.ToObject(cDelimiters) as string;
			string t = (d ?? ",").Replace(" ", "");
			char[] seps = t.Length > 0 ? t.ToCharArray() : new[] { ' ' };
			var a = new __Array();
			foreach (string s in c.Split(seps, StringSplitOptions.RemoveEmptyEntries))
				if (s.Trim().Length > 0)
					a.Add(new __Usual(s.Trim()));
			return a;
		}

		/// <summary>The error code of the last failed socket or connection call.</summary>
		public static int WSAGetLastError() => nLastSocketError;
	}
}
