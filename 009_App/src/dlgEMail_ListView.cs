/*
 * Extends the generated list-view dialog with two read-only views of its rows. AllItems returns
 * every row whose To value is positive. MarkedItems narrows that set to rows that are selected or
 * show state image 2. Both walk the control's items by 1-based index, skip missing items and build
 * a fresh array each time, so an empty list yields an empty array. A column click is forwarded to
 * the control as a sort request.
 */
using XSharp;
using brirevex;

public class dlgEMail_ListView : dlgEMail_ListView_vo
{
    public virtual XSharp.__Array AllItems
    {
        get
        {
            XSharp.__Array aItems;
            VO.ListViewItem oItem;
            uint i;
            uint iCount;
            aItems = new XSharp.__Array(new XSharp.__Usual[]{});
            // Rows are addressed from 1 to ItemCount inclusive, which matches the 1-based index
            // GetItemAttributes takes.
            iCount = (uint)((VO.ListView)this.oDClivItems).ItemCount;
            i = 1;
            while (i <= iCount)
            {
                oItem = (VO.ListViewItem)XSharp.__Usual.ToObject(((VO.ListView)this.oDClivItems).GetItemAttributes(i));
                // A null item for an index is skipped rather than added.
                if (oItem != null)
                {
                    // Rows whose To value is 0 or less never appear in the result.
                    if (oItem.GetValue(ResourceSymbols.To) > 0)
                    {
                        XSharp.RT.Functions.AAdd(aItems, new XSharp.__Usual((object)oItem));
                    }
                }
                i += 1;
            }
            return aItems;
        }
    }

    public virtual XSharp.__Array MarkedItems
    {
        get
        {
            XSharp.__Array aItems;
            VO.ListViewItem oItem;
            uint i;
            uint iCount;
            aItems = new XSharp.__Array(new XSharp.__Usual[]{});
            iCount = (uint)((VO.ListView)this.oDClivItems).ItemCount;
            i = 1;
            while (i <= iCount)
            {
                oItem = (VO.ListViewItem)XSharp.__Usual.ToObject(((VO.ListView)this.oDClivItems).GetItemAttributes(i));
                if (oItem != null)
                {
                    if (oItem.GetValue(ResourceSymbols.To) > 0)
                    {
                        // A row counts as marked if it is highlighted or its state image index is
                        // 2, so rows picked either way are included.
                        if ((bool)oItem.Selected || oItem.StateImageIndex == 2)
                        {
                            XSharp.RT.Functions.AAdd(aItems, new XSharp.__Usual((object)oItem));
                        }
                    }
                }
                i += 1;
            }
            return aItems;
        }
    }

    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oEvent" })]
    public override XSharp.__Usual ListViewColumnClick([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        XSharp.__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;
        // After the base handler runs, SetSortColumn is sent late-bound to the event's control
        // with the clicked column's nameSym, which sorts the list by that column.
        base.ListViewColumnClick(oEvent);
        XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "control"), "SetSortColumn", XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "listViewColumn")), "nameSym"));
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oEvent" })]
    public override XSharp.__Usual ListViewItemChanged([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        XSharp.__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;
        // Only delegates to the base handler and returns NIL.
        base.ListViewItemChanged(oEvent);
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oEvent" })]
    public override XSharp.__Usual ListViewMouseButtonDoubleClick([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        XSharp.__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;
        // Only delegates to the base handler and returns NIL.
        base.ListViewMouseButtonDoubleClick(oEvent);
        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// All arguments, owner and extra data, go unchanged to the base constructor.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oParent", "uExtra" })]
    public dlgEMail_ListView([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args) : 
            base(args)
    {
    }
}
