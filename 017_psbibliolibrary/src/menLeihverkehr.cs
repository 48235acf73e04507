/*
 * Menu class for the loan window, adding a RueckgabeAusListView handler that returns NIL.
 */
using System.Windows.Forms;
using XSharp;
using XSharp.Internal;
using VO;
using static c.Functions;

public partial class menLeihverkehr : VO.Menu
{
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual RueckgabeAusListView(params __Usual[] args)
    {
        FehlerBox("HIER");
        return __Usual._NIL;
    }
}
