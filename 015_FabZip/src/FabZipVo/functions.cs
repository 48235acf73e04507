/*
 * Holds FabZipVo module hooks; both method bodies are empty, so calling them does nothing.
 */
namespace FabZipVo
{
	public static class Functions
	{
		public static void RunInitProcs()
		{
		}

		public static void ReservedHook()
		{
		}
	}
}
