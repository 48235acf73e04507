using XSharp;
using XSharp.Internal;

public class bmpAbschreibungNutzung48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpAbschreibungNutzung48(params __Usual[] a) : base(a)
    {
    }
}
