// Stand-in for the VO GUI classes: tells the Win32 stand-in the client size of a window or control (GetClientRect) and a
// window's controls in order (GetWindow GW_CHILD / GW_HWNDNEXT).
using System;

namespace VO
{
	internal static unsafe class ClientSize
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init()
		{
			VOWin32APILibrary.Functions.WindowSize = h => G.ByHandle((void*)h) is __GuiObject o && G.Obj(o.Size) is Dimension d ? new _winPOINT { x = (int)d.Width, y = (int)d.Height } : (_winPOINT?)null;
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
