/*
 * Holds the full state of a grid control: its areas, view styles, colours, columns, rows, records,
 * selection, editing and callbacks, plus the first group of its public properties. Most properties
 * read or write one field directly. Several boolean options are packed as bits in iFlags. Some
 * setters go on to recompute layout, redraw one area, reset a Win32 timer or drag-and-drop
 * registration, or start in-place editing. The AutoEdit and CurrentColumn setters may open an
 * editor straight away when the control has focus and the current cell can be edited. Both save
 * and restore lInProcess around Edit(). The CommandOwner setter probes the owner object once and
 * caches which callback methods it has as a bitmask, iCallbackMethods.
 */
using System.Diagnostics;
using Microsoft.Win32;
using System;
using VO;
using XSharp;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;
using static VOGUIClasses.Functions;
using static welveDor.Functions;
using static solreTor.bBrowser.Globals;

namespace solreTor.bBrowser
{
    public partial class  bBrowser : CustomControl
    {

   
        // Miscellaneous
        protected int iOSVersionID;
        protected uint iLanguageID;
        /// <summary>
        /// Bit set for boolean options exposed as properties. The bits used here are 8
        /// AutoTitleHeight, 16 AutoCaptionHeight, 32 AutoFooterHeight, 2048 AutoAppend and 8192
        /// Editable. Setters set or clear a single bit with OR or AND-NOT, so the other bits are
        /// left untouched.
        /// </summary>
        protected uint iFlags;
        protected bKeyCommandList oKeyCommand;

        // Focus, highlight, view
        protected bFocusStyle oFocusView;
        protected bViewStyle oSelectorView;
        protected bViewStyle oCaptionView;
        protected bViewStyle oDataView;
        protected bViewStyle oFooterView;
        protected bViewStyle oTitleView;
        protected bViewStyle oInfoView;
        protected bViewStyle oRecordGroupView;
        protected bViewStyle oWallpaperView;
        protected object oWallpaper;

        // Titles and Info
        protected XSharp.__Usual uTitle;
        protected XSharp.__Array auInfo;
        protected int iInfoVisible;

        // Titlearea, Infoarea, Recordgrouparea
        protected VO._winRECT srcTitleArea;
        /// <summary>
        /// Height in pixels of the title area. When the AutoTitleHeight bit is set and a title
        /// exists, AdjustTitleHeight is run as soon as that option is switched on.
        /// </summary>
        protected int iTitleHeight;
        protected bool lInAdjustTitleHeight;
        protected VO._winRECT srcInfoArea;
        protected VO._winRECT srcRecordGroupArea;
        protected XSharp.__Array aiRecordGroupLevel;
        protected int iRecordGroupWidth;
        protected bRecordGroupItem orgiBottom;
        protected bRecordGroup oRecordGroup;

        // Cell Groups
        protected bCellGroupList oCellGroup;
        protected bCellGroupItemStyle oSelectedCellGroupStyle;

        // Conditions
        protected bGridConditionList oGridCondition;
        protected bFontConditionList oFontCondition;
        protected bColorConditionList oColorCondition;
        protected bEditConditionList oEditCondition;

        // Paint Options
        protected VO.Color oDisabledForeground;
        protected VO.Brush oDisabledBackground;
        protected VO.Color oDeletedForeground;
        protected VO.Color oCurrentForeground;
        protected VO.Brush oCurrentBackground;
        protected VO.Color oCurrentRowForeground;
        protected VO.Brush oCurrentRowBackground;
        protected VO.Color oInactiveCurrentRowForeground;
        protected VO.Brush oInactiveCurrentRowBackground;
        protected VO.Color oSelectedForeground;
        protected VO.Brush oSelectedBackground;
        protected VO.Color oInactiveSelectedForeground;
        protected VO.Brush oInactiveSelectedBackground;

        // Captionarea
        protected XSharp.__Array auColumnBand;
        protected int iColumnBandCount;
        protected VO._winRECT srcCaptionArea;
        /// <summary>
        /// Height of the caption row. Its setter stores the value and calls Recalculate, so the
        /// other areas are laid out again around the new height.
        /// </summary>
        protected int iCaptionHeight;
        protected bool lInAdjustCaptionHeight;

        #region Dataarea
        protected VO._winRECT srcDataArea;
        protected VO._winRECT srcFreezeData;
        /// <summary>
        /// Part of the data area outside the frozen columns. DynamicDataArea returns it as a
        /// BoundingBox.
        /// </summary>
        protected VO._winRECT srcDynamicData;

