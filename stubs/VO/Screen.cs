// Stand-in for the VO GUI message loop and screen: reads the user's actions as text lines from standard input and prints windows as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using XSharp;
using RT = XSharp.RT.Functions;

namespace VO
{
	/// <summary>
	/// The console screen of the stand-in. App.Exec and a modal Show read one command per line:
	///   show | windows | set CTL TEXT | pick CTL ITEM | check CTL [on|off] | click CTL | dblclick CTL | drag CTL X1 Y1 X2 Y2 |
	///   column CTL COL | menu ID-or-NAME | key [CTL] KEY | focus CTL | timer | close | activate N | quit | # comment
	/// A message box with a choice takes its answer (yes, no, ok, cancel, abort, retry, ignore) from the next line;
	/// a file dialog takes a path, an input box its text. At the end of input a modal dialog closes as cancelled and Exec returns.
	/// Before it waits for a line, the loop paints the windows shown since (Expose), as Windows does when its queue is empty.
	/// </summary>
	public static class Screen
	{
		private static readonly List<Window> open = new List<Window>();
		private static readonly Stack<Window> modal = new Stack<Window>();
		private static bool anyOpened;

		/// <summary>Where the commands come from (standard input unless set) and where the screen goes.</summary>
		public static TextReader Input { get => input; set { input = value; inputSet = true; } }
		private static TextReader input;
		private static bool inputSet;
		public static TextWriter Output { get; set; }
		public static bool EndOfInput { get; private set; }
		public static bool QuitRequested { get; set; }
		internal static object Focused { get; set; }

		private static TextReader In => Input ?? Console.In;
		private static TextWriter Out => Output ?? Console.Out;

		/// <summary>Starts over (for tests): no windows, input not yet ended.</summary>
		public static void Reset() { open.Clear(); timers.Clear(); modal.Clear(); posted.Clear(); anyOpened = false; EndOfInput = false; QuitRequested = false; Focused = null; }

		public static IList<Window> OpenWindows => open.ToList();

		/// <summary>The window the user's actions go to: the innermost modal one, else the last opened.</summary>
		public static Window Active
		{
			get
			{
				if (modal.Count > 0) return modal.Peek();
				return open.LastOrDefault(w => w.__IsOpen && !IsPageOrPane(w)) ?? open.LastOrDefault(w => w.__IsOpen);
			}
		}

		private static bool IsPageOrPane(Window w) => !(w is DialogWindow d && d.__OwnDialog) && w.__OwnerObject is Window o && !(o is ShellWindow) && (open.Contains(o) || o is DataWindow dw && dw.__HasSubForm(w));

		private static readonly List<Window> timers = new List<Window>();

		/// <summary>A window registered a timer (RegisterTimer).</summary>
		internal static void TimerRegistered(Window w) { if (!timers.Contains(w)) timers.Add(w); }

		// an open window, or one whose owner chain leads to an open window
		private static bool OnScreen(Window w)
		{
			for (object o = w; o is Window x; o = x.__OwnerObject) if (x.__IsOpen && open.Contains(x)) return true;
			return false;
		}

		internal static void Open(Window w) { open.Remove(w); open.Add(w); anyOpened = true; }
		internal static void Closed(Window w) { open.Remove(w); }
		internal static Window ActiveChildOf(Window shell) => open.LastOrDefault(w => ReferenceEquals(w.__OwnerObject, shell) && w.__IsOpen);
		internal static IEnumerable<Window> ChildrenOf(Window shell) => open.Where(w => ReferenceEquals(w.__OwnerObject, shell)).ToList();

		internal static void Announce(Window w)
		{
			if (IsPageOrPane(w)) return;
			Out.WriteLine("=== " + G.Str(w.Caption) + " [" + w.GetType().Name + "] opened");
		}

		private static string ReadLine()
		{
			if (EndOfInput) return null;
			string l = In.ReadLine();
			if (l == null) EndOfInput = true;
			return l;
		}

		private static readonly List<Window> posted = new List<Window>();

		/// <summary>A WM_CLOSE posted by EndWindow: the window gets it when the loop next takes its messages, as from its queue.</summary>
		internal static void PostClose(Window w) { if (!posted.Contains(w)) posted.Add(w); }

