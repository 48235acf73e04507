// Stand-in for the ADO COM interop (Xs2Ado.Ado): the interfaces and coclass interfaces the wrapper calls.
using System.Collections;

namespace Xs2Ado.Ado
{
    public interface _ADO { Properties Properties { get; } }

    public interface _Collection : IEnumerable
    {
        int Count { get; }
        void Refresh();
    }

    public interface _DynaCollection : _Collection
    {
        void Append(object Object);
        void Delete(object Index);
    }

    public interface Property
    {
        object Value { get; set; }
        string Name { get; }
        DataTypeEnum Type { get; }
        int Attributes { get; set; }
    }

    public interface Properties : _Collection { Property this[object Index] { get; } }

    public interface Error
    {
        int Number { get; }
        string Source { get; }
        string Description { get; }
        string HelpFile { get; }
        int HelpContext { get; }
        string SQLState { get; }
        int NativeError { get; }
    }

    public interface Errors : _Collection
    {
        Error this[object Index] { get; }
        void Clear();
    }

    /// <summary>
    /// Unlike ADO's Field, this one has no Status property.
    /// </summary>
    public interface Field : _ADO
    {
        int ActualSize { get; }
        int Attributes { get; set; }
        int DefinedSize { get; set; }
        string Name { get; }
        DataTypeEnum Type { get; set; }
        object Value { get; set; }
        byte Precision { get; set; }
        byte NumericScale { get; set; }
        object OriginalValue { get; }
        object UnderlyingValue { get; }
        object DataFormat { get; set; }
        void AppendChunk(object Data);
        object GetChunk(int Length);
    }

    public interface Fields : _Collection
    {
        Field this[object Index] { get; }
        void Append(string Name, DataTypeEnum Type, int DefinedSize = 0, FieldAttributeEnum Attrib = FieldAttributeEnum.adFldUnspecified, object FieldValue = null);
        void Delete(object Index);
    }

    public interface _Parameter : _ADO
    {
        string Name { get; set; }
        object Value { get; set; }
        DataTypeEnum Type { get; set; }
        ParameterDirectionEnum Direction { get; set; }
        byte Precision { get; set; }
        byte NumericScale { get; set; }
        int Size { get; set; }
        int Attributes { get; set; }
        void AppendChunk(object Val);
    }

    public interface Parameter : _Parameter { }

    public interface Parameters : _DynaCollection { Parameter this[object Index] { get; } }

