/*
 * Holds shared symbol keys for list-view columns (medium number, deadline, title, author) and a
 * window class name, used by the sorting, deleting and warning code.
 */
using XSharp;

internal static class LeihverkehrSymbols
{
    public static readonly __Symbol LvcMNummer = new __Symbol("LVCMNUMMER");
    public static readonly __Symbol LvcFrist = new __Symbol("LVCFRIST");
    public static readonly __Symbol LvcTitel = new __Symbol("LVCTITEL");
    public static readonly __Symbol LvcAutor = new __Symbol("LVCAUTOR");
    public static readonly __Symbol WinShell = new __Symbol("WINSHELL");
}
