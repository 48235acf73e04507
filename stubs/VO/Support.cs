// Stand-in for the VO GUI classes: argument helpers, geometry (Point, Dimension, BoundingBox, Range, Selection), GDI objects and events.
using System;
using System.Collections.Generic;
using System.Globalization;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;

namespace VO
{
	/// <summary>Reads CLIPPER arguments and makes fake window handles.</summary>
	internal static unsafe class G
	{
		internal static __Usual Arg(__Usual[] a, int i) => a != null && a.Length > i ? a[i] : __Usual._NIL;
		internal static object Obj(__Usual u) => __Usual.ToObject(u);
		internal static object Obj(__Usual[] a, int i) => __Usual.ToObject(Arg(a, i));
		internal static bool Nil(__Usual u) => u.IsNil;

		internal static string Str(__Usual u)
		{
			object o = __Usual.ToObject(u);
			if (o == null) return "";
			if (o is string s) return s;
			if (o is __Symbol y) return y.ToString();
			return u.ToString();
		}

		internal static bool IsNum(__Usual u) => u.IsLong || u.IsFloat;
		internal static int Int(__Usual u) => u.IsLong || u.IsFloat || u.IsLogic ? (int)(long)Math.Round((double)u) : u.IsString ? (int)Num(Str(u)) : u.IsPtr ? (int)(IntPtr)u : 0;
		internal static int Int(__Usual u, int def) => u.IsNil ? def : Int(u);
		internal static double Num(string s) { double.TryParse((s ?? "").Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double d); return d; }
		internal static bool Logic(__Usual u, bool def = false) => u.IsNil ? def : u.IsLogic ? (bool)u : u.IsLong || u.IsFloat ? Int(u) != 0 : def;

		internal static __Symbol Sym(__Usual u)
		{
			object o = __Usual.ToObject(u);
			if (o is __Symbol s) return s;
			if (o is HyperLabel h) return h.NameSym;
			if (o is string c) return new __Symbol(c);
			return default;
		}

		internal static bool SameName(string a, string b) => string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);

		// ---- fake handles: every window, control and menu gets a unique number
		private static int nextHandle = 0x10000;
		private static readonly Dictionary<long, object> handles = new Dictionary<long, object>();

		internal static void* NewHandle(object o)
		{
			lock (handles)
			{
				nextHandle += 4;
				handles[nextHandle] = o;
				return (void*)nextHandle;
			}
		}

		internal static object ByHandle(void* h)
		{
			lock (handles) return handles.TryGetValue((long)h, out object o) ? o : null;
		}

		internal static void Forget(void* h) { lock (handles) handles.Remove((long)h); }

		/// <summary>Late-bound call of a method that the object has (any case); false when it has none.</summary>
		internal static bool TrySend(object o, string name, out __Usual result, params __Usual[] args)
		{
			result = __Usual._NIL;
			if (o == null || string.IsNullOrEmpty(name) || !RT.IsMethod(o, name)) return false;
			result = RT.Send(o, name, args);
			return true;
		}

		internal static void Ins(ref __Array a, int pos0, __Usual u)
		{
			var l = new List<__Usual>(a.ToArray());
			l.Insert(Math.Min(Math.Max(pos0, 0), l.Count), u);
			a = new __Array(l);
		}

		internal static void Del(ref __Array a, int pos0)
		{
			var l = new List<__Usual>(a.ToArray());
			if (pos0 >= 0 && pos0 < l.Count) l.RemoveAt(pos0);
			a = new __Array(l);
		}

