/*
 * Creates seven static readonly XSharp symbols from upper-case names, each built once when the
 * class initializes, so every reference reads the same shared instance.
 */
using global::System;
using global::XSharp;

internal static class FileAttributeSymbols
{
	internal static readonly __Symbol _normal = new __Symbol("NORMAL");

	internal static readonly __Symbol _readonly = new __Symbol("READONLY");

	internal static readonly __Symbol _archive = new __Symbol("ARCHIVE");

	internal static readonly __Symbol _hidden = new __Symbol("HIDDEN");

	internal static readonly __Symbol _system = new __Symbol("SYSTEM");

	internal static readonly __Symbol _temporary = new __Symbol("TEMPORARY");

	internal static readonly __Symbol _code_trans = new __Symbol("CODE_TRANS");
}
