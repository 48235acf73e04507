using XSharp;
using XSharp.Internal;

public class bmpSachGruppe48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpSachGruppe48(params __Usual[] a) : base(a)
    {
    }
}
