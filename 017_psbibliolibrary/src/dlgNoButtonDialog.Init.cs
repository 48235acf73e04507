using XSharp;
using VO;

/// <summary>Der Hinweisdialog ohne Knöpfe (z. B. "Stelle Verbindung zur Datenbank her..."): ein Text, den PostInit setzt.</summary>
public partial class dlgNoButtonDialog
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra", "lModal" })]
	public dlgNoButtonDialog(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgNoButtonDialog", Dialoghilfe.Argument(args, 2).IsNil ? (__Usual)true : Dialoghilfe.Argument(args, 2))
	{
		oDCfixBeschreibung = new FixedText(this, 100, new Point(16, 16), new Dimension(320, 40), "");
		oDCfixBeschreibung.HyperLabel = new HyperLabel(new __Symbol("fixBeschreibung"), "", "", "");
		this.Size = new Dimension(360, 90);
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

}
