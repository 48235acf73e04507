/*
 * Collects the program's standalone helpers: window and control queries through Win32 calls, a
 * name-keyed global store, menu and toolbar enabling, token and string-list handling, tab
 * captions, and GDI painting of bitmaps, gradients and shadowed text. The global store is one
 * array of {symbol, value} rows in GlobalStore. AddGlobal, SetGlobal, GetGlobal, KillGlobal and
 * AxitGlobal all go through FunGlobal, and the axit path destroys GDI-type objects, drops the
 * store and forces a collection. Menu routines turn event-name symbols into command IDs through
 * MenuGetID, and MenuEnableAll copies each change onto the toolbar kept in that store.
 * Clipper-style functions read optional parameters from args and write defaulted or changed values
 * back into args in a finally block.
 */
using System;
using System.Collections.Generic;
using XSharp;
using MELVENOR;

namespace brirevex
{
	public static partial class Functions
	{
		public const int MAX_ARRAY = 65535;
		/// <summary>
		/// Array of two-element rows {symbol, value} behind the global store. It stays null until
		/// the first FunGlobal call other than axit creates it, and axit sets it back to null.
		/// </summary>
		internal static XSharp.__Array GlobalStore;
		public const string BUFFER_NAME = "DBWIN_BUFFER";
		public const string ERRMSG_CAPTION = "Trace ERROR";
		public const string ERRMSG_CREATE_MAP = "Unable to create file mapping OBJECT DBWIN_BUFFER";
		public const string ERRMSG_LOW_MEM = "Heap Memory low";
		public const string ERRMSG_MAP_MEM = "Unable to map shared memory";
		public const string ERRMSG_NO_SYNC1 = "DBWIN_BUFFER_READY nonexistent";
		public const string ERRMSG_NO_SYNC2 = "DBWIN_DATA_READY nonexistent";
		public const string EVENT_BUFFER_READY = "DBWIN_BUFFER_READY";
		public const string EVENT_DATA_READY = "DBWIN_DATA_READY";
		public const string IDS_SortDown = " \\ ";
		public const string IDS_SortUp = " / ";
		public const int LVM_GetExtendedListViewStyle = 4151;
		public const int LVM_GETSELECTIONMARK = 4162;
		public const int LVM_SetExtendedListViewStyle = 4150;
		public const int LVS_Ex_CheckBoxes = 4;
		public const int LVS_Ex_FullRowSelect = 32;
		public const int LVS_Ex_GridLines = 1;
		public const int LVS_Ex_HeaderDragDrop = 16;
		public const int LVS_Ex_OneClickActivate = 64;
		public const int LVS_Ex_SubItemImages = 2;
		public const int LVS_Ex_TrackSelect = 8;
		public const int LVS_Ex_TwoClickActivate = 128;
		public const int LVSCW_AutoSize = 65535;
		internal static unsafe void* SharedBufferPointer;
		internal static short SharedShortValue;
		internal static XSharp.__Psz SharedPszBuffer;

		/// <summary>
		/// Returns true when ProcName(1), as seen while the filter runs, begins with "NAME:" for
		/// the object's class or for any ancestor that ClassTree returns. The filter delegate is
		/// built once and cached in ClassSymbolFilter.CachedClassFilter, so later calls reuse it.
		/// AScan gives a 1-based position, so any nonzero value means a match.
		/// </summary>
		public static bool CallFromSelf(object o)
		{
			XSharp.__Array aClasses = XSharp.RT.Functions.ClassTree(o);
			ValueTransform<XSharp.__Usual, XSharp.__Usual> filter = ClassSymbolFilter.CachedClassFilter;
			if (filter == null)
			{
				filter = new ValueTransform<XSharp.__Usual, XSharp.__Usual>(ClassSymbolFilter.Instance.IsCallerClass);
				ClassSymbolFilter.CachedClassFilter = filter;
			}
			return XSharp.RT.Functions.AScan(aClasses, new XSharp.__Usual((object)new CodeBlock(filter, " { | symClass |       Left (ProcName (1), SLen (Symbol2String (symClass) + \":\")) == \t\t\t\t\t\t\t\t\t     Symbol2String (symClass) + \":\" }"))) != 0u;
		}

