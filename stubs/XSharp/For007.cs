// Stand-in for the X# runtime: members the Xs2Ado wrapper (007) calls (Gencode, DebOut, EnforceNumeric, Default with an object).
namespace XSharp
{
	/// <summary>Generic error codes of an Error object (only those the code names).</summary>
	public enum Gencode : uint
	{
		EG_ARG = 1,
	}
}

namespace XSharp.RT
{
	public static partial class Functions
	{
		/// <summary>Writes its arguments, separated by blanks, to the debug output.</summary>
		public static void DebOut(params __Usual[] args)
		{
			System.Diagnostics.Debug.WriteLine(string.Join(" ", System.Array.ConvertAll(args ?? new __Usual[0], a => AsString(a))));
		}

		/// <summary>NIL becomes 0; anything but a number is a data type error.</summary>
		public static void EnforceNumeric(ref __Usual u)
		{
			if (u.IsNil) u = 0;
			else if (!u.IsNumeric) throw new Error("Data type error: expected a number, got " + u.Type) { Gencode = 33, Args = new __Array(u) };
		}

		/// <summary>DEFAULT with any value (a null object gives NIL).</summary>
		public static void Default(ref __Usual u, object dflt) { if (u.IsNil) u = new __Usual(dflt); }
	}
}
