// Pieces of brirevex missing from this folder, written from their callers (012, 009, 017): the text controls txtStandard and
// fixStandard of the xxxStandard family, the dialog base dlgStandard, WinIniFile (WIN.INI for dlgPrinter), the cursor CURFLOSKEL.
using XSharp;
using XSharp.Internal;
using VO;

/// <summary>A fixed text of the xxxStandard family (the read-only stand-in text of chk/rdbStandard, the labels of the e-mail dialogs).</summary>
public class txtStandard : FixedText
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "lDataAware" })]
	public txtStandard(params __Usual[] args) : base(args)
	{
	}
}

/// <summary>A fixed text of the xxxStandard family whose text the code sets through CurrentText.</summary>
public class fixStandard : FixedText
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "lDataAware" })]
	public fixStandard(params __Usual[] args) : base(args)
	{
	}
}

/// <summary>The standard dialog of the framework: a dlgWindow.</summary>
public class dlgStandard : dlgWindow
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgStandard(params __Usual[] args) : base(args)
	{
	}
}

/// <summary>The Windows profile WIN.INI (dlgPrinter writes the default printer there).</summary>
public class WinIniFile : IniFile
{
	[ClipperCallingConvention(new string[] { })]
	public WinIniFile(params __Usual[] args) : base(VOWin32APILibrary.Functions.WinIniPath)
	{
	}
}

/// <summary>The mouse pointer over a text-module field (resource CURFLOSKEL).</summary>
public class CURFLOSKEL : Pointer
{
	[ClipperCallingConvention(new string[] { })]
	public CURFLOSKEL(params __Usual[] args) : base(new __Symbol("CURFLOSKEL"))
	{
	}
}
