/*
 * Adds to the window class a way to load a bitmap file, scale it to fit an 80 by 120 box and
 * stretch-draw it onto a destination's window handle. If the file exists but cannot be loaded, an
 * error text goes to the shell window's status bar, provided it has one. Native string copies made
 * for the DIB calls are tracked in a list and released in a finally block.
 */
using XSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static c.Functions;

#pragma warning disable 219

public class Window_external_class : Window
{

	[XSharp.Internal.ClipperCallingConvention(new string[] { "cBitmap", "oDestination", "oWinShell" })]
	public virtual unsafe __Usual DisplayBitmap([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
	{
		int argCount = args == null ? 0 : args.Length;
		__Usual cBitmap = argCount < 1 ? __Usual._NIL : args[0];
		__Usual oDestination = argCount < 2 ? __Usual._NIL : args[1];
		__Usual oWinShell = argCount < 3 ? __Usual._NIL : args[2];
		// Collects the native string copies made by String2Psz so the finally block can free them
		// even when a call throws.
		System.Collections.Generic.List<IntPtr> unmanagedPointers = new System.Collections.Generic.List<IntPtr>();
		try
		{
			// A file that does not exist skips all loading and drawing without any message.
			if (File((string)cBitmap))
			{
				void* oBitmap = VOGUIClasses.Functions.DIBCreateFromFile(new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)cBitmap, unmanagedPointers)));
				if ((IntPtr)oBitmap != IntPtr.Zero)
				{
					VO._WINBITMAPINFO* pbm = (VO._WINBITMAPINFO*)VOGUIClasses.Functions.DIBGetInfo(oBitmap);
					int iWidth = (*pbm).bmiHeader.biWidth;
					int iHeight = (*pbm).bmiHeader.biHeight;
					int x = 80;
					int y = 120;
					// The smaller of the two scale factors keeps the aspect ratio and fits both
					// limits. For example, 400 by 300 pixels gives min(120/300, 80/400) = 0.2, so
					// the image is drawn at about 80 by 60.
					float fraction = (float)Math.Min(System.Convert.ToSingle(y)/System.Convert.ToSingle(iHeight), System.Convert.ToSingle(x)/System.Convert.ToSingle(iWidth));
					VOGUIClasses.Functions.DIBStretch(oBitmap, (void*)Send(oDestination,"Handle"), System.Convert.ToUInt32(iWidth), System.Convert.ToUInt32(iHeight), System.Convert.ToDouble(fraction));
				}
				else if (IsAccess(__Usual.ToObject(oWinShell),"Statusbar") )
				{
					// Only a shell that exposes a Statusbar access gets the load error; for any
					// other shell the failure stays silent.
					IVarPut(__Usual.ToObject(IVarGet(__Usual.ToObject(oWinShell),"Statusbar")), "ErrorText", "Bild nicht geladen. Stellen Sie sicher, dass es sich dabei um ein nicht progressives JPG handelt ( <= 1250x1661 Pixel)");
				}
				VOGUIClasses.Functions.DIBDelete(oBitmap);
			}
		}
		finally
		{
			XSharp.Internal.CompilerServices.String2PszRelease(unmanagedPointers);
		}
		return __Usual._NIL;
	}
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner" })]
	public Window_external_class([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args) : base(args) { }
}
