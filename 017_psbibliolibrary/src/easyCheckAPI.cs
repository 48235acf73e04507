/*
 * Wraps the EASYCHECK imports as late-bound methods that take their arguments as a Usual array,
 * turning open, close and write results into true or false by testing for a negative return code.
 * Before WriteItem and WriteMediaPackage call the library, an item's flags, numbers and strings
 * are copied into a freshly allocated unmanaged trpInfo block, which is freed after the call.
 * OpenReader, WriteItem and WriteMediaPackage store the raw return code in nRet, and
 * getLastErrorString asks the library for the text of whatever code nRet holds, so it describes
 * the most recent of those three calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;
using Usual = XSharp.__Usual;
using Functions = XSharp.RT.Functions;
using static XSharp.Internal.CompilerServices;

public partial class easyCheckAPI
{
    /// <summary>
    /// Last raw return code from OpenReader, WriteItem or WriteMediaPackage; 0 until one of them
    /// runs, and left untouched by CloseReader, checkInItem and checkOutItem.
    /// </summary>
    protected int nRet;

    [ClipperCallingConvention(new String[] { "nTrpNr" })]
    public virtual Usual checkInItem([CompilerGenerated] params Usual[] a)
    {
        // The first argument, if given, is cast to int as the item index, and the native return
        // code comes back unchanged rather than as true or false.
        return EasyCheck.checkInItem((int)((a != null ? a.Length : 0) >= 1 ? a[0] : Usual._NIL));
    }

    [ClipperCallingConvention(new String[] { "nTrpNr" })]
    public virtual Usual checkOutItem([CompilerGenerated] params Usual[] a)
    {
        return EasyCheck.checkOutItem((int)((a != null ? a.Length : 0) >= 1 ? a[0] : Usual._NIL));
    }

    [ClipperCallingConvention(new String[] { })]
    public virtual Usual clearStruct([CompilerGenerated] params Usual[] a)
    {
        return default(Usual);
    }
    /// <summary>
    /// Resets only the flag and numeric fields of the caller's trpInfo to zero; the string pointers
    /// keep whatever they pointed to.
    /// </summary>
    public virtual unsafe Usual clearStructure(trpInfo* trpInfo)
    {
        trpInfo->isUserCard = 0;
        trpInfo->checkoutAllowed = 0;
        trpInfo->checkedOut = 0;
        trpInfo->deleted = 0;
        trpInfo->number = 0;
        trpInfo->numberOfParts = 0;
        trpInfo->partNumber = 0;
        trpInfo->mediaFormat = 0;
        trpInfo->afi = 0;
        trpInfo->dsfid = 0;
        trpInfo->errorCode = 0;

        return default(Usual);
    }

    [ClipperCallingConvention(new String[] { })]
    public virtual Usual CloseReader([CompilerGenerated] params Usual[] a)
    {
        // Zero and positive codes count as success; the code is not kept in nRet, so
        // getLastErrorString will not describe a failed close.
        if (EasyCheck.CloseReader() < 0)
        {
            return false;
        }
        return true;
    }

    [ClipperCallingConvention(new String[] { })]
    public virtual Usual getItems([CompilerGenerated] params Usual[] a)
    {

        int nItems, nI;
        rfidTag oItem;
        XSharp.__Array aItems = new XSharp.__Array(new Usual[0]);

        nItems = (int)this.GetNumberOfItems();

        // nI runs from 1 to nItems and the item is fetched at nI - 1, so a count of 3 asks for
        // items 0, 1 and 2, and a count of zero or less returns an empty array.
        for (nI = 1; nI <= nItems; nI++)
        {

            // Usual.ToObject unwraps the result and the cast throws if it is an object other than
            // rfidTag; null results are skipped, so the array can hold fewer entries than the
            // count.
            oItem = (rfidTag)Usual.ToObject(getItem(nI - 1));

            if (oItem != null)
            {
                Functions.AAdd(aItems, oItem);
            }
        }
        
        return aItems;
    }

    [ClipperCallingConvention(new String[] { })]
    public virtual unsafe Usual getLastErrorString([CompilerGenerated] params Usual[] a)
    {
        IntPtr pErrorMessage;
        String cErrorMessage;

        // The same 256 is passed to GetErrorMessage as the buffer size, so the two values must
        // change together.
        pErrorMessage = Functions.MemAlloc(256);
        EasyCheck.GetErrorMessage(nRet, (void*)pErrorMessage, 256);

        // Psz2String copies the null-terminated text into a managed string, which is why the
        // buffer can be freed before returning.
        cErrorMessage = Functions.Psz2String(new __Psz(pErrorMessage));

        Functions.MemFree(pErrorMessage);

        return cErrorMessage;
    }

    [ClipperCallingConvention(new String[] { })]
    public virtual Usual GetNumberOfItems([CompilerGenerated] params Usual[] a)
    {
        return EasyCheck.GetNumberOfItems();
    }

    [ClipperCallingConvention(new String[] { })]
    public virtual Usual GetNumberOfTransponders([CompilerGenerated] params Usual[] a)
    {
        return EasyCheck.GetNumberOfTransponders();
    }

    public virtual unsafe Usual itemToStructure(rfidTag oItem)
    {
        trpInfo* oStructureItem;
        
        // The block is sized with sizeof(trpInfo) and handed to the caller, who releases it with
        // MemFree after the native call, as WriteItem does.
        oStructureItem = (trpInfo*)(void*)Functions.MemAlloc(sizeof(trpInfo));

        oStructureItem->uID = (void*)Functions.MemAlloc(17);
        oStructureItem->itemID = (void*)Functions.MemAlloc(255);
        oStructureItem->countryID = (void*)Functions.MemAlloc(16);
        oStructureItem->libraryID = (void*)Functions.MemAlloc(32);
        oStructureItem->branchID = (void*)Functions.MemAlloc(32);
        oStructureItem->departmentID = (void*)Functions.MemAlloc(32);
        oStructureItem->signature = (void*)Functions.MemAlloc(255);
        oStructureItem->location = (void*)Functions.MemAlloc(255);
        oStructureItem->title = (void*)Functions.MemAlloc(255);
        oStructureItem->isbn = (void*)Functions.MemAlloc(14);


        // Logical fields become single bytes, 1 for true and 0 for false, so lCheckoutAllowed =
        // true stores checkoutAllowed = 1.
        oStructureItem->isUserCard = oItem.lIsUserCard ? (byte)1 : (byte)0;
        oStructureItem->checkoutAllowed = oItem.lCheckoutAllowed ? (byte)1 : (byte)0;
        oStructureItem->checkedOut = oItem.LCheckedOut ? (byte)1 : (byte)0;
        oStructureItem->deleted = oItem.lDeleted ? (byte)1 : (byte)0; ;
        oStructureItem->number = oItem.nNumber;
        oStructureItem->numberOfParts = oItem.nNumberOfParts;
        oStructureItem->partNumber = oItem.nPartNumber;
        oStructureItem->mediaFormat = oItem.nMediaFormat;
        oStructureItem->afi = oItem.nAfi;
        oStructureItem->dsfid = oItem.nDsfid;
        oStructureItem->errorCode = oItem.nErrorCode;


        // Each string field ends up pointing to a StringAlloc copy of the matching rfidTag string,
        // giving the native side null-terminated text.
        oStructureItem->uID = (void*)Functions.StringAlloc(oItem.cUID);
        oStructureItem->itemID = (void*)Functions.StringAlloc(oItem.cItemID);
        oStructureItem->countryID = (void*)Functions.StringAlloc(oItem.cCountryID);
        oStructureItem->libraryID = (void*)Functions.StringAlloc(oItem.cLibraryID);
        oStructureItem->branchID = (void*)Functions.StringAlloc(oItem.cBranchID);
        oStructureItem->departmentID = (void*)Functions.StringAlloc(oItem.cDepartmentID);
        oStructureItem->signature = (void*)Functions.StringAlloc(oItem.cSignature);
        oStructureItem->location = (void*)Functions.StringAlloc(oItem.cLocation);
        oStructureItem->title = (void*)Functions.StringAlloc(oItem.cTitle);
        oStructureItem->isbn = (void*)Functions.StringAlloc(oItem.cISBN);

        // The pointer travels back wrapped in a Usual; WriteItem casts it through IntPtr to
        // trpInfo* again.
        return (Usual)(void*)oStructureItem;
    }

    [ClipperCallingConvention(new String[] { "nPortNumber" })]
    public virtual unsafe Usual OpenReader([CompilerGenerated] params Usual[] a)
    {
        // A missing first argument becomes NIL and selects the portless OpenReader import.
        Usual nPortNumber = (a != null ? a.Length : 0) >= 1 ? a[0] : Usual._NIL;

        List<IntPtr> memory_psz = new List<IntPtr>();
        try
        {
            string cPortNumber = "";

            if (  !(Functions.IsNil(nPortNumber)) )
            {
                // Str pads the number on the left, so AllTrim is needed: a port of 3 is sent as
                // "3" rather than as a blank-padded string.
                cPortNumber = (String)XSharp.Core.Functions.AllTrim(Functions.Str(nPortNumber));

                // String2Psz records its native copy in memory_psz, which the finally block
                // releases once the call has returned, on every exit path.
                nRet = (int)EasyCheck.OpenReaderWithPort((void*)String2Psz(cPortNumber,memory_psz));
            }
            else
            {
                nRet = (int)EasyCheck.OpenReader();
            }

            if (nRet < 0)
            {
                return false;
            }
            return true;
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(memory_psz);
        }
    }

    [ClipperCallingConvention(new String[] { "oItem" })]
    public virtual unsafe Usual WriteItem([CompilerGenerated] params Usual[] a)
    {
        Usual oItem = (a != null ? a.Length : 0) >= 1 ? a[0] : Usual._NIL;
        trpInfo* pStructItemPtr;

        // The argument must hold an rfidTag object, since the cast of Usual.ToObject's result
        // throws for any other type.
        pStructItemPtr = (trpInfo*)(void*)(IntPtr)itemToStructure((rfidTag)Usual.ToObject(oItem));

        nRet = EasyCheck.WriteItem(pStructItemPtr);		

        // The block is released right after the call, so the library may use the pointer only
        // while WriteItem runs.
        Functions.MemFree((IntPtr)pStructItemPtr);

        if (nRet < 0)
        {
            return false;
        }

        return true;
    }

    [ClipperCallingConvention(new String[] { "oItem" })]
    public virtual unsafe Usual WriteMediaPackage([CompilerGenerated] params Usual[] a)
    {
        Usual oItem = (a != null ? a.Length : 0) >= 1 ? a[0] : Usual._NIL;
        List<IntPtr> memory_psz = new List<IntPtr>();
        try
        {
            trpInfo* pStructItemPtr;

            pStructItemPtr = (trpInfo*)(void*)Functions.MemAlloc(sizeof(trpInfo));

            pStructItemPtr->uID = (void*)Functions.MemAlloc(17);
            pStructItemPtr->itemID = (void*)Functions.MemAlloc(255);
            pStructItemPtr->countryID = (void*)Functions.MemAlloc(16);
            pStructItemPtr->libraryID = (void*)Functions.MemAlloc(32);
            pStructItemPtr->branchID = (void*)Functions.MemAlloc(32);
            pStructItemPtr->departmentID = (void*)Functions.MemAlloc(32);
            pStructItemPtr->signature = (void*)Functions.MemAlloc(255);
            pStructItemPtr->location = (void*)Functions.MemAlloc(255);
            pStructItemPtr->title = (void*)Functions.MemAlloc(255);
            pStructItemPtr->isbn = (void*)Functions.MemAlloc(14);

            // Fields are read by name through IVarGet rather than by typed access, so any object
            // whose instance variables carry these names with logical, numeric and string values
            // can be written; the object is unwrapped again from the Usual on every line.
            pStructItemPtr->isUserCard = (bool)Functions.IVarGet(Usual.ToObject(oItem) , "lIsUserCard") ? (byte)1 : (byte)0;
            pStructItemPtr->checkoutAllowed = (bool)Functions.IVarGet(Usual.ToObject(oItem) , "lCheckoutAllowed") ? (byte)1 : (byte)0;
            pStructItemPtr->checkedOut = (bool)Functions.IVarGet(Usual.ToObject(oItem) , "LCheckedOut") ? (byte)1 : (byte)0;
            pStructItemPtr->deleted = (bool)Functions.IVarGet(Usual.ToObject(oItem) , "lDeleted") ? (byte)1 : (byte)0;
            pStructItemPtr->number = (int) Functions.IVarGet(Usual.ToObject(oItem) , "nNumber");
            pStructItemPtr->numberOfParts = (int)Functions.IVarGet(Usual.ToObject(oItem) , "nNumberOfParts");
            pStructItemPtr->partNumber = (int)Functions.IVarGet(Usual.ToObject(oItem) , "nPartNumber");
            pStructItemPtr->mediaFormat = (int)Functions.IVarGet(Usual.ToObject(oItem) , "nMediaFormat");
            pStructItemPtr->afi = (int) Functions.IVarGet(Usual.ToObject(oItem) , "nAfi");
            pStructItemPtr->dsfid = (int) Functions.IVarGet(Usual.ToObject(oItem) , "nDsfid");
            pStructItemPtr->errorCode = (int) Functions.IVarGet(Usual.ToObject(oItem) , "nErrorCode");

            // String2Psz copies are registered in memory_psz and released in the finally block, so
            // they stay valid through the WriteMediaPackage call and not after it.
            pStructItemPtr->uID = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cUID"),memory_psz);
            pStructItemPtr->itemID = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cItemID"),memory_psz);
            pStructItemPtr->countryID = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cCountryID"),memory_psz);
            pStructItemPtr->libraryID = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cLibraryID"),memory_psz);
            pStructItemPtr->branchID = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cBranchID"),memory_psz);
            pStructItemPtr->departmentID = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cDepartmentID"),memory_psz);
            pStructItemPtr->signature = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cSignature"),memory_psz);
            pStructItemPtr->location = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cLocation"),memory_psz);
            pStructItemPtr->title = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cTitle"),memory_psz);
            pStructItemPtr->isbn = (void*)String2Psz((String)Functions.IVarGet(Usual.ToObject(oItem) , "cISBN"),memory_psz);

            nRet = EasyCheck.WriteMediaPackage(pStructItemPtr);

            // The trpInfo block itself is freed before the result check, so it does not outlive
            // the native call.
            Functions.MemFree((IntPtr)pStructItemPtr);

            if (nRet < 0)
            {
                return false;
            }

            return true;
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(memory_psz);
        }
    }

}
