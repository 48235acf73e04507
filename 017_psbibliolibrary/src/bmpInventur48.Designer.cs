using XSharp;
using XSharp.Internal;

public class bmpInventur48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpInventur48(params __Usual[] a) : base(a)
    {
    }
}
