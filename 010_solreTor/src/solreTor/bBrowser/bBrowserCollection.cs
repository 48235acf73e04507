/*
 * Keeps a set of registered bBrowser controls in step with one another. Each client is stored with
 * a bitmask of Sync flags. When one client reports a change through Synchronize, the change is
 * replayed on every other client whose mask includes that flag. SynchronizeClient copies a
 * master's whole state onto one client, and SynchronizeAll does that for every client.
 * RegisterClient appends a client and, once two or more exist, aligns the new one with the first
 * registered client. The lInSynchronize flag and the suspend counter are shared by these paths and
 * stop nested or suspended propagation. Clients are reached only through late-bound property and
 * method calls by name.
 */
using System;
using XSharp;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

namespace solreTor.bBrowser
{
    /// <summary>
    /// Clients live in auClient as rows of {client, flags}, numbered from 1 by callers.
    /// RegisterClient and UnregisterClient keep iClientCount equal to the row count. Every loop
    /// here walks rows 1 to iClientCount, reading the client from column 0 and its flags from
    /// column 1.
    /// </summary>
    public class bBrowserCollection
    {
        /// <summary>
        /// Selectors for the first argument of ClientInfo; any other value makes ClientInfo return
        /// NIL.
        /// </summary>
        private const int ClientInfoClientCount = 1;
        private const int ClientInfoContains = 2;
        private const int ClientInfoIndex = 3;
        private const int ClientInfoClient = 4;
        private const int ClientInfoFlags = 5;

        /// <summary>
        /// One bit for each kind of change, and a client's stored flags say which kinds it follows.
        /// Synchronize gets one of these as iFlag and acts on a client only when that bit is set in
        /// the client's flags. SynchronizeClient tests several bits of the same mask. Example:
        /// flags of SyncRecord | SyncVerticalOffset (8 | 2 = 10) make a client follow record moves
        /// and vertical scrolling and nothing else.
        /// </summary>
        private const uint SyncHorizontalOffset = 1u;
        private const uint SyncVerticalOffset = 2u;
        private const uint SyncCurrentColumn = 4u;
        private const uint SyncRecord = 8u;
        private const uint SyncSelect = 16u;
        private const uint SyncColumnOrder = 32u;
        private const uint SyncColumnSize = 64u;
        private const uint SyncRowSize = 128u;
        private const uint SyncCaptionClick = 256u;
        private const uint SyncCaptionDoubleClick = 512u;
        private const uint SyncCellClick = 1024u;
        private const uint SyncCellDoubleClick = 2048u;
        private const uint SyncFooterClick = 4096u;
        private const uint SyncFooterDoubleClick = 8192u;
        private const uint SyncHorizontalScrollbar = 16384u;
        private const uint SyncVerticalScrollbar = 32768u;
        private const uint SyncKey = 65536u;
        private const uint SyncSelectorClick = 131072u;
        private const uint SyncSelectorDoubleClick = 262144u;
        private const uint SyncFreeze = 524288u;
        private const uint SyncRecordGroupClick = 1048576u;
        private const uint SyncRecordGroupDoubleClick = 2097152u;
        private const uint SyncRecordGroup = 4194304u;

        /// <summary>
        /// Bit ORed into a client's ProcessFlags while it is moved with Goto during record
        /// synchronization, then taken out again straight after.
        /// </summary>
        private const uint ProcessFlagInSelectionChange = 64u;
        /// <summary>
        /// Bit tested in a record-group item's Options to find expanded items; it is also the
        /// condition passed to CollapseItems.
        /// </summary>
        private const uint RecordGroupItemConditionExpanded = 1u;
        /// <summary>
        /// State value passed to RecordGroupItemChangeState when an expanded master item is
        /// mirrored onto a client.
        /// </summary>
        private const uint RecordGroupItemExpand = 5u;

        /// <summary>
        /// Standard Win32 message and scroll-code values, used to send keys and horizontal scroll
        /// positions straight to client window handles.
        /// </summary>
        private const uint WM_KEYDOWN = 256u;
        private const uint WM_CHAR = 258u;
        private const uint WM_COMMAND = 273u;
        private const uint WM_HSCROLL = 276u;
        private const uint WM_LBUTTONDOWN = 513u;
        private const uint WM_LBUTTONUP = 514u;
        private const ushort SB_THUMBTRACK = 5;
        private const ushort SB_ENDSCROLL = 8;

        /// <summary>
        /// Client table; each element is a two-element array {client object, uint flags}.
        /// </summary>
        protected __Array auClient;
        /// <summary>
        /// Number of rows in auClient; ClientInfo uses it as the upper bound for a valid index.
        /// </summary>
        protected uint iClientCount;
        /// <summary>
        /// Re-entry guard, set while Synchronize or SynchronizeClient runs. While it is set,
        /// Synchronize and SynchronizeAll return false at once and SynchronizeClient throws.
        /// </summary>
        protected bool lInSynchronize;
        /// <summary>
        /// Nesting count of SuspendSynchronization calls; Synchronize only dispatches while it is
        /// exactly zero.
        /// </summary>
        protected int iSuspendSynchronization;
        /// <summary>
        /// Read-only view of the suspend counter, so callers can tell whether Synchronize would
        /// dispatch now.
        /// </summary>
        public virtual int SuspendSynchronizationCount => iSuspendSynchronization;

        /// <summary>
        /// Any arguments are ignored, and the collection starts with no clients.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public bBrowserCollection(params __Usual[] args)
        {
            // set default values for instance variables
            auClient = new __Array(new __Usual[0]);
            iClientCount = 0;
        }

