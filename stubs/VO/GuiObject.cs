// Stand-in for the VO GUI classes: the state and event hooks that windows and controls share (owner, name, caption, position, size, enabled, visible, Dispatch).
using System;
using System.Collections.Generic;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;

namespace VO
{
	/// <summary>
	/// Common base of Window and Control in this stand-in: keeps owner, HyperLabel/name, caption, origin,
	/// size, enabled/visible state, font and colours, and routes events (Dispatch) to the VO hooks.
	/// </summary>
	public abstract unsafe class __GuiObject : VObject
	{
		internal const uint WM_CLOSE = 0x0010, WM_PAINT = 0x000F, WM_SIZE = 0x0005, WM_SETFOCUS = 0x0007, WM_KILLFOCUS = 0x0008;
		internal const uint WM_KEYDOWN = 0x0100, WM_KEYUP = 0x0101, WM_COMMAND = 0x0111, WM_TIMER = 0x0113, WM_NOTIFY = 0x004E;
		internal const uint WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202, WM_LBUTTONDBLCLK = 0x0203, WM_MOUSEMOVE = 0x0200, WM_INITMENU = 0x0116;

		protected internal object oParent;
		protected internal void* hWnd;
		protected HyperLabel oHyperLabel;
		protected __Symbol symName;
		protected string cCaption = "";
		protected int nOrgX, nOrgY, nWidth, nHeight;
		protected bool lEnabled = true, lVisible, lDestroyed;
		protected object oFont;
		protected __Usual uBackground, uTextColor, uContextMenu, uPointer, uToolTip;
		protected __Usual uEventReturnValue;
		protected __Usual uCargo;
		protected object oAttachedServer;

		protected __GuiObject()
		{
			hWnd = G.NewHandle(this);
		}

		/// <summary>The owner object (window, control or App).</summary>
		public object __OwnerObject => oParent;
		internal HyperLabel __HyperLabel => oHyperLabel;

		/// <summary>Takes the name from a HyperLabel, symbol or string; a number is a resource id.</summary>
		protected void __SetId(__Usual xID)
		{
			object o = G.Obj(xID);
			if (o is HyperLabel hl) { oHyperLabel = hl; symName = hl.NameSym; if (cCaption.Length == 0) cCaption = hl.Caption ?? ""; }
			else if (o is __Symbol s) symName = s;
			else if (o is string c) symName = new __Symbol(c);
		}

		// ---- state
		public virtual __Usual Owner => G.U(oParent);
		/// <summary>The name from the HyperLabel; a control without one is named after the owner's field that holds it (oDC/oCC dropped).</summary>
		public virtual __Symbol NameSym
		{
			get
			{
				if (symName.ToString().Length == 0 && this is Control && oParent != null)
				{
					string n = __ScreenName;
					if (!G.SameName(n, GetType().Name)) symName = new __Symbol(n);
				}
				return symName;
			}
			set => symName = value;
		}
		public virtual __Usual Name => symName.ToString();
		public virtual __Usual HyperLabel
		{
			get => G.U(oHyperLabel);
			set { oHyperLabel = G.Obj(value) as HyperLabel; if (oHyperLabel != null) symName = oHyperLabel.NameSym; }
		}
		public virtual __Usual Caption { get => cCaption; set => cCaption = G.Str(value); }
		public virtual __Usual Origin
		{
			get => new Point(nOrgX, nOrgY);
			set { if (G.Obj(value) is Point p) { nOrgX = (int)p.X; nOrgY = (int)p.Y; } }
		}
		public virtual __Usual Size
		{
			get => new Dimension(nWidth, nHeight);
			set { if (G.Obj(value) is Dimension d) { nWidth = (int)d.Width; nHeight = (int)d.Height; } }
		}
		public virtual __Usual BoundingBox => new BoundingBox(new Point(nOrgX, nOrgY), new Dimension(nWidth, nHeight));
		public virtual __Usual CanvasArea => new BoundingBox(new Point(0, 0), new Dimension(nWidth, nHeight));
		public virtual __Usual Background { get => uBackground; set => uBackground = value; }
		public virtual __Usual TextColor { get => uTextColor; set => uTextColor = value; }
		public virtual __Usual ContextMenu { get => uContextMenu; set => uContextMenu = value; }
		public virtual __Usual Pointer { get => uPointer; set => uPointer = value; }
		public virtual __Usual ToolTipText { get => uToolTip; set => uToolTip = value; }
		public virtual __Usual EventReturnValue { get => uEventReturnValue; set => uEventReturnValue = value; }
		public virtual __Usual Cargo { get => uCargo; set => uCargo = value; }
		public virtual __Usual HelpDisplay { get; set; }
		public virtual __Usual IsVisible(params __Usual[] args) => lVisible && !lDestroyed;
		public virtual __Usual IsEnabled(params __Usual[] args) => lEnabled;
		public virtual __Usual Enabled => lEnabled;
		/// <summary>The window's own enabled state (IsWindowEnabled), whatever IsEnabled is made to ask.</summary>
		internal bool __Enabled => lEnabled;
		internal bool __IsAlive => !lDestroyed;
		/// <summary>The window text (WM_SETTEXT/WM_GETTEXT): a window's caption.</summary>
		internal virtual string __WindowText { get => cCaption; set => cCaption = value ?? ""; }

		[ClipperCallingConvention(new string[] { "oFont", "lRescale" })]
		public virtual __Usual Font(params __Usual[] args)
		{
			if (args != null && args.Length > 0) oFont = G.Obj(args[0]);
			return G.U(oFont);
		}

