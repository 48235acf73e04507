// Where no "windir" is set (any machine but Windows), FabWinIniFile's WIN.INI lies in the
// Windows directory of the Win32 stand-in; this sets "windir" to it when the assembly loads.
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

internal static class WinDirSetting
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init()
    {
        if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("windir")))
        {
            System.Environment.SetEnvironmentVariable("windir", VOWin32APILibrary.Functions.WindowsDirectory);
        }
    }
}
