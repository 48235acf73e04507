/*
 * Formats a two-dimensional array as text, checks an e-mail address character by character, reads
 * a file's byte-order mark, and shows warning, OK/Cancel and stop message boxes. The
 * Clipper-convention functions copy their arguments into locals and may trim or default them. In a
 * finally block they write those locals back into args, so the changed values end up there.
 */
using System;
using XSharp;
using XSharp.Internal;
using System.Text;
using XSharp.RDD;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

namespace c
{
public static partial class Functions
{

	// Convert a two-dimensional array to a separated string
	public static __Usual TwoDimensionalArray2TrennString(__Array aArray)
	{
		int i, c;
		string aRet = "";
		aRet = "";
		for (i = 1; i <= (int)ALen(aArray); i ++)
		{
			// The column count comes from the first row and is used for every row.
			for (c = 1; c <= (int)ALen((__Array)aArray[0]); c ++)
			{
				__Usual aValue = ((IIndexer)aArray[i - 1])[c - 1];
				if (IsLogic(aValue))
				{
					// Logic and numeric cells get a " ; " prefix, other cells only a space; e.g.
					// the row {"Smith", 5, .T.} gives " Smith ; ", then Str's padded 5, then " ;
					// YES" and a line break.
					aRet = aRet + " ; " + (((bool)aValue) ? "YES" : "NO");
				}
				else if (IsNumeric(aValue))
				{
					aRet = aRet + " ; " + Str(aValue);
				}
				else
				{
					aRet = aRet + " " + AllTrim((string)aValue);
				}
			}
			aRet = aRet + "\r\n";
		}

		return aRet;
	}

	[ClipperCallingConvention(new string[] { "cString" })]
    public static __Usual ValidateEMail(params __Usual[] args)
	// E-Mail Adresse überprüfen
    {
        var iCount = args != null ? args.Length : 0;
        var cStr = iCount >= 1 ? args[1 - 1] : __Usual._NIL;
		try
		{
			var i = "";
			var hasAt = false;
			var hasDot = false;
			cStr = AllTrim((string)cStr);
			i = CharPos((string)cStr, 1);
			// The first and last characters must be letters or digits; in between, only those plus
			// "_", "-", "@" and "." pass.
			if (!IsAlNum(i))
			{
				return false;
			}

			i = CharPos((string)cStr, Len(cStr));
			if (!IsAlNum(i))
			{
				return false;
			}

			for (var l = 1; l <= Len(cStr); l++)
			{
				i = CharPos((string)cStr, (uint)l);
				if (!IsAlNum(i) && (i != "_") && (i != "-") && (i != "@") && (i != "."))
				{
					return false;
				}
                
				if (i == "@")
				{
					if (!hasAt)
					{
						hasAt = true;
					}
					else
					{
						// A second "@" fails the check; with no "@" at all, hasDot stays false and
						// the check fails as well.
						return false;
					}
				}

				if (hasAt && (i == "."))
				{
					hasDot = true;
				}
			}

			if (!hasDot)
			{
				return false;
			}

			return true;
		}
		finally
		{
			if (iCount>=1)
				args[1 - 1] = cStr;
		}
	}
	public static __Usual WarnungsBox(string wtext, string wtitel)
	{

		(new WarningBox(__Usual._NIL, Empty(wtitel) ? "Warnung!" : wtitel, wtext)).Show();
		return default(__Usual);
	} // WarnungsBox

	public static __Usual  ByteArrayToString(byte[] aBytes)
	{
		// Bytes above 127 decode as "?".
		return new ASCIIEncoding().GetString(aBytes);
	}

	// return the encoding of a textfile
	public static string getFileEncoding(__Usual FilePath)
	{
		unsafe
		{
			var fp = FOpen((string)FilePath, 0);
			if (fp == F_ERROR)
			{
				return "";
			}

			__Psz preamble;
			uint len = 4;
			preamble = new __Psz(MemAlloc(len));

			// Files shorter than four bytes skip all checks and yield "". Every return after the
			// allocation frees the buffer and closes the handle first.
			if (FRead(fp, (IntPtr) preamble, 4) == 4)
			{
				if (preamble[0] == 0xEF && preamble[1] == LL_OPTION_RESERVED187 && preamble[2] == LL_OPTION_RESETPROJECTSTATE_FORCES_NEW_DC)
				{
					MemFree((IntPtr)preamble);
					FClose(fp);
					return "UTF-8";
				} // if
				else if ((preamble[0] == 0xFE && preamble[1] == 0xFF) || (preamble[1] == 0xFE && preamble[0] == 0xFF))
				{
					MemFree((IntPtr)preamble);
					FClose(fp);
					return "UTF-16";
				} // if
				else if ((preamble[0] == 0 && preamble[1] == 0 && preamble[2] == 0xFE &&
				          preamble[3] == 0xFF) ||
				         (preamble[0] == 0xFF && preamble[1] == 0xFE && preamble[2] == 0 && preamble[3] == 0))
				{
					MemFree((IntPtr)preamble);
					FClose(fp);
					return "UTF-32";
				} // if
			} // if

			MemFree((IntPtr)preamble);
			FClose(fp);
			return "";
		}
	}

	[ClipperCallingConvention(new string[] { "uText", "uTitle", "nDefButton" })]
	public static bool FabMessageOkCancel(params  __Usual[] args) 
	{
		var PCount = args?.Length ?? 0;
		var uText = PCount >= 1 ? args[0] : __Usual._NIL;
		var uTitle = PCount >= 2 ? args[1] : __Usual._NIL;
		var nDefButton = PCount >= 3 ? args[2] : __Usual._NIL;
		try
		{
			if (nDefButton == __Usual._NIL)
				nDefButton = (int)1;

			if (IsNil(uTitle))
				uTitle = "Confirm";

			if (IsNil(uText))
				uText = "";

			var nType = (int) nDefButton;
			// Button number n becomes (n-1) shifted left 8 bits and is added to 33: the default 1
			// gives 33, 2 gives 289.
			nType = (nType - 1) << 8;

			var oBox = new TextBox(__Usual._NIL, AsString(uTitle), AsString(uText));
            oBox.Type = 33 + nType;
            FabTools.Functions.FabCenterWindow(oBox);
            
            // Returns true only when Show returns 4.
            var result = oBox.Show() == 4;

            return result;

		}
		finally
		{
			if (PCount >= 1)
				args[0] = uText;
			if (PCount >= 2)
				args[1] = uTitle;
			if (PCount >= 3)
				args[2] = nDefButton;
		}
	}

	[ClipperCallingConvention(new string[] { "uText", "uTitle" })]
	public static void FabMessageStop(params  __Usual[] args)
	{
		var PCount = args?.Length ?? 0;
		var uText = PCount >= 1 ? args[0] : __Usual._NIL;
		var uTitle = PCount >= 2 ? args[1] : __Usual._NIL;
		try
		{
			if (IsNil(uTitle))
				uTitle = "Stop !";

			if (IsNil(uText))
				uText = "";

			var oBox = new TextBox(__Usual._NIL, AsString(uTitle), AsString(uText));
			oBox.Type = 16;
			FabTools.Functions.FabCenterWindow(oBox);
            
            oBox.Show();

		}
		finally
		{
			if (PCount >= 1)
				args[0] = uText;
			if (PCount >= 2)
				args[1] = uTitle;
		}
	}
} // class Functions
} // namespace c
