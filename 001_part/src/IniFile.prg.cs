/*
 * Reads and writes entries of one INI file whose name the constructor stores; each method turns
 * its Clipper-style arguments into native strings and makes one Win32 private-profile call. Every
 * native string is allocated through String2Psz into a per-call list that the finally block
 * releases, so the strings stay alive across the API call and are freed even when it throws. The
 * write and delete methods return the object itself so calls can be chained. SetInt and SetString
 * only forward to the virtual WriteInt and WriteString, so an override of those also changes the
 * setters. GetInt and GetString copy their defaulted third argument back into the caller's array.
 */
using System;
using System.Collections.Generic;
using XSharp;

/// <summary>
/// The FabIniFile class: entries and sections of an INI file, read and written through the
/// private profile functions. FabWinIniFile overrides every method for WIN.INI.
/// </summary>
public class FabIniFile
{
    /// <summary>
    /// The file every call works on; it is "" when the constructor got no string. For a name
    /// without a path, the Win32 profile functions use the Windows directory.
    /// </summary>
    protected string cFileName;

    [XSharp.Internal.ClipperCallingConvention(new string[] { "cFileName" })]
    public FabIniFile(params __Usual[] a)
    {
        // Missing arguments become NIL, so new FabIniFile() and a non-string first argument both
        // leave cFileName at "".
        int count = a == null ? 0 : a.Length;
        __Usual cFile = count < 1 ? __Usual._NIL : a[0];
        this.cFileName = XSharp.RT.Functions.IsString(cFile) ? (string)cFile : "";
    }