        // Footerarea
        protected VO._winRECT srcFooterArea;
        protected int iFooterHeight;
        protected bool lInAdjustFooterHeight;

        // Selectorarea
        protected VO._winRECT srcSelectorArea;
        protected int iSelectorWidth;
        protected bColorConditionList oSelectorColorCondition;

        // Scrollbars
        protected unsafe void* hScrollbarHorizontal;
        protected XSharp.__Symbol symScrollbarHorizontalMode;
        protected unsafe void* hScrollbarVertical;
        protected XSharp.__Symbol symScrollbarVerticalMode;
        protected int iRecordsPerRangeStepH;
        protected int iRecordsPerRangeStepV;

        // Server
        protected XSharp.__Symbol symServerType;
        protected XSharp.__Usual uServerAutoClose;
        protected int iSuspendNotification;
        protected XSharp.__Usual uTopRecNo;
        protected XSharp.__Usual uTopRowNo;
        protected XSharp.__Usual uBottomRecNo;
        protected XSharp.__Usual uBottomRowNo;
        protected XSharp.__Usual uEoFRecNo;
        protected XSharp.__Usual uRecCount;
        /// <summary>
        /// Number of data rows, not counting record group headers. __RowCount adds those headers
        /// when a record group is attached.
        /// </summary>
        protected XSharp.__Usual uRowCount;
        protected XSharp.__Symbol symRowMode;
        protected XSharp.__Symbol symRowCountMode;
        protected XSharp.__Array auRecord;
      protected XSharp.__Array auData;
      protected XSharp.__Array auFreeze;
        #endregion Dataarea

        // Columns
        protected XSharp.__Array aoColumn;
        protected int iColumnCount;
        protected XSharp.__Array aoColumnOpen;
        protected int iColumnOpenCount;
        protected XSharp.__Array aoColumnVariableHeight;
        protected int iColumnVariableHeightCount;

        protected bHighlightStyle oColumnHighlightStyle;

        // Freeze
        protected int iFreeze;
        protected int iFirstColumnOffset;

        // First / Last
        protected int iFirstColumn;
        protected int iLastColumn;
        protected XSharp.__Usual uFirstRow;
        protected XSharp.__Usual uLastRow;

        // Rows
        protected int iRowVisible;
        protected int iRowHeight;
        protected int iRowHeightMax;
        protected XSharp.__Array aiRowHeight;
        protected uint iRowHeightCount;

        // Records
        protected XSharp.__Usual uFirstRecNo;
        protected bool lNoMoreData;

        // Current
        protected XSharp.__Usual uCurrentRecNo;
        protected XSharp.__Usual uCurrentRow;
        /// <summary>
        /// Index of the current column. It is changed through the CurrentColumn setter, which goes
        /// through SetCurrentColumn, and by CurrentMode when it is set to _firstcell.
        /// </summary>
        protected int iCurrentColumn;
        protected bRecordGroupItem orgiCurrentHeader;

        // Viewing, Access
        protected XSharp.__Symbol symViewLogicAs;

        // Most Used
        protected XSharp.__Array aoBrush;
        protected XSharp.__Array aoColor;
        protected XSharp.__Array aoSelectorBackground;
        protected XSharp.__Array aoSelectorForeground;

        // Command Owner
        protected object oCommandOwner;
        /// <summary>
        /// Bitmask of callback methods the command owner has, rebuilt from zero each time
        /// CommandOwner is assigned. Each method found adds its own distinct power of two.
        /// </summary>
        protected uint iCallbackMethods;

        // Field Changed
        protected XSharp.__Symbol symFieldChangeMode;
        protected bool lFieldChanged;

        // Edit
        protected XSharp.__Usual uAutoEdit;
        /// <summary>
        /// Edit start flags. Derived from AutoEdit through bGetESFFromAutoEdit whenever AutoEdit is
        /// set, but they can also be overwritten directly through EditStartFlags.
        /// </summary>
        protected uint iEditStartFlags;
        /// <summary>
        /// Edit close flags. Derived from AutoEdit through bGetECFFromAutoEdit, and they can also
        /// be overwritten through EditCloseFlags.
        /// </summary>
        protected uint iEditCloseFlags;
        protected bool lInEdit;
        protected bCellEditSpec oEditSpec;

        // Timer
        protected uint iRefreshTime;

