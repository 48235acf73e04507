/*
 * Exposes the grid's settings and computed views through properties. Many read the row cache
 * auRecord directly: column 0 holds a row's record number, stored negated for some rows, and
 * column 4 holds its row position. Style setters store the object and redraw only the matching
 * area. Several helper objects are created the first time they are read. Freeze is the one setter
 * with real logic: it moves column arrays between the scrollable list auData and the frozen list
 * auFreeze, then recalculates, redraws and tells linked grids.
 */
using System;
using xsharp = global::XSharp;
using global::XSharp;
using global::VO;
using global::VOWin32APILibrary;
namespace solreTor.bBrowser
{
	public unsafe partial class bBrowser : VO.CustomControl
	{
		/// <summary>
		/// Returns the raw column 0 of the first cache row, so it can be negative. With an empty
		/// cache it returns 0.
		/// </summary>
		public virtual XSharp.__Usual FirstVisibleRecNo
		{
			get
			{
				if (XSharp.RT.Functions.Empty(auRecord))
				{
						return (int) 0;
				}
				else
				{
						return auRecord[(int) 0, 0];
				}
			}
			// Makes the record Abs(value) the first visible one and rebuilds the cache from it.
			// BeginSequence and EndSequence bracket all the server moves.
			set
			{
				int nU = 0;
				XSharp.__Usual uRecNoSave;

				this.BeginSequence();

				// The server position is saved here and restored after CacheUpdate, so that the
				// current record does not become the new first visible record.
				uRecNoSave = RecordSave();

				// Abs is used because callers may pass the negated record number taken from a
				// cache row. The Goto is skipped when the server is already there.
				if (XSharp.__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(oServer, "RecNo"), XSharp.RT.Functions.Abs(value))) 
				{
						XSharp.RT.Functions.Send(oServer, "Goto", XSharp.RT.Functions.Abs(value));
				}
				// The position is stabilized before RecNo is read back. The result nU is not used
				// here.
				this.StabilizeServer( true, ref nU );
				uFirstRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
				uFirstRow = this.GetFirstVisibleRow();
				this.CacheUpdate();

				this.RecordRestore( (XSharp.__Array)uRecNoSave );

				this.UpdateVerticalScrollValues( true, true );

				// If the new first cache row stores the requested record negated, and its group
				// item in column 6 is open, one line-down scroll message (SB_LINEDOWN) is sent per
				// record group level. With two levels, for example, the view scrolls down two
				// lines.
				if (this.ExistRecordGroupHeaders())
				{
						if ((XSharp.RT.Functions.Len(auRecord) > 0))
						{
							if (((auRecord[(int) 0, 0] < (int) 0) && ((XSharp.RT.Functions.Abs(auRecord[(int) 0, 0]) == value))))
							{
								var oItem = (bRecordGroupItem)XSharp.__Usual.ToObject(auRecord[(int) 0, 6]);
								if (!XSharp.RT.Functions.Empty(oItem) && oItem.IsOpen())
								{
									var nLast = this.oRecordGroup.LevelList.Count;
									for ( var nLevel = 1; nLevel <= nLast; nLevel++  )
									{
											VOWin32APILibrary.Functions.SendMessage( this.Handle(), VOWin32APILibrary.Functions.WM_VSCROLL, VOWin32APILibrary.Functions.MAKEWPARAM(1, 0), 0);
									}
								}
							}
						}
				}

				// A full redraw runs only after the cache, scroll values and any scrolling are
				// done.
				this.Redraw();

				this.EndSequence();
			}
		}

		/// <summary>
		/// Returns the row position (column 4) of the first cache row, or 0 when the cache is
		/// empty.
		/// </summary>
		public virtual XSharp.__Usual FirstVisibleRowNo
		{
			get
			{
				if (XSharp.RT.Functions.Empty(auRecord))
				{
						return (int) 0;
				}
				else
				{
						return auRecord[(int) 0, 4];
				}
			}
		}

