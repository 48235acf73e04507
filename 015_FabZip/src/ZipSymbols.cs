/*
 * Defines the message symbols passed as the second argument of OnFabZipProgress, each created once
 * and shared by every progress notification.
 */
using XSharp;
internal static class ZipSymbols {
	internal static readonly __Symbol _end = new __Symbol("END");
	internal static readonly __Symbol _new = new __Symbol("NEW");
	internal static readonly __Symbol _update = new __Symbol("UPDATE");
	internal static readonly __Symbol _totalfiles = new __Symbol("TOTALFILES");
	internal static readonly __Symbol _totalsize = new __Symbol("TOTALSIZE");
}
