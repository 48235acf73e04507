/*
 * Paints one browser cell into a device context and reports whether the grid style was one it
 * handles. The cell may get a plain background, grid lines, a button frame or theme parts. It
 * first resolves an automatic grid style from the option flags, but only when no theme array is
 * given. It then picks a background brush, turns alpha blending on or off by an OS version id, and
 * switches on the style to draw. Each line branch creates, selects and then deletes its temporary
 * pens, so the device context ends with the pen it started with. When the theme array is present,
 * it supplies a theme handle and margin arrays for each kind of cell.
 */
using XSharp;
using XSharp.RDD;
using XSharp.RDD.Enums;
using static VOWin32APILibrary.Functions;

namespace welveDor
{
    public static partial class Functions
    {
        /// <summary>
        /// Returns false only when the style is neither one of the six listed styles nor
        /// BGRID_AUTO, and true otherwise, even when nothing was drawn. An iAlphaBlendRatio of 0
        /// turns blending off, and the default all-ones value asks for the built-in ratio. Each
        /// auTheme row holds a theme handle in element 0 and four-value margin arrays in elements 2
        /// to 4. hDC and srcArea are used by every branch that draws.
        /// </summary>
        public static unsafe bool bgridDrawCellGrid(void* hDC, solreTor.bBrowser.bGrid oGrid, VO.Brush oBackground, bool lPressed, VO._winRECT* srcArea, XSharp.__Array auTheme = null, uint iOptions = 0u, uint iAlphaBlendRatio = 0xffffffffu)
        {
            // Grid style codes compared with oGrid.Style. BGRID_AUTO is also compared below and is
            // resolved from the option flags.
            const int BGRID_NONE = 0;
            const int BGRID_MONO = 1;
            const int BGRID_LINE = 2;
            const int BGRID_VERTICAL = 3;
            const int BGRID_CELL = 4;
            const int BGRID_OUTLINE = 5;

            // Option bits for iOptions. The six cell-kind bits are tested in a fixed order: ODIN,
            // BTNFACE, BTNHGLGHT, BTNSHDW, SUNKEN, RAISED. When several are set, only the first
            // one counts. The OMIT bits drop single border lines in the mono, line, vertical and
            // themed outline drawing.
            const uint BGCELL_BTNFACE = 0x1u;
            const uint BGCELL_BTNHGLGHT = 0x2u;
            const uint BGCELL_BTNSHDW = 0x4u;
            const uint BGCELL_SUNKEN = 0x8u;
            const uint BGCELL_ODIN = 0x10u;
            const uint BGCELL_RAISED = 0x40u;
            const uint BGCELL_NOFILL = 0x80u;
            const uint BGCELL_ALTPART = 0x100u;
            const uint BGCELL_HEADER = 0x200u;
            const uint BGCELL_CLASSIC = 0x400u;
            const uint BGCELL_ERASEBK = 0x1000u;
            const uint BGCELL_ALTEDGE = 0x2000u;
            const uint BGCELL_HOT = 0x100000u;
            const uint BGCELL_OMIT_LEFT = 0x1000000u;
            const uint BGCELL_OMIT_TOP = 0x2000000u;
            const uint BGCELL_OMIT_RIGHT = 0x4000000u;
            const uint BGCELL_OMIT_BOTTOM = 0x8000000u;

            // Win32 system colour indices, pen style, stock pen and DrawFrameControl/DrawEdge flag
            // values for the API calls below.
            const int COLOR_WINDOW = 5;
            const int COLOR_BTNFACE = 15;
            const int COLOR_BTNSHADOW = 16;
            const int PS_SOLID = 0;
            const int WHITE_PEN = 6;
            const uint DFC_BUTTON = 4u;
            const uint DFCS_BUTTONPUSH = 0x10u;
            const uint DFCS_PUSHED = 0x200u;
            const uint BDR_RAISEDOUTER = 0x1u;
            const uint BDR_SUNKENOUTER = 0x2u;
            const uint BDR_RAISEDINNER = 0x4u;
            const uint BF_LEFT = 0x1u;
            const uint BF_TOP = 0x2u;
            const uint BF_RIGHT = 0x4u;
            const uint BF_BOTTOM = 0x8u;
            const uint BF_MIDDLE = 0x800u;
            const uint BF_SOFT = 0x1000u;
            const uint BF_FLAT = 0x4000u;

            // Stays null unless a temporary pen was selected. The cleanup in the line branches
            // uses this to decide whether a pen must be restored and deleted.
            void* pOldPen = null;

            void* hTmpPen;

            void* hBackgroundBrush;

            // Only the default branch clears this, for a style value the switch does not handle.
            bool lDrawGrid = true;

            uint iTextColor;

            int nGridStyle;

            int nOSVersionID;

            int nThemeElement;

            // Theme handle taken from element 0 of the chosen auTheme row and passed to the bvs
            // drawing helpers.
            void* oThemeControl;

            // Left, top, right and bottom insets that shrink the cell before the background is
            // filled inside the themed border.
            XSharp.__Array aThemeMargins;

            VO._winRECT tmpArea;

            // A null grid gives style BGRID_NONE, which only paints the background. Because that
            // branch never reads oGrid, the later oGrid.Foreground reads never see a null grid.
            if (oGrid == null)
            {
                nGridStyle = BGRID_NONE;
            }
            else
            {
                // A Style value that matches none of the cases and is not BGRID_AUTO reaches the
                // default branch, and the method returns false.
                nGridStyle = oGrid.Style;

                // Without a theme array, the first set cell-kind flag turns the automatic style
                // into a classic one; with a theme array the style stays BGRID_AUTO for the
                // default branch. For example, with auTheme null, BGCELL_RAISED | BGCELL_HEADER
                // gives BGRID_CELL, while BGCELL_RAISED alone gives BGRID_VERTICAL. With no
                // cell-kind flag set, the style stays BGRID_AUTO either way.
                if (nGridStyle == BGRID_AUTO)
                {
                    if ((iOptions & BGCELL_ODIN) != 0)
                    {
                        if (auTheme == null)
                        {
                            nGridStyle = BGRID_MONO;
                        }
                    }
                    else if ((iOptions & BGCELL_BTNFACE) != 0)
                    {
                        if (auTheme == null)
                        {
                            nGridStyle = BGRID_CELL;
                        }
                    }
                    else if ((iOptions & BGCELL_BTNHGLGHT) != 0)
                    {
                        if (auTheme == null)
                        {
                            nGridStyle = BGRID_CELL;
                        }
                    }
                    else if ((iOptions & BGCELL_BTNSHDW) != 0)
                    {
                        if (auTheme == null)
                        {
                            nGridStyle = BGRID_CELL;
                        }
                    }
                    else if ((iOptions & BGCELL_SUNKEN) != 0)
                    {
                        if (auTheme == null)
                        {
                            nGridStyle = BGRID_CELL;
                        }
                    }
                    else if ((iOptions & BGCELL_RAISED) != 0)
                    {
                        if (auTheme == null)
                        {
                            if ((iOptions & BGCELL_HEADER) != 0)
                            {
                                nGridStyle = BGRID_CELL;
                            }
                            else
                            {
                                nGridStyle = BGRID_VERTICAL;
                            }
                        }
                    }
                }
            }

            // An explicit background brush always wins. Otherwise only the plain styles (none,
            // mono, line, vertical) get the window system colour brush, and only when the options
            // do not ask for highlight, shadow or no fill. Cell, outline and still-automatic
            // styles get no fill brush.
            if (oBackground != null)
            {
                // The caller's brush handle is used as it is and is not deleted here.
                hBackgroundBrush = oBackground.Handle();
            }
            else if (nGridStyle == BGRID_AUTO)
            {
                hBackgroundBrush = null;
            }
            else if (nGridStyle != BGRID_CELL && nGridStyle != BGRID_OUTLINE && (iOptions & BGCELL_BTNHGLGHT) == 0 && (iOptions & BGCELL_BTNSHDW) == 0 && (iOptions & BGCELL_NOFILL) == 0)
            {
                // GetSysColorBrush returns a shared system brush, so it is never deleted
                // afterwards.
                hBackgroundBrush = GetSysColorBrush(COLOR_WINDOW);
            }
            else
            {
                hBackgroundBrush = null;
            }

            // The version id controls blending. Below 3, blending is switched off and every fill
            // uses FillRect instead. Any other nonzero ratio is passed through unchanged.
            nOSVersionID = bGetOSVersionID();

            if (iAlphaBlendRatio != 0)
            {
                if (nOSVersionID < 3)
                {
                    iAlphaBlendRatio = 0;
                }
                else if (iAlphaBlendRatio == 0xffffffffu)
                {
                    // The all-ones default means the caller gave no ratio, so it becomes 25. A
                    // caller value of 0 skips this block and stays 0.
                    iAlphaBlendRatio = 25;
                }
            }

            // Each branch paints the background either by blending the brush over the whole
            // srcArea or with FillRect, and then draws its own lines or frame. Every blend covers
            // the full rectangle, while several of the FillRect paths are inset to keep borders
            // visible.
            switch (nGridStyle)
            {
                case BGRID_NONE:
                    // Background only; this style draws no lines.
                    if (hBackgroundBrush != null)
                    {
                        if (iAlphaBlendRatio != 0)
                        {
                            // Width and height come from the rectangle edges. For example,
                            // (5,10,105,30) blends a 100 by 20 area at (5,10).
                            bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                        }
                        else
                        {
                            // FillRect leaves out the right and bottom edges, following the usual
                            // RECT convention.
                            FillRect(hDC, srcArea, hBackgroundBrush);
                        }
                    }
                    break;

                // A full one-pixel box around the cell. Any side can be dropped with its
                // BGCELL_OMIT flag.
                case BGRID_MONO:
                    if (hBackgroundBrush != null)
                    {
                        if (iAlphaBlendRatio != 0)
                        {
                            bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                        }
                        else
                        {
                            FillRect(hDC, srcArea, hBackgroundBrush);
                        }
                    }

                    // The pen colour is the grid's foreground colour first, and otherwise the
                    // theme's button-face colour from row index 3. With neither, no pen is created
                    // and the lines use whatever pen the device context already holds.
                    if (oGrid.Foreground != null)
                    {
                        hTmpPen = CreatePen(PS_SOLID, 1, bRGB(oGrid.Foreground));

                        pOldPen = SelectObject(hDC, hTmpPen);
                    }
                    else if (auTheme != null)
                    {
                        // auTheme[3, 0] is the same theme handle the themed outline branch reads
                        // as nThemeElement 4 minus one.
                        hTmpPen = CreatePen(PS_SOLID, 1, bvsGetThemeSysColor((void*)auTheme[3, 0], COLOR_BTNFACE));

                        pOldPen = SelectObject(hDC, hTmpPen);
                    }

                    // LineTo stops one pixel short of its end point, which is why the right and
                    // bottom lines sit at right - 1 and bottom - 1. For srcArea (0,0,10,5) the top
                    // line covers x 0..9 at y 0, and the right line covers y 0..4 at x 9. The
                    // bottom line runs at y 4 from x 9 down to 1, and the left line runs at x 0
                    // from y 5 up to 1.
                    if ((iOptions & BGCELL_OMIT_TOP) == 0)
                    {
                        MoveToEx(hDC, srcArea->left, srcArea->top, null);

                        LineTo(hDC, srcArea->right, srcArea->top);
                    }

                    if ((iOptions & BGCELL_OMIT_RIGHT) == 0)
                    {
                        MoveToEx(hDC, srcArea->right - 1, srcArea->top, null);

                        LineTo(hDC, srcArea->right - 1, srcArea->bottom);
                    }

                    if ((iOptions & BGCELL_OMIT_BOTTOM) == 0)
                    {
                        MoveToEx(hDC, srcArea->right - 1, srcArea->bottom - 1, null);

                        LineTo(hDC, srcArea->left, srcArea->bottom - 1);
                    }

                    if ((iOptions & BGCELL_OMIT_LEFT) == 0)
                    {
                        MoveToEx(hDC, srcArea->left, srcArea->bottom, null);

                        LineTo(hDC, srcArea->left, srcArea->top);
                    }

                    // SelectObject returns the pen it replaces, so putting the saved pen back
                    // hands the temporary pen to DeleteObject. A pen still selected into a device
                    // context must not be deleted, which is why this order matters.
                    if (pOldPen != null)
                    {
                        DeleteObject(SelectObject(hDC, pOldPen));
                    }
                    break;

                // Horizontal rules only: a top line and a bottom line, each of which can be
                // dropped with its OMIT flag.
                case BGRID_LINE:
                    if (hBackgroundBrush != null)
                    {
                        if (iAlphaBlendRatio != 0)
                        {
                            bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                        }
                        else
                        {
                            FillRect(hDC, srcArea, hBackgroundBrush);
                        }
                    }

                    // Same pen choice as the mono style; with no foreground and no theme, the
                    // current pen is used.
                    if (oGrid.Foreground != null)
                    {
                        hTmpPen = CreatePen(PS_SOLID, 1, bRGB(oGrid.Foreground));

                        pOldPen = SelectObject(hDC, hTmpPen);
                    }
                    else if (auTheme != null)
                    {
                        hTmpPen = CreatePen(PS_SOLID, 1, bvsGetThemeSysColor((void*)auTheme[3, 0], COLOR_BTNFACE));

                        pOldPen = SelectObject(hDC, hTmpPen);
                    }

                    if ((iOptions & BGCELL_OMIT_TOP) == 0)
                    {
                        MoveToEx(hDC, srcArea->left, srcArea->top, null);

                        LineTo(hDC, srcArea->right, srcArea->top);
                    }

                    if ((iOptions & BGCELL_OMIT_BOTTOM) == 0)
                    {
                        // The bottom rule runs at y = bottom - 1 and covers x from left to right -
                        // 1.
                        MoveToEx(hDC, srcArea->left, srcArea->bottom - 1, null);

                        LineTo(hDC, srcArea->right, srcArea->bottom - 1);
                    }

                    if (pOldPen != null)
                    {
                        DeleteObject(SelectObject(hDC, pOldPen));
                    }
                    break;

                // Vertical rules only, at x = left and x = right - 1. A raised cell without a
                // theme or header flag resolves to this style.
                case BGRID_VERTICAL:
                    if (hBackgroundBrush != null)
                    {
                        if (iAlphaBlendRatio != 0)
                        {
                            bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                        }
                        else
                        {
                            FillRect(hDC, srcArea, hBackgroundBrush);
                        }
                    }

                    if (oGrid.Foreground != null)
                    {
                        hTmpPen = CreatePen(PS_SOLID, 1, bRGB(oGrid.Foreground));

                        pOldPen = SelectObject(hDC, hTmpPen);
                    }
                    else if (auTheme != null)
                    {
                        hTmpPen = CreatePen(PS_SOLID, 1, bvsGetThemeSysColor((void*)auTheme[3, 0], COLOR_BTNFACE));

                        pOldPen = SelectObject(hDC, hTmpPen);
                    }

                    // The left line runs from top to bottom - 1; LineTo leaves out its end point.
                    if ((iOptions & BGCELL_OMIT_LEFT) == 0)
                    {
                        MoveToEx(hDC, srcArea->left, srcArea->top, null);

                        LineTo(hDC, srcArea->left, srcArea->bottom);
                    }

                    if ((iOptions & BGCELL_OMIT_RIGHT) == 0)
                    {
                        MoveToEx(hDC, srcArea->right - 1, srcArea->top, null);

                        LineTo(hDC, srcArea->right - 1, srcArea->bottom);
                    }

                    if (pOldPen != null)
                    {
                        DeleteObject(SelectObject(hDC, pOldPen));
                    }
                    break;

                // Button-style cell. DrawFrameControl paints a push button first, shown pressed
                // when lPressed is set, and the background is then filled inside it. A plain fill
                // is inset 2 at top and left and 3 at right and bottom, so srcArea (0,0,50,20)
                // gives (2,2,47,17). Blending, by contrast, covers the frame too.
                case BGRID_CELL:
                    if (lPressed)
                    {
                        DrawFrameControl(hDC, srcArea, DFC_BUTTON, DFCS_BUTTONPUSH | DFCS_PUSHED);
                    }
                    else
                    {
                        DrawFrameControl(hDC, srcArea, DFC_BUTTON, DFCS_BUTTONPUSH);
                    }

                    if (hBackgroundBrush != null)
                    {
                        if (iAlphaBlendRatio != 0)
                        {
                            bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                        }
                        else
                        {
                            SetRect(&tmpArea, srcArea->left + 2, srcArea->top + 2, srcArea->right - 3, srcArea->bottom - 3);

                            // Skips the fill for a cell that is too small. For example, a cell 4
                            // pixels wide gives left 2 and right 1.
                            if ((tmpArea.left <= tmpArea.right) && (tmpArea.top <= tmpArea.bottom))
                            {
                                FillRect(hDC, &tmpArea, hBackgroundBrush);
                            }
                        }
                    }
                    break;

                // Fills the button-face colour, then draws a white highlight along the top and
                // left and a shadow line along the right and bottom.
                case BGRID_OUTLINE:
                    FillRect(hDC, srcArea, GetSysColorBrush(COLOR_BTNFACE));

                    // pOldPen keeps the pen from before the white stock pen. The final restore
                    // therefore skips the stock pen, which must not be deleted, and returns the
                    // shadow pen for deletion.
                    pOldPen = SelectObject(hDC, GetStockObject(WHITE_PEN));

                    // Runs from the top-right corner to the top-left, then down to bottom - 1.
                    // Since LineTo leaves out its end point, the left line stops at bottom - 2.
                    MoveToEx(hDC, srcArea->right - 1, srcArea->top, null);

                    LineTo(hDC, srcArea->left, srcArea->top);

                    LineTo(hDC, srcArea->left, srcArea->bottom - 1);

                    // The shadow colour is the grid foreground first, then the theme's
                    // button-shadow colour from row index 3, and otherwise the system
                    // button-shadow colour. Unlike the other line styles, a pen is always created
                    // here.
                    if (oGrid.Foreground != null)
                    {
                        hTmpPen = CreatePen(PS_SOLID, 1, bRGB(oGrid.Foreground));
                    }
                    else if (auTheme != null)
                    {
                        hTmpPen = CreatePen(PS_SOLID, 1, bvsGetThemeSysColor((void*)auTheme[3, 0], COLOR_BTNSHADOW));
                    }
                    else
                    {
                        hTmpPen = CreatePen(PS_SOLID, 1, GetSysColor(COLOR_BTNSHADOW));
                    }

                    // The return value is not kept because pOldPen already holds the original pen.
                    SelectObject(hDC, hTmpPen);

                    // The right edge runs down at right - 1. The bottom edge runs at bottom - 1
                    // toward left - 1, and since LineTo stops short of that point, the line
                    // reaches x = left.
                    MoveToEx(hDC, srcArea->right - 1, srcArea->top, null);

                    LineTo(hDC, srcArea->right - 1, srcArea->bottom - 1);

                    LineTo(hDC, srcArea->left - 1, srcArea->bottom - 1);

                    DeleteObject(SelectObject(hDC, pOldPen));

                    // Inset 1 at top and left and 2 at right and bottom keeps the highlight and
                    // shadow lines visible. For example, (0,0,30,18) becomes (1,1,28,16).
                    if (hBackgroundBrush != null)
                    {
                        if (iAlphaBlendRatio != 0)
                        {
                            bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                        }
                        else
                        {
                            SetRect(&tmpArea, srcArea->left + 1, srcArea->top + 1, srcArea->right - 2, srcArea->bottom - 2);

                            if ((tmpArea.left <= tmpArea.right) && (tmpArea.top <= tmpArea.bottom))
                            {
                                FillRect(hDC, &tmpArea, hBackgroundBrush);
                            }
                        }
                    }
                    break;

                default:
                    // A style still equal to BGRID_AUTO here means either auTheme was supplied or
                    // no cell-kind flag was set. If no flag is set, nothing is drawn and true is
                    // still returned. In each sub-branch below, auTheme is non-null, because with
                    // that flag and no theme the style was already made classic above.
                    if (nGridStyle == BGRID_AUTO)
                    {
                        if ((iOptions & BGCELL_ODIN) != 0)
                        {
                            // Themed outline using row index 3 (nThemeElement 4 minus one).
                            nThemeElement = 4;

                            oThemeControl = (void*)auTheme[nThemeElement - 1, 0];

                            if (hBackgroundBrush != null)
                            {
                                if (iAlphaBlendRatio != 0)
                                {
                                    bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                                }
                                else
                                {
                                    FillRect(hDC, srcArea, hBackgroundBrush);
                                }
                            }

                            // The pen colour is the grid foreground first. Otherwise a header cell
                            // takes the theme's button-shadow colour and a body cell its
                            // button-face colour. A pen is always created on this path, so pOldPen
                            // is always set.
                            if (oGrid.Foreground != null)
                            {
                                hTmpPen = CreatePen(PS_SOLID, 1, bRGB(oGrid.Foreground));

                                pOldPen = SelectObject(hDC, hTmpPen);
                            }
                            else if ((iOptions & BGCELL_HEADER) != 0)
                            {
                                iTextColor = bvsGetThemeSysColor(oThemeControl, COLOR_BTNSHADOW);

                                hTmpPen = CreatePen(PS_SOLID, 1, iTextColor);

                                pOldPen = SelectObject(hDC, hTmpPen);
                            }
                            else
                            {
                                iTextColor = bvsGetThemeSysColor(oThemeControl, COLOR_BTNFACE);

                                hTmpPen = CreatePen(PS_SOLID, 1, iTextColor);

                                pOldPen = SelectObject(hDC, hTmpPen);
                            }

                            // Same box as the mono style, except that the top line ends at right -
                            // 1 instead of right.
                            if ((iOptions & BGCELL_OMIT_TOP) == 0)
                            {
                                MoveToEx(hDC, srcArea->left, srcArea->top, null);

                                LineTo(hDC, srcArea->right - 1, srcArea->top);
                            }

                            if ((iOptions & BGCELL_OMIT_RIGHT) == 0)
                            {
                                MoveToEx(hDC, srcArea->right - 1, srcArea->top, null);

                                LineTo(hDC, srcArea->right - 1, srcArea->bottom);
                            }

                            if ((iOptions & BGCELL_OMIT_BOTTOM) == 0)
                            {
                                MoveToEx(hDC, srcArea->right - 1, srcArea->bottom - 1, null);

                                LineTo(hDC, srcArea->left, srcArea->bottom - 1);
                            }

                            if ((iOptions & BGCELL_OMIT_LEFT) == 0)
                            {
                                MoveToEx(hDC, srcArea->left, srcArea->bottom, null);

                                LineTo(hDC, srcArea->left, srcArea->top);
                            }

                            if (pOldPen != null)
                            {
                                DeleteObject(SelectObject(hDC, pOldPen));
                            }
                        }
                        else if ((iOptions & BGCELL_BTNFACE) != 0)
                        {
                            // Button-face theme row index 5. It paints the theme background with
                            // the pair 0,0 after hDC and adds a raised inner edge along the
                            // bottom. The background is filled only when the cell is not pressed,
                            // so a pressed cell shows the theme's own face.
                            nThemeElement = 6;

                            oThemeControl = (void*)auTheme[nThemeElement - 1, 0];

                            bvsDrawThemeBackground(oThemeControl, hDC, 0, 0, srcArea, null);

                            bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDINNER, BF_BOTTOM, null);

                            if (hBackgroundBrush != null)
                            {
                                if (!lPressed)
                                {
                                    if (iAlphaBlendRatio != 0)
                                    {
                                        bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                                    }
                                    else
                                    {
                                        // The insets come straight from element 2 of the row, in
                                        // the order left, top, right, bottom. For example, srcArea
                                        // (10,20,110,40) with insets 2,1,2,1 gives (12,21,108,39).
                                        SetRect(&tmpArea, (int)((XSharp.__Usual)srcArea->left + auTheme[nThemeElement - 1, 2, 0]), (int)((XSharp.__Usual)srcArea->top + auTheme[nThemeElement - 1, 2, 1]), (int)((XSharp.__Usual)srcArea->right - auTheme[nThemeElement - 1, 2, 2]), (int)((XSharp.__Usual)srcArea->bottom - auTheme[nThemeElement - 1, 2, 3]));

                                        FillRect(hDC, &tmpArea, hBackgroundBrush);
                                    }
                                }
                            }
                        }
                        else if ((iOptions & BGCELL_BTNHGLGHT) != 0)
                        {
                            // Highlight theme row index 7. Without BGCELL_ERASEBK the theme
                            // background is painted with a pair after hDC. The pair is 1,3 when
                            // pressed and 1,2 when hot. Otherwise it is 1,1, or 3,1 on OS id 6
                            // with BGCELL_ALTPART. Pressed takes priority over hot.
                            nThemeElement = 8;

                            oThemeControl = (void*)auTheme[nThemeElement - 1, 0];

                            if ((iOptions & BGCELL_ERASEBK) == 0)
                            {
                                // The id is read again and compared with 6 here; the earlier
                                // reading only decided blending.
                                nOSVersionID = bGetOSVersionID();

                                if (nOSVersionID == 6)
                                {
                                    if ((iOptions & BGCELL_ALTPART) != 0)
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else if ((iOptions & BGCELL_HOT) != 0)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 2, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 3, 1, srcArea, null);
                                        }
                                    }
                                    else
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else if ((iOptions & BGCELL_HOT) != 0)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 2, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }
                                }
                                else
                                {
                                    // On other ids the CLASSIC flag picks between two branches
                                    // that pass the same pairs, so the result depends only on
                                    // pressed and hot.
                                    if ((iOptions & BGCELL_CLASSIC) != 0)
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else if ((iOptions & BGCELL_HOT) != 0)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 2, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }
                                    else
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else if ((iOptions & BGCELL_HOT) != 0)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 2, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With BGCELL_ERASEBK on OS id 6, BGCELL_ALTEDGE paints a
                                // background, with 3,1 when idle. It then adds a raised outer edge
                                // on the left and top and a flat sunken one on the right. Without
                                // ALTEDGE, pressed and hot cells still use the theme background.
                                nOSVersionID = bGetOSVersionID();

