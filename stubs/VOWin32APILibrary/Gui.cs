// Stand-in for the VO Win32 API library: window, message, menu and GDI calls as a plain stand-in (neutral values, no screen);
// rectangle arithmetic is real, and posted messages go into one in-process queue that PeekMessage/GetMessage read.
using System;
using System.Collections.Generic;
using System.Threading;
using VO;
using XSharp;

namespace VOWin32APILibrary
{
	/// <summary>Receives messages sent or dispatched to a window (set by a GUI stand-in that owns windows); returns the message result.</summary>
	public static unsafe partial class Functions
	{
		private static long nextGdiHandle = 0x20000;
		private static void* NewHandle() => (void*)Interlocked.Add(ref nextGdiHandle, 4);

		// ---------- the screen: 1920 x 1080, 96 dpi, 32 bits ----------
		public static int GetSystemMetrics(int nIndex)
		{
			switch (nIndex)
			{
				case 0: case 16: return 1920;          // SM_CXSCREEN, SM_CXFULLSCREEN
				case 1: return 1080;                   // SM_CYSCREEN
				case 17: return 1080 - 23 - 40;        // SM_CYFULLSCREEN (without caption and task bar)
				case 2: case 3: case 9: case 10: return 17; // scroll bar sizes and thumbs
				case 4: return 23;                     // SM_CYCAPTION
				case 5: case 6: return 1;              // borders
				case 7: case 8: return 3;              // dialog frames
				case 11: case 12: case 13: case 14: return 32; // icons, cursors
				case 15: return 20;                    // SM_CYMENU
				case 32: case 33: return 4;            // SM_CXFRAME, SM_CYFRAME
				case 45: case 46: return 2;            // edges
				case 49: case 50: return 16;           // small icons
				case 43: return 3;                     // mouse buttons
				case 75: return 1;                     // wheel present
				default: return 0;
			}
		}

		/// <summary>
		/// The hdc is ignored and the values are fixed. Windows reports the capabilities of the
		/// device behind the handle, but here a printer or memory DC gets the same 1920 x 1080,
		/// 32-bit, 96 dpi screen.
		/// </summary>
		public static int GetDeviceCaps(void* hdc, int nIndex)
		{
			switch (nIndex)
			{
				case 8: return 1920;      // HORZRES
				case 10: return 1080;     // VERTRES
				case 12: return 32;       // BITSPIXEL
				case 14: return 1;        // PLANES
				case 88: case 90: return 96; // LOGPIXELSX/Y
				default: return 0;
			}
		}

		/// <summary>The usual Windows default colours (COLORREF 0x00BBGGRR).</summary>
		public static uint GetSysColor(int nIndex)
		{
			switch (nIndex)
			{
				case 5: return 0xFFFFFF;      // COLOR_WINDOW
				case 6: return 0x646464;      // COLOR_WINDOWFRAME
				case 7: case 8: case 9: case 18: case 23: return 0x000000; // menu/window/caption/button/info text
				case 4: return 0xF0F0F0;      // COLOR_MENU
				case 13: return 0xD77800;     // COLOR_HIGHLIGHT
				case 14: return 0xFFFFFF;     // COLOR_HIGHLIGHTTEXT
				case 15: return 0xF0F0F0;     // COLOR_BTNFACE
				case 16: return 0xA0A0A0;     // COLOR_BTNSHADOW
				case 17: return 0x6D6D6D;     // COLOR_GRAYTEXT
				case 20: return 0xFFFFFF;     // COLOR_BTNHIGHLIGHT
				case 21: return 0x696969;     // COLOR_3DDKSHADOW
				case 22: return 0xE3E3E3;     // COLOR_3DLIGHT
				case 24: return 0xE1FFFF;     // COLOR_INFOBK
				default: return 0xC0C0C0;
			}
		}

