// Stand-in for the VO GUI classes: tells the Win32 stand-in the client size of a window or control (GetClientRect), whether
// it is visible (IsWindowVisible), a window's controls in order (GetWindow GW_CHILD / GW_HWNDNEXT) and keeps the window text
// that messages set and read (WM_SETTEXT, WM_GETTEXT, WM_GETTEXTLENGTH).
using System;
using XSharp;

namespace VO
{
	internal static unsafe class ClientSize
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init()
		{
			VOWin32APILibrary.Functions.WindowSize = h => G.ByHandle((void*)h) is __GuiObject o && G.Obj(o.Size) is Dimension d ? new _winPOINT { x = (int)d.Width, y = (int)d.Height } : (_winPOINT?)null;
			VOWin32APILibrary.Functions.WindowVisible = h => G.ByHandle((void*)h) is __GuiObject o ? (bool)o.IsVisible() : (bool?)null;
			VOWin32APILibrary.Functions.WindowRelation = (h, uCmd) =>
			{
				object o = G.ByHandle((void*)h);
				if (uCmd == 5 && o is Window w)
				{
					var l = w.__Controls;
					return l.Count > 0 ? (IntPtr)l[0].Handle() : IntPtr.Zero;
				}
				if (uCmd == 2 && o is Control c && G.Obj(c.Owner) is Window p)
				{
					var l = p.__Controls;
					int i = l.IndexOf(c);
					return i >= 0 && i + 1 < l.Count ? (IntPtr)l[i + 1].Handle() : IntPtr.Zero;
				}
				return IntPtr.Zero;
			};
			VOWin32APILibrary.Functions.WindowProc = (h, uMsg, wParam, lParam) =>
			{
				if (!(G.ByHandle((void*)h) is __GuiObject o)) return null;
				switch (uMsg)
				{
					case 0x000C:	// WM_SETTEXT: the window hears of it, DefWindowProc keeps the text
						o.Dispatch(new Event(__Usual._NIL, uMsg, wParam, lParam));
						o.__WindowText = lParam == 0 ? "" : new __Psz((IntPtr)lParam).ToString();
						return 1;
					case 0x000D:	// WM_GETTEXT: at most wParam - 1 characters and the closing zero
						{
							string text = o.__WindowText;
							int n = Math.Min(text.Length, (int)wParam - 1);
							if (lParam == 0 || n < 0) return 0;
							byte* b = (byte*)lParam;
							for (int i = 0; i < n; i++) b[i] = text[i] < 256 ? (byte)text[i] : (byte)'?';
							b[n] = 0;
							return n;
						}
					case 0x000E:	// WM_GETTEXTLENGTH
						return o.__WindowText.Length;
					case 0x00C7:	// EM_UNDO of an edit control
						return o is Edit e ? (bool)e.Undo() ? 1 : 0 : (int?)null;
					case 0x0454:	// EM_REDO of a rich edit
						return o is RichEdit r ? r.__Redo() ? 1 : 0 : (int?)null;
				}
				return null;
			};
		}
	}
}

namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Method, Inherited = false)]
	internal sealed class ModuleInitializerAttribute : Attribute
	{
	}
}
