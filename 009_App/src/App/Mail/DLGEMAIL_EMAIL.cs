/*
 * Collects the numeric identifiers for rich edit menu commands and dialog controls, one caption
 * fragment, and an error helper. The menu command identifiers form one set of distinct values. The
 * control identifiers are grouped per dialog, and each group starts at 100, so a number names a
 * control only together with its dialog. Nothing here holds state. FloskelError turns a
 * Clipper-style error argument into a thrown exception.
 */
using XSharp;
using XSharp.Internal;

namespace App.Mail {

	/// <summary>
	/// Holds 21 menu command identifiers, all distinct, from 13515 to 13536 with 13516 unused. They
	/// must stay distinct so that each number selects exactly one command.
	/// </summary>
	internal static class RichEditMenuIds {
		internal const int IDM_winRichEditMenu_Fontauswahl_ID = 13515 ;
		internal const int IDM_winRichEditMenu_Kursiv_ID = 13518 ;
		internal const int IDM_winRichEditMenu_Unterstrichen_ID = 13519 ;
		internal const int IDM_winRichEditMenu_Fett_ID = 13517 ;
		internal const int IDM_winRichEditMenu_Paste_ID = 13530 ;
		internal const int IDM_winRichEditMenu_Undo_ID = 13525 ;
		internal const int IDM_winRichEditMenu_Redo_ID = 13526 ;
		internal const int IDM_winRichEditMenu_Alignment_left_ID = 13520 ;
		internal const int IDM_winRichEditMenu_Alignment_center_ID = 13521 ;
		internal const int IDM_winRichEditMenu_Alignment_right_ID = 13522 ;
		internal const int IDM_winRichEditMenu_Alignment_block_ID = 13523 ;
		internal const int IDM_winRichEditMenu_Enumeration_ID = 13524 ;
		internal const int IDM_winRichEditMenu_Enumeration_Bullet_ID = 13531 ;
		internal const int IDM_winRichEditMenu_Enumeration_Number_ID = 13532 ;
		internal const int IDM_winRichEditMenu_Enumeration_SmallAbc_ID = 13533 ;
		internal const int IDM_winRichEditMenu_Normal_ID = 13527 ;
		internal const int IDM_winRichEditMenu_Copy_ID = 13529 ;
		internal const int IDM_winRichEditMenu_Cut_ID = 13528 ;
		internal const int IDM_winRichEditMenu_Notepad_ID = 13534 ;
		internal const int IDM_winRichEditMenu_Maximize_ID = 13535 ;
		internal const int IDM_winRichEditMenu_Minimize_ID = 13536 ;

		/// <summary>
		/// The attribute names the single Clipper-style parameter oError. Arguments arrive as a
		/// params array of usuals, so callers may pass none, one or several values.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oError" })]
		internal static __Usual FloskelError( params __Usual[] args ) {
			// A null or empty argument array gives NIL instead of an index error. Any arguments
			// after the first are ignored.
			__Usual oError = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL ;
			// Throws on every call, so the declared __Usual result is never returned. The first
			// argument is unwrapped to a plain object and carried inside WrappedException; an
			// error object passed in comes out as that same object.
			throw new WrappedException(__Usual.ToObject(oError)) ;
		}
	}

	/// <summary>
	/// The text begins with a space, so appending it to another caption keeps the words apart.
	/// </summary>
	internal static class RtfMaxCaptions {

		internal const string IDC_RtfMaxCaption = " (F12 minimiert)" ;

	}

	internal static class DialogControlIds {

