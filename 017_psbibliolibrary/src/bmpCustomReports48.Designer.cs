using XSharp;
using XSharp.Internal;

public class bmpCustomReports48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpCustomReports48(params __Usual[] a) : base(a)
    {
    }
}
