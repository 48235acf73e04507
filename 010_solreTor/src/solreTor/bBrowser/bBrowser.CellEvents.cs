/*
 * Computes column resize limits, row heights and column-area widths for the browser, and forwards
 * caption, cell, drag, group and tooltip actions to the command owner. CalculateColumnResizeRange
 * starts from a column's own min/max range and narrows it by the sibling columns in its group
 * column. When that group column has bit 1024 set, it recurses one level up instead.
 * CalculateRowHeight may move the server to another record to measure the variable-height columns,
 * and it restores the position before returning. Each event method tests one bit of
 * iCallbackMethods: when the bit is set it builds an event object and calls the owner's method of
 * the same name, and several methods otherwise send a message straight to the owner's window
 * handle.
 */
using System;
using XSharp;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

namespace solreTor.bBrowser
{
    public partial class bBrowser
    {
        /// <summary>Calculate desired minimum and maximum width for a column expressed as VO.Range</summary>
        /// <param name="args">oColumn: column object whose desired width range should be calculated. Can be either bBrowserColumn or bGroupColumn.
        /// oExcludeColumn: object of the column that should be excluded from calculating the width when columns are linked.</param>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "oColumn", "oExcludeColumn" })]
        public virtual __Usual CalculateColumnResizeRange(params __Usual[] args)
        {
            __Usual w, x;
            VO.Range y;
            int p;
            bGroupColumn oColumn;
            __Array aColumns;
            bBrowserColumn cb;
            VO.Range range;
            uint i;
            uint iCount;
            uint dwFixedWidth;
            int iWidthMin;
            int iWidthSubtract;
            int iWidthRemain;

            // args may be null or shorter than two, and missing positions default to NIL, so a
            // caller can pass only the column.
            p = args == null ? 0 : args.Length;
            if (p >= 1)
                w = args[0]; // First Column
            else
                w = __Usual._NIL;
            if (p >= 2)
                x = args[1]; // Exclude This Column
            else
                x = __Usual._NIL;

            // The range starts from the column's own late-bound GetMinMaxWidth result; a column
            // without a group column gets this range back unchanged.
            y = (VO.Range)__Usual.ToObject(__InternalSend(w, "GetMinMaxWidth"));
            oColumn = (bGroupColumn)__Usual.ToObject(IVarGet(__Usual.ToObject(w), "GroupColumn"));

            if (oColumn != null)
            {
                // When the group column's bit 1024 is clear, the range is bounded by the group's
                // current width. Otherwise the range comes from the recursive call below.
                if ((oColumn.Flags & 1024u) == 0u)
                {
                    dwFixedWidth = 0;
                    iWidthSubtract = 0;
                    iWidthMin = (int)y.Min;
                    // iWidthRemain starts as the group's total width and loses the minimum width
                    // of each sibling with bit 1024 set. iWidthSubtract sums the current widths of
                    // siblings with that bit clear.
                    iWidthRemain = (int)oColumn.Width;

                    // Only the group's columns selected by Globals._opendatacolumn are considered.
                    aColumns = (__Array)__Usual.ToObject(oColumn.GetColumnList((__Usual)Globals._opendatacolumn));
                    iCount = ALen(aColumns);
                    for (i = 1; i <= iCount; i++)
                    {
                        cb = (bBrowserColumn)__Usual.ToObject(aColumns[(int)i - 1]);
                        // Skips the column being measured and, when one is given, the excluded
                        // column; both tests use inexact usual comparison.
                        if (__Usual.__InexactNotEquals(new __Usual(cb), w) && (Empty(x) || __Usual.__InexactNotEquals(new __Usual(cb), x)))
                        {
                            if ((cb.Flags & 1024u) == 0u)
                            {
                                iWidthSubtract += (int)cb.Width;
                                ++dwFixedWidth;
                            }
                            else
                            {
                                range = (VO.Range)cb.GetMinMaxWidth();
                                iWidthRemain -= (int)range.Min;
                            }
                        }
                    }

                    if (y.Min < iWidthMin)
                        y.Min = iWidthMin;
                    // A Max of 0 counts as unbounded and is replaced by the remaining width.
                    // Example: group width 300, one sibling with bit 1024 set and minimum 40, one
                    // sibling with the bit clear and width 80, own Max 0: iWidthRemain is 260, Max
                    // becomes 260, then 260 - 80 = 180.
                    if (y.Max == 0 || y.Max > iWidthRemain)
                        y.Max = iWidthRemain;
                    if (iWidthSubtract > 0)
                    {
                        if (y.Max == 0)
                            y.Max = iWidthSubtract;
                        else
                            y.Max -= iWidthSubtract;
                    }
                }
                else
                {
                    // The group column becomes the measured column and the current column becomes
                    // the excluded one, so the group's range is narrowed by the siblings in its
                    // own parent group.
                    y = (VO.Range)__Usual.ToObject(CalculateColumnResizeRange(new __Usual(oColumn), w)); // Recursion
                }
            }
            return new __Usual(y);
        }

