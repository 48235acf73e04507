public partial class dlgEMail_Adressen_vo : dlgSizeableTab {
	protected livStandard oDClivItems ;
	protected chkStandard oDCchkBody ;
}
