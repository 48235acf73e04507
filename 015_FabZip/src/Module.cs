/// <summary>
/// Forwards module start-up to FabZipVo.Functions.RunInitProcs, whose body is empty.
/// </summary>
internal static class Module {
	public static void RunInitProcs() => FabZipVo.Functions.RunInitProcs();
}
