/*
 * Keeps a table of records in memory, as an array of field-value arrays with a parallel array of
 * deletion flags, and serves it through the DataServer navigation and field interface. Each move
 * first asks Notify for permission, then writes the working record buffer back into the table,
 * changes the 1-based record pointer and takes a fresh shallow copy of the new row as the buffer,
 * so field edits stay in the buffer until the next move, Commit or Close. Position _dwLastRec + 1
 * stands for end of file, where field reads come from the template row _aNewRec. When SetDeleted
 * is on, GoTop, GoBottom and Skip step over rows flagged as deleted, and their nested Skip calls
 * run with notifications suspended through a shared counter.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public partial class ArrayServer : DataServer
{
    /// <summary>
    /// Notification codes passed to Notify and on to the base DataServer; the answer to
    /// NotifyIntentToMove decides whether Append, GoTo, GoTop, GoBottom and Skip go ahead.
    /// </summary>
    private const int NotifyFieldChange = -1;
    private const int NotifyClose = 0;
    private const int NotifyIntentToMove = 2;
    private const int NotifyRecordChange = 3;
    private const int NotifyGoBottom = 4;
    private const int NotifyGoTop = 5;
    private const int NotifyDelete = 6;
    private const int NotifyAppend = 7;
    private const int NotifyFileChange = 10;

    /// <summary>
    /// Table rows, one array of field values per record, indexed by record number minus one.
    /// </summary>
    protected __Array _aData;
    /// <summary>
    /// Current record number, 1-based, or _dwLastRec + 1 at the virtual end-of-file position; every
    /// move method leaves it untouched while _dwLastRec is 0.
    /// </summary>
    protected uint _dwRecNo;
    /// <summary>
    /// Record count; it grows only through Append, which refuses to go past 65535.
    /// </summary>
    protected uint _dwLastRec;
    /// <summary>
    /// Deletion flags parallel to _aData; Delete and Recall only set or clear a flag and never
    /// remove a row.
    /// </summary>
    protected __Array _aDeleted;

    protected bool _lEoF;
    protected bool _lBoF;
    /// <summary>
    /// Working copy of the current row; FIELDPUT edits it, and Commit or Skip stores it back at
    /// _aData[_dwRecNo - 1].
    /// </summary>
    protected __Array _aRecord;
    protected bool _lSetDeleted;
    /// <summary>
    /// Template row: Append clones it for each new record, and field reads at end of file return
    /// its values.
    /// </summary>
    protected __Array _aNewRec;
    protected __Array aStruct;

    /// <summary>
    /// Nesting depth of SuspendNotification calls; Notify forwards to the base class only while
    /// this is 0.
    /// </summary>
    protected short siSuspendNotification;

    // {++ ACCESS/ASSIGN
    public override __Usual BoF
    {
        get
        {
            return _lBoF;
        }
    }

    public override __Usual DBStruct
    {
        get
        {
            return aStruct;
        }
    }

    public virtual __Usual Deleted
    {
        get
        {
            bool lDelete = false;
            if (!_lEoF)
            {
                // Flags are indexed by record number minus one; at end of file there is no row, so
                // false is returned.
                lDelete = (bool)_aDeleted[(int)_dwRecNo - 1];
            }
            return lDelete;
        }
    }

    public override __Usual EoF
    {
        get
        {
            return _lEoF;
        }
    }

    public virtual __Usual LastRec
    {
        get
        {
            return _dwLastRec;
        }
    }

    public override __Usual RecCount
    {
        get
        {
            return _dwLastRec;
        }
    }

    public override __Usual RecNo
    {
        get
        {
            return _dwRecNo;
        }
        set
        {
            // Assigning goes through GoTo, so it gets the same permission check, commit and
            // clamping.
            GoTo(value);
        }
    }

    public virtual __Usual SetDeleted
    {
        get
        {
            return _lSetDeleted;
        }
        set
        {
            // Non-logic values are ignored. A change repositions to the first visible row, since
            // the current one may now be hidden, then tells clients the whole view changed.
            if (IsLogic(value))
            {
                _lSetDeleted = (bool)value;
                GoTop();
                Notify(NotifyFileChange);
            }
        }
    }
    // -->

    // {++ METHOD Append()
    [ClipperCallingConvention(new string[] { })]
    public override __Usual Append(params __Usual[] a)
    {
        bool lOk = false;

        // If a client refuses the move, the table is left as it is and false is returned.
        if ((bool)Notify(NotifyIntentToMove))
        {
            // With 65534 rows one more append succeeds; with 65535 it fails and only the status
            // HyperLabel is set.
            if (_dwLastRec < 65535)
            {
                // Stores pending edits of the current row before the buffer is replaced.
                Commit();

                // The same cloned array becomes both the stored row and the buffer, so edits show
                // in _aData at once until the next move takes a fresh copy.
                _aRecord = ACloneShallow(_aNewRec);
                AAdd(_aData, _aRecord);
                AAdd(_aDeleted, false);
                _dwLastRec += 1;

                // The pointer lands on the new last record and both boundary flags clear.
                _dwRecNo = _dwLastRec;
                lOk = true;

                _lEoF = false;
                _lBoF = false;

                Notify(NotifyAppend);
            }
            else
            {
                oHLStatus = new HyperLabel(SymbolNames._arrayserver, "ArrayServer Overflow",
                                           "Can't append a new record");
            }
        }

        return lOk;
    }
    // -->

    // {++ METHOD Close()
    [ClipperCallingConvention(new string[] { })]
    public override __Usual Close(params __Usual[] a)
    {
        // Pending edits are stored before clients get the close notification; the arrays stay in
        // memory.
        Commit();

        Notify(NotifyClose);

        return true;
    }
    // -->

    // {++ METHOD Commit()
    [ClipperCallingConvention(new string[] { })]
    public override __Usual Commit(params __Usual[] a)
    {
        // At end of file there is no row to store into, so nothing happens; true is returned
        // either way.
        if (!_lEoF)
        {
            _aData[(int)_dwRecNo - 1] = _aRecord;
        }
        return true;
    }
    // -->

    // {++ METHOD DefaultValue()
    [ClipperCallingConvention(new string[] { "uFieldID" })]
    public virtual __Usual DefaultValue(params __Usual[] a)
    {
        __Usual uFieldID = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;
        uint wPos;
        string cType = "";
        __Usual uRet = __Usual._NIL;

        // An unknown field yields NIL, as does a field whose FieldSpec value type is none of C, N,
        // D, L or M.
        wPos = (uint)FieldPos(uFieldID);

        if (wPos > 0)
        {
            cType = (string)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(DataField(wPos)), "FieldSpec")), "ValType");
            if (cType == "C")
            {
                uRet = "";
            }
            else if (cType == "N")
            {
                uRet = 0;
            }
            else if (cType == "D")
            {
                // A blank date string converts to an empty date value.
                uRet = CToD("  .  .  ");
            }
            else if (cType == "L")
            {
                uRet = false;
            }
            else if (cType == "M")
            {
                uRet = "";
            }
        }

        return uRet;
    }
    // -->

    // {++ METHOD Delete()
    [ClipperCallingConvention(new string[] { })]
    public override __Usual Delete(params __Usual[] a)
    {
        // Only flags the row: it stays reachable by RecNo and is hidden only while SetDeleted is
        // on. No move follows, so the position is unchanged.
        if (!_lEoF)
        {
            _aDeleted[(int)_dwRecNo - 1] = true;
            Notify(NotifyDelete);
        }
        return true;
    }
    // -->

    // {++ METHOD FIELDGET()
    [ClipperCallingConvention(new string[] { "uFieldID" })]
    public override __Usual FIELDGET(params __Usual[] a)
    {
        __Usual uFieldID = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;
        uint wPos = (uint)FieldPos(uFieldID);
        // Position 0 means the field was not found. At end of file the template row answers
        // instead of a stored row.
        if (wPos == 0)
        {
            return __Usual._NIL;
        }
        else if (!_lEoF)
        {
            return _aRecord[(int)wPos - 1];
        }
        else
        {
            return _aNewRec[(int)wPos - 1];
        }
    }
    // -->

    // {++ METHOD FieldGetFormatted()
    [ClipperCallingConvention(new string[] { "uFieldID" })]
    public override __Usual FieldGetFormatted(params __Usual[] a)
    {
        __Usual uFieldID = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;
        uint wPos = (uint)FieldPos(uFieldID);
        if (wPos == 0)
        {
            return __Usual._NIL;
        }
        else if (!_lEoF)
        {
            // The field's FieldSpec formats the buffered value; at end of file the template value
            // comes back unformatted.
            return Send(IVarGet(__Usual.ToObject(aDataFields[(int)wPos - 1]), "FieldSpec"), "Transform", _aRecord[(int)wPos - 1]);
        }
        else
        {
            return _aNewRec[(int)wPos - 1];
        }
    }
    // -->

    // {++ METHOD FieldPos()
    [ClipperCallingConvention(new string[] { "uFieldID" })]
    public override __Usual FieldPos(params __Usual[] a)
    {
        // The matcher carries the requested id into the scan callbacks, which compare each
        // DataField's HyperLabel against it.
        FieldMatcher matcher = new FieldMatcher();
        matcher.uFieldID = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;
        uint wRet = 0;

        if (IsNumeric(matcher.uFieldID))
        {
            // Numbers are taken as positions and must lie between 1 and the field count; 0 or too
            // large gives 0.
            if (matcher.uFieldID > 0 && matcher.uFieldID <= wFieldCount)
            {
                wRet = (uint)matcher.uFieldID;
            }
        }
        else if (IsSymbol(matcher.uFieldID))
        {
            // AScan returns the 1-based position of the first match or 0; symbols match NameSym
            // and strings match Name, both with inexact comparison.
            wRet = AScan(aDataFields, new CodeBlock(new ValueTransform<__Usual, __Usual>(matcher.MatchNameSym), "{ | x | x:HyperLabel:NameSym = uFieldID }"));
        }
        else if (IsString(matcher.uFieldID))
        {
            wRet = AScan(aDataFields, new CodeBlock(new ValueTransform<__Usual, __Usual>(matcher.MatchName), "{ | x | x:HyperLabel:Name = uFieldID }"));
        }

        return wRet;
    }
    // -->

    // {++ METHOD FieldPut()
    [ClipperCallingConvention(new string[] { "uFieldID", "uValue" })]
    public override __Usual FIELDPUT(params __Usual[] a)
    {
        int nArgs = a != null ? a.Length : 0;
        __Usual uFieldID = nArgs >= 1 ? a[0] : __Usual._NIL;
        __Usual uValue = nArgs >= 2 ? a[1] : __Usual._NIL;
        try
        {
            uint wPos = (uint)FieldPos(uFieldID);
            if (wPos == 0)
            {
                uValue = __Usual._NIL;
            }
            else if (!_lEoF && (bool)FieldValidate(wPos, uValue))
            {
                _aRecord[(int)wPos - 1] = uValue;
                Notify(NotifyFieldChange, IVarGet(__Usual.ToObject(aDataFields[(int)wPos - 1]), "NameSym"));
            }
            else
            {
                // At end of file or on a rejected value nothing is stored, and the result becomes
                // the template value for that field.
                uValue = _aNewRec[(int)wPos - 1];
            }

            return uValue;
        }
        finally
        {
            // Writing back into the argument array mirrors by-reference passing: the caller sees
            // NIL for an unknown field or the template value on rejection.
            if (nArgs >= 2)
            {
                a[1] = uValue;
            }
        }
    }
    // -->

    // {++ METHOD GoBottom()
    [ClipperCallingConvention(new string[] { })]
    public override __Usual GoBottom(params __Usual[] a)
    {
        // Nothing happens on an empty table or when a client refuses the move, yet true is still
        // returned.
        if (_dwLastRec > 0 && (bool)Notify(NotifyIntentToMove))
        {
            Commit();

            _dwRecNo = _dwLastRec;
            _lEoF = false;
            _lBoF = false;

            // If the last row is deleted and hidden, one backward Skip, with notifications
            // suspended, finds the nearest visible row above it.
            if (_lSetDeleted && (bool)_aDeleted[(int)_dwRecNo - 1])
            {
                SuspendNotification();
                Skip(-1);
                ResetNotification();
            }

            // Skip may have left the pointer at end of file, in which case no row is loaded.
            if (!_lEoF)
            {
                _aRecord = ACloneShallow((__Array)_aData[(int)_dwRecNo - 1]);
            }

            Notify(NotifyGoBottom);
        }

        return true;
    }
    // -->

    // {++ METHOD GoTo()
    [ClipperCallingConvention(new string[] { "nNewRec" })]
    public override __Usual GoTo(params __Usual[] a)
    {
        __Usual nNewRec = (a != null && a.Length >= 1) ? a[0] : __Usual._NIL;

        if (_dwLastRec > 0 && (bool)Notify(NotifyIntentToMove))
        {
            Commit();
            // Clamping: 0 becomes record 1 with BoF set, and anything past the end becomes the
            // end-of-file position, so with 10 rows GoTo(15) leaves RecNo 11 and EoF true. Deleted
            // flags are not checked here.
            _dwRecNo = (uint)nNewRec;

            if (_dwRecNo < 1)
            {
                _dwRecNo = 1;
                _lBoF = true;
                _lEoF = false;
                _aRecord = ACloneShallow((__Array)_aData[(int)_dwRecNo - 1]);
            }
            else if (_dwRecNo > _dwLastRec)
            {
                _dwRecNo = _dwLastRec + 1;    // virtual eof record !!
                // The buffer and BoF keep their previous values; reads use the template while EoF
                // is set.
                _lEoF = true;
            }
            else
            {
                _aRecord = ACloneShallow((__Array)_aData[(int)_dwRecNo - 1]);
                _lEoF = false;
                _lBoF = false;
            }

            Notify(NotifyRecordChange);
        }

        return true;
    }
    // -->

    // {++ METHOD GoTop()
    [ClipperCallingConvention(new string[] { })]
    public override __Usual GoTop(params __Usual[] a)
    {
        if (_dwLastRec > 0 && (bool)Notify(NotifyIntentToMove))
        {
            Commit();

            _dwRecNo = 1;
            _lEoF = false;
            _lBoF = false;

            // A hidden deleted first row is passed over by one forward Skip; if every row is
            // deleted, that Skip ends at end of file and no row is loaded.
            if (_lSetDeleted && (bool)_aDeleted[(int)_dwRecNo - 1])
            {
                SuspendNotification();
                Skip(1);
                ResetNotification();
            }

            if (!_lEoF)
            {
                _aRecord = ACloneShallow((__Array)_aData[(int)_dwRecNo - 1]);
            }

            Notify(NotifyGoTop);
        }

        return true;
    }
    // -->

    // {++ METHOD Notify()
    [ClipperCallingConvention(new string[] { "kNotifyName", "uDescription" })]
    public override __Usual Notify(params __Usual[] a)
    {
        int nArgs = a != null ? a.Length : 0;
        __Usual kNotifyName = nArgs >= 1 ? a[0] : __Usual._NIL;
        __Usual uDescription = nArgs >= 2 ? a[1] : __Usual._NIL;
        __Usual result = __Usual._NIL;

        // While suspended the base class is not called, so the result stays NIL.
        if (siSuspendNotification == 0)
        {
            result = base.Notify(kNotifyName, uDescription);
        }
        // A non-logic answer to the move query, including the NIL from a suspended state, counts
        // as consent, so a move goes ahead unless a client returns false.
        if (kNotifyName == NotifyIntentToMove && !IsLogic(result))
        {
            result = true;
        }
        return result;
    }
    // -->

    // {++ METHOD Recall()
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Recall(params __Usual[] a)
    {
        // Clears the flag without notifying clients or moving.
        if (!_lEoF)
        {
            _aDeleted[(int)_dwRecNo - 1] = false;
        }
        return true;
    }
    // -->

    // {++ METHOD RECALLALL()
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual RecallAll(params __Usual[] a)
    {
        // Clears every deletion flag; the position and buffer stay as they are.
        AFill(_aDeleted, false, __Usual._NIL, __Usual._NIL);
        return true;
    }
    // -->

    // {++ METHOD Refresh()
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Refresh(params __Usual[] a)
    {
        // Reloads the buffer from the stored row, dropping edits not yet committed.
        if (!_lEoF)
        {
            _aRecord = ACloneShallow((__Array)_aData[(int)_dwRecNo - 1]);
            Notify(NotifyRecordChange);
        }
        return true;
    }
    // -->

    // {++ METHOD ResetNotification()
    [ClipperCallingConvention(new string[] { })]
    public override __Usual ResetNotification(params __Usual[] a)
    {
        // Pairs with an earlier SuspendNotification; notifications resume only when the count is
        // back to 0.
        siSuspendNotification -= 1;
        return __Usual._NIL;
    }
    // -->

    // {++ METHOD Skip()
    [ClipperCallingConvention(new string[] { "nSkip" })]
    public override __Usual Skip(params __Usual[] a)
    {
        int nArgs = a != null ? a.Length : 0;
        __Usual nSkip = nArgs >= 1 ? a[0] : __Usual._NIL;
        uint i;

        try
        {
            // A missing count means one record forward.
            if (IsNil(nSkip))
            {
                nSkip = 1;
            }

            if (_dwLastRec > 0 && (bool)Notify(NotifyIntentToMove))
            {
                // Same store as Commit, done inline before the pointer changes.
                if (!_lEoF)
                {
                    _aData[(int)_dwRecNo - 1] = _aRecord;
                }
                _lEoF = false;
                _lBoF = false;

                // A skip of 0 reloads the current row and re-derives EoF; Refresh sends its own
                // record-change notice besides the one at the end.
                if (nSkip == 0)
                {
                    _lEoF = _dwRecNo > _dwLastRec;
                    Refresh();
                }
                else if (nSkip > 0)
                {
                    if (_lSetDeleted)
                    {
                        // Each step moves one row and then past any run of deleted rows. With 5
                        // rows, rows 3 and 4 deleted and the pointer on 2, Skip(1) lands on 5;
                        // Skip(2) reaches 5, then 6, past the end, so RecNo becomes 6 with EoF
                        // set.
                        for (i = 1; i <= nSkip; i++)
                        {
                            _dwRecNo += 1;
                            while (_dwRecNo <= _dwLastRec && (bool)_aDeleted[(int)_dwRecNo - 1])
                            {
                                _dwRecNo += 1;
                            }
                            if (_dwRecNo > _dwLastRec)
                            {
                                _dwRecNo = _dwLastRec + 1;
                                _lEoF = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Without deletion filtering the count is added directly, and only the
                        // upper bound is clamped to the end-of-file position.
                        _dwRecNo = (uint)((__Usual)_dwRecNo + nSkip);
                        if (_dwRecNo > _dwLastRec)
                        {
                            _dwRecNo = _dwLastRec + 1;
                            _lEoF = true;
                        }
                    }
                }
                else if (_lSetDeleted)
                {
                    // Kept so that running out of visible rows above returns to the start point
                    // instead of record 0.
                    uint dwOldRec = _dwRecNo;
                    nSkip = Abs(nSkip);
                    for (i = 1; i <= nSkip; i++)
                    {
                        _dwRecNo -= 1;
                        while (_dwRecNo > 0 && (bool)_aDeleted[(int)_dwRecNo - 1])
                        {
                            _dwRecNo -= 1;
                        }
                        // No visible row above: the pointer goes back to where the skip began and
                        // BoF is set. At row 5 of 5 with rows 1 to 4 deleted, Skip(-1) scans 4
                        // down to 0 and ends on row 5 with BoF true.
                        if (_dwRecNo == 0)
                        {
                            _dwRecNo = dwOldRec;
                            if (_dwRecNo > _dwLastRec)                     // virtual EOF
                            {
                                _lEoF = true;
                            }
                            else if ((bool)_aDeleted[(int)_dwRecNo - 1])   // 1st rec
                            {
                                if (_dwRecNo < _dwLastRec)
                                {
                                    SuspendNotification();
                                    Skip(1);
                                    ResetNotification();
                                }
                                else
                                {
                                    _dwRecNo = _dwLastRec + 1;    // virtual eof !!
                                    _lEoF = true;
                                }
                            }
                            _lBoF = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Unfiltered backward moves clamp at record 1 with BoF set; Skip(-5) from row
                    // 3 gives row 1.
                    int nNewRec = (int)((__Usual)_dwRecNo + nSkip);
                    if (nNewRec < 1)
                    {
                        _dwRecNo = 1;
                        _lBoF = true;
                    }
                    else
                    {
                        _dwRecNo = (uint)nNewRec;
                    }
                }
            }

            // Loads the row at the final position unless the move ended at end of file.
            if (!_lEoF)
            {
                _aRecord = ACloneShallow((__Array)_aData[(int)_dwRecNo - 1]);
            }
            Notify(NotifyRecordChange);

            return true;
        }
        finally
        {
            if (nArgs >= 1)
            {
                // The count, after defaulting and, for filtered backward skips, made positive, is
                // written back to the caller's argument.
                a[0] = nSkip;
            }
        }
    }
    // -->

    // {++ METHOD SuspendNotification()
    [ClipperCallingConvention(new string[] { })]
    public override __Usual SuspendNotification(params __Usual[] a)
    {
        // Calls nest; each needs a matching ResetNotification.
        siSuspendNotification += 1;
        return __Usual._NIL;
    }
    // -->

    private sealed class FieldMatcher
    {
        /// <summary>
        /// Requested field id, set by FieldPos before the scan.
        /// </summary>
        public __Usual uFieldID;

        internal __Usual MatchNameSym(__Usual x)
        {
            // Reads the field's HyperLabel NameSym and compares it with the id by inexact
            // equality.
            return __Usual.__InexactEquals(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(x), "HyperLabel")), "NameSym"), uFieldID);
        }

        internal __Usual MatchName(__Usual x)
        {
            return __Usual.__InexactEquals(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(x), "HyperLabel")), "Name"), uFieldID);
        }
    }
}
