// Stand-in for the VO GUI class HelpDisplay (netOPAC's help): Show(cKeyword) names the help file and topic on the console screen.
using System;
using XSharp;
using XSharp.Internal;

namespace VO
{
	/// <summary>The help of a window: a help file; Show opens it at a keyword (here: one line on the screen).</summary>
	public class HelpDisplay : VObject
	{
		protected string cFileName = "";
		protected string cLastKeyword = "";

		[ClipperCallingConvention(new string[] { "cFileName", "oOwnerWindow", "lWinHelp" })]
		public HelpDisplay(params __Usual[] args)
		{
			cFileName = G.Str(G.Arg(args, 0));
		}

		public virtual __Usual FileName => cFileName;

		/// <summary>The keyword of the last Show.</summary>
		public virtual __Usual __LastKeyword => cLastKeyword;

		[ClipperCallingConvention(new string[] { "cKeyword" })]
		public virtual __Usual Show(params __Usual[] args)
		{
			cLastKeyword = G.Str(G.Arg(args, 0));
			(Screen.Output ?? Console.Out).WriteLine("*** Hilfe " + cFileName + (cLastKeyword.Length > 0 ? ": " + cLastKeyword : ""));
			return true;
		}
	}
}
