using XSharp;

namespace solreTor_bServer
{
	public static partial class Functions
	{
		/// <summary>Selects again the work area that was current before a server selected its own.</summary>
		public static __Usual bdbRestoreSelect(uint nArea)
		{
			XSharp.RT.Functions.VoDbSetSelect((int)nArea);
			return true;
		}
	}
}
