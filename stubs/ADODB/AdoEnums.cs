// Stand-in for the ADO COM interop (Xs2Ado.Ado): the enumerations with ADO's own values.
namespace Xs2Ado.Ado
{
    public enum CursorTypeEnum { adOpenUnspecified = -1, adOpenForwardOnly = 0, adOpenKeyset = 1, adOpenDynamic = 2, adOpenStatic = 3 }
    public enum LockTypeEnum { adLockUnspecified = -1, adLockReadOnly = 1, adLockPessimistic = 2, adLockOptimistic = 3, adLockBatchOptimistic = 4 }
    public enum CursorLocationEnum { adUseNone = 1, adUseServer = 2, adUseClient = 3, adUseClientBatch = 3 }
    public enum CommandTypeEnum { adCmdUnspecified = -1, adCmdText = 1, adCmdTable = 2, adCmdStoredProc = 4, adCmdUnknown = 8, adCmdFile = 256, adCmdTableDirect = 512 }
    public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1, adStateConnecting = 2, adStateExecuting = 4, adStateFetching = 8 }
    public enum ConnectModeEnum { adModeUnknown = 0, adModeRead = 1, adModeWrite = 2, adModeReadWrite = 3, adModeShareDenyRead = 4, adModeShareDenyWrite = 8, adModeShareExclusive = 12, adModeShareDenyNone = 16, adModeRecursive = 0x400000 }
    public enum IsolationLevelEnum { adXactUnspecified = -1, adXactChaos = 16, adXactReadUncommitted = 256, adXactBrowse = 256, adXactCursorStability = 4096, adXactReadCommitted = 4096, adXactRepeatableRead = 65536, adXactSerializable = 1048576, adXactIsolated = 1048576 }
    public enum ParameterDirectionEnum { adParamUnknown = 0, adParamInput = 1, adParamOutput = 2, adParamInputOutput = 3, adParamReturnValue = 4 }
    public enum EditModeEnum { adEditNone = 0, adEditInProgress = 1, adEditAdd = 2, adEditDelete = 4 }
    /// <summary>
    /// Only the first five of ADO's record status flags are listed; ADO also defines flags such as
    /// adRecInvalid (0x10) and adRecMultipleChanges (0x40), which have no member here.
    /// </summary>
    public enum RecordStatusEnum { adRecOK = 0, adRecNew = 1, adRecModified = 2, adRecDeleted = 4, adRecUnmodified = 8 }
    public enum PositionEnum { PosUnknown = -1, PosBOF = -2, PosEOF = -3 }
    public enum AffectEnum { AffectCurrent = 1, AffectGroup = 2, AffectAll = 3, AffectAllChapters = 4 }
    public enum ResyncEnum { ResyncUnderlyingValues = 1, ResyncAllValues = 2 }
    public enum SeekEnum { SeekFirstEQ = 1, SeekLastEQ = 2, SeekAfterEQ = 4, SeekAfter = 8, SeekBeforeEQ = 16, SeekBefore = 32 }
    public enum BookmarkEnum { BookmarkCurrent = 0, BookmarkFirst = 1, BookmarkLast = 2 }
    public enum GetRowsOptionEnum { GetRowsRest = -1 }
    public enum StringFormatEnum { ClipString = 2 }
    public enum PersistFormatEnum { PersistADTG = 0, PersistXML = 1 }
    public enum SearchDirectionEnum { adSearchBackward = -1, adSearchForward = 1 }
    public enum CompareEnum { adCompareLessThan = 0, adCompareEqual = 1, adCompareGreaterThan = 2, adCompareNotEqual = 3, adCompareNotComparable = 4 }
    public enum MarshalOptionsEnum { adMarshalAll = 0, adMarshalModifiedOnly = 1 }
    public enum FilterGroupEnum { adFilterNone = 0, adFilterPendingRecords = 1, adFilterAffectedRecords = 2, adFilterFetchedRecords = 3, adFilterConflictingRecords = 5 }
    public enum CursorOptionEnum
    {
        adHoldRecords = 0x100, adMovePrevious = 0x200, adBookmark = 0x2000, adApproxPosition = 0x4000, adUpdateBatch = 0x10000,
        adResync = 0x20000, adNotify = 0x40000, adFind = 0x80000, adSeek = 0x400000, adIndex = 0x800000,
        adAddNew = 0x1000400, adDelete = 0x1000800, adUpdate = 0x1008000
    }
    /// <summary>
    /// Holds nine of ADO's schema kinds, while ADO defines many more, such as
    /// adSchemaProviderSpecific (-1) and adSchemaCharacterSets (2); casting one of those numbers
    /// gives an unnamed value here.
    /// </summary>
    public enum SchemaEnum
    {
        adSchemaCatalogs = 1, adSchemaColumns = 4, adSchemaIndexes = 12, adSchemaProcedures = 16, adSchemaTables = 20,
        adSchemaProviderTypes = 22, adSchemaViews = 23, adSchemaForeignKeys = 27, adSchemaPrimaryKeys = 28
    }
    public enum DataTypeEnum
    {
        adEmpty = 0, adSmallInt = 2, adInteger = 3, adSingle = 4, adDouble = 5, adCurrency = 6, adDate = 7, adBSTR = 8,
        adIDispatch = 9, adError = 10, adBoolean = 11, adVariant = 12, adIUnknown = 13, adDecimal = 14, adTinyInt = 16,
        adUnsignedTinyInt = 17, adUnsignedSmallInt = 18, adUnsignedInt = 19, adBigInt = 20, adUnsignedBigInt = 21,
        adFileTime = 64, adGUID = 72, adBinary = 128, adChar = 129, adWChar = 130, adNumeric = 131, adUserDefined = 132,
        adDBDate = 133, adDBTime = 134, adDBTimeStamp = 135, adChapter = 136, adPropVariant = 138, adVarNumeric = 139,
        adVarChar = 200, adLongVarChar = 201, adVarWChar = 202, adLongVarWChar = 203, adVarBinary = 204, adLongVarBinary = 205,
        adArray = 0x2000
    }
    /// <summary>
    /// A subset of ADO's field attribute flags: ADO also has adFldIsChapter (0x2000) and
    /// adFldNegativeScale (0x4000), among others, which are missing here.
    /// </summary>
    public enum FieldAttributeEnum
    {
        adFldUnspecified = -1, adFldMayDefer = 2, adFldUpdatable = 4, adFldUnknownUpdatable = 8, adFldFixed = 0x10,
        adFldIsNullable = 0x20, adFldMayBeNull = 0x40, adFldLong = 0x80, adFldRowID = 0x100, adFldRowVersion = 0x200,
        adFldCacheDeferred = 0x1000, adFldKeyColumn = 0x8000
    }
    public enum StreamTypeEnum { adTypeBinary = 1, adTypeText = 2 }
    public enum LineSeparatorEnum { adCRLF = -1, adLF = 10, adCR = 13 }
    public enum StreamOpenOptionsEnum { adOpenStreamUnspecified = -1, adOpenStreamAsync = 1, adOpenStreamFromRecord = 4 }
    public enum StreamWriteEnum { adWriteChar = 0, adWriteLine = 1 }
    public enum StreamReadEnum { adReadLine = -2, adReadAll = -1 }
    public enum SaveOptionsEnum { adSaveCreateNotExist = 1, adSaveCreateOverWrite = 2 }
    public enum CopyRecordOptionsEnum { adCopyUnspecified = -1, adCopyOverWrite = 1, adCopyNonRecursive = 2, adCopyAllowEmulation = 4 }
    public enum MoveRecordOptionsEnum { adMoveUnspecified = -1, adMoveOverWrite = 1, adMoveDontUpdateLinks = 2, adMoveAllowEmulation = 4 }
    public enum RecordCreateOptionsEnum { adFailIfNotExists = -1, adCreateNonCollection = 0, adCreateCollection = 0x2000, adOpenIfExists = 0x2000000, adCreateOverwrite = 0x4000000, adCreateStructDoc = unchecked((int)0x80000000) }
    public enum RecordOpenOptionsEnum { adOpenRecordUnspecified = -1, adOpenAsync = 0x1000, adDelayFetchStream = 0x4000, adDelayFetchFields = 0x8000, adOpenSource = 0x800000, adOpenExecuteCommand = 0x10000 }
    public enum RecordTypeEnum { adSimpleRecord = 0, adCollectionRecord = 1, adStructDoc = 2 }
}
