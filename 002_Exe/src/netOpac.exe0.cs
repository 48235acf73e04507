/// <summary>
/// Sets the runtime's app module, the overflow, VO11, VO13 and Fox2 option flags and the VO
/// dialect. It then calls routines of the GUI, system, Win32 API, RT and VO libraries in a fixed
/// order, followed by RegisterStartupHooks and one more GUI routine. Any exception is rewrapped
/// with the original as its inner exception. RunExitProcedures calls a second set of routines on
/// the same libraries, then ReleaseStartupHooks.
/// </summary>
internal static class Module1
{
    internal static void RunInitProcedures()
    {
		try
		{
			XSharp.RuntimeState.AppModule = typeof( netOpac.Exe.Functions ).Module;
			XSharp.RuntimeState.CompilerOptionOVF = true;
			XSharp.RuntimeState.CompilerOptionVO11 = false;
			XSharp.RuntimeState.CompilerOptionVO13 = true;
			XSharp.RuntimeState.CompilerOptionFox2 = false;
			XSharp.RuntimeState.Dialect = XSharp.XSharpDialect.VO;
			global::VOGUIClasses.Functions.__n9f7b49565799606c48825301();
			global::VOSystemClasses.Functions.__n9f7b49565799606c48825301();
			global::VOWin32APILibrary.Functions.__n9f7b49565799606c48825301();
			global::XSharp.RT.Functions.__n9f7b49565799606c48825301();
			global::XSharp.VO.Functions.__n9f7b49565799606c48825301();
			global::netOpac.Exe.Functions.RegisterStartupHooks();
			global::VOGUIClasses.Functions.__nb48c829099b42095ad405f29();
		}
		catch (System.Exception e)
		{
			throw new System.Exception("Error when executing code in INIT procedure(s)",e);
		}
    }

    internal static void RunExitProcedures()
    {
			global::VOGUIClasses.Functions.__n8d3551ed425ab232d0c4330b();
			global::VOSystemClasses.Functions.__n8d3551ed425ab232d0c4330b();
			global::VOWin32APILibrary.Functions.__n8d3551ed425ab232d0c4330b();
			global::XSharp.RT.Functions.__n8d3551ed425ab232d0c4330b();
			global::XSharp.VO.Functions.__n8d3551ed425ab232d0c4330b();
			global::netOpac.Exe.Functions.ReleaseStartupHooks();
    }
}