		public virtual bFocusStyle FocusView
		{
			get
			{
				return oFocusView;
			}
			set
			{
				oFocusView = value;
			}
		}

		/// <summary>
		/// The list is created on first read, so callers never get null.
		/// </summary>
		public virtual object FontCondition
		{
			get
			{
				if (oFontCondition == null)
				{
						oFontCondition = new bFontConditionList();
				}

				return oFontCondition;
			}
		}

		/// <summary>
		/// Converts the footer RECT edges into an origin plus a size. For example, left 10 and
		/// right 210 give a width of 200.
		/// </summary>
		public virtual object FooterArea
		{
			get
			{
				return new BoundingBox(new Point(srcFooterArea.left, srcFooterArea.top), new Dimension(srcFooterArea.right - srcFooterArea.left, srcFooterArea.bottom - srcFooterArea.top));
			}
		}

		public virtual int FooterHeight
		{
			get
			{
				return iFooterHeight;
			}
			set
			{
				iFooterHeight = value;
			}
		}

		public virtual bViewStyle FooterView
		{
			get
			{
				return oFooterView;
			}
			set
			{
				oFooterView = value;
				this.Redraw(Symbols._footer);
				return ;
			}
		}

		/// <summary>
		/// Holds how many leftmost columns stay fixed. Frozen column objects live in auFreeze and
		/// scrollable ones in auData; the setter moves entries between the two lists.
		/// </summary>
		public virtual int Freeze
		{
			get
			{
				return iFreeze;
			}
			set
			{
				int nOldFreeze;
				bool lInProcessSave;
				uint uiDim;
				int nColumn;
				int nLast;

				// Saved and restored around the change in the same way Notify does it, so a nested
				// caller's flag survives.
				lInProcessSave = lInProcess;
				lInProcess = true;

				// Setting the current value does nothing, and linked grids are not synchronized
				// either.
				if (iFreeze!=value)
				{
					// Compares against the old iFreeze, because the assignment comes later. The
					// view is scrolled back to the first unfrozen column before the lists are
					// rearranged.
					if (value > 0 && this.iFirstColumn > (this.iFreeze + 1))
					{
						this.SetFirstColumn(this.iFreeze + 1);
					}

					nOldFreeze = iFreeze;
					iFreeze = value;

					// With no open columns only iFreeze changes. Linked grids are still
					// synchronized below.
					if (iColumnOpenCount>0)
					{
						if (iFreeze==0)
						{
							// Unfreezes everything. Empty slots are added at the end first,
							// because AIns keeps the array length and drops the last element. The
							// frozen columns are then inserted at the front from last to first, so
							// their order is kept.
							XSharp.RT.Functions.ASize(auData, (uint)(XSharp.RT.Functions.ALen(auData) + Math.Max(0, Math.Min(nOldFreeze, iColumnOpenCount) - iFreeze)));
							for (nColumn = Math.Min(nOldFreeze, iColumnOpenCount); nColumn >= 1; nColumn--)
							{
									XSharp.RT.Functions.AIns(auData, 1);
									auData[(int) 0] = XSharp.RT.Functions.AClone((__Array)auFreeze[(int) nColumn - 1]);
							}
							auFreeze = new __Array();

							iFirstColumnOffset = 0;
							if (iColumnOpenCount>0)
							{
									iFirstColumn = 1;
									iLastColumn = (int)XSharp.RT.Functions.ALen(auData);
							}
							else
							{
									iFirstColumn = 0;
									iLastColumn = 0;
							}

							// The current column is kept if it is still in range. Otherwise
							// GetNewSelectableColumn picks one, and SelectionChange sees the new
							// column before iCurrentColumn is updated.
							if (XSharp.RT.Functions.Between(iCurrentColumn, iFirstColumn, iLastColumn))
							{
									nColumn = iCurrentColumn;
							}
							else
							{
									nColumn = (int)this.GetNewSelectableColumn(Symbols._auto, iFirstColumn);
							}

							if (nColumn != iCurrentColumn)
							{
									this.SelectionChange(this.SelectionFlags(false, true, false), nColumn, uCurrentRow, uCurrentRecNo);
									iCurrentColumn = nColumn;
							}
						}
						else if (iFreeze > nOldFreeze)
						{
							// When the first shown scrollable column lies past the new freeze
							// count, the scrollable list is emptied and the column range is reset
							// to 0.
							if (iFirstColumn > iFreeze)
							{
									auData = new __Array();

									iFirstColumnOffset = 0;
									iFirstColumn = 0;
									iLastColumn = 0;

									if (XSharp.RT.Functions.Between(iCurrentColumn, iFirstColumn, iLastColumn))
									{
										nColumn = iCurrentColumn;
									}
									else
									{
										nColumn = (int)this.GetNewSelectableColumn(Symbols._auto, iFirstColumn);
									}

									if (nColumn != iCurrentColumn)
									{
										this.SelectionChange(this.SelectionFlags(false, true, false), nColumn, uCurrentRow, uCurrentRecNo);
										iCurrentColumn = nColumn;
									}
							}
							else
							{
									// Moves columns from the front of auData to the end of
									// auFreeze, capped by the length of auData. Example: old
									// freeze 1, new freeze 3, auData 4 gives two moves, auData 2,
									// iFirstColumn 4 and iLastColumn 5.
									uiDim = XSharp.RT.Functions.ALen(auData);
									nLast = (int)Math.Min(iFreeze, uiDim);
									XSharp.RT.Functions.ASize(auFreeze, (uint)nLast);

									uiDim = XSharp.RT.Functions.ALen(auData);
									for (nColumn = (nOldFreeze + 1); nColumn <= nLast; nColumn++)
									{
										auFreeze[(int) nColumn - 1] = XSharp.RT.Functions.AClone((__Array)auData[(int) 0]);
										XSharp.RT.Functions.ADel(auData, 1);
										uiDim--;
									}

									// ADel keeps the array length and leaves NIL slots at the end,
									// so the array is trimmed to the counted size.
									XSharp.RT.Functions.ASize(auData, uiDim);

									iFirstColumnOffset = 0;
									iFirstColumn = (uiDim == 0 ? 0 : iFreeze + 1);
									iLastColumn = Math.Max(0, iFirstColumn + (int)XSharp.RT.Functions.ALen(auData) - 1);
							}
						}
						else
						{
							// Shrinks the freeze without clearing it: frozen columns iFreeze+1 up
							// to the old count go back to the front of auData. Example: old freeze
							// 3, new freeze 1, auData 2 gives auData 4, iFirstColumn 2 and
							// iLastColumn 5.
							XSharp.RT.Functions.ASize(auData, (uint)(XSharp.RT.Functions.ALen(auData) + Math.Max(0, Math.Min(nOldFreeze, iColumnOpenCount) - iFreeze)));
							for (nColumn = Math.Min(nOldFreeze, iColumnOpenCount); nColumn >= iFreeze + 1; nColumn--)
							{
									XSharp.RT.Functions.AIns(auData, 1);
									auData[(int) 0] = XSharp.RT.Functions.AClone((__Array)auFreeze[(int) nColumn - 1]);
							}
							XSharp.RT.Functions.ASize(auFreeze, (uint)Math.Min(iFreeze, iColumnOpenCount));

							iFirstColumnOffset = 0;
							iFirstColumn = (iFreeze < iColumnOpenCount ? iFreeze + 1 : 0);
							iLastColumn = Math.Max(0, iFirstColumn + (int)XSharp.RT.Functions.ALen(auData) - 1);
						}

						// Layout is recalculated before the redraw, because the column lists have
						// changed.
						this.Recalculate();
						this.Redraw();
					}

					if (oCollection!=null)
					{
						// Linked grids receive the new freeze count under flag 0x80000.
						oCollection.Synchronize(0x00080000u, this, iFreeze);
					}
				}
			
				lInProcess = lInProcessSave;

			}
		
		}

