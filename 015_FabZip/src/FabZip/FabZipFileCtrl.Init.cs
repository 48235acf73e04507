using System;
using XSharp;

namespace FabZip
{
	public partial class FabZipFileCtrl
	{
		/// <summary>
		/// Created like a FixedText on its owner window. The control owns its zip engine and listens to
		/// its progress, which SaveHandler/ExtractHandler pass on to the owner's OnFabZipProgress.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "lDataAware" })]
		public FabZipFileCtrl(params __Usual[] args) : base(args)
		{
			this.oZipFile = new FabZipFile(this);
			this.oZipFile.SaveProgress += this.SaveHandler;
			this.oZipFile.ExtractProgress += this.ExtractHandler;
		}

	}

}
