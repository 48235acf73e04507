// Stand-in for the X# runtime: members 017's search pane calls (GetTickCountLow).
namespace XSharp.RT
{
	public static partial class Functions
	{
		/// <summary>The low 32 bits of the milliseconds since the system started (as Win32 GetTickCount).</summary>
		public static uint GetTickCountLow() => unchecked((uint)System.Environment.TickCount);
	}
}
