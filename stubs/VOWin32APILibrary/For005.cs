// Stand-in for the VO Win32 API library: SetROP2 and SetStretchBltMode, which 005 (FabPaintLibControl) calls (nothing is drawn here).
namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		/// <summary>Sets the drawing mode of the device context; returns the previous one (R2_COPYPEN).</summary>
		public static int SetROP2(void* hdc, int rop2) => 13;

		/// <summary>Sets how StretchBlt shrinks pictures; returns the previous mode (BLACKONWHITE).</summary>
		public static int SetStretchBltMode(void* hdc, int mode) => 1;
	}
}
