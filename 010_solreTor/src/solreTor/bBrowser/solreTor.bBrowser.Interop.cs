/*
 * Native interop support for the browser. It declares sequential-layout structs and pointer-based
 * delegate signatures that match Win32 window, drawing, theme and rich edit calls. It keeps
 * process-wide static slots for raw function addresses and init flags, shared by every caller in
 * the process. It has rich edit stream callbacks that find their bRTFDocument through a GCHandle
 * cookie and move a byte pointer stored on that document, so reads and writes resume where the
 * last chunk ended. An ASCII ordering table is built on first request and cached in
 * welveDor.Functions.fk. Generic delegate types let lambdas be wrapped as runtime codeblocks.
 */
using System;
using System.Runtime.InteropServices;

namespace solreTor.bBrowser
{
	/// <summary>
	/// Holds one raw pointer. The sequential layout with 4-byte packing lets the struct be passed
	/// to native memory, or read from it, without reshaping.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct __bEventHandlerList
	{
		public unsafe void* pPtr;
	}

	/// <summary>
	/// Window-procedure shape: window handle, message, wParam and lParam, with an int result.
	/// </summary>
	public unsafe delegate int __bEventHandlerProcDelegate(void* hWindow, uint iMessage, uint iWParam, int iLParam);

	/// <summary>
	/// Same signature as RtfDocumentMarshal.__bRTFDocumentSetValue: cookie, buffer, byte count and
	/// an out count of bytes moved. A delegate handed to native code must stay reachable for as
	/// long as native code may call it.
	/// </summary>
	public unsafe delegate uint __bRTFDocumentSetValue_delegate(uint dwCookie, byte* pbBuff, uint cb, uint* pcb);

	/// <summary>
	/// Four one-byte fields with no padding (Pack = 1), in the order AlphaBlend reads its blend
	/// function. bdcAlphaBlendFromBrush fills it with operation 0, flags 0, a constant source alpha
	/// and format 0.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct _winBlendFunction
	{
		public byte BlendOp;
		public byte BlendFlags;
		/// <summary>
		/// Opacity applied to the whole source, from 0 (invisible) to 255 (opaque).
		/// </summary>
		public byte SourceConstantAlpha;
		public byte AlphaFormat;
	}

	/// <summary>
	/// Options block passed by pointer to DrawThemeBackgroundExProc. dwSize carries the struct's
	/// size, dwFlags selects options and rcClip gives a clip rectangle.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct _winDTBGOPTS
	{
		public uint dwSize;
		public uint dwFlags;
		public VO._winRECT rcClip;
	}

	/// <summary>
	/// Flags and code page pair of the rich edit text-length request. It is internal, so only this
	/// assembly builds it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	internal struct _winGetTextLengthEx
	{
		public uint flags;
		public uint codepage;
	}

	/// <summary>
	/// Four edge widths in pixels. GetThemeMarginsProc writes them through a pointer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct _winMargins
	{
		public int cxLeftWidth;
		public int cxRightWidth;
		public int cyTopHeight;
		public int cyBottomHeight;
	}

	/// <summary>
	/// Flags and code page pair for setting rich edit text, with the same layout as
	/// _winGetTextLengthEx.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	internal struct _winSetTextEx
	{
		public uint flags;
		public uint codepage;
	}

	/// <summary>
	/// Inserter, mover, mover-info and resize-info handlers all share the window-procedure shape of
	/// __bEventHandlerProcDelegate.
	/// </summary>
	public unsafe delegate int bInserterEventHandlerProcDelegate(void* hWindow, uint iMessage, uint iWParam, int iLParam);

	public unsafe delegate int bMoverEventHandlerProcDelegate(void* hWindow, uint iMessage, uint iWParam, int iLParam);

	public unsafe delegate int bMoverInfoEventHandlerProcDelegate(void* hWindow, uint iMessage, uint iWParam, int iLParam);

	public unsafe delegate int bResizeInfoEventHandlerProcDelegate(void* hWindow, uint iMessage, uint iWParam, int iLParam);

	/// <summary>
	/// DrawState callback shape: device context, lData, wParam, width and height.
	/// bbmpDrawStateProcPtr hands out a pointer to a delegate of this type that wraps
	/// bbmpDrawState, which reads lData as a bitmap handle and wParam as the transparent colour.
	/// </summary>
	public unsafe delegate bool bbmpDrawStateProcDelegate(void* hDC, int iLData, uint iWParam, int iWidth, int iHeight);