		private static readonly Dictionary<int, IntPtr> sysBrushes = new Dictionary<int, IntPtr>();
		public static void* GetSysColorBrush(int nIndex) { lock (sysBrushes) { if (!sysBrushes.TryGetValue(nIndex, out IntPtr h)) sysBrushes[nIndex] = h = (IntPtr)NewHandle(); return (void*)h; } }
		private static readonly Dictionary<int, IntPtr> stockObjects = new Dictionary<int, IntPtr>();
		public static void* GetStockObject(int i) { lock (stockObjects) { if (!stockObjects.TryGetValue(i, out IntPtr h)) stockObjects[i] = h = (IntPtr)NewHandle(); return (void*)h; } }

		public static byte GetRValue(int rgb) => GetRValue((uint)rgb);
		public static byte GetGValue(int rgb) => GetGValue((uint)rgb);
		public static byte GetBValue(int rgb) => GetBValue((uint)rgb);

		// ---------- rectangles (real) ----------
		public static bool SetRect(_winRECT* r, int left, int top, int right, int bottom) { if (r == null) return false; r->left = left; r->top = top; r->right = right; r->bottom = bottom; return true; }
		public static bool SetRectEmpty(_winRECT* r) => SetRect(r, 0, 0, 0, 0);
		public static bool CopyRect(_winRECT* dst, _winRECT* src) { if (dst == null || src == null) return false; *dst = *src; return true; }
		public static bool InflateRect(_winRECT* r, int dx, int dy) { if (r == null) return false; r->left -= dx; r->top -= dy; r->right += dx; r->bottom += dy; return true; }
		public static bool OffsetRect(_winRECT* r, int dx, int dy) { if (r == null) return false; r->left += dx; r->right += dx; r->top += dy; r->bottom += dy; return true; }
		public static bool EqualRect(_winRECT* a, _winRECT* b) => a != null && b != null && a->left == b->left && a->top == b->top && a->right == b->right && a->bottom == b->bottom;
		public static bool IntersectRect(_winRECT* dst, _winRECT* a, _winRECT* b)
		{
			if (dst == null || a == null || b == null) return false;
			int l = Math.Max(a->left, b->left), t = Math.Max(a->top, b->top), r = Math.Min(a->right, b->right), btm = Math.Min(a->bottom, b->bottom);
			if (l >= r || t >= btm) { SetRectEmpty(dst); return false; }
			return SetRect(dst, l, t, r, btm);
		}

		// ---------- messages ----------
		private static readonly List<_winMSG> queue = new List<_winMSG>();
		private static _winPOINT cursor;

		/// <summary>Set by the VO GUI stand-in: handles a message sent to one of its windows (null when it does not handle it).</summary>
		public static Func<IntPtr, uint, uint, int, int?> WindowProc;

		/// <summary>Sends a message: to WindowProc when set, else 0.</summary>
		public static int SendMessage(void* hWnd, uint Msg, uint wParam, int lParam) => WindowProc?.Invoke((IntPtr)hWnd, Msg, wParam, lParam) ?? 0;
		public static int SendMessage(void* hWnd, uint Msg, int wParam, int lParam) => SendMessage(hWnd, Msg, (uint)wParam, lParam);
		public static int SendMessage(void* hWnd, uint Msg, uint wParam, void* lParam) => SendMessage(hWnd, Msg, wParam, (int)lParam);
		public static int SendMessage(void* hWnd, uint Msg, void* wParam, int lParam) => SendMessage(hWnd, Msg, (uint)wParam, lParam);
		public static int SendMessage(IntPtr hWnd, uint Msg, uint wParam, int lParam) => SendMessage((void*)hWnd, Msg, wParam, lParam);

		/// <summary>Puts the message into the queue that PeekMessage and GetMessage read (time and cursor position stamped).</summary>
		public static bool PostMessage(void* hWnd, uint Msg, uint wParam, int lParam)
		{
			lock (queue) queue.Add(new _winMSG { hwnd = hWnd, message = Msg, wParam = wParam, lParam = lParam, time = GetTickCount(), pt = cursor });
			return true;
		}
		public static bool PostMessage(void* hWnd, uint Msg, int wParam, int lParam) => PostMessage(hWnd, Msg, (uint)wParam, lParam);
		public static bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, int lParam) => PostMessage((void*)hWnd, Msg, wParam, lParam);

