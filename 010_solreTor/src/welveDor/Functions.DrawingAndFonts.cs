/*
 * GDI and font helpers for the browser. Each one works on raw device-context handles. Bitmaps are
 * drawn plain, stretched or with one colour made transparent through monochrome masks, and
 * borders, dotted lines and mirrored copies are drawn into a DC. Memory DCs are paired:
 * bdcCreateMemoryDC returns a DC holding its own bitmap, and only bdcDestroyMemoryDC frees both.
 * Other helpers shift cell positions into or out of a cell group's origin with carry between whole
 * units and percentages, map logic values through pair tables, and read font metrics or full file
 * paths through Win32.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Runtime.InteropServices;
using global::XSharp;
using global::XSharp.RT;
using global::XSharp.VO;
using global::VOGUIClasses;
using global::VOSystemClasses;
using global::VOWin32APILibrary;
using global::XSharp.Internal;
using static global::VOWin32APILibrary.Functions;

#pragma warning disable 1591

namespace welveDor
{
	public static partial class Functions
	{
		/// <summary>
		/// Draws hBitmap at iXPos, iYPos. A width or height of -1 keeps the bitmap's own size;
		/// giving either one stretches. uint.MaxValue means no transparent colour; any other value
		/// is a colour left see-through.
		/// </summary>
		public static unsafe bool bbmpDraw(void* hDC, void* hBitmap, int iXPos, int iYPos, int iWidth = -1, int iHeight = -1, uint iColorTransparent = uint.MaxValue)
		{
			void* hDCOrig = VOWin32APILibrary.Functions.CreateCompatibleDC(hDC);
			VOWin32APILibrary.Functions.SelectObject(hDCOrig, hBitmap);
			VO._WINBITMAP sBitmap;
			// Reads the bitmap's pixel size. DPtoLP then turns it into logical units of hDCOrig.
			VOWin32APILibrary.Functions.GetObject(hBitmap, (int)sizeof(VO._WINBITMAP), (void*)(&sBitmap));
			void* hDCTrans = null;
			void* hBitmapResizedPrev = null;
			VO._winPOINT sPoint = new VO._winPOINT();
			VO._winPOINT* _tmp = &sPoint;
			_tmp->x = (int)sBitmap.bmWidth;
			_tmp->y = (int)sBitmap.bmHeight;
			VOWin32APILibrary.Functions.DPtoLP(hDCOrig, &sPoint, 1);
			bool lDelOrig = false;
			// lDelOrig marks that a size was given, which means stretching. Example: iWidth 64
			// with iHeight -1 stretches only horizontally, keeping the bitmap's own height.
			if (iWidth == -1)
			{
				iWidth = sPoint.x;
			}
			else
			{
				lDelOrig = true;
			}
			if (iHeight == -1)
			{
				iHeight = sPoint.y;
			}
			else
			{
				lDelOrig = true;
			}
			if (iColorTransparent == uint.MaxValue)
			{
				// Sin blitting en color.
				if (!lDelOrig)
				{
					// NO stretch.
					VOWin32APILibrary.Functions.BitBlt(hDC, iXPos, iYPos, sPoint.x, sPoint.y, hDCOrig, (int)0, (int)0, (uint)SRCCOPY);
				}
				else
				{
					// CON stretch.
					VOWin32APILibrary.Functions.StretchBlt(hDC, iXPos, iYPos, iWidth, iHeight, hDCOrig, 0, 0, sPoint.x, sPoint.y, (uint)SRCCOPY);
				}
			}
			else
			{
				// When stretching with transparency, the image is first stretched into a temporary
				// bitmap. The masks are then built at the target size, so the colour test runs on
				// the stretched pixels.
				if (lDelOrig)
				{
					// Hacer una icopia desde el bitmap, y hacer DC de ella.
					hDCTrans = VOWin32APILibrary.Functions.CreateCompatibleDC(hDC);
					void* hBitmapResized = VOWin32APILibrary.Functions.CreateCompatibleBitmap(hDC, iWidth, iHeight);
					hBitmapResizedPrev = VOWin32APILibrary.Functions.SelectObject(hDCTrans, hBitmapResized);
					VOWin32APILibrary.Functions.StretchBlt(hDCTrans, 0, 0, iWidth, iHeight, hDCOrig, 0, 0, sPoint.x, sPoint.y, (uint)SRCCOPY);
					// Dejar los cálculos para el nuevo tamaño.
					sPoint.x = (int)(iWidth);
					sPoint.y = (int)(iHeight);
					VOWin32APILibrary.Functions.DeleteDC(hDCOrig);
					hDCOrig = hDCTrans;
				}
				// Colores transparencias.
				void* hDCAndColor = VOWin32APILibrary.Functions.CreateCompatibleDC(hDC);
				void* hDCAndInvertedColor = VOWin32APILibrary.Functions.CreateCompatibleDC(hDC);
				void* hDCInvertedColor = VOWin32APILibrary.Functions.CreateCompatibleDC(hDC);
				void* hDCAndResult = VOWin32APILibrary.Functions.CreateCompatibleDC(hDC);
				// One plane at 1 bit per pixel: these two bitmaps are monochrome masks.
				void* hBitmapAndColor = VOWin32APILibrary.Functions.CreateBitmap(sPoint.x, sPoint.y, 1U, 1U, (void*)((IntPtr)(IntPtr.Zero)));
				void* hBitmapInvertedAndColor = VOWin32APILibrary.Functions.CreateBitmap(sPoint.x, sPoint.y, 1U, 1U, (void*)((IntPtr)(IntPtr.Zero)));
				void* hBitmapInvertedColor = VOWin32APILibrary.Functions.CreateCompatibleBitmap(hDC, sPoint.x, sPoint.y);
				void* hBitmapAndResult = VOWin32APILibrary.Functions.CreateCompatibleBitmap(hDC, sPoint.x, sPoint.y);
				void* hBitmapAndColorPrev = VOWin32APILibrary.Functions.SelectObject(hDCAndColor, hBitmapAndColor);
				void* hBitmapAndInvertedColorPrev = VOWin32APILibrary.Functions.SelectObject(hDCAndInvertedColor, hBitmapInvertedAndColor);
				void* hBitmapInvertedColorPrev = VOWin32APILibrary.Functions.SelectObject(hDCInvertedColor, hBitmapInvertedColor);
				void* hBitmapAndResultPrev = VOWin32APILibrary.Functions.SelectObject(hDCAndResult, hBitmapAndResult);
				VOWin32APILibrary.Functions.SetMapMode(hDCOrig, VOWin32APILibrary.Functions.GetMapMode(hDC));
				VOWin32APILibrary.Functions.BitBlt(hDCAndResult, 0, 0, sPoint.x, sPoint.y, hDCOrig, 0, 0, (uint)SRCCOPY);
				// Colour-to-monochrome copy: pixels equal to the DC's background colour become
				// white and all others black. The transparent colour is set only for this copy and
				// then restored.
				uint crBackPrev = VOWin32APILibrary.Functions.SetBkColor(hDCOrig, iColorTransparent);
				VOWin32APILibrary.Functions.BitBlt(hDCAndInvertedColor, 0, 0, sPoint.x, sPoint.y, hDCOrig, 0, 0, (uint)SRCCOPY);
				VOWin32APILibrary.Functions.SetBkColor(hDCOrig, crBackPrev);
				// The inverse mask: transparent pixels are black, visible pixels white.
				VOWin32APILibrary.Functions.BitBlt(hDCAndColor, 0, 0, sPoint.x, sPoint.y, hDCAndInvertedColor, 0, 0, (uint)NOTSRCCOPY);
				// Copies the destination's current pixels under the target area, so the background
				// shows through.
				VOWin32APILibrary.Functions.BitBlt(hDCInvertedColor, 0, 0, sPoint.x, sPoint.y, hDC, iXPos, iYPos, (uint)SRCCOPY);
				// AND with the mask keeps the background only where the image is transparent and
				// blacks it out elsewhere. This relies on the default white background and black
				// text colours of the fresh DCs.
				VOWin32APILibrary.Functions.BitBlt(hDCInvertedColor, 0, 0, sPoint.x, sPoint.y, hDCAndInvertedColor, 0, 0, (uint)SRCAND);
				// Blacks out the transparent pixels of the image itself.
				VOWin32APILibrary.Functions.BitBlt(hDCOrig, 0, 0, sPoint.x, sPoint.y, hDCAndColor, 0, 0, (uint)SRCAND);
				// ORs the image into the background: where one side is black, the other side's
				// pixels remain, which gives the composite.
				VOWin32APILibrary.Functions.BitBlt(hDCInvertedColor, 0, 0, sPoint.x, sPoint.y, hDCOrig, 0, 0, (uint)SRCPAINT);
				// When stretching, sPoint already equals iWidth by iHeight, so StretchBlt copies
				// the composite at 1:1.
				if (!lDelOrig)
				{
					// NO stretch.
					VOWin32APILibrary.Functions.BitBlt(hDC, iXPos, iYPos, sPoint.x, sPoint.y, hDCInvertedColor, 0, 0, (uint)SRCCOPY);
				}
				else
				{
					// CON stretch.
					VOWin32APILibrary.Functions.StretchBlt(hDC, iXPos, iYPos, iWidth, iHeight, hDCInvertedColor, 0, 0, sPoint.x, sPoint.y, (uint)SRCCOPY);
				}
				VOWin32APILibrary.Functions.BitBlt(hDCOrig, 0, 0, sPoint.x, sPoint.y, hDCAndResult, 0, 0, (uint)SRCCOPY);
				// Selecting the previous bitmap back returns each temporary bitmap, which is then
				// deleted; a bitmap still selected into a DC should not be deleted.
				VOWin32APILibrary.Functions.DeleteObject(VOWin32APILibrary.Functions.SelectObject(hDCAndColor, hBitmapAndColorPrev));
				VOWin32APILibrary.Functions.DeleteObject(VOWin32APILibrary.Functions.SelectObject(hDCAndInvertedColor, hBitmapAndInvertedColorPrev));
				VOWin32APILibrary.Functions.DeleteObject(VOWin32APILibrary.Functions.SelectObject(hDCInvertedColor, hBitmapInvertedColorPrev));
				VOWin32APILibrary.Functions.DeleteObject(VOWin32APILibrary.Functions.SelectObject(hDCAndResult, hBitmapAndResultPrev));
				if (lDelOrig)
				{
					// Frees the stretched copy made at 664.
					VOWin32APILibrary.Functions.DeleteObject(VOWin32APILibrary.Functions.SelectObject(hDCTrans, hBitmapResizedPrev));
				}
				VOWin32APILibrary.Functions.DeleteDC(hDCInvertedColor);
				VOWin32APILibrary.Functions.DeleteDC(hDCAndColor);
				VOWin32APILibrary.Functions.DeleteDC(hDCAndInvertedColor);
				VOWin32APILibrary.Functions.DeleteDC(hDCAndResult);
			}
			// Deletes either the DC from 616 or the temporary one from 663. hBitmap itself is
			// never deleted.
			VOWin32APILibrary.Functions.DeleteDC(hDCOrig);
			return true;
		}
		/// <summary>
		/// Returns a native pointer to bbmpDrawState for use as a DrawState callback.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public static unsafe void* bbmpDrawStateProcPtr(params __Usual[] args)
		{
			// The delegate is created once and kept in a static field, so it stays reachable; a
			// collected delegate would leave the pointer it gave out invalid.
			if (DrawStateProc == null)
			{
				DrawStateProc = new solreTor.bBrowser.bbmpDrawStateProcDelegate(bbmpDrawState);
			}
			return (void*)((IntPtr)Marshal.GetFunctionPointerForDelegate((Delegate)DrawStateProc));
		}
		/// <summary>
		/// DrawState callback: iLData carries the bitmap handle and iWParam the transparent colour.
		/// Drawing starts at 0,0, at the width and height given.
		/// </summary>
		public static unsafe bool bbmpDrawState(void* hDC, int iLData, uint iWParam, int iWidth, int iHeight)
		{
			bbmpDraw(hDC, (void*)iLData, 0, 0, iWidth, iHeight, iWParam);
			return true;
		}
		/// <summary>
		/// Moves a cell position between absolute and group-relative form. A percentage of -999
		/// means no value.
		/// </summary>
		public static solreTor.bBrowser.bCell bcgiTransformPosition(uint iOptions, solreTor.bBrowser.bCell oCell, solreTor.bBrowser.bCellGroupItem ocgiItem = null)
		{
			// All changes go to the bCell built from oCell, which is what gets returned.
			global::solreTor.bBrowser.bCell oCellOrig = new global::solreTor.bBrowser.bCell(new __Usual((object)oCell));
			global::solreTor.bBrowser.bCell oCellAdjust = null;
			double nOfs;
			// Bit 4 fills empty percentages: with 0 when bit 0 is set, otherwise with
			// BCELL_PERCENTAGE_MAX.
			if ((iOptions & ((uint)1U<<4)) != 0)
			{
				if (oCellOrig.ColumnPercentage == -999)
				{
					if ((iOptions & ((uint)1U<<0)) != 0)
					{
						oCellOrig.ColumnPercentage = 0.0;
					}
					else
					{
						oCellOrig.ColumnPercentage = BCELL_PERCENTAGE_MAX;
					}
				}
				if (oCellOrig.RowPercentage == -999)
				{
					if ((iOptions & ((uint)1U<<0)) != 0)
					{
						oCellOrig.RowPercentage = 0.0;
					}
					else
					{
						oCellOrig.RowPercentage = BCELL_PERCENTAGE_MAX;
					}
				}
			}
			// Bit 2 makes the position relative to the group's start cell. Bit 3 is checked only
			// when bit 2 is clear, and makes a relative position absolute. Both do nothing when
			// ocgiItem is empty.
			if ((iOptions & ((uint)1U<<2)) != 0)
			{
				if (!XSharp.RT.Functions.Empty((object)ocgiItem))
				{
					oCellAdjust = ocgiItem.GetStartCell(1);
					if ((iOptions & ((uint)1U<<4)) != 0)
					{
						if (oCellAdjust.ColumnPercentage == -999)
						{
							oCellAdjust.ColumnPercentage = 0;
						}
						if (oCellAdjust.RowPercentage == -999)
						{
							oCellAdjust.RowPercentage = 0;
						}
					}
					// Whole units are subtracted first. The percentages then borrow a unit when
					// they go negative.
					oCellOrig.Column = (int)((oCellOrig.Column) - (oCellAdjust.Column));
					if (oCellAdjust.ColumnPercentage != -999)
					{
						if (oCellOrig.ColumnPercentage == -999)
						{
							oCellOrig.ColumnPercentage = 0;
						}
						else
						{
							// Math.Abs applies only to the cell's own percentage. Example: column
							// 5 at 20 with a start cell at column 2, 30 gives 3 and nOfs -10,
							// which becomes column 2 at BCELL_PERCENTAGE_MAX - 10.
							nOfs = Math.Abs((double)(__Usual)(oCellOrig.ColumnPercentage))-(oCellAdjust.ColumnPercentage);
							if (nOfs<(double)(__Usual)(0))
							{
								oCellOrig.Column = (int)((oCellOrig.Column) - (XSharp.__Usual)(1));
								oCellOrig.ColumnPercentage = (double)(BCELL_PERCENTAGE_MAX-(XSharp.RT.Functions.Abs((XSharp.__Usual)(double)(XSharp.__Usual)(nOfs))));
							}
							else
							{
								oCellOrig.ColumnPercentage = nOfs;
							}
						}
					}
					oCellOrig.Row = (__Usual)((oCellOrig.Row) - (oCellAdjust.Row));
					// RecNo shifts together with Row, including on the borrow below.
					oCellOrig.RecNo = (__Usual)((oCellOrig.RecNo) - (oCellAdjust.RecNo));
					if (oCellAdjust.RowPercentage != -999)
					{
						if (oCellOrig.RowPercentage == -999)
						{
							oCellOrig.RowPercentage = 0;
						}
						else
						{
							nOfs = Math.Abs((double)(__Usual)(oCellOrig.RowPercentage))-(oCellAdjust.RowPercentage);
							if (nOfs<(double)(__Usual)(0))
							{
								oCellOrig.Row= (__Usual)((oCellOrig.Row) - (1));
								oCellOrig.RecNo= (__Usual)((oCellOrig.RecNo) - (1));
								oCellOrig.RowPercentage = (double)(BCELL_PERCENTAGE_MAX-(XSharp.RT.Functions.Abs((XSharp.__Usual)(double)(XSharp.__Usual)(nOfs))));
							}
							else
							{
								oCellOrig.RowPercentage = nOfs;
							}
						}
					}
				}
			}
			else
			{
				// The reverse of the bit 2 case: whole units are added, and a percentage that
				// reaches BCELL_PERCENTAGE_MAX carries into the next unit.
				if ((iOptions & ((uint)1U<<3)) != 0)
				{
					if (!XSharp.RT.Functions.Empty((object)ocgiItem))
					{
						oCellAdjust = ocgiItem.GetStartCell(1);
						if ((iOptions & ((uint)1U<<4)) != 0)
						{
							if (oCellAdjust.ColumnPercentage == -999)
							{
								oCellAdjust.ColumnPercentage = 0;
							}
							if (oCellAdjust.RowPercentage == -999)
							{
								oCellAdjust.RowPercentage = 0;
							}
						}
						oCellOrig.Column = (int)((oCellOrig.Column) + (oCellAdjust.Column));
						if (oCellAdjust.ColumnPercentage != -999)
						{
							if (oCellOrig.ColumnPercentage != -999)
							{
								// An empty percentage on the cell stays empty here. This differs
								// from the relative case, which sets it to 0.
								nOfs = Math.Abs((double)(__Usual)(oCellOrig.ColumnPercentage))+(oCellAdjust.ColumnPercentage);
								if (nOfs>=BCELL_PERCENTAGE_MAX)
								{
									// Example: 70 plus 50 with a max of 100 gives 120, so the
									// column goes up by one and the percentage becomes 20.
									oCellOrig.Column = (int)((oCellOrig.Column) + (XSharp.__Usual)(1));
									oCellOrig.ColumnPercentage = (double)(nOfs-(BCELL_PERCENTAGE_MAX));
								}
								else
								{
									oCellOrig.ColumnPercentage = nOfs;
								}
							}
						}
						oCellOrig.Row= (__Usual)((oCellOrig.Row) + (oCellAdjust.Row));
						oCellOrig.RecNo= (__Usual)((oCellOrig.RecNo) + (oCellAdjust.RecNo));
						if (oCellAdjust.RowPercentage != -999)
						{
							if (oCellOrig.RowPercentage != -999)
							{
								nOfs = Math.Abs((double)(__Usual)(oCellOrig.RowPercentage))+(oCellAdjust.RowPercentage);
								if (nOfs>=BCELL_PERCENTAGE_MAX)
								{
									oCellOrig.Row= (__Usual)((oCellOrig.Row) + (1));
									oCellOrig.RecNo= (__Usual)((oCellOrig.RecNo) + (1));
									oCellOrig.RowPercentage = (double)(nOfs-(BCELL_PERCENTAGE_MAX));
								}
								else
								{
									oCellOrig.RowPercentage = nOfs;
								}
							}
						}
					}
				}
			}
			return oCellOrig;
		}
		/// <summary>
		/// Bitwise OR: a flag set in either argument is set in the result.
		/// </summary>
		public static int bCombineAlignment(int iHorizontal, int iVertical)
{
			return iHorizontal|iVertical;
		}
		/// <summary>
		/// Turns lValue into uValue's own type. A logic uValue is simply replaced. Otherwise the
		/// rule array is searched for a two-element pair whose second element equals lValue and
		/// whose first element has uValue's type. Example: rule {{"Y",.T.},{"N",.F.}} with a string
		/// uValue and lValue false sets uValue to "N".
		/// </summary>
		public static bool bConvertLogicToUsual(bool lValue, __Usual uConvertRule, ref __Usual uValue)
		{
			bool lRet = false;
			string cType = "";
			if (XSharp.RT.Functions.IsLogic(uValue)) {
				uValue = (__Usual)(lValue);
			}
			else
			{
				if (!XSharp.RT.Functions.Empty(uConvertRule)) {
					if (XSharp.RT.Functions.IsArray(uConvertRule)) {
						cType = XSharp.RT.Functions.ValType(uValue);
						// Entries that are not non-empty two-element arrays are skipped. The first
						// match wins.
						uint nAux = (uint)(XSharp.RT.Functions.ALen((__Array)(XSharp.__Usual.ToObject(uConvertRule))));
						uint n;
						for (n=1; n<=nAux; n++)
						{
							if (XSharp.RT.Functions.IsArray(((XSharp.IIndexer)(uConvertRule))[(int)n-1]))
							{
								if (!XSharp.RT.Functions.Empty(((XSharp.IIndexer)(uConvertRule))[(int)n-1]))
								{
									if (XSharp.RT.Functions.ALen((__Array)(XSharp.__Usual.ToObject(((XSharp.IIndexer)(uConvertRule))[(int)n-1]))) == 2)
									{
										// The indexer is zero-based: [n-1,0] is the pair's value
										// and [n-1,1] its logic.
										if ((__Usual)lValue== ((XSharp.IIndexer)(uConvertRule))[(int)n - 1, 1] && cType== XSharp.RT.Functions.ValType(((XSharp.IIndexer)(uConvertRule))[(int)n - 1, (int)0]))
										{
											uValue = ((XSharp.IIndexer)(uConvertRule))[(int)n - 1, (int)0];
											lRet = true;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			return lRet;
		}
		/// <summary>
		/// The reverse mapping of bConvertLogicToUsual. It returns false, with lValue false, when
		/// uValue is not logic and no pair matches.
		/// </summary>
		public static bool bConvertUsualToLogic(__Usual uValue, __Usual uConvertRule, ref bool lValue)
		{
			bool lRet = false;
			string cType = "";
			// Cleared first, so any failure leaves a defined false.
			lValue = false;
			if (XSharp.RT.Functions.IsLogic(uValue)) {
				lValue = (bool)uValue;
				lRet = true;
			}
			else
			{
				if (!XSharp.RT.Functions.Empty(uConvertRule)) {
					if (XSharp.RT.Functions.IsArray(uConvertRule)) {
						cType = XSharp.RT.Functions.ValType(uValue);
						// Strings are trimmed on the right, so "Y  " matches a rule value "Y".
						// Trailing blanks in the rule's own value would prevent a match.
						if (cType== "C") {
							uValue = (__Usual)(XSharp.Core.Functions.RTrim((string)uValue));
						}
						uint nAux = (uint)(XSharp.RT.Functions.ALen((__Array)(XSharp.__Usual.ToObject(uConvertRule))));
						uint n;
						for (n=1; n<=nAux; n++)
						{
							if (XSharp.RT.Functions.IsArray(((XSharp.IIndexer)(uConvertRule))[(int)n-1]))
							{
								if (!XSharp.RT.Functions.Empty(((XSharp.IIndexer)(uConvertRule))[(int)n-1]))
								{
									if (XSharp.RT.Functions.ALen((__Array)(XSharp.__Usual.ToObject(((XSharp.IIndexer)(uConvertRule))[(int)n-1]))) == 2)
									{
										// Both the type and the value must match, so the number 1
										// never matches the string "1".
										if (cType== XSharp.RT.Functions.ValType(((XSharp.IIndexer)(uConvertRule))[(int)n - 1, (int)0])&& uValue== ((XSharp.IIndexer)(uConvertRule))[(int)n - 1, (int)0])
										{
											lValue = (bool)((XSharp.IIndexer)(uConvertRule))[(int)n - 1, 1];
											lRet = true;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			return lRet;
		}
		/// <summary>
		/// Paints iWidth by iHeight with hBrush, semi-transparent, onto hDC at iX, iY. iBlendRatio
		/// runs from 0 to BCELL_PERCENTAGE_MAX.
		/// </summary>
		public static unsafe bool bdcAlphaBlendFromBrush(void* hDC, int iX, int iY, int iWidth, int iHeight, void* hBrush, uint iBlendRatio)
		{
			bool lRet;
			void* hDCMem = bdcCreateMemoryDC(hDC, iWidth, iHeight);
			solreTor.bBrowser._winBlendFunction sBlend = new solreTor.bBrowser._winBlendFunction();
			int nAux;
			// Salvar como bitmap.
			VO._winRECT sRect;
			VOWin32APILibrary.Functions.SetRect(&sRect, (int)0, (int)0, (int)iWidth, (int)iHeight);
			VOWin32APILibrary.Functions.FillRect(hDCMem, &sRect, hBrush);
			// Scales the ratio to 0..255 and truncates. A ratio equal to the max gives 255, and
			// half the max gives about 127. The & 255 below wraps ratios above the max.
			nAux = (int)XSharp.RT.Functions.Integer((__Usual)((float)(float)((double)255/(BCELL_PERCENTAGE_MAX))*(float)iBlendRatio));
			sBlend.BlendOp=(byte)(0);
			sBlend.BlendFlags=(byte)(0);
			sBlend.SourceConstantAlpha=(byte)(nAux&255);
			sBlend.AlphaFormat=(byte)(0);
			// AlphaFormat 0 applies one constant alpha to every pixel of the filled rectangle.
			lRet=AlphaBlend(hDC, iX, iY, iWidth, iHeight, hDCMem, 0, 0, iWidth, iHeight, sBlend);
			bdcDestroyMemoryDC(hDCMem);
			return lRet;
		}
		/// <summary>
		/// The bitmap is made compatible with hDC, not with the new memory DC, which would give a
		/// monochrome bitmap. Its handle is not returned, so the DC must be freed with
		/// bdcDestroyMemoryDC.
		/// </summary>
		public static unsafe void* bdcCreateMemoryDC(void* hDC, int iWidth, int iHeight)
		{
			void* hDCMem = VOWin32APILibrary.Functions.CreateCompatibleDC(hDC);
			// Matching map modes keep logical coordinates the same in both DCs.
			VOWin32APILibrary.Functions.SetMapMode(hDCMem, VOWin32APILibrary.Functions.GetMapMode(hDC));
			void* hBitmap = VOWin32APILibrary.Functions.CreateCompatibleBitmap(hDC, iWidth, iHeight);
			VOWin32APILibrary.Functions.SelectObject(hDCMem, hBitmap);
			return hDCMem;
		}
		/// <summary>
		/// Frees a DC from bdcCreateMemoryDC together with the bitmap selected into it.
		/// </summary>
		public static unsafe bool bdcDestroyMemoryDC(void* hDCMemory)
		{
			// An empty bitmap selected into the DC pulls out the current one so it can be deleted.
			// The placeholder is deleted last, after its DC is gone.
			void* hBitmapDummy = VOWin32APILibrary.Functions.CreateBitmap(0, 0, 1U, 1U, (void*)((IntPtr)(IntPtr.Zero)));
			VOWin32APILibrary.Functions.DeleteObject(VOWin32APILibrary.Functions.SelectObject(hDCMemory, hBitmapDummy));
			VOWin32APILibrary.Functions.DeleteDC(hDCMemory);
			VOWin32APILibrary.Functions.DeleteObject(hBitmapDummy);
			return true;
		}
		/// <summary>
		/// Draws a border by Style: null or -1 gives a focus rectangle, -2 raised, -3 sunken and -4
		/// etched. -5 with a Thickness draws a double edge. Any other style except 5, with a
		/// Thickness, draws lines in that pen style. Style 5, or a missing Thickness in the last
		/// two cases, draws nothing.
		/// </summary>
		public static unsafe bool bdcDrawBorder(void* hDC, VO._winRECT* srcArea, solreTor.bBrowser.bBorderStyle oBorderStyle)
		{
			if (oBorderStyle==null || oBorderStyle.Style==-1 )
			{
				VOWin32APILibrary.Functions.DrawFocusRect(hDC, srcArea);
			}
			else
			{
				if (oBorderStyle.Style==-2)
				{
					VOWin32APILibrary.Functions.DrawEdge(hDC, srcArea, (uint)EDGE_RAISED, (uint)(BF_LEFT+BF_TOP+BF_RIGHT+BF_BOTTOM));
				}
				else
				{
					if (oBorderStyle.Style==-3)
					{
						VOWin32APILibrary.Functions.DrawEdge(hDC, srcArea, (uint)EDGE_SUNKEN, (uint)(BF_LEFT+BF_TOP+BF_RIGHT+BF_BOTTOM));
					}
					else
					{
						if (oBorderStyle.Style==-4)
						{
							VOWin32APILibrary.Functions.DrawEdge(hDC, srcArea, (uint)EDGE_ETCHED, (uint)(BF_LEFT+BF_TOP+BF_RIGHT+BF_BOTTOM));
						}
						else
						{
							if (oBorderStyle.Style==-5 && oBorderStyle.Thickness!=null)
							{
								// A raised inner edge goes outside and a sunken inner edge goes
								// inside. Between them the rectangle shrinks by Thickness - 1 per
								// side, and the shrunk rectangle stays in *srcArea for the caller.
								VOWin32APILibrary.Functions.DrawEdge(hDC, srcArea, (uint)BDR_RAISEDINNER, (uint)(BF_LEFT+BF_TOP+BF_RIGHT+BF_BOTTOM));
								// Ajustar.
								srcArea->left= (int)((srcArea->left) + (oBorderStyle.Thickness.Left-1));
								srcArea->top= (int)((srcArea->top) + (oBorderStyle.Thickness.Top-1));
								srcArea->right= (int)((srcArea->right) - (oBorderStyle.Thickness.Right-1));
								srcArea->bottom= (int)((srcArea->bottom) - (oBorderStyle.Thickness.Bottom-1));
								VOWin32APILibrary.Functions.DrawEdge(hDC, srcArea, (uint)BDR_SUNKENINNER, (uint)(BF_LEFT+BF_TOP+BF_RIGHT+BF_BOTTOM));
							}
							else
							{
								// Style is used directly as the pen style, with a pen one pixel
								// wide. A missing Foreground draws in black.
								if (oBorderStyle.Style!=5 && oBorderStyle.Thickness!=null)
								{
									int nStyle = oBorderStyle.Style;
									uint nColor;
									if ((object)(oBorderStyle.Foreground)!=null)
									{
										nColor=bRGB(oBorderStyle.Foreground);
									}
									else
									{
										nColor=XSharp.Core.Functions.RGB(0, 0, 0);
									}
									void* hPen = VOWin32APILibrary.Functions.CreatePen(nStyle, 1, nColor);
									void* hPenPrev = VOWin32APILibrary.Functions.SelectObject(hDC, hPen);
									int nPen;
									if (oBorderStyle.Thickness.Left>0)
									{
										// One line per pixel of thickness. LineTo leaves out its
										// end point, so a line from bottom-1 to top-1 covers rows
										// top..bottom-1. Example: a left thickness of 2 draws
										// columns left and left+1.
										for (nPen=0; nPen<=oBorderStyle.Thickness.Left-1; nPen++)
										{
											VOWin32APILibrary.Functions.MoveToEx(hDC, (int)((srcArea->left) + (nPen)), (int)((srcArea->bottom)-1), (VO._winPOINT*)((IntPtr)(IntPtr.Zero)));
											VOWin32APILibrary.Functions.LineTo(hDC, (int)((srcArea->left) + (nPen)), (int)((srcArea->top)-1));
										}
									}
									if (oBorderStyle.Thickness.Top>0)
									{
										for (nPen=0; nPen<=oBorderStyle.Thickness.Top-1; nPen++)
										{
											VOWin32APILibrary.Functions.MoveToEx(hDC, (int)(srcArea->left), (int)((srcArea->top) + (nPen)), (VO._winPOINT*)((IntPtr)(IntPtr.Zero)));
											VOWin32APILibrary.Functions.LineTo(hDC, (int)(srcArea->right), (int)((srcArea->top) + (nPen)));
										}
									}
									if (oBorderStyle.Thickness.Right>0)
									{
										for (nPen=0; nPen<=oBorderStyle.Thickness.Right-1; nPen++)
										{
											// The right and bottom lines step inward from the
											// exclusive right and bottom edges, which is why each
											// subtracts 1.
											VOWin32APILibrary.Functions.MoveToEx(hDC, (int)(srcArea->right- (nPen)-1), (int)(srcArea->top), (VO._winPOINT*)((IntPtr)(IntPtr.Zero)));
											VOWin32APILibrary.Functions.LineTo(hDC, (int)(srcArea->right- (nPen)-1), (int)(srcArea->bottom));
										}
									}
									if (oBorderStyle.Thickness.Bottom>0)
									{
										for (nPen=0; nPen<=oBorderStyle.Thickness.Bottom-1; nPen++)
										{
											VOWin32APILibrary.Functions.MoveToEx(hDC, (int)((srcArea->right)-1), (int)(srcArea->bottom- (nPen)-1), (VO._winPOINT*)((IntPtr)(IntPtr.Zero)));
											VOWin32APILibrary.Functions.LineTo(hDC, (int)((srcArea->left)-1), (int)(srcArea->bottom- (nPen)-1));
										}
									}
									// The previous pen is restored before the new one is deleted.
									VOWin32APILibrary.Functions.SelectObject(hDC, hPenPrev);
									VOWin32APILibrary.Functions.DeleteObject(hPen);
								}
							}
						}
					}
				}
			}
			return true;
		}
		/// <summary>
		/// Draws every other pixel along a line. Bit 0 draws vertically and wins over bit 1, which
		/// draws horizontally; with neither bit set it returns false. Example: length 5 sets 3
		/// pixels, at offsets 0, 2 and 4.
		/// </summary>
		public static unsafe bool bdcDrawLineDot(void* hDC, int iX, int iY, int iLength, uint iColor, uint iOptions)
		{
			bool lRet = false;
			int n;
			if ((iOptions & ((uint)1U<<0)) != 0)
			{
				for (n=iY; n<=iY+iLength-1; n = n + 2)
				{
					VOWin32APILibrary.Functions.SetPixel(hDC, iX, n, iColor);
				}
				lRet = true;
			}
			else if ((iOptions & ((uint)1U<<1)) != 0)
			{
				for (n=iX; n<=iX+iLength-1; n = n + 2)
				{
					VOWin32APILibrary.Functions.SetPixel(hDC, n, iY, iColor);
				}
				lRet = true;
			}
			return lRet;
		}
		/// <summary>
		/// Copies a mirrored area one strip at a time: iMode 2 flips left to right, iMode 1 flips
		/// top to bottom. Example: width 4 sends column 0 to 3 and column 1 to 2.
		/// </summary>
		public static unsafe bool bdcFlipBits(void* hDCDest, int iXDest, int iYDest, int iWidth, int iHeight, void* hDCSrc, int iXSrc, int iYSrc, uint iMode)
		{
			bool lRet = false;
			void* hDC;
			int nX, nY;
			// When source and destination are the same DC, the strips go to a temporary memory DC
			// first, so that no strip overwrites pixels still to be read.
			if (hDCSrc!=hDCDest)
			{
				hDC=hDCDest;
				nX=iXDest;
				nY=iYDest;
			}
			else
			{
				hDC=bdcCreateMemoryDC(hDCSrc, iWidth, iHeight);
				nX=0;
				nY=0;
			}
			int n;
			if (iMode==2)
			{
				// Invertir en horizontal.
				for (n=0; n<=(iWidth-1); n++)
				{
					VOWin32APILibrary.Functions.BitBlt(hDC, (int)(nX+ ((iWidth-1))-(n)), (int)(nY), (int)(1), (int)(iHeight), hDCSrc, (int)(iXSrc + n), (int)(iYSrc), (uint)SRCCOPY);
				}
				lRet=true;
			}
			else
			{
				if (iMode==1)
				{
					// Invertir en vertical.
					for (n=0; n<=(iHeight-1); n++)
					{
						VOWin32APILibrary.Functions.BitBlt(hDC, (int)(nX), (int)(nY+ ((iHeight-1))-(n)), (int)(iWidth), (int)(1), hDCSrc, (int)(iXSrc), (int)(iYSrc + n), (uint)SRCCOPY);
					}
					lRet=true;
				}
			}
			// Copies the flipped result from the temporary DC back to the destination, then frees
			// the temporary DC.
			if (hDC!=hDCDest)
			{
				VOWin32APILibrary.Functions.BitBlt(hDCDest, (int)iXDest, (int)iYDest, (int)(iWidth), (int)(iHeight), hDC, (int)nX, (int)nY, (uint)SRCCOPY);
				bdcDestroyMemoryDC(hDC);
			}
			return lRet;
		}
		/// <summary>
		/// Returns the absolute form of cFile, or cFile unchanged when GetFullPathName returns 0.
		/// </summary>
		public static unsafe string bfileGetFullPathName(string cFile)
		{
			List<nint> psz = new List<nint>();
			__Psz pPSZBuf;
			uint nBytes;
			bool lOk;
			try
			{
				// A 260-byte native buffer receives the result.
				pPSZBuf = new __Psz(XSharp.RT.Functions.MemAlloc(260));
				nBytes = VOWin32APILibrary.Functions.GetFullPathName(new __Psz(XSharp.Internal.CompilerServices.String2Psz(cFile, psz)), 260, pPSZBuf, (void*)((IntPtr)(IntPtr.Zero)));
				lOk=nBytes!=0;
				if (lOk)
				{
					cFile=XSharp.RT.Functions.Psz2String(pPSZBuf);
				}
				XSharp.RT.Functions.MemFree((IntPtr)pPSZBuf);
			}
			finally
			{ 
			// Frees the native copies of strings that String2Psz recorded in psz, even when an
			// exception is thrown.
			XSharp.Internal.CompilerServices.String2PszRelease(psz);
			}
			return cFile;
		}
		/// <summary>
		/// Fills *sLogFont from uFont. NIL or a number picks a stock object, a pointer is taken as
		/// the font handle, and a Font object supplies its Handle. Any other type leaves the handle
		/// null, and the result is false.
		/// </summary>
		public static unsafe bool bfntGetLogFont(__Usual uFont, VO._winLOGFONT* sLogFont)
		{
			bool lOk = false;
			void* hFont = null;
			if (XSharp.RT.Functions.IsNil(uFont)) {
				hFont = VOWin32APILibrary.Functions.GetStockObject(WP_MAXBUTTON);
			}
			else
			{
				if (XSharp.RT.Functions.IsNumeric(uFont)) {
					hFont = VOWin32APILibrary.Functions.GetStockObject((int)(uFont));
				}
				else
				{
					if (XSharp.RT.Functions.IsPtr(uFont))
					{
						hFont = (void*)(uFont);
					}
					else
					{
						if (XSharp.RT.Functions.IsInstanceOfUsual(uFont, (string)Symbols._font)) {
							hFont = (void*)(XSharp.RT.Functions.__InternalSend(uFont, "Handle", (__Usual[])(new __Usual[] {})));
						}
					}
				}
			}
			int nSize = (int)sizeof(VO._winLOGFONT);
			// The result is true only when GetObject writes bytes into the structure.
			if (VOWin32APILibrary.Functions.GetObject(hFont, nSize, (void*)(sLogFont))>0)
			{
				lOk=true;
			}
			return lOk;
		}
		/// <summary>
		/// Fills *sTextMetric from uFont, taken as with bfntGetLogFont except that a number is not
		/// accepted. It returns true whether or not the metrics could be read.
		/// </summary>
		public static unsafe bool bfntGetTextMetric(__Usual uFont, VO._WINTEXTMETRIC* sTextMetric, void* hDC = null)
		{
			bool lMustReleaseMemDC = false;
			void* hFont = null;
			if (XSharp.RT.Functions.IsNil(uFont)) {
				hFont = VOWin32APILibrary.Functions.GetStockObject(WP_MAXBUTTON);
			}
			else
			{
				if (XSharp.RT.Functions.IsPtr(uFont))
				{
					hFont = (void*)(uFont);
				}
				else
				{
					if (XSharp.RT.Functions.IsInstanceOfUsual(uFont, (string)Symbols._font)) {
						hFont = (void*)(XSharp.RT.Functions.__InternalSend(uFont, "Handle", (__Usual[])(new __Usual[] {})));
					}
				}
			}
			// Without a DC, the desktop window's DC is borrowed and released again below.
			if (hDC==null)
			{
				hDC=VOWin32APILibrary.Functions.GetDC(VOWin32APILibrary.Functions.GetDesktopWindow());
				lMustReleaseMemDC=true;
			}
			// The font is selected only for the metrics call. The DC's previous font is put back
			// afterwards, so the caller's DC is left as it was.
			void* hSelectedFont = VOWin32APILibrary.Functions.SelectObject(hDC, hFont);
			VOWin32APILibrary.Functions.GetTextMetrics(hDC, sTextMetric);
			VOWin32APILibrary.Functions.SelectObject(hDC, hSelectedFont);
			if (lMustReleaseMemDC)
			{
				VOWin32APILibrary.Functions.ReleaseDC(VOWin32APILibrary.Functions.GetDesktopWindow(), hDC);
			}
			return true;
		}
	}
}
