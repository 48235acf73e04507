/*
 * Declares the controls of a message dialog: a multi-line text field exposed read-only through
 * oDCmleText, an OK button and a fixed text.
 */
using System.Windows.Forms;
using XSharp;

public partial class dlgNLeihverkehrMessage_vo : dlgWindow
{
    protected VO.MultiLineEdit _oDCmleText;
    protected VO.PushButton oCCpshOK;
    protected VO.FixedText oDCFixedText1;

    public virtual __Usual oDCmleText
    {
        get { return _oDCmleText; }
    }
}
