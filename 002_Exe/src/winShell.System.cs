using XSharp;
using static XSharp.RT.Functions;

// The shell class WINSHELL (that brirevex.GetShell finds): the shell commands the data windows send.
// dtaGeneral.pshMarkierteExportieren sends SystemExportieren(), dtaGeneral.pshMarkierteDrucken SystemEtikettenDrucken(FALSE),
// tabBasisangaben_vo.pshDruckeBarcode SystemEtikettenDrucken(TRUE); each caller has put the marked record numbers into its
// browser server's aSelection first and empties it afterwards. Both open the print/export dialog (dlgDrucken, whose templates
// can print or export) on that server; for labels with the label templates chosen. With lEinzeln TRUE only the current
// record's label is printed: while the dialog is open the server's aSelection holds just its record number.
public partial class winShell
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual SystemExportieren(params __Usual[] args)
	{
		return MarkierteDrucken(false);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "lEinzeln" })]
	public virtual __Usual SystemEtikettenDrucken(params __Usual[] args)
	{
		return MarkierteDrucken(true, args != null && args.Length > 0 && IsLogic(args[0]) && (bool)args[0]);
	}

	private __Usual MarkierteDrucken(bool lEtiketten, bool lEinzeln = false)
	{
		object oChild = __Usual.ToObject(GetActiveChild());
		if (oChild == null)
		{
			oChild = __Usual.ToObject(CurrentChild);
		}
		if (oChild != null && !IsAccess(oChild, "Browser") && IsAccess(oChild, "oDisplayPane"))
		{
			oChild = __Usual.ToObject(IVarGet(oChild, "oDisplayPane"));	// the search window: its result pane holds the browser
		}
		if (oChild == null || !IsAccess(oChild, "Browser"))
		{
			return false;
		}
		__Usual oServer = IVarGet(__Usual.ToObject(IVarGet(oChild, "Browser")), "server");
		__Usual aMarkiert = lEinzeln ? IVarGet(__Usual.ToObject(oServer), "aSelection") : __Usual._NIL;
		if (lEinzeln)
		{
			IVarPut(__Usual.ToObject(oServer), "aSelection", new __Array(new __Usual[] { IVarGet(__Usual.ToObject(oServer), "RECNO") }));
		}
		var oDlg = new ps_biblio_library2.dlgDrucken(new __Usual((object)this), oServer, "netOPAC\\", true);
		if (lEtiketten)
		{
			oDlg.oCCrdbEtiketten.Pressed = true;
			oDlg.ButtonClick();
		}
		oDlg.Show();
		if (lEinzeln)
		{
			IVarPut(__Usual.ToObject(oServer), "aSelection", aMarkiert);
		}
		return true;
	}
}
