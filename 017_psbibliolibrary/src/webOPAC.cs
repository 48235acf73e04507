/*
 * Queues SQL statements as lines in webopac.snc in the data directory instead of executing them.
 * Each write opens the file, seeks, writes one line and closes it through the handle in ptrFile.
 * beginTransaction must therefore come before every write and endTransaction after it.
 */
using System;
using XSharp;
using Internal = XSharp.Internal;
using static brirevex.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public class webOPAC
{
    protected string cSyncFile;
    protected IntPtr ptrFile;

    [Internal.ClipperCallingConvention( new string[]{} )]
    public webOPAC(params __Usual[] a)
    {
        cSyncFile = (string)(GetGlobal(m._datadir) + "webopac.snc");
    }

    [Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual beginTransaction(params __Usual[] a)
    {
        ptrFile = FOpen(cSyncFile, 17u);
        return __Usual._NIL;
    }

    [Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual endTransaction(params __Usual[] a)
    {
        FClose(ptrFile);
        return __Usual._NIL;
    }

    public virtual __Usual setAusgeliehen(string cMNummer)
    {
        string cSQL = "";
        beginTransaction();
        // The medium number has single quotes doubled so it stays inside the SQL literal; the
        // queued statement sets lstat to 0.
        cSQL = "UPDATE dbmedien SET lstat=0 WHERE mnummer='" + cMNummer?.Replace("'", "''") + "'";
        FSeek3(ptrFile, 0, 2u);
        FWriteLine(ptrFile, cSQL);
        endTransaction();
        return __Usual._NIL;
    }

    [Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual setVorgemerkt(params __Usual[] a)
    {
        return __Usual._NIL;
    }

    [Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual setZurueckgegeben(params __Usual[] a)
    {
        return __Usual._NIL;
    }
}
