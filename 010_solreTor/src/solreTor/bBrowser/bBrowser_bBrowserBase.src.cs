/*
 * Provides record navigation, selection tests and column width fitting for a browser control bound
 * to the data server held in oServer. Navigation sends late-bound messages ("GoBottom", "GoTo",
 * "Skip") to that server and, when record groups exist, reads the current record's item in
 * oRecordGroup. It climbs the item's parents until one has an open parent, then uses the linked
 * flag of that level's options to choose a child or parent Goto. The selection tests scan rows of
 * an aiSelect array, matching by record number in SINGLE mode and by row range otherwise. Column
 * resizing spreads a pixel offset over the columns until it is used up, and the auto-width column
 * is sized to fill what is left of srcDataArea.
 */
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
    public partial class bBrowser : CustomControl
    {
        /// <summary>
        /// Passed to oRecordGroup.Eval to get a fallback item when the current record number has no
        /// item in the group item list.
        /// </summary>
        private const uint LEVEL_PARENT_RECORD = 0xF0000000u;
        /// <summary>
        /// Bit tested in a record group level's Options; when set, navigation targets child records
        /// of that level instead of parent records.
        /// </summary>
        private const uint RG_LEVEL_LINKED = 64u;
        /// <summary>
        /// Goto types for oRecordGroup.Goto: the plain pair is used by bottom and backward moves,
        /// and the SKIP pair (8 and 16) only by forward skipping over a closed group.
        /// </summary>
        private const uint GOTO_TYPE_PARENT = 1u;
        private const uint GOTO_TYPE_CHILD = 2u;
        private const uint GOTO_TYPE_PARENT_SKIP = 8u;
        private const uint GOTO_TYPE_CHILD_SKIP = 16u;
        /// <summary>
        /// Second argument to each column's SetWidth call while resizing columns.
        /// </summary>
        private const uint BC_ADJUST_RECALCULATE = 2u;

        /// <summary>
        /// Navigates to the bottom or last record.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual __GoBottom(params __Usual[] args)
        {
            __Usual uReccount;
            bRecordGroupItem uRecordgroupItem = null;
            bool lOk;
            bRecordGroupLevel iLevelNumber;

            // Both branches first move the server to its last record; the grouped branch then
            // repositions inside the group structure.
            if (!ExistRecordGroups())
            {
                lOk = (bool)Send(new __Usual(oServer), "GoBottom");
            }
            else
            {
                lOk = (bool)Send(new __Usual(oServer), "GoBottom");
                // A record number above zero that differs from uEoFRecNo is treated as a real
                // record; otherwise no group repositioning is done.
                uReccount = IVarGet(oServer, "RecNo");
                // If not EOF()
                if (uReccount > 0 && __Usual.__InexactNotEquals(uReccount, uEoFRecNo))
                {
                    // Determine if this is a recordgroupitem
                    uRecordgroupItem = oRecordGroup.ItemList.ItemFromRecNo(uReccount, 1u);

                    // If not, it is a partially filled record
                    if (Empty(new __Usual(uRecordgroupItem)))
                    {
                        // Find the first RecordGroupItem
                        uRecordgroupItem = oRecordGroup.Eval(LEVEL_PARENT_RECORD);
                    }

                    // Find the lowest group level of the parent records. In other words,
                    // find the bottom level, open group of the record(s)
                    if (!Empty(new __Usual(uRecordgroupItem)) && !uRecordgroupItem.IsParentOpen(true))
                    {
                        // Climbs to the first ancestor whose parent is open, which is the lowest
                        // visible group level that contains the record.
                        do
                        {
                            uRecordgroupItem = (bRecordGroupItem)uRecordgroupItem.Parent;
                        } while (!uRecordgroupItem.IsParentOpen(true));

                        // The level comes from the item itself or, when its Level is empty, from
                        // its parent's Level.
                        if (!Empty(new __Usual(uRecordgroupItem.Level)))
                        {
                            iLevelNumber = uRecordgroupItem.Level;
                        }
                        else
                        {
                            iLevelNumber = (bRecordGroupLevel)__Usual.ToObject(IVarGet(uRecordgroupItem.Parent, "Level"));
                        }

                        // A linked level sends the pointer to the last child record; an unlinked
                        // one sends it to the last parent record at that level number.
                        if ((iLevelNumber.Options & RG_LEVEL_LINKED) != 0)
                        {
                            // Last child record of the last parent record
                            uRecordgroupItem = (bRecordGroupItem)__Usual.ToObject(oRecordGroup.Goto(GOTO_TYPE_CHILD, uReccount, uRecordgroupItem.LevelNo));
                        }
                        else
                        {
                            // Last parent record of the last parent record
                            uRecordgroupItem = (bRecordGroupItem)__Usual.ToObject(oRecordGroup.Goto(GOTO_TYPE_PARENT, uReccount, uRecordgroupItem.LevelNo));
                        }
                    }
                }
            }

            // The result reports only the server's GoBottom call; the later Goto repositioning
            // does not change it.
            return lOk;
        }

        /// <summary>
        /// Moves the record pointer to the record number specified.
        /// </summary>
        [ClipperCallingConvention(new string[] { "uRecNo", "iOptions" })]
        public virtual __Usual GoToRecord(params __Usual[] args)
        {
            int iArgCount = args == null ? 0 : args.Length;
            __Usual uRecNo = iArgCount < 1 ? __Usual._NIL : args[0];
            __Usual iOptions = iArgCount < 2 ? __Usual._NIL : args[1];
            bool lOk;

            // A missing iOptions becomes 0; the value is not used further in this method.
            if (IsNil(iOptions))
            {
                iOptions = 0;
            }

            // With or without record groups, GoTo is sent to the server with uRecNo and its
            // logical result is returned.
            if (!ExistRecordGroups())
            {
                lOk = (bool)Send(new __Usual(oServer), "GoTo", uRecNo);
            }
            else
            {
                lOk = (bool)Send(new __Usual(oServer), "GoTo", uRecNo);
            }

            return lOk;
        }

        /// <summary>
        /// Determines whether the specified cell is a selected browse cell.
        /// </summary>
        public virtual bool __IsCellSelected(int iColumn, __Usual uRowNo, __Usual uRecNo, __Symbol symSelectionBlockMode, __Array aiSelect, int iSelectCount)
        {
            // Each aiSelect row holds the first row number at index 0, the record number at index
            // 1, the last row number at index 2 and, at index 5, an array of column numbers. Only
            // the first iSelectCount rows are checked.
            bool lSelected = false;
            int iSelectIndex = 0, iRow, iSelectColumns, iItem;

            // SINGLE mode matches a row by record number; every other mode matches when uRowNo
            // lies in the inclusive range from index 0 to index 2. The first matching row wins and
            // iSelectIndex keeps its 1-based position.
            if (symSelectionBlockMode == new __Symbol("SINGLE"))
            {
                for (iRow = 1; iRow <= iSelectCount; iRow++)
                {
                    if (__Usual.__InexactEquals(aiSelect[iRow - 1, 1], uRecNo))
                    {
                        iSelectIndex = iRow;
                        break;
                    }
                }
            }
            else
            {
                for (iRow = 1; iRow <= iSelectCount; iRow++)
                {
                    if (uRowNo >= aiSelect[iRow - 1, 0] && uRowNo <= aiSelect[iRow - 1, 2])
                    {
                        iSelectIndex = iRow;
                        break;
                    }
                }
            }

            // Zero means no row matched, so the cell is unselected.
            if (iSelectIndex > 0)
            {
                // determine if there are only specific columns selected
                iSelectColumns = (int)ALen((__Array)__Usual.ToObject(aiSelect[iSelectIndex - 1, 5]));
                // An empty column list selects the whole row. Column 0 is then selected without
                // asking IsCellSelectable, and other columns still need IsCellSelectable to agree.
                if (iSelectColumns == 0)
                {
                    if (iColumn == 0)
                    {
                        lSelected = true;
                    }
                    else
                    {
                        lSelected = IsCellSelectable(iColumn, uRowNo, uRecNo);
                    }
                }
                else
                {
                    // Otherwise the column must appear in the list. For example, with a column
                    // list {2,4}, column 4 is tested with IsCellSelectable and column 3 stays
                    // unselected.
                    for (iItem = 1; iItem <= iSelectColumns; iItem++)
                    {
                        if (__Usual.__InexactEquals(aiSelect[new int[] { iSelectIndex - 1, 5, iItem - 1 }], iColumn))
                        {
                            lSelected = IsCellSelectable(iColumn, uRowNo, uRecNo);
                            break;
                        }
                    }
                }
            }

            return lSelected;
        }

        /// <summary>
        /// Determines whether the specified row is a selected browse row.
        /// </summary>
        public virtual bool __IsRowSelected(__Usual uRowNo, __Usual uRecNo, __Symbol symSelectionBlockMode, __Array aiSelect, int iSelectCount)
        {
            // Uses the same row matching as __IsCellSelected but ignores columns, so a row counts
            // as selected as soon as one selection row matches.
            bool lSelected = false;
            int iRow;

            // SINGLE mode compares index 1 with uRecNo; other modes test uRowNo against the
            // inclusive range at indexes 0 and 2.
            if (symSelectionBlockMode == new __Symbol("SINGLE"))
            {
                for (iRow = 1; iRow <= iSelectCount; iRow++)
                {
                    if (__Usual.__InexactEquals(aiSelect[iRow - 1, 1], uRecNo))
                    {
                        lSelected = true;
                        break;
                    }
                }
            }
            else
            {
                for (iRow = 1; iRow <= iSelectCount; iRow++)
                {
                    if (uRowNo >= aiSelect[iRow - 1, 0] && uRowNo <= aiSelect[iRow - 1, 2])
                    {
                        lSelected = true;
                        break;
                    }
                }
            }

            return lSelected;
        }

        /// <summary>
        /// Resizes each column by the number of pixels specified in iOffsetTotal.
        /// If iOffsetTotal is positive, the columns will be enlarged. If
        /// iOffsetTotal is negative, the columns will be reduced.
        /// </summary>
        public virtual int __ResizeColumns(int iOffsetTotal, __Array aoColumn)
        {
            // The result is the sum of width changes actually applied, which can be smaller in
            // magnitude than iOffsetTotal when columns reach their limits.
            object oColumn;
            int iWidthMin, iWidthNew, iWidthDiff, iColumn, iReturn = 0;

            // Make copy of array to not disturb the array we get as parameter
            aoColumn = AClone(aoColumn);

            // Each pass shares the remaining offset among the columns still in the list and stops
            // once the offset is used up or no column can change.
            while (iOffsetTotal != 0 && ALen(aoColumn) != 0)
            {
                // Integer division truncates toward zero, so -10 over 3 columns gives -3. When the
                // offset is smaller than the column count, the whole remaining offset is offered
                // to each column in turn.
                iWidthMin = iOffsetTotal / (int)ALen(aoColumn);
                if (iWidthMin == 0)
                {
                    iWidthMin = iOffsetTotal;
                }

                // Columns are processed from last to first, which keeps the lower indexes valid
                // when a column is deleted. For example, +10 over 3 unclamped columns gives +3,
                // +3, +3 in the first pass and +1 to the last column in the second pass, returning
                // 10.
                for (iColumn = (int)ALen(aoColumn); iColumn >= 1 && iOffsetTotal != 0; iColumn--)
                {
                    oColumn = __Usual.ToObject(aoColumn[iColumn - 1]);

                    // Compute new width
                    iWidthNew = (int)IVarGet(oColumn, "Width") + iWidthMin;
                    // Check width
                    iWidthNew = (int)Send(new __Usual(oColumn), "AdjustWidth", iWidthNew);
                    // Holds the width before the change, so later lines can measure what SetWidth
                    // really applied.
                    iWidthDiff = (int)IVarGet(oColumn, "Width");
                    // AdjustWidth may clamp the requested width; when the clamped value equals the
                    // current width, nothing is sent.
                    if (iWidthDiff != iWidthNew)
                    {
                        // Apply new width
                        if ((bool)Send(new __Usual(oColumn), "SetWidth", (uint)iWidthNew, BC_ADJUST_RECALCULATE))
                        {
                            // Compute real difference of column width change
                            iWidthMin = iWidthNew - iWidthDiff;

                            // Substract width unit from total offset
                            iOffsetTotal = iOffsetTotal - iWidthMin;

                            // The next column in the same pass is offered this actual change, not
                            // the original share.
                            iReturn += iWidthMin;
                        }
                    }

                    // Drop a column whose width cannot change any further
                    if ((int)IVarGet(oColumn, "Width") == iWidthDiff)
                    {
                        // Removes the column and shrinks the working copy by one, so the next pass
                        // divides by fewer columns. The caller's array is not touched because of
                        // the earlier AClone.
                        ADel(aoColumn, (uint)iColumn);
                        ASize(aoColumn, ALen(aoColumn) - 1u);
                    }
                }
            }

            return iReturn;
        }

        /// <summary>
        /// Move the record pointer forward or backward.
        /// </summary>
        [ClipperCallingConvention(new string[] { "uRecCount" })]
        public virtual __Usual __Skip(params __Usual[] args)
        {
            // uRecCount defaults to 1. Negative values move backward and 0 sends a plain Skip(0)
            // to the server.
            int iArgCount = args == null ? 0 : args.Length;
            __Usual uRecCount = iArgCount < 1 ? __Usual._NIL : args[0];
            bool lOk = false;
            __Usual uRecNo;
            __Usual uPrevReccount, uPrevRecNo;
            bRecordGroupItem uRgi, uParentRgi, uLoopReccount;
            bRecordGroupLevel levelLoop;

            if (IsNil(uRecCount))
            {
                uRecCount = 1;
            }

            // For SQL servers the count is clamped to the known range first. For example, RecNo
            // 95, uBottomRecNo 100 and a count of 10 becomes 5; RecNo 3, uTopRecNo 1 and a count
            // of -5 becomes -2.
            if (symServerType == new __Symbol("SQL"))
            {
                uRecNo = IVarGet(oServer, "RecNo");

                if (uRecCount > 0 && uRecNo + uRecCount > uBottomRecNo)
                {
                    // Too much skipping, go to bottom
                    uRecCount = Max(0, uBottomRecNo - uRecNo);
                }
                else if (uRecCount < 0 && uRecNo + uRecCount < uTopRecNo)
                {
                    uRecCount = uTopRecNo - uRecNo;
                }
            }

            // Without record groups, or for a zero count, the server skips directly and its result
            // is returned.
            if (!ExistRecordGroups() || __Usual.__InexactEquals(uRecCount, 0))
            {
                lOk = (bool)Send(new __Usual(oServer), "Skip", uRecCount);
            }
            else if (uRecCount < 0)
            {
                // Going backwards
                lOk = true;
                // The backward branch moves one server record at a time and counts visible steps
                // down from this positive copy of the count.
                uPrevReccount = Abs(uRecCount); // A positive value that is easier to work with
                uRecNo = IVarGet(oServer, "RecNo");

                while (uPrevReccount > 0 && uRecNo > 0)
                {
                    lOk = (bool)Send(new __Usual(oServer), "Skip", -1);
                    uPrevRecNo = uRecNo;
                    uRecNo = IVarGet(oServer, "RecNo");
                    // An unchanged record number (already at the top) or record 0 ends the loop
                    // early.
                    if (__Usual.__InexactEquals(uPrevRecNo, uRecNo) || __Usual.__InexactEquals(uRecNo, 0))
                    {
                        break;
                    }

                    uRgi = oRecordGroup.ItemList.ItemFromRecNo(uRecNo, 1u);

                    // If not, it is a partially filled record
                    if (Empty(new __Usual(uRgi)))
                    {
                        // Find the first RecordGroupItem
                        uRgi = oRecordGroup.Eval(LEVEL_PARENT_RECORD);
                    }

                    // Try to find the RecordGroupItem that governs the overall record set of parent and children
                    if (Empty(new __Usual(uRgi)) || uRgi.IsParentOpen(true))
                    {
                        // A child record itself
                        uPrevReccount = uPrevReccount - 1;
                    }
                    else
                    {
                        // see if this RecordGroupItem beyond the Top Recordgroup Level
                        uParentRgi = (bRecordGroupItem)uRgi.Parent;
                        // The record is inside a closed group, so the loop climbs to the lowest
                        // ancestor whose parent is open.
                        while (!uParentRgi.IsParentOpen(true))
                        {
                            uParentRgi = (bRecordGroupItem)uParentRgi.Parent;
                        }

                        if (!Empty(new __Usual(uParentRgi.Level)))
                        {
                            levelLoop = uParentRgi.Level;
                        }
                        else
                        {
                            levelLoop = (bRecordGroupLevel)__Usual.ToObject(IVarGet(uParentRgi.Parent, "Level"));
                        }

                        // Repositions to a child or parent record at that ancestor's level and
                        // counts the whole closed group as one step. RecNo is then read again
                        // because Goto moves the server pointer.
                        if ((levelLoop.Options & RG_LEVEL_LINKED) != 0) // Top Link Level
                        {
                            // Goto the first child record at this level
                            uRgi = (bRecordGroupItem)__Usual.ToObject(oRecordGroup.Goto(GOTO_TYPE_CHILD, uRecNo, uParentRgi.LevelNo));
                        }
                        else
                        {
                            // Goto the first parent record at this level
                            uRgi = (bRecordGroupItem)__Usual.ToObject(oRecordGroup.Goto(GOTO_TYPE_PARENT, uRecNo, uParentRgi.LevelNo));
                        }

                        uRecNo = IVarGet(oServer, "RecNo");
                        uPrevReccount = uPrevReccount - 1;
                    }
                }
            }
            else if (uRecCount > 0)
            {
                // lOk starts true and is replaced by each Skip(1) result, so it reports the last
                // server skip.
                lOk = true;
                uPrevReccount = uRecCount;
                uRecNo = IVarGet(oServer, "RecNo");
                // Forward skipping starts only from a real record, meaning neither 0 nor
                // uEoFRecNo.
                if (uRecNo > 0 && __Usual.__InexactNotEquals(uRecNo, uEoFRecNo))
                {
                    uLoopReccount = oRecordGroup.ItemList.ItemFromRecNo(uRecNo, 1u);

                    // If not, it is a partially filled record
                    if (Empty(new __Usual(uLoopReccount)))
                    {
                        // Find the first RecordGroupItem
                        uLoopReccount = oRecordGroup.Eval(LEVEL_PARENT_RECORD);
                    }

                    // The loop ends when the count is used up, no group item can be found, or the
                    // pointer reaches 0 or uEoFRecNo.
                    while (uPrevReccount > 0 && !Empty(new __Usual(uLoopReccount)) && uRecNo > 0 && __Usual.__InexactNotEquals(uRecNo, uEoFRecNo))
                    {
                        // A record whose parent is closed is jumped over with the SKIP Goto
                        // variants, and the jump counts as one step.
                        if (!uLoopReccount.IsParentOpen(true))
                        {
                            uParentRgi = (bRecordGroupItem)uLoopReccount.Parent;
                            while (!uParentRgi.IsParentOpen(true))
                            {
                                uParentRgi = (bRecordGroupItem)uParentRgi.Parent;
                            }

                            if (!Empty(new __Usual(uParentRgi.Level)))
                            {
                                levelLoop = uParentRgi.Level;
                            }
                            else
                            {
                                levelLoop = (bRecordGroupLevel)__Usual.ToObject(IVarGet(uParentRgi.Parent, "Level"));
                            }

                            if ((levelLoop.Options & RG_LEVEL_LINKED) != 0) // Top Link Level
                            {
                                // Goto the first child record at this level
                                uLoopReccount = (bRecordGroupItem)__Usual.ToObject(oRecordGroup.Goto(GOTO_TYPE_CHILD_SKIP, uRecNo, uParentRgi.LevelNo));
                            }
                            else
                            {
                                // Goto the first parent record at this level
                                uLoopReccount = (bRecordGroupItem)__Usual.ToObject(oRecordGroup.Goto(GOTO_TYPE_PARENT_SKIP, uRecNo, uParentRgi.LevelNo));
                            }

                            uRecNo = IVarGet(oServer, "RecNo");
                            uPrevReccount = uPrevReccount - 1;
                        }
                        else
                        {
                            // Inside an open group the server advances one physical record.
                            lOk = (bool)Send(new __Usual(oServer), "Skip", 1);
                            uRecNo = IVarGet(oServer, "RecNo");

                            if (uRecNo > 0 && __Usual.__InexactNotEquals(uRecNo, uEoFRecNo))
                            {
                                uLoopReccount = oRecordGroup.ItemList.ItemFromRecNo(uRecNo, 1u);

                                // If not, it is a partially filled record
                                if (Empty(new __Usual(uLoopReccount)))
                                {
                                    // Find the first RecordGroupItem
                                    uLoopReccount = oRecordGroup.Eval(LEVEL_PARENT_RECORD);
                                }

                                // The new record counts as a step when it has no item or its
                                // parent is open.
                                if (Empty(new __Usual(uLoopReccount)) || uLoopReccount.IsParentOpen(true))
                                {
                                    uPrevReccount = uPrevReccount - 1;
                                }
                                else
                                {
                                    if (!Empty(new __Usual(uLoopReccount.Level)))
                                    {
                                        levelLoop = uLoopReccount.Level;
                                    }
                                    else
                                    {
                                        levelLoop = (bRecordGroupLevel)__Usual.ToObject(IVarGet(uLoopReccount.Parent, "Level"));
                                    }

                                    // A record under a closed parent counts only when its own
                                    // level is linked. Otherwise no step is counted, and the next
                                    // pass jumps over the closed group.
                                    if ((levelLoop.Options & RG_LEVEL_LINKED) != 0) // Top Link Level
                                    {
                                        uPrevReccount = uPrevReccount - 1;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return lOk;
        }

        /// <summary>
        /// Detaches the browser from its data server.
        /// </summary>
        public override Control __Unlink(__Usual oDataServer)
        {
            // Detaching works by calling Use with null, and only when a server is attached. The
            // oDataServer argument is not used.
            if (oServer != null)
            {
                this.Use(new __Usual((object)null));
            }

            return this;
        }

        /// <summary>
        /// Adds a column to the browser if it is not already part of it.
        /// </summary>
        public virtual bool AddColumn(object oColumn)
        {
            bool lOk = false;

            // GetColumn returning NIL means the column is not yet known, so duplicates are
            // rejected and false is returned.
            if (IsNil(GetColumn(new __Usual(oColumn))))
            {
                // The column is appended to aoColumn and counted in iColumnCount; aoColumnOpen is
                // not changed here.
                AAdd(aoColumn, new __Usual(oColumn));
                iColumnCount = iColumnCount + 1;
                lOk = true;
            }

            return lOk;
        }

        /// <summary>
        /// Fits the width of the auto width column to the remaining data area.
        /// </summary>
        [ClipperCallingConvention(new string[] { "lRecalculate", "lRedraw" })]
        public virtual __Usual AdjustAutoWidthColumn(params __Usual[] args)
        {
            int iArgCount = args == null ? 0 : args.Length;
            __Usual lRecalculate = iArgCount < 1 ? __Usual._NIL : args[0];
            __Usual lRedraw = iArgCount < 2 ? __Usual._NIL : args[1];
            bool lOk = false;
            bBrowserColumn oAutoColumn, oColumn;
            int iColumn, iWidth, iWidthOthers;

            // A call made while another is still running returns false at once, so nested calls do
            // nothing. The flag is set only after this check and is cleared before the single
            // normal return.
            if (lInAdjustAutoWidthColumn)
            {
                return false;
            }

            lInAdjustAutoWidthColumn = true;

            oAutoColumn = (bBrowserColumn)__Usual.ToObject(GetAutoWidthColumn());
            if (oAutoColumn != null)
            {
                iWidthOthers = 0;
                // Sums the widths of all open columns except the auto-width column. The grid size
                // of any column that has a GroupColumn is also added, including the auto-width
                // column itself.
                for (iColumn = 1; iColumn <= iColumnOpenCount; iColumn++)
                {
                    oColumn = (bBrowserColumn)__Usual.ToObject(aoColumnOpen[iColumn - 1]);
                    if (oColumn != oAutoColumn)
                    {
                        iWidthOthers = iWidthOthers + (int)oColumn.Width;
                    }
                    if (oColumn.GroupColumn != null)
                    {
                        iWidthOthers = iWidthOthers + oColumn.GetGridSize(new __Symbol("DATA"), 2147484416u);
                    }
                }

                // The auto-width column gets whatever the data area leaves. For example, left 0,
                // right 800 and other columns totalling 650 give 150 before AdjustWidth applies
                // its limits.
                iWidth = srcDataArea.right - srcDataArea.left - iWidthOthers;
                // When the other columns already fill the area, nothing is changed and the result
                // is false.
                if (iWidth > 0)
                {
                    iWidth = oAutoColumn.AdjustWidth(iWidth);
                    if (iWidth != (int)oAutoColumn.Width)
                    {
                        oAutoColumn.Width = (uint)iWidth;

                        // Recalculate and redraw both default to true when their arguments are
                        // NIL.
                        if (IsNil(lRecalculate) || (bool)lRecalculate)
                        {
                            Recalculate();
                        }

                        if (IsNil(lRedraw) || (bool)lRedraw)
                        {
                            // The redraw starts from the auto-width column's open position and is
                            // skipped when that column is not open.
                            iColumn = GetOpenColumnNo(new __Usual(oAutoColumn));
                            if (iColumn > 0)
                            {
                                this.Redraw(new __Symbol("FROMCOLUMN"), __Usual._NIL, iColumn);
                            }
                        }

                        // True is returned only when the auto-width column's width actually
                        // changed.
                        lOk = true;
                    }
                }
            }

            lInAdjustAutoWidthColumn = false;

            return lOk;
        }
    }
}
