#pragma warning disable CS0162
#pragma warning disable 1591

/// <summary>
/// The predefined runtime symbols.
/// </summary>
internal static class Symbols
{
    internal static readonly XSharp.__Symbol _eval = new XSharp.__Symbol("EVAL");
    internal static readonly XSharp.__Symbol _null = new XSharp.__Symbol("NULL");
    internal static readonly XSharp.__Symbol _empty = new XSharp.__Symbol("EMPTY");
    internal static readonly XSharp.__Symbol _handle = new XSharp.__Symbol("HANDLE");

} // end of global class
