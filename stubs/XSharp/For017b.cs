// Stand-in for the X# runtime, names 017's loan-list dialogs use: the Vulcan-dialect CLIPPER calling-convention attribute and nil, and ADir.
namespace XSharp.Vulcan
{
	/// <summary>Calling conventions a method can be marked with; the dialogs use only Clipper (untyped, any number of arguments).</summary>
	public enum CallingConvention { Clipper }

	/// <summary>Marks a method with its calling convention; it only records the value.</summary>
	[System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Constructor)]
	public sealed class CallingConventionAttribute : System.Attribute
	{
		public CallingConventionAttribute(CallingConvention convention) { Convention = convention; }
		public CallingConvention Convention { get; }
	}

	public static class Functions
	{
		/// <summary>The empty usual (NIL).</summary>
		public static __Usual nil => __Usual._NIL;
	}
}

namespace XSharp.RT
{
	public static partial class Functions
	{
		/// <summary>The number of files matching the pattern; with an array given, also puts their names (without path) into it, as far as it is long.</summary>
		public static int ADir(string cPath, __Array aNames = null)
		{
			__Array found = Directory(cPath);
			if (aNames != null)
				for (int i = 0; i < found.Length && i < aNames.Length; i++)
					aNames[i] = ((__Array)found[i])[0];
			return found.Length;
		}
	}
}
