/*
 * Handles row notifications and keeps the selection blocks of bBrowser up to date. RowResize and
 * RowSelect pass a row event to oCommandOwner. If a bit in iCallbackMethods is set, they send a
 * method call carrying an event object; otherwise RowSelect posts a WM_COMMAND to the owner's
 * window. Selection blocks are kept in aiSelect, which holds iSelectCount rows of six columns:
 * start row and record number, end row and record number, a flag used with SetDeleted, and an
 * array compared with bArrayCompare. SelectionBlockSplit cuts a block around one record, and
 * SelectionBlockCombine joins a block with touching neighbours. Both take a one-based block index
 * and hand back its new value.
 */
using XSharp.RDD;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;
using XSharp;
using VOWin32APILibrary;

using solreTor;
using solreTor.bBrowser;



namespace solreTor.bBrowser {
#region CLASSES


public partial class bBrowser : VO.CustomControl {

    public virtual unsafe bool RowResize(__Usual uRowNo, __Usual uRecNo, int iHeightOld, int iHeightNew) {
        // Bit 128 of iCallbackMethods turns the callback on. Without that bit no notification is
        // sent at all, but the method still returns true.
        if (((this.iCallbackMethods & 128) != 0))
        {
            // The event carries the owner's handle, WM_COMMAND, a wParam that packs ControlID with
            // notification code 61447, this control's handle, NIL, then the row, the record and
            // both heights.
            __InternalSend(new __Usual(oCommandOwner), "RowResize", new __Usual[] {
                new __Usual((object) new bRowResizeEvent(new __Usual[] {
                    __InternalSend(new __Usual(oCommandOwner), "Handle", new __Usual[] {  }),
                    (__Usual) WM_COMMAND,
                    (__Usual) VOWin32APILibrary.Functions.MAKEWPARAM((ushort) this.ControlID, (ushort) 61447),
                    (__Usual) this.Handle(),
                    __Usual._NIL,
                    uRowNo,
                    uRecNo,
                    (__Usual) iHeightOld,
                    (__Usual) iHeightNew }))
            });
        }
        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual unsafe bool RowSelect(params __Usual[] args) {
        // Bit 65536 selects the RowSelect callback with a bRowEvent for the current row and
        // record. Without it, the same code 61457 goes to the owner's window as a plain
        // WM_COMMAND.
        if (((this.iCallbackMethods & 65536) != 0))
        {
            __InternalSend(new __Usual(oCommandOwner), "RowSelect", new __Usual[] {
                new __Usual((object) new bRowEvent(new __Usual[] {
                    __InternalSend(new __Usual(oCommandOwner), "Handle", new __Usual[] {  }),
                    (__Usual) WM_COMMAND,
                    (__Usual) VOWin32APILibrary.Functions.MAKEWPARAM((ushort) this.ControlID, (ushort) 61457),
                    (__Usual) this.Handle(),
                    __Usual._NIL,
                    this.uCurrentRow,
                    this.uCurrentRecNo }))
            });
        }
        else
        {
            // SendMessage is synchronous, so the owner handles the command before RowSelect
            // returns.
            SendMessage((void*) __InternalSend(new __Usual(oCommandOwner), "Handle", new __Usual[] {  }), (uint) WM_COMMAND, VOWin32APILibrary.Functions.MAKEWPARAM((ushort) this.ControlID, (ushort) 61457), this.Handle());
        }
        return true;
    }

    /// <param name="ocgiItem">An argument of type bCellGroupItem</param>
    /// <param name="lSelect">An argument of type bool</param>
    /// <returns>Value of type bool</returns>
    public virtual bool SelectCellGroup(bCellGroupItem ocgiItem, bool lSelect) {
        // An empty item returns false. Otherwise the method returns true, even when the item's
        // state already matched lSelect.
        if ( ! Empty((object) ocgiItem)) {
            // Selected changes and the cell groups are redrawn only when the state actually flips,
            // so repeating a call causes no extra redraw.
            if (lSelect && ! ocgiItem.Selected) {
                ocgiItem.Selected = true;
                this.Redraw(Globals._cellgroups);
            } else if (!lSelect && ocgiItem.Selected) {
                ocgiItem.Selected = false;
                this.Redraw(Globals._cellgroups);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Merges the given selection block with adjacent blocks that share the same
    /// column selection and follow each other without a gap.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "iBlock" })]
    public virtual __Usual SelectionBlockCombine(params __Usual[] args) {
        int iArgCount = args != null ? args.Length : 0;
        // iBlock is one-based. NIL, or a value outside 1..iSelectCount, makes both loops skip.
        __Usual iBlock = iArgCount >= 1 ? args[0] : __Usual._NIL;
        bool lCombined = false;
        try {
            // merge with the preceding blocks
            while (iBlock > 1 && iBlock <= iSelectCount) {
                int iPrev = (int) iBlock - 2;
                int iCur = (int) iBlock - 1;
                if (welveDor.Functions.bArrayCompare((__Array) aiSelect[iPrev, 5], (__Array) aiSelect[iCur, 5], __Usual._NIL, __Usual._NIL) != 0) {
                    break;
                }
                if (aiSelect[iPrev, 2] + 1 < aiSelect[iCur, 0]) {
                    break;
                }
                aiSelect[iPrev, 2] = aiSelect[iCur, 2];
                aiSelect[iPrev, 3] = aiSelect[iCur, 3];
                iSelectCount--;
                // ADel takes a one-based index, so iBlock removes the current block, which the
                // previous block has absorbed. ASize then trims the NIL left at the end.
                ADel(aiSelect, (uint) iBlock);
                ASize(aiSelect, (uint) iSelectCount);
                // The index follows the surviving block, so the next pass compares that block with
                // its own predecessor.
                iBlock -= 1;
                lCombined = true;
            }

            // merge with the following blocks
            while (iBlock > 0 && iBlock < iSelectCount) {
                int iCur = (int) iBlock - 1;
                int iNext = (int) iBlock;
                if (welveDor.Functions.bArrayCompare((__Array) aiSelect[iCur, 5], (__Array) aiSelect[iNext, 5], __Usual._NIL, __Usual._NIL) != 0) {
                    break;
                }
                if (aiSelect[iCur, 2] + 1 < aiSelect[iNext, 0]) {
                    break;
                }
                aiSelect[iCur, 2] = aiSelect[iNext, 2];
                aiSelect[iCur, 3] = aiSelect[iNext, 3];
                iSelectCount--;
                // iBlock + 1 is the one-based position of the absorbed next block.
                ADel(aiSelect, (uint) (iBlock + 1));
                ASize(aiSelect, (uint) iSelectCount);
                lCombined = true;
            }
            return (__Usual) lCombined;
        } finally {
            // The write-back in finally gives a caller that passes iBlock by reference the index
            // of the merged block.
            if (iArgCount >= 1) {
                args[0] = iBlock;
            }
        }
    }

    /// <summary>
    /// Splits the selection block iBlock at the record uRecNo according to symMode.
    /// </summary>
    public virtual bool SelectionBlockSplit(__Symbol symMode, __Usual uRowNo, __Usual uRecNo, ref int iBlock) {
        // A non-positive index means there is no block, and nothing is changed.
        if (iBlock <= 0) {
            return false;
        }

        void GotoRecord(bool lAlways) {
            // lAlways forces the Goto even when RecNo already compares equal to uRecNo.
            if (lAlways || __Usual.__InexactNotEquals(IVarGet((object) oServer, "RecNo"), uRecNo)) {
                __InternalSend(new __Usual((object) oServer), "Goto", uRecNo);
            }
        }

        void StoreCurrentPos(int iIndex, int iColumn) {
            // Column iColumn gets the row number and iColumn+1 the record number, so column 0
            // holds a block's start and column 2 its end.
            aiSelect[iIndex, iColumn] = this.GetRowNo();
            aiSelect[iIndex, iColumn + 1] = IVarGet((object) oServer, "RecNo");
        }

        void InsertBlockCopies(int iSource, int iCopies) {
            iSelectCount += iCopies;
            // Growing the array first leaves iCopies NIL slots at the end. Each AIns shifts one of
            // them off while opening a slot right after the source, and the clones then fill those
            // slots, so every copy starts as the whole source block.
            ASize(aiSelect, (uint) iSelectCount);
            for (int i = 1; i <= iCopies; i++) {
                AIns(aiSelect, (uint) (iSource + 1));
            }
            for (int i = 1; i <= iCopies; i++) {
                aiSelect[iSource - 1 + i] = AClone((__Array) aiSelect[iSource - 1]);
            }
        }

        int iCur = iBlock - 1;
        int iNext = iBlock;

        // A block whose start and end record numbers match is not split. Removerow deletes it and
        // sets iBlock to 0; every other mode leaves it as it is.
        if (__Usual.__InexactEquals(aiSelect[iCur, 1], aiSelect[iCur, 3])) {
            // the block holds a single record
            if (symMode == Globals._removerow) {
                iSelectCount--;
                ADel(aiSelect, (uint) iBlock);
                ASize(aiSelect, (uint) iSelectCount);
                iBlock = 0;
            }
            return true;
        }

        // The record position and the SetDeleted setting are saved here and restored at the end,
        // because the splitting steps below move the server with Goto and __Skip.
        this.BeginSequence();
        __Array aRecord = this.RecordSave();
        // Column 4 of the block is applied with SetDeleted while navigating, and the previous
        // setting is kept in lDeleted.
        bool lDeleted = XSharp.Core.Functions.SetDeleted((bool) aiSelect[iCur, 4]);

        if (__Usual.__InexactEquals(aiSelect[iCur, 1], uRecNo)) {
            // the record is the first of the block
            if (symMode == Globals._removerow) {
                // Removing the first record moves the start of the block to the following record,
                // and iBlock becomes 0, as in every removerow case.
                GotoRecord(false);
                this.__Skip(1);
                StoreCurrentPos(iCur, 0);
                iBlock = 0;
            } else if (symMode == Globals._singlerow) {
                // Singlerow keeps the first record alone in iBlock and makes the copy start one
                // record later.
                InsertBlockCopies(iBlock, 1);
                aiSelect[iCur, 2] = aiSelect[iCur, 0];
                aiSelect[iCur, 3] = aiSelect[iCur, 1];
                GotoRecord(false);
                this.__Skip(1);
                StoreCurrentPos(iNext, 0);
            } else if (symMode == Globals._newblockto) {
                // Newblockto ends the current block at this record and starts the copy at the next
                // record.
                InsertBlockCopies(iBlock, 1);
                GotoRecord(false);
                StoreCurrentPos(iCur, 2);
                this.__Skip(1);
                StoreCurrentPos(iNext, 0);
            }
        } else if (__Usual.__InexactEquals(aiSelect[iCur, 3], uRecNo)) {
            // the record is the last of the block
            if (symMode == Globals._removerow) {
                // Removing the last record moves the end of the block one record back.
                GotoRecord(false);
                this.__Skip(-1);
                StoreCurrentPos(iCur, 2);
                iBlock = 0;
            } else if (symMode == Globals._singlerow || symMode == Globals._newblockfrom) {
                // The current block now ends one record earlier, the copy keeps only the last
                // record, and iBlock moves to that copy.
                InsertBlockCopies(iBlock, 1);
                GotoRecord(false);
                this.__Skip(-1);
                StoreCurrentPos(iCur, 2);
                aiSelect[iNext, 0] = aiSelect[iNext, 2];
                aiSelect[iNext, 1] = aiSelect[iNext, 3];
                iBlock++;
            }
        } else {
            // the record lies inside the block
            if (symMode == Globals._removerow) {
                // Removing an inner record splits the block into the part before it and the part
                // after it. The forced Goto returns to uRecNo after the backward skip.
                InsertBlockCopies(iBlock, 1);
                GotoRecord(false);
                this.__Skip(-1);
                StoreCurrentPos(iCur, 2);
                GotoRecord(true);
                this.__Skip(1);
                StoreCurrentPos(iNext, 0);
                iBlock = 0;
            } else if (symMode == Globals._singlerow) {
                // Example with records 12 to 18 in skip order and uRecNo 15: the blocks become
                // 12..14, 15..15 and 16..18, and iBlock moves up one to the single-record block.
                InsertBlockCopies(iBlock, 2);
                GotoRecord(false);
                this.__Skip(-1);
                StoreCurrentPos(iCur, 2);
                GotoRecord(true);
                StoreCurrentPos(iNext, 0);
                StoreCurrentPos(iNext, 2);
                GotoRecord(true);
                this.__Skip(1);
                StoreCurrentPos(iNext + 1, 0);
                iBlock++;
            } else if (symMode == Globals._newblockfrom || symMode == Globals._newblockto) {
                InsertBlockCopies(iBlock, 1);
                // Newblockfrom starts the new block at the record. Newblockto ends the current
                // block at the record and starts the new block after it. In both cases iBlock
                // moves to the new block.
                if (symMode == Globals._newblockfrom) {
                    GotoRecord(false);
                    StoreCurrentPos(iNext, 0);
                    this.__Skip(-1);
                    StoreCurrentPos(iCur, 2);
                } else {
                    GotoRecord(false);
                    StoreCurrentPos(iCur, 2);
                    this.__Skip(1);
                    StoreCurrentPos(iNext, 0);
                }
                iBlock++;
            }
        }

        // Restoration runs in the reverse order of setup: SetDeleted, then the record position,
        // then the sequence.
        XSharp.Core.Functions.SetDeleted(lDeleted);
        this.RecordRestore(aRecord);
        this.EndSequence();
        return true;
    }
}

#endregion
}
