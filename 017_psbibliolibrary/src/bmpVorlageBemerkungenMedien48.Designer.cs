using XSharp;
using XSharp.Internal;

public class bmpVorlageBemerkungenMedien48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpVorlageBemerkungenMedien48(params __Usual[] a) : base(a)
    {
    }
}