                                if (nOSVersionID == 6)
                                {
                                    if ((iOptions & BGCELL_ALTEDGE) != 0)
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else if ((iOptions & BGCELL_HOT) != 0)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 2, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 3, 1, srcArea, null);
                                        }

                                        bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDOUTER, BF_LEFT | BF_TOP, null);

                                        bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_RIGHT, null);
                                    }
                                    else
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else if ((iOptions & BGCELL_HOT) != 0)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 2, srcArea, null);
                                        }
                                        else
                                        {
                                            // An idle cell gets edges only. BF_MIDDLE also fills
                                            // the edge interior, and the right and bottom get a
                                            // flat sunken outer edge.
                                            bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDOUTER, BF_MIDDLE | BF_LEFT | BF_TOP, null);

                                            bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_RIGHT | BF_BOTTOM, null);
                                        }
                                    }
                                }
                                else
                                {
                                    if ((iOptions & BGCELL_CLASSIC) != 0)
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else if ((iOptions & BGCELL_HOT) != 0)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 2, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }
                                    else
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else if ((iOptions & BGCELL_HOT) != 0)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 2, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }
                                }
                            }

                            // The background is filled only for an unpressed cell. The margin
                            // element depends on the path taken: 2 when the background was
                            // painted, 3 for ERASEBK with ALTEDGE, and 4 for ERASEBK alone.
                            if (hBackgroundBrush != null)
                            {
                                if (!lPressed)
                                {
                                    if (iAlphaBlendRatio != 0)
                                    {
                                        bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                                    }
                                    else
                                    {
                                        if ((iOptions & BGCELL_ERASEBK) == 0)
                                        {
                                            aThemeMargins = (XSharp.__Array)auTheme[nThemeElement - 1, 2];
                                        }
                                        else if ((iOptions & BGCELL_ALTEDGE) != 0)
                                        {
                                            aThemeMargins = (XSharp.__Array)auTheme[nThemeElement - 1, 3];
                                        }
                                        else
                                        {
                                            aThemeMargins = (XSharp.__Array)auTheme[nThemeElement - 1, 4];
                                        }

                                        // For example, srcArea (0,0,80,18) with insets 3,2,3,2
                                        // gives (3,2,77,16).
                                        SetRect(&tmpArea, (int)((XSharp.__Usual)srcArea->left + aThemeMargins[0]), (int)((XSharp.__Usual)srcArea->top + aThemeMargins[1]), (int)((XSharp.__Usual)srcArea->right - aThemeMargins[2]), (int)((XSharp.__Usual)srcArea->bottom - aThemeMargins[3]));

                                        FillRect(hDC, &tmpArea, hBackgroundBrush);
                                    }
                                }
                            }
                        }
                        else if ((iOptions & BGCELL_BTNSHDW) != 0)
                        {
                            // Shadow theme row index 8. It follows the highlight branch but has no
                            // hot state. After painting, it calls bdcFlipBits over the whole cell
                            // with the same device context as source and destination at the same
                            // origin, which changes the drawn image in place.
                            nThemeElement = 9;

                            oThemeControl = (void*)auTheme[nThemeElement - 1, 0];

                            if ((iOptions & BGCELL_ERASEBK) == 0)
                            {
                                nOSVersionID = bGetOSVersionID();

                                if (nOSVersionID == 6)
                                {
                                    if ((iOptions & BGCELL_ALTPART) != 0)
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 3, 1, srcArea, null);
                                        }
                                    }
                                    else
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }
                                }
                                else
                                {
                                    if ((iOptions & BGCELL_CLASSIC) != 0)
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }
                                    else
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }
                                }

                                // Runs on every non-ERASEBK path after the background, so the
                                // later fill draws over the changed image.
                                bdcFlipBits(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hDC, srcArea->left, srcArea->top, 1u);
                            }
                            else
                            {
                                nOSVersionID = bGetOSVersionID();

                                if (nOSVersionID == 6)
                                {
                                    if ((iOptions & BGCELL_ALTEDGE) != 0)
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 3, 1, srcArea, null);
                                        }

                                        // The flip comes before the edges, so the raised left edge
                                        // and the sunken right and bottom edges are drawn
                                        // afterwards and are not changed by it.
                                        bdcFlipBits(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hDC, srcArea->left, srcArea->top, 1u);

                                        bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDOUTER, BF_LEFT, null);

                                        bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_RIGHT | BF_BOTTOM, null);
                                    }
                                    else
                                    {
                                        // Without ALTEDGE on OS id 6 nothing is flipped. An idle
                                        // cell gets the BF_MIDDLE edges, as in the highlight
                                        // branch.
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDOUTER, BF_MIDDLE | BF_LEFT | BF_TOP, null);

                                            bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_RIGHT | BF_BOTTOM, null);
                                        }
                                    }
                                }
                                else
                                {
                                    if ((iOptions & BGCELL_CLASSIC) != 0)
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }
                                    else
                                    {
                                        if (lPressed)
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 3, srcArea, null);
                                        }
                                        else
                                        {
                                            bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                        }
                                    }

                                    // On ids other than 6, the flip follows either the classic or
                                    // the plain drawing.
                                    bdcFlipBits(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hDC, srcArea->left, srcArea->top, 1u);
                                }
                            }

                            // Same unpressed-only fill, with margin element 2, 3 or 4 chosen as in
                            // the highlight branch.
                            if (hBackgroundBrush != null)
                            {
                                if (!lPressed)
                                {
                                    if (iAlphaBlendRatio != 0)
                                    {
                                        bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                                    }
                                    else
                                    {
                                        if ((iOptions & BGCELL_ERASEBK) == 0)
                                        {
                                            aThemeMargins = (XSharp.__Array)auTheme[nThemeElement - 1, 2];
                                        }
                                        else if ((iOptions & BGCELL_ALTEDGE) != 0)
                                        {
                                            aThemeMargins = (XSharp.__Array)auTheme[nThemeElement - 1, 3];
                                        }
                                        else
                                        {
                                            aThemeMargins = (XSharp.__Array)auTheme[nThemeElement - 1, 4];
                                        }

                                        SetRect(&tmpArea, (int)((XSharp.__Usual)srcArea->left + aThemeMargins[0]), (int)((XSharp.__Usual)srcArea->top + aThemeMargins[1]), (int)((XSharp.__Usual)srcArea->right - aThemeMargins[2]), (int)((XSharp.__Usual)srcArea->bottom - aThemeMargins[3]));

                                        FillRect(hDC, &tmpArea, hBackgroundBrush);
                                    }
                                }
                            }
                        }
                        else if ((iOptions & BGCELL_SUNKEN) != 0)
                        {
                            // Sunken theme row index 6. It fills the background whatever lPressed
                            // is, using margin element 2.
                            nThemeElement = 7;

                            oThemeControl = (void*)auTheme[nThemeElement - 1, 0];

                            if ((iOptions & BGCELL_HEADER) != 0)
                            {
                                nOSVersionID = bGetOSVersionID();

                                if (nOSVersionID == 6)
                                {
                                    // On OS id 6 a header gets the 3,1 background plus a raised
                                    // left and top edge and a flat sunken right edge. On other ids
                                    // it gets a plain 1,1 background.
                                    bvsDrawThemeBackground(oThemeControl, hDC, 3, 1, srcArea, null);

                                    bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDOUTER, BF_LEFT | BF_TOP, null);

                                    bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_RIGHT, null);
                                }
                                else
                                {
                                    bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                }
                            }
                            else if ((iOptions & BGCELL_ALTPART) != 0)
                            {
                                nOSVersionID = bGetOSVersionID();

                                if (nOSVersionID == 6)
                                {
                                    bvsDrawThemeBackground(oThemeControl, hDC, 3, 1, srcArea, null);

                                    bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDOUTER, BF_LEFT | BF_TOP, null);

                                    bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_RIGHT, null);

                                    // Here the flip comes after the edges, so unlike the shadow
                                    // branch, the edges are changed along with the background.
                                    bdcFlipBits(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hDC, srcArea->left, srcArea->top, 1u);
                                }
                                else
                                {
                                    // On ids other than 6, a raised inner left and top edge is
                                    // drawn with a soft, flat sunken right and bottom edge before
                                    // the flip.
                                    bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDINNER, BF_LEFT | BF_TOP, null);

                                    bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_SOFT | BF_RIGHT | BF_BOTTOM, null);

                                    bdcFlipBits(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hDC, srcArea->left, srcArea->top, 1u);
                                }
                            }
                            else
                            {
                                // The default body cell gets the same soft edge pair, with no
                                // flip.
                                bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDINNER, BF_LEFT | BF_TOP, null);

                                bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_SOFT | BF_RIGHT | BF_BOTTOM, null);
                            }

                            if (hBackgroundBrush != null)
                            {
                                if (iAlphaBlendRatio != 0)
                                {
                                    bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                                }
                                else
                                {
                                    SetRect(&tmpArea, (int)((XSharp.__Usual)srcArea->left + auTheme[nThemeElement - 1, 2, 0]), (int)((XSharp.__Usual)srcArea->top + auTheme[nThemeElement - 1, 2, 1]), (int)((XSharp.__Usual)srcArea->right - auTheme[nThemeElement - 1, 2, 2]), (int)((XSharp.__Usual)srcArea->bottom - auTheme[nThemeElement - 1, 2, 3]));

                                    FillRect(hDC, &tmpArea, hBackgroundBrush);
                                }
                            }
                        }
                        else if ((iOptions & BGCELL_RAISED) != 0)
                        {
                            // Raised theme row index 9. Header cells are drawn like sunken
                            // headers. A body cell with ALTPART draws nothing of its own and gets
                            // only the fill.
                            nThemeElement = 10;

                            oThemeControl = (void*)auTheme[nThemeElement - 1, 0];

                            if ((iOptions & BGCELL_HEADER) != 0)
                            {
                                nOSVersionID = bGetOSVersionID();

                                if (nOSVersionID == 6)
                                {
                                    bvsDrawThemeBackground(oThemeControl, hDC, 3, 1, srcArea, null);

                                    bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_RAISEDOUTER, BF_LEFT | BF_TOP, null);

                                    bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_RIGHT, null);
                                }
                                else
                                {
                                    bvsDrawThemeBackground(oThemeControl, hDC, 1, 1, srcArea, null);
                                }
                            }
                            else if ((iOptions & BGCELL_ALTPART) == 0)
                            {
                                // Any other body cell gets only a soft, flat sunken edge on the
                                // right.
                                bvsDrawThemeEdge(oThemeControl, hDC, 0, 0, srcArea, BDR_SUNKENOUTER, BF_FLAT | BF_SOFT | BF_RIGHT, null);
                            }

                            if (hBackgroundBrush != null)
                            {
                                if (iAlphaBlendRatio != 0)
                                {
                                    bdcAlphaBlendFromBrush(hDC, srcArea->left, srcArea->top, srcArea->right - srcArea->left, srcArea->bottom - srcArea->top, hBackgroundBrush, iAlphaBlendRatio);
                                }
                                else
                                {
                                    // Uses the same margin element 2 as the sunken branch. For
                                    // example, insets 0,0,1,0 on (0,0,60,18) give (0,0,59,18).
                                    SetRect(&tmpArea, (int)((XSharp.__Usual)srcArea->left + auTheme[nThemeElement - 1, 2, 0]), (int)((XSharp.__Usual)srcArea->top + auTheme[nThemeElement - 1, 2, 1]), (int)((XSharp.__Usual)srcArea->right - auTheme[nThemeElement - 1, 2, 2]), (int)((XSharp.__Usual)srcArea->bottom - auTheme[nThemeElement - 1, 2, 3]));

                                    FillRect(hDC, &tmpArea, hBackgroundBrush);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Unknown style: nothing is drawn and the caller receives false.
                        lDrawGrid = false;
                    }
                    break;
            }

            // True for every handled style, and for BGRID_AUTO even when no flag matched and
            // nothing was drawn.
            return lDrawGrid;
        }
    }
}
