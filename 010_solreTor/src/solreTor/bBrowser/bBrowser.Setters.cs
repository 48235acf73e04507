/*
 * Sets the browser's current column, current row and first or last visible column, switches the
 * runtime deleted-record filter, and stores info-area settings. The column setters first close any
 * open edit and return false if that fails, unless bit 512 of iProcessState is set, in which case
 * the edit stays open; SetDeleted always closes it. SetCurrentColumn brings a hidden column into
 * view through SetFirstColumn or SetLastColumn. Both of those recompute the visible range with
 * UpdateVisibleColumns, then either scroll the data area by a pixel distance or redraw it. Row and
 * column changes end by refreshing the scroll-bar values.
 */
using System;
using Xs=XSharp; // Import XSharp Runtime
using XSharp.RT;
using Array = System.Array;
using static XSharp.RT.Functions;
using static welveDor.Functions; // Import bBrowserDll globals

namespace solreTor.bBrowser
{
    public unsafe partial class bBrowser 
    {
        [Xs.Internal.ClipperCallingConvention(new string[] { "iColumn", "lSelectableCheck" })]
        public virtual Xs.__Usual SetCurrentColumn (params Xs.__Usual[] args)
        {
            var uColumn = args?.Length > 0 ? args[0] : Xs.__Usual._NIL;
            var uSelectableCheck = args?.Length > 1 ? args[1] : Xs.__Usual._NIL;
            bool lSuccess = default(bool);
            // While bit 512 of iProcessState is set, the edit stays open and the column still
            // changes. Otherwise a failed EditClose returns false and nothing moves.
            if (InEdit(Array.Empty<Xs.__Usual>()))
            {
                if ((iProcessState & 512u) == 0u && !EditClose(Array.Empty<Xs.__Usual>()))
                {
                    return (Xs.__Usual) false;
                }
            }
            // Column 0 is accepted as well as 1 to iColumnOpenCount; any other value returns
            // false. Passing false as lSelectableCheck skips IsCellSelectable, while NIL or true
            // keeps the check.
            if ((Xs.__Usual.__InexactEquals(uColumn, (Xs.__Usual) 0) || uColumn > (Xs.__Usual) 0 && uColumn <= (Xs.__Usual) iColumnOpenCount) && ((IsLogic(uSelectableCheck) && (bool) !uSelectableCheck) || IsCellSelectable((int) uColumn, uCurrentRow, uCurrentRecNo)))
            {
                // The old current cell is repainted while iCurrentColumn still holds the old
                // index. This happens only when the cell is visible and this control owns the
                // keyboard focus.
                if (IsCellVisible(iCurrentColumn, uCurrentRow, uCurrentRecNo, true) && (IntPtr) VOWin32APILibrary.Functions.GetFocus() == (IntPtr) Handle(Array.Empty<Xs.__Usual>()))
                {
                    Redraw( Symbols._cell, Xs.__Usual._NIL, iCurrentColumn, uCurrentRow, uCurrentRecNo, Xs.__Usual._NIL, false);
                }
                iCurrentColumn = (int) uColumn;
                // Column 0 skips all scrolling and redrawing, but the scroll values and the
                // collection are still updated.
                if (iCurrentColumn > 0)
                {
                    // A column that is not fully visible is scrolled into view. One at or past the
                    // last visible column becomes the last. The first column with a nonzero offset
                    // is passed to SetFirstColumn, which resets the offset to 0. Any other column
                    // becomes the first. When iFirstColumn is 0 or the column is already visible,
                    // the cell is only redrawn.
                    if (iFirstColumn > 0 && !IsColumnVisible((Xs.__Usual) iCurrentColumn, false))
                    {
                        if (iCurrentColumn > iFirstColumn && iCurrentColumn >= iLastColumn)
                        {
                            SetLastColumn(iCurrentColumn);
                        }
                        else if (iCurrentColumn == iFirstColumn && iFirstColumnOffset != 0)
                        {
                            SetFirstColumn(iCurrentColumn);
                        }
                        else if (iCurrentColumn != iFirstColumn)
                        {
                            SetFirstColumn(iCurrentColumn);
                        }
                        else if (IsCellVisible(iCurrentColumn, uCurrentRow, uCurrentRecNo, true))
                        {
                            Redraw( Symbols._cell, Xs.__Usual._NIL, iCurrentColumn, uCurrentRow, uCurrentRecNo);
                        }
                    }
                    else if (IsCellVisible(iCurrentColumn, uCurrentRow, uCurrentRecNo, true))
                    {
                        Redraw( Symbols._cell, Xs.__Usual._NIL, iCurrentColumn, uCurrentRow, uCurrentRecNo);
                    }
                }
                UpdateHorizontalScrollValues(false, true);
                if (oCollection != null)
                {
                    oCollection.Synchronize( (Xs.__Usual) 0x4u, this, (Xs.__Usual) iCurrentColumn);
                }
                lSuccess = true;
            }
            return (Xs.__Usual) lSuccess;
        }

