using VO;

public partial class dlgProgress_iw_vo : dlgWindow {

	protected FixedText oDCtxtAVI ;
	protected FixedText oDCtxtFeedback ;
	protected FixedText oDCtxtPercent ;
	protected ProgressBar oDCbarFeedback ;
	protected PushButton oCCpshCancel ;

}
