// Stand-in for the VO Win32 API library: GetClipBox, as 017 (ccImage2) calls it.
namespace VOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		/// <summary>The clipping box of a device context: nothing is drawn here, so an empty rectangle (NULLREGION).</summary>
		public static int GetClipBox(void* hDC, VO._winRECT* lprc)
		{
			if (lprc != null) *lprc = default(VO._winRECT);
			return 1;
		}
	}
}