	public unsafe delegate bool bicoDrawStateProcDelegate(void* hDC, int iLData, uint iWParam, int iWidth, int iHeight);
}

namespace welveDor
{
	public static unsafe partial class Functions
	{
		/// <summary>
		/// Native-call signatures written in raw pointers, with parameters named only by position.
		/// Their names pair with the pointer fields in DibApi and ThemeApi, such as
		/// GetBackgroundColor with __bpfDIBGetBackgroundColor.
		/// </summary>
		internal delegate bool GetBackgroundColorProc(void* p0, VO._WINRGBQUAD* p1);

		internal delegate void* GetBitsProc(void* p0);

		internal delegate void* GetHandleProc(void* p0);

		internal delegate void* GetInfoProc(void* p0);

		internal delegate bool GetUseGdiProc(void* p0);

		internal delegate bool HasBackgroundColorProc(void* p0);

		internal delegate void AnimationStepProc(void* p0, double p1, byte p2, double p3);

		internal delegate void InvertProc(void* p0);

		internal delegate bool IsTransparentProc(void* p0);

		internal delegate int CountGetter();

		internal delegate XSharp.__Psz LastErrorMsgProc();

		internal delegate void IntSetter(void* p0, int p1);

		internal delegate void MakeGrayscaleProc(void* p0);

		internal delegate bool PasteSubProc(void* p0, void* p1, int p2, int p3, uint p4);

		internal delegate void PointerIntAction(void* p0, int p1, int p2);

		internal delegate void PointerIntDoubleAction(void* p0, int p1, int p2, double p3);

		internal delegate void PointerIntDoubleUpdate(void* p0, int p1, int p2, double p3);

		internal delegate void PointerIntDoubleApply(void* p0, int p1, int p2, double p3);

		internal delegate void PointerDoubleUintAction(void* p0, double p1, uint p2);

		internal delegate void PointerDoubleUintApply(void* p0, double p1, uint p2);

		internal delegate void PointerTextSetter(void* p0, XSharp.__Psz p1);

		internal delegate void PointerTextApply(void* p0, XSharp.__Psz p1);

		internal delegate void PointerTextFlagsAction(void* p0, XSharp.__Psz p1, ushort p2, uint p3, uint p4);

		internal delegate void PointerTextRender(void* p0, XSharp.__Psz p1);

		internal delegate void PointerTextUpdate(void* p0, XSharp.__Psz p1);

		internal delegate void PointerUintIntAction(void* p0, uint p1, int p2);

		internal delegate bool PointerRgbQuadPredicate(void* p0, VO._WINRGBQUAD* p1);

		internal delegate void PointerVoidAction(void* p0);

		internal delegate void PointerBoolAction(void* p0, bool p1);

		internal delegate bool PointerBoolPredicate(void* p0, bool p1);

		internal delegate void PointerPairAction(void* p0, void* p1);

		internal delegate void PointerPairUpdate(void* p0, void* p1);

		internal delegate void BoolAction(bool p0);

		internal delegate void PointerPairRectAction(void* p0, void* p1, int p2, int p3);

		internal delegate void PointerPairRectApply(void* p0, void* p1, int p2, int p3);

		internal delegate void PointerPairTimedAction(void* p0, void* p1, uint p2, uint p3, double p4);

		internal delegate void PointerPairTimedApply(void* p0, void* p1, uint p2, uint p3, double p4);

		internal delegate void PointerRectAction(void* p0, void* p1, int p2, int p3, int p4, int p5);

		internal delegate void PointerRectApply(void* p0, void* p1, int p2, int p3, int p4, int p5);

		internal delegate void PointerRectPairAction(void* p0, void* p1, VO._winRECT* p2, VO._winRECT* p3);

		internal delegate void PointerRectPairApply(void* p0, void* p1, VO._winRECT* p2, VO._winRECT* p3);

		/// <summary>
		/// The longest drawing signature: two pointers, two rectangles by pointer, a flag, a colour
		/// quad by pointer and one more pointer.
		/// </summary>
		internal delegate void PointerRectPairPaint(void* p0, void* p1, VO._winRECT* p2, VO._winRECT* p3, bool p4, VO._WINRGBQUAD* p5, void* p6);

