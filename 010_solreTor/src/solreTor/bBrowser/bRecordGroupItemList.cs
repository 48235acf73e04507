/*
 * Holds bRecordGroupItem nodes in a 1-based bItemList and runs recursive tree operations on them:
 * collapsing and expanding, searching by item, record number or value, collecting expanded items,
 * counting group headers and refreshing group values from a server. Each method works on its own
 * level and reaches deeper levels by calling the same method on a child's ItemList, passing its
 * option bits along. The meaning of the option bits differs per method, while bit 1 of an item's
 * own Options serves throughout as its expanded flag, set by ExpandItems and cleared by
 * CollapseItems.
 */
using System;
using XSharp;
using XSharp.RT;


namespace solreTor.bBrowser
{
	public class bRecordGroupItemList : bItemList
	{
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "iOptions" }) ]
        public virtual __Usual CollapseItems(params __Usual[] __usualargs__)
        {
            __Usual RetVal;
            Int32 __usualargcount__ = __usualargs__ == null?0:__usualargs__.Length;
            __Usual iOptions = __usualargcount__ >= 1? __usualargs__[0]: __Usual._NIL;
            // With bit 1 set, the children of each item being collapsed are collapsed too; the
            // default 0 touches only this level.
            if (!Functions.IsNumeric(iOptions))
            {
                iOptions = 0u;
            }
            RetVal = 0;
            bRecordGroupItem oRecGrpItem;
            Int32 iCount;
            for (iCount = 1; iCount <= this.Count; iCount++)
            {
                oRecGrpItem = (bRecordGroupItem)this.Get(iCount);
                // Only items whose bit 1 is set are cleared and counted, and leaves are included
                // because new items start with that bit. Items already collapsed are skipped along
                // with their descendants. Example: two flagged items, the first with one flagged
                // child, and iOptions 1 give a result of 3.
                if ((oRecGrpItem.Options & 1u) != 0)
                {
                    if (((UInt32) iOptions & 1u) != 0)
                    {
                        if (oRecGrpItem.ItemList.Count > 0)
                        {
                            RetVal += oRecGrpItem.ItemList.CollapseItems(iOptions);
                        }
                    }
                    // Clearing only bit 1 keeps the item's other option bits.
                    oRecGrpItem.Options = oRecGrpItem.Options & 0xFFFFFFFE;
                    RetVal += 1;
                }
            }
            return RetVal;
        }

        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "orgiSearch", "iOptions" }) ]
        public override __Usual Exist(params __Usual[] __usualargs__)
        {
            bool RetVal;
            Int32 __usualargcount__ = __usualargs__ == null?0:__usualargs__.Length;
            __Usual orgiSearch = __usualargcount__ >= 1? __usualargs__[0]: __Usual._NIL;
            __Usual iOptions = __usualargcount__ >= 2? __usualargs__[1]: __Usual._NIL;
            RetVal = false;
            // Bit 1, the default, makes the search go into each non-matching item's children
            // before moving to the next sibling. The loop stops at the first match.
            if (!Functions.IsNumeric(iOptions))
            {
                iOptions = 1u;
            }
            bRecordGroupItem oRecGrpItem;
            Int32 iCount;
            Int32 iMax;
            iMax = this.Count;
            if (iMax > 0)
            {
                iCount = 0;
                while (!RetVal && iCount < iMax)
                {
                    iCount++;
                    oRecGrpItem = (bRecordGroupItem)this.Get(iCount);
                    // Each item, wrapped as a usual, is compared with the search argument by the
                    // runtime's inexact equality.
                    if (__Usual.__InexactEquals(new __Usual((object)oRecGrpItem), orgiSearch))
                    {
                        RetVal = true;
                    }
                    else
                    {
                        if (((UInt32) iOptions & 1u) != 0)
                        {
                            RetVal = oRecGrpItem.ItemList.Exist(orgiSearch, iOptions);
                        }
                    }
                }
            }
            return RetVal;
        }

        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "iOptions", "auItem" }) ]
        public virtual __Usual ExpandItems(params __Usual[] __usualargs__)
        {
            __Usual RetVal;
            Int32 __usualargcount__ = __usualargs__ == null?0:__usualargs__.Length;
            __Usual iOptions = __usualargcount__ >= 1? __usualargs__[0]: __Usual._NIL;
            __Usual auItem = __usualargcount__ >= 2? __usualargs__[1]: __Usual._NIL;
            // Without numeric options, a non-empty auItem array selects 1, meaning auItem holds
            // item objects. Anything else selects 24, which is bits 8 and 16: open every item on
            // this level and on all levels below.
            if (!Functions.IsNumeric(iOptions))
            {
                if (Functions.IsArray(auItem)
                && !Functions.Empty(auItem)
                )
                {
                    iOptions = 1u;
                }
                else
                {
                    iOptions = 24u;
                }
            }
            bool bSuccess;
            bRecordGroupItem oRecGrpItem;
            Int32 iCount;
            Int32 iMax;
            // Bit 8 opens every item that has children, and bit 16 repeats this on each of those
            // items' child lists. In this branch, bits 1, 2 and 4 are ignored.
            if (((UInt32) iOptions & 8u) != 0)
            {
                bSuccess = true;
                iCount = this.Count;
                for (iMax = 1; iMax <= iCount; iMax++)
                {
                    oRecGrpItem = (bRecordGroupItem)this.Get(iMax);
                    if (oRecGrpItem.ItemList.Count > 0)
                    {
                        if (!oRecGrpItem.IsOpen())
                        {
                            oRecGrpItem.Options |= 1u;
                        }
                        if (((UInt32) iOptions & 16u) != 0)
                        {
                            // A nested call returning false makes the whole result false, but the
                            // remaining items of this level are still processed.
                            if (!(bool)oRecGrpItem.ItemList.ExpandItems(iOptions))
                            {
                                bSuccess = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Here iCount holds the length of auItem and iMax is the 1-based position, read
                // through the zero-based indexer as iMax - 1. Bit 1 takes entries as items, else
                // bit 4 takes them as record numbers, else bit 2 takes them as values. Both
                // lookups search the whole subtree.
                bSuccess = true;
                iCount = (Int32)Functions.ALen((__Array)__Usual.ToObject(auItem));
                for (iMax = 1; iMax <= iCount; iMax++)
                {
                    oRecGrpItem = null;
                    if (((UInt32) iOptions & 1u) != 0)
                    {
                        oRecGrpItem = (bRecordGroupItem)__Usual.ToObject(((IIndexer)auItem)[iMax - 1]);
                    }
                    else if (((UInt32) iOptions & 4u) != 0)
                    {
                        oRecGrpItem = this.ItemFromRecNo(((IIndexer)auItem)[iMax - 1], 1u);
                    }
                    else if (((UInt32) iOptions & 2u) != 0)
                    {
                        oRecGrpItem = this.ItemFromValue(((IIndexer)auItem)[iMax - 1], 1u);
                    }
                    // Entries that resolve to nothing, or to an item without children, are
                    // skipped. Only the found item is opened, not its ancestors.
                    if (!Functions.Empty((object)oRecGrpItem)
                    && oRecGrpItem.ItemList.Count > 0
                    && !oRecGrpItem.IsOpen())
                    {
                        oRecGrpItem.Options |= 1u;
                    }
                }
            }
            RetVal = bSuccess;
            return RetVal;
        }

        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "iOptions", "auItem" }) ]
        public virtual __Usual GetExpandedItems(params __Usual[] __usualargs__)
        {
            __Usual RetVal;
            Int32 __usualargcount__ = __usualargs__ == null?0:__usualargs__.Length;
            __Usual iOptions = __usualargcount__ >= 1? __usualargs__[0]: __Usual._NIL;
            __Usual auItem = __usualargcount__ >= 2? __usualargs__[1]: __Usual._NIL;
            // Defaults to 17, which collects item objects and descends into open items. A missing
            // or non-array auItem, or a null array, is replaced by a new empty array. Every nested
            // call appends to that array and returns it, so the result lists items depth first
            // with each parent before its children.
            if (!Functions.IsNumeric(iOptions))
            {
                iOptions = 17u;
            }
            if ((Functions.IsArray(auItem) && __Usual.__InexactEquals(auItem, (__Usual)(__Array)null))
            || !Functions.IsArray(auItem))
            {
                auItem = new __Array(new __Usual[0]);
            }
            bRecordGroupItem oRecGrpItem;
            Int32 iCount;
            Int32 iMax;
            iMax = this.Count;
            for (iCount = 1; iCount <= iMax; iCount++)
            {
                oRecGrpItem = (bRecordGroupItem)this.Get(iCount);
                // Closed items are never added, and that includes leaves, because IsOpen needs
                // children. With bit 8, their child lists are still searched.
                if (!oRecGrpItem.IsOpen())
                {
                    if (((UInt32) iOptions & 8u) != 0)
                    {
                        auItem = oRecGrpItem.ItemList.GetExpandedItems(iOptions, auItem);
                    }
                }
                else
                {
                    // Bit 1 adds the item, else bit 2 adds its value, else bit 4 adds its record
                    // number. If none of these bits is set, nothing is added at this level.
                    if (((UInt32) iOptions & 1u) != 0)
                    {
                        Functions.AAdd((__Array)__Usual.ToObject(auItem), new __Usual((object)oRecGrpItem));
                    }
                    else if (((UInt32) iOptions & 2u) != 0)
                    {
                        Functions.AAdd((__Array)__Usual.ToObject(auItem), oRecGrpItem.Value);
                    }
                    else if (((UInt32) iOptions & 4u) != 0)
                    {
                        Functions.AAdd((__Array)__Usual.ToObject(auItem), oRecGrpItem.RecNo);
                    }
                    if (((UInt32) iOptions & 16u) != 0)
                    {
                        auItem = oRecGrpItem.ItemList.GetExpandedItems(iOptions, auItem);
                    }
                }
            }
            RetVal = auItem;
            return RetVal;
        }

        /// <summary>
        /// Counts items that have children and whose Level has a non-empty GroupHeader. With bit 1,
        /// it also counts inside those items' child lists whether or not they are open. Items
        /// without children are neither counted nor searched.
        /// </summary>
        public virtual Int32 GetGroupHeaderCount(UInt32 iOptions)
        {
            Int32 RetVal = 0;
            bRecordGroupItem oRecGrpItem;
            for (Int32 iCount = 1, iCountMax = this.Count; iCount <= iCountMax; iCount++)
            {
                oRecGrpItem = (bRecordGroupItem)this.Get(iCount);
                if (!Functions.Empty((object)oRecGrpItem.ItemList) && oRecGrpItem.ItemList.Count > 0)
                {
                    bRecordGroupLevel oRecGrpLevel;
                    oRecGrpLevel = oRecGrpItem.Level;
                    if (!Functions.Empty((object)oRecGrpLevel) && !Functions.Empty((object)oRecGrpLevel.GroupHeader))
                    {
                        RetVal += 1;
                    }
                    if ((iOptions & 1u) != 0)
                    {
                        RetVal += oRecGrpItem.ItemList.GetGroupHeaderCount(iOptions);
                    }
                }
            }
            return RetVal;
        }

        public virtual bRecordGroupItem ItemFromRecNo(__Usual uRecNo, UInt32 iOptions)
        {
            bRecordGroupItem RetVal = null;
            bRecordGroupItem oRecGrpItem;
            Int32 iMax;
            iMax = this.Count;
            for (Int32 iCount = 1; iCount <= iMax; iCount++)
            {
                oRecGrpItem = (bRecordGroupItem)this.Get(iCount);
                // Depth-first search for the first item whose RecNo matches by inexact equality.
                // With bit 1, an item's subtree is searched before its next sibling, and null is
                // returned when nothing matches.
                if (__Usual.__InexactEquals(oRecGrpItem.RecNo, uRecNo))
                {
                    RetVal = oRecGrpItem;
                    break;
                }
                else if ((iOptions & 1u) != 0)
                {
                    RetVal = oRecGrpItem.ItemList.ItemFromRecNo(uRecNo, iOptions);
                    if (!Functions.Empty((object)RetVal))
                    {
                        break;
                    }
                }
            }
            return RetVal;
        }

        public virtual bRecordGroupItem ItemFromValue(__Usual uValue, UInt32 iOptions)
        {
            bRecordGroupItem RetVal = null;
            bRecordGroupItem oRecGrpItem;
            Int32 iMax;
            iMax = this.Count;
            for (Int32 iCount = 1; iCount <= iMax; iCount++)
            {
                oRecGrpItem = (bRecordGroupItem)this.Get(iCount);
                // Same search as ItemFromRecNo, except that Value is matched with the __Usual ==
                // operator rather than __InexactEquals.
                if (oRecGrpItem.Value == uValue)
                {
                    RetVal = oRecGrpItem;
                    break;
                }
                else if ((iOptions & 1u) != 0)
                {
                    RetVal = oRecGrpItem.ItemList.ItemFromValue(uValue, iOptions);
                    if (!Functions.Empty((object)RetVal))
                    {
                        break;
                    }
                }
            }
            return RetVal;
        }

        public virtual bool UpdateGroupValues(object oServer, UInt32 iOptions)
        {
            bRecordGroupItem oRecGrpItem;
            Int32 iCount = 0;
            Int32 iMax;
            // Bit 2 makes this call suspend the server's notifications and remember its record
            // number. It then clears the bit, so nested calls neither suspend again nor move the
            // record back; for example, 3 reaches the child lists as 1.
            if ((iOptions & 2u) != 0)
            {
                Functions.__InternalSend(new __Usual(oServer), "SuspendNotification", new __Usual[]{});
                iCount = (Int32)Functions.IVarGet(oServer, "RecNo");
                iOptions = ~2u & iOptions;
            }
            iMax = this.Count;
            for (Int32 iCount2 = 1; iCount2 <= iMax; iCount2++)
            {
                oRecGrpItem = (bRecordGroupItem)this.Get(iCount2);
                // Items without a positive RecNo are skipped together with their children. The
                // server is moved to the item's record only when it is not already there, and this
                // happens before the group value is read.
                if (!Functions.Empty((object)oRecGrpItem)
                && oRecGrpItem.RecNo > 0
                )
                {
                    if (__Usual.__InexactNotEquals(Functions.IVarGet(oServer, "RecNo"), oRecGrpItem.RecNo))
                    {
                        Functions.__InternalSend(new __Usual(oServer), "Goto", new __Usual[]{oRecGrpItem.RecNo});
                    }
                    // The item's own Level supplies GroupValue. An item without a Level takes
                    // SubGroupValue from its parent's Level, and with neither, its value stays
                    // unchanged.
                    if (!Functions.Empty((object)oRecGrpItem.Level))
                    {
                        oRecGrpItem.Value = oRecGrpItem.Level.GroupValue;
                    }
                    else if (!Functions.Empty(oRecGrpItem.Parent)
                    && !Functions.Empty(Functions.IVarGet(oRecGrpItem.Parent, "Level"))
                    )
                    {
                        oRecGrpItem.Value = Functions.IVarGet(
                                                __Usual.ToObject(Functions.IVarGet(oRecGrpItem.Parent, "Level"))
                                                , "SubGroupValue"
                                            );
                    }
                    if ((iOptions & 1u) != 0)
                    {
                        oRecGrpItem.ItemList.UpdateGroupValues(oServer, iOptions);
                    }
                }
            }
            // Returning to the saved record and resetting notifications happen only when a
            // positive record number was saved, which needs bit 2 in the outermost call. The
            // method returns true in every case.
            if (iCount > 0)
            {
                Functions.__InternalSend(new __Usual(oServer), "Goto", new __Usual[]{iCount});
                Functions.__InternalSend(new __Usual(oServer), "ResetNotification", new __Usual[]{});
            }
            return true;
        }
    }
}
