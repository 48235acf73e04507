// Stand-in for the VO GUI control classes (Control, TextControl, edits, FixedText, buttons, GroupBox, progress bar, pictures, custom controls, data browser).
using System;
using System.Collections.Generic;
using System.Globalization;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;

namespace VO
{
	/// <summary>Which VO hook a control's notification reaches.</summary>
	internal enum NotifyKind { None, Click, EditChange, EditFocus, ListSelect, ListClick, ItemChanged, ColumnClick, ListKey, ListDoubleClick, TreeSelect, TreeKey, TreeDoubleClick, TabSelect, DateChange }

	public partial class ControlEvent
	{
		internal NotifyKind __Notify;

		internal static ControlEvent For(Control c, NotifyKind n, object item = null)
		{
			ControlEvent e = item == null ? new ControlEvent(c) : new ListViewItemEvent(c, G.U(item));
			e.uMsg = n == NotifyKind.Click || n == NotifyKind.EditChange || n == NotifyKind.ListSelect || n == NotifyKind.ListClick || n == NotifyKind.EditFocus ? __GuiObject.WM_COMMAND : __GuiObject.WM_NOTIFY;
			e.__Notify = n;
			return e;
		}
	}

	/// <summary>A control on a window: keeps its text, value, state and its link to a data server field.</summary>
	public unsafe class Control : __GuiObject
	{
		protected int nControlID;
		protected int nStyle;
		protected string cText = "";
		protected __Usual uValue;
		protected bool lReadOnly, lChanged, lValueChanged, lDataAware = true;
		protected FieldSpec oFieldSpec;
		protected __Usual oServer;
		protected bool lBaseServer;
		protected int siDataField;
		protected __Symbol symDataField;
		protected Codeblock cbGetSetBlock;
		protected __Usual uGetSetOwner;
		protected HyperLabel oHlStatus;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cRegClass", "kStyle", "lDataAware" })]
		public Control(params __Usual[] args)
		{
			oParent = G.Obj(args, 0);
			__Usual id = G.Arg(args, 1);
			if (G.IsNum(id)) nControlID = G.Int(id); else __SetId(id);
			if (G.Obj(args, 2) is Point p) { nOrgX = (int)p.X; nOrgY = (int)p.Y; }
			if (G.Obj(args, 3) is Dimension d) { nWidth = (int)d.Width; nHeight = (int)d.Height; }
			__Usual a4 = G.Arg(args, 4);
			if (a4.IsString) __InitText(G.Str(a4));
			else if (G.IsNum(a4)) nStyle = G.Int(a4);
			if (G.IsNum(G.Arg(args, 5))) nStyle |= G.Int(G.Arg(args, 5));
			lVisible = true;
			if (oParent is Window w) w.__AddControl(this);
		}

		protected virtual void __InitText(string c) { cCaption = c; cText = c; uValue = c; }

		/// <summary>The window text of a control is its text.</summary>
		internal override string __WindowText { get => cText; set => cText = value ?? ""; }

		public virtual __Usual ControlID => nControlID;
		public virtual __Usual TextValue
		{
			get => cText;
			set { cText = G.Str(value); uValue = __TextToValue(cText); lChanged = true; lValueChanged = true; }
		}
		/// <summary>As VO, a value the program assigns is written to the linked server like a typed one (lChanged); __Value is not.</summary>
		public virtual __Usual Value
		{
			get => uValue;
			set { uValue = value; cText = __ValueToText(value); lChanged = true; lValueChanged = true; }
		}
		public virtual __Usual __Value { get => uValue; set { uValue = value; cText = __ValueToText(value); } }
		public virtual __Usual ReadOnly { get => lReadOnly; set => lReadOnly = G.Logic(value); }
		public virtual __Usual Modified { get => lChanged; set => lChanged = G.Logic(value); }
		public virtual __Usual ValueChanged { get => lValueChanged; set => lValueChanged = G.Logic(value); }
		public virtual __Usual FieldSpec { get => G.U(oFieldSpec); set => oFieldSpec = G.Obj(value) as FieldSpec; }
		public virtual __Usual Server => oServer.IsNil ? G.U(oAttachedServer) : oServer;
		public virtual __Usual Status { get => G.U(oHlStatus); set => oHlStatus = G.Obj(value) as HyperLabel; }
		public virtual __Usual Style => nStyle;
		public virtual __Usual IsReadOnly => lReadOnly;
		/// <summary>As IsWindowVisible: FALSE when hidden, and for a control on a data window's form while the window shows its
		/// browse view (VO hides the form surface; the browser and the window's tool and status bar stay).</summary>
		public override __Usual IsVisible(params __Usual[] args) => (bool)base.IsVisible(args) && !(oParent is DataWindow dw && dw.__BrowseView && !(this is ToolBar) && !(this is StatusBar));

