// Stand-in for the VO GUI window classes (Window, AppWindow, ShellWindow, TopAppWindow, ChildAppWindow, DialogWindow, DataWindow, DataDialog, SplitWindow).
using System;
using System.Collections.Generic;
using System.Linq;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;

namespace VO
{
	/// <summary>A window: owns controls, a menu, a tool bar and a status bar; shows itself on the console.</summary>
	public unsafe class Window : __GuiObject
	{
		protected __Array aControls = new __Array();
		protected object oMenu;
		protected object oToolBar;
		protected object oStatusBar;
		protected __Usual uAccelerator;
		protected __Usual uIcon;
		protected __Usual uResult;
		protected bool lModal;
		protected int nTimerInterval;
		protected bool lTimerOneTime;
		protected internal bool lModalRunning;

		[ClipperCallingConvention(new string[] { "oOwner" })]
		public Window(params __Usual[] args)
		{
			oParent = G.Obj(args, 0);
		}

		// ---- properties
		public virtual __Usual Menu
		{
			get => G.U(oMenu);
			set { oMenu = G.Obj(value); if (oMenu is Menu m) m.__Owner = this; }
		}
		public virtual __Usual ToolBar { get => G.U(oToolBar); set { oToolBar = G.Obj(value); if (oToolBar is Control c && c.oParent == null) c.oParent = this; } }
		public virtual __Usual StatusBar { get => G.U(oStatusBar); set => oStatusBar = G.Obj(value); }
		public virtual __Usual Accelerator { get => uAccelerator; set => uAccelerator = value; }
		public virtual __Usual Icon { get => uIcon; set => uIcon = value; }
		public virtual __Usual IconSm { get => uIcon; set => uIcon = value; }
		public virtual __Usual Result => uResult;
		public virtual __Usual Controls => aControls;
		public virtual __Usual Server => G.U(oAttachedServer);
		public virtual __Usual Active => ReferenceEquals(Screen.Active, this);

		/// <summary>The controls of this window (the stand-in's list).</summary>
		public IList<Control> __Controls
		{
			get { var l = new List<Control>(); foreach (__Usual u in aControls) if (__Usual.ToObject(u) is Control c) l.Add(c); return l; }
		}
		internal bool __IsOpen => lVisible && !lDestroyed;
		/// <summary>A tab control's page: on the screen only while it is that tab control's selected page.</summary>
		internal TabControl __PageOf;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GetAllChildren(params __Usual[] args) => Controls;

		internal void __AddControl(Control c) { if (!__Controls.Contains(c)) { aControls.Add(new __Usual(c)); __ControlAdded(c); } }
		internal virtual void __ControlAdded(Control c) { }

		internal void __RemoveControl(Control c)
		{
			var l = __Controls; int i = l.IndexOf(c);
			if (i >= 0) G.Del(ref aControls, i);
		}

		// ---- show, close
		[ClipperCallingConvention(new string[] { "kShowState" })]
		public override __Usual Show(params __Usual[] args)
		{
			bool first = !lVisible;
			lVisible = true;
			Screen.Open(this);
			if (first) { Screen.Announce(this); __PaintPending = true; }
			return __Usual._NIL;
		}

		/// <summary>Shown and not yet painted: the message loop sends the first paint (Expose) when it next waits for input.</summary>
		internal bool __PaintPending;

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Hide(params __Usual[] args) { lVisible = false; return __Usual._NIL; }

		[ClipperCallingConvention(new string[] { "oEvent" })]
		public virtual __Usual QueryClose(params __Usual[] args) => true;

		/// <summary>The window is closing (after QueryClose agreed to WM_CLOSE); the destroy follows it, as in VO. Called by itself it destroys nothing.</summary>
		[ClipperCallingConvention(new string[] { "oEvent" })]
		public virtual __Usual Close(params __Usual[] args) => true;

