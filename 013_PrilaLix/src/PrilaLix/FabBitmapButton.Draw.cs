/*
 * Paints the three parts of a bitmap button onto a device context that the caller passes in: the
 * first image of its ImageList, the caption and the focus rectangle. The image's place comes from
 * _CalcImageRect. Caption and focus share the client rectangle inset by 4 pixels, and the
 * caption's alignment follows CaptionPos.
 */
using System.Collections.Generic;
using VO;
using XSharp;
using XSharp.Internal;
using static VOWin32APILibrary.Functions;

namespace PrilaLix
{
    public partial class FabBitmapButton
    {
        private const uint DT_CENTER = 0x0001;
        private const uint DT_RIGHT = 0x0002;
        private const uint DT_VCENTER = 0x0004;
        private const uint DT_BOTTOM = 0x0008;
        private const uint DT_SINGLELINE = 0x0020;
        /// <summary>
        /// ILD_TRANSPARENT makes ImageList_Draw draw the image through its mask.
        /// </summary>
        private const uint ILD_TRANSPARENT = 0x0001;

        public FabBitmapButton(params __Usual[] args) : base(args) { }

        /// <summary>
        /// Zeichnet das erste Bild der ImageList an die Stelle, die _CalcImageRect bestimmt
        /// </summary>
        public virtual unsafe void _DrawImage(void* hDC)
        {
            _winRECT Canvas = default(_winRECT);

            if (_oImgList == null)
            {
                return;
            }

            _CalcImageRect(hDC, &Canvas);
            if (!IsWindowEnabled(this.Handle()))
            {
                // DrawDisabled takes a BoundingBox, so the rectangle's corners are turned into an
                // origin plus width and height.
                DrawDisabled(new BoundingBox(new Point(Canvas.left, Canvas.top), new Dimension(Canvas.right - Canvas.left, Canvas.bottom - Canvas.top)));
            }
            else
            {
                ImageList_Draw(_oImgList.Handle(), 0, hDC, Canvas.left, Canvas.top, ILD_TRANSPARENT);
            }
        }

        /// <summary>
        /// Schreibt die Caption an die Seite, die CaptionPos angibt (ohne Bild: in die Mitte)
        /// </summary>
        public virtual unsafe void _DrawText(void* hDC)
        {
            _winRECT Canvas = default(_winRECT);
            uint dwFormat = DT_SINGLELINE;
            string cText = (string) Caption;
            List<System.IntPtr> aPsz = new List<System.IntPtr>();

            if (cText.Length == 0)
            {
                return;
            }

            _GetClientRect(&Canvas);
            InflateRect(&Canvas, -4, -4);

            // Without images the caption is centred whatever CaptionPos says. Any position not
            // matched below, such as left, gives left-aligned text centred vertically.
            if (_oImgList == null || _symCaptionPos == ControlSymbols._center)
            {
                dwFormat |= DT_CENTER | DT_VCENTER;
            }
            else if (_symCaptionPos == ControlSymbols._bottom)
            {
                dwFormat |= DT_CENTER | DT_BOTTOM;
            }
            else if (_symCaptionPos == ControlSymbols._top)
            {
                dwFormat |= DT_CENTER;
            }
            else if (_symCaptionPos == ControlSymbols._right)
            {
                dwFormat |= DT_RIGHT | DT_VCENTER;
            }
            else
            {
                dwFormat |= DT_VCENTER;
            }

            if (_lPressed)
            {
                // While pressed, the caption shifts one pixel so it moves with the pushed-in face.
                OffsetRect(&Canvas, 1, 1);
            }

            // Mode 1 is TRANSPARENT, so the button face shows behind the letters.
            SetBkMode(hDC, 1);
            if (!IsWindowEnabled(this.Handle()))
            {
                SetTextColor(hDC, GetSysColor(COLOR_GRAYTEXT));
            }

            try
            {
                // String2Psz allocates an unmanaged copy recorded in aPsz, which the finally block
                // frees even if DrawText throws. Length -1 tells DrawText that the string ends at
                // its terminating zero.
                DrawText(hDC, new __Psz(CompilerServices.String2Psz(cText, aPsz)), -1, &Canvas, dwFormat);
            }
            finally
            {
                CompilerServices.String2PszRelease(aPsz);
            }
        }

        /// <summary>
        /// Zeichnet das Fokus-Rechteck innerhalb des Rahmens
        /// </summary>
        public virtual unsafe void _DrawFocus(void* hDC)
        {
            _winRECT Canvas = default(_winRECT);

            _GetClientRect(&Canvas);
            InflateRect(&Canvas, -4, -4);
            DrawFocusRect(hDC, &Canvas);
        }
    }
}
