// The constructors (VO Init) that brirevex's classes lack, written from their methods and callers, and VO's column field info (strucFI).
using System;
using System.Runtime.InteropServices;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public partial class winShellAbstract
{
	/// <summary>The shell: keeps its child windows and the controls of its tool bar and status bar.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "lManaged", "lImpl" })]
	public winShellAbstract(params __Usual[] args) : base(args)
	{
		_aChildWindows = new __Array();
		_aToolbarControls = new __Array();
		_aStatusbarControls = new __Array();
	}
}

public partial class winShellServer
{
	[ClipperCallingConvention(new string[] { "oOwner", "lManaged", "lImpl" })]
	public winShellServer(params __Usual[] args) : base(args)
	{
		_aShellServer = new __Array();
		_aSymServer = new __Array();
	}
}

public partial class dlgWindow
{
	/// <summary>A dialog that may be closed (Valid) and has no extra keys yet.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgWindow(params __Usual[] args) : base(args)
	{
		_lValid = true;
		_aSetKey = new __Array();
	}
}

public partial class dlgProgress_vo
{
	/// <summary>The progress dialog's controls: animation area, feedback text, percent text, bar, cancel button. Modeless.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgProgress_vo(params __Usual[] args) : base(args != null && args.Length >= 1 ? args[0] : __Usual._NIL, new __Symbol("dlgProgress"), false)
	{
		Caption = "Bitte warten...";
		Size = new Dimension(330, 150);
		oDCtxtAVI = new FixedText(this, new HyperLabel(new __Symbol("txtAVI"), ""), new Point(8, 8), new Dimension(310, 40), "");
		oDCtxtFeedback = new FixedText(this, new HyperLabel(new __Symbol("txtFeedback"), ""), new Point(8, 52), new Dimension(310, 18), "");
		oDCtxtPercent = new FixedText(this, new HyperLabel(new __Symbol("txtPercent"), ""), new Point(8, 74), new Dimension(60, 18), "");
		oDCbarFeedback = new ProgressBar(this, new HyperLabel(new __Symbol("barFeedback"), ""), new Point(72, 74), new Dimension(246, 18));
		oDCbarFeedback.Range = new VO.Range(0, 100);
		oCCpshCancel = new PushButton(this, new HyperLabel(new __Symbol("pshCancel"), "&Abbrechen"), new Point(124, 100), new Dimension(80, 24), "&Abbrechen");
	}
}

public partial class dlgProgress
{
	/// <summary>A progress dialog counting to 100 until Count is set; it may be cancelled.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgProgress(params __Usual[] args) : base(args)
	{
		_nCount = 100;
		_lCanCancel = true;
	}
}

public partial class dlgPrinter_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgPrinter_vo(params __Usual[] args) : base(args != null && args.Length >= 1 ? args[0] : __Usual._NIL, new __Symbol("dlgPrinter"), true)
	{
		Caption = "Drucker";
		oDCtxtPrinter = new FixedText(this, new HyperLabel(new __Symbol("txtPrinter"), ""), new Point(8, 8), new Dimension(300, 18), "");
		oDClstPrinter = new ListBox(this, new HyperLabel(new __Symbol("lstPrinter"), ""), new Point(8, 30), new Dimension(300, 120));
		oCCpshPrinter = new PushButton(this, new HyperLabel(new __Symbol("pshPrinter"), "&Auswählen"), new Point(8, 158), new Dimension(90, 24), "&Auswählen");
		oCCpshOptions = new PushButton(this, new HyperLabel(new __Symbol("pshOptions"), "&Optionen"), new Point(108, 158), new Dimension(90, 24), "&Optionen");
		oCCpshCancel = new PushButton(this, new HyperLabel(new __Symbol("pshCancel"), "&Abbrechen"), new Point(208, 158), new Dimension(90, 24), "&Abbrechen");
	}
}

public partial class dlgPrinter
{
	/// <summary>The printer choice; the chosen printer is written to WIN.INI.</summary>
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgPrinter(params __Usual[] args) : base(args)
	{
		_aPrinter = new __Array();
		_aDriver = new __Array();
		_aDevice = new __Array();
		_oWinIni = new WinIniFile();
	}
}