        /// <summary>
        /// Returns a row's pixel height, measured at the given record number or at the current one.
        /// Under the Clipper convention, a passed second argument receives the record number
        /// actually used.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "uRowNo", "uRecNo" })]
        public virtual __Usual CalculateRowHeight(params __Usual[] args)
        {
            int iHeight;
            __Usual uReturn;
            int p;
            __Usual w, x;
            int i, maxHeight, iNeededHeight, iGridHeight;
            int iDefaultGridHeight = 0;
            bGrid oGrid;
            __Usual uSaveRecordInfo = __Usual._NIL;

            p = args == null ? 0 : args.Length;
            if (p >= 1)
                w = args[0]; // Row
            else
                w = __Usual._NIL;
            if (p >= 2)
                x = args[1]; // RecNo
            else
                x = __Usual._NIL;

            try
            {
                // Without a server, with a server that is not in use, or with no variable-height
                // column, the row uses iRowHeight and the server is not touched.
                if ((object)oServer == null || !(bool)IVarGet((object)oServer, "Used") || !ExistRowsWithVariableHeight())
                {
                    iHeight = iRowHeight; // Fixed row height
                }
                else
                {
                    BeginSequence();

                    // With no record number given, the current one is used and the server stays
                    // put. Only a different record number triggers RecordSave and a Goto.
                    if (IsNil(x))
                    {
                        x = IVarGet((object)oServer, "RecNo"); // Current recno
                    }
                    else if (__Usual.__InexactNotEquals(IVarGet((object)oServer, "RecNo"), x))
                    {
                        uSaveRecordInfo = (__Usual)RecordSave();
                        __InternalSend(new __Usual(oServer), "Goto", x); // Get row with specific recno
                    }

                    // Sets the cap for any row. With iRowHeightMax 0 the cap is 80 percent of the
                    // data area height, so a 500-pixel area gives 400. Otherwise the cap is the
                    // smaller of the area height and iRowHeightMax. A negative area height yields
                    // 0.
                    if (iRowHeightMax == 0)
                    {
                        maxHeight = (int)Max((__Usual)0, (__Usual)((__Float)(srcDataArea.bottom - srcDataArea.top) * new __Float(0.8, 0, 1)));
                    }
                    else
                    {
                        maxHeight = (int)Max((__Usual)0, (__Usual)(srcDataArea.bottom - srcDataArea.top));
                        maxHeight = (int)Min((__Usual)maxHeight, (__Usual)iRowHeightMax);
                    }

                    // Calculate the height of the grid
                    if (oDataView != null && oDataView.Grid != null)
                    {
                        oGrid = oDataView.Grid;
                        if (oGrid.Style == 9999)
                            iGridHeight = oGrid.GetHeightOfStyle(1);
                        else
                            iGridHeight = oGrid.Height;
                        // Extra height for a column without its own grid: twice the data view
                        // grid's height plus its outer and inner top and bottom spacing. For
                        // example, height 1 with spacings 2, 2, 1 and 1 gives 8. The value stays 0
                        // when the data view has no grid, and grid Style 9999 takes its height
                        // from GetHeightOfStyle(1).
                        iDefaultGridHeight = (iGridHeight * 2) + oGrid.OuterSpace.Top + oGrid.OuterSpace.Bottom + oGrid.InnerSpace.Top + oGrid.InnerSpace.Bottom;
                    }

                    // The result is the largest capped needed height among the variable-height
                    // columns, and it is never less than iRowHeight.
                    iHeight = iRowHeight; // Minimum Height

                    for (i = 1; i <= iColumnVariableHeightCount; i++)
                    {
                        // Each value is measured at the server's current record, which is why the
                        // Goto above must come first.
                        iNeededHeight = (int)__InternalSend(aoColumnVariableHeight[i - 1], "CalculateHeightOfValue");

                        oGrid = (bGrid)__Usual.ToObject(IVarGet(__Usual.ToObject(aoColumnVariableHeight[i - 1]), "Grid"));
                        if (oGrid == null)
                        {
                            iNeededHeight += iDefaultGridHeight;
                        }
                        else
                        {
                            if (oGrid.Style == 9999)
                                iGridHeight = oGrid.GetHeightOfStyle(1);
                            else
                                iGridHeight = oGrid.Height;
                            iNeededHeight += (iGridHeight * 2) + oGrid.OuterSpace.Top + oGrid.OuterSpace.Bottom + oGrid.InnerSpace.Top + oGrid.InnerSpace.Bottom;
                        }

                        // The cap is applied after the grid allowance has been added.
                        iNeededHeight = (int)Min((__Usual)maxHeight, (__Usual)iNeededHeight);
                        if (iNeededHeight > iHeight)
                            iHeight = iNeededHeight;
                    }

                    // The server position is restored only when it was moved above.
                    if (!Empty(uSaveRecordInfo))
                        RecordRestore((__Array)__Usual.ToObject(uSaveRecordInfo));

                    EndSequence();
                }

                uReturn = (__Usual)iHeight;
            }
            finally
            {
                // This runs even if measuring throws, so a by-reference record-number argument
                // always gets the resolved value, including the current RecNo when NIL was passed.
                if (p >= 2)
                    args[1] = x; // RecNo
            }
            return uReturn;
        }