		/// <summary>
		/// Delegates to the data view style. When no data view exists, setting a grid creates one
		/// that holds it; setting null then changes nothing.
		/// </summary>
		public virtual bGrid Grid
		{
			get
			{
				bGrid oGrid = default(bGrid);

				if (oDataView != null)
				{
						oGrid = oDataView.Grid;
				}

				return oGrid;
			}
			set
			{
				bGrid oGrid = default(bGrid);

				oGrid = value;
				if (oDataView != null)
				{
						oDataView.Grid = oGrid;
				}
				else if (oGrid != null)
				{
						oDataView = new bViewStyle(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, oGrid);
				}
			}
		}

		public virtual object GridCondition
		{
			get
			{
				if (oGridCondition == null)
				{
						oGridCondition = new bGridConditionList();
				}

				return oGridCondition;
			}
		
		}
		public virtual bool GridInEmptyArea
		{
			get
			{
				// Stored as bit 0x2 of iFlags.
				return ((iFlags & 0x2u) != 0);
			}
			set
			{
				if (value)
				{
						iFlags |= 0x2u;
				}
				else
				{
						iFlags &= ~0x2u;
				}

			}
		}

		public virtual XSharp.__Symbol HorizontalScrollbarMode
		{
			get
			{
				return symScrollbarHorizontalMode;
			}
			set
			{
				symScrollbarHorizontalMode = value;
				this.UpdateHorizontalScrollValues(true, true);
				return ;
			}
		}

