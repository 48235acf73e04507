/*
 * Supplies two comparison callbacks for a list view; each takes two items and returns 1, -1 or 0.
 * ListViewSortByAnything compares the text of the column that symSortColumn names.
 * ListViewSortByState orders by state image index, then deadline text, then title, then author.
 * Both read item values through late-bound Send and IVarGet calls, so every comparison fetches
 * each column again.
 */
using System.Windows.Forms;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

public class ListViewLeihverkehr : VO.ListView
{
    /// <summary>
    /// Column whose text ListViewSortByAnything compares; nothing in this class assigns it.
    /// </summary>
    protected __Symbol symSortColumn;

    [ClipperCallingConvention(new string[] { "oItem1", "oItem2" })]
    public virtual __Usual ListViewSortByAnything(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual oItem1 = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual oItem2 = nArgs >= 2 ? args[1] : __Usual._NIL;
        // The raw GetText results are compared without uppercasing, unlike title and author in
        // ListViewSortByState; a smaller value in oItem1 returns 1 and a larger one -1.
        if (Send(oItem1, "GetText", symSortColumn) < Send(oItem2, "GetText", symSortColumn))
        {
            return 1;
        }
        else if (Send(oItem1, "GetText", symSortColumn) > Send(oItem2, "GetText", symSortColumn))
        {
            return -1;
        }
        return 0;
    }

    [ClipperCallingConvention(new string[] { "oItem1", "oItem2" })]
    public virtual __Usual ListViewSortByState(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual oItem1 = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual oItem2 = nArgs >= 2 ? args[1] : __Usual._NIL;

        // The primary key is the state image index, read by name at runtime; a lower index in
        // oItem1 returns 1, so indexes 5 and 6 give 1.
        if (IVarGet(__Usual.ToObject(oItem1), "StateImageIndex") < IVarGet(__Usual.ToObject(oItem2), "STATeimageIndex"))
        {
            return 1;
        }
        else if (IVarGet(__Usual.ToObject(oItem1), "StateImageIndex") > IVarGet(__Usual.ToObject(oItem2), "STATeimageIndex"))
        {
            return -1;
        }
        // On equal state, the deadline column text decides, in the same direction as the state.
        if (Send(oItem1, "GetText", LeihverkehrSymbols.LvcFrist) < Send(oItem2, "GetText", LeihverkehrSymbols.LvcFrist))
        {
            return 1;
        }
        else if (Send(oItem1, "GetText", LeihverkehrSymbols.LvcFrist) > Send(oItem2, "GetText", LeihverkehrSymbols.LvcFrist))
        {
            return -1;
        }
        // Title and then author are compared case-insensitively by uppercasing both sides, and a
        // smaller oItem1 value returns -1, the reverse of the two keys above; titles "apfel" and
        // "Birne" give -1.
        if (__StringCompare(Upper((string)Send(oItem1, "GetText", LeihverkehrSymbols.LvcTitel)), Upper((string)Send(oItem2, "GetText", LeihverkehrSymbols.LvcTitel))) < 0)
        {
            return -1;
        }
        else if (__StringCompare(Upper((string)Send(oItem1, "GetText", LeihverkehrSymbols.LvcTitel)), Upper((string)Send(oItem2, "GetText", LeihverkehrSymbols.LvcTitel))) > 0)
        {
            return 1;
        }
        if (__StringCompare(Upper((string)Send(oItem1, "GetText", LeihverkehrSymbols.LvcAutor)), Upper((string)Send(oItem2, "GetText", LeihverkehrSymbols.LvcAutor))) < 0)
        {
            return -1;
        }
        else if (__StringCompare(Upper((string)Send(oItem1, "GetText", LeihverkehrSymbols.LvcAutor)), Upper((string)Send(oItem2, "GetText", LeihverkehrSymbols.LvcAutor))) > 0)
        {
            return 1;
        }
        // Reached only when all four keys are equal.
        return 0;
    }

    [ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public ListViewLeihverkehr(params __Usual[] args) : base(args)
    {
    }
}
