/*
 * Chooses the brush and text color for painting a cell value, computes the inner rectangle a value
 * occupies inside its cell, and finds 1-based visible row positions in auRecord by screen point,
 * by record number or by an EoF flag. Background and foreground each fall through a fixed priority
 * chain: state-specific properties, the column's aoColorSpec entries, the browser's selected or
 * inactive properties, then system colors. Those system colors are created on first use and cached
 * in aoBrush and aoColor, so later calls reuse the same objects. The two position searches accept
 * optional start and count arguments, normalize them and write the normalized values back into the
 * caller's argument array.
 */
namespace solreTor.bBrowser
{
    using XSharp;
    using VO;
    using RT = XSharp.RT.Functions;
    using Win32 = VOWin32APILibrary.Functions;

    public unsafe partial class bBrowser : CustomControl
    {
        /// <summary>
        /// The result is the first match in a priority chain chosen by state, checked in the order
        /// selected, disabled, EoF, normal. A selected row that is also disabled therefore gets
        /// selection colors. aoColorSpec entries are read only when the array is not empty.
        /// </summary>
        public virtual object GetValueBackground(int iRowPos, __Array aoColorSpec, bGrid oGrid, __Symbol symValueView, bool lFocus, bool lSelected, bool lDeleted, bool lEnabled,
                                                 bool lEoF, bool lCurrentCell, bool lCurrentRow)
        {
            Brush h = null;
            int p;

            // Selected cells use the active style when flag bit 4 is clear or the control has
            // focus. With the bit set and no focus, the inactive chain below is used: inactive
            // current row, aoColorSpec[5], oInactiveSelectedBackground, then a cached system
            // brush.
            if (lSelected)
            {
                if ((iFlags & 4u) == 0u || lFocus)
                {
                    // A combo box being edited in the focused current cell gets its own brush,
                    // built once from bBrush(6) and kept in aoBrush[3]. This check comes before
                    // oCurrentBackground, so it wins over it.
                    if (lFocus && lCurrentCell && InEdit() && RT.IsInstanceOf(oEditSpec.Edit, (string)Symbols._combobox))
                    {
                        if (RT.Empty(aoBrush[3]))
                        {
                            aoBrush[3] = new bBrush(6);
                        }
                        h = (Brush)__Usual.ToObject(aoBrush[3]);
                    }
                    else if ((lFocus && lCurrentCell) && oCurrentBackground != null)
                    {
                        h = oCurrentBackground;
                    }
                    else if ((!lCurrentCell && lCurrentRow) && oCurrentRowBackground != null)
                    {
                        h = oCurrentRowBackground;
                    }
                    else if (!RT.Empty(aoColorSpec) && !RT.Empty(aoColorSpec[3]))
                    {
                        h = (Brush)__Usual.ToObject(aoColorSpec[3]);
                    }
                    else if (oSelectedBackground != null)
                    {
                        h = oSelectedBackground;
                    }
                    else
                    {
                        // Last resort for active selection; the system brush is built on the first
                        // call and reused afterwards.
                        if (RT.Empty(aoBrush[0]))
                        {
                            aoBrush[0] = new bBrush(Win32.GetSysColorBrush(13), true);
                        }
                        h = (Brush)__Usual.ToObject(aoBrush[0]);
                    }
                }
                else if ((!lCurrentCell && lCurrentRow) && oInactiveCurrentRowBackground != null)
                {
                    h = oInactiveCurrentRowBackground;
                }
                else if (!RT.Empty(aoColorSpec) && !RT.Empty(aoColorSpec[5]))
                {
                    h = (Brush)__Usual.ToObject(aoColorSpec[5]);
                }
                else if (oInactiveSelectedBackground != null)
                {
                    h = oInactiveSelectedBackground;
                }
                else
                {
                    // aoBrush[2] is shared with the grid styles 4 and 5 fallbacks below, so
                    // whichever path runs first creates it.
                    if (RT.Empty(aoBrush[2]))
                    {
                        aoBrush[2] = new bBrush(Win32.GetSysColorBrush(15), true);
                    }
                    h = (Brush)__Usual.ToObject(aoBrush[2]);
                }
            }
            else if (!lEnabled)
            {
                // oDisabledBackground wins over every current-row color; after it the inactive
                // current-row brush is tried before the active one, then the control's Background,
                // then a cached system brush.
                if (oDisabledBackground != null)
                {
                    h = oDisabledBackground;
                }
                else if ((!lFocus && lCurrentRow) && oInactiveCurrentRowBackground != null)
                {
                    h = oInactiveCurrentRowBackground;
                }
                else if (lCurrentRow && oCurrentRowBackground != null)
                {
                    h = oCurrentRowBackground;
                }
                else if (__Usual.__InexactNotEquals(this.Background, new __Usual((object)null)))
                {
                    h = (Brush)__Usual.ToObject(this.Background);
                }
                else
                {
                    if (RT.Empty(aoBrush[1]))
                    {
                        aoBrush[1] = new bBrush(Win32.GetSysColorBrush(5), true);
                    }
                    h = (Brush)__Usual.ToObject(aoBrush[1]);
                }
            }
            else if (lEoF)
            {
                // Rows at EoF take the grid's background list and grid styles 4 and 5 only when
                // flag bit 2 is set. Otherwise they skip to the data view background, then the
                // control background.
                if (!RT.Empty(aoColorSpec) && !RT.Empty(aoColorSpec[1]))
                {
                    h = (Brush)__Usual.ToObject(aoColorSpec[1]);
                }
                else if (oGrid != null && oGrid.BackgroundList.Count > 0 && (iFlags & 2u) != 0u)
                {
                    // The row position cycles through the background list as a 1-based index. With
                    // 3 brushes, row 3 gives 3 % 3 = 0, which is mapped to 3, and row 4 gives 1.
                    p = iRowPos % oGrid.BackgroundList.Count;
                    if (p == 0)
                    {
                        p = oGrid.BackgroundList.Count;
                    }
                    h = (Brush)oGrid.BackgroundList.Get(p);
                }
                else if (oGrid != null && oGrid.Style == 4 && (iFlags & 2u) != 0u)
                {
                    if (RT.Empty(aoBrush[2]))
                    {
                        aoBrush[2] = new bBrush(Win32.GetSysColorBrush(15), true);
                    }
                    h = (Brush)__Usual.ToObject(aoBrush[2]);
                }
                else if (oGrid != null && oGrid.Style == 5 && (iFlags & 2u) != 0u)
                {
                    if (RT.Empty(aoBrush[2]))
                    {
                        aoBrush[2] = new bBrush(Win32.GetSysColorBrush(15), true);
                    }
                    h = (Brush)__Usual.ToObject(aoBrush[2]);
                }
                else if (oDataView != null && oDataView.Background != null)
                {
                    h = oDataView.Background;
                }
                else if (__Usual.__InexactNotEquals(this.Background, new __Usual((object)null)))
                {
                    h = (Brush)__Usual.ToObject(this.Background);
                }
                else
                {
                    if (RT.Empty(aoBrush[1]))
                    {
                        aoBrush[1] = new bBrush(Win32.GetSysColorBrush(5), true);
                    }
                    h = (Brush)__Usual.ToObject(aoBrush[1]);
                }
            }
            else
            {
                // Normal rows: the column's own background in aoColorSpec[1] beats any current-row
                // highlight, and an unfocused current row prefers the inactive brush.
                if (!RT.Empty(aoColorSpec) && !RT.Empty(aoColorSpec[1]))
                {
                    h = (Brush)__Usual.ToObject(aoColorSpec[1]);
                }
                else if ((!lFocus && lCurrentRow) && oInactiveCurrentRowBackground != null)
                {
                    h = oInactiveCurrentRowBackground;
                }
                else if (lCurrentRow && oCurrentRowBackground != null)
                {
                    h = oCurrentRowBackground;
                }
                else
                {
                    // Unlike the EoF branch, the grid's background list here is not gated on flag
                    // bit 2.
                    if (oGrid != null && oGrid.BackgroundList.Count > 0)
                    {
                        p = iRowPos % oGrid.BackgroundList.Count;
                        if (p == 0)
                        {
                            p = oGrid.BackgroundList.Count;
                        }
                        h = (Brush)oGrid.BackgroundList.Get(p);
                    }
                    // Reached when the background list is empty or its entry yields null; the same
                    // grid style, data view, control and system brush fallbacks as for EoF rows
                    // then apply.
                    if (h == null)
                    {
                        if (oGrid != null && oGrid.Style == 4)
                        {
                            if (RT.Empty(aoBrush[2]))
                            {
                                aoBrush[2] = new bBrush(Win32.GetSysColorBrush(15), true);
                            }
                            h = (Brush)__Usual.ToObject(aoBrush[2]);
                        }
                        else if (oGrid != null && oGrid.Style == 5)
                        {
                            if (RT.Empty(aoBrush[2]))
                            {
                                aoBrush[2] = new bBrush(Win32.GetSysColorBrush(15), true);
                            }
                            h = (Brush)__Usual.ToObject(aoBrush[2]);
                        }
                        else if (oDataView != null && oDataView.Background != null)
                        {
                            h = oDataView.Background;
                        }
                        else if (__Usual.__InexactNotEquals(this.Background, new __Usual((object)null)))
                        {
                            h = (Brush)__Usual.ToObject(this.Background);
                        }
                        else
                        {
                            if (RT.Empty(aoBrush[1]))
                            {
                                aoBrush[1] = new bBrush(Win32.GetSysColorBrush(5), true);
                            }
                            h = (Brush)__Usual.ToObject(aoBrush[1]);
                        }
                    }
                }
            }
            return (h);
        }