		/// <summary>Delivers the posted closes, then sends the first paint (Expose) to the windows shown since the loop last waited.</summary>
		internal static void Paint()
		{
			foreach (Window w in posted.ToList())
			{
				posted.Remove(w);
				if (w.__IsAlive) Guarded(() => w.Dispatch(new Event(__Usual._NIL, __GuiObject.WM_CLOSE)));
			}
			foreach (Window w in open.ToList())
			{
				if (!w.__PaintPending || !w.__IsOpen) continue;
				w.__PaintPending = false;
				Guarded(() => w.Dispatch(new ExposeEvent(w)));
			}
		}

		/// <summary>Runs the loop until done() is true, the input ends, the application quits, or (for Exec) no window is left.</summary>
		internal static void RunLoop(Func<bool> done)
		{
			while (!done() && !QuitRequested)
			{
				if (anyOpened && open.Count == 0) break;
				Paint();
				if (done() || QuitRequested || (anyOpened && open.Count == 0)) break;
				string line = ReadLine();
				if (line == null) break;
				Execute(line);
			}
		}

		/// <summary>Runs a modal window's loop; at the end of input it closes as cancelled.</summary>
		internal static void RunModal(Window w, Func<bool> done)
		{
			// the program's standard input has ended (no test feeds Input): nothing can answer the dialog, so the program ends
			if (EndOfInput && IsProgram) EndProgram(G.Str(w.Caption) + ": input has ended, nothing can answer it");
			modal.Push(w);
			w.lModalRunning = true;
			try
			{
				while (!done() && !QuitRequested)
				{
					Paint();
					if (done()) break;
					string line = ReadLine();
					if (line == null) break;
					Execute(line);
				}
				if (!done() && QuitRequested && IsProgram) EndProgram("quit");	// as closing the program: no code after the dialog runs
				if (!done())
				{
					Out.WriteLine("=== " + G.Str(w.Caption) + " cancelled");
					w.Destroy();
				}
			}
			finally
			{
				w.lModalRunning = false;
				if (modal.Count > 0 && ReferenceEquals(modal.Peek(), w)) modal.Pop();
			}
		}

		private static bool IsProgram => !inputSet && System.Reflection.Assembly.GetEntryAssembly() != null;

		private static void EndProgram(string why)
		{
			Out.WriteLine("=== " + why + "; the program ends");
			Out.Flush();
			Environment.Exit(0);
		}

		/// <summary>Prints a message box; a box with a choice reads the answer.</summary>
		internal static int MessageBox(string caption, string text, int kType)
		{
			int buttons = kType & 0xF;
			Out.WriteLine("*** " + caption + ": " + text.Replace("\r\n", " / ").Replace("\n", " / "));
			if (buttons == 0) return 1;
			string[] names = { "ok", "ok/cancel", "abort/retry/ignore", "yes/no/cancel", "yes/no", "retry/cancel" };
			int[] defaults = { 1, 2, 3, 2, 7, 2 };
			Out.WriteLine("    answer: " + (buttons < names.Length ? names[buttons] : "ok"));
			string a = ReadLine();
			int def = buttons < defaults.Length ? defaults[buttons] : 1;
			if (a == null) return def;
			switch (a.Trim().ToLowerInvariant())
			{
				case "ok": return 1;
				case "cancel": return 2;
				case "abort": return 3;
				case "retry": return 4;
				case "ignore": return 5;
				case "yes": case "ja": case "y": case "j": return 6;
				case "no": case "nein": case "n": return 7;
				default: return def;
			}
		}

		/// <summary>Asks for a line (file dialogs, input boxes); null at the end of input.</summary>
		public static string AskLine(string prompt)
		{
			Out.WriteLine("??? " + prompt);
			string l = ReadLine();
			return l?.Trim();
		}

