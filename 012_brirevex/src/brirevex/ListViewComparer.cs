/*
 * Sorts list view rows by finding the livStandard control from its handle and mapping both item
 * params to item indexes. It then passes the two ListViewItem objects to the sort method named by
 * __SortRoutineName.
 */
using XSharp;
using VO;
namespace brirevex
{
    internal static class ListViewComparer
    {
        internal static int ListView_Compare(int lParam1, int lParam2, int lHandle)
        {
        livStandard oGet = (livStandard)(object)VOGUIClasses.Functions.__WCGetControlByHandle(lHandle);
        ListViewItem oItem1;
        ListViewItem oItem2;
        uint liItem1;
        uint liItem2;

        // Returning 0 treats the pair as equal when no control or sort routine is found.
        if (oGet == null)
            return 0;
        if  (oGet.__SortRoutineName == default(__Symbol))
            return 0;

        liItem1 = checked((uint)oGet.FindParam(0, lParam1));
        liItem2 = checked((uint)oGet.FindParam(0, lParam2));


        oItem1 = (ListViewItem)__Usual.ToObject(oGet.GetItemAttributes(liItem1));
        oItem2 = (ListViewItem)__Usual.ToObject(oGet.GetItemAttributes(liItem2));

        // The named method is called by symbol, and its result, cast to int, is returned as the
        // comparison value.
        return (int)XSharp.RT.Functions.Send(oGet, oGet.__SortRoutineName, oItem1, oItem2);
        }
    }
}
