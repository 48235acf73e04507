// Stand-in for the Windows environment: Windows sets "windir" for every process (FabWinIniFile's WIN.INI lies there). Where
// it is not set, this sets it to the Windows directory of the Win32 stand-in when the assembly loads.
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace VOWin32APILibrary
{
    internal static class WinDirSetting
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Init()
        {
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("windir")))
            {
                System.Environment.SetEnvironmentVariable("windir", Functions.WindowsDirectory);
            }
        }
    }
}
