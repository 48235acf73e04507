/*
 * Loads the Simple MAPI library on demand and keeps its entry points in a static table for later
 * native calls. _MAPIInit must succeed before any pointer in sMAPI is used. The first successful
 * call loads the DLL and resolves all twelve entries; later calls return true at once because the
 * handle is already set. The structs mirror native MAPI records with 4-byte packing, so their
 * field order and sizes must stay fixed for interop. FloskelError here matches the one in
 * RichEditMenuIds.
 */
using System;
using System.Runtime.InteropServices;
using XSharp;
using XSharp.Internal;

namespace App.Mail {

	internal static class ErrorRaiser {
		[ClipperCallingConvention(new string[] { "oError" })]
		internal static __Usual FloskelError( params __Usual[] args ) {
			__Usual oError = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL ;
			throw new WrappedException(__Usual.ToObject(oError)) ;
		}
	}

	internal static class MapiLoader {

		/// <summary>
		/// Stays null until the library loads and also serves as the initialised flag. _MAPIInit
		/// never clears it, so the DLL stays loaded.
		/// </summary>
		internal static unsafe void* hMapi32dll ;
		/// <summary>
		/// Filled only by the first successful _MAPIInit. An export that GetProcAddress cannot find
		/// leaves a null slot while the method still returns true, so check each pointer before
		/// calling through it.
		/// </summary>
		internal static SimpleMAPIVtbl sMAPI ;

		internal static unsafe bool _MAPIInit() {
			if (hMapi32dll == null) {
			    hMapi32dll = VOWin32APILibrary.Functions.LoadLibrary(MapiStrings.MAPI32Dll) ;
			    // A failed load leaves the handle null, so the next call tries LoadLibrary again.
			    if (hMapi32dll == null) {
					return false ;
				}
				sMAPI.pFreeBuffer = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPIFreeBuffer ) ;
				sMAPI.pLogoff = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPILogoff ) ;
				sMAPI.pLogon = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPILogon ) ;
				sMAPI.pDeleteMail = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPIDeleteMail ) ;
				sMAPI.pFindNext = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPIFindNext ) ;
				sMAPI.pSendMail = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPISendMail ) ;
				sMAPI.pReadMail = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPIReadMail ) ;
				sMAPI.pResolveName = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPIResolveName ) ;
				sMAPI.pSendDocuments = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPISendDocuments ) ;
				sMAPI.pSaveMail = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPISaveMail ) ;
				sMAPI.pAddress = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPIAddress ) ;
				sMAPI.pDetails = VOWin32APILibrary.Functions.GetProcAddress( hMapi32dll, MapiStrings.MAPIDetails ) ;
			}
			return true ;
		}
	}
}

internal delegate TResult ResultFunc<TResult>() ;

internal delegate TResult ParamResultFunc<T1, TResult>( T1 p0 ) ;

public unsafe delegate ushort EnumWindowsProc_delegate( void* hWnd, __Array aWindows ) ;

/// <summary>
/// The 24-byte size comes from three uints plus three 4-byte pointers.
/// </summary>
[StructLayout( LayoutKind.Sequential, Pack = 4 )]
[VoStruct(24, 4)]
public struct MapiFileDesc {
	public uint ulReserved ;
	public uint flFlags ;
	public uint nPosition ;
	public __Psz lpszPathName ;
	public __Psz lpszFileName ;
	public unsafe void* lpFileType ;
}

[StructLayout( LayoutKind.Sequential, Pack = 4 )]
[VoStruct(24, 4)]
public struct MapiRecipDesc {
	public uint ulReserved ;
	public uint ulRecipClass ;
	public __Psz lpszName ;
	public __Psz lpszAddress ;
	public uint ulEIDSize ;
	public unsafe void* lpEntryID ;
}

/// <summary>
/// The 48-byte size comes from twelve 4-byte fields. Each count, such as nRecipCount, gives how
/// many records the following pointer, such as lpRecips, refers to.
/// </summary>
[StructLayout( LayoutKind.Sequential, Pack = 4 )]
[VoStruct(48, 4)]
public struct MapiMessage {
	public uint ulReserved ;
	public __Psz lpszSubject ;
	public __Psz lpszNoteText ;
	public __Psz lpszMessageType ;
	public __Psz lpszDateReceived ;
	public __Psz lpszConversationID ;
	public uint flFlags ;
	public IntPtr lpOriginator ;
	public uint nRecipCount ;
	public IntPtr lpRecips ;
	public uint nFileCount ;
	public IntPtr lpFiles ;
}

/// <summary>
/// The 48-byte size comes from twelve 4-byte function pointers, each set by name in _MAPIInit.
/// </summary>
[VoStruct(48, 4)]
public struct SimpleMAPIVtbl {
	public unsafe void* pFreeBuffer ;
	public unsafe void* pLogoff ;
	public unsafe void* pLogon ;
	public unsafe void* pDeleteMail ;
	public unsafe void* pFindNext ;
	public unsafe void* pSendMail ;
	public unsafe void* pReadMail ;
	public unsafe void* pResolveName ;
	public unsafe void* pSendDocuments ;
	public unsafe void* pSaveMail ;
	public unsafe void* pAddress ;
	public unsafe void* pDetails ;
}

public delegate void _MAPIExit_delegate( params __Usual[] args ) ;
