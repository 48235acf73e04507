/*
 * Wraps VO.CEmail without changes; the constructor passes all arguments to the base class.
 */
using XSharp;
using XSharp.Internal;

public class CEmailStandard : VO.CEmail
{
    [ClipperCallingConvention(new string[] { "cRawMail", "uStorage" })]
    public CEmailStandard(params __Usual[] args) : base(args)
    {
    }
}
