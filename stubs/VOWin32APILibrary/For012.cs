// Stand-in for the VO Win32 API library: CallWindowProc with the previous window procedure as GetWindowLong returns it (an int), as 012 calls it.
namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		/// <summary>No native window procedure runs here: 0, like the void* form.</summary>
		public static int CallWindowProc(int lpPrevWndFunc, void* hWnd, uint Msg, uint wParam, int lParam) => CallWindowProc((void*)lpPrevWndFunc, hWnd, Msg, wParam, lParam);
	}
}