        /// <summary>
        /// Resolves the text color in the order disabled, deleted, selected, normal. Disabled and
        /// deleted rows share the cached system color in aoColor[0] unless their own property is
        /// set. The normal branch can return null when no entry applies.
        /// </summary>
        public virtual object GetValueForeground(int iRowPos, __Array aoColorSpec, bGrid oGrid, __Symbol symValueView, bool lFocus, bool lSelected, bool lDeleted, bool lEnabled, bool lCurrentCell, bool lCurrentRow)
        {
            Color h = null;
            uint p;

            if (!lEnabled)
            {
                if (oDisabledForeground != null)
                {
                    h = oDisabledForeground;
                }
                else
                {
                    if (RT.Empty(aoColor[0]))
                    {
                        p = Win32.GetSysColor(17);

                        aoColor[0] = new Color(Win32.GetRValue(p), Win32.GetGValue(p), Win32.GetBValue(p));
                    }
                    h = (Color)__Usual.ToObject(aoColor[0]);
                }
            }
            else if (lDeleted)
            {
                // A deleted row's color wins over selection, so a selected deleted row keeps the
                // deleted color.
                if (oDeletedForeground != null)
                {
                    h = oDeletedForeground;
                }
                else
                {
                    if (RT.Empty(aoColor[0]))
                    {
                        p = Win32.GetSysColor(17);

                        aoColor[0] = new Color(Win32.GetRValue(p), Win32.GetGValue(p), Win32.GetBValue(p));
                    }
                    h = (Color)__Usual.ToObject(aoColor[0]);
                }
            }
            else if (lSelected)
            {
                // Active style when flag bit 4 is clear or the control has focus, as for the
                // background.
                if ((iFlags & 4u) == 0u || lFocus)
                {
                    // Check box and push button views in a selected row keep their normal text
                    // color from aoColorSpec[0]. If none is set, they use the cached system color
                    // in aoColor[2], the same one the inactive selection chain falls back to.
                    if (symValueView == Symbols._checkbox || symValueView == Symbols._pushbutton)
                    {
                        if (!RT.Empty(aoColorSpec) && !RT.Empty(aoColorSpec[0]))
                        {
                            h = (Color)__Usual.ToObject(aoColorSpec[0]);
                        }
                        else
                        {
                            if (RT.Empty(aoColor[2]))
                            {
                                p = Win32.GetSysColor(8);
                                aoColor[2] = new Color(Win32.GetRValue(p), Win32.GetGValue(p), Win32.GetBValue(p));
                            }
                            h = (Color)__Usual.ToObject(aoColor[2]);
                        }
                    }
                    else if (lFocus && lCurrentCell && oCurrentForeground != null)
                    {
                        h = oCurrentForeground;
                    }
                    else if ((!lCurrentCell && lCurrentRow) && oCurrentRowForeground != null)
                    {
                        h = oCurrentRowForeground;
                    }
                    else if (!RT.Empty(aoColorSpec) && !RT.Empty(aoColorSpec[2]))
                    {
                        h = (Color)__Usual.ToObject(aoColorSpec[2]);
                    }
                    else if (oSelectedForeground != null)
                    {
                        h = oSelectedForeground;
                    }
                    else
                    {
                        if (RT.Empty(aoColor[1]))
                        {
                            p = Win32.GetSysColor(14);
                            aoColor[1] = new Color(Win32.GetRValue(p), Win32.GetGValue(p), Win32.GetBValue(p));
                        }
                        h = (Color)__Usual.ToObject(aoColor[1]);
                    }
                }
                else
                {
                    // Inactive selection: inactive current row, then aoColorSpec[4], then
                    // oInactiveSelectedForeground, then the cached system color.
                    if ((!lCurrentCell && lCurrentRow) && oInactiveCurrentRowForeground != null)
                    {
                        h = oInactiveCurrentRowForeground;
                    }
                    else if (!RT.Empty(aoColorSpec) && !RT.Empty(aoColorSpec[4]))
                    {
                        h = (Color)__Usual.ToObject(aoColorSpec[4]);
                    }
                    else if (oInactiveSelectedForeground != null)
                    {
                        h = oInactiveSelectedForeground;
                    }
                    else
                    {
                        if (RT.Empty(aoColor[2]))
                        {
                            p = Win32.GetSysColor(8);
                            aoColor[2] = new Color(Win32.GetRValue(p), Win32.GetGValue(p), Win32.GetBValue(p));
                        }
                        h = (Color)__Usual.ToObject(aoColor[2]);
                    }
                }
            }
            else
            {
                // No system color fallback here. If no override or aoColorSpec[0] applies, null is
                // returned.
                if (lFocus && lCurrentCell && oCurrentForeground != null)
                {
                    h = oCurrentForeground;
                }
                else if (!RT.Empty(aoColorSpec) && !RT.Empty(aoColorSpec[0]))
                {
                    h = (Color)__Usual.ToObject(aoColorSpec[0]);
                }
                else if ((!lFocus && lCurrentRow) && oInactiveCurrentRowForeground != null)
                {
                    h = oInactiveCurrentRowForeground;
                }
                else if (lCurrentRow && oCurrentRowForeground != null)
                {
                    h = oCurrentRowForeground;
                }
            }
            return (h);
        }

