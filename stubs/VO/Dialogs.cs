// Stand-in for the VO GUI message boxes, file and font dialogs, clipboard, printer set-up, App and small helpers (TextBox, WarningBox, InfoBox, ErrorBox, OpenDialog, Clipboard, App).
using System;
using System.Collections.Generic;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;

namespace VO
{
	/// <summary>Show states of a window.</summary>
	public static class ShowState
	{
		public const int Normal = 1, Minimized = 2, Maximized = 3, Centered = 5, Inactive = 4;
	}

	/// <summary>A message box: printed on the console; a box with a choice takes the answer from the next input line.</summary>
	public unsafe class TextBox : VObject
	{
		protected Window oParent;
		protected string cCaption = "", cText = "";
		protected int kType;
		protected bool lBeep = true;

		[ClipperCallingConvention(new string[] { "oOwner", "cCaption", "cText", "kType" })]
		public TextBox(params __Usual[] args)
		{
			oParent = G.Obj(args, 0) as Window;
			cCaption = G.Str(G.Arg(args, 1));
			cText = G.Str(G.Arg(args, 2));
			kType = G.Int(G.Arg(args, 3));
		}

		public virtual __Usual Type { get => kType; set => kType = G.Int(value); }
		public virtual __Usual Beep { get => lBeep; set => lBeep = G.Logic(value); }
		public virtual __Usual Caption { get => cCaption; set => cCaption = G.Str(value); }
		public virtual __Usual Message { get => cText; set => cText = G.Str(value); }

		/// <summary>Shows the box; returns VO's reply for the button (not Windows' IDOK … IDNO): BOXREPLYABORT 0, BOXREPLYCANCEL 1,
		/// BOXREPLYIGNORE 2, BOXREPLYNO 3, BOXREPLYOKAY 4, BOXREPLYRETRY 5, BOXREPLYYES 6.</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Show(params __Usual[] args) => aReply[Screen.MessageBox(cCaption, cText, kType)];

		private static readonly int[] aReply = { 0, 4, 1, 0, 5, 2, 6, 3 };	// by IDOK 1, IDCANCEL 2, IDABORT 3, IDRETRY 4, IDIGNORE 5, IDYES 6, IDNO 7
	}

	public class WarningBox : TextBox
	{
		[ClipperCallingConvention(new string[] { "oOwner", "cCaption", "cText" })]
		public WarningBox(params __Usual[] args) : base(G.Arg(args, 0), G.Arg(args, 1), G.Arg(args, 2), 0x30) { }
	}

	public class InfoBox : TextBox
	{
		[ClipperCallingConvention(new string[] { "oOwner", "cCaption", "cText" })]
		public InfoBox(params __Usual[] args) : base(G.Arg(args, 0), G.Arg(args, 1), G.Arg(args, 2), 0x40) { }
	}

	public class ErrorBox : TextBox
	{
		[ClipperCallingConvention(new string[] { "oOwner", "uText" })]
		public ErrorBox(params __Usual[] args) : base(G.Arg(args, 0), "Error", G.Str(G.Arg(args, 1)), 0x10) { }
	}

	/// <summary>A file dialog: the console asks for a path (an empty line or the end of input cancels).</summary>
	public class StandardFileDialog : VObject
	{
		protected object oOwner;
		protected string cFileName = "", cCaption = "", cInitialDir = "";
		protected __Usual uFilter;

		[ClipperCallingConvention(new string[] { "oOwner", "cInitPath" })]
		public StandardFileDialog(params __Usual[] args)
		{
			oOwner = G.Obj(args, 0);
			cFileName = G.Str(G.Arg(args, 1));
		}

		public virtual __Usual FileName => cFileName;
		public virtual __Usual Caption { get => cCaption; set => cCaption = G.Str(value); }
		public virtual __Usual InitialDirectory { get => cInitialDir; set => cInitialDir = G.Str(value); }

