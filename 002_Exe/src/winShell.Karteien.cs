using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

// What 017's windows send to their shell: the data windows (dtaGeneral) on Activate/DeActivate and around editing
// (enable/disable...ForDtaGeneral; the search window's result pane through dlgRecherche), the loan desk's buttons
// Benutzerkartei, Medienkartei and Konto (BenutzerKarteiOeffnen, MedienKarteiOeffnen, AusleiheGebuehren) for the reader
// and medium on the desk.
public partial class winShell
{
	// the menu items that act on the active data window: printing its records
	[ClipperCallingConvention(new string[] { "oDtaWindow" })]
	public virtual __Usual enableItemsForDtaGeneral(params __Usual[] args) => MenuFuerDaten(true);

	[ClipperCallingConvention(new string[] { "oDtaWindow" })]
	public virtual __Usual disableItemsForDtaGeneral(params __Usual[] args) => MenuFuerDaten(false);

	// the shell's tool bar controls (winShellAbstract's RegisterToolbarControl), off while a data window edits a record
	[ClipperCallingConvention(new string[] { "oDtaWindow" })]
	public virtual __Usual enableToolbarForDtaGeneral(params __Usual[] args) => EnableToolbarControls();

	[ClipperCallingConvention(new string[] { "oDtaWindow" })]
	public virtual __Usual disableToolbarForDtaGeneral(params __Usual[] args) => DisableToolbarControls();

	private __Usual MenuFuerDaten(bool lEin)
	{
		object oMenu = __Usual.ToObject(this.Menu);
		if (oMenu != null)
		{
			foreach (int nID in new[] { c.Functions.IDM_menOpac_Popup_alles_drucken_ID, c.Functions.IDM_menOpac_Popup_markierte_Datensaetze_drucken_ID })
			{
				Send(oMenu, lEin ? "EnableItem" : "DisableItem", nID);
			}
		}
		return __Usual._NIL;
	}

	// the reader card (dtaBenutzer) at the reader on the desk
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual BenutzerKarteiOeffnen(params __Usual[] args)
	{
		var oKartei = new dtaBenutzer(new __Usual((object)this));
		return KarteiOeffnen(oKartei, "BNUMMER", AmSchalter("cAktuellerAusleiherNummer"));
	}

	// the media card (dtaMedien) at the medium on the desk
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual MedienKarteiOeffnen(params __Usual[] args)
	{
		var oKartei = new ps_biblio_library.dtaMedien(new __Usual((object)this));
		return KarteiOeffnen(oKartei, "MNUMMER", AmSchalter("cAktuelleMedienNummer"));
	}

	// the account dialog (dlgKonto) of the reader on the desk; then the desk shows his balance as stored
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual AusleiheGebuehren(params __Usual[] args)
	{
		string cBNummer = AmSchalter("cAktuellerAusleiherNummer");
		if (cBNummer == "")
		{
			return false;
		}
		__Usual oSchalter = this.GetActiveChild();
		new dlgKonto(oSchalter, cBNummer).Show();
		Send(IVarGet(__Usual.ToObject(oSchalter), "oDetailPane"), "setNeuerKontoStand", Send(oSchalter, "getKontostand", cBNummer));
		return true;
	}

	private __Usual KarteiOeffnen(VO.DataWindow oKartei, string cOrder, string cNummer)
	{
		if (cNummer != "")
		{
			Send(oKartei.Server, "SetOrder", cOrder);
			Send(oKartei.Server, "Seek", cNummer);
		}
		oKartei.Show();
		return true;
	}

	// the number the loan desk (the active child that sent the call) holds, "" without one
	private string AmSchalter(string cZugriff)
	{
		object oSchalter = __Usual.ToObject(this.GetActiveChild());
		return oSchalter != null && IsAccess(oSchalter, cZugriff) ? XSharp.Core.Functions.AllTrim(AsString(IVarGet(oSchalter, cZugriff))) : "";
	}
}
