using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static c.Functions;
using static VOWin32APILibrary.Functions;
using Usual = XSharp.__Usual;

// Init of the search window: servers, stop words, the top pane with the search tabs and the result pane below it.
public unsafe partial class dlgRecherche
{
	private const int RM_OPAC = 1;
	private const int STANDARD_PANE_HOEHE = 230;

	[ClipperCallingConvention(new string[] { "oOwner", "nMode" })]
	public dlgRecherche(params Usual[] args) : base((args != null && args.Length > 0) ? args[0] : Usual._NIL, true, false)
	{
		Usual nModus = (args != null && args.Length > 1) ? args[1] : Usual._NIL;
		_nMode = IsNumeric(nModus) ? (int)nModus : RM_OPAC;
		_cMatchFile = "";

		this.Caption = _nMode == RM_OPAC ? "netOPAC - Recherche im Medienbestand" : "Recherche im Medienbestand";
		this.HyperLabel = new VO.HyperLabel(new __Symbol("dlgRecherche"), this.Caption, "", "");

		_oMedienServer = new dbMedien();
		_oSWortServer = new dbSWort();
		_oSynonymServer = new dbSynonyme();
		_oSynonymServer.ladeSynonymTabelle();
		aStopWoerter = (__Array)getStopWoerterArray();

		_oTopPane = new panRechercheTop(this);
		this.createDisplayPane();

		this.SetPaneClient(new Usual((object)_oTopPane), 1);
		this.SetPaneClient(new Usual((object)_oDisplayPane), 2);

		nPaneHeight = (int)psQueryRTRegInt("RECHERCHE_FENSTER_GROESSE", (Usual)HKEY_LOCAL_MACHINE);
		if (nPaneHeight <= 0)
		{
			nPaneHeight = STANDARD_PANE_HOEHE;
		}
		this.Size = new VO.Dimension(1000, 700);
		this.SetPaneSize(new Usual(new VO.Dimension(1000, nPaneHeight)), 1);

		_oTopPane.Show();
		_oDisplayPane.Show();
		_oTopPane.resetSuche();
	}

	// the result pane (a dtaGeneral) sends these to its owner on Activate/DeActivate: on to the shell, whose menu acts on it
	[ClipperCallingConvention(new string[] { "oDtaWindow" })]
	public virtual Usual enableItemsForDtaGeneral(params Usual[] args) => Send(Owner, "enableItemsForDtaGeneral", args);

	[ClipperCallingConvention(new string[] { "oDtaWindow" })]
	public virtual Usual disableItemsForDtaGeneral(params Usual[] args) => Send(Owner, "disableItemsForDtaGeneral", args);
}
