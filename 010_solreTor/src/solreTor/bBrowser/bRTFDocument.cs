/*
 * Renders and measures plain or RTF text by loading it into one of two hidden rich edit windows on
 * the desktop, one with word wrap and one without. The wrap flag passed to Draw and GetSize picks
 * the window. Bit 1 of iFlags1 (no-wrap) or iFlags2 (wrap) marks that the window already holds
 * cValue, and setting Value clears both bits. Loading goes through __SetValue, which hands the
 * text over through a static callback and then gives plain text Font or DefaultFont. Draw paints
 * into a memory bitmap sized to the cell and copies it to the target device context. Destroy, also
 * called by the finalizer, releases both windows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using VO;
using static welveDor.Functions;
using Functions = VOWin32APILibrary.Functions;

namespace solreTor.bBrowser
{
	public unsafe class bRTFDocument
	{
		protected void* NoWrapHandle;
		protected void* WrapHandle;
		/// <summary>
		/// Set only while __SetValue is sending the text and null otherwise; __Stream exposes it.
		/// </summary>
		protected byte* pStream;

		protected uint iFlags1, iFlags2;

		protected Font ofntDefault;
		protected Font ofntValue;

		protected string cValue;

		/// <summary>
		/// Held in a static field so the delegate stays reachable while its function pointer is in
		/// native hands.
		/// </summary>
		internal static __bRTFDocumentSetValue_delegate SetValueCallback = new __bRTFDocumentSetValue_delegate(welveDor.RtfDocumentMarshal.__bRTFDocumentSetValue);

		#region properties
		public virtual void* __Stream
		{
			set
			{
				pStream = (byte*)value;
			}

			get
			{
				return pStream;
			}
		}

		public virtual Font DefaultFont
		{
			set
			{
				ofntDefault = value;
			}

			get
			{
				return ofntDefault;
			}
		}

		public virtual Font Font
		{
			set
			{
				ofntValue = value;
			}

			get
			{
				return ofntValue;
			}
		}

		public virtual string Value
		{
			set
			{
				cValue = value;

				iFlags1 = iFlags1 & ~1u;
				iFlags2 = iFlags2 & ~1u;
			}

			get
			{
				return cValue;
			}
		}
		#endregion

		#region public methods
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public bRTFDocument(params XSharp.__Usual[] args)
		{
			// Collects the unmanaged strings made by String2Psz so the finally block can release
			// them all, even if window creation throws.
			List<IntPtr> aPsz = new List<IntPtr>();

			cValue = "";

			try
			{
				Functions.LoadLibrary(new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("RICHED20.DLL", aPsz)));
				uint iStyle1;

				//WS_CHILD | WS_HSCROLL | WS_VSCROLL | ES_NUMBER | ES_AUTOHSCROLL | ES_MULTILINE
				iStyle1 = 0x40302084u;

				// Both windows are zero-sized children of the desktop and differ only in style;
				// the no-wrap one adds horizontal scrolling, whose range GetSize reads back as the
				// text width.
				NoWrapHandle = Functions.CreateWindowEx(32u, new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("RichEdit20A", aPsz)), new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("bRTFDocument1", aPsz)), iStyle1, 0, 0, 0, 0, Functions.GetDesktopWindow(), 8000, (void*)Marshal.GetHINSTANCE(typeof(bRTFDocument).Module), 0);

				uint iStyle2;

				//WS_CHILD | WS_VSCROLL | ES_NUMBER | ES_MULTILINE
				iStyle2 = 0x40202004u;

				WrapHandle = Functions.CreateWindowEx(32u, new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("RichEdit20A", aPsz)), new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("bRTFDocument2", aPsz)), iStyle2, 0, 0, 0, 0, Functions.GetDesktopWindow(), 8001, (void*)Marshal.GetHINSTANCE(typeof(bRTFDocument).Module), 0);

				_winRECT aRect;

				Functions.GetClientRect(NoWrapHandle, &aRect);
				Functions.SendMessage(NoWrapHandle, 0x00B3, 0, (int)(&aRect));

				Functions.GetClientRect(WrapHandle, &aRect);
				Functions.SendMessage(WrapHandle, 0x00B3, 0, (int)(&aRect));

				ofntDefault = new Font(XSharp.__Usual._NIL, 8, "MS Sans Serif");
			}
			finally
			{
				XSharp.Internal.CompilerServices.String2PszRelease(aPsz);
			}
		}

		~bRTFDocument()
		{
			// Destroy nulls each handle after destroying it, so an explicit Destroy followed by
			// finalization does not destroy a window twice.
			Destroy();
		}

		public virtual bool __SetFont(void* hRTF, Font oFont, uint iRange)
		{
			bool lSuccess;
			_WINCHARFORMAT aFont = default;
			string cName;

			// aFont starts zeroed, so each XOR on dwEffects only sets a bit: bold 1, italic 2,
			// underline 4, strikethrough 8.
			aFont.cbSize = (uint)sizeof(_WINCHARFORMAT);

			//CFM_BOLD | CFM_ITALIC | CFM_UNDERLINE | CFM_STRIKEOUT | CFM_FACE | CFM_SIZE
			aFont.dwMask = 0xA000000Fu;

			if ((bool)oFont.Bold)
			{
				aFont.dwEffects = aFont.dwEffects ^ 1u;
			}

			if ((bool)oFont.Italic)
			{
				aFont.dwEffects = aFont.dwEffects ^ 2u;
			}

			if ((bool)oFont.Strikethru)
			{
				aFont.dwEffects = aFont.dwEffects ^ 8u;
			}

			if ((bool)oFont.Underline)
			{
				aFont.dwEffects = aFont.dwEffects ^ 4u;
			}

			aFont.bCharSet = (byte)((int)oFont.__FontCharSet & 0xFF);
			aFont.bPitchAndFamily = (byte)((int)oFont.__FontPitchAndFamily & 0xFF);

			// The height is the point size times 20, e.g. 8 points gives 160.
			aFont.yHeight = (int)oFont.__PointSize * 20;

			cName = (string)oFont.__FontFaceName;

			if (!string.IsNullOrEmpty(cName))
			{
				byte[] aName = System.Text.Encoding.Default.GetBytes(cName);
				// At most 31 bytes are copied into the zeroed structure, so the last of the 32
				// face-name bytes stays zero; the else branch clears all 32 for an empty name.
				Marshal.Copy(aName, 0, (IntPtr)(byte*)aFont.szFaceName, Math.Min(aName.Length, 31));
			}
			else
			{
				XSharp.RT.Functions.MemClear((IntPtr)(byte*)aFont.szFaceName, 32);
			}

			// Success reflects only whether the control returned a nonzero result.
			if (Functions.SendMessage(hRTF, 0x0444, iRange, (int)(&aFont)) == 0)
			{
				lSuccess = false;
			}
			else
			{
				lSuccess = true;
			}
			return lSuccess;
		}

		public virtual bool __SetValue(void* hRTF, string cValue)
		{
			bool lSuccess = false;
			byte* pMem;
			_wineditstream aEditStream;

			bool lChangeFont;

			// Checked before loading because only plain text gets a font applied afterwards; RTF
			// keeps its own formatting.
			lChangeFont = bIsRTFText(cValue) == false;

			pMem = (byte*)XSharp.RT.Functions.StringAlloc(cValue).ToPointer();

			// If the string cannot be allocated, nothing is loaded and false is returned.
			if (pMem != null)
			{
				GCHandle ogch;

				// A handle to this instance travels as the stream cookie so the static callback
				// can reach pStream; it is freed as soon as the synchronous send returns.
				ogch = GCHandle.Alloc(this);

				aEditStream.dwCookie = (uint)(long)GCHandle.ToIntPtr(ogch);

				aEditStream.pfnCallback = (void*)Marshal.GetFunctionPointerForDelegate(SetValueCallback);
				aEditStream.dwError = 0;

				pStream = pMem;

				// RTF and plain text are sent with different format flags.
				if (bIsRTFText(cValue) == true)
				{
					Functions.SendMessage(hRTF, 0x0449, 0x0002, (int)(&aEditStream));
				}
				else
				{
					Functions.SendMessage(hRTF, 0x0449, 0x0001, (int)(&aEditStream));
				}

				pStream = null;

				ogch.Free();

				// The copy is freed only after pStream has been nulled, so nothing keeps pointing
				// at released memory.
				XSharp.RT.Functions.MemFree((IntPtr)pMem);

				if (lChangeFont == true)
				{
					// Font takes precedence over DefaultFont; with neither, plain text keeps the
					// control's current format.
					if (ofntValue != null)
					{
						__SetFont(hRTF, ofntValue, 4);
					}
					else if (ofntDefault != null)
					{
						__SetFont(hRTF, ofntDefault, 4);
					}
				}

				lSuccess = true;
			}

			return lSuccess;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual XSharp.__Usual Destroy(params XSharp.__Usual[] args)
		{
			if (NoWrapHandle != null)
			{
				Functions.DestroyWindow(NoWrapHandle);
				NoWrapHandle = null;
			}

			if (WrapHandle != null)
			{
				Functions.DestroyWindow(WrapHandle);
				WrapHandle = null;
			}

			return XSharp.__Usual._NIL;
		}

		public virtual bool Draw(void* hDC, Range oCharRange, Point oOrigin, Dimension oSize,
								 Color oForeground, Brush oBackground,
								 bool lWordBreak, bool lDeleted, bool lSelected, bool lEnabled)
		{
			void* hDest;    //RichEdit20A handle
			void* hMem;     //Memory DC handle
			void* hBmp;     //Memory bitmap handle

			_winRECT aRect;

			_winformatrange aRange = default;

			if (lWordBreak == true)
			{
				hDest = WrapHandle;

				// Draw loads the text when the bit is clear but, unlike GetSize, does not set it,
				// so each Draw reloads the text until GetSize runs.
				if ((iFlags2 & 1) == 0)
				{
					__SetValue(hDest, cValue);
				}

				Functions.SetRect(&aRect, 0, 0, (int)oSize.Width + Functions.GetSystemMetrics(2), 0);
			}
			else
			{
				hDest = NoWrapHandle;

				if ((iFlags1 & 1) == 0)
				{
					__SetValue(hDest, cValue);
				}

				Functions.SetRect(&aRect, 0, 0, 0, 0);
			}

			hMem = Functions.CreateCompatibleDC(hDC);
			Functions.SetMapMode(hMem, Functions.GetMapMode(hDC));

			// Drawing happens off-screen in a bitmap of the cell's size, which is copied to hDC at
			// oOrigin at the end.
			hBmp = Functions.CreateCompatibleBitmap(hDC, (int)oSize.Width, (int)oSize.Height);
			Functions.SelectObject(hMem, hBmp);

			Functions.SetRect(&aRect, 0, 0, (int)oSize.Width, (int)oSize.Height);
			// Without a brush, the cell is filled with a system color brush, and the same system
			// color is later passed to bbmpDraw.
			Functions.FillRect(hMem, &aRect, oBackground == null ? Functions.GetSysColorBrush(5) : oBackground.Handle());

			aRange.hdc = hMem;
			aRange.hdcTarget = hMem;

			int iLogPixelsX;
			int iLogPixelsY;

			iLogPixelsX = Functions.GetDeviceCaps(hMem, 88);//88
			iLogPixelsY = Functions.GetDeviceCaps(hMem, 90);//90

			// Page coordinates are pixels scaled by 1440 over the device's pixels per inch on each
			// axis; at 96, a 100-pixel-wide wrapped cell gets a right edge of MulDiv(99, 1440, 96)
			// = 1485.
			aRange.rcPage.left = Functions.MulDiv(0, 1440, iLogPixelsX);
			aRange.rcPage.top = Functions.MulDiv(0, 1440, iLogPixelsY);

			if (lWordBreak == true)
			{
				aRange.rcPage.right = aRange.rcPage.left + Functions.MulDiv((int)oSize.Width - 1, 1440, iLogPixelsX);
			}
			else
			{
				aRange.rcPage.right = Functions.MulDiv(32766, 1440, iLogPixelsX);
			}

			aRange.rcPage.bottom = aRange.rcPage.top + Functions.MulDiv(Functions.GetSystemMetrics(17) - 1, 1440, iLogPixelsY);

			Functions.CopyRect(&aRange.rc, &aRange.rcPage);

			// oCharRange is 1-based and is converted to the control's 0-based positions, with a
			// Max of -1 kept as -1 like the no-range default. For example, Min 5 and Max 3 give
			// cpMin 4 and cpMax max(4, 2) = 4, so cpMax never falls below cpMin.
			if (oCharRange == null)
			{
				aRange.chrg.cpMin = 0;
				aRange.chrg.cpMax = -1;
			}
			else
			{
				aRange.chrg.cpMin = (int)XSharp.RT.Functions.Max(0, oCharRange.Min - 1);

				if (oCharRange.Max == -1)
				{
					aRange.chrg.cpMax = -1;
				}
				else
				{
					aRange.chrg.cpMax = (int)XSharp.RT.Functions.Max(aRange.chrg.cpMin, oCharRange.Max - 1);
				}
			}

			// Deleted or disabled cells are drawn with the window disabled.
			Functions.EnableWindow(hDest, lEnabled == true && lDeleted == false);

			_WINCHARFORMAT aFont = default;

			// With a brush, its color is read from the brush object and given to the control as
			// the background; without one, the control is sent 1 and no color.
			if (oBackground == null)
			{
				Functions.SendMessage(hDest, 0x443, 1, 0);
			}
			else
			{
				_winLOGBRUSH aLogBrush;

				Functions.GetObject(oBackground.Handle(), sizeof(_winLOGBRUSH), (void*)&aLogBrush);

				Functions.SendMessage(hDest, 0x443, 0, (int)aLogBrush.lbColor);
			}

			if (oForeground != null)
			{
				aFont.cbSize = (uint)sizeof(_WINCHARFORMAT);
				aFont.dwMask = 0x40000000u;

				aFont.crTextColor = bRGB(oForeground);

				Functions.SendMessage(hDest, 0x0444, 4, (int)(&aFont));

				// Clears the matching bit, so the next Draw or GetSize reloads cValue and
				// reapplies the font over this color.
				if (hDest == NoWrapHandle)
				{
					iFlags1 = iFlags1 & ~1u;
				}
				else if (hDest == WrapHandle)
				{
					iFlags2 = iFlags2 & ~1u;
				}
			}

			Functions.SendMessage(hDest, 0x439, 0, (int)(&aRange));
			Functions.SendMessage(hDest, 0x433, 0, (int)(&aRange.rc));
			Functions.SendMessage(hDest, 0x439, 0, 0);//free cached information

			// The memory DC is deleted before bbmpDraw, which only gets the bitmap handle and the
			// color in dwTxtClr; the bitmap is deleted afterwards.
			Functions.DeleteDC(hMem);

			uint dwTxtClr;

			if (oBackground == null)
			{
				dwTxtClr = Functions.GetSysColor(5);
			}
			else
			{
				dwTxtClr = uint.MaxValue;
			}

			bbmpDraw(hDC, hBmp, (int)oOrigin.X, (int)oOrigin.Y, (int)oSize.Width, (int)oSize.Height, dwTxtClr);

			Functions.DeleteObject(hBmp);
			return true;
		}

		public virtual object GetSize(bool lWordBreak, int iWidthMax)
		{
			void* hSource;

			Dimension aSize;

			_winRECT aRect;

			// Loads the text if needed and marks it loaded, then sizes the window to the requested
			// width (wrap) or to zero. It selects all text and then none, and reads the scroll
			// ranges: the vertical range becomes Height and the horizontal range Width. A range
			// that cannot be read leaves that side at 0.
			if (lWordBreak == true)
			{
				hSource = WrapHandle;

				if ((iFlags2 & 1) == 0)
				{
					__SetValue(hSource, cValue);
					iFlags2 = iFlags2 | 1;
				}

				Functions.SetRect(&aRect, 0, 0, iWidthMax + Functions.GetSystemMetrics(2), 0);
			}
			else
			{
				hSource = NoWrapHandle;

				if ((iFlags1 & 1) == 0)
				{
					__SetValue(hSource, cValue);
					iFlags1 = iFlags1 | 1;
				}

				Functions.SetRect(&aRect, 0, 0, 0, 0);
			}

			Functions.SetWindowPos(hSource, 0, 0, 0, aRect.right, aRect.bottom, 0x0016);

			Functions.SendMessage(hSource, 179, 0, (int)(&aRect));

			_WINcharrange aRange;

			aRange.cpMin = 0;
			aRange.cpMax = -1;
			Functions.SendMessage(hSource, 0x0437, 0, (int)(&aRange));//select all

			aRange.cpMin = 0;
			aRange.cpMax = 0;
			Functions.SendMessage(hSource, 0x0437, 0, (int)(&aRange));//unselect all

			aSize = new Dimension(0, 0);

			int iMin;
			int iMax;
			if (Functions.GetScrollRange(hSource, 1, &iMin, &iMax) == true)
			{
				aSize.Height = iMax - iMin;
			}

			if (Functions.GetScrollRange(hSource, 0, &iMin, &iMax) == true)
			{
				aSize.Width = iMax - iMin;
			}

			return aSize;
		}
		#endregion
	}
}