        /// <summary>
        /// Starts from the cell rectangle and shrinks it inward by the data grid line size plus
        /// outer and inner spacing on each side. iColumn is 1-based among the open columns. Returns
        /// false, leaving the rectangle as GetCellRect left it, when the cell has no rectangle.
        /// </summary>
        public virtual unsafe bool GetValueRect(int iColumn, __Usual uRowNo, __Usual uRecNo, _winRECT* srcArea)
        {
            bBrowserColumn oColumn;
            bGrid aoGrid;
            int dwEditWidth;
            int dwEditHeight;
            __Symbol symValueView;
            bool lResult;

            lResult = GetCellRect(iColumn, uRowNo, uRecNo, srcArea);
            if (lResult)
            {
                oColumn = (bBrowserColumn)__Usual.ToObject(aoColumnOpen[iColumn - 1]);
                aoGrid = (bGrid)__Usual.ToObject(GetColumnGrid(Symbols._data, oColumn));
                if (aoGrid != null)
                {
                    // Style 9999 takes its line width and height from style 1 instead of the
                    // grid's Width and Height.
                    if (aoGrid.Style == 9999)
                    {
                        dwEditWidth = aoGrid.GetWidthOfStyle(1);
                        dwEditHeight = aoGrid.GetHeightOfStyle(1);
                    }
                    else
                    {
                        dwEditWidth = aoGrid.Width;
                        dwEditHeight = aoGrid.Height;
                    }
                    // Example: left 10, line width 1, outer left 2, inner left 1 gives a new left
                    // of 14; the right edge moves in by the same kind of sum.
                    srcArea->left += dwEditWidth + aoGrid.OuterSpace.Left + aoGrid.InnerSpace.Left;
                    srcArea->top += dwEditHeight + aoGrid.OuterSpace.Top + aoGrid.InnerSpace.Top;
                    srcArea->right -= dwEditWidth + aoGrid.OuterSpace.Right + aoGrid.InnerSpace.Right;
                    srcArea->bottom -= dwEditHeight + aoGrid.OuterSpace.Bottom + aoGrid.InnerSpace.Bottom;

                    symValueView = GetColumnViewValueAs(__Usual.ToObject(aoColumnOpen[iColumn - 1]));
                    // Combo views lose a further system metric width on the right edge.
                    if (symValueView == Symbols._combobox || symValueView == Symbols._comboedit)
                    {
                        srcArea->right -= Win32.GetSystemMetrics(2);
                    }
                }
            }
            return (lResult);
        }

