using VO;

public class dlgEMail_Browser_vo : dlgSizeableTab {
	protected txtStandard oDCtxtAdresse ;
	protected cmbStandard oDCcmbAdresse ;
	protected PushButton oCCpshGo ;
	protected txtStandard oDCtxtFavoriten ;
	protected cmbStandard oDCcmbFavoriten ;
	protected PushButton oCCpshFavoriten ;
	protected txtStandard oDCtxtURL ;
	protected FixedText oDCtxtWeb ;
}