		// ---- commands
		public static void Execute(string line)
		{
			string l = (line ?? "").Trim();
			if (l.Length == 0 || l.StartsWith("#")) return;
			string cmd = Word(ref l).ToLowerInvariant();
			Window w = Active;
			try
			{
				switch (cmd)
				{
					case "show":
						if (w == null) Out.WriteLine("(no window)"); else Print(w, "");
						return;
					case "windows":
						for (int i = 0; i < open.Count; i++)
							Out.WriteLine((ReferenceEquals(open[i], w) ? "* " : "  ") + (i + 1) + ". " + G.Str(open[i].Caption) + " [" + open[i].GetType().Name + "]");
						return;
					case "activate":
						{
							Window x = int.TryParse(l, out int n) && n >= 1 && n <= open.Count ? open[n - 1] : open.FirstOrDefault(o => G.Str(o.Caption).IndexOf(l, StringComparison.OrdinalIgnoreCase) >= 0);
							if (x == null || modal.Count > 0) { Out.WriteLine("?? no such window"); return; }
							open.Remove(x); open.Add(x);
							x.Activate(new Event());
							return;
						}
					case "quit":
						QuitRequested = true;
						return;
					case "timer":
						// every window whose timer runs: the open ones and their child windows, pages and panes (shown or not)
						foreach (Window t in timers.ToList())
							if (t.__HasTimer && OnScreen(t)) { t.__TimerFired(); t.Dispatch(new Event(__Usual._NIL, __GuiObject.WM_TIMER)); }
						return;
					case "close":
						if (w == null) { Out.WriteLine("?? no window"); return; }
						w.Dispatch(new Event(__Usual._NIL, __GuiObject.WM_CLOSE));
						if (!w.__IsOpen) Out.WriteLine("=== " + G.Str(w.Caption) + " closed");
						return;
					case "menu":
						{
							// the window's own menu (or its owners'), then the context menus of the focused control and of the window (also by an item's caption);
							// a context menu's command goes to the window that owns the control
							__GuiObject mw = w, target = w;
							Menu m = null;
							Menu.MenuItem it = null;
							for (object o = w; it == null && o is Window ow; o = modal.Count > 0 ? null : ow.__OwnerObject) { if (G.Obj(ow.Menu) is Menu mm) { m = mm; mw = ow; it = m.__Find(l.Trim()); } }
							Control fc = w == null ? null : Surfaces(w).Distinct().SelectMany(s => s.__Controls).FirstOrDefault(c => ReferenceEquals(c, Focused));
							if (it == null && fc != null)
								foreach (Menu cm in fc.__ContextMenus())
									if ((it = cm.__Find(l.Trim()) ?? cm.__FindCaption(l.Trim())) != null) { m = cm; mw = target = OwnerOf(fc); break; }
							if (it == null && w != null && G.Obj(w.ContextMenu) is Menu wm && (it = wm.__Find(l.Trim()) ?? wm.__FindCaption(l.Trim())) != null) { m = wm; mw = target = w; }
							if (it == null) { Out.WriteLine("?? no menu item " + l); return; }
							if (it.Disabled) { Out.WriteLine("?? menu item disabled"); return; }
							mw.Dispatch(new MenuInitEvent(m, mw) { uMsg = __GuiObject.WM_INITMENU });
							target.Dispatch(new MenuCommandEvent(m, it.ID, target));
							return;
						}
				}
				if (w == null) { Out.WriteLine("?? no window"); return; }
				if (cmd == "key")
				{
					string a = Word(ref l);
					Control kc = l.Length > 0 ? Find(w, a) : null;
					if (l.Length > 0 && kc == null) { Out.WriteLine("?? no control " + a); return; }
					string[] keys = (kc != null ? l : a).Trim().Split('+');
					var mods = new List<int>();
					foreach (string m in keys.Take(keys.Length - 1))
					{
						switch (m.Trim().ToUpperInvariant())
						{
							case "CTRL": case "STRG": mods.Add(VOWin32APILibrary.Functions.VK_CONTROL); break;
							case "SHIFT": mods.Add(VOWin32APILibrary.Functions.VK_SHIFT); break;
							case "ALT": mods.Add(VOWin32APILibrary.Functions.VK_MENU); break;
							default: Out.WriteLine("?? unknown modifier " + m); return;
						}
					}
					int code = Key(keys[keys.Length - 1]);
					// the key goes to the focused control of the window (the one named, else the one that has the focus)
					kc = kc ?? Surfaces(w).Distinct().SelectMany(s => s.__Controls).FirstOrDefault(x => ReferenceEquals(x, Focused));
					foreach (int m in mods) VOWin32APILibrary.Functions.HoldKey(m, true);
					try { PressKey(w, kc, code, mods); }
					finally { foreach (int m in mods) VOWin32APILibrary.Functions.HoldKey(m, false); }
					return;
				}
				string name = Word(ref l);
				Control c = Find(w, name);
				if (c == null) { Out.WriteLine(Find(w, name, true) != null ? "?? " + name + " is hidden" : "?? no control " + name); return; }
				if (!c.__Enabled && cmd != "focus") { Out.WriteLine("?? " + name + " is disabled"); return; }
				bool ok = true;
				switch (cmd)
				{
					case "set": ok = !(bool)c.ReadOnly && MoveFocus(c) && c.__UserSet(l); break;	// typing goes to the control that has the focus
					case "pick": ok = c.__UserPick(l); break;
					case "check": ok = c.__UserCheck(l, !(l.Trim().ToLowerInvariant() is string s && (s == "off" || s == "0" || s == "no" || s == "false"))); break;
					case "click": if (c is Button) MoveFocus(c); ok = c.__UserClick(); break;	// as Windows, a button clicked takes the focus
					case "drag":
						{
							int[] p = l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => int.TryParse(x, out int n) ? n : -1).ToArray();
							if (p.Length != 4 || p.Any(n => n < 0)) { Out.WriteLine("?? drag CTL X1 Y1 X2 Y2"); return; }
							const int moves = 4;
							var steps = new List<(uint, int, int)> { (__GuiObject.WM_LBUTTONDOWN, p[0], p[1]) };
							for (int i = 1; i <= moves; i++) steps.Add((__GuiObject.WM_MOUSEMOVE, p[0] + (p[2] - p[0]) * i / moves, p[1] + (p[3] - p[1]) * i / moves));
							steps.Add((__GuiObject.WM_LBUTTONUP, p[2], p[3]));
							Mouse(c, steps.ToArray());
							break;
						}
					case "dblclick": ok = c is ListView lv ? lv.__UserDoubleClick() : c is TreeView tv ? tv.__UserDoubleClick() : c is MonthCalendar mc ? mc.__UserDoubleClick() : CellDoubleClick(c) || c.__UserClick(); break;
					case "column": ok = c is ListView lc && lc.__UserColumnClick(l.Trim()); break;
					case "focus": MoveFocus(c); break;
					default: Out.WriteLine("?? unknown command " + cmd); return;
				}
				if (!ok) Out.WriteLine("?? " + cmd + " not possible on " + name);
			}
			catch (Exception ex) { Report(ex); }
		}

