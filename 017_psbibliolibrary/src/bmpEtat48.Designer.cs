using XSharp;
using XSharp.Internal;

public class bmpEtat48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpEtat48(params __Usual[] a) : base(a)
    {
    }
}