		/// <summary>Posts a mouse message with its screen position (the position GetCursorPos reports once it is taken).</summary>
		public static bool PostMouseMessage(void* hWnd, uint Msg, int x, int y)
		{
			lock (queue) queue.Add(new _winMSG { hwnd = hWnd, message = Msg, wParam = 0, lParam = (y << 16) | (x & 0xFFFF), time = GetTickCount(), pt = new _winPOINT { x = x, y = y } });
			return true;
		}

		private static bool Take(_winMSG* msg, void* hWnd, uint min, uint max, bool remove)
		{
			lock (queue)
			{
				for (int i = 0; i < queue.Count; i++)
				{
					_winMSG m = queue[i];
					if (hWnd != null && m.hwnd != hWnd) continue;
					if ((min != 0 || max != 0) && (m.message < min || m.message > max)) continue;
					if (msg != null) *msg = m;
					if (remove) { queue.RemoveAt(i); if (m.message >= 0x200 && m.message <= 0x20E) cursor = m.pt; }
					return true;
				}
				return false;
			}
		}

		/// <summary>Takes (PM_REMOVE) or looks at the first queued message in range; false when there is none.</summary>
		public static bool PeekMessage(_winMSG* lpMsg, void* hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg) => Take(lpMsg, hWnd, wMsgFilterMin, wMsgFilterMax, (wRemoveMsg & 1) != 0);
		public static bool PeekMessage(_winMSG* lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg) => PeekMessage(lpMsg, (void*)hWnd, wMsgFilterMin, wMsgFilterMax, wRemoveMsg);
		public static bool PeekMessage(_winMSG* lpMsg, int hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg) => PeekMessage(lpMsg, (void*)hWnd, wMsgFilterMin, wMsgFilterMax, wRemoveMsg);

		/// <summary>Takes the first queued message; with an empty queue nobody holds a button or key, so it reports WM_LBUTTONUP at the cursor.</summary>
		public static bool GetMessage(_winMSG* lpMsg, void* hWnd, uint wMsgFilterMin, uint wMsgFilterMax)
		{
			// Windows' GetMessage blocks until a message arrives; this one never waits and returns
			// at once even on an empty queue. As in Windows, it gives false only when the message
			// taken is WM_QUIT.
			if (Take(lpMsg, hWnd, wMsgFilterMin, wMsgFilterMax, true)) return lpMsg == null || lpMsg->message != 0x0012; // WM_QUIT
			if (lpMsg != null) *lpMsg = new _winMSG { hwnd = hWnd, message = 0x0202, time = GetTickCount(), pt = cursor };
			return true;
		}
		public static bool GetMessage(_winMSG* lpMsg, int hWnd, uint wMsgFilterMin, uint wMsgFilterMax) => GetMessage(lpMsg, (void*)hWnd, wMsgFilterMin, wMsgFilterMax);

		public static bool TranslateMessage(_winMSG* lpMsg) => false;
		/// <summary>
		/// Windows' DispatchMessage calls the window procedure, but this one calls nothing, not
		/// even WindowProc. A message taken from the queue is seen only by the code that took it.
		/// </summary>
		public static int DispatchMessage(_winMSG* lpMsg) => 0;
		public static bool WaitMessage() => true;
		/// <summary>
		/// CallWindowProc never calls lpPrevWndFunc and returns 0, whereas Windows runs that
		/// procedure and returns its result.
		/// </summary>
		public static int CallWindowProc(void* lpPrevWndFunc, void* hWnd, uint Msg, uint wParam, int lParam) => 0;
		public static bool GetCursorPos(_winPOINT* lpPoint) { if (lpPoint == null) return false; *lpPoint = cursor; return true; }
		private static readonly HashSet<int> keysDown = new HashSet<int>();

