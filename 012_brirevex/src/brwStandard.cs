/*
 * Adds pixel-geometry helpers to a DataBrowser, working out where a column starts and how wide it
 * is from each column's PxlWidth. GetXPos is the base calculation: it sums the widths of the
 * preceding columns. GetColOrigin and GetWidth build on it.
 */
using XSharp;
using XSharp.Internal;
using VO;
using RTFunctions = XSharp.RT.Functions;

public class brwStandard : DataBrowser
{
	protected __Array aContainer32Childs;
	public unsafe void* pOldBrowProc;

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension" })]
	public brwStandard(params __Usual[] args) : base(args)
	{
	}

	[ClipperCallingConvention(new string[] { "nCol" })]
	public virtual __Usual GetColOrigin(params __Usual[] args)
	{
		__Usual nCol = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		// The column's offset is shifted by the owner's origin x, and y is fixed at 0.
		return new Point(RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(__Usual.ToObject(Owner), "origin")), "x") + GetXPos(nCol), 0);
	}

	[ClipperCallingConvention(new string[] { "nCol" })]
	public virtual __Usual GetColSize(params __Usual[] args)
	{
		__Usual nCol = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		// The height is a fixed 20 whatever the column holds.
		return new Dimension(RTFunctions.IVarGet(__Usual.ToObject(GetColumn(nCol)), "PxlWidth"), 20);
	}

	[ClipperCallingConvention(new string[] { "nCol" })]
	public virtual __Usual GetWidth(params __Usual[] args)
	{
		__Usual nCol = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		// Without a column number, the result is the whole browser's width: the left edge of the
		// last column plus that column's own width. For example, widths 50, 80 and 40 give 130 +
		// 40 = 170.
		if (nCol == __Usual._NIL)
		{
			return GetXPos(ColumnCount) + RTFunctions.IVarGet(__Usual.ToObject(GetColumn(ColumnCount)), "PxlWidth");
		}
		return RTFunctions.IVarGet(__Usual.ToObject(GetColumn(nCol)), "PxlWidth");
	}

	[ClipperCallingConvention(new string[] { "nCol" })]
	public virtual __Usual GetXPos(params __Usual[] args)
	{
		__Usual nCol = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		uint nAbs = 0;
		uint i;

		// Sums the widths of columns 1 to nCol-1, so column 1 starts at 0, and with widths 50 and
		// 80 column 3 starts at 130.
		for (i = 1; (__Usual)i <= nCol - 1; i++)
		{
			nAbs = (uint)((__Usual)nAbs + RTFunctions.IVarGet(__Usual.ToObject(GetColumn(i)), "PxlWidth"));
		}
		return nAbs;
	}
}
