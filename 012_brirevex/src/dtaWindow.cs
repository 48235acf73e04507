/*
 * Manages a window that ties its Valid state to the Close item of a system menu, tells an owner
 * that tracks children when it activates, deactivates or closes, and centers itself on the owner's
 * canvas or on the screen. It also fills tab controls from an array of page rows or from an ini
 * section. Each tab control passed to AddTabPages is stored in _aTabControl with a start page, and
 * Show selects that page after the base show. Activate sends Update to each subform on the current
 * tab page whose CurrentView is the browse view.
 */
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Win32 = VOWin32APILibrary.Functions;
using AppFunctions = brirevex.Functions;
#pragma warning disable 1591

// access a tab control contained in the window

public partial class dtaWindow : dtaAbstract
{
	/// <summary>
	/// Zero-based position of the Close item in the system menu, used with MF_BYPOSITION by Valid
	/// and MenuInit.
	/// </summary>
	private const uint CLOSE_MENU_POSITION = 6;
	private const uint MF_BYPOSITION = 0x400;
	private const uint MF_GRAYED = 0x1;
	private const uint SWP_NOSIZE = 0x1;
	private const uint SWP_NOMOVE = 0x2;
	private const uint SWP_NOZORDER = 0x4;
	private const uint SWP_FRAMECHANGED = 0x20;
	private const int BORDER_SIZABLE = 1;
	private const int BORDER_DOUBLE = 2;

	/// <summary>
	/// Each element is a two-item array {tab control, 1-based page number}, appended by AddTabPages
	/// and read by Show.
	/// </summary>
	public __Array _aTabControl;

	/// <summary>
	/// Yields NIL when args is null or too short, so omitted optional parameters reach RT.Default
	/// as NIL.
	/// </summary>
	private static __Usual Arg(__Usual[] args, int index)
	{
		return args != null && args.Length > index ? args[index] : __Usual._NIL;
	}

	private static __Usual IVar(__Usual target, string name)
	{
		return RT.IVarGet(__Usual.ToObject(target), name);
	}

	public override unsafe __Usual Valid
	{
		set
		{
			base.Valid = value;
			// Only a shell-window owner has the Close item of its system menu changed:
			// MF_BYPOSITION alone enables it, and MF_BYPOSITION plus MF_GRAYED (0x401) greys it.
			if (RT.IsInstanceOf(__Usual.ToObject(Owner), (string)SymbolNames._shellwindow))
				Win32.EnableMenuItem(Win32.GetSystemMenu((void*)RT.Send(Owner, "Handle", 0), false), CLOSE_MENU_POSITION, MF_BYPOSITION + ((bool)value ? 0u : MF_GRAYED));
		}
	}

	public override __Usual Activate(params __Usual[] args)
	{
		__Usual oEvent = Arg(args, 0);
		base.Activate(oEvent);
		if (RT.IsAccess(this, (string)SymbolNames._tabcontrol))
		{
			TabControl oTabControl = (TabControl)__Usual.ToObject(RT.IVarGet(this, (string)SymbolNames._tabcontrol));
			if (oTabControl != null && __Usual.__InexactNotEquals(oTabControl.CurrentPage, new __Usual((object)null)) && RT.IsAccess(__Usual.ToObject(oTabControl.CurrentPage), (string)SymbolNames._subforms))
			{
				// The count is read once before the loop, while the Subforms array is fetched
				// again on each pass.
				uint n = RT.ALen((__Array)IVar(oTabControl.CurrentPage, "Subforms"));
				for (uint i = 1; i <= n; i++)
				{
					__Array aSubForms = (__Array)IVar(oTabControl.CurrentPage, "Subforms");
					if ((__Symbol)IVar(aSubForms[(int)i - 1], "CurrentView") == SymbolNames._browseview)
					{
						RT.Send(((__Array)IVar(oTabControl.CurrentPage, "Subforms"))[(int)i - 1], "Update");
					}
				}
			}
		}

		// Registers this window as the owner's active child; DeActivate sends the same message
		// without an argument.
		if (RT.IsMethod(__Usual.ToObject(Owner), (string)SymbolNames._setchild))
		{
			RT.Send(Owner, SymbolNames._setchild, new __Usual(this));
		}
		return __Usual._NIL;
	}

