/*
 * Declares the native functions of the EASYCHECK library as static extern methods that
 * easyCheckAPI calls: opening and closing the reader, counting and reading items into trpInfo
 * structures, checking items in or out by index, writing item data and fetching the text for an
 * error code. Each import binds to an exact C++ decorated export name with ExactSpelling, so every
 * EntryPoint string must match the library's export character for character.
 */
using System.Runtime.InteropServices;
using System.Security;

public class EasyCheck
{
    /// <summary>
    /// Returns the count that easyCheckAPI.getItems uses as its loop bound, fetching items at
    /// indices 0 to count - 1.
    /// </summary>
    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?GetNumberOfItems@@YAHXZ", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int GetNumberOfItems();

    /// <summary>
    /// Takes a pointer to a null-terminated byte string holding the port; easyCheckAPI.OpenReader
    /// builds it with String2Psz and releases it right after the call, so the library may read it
    /// only during the call.
    /// </summary>
    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?OpenReader@@YAHPAD@Z", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int OpenReaderWithPort(void* ptrReaderport);

    /// <summary>
    /// easyCheckAPI stores this result in nRet and treats anything below zero as failure.
    /// </summary>
    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?OpenReader@@YAHXZ", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int OpenReader();

    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?CloseReader@@YAHPAD@Z", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int CloseReaderWithPort(void* ptrReaderport);

    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?CloseReader@@YAHXZ", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int CloseReader();

    /// <summary>
    /// Fills the caller-owned trpInfo that oTrpInfo points to for the item at index nTrpNr.
    /// </summary>
    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?GetItem@@YAHHPAUTRPINFO@@@Z", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int GetItem(int nTrpNr, trpInfo* oTrpInfo);

    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?CheckoutItem@@YAHH@Z", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int checkOutItem(int nTrpNr);

    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?CheckinItem@@YAHH@Z", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int checkInItem(int nTrpNr);

    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?WriteMediaPackage@@YAHPAUTRPINFO@@@Z", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int WriteMediaPackage(trpInfo* oTrpInfo);

    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?WriteItem@@YAHPAUTRPINFO@@@Z", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int WriteItem(trpInfo* oTrpInfo);

    /// <summary>
    /// Writes the message for nErrorCode into the caller's buffer, whose capacity is given in
    /// nLength; easyCheckAPI passes a 256-byte buffer together with 256.
    /// </summary>
    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?GetErrorMessage@@YAXHPADH@Z", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void GetErrorMessage(int nErrorCode, void* pMessage, int nLength);

    [DllImport("EASYCHECK", CharSet = CharSet.Auto, EntryPoint = "?_getNumberOfTransponder@@YAHXZ", ExactSpelling=true, PreserveSig=true, SetLastError=true)]
    [SuppressUnmanagedCodeSecurity()]
    public static extern int GetNumberOfTransponders();
}