		public virtual bImageCache ImageCache
		{
			get
			{
				XSharp.__Symbol symClass;

				// Created on first read from the class named by the imagecacheclass property,
				// which defaults to bImageCache.
				if (XSharp.RT.Functions.Empty(oImageCache))
				{
					symClass = (XSharp.__Symbol)this.PropertyGet(Symbols._imagecacheclass, Symbols._bimagecache);
					oImageCache = (bImageCache)XSharp.RT.Functions.CreateInstance(symClass);
				}

				return oImageCache;
			}
		}

		public virtual VO.Brush InactiveCurrentRowBackground
		{
			get
			{
				return oInactiveCurrentRowBackground;
			}
			set
			{
				oInactiveCurrentRowBackground = value;
			}
		}

		public virtual VO.Color InactiveCurrentRowForeground
		{
			get
			{
				return oInactiveCurrentRowForeground;
			}
			set
			{
				oInactiveCurrentRowForeground = value;
			}
		}

		public virtual VO.Brush InactiveSelectedBackground
		{
			get
			{
				return oInactiveSelectedBackground;
			}
			set
			{
				oInactiveSelectedBackground = value;
			}
		}

		public virtual VO.Color InactiveSelectedForeground
		{
			get
			{
				return oInactiveSelectedForeground;
			}
			set
			{
				oInactiveSelectedForeground = value;
			}
		}

		public virtual bViewStyle InfoView
		{
			get
			{
				return oInfoView;
			}
			set
			{
				oInfoView = value;
				return ;
			}
		}

		public virtual bKeyCommandList KeyCommand
		{
			get
			{
				if (oKeyCommand == null)
				{
						oKeyCommand = new bKeyCommandList();
				}

				return oKeyCommand;
			}
			set
			{
				oKeyCommand = value;
			}
		}

		public virtual XSharp.__Usual LastRecNo
		{
			get
			{
				// Returns uBottomRecNo, not a value from the row cache.
				return uBottomRecNo;
			}
		}

		public virtual int LastVisibleColumn
		{
			get
			{
				return iLastColumn;
			}
		}

		public virtual XSharp.__Usual LastVisibleRecNo
		{
			get
			{
				uint uiDim;

				// Reads the last cache row, column 0 for the record number and column 4 for the
				// row position, and returns 0 for an empty cache.
				uiDim = XSharp.RT.Functions.ALen(auRecord);
				if (uiDim == 0)
				{
						return (int) 0;
				}
				else
				{
						return auRecord[(int) uiDim - 1, 0];
				}
			}
		}