        /// <summary>
        /// Returns the first 1-based position in the searched range whose flag element
        /// auRecord[h-1, 10] has bit 1 set, or 0 when there is none or auRecord is empty.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "iStart", "iCount" })]
        public virtual __Usual GetVisiblePosFromEoF(params __Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            __Usual iStart = nArgs >= 1 ? args[0] : __Usual._NIL;
            __Usual iCount = nArgs >= 2 ? args[1] : __Usual._NIL;
            uint y = 0;

            try
            {
                // With auRecord empty no normalization runs, so the arguments written back in the
                // finally block are unchanged.
                if (!RT.Empty(auRecord))
                {
                    if (!RT.IsNumeric(iStart))
                    {
                        iStart = 1;
                    }
                    else if (iStart <= 0)
                    {
                        iStart = 1;
                    }

                    if (!RT.IsNumeric(iCount))
                    {
                        // Without a count, the search runs from iStart to the end of auRecord.
                        iCount = RT.Max(0, RT.ALen(auRecord) - iStart + 1);
                    }
                    else if (iCount < 0)                                    // Number of elements from the end
                    {
                        // A negative count excludes that many rows at the end. With 10 rows, start
                        // 1 and count -2, the count becomes 8 and positions 1 to 8 are searched;
                        // Max keeps it from going below 0.
                        iCount = RT.Max(0, RT.ALen(auRecord) + iCount - iStart + 1);
                    }

                    for (uint h = (uint)iStart; h <= iStart + iCount - 1; h++)
                    {
                        if (((uint)auRecord[(int)h - 1, 10] & 1u) != 0u)
                        {
                            y = h;
                            break;
                        }
                    }
                }
                return (__Usual)y;
            }
            finally
            {
                // The normalized start and count are written back, so a caller holding the array
                // sees the range actually searched.
                if (nArgs >= 1)
                {
                    args[0] = iStart;
                    if (nArgs >= 2)
                    {
                        args[1] = iCount;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the 1-based visible row under the point's Y, or 0 when Y lies outside the data
        /// area or below the last row. Rows are stacked from srcDataArea.top using each row's
        /// height in auRecord[w-1, 2].
        /// </summary>
        public virtual int GetVisiblePosFromPoint(Point oPoint)
        {
            int h = 0;
            int p;
            int w;

            if (RT.Between(oPoint.Y, srcDataArea.top, srcDataArea.bottom))
            {
                p = srcDataArea.top;
                for (w = 1; w <= (int)RT.ALen(auRecord); w++)
                {
                    // Example: top 20 and heights 16 and 16 give row 1 the range 20 to 35 and row
                    // 2 the range 36 to 51, so Y 40 returns 2.
                    if (p <= oPoint.Y && p + auRecord[w - 1, 2] - 1 >= oPoint.Y)
                    {
                        h = w;
                        break;
                    }
                    p = (int)(p + auRecord[w - 1, 2]);
                }
            }
            return (h);
        }

        /// <summary>
        /// Returns the 1-based position whose first element equals uRecNo, or 0 when none matches
        /// or auRecord is empty. A negative start together with a negative count selects a backward
        /// search; any other input searches forward.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "uRecNo", "iStart", "iCount" })]
        public virtual __Usual GetVisiblePosFromRecNo(params __Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            __Usual uRecNo = nArgs >= 1 ? args[0] : __Usual._NIL;
            __Usual iStart = nArgs >= 2 ? args[1] : __Usual._NIL;
            __Usual iCount = nArgs >= 3 ? args[2] : __Usual._NIL;
            uint y = 0;
            uint dwCount;
            uint i;

            try
            {
                if (!RT.Empty(auRecord))
                {
                    if (!RT.IsNumeric(iStart))
                    {
                        iStart = 1;
                    }
                    if (!RT.IsNumeric(iCount))
                    {
                        iCount = RT.Max(0, RT.ALen(auRecord) - iStart + 1);
                    }
                    // Backward search from |iStart| + |iCount| - 1 down to |iStart|, returning the
                    // last match in that range. Use passes (-recno, -1, -ALen(auRecord)), which
                    // searches from ALen down to 1.
                    if (iStart < 0 && iCount < 0)
                    {
                        dwCount = (uint)RT.Abs(iStart);
                        iStart = RT.Abs(iStart) + RT.Abs(iCount) - 1;
                        for (i = (uint)iStart; i >= dwCount; i--)
                        {
                            if (__Usual.__InexactEquals(auRecord[(int)i - 1, 0], uRecNo))
                            {
                                y = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Forward search: start is clamped to at least 1, and a negative count
                        // trims rows from the end exactly as in GetVisiblePosFromEoF.
                        if (iStart <= 0)
                        {
                            iStart = 1;
                        }
                        if (iCount < 0)                                 // Number of elements from the end
                        {
                            iCount = RT.Max(0, RT.ALen(auRecord) + iCount - iStart + 1);
                        }
                        for (i = (uint)iStart; i <= iStart + iCount - 1; i++)
                        {
                            if (__Usual.__InexactEquals(auRecord[(int)i - 1, 0], uRecNo))
                            {
                                y = i;
                                break;
                            }
                        }
                    }
                }
                return (__Usual)y;
            }
            finally
            {
                // In the backward case the start written back is the computed upper end of the
                // range, not the value passed in.
                if (nArgs >= 2)
                {
                    args[1] = iStart;
                    if (nArgs >= 3)
                    {
                        args[2] = iCount;
                    }
                }
            }
        }
    }
}
