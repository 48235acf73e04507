using XSharp;
using XSharp.Internal;

public class bmpSchalter48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpSchalter48(params __Usual[] a) : base(a)
    {
    }
}
