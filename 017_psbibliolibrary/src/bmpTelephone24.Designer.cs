using XSharp;
using XSharp.Internal;

public class bmpTelephone24 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpTelephone24(params __Usual[] a) : base(a)
    {
    }
}
