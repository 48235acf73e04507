/*
 * Rebuilds a data browser control around its server's current position, and removes its columns.
 * Refresh saves the server record and recounts records and rows. It then stabilizes the server and
 * picks the first visible record, shifting upward when end of file would leave empty rows. Next it
 * refills the row cache and reconciles the selected row before updating scroll bars and redrawing.
 * RemoveColumn and RemoveColumnAll shrink the column arrays, and RemoveColumnAll also resets
 * selection; ResetNotification counts down a suspension counter.
 */
using XSharp;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
	public unsafe partial class bBrowser : VO.CustomControl
	{
		/// <summary>
		/// Refresh data and rebuild complete window.
		/// </summary>
		public virtual __Usual Refresh(params __Usual[] args)
		{
			// A true logic argument maps to #RetainCurrentRow and a symbol is used as is. NIL or
			// any other value leaves refreshMode empty, so the general rebuild runs with
			// OptimizeFirstVisibleRecord(2).
			__Usual uMode = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
			bool hasGroupHeaders = false;
			bRecordGroupItem previousItem = null;
			__Usual groupValue = default(__Usual);
			bool refreshStateSet = false;

			// Without a usable server nothing is rebuilt: iInfoVisible becomes 1 when no server is
			// attached and 2 when one is attached while Used is false, and false is returned.
			if (!Used)
			{
				if ((object)oServer == null)
				{
					iInfoVisible = 1;
				}
				else
				{
					iInfoVisible = 2;
				}
				return (__Usual)false;
			}

			// Only a call that finds bit 32 clear sets it and marks refreshStateSet, so a nested
			// Refresh does not clear the bit its caller set.
			if ((iProcessState & 32u) != 32u)
			{
				iProcessState = iProcessState | 32u;
				refreshStateSet = true;
			}

			// The earlier lInProcess value is restored at the end rather than forced to false,
			// which keeps an enclosing operation flagged.
			bool wasInProcess = lInProcess;
			lInProcess = true;

			__Symbol refreshMode = default(__Symbol);
			if (IsLogic(uMode) && (bool)uMode)
			{
				refreshMode = Symbols._retaincurrentrow;
			}
			else if (IsSymbol(uMode))
			{
				refreshMode = (__Symbol)uMode;
			}

			BeginSequence();

			// On most Servers this function will go to EoF in order to find
			// out how many recs the Server contains. The Browser needs to
			// restore the current position on the Server afterwards.
			__Array savedRecord = RecordSave();

			// By default this function sets uFirstRecNo to uCurrentRecNo,
			// so it has to be restored.
			__Usual currentRecNo = IVarGet(oServer, "RecNo");

			// Bit 16384 of iFlags mirrors whether the server reports an index order above zero;
			// 4294950911 is every bit except 16384, so the else branch clears only that bit.
			if (IsMethod(oServer, (string)Symbols._indexord) && CSend(oServer, "IndexOrd") > (__Usual)0)
			{
				iFlags = iFlags | 16384u;
			}
			else
			{
				iFlags = 4294950911u & iFlags;
			}

			// For dBase servers with flag 262144 set, the current filter is cached in uFilter.
			if (symServerType == Symbols._dbase && (iFlags & 262144u) != 0u)
			{
				uFilter = IVarGet(oServer, "Filter");
			}

			uRecCount = GetLastRec();
			uRowCount = GetRowCount();

			InitRecordScope(7u);
			// iInfoVisible becomes 3 when the bottom record equals the EoF record or the record
			// count is zero, otherwise 0.
			if (__Usual.__InexactEquals(uBottomRecNo, uEoFRecNo))
			{
				iInfoVisible = 3;
			}
			else if (__Usual.__InexactEquals(uRecCount, (__Usual)0))
			{
				iInfoVisible = 3;
			}
			else
			{
				iInfoVisible = 0;
			}

			if (ExistRecordGroups())
			{
				hasGroupHeaders = ExistRecordGroupHeaders();
			}

			// This Refresh stops the motion in the Server and rebuilds the
			// Browser around the current position on the Server.
			int stabilizeRows;
			// #RefreshBuffer keeps the existing window: the server returns to uFirstRecNo and is
			// stabilized. When all rows fit and both top and bottom records are visible, it moves
			// to uTopRecNo so the window starts at the first record. First record and row are then
			// re-read from the server.
			if (refreshMode == Symbols._refreshbuffer)
			{
				if (__Usual.__InexactNotEquals(IVarGet(oServer, "RecNo"), uFirstRecNo))
				{
					CSend(oServer, "Goto", uFirstRecNo);
				}
				stabilizeRows = 0;
				StabilizeServer(true, ref stabilizeRows);
				if (__RowCount <= (__Usual)iRowVisible)
				{
					if (IsRecordVisible(uTopRecNo, false) && IsRecordVisible(uBottomRecNo, false))
					{
						if (__Usual.__InexactNotEquals(IVarGet(oServer, "RecNo"), uTopRecNo))
						{
							CSend(oServer, "Goto", uTopRecNo);
						}
					}
				}
				uFirstRecNo = IVarGet(oServer, "RecNo");
				uFirstRow = GetFirstVisibleRow();
			}
			else
			{
				// The saved position is restored before stabilizing and saved again afterwards, so
				// the later RecordRestore returns to the stabilized position rather than the
				// pre-count one.
				RecordRestore(savedRecord);
				stabilizeRows = 0;
				StabilizeServer(true, ref stabilizeRows);
				savedRecord = RecordSave();

				if (refreshMode == Symbols._retaincurrentrow)
				{
					OptimizeFirstVisibleRecord(1u);
				}
				else
				{
					// 2 indicates here that the Server is not moved.
					OptimizeFirstVisibleRecord(2u);
				}
			}
			RecordRestore(savedRecord);

			// Retrieve visible data from Server cache and rebuild
			// the Browser's internal data buffer.
			for (int columnNo = 1; columnNo <= iColumnCount; columnNo++)
			{
				// Each column re-resolves its field number before the cache is refilled from the
				// server.
				bDataColumn column = (bDataColumn)__Usual.ToObject(aoColumn[columnNo - 1]);
				column.UpdateFieldNo();
			}

			// Base update flags are 60; 64 is added for a buffer refresh with group headers, and 2
			// when field changes are held in #Stable mode and a field changed.
			uint updateFlags = 60u;
			if (refreshMode == Symbols._refreshbuffer && ExistRecordGroupHeaders())
			{
				updateFlags = updateFlags | 64u;
			}

			if (symFieldChangeMode == Symbols._stable && lFieldChanged)
			{
				updateFlags = updateFlags | 2u;
			}

			CacheUpdate(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, updateFlags);
			if (refreshMode != Symbols._refreshbuffer)
			{
				// Compute number of positions from EoF if necessary.
				int eofPos = (int)GetVisiblePosFromEoF();
				// When the EoF position lies inside the window (above the last two rows) and the
				// first record is not the top record, the window is scrolled back to fill the
				// empty rows below.
				if (eofPos > 0 && eofPos < iRowVisible - 1 &&
					__Usual.__InexactNotEquals(uFirstRecNo, uTopRecNo))
				{
					if (!ExistRowsWithVariableHeight() && !hasGroupHeaders)
					{
						// Example: iRowVisible 10 and eofPos 4 give 6 rows to move, or 5 when flag
						// 4096 is set or the server sits on record 0 or EoF. The loop also stops
						// early once uTopRecNo is reached.
						int rowsToMove = iRowVisible - eofPos;
						if ((iFlags & 4096u) != 0u)
						{
							rowsToMove -= 1;
						}
						else if (__Usual.__InexactEquals(IVarGet(oServer, "RecNo"), (__Usual)0) ||
							__Usual.__InexactEquals(IVarGet(oServer, "RecNo"), uEoFRecNo))
						{
							rowsToMove -= 1;
						}
						int rowsMoved = 0;
						savedRecord = RecordSave();
						if (__Usual.__InexactNotEquals(IVarGet(oServer, "RecNo"), uFirstRecNo))
						{
							CSend(oServer, "Goto", uFirstRecNo);
						}
						while (rowsMoved < rowsToMove && __Usual.__InexactNotEquals(IVarGet(oServer, "RecNo"), uTopRecNo))
						{
							__Skip(-1);
							rowsMoved += 1;
						}
						// The cache is shifted down by the rows gained, and only those new top
						// rows are refilled with flags 56.
						if (rowsMoved > 0)
						{
							uFirstRecNo = IVarGet(oServer, "RecNo");
							uFirstRow = GetRowNo();
							CacheRowMove(-rowsMoved);
							CacheUpdate(__Usual._NIL, __Usual._NIL, uFirstRow, rowsMoved, 56u);
						}
						RecordRestore(savedRecord);
					}
					else
					{
						// Rows of variable height or group headers are measured in pixels: the
						// budget is the data area height, less one row height under the same
						// condition as above. It is then reduced by the cached heights of the
						// first eofPos-1 rows.
						int iHeight = srcDataArea.bottom - srcDataArea.top;
						if ((iFlags & 4096u) != 0u)
						{
							iHeight -= iRowHeight;
						}
						else if (__Usual.__InexactEquals(IVarGet(oServer, "RecNo"), (__Usual)0) ||
							__Usual.__InexactEquals(IVarGet(oServer, "RecNo"), uEoFRecNo))
						{
							iHeight -= iRowHeight;
						}
						if (eofPos > 1)
						{
							// Subtract the height of the first rows
							AEval(auRecord,
								new CodeBlock(new Transformer<__Usual, __Usual>(row => (__Usual)(iHeight -= (int)row[Globals.BRI_ROWHEIGHT - 1])),
									" {|auRecord| iHeight -= auRecord[BRI_ROWHEIGHT]}"),
								(__Usual)1, (__Usual)(eofPos - 1));
						}
						savedRecord = RecordSave();
						int rowsMoved = 0;
						if (__Usual.__InexactNotEquals(IVarGet(oServer, "RecNo"), uFirstRecNo))
						{
							CSend(oServer, "Goto", uFirstRecNo);
						}
						bRecordGroupItem currentItem = null;
						if (hasGroupHeaders)
						{
							// previousItem starts as the group item of the record at uFirstRecNo
							// so the first step back can detect a group change.
							previousItem = oRecordGroup.ItemList.ItemFromRecNo(IVarGet(oServer, "RecNo"), 1u);
							currentItem = null;
						}
						__Usual lastRecNo = IVarGet(oServer, "RecNo");
						while (__Usual.__InexactNotEquals(IVarGet(oServer, "RecNo"), uTopRecNo))
						{
							__Skip(-1);
							int rowStep = 1;
							iHeight = (int)((__Usual)iHeight - GetRowHeight());
							if (hasGroupHeaders)
							{
								// When an item's value is empty, groupValue is NIL, or the two
								// differ, the record is removed from its group and the item is
								// recomputed through Eval.
								currentItem = oRecordGroup.ItemList.ItemFromRecNo(IVarGet(oServer, "RecNo"), 1u);
								if (!Empty(currentItem))
								{
									if (!Empty(currentItem.Level))
									{
										groupValue = currentItem.Level.GroupValue;
									}
									else if (!Empty(currentItem.Parent) && !Empty(IVarGet(currentItem.Parent, "Level")))
									{
										groupValue = IVarGet(__Usual.ToObject(IVarGet(currentItem.Parent, "Level")), "GroupValue");
									}
									if (Empty(currentItem.Value) || IsNil(groupValue) || !(currentItem.Value == groupValue))
									{
										oRecordGroup.RemoveItemFromGroup(IVarGet(oServer, "RecNo"));
										currentItem = oRecordGroup.Eval(4026531840u);
									}
								}
								// On moving into a different parent group, each level above the
								// previous item that has a header costs its GroupRowHeight, where
								// -1 means iRowHeight. It also adds one cache row to rowStep.
								if (!Empty(previousItem) && (object)previousItem != (object)currentItem)
								{
									if (Empty(currentItem) || !(previousItem.Parent == currentItem.Parent))
									{
										int lastLevel = previousItem.LevelNo - 1;
										for (int levelNo = 1; levelNo <= lastLevel; levelNo++)
										{
											bRecordGroupLevel level = (bRecordGroupLevel)oRecordGroup.LevelList.Get(levelNo);
											if (!Empty(level.GroupHeader))
											{
												int headerHeight = level.GroupRowHeight;
												if (headerHeight == -1)
												{
													headerHeight = iRowHeight;
												}
												iHeight -= headerHeight;
												rowStep += 1;
											}
										}
									}
								}
								// At the top record, the headers above the current item are also
								// shown and counted the same way.
								if (__Usual.__InexactEquals(IVarGet(oServer, "RecNo"), uTopRecNo) && !Empty(currentItem))
								{
									int lastLevel = currentItem.LevelNo - 1;
									for (int levelNo = 1; levelNo <= lastLevel; levelNo++)
									{
										bRecordGroupLevel level = (bRecordGroupLevel)oRecordGroup.LevelList.Get(levelNo);
										if (!Empty(level.GroupHeader))
										{
											int headerHeight = level.GroupRowHeight;
											if (headerHeight == -1)
											{
												headerHeight = iRowHeight;
											}
											iHeight -= headerHeight;
											rowStep += 1;
										}
									}
								}
								previousItem = currentItem;
							}
							// Once the budget is used up, the server returns to the last record
							// that still fit, and that record becomes the new first record.
							if (iHeight <= 0)
							{
								CSend(oServer, "Goto", lastRecNo);
								break;
							}
							// rowStep counts the record plus any header rows, so CacheRowMove
							// shifts by display rows, not records.
							rowsMoved += rowStep;
							lastRecNo = IVarGet(oServer, "RecNo");
						}
						if (rowsMoved > 0)
						{
							uFirstRecNo = IVarGet(oServer, "RecNo");
							uFirstRow = GetRowNo();
							CacheRowMove(-rowsMoved);
							CacheUpdate(__Usual._NIL, __Usual._NIL, uFirstRow, rowsMoved, 56u);
						}
						RecordRestore(savedRecord);
					}
				}
			}

			// After rebuilding the internal buffer the selected cell's ID
			// (RowNo and RecNo) may have changed.
			if (refreshMode != Symbols._refreshbuffer)
			{
				orgiCurrentHeader = null;
				uCurrentRecNo = currentRecNo;
				// A current record of 0 or EoF without flag 4096 cannot be selected, so the old
				// selection is cleared and uCurrentRow becomes 0.
				if ((__Usual.__InexactEquals(currentRecNo, (__Usual)0) || __Usual.__InexactEquals(currentRecNo, uEoFRecNo)) &&
					(iFlags & 4096u) == 0u)
				{
					// To avoid getting C_SELECT_UP-Selectlog
					SelectionChange(symSelectMode == Symbols._simple ? 1u : 2u,
						iCurrentColumn,
						uCurrentRow, uCurrentRecNo);

					uCurrentRow = (__Usual)0;
				}
				else
				{
					// A visiblePos of 0 means the current record left the rebuilt window. With
					// group headers, a second search uses the record number negated, and a hit
					// keeps column 6 of that cache row in orgiCurrentHeader.
					int visiblePos = (int)GetVisiblePosFromRecNo(currentRecNo);
					if (visiblePos == 0)
					{
						SelectionChange(symSelectMode == Symbols._simple ? 1u : 2u,
							iCurrentColumn,
							uCurrentRow, uCurrentRecNo);
						uCurrentRow = (__Usual)0;
						if (hasGroupHeaders)
						{
							visiblePos = (int)GetVisiblePosFromRecNo(-currentRecNo, (__Usual)(-1), (__Usual)(-(long)ALen(auRecord)));
							if (visiblePos > 0)
							{
								orgiCurrentHeader = (bRecordGroupItem)__Usual.ToObject(auRecord[visiblePos - 1, 6]);
							}
						}
					}
					else if (__Usual.__InexactNotEquals(uCurrentRow, uFirstRow + (__Usual)visiblePos - (__Usual)1))
					{
						// The record is still visible but on another row, so the old row is
						// deselected, the row is read from column 4 of the cache entry, and it is
						// selected again with mode 4.
						SelectionChange(symSelectMode == Symbols._simple ? 1u : 2u,
							iCurrentColumn,
							uCurrentRow,
							uCurrentRecNo);

						uCurrentRow = auRecord[visiblePos - 1, 4];
						SelectionChange(4u,
							iCurrentColumn,
							uCurrentRow,
							uCurrentRecNo);
					}
				}
			}

			UpdateVerticalScrollValues(true, true);
			UpdateHorizontalScrollValues(true, true);
			Redraw();
			EndSequence();

			// An open edit is recalculated for the new layout. Otherwise editing starts only if
			// this control has focus, is Editable, and the current cell accepts editing.
			if (InEdit())
			{
				EditRecalculate();
			}
			else if (VOWin32APILibrary.Functions.GetFocus() == ((VO.Control)this).Handle()
				&& Editable
				&& (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 2147483648u, false))
			{
				Edit();
			}

			lInProcess = wasInProcess;
			if (refreshStateSet)
			{
				iProcessState = 4294967263u & iProcessState;
			}
			return (__Usual)true;
		}

		/// <summary>
		/// Returns the removed column object, or null when uColumn resolves to no column. An open
		/// column is closed first, with lRedraw passed only to that close.
		/// </summary>
		public virtual object RemoveColumn(__Usual uColumn, bool lRedraw)
		{
			object column = null;
			int columnNo = GetColumnNo(uColumn);
			if (columnNo > 0)
			{
				__Usual columnValue = aoColumn[columnNo - 1];
				column = __Usual.ToObject(columnValue);
				int openColumnNo = GetOpenColumnNo(columnValue);
				if (openColumnNo > 0)
				{
					CloseColumn((__Usual)openColumnNo, lRedraw);
				}
				iColumnCount -= 1;
				ADel(aoColumn, (uint)columnNo);
				ASize(aoColumn, (uint)iColumnCount);
			}
			return column;
		}

		/// <summary>
		/// NIL lRedraw or lDestroy count as true. It returns false without changes if an active
		/// edit refuses to close.
		/// </summary>
		public virtual __Usual RemoveColumnAll(params __Usual[] args)
		{
			int count = args != null ? args.Length : 0;
			__Usual lRedraw = count >= 1 ? args[0] : __Usual._NIL;
			__Usual lDestroy = count >= 2 ? args[1] : __Usual._NIL;

			if (InEdit())
			{
				if (!EditClose())
				{
					return (__Usual)false;
				}
			}

			if (iColumnCount > 0)
			{
				Clear(false);

				// Columns are destroyed before the arrays are replaced; passing false for lDestroy
				// keeps the column objects alive.
				if (IsNil(lDestroy) || (bool)lDestroy)
				{
					bBrowserColumn o;
					for (int i = 1; i <= iColumnCount; i++)
					{
						o = (bBrowserColumn)__Usual.ToObject(aoColumn[i - 1]);
						if (o != null)
						{
							o.Destroy();
						}
					}
				}

				aoColumn = new __Array(new __Usual[0]);
				iColumnCount = 0;
				aoColumnOpen = new __Array(new __Usual[0]);
				iColumnOpenCount = 0;
				aoColumnVariableHeight = new __Array(new __Usual[0]);
				iColumnVariableHeightCount = 0;
			}

			// Selection, current column and the field-changed flag are reset even when there were
			// no columns.
			aiSelect = new __Array(new __Usual[0]);
			iSelectCount = 0;
			oSelectBlockFrom = null;
			oSelectBlockTo = null;

			iCurrentColumn = 0;
			lFieldChanged = false;

			Recalculate();

			if (IsNil(lRedraw) || (bool)lRedraw)
			{
				Redraw();
			}

			CellSelect();

			return (__Usual)true;
		}

		/// <summary>
		/// Decrements the suspension counter without going below zero and returns the remaining
		/// count.
		/// </summary>
		public virtual int ResetNotification(params __Usual[] args)
		{
			if (iSuspendNotification > 0)
			{
				iSuspendNotification -= 1;
			}
			return iSuspendNotification;
		}
	}
}