		/// <summary>Set by the VO GUI stand-in's console while it dispatches a key pressed with a modifier (VK_SHIFT, VK_CONTROL, VK_MENU): the key is held down (its left-hand key too, as Windows reports it).</summary>
		public static void HoldKey(int nVirtKey, bool lDown)
		{
			int left = nVirtKey == VK_SHIFT ? 0xA0 : nVirtKey == VK_CONTROL ? 0xA2 : nVirtKey == VK_MENU ? 0xA4 : 0;	// VK_LSHIFT, VK_LCONTROL, VK_LMENU
			lock (keysDown)
				foreach (int k in new[] { nVirtKey, left })
					if (k != 0) { if (lDown) keysDown.Add(k); else keysDown.Remove(k); }
		}

		/// <summary>The high bit (negative) while the key is held down; no key is toggled.</summary>
		public static short GetKeyState(int nVirtKey) { lock (keysDown) return keysDown.Contains(nVirtKey) ? unchecked((short)0x8000) : (short)0; }
		/// <summary>
		/// Synthesised key presses are dropped: unlike in Windows, keybd_event changes nothing that
		/// GetKeyState reports, and only HoldKey does.
		/// </summary>
		public static void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo) { }
		public static void* SetWindowsHookEx(int idHook, void* lpfn, void* hmod, uint dwThreadId) => NewHandle();
		public static bool UnhookWindowsHookEx(void* hhk) => true;
		public static bool UnhookWindowsHookEx(IntPtr hhk) => true;
		/// <summary>
		/// No timer runs. Unlike Windows, which posts WM_TIMER or calls lpTimerFunc every uElapse
		/// milliseconds, nothing reaches the queue and lpTimerFunc is not called.
		/// </summary>
		public static uint SetTimer(void* hWnd, int nIDEvent, uint uElapse, void* lpTimerFunc) => (uint)nIDEvent;
		public static uint SetTimer(void* hWnd, int nIDEvent, int uElapse, void* lpTimerFunc) => (uint)nIDEvent;
		public static bool KillTimer(void* hWnd, int uIDEvent) => true;

		// ---------- windows ----------
		public static void* GetDesktopWindow() => (void*)0x10010;
		/// <summary>
		/// Focus and parents are not tracked: GetFocus, SetFocus and GetParent give null for every
		/// window. Windows returns the focused window, the previous focus or the parent.
		/// </summary>
		public static void* GetFocus() => null;
		public static void* SetFocus(void* hWnd) => null;
		public static void* GetParent(void* hWnd) => null;
		public static void* GetWindow(void* hWnd, uint uCmd) => (void*)(WindowRelation?.Invoke((IntPtr)hWnd, uCmd) ?? IntPtr.Zero);
		public static void* GetDlgItem(void* hDlg, int nIDDlgItem) => null;
		public static void* GetNextDlgTabItem(void* hDlg, void* hCtl, bool bPrevious) => null;
		public static bool IsWindow(void* hWnd) => hWnd != null;
		public static bool IsWindow(IntPtr hWnd) => hWnd != IntPtr.Zero;
		public static bool IsChild(void* hWndParent, void* hWnd) => false;
		public static bool IsIconic(void* hWnd) => false;
		public static bool IsWindowVisible(void* hWnd) => hWnd != null && (WindowVisible?.Invoke((IntPtr)hWnd) ?? true);
		/// <summary>
		/// Any non-null handle counts as enabled, and EnableWindow changes nothing. Windows keeps
		/// an enabled state per window, which EnableWindow sets.
		/// </summary>
		public static bool IsWindowEnabled(void* hWnd) => hWnd != null;
		public static bool EnableWindow(void* hWnd, bool bEnable) => false;
		public static bool ShowWindow(void* hWnd, int nCmdShow) => false;
		public static bool DestroyWindow(void* hWnd) => true;
		public static bool MoveWindow(void* hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint) => true;
		public static bool SetWindowPos(void* hWnd, void* hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags) => true;
		public static bool LockWindowUpdate(void* hWndLock) => true;
		public static bool InvalidateRect(void* hWnd, _winRECT* lpRect, bool bErase) => true;
		/// <summary>Set by the VO GUI stand-in: the client size of the window behind a handle, if it knows it.</summary>
		public static Func<IntPtr, _winPOINT?> WindowSize;

		/// <summary>Set by the VO GUI stand-in: whether the window behind a handle is visible (Show/Hide), if it knows the window.</summary>
		public static Func<IntPtr, bool?> WindowVisible;

		/// <summary>Set by the VO GUI stand-in: the window related to a handle (uCmd GW_CHILD 5: the first control, GW_HWNDNEXT 2: the next sibling), or zero.</summary>
		public static Func<IntPtr, uint, IntPtr> WindowRelation;

		public static bool GetClientRect(void* hWnd, _winRECT* lpRect)
		{
			_winPOINT? s = WindowSize?.Invoke((IntPtr)hWnd);
			return s.HasValue ? SetRect(lpRect, 0, 0, s.Value.x, s.Value.y) : SetRectEmpty(lpRect);
		}
		/// <summary>
		/// GetWindowRect always gives an empty rectangle, even where GetClientRect gives a size
		/// from WindowSize. Windows returns the window's screen bounds, which enclose its client
		/// area.
		/// </summary>
		public static bool GetWindowRect(void* hWnd, _winRECT* lpRect) => SetRectEmpty(lpRect);
		public static bool GetWindowPlacement(void* hWnd, _winWINDOWPLACEMENT* lpwndpl)
		{
			if (lpwndpl == null) return false;
			lpwndpl->showCmd = SW_SHOWNORMAL; lpwndpl->Flags = 0;
			return true;
		}
		public static bool SetWindowPlacement(void* hWnd, _winWINDOWPLACEMENT* lpwndpl) => lpwndpl != null;
		/// <summary>
		/// Points are not converted and keep their values. Windows offsets them by the window's
		/// position; MapWindowPoints here likewise leaves them and returns 0.
		/// </summary>
		public static bool ClientToScreen(void* hWnd, _winPOINT* lpPoint) => lpPoint != null;
		public static bool ScreenToClient(void* hWnd, _winPOINT* lpPoint) => lpPoint != null;
		public static int MapWindowPoints(void* hWndFrom, void* hWndTo, _winPOINT* lpPoints, uint cPoints) => 0;
		public static int MapWindowPoints(void* hWndFrom, void* hWndTo, _winPOINT* lpPoints, int cPoints) => 0;
		public static int GetWindowLong(void* hWnd, int nIndex) => 0;
		public static int SetWindowLong(void* hWnd, int nIndex, void* dwNewLong) => 0;
		public static int SetWindowLong(void* hWnd, int nIndex, int dwNewLong) => 0;
		public static uint SetClassLong(void* hWnd, int nIndex, int dwNewLong) => 0;
		public static uint SetClassLong(void* hWnd, int nIndex, uint dwNewLong) => 0;
		public static uint SetClassLong(void* hWnd, int nIndex, void* dwNewLong) => 0;
		public static int GetWindowText(void* hWnd, __Psz lpString, int nMaxCount)
		{
			if (lpString.IsNull || nMaxCount <= 0) return 0;
			*(byte*)lpString.Address = 0;
			return SendMessage(hWnd, 0x000D, (uint)nMaxCount, (int)(long)lpString.Address);   // WM_GETTEXT
		}
		public static int GetWindowTextLength(void* hWnd) => SendMessage(hWnd, 0x000E, 0u, 0);   // WM_GETTEXTLENGTH
		public static bool EnumWindows(void* lpEnumFunc, int lParam) => true;
		public static void* CreateWindowEx(uint dwExStyle, __Psz lpClassName, __Psz lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, void* hWndParent, int hMenu, void* hInstance, int lpParam) => NewHandle();
		public static void* SetCapture(void* hWnd) => null;
		public static bool ReleaseCapture() => true;
		public static void* SetCursor(void* hCursor) => null;
		public static void* LoadCursor(void* hInstance, __Psz lpCursorName) => NewHandle();
		public static void* LoadCursor(int hInstance, __Psz lpCursorName) => NewHandle();
		public static void* LoadCursor(void* hInstance, IntPtr lpCursorName) => NewHandle();

		// ---------- tab, list view and image list controls ----------
		public static bool TabCtrl_SetItem(void* hwnd, int iItem, _winTC_ITEM* pitem) => false;
		public static bool TabCtrl_GetItemRect(void* hwnd, int i, _winRECT* prc) { SetRectEmpty(prc); return false; }
		public static int TabCtrl_HitTest(void* hwnd, _winTC_HITTESTINFO* pinfo) => -1;
		public static bool TabCtrl_DeleteItem(void* hwnd, int i) => false;
		public static int TabCtrl_SetCurSel(void* hwnd, uint i) => -1;
		public static bool ListView_SetItemState(void* hwnd, uint i, uint data, uint mask) => false;
		public static uint ListView_GetItemState(void* hwnd, uint i, uint mask) => 0;
		public static bool ListView_SetItem(void* hwnd, int pitem) => false;
		public static int ListView_FindItem(void* hwnd, int iStart, _winLV_FINDINFO* plvfi) => -1;
		public static bool ListView_SetColumnWidth(void* hwnd, int iCol, int cx) => false;
		public static bool ImageList_Draw(void* himl, int i, void* hdcDst, int x, int y, uint fStyle) => false;
		public static void* ImageList_GetIcon(void* himl, int i, uint flags) => null;
		public static int ImageList_GetImageCount(void* himl) => 0;

		// ---------- menus ----------
		public static void* GetSystemMenu(void* hWnd, bool bRevert) => NewHandle();
		public static void* CreatePopupMenu() => NewHandle();
		public static bool DestroyMenu(void* hMenu) => true;
		public static void* GetSubMenu(void* hMenu, int nPos) => null;
		public static int GetMenuItemCount(void* hMenu) => 0;
		public static bool AppendMenu(void* hMenu, uint uFlags, uint uIDNewItem, __Psz lpNewItem) => true;
		public static bool AppendMenu(void* hMenu, uint uFlags, uint uIDNewItem, string lpNewItem) => true;
		public static bool InsertMenu(void* hMenu, uint uPosition, uint uFlags, uint uIDNewItem, __Psz lpNewItem) => true;
		public static bool InsertMenu(void* hMenu, uint uPosition, uint uFlags, int uIDNewItem, __Psz lpNewItem) => true;
		public static bool DeleteMenu(void* hMenu, uint uPosition, uint uFlags) => true;
		public static uint CheckMenuItem(void* hMenu, uint uIDCheckItem, uint uCheck) => MF_UNCHECKED;
		public static uint GetMenuState(void* hMenu, uint uId, uint uFlags) => MF_UNCHECKED;
		public static int EnableMenuItem(void* hMenu, uint uIDEnableItem, uint uEnable) => 0;
		public static bool SetMenuDefaultItem(void* hMenu, uint uItem, uint fByPos) => true;
		public static bool GetMenuItemInfo(void* hMenu, uint uItem, bool fByPosition, _winMENUITEMINFO* lpmii) => false;
		public static bool SetMenuItemInfo(void* hMenu, uint uItem, bool fByPosition, _winMENUITEMINFO* lpmii) => true;
		public static bool TrackPopupMenu(void* hMenu, uint uFlags, int x, int y, int nReserved, void* hWnd, _winRECT* prcRect) => false;
		public static bool TrackPopupMenuEx(void* hMenu, uint uFlags, int x, int y, void* hWnd, _winTPMPARAMS* lptpm) => false;

		// ---------- clipboard, libraries, global memory ----------
		public static bool OpenClipboard(void* hWndNewOwner) => false;
		public static bool CloseClipboard() => true;
		public static bool IsClipboardFormatAvailable(uint format) => false;
		public static void* GetClipboardData(uint uFormat) => null;
		public static void* LoadLibrary(__Psz lpLibFileName) => null;
		public static void* LoadLibrary(string lpLibFileName) => null;
		public static void* GetModuleHandle(__Psz lpModuleName) => null;
		public static void* GetProcAddress(void* hModule, __Psz lpProcName) => null;
		public static void* GetProcAddress(void* hModule, string lpProcName) => null;
		public static bool FreeLibrary(void* hLibModule) => true;
		public static void* GlobalLock(void* hMem) => hMem;
		public static bool GlobalUnlock(void* hMem) => false;
		public static uint GlobalSize(void* hMem) => 0;

		// ---------- GDI: device contexts, objects, drawing (nothing is drawn) ----------
		public static void* GetDC(void* hWnd) => NewHandle();
		public static int ReleaseDC(void* hWnd, void* hDC) => 1;
		public static void* CreateDC(__Psz pwszDriver, __Psz pwszDevice, __Psz pszPort, _WINDEVMODE* pdm) => NewHandle();
		public static void* CreateCompatibleDC(void* hdc) => NewHandle();
		public static bool DeleteDC(void* hdc) => true;
		public static void* BeginPaint(void* hWnd, _winPAINTSTRUCT* lpPaint) { void* dc = NewHandle(); if (lpPaint != null) { *lpPaint = default; lpPaint->hdc = dc; } return dc; }
		public static bool EndPaint(void* hWnd, _winPAINTSTRUCT* lpPaint) => true;
		public static int SaveDC(void* hdc) => 1;
		public static bool RestoreDC(void* hdc, int nSavedDC) => true;
		/// <summary>
		/// SelectObject returns a fresh handle, not the object that was selected into the device
		/// context before, as Windows returns.
		/// </summary>
		public static void* SelectObject(void* hdc, void* h) => NewHandle();
		public static void* GetCurrentObject(void* hdc, uint type) => NewHandle();
		public static bool DeleteObject(void* ho) => true;
		/// <summary>
		/// GetObject zero-fills c bytes and returns 0. Windows describes the object and returns the
		/// number of bytes written.
		/// </summary>
		public static int GetObject(void* h, int c, void* pv) { if (pv != null) for (int i = 0; i < c; i++) ((byte*)pv)[i] = 0; return 0; }
		public static void* CreatePen(int iStyle, int cWidth, uint color) => NewHandle();
		public static void* CreateSolidBrush(uint color) => NewHandle();
		public static void* CreateFont(int cHeight, int cWidth, int cEscapement, int cOrientation, int cWeight, uint bItalic, uint bUnderline, uint bStrikeOut,
			uint iCharSet, uint iOutPrecision, uint iClipPrecision, uint iQuality, uint iPitchAndFamily, __Psz pszFaceName) => NewHandle();
		public static void* CreateFontIndirect(_winLOGFONT* lplf) => NewHandle();
		public static void* CreateBitmap(int nWidth, int nHeight, uint nPlanes, uint nBitCount, void* lpBits) => NewHandle();
		public static void* CreateCompatibleBitmap(void* hdc, int cx, int cy) => NewHandle();
		public static void* LoadBitmap(void* hInstance, __Psz lpBitmapName) => null;
		public static void* CreateRectRgnIndirect(_winRECT* lprect) => NewHandle();
		public static int SelectClipRgn(void* hdc, void* hrgn) => 2; // SIMPLEREGION
		public static int SetMapMode(void* hdc, int iMode) => 1;
		public static int GetMapMode(void* hdc) => 1; // MM_TEXT
		public static int SetBkMode(void* hdc, int mode) => 2; // OPAQUE before
		public static uint SetBkColor(void* hdc, uint color) => 0xFFFFFF;
		public static uint GetBkColor(void* hdc) => 0xFFFFFF;
		public static uint SetTextColor(void* hdc, uint color) => 0;
		public static int SetPolyFillMode(void* hdc, int mode) => 1;
		public static bool DPtoLP(void* hdc, _winPOINT* lppt, int c) => lppt != null;
		public static bool GetTextMetrics(void* hdc, _WINTEXTMETRIC* lptm)
		{
			if (lptm == null) return false;
			*lptm = new _WINTEXTMETRIC { tmHeight = 16, tmAscent = 13, tmDescent = 3, tmAveCharWidth = 7, tmMaxCharWidth = 14, tmWeight = 400, tmDigitizedAspectX = 96, tmDigitizedAspectY = 96, tmLastChar = 255, tmDefaultChar = 31, tmBreakChar = 32 };
			return true;
		}
		public static bool SystemParametersInfo(uint uiAction, uint uiParam, _winLOGFONT* pvParam, uint fWinIni)
		{
			if (pvParam == null) return false;
			*pvParam = new _winLOGFONT { lfHeight = -12, lfWeight = 400 };
			byte[] face = { (byte)'S', (byte)'e', (byte)'g', (byte)'o', (byte)'e', (byte)' ', (byte)'U', (byte)'I' };
			for (int i = 0; i < face.Length; i++) pvParam->lfFaceName[i] = face[i];
			return true;
		}
		/// <summary>
		/// The previous position is always reported as 0,0 and LineTo draws nothing. Windows gives
		/// the current position before the move.
		/// </summary>
		public static bool MoveToEx(void* hdc, int x, int y, _winPOINT* lppt) { if (lppt != null) { lppt->x = 0; lppt->y = 0; } return true; }
		public static bool LineTo(void* hdc, int x, int y) => true;
		public static bool Rectangle(void* hdc, int left, int top, int right, int bottom) => true;
		public static bool Polygon(void* hdc, _winPOINT* apt, int cpt) => true;
		public static int FillRect(void* hDC, _winRECT* lprc, void* hbr) => 1;
		public static int FrameRect(void* hDC, _winRECT* lprc, void* hbr) => 1;
		public static bool DrawFocusRect(void* hDC, _winRECT* lprc) => true;
		public static bool DrawEdge(void* hdc, _winRECT* qrc, uint edge, uint grfFlags) => true;
		public static bool DrawFrameControl(void* hdc, _winRECT* lprc, uint uType, uint uState) => true;
		/// <summary>
		/// DrawText draws nothing and returns 16, the tmHeight that GetTextMetrics reports here,
		/// whatever the text, rectangle or format. Windows returns the height of the drawn text.
		/// </summary>
		public static int DrawText(void* hdc, __Psz lpchText, int cchText, _winRECT* lprc, uint format) => 16;
		public static bool DrawState(void* hdc, void* hbrFore, void* qfnCallBack, int lData, uint wData, int x, int y, int cx, int cy, uint uFlags) => true;
		public static bool DrawIconEx(void* hdc, int xLeft, int yTop, int hIcon, int cxWidth, int cyWidth, uint istepIfAniCur, void* hbrFlickerFreeDraw, uint diFlags) => true;
		public static bool BitBlt(void* hdc, int x, int y, int cx, int cy, void* hdcSrc, int x1, int y1, uint rop) => true;
		public static bool StretchBlt(void* hdcDest, int xDest, int yDest, int wDest, int hDest, void* hdcSrc, int xSrc, int ySrc, int wSrc, int hSrc, uint rop) => true;
		public static uint SetPixel(void* hdc, int x, int y, uint color) => color;
		public static bool GetScrollRange(void* hWnd, int nBar, int* lpMinPos, int* lpMaxPos) { if (lpMinPos != null) *lpMinPos = 0; if (lpMaxPos != null) *lpMaxPos = 0; return true; }
		public static bool GetIconInfo(void* hIcon, _winICONINFO* piconinfo) { if (piconinfo != null) *piconinfo = default; return false; }
		public static bool DestroyIcon(void* hIcon) => true;
		public static void* ExtractIcon(void* hInst, string pszExeFileName, uint nIconIndex) => null;
		public static uint SHGetFileInfo(__Psz pszPath, int dwFileAttributes, _winSHFILEINFO* psfi, uint cbFileInfo, uint uFlags) { if (psfi != null) *psfi = default; return 0; }
	}
}