    public interface _Connection : _ADO
    {
        string ConnectionString { get; set; }
        int CommandTimeout { get; set; }
        int ConnectionTimeout { get; set; }
        string Version { get; }
        void Close();
        Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1);
        int BeginTrans();
        void CommitTrans();
        void RollbackTrans();
        void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1);
        Errors Errors { get; }
        string DefaultDatabase { get; set; }
        IsolationLevelEnum IsolationLevel { get; set; }
        int Attributes { get; set; }
        CursorLocationEnum CursorLocation { get; set; }
        ConnectModeEnum Mode { get; set; }
        string Provider { get; set; }
        int State { get; }
        /// <summary>
        /// Restrictions and SchemaID must both be passed here, while ADO's OpenSchema takes them as
        /// optional arguments.
        /// </summary>
        Recordset OpenSchema(SchemaEnum Schema, object Restrictions, object SchemaID);
        void Cancel();
    }

    public interface Connection : _Connection { }

    public interface _Command : _ADO
    {
        object ActiveConnection { get; set; }
        string CommandText { get; set; }
        int CommandTimeout { get; set; }
        bool Prepared { get; set; }
        Recordset Execute(out object RecordsAffected, ref object Parameters, int Options = -1);
        Parameter CreateParameter(string Name = "", DataTypeEnum Type = DataTypeEnum.adEmpty, ParameterDirectionEnum Direction = ParameterDirectionEnum.adParamInput, int Size = 0, object Value = null);
        Parameters Parameters { get; }
        CommandTypeEnum CommandType { get; set; }
        string Name { get; set; }
        int State { get; }
        void Cancel();
        object CommandStream { get; set; }
        string Dialect { get; set; }
        bool NamedParameters { get; set; }
    }

    public interface Command : _Command { }

    public interface _Recordset : _ADO
    {
        PositionEnum AbsolutePage { get; set; }
        object ActiveConnection { get; set; }
        bool BOF { get; }
        object Bookmark { get; set; }
        int CacheSize { get; set; }
        CursorTypeEnum CursorType { get; set; }
        bool EOF { get; }
        Fields Fields { get; }
        LockTypeEnum LockType { get; set; }
        int MaxRecords { get; set; }
        int RecordCount { get; }
        object Source { get; set; }
        /// <summary>
        /// FieldList and Values are required here, whereas ADO's AddNew lets both be left out, so a
        /// bare AddNew() call does not compile against this interface.
        /// </summary>
        void AddNew(object FieldList, object Values);
        void CancelUpdate();
        void Close();
        void Delete(AffectEnum AffectRecords = AffectEnum.AffectCurrent);
        object GetRows(int Rows = -1, object Start = null, object Fields = null);
        void Move(int NumRecords, object Start = null);
        void MoveNext();
        void MovePrevious();
        void MoveFirst();
        void MoveLast();
        void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified, LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1);
        void Requery(int Options = -1);
        /// <summary>
        /// Fields and Values are required here, whereas ADO's Update lets both be left out, so a
        /// bare Update() call does not compile against this interface.
        /// </summary>
        void Update(object Fields, object Values);
        PositionEnum AbsolutePosition { get; set; }
        Command ActiveCommand { get; }
        CursorLocationEnum CursorLocation { get; set; }
        Recordset NextRecordset(out object RecordsAffected);
        bool Supports(CursorOptionEnum CursorOptions);
        object get_Collect(object Index);
        void set_Collect(object Index, object value);
        EditModeEnum EditMode { get; }
        object Filter { get; set; }
        int PageCount { get; }
        int PageSize { get; set; }
        string Sort { get; set; }
        int Status { get; }
        int State { get; }
        Recordset Clone(LockTypeEnum LockType = LockTypeEnum.adLockUnspecified);
        void UpdateBatch(AffectEnum AffectRecords = AffectEnum.AffectAll);
        void CancelBatch(AffectEnum AffectRecords = AffectEnum.AffectAll);
        object DataSource { get; set; }
        void Save(object Destination, PersistFormatEnum PersistFormat = PersistFormatEnum.PersistADTG);
        void Cancel();
        string GetString(StringFormatEnum StringFormat = StringFormatEnum.ClipString, int NumRows = -1, string ColumnDelimeter = "", string RowDelimeter = "", string NullExpr = "");
        CompareEnum CompareBookmarks(object Bookmark1, object Bookmark2);
        void Find(string Criteria, int SkipRecords = 0, SearchDirectionEnum SearchDirection = SearchDirectionEnum.adSearchForward, object Start = null);
        void Resync(AffectEnum AffectRecords = AffectEnum.AffectAll, ResyncEnum ResyncValues = ResyncEnum.ResyncAllValues);
        void Seek(object KeyValues, SeekEnum SeekOption = SeekEnum.SeekFirstEQ);
        string Index { get; set; }
        MarshalOptionsEnum MarshalOptions { get; set; }
        bool StayInSync { get; set; }
        string DataMember { get; set; }
    }

    public interface Recordset : _Recordset { }

    public interface _Stream
    {
        int Size { get; }
        bool EOS { get; }
        int Position { get; set; }
        StreamTypeEnum Type { get; set; }
        LineSeparatorEnum LineSeparator { get; set; }
        ObjectStateEnum State { get; }
        ConnectModeEnum Mode { get; set; }
        string Charset { get; set; }
        object Read(int NumBytes = -1);
        void Open(object Source, ConnectModeEnum Mode = ConnectModeEnum.adModeUnknown, StreamOpenOptionsEnum Options = StreamOpenOptionsEnum.adOpenStreamUnspecified, string UserName = "", string Password = "");
        void Close();
        void SkipLine();
        void Write(object Buffer);
        void SetEOS();
        void SaveToFile(string FileName, SaveOptionsEnum Options = SaveOptionsEnum.adSaveCreateNotExist);
        void LoadFromFile(string FileName);
        string ReadText(int NumChars = -1);
        void WriteText(string Data, StreamWriteEnum Options = StreamWriteEnum.adWriteChar);
        void Flush();
        void Cancel();
    }

    public interface Stream : _Stream { }

    public interface _Record : _ADO
    {
        object ActiveConnection { get; set; }
        ObjectStateEnum State { get; }
        object Source { get; set; }
        ConnectModeEnum Mode { get; set; }
        string ParentURL { get; }
        string MoveRecord(string Source = "", string Destination = "", string UserName = "", string Password = "", MoveRecordOptionsEnum Options = MoveRecordOptionsEnum.adMoveUnspecified, bool Async = false);
        string CopyRecord(string Source = "", string Destination = "", string UserName = "", string Password = "", CopyRecordOptionsEnum Options = CopyRecordOptionsEnum.adCopyUnspecified, bool Async = false);
        void DeleteRecord(string Source = "", bool Async = false);
        void Open(object Source, object ActiveConnection, ConnectModeEnum Mode = ConnectModeEnum.adModeUnknown, RecordCreateOptionsEnum CreateOptions = RecordCreateOptionsEnum.adFailIfNotExists, RecordOpenOptionsEnum Options = RecordOpenOptionsEnum.adOpenRecordUnspecified, string UserName = "", string Password = "");
        void Close();
        Fields Fields { get; }
        RecordTypeEnum RecordType { get; }
        Recordset GetChildren();
        void Cancel();
    }

    public interface Record : _Record { }
}
