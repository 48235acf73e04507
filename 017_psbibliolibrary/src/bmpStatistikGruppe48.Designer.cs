using XSharp;
using XSharp.Internal;

public class bmpStatistikGruppe48 : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "xResourceID", "kLoadOption", "iWidth", "iHeight" })]
    public bmpStatistikGruppe48(params __Usual[] a) : base(a)
    {
    }
}
