// Stand-in for the VO GUI class HelpDisplay (netOPAC's help): Show(cKeyword) prints the keyword's topic of the help file on the console screen.
using System;
using System.IO;
using System.Text;
using XSharp;
using XSharp.Internal;

namespace VO
{
	/// <summary>
	/// The help of a window: a help file; Show opens it at a keyword. The help file here is the plain text form of the
	/// compiled help, under the name the code gives: topics headed "[keyword]", each running to the next heading. It is
	/// looked for as named (from the working folder), then beside the program. Show prints the topic's text, or says
	/// that the file or the topic is missing.
	/// </summary>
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
			TextWriter output = Screen.Output ?? Console.Out;
			output.WriteLine("*** Hilfe " + cFileName + (cLastKeyword.Length > 0 ? ": " + cLastKeyword : ""));
			string cPath = HelpFile();
			if (cPath == null)
			{
				output.WriteLine("Die Hilfedatei " + cFileName + " wurde nicht gefunden.");
				return false;
			}
			string cTopic = Topic(File.ReadAllLines(cPath, Encoding.UTF8), cLastKeyword);
			if (cTopic == null)
			{
				output.WriteLine("Das Hilfethema \"" + cLastKeyword + "\" ist in " + cFileName + " nicht vorhanden.");
				return false;
			}
			output.WriteLine(cTopic);
			return true;
		}

		private string HelpFile()
		{
			if (cFileName.Length == 0)
				return null;
			string cBeside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(cFileName.Replace('\\', '/')));
			return File.Exists(cFileName) ? cFileName : File.Exists(cBeside) ? cBeside : null;
		}

		// the lines after "[cKeyword]" up to the next heading; without a keyword the first topic
		private static string Topic(string[] aLines, string cKeyword)
		{
			int nStart = -1, nEnd = aLines.Length;
			for (int i = 0; i < aLines.Length; i++)
			{
				string cLine = aLines[i].Trim();
				bool lHeading = cLine.StartsWith("[") && cLine.EndsWith("]");
				if (!lHeading)
					continue;
				if (nStart >= 0)
				{
					nEnd = i;
					break;
				}
				if (cKeyword.Length == 0 || string.Equals(cLine.Substring(1, cLine.Length - 2).Trim(), cKeyword, StringComparison.OrdinalIgnoreCase))
					nStart = i + 1;
			}
			return nStart < 0 ? null : string.Join(Environment.NewLine, aLines, nStart, nEnd - nStart).TrimEnd();
		}
	}
}