        // Selection
        protected XSharp.__Symbol symCurrentMode;
        protected XSharp.__Symbol symSelectMode;
        protected XSharp.__Array aiSelect;
        protected int iSelectCount;
        protected bCell oSelectBlockFrom;
        protected bCell oSelectBlockTo;
        protected bCell oSelectCell;

        protected int iSelectQueryBlock;
        protected XSharp.__Usual uSelectQueryRecNo;
        protected int iSelectQueryColumn;
        protected XSharp.__Usual uSelectQueryNextRecNo;
        protected bool lSelectQueryCondition;

        protected bNameArray onaProperty;
        protected bool lInScroll;

        protected bool lInRecalculate;
        // Buffer
        protected bool lInFillBuffer;
        protected bool lInResizeBuffer;
        /// <summary>
        /// Re-entrancy flag. The AutoEdit setter starts editing only while it is false. Both
        /// AutoEdit and CurrentColumn set it to true around Edit() and then restore the saved value
        /// rather than forcing false, so nested callers keep their own state.
        /// </summary>
        protected bool lInProcess;

        // Process
        protected uint iProcessFlags;
        protected uint iProcessState;
        protected int iSequenceOpen;
        protected uint iSequenceSelectArea;	// sequence of get select area

        // Context menu
        protected XSharp.__Array auContextMenu;
        protected uint iContextMenuMode;
        protected object oContextMenuVisible;
        protected bool lContextMenuVisible;

        // TabKeyMode
        protected XSharp.__Symbol symTabKeyMode;


        // Auto Skip
        protected XSharp.__Usual uAutoSkip;
        // Auto Width Column
        protected XSharp.__Usual uAutoWidthColumn;
        protected bool lInAdjustAutoWidthColumn;

        protected VO.Font ofntGraphic;

        // Drag & Drop Support
        protected uint iDragDropMode;
        protected bool lDragEnabled;
        protected bool lInDrag;
        protected unsafe void* hDragData;

        // ToolTips
        protected XSharp.__Symbol symToolTipMode;
        protected VO.Point oToolTipPos;
        protected bCell oToolTipCell;
        protected bBrowserColumn oToolTipColumn;
        protected bRecordGroupLevel orglToolTipLevel;
        protected XSharp.__Symbol symToolTipArea;

        protected bBrowserCollection oCollection;

        protected object oRTFInterface;

        // Theme Support
        protected bool lThemeSupported;
        protected bool lThemeEnabled;
        protected uint iThemeParts;
        protected XSharp.__Array auTheme;

        // Alpha Blending
        protected uint iAlphaBlendRatio;

        protected uint iMouseClickStart;

        // Filter
        protected XSharp.__Usual uFilter;

        protected VO._winRECT srcTouchedArea;

        protected bImageCache oImageCache;

        /// <summary>
        /// Row count including record group headers. For example, a uRowCount of 50 with a record
        /// group reporting 3 headers gives 53; with no record group the result is uRowCount alone.
        /// </summary>
        public virtual XSharp.__Usual __RowCount
        {
            get
            {
                XSharp.__Usual RESULT = uRowCount;
                if (oRecordGroup != null)
                {
                    RESULT += oRecordGroup.GroupHeaderCount;
                }
                return RESULT;
            }
        }




        public virtual uint AlphaBlendRatio
        {
            get
            {
                return iAlphaBlendRatio;
            }
            set
            {
                uint __value = value;
                iAlphaBlendRatio = __value;
            }
        }

        /// <summary>
        /// Stored as bit 2048 of iFlags. Setting it changes nothing else here.
        /// </summary>
        public virtual bool AutoAppend
        {
            get
            {
                return ((iFlags & 2048u) != 0);
            }
            set
            {
                bool __setvalue = value;
                if ((__setvalue == true))
                {
                    iFlags = iFlags | 2048u;
                }
                else
                {
                    iFlags = (iFlags & ~2048u);
                }
            }
        }

        /// <summary>
        /// Stored as bit 16 of iFlags. Turning it on recomputes the caption height at once, but
        /// only if at least one column is open; with no open columns there is nothing to measure.
        /// Turning it off keeps the current height.
        /// </summary>
        public virtual bool AutoCaptionHeight
        {
            get
            {
                return ((iFlags & 16u) != 0);
            }
            set
            {
                bool __setvalue = value;
                if ((__setvalue == true))
                {
                    iFlags = iFlags | 16u;
                    if ((iColumnOpenCount > 0))
                    {
                        AdjustCaptionHeight();
                    }
                }
                else
                {
                    iFlags = (iFlags & ~16u);
                }
            }
        }

