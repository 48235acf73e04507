// Stand-in for the X# runtime: members the bBrowser grid (010) calls (Empty/AFill/IVarPut with an object, Floor, CSend).
using System;

namespace XSharp.RT
{
	public static partial class Functions
	{
		/// <summary>EMPTY() of an object: a null object is empty.</summary>
		public static bool Empty(object o) => Empty(new __Usual(o));

		/// <summary>AFILL() with an object value (a null object fills NIL).</summary>
		public static __Array AFill(__Array a, object value, __Usual start = default, __Usual count = default) => AFill(a, new __Usual(value), start, count);

		/// <summary>IVARPUT() with an object value.</summary>
		public static __Usual IVarPut(object oObject, __Usual symVar, object value) => IVarPut(oObject, symVar, new __Usual(value));

		/// <summary>FLOOR(): the largest integer not above the number.</summary>
		public static __Usual Floor(__Usual n) => (long)Math.Floor((double)n);

		/// <summary>CSEND(): a late-bound method call, as SEND.</summary>
		public static __Usual CSend(object oObject, __Usual symMethod, params __Usual[] args) => Send(oObject, symMethod, args);
	}
}
