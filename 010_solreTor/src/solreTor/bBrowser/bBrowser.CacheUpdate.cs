/*
 * Fills part or all of a browser's row cache. For a requested range of frozen and scrolling
 * columns and a starting grid row, it walks the data server record by record. It writes one row
 * entry into auRecord and cell entries into auFreeze and auData, until the summed row heights pass
 * the height of srcDataArea or the requested row count runs out. When record groups exist it puts
 * group header rows ahead of records, hides records of closed groups and styles group rows; once
 * the data ends it pads the rest with end rows. The server position is saved first and restored
 * last, the fill runs between BeginSequence and EndSequence, and lInFillBuffer turns away a nested
 * call while a fill runs.
 */
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
    public partial class bBrowser : VO.CustomControl
    {
        /// <summary>
        /// Takes its five arguments through a params array, so callers may omit trailing ones;
        /// missing ones become NIL and get defaults. Returns false without touching the cache when
        /// a fill is already running and true after a completed fill. After restoring the server
        /// position, sequence and info area, it rethrows any exception. Options bits 8, 16 and 32
        /// afterwards trim the cache to the visible area and update iRowVisible and uLastRow;
        /// lNoMoreData is updated after every completed fill.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "iColumnFrom", "iColumnTo", "uRowFrom", "iRowCount", "iOptions" })]
        public virtual XSharp.__Usual CacheUpdate(params XSharp.__Usual[] args)
        {
            // cache row fields
            const int BRI_RECPOS = 0;
            const int BRI_FORECOLOR = 1;
            const int BRI_ROWHEIGHT = 2;
            const int BRI_FONT = 3;
            const int BRI_ROWNO = 4;
            const int BRI_BACKSELCOL = 5;
            const int BRI_RECORDGROUPITEM = 6;
            const int BRI_RECORDHEADER = 7;
            const int BRI_RECGRPSELALL = 8;
            const int BRI_GRIDCOLOR = 9;
            // BRI_FLAGS holds a combination of the BRF_ bits below; BRI_RECPOS is negated for
            // group header rows and set to uEoFRecNo for rows past the end of data.
            const int BRI_FLAGS = 10;
            // cell fields
            const int BF_DATA = 0;
            // Each cell is an array indexed by these BF_ values, stored at auFreeze or auData
            // [column cell, cache row]; see SetCell.
            const int BF_TEXT = 1;
            const int BF_DELETED = 2;
            const int BF_COLORS = 3;
            const int BF_FONT = 4;
            const int BF_SELECTED = 5;
            const int BF_GRID = 6;
            // row flags
            const uint BRF_EOF = 1u;
            const uint BRF_DELETED = 2u;
            const uint BRF_GROUP = 4u;
            // BRF_GROUPHEADER (12) contains the BRF_GROUP bit (4) plus bit 8, so a test for
            // BRF_GROUP also matches header rows.
            const uint BRF_GROUPHEADER = 12u;
            const uint FLAG_BACKGROUND_IMAGE = 2u;
            const uint RECORDGROUP_EVAL = 0xF0000000u;

            // args may be null or shorter than five; every missing argument starts as NIL.
            int iArgCount = args == null ? 0 : args.Length;
            XSharp.__Usual iColumnFrom = iArgCount < 1 ? XSharp.__Usual._NIL : args[0];
            XSharp.__Usual iColumnTo = iArgCount < 2 ? XSharp.__Usual._NIL : args[1];
            XSharp.__Usual uRowFrom = iArgCount < 3 ? XSharp.__Usual._NIL : args[2];
            XSharp.__Usual iRowCount = iArgCount < 4 ? XSharp.__Usual._NIL : args[3];
            XSharp.__Usual iOptions = iArgCount < 5 ? XSharp.__Usual._NIL : args[4];

            bool lColumnFromDefault = false;
            bool lColumnToDefault = false;
            int iFreezeFrom = 0;
            int iFreezeTo = 0;
            uint dwOptions = 0u;
            bool lDoCachePosition = false;
            bool lScroll = false;
            // uGVIRecNo is the 1-based index into auRecord of the row to be written next.
            uint uGVIRecNo = 0u;
            // iColCount holds the number of rows currently in auRecord, not a column count.
            uint iColCount = 0u;
            int iGroupTopLevel = 0;
            XSharp.__Usual uGroupTopRecNo = XSharp.__Usual._NIL;
            // cacheAreaSize is the pixel height of the data area and iDataAreaY the summed heights
            // of cached rows before the one being written; the fill loop compares the two.
            int cacheAreaSize = 0;
            int iDataAreaY = 0;
            bRecordGroupItem orgiTemp = null;
            bRecordGroupItem orgiNew = null;
            bRecordGroupItem orgiPrev = null;
            bRecordGroupItem orgiPrevParent = null;
            XSharp.__Usual uInfo = XSharp.__Usual._NIL;
            bInfoInReadProcess oInfo = null;
            uint dwTickStart = 0u;
            uint dwTickNow = 0u;
            uint dwTickDiff = 0u;
            bool lInfoVisibleSwitched = false;
            bool lSequenceOpen = false;
            int iInfoVisibleSaved = 0;
            bool isRecordGroupBrowse = false;
            XSharp.__Array aSave = null;
            XSharp.__Usual uRecNo = XSharp.__Usual._NIL;
            XSharp.__Usual uLastRecNo = XSharp.__Usual._NIL;
            XSharp.__Usual uVisualRowNo = XSharp.__Usual._NIL;
            XSharp.__Usual uRowNo = XSharp.__Usual._NIL;
            XSharp.__Usual uGroupValue = XSharp.__Usual._NIL;
            XSharp.__Usual uGroupInfo = XSharp.__Usual._NIL;
            bool lEofReached = false;
            bool lEndOfData = false;
            XSharp.__Symbol symSelectionMode = default;
            XSharp.__Array aBackGround = null;
            XSharp.__Array aSelectInfo = null;
            XSharp.__Array aParentGroups = null;
            int iLevelCnt = 0;
            int iLevelNo = 0;
            int iGroupRowHeight = 0;
            int iRecordGroupBrowseStyleCorr = 0;
            uint dwRowFlags = 0u;
            bool lFillRecord = false;
            bool lGroupRowAdded = false;
            bool lNewGroupValue = false;
            bool lGroupShown = false;
            VO.Color oFColTemp = null;
            VO.Brush oBColTemp = null;
            VO.Font oFNtemp = null;
            bGrid oGDTemp = null;
            bViewStyle oGroupView = null;
            bRecordGroupLevel oLevel = null;
            uint uLevelCount = 0u;
            uint uFoundRow = 0u;

            try
            {
                // A call made while a fill is in progress returns false at once; every other exit
                // below clears the flag, the exception path included.
                if (lInFillBuffer)
                {
                    return false;
                }
                lInFillBuffer = true;
                //
                // Parameter
                //
                if (IsNil(iColumnTo))
                {
                    lColumnToDefault = true;
                    iColumnTo = iLastColumn;
                }
                else if (iColumnTo <= iFreeze)
                {
                    iFreezeTo = (int)iColumnTo;
                    iColumnTo = 0;
                }
                else if (iColumnTo > iLastColumn)
                {
                    iColumnTo = iLastColumn;
                }
                // A NIL start fills the frozen block from column 1 plus the scrolling columns from
                // iFirstColumn. Example: iFreeze 2 and iColumnTo NIL give iColumnTo = iLastColumn,
                // iFreezeFrom 1, iFreezeTo Min(2, iLastColumn), iColumnFrom = iFirstColumn.
                if (IsNil(iColumnFrom))
                {
                    lColumnFromDefault = true;
                    iFreezeFrom = 1;
                    if (iColumnTo == 0)
                    {
                        iFreezeTo = (int)Min(iFreeze, iColumnOpenCount);
                    }
                    else
                    {
                        iFreezeTo = (int)Min(iFreeze, iColumnTo);
                    }
                    iColumnFrom = iFirstColumn;
                }
                else if (iColumnFrom <= iFreeze)
                {
                    iFreezeFrom = (int)iColumnFrom;
                    if (iColumnTo == 0)
                    {
                        iFreezeTo = (int)Min(iFreeze, iColumnOpenCount);
                    }
                    else
                    {
                        iFreezeTo = (int)Min(iFreeze, iColumnTo);
                    }
                    iColumnFrom = Min(iColumnTo, iFirstColumn);
                }
                // uRowFrom is a grid row number relative to uFirstRow, the first row held in the
                // cache.
                if (IsNil(uRowFrom))
                {
                    uRowFrom = uFirstRow;
                }
                // Without numeric options the default 56 sets bits 8, 16 and 32, which below
                // update uLastRow, set iRowVisible and trim the cache to the data area; bit 4 is
                // added when no row count is given.
                if (!IsNumeric(iOptions))
                {
                    iOptions = 56u;
                    if (IsNil(iRowCount))
                    {
                        iOptions = (uint)iOptions | 4u;
                    }
                }
                dwOptions = (uint)iOptions;
                // Bit 1 fills from the server's current record without a Goto; bit 2 refills rows
                // already cached from the record numbers stored in them. Example: uFirstRow 10 and
                // uRowFrom 12 give uGVIRecNo 3, the third cached row.
                lDoCachePosition = (dwOptions & 1u) != 0u;
                lScroll = (dwOptions & 2u) != 0u;
                uGVIRecNo = (uint)(uRowFrom - uFirstRow + 1);
                //
                // Keep or clear the cache
                //
                if (IsNumeric(iRowCount) | lScroll | lColumnFromDefault | lColumnToDefault)
                {
                    CacheResize(0u, (uint)(iLastColumn - iFirstColumn + 1), 1u);
                    iColCount = ALen(auRecord);
                    if (lScroll)
                    {
                        if (!IsNumeric(iRowCount))
                        {
                            if (uGVIRecNo > iColCount)
                            {
                                iRowCount = 0;
                            }
                            else
                            {
                                iRowCount = iColCount - uGVIRecNo + 1u;
                            }
                        }
                        else if (iRowCount > iColCount)
                        {
                            iRowCount = iColCount;
                        }
                    }
                }
                else if (uGVIRecNo == 1u)
                {
                    auFreeze = new XSharp.__Array(new XSharp.__Usual[0]);
                    auData = new XSharp.__Array(new XSharp.__Usual[0]);
                    auRecord = new XSharp.__Array(new XSharp.__Usual[0]);
                    iColCount = 0u;
                }
                else
                {
                    // A fill from a later row resizes the cache to uGVIRecNo - 1 rows, so rows are
                    // appended again from that point, then resizes the columns.
                    iColCount = ALen(auRecord);
                    if (uGVIRecNo <= iColCount)
                    {
                        CacheResize(uGVIRecNo - 1u, 0u, 2u);
                        iColCount = uGVIRecNo - 1u;
                    }
                    CacheResize(0u, (uint)(iLastColumn - iFirstColumn + 1), 1u);
                }
                // A start row past the end of the cache is pulled back to the first free row so no
                // gap is left. Example: 3 cached rows and uGVIRecNo 7 give 4.
                if (uGVIRecNo > iColCount + 1u)
                {
                    uGVIRecNo = iColCount + 1u;
                }
                // Bit 64: when refilling from the top and the first cached row belongs to a group
                // item with LevelNo above 1, that level and the row's record number are kept. Abs
                // is used because header rows store negated numbers. Both later limit how many
                // header rows go above that same record.
                if ((dwOptions & 64u) != 0u && uGVIRecNo == 1u && iColCount >= 1u)
                {
                    orgiTemp = (bRecordGroupItem)XSharp.__Usual.ToObject(auRecord[0, BRI_RECORDGROUPITEM]);
                    if (!Empty(orgiTemp) && orgiTemp.LevelNo > 1)
                    {
                        iGroupTopLevel = orgiTemp.LevelNo;
                        uGroupTopRecNo = Abs(auRecord[0, BRI_RECPOS]);
                    }
                }
                // The height counts both edges, hence the +1. The sum starts with the heights of
                // the kept rows before uGVIRecNo. Example: kept rows of 20 and 24 pixels give
                // iDataAreaY 44.
                cacheAreaSize = checked(srcDataArea.bottom - srcDataArea.top + 1);
                iDataAreaY = 0;
                if (uGVIRecNo != 1u)
                {
                    AEval(auRecord, new XSharp.CodeBlock(new Transformer<XSharp.__Usual, XSharp.__Usual>(uRow =>
                    {
                        iDataAreaY = (int)(iDataAreaY + ((XSharp.__Array)uRow)[BRI_ROWHEIGHT]);
                        return iDataAreaY;
                    }), " {|x| iDataAreaY += x[BRI_ROWHEIGHT]}"), 1, uGVIRecNo - 1u);
                }
                //
                // Read progress info
                //
                uInfo = GetInfo(4);
                if (!Empty(uInfo))
                {
                    uInfo = GetInfoData(4);
                    if (IsInstanceOfUsual(uInfo, (string)Symbols._binfoinreadprocess))
                    {
                        oInfo = (bInfoInReadProcess)XSharp.__Usual.ToObject(uInfo);
                        oInfo.RecPos = 0;
                        if (IsNumeric(iRowCount))
                        {
                            oInfo.RecCount = iRowCount;
                        }
                        else
                        {
                            oInfo.RecCount = Integer(Floor((cacheAreaSize - iDataAreaY) / iRowHeight)) + 1;
                        }
                        dwTickStart = VOWin32APILibrary.Functions.GetTickCount();
                    }
                }
                // lSequenceOpen records that EndSequence is owed, so the exception path calls it
                // only after BeginSequence ran.
                lInfoVisibleSwitched = false;
                isRecordGroupBrowse = ExistRecordGroups();
                BeginSequence();
                lSequenceOpen = true;
                //
                // Record Save and Goto
                //
                if (!lDoCachePosition)
                {
                    aSave = RecordSave();
                    if (!lScroll)
                    {
                        if (uGVIRecNo == 1u)
                        {
                            uRecNo = uFirstRecNo;
                        }
                        else if (Empty(auRecord[(int)uGVIRecNo - 2, BRI_RECPOS]))
                        {
                            uRecNo = 0;
                        }
                        else
                        {
                            uRecNo = auRecord[(int)uGVIRecNo - 2, BRI_RECPOS];
                        }
                        // Header rows store negated record numbers, hence Abs; Goto is left out
                        // when the server is already there.
                        if (Abs(uRecNo) != IVarGet(oServer, "RecNo"))
                        {
                            Send(oServer, "Goto", Abs(uRecNo));
                        }
                        // A positive previous number is a record row, so the next record is one
                        // skip on. Otherwise the previous row is a header or empty: the server
                        // stays on that record while the header's group is open, because the
                        // record under the header is still to be listed, and skips past it when
                        // the group is closed.
                        if (uGVIRecNo > 1u)
                        {
                            if (uRecNo > 0)
                            {
                                __Skip(1);
                            }
                            else
                            {
                                orgiNew = (bRecordGroupItem)XSharp.__Usual.ToObject(auRecord[(int)uGVIRecNo - 2, BRI_RECORDGROUPITEM]);
                                if (!Empty(orgiNew) && !orgiNew.IsOpen())
                                {
                                    __Skip(1);
                                }
                            }
                        }
                    }
                }
                else if (IsNil(iRowCount) || iRowCount > 1)
                {
                    aSave = RecordSave();
                    lDoCachePosition = false;
                }
                else if (isRecordGroupBrowse)
                {
                    aSave = RecordSave();
                }
                // uLastRecNo is the record number of the previous cached row; a read that returns
                // that same number, 0 or uEoFRecNo counts as the end of data.
                if (uGVIRecNo > 1u && !IsNil(auRecord[(int)uGVIRecNo - 2, BRI_RECPOS]))
                {
                    uLastRecNo = auRecord[(int)uGVIRecNo - 2, BRI_RECPOS];
                }
                else
                {
                    uLastRecNo = 0;
                }
                lEofReached = false;
                symSelectionMode = SelectionBlockMode;
                // uRowNo counts grid rows from uRowFrom; header rows also take a number, hidden
                // records do not.
                uRowNo = uRowFrom;
                //
                // Cache füllen
                //
                while (iDataAreaY <= cacheAreaSize)
                {
                    // A numeric row count is decremented for every row written, header rows
                    // included; at 0 or below the fill ends.
                    if (IsNumeric(iRowCount) && iRowCount <= 0)
                    {
                        break;
                    }
                    // After TimeoutInfoShow ticks, the info area is switched to progress display
                    // and its old iInfoVisible kept. From then on, if ProgressEnabled, every row
                    // updates RecPos and redraws the info area.
                    if (!Empty(oInfo) && oInfo.TimeoutInfoShow != 0u)
                    {
                        if (!lInfoVisibleSwitched)
                        {
                            dwTickNow = VOWin32APILibrary.Functions.GetTickCount();
                            // GetTickCount wraps around, so a current value below the start is
                            // measured across the wrap. Example: start uint.MaxValue - 10 and now
                            // 5 give 15.
                            if (dwTickNow < dwTickStart)
                            {
                                dwTickDiff = checked(uint.MaxValue - dwTickStart + dwTickNow);
                            }
                            else
                            {
                                dwTickDiff = checked(dwTickNow - dwTickStart);
                            }
                            if (dwTickDiff >= oInfo.TimeoutInfoShow)
                            {
                                lInfoVisibleSwitched = true;
                                iInfoVisibleSaved = iInfoVisible;
                                iInfoVisible = 4;
                                oInfo.RecPos = uGVIRecNo;
                                Redraw(Symbols._info, true);
                            }
                        }
                        else if (oInfo.ProgressEnabled)
                        {
                            oInfo.RecPos = uGVIRecNo;
                            Redraw(Symbols._info, true);
                        }
                    }
                    // Scroll refill: the record comes from the cached row being rewritten, and a
                    // negative number (header row) is made positive. A row with no record number
                    // moves the server one record on instead. When symServerType is _sql, Goto is
                    // sent even if RecNo already matches.
                    if (lScroll)
                    {
                        uRecNo = auRecord[(int)uGVIRecNo - 1, BRI_RECPOS];
                        if (IsNil(uRecNo))
                        {
                            __Skip(1);
                        }
                        else
                        {
                            if (uRecNo < 0)
                            {
                                uRecNo = Abs(uRecNo);
                            }
                            if (IVarGet(oServer, "RecNo") != uRecNo)
                            {
                                Send(oServer, "Goto", uRecNo);
                            }
                            else if (symServerType == Symbols._sql)
                            {
                                Send(oServer, "Goto", uRecNo);
                            }
                        }
                    }
                    // End of data is taken when it was already reached, when the record did not
                    // change from the previous row, or when it is 0 or uEoFRecNo. In scroll mode
                    // it is also taken when the cached row was already flagged BRF_EOF.
                    uRecNo = IVarGet(oServer, "RecNo");
                    if (!lEofReached && uRecNo != uLastRecNo && uRecNo != 0 && uRecNo != uEoFRecNo)
                    {
                        lEndOfData = lScroll && ((uint)auRecord[(int)uGVIRecNo - 1, BRI_FLAGS] & BRF_EOF) != 0u;
                    }
                    else
                    {
                        lEndOfData = true;
                    }
                    if (lEndOfData)
                    {
                        // The first end row moves the server to uEoFRecNo and takes its visual row
                        // number from CurrentVisualRowNo; later end rows just count that number
                        // up.
                        if (!lEofReached)
                        {
                            lEofReached = true;
                            if (uRecNo != uEoFRecNo)
                            {
                                Send(oServer, "Goto", uEoFRecNo);
                                uRecNo = uEoFRecNo;
                            }
                            uVisualRowNo = CurrentVisualRowNo();
                        }
                        else
                        {
                            uVisualRowNo = uVisualRowNo + 1;
                        }
                        // A row is appended only when writing past the cache end; otherwise the
                        // row at uGVIRecNo is overwritten.
                        if (iColCount < uGVIRecNo)
                        {
                            CacheRowAdd();
                            iColCount++;
                        }
                        // FREEZE Data
                        if (iFreezeTo > 0)
                        {
                            // Frozen cells are indexed by column number minus 1 and scrolling
                            // cells relative to iFirstColumn. Past the end of data both are
                            // cleared, keeping each column's background spec when
                            // FLAG_BACKGROUND_IMAGE is set in iFlags.
                            for (int iCol = iFreezeFrom; iCol <= iFreezeTo; iCol++)
                            {
                                ClearCells(auFreeze, iCol - 1, ColumnBackground(iCol));
                            }
                        }
                        // SCROLL Data
                        if (iColumnTo > 0)
                        {
                            for (int iCol = (int)iColumnFrom; iCol <= iColumnTo; iCol++)
                            {
                                ClearCells(auData, iCol - iFirstColumn, ColumnBackground(iCol));
                            }
                        }
                        // With a background image, the row's BRI_FORECOLOR slot gets a spec
                        // holding the data view background; otherwise it is null.
                        if ((iFlags & FLAG_BACKGROUND_IMAGE) != 0u && !Empty(oDataView) && !Empty(oDataView.Background))
                        {
                            aBackGround = BackgroundSpec(oDataView.Background);
                        }
                        else
                        {
                            aBackGround = null;
                        }
                        // End rows store uEoFRecNo, the default row height and only the BRF_EOF
                        // flag; they pad the cache until it covers the data area or the row count
                        // is used up.
                        int iRow = (int)uGVIRecNo - 1;
                        auRecord[iRow, BRI_RECPOS] = uEoFRecNo;
                        auRecord[iRow, BRI_ROWNO] = uVisualRowNo;
                        auRecord[iRow, BRI_FORECOLOR] = aBackGround;
                        auRecord[iRow, BRI_FONT] = XSharp.__Usual._NIL;
                        auRecord[iRow, BRI_ROWHEIGHT] = iRowHeight;
                        auRecord[iRow, BRI_BACKSELCOL] = (XSharp.__Array)null;
                        auRecord[iRow, BRI_RECORDGROUPITEM] = XSharp.__Usual._NIL;
                        auRecord[iRow, BRI_RECORDHEADER] = XSharp.__Usual._NIL;
                        auRecord[iRow, BRI_RECGRPSELALL] = XSharp.__Usual._NIL;
                        auRecord[iRow, BRI_GRIDCOLOR] = XSharp.__Usual._NIL;
                        auRecord[iRow, BRI_FLAGS] = BRF_EOF;
                        iDataAreaY = (int)(iDataAreaY + auRecord[iRow, BRI_ROWHEIGHT]);
                        uGVIRecNo++;
                        if (IsNumeric(iRowCount))
                        {
                            iRowCount = iRowCount - 1;
                        }
                    }
                    else
                    {
                        // RECORD Data
                        lFillRecord = true;
                        // lFillRecord turns false when the record must not get its own row: its
                        // header row was rewritten in a scroll or single-position pass, or its
                        // group is closed.
                        lGroupRowAdded = false;
                        uVisualRowNo = CurrentVisualRowNo();
                        dwRowFlags = 0u;
                        if ((bool)IVarGet(oServer, "Deleted"))
                        {
                            dwRowFlags = dwRowFlags | BRF_DELETED;
                        }
                        oFColTemp = null;
                        oBColTemp = null;
                        oFNtemp = null;
                        oGDTemp = null;
                        iRecordGroupBrowseStyleCorr = 0;
                        // Group browse: aSelectInfo gets one [item, group info] pair per level for
                        // this record. The item is looked up by record number and evaluated anew
                        // when missing or when its stored value no longer matches the level's
                        // group value.
                        if (isRecordGroupBrowse)
                        {
                            iLevelCnt = oRecordGroup.LevelList.Count;
                            aSelectInfo = ArrayNew((uint)iLevelCnt, 2);
                            orgiNew = oRecordGroup.ItemList.ItemFromRecNo(uRecNo, 1u);
                            if (orgiNew == null)
                            {
                                orgiNew = oRecordGroup.Eval(RECORDGROUP_EVAL);
                            }
                            else if (IsGroupValueChanged(orgiNew))
                            {
                                oRecordGroup.RemoveItemFromGroup(uRecNo);
                                orgiNew = oRecordGroup.Eval(RECORDGROUP_EVAL);
                            }
                            if (!Empty(orgiNew))
                            {
                                orgiTemp = orgiNew;
                                // Walk from the record's item up through its parents. A level's
                                // group info is computed only when the item differs from the one
                                // stored at that level for the previous row; otherwise it is
                                // copied from that row. The walk stops at an item whose parent is
                                // not a bRecordGroupItem.
                                while (!Empty(orgiTemp))
                                {
                                    iLevelNo = orgiTemp.LevelNo;
                                    if (iLevelNo > 0 && iLevelNo <= iLevelCnt)
                                    {
                                        aSelectInfo[iLevelNo - 1, 0] = orgiTemp;
                                        if (uGVIRecNo != 1u)
                                        {
                                            lNewGroupValue = auRecord[new int[] { (int)uGVIRecNo - 2, BRI_RECGRPSELALL, iLevelNo - 1, 0 }] != orgiTemp;
                                        }
                                        else
                                        {
                                            lNewGroupValue = true;
                                        }
                                        if (lNewGroupValue)
                                        {
                                            if (Empty(orgiTemp.Level) || Empty(orgiTemp.Level.GroupInfo))
                                            {
                                                uGroupInfo = XSharp.__Usual._NIL;
                                            }
                                            else if (orgiTemp.RecNo == uRecNo || orgiTemp.RecNo == -1)
                                            {
                                                uGroupInfo = orgiTemp.Level.GroupInfo.GetValue();
                                            }
                                            else
                                            {
                                                Send(oServer, "GoTo", orgiTemp.RecNo);
                                                uGroupInfo = orgiTemp.Level.GroupInfo.GetValue();
                                                Send(oServer, "GoTo", uRecNo);
                                            }
                                            aSelectInfo[iLevelNo - 1, 1] = uGroupInfo;
                                        }
                                        else
                                        {
                                            aSelectInfo[iLevelNo - 1, 1] = auRecord[new int[] { (int)uGVIRecNo - 2, BRI_RECGRPSELALL, iLevelNo - 1, 1 }];
                                        }
                                        if (!IsInstanceOf(orgiTemp.Parent, (string)Symbols._brecordgroupitem))
                                        {
                                            break;
                                        }
                                    }
                                    orgiTemp = (bRecordGroupItem)orgiTemp.Parent;
                                }
                                // In scroll or single-position mode, a cached row with a negative
                                // number is a header row. It is rewritten from its cached group
                                // item with the level's view style and height, and the record gets
                                // no row in this pass. A positive cached number leaves the headers
                                // alone and only the record row is refilled.
                                if ((lScroll | lDoCachePosition) && !Empty(auRecord[(int)uGVIRecNo - 1, BRI_RECPOS]))
                                {
                                    if (auRecord[(int)uGVIRecNo - 1, BRI_RECPOS] < 0)
                                    {
                                        // group row already in the cache
                                        orgiTemp = (bRecordGroupItem)XSharp.__Usual.ToObject(auRecord[(int)uGVIRecNo - 1, BRI_RECORDGROUPITEM]);
                                        oGroupView = orgiTemp.Level.GroupView;
                                        ApplyViewStyle();
                                        ClearGroupRowCells();
                                        iGroupRowHeight = orgiTemp.Level.GroupRowHeight;
                                        if (iGroupRowHeight == -1)
                                        {
                                            iGroupRowHeight = iRowHeight;
                                        }
                                        WriteGroupRow(0);
                                        lFillRecord = false;
                                        lGroupRowAdded = true;
                                    }
                                }
                                else
                                {
                                    // For a normal fill, the previous record's group item comes
                                    // from the previous cached row. At uTopRecNo there is none.
                                    // Otherwise the server steps back one record, re-evaluates
                                    // that record's item if its value changed, and returns to
                                    // uRecNo.
                                    if (uGVIRecNo > 1u)
                                    {
                                        orgiPrev = (bRecordGroupItem)XSharp.__Usual.ToObject(auRecord[(int)uGVIRecNo - 2, BRI_RECORDGROUPITEM]);
                                    }
                                    else if (uRecNo == uTopRecNo)
                                    {
                                        orgiPrev = null;
                                    }
                                    else
                                    {
                                        __Skip(-1);
                                        orgiPrev = oRecordGroup.ItemList.ItemFromRecNo(IVarGet(oServer, "RecNo"), 1u);
                                        if (!Empty(orgiPrev) && IsGroupValueChanged(orgiPrev))
                                        {
                                            oRecordGroup.RemoveItemFromGroup(IVarGet(oServer, "RecNo"));
                                            orgiPrev = oRecordGroup.Eval(RECORDGROUP_EVAL);
                                        }
                                        Send(oServer, "Goto", uRecNo);
                                    }
                                    // collect the group levels that start with this record
                                    aParentGroups = new XSharp.__Array(new XSharp.__Usual[0]);
                                    orgiTemp = orgiNew;
                                    orgiPrevParent = orgiPrev;
                                    // Climb the parents of this record's item and of the previous
                                    // record's item in step, collecting parents whose RecNo is -1
                                    // until both chains reach the same parent; aParentGroups ends
                                    // up innermost first.
                                    while (IsInstanceOf(orgiTemp.Parent, (string)Symbols._brecordgroupitem) && IVarGet(orgiTemp.Parent, "RecNo") == -1 && (Empty(orgiPrevParent) || orgiTemp.Parent != orgiPrevParent.Parent))
                                    {
                                        if (!Empty(orgiPrevParent))
                                        {
                                            if (IsInstanceOf(orgiPrevParent.Parent, (string)Symbols._brecordgroupitem))
                                            {
                                                orgiPrevParent = (bRecordGroupItem)orgiPrevParent.Parent;
                                            }
                                            else
                                            {
                                                orgiPrevParent = null;
                                            }
                                        }
                                        orgiTemp = (bRecordGroupItem)orgiTemp.Parent;
                                        AAdd(aParentGroups, orgiTemp);
                                    }
                                    uLevelCount = ALen(aParentGroups);
                                    // Bit 64 case: for the first row showing the remembered top
                                    // record, the header count comes from the level count instead.
                                    // Example: 4 levels and top level 3 give 2.
                                    if (uGVIRecNo == 1u && iGroupTopLevel > 0 && uGroupTopRecNo == uRecNo)
                                    {
                                        uLevelCount = (uint)Max(0, checked(oRecordGroup.LevelList.Count - iGroupTopLevel + 1));
                                    }
                                    // Headers are handled outermost first. A header already cached
                                    // before this row, or one whose group the previous record also
                                    // belongs to, is not written again; if that group is closed,
                                    // the record is hidden.
                                    for (uint uLevel = uLevelCount; uLevel >= 1u; uLevel--)
                                    {
                                        orgiTemp = (bRecordGroupItem)XSharp.__Usual.ToObject(aParentGroups[(int)uLevel - 1]);
                                        uFoundRow = AScan(auRecord, new XSharp.CodeBlock(new Transformer<XSharp.__Usual, XSharp.__Usual>(uRow => XSharp.__Usual.ToObject(((XSharp.__Array)uRow)[BRI_RECORDGROUPITEM]) == (object)orgiTemp), " {|x| x[BRI_RECORDGROUPITEM] = orgiTemp}"), 1, uGVIRecNo - 1u);
                                        if (uFoundRow > 0u)
                                        {
                                            lGroupShown = true;
                                        }
                                        else
                                        {
                                            lGroupShown = !Empty(orgiPrev) && (object)orgiPrev.GetParent(orgiTemp.LevelNo) == (object)orgiTemp;
                                        }
                                        if (lGroupShown)
                                        {
                                            if (!orgiTemp.IsOpen())
                                            {
                                                // A hidden record writes no row. uRowNo is
                                                // decremented to offset the increment at the loop
                                                // end, and the found header's height is taken off
                                                // iDataAreaY.
                                                lFillRecord = false;
                                                iDataAreaY = (int)(iDataAreaY - auRecord[(int)uFoundRow - 1, BRI_ROWHEIGHT]);
                                                uRowNo = uRowNo - 1;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // A missing header is written with the level's group
                                            // view and row height, -1 meaning iRowHeight. The pass
                                            // stops when the area or the count is used up, and a
                                            // closed group gets its header but no record row.
                                            oGroupView = orgiTemp.Level.GroupView;
                                            ApplyViewStyle();
                                            ClearGroupRowCells();
                                            iGroupRowHeight = orgiTemp.Level.GroupRowHeight;
                                            if (iGroupRowHeight == -1)
                                            {
                                                iGroupRowHeight = iRowHeight;
                                            }
                                            WriteGroupRow(-uRecNo);
                                            if (iDataAreaY > cacheAreaSize)
                                            {
                                                break;
                                            }
                                            if (IsNumeric(iRowCount) && iRowCount <= 0)
                                            {
                                                break;
                                            }
                                            if (!orgiTemp.IsOpen())
                                            {
                                                lFillRecord = false;
                                                break;
                                            }
                                            // Clearing the style keeps the next header or the
                                            // record row from inheriting this header's colours,
                                            // font and grid.
                                            oFColTemp = null;
                                            oBColTemp = null;
                                            oFNtemp = null;
                                            oGDTemp = null;
                                        }
                                    }
                                    // The breaks inside the for only left the header loop; these
                                    // leave the fill loop when the header rows used up the area or
                                    // the count.
                                    if (iDataAreaY > cacheAreaSize)
                                    {
                                        break;
                                    }
                                    if (IsNumeric(iRowCount) && iRowCount <= 0)
                                    {
                                        break;
                                    }
                                }
                                // A record row inside a group is styled with the level's view. At
                                // the sub-root it uses the GroupView, falling back to the
                                // SubGroupView of level list entry LevelNo - 1; otherwise it uses
                                // its SubGroupView. iRecordGroupBrowseStyleCorr then becomes -2 or
                                // -3, which FillCells passes to Level.Info to decide per column
                                // whether the text is blanked.
                                if (lFillRecord && !Empty(orgiNew.Level))
                                {
                                    if (orgiNew.Level.SubGroupValue == orgiNew.Level.SubRootValue)
                                    {
                                        oGroupView = orgiNew.Level.GroupView;
                                        if (oGroupView == null && orgiNew.LevelNo > 1)
                                        {
                                            oLevel = (bRecordGroupLevel)oRecordGroup.LevelList.Get(orgiNew.LevelNo - 1);
                                            if (oLevel != null)
                                            {
                                                oGroupView = oLevel.SubGroupView;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        oGroupView = orgiNew.Level.SubGroupView;
                                    }
                                    ApplyViewStyle();
                                    if (orgiNew.Level.SubRootValue == orgiNew.Level.SubGroupValue)
                                    {
                                        iRecordGroupBrowseStyleCorr = -2;
                                    }
                                    else
                                    {
                                        iRecordGroupBrowseStyleCorr = -3;
                                    }
                                    dwRowFlags = dwRowFlags | BRF_GROUP;
                                }
                            }
                        }
                        // Writes the record row: cells for every frozen and scrolling column in
                        // range, then the row entry. Its colour, font, grid and selector specs
                        // come from the getters, with the view style picked above.
                        if (lFillRecord)
                        {
                            if (iColCount < uGVIRecNo)
                            {
                                CacheRowAdd();
                                iColCount++;
                            }
                            // FREEZE Data
                            if (iFreezeTo > 0)
                            {
                                for (int iCol = iFreezeFrom; iCol <= iFreezeTo; iCol++)
                                {
                                    FillCells(auFreeze, iCol - 1, iCol);
                                }
                            }
                            // SCROLL Data
                            if (iColumnTo > 0)
                            {
                                // Example: iFirstColumn 4 puts column 6 into scroll cell 2.
                                for (int iCol = (int)iColumnFrom; iCol <= iColumnTo; iCol++)
                                {
                                    FillCells(auData, iCol - iFirstColumn, iCol);
                                }
                            }
                            int iRow = (int)uGVIRecNo - 1;
                            auRecord[iRow, BRI_RECPOS] = uRecNo;
                            auRecord[iRow, BRI_ROWNO] = uVisualRowNo;
                            auRecord[iRow, BRI_FORECOLOR] = GetColorSpec(0, uRowNo, uRecNo, oFColTemp, oBColTemp);
                            auRecord[iRow, BRI_FONT] = GetFontSpec(0, uRowNo, uRecNo, oFNtemp);
                            auRecord[iRow, BRI_ROWHEIGHT] = GetRowHeight();
                            auRecord[iRow, BRI_BACKSELCOL] = GetSelectorColorSpec(uRowNo, uRecNo);
                            auRecord[iRow, BRI_RECORDGROUPITEM] = orgiNew;
                            auRecord[iRow, BRI_RECORDHEADER] = XSharp.__Usual._NIL;
                            auRecord[iRow, BRI_RECGRPSELALL] = aSelectInfo;
                            auRecord[iRow, BRI_GRIDCOLOR] = GetGridSpec(0, uRowNo, uRecNo, oGDTemp);
                            auRecord[iRow, BRI_FLAGS] = dwRowFlags;
                            iDataAreaY = (int)(iDataAreaY + auRecord[iRow, BRI_ROWHEIGHT]);
                            uGVIRecNo++;
                            if (IsNumeric(iRowCount))
                            {
                                iRowCount = iRowCount - 1;
                            }
                        }
                        // In scroll mode a rewritten header row does not update uLastRecNo, so the
                        // record under it, read on the next pass with the same number, is not
                        // taken for end of data.
                        if (!(lScroll & lGroupRowAdded))
                        {
                            uLastRecNo = uRecNo;
                        }
                        // Normal fills advance the server one record per pass; scroll and
                        // single-position fills do not skip here.
                        if (!lScroll && !lDoCachePosition)
                        {
                            __Skip(1);
                            lDoCachePosition = false;
                        }
                    }
                    // uRowNo moves one per pass; WriteGroupRow adds one per header row and a
                    // hidden record takes one back.
                    uRowNo = uRowNo + 1;
                }
                //
                // Anzahl Rows anpassen
                //
                iColCount = ALen(auRecord);
                // Bit 32 resizes the cache to end at the first row that crosses the bottom of the
                // data area. Example: height 100 and six 30-pixel rows: the fourth row reaches
                // 120, so four rows are kept.
                if ((dwOptions & 32u) != 0u)
                {
                    cacheAreaSize = checked(srcDataArea.bottom - srcDataArea.top + 1);
                    iDataAreaY = 0;
                    for (uGVIRecNo = 1u; uGVIRecNo <= iColCount; uGVIRecNo++)
                    {
                        iDataAreaY = (int)(iDataAreaY + auRecord[(int)uGVIRecNo - 1, BRI_ROWHEIGHT]);
                        if (iDataAreaY > cacheAreaSize)
                        {
                            if (uGVIRecNo < iColCount)
                            {
                                iColCount = uGVIRecNo;
                                CacheResize(iColCount, 0u, 2u);
                            }
                            break;
                        }
                    }
                }
                // Bit 16 stores the row count as iRowVisible, and bit 8 recalculates uLastRow from
                // uFirstRow.
                if ((dwOptions & 16u) != 0u)
                {
                    iRowVisible = (int)iColCount;
                }
                if ((dwOptions & 8u) != 0u)
                {
                    uLastRow = GetLastVisibleRow(uFirstRow);
                }
                // lNoMoreData is set when GetVisiblePosFromEoF returns a positive position.
                lNoMoreData = GetVisiblePosFromEoF() > 0;
                //
                // Load the next group when the last cached group is still empty
                //
                if (isRecordGroupBrowse && !lNoMoreData && iColCount != 0u)
                {
                    orgiNew = (bRecordGroupItem)XSharp.__Usual.ToObject(auRecord[(int)iColCount - 1, BRI_RECORDGROUPITEM]);
                    if (orgiNew != null && orgiNew.ItemList.Count == 0)
                    {
                        if (IVarGet(oServer, "RecNo") != orgiNew.RecNo)
                        {
                            Send(oServer, "GoTo", orgiNew.RecNo);
                        }
                        Send(oServer, "Skip", 1);
                        uRecNo = IVarGet(oServer, "RecNo");
                        if (uRecNo != uLastRecNo && uRecNo != 0 && uRecNo != uEoFRecNo)
                        {
                            oRecordGroup.Eval(RECORDGROUP_EVAL);
                        }
                    }
                }
                //
                // Record Restore
                //
                if (!IsNil(aSave))
                {
                    // The position is restored before EndSequence; then the info area setting is
                    // put back if progress display was switched on.
                    RecordRestore(aSave);
                }
                EndSequence();
                if (lInfoVisibleSwitched)
                {
                    iInfoVisible = iInfoVisibleSaved;
                    Redraw(Symbols._data, false);
                }
                lInFillBuffer = false;
                return true;
            }
            catch
            {
                // The exception path repeats the cleanup: it restores the position, closes the
                // sequence only if it was opened and resets the info area. In all cases it clears
                // lInFillBuffer before rethrowing.
                try
                {
                    if (!IsNil(aSave))
                    {
                        RecordRestore(aSave);
                    }
                    if (lSequenceOpen)
                    {
                        EndSequence();
                    }
                    if (lInfoVisibleSwitched)
                    {
                        iInfoVisible = iInfoVisibleSaved;
                        Redraw(Symbols._data, false);
                    }
                }
                finally
                {
                    lInFillBuffer = false;
                }
                throw;
            }
            finally
            {
                // Runs on every exit, the early false return and a rethrow included, so a caller
                // holding the args array sees the clamped columns, the start row, the remaining
                // row count and the options.
                if (iArgCount >= 1) args[0] = iColumnFrom;
                if (iArgCount >= 2) args[1] = iColumnTo;
                if (iArgCount >= 3) args[2] = uRowFrom;
                if (iArgCount >= 4) args[3] = iRowCount;
                if (iArgCount >= 5) args[4] = iOptions;
            }

            // The visual row number comes from GetRowNo when record or cell groups exist or the
            // selection mode is not _single; in _single mode the loop's uRowNo is used.
            XSharp.__Usual CurrentVisualRowNo()
            {
                if (!Empty(oRecordGroup) || !Empty(oCellGroup))
                {
                    return GetRowNo();
                }
                if (symSelectionMode == Symbols._single)
                {
                    return uRowNo;
                }
                return GetRowNo();
            }

            // True when the item's value is empty, or the group value is NIL or different from it.
            // The group value is read from the item's level or, failing that, the parent's level;
            // with neither, uGroupValue keeps the value from the previous call.
            bool IsGroupValueChanged(bRecordGroupItem oItem)
            {
                if (!Empty(oItem.Level))
                {
                    uGroupValue = oItem.Level.GroupValue;
                }
                else if (!Empty(oItem.Parent) && !Empty(IVarGet(oItem.Parent, "Level")))
                {
                    uGroupValue = IVarGet(XSharp.__Usual.ToObject(IVarGet(oItem.Parent, "Level")), "GroupValue");
                }
                return Empty(oItem.Value) || IsNil(uGroupValue) || !(oItem.Value == uGroupValue);
            }

            // Copies foreground, background, font and grid from oGroupView into the style
            // temporaries; with no view they are left as they are.
            void ApplyViewStyle()
            {
                if (oGroupView != null)
                {
                    oFColTemp = oGroupView.Foreground;
                    oBColTemp = oGroupView.Background;
                    oFNtemp = oGroupView.Font;
                    oGDTemp = oGroupView.Grid;
                }
            }

            // Builds a six-element colour spec filled with null and puts the background into its
            // second element, the form used for end rows and cleared cells.
            XSharp.__Array BackgroundSpec(object oBackground)
            {
                XSharp.__Array aSpec = ArrayCreate(6u);
                AFill(aSpec, (object)null, XSharp.__Usual._NIL, XSharp.__Usual._NIL);
                aSpec[1] = new XSharp.__Usual(oBackground);
                return aSpec;
            }

            // Returns null unless background images are on; otherwise it returns the spec for the
            // data background of open column iColumn, which is 1-based.
            XSharp.__Array ColumnBackground(int iColumn)
            {
                if ((iFlags & FLAG_BACKGROUND_IMAGE) == 0u)
                {
                    return null;
                }
                return BackgroundSpec(GetColumnBackground(Symbols._data, XSharp.__Usual.ToObject(aoColumnOpen[iColumn - 1])));
            }

            // Cells are stored per column cell, then per cache row at uGVIRecNo - 1, then per BF_
            // field, so uGVIRecNo must point at the row being written.
            void SetCell(XSharp.__Array aCells, int iCell, int iField, XSharp.__Usual uValue)
            {
                aCells[new int[] { iCell, (int)uGVIRecNo - 1, iField }] = uValue;
            }

            // Resets all seven cell fields: NIL data, font and grid, empty text, not deleted, not
            // selected, and the given colour spec.
            void ClearCells(XSharp.__Array aCells, int iCell, XSharp.__Array aColors)
            {
                SetCell(aCells, iCell, BF_DATA, XSharp.__Usual._NIL);
                SetCell(aCells, iCell, BF_TEXT, "");
                SetCell(aCells, iCell, BF_DELETED, false);
                SetCell(aCells, iCell, BF_COLORS, aColors);
                SetCell(aCells, iCell, BF_FONT, XSharp.__Usual._NIL);
                SetCell(aCells, iCell, BF_SELECTED, false);
                SetCell(aCells, iCell, BF_GRID, XSharp.__Usual._NIL);
            }

            // Prepares a header row: it appends a cache row when writing past the end, then clears
            // every frozen and scrolling cell in range with no colour spec.
            void ClearGroupRowCells()
            {
                if (iColCount < uGVIRecNo)
                {
                    CacheRowAdd();
                    iColCount++;
                }
                if (iFreezeTo > 0)
                {
                    for (int iCol = iFreezeFrom; iCol <= iFreezeTo; iCol++)
                    {
                        ClearCells(auFreeze, iCol - 1, null);
                    }
                }
                if (iColumnTo > 0)
                {
                    for (int iCol = (int)iColumnFrom; iCol <= iColumnTo; iCol++)
                    {
                        ClearCells(auData, iCol - iFirstColumn, null);
                    }
                }
            }

            // Reads the open column's current value and derives its text, deleted state, colours,
            // font, selection and grid for this row. With a non-zero style correction the text is
            // blank when Level.Info returns true for the column's NameSym. Selection uses
            // uVisualRowNo while the specs use uRowNo.
            void FillCells(XSharp.__Array aCells, int iCell, int iColumn)
            {
                bDataColumn oDCColumnOpen = (bDataColumn)XSharp.__Usual.ToObject(aoColumnOpen[iColumn - 1]);
                XSharp.__Usual uValue = oDCColumnOpen.Value;
                string cText;
                if (iRecordGroupBrowseStyleCorr != 0 && (bool)orgiNew.Level.Info(iRecordGroupBrowseStyleCorr, oDCColumnOpen.NameSym))
                {
                    cText = "";
                }
                else
                {
                    cText = oDCColumnOpen.Transform(uValue);
                }
                SetCell(aCells, iCell, BF_DATA, uValue);
                SetCell(aCells, iCell, BF_TEXT, cText);
                SetCell(aCells, iCell, BF_DELETED, oDCColumnOpen.Deleted);
                SetCell(aCells, iCell, BF_COLORS, oDCColumnOpen.GetColorSpec(iColumn, uRowNo, uRecNo));
                SetCell(aCells, iCell, BF_FONT, oDCColumnOpen.GetFontSpec(iColumn, uRowNo, uRecNo));
                SetCell(aCells, iCell, BF_SELECTED, IsCellSelected(iColumn, uVisualRowNo, uRecNo));
                SetCell(aCells, iCell, BF_GRID, oDCColumnOpen.GetGridSpec(iColumn, uRowNo, uRecNo));
            }

            // Writes a header row at uGVIRecNo. The record and visual row numbers are negated to
            // mark it, colour and font specs are for row 0 and record -uRecNo, and it stores the
            // group item in orgiTemp with its level's header, the current aSelectInfo and
            // BRF_GROUPHEADER. It then advances the height, cache row, row count and uRowNo like a
            // record row.
            void WriteGroupRow(XSharp.__Usual uGridRecNo)
            {
                int iRow = (int)uGVIRecNo - 1;
                auRecord[iRow, BRI_RECPOS] = -uRecNo;
                auRecord[iRow, BRI_ROWNO] = -uVisualRowNo;
                auRecord[iRow, BRI_FORECOLOR] = GetColorSpec(0, 0, -uRecNo, oFColTemp, oBColTemp, 0u);
                auRecord[iRow, BRI_FONT] = GetFontSpec(0, 0, -uRecNo, oFNtemp);
                auRecord[iRow, BRI_ROWHEIGHT] = iGroupRowHeight;
                auRecord[iRow, BRI_BACKSELCOL] = GetSelectorColorSpec(0, 0);
                auRecord[iRow, BRI_RECORDGROUPITEM] = orgiTemp;
                auRecord[iRow, BRI_RECORDHEADER] = orgiTemp.Level.GetGroupHeader();
                auRecord[iRow, BRI_RECGRPSELALL] = aSelectInfo;
                auRecord[iRow, BRI_GRIDCOLOR] = GetGridSpec(0, 0, uGridRecNo, oGDTemp);
                auRecord[iRow, BRI_FLAGS] = BRF_GROUPHEADER;
                iDataAreaY = (int)(iDataAreaY + auRecord[iRow, BRI_ROWHEIGHT]);
                uGVIRecNo++;
                if (IsNumeric(iRowCount))
                {
                    iRowCount = iRowCount - 1;
                }
                uRowNo = uRowNo + 1;
            }
        }
    }
}
