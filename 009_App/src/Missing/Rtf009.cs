// The constructors and the missing methods of 009's rich-text pieces (L19): rtfStandard (F12 zoom: Stretch/Reset), NewRTF (the
// editor with autocorrect; RTFChangeFont), winRichEdit (its toolbar window with text blocks, variables and autocorrect from
// belvevik.ini), TextBoxEx (a message box that keeps the owner's "always on top").
using XSharp;
using XSharp.Internal;
using VO;
using RT = XSharp.RT.Functions;

public partial class rtfStandard
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public rtfStandard(params __Usual[] args) : base(args)
	{
		_oSize = (Dimension)__Usual.ToObject(Size);
		_oPoint = (Point)__Usual.ToObject(Origin);
	}

	/// <summary>F12: the editor fills its owner's canvas (6 pixels margin), the other controls are hidden.</summary>
	public virtual __Usual Stretch(params __Usual[] args)
	{
		_oSize = (Dimension)__Usual.ToObject(Size);
		_oPoint = (Point)__Usual.ToObject(Origin);
		HideAllControls();
		object oCanvas = __Usual.ToObject(RT.IVarGet(__Usual.ToObject(Owner), "canvasArea"));
		Size = new Dimension(RT.IVarGet(oCanvas, "width") - 12, RT.IVarGet(oCanvas, "height") - 15);
		Origin = new Point(6, 6);
		return __Usual._NIL;
	}

	/// <summary>F12 again: size and place back, the other controls shown again.</summary>
	public virtual __Usual Reset(params __Usual[] args)
	{
		Size = _oSize;
		Origin = _oPoint;
		ShowAllControls(true);
		return __Usual._NIL;
	}
}

public partial class NewRTF
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public NewRTF(params __Usual[] args) : base(args)
	{
		_cACCurText = "";
	}

	/// <summary>Strg+S or "Schriftart wählen...": the font chosen in the font dialog becomes the editor's font; FALSE when cancelled.</summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual RTFChangeFont(params __Usual[] args)
	{
		var oDlg = new StandardFontDialog(Owner);
		if (!(bool)oDlg.Show())
		{
			return false;
		}
		Font(oDlg.Font);
		return true;
	}
}

public partial class winRichEdit
{
	/// <summary>The toolbar window of an editor (oOwnerControl): menu and tool bar, the tree of text blocks (and the group mail's
	/// variables for a mail editor), the autocorrect list and the list of last used items, all from belvevik.ini.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "oOwnerControl" })]
	public winRichEdit(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, true, true)
	{
		_oOwnerControl = __Usual.ToObject(args != null && args.Length > 1 ? args[1] : __Usual._NIL) as NewRTF;
		_cIniFile = "belvevik.ini";
		_lVariablen = _oOwnerControl is rtfEmail;
		Caption = "Textbausteine";
		CreateToolbar();
		FillTreeViewIniItems();
		CreateListViewAutoCorrection();
		FillListViewAutoCorrection();
		CreateListViewLastUsed();
		SetPaneClient(_oTV_Variables, 1);
		SetPaneClient(_oLV_AC, 2);
		SetPaneClient(_oLV_LastUsed, 3);
	}
}
