/*
 * Gathers program-wide helpers. The startup hook runs Functions.Initialize, which does nothing.
 * Symbol objects are built once and shared. Functions also exposes the Win32 GradientFill import
 * and a packed-RGB-to-Color conversion.
 */
using System.Runtime.InteropServices;
using XSharp;
using VO;

internal static class Module
{
	public static void RunInitProcs()
	{
		GartaNia.Functions.Initialize();
	}
}

internal static class SymbolNames
{
	/// <summary>
	/// Each symbol is created once, when the class is first used, and every reference reuses it.
	/// </summary>
	internal static readonly __Symbol Last = new __Symbol("LAST");
	internal static readonly __Symbol StdStyle = new __Symbol("STDSTYLE");
	internal static readonly __Symbol UpSymbol = new __Symbol("_UP");
	internal static readonly __Symbol __down = new __Symbol("_DOWN");
	internal static readonly __Symbol OlbHeaderChanged = new __Symbol("OLBHEADERCHANGED");
	internal static readonly __Symbol OlbItemClicked = new __Symbol("OLBITEMCLICKED");
	internal static readonly __Symbol OlbItemChanged = new __Symbol("OLBITEMCHANGED");
	internal static readonly __Symbol _newstyle = new __Symbol("NEWSTYLE");
	internal static readonly __Symbol _fabstyle = new __Symbol("FABSTYLE");
}

namespace GartaNia
{
	public static class Functions
	{
		/// <summary>
		/// Values for the dwMode argument of GradientFill, selecting a horizontal or vertical
		/// rectangle fill.
		/// </summary>
		public const int GRADIENT_FILL_RECT_H = 0;
		public const int GRADIENT_FILL_RECT_V = 1;

		[DllImport("MSImg32", EntryPoint = "GradientFill", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
		[System.Security.SuppressUnmanagedCodeSecurity]
		public static extern unsafe bool GradientFill(void* HDC, _winTRIVERTEX* pVertex, uint dwNumVertex, void* pMesh, uint dwNumMesh, uint dwMode);

		public static void Initialize()
		{
		}

		public static void Shutdown()
		{
		}

		public static Color __RGB2Color(uint nRGB)
		{
			ushort r = 0;
			ushort s = 0;
			Color oColor = null;
			r = XSharp.Core.Functions.HiWord(nRGB);
			s = XSharp.Core.Functions.LoWord(nRGB);
			// Bytes are taken from low to high and the top byte is dropped, so for 0x00FF8040 the
			// arguments are 0x40, 0x80 and 0xFF.
			oColor = new Color(new __Usual[] { (__Usual)XSharp.Core.Functions.LoByte(s), (__Usual)XSharp.Core.Functions.HiByte(s), (__Usual)XSharp.Core.Functions.LoByte(r) });
			return oColor;
		}
	}
}
