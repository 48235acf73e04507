/*
 * Provides a list view for the loan window that removes a row matching a column value and state
 * image, and intercepts key presses. Dispatch checks each keydown. Return in renewal mode renews
 * the selected medium through the owner, and Escape and Tab move focus to the owner's number
 * field. These three keys return 1 and skip the base dispatch. F9, F5 and Delete trigger their
 * actions but still fall through to base Dispatch. The code depends on the owner exposing
 * nLeihmodus, oControlPane and the methods it sends by name.
 */
using System.Windows.Forms;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static c.Functions;

public partial class livLeihverkehr : livStandard
{
    /// <summary>
    /// Win32 message and virtual-key codes, compared with the event's message and wParam.
    /// </summary>
    private const int WM_KEYDOWN = 0x0100;
    private const int VK_TAB = 0x09;
    private const int VK_RETURN = 0x0D;
    private const int VK_ESCAPE = 0x1B;
    private const int VK_DELETE = 0x2E;
    private const int VK_F5 = 0x74;
    private const int VK_F9 = 0x78;
    /// <summary>
    /// The owner's nLeihmodus value for which Return triggers a renewal.
    /// </summary>
    private const int LeihmodusVerlaengern = 4;

    [ClipperCallingConvention(new string[] { "symColumn", "cColumnValue", "nStateImageIndex" })]
    public virtual __Usual RemoveFID(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual symColumn = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cColumnValue = nArgs >= 2 ? args[1] : __Usual._NIL;
        __Usual nStateImageIndex = nArgs >= 3 ? args[2] : __Usual._NIL;
        // Walks the rows by zero-based index x - 1 and deletes only the first row whose column
        // text equals cColumnValue and whose state image index equals nStateImageIndex; if nothing
        // matches, the list is unchanged, and the break stops the loop once ItemCount has shrunk.
        for (int x = 1; x <= ItemCount; x++)
        {
            VO.ListViewItem oItem;
            oItem = (VO.ListViewItem)__Usual.ToObject(GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, x - 1));
            if (oItem.GetText(symColumn) == cColumnValue && oItem.StateImageIndex == nStateImageIndex)
            {
                DeleteItem(oItem.ItemIndex);
                break;
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
        object oEventObject = __Usual.ToObject(oEvent);
        // Return acts only when the owner's nLeihmodus is 4; in other modes it passes the later
        // checks and reaches base Dispatch.
        if (IVarGet(oEventObject, "message") == WM_KEYDOWN && IVarGet(oEventObject, "wParam") == VK_RETURN && IVarGet(__Usual.ToObject(Owner), "nLeihmodus") == LeihmodusVerlaengern)
        {
            __Usual oSelected = GetSelectedItem();
            if (__Usual.ToObject(oSelected) != null)
            {
                // Without a selection the renewal is skipped, but focus still returns to the list
                // and the key is consumed.
                Send(Owner, "VerlaengerungMedium", Send(oSelected, "GetText", LeihverkehrSymbols.LvcMNummer));
            }
            SetFocus();
            return 1;
        }
        else if (IVarGet(oEventObject, "message") == WM_KEYDOWN && IVarGet(oEventObject, "wParam") == VK_ESCAPE)
        {
            // Escape and Tab both send focus to the number field of the owner's control pane
            // instead of the default handling.
            Send(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "oControlPane")), "oDCsleBNummer"), "SetFocus");
            return 1;
        }
        else if (IVarGet(oEventObject, "message") == WM_KEYDOWN && IVarGet(oEventObject, "wParam") == VK_TAB)
        {
            Send(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "oControlPane")), "oDCsleBNummer"), "SetFocus");
            return 1;
        }
        else if (IVarGet(oEventObject, "message") == WM_KEYDOWN && IVarGet(oEventObject, "wParam") == VK_F9)
        {
            // F9 renews all media and refocuses the number field, but unlike the branches above it
            // does not return, so base Dispatch also sees the key.
            Send(Owner, "VerlaengerungAlleMedien");
            Send(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "oControlPane")), "oDCsleBNummer"), "SetFocus");
        }
        if (IVarGet(oEventObject, "message") == WM_KEYDOWN && IVarGet(oEventObject, "wParam") == VK_F5)
        {
            FehlerBox("F5");
        }
        if (IVarGet(oEventObject, "message") == WM_KEYDOWN && IVarGet(oEventObject, "wParam") == VK_DELETE)
        {
            // Delete sends vormerkungLoeschen to the owner, and the key still reaches base
            // Dispatch.
            Send(Owner, "vormerkungLoeschen");
        }
        return base.Dispatch(oEvent);
    }

    /// <summary>
    /// Matches and deletes the same way as RemoveFID; VormerkungLoeschen in the dialog calls this
    /// name on its list pane.
    /// </summary>
    [ClipperCallingConvention(new string[] { "symColumn", "cColumnValue", "nStateImageIndex" })]
    public virtual __Usual entferneItem(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual symColumn = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cColumnValue = nArgs >= 2 ? args[1] : __Usual._NIL;
        __Usual nStateImageIndex = nArgs >= 3 ? args[2] : __Usual._NIL;
        for (int x = 1; x <= ItemCount; x++)
        {
            VO.ListViewItem oItem;
            oItem = (VO.ListViewItem)__Usual.ToObject(GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, x - 1));
            if (oItem.GetText(symColumn) == cColumnValue && oItem.StateImageIndex == nStateImageIndex)
            {
                DeleteItem(oItem.ItemIndex);
                break;
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
    public livLeihverkehr(params __Usual[] args) : base(args)
    {
    }
}
