/*
 * Builds the grid and provides the helpers the other bBrowser pieces call. The constructor creates
 * empty column, record and selection arrays, style objects and default modes, takes the owner from
 * the first argument, and ends with Recalculate, which splits the control's size into areas.
 * Column helpers map a number, object, name or field name to a position in the open or full column
 * list. Selection lives in aiSelect/iSelectCount and changes through SelectionChange, which the
 * server notifications also call. Mouse handlers on the caption resize a column, or move it with
 * CloseColumn and OpenColumn, and then report the change. ScreenRows renders the text view by
 * walking the server with notifications suspended and restoring its record.
 */
using System;
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
	// The piece of bBrowser that no other piece holds: construction, layout, scope and selection helpers.
	public partial class bBrowser : CustomControl
	{
		/// <summary>
		/// The data server. Null means no data, and the methods reach it only through IVarGet and
		/// Send.
		/// </summary>
		protected object oServer;

		[ClipperCallingConvention(new string[] { "oOwner", "uID", "oOrigin", "oDimension", "kStyle" })]
		public bBrowser(params __Usual[] args) : base(args)
		{
			aoColumn = new __Array();
			aoColumnOpen = new __Array();
			aoColumnVariableHeight = new __Array();
			aiRowHeight = new __Array();
			auRecord = new __Array();
			auData = new __Array();
			auFreeze = new __Array();
			aiSelect = new __Array();
			auColumnBand = new __Array();
			auInfo = new __Array(new __Usual[] { "", "", "", "" });
			aiRecordGroupLevel = new __Array();
			auContextMenu = new __Array();
			for (int i = 0; i < 6; i++) auContextMenu.Add(new __Array(new __Usual[] { __Usual._NIL, true }));	// caption, data, footer, selector, title, record group: {oMenu, lEnabled}
			aoBrush = ArrayCreate(8u);
			aoColor = ArrayCreate(8u);
			aoSelectorBackground = ArrayCreate(4u);
			aoSelectorForeground = ArrayCreate(4u);
			onaProperty = new bNameArray();
			oKeyCommand = new bKeyCommandList();
			oColorCondition = new bColorConditionList();
			oFontCondition = new bFontConditionList();
			oEditCondition = new bEditConditionList();
			oSelectorColorCondition = new bColorConditionList();
			oDataView = new bViewStyle();
			oCaptionView = new bTextStyle();
			oFooterView = new bTextStyle();
			oSelectorView = new bViewStyle();
			oTitleView = new bTextStyle();
			oInfoView = new bTextStyle();
			oRecordGroupView = new bViewStyle();
			oFocusView = new bFocusStyle();
			symCurrentMode = Symbols._line;
			symSelectMode = Symbols._single;
			symRowMode = Symbols._absolute;
			symRowCountMode = Symbols._lastrec;
			symTabKeyMode = Symbols._none;
			symToolTipMode = Symbols._none;
			symViewLogicAs = Symbols._checkbox;
			iRowHeight = 18;
			iRowHeightMax = 18;
			iCaptionHeight = 20;
			iSelectorWidth = 12;
			// By default the grid shows the selector, and columns can be resized and moved.
			iFlags = welveDor.Functions.BF_SELECTOR | welveDor.Functions.BF_COLUMNRESIZABLE | welveDor.Functions.BF_COLUMNMOVABLE;
			iInfoVisible = 1;
			uTopRecNo = uBottomRecNo = uEoFRecNo = uRecCount = uRowCount = 0;
			uFirstRow = uLastRow = uFirstRecNo = uCurrentRow = uCurrentRecNo = 0;
			// The first constructor argument is the owner, and it also becomes the command owner.
			// Without it the command owner is null.
			CommandOwner = args != null && args.Length >= 1 ? __Usual.ToObject(args[0]) : null;
			// Recalculate runs last because it reads iRowHeight, iCaptionHeight, iSelectorWidth
			// and iFlags, which are set above.
			Recalculate();
		}

		public virtual __Usual PropertyGet(__Usual symProperty, __Usual uDefault)
		{
			return onaProperty.Exist(symProperty) ? onaProperty.Get(symProperty) : uDefault;
		}

		public virtual bool PropertyPut(__Usual symProperty, __Usual uValue)
		{
			// Add is called only when Put returns false.
			return onaProperty.Put((__Symbol)symProperty, uValue) || onaProperty.Add((__Symbol)symProperty, uValue);
		}

		// ---- layout

		/// <summary>Computes the areas (title, caption, selector, data, footer) from the control's size.</summary>
		public virtual bool Recalculate(params __Usual[] args)
		{
			// A reentrant call returns false and does nothing.
			if (lInRecalculate)
			{
				return false;
			}
			lInRecalculate = true;
			Dimension oSize = __Usual.ToObject(this.Size) as Dimension;
			int iWidth = oSize == null ? 0 : (int)oSize.Width;
			int iHeight = oSize == null ? 0 : (int)oSize.Height;
			// The selector column takes width only while BF_SELECTOR is set; without it the other
			// areas start at x = 0.
			int iSelector = (iFlags & welveDor.Functions.BF_SELECTOR) != 0u ? iSelectorWidth : 0;
			srcTitleArea = Rect(0, 0, iWidth, iTitleHeight);
			srcCaptionArea = Rect(iSelector, iTitleHeight, iWidth, iTitleHeight + iCaptionHeight);
			srcFooterArea = Rect(iSelector, iHeight - iFooterHeight, iWidth, iHeight);
			// The data area runs from the caption bottom to the footer top and is clamped so it
			// never has negative height. Example: height 200, title 0, caption 20, footer 0 give
			// rows 20..200, and iRowVisible = 180 / 18 = 10.
			srcDataArea = Rect(iSelector, srcCaptionArea.bottom, iWidth, Math.Max(srcCaptionArea.bottom, srcFooterArea.top));
			srcSelectorArea = Rect(0, srcCaptionArea.bottom, iSelector, srcDataArea.bottom);
			srcInfoArea = srcDataArea;
			// The frozen area starts with zero width at the left of the data area.
			srcFreezeData = Rect(srcDataArea.left, srcDataArea.top, srcDataArea.left, srcDataArea.bottom);
			srcDynamicData = srcDataArea;
			// Both the divisor and the result are kept at least 1.
			iRowVisible = Math.Max(1, (srcDataArea.bottom - srcDataArea.top) / Math.Max(1, GetRowHeight()));
			lInRecalculate = false;
			return true;
		}

		private static _winRECT Rect(int left, int top, int right, int bottom)
		{
			_winRECT r = default;
			r.left = left;
			r.top = top;
			r.right = right;
			r.bottom = bottom;
			return r;
		}

		public virtual int GetRowHeight(params __Usual[] args) => iRowHeight;
		public virtual __Usual AdjustCaptionHeight(params __Usual[] args) => false;
		public virtual __Usual AdjustFooterHeight(params __Usual[] args) => false;
		public virtual bool AdjustColumnBands(bool lRedraw, bool lUpdate) => true;
		public virtual bool EditRecalculate(params __Usual[] args) => true;
		public virtual bool UpdateVerticalScrollValues(bool lRange, bool lPos) => true;
		public virtual bool UpdateHorizontalScrollValues(bool lRange, bool lPos) => true;
		public virtual bool OptimizeFirstVisibleRecord(params __Usual[] args) => true;

		// ---- scope

		public virtual __Usual GetLastRec(params __Usual[] args)
		{
			return IsAccess(oServer, "LastRec") ? IVarGet(oServer, "LastRec") : IVarGet(oServer, "RecCount");
		}

		public virtual __Usual GetRowCount(params __Usual[] args)
		{
			// When bit 0x200000 is set, counts and positions come from the server's row properties
			// instead of record numbers.
			return (iFlags & 0x200000u) != 0u ? IVarGet(oServer, "LastRow") : GetLastRec();
		}

		public virtual __Usual GetRowNo(params __Usual[] args)
		{
			return (iFlags & 0x200000u) != 0u ? IVarGet(oServer, "RowNo") : IVarGet(oServer, "RecNo");
		}

		public virtual int GetCountOfVisibleRows(__Usual uRecNo) => iRowVisible;
		/// <summary>
		/// The values come from element 4 of the first and last cached records; both are 0 when
		/// nothing is cached.
		/// </summary>
		public virtual __Usual GetFirstVisibleRow(params __Usual[] args) => ALen(auRecord) > 0 ? auRecord[0, 4] : (__Usual)0;
		public virtual __Usual GetLastVisibleRow(__Usual uFirst) => ALen(auRecord) > 0 ? auRecord[(int)ALen(auRecord) - 1, 4] : (__Usual)0;

		// ---- columns

		public virtual int GetOpenColumnNo(__Usual uColumn) => FindColumn(aoColumnOpen, iColumnOpenCount, uColumn);
		public virtual int GetColumnNo(__Usual uColumn) => FindColumn(aoColumn, iColumnCount, uColumn);

		/// <summary>
		/// A number between 1 and iCount is returned as it is, and any other number gives 0. An
		/// object matches by identity, and a symbol or string matches NameSym or FieldName ignoring
		/// case, so "NAME" finds a column whose field is "Name". The first match wins, and 0 means
		/// not found.
		/// </summary>
		private static int FindColumn(__Array aoList, int iCount, __Usual uColumn)
		{
			if (IsNumeric(uColumn))
			{
				return (int)uColumn >= 1 && (int)uColumn <= iCount ? (int)uColumn : 0;
			}
			object oColumn = __Usual.ToObject(uColumn);
			for (int i = 1; i <= iCount; i++)
			{
				object o = __Usual.ToObject(aoList[i - 1]);
				if (o == oColumn || (IsSymbol(uColumn) || IsString(uColumn)) && o is bDataColumn dc
					&& (string.Equals((string)dc.NameSym, AsString(uColumn), StringComparison.OrdinalIgnoreCase)
						|| string.Equals(dc.FieldName, AsString(uColumn), StringComparison.OrdinalIgnoreCase)))
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>The column with the given number, name or symbol, or NIL.</summary>
		public virtual __Usual GetColumn(params __Usual[] args)
		{
			int i = GetColumnNo(args != null && args.Length >= 1 ? args[0] : __Usual._NIL);
			return i == 0 ? __Usual._NIL : aoColumn[i - 1];
		}

		public virtual bool IsColumnVisible(__Usual uColumn, bool lFractal)
		{
			int i = IsNumeric(uColumn) ? (int)uColumn : GetOpenColumnNo(uColumn);
			// A first or last column of 0 puts no bound on that side.
			return i >= 1 && i <= iColumnOpenCount && (iFirstColumn == 0 || i >= iFirstColumn) && (iLastColumn == 0 || i <= iLastColumn);
		}

		public virtual int GetLastVisibleColumn(int iFirst, int iOffset)
		{
			// The data width plus the offset is used up column by column. With width 300, offset 0
			// and widths 100, 120, 150 it leaves 200, 80 and then -70, so 3 is returned. If the
			// columns never fill the width, Min clamps the result to the count, which is 0 when no
			// columns are open.
			int iSpace = srcDataArea.right - srcDataArea.left + iOffset;
			int i = Math.Max(1, iFirst);
			for (; i <= iColumnOpenCount; i++)
			{
				iSpace -= (int)((bBrowserColumn)__Usual.ToObject(aoColumnOpen[i - 1])).Width;
				if (iSpace <= 0)
				{
					break;
				}
			}
			return Math.Min(i, iColumnOpenCount);
		}

		public virtual void GetFirstVisibleColumn(int iColumn, ref int iNewFirst, ref int iNewOffset)
		{
			// iColumn is clamped to 1..count with a zero offset; the result is 0 when no columns
			// are open.
			iNewFirst = iColumnOpenCount == 0 ? 0 : Math.Max(1, Math.Min(iColumn, iColumnOpenCount));
			iNewOffset = 0;
		}

		public virtual int GetColumnLoops(ref __Array aiLoop)
		{
			// Two ranges are used: the frozen columns 1..iFreeze, then the scrolling part from the
			// later of iFreeze+1 and the first visible column up to the last. The return value is
			// that count, 2.
			aiLoop = new __Array(new __Usual[] { new __Array(new __Usual[] { 1, iFreeze }), new __Array(new __Usual[] { Math.Max(iFreeze + 1, iFirstColumn), iLastColumn }) });
			return 2;
		}

		/// <summary>
		/// A number, symbol or string is resolved through GetColumn; anything else is returned as
		/// it is.
		/// </summary>
		public virtual __Usual GetAutoWidthColumn(params __Usual[] args) => IsNumeric(uAutoWidthColumn) || IsSymbol(uAutoWidthColumn) || IsString(uAutoWidthColumn) ? GetColumn(uAutoWidthColumn) : uAutoWidthColumn;

		/// <summary>The next selectable (or editable) column from iColumn in the direction symMode (#FIRST, #LAST, #NEXT, #PREVIOUS, #AUTO).</summary>
		public virtual __Usual GetNewSelectableColumn(params __Usual[] args) => NewColumn(args, false);
		public virtual __Usual GetNewEditableColumn(params __Usual[] args) => NewColumn(args, true);

		/// <summary>
		/// #LAST searches back from the last column and #PREVIOUS from iColumn-1. #FIRST searches
		/// forward from 1, #NEXT from iColumn+1, and #AUTO or any other mode from iColumn itself.
		/// Only bDataColumn objects qualify, and 0 means none. Example: #NEXT from 3, with 4 not
		/// selectable and 5 selectable, returns 5.
		/// </summary>
		private int NewColumn(__Usual[] args, bool lEditable)
		{
			__Symbol symMode = args != null && args.Length >= 1 && IsSymbol(args[0]) ? (__Symbol)args[0] : Symbols._auto;
			int iColumn = args != null && args.Length >= 2 && IsNumeric(args[1]) ? (int)args[1] : 0;
			Func<int, bool> lOk = i => __Usual.ToObject(aoColumnOpen[i - 1]) is bDataColumn dc && (lEditable ? dc.Editable : dc.Selectable);
			if (symMode == Symbols._last || symMode == Symbols._previous)
			{
				for (int i = symMode == Symbols._last ? iColumnOpenCount : iColumn - 1; i >= 1; i--)
				{
					if (lOk(i)) return i;
				}
				return 0;
			}
			int iStart = symMode == Symbols._first ? 1 : symMode == Symbols._next ? iColumn + 1 : Math.Max(1, iColumn);
			for (int i = iStart; i <= iColumnOpenCount; i++)
			{
				if (lOk(i)) return i;
			}
			return 0;
		}

		public virtual bool FormatColumns(__Usual auFormat) => true;
		/// <summary>
		/// The column's own view is used first, then the grid's data view.
		/// </summary>
		public virtual __Usual GetColumnBackground(__Symbol symArea, object oColumn) => new __Usual((oColumn as bBrowserColumn)?.DataView?.Background ?? oDataView?.Background);
		public virtual __Usual GetColumnGrid(__Symbol symArea, object oColumn) => new __Usual((oColumn as bBrowserColumn)?.DataView?.Grid ?? oDataView?.Grid);
		public virtual __Symbol GetColumnViewValueAs(object oColumn) => (oColumn as bDataColumn)?.ViewValueAs ?? default;

		// ---- specs of rows and cells

		public virtual __Usual GetColorSpec(params __Usual[] args) => __Usual._NIL;
		public virtual __Usual GetFontSpec(params __Usual[] args) => __Usual._NIL;
		public virtual __Usual GetGridSpec(params __Usual[] args) => __Usual._NIL;
		public virtual __Usual GetEditSpec(params __Usual[] args) => __Usual._NIL;
		/// <summary>
		/// iInfo is 1-based, and an index past the end gives "".
		/// </summary>
		public virtual __Usual GetInfo(int iInfo) => ALen(auInfo) >= iInfo ? auInfo[iInfo - 1] : (__Usual)"";
		public virtual __Usual GetInfoData(int iInfo) => GetInfo(iInfo);

		public virtual unsafe bool GetCellRect(int iColumn, __Usual uRowNo, __Usual uRecNo, _winRECT* pRect) => false;
		public virtual unsafe bool GetRowRect(__Usual uRowNo, __Usual uRecNo, _winRECT* pRect) => false;

		/// <summary>Repaints an area (#ALL, #DATA, #CAPTION, #CURRENT ...); painting is the Win32 layer's.</summary>
		public virtual bool Redraw(params __Usual[] args) => true;

		// ---- editing

		/// <summary>Opens the edit control of the current cell; the text console has none.</summary>
		public virtual bool Edit(params __Usual[] args) => false;

		/// <summary>
		/// In this version closing always succeeds: it only clears the edit state.
		/// </summary>
		public virtual bool EditClose(params __Usual[] args)
		{
			lInEdit = false;
			oEditSpec = null;
			return true;
		}

		public virtual bool EditCancel(params __Usual[] args) => EditClose();

		public virtual bool RecordAppend(int iMode) => (bool)__InternalSend(oServer, "Append");

		// ---- selection

		/// <summary>
		/// Moves the current cell to (iColumn, uRowNo, uRecNo) and changes the selection as the flags of SelectionFlags
		/// ask: 1 clears it, 2 removes the row, 4 adds the row (in #SINGLE mode instead of the old selection),
		/// 0x10 toggles the row (control key, #PERMANENT mode); other flags only move.
		/// </summary>
		public virtual bool SelectionChange(uint iSelectFlags, int iColumn, __Usual uRowNo, __Usual uRecNo)
		{
			// The current cell moves before the selection changes, even when the flags only move.
			// Mask 0x12 removes a row that is already selected and mask 0x14 adds one that isn't,
			// so 0x10 toggles. A row is added only with a record number that is not NIL, not 0 and
			// not the EoF record.
			iCurrentColumn = iColumn;
			uCurrentRow = uRowNo;
			uCurrentRecNo = uRecNo;
			if ((iSelectFlags & 1u) != 0u || (iSelectFlags & 4u) != 0u && symSelectMode == Symbols._single)
			{
				aiSelect = new __Array();
				iSelectCount = 0;
			}
			bool lSelected = false;
			for (int i = 1; i <= iSelectCount; i++)
			{
				if (__Usual.__InexactEquals(aiSelect[i - 1, 1], uRecNo))
				{
					lSelected = true;
					if ((iSelectFlags & 0x12u) != 0u)
					{
						ADel(aiSelect, (uint)i);
						ASize(aiSelect, (uint)--iSelectCount);
					}
					break;
				}
			}
			if ((iSelectFlags & 0x14u) != 0u && !lSelected && !IsNil(uRecNo) && __Usual.__InexactNotEquals(uRecNo, 0) && __Usual.__InexactNotEquals(uRecNo, uEoFRecNo))
			{
				AAdd(aiSelect, new __Array(new __Usual[] { uRowNo, uRecNo, uRowNo, uRecNo, XSharp.Core.Functions.SetDeleted(), new __Array() }));
				iSelectCount++;
			}
			return true;
		}

		/// <summary>Record number of the first selected row, 0 when none is selected; SelectionNextRow goes on.</summary>
		[ClipperCallingConvention(new string[] { "iOptions" })]
		public virtual __Usual SelectionFirstRow(params __Usual[] args)
		{
			// Outside #SINGLE block mode the query starts at the first entry's record number, and
			// 0 is returned when nothing is selected.
			iSelectQueryBlock = 0;
			if (SelectionBlockMode != Symbols._single)
			{
				if (iSelectCount == 0)
				{
					return 0;
				}
				// The first block is entered as a block "to be further scanned" from its first record.
				iSelectQueryBlock = 1;
				uSelectQueryRecNo = 0;
				uSelectQueryNextRecNo = aiSelect[0, 1];
			}
			return SelectionNextRow(args);
		}

		// ---- notifications of the server

		/// <summary>The server moved to another record: the grid follows it (a record outside the rows shown scrolls it there).</summary>
		public virtual __Usual NotifyRecordChange(params __Usual[] args)
		{
			__Usual uRecNo = IVarGet(oServer, "RecNo");
			__Usual uRowNo = GetRowNo();
			if (!IsRowVisible(uRowNo, uRecNo))
			{
				Refresh();
			}
			// Flags 5 are clear plus add, so in every select mode the new current record becomes
			// the only selected row.
			SelectionChange(5u, iCurrentColumn, uRowNo, uRecNo);
			return true;
		}

		/// <summary>A field of the current record changed: its row is read again.</summary>
		public virtual __Usual NotifyFieldChange(params __Usual[] args)
		{
			// The cache is read again before the data area is repainted, so the repaint shows the
			// changed field.
			CacheUpdate();
			Redraw(Symbols._data);
			return true;
		}

		/// <summary>The current record was deleted or recalled: the rows are read again.</summary>
		public virtual __Usual NotifyDelete(params __Usual[] args)
		{
			Refresh();
			return true;
		}

		/// <summary>Scrolls the data area by iScroll pixels (#HORIZONTAL or #VERTICAL): the area is painted again.</summary>
		public virtual bool ScrollData(__Symbol symDirection, int iScroll)
		{
			return Redraw(Symbols._dynamicarea);
		}

		private bool IsRowVisible(__Usual uRowNo, __Usual uRecNo)
		{
			// A row counts as visible when its record number appears at index 0 of a cached
			// record.
			for (int i = 1; i <= (int)ALen(auRecord); i++)
			{
				if (__Usual.__InexactEquals(auRecord[i - 1, 0], uRecNo))
				{
					return true;
				}
			}
			return false;
		}

		// ---- settings asked for by users of the grid

		public virtual bool EnableColumnResize(params __Usual[] args) => SetFlag(welveDor.Functions.BF_COLUMNRESIZABLE, args);
		public virtual bool EnableColumnMove(params __Usual[] args) => SetFlag(welveDor.Functions.BF_COLUMNMOVABLE, args);
		public virtual bool EnableCaptionClick(params __Usual[] args) => SetFlag(welveDor.Functions.BF_CAPTIONCLICKABLE, args);
		public virtual bool EnableCaptionSortMarker(params __Usual[] args) => SetFlag(welveDor.Functions.BF_CAPTIONSORTMARKER, args);

		/// <summary>
		/// Returns the previous state. No argument, NIL or true sets the bit, and false clears it.
		/// Example: EnableColumnMove(false) clears BF_COLUMNMOVABLE and returns true if it had been
		/// set.
		/// </summary>
		private bool SetFlag(uint iFlag, __Usual[] args)
		{
			bool lOld = (iFlags & iFlag) != 0u;
			bool lOn = args == null || args.Length == 0 || IsNil(args[0]) || (bool)args[0];
			iFlags = lOn ? iFlags | iFlag : iFlags & ~iFlag;
			return lOld;
		}

		// ---- the caption row under the mouse: a drag from a column's right edge resizes it (BF_COLUMNRESIZABLE), a drag of
		// a caption onto another moves the column there (BF_COLUMNMOVABLE); ColumnResize/ColumnMove report the change.

		private int iCaptionDragColumn;
		/// <summary>
		/// The caption column and x position recorded on button down, which button up reads and
		/// then resets to 0.
		/// </summary>
		private int iCaptionDragX;
		private bool lCaptionDragResize;

		public override __Usual MouseButtonDown(params __Usual[] args)
		{
			int lParam = ((Event)__Usual.ToObject(args[0])).lParam;
			bool lEdge = false;
			iCaptionDragColumn = GetCaptionColumn(lParam, ref lEdge);
			// && stops before indexing, so aoColumnOpen is read only when an edge of a found
			// column was hit.
			lCaptionDragResize = lEdge && (iFlags & welveDor.Functions.BF_COLUMNRESIZABLE) != 0u && ((bBrowserColumn)__Usual.ToObject(aoColumnOpen[iCaptionDragColumn - 1])).Resizable;
			iCaptionDragX = XSharp.Core.Functions.LoWord((uint)lParam);
			return base.MouseButtonDown(args);
		}

		public override __Usual MouseButtonUp(params __Usual[] args)
		{
			int lParam = ((Event)__Usual.ToObject(args[0])).lParam;
			bool lEdge = false;
			int iColumn = iCaptionDragColumn;
			iCaptionDragColumn = 0;
			if (iColumn > 0 && lCaptionDragResize)
			{
				bBrowserColumn oColumn = (bBrowserColumn)__Usual.ToObject(aoColumnOpen[iColumn - 1]);
				Range oRange = (Range)__Usual.ToObject(CalculateColumnResizeRange(new __Usual(oColumn)));
				int iWidthOld = (int)oColumn.Width;
				// The new width is the old width plus the horizontal drag, kept at least at the
				// range minimum and, when Max > 0, at most the maximum. Example: width 100 with a
				// drag from x 250 to 280 gives 130.
				int iWidthNew = Math.Max((int)oRange.Min, iWidthOld + XSharp.Core.Functions.LoWord((uint)lParam) - iCaptionDragX);
				if ((int)oRange.Max > 0)
				{
					iWidthNew = Math.Min((int)oRange.Max, iWidthNew);
				}
				if (iWidthNew != iWidthOld)
				{
					oColumn.Width = (uint)iWidthNew;
					Redraw();
					ColumnResize(oColumn, iWidthOld, iWidthNew);
				}
			}
			else if (iColumn > 0 && (iFlags & welveDor.Functions.BF_COLUMNMOVABLE) != 0u)
			{
				// The column is kept in uColumn before CloseColumn renumbers the array; it is then
				// reopened at the position under the release point and the move is reported.
				int iPosition = GetCaptionColumn(lParam, ref lEdge);
				if (iPosition > 0 && iPosition != iColumn)
				{
					__Usual uColumn = aoColumnOpen[iColumn - 1];
					CloseColumn(uColumn, false);
					OpenColumn(uColumn, iPosition);
					ColumnMove(__Usual.ToObject(uColumn), iColumn, iPosition);
				}
			}
			return base.MouseButtonUp(args);
		}

		// the open column whose caption is at lParam (x, y), 0 when none; lEdge: within 3 pixels of its right edge
		private int GetCaptionColumn(int lParam, ref bool lEdge)
		{
			// Column widths are summed from the caption's left edge. A point up to 3 pixels past a
			// right edge still belongs to that column and counts as its edge. Example: left 12,
			// width 100 and x = 113 give column 1, on its edge.
			int iX = XSharp.Core.Functions.LoWord((uint)lParam);
			int iY = XSharp.Core.Functions.HiWord((uint)lParam);
			int iRight = srcCaptionArea.left;
			if (iY < srcCaptionArea.top || iY >= srcCaptionArea.bottom || iX < iRight)
			{
				return 0;
			}
			for (int i = 1; i <= iColumnOpenCount; i++)
			{
				iRight += (int)((bBrowserColumn)__Usual.ToObject(aoColumnOpen[i - 1])).Width;
				if (iX <= iRight + 3)
				{
					lEdge = iX >= iRight - 3;
					return i;
				}
			}
			return 0;
		}

		/// <summary>Sizes a column to the width of its caption.</summary>
		public virtual bool ResizeColumnAuto(params __Usual[] args)
		{
			int i = GetOpenColumnNo(args != null && args.Length >= 1 ? args[0] : __Usual._NIL);
			if (i == 0)
			{
				return false;
			}
			bDataColumn oColumn = __Usual.ToObject(aoColumnOpen[i - 1]) as bDataColumn;
			if (oColumn == null)
			{
				return false;
			}
			// Eight pixels per caption character plus 8, and at least 20: a 5-character caption
			// gives 48.
			int iLen = AsString(oColumn.Caption).Length;
			oColumn.Width = (uint)Math.Max(20, iLen * 8 + 8);
			return true;
		}

		/// <summary>
		/// The grid as the console screen shows it: the caption line of the open columns, then one line per record
		/// (at most 20 from the top), marked "&gt;" for the current record and "*" for a selected one; a picture by its file name.
		/// </summary>
		public virtual System.Collections.Generic.IEnumerable<string> ScreenRows()
		{
			var aRows = new System.Collections.Generic.List<string>();
			// The leading space lines the captions up with the marker column of the record lines.
			var sb = new System.Text.StringBuilder(" ");
			for (int i = 1; i <= iColumnOpenCount; i++)
			{
				sb.Append(i > 1 ? " | " : "").Append(AsString(((bBrowserColumn)__Usual.ToObject(aoColumnOpen[i - 1])).Caption));
			}
			aRows.Add(sb.ToString());
			if (oServer == null || IsAccess(oServer, "Used") && !(bool)IVarGet(oServer, "Used"))
			{
				return aRows;
			}
			__Usual uCurrent = uCurrentRecNo;
			__Usual uRecNo = IVarGet(oServer, "RecNo");
			Send(oServer, "SuspendNotification");
			try
			{
				Send(oServer, "GoTop");
				// The test runs before each add, so at most the caption and 20 records are
				// printed. " ..." then shows that more records follow.
				while (!(bool)IVarGet(oServer, "EoF") && aRows.Count <= 20)
				{
					__Usual uRow = IVarGet(oServer, "RecNo");
					// ">" for the current record takes precedence over "*" for a selected one.
					sb.Clear().Append(__Usual.__InexactEquals(uRow, uCurrent) ? ">" : IsRowSelected(uRow, uRow) ? "*" : " ");
					for (int i = 1; i <= iColumnOpenCount; i++)
					{
						bDataColumn oColumn = __Usual.ToObject(aoColumnOpen[i - 1]) as bDataColumn;
						__Usual uValue = oColumn == null ? __Usual._NIL : oColumn.Value;
						sb.Append(i > 1 ? " | " : "").Append(oColumn == null ? "" : __Usual.ToObject(uValue) is VO.__Picture oPicture ? oPicture.__ScreenValue : oColumn.Transform(uValue));
					}
					aRows.Add(sb.ToString());
					Send(oServer, "Skip", 1);
				}
				if (!(bool)IVarGet(oServer, "EoF"))
				{
					aRows.Add(" ...");
				}
				// The server returns to its original record, and notifications resume in finally
				// even when a read throws.
				Send(oServer, "Goto", uRecNo);
			}
			finally
			{
				Send(oServer, "ResetNotification");
			}
			return aRows;
		}

		/// <summary>The caption line and the rows, one per line (see ScreenRows).</summary>
		public override string ToString() => string.Join(Environment.NewLine, ScreenRows());

		internal override string __ScreenValue => iColumnOpenCount + " columns, current record " + XSharp.Core.Functions.AllTrim(AsString(uCurrentRecNo));
		internal override System.Collections.Generic.IEnumerable<string> __ScreenRows() => ScreenRows();

		/// <summary>The context menus set by SetContextMenu (caption, data, footer, selector, title, record group), for the console's menu command.</summary>
		internal override System.Collections.Generic.IEnumerable<VO.Menu> __ContextMenus()
		{
			// Only menus whose entry is flagged enabled are listed.
			foreach (__Usual uEntry in auContextMenu)
			{
				if (__Usual.ToObject(((__Array)uEntry)[0]) is VO.Menu oMenu && (bool)((__Array)uEntry)[1])
				{
					yield return oMenu;
				}
			}
		}
	}
}
