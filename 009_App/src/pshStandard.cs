/*
 * A push button for dialogs whose owner is a data window. On Return it directly calls the owner
 * method named after the button. When it is disabled and Windows makes it the default button, it
 * hands focus to the next enabled control on the form surface, wrapping past the end; all events
 * then continue to the base PushButton.
 */
using XSharp;
using VO;

public class pshStandard : VO.PushButton
{
    private const int WM_GETDLGCODE = 0x0087;
    private const int BM_SETSTYLE = 0x00F4;
    private const int BS_DEFPUSHBUTTON = 0x0001;
    private const int VK_RETURN = 0x000D;

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "kStyle" })]
    public pshStandard(params XSharp.__Usual[] args) : base(args)
    {
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override XSharp.__Usual Dispatch(params XSharp.__Usual[] args)
    {
        XSharp.__Usual oEvent = args != null && args.Length >= 1 ? args[0] : XSharp.__Usual._NIL;
        uint liRet;
        XSharp.__Array liOwner;

        // On WM_GETDLGCODE with Return, the owner's method matching this button's NameSym runs,
        // and 1 is returned, so the base button never sees the event.
        if (XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "message") == (XSharp.__Usual)WM_GETDLGCODE
            && XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "wParam") == (XSharp.__Usual)VK_RETURN
            && XSharp.RT.Functions.IsInstanceOf(XSharp.__Usual.ToObject(this.Owner), (string)ResourceSymbols._datawindow))
        {
            XSharp.RT.Functions.Send(this.Owner, this.NameSym);
            return (XSharp.__Usual)1;
        }

        // a disabled button that becomes the default button passes the focus on to the next enabled control
        if (XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "message") == (XSharp.__Usual)BM_SETSTYLE
            && XSharp.RT.Functions.IsInstanceOf(XSharp.__Usual.ToObject(this.Owner), (string)ResourceSymbols._datawindow)
            && XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEvent), "wParam") == (XSharp.__Usual)BS_DEFPUSHBUTTON
            && !brirevex.Functions.IsEnabled((VO.Control)this))
        {
            // GetAllControls lists the controls of the form surface, and AScan gives this button's
            // 1-based position, or 0 if it is not found.
            liOwner = brirevex.Functions.GetAllControls((VO.DialogWindow)XSharp.__Usual.ToObject(XSharp.RT.Functions.Send(this.Owner, "__getFormSurface")));
            if ((liRet = XSharp.RT.Functions.AScan(liOwner, new XSharp.__Usual((object)this))) > 0u)
            {
                // Because liRet is 1-based, as a 0-based index it already points at the following
                // control, while liSelf is this button's own 0-based index and ends the search
                // after one full round.
                uint liSelf = liRet - 1u;
                // This wraps to the first control; for example, with 4 controls and the button at
                // position 4, liRet becomes 0.
                if (liRet >= XSharp.RT.Functions.ALen(liOwner))
                {
                    liRet = 0u;
                }
                while (liRet != liSelf && !brirevex.Functions.IsEnabled((VO.Control)XSharp.__Usual.ToObject(liOwner[(int)liRet])))
                {
                    liRet++;
                    if (liRet >= XSharp.RT.Functions.ALen(liOwner))
                    {
                        liRet = 0u;
                    }
                }
                // If no other control is enabled, the search comes back to the button itself, and
                // focus is left unchanged.
                if (liRet != liSelf)
                {
                    XSharp.RT.Functions.Send(liOwner[(int)liRet], "setFocus");
                }
            }
        }
        // Every other event, including the BM_SETSTYLE message after focus has moved, still
        // reaches the base PushButton.
        return base.Dispatch(oEvent);
    }
}
