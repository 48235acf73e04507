/*
 * Reads one transponder through the EasyCheck driver into an rfidTag. It allocates an unmanaged
 * trpInfo and ten zero-terminated byte buffers, points the structure's string fields at them, lets
 * EasyCheck.GetItem fill them, and then copies the flags, numbers and trimmed strings into managed
 * fields. The finally block frees every allocation on success, on a driver error and on an
 * exception.
 */
using System;
using XSharp;
using XSharp.Internal;
using Usual = XSharp.__Usual;
using Functions = XSharp.RT.Functions;

public partial class easyCheckAPI
{
    /// <summary>
    /// Reads transponder nTrpNr (counted from 0) into a new rfidTag; NIL when the driver reports an error (nRet keeps
    /// the code for getLastErrorString). The structure and its string buffers are the caller's, sized as the driver expects.
    /// </summary>
    [ClipperCallingConvention(new String[] { "nTrpNr" })]
    public virtual unsafe Usual getItem(params Usual[] a)
    {
        int nTrpNr = (a != null && a.Length >= 1) ? (int)a[0] : 0;
        // Byte sizes of the ten buffers, in the order they are assigned below: uID gets 17 bytes
        // and isbn gets 14.
        int[] aGroesse = { 17, 255, 16, 32, 32, 32, 255, 255, 255, 14 };
        IntPtr[] aPuffer = new IntPtr[aGroesse.Length];
        trpInfo* pTrp = (trpInfo*)(void*)Functions.MemAlloc(sizeof(trpInfo));
        try
        {
            for (int i = 0; i < aPuffer.Length; i++)
            {
                aPuffer[i] = Functions.MemAlloc(aGroesse[i]);
                ((byte*)aPuffer[i])[0] = 0;
            }
            clearStructure(pTrp);
            pTrp->uID = (void*)aPuffer[0];
            pTrp->itemID = (void*)aPuffer[1];
            pTrp->countryID = (void*)aPuffer[2];
            pTrp->libraryID = (void*)aPuffer[3];
            pTrp->branchID = (void*)aPuffer[4];
            pTrp->departmentID = (void*)aPuffer[5];
            pTrp->signature = (void*)aPuffer[6];
            pTrp->location = (void*)aPuffer[7];
            pTrp->title = (void*)aPuffer[8];
            pTrp->isbn = (void*)aPuffer[9];

            nRet = EasyCheck.GetItem(nTrpNr, pTrp);
            // A negative driver code means failure; zero and positive codes go on to build the
            // tag.
            if (nRet < 0)
            {
                // The finally block still runs, so the buffers are freed even though nothing from
                // them is returned.
                return Usual._NIL;
            }

            rfidTag oTag = new rfidTag();
            oTag.lIsUserCard = pTrp->isUserCard != 0;
            oTag.lCheckoutAllowed = pTrp->checkoutAllowed != 0;
            oTag.LCheckedOut = pTrp->checkedOut != 0;
            oTag.lDeleted = pTrp->deleted != 0;
            oTag.nNumber = pTrp->number;
            oTag.nNumberOfParts = pTrp->numberOfParts;
            oTag.nPartNumber = pTrp->partNumber;
            oTag.nMediaFormat = pTrp->mediaFormat;
            oTag.nAfi = pTrp->afi;
            oTag.nDsfid = pTrp->dsfid;
            oTag.nErrorCode = pTrp->errorCode;
            // Text copies each buffer into a managed string here, which has to happen before the
            // finally block frees the memory.
            oTag.cUID = Text(pTrp->uID);
            oTag.cItemID = Text(pTrp->itemID);
            oTag.cCountryID = Text(pTrp->countryID);
            oTag.cLibraryID = Text(pTrp->libraryID);
            oTag.cBranchID = Text(pTrp->branchID);
            oTag.cDepartmentID = Text(pTrp->departmentID);
            oTag.cSignature = Text(pTrp->signature);
            oTag.cLocation = Text(pTrp->location);
            oTag.cTitle = Text(pTrp->title);
            oTag.cISBN = Text(pTrp->isbn);
            return oTag;
        }
        finally
        {
            Functions.MemFree((IntPtr)pTrp);
            foreach (IntPtr p in aPuffer)
            {
                // If a MemAlloc in the loop above threw partway, the later slots are still
                // IntPtr.Zero and are skipped here.
                if (p != IntPtr.Zero)
                {
                    Functions.MemFree(p);
                }
            }
        }
    }

    private static unsafe string Text(void* p)
    {
        // A null pointer gives "". Otherwise the text up to the zero terminator is read and
        // trimmed, so "  ABC  " becomes "ABC".
        return p == null ? "" : Functions.Psz2String(new __Psz((IntPtr)p)).Trim();
    }
}
