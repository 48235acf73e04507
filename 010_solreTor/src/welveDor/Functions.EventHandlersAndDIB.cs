namespace welveDor
{
    using System;
    using System.Runtime.InteropServices;
    using VO;
    using XSharp;
    using static VOWin32APILibrary.Functions;
    using static XSharp.RT.Functions;

    public static partial class Functions
    {
        public static void AutoInit() => __bVSAutoInit();

        internal static T DelegateFromPointer<T>(IntPtr p)
        {
            return (T)(object)Marshal.GetDelegateForFunctionPointer(p, typeof(T));
        }

        public static unsafe void* bInserterEventHandlerProcPtr(params __Usual[] h)
        {
            if (InserterHandlerProc == null)
            {
                InserterHandlerProc = new solreTor.bBrowser.bInserterEventHandlerProcDelegate(bInserterEventHandler);
            }
            return (void*)Marshal.GetFunctionPointerForDelegate(InserterHandlerProc);
        }

        public static unsafe int bInserterEventHandler(void* hWindow, uint iMessage, uint iWParam, int iLParam)
        {
            void** pPTR;
            _winPAINTSTRUCT cPaint;
            void* dc;
            _winRECT rect;

            pPTR = (void**)GetWindowLong(hWindow, GWL_USERDATA);

            if (iMessage == WM_PAINT)
            {
                BeginPaint(hWindow, &cPaint);
                dc = cPaint.hdc;
                GetClientRect(hWindow, &rect);
                FillRect(dc, &rect, *(pPTR + 1));
                EndPaint(hWindow, &cPaint);

                return 0;
            }

            return CallWindowProc(*pPTR, hWindow, iMessage, iWParam, iLParam);
        }

        public static unsafe void* bMoverEventHandlerProcPtr(params __Usual[] h)
        {
            if (MoverHandlerProc == null)
            {
                MoverHandlerProc = new solreTor.bBrowser.bMoverEventHandlerProcDelegate(bMoverEventHandler);
            }
            return (void*)Marshal.GetFunctionPointerForDelegate(MoverHandlerProc);
        }

        public static unsafe int bMoverEventHandler(void* hWindow, uint iMessage, uint iWParam, int iLParam)
        {
            void** pPTR;
            _winPAINTSTRUCT cPaint;
            void* dc;
            void* dcW;
            void* handle;
            _WINBITMAP bmpInfo;

            pPTR = (void**)GetWindowLong(hWindow, GWL_USERDATA);

            if (iMessage == WM_PAINT)
            {
                BeginPaint(hWindow, &cPaint);
                dc = cPaint.hdc;
                handle = *(pPTR + 1);

                dcW = CreateCompatibleDC(dc);
                SelectObject(dcW, handle);
                SetMapMode(dcW, GetMapMode(dc));

                GetObject(handle, sizeof(_WINBITMAP), (void*)&bmpInfo);
                BitBlt(dc, 0, 0, bmpInfo.bmWidth, bmpInfo.bmHeight, dcW, 0, 0, SRCCOPY);

                DeleteDC(dcW);
                EndPaint(hWindow, &cPaint);

                return 0;
            }

            return CallWindowProc(*pPTR, hWindow, iMessage, iWParam, iLParam);
        }

        public static unsafe void* bMoverInfoEventHandlerProcPtr(params __Usual[] h)
        {
            if (MoverInfoHandlerProc == null)
            {
                MoverInfoHandlerProc = new solreTor.bBrowser.bMoverInfoEventHandlerProcDelegate(bMoverInfoEventHandler);
            }
            return (void*)Marshal.GetFunctionPointerForDelegate(MoverInfoHandlerProc);
        }

        public static unsafe void* bResizeInfoEventHandlerProcPtr(params __Usual[] h)
        {
            if (ResizeInfoHandlerProc == null)
            {
                ResizeInfoHandlerProc = new solreTor.bBrowser.bResizeInfoEventHandlerProcDelegate(bResizeInfoEventHandler);
            }
            return (void*)Marshal.GetFunctionPointerForDelegate(ResizeInfoHandlerProc);
        }

        public static unsafe int bResizeInfoEventHandler(void* hWindow, uint iMessage, uint iWParam, int iLParam)
        {
            void** pPTR;
            _winPAINTSTRUCT cPaint;
            void* dc;
            _winRECT rect;
            _winRECT rect2;
            void* oldFont;
            uint hSize;
            IntPtr hTabCode;

            pPTR = (void**)GetWindowLong(hWindow, GWL_USERDATA);

            if (iMessage == WM_PAINT)
            {
                BeginPaint(hWindow, &cPaint);
                dc = cPaint.hdc;
                GetClientRect(hWindow, &rect);

                FillRect(dc, &rect, GetSysColorBrush(COLOR_WINDOW));
                CopyRect(&rect2, &rect);

                if (!Empty(*(pPTR + 1)))
                {
                    rect2.left += 2;

                    oldFont = SelectObject(dc, GetStockObject(WP_MAXBUTTON));

                    hSize = PszLen(new __Psz((IntPtr)(*(pPTR + 1))));
                    hTabCode = MemChr((IntPtr)(*(pPTR + 1)), (byte)10, hSize);
                    if (hTabCode == IntPtr.Zero)
                    {
                        DrawText(dc, new __Psz((IntPtr)(*(pPTR + 1))), (int)hSize, &rect2, DT_END_ELLIPSIS | DT_EXPANDTABS | DT_SINGLELINE | DT_VCENTER);
                    }
                    else
                    {
                        DrawText(dc, new __Psz((IntPtr)(*(pPTR + 1))), (int)hSize, &rect2, DT_END_ELLIPSIS | DT_EDITCONTROL | DT_EXPANDTABS | DT_WORDBREAK);
                    }
                    SelectObject(dc, oldFont);
                }

                EndPaint(hWindow, &cPaint);
                return 0;
            }

            return CallWindowProc(*pPTR, hWindow, iMessage, iWParam, iLParam);
        }

        /// <summary>
        /// The bDIBAcquireMemStream function returns the pointer to the allocated buffer and the number of bytes in the JPEG/PNG stream.
        /// </summary>
        /// <param name="pBuffer">Pointer to a variable that receives the address of the buffer containing the JPEG/PNG stream data. Can be NULL.</param>
        /// <param name="pSize">Pointer to a DWORD that receives the size of the JPEG/PNG stream data in bytes. Can be NULL.</param>
        public static unsafe void bDIBAcquireMemStream(void* pBuffer, uint* pSize)
        {
            if ((IntPtr)DibApi.__bpfDIBAcquireMemStream != IntPtr.Zero)
            {
                DelegateFromPointer<AcquireMemStreamProc>((IntPtr)DibApi.__bpfDIBAcquireMemStream)(pBuffer, pSize);
            }
        }

        /// <summary>
        /// The bDIBComposite function composite image using an alpha channel.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="UseFile">TRUE if the background has been stored as a file, FALSE if as a buffer in memory.</param>
        /// <param name="pRGB">Struct _WINRGBQUAD containing the blue, green and red intensities of the background to use when the image has not alpha channel.</param>
        /// <param name="pBackgroundImage">If UseFile is FALSE then pBackgroundImage must contain the pointer to a buffer containing the background image.
        /// If UseFile is TRUE then pBackgroundImage must contain the path to a file containing the background image.</param>
        public static unsafe void bDIBComposite(void* pWinBmp, bool UseFile, _WINRGBQUAD* pRGB, void* pBackgroundImage)
        {
            if ((IntPtr)DibApi.__bpfDIBComposite != IntPtr.Zero)
            {
                DelegateFromPointer<CompositeProc>((IntPtr)DibApi.__bpfDIBComposite)(pWinBmp, UseFile, pRGB, pBackgroundImage);
            }
        }

        /// <summary>
        /// This function applies a contrast correction to the image. Values greater than 1.0 increase contrast, values less than 1.0 decrease contrast.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="rContrast">The contrast, between 0 and 126.999</param>
        /// <param name="bOffset">The offset, between 0 and 255</param>
        public static unsafe void bDIBContrast(void* pWinBmp, double rContrast, byte bOffset)
        {
            if ((IntPtr)DibApi.__bpfDIBContrast != IntPtr.Zero)
            {
                DelegateFromPointer<ContrastProc>((IntPtr)DibApi.__bpfDIBContrast)(pWinBmp, rContrast, bOffset);
            }
        }

        /// <summary>
        /// bDIBCreate  creates an empty true color DIB handle (an array for bitmap data). This handle has to be destroyed by the user after usage.<br />
        /// Parameters are width, height and numbers of bits per pixel.<br />
        /// Following combinations are possible: <br />
        /// Bits per pixel	Colors<br />
        /// 1	2<br />
        /// 4	16<br />
        /// 8	256<br />
        /// 16 (24)	16 million (true color)<br />
        /// 32	true color with alpha channel
        /// </summary>
        /// <param name="Width">Width of the DIB (numbers of pixels)</param>
        /// <param name="Height">Height of the DIB (numbers of pixels)</param>
        /// <param name="BitsPerPixel">Bits per pixel.<br />
        /// <b><ascii style='aspect:4'><pre>
        /// Bits per pixel	Colors
        /// 1	2
        /// 4	16
        /// 8	256
        /// 16	16 million (true color)
        /// </pre></ascii></b></param>
        /// <param name="bAlphaChannel">TRUE if we want a 32-bit DIB with alpha channel</param>
        /// <returns>Handle of the empty DIB or NULL if the function was unsuccessful. Call bDIBLastError to get an error number.</returns>
        public static unsafe void* bDIBCreate(int Width = 16, int Height = 16, ushort BitsPerPixel = 8, bool bAlphaChannel = false)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBCreate != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<CreateBitmapProc>((IntPtr)DibApi.__bpfDIBCreate)(Width, Height, BitsPerPixel, bAlphaChannel);
            }

            return ReturnValue;
        }

        public static unsafe void* bDIBCreateCopy(void* pWinBmp, int BitPerPixel = 0)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBCreateCopy != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<CreateCopyProc>((IntPtr)DibApi.__bpfDIBCreateCopy)(pWinBmp, BitPerPixel);
            }
            return ReturnValue;
        }

        /// <summary>
        /// bDIBCreateFromFile loads an image from disk and creates a DIB from it. <br />
        /// If the underlying image has the same number of color planes (bit per pixel = 24 or 32), then the hDib will accept drawings with GDI calls (GDI32.DLL, e.g. BitBlt functions). Otherwise all drawings must be done with the appropriate bDIB functions.<br />
        /// </summary>
        /// <param name="pszFName">(Path and) FileName to load the image from. This can also be an internet url</param>
        /// <returns>Handle of the DIB or NULL if the function was unsuccessful. Call bDIBLastError to get an error number.</returns>
        public static unsafe void* bDIBCreateFromFile(__Psz pszFName)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBCreateFromFile != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<CreateFromFileProc>((IntPtr)DibApi.__bpfDIBCreateFromFile)(pszFName);
            }

            return ReturnValue;
        }

        public static unsafe void* bDIBCreateFromFileEx(__Psz pszFName, int nFlag)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBCreateFromFileEx != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<CreateFromFileExProc>((IntPtr)DibApi.__bpfDIBCreateFromFileEx)(pszFName, nFlag);
            }

            return ReturnValue;
        }

        /// <summary>
        /// bDIBCreateFromHBitmap  creates a DIB handle from a Windows bitmap handle that was previously generated by the functions LoadBitmap, CreateBitmap or CreateCompatibleBitmap. <br />
        /// If the underlying image has the same number of color planes (bit per pixel = 24 or 32), then the hDib will accept drawings with GDI calls (GDI32.DLL, e.g. BitBlt functions). Otherwise all drawings must be done with the appropriate bDIB functions.<br />
        /// </summary>
        /// <param name="hBitmap">Handle of the bitmap</param>
        /// <returns>Handle of the DIB or NULL if the function was unsuccessful. Call bDIBLastError to get an error number.</returns>
        public static unsafe void* bDIBCreateFromHBitmap(void* hBitmap)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBCreateFromHBitmap != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<CreateFromHBitmapProc>((IntPtr)DibApi.__bpfDIBCreateFromHBitmap)(hBitmap);
            }

            return ReturnValue;
        }

        /// <summary>
        /// bDIBCreateFromHDib  creates a DIB handle from a Windows DIB memory block (created by any previous DIB functions).<br />
        /// If the underlying image has the same number of color planes (bit per pixel = 24 or 32), then the hDib will accept drawings with GDI calls (GDI32.DLL, e.g. BitBlt functions). Otherwise all drawings must be done with the appropriate bDIB functions.<br />
        /// </summary>
        /// <param name="hDIB">Handle of a DIB memory block</param>
        /// <returns>Handle of the DIB or NULL if the function was unsuccessful. Call bDIBLastError to get an error number.</returns>
        public static unsafe void* bDIBCreateFromHDIB(void* hDIB)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBCreateFromHDib != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<CreateFromHDibProc>((IntPtr)DibApi.__bpfDIBCreateFromHDib)(hDIB);
            }

            return ReturnValue;
        }

        /// <summary>
        /// bDIBCreateFromPtr creates a DIB handle from a byte array that holds a JPEG/PNG image stream in memory (as created from bDIBSaveAs(JPG|PNG)ToMemStream functions.
        /// </summary>
        /// <param name="pbImage">Byte PTR to the memory buffer with the image data</param>
        /// <param name="nSize">Number of bytes in the image stream</param>
        /// <returns>Handle of the DIB or NULL if the function was unsuccessful. Call bDIBLastError to get an error number.</returns>
        public static unsafe void* bDIBCreateFromPTR(byte* pbImage, int nSize)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBCreateFromPTR != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<CreateFromPtrProc>((IntPtr)DibApi.__bpfDIBCreateFromPTR)(pbImage, nSize);
            }

            return ReturnValue;
        }

        // Load bitmaps from resource.
        public static unsafe void* bDIBCreateFromResource(void* hInst, __Psz pszRes)
        {
            void* hBitmap;
            void* ReturnValue = null;

            hBitmap = LoadBitmap(hInst, pszRes);

            if (bFabPaintInit())
            {
                ReturnValue = bDIBCreateFromHBitmap(hBitmap);
            }

            DeleteObject(hBitmap);
            return ReturnValue;
        }

        /// <summary>
        /// The bDIBCreateMemStream function initializes a memory stream to be used as destination by the bDIBSaveTo* functions.
        /// </summary>
        public static unsafe void bDIBCreateMemStream()
        {
            if ((IntPtr)DibApi.__bpfDIBCreateMemStream != IntPtr.Zero)
            {
                DelegateFromPointer<CreateMemStreamProc>((IntPtr)DibApi.__bpfDIBCreateMemStream)();
            }
        }

        public static unsafe void bDIBCrop(void* pWinBmp, int XMin, int XMax, int YMin, int YMax)
        {
            if ((IntPtr)DibApi.__bpfDIBCrop != IntPtr.Zero)
            {
                DelegateFromPointer<CropProc>((IntPtr)DibApi.__bpfDIBCrop)(pWinBmp, XMin, XMax, YMin, YMax);
            }
        }

        public static unsafe void bDIBDelete(void* pWinBmp)
        {
            if ((IntPtr)DibApi.__bpfDIBDelete != IntPtr.Zero)
            {
                DelegateFromPointer<DeleteProc>((IntPtr)DibApi.__bpfDIBDelete)(pWinBmp);
            }
        }

        /// <summary>
        /// The bDIBDeleteMemStream function releases all data from a previous used memory stream.
        /// </summary>
        public static unsafe void bDIBDeleteMemStream()
        {
            if ((IntPtr)DibApi.__bpfDIBDeleteMemStream != IntPtr.Zero)
            {
                DelegateFromPointer<DeleteMemStreamProc>((IntPtr)DibApi.__bpfDIBDeleteMemStream)();
            }
        }

        /// <summary>
        /// This function loads a bitmap image from the Windows Clipboard.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="dwFormat">CF_BITMAP or CF_DIB. If no format is given, CF_BITMAP is used.</param>
        public static unsafe bool bDIBFromClipboard(void* pWinBmp, uint dwFormat = 2)
        {
            bool ReturnValue = false;

            if ((IntPtr)DibApi.__bpfDIBFromClipboard != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<FromClipboardProc>((IntPtr)DibApi.__bpfDIBFromClipboard)(pWinBmp, dwFormat);
            }

            return ReturnValue;
        }

        public static unsafe bool bDIBGetBackgroundColor(void* pWinBmp, _WINRGBQUAD* pRGB)
        {
            bool ReturnValue = false;

            if ((IntPtr)DibApi.__bpfDIBGetBackgroundColor != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<GetBackgroundColorProc>((IntPtr)DibApi.__bpfDIBGetBackgroundColor)(pWinBmp, pRGB);
            }

            return ReturnValue;
        }

        /// <summary>
        /// bDIBGetBits <br />
        ///   returns the address of the bitmap bits of the specified DIB. The bits are stored in order from left to right, top to bottom.<br />
        ///   The user can write any value to those bits and the underlying DIB should be updated. The only exception is when the bit depth will reach a 24bit boundary, because of the byte alignment required by the functions bDIB. An error will occur in order to maintain the DIB’s integrity. <br />
        ///   Writing to this pointer directly, by passing all previous error checks provided by the bDIB library, is risky business and can lead to corruption of the “bits” if done incorrectly<br />
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <returns>Returns the memory PTR to bitmap bits of the specified DIB.</returns>
        public static unsafe void* bDIBGetBits(void* pWinBmp)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBGetBits != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<GetBitsProc>((IntPtr)DibApi.__bpfDIBGetBits)(pWinBmp);
            }

            return ReturnValue;
        }

        /// <summary>
        /// bDIBGetHandle returns the memory PTR to the underlying GlobalAlloc() memory block for the DIB.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <returns>Handle of the memory block of the specified bitmap</returns>
        public static unsafe void* bDIBGetHandle(void* pWinBmp)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBGetHandle != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<GetHandleProc>((IntPtr)DibApi.__bpfDIBGetHandle)(pWinBmp);
            }

            return ReturnValue;
        }

        public static unsafe _WINBITMAPINFO* bDIBGetInfo(void* pWinBmp)
        {
            void* ReturnValue = null;

            if ((IntPtr)DibApi.__bpfDIBGetInfo != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<GetInfoProc>((IntPtr)DibApi.__bpfDIBGetInfo)(pWinBmp);
            }

            return (_WINBITMAPINFO*)ReturnValue;
        }

        public static unsafe bool bDIBGetUseGDI(void* pWinBmp)
        {
            bool ReturnValue = false;

            if ((IntPtr)DibApi.__bpfDIBGetUseGDI != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<GetUseGdiProc>((IntPtr)DibApi.__bpfDIBGetUseGDI)(pWinBmp);
            }

            return ReturnValue;
        }

        /// <summary>
        /// The bDIBHasBackgroundColor function checks if a background color was previously stored.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        public static unsafe bool bDIBHasBackgroundColor(void* pWinBmp)
        {
            bool ReturnValue = false;

            if ((IntPtr)DibApi.__bpfDIBHasBackgroundColor != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<HasBackgroundColorProc>((IntPtr)DibApi.__bpfDIBHasBackgroundColor)(pWinBmp);
            }

            return ReturnValue;
        }

        /// <summary>
        /// This function applies the intensity correction
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="rIntensity">Value to be added to each pixel. The value is >=0. If rExponent is 1, this could be negative.</param>
        /// <param name="bOffset">If the sum is less than bOffset or greater than bOffset+255 then no correction is made. Value must be between 0 and 255.</param>
        /// <param name="rExponent">Negative correction is less than 1.0, positive is rExponent greater than 1.0.</param>
        public static unsafe void bDIBIntensity(void* pWinBmp, double rIntensity, byte bOffset, double rExponent)
        {
            if ((IntPtr)DibApi.__bpfDIBIntensity != IntPtr.Zero)
            {
                DelegateFromPointer<AnimationStepProc>((IntPtr)DibApi.__bpfDIBIntensity)(pWinBmp, rIntensity, bOffset, rExponent);
            }
        }

        public static unsafe void bDIBInvert(void* pWinBmp)
        {
            if ((IntPtr)DibApi.__bpfDIBInvert != IntPtr.Zero)
            {
                DelegateFromPointer<InvertProc>((IntPtr)DibApi.__bpfDIBInvert)(pWinBmp);
            }
        }

        /// <summary>
        /// The bDIBIsTransparent function checks if a transparent color was speficied
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        public static unsafe bool bDIBIsTransparent(void* pWinBmp)
        {
            bool ReturnValue = false;

            if ((IntPtr)DibApi.__bpfDIBIsTransparent != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<IsTransparentProc>((IntPtr)DibApi.__bpfDIBIsTransparent)(pWinBmp);
            }

            return ReturnValue;
        }

        public static unsafe int bDIBLastError()
        {
            int ReturnValue = 0;

            if ((IntPtr)DibApi.__bpfDIBLastError != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<CountGetter>((IntPtr)DibApi.__bpfDIBLastError)();
            }

            return ReturnValue;
        }

        /// <summary>
        /// The bDIBLastErrorMsg function returns a pointer to a string with more descripive error information from the last bDIB function.
        /// </summary>
        public static unsafe __Psz bDIBLastErrorMsg()
        {
            __Psz ReturnValue = default(__Psz);

            if ((IntPtr)DibApi.__bpfDIBLastErrorMsg != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<LastErrorMsgProc>((IntPtr)DibApi.__bpfDIBLastErrorMsg)();
            }

            return ReturnValue;
        }

        /// <summary>
        /// The bDIBLightness function applies an additional/subtractive ambient light correction to the image.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="iLightness">Value to be added to each pixel. Can be negative.</param>
        public static unsafe void bDIBLightness(void* pWinBmp, int iLightness)
        {
            if ((IntPtr)DibApi.__bpfDIBLightness != IntPtr.Zero)
            {
                DelegateFromPointer<IntSetter>((IntPtr)DibApi.__bpfDIBLightness)(pWinBmp, iLightness);
            }
        }

        /// <summary>
        /// The bDIBMakeGrayscale function converts a color image to a grayscale image
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        public static unsafe void bDIBMakeGrayscale(void* pWinBmp)
        {
            if ((IntPtr)DibApi.__bpfDIBMakeGrayscale != IntPtr.Zero)
            {
                DelegateFromPointer<MakeGrayscaleProc>((IntPtr)DibApi.__bpfDIBMakeGrayscale)(pWinBmp);
            }
        }

        /// <summary>
        /// The bDIBPasteSub function copy a portion of one image into another image at a specific offset. For example you can copy a small image of 200x300 inside a larger image of 600x600 by specifying left=100, top=200.
        /// </summary>
        /// <param name="pImg">The destination image (the outer one).</param>
        /// <param name="pSub">The source image (the inner one)</param>
        /// <param name="left">Left offset</param>
        /// <param name="top">Top offset</param>
        /// <param name="alpha">Transparency of the inner image, 0..255 (opaque)</param>
        public static unsafe bool bDIBPasteSub(void* pImg, void* pSub, int left, int top, uint alpha)
        {
            bool ReturnValue = false;

            if ((IntPtr)DibApi.__bpfDIBPasteSub != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<PasteSubProc>((IntPtr)DibApi.__bpfDIBPasteSub)(pImg, pSub, left, top, alpha);
            }

            return ReturnValue;
        }

        /// <summary>
        /// The bDIBResizeBilinear function resizes image to new dimensions (usually smaller) with Bilinear interpolation.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="NewXSize">Width of the resized image</param>
        /// <param name="NewYSize">Height of the resized image</param>
        public static unsafe void bDIBResizeBilinear(void* pWinBmp, int NewXSize, int NewYSize)
        {
            if ((IntPtr)DibApi.__bpfDIBResizeBilinear != IntPtr.Zero)
            {
                DelegateFromPointer<PointerIntAction>((IntPtr)DibApi.__bpfDIBResizeBilinear)(pWinBmp, NewXSize, NewYSize);
            }
        }

        /// <summary>
        /// The bDIBResizeBox function resizes image to new dimensions (usually smaller) with Box interpolation.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="NewXSize">Width of the resized image</param>
        /// <param name="NewYSize">Height of the resized image</param>
        /// <param name="NewRadius">radius can be between 0.1 and 10.</param>
        public static unsafe void bDIBResizeBox(void* pWinBmp, int NewXSize, int NewYSize, double NewRadius)
        {
            if ((IntPtr)DibApi.__bpfDIBResizeBox != IntPtr.Zero)
            {
                DelegateFromPointer<PointerIntDoubleAction>((IntPtr)DibApi.__bpfDIBResizeBox)(pWinBmp, NewXSize, NewYSize, NewRadius);
            }
        }

        /// <summary>
        /// The bDIBResizeGaussian function resizes image to new dimensions (usually smaller) with Gaussian interpolation.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="NewXSize">Width of the resized image</param>
        /// <param name="NewYSize">Height of the resized image</param>
        /// <param name="NewRadius">radius can be between 0.1 and 10.</param>
        public static unsafe void bDIBResizeGaussian(void* pWinBmp, int NewXSize, int NewYSize, double NewRadius)
        {
            if ((IntPtr)DibApi.__bpfDIBResizeGaussian != IntPtr.Zero)
            {
                DelegateFromPointer<PointerIntDoubleUpdate>((IntPtr)DibApi.__bpfDIBResizeGaussian)(pWinBmp, NewXSize, NewYSize, NewRadius);
            }
        }

        public static unsafe void bDIBResizeHamming(void* pWinBmp, int NewXSize, int NewYSize, double NewRadius)
        {
            if ((IntPtr)DibApi.__bpfDIBResizeHamming != IntPtr.Zero)
            {
                DelegateFromPointer<PointerIntDoubleApply>((IntPtr)DibApi.__bpfDIBResizeHamming)(pWinBmp, NewXSize, NewYSize, NewRadius);
            }
        }

        /// <summary>
        /// The bDIBRotate function performs a transformation that rotates a image about the origin by the angle (counter clockwise) using the pivot given by the color image[0][0], i.e. the pixel at top left corner plays the role of the pivot.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="angle">angle of rotation as decimal degree. Normally an angle between -90° and 90° is used.</param>
        /// <param name="color">Color to be used inside the new rectangle.</param>
        public static unsafe void bDIBRotate(void* pWinBmp, double angle, uint color)
        {
            if ((IntPtr)DibApi.__bpfDIBRotate != IntPtr.Zero)
            {
                DelegateFromPointer<PointerDoubleUintAction>((IntPtr)DibApi.__bpfDIBRotate)(pWinBmp, angle, color);
            }
        }

        public static unsafe void bDIBRotateDeg(void* pWinBmp, double angle, uint color)
        {
            if ((IntPtr)DibApi.__bpfDIBRotateDeg != IntPtr.Zero)
            {
                DelegateFromPointer<PointerDoubleUintApply>((IntPtr)DibApi.__bpfDIBRotateDeg)(pWinBmp, angle, color);
            }
        }

        /// <summary>
        /// bDIBSaveAs  writes the contents of a DIB handle out to file (BMP-Format). Saving 16/24/32 bit images into files may take some time while each pixel has to be analyzed.
        /// </summary>
        /// <param name="pWinBmp">Handle of a DIB.</param>
        /// <param name="pszFName">FileName to save the image to.</param>
        public static unsafe void bDIBSaveAs(void* pWinBmp, __Psz pszFName)
        {
            if ((IntPtr)DibApi.__bpfDIBSaveAs != IntPtr.Zero)
            {
                DelegateFromPointer<PointerTextSetter>((IntPtr)DibApi.__bpfDIBSaveAs)(pWinBmp, pszFName);
            }
        }

        public static unsafe void bDIBSaveAsJPEG(void* pWinBmp, __Psz pszFName)
        {
            if ((IntPtr)DibApi.__bpfDIBSaveAsJPEG != IntPtr.Zero)
            {
                DelegateFromPointer<PointerTextApply>((IntPtr)DibApi.__bpfDIBSaveAsJPEG)(pWinBmp, pszFName);
            }
        }

        /// <summary>
        /// The bDIBSaveAsJPEGEx2 function saves the abstracted DIB as JPEG compressed image file displaying custom progress messages.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap.</param>
        /// <param name="pszFName">Destination file name</param>
        /// <param name="wQuality">Quality of the JPG image. Default=75</param>
        /// <param name="uiX">Opacity on Left side. This is used to paint imaginary opacity on the DIB on Left side of the screen</param>
        /// <param name="uiY">Opacity on Bottom side. This is used to paint imaginary opacity on the DIB on Bottom side of the screen</param>
        public static unsafe void bDIBSaveAsJPEGEx2(void* pWinBmp, __Psz pszFName, ushort wQuality, uint uiX, uint uiY)
        {
            if ((IntPtr)DibApi.__bpfDIBSaveAsJPEGEx2 != IntPtr.Zero)
            {
                DelegateFromPointer<PointerTextFlagsAction>((IntPtr)DibApi.__bpfDIBSaveAsJPEGEx2)(pWinBmp, pszFName, wQuality, uiX, uiY);
            }
        }

        public static unsafe void bDIBSaveAsPNG(void* pWinBmp, __Psz pszFName)
        {
            if ((IntPtr)DibApi.__bpfDIBSaveAsPNG != IntPtr.Zero)
            {
                DelegateFromPointer<PointerTextRender>((IntPtr)DibApi.__bpfDIBSaveAsPNG)(pWinBmp, pszFName);
            }
        }

        /// <summary>
        /// bDIBSaveAsTIFF saves a bitmap handle to a TIF file (TIFF Version 6.0).
        /// <br /><br />
        /// Remarks:<br />
        /// - Image must have 24 or 32 bit per pixel (bDIBResize can be used to get a 16 bit DIB to a 24 bit DIB). <br />
        /// - Some TIF file readers have problems reading TIF images which contain an alpha channel; this is rare and the file still viewable in Adobe Photoshop (CS2). If the reader does not see the alpha it will use the image RGB data directly.<br />
        /// - The image is not compressed. If destination must fit to memory blocks (e.g. scanner driver to TWAIN) then image data must be DWORD aligned (3/4 bytes per pixel) or a buffer overlap occur. <br />
        /// - The DPI resolution is always 72 dpi (LOWORD(72L &lt;&lt; 16)).<br />
        /// </summary>
        /// <param name="pWinBmp">Handle of a DIB.</param>
        /// <param name="pszFName">FileName to save the image to.</param>
        public static unsafe void bDIBSaveAsTIFF(void* pWinBmp, __Psz pszFName)
        {
            if ((IntPtr)DibApi.__bpfDIBSaveAsTIFF != IntPtr.Zero)
            {
                DelegateFromPointer<PointerTextUpdate>((IntPtr)DibApi.__bpfDIBSaveAsTIFF)(pWinBmp, pszFName);
            }
        }

        /// <summary>
        /// The bDIBSaveToMemStream function saves the bitmap to a memory stream.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="ImageFormat">The desired image format. 1=BMP, 2=JPEG, 5=PNG</param>
        /// <param name="Flags">Special compression flags. 1=transparent PNG</param>
        public static unsafe void bDIBSaveToMemStream(void* pWinBmp, uint ImageFormat, int Flags)
        {
            if ((IntPtr)DibApi.__bpfDIBSaveToMemStream != IntPtr.Zero)
            {
                DelegateFromPointer<PointerUintIntAction>((IntPtr)DibApi.__bpfDIBSaveToMemStream)(pWinBmp, ImageFormat, Flags);
            }
        }

        public static unsafe bool bDIBSetBackgroundColor(void* pWinBmp, _WINRGBQUAD* pRGB)
        {
            bool ReturnValue = false;

            if ((IntPtr)DibApi.__bpfDIBSetBackgroundColor != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<PointerRgbQuadPredicate>((IntPtr)DibApi.__bpfDIBSetBackgroundColor)(pWinBmp, pRGB);
            }

            return ReturnValue;
        }

        // store the PTR handle of the calling control
        // so that the bDIB functions can send progress
        // messages to the control
        public static unsafe void bDIBSetProgressControl(void* hCtrl)
        {
            if ((IntPtr)DibApi.__bpfDIBSetProgressControl != IntPtr.Zero)
            {
                DelegateFromPointer<PointerVoidAction>((IntPtr)DibApi.__bpfDIBSetProgressControl)(hCtrl);
            }
        }

        /// <param name="pImg">Handle of a bitmap</param>
        /// <param name="enable">TRUE or FALSE</param>
        public static unsafe void bDIBSetTransparent(void* pImg, bool enable)
        {
            if ((IntPtr)DibApi.__bpfDIBSetTransparent != IntPtr.Zero)
            {
                DelegateFromPointer<PointerBoolAction>((IntPtr)DibApi.__bpfDIBSetTransparent)(pImg, enable);
            }
        }

        /// <summary>
        /// Determines if GDI functions are used for drawing instead of bDIB functions.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        /// <param name="lUseGDI">TRUE/FALSE, if GDI functions are used for drawing instead of bDIB functions</param>
        public static unsafe bool bDIBSetUseGDI(void* pWinBmp, bool lUseGDI)
        {
            bool ReturnValue = false;

            if ((IntPtr)DibApi.__bpfDIBSetUseGDI != IntPtr.Zero)
            {
                ReturnValue = DelegateFromPointer<PointerBoolPredicate>((IntPtr)DibApi.__bpfDIBSetUseGDI)(pWinBmp, lUseGDI);
            }

            return ReturnValue;
        }

        public static unsafe void bDIBShow(void* pWinBmp, void* hWnd)
        {
            if ((IntPtr)DibApi.__bpfDIBShow != IntPtr.Zero)
            {
                DelegateFromPointer<PointerPairAction>((IntPtr)DibApi.__bpfDIBShow)(pWinBmp, hWnd);
            }
        }

        /// <summary>
        /// bDIBShowDC displays the contents of the specified DIB handle to the current DC. 
        /// </summary>
        /// <param name="pWinBmp">Handle of a DIB</param>
        /// <param name="hDC">Window DC of current window or printer DC</param>
        public static unsafe void bDIBShowDC(void* pWinBmp, void* hDC)
        {
            if ((IntPtr)DibApi.__bpfDIBShowDC != IntPtr.Zero)
            {
                DelegateFromPointer<PointerPairUpdate>((IntPtr)DibApi.__bpfDIBShowDC)(pWinBmp, hDC);
            }
        }

        /// <summary>
        /// bDIBShowErrors  controls whether the bDIB library should display standard Error and Warning dialogs. It is on by default.
        /// </summary>
        /// <param name="lShow">TRUE if errors and warnings should be displayed.</param>
        public static unsafe void bDIBShowErrors(bool lShow)
        {
            if ((IntPtr)DibApi.__bpfDIBShowErrors != IntPtr.Zero)
            {
                DelegateFromPointer<BoolAction>((IntPtr)DibApi.__bpfDIBShowErrors)(lShow);
            }
        }

        /// <summary>
        /// bDIBShowEx  displays the contents of the specified DIB handle (Display at x/y with native image width and height). 
        /// </summary>
        /// <param name="pWinBmp">Handle of a DIB</param>
        /// <param name="hWnd">Window PTR of the current window</param>
        /// <param name="XPos">X Screen position</param>
        /// <param name="YPos">Y Screen position</param>
        public static unsafe void bDIBShowEx(void* pWinBmp, void* hWnd, int XPos, int YPos)
        {
            if ((IntPtr)DibApi.__bpfDIBShowEx != IntPtr.Zero)
            {
                DelegateFromPointer<PointerPairRectAction>((IntPtr)DibApi.__bpfDIBShowEx)(pWinBmp, hWnd, XPos, YPos);
            }
        }

        /// <summary>
        /// bDIBShowExDC  displays the contents of the specified DIB handle (Display at x/y with native image width and height) to the current DC. 
        /// </summary>
        /// <param name="pWinBmp">Handle of a DIB</param>
        /// <param name="hDC">DC to be used</param>
        /// <param name="XPos">X Screen position</param>
        /// <param name="YPos">Y Screen position</param>
        public static unsafe void bDIBShowExDC(void* pWinBmp, void* hDC, int XPos, int YPos)
        {
            if ((IntPtr)DibApi.__bpfDIBShowExDC != IntPtr.Zero)
            {
                DelegateFromPointer<PointerPairRectApply>((IntPtr)DibApi.__bpfDIBShowExDC)(pWinBmp, hDC, XPos, YPos);
            }
        }

        /// <summary>
        /// bDIBShowFitToWindow displays the DIB <br />
        /// 1) with full size (stretches/shrinks the bitmap) or<br />
        /// 2) with Height->Window Height<br />
        /// 3) with Width->Window Width.<br />
        /// </summary>
        /// <param name="pBmp">Handle of a DIB</param>
        /// <param name="hWnd">Window PTR of the current window</param>
        public static unsafe void bDIBShowFitToWindow(void* pBmp, void* hWnd)
        {
            _winRECT cRect;
            double r8Fit;
            int rectheight, rectwidth;
            double rscalex, rscaley;
            _WINBITMAPINFO* h8Ptr;
            GetClientRect(hWnd, &cRect);
            rectwidth = cRect.right - cRect.left + 1;
            rectheight = cRect.bottom - cRect.top + 1;
            h8Ptr = (_WINBITMAPINFO*)VOGUIClasses.Functions.DIBGetInfo(pBmp);
            r8Fit = 1;

            if (h8Ptr->bmiHeader.biWidth > rectwidth || h8Ptr->bmiHeader.biHeight > rectheight) // larger image
            {
                rscalex = (1.0 * h8Ptr->bmiHeader.biWidth) / rectwidth;
                rscaley = (1.0 * h8Ptr->bmiHeader.biHeight) / rectheight;
                r8Fit = 1.0 / Math.Max(rscalex, rscaley);
            }

            rectwidth = (int)(r8Fit * h8Ptr->bmiHeader.biWidth);
            rectheight = (int)(r8Fit * h8Ptr->bmiHeader.biHeight);

            if (bFabPaintInit())
            {
                bDIBStretchDraw(pBmp, hWnd, 0, 0, rectwidth, rectheight);
            }
        }

        /// <summary>
        /// bDIBShowFitToWindowInDC displays the DIB <br />
        /// 1) with full size (stretches/shrinks the bitmap) or<br />
        /// 2) with Height->Window Height<br />
        /// 3) with Width->Window Width.<br />
        /// </summary>
        /// <param name="pBmp">Handle of a DIB</param>
        /// <param name="hWnd">Window PTR of the current window</param>
        /// <param name="hDC">DC to be used</param>
        public static unsafe void bDIBShowFitToWindowInDC(void* pBmp, void* hWnd, void* hDC)
        {
            _winRECT cRect;
            double r8Fit;
            int rectheight, rectwidth;
            double rscalex, rscaley;
            _WINBITMAPINFO* h8Ptr;
            GetClientRect(hWnd, &cRect);
            rectwidth = cRect.right - cRect.left + 1;
            rectheight = cRect.bottom - cRect.top + 1;
            h8Ptr = bDIBGetInfo(pBmp);
            r8Fit = 1;

            if (h8Ptr->bmiHeader.biWidth > rectwidth || h8Ptr->bmiHeader.biHeight > rectheight) // larger image
            {
                rscalex = (1.0 * h8Ptr->bmiHeader.biWidth) / rectwidth;
                rscaley = (1.0 * h8Ptr->bmiHeader.biHeight) / rectheight;
                r8Fit = 1.0 / Math.Max(rscalex, rscaley);
            }

            rectwidth = (int)(r8Fit * h8Ptr->bmiHeader.biWidth);
            rectheight = (int)(r8Fit * h8Ptr->bmiHeader.biHeight);

            bDIBStretchDrawDC(pBmp, hDC, 0, 0, rectwidth, rectheight);
        }

        /// <summary>
        /// bDIBStretch stretchblts into the destination window.
        /// </summary>
        /// <param name="pWinBmp">Handle of the DIB.</param>
        /// <param name="hWnd">The window handle.</param>
        /// <param name="dwWidth">Width</param>
        /// <param name="dwHeight">Height</param>
        /// <param name="r8Factor">stretch factor - could be 0.5 = shrink to half-size, 1.5 = stretch 50%.</param>
        public static unsafe void bDIBStretch(void* pWinBmp, void* hWnd, uint dwWidth, uint dwHeight, double r8Factor)
        {
            if ((IntPtr)DibApi.__bpfDIBStretch != IntPtr.Zero)
            {
                DelegateFromPointer<PointerPairTimedAction>((IntPtr)DibApi.__bpfDIBStretch)(pWinBmp, hWnd, dwWidth, dwHeight, r8Factor);
            }
        }

        /// <summary>
        /// bDIBStretchDC stretchblts into the destination dc
        /// </summary>
        public static unsafe void bDIBStretchDC(void* pWinBmp, void* hDC, uint dwWidth, uint dwHeight, double r8Factor)
        {
            if ((IntPtr)DibApi.__bpfDIBStretchDC != IntPtr.Zero)
            {
                DelegateFromPointer<PointerPairTimedApply>((IntPtr)DibApi.__bpfDIBStretchDC)(pWinBmp, hDC, dwWidth, dwHeight, r8Factor);
            }
        }

        /// <summary>
        /// The bDIBStretchDraw function draws a portion of a DIB into the client client area.
        /// </summary>
        /// <param name="pWinBmp">Handle of the DIB.</param>
        /// <param name="hWnd">The window handle.</param>
        /// <param name="x">The X position.</param>
        /// <param name="y">The Y position.</param>
        /// <param name="w">The width.</param>
        /// <param name="h">The height.</param>
        public static unsafe void bDIBStretchDraw(void* pWinBmp, void* hWnd, int x, int y, int w, int h)
        {
            if ((IntPtr)DibApi.__bpfDIBStretchDraw != IntPtr.Zero)
            {
                DelegateFromPointer<PointerRectAction>((IntPtr)DibApi.__bpfDIBStretchDraw)(pWinBmp, hWnd, x, y, w, h);
            }
        }

        public static unsafe void bDIBStretchDrawDC(void* pWinBmp, void* hDC, int x, int y, int w, int h)
        {
            if ((IntPtr)DibApi.__bpfDIBStretchDrawDC != IntPtr.Zero)
            {
                DelegateFromPointer<PointerRectApply>((IntPtr)DibApi.__bpfDIBStretchDrawDC)(pWinBmp, hDC, x, y, w, h);
            }
        }

        /// <summary>
        /// bDIBStretchEx stretchblts into the destination window with full parameter control.
        /// </summary>
        /// <param name="pWinBmp">Handle of the DIB.</param>
        /// <param name="hWnd">The destination window PTR.</param>
        /// <param name="pRectDest">Destination rectangle.</param>
        /// <param name="pRectSrc">Source rectangle.</param>
        public static unsafe void bDIBStretchEx(void* pWinBmp, void* hWnd, _winRECT* pRectDest, _winRECT* pRectSrc)
        {
            if ((IntPtr)DibApi.__bpfDIBStretchEx != IntPtr.Zero)
            {
                DelegateFromPointer<PointerRectPairAction>((IntPtr)DibApi.__bpfDIBStretchEx)(pWinBmp, hWnd, pRectDest, pRectSrc);
            }
        }

        /// <summary>
        /// bDIBStretchExDC stretchblts into the destination DC with full parameter control.
        /// </summary>
        /// <param name="pWinBmp">Handle of the DIB.</param>
        /// <param name="hDC">The destination DC.</param>
        /// <param name="pRectDest">Destination rectangle.</param>
        /// <param name="pRectSrc">Source rectangle.</param>
        public static unsafe void bDIBStretchExDC(void* pWinBmp, void* hDC, _winRECT* pRectDest, _winRECT* pRectSrc)
        {
            if ((IntPtr)DibApi.__bpfDIBStretchExDC != IntPtr.Zero)
            {
                DelegateFromPointer<PointerRectPairApply>((IntPtr)DibApi.__bpfDIBStretchExDC)(pWinBmp, hDC, pRectDest, pRectSrc);
            }
        }

        public static unsafe void bDIBStretchExDrawDCBackground(void* pWinBmp, void* hDC, _winRECT* pRectDest, _winRECT* pRectSrc, bool UseFile, _WINRGBQUAD* pRGB, void* pBackgroundImage)
        {
            if ((IntPtr)DibApi.__bpfDIBStretchExDrawDCBackground != IntPtr.Zero)
            {
                DelegateFromPointer<PointerRectPairPaint>((IntPtr)DibApi.__bpfDIBStretchExDrawDCBackground)(pWinBmp, hDC, pRectDest, pRectSrc, UseFile, pRGB, pBackgroundImage);
            }
        }

        /// <summary>
        /// The bDIBToClipboard function copies a image to to the Windows Clipboard.
        /// </summary>
        /// <param name="pWinBmp">Handle of a bitmap</param>
        public static unsafe void bDIBToClipboard(void* pWinBmp)
        {
            if ((IntPtr)DibApi.__bpfDIBToClipboard != IntPtr.Zero)
            {
                DelegateFromPointer<PointerDispose>((IntPtr)DibApi.__bpfDIBToClipboard)(pWinBmp);
            }
        }
    }
}
