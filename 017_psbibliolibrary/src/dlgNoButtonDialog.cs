/*
 * Shows a dialog without buttons whose text comes from the second PostInit argument. ExecModal is
 * overridden to return at once, so the dialog is shown with Show and closed with EndDialog, as the
 * connection dialog does while connecting.
 */
using XSharp;
using VO;
using static m;
using static c.Functions;

#pragma warning disable 219

/// <summary>
/// VO 'dialog' like window, usefull as progress indicator
/// </summary>
public partial class dlgNoButtonDialog: dlgWindow
{
    public FixedText oDCfixBeschreibung;// EXPORT oDCfixBeschreibung AS FIXEDTEXT
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override __Usual ExecModal([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
	{
        // No modal loop is run, so a caller of ExecModal does not block here.
        return __Usual._NIL;
	}
    ///<inheritdoc />
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
    public override __Usual PostInit([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
    {
        __Usual oParent = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
        __Usual uExtra = (args == null || args.Length < 2) ? __Usual._NIL : args[1];
        this.oDCfixBeschreibung.SetDrawStyle(16);
        // A missing second argument makes the text NIL.
        this.oDCfixBeschreibung.CurrentText = uExtra;

        return __Usual._NIL;
    }

}