		[ClipperCallingConvention(new string[] { "kStyle", "lEnable" })]
		public virtual __Usual SetStyle(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "uFilter", "uFilterDesc", "nIndex" })]
		public virtual __Usual SetFilter(params __Usual[] args) { uFilter = G.Arg(args, 0); return true; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Show(params __Usual[] args)
		{
			string f = Screen.AskLine((cCaption.Length > 0 ? cCaption : GetType().Name) + " (" + (cInitialDir.Length > 0 ? cInitialDir : cFileName) + "): enter a file name");
			if (string.IsNullOrEmpty(f)) { cFileName = ""; return false; }
			cFileName = f;
			return true;
		}
	}

	public class OpenDialog : StandardFileDialog
	{
		[ClipperCallingConvention(new string[] { "oOwner", "cInitPath" })]
		public OpenDialog(params __Usual[] args) : base(args) { }
	}

	public class SaveAsDialog : StandardFileDialog
	{
		[ClipperCallingConvention(new string[] { "oOwner", "cInitPath" })]
		public SaveAsDialog(params __Usual[] args) : base(args) { }
	}

	/// <summary>A font dialog: the console asks for a font, e.g. "Arial 12 bold italic underline" (an empty line or the end of input cancels).</summary>
	public class StandardFontDialog : VObject
	{
		protected VO.Font oFont;

		[ClipperCallingConvention(new string[] { "oOwner" })]
		public StandardFontDialog(params __Usual[] args) { }

		public virtual __Usual Font => G.U(oFont);

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Show(params __Usual[] args)
		{
			string line = Screen.AskLine("StandardFontDialog: enter a font (face name, point size, bold, italic, underline)");
			if (string.IsNullOrEmpty(line)) return false;
			var faceName = new List<string>();
			int pointSize = 10;
			bool bold = false, italic = false, underline = false;
			foreach (string word in line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				switch (word.ToLowerInvariant())
				{
					case "bold": bold = true; break;
					case "italic": italic = true; break;
					case "underline": underline = true; break;
					default: if (int.TryParse(word, out int size)) pointSize = size; else faceName.Add(word); break;
				}
			}
			oFont = new VO.Font(0, pointSize, string.Join(" ", faceName)) { Bold = bold, Italic = italic, Underline = underline };
			return true;
		}
	}

	/// <summary>The clipboard (text only, inside this process).</summary>
	public class Clipboard : VObject
	{
		internal static string __Text = "";

		[ClipperCallingConvention(new string[] { })]
		public Clipboard(params __Usual[] args) { }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Clear(params __Usual[] args) { __Text = ""; return true; }

		[ClipperCallingConvention(new string[] { "uItem" })]
		public virtual __Usual Insert(params __Usual[] args) { __Text = G.Str(G.Arg(args, 0)); return true; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual RetrieveString(params __Usual[] args) => __Text;

		[ClipperCallingConvention(new string[] { "nFormat" })]
		public virtual __Usual GetItemSize(params __Usual[] args) => __Text.Length;
	}

	/// <summary>A printer (no printing here; set-up succeeds).</summary>
	public class PrintingDevice : VObject
	{
		protected string cDevice = "";

		[ClipperCallingConvention(new string[] { "cDevice" })]
		public PrintingDevice(params __Usual[] args) { cDevice = G.Str(G.Arg(args, 0)); }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual SetUp(params __Usual[] args) => true;

		public virtual __Usual Device => cDevice;
	}

	/// <summary>The version of a system DLL (the common controls count as version 6).</summary>
	public class WinDLLVersion : VObject
	{
		[ClipperCallingConvention(new string[] { "cDLLName" })]
		public WinDLLVersion(params __Usual[] args) { }

		public virtual __Usual MajorVersion => 6;
		public virtual __Usual MinorVersion => 0;
		public virtual __Usual BuildNumber => 0;
	}

	/// <summary>The application: Exec() runs the console loop until the input ends or the application quits.</summary>
	public class App : VObject
	{
		protected object oOwner;
		protected string cNatDLL = "";
		internal bool lQuit;

		[ClipperCallingConvention(new string[] { "oOwner" })]
		public App(params __Usual[] args)
		{
			oOwner = G.Obj(args, 0);
			VOGUIClasses.Functions.__SetAppObject(this);
		}

		/// <summary>EXECNORMAL (no argument) runs the loop; EXECWHILEEVENT (1) handles pending events (paints) and returns at once.</summary>
		[ClipperCallingConvention(new string[] { "kExecType", "uObject" })]
		public virtual __Usual Exec(params __Usual[] args)
		{
			if (G.Int(G.Arg(args, 0)) != 0) { Screen.Paint(); return true; }
			lQuit = false;
			Screen.RunLoop(() => lQuit);
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Quit(params __Usual[] args) { lQuit = true; Screen.QuitRequested = true; return true; }

		[ClipperCallingConvention(new string[] { "cDLLName" })]
		public virtual __Usual SetNatDLL(params __Usual[] args) { cNatDLL = G.Str(G.Arg(args, 0)); return true; }

		[ClipperCallingConvention(new string[] { "oWindow", "oAccelerator" })]
		public virtual __Usual SetAccelerator(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual BeginWait(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual EndWait(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "cCaption", "cText" })]
		public virtual __Usual Run(params __Usual[] args) => true;
	}
}
