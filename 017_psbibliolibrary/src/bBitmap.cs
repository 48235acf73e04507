/*
 * Replaces the stored GDI bitmap handle with the first argument, deleting any previous non-null
 * handle before overwriting it so it is not leaked, and returns true.
 */
using System;
using XSharp;
using XSharp.Internal;

public partial class bBitmap : VO.Bitmap
{
    [ClipperCallingConvention(new string[] { "hBitmap" })]
    public virtual unsafe __Usual SetHandle(params __Usual[] args)
    {
        __Usual newHandle = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        if ((IntPtr)hBitmap != IntPtr.Zero)
        {
            VOWin32APILibrary.Functions.DeleteObject(hBitmap);
        }
        hBitmap = (void*)newHandle;
        return true;
    }
}
