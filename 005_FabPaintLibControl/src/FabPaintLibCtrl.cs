using System;
using XSharp;

namespace FabPaintLib.Control
{
	using VO;
	using Functions = VOWin32APILibrary.Functions;

	/// <summary>
	/// A VO control that shows a FabPaintLib picture, scaled to fit and centered, keeping its
	/// proportions. The picture tells the control when it changes (_OnFabPaintLib), and the control
	/// repaints itself. On the console its value reads "&lt;image W x H&gt;".
	/// </summary>
	public class FabPaintLibCtrl : CustomControl
	{
		private const uint SRCCOPY = 0x00CC0020;
		private const int STRETCH_DELETESCANS = 3;

		protected FabPaintLibBase oImage;

		[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
		public FabPaintLibCtrl(params __Usual[] args) : base(args)
		{
		}

		/// <summary>
		/// The picture shown; null shows an empty control.
		/// </summary>
		public virtual FabPaintLibBase Image
		{
			get
			{
				return this.oImage;
			}
			set
			{
				this.oImage = value;
				this.__ShowState();
				this.RePaint();
			}
		}

		/// <summary>
		/// Called by the picture when it was changed (_CROP, _DESTROY ...): repaint.
		/// </summary>
		public virtual __Usual _OnFabPaintLib(params __Usual[] args)
		{
			this.__ShowState();
			this.RePaint();
			return __Usual._NIL;
		}

		private void __ShowState()
		{
			this.cText = this.oImage != null && this.oImage.IsValid ? "<image " + this.oImage.Width + " x " + this.oImage.Height + ">" : "<no image>";
		}

		/// <summary>
		/// The rectangle the picture fills inside the client area: as large as fits, centered.
		/// </summary>
		public virtual unsafe _winRECT __ImageRect(_winRECT* rcClient)
		{
			_winRECT rc = *rcClient;
			int nW = rcClient->right - rcClient->left;
			int nH = rcClient->bottom - rcClient->top;
			if (this.oImage == null || !this.oImage.IsValid || nW <= 0 || nH <= 0)
			{
				return rc;
			}
			double fImg = (double)this.oImage.Width / this.oImage.Height;
			if ((double)nW / nH > fImg)
			{
				int iw = (int)Math.Round(nH * fImg);
				rc.left = rcClient->left + (nW - iw) / 2;
				rc.right = rc.left + iw;
			}
			else
			{
				int ih = (int)Math.Round(nW / fImg);
				rc.top = rcClient->top + (nH - ih) / 2;
				rc.bottom = rc.top + ih;
			}
			return rc;
		}

		public override unsafe __Usual Expose(params __Usual[] args)
		{
			_winPAINTSTRUCT ps;
			_winRECT rcClient;
			_winRECT rc;
			void* hDC = Functions.BeginPaint(this.Handle(), &ps);
			Functions.GetClientRect(this.Handle(), &rcClient);
			void* hBrush = Functions.GetSysColorBrush(15); // COLOR_BTNFACE
			Functions.FillRect(hDC, &rcClient, hBrush);
			if (this.oImage != null && this.oImage.IsValid)
			{
				rc = this.__ImageRect(&rcClient);
				void* hBitmap = this.oImage.Handle();
				void* hMemDC = Functions.CreateCompatibleDC(hDC);
				void* hOld = Functions.SelectObject(hMemDC, hBitmap);
				Functions.SetStretchBltMode(hDC, STRETCH_DELETESCANS);
				Functions.StretchBlt(hDC, rc.left, rc.top, rc.right - rc.left, rc.bottom - rc.top, hMemDC, 0, 0, (int)this.oImage.Width, (int)this.oImage.Height, SRCCOPY);
				Functions.SelectObject(hMemDC, hOld);
				Functions.DeleteDC(hMemDC);
				Functions.DeleteObject(hBitmap);
			}
			Functions.EndPaint(this.Handle(), &ps);
			return base.Expose(args);
		}

		public override __Usual Destroy(params __Usual[] args)
		{
			this.oImage = null;
			return base.Destroy(args);
		}
	}
}
