/*
 * Declares callback delegate types for list view sorting, MDI client and combo box window
 * procedures, a struct holding a process id and an inline one-byte buffer, and a printer dialog's
 * control fields.
 */
using System.Runtime.InteropServices;
using VO;

internal delegate TResult ValueTransform<T, TResult>(T p0);

/// <summary>
/// Same signature as ListViewComparer.ListView_Compare.
/// </summary>
public unsafe delegate int ListView_Compare_delegate(int lParam1, int lParam2, int lHandle);

public unsafe delegate int MdiClientWinProc_delegate(void* hWnd, uint uMsg, uint wParam, int lParam);

[XSharp.Internal.VoStructAttribute(8, 4)]
public struct _SHAREDMEM
{
    public uint nProcID;

    public _SHAREDMEM.InfoBuffer abInfo;

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    public unsafe struct InfoBuffer { public byte FixedElementField; }
}

public unsafe delegate int cmbStandardSubclassProc_delegate(void* hWnd, uint wMsg, uint wParam, int lParam);

public partial class dlgPrinter_vo : dlgWindow
{
    protected FixedText oDCtxtPrinter;

    protected ListBox oDClstPrinter;

    protected PushButton oCCpshPrinter;

    protected PushButton oCCpshCancel;

    protected PushButton oCCpshOptions;
}
