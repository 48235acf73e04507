/*
 * Places a read-only RichEdit of 480 by 280 at (8, 8) in a 504 by 360 window, with an OK button
 * under its right edge: 392 + 96 = 488 = 8 + 480, and 296 = 8 + 280 + 8. The owner is the first
 * argument, or NIL when none is given.
 */
using XSharp;
using VO;

/// <summary>Textfenster (RichEdit und OK), z. B. für Kurzbeschreibung und Inhaltsangabe der Detailansicht; nicht modal.</summary>
public partial class dlgUmstellung_Duplikate_vo
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgUmstellung_Duplikate_vo(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "dlgUmstellung_Duplikate_vo", false)
	{
		oDCmleText = new RichEdit(this, 100, new Point(8, 8), new Dimension(480, 280));
		oDCmleText.HyperLabel = new HyperLabel(new __Symbol("mleText"), "", "", "");
		oDCmleText.ReadOnly = true;
		oCCpshOK = new PushButton(this, 101, new Point(392, 296), new Dimension(96, 26), "OK");
		oCCpshOK.HyperLabel = new HyperLabel(new __Symbol("pshOK"), "OK", "", "");
		this.Size = new Dimension(504, 360);
	}
}
