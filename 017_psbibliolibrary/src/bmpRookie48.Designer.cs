using XSharp;
using XSharp.Internal;

public class bmpRookie48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpRookie48(params __Usual[] a) : base(a)
    {
    }
}
