using XSharp;
using XSharp.Internal;

public class bmpHouse24 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpHouse24(params __Usual[] a) : base(a)
    {
    }
}
