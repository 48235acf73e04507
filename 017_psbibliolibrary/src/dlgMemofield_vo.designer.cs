#pragma warning disable 1591

public partial class dlgMemofield_vo : dlgWindow
{
    protected VO.PushButton oCCpshOK;
    protected VO.RichEdit oDCmleText;
    protected VO.FixedText oDCfixFehlerText;
}

#pragma warning restore 1591
