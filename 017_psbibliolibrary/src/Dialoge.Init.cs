/*
 * Builds the controls of several small dialogs and of one tab page of the medium card. Each
 * constructor reads its Clipper-style arguments by position through Dialoghilfe.Argument, so any
 * argument not passed arrives as NIL rather than throwing. It then creates every control with a
 * consecutive id from 100 and gives each one a HyperLabel whose symbol repeats the control's name.
 * Controls sit on a plain grid of 320-wide cells at x 8 and x 338, and the grid moves down 28
 * pixels after each pair. The constructor calls PostInit last, so every field it might use is
 * already assigned when it runs.
 */
using XSharp;
using static XSharp.RT.Functions;

// Constructors (VO "Init") of small dialogs of 017: each creates the controls its methods use and calls PostInit(oParent, uExtra).

public partial class dlgNewHyperlink_vo
{
	/// <summary>
	/// The attribute names the positional args oParent and uExtra. args[0] is the owner passed to
	/// the base constructor together with the resource name "dlgNewHyperlink_vo" and true. args[1]
	/// goes only to PostInit.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public dlgNewHyperlink_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgNewHyperlink_vo", true)
	{
		// The first row holds sleHyperlink at (8,8) and the SelectFile button at (338,8). Ids run
		// from 100 to 109 in creation order.
		oDCsleHyperlink = new sleSelnovio(this, 100, new VO.Point(8, 8), new VO.Dimension(320, 24));
		oDCsleHyperlink.HyperLabel = new VO.HyperLabel(new __Symbol("sleHyperlink"), "sleHyperlink", "", "");
		// For push buttons the HyperLabel caption repeats the button text, here SelectFile.
		oCCpshSelectFile = new VO.PushButton(this, 101, new VO.Point(338, 8), new VO.Dimension(320, 24), "SelectFile");
		oCCpshSelectFile.HyperLabel = new VO.HyperLabel(new __Symbol("pshSelectFile"), "SelectFile", "", "");
		// The second row starts 28 pixels lower, at y 36. The same step repeats down to the fifth
		// row at y 120.
		oDCsleBeschreibung = new sleSelnovio(this, 102, new VO.Point(8, 36), new VO.Dimension(320, 24));
		oDCsleBeschreibung.HyperLabel = new VO.HyperLabel(new __Symbol("sleBeschreibung"), "sleBeschreibung", "", "");
		oCCpshOK = new VO.PushButton(this, 103, new VO.Point(338, 36), new VO.Dimension(320, 24), "OK");
		oCCpshOK.HyperLabel = new VO.HyperLabel(new __Symbol("pshOK"), "OK", "", "");
		oCCpshAbbrechen = new VO.PushButton(this, 104, new VO.Point(8, 64), new VO.Dimension(320, 24), "Abbrechen");
		oCCpshAbbrechen.HyperLabel = new VO.HyperLabel(new __Symbol("pshAbbrechen"), "Abbrechen", "", "");
		// The fixed texts are created with empty text and an empty HyperLabel caption. Anything
		// they show has to be set after construction.
		oDCfixCaption = new VO.FixedText(this, 105, new VO.Point(338, 64), new VO.Dimension(320, 24), "");
		oDCfixCaption.HyperLabel = new VO.HyperLabel(new __Symbol("fixCaption"), "", "", "");
		oDCfixBeschreibung = new VO.FixedText(this, 106, new VO.Point(8, 92), new VO.Dimension(320, 24), "");
		oDCfixBeschreibung.HyperLabel = new VO.HyperLabel(new __Symbol("fixBeschreibung"), "", "", "");
		oDCFixedText3 = new VO.FixedText(this, 107, new VO.Point(338, 92), new VO.Dimension(320, 24), "");
		oDCFixedText3.HyperLabel = new VO.HyperLabel(new __Symbol("FixedText3"), "", "", "");
		oDCFixedText4 = new VO.FixedText(this, 108, new VO.Point(8, 120), new VO.Dimension(320, 24), "");
		oDCFixedText4.HyperLabel = new VO.HyperLabel(new __Symbol("FixedText4"), "", "", "");
		oDCFixedText5 = new VO.FixedText(this, 109, new VO.Point(338, 120), new VO.Dimension(320, 24), "");
		oDCFixedText5.HyperLabel = new VO.HyperLabel(new __Symbol("FixedText5"), "", "", "");
		// This runs after all ten controls exist. With fewer than two arguments, oParent and
		// uExtra reach PostInit as NIL.
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

}

// Hyperlinks page of the medium card (dtaMedien.oTPTABLINKS_VO): its list and buttons; PostInit gives the card a dbHyperlinks.
public partial class TABLINKS_VO
{
	/// <summary>
	/// This page takes only the owner. The inline check does what Dialoghilfe.Argument does for
	/// index 0, and the base gets nothing else.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner" })]
	public TABLINKS_VO(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL)
	{
		// The group box at (8,8), 420x220, frames the list view at (16,28), 300x190, which ends at
		// x 316 and y 218, inside the box.
		oDCGroupBox1 = new VO.GroupBox(this, 100, new VO.Point(8, 8), new VO.Dimension(420, 220), "Hyperlinks");
		oDClivHyperlinks = new VO.ListView(this, 101, new VO.Point(16, 28), new VO.Dimension(300, 190));
		oDClivHyperlinks.HyperLabel = new VO.HyperLabel(new __Symbol("livHyperlinks"), "", "", "");
		// The three buttons share x 324, just right of the list, and stand 28 pixels apart at y
		// 28, 56 and 84.
		oCCpshNewHyperlink = new VO.PushButton(this, 102, new VO.Point(324, 28), new VO.Dimension(96, 24), "Neu");
		oCCpshNewHyperlink.HyperLabel = new VO.HyperLabel(new __Symbol("pshNewHyperlink"), "Neu", "", "");
		oCCpshBearbeiteLink = new VO.PushButton(this, 103, new VO.Point(324, 56), new VO.Dimension(96, 24), "Bearbeiten");
		oCCpshBearbeiteLink.HyperLabel = new VO.HyperLabel(new __Symbol("pshBearbeiteLink"), "Bearbeiten", "", "");
		oCCpshDeleteHyperlink = new VO.PushButton(this, 104, new VO.Point(324, 84), new VO.Dimension(96, 24), "Löschen");
		oCCpshDeleteHyperlink.HyperLabel = new VO.HyperLabel(new __Symbol("pshDeleteHyperlink"), "Löschen", "", "");
		// PostInit is called here without arguments, after the list and all three buttons exist.
		this.PostInit();
	}
}

public partial class dlgSchutzengel
{
	/// <summary>
	/// The attribute names the args oParent and uExtra. The owner and true go to the base together
	/// with the resource name "dlgSchutzengel".
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public dlgSchutzengel(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgSchutzengel", true)
	{
		oCCpshOK = new VO.PushButton(this, 100, new VO.Point(8, 8), new VO.Dimension(320, 24), "OK");
		oCCpshOK.HyperLabel = new VO.HyperLabel(new __Symbol("pshOK"), "OK", "", "");
		oCCpshExtend = new VO.PushButton(this, 101, new VO.Point(338, 8), new VO.Dimension(320, 24), "Extend");
		oCCpshExtend.HyperLabel = new VO.HyperLabel(new __Symbol("pshExtend"), "Extend", "", "");
		oDCfixWhiteSpace = new VO.FixedText(this, 102, new VO.Point(8, 36), new VO.Dimension(320, 24), "");
		oDCfixWhiteSpace.HyperLabel = new VO.HyperLabel(new __Symbol("fixWhiteSpace"), "", "", "");
		oDCfixBeschreibung = new VO.FixedText(this, 103, new VO.Point(338, 36), new VO.Dimension(320, 24), "");
		oDCfixBeschreibung.HyperLabel = new VO.HyperLabel(new __Symbol("fixBeschreibung"), "", "", "");
		oDCfixCaption = new VO.FixedText(this, 104, new VO.Point(8, 64), new VO.Dimension(320, 24), "");
		oDCfixCaption.HyperLabel = new VO.HyperLabel(new __Symbol("fixCaption"), "", "", "");
		oDCFixedBitmap2 = new VO.FixedBitmap(this, 105, new VO.Point(338, 64), new VO.Dimension(320, 24));
		oDCFixedBitmap2.HyperLabel = new VO.HyperLabel(new __Symbol("FixedBitmap2"), "FixedBitmap2", "", "");
		// mleDetails is 120 high, so it spans y 92 to 212 in the left column. pshSendToBelbevel
		// sits beside it in the right column.
		oDCmleDetails = new VO.MultiLineEdit(this, 106, new VO.Point(8, 92), new VO.Dimension(320, 120));
		oDCmleDetails.HyperLabel = new VO.HyperLabel(new __Symbol("mleDetails"), "mleDetails", "", "");
		oCCpshSendToBelbevel = new VO.PushButton(this, 107, new VO.Point(338, 92), new VO.Dimension(320, 24), "SendToBelbevel");
		oCCpshSendToBelbevel.HyperLabel = new VO.HyperLabel(new __Symbol("pshSendToBelbevel"), "SendToBelbevel", "", "");
		// This runs after all eight controls exist. Missing arguments arrive as NIL.
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

}

public partial class dlgFehlerAnBelbevelSenden
{
	/// <summary>
	/// Ids 102 to 106 repeat the names and positions used in dlgSchutzengel. Only the buttons at
	/// 100 and 101 and the controls from 107 on differ.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public dlgFehlerAnBelbevelSenden(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgFehlerAnBelbevelSenden", true)
	{
		oCCpshSenden = new VO.PushButton(this, 100, new VO.Point(8, 8), new VO.Dimension(320, 24), "Senden");
		oCCpshSenden.HyperLabel = new VO.HyperLabel(new __Symbol("pshSenden"), "Senden", "", "");
		oCCpshAbbruch = new VO.PushButton(this, 101, new VO.Point(338, 8), new VO.Dimension(320, 24), "Abbruch");
		oCCpshAbbruch.HyperLabel = new VO.HyperLabel(new __Symbol("pshAbbruch"), "Abbruch", "", "");
		oDCfixWhiteSpace = new VO.FixedText(this, 102, new VO.Point(8, 36), new VO.Dimension(320, 24), "");
		oDCfixWhiteSpace.HyperLabel = new VO.HyperLabel(new __Symbol("fixWhiteSpace"), "", "", "");
		oDCfixBeschreibung = new VO.FixedText(this, 103, new VO.Point(338, 36), new VO.Dimension(320, 24), "");
		oDCfixBeschreibung.HyperLabel = new VO.HyperLabel(new __Symbol("fixBeschreibung"), "", "", "");
		oDCfixCaption = new VO.FixedText(this, 104, new VO.Point(8, 64), new VO.Dimension(320, 24), "");
		oDCfixCaption.HyperLabel = new VO.HyperLabel(new __Symbol("fixCaption"), "", "", "");
		oDCFixedBitmap2 = new VO.FixedBitmap(this, 105, new VO.Point(338, 64), new VO.Dimension(320, 24));
		oDCFixedBitmap2.HyperLabel = new VO.HyperLabel(new __Symbol("FixedBitmap2"), "FixedBitmap2", "", "");
		oDCmleDetails = new VO.MultiLineEdit(this, 106, new VO.Point(8, 92), new VO.Dimension(320, 120));
		oDCmleDetails.HyperLabel = new VO.HyperLabel(new __Symbol("mleDetails"), "mleDetails", "", "");
		// sleEmail is a plain VO.SingleLineEdit, not the sleSelnovio used by dlgNewHyperlink_vo.
		oDCsleEmail = new VO.SingleLineEdit(this, 107, new VO.Point(338, 92), new VO.Dimension(320, 24));
		oDCsleEmail.HyperLabel = new VO.HyperLabel(new __Symbol("sleEmail"), "sleEmail", "", "");
		oDCfixMail = new VO.FixedText(this, 108, new VO.Point(8, 120), new VO.Dimension(320, 24), "");
		oDCfixMail.HyperLabel = new VO.HyperLabel(new __Symbol("fixMail"), "", "", "");
		oDCFixMail2 = new VO.FixedText(this, 109, new VO.Point(338, 120), new VO.Dimension(320, 24), "");
		oDCFixMail2.HyperLabel = new VO.HyperLabel(new __Symbol("FixMail2"), "", "", "");
		// PostInit runs after the mail controls exist and gets the owner and uExtra.
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

}

public partial class dlgMedienDownload_vo
{
	/// <summary>
	/// Unlike the other dialogs here, the base gets false as its third argument.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public dlgMedienDownload_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgMedienDownload_vo", false)
	{
		// The caption is set before any control is created.
		this.Caption = "Mediendaten werden geladen...";
		// The field is named oDC_fixFeedback, with an underscore, while its HyperLabel symbol is
		// fixFeedback.
		oDC_fixFeedback = new VO.FixedText(this, 100, new VO.Point(8, 8), new VO.Dimension(320, 24), "");
		oDC_fixFeedback.HyperLabel = new VO.HyperLabel(new __Symbol("fixFeedback"), "", "", "");
		oCCpshAbbrechen = new VO.PushButton(this, 101, new VO.Point(338, 8), new VO.Dimension(320, 24), "Abbrechen");
		oCCpshAbbrechen.HyperLabel = new VO.HyperLabel(new __Symbol("pshAbbrechen"), "Abbrechen", "", "");
		oDCfixFeedback1 = new VO.FixedText(this, 102, new VO.Point(8, 36), new VO.Dimension(320, 24), "");
		oDCfixFeedback1.HyperLabel = new VO.HyperLabel(new __Symbol("fixFeedback1"), "", "", "");
		oDCFixedBitmap1 = new VO.FixedBitmap(this, 103, new VO.Point(338, 36), new VO.Dimension(320, 24));
		oDCFixedBitmap1.HyperLabel = new VO.HyperLabel(new __Symbol("FixedBitmap1"), "FixedBitmap1", "", "");
		// This runs after all four controls exist and passes the owner and uExtra.
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

}

public partial class dlgWiederherstellenSelect_vo
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public dlgWiederherstellenSelect_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgWiederherstellenSelect_vo", true)
	{
		// The list box is 120 high, unlike the 24-high cells around it. Its field name
		// oDC_libSicherungen keeps the underscore, and its symbol libSicherungen does not.
		oDC_libSicherungen = new VO.ListBox(this, 100, new VO.Point(8, 8), new VO.Dimension(320, 120));
		oDC_libSicherungen.HyperLabel = new VO.HyperLabel(new __Symbol("libSicherungen"), "libSicherungen", "", "");
		oCCpshOK = new VO.PushButton(this, 101, new VO.Point(338, 8), new VO.Dimension(320, 24), "OK");
		oCCpshOK.HyperLabel = new VO.HyperLabel(new __Symbol("pshOK"), "OK", "", "");
		oCCpshAbbrechen = new VO.PushButton(this, 102, new VO.Point(8, 36), new VO.Dimension(320, 24), "Abbrechen");
		oCCpshAbbrechen.HyperLabel = new VO.HyperLabel(new __Symbol("pshAbbrechen"), "Abbrechen", "", "");
		oDCFixedText1 = new VO.FixedText(this, 103, new VO.Point(338, 36), new VO.Dimension(320, 24), "");
		oDCFixedText1.HyperLabel = new VO.HyperLabel(new __Symbol("FixedText1"), "", "", "");
		// This runs after the list and its three companions exist.
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

}

public partial class ImageMsg_vo
{
	/// <summary>
	/// Five positional args are named here. This constructor reads only the first four: the owner,
	/// uExtra, the text and the title.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra", "cText", "cTitle", "cBitmap" })]
	public ImageMsg_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "ImageMsg_vo", true)
	{
		oDCcusBmp = new VO.CustomControl(this, 100, new VO.Point(8, 8), new VO.Dimension(320, 24));
		oDCcusBmp.HyperLabel = new VO.HyperLabel(new __Symbol("cusBmp"), "cusBmp", "", "");
		oCCpshOK = new VO.PushButton(this, 101, new VO.Point(338, 8), new VO.Dimension(320, 24), "OK");
		oCCpshOK.HyperLabel = new VO.HyperLabel(new __Symbol("pshOK"), "OK", "", "");
		oDCfixText = new VO.FixedText(this, 102, new VO.Point(8, 36), new VO.Dimension(320, 24), "");
		oDCfixText.HyperLabel = new VO.HyperLabel(new __Symbol("fixText"), "", "", "");
		// The text and the title are applied only when they are strings. NIL or a number leaves
		// the fixed text empty and the caption as the base left it.
		if (IsString(Dialoghilfe.Argument(args, 2))) oDCfixText.CurrentText = (string)Dialoghilfe.Argument(args, 2);
		if (IsString(Dialoghilfe.Argument(args, 3))) this.Caption = (string)Dialoghilfe.Argument(args, 3);
		// PostInit receives only the owner and uExtra, after text and caption are set.
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

}

public partial class ImageMsg
{
	/// <summary>
	/// The whole args array is passed on unchanged, so each position keeps the meaning named in the
	/// attribute.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra", "cText", "cTitle", "cBitmap" })]
	public ImageMsg(params __Usual[] args) : base(args)
	{
	}
}
