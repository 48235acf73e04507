/*
 * Provides shared constants, two empty methods and a helper that returns the part of a
 * backslash-separated path after its last backslash.
 */
using XSharp;

namespace XMLParser2
{
	public static class Functions
	{
		public const int DEF_Close_Bracket = 62;

		public const int DEF_DoubleQuote = 34;

		public const int DEF_Equals = 61;

		public const int DEF_ForwardSlash = 47;

		public const int DEF_Open_Bracket = 60;

		public const int DEF_Space = 32;

		public const int FIRSTATTRIBUTE = 7;

		public const int FIRSTCHILD = 5;

		public const int LASTATTRIBUTE = 8;

		public const int LASTCHILD = 6;

		public const int NAME = 1;

		public const int NEXTSIBLING = 4;

		public const string SYS_DATABASE = "P2000 SystemData";

		public const int VALUELENGTH = 3;

		public const int VALUESTART = 2;

		public static string SyExtractFileName(string strFileName)
		{
			string text = "";
			text = strFileName;

			uint pbIndexFile = XSharp.Core.Functions.RAt("\\", strFileName);
			// RAt gives a one-based position, or 0 when there is no backslash, and the position
			// must sit before the end, so "C:\dir\a.txt" (position 7, length 12) yields "a.txt"
			// while "dir\" and "a.txt" come back unchanged.
			if ((pbIndexFile > 0) && (pbIndexFile < XSharp.Core.Functions.SLen(strFileName)))
			{
				text = XSharp.Core.Functions.SubStr2(strFileName, pbIndexFile + 1);
			}

			return text;
		}

		public static void ReservedFirst()
		{
		}

		public static void ReservedSecond()
		{

		}

	}
}
