/*
 * Entry point on an STA thread; Functions.Start's result becomes the exit code.
 */
namespace netOpac.Exe
{
	internal static class Program
	{
		[System.STAThread]
		private static int Main() => Functions.Start();
	}
}
