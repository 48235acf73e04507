// The fixed strings 009 passes to Win32 and Simple MAPI: the MAPI library and its entry points, verbs, menu texts, temp file prefixes.
using XSharp;

/// <summary>
/// The strings are static readonly __Psz values. Each one is built once, when the class is first
/// used, and is then shared by every caller for the rest of the process.
/// </summary>
internal static class MapiStrings
{
	public static readonly __Psz MAPI32Dll = new __Psz("MAPI32.DLL");
	/// <summary>
	/// These are the Simple MAPI export names looked up in MAPI32.DLL.
	/// </summary>
	public static readonly __Psz MAPIAddress = new __Psz("MAPIAddress");
	public static readonly __Psz MAPIDeleteMail = new __Psz("MAPIDeleteMail");
	public static readonly __Psz MAPIDetails = new __Psz("MAPIDetails");
	public static readonly __Psz MAPIFindNext = new __Psz("MAPIFindNext");
	public static readonly __Psz MAPIFreeBuffer = new __Psz("MAPIFreeBuffer");
	public static readonly __Psz MAPILogoff = new __Psz("MAPILogoff");
	public static readonly __Psz MAPILogon = new __Psz("MAPILogon");
	public static readonly __Psz MAPIReadMail = new __Psz("MAPIReadMail");
	public static readonly __Psz MAPIResolveName = new __Psz("MAPIResolveName");
	public static readonly __Psz MAPISaveMail = new __Psz("MAPISaveMail");
	public static readonly __Psz MAPISendDocuments = new __Psz("MAPISendDocuments");
	public static readonly __Psz MAPISendMail = new __Psz("MAPISendMail");
	/// <summary>
	/// "open" is the ShellExecute verb that winRichEdit.Notepad passes.
	/// </summary>
	public static readonly __Psz OpenVerb = new __Psz("open");
	public static readonly __Psz ProVerbAlt = new __Psz("PRO");
	/// <summary>
	/// These three fields hold the same menu text under different names.
	/// </summary>
	public static readonly __Psz SystemMenuItemText = new __Psz("Immer im &Vordergrund");
	public static readonly __Psz AlwaysOnTopMenu = new __Psz("Immer im &Vordergrund");
	public static readonly __Psz AlwaysOnTopMenuThird = new __Psz("Immer im &Vordergrund");
	public static readonly __Psz TempFilePrefix = new __Psz("EML");
}