		/// <summary>
		/// In the email editor group, a field's label, input and button take consecutive numbers,
		/// for example TXTCC 105, CC 106 and PSHCC 107. The subject pair, 103 and 104, has no
		/// button.
		/// </summary>
		internal const int DLGEMAIL_EMAIL_VO_CC = 106 ;
		internal const int DLGEMAIL_EMAIL_VO_BCC = 109 ;
		internal const int DLGEMAIL_EMAIL_VO_AN = 101 ;
		internal const int DLGEMAIL_EMAIL_VO_BETREFF = 104 ;
		internal const int DLGEMAIL_EMAIL_VO_TXTCC = 105 ;
		internal const int DLGEMAIL_EMAIL_VO_TXTBCC = 108 ;
		internal const int DLGEMAIL_EMAIL_VO_TXTAN = 100 ;
		internal const int DLGEMAIL_EMAIL_VO_TXTBETREFF = 103 ;
		internal const int DLGEMAIL_EMAIL_VO_PSHCC = 107 ;
		internal const int DLGEMAIL_EMAIL_VO_PSHBCC = 110 ;
		internal const int DLGEMAIL_EMAIL_VO_PSHAN = 102 ;
		internal const int DLGEMAIL_EMAIL_VO_TXTEINFUEGEN = 111 ;
		internal const int DLGEMAIL_EMAIL_VO_EINFUEGEN = 112 ;
		internal const int DLGEMAIL_EMAIL_VO_PSHEINFUEGEN = 113 ;
		internal const int DLGEMAIL_EMAIL_VO_CHKHTML = 114 ;
		internal const int DLGEMAIL_EMAIL_VO_CHKZIP = 115 ;
		internal const int DLGEMAIL_EMAIL_VO_BODY = 116 ;
		internal const int DLGEMAIL_EMAIL_VO_TXTMODUS = 117 ;
		internal const int DLGEMAIL_EMAIL_VO_TXTSIZE = 118 ;
		internal const int DLGEMAIL_EMAIL_VO_BAREMAILS = 119 ;
		/// <summary>
		/// Shares 119 with BAREMAILS, so a control found by that number answers to either name.
		/// </summary>
		internal const int DLGEMAIL_EMAIL_VO_ICOMODUS = 119 ;
		internal const int DLGEMAIL_EMAIL_VO_TXTEMAILS = 120 ;

		internal const int DLGEMAIL_BROWSER_VO_TXTADRESSE = 100 ;
		internal const int DLGEMAIL_BROWSER_VO_CMBADRESSE = 101 ;
		internal const int DLGEMAIL_BROWSER_VO_PSHGO 	  = 102 ;
		internal const int DLGEMAIL_BROWSER_VO_TXTFAVORITEN = 103 ;
		internal const int DLGEMAIL_BROWSER_VO_CMBFAVORITEN = 104 ;
		internal const int DLGEMAIL_BROWSER_VO_PSHFAVORITEN = 105 ;
		internal const int DLGEMAIL_BROWSER_VO_TXTURL = 106 ;
		internal const int DLGEMAIL_BROWSER_VO_TXTWEB = 107 ;
		/// <summary>
		/// Reuses 104, the value of CMBFAVORITEN, so both names give the same control id.
		/// </summary>
		internal const int DLGEMAIL_BROWSER_VO_PSHNEXT = 104 ;

		internal const int DLGEMAIL_ADRESSEN_VO_LIVITEMS = 100 ;
		internal const int DLGEMAIL_ADRESSEN_VO_CHKBODY = 101 ;

		/// <summary>
		/// PSH1 to PSH6 take 102 to 107 in order, with PSHSCHLIESSEN next at 108.
		/// </summary>
		internal const int DLGEMAIL_VO_TABCONTROL = 100 ;
		internal const int DLGEMAIL_VO_TXTSENDING = 101 ;
	    internal const int DLGEMAIL_VO_PSH1 = 102 ;
		internal const int DLGEMAIL_VO_PSH2 = 103 ;
		internal const int DLGEMAIL_VO_PSH3 = 104 ;
		internal const int DLGEMAIL_VO_PSH4 = 105 ;
		internal const int DLGEMAIL_VO_PSH5 = 106 ;
		internal const int DLGEMAIL_VO_PSH6 = 107 ;
		internal const int DLGEMAIL_VO_PSHSCHLIESSEN = 108 ;

		internal const int DLGEMAIL_LISTVIEW_VO_LIVITEMS = 100 ;

