/*
 * Reacts to navigation notifications from the data server and opens hidden columns in the browser.
 * NotifyGoBottom and NotifyGoTop follow the same path: they expand any collapsed record group that
 * hides the current record, bring the display cache and redraw up to date, then settle the current
 * column, selection and current row. OpenColumn inserts one column or an array of columns into
 * aoColumnOpen at a chosen position. It then recomputes the current column, frozen area, visible
 * range, cache, scroll values and redraw extent. All three methods share the browser's process
 * flags, the auRecord cache and the current cell fields.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static solreTor.bBrowser.Globals;

namespace solreTor.bBrowser
{
    public unsafe partial class bBrowser : VO.CustomControl
    {
        /// <summary>
        /// The declared parameters are never read from args; only the server's current RecNo drives
        /// this method.
        /// </summary>
        [ClipperCallingConvention(new string[] { "iNotifyName", "uDescription" })]
        public virtual __Usual NotifyGoBottom(params __Usual[] args)
        {
            bRecordGroupItem oItem;
            bRecordGroupItem oCollapsedParent;
            bRecordGroupItem oParent;
            __Usual uRowNumber;
            int iVisiblePos;
            int iColumn;
            uint dwProcessFlags;
            bCell oCell;
            bool lHasVisibleGroupHeaders = false;
            int iVisibleGroupHeaderCount = 0;

            // Everything up to EndSequence runs between this pair; the scroll range update below
            // is deliberately done after EndSequence.
            BeginSequence();

            // RecNo is read once and reused for group lookup, visible position, selection and the
            // current row.
            __Usual uRecNo = IVarGet((object)oServer, "RecNo");

            if (ExistRecordGroups())
            {
                lHasVisibleGroupHeaders = ExistRecordGroupHeaders();

                if (lHasVisibleGroupHeaders)
                {
                    // The header count is snapshotted here so the same count can be compared again
                    // after the redraw.
                    iVisibleGroupHeaderCount = oRecordGroup.GroupHeaderCount;
                }

                // If no group item matches the current record, the item returned by
                // oRecordGroup.Eval is used instead.
                oItem = oRecordGroup.ItemList.ItemFromRecNo(uRecNo, 1u);
                if (Empty((object)oItem))
                {
                    oItem = oRecordGroup.Eval(0xF0000000u);
                }

                // Group expansion is skipped entirely while bit 8192 of iProcessState is set.
                if ((iProcessState & 8192u) == 0u)
                {
                    // Expansion is only needed when the item sits under a parent and
                    // IsParentOpen(true) reports it as not open.
                    if (!Empty((object)oItem) && !Empty(oItem.Parent) && !oItem.IsParentOpen(true))
                    {
                        oCollapsedParent = null;
                        oParent = oItem;
                        // Walks upward through bRecordGroupItem parents and stops at the first one
                        // whose level options have bit 2 set; if none is found, oCollapsedParent
                        // stays null.
                        while (IsInstanceOf(oParent.Parent, (string)Symbols._brecordgroupitem))
                        {
                            oParent = (bRecordGroupItem)oParent.Parent;
                            if ((oParent.Level.Options & 2u) != 0u)
                            {
                                oCollapsedParent = oParent;
                                break;
                            }
                        }
                        // The marked ancestor gets the state change; otherwise the direct parent
                        // does, unless bit 0x2000000 of iProcessFlags is set, in which case
                        // nothing is expanded.
                        if (!Empty((object)oCollapsedParent))
                        {
                            RecordGroupItemChangeState(oCollapsedParent, 5u);
                        }
                        else if ((iProcessFlags & 0x2000000u) == 0u)
                        {
                            RecordGroupItemChangeState((bRecordGroupItem)oItem.Parent, 5u);
                        }
                    }
                }
            }

            // The first visible record must be settled before the cache is filled, because
            // CacheUpdate reads rows starting from it.
            OptimizeFirstVisibleRecord();

            CacheUpdate();
            Redraw(Symbols._data);

            // A position of 0 means the record is not among the cached visible rows; the row
            // number then falls back to 0. For position 3 the row is read from auRecord[2, 4].
            iVisiblePos = (int)GetVisiblePosFromRecNo(uRecNo);
            if (iVisiblePos > 0)
            {
                uRowNumber = auRecord[iVisiblePos - 1, 4];
            }
            else
            {
                uRowNumber = 0;
            }

            // Only the low 15 bits of iProcessFlags are used as selection flags.
            dwProcessFlags = iProcessFlags & 32767u;

            // When bit 64 is set the current column and selection are left untouched.
            if ((dwProcessFlags & 64u) == 0u)
            {
                if (!IsCellSelectable(iCurrentColumn, uRowNumber, uRecNo))
                {
                    // If the current cell cannot be selected, a replacement column is chosen with
                    // the auto strategy and set without further side effects (false).
                    iColumn = (int)GetNewSelectableColumn(Symbols._auto, iCurrentColumn, uRowNumber, uRecNo);
                    SetCurrentColumn(iColumn, false);
                }

                // A pending oSelectCell takes priority over the cell built from the current column
                // and row.
                if (oSelectCell == null)
                {
                    oCell = new bCell(iCurrentColumn, uRowNumber, uRecNo);
                }
                else
                {
                    oCell = oSelectCell;
                }

                // Explicit process flags are passed on unchanged; without them, selection mode 5
                // is sent unless the select mode is permanent.
                if (dwProcessFlags != 0u)
                {
                    SelectionChange(dwProcessFlags, oCell.Column, oCell.Row, oCell.RecNo);
                }
                else if (symSelectMode != Symbols._permanent)
                {
                    SelectionChange(5u, oCell.Column, oCell.Row, oCell.RecNo);
                }
            }

            // The current row is set after the selection notification, so it uses the same row
            // number and record as the selection.
            SetCurrentRow(uRowNumber, uRecNo);

            EndSequence();

            // Compared against the snapshot taken before the group headers were expanded.
            if (lHasVisibleGroupHeaders && oRecordGroup.GroupHeaderCount != iVisibleGroupHeaderCount)
            {
                // the group header count changed, so the vertical scroll range has to follow
                UpdateVerticalScrollValues(true, true);
            }

            RowSelect();
            CellSelect();
            return true;
        }

        [ClipperCallingConvention(new string[] { "iNotifyName", "uDescription" })]
        public virtual __Usual NotifyGoTop(params __Usual[] args)
        {
            // Missing trailing arguments become NIL; both are forwarded to NotifyDelete below.
            int iArgCount = args != null ? args.Length : 0;
            __Usual iNotifyName = iArgCount >= 1 ? args[0] : __Usual._NIL;
            __Usual uDescription = iArgCount >= 2 ? args[1] : __Usual._NIL;

            bRecordGroupItem oItem;
            bRecordGroupItem oCollapsedParent;
            bRecordGroupItem oParent;
            __Usual uRecNo;
            __Usual uBookMark;
            int iColumn;
            uint dwProcessFlags;
            bCell oCell;
            __Usual uNewFilter;
            bool lServerDelete;
            bool lServerNew;
            bool lFilterChanged = false;
            bool lHasVisibleGroups;
            bool lHasVisibleGroupHeaders = false;
            int iVisibleGroupHeaderCount = 0;

            BeginSequence();

            // This result is stored, while NotifyGoBottom tests it inline; the rest of the group
            // handling matches NotifyGoBottom.
            lHasVisibleGroups = ExistRecordGroups();

            if (lHasVisibleGroups)
            {
                lHasVisibleGroupHeaders = ExistRecordGroupHeaders();

                if (lHasVisibleGroupHeaders)
                {
                    iVisibleGroupHeaderCount = oRecordGroup.GroupHeaderCount;
                }

                oItem = oRecordGroup.ItemList.ItemFromRecNo(IVarGet((object)oServer, "RecNo"), 1u);
                if (Empty((object)oItem))
                {
                    oItem = oRecordGroup.Eval(0xF0000000u);
                }

                // Same ancestor search as in NotifyGoBottom: prefer the first ancestor whose level
                // options have bit 2 set, otherwise the direct parent unless bit 0x2000000 of
                // iProcessFlags is set.
                if ((iProcessState & 8192u) == 0u)
                {
                    if (!Empty((object)oItem) && !Empty(oItem.Parent) && !oItem.IsParentOpen(true))
                    {
                        oCollapsedParent = null;
                        oParent = oItem;
                        while (IsInstanceOf(oParent.Parent, (string)Symbols._brecordgroupitem))
                        {
                            oParent = (bRecordGroupItem)oParent.Parent;
                            if ((oParent.Level.Options & 2u) != 0u)
                            {
                                oCollapsedParent = oParent;
                                break;
                            }
                        }
                        if (!Empty((object)oCollapsedParent))
                        {
                            RecordGroupItemChangeState(oCollapsedParent, 5u);
                        }
                        else if ((iProcessFlags & 0x2000000u) == 0u)
                        {
                            RecordGroupItemChangeState((bRecordGroupItem)oItem.Parent, 5u);
                        }
                    }
                }
            }

            // The server filter is only compared when the server type is dbase and bit 0x40000 of
            // iFlags is set; otherwise lFilterChanged stays false.
            if (symServerType == Symbols._dbase && (iFlags & 0x40000u) != 0u)
            {
                uNewFilter = IVarGet((object)oServer, "Filter");
                // The comparison runs in three steps: a different usual type means a change; if
                // both are type 7 they are compared as strings; otherwise an inexact inequality
                // decides.
                if (UsualType(uNewFilter) != UsualType(uFilter))
                {
                    lFilterChanged = true;
                }
                else if (UsualType(uNewFilter) == 7u && (string)uNewFilter != (string)uFilter)
                {
                    lFilterChanged = true;
                }
                else if (__Usual.__InexactNotEquals(uNewFilter, uFilter))
                {
                    lFilterChanged = true;
                }
            }

            uRecNo = IVarGet((object)oServer, "RecNo");
            // Work is only done if the record differs from the first cached record, from
            // uTopRecNo, or if the filter changed.
            if (__Usual.__InexactNotEquals(uRecNo, auRecord[0, 0]) || __Usual.__InexactNotEquals(uRecNo, uTopRecNo) || lFilterChanged)
            {
                // With variable row or group heights, the number of rows that fit depends on the
                // records, so it is recomputed from the new top record.
                if (ExistRowsWithVariableHeight() || ExistRecordGroupsWithVariableHeight())
                {
                    iRowVisible = GetCountOfVisibleRows(uRecNo);
                }

                // A new top record or filter needs a full Refresh plus a selection notification;
                // otherwise only the first record and row are reset and the cache is redrawn.
                if (__Usual.__InexactNotEquals(uTopRecNo, uRecNo) || lFilterChanged)
                {
                    Refresh();

                    SelectionChange(5u, iCurrentColumn, uFirstRow, uRecNo);
                }
                else
                {
                    uFirstRecNo = uRecNo;
                    uFirstRow = GetFirstVisibleRow();

                    CacheUpdate();
                    Redraw(Symbols._data);
                }
            }

            // Bits 1 and 2 of column 10 of the first cached record are read into lServerDelete and
            // lServerNew.
            lServerDelete = ((uint)auRecord[0, 10] & 1u) != 0u;
            lServerNew = ((uint)auRecord[0, 10] & 2u) != 0u;

            if (!lServerDelete && __Usual.__InexactNotEquals(lServerNew, IVarGet((object)oServer, "Deleted")))
            {
                NotifyDelete(iNotifyName, uDescription);
            }

            // At the top, the row of the first cached record stands in for the visible-position
            // lookup done in NotifyGoBottom.
            uBookMark = auRecord[0, 4];
            dwProcessFlags = iProcessFlags & 32767u;

            // From here on the steps mirror NotifyGoBottom, using uBookMark as the row.
            if ((dwProcessFlags & 64u) == 0u)
            {
                if (!IsCellSelectable(iCurrentColumn, uBookMark, uRecNo))
                {
                    iColumn = (int)GetNewSelectableColumn(Symbols._auto, iCurrentColumn, uBookMark, uRecNo);
                    SetCurrentColumn(iColumn, false);
                }

                if (oSelectCell == null)
                {
                    oCell = new bCell(iCurrentColumn, uBookMark, uRecNo);
                }
                else
                {
                    oCell = oSelectCell;
                }

                if (dwProcessFlags != 0u)
                {
                    SelectionChange(dwProcessFlags, oCell.Column, oCell.Row, oCell.RecNo);
                }
                else if (symSelectMode != Symbols._permanent)
                {
                    SelectionChange(5u, oCell.Column, oCell.Row, oCell.RecNo);
                }
            }

            SetCurrentRow(uBookMark, uRecNo);

            EndSequence();

            if (lHasVisibleGroupHeaders && oRecordGroup.GroupHeaderCount != iVisibleGroupHeaderCount)
            {
                // the group header count changed, so the vertical scroll range has to follow
                UpdateVerticalScrollValues(true, true);
            }

            RowSelect();
            CellSelect();
            return true;
        }

        [ClipperCallingConvention(new string[] { "uColumn", "iPosition", "lCellSelect" })]
        public virtual __Usual OpenColumn(params __Usual[] args)
        {
            int iArgCount = args != null ? args.Length : 0;
            __Usual uColumn = iArgCount >= 1 ? args[0] : __Usual._NIL;
            __Usual iPosition = iArgCount >= 2 ? args[1] : __Usual._NIL;
            __Usual lCellSelect = iArgCount >= 3 ? args[2] : __Usual._NIL;

            // Returns false before touching any state, so nothing needs restoring on this path.
            if (!Used)
            {
                return false;
            }

            bool lRestoreProcessFlag = false;
            bool lRedrawAll = false;
            bool lCurrentColumnChanged = false;
            bool lSelectionChanged = false;
            bool lHeightChanged = false;
            bool lEvent = false;
            bool lInProcessOld;
            int iOpened = 0;
            int iNewColumn = 0;
            int iLastColumnOld = 0;
            int i;
            object oColumn;
            uint dwCacheFlags;

            // Bit 16 is cleared at the end only if this call set it; a nested call leaves an outer
            // caller's bit in place.
            if ((iProcessState & 16u) != 16u)
            {
                iProcessState = iProcessState | 16u;
                lRestoreProcessFlag = true;
            }
            lInProcessOld = lInProcess;
            lInProcess = true;

            // Any position that is missing, not positive or beyond the open columns means append.
            // Example: with 5 open columns, a position of 0 or 9 becomes 6.
            if (Empty(iPosition) || iPosition <= 0 || iPosition > iColumnOpenCount)
            {
                iPosition = iColumnOpenCount + 1;
            }
            // The normalized position is written back into the caller's argument array when the
            // caller passed a position.
            if (iArgCount >= 2)
            {
                args[1] = iPosition;
            }

            // A single column is resolved with GetColumn; a name or reference that cannot be
            // resolved opens nothing and lEvent stays false.
            if (!IsNil(uColumn) && !IsArray(uColumn))
            {
                oColumn = GetColumn(uColumn);
                if (oColumn != null)
                {
                    iOpened = 1;
                    IVarPut(oColumn, "Visible", true);
                    if (iPosition > iColumnOpenCount)
                    {
                        AAdd(aoColumnOpen, new __Usual(oColumn));
                    }
                    else
                    {
                        // Grow by one, shift right, then fill. Example: [A,B,C] with D at 2
                        // becomes [A,B,C,NIL], then [A,NIL,B,C], then [A,D,B,C].
                        ASize(aoColumnOpen, (uint)(iColumnOpenCount + 1));
                        AIns(aoColumnOpen, (uint)iPosition);
                        aoColumnOpen[(int)iPosition - 1] = new __Usual(oColumn);
                    }
                    iColumnOpenCount = iColumnOpenCount + iOpened;

                    if (!Empty(IVarGet(oColumn, "GroupColumn")))
                    {
                        // After the column is placed, its group column is told to rebuild its
                        // column list.
                        __InternalSend(IVarGet(oColumn, "GroupColumn"), "AdjustColumnList", new __Usual[0]);
                    }

                    if ((iFlags & 64u) != 0u)
                    {
                        if ((bool)__InternalSend(new __Usual(oColumn), "IsHeightVariable", new __Usual[0]))
                        {
                            iColumnVariableHeightCount = iColumnVariableHeightCount + 1;
                            AAdd(aoColumnVariableHeight, new __Usual(oColumn));
                            // The full redraw is only forced when other columns were already open,
                            // because their existing rows can now change height.
                            if (iColumnOpenCount > iOpened)
                            {
                                lRedrawAll = true;
                            }
                        }
                    }
                    lEvent = true;
                }
            }
            else if (IsArray(uColumn))
            {
                __Array aColumns = (__Array)uColumn;
                __Array aOpened = new __Array(new __Usual[0]);
                int iCount = (int)ALen(aColumns);

                // Unresolvable entries are skipped, so iOpened counts only the columns actually
                // opened, in input order.
                for (i = 1; i <= iCount; i++)
                {
                    oColumn = GetColumn(aColumns[i - 1]);
                    if (oColumn != null)
                    {
                        IVarPut(oColumn, "Visible", true);
                        AAdd(aOpened, new __Usual(oColumn));
                        iOpened = iOpened + 1;
                    }
                }

                if (iOpened > 0)
                {
                    // The list is grown by all new columns at once; when appending, ACopy fills
                    // the tail starting at iPosition.
                    ASize(aoColumnOpen, (uint)(iColumnOpenCount + iOpened));
                    if (iPosition > iColumnOpenCount)
                    {
                        ACopy(aOpened, aoColumnOpen, 1, ALen(aOpened), iPosition);
                    }
                    else
                    {
                        // Each insert shifts the rest right by one. Example: [A,B,C] with X,Y at 2
                        // gives [A,X,B,C,NIL], then [A,X,Y,B,C].
                        for (i = 1; i <= iOpened; i++)
                        {
                            AIns(aoColumnOpen, (uint)(iPosition + i - 1));
                            aoColumnOpen[(int)(iPosition + i - 1) - 1] = aOpened[i - 1];
                        }
                    }
                    iColumnOpenCount = iColumnOpenCount + iOpened;

                    __Array aGroupColumns = new __Array(new __Usual[0]);
                    for (i = 1; i <= iOpened; i++)
                    {
                        oColumn = __Usual.ToObject(aOpened[i - 1]);
                        if (!Empty(IVarGet(oColumn, "GroupColumn")))
                        {
                            // AScan removes duplicates, so AdjustColumnList runs once for each
                            // distinct group column shared by the opened columns.
                            if (AScan(aGroupColumns, IVarGet(oColumn, "GroupColumn")) == 0u)
                            {
                                __InternalSend(IVarGet(oColumn, "GroupColumn"), "AdjustColumnList", new __Usual[0]);
                                AAdd(aGroupColumns, IVarGet(oColumn, "GroupColumn"));
                            }
                        }
                    }

                    if ((iFlags & 64u) != 0u)
                    {
                        for (i = 1; i <= iOpened; i++)
                        {
                            if ((bool)__InternalSend(aOpened[i - 1], "IsHeightVariable", new __Usual[0]))
                            {
                                iColumnVariableHeightCount = iColumnVariableHeightCount + 1;
                                AAdd(aoColumnVariableHeight, aOpened[i - 1]);
                            }
                        }
                        if (iColumnOpenCount > iOpened)
                        {
                            lRedrawAll = true;
                        }
                    }
                    lEvent = true;
                }
            }

            if (lEvent)
            {
                // An out-of-range current column, for example 0 when no column was open before,
                // always triggers a selection notification.
                if (iCurrentColumn <= 0 || iCurrentColumn > iColumnOpenCount)
                {
                    lSelectionChanged = true;
                }
                else if (symCurrentMode == Symbols._firstcell)
                {
                    // In first-cell mode, opening at or before the current column can create a new
                    // first selectable column to the right; the selection only changes then.
                    if (iPosition <= iCurrentColumn)
                    {
                        iNewColumn = (int)GetNewSelectableColumn(Symbols._first);
                        if (iNewColumn > iCurrentColumn)
                        {
                            lSelectionChanged = true;
                        }
                    }
                }
                else if (iPosition <= iCurrentColumn)
                {
                    // Columns inserted at or before the current one push it right. Example:
                    // current 3, two opened at 2, new current 5; block endpoints at or after the
                    // insert point shift by the same amount.
                    iNewColumn = iCurrentColumn + iOpened;
                    SelectionMove(iCurrentColumn, __Usual._NIL, iCurrentColumn + iOpened, __Usual._NIL, iColumnOpenCount);
                    if (oSelectBlockFrom != null && oSelectBlockFrom.Column >= iPosition)
                    {
                        oSelectBlockFrom.Column = oSelectBlockFrom.Column + iOpened;
                    }
                    if (oSelectBlockTo != null && oSelectBlockTo.Column >= iPosition)
                    {
                        oSelectBlockTo.Column = oSelectBlockTo.Column + iOpened;
                    }
                }
                else
                {
                    iNewColumn = iCurrentColumn;
                }

                // Searches right for a selectable cell; if none is found, it searches left from
                // the old current column. This can end at 0 when no cell is selectable.
                while (iNewColumn <= iColumnOpenCount && !IsCellSelectable(iNewColumn, uCurrentRow, uCurrentRecNo))
                {
                    iNewColumn = iNewColumn + 1;
                }
                if (iNewColumn > iColumnOpenCount)
                {
                    iNewColumn = iCurrentColumn;
                    while (iNewColumn >= 1 && !IsCellSelectable(iNewColumn, uCurrentRow, uCurrentRecNo))
                    {
                        iNewColumn = iNewColumn - 1;
                    }
                }
                if (iNewColumn != iCurrentColumn)
                {
                    iCurrentColumn = iNewColumn;
                    lCurrentColumnChanged = true;
                }

                // Inserting inside the frozen columns changes the split, so the client area is
                // recalculated.
                if (iPosition <= iFreeze)
                {
                    SplitClientArea();
                }

                // When no scrollable column was shown yet but columns now exist beyond the frozen
                // ones, scrolling starts right after them with no offset.
                if (iFirstColumn == 0 && iColumnOpenCount > iFreeze)
                {
                    iFirstColumnOffset = 0;
                    iFirstColumn = iFreeze + 1;
                }

                if (iFirstColumn > iFreeze)
                {
                    // The old last column is kept for deciding on a cache resize and where a
                    // partial cache update starts; it stays 0 when only frozen columns are shown.
                    iLastColumnOld = iLastColumn;
                    iLastColumn = GetLastVisibleColumn(iFirstColumn, iFirstColumnOffset);
                }

                // Caption and footer heights are only adjusted when their iFlags bits (16 and 32)
                // are set; any height change forces a full redraw.
                if ((iFlags & 16u) > 0u && (bool)AdjustCaptionHeight(false))
                {
                    lRedrawAll = true;
                    lHeightChanged = true;
                }

                if ((iFlags & 32u) > 0u && (bool)AdjustFooterHeight(false))
                {
                    lRedrawAll = true;
                    lHeightChanged = true;
                }

                AdjustColumnBands(lHeightChanged, true);

                if (lRedrawAll)
                {
                    SplitClientArea();
                    // After a full layout change, the top of the view moves to the server's record
                    // if the current record is no longer visible.
                    if (uCurrentRecNo > 0)
                    {
                        if ((int)GetVisiblePosFromRecNo(uCurrentRecNo) == 0)
                        {
                            uFirstRecNo = IVarGet((object)oServer, "RecNo");
                            uFirstRow = GetFirstVisibleRow();
                        }
                    }
                    if (iLastColumn != iLastColumnOld)
                    {
                        CacheResize(0u, (uint)iLastColumn, 1u);
                    }
                    // Flag 2 is added to the base cache flags 60 in stable field-change mode while
                    // a field change is pending.
                    dwCacheFlags = 60u;
                    if (symFieldChangeMode == Symbols._stable && lFieldChanged)
                    {
                        dwCacheFlags = dwCacheFlags | 2u;
                    }
                    CacheUpdate(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, dwCacheFlags);
                }
                else if (IsColumnVisible(iPosition, true))
                {
                    if (iLastColumn != iLastColumnOld)
                    {
                        CacheResize(0u, (uint)iLastColumn, 1u);
                    }
                    dwCacheFlags = 60u;
                    if (symFieldChangeMode == Symbols._stable && lFieldChanged)
                    {
                        dwCacheFlags = dwCacheFlags | 2u;
                    }
                    CacheUpdate(Min(iLastColumnOld + 1, iPosition), __Usual._NIL, __Usual._NIL, __Usual._NIL, dwCacheFlags);
                }

                UpdateHorizontalScrollValues(true, true);
                UpdateVerticalScrollValues(true, true);

                // Runs after the scroll values are set; if the auto-width column changes size, the
                // partial redraw is upgraded to a full one.
                if (!Empty(uAutoWidthColumn) && (bool)AdjustAutoWidthColumn(true, false))
                {
                    lRedrawAll = true;
                }

                // The selection notification is suppressed while bit 8 of iProcessState is set.
                if (lSelectionChanged && (iProcessState & 8u) != 8u)
                {
                    SelectionChange(5u, iCurrentColumn, uCurrentRow, uCurrentRecNo);
                }

                if (lRedrawAll)
                {
                    Redraw();
                }
                else
                {
                    Redraw(Symbols._fromcolumn, __Usual._NIL, iPosition);
                }

                if (lCurrentColumnChanged)
                {
                    // CellSelect is skipped only when lCellSelect is passed as false.
                    if (IsNil(lCellSelect) || (bool)lCellSelect)
                    {
                        CellSelect();
                    }
                    if ((iProcessState & 8u) != 8u)
                    {
                        // Editing starts automatically only when this control has the keyboard
                        // focus and the new current cell is editable.
                        if (VOWin32APILibrary.Functions.GetFocus() == ((VO.Control)this).Handle())
                        {
                            if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false))
                            {
                                Edit();
                            }
                        }
                    }
                }
            }

            // The previous lInProcess value is restored rather than cleared, so a nested call
            // keeps the outer call's state.
            lInProcess = lInProcessOld;
            if (lRestoreProcessFlag)
            {
                iProcessState = iProcessState & ~16u;
            }

            // True when at least one column was opened, false otherwise.
            return lEvent;
        }
    }
}
