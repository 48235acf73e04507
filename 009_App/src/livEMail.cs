/*
 * A list view that maps the Delete key to a button of its owner dialog: it picks psh4, psh3 or
 * psh2 by the owner's class name, and every other event goes to the base list view.
 */
using XSharp;
using VO;

public class livEMail : livStandard
{
    private const int WM_KEYDOWN = 0x0100;
    private const int VK_DELETE = 0x002E;

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public livEMail(params XSharp.__Usual[] args) : base(args)
    {
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override XSharp.__Usual Dispatch(params XSharp.__Usual[] args)
    {
        // A call without arguments yields NIL, which then matches neither message test and falls
        // to the base.
        XSharp.__Usual oEvent = args != null && args.Length >= 1 ? args[0] : XSharp.__Usual._NIL;

        if (XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "message") == (XSharp.__Usual)WM_KEYDOWN
            && XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "wParam") == (XSharp.__Usual)VK_DELETE)
        {
            if (XSharp.RT.Functions.ClassName(XSharp.__Usual.ToObject(this.Owner)) == ResourceSymbols._dlgemail_postausgang)
            {
                XSharp.RT.Functions.Send(this.Owner, "psh4");
            }
            else if (XSharp.RT.Functions.ClassName(XSharp.__Usual.ToObject(this.Owner)) == ResourceSymbols._dlgemail_gesendet)
            {
                XSharp.RT.Functions.Send(this.Owner, "psh3");
            }
            else if (XSharp.RT.Functions.ClassName(XSharp.__Usual.ToObject(this.Owner)) == ResourceSymbols._dlgemail_geloescht)
            {
                XSharp.RT.Functions.Send(this.Owner, "psh2");
            }

            // Returning 1 marks Delete as handled even when the owner matches none of the three
            // classes, so in any other dialog the key does nothing and never reaches the base list
            // view.
            return (XSharp.__Usual)1;
        }

        return base.Dispatch(oEvent);
    }
}
