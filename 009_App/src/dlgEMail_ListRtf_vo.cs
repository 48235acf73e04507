/*
 * Declares the controls of a mail list dialog: a list view, a text, a progress bar and a rich-text
 * field.
 */
using XSharp;
using VO;

public partial class dlgEMail_ListRtf_vo : dlgSizeableTab
{
    protected livEMail oDClivEmails;
    protected txtStandard oDCtxtEmails;
    protected VO.ProgressBar oDCbarEmails;
    protected rtfEmail oDCrtfEMail;
}
