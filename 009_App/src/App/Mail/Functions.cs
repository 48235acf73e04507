/*
 * Static helpers for an X# (VO-compatible) Windows desktop program. They start the application
 * object, enumerate windows to find an earlier instance by title prefix, and call a DLL's
 * DllRegisterServer export. They also create dBase tables from fixed field layouts, handle path,
 * file-name and system-folder tasks, and send mail through Simple MAPI. GetPreviousInstance relies
 * on GetAllParentWindows to fill an array of top-level window handles, then scans it with a
 * WindowNameMatcher closure. The EnumWindows callback delegate is shared static state, created
 * once under DelegateLock. Wrappers that need unmanaged strings track them in a List<IntPtr> and
 * release them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XSharp;
using XSharp.Internal;
using VO;
using VOSystemClasses;
using VOWin32APILibrary;
using brirevex;
using VORDDClasses;
using XSharp.RDD;
using XSharp.RDD.Enums;
using RT = XSharp.RT;
using Core = XSharp.Core;


namespace App.Mail
{
	public static partial class Functions
	{
		// Constants 
		public const int DIAL_FORCE_ONLINE = 1;
		public const int DIAL_FORCE_UNATTENDED = 2;
		public const int DIAL_UNATTENDED = 32768;
		public const int WM_MouseWheel = 522;
		// Delegates 
		internal static EnumWindowsProc_delegate EnumWindowsCallback;
		/// <summary>
		/// Stays true until the first GetAllParentWindows call builds the delegate; it is checked
		/// both outside and inside the lock.
		/// </summary>
		internal static bool DelegateInitPending = true;
		internal static object DelegateLock = new object();
		// Constants
		public const int EM_AUTOURLDETECT = 1115;
		public const int EM_GETAUTOURLDETECT = 1116;
		public const int EM_SETUNDOLIMIT = 1106;
		public const int EM_SETZOOM = 1249;
		public const int EN_LINK = 1803;
		public const int ENM_LINK = 67108864;
		public const int SMTP_NONE = 0;
		public const int SMTP_SSL = 2;
		public const int SMTP_STARTTLS = 3;
		public const string IDA_menEMail_vo = "menEMail_vo";
		public const string IDM_menEMail_vo = "menEMail_vo";
		public const int IDM_menEMail_vo_Fenster__10a3_ID = 16907;
		public const int IDM_menEMail_vo_Fenster__1a3_ID = 16898;
		public const int IDM_menEMail_vo_Fenster__2a3_ID = 16899;
		public const int IDM_menEMail_vo_Fenster__3a3_ID = 16900;
		public const int IDM_menEMail_vo_Fenster__4a3_ID = 16901;
		public const int IDM_menEMail_vo_Fenster__5a3_ID = 16902;
		public const int IDM_menEMail_vo_Fenster__6a3_ID = 16903;
		public const int IDM_menEMail_vo_Fenster__7a3_ID = 16904;
		public const int IDM_menEMail_vo_Fenster__8a3_ID = 16905;
		public const int IDM_menEMail_vo_Fenster__9a3_ID = 16906;
		public const int IDM_menEMail_vo_Fenster_Alle_Einträge_markieren_ID = 16909;
		public const int IDM_menEMail_vo_Fenster_ID = 16897;
		public const int IDM_menEMail_vo_Fenster_Schließen_ID = 16910;
		public const int IDM_menEMail_vo_Web_Adresse_ID = 16912;
		public const int IDM_menEMail_vo_Web_Aktualisieren_ID = 16915;
		public const int IDM_menEMail_vo_Web_ID = 16911;
		public const int IDM_menEMail_vo_Web_Vorwärts_ID = 16914;
		public const int IDM_menEMail_vo_Web_Zurück_ID = 16913;
		public const int EM_Redo = 1108;
		public const string IDA_RTFBar_vo = "RTFBar_vo";
		public const string IDA_RTFMenu = "RTFMenu";
		public const string IDM_RTFBar_vo = "RTFBar_vo";
		public const int IDM_RTFBar_vo_Bold_ID = 204;
		public const string IDM_RTFMenu = "RTFMenu";
		public const int IDM_RTFMenu_Alignment_block_ID = 13523;
		public const int IDM_RTFMenu_Alignment_center_ID = 13521;
		public const int IDM_RTFMenu_Alignment_left_ID = 13520;
		public const int IDM_RTFMenu_Alignment_right_ID = 13522;
		public const int IDM_RTFMenu_Enumeration_Bullet_ID = 13531;
		public const int IDM_RTFMenu_Enumeration_ID = 13524;
		public const int IDM_RTFMenu_ENUMERATION_Number_ID = 13532;
		public const int IDM_RTFMenu_Enumeration_SmallAbc_ID = 13533;
		public const int IDM_RTFMenu_Fett_ID = 13517;
		public const int IDM_RTFMenu_Fontauswahl_ID = 13515;
		public const int IDM_RTFMenu_Kursiv_ID = 13518;
		public const int IDM_RTFMenu_Normal_ID = 13527;
		public const int IDM_RTFMenu_opCopy_ID = 13529;
		public const int IDM_RTFMenu_opCut_ID = 13528;
		public const int IDM_RTFMenu_opPaste_ID = 13530;
		public const int IDM_RTFMenu_opPaste_Time_ID = 13534;
		public const int IDM_RTFMenu_Platzhalter_fur_groessenauswahl_ID = 13516;
		public const int IDM_RTFMenu_Redo_ID = 13526;
		public const int IDM_RTFMenu_Undo_ID = 13525;
		public const int IDM_RTFMenu_Unterstrichen_ID = 13519;
		public const int PFA_FULL_INTERWORD = 5;
		public const int PFA_JUSTIFY = 4;
		public const string IDA_fdsff = "fdsff";
		public const string IDM_fdsff = "fdsff";
		public const int IDM_fdsff_dssd_ID = 14188;
		public const int MAPI_DIALOG = 8;
		public const int MAPI_LOGON_UI = 1;
		public const int MAPI_TO = 1;
		public const string IDC_Caption = "E-Mail-Explorer";
		// Methods 
		[DllImport("wininet", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
		[System.Security.SuppressUnmanagedCodeSecurity()]
		public unsafe static extern int InternetDial(void* hwndParent, string pszConiID, int dwFlags, void* hCon, int dwReserved);
		[DllImport("wininet", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
		[System.Security.SuppressUnmanagedCodeSecurity()]
		public static extern int InternetHangUp(int hCon, int dwReserved);
		// Functions 
		public static __Usual Start()
		{
			// The object is registered as the global app object before Start runs, so
			// GetMyAppObject can return it while the application is running.
			var app = new MyApp();
			VOGUIClasses.Functions.__SetAppObject(app);
			app.Start();
			return __Usual._NIL;
		}
		/// <summary>
		/// Appends each handle it receives to the array and returns 1, which tells EnumWindows to
		/// keep enumerating rather than stop.
		/// </summary>
		public unsafe static ushort EnumWindowsProc(void* hWnd, __Array aWindows)
		{
			RT.Functions.AAdd(aWindows, (__Usual)hWnd);
			return 1;
		}
		[ClipperCallingConvention(new string[] { "hWindow" })]
		public static unsafe __Array GetAllControlsFromHandle([CompilerGenerated()] params __Usual[] a)
		{
			// Under the Clipper calling convention a missing argument becomes NIL instead of
			// raising an error.
			var hWindow = ((a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL);
			var aWindows = new __Array();
			// Walks only direct children: it takes the first child, then follows GW_HWNDNEXT
			// siblings until a zero handle. A window with no children yields an empty array.
			var h = VOWin32APILibrary.Functions.GetWindow((void*)hWindow, VOWin32APILibrary.Functions.GW_CHILD);
			while (((System.IntPtr)h != System.IntPtr.Zero))
			{
				RT.Functions.AAdd(aWindows, (__Usual)h);
				h = VOWin32APILibrary.Functions.GetWindow(h, VOWin32APILibrary.Functions.GW_HWNDNEXT);
			}
			return aWindows;
		}
		[ClipperCallingConvention(new string[] { "aWindows" })]
		public static unsafe __Usual GetAllParentWindows([CompilerGenerated()] params __Usual[] a)
		{
			var aWindows = ((a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL);
			// Double-checked initialization: the unlocked test avoids taking the lock on every
			// call, and the second test inside the lock stops two threads from both creating the
			// delegate.
			if (Functions.DelegateInitPending)
			{
				lock (Functions.DelegateLock)
				{
					if (Functions.DelegateInitPending)
					{
						EnumWindowsCallback = new EnumWindowsProc_delegate(EnumWindowsProc);
						Functions.DelegateInitPending = false;
					}
				}
			}
			// EnumWindows calls EnumWindowsProc through the cached delegate's function pointer
			// once per top-level window. The function itself returns NIL, so any results travel
			// only through the array argument.
			VOWin32APILibrary.Functions.EnumWindows((void*)Marshal.GetFunctionPointerForDelegate((Delegate)EnumWindowsCallback), (int)aWindows);
			return __Usual._NIL;
		}
		[ClipperCallingConvention(new string[] { "cTopWindowName" })]
		public static unsafe __Usual GetPreviousInstance([CompilerGenerated()] params __Usual[] a)
		{
			// The matcher carries the prefix to compare against plus scratch fields that
			// MatchWindowName overwrites for each window it inspects.
			var matcher = new WindowNameMatcher();
			matcher.cTopWindowName = (((a != null ? a.Length : 0) >= 1) ? a[0] : __Usual._NIL);

			var hWindow = (void*)System.IntPtr.Zero;
			var aWindows = new __Array();
			matcher.cWindowName = "";
			
			// Fills aWindows with top-level window handles before they are scanned.
			GetAllParentWindows(aWindows);

			// The delegate does the matching work; the string argument is only the code block's
			// source text and is not executed here.
			var codeBlock = new CodeBlock(new ParamResultFunc<__Usual, __Usual>(matcher.MatchWindowName),
				" { | hWnd | iWinNameLength:=GetWindowTextLength(hWnd)+1,\t\t\t\t\t\t\t\t\t\t\t\t\t\tpszWindowName:=PSZ( _CAST, MemAlloc(WORD(_CAST, iWinNameLength))),\t\t\t\t\t\t\t\t\t\t\t\t\t\tGetWindowText(hWnd, pszWindowName, iWinNameLength),\t\t\t\t\t\t\t\t\t\t\t\t\t\tcWindowName:=Psz2String(pszWindowName),\t\t\t\t\t\t\t\t\t\t\t\t\t\tMemFree( PTR( _CAST, pszWindowName)),\t\t\t\t\t\t\t\t\t\t\t\t\t\tLeft(cWindowName, SLen(cTopWindowName))==cTopWindowName }");
			// AScan returns the 1-based position of the first handle whose title matches, or 0. If
			// the third window matches, nPos is 3 and aWindows[2] is read, because this indexer is
			// zero-based.
			var nPos = (ushort)RT.Functions.AScan(aWindows, codeBlock);
			if ((nPos != 0))
			{
				hWindow = (void*)aWindows[(nPos - 1)];
			}
			// Returns a zero handle when no window title starts with the prefix.
			return (__Usual)hWindow;
		}
		[UnmanagedFunctionPointer(CallingConvention.StdCall)]
		private delegate int DllRegisterServerProc();
		/// <summary>
		/// Loads the DLL, calls its exported DllRegisterServer through a StdCall delegate and
		/// returns that call's result. When the export is absent it returns a fixed error code
		/// instead. The library is freed whenever it was loaded, whether or not registration ran.
		/// </summary>
		public unsafe static int RegisterServer(string cFullPath)
		{
			int retcode;
			var hDLL = VOWin32APILibrary.Functions.LoadLibrary(new __Psz(cFullPath));
			var pRegister = (System.IntPtr)VOWin32APILibrary.Functions.GetProcAddress(hDLL, new __Psz("DllRegisterServer"));
			if ((pRegister != System.IntPtr.Zero))
			{
				retcode = ((DllRegisterServerProc)Marshal.GetDelegateForFunctionPointer(pRegister, typeof(DllRegisterServerProc)))();
			}
			else
			{
				retcode = -2147418113;
			}
			if (((System.IntPtr)hDLL != System.IntPtr.Zero))
			{
				VOWin32APILibrary.Functions.FreeLibrary(hDLL);
			}
			
			return retcode;
		} // RegisterServer
		[ClipperCallingConvention(new string[] {})]
		public static __Usual GetMyAppObject([CompilerGenerated()] params __Usual[] a)
		{
			// Returns whatever object Start registered with __SetAppObject.
			return VOGUIClasses.Functions.GetAppObject();
		}
		/// <summary>
		/// Returns true when fDiskSpace matches either reference value. The first test formats the
		/// absolute difference with zero decimals and parses it back, so a difference that formats
		/// to 0 still counts as equal. For example, 100.3 against 100 gives a difference of 0.3,
		/// formatted as "0", hence true. The second test needs exact equality.
		/// </summary>
		public static Boolean LZZPlusMinus(__Float fDiskSpace, __Float fLizenzZahl, __Float fLizenzZahl2)
		{
			Boolean bExit = false;

			if (RT.Functions.Val(RT.Functions.FloatFormat(Math.Abs(fDiskSpace - fLizenzZahl), 15, 0)) == 0.0)
			{
				bExit = true;
			}

			if (bExit == false && Math.Abs(fDiskSpace - fLizenzZahl2) == 0.0)
			{
				bExit = true;
			}

			return bExit;

		} // LZZPlusMinus
		/// <summary>
		/// Trims surrounding blanks and ensures a trailing backslash: " C:\data " becomes
		/// "C:\data\", and an already terminated path is returned trimmed. An empty string becomes
		/// "\".
		/// </summary>
		public static string CheckPath(string cPath)
		{
			cPath = Core.Functions.AllTrim(cPath);
			if (Core.Functions.Right(cPath, 1) != "\\")
			{
				return cPath + "\\";
			}
			
			return cPath;
		} // CheckPath
		/// <summary>
		/// Chooses a table layout from the kind name (case-insensitive through Upper) and creates
		/// it with DbCreate at cPfad plus a fixed file name. cPfad is concatenated as-is, so it
		/// needs its trailing separator already, as CheckPath supplies. An unknown kind creates
		/// nothing and returns false. Each layout row is {name, type, length, decimals}.
		/// </summary>
		public static bool CreateDatei(string cPfad, string cWas)
		{
			__Array	aCreateStru;
			var erg = false;
			// SetAnsi is switched off for the creation and the previous setting is restored before
			// returning.
			var lAnsiFlag = Core.Functions.SetAnsi(false);
			cWas = Core.Functions.Upper(cWas);

			if (cWas == "PRIO")
			{
			aCreateStru = new __Array(
			new __Array("BEZEICHN", "C", 50, 0),
			new __Array("FIBUKONTO", "C", 6, 0),
			new __Array("NUMMER", "C", 2, 0),
			new __Array("CLLOCK", "C", 50, 0) );

				erg = RT.Functions.DbCreate(cPfad + "prio", aCreateStru);
			}

			if (cWas == "BEWERBER")
			{
			aCreateStru = new __Array(
			new __Array("VORNAME", "C", 27, 0),
			new __Array("NACHNAME", "C", 27, 0),
			new __Array("ANREDE", "C", 4, 0),
			new __Array("STRASSE", "C", 27, 0),
			new __Array("ORT", "C", 27, 0),
			new __Array("TELEFON", "C", 27, 0),
			new __Array("GEBDATUM", "D", 8, 0),
			new __Array("EINTRITT", "D", 8, 0),
			new __Array("EINSALS", "C", 35, 0),
			new __Array("ERLBERUF", "C", 35, 0),
			new __Array("AUSGBERUF", "C", 35, 0),
			new __Array("ABTEILUNG", "N", 2, 0),
			new __Array("QMNR", "N", 2, 0),
			new __Array("QUELLE", "C", 22, 0),
			new __Array("ZUERREICH", "C", 70, 0),
			new __Array("NOTIZ", "C", 70, 0),
			new __Array("GEBORT", "C", 25, 0),
			new __Array("BWTEL", "D", 8, 0),
			new __Array("BWSCHR", "D", 8, 0),
			new __Array("BWPERS", "D", 8, 0),
			new __Array("DISPOBEGIN", "D", 8, 0),
			new __Array("DISPOENDE", "D", 8, 0) );

				// Appends GEWERK1 to GEWERK30 after the fixed fields. NTrim yields unpadded
				// digits, so the names are GEWERK1, GEWERK2 and so on.
				for (uint i = 1; i <= 30; i++)
				{
					RT.Functions.AAdd(aCreateStru, new __Array("GEWERK" + RT.Functions.NTrim(i), "C", 35, 0));
				}

				erg = RT.Functions.DbCreate(cPfad + "wwbewerb", aCreateStru);
			}

			if (cWas == "MONTEURE")
			{
			aCreateStru = new __Array(
			new __Array("VORNAME", "C", 27, 0),
			new __Array("NACHNAME", "C", 27, 0),
			new __Array("ANREDE", "C", 4, 0),
			new __Array("STRASSE", "C", 27, 0),
			new __Array("ORT", "C", 27, 0),
			new __Array("TELEFON", "C", 27, 0),
			new __Array("ANAG", "C", 1, 0),
			new __Array("PERSNUMM", "N", 5, 0),
			new __Array("GEBDATUM", "D", 8, 0),
			new __Array("EINTRITT", "D", 8, 0),
			new __Array("AUSTRITT", "D", 8, 0),
			new __Array("EINSALS", "C", 35, 0),
			new __Array("ERLBERUF", "C", 35, 0),
			new __Array("AUSGBERUF", "C", 35, 0),
			new __Array("ABTEILUNG", "N", 2, 0),
			new __Array("ZUERREICH", "C", 70, 0),
			new __Array("NOTIZ", "C", 70, 0),
			new __Array("GEBORT", "C", 25, 0),
			new __Array("EMAIL", "C", 27, 0) );

				for (uint i = 1; i <= 30; i++)
				{

					RT.Functions.AAdd(aCreateStru, new __Array("GEWERK" + RT.Functions.NTrim(i), "C", 35, 0));
				}

				erg = RT.Functions.DbCreate(cPfad + "wwmont", aCreateStru);
			}
			if (cWas == "KUNDEN")
			{
			aCreateStru = new __Array(
			new __Array("FIRMA", "C", 30, 0),
			new __Array("FIRMIERUNG", "C", 30, 0),
			new __Array("MATCHCODE", "C", 20, 0),
			new __Array("STRASSE", "C", 30, 0),
			new __Array("ORT", "C", 30, 0),
			new __Array("EINKAUF", "C", 30, 0),
			new __Array("KDNUMMER", "N", 6, 0),
			new __Array("VORWAHL", "C", 6, 0),
			new __Array("TELEFON", "C", 13, 0),
			new __Array("FAX", "C", 8, 0),
			new __Array("EMAIL", "C", 50, 0),
			new __Array("PRIO", "N", 2, 0),
			new __Array("NOTIZ1", "C", 68, 0),
			new __Array("NOTIZ2", "C", 68, 0),
			new __Array("KATEGORIEN", "C", 20, 0),
			new __Array("KDGRUPPE", "C", 20, 0) );

				// Ten contact-person fields PERSON1 to PERSON10 follow the fixed fields.
				for (uint i = 1; i <= 10; i++)
				{
					RT.Functions.AAdd(aCreateStru,new __Array("PERSON" + RT.Functions.NTrim(i), "C", 41, 0));
				}

				// Each pass appends three fields, so the order interleaves GEWERK1, PREIS1,
				// BASIS1, GEWERK2 and onward through 16. PREIS and BASIS are numeric with width 6
				// and 2 decimals.
				for (uint i = 1; i <= 16; i++)
				{
					RT.Functions.AAdd(aCreateStru, new __Array("GEWERK" + RT.Functions.NTrim(i), "C", 35, 0));
					RT.Functions.AAdd(aCreateStru, new __Array("PREIS" + RT.Functions.NTrim(i), "N", 6, 2));
					RT.Functions.AAdd(aCreateStru, new __Array("BASIS" + RT.Functions.NTrim(i), "N", 6, 2));
				}

				erg = RT.Functions.DbCreate(cPfad + "wwkunden", aCreateStru);
			}

			if (cWas == "INTERESSENTEN")
			{
			aCreateStru = new __Array(
			new __Array("FIRMA", "C", 30, 0),
			new __Array("FIRMIERUNG", "C", 30, 0),
			new __Array("MATCHCODE", "C", 20, 0),
			new __Array("STRASSE", "C", 30, 0),
			new __Array("ORT", "C", 30, 0),
			new __Array("EINKAUF", "C", 30, 0),
			new __Array("KDNUMMER", "N", 6, 0),
			new __Array("VORWAHL", "C", 6, 0),
			new __Array("TELEFON", "C", 13, 0),
			new __Array("FAX", "C", 8, 0),
			new __Array("EMAIL", "C", 50, 0),
			new __Array("PRIO", "N", 2, 0),
			new __Array("NOTIZ1", "C", 68, 0),
			new __Array("NOTIZ2", "C", 68, 0),
			new __Array("KATEGORIEN", "C", 20, 0),
			new __Array("KDGRUPPE", "C", 20, 0) );

				for (uint i = 1; i <= 10; i++)
				{
					RT.Functions.AAdd(aCreateStru, new __Array("PERSON" + RT.Functions.NTrim(i), "C", 41, 0));
				}

				for (uint i = 1; i <= 16; i++)
				{
					RT.Functions.AAdd(aCreateStru, new __Array("GEWERK" + RT.Functions.NTrim(i), "C", 35, 0));
					RT.Functions.AAdd(aCreateStru, new __Array("PREIS" + RT.Functions.NTrim(i), "N", 6, 2));
					RT.Functions.AAdd(aCreateStru, new __Array("BASIS" + RT.Functions.NTrim(i), "N", 6, 2));
				}

				erg = RT.Functions.DbCreate(cPfad + "wwinter", aCreateStru);
			}

			if (cWas == "ADRESSEN")
			{
				aCreateStru = new __Array(
				new __Array("FIRMA", "C", 30, 0),
				new __Array("FIRMIERUNG", "C", 30, 0),
				new __Array("MATCHCODE", "C", 20, 0),
				new __Array("STRASSE", "C", 30, 0),
				new __Array("ORT", "C", 30, 0),
				new __Array("EINKAUF", "C", 30, 0),
				new __Array("PERSON1", "C", 41, 0),
				new __Array("KDNUMMER", "N", 6, 0),
				new __Array("VORWAHL", "C", 6, 0),
				new __Array("TELEFON", "C", 13, 0),
				new __Array("FAX", "C", 8, 0),
				new __Array("EMAIL", "C", 50, 0),
				new __Array("NOTIZ1", "C", 68, 0),
				new __Array("NOTIZ2", "C", 68, 0),
				new __Array("KATEGORIEN", "C", 20, 0));

				// This layout has a single PERSON1 field among the fixed ones, so only the trade
				// and price triplets are appended.
				for (uint i = 1; i <= 16; i++)
				{
					RT.Functions.AAdd(aCreateStru, new __Array("GEWERK" + RT.Functions.NTrim(i), "C", 35, 0));
					RT.Functions.AAdd(aCreateStru, new __Array("PREIS" + RT.Functions.NTrim(i), "N", 6, 2));
					RT.Functions.AAdd(aCreateStru, new __Array("BASIS" + RT.Functions.NTrim(i), "N", 6, 2));
				}

				erg = RT.Functions.DbCreate(cPfad + "wwadress", aCreateStru);
			}

			if (cWas == "KDINTERN")
			{
				aCreateStru = new __Array(
				new __Array("FIRMA", "C", 30, 0),
				new __Array("FIRMIERUNG", "C", 30, 0),
				new __Array("MATCHCODE", "C", 20, 0),
				new __Array("STRASSE", "C", 30, 0),
				new __Array("ORT", "C", 30, 0),
				new __Array("EINKAUF", "C", 30, 0),
				new __Array("PERSON1", "C", 41, 0),
				new __Array("KDNUMMER", "N", 6, 0),
				new __Array("VORWAHL", "C", 6, 0),
				new __Array("TELEFON", "C", 13, 0),
				new __Array("FAX", "C", 8, 0),
				new __Array("EMAIL", "C", 50, 0),
				new __Array("NOTIZ1", "C", 68, 0),
				new __Array("NOTIZ2", "C", 68, 0),
				new __Array("KATEGORIEN", "C", 20, 0));

				for (uint i = 1; i <= 16; i++)
				{
					RT.Functions.AAdd(aCreateStru, new __Array("GEWERK" + RT.Functions.NTrim(i), "C", 35, 0));
					RT.Functions.AAdd(aCreateStru, new __Array("PREIS" + RT.Functions.NTrim(i), "N", 6, 2));
					RT.Functions.AAdd(aCreateStru, new __Array("BASIS" + RT.Functions.NTrim(i), "N", 6, 2));
				}

				erg = RT.Functions.DbCreate(cPfad + "wwintern", aCreateStru);
			}

			if (cWas == "REPINT")
			{
				aCreateStru = new __Array(
				new __Array("DATEN", "M", 10, 0),
				new __Array("FIRMA", "C", 50, 0),
				new __Array("DATUMVON", "D", 8, 0),
				new __Array("DATUMBIS", "D", 8, 0),
				new __Array("WANN", "D", 8, 0),
				new __Array("HIWI", "C", 20, 0) );

				erg = RT.Functions.DbCreate(cPfad + "repintn", aCreateStru);
			}
			// Restores the caller's ANSI setting captured at the start.
			Core.Functions.SetAnsi(lAnsiFlag);
			return erg;

        } // CreateDatei

		/// <summary>
		/// Creates every level of a directory path in turn. Trace for "C:\a\b\": the trailing
		/// backslash is removed, giving "C:\a\b". The drive part "C:" is split off and the rest
		/// becomes "a\b". The level count e is the number of backslashes plus 1, which is 2. The
		/// loop then creates "C:\a" and then "C:\a\b".
		/// </summary>
		public static void CreateDirectory(string cDir)
		{
			List<IntPtr> psz = new List<IntPtr>();
            try
            {
                string		cLw = "", cOrdner = "";
                uint e, i;

                if (Core.Functions.Right(cDir, 1) == "\\")
                {
                    cDir = Core.Functions.Left(cDir, Core.Functions.SLen(cDir) - 1);
                }

                if (Core.Functions.Instr(":", cDir))
                {
                    cLw = Core.Functions.Left(cDir, Core.Functions.At(":", cDir));
                    cDir = RT.Functions.SubStr(cDir, Core.Functions.At(":", cDir) + 2);
                }
                else
                {
                    // Without a drive letter, everything up to and including the first backslash
                    // is dropped, and the levels are created under the root of the current drive.
                    cDir = RT.Functions.SubStr(cDir, Core.Functions.At("\\", cDir) + 1);
                }

                // Counts the backslashes as the length lost when StrTran removes them; the number
                // of segments is one more than that.
                e = Core.Functions.SLen(cDir) - Core.Functions.SLen(RT.Functions.StrTran(cDir, "\\")) + 1;

                for (i = 1; i <= e; i++)
                {
                    // Token takes the i-th backslash-separated segment, so cOrdner grows one level
                    // per pass.
                    cOrdner = cOrdner + "\\" + brirevex.Functions.Token(cDir, i, "\\");
                    RT.Functions.DirMake(new __Psz(XSharp.Internal.CompilerServices.String2Psz(cLw + cOrdner,psz)));
                }
            }
            finally 
            {
                // Frees every unmanaged string created by String2Psz inside the loop.
                XSharp.Internal.CompilerServices.String2PszRelease(psz);
            }

        } // CreateDirectory
		[ClipperCallingConvention(new string[] { "cName", "cReplaceWith" })]
		public static string CreateValidFilename([CompilerGenerated()] params __Usual[] a)
		{
			var cName = ((a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL);
			var cReplaceWith = ((a != null ? a.Length : 0) >= 2 ? a[1] : __Usual._NIL);

			// When no replacement is given, each reserved character becomes an underscore.
			RT.Functions.Default(ref cReplaceWith, "_");
			// Replaces each of the nine characters that Windows forbids in file names. For
			// example, "a:b/c?" becomes "a_b_c_".
			cName = RT.Functions.StrTran(cName, ":", cReplaceWith);
			cName = RT.Functions.StrTran(cName, "\\", cReplaceWith);
			cName = RT.Functions.StrTran(cName, "/", cReplaceWith);
			cName = RT.Functions.StrTran(cName, "*", cReplaceWith);
			cName = RT.Functions.StrTran(cName, "?", cReplaceWith);
			cName = RT.Functions.StrTran(cName, ">", cReplaceWith);
			cName = RT.Functions.StrTran(cName, "<", cReplaceWith);
			cName = RT.Functions.StrTran(cName, "|", cReplaceWith);
			cName = RT.Functions.StrTran(cName, "\"", cReplaceWith);
			return (string)cName;
		}
		/// <summary>
		/// Sums the sizes of all files matching the pattern cFile, which may contain wildcards.
		/// FFirst positions on the first match, and the loop calls FNext for each of the remaining
		/// count minus one matches.
		/// </summary>
		public static uint FileSize(string cFile)
        {
			uint i;
			var c = Core.Functions.FFCount(cFile);
			Core.Functions.FFirst(cFile);
			var s = Core.Functions.FSize();
			for (i = 2; i <= c; i++) {
				Core.Functions.FNext();
				s += Core.Functions.FSize();
			}
			return s;
        } // FileSize

		[ClipperCallingConvention(new string[] { })]
		public static string SystemDirectory([CompilerGenerated()] params __Usual[] a)
		{
            List<IntPtr> psz = new List<IntPtr>();
            try
            {
                // Passes a 144-character buffer. GetSystemDirectory returns the number of
                // characters it wrote, which is used to cut off the padding before a backslash is
                // appended.
                var cSysDir = Core.Functions.Buffer(144);
                var pszSysDir = new __Psz(XSharp.Internal.CompilerServices.String2Psz(cSysDir,psz));
                var retValue = (VOWin32APILibrary.Functions.GetSystemDirectory(pszSysDir, 144));
                return Core.Functions.Left(RT.Functions.Psz2String(pszSysDir), (ushort)retValue) + "\\";
            }
            finally
            {
                XSharp.Internal.CompilerServices.String2PszRelease(psz);
            }
        }
		[ClipperCallingConvention(new string[] { })]
		public static string TempDirectory([CompilerGenerated()] params __Usual[] a)
		{
			// GetTempPath writes a path that already ends in a backslash, so none is added. The
			// returned length trims the padding, and an empty result returns "".
			var pszTempDir = "";
			pszTempDir = Core.Functions.Space(144);

			var pszTempBuf = new __Psz(pszTempDir);
			var nTempDrive = VOWin32APILibrary.Functions.GetTempPath(144, pszTempBuf);
			pszTempDir = RT.Functions.Psz2String(pszTempBuf);
			if (RT.Functions.Empty(pszTempDir))
			{
				return "";
			}
			
			return Core.Functions.Left(pszTempDir, (ushort)nTempDrive);
		}
		[ClipperCallingConvention(new string[] { })]
		public static string TempFilename([CompilerGenerated()] params __Usual[] a)
		{
			string szTemp = "";
			szTemp = Core.Functions.Space(144);
			List<IntPtr> psz = new List<IntPtr>();
			try
			{
				var pszTemp = new __Psz(XSharp.Internal.CompilerServices.String2Psz(szTemp, psz));
				// Because the unique number is 0, GetTempFileName generates the name and creates
				// the empty file itself inside TempDirectory. The three-character prefix comes
				// from MapiStrings.ProVerbAlt, and the blank padding is trimmed from the result.
				VOWin32APILibrary.Functions.GetTempFileName(new __Psz(XSharp.Internal.CompilerServices.String2Psz(TempDirectory(), psz)), MapiStrings.ProVerbAlt, 0, pszTemp);
				return Core.Functions.Trim(RT.Functions.Psz2String(pszTemp));
			}
			finally
			{
				XSharp.Internal.CompilerServices.String2PszRelease(psz);
			}
		}
		[ClipperCallingConvention(new string[] { })]
		public static string WindowsDirectory([CompilerGenerated()] params __Usual[] a)
		{
            List<IntPtr> psz = new List<IntPtr>();
            try
            {
                // Mirrors SystemDirectory: a 144-character buffer, cut to the returned length,
                // with a backslash appended.
                var cWinDir = Core.Functions.Buffer(144);
                var pszWinDir = new __Psz(XSharp.Internal.CompilerServices.String2Psz(cWinDir, psz));
                var retValue = (VOWin32APILibrary.Functions.GetWindowsDirectory(pszWinDir, 144));
                return Core.Functions.Left(RT.Functions.Psz2String(pszWinDir), (ushort)retValue) + "\\";
            }
            finally 
            {
                XSharp.Internal.CompilerServices.String2PszRelease(psz);
            }
        }
		/// <summary>
		/// Simple MAPI entry points from MAPI32; a nonzero return from each signals failure.
		/// </summary>
		[DllImport("MAPI32", ExactSpelling = true)]
		public static extern uint MAPILogoff(uint lhSession, uint ulUIParam, uint flFlags, uint ulReserved);
		[DllImport("MAPI32", ExactSpelling = true)]
		public static extern uint MAPILogon(uint ulUIParam, __Psz lpszName, __Psz lpszPassword, uint flFlags, uint ulReserved, ref uint lphSession);
		[DllImport("MAPI32", ExactSpelling = true)]
		public unsafe static extern uint MAPISendMail(uint lhSession, uint ulUIParam, void* lpMessage, uint flFlags, uint ulReserved);

		/// <summary>
		/// Sends a message with built-in subject, body and recipient list through Simple MAPI,
		/// shows a box reporting the outcome and returns whether it succeeded. Recipient and
		/// attachment descriptors live in 100-entry arrays pinned by fixed, so the pointers handed
		/// to MAPISendMail stay valid for the whole call.
		/// </summary>
		[ClipperCallingConvention(new string[] {})]
		public static unsafe bool SendMailMapi([CompilerGenerated()] params __Usual[] a)
		{
			string cText = "";
			string cBODY = "";
			__Array aTo, aAttachment;
			UInt32 hSession = 0;
			bool lRet;
			UInt32 nCount, i, nAttachments;

			MapiRecipDesc[] recips = new MapiRecipDesc[100];
			fixed (MapiRecipDesc* pRecip = &recips[0])
			{
				MapiFileDesc[] files = new MapiFileDesc[100];
				fixed (MapiFileDesc* pFile = &files[0])
				{
					lRet = true;

					cText = "This a an email test for VO and Mapi";
					cBODY = "Testing automatic creation of email";
					aTo = new __Array("SMTP:test.user@mail.example");
					aAttachment = new __Array();
					nCount = RT.Functions.ALen(aTo);
					nAttachments = RT.Functions.ALen(aAttachment);

					// More than 100 recipients or attachments would overflow the pinned arrays, so
					// the send is refused before any logon.
					if (nCount > 100)
					{
						lRet = false;
					}
					else if (nAttachments > 100)
					{
						lRet = false;
					}

					if (lRet)
					{
						// go to API
						if (MAPILogon(0, new __Psz(System.IntPtr.Zero), new __Psz(System.IntPtr.Zero), MAPI_LOGON_UI, 0, ref hSession) != 0)
						{
							lRet = false;
						}

						if (lRet)
						{
							// Create recipient structure
							for (i = 1; i <= nCount; i++)
							{
								recips[i - 1].ulReserved = 0;
								recips[i - 1].ulRecipClass = MAPI_TO;
								// The same address string serves as both display name and address.
								// StringAlloc makes unmanaged copies, which are freed after the
								// send.
								recips[i - 1].lpszName = (XSharp.__Psz)RT.Functions.StringAlloc((string)aTo[(int)i - 1]);
								recips[i - 1].lpszAddress = (XSharp.__Psz)RT.Functions.StringAlloc((string)aTo[(int)i - 1]); //  email address
								recips[i - 1].ulEIDSize = 0;
								recips[i - 1].lpEntryID = (void*)System.IntPtr.Zero;
							}
							// Create Attachment Structure
							for (i = 1; i <= nAttachments; i++)
							{
								files[i - 1].ulReserved = 0;
								files[i - 1].flFlags = 0;
								files[i - 1].nPosition = uint.MaxValue;
								files[i - 1].lpszPathName = (XSharp.__Psz)RT.Functions.StringAlloc((string)aAttachment[(int)i - 1]);
								files[i - 1].lpszFileName = new __Psz(System.IntPtr.Zero);
								files[i - 1].lpFileType = (void*)System.IntPtr.Zero;
							}

							// create MAPI Struture
							MapiMessage* pStru;
							// The message structure is allocated in unmanaged memory and points at
							// the pinned recipient and file arrays, with counts taken from the two
							// input arrays.
							pStru = (MapiMessage*)(void*)RT.Functions.MemAlloc((uint)sizeof(MapiMessage));
							(*pStru).ulReserved = 0;
							(*pStru).lpszSubject = (XSharp.__Psz)RT.Functions.StringAlloc(cText);
							(*pStru).lpszNoteText = (XSharp.__Psz)RT.Functions.StringAlloc(cBODY);
							(*pStru).lpszMessageType = new __Psz(System.IntPtr.Zero);
							(*pStru).lpszDateReceived = new __Psz(System.IntPtr.Zero);
							(*pStru).lpszConversationID = new __Psz(System.IntPtr.Zero);
							(*pStru).flFlags = 0;
							(*pStru).lpOriginator = System.IntPtr.Zero;
							(*pStru).nRecipCount = nCount;
							(*pStru).lpRecips = (System.IntPtr)pRecip;
							(*pStru).nFileCount = nAttachments;
							(*pStru).lpFiles = (System.IntPtr)pFile;

							if ((Functions.MAPISendMail(hSession, 0, pStru, MAPI_LOGON_UI, 0)) != 0)
							{
								lRet = false;
							}

							// All unmanaged strings and the structure are freed whether or not the
							// send succeeded, and before logoff.
							RT.Functions.MemFree((System.IntPtr)(*pStru).lpszSubject);
							RT.Functions.MemFree((System.IntPtr)(*pStru).lpszNoteText);
							RT.Functions.MemFree((System.IntPtr)pStru);

							for (i = 1; i <= nCount; i++)
							{
								RT.Functions.MemFree((System.IntPtr)recips[i - 1].lpszName);
								RT.Functions.MemFree((System.IntPtr)recips[i - 1].lpszAddress);
							}
							for (i = 1; i <= nAttachments; i++)
							{
								RT.Functions.MemFree((System.IntPtr)files[i - 1].lpszPathName);
							}

							MAPILogoff(hSession, 0, 0, 0);

							if (lRet)
							{
								new WarningBox(__Usual._NIL, "Email", "Email IS send TO someone@recipient.example!").Show();
							}
							else
							{
								new WarningBox(__Usual._NIL, "Email", "Email is not sent!").Show();
							}
						}
					}
					return lRet;
				}
			}
		}

		/// <summary>
		/// Holds the state for the code block that GetPreviousInstance scans with. The fields keep
		/// the prefix and the most recently read window title.
		/// </summary>
		private sealed class WindowNameMatcher
		{
			public __Usual cTopWindowName;
			public int iWinNameLength;
			public __Psz pszWindowName;
			public string cWindowName;

			internal unsafe __Usual MatchWindowName(__Usual hWnd)
			{
				// One extra character leaves room for the terminating null. The buffer is
				// allocated, filled by GetWindowText, copied into a string and freed again for
				// each window. The match compares only the first SLen(cTopWindowName) characters,
				// so an empty prefix matches any window.
				iWinNameLength = VOWin32APILibrary.Functions.GetWindowTextLength((void*)hWnd) + 1;
				pszWindowName = new __Psz(RT.Functions.MemAlloc((uint)(ushort)(iWinNameLength & 65535)));
				VOWin32APILibrary.Functions.GetWindowText((void*)hWnd, pszWindowName, iWinNameLength);
				cWindowName = RT.Functions.Psz2String(pszWindowName);
				RT.Functions.MemFree((System.IntPtr)(void*)pszWindowName);
				return (__Usual)((__Usual)Core.Functions.Left(cWindowName, Core.Functions.SLen((string)cTopWindowName)) == cTopWindowName);
			}
		}
    }
}
