/*
 * Custom control that shows one bitmap loaded from a file. Setting FileName reads the file's
 * bytes, builds a bitmap for the control's rectangle in owner coordinates and passes it to
 * SetBitmap, which destroys the previous bitmap, keeps the new one and repaints. Expose draws a
 * button-face outline and then copies the bitmap into a centered area that matches its aspect
 * ratio. PaintBackground fills the clip box with the window colour, and Destroy releases the
 * bitmap still held.
 */
#pragma warning disable 1591

using System;
using XSharp;
using VO;
using static VOWin32APILibrary.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Functions = c.Functions;

public class ccImage2 : CustomControl
{
	private const int SolidPenStyle = 0;

	protected string cFileName;
	/// <summary>
	/// Owned by the control: SetBitmap destroys the bitmap it replaces, and Destroy releases the
	/// last one.
	/// </summary>
	private Bitmap oBitmap;

	public virtual unsafe string FileName
	{
		get
		{
			return cFileName;
		}
		set
		{
			// The local shadows the field, so the field changes only after a bitmap is built; a
			// missing file or any exception leaves the old bitmap and name as they were.
			string cFileName = value;
			_winRECT rc;
			GetWindowRect(Handle(), &rc);
			// Maps the rect's two corner points from screen coordinates into the owner window's
			// client coordinates.
			MapWindowPoints(null, (void*)(IntPtr)RT.Send(Owner, "Handle"), (_winPOINT*)&rc, 2);

			try
			{
				if (Core.File(cFileName))
				{
					Bitmap oNewBitmap = Functions.CreateInrectBitmap(System.IO.File.ReadAllBytes(cFileName), &rc);

					SetBitmap(oNewBitmap);
					this.cFileName = cFileName;
				}
			}
			catch (Exception)
			{
			}
		}
	}

	public override __Usual Destroy(params __Usual[] args)
	{
		if (oBitmap != null)
		{
			oBitmap.Destroy();
			oBitmap = null;
		}
		base.Destroy();
		return __Usual._NIL;
	}

	public virtual unsafe __Usual Expose_DEPRECATED(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		if (oBitmap == null)
		{
			base.Expose(oEvent);
			return __Usual._NIL;
		}

		_winPAINTSTRUCT paintInfo;
		// Device Context forPainting anfordern
		void* hDC = BeginPaint(Handle(), &paintInfo);
		// Device-dependent-Graphics-Pointer
		void* hDCBitmap = CreateCompatibleDC(hDC);

		void* hOldBitmap = SelectObject(hDCBitmap, oBitmap.Handle());
		_winRECT rc;
		GetClientRect(Handle(), &rc);
		Dimension oDim = (Dimension)__Usual.ToObject(oBitmap.Size);
		int iLeft, iTop;
		// Centers on one axis only: a bitmap narrower than the client area gets a horizontal
		// offset, otherwise a vertical one. Example: width 100 in a 300-wide client gives iLeft =
		// 100 and iTop = 0.
		if (oDim.Width < (rc.right - rc.left))
		{
			iLeft = Convert.ToInt32((rc.right - rc.left - oDim.Width) / 2.0);
			iTop = 0;
		}
		else
		{
			iTop = Convert.ToInt32((rc.bottom - rc.top - oDim.Height) / 2.0);
			iLeft = 0;
		}

		// Paint-Objekt Nullobjekt
		void* hNullBrush = GetStockObject(NULL_BRUSH);
		// With the null brush, Rectangle draws only an outline in the button-face pen; the old
		// objects are selected back in before the new ones are deleted.
		void* hOldBrush = SelectObject(hDC, hNullBrush);
		// Paint-Objekt Stift
		void* hNewPen = CreatePen(SolidPenStyle, 1, GetSysColor(COLOR_BTNFACE));
		void* hOldPen = SelectObject(hDC, hNewPen);
		//					Zeichnen
		Rectangle(hDC, rc.left, rc.top, rc.right, rc.bottom);
		// Paint-Objekt zurück
		SelectObject(hDC, hOldPen);
		DeleteObject(hNewPen);
		// Paint-Objekt Nullobjekt zurück
		SelectObject(hDC, hOldBrush);
		DeleteObject(hNullBrush);

		BitBlt(hDC, iLeft, iTop, (int)oDim.Width, (int)oDim.Height, hDCBitmap, 0, 0, SRCCOPY);

		// DC deselektieren
		SelectObject(hDCBitmap, hOldBitmap);
		// DC-Speicher frei
		DeleteDC(hDCBitmap);

		// Device Context freigeben
		EndPaint(Handle(), &paintInfo);
		return __Usual._NIL;
	}