		/// <summary>Turns typed text into the value (by the FieldSpec's type when there is one).</summary>
		protected virtual __Usual __TextToValue(string c)
		{
			if (oFieldSpec is FieldSpec fs)
			{
				switch (fs.ValType)
				{
					case "N": return G.Num(c);
					case "L": return c.Trim().ToUpperInvariant().StartsWith("T") || c.Trim().ToUpperInvariant().StartsWith("J") || c.Trim().ToUpperInvariant() == "Y";
					case "D": return RT.CToD(c);
				}
			}
			return c;
		}

		protected virtual string __ValueToText(__Usual u)
		{
			if (u.IsNil) return "";
			if (u.IsString) return (string)u;
			if (u.IsDate) return RT.DToC((__Date)u);
			if (u.IsLogic) return (bool)u ? "T" : "F";
			if (u.IsLong || u.IsFloat) return RT.AsString(u).Trim();
			return u.ToString();
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual __Update(params __Usual[] args) { uValue = __TextToValue(cText); return __Usual._NIL; }

		/// <summary>The server and field the control is linked to (null when it is not).</summary>
		internal object __LinkedServer => oServer.IsObject ? __Usual.ToObject(oServer) : null;
		internal __Symbol __Field => symDataField.ToString().Length > 0 ? symDataField : symName;

		/// <summary>Writes a changed value to the linked server field.</summary>
		public virtual bool __Gather()
		{
			if (!lChanged) return true;
			if (oServer.IsObject) RT.Send(oServer, "FIELDPUT", symDataField.ToString().Length > 0 ? (__Usual)symDataField : (__Usual)symName, uValue);
			else if (cbGetSetBlock != null) { if (uGetSetOwner.IsNil) RT.Eval(cbGetSetBlock, uValue); else RT.Eval(cbGetSetBlock, uGetSetOwner, uValue); }
			lChanged = false;
			return true;
		}

		/// <summary>Reads the linked server field.</summary>
		public virtual Control __Scatter()
		{
			if (oServer.IsObject)
			{
				try { __Usual u = RT.Send(oServer, "FIELDGET", symDataField.ToString().Length > 0 ? (__Usual)symDataField : (__Usual)symName); __Value = u.IsString ? (__Usual)((string)u).TrimEnd() : u; } catch (Exception) { }
				lChanged = false;
			}
			return this;
		}

		public virtual Control __Unlink(__Usual oDataServer)
		{
			oServer = __Usual._NIL;
			return this;
		}

		[ClipperCallingConvention(new string[] { "oDataServer", "nFieldNo" })]
		public virtual __Usual LinkDF(params __Usual[] args)
		{
			oServer = G.Arg(args, 0);
			if (G.IsNum(G.Arg(args, 1))) { lBaseServer = true; siDataField = G.Int(G.Arg(args, 1)); symDataField = G.Sym(RT.Send(oServer, "FieldName", siDataField)); }
			__Scatter();
			return true;
		}

		/// <summary>Links the control to the server when the server has a field of the control's name.</summary>
		internal void __LinkTo(object server)
		{
			if (server == null || !lDataAware || symName.ToString().Length == 0) return;
			try
			{
				if (G.Int(RT.Send(server, "FieldPos", symName)) > 0) { oServer = new __Usual(server); symDataField = symName; __Scatter(); }
			}
			catch (Exception) { }
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual ValidateControl(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual PerformValidations(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "oFieldSpec" })]
		public virtual __Usual SetFieldSpec(params __Usual[] args) { oFieldSpec = G.Obj(args, 0) as FieldSpec; return true; }

		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public virtual __Usual Activate(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public virtual __Usual ControlNotify(params __Usual[] args) => __Usual._NIL;

		/// <summary>Sends a notification of this control to its owner window through the owner's Dispatch.</summary>
		internal void __Raise(NotifyKind n, object item = null)
		{
			ControlEvent e = ControlEvent.For(this, n, item);
			if (oParent is Window w) w.Dispatch(new __Usual(e));
			else if (oParent is __GuiObject g) g.Dispatch(new __Usual(e));
		}

		// ---- console: what the screen shows and what the user may do
		internal virtual string __ScreenValue => cText;
		internal virtual IEnumerable<string> __ScreenRows() { yield break; }
		internal virtual bool __UserSet(string c)
		{
			TextValue = c;
			__Raise(NotifyKind.EditChange);
			return true;
		}
		internal virtual bool __UserPick(string c) => false;
		internal virtual bool __UserClick() { __Raise(NotifyKind.Click); return true; }
		internal virtual bool __UserCheck(bool on) => false;
		internal virtual bool __UserCheck(string c, bool on) => __UserCheck(on);
		/// <summary>The context menus the console's menu command looks in while this control has the focus.</summary>
		internal virtual IEnumerable<Menu> __ContextMenus() { if (G.Obj(uContextMenu) is Menu m) yield return m; }
	}

	/// <summary>A control with a text.</summary>
	public class TextControl : Control
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cRegClass", "kStyle", "lDataAware" })]
		public TextControl(params __Usual[] args) : base(args) { }

		public virtual __Usual CurrentText { get => cText; set { cText = G.Str(value); uValue = __TextToValue(cText); } }
		public virtual __Usual TextLimit { get; set; }

		[ClipperCallingConvention(new string[] { "kDrawStyle", "lEnable" })]
		public virtual __Usual SetDrawStyle(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "kStyle", "lEnable" })]
		public virtual __Usual SetStandardStyle(params __Usual[] args) => true;
	}

	/// <summary>A static text.</summary>
	public class FixedText : TextControl
	{
		public bool lUseDrawText;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "lDataAware" })]
		public FixedText(params __Usual[] args) : base(args) { lDataAware = G.Logic(G.Arg(args, 5), true); }	// as VO: data aware unless told not

		public override __Usual Caption { get => cText; set { cCaption = G.Str(value); cText = cCaption; uValue = cText; } }
		internal override bool __UserSet(string c) => false;
	}

	/// <summary>A group frame with a caption.</summary>
	public class GroupBox : TextControl
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "kStyle" })]
		public GroupBox(params __Usual[] args) : base(args) { lDataAware = false; }

		internal override bool __UserSet(string c) => false;
	}

	/// <summary>An editable text.</summary>
	public class Edit : TextControl
	{
		protected int nSelStart, nSelEnd;
		protected string cUndo = "";
		protected bool lTyping;	// characters typed since the last undo step (paste, undo, caret moved): one undo step, as in a Windows edit

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public Edit(params __Usual[] args) : base(args) { }

		public virtual __Usual Selection
		{
			get => new Selection(nSelStart, nSelEnd);
			set { if (G.Obj(value) is Selection s) { nSelStart = (int)s.Start; nSelEnd = (int)s.Finish; lTyping = false; } }
		}
		public virtual __Usual SelectedText => nSelEnd > nSelStart && nSelStart < cText.Length ? cText.Substring(nSelStart, Math.Min(nSelEnd, cText.Length) - nSelStart) : "";
		public virtual __Usual __CurPos { get => nSelEnd; set { nSelStart = nSelEnd = G.Int(value); } }
		public virtual __Usual Length => cText.Length;

		/// <summary>Typed text: the caret stands after it.</summary>
		internal override bool __UserSet(string c)
		{
			TextValue = c;
			nSelStart = nSelEnd = cText.Length;
			__Raise(NotifyKind.EditChange);
			return true;
		}

		/// <summary>A typed character (a WM_CHAR the control's Dispatch left to the edit): it replaces the selection at the caret, the caret follows it, the owner hears EditChange.</summary>
		internal void __TypeChar(char ch)
		{
			if (!lTyping) { __UndoStep(); lTyping = true; }
			int s = Math.Min(nSelStart, cText.Length), e = Math.Min(Math.Max(nSelEnd, s), cText.Length);
			TextValue = cText.Substring(0, s) + ch + cText.Substring(e);
			nSelStart = nSelEnd = s + 1;
			__Raise(NotifyKind.EditChange);
		}

		[ClipperCallingConvention(new string[] { "cNewString" })]
		public virtual __Usual Paste(params __Usual[] args)
		{
			string ins = args != null && args.Length > 0 ? G.Str(args[0]) : Clipboard.__Text;
			int s = Math.Min(nSelStart, cText.Length), e = Math.Min(Math.Max(nSelEnd, s), cText.Length);
			__UndoStep();
			TextValue = cText.Substring(0, s) + ins + cText.Substring(e);
			nSelStart = nSelEnd = s + ins.Length;
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Cut(params __Usual[] args) { Copy(); return Clear(); }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Copy(params __Usual[] args) { Clipboard.__Text = G.Str(SelectedText); return true; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Clear(params __Usual[] args) => Paste("");

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Undo(params __Usual[] args) { string c = cUndo; cUndo = cText; lTyping = false; TextValue = c; return true; }

		/// <summary>Begins an undo step: Undo brings back the text as it is now.</summary>
		protected virtual void __UndoStep() { cUndo = cText; lTyping = false; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual SelectAll(params __Usual[] args) { nSelStart = 0; nSelEnd = cText.Length; return true; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual SelectNone(params __Usual[] args) { nSelStart = nSelEnd = 0; return true; }
	}

	/// <summary>A one-line edit with an optional picture.</summary>
	public class SingleLineEdit : Edit
	{
		protected __Usual uPicture;
		protected bool lOverWrite, lAutoFocusChange;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public SingleLineEdit(params __Usual[] args) : base(args) { }

		public virtual __Usual Picture { get => uPicture; set => uPicture = value; }
		public virtual __Usual OverWrite { get => lOverWrite; set => lOverWrite = G.Logic(value); }
		public virtual __Usual AutoFocusChange { get => lAutoFocusChange; set => lAutoFocusChange = G.Logic(value); }
		public virtual __Usual FocusSelect { get; set; }
	}

	/// <summary>A multi-line edit.</summary>
	public class MultiLineEdit : Edit
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public MultiLineEdit(params __Usual[] args) : base(args) { }

		public virtual __Usual LineCount => cText.Split('\n').Length;
	}

	/// <summary>A rich-text edit: the text is kept as it is given (RTF or plain). As in VO, Font works on the selection (the rich edit's
	/// character format, EM_GETCHARFORMAT/EM_SETCHARFORMAT SCF_SELECTION): each character keeps its font; a font set on an empty
	/// selection is the one the next typed text takes there; new text takes the font of the character before.</summary>
	public class RichEdit : MultiLineEdit
	{
		protected readonly List<Font> aCharFonts = new List<Font>();	// per character; null: the default font
		protected string cFormatted = "";								// the text aCharFonts belongs to
		protected Font oInsertFont;										// set on the empty selection at nInsertAt
		protected int nInsertAt = -1;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public RichEdit(params __Usual[] args) : base(args) { }

		/// <summary>Without a font: (a copy of) the font of the selection; with one: it becomes the selection's font.</summary>
		[ClipperCallingConvention(new string[] { "oFont", "lRescale" })]
		public override __Usual Font(params __Usual[] args)
		{
			__SyncFormats();
			int s = Math.Min(nSelStart, cText.Length), e = Math.Min(Math.Max(nSelEnd, s), cText.Length);
			if (args != null && args.Length > 0 && G.Obj(args[0]) is Font f)
			{
				if (e > s) { for (int i = s; i < e; i++) aCharFonts[i] = __CopyFont(f); }
				else { oInsertFont = __CopyFont(f); nInsertAt = s; }
				return f;
			}
			Font cur = e > s ? aCharFonts[s] : oInsertFont != null && nInsertAt == s ? oInsertFont : s > 0 ? aCharFonts[s - 1] : aCharFonts.Count > 0 ? aCharFonts[0] : null;
			return __CopyFont(cur ?? __DefaultFont);
		}

		/// <summary>The control's font, else the dialog's.</summary>
		protected Font __DefaultFont => (oFont as Font) ?? new Font(0, 8, "MS Sans Serif");

		/// <summary>Keeps the fonts in step with a text changed by typing, pasting or setting: the unchanged start and end keep theirs.</summary>
		protected void __SyncFormats()
		{
			if (cFormatted == cText) return;
			int p = 0, q = 0;
			while (p < cFormatted.Length && p < cText.Length && cFormatted[p] == cText[p]) p++;
			while (q < cFormatted.Length - p && q < cText.Length - p && cFormatted[cFormatted.Length - 1 - q] == cText[cText.Length - 1 - q]) q++;
			Font fNew = oInsertFont != null && nInsertAt == p ? oInsertFont : p > 0 ? aCharFonts[p - 1] : null;
			aCharFonts.RemoveRange(p, cFormatted.Length - p - q);
			for (int i = 0; i < cText.Length - p - q; i++) aCharFonts.Insert(p + i, fNew);
			cFormatted = cText;
			oInsertFont = null;
		}

		protected bool lUndone;
		protected List<Font> aUndoFonts = new List<Font>();	// the fonts of the text Undo brings back

		protected override void __UndoStep()
		{
			__SyncFormats();
			aUndoFonts = new List<Font>(aCharFonts);
			lUndone = false;
			base.__UndoStep();
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Undo(params __Usual[] args) { lUndone = true; return __Swap(); }

		/// <summary>EM_REDO: takes back the last undo (this stand-in keeps one step).</summary>
		internal bool __Redo()
		{
			if (!lUndone) return false;
			__Swap();
			lUndone = false;
			return true;
		}

		private __Usual __Swap()
		{
			__SyncFormats();
			List<Font> a = new List<Font>(aCharFonts);
			__Usual u = base.Undo();
			aCharFonts.Clear();
			aCharFonts.AddRange(aUndoFonts);
			aUndoFonts = a;
			while (aCharFonts.Count < cText.Length) aCharFonts.Add(null);
			if (aCharFonts.Count > cText.Length) aCharFonts.RemoveRange(cText.Length, aCharFonts.Count - cText.Length);
			cFormatted = cText;
			return u;
		}

		private static Font __CopyFont(Font f) => f == null ? null : new Font(f.__FontPitchAndFamily, f.PointSize, f.__FontFaceName) { Bold = f.Bold, Italic = f.Italic, Underline = f.Underline, Strikethru = f.Strikethru };

		private static string __FontText(Font f) => G.Str(f.__FontFaceName) + " " + G.Int(f.PointSize) + ((bool)f.Bold ? " bold" : "") + ((bool)f.Italic ? " italic" : "") + ((bool)f.Underline ? " underline" : "");

		/// <summary>On the console: the text, then the runs set in another font ("text": font), alignment and numbering when set.</summary>
		internal override string __ScreenValue
		{
			get
			{
				__SyncFormats();
				var parts = new List<string>();
				for (int i = 0; i < aCharFonts.Count; )
				{
					int j = i;
					while (j < aCharFonts.Count && __SameFont(aCharFonts[j], aCharFonts[i])) j++;
					if (aCharFonts[i] != null && !__SameFont(aCharFonts[i], __DefaultFont)) parts.Add("\"" + cText.Substring(i, j - i) + "\": " + __FontText(aCharFonts[i]));
					i = j;
				}
				if (G.IsNum(Alignment) && G.Int(Alignment) != 0) parts.Add("alignment " + G.Int(Alignment));
				if (G.IsNum(Numbering) && G.Int(Numbering) != 0) parts.Add("numbering " + G.Int(Numbering));
				return parts.Count == 0 ? cText : cText + "  [" + string.Join("; ", parts) + "]";
			}
		}

		private static bool __SameFont(Font a, Font b) => a == null || b == null ? a == b : __FontText(a) == __FontText(b);

		/// <summary>The same as ReadOnly (VO names are not case-sensitive).</summary>
		public virtual __Usual readOnly { get => ReadOnly; set => ReadOnly = value; }
		public virtual __Usual Alignment { get; set; }
		public virtual __Usual Numbering { get; set; }
		public virtual __Usual BackgroundColor { get; set; }
		public virtual __Usual SelectionCharFormat { get; set; }
		public virtual __Usual SelectionParaFormat { get; set; }

		[ClipperCallingConvention(new string[] { "cFileName", "kFormat" })]
		public virtual __Usual LoadFromFile(params __Usual[] args)
		{
			try { TextValue = System.IO.File.ReadAllText(G.Str(G.Arg(args, 0)), System.Text.Encoding.Default); return true; } catch (Exception) { return false; }
		}

		[ClipperCallingConvention(new string[] { "cFileName", "kFormat" })]
		public virtual __Usual SaveToFile(params __Usual[] args)
		{
			try { System.IO.File.WriteAllText(G.Str(G.Arg(args, 0)), cText, System.Text.Encoding.Default); return true; } catch (Exception) { return false; }
		}

		[ClipperCallingConvention(new string[] { "lShow" })]
		public virtual __Usual ShowSelection(params __Usual[] args) => true;
	}

	/// <summary>Base of push buttons, check boxes and radio buttons.</summary>
	public class Button : TextControl
	{
		protected __Usual uImage;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "kStyle", "lDataAware" })]
		public Button(params __Usual[] args) : base(args) { }

		public override __Usual Caption { get => cCaption; set { cCaption = G.Str(value); cText = cCaption; } }
		public virtual __Usual Image { get => uImage; set => uImage = value; }
		public virtual __Usual ImageType => 0;

		[ClipperCallingConvention(new string[] { "oImage" })]
		public virtual __Usual SetImage(params __Usual[] args) { uImage = G.Arg(args, 0); return true; }

		internal override bool __UserSet(string c) => false;
		internal override string __ScreenValue => "[" + cCaption + "]";
	}

	/// <summary>A push button: a click calls the owner's method named after the button, then ButtonClick.</summary>
	public class PushButton : Button
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "kStyle" })]
		public PushButton(params __Usual[] args) : base(args) { lDataAware = false; }
	}

	/// <summary>A check box.</summary>
	public class CheckBox : Button
	{
		protected bool lChecked;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "kStyle" })]
		public CheckBox(params __Usual[] args) : base(args) { uValue = false; }

		protected override void __InitText(string c) { cCaption = c; cText = c; }
		public virtual __Usual Checked { get => lChecked; set { lChecked = G.Logic(value); uValue = lChecked; } }
		public override __Usual Value { get => lChecked; set { lChecked = G.Logic(value); uValue = lChecked; lChanged = true; lValueChanged = true; } }
		public override __Usual __Value { get => lChecked; set { lChecked = G.Logic(value); uValue = lChecked; } }
		public override __Usual TextValue { get => lChecked ? "T" : "F"; set { Checked = G.Str(value).Trim().ToUpperInvariant().StartsWith("T"); lChanged = true; } }

		internal override string __ScreenValue => (lChecked ? "[x] " : "[ ] ") + cCaption;
		internal override bool __UserCheck(bool on) { Checked = on; lChanged = true; __Raise(NotifyKind.Click); return true; }
		internal override bool __UserClick() => __UserCheck(!lChecked);
	}

	/// <summary>A radio button; pressing one releases the others of its group.</summary>
	public class RadioButton : Button
	{
		protected bool lPressed;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "kStyle" })]
		public RadioButton(params __Usual[] args) : base(args) { uValue = false; }

		protected override void __InitText(string c) { cCaption = c; cText = c; }
		public virtual __Usual Pressed
		{
			get => lPressed;
			set
			{
				lPressed = G.Logic(value);
				uValue = lPressed;
				if (lPressed && oParent is Window w)
					foreach (Control c in w.__Controls)
						if (c is RadioButton r && r != this && RadioButtonGroup.__GroupOf(r) == RadioButtonGroup.__GroupOf(this)) { r.lPressed = false; r.uValue = false; }
			}
		}
		public override __Usual Value { get => lPressed; set => Pressed = value; }

		internal override string __ScreenValue => (lPressed ? "(o) " : "( ) ") + cCaption;
		internal override bool __UserCheck(bool on) { Pressed = on; __Raise(NotifyKind.Click); return true; }
		internal override bool __UserClick() => __UserCheck(true);
	}

	/// <summary>A group of radio buttons: its value is the value of the pressed button.</summary>
	public class RadioButtonGroup : GroupBox
	{
		protected readonly List<KeyValuePair<RadioButton, __Usual>> aButtons = new List<KeyValuePair<RadioButton, __Usual>>();
		private static readonly Dictionary<RadioButton, RadioButtonGroup> groups = new Dictionary<RadioButton, RadioButtonGroup>();

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText" })]
		public RadioButtonGroup(params __Usual[] args) : base(args) { lDataAware = true; }

		internal static RadioButtonGroup __GroupOf(RadioButton r) { lock (groups) return groups.TryGetValue(r, out RadioButtonGroup g) ? g : null; }

		/// <summary>FillUsing({{oButton, uValue}, ...}).</summary>
		[ClipperCallingConvention(new string[] { "aButtons" })]
		public virtual __Usual FillUsing(params __Usual[] args)
		{
			if (G.Obj(args, 0) is __Array a)
				foreach (__Usual e in a)
					if (e.IsArray && ((__Array)e).Length >= 2 && __Usual.ToObject(((__Array)e)[0]) is RadioButton r)
					{
						aButtons.Add(new KeyValuePair<RadioButton, __Usual>(r, ((__Array)e)[1]));
						lock (groups) groups[r] = this;
					}
			return true;
		}

		public override __Usual Value
		{
			get { foreach (var kv in aButtons) if ((bool)kv.Key.Pressed) return kv.Value; return __Usual._NIL; }
			set { foreach (var kv in aButtons) if (kv.Value == value) kv.Key.Pressed = true; }
		}

		internal override string __ScreenValue => cText + " = " + Value.ToString();
	}

	/// <summary>A progress bar.</summary>
	public class ProgressBar : Control
	{
		protected int nPos, nMin, nMax = 100, nUnit = 10;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
		public ProgressBar(params __Usual[] args) : base(args) { lDataAware = false; }

		public virtual __Usual Position { get => nPos; set => nPos = G.Int(value); }
		public virtual __Usual Range
		{
			get => new Range(nMin, nMax);
			set { if (G.Obj(value) is Range r) { nMin = (int)r.Min; nMax = (int)r.Max; } }
		}
		public virtual __Usual UnitSize { get => nUnit; set => nUnit = G.Int(value); }

		[ClipperCallingConvention(new string[] { "nUnits" })]
		public virtual __Usual Advance(params __Usual[] args)
		{
			int old = nPos;
			nPos = Math.Min(nMax, nPos + (args != null && args.Length > 0 && !args[0].IsNil ? G.Int(args[0]) : nUnit));
			return old;
		}

		internal override string __ScreenValue => nPos + " of " + nMin + ".." + nMax;
		internal override bool __UserSet(string c) => false;
	}

	/// <summary>A bitmap on a window.</summary>
	public class FixedBitmap : Control
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "xResourceID" })]
		public FixedBitmap(params __Usual[] args) : base(args) { lDataAware = false; }

		[ClipperCallingConvention(new string[] { "oBitmap" })]
		public virtual __Usual SetBitmap(params __Usual[] args) { uValue = G.Arg(args, 0); return true; }

		internal override string __ScreenValue => G.Obj(uValue) is __Picture p ? p.__ScreenValue : "<bitmap " + G.Str(uValue) + ">";
		internal override bool __UserSet(string c) => false;
	}

	/// <summary>An icon on a window.</summary>
	public class FixedIcon : Control
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "xResourceID" })]
		public FixedIcon(params __Usual[] args) : base(args) { lDataAware = false; }

		[ClipperCallingConvention(new string[] { "oIcon" })]
		public virtual __Usual SetIcon(params __Usual[] args) { uValue = G.Arg(args, 0); return true; }

		internal override string __ScreenValue => "<icon>";
		internal override bool __UserSet(string c) => false;
	}

	/// <summary>A control that draws itself (the project's own painted controls derive from it); it handles the mouse itself.</summary>
	public class CustomControl : Control
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public CustomControl(params __Usual[] args) : base(args) { }

		/// <summary>A click is the left button going down and up at the control's centre.</summary>
		internal override bool __UserClick()
		{
			Screen.Mouse(this, (WM_LBUTTONDOWN, nWidth / 2, nHeight / 2), (WM_LBUTTONUP, nWidth / 2, nHeight / 2));
			return true;
		}

		/// <summary>A control with headers of items (OutlookBar): selects the header, or the item, of that caption.</summary>
		internal override bool __UserPick(string c)
		{
			if (!RT.IsMethod(this, "GetHeader") || !RT.IsMethod(this, "SelectHeader")) return false;
			int headers = G.Int(RT.IVarGet(this, "HeaderCount"));
			for (int i = 1; i <= headers; i++)
			{
				__Usual header = RT.Send(this, "GetHeader", i);
				if (G.SameName(G.Str(RT.IVarGet(G.Obj(header), "Caption")).Replace("&", "").Trim(), c.Trim())) return (bool)RT.Send(this, "SelectHeader", header);
			}
			for (int i = 1; i <= headers; i++)
			{
				__Usual header = RT.Send(this, "GetHeader", i);
				int items = G.Int(RT.IVarGet(G.Obj(header), "ItemCount"));
				for (int k = 1; k <= items; k++)
				{
					__Usual item = RT.Send(G.Obj(header), "GetItem", k);
					if (!G.SameName(G.Str(RT.IVarGet(G.Obj(item), "Caption")).Replace("&", "").Trim(), c.Trim())) continue;
					RT.Send(this, "SelectHeader", header);
					return (bool)RT.Send(this, "SelectItem", item);
				}
			}
			return false;
		}
	}

	/// <summary>An animation (AVI) control.</summary>
	public class AnimationControl : Control
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "sFileName", "kStyle" })]
		public AnimationControl(params __Usual[] args) : base(args) { lDataAware = false; }

		[ClipperCallingConvention(new string[] { "nRepeats" })]
		public virtual __Usual Play(params __Usual[] args) => true;
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Stop(params __Usual[] args) => true;
		[ClipperCallingConvention(new string[] { "sFileName" })]
		public virtual __Usual Open(params __Usual[] args) => true;
		internal override bool __UserSet(string c) => false;
	}

	/// <summary>A hot key: key and shift states.</summary>
	public class HotKey : Control
	{
		protected int nKey;
		protected bool lAlt, lCtrl, lShift;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension" })]
		public HotKey(params __Usual[] args) : base(args) { }

		public virtual __Usual Key { get => nKey; set => nKey = G.Int(value); }
		public virtual __Usual AltKey { get => lAlt; set => lAlt = G.Logic(value); }
		public virtual __Usual CtrlKey { get => lCtrl; set => lCtrl = G.Logic(value); }
		public virtual __Usual ShiftKey { get => lShift; set => lShift = G.Logic(value); }
	}

	/// <summary>A month calendar: its value is a date.</summary>
	public class MonthCalendar : Control
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
		public MonthCalendar(params __Usual[] args) : base(args) { uValue = RT.Today(); }

		public virtual __Usual SelectedDate { get => Value; set => Value = value; }
		protected override __Usual __TextToValue(string c) => RT.CToD(c);
		internal override bool __UserSet(string c) { TextValue = c; __Raise(NotifyKind.DateChange); return true; }

		/// <summary>Picks the day given as DD.MM.YYYY; the owner hears MonthCalSelectionChanged.</summary>
		internal override bool __UserPick(string c)
		{
			if (!DateTime.TryParseExact(c.Trim(), "d.M.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d)) return false;
			Value = new __Date(d);
			__Raise(NotifyKind.DateChange);
			return true;
		}

		/// <summary>A double click on the selected day: the left button goes down, up, double-clicks and up at the control's centre.</summary>
		internal bool __UserDoubleClick()
		{
			Screen.Mouse(this, (WM_LBUTTONDOWN, nWidth / 2, nHeight / 2), (WM_LBUTTONUP, nWidth / 2, nHeight / 2), (WM_LBUTTONDBLCLK, nWidth / 2, nHeight / 2), (WM_LBUTTONUP, nWidth / 2, nHeight / 2));
			return true;
		}
	}

	/// <summary>A date (and time) picker; as in VO a TextControl: its text is the date in the set date format.</summary>
	public class DateTimePicker : TextControl
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
		public DateTimePicker(params __Usual[] args) : base(args) { __Value = RT.Today(); }

		public virtual __Usual SelectedDate { get => Value; set => Value = value; }
		public virtual __Usual SelectedTime { get; set; }
		protected override __Usual __TextToValue(string c) => RT.CToD(c);
		internal override bool __UserSet(string c) { TextValue = c; __Raise(NotifyKind.DateChange); return true; }
	}

	/// <summary>A column of a data browser.</summary>
	public class DataColumn : VObject
	{
		protected int nWidth;
		protected __Usual uCaption;
		protected HyperLabel oHL;
		protected FieldSpec oFieldSpec;
		protected internal int nVisualPos;
		protected internal object oOwnerBrowser;

		[ClipperCallingConvention(new string[] { "nWidth", "xColumnID" })]
		public DataColumn(params __Usual[] args)
		{
			object o = G.Obj(args, 0);
			if (o is FieldSpec fs) { oFieldSpec = fs; nWidth = (int)(uint)fs.Length; } else nWidth = G.Int(G.Arg(args, 0), 10);
			object id = G.Obj(args, 1);
			if (id is HyperLabel hl) { oHL = hl; uCaption = hl.Caption; }
			else uCaption = G.Str(G.Arg(args, 1));
		}

		public virtual __Usual Width { get => nWidth; set => nWidth = G.Int(value); }
		public virtual __Usual Caption { get => uCaption; set => uCaption = value; }
		public virtual __Usual VisualPos => nVisualPos;
		public virtual __Usual HyperLabel { get => G.U(oHL); set => oHL = G.Obj(value) as HyperLabel; }
		public virtual __Usual NameSym => oHL != null ? (__Usual)oHL.NameSym : __Usual._NIL;
		public virtual __Usual FieldSpec { get => G.U(oFieldSpec); set => oFieldSpec = G.Obj(value) as FieldSpec; }
		public virtual __Usual TextValue => __Usual._NIL;
		public virtual __Usual Owner => G.U(oOwnerBrowser);

		[ClipperCallingConvention(new string[] { "oOwner", "iID", "oPoint", "oDim" })]
		public virtual __Usual GetEditObject(params __Usual[] args) => __Usual._NIL;
	}

	/// <summary>A browse view of a data server.</summary>
	public class DataBrowser : Control
	{
		protected readonly List<DataColumn> aColumns = new List<DataColumn>();

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension" })]
		public DataBrowser(params __Usual[] args) : base(args) { lDataAware = false; }

		public virtual __Usual ColumnCount => aColumns.Count;

		[ClipperCallingConvention(new string[] { "xColumnID" })]
		public virtual __Usual GetColumn(params __Usual[] args)
		{
			__Usual x = G.Arg(args, 0);
			if (G.IsNum(x)) { int i = G.Int(x); return i >= 1 && i <= aColumns.Count ? new __Usual(aColumns[i - 1]) : __Usual._NIL; }
			string n = G.Str(x);
			foreach (DataColumn c in aColumns) if (G.SameName(G.Str(c.NameSym), n)) return new __Usual(c);
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "oColumn" })]
		public virtual __Usual AddColumn(params __Usual[] args)
		{
			if (G.Obj(args, 0) is DataColumn c) { c.oOwnerBrowser = this; aColumns.Add(c); c.nVisualPos = aColumns.Count; }
			return true;
		}

		[ClipperCallingConvention(new string[] { "oServer" })]
		public virtual __Usual Use(params __Usual[] args) { oServer = G.Arg(args, 0); return true; }

		[ClipperCallingConvention(new string[] { "oColumnMoveEvent" })]
		public virtual __Usual ColumnMoved(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oColumnResizeEvent" })]
		public virtual __Usual ColumnReSize(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Refresh(params __Usual[] args) => __Usual._NIL;
	}
}
