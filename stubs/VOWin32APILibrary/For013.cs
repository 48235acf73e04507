// Stand-in for the VO Win32 API library: UpdateWindow, which 013 (PrilaLix) calls (nothing is painted here).
namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		/// <summary>Paints the window's invalid area at once: nothing to paint here.</summary>
		public static bool UpdateWindow(void* hWnd) => hWnd != null;
	}
}
