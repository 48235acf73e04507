#pragma warning disable 1591

/// <summary>
/// The MultiMatch Dialog form of the application zenrivan-Biblio.
/// </summary>
public class dlgMultiMatch_vo : dlgWindow {

	protected VO.ListBox oDClstFoundMedien;
	protected VO.PushButton oCCpshOK;
	protected VO.PushButton oCCpshAbbrechen;
}

#pragma warning restore 1591