	public virtual __Usual AddTabPages(params __Usual[] args)
	{
		__Usual oTabControl = Arg(args, 0);
		__Usual aPages = Arg(args, 1);
		__Usual nPage = Arg(args, 2);
		RT.Default(ref nPage, 1);

		__Array aPageArray = (__Array)aPages;
		uint nCount = RT.ALen(aPageArray);
		// The column count of the first row decides for every row. A first row {#P1, "Main", 5}
		// enables images but not tip texts, and a fourth column enables tip texts as well.
		bool lImages = nCount > 0 && RT.ALen((__Array)aPageArray[0]) > 2;
		bool lTipTexts = nCount > 0 && RT.ALen((__Array)aPageArray[0]) > 3;

		for (uint n = 1; n <= nCount; n++)
		{
			RT.Send(oTabControl, "AppendTab", aPageArray[(int)n - 1, 0], aPageArray[(int)n - 1, 1], __Usual._NIL, 0);
			if (lImages && __Usual.__InexactNotEquals(aPageArray[(int)n - 1, 2], __Usual._NIL))
			{
				RT.Send(oTabControl, "SetTabImage", aPageArray[(int)n - 1, 0], aPageArray[(int)n - 1, 2]);
			}
			if (lTipTexts && __Usual.__InexactNotEquals(aPageArray[(int)n - 1, 3], __Usual._NIL))
			{
				RT.Send(oTabControl, "AddTipText", aPageArray[(int)n - 1, 0], aPageArray[(int)n - 1, 3]);
			}
		}
		// nPage defaults to 1 and stays 1-based here; Show converts it to an index.
		RT.AAdd(_aTabControl, new __Array(new __Usual[] { oTabControl, nPage }));
		return __Usual._NIL;
	}

	// load the tab pages from an ini file

	public virtual __Usual AddTabPagesIni(params __Usual[] args)
	{
		__Usual oTabControl = Arg(args, 0);
		__Usual cIni = Arg(args, 1);
		__Usual cSection = Arg(args, 2);
		uint i;
		uint n;
		string cLine;
		IniFile oIni;
		__Array aPages;

		oIni = new IniFile(cIni);
		// "Laschen" holds the page count, and the pages are read from the keys "Lasche1" to
		// "LascheN".
		n = (uint)oIni.GetInt(cSection, "Laschen");
		aPages = RT.ArrayNew(n);
		for (i = 1; i <= n; i++)
		{
			// Tabs become spaces before the line is split into four tokens: symbol name, caption,
			// numeric image value and tip text.
			cLine = RT.StrTran(oIni.GetString(cSection, "Lasche" + RT.NTrim(i)), "\t", " ");
			aPages[(int)i - 1] = new __Array(new __Usual[] {
				RT.String2Symbol(Core.AllTrim(AppFunctions.Token(cLine, 1))),
				Core.AllTrim(AppFunctions.Token(cLine, 2)),
				RT.Val(AppFunctions.Token(cLine, 3)),
				Core.AllTrim(AppFunctions.Token(cLine, 4)) });
		}
		// No page number is passed, so the control is registered with start page 1.
		AddTabPages(oTabControl, aPages);
		return __Usual._NIL;
	}

	public override __Usual Center(params __Usual[] args)
	{
		uint dwScreenX, dwScreenY;
		// get size of screen
		if (!RT.IsInstanceOf(__Usual.ToObject(Owner), (string)SymbolNames._window))
		{
			// parent is desktop
			dwScreenX = (uint)AppFunctions.GetScreenX();
			dwScreenY = (uint)AppFunctions.GetScreenY();
		}
		else
		{
			// parent is window
			dwScreenX = (uint)IVar(IVar(Owner, "CanvasArea"), "Width");
			dwScreenY = (uint)IVar(IVar(Owner, "CanvasArea"), "Height");
			// If the owner's canvas is smaller than this window, the owner is shown with mode 1
			// and the canvas is measured again before centering.
			if ((__Usual)dwScreenX < IVar(Size, "Width") || (__Usual)dwScreenY < IVar(Size, "Height"))
			{
				RT.Send(Owner, "Show", 1);
				dwScreenX = (uint)IVar(IVar(Owner, "CanvasArea"), "Width");
				dwScreenY = (uint)IVar(IVar(Owner, "CanvasArea"), "Height");
			}
		}
		// Centers only when both canvas dimensions are strictly larger, otherwise Origin is left
		// unchanged. Example: an 800x600 canvas and a 400x300 window give origin (200,150).
		if ((__Usual)dwScreenX > IVar(Size, "Width") && (__Usual)dwScreenY > IVar(Size, "Height"))
		{
			Origin = new __Usual(new Point(RT.ToWord(((__Usual)dwScreenX - IVar(Size, "Width")) / 2), RT.ToWord(((__Usual)dwScreenY - IVar(Size, "Height")) / 2)));
		}
		return __Usual._NIL;
	}

