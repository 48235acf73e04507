// Pieces of MELVENOR missing from this folder, written from their callers: the Mapper delegate its code blocks use,
// SEToolBar.GetContextMenu (the ContextMenu access) and SEMenuXP (the menu whose items get the tool bar's images).
using System;
using System.Collections.Generic;
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

/// <summary>The delegate behind the code blocks of this library ({|aIt| ...}).</summary>
internal delegate TResult Mapper<T1, TResult>(T1 p0);

public partial class SEToolBar
{
	/// <summary>The context menu set by SetContextMenu for a band (symBandTB) or for the whole tool bar; NIL when none.</summary>
	[ClipperCallingConvention(new string[] { "symBandTB" })]
	public virtual __Usual GetContextMenu(params __Usual[] args)
	{
		__Usual symBandTB = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Symbol sSymBand = IsSymbol(symBandTB) && this.__IsRebar ? (__Symbol)symBandTB : default(__Symbol);
		if (this._aContextMenu == null)
		{
			return __Usual._NIL;
		}
		uint uIndex = AScan(this._aContextMenu, new __Usual(new CodeBlock(new Mapper<__Usual, __Usual>(aIt => __Usual.__InexactEquals(((__Array)__Usual.ToObject(aIt))[1], sSymBand)), " {|aIt|aIt[2]=symBand}")));
		return uIndex == 0 ? __Usual._NIL : this._aContextMenu[(int)uIndex - 1, 0];
	}
}

/// <summary>An SE menu drawn with the images of the tool bar's buttons (SEToolBarConfig.__SetMenuImages).</summary>
public class SEMenuXP : SEMenu
{
	protected readonly Dictionary<int, int> _aImages = new Dictionary<int, int>();

	/// <summary>The image index shown beside a menu command; -1 when it has none.</summary>
	public virtual int __GetImage(int nMenuItemID)
	{
		return _aImages.TryGetValue(nMenuItemID, out int n) ? n : -1;
	}

	/// <summary>Gives the menu command nMenuItemID the image nImageIndex of the tool bar's bitmap.</summary>
	public virtual void __AddImage(int nMenuItemID, int nImageIndex)
	{
		_aImages[nMenuItemID] = nImageIndex;
	}
}

namespace MELVENOR
{
	internal static partial class MenuBarStore
	{
		private const int MSGF_MENU = 2;
		private const uint WM_KEYDOWN = 0x0100;
		private const uint WM_CANCELMODE = 0x001F;
		private const uint VK_ESCAPE = 0x1B, VK_LEFT = 0x25, VK_RIGHT = 0x27;

		/// <summary>The message hook while a menu of the menu bar is open: Left/Right (where the open menu allows it) and
		/// Escape on the top menu end the menu and leave the key in sMenuBar.dwMenuExit, so that SEToolBar.__PopUpMenu moves on.</summary>
		internal static unsafe int __WCMenuBarMessageHook(int nCode, uint wParam, int lParam)
		{
			if (nCode == MSGF_MENU && lParam != 0)
			{
				_winMSG* pMsg = (_winMSG*)(IntPtr)lParam;
				if (pMsg->message == WM_KEYDOWN)
				{
					uint dwKey = pMsg->wParam;
					if ((dwKey == VK_LEFT && (bool)sMenuBar.lLeftAvail) || (dwKey == VK_RIGHT && (bool)sMenuBar.lRightAvail) || (dwKey == VK_ESCAPE && (bool)sMenuBar.lLeftAvail))
					{
						sMenuBar.dwMenuExit = dwKey;
						VOWin32APILibrary.Functions.SendMessage(sMenuBar.hToolbar, WM_CANCELMODE, 0u, 0);
						return 1;
					}
				}
			}
			return VOWin32APILibrary.Functions.CallNextHookEx(sMenuBar.hHook, nCode, wParam, lParam);
		}
	}
}

/// <summary>The constructors (VO Init) the SE windows and tool bars lack: they hand the VO arguments on.</summary>
public partial class SETopShellWindow
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public SETopShellWindow(params __Usual[] args) : base(args)
	{
	}
}

public partial class SEToolBar
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "lEnableBands" })]
	public SEToolBar(params __Usual[] args) : base(args)
	{
	}
}

namespace MELVENOR
{
	public partial class SETopAppWindow
	{
		[ClipperCallingConvention(new string[] { "oOwner", "lManaged", "lImpl" })]
		public SETopAppWindow(params __Usual[] args) : base(args)
		{
		}
	}

	public partial class SETopDataWindow
	{
		[ClipperCallingConvention(new string[] { "oOwner", "oSource", "nResourceID", "nDialogStyle" })]
		public SETopDataWindow(params __Usual[] args) : base(args)
		{
		}
	}

	public partial class SETopDialogWindow
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
		public SETopDialogWindow(params __Usual[] args) : base(args)
		{
		}
	}

	public partial class SEToolbarXP
	{
		/// <summary>An XP-style tool bar drawn with the default view scheme.</summary>
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "lEnableBands" })]
		public SEToolbarXP(params __Usual[] args) : base(args)
		{
			_oViewScheme = Functions.SEGetDefaultScheme();
		}
	}
}