        /// <summary>
        /// Stored as given. It is not interpreted here.
        /// </summary>
        public virtual __Usual AutoClose
        {
            get
            {
                return uServerAutoClose;
            }
            set
            {
                __Usual __value = value;
                uServerAutoClose = __value;
            }
        }

        /// <summary>
        /// Accepts a logic or a symbol. A logic true, or a symbol equal to _permanent, also forces
        /// AutoSkip to true; setting AutoEdit back to false does not reset AutoSkip. The value is
        /// then reduced to a symbol: empty becomes the null symbol, true becomes _permanent, and a
        /// symbol is taken as is. Any other type also leaves the null symbol. The start and close
        /// flags are derived from that symbol.
        /// </summary>
        public virtual unsafe __Usual AutoEdit
        {
            get
            {
                return uAutoEdit;
            }
            set
            {
                __Usual __value = value;
                uAutoEdit = __value;
                if ((IsLogic(uAutoEdit) && (bool)uAutoEdit) ||
                    (IsSymbol(uAutoEdit) && __Usual.__InexactEquals(uAutoEdit, _permanent)))
                {
                    uAutoSkip = true;
                }
                __Symbol symAutoEdit = default(__Symbol);
                if (Empty(uAutoEdit))
                {
                    symAutoEdit = default(__Symbol);
                }
                else if (IsLogic(uAutoEdit) && (bool)uAutoEdit)
                {
                    symAutoEdit = _permanent;
                }
                else if (IsSymbol(uAutoEdit))
                {
                    symAutoEdit = (__Symbol)uAutoEdit;
                }
                iEditStartFlags = bGetESFFromAutoEdit(symAutoEdit);
                iEditCloseFlags = bGetECFFromAutoEdit(symAutoEdit);
                // Editing is opened at once only outside a running process, when no editor is
                // open, when this control has the keyboard focus, when the browser is Editable and
                // when the current cell passes IsCellEditable. Otherwise the new setting just
                // waits for the next edit trigger.
                if (!lInProcess)
                {
                    if (!InEdit())
                    {
                        if ((IntPtr)GetFocus() == (IntPtr)((VO.Control)this).Handle())
                        {
                            if (Editable && (bool)IsCellEditable(new __Usual[] { iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false }))
                            {
                                // lInProcess is raised during Edit() so that work started from
                                // inside Edit sees a process in progress. The previous value is
                                // put back afterwards.
                                bool lpi = lInProcess;
                                lInProcess = true;
                                Edit();
                                lInProcess = lpi;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stored as bit 32 of iFlags. Turning it on recomputes the footer height right away when
        /// columns are open. Turning it off leaves the height unchanged.
        /// </summary>
        public virtual bool AutoFooterHeight
        {
            get
            {
                return ((iFlags & 32u) != 0);
            }
            set
            {
                bool __setvalue = value;
                if ((__setvalue == true))
                {
                    iFlags = iFlags | 32u;
                    if ((iColumnOpenCount > 0))
                    {
                        AdjustFooterHeight();
                    }
                }
                else
                {
                    iFlags = (iFlags & ~32u);
                }
            }
        }

        /// <summary>
        /// Setting the value always kills the window timer with the id 0xFABC first, so changing
        /// the interval never leaves an old timer running. A new timer starts only for a non-zero
        /// value. Because no callback is passed to SetTimer, ticks arrive as WM_TIMER messages to
        /// this control's window.
        /// </summary>
        public virtual unsafe uint AutoRefreshTime
        {
            get
            {
                return iRefreshTime;
            }
            set
            {
                uint __value = value;
                iRefreshTime = __value;
                KillTimer(((VO.Control)this).Handle(), 0xFABC); // __BROWSE_REFRESH_TIMER
                if ((iRefreshTime != 0))
                {
                    SetTimer(((VO.Control)this).Handle(), 0xFABC, iRefreshTime, (void*)System.IntPtr.Zero);
                }
            }
        }
        /// <summary>
        /// Plain store. The AutoEdit setter can also set this to true as a side effect.
        /// </summary>
        public virtual __Usual AutoSkip
        {
            get
            {
                return uAutoSkip;
            }
            set
            {
                __Usual __value = value;
                uAutoSkip = __value;
            }
        }

        /// <summary>
        /// Stored as bit 8 of iFlags. The title height is recomputed at once only when a title has
        /// been assigned, that is, when uTitle is not NIL.
        /// </summary>
        public virtual bool AutoTitleHeight
        {
            get
            {
                return ((iFlags & 8u) != 0);
            }
            set
            {
                bool __setvalue = value;
                if ((__setvalue == true))
                {
                    iFlags = iFlags | 8u;
                    if (!IsNil(uTitle))
                    {
                        AdjustTitleHeight();
                    }
                }
                else
                {
                    iFlags = (iFlags & ~8u);
                }
            }
        }

        /// <summary>
        /// A non-empty value makes AdjustAutoWidthColumn run immediately with two true arguments.
        /// An empty value only clears the setting and leaves the current column widths as they are.
        /// </summary>
        public virtual __Usual AutoWidthColumn
        {
            get
            {
                return uAutoWidthColumn;
            }
            set
            {
                __Usual __value = value;
                uAutoWidthColumn = __value;
                if (!Empty(uAutoWidthColumn))
                {
                    AdjustAutoWidthColumn(new __Usual[] { true, true });
                }
            }
        }

        /// <summary>
        /// Converts the caption RECT into a BoundingBox built from its top-left corner and its
        /// size. For example, left 0, top 20, right 300 and bottom 40 give Point(0,20) and
        /// Dimension(300,20).
        /// </summary>
        public virtual object CaptionArea
        { 
            get
            { 
                __Usual[] aResult = new __Usual[]{ new Point(srcCaptionArea.left, srcCaptionArea.top), new Dimension(srcCaptionArea.right -
                    srcCaptionArea.left, srcCaptionArea.bottom - srcCaptionArea.top) };
                return new BoundingBox(aResult);
            }
        }

        /// <summary>
        /// The setter does not check AutoCaptionHeight. It stores the height and relays out the
        /// control through Recalculate.
        /// </summary>
        public virtual int CaptionHeight
        {
            get
            {
                return iCaptionHeight;
            }
            set
            {
                int __value = value;
                iCaptionHeight = __value;
                Recalculate();
            }
        }

        /// <summary>
        /// Assigning a new style repaints only the caption area.
        /// </summary>
        public virtual bViewStyle CaptionView
        {
            get
            {
                return oCaptionView;
            }
            set
            {
                bViewStyle __value = value;
                oCaptionView = __value;
                Redraw(_caption);
            }
        }

        /// <summary>
        /// Created on first access with a BlockSize of 100, so callers always get a list and never
        /// null.
        /// </summary>
        public virtual bCellGroupList CellGroup
        {
            get
            {
                if (oCellGroup == null)
                {
                    oCellGroup = new bCellGroupList();
                    oCellGroup.BlockSize = 100;
                }
                return oCellGroup;
            }
        }

        public virtual bBrowserCollection Collection
        {
            get
            {
                return oCollection;
            }
            set
            {
                bBrowserCollection __value = value;
                oCollection = __value;
            }
        }

        /// <summary>
        /// Created on first access. It is typed as object, so callers have to cast it to
        /// bColorConditionList.
        /// </summary>
        public virtual object ColorCondition
        {
            get
            {
                if (oColorCondition == null)
                {
                    oColorCondition = new bColorConditionList();
                }
                return oColorCondition;
            }
        }

        public virtual int ColumnCount
        {
            get
            {
                return iColumnCount;
            }
        }

        /// <summary>
        /// Assigning a style repaints the whole control, not just one area.
        /// </summary>
        public virtual bHighlightStyle ColumnHighlightStyle
        {
            get
            {
                return oColumnHighlightStyle;
            }
            set
            {
                bHighlightStyle __value = value;
                oColumnHighlightStyle = __value;
                Redraw();
            }
        }

        public virtual __Usual ColumnList
        {
            get
            {
                return aoColumn;
            }
        }

        public virtual int ColumnOpenCount
        {
            get
            {
                return iColumnOpenCount;
            }
        }

        public virtual __Usual ColumnOpenList
        {
            get
            {
                return aoColumnOpen;
            }
        }

        public virtual int ColumnVariableHeightCount
        {
            get
            {
                return iColumnVariableHeightCount;
            }
        }

        public virtual __Usual ColumnVariableHeightList
        {
            get
            {
                return aoColumnVariableHeight;
            }
        }

        /// <summary>
        /// Setting the owner rebuilds iCallbackMethods by checking for each known callback method
        /// by symbol and adding its bit. The bits are distinct, so the sum is a bitwise OR; for
        /// example, an owner with only cellclick and celledit gives 2 + 8 = 10. The bit values do
        /// not follow the order of the checks: rowselect is 65536, and the selector and record
        /// group bits come after 4096.
        /// </summary>
        public virtual object CommandOwner
        {
            get
            {
                return oCommandOwner;
            }
            set
            {
                object __value = value;
                oCommandOwner = __value;
                iCallbackMethods = 0u;
                if (IsMethod(oCommandOwner, _cellselect))
                {
                    iCallbackMethods += 1u;
                }
                if (IsMethod(oCommandOwner, _cellclick))
                {
                    iCallbackMethods += 2u;
                }
                if (IsMethod(oCommandOwner, _celldoubleclick))
                {
                    iCallbackMethods += 4u;
                }
                if (IsMethod(oCommandOwner, _celledit))
                {
                    iCallbackMethods += 8u;
                }
                if (IsMethod(oCommandOwner, _celltooltip))
                {
                    iCallbackMethods += 16u;
                }
                if (IsMethod(oCommandOwner, _columnmove))
                {
                    iCallbackMethods += 32u;
                }
                if (IsMethod(oCommandOwner, _columnresize))
                {
                    iCallbackMethods += 64u;
                }
                if (IsMethod(oCommandOwner, _rowresize))
                {
                    iCallbackMethods += 128u;
                }
                if (IsMethod(oCommandOwner, _rowselect))
                {
                    iCallbackMethods += 65536u;
                }
                if (IsMethod(oCommandOwner, _captionclick))
                {
                    iCallbackMethods += 256u;
                }
                if (IsMethod(oCommandOwner, _captiondoubleclick))
                {
                    iCallbackMethods += 512u;
                }
                if (IsMethod(oCommandOwner, _footerclick))
                {
                    iCallbackMethods += 1024u;
                }
                if (IsMethod(oCommandOwner, _footerdoubleclick))
                {
                    iCallbackMethods += 2048u;
                }
                if (IsMethod(oCommandOwner, _selectorclick))
                {
                    iCallbackMethods += 131072u;
                }
                if (IsMethod(oCommandOwner, _selectordoubleclick))
                {
                    iCallbackMethods += 262144u;
                }
                if (IsMethod(oCommandOwner, _drawvalue))
                {
                    iCallbackMethods += 4096u;
                }
                // controlfocuschange counts only when the owner is also an instance of the class
                // named by _splitwindow. Any other owner with that method leaves bit 8192 clear.
                if (IsMethod(oCommandOwner, _controlfocuschange))
                {
                    if (IsInstanceOf(oCommandOwner, (string)_splitwindow))
                    {
                        iCallbackMethods += 8192u;
                    }
                }
                if (IsMethod(oCommandOwner, _recordappend))
                {
                    iCallbackMethods += 16384u;
                }
                if (IsMethod(oCommandOwner, _celldragdrop))
                {
                    iCallbackMethods += 32768u;
                }
                if (IsMethod(oCommandOwner, _recordgroupclick))
                {
                    iCallbackMethods += 524288u;
                }
                if (IsMethod(oCommandOwner, _recordgroupdoubleclick))
                {
                    iCallbackMethods += 1048576u;
                }
                if (IsMethod(oCommandOwner, _recordgroupitemclose))
                {
                    iCallbackMethods += 4194304u;
                }
                if (IsMethod(oCommandOwner, _recordgroupitemopen))
                {
                    iCallbackMethods += 2097152u;
                }
                if (IsMethod(oCommandOwner, _celldragselect))
                {
                    iCallbackMethods += 8388608u;
                }
                if (IsMethod(oCommandOwner, _cellgroupmove))
                {
                    iCallbackMethods += 16777216u;
                }
                if (IsMethod(oCommandOwner, _cellgroupresize))
                {
                    iCallbackMethods += 33554432u;
                }
                if (IsMethod(oCommandOwner, _cellgroupclick))
                {
                    iCallbackMethods += 67108864u;
                }
                if (IsMethod(oCommandOwner, _cellgroupdoubleclick))
                {
                    iCallbackMethods += 134217728u;
                }
            }
        }

        public virtual uint ContextMenuMode
        {
            get
            {
                return iContextMenuMode;
            }
            set
            {
                uint __value = value;
                iContextMenuMode = __value;
            }
        }

        public virtual VO.Brush CurrentBackground
        {
            get
            {
                return oCurrentBackground;
            }
            set
            {
                VO.Brush __value = value;
                oCurrentBackground = __value;
            }
        }

        /// <summary>
        /// The setter hands the index to SetCurrentColumn and does nothing more unless that call
        /// reports success. On success it reports the change through SelectionChange with code 5
        /// and iCurrentColumn as it stands after the call, then fires CellSelect.
        /// </summary>
        public virtual unsafe int CurrentColumn
        {
            get
            {
                return iCurrentColumn;
            }
            set
            {
                int __value = value;
                if ((bool)SetCurrentColumn(__value))
                {
                    SelectionChange(5u, iCurrentColumn, uCurrentRow, uCurrentRecNo);
                    CellSelect();
                    // Moving to a new column can open the editor right away under the same focus
                    // and editability tests as AutoEdit. Unlike AutoEdit, this path does not first
                    // check lInProcess.
                    if (!InEdit())
                    {
                        if ((IntPtr)GetFocus() == (IntPtr)((VO.Control)this).Handle())
                        {
                            if (Editable && (bool)IsCellEditable(new __Usual[] { iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false }))
                            {
                                bool lp_i = lInProcess;
                                lInProcess = true;
                                Edit();
                                lInProcess = lp_i;
                            }
                        }
                    }
                }
            }
        }

        public virtual VO.Color CurrentForeground
        {
            get
            {
                return oCurrentForeground;
            }
            set
            {
                VO.Color __value = value;
                oCurrentForeground = __value;
            }
        }

        /// <summary>
        /// Setting _firstcell first moves the current column to the first selectable column.
        /// SelectionChange then gets code 1 for _none and code 5 for any other mode. The current
        /// cell is repainted last so it shows the new mode.
        /// </summary>
        public virtual __Symbol CurrentMode
        {
            get
            {
                return symCurrentMode;
            }
            set
            {
                __Symbol __value = value;
                symCurrentMode = __value;
                if (symCurrentMode == _firstcell)
                {
                    iCurrentColumn = (int)GetNewSelectableColumn(_first);
                }
                if (symCurrentMode == _none)
                {
                    SelectionChange(1u, iCurrentColumn, uCurrentRow, uCurrentRecNo);
                }
                else
                {
                    SelectionChange(5u, iCurrentColumn, uCurrentRow, uCurrentRecNo);
                }
                Redraw(_current);
            }
        }

        public virtual __Usual CurrentRecNo
        {
            get
            {
                return uCurrentRecNo;
            }
        }

        public virtual __Usual CurrentRow
        {
            get
            {
                return uCurrentRow;
            }
        }

        public virtual VO.Brush CurrentRowBackground
        {
            get
            {
                return oCurrentRowBackground;
            }
            set
            {
                VO.Brush __value = value;
                oCurrentRowBackground = __value;
            }
        }

        public virtual VO.Color CurrentRowForeground
        {
            get
            {
                return oCurrentRowForeground;
            }
            set
            {
                VO.Color __value = value;
                oCurrentRowForeground = __value;
            }
        }

        /// <summary>
        /// Returns the whole data area, frozen and scrolling parts together, as a BoundingBox of
        /// origin and size, computed the same way as CaptionArea.
        /// </summary>
        public virtual object DataArea
        {
            get
            {
                __Usual[] aResult = new __Usual[]{ new Point(srcDataArea.left, srcDataArea.top), new Dimension(srcDataArea.right -
                    srcDataArea.left, srcDataArea.bottom - srcDataArea.top) };
                return new BoundingBox(aResult);
            }
        }

        /// <summary>
        /// Returns the font of the data view style, or an empty usual holding null when no data
        /// view is set. The setter passes the value on to Font with a second argument of true
        /// rather than storing it here.
        /// </summary>
        public virtual __Usual DataFont
        {
            get
            {
                __Usual aResult;
                VO.Font oFont = null;
                if (oDataView != null)
                {
                    oFont = oDataView.Font;
                }
                aResult = oFont;
                return aResult;
            }
            set
            {
                __Usual u = value;
                Font(new __Usual[] { u, true });
            }
        }

        /// <summary>
        /// Assigning a new style repaints only the data area.
        /// </summary>
        public virtual bViewStyle DataView
        {
            get
            {
                return oDataView;
            }
            set
            {
                bViewStyle __value = value;
                oDataView = __value;
                Redraw(_data);
            }
        }

        public virtual VO.Color DeletedForeground
        {
            get
            {
                return oDeletedForeground;
            }
            set
            {
                VO.Color __value = value;
                oDeletedForeground = __value;
            }
        }

        public virtual VO.Brush DisabledBackground
        {
            get
            {
                return oDisabledBackground;
            }
            set
            {
                VO.Brush __value = value;
                oDisabledBackground = __value;
            }
        }

        public virtual VO.Color DisabledForeground
        {
            get
            {
                return oDisabledForeground;
            }
            set
            {
                VO.Color __value = value;
                oDisabledForeground = __value;
            }
        }

        /// <summary>
        /// Bit 2 registers or unregisters the window with the Win32 DragAcceptFiles call, which
        /// decides whether WM_DROPFILES messages reach it. Other bits are stored without any call.
        /// </summary>
        public virtual unsafe uint DragDropMode
        {
            get
            {
                return iDragDropMode;
            }
            set
            {
                uint __value = value;
                iDragDropMode = __value;
                if ((iDragDropMode & 2u) != 0)
                {
                    DragAcceptFiles(((VO.Control)this).Handle(), true);
                }
                else
                {
                    DragAcceptFiles(((VO.Control)this).Handle(), false);
                }
            }
        }

        /// <summary>
        /// Returns only the part of the data area outside the frozen columns, as a BoundingBox of
        /// origin and size.
        /// </summary>
        public virtual object DynamicDataArea
        {
            get
            {
                __Usual[] aResult = new __Usual[]{ new Point(srcDynamicData.left, srcDynamicData.top), new Dimension(srcDynamicData.right -
                    srcDynamicData.left, srcDynamicData.bottom - srcDynamicData.top) };
                return new BoundingBox(aResult);
            }
        }

        /// <summary>
        /// Stored as bit 8192 of iFlags. Changing it does not open or close an editor by itself; it
        /// is checked the next time editing could start.
        /// </summary>
        public virtual bool Editable
        {
            get
            {
                return ((iFlags & 8192u) != 0);
            }
            set
            {
                bool __setvalue = value;
                if ((__setvalue == true))
                {
                    iFlags = iFlags | 8192u;
                }
                else
                {
                    iFlags = (iFlags & ~8192u);
                }
            }
        }

        /// <summary>
        /// Returns null when no edit spec exists; otherwise it returns the cell held by the edit
        /// spec.
        /// </summary>
        public virtual object EditCell
        {
            get
            {
                bCell oC = null;
                if (oEditSpec != null)
                {
                    oC = oEditSpec.EditCell;
                }
                return oC;
            }
        }

        public virtual uint EditCloseFlags
        {
            get
            {
                return iEditCloseFlags;
            }
            set
            {
                uint __value = value;
                iEditCloseFlags = __value;
            }
        }

        /// <summary>
        /// Created on first access and returned as object, like ColorCondition.
        /// </summary>
        public virtual object EditCondition
        {
            get
            {
                if (oEditCondition == null)
                {
                    oEditCondition = new bEditConditionList();
                }
                return oEditCondition;
            }
        }

        /// <summary>
        /// Returns null when no edit spec exists; otherwise it returns the editor held by the edit
        /// spec.
        /// </summary>
        public virtual object EditControl
        {
            get
            {
                object oC = null;
                if (oEditSpec != null)
                {
                    oC = oEditSpec.Edit;
                }
                return oC;
            }
        }

        public virtual uint EditStartFlags
        {
            get
            {
                return iEditStartFlags;
            }
            set
            {
                uint __value = value;
                iEditStartFlags = __value;
            }
        }

        public virtual __Usual EoFRecNo
        {
            get
            {
                return uEoFRecNo;
            }
        }

        public virtual __Symbol FieldChangeMode
        {
            get
            {
                return symFieldChangeMode;
            }
            set
            {
                __Symbol __value = value;
                symFieldChangeMode = __value;
            }
        }

        /// <summary>
        /// Returns uTopRecNo, the record shown in the top row, not the uFirstRecNo field.
        /// </summary>
        public virtual __Usual FirstRecNo
        {
            get
            {
                return uTopRecNo;
            }
        }

        public virtual int FirstVisibleColumn
        {
            get
            {
                return iFirstColumn;
            }
        }

        /// <summary>
        /// Offset of the first visible column, returned exactly as stored in iFirstColumnOffset.
        /// </summary>
        public virtual int FirstVisibleColumnOffset
        {
            get
            {
                return iFirstColumnOffset;
            }
        }
    }
}
