using VO;

public partial class dlgEMail_vo : dlgSizeableTabMain {
	protected tabStandard oDCtabControl ;
	protected txtStandard oDCtxtSending ;
	protected PushButton oCCpsh1 ;
	protected PushButton oCCpsh2 ;
	protected PushButton oCCpsh3 ;
	protected PushButton oCCpsh4 ;
	protected PushButton oCCpsh5 ;
	protected PushButton oCCpsh6 ;
	protected PushButton oCCpshSchliessen ;
}
