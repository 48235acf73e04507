using Ex = System.Threading.Tasks;

#pragma warning disable CS1591
#pragma warning disable CS0219
#pragma warning disable CS0162

#pragma warning disable 1591

/// <summary>
/// Each field is set once, when the class is initialized, through the implicit conversion from
/// string to symbol, so every reader shares the same symbol instance.
/// </summary>
internal static class SymbolNames
{
	internal static readonly XSharp.__Symbol ___buildrelationstring = "__BUILDRELATIONSTRING"; 

	internal static readonly XSharp.__Symbol ___newrecordset = "__NEWRECORDSET"; 

	internal static readonly XSharp.__Symbol _append = "APPEND"; 

	internal static readonly XSharp.__Symbol _clearrelation = "CLEARRELATION"; 

	/// <summary>
	/// ClearRelation sends this symbol with code 25 to each child in aChildren, because those
	/// entries are usuals and are not typed as servers.
	/// </summary>
	internal static readonly XSharp.__Symbol _notify = "NOTIFY"; 

	internal static readonly XSharp.__Symbol _relation = "RELATION"; 

	internal static readonly XSharp.__Symbol _setrelation = "SETRELATION"; 

	internal static readonly XSharp.__Symbol _init = "INIT"; 

	internal static readonly XSharp.__Symbol _bookmark = "BOOKMARK"; 

	internal static readonly XSharp.__Symbol _close = "CLOSE"; 

	internal static readonly XSharp.__Symbol _commit = "COMMIT"; 

	internal static readonly XSharp.__Symbol _delete = "DELETE"; 

	internal static readonly XSharp.__Symbol _error = "ERROR"; 

	internal static readonly XSharp.__Symbol _unknown = "UNKNOWN"; 

	internal static readonly XSharp.__Symbol _fieldgetformatted = "FIELDGETFORMATTED"; 

	internal static readonly XSharp.__Symbol _fieldput = "FIELDPUT"; 

	internal static readonly XSharp.__Symbol _null = "NULL"; 

	internal static readonly XSharp.__Symbol _empty = "EMPTY"; 

	internal static readonly XSharp.__Symbol _fieldvalidate = "FIELDVALIDATE"; 

	internal static readonly XSharp.__Symbol _filter = "FILTER"; 

	internal static readonly XSharp.__Symbol _find = "FIND"; 

	internal static readonly XSharp.__Symbol _fieldget = "FIELDGET"; 

	internal static readonly XSharp.__Symbol _gobottom = "GOBOTTOM"; 

	internal static readonly XSharp.__Symbol _goto = "GOTO"; 

	internal static readonly XSharp.__Symbol _gotop = "GOTOP"; 

	internal static readonly XSharp.__Symbol _name = "NAME"; 

	internal static readonly XSharp.__Symbol _orderby = "ORDERBY"; 

	internal static readonly XSharp.__Symbol _refresh = "REFRESH"; 

	internal static readonly XSharp.__Symbol _requery = "REQUERY"; 

	internal static readonly XSharp.__Symbol _resync = "RESYNC"; 

	internal static readonly XSharp.__Symbol _seek = "SEEK"; 

	internal static readonly XSharp.__Symbol _setindex = "SETINDEX"; 

	internal static readonly XSharp.__Symbol _setdatafield = "SETDATAFIELD"; 

	internal static readonly XSharp.__Symbol _datafield = "DATAFIELD"; 

	internal static readonly XSharp.__Symbol _setrecordset = "SETRECORDSET"; 

	internal static readonly XSharp.__Symbol _skip = "SKIP"; 

	internal static readonly XSharp.__Symbol _adocommand = "ADOCOMMAND"; 

	internal static readonly XSharp.__Symbol _adostream = "ADOSTREAM"; 

	internal static readonly XSharp.__Symbol _source = "SOURCE"; 
}