		/// <summary>
		/// A key pressed in a control as Windows hands it on: the dialog manager asks the control with WM_GETDLGCODE (the key
		/// in wParam), then the control gets WM_KEYDOWN; a list or tree view that does not take the key itself (its Dispatch
		/// answers 0) tells its owner (ListViewKeyDown/TreeViewKeyDown); a printable key without Ctrl or Alt follows as WM_CHAR
		/// (TranslateMessage), which an edit enters at the caret unless its Dispatch takes it; then WM_KEYUP. Enter on a grid is
		/// its CellDoubleClick. Without a control the window gets WM_KEYDOWN and WM_KEYUP.
		/// </summary>
		private static unsafe void PressKey(Window w, Control kc, int code, List<int> mods)
		{
			if (kc == null)
			{
				w.Dispatch(new KeyEvent(__Usual._NIL, __GuiObject.WM_KEYDOWN, code));
				w.Dispatch(new KeyEvent(__Usual._NIL, __GuiObject.WM_KEYUP, code));
				return;
			}
			Send(kc, new Event { hWnd = kc.Handle(), uMsg = VOWin32APILibrary.Functions.WM_GETDLGCODE, wParam = (uint)code, oWindow = kc.__OwnerObject });
			bool taken = Send(kc, new KeyEvent(kc, __GuiObject.WM_KEYDOWN, code));
			if (!taken && (kc is ListView || kc is TreeView))
			{
				var e = new ListViewKeyEvent(kc, __Usual._NIL, __GuiObject.WM_NOTIFY, code) { __Notify = kc is ListView ? NotifyKind.ListKey : NotifyKind.TreeKey };
				OwnerOf(kc).Dispatch(e);
			}
			char ch = mods.Contains(VOWin32APILibrary.Functions.VK_CONTROL) || mods.Contains(VOWin32APILibrary.Functions.VK_MENU) ? '\0' : code >= 'A' && code <= 'Z' ? (char)(mods.Contains(VOWin32APILibrary.Functions.VK_SHIFT) ? code : code + 32) : code == ' ' || code >= '0' && code <= '9' ? (char)code : '\0';
			if (ch != '\0' && !Send(kc, new KeyEvent(kc, WM_CHAR, ch)) && kc is Edit ed && !(bool)ed.ReadOnly) ed.__TypeChar(ch);
			Send(kc, new KeyEvent(kc, __GuiObject.WM_KEYUP, code));
			if (code == 13) CellDoubleClick(kc);
		}