		internal delegate void PointerDispose(void* p0);

		internal delegate int DllVersionGetter(VO._winDLLVERSIONINFO* p0);

		internal delegate int CloseThemeDataProc(void* p0);

		internal delegate int DrawThemeBackgroundProc(void* p0, void* p1, int p2, int p3, VO._winRECT* p4, VO._winRECT* p5);

		internal delegate int DrawThemeEdgeProc(void* p0, void* p1, int p2, int p3, VO._winRECT* p4, uint p5, uint p6, VO._winRECT* p7);

		internal delegate int DrawThemeParentBackgroundProc(void* p0, void* p1, VO._winRECT* p2);

		internal delegate int EnableDialogTextureProc(void* p0, uint p1);

		internal delegate void ThemeAppPropertiesProc(uint p0);

		internal delegate int PointerUintOutProc(void* p0, int p1, int p2, int p3, uint* p4);

		internal delegate void* GetWindowThemeProc(void* p0);

		internal delegate void* OpenThemeDataProc(void* p0, void* p1);

		internal delegate void SetThemeAppPropertiesProc(uint p0);

		internal delegate int PointerTripleProc(void* p0, void* p1, void* p2);

		/// <summary>
		/// Uses the browser's own _winDTBGOPTS, so that struct's layout must stay as declared.
		/// </summary>
		internal delegate int DrawThemeBackgroundExProc(void* p0, void* p1, int p2, int p3, VO._winRECT* p4, solreTor.bBrowser._winDTBGOPTS* p5);

		internal delegate int GetThemeBackgroundContentRectProc(void* p0, void* p1, int p2, int p3, VO._winRECT* p4, VO._winRECT* p5);

		internal delegate int GetThemeBackgroundExtentProc(void* p0, void* p1, int p2, int p3, VO._winRECT* p4, VO._winRECT* p5);

		/// <summary>
		/// Writes its result into a solreTor.bBrowser._winMargins through the last pointer.
		/// </summary>
		internal delegate int GetThemeMarginsProc(void* p0, void* p1, int p2, int p3, int p4, VO._winRECT* p5, solreTor.bBrowser._winMargins* p6);

		internal delegate int GetThemeRectProc(void* p0, int p1, int p2, int p3, VO._winRECT* p4);

		internal delegate uint GetThemeSysColorProc(void* p0, int p1);

		internal delegate void* GetThemeSysColorBrushProc(void* p0, int p1);

		internal delegate int PointerIntOutProc(void* p0, void* p1, int p2, int p3, int p4, int* p5);

		internal delegate bool BoolGetter();
	}

	/// <summary>
	/// Rich edit stream callbacks. Each call recovers the bRTFDocument from the cookie, moves at
	/// most cb bytes between the native buffer and the document's __Stream pointer, and stores the
	/// advanced pointer back on the document so the next call continues from there.
	/// </summary>
	internal static class RtfDocumentMarshal
	{
		/// <summary>
		/// Copies an incoming chunk from pbBuff into the document's buffer and reports all cb bytes
		/// as taken.
		/// </summary>
		internal static unsafe uint __bRTFDocumentGetValue(uint dwCookie, byte* pbBuff, uint cb, uint* pcb)
		{
			solreTor.bBrowser.bRTFDocument rtfDoc;
			// The cookie is turned back into a GCHandle, so the document must be pinned in a live
			// handle while streaming runs.
			rtfDoc = (solreTor.bBrowser.bRTFDocument)GCHandle.FromIntPtr(new IntPtr((int)dwCookie)).Target;
			byte* pos = (byte*)rtfDoc.__Stream;
			// Destination first, then source: the bytes go from pbBuff into the document buffer at
			// the current position.
			XSharp.RT.Functions.MemCopy((IntPtr)pos, (IntPtr)pbBuff, cb);
			pos = pos + cb;
			// A terminator is written after every chunk, so the buffer always holds a terminated
			// string of everything received so far. It therefore needs room for cb + 1 bytes past
			// the old position.
			pos[0] = 0;
			*pcb = cb;
			// remember new position
			rtfDoc.__Stream = pos;
			// Zero tells the caller the chunk was handled and streaming may continue.
			return 0;
		}

