using XSharp;
using XSharp.Internal;

public class bmpOnlineKat48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpOnlineKat48(params __Usual[] a) : base(a)
    {
    }
}
