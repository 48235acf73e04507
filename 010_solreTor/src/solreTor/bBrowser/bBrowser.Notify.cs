using XSharp.Internal;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
	public unsafe partial class bBrowser : VO.CustomControl
	{
		[ClipperCallingConvention(new string[] { "iNotifyName", "uDescription" })]
		public virtual XSharp.__Usual Notify(params XSharp.__Usual[] args)
		{
			const uint StateFlagMask = 0x7FFFu;
			const uint Lock_Event = 0x40u;
			const uint Lock_Edit = 0x200000u;
			const uint Caching = 0x80000u;
			const uint StateDisplayed = 5u;

			int nArgs = args == null ? 0 : args.Length;
			XSharp.__Usual iNotifyName = nArgs < 1 ? XSharp.__Usual._NIL : args[0];
			XSharp.__Usual uDescription = nArgs < 2 ? XSharp.__Usual._NIL : args[1];
			bool lInProcessStatus;
			XSharp.__Usual uResult;

			// While notifications are suspended, every notification is reported as handled without
			// any work.
			if (iSuspendNotification > 0)
			{
				return true;
			}

			// Notification 2 only closes the in-place edit and returns whether that worked. With
			// no edit open it reports success.
			if (XSharp.__Usual.__InexactEquals(iNotifyName, 2))
			{
				if (!InEdit())
				{
					return true;
				}
				bool lClosed = EditClose();
				return lClosed;
			}

			// The previous value is restored at the end, so a nested Notify call does not clear
			// the flag of an outer one.
			lInProcessStatus = lInProcess;
			lInProcess = true;
			uResult = XSharp.__Usual._NIL;

			// A pending field change takes precedence for notifications 3, 5, 4, 7 and 1: the grid
			// does one full refresh instead of calling NotifyRecordChange, NotifyGoTop,
			// NotifyGoBottom or NotifyAppend.
			if (lFieldChanged && InList(iNotifyName, 3, 5, 4, 7, 1))
			{
				lFieldChanged = false;
				Refresh(true);
				// The low 15 bits of iProcessFlags hold the pending selection state.
				uint uState = iProcessFlags & StateFlagMask;
				if (uState != 0 && (uState & Lock_Event) == 0) // To avoid selection change without user action
				{
					bCell oCell;
					if (oSelectCell == null)
					{
						oCell = new bCell(iCurrentColumn, uCurrentRow, uCurrentRecNo);
					}
					else
					{
						oCell = oSelectCell;
					}
					SelectionChange(uState, oCell.Column, oCell.Row, oCell.RecNo);
				}
				RowSelect();
				CellSelect();

				// The editor is restarted only if the edit lock is clear, no edit is open, this
				// grid has the focus and the current cell is editable.
				if ((iProcessFlags & Lock_Edit) == 0)
				{
					if (!InEdit() && VOWin32APILibrary.Functions.GetFocus() == ((VO.Control)this).Handle())
					{
						if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false))
						{
							Edit();
						}
					}
				}
			}
			else if (XSharp.__Usual.__InexactEquals(iNotifyName, 3))
			{
				NotifyRecordChange(iNotifyName, uDescription);
				if ((iProcessFlags & Lock_Edit) == 0)
				{
					if (!InEdit() && VOWin32APILibrary.Functions.GetFocus() == ((VO.Control)this).Handle())
					{
						if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false))
						{
							Edit();
						}
					}
				}
			}
			else if (XSharp.__Usual.__InexactEquals(iNotifyName, 5))
			{
				NotifyGoTop(iNotifyName, uDescription);
				if ((iProcessFlags & Lock_Edit) == 0)
				{
					if (!InEdit() && VOWin32APILibrary.Functions.GetFocus() == ((VO.Control)this).Handle())
					{
						if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false))
						{
							Edit();
						}
					}
				}
			}
			else if (XSharp.__Usual.__InexactEquals(iNotifyName, 4))
			{
				NotifyGoBottom(iNotifyName, uDescription);
				if ((iProcessFlags & Lock_Edit) == 0)
				{
					if (!InEdit() && VOWin32APILibrary.Functions.GetFocus() == ((VO.Control)this).Handle())
					{
						if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false))
						{
							Edit();
						}
					}
				}
			}
			else if (XSharp.__Usual.__InexactEquals(iNotifyName, 6))
			{
				NotifyDelete(iNotifyName, uDescription);
			}
			else if (XSharp.__Usual.__InexactEquals(iNotifyName, 7))
			{
				NotifyAppend(iNotifyName, uDescription);
				if ((iProcessFlags & Lock_Edit) == 0)
				{
					if (!InEdit() && VOWin32APILibrary.Functions.GetFocus() == ((VO.Control)this).Handle())
					{
						if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false))
						{
							Edit();
						}
					}
				}
			}
			else if (XSharp.__Usual.__InexactEquals(iNotifyName, -1))
			{
				NotifyFieldChange(iNotifyName, uDescription);
			}
			else if (XSharp.__Usual.__InexactEquals(iNotifyName, 10))
			{
				if (oRecordGroup != null)
				{
					oRecordGroup.ItemList.Clear();
				}
				// The server cache is reset before Refresh so the refresh reads fresh rows.
				if ((iFlags & Caching) != 0)
				{
					XSharp.RT.Functions.__InternalSend(oServer, "CacheReset");
				}
				Refresh();
				SelectionChange(StateDisplayed, iCurrentColumn, uCurrentRow, uCurrentRecNo);
				RowSelect();
				CellSelect();

				if ((iProcessFlags & Lock_Edit) == 0)
				{
					if (!InEdit() && VOWin32APILibrary.Functions.GetFocus() == ((VO.Control)this).Handle())
					{
						if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false))
						{
							Edit();
						}
					}
				}
			}
			else if (XSharp.__Usual.__InexactEquals(iNotifyName, 1))
			{
				// Only a symbol description other than commit triggers a refresh.
				if (IsSymbol(uDescription) && XSharp.__Usual.__InexactNotEquals(uDescription, Symbols._commit))
				{
					Refresh(true);
					SelectionChange(StateDisplayed, iCurrentColumn, uCurrentRow, uCurrentRecNo);
					if ((iProcessFlags & Lock_Edit) == 0)
					{
						if (!InEdit() && VOWin32APILibrary.Functions.GetFocus() == ((VO.Control)this).Handle())
						{
							if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 0x80000000u, false))
							{
								Edit();
							}
						}
					}
				}
			}
			else if (XSharp.__Usual.__InexactEquals(iNotifyName, 0))
			{
				// An edit that cannot be closed is cancelled so that Use can detach the server.
				if (InEdit() && !EditClose())
				{
					EditCancel();
				}
				Use(XSharp.__Usual._NIL);
			}

			lInProcess = lInProcessStatus;

			// Runs for every handled notification after lInProcess is restored. A record count
			// that no longer matches the server's last record forces a full refresh.
			if (oServer != null)
			{
				if (XSharp.__Usual.__InexactNotEquals(uRecCount, GetLastRec()))
				{
					Refresh();
					SelectionChange(StateDisplayed, iCurrentColumn, uCurrentRow, uCurrentRecNo);
				}
			}

			// Delete, field change and close notifications do not resynchronize linked grids.
			if (oCollection != null && InList(iNotifyName, 3, 5, 4, 7, 10, 1))
			{
				oCollection.Synchronize(8u, this, uCurrentRecNo);
			}

			return uResult;
		}

		/// <summary>
		/// Places an appended record on screen. The record either sits among the cached rows, or
		/// goes through a separate SQL caching path, or a new first row is searched by skipping
		/// backwards.
		/// </summary>
		[ClipperCallingConvention(new string[] { "iNotifyName", "uDescription" })]
		public virtual XSharp.__Usual NotifyAppend(params XSharp.__Usual[] args)
		{
			const int Record_RecNo = 0;
			const int Record_VisiblePos = 4;
			const int Record_State = 10;
			const uint Record_Bottom = 1u;
			const uint RecordGroupFirstRecord = 0xF0000000u;
			const uint StateAppend = 5u;
			const uint StateDisplayed = 5u;
			const uint SqlCaching = 0x8000000u;

			int nVisiblePos, iRecord, iFreeze;
			XSharp.__Usual uPrevRecNo;
			XSharp.__Array auSaved;

			BeginSequence();

			uRecCount += 1;
			uRowCount += 1;
			if (ExistRecordGroups())
			{
				bRecordGroupItem oItem;
				// A record inside a closed group is made visible by changing the state of its
				// parent group item.
				oItem = oRecordGroup.ItemList.ItemFromRecNo(IVarGet(oServer, "RecNo"), 1u);
				if (Empty(oItem))
				{
					oItem = oRecordGroup.Eval(RecordGroupFirstRecord);
				}
				if (!Empty(oItem) && !Empty(oItem.Parent) && !oItem.IsParentOpen(true))
				{
					RecordGroupItemChangeState((bRecordGroupItem)(object)oItem.Parent, StateAppend);
				}
			}

			uPrevRecNo = IVarGet(oServer, "RecNo");
			// This is a 1-based cache position, and 0 means the record is not cached. Cache row is
			// uFirstRow + iRecord - 1, so row 12 for uFirstRow 10 and iRecord 3.
			iRecord = (int)GetVisiblePosFromRecNo(uPrevRecNo, 1, -1);
			// If the record in an visible rows
			if (iRecord > 0 && ((uint)auRecord[iRecord - 1, Record_State] & Record_Bottom) == 0)
			{
				// Update the cache
				InitRecordScope(7u);
				CacheUpdate(XSharp.__Usual._NIL, XSharp.__Usual._NIL, uFirstRow + iRecord - 1);

				// From the first record who have the same recno as the current record
				nVisiblePos = (int)GetVisiblePosFromRecNo(uPrevRecNo);

				// If the current record is not find then we show the firstrow as currentrow else we show the
				// currentrow.
				if (nVisiblePos == 0)
				{
					uCurrentRow = 0;
				}
				else
				{
					uCurrentRow = auRecord[nVisiblePos - 1, Record_VisiblePos];
				}

				// Display all the data area
				if (iInfoVisible != 0)
				{
					iInfoVisible = 0;
					if (!Empty(GetAutoWidthColumn()))
					{
						Redraw(Symbols._caption);
					}
					Redraw(Symbols._data);
				}
				else
				{
					Redraw(Symbols._line, XSharp.__Usual._NIL, iRecord, uPrevRecNo);
				}
			}
			else if (symServerType == Symbols._sql && (iFlags & SqlCaching) != 0)
			{
				/*
					For some backends (e.g. SQLTablefilter) "new record created" may occur, but wrong showing if left as is.
				*/
				// Update the cache
				InitRecordScope(7u);

				// Search for the last "visible" record within the cache
				iRecord = (int)GetVisiblePosFromEoF();

				// See whether it is really visible or it is buffered
				// If "buffered" then adjust caching accordingly, i.e. scroll the caching down for one row.
				//	Note: To move the caching already cached items have to be "renumbered"/ allocated to the new positions within the chaching as well.
				if (iRecord > 1 && !IsRowVisible(auRecord[iRecord - 1, Record_VisiblePos], auRecord[iRecord - 1, Record_RecNo], false))
				{
					// Scrolls the cache down one row. The first entry of the record, data and
					// freeze arrays is dropped, and the last slot is refilled with a clone of its
					// neighbour so the lengths stay the same.
					int iAtC, iAtD, iAtF;
					iAtC = (int)ALen(auRecord);
					iAtD = (int)ALen(auData);
					iAtF = (int)ALen(auFreeze);

					// delete the first index for data, freeze and record
					for (int x = 1; x <= iAtD; x++)
					{
						ADel((XSharp.__Array)auData[x - 1], 1u);
						auData[x - 1, iAtC - 1] = AClone((XSharp.__Array)auData[x - 1, iAtC - 2]);
					}
					for (int x = 1; x <= iAtF; x++)
					{
						ADel((XSharp.__Array)auFreeze[x - 1], 1u);
						auFreeze[x - 1, iAtC - 1] = AClone((XSharp.__Array)auFreeze[x - 1, iAtC - 2]);
					}
					ADel(auRecord, 1u);
					auRecord[iAtC - 1] = AClone((XSharp.__Array)auRecord[iAtC - 2]);
					// calculate the correct screen position after the index deletion
					for (int x = iRecord; x <= iAtC; x++)
					{
						auRecord[x - 1, Record_RecNo] = auRecord[x - 1, Record_RecNo] + 1;
						auRecord[x - 1, Record_VisiblePos] = auRecord[x - 1, Record_VisiblePos] + 1;
					}
					// The found record moved up one slot in the cache.
					iRecord = iRecord - 1;
				}

				// Update the cache at the screen position of the found record
				CacheUpdate(XSharp.__Usual._NIL, XSharp.__Usual._NIL, uFirstRow + iRecord - 1, 1, 1u);

				// reset the "first visible record"-info's to the now possibly adjusted positions within cache.
				uFirstRecNo = Abs(auRecord[0, Record_RecNo]);
				uFirstRow = auRecord[0, Record_VisiblePos];
				uLastRow = GetLastVisibleRow(uFirstRow);

				nVisiblePos = (int)GetVisiblePosFromRecNo(uPrevRecNo);
				// If the current record is not find then we show the firstrow as currentrow else we show the
				// currentrow.
				if (nVisiblePos == 0)
				{
					uCurrentRow = 0;
				}
				else
				{
					uCurrentRow = auRecord[nVisiblePos - 1, Record_VisiblePos];
				}

				// Display all the data area
				if (iInfoVisible != 0)
				{
					iInfoVisible = 0;
				}
				if (!Empty(GetAutoWidthColumn()))
				{
					Redraw(Symbols._caption);
				}
				Redraw(Symbols._data);
			}
			else
			{
				// Update the cache
				InitRecordScope(7u);
				// The skip loop moves the server, so its position is saved and restored after
				// CacheUpdate.
				auSaved = RecordSave();

				// Calculate the new firstrow and update the cache
				iFreeze = (int)(srcDataArea.bottom - srcDataArea.top - GetRowHeight());
				while (iFreeze > 0)
				{
					// This search for the record that would be at the top if appended
					XSharp.__Usual uTemp = IVarGet(oServer, "RecNo");
					__Skip(-1);
					if (XSharp.__Usual.__InexactEquals(uTemp, IVarGet(oServer, "RecNo")))
					{
						break;
					}
					// Scroll through the record the same height as the list to
					// see if it will repeat before the top of the list.
					iFreeze = (int)(iFreeze - GetRowHeight());
				}

				// A negative budget means the last row skipped over would not fit fully, so one
				// skip is undone; in the example this leaves eight records above.
				if (iFreeze < 0 && XSharp.__Usual.__InexactNotEquals(IVarGet(oServer, "RecNo"), uPrevRecNo))
				{
					__Skip(1); // Undo one skip
				}

				uFirstRecNo = IVarGet(oServer, "RecNo");
				uFirstRow = GetFirstVisibleRow();
				CacheUpdate();
				RecordRestore(auSaved);
				nVisiblePos = (int)GetVisiblePosFromRecNo(uPrevRecNo);
				if (nVisiblePos == 0)
				{
					uCurrentRow = 0;
				}
				else
				{
					uCurrentRow = auRecord[nVisiblePos - 1, Record_VisiblePos];
				}

				// Display all the data area
				if (iInfoVisible != 0)
				{
					iInfoVisible = 0;
				}
				if (!Empty(GetAutoWidthColumn()))
				{
					Redraw(Symbols._caption);
				}
				Redraw(Symbols._data);
			}

			// The appended record becomes the current record once the cache and screen are
			// rebuilt.
			uCurrentRecNo = uPrevRecNo;
			UpdateVerticalScrollValues(true, true);

			if (symSelectMode != Symbols._permanent)
			{
				SelectionChange(StateDisplayed, iCurrentColumn, uCurrentRow, uCurrentRecNo);
			}

			EndSequence();

			RowSelect();
			CellSelect();

			return XSharp.__Usual._NIL;
		}
	}
}
