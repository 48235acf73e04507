using XSharp;
using XSharp.Internal;

public class bmpWortstop48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpWortstop48(params __Usual[] a) : base(a)
    {
    }
}
