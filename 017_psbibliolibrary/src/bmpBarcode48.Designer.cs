using XSharp;
using XSharp.Internal;

public class bmpBarcode48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpBarcode48(params __Usual[] a) : base(a)
    {
    }
}