	public override __Usual Close(params __Usual[] args)
	{
		__Usual oEvent = Arg(args, 0);
		// Tell the parent window we are out of here
		if (RT.IsMethod(__Usual.ToObject(Owner), (string)SymbolNames._unregisterchild))
		{
			// The owner is told to drop this child before the base close runs.
			RT.Send(Owner, SymbolNames._unregisterchild, new __Usual(this));
		}
		base.Close(oEvent);
		return __Usual._NIL;
	}

	public override __Usual DeActivate(params __Usual[] args)
	{
		__Usual oEvent = Arg(args, 0);
		base.DeActivate(oEvent);
		if (RT.IsMethod(__Usual.ToObject(Owner), (string)SymbolNames._setchild))
		{
			RT.Send(Owner, SymbolNames._setchild);
		}
		return __Usual._NIL;
	}

	public override unsafe __Usual MenuInit(params __Usual[] args)
	{
		// Applies _lValid to this window's own Close item; it is re-applied on each menu init.
		Win32.EnableMenuItem(Win32.GetSystemMenu(Handle(0), false), CLOSE_MENU_POSITION, MF_BYPOSITION + (_lValid ? 0u : MF_GRAYED));
		// everytime a menu item is popped up, we must reenable this feature
		return __Usual._NIL;
	}

	public override __Usual QueryClose(params __Usual[] args)
	{
		// destroy this window and free all things up?
		// no, maybe you must do some storing before closing a window

		if (_lValid)
		{
			Hide();
			return true;
		}
		return false;
	}

	public virtual unsafe __Usual SetNonResize(params __Usual[] args)
	{
		__Usual lResize = Arg(args, 0);
		RT.Default(ref lResize, false);
		// The default false gives a double border and no maximize box; true gives a sizable
		// border.
		if ((bool)lResize)
		{
			EnableBorder(BORDER_SIZABLE);
		}
		else
		{
			EnableBorder(BORDER_DOUBLE);
		}
		EnableMaxBox(lResize);
		// Next line required to redraw menu when resize got disabled
		Win32.SetWindowPos(Handle(), Handle(), 0, 0, 0, 0, SWP_FRAMECHANGED | SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER);
		return __Usual._NIL;
	}

	public override __Usual Show(params __Usual[] args)
	{
		__Usual nMode = Arg(args, 0);
		base.Show(nMode);
		uint nCount = RT.ALen(_aTabControl);
		for (uint ii = 1; ii <= nCount; ii++)
		{
			// The stored page minus 1 is the zero-based index passed to __getSymbolFromIndex, so
			// stored page 2 selects the tab at index 1.
			RT.Send(_aTabControl[(int)ii - 1, 0], "SelectTab", RT.Send(_aTabControl[(int)ii - 1, 0], "__getSymbolFromIndex", _aTabControl[(int)ii - 1, 1] - 1));
		}
		return __Usual._NIL;
	}

	public override __Usual TabSelect(params __Usual[] args)
	{
		__Usual oEvent = Arg(args, 0);
		base.TabSelect(oEvent);
		__Usual oControl = IVar(oEvent, "Control");
		// When the current page is null or of the plain window class, SelectTab is sent again with
		// the control's SelectedTab.
		if (IVar(oControl, "CurrentPage") == new __Usual((object)null) || RT.ClassName(__Usual.ToObject(IVar(oControl, "CurrentPage"))) == SymbolNames._window)
		{
			RT.Send(IVar(oEvent, "Control"), "SelectTab", IVar(IVar(oEvent, "Control"), "SelectedTab"));
		}
		return __Usual._NIL;
	}
}
