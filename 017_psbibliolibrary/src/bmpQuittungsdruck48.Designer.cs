using XSharp;
using XSharp.Internal;

public class bmpQuittungsdruck48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpQuittungsdruck48(params __Usual[] a) : base(a)
    {
    }
}