		private const uint WM_CHAR = 0x0102;

		/// <summary>Sends a message to a control, as its window procedure: EventReturnValue starts at 0; true when Dispatch answers non-zero (the control took it).</summary>
		private static bool Send(Control c, Event e)
		{
			c.EventReturnValue = 0;
			__Usual r = c.Dispatch(e);
			return G.IsNum(r) ? G.Int(r) != 0 : r.IsLogic && (bool)r;
		}

		private static void Guarded(Action action)
		{
			try { action(); } catch (Exception ex) { Report(ex); }
		}

		private static void Report(Exception ex)
		{
			Exception e = ex is System.Reflection.TargetInvocationException t && t.InnerException != null ? t.InnerException : ex;
			Out.WriteLine("!! " + e.GetType().Name + ": " + e.Message);
			if (Environment.GetEnvironmentVariable("VO_SCREEN_TRACE") != null) Out.WriteLine(e.StackTrace);
		}

		/// <summary>
		/// The mouse on a control: posts the button and move messages (client positions, {message, x, y}) to the queue the
		/// Win32 stand-in keeps, then, as Windows' message loop, dispatches each one that is still queued to the control
		/// (a control that tracks the mouse itself, e.g. with PeekMessage, takes the rest); moves with the button held are drags.
		/// </summary>
		internal static unsafe void Mouse(Control c, params (uint message, int x, int y)[] steps)
		{
			void* h = c.Handle();
			foreach (var step in steps) VOWin32APILibrary.Functions.PostMouseMessage(h, step.message, step.x, step.y);
			_winMSG msg;
			bool held = false;
			while (VOWin32APILibrary.Functions.PeekMessage(&msg, h, __GuiObject.WM_MOUSEMOVE, __GuiObject.WM_LBUTTONDBLCLK, 1))
			{
				if (msg.message == __GuiObject.WM_LBUTTONDOWN || msg.message == __GuiObject.WM_LBUTTONDBLCLK) held = true;
				else if (msg.message == __GuiObject.WM_LBUTTONUP) held = false;
				c.Dispatch(new MouseEvent(c, msg.message, held ? 1 : 0, msg.lParam));	// wParam MK_LBUTTON while the button is down
			}
		}

		/// <summary>As Windows: the control that had the focus loses it, then this one gets it (edits tell their owner, too).</summary>
		private static bool MoveFocus(Control c)
		{
			if (ReferenceEquals(Focused, c)) return true;
			if (Focused is Control old && old.__IsAlive) FocusChanged(old, false);
			Focused = c;
			FocusChanged(c, true);
			return true;
		}

		private static void FocusChanged(Control c, bool got)
		{
			uint message = got ? __GuiObject.WM_SETFOCUS : __GuiObject.WM_KILLFOCUS;
			c.Dispatch(new FocusChangeEvent(__Usual._NIL, message));
			if (c is Edit) OwnerOf(c).Dispatch(new EditFocusChangeEvent(c, __GuiObject.WM_COMMAND) { __Notify = NotifyKind.EditFocus, __GotFocus = got });
		}