        /// <summary>
        /// Sums the widths of the open columns from iColumnFrom to iColumnTo, both 1-based and
        /// inclusive. A start outside 1..iColumnOpenCount gives 0, the end is clamped to the count,
        /// and an end before the start gives 0. For example, widths 50, 60 and 70 with range 2 to 9
        /// give 60 + 70 = 130.
        /// </summary>
        public virtual int CalculateWidthOfColumnArea(int iColumnFrom, int iColumnTo)
        {
            bBrowserColumn w;
            int iWidth = 0;
            int i;

            if (iColumnFrom > 0 && iColumnFrom <= iColumnOpenCount)
            {
                iColumnTo = (int)Min((__Usual)iColumnOpenCount, (__Usual)iColumnTo);
                for (i = iColumnFrom; i <= iColumnTo; i++)
                {
                    w = (bBrowserColumn)__Usual.ToObject(aoColumnOpen[i - 1]);
                    iWidth += (int)w.GetWidth(2147483648u);
                }
            }

            return iWidth;
        }

        /// <summary>
        /// Returns true only when callback bit 256 is set and the owner's CaptionClick returns
        /// logical true. Nothing is sent when the bit is clear, so false also covers an unhandled
        /// click.
        /// </summary>
        public virtual unsafe bool CaptionClick(object oColumn)
        {
            bool lOk = false;
            bColumnEvent oEvent;
            __Usual uReturn;

            if ((iCallbackMethods & 256u) != 0u)
            {
                // The event carries the owner's handle, message 273, a wParam packing ControlID in
                // the low word and the code in the high word, this control's handle, NIL and the
                // column.
                oEvent = new bColumnEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)(int)MAKEWPARAM((ushort)ControlID, (ushort)61446), (__Usual)((VO.Control)this).Handle(), __Usual._NIL, new __Usual(oColumn) });
                uReturn = __InternalSend(new __Usual(oCommandOwner), "CaptionClick", new __Usual(oEvent));
                if (IsLogic(uReturn) && (bool)uReturn)
                    lOk = true;
            }
            return lOk;
        }

        /// <summary>
        /// Works the same way as CaptionClick, using bit 512 and the owner's CaptionDoubleClick.
        /// </summary>
        public virtual unsafe bool CaptionDoubleClick(object oColumn)
        {
            bool lOk = false;
            bColumnEvent oEvent;
            __Usual uReturn;

            if ((iCallbackMethods & 512u) != 0u)
            {
                oEvent = new bColumnEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)(int)MAKEWPARAM((ushort)ControlID, (ushort)61449), (__Usual)((VO.Control)this).Handle(), __Usual._NIL, new __Usual(oColumn) });
                uReturn = __InternalSend(new __Usual(oCommandOwner), "CaptionDoubleClick", new __Usual(oEvent));
                if (IsLogic(uReturn) && (bool)uReturn)
                    lOk = true;
            }
            return lOk;
        }

        /// <summary>
        /// With bit 2 set, the owner's CellClick gets a plain VO.ControlEvent; otherwise the same
        /// message goes to the owner's window. Either way the result is true, and args is not read.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual unsafe bool CellClick(params __Usual[] args)
        {
            if ((iCallbackMethods & 2u) != 0u)
            {
                __InternalSend(new __Usual(oCommandOwner), "CellClick", new __Usual(new VO.ControlEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)MAKEWPARAM((ushort)ControlID, (ushort)61456), (__Usual)((VO.Control)this).Handle() })));
            }
            else
            {
                SendMessage((void*)__InternalSend(new __Usual(oCommandOwner), "Handle"), 273u, MAKEWPARAM((ushort)ControlID, (ushort)61456), ((VO.Control)this).Handle());
            }
            return true;
        }

        /// <summary>
        /// Mirrors CellClick, using bit 4, the owner's CellDoubleClick and its own code in the
        /// wParam high word.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual unsafe bool CellDoubleClick(params __Usual[] args)
        {
            if ((iCallbackMethods & 4u) != 0u)
            {
                __InternalSend(new __Usual(oCommandOwner), "CellDoubleClick", new __Usual(new VO.ControlEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)MAKEWPARAM((ushort)ControlID, (ushort)61442), (__Usual)((VO.Control)this).Handle() })));
            }
            else
            {
                SendMessage((void*)__InternalSend(new __Usual(oCommandOwner), "Handle"), 273u, MAKEWPARAM((ushort)ControlID, (ushort)61442), ((VO.Control)this).Handle());
            }
            return true;
        }

        /// <summary>
        /// The result defaults to true. With bit 32768 set, a logical return from the owner's
        /// CellDragDrop replaces it, while any other return keeps true. iMode and both drag handles
        /// follow a NIL slot in the event.
        /// </summary>
        public virtual unsafe bool CellDragDrop(int iMode, void* hDragOwner, void* hDragData)
        {
            bCellDragEvent oEvent;
            __Usual uReturn;
            bool lOk = true;

            if ((iCallbackMethods & 32768u) != 0u)
            {
                oEvent = new bCellDragEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)(int)MAKEWPARAM((ushort)ControlID, (ushort)61454), (__Usual)((VO.Control)this).Handle(), __Usual._NIL, (__Usual)iMode, (__Usual)hDragOwner, (__Usual)hDragData });
                uReturn = __InternalSend(new __Usual(oCommandOwner), "CellDragDrop", new __Usual(oEvent));
                if (IsLogic(uReturn))
                    lOk = (bool)uReturn;
            }
            return lOk;
        }

        /// <summary>
        /// The two paths read results differently. On the callback path a non-logical return counts
        /// as true. On the message path, any nonzero numeric result from SendMessage gives false,
        /// so the owner window can refuse by returning nonzero. The event also carries this
        /// browser, iOptions, the cell and both selection block ends.
        /// </summary>
        public virtual unsafe bool CellDragSelect(uint iOptions, __Usual oCell)
        {
            __Usual uReturn;
            bool lOk;
            bCellDragSelectEvent oEvent;

            if ((iCallbackMethods & 8388608u) != 0u)
            {
                oEvent = new bCellDragSelectEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)MAKEWPARAM((ushort)ControlID, (ushort)61462), (__Usual)((VO.Control)this).Handle(), new __Usual(this), (__Usual)iOptions, oCell, new __Usual(oSelectBlockFrom), new __Usual(oSelectBlockTo) });
                uReturn = __InternalSend(new __Usual(oCommandOwner), "CellDragSelect", new __Usual(oEvent));
                if (IsLogic(uReturn))
                    lOk = (bool)uReturn;
                else
                    lOk = true;
            }
            else
            {
                uReturn = (__Usual)SendMessage((void*)__InternalSend(new __Usual(oCommandOwner), "Handle"), 273u, MAKEWPARAM((ushort)ControlID, (ushort)61462), ((VO.Control)this).Handle());
                if (IsNumeric(uReturn) && __Usual.__InexactNotEquals(uReturn, (__Usual)0))
                    lOk = false;
                else
                    lOk = true;
            }
            return lOk;
        }

        /// <summary>
        /// The result starts as true. With bit 67108864 set, a logical return from the owner's
        /// CellGroupClick decides it; otherwise the message is sent to the owner's window and true
        /// is returned.
        /// </summary>
        public virtual unsafe bool CellGroupClick(bCellGroupItem ocgiItem)
        {
            bool lOk = true;
            bCellGroupEvent oEvent;
            int w;
            __Usual uReturn;

            if ((iCallbackMethods & 67108864u) != 0u)
            {
                oEvent = new bCellGroupEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)(int)MAKEWPARAM((ushort)ControlID, (ushort)61465), (__Usual)((VO.Control)this).Handle(), new __Usual(this), new __Usual(ocgiItem) });
                uReturn = __InternalSend(new __Usual(oCommandOwner), "CellGroupClick", new __Usual(oEvent));
                if (IsLogic(uReturn))
                    lOk = (bool)uReturn;
            }
            else
            {
                w = SendMessage((void*)__InternalSend(new __Usual(oCommandOwner), "Handle"), 273u, MAKEWPARAM((ushort)ControlID, (ushort)61465), ((VO.Control)this).Handle());
                if (w == 0)
                    lOk = true;
            }

            return lOk;
        }

        /// <summary>
        /// Mirrors CellGroupClick, using bit 134217728 and the owner's CellGroupDoubleClick.
        /// </summary>
        public virtual unsafe bool CellGroupDoubleClick(bCellGroupItem ocgiItem)
        {
            bool lOk = true;
            bCellGroupEvent oEvent;
            int w;
            __Usual uReturn;

            if ((iCallbackMethods & 134217728u) != 0u)
            {
                oEvent = new bCellGroupEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)(int)MAKEWPARAM((ushort)ControlID, (ushort)61466), (__Usual)((VO.Control)this).Handle(), new __Usual(this), new __Usual(ocgiItem) });
                uReturn = __InternalSend(new __Usual(oCommandOwner), "CellGroupDoubleClick", new __Usual(oEvent));
                if (IsLogic(uReturn))
                    lOk = (bool)uReturn;
            }
            else
            {
                w = SendMessage((void*)__InternalSend(new __Usual(oCommandOwner), "Handle"), 273u, MAKEWPARAM((ushort)ControlID, (ushort)61466), ((VO.Control)this).Handle());
                if (w == 0)
                    lOk = true;
            }

            return lOk;
        }

        /// <summary>
        /// Always returns true, and args is not read.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual unsafe bool CellSelect(params __Usual[] args)
        {
            bCell oCell;
            uint dwOptions;

            if ((iCallbackMethods & 1u) != 0u)
            {
                // With no block end set, the current cell is reported with option 1; otherwise the
                // block's end cell is reported with option 2.
                if (Empty((object)oSelectBlockTo)) // No block selected
                {
                    dwOptions = 1u;
                    oCell = new bCell(new __Usual[] { (__Usual)iCurrentColumn, uCurrentRow, uCurrentRecNo });
                }
                else
                {
                    dwOptions = 2u;
                    oCell = new bCell(new __Usual[] { (__Usual)oSelectBlockTo.Column, oSelectBlockTo.Row, oSelectBlockTo.RecNo });
                }
                // Bit 16777216 of iProcessFlags adds option 32 in either case.
                if ((iProcessFlags & 16777216u) >= 16777216u)
                    dwOptions = dwOptions | 32u;
                __InternalSend(new __Usual(oCommandOwner), "CellSelect", new __Usual(new bCellSelectEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)MAKEWPARAM((ushort)ControlID, (ushort)61441), (__Usual)((VO.Control)this).Handle(), new __Usual(this), (__Usual)dwOptions, new __Usual(oCell), new __Usual(oSelectBlockFrom), new __Usual(oSelectBlockTo) })));
            }
            else
            {
                SendMessage((void*)__InternalSend(new __Usual(oCommandOwner), "Handle"), 273u, MAKEWPARAM((ushort)ControlID, (ushort)61441), ((VO.Control)this).Handle());
            }
            return true;
        }

        /// <summary>
        /// The incoming text goes to the owner inside the event. When the owner returns true or a
        /// non-logical value, the event's ToolTipText, which the owner may have changed, replaces
        /// cToolTipText. A logical false keeps the text as it was passed and returns false. With
        /// bit 16 clear, the text is untouched and true is returned.
        /// </summary>
        public virtual unsafe bool CellToolTip(__Symbol symArea, bBrowserColumn oColumn, bRecordGroupLevel oRecordGroupLevel, bCell oCell, VO.Point oPosition, ref string cToolTipText)
        {
            bool lOk = true;
            bCellToolTipEvent oEvent;
            __Usual uReturn;

            if ((iCallbackMethods & 16u) != 0u)
            {
                oEvent = new bCellToolTipEvent(new __Usual[] { __InternalSend(new __Usual(oCommandOwner), "Handle"), (__Usual)273, (__Usual)(int)MAKEWPARAM((ushort)ControlID, (ushort)61455), (__Usual)((VO.Control)this).Handle(), __Usual._NIL, (__Usual)symArea, new __Usual(oCell), new __Usual(oPosition), (__Usual)cToolTipText, new __Usual(oColumn), new __Usual(oRecordGroupLevel) });
                uReturn = __InternalSend(new __Usual(oCommandOwner), "CellToolTip", new __Usual(oEvent));
                if (IsLogic(uReturn))
                    lOk = (bool)uReturn;
                if (lOk)
                    cToolTipText = oEvent.ToolTipText;
            }
            return lOk;
        }
    }
}
