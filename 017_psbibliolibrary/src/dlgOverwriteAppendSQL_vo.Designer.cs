#pragma warning disable 1591

public class dlgOverwriteAppendSQL_vo : dlgWindow
{
	protected VO.FixedText oDCFixedText1;
	protected VO.RadioButton oCCrdbOverwrite;
	protected VO.RadioButton oCCrdbAppend;
	protected VO.RadioButton oCCrdbOverwriteAll;
	protected VO.RadioButton oCCrdbAppendAll;
	protected VO.GroupBox oDCfixBeschreibung;
	protected VO.PushButton oCCpshOK;
	protected VO.PushButton oCCpshAbbrechen;
	protected VO.FixedText oDCFixedText2;
}

#pragma warning restore 1591
