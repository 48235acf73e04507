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
		FillTreeViewVariables();
		CreateListViewAutoCorrection();
		FillListViewAutoCorrection();
		CreateListViewLastUsed();
		SetPaneClient(_oTV_Variables, 1);
		SetPaneClient(_oLV_AC, 2);
		SetPaneClient(_oLV_LastUsed, 3);
	}

	// The menu commands and tool bar buttons (RegisterMenuItems): VO calls the method named by the item's HyperLabel.
	private const int PFA_LEFT = 1, PFA_RIGHT = 2, PFA_CENTER = 3;			// paragraph alignment (RTFAlign)
	private const int PFN_BULLET = 1, PFN_ARABIC = 2, PFN_LCLETTER = 3;		// numbering (Enum)
	private const int EM_UNDO = 0x00C7;

	// the same as Strg+F, Strg+K, Strg+U, Strg+N
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Bold(params __Usual[] a) => FontProperty(true, false, false, true, false, false, true);
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Kursiv(params __Usual[] a) => FontProperty(false, true, false, false, true, false, true);
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Underlined(params __Usual[] a) => FontProperty(false, false, true, false, false, true, true);
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Normal(params __Usual[] a) => FontProperty(false, false, false, true, true, true, false);

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Left(params __Usual[] a) => RTFAlign(PFA_LEFT);
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Centered(params __Usual[] a) => RTFAlign(PFA_CENTER);
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Right(params __Usual[] a) => RTFAlign(PFA_RIGHT);
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Blocksatz(params __Usual[] a) => RTFAlign(App.Mail.Functions.PFA_JUSTIFY);

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Enumeration_Bullet(params __Usual[] a) => Enum(PFN_BULLET);
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Enumeration_Number(params __Usual[] a) => Enum(PFN_ARABIC);
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Enumeration_SmallAbc(params __Usual[] a) => Enum(PFN_LCLETTER);

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual UndoAction(params __Usual[] a) => UndoRedo(EM_UNDO);
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Redo(params __Usual[] a) => UndoRedo(App.Mail.Functions.EM_Redo);

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Cut(params __Usual[] a) { _oOwnerControl.Cut(); return RestoreFocus(); }
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Copy(params __Usual[] a) { _oOwnerControl.Copy(); return RestoreFocus(); }
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Paste(params __Usual[] a) { _oOwnerControl.Paste(); return RestoreFocus(); }

	/// <summary>"Texte konfigurieren in Notepad": opens the text blocks' INI file (in the Windows folder, as every INI file without a path) in Notepad.</summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual unsafe __Usual Notepad(params __Usual[] a)
	{
		VOWin32APILibrary.Functions.ShellExecute(Handle(), MapiStrings.OpenVerb, new __Psz("notepad.exe"), new __Psz(App.Mail.Functions.WindowsDirectory() + _cIniFile), default(__Psz), VOWin32APILibrary.Functions.SW_SHOWNORMAL);
		return __Usual._NIL;
	}

	/// <summary>"Auswahl-Steuerelemente ausblenden": the panes (text blocks, autocorrect, last used) go, the tool bar offers to show them again.</summary>
	[ClipperCallingConvention(new string[] { })]
	public override __Usual Minimize(params __Usual[] a)
	{
		HidePane(1); HidePane(2); HidePane(3);
		RT.Send(ToolBar, "hideItem", fe_Minimize);
		RT.Send(ToolBar, "showItem", fe_Maximize);
		return RestoreFocus();
	}

	/// <summary>"Auswahl-Steuerelemente einblenden": the panes come back.</summary>
	[ClipperCallingConvention(new string[] { })]
	public override __Usual Maximize(params __Usual[] a)
	{
		ShowPane(1); ShowPane(2); ShowPane(3);
		RT.Send(ToolBar, "hideItem", fe_Maximize);
		RT.Send(ToolBar, "showItem", fe_Minimize);
		return RestoreFocus();
	}
}
