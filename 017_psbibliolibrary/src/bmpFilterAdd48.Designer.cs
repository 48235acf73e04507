using XSharp;
using XSharp.Internal;

public class bmpFilterAdd48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpFilterAdd48(params __Usual[] a) : base(a)
    {
    }
}
