using System.IO;
using XSharp;
using static XSharp.RT.Functions;

// Constructors (VO "Init") of the error dialog, written from what its methods use: the buttons, the log file
// pshView opens and the sizes pshDetails switches between. No caller in the tree creates it.

public partial class dlgErrorHandler_vo
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public dlgErrorHandler_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgErrorHandler", true)
	{
		oCCpshRetry = Dialoghilfe.Knopf(this, 100, 8, 8, "pshRetry", "Wiederholen", 84);
		oCCpshIgnore = Dialoghilfe.Knopf(this, 101, 98, 8, "pshIgnore", "Ignorieren", 84);
		oCCpshCancel = Dialoghilfe.Knopf(this, 102, 188, 8, "pshCancel", "Abbrechen", 84);
		oCCpshView = Dialoghilfe.Knopf(this, 103, 278, 8, "pshView", "Protokoll", 84);
		oCCpshPrint = Dialoghilfe.Knopf(this, 104, 368, 8, "pshPrint", "Drucken", 84);
		oCCpshOsCode = Dialoghilfe.Knopf(this, 105, 458, 8, "pshOsCode", "OS-Code", 84);
		oCCpshDetails = Dialoghilfe.Knopf(this, 106, 548, 8, "pshDetails", "Details", 84);
		oDCtxtDescription = new VO.FixedText(this, 107, new VO.Point(8, 200), new VO.Dimension(400, 24), "");
		oDCtxtDescription.HyperLabel = new VO.HyperLabel(new __Symbol("txtDescription"), "", "", "");
		oDCtxtLogFile = new VO.FixedText(this, 108, new VO.Point(8, 228), new VO.Dimension(400, 24), "");
		oDCtxtLogFile.HyperLabel = new VO.HyperLabel(new __Symbol("txtLogFile"), "", "", "");
	}

}

namespace galmeto.biblio
{
	public partial class dlgErrorHandler
	{
		/// <summary>oParent, oError (shown), cLogFile (default: the program's log, psbiblio.log in DIR_TEMP, as logWrite writes it).</summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "oError", "cLogFile" })]
		public dlgErrorHandler(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0))
		{
			oError = __Usual.ToObject(Dialoghilfe.Argument(args, 1));
			__Usual uDir = brirevex.Functions.GetGlobal(m._dir_temp);
			sMcpLogFileName = IsString(Dialoghilfe.Argument(args, 2)) ? (string)Dialoghilfe.Argument(args, 2) : Path.Combine(IsString(uDir) && !Empty(uDir) ? (string)uDir : Path.GetTempPath(), "psbiblio.log");
			WIDTH = 640; SMALLSIZE = 260; LARGESIZE = 520;
			if (oError != null) oDCtxtDescription.CurrentText = IVarGet(oError, "Description");
			oDCtxtLogFile.CurrentText = sMcpLogFileName;
			Size = new VO.Dimension(WIDTH, SMALLSIZE);
		}
	}
}
