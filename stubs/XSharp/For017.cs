// Stand-in for the X# runtime: members 017 calls (GetTickCountLow for the search pane, Unformat for the calendar dialog, TypeString, IsInstanceOf by symbol, AScan with a lambda, MCompile, FRead into a buffer, ErrorBlock of a usual).
namespace XSharp.RT
{
	public static partial class Functions
	{
		/// <summary>The low 32 bits of the milliseconds since the system started (as Win32 GetTickCount).</summary>
		public static uint GetTickCountLow() => unchecked((uint)System.Environment.TickCount);

		/// <summary>The value of a text formatted with a picture: cType "D" a date (CToD), "N" a number (Val), "L" a logic (T/Y), else the text.</summary>
		public static __Usual Unformat(string cValue, string cPicture, string cType)
		{
			string t = (cType ?? "").Trim().ToUpperInvariant();
			string v = cValue ?? "";
			if (t == "D") return CToD(v);
			if (t == "N") return Val(v);
			if (t == "L") return v.Trim().Length > 0 && "TYJ".IndexOf(char.ToUpperInvariant(v.Trim()[0])) >= 0;
			return v;
		}
		/// <summary>The name of a usual type number (as in an error's ArgType): "NIL", "LONGINT", "STRING" ...</summary>
		public static string TypeString(uint nType)
		{
			switch ((__UsualType)nType)
			{
				case __UsualType.Void: return "NIL";
				case __UsualType.Long: return "LONGINT";
				case __UsualType.Date: return "DATE";
				case __UsualType.Float: return "FLOAT";
				case __UsualType.Array: return "ARRAY";
				case __UsualType.Object: return "OBJECT";
				case __UsualType.String: return "STRING";
				case __UsualType.Logic: return "LOGIC";
				case __UsualType.Codeblock: return "CODEBLOCK";
				case __UsualType.Symbol: return "SYMBOL";
				case __UsualType.Byte: return "BYTE";
				case __UsualType.ShortInt: return "SHORTINT";
				case __UsualType.Word: return "WORD";
				case __UsualType.DWord: return "DWORD";
				case __UsualType.Real4: return "REAL4";
				case __UsualType.Real8: return "REAL8";
				case __UsualType.Psz: return "PSZ";
				case __UsualType.Ptr: return "PTR";
				case __UsualType.Usual: return "USUAL";
				case __UsualType.Int64: return "INT64";
				case __UsualType.UInt64: return "UINT64";
				case __UsualType.Char: return "CHAR";
				case __UsualType.DateTime: return "DATETIME";
				case __UsualType.Decimal: return "DECIMAL";
				case __UsualType.Memo: return "MEMO";
				default: return "UNKNOWN";
			}
		}

		/// <summary>IsInstanceOf with the class name given as a symbol.</summary>
		public static bool IsInstanceOf(object oObject, __Symbol symClassName) => IsInstanceOf(oObject, symClassName.ToString());

		/// <summary>1-based position of the first element for which the condition holds; 0 if none.</summary>
		public static uint AScan(__Array a, System.Func<__Usual, bool> cond)
		{
			if (a == null) return 0;
			for (int i = 1; i <= a.Length; i++)
				if (cond(a[i - 1])) return (uint)i;
			return 0;
		}
		/// <summary>Compiles a macro expression into a codeblock (as Evaluate does with a codeblock text).</summary>
		public static Codeblock MCompile(string cExpression) => __Usual.ToObject(Evaluate(cExpression)) as Codeblock;

		/// <summary>Reads up to nCount bytes of a file into a buffer; returns the bytes read.</summary>
		public static uint FRead(System.IntPtr hFile, System.IntPtr pBuffer, uint nCount) => FRead3(hFile, pBuffer, nCount);

		/// <summary>Installs the error block held in a usual (NIL removes it); returns the old one.</summary>
		public static __Usual ErrorBlock(__Usual uBlock) => ErrorBlock(__Usual.ToObject(uBlock) as Codeblock);
	}
}