		[ClipperCallingConvention(new string[] { "uParam" })]
		public virtual void* Handle(params __Usual[] args) => hWnd;

		// ---- visibility and focus
		[ClipperCallingConvention(new string[] { "kShowState" })]
		public virtual __Usual Show(params __Usual[] args) { lVisible = true; return __Usual._NIL; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Hide(params __Usual[] args) { lVisible = false; return __Usual._NIL; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Enable(params __Usual[] args) { lEnabled = true; return __Usual._NIL; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Disable(params __Usual[] args) { lEnabled = false; return __Usual._NIL; }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual SetFocus(params __Usual[] args) { Screen.Focused = this; return __Usual._NIL; }

		/// <summary>
		/// SetStyle and SetExStyle ignore kStyle and lEnable in this stub and only return true; in
		/// VO they turn the given style bits of the window on or off.
		/// </summary>
		[ClipperCallingConvention(new string[] { "kStyle", "lEnable" })]
		public virtual __Usual SetStyle(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "kStyle", "lEnable" })]
		public virtual __Usual SetExStyle(params __Usual[] args) => true;

		/// <summary>
		/// Always 0 in this stub, whatever style is asked about; VO reads the style from the
		/// window.
		/// </summary>
		[ClipperCallingConvention(new string[] { "kStyle" })]
		public virtual __Usual GetStyle(params __Usual[] args) => 0;

		/// <summary>
		/// RePaint, Redraw and Update do nothing in this stub, and Redraw ignores uArea and lErase;
		/// in VO they have the window painted again.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual RePaint(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "uArea", "lErase" })]
		public virtual __Usual Redraw(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Update(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual DisableTheme(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Destroy(params __Usual[] args)
		{
			if (!lDestroyed)
			{
				lDestroyed = true;
				lVisible = false;
				G.Forget(hWnd);
			}
			return __Usual._NIL;
		}

		// ---- event routing
		/// <summary>Routes an event to the VO hook its message names; returns EventReturnValue.</summary>
		[ClipperCallingConvention(new string[] { "oEvent" })]
		public virtual __Usual Dispatch(params __Usual[] args)
		{
			Event e = G.Obj(args, 0) as Event;
			if (e == null) return uEventReturnValue;
			__Usual ue = new __Usual(e);
			switch (e.uMsg)
			{
				case WM_KEYDOWN: KeyDown(ue); break;
				case WM_KEYUP: KeyUp(ue); break;
				case WM_PAINT: Expose(ue); break;
				case WM_SIZE: Resize(ue); break;
				case WM_LBUTTONDOWN: MouseButtonDown(ue); break;
				case WM_LBUTTONUP: MouseButtonUp(ue); break;
				case WM_LBUTTONDBLCLK: MouseButtonDoubleClick(ue); break;
				case WM_MOUSEMOVE: if ((e.wParam & 0x13) != 0) MouseDrag(ue); else MouseMove(ue); break;	// a button held (MK_LBUTTON, MK_RBUTTON, MK_MBUTTON): a drag
				case WM_SETFOCUS: case WM_KILLFOCUS: FocusChange(ue); break;
				default: __DispatchMore(e, ue); break;
			}
			return uEventReturnValue;
		}

		internal virtual void __DispatchMore(Event e, __Usual ue) { }

		[ClipperCallingConvention(new string[] { "oKeyEvent" })]
		public virtual __Usual KeyDown(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oKeyEvent" })]
		public virtual __Usual KeyUp(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oExposeEvent" })]
		public virtual __Usual Expose(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oResizeEvent" })]
		public virtual __Usual Resize(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oMoveEvent" })]
		public virtual __Usual Move(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oMouseEvent" })]
		public virtual __Usual MouseButtonDown(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oMouseEvent" })]
		public virtual __Usual MouseButtonUp(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oMouseEvent" })]
		public virtual __Usual MouseButtonDoubleClick(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oMouseEvent" })]
		public virtual __Usual MouseMove(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oMouseEvent" })]
		public virtual __Usual MouseDrag(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oFocusChangeEvent" })]
		public virtual __Usual FocusChange(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oHelpRequestEvent" })]
		public virtual __Usual HelpRequest(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oDragEvent" })]
		public virtual __Usual Drop(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oDragEvent" })]
		public virtual __Usual DragOver(params __Usual[] args) => __Usual._NIL;

		/// <summary>The name shown on the console: NameSym, else the owner's field that holds this object (oDC/oCC prefix dropped).</summary>
		internal string __ScreenName
		{
			get
			{
				string n = symName.ToString();
				if (n.Length > 0) return n;
				if (oParent != null)
				{
					for (Type t = oParent.GetType(); t != null && t != typeof(object); t = t.BaseType)
						foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
						{
							object v;
							if (f.FieldType.IsPointer || !(f.FieldType.IsClass || f.FieldType.IsInterface || f.FieldType == typeof(__Usual))) continue; // Mono crashes reading pointer fields by reflection
							try { v = f.GetValue(oParent); } catch { continue; }
							if (v is __Usual u) v = __Usual.ToObject(u);
							if (ReferenceEquals(v, this))
							{
								string fn = f.Name;
								if (fn.StartsWith("oDC") || fn.StartsWith("oCC")) fn = fn.Substring(3);
								return fn.ToUpperInvariant();
							}
						}
				}
				return GetType().Name.ToUpperInvariant();
			}
		}
	}
}