	public override unsafe __Usual Expose(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		if (oBitmap == null)
		{
			base.Expose(oEvent);
			return __Usual._NIL;
		}

		_winPAINTSTRUCT paintInfo;
		// Device Context forPainting anfordern
		void* hDC = BeginPaint(Handle(), &paintInfo);
		// Device-dependent-Graphics-Pointer
		void* hDCBitmap = CreateCompatibleDC(hDC);

		void* hOldBitmap = SelectObject(hDCBitmap, oBitmap.Handle());
		_winRECT rc;
		GetClientRect(Handle(), &rc);
		Dimension oDim = (Dimension)__Usual.ToObject(oBitmap.Size);
		// Bitmap width divided by height, e.g. a 400x200 bitmap gives 2.0.
		float fRatioScreen = Convert.ToSingle(Convert.ToSingle(oDim.Width) / (double)oDim.Height);
		__Usual dw = rc.right - rc.left;
		__Usual dh = rc.bottom - rc.top;
		int iw, ih;
		// A client area whose ratio exceeds the bitmap's keeps full height, otherwise full width.
		// Example: a 400x200 bitmap in a 300x300 client gives 1.0, not above 2.0, so iw = 300, ih
		// = round(300 / 2) = 150, ox = 0 and oy = 75.
		if (Convert.ToSingle((float)dw / (double)dh) > fRatioScreen)
		{
			ih = (int)dh;
			iw = (int)RT.Round(dh * fRatioScreen, 0);
		}
		else
		{
			iw = (int)dw;
			ih = (int)RT.Round((double)dw / fRatioScreen, 0);
		}
		__Usual ox = (double)(dw - iw) / 2;
		__Usual oy = (double)(dh - ih) / 2;

		// Paint-Objekt Nullobjekt
		void* hNullBrush = GetStockObject(NULL_BRUSH);
		void* hOldBrush = SelectObject(hDC, hNullBrush);
		// Paint-Objekt Stift
		void* hNewPen = CreatePen(SolidPenStyle, 1, GetSysColor(COLOR_BTNFACE));
		void* hOldPen = SelectObject(hDC, hNewPen);
		//					Zeichnen
		Rectangle(hDC, rc.left, rc.top, rc.right, rc.bottom);
		// Paint-Objekt zurück
		SelectObject(hDC, hOldPen);
		DeleteObject(hNewPen);
		// Paint-Objekt Nullobjekt zurück
		SelectObject(hDC, hOldBrush);
		DeleteObject(hNullBrush);

		// BitBlt copies iw by ih pixels from the bitmap's top-left corner without stretching and
		// places them at the centering offsets.
		BitBlt(hDC, (int)ox, (int)oy, iw, ih, hDCBitmap, 0, 0, SRCCOPY);

		// DC deselektieren
		SelectObject(hDCBitmap, hOldBitmap);
		// DC-Speicher frei
		DeleteDC(hDCBitmap);

		// Device Context freigeben
		EndPaint(Handle(), &paintInfo);
		return __Usual._NIL;
	}

	/// <summary>
	/// Pen and brush share the window colour, so the filled clip box shows no separate border; the
	/// method always returns true.
	/// </summary>
	public virtual unsafe bool PaintBackground(void* hDC)
	{
		uint clr = GetSysColor(COLOR_WINDOW);
		void* hBr = CreateSolidBrush(clr);
		void* hOldBr = SelectObject(hDC, hBr);
		void* hPen = CreatePen(SolidPenStyle, 1, clr);
		void* hOldPen = SelectObject(hDC, hPen);

		_winRECT rc;
		GetClipBox(hDC, &rc);
		Rectangle(hDC, rc.left, rc.top, rc.right, rc.bottom);

		SelectObject(hDC, hOldPen);
		DeleteObject(hPen);
		SelectObject(hDC, hOldBr);
		DeleteObject(hBr);

		return true;
	}

	public virtual void SetBitmap(Bitmap oNewBitmap)
	{
		// Frees the previous bitmap before storing the new one, so the control holds at most one.
		if (oBitmap != null)
		{
			oBitmap.Destroy();
		}
		oBitmap = oNewBitmap;
		RePaint();
	}
}
