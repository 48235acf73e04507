/*
 * Walks and maintains the browser's cell selection table aiSelect, in which each block row holds a
 * start record at index 1, an end record at index 3, a deleted-records setting at index 4 and a
 * sorted column list at index 5, where an empty list covers every open column. SelectionFlags
 * turns the current modes and the pressed keys into a flag word for the caller. SelectionMove
 * rewrites the column lists after columns are moved or removed. SelectionNextRow and
 * SelectionNextColumn together form a cursor over the selected cells, sharing iSelectQueryBlock,
 * iSelectQueryColumn, uSelectQueryRecNo and uSelectQueryNextRecNo, so each row step must come
 * before its column steps.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
    public partial class bBrowser : VO.CustomControl
    {
        /// <summary>
        /// Returns a flag word chosen from the mode symbols, iEditStartFlags and the three key
        /// states; the spacebar and navigation-key branches differ mainly in that Ctrl+Shift on
        /// navigation yields 0x0002 and plain navigation keys yield 0x0040.
        /// </summary>
        public virtual uint SelectionFlags(bool lShiftKeyPressed, bool lControlKeyPressed, bool lSpaceKeyPressed)
        {
            uint dwFlags;

            // With no current mode the keys are ignored and the result is 0x0001.
            if (symCurrentMode == Symbols._none)
            {
                // Nothing to do
                dwFlags = 0x0001u;
            }
            else
            {
                // Setting the top bit of iEditStartFlags forces 0x0005 here, just as the simple
                // select mode does.
                if (lSpaceKeyPressed)
                {
                    // Selecting records with spacebar
                    if (symSelectMode == Symbols._simple || (iEditStartFlags & 0x80000000u) != 0u)
                    {
                        // Selection of single records not allowed
                        dwFlags = 0x0005u;
                    }
                    else if (lShiftKeyPressed)
                    {
                        // Select all in column or area?
                        if (symRowMode != Symbols._absolute)
                            dwFlags = 0x0008u;
                        else if ((__Symbol)PropertyGet(Symbols._rmaselectionmode, Symbols._single) == Symbols._block)
                            dwFlags = 0x0008u;
                        else
                            dwFlags = 0x0004u;

                        // Only the 0x0008 results get a mode bit added, for example Shift+Space in
                        // multipleinrow mode with a non-absolute row mode gives 0x0008 | 0x2000 =
                        // 0x2008.
                        if ((dwFlags & 0x0008u) != 0u)
                        {
                            if (symSelectMode == Symbols._multipleinrow)
                                dwFlags |= 0x2000u;
                            else if (symSelectMode == Symbols._multipleincolumn)
                                dwFlags |= 0x4000u;
                        }
                    }
                    else if (lControlKeyPressed || symSelectMode == Symbols._permanent)
                    {
                        // Select entire row
                        dwFlags = 0x0010u;
                    }
                    else
                    {
                        // Select simple record
                        dwFlags = 0x0005u;
                    }
                }
                else
                {
                    // Selecting records with navigation keys
                    if (symSelectMode == Symbols._simple)
                    {
                        // Selection of single records not allowed
                        dwFlags = 0x0005u;
                    }
                    else if ((iEditStartFlags & 0x80000000u) != 0u)
                    {
                        // Selecting block not allowed
                        dwFlags = 0x0005u;
                    }
                    else if (lShiftKeyPressed)
                    {
                        // Select all in column or area?
                        if (symRowMode != Symbols._absolute)
                            dwFlags = 0x0008u;
                        else if ((__Symbol)PropertyGet(Symbols._rmaselectionmode, Symbols._single) == Symbols._block)
                            dwFlags = 0x0008u;
                        else if (lControlKeyPressed)
                            dwFlags = 0x0002u;
                        else
                            dwFlags = 0x0004u;

                        if ((dwFlags & 0x0008u) != 0u)
                        {
                            if (symSelectMode == Symbols._multipleinrow)
                                dwFlags |= 0x2000u;
                            else if (symSelectMode == Symbols._multipleincolumn)
                                dwFlags |= 0x4000u;
                        }
                    }
                    else if (!lControlKeyPressed && InList(symSelectMode, Symbols._multiple, Symbols._multipleinrow, Symbols._multipleincolumn))
                    {
                        // Selecting only simple records not allowed
                        dwFlags = 0x0005u;
                    }
                    else
                    {
                        // Reached in the simple-free modes when Ctrl is held without Shift, or
                        // when the mode is none of the three multiple modes.
                        dwFlags = 0x0040u;
                    }
                }
            }

            return dwFlags;
        }

        /// <summary>
        /// Moves or drops column numbers inside each block's column list; the record range of a
        /// block is never touched, and the method returns true whether or not anything changed.
        /// </summary>
        [ClipperCallingConvention(new string[] { "iColumnFrom", "iRowFrom", "iColumnTo", "iRowTo", "iColumnCount", "uRowCount" })]
        public virtual __Usual SelectionMove(params __Usual[] args)
        {
            // Missing trailing arguments become NIL so the defaults below can fill them; the
            // fourth argument is read into nothing.
            int argCount = args != null ? args.Length : 0;
            __Usual iColumnFrom = argCount >= 1 ? args[0] : __Usual._NIL;
            __Usual iRowFrom = argCount >= 2 ? args[1] : __Usual._NIL;
            __Usual iColumnTo = argCount >= 3 ? args[2] : __Usual._NIL;
            __Usual iColumnCount = argCount >= 5 ? args[4] : __Usual._NIL;
            __Usual uRowCount = argCount >= 6 ? args[5] : __Usual._NIL;

            bool lNotEntire = false;
            int iRelativePosition;
            int iColumn;
            uint iNumber, iFirstPosition, iSelect, iDeselectedCount;
            uint iColumnMin, iColumnMax;
            int iStepStart = 0;
            __Array aiDeselected;
            __Array aiColumns;

            // An empty start column means the whole set of open columns, from column 1 onward.
            if (Empty(iColumnFrom))
            {
                iColumnFrom = 1;
                iColumnCount = iColumnOpenCount;
            }

            // Column lists are only rewritten when no start row is given; otherwise the method
            // does nothing.
            if (Empty(iRowFrom))
            {
                lNotEntire = true;
                iRowFrom = 1;
            }

            if (IsNil(iColumnCount))
                iColumnCount = 1;

            if (IsNil(uRowCount))
                uRowCount = 0;

            // iColumnMin and iColumnMax bound the columns whose stored numbers can change, and
            // iStepStart is how far a column that is not itself moved shifts.
            if (lNotEntire)
            {
                // A target of 0 drops the columns: every column from iColumnFrom to the last open
                // one is in range, and the ones after the dropped group shift left by
                // iColumnCount.
                if (iColumnTo == 0)
                {
                    iColumnMin = (uint)iColumnFrom;
                    iColumnMax = (uint)iColumnOpenCount;
                    iStepStart = (int)iColumnCount;
                }
                else
                {
                    // Example: from 2 to 5 with count 1 gives min 2, max 5 and step 1, so columns
                    // 3 to 5 shift left by one while column 2 is taken out.
                    iColumnMin = (uint)Min(iColumnFrom, iColumnTo);
                    iColumnMax = (uint)(Max(iColumnFrom, iColumnTo) + iColumnCount - 1);

                    if (iColumnFrom < iColumnTo)
                        iStepStart = (int)iColumnCount;
                    else if (iColumnFrom > iColumnTo)
                        iStepStart = (int)(-iColumnCount);
                }

                // Adding this back later maps a moved column to its new number; with from 2 and to
                // 5 it is -3, so column 2 becomes 2 - (-3) = 5.
                iRelativePosition = (int)(iColumnFrom - iColumnTo);

                // Process in reverse order in case blocks are removed
                for (iSelect = (uint)iSelectCount; iSelect >= 1; iSelect--)
                {
                    // Blocks with an empty list cover all columns and need no change, since no
                    // first position will be found for them.
                    aiColumns = (__Array)aiSelect[(int)iSelect - 1, 5];
                    iNumber = ALen(aiColumns);
                    iFirstPosition = 0;

                    // The list is kept sorted, so the columns in range form one run that starts at
                    // the first match.
                    for (uint i = 1; i <= iNumber; i++)
                    {
                        if (Between(aiColumns[(int)i - 1], iColumnMin, iColumnMax))
                        {
                            iFirstPosition = i;
                            break;
                        }
                    }

                    if (iFirstPosition != 0)
                    {
                        aiDeselected = new __Array();
                        iDeselectedCount = 0;

                        // The columns in the cell list in the selection block get moved as needed
                        // Some can be removed completely if out of range
                        // Others need to be added anew in any column from which they were removed after
                        while (iFirstPosition <= iNumber && Between(aiColumns[(int)iFirstPosition - 1], iColumnMin, iColumnMax))
                        {
                            // ADel shifts the next element into iFirstPosition, so the position is
                            // only advanced in the shifting branch.
                            iColumn = (int)aiColumns[(int)iFirstPosition - 1];

                            // Columns inside the moved group are collected with their new numbers
                            // and removed; for example the list {2,3,4,6} with from 2, to 5 yields
                            // {3,4,6} with 5 waiting to be reinserted.
                            if (Between(iColumn, iColumnFrom, iColumnFrom + iColumnCount - 1))
                            {
                                // Column to be deselected?
                                iDeselectedCount++;
                                AAdd(aiDeselected, iColumn - iRelativePosition);

                                // Remove from specific record selection
                                iNumber--;
                                // ADel keeps the array length and leaves a NIL slot at the end,
                                // which is why iNumber is tracked by hand and the inserts below
                                // can reuse that slot.
                                ADel(aiColumns, iFirstPosition);

                                // With selection over empty area clear the entire area?
                                if (iColumnTo == 0)
                                    ASize(aiColumns, iNumber);
                            }
                            else
                            {
                                // Always need to move
                                aiColumns[(int)iFirstPosition - 1] -= iStepStart;
                                // Continuing the example, 3 and 4 become 2 and 3, and 6 is above
                                // iColumnMax, which ends the loop.
                                iFirstPosition++;
                            }
                        }

                        // Process the cells to be specifically selected anew
                        if (iColumnTo > 0)
                        {
                            // Moved columns are put back in sorted order; in the example 5 lands
                            // before 6, giving {2,3,5,6}.
                            for (uint iDeselected = 1; iDeselected <= iDeselectedCount; iDeselected++)
                            {
                                iColumn = (int)aiDeselected[(int)iDeselected - 1];

                                iFirstPosition = 0;

                                // Find the insert position to keep the columns sorted
                                for (uint i = 1; i <= iNumber; i++)
                                {
                                    // A NIL entry is a trailing slot freed by ADel, so it counts
                                    // as the end of the used part of the list.
                                    if (IsNil(aiColumns[(int)i - 1]) || iColumn <= aiColumns[(int)i - 1])
                                    {
                                        iFirstPosition = i;
                                        break;
                                    }
                                }

                                // No larger column exists, so the column goes into the first
                                // unused slot after the last used entry.
                                if (iFirstPosition == 0)
                                {
                                    iNumber++;
                                    aiColumns[(int)iNumber - 1] = iColumn;
                                }
                                else
                                {
                                    iNumber++;
                                    AIns(aiColumns, iFirstPosition);
                                    aiColumns[(int)iFirstPosition - 1] = iColumn;
                                }
                            }
                        }

                        // When all cells are moved the selection block needs to be removed
                        // This happens only if selection over entire area is being cleared
                        if (iNumber == 0)
                        {
                            // Deleting the block from aiSelect is safe inside the loop because
                            // blocks are walked from the last one down.
                            iSelectCount--;
                            ADel(aiSelect, iSelect);
                            ASize(aiSelect, (uint)iSelectCount);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the next selected column of the block chosen by SelectionNextRow, or 0 when
        /// there are no more or no valid block is current.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public virtual int SelectionNextColumn(params __Usual[] args)
        {
            int iNumber;
            int iColumn = 0;

            if (iSelectQueryBlock > 0 && !(iSelectQueryBlock > iSelectCount))
            {
                // iSelectQueryColumn is reset to 0 by SelectionNextRow, so the first call after a
                // row step starts at 1.
                iSelectQueryColumn++;
                iNumber = (int)ALen((__Array)aiSelect[iSelectQueryBlock - 1, 5]);
                // An empty column list means every open column; each is tried in turn, skipping
                // cells IsCellSelectable rejects while lSelectQueryCondition is set.
                if (iNumber == 0)
                {
                    while (iSelectQueryColumn <= iColumnOpenCount)
                    {
                        if (!lSelectQueryCondition || IsCellSelectable(iSelectQueryColumn, 0, uSelectQueryRecNo))
                        {
                            iColumn = iSelectQueryColumn;
                            break;
                        }
                        iSelectQueryColumn++;
                    }
                }
                else
                {
                    // Here iSelectQueryColumn is a position in the block's list, not a column
                    // number; the column stored at that position is what is returned.
                    while (iSelectQueryColumn <= iNumber)
                    {
                        int iCellColumn = (int)aiSelect[new int[] { iSelectQueryBlock - 1, 5, iSelectQueryColumn - 1 }];
                        if (!lSelectQueryCondition || IsCellSelectable(iCellColumn, 0, uSelectQueryRecNo))
                        {
                            iColumn = iCellColumn;
                            break;
                        }
                        iSelectQueryColumn++;
                    }
                }
            }

            return iColumn;
        }

        /// <summary>
        /// Advances the cursor to the next selected record and returns its record number, or 0 when
        /// the selection is exhausted; the server's position and deleted setting are put back
        /// before returning.
        /// </summary>
        [ClipperCallingConvention(new string[] { "iOptions" })]
        public virtual __Usual SelectionNextRow(params __Usual[] args)
        {
            int argCount = args != null ? args.Length : 0;
            __Usual iOptions = argCount >= 1 ? args[0] : __Usual._NIL;
            __Usual uNextRecNo, uRecNo;
            __Array aiRecordSave;
            bool lRecordDeleted;
            bRecordGroupItem oGroupItem;

            // Bit 1 of iOptions turns on the record group handling further down.
            if (!IsNumeric(iOptions))
                iOptions = 0u;

            // Start with nothing
            uNextRecNo = 0;
            // Any row step restarts the column cursor for SelectionNextColumn.
            iSelectQueryColumn = 0;

            // In single block mode each block stands for one record, so every call moves to the
            // next block.
            if (SelectionBlockMode == Symbols._single)
            {
                // Next block in the selection table
                iSelectQueryBlock++;

                if (iSelectQueryBlock <= iSelectCount)
                {
                    // Fetch the record number from the table
                    uSelectQueryRecNo = aiSelect[iSelectQueryBlock - 1, 1];

                    // A stored record number of 0 takes the record that followed the previous
                    // query record.
                    if (uSelectQueryRecNo == 0)
                    {
                        // Block marked for expanding the selection
                        uSelectQueryRecNo = uSelectQueryNextRecNo;
                    }

                    // Only if the record number is not zero and not beyond EOF
                    if (uSelectQueryRecNo != 0 && uSelectQueryRecNo != uEoFRecNo)
                        uNextRecNo = uSelectQueryRecNo;
                }
            }
            else
            {
                // In range mode the cursor stays in a block until it has returned the block's end
                // record, then jumps to the next block's start record.
                if (iSelectQueryBlock <= iSelectCount)
                {
                    // Completely processed this block?
                    if (uSelectQueryRecNo == aiSelect[iSelectQueryBlock - 1, 3])
                    {
                        // Next block in the selection table
                        iSelectQueryBlock++;

                        if (iSelectQueryBlock <= iSelectCount)
                        {
                            // Fetch the record number from the table
                            uSelectQueryRecNo = aiSelect[iSelectQueryBlock - 1, 1];

                            // Only if the record number is not zero and not beyond EOF
                            if (uSelectQueryRecNo != 0 && uSelectQueryRecNo != uEoFRecNo)
                                uNextRecNo = uSelectQueryRecNo;
                        }
                    }
                    else
                    {
                        // Block to be further scanned
                        uSelectQueryRecNo = uSelectQueryNextRecNo;

                        // Only if the record number is not zero and not beyond EOF
                        if (uSelectQueryRecNo != 0 && uSelectQueryRecNo != uEoFRecNo)
                            uNextRecNo = uSelectQueryRecNo;
                    }
                }
            }

            // The server is moved only to work out the following record, which is kept in
            // uSelectQueryNextRecNo for the next call.
            if (uNextRecNo > 0)
            {
                BeginSequence();
                aiRecordSave = RecordSave();
                // The block's own deleted setting governs the skip; the previous setting is kept
                // so it can be restored afterwards.
                lRecordDeleted = XSharp.Core.Functions.SetDeleted((bool)aiSelect[iSelectQueryBlock - 1, 4]);

                // Go to the selectable record
                if (uNextRecNo != IVarGet(oServer, "RecNo"))
                    Send(new __Usual(oServer), "Goto", uNextRecNo);

                // Without groups, or without option bit 1, the next record is simply the one a
                // single Skip reaches.
                if (!ExistRecordGroups() || ((uint)iOptions & 1u) == 0u)
                {
                    // Plain skip when no record groups exist or the option flag is not set
                    Send(new __Usual(oServer), "Skip", 1);
                    uSelectQueryNextRecNo = IVarGet(oServer, "RecNo");
                }
                else
                {
                    // Remember the current record before skipping
                    uRecNo = IVarGet(oServer, "RecNo");

                    // Skip into the record groups
                    __Skip(1);
                    if (ExistRecordGroupHeaders())
                    {
                        // The loop ends when a skip no longer changes the record, for example at
                        // the end of the data, so it cannot spin forever.
                        while (IVarGet(oServer, "RecNo") != uRecNo)
                        {
                            // Skip all following records in the group
                            // in case the parent is closed
                            oGroupItem = oRecordGroup.ItemList.ItemFromRecNo(IVarGet(oServer, "RecNo"), 1u);
                            // When the record has no item in the group's item list, Eval with this
                            // fixed value supplies the item instead.
                            if (oGroupItem == null)
                                oGroupItem = oRecordGroup.Eval(0xF0000000u);

                            // Stop at the first record whose parent is open or which has no group
                            // item; records under closed parents are skipped over.
                            if (oGroupItem == null || oGroupItem.IsParentOpen(true))
                                break;

                            uRecNo = IVarGet(oServer, "RecNo");
                            __Skip(1);
                        }
                    }

                    // Stored before the check below, so the recursive call continues from the
                    // record after the hidden one.
                    uSelectQueryNextRecNo = IVarGet(oServer, "RecNo");

                    // Group item of the query record
                    oGroupItem = oRecordGroup.ItemList.ItemFromRecNo(uNextRecNo, 1u);
                    if (oGroupItem == null)
                        oGroupItem = oRecordGroup.Eval(0xF0000000u);

                    // If parent of query record is closed, continue with the next one
                    if (oGroupItem != null && !oGroupItem.IsParentOpen(true))
                        uNextRecNo = SelectionNextRow(iOptions);
                }

                // Settings are restored in reverse order of saving, and EndSequence closes the
                // BeginSequence opened above.
                XSharp.Core.Functions.SetDeleted(lRecordDeleted);
                RecordRestore(aiRecordSave);
                EndSequence();
            }

            // A record number of 0 means no further selected record was found.
            return uNextRecNo;
        }
    }
}