        public virtual bool SetCurrentRow (Xs.__Usual uRowNo, Xs.__Usual uRecNo)
        {
            // This first part repaints the old current position while uCurrentRow, uCurrentRecNo
            // and orgiCurrentHeader still describe it. A visible current group header is redrawn;
            // otherwise the old row is redrawn according to symCurrentMode.
            bool lHeaderVisible = orgiCurrentHeader != null ? (bool) IsRecordGroupItemVisible(orgiCurrentHeader, true) : false;
            if (lHeaderVisible)
            {
                Redraw( Symbols._recordgroupheader, Xs.__Usual._NIL, orgiCurrentHeader, (iFlags & 1u) != 0u);
            }
            else if (IsRowVisible(uCurrentRow, uCurrentRecNo, true))
            {
                // In the cell modes the row is redrawn only if the current column is visible.
                // Otherwise it is redrawn only when current-row colours are set. Failing that, the
                // selector state alone is repainted when bit 1 of iFlags is set.
                if (symCurrentMode == Symbols._line)
                {
                    Redraw( Symbols._current, Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, (iFlags & 1u) != 0u);
                }
                else if (InList(symCurrentMode, Symbols._none, Symbols._cell, Symbols._firstcell) && IsColumnVisible((Xs.__Usual) iCurrentColumn, true))
                {
                    Redraw( Symbols._current, Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, (iFlags & 1u) != 0u);
                }
                else if (oCurrentRowBackground != null || oCurrentRowForeground != null)
                {
                    Redraw( Symbols._current, Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, (iFlags & 1u) != 0u);
                }
                else if ((iFlags & 1u) != 0u)
                {
                    Redraw( Symbols._selectorstate, Xs.__Usual._NIL, uCurrentRow, uCurrentRecNo, false);
                }
            }
            // When flag 524288 is set, the server's cached copy of the new record is refreshed
            // before it becomes current. If that record is on screen, its row cache is also
            // updated and its line redrawn.
            if ((iFlags & 524288u) != 0u)
            {
                int iCachePos = (int) __InternalSend( oServer, "CacheRecNoFind", uRecNo);
                if (iCachePos > 0)
                {
                    __InternalSend( oServer, "CacheRecordRefresh", (Xs.__Usual) iCachePos);
                }
                int iVisiblePos = (int) GetVisiblePosFromRecNo( uRecNo);
                if (iVisiblePos > 0)
                {
                    CacheUpdate( Xs.__Usual._NIL, Xs.__Usual._NIL, auRecord[iVisiblePos - 1, 4], (Xs.__Usual) 1, (Xs.__Usual) 2u);
                    Redraw( Symbols._line, Xs.__Usual._NIL, auRecord[iVisiblePos - 1, 4], uRecNo, Xs.__Usual._NIL, Xs.__Usual._NIL, (iFlags & 1u) != 0u);
                }
            }
            // ExistRecordGroupHeaders is called only when record groups exist; otherwise
            // lGroupHeaders stays false.
            bool lGroupHeaders = false;
            if (ExistRecordGroups(Array.Empty<Xs.__Usual>()))
            {
                lGroupHeaders = ExistRecordGroupHeaders(Array.Empty<Xs.__Usual>());
            }
            uCurrentRow = uRowNo;
            uCurrentRecNo = uRecNo;
            orgiCurrentHeader = null;
            // An off-screen row is brought into view by setting FirstVisibleRecNo. With group
            // headers, the choice depends on the record's group item from ItemFromRecNo, or from
            // oRecordGroup.Eval when that lookup is empty.
            if (!IsRowVisible(uCurrentRow, uCurrentRecNo, false))
            {
                if (!lGroupHeaders)
                {
                    FirstVisibleRecNo = uCurrentRecNo;
                }
                else
                {
                    bRecordGroupItem oItem = oRecordGroup.ItemList.ItemFromRecNo( uRecNo, 1u);
                    if (Empty(oItem))
                    {
                        oItem = oRecordGroup.Eval(4026531840u);
                    }
                    // When the parent is open, the record row itself is scrolled to. Otherwise the
                    // code checks the row keyed by the negated record number.
                    if (oItem.IsParentOpen(true))
                    {
                        FirstVisibleRecNo = uCurrentRecNo;
                    }
                    else if (!IsRowVisible(uCurrentRow, -uCurrentRecNo, false))
                    {
                        FirstVisibleRecNo = uCurrentRecNo;
                    }
                    else
                    {
                        // The negated-number row is visible, so it becomes current instead. Its
                        // row number (column 4), record number (column 0) and group item (column
                        // 6) are read from auRecord, then the header is redrawn and the vertical
                        // scroll values refreshed.
                        int iHeaderPos = (int) GetVisiblePosFromRecNo(-uCurrentRecNo, (Xs.__Usual) (-1), (Xs.__Usual) (-(long) ALen(auRecord)));
                        uCurrentRow = auRecord[iHeaderPos - 1, 4];
                        uCurrentRecNo = auRecord[iHeaderPos - 1, 0];
                        orgiCurrentHeader = (bRecordGroupItem) Xs.__Usual.ToObject(auRecord[iHeaderPos - 1, 6]);
                        Redraw( Symbols._recordgroupheader, Xs.__Usual._NIL, orgiCurrentHeader, (iFlags & 1u) != 0u);
                        UpdateVerticalScrollValues(false, true);
                    }
                }
            }
            else
            {
                // The new row is already on screen, so it is repainted in place by the same mode
                // rules as above. The one difference is that the selector-state redraw passes true
                // instead of false.
                if (symCurrentMode == Symbols._line)
                {
                    Redraw( Symbols._current, Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, (iFlags & 1u) != 0u);
                }
                else if (InList(symCurrentMode, Symbols._none, Symbols._cell, Symbols._firstcell) && IsColumnVisible((Xs.__Usual) iCurrentColumn, true))
                {
                    Redraw( Symbols._current, Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, (iFlags & 1u) != 0u);
                }
                else if (oCurrentRowBackground != null || oCurrentRowForeground != null)
                {
                    Redraw( Symbols._current, Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, (iFlags & 1u) != 0u);
                }
                else if ((iFlags & 1u) != 0u)
                {
                    Redraw( Symbols._selectorstate, Xs.__Usual._NIL, uCurrentRow, uCurrentRecNo, true);
                }
                UpdateVerticalScrollValues(false, true);
            }
            // true is returned on every path.
            return true;
        }

