using XSharp;
using VO;

/// <summary>Controls of the memo dialog: a headline, the text (RichEdit) and OK.</summary>
public partial class dlgMemofield_vo
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgMemofield_vo(params __Usual[] args) : base(args)
	{
		oDCfixFehlerText = new FixedText(this, 100, new Point(8, 8), new Dimension(480, 20), "");
		oDCfixFehlerText.HyperLabel = new HyperLabel(new __Symbol("fixFehlerText"), "", "", "");
		oDCmleText = new RichEdit(this, 101, new Point(8, 32), new Dimension(480, 240));
		oDCmleText.HyperLabel = new HyperLabel(new __Symbol("mleText"), "", "", "");
		oDCmleText.ReadOnly = true;
		oCCpshOK = new PushButton(this, 102, new Point(392, 280), new Dimension(96, 26), "OK");
		oCCpshOK.HyperLabel = new HyperLabel(new __Symbol("pshOK"), "OK", "", "");
		this.Size = new Dimension(504, 344);
	}
}

/// <summary>
/// Shows a long text, mostly an error report (print errors of llDrucken, failed SQL of adoExec): (oOwner, cText
/// [, cUeberschrift, cCaption]). Not modal: Show(3) returns at once.
/// </summary>
public partial class dlgMemoField
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "cText", "cUeberschrift", "cCaption" })]
	public dlgMemoField(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgMemoField", false)
	{
		__Usual cUeberschrift = Dialoghilfe.Argument(args, 2);
		__Usual cCaption = Dialoghilfe.Argument(args, 3);
		oDCmleText.CurrentText = Dialoghilfe.Argument(args, 1).IsString ? Dialoghilfe.Argument(args, 1) : (__Usual)"";
		oDCfixFehlerText.CurrentText = cUeberschrift.IsString ? cUeberschrift : (__Usual)"Es ist ein Fehler aufgetreten:";
		this.Caption = cCaption.IsString ? (string)cCaption : "Fehlermeldung";
	}

}