		public virtual XSharp.__Usual LastVisibleRowNo
		{
			get
			{
				uint uiDim;

				uiDim = XSharp.RT.Functions.ALen(auRecord);
				if (uiDim == 0)
				{
						return (int) 0;
				}
				else
				{
						return auRecord[(int) uiDim - 1, 4];
				}
			}
		}

		public virtual uint ProcessFlags
		{
			get
			{
				return iProcessFlags;
			}
			set
			{
				iProcessFlags = value;
			}
		}

		public virtual uint ProcessState
		{
			get
			{
				return iProcessState;
			}
			set
			{
				iProcessState = value;
			}
		}

		public virtual bRecordGroup RecordGroup
		{
			get
			{
				// Created only while oRecordGroup is null, bound to whatever oServer holds at that
				// moment.
				if (oRecordGroup == null)
				{
						oRecordGroup = new bRecordGroup(oServer, false);
				}

				return oRecordGroup;
			}
		
		}

		public virtual bViewStyle RecordGroupView
		{
			get
			{
				return oRecordGroupView;
			}
			set
			{
				oRecordGroupView = value;
				this.Redraw(Symbols._recordgroups);
				return ;
			}

		}

		public virtual XSharp.__Symbol RowCountMode
		{
			get
			{
				return symRowCountMode;
			}
			set
			{
				symRowCountMode = value;
			}
		}
		public virtual int RowHeight
		{
			get
			{
				return iRowHeight;
			}
			set
			{
				iRowHeight = value;
			}
		}

		public virtual int RowHeightMax
		{
			get
			{
				return iRowHeightMax;
			}
			set
			{
				iRowHeightMax = value;
			}
		}

		public virtual XSharp.__Symbol RowMode
		{
			get
			{
				return symRowMode;
			}
			set
			{
				// Also overwrites RowCountMode: absolute gives reccount, anything else gives auto.
				// A RowCountMode set earlier is therefore lost.
				symRowMode = value;

				if (symRowMode == Symbols._absolute)
				{
						symRowCountMode = Symbols._reccount;
				}
				else
				{
						symRowCountMode = Symbols._auto;
				}

				this.UpdateVerticalScrollValues(true, true);
				return ;
			}
		}

		public virtual object RTFInterface
		{
			get
			{
				XSharp.__Symbol symClass;

				if (XSharp.RT.Functions.Empty(oRTFInterface))
				{
					symClass = (XSharp.__Symbol)this.PropertyGet(Symbols._rtfinterfaceclass, Symbols._brtfdocument);
					oRTFInterface = XSharp.RT.Functions.CreateInstance(symClass);
				}

				return oRTFInterface;
			}
		}

		public virtual VO.Brush SelectedBackground
		{
			get
			{
				return oSelectedBackground;
			}
			set
			{
				oSelectedBackground = value;
			}
		}

		public virtual bCellGroupItemStyle SelectedCellGroupStyle
		{
			get
			{
				return oSelectedCellGroupStyle;
			}
			set
			{
				oSelectedCellGroupStyle = value;
				this.Redraw(Symbols._cellgroups);
			}
		}

		public virtual VO.Color SelectedForeground
		{
			get
			{
				return oSelectedForeground;
			}
			set
			{
				oSelectedForeground = value;
			}
		}

		public virtual XSharp.__Symbol SelectionBlockMode
		{
			get
			{
				// Single when the selection mode is simple or the row mode is absolute, otherwise
				// block.
				if (symSelectMode == Symbols._simple || symRowMode == Symbols._absolute)
				{
						return Symbols._single;
				}
				else
				{
						return Symbols._block;
				}
			}
		}

