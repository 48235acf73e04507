using System.IO;
using XSharp;
using static XSharp.RT.Functions;

// Constructors (VO "Init") of the error dialog, written from what its methods use: the buttons, the log file
// pshView opens and the sizes pshDetails switches between. No caller in the tree creates it.

public partial class dlgErrorHandler_vo
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public dlgErrorHandler_vo(params __Usual[] args) : base(K017.A(args, 0), "dlgErrorHandler", true)
	{
		oCCpshRetry = Button(100, "pshRetry", "Wiederholen");
		oCCpshIgnore = Button(101, "pshIgnore", "Ignorieren");
		oCCpshCancel = Button(102, "pshCancel", "Abbrechen");
		oCCpshView = Button(103, "pshView", "Protokoll");
		oCCpshPrint = Button(104, "pshPrint", "Drucken");
		oCCpshOsCode = Button(105, "pshOsCode", "OS-Code");
		oCCpshDetails = Button(106, "pshDetails", "Details");
		oDCtxtDescription = new VO.FixedText(this, 107, new VO.Point(8, 200), new VO.Dimension(400, 24), "");
		oDCtxtDescription.HyperLabel = new VO.HyperLabel(new __Symbol("txtDescription"), "", "", "");
		oDCtxtLogFile = new VO.FixedText(this, 108, new VO.Point(8, 228), new VO.Dimension(400, 24), "");
		oDCtxtLogFile.HyperLabel = new VO.HyperLabel(new __Symbol("txtLogFile"), "", "", "");
	}

	private VO.PushButton Button(int id, string name, string caption)
	{
		var b = new VO.PushButton(this, id, new VO.Point(8 + (id - 100) * 90, 8), new VO.Dimension(84, 24), caption);
		b.HyperLabel = new VO.HyperLabel(new __Symbol(name), caption, "", "");
		return b;
	}

}

namespace galmeto.biblio
{
	public partial class dlgErrorHandler
	{
		/// <summary>oParent, oError (shown), cLogFile (default: the program's log, psbiblio.log in DIR_TEMP, as logWrite writes it).</summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "oError", "cLogFile" })]
		public dlgErrorHandler(params __Usual[] args) : base(K017.A(args, 0))
		{
			oError = __Usual.ToObject(K017.A(args, 1));
			__Usual uDir = brirevex.Functions.GetGlobal(m._dir_temp);
			sMcpLogFileName = IsString(K017.A(args, 2)) ? (string)K017.A(args, 2) : Path.Combine(IsString(uDir) && !Empty(uDir) ? (string)uDir : Path.GetTempPath(), "psbiblio.log");
			WIDTH = 640; SMALLSIZE = 260; LARGESIZE = 520;
			if (oError != null) oDCtxtDescription.CurrentText = IVarGet(oError, "Description");
			oDCtxtLogFile.CurrentText = sMcpLogFileName;
			Size = new VO.Dimension(WIDTH, SMALLSIZE);
		}
	}
}
