using XSharp;
using XSharp.Internal;

public class bmpKalender48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpKalender48(params __Usual[] a) : base(a)
    {
    }
}