		// a grid (bBrowser) answers a double click on a cell and Enter with its own CellDoubleClick
		private static bool CellDoubleClick(Control c)
		{
			if (!RT.IsMethod(c, "CellDoubleClick")) return false;
			RT.Send(c, "CellDoubleClick");
			return true;
		}

		private static __GuiObject OwnerOf(Control c) => c.__OwnerObject as __GuiObject ?? (__GuiObject)Active;

		private static string Word(ref string l)
		{
			l = l.TrimStart();
			int i = l.IndexOf(' ');
			string w = i < 0 ? l : l.Substring(0, i);
			l = i < 0 ? "" : l.Substring(i + 1);
			return w;
		}

		private static int Key(string k)
		{
			k = k.Trim().ToUpperInvariant();
			if (int.TryParse(k, out int n)) return n;
			switch (k)
			{
				case "RETURN": case "ENTER": return 13;
				case "ESCAPE": case "ESC": return 27;
				case "TAB": return 9;
				case "BACK": return 8;
				case "SPACE": return 32;
				case "PGUP": return 33;
				case "PGDN": return 34;
				case "END": return 35;
				case "HOME": return 36;
				case "LEFT": return 37;
				case "UP": return 38;
				case "RIGHT": return 39;
				case "DOWN": return 40;
				case "INSERT": return 45;
				case "DELETE": return 46;
			}
			if (k.Length >= 2 && k[0] == 'F' && int.TryParse(k.Substring(1), out int f) && f >= 1 && f <= 24) return 111 + f;
			return k.Length == 1 ? k[0] : 0;
		}

		/// <summary>The windows whose controls count as the active window's: itself, the selected page of its tab controls, its panes,
		/// and the other windows it owns; with pages, also the pages not selected (as on Windows, they are not on the screen).</summary>
		private static IEnumerable<Window> Surfaces(Window w, bool pages = false, int depth = 0)
		{
			if (w == null || depth > 5) yield break;
			yield return w;
			foreach (Control c in w.__Controls)
				if (c is TabControl t && (pages || (bool)t.IsVisible()))
					foreach (Window page in pages ? t.__PageWindows : new[] { t.__CurrentPageWindow })
						if (page != null)
							foreach (Window x in Surfaces(page, pages, depth + 1)) yield return x;
			if (w is SplitWindow sw)
				foreach (var p in sw.__Panes)
					if (p.Value is Window pw)
						foreach (Window x in Surfaces(pw, pages, depth + 1)) yield return x;
			foreach (Window o in open.ToList())
				if (!ReferenceEquals(o, w) && ReferenceEquals(o.__OwnerObject, w) && !(w is ShellWindow) && (pages || o.__PageOf == null))
					foreach (Window x in Surfaces(o, pages, depth + 1)) yield return x;
		}

		/// <summary>The control of that name or caption among those on the screen (or, with hidden, among the hidden ones: hidden, or on a page not selected).</summary>
		private static Control Find(Window w, string name, bool hidden = false)
		{
			var panes = w is SplitWindow sw ? sw.__Panes.Select(p => p.Value).OfType<Control>().ToList() : new List<Control>();
			var shown = Surfaces(w).Distinct().SelectMany(s => s.__Controls).Concat(panes).ToList();
			var all = hidden ? Surfaces(w, true).Distinct().SelectMany(s => s.__Controls).Concat(panes).Where(c => !(bool)c.IsVisible() || !shown.Contains(c)).ToList()
				: shown.Where(c => (bool)c.IsVisible()).ToList();
			return all.FirstOrDefault(c => G.SameName(c.__ScreenName, name))
				?? all.FirstOrDefault(c => G.SameName(G.Str(c.Caption).Replace("&", "").Trim(), name.Replace("&", "")));
		}