		/// <summary>
		/// Hands out the next part of the document's terminated string, at most cb bytes per call.
		/// </summary>
		internal static unsafe uint __bRTFDocumentSetValue(uint dwCookie, byte* pbBuff, uint cb, uint* pcb)
		{
			solreTor.bBrowser.bRTFDocument rtfDoc;
			rtfDoc = (solreTor.bBrowser.bRTFDocument)GCHandle.FromIntPtr(new IntPtr((int)dwCookie)).Target;
			byte* pos = (byte*)rtfDoc.__Stream;
			// Counts the bytes still left before the terminator, measured from the current
			// position.
			uint l = XSharp.RT.Functions.PszLen(new XSharp.__Psz((IntPtr)pos));
			// Example: 10 bytes left with cb = 4096 copies 10 bytes and reports 10. On the next
			// call l is 0, so *pcb reports 0, which ends the transfer.
			uint cbReallyWritten = Math.Min(l, cb);
			XSharp.RT.Functions.MemCopy((IntPtr)pbBuff, (IntPtr)pos, cbReallyWritten);
			pos = pos + cbReallyWritten;
			*pcb = cbReallyWritten;
			// remember new position
			rtfDoc.__Stream = pos;
			// Returns 0 even when no bytes are left; the zero count alone signals the end.
			return 0;
		}
	}

	/// <summary>
	/// Process-wide statics for event-handler setup, an init value and an atom, shared by every
	/// browser instance.
	/// </summary>
	internal static class EventHandlerState
	{
		internal static int __biEventHandlerInit;
		internal static uint __batomEventHandlerList;
	}

	/// <summary>
	/// Static slots for raw native function addresses, one per DIB operation, plus __bhFabPaint.
	/// They are null until something assigns them, and they are shared process-wide.
	/// </summary>
	internal static unsafe class DibApi
	{
		internal static void* __bhFabPaint;
		internal static void* __bpfDIBAcquireMemStream;
		internal static void* __bpfDIBComposite;
		internal static void* __bpfDIBContrast;
		internal static void* __bpfDIBCreate;
		internal static void* __bpfDIBCreateCopy;
		internal static void* __bpfDIBCreateFromFile;
		internal static void* __bpfDIBCreateFromFileEx;
		internal static void* __bpfDIBCreateFromHBitmap;
		internal static void* __bpfDIBCreateFromHDib;
		internal static void* __bpfDIBCreateFromPTR;
		internal static void* __bpfDIBCreateMemStream;
		internal static void* __bpfDIBCrop;
		internal static void* __bpfDIBDelete;
		internal static void* __bpfDIBDeleteMemStream;
		internal static void* __bpfDIBFromClipboard;
		internal static void* __bpfDIBGetBackgroundColor;
		internal static void* __bpfDIBGetBits;
		internal static void* __bpfDIBGetHandle;
		internal static void* __bpfDIBGetInfo;
		internal static void* __bpfDIBGetUseGDI;
		internal static void* __bpfDIBHasBackgroundColor;
		internal static void* __bpfDIBIntensity;
		internal static void* __bpfDIBInvert;
		internal static void* __bpfDIBIsTransparent;
		internal static void* __bpfDIBLastError;
		internal static void* __bpfDIBLastErrorMsg;
		internal static void* __bpfDIBLightness;
		internal static void* __bpfDIBMakeGrayscale;
		internal static void* __bpfDIBPasteSub;
		internal static void* __bpfDIBResizeBilinear;
		internal static void* __bpfDIBResizeBox;
		internal static void* __bpfDIBResizeGaussian;
		internal static void* __bpfDIBResizeHamming;
		internal static void* __bpfDIBRotate;
		internal static void* __bpfDIBRotateDeg;
		internal static void* __bpfDIBSaveAs;
		internal static void* __bpfDIBSaveAsJPEG;
		internal static void* __bpfDIBSaveAsJPEGEx2;
		internal static void* __bpfDIBSaveAsPNG;
		internal static void* __bpfDIBSaveAsTIFF;
		internal static void* __bpfDIBSaveToMemStream;
		internal static void* __bpfDIBSetBackgroundColor;
		internal static void* __bpfDIBSetProgressControl;
		internal static void* __bpfDIBSetTransparent;
		internal static void* __bpfDIBSetUseGDI;
		internal static void* __bpfDIBShow;
		internal static void* __bpfDIBShowDC;
		internal static void* __bpfDIBShowErrors;
		internal static void* __bpfDIBShowEx;
		internal static void* __bpfDIBShowExDC;
		internal static void* __bpfDIBStretch;
		internal static void* __bpfDIBStretchDC;
		internal static void* __bpfDIBStretchDraw;
		internal static void* __bpfDIBStretchDrawDC;
		internal static void* __bpfDIBStretchEx;
		internal static void* __bpfDIBStretchExDC;
		internal static void* __bpfDIBStretchExDrawDCBackground;
		internal static void* __bpfDIBToClipboard;
	}