        public virtual bool SetDeleted (bool lDeleted)
        {
            // Without an open server nothing changes and false is returned.
            if (oServer == null || (bool) !IVarGet(oServer, "Used"))
            {
                return false;
            }
            if (InEdit(Array.Empty<Xs.__Usual>()))
            {
                // Here the edit is always closed, regardless of iProcessState.
                if (!EditClose( Array.Empty<Xs.__Usual>()))
                {
                    return false;
                }
            }
            // The server must accept notification 2 before the setting changes; a false reply
            // leaves it untouched.
            if ((bool) !__InternalSend( oServer, "Notify", (Xs.__Usual) 2))
            {
                return false;
            }
            // This changes the runtime's deleted-record setting, not a property of this control or
            // its server.
            Xs.Core.Functions.SetDeleted(lDeleted);
            if (oServer != null && (bool) IVarGet(oServer, "Used"))
            {
                // If the filter is now on and the current record is deleted, the cursor moves off
                // it. It moves forward by one unless it is the bottom record, else back by one
                // unless it is the top record. A record that is both top and bottom is not moved.
                if ((bool) IVarGet(oServer, "Deleted") && Xs.Core.Functions.SetDeleted()) 
                { 
                    BeginSequence( Array.Empty<Xs.__Usual>());
                    if (IVarGet(oServer, "RecNo") != uBottomRecNo) { this.__Skip( (Xs.__Usual) 1); } else if (IVarGet(oServer, "RecNo") != uTopRecNo) { this.__Skip( (Xs.__Usual) (-1)); }
                    EndSequence( Array.Empty<Xs.__Usual>());
                }
                // Notification 10 is sent whether or not the cursor moved.
                __InternalSend( oServer, "Notify", (Xs.__Usual) 10);
            }
            return true;
        }

