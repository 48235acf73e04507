/*
 * Turns one __Usual value into a short text line tagged by its runtime type and writes it to the
 * debug output. Output reads the type code, builds the line through the branch chain, then copies
 * it into a zero-terminated buffer that is freed after the write.
 */
using System;
using XSharp;

namespace brirevex
{
    internal static class DebugValueWriter
    {
        /// <summary>
        /// Type codes as returned by UsualType; only these ten get their own tag, and any other
        /// code prints ???.
        /// </summary>
        private const uint UsualLong = 1;
        private const uint UsualDate = 2;
        private const uint UsualFloat = 3;
        private const uint UsualObject = 6;
        private const uint UsualString = 7;
        private const uint UsualLogic = 8;
        private const uint UsualBlock = 9;
        private const uint UsualSymbol = 10;
        private const uint UsualPsz = 17;
        private const uint UsualPtr = 18;

        internal static void Output(__Usual x, bool lFirst)
        {
            uint nType;
            string cString;

            nType = XSharp.RT.Functions.UsualType(x);

            // NIL is written only for the first value; a NIL passed with lFirst false produces no
            // output at all.
            if (x == __Usual._NIL && lFirst)
            {
                cString = "NIL";
            }
            else if (x == __Usual._NIL)
            {
                return;
            }
            else if (nType == UsualBlock)
            {cString = "B";}
            else if (nType == UsualDate)
            {cString = "D     " + XSharp.RT.Functions.DToC((__Date)x);}
            else if (nType == UsualFloat)
            {cString = "F     " + XSharp.RT.Functions.NTrim(x);}
            else if (nType == UsualLong)
            {cString = "N     " + XSharp.RT.Functions.NTrim(x);}
            else if (nType == UsualLogic)
            {cString = "L     " + ((bool)x ? "TRUE" : "FALSE");}
            else if (nType == UsualObject)
            {cString = "O     " + XSharp.RT.Functions.Symbol2String((__Symbol)XSharp.RT.Functions.ClassName(__Usual.ToObject(x)));}
            else if (nType == UsualPsz)
            {cString = "P     " + XSharp.RT.Functions.Str(XSharp.Core.Functions.SLen(XSharp.RT.Functions.Psz2String((__Psz)x)), 3) + " " + XSharp.RT.Functions.Psz2String((__Psz)x);}
            else if (nType == UsualPtr)
            {cString = "P     " + XSharp.RT.Functions.AsHexString(x);}
            else if (nType == UsualString)
            {cString = "C    " + XSharp.RT.Functions.Str(XSharp.Core.Functions.SLen((string)x), 3) + " " + (string)x;}
            else if (nType == UsualSymbol)
            {cString = "S     " + XSharp.RT.Functions.Symbol2String((__Symbol)x);}
            else
            {cString = "???";}

            // Appends CR LF so each value ends its own line; for the string "abc" the line is "C
            // 3 abc", with Str padding the length to three characters. The buffer needs an
            // explicit Free, which the finally performs even if the write throws.
            __Psz pszOut = new __Psz(cString + Convert.ToString('\r') + Convert.ToString('\n'));
            try
            {
                Functions.OutputDebugString32(pszOut);
            }
            finally
            {
                pszOut.Free();
            }
        }
    }
}
