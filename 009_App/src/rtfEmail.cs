/*
 * Rich-text editor for e-mail text. In HTML mode it shows a toolbar window when opened, but only
 * if the control is editable.
 */
using XSharp;
using brirevex;

public class rtfEmail : NewRTF
{
    private const int ShowNoActivate = 4;

    protected bool htmlMode;

    public virtual XSharp.__Usual Html
    {
        set
        {
            XSharp.__Usual htmlValue = value;
            // The setter converts the usual to bool, so the value must be logical.
            this.htmlMode = (bool)htmlValue;
        }
    }

    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
    public virtual XSharp.__Usual Open([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        if (!(bool)((VO.Control)this).ReadOnly && this.htmlMode)
        {
            // The toolbar is created on the first Open and reused afterwards, bound to the app
            // object and this control.
            if (this._oToolbar == null)
            {
                XSharp.__Usual[] toolbarArgs = new XSharp.__Usual[]{App.Mail.Functions.GetMyAppObject(), new XSharp.__Usual((object)this)};
                this._oToolbar = new global::winRichEdit(toolbarArgs);
            }
            ((VO.Window)this._oToolbar).Show(ShowNoActivate);
        }
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public rtfEmail([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args) : 
            base(args)
    {
    }
}
