// 010's own symbol tables Symbols and solreTor.bBrowser.Globals (in a one-assembly build these names bound to 007's classes).
internal class Symbols : solreTor.bBrowser.Globals
{
}

namespace solreTor.bBrowser
{
	/// <summary>
	/// Holds __Symbol values as static readonly fields, created once when the class initializes.
	/// Symbols inherits from it, so code can reach each field through either class name. __Symbol
	/// is not a compile-time constant type, which is why these are readonly fields rather than
	/// const.
	/// </summary>
	internal class Globals
	{
		/// <summary>
		/// As a const, this value is copied into this assembly at compile time. A change to
		/// welveDor's value takes effect here only after a rebuild.
		/// </summary>
		internal const int BRI_ROWHEIGHT = welveDor.Functions.BRI_ROWHEIGHT;
		/// <summary>
		/// Each field name is an underscore followed by the symbol text in lower case.
		/// __FORMDIALOGWINDOW keeps its own two underscores, which gives ___formdialogwindow.
		/// </summary>
		internal static readonly XSharp.__Symbol ___formdialogwindow = new XSharp.__Symbol("__FORMDIALOGWINDOW");
		internal static readonly XSharp.__Symbol ___windapp = new XSharp.__Symbol("__WINDAPP");
		/// <summary>
		/// The fields are sorted alphabetically by their symbol text from here to _title.
		/// </summary>
		internal static readonly XSharp.__Symbol _absolute = new XSharp.__Symbol("ABSOLUTE");
		internal static readonly XSharp.__Symbol _adorecordset = new XSharp.__Symbol("ADORECORDSET");
		internal static readonly XSharp.__Symbol _adoserver = new XSharp.__Symbol("ADOSERVER");
		internal static readonly XSharp.__Symbol _all = new XSharp.__Symbol("ALL");
		internal static readonly XSharp.__Symbol _allwithout = new XSharp.__Symbol("ALLWITHOUT");
		internal static readonly XSharp.__Symbol _always = new XSharp.__Symbol("ALWAYS");
		internal static readonly XSharp.__Symbol _appwindow = new XSharp.__Symbol("APPWINDOW");
		internal static readonly XSharp.__Symbol _auto = new XSharp.__Symbol("AUTO");
		internal static readonly XSharp.__Symbol _barrayserver = new XSharp.__Symbol("BARRAYSERVER");
		internal static readonly XSharp.__Symbol _bbrowser = new XSharp.__Symbol("BBROWSER");
		internal static readonly XSharp.__Symbol _bcodeblock = new XSharp.__Symbol("BCODEBLOCK");
		internal static readonly XSharp.__Symbol _bdatacolumn = new XSharp.__Symbol("BDATACOLUMN");
		internal static readonly XSharp.__Symbol _bdbserver = new XSharp.__Symbol("BDBSERVER");
		/// <summary>
		/// BGRID follows BDBSERVER and precedes BIMAGECACHE, which keeps the alphabetical order.
		/// </summary>
		internal static readonly XSharp.__Symbol _bgrid = new XSharp.__Symbol("BGRID");
		internal static readonly XSharp.__Symbol _bimagecache = new XSharp.__Symbol("BIMAGECACHE");
		internal static readonly XSharp.__Symbol _binfoinreadprocess = new XSharp.__Symbol("BINFOINREADPROCESS");
		internal static readonly XSharp.__Symbol _block = new XSharp.__Symbol("BLOCK");
		internal static readonly XSharp.__Symbol _brecordgroup = new XSharp.__Symbol("BRECORDGROUP");
		internal static readonly XSharp.__Symbol _brecordgroupitem = new XSharp.__Symbol("BRECORDGROUPITEM");
		internal static readonly XSharp.__Symbol _brtfdocument = new XSharp.__Symbol("BRTFDOCUMENT");
		internal static readonly XSharp.__Symbol _bsqlcache = new XSharp.__Symbol("BSQLCACHE");
		internal static readonly XSharp.__Symbol _bvirtualserver = new XSharp.__Symbol("BVIRTUALSERVER");
		/// <summary>
		/// The CAPTION names come as a group: the plain name, then its click and double-click
		/// forms. The CELL, FOOTER, RECORDGROUP and SELECTOR groups follow the same pattern.
		/// </summary>
		internal static readonly XSharp.__Symbol _caption = new XSharp.__Symbol("CAPTION");
		internal static readonly XSharp.__Symbol _captionclick = new XSharp.__Symbol("CAPTIONCLICK");
		internal static readonly XSharp.__Symbol _captiondoubleclick = new XSharp.__Symbol("CAPTIONDOUBLECLICK");
		/// <summary>
		/// The CELL group starts here and runs through CELLTOOLTIP, sorted by suffix.
		/// </summary>
		internal static readonly XSharp.__Symbol _cell = new XSharp.__Symbol("CELL");
		internal static readonly XSharp.__Symbol _cellclick = new XSharp.__Symbol("CELLCLICK");
		internal static readonly XSharp.__Symbol _celldoubleclick = new XSharp.__Symbol("CELLDOUBLECLICK");
		internal static readonly XSharp.__Symbol _celldragdrop = new XSharp.__Symbol("CELLDRAGDROP");
		internal static readonly XSharp.__Symbol _celldragselect = new XSharp.__Symbol("CELLDRAGSELECT");
		internal static readonly XSharp.__Symbol _celledit = new XSharp.__Symbol("CELLEDIT");
		internal static readonly XSharp.__Symbol _cellgroupclick = new XSharp.__Symbol("CELLGROUPCLICK");
		internal static readonly XSharp.__Symbol _cellgroupdoubleclick = new XSharp.__Symbol("CELLGROUPDOUBLECLICK");
		internal static readonly XSharp.__Symbol _cellgroupmove = new XSharp.__Symbol("CELLGROUPMOVE");
		internal static readonly XSharp.__Symbol _cellgroupresize = new XSharp.__Symbol("CELLGROUPRESIZE");
		internal static readonly XSharp.__Symbol _cellgroups = new XSharp.__Symbol("CELLGROUPS");
		internal static readonly XSharp.__Symbol _cellselect = new XSharp.__Symbol("CELLSELECT");
		internal static readonly XSharp.__Symbol _celltooltip = new XSharp.__Symbol("CELLTOOLTIP");
		internal static readonly XSharp.__Symbol _checkbox = new XSharp.__Symbol("CHECKBOX");
		internal static readonly XSharp.__Symbol _children = new XSharp.__Symbol("CHILDREN");
		internal static readonly XSharp.__Symbol _columnclass = new XSharp.__Symbol("COLUMNCLASS");
		internal static readonly XSharp.__Symbol _columnmove = new XSharp.__Symbol("COLUMNMOVE");
		internal static readonly XSharp.__Symbol _columnresize = new XSharp.__Symbol("COLUMNRESIZE");
		internal static readonly XSharp.__Symbol _combobox = new XSharp.__Symbol("COMBOBOX");
		internal static readonly XSharp.__Symbol _comboedit = new XSharp.__Symbol("COMBOEDIT");
		internal static readonly XSharp.__Symbol _commit = new XSharp.__Symbol("COMMIT");
		internal static readonly XSharp.__Symbol _controlfocuschange = new XSharp.__Symbol("CONTROLFOCUSCHANGE");
		internal static readonly XSharp.__Symbol _current = new XSharp.__Symbol("CURRENT");
		internal static readonly XSharp.__Symbol _data = new XSharp.__Symbol("DATA");
		/// <summary>
		/// DATAWINDOW and DIALOGWINDOW sit near the two underscore-prefixed window symbols above
		/// only because of sorting.
		/// </summary>
		internal static readonly XSharp.__Symbol _datawindow = new XSharp.__Symbol("DATAWINDOW");
		internal static readonly XSharp.__Symbol _dbase = new XSharp.__Symbol("DBASE");
		internal static readonly XSharp.__Symbol _dbserver = new XSharp.__Symbol("DBSERVER");
		internal static readonly XSharp.__Symbol _dialogwindow = new XSharp.__Symbol("DIALOGWINDOW");
		internal static readonly XSharp.__Symbol _drawvalue = new XSharp.__Symbol("DRAWVALUE");
		internal static readonly XSharp.__Symbol _dynamicarea = new XSharp.__Symbol("DYNAMICAREA");
		internal static readonly XSharp.__Symbol _editable = new XSharp.__Symbol("EDITABLE");
		internal static readonly XSharp.__Symbol _eofrecno = new XSharp.__Symbol("EOFRECNO");
		internal static readonly XSharp.__Symbol _eval = new XSharp.__Symbol("EVAL");
		internal static readonly XSharp.__Symbol _excel = new XSharp.__Symbol("EXCEL");
		internal static readonly XSharp.__Symbol _field = new XSharp.__Symbol("FIELD");
		internal static readonly XSharp.__Symbol _filter = new XSharp.__Symbol("FILTER");
		internal static readonly XSharp.__Symbol _first = new XSharp.__Symbol("FIRST");
		internal static readonly XSharp.__Symbol _firstcell = new XSharp.__Symbol("FIRSTCELL");
		internal static readonly XSharp.__Symbol _font = new XSharp.__Symbol("FONT");
		/// <summary>
		/// FOOTER and its click forms follow the pattern of CAPTION and CELL.
		/// </summary>
		internal static readonly XSharp.__Symbol _footer = new XSharp.__Symbol("FOOTER");
		internal static readonly XSharp.__Symbol _footerclick = new XSharp.__Symbol("FOOTERCLICK");
		internal static readonly XSharp.__Symbol _footerdoubleclick = new XSharp.__Symbol("FOOTERDOUBLECLICK");
		internal static readonly XSharp.__Symbol _fromcolumn = new XSharp.__Symbol("FROMCOLUMN");
		internal static readonly XSharp.__Symbol _fromline = new XSharp.__Symbol("FROMLINE");
		internal static readonly XSharp.__Symbol _horizontal = new XSharp.__Symbol("HORIZONTAL");
		internal static readonly XSharp.__Symbol _icon = new XSharp.__Symbol("ICON");
		internal static readonly XSharp.__Symbol _imagecacheclass = new XSharp.__Symbol("IMAGECACHECLASS");
		internal static readonly XSharp.__Symbol _indexord = new XSharp.__Symbol("INDEXORD");
		internal static readonly XSharp.__Symbol _info = new XSharp.__Symbol("INFO");
		internal static readonly XSharp.__Symbol _last = new XSharp.__Symbol("LAST");
		internal static readonly XSharp.__Symbol _lastrec = new XSharp.__Symbol("LASTREC");
		internal static readonly XSharp.__Symbol _lastrow = new XSharp.__Symbol("LASTROW");
		/// <summary>
		/// LINE, LINEBACKWARDS and LINEFORWARDS pair with PAGEBACKWARDS and PAGEFORWARDS further
		/// down; all are kept in alphabetical position.
		/// </summary>
		internal static readonly XSharp.__Symbol _line = new XSharp.__Symbol("LINE");
		internal static readonly XSharp.__Symbol _linebackwards = new XSharp.__Symbol("LINEBACKWARDS");
		internal static readonly XSharp.__Symbol _lineforwards = new XSharp.__Symbol("LINEFORWARDS");
		/// <summary>
		/// MULTIPLE is followed by its IN COLUMN and IN ROW forms, the same prefix-then-suffix
		/// order.
		/// </summary>
		internal static readonly XSharp.__Symbol _multiple = new XSharp.__Symbol("MULTIPLE");
		internal static readonly XSharp.__Symbol _multipleincolumn = new XSharp.__Symbol("MULTIPLEINCOLUMN");
		internal static readonly XSharp.__Symbol _multipleinrow = new XSharp.__Symbol("MULTIPLEINROW");
		internal static readonly XSharp.__Symbol _newblockfrom = new XSharp.__Symbol("NEWBLOCKFROM");
		internal static readonly XSharp.__Symbol _newblockto = new XSharp.__Symbol("NEWBLOCKTO");
		internal static readonly XSharp.__Symbol _next = new XSharp.__Symbol("NEXT");
		internal static readonly XSharp.__Symbol _none = new XSharp.__Symbol("NONE");
		internal static readonly XSharp.__Symbol _onlywhenlastclient = new XSharp.__Symbol("ONLYWHENLASTCLIENT");
		internal static readonly XSharp.__Symbol _opendatacolumn = new XSharp.__Symbol("OPENDATACOLUMN");
		internal static readonly XSharp.__Symbol _pagebackwards = new XSharp.__Symbol("PAGEBACKWARDS");
		internal static readonly XSharp.__Symbol _pageforwards = new XSharp.__Symbol("PAGEFORWARDS");
		internal static readonly XSharp.__Symbol _permanent = new XSharp.__Symbol("PERMANENT");
		internal static readonly XSharp.__Symbol _previous = new XSharp.__Symbol("PREVIOUS");
		internal static readonly XSharp.__Symbol _pushbutton = new XSharp.__Symbol("PUSHBUTTON");
		internal static readonly XSharp.__Symbol _rddname = new XSharp.__Symbol("RDDNAME");
		internal static readonly XSharp.__Symbol _reccount = new XSharp.__Symbol("RECCOUNT");
		/// <summary>
		/// The RECORD group runs from RECORDAPPEND to RECORDSAVE. The RECORDGROUP entries sit
		/// inside it because of sorting.
		/// </summary>
		internal static readonly XSharp.__Symbol _recordappend = new XSharp.__Symbol("RECORDAPPEND");
		internal static readonly XSharp.__Symbol _recordfilter = new XSharp.__Symbol("RECORDFILTER");
		internal static readonly XSharp.__Symbol _recordfilterflags = new XSharp.__Symbol("RECORDFILTERFLAGS");
		internal static readonly XSharp.__Symbol _recordfiltermode = new XSharp.__Symbol("RECORDFILTERMODE");
		/// <summary>
		/// The RECORDGROUP entries mirror the CELLGROUP ones: click, double click, header, item
		/// open and close, and the plural list name.
		/// </summary>
		internal static readonly XSharp.__Symbol _recordgroupclick = new XSharp.__Symbol("RECORDGROUPCLICK");
		internal static readonly XSharp.__Symbol _recordgroupdoubleclick = new XSharp.__Symbol("RECORDGROUPDOUBLECLICK");
		internal static readonly XSharp.__Symbol _recordgroupheader = new XSharp.__Symbol("RECORDGROUPHEADER");
		internal static readonly XSharp.__Symbol _recordgroupitemclose = new XSharp.__Symbol("RECORDGROUPITEMCLOSE");
		internal static readonly XSharp.__Symbol _recordgroupitemopen = new XSharp.__Symbol("RECORDGROUPITEMOPEN");
		internal static readonly XSharp.__Symbol _recordgroups = new XSharp.__Symbol("RECORDGROUPS");
		internal static readonly XSharp.__Symbol _recordrelease = new XSharp.__Symbol("RECORDRELEASE");
		internal static readonly XSharp.__Symbol _recordrestore = new XSharp.__Symbol("RECORDRESTORE");
		internal static readonly XSharp.__Symbol _recordsave = new XSharp.__Symbol("RECORDSAVE");
		internal static readonly XSharp.__Symbol _refreshbuffer = new XSharp.__Symbol("REFRESHBUFFER");
		internal static readonly XSharp.__Symbol _removerow = new XSharp.__Symbol("REMOVEROW");
		internal static readonly XSharp.__Symbol _retaincurrentrow = new XSharp.__Symbol("RETAINCURRENTROW");
		internal static readonly XSharp.__Symbol _rmaselectionmode = new XSharp.__Symbol("RMASELECTIONMODE");
		internal static readonly XSharp.__Symbol _rowno = new XSharp.__Symbol("ROWNO");
		internal static readonly XSharp.__Symbol _rowresize = new XSharp.__Symbol("ROWRESIZE");
		internal static readonly XSharp.__Symbol _rowselect = new XSharp.__Symbol("ROWSELECT");
		internal static readonly XSharp.__Symbol _rtfinterfaceclass = new XSharp.__Symbol("RTFINTERFACECLASS");
		internal static readonly XSharp.__Symbol _selectable = new XSharp.__Symbol("SELECTABLE");
		internal static readonly XSharp.__Symbol _selection = new XSharp.__Symbol("SELECTION");
		/// <summary>
		/// SELECTOR and its click, double-click and state forms follow the same grouping as
		/// CAPTION.
		/// </summary>
		internal static readonly XSharp.__Symbol _selector = new XSharp.__Symbol("SELECTOR");
		internal static readonly XSharp.__Symbol _selectorclick = new XSharp.__Symbol("SELECTORCLICK");
		internal static readonly XSharp.__Symbol _selectordoubleclick = new XSharp.__Symbol("SELECTORDOUBLECLICK");
		internal static readonly XSharp.__Symbol _selectorstate = new XSharp.__Symbol("SELECTORSTATE");
		internal static readonly XSharp.__Symbol _sensitive = new XSharp.__Symbol("SENSITIVE");
		internal static readonly XSharp.__Symbol _simple = new XSharp.__Symbol("SIMPLE");
		/// <summary>
		/// SINGLE precedes SINGLEROW, just as MULTIPLE precedes its longer forms.
		/// </summary>
		internal static readonly XSharp.__Symbol _single = new XSharp.__Symbol("SINGLE");
		internal static readonly XSharp.__Symbol _singlerow = new XSharp.__Symbol("SINGLEROW");
		internal static readonly XSharp.__Symbol _skipoptions = new XSharp.__Symbol("SKIPOPTIONS");
		internal static readonly XSharp.__Symbol _splitwindow = new XSharp.__Symbol("SPLITWINDOW");
		internal static readonly XSharp.__Symbol _sql = new XSharp.__Symbol("SQL");
		internal static readonly XSharp.__Symbol _sqlselect = new XSharp.__Symbol("SQLSELECT");
		internal static readonly XSharp.__Symbol _stable = new XSharp.__Symbol("STABLE");
		/// <summary>
		/// TITLE is the last field; a name sorting after it would go below this line.
		/// </summary>
		internal static readonly XSharp.__Symbol _title = new XSharp.__Symbol("TITLE");
	}
}

/// <summary>
/// SymbolNames holds a plain string, not a __Symbol. It is a const, so it can be used where a
/// compile-time constant is required.
/// </summary>
internal static class SymbolNames
{
	internal const string EventHandlerListName = "bEventHandlerList";
}
