/*
 * Selection dialog over a list of found media. The caller reads the outcome from nErgebnis: the
 * chosen item number on confirm, -1 on cancel. A single list click confirms at once.
 */
using solreTor;
using System.Runtime.Versioning;
using System.Windows.Forms;
using VO;
using XSharp;
using static c.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class dlgMultiMatch :  dlgMultiMatch_vo
{
    protected int _nErgebnis;

    public virtual __Usual nErgebnis => _nErgebnis;

    [XSharp.Internal.ClipperCallingConvention( new string[]{"oEvent"} )]
    public override __Usual Dispatch( params __Usual[] uPara)
    {
        __Usual oEvent = uPara != null && uPara.Length >= 1 ? uPara[0] : __Usual._NIL;
        if (IVarGet(__Usual.ToObject(oEvent), "message") == 273 && IVarGet(__Usual.ToObject(oEvent), "wParam") == 2 )
        {
            // This cancel path also shows a notice and then still forwards the event to the base
            // dispatcher.
            this.pshAbbrechen();
            FehlerBox("Auswahl abgebrochen!");
        }
        return base.Dispatch(oEvent);
    }

    [XSharp.Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual pshAbbrechen(params __Usual[] a)
    {
        // -1 marks cancellation; callers must check for it before using the value as an item
        // number.
        _nErgebnis = -1;
        this.EndDialog();
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual pshOK(params __Usual[] a)
    {
        this._nErgebnis = (int)this.oDClstFoundMedien.CurrentItemNo;
        this.EndDialog();
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[]{"oControlEvent"} )]
    public override __Usual ListBoxClick( params __Usual[] uPara)
    {
        int nPCount=uPara!=null?uPara.Length:0;
        __Usual oEvent =nPCount >= 1 ? uPara[0] : __Usual._NIL;
        VO.Control oControl = __Usual.ToObject(oEvent)==null ? null : (VO.Control)__Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "Control"));
        // Base handling runs first so the clicked item is selected before pshOK reads
        // CurrentItemNo.
        base.ListBoxClick(oEvent);
        this.pshOK();
        return __Usual._NIL;
    }
}