	/// <summary>
	/// Builds and caches an ordering of the 256 byte codes.
	/// </summary>
	internal static class AsciiTableHelpers
	{
		/// <summary>
		/// Returns the cached array. The first call fills welveDor.Functions.fk, and later calls
		/// return that same instance, so changes made by a caller are seen by every later caller.
		/// </summary>
		internal static XSharp.__Array _bGetASCIITable()
		{
			if (welveDor.Functions.fk is null)
			{
				// A new 256-element array whose elements start as NIL.
				welveDor.Functions.fk = XSharp.RT.Functions.ArrayCreate(256u);
				int asciiIndex = 0;
				// AEvalA stores each block result back into its element, and the captured counter
				// rises by one per element, so the array becomes 0, 1, …, 255.
				XSharp.RT.Functions.AEvalA(welveDor.Functions.fk, (XSharp.ICodeblock)new XSharp.CodeBlock(new Transformer<XSharp.__Usual, XSharp.__Usual>(x => asciiIndex++), " {|x| iASCII++}"));
				// Compares the codes as one-character strings through the runtime string
				// comparison, so the order follows its string rules and not the numeric code.
				// Returning true when x sorts at or before y is the ascending test ASort expects.
				XSharp.__Usual sortBlock = new ColumnSortBlock(new BinaryOperation<XSharp.__Usual, XSharp.__Usual, XSharp.__Usual>((x, y) => XSharp.RT.Functions.__StringCompare(XSharp.Core.Functions.Chr((uint)x), XSharp.Core.Functions.Chr((uint)y)) <= 0), " {|x,y| Chr(x)<=Chr(y)}");
				// Sorts the whole array in place. After this, element 0 holds the code whose
				// character sorts first.
				XSharp.RT.Functions.ASort(welveDor.Functions.fk, XSharp.__Usual._NIL, XSharp.__Usual._NIL, sortBlock);
			}
			return welveDor.Functions.fk;
		}
	}

	/// <summary>
	/// Static slots for raw theme function addresses, plus two process-wide state fields for theme
	/// setup.
	/// </summary>
	internal static unsafe class ThemeApi
	{
		internal static void* __bfpCloseThemeData;
		internal static void* __bfpDrawThemeBackground;
		internal static void* __bfpDrawThemeEdge;
		internal static void* __bfpDrawThemeParentBackground;
		internal static void* __bfpEnableThemeDialogTexture;
		internal static void* __bfpGetThemeColor;
		internal static void* __bfpGetWindowTheme;
		internal static void* __bfpOpenThemeData;
		internal static void* __bfpSetThemeAppProperties;
		internal static void* __bfpSetWindowTheme;
		internal static void* __bfpDrawThemeBackgroundEx;
		internal static void* __bfpGetThemeBackgroundContentRect;
		internal static void* __bfpGetThemeBackgroundExtent;
		internal static void* __bfpGetThemeMargins;
		internal static void* __bfpGetThemeSysColorBrush;
		internal static void* __bfpGetThemeSysColor;
		internal static void* __bfpGetThemeRect;
		internal static void* __bfpGetThemeMetric;
		internal static void* __bfpIsAppThemed;
		internal static int __biVSInit;
		internal static bool __blVSEnabled;
	}
}

/// <summary>
/// Generic delegate shapes for lambdas wrapped as codeblocks: Transformer backs the one-argument
/// fill block and BinaryOperation backs the two-argument sort block.
/// </summary>
internal delegate TResult Producer<TResult>();

internal delegate TResult Transformer<T1, TResult>(T1 p0);

internal delegate TResult BinaryOperation<T1, T2, TResult>(T1 p0, T2 p1);
