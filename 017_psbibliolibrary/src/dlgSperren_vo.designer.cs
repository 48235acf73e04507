#pragma warning disable 1591

/// <summary>
/// The Sperren_vo Dialog form of the application zenrivan-Biblio.
/// </summary>
public class dlgSperren_vo : dlgStandard {
	protected SLEBNUMMER oDCsleBNummer;
	protected VO.PushButton oCCpshBOk;
	protected VO.ComboBox oDCcmbAbBis;
	protected sleSelnovio oDCsleSperrdatum;
	protected VO.PushButton oCCpshSperren;
	protected VO.PushButton oCCpshAufheben;
	protected VO.PushButton oCCpshAendern;
	protected VO.PushButton oCCpshAbbrechen;
	protected VO.FixedText oDCtxt1;
	protected VO.GroupBox oDCfrm1;
	protected VO.FixedText oDCtxtBnummer;
	protected VO.FixedText oDCtxtGebdat;
	protected VO.FixedText oDCfixBNummer;
	protected VO.FixedText oDCfixName;
	protected VO.FixedText oDCfixGebDat;
	protected VO.FixedText oDCtxt4;
	protected VO.FixedText oDCtxt13;
	protected VO.FixedText oDCfixBeschreibung;
	protected VO.FixedBitmap oDCfixBitmap;
}

#pragma warning restore 1591
