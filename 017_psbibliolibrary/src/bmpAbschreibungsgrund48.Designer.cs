using XSharp;
using XSharp.Internal;

public class bmpAbschreibungsgrund48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpAbschreibungsgrund48(params __Usual[] a) : base(a)
    {
    }
}