public partial class dtaAbstract
{
	/// <summary>A data window that may be closed (Valid) and has no extra keys yet.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "oSource", "nResourceID", "nDialogStyle" })]
	public dtaAbstract(params __Usual[] args) : base(args)
	{
		_lValid = true;
		_aSetKey = new __Array();
	}
}

public partial class dtaWindow
{
	[ClipperCallingConvention(new string[] { "oOwner", "oSource", "nResourceID", "nDialogStyle" })]
	public dtaWindow(params __Usual[] args) : base(args)
	{
	}
}

public partial class sleStandard
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
	public sleStandard(params __Usual[] args) : base(args)
	{
		_aSetKey = new __Array();
	}
}

public partial class mleStandard
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
	public mleStandard(params __Usual[] args) : base(args)
	{
	}
}

public partial class cmbStandard
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
	public cmbStandard(params __Usual[] args) : base(args)
	{
	}
}

public unsafe partial class colStandard
{
	/// <summary>VO's field info of a column: its width in pixels (8 per character here).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ColumnFieldInfo
	{
		public int cxPxlWidth;
	}

	private IntPtr _pFieldInfo;

	protected ColumnFieldInfo* strucFI
	{
		get
		{
			if (_pFieldInfo == IntPtr.Zero)
			{
				_pFieldInfo = Marshal.AllocHGlobal(sizeof(ColumnFieldInfo));
			}
			((ColumnFieldInfo*)_pFieldInfo)->cxPxlWidth = (int)Width * 8;
			return (ColumnFieldInfo*)_pFieldInfo;
		}
	}
}

public partial class chkStandard
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "kStyle" })]
	public chkStandard(params __Usual[] args) : base(args)
	{
	}
}

public partial class rdbStandard
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "kStyle" })]
	public rdbStandard(params __Usual[] args) : base(args)
	{
	}
}

public partial class tabStandard
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public tabStandard(params __Usual[] args) : base(args)
	{
		_aKeys = new __Array();
		_aSymDisable = new __Array();
	}
}

public partial class livStandard
{
	private __Usual _oOrgSize, _oOrgPoint;

	/// <summary>A list view that remembers where it was placed, so that F12 can zoom it (Stretch) and put it back (Reset).</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public livStandard(params __Usual[] args) : base(args)
	{
		_oOrgSize = Size;
		_oOrgPoint = Origin;
	}

	/// <summary>Undoes Stretch: the list gets its own size and place back and the other controls are shown again.</summary>
	public virtual __Usual Reset(params __Usual[] args)
	{
		Size = _oOrgSize;
		Origin = _oOrgPoint;
		ShowAllControls(true);
		return __Usual._NIL;
	}
}

public partial class ArrayServer
{
	/// <summary>A data server over an array of rows; aStruct is a DbStruct-like array {{name, type, len, dec}, ...}.</summary>
	[ClipperCallingConvention(new string[] { "aData", "aStruct" })]
	public ArrayServer(params __Usual[] args) : base()
	{
		__Usual aDataArg = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Usual aStructArg = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
		_aData = IsArray(aDataArg) ? (__Array)aDataArg : new __Array();
		aStruct = IsArray(aStructArg) ? (__Array)aStructArg : new __Array();
		wFieldCount = ALen(aStruct);
		_aNewRec = new __Array();
		for (int i = 0; i < (int)wFieldCount; i++)
		{
			__Array aField = (__Array)aStruct[i];
			AAdd(aDataFields, new __Usual(new DataField(aField[0], new __Usual(new FieldSpec(aField[0], aField[1], aField[2], aField[3])))));
		}
		for (uint i = 1; i <= wFieldCount; i++)
		{
			AAdd(_aNewRec, DefaultValue(i));
		}
		_dwLastRec = ALen(_aData);
		_aDeleted = new __Array();
		for (uint i = 1; i <= _dwLastRec; i++)
		{
			AAdd(_aDeleted, false);
		}
		_lEoF = _dwLastRec == 0;
		_lBoF = _dwLastRec == 0;
		if (_dwLastRec > 0)
		{
			GoTop();
		}
	}
}

namespace brirevex
{
	public static partial class Functions
	{
		/// <summary>kernel32 OutputDebugStringA: the trace text goes to the debug output.</summary>
		internal static void OutputDebugString32(__Psz pszOut)
		{
			System.Diagnostics.Debug.Write(pszOut.ToString());
		}
	}
}
