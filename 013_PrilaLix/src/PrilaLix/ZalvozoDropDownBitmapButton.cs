/*
 * Draws a bitmap button with a drop-down arrow and a two-tone vertical separator at its right
 * edge. _DrawControl first lets the base class draw, then paints the arrow and separator on top
 * using stock pens and one created pen. _GetClientRect reports the client area shrunk by 14
 * pixels, so that strip is kept out of the rectangle it returns.
 */
using XSharp;
using VO;
using VOWin32APILibrary;
using XSharp.RDD;
using XSharp.RT;
using XSharp.RDD.Enums;
#pragma warning disable 649
#pragma warning disable 169
#pragma warning disable 1591
#pragma warning disable 1998
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static VOWin32APILibrary.Functions;
using Functions = VOWin32APILibrary.Functions;


namespace PrilaLix
{
    public class ZalvozoDropDownBitmapButton : FabBitmapButton
    {
        public ZalvozoDropDownBitmapButton(params __Usual[] args) : base(args) { }

        #region Methods

        /// <summary>
        /// Erzeugt den Standart Dropdown-Button
        /// </summary>
        public override unsafe void _DrawControl(void * hDC)
        {
            VO._winRECT DropDownRect;

            void * hOldPen = null;


            // base

            base._DrawControl(hDC);

            // dropdown triangle
            VOWin32APILibrary.Functions.GetClientRect(Handle(), &DropDownRect);
            // For example, with a client rect of 0,0,80,24, left becomes 69 and top becomes
            // (24-0)/2-2 = 10. The three rows then run 69–73, 70–72 and 71, because LineTo stops
            // before its end point, forming a downward triangle. Focus shifts it one pixel left;
            // pressed shifts it one pixel down.
            DropDownRect.left = DropDownRect.right - 11;
            if (_lAsFocus) { DropDownRect.left--; DropDownRect.right--; }
            DropDownRect.top = (DropDownRect.bottom - DropDownRect.top) / 2 - 2;
            if (_lPressed) DropDownRect.top++;

            hOldPen = VOWin32APILibrary.Functions.GetStockObject(BLACK_PEN);

            VOWin32APILibrary.Functions.SelectObject(hDC, hOldPen);

            VOWin32APILibrary.Functions.MoveToEx(hDC, DropDownRect.left, DropDownRect.top, null);
            VOWin32APILibrary.Functions.LineTo(hDC, DropDownRect.right - 6, DropDownRect.top);

            VOWin32APILibrary.Functions.MoveToEx(hDC, DropDownRect.left + 1, DropDownRect.top + 1, null);
            VOWin32APILibrary.Functions.LineTo(hDC, DropDownRect.right - 7, DropDownRect.top + 1);

            VOWin32APILibrary.Functions.MoveToEx(hDC, DropDownRect.left + 2, DropDownRect.top + 2, null);
            VOWin32APILibrary.Functions.LineTo(hDC, DropDownRect.right - 8, DropDownRect.top + 2);




            // separator
            VOWin32APILibrary.Functions.GetClientRect(Handle(), &DropDownRect);
            // The rect is re-read because the arrow code changed it. The white line at right-14
            // and the shadow line at right-15 sit side by side, inset 4 pixels from top and
            // bottom.
            if (_lAsFocus) DropDownRect.right--;
            hOldPen = VOWin32APILibrary.Functions.GetStockObject(WHITE_PEN);
            VOWin32APILibrary.Functions.SelectObject(hDC, hOldPen);
            VOWin32APILibrary.Functions.MoveToEx(hDC, DropDownRect.right - 14, DropDownRect.top + 4, null);
            VOWin32APILibrary.Functions.LineTo(hDC, DropDownRect.right - 14, DropDownRect.bottom - 4);

            // Unlike the stock pens, this pen is created here and deleted at the end of the
            // method.
            hOldPen = VOWin32APILibrary.Functions.CreatePen(PS_SOLID, 1, VOWin32APILibrary.Functions.GetSysColor(COLOR_3DSHADOW));
            VOWin32APILibrary.Functions.SelectObject(hDC, hOldPen);
            VOWin32APILibrary.Functions.MoveToEx(hDC, DropDownRect.right - 15, DropDownRect.top + 4, null);
            VOWin32APILibrary.Functions.LineTo(hDC, DropDownRect.right - 15, DropDownRect.bottom - 4);
        
            VOWin32APILibrary.Functions.SelectObject(hDC, hOldPen);
            VOWin32APILibrary.Functions.DeleteObject(hOldPen);
        }

        public override unsafe void _GetClientRect(_winRECT * Canvas)
        {

            VOWin32APILibrary.Functions.GetClientRect(Handle(), Canvas);

            // The 14 pixels match the separator position, so the returned rectangle ends at the
            // separator.
            Canvas->right -= 14;

        }
        #endregion
    }
}
