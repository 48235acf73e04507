/*
 * Lets a text box take its owner window out of the topmost z-order for a while and put it back
 * when shown. SaveTopMostFlag records, from a system-menu item's state, whether the owner was
 * topmost and clears that state; Show then calls RestoreTopMostFlag, which sets topmost again only
 * when that record is set.
 */
using System;
using VO;
using XSharp;

namespace DocumentManagement.Controls
{
	/// <summary>
	/// Contains shared TextBox methods.
	/// </summary>
	public class TextBoxEx: TextBox
	{
		/// <summary>
		/// Stays false until SaveTopMostFlag finds the owner topmost.
		/// </summary>
		protected bool _lTopMost;

		[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "cCaption", "cText", "kType" })]
		public TextBoxEx(params XSharp.__Usual[] args) : base(args)
		{
		}

		/// <summary>
		/// Windows owner.
		/// </summary>
		public virtual XSharp.__Usual Owner
		{
			get
			{
				return new XSharp.__Usual((object)this.oParent);
			}
		}

		/// <summary>
		/// Restore Top Most flag.
		/// </summary>
		public virtual unsafe void RestoreTopMostFlag()
		{
			if (this._lTopMost)
			{
				VOWin32APILibrary.Functions.SetWindowPos(this.oParent.Handle(), VOWin32APILibrary.Functions.HWND_TOPMOST, 0, 0, 0, 0, 3u);
			}
		}

		/// <summary>
		/// Save Top Most flag.
		/// </summary>
		public virtual unsafe void SaveTopMostFlag()
		{
			if (this.oParent != null && XSharp.RT.Functions.IsInstanceOf(this.oParent, (string)ResourceSymbols._window))
			{
				void* voidHandle = VOWin32APILibrary.Functions.GetSystemMenu(this.oParent.Handle(), false);
				if ((IntPtr)voidHandle != System.IntPtr.Zero)
				{
					// Topmost is taken from the menu item's state equalling 8, not from the window
					// style.
					this._lTopMost = (VOWin32APILibrary.Functions.GetMenuState(voidHandle, 4711u, 0u) == 8u);
					if (this._lTopMost)
					{
						VOWin32APILibrary.Functions.SetWindowPos(this.oParent.Handle(), VOWin32APILibrary.Functions.HWND_NOTOPMOST, 0, 0, 0, 0, 3u);
					}
				}
			}
		}

		/// <summary>
		/// Make the control visible.
		/// </summary>
		public override XSharp.__Usual Show(params XSharp.__Usual[] a)
		{
			uint obj = (uint)base.Show(System.Array.Empty<XSharp.__Usual>());
			// The restore runs after the base show, so the owner becomes topmost again once the
			// box is displayed.
			this.RestoreTopMostFlag();
			return obj;
		}
	}
}
