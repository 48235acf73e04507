/*
 * On close, destroys the held data window if one is set, sends Quit to the owner, then lets the
 * base window finish closing with the given event.
 */
using XSharp;
using XSharp.Internal;
using VO;

public class StandardSDIWindow : TopAppWindow
{
    protected StdDataWindow oStdDataWindow;

    [ClipperCallingConvention(new string[] { "oCloseEvent" })]
    public override __Usual Close(params __Usual[] args)
    {
        __Usual oCloseEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        if (!XSharp.RT.Functions.IsNil(oStdDataWindow))
        {
            oStdDataWindow.Destroy();
        }
        XSharp.RT.Functions.Send(Owner, "Quit");
        base.Close(oCloseEvent);
        return __Usual._NIL;
    }
}
