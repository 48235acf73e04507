using XSharp;
using VO;

public partial class dlgProgress_vo : dlgWindow
{
    // {++ PUBLIC, PROTECTED Instance Variables
    protected FixedText oDCtxtAVI;
    protected FixedText oDCtxtFeedback;
    protected FixedText oDCtxtPercent;
    protected ProgressBar oDCbarFeedback;
    protected PushButton oCCpshCancel;
    // --> {++ PUBLIC, PROTECTED Instance Variables

    // {++ ACCESS/ASSIGN - oCCpshCancel
    public virtual __Usual getOCCpshCancel
    {
        get
        {
            return oCCpshCancel;
        }
    }
    // -->
}
