using XSharp;
using XSharp.Internal;

public class bmpVorlageBemerkungenBenutzer48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpVorlageBemerkungenBenutzer48(params __Usual[] a) : base(a)
    {
    }
}
