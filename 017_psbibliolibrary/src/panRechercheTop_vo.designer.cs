#pragma warning disable 1591

/// <summary>
/// The panRechercheTop_vo Dialog form of the application zenrivan-Biblio.
/// </summary>
public class panRechercheTop_vo : dlgWindow {
	protected ccImage oDCccImage;
	protected sleSelnovio oDCsleVolltext;
	protected sleSelnovio oDCsleSchlagwort;
	protected VO.RadioButton oCCrdbAlle;
	protected VO.RadioButton oCCrdbEines;
	protected VO.PushButton oCCpshSuchen;
	protected VO.PushButton oCCpshBeispiele;
	protected cmbSelnovio oDCcmbFeld1;
	protected cmbSelnovio oDCcmbOp1;
	protected cmbSelnovio oDCcmbFeld1_Suche;
	protected cmbSelnovio oDCcmbBool1;
	protected cmbSelnovio oDCcmbFeld2;
	protected cmbSelnovio oDCcmbOp2;
    protected cmbSelnovio oDCcmbFeld2_Suche;
	protected cmbSelnovio oDCcmbBool2;
	protected cmbSelnovio oDCcmbFeld3;
	protected cmbSelnovio oDCcmbOp3;
	protected cmbSelnovio oDCcmbFeld3_Suche;

    protected VO.PushButton oCCpshSchliessen;
	protected VO.PushButton oCCpshSchlagwoerter;
	protected VO.FixedText oDCfixHeadline;
	protected VO.FixedText oDCFixedText3;
	protected VO.FixedText oDCAnimationAlias;
	protected global::fixStandard oDCfixTreffer;
	protected VO.FixedText oDCfixSuchstatus;
	protected VO.GroupBox oDCGroupBox1;
	protected VO.GroupBox oDCGroupBox2;
	protected global::fixStandard oDCfixHinweis;
	protected VO.GroupBox oDCGroupBox4;
	protected VO.GroupBox oDCGroupBox5;
}

#pragma warning restore 1591
