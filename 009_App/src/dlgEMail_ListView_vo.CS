public partial class dlgEMail_ListView_vo : dlgSizeableTab {
	protected livStandard oDClivItems ;
}
