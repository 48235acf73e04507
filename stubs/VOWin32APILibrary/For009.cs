// Stand-in for Win32 (user32): the hook through which the VO GUI stand-in answers GetWindow(GW_CHILD / GW_HWNDNEXT), for 009.
using System;

namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		/// <summary>Set by the VO GUI stand-in: the window related to a handle (uCmd GW_CHILD 5: the first control, GW_HWNDNEXT 2: the next sibling), or zero.</summary>
		public static Func<IntPtr, uint, IntPtr> WindowRelation;
	}
}
