// Stand-in for the VO Win32 API library: the menu and image-list calls 016 (MELVENOR) makes that the other files lack (plain, like the menu calls there).
using XSharp;

namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		/// <summary>Menus have no native text here: 0 characters.</summary>
		public static int GetMenuString(void* hMenu, uint uIDItem, __Psz lpString, int cchMax, uint flags) => 0;

		/// <summary>No other hook is installed here: 0.</summary>
		public static int CallNextHookEx(void* hhk, int nCode, uint wParam, int lParam) => 0;

		/// <summary>Image lists have no native images here: size 0 x 0.</summary>
		public static bool ImageList_GetIconSize(void* himl, int* cx, int* cy)
		{
			*cx = 0;
			*cy = 0;
			return false;
		}
	}
}
