using XSharp;
using XSharp.Internal;

public class bmpHouse48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpHouse48(params __Usual[] a) : base(a)
    {
    }
}
