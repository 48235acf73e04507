/*
 * Runs the welveDor.Functions startup procedures in a fixed order: EmptyInit, then AutoInit.
 */
using XSharp;
using XSharp.Data;
using XSharp.VO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
internal static class Module1 {
    public static void RunInitProcs() {
        welveDor.Functions.EmptyInit();
        welveDor.Functions.AutoInit();
    }
}