		/// <summary>As VO, posts WM_CLOSE (sends it with lSendMessage TRUE): QueryClose decides whether the window closes.</summary>
		[ClipperCallingConvention(new string[] { "lSendMessage" })]
		public virtual __Usual EndWindow(params __Usual[] args)
		{
			if (lDestroyed) return true;
			if (G.Logic(G.Arg(args, 0))) Dispatch(new Event(__Usual._NIL, WM_CLOSE));
			else Screen.PostClose(this);
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Destroy(params __Usual[] args)
		{
			if (lDestroyed) return __Usual._NIL;
			foreach (Control c in __Controls) c.Destroy();
			foreach (Window w in Screen.ChildrenOf(this)) w.Destroy();	// as DestroyWindow: its pages, panes and owned windows go with it
			base.Destroy();
			nTimerInterval = 0;
			Screen.Closed(this);
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Center(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "nInterval", "lOneTime" })]
		public virtual __Usual RegisterTimer(params __Usual[] args)
		{
			nTimerInterval = G.Int(G.Arg(args, 0));
			lTimerOneTime = G.Logic(G.Arg(args, 1));
			if (nTimerInterval > 0) Screen.TimerRegistered(this);
			return true;
		}

		internal bool __HasTimer => nTimerInterval > 0 && !lDestroyed;
		internal void __TimerFired() { if (lTimerOneTime) nTimerInterval = 0; }

		[ClipperCallingConvention(new string[] { "nRegion", "cText" })]
		public virtual __Usual SetCaption(params __Usual[] args) { cCaption = G.Str(G.Arg(args, 0)); return true; }

