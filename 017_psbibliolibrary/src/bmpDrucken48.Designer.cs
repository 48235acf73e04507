using XSharp;
using XSharp.Internal;

public class bmpDrucken48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpDrucken48(params __Usual[] a) : base(a)
    {
    }
}
