/*
 * Holds one tag's data as plain public fields, four flags, ten strings and seven integers, which
 * easyCheckAPI copies field by field into a trpInfo block.
 */
using System;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;
using Usual = XSharp.__Usual;

public class rfidTag : XSharp.VObject
{
    public bool lIsUserCard;
    public bool lCheckoutAllowed;
    public bool LCheckedOut;
    public bool lDeleted;

    /// <summary>
    /// Strings start empty, so an untouched tag gives the native copies empty text rather than
    /// null.
    /// </summary>
    public String cUID = "";
    public String cItemID = "";
    public String cCountryID = "";
    public String cLibraryID = "";
    public String cBranchID = "";
    public String cDepartmentID = "";
    public String cSignature = "";
    public String cLocation = "";
    public String cTitle = "";
    public String cISBN = "";

    public int nNumber;
    public int nNumberOfParts;
    public int nPartNumber;
    public int nMediaFormat;
    public int nAfi;
    public int nDsfid;
    public int nErrorCode;

    [ClipperCallingConvention(new String[] { })]
    public rfidTag([CompilerGenerated] params Usual[] a)
    {
    }

}
