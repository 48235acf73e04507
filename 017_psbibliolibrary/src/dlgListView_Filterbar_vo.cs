/*
 * Declares the controls of the filtered list dialog: OK and cancel buttons, caption and
 * description texts, the browser and a lookup edit for the filter expression.
 */
using XSharp;
using VO;
using VOWin32APILibrary;

using static brirevex.Functions;
using static XSharp.RT.Functions;
using static XSharp.VO.Functions;
using static XSharp.Core.Functions;
using static c.Functions;

using static m;

#pragma warning disable 219




public partial class dlgListView_Filterbar_vo : dlgWindow
{
    protected PushButton oCCpshOK;

    protected PushButton oCCpshAbbrechen;

    protected FixedText oDCFixedText1;

    protected FixedText oDCfixCaption;

    protected FixedText oDCfixBeschreibung;

    protected psBBrowser oDCbBrowser;

    protected sleLookup oDCsleFilterausdruck;

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oKeyEvent" })]
    public override __Usual KeyDown([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        // The base KeyDown is not called, so the inherited key-down handling does not run for this
        // dialog.
        return __Usual._NIL;

    }

}