		internal const int DLGEMAIL_LISTRTF_VO_LIVEMAILS = 100 ;
		internal const int DLGEMAIL_LISTRTF_VO_TXTEMAILS = 101 ;
		internal const int DLGEMAIL_LISTRTF_VO_TXTEMAILS1 = 104 ;
		internal const int DLGEMAIL_LISTRTF_VO_BAREMAILS = 102 ;
		internal const int DLGEMAIL_LISTRTF_VO_RTFEMAIL = 103 ;
		internal const int DLGEMAIL_LISTRTF_VO_BODY = 105 ;
		/// <summary>
		/// In the setup group, several values are shared by more than one name: 106, 107, 108, 109,
		/// 110, 114, 122, 123 and 124, with 122 used three times. A control found by one of these
		/// numbers answers to every name that shares it.
		/// </summary>
		internal const int DLGEMAIL_SETUP_VO_RDBMAPI = 100 ;
		internal const int DLGEMAIL_SETUP_VO_RDBDIREKT = 101 ;
		internal const int DLGEMAIL_SETUP_VO_SLENAME = 102 ;
		internal const int DLGEMAIL_SETUP_VO_SLEEMAIL = 103 ;
		internal const int DLGEMAIL_SETUP_VO_SLESERVER = 104 ;
		internal const int DLGEMAIL_SETUP_VO_SLEPORT = 105 ;
		internal const int DLGEMAIL_SETUP_VO_SLESERVER1 = 107 ;
		internal const int DLGEMAIL_SETUP_VO_SLEMAILBENUTZER = 106 ;
		internal const int DLGEMAIL_SETUP_VO_SLEMAILPASSWORT = 107 ;
		internal const int DLGEMAIL_SETUP_VO_RDBMAIL = 109 ;
		internal const int DLGEMAIL_SETUP_VO_RDBNONE = 108 ;
		internal const int DLGEMAIL_SETUP_VO_RDBSSL = 109 ;
		internal const int DLGEMAIL_SETUP_VO_RDBPOP3 = 110 ;
		internal const int DLGEMAIL_SETUP_VO_RDBSTARTTLS = 110 ;
		internal const int DLGEMAIL_SETUP_VO_CHKLOGSMTP = 111 ;
		internal const int DLGEMAIL_SETUP_VO_GROUPBOX1 = 112 ;
		internal const int DLGEMAIL_SETUP_VO_RADIOBUTTONGROUP2 = 114 ;
		internal const int DLGEMAIL_SETUP_VO_GRPMAILMETHOD = 124 ;
		internal const int DLGEMAIL_SETUP_VO_FIXEDTEXT12 = 114 ;
		internal const int DLGEMAIL_SETUP_VO_FIXEDTEXT9 = 115 ;
		internal const int DLGEMAIL_SETUP_VO_FIXEDTEXT10 = 116 ;
		internal const int DLGEMAIL_SETUP_VO_FIXEDTEXT11 = 117 ;
		internal const int DLGEMAIL_SETUP_VO_GRPAUTHENTICATION = 113 ;
		internal const int DLGEMAIL_SETUP_VO_RADIOBUTTON1 = 123 ;
		internal const int DLGEMAIL_SETUP_VO_RADIOBUTTON2 = 124 ;
		internal const int DLGEMAIL_SETUP_VO_RADIOBUTTON3 = 128 ;
		internal const int DLGEMAIL_SETUP_VO_RADIOBUTTONGROUP1 = 122 ;
		internal const int DLGEMAIL_SETUP_VO_TXTNAME = 118 ;
		internal const int DLGEMAIL_SETUP_VO_TXTMAILPASSWORT = 122 ;
		internal const int DLGEMAIL_SETUP_VO_TXTMAILBENUTZER = 121 ;
		internal const int DLGEMAIL_SETUP_VO_TXTSERVER = 120 ;
		internal const int DLGEMAIL_SETUP_VO_TXTSERVER1 = 123 ;
		internal const int DLGEMAIL_SETUP_VO_TXTSERVER2 = 126 ;
		internal const int DLGEMAIL_SETUP_VO_SLEPOP3SERVER = 106 ;
		internal const int DLGEMAIL_SETUP_VO_TXTPOP3SERVER = 122 ;
		internal const int DLGEMAIL_SETUP_VO_COMBOBOX1 = 108 ;
		internal const int DLGEMAIL_SETUP_VO_TXTEMAIL = 119 ;

	}
}
