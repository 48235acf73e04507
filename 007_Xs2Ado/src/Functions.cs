using System;
using System.Reflection;
using System.Runtime.InteropServices;
using XSharp;

namespace Xs2Ado_Runtime
{
	/// <summary>
	/// Functions of the Xs2Ado runtime: value conversion between X# usuals and ADO variants,
	/// the error object for ADO failures and the default connection.
	/// </summary>
	public static partial class Functions
	{
		/// <summary>Substitute type of an error whose object should be turned into a value.</summary>
		public const uint SBST_ObjectToValue = 1;

		/// <summary>Init procedure of the library.</summary>
		public static void c()
		{
		}

		public static int AdoCollectionBase()
		{
			return Xs2Ado.AdoCollection.CollectionBase;
		}

		public static Xs2Ado.AdoConnection AdoGetConnection()
		{
			return Globals.goConn;
		}

		public static Xs2Ado.AdoConnection AdoSetConnection(Xs2Ado.AdoConnection oConn)
		{
			Xs2Ado.AdoConnection oOld = Globals.goConn;
			Globals.goConn = oConn;
			return oOld;
		}

		/// <summary>A usual as ADO variant: NIL gives Missing (optional argument) or null, dates DateTime, arrays object[].</summary>
		public static object AdoUsual2Object(__Usual uValue, bool lMissing)
		{
			if (uValue.IsNil)
			{
				return lMissing ? (object)Missing.Value : null;
			}
			object o = __Usual.ToObject(uValue);
			switch (o)
			{
				case __Date d:
					return d.IsEmpty ? (object)DBNull.Value : d.Value;
				case __Array a:
					object[] aRes = new object[a.Length];
					for (int i = 0; i < aRes.Length; i++)
					{
						aRes[i] = AdoUsual2Object(a[i], false);
					}
					return aRes;
				case __Float f:
					return f.Value;
				case __Symbol s:
					return s.ToString();
				case Xs2Ado.AdoObject oAdo:
					return oAdo.Interface;
			}
			return o;
		}

		/// <summary>An ADO variant as usual: null/DBNull give NIL, DateTime a date, decimal a float (glDecimalAsFloat), arrays an array.</summary>
		public static __Usual AdoObject2Usual(object oValue)
		{
			switch (oValue)
			{
				case null:
				case DBNull _:
				case Missing _:
					return __Usual._NIL;
				case DateTime dt:
					return new __Date(dt);
				case decimal m:
					return Globals.glDecimalAsFloat ? (__Usual)(double)m : new __Usual((object)m);
				case byte[] b:
					return new __Usual((object)b);
				case Array arr when arr.Rank == 2:
					__Array aRows = new __Array();
					for (int r = 0; r < arr.GetLength(1); r++)
					{
						__Array aRow = new __Array();
						for (int c = 0; c < arr.GetLength(0); c++)
						{
							aRow.Add(AdoObject2Usual(arr.GetValue(c, r)));
						}
						aRows.Add(aRow);
					}
					return aRows;
				case Array arr:
					__Array aRes = new __Array();
					foreach (object o in arr)
					{
						aRes.Add(AdoObject2Usual(o));
					}
					return aRes;
			}
			return new __Usual(oValue);
		}

		public static XSharp.Error AdoCreateError(uint nGenCode, string cDescription)
		{
			XSharp.Error oErr = new XSharp.Error(cDescription);
			oErr.Gencode = nGenCode;
			oErr.SubSystem = "XS2ADO";
			return oErr;
		}

		/// <summary>The error object of a failed ADO call (the provider's message; SubCode: the HRESULT).</summary>
		public static XSharp.Error AdoCreateError(Exception e)
		{
			if (e is XSharp.Error oXErr)
			{
				return oXErr;
			}
			XSharp.Error oErr = new XSharp.Error(e);
			oErr.SubSystem = "XS2ADO";
			oErr.Gencode = 53;
			if (e is COMException ce)
			{
				oErr.SubCode = (uint)ce.ErrorCode;
			}
			return oErr;
		}
	}
}
