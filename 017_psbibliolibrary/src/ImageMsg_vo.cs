/*
 * Holds the image message dialog's controls, a custom bitmap area, a text label and an OK button,
 * whose handler closes the dialog.
 */
using XSharp;
using VO;

#pragma warning disable 219

public partial class ImageMsg_vo : dlgWindow
{
    protected CustomControl oDCcusBmp;

    protected PushButton oCCpshOK;

    protected FixedText oDCfixText;

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshOK([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        // Closes without an explicit result value.
        this.EndDialog();

        return __Usual._NIL;

    }
}
