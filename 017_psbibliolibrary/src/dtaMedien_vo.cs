/*
 * A dtaGeneral data window for media records, holding eight tab pages, five buttons and a warning
 * text. Its overriding properties hand the base class this window's own buttons and tab control.
 * PostInit does nothing and returns NIL. VerlaengernBis only shows a fixed message through
 * FehlerBox.
 */
using XSharp;
using Functions = c.Functions;

public partial class dtaMedien_vo : dtaGeneral
{
	public VO.TabControl oDCtabControl;
	public tabBasisangaben_vo oTPTABBASISANGABEN_VO;
	public tabErweiterteAngaben_vo oTPTABERWEITERTEANGABEN_VO;
	public TABBESTANDSDATEN_VO oTPTABBESTANDSDATEN_VO;
	public tabInhalt_vo oTPTABINHALT_VO;
	public TABLINKS_VO oTPTABLINKS_VO;
	public TABINTERNEBEMERKUNGEN_VO oTPTABINTERNEBEMERKUNGEN_VO;
	public tabLeihhistorieMedium oTPTABLEIHHISTORIEMEDIUM;
	public tabVormerkungenMedium oTPtabVormerkungenMedium;
	public VO.PushButton oCCpshBearbeiten;
	public VO.PushButton oCCpshAbbrechen;
	public VO.PushButton oCCpshNeu;
	public VO.PushButton oCCpshLoeschen;
	public VO.PushButton oCCpshSchliessen;
	public VO.FixedText oDCfixWarnung;

	/// <summary>
	/// These getters map the base class's named button slots to this window's designer controls.
	/// </summary>
	public override VO.PushButton getPshBearbeiten
	{
		get { return this.oCCpshBearbeiten; }
	}
	public override VO.PushButton getPshAbbrechen
	{
		get { return this.oCCpshAbbrechen; }
	}
	public override VO.PushButton getPshLoeschen
	{
		get { return this.oCCpshLoeschen; }
	}
	public override VO.PushButton getPshSchliessen
	{
		get { return this.oCCpshSchliessen; }
	}
	public override VO.PushButton getPshNeu
	{
		get { return this.oCCpshNeu; }
	}
	public override VO.TabControl getTabControl
	{
		get { return this.oDCtabControl; }
	}

	public override __Usual PostInit(params __Usual[] args)
	{
		return __Usual._NIL;
	}

	/// <summary>
	/// Nothing is extended here; the method only raises a fixed FehlerBox message.
	/// </summary>
	public virtual void VerlaengernBis()
	{
		Functions.FehlerBox("Verlanegern bis direkt");
	}
}