        /// <summary>
        /// Walks the master's record-group item tree depth-first. For every item whose Options has
        /// the expanded bit, it finds the client's item with the same Value and asks the client to
        /// expand it. Children are visited whether or not their parent is expanded. Returns how
        /// many items the client reported as changed, summed through the recursion; a null list
        /// returns 0. Example: with root items A (expanded, child A1 expanded) and B (collapsed), A
        /// and A1 are mirrored, and B is skipped while its children are still checked.
        /// </summary>
        public virtual int __SynchronizeClientRecordGroup(object oClient, bRecordGroupItemList orgilItems)
        {
            int iRet = 0;
            bRecordGroupItem oItem, oItemClient;
            int i, iUpper;
            if (orgilItems != null)
            {
                iUpper = orgilItems.Count;
                // Item lists are 1-based, so the loop runs from 1 to Count inclusive.
                for (i = 1; i <= iUpper; i++)
                {
                    oItem = (bRecordGroupItem)orgilItems.Get(i);
                    if ((oItem.Options & RecordGroupItemConditionExpanded) != 0)
                    {
                        // The lookup is by Value in the client's own list, so the two trees may
                        // differ in order. An item the client lacks comes back null and is
                        // skipped.
                        oItemClient = (bRecordGroupItem)__Usual.ToObject(CallMethod(IVarGetObject(IVarGetObject(oClient, "RecordGroup"), "ItemList"), "ItemFromValue", oItem.Value, 1u));
                        if (oItemClient != null)
                        {
                            // Only a true result from RecordGroupItemChangeState is counted;
                            // SynchronizeClient uses the total to decide whether to Refresh.
                            if ((bool)CallMethod(oClient, "RecordGroupItemChangeState", new __Usual(oItemClient), RecordGroupItemExpand))
                            {
                                iRet += 1;
                            }
                        }
                    }
                    if (oItem.ItemList.Count > 0)
                    {
                        iRet += __SynchronizeClientRecordGroup(oClient, oItem.ItemList);
                    }
                }
            }
            return iRet;
        }

        /// <summary>
        /// Multipurpose query over the client table, chosen by iInfoType. For the Index, Client,
        /// Flags and Contains queries, uClient may be a 1-based index or a client object. An
        /// unknown iInfoType returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "iInfoType", "uClient", "uValueNew" })]
        public virtual __Usual ClientInfo(params __Usual[] args)
        {
            __Usual iInfoType = Arg(args, 0);
            __Usual uClient = Arg(args, 1);
            __Usual uValueNew = Arg(args, 2);
            __Usual u = __Usual._NIL;
            uint dw;

            // The count query ignores uClient.
            if (iInfoType == ClientInfoClientCount)
            {
                u = iClientCount;
            }
            else if (iInfoType == ClientInfoClient)
            {
                // uClient is first resolved to a 1-based row. Row 0 means not registered, which
                // returns a null object rather than NIL.
                dw = (uint)ClientInfo(ClientInfoIndex, uClient);
                if (dw == 0)
                {
                    u = new __Usual((object)null);
                }
                else
                {
                    // Callers count rows from 1 but the array is 0-based, hence dw - 1; column 0
                    // holds the client.
                    u = auClient[(int)dw - 1, 0];
                }
            }
            else if (iInfoType == ClientInfoFlags)
            {
                // The flags query returns the stored flags as they were before any change, so one
                // call can set new flags and return the old ones. An unregistered client returns 0
                // and nothing is stored.
                dw = (uint)ClientInfo(ClientInfoIndex, uClient);
                if (dw == 0)
                {
                    u = 0;
                }
                else
                {
                    u = auClient[(int)dw - 1, 1];
                    // Only a numeric uValueNew replaces the flags; NIL or any other type makes
                    // this a plain read.
                    if (IsNumeric(uValueNew))
                    {
                        auClient[(int)dw - 1, 1] = (uint)uValueNew;
                    }
                }
            }
            else if (iInfoType == ClientInfoIndex)
            {
                // The index query returns 0 unless it finds a match. A number is accepted only
                // within 1..iClientCount: with 3 clients, 2 returns 2, while 4 or 0 return 0. An
                // object is found by linear search, and the first matching row wins.
                u = 0;
                if (IsNumeric(uClient))
                {
                    if (uClient > 0 && uClient <= iClientCount)
                    {
                        u = uClient;
                    }
                }
                else if (IsObject(uClient))
                {
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        // The match uses __Usual equality between the stored client and uClient.
                        if (auClient[(int)dw - 1, 0] == uClient)
                        {
                            u = dw;
                            break;
                        }
                    }
                }
            }
            else if (iInfoType == ClientInfoContains)
            {
                // Contains is the index query turned into a logical: any nonzero row means the
                // client is registered.
                dw = (uint)ClientInfo(ClientInfoIndex, uClient);
                u = dw != 0;
            }

            return u;
        }

        /// <summary>
        /// Exposes the re-entry guard. It is true only while Synchronize or SynchronizeClient is
        /// running.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual bool InSynchronize(params __Usual[] args)
        {
            return lInSynchronize;
        }

        /// <summary>
        /// Adds oClient with the given flag mask, or only replaces the mask if the client is
        /// already registered. Objects that are not bBrowser instances are refused, and false is
        /// returned. A newly added client gets its Collection property set to this object.
        /// </summary>
        public virtual bool RegisterClient(object oClient, uint iFlags)
        {
            bool lRet = false;
            uint dw;

            if (IsInstanceOf(oClient, (string)Symbols._bbrowser))
            {
                dw = (uint)ClientInfo(ClientInfoIndex, new __Usual(oClient));
                if (dw != 0)
                {
                    auClient[(int)dw - 1, 1] = iFlags;
                }
                else
                {
                    // The count and the row are added together, so iClientCount stays equal to the
                    // array length.
                    iClientCount += 1;
                    AAdd(auClient, new __Array(new __Usual[] { new __Usual(oClient), iFlags }));
                    IVarPut(oClient, "Collection", new __Usual(this));
                }
                lRet = true;

                // Once at least two clients exist, this client is aligned with the first
                // registered one, which serves as the reference. This also runs when an existing
                // client only had its mask replaced. The result of SynchronizeClient is ignored,
                // so registration returns true even if alignment fails. If a synchronization is
                // already running, the exception thrown by SynchronizeClient leaves this method.
                if (iClientCount > 1)
                {
                    SynchronizeClient(__Usual.ToObject(auClient[0, 0]), oClient);
                }
            }

            return lRet;
        }

