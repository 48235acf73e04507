// Stand-in for the VO Win32 API library: the constants and call forms the bBrowser grid (010) uses that the other files lack.
namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		public const int GWL_USERDATA = -21;
		public const int WM_PAINT = 0x000F;
		public const int DT_VCENTER = 0x0004, DT_WORDBREAK = 0x0010, DT_SINGLELINE = 0x0020, DT_EXPANDTABS = 0x0040,
			DT_EDITCONTROL = 0x2000, DT_END_ELLIPSIS = 0x8000;

		/// <summary>SetWindowPos with hWndInsertAfter given as a number (0 = HWND_TOP); windows are not moved here.</summary>
		public static bool SetWindowPos(void* hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags) => SetWindowPos(hWnd, (void*)hWndInsertAfter, X, Y, cx, cy, uFlags);
	}
}
