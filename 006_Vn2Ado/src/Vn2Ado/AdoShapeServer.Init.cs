using XSharp;

#pragma warning disable CS1591

namespace Vn2Ado
{
	public partial class AdoShapeServer
	{
		/// <summary>Opens the source (a SHAPE statement, SQL, a table or an AdoRecordSet, as AdoServer) with no relation set.</summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "uSource", "uConn", "nCursorType", "nLockType", "nOptions" })]
		public AdoShapeServer(params __Usual[] args) : base(args)
		{
			aChildren = new __Array(new __Usual[0]);
			lActive = false;
		}
	}
}
