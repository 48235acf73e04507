// Stand-in for the X# runtime: the members of the runtime error object that 017's psErrorHandler reads besides those in Codeblock.cs.
namespace XSharp
{
	public partial class Error
	{
		/// <summary>The usual type number the failing argument should have had (0: none).</summary>
		public uint ArgTypeReq { get; set; }
		/// <summary>The largest value allowed (0: none).</summary>
		public uint MaxSize { get; set; }
		/// <summary>The text of the subsystem's error code.</summary>
		public string SubCodeText { get; set; } = "";
	}
}
