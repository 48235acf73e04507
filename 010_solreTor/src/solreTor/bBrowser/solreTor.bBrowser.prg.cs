/*
 * Opens and collapses record-group headers in the browser and saves or restores the data server's
 * position around a regrouping. RecordGroupItemChangeState sets or clears bit 1 of an item's
 * Options, then refreshes or trims the row cache. It also keeps the current row and header
 * selection consistent, and reports the change through RecordGroupItemOpen or RecordGroupItemClose
 * and the collection's Synchronize. RecordGroupUpdate recomputes group values between RecordSave
 * and RecordRestore. When bit 65536 of iFlags is set, saving, restoring and releasing go to the
 * server itself; otherwise the control builds and reads a nested array of RecNo, BoF and EoF
 * values.
 */
using System;
using System.Windows.Forms;
using XSharp;
using VO;
using XSharp.RT;
using Usual = XSharp.__Usual;
using Array = XSharp.__Array;
using Symbol = XSharp.__Symbol;
#pragma warning disable RCS1138, RCS1110 // Add summary to documentation comment.
namespace solreTor.bBrowser
{
    /// <summary>
    /// The bBrowser class.
    /// </summary>
    public unsafe partial class bBrowser : VO.CustomControl
    {
        #region Methods
        /// <summary>
        /// Behavior when user click a RecordGroupItem header (open/close a header).
        /// </summary>
        /// <param name="oRecordGroupItem">The oRecordGroupItem parameter.</param>
        /// <param name="iOptions">The iOptions parameter.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public virtual Boolean RecordGroupItemChangeState(bRecordGroupItem oRecordGroupItem, UInt32 iOptions)
        {
            Boolean retValue = default(Boolean);
            bRecordGroupItem oRGI = null;
            Boolean lRedraw = false;
            Usual uPos;
            Int32 iVisiblePos;
            Int32 iPos;
            bRecordGroupItem rgi;
            Int32 iCount;
            Boolean lAll;
            // Bit 1 of iOptions selects opening. Bit 2 is tested only when bit 1 is clear and
            // selects closing. Bit 4 also asks for a redraw from the header line. With neither bit
            // 1 nor bit 2 set, nothing changes and false is returned.
            lAll = ((iOptions & 1u) != 0);
            if (lAll)
            {
                if (!XSharp.RT.Functions.Empty(new Usual(oRecordGroupItem)))
                {
                    // The 4096 bit of iProcessState is set only if it is not already set. lRedraw
                    // records that this call set it, so only that call clears it at the end and
                    // nested calls leave it alone.
                    if ((this.iProcessState & 4096u) == 0)
                    {
                        this.iProcessState |= 4096u;
                        lRedraw = true;
                    }
                    retValue = true;
                    rgi = oRecordGroupItem;
                    // Walks from the item up through each bRecordGroupItem ancestor, opening every
                    // one that has children and is closed. oRGI ends as the outermost item that
                    // changed. For example, opening a level-3 item whose level-1 ancestor was
                    // closed leaves oRGI at the level-1 item, so the cache refresh starts from
                    // that header.
                    while (rgi != null)
                    {
                        if (rgi.ItemList.Count > 0 && (rgi.Options & 1u) == 0)
                        {
                            oRGI = rgi;
                            oRGI.Options |= 1u;
                        }
                        // The walk stops at the first parent that is not a bRecordGroupItem.
                        if (XSharp.RT.Functions.IsInstanceOf(rgi.Parent, (String)Symbols._brecordgroupitem))
                        {
                            rgi = (bRecordGroupItem)rgi.Parent;
                        }
                        else
                            rgi = null;
                    }
                    // If no item changed state, the cache, selection and callback steps are
                    // skipped, but retValue stays true.
                    if (!XSharp.RT.Functions.Empty(new Usual(oRGI)))
                    {
                        // A visible position of zero or less skips the cache refresh, the redraw
                        // and the selection fix-up, though the scroll update and callbacks still
                        // run.
                        iVisiblePos = (Int32)this.GetVisiblePosFromRecordGroupItem(new Usual(oRGI));
                        if (iVisiblePos > 0)
                        {
                            // Refreshes the cache from the header's position offset by uFirstRow,
                            // because the newly opened child rows follow the header.
                            this.CacheUpdate(Usual._NIL, Usual._NIL, this.uFirstRow + iVisiblePos, Usual._NIL, (Usual)60u);
                            if ((iOptions & 4u) != 0)
                            {
                                this.Redraw((Usual)Symbols._fromline, Usual._NIL, (Usual)iVisiblePos);
                            }
                            // uCurrentRecNo and uCurrentRow are made negative when the current
                            // record sits inside a collapsed header held in orgiCurrentHeader. Abs
                            // gives the record number in either case.
                            if (XSharp.RT.Functions.Abs(this.uCurrentRecNo) > 0)
                            {
                                // Finds the group item that holds the current record. If there is
                                // none, it falls back to the item that oRecordGroup.Eval returns
                                // for a fixed mask.
                                rgi = this.oRecordGroup.ItemList.ItemFromRecNo(XSharp.RT.Functions.Abs(this.uCurrentRecNo), 1u);
                                if (XSharp.RT.Functions.Empty(new Usual(rgi)))
                                {
                                    rgi = this.oRecordGroup.Eval(4026531840u);
                                }
                                if (!XSharp.RT.Functions.Empty(new Usual(rgi)))
                                {
                                    // Once every parent of the record is open, the header that
                                    // stood in for it is redrawn if visible. The sign of record
                                    // and row is made positive again, and row and cell selection
                                    // move back to the record.
                                    if (!XSharp.RT.Functions.Empty(new Usual(this.orgiCurrentHeader)) && rgi.IsParentOpen(true))
                                    {
                                        if (this.IsRecordGroupItemVisible(this.orgiCurrentHeader, true))
                                        {
                                            this.Redraw((Usual)Symbols._recordgroupheader, Usual._NIL, new Usual(this.orgiCurrentHeader), (Usual)((this.iFlags & 1u) != 0));
                                        }
                                        this.uCurrentRecNo = XSharp.RT.Functions.Abs(this.uCurrentRecNo);
                                        this.uCurrentRow = XSharp.RT.Functions.Abs(this.uCurrentRow);
                                        this.orgiCurrentHeader = null;
                                        this.RowSelect();
                                        this.CellSelect();
                                    }
                                    if (!rgi.IsParentOpen(true))
                                    {
                                        while (!rgi.IsParentOpen(true))
                                        {
                                            rgi = (bRecordGroupItem) rgi.Parent;
                                        }
                                        if (this.orgiCurrentHeader != rgi)
                                        {
                                            if (!XSharp.RT.Functions.Empty(new Usual(this.orgiCurrentHeader)) && this.IsRecordGroupItemVisible(this.orgiCurrentHeader, true))
                                            {
                                                this.Redraw((Usual)Symbols._recordgroupheader, Usual._NIL, new Usual(this.orgiCurrentHeader), (Usual)((this.iFlags & 1u) != 0));
                                            }
                                            this.orgiCurrentHeader = rgi;
                                            this.Redraw((Usual)Symbols._recordgroupheader, Usual._NIL, new Usual(this.orgiCurrentHeader), (Usual)((this.iFlags & 1u) != 0));
                                        }
                                    }
                                }
                            }
                        }
                        // Scroll values are recomputed only after the cache and selection are
                        // settled, then the owner is notified with the item's RecNo.
                        this.UpdateVerticalScrollValues(true, true);
                        this.RecordGroupItemOpen(oRecordGroupItem.RecNo);
                        if (this.oCollection != null)
                        {
                            // Synchronize receives the 4194304 code, this control, and an array of
                            // the item's Value and the original options.
                            this.oCollection.Synchronize((Usual)4194304u, new Usual(this), (Usual)new Array(new Usual[] { oRecordGroupItem.Value, (Usual)iOptions }));
                        }
                    }
                    if (lRedraw)
                    {
                        // Clears the processing bit only if this call was the one that set it.
                        this.iProcessState &= ~4096u;
                    }
                }
            }
            else if ((iOptions & 2u) != 0)
            {
                if (!XSharp.RT.Functions.Empty(new Usual(oRecordGroupItem)))
                {
                    if ((this.iProcessState & 8192u) == 0)
                    {
                        this.iProcessState |= 8192u;
                        lRedraw = true;
                    }
                    retValue = true;
                    // Closing applies only to an open item that has children; otherwise the method
                    // returns true without changing anything.
                    if (oRecordGroupItem.ItemList.Count > 0 && (oRecordGroupItem.Options & 1u) != 0)
                    {
                        oRecordGroupItem.Options &= ~1u;
                        iVisiblePos = (Int32)this.GetVisiblePosFromRecordGroupItem(new Usual(oRecordGroupItem));
                        if (iVisiblePos > 0)
                        {
                            // Counts the visible rows after the header that belong to this item.
                            // The scan reads column 6 of auRecord and stops at an empty item or
                            // one not found in the header's ItemList. For example, a header on
                            // visible row 3 with children on rows 4 to 6 and an unrelated item on
                            // row 7 gives iPos 3.
                            iPos = 0;
                            iCount = iVisiblePos + 1;
                            while (iCount <= this.iRowVisible)
                            {
                                rgi = (bRecordGroupItem)Usual.ToObject(this.auRecord[iCount - 1, 6]);
                                if (XSharp.RT.Functions.Empty(new Usual(rgi)))
                                {
                                    break;
                                }
                                if ((Boolean)!oRecordGroupItem.ItemList.Exist(new Usual(rgi), (Usual)1u))
                                {
                                    break;
                                }
                                iPos++;
                                iCount++;
                            }
                            if (iPos > 0)
                            {
                                iCount = 1;
                                while (iCount <= iPos)
                                {
                                    // Deletes at the fixed index just after the header, once for
                                    // each of the iPos rows counted above.
                                    this.CacheRowDelete( (UInt32)( iVisiblePos + 1));
                                    iCount++;
                                }
                                // Starts from the last cached row. If group headers exist and that
                                // row's first column is negative, steps back over the trailing
                                // rows sharing that value. For example, with 10 rows where rows 8
                                // to 10 hold -5, iCount ends at 7, so the refresh starts before
                                // that run.
                                iCount = (Int32)XSharp.RT.Functions.ALen(this.auRecord);
                                if (this.ExistRecordGroupHeaders() && this.auRecord[iCount - 1, 0] < 0)
                                {
                                    uPos = this.auRecord[iCount - 1, 0];
                                    iCount--;
                                    while (iCount > 0 && this.auRecord[iCount - 1, 0] == uPos)
                                    {
                                        iCount--;
                                    }
                                }
                                this.CacheUpdate(Usual._NIL, Usual._NIL, this.uFirstRow + iCount, Usual._NIL, (Usual)60u);
                            }
                            if ((iOptions & 4u) != 0)
                            {
                                this.Redraw((Usual)Symbols._fromline, Usual._NIL, (Usual)iVisiblePos);
                            }
                        }
                        // Runs only when the current record is shown positively, meaning it is not
                        // already hidden, and group headers exist.
                        if (this.uCurrentRecNo > 0 && this.ExistRecordGroupHeaders())
                        {
                            rgi = oRecordGroupItem.ItemList.ItemFromRecNo(this.uCurrentRecNo, 1u);
                            if (!XSharp.RT.Functions.Empty(new Usual(rgi)))
                            {
                                uPos = this.uCurrentRecNo;
                                this.oRecordGroup.Goto((Usual)258u, this.uCurrentRecNo, (Usual)oRecordGroupItem.LevelNo);
                                this.orgiCurrentHeader = oRecordGroupItem;
                                this.Redraw((Usual)Symbols._recordgroupheader, Usual._NIL, new Usual(this.orgiCurrentHeader), (Usual)((this.iFlags & 1u) != 0));
                                // If the Goto left the record number unchanged, record and row are
                                // negated to mark them hidden behind the header, and selection is
                                // redrawn. The positive check keeps the sign from being flipped
                                // twice.
                                if (uPos == XSharp.RT.Functions.Abs(this.uCurrentRecNo))
                                {
                                    if (this.uCurrentRecNo > 0)
                                    {
                                        this.uCurrentRecNo = -this.uCurrentRecNo;
                                        this.uCurrentRow = -this.uCurrentRow;
                                        this.RowSelect();
                                        this.CellSelect();
                                    }
                                }
                            }
                        }
                        this.UpdateVerticalScrollValues(true, true);
                        this.RecordGroupItemClose(oRecordGroupItem.RecNo);
                        if (this.oCollection != null)
                        {
                            this.oCollection.Synchronize((Usual)4194304u, new Usual(this), (Usual)new Array(new Usual[] { oRecordGroupItem.Value, (Usual)iOptions }));
                        }
                    }
                    if (lRedraw)
                    {
                        this.iProcessState &= ~8192u;
                    }
                }
            }
            return retValue;
        }
        /// <summary>
        /// Notifies oCommandOwner only when bit 4194304 of iCallbackMethods is set. The event
        /// carries the owner's Handle, code 273, a wParam built from ControlID and 61461, this
        /// control's handle and the record number. Only a logic false result makes the method
        /// return false.
        /// </summary>
        public virtual Boolean RecordGroupItemClose(Usual uRecNo)
        {
            Boolean retValue = true;
            bRecordGroupEvent oEvent;
            Usual Result;
            if ((this.iCallbackMethods & 4194304u) != 0)
            {
                oEvent = new bRecordGroupEvent(XSharp.RT.Functions.Send(new Usual(this.oCommandOwner), "Handle"), (Usual)273, (Usual)(Int32)VOWin32APILibrary.Functions.MAKEWPARAM((UInt16)this.ControlID, (UInt16)61461), (Usual)this.Handle(), Usual._NIL, uRecNo);
                Result = XSharp.RT.Functions.Send(new Usual(this.oCommandOwner), "RecordGroupItemClose", new Usual(oEvent));
                if (XSharp.RT.Functions.IsLogic(Result) && !(Boolean)Result)
                {
                    retValue = false;
                }
            }
            return retValue;
        }
        /// <summary>
        /// Works like RecordGroupItemClose, but uses bit 2097152 of iCallbackMethods, low word
        /// 61460 and the owner method RecordGroupItemOpen.
        /// </summary>
        public virtual Boolean RecordGroupItemOpen(Usual uRecNo)
        {
            Boolean retValue = true;
            bRecordGroupEvent oEvent;
            Usual Result;
            if ((this.iCallbackMethods & 2097152u) != 0)
            {
                oEvent = new bRecordGroupEvent(XSharp.RT.Functions.Send(new Usual(this.oCommandOwner), "Handle"), (Usual)273, (Usual)(Int32)VOWin32APILibrary.Functions.MAKEWPARAM((UInt16)this.ControlID, (UInt16)61460), (Usual)this.Handle(), Usual._NIL, uRecNo);
                Result = XSharp.RT.Functions.Send(new Usual(this.oCommandOwner), "RecordGroupItemOpen", new Usual(oEvent));
                if (XSharp.RT.Functions.IsLogic(Result) && !(Boolean)Result)
                {
                    retValue = false;
                }
            }
            return retValue;
        }
        /// <summary>
        /// Does its work only when bit 1 of iOptions is set, record groups exist and the group has
        /// items, and returns true only then. Bit 2 additionally refreshes the whole cache before
        /// the data redraw.
        /// </summary>
        public virtual Boolean RecordGroupUpdate(UInt32 iOptions)
        {
            Boolean retValue = default(Boolean);
            Usual auRecord;
            if ((iOptions & 1u) != 0 && this.ExistRecordGroups() && this.oRecordGroup.ItemList.Count > 0)
            {
                // The server position saved just before the group values are recomputed from
                // oServer is restored right after, inside one BeginSequence/EndSequence pair.
                this.BeginSequence();
                auRecord = this.RecordSave();
                this.oRecordGroup.ItemList.UpdateGroupValues(this.oServer, 1u);
                this.RecordRestore((Array)Usual.ToObject(auRecord));
                this.EndSequence();
                if ((iOptions & 2u) != 0)
                {
                    this.CacheUpdate();
                }
                this.Redraw((Usual)Symbols._data);
                retValue = true;
            }
            return retValue;
        }
        /// <summary>
        /// With bit 65536 of iFlags the server releases the snapshot; otherwise there is nothing to
        /// release and true is returned.
        /// </summary>
        public virtual Boolean RecordRelease(Array uRecord)
        {
            Boolean retValue;
            if ((this.iFlags & 65536u) != 0)
            {
                retValue = (Boolean)XSharp.RT.Functions.Send(new Usual(this.oServer), "RecordRelease", (Usual)uRecord);
            }
            else
                retValue = true;
            return retValue;
        }
        public virtual Boolean RecordRestore(Array uRecord)
        {
            Boolean retValue;
            Usual uRecNo;
            Boolean lEoF;
            UInt32 i;
            UInt32 uCount;
            if ((this.iFlags & 65536u) != 0)
            {
                retValue = (Boolean)XSharp.RT.Functions.Send(new Usual(this.oServer), "RecordRestore", (Usual)uRecord);
            }
            else
            {
                // Expects the layout from RecordSave. Element 1 holds the main server's RecNo, BoF
                // and EoF. Each later element holds a child server followed by its RecNo, BoF and
                // EoF.
                uRecNo = uRecord[0, 0];
                lEoF = (Boolean)uRecord[0, 2];
                // Notifications stay suspended while the server is repositioned and are resumed
                // after the child loop, whatever the Goto returned.
                XSharp.RT.Functions.Send(new Usual(this.oServer), "SuspendNotification");
                if (XSharp.RT.Functions.IVarGet(this.oServer, "RecNo") != uRecNo)
                {
                    retValue = (Boolean)XSharp.RT.Functions.Send(new Usual(this.oServer), "Goto", uRecNo);
                }
                else if (this.symServerType == Symbols._sql && (Usual)lEoF != XSharp.RT.Functions.IVarGet(this.oServer, "EoF"))
                {
                    retValue = (Boolean)XSharp.RT.Functions.Send(new Usual(this.oServer), "Goto", uRecNo);
                }
                else
                    retValue = true;
                // Child servers are repositioned only if the main server's restore succeeded.
                if (retValue)
                {
                    uCount = XSharp.RT.Functions.ALen(uRecord);
                    i = 2;
                    // Each child that still reports Used is moved back to its saved RecNo, with
                    // its own notifications suspended around the move. Children no longer in use
                    // are skipped.
                    while (i <= uCount)
                    {
                        if ((Boolean)XSharp.RT.Functions.IVarGet(Usual.ToObject(uRecord[(Int32)i - 1, 0]), "Used"))
                        {
                            uRecNo = uRecord[(Int32)i - 1, 1];
                            XSharp.RT.Functions.Send(uRecord[(Int32)i - 1, 0], "SuspendNotification");
                            if (XSharp.RT.Functions.IVarGet(Usual.ToObject(uRecord[(Int32)i - 1, 0]), "RecNo") != uRecNo)
                            {
                                XSharp.RT.Functions.Send(uRecord[(Int32)i - 1, 0], "Goto", uRecNo);
                            }
                            XSharp.RT.Functions.Send(uRecord[(Int32)i - 1, 0], "ResetNotification");
                        }
                        i++;
                    }
                }
                XSharp.RT.Functions.Send(new Usual(this.oServer), "ResetNotification");
            }
            return retValue;
        }
        /// <summary>
        /// The RecordSave.
        /// </summary>
        /// <param name="_params">The _params parameter.</param>
        /// <returns>
        /// The <see cref="Array"/>.
        /// </returns>
#pragma warning disable RCS1163 // Unused parameter.
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual Array RecordSave(params Usual[] _params)
        {
            Array retValue;
            Array aChild;
            UInt32 i;
            UInt32 uCount;
#pragma warning restore RCS1163 // Unused parameter.
            // With bit 65536 of iFlags the server builds its own snapshot, which RecordRestore and
            // RecordRelease later hand back to it.
            if ((this.iFlags & 65536u) != 0)
            {
                retValue = (Array)Usual.ToObject(XSharp.RT.Functions.Send(new Usual(this.oServer), "RecordSave"));
            }
            else
            {
                // The first element is always the main server's RecNo, BoF and EoF, so
                // RecordRestore can read it at index 1.
                retValue = new Array(new Usual[] { (Usual)new Array(new Usual[] { XSharp.RT.Functions.IVarGet(this.oServer, "RecNo"), XSharp.RT.Functions.IVarGet(this.oServer, "BoF"), XSharp.RT.Functions.IVarGet(this.oServer, "EoF") }) });
                // With bit 32768 of iFlags, each entry of the server's Children is appended as
                // child, RecNo, BoF and EoF. For example, two children give a three-element array.
                if ((this.iFlags & 32768u) != 0)
                {
                    aChild = (Array)Usual.ToObject(XSharp.RT.Functions.IVarGet(this.oServer, "Children"));
                    uCount = XSharp.RT.Functions.ALen(aChild);
                    i = 1;
                    while (i <= uCount)
                    {
                        XSharp.RT.Functions.AAdd(retValue, (Usual)new Array(new Usual[] { aChild[(Int32)i - 1], XSharp.RT.Functions.IVarGet(Usual.ToObject(aChild[(Int32)i - 1]), "RecNo"), XSharp.RT.Functions.IVarGet(Usual.ToObject(aChild[(Int32)i - 1]), "BoF"), XSharp.RT.Functions.IVarGet(Usual.ToObject(aChild[(Int32)i - 1]), "EoF") }));
                        i++;
                    }
                }
            }
            return retValue;
        }
        #endregion
    }
}

#pragma warning restore RCS1138, RCS1110 // Add summary to documentation comment.
