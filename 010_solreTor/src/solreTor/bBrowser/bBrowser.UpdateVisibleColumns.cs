/*
 * Moves the browser's window of visible columns to a new first and last column, reusing cached
 * cell data for columns that stay visible. Old bounds are saved before the fields are overwritten.
 * The auData cache is then shifted and resized, and CacheUpdate loads only the uncovered columns.
 * Finally the column bands are recalculated and any collection is synchronized.
 */
using System;
using VO;
using XSharp;
using XSharp.RT;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
    public partial class bBrowser : CustomControl
    {
        /// <summary> Update the browser with a new layout depending on the iFirstColumnNew and the iLastColumnNew </summary>
        public virtual bool UpdateVisibleColumns(int iFirstColumnNew, int iFirstOffsetNew, int iLastColumnNew) {
            bool lUpdated = false;
            int iArrayLen, iLenNew, i, iFirstColumnOld = iFirstColumn, iLastColumnOld = iLastColumn, iDifference;

            // Widths count both ends: columns 5..9 give 5.
            iArrayLen = iLastColumnOld - iFirstColumnOld + 1;
            iLenNew = iLastColumnNew - iFirstColumnNew + 1;

            iFirstColumnOffset = iFirstOffsetNew;
            iFirstColumn = iFirstColumnNew;
            iLastColumn = iLastColumnNew;

            // Scrolling left: the new range starts earlier and ends inside or just before the old
            // one, so old entries shift right.
            if (iFirstColumnNew < iFirstColumnOld && iLastColumnNew + 1 >= iFirstColumnOld && iLastColumnNew + 1 <= iLastColumnOld) {
                iDifference = iFirstColumnOld - iFirstColumnNew;
                if (iDifference != 0) {
                    if (iLenNew != iArrayLen) //otherwise CacheResize is not needed
                        CacheResize(0u, (uint)iLenNew, 1u);
                    if (iLenNew < iArrayLen) {
                        // Copy backwards so entries moving right are read before being
                        // overwritten. For old 5..9 and new 3..6, entries 0,1 go to 2,3, then
                        // columns 3..4 are reloaded.
                        for (i = iLenNew - iDifference; i >= 1; i--)
                            auData[i + iDifference - 1] = AClone(auData[i - 1]); //move only necessary cache items
                        iDifference = iLenNew - iDifference + 1;
                    } else {
                        for (i = (int)(Math.Max(iArrayLen, iLenNew) - iDifference); i >= 1; i--)
                            auData[i + iDifference - 1] = AClone(auData[i - 1]); //move only necessary cache items
                        // For old 5..9 and new 3..8, entries 0..3 move to 2..5, iDifference
                        // becomes 5 and CacheUpdate reloads columns 3..4.
                        iDifference = (int)(Math.Max(iArrayLen, iLenNew) - iDifference + 1);
                    }
                    CacheUpdate(iFirstColumnNew, iFirstColumnNew + iLenNew - iDifference, __Usual._NIL, __Usual._NIL, 2u);
                    lUpdated = true;
                }
            } else if (iFirstColumnNew >= iFirstColumnOld && iFirstColumnNew <= iLastColumnOld) {
                iDifference = iFirstColumnNew - iFirstColumnOld;
                for (i = iDifference + 1; i <= iArrayLen; i++)
                    auData[i - iDifference - 1] = AClone(auData[i - 1]);
                iDifference = iArrayLen - iDifference;
                if (iLenNew != iArrayLen) //otherwise CacheResize is not required
                    CacheResize(0u, (uint)iLenNew, 1u);
                if (iDifference < iLenNew) {
                    CacheUpdate(iFirstColumnNew + iDifference, iFirstColumnNew + iLenNew - 1, __Usual._NIL, __Usual._NIL, 2u);
                }
                lUpdated = true;
            } else {
                // No usable overlap, so every new column is reloaded.
                if (iLenNew != iArrayLen) //otherwise CacheResize is not required
                    CacheResize(0u, (uint)iLenNew, 1u);
                CacheUpdate(iFirstColumnNew, iFirstColumnNew + iLenNew - 1, __Usual._NIL, __Usual._NIL, 2u);
                lUpdated = true;
            }
            AdjustColumnBands(false, true);

            if (lUpdated && oCollection != null)
                oCollection.Synchronize(1u, new __Usual((object)this), new __Array(new __Usual[] { iFirstColumn, iFirstColumnOffset }));

            return lUpdated;
        }
    }
}