		internal static __Usual U(object o) => o == null ? __Usual._NIL : new __Usual(o);
	}

	/// <summary>A point (x to the right, y up as VO counts).</summary>
	public class Point : VObject
	{
		protected int nX, nY;

		[ClipperCallingConvention(new string[] { "nX", "nY" })]
		public Point(params __Usual[] args) { nX = G.Int(G.Arg(args, 0)); nY = G.Int(G.Arg(args, 1)); }

		public virtual __Usual X { get => nX; set => nX = G.Int(value); }
		public virtual __Usual Y { get => nY; set => nY = G.Int(value); }
		public override string ToString() => "(" + nX + "," + nY + ")";
	}

	/// <summary>Width and height.</summary>
	public class Dimension : VObject
	{
		protected int nWidth, nHeight;

		[ClipperCallingConvention(new string[] { "nWidth", "nHeight" })]
		public Dimension(params __Usual[] args) { nWidth = G.Int(G.Arg(args, 0)); nHeight = G.Int(G.Arg(args, 1)); }

		public virtual __Usual Width { get => nWidth; set => nWidth = G.Int(value); }
		public virtual __Usual Height { get => nHeight; set => nHeight = G.Int(value); }
		public override string ToString() => nWidth + "x" + nHeight;
	}

	/// <summary>A rectangle from an origin and an extent (or a second point).</summary>
	public class BoundingBox : VObject
	{
		protected int nLeft, nBottom, nWidth, nHeight;

		[ClipperCallingConvention(new string[] { "oPoint", "oDimOrPoint" })]
		public BoundingBox(params __Usual[] args)
		{
			if (G.Obj(args, 0) is Point p) { nLeft = (int)p.X; nBottom = (int)p.Y; }
			object o = G.Obj(args, 1);
			if (o is Dimension d) { nWidth = (int)d.Width; nHeight = (int)d.Height; }
			else if (o is Point q) { nWidth = (int)q.X - nLeft; nHeight = (int)q.Y - nBottom; }
		}

		public virtual __Usual Origin => new Point(nLeft, nBottom);
		public virtual __Usual Extent => new Point(nLeft + nWidth, nBottom + nHeight);
		public virtual __Usual Size => new Dimension(nWidth, nHeight);
		public virtual __Usual Width => nWidth;
		public virtual __Usual Height => nHeight;
		public virtual __Usual Left => nLeft;
		public virtual __Usual Right => nLeft + nWidth;
		public virtual __Usual Bottom => nBottom;
		public virtual __Usual Top => nBottom + nHeight;

		[ClipperCallingConvention(new string[] { "oPoint" })]
		public virtual __Usual PointInside(params __Usual[] args) => G.Obj(args, 0) is Point p && (int)p.X >= nLeft && (int)p.X <= nLeft + nWidth && (int)p.Y >= nBottom && (int)p.Y <= nBottom + nHeight;
	}

	/// <summary>A range of numbers (scroll bars, progress bars, image lists).</summary>
	public class Range : VObject
	{
		protected int nMin, nMax;

		[ClipperCallingConvention(new string[] { "nMin", "nMax" })]
		public Range(params __Usual[] args) { nMin = G.Int(G.Arg(args, 0)); nMax = G.Int(G.Arg(args, 1)); }

		public virtual __Usual Min { get => nMin; set => nMin = G.Int(value); }
		public virtual __Usual Max { get => nMax; set => nMax = G.Int(value); }
	}

	/// <summary>A text selection (start and finish, 0-based).</summary>
	public class Selection : VObject
	{
		protected int nStart, nFinish;

		[ClipperCallingConvention(new string[] { "nStart", "nFinish" })]
		public Selection(params __Usual[] args) { nStart = G.Int(G.Arg(args, 0)); nFinish = G.Int(G.Arg(args, 1), nStart); }

		public virtual __Usual Start { get => nStart; set => nStart = G.Int(value); }
		public virtual __Usual Finish { get => nFinish; set => nFinish = G.Int(value); }
	}

	/// <summary>An RGB colour.</summary>
	public class Color : VObject
	{
		protected uint dwColorRef;

		[ClipperCallingConvention(new string[] { "nRed", "nGreen", "nBlue" })]
		public Color(params __Usual[] args)
		{
			if (args != null && args.Length >= 3)
				dwColorRef = (uint)(G.Int(args[0]) & 0xFF) | (uint)((G.Int(args[1]) & 0xFF) << 8) | (uint)((G.Int(args[2]) & 0xFF) << 16);
			else
				dwColorRef = (uint)G.Int(G.Arg(args, 0));
		}

		public virtual __Usual ColorRef { get => dwColorRef; set => dwColorRef = (uint)G.Int(value); }
		public virtual __Usual Red { get => dwColorRef & 0xFF; set => dwColorRef = (dwColorRef & 0xFFFF00) | ((uint)G.Int(value) & 0xFF); }
		public virtual __Usual Green { get => (dwColorRef >> 8) & 0xFF; set => dwColorRef = (dwColorRef & 0xFF00FF) | (((uint)G.Int(value) & 0xFF) << 8); }
		public virtual __Usual Blue { get => (dwColorRef >> 16) & 0xFF; set => dwColorRef = (dwColorRef & 0x00FFFF) | (((uint)G.Int(value) & 0xFF) << 16); }
	}

	/// <summary>Base of the GDI-like objects: each has a fake handle.</summary>
	public unsafe class __GdiObject : VObject
	{
		protected void* hHandle;

		[ClipperCallingConvention(new string[] { "args" })]
		public virtual void* Handle(params __Usual[] args)
		{
			if (hHandle == null) hHandle = G.NewHandle(this);
			return hHandle;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Destroy(params __Usual[] args)
		{
			if (hHandle != null) G.Forget(hHandle);
			hHandle = null;
			return __Usual._NIL;
		}
	}

	/// <summary>A brush of a colour or a standard style.</summary>
	public class Brush : __GdiObject
	{
		protected __Usual uColor;
		protected int kHatch;

		[ClipperCallingConvention(new string[] { "xColor", "kHatchStyle" })]
		public Brush(params __Usual[] args) { uColor = G.Arg(args, 0); kHatch = G.Int(G.Arg(args, 1)); }

		public virtual __Usual Color => uColor;
	}

	/// <summary>A pen of a colour and width.</summary>
	public class Pen : __GdiObject
	{
		protected __Usual uColor;

		/// <summary>
		/// Only the colour is kept here: the style and width arguments are ignored, whereas the VO
		/// Pen builds its GDI pen from all three.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oColor", "kStyle", "nWidth" })]
		public Pen(params __Usual[] args) { uColor = G.Arg(args, 0); }
	}

	/// <summary>A font: family, point size and face name, with its styles.</summary>
	public unsafe class Font : __GdiObject
	{
		protected int kFamily, nPointSize;
		protected string cFaceName = "";
		protected bool lBold, lItalic, lUnderline, lStrikethru;

		[ClipperCallingConvention(new string[] { "kFontFamily", "nPointSize", "sFaceName" })]
		public Font(params __Usual[] args)
		{
			kFamily = G.Int(G.Arg(args, 0));
			nPointSize = G.Int(G.Arg(args, 1), 8);
			cFaceName = G.Str(G.Arg(args, 2));
		}

		/// <summary>
		/// Create makes no real font here. It only gives the object a fake handle number and
		/// returns true, whereas the VO Font creates a GDI font from its family, size and styles.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Create(params __Usual[] args) { Handle(); return true; }

		public virtual __Usual Bold { get => lBold; set => lBold = G.Logic(value); }
		public virtual __Usual Italic { get => lItalic; set => lItalic = G.Logic(value); }
		public virtual __Usual Underline { get => lUnderline; set => lUnderline = G.Logic(value); }
		public virtual __Usual Strikethru { get => lStrikethru; set => lStrikethru = G.Logic(value); }
		public virtual __Usual Normal { get => !lBold && !lItalic; set { if (G.Logic(value)) lBold = lItalic = lUnderline = lStrikethru = false; } }
		public virtual __Usual PointSize { get => nPointSize; set => nPointSize = G.Int(value); }
		public virtual __Usual Height { get => nPointSize; set => nPointSize = G.Int(value); }
		public virtual __Usual __PointSize => nPointSize;
		public virtual __Usual __FontFaceName => cFaceName;
		public virtual __Usual __FontCharSet => 0;
		public virtual __Usual __FontPitchAndFamily => kFamily;
	}

	/// <summary>A picture resource or file (bitmap, icon, pointer): only its name and size are kept.</summary>
	public class __Picture : __GdiObject
	{
		protected __Usual uResource;
		protected int nWidth, nHeight;

		[ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
		public __Picture(params __Usual[] args)
		{
			uResource = G.Arg(args, 0);
			nWidth = G.Int(G.Arg(args, 2), 16);
			nHeight = G.Int(G.Arg(args, 3), 16);
		}

		public virtual __Usual Size => new Dimension(nWidth, nHeight);
		public override string ToString() => G.Str(uResource);

		/// <summary>On the console a picture shows as the name of the file it was loaded from (else its resource).</summary>
		internal string __ScreenValue => "<" + (uResource.IsString ? System.IO.Path.GetFileName(G.Str(uResource).Replace('\\', '/')) : G.Str(uResource)) + ">";
	}

	public class Bitmap : __Picture
	{
		[ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
		public Bitmap(params __Usual[] args) : base(args) { }
	}

	public class Icon : __Picture
	{
		[ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
		public Icon(params __Usual[] args) : base(args) { }
	}

	public class Pointer : __Picture
	{
		[ClipperCallingConvention(new string[] { "xResourceID" })]
		public Pointer(params __Usual[] args) : base(args) { }
	}

	/// <summary>The hand mouse pointer.</summary>
	public class CurHand : Pointer
	{
		[ClipperCallingConvention(new string[] { })]
		public CurHand(params __Usual[] args) : base(args) { }
	}

	/// <summary>A list of pictures of one size.</summary>
	public class ImageList : __GdiObject
	{
		protected readonly List<__Usual> aImages = new List<__Usual>();
		protected __Usual oDimension;

		[ClipperCallingConvention(new string[] { "nImages", "oDimension", "oImage", "wColor", "kCreateType" })]
		public ImageList(params __Usual[] args)
		{
			oDimension = G.Arg(args, 1);
			if (!G.Arg(args, 2).IsNil) aImages.Add(G.Arg(args, 2));
		}

		[ClipperCallingConvention(new string[] { "oImage" })]
		public virtual __Usual Add(params __Usual[] args) { aImages.Add(G.Arg(args, 0)); return aImages.Count; }

		public virtual __Usual ImageCount => aImages.Count;
		public virtual __Usual ImageSize => oDimension;
	}

	/// <summary>A window message: handle, message number and parameters.</summary>
	public unsafe class Event : VObject
	{
		public void* hWnd;
		public uint uMsg;
		public uint wParam;
		public int lParam;
		public object oWindow;

		[ClipperCallingConvention(new string[] { "_hWnd", "_uMsg", "_wParam", "_lParam", "_oWindow" })]
		public Event(params __Usual[] args)
		{
			object h = G.Obj(args, 0);
			if (h is IntPtr p) hWnd = (void*)p;
			uMsg = (uint)G.Int(G.Arg(args, 1));
			wParam = (uint)G.Int(G.Arg(args, 2));
			lParam = G.Int(G.Arg(args, 3));
			oWindow = G.Obj(args, 4);
		}

		public virtual uint Message => uMsg;
		/// <summary>FocusChangeEvent's GotFocus: the control got the focus (WM_SETFOCUS).</summary>
		public virtual __Usual GotFocus => uMsg == __GuiObject.WM_SETFOCUS;
		public virtual __Usual Window => G.U(oWindow);
		public virtual __Usual Handle => (IntPtr)hWnd;
	}

	/// <summary>An event of a control: the control and its name.</summary>
	public partial class ControlEvent : Event
	{
		protected object oCtl;

		[ClipperCallingConvention(new string[] { "oControl", "uMsg", "wParam", "lParam" })]
		public ControlEvent(params __Usual[] args)
		{
			oCtl = G.Obj(args, 0);
			uMsg = (uint)G.Int(G.Arg(args, 1));
			wParam = (uint)G.Int(G.Arg(args, 2));
			lParam = G.Int(G.Arg(args, 3));
			if (oCtl is Control c) oWindow = c.__OwnerObject;
		}

		public virtual __Usual Control => G.U(oCtl);
		public virtual __Usual NameSym => oCtl is Control c ? (__Usual)c.NameSym : __Usual._NIL;
		public virtual __Usual Name => oCtl is Control c ? (__Usual)G.Str(c.NameSym) : "";
		public virtual __Usual Description => oCtl is Control c && c.__HyperLabel != null ? (__Usual)c.__HyperLabel.Description : "";
		public virtual __Usual HyperLabel => oCtl is Control c ? G.U(c.__HyperLabel) : __Usual._NIL;
	}

	/// <summary>A window or control gets (WM_SETFOCUS) or loses (WM_KILLFOCUS) the focus.</summary>
	public class FocusChangeEvent : Event
	{
		[ClipperCallingConvention(new string[] { "_hWnd", "_uMsg", "_wParam", "_lParam", "_oWindow" })]
		public FocusChangeEvent(params __Usual[] args) : base(args) { }

		public virtual __Usual GotFocus => uMsg == __GuiObject.WM_SETFOCUS;
	}

	/// <summary>An edit control tells its owner that it got or lost the focus.</summary>
	public class EditFocusChangeEvent : ControlEvent
	{
		internal bool __GotFocus;

		[ClipperCallingConvention(new string[] { "oControl", "uMsg", "wParam", "lParam" })]
		public EditFocusChangeEvent(params __Usual[] args) : base(args) { }

		public virtual __Usual GotFocus => __GotFocus;
	}

	/// <summary>A key press: the key code is wParam.</summary>
	public class KeyEvent : ControlEvent
	{
		[ClipperCallingConvention(new string[] { "oControl", "uMsg", "wParam", "lParam" })]
		public KeyEvent(params __Usual[] args) : base(args) { }

		public virtual __Usual KeyCode => wParam;
		public virtual __Usual ASCIIChar => wParam;
	}

	/// <summary>A mouse event: position and button state.</summary>
	public class MouseEvent : ControlEvent
	{
		[ClipperCallingConvention(new string[] { "oControl", "uMsg", "wParam", "lParam" })]
		public MouseEvent(params __Usual[] args) : base(args) { }

		public virtual __Usual Position => new Point(lParam & 0xFFFF, (lParam >> 16) & 0xFFFF);
		public virtual __Usual ButtonID => wParam;
		/// <summary>
		/// IsLeftButton is fixed at true and IsRightButton at false, whatever wParam holds. The VO
		/// MouseEvent reads the button flags in wParam, so this stub reports every mouse event as a
		/// left-button event.
		/// </summary>
		public virtual __Usual IsLeftButton => true;
		public virtual __Usual IsRightButton => false;
	}

	/// <summary>Events of list views, tree views and tabs: the control and the item concerned.</summary>
	public class ListViewItemEvent : ControlEvent
	{
		protected object oItem;

		[ClipperCallingConvention(new string[] { "oControl", "oItem", "uMsg", "wParam" })]
		public ListViewItemEvent(params __Usual[] args) : base(G.Arg(args, 0), G.Arg(args, 2), G.Arg(args, 3)) { oItem = G.Obj(args, 1); }

		public virtual __Usual ListViewItem => G.U(oItem);
		public virtual __Usual TreeViewItem => G.U(oItem);
		public virtual __Usual Item => G.U(oItem);
		public virtual __Usual KeyCode => wParam;
		public virtual __Usual ListViewColumn => G.U(oItem);
		public virtual __Usual SelectionChanged => true;
		public virtual __Usual NewSelection => G.U(oItem);
	}

	public class ListViewColumnClickEvent : ListViewItemEvent
	{
		[ClipperCallingConvention(new string[] { "oControl", "oColumn" })]
		public ListViewColumnClickEvent(params __Usual[] args) : base(args) { }
	}

	public class ListViewKeyEvent : ListViewItemEvent
	{
		[ClipperCallingConvention(new string[] { "oControl", "oItem", "uMsg", "nKey" })]
		public ListViewKeyEvent(params __Usual[] args) : base(args) { }
	}

	public class ListViewMouseEvent : ListViewItemEvent
	{
		[ClipperCallingConvention(new string[] { "oControl", "oItem" })]
		public ListViewMouseEvent(params __Usual[] args) : base(args) { }
	}

	public class TreeViewSelectionEvent : ListViewItemEvent
	{
		[ClipperCallingConvention(new string[] { "oControl", "oItem" })]
		public TreeViewSelectionEvent(params __Usual[] args) : base(args) { }
	}

	/// <summary>A menu command: item id, its HyperLabel and name.</summary>
	public class MenuCommandEvent : Event
	{
		protected object oMenu;
		protected int nItemID;
		protected HyperLabel oHL;

		[ClipperCallingConvention(new string[] { "oMenu", "nItemID", "oWindow" })]
		public MenuCommandEvent(params __Usual[] args)
		{
			oMenu = G.Obj(args, 0);
			nItemID = G.Int(G.Arg(args, 1));
			oWindow = G.Obj(args, 2);
			wParam = (uint)nItemID;
			uMsg = 0x0111;
			if (oMenu is Menu m) oHL = m.__ItemHyperLabel(nItemID);
		}

		public virtual __Usual ItemID => nItemID;
		public virtual __Usual HyperLabel => G.U(oHL);
		public virtual __Usual NameSym => oHL != null ? (__Usual)oHL.NameSym : __Usual._NIL;
		public virtual __Usual Name => oHL != null ? (__Usual)oHL.Name : "";
		public virtual __Usual Menu => G.U(oMenu);
	}

	/// <summary>A menu is about to open.</summary>
	public class MenuInitEvent : Event
	{
		protected object oMenu;

		[ClipperCallingConvention(new string[] { "oMenu", "oWindow" })]
		public MenuInitEvent(params __Usual[] args) { oMenu = G.Obj(args, 0); oWindow = G.Obj(args, 1); }

		public virtual __Usual Menu => G.U(oMenu);
	}

	/// <summary>A change of a window's size.</summary>
	public class ResizeEvent : Event
	{
		[ClipperCallingConvention(new string[] { "oWindow", "oSize" })]
		public ResizeEvent(params __Usual[] args) { oWindow = G.Obj(args, 0); size = G.Arg(args, 1); }
		private __Usual size;
		public virtual __Usual Size => size;
		public virtual __Usual Height => size.IsNil ? 0 : ((Dimension)G.Obj(size)).Height;
		public virtual __Usual Width => size.IsNil ? 0 : ((Dimension)G.Obj(size)).Width;
	}

	/// <summary>The window must draw itself.</summary>
	public class ExposeEvent : Event
	{
		[ClipperCallingConvention(new string[] { "oWindow" })]
		public ExposeEvent(params __Usual[] args) { oWindow = G.Obj(args, 0); uMsg = 0x000F; }
		/// <summary>
		/// ExposedArea is always an empty box at (0,0), whereas VO returns the part of the window
		/// that needs repainting.
		/// </summary>
		public virtual __Usual ExposedArea => new BoundingBox(new Point(0, 0), new Dimension(0, 0));
	}
}
