using XSharp;
using XSharp.Internal;

public class bmpSchliesstage48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpSchliesstage48(params __Usual[] a) : base(a)
    {
    }
}
