/*
 * Handles repaint for the image message dialog by passing only the paint event on to the inherited
 * Expose; no bitmap drawing happens in this override.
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

public partial class ImageMsg : ImageMsg_vo
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent", "bmp" })]
    public override __Usual Expose([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)
    {
        // A missing argument comes through as NIL, so callers may pass fewer than two values.
        __Usual oEvent = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
        __Usual bmp = (args == null || args.Length < 2) ? __Usual._NIL : args[1];
        base.Expose(oEvent);
        return __Usual._NIL;

    }
}
