#pragma warning disable 1591

/// <summary>
/// The tabVormerkungen DataWindow form of the program zenrivan-Biblio.
/// </summary>
public class tabVormerkungen : VO.DataWindow {

	protected VO.PushButton oCCpshVormerkungLoeschen;
	protected VO.FixedText oDCFixedText2;
	protected psBBrowser oDCbrwVormerkungen;
}

#pragma warning restore 1591
