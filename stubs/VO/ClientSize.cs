// Stand-in for the VO GUI classes: tells the Win32 stand-in the client size of a window or control (GetClientRect).
using System;

namespace VO
{
	internal static unsafe class ClientSize
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init()
		{
			VOWin32APILibrary.Functions.WindowSize = h => G.ByHandle((void*)h) is __GuiObject o && G.Obj(o.Size) is Dimension d ? new _winPOINT { x = (int)d.Width, y = (int)d.Height } : (_winPOINT?)null;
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
