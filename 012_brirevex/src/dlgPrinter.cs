/*
 * Lets the user pick a printer from a list box and writes it into the Windows Device entry. Three
 * parallel arrays hold printer names, drivers and devices for each list item, and _nPrinter
 * records which 1-based item was applied. A click in the printer list or pshPrinter applies the
 * highlighted item, while pshOptions only opens the setup dialog for it.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public partial class dlgPrinter : dlgPrinter_vo
{
    protected __Array _aPrinter;
    protected __Array _aDriver;
    protected __Array _aDevice;
    /// <summary>
    /// 1-based index of the applied entry; 0 means nothing applied yet, and the three properties
    /// then return an empty string.
    /// </summary>
    protected ushort _nPrinter;
    protected WinIniFile _oWinIni;

    // {++ ACCESS/ASSIGN Variables
    public virtual __Usual Device
    {
        get
        {
            if (_nPrinter != 0)
            {
                return _aDevice[_nPrinter - 1];
            }
            return "";
        }
    }

    public virtual __Usual Driver
    {
        get
        {
            if (_nPrinter != 0)
            {
                return _aDriver[_nPrinter - 1];
            }
            return "";
        }
    }

    public virtual __Usual Printer
    {
        get
        {
            if (_nPrinter != 0)
            {
                return _aPrinter[_nPrinter - 1];
            }
            return "";
        }
    }
    // -->

    // {++ METHOD ListBoxClick()
    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual ListBoxClick(params __Usual[] a)
    {
        __Usual oEvent = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;

        base.ListBoxClick(oEvent);

        // Only clicks in the printer list apply the selection at once.
        if ((__Symbol)IVarGet(__Usual.ToObject(oEvent), "nameSym") == SymbolNames._lstprinter)
        {
            pshPrinter();
        }

        return __Usual._NIL;
    }
    // -->

    // {++ method pshCancel()
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshCancel(params __Usual[] a)
    {
        // Closes the dialog with result 1 whether or not a printer was applied.
        EndDialog(1);
        return __Usual._NIL;
    }
    // -->

    // {++ method pshOptions()
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshOptions(params __Usual[] a)
    {
        ushort nID;

        nID = (ushort)oDClstPrinter.CurrentItemNo;

        // Builds the same printer,driver,device string that pshPrinter writes, but leaves
        // _nPrinter and the Windows entry unchanged.
        new PrintingDevice(_aPrinter[nID - 1] + "," + _aDriver[nID - 1] + "," + _aDevice[nID - 1]).SetUp();
        oDClstPrinter.SetFocus();
        oCCpshCancel.Caption = "&Schließen";

        return __Usual._NIL;
    }
    // -->

    // {++ METHOD pshPrinter()
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshPrinter(params __Usual[] a)
    {
        _nPrinter = (ushort)oDClstPrinter.CurrentItemNo;
        // Stores the entry under the Windows section, Device key, as printer, driver and device
        // joined by commas.
        _oWinIni.WriteString("Windows", "Device", _aPrinter[_nPrinter - 1] + "," + _aDriver[_nPrinter - 1] + "," + _aDevice[_nPrinter - 1]);
        oDCtxtPrinter.TextValue = _aPrinter[_nPrinter - 1] + " an " + _aDevice[_nPrinter - 1];
        // Relabels the cancel button once a choice has been applied.
        oCCpshCancel.Caption = "&Schließen";
        oCCpshCancel.SetFocus();

        return __Usual._NIL;
    }
    // -->
}
