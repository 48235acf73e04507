using XSharp;
using XSharp.Internal;

public class bmpErwerbUebernahme48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpErwerbUebernahme48(params __Usual[] a) : base(a)
    {
    }
}