        [Xs.Internal.ClipperCallingConvention(new string[] { "iExStyle", "lEnable" })]
        public override Xs.__Usual SetExStyle (params Xs.__Usual[] args)
        {
            var uExStyle = args?.Length > 0 ? args[0] : Xs.__Usual._NIL;
            var uEnable = args?.Length > 1 ? args[1] : Xs.__Usual._NIL;
            base.SetExStyle(new []{uExStyle, uEnable});
            // For these four extended styles the window frame is refreshed. The SetWindowPos flags
            // 39 combine no-size, no-move, no-z-order and frame-changed, so position and size stay
            // the same while the non-client area is recalculated.
            if (InList(uExStyle, (Xs.__Usual) 512, (Xs.__Usual) 1, (Xs.__Usual) 131072, (Xs.__Usual) 256))
            {
                VOWin32APILibrary.Functions.SetWindowPos(Handle(Array.Empty<Xs.__Usual>()), 0, 0, 0, 0, 0, 39u);
            }
            return Xs.__Usual._NIL;
        }

        [Xs.Internal.ClipperCallingConvention(new string[] { "iColumn", "iOffset" })]
        public virtual Xs.__Usual SetFirstColumn (params Xs.__Usual[] args)
        {
            var uColumn = args?.Length > 0 ? args[0] : Xs.__Usual._NIL;
            var uOffset = args?.Length > 1 ? args[1] : Xs.__Usual._NIL;

            bool lSuccess = default(bool);
            // The finally block writes uColumn back into args[0] on every exit, including the
            // early false return.
            try
            {
                if (InEdit(Array.Empty<Xs.__Usual>()))
                {
                    if ((iProcessState & 512u) == 0u && !EditClose(Array.Empty<Xs.__Usual>()))
                    {
                        return (Xs.__Usual) false;
                    }
                }
                if (uColumn > (Xs.__Usual) 0 && uColumn <= (Xs.__Usual) iColumnOpenCount)
                {
                    // Any column at or below iFreeze is replaced by iFreeze + 1. For example, with
                    // iFreeze 2 a request for column 1 becomes column 3.
                    if ( uColumn <= (Xs.__Usual) iFreeze)
                    {
                        uColumn = (Xs.__Usual) checked(iFreeze + 1);
                    }

                    // Offsets are zero or negative; a positive or non-numeric uOffset becomes 0.
                    // GetLastVisibleColumn then derives the new last column from the new first
                    // column and offset.
                    var iNewOffset = IsNumeric(uOffset) && !(uOffset > (Xs.__Usual) 0) ? (int) uOffset : 0;
                    int iNewFirst, iNewLast, iOldOffset;
                    var iOldFirst = iFirstColumn;
                    iOldOffset = iFirstColumnOffset;
                    iNewFirst = (int) uColumn;
                    iNewLast = (int) GetLastVisibleColumn((int) uColumn, iNewOffset);
                    // When first, last and offset are all unchanged, nothing is redrawn, but the
                    // scroll values are still refreshed and true is returned.
                    if (iNewFirst != iFirstColumn || iNewLast != iLastColumn || iNewOffset != iFirstColumnOffset)
                    {
                        // auRecord is cloned before UpdateVisibleColumns so the layouts can be
                        // compared afterwards. A nonzero bArrayCompare result updates the whole
                        // cache and redraws the control instead of scrolling.
                        Xs.__Array aOldRecord = AClone(auRecord);
                        if (UpdateVisibleColumns(iNewFirst, iNewOffset, iNewLast))
                        {
                            if (welveDor.Functions.bArrayCompare(aOldRecord, auRecord, Xs.__Usual._NIL, Xs.__Usual._NIL)!=0u) {
                                CacheUpdate( Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, (Xs.__Usual) 2u); Redraw();
                            } else {
                            var iScroll = 0;
                            // A pixel scroll is computed only when there is no wallpaper, a
                            // previous first column exists, and no group header is visible.
                            // Otherwise iScroll stays 0 and the dynamic area is redrawn.
                            if (oWallpaper == null && iOldFirst > 0 && !(bool) ExistRecordGroupHeaderVisible( Xs.__Usual._NIL, (Xs.__Usual) 1u)) 
                            { 
                                // A larger offset on the same first column scrolls by the
                                // difference; old -30 to new -10 gives 20. When the first column
                                // moves left, the distance starts at the old offset's magnitude.
                                // It then adds the width of each column from iOldFirst - 1 down to
                                // the new first, which adds its offset magnitude instead when that
                                // is nonzero. With iOldFirst 5, no offsets, and widths 80 and 60
                                // for columns 4 and 3, moving to column 3 gives 140.
                                if (iFirstColumn == iOldFirst && iFirstColumnOffset > iOldOffset) { iScroll = checked(iFirstColumnOffset - iOldOffset); } else if (iFirstColumn < iOldFirst) { if (iOldOffset != 0) { iScroll = (int) Abs((Xs.__Usual) iOldOffset); } int iColumn = checked(iOldFirst - 1); for (; iColumn >= iFirstColumn ; iColumn = checked(iColumn - 1)) 
                                {
                                    bBrowserColumn oColumn = (bBrowserColumn) Xs.__Usual.ToObject(aoColumnOpen[iColumn - 1]);
                                    if (iColumn == iFirstColumn && iFirstColumnOffset != 0)
                                    { 
                                        iScroll = (int) ((Xs.__Usual) iScroll + Abs((Xs.__Usual) iFirstColumnOffset));
                                    } else
                                    {
                                        iScroll = checked(iScroll + unchecked((int) oColumn.GetWidth( 0x80000000u)));
                                    }
                                }}} 
                            // Scrolling is used only for a nonzero distance no wider than the
                            // dynamic data area plus one pixel. A larger jump repaints the whole
                            // dynamic area.
                            if (iScroll == 0 || Abs((Xs.__Usual) iScroll) > (Xs.__Usual) (checked(srcDynamicData.right - srcDynamicData.left) + 1))
                            {
                                Redraw( Symbols._dynamicarea);
                            }
                            else
                            {
                                this.ScrollData( Symbols._horizontal, iScroll);
                            }
                            }
                        }
                    }
                    UpdateHorizontalScrollValues(false, true);
                    lSuccess = true;
                }
                return (Xs.__Usual) lSuccess;
            }
            finally {
                // A caller's argument array receives the adjusted column, such as the
                // frozen-column bump.
                if (args?.Length >= 1) args[0] = uColumn;
            }
        }

