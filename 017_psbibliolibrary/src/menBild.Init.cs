using XSharp;
using XSharp.Internal;

/// <summary>
/// Context menu of a record's picture (media card): an item calls the method of the window its HyperLabel names,
/// dtaGeneral's Bild* methods and the card's BildBuchcoverOnlineSuchen; the ids are the IDM_menBild_PopUp_* of the popup 15000.
/// </summary>
public partial class menBild
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public menBild(params __Usual[] args) : base()
	{
		this.RegisterItem(c.Functions.IDM_menBild_PopUp_Buchcover_online_suchen_ID, new VO.HyperLabel(new __Symbol("BildBuchcoverOnlineSuchen"), "&Buchcover online suchen", "Buchcover zur ISBN im Internet suchen", ""));
		this.RegisterItem(c.Functions.IDM_menBild_PopUp_Webcam_Bild_aufnehmen_ID, new VO.HyperLabel(new __Symbol("BildMitWebcamAufnehmen"), "&Webcam-Bild aufnehmen", "Bild mit der Webcam aufnehmen", ""));
		this.RegisterItem(c.Functions.IDM_menBild_PopUp_Einfugen__aus_Zwischenablage__ID, new VO.HyperLabel(new __Symbol("BildEinfuegenAusZwischenablage"), "Einfügen (aus &Zwischenablage)", "Bild aus der Zwischenablage einfügen", ""));
		this.RegisterItem(c.Functions.IDM_menBild_PopUp_Einfugen__aus_Datei__ID, new VO.HyperLabel(new __Symbol("BildEinfuegenAusDateiAusMenue"), "Einfügen (aus &Datei)", "Bild aus einer Datei einfügen", ""));
		this.RegisterItem(c.Functions.IDM_menBild_PopUp_Dateiname_in_die_Zwischenablage_ID, new VO.HyperLabel(new __Symbol("BildDateinameInZwischenablage"), "Datei&name in die Zwischenablage", "Dateinamen des Bildes in die Zwischenablage kopieren", ""));
		this.RegisterItem(c.Functions.IDM_menBild_PopUp_Entfernen_ID, new VO.HyperLabel(new __Symbol("BildEntfernen"), "&Entfernen", "Bild entfernen", ""));
	}
}
