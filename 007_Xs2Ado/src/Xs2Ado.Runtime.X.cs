/// <summary>
/// Runs the runtime's init step by forwarding one call to a runtime function.
/// </summary>
internal static class Module
{
	public static void RunInitProcs()
	{
		Xs2Ado_Runtime.Functions.c();
	}
}
