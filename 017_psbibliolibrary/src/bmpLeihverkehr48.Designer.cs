using XSharp;
using XSharp.Internal;

public class bmpLeihverkehr48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpLeihverkehr48(params __Usual[] a) : base(a)
    {
    }
}
