// Stand-in for the functions of the VO GUI class library (VOGUIClasses.Functions): the App object, handle look-ups, show-state constants, DIB helpers, init/exit procedures.
using System;
using XSharp;
using XSharp.Internal;
using VO;

namespace VOGUIClasses
{
	public static unsafe class Functions
	{
		public const int SHOWNORMAL = 1, SHOWICONIZED = 2, SHOWZOOMED = 3, SHOWINACTIVE = 4, SHOWCENTERED = 5;
		public const int SHOW_MAXIMIZED = 3;
		public const int EXECNORMAL = 0, EXECWHILEEVENT = 1;

		private static App oApp;

		/// <summary>Start-up procedure of the library (called by the program's start code).</summary>
		public static void __n9f7b49565799606c48825301() { }

		/// <summary>Second start-up procedure of the library.</summary>
		public static void __nb48c829099b42095ad405f29() { }

		/// <summary>Exit procedure of the library.</summary>
		public static void __n8d3551ed425ab232d0c4330b() { }

		public static void __SetAppObject(App o) { oApp = o; }

		public static App GetAppObject() => oApp;

		/// <summary>ApplicationExec(EXECWHILEEVENT) handles pending events: on the console the first paints of windows shown since.</summary>
		public static __Usual ApplicationExec(__Usual kExecType)
		{
			if ((int)kExecType != EXECNORMAL) { Screen.Paint(); return true; }
			return oApp != null ? oApp.Exec() : true;
		}

		/// <summary>The window or control of a (stand-in) handle.</summary>
		public static object GetObjectByHandle(void* hWnd) => G.ByHandle(hWnd);
		public static object GetObjectByHandle(IntPtr hWnd) => G.ByHandle((void*)hWnd);

		public static object __WCGetControlByHandle(void* hWnd) => G.ByHandle(hWnd) as Control;
		public static object __WCGetControlByHandle(int hWnd) => G.ByHandle((void*)hWnd) as Control;

		public static void __WCUnRegisterControl(void* hWnd) { }

		public static void __WCRegisterMenu(object oMenu, void* hMenu) { }

		public static void DragAcceptFiles(void* hWnd, bool lAccept) { }

		public static bool IsThemeSupported() => false;

		// ---- device-independent bitmaps: no picture is loaded here
		public static void* DIBCreateFromFile(__Psz cFile) => null;
		public static void* DIBGetInfo(void* pDIB) => null;
		public static void DIBDelete(void* pDIB) { }
		public static bool DIBStretch(void* pDIB, void* hDC, uint nWidth, uint nHeight, double fRatio) => false;
	}
}
