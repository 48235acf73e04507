using XSharp;
using XSharp.Internal;

public class bmpVerzeichnis48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpVerzeichnis48(params __Usual[] a) : base(a)
    {
    }
}