		public virtual XSharp.__Usual SelectionCellCount
		{
			get
			{
				int nLen;
				int nIndex;
				XSharp.__Usual uiRow;

				XSharp.__Usual uiCount = 0;
				if (iSelectCount > 0)
				{
						// Each selection entry adds columns times rows. An empty column list in
						// element 5 counts as all open columns, and rows span element 0 to element
						// 2 inclusive. Example: rows 3 to 7 with 4 open columns add 20.
						for (nIndex = 1; nIndex <= iSelectCount; nIndex++)
						{
						nLen = (int)XSharp.RT.Functions.ALen((__Array)aiSelect[(int) nIndex - 1, 5]);
						if (nLen == 0)
						{
								nLen = iColumnOpenCount;
						}
						uiRow = (aiSelect[(int) nIndex - 1, 2] - aiSelect[(int) nIndex - 1, 0] + 1);
						uiCount += nLen * uiRow;
						}
				}
				return uiCount;
			}
		}

		public virtual XSharp.__Symbol SelectionMode
		{
			get
			{
				return symSelectMode;
			}
			set
			{
				symSelectMode = value;

				// The selection is re-evaluated with flag 0x20 at the current cell.
				this.SelectionChange(0x20u, iCurrentColumn, uCurrentRow, uCurrentRecNo);
				return ;
			}
		}

		public virtual XSharp.__Usual SelectionRowCount
		{
			get
			{
				uint nIndex;

				XSharp.__Usual uiRow = 0;
				if (iSelectCount > 0)
				{
					// In single block mode each selection entry counts as one row, whatever its
					// span.
					if (this.SelectionBlockMode == Symbols._single )
					{
						uiRow = iSelectCount;
					}
					else
					{	                    
						for (nIndex = 1; nIndex <= iSelectCount; nIndex++)
						{
						uiRow += aiSelect[(int) nIndex - 1, 2] - aiSelect[(int) nIndex - 1, 0] + 1;
						}
					}
				}

				return uiRow;
			}
		}

		public virtual object SelectorArea
		{
			get
			{
				return new BoundingBox(new Point(srcSelectorArea.left, srcSelectorArea.top), new Dimension(srcSelectorArea.right - srcSelectorArea.left, srcSelectorArea.bottom - srcSelectorArea.top));
			}
		}

		public virtual object SelectorColorCondition
		{
			get
			{
				if (oSelectorColorCondition == null)
				{
						oSelectorColorCondition = new bColorConditionList();
				}

				return oSelectorColorCondition;
			}
		
		}

		public virtual bViewStyle SelectorView
		{
			get
			{
				return oSelectorView;
			}
			set
			{
				oSelectorView = value;
				this.Redraw(Symbols._selector);
				return ;
			}
		}

		public virtual int SelectorWidth
		{
			get
			{
				return iSelectorWidth;
			}
			set
			{
				iSelectorWidth = value;
			}
		}

		public override XSharp.__Usual Server
		{
			get
			{
				return new XSharp.__Usual(oServer);
			}
		}

		public virtual XSharp.__Symbol ServerType
		{
			get
			{
				return symServerType;
			}
			set
			{
				// Also overwrites RowCountMode: sql gives lastrec, anything else gives auto.
				symServerType = value;
				if (symServerType == Symbols._sql)
				{
						symRowCountMode = Symbols._lastrec;
				}
				else
				{
						symRowCountMode = Symbols._auto;
				}

				return ;
			}
		}

		public virtual XSharp.__Symbol TabKeyMode
		{
			get
			{
				return symTabKeyMode;
			}
			set
			{
				symTabKeyMode = value;
			}
		}

		public virtual XSharp.__Usual Title
		{
			get
			{
				return uTitle;
			}
			set
			{
				uTitle = value;
			}
		}

		public virtual object TitleArea
		{
			get
			{
				return new BoundingBox(new Point(((int)srcTitleArea.left), ((int)srcTitleArea.top)), new Dimension(((int)srcTitleArea.right - srcTitleArea.left), ((int)srcTitleArea.bottom - srcTitleArea.top)));
			}
		}

		public virtual int TitleHeight
		{
			get
			{
				return iTitleHeight;
			}
			set
			{
				iTitleHeight = value;
			}
		}

