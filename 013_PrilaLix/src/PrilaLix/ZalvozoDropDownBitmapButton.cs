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
    public class ZalvozoDropDownBitmapButton : ZalvozoBitmapButton
    {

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
            Functions.GetClientRect(Handle(), &DropDownRect);
            DropDownRect.left = DropDownRect.right - 11;
            if (_lAsFocus) { DropDownRect.left--; DropDownRect.right--; }
            DropDownRect.top = (DropDownRect.bottom - DropDownRect.top) / 2 - 2;
            if (_lPressed) DropDownRect.top++;

            hOldPen = Functions.GetStockObject(BLACK_PEN);

            Functions.SelectObject(hDC, hOldPen);

            Functions.MoveToEx(hDC, DropDownRect.left, DropDownRect.top, null);
            Functions.LineTo(hDC, DropDownRect.right - 6, DropDownRect.top);

            Functions.MoveToEx(hDC, DropDownRect.left + 1, DropDownRect.top + 1, null);
            Functions.LineTo(hDC, DropDownRect.right - 7, DropDownRect.top + 1);

            Functions.MoveToEx(hDC, DropDownRect.left + 2, DropDownRect.top + 2, null);
            Functions.LineTo(hDC, DropDownRect.right - 8, DropDownRect.top + 2);




            // separator
            Functions.GetClientRect(Handle(), &DropDownRect);
            if (_lAsFocus) DropDownRect.right--;
            hOldPen = Functions.GetStockObject(WHITE_PEN);
            Functions.SelectObject(hDC, hOldPen);
            Functions.MoveToEx(hDC, DropDownRect.right - 14, DropDownRect.top + 4, null);
            Functions.LineTo(hDC, DropDownRect.right - 14, DropDownRect.bottom - 4);

            hOldPen = Functions.CreatePen(PS_SOLID, 1, Functions.GetSysColor(COLOR_3DSHADOW));
            Functions.SelectObject(hDC, hOldPen);
            Functions.MoveToEx(hDC, DropDownRect.right - 15, DropDownRect.top + 4, null);
            Functions.LineTo(hDC, DropDownRect.right - 15, DropDownRect.bottom - 4);
        
            Functions.SelectObject(hDC, hOldPen);
            Functions.DeleteObject(hOldPen);
        }

        public override unsafe void _GetClientRect(_winRECT * Canvas)
        {

            Functions.GetClientRect(Handle(), Canvas);

            Canvas->right -= 14;

        }
        #endregion
    }
}