        public virtual bool SetInfo (int iInfo, Xs.__Usual uInfo)
        {
            bool lSuccess = default(bool);
            // Info slots 1 to 4 map to rows 0 to 3 of auInfo. Column 0 holds the value, 1 the
            // view, 2 the height and 3 the data, as set by these four setters. An out-of-range
            // slot returns false and changes nothing.
            if (Between((Xs.__Usual) iInfo, (Xs.__Usual) 1, (Xs.__Usual) 4))
            {
                auInfo[iInfo - 1, 0] = uInfo;
                lSuccess = true;
            }
            return lSuccess;
        }
        public virtual bool SetInfoData (int iInfo, Xs.__Usual uData)
        {
            bool lSuccess = default(bool);
            if (Between((Xs.__Usual) iInfo, (Xs.__Usual) 1, (Xs.__Usual) 4))
            {
                auInfo[iInfo - 1, 3] = uData;
                lSuccess = true;
            }
            return lSuccess;
        }

        public virtual bool SetInfoHeight (int iInfo, int iHeight)
        {
            bool lSuccess = default(bool);
            if (Between((Xs.__Usual) iInfo, (Xs.__Usual) 1, (Xs.__Usual) 4))
            {
                auInfo[iInfo - 1, 2] = (Xs.__Usual) iHeight;
                lSuccess = true;
            }
            return lSuccess;
        }

        public virtual bool SetInfoView (int iInfo, bViewStyle oView)
        {
            bool lSuccess = default(bool);
            bool lInRange = Between((Xs.__Usual) iInfo, (Xs.__Usual) 1, (Xs.__Usual) 4);
            if ( lInRange)
            {
                auInfo[iInfo - 1, 1] = oView;
                lSuccess = true;
            }
            return lSuccess;
        }

