using System;
using System.Collections.Generic;

namespace FabPaintLib.Control
{
	using VO;
	using Functions = VOWin32APILibrary.Functions;

	/// <summary>
	/// Drawing half of FabMouseTrackSelection: the rubber band (a focus rectangle, or a line in
	/// line mode) is drawn in XOR on the screen DC, so drawing it twice erases it again.
	/// </summary>
	public unsafe partial class FabMouseTrackSelection : XSharp.VObject
	{
		private const int R2_NOT = 6;
		private const uint DT_SINGLELINE = 0x0020;
		private const uint DT_NOCLIP = 0x0100;

		/// <summary>
		/// The selection in screen coordinates: in rectangle mode normalized (left/top the smaller
		/// values), in line mode left/top is where the drag started and right/bottom where it ended.
		/// </summary>
		public virtual _winRECT Selection
		{
			get
			{
				return *this.rcClip;
			}
		}

		/// <summary>
		/// Draws (or, called again, erases) the current selection; with ShowCoords also writes the
		/// coordinates beside the end point. An empty selection draws nothing.
		/// </summary>
		public virtual object __DrawSelect()
		{
			int nOldRop;
			_winRECT rcText;
			List<IntPtr> allocPointer = new List<IntPtr>();

			if (this.hDC == null || this.rcClip == null)
			{
				return this;
			}
			if (this.rcClip->left == this.rcClip->right && this.rcClip->top == this.rcClip->bottom)
			{
				return this;
			}
			try
			{
				if (this.lLineMode)
				{
					nOldRop = Functions.SetROP2(this.hDC, R2_NOT);
					Functions.MoveToEx(this.hDC, this.rcClip->left, this.rcClip->top, null);
					Functions.LineTo(this.hDC, this.rcClip->right, this.rcClip->bottom);
					Functions.SetROP2(this.hDC, nOldRop);
				}
				else
				{
					Functions.DrawFocusRect(this.hDC, this.rcClip);
				}
				if (this.lShowCoords)
				{
					string cText = XSharp.RT.Functions.NTrim(this.rcClip->left) + "," + XSharp.RT.Functions.NTrim(this.rcClip->top) + " - " +
						XSharp.RT.Functions.NTrim(this.rcClip->right) + "," + XSharp.RT.Functions.NTrim(this.rcClip->bottom);
					Functions.SetRect(&rcText, this.rcClip->right + 4, this.rcClip->bottom + 4, this.rcClip->right + 204, this.rcClip->bottom + 24);
					nOldRop = Functions.SetROP2(this.hDC, R2_NOT);
					Functions.DrawText(this.hDC, new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz(cText, allocPointer)), -1, &rcText, DT_SINGLELINE | DT_NOCLIP);
					Functions.SetROP2(this.hDC, nOldRop);
				}
			}
			finally
			{
				XSharp.Internal.CompilerServices.String2PszRelease(allocPointer);
			}
			return this;
		}
	}
}
