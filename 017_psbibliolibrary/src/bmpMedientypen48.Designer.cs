using XSharp;
using XSharp.Internal;

public class bmpMedientypen48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpMedientypen48(params __Usual[] a) : base(a)
    {
    }
}
