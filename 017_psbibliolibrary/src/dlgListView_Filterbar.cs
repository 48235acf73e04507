/*
 * Uses the same selection logic as the plain list dialog, for the variant with a filter field. A
 * double click on the list view or OK stores the first field of the current record in
 * _resultString and closes with 0. Cancel closes with -1.
 */
using XSharp;
using VO;
using static brirevex.Functions;
using static XSharp.RT.Functions;
using static XSharp.VO.Functions;
using static XSharp.Core.Functions;
using static c.Functions;

using static m;

#pragma warning disable 219

public partial class dlgListView_Filterbar : dlgListView_Filterbar_vo
{
    protected VO.ListViewItem ResultListViewItem;

    protected string _resultString;

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oListViewMouseEvent" })]
    public override __Usual ListViewMouseButtonDoubleClick([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
    {
        __Usual oListViewMouseEvent = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
        // The base handling runs first, and then the double click is treated as OK.
        base.ListViewMouseButtonDoubleClick(oListViewMouseEvent);

        this.pshOK();

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshAbbrechen([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        this.EndDialog(-1);

        return __Usual._NIL;

    }



    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshOK([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        // A non-string value keeps the previous _resultString.
        __Usual tmp = Send(oDCbBrowser.Server, "FIELDGET", 1);

        if ((IsString(tmp)))
        {

            this._resultString = (string)tmp;

        }

        this.EndDialog(0);

        return __Usual._NIL;

    }

}
