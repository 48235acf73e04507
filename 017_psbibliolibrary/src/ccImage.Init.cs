using XSharp;

/// <summary>The picture control of the detail view (cover) and the print dialog (template preview).</summary>
public partial class ccImage
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
	public ccImage(params __Usual[] args) : base(args)
	{
	}
}
