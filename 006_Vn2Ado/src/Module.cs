/// <summary>
/// Startup hook: RunInitProcs calls the servers library's Initialize method, whose body is empty.
/// </summary>
internal static class Module
{
    public static void RunInitProcs()
    {
        Xs2Ado_Servers.Functions.Initialize();
    }
}
