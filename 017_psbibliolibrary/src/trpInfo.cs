/*
 * Holds one record with a fixed memory layout: sequential layout keeps four bytes, seven ints and
 * ten raw pointers in source order, totalling 72 bytes in a 32-bit process and 112 in a 64-bit
 * one.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
public unsafe struct trpInfo
{
    public byte isUserCard;
    public byte checkoutAllowed;
    public byte checkedOut;
    public byte deleted;
    public int number;
    public int numberOfParts;
    public int partNumber;
    public int mediaFormat;
    public int afi;
    public int dsfid;
    public int errorCode;
    public void* uID;
    public void* itemID;
    public void* countryID;
    public void* libraryID;
    public void* branchID;
    public void* departmentID;
    public void* signature;
    public void* location;
    public void* title;
    public void* isbn;
}
