using XSharp;
using XSharp.Internal;

public class bmpLieferantenbenachrichtigen48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpLieferantenbenachrichtigen48(params __Usual[] a) : base(a)
    {
    }
}