        public virtual bool SetLastColumn (int iColumn)
        {
            if (InEdit(Array.Empty<Xs.__Usual>()))
            {
                if ((iProcessState & 512u) == 0u && !EditClose(Array.Empty<Xs.__Usual>()))
                {
                    return false;
                }
            }
            bool lSuccess = default(bool);
            int iNewOffset = default(int), iNewFirst = default(int);
            // The column must be past the frozen columns and not above iColumnOpenCount; otherwise
            // false is returned without scrolling. GetFirstVisibleColumn fills in, through its ref
            // parameters, the first column and offset that go with this last column.
            if (iColumn > iFreeze && iColumn <= iColumnOpenCount)
            {
                int iNewLast, iOldOffset;
                var iOldFirst = iFirstColumn;
                iOldOffset = iFirstColumnOffset;
                iNewLast = iColumn;
                GetFirstVisibleColumn(iColumn, ref iNewFirst, ref iNewOffset);
                if (iNewFirst != iFirstColumn || iNewLast != iLastColumn || iNewOffset != iFirstColumnOffset)
                {
                    int iScroll;
                    bBrowserColumn oColumn;
                    int iPos;
                    Xs.__Array aOldRecord = AClone(auRecord);
                    if (UpdateVisibleColumns(iNewFirst, iNewOffset, iNewLast))
                    {
                        if (welveDor.Functions.bArrayCompare(aOldRecord, auRecord, Xs.__Usual._NIL, Xs.__Usual._NIL)!=0u) {
                            CacheUpdate( Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, Xs.__Usual._NIL, (Xs.__Usual) 2u); Redraw();
                        } else {
                        // Scroll distances here mirror SetFirstColumn. A smaller offset on the
                        // same first column gives new minus old, which is negative.
                        iScroll = 0;
                        if (oWallpaper == null && iOldFirst > 0 && !(bool) ExistRecordGroupHeaderVisible( Xs.__Usual._NIL, (Xs.__Usual) 1u)) 
                        { 
                            // When the first column moves right, the sum covers columns iOldFirst
                            // through the new first. The old first adds its width less the old
                            // offset's magnitude, the new first adds its offset's magnitude if
                            // nonzero, and columns in between add full widths; then the total is
                            // negated. With old first 2 at offset -15 and width 50, column 3 at
                            // width 70, and new first 4 at offset -10, this gives -(35 + 70 + 10)
                            // = -115.
                            if (iFirstColumn == iOldFirst && iFirstColumnOffset < iOldOffset) { iScroll = checked(iFirstColumnOffset - iOldOffset); } else if (iFirstColumn > iOldFirst) { iPos = iOldFirst; for (; iPos <= iFirstColumn ; iPos = checked(iPos + 1)) 
                            {
                                oColumn = (bBrowserColumn) Xs.__Usual.ToObject(aoColumnOpen[iPos - 1]);
                                if (iPos == iOldFirst && iOldOffset != 0)
                                {
                                    iScroll = (int) ((Xs.__Usual) iScroll + ((Xs.__Usual) (int) oColumn.GetWidth( 0x80000000u) - Abs((Xs.__Usual) iOldOffset)));
                                }
                                else if (iPos == iFirstColumn)
                                {
                                    if (iFirstColumnOffset != 0)
                                    {
                                        iScroll = (int) ((Xs.__Usual) iScroll + Abs((Xs.__Usual) iFirstColumnOffset));
                                    }
                                }
                                else
                                {
                                    iScroll = checked(iScroll + unchecked((int) oColumn.GetWidth( 0x80000000u)));
                                }
                            }
                            iScroll = checked(iScroll * -1); } else if (iFirstColumn == iOldFirst && iFirstColumnOffset > iOldOffset) { iScroll = checked(iFirstColumnOffset - iOldOffset); }
                            }
                        if (iScroll == 0 || Abs((Xs.__Usual) iScroll) > (Xs.__Usual) (checked(srcDynamicData.right - srcDynamicData.left) + 1))
                        {
                            Redraw( Symbols._dynamicarea);
                        }
                        else
                        {
                            this.ScrollData( Symbols._horizontal, iScroll);
                        }
                    }
                    }
                }
                // Even when nothing changed, the scroll values are refreshed and true is returned.
                UpdateHorizontalScrollValues(false, true);
                lSuccess = true;
            }
            return lSuccess;
        }
    }
}
