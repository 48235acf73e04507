/*
 * Closes the memo field dialog with 0 when OK is pressed, the value the other dialogs here use for
 * a confirmed close.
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


public partial class dlgMemoField : dlgMemofield_vo
{

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshOK([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        this.EndDialog(0);

        return __Usual._NIL;

    }

}