        /// <summary>
        /// Undoes one SuspendSynchronization and returns the new count. The count has no lower
        /// bound, so calls have to pair with SuspendSynchronization. Synchronize tests for exactly
        /// zero, so a negative count also stops dispatch.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual int ResetSynchronization(params __Usual[] args)
        {
            iSuspendSynchronization = iSuspendSynchronization - 1;
            return iSuspendSynchronization;
        }

        /// <summary>
        /// Raises the suspend count and returns it; while it is nonzero, Synchronize returns false
        /// without touching any client. Synchronize brackets its own dispatch with a Suspend/Reset
        /// pair.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual int SuspendSynchronization(params __Usual[] args)
        {
            iSuspendSynchronization = iSuspendSynchronization + 1;
            return iSuspendSynchronization;
        }

        /// <summary>
        /// Replays one change, reported by oCalledByClient, on every other registered client whose
        /// flags contain iFlag. uData carries the change: a single value for the current column,
        /// record, offsets, scrollbars and freeze, or an array read by position for the other
        /// events. Returns true once a known flag has been handled. Returns false while already
        /// synchronizing, while suspended, or for an unknown flag. The caller is skipped by
        /// identity comparison.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "iFlag", "oCalledByClient", "uData" })]
        public virtual unsafe __Usual Synchronize(params __Usual[] args)
        {
            __Usual iFlag = Arg(args, 0);
            __Usual oCalledByClient = Arg(args, 1);
            __Usual uData = Arg(args, 2);
            bool lRet = false;
            object oClient;
            object oCaller = __Usual.ToObject(oCalledByClient);
            uint dw;
            uint dwFlags;

            // A nested call arriving while a pass is running returns false here without touching
            // any client.
            if (lInSynchronize)
            {
                return false;
            }

            lInSynchronize = true;

            // The outer finally clears the guard even when a client call throws. No catch exists
            // here, so the exception still reaches the caller.
            try
            {
            if (iSuspendSynchronization == 0)
            {
                // The suspend count is raised for the length of the dispatch and lowered in the
                // inner finally, so it stays balanced on every exit.
                SuspendSynchronization();
                try
                {

                // uData is the new current column number.
                if (iFlag == SyncCurrentColumn)
                {
                    int iColumn = (int)uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncCurrentColumn) != 0)
                            {
                                // A client already on that column is left alone, so it gets no
                                // extra CellSelect.
                                if (IVarGet(oClient, "CurrentColumn") != iColumn)
                                {
                                    CallMethod(oClient, "SetCurrentColumn", iColumn);
                                    CallMethod(oClient, "CellSelect");
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncSelect)
                {
                    // uData is {selection bits, column, row, record number}. It is unpacked per
                    // client because the bits may be rewritten for each client below.
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncSelect) != 0)
                            {
                                uint iSelection = (uint)Item(uData, 0);
                                int iColumn = (int)Item(uData, 1);
                                __Usual uRow = Item(uData, 2);
                                __Usual uRecNo = Item(uData, 3);
                                // For a client in simple selection mode, the incoming bits are
                                // rewritten: 8, 512 and 1024 are each replaced by 1 | 4, and 128
                                // or 256 cancel the selection. Order matters, because the 128/256
                                // test runs after the rewrite of 8. Example: 8 | 2 becomes 2 | 1 |
                                // 4 = 7, while 256 | 8 becomes 0 and nothing is sent.
                                if (IVarGet(oClient, "SelectionMode") == (__Usual)Symbols._simple)
                                {
                                    if ((iSelection & 8u) != 0)
                                    {
                                        iSelection = iSelection ^ 8u;
                                        iSelection = iSelection | 1u | 4u;
                                    }
                                    if ((iSelection & 128u) != 0 || (iSelection & 256u) != 0)
                                    {
                                        iSelection = 0;
                                    }
                                    if ((iSelection & 512u) != 0)
                                    {
                                        iSelection = iSelection ^ 512u;
                                        iSelection = iSelection | 1u | 4u;
                                    }
                                    if ((iSelection & 1024u) != 0)
                                    {
                                        iSelection = iSelection ^ 1024u;
                                        iSelection = iSelection | 1u | 4u;
                                    }
                                }
                                // If the client is on a different record and does not follow
                                // record moves, the selection is applied at the client's own
                                // current row and record instead of the caller's.
                                if (uRecNo != IVarGet(oClient, "CurrentRecNo"))
                                {
                                    if ((dwFlags & SyncRecord) == 0)
                                    {
                                        uRow = IVarGet(oClient, "CurrentRow");
                                        uRecNo = IVarGet(oClient, "CurrentRecNo");
                                    }
                                }
                                // A selection that has been reduced to 0 is not forwarded.
                                if (iSelection != 0)
                                {
                                    CallMethod(oClient, "SelectionChange", iSelection, iColumn, uRow, uRecNo);
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncColumnOrder)
                {
                    // uData is {from column, to column, move flags, from level, to level, first
                    // visible column, its offset}.
                    int iFromColumn = (int)Item(uData, 0);
                    int iToColumn = (int)Item(uData, 1);
                    uint iMoveFlags = (uint)Item(uData, 2);
                    int iFromLevel = (int)Item(uData, 3);
                    int iToLevel = (int)Item(uData, 4);
                    int iFirstColumn = (int)Item(uData, 5);
                    int iFirstColumnOffset = (int)Item(uData, 6);
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncColumnOrder) != 0)
                            {
                                // Columns are addressed by open-column number, so each client
                                // resolves the caller's numbers in its own open-column list. If
                                // either column is missing, the client is skipped.
                                object oFromColumn = __Usual.ToObject(CallMethod(oClient, "GetOpenColumn", iFromColumn));
                                object oToColumn = __Usual.ToObject(CallMethod(oClient, "GetOpenColumn", iToColumn));
                                if (oFromColumn != null && oToColumn != null)
                                {
                                    int iLevel;
                                    // Levels above 1 walk up GroupColumn links; level 3, for
                                    // example, follows GroupColumn twice. A null link ends the
                                    // walk, and the client is skipped.
                                    for (iLevel = 1; oFromColumn != null && iLevel < iFromLevel; iLevel++)
                                    {
                                        oFromColumn = IVarGetObject(oFromColumn, "GroupColumn");
                                    }
                                    for (iLevel = 1; oToColumn != null && iLevel < iToLevel; iLevel++)
                                    {
                                        oToColumn = IVarGetObject(oToColumn, "GroupColumn");
                                    }
                                    if (oFromColumn != null && oToColumn != null)
                                    {
                                        CallMethod(oClient, "MoveColumn", new __Usual(oFromColumn), new __Usual(oToColumn), iMoveFlags);
                                        // After the move, the client is scrolled to the caller's
                                        // first visible column and offset and its dynamic area is
                                        // redrawn, but only if its position differs.
                                        if (IVarGet(oClient, "FirstVisibleColumn") != iFirstColumn ||
                                            IVarGet(oClient, "FirstVisibleColumnOffset") != iFirstColumnOffset)
                                        {
                                            CallMethod(oClient, "SetFirstColumn", iFirstColumn, iFirstColumnOffset);
                                            CallMethod(oClient, "Redraw", Symbols._dynamicarea);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncColumnSize)
                {
                    // uData is {column number, column level, new width, first visible column, its
                    // offset}. The level is resolved the same way as for column order.
                    int iColumn = (int)Item(uData, 0);
                    int iColumnLevel = (int)Item(uData, 1);
                    int iWidth = (int)Item(uData, 2);
                    int iFirstColumn = (int)Item(uData, 3);
                    int iFirstColumnOffset = (int)Item(uData, 4);
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncColumnSize) != 0)
                            {
                                object oColumn = __Usual.ToObject(CallMethod(oClient, "GetOpenColumn", iColumn));
                                if (oColumn != null)
                                {
                                    int iLevel;
                                    for (iLevel = 1; oColumn != null && iLevel < iColumnLevel; iLevel++)
                                    {
                                        oColumn = IVarGetObject(oColumn, "GroupColumn");
                                    }
                                    if (oColumn != null)
                                    {
                                        // A resize is followed by the same scroll alignment as a
                                        // column move.
                                        CallMethod(oClient, "ResizeColumn", new __Usual(oColumn), iWidth);
                                        if (IVarGet(oClient, "FirstVisibleColumn") != iFirstColumn ||
                                            IVarGet(oClient, "FirstVisibleColumnOffset") != iFirstColumnOffset)
                                        {
                                            CallMethod(oClient, "SetFirstColumn", iFirstColumn, iFirstColumnOffset);
                                            CallMethod(oClient, "Redraw", Symbols._dynamicarea);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncRowSize)
                {
                    // uData is {row, record number, height, first visible record number}. The
                    // client resizes the row and then moves to the same first record if it shows a
                    // different one.
                    __Usual uRow = Item(uData, 0);
                    __Usual uRecNo = Item(uData, 1);
                    int iHeight = (int)Item(uData, 2);
                    __Usual uFirstRecNo = Item(uData, 3);
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncRowSize) != 0)
                            {
                                CallMethod(oClient, "ResizeRow", uRow, uRecNo, iHeight);
                                if (IVarGet(oClient, "FirstVisibleRecNo") != uFirstRecNo)
                                {
                                    IVarPut(oClient, "FirstVisibleRecNo", uFirstRecNo);
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncCaptionClick)
                {
                    // Caption and footer clicks carry only a column number. Each target client
                    // resolves it to its own open column and ignores the click if it has none.
                    int iColumn = (int)uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncCaptionClick) != 0)
                            {
                                object oColumn = __Usual.ToObject(CallMethod(oClient, "GetOpenColumn", iColumn));
                                if (oColumn != null)
                                {
                                    CallMethod(oClient, "CaptionClick", new __Usual(oColumn));
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncCaptionDoubleClick)
                {
                    int iColumn = (int)uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncCaptionDoubleClick) != 0)
                            {
                                object oColumn = __Usual.ToObject(CallMethod(oClient, "GetOpenColumn", iColumn));
                                if (oColumn != null)
                                {
                                    CallMethod(oClient, "CaptionDoubleClick", new __Usual(oColumn));
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncCellClick)
                {
                    // Cell clicks carry no data; each client handles the click on its own current
                    // cell.
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncCellClick) != 0)
                            {
                                CallMethod(oClient, "CellClick");
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncCellDoubleClick)
                {
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncCellDoubleClick) != 0)
                            {
                                CallMethod(oClient, "CellDoubleClick");
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncFooterClick)
                {
                    int iColumn = (int)uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncFooterClick) != 0)
                            {
                                object oColumn = __Usual.ToObject(CallMethod(oClient, "GetOpenColumn", iColumn));
                                if (oColumn != null)
                                {
                                    CallMethod(oClient, "FooterClick", new __Usual(oColumn));
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncFooterDoubleClick)
                {
                    int iColumn = (int)uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncFooterDoubleClick) != 0)
                            {
                                object oColumn = __Usual.ToObject(CallMethod(oClient, "GetOpenColumn", iColumn));
                                if (oColumn != null)
                                {
                                    CallMethod(oClient, "FooterDoubleClick", new __Usual(oColumn));
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncSelectorClick)
                {
                    // Selector clicks pass the caller's row and record number on unchanged.
                    __Usual uRow = Item(uData, 0);
                    __Usual uRecNo = Item(uData, 1);
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncSelectorClick) != 0)
                            {
                                CallMethod(oClient, "SelectorClick", uRow, uRecNo);
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncSelectorDoubleClick)
                {
                    __Usual uRow = Item(uData, 0);
                    __Usual uRecNo = Item(uData, 1);
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncSelectorDoubleClick) != 0)
                            {
                                CallMethod(oClient, "SelectorDoubleClick", uRow, uRecNo);
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncHorizontalOffset)
                {
                    // uData is {first visible column, its offset}. The pixel offset sent to
                    // clients is the absolute offset plus the widths of the caller's open columns
                    // between the frozen ones and the first visible one. Example: Freeze 1, first
                    // column 4, offset -10, and columns 2 and 3 of widths 80 and 120. AEval starts
                    // at column 2 for 2 columns, giving 10 + 80 + 120 = 210.
                    int iFirstColumn = (int)Item(uData, 0);
                    int iFirstColumnOffset = (int)Item(uData, 1);
                    int iOffset = (int)Abs(iFirstColumnOffset);
                    if ((__Usual)iFirstColumn > IVarGet(oCaller, "Freeze") + 1)
                    {
                        // AEval's start and count arguments limit the block to open columns
                        // Freeze+1 up to first column - 1. The block adds each column's Width to
                        // the captured iOffset.
                        AEval((__Array)IVarGet(oCaller, "ColumnOpenList"),
                            new CodeBlock(new Transformer<__Usual, __Usual>(oColumn => (__Usual)(iOffset = (int)((__Usual)iOffset + IVarGet(__Usual.ToObject(oColumn), "Width")))), " {|oColumn| iOffset += oColumn:Width}"),
                            IVarGet(oCaller, "Freeze") + 1,
                            (__Usual)iFirstColumn - IVarGet(oCaller, "Freeze") - 1);
                    }

                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncHorizontalOffset) != 0)
                            {
                                // The position travels in the high word of wParam with
                                // SB_THUMBTRACK, so only its low 16 bits survive; 70000, for
                                // example, is sent as 4464. An SB_ENDSCROLL message follows to
                                // close the scroll.
                                SendMessage((void*)CallMethod(oClient, "Handle"), WM_HSCROLL, MAKEWPARAM(SB_THUMBTRACK, (ushort)(iOffset & 0xFFFF)), 0);
                                SendMessage((void*)CallMethod(oClient, "Handle"), WM_HSCROLL, MAKEWPARAM(SB_ENDSCROLL, (ushort)0), 0);
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncVerticalOffset)
                {
                    // uData is the first visible record number; clients that already show it are
                    // left unchanged.
                    __Usual uFirstRecNo = uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncVerticalOffset) != 0)
                            {
                                if (IVarGet(oClient, "FirstVisibleRecNo") != uFirstRecNo)
                                {
                                    IVarPut(oClient, "FirstVisibleRecNo", uFirstRecNo);
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncRecord)
                {
                    // uData is the record number to move to.
                    __Usual uRecNo = uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncRecord) != 0)
                            {
                                if (IVarGet(oClient, "CurrentRecNo") != uRecNo)
                                {
                                    // The ProcessFlags bit is raised around Goto, and the XOR
                                    // takes it out again afterward. The XOR clears the bit only if
                                    // it is still set after Goto, because XOR would set a clear
                                    // bit.
                                    IVarPut(oClient, "ProcessFlags", (uint)IVarGet(oClient, "ProcessFlags") | ProcessFlagInSelectionChange);
                                    CallMethod(oClient, "Goto", uRecNo);
                                    IVarPut(oClient, "ProcessFlags", (uint)IVarGet(oClient, "ProcessFlags") ^ ProcessFlagInSelectionChange);
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncVerticalScrollbar)
                {
                    // uData is the caller's vertical scrollbar visibility. A client whose
                    // visibility differs is switched to always or none mode; one that already
                    // matches is not touched.
                    bool lVerticalScrollbarVisible = (bool)uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncVerticalScrollbar) != 0)
                            {
                                if (lVerticalScrollbarVisible && !(bool)CallMethod(oClient, "IsVerticalScrollbarVisible"))
                                {
                                    IVarPut(oClient, "VerticalScrollbarMode", Symbols._always);
                                }
                                else if (!lVerticalScrollbarVisible && (bool)CallMethod(oClient, "IsVerticalScrollbarVisible"))
                                {
                                    IVarPut(oClient, "VerticalScrollbarMode", Symbols._none);
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncHorizontalScrollbar)
                {
                    bool lHorizontalScrollbarVisible = (bool)uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncHorizontalScrollbar) != 0)
                            {
                                if (lHorizontalScrollbarVisible && !(bool)CallMethod(oClient, "IsHorizontalScrollbarVisible"))
                                {
                                    IVarPut(oClient, "HorizontalScrollbarMode", Symbols._always);
                                }
                                else if (!lHorizontalScrollbarVisible && (bool)CallMethod(oClient, "IsHorizontalScrollbarVisible"))
                                {
                                    IVarPut(oClient, "HorizontalScrollbarMode", Symbols._none);
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncKey)
                {
                    // uData is {key flags, key event}. Unlike the other events, only one client
                    // receives the key: the first in registration order that is editable at its
                    // current cell and enters edit mode.
                    VO.KeyEvent KeyEvent;
                    uint iKeyFlags;
                    iKeyFlags = (uint)Item(uData, 0);
                    KeyEvent = (VO.KeyEvent)__Usual.ToObject(Item(uData, 1));
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncKey) != 0)
                            {
                                // The Editable property and IsCellEditable, checked for the
                                // client's current column, row and record, must both be true
                                // before Edit is tried.
                                if ((bool)IVarGet(oClient, "Editable") &&
                                    (bool)CallMethod(oClient, "IsCellEditable", IVarGet(oClient, "CurrentColumn"), IVarGet(oClient, "CurrentRow"), IVarGet(oClient, "CurrentRecNo"), iKeyFlags, false))
                                {
                                    if ((bool)CallMethod(oClient, "Edit"))
                                    {
                                        object oEditControl = IVarGetObject(oClient, "EditControl");
                                        // A character message is reposted to the new edit control,
                                        // and check boxes and push buttons first also get a
                                        // WM_KEYDOWN with the same parameters. Apart from the
                                        // WM_KEYDOWN case below, no other message type is
                                        // forwarded.
                                        if (KeyEvent.Message == WM_CHAR)
                                        {
                                            if (IsInstanceOf(oEditControl, (string)Symbols._checkbox) || IsInstanceOf(oEditControl, (string)Symbols._pushbutton))
                                            {
                                                PostMessage((void*)CallMethod(oEditControl, "Handle"), WM_KEYDOWN, KeyEvent.wParam, KeyEvent.lParam);
                                            }
                                            PostMessage((void*)CallMethod(oEditControl, "Handle"), KeyEvent.Message, KeyEvent.wParam, KeyEvent.lParam);
                                        }
                                        else if (KeyEvent.Message == WM_KEYDOWN)
                                        {
                                            if (IsInstanceOf(oEditControl, (string)Symbols._pushbutton))
                                            {
                                                // A push button gets a WM_COMMAND carrying its
                                                // control ID in the low word, 0 in the high word,
                                                // and its own handle as lParam. A check box gets a
                                                // button-down and button-up pair instead. Other
                                                // control types get nothing for a key-down.
                                                PostMessage((void*)CallMethod(oEditControl, "Handle"), WM_COMMAND, MAKEWPARAM((ushort)IVarGet(oEditControl, "ControlID"), (ushort)0), (int)CallMethod(oEditControl, "Handle"));
                                            }
                                            else if (IsInstanceOf(oEditControl, (string)Symbols._checkbox))
                                            {
                                                PostMessage((void*)CallMethod(oEditControl, "Handle"), WM_LBUTTONDOWN, 0u, 0);
                                                PostMessage((void*)CallMethod(oEditControl, "Handle"), WM_LBUTTONUP, 0u, 0);
                                            }
                                        }
                                        lRet = true;
                                        // Stop at the first client that took the key.
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // The result is true whether or not any client accepted the key.
                    lRet = true;
                }
                else if (iFlag == SyncFreeze)
                {
                    // uData is the freeze column count, and only clients with a different count
                    // are assigned.
                    int iFreeze = (int)uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncFreeze) != 0)
                            {
                                if (IVarGet(oClient, "Freeze") != iFreeze)
                                {
                                    IVarPut(oClient, "Freeze", iFreeze);
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncRecordGroupClick)
                {
                    // Record-group clicks pass the row on unchanged to each target client.
                    __Usual uRow = uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncRecordGroupClick) != 0)
                            {
                                CallMethod(oClient, "RecordGroupClick", uRow);
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncRecordGroupDoubleClick)
                {
                    __Usual uRow = uData;
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncRecordGroupDoubleClick) != 0)
                            {
                                CallMethod(oClient, "RecordGroupDoubleClick", uRow);
                            }
                        }
                    }

