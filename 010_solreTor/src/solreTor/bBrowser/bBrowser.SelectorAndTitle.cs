using System;
using XSharp;
using VO;
using VOWin32APILibrary;
using XSharp.RDD;
using XSharp.RDD.Enums;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;
namespace solreTor.bBrowser
{
    public unsafe partial class bBrowser : CustomControl
    {
        /// <summary>
        /// Returns a six-slot color spec for the selector cell of a row. Slots 0 and 1 hold the
        /// normal foreground and background; GetSelectorStateForeground and
        /// GetSelectorStateBackground read slots 2 and 3 as selected colors and slots 4 and 5 as
        /// selected colors without focus. When no condition applies, only slots 0 and 1 are set,
        /// from the selector view, and the other slots stay null.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "uRowNo", "uRecNo" })]
        public virtual __Usual GetSelectorColorSpec([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
        {
            // A null args array counts as zero arguments, so a missing row or record number
            // becomes NIL rather than causing an index error.
            int argCount = (args == null ? 0 : args.Length);
            __Usual uRowNo = (argCount >= 1 ? args[0] : __Usual._NIL), uRecNo = (argCount >= 2 ? args[1] : __Usual._NIL);
            __Array aoColorSpec;
            VO.Color oForeground = null;
            VO.Brush oBackground = null;
            // Without a selector view both base colors stay null, and the state methods then fall
            // through to their own defaults.
            if (oSelectorView != null)
            {
                oForeground = oSelectorView.Foreground;
                oBackground = oSelectorView.Background;
            }
            // A negative numeric record number skips the color condition, so such rows always get
            // the plain view colors.
            if (IsNumeric(uRecNo) && uRecNo < 0)
            {
                aoColorSpec = ArrayCreate(6);
                AFill(aoColorSpec, (object)null, __Usual._NIL, __Usual._NIL);
                aoColorSpec[0] = oForeground;
                aoColorSpec[1] = oBackground;
            }
            else if (oSelectorColorCondition == null)
            {
                aoColorSpec = ArrayCreate(6);
                AFill(aoColorSpec, (object)null, __Usual._NIL, __Usual._NIL);
                aoColorSpec[0] = oForeground;
                aoColorSpec[1] = oBackground;
            }
            else
                aoColorSpec = (__Array)oSelectorColorCondition.GetColorSpec(oForeground, oBackground, 0, uRowNo, uRecNo);
            return aoColorSpec;
        }

        /// <summary>
        /// Modes 1 to 6 map to indexes 0 to 5; for example, mode 6 reads index 5, the slot used for
        /// the end-of-file row. Out-of-range modes and empty slots return null.
        /// </summary>
        public virtual object GetSelectorForeground(int iMode)
        {
            VO.Color oColor = null;
            if (Between(iMode, 1, 6))
                if (!Empty(aoSelectorForeground[iMode - 1]))
                    oColor = (VO.Color)__Usual.ToObject(aoSelectorForeground[iMode - 1]);
            return oColor;
        }

        /// <summary>
        /// Fills srcArea with the selector cell for a row and always returns true. A visible record
        /// is placed by summing the heights (column 2 of auRecord) of the rows above it. Rows above
        /// the first visible row, or below the visible block, are placed at the fixed iRowHeight
        /// from the top of the selector area.
        /// </summary>
        public virtual unsafe bool GetSelectorRect(__Usual uRowNo, __Usual uRecNo, _winRECT* srcArea)
        {
            int iTop = 0;
            uint iRecPos;
            // A record group item and a plain record number are turned into a visible position in
            // different ways; zero means the record is not on screen.
            if (IsInstanceOfUsual(uRecNo, (string)Globals._brecordgroupitem))
                iRecPos = (uint)GetVisiblePosFromRecordGroupItem(uRecNo);
            else
                iRecPos = (uint)GetVisiblePosFromRecNo(uRecNo);
            if (iRecPos != 0)
            {
                iTop = 0;
                if (iRecPos > 1)
                {
                    // The count is clamped to the length of auRecord so the sum never reads past
                    // the cached rows. For example, with position 3 and row heights 20 and 24,
                    // iTop is 44, and the cell starts 44 pixels below the caption.
                    int iCount = Math.Min((int)iRecPos - 1, (int)ALen(auRecord));
                    for (int i = 0; i < iCount; i++)
                        iTop += (int)auRecord[i, 2];
                }
                SetRect(srcArea, srcSelectorArea.left, srcCaptionArea.bottom + iTop, srcSelectorArea.right, (int)(srcCaptionArea.bottom + iTop + auRecord[(int)iRecPos - 1, 2]));
            }
            else if (uRowNo < uFirstRow)
            {
                // The row difference is negative, so the cell ends up above the selector area's
                // top. For example, first row 10, row 8, row height 18 and caption height 20 give
                // -36 - 20 = -56.
                iTop = (int)((uRowNo - uFirstRow) * iRowHeight - (srcCaptionArea.bottom - srcCaptionArea.top));
                // Checked arithmetic makes an overflowing coordinate throw an OverflowException
                // instead of wrapping to a wrong rectangle.
                checked
                {
                    SetRect(srcArea, srcSelectorArea.left, srcSelectorArea.top + iTop, srcSelectorArea.right, srcSelectorArea.top + iTop + iRowHeight);
                }
            }
            else
            {
                iTop = 0;
                // For a row below the visible block, the real heights of the visible rows are
                // summed first, then iRowHeight is added for each further row. For example, first
                // row 1, 5 visible rows totalling 100 and row 8 give 100 + 2 * 18 = 136.
                int iCount = Math.Min(iRowVisible, (int)ALen(auRecord));
                for (int i = 0; i < iCount; i++)
                    iTop += (int)auRecord[i, 2];
                iTop = (int)(iTop + (uRowNo - (uFirstRow + iRowVisible)) * iRowHeight);
                checked
                {
                    SetRect(srcArea, srcSelectorArea.left, srcSelectorArea.top + iTop, srcSelectorArea.right, srcSelectorArea.top + iTop + iRowHeight);
                }
            }
            return true;
        }

        /// <summary>
        /// Chooses the selector background by priority. End-of-file and deleted rows use their own
        /// slots (5 and 4) or the spec's normal background. After that comes the selected or
        /// current state, then the selector view background, and last a cached system brush, so a
        /// brush is always returned.
        /// </summary>
        public virtual object GetSelectorStateBackground(__Usual uRowNo, __Array aoColorSpec, bool lFocus, bool lSelected, bool lDeleted, bool lEnabled, bool lEoF, bool lCurrent)
        {
            VO.Brush oBackground = null;
            if (lEoF)
            {
                if (!Empty(aoSelectorBackground[5]))
                    oBackground = (VO.Brush)__Usual.ToObject(aoSelectorBackground[5]);
                else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[1]))
                    oBackground = (VO.Brush)__Usual.ToObject(aoColorSpec[1]);
            }
            else if (lDeleted)
            {
                if (!Empty(aoSelectorBackground[4]))
                    oBackground = (VO.Brush)__Usual.ToObject(aoSelectorBackground[4]);
                else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[1]))
                    oBackground = (VO.Brush)__Usual.ToObject(aoColorSpec[1]);
            }
            if (Empty(oBackground))
            {
                if (lSelected)
                {
                    // The non-short-circuit OR checks both terms. If bit value 4 of iFlags is
                    // clear or the control has focus, the focused palette is used: slot 0 for the
                    // current row, then spec slot 3, selector slot 2, then spec slot 1. Otherwise
                    // the unfocused chain runs: spec slot 5, selector slot 3, then spec slot 1.
                    if ((iFlags & 4u) == 0 | lFocus)
                    {
                        if (lCurrent && !Empty(aoSelectorBackground[0]))
                            oBackground = (VO.Brush)__Usual.ToObject(aoSelectorBackground[0]);
                        else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[3]))
                            oBackground = (VO.Brush)__Usual.ToObject(aoColorSpec[3]);
                        else if (!Empty(aoSelectorBackground[2]))
                            oBackground = (VO.Brush)__Usual.ToObject(aoSelectorBackground[2]);
                        else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[1]))
                            oBackground = (VO.Brush)__Usual.ToObject(aoColorSpec[1]);
                    }
                    else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[5]))
                        oBackground = (VO.Brush)__Usual.ToObject(aoColorSpec[5]);
                    else if (!Empty(aoSelectorBackground[3]))
                        oBackground = (VO.Brush)__Usual.ToObject(aoSelectorBackground[3]);
                    else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[1]))
                        oBackground = (VO.Brush)__Usual.ToObject(aoColorSpec[1]);
                }
                else if (lFocus && lCurrent && !Empty(aoSelectorBackground[0]))
                    oBackground = (VO.Brush)__Usual.ToObject(aoSelectorBackground[0]);
                else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[1]))
                    oBackground = (VO.Brush)__Usual.ToObject(aoColorSpec[1]);
                if (Empty(oBackground))
                {
                    if (!Empty(oSelectorView) && !Empty(oSelectorView.Background))
                        oBackground = oSelectorView.Background;
                    else
                    {
                        // The button-face brush is created once and cached in aoBrush[2], so later
                        // calls reuse the same object.
                        if (Empty(aoBrush[2]))
                            aoBrush[2] = new bBrush(GetSysColorBrush(COLOR_BTNFACE), true);
                        oBackground = (VO.Brush)__Usual.ToObject(aoBrush[2]);
                    }
                }
            }
            return oBackground;
        }

        /// <summary>
        /// Mirrors GetSelectorStateBackground with the foreground spec slots 0, 2 and 4. A disabled
        /// state takes priority over everything else and always yields a color, so the state chain
        /// below is skipped. Deleted rows get oDeletedForeground as an extra fallback.
        /// </summary>
        public virtual object GetSelectorStateForeground(__Usual uRowNo, __Array aoColorSpec, bool lFocus, bool lSelected, bool lDeleted, bool lEnabled, bool lEoF, bool lCurrent)
        {
            VO.Color oForeground = null;
            uint GetSysColor;
            if (!lEnabled)
            {
                if (!Empty(oDisabledForeground))
                    oForeground = oDisabledForeground;
                else
                {
                    // The gray-text color is built once from the system COLORREF, split into red,
                    // green and blue, and cached in aoColor[0].
                    if (Empty(aoColor[0]))
                    {
                        // The call is qualified because the local variable has the same name as
                        // the function.
                        GetSysColor = VOWin32APILibrary.Functions.GetSysColor(COLOR_GRAYTEXT);
                        aoColor[0] = new VO.Color((int)GetRValue(GetSysColor), (int)GetGValue(GetSysColor), (int)GetBValue(GetSysColor));
                    }
                    oForeground = (VO.Color)__Usual.ToObject(aoColor[0]);
                }
            }
            else if (lEoF)
            {
                if (!Empty(aoSelectorForeground[5]))
                    oForeground = (VO.Color)__Usual.ToObject(aoSelectorForeground[5]);
                else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[0]))
                    oForeground = (VO.Color)__Usual.ToObject(aoColorSpec[0]);
            }
            else if (lDeleted)
            {
                if (!Empty(aoSelectorForeground[4]))
                    oForeground = (VO.Color)__Usual.ToObject(aoSelectorForeground[4]);
                else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[0]))
                    oForeground = (VO.Color)__Usual.ToObject(aoColorSpec[0]);
                else if (oDeletedForeground != null)
                    oForeground = oDeletedForeground;
            }
            if (Empty(oForeground))
            {
                if (lSelected)
                {
                    if ((iFlags & 4u) == 0 | lFocus)
                    {
                        if (lCurrent && !Empty(aoSelectorForeground[0]))
                            oForeground = (VO.Color)__Usual.ToObject(aoSelectorForeground[0]);
                        else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[2]))
                            oForeground = (VO.Color)__Usual.ToObject(aoColorSpec[2]);
                        else if (!Empty(aoSelectorForeground[2]))
                            oForeground = (VO.Color)__Usual.ToObject(aoSelectorForeground[2]);
                        else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[0]))
                            oForeground = (VO.Color)__Usual.ToObject(aoColorSpec[0]);
                    }
                    else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[4]))
                        oForeground = (VO.Color)__Usual.ToObject(aoColorSpec[4]);
                    else if (!Empty(aoSelectorForeground[3]))
                        oForeground = (VO.Color)__Usual.ToObject(aoSelectorForeground[3]);
                    else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[0]))
                        oForeground = (VO.Color)__Usual.ToObject(aoColorSpec[0]);
                }
                else if (lFocus && lCurrent && !Empty(aoSelectorForeground[0]))
                    oForeground = (VO.Color)__Usual.ToObject(aoSelectorForeground[0]);
                else if (!Empty(aoColorSpec) && !Empty(aoColorSpec[0]))
                    oForeground = (VO.Color)__Usual.ToObject(aoColorSpec[0]);
                if (Empty(oForeground))
                {
                    if (!Empty(oSelectorView) && !Empty(oSelectorView.Foreground))
                        oForeground = oSelectorView.Foreground;
                    else
                    {
                        // The window-text system color is cached in aoColor[2] on first use, in
                        // the same way as the disabled color.
                        if (Empty(aoColor[2]))
                        {
                            GetSysColor = VOWin32APILibrary.Functions.GetSysColor(COLOR_WINDOWTEXT);
                            aoColor[2] = new VO.Color((int)GetRValue(GetSysColor), (int)GetGValue(GetSysColor), (int)GetBValue(GetSysColor));
                        }
                        oForeground = (VO.Color)__Usual.ToObject(aoColor[2]);
                    }
                }
            }
            return oForeground;
        }

        /// <summary>
        /// Maps a point to a row number, or to 0 when bit value 1 of iFlags is clear, there are no
        /// rows, or the point is outside the selector column.
        /// </summary>
        public virtual unsafe __Usual GetSelectorToPoint(VO.Point oPoint)
        {
            __Usual uRowNo = 0;
            if ((iFlags & 1u) > 0 && __RowCount > 0)
            {
                _winRECT srcSelector;
                // The hit box spans the selector's width but the data area's height, so caption
                // clicks are excluded.
                SetRect(&srcSelector, srcSelectorArea.left, srcDataArea.top, srcSelectorArea.right, srcDataArea.bottom);
                if (Between(oPoint.X, srcSelector.left, srcSelector.right) && Between(oPoint.Y, srcSelector.top, srcSelector.bottom))
                {
                    uRowNo = uFirstRow;
                    while (uRowNo <= uLastRow)
                    {
                        // Each row covers top to top + height - 1, so neighboring rows never share
                        // a pixel. For example, with data top 30 and heights 20 and 22, Y = 55
                        // misses the band 30..49 and falls in 50..71, which gives the first row +
                        // 1.
                        if (Between(oPoint.Y, srcSelector.top, srcSelector.top + auRecord[(int)(uRowNo - uFirstRow + 1) - 1, 2] - 1))
                            break;
                        srcSelector.top = (int)(srcSelector.top + auRecord[(int)(uRowNo - uFirstRow + 1) - 1, 2]);
                        uRowNo = uRowNo + 1;
                    }
                    // If the loop runs past the last row without a hit, the result is clamped to
                    // uLastRow.
                    uRowNo = Min(uRowNo, uLastRow);
                }
            }
            return uRowNo;
        }

        /// <summary>
        /// Splits the title view's alignment into its horizontal and vertical parts. A zero part,
        /// or no title view at all, gets the defaults 3 and 768, and the parts are then combined
        /// again.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual int GetTitleAlignment([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
        {
            int intValue = 0, iVertical = 0;
            if (oTitleView != null)
            {
                intValue = welveDor.Functions.bGetHorizontalAlignment(oTitleView.Alignment);
                iVertical = welveDor.Functions.bGetVerticalAlignment(oTitleView.Alignment);
            }
            if (intValue == 0)
                intValue = 3;
            if (iVertical == 0)
                iVertical = 768;
            return welveDor.Functions.bCombineAlignment(intValue, iVertical);
        }

        /// <summary>
        /// uint.MaxValue means unset at each level: the title view is checked first, then the
        /// control-wide iAlphaBlendRatio, and 25 is the final default.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual uint GetTitleAlphaBlendRatio([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
        {
            uint intValue = uint.MaxValue;
            if (oTitleView != null)
                intValue = oTitleView.AlphaBlendRatio;
            if (intValue == uint.MaxValue)
            {
                if (iAlphaBlendRatio != uint.MaxValue)
                    intValue = iAlphaBlendRatio;
                else
                    intValue = 25u;
            }
            return intValue;
        }

        /// <summary>
        /// Returns the title view's brush, or null when there is no title view; the font,
        /// foreground and grid getters below follow the same pattern.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual object GetTitleBackground([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
        {
            VO.Brush oBackground = null;
            if (oTitleView != null)
                oBackground = oTitleView.Background;
            return oBackground;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual object GetTitleFont([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
        {
            VO.Font oFont = null;
            if (oTitleView != null)
                oFont = oTitleView.Font;
            return oFont;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual object GetTitleForeground([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
        {
            VO.Color oForeground = null;
            if (oTitleView != null)
                oForeground = oTitleView.Foreground;
            return oForeground;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual object GetTitleGrid([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
        {
            bGrid oGrid = null;
            if (oTitleView != null)
                oGrid = oTitleView.Grid;
            return oGrid;
        }

        /// <summary>
        /// The value 1 &lt;&lt; 31 means the options are unset, and a missing title view produces
        /// the same value; both cases become the default 3.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual uint GetTitleOptions([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
        {
            uint intValue = 0;
            if (oTitleView != null)
                intValue = oTitleView.Options;
            else
                intValue = 1u << 31;
            if (intValue == 1u << 31)
                intValue = 3u;
            return intValue;
        }
    }
}
