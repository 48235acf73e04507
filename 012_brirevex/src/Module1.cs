/// <summary>
/// Calls brirevex.Functions.ReservedHookOne when the init procedures run.
/// </summary>
internal static class Module1
{
	public static void RunInitProcs()
	{
		brirevex.Functions.ReservedHookOne();
	}
}