		public virtual bViewStyle TitleView
		{
			get
			{
				return oTitleView;
			}
			set
			{
				oTitleView = value;
				this.Redraw(Symbols._title);
				return ;
			}
		}

		public virtual XSharp.__Symbol ToolTipMode
		{
			get
			{
				return symToolTipMode;
			}
			set
			{
				symToolTipMode = value;
			}
		}

		public virtual bool Used
		{
			get
			{
				// False when there is no server, otherwise the server's own Used value.
				if ((this.oServer != null && (bool) (XSharp.RT.Functions.IVarGet(this.oServer, "Used"))))
				{
						return true;
				}

				return false;
			}
		}

		public virtual XSharp.__Symbol VerticalScrollbarMode
		{
			get
			{
				return symScrollbarVerticalMode;
			}
			set
			{
				symScrollbarVerticalMode = value;
				this.UpdateVerticalScrollValues(true, true);
				return ;
			}
		}

		public virtual XSharp.__Symbol ViewLogicAs
		{
			get
			{
				return symViewLogicAs;
			}
			set
			{
				symViewLogicAs = value;
			}
		}

		public virtual int VisibleColumnCount
		{
			get
			{
				// Counts the inclusive range iFirstColumn to iLastColumn.
				return (iLastColumn - iFirstColumn + 1);
			}
		}

		public virtual int VisibleRecCount
		{
			get
			{
				int nPosFromEoF;

				int nCount = 0;
				if (!XSharp.RT.Functions.Empty(auRecord))
				{
					// A positive result is a 1-based cache position, and only rows before it are
					// counted. EoF at position 8 gives 7; otherwise every cache row counts.
					nPosFromEoF = (int)this.GetVisiblePosFromEoF();
					if (nPosFromEoF > 0)
					{
						nCount = nPosFromEoF - 1;
					}
					else
					{
						nCount = (int)XSharp.RT.Functions.ALen(auRecord);
					}
				}

				return nCount;
			}
		}

		public virtual int VisibleRecordGroupHeaderCount
		{
			get
			{
				int nCount = 0;

				if (!XSharp.RT.Functions.Empty(auRecord))
				{
						int nIndex;
						uint uiDim = XSharp.RT.Functions.ALen(auRecord);
						for (nIndex = 1; nIndex <= uiDim; nIndex++)
						{
							// Counts cache rows whose state column 10 has bit 0x8 set.
							if (((uint)auRecord[(int) nIndex - 1, 10] & 0x8u) != 0)
							{
									nCount++;
							}
						}
				}

				return nCount;
			}
		}

		public virtual int VisibleRowCount
		{
			get
			{
				return iRowVisible;
			}
		}

		public virtual object Wallpaper
		{
			get
			{
				return oWallpaper;
			}
			set
			{
				oWallpaper = value;
			}
		}

		public virtual bViewStyle WallpaperView
		{
			get
			{
				return oWallpaperView;
			}
			set
			{
				oWallpaperView = value;
				return ;
			}
		}

		public virtual bool WordBreakInMemo
		{
			get
			{
				// Reads bit 0x2 of the data view options and returns false when there is no data
				// view.
				if (this.oDataView != null && (oDataView.Options & 0x2u) != 0)
				{
						return true;
				}

				return false;
			}
			set
			{
				// Setting true turns on bits 0x2 and 0x1, creating the data view if needed.
				// Setting false clears both bits, so bit 0x1 is lost as well.
				if (value)
				{
						if (this.oDataView == null)
						{
							this.oDataView = new bViewStyle(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, 0x2u | 0x1u);
						}
						else
						{
							this.oDataView.Options = (this.oDataView.Options | 0x2u | 0x1u);
						}
				}
				else if (this.oDataView != null)
				{
						oDataView.Options = (this.oDataView.Options & ~0x2u & ~0x1u);
				}
			}
		}


		~bBrowser()
		{
			// The finalizer hands cleanup to Destruct.
			this.Destruct();
		}

	}



}
