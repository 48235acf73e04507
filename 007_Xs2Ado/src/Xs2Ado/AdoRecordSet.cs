/*
 * Wraps an ADO _Recordset behind an Xbase-style API that takes and returns __Usual values. Most
 * members forward one call or property to the wrapped oRs inside a try block and pass any
 * exception to HandleException. If HandleException returns, getters fall back to a neutral value
 * such as 0, false, an empty string or null. Integer arguments are cast straight to the ADO enums.
 * __Usual arguments are filled with Default and converted through AdoUsual2Object or
 * __Usual.ToObject, and results come back through AdoObject2Usual. Clone and NextRecordset wrap
 * further recordsets, the Fields wrapper is cached until Destroy, and the method map at the end
 * builds FieldGet, Skip, Recno and similar navigation on these forwarding members.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Xs2Ado.Ado;
using XSharp;
using static Xs2Ado_Runtime.Functions;
using static XSharp.RT.Functions;

namespace Xs2Ado
{
    [DebuggerDisplay("DataSource {DataSource}, EOF {EOF}, BOF {BOF}")]
    public partial class AdoRecordSet : AdoAdo
    {
        /// <summary>
        /// Cached Fields wrapper; created on the first read of Fields and set back to null in
        /// Destroy.
        /// </summary>
        protected AdoFields oFields;
        /// <summary>
        /// The wrapped recordset that nearly every member dereferences; no member here checks it
        /// for null before use.
        /// </summary>
        private _Recordset oRs;
        /// <summary>
        /// When true, Destroy closes a recordset that is still open. It is read and written through
        /// CloseOnAxit and starts as false.
        /// </summary>
        protected bool lCloseOnAxit = false;

        /// <summary>
        /// Chains to the other constructor, passing null.
        /// </summary>
        public AdoRecordSet() : this(null)
        {
        }

        /// <summary>
        /// Forwards ADO's index name; on a failed read the getter yields an empty string.
        /// </summary>
        public virtual string Index
        {
            get
            {
                try
                {
                    return oRs.Index;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return string.Empty;
            }
            set
            {
                try
                {
                    oRs.Index = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Values cross as plain ints cast to and from PositionEnum, so ADO's negative special
        /// positions reach the caller unchanged.
        /// </summary>
        public virtual int AbsolutePage
        {
            get
            {
                try
                {
                    return (int)oRs.AbsolutePage;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    oRs.AbsolutePage = (PositionEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Same int and PositionEnum round trip as AbsolutePage; Recno and Goto build on this
        /// property.
        /// </summary>
        public virtual int AbsolutePosition
        {
            get
            {
                try
                {
                    return (int)oRs.AbsolutePosition;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    oRs.AbsolutePosition = (PositionEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Each read builds a fresh AdoCommand around ADO's active command; if that fails the
        /// result is null.
        /// </summary>
        public virtual AdoCommand ActiveCommand
        {
            get
            {
                AdoCommand oCommand = null;
                try
                {
                    oCommand = new AdoCommand(oRs.ActiveCommand);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }

                return oCommand;
            }
        }

        public virtual AdoConnection ActiveConnection
        {
            get
            {
                // This getter has no try block, so a failing read or cast of ActiveConnection
                // reaches the caller directly.
                _Connection oConnection;
                AdoConnection oAdoConnecion = null;
                oConnection = (_Connection)oRs.ActiveConnection;

                // Each read creates a new AdoConnection wrapper and makes it this recordset's
                // Owner, replacing the previous Owner.
                if (oConnection != null)
                {
                    oAdoConnecion = new AdoConnection(oConnection);
                    Owner = oAdoConnecion;
                }

                return oAdoConnecion;
            }
            // Routed through the private __ActiveConnection setter, which detaches on null.
            set => __ActiveConnection = value;
        }

        /// <summary>
        /// Write-only; the string goes straight to ADO's ActiveConnection through
        /// __ActiveConnectionString.
        /// </summary>
        public virtual string ActiveConnectionString
        {
            set => __ActiveConnectionString = value;
        }

        private AdoConnection __ActiveConnection
        {
            set
            {
                // A non-null wrapper must expose a ConnectionClass as Interface; any other type
                // fails the cast here, outside any try block.
                if (value != null)
                {
                    oRs.ActiveConnection = (ConnectionClass) value.Interface;
                    return;
                }

                // Assigning null detaches the recordset from its connection.
                oRs.ActiveConnection = null;
            }
        }

        private string __ActiveConnectionString
        {
            set => oRs.ActiveConnection = value;
        }

        public virtual void AddNew()
        {
            try
            {
                // Missing.Value for both arguments makes ADO treat them as omitted, so an empty
                // new record is added.
                oRs.AddNew(Missing.Value, Missing.Value);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void AddNew(__Usual aFieldList, __Usual aValues)
        {
            try
            {
                // Field list and values are converted with the flag true, as in the other
                // optional-argument calls in this class.
                oRs.AddNew(AdoUsual2Object(aFieldList, true), AdoUsual2Object(aValues, true));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual bool BOF
        {
            get
            {
                try
                {
                    return oRs.BOF;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Bookmark values cross as __Usual. The getter falls back to an empty string rather than
        /// NIL, and the setter converts with the flag false.
        /// </summary>
        public virtual __Usual BookMark
        {
            get
            {
                try
                {
                    return AdoObject2Usual(oRs.Bookmark);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return string.Empty;
            }
            set
            {
                try
                {
                    oRs.Bookmark = AdoUsual2Object(value, false);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Forwards ADO's CacheSize; a failed read yields 0.
        /// </summary>
        public virtual int CacheSize
        {
            get
            {
                try
                {
                    return oRs.CacheSize;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    oRs.CacheSize = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual void Cancel()
        {
            try
            {
                oRs.Cancel();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Passes 3, the AffectAll value noted at Resync, so pending batch changes are cancelled
        /// for all records.
        /// </summary>
        public virtual void CancelBatch()
        {
            CancelBatch(3);
        }

        public virtual void CancelBatch(int lAffectRecords)
        {
            try
            {
                oRs.CancelBatch((AffectEnum)lAffectRecords);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void CancelUpdate()
        {
            try
            {
                oRs.CancelUpdate();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual AdoRecordSet Clone()
        {
            // Passes -1 as the lock type, cast unchanged to LockTypeEnum.
            return Clone(-1);
        }

        public virtual AdoRecordSet Clone(int lLockType)
        {
            _Recordset oRS;
            AdoRecordSet oAdoRs = null;
            try
            {
                oRS = oRs.Clone((LockTypeEnum)lLockType);


                // A null result from ADO leaves the return value null instead of wrapping it.
                if (oRS != null)
                {
                    // The clone gets its own wrapper and shares no cached Fields with this one.
                    oAdoRs = new AdoRecordSet(oRS);
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }

            return oAdoRs;
        }

        /// <summary>
        /// Not wrapped in try, so a failing Close reaches the caller; Destroy relies on this method
        /// when CloseOnAxit is set.
        /// </summary>
        public virtual void Close() => oRs.Close();

        /// <summary>
        /// Exposes lCloseOnAxit, which Destroy reads.
        /// </summary>
        public virtual bool CloseOnAxit { get => lCloseOnAxit; set => lCloseOnAxit = value; }

        /// <summary>
        /// IndexerName makes the indexer appear as a property named Collect. Numeric indexes are
        /// shifted by AdoCollection.CollectionBase, and strings or symbols look fields up by name.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Collect")]
        public virtual __Usual this[__Usual uIndex]
        {
            get
            {
                object o = null;
                try
                {
                    if (IsNumeric(uIndex))
                    {
                        var nIdx = (int)uIndex;
                        // Converts the caller's index base to ADO's position. For example, with a
                        // CollectionBase of 1, index 3 reads ADO column 2.
                        nIdx -= AdoCollection.CollectionBase;
                        o = oRs.get_Collect(nIdx);
                    }
                    else if (IsString(uIndex) || IsSymbol(uIndex))
                    {
                        string cIdx = (string)uIndex;
                        o = oRs.get_Collect(cIdx);
                    }
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                // Also reached after a caught exception, when o is still null.
                return AdoObject2Usual(o);
            }
            set
            {
                try
                {
                    if (IsNumeric(uIndex))
                    {
                        var nIdx = (int)uIndex;
                        nIdx -= AdoCollection.CollectionBase;
                        // Values are converted with __Usual.ToObject rather than AdoUsual2Object.
                        // An index that is neither numeric nor string or symbol is ignored without
                        // any error.
                        oRs.set_Collect(nIdx, __Usual.ToObject(value));
                    }
                    else if (IsString(uIndex) || IsSymbol(uIndex))
                    {
                        string cIdx = (string)uIndex;
                        oRs.set_Collect(cIdx, __Usual.ToObject(value));
                    }
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Returns ADO's comparison result cast to int; if the call fails, the result stays 0.
        /// </summary>
        public virtual int CompareBookmarks(__Usual uBookmark1, __Usual uBookmark2)
        {
            int lResult = 0;
            try
            {
                lResult = (int)oRs.CompareBookmarks(AdoUsual2Object(uBookmark1, true),
                                                  AdoUsual2Object(uBookmark2, true));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            return lResult;
        }

        public virtual int CursorLocation
        {
            get
            {
                try
                {
                    return (int)oRs.CursorLocation;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    oRs.CursorLocation = (CursorLocationEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Gives the CursorTypeEnum member name for the current cursor type; a value with no
        /// matching member is shown as its number.
        /// </summary>
        internal virtual string _CursorType
        {
            get { return ((CursorTypeEnum)CursorType).ToString(); }
        }

        /// <summary>
        /// A failed read yields 0, which the _CursorType text then shows as the enum member for 0.
        /// </summary>
        public virtual int CursorType
        {
            get
            {
                try
                {
                    return (int)oRs.CursorType;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    oRs.CursorType = (CursorTypeEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual string DataMember
        {
            get
            {
                try
                {
                    return oRs.DataMember;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return string.Empty;
            }
            set
            {
                try
                {
                    oRs.DataMember = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Passes the object through untouched in both directions; a failed read yields null.
        /// </summary>
        public virtual object DataSource
        {
            get
            {
                try
                {
                    return oRs.DataSource;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return null;
            }
            set
            {
                try
                {
                    oRs.DataSource = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Passes 1, cast unchanged to AffectEnum, as the default scope.
        /// </summary>
        public virtual void Delete() { Delete(1); }

        public virtual void Delete(int lAffectRecords)
        {
            try
            {
                oRs.Delete((AffectEnum)lAffectRecords);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Drops the cached Fields wrapper first, so a later Fields read would build a new one.
        /// </summary>
        public override void Destroy()
        {
            oFields = null;
            // Closes only when a wrapped interface exists, CloseOnAxit is true and State reports
            // 1; otherwise the recordset is left as is before base cleanup.
            if (Interface != null && lCloseOnAxit && State == 1)
                Close();

            base.Destroy();
        }

        /// <summary>
        /// Read-only ADO edit mode as an int; a failed read yields 0.
        /// </summary>
        public virtual int EditMode
        {
            get
            {
                try
                {
                    return (int)oRs.EditMode;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        /// <summary>
        /// A failed read yields false, which a caller looping until EOF cannot tell apart from
        /// "more records".
        /// </summary>
        public virtual bool EOF
        {
            get
            {
                try
                {
                    return oRs.EOF;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return false;
            }
        }

        public virtual AdoFields Fields
        {
            get
            {
                try
                {
                    // Built once and cached. Owner links the Fields wrapper back to this
                    // recordset.
                    if (oFields == null)
                    {
                        oFields = new AdoFields(oRs.Fields);
                        oFields.Owner = this;
                    }
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return oFields;
            }
        }

        /// <summary>
        /// Filter goes through the __Usual converters, with the flag false on the way in and an
        /// empty string as the fallback.
        /// </summary>
        public virtual __Usual Filter
        {
            get
            {
                try
                {
                    return AdoObject2Usual(oRs.Filter);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return string.Empty;
            }
            set
            {
                try
                {
                    oRs.Filter = AdoUsual2Object(value, false);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// By default, skips no records and uses direction 1, cast to SearchDirectionEnum. A NIL
        /// uStart is converted with the flag true like the other optional arguments.
        /// </summary>
        public virtual void Find(string cCriteria, int lSkipRecs = 0, int lSearchDir = 1, __Usual uStart = default)
        {
            try
            {
                oRs.Find(cCriteria, lSkipRecs, (SearchDirectionEnum)lSearchDir, AdoUsual2Object(uStart, true));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual __Usual GetRows(__Usual lRows, __Usual bmStart, __Usual aFields)
        {
            object vRes = null;
            try
            {
                // A NIL row count becomes GetRowsRest and a NIL start becomes BookmarkCurrent, so
                // the default fetches the remaining rows from the current record.
                Default(ref lRows, (int)Xs2Ado.Ado.GetRowsOptionEnum.GetRowsRest);
                Default(ref bmStart, (int)Xs2Ado.Ado.BookmarkEnum.BookmarkCurrent);
                EnforceNumeric(ref lRows);
                // The start goes through __Usual.ToObject, while the field list uses
                // AdoUsual2Object with the flag true.
                vRes = oRs.GetRows((int)lRows, __Usual.ToObject(bmStart), AdoUsual2Object(aFields, true));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            return AdoObject2Usual(vRes);
        }

        public virtual string GetString(__Usual nStringFormat, __Usual nNumRows, __Usual cColumnDelim, __Usual cRowDelim, __Usual cNullExpr)
        {
            string cRes = string.Empty;
            try
            {
                // Defaults are ClipString format, -1 rows and null delimiters and null text. After
                // the type checks, all five values are cast for the ADO call.
                Default(ref nStringFormat, (int)Xs2Ado.Ado.StringFormatEnum.ClipString);
                Default(ref nNumRows, -1);
                Default(ref cColumnDelim, (object)null);
                Default(ref cRowDelim, (object)null);
                Default(ref cNullExpr, (object)null);

                EnforceNumeric(ref nStringFormat);
                EnforceNumeric(ref nNumRows);
                // A failure in these checks is caught below like an ADO error, and cRes stays
                // empty.
                EnforceType(cColumnDelim, (uint)__UsualType.String);
                EnforceType(cRowDelim, (uint)__UsualType.String);
                EnforceType(cNullExpr, (uint)__UsualType.String);
                cRes = oRs.GetString((StringFormatEnum)(int)nStringFormat, (int)nNumRows,
                                     (string)cColumnDelim, (string)cRowDelim, (string)cNullExpr);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            return cRes;
        }

        public virtual int LockType
        {
            get
            {
                try
                {
                    return (int)oRs.LockType;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    oRs.LockType = (LockTypeEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// MarshalOptions crosses as an int cast to and from MarshalOptionsEnum; a failed read
        /// yields 0.
        /// </summary>
        public virtual int MarshalOptions
        {
            get
            {
                try
                {
                    return (int)oRs.MarshalOptions;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    oRs.MarshalOptions = (MarshalOptionsEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Forwards ADO's MaxRecords; a failed read yields 0.
        /// </summary>
        public virtual int MaxRecords
        {
            get
            {
                try
                {
                    return oRs.MaxRecords;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    oRs.MaxRecords = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Moves nNumRecords relative to bmStart; Skip calls this for any step other than 1 or -1.
        /// </summary>
        public virtual void Move(int nNumRecords, __Usual bmStart)
        {
            try
            {
                oRs.Move(nNumRecords, AdoUsual2Object(bmStart, true));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void MoveFirst()
        {
            try
            {
                oRs.MoveFirst();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void MoveLast()
        {
            try
            {
                oRs.MoveLast();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void MoveNext()
        {
            try
            {
                oRs.MoveNext();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void MovePrevious()
        {
            try
            {
                oRs.MovePrevious();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual AdoRecordSet NextRecordset()
        {
            // Calls the overload and discards the affected-record count.
            object vRec = null;
            return NextRecordset(ref vRec);
        }

        public virtual AdoRecordSet NextRecordset(ref object RecordsEffected)
        {
            _Recordset oRS;
            AdoRecordSet oAdoRs = null;
            try
            {
                // Local holder for ADO's out argument, so the caller's ref value is changed only
                // after the call succeeds.
                object __RecordsEffected = 0;

                oRS = oRs.NextRecordset(out __RecordsEffected);

                // A null result from ADO gives a null return here.
                if (oRS != null)
                {
                    oAdoRs = new AdoRecordSet(oRS);
                }

                RecordsEffected = __RecordsEffected;
            }
            catch (Exception e)
            {
                HandleException(e);
            }

            return oAdoRs;
        }

        /// <summary>
        /// Leaves Missing.Value for a NIL source or connection, so ADO uses the Source and
        /// ActiveConnection already set on the recordset.
        /// </summary>
        private void __Open(__Usual uSource, __Usual uConnection, int lCursorType, int lLockType, int lOptions)
        {
            try
            {
                object oSource = Missing.Value;
                object oConnection = Missing.Value;

                // A source that is an AdoObject wrapper is passed as the wrapper object; any other
                // non-NIL value is converted with __Usual.ToObject.
                var source = __Usual.ToObject(uSource) as AdoObject;
                if (source != null)
                    oSource = source;
                else if (!IsNil(uSource))
                    oSource = __Usual.ToObject(uSource);

                var connection = __Usual.ToObject(uConnection) as AdoObject;
                if (connection != null)
                {
                    // A wrapper connection becomes the Owner, and its underlying Interface, not
                    // the wrapper, is handed to ADO.
                    Owner = connection;
                    oConnection = connection.Interface;
                }
                else if (!IsNil(uConnection))
                    oConnection = __Usual.ToObject(uConnection);

                oRs.Open(oSource, oConnection,
                         (CursorTypeEnum)lCursorType,
                         (LockTypeEnum)lLockType,
                         lOptions);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Each NIL option becomes -1 before the int casts. These casts run outside any try block,
        /// so a non-numeric option throws to the caller.
        /// </summary>
        public virtual void Open(__Usual uSource, __Usual uConnection, __Usual lCursorType,
                                 __Usual lLockType, __Usual lOptions)
        {
            Default(ref lCursorType, -1);
            Default(ref lLockType, -1);
            Default(ref lOptions, -1);
            __Open(uSource, uConnection, (int)lCursorType, (int)lLockType, (int)lOptions);
        }

        /// <summary>
        /// A failed read of PageCount yields 0.
        /// </summary>
        public virtual int PageCount
        {
            get
            {
                try
                {
                    return oRs.PageCount;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual int PageSize
        {
            get
            {
                try
                {
                    return oRs.PageSize;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
            set
            {
                try
                {
                    oRs.PageSize = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Forwards ADO's count unchanged; a failed read yields 0. Recno compares positions against
        /// this value.
        /// </summary>
        public virtual int RecordCount
        {
            get
            {
                try
                {
                    return oRs.RecordCount;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual void Requery()
        {
            // Passes -1 as the options value.
            Requery(-1);
        }

        public virtual void Requery(int lOptions)
        {
            try
            {
                oRs.Requery(lOptions);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void Resync()
        {
            // Defaults to resyncing all records with all values, matching the overload's own
            // defaults.
            Resync((int)AffectEnum.AffectAll, (int)ResyncEnum.ResyncAllValues); // 3, 2
        }

        public virtual void Resync(__Usual lAffectRecords, __Usual lResyncValues)
        {
            try
            {
                Default(ref lAffectRecords, (int)AffectEnum.AffectAll); // 3
                Default(ref lResyncValues, (int)ResyncEnum.ResyncAllValues); // 2
                // Runs after Default, so only a value of the wrong type supplied by the caller is
                // rejected; the error is handled like any ADO error.
                EnforceNumeric(ref lAffectRecords);
                EnforceNumeric(ref lResyncValues);

                oRs.Resync((AffectEnum)(int)lAffectRecords, (ResyncEnum)(int)lResyncValues);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void Save(__Usual uDest, __Usual lPersistFormat)
        {
            try
            {
                // With no destination, null goes to ADO. The format defaults to PersistADTG.
                Default(ref uDest, (object)null);
                Default(ref lPersistFormat, (int)PersistFormatEnum.PersistADTG); // 0
                oRs.Save(__Usual.ToObject(uDest), (PersistFormatEnum)(int)lPersistFormat);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void Seek(__Array aKeys, __Usual uSeekOption)
        {
            try
            {
                SeekEnum lSeekOption = 0;
                // A NIL option becomes SeekFirstEQ; the key array goes through AdoUsual2Object
                // with the flag true.
                Default(ref uSeekOption, (int)Xs2Ado.Ado.SeekEnum.SeekFirstEQ); // 1
                lSeekOption = (SeekEnum)(int)uSeekOption;

                oRs.Seek(AdoUsual2Object(aKeys, true), lSeekOption);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual string Sort
        {
            get
            {
                try
                {
                    return oRs.Sort;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return string.Empty;
            }
            set
            {
                try
                {
                    oRs.Sort = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual object Source
        {
            get
            {
                try
                {
                    // The raw Source is passed through AdoObject2Usual and back to object, so it
                    // gets the same conversion as other returned values.
                    return __Usual.ToObject(AdoObject2Usual(oRs.Source));
                }
                catch (Exception e)
                {
                    HandleException(e);
                }

                // The fallback is NIL converted to an object, not null or an empty string.
                return __Usual.ToObject(__Usual._NIL);
            }

            set
            {
                // Strings go to the query-text setter; an AdoObject wrapper goes to the object
                // setter. Any other value, including null, is ignored without any error.
                if (value is string)
                {
                    string cQuery = (string)value;
                    __SourceString = cQuery;
                    return;
                }

                var oAdoObject = value as AdoObject;

                if (oAdoObject != null)
                {
                    __SourceObject = oAdoObject;
                }
            }
        }

        private AdoObject __SourceObject
        {
            set
            {
                try
                {
                    // Hands ADO the wrapper's Interface rather than the wrapper. Source only calls
                    // this with a non-null value.
                    oRs.Source = value.Interface;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        private string __SourceString
        {
            set
            {
                try
                {
                    oRs.Source = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Open/closed state as an int; Destroy closes only when this reads 1. A failed read yields
        /// 0.
        /// </summary>
        public virtual int State
        {
            get
            {
                try
                {
                    return oRs.State;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual int Status
        {
            get
            {
                try
                {
                    return oRs.Status;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual bool StayInSync
        {
            get
            {
                try
                {
                    return oRs.StayInSync;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return false;
            }
            set
            {
                try
                {
                    oRs.StayInSync = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Returns false both when ADO reports no support and when the check itself fails.
        /// </summary>
        public virtual bool Supports(int lCursorOptions)
        {
            bool bRes = false;
            try
            {
                bRes = oRs.Supports((CursorOptionEnum)lCursorOptions);
            }
            catch (Exception e)
            {
                HandleException(e);
            }

            return bRes;
        }

        public virtual void Update()
        {
            try
            {
                // Missing.Value for both arguments commits the current edit buffer as is.
                oRs.Update(Missing.Value, Missing.Value);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void Update(__Usual uFields, __Usual uValues)
        {
            try
            {
                // Field names and values are converted with the flag true, like AddNew.
                oRs.Update(AdoUsual2Object(uFields, true), AdoUsual2Object(uValues, true));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void UpdateBatch()
        {
            // Passes 3, AffectAll, so all pending batch changes are sent.
            UpdateBatch(3);
        }

        public virtual void UpdateBatch(int lAffectRecords)
        {
            try
            {
                oRs.UpdateBatch((AffectEnum)lAffectRecords);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        #region Xbase.RecordSet Method Map;

        /// <summary>
        /// Reads through the indexer, so numeric positions get the same CollectionBase shift. An
        /// index that is neither string, symbol nor numeric gives NIL.
        /// </summary>
        public virtual __Usual FieldGet(__Usual uField)
        {
            if (IsString(uField) || IsSymbol(uField))
            {
                string cFld = (string)uField;
                return this[cFld];
            }

            if (IsNumeric(uField))
            {
                int nFld = (int)uField;
                return this[nFld];
            }

            return __Usual._NIL;
        }

        /// <summary>
        /// Writes through the indexer and returns uValue even when the field type was not handled
        /// or the write failed.
        /// </summary>
        public virtual __Usual FieldPut(__Usual uField, __Usual uValue)
        {
            if (IsString(uField) || IsSymbol(uField))
            {
                string cFld = (string)uField;
                this[cFld] = uValue;
            }
            else if (IsNumeric(uField))
            {
                int nFld = (int)uField;
                this[nFld] = uValue;
            }

            return uValue;
        }

        #region GoXxxx() Methods

        public virtual bool GoTop()
        {
            try
            {
                // MoveFirst catches its own errors. GoTop returns false only if an exception gets
                // out of MoveFirst, for example if HandleException rethrows.
                MoveFirst();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Default is a step of 1. The result is a bool stored in a __Usual, and it is false only
        /// when an exception escapes the move calls.
        /// </summary>
        public virtual __Usual Skip(__Usual nToSkip)
        {
            int nSkip;
            try
            {
                Default(ref nToSkip, 1);

                nSkip = (int)nToSkip;

                if (nSkip == 1)
                {
                    MoveNext();
                }
                else if (nSkip == -1)
                {
                    MovePrevious();
                }
                else
                {
                    // Other steps, including 0 and any larger jump, go through Move relative to
                    // the current record.
                    Move(nSkip, (int)BookmarkEnum.BookmarkCurrent);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        public virtual bool GoBottom()
        {
            try
            {
                MoveLast();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets AbsolutePosition directly with no mapping. The property catches its own errors, so
        /// false appears only if one escapes.
        /// </summary>
        public virtual bool Goto(int nPos)
        {
            try
            {
                AbsolutePosition = nPos;
            }
            catch
            {
                return false;
            }
            return true;
        }

        #endregion GoXxxx() Methods

        public virtual int Recno
        {
            get
            {
                // Maps ADO's special negative positions to Xbase record numbers. For example, with
                // 10 records, EOF gives 11, while BOF and an unknown position give 1.
                int nPos = AbsolutePosition;

                if (nPos == (int)PositionEnum.PosBOF)
                    nPos = 1;
                else if (nPos == (int)PositionEnum.PosEOF)
                    nPos = this.RecordCount + 1;
                else if (nPos == (int)PositionEnum.PosUnknown)
                    nPos = 1;
                else if (nPos > this.RecordCount)
                    nPos = this.RecordCount;
                else if (nPos < 0)
                    nPos = 1;

                return nPos;
            }
            // Writes the number straight to AbsolutePosition without the inverse of the getter's
            // mapping.
            set => AbsolutePosition = value;
        }

        #endregion Xbase.RecordSet Method Map
    }
}
