/*
 * Removes, saves and restores the browser's selection, and passes selector clicks and context-menu
 * objects on to the owner. The selection lives in aiSelect, iSelectCount and three bCell fields.
 * Each aiSelect entry holds a from row, a record number, a to row, a record number, the
 * SetDeleted() state and a column list. For each visible row, the caches auFreeze (frozen columns)
 * and auData (scrolled columns) keep a selection flag at index 5 and a grid spec at index 6.
 * SelectionRemove and SelectionRestore bring these caches back in line with aiSelect and
 * invalidate the affected rectangles so the next paint shows the change. SelectionSave writes a
 * five-element snapshot that SelectionRestore reads back in the same order.
 */
#region Usings
using XSharp;
using VO;
using VOWin32APILibrary;
#endregion

namespace solreTor.bBrowser
{
    using Xs = global::XSharp;

    public partial class bBrowser
    {
        /// <include file="VOWEDFuncRef.xml" path="Meth[@name='SelectionRemove']/*" />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "symMode", "uArg2", "uArg3", "uArg4" })]
		public virtual XSharp.__Usual SelectionRemove(params XSharp.__Usual[] args) { unsafe { int count = args != null ? args.Length : 0; XSharp.__Usual _symMode = count >= 1 ? args[0] : XSharp.__Usual._NIL; XSharp.__Usual _uArg2 = count >= 2 ? args[1] : XSharp.__Usual._NIL; XSharp.__Usual _uArg3 = count >= 3 ? args[2] : XSharp.__Usual._NIL; XSharp.__Usual _uArg4 = count >= 4 ? args[3] : XSharp.__Usual._NIL; 
            // Arguments arrive through a params array, and any that are missing become NIL.
            // _symMode picks the branch, and for _allwithout and _single the next three arguments
            // are a column number, a row value and a record number. The result stays false unless
            // a branch finishes its work. So an unknown mode, a _single call that matches no
            // block, or a column outside the open columns all return false.
            bool lSelectionRemovedOK = default(bool);
            XSharp.__Symbol symModeCurrent;
            XSharp.__Array aiSelectNew;
            // iFirst must start at 0 because the _single branch treats 0 as "no block matched".
            int iPos, iPosEoF, iFirst = 0, iLast, iCol, iColCount, iSelect;
            XSharp.__Usual uCell, uRow;
            VO._winRECT uColRect;
            VO._winRECT uInvalidRect;
            XSharp.__Usual uRowSelected;
            XSharp.__Usual uFilterBlock = default(XSharp.__Usual);
            bool lLock;
            bDataColumn oColumn;
            if (XSharp.__Usual.__InexactEquals(_symMode, Symbols._all))
            {
                // The old selection array and count are kept in locals before aiSelect is emptied,
                // because __IsRowSelected must still judge each visible row against the selection
                // being removed.
                symModeCurrent = this.SelectionBlockMode;
                aiSelectNew = aiSelect;
                iSelect = iSelectCount;
                aiSelect = new XSharp.__Array(new XSharp.__Usual[]{ });
                iSelectCount = 0;
                // When GetVisiblePosFromEoF returns 0, every row in auRecord is scanned. Otherwise
                // the scan stops one row before that position. Example: end of file at visible
                // position 7 scans rows 1 to 6.
                iPosEoF = (int)(this.GetVisiblePosFromEoF());
                if (iPosEoF == 0)
                {
                    iPosEoF = (int)(XSharp.RT.Functions.ALen(auRecord));
                }
                else
                {
                    iPosEoF = iPosEoF - 1;
                }
                if (iPosEoF > 0)
                {
                    for (iPos = 1; iPos <= iPosEoF; iPos = (int)((int)iPos + 1))
                    {
                        // auRecord index 4 holds the row value and index 0 the record number that
                        // later calls receive as uCell.
                        uRowSelected = auRecord[iPos - 1, 4];
                        uCell = auRecord[iPos - 1, 0];
                        if (this.__IsRowSelected(uRowSelected, uCell, symModeCurrent, aiSelectNew, iSelect))
                        {
                            // iFirst and iLast track the leftmost and rightmost cleared column on
                            // this row, so one rectangle can cover all of them.
                            iFirst = iLast = 0;
                            // The frozen column count is capped by the open column count, so fewer
                            // open columns than iFreeze never indexes past aoColumnOpen.
                            iColCount = (int)(XSharp.RT.Functions.Min(iFreeze, this.iColumnOpenCount));
                            for (iCol = 1; iCol <= iColCount; iCol = (int)((int)iCol + 1))
                            {
                                // Only cells whose flag is set are touched. Each one has its flag
                                // cleared and its grid spec recomputed with GetGridSpec.
                                if ((bool)(auFreeze[iCol - 1, iPos - 1, 5]))
                                {
                                    if (iFirst == 0)
                                    {
                                        iFirst = iCol;
                                    }
                                    iLast = iCol;
                                    oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                    auFreeze[iCol - 1, iPos - 1, 5] = false;
                                    auFreeze[iCol - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRowSelected, uCell);
                                }
                            }
                            // Scrolled columns are cached only when the first visible column lies
                            // past the frozen ones. The auData column index is iCol -
                            // iFirstColumn, so with iFirstColumn 5 and iCol 7 the third auData
                            // column is used.
                            if (this.iFirstColumn > iFreeze)
                            {
                                for (iCol = this.iFirstColumn; iCol <= this.iLastColumn; iCol = (int)((int)iCol + 1))
                                {
                                    if ((bool)(auData[iCol - this.iFirstColumn + 1 - 1, iPos - 1, 5]))
                                    {
                                        // A cell outside the view still has its flag cleared, but
                                        // it does not widen the invalidated span.
                                        if (this.IsCellVisible(iCol, uRowSelected, uCell, true))
                                        {
                                            if (iFirst == 0)
                                            {
                                                iFirst = iCol;
                                            }
                                            iLast = iCol;
                                        }
                                        oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                        auData[iCol - this.iFirstColumn + 1 - 1, iPos - 1, 5] = false;
                                        auData[iCol - this.iFirstColumn + 1 - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRowSelected, uCell);
                                    }
                                }
                            }
                            if (iFirst > 0)
                            {
                                // The rectangle starts at the left of iFirst's cell and its right
                                // edge is moved to the right of iLast's cell. InvalidateRect with
                                // false only queues that area for repaint, without erasing the
                                // background.
                                this.GetCellRect(iFirst, uRowSelected, uCell, &uInvalidRect);
                                if (iLast != iFirst)
                                {
                                    this.GetCellRect(iLast, uRowSelected, uCell, &uColRect);
                                    uInvalidRect.right = uColRect.right;
                                }
                                VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                            }
                            // When bit 1 of iFlags is set, the row's selector rectangle is
                            // invalidated too, so both parts of the row repaint.
                            if (((uint)iFlags & 1u) != 0)
                            {
                                this.GetSelectorRect(uRowSelected, uCell, &uInvalidRect);
                                VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                            }
                        }
                    }
                }
                // Success is reported even when no visible row was selected.
                lSelectionRemovedOK = true;
            }
            else if (XSharp.__Usual.__InexactEquals(_symMode, Symbols._allwithout))
            {
                iCol = (int)(_uArg2);
                uRow = _uArg3;
                uCell = _uArg4;
                // If the row (line mode) or cell (other modes) to keep is not selected now, all
                // three values are zeroed so nothing is added back after clearing.
                if (symCurrentMode == Symbols._line)
                {
                    if (!this.IsRowSelected(uRow, uCell))
                    {
                        iCol = 0;
                        uRow = 0;
                        uCell = 0;
                    }
                }
                else if (!this.IsCellSelected(iCol, uRow, uCell))
                {
                    iCol = 0;
                    uRow = 0;
                    uCell = 0;
                }
                // The recursive call empties aiSelect and invalidates every visible selected cell.
                // InvalidateRect only queues a paint, so the flags set below are already in place
                // when the kept row or cell is drawn.
                this.SelectionRemove(Symbols._all);
                // uCell is still above 0 only when the item to keep was selected.
                if (uCell > 0)
                {
                    if (this.symCurrentMode == Symbols._line)
                    {
                        // The new entry covers one row. An empty column list means the whole row.
                        // Example: keeping row 3, record 42 adds {3, 42, 3, 42, SetDeleted(), {}}.
                        iSelectCount = (int)checked((int)iSelectCount + 1);
                        XSharp.RT.Functions.AAdd(aiSelect, (XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{ uRow, uCell, uRow, uCell, XSharp.Core.Functions.SetDeleted(), (XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{ }) }));
                        // The caches are updated only if the record is on screen; a position of 0
                        // means it is not.
                        iPos = (int)(this.GetVisiblePosFromRecNo(uCell));
                        if (iPos > 0)
                        {
                            // When ExistSelectConditions(8) is true, the IsCellSelectable calls
                            // are wrapped between BeginSequence/RecordSave and
                            // RecordRestore/EndSequence. The saved value is restored before
                            // EndSequence, so the two pairs nest.
                            lLock = (bool)(this.ExistSelectConditions((XSharp.__Usual)8u));
                            if (lLock)
                            {
                                this.BeginSequence();
                                uFilterBlock = this.RecordSave();
                            }
                            iColCount = (int)(XSharp.RT.Functions.Min(iFreeze, this.iColumnOpenCount));
                            for (iCol = 1; iCol <= iColCount; iCol = (int)((int)iCol + 1))
                            {
                                oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                // The flag takes the IsCellSelectable result rather than true, so
                                // a column that refuses selection stays unmarked even though the
                                // entry covers the whole row.
                                auFreeze[iCol - 1, iPos - 1, 5] = this.IsCellSelectable(iCol, uRow, uCell);
                                auFreeze[iCol - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                            }
                            if (this.iFirstColumn > iFreeze)
                            {
                                for (iCol = this.iFirstColumn; iCol <= this.iLastColumn; iCol = (int)((int)iCol + 1))
                                {
                                    oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                    auData[iCol - this.iFirstColumn + 1 - 1, iPos - 1, 5] = this.IsCellSelectable(iCol, uRow, uCell);
                                    auData[iCol - this.iFirstColumn + 1 - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                                }
                            }
                            if (lLock)
                            {
                                this.RecordRestore((XSharp.__Array)XSharp.__Usual.ToObject(uFilterBlock));
                                this.EndSequence();
                            }
                        }
                    }
                    else if (iCol > 0)
                    {
                        iSelectCount = (int)checked((int)iSelectCount + 1);
                        // In cell mode the column list holds just iCol.
                        XSharp.RT.Functions.AAdd(aiSelect, (XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{ uRow, uCell, uRow, uCell, XSharp.Core.Functions.SetDeleted(), (XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{ iCol }) }));
                        iPos = (int)(this.GetVisiblePosFromRecNo(uCell));
                        if (iPos > 0)
                        {
                            // Only a frozen column, or a scrolled column inside
                            // iFirstColumn..iLastColumn, has a cache slot. For any other column
                            // only aiSelect changes.
                            if (iCol <= iFreeze)
                            {
                                oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                auFreeze[iCol - 1, iPos - 1, 5] = this.IsCellSelectable(iCol, uRow, uCell);
                                auFreeze[iCol - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                            }
                            else if (iCol >= iFirstColumn && iCol <= iLastColumn)
                            {
                                oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 5] = this.IsCellSelectable(iCol, uRow, uCell);
                                auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                            }
                        }
                    }
                }
                lSelectionRemovedOK = true;
            }
            else if (XSharp.__Usual.__InexactEquals(_symMode, Symbols._single))
            {
                iCol = (int)(_uArg2);
                uRow = _uArg3;
                uCell = _uArg4;
                symModeCurrent = this.SelectionBlockMode;
                // In _single block mode an entry is matched by record number at index 1. Otherwise
                // uRow must lie in the inclusive range from index 0 to index 2. The first match
                // wins. Example: an entry with rows 10 to 14 matches uRow 12.
                if (symModeCurrent == Symbols._single)
                {
                    for (iSelect = 1; iSelect <= iSelectCount; iSelect = (int)((int)iSelect + 1))
                    {
                        if (XSharp.__Usual.__InexactEquals(aiSelect[iSelect - 1, 1], uCell))
                        {
                            iFirst = iSelect;
                            break;
                        }
                    }
                }
                else
                {
                    for (iSelect = 1; iSelect <= iSelectCount; iSelect = (int)((int)iSelect + 1))
                    {
                        if (uRow >= aiSelect[iSelect - 1, 0] && uRow <= aiSelect[iSelect - 1, 2])
                        {
                            iFirst = iSelect;
                            break;
                        }
                    }
                }
                if (iFirst > 0)
                {
                    // Line mode, or an empty column such as NIL converted to 0, removes the whole
                    // row from the block. SelectionBlockSplit takes iFirst by ref and may change
                    // it, and the code below uses whatever index it leaves.
                    if (symCurrentMode == Symbols._line || XSharp.RT.Functions.Empty(iCol))
                    {
                        SelectionBlockSplit(Symbols._removerow, uRow, uCell, ref iFirst);
                        iPos = (int)(this.GetVisiblePosFromRecNo(uCell));
                        if (iPos > 0)
                        {
                            // Every frozen column and every visible scrolled column of the row is
                            // cleared, not only selected ones, and each grid spec is recomputed.
                            iColCount = (int)(XSharp.RT.Functions.Min(iFreeze, this.iColumnOpenCount));
                            for (iCol = 1; iCol <= iColCount; iCol = (int)((int)iCol + 1))
                            {
                                oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                auFreeze[iCol - 1, iPos - 1, 5] = false;
                                auFreeze[iCol - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                            }
                            if (iFirstColumn > iFreeze)
                            {
                                for (iCol = iFirstColumn; iCol <= iLastColumn; iCol = (int)((int)iCol + 1))
                                {
                                    oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                    auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 5] = false;
                                    auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                                }
                            }
                            // The whole row rectangle is invalidated, using the row value stored
                            // at that visible position.
                            GetRowRect(auRecord[iPos - 1, 4], uCell, &uInvalidRect);
                            VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                            if (((uint)iFlags & 1u) != 0)
                            {
                                GetSelectorRect(auRecord[iPos - 1, 4], uCell, &uInvalidRect);
                                VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                            }
                        }
                        lSelectionRemovedOK = true;
                    }
                    else if (XSharp.RT.Functions.Empty(aiSelect[(int)iFirst - 1, 5]))
                    {
                        // With a single open column, removing column 1 leaves nothing on the row,
                        // so it is handled as a row removal.
                        if (iColumnOpenCount == 1 && iCol == 1)
                        {
                            SelectionBlockSplit(Symbols._removerow, uRow, uCell, ref iFirst);
                            iPos = (int)(this.GetVisiblePosFromRecNo(uCell));
                            if (iPos > 0)
                            {
                                if (iCol <= iFreeze)
                                {
                                    oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                    auFreeze[iCol - 1, iPos - 1, 5] = false;
                                    auFreeze[iCol - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                                }
                                else if (iCol >= iFirstColumn && iCol <= iLastColumn)
                                {
                                    oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                    auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 5] = false;
                                    auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                                }
                                GetRowRect(auRecord[iPos - 1, 4], uCell, &uInvalidRect);
                                VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                                if (((uint)iFlags & 1u) != 0)
                                {
                                    GetSelectorRect(auRecord[iPos - 1, 4], uCell, &uInvalidRect);
                                    VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                                }
                            }
                            lSelectionRemovedOK = true;
                        }
                        else if (iCol > 0 && iCol <= iColumnOpenCount)
                        {
                            // SelectionBlockSplit runs before the column list is rewritten and may
                            // move iFirst, so the list written below goes to the entry it leaves
                            // at iFirst.
                            SelectionBlockSplit(Symbols._singlerow, uRow, uCell, ref iFirst);
                            iLast = 0;
                            // The list gets every open column except iCol. Example: 4 open
                            // columns, removing column 2 gives ArrayCreate(3) filled with {1, 3,
                            // 4}.
                            aiSelect[(int)iFirst - 1, 5] = XSharp.RT.Functions.ArrayCreate((uint)(iColumnOpenCount - 1));
                            for (iSelect = 1; iSelect <= iColumnOpenCount; iSelect = (int)((int)iSelect + 1))
                            {
                                if (iSelect != iCol)
                                {
                                    iLast = (int)checked((int)iLast + 1);
                                    aiSelect[(int)iFirst - 1, 5, (int)iLast - 1] = iSelect;
                                }
                            }
                            iPos = (int)(this.GetVisiblePosFromRecNo(uCell));
                            if (iPos > 0)
                            {
                                if (iCol <= iFreeze)
                                {
                                    oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                    auFreeze[iCol - 1, iPos - 1, 5] = false;
                                    auFreeze[iCol - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                                }
                                else if (iCol >= iFirstColumn && iCol <= iLastColumn)
                                {
                                    oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                    auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 5] = false;
                                    auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                                }
                                // Only this one cell's rectangle is invalidated, not the row.
                                GetCellRect(iCol, auRecord[iPos - 1, 4], uCell, &uInvalidRect);
                                VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                                if (((uint)iFlags & 1u) != 0)
                                {
                                    GetSelectorRect(auRecord[iPos - 1, 4], uCell, &uInvalidRect);
                                    VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                                }
                            }
                            lSelectionRemovedOK = true;
                        }
                    }
                    else
                    {
                        // For an explicit column list, iLast becomes iCol's position in it. It
                        // stays 0 if the column is absent, and then nothing changes and the result
                        // stays false.
                        iLast = 0;
                        iColCount = (int)(XSharp.RT.Functions.ALen((XSharp.__Array)XSharp.__Usual.ToObject(aiSelect[(int)iFirst - 1, 5])));
                        for (iSelect = 1; iSelect <= iColCount; iSelect = (int)((int)iSelect + 1))
                        {
                            if (XSharp.__Usual.__InexactEquals(aiSelect[iFirst - 1, 5, iSelect - 1], iCol))
                            {
                                iLast = iSelect;
                                break;
                            }
                        }
                        if (iLast > 0)
                        {
                            // Removing the only remaining column empties the row, so the row
                            // itself is removed.
                            if (iColCount == 1)
                            {
                                SelectionBlockSplit(Symbols._removerow, uRow, uCell, ref iFirst);
                            }
                            else
                            {
                                SelectionBlockSplit(Symbols._singlerow, uRow, uCell, ref iFirst);
                                // ADel shifts later items left and leaves NIL at the end, and
                                // ASize trims that slot. Example: removing 3 from {1, 3, 4} gives
                                // iLast 2, then {1, 4, NIL}, then {1, 4}.
                                XSharp.RT.Functions.ADel((XSharp.__Array)XSharp.__Usual.ToObject(aiSelect[(int)iFirst - 1, 5]), (uint)(iLast));
                                XSharp.RT.Functions.ASize((XSharp.__Array)XSharp.__Usual.ToObject(aiSelect[(int)iFirst - 1, 5]), (uint)((int)iColCount - 1));
                            }
                            iPos = (int)(this.GetVisiblePosFromRecNo(uCell));
                            if (iPos > 0)
                            {
                                if (iCol <= iFreeze)
                                {
                                    oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                    auFreeze[iCol - 1, iPos - 1, 5] = false;
                                    auFreeze[iCol - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                                }
                                else if (iCol >= iFirstColumn && iCol <= iLastColumn)
                                {
                                    oColumn = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[(int)iCol - 1]);
                                    auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 5] = false;
                                    auData[iCol - iFirstColumn + 1 - 1, iPos - 1, 6] = oColumn.GetGridSpec(iCol, uRow, uCell);
                                }
                                GetCellRect(iCol, auRecord[iPos - 1, 4], uCell, &uInvalidRect);
                                VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                                if (((uint)iFlags & 1u) != 0)
                                {
                                    GetSelectorRect(auRecord[iPos - 1, 4], uCell, &uInvalidRect);
                                    VOWin32APILibrary.Functions.InvalidateRect(this.Handle(), &uInvalidRect, false);
                                }
                            }
                            lSelectionRemovedOK = true;
                        }
                    }
                }
            }
            // The bool is returned as a usual, as the calling convention requires.
            return lSelectionRemovedOK; } }

		/// <include file="VOWEDFuncRef.xml" path="Meth[@name='SelectionRestore']/*" />
		public virtual bool SelectionRestore(XSharp.__Array auSelection, bool lRedraw) {
            // The snapshot uses SelectionSave's layout: index 0 is the selection array, 1 the
            // count, and 2 to 4 the block start, block end and current cell, each a bCell or
            // empty. The method always returns true.
            bCell oSelect;
            int iPos, iPosEoF, iLen, iCol, iColCount;
            XSharp.__Usual uCell, uRow;
            // With lRedraw, Redraw(Symbols._selection) runs both before and after the state is
            // replaced.
            if (lRedraw)
            {
                this.Redraw(Symbols._selection);
            }
            // Cloning keeps later edits to aiSelect, such as column-list changes, out of the
            // caller's snapshot, so the same snapshot can be restored again.
            aiSelect = XSharp.RT.Functions.AClone((XSharp.__Array)XSharp.__Usual.ToObject(auSelection[0]));
            iSelectCount = (int)auSelection[1];
            oSelect = (bCell)XSharp.__Usual.ToObject(auSelection[2]);
            if (XSharp.RT.Functions.Empty(oSelect))
            {
                oSelectBlockFrom = null;
            }
            else
            {
                // A fresh bCell is built from Column, Row and RecNo, so the control does not share
                // cell objects with the snapshot.
                oSelectBlockFrom = new bCell(oSelect.Column, oSelect.Row, oSelect.RecNo);
            }
            oSelect = (bCell)XSharp.__Usual.ToObject(auSelection[3]);
            if (XSharp.RT.Functions.Empty(oSelect))
            {
                oSelectBlockTo = null;
            }
            else
            {
                oSelectBlockTo = new bCell(oSelect.Column, oSelect.Row, oSelect.RecNo);
            }
            oSelect = (bCell)XSharp.__Usual.ToObject(auSelection[4]);
            if (XSharp.RT.Functions.Empty(oSelect))
            {
                oSelectCell = null;
            }
            else
            {
                oSelectCell = new bCell(oSelect.Column, oSelect.Row, oSelect.RecNo);
            }
            // The cache flags are refreshed only when both the restored selection and the row list
            // have content.
            if (!XSharp.RT.Functions.Empty(aiSelect) && !XSharp.RT.Functions.Empty(auRecord))
            {
                // The frozen column count comes from the length of auFreeze, or 0 when it is
                // empty. The length of auData gives the number of cached scrolled columns, which
                // map to column numbers starting at iFirstColumn. Example: with iFirstColumn 5,
                // auData column 1 is column 5.
                if (XSharp.RT.Functions.Empty(auFreeze))
                {
                    iColCount = 0;
                }
                else
                {
                    iColCount = (int)(XSharp.RT.Functions.ALen(auFreeze));
                }
                iLen = (int)(XSharp.RT.Functions.ALen(auData));
                iPosEoF = (int)(XSharp.RT.Functions.ALen(auRecord));
                for (iPos = 1; iPos <= iPosEoF; iPos = (int)((int)iPos + 1))
                {
                    // Rows with bit 1 set at auRecord index 10 are skipped and keep their existing
                    // flags.
                    if (((uint)auRecord[iPos - 1, 10] & 1u) == 0)
                    {
                        uRow = auRecord[iPos - 1, 4];
                        uCell = auRecord[iPos - 1, 0];
                        for (iCol = 1; iCol <= iColCount; iCol = (int)((int)iCol + 1))
                        {
                            // Only the flag at index 5 is recomputed, with IsCellSelected against
                            // the restored aiSelect. The grid spec at index 6 is left as it was.
                            auFreeze[iCol - 1, iPos - 1, 5] = this.IsCellSelected(iCol, uRow, uCell);
                        }
                        for (iCol = 1; iCol <= iLen; iCol = (int)((int)iCol + 1))
                        {
                            auData[iCol - 1, iPos - 1, 5] = this.IsCellSelected(iFirstColumn + iCol - 1, uRow, uCell);
                        }
                    }
                }
            }
            if (lRedraw)
            {
                this.Redraw(Symbols._selection);
            }
            return true;
		
		}

		/// <include file="VOWEDFuncRef.xml" path="Meth[@name='SelectionSave']/*" />
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual XSharp.__Array SelectionSave(params XSharp.__Usual[] args) {
            // Any arguments are ignored. The snapshot holds a clone of aiSelect, the count, and
            // copies of the three bCell fields, or null for each one that is empty. AClone
            // duplicates nested arrays, so later changes to the column lists inside aiSelect do
            // not reach the snapshot.
            XSharp.__Array auSelection;
            auSelection = new XSharp.__Array(new XSharp.__Usual[]{ XSharp.RT.Functions.AClone(aiSelect), iSelectCount, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL });
            if (!XSharp.RT.Functions.Empty(oSelectBlockFrom))
            {
                auSelection[2] = new XSharp.__Usual(new bCell(oSelectBlockFrom.Column, oSelectBlockFrom.Row, oSelectBlockFrom.RecNo));
            }
            else
            {
                // Null is stored explicitly, and SelectionRestore reads an empty value as no cell.
                auSelection[2] = new XSharp.__Usual((object)null);
            }
            if (!XSharp.RT.Functions.Empty(oSelectBlockTo))
            {
                auSelection[3] = new XSharp.__Usual(new bCell(oSelectBlockTo.Column, oSelectBlockTo.Row, oSelectBlockTo.RecNo));
            }
            else
            {
                auSelection[3] = new XSharp.__Usual((object)null);
            }
            if (!XSharp.RT.Functions.Empty(oSelectCell))
            {
                auSelection[4] = new XSharp.__Usual(new bCell(oSelectCell.Column, oSelectCell.Row, oSelectCell.RecNo));
            }
            else
            {
                auSelection[4] = new XSharp.__Usual((object)null);
            }
            return auSelection;
		}

		/// <include file="VOWEDFuncRef.xml" path="Meth[@name='SelectorClick']/*" />
		public virtual unsafe bool SelectorClick(XSharp.__Usual uRowNo, XSharp.__Usual uRecNo) {
            // The owner is told only when bit 131072 of iCallbackMethods is set. The bRowEvent
            // carries the owner's handle, message 273 (WM_COMMAND), a wParam packing ControlID in
            // the low word and 61452 in the high word, this control's handle, NIL, and the row and
            // record numbers. The method returns true only when the owner returns logical true;
            // any other return, or a cleared bit, gives false.
            bool lOwnerSent = false;
            XSharp.__Usual uRet;
            if (((uint)iCallbackMethods & 131072u) != 0)
            {
                uRet = XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oCommandOwner), "SelectorClick", new XSharp.__Usual[]{
                    new XSharp.__Usual(new bRowEvent(
                            XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oCommandOwner), "Handle"),
                            273,
                            VOWin32APILibrary.Functions.MAKEWPARAM((ushort)this.ControlID, (ushort)61452),
                            this.Handle(),
                            XSharp.__Usual._NIL,
                            uRowNo,
                            uRecNo))
                    });
                if (XSharp.RT.Functions.IsLogic(uRet))
                {
                    lOwnerSent = uRet;
                }
                else
                {
                    lOwnerSent = false;
                }
                if (lOwnerSent)
                {
                    return true;
                }
            }
            return false;
		}

		/// <include file="VOWEDFuncRef.xml" path="Meth[@name='SelectorDoubleClick']/*" />
		public virtual unsafe bool SelectorDoubleClick(XSharp.__Usual uRowNo, XSharp.__Usual uRecNo) {
            // This works the same way as SelectorClick but is gated by bit 262144 and sends
            // SelectorDoubleClick. The event payload is identical, so the owner tells the two
            // apart only by which method is called.
            bool lOwnerSent = false;
            XSharp.__Usual uRet;
            if (((uint)iCallbackMethods & 262144u) != 0)
            {
                uRet = XSharp.RT.Functions.__InternalSend(
                    new XSharp.__Usual(oCommandOwner),
                    "SelectorDoubleClick",
                    new XSharp.__Usual[]{
                    new XSharp.__Usual(new bRowEvent(
                            XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oCommandOwner), "Handle"),
                            273,
                            VOWin32APILibrary.Functions.MAKEWPARAM((ushort)this.ControlID, (ushort)61452),
                            this.Handle(),
                            XSharp.__Usual._NIL,
                            uRowNo,
                            uRecNo))
                    });
                if (XSharp.RT.Functions.IsLogic(uRet))
                {
                    lOwnerSent = uRet;
                }
                else
                {
                    lOwnerSent = false;
                }
                if (lOwnerSent)
                {
                    return true;
                }
            }
            return false;
		}

		/// <include file="VOWEDFuncRef.xml" path="Meth[@name='SetContextMenu']/*" />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "omnuCaption", "omnuData", "omnuFooter", "omnuSelector", "omnuTitle", "omnuRecordGroup" })]
		public virtual XSharp.__Usual SetContextMenu(params XSharp.__Usual[] args) { unsafe { int count = args != null ? args.Length : 0; XSharp.__Usual _omnuCaption = count >= 1 ? args[0] : XSharp.__Usual._NIL; XSharp.__Usual _omnuData = count >= 2 ? args[1] : XSharp.__Usual._NIL; XSharp.__Usual _omnuFooter = count >= 3 ? args[2] : XSharp.__Usual._NIL; XSharp.__Usual _omnuSelector = count >= 4 ? args[3] : XSharp.__Usual._NIL; XSharp.__Usual _omnuTitle = count >= 5 ? args[4] : XSharp.__Usual._NIL; XSharp.__Usual _omnuRecordGroup = count >= 6 ? args[5] : XSharp.__Usual._NIL; 
            // Each argument that is an object replaces the menu at auContextMenu[n, 0]: caption 0,
            // data 1, footer 2, selector 3, title 4, record group 5. A NIL or non-object argument
            // leaves the existing entry, so this call cannot clear a menu. The method always
            // returns true.
            if (XSharp.RT.Functions.IsObject(_omnuCaption))
            {
                auContextMenu[0, 0] = _omnuCaption;
            }
            if (XSharp.RT.Functions.IsObject(_omnuData))
            {
                auContextMenu[1, 0] = _omnuData;
            }
            if (XSharp.RT.Functions.IsObject(_omnuFooter))
            {
                auContextMenu[2, 0] = _omnuFooter;
            }
            if (XSharp.RT.Functions.IsObject(_omnuSelector))
            {
                auContextMenu[3, 0] = _omnuSelector;
            }
            if (XSharp.RT.Functions.IsObject(_omnuTitle))
            {
                auContextMenu[4, 0] = _omnuTitle;
            }
            if (XSharp.RT.Functions.IsObject(_omnuRecordGroup))
            {
                auContextMenu[5, 0] = _omnuRecordGroup;
            }
            return true; } }


    }

}
