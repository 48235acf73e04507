/*
 * Leihverkehr window subclass whose Postinit builds a set of 10-point Microsoft Sans Serif fonts;
 * otherwise it behaves like its base.
 */
using XSharp;
using XSharp.Internal;

public class livRFID : livLeihverkehr
{
    protected __Array aFonts;

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Postinit(params __Usual[] a)
    {
        // Four fonts with the same face and size, plus a trailing NIL. Three of the font entries
        // then get bold, underline or both, leaving one plain.
        aFonts = new __Array(new __Usual[] { new VO.Font(__Usual._NIL, 10, "Microsoft Sans Serif"), new VO.Font(__Usual._NIL, 10, "Microsoft Sans Serif"), new VO.Font(__Usual._NIL, 10, "Microsoft Sans Serif"), new VO.Font(__Usual._NIL, 10, "Microsoft Sans Serif"), __Usual._NIL });
        XSharp.RT.Functions.IVarPut(aFonts[1], "bold", true);
        XSharp.RT.Functions.IVarPut(aFonts[2], "underline", true);
        XSharp.RT.Functions.IVarPut(aFonts[3], "bold", true);
        XSharp.RT.Functions.IVarPut(aFonts[3], "underline", true);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public livRFID(params __Usual[] a) : base(a)
    {
    }
}
