// The image class of the Fab paint library (FabPaintLib.FabPaintLib), missing from 018; written from its callers in 017 and 018.
using System;

using static VOWin32APILibrary.Functions;

namespace FabPaintLib
{
	public class FabPaintLib : FabPaintLibBase
	{

		public FabPaintLib() : base()
		{
		}

		public FabPaintLib(string cFile, object oOwn) : base(cFile, oOwn)
		{
		}

		public FabPaintLib(FreeImageAPI.FIBITMAP oDib, object oOwn) : base(oDib, oOwn)
		{
		}


		/// <summary>draws the image unscaled at nX/nY into the device context (browser cells, DrawValue)</summary>
		public virtual unsafe bool ShowExDC(void* hDC, int nX, int nY)
		{
			void* hBitmap ;     // device bitmap of the image
			void* hMemDC ;      // memory DC holding it
			void* hOld ;
			bool lOut = false ;

			if (IsValid && hDC != null)      // has to have valid image and a DC
			{
				hBitmap = this.Handle() ;
				hMemDC = CreateCompatibleDC(hDC) ;
				hOld = SelectObject(hMemDC, hBitmap) ;
				lOut = BitBlt(hDC, nX, nY, (int) Width, (int) Height, hMemDC, 0, 0, 0x00CC0020u) ;   // SRCCOPY
				SelectObject(hMemDC, hOld) ;
				DeleteDC(hMemDC) ;
				DeleteObject(hBitmap) ;
			}

			return lOut ;
		}
	}
}
