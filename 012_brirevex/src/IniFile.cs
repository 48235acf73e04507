/*
 * Wraps one INI file, named by the FullPath inherited from FileSpec, and reads and writes its
 * sections and entries through the Win32 private-profile functions. Each method unpacks its
 * Clipper-style arguments into section, entry and value, and any missing argument becomes NIL. It
 * then either makes one profile call or delegates to GetString or WriteString. GetLogic, GetPath
 * and the Oem, Proper and Upper getters all read through GetString and reshape its text, and the
 * matching Oem, Proper and Upper writers transform the value before handing it to WriteString.
 * Nothing beyond the path is held by this class, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using XSharp;
using XSharp.Internal;
using VO;
using CoreFunctions = XSharp.Core.Functions;
using RTFunctions = XSharp.RT.Functions;
using Win32Functions = VOWin32APILibrary.Functions;
using AppFunctions = brirevex.Functions;

public class IniFile : FileSpec
{
	/// <summary>
	/// The single argument is passed to FileSpec, which supplies the FullPath that every method
	/// here hands to Windows as the file name.
	/// </summary>
	[ClipperCallingConvention(new string[] { "cFullPath" })]
	public IniFile(params __Usual[] args) : base(args) { }

	[ClipperCallingConvention(new string[] { "cSection", "cEntry" })]
	public virtual __Usual DeleteEntry(params __Usual[] args)
	{
		// Arguments arrive as a params array, and a null array counts as zero arguments, so absent
		// positions read as NIL instead of throwing.
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		// Passing a null value makes Windows remove the key from the section rather than store an
		// empty value.
		Win32Functions.WritePrivateProfileString((__Psz)cSection, (__Psz)cEntry, default(__Psz), (__Psz)FullPath);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cSection" })]
	public virtual __Usual DeleteSection(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		// With both key and value null, Windows removes the whole section together with every
		// entry in it.
		Win32Functions.WritePrivateProfileString((__Psz)cSection, default(__Psz), default(__Psz), (__Psz)FullPath);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry" })]
	public virtual __Usual GetInt(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		// A missing entry yields the default 0, so a stored 0 cannot be told apart from an absent
		// key.
		return (__Usual)Win32Functions.GetPrivateProfileInt((__Psz)cSection, (__Psz)cEntry, 0, (__Psz)FullPath);
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry" })]
	public virtual __Usual GetLogic(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		// The entry is read as text and its interpretation is left to Usual2Logic; WriteLogic
		// stores the matching "1" or "0".
		return (__Usual)AppFunctions.Usual2Logic(GetString(cSection, cEntry));
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry" })]
	public virtual __Usual GetPath(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		// The text is upper-cased and given a trailing backslash if it lacks one. For example,
		// "c:\data" becomes "C:\DATA\", "C:\DATA\" is returned unchanged, and empty text becomes a
		// lone backslash.
		string path = CoreFunctions.Upper((string)GetString(cSection, cEntry));
		return CoreFunctions.Right(path, 1u) == "\\" ? path : path + "\\";
	}

	[ClipperCallingConvention(new string[] { "cSection" })]
	public virtual unsafe __Usual GetSection(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		// This allocates 8192 bytes of unmanaged memory, which MemFree releases below after either
		// branch.
		IntPtr buffer = RTFunctions.MemAlloc(2 * 4096);
		__Array entries;
		// With a null key, Windows fills the buffer with every key name in the section, each
		// null-terminated, with an extra null ending the list. It returns the count of characters
		// copied, so 0 means no keys.
		if (Win32Functions.GetPrivateProfileString((__Psz)cSection, // section
				new __Psz(IntPtr.Zero),  // key: use section
				TextConstants.EmptyText, // default
				new __Psz(buffer),       // return buffer
				2 * 4096,                // buffer size
				(__Psz)FullPath)         // initialization file
			> 0)
		{
			// The buffer is converted while still allocated, so the conversion must finish before
			// the free below.
			entries = AppFunctions.Psz2Array((void*)buffer);
		}
		else
		{
			// An empty or missing section gives an empty array rather than NIL, so callers can
			// always take its length.
			entries = new __Array(new __Usual[0]);
		}
		RTFunctions.MemFree(buffer);
		return entries;
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry" })]
	public virtual __Usual GetString(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		IntPtr buffer = RTFunctions.MemAlloc(2 * 2048);
		// length is the number of characters copied, not counting the terminator. A missing entry
		// copies the TextConstants.SpaceText default instead, and values longer than the buffer
		// are cut off by Windows.
		uint length = Win32Functions.GetPrivateProfileString((__Psz)cSection, // section
				(__Psz)cEntry,           // key: take string
				TextConstants.SpaceText, // default
				new __Psz(buffer),       // return buffer
				2 * 2048,                // buffer size
				(__Psz)FullPath);        // initialization file
		// The text is copied into a managed string before the buffer is freed on the next line.
		string cLine = RTFunctions.Psz2String(new __Psz(buffer));
		RTFunctions.MemFree(buffer);
		// Left trims the string to the length Windows reported.
		return CoreFunctions.Left(cLine, length);
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry" })]
	public virtual __Usual GetStringCrypt(params __Usual[] args)
	{
		// funktion gibt es nicht; nur als test fürs FunctionsDB
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry" })]
	public virtual __Usual GetStringOem(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		// The stored text is converted from the OEM code page to ANSI; WriteStringOem applies the
		// reverse conversion when writing.
		return CoreFunctions.Oem2Ansi((string)GetString(cSection, cEntry));
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry" })]
	public virtual __Usual GetStringProper(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		return CoreFunctions.Proper((string)GetString(cSection, cEntry));
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry" })]
	public virtual __Usual GetStringUpper(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		return CoreFunctions.Upper((string)GetString(cSection, cEntry));
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry", "nVal" })]
	public virtual __Usual WriteInt(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		__Usual nVal = count >= 3 ? args[2] : __Usual._NIL;
		// NTrim turns the number into unpadded text, e.g. 42 is stored as "42", which GetInt can
		// read back.
		Win32Functions.WritePrivateProfileString((__Psz)cSection, (__Psz)cEntry, new __Psz(RTFunctions.NTrim(nVal)), (__Psz)FullPath);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry", "lVal" })]
	public virtual __Usual WriteLogic(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		__Usual lVal = count >= 3 ? args[2] : __Usual._NIL;
		// A true value is stored as "1" and false as "0".
		Win32Functions.WritePrivateProfileString((__Psz)cSection, (__Psz)cEntry, new __Psz(
			(bool)lVal ? "1" : "0"), (__Psz)FullPath);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry", "cVal" })]
	public virtual __Usual WriteString(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		__Usual cVal = count >= 3 ? args[2] : __Usual._NIL;
		// pp collects each unmanaged copy made by String2Psz so that all four can be released
		// together.
		List<IntPtr> pp = new List<IntPtr>();
		try
		{
			Win32Functions.WritePrivateProfileString(new __Psz(CompilerServices.String2Psz((string)cSection, pp)), new __Psz(CompilerServices.String2Psz((string)cEntry, pp)), new __Psz(CompilerServices.String2Psz((string)cVal, pp)), new __Psz(CompilerServices.String2Psz((string)FullPath, pp)));
		}
		finally
		{
			// Runs in the finally block, so the unmanaged strings are released even when the write
			// throws.
			CompilerServices.String2PszRelease(pp);
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry", "cVal" })]
	public virtual __Usual WriteStringCrypt(params __Usual[] args)
	{
		// funktion gibt es nicht; nur als test beim Scannen  fürs FunctionsDB
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry", "cVal" })]
	public virtual __Usual WriteStringOem(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		__Usual cVal = count >= 3 ? args[2] : __Usual._NIL;
		// The value is converted to the OEM code page and then written through WriteString, which
		// does all the unmanaged string handling.
		WriteString(cSection, cEntry, CoreFunctions.Ansi2Oem((string)cVal));
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry", "cVal" })]
	public virtual __Usual WriteStringProper(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		__Usual cVal = count >= 3 ? args[2] : __Usual._NIL;
		WriteString(cSection, cEntry, CoreFunctions.Proper((string)cVal));
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cSection", "cEntry", "cVal" })]
	public virtual __Usual WriteStringUpper(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cSection = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cEntry = count >= 2 ? args[1] : __Usual._NIL;
		__Usual cVal = count >= 3 ? args[2] : __Usual._NIL;
		WriteString(cSection, cEntry, CoreFunctions.Upper((string)cVal));
		return __Usual._NIL;
	}
}
