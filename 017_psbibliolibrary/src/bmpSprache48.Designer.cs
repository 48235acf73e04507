using XSharp;
using XSharp.Internal;

public class bmpSprache48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpSprache48(params __Usual[] a) : base(a)
    {
    }
}
