/*
 * Declares, as protected fields of a dialog derived from dlgSizeableTab, the controls for writing
 * a mail: address, CC and BCC fields each paired with a button, a subject, an insert field with
 * its button, HTML and zip check boxes, a rich-text body, and text and progress-bar displays.
 */
using XSharp;
using VO;

public partial class dlgEMail_EMail_vo : dlgSizeableTab
{
    protected txtStandard oDCtxtAn;
    protected sleStandard oDCAN;
    protected pshStandard oCCpshAn;
    protected txtStandard oDCtxtBetreff;
    protected sleStandard oDCBETREFF;
    protected txtStandard oDCtxtCC;
    protected sleStandard oDCCC;
    protected pshStandard oCCpshCC;
    protected txtStandard oDCtxtBCC;
    protected sleStandard oDCBCC;
    protected pshStandard oCCpshBCC;
    protected txtStandard oDCtxtEinfuegen;
    protected sleStandard oDCEINFUEGEN;
    protected pshStandard oCCpshEinfuegen;
    protected chkStandard oDCchkHtml;
    protected chkStandard oDCchkZip;
    protected rtfEmail oDCBODY;
    protected txtStandard oDCtxtModus;
    protected txtStandard oDCtxtSize;
    protected VO.ProgressBar oDCbarEmails;
    protected txtStandard oDCtxtEmails;
}