    /// <exclude />
    public virtual string FileName
    {
        get { return this.cFileName; }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "sSection", "sEntry" })]
    public virtual __Usual DeleteEntry(params __Usual[] a)
    {
        int count = a == null ? 0 : a.Length;
        __Usual sSection = count < 1 ? __Usual._NIL : a[0];
        __Usual sEntry = count < 2 ? __Usual._NIL : a[1];
        // Collects the native strings of this call; the finally block frees them all after the API
        // call has returned.
        List<IntPtr> pszList = new List<IntPtr>();
        try
        {
            // Passing a null value pointer makes WritePrivateProfileString delete the key sEntry
            // from sSection instead of writing it.
            VOWin32APILibrary.Functions.WritePrivateProfileString(
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sSection, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sEntry, pszList)),
                new __Psz(IntPtr.Zero),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cFileName, pszList)));
            // Returns the object so that further calls can be chained onto it.
            return new __Usual((object)this);
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(pszList);
        }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "sSection" })]
    public virtual __Usual DeleteSection(params __Usual[] a)
    {
        int count = a == null ? 0 : a.Length;
        __Usual sSection = count < 1 ? __Usual._NIL : a[0];
        List<IntPtr> pszList = new List<IntPtr>();
        try
        {
            // With both key and value null, WritePrivateProfileString removes the whole section
            // together with all its keys.
            VOWin32APILibrary.Functions.WritePrivateProfileString(
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sSection, pszList)),
                new __Psz(IntPtr.Zero),
                new __Psz(IntPtr.Zero),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cFileName, pszList)));
            return new __Usual((object)this);
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(pszList);
        }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "sSection" })]
    public virtual unsafe __Usual GetEntries(params __Usual[] a)
    {
        int count = a == null ? 0 : a.Length;
        __Usual sSection = count < 1 ? __Usual._NIL : a[0];
        List<IntPtr> pszList = new List<IntPtr>();
        try
        {
            // The API writes into this 2048-byte block, and the same size is passed below as the
            // buffer length.
            void* Buffer = (void*)XSharp.RT.Functions.MemAlloc(2048u);
            // A null key asks for the names of all keys in sSection, written as zero-terminated
            // strings with an extra zero after the last one; a missing section gives the empty
            // default.
            VOWin32APILibrary.Functions.GetPrivateProfileString(
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sSection, pszList)),
                default(__Psz),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz("", pszList)),
                new __Psz((IntPtr)Buffer),
                2048u,
                new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cFileName, pszList)));
            // FabGetStringArrayInPsz turns the buffer into the array that is returned; the block
            // is freed before the return.
            __Array aEntries = FabTools.Functions.FabGetStringArrayInPsz(Buffer);
            XSharp.RT.Functions.MemFree((IntPtr)Buffer);
            return (__Usual)aEntries;
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(pszList);
        }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "sSection", "sEntry", "nDefault" })]
    public virtual __Usual GetInt(params __Usual[] a)
    {
        int count = a != null ? a.Length : 0;
        __Usual sSection = count >= 1 ? a[0] : __Usual._NIL;
        __Usual sEntry = count >= 2 ? a[1] : __Usual._NIL;
        __Usual nDefault = count >= 3 ? a[2] : __Usual._NIL;
        List<IntPtr> pszList = new List<IntPtr>();
        try
        {
            // A NIL nDefault becomes 0, which GetPrivateProfileInt returns when the key is not
            // found.
            XSharp.RT.Functions.Default(ref nDefault, (__Usual)0);
            return (__Usual)VOWin32APILibrary.Functions.GetPrivateProfileInt(
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sSection, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sEntry, pszList)),
                (int)nDefault,
                new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cFileName, pszList)));
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(pszList);
            // The slot exists only when the caller passed three arguments; the value actually used
            // is written back there, e.g. 0 for a NIL the caller passed.
            if (count >= 3)
            {
                a[2] = nDefault;
            }
        }
    }

    public virtual unsafe __Usual GetSections()
    {
        List<IntPtr> pszList = new List<IntPtr>();
        try
        {
            void* Buffer = (void*)XSharp.RT.Functions.MemAlloc(2048u);
            // With both section and key null, the call lists the names of all sections in the
            // file, in the same zero-separated form that GetEntries reads.
            VOWin32APILibrary.Functions.GetPrivateProfileString(
                default(__Psz),
                default(__Psz),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz("", pszList)),
                new __Psz((IntPtr)Buffer),
                2048u,
                new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cFileName, pszList)));
            __Array aSections = FabTools.Functions.FabGetStringArrayInPsz(Buffer);
            XSharp.RT.Functions.MemFree((IntPtr)Buffer);
            return (__Usual)aSections;
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(pszList);
        }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "sSection", "sEntry", "sDefault" })]
    public virtual unsafe __Usual GetString(params __Usual[] a)
    {
        int count = a != null ? a.Length : 0;
        __Usual sSection = count >= 1 ? a[0] : __Usual._NIL;
        __Usual sEntry = count >= 2 ? a[1] : __Usual._NIL;
        __Usual sDefault = count >= 3 ? a[2] : __Usual._NIL;
        List<IntPtr> pszList = new List<IntPtr>();
        try
        {
            string sReturn = "";
            // A NIL sDefault becomes a single space, which the Trim below turns into "", so an
            // absent entry with no given default returns "".
            XSharp.RT.Functions.Default(ref sDefault, (__Usual)" ");
            void* Buffer = (void*)XSharp.RT.Functions.MemAlloc(2048u);
            VOWin32APILibrary.Functions.GetPrivateProfileString(
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sSection, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sEntry, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sDefault, pszList)),
                new __Psz((IntPtr)Buffer),
                2048u,
                new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cFileName, pszList)));
            // The buffer is copied into a managed string before the block is freed.
            sReturn = XSharp.RT.Functions.Psz2String(new __Psz((IntPtr)Buffer));
            XSharp.RT.Functions.MemFree((IntPtr)Buffer);
            // Trim removes trailing spaces, which also clears the one-space default.
            return (__Usual)XSharp.Core.Functions.Trim(sReturn);
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(pszList);
            if (count >= 3)
            {
                a[2] = sDefault;
            }
        }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "sSection", "sEntry", "sInt" })]
    public virtual __Usual SetInt(params __Usual[] a)
    {
        int count = a != null ? a.Length : 0;
        __Usual sSection = count >= 1 ? a[0] : __Usual._NIL;
        __Usual sEntry = count >= 2 ? a[1] : __Usual._NIL;
        __Usual sInt = count >= 3 ? a[2] : __Usual._NIL;
        // Forwards the three slots, with NIL where the caller gave fewer, through the virtual
        // WriteInt, so a subclass override applies here too.
        return this.WriteInt(new __Usual[] { sSection, sEntry, sInt });
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "sSection", "sEntry", "sString" })]
    public virtual __Usual SetString(params __Usual[] a)
    {
        int count = a != null ? a.Length : 0;
        __Usual sSection = count >= 1 ? a[0] : __Usual._NIL;
        __Usual sEntry = count >= 2 ? a[1] : __Usual._NIL;
        __Usual sString = count >= 3 ? a[2] : __Usual._NIL;
        // Forwards the three slots, with NIL where the caller gave fewer, through the virtual
        // WriteString, so an override of it applies here as well.
        return this.WriteString(new __Usual[] { sSection, sEntry, sString });
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "sSection", "sEntry", "nInt" })]
    public virtual __Usual WriteInt(params __Usual[] a)
    {
        int count = a == null ? 0 : a.Length;
        __Usual sSection = count < 1 ? __Usual._NIL : a[0];
        __Usual sEntry = count < 2 ? __Usual._NIL : a[1];
        __Usual nInt = count < 3 ? __Usual._NIL : a[2];
        List<IntPtr> pszList = new List<IntPtr>();
        try
        {
            // Str returns the number with leading padding, and AllTrim strips it: 42 is stored as
            // "42".
            string cTmpSring = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[] { nInt }));
            VOWin32APILibrary.Functions.WritePrivateProfileString(
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sSection, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sEntry, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz(cTmpSring, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cFileName, pszList)));
            return new __Usual((object)this);
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(pszList);
        }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "sSection", "sEntry", "sString" })]
    public virtual __Usual WriteString(params __Usual[] a)
    {
        int count = a == null ? 0 : a.Length;
        __Usual sSection = count < 1 ? __Usual._NIL : a[0];
        __Usual sEntry = count < 2 ? __Usual._NIL : a[1];
        __Usual sString = count < 3 ? __Usual._NIL : a[2];
        List<IntPtr> pszList = new List<IntPtr>();
        try
        {
            // The value is written as given; GetString later returns it with trailing spaces
            // removed.
            VOWin32APILibrary.Functions.WritePrivateProfileString(
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sSection, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sEntry, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)sString, pszList)),
                new __Psz(XSharp.Internal.CompilerServices.String2Psz(this.cFileName, pszList)));
            return new __Usual((object)this);
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(pszList);
        }
    }
}
