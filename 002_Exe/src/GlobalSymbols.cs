/// <summary>
/// Static read-only symbols shared across the program. XApp.Start uses several of them as keys for
/// AddGlobal and GetGlobal, and casts _windows to a string for the international and collation
/// settings. Each symbol is created once, when the class is first used.
/// </summary>
internal static class GlobalSymbols
{
	internal static readonly XSharp.__Symbol _windows = new XSharp.__Symbol("WINDOWS");
	internal static readonly XSharp.__Symbol _errorblock = new XSharp.__Symbol("ERRORBLOCK");
	internal static readonly XSharp.__Symbol _istopac = new XSharp.__Symbol("ISTOPAC");
	internal static readonly XSharp.__Symbol _lasterror = new XSharp.__Symbol("LASTERROR");
	internal static readonly XSharp.__Symbol _lizenznehmer = new XSharp.__Symbol("LIZENZNEHMER");
	internal static readonly XSharp.__Symbol _winshell = new XSharp.__Symbol("WINSHELL");
	internal static readonly XSharp.__Symbol _pshrecherche = new XSharp.__Symbol("PSHRECHERCHE");
	internal static readonly XSharp.__Symbol _dlgmenu = new XSharp.__Symbol("DLGMENU");
}
