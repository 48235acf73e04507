using XSharp;
using XSharp.Internal;

public class bmpMedium48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpMedium48(params __Usual[] a) : base(a)
    {
    }
}
