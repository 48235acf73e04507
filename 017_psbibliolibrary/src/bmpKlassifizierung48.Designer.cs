using XSharp;
using XSharp.Internal;

public class bmpKlassifizierung48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpKlassifizierung48(params __Usual[] a) : base(a)
    {
    }
}