		// ---- printing
		private static void Print(Window w, string indent, object oShownServer = null)
		{
			Out.WriteLine(indent + "=== " + G.Str(w.Caption) + " [" + w.GetType().Name + "]" + (modal.Contains(w) ? " (modal)" : ""));
			if (indent.Length == 0 && G.Obj(w.Menu) is Menu m)
			{
				Out.WriteLine(indent + "menu:");
				foreach (string s in m.__ScreenRows(indent + "  ")) Out.WriteLine(s);
			}
			if (G.Obj(w.ToolBar) is ToolBar tb) Out.WriteLine(indent + "toolbar: " + tb.__ScreenValue);
			foreach (Control c in w.__Controls)
			{
				if (c is StatusBar || c is ToolBar || !(bool)c.IsVisible()) continue;	// a hidden control is not on the screen
				if (w is SplitWindow cw && cw.__Panes.Any(p => ReferenceEquals(p.Value, c))) continue;	// a pane's control: printed as its pane
				string flags = (c.__Enabled ? "" : " (disabled)") + ((bool)c.ReadOnly ? " (read-only)" : "");
				Out.WriteLine(indent + "  " + c.__ScreenName + " " + c.GetType().Name + ": " + c.__ScreenValue + flags);
				foreach (string r in c.__ScreenRows()) Out.WriteLine(indent + "      " + r);
				object srv = c is ListView ? null : G.Obj(c.Server);
				if (srv != null && !ReferenceEquals(srv, G.Obj(w.Server))) PrintServer(srv, indent + "      ");
				if (c is TabControl t && t.__CurrentPageWindow != null) Print(t.__CurrentPageWindow, indent + "    ", G.Obj(w.Server));
			}
			if (w is SplitWindow sw)
				foreach (var p in sw.__Panes)
				{
					if (p.Value is Control hc && !(bool)hc.IsVisible()) continue;	// a pane hidden by HidePane is not on the screen
					Out.WriteLine(indent + "  pane " + p.Key + ":");
					if (p.Value is Window pw) Print(pw, indent + "    ");
					else if (p.Value is Control pc)
					{
						Out.WriteLine(indent + "    " + pc.__ScreenName + " " + pc.GetType().Name + ": " + pc.__ScreenValue);
						foreach (string r in pc.__ScreenRows()) Out.WriteLine(indent + "      " + r);
						object ps = G.Obj(pc.Server);
						if (ps != null) PrintServer(ps, indent + "      ");
					}
				}
			object ws = G.Obj(w.Server);
			if (ws != null && !ReferenceEquals(ws, oShownServer)) PrintServer(ws, indent + "  ");	// a page's own server, not its card's again
			if (G.Obj(w.StatusBar) is StatusBar sb && sb.__ScreenValue.Trim().Length > 0) Out.WriteLine(indent + "status: " + sb.__ScreenValue);
		}

		/// <summary>Prints a data server's columns and up to 20 rows from the top, then returns to its record.</summary>
		private static void PrintServer(object srv, string indent)
		{
			try
			{
				int n = G.Int(RT.IVarGet(srv, "FCount"));
				var names = new List<string>();
				for (int i = 1; i <= n; i++) names.Add(G.Str(RT.Send(srv, "FieldName", i)));
				Out.WriteLine(indent + "server " + srv.GetType().Name + ": " + string.Join(" | ", names));
				__Usual rec = RT.IVarGet(srv, "RecNo");
				G.TrySend(srv, "SuspendNotification", out _);	// as bBrowser's printing: its clients see no moves
				try {
				RT.Send(srv, "GoTop");
				int rows = 0;
				while (!(bool)RT.IVarGet(srv, "EoF") && rows < 20)
				{
					var vals = new List<string>();
					for (int i = 1; i <= n; i++) vals.Add(RT.AsString(RT.Send(srv, "FIELDGET", i)).Trim());
					Out.WriteLine(indent + "  " + string.Join(" | ", vals));
					rows++;
					RT.Send(srv, "Skip", 1);
				}
				if (!(bool)RT.IVarGet(srv, "EoF")) Out.WriteLine(indent + "  ...");
				if (G.Int(rec) > 0) RT.Send(srv, "GoTo", rec);
				} finally { G.TrySend(srv, "ResetNotification", out _); }
			}
			catch (Exception e)
			{
				Exception x = e is System.Reflection.TargetInvocationException t && t.InnerException != null ? t.InnerException : e;
				Out.WriteLine(indent + "server " + srv.GetType().Name + ": " + x.Message);
			}
		}
	}
}