                    lRet = true;
                }
                else if (iFlag == SyncRecordGroup)
                {
                    __Usual uValue;
                    uint iCondition;
                    bRecordGroupItem oItem;
                    // uData is {group value, condition}. Each client finds its own item with that
                    // value and changes its state to the condition. Clients without a record group
                    // or without a matching item are skipped.
                    uValue = Item(uData, 0);
                    iCondition = (uint)Item(uData, 1);
                    for (dw = 1; dw <= iClientCount; dw++)
                    {
                        oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                        if (oClient != oCaller)
                        {
                            dwFlags = (uint)auClient[(int)dw - 1, 1];
                            if ((dwFlags & SyncRecordGroup) != 0)
                            {
                                if (IVarGetObject(oClient, "RecordGroup") != null)
                                {
                                    oItem = (bRecordGroupItem)__Usual.ToObject(CallMethod(IVarGetObject(IVarGetObject(oClient, "RecordGroup"), "ItemList"), "ItemFromValue", uValue, 1u));
                                    if (oItem != null)
                                    {
                                        CallMethod(oClient, "RecordGroupItemChangeState", new __Usual(oItem), iCondition);
                                    }
                                }
                            }
                        }
                    }

                    lRet = true;
                }
                }
                finally
                {
                    // Lowers the suspend count raised at the start of dispatch, even when a client
                    // call throws.
                    ResetSynchronization();
                }
            }
            }
            finally
            {
                // The guard is cleared in every case; an exception from a client call passes on to
                // the caller after this.
                lInSynchronize = false;
            }

            // Still false here if the pass was suspended or the flag matched no branch.
            return lRet;
        }

        /// <summary>
        /// Aligns every registered client with oMaster by calling SynchronizeClient on each one
        /// except the master. An empty oMaster means the first registered client. It returns false
        /// when there are no clients, when oMaster is not registered, or when a synchronization is
        /// running. The loop stops at the first client that fails, and any exception becomes false.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "oMaster" })]
        public virtual __Usual SynchronizeAll(params __Usual[] args)
        {
            __Usual oMaster = Arg(args, 0);
            bool lRet = false;
            uint dw;
            object oClient;

            if (lInSynchronize)
            {
                return false;
            }

            try
            {
                if (iClientCount != 0)
                {
                    // A given and registered oMaster is used as it is; lMasterRegistered only
                    // turns false for a non-empty oMaster that ClientInfo cannot find.
                    bool lMasterRegistered = true;
                    if (Empty(oMaster))
                    {
                        oMaster = ClientInfo(ClientInfoClient, 1);
                    }
                    else if (!(bool)ClientInfo(ClientInfoContains, oMaster))
                    {
                        lMasterRegistered = false;
                    }

                    if (lMasterRegistered)
                    {
                        lRet = true;
                        // Each SynchronizeClient call sets and clears the guard itself, which is
                        // why this method never sets lInSynchronize.
                        for (dw = 1; dw <= iClientCount; dw++)
                        {
                            oClient = __Usual.ToObject(auClient[(int)dw - 1, 0]);
                            if (new __Usual(oClient) != oMaster)
                            {
                                lRet = SynchronizeClient(__Usual.ToObject(oMaster), oClient);
                                if (!lRet)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                lRet = false;
            }

            return lRet;
        }

        /// <summary>
        /// Copies the master's state onto oClient for each Sync bit in the client's own flags:
        /// record-group expansion, column order, column widths, current column, record, horizontal
        /// and vertical scroll, selection, scrollbar visibility and freeze. Both objects must be
        /// non-empty and registered, or false is returned. The steps run in a fixed order, so
        /// columns are arranged and sized before the horizontal offset is computed from the
        /// master's widths. Returns true only if every step finishes without an exception.
        /// </summary>
        public virtual unsafe bool SynchronizeClient(object oMaster, object oClient)
        {
            bool lRet;
            int iOffset;
            __Usual u;
            bool lSyncColumnSpecs, lNotify;
            __Array aItem;
            uint dwFlags;
            int i, iCount;
            bDataColumn oClientColumn;
            // This check sits outside the try, so a call made while synchronizing throws to the
            // caller instead of returning false. SynchronizeAll returns before it gets here, but
            // RegisterClient does not.
            if (lInSynchronize)
            {
                throw new Exception();
            }
            lInSynchronize = true;

            try
            {
                // Each failed precondition throws into the local catch, which turns it into a
                // false result.
                if (Empty(new __Usual(oMaster)))
                {
                    throw new Exception();
                }
                if (!(bool)ClientInfo(ClientInfoContains, new __Usual(oMaster)))
                {
                    throw new Exception();
                }
                if (Empty(new __Usual(oClient)))
                {
                    throw new Exception();
                }
                if (!(bool)ClientInfo(ClientInfoContains, new __Usual(oClient)))
                {
                    throw new Exception();
                }
                // The flags read here are the client's own mask; the master's mask plays no part.
                dwFlags = (uint)ClientInfo(ClientInfoFlags, new __Usual(oClient));

                if ((dwFlags & SyncRecordGroup) != 0)
                {
                    if (IVarGetObject(oMaster, "RecordGroup") != null && IVarGetObject(oClient, "RecordGroup") != null)
                    {
                        lNotify = false;
                        // The client's expanded items are collapsed first and the master's
                        // expanded ones are then re-expanded, so the client ends with the master's
                        // expansion set. Refresh runs only if either step changed something.
                        if (CallMethod(IVarGetObject(IVarGetObject(oClient, "RecordGroup"), "ItemList"), "CollapseItems", RecordGroupItemConditionExpanded) > 0)
                        {
                            lNotify = true;
                        }
                        if (__SynchronizeClientRecordGroup(oClient,
                                (bRecordGroupItemList)IVarGetObject(IVarGetObject(oMaster, "RecordGroup"), "ItemList")) > 0)
                        {
                            lNotify = true;
                        }
                        if (lNotify)
                        {
                            CallMethod(oClient, "Refresh");
                        }
                    }
                }
                if ((dwFlags & SyncColumnOrder) != 0)
                {
                    // Walks the master's open columns in order and moves each client column with
                    // the same NameSym to the same position. iOffset counts master columns the
                    // client lacks, so later targets shift left. Example: master A, B, C with no B
                    // on the client: A goes to 1, B is skipped and iOffset becomes -1, and C goes
                    // to 3 - 1 = 2.
                    iOffset = 0;
                    aItem = (__Array)IVarGet(oMaster, "ColumnOpenList");
                    iCount = (int)ALen(aItem);
                    for (i = 1; i <= iCount; i++)
                    {
                        oClientColumn = (bDataColumn)__Usual.ToObject(CallMethod(oClient, "GetOpenColumn", IVarGet(__Usual.ToObject(aItem[i - 1]), "NameSym")));
                        if (oClientColumn == null)
                        {
                            iOffset -= 1;
                            continue;
                        }
                        int iDestIndex;
                        iDestIndex = (int)CallMethod(oClient, "GetOpenColumnNo", new __Usual(oClientColumn));
                        // A column already at its target position is not moved.
                        if (iDestIndex == (i + iOffset))
                        {
                            continue;
                        }
                        CallMethod(oClient, "MoveColumn", iDestIndex, i + iOffset);
                    }
                }
                if ((dwFlags & SyncColumnSize) != 0)
                {
                    // Widths are copied by name across the whole ColumnList, not only the open
                    // columns. Recalculate runs once at the end, and only if at least one width
                    // changed.
                    lSyncColumnSpecs = false;
                    aItem = (__Array)IVarGet(oMaster, "ColumnList");
                    iCount = (int)ALen(aItem);
                    for (i = 1; i <= iCount; i++)
                    {
                        oClientColumn = (bDataColumn)__Usual.ToObject(CallMethod(oClient, "GetColumn", IVarGet(__Usual.ToObject(aItem[i - 1]), "NameSym")));
                        if (oClientColumn != null)
                        {
                            uint nWidth;
                            nWidth = (uint)IVarGet(__Usual.ToObject(aItem[i - 1]), "Width");
                            if (oClientColumn.Width != nWidth)
                            {
                                oClientColumn.Width = nWidth;
                                lSyncColumnSpecs = true;
                            }
                        }
                    }
                    if (lSyncColumnSpecs)
                    {
                        CallMethod(oClient, "Recalculate");
                    }
                }
                if ((dwFlags & SyncCurrentColumn) != 0)
                {
                    // Same effect as the SyncCurrentColumn event: the column is set and CellSelect
                    // called only when the columns differ.
                    int nCurrentColumn = (int)IVarGet(oMaster, "CurrentColumn");
                    if (IVarGet(oClient, "CurrentColumn") != nCurrentColumn)
                    {
                        CallMethod(oClient, "SetCurrentColumn", nCurrentColumn);
                        CallMethod(oClient, "CellSelect");
                    }
                }
                if ((dwFlags & SyncRecord) != 0)
                {
                    u = IVarGet(oMaster, "CurrentRecNo");
                    if (IVarGet(oClient, "CurrentRecNo") != u)
                    {
                        // Same ProcessFlags bracket around Goto as in Synchronize.
                        IVarPut(oClient, "ProcessFlags", (uint)IVarGet(oClient, "ProcessFlags") | ProcessFlagInSelectionChange);
                        CallMethod(oClient, "Goto", u);
                        IVarPut(oClient, "ProcessFlags", (uint)IVarGet(oClient, "ProcessFlags") ^ ProcessFlagInSelectionChange);
                    }
                }
                // The horizontal position is also applied when only column sizes are synchronized,
                // because it is computed from the master's column widths. The offset is built as
                // in the SyncHorizontalOffset event, from the master's Freeze, FirstVisibleColumn
                // and FirstVisibleColumnOffset. Only the SB_THUMBTRACK message is sent here.
                if ((dwFlags & SyncHorizontalOffset) != 0 || (dwFlags & SyncColumnSize) != 0)
                {
                    int iFreeze = (int)IVarGet(oMaster, "Freeze");
                    int iHorizontalOffset = (int)IVarGet(oMaster, "FirstVisibleColumn");
                    iOffset = (int)Abs(IVarGet(oMaster, "FirstVisibleColumnOffset"));
                    if (iHorizontalOffset > iFreeze + 1)
                    {
                        AEval((__Array)IVarGet(oMaster, "ColumnOpenList"),
                            new CodeBlock(new Transformer<__Usual, __Usual>(oColumn => (__Usual)(iOffset = (int)((__Usual)iOffset + IVarGet(__Usual.ToObject(oColumn), "Width")))), " {|oColumn| iOffset += oColumn:Width}"),
                            iFreeze + 1,
                            iHorizontalOffset - iFreeze - 1);
                    }
                    SendMessage((void*)CallMethod(oClient, "Handle"), WM_HSCROLL, MAKEWPARAM(SB_THUMBTRACK, (ushort)(iOffset & 0xFFFF)), 0);
                }
                if ((dwFlags & SyncVerticalOffset) != 0)
                {
                    u = IVarGet(oMaster, "FirstVisibleRecNo");
                    if (IVarGet(oClient, "FirstVisibleRecNo") != u)
                    {
                        IVarPut(oClient, "FirstVisibleRecNo", u);
                    }
                }
                if ((dwFlags & SyncSelect) != 0)
                {
                    // Replays the master's selection cell by cell using its row and column
                    // iterators; a row or column value of 0 ends each loop. A row whose first
                    // column is 0 is sent as one SelectionSet with column 0.
                    u = CallMethod(oMaster, "SelectionFirstRow");
                    while (u > 0)
                    {
                        // iOffset is reused here as the column cursor.
                        iOffset = (int)CallMethod(oMaster, "SelectionFirstColumn");
                        if (iOffset == 0)
                        {
                            CallMethod(oClient, "SelectionSet", Symbols._single, 0, __Usual._NIL, u);
                        }
                        else
                        {
                            while (iOffset > 0)
                            {
                                CallMethod(oClient, "SelectionSet", Symbols._single, iOffset, __Usual._NIL, u);
                                iOffset = (int)CallMethod(oMaster, "SelectionNextColumn");
                            }
                        }
                        u = CallMethod(oMaster, "SelectionNextRow");
                    }
                }
                if ((dwFlags & SyncVerticalScrollbar) != 0)
                {
                    // Scrollbar visibility is matched by switching the client's mode to always or
                    // none, only when it differs from the master.
                    bool lVerticalScrollbarVisible = (bool)CallMethod(oMaster, "IsVerticalScrollbarVisible");
                    if (lVerticalScrollbarVisible && !(bool)CallMethod(oClient, "IsVerticalScrollbarVisible"))
                    {
                        IVarPut(oClient, "VerticalScrollbarMode", Symbols._always);
                    }
                    else if (!lVerticalScrollbarVisible && (bool)CallMethod(oClient, "IsVerticalScrollbarVisible"))
                    {
                        IVarPut(oClient, "VerticalScrollbarMode", Symbols._none);
                    }
                }
                if ((dwFlags & SyncHorizontalScrollbar) != 0)
                {
                    bool lHorizontalScrollbarVisible = (bool)CallMethod(oMaster, "IsHorizontalScrollbarVisible");
                    if (lHorizontalScrollbarVisible && !(bool)CallMethod(oClient, "IsHorizontalScrollbarVisible"))
                    {
                        IVarPut(oClient, "HorizontalScrollbarMode", Symbols._always);
                    }
                    else if (!lHorizontalScrollbarVisible && (bool)CallMethod(oClient, "IsHorizontalScrollbarVisible"))
                    {
                        IVarPut(oClient, "HorizontalScrollbarMode", Symbols._none);
                    }
                }
                if ((dwFlags & SyncFreeze) != 0)
                {
                    int iFreeze;
                    iFreeze = (int)IVarGet(oMaster, "Freeze");
                    // Freeze is assigned only when the counts differ.
                    if (IVarGet(oClient, "Freeze") != iFreeze)
                    {
                        IVarPut(oClient, "Freeze", iFreeze);
                    }
                }

                // Reached only if every enabled step ran without throwing.
                lRet = true;
            }
            catch (Exception)
            {
                lRet = false;
            }

            // The guard is cleared after the catch, so it is reset on both success and failure.
            lInSynchronize = false;

            return lRet;
        }

        /// <summary>
        /// Removes oClient from the table, clears its Collection property, and returns false if it
        /// was not registered. ADel shifts later rows down and leaves an empty slot at the end,
        /// which ASize then drops. Rows after the removed one therefore move down by one: removing
        /// row 2 of 3 makes the old row 3 into row 2.
        /// </summary>
        public virtual bool UnregisterClient(object oClient)
        {
            bool lRet = false;
            uint dwIndex;

            if ((dwIndex = (uint)ClientInfo(ClientInfoIndex, new __Usual(oClient))) != 0)
            {
                iClientCount -= 1;
                ADel(auClient, dwIndex);
                ASize(auClient, iClientCount);
                IVarPut(oClient, "Collection", new __Usual((object)null));
                lRet = true;
            }

            return lRet;
        }

        /// <summary>
        /// Reads a positional argument from a params array, giving NIL when the array is null or
        /// too short, so omitted trailing arguments read as NIL.
        /// </summary>
        private static __Usual Arg(__Usual[] aArgs, int nIndex)
        {
            return aArgs != null && aArgs.Length > nIndex ? aArgs[nIndex] : __Usual._NIL;
        }

        /// <summary>
        /// Reads a 0-based element of an array held in a __Usual through its indexer; the value
        /// must be indexable or the cast fails.
        /// </summary>
        private static __Usual Item(__Usual uArray, int nIndex)
        {
            return ((IIndexer)uArray)[nIndex];
        }

        /// <summary>
        /// Late-bound call of a named method on any object, used for every client, column and
        /// item-list call in this class.
        /// </summary>
        private static __Usual CallMethod(object oTarget, string cMethod, params __Usual[] aArgs)
        {
            return __InternalSend(new __Usual(oTarget), cMethod, aArgs);
        }

        /// <summary>
        /// Reads a named property and unwraps it to an object reference, ready for null tests and
        /// further late-bound calls.
        /// </summary>
        private static object IVarGetObject(object oTarget, string cName)
        {
            return __Usual.ToObject(IVarGet(oTarget, cName));
        }
    }
}
