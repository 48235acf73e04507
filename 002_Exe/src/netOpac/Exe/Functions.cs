/*
 * Start runs the init procedures, then XApp.Start. It shows any exception through ErrorDialog and
 * returns 0 in that case too.
 */
namespace netOpac.Exe
{
	public static class Functions
	{
		public const bool OPAC = true;
		public const bool PSBIBLIO = false;
		public const string Release = "1.0g";

		[System.STAThread]
		public static int Start()
		{
			try
			{
				Module1.RunInitProcedures();
				try
				{
					new XApp().Start();
				}
				catch (System.Exception e)
				{
					XSharp.VO.Functions.ErrorDialog(e);
				}
				return 0;
			}
			finally
			{
				Module1.RunExitProcedures();
				System.GC.Collect();
				System.GC.WaitForPendingFinalizers();
			}
		}

		internal static void RegisterStartupHooks()
		{
		}

		internal static void ReleaseStartupHooks()
		{
		}
	}
}
