using XSharp;
using XSharp.Internal;

public class bmpSynonyme48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpSynonyme48(params __Usual[] a) : base(a)
    {
    }
}
