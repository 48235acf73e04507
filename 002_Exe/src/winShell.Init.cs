using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

/// <summary>Das Hauptfenster von netOPAC: Menü menOpac, Statuszeile, Hilfe, globale WINSHELL; unlizenziert mit Erinnerung (Timer).</summary>
public partial class winShell
{
	[ClipperCallingConvention(new string[] { "oOwner", "lLizensiert" })]
	public winShell(params __Usual[] args)
	{
		__Usual oOwner = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
		__Usual lLizensiert = args != null && args.Length > 1 ? args[1] : __Usual._NIL;

		oParent = __Usual.ToObject(oOwner);			// winShellAbstract reicht keinen Besitzer durch
		brirevex.Functions.AddGlobal(GlobalSymbols._winshell, this);
		this.Menu = new menOpac(this);
		this.EnableStatusBar(true);						// die Datenfenster (dtaGeneral.Notify) schreiben in die Statuszeile des Hauptfensters
		this.HelpDisplay = new VO.HelpDisplay("netopac.chm");
		nTimer = 600;									// Sekunden bis zur nächsten Erinnerung
		if (!(IsLogic(lLizensiert) && (bool)lLizensiert))
		{
			this.RegisterTimer(nTimer, false);
		}
	}

	// Die Druckbefehle des Menüs gehören dem Recherchefenster; ist das Hauptfenster aktiv, gehen sie dorthin.
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual opacDrucken(params __Usual[] args) => AnRecherche("opacDrucken");

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual opacMarkierteDrucken(params __Usual[] args) => AnRecherche("opacMarkierteDrucken");

	private __Usual AnRecherche(string cMethode)
	{
		object oKind = __Usual.ToObject(this.GetActiveChild());
		return oKind != null && IsMethod(oKind, cMethode) ? Send(oKind, cMethode) : __Usual._NIL;
	}
}

/// <summary>Das Menü von netOPAC: Drucken der Trefferliste (alle bzw. markierte Datensätze).</summary>
public class menOpac : VO.Menu
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public menOpac(params __Usual[] args)
	{
		var oPopup = new VO.Menu();
		oPopup.RegisterItem(c.Functions.IDM_menOpac_Popup_alles_drucken_ID,
			new VO.HyperLabel(new __Symbol("opacDrucken"), "&alles drucken", "Alle Datensätze der Trefferliste drucken", ""));
		oPopup.RegisterItem(c.Functions.IDM_menOpac_Popup_markierte_Datensaetze_drucken_ID,
			new VO.HyperLabel(new __Symbol("opacMarkierteDrucken"), "&markierte Datensätze drucken", "Die markierten Datensätze der Trefferliste drucken", ""));
		this.AppendItem(c.Functions.IDM_menOpac_Popup_ID, oPopup);
		this.RegisterItem(c.Functions.IDM_menOpac_Popup_ID, new VO.HyperLabel(new __Symbol("Popup"), "&Drucken", "", ""));
	}
}

/// <summary>Das Programmsymbol (ohne Bild: ein leerer Platzhalter).</summary>
public class AO_APPICON : VO.Icon
{
	[ClipperCallingConvention(new string[] { })]
	public AO_APPICON(params __Usual[] args) : base(new __Symbol("AO_APPICON"))
	{
	}
}
