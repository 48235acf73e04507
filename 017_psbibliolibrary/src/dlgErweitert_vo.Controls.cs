/*
 * Declares the control fields of the dialog base class as protected so that the derived
 * dlgErweitert can reach them; oDClivServer2 is the list view that it fills from the Z3950 table
 * and reads selections from.
 */
using XSharp;
using VO;

public partial class dlgErweitert_vo : DataDialog
{
    protected Z3950ListView oDClivServer3;

    protected PushButton oCCpshAdd;
    protected PushButton oCCpshChange;
    protected PushButton oCCpshDelete;
    protected PushButton oCCpshOK;
    protected PushButton oCCpshAbbrechen;
    protected GroupBox oDCGroupBox1;
    protected FixedText oDCFixedText2;
    protected FixedText oDCfixBeschreibung;
    protected FixedText oDCFixedText4;
    protected livStandard oDClivServer2;
    protected PushButton oCCpshWerkseinstellung;
}