		/// <summary>
		/// Reads width and height from the window's size object and centres the window on the
		/// primary screen. For a 1920-pixel screen and an 800-pixel window, nLeft is (1920 - 800) /
		/// 2 = 560. The size passed to MoveWindow is unchanged and repaint is requested; the result
		/// is MoveWindow's success flag.
		/// </summary>
		public static unsafe bool CenterWindow(object oWindow)
		{
			uint nHeigth, nLeft, nTop, nWidth;
			nWidth = (uint)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(oWindow, "size")), "width");
			nHeigth = (uint)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(oWindow, "size")), "height");
			// The subtraction runs in long, so a window wider than the screen gives a negative
			// difference instead of a wrapped unsigned value.
			nLeft = XSharp.RT.Functions.ToWord((XSharp.__Usual)((int)(VOWin32APILibrary.Functions.GetSystemMetrics(0 /*SM_CXSCREEN*/) - (long)nWidth) / 2));
			nTop = XSharp.RT.Functions.ToWord((XSharp.__Usual)((int)(VOWin32APILibrary.Functions.GetSystemMetrics(1 /*SM_CYSCREEN*/) - (long)nHeigth) / 2));
			return VOWin32APILibrary.Functions.MoveWindow((void*)XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oWindow), "handle"), (int)nLeft, (int)nTop, (int)nWidth, (int)nHeigth, true);
		}

		public static void EditSetReadOnly(VO.Edit oControl)
		{
			oControl.ReadOnly = (XSharp.__Usual)true;
		}

		public static void EditSetReadWrite(VO.Edit oControl)
		{
			oControl.ReadOnly = (XSharp.__Usual)false;
		}

		/// <summary>
		/// Collects wrapper objects for the dialog's direct child windows, in the order GetWindow
		/// returns them. GW_CHILD gives the first child, GW_HWNDNEXT walks its siblings, and a null
		/// handle ends the loop. Grandchildren are not visited, and a dialog without children
		/// yields an empty array.
		/// </summary>
		public static unsafe XSharp.__Array GetAllControls(VO.DialogWindow oDlg)
		{
			XSharp.__Array AControls = new XSharp.__Array(new XSharp.__Usual[0]);
			void* hwndEnum = VOWin32APILibrary.Functions.GetWindow(oDlg.Handle(), 5u /*GW_CHILD*/);
			while (hwndEnum != null)
			{
				XSharp.RT.Functions.AAdd(AControls, new XSharp.__Usual((object)VOGUIClasses.Functions.GetObjectByHandle(hwndEnum)));
				hwndEnum = VOWin32APILibrary.Functions.GetWindow(hwndEnum, 2u /*GW_HWNDNEXT*/);
			}
			return AControls;
		}

		/// <summary>
		/// These metric getters take Clipper-style args only to fit the calling convention and
		/// ignore them. Each returns one GetSystemMetrics value in pixels.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static int GetCaptionY(params XSharp.__Usual[] args)
		{
			return VOWin32APILibrary.Functions.GetSystemMetrics(4 /*SM_CYCAPTION*/);
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static int GetFrameY(params XSharp.__Usual[] args)
		{
			return VOWin32APILibrary.Functions.GetSystemMetrics(33 /*SM_CYFRAME*/);
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static int GetMenuY(params XSharp.__Usual[] args)
		{
			return VOWin32APILibrary.Functions.GetSystemMetrics(15 /*SM_CYMENU*/);
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static int GetScreenX(params XSharp.__Usual[] args)
		{
			return VOWin32APILibrary.Functions.GetSystemMetrics(0 /*SM_CXSCREEN*/);
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static int GetScreenY(params XSharp.__Usual[] args)
		{
			return VOWin32APILibrary.Functions.GetSystemMetrics(1 /*SM_CYSCREEN*/);
		}

		/// <summary>
		/// Starts at the window's owner, not at the window itself, and follows the owner chain
		/// until it reaches an instance of the class named by SymbolNames._winshell. That instance
		/// is returned.
		/// </summary>
		public static object GetShell(object oWindow)
		{
			oWindow = XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(oWindow, "owner"));
			while (!XSharp.RT.Functions.IsInstanceOf(oWindow, (string)SymbolNames._winshell))
			{
				oWindow = XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(oWindow, "owner"));
			}
			return oWindow;
		}

		/// <summary>
		/// True when any bit of nStyle is set in the control's window style. A mask that combines
		/// several styles therefore matches when just one of them is present.
		/// </summary>
		public static unsafe bool HasStyle(VO.Control oControl, uint nStyle)
		{
			return (VOWin32APILibrary.Functions.GetWindowLong(oControl.Handle(), -16 /*GWL_STYLE*/) & nStyle) != 0;
		}

		public static unsafe bool IsEnabled(VO.Control oControl)
		{
			return VOWin32APILibrary.Functions.IsWindowEnabled(oControl.Handle());
		}

		public static unsafe bool IsVisible(VO.Control oControl)
		{
			return VOWin32APILibrary.Functions.IsWindowVisible(oControl.Handle());
		}

		/// <summary>
		/// Rethrows the error object from the first argument, wrapped in a WrappedException. A call
		/// never returns normally, so the declared return value is never produced.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oError" })]
		public static XSharp.__Usual MyErrorHandler(params XSharp.__Usual[] args)
		{
			XSharp.__Usual oError = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;
			throw new XSharp.Internal.WrappedException(XSharp.__Usual.ToObject(oError));
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static void __Beep(params XSharp.__Usual[] args)
		{
			VOWin32APILibrary.Functions.MessageBeep(0xFFFFFFFF);
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static void __ErrorBeep(params XSharp.__Usual[] args)
		{
			VOWin32APILibrary.Functions.MessageBeep(0x00000010);
		}

		/// <summary>
		/// Shows an information box with the given text and NIL for its first two constructor
		/// arguments. A missing cText is passed on as NIL.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "cText" })]
		public static void __Info(params XSharp.__Usual[] args)
		{
			XSharp.__Usual cText = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;
			((VO.TextBox)new VO.InfoBox(XSharp.__Usual._NIL, XSharp.__Usual._NIL, cText)).Show();
		}

		/// <summary>
		/// Waits nSec seconds while keeping the message loop alive. Each pass removes at most one
		/// pending message with PeekMessage (PM_REMOVE), then translates and dispatches it, so
		/// windows still repaint and react. The deadline is the starting Seconds() value plus nSec
		/// and is checked on every pass; nSec of 0 returns without pumping anything.
		/// </summary>
		public static unsafe void __Sleep(uint nSec)
		{
			VO._winMSG msg;
			double seconds = XSharp.Core.Functions.Seconds();
			while (seconds + nSec > XSharp.Core.Functions.Seconds())
			{
				if (VOWin32APILibrary.Functions.PeekMessage(&msg, 0, 0u, 0u, 1u /*PM_REMOVE*/))
				{
					VOWin32APILibrary.Functions.TranslateMessage(&msg);
					VOWin32APILibrary.Functions.DispatchMessage(&msg);
				}
			}
		}

		/// <summary>
		/// Beeps, then blocks on messages until one of the three listed message codes arrives. The
		/// PeekMessage call only looks and removes nothing; GetMessage then waits for and removes
		/// the next message. Messages taken here, including the one that ends the wait, are never
		/// translated or dispatched, and a false GetMessage result keeps the loop going.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static unsafe void __Wait(params XSharp.__Usual[] args)
		{
			VOWin32APILibrary.Functions.MessageBeep(64u);
			VO._winMSG msg;
			do
			{
				VOWin32APILibrary.Functions.PeekMessage(&msg, 0, 0u, 0u, 0u);
			}
			while (!VOWin32APILibrary.Functions.GetMessage(&msg, 0, 0u, 0u) || !XSharp.RT.Functions.InList((XSharp.__Usual)msg.message, (XSharp.__Usual)517, (XSharp.__Usual)514, (XSharp.__Usual)257));
		}

		/// <summary>
		/// Trims surrounding blanks and makes sure the path ends in a backslash. " C:\temp " gives
		/// "C:\temp\", a path that already ends in "\" comes back only trimmed, and an empty string
		/// becomes "\".
		/// </summary>
		public static string CheckPath(string cPath)
		{
			cPath = XSharp.Core.Functions.AllTrim(cPath);
			if (XSharp.Core.Functions.Right(cPath, 1u) != "\\")
			{
				return cPath + "\\";
			}
			return cPath;
		}

		/// <summary>
		/// Creates each directory level of a path with one DirMake per segment, from the top down.
		/// Trace for "C:\a\b\": the trailing backslash is cut, cDrive becomes "C:" and cDir "a\b",
		/// and n counts backslashes plus one (2). The loop then makes "C:\a" and then "C:\a\b".
		/// DirMake's result is not checked, so a level that already exists does not stop the loop.
		/// </summary>
		public static void CreateDirectory(string cDir)
		{
			uint i, n;
			string cDrive = "";
			string cPath = "";
			if (XSharp.Core.Functions.Right(cDir, 1u) == "\\")
			{
				cDir = XSharp.Core.Functions.Left(cDir, XSharp.Core.Functions.SLen(cDir) - 1u);
			}
			// With a drive, the text after the colon and the character after it is kept. Without a
			// drive, everything up to and including the first backslash is dropped, so "\a\b"
			// becomes "a\b" and the levels are built as "\a" and "\a\b" from the root of the
			// current drive.
			if (XSharp.Core.Functions.Instr(":", cDir))
			{
				cDrive = XSharp.Core.Functions.Left(cDir, XSharp.Core.Functions.At(":", cDir));
				cDir = XSharp.RT.Functions.SubStr((XSharp.__Usual)cDir, (XSharp.__Usual)(XSharp.Core.Functions.At(":", cDir) + 2u));
			}
			else
			{
				cDir = XSharp.RT.Functions.SubStr((XSharp.__Usual)cDir, (XSharp.__Usual)(XSharp.Core.Functions.At("\\", cDir) + 1u));
			}
			// StrTran with no replacement removes every backslash, so the length difference is the
			// separator count; the segment count is one more.
			n = XSharp.Core.Functions.SLen(cDir) - XSharp.Core.Functions.SLen(XSharp.RT.Functions.StrTran((XSharp.__Usual)cDir, (XSharp.__Usual)"\\")) + 1u;
			for (i = 1u; i <= n; i++)
			{
				cPath = cPath + "\\" + Token((XSharp.__Usual)cDir, (XSharp.__Usual)i, (XSharp.__Usual)"\\");
				XSharp.RT.Functions.DirMake(new XSharp.__Psz(cDrive + cPath));
			}
		}

		/// <summary>
		/// Fills a 144-character buffer through GetSystemDirectory and converts it back to a string
		/// before MemFree releases the native buffer. The result is cut to the length the API
		/// returned, and a backslash is added: a 19-character result becomes those 19 characters
		/// plus "\".
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static unsafe string SystemDirectory(params XSharp.__Usual[] args)
		{
			string cPath = XSharp.Core.Functions.Buffer(144u);
			XSharp.__Psz pszPath = new XSharp.__Psz(cPath);
			uint i = VOWin32APILibrary.Functions.GetSystemDirectory(pszPath, 144u);
			cPath = XSharp.RT.Functions.Psz2String(pszPath);
			XSharp.RT.Functions.MemFree((IntPtr)(void*)pszPath);
			return XSharp.Core.Functions.Left(cPath, i) + "\\";
		}

		/// <summary>
		/// Uses the same buffer pattern as SystemDirectory but appends no backslash, because
		/// GetTempPath already returns the path with one. The returned length cuts off the space
		/// padding of the buffer.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static unsafe string TempDirectory(params XSharp.__Usual[] args)
		{
			string cPath = "";
			cPath = XSharp.Core.Functions.Space(144u);
			XSharp.__Psz pszPath = new XSharp.__Psz(cPath);
			uint i = VOWin32APILibrary.Functions.GetTempPath(144u, pszPath);
			cPath = XSharp.RT.Functions.Psz2String(pszPath);
			XSharp.RT.Functions.MemFree((IntPtr)(void*)pszPath);
			return XSharp.Core.Functions.Left(cPath, i);
		}

		/// <summary>
		/// Asks GetTempFileName for a name in TempDirectory() with TextConstants.PrefixText as
		/// prefix. With a unique value of 0, Windows picks the number and creates the empty file,
		/// so the returned name already exists on disk. Trim removes any trailing blanks.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static unsafe string TempFilename(params XSharp.__Usual[] args)
		{
			string cPath = "";
			cPath = XSharp.Core.Functions.Space(144u);
			XSharp.__Psz pszPath = new XSharp.__Psz(cPath);
			VOWin32APILibrary.Functions.GetTempFileName(new XSharp.__Psz(TempDirectory()), TextConstants.PrefixText, 0u, pszPath);
			cPath = XSharp.RT.Functions.Psz2String(pszPath);
			XSharp.RT.Functions.MemFree((IntPtr)(void*)pszPath);
			return XSharp.Core.Functions.Trim(cPath);
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static unsafe string WindowsDirectory(params XSharp.__Usual[] args)
		{
			string cPath = XSharp.Core.Functions.Buffer(144u);
			XSharp.__Psz pszPath = new XSharp.__Psz(cPath);
			uint i = VOWin32APILibrary.Functions.GetWindowsDirectory(pszPath, 144u);
			cPath = XSharp.RT.Functions.Psz2String(pszPath);
			XSharp.RT.Functions.MemFree((IntPtr)(void*)pszPath);
			return XSharp.Core.Functions.Left(cPath, i) + "\\";
		}

		/// <summary>
		/// AddGlobal and SetGlobal behave the same inside FunGlobal: both insert a missing name and
		/// overwrite an existing one.
		/// </summary>
		public static XSharp.__Usual AddGlobal(XSharp.__Symbol symName, XSharp.__Usual xValue)
		{
			return FunGlobal(symName, xValue, SymbolNames._add);
		}

		/// <summary>
		/// Tears down the whole store; the empty symbol and the NIL value are not looked at on the
		/// axit path.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static void AxitGlobal(params XSharp.__Usual[] args)
		{
			FunGlobal(default(XSharp.__Symbol), XSharp.__Usual._NIL, SymbolNames._axit);
		}

		/// <summary>
		/// Single worker behind the global store, chosen by symFun. The store is reached through a
		/// ref local, so every assignment to aGlobals, including null, changes GlobalStore itself.
		/// Names match by exact symbol equality on the first element of each row. Get, set, add and
		/// kill return the value held before the call, or the default usual when the name was
		/// absent. The one exception is add or set of a new name, which returns the new value.
		/// </summary>
		public static XSharp.__Usual FunGlobal(XSharp.__Symbol symName, XSharp.__Usual xValue, XSharp.__Symbol symFun)
		{
			XSharp.__Usual xGlobalValue = default(XSharp.__Usual);
			SymbolNameFilter nameFilter = new SymbolNameFilter();
			nameFilter.symName = symName;
			uint i, j, nPos;
			ref XSharp.__Array aGlobals = ref GlobalStore;
			// Destroys each stored object whose own class is font, brush, drawobject or
			// helpdisplay and blanks its slot. It then drops the whole array, forces a garbage
			// collection unless one is already running, and calls ApplicationExec(1). Values of
			// other types are left to the collector.
			if (symFun == SymbolNames._axit)
			{
				j = XSharp.RT.Functions.ALen(aGlobals);
				for (i = 1u; i <= j; i++)
				{
					if (XSharp.RT.Functions.UsualType(aGlobals[(int)i - 1, 1]) == 6u /*OBJECT*/)
					{
						if (IsInstanceInList(XSharp.__Usual.ToObject(aGlobals[(int)i - 1, 1]), new XSharp.__Array(new XSharp.__Usual[] { (XSharp.__Usual)SymbolNames._font, (XSharp.__Usual)SymbolNames._brush, (XSharp.__Usual)SymbolNames._drawobject, (XSharp.__Usual)SymbolNames._helpdisplay })))
						{
							XSharp.RT.Functions.__InternalSend(aGlobals[(int)i - 1, 1], "destroy");
							aGlobals[(int)i - 1, 1] = new XSharp.__Usual((object)null);
						}
					}
				}
				aGlobals = null;
				if (!XSharp.RT.Functions.InCollect())
				{
					XSharp.RT.Functions.CollectForced();
				}
				VOGUIClasses.Functions.ApplicationExec((XSharp.__Usual)1);
			}
			else
			{
				// Creates the store on first use, so get, kill and set also work before any add.
				if ((object)aGlobals == null)
				{
					aGlobals = new XSharp.__Array(new XSharp.__Usual[0]);
				}
				// AScan returns a 1-based row number, so nPos is 0 for an unknown name and the C#
				// indexers subtract 1.
				nPos = XSharp.RT.Functions.AScan(aGlobals, new XSharp.__Usual((object)new CodeBlock(new ValueTransform<XSharp.__Usual, XSharp.__Usual>(nameFilter.MatchesSymbolName), " { | a | a [1] == symName }")));
				if (nPos > 0u)
				{
					xGlobalValue = aGlobals[(int)nPos - 1, 1];
				}
				// Example: SetGlobal(#X, 5) on an empty store appends {#X, 5} and returns 5. A
				// second SetGlobal(#X, 7) overwrites that slot and returns the old 5.
				if (nPos == 0u && (symFun == SymbolNames._add || symFun == SymbolNames._set))
				{
					XSharp.RT.Functions.AAdd(aGlobals, (XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[] { (XSharp.__Usual)nameFilter.symName, xValue }));
					xGlobalValue = xValue;
					return xGlobalValue;
				}
				if (nPos != 0u)
				{
					// Kill destroys a GDI-type object first. ADel then shifts later rows up and
					// ASize drops the now-empty last row, so later names move down one position.
					if (symFun == SymbolNames._kill)
					{
						if (XSharp.RT.Functions.UsualType(aGlobals[(int)nPos - 1, 1]) == 6u /*OBJECT*/)
						{
							if (IsInstanceInList(XSharp.__Usual.ToObject(aGlobals[(int)nPos - 1, 1]), new XSharp.__Array(new XSharp.__Usual[] { (XSharp.__Usual)SymbolNames._font, (XSharp.__Usual)SymbolNames._brush, (XSharp.__Usual)SymbolNames._drawobject, (XSharp.__Usual)SymbolNames._helpdisplay })))
							{
								XSharp.RT.Functions.__InternalSend(aGlobals[(int)nPos - 1, 1], "destroy");
							}
						}
						XSharp.RT.Functions.ADel(aGlobals, nPos);
						XSharp.RT.Functions.ASize(aGlobals, XSharp.RT.Functions.ALen(aGlobals) - 1u);
					}
					else if (symFun == SymbolNames._set || symFun == SymbolNames._add)
					{
						aGlobals[(int)nPos - 1, 1] = xValue;
					}
				}
				return xGlobalValue;
			}
			return default(XSharp.__Usual);
		}

		/// <summary>
		/// An unknown name returns the default usual and is not added to the store.
		/// </summary>
		public static XSharp.__Usual GetGlobal(XSharp.__Symbol symName)
		{
			return FunGlobal(symName, XSharp.__Usual._NIL, SymbolNames._get);
		}

		/// <summary>
		/// Compares only the object's own class name, as a symbol, against each symbol in aClass. A
		/// subclass of a listed class does not match, because ancestors are not checked.
		/// </summary>
		public static bool IsInstanceInList(object oObject, XSharp.__Array aClass)
		{
			ObjectClassFilter classFilter = new ObjectClassFilter();
			classFilter.symObject = (XSharp.__Symbol)XSharp.RT.Functions.ClassName(oObject);
			return XSharp.RT.Functions.AScan(aClass, new XSharp.__Usual((object)new CodeBlock(new ValueTransform<XSharp.__Usual, XSharp.__Usual>(classFilter.MatchesClassSymbol), " { | symClass | symObject == symClass }"))) != 0u;
		}

		public static XSharp.__Usual KillGlobal(XSharp.__Symbol symName)
		{
			return FunGlobal(symName, XSharp.__Usual._NIL, SymbolNames._kill);
		}

		public static XSharp.__Usual SetGlobal(XSharp.__Symbol symName, XSharp.__Usual xValue)
		{
			return FunGlobal(symName, xValue, SymbolNames._set);
		}

		/// <summary>
		/// Enables or disables menu items and copies each change onto the toolbar stored under the
		/// toolbarobject global, unless that value is NIL. lEnable defaults to TRUE. With aItem,
		/// only those event-name symbols are handled; each is turned into an ID by MenuGetID and
		/// skipped when it gives 0. Without aItem, every row of the menu's Items array is handled
		/// except rows whose nameSym appears in aExcept. The finally block writes lEnable back, so
		/// a by-reference caller sees the defaulted value.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oMenu", "lEnable", "aItem", "aExcept" })]
		public static void MenuEnableAll(params XSharp.__Usual[] args)
		{
			// The context holds oMenu and the loop index ItemIndex for the MatchesNameSym filter.
			// ItemIndex must therefore point at the current row before the aExcept scan runs.
			MenuEnableContext context = new MenuEnableContext();
			int nArgs = args == null ? 0 : args.Length;
			context.oMenu = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
			XSharp.__Usual lEnable = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;
			XSharp.__Usual aItem = nArgs >= 3 ? args[2] : XSharp.__Usual._NIL;
			XSharp.__Usual aExcept = nArgs >= 4 ? args[3] : XSharp.__Usual._NIL;
			try
			{
				uint nCount, nID;
				SEToolbarXP oGLToolBar = (SEToolbarXP)XSharp.__Usual.ToObject(GetGlobal(SymbolNames._toolbarobject));
				XSharp.RT.Functions.Default(ref lEnable, (XSharp.__Usual)true);
				if (XSharp.__Usual.__InexactNotEquals(aItem, XSharp.__Usual._NIL))
				{
					nCount = XSharp.RT.Functions.ALen((XSharp.__Array)aItem);
					for (context.ItemIndex = 1u; context.ItemIndex <= nCount; context.ItemIndex++)
					{
						nID = MenuGetID(context.oMenu, ((XSharp.__Array)aItem)[(int)context.ItemIndex - 1]);
						if (nID != 0u)
						{
							if ((bool)lEnable)
							{
								XSharp.RT.Functions.__InternalSend(context.oMenu, "enableItem", (XSharp.__Usual)nID);
								if (!XSharp.RT.Functions.IsNil(new XSharp.__Usual((object)oGLToolBar)))
								{
									oGLToolBar.SetEnableState((XSharp.__Usual)nID, (XSharp.__Usual)true, (XSharp.__Usual)SymbolNames._maintoolbar);
								}
							}
							else
							{
								XSharp.RT.Functions.__InternalSend(context.oMenu, "disableItem", (XSharp.__Usual)nID);
								if (!XSharp.RT.Functions.IsNil(new XSharp.__Usual((object)oGLToolBar)))
								{
									oGLToolBar.SetEnableState(((XSharp.__Array)aItem)[(int)context.ItemIndex - 1], (XSharp.__Usual)false, (XSharp.__Usual)SymbolNames._maintoolbar);
								}
							}
						}
					}
				}
				else
				{
					nCount = XSharp.RT.Functions.ALen((XSharp.__Array)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(context.oMenu), "Items"));
					for (context.ItemIndex = 1u; context.ItemIndex <= nCount; context.ItemIndex++)
					{
						if (XSharp.__Usual.__InexactNotEquals(aExcept, XSharp.__Usual._NIL))
						{
							// The filter delegate is built on the first pass and reused from the
							// context for the remaining rows.
							ValueTransform<XSharp.__Usual, XSharp.__Usual> nameFilter = context.NameFilter;
							if (nameFilter == null)
							{
								nameFilter = new ValueTransform<XSharp.__Usual, XSharp.__Usual>(context.MatchesNameSym);
								context.NameFilter = nameFilter;
							}
							if (XSharp.RT.Functions.AScan((XSharp.__Array)aExcept, new XSharp.__Usual((object)new CodeBlock(nameFilter, " { | sym | oMenu:Items [i,2]:nameSym == sym }"))) <= 0u)
							{
								// Column 0 of an Items row holds the command ID; column 1 holds
								// the item object whose nameSym is compared.
								nID = (uint)((XSharp.IIndexer)XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(context.oMenu), "Items")))[(int)context.ItemIndex - 1, 0];
							}
							else
							{
								nID = 0u;
							}
						}
						else
						{
							nID = (uint)((XSharp.IIndexer)XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(context.oMenu), "Items")))[(int)context.ItemIndex - 1, 0];
						}
						if (nID != 0u)
						{
							if ((bool)lEnable)
							{
								XSharp.RT.Functions.__InternalSend(context.oMenu, "enableItem", (XSharp.__Usual)nID);
								if (!XSharp.RT.Functions.IsNil(new XSharp.__Usual((object)oGLToolBar)))
								{
									oGLToolBar.SetEnableState((XSharp.__Usual)nID, (XSharp.__Usual)true, (XSharp.__Usual)SymbolNames._maintoolbar);
								}
							}
							else
							{
								XSharp.RT.Functions.__InternalSend(context.oMenu, "disableItem", (XSharp.__Usual)nID);
								if (!XSharp.RT.Functions.IsNil(new XSharp.__Usual((object)oGLToolBar)))
								{
									oGLToolBar.SetEnableState((XSharp.__Usual)nID, (XSharp.__Usual)false, (XSharp.__Usual)SymbolNames._maintoolbar);
								}
							}
						}
					}
				}
			}
			finally
			{
				if (nArgs >= 2)
				{
					args[1] = lEnable;
				}
			}
		}

		/// <summary>
		/// Finds the first row of the menu's Items array whose item object has a nameSym equal to
		/// symEventName, and returns that row's ID from column 0. A result of 0 means no match,
		/// which MenuEnableAll treats as a skip.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oMenu", "symEventName" })]
		public static uint MenuGetID(params XSharp.__Usual[] args)
		{
			MenuEventFilter eventFilter = new MenuEventFilter();
			int nArgs = args == null ? 0 : args.Length;
			XSharp.__Usual oMenu = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
			eventFilter.symEventName = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;
			uint nPos = XSharp.RT.Functions.AScan((XSharp.__Array)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oMenu), "Items"), new XSharp.__Usual((object)new CodeBlock(new ValueTransform<XSharp.__Usual, XSharp.__Usual>(eventFilter.MatchesEventName), " { | a | a [2]:nameSym == symEventName }")));
			uint nID = 0u;
			if (nPos > 0u)
			{
				nID = (uint)((XSharp.IIndexer)XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oMenu), "Items")))[(int)nPos - 1, 0];
			}
			return nID;
		}

		/// <summary>
		/// Queries the item's state by command ID (flag 0 selects by command) and tests the checked
		/// bit. The ID comes from MenuGetID with the given name symbol.
		/// </summary>
		public static unsafe bool MenuIsChecked(VO.Menu oMenu, XSharp.__Symbol symName)
		{
			void* hMenu = oMenu.Handle();
			return (VOWin32APILibrary.Functions.GetMenuState(hMenu, MenuGetID(new XSharp.__Usual((object)oMenu), (XSharp.__Usual)symName), 0u) & 8u) != 0u;	// MFS_CHECKED
		}

		/// <summary>
		/// Accepts any object that answers a handle access. The item counts as enabled only when
		/// both low state bits are clear, so a grayed item or a disabled item reports FALSE.
		/// </summary>
		public static unsafe bool MenuIsEnabled(object oMenu, XSharp.__Symbol symName)
		{
			void* hMenu = (void*)XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oMenu), "handle");
			return (VOWin32APILibrary.Functions.GetMenuState(hMenu, MenuGetID(new XSharp.__Usual(oMenu), (XSharp.__Usual)symName), 0u) & 3u) == 0u;	// MFS_ENABLED
		}

		/// <summary>
		/// Joins the tokens of aToken with cTrenn followed by a blank. The trailing separator and
		/// blank are then cut off.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "aToken", "cTrenn" })]
		public static string Array2String(params XSharp.__Usual[] args)
		{
			TokenJoiner joiner = new TokenJoiner();
			int nArgs = args != null ? args.Length : 0;
			XSharp.__Usual aToken = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
			joiner.cTrenn = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;
			joiner.cString = "";
			joiner.cString = "";
			// Each token gets cTrenn plus a blank appended, so the text always ends with one extra
			// separator and blank, which the next lines remove.
			XSharp.RT.Functions.AEval((XSharp.__Array)aToken, (XSharp.ICodeblock)new CodeBlock(new ValueTransform<XSharp.__Usual, XSharp.__Usual>(joiner.AppendToken), " { | cToken | cString += cToken + cTrenn + \" \" }"));
			// Example with {"a","b"} and ",": cString is "a, b, " (6 characters), n = 6 - 1 - 1 =
			// 4, and the result is "a, b". An empty array gives n = -2, so the result is "".
			int n = (int)XSharp.Core.Functions.SLen(joiner.cString) - (int)XSharp.Core.Functions.SLen((string)joiner.cTrenn) - 1;
			joiner.cString = n > 0 ? XSharp.Core.Functions.Left(joiner.cString, (uint)n) : "";
			if (joiner.cString == "")
			{
				return "";
			}
			return joiner.cString;
		}

		/// <summary>
		/// Replaces one token of a separated string, or appends the token, and rebuilds the string.
		/// cTrenn defaults to a comma.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "cString", "nToken", "cNeuToken", "cTrenn" })]
		public static string ChangeToken(params XSharp.__Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			XSharp.__Usual cString = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
			XSharp.__Usual nElement = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;
			XSharp.__Usual cNeuToken = nArgs >= 3 ? args[2] : XSharp.__Usual._NIL;
			XSharp.__Usual cTrenn = nArgs >= 4 ? args[3] : XSharp.__Usual._NIL;
			try
			{
				XSharp.RT.Functions.Default(ref cTrenn, (XSharp.__Usual)",");
				XSharp.__Array aToken = String2Array(cString, cTrenn);
				// nElement is 1-based. A position past the last token appends cNeuToken instead:
				// element 5 of "a,b" with "x" gives "a, b, x".
				if (nElement <= (XSharp.__Usual)XSharp.RT.Functions.ALen(aToken))
				{
					aToken[(int)nElement - 1] = cNeuToken;
				}
				else
				{
					XSharp.RT.Functions.AAdd(aToken, cNeuToken);
				}
				// Rejoining goes through Array2String, so the result has a blank after every
				// separator even when the input had none. For example, "a,b,c" with element 2 set
				// to "x" gives "a, x, c".
				cString = (XSharp.__Usual)Array2String((XSharp.__Usual)aToken, cTrenn);
				return (string)cString;
			}
			finally
			{
				// Writes the rebuilt string and the defaulted separator back into args, so
				// by-reference callers receive both.
				if (nArgs >= 1)
				{
					args[0] = cString;
					if (nArgs >= 4)
					{
						args[3] = cTrenn;
					}
				}
			}
		}

		/// <summary>
		/// Splits cItem on cSeparator (default comma) into an array sized to the separator count
		/// plus one, trimming blanks from each piece. "a, b,c" gives {"a","b","c"}, and an empty
		/// string gives one empty element. Each search starts at nOldPos, one past the previous
		/// hit, and the last piece takes the rest of the string. The defaulted separator is written
		/// back into args[1].
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "cItem", "cSeparator" })]
		public static XSharp.__Array String2Array(params XSharp.__Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			XSharp.__Usual cItem = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
			XSharp.__Usual cSeparator = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;
			try
			{
				XSharp.RT.Functions.Default(ref cSeparator, (XSharp.__Usual)",");
				XSharp.__Array aArray;
				uint nPos, nAnzahl, nFound;
				uint nOldPos = 1u;
				nAnzahl = XSharp.Core.Functions.SLen((string)cItem) - XSharp.Core.Functions.SLen(XSharp.RT.Functions.StrTran(cItem, cSeparator)) + 1u;
				aArray = XSharp.RT.Functions.ArrayNew((XSharp.__Usual)nAnzahl);
				for (nPos = 1u; nPos <= nAnzahl; nPos++)
				{
					nFound = XSharp.Core.Functions.At3((string)cSeparator, (string)cItem, nOldPos);
					if (nPos != nAnzahl)
					{
						aArray[(int)nPos - 1] = (XSharp.__Usual)XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.SubStr3((string)cItem, nOldPos, nFound - nOldPos));
					}
					else
					{
						aArray[(int)nPos - 1] = (XSharp.__Usual)XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.SubStr2((string)cItem, nOldPos));
					}
					nOldPos = nFound + 1u;
				}
				return aArray;
			}
			finally
			{
				if (nArgs >= 2)
				{
					args[1] = cSeparator;
				}
			}
		}

		/// <summary>
		/// Returns the nElement-th piece of cString split on cTrenn (default comma), untrimmed, or
		/// "" when the string has fewer pieces. Each loop pass chops one leading piece through its
		/// separator; the result is the text up to the next separator, or to the end. Trace "x,y,z"
		/// with 2: one pass leaves "y,z", the next separator is at 2, and "y" is returned. The
		/// finally block writes the chopped remainder "y,z" back to args[0], so a by-reference
		/// caller's string is shortened.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "cString", "nElement", "cTrenn" })]
		public static string Token(params XSharp.__Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			XSharp.__Usual cString = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
			XSharp.__Usual nElement = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;
			XSharp.__Usual cTrenn = nArgs >= 3 ? args[2] : XSharp.__Usual._NIL;
			try
			{
				XSharp.RT.Functions.Default(ref cTrenn, (XSharp.__Usual)",");
				if ((XSharp.__Usual)(XSharp.Core.Functions.SLen((string)cString) - XSharp.Core.Functions.SLen(XSharp.RT.Functions.StrTran(cString, cTrenn)) + 1u) < nElement)
				{
					return "";
				}
				uint i;
				for (i = 1u; (XSharp.__Usual)i <= nElement - (XSharp.__Usual)1; i++)
				{
					cString = (XSharp.__Usual)XSharp.Core.Functions.SubStr2((string)cString, XSharp.Core.Functions.At2((string)cTrenn, (string)cString) + 1u);
				}
				i = XSharp.Core.Functions.At2((string)cTrenn, (string)cString);
				return i == 0u ? XSharp.Core.Functions.SubStr2((string)cString, 1u) : XSharp.Core.Functions.SubStr3((string)cString, 1u, i - 1u);
			}
			finally
			{
				if (nArgs >= 1)
				{
					args[0] = cString;
					if (nArgs >= 3)
					{
						args[2] = cTrenn;
					}
				}
			}
		}

		/// <summary>
		/// Returns the trimmed caption of the tab registered under symTabName, or "" when the
		/// symbol maps to no tab (index -1). TCM_GETITEM writes the text into a 128-character
		/// native buffer, which is read through TCI.pszText and then released with MemFree.
		/// </summary>
		public static unsafe string GetTabCaption(VO.TabControl oTabControl, XSharp.__Symbol symTabName)
		{
			VO._winTC_ITEM TCI;
			int nIndex;
			XSharp.__Psz cTabTitel;
			string cRet = "";
			nIndex = oTabControl.__GetIndexFromSymbol(symTabName);
			if (nIndex != -1)
			{
				cTabTitel = (XSharp.__Psz)XSharp.RT.Functions.StringAlloc(XSharp.Core.Functions.Space(128u));
				TCI.mask = 3u /*TCIF_TEXT | TCIF_IMAGE*/;
				TCI.cchTextMax = 128;
				TCI.pszText = cTabTitel;
				TabCtrl_GetItem(oTabControl.Handle(), nIndex, &TCI);
				cRet = XSharp.Core.Functions.Trim(XSharp.RT.Functions.Psz2String(TCI.pszText));
				XSharp.RT.Functions.MemFree((IntPtr)(void*)cTabTitel);
			}
			return cRet;
		}

		/// <summary>
		/// Sets only the text field (mask TCIF_TEXT); a symbol that maps to no tab does nothing.
		/// Each native string made by String2Psz is recorded in aPszStr and released in the finally
		/// block, so it is released even when an exception escapes.
		/// </summary>
		public static unsafe void SetTabCaption(VO.TabControl oTabControl, XSharp.__Symbol symTabName, string cCaption)
		{
			List<IntPtr> aPszStr = new List<IntPtr>();
			try
			{
				VO._winTC_ITEM TCI;
				int nIndex = oTabControl.__GetIndexFromSymbol(symTabName);
				if (nIndex != -1)
				{
					TCI.mask = 1u /*TCIF_TEXT*/;
					TCI.cchTextMax = 128;
					TCI.pszText = new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz(cCaption, aPszStr));
					VOWin32APILibrary.Functions.TabCtrl_SetItem(oTabControl.Handle(), nIndex, &TCI);
				}
			}
			finally
			{
				XSharp.Internal.CompilerServices.String2PszRelease(aPszStr);
			}
		}

		/// <summary>
		/// Reads a block of consecutive null-terminated strings that ends with an empty string;
		/// "a\0bc\0\0" gives {"a","bc"}. Each step advances the byte pointer by the current
		/// string's length plus its terminator. The first empty string stops the scan, so a block
		/// whose first byte is 0 gives an empty array.
		/// </summary>
		public static unsafe XSharp.__Array Psz2Array(void* ptrPszStrings)
		{
			byte* ptrPsz;
			string cString = "";
			XSharp.__Array aString = new XSharp.__Array(new XSharp.__Usual[0]);
			ptrPsz = (byte*)ptrPszStrings;
			cString = XSharp.RT.Functions.Psz2String(new XSharp.__Psz((IntPtr)ptrPsz));
			while (!(cString == ""))
			{
				XSharp.RT.Functions.AAdd(aString, (XSharp.__Usual)cString);
				ptrPsz = ptrPsz + (XSharp.RT.Functions.PszLen(new XSharp.__Psz((IntPtr)ptrPsz)) + 1u);
				cString = XSharp.RT.Functions.Psz2String(new XSharp.__Psz((IntPtr)ptrPsz));
			}
			ptrPsz = null;
			return aString;
		}

		/// <summary>
		/// Maps a usual to a logic. A logic passes through, and a number is TRUE only when it
		/// equals 1. A string is TRUE when its lower-cased form, wrapped in underscores, occurs in
		/// the fixed word list: "Yes" becomes "_yes_" and matches, while "2" becomes "_2_" and does
		/// not. Every other type gives FALSE.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "xValue" })]
		public static bool Usual2Logic(params XSharp.__Usual[] args)
		{
			XSharp.__Usual xValue = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;
			bool lValue = false;
			if (XSharp.RT.Functions.IsLogic(xValue))
			{
				lValue = (bool)xValue;
			}
			else if (XSharp.RT.Functions.IsNumeric(xValue))
			{
				lValue = xValue == (XSharp.__Usual)1;
			}
			else if (XSharp.RT.Functions.IsString(xValue))
			{
				lValue = XSharp.Core.Functions.Instr("_" + XSharp.Core.Functions.Lower((string)xValue) + "_", "_ein_/_on_/_ja_/_yes_/_true_/_j_/_y_/_1_");
			}
			return lValue;
		}

		/// <summary>
		/// Replacement window procedure for a child window whose parent is the wrapped control.
		/// Messages 7 and 8 switch the parent wrapper's background between the brushfocus global
		/// and null. Message 135 with wParam 13 is handled here and returns 0 without reaching the
		/// old procedure. All other messages, 7 and 8 included, then go to the procedure whose
		/// address sits in the window's GWL_USERDATA slot, so that slot must hold the previous
		/// procedure before SubClassWindow installs this one.
		/// </summary>
		public static unsafe int cmbStandardSubclassProc(void* hWnd, uint wMsg, uint wParam, int lParam)
		{
			void* hParent = VOWin32APILibrary.Functions.GetParent(hWnd);
			object oDlg;
			XSharp.__Usual xRet = default(XSharp.__Usual);
			if (wMsg == 7u)
			{
				// get brush for focussed
				XSharp.RT.Functions.IVarPut((object)VOGUIClasses.Functions.GetObjectByHandle(hParent), "background", GetGlobal(SymbolNames._brushfocus));
			}
			else if (wMsg == 8u)
			{
				// back to the default brush when not focussed
				XSharp.RT.Functions.IVarPut((object)VOGUIClasses.Functions.GetObjectByHandle(hParent), "background", new XSharp.__Usual((object)null));
			}
			else if (wMsg == 135u && wParam == 13u)
			{
				// The dialog is the owner of the parent's wrapper, and its onreturnkey method,
				// when present, gets that wrapper as its argument. xRet stays NIL when there is no
				// such method, and a NIL or other non-logic result also lets the focus move on,
				// posted to the parent's parent window.
				oDlg = XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet((object)VOGUIClasses.Functions.GetObjectByHandle(hParent), "owner"));
				if (XSharp.RT.Functions.IsMethod(oDlg, (string)SymbolNames._onreturnkey))
				{
					xRet = XSharp.RT.Functions.Send(new XSharp.__Usual(oDlg), (XSharp.__Usual)SymbolNames._onreturnkey, new XSharp.__Usual((object)VOGUIClasses.Functions.GetObjectByHandle(hParent)));
				}
				if (!XSharp.RT.Functions.IsLogic(xRet) || (bool)xRet)
				{
					// move focus to the next control (previous one with shift) unless the handler returned FALSE
					VOWin32APILibrary.Functions.PostMessage(VOWin32APILibrary.Functions.GetParent(hParent), 40u /*WM_NEXTDLGCTL*/, VOWin32APILibrary.Functions.GetKeyState(16 /*VK_SHIFT*/) < 0 ? 1u : 0u, 0);
				}
				return 0;
			}
			return VOWin32APILibrary.Functions.CallWindowProc(VOWin32APILibrary.Functions.GetWindowLong(hWnd, -21 /*GWL_USERDATA*/), hWnd, wMsg, wParam, lParam);
		}

		/// <summary>
		/// Sends TCM_GETITEM for a zero-based tab index. The control fills the fields chosen by
		/// pitem-&gt;mask, and a nonzero reply means success.
		/// </summary>
		public static unsafe bool TabCtrl_GetItem(void* hwnd, int iItem, VO._winTC_ITEM* pitem)
		{
			return VOWin32APILibrary.Functions.SendMessage(hwnd, 4869u /*TCM_GETITEM*/, (uint)iItem, (int)pitem) != 0;
		}

		/// <summary>
		/// Paints hBmp into hWnd's client area on hDC. It is centred at natural size when it fits
		/// both ways, and stretched over the whole client area once either side is larger. Example:
		/// a 400 x 300 client and a 200 x 100 bitmap give dx 100 and dy 100, and a BitBlt at (100,
		/// 100). The bitmap is drawn from a compatible memory DC with hDC's mapping mode. The old
		/// bitmap is selected back before that DC is deleted, and the heap BITMAP buffer is freed.
		/// </summary>
		public static unsafe void CentreBitMap(void* hWnd, void* hDC, void* hBmp)
		{
			VO._winRECT rc;
			void* hbmpCopy, hbmpOld;
			VO._WINBITMAP* bm;
			short dx, dy;
			bool lStretch = false;
			VOWin32APILibrary.Functions.GetClientRect(hWnd, &rc);
			bm = (VO._WINBITMAP*)(void*)XSharp.RT.Functions.MemAlloc((uint)sizeof(VO._WINBITMAP));
			hbmpCopy = VOWin32APILibrary.Functions.CreateCompatibleDC(hDC);
			hbmpOld = VOWin32APILibrary.Functions.SelectObject(hbmpCopy, hBmp);
			VOWin32APILibrary.Functions.SetMapMode(hbmpCopy, VOWin32APILibrary.Functions.GetMapMode(hDC));
			VOWin32APILibrary.Functions.GetObject(hBmp, sizeof(VO._WINBITMAP), (void*)bm);
			// Equal sizes leave the offset at 0 without stretching; only a client side smaller
			// than the bitmap sets lStretch.
			if (rc.right - rc.left > bm->bmWidth)
			{
				dx = (short)((rc.right - rc.left - bm->bmWidth) / 2);
			}
			else
			{
				dx = 0;
				if (rc.right - rc.left < bm->bmWidth)
				{
					lStretch = true;
				}
			}
			if (rc.bottom - rc.top > bm->bmHeight)
			{
				dy = (short)((rc.bottom - rc.top - bm->bmHeight) / 2);
			}
			else
			{
				dy = 0;
				if (rc.bottom - rc.top < bm->bmHeight)
				{
					lStretch = true;
				}
			}
			if (lStretch)
			{
				// StretchBlt takes rc.right and rc.bottom as the target width and height.
				// GetClientRect always reports left and top as 0, so these are the client size.
				VOWin32APILibrary.Functions.StretchBlt(hDC, rc.left, rc.top, rc.right, rc.bottom, hbmpCopy, 0, 0, bm->bmWidth, bm->bmHeight, 13369376u /*SRCCOPY*/);
			}
			else
			{
				VOWin32APILibrary.Functions.BitBlt(hDC, rc.left + dx, rc.top + dy, rc.right - rc.left, rc.bottom - rc.top, hbmpCopy, 0, 0, 13369376u /*SRCCOPY*/);
			}
			VOWin32APILibrary.Functions.SelectObject(hbmpCopy, hbmpOld);
			VOWin32APILibrary.Functions.DeleteDC(hbmpCopy);
			XSharp.RT.Functions.MemFree((IntPtr)bm);
		}

		/// <summary>
		/// Tiles hBitMap over the client area from the top-left corner. The loops run to xMax and
		/// yMax inclusive, so a partial last tile is drawn too. A 500-pixel-wide client and a
		/// 128-pixel bitmap give xMax 3 and tiles at 0, 128, 256 and 384, reaching 512. The target
		/// DC is switched to MM_TEXT so the offsets count in pixels.
		/// </summary>
		public static unsafe void DrawShellBitMap(void* hWnd, void* hDC, void* hBitMap)
		{
			void* hdcMem;
			VO._winRECT rcClient;
			VOWin32APILibrary.Functions.GetClientRect(hWnd, &rcClient);
			hdcMem = VOWin32APILibrary.Functions.CreateCompatibleDC(hDC);
			VOWin32APILibrary.Functions.SelectObject(hdcMem, hBitMap);
			// copy the bitmap to the destination DC
			VOWin32APILibrary.Functions.SetMapMode(hDC, 1 /*MM_TEXT*/);
			VO._WINBITMAP bm;
			VOWin32APILibrary.Functions.GetObject(hBitMap, sizeof(VO._WINBITMAP), (void*)&bm);
			short x, y;
			short xMax = (short)(rcClient.right / bm.bmWidth);
			short yMax = (short)(rcClient.bottom / bm.bmHeight);
			for (x = 0; x <= xMax; x = (short)(x + 1))
			{
				for (y = 0; y <= yMax; y = (short)(y + 1))
				{
					VOWin32APILibrary.Functions.BitBlt(hDC, bm.bmWidth * x, bm.bmHeight * y, bm.bmWidth, bm.bmHeight, hdcMem, 0, 0, 13369376u /*SRCCOPY*/);
				}
			}
			VOWin32APILibrary.Functions.DeleteDC(hdcMem);
		}

		/// <summary>
		/// Fills the client area row by row with grey, light at the top and black at the bottom,
		/// using one solid brush per 1-pixel row. For a 100-pixel height, row 1 gets shade max(255
		/// / 100, 1) = 2 and colour 253, and row 100 gets shade 255 and colour 0. Each brush is
		/// selected, used, deselected and deleted in the same pass, so none outlives its row. A
		/// zero height draws nothing.
		/// </summary>
		public static unsafe void GradientFill(void* hWnd, void* hDC)
		{
			VO._winRECT rc;
			VOWin32APILibrary.Functions.GetClientRect(hWnd, &rc);
			short nHeight = (short)(rc.bottom - rc.top);
			void* hBrush, hOldBrush;
			short nWidth = (short)(rc.right - rc.left);
			int nShade, i, n;
			int nSteps = (int)XSharp.RT.Functions.Integer((XSharp.__Usual)nHeight);
			for (i = 1; i <= nSteps; i++)
			{
				n = i - 1;
				// Rows start at y = 0 and each rectangle is exactly one pixel high, spanning the
				// full client width.
				VOWin32APILibrary.Functions.SetRect(&rc, 0, (short)(n & 0xFFFF), nWidth, (short)(n & 0xFFFF) + 1);
				nShade = (int)XSharp.RT.Functions.Max((XSharp.__Usual)(i * 255 / nSteps), (XSharp.__Usual)1);
				hBrush = VOWin32APILibrary.Functions.CreateSolidBrush(XSharp.Core.Functions.RGB((byte)(255 - nShade), (byte)(255 - nShade & 0xFF), (byte)(255 - nShade & 0xFF)));
				hOldBrush = VOWin32APILibrary.Functions.SelectObject(hDC, hBrush);
				VOWin32APILibrary.Functions.FillRect(hDC, &rc, hBrush);
				VOWin32APILibrary.Functions.SelectObject(hDC, hOldBrush);
				VOWin32APILibrary.Functions.DeleteObject(hBrush);
			}
		}

		/// <summary>
		/// Draws pszText as a bold italic title on one centred line, white over a black shadow. The
		/// font height is 40 points scaled by the DC's vertical resolution and negated, so it asks
		/// for character height: at 96 dpi, 96 * 40 / 72 = 53, which gives -53. The text length is
		/// taken from the psz and cut to 16 bits.
		/// </summary>
		public static unsafe void PEDrawText(void* hWnd, void* hDC, XSharp.__Psz pszText)
		{
			VO._winRECT rc, rcShadow;
			void* hOldFont, hFont;
			short nTextLen = (short)(XSharp.RT.Functions.PszLen(pszText) & 0xFFFFu);
			// get the size of the region to draw the text in
			VOWin32APILibrary.Functions.GetClientRect(hWnd, &rc);
			VOWin32APILibrary.Functions.CopyRect(&rcShadow, &rc);
			// create the text font and select it into the DC
			hFont = VOWin32APILibrary.Functions.CreateFont((int)(short)(0 - (short)(VOWin32APILibrary.Functions.GetDeviceCaps(hDC, 90 /*LOGPIXELSY*/) * 40 / 72)), 0, 0, 0, 700 /*FW_BOLD*/,
				1u /*ITALIC*/, 0u /*NO UNDERLINE*/, 0u /*NO STRIKEOUT*/, 0u /*ANSI_CHARSET*/, 0u /*OUT_DEFAULT_PRECIS*/, 0u /*CLIP_DEFAULT_PRECIS*/, 0u /*DEFAULT_QUALITY*/, 0u /*DEFAULT_PITCH OR FF_DONTCARE*/,
				TextConstants.DefaultFontName);
			hOldFont = VOWin32APILibrary.Functions.SelectObject(hDC, hFont);
			// write the text transparently and 6 pixels off in the display
			VOWin32APILibrary.Functions.SetBkMode(hDC, 1 /*TRANSPARENT*/);
			VOWin32APILibrary.Functions.OffsetRect(&rcShadow, 6, 6);
			VOWin32APILibrary.Functions.SetTextColor(hDC, XSharp.Core.Functions.RGB((byte)0, (byte)0, (byte)0));
			VOWin32APILibrary.Functions.DrawText(hDC, pszText, (int)nTextLen, &rcShadow, 37u /*DT_SINGLELINE | DT_CENTER | DT_VCENTER*/);
			// write the same text one more time on top of the previous
			// text in white
			VOWin32APILibrary.Functions.SetTextColor(hDC, XSharp.Core.Functions.RGB((byte)255, (byte)255, (byte)255));
			VOWin32APILibrary.Functions.DrawText(hDC, pszText, (int)nTextLen, &rc, 37u /*DT_SINGLELINE | DT_CENTER | DT_VCENTER*/);
			// clean up the GDI resources
			VOWin32APILibrary.Functions.SelectObject(hDC, hOldFont);
			VOWin32APILibrary.Functions.DeleteObject(hFont);
		}

		/// <summary>
		/// Replaces the window procedure and keeps nothing of the previous one that SetWindowLong
		/// returns. A caller installing cmbStandardSubclassProc must put that previous procedure in
		/// GWL_USERDATA itself.
		/// </summary>
		public static unsafe void SubClassWindow(void* hWnd, void* PtrProc)
		{
			VOWin32APILibrary.Functions.SetWindowLong(hWnd, -4 /*GWL_WNDPROC*/, PtrProc);
		}

		/// <summary>
		/// Prints "BRIREVEX" through QOut and registers an edit font and three brushes in the
		/// global store under editfont, brushfocus, brushnotfocus and brushwindow;
		/// cmbStandardSubclassProc reads brushfocus back. AddGlobal overwrites existing names, so
		/// calling this again replaces the stored objects without destroying the earlier ones.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static void DEAKTIVIERT(params XSharp.__Usual[] args)
		{
			XSharp.RT.Functions.QOut((XSharp.__Usual)"BRIREVEX");
			VO.Font oFont = new VO.Font(XSharp.__Usual._NIL, (XSharp.__Usual)9, (XSharp.__Usual)"Courier New");
			AddGlobal(SymbolNames._editfont, new XSharp.__Usual((object)oFont));
			AddGlobal(SymbolNames._brushfocus, new XSharp.__Usual((object)new VO.Brush(new XSharp.__Usual((object)new VO.Color((XSharp.__Usual)6)))));
			AddGlobal(SymbolNames._brushnotfocus, new XSharp.__Usual((object)new VO.Brush(new XSharp.__Usual((object)new VO.Color((XSharp.__Usual)7)))));
			AddGlobal(SymbolNames._brushwindow, new XSharp.__Usual((object)new VO.Brush(new XSharp.__Usual((object)new VO.Color((XSharp.__Usual)230, (XSharp.__Usual)230, (XSharp.__Usual)230)))));
			((XSharp.VObject)oFont).Destroy();
		}

		/// <summary>
		/// Shows wtext in a text box captioned "Achtung" and returns a usual holding null.
		/// InformationsBox differs only in its "Info" caption and in switching its beep off.
		/// </summary>
		public static XSharp.__Usual FehlerBox(string wtext)
		{
			VO.TextBox oInfoBox = new VO.TextBox(XSharp.__Usual._NIL, (XSharp.__Usual)"Achtung", (XSharp.__Usual)wtext, (XSharp.__Usual)64);
			oInfoBox.Show((XSharp.__Usual)3);
			return new XSharp.__Usual((object)null);
		}

		public static XSharp.__Usual InformationsBox(string wtext)
		{
			VO.TextBox oInfoBox = new VO.TextBox(XSharp.__Usual._NIL, (XSharp.__Usual)"Info", (XSharp.__Usual)wtext, (XSharp.__Usual)64);
			oInfoBox.Beep = (XSharp.__Usual)false;
			oInfoBox.Show((XSharp.__Usual)3);
			return new XSharp.__Usual((object)null);
		}

		public static void ReservedHookOne()
		{
		}

		public static void ReservedHookTwo()
		{
		}

		/// <summary>
		/// Holds the codeblock body for CallFromSelf. One shared instance serves every call, and
		/// the delegate bound to it is cached in CachedClassFilter.
		/// </summary>
		private sealed class ClassSymbolFilter
		{
			public static ValueTransform<XSharp.__Usual, XSharp.__Usual> CachedClassFilter;
			public static readonly ClassSymbolFilter Instance = new ClassSymbolFilter();

			internal XSharp.__Usual IsCallerClass(XSharp.__Usual symClass)
			{
				return (XSharp.__Usual)(XSharp.Core.Functions.Left(XSharp.Core.Functions.ProcName(1), XSharp.Core.Functions.SLen(XSharp.RT.Functions.Symbol2String((XSharp.__Symbol)symClass) + ":")) == XSharp.RT.Functions.Symbol2String((XSharp.__Symbol)symClass) + ":");
			}
		}

		/// <summary>
		/// Row matcher for FunGlobal's AScan. It is true when the row's first element, the name
		/// symbol, equals symName.
		/// </summary>
		private sealed class SymbolNameFilter
		{
			public XSharp.__Symbol symName;

			internal XSharp.__Usual MatchesSymbolName(XSharp.__Usual a)
			{
				return (XSharp.__Usual)((XSharp.__Symbol)((XSharp.IIndexer)XSharp.__Usual.ToObject(a))[0] == symName);
			}
		}

		/// <summary>
		/// Holds the object's class symbol for IsInstanceInList and tests it against each listed
		/// symbol in turn.
		/// </summary>
		private sealed class ObjectClassFilter
		{
			public XSharp.__Symbol symObject;

			internal XSharp.__Usual MatchesClassSymbol(XSharp.__Usual symClass)
			{
				return (XSharp.__Usual)(symObject == (XSharp.__Symbol)symClass);
			}
		}

		/// <summary>
		/// State shared by MenuEnableAll's loop and its aExcept filter. The filter reads the
		/// current row through oMenu and ItemIndex, so its answers are right only while the loop
		/// keeps ItemIndex in step.
		/// </summary>
		private sealed class MenuEnableContext
		{
			public XSharp.__Usual oMenu;
			public uint ItemIndex;
			public ValueTransform<XSharp.__Usual, XSharp.__Usual> NameFilter;

			internal XSharp.__Usual MatchesNameSym(XSharp.__Usual sym)
			{
				return (XSharp.__Usual)(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(((XSharp.IIndexer)XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oMenu), "Items")))[(int)ItemIndex - 1, 1]), "nameSym") == sym);
			}
		}

		/// <summary>
		/// Row matcher for MenuGetID. It compares the nameSym of the row's item object (column 1)
		/// with symEventName.
		/// </summary>
		private sealed class MenuEventFilter
		{
			public XSharp.__Usual symEventName;

			internal XSharp.__Usual MatchesEventName(XSharp.__Usual a)
			{
				return (XSharp.__Usual)(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(((XSharp.IIndexer)XSharp.__Usual.ToObject(a))[1]), "nameSym") == symEventName);
			}
		}

		/// <summary>
		/// Accumulator for Array2String. AppendToken adds the token, the separator and a blank to
		/// cString and returns the new text.
		/// </summary>
		private sealed class TokenJoiner
		{
			public XSharp.__Usual cTrenn;
			public string cString;

			internal XSharp.__Usual AppendToken(XSharp.__Usual cToken)
			{
				return (XSharp.__Usual)(cString = (string)((XSharp.__Usual)cString + (cToken + cTrenn + (XSharp.__Usual)" ")));
			}
		}
	}
}
