using XSharp;
using XSharp.Internal;

public class bmpKCode48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpKCode48(params __Usual[] a) : base(a)
    {
    }
}