		[ClipperCallingConvention(new string[] { "cText", "nRegion" })]
		public virtual __Usual StatusMessage(params __Usual[] args)
		{
			if (oStatusBar is StatusBar sb) sb.SetText(G.Arg(args, 0));
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableStatusBar(params __Usual[] args) { if (oStatusBar == null && G.Logic(G.Arg(args, 0), true)) oStatusBar = new StatusBar(this); return G.U(oStatusBar); }

		[ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableToolBar(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "kBorderType" })]
		public virtual __Usual EnableBorder(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableMaxBox(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableMinBox(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableSystemMenu(params __Usual[] args) => __Usual._NIL;

		// ---- events of the window
		[ClipperCallingConvention(new string[] { "oEvent" })]
		public virtual __Usual Activate(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oEvent" })]
		public virtual __Usual DeActivate(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Timer(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public virtual __Usual ButtonClick(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public virtual __Usual ButtonDoubleClick(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public virtual __Usual EditChange(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oEditFocusChangeEvent" })]
		public virtual __Usual EditFocusChange(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public virtual __Usual ListBoxSelect(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public virtual __Usual ListBoxClick(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oListViewItemEvent" })]
		public virtual __Usual ListViewItemChanged(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oListViewItemEvent" })]
		public virtual __Usual ListViewItemChanging(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oListViewColumnClickEvent" })]
		public virtual __Usual ListViewColumnClick(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oListViewKeyEvent" })]
		public virtual __Usual ListViewKeyDown(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oListViewMouseEvent" })]
		public virtual __Usual ListViewMouseButtonDown(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oListViewMouseEvent" })]
		public virtual __Usual ListViewMouseButtonDoubleClick(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oTreeViewSelectionEvent" })]
		public virtual __Usual TreeViewSelectionChanged(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oTreeViewKeyEvent" })]
		public virtual __Usual TreeViewKeyDown(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oTreeViewMouseEvent" })]
		public virtual __Usual TreeViewMouseButtonDoubleClick(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oControlNotifyEvent" })]
		public virtual __Usual TabSelect(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oControlNotifyEvent" })]
		public virtual __Usual TabSelectionChanging(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oDateTimeSelectionEvent" })]
		public virtual __Usual DateTimeSelectionChanged(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oMonthCalSelectionEvent" })]
		public virtual __Usual MonthCalSelectionChanged(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oMenuInitEvent" })]
		public virtual __Usual MenuInit(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oMenuSelectEvent" })]
		public virtual __Usual MenuSelect(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oScrollEvent" })]
		public virtual __Usual HorizontalScroll(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oScrollEvent" })]
		public virtual __Usual VerticalScroll(params __Usual[] args) => __Usual._NIL;
		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public virtual __Usual ControlNotify(params __Usual[] args) => __Usual._NIL;

		/// <summary>A menu command: the window's (or its owner's) method named after the item, else nothing.</summary>
		[ClipperCallingConvention(new string[] { "oMenuCommandEvent" })]
		public virtual __Usual MenuCommand(params __Usual[] args)
		{
			if (G.Obj(args, 0) is MenuCommandEvent e)
				__CommandFromEvent(e);
			return __Usual._NIL;
		}

		/// <summary>Calls the method named after the event's command on this window or one of its owners; true when one had it.</summary>
		[ClipperCallingConvention(new string[] { "oEvent" })]
		public virtual __Usual __CommandFromEvent(params __Usual[] args)
		{
			object e = G.Obj(args, 0);
			string name = "";
			if (e is MenuCommandEvent m) name = G.Str(m.NameSym);
			else if (e is ControlEvent c) name = G.Str(c.NameSym);
			else if (e != null && RT.IsAccess(e, "NameSym")) name = G.Str(RT.IVarGet(e, "NameSym"));
			if (name.Length == 0) return false;
			for (object o = this; o != null; o = (o as __GuiObject)?.oParent)
			{
				if (G.TrySend(o, name, out _)) return true;
				if (!(o is __GuiObject)) break;
			}
			return false;
		}

		internal override void __DispatchMore(Event e, __Usual ue)
		{
			switch (e.uMsg)
			{
				case WM_CLOSE:
					if ((bool)QueryClose(ue)) { Close(ue); if (!lDestroyed) Destroy(); }
					break;
				case WM_TIMER:
					Timer();
					break;
				case WM_INITMENU:
					MenuInit(ue);
					break;
				case WM_COMMAND:
					if (e is MenuCommandEvent) { if (!(bool)__CommandFromEvent(ue)) MenuCommand(ue); }	// as VO: the method named after the item, else MenuCommand
					else if (e is ControlEvent ce) __ControlCommand(ce, ue);
					break;
				case WM_NOTIFY:
					if (e is ControlEvent ne) __ControlCommand(ne, ue);
					break;
			}
		}

		/// <summary>Hands a control's notification to the matching hook.</summary>
		internal virtual void __ControlCommand(ControlEvent ce, __Usual ue)
		{
			object ctl = __Usual.ToObject(ce.Control);
			switch (ce.__Notify)
			{
				case NotifyKind.Click:
					if (ctl is Button) __CommandFromEvent(ue);	// as VO: a button (push, check, radio) calls the method named after it
					ButtonClick(ue);
					break;
				case NotifyKind.EditChange: EditChange(ue); break;
				case NotifyKind.EditFocus: EditFocusChange(ue); break;
				case NotifyKind.ListSelect: ListBoxSelect(ue); break;
				case NotifyKind.ListClick: ListBoxClick(ue); break;
				case NotifyKind.ItemChanged: ListViewItemChanged(ue); break;
				case NotifyKind.ColumnClick: ListViewColumnClick(ue); break;
				case NotifyKind.ListKey: ListViewKeyDown(ue); break;
				case NotifyKind.ListDoubleClick: ListViewMouseButtonDoubleClick(ue); break;
				case NotifyKind.TreeSelect: TreeViewSelectionChanged(ue); break;
				case NotifyKind.TreeKey: TreeViewKeyDown(ue); break;
				case NotifyKind.TreeDoubleClick: TreeViewMouseButtonDoubleClick(ue); break;
				case NotifyKind.TabSelect: TabSelect(ue); break;
				case NotifyKind.DateChange: if (ctl is MonthCalendar) MonthCalSelectionChanged(ue); else DateTimeSelectionChanged(ue); break;
			}
		}

		[ClipperCallingConvention(new string[] { "nImageList", "oRange" })]
		public virtual __Usual GetImageList(params __Usual[] args) => new ImageList(0, new Dimension(16, 16));

		[ClipperCallingConvention(new string[] { "kNotification", "uDescription" })]
		public virtual __Usual Notify(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "oServer" })]
		public virtual __Usual Use(params __Usual[] args)
		{
			oAttachedServer = G.Obj(args, 0);
			if (oAttachedServer != null) G.TrySend(oAttachedServer, "RegisterClient", out _, new __Usual(this));
			return true;
		}

		[ClipperCallingConvention(new string[] { "nRegion", "cText" })]
		public virtual __Usual ToTop(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Minimize(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Maximize(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
		public virtual __Usual PostInit(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
		public virtual __Usual PreInit(params __Usual[] args) => __Usual._NIL;

		public virtual __Usual __FormSurface => new __Usual(this);

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual __GetFormSurface(params __Usual[] args) => new __Usual(this);

		public override string ToString() => GetType().Name + " " + cCaption;
	}

	/// <summary>A window of the application (frame with menu, tool bar and status bar).</summary>
	public class AppWindow : Window
	{
		[ClipperCallingConvention(new string[] { "oOwner", "lManaged", "lImpl" })]
		public AppWindow(params __Usual[] args) : base(args) { }
	}

	/// <summary>The MDI frame window: its children are the other windows.</summary>
	public class ShellWindow : AppWindow
	{
		[ClipperCallingConvention(new string[] { "oOwner" })]
		public ShellWindow(params __Usual[] args) : base(args) { }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GetActiveChild(params __Usual[] args) => G.U(Screen.ActiveChildOf(this));

		[ClipperCallingConvention(new string[] { "kArrangeStyle" })]
		public virtual __Usual Arrange(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual CloseAll(params __Usual[] args)
		{
			foreach (Window w in Screen.ChildrenOf(this)) w.EndWindow();
			return true;
		}
	}

	/// <summary>A top-level application window.</summary>
	public class TopAppWindow : AppWindow
	{
		[ClipperCallingConvention(new string[] { "oOwner", "lManaged", "lImpl" })]
		public TopAppWindow(params __Usual[] args) : base(args) { }
	}

	/// <summary>A child window of a shell window.</summary>
	public class ChildAppWindow : AppWindow
	{
		[ClipperCallingConvention(new string[] { "oOwner", "lManaged", "lImpl" })]
		public ChildAppWindow(params __Usual[] args) : base(args) { }

		// a child window without a menu of its own shows its owner's (the shell's) menu, and answers it
		public override __Usual Menu { get => oMenu == null && oParent is Window w ? w.Menu : base.Menu; set => base.Menu = value; }
	}

	/// <summary>A window split into panes, each pane a window or control.</summary>
	public class SplitWindow : ChildAppWindow
	{
		protected readonly Dictionary<int, object> aPanes = new Dictionary<int, object>();
		protected readonly Dictionary<int, Dimension> aPaneSizes = new Dictionary<int, Dimension>();

		[ClipperCallingConvention(new string[] { "oOwner", "lHorizontalDrag", "lVerticalDrag", "kAlignment" })]
		public SplitWindow(params __Usual[] args) : base(G.Arg(args, 0)) { }

		[ClipperCallingConvention(new string[] { "oWindow", "nPane" })]
		public virtual __Usual SetPaneClient(params __Usual[] args)
		{
			aPanes[G.Int(G.Arg(args, 1), 1)] = G.Obj(args, 0);
			return true;
		}

		[ClipperCallingConvention(new string[] { "nPane" })]
		public virtual __Usual GetPaneClient(params __Usual[] args) => aPanes.TryGetValue(G.Int(G.Arg(args, 0), 1), out object o) ? G.U(o) : __Usual._NIL;

		[ClipperCallingConvention(new string[] { "oDimension", "nPane" })]
		public virtual __Usual SetPaneSize(params __Usual[] args)
		{
			if (G.Obj(args, 0) is Dimension d) aPaneSizes[G.Int(G.Arg(args, 1), 1)] = d;
			return true;
		}

		[ClipperCallingConvention(new string[] { "nPane" })]
		public virtual __Usual GetPaneSize(params __Usual[] args) => aPaneSizes.TryGetValue(G.Int(G.Arg(args, 0), 1), out Dimension d) ? new Dimension(d.Width, d.Height) : new Dimension(0, 0);

		/// <summary>Hides the pane's client (its window or control); ShowPane shows it again.</summary>
		[ClipperCallingConvention(new string[] { "nPane" })]
		public virtual __Usual HidePane(params __Usual[] args)
		{
			if (aPanes.TryGetValue(G.Int(G.Arg(args, 0), 1), out object o) && o is __GuiObject g) g.Hide();
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "nPane" })]
		public virtual __Usual ShowPane(params __Usual[] args)
		{
			if (aPanes.TryGetValue(G.Int(G.Arg(args, 0), 1), out object o) && o is __GuiObject g) g.Show();
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Layout(params __Usual[] args) => __Usual._NIL;

		public virtual __Usual SplitBarBackground { get; set; }
		public virtual __Usual SplitBarFrameBackground { get; set; }
		public virtual __Usual SplitBarSize { get; set; }

		/// <summary>The panes in order.</summary>
		public IEnumerable<KeyValuePair<int, object>> __Panes => aPanes;
	}

	/// <summary>A dialog: modal unless created with lModal FALSE; a modal Show returns EndDialog's value.</summary>
	public class DialogWindow : Window
	{
		protected bool lEnded;

		[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
		public DialogWindow(params __Usual[] args) : base(G.Arg(args, 0))
		{
			__SetId(G.Arg(args, 1));
			lModal = G.Logic(G.Arg(args, 2), true);
			uResult = 0;
		}

		public virtual __Usual IsModal => lModal;
		/// <summary>Shown as a modeless dialog of its own (SHOW_MODELESS = 3), not as a page or pane of its owner.</summary>
		internal bool __OwnDialog;

		[ClipperCallingConvention(new string[] { "kShowState" })]
		public override __Usual Show(params __Usual[] args)
		{
			if (G.Int(G.Arg(args, 0)) == 3) __OwnDialog = true;
			base.Show(args);
			if (!lModal) return __Usual._NIL;
			Screen.RunModal(this, () => lEnded || lDestroyed);
			return uResult;
		}

		[ClipperCallingConvention(new string[] { "kShowState" })]
		public virtual __Usual ExecModal(params __Usual[] args) { lModal = true; return Show(args); }

		[ClipperCallingConvention(new string[] { "iResult" })]
		public virtual __Usual EndDialog(params __Usual[] args)
		{
			uResult = G.Int(G.Arg(args, 0));
			lEnded = true;
			Destroy();
			return true;
		}

		[ClipperCallingConvention(new string[] { "oEvent" })]
		public override __Usual Close(params __Usual[] args)
		{
			if (!lEnded) { lEnded = true; }
			return base.Close(args);
		}

		[ClipperCallingConvention(new string[] { "kStyle", "lEnable" })]
		public override __Usual SetStyle(params __Usual[] args) => true;
	}

	/// <summary>The form surface of a data window (the browser's owner); its area and events are the data window's.</summary>
	public class __FormDialogWindow : Window
	{
		public __FormDialogWindow(DataWindow oOwner) : base(new __Usual(oOwner)) { }
		public override __Usual CanvasArea => ((Window)oParent).CanvasArea;
		public override __Usual Dispatch(params __Usual[] args) => ((Window)oParent).Dispatch(args);
	}

	/// <summary>A window showing a data server's record (form view) or its rows (browse view).</summary>
	public class DataWindow : ChildAppWindow
	{
		protected object oBrowser;
		protected __Symbol symView = new __Symbol("FORMVIEW");
		protected __Usual oSurface;
		protected __Usual oFormFrame;
		protected __Array aSubForms = new __Array();
		protected object oDCCurrentControl;
		protected bool lEnded;

		[ClipperCallingConvention(new string[] { "oOwner", "oSource", "nResourceID", "nDialogStyle" })]
		public DataWindow(params __Usual[] args) : base(G.Arg(args, 0))
		{
			__SetId(G.Arg(args, 1));
			lModal = G.Int(G.Arg(args, 3)) != 0;
			uResult = 0;
		}

		public override __Usual Server => G.U(oAttachedServer);
		// as in VO, the browser sits in the window's form surface (its Owner), whose Owner is the data window
		public virtual __Usual Browser { get => G.U(oBrowser); set { oBrowser = G.Obj(value); if (oBrowser is Control c && ReferenceEquals(c.oParent, this)) c.oParent = __FormWindow; } }
		private Window oFormWindow;
		public virtual Window __FormWindow => oFormWindow ?? (oFormWindow = new __FormDialogWindow(this));
		public virtual __Usual CurrentView => symView;
		public virtual __Usual ViewAs(params __Usual[] args) { symView = G.Sym(G.Arg(args, 0)); return true; }
		public virtual __Usual ViewForm(params __Usual[] args) { symView = new __Symbol("FORMVIEW"); return true; }
		public virtual __Usual ViewTable(params __Usual[] args) { symView = new __Symbol("BROWSEVIEW"); return true; }
		/// <summary>Shows its browse view: VO hides the form surface and its controls then.</summary>
		internal bool __BrowseView => symView == new __Symbol("BROWSEVIEW");
		public virtual __Usual Subforms => aSubForms;
		public virtual __Usual SubForms => Subforms;
		public virtual __Usual Surface => oSurface.IsNil ? new __Usual(this) : oSurface;
		public virtual __Usual FormFrame => oFormFrame.IsNil ? new __Usual(this) : oFormFrame;
		public virtual __Usual CurrentControl { get => G.U(oDCCurrentControl); set => oDCCurrentControl = G.Obj(value); }
		public virtual __Usual StatusMessageFont { get; set; }

		// as the dialog manager gives a new dialog's first control that takes the focus (no static text, group box or picture)
		// the focus, that control is the data window's current control until another one gets it
		internal override void __ControlAdded(Control c)
		{
			if (oDCCurrentControl == null && !(c is FixedText || c is GroupBox || c is FixedIcon || c is FixedBitmap)) oDCCurrentControl = c;
		}

		internal bool __HasSubForm(object o) { foreach (__Usual u in aSubForms) if (ReferenceEquals(__Usual.ToObject(u), o)) return true; return false; }

		/// <summary>Makes the window a sub form (page) of this window; as in VO, a sub form without a server of its own uses this window's.</summary>
		internal void __AddSubForm(object o)
		{
			if (__HasSubForm(o)) return;
			aSubForms.Add(new __Usual(o));
			if (o is DataWindow dw && dw.oAttachedServer == null && oAttachedServer != null) dw.Use(new __Usual(oAttachedServer));
		}

		[ClipperCallingConvention(new string[] { "kShowState" })]
		public override __Usual Show(params __Usual[] args)
		{
			base.Show(args);
			if (lModal) { Screen.RunModal(this, () => lEnded || lDestroyed); return uResult; }
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "iResult" })]
		public virtual __Usual EndDialog(params __Usual[] args) { uResult = G.Int(G.Arg(args, 0)); lEnded = true; Destroy(); return true; }

		[ClipperCallingConvention(new string[] { "oServer" })]
		public override __Usual Use(params __Usual[] args)
		{
			object oOld = oAttachedServer;
			base.Use(args);
			foreach (Control c in __Controls) c.__LinkTo(oAttachedServer);
			// the sub forms that shared this window's server (or had none) share the new one
			foreach (__Usual u in aSubForms)
				if (__Usual.ToObject(u) is DataWindow dw && (dw.oAttachedServer == null || ReferenceEquals(dw.oAttachedServer, oOld)) && !ReferenceEquals(dw.oAttachedServer, oAttachedServer))
					dw.Use(new __Usual(oAttachedServer));
			return true;
		}

		// ---- the server's record through the window
		[ClipperCallingConvention(new string[] { "uField" })]
		public virtual __Usual FIELDGET(params __Usual[] args) => oAttachedServer == null ? __Usual._NIL : RT.Send(oAttachedServer, "FIELDGET", G.Arg(args, 0));

		[ClipperCallingConvention(new string[] { "uField", "uValue" })]
		public virtual __Usual FIELDPUT(params __Usual[] args) => oAttachedServer == null ? __Usual._NIL : RT.Send(oAttachedServer, "FIELDPUT", G.Arg(args, 0), G.Arg(args, 1));

		private __Usual ServerCall(string name, params __Usual[] a)
		{
			if (oAttachedServer == null) return false;
			__Usual r = RT.Send(oAttachedServer, name, a);
			__Refresh();
			return r;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GoTop(params __Usual[] args) => ServerCall("GoTop");
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GoBottom(params __Usual[] args) => ServerCall("GoBottom");
		[ClipperCallingConvention(new string[] { "nRecord" })]
		public virtual __Usual GoTo(params __Usual[] args) => ServerCall("GoTo", G.Arg(args, 0));
		[ClipperCallingConvention(new string[] { "nRecords" })]
		public virtual __Usual Skip(params __Usual[] args) => ServerCall("Skip", args.Length > 0 ? args[0] : 1);
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual SkipNext(params __Usual[] args) => ServerCall("Skip", 1);
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual SkipPrevious(params __Usual[] args) => ServerCall("Skip", -1);
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Append(params __Usual[] args) => ServerCall("Append");
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Delete(params __Usual[] args) => ServerCall("Delete");
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Commit(params __Usual[] args) { __Gather(); aUndo.Clear(); return ServerCall("Commit"); }
		/// <summary>Undoes the changes since the last commit or move: the fields the controls wrote get their values back, the controls show them.</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual UndoAll(params __Usual[] args)
		{
			lGathering = true;
			try { foreach (var u in aUndo) RT.Send(u.Item1, "FIELDPUT", (__Usual)u.Item2, u.Item3); } finally { lGathering = false; aUndo.Clear(); }
			__Scatter();
			return true;
		}
		// {server, field, value before the window wrote it} since the last commit or move
		private readonly List<Tuple<object, __Symbol, __Usual>> aUndo = new List<Tuple<object, __Symbol, __Usual>>();
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual CheckStatus(params __Usual[] args) => true;
		[ClipperCallingConvention(new string[] { "oError" })]
		public virtual __Usual Error(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "kNotification", "uDescription" })]
		public override __Usual Notify(params __Usual[] args)
		{
			// field changes the window itself writes (__Gather) don't re-read its controls; as VO, a field change (NOTIFYFIELDCHANGE)
			// refreshes the controls of that field only, so a value typed in another control stays; before the server moves or
			// commits (NOTIFYINTENTTOMOVE) the window writes its changed controls
			int kNotification = G.Int(G.Arg(args, 0));
			if (kNotification == DataServer.NOTIFYINTENTTOMOVE)
			{
				if (!lGathering) __Gather();
				return true;
			}
			if (!lGathering && kNotification == DataServer.NOTIFYFIELDCHANGE && G.Arg(args, 1).IsSymbol)
				foreach (Control c in __Controls.Where(c => c.__Field.ToString() == G.Arg(args, 1).ToString())) c.__Scatter();
			else if (!lGathering) __Scatter();
			if (kNotification >= DataServer.NOTIFYRECORDCHANGE) aUndo.Clear();	// the server moved: nothing to undo
			return true;
		}
		private bool lGathering;

		/// <summary>Fills the data-aware controls from the server's current record.</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual __Scatter(params __Usual[] args) { __Refresh(); return __Usual._NIL; }

		/// <summary>Writes the changed data-aware controls to the server.</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual __Gather(params __Usual[] args)
		{
			__Write(__Controls.ToArray());
			return true;
		}

		internal void __Refresh() { foreach (Control c in __Controls) c.__Scatter(); }

		/// <summary>As in VO, a data-aware control writes its changed value to the server when it loses the focus, a check box or
		/// radio button when it is clicked (ButtonClick), a list or combo box when an item is selected (ListBoxSelect).</summary>
		internal override void __ControlCommand(ControlEvent ce, __Usual ue)
		{
			bool lWrite = ce is EditFocusChangeEvent fe ? !fe.__GotFocus : ce.__Notify == NotifyKind.ListSelect || ce.__Notify == NotifyKind.Click && __Usual.ToObject(ce.Control) is Button && !(__Usual.ToObject(ce.Control) is PushButton);
			if (lWrite && __Usual.ToObject(ce.Control) is Control c && __Controls.Contains(c)) __Write(c);
			base.__ControlCommand(ce, ue);
		}

		// writes the controls' changed values to the server, keeping the values they replace for UndoAll
		private void __Write(params Control[] aControls)
		{
			lGathering = true;
			try
			{
				foreach (Control c in aControls)
				{
					if ((bool)c.Modified && c.__LinkedServer is object srv && !aUndo.Exists(u => ReferenceEquals(u.Item1, srv) && u.Item2.ToString() == c.__Field.ToString()))
						aUndo.Add(Tuple.Create(srv, c.__Field, RT.Send(srv, "FIELDGET", c.__Field)));
					c.__Gather();
				}
			}
			finally { lGathering = false; }
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual __Unlink(params __Usual[] args)
		{
			if (oAttachedServer != null) G.TrySend(oAttachedServer, "UnRegisterClient", out _, new __Usual(this));
			oAttachedServer = null;
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual __AutoLayout(params __Usual[] args) => __Usual._NIL;

		public virtual DataWindow __AutoCreateBrowser() => this;
	}

	/// <summary>A data window in a dialog frame.</summary>
	public class DataDialog : DataWindow
	{
		[ClipperCallingConvention(new string[] { "oOwner", "oSource", "nResourceID", "nDialogStyle" })]
		public DataDialog(params __Usual[] args) : base(args) { lModal = true; }

		[ClipperCallingConvention(new string[] { "nItem" })]
		public virtual __Usual ChangeItem(params __Usual[] args) => __Usual._NIL;
	}
}
