/*
 * Moves the browser's current cell in a given direction, splits the client area into title,
 * record-group, selector, caption, data and footer rectangles, shifts the data server off a record
 * that sits just before end of file, and counts notification suspensions. SkipToCell gets its
 * target column from GetNewEditableColumn or GetNewSelectableColumn. When the current row has no
 * target and record skipping is allowed, it probes neighbouring records, restores the server, and
 * then moves with Skip. SplitClientArea recomputes the rectangles until scrollbar visibility
 * settles, then places the scrollbars. StabilizeServer adjusts the caller's iRowCount and may call
 * itself.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;
using static welveDor.Functions;

namespace solreTor.bBrowser
{
	public partial class bBrowser : CustomControl
	{
		[ClipperCallingConvention(new string[] { "symDirection", "symCellMode", "iSelectFlags", "lSkipRecord", "lAutoScroll", "lAutoEdit" })]
		public virtual unsafe __Usual SkipToCell(params __Usual[] args)
		{
			// args may be null or shorter than six entries. Each missing position becomes NIL and
			// is given a default below.
			int argCount = args != null ? args.Length : 0;
			__Usual symDirection = argCount >= 1 ? args[0] : __Usual._NIL;
			__Usual symCellMode = argCount >= 2 ? args[1] : __Usual._NIL;
			__Usual iSelectFlags = argCount >= 3 ? args[2] : __Usual._NIL;
			__Usual lSkipRecord = argCount >= 4 ? args[3] : __Usual._NIL;
			__Usual lAutoScroll = argCount >= 5 ? args[4] : __Usual._NIL;
			__Usual lAutoEdit = argCount >= 6 ? args[5] : __Usual._NIL;
			int iPreviousFreeze;
			int iSkipRecords = 0;
			bool lInProcessBefore;
			__Array uRecNoSave;
			__Usual uSaveRecNo;
			__Usual uCurrentRecNoLast;

			// Defaults are direction _next, mode _selectable, select flags 5, no record skipping,
			// and auto-scroll and auto-edit both on.
			if (IsNil(symDirection))
				symDirection = Symbols._next;
			if (IsNil(symCellMode))
				symCellMode = Symbols._selectable;
			if (IsNil(iSelectFlags))
				iSelectFlags = 5u;
			if (IsNil(lSkipRecord))
				lSkipRecord = false;
			if (IsNil(lAutoScroll))
				lAutoScroll = true;
			if (IsNil(lAutoEdit))
				lAutoEdit = true;

			if (symDirection == Symbols._first)
			{
				// A result of 0 means there is no target column. Every branch treats only values
				// above 0 as a column.
				if (symCellMode == Symbols._editable)
					iPreviousFreeze = (int)GetNewEditableColumn(Symbols._first);
				else
					iPreviousFreeze = (int)GetNewSelectableColumn(Symbols._first);
				// This brings the first unfrozen column back to the left edge. For example, with
				// iFreeze 2 and iFirstColumn 4 the view resets to column 3. It also resets when
				// iFirstColumn is already 3 but its offset is negative.
				if (iFirstColumn > (iFreeze + 1) || iFirstColumn == (iFreeze + 1) && iFirstColumnOffset < 0)
				{
					SetFirstColumn(iFreeze + 1);
					if (InEdit())
						EditRecalculate();
				}
				// In _firstcell mode, only column 1 passes this test, because the value must be
				// above 0 and at most 1.
				if (iPreviousFreeze > 0 && iCurrentColumn != iPreviousFreeze &&
					(symCurrentMode != Symbols._firstcell || iPreviousFreeze <= 1))
				{
					// An open edit must close first. If EditClose fails, the move is dropped and
					// the method ends by returning false.
					if (!InEdit() || EditClose())
					{
						SelectionChange((uint)iSelectFlags, iPreviousFreeze, uCurrentRow, uCurrentRecNo);
						SetCurrentColumn(iPreviousFreeze);
						CellSelect();
						// Editing starts only when this control has focus and the new cell is
						// editable. lInProcess is forced true around Edit and then set back to its
						// earlier value.
						if ((bool)lAutoEdit && (IntPtr)GetFocus() == (IntPtr)((Control)this).Handle())
						{
							if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 2147483648u, false))
							{
								lInProcessBefore = lInProcess;
								lInProcess = true;
								Edit();
								lInProcess = lInProcessBefore;
							}
						}
						return true;
					}
				}
			}
			else if (symDirection == Symbols._previous)
			{
				if (symCellMode == Symbols._editable)
					iPreviousFreeze = (int)GetNewEditableColumn(Symbols._previous);
				else
					iPreviousFreeze = (int)GetNewSelectableColumn(Symbols._previous);
				// If this row has no earlier cell and lSkipRecord is set, earlier records are
				// probed, unless the server is already on uTopRecNo.
				if (iPreviousFreeze == 0 && (bool)lSkipRecord &&
					IVarGet(oServer, "RecNo") != uTopRecNo)
				{
					// Each step counts down iSkipRecords. The loop stops at record 0, when __Skip
					// no longer changes RecNo, or at the first record that has a target (its last
					// column). For example, from record 10, if record 9 has no selectable column
					// and record 8 has one, the result is -2. RecordRestore then returns the
					// server to its start.
					BeginSequence();
					uRecNoSave = RecordSave();
					iSkipRecords = 0;
					while (true)
					{
						uCurrentRecNoLast = IVarGet(oServer, "RecNo");
						__Skip(-1);
						uSaveRecNo = IVarGet(oServer, "RecNo");
						if (uSaveRecNo == 0 || uSaveRecNo == uCurrentRecNoLast)
							break;
						iSkipRecords--;
						if (symCellMode == Symbols._editable)
							iPreviousFreeze = (int)GetNewEditableColumn(Symbols._last, 0, GetRowNo(), uSaveRecNo);
						else
							iPreviousFreeze = (int)GetNewSelectableColumn(Symbols._last, 0, GetRowNo(), uSaveRecNo);
						if (iPreviousFreeze > 0)
							break;
					}
					RecordRestore(uRecNoSave);
					EndSequence();
				}
				if (iPreviousFreeze > 0 &&
					(symCurrentMode != Symbols._firstcell || iPreviousFreeze <= 1))
				{
					// Moving into a frozen column while the columns are scrolled first brings the
					// first unfrozen column back to the left.
					if (iPreviousFreeze <= iFreeze && iFirstColumn > (iFreeze + 1))
					{
						SetFirstColumn(iFreeze + 1);
						if (InEdit())
							EditRecalculate();
					}
					if (!InEdit() || EditClose())
					{
						SetCurrentColumn(iPreviousFreeze, false);
						if (iSkipRecords != 0)
						{
							// iSelectFlags are ORed into iProcessFlags only for the duration of
							// the Skip call, and so is 2097152 when auto-edit is off. They are
							// cleared right after it.
							iProcessFlags |= (uint)iSelectFlags;
							if (!(bool)lAutoEdit)
								iProcessFlags |= 2097152u;
							Skip(iSkipRecords);
							iProcessFlags &= ~(uint)iSelectFlags;
							if (!(bool)lAutoEdit)
								iProcessFlags &= ~2097152u;
						}
						else
						{
							SelectionChange((uint)iSelectFlags, iPreviousFreeze, uCurrentRow, uCurrentRecNo);
							CellSelect();
							if ((bool)lAutoEdit && (IntPtr)GetFocus() == (IntPtr)((Control)this).Handle())
							{
								if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 2147483648u, false))
								{
									lInProcessBefore = lInProcess;
									lInProcess = true;
									Edit();
									lInProcess = lInProcessBefore;
								}
							}
						}
						return true;
					}
				}
				else if (iFirstColumn > (iFreeze + 1) || iFirstColumn == (iFreeze + 1) && iFirstColumnOffset < 0)
				{
					// This runs when there is no earlier target. If columns are scrolled and
					// lAutoScroll is set, message 276 is sent with MAKEWPARAM(0, 0), while the
					// _next branch sends MAKEWPARAM(1, 0).
					if ((bool)lAutoScroll)
						SendMessage(((Control)this).Handle(), 276u, MAKEWPARAM(0, 0), 0);
				}
			}
			else if (symDirection == Symbols._next)
			{
				if (symCellMode == Symbols._editable)
					iPreviousFreeze = (int)GetNewEditableColumn(Symbols._next);
				else
					iPreviousFreeze = (int)GetNewSelectableColumn(Symbols._next);
				if (iPreviousFreeze == 0 && (bool)lSkipRecord)
				{
					// Skipping forward needs the server off uBottomRecNo unless iFlags bit 4096 is
					// set. It also needs the server off record 0 and uEoFRecNo unless bit 2048 is
					// set.
					if ((IVarGet(oServer, "RecNo") != uBottomRecNo || (iFlags & 4096u) > 0u) &&
						((IVarGet(oServer, "RecNo") != 0 && IVarGet(oServer, "RecNo") != uEoFRecNo) || (iFlags & 2048u) != 0u))
					{
						BeginSequence();
						uRecNoSave = RecordSave();
						iSkipRecords = 0;
						while (true)
						{
							uCurrentRecNoLast = IVarGet(oServer, "RecNo");
							// This mirrors the backward probe, but iSkipRecords grows and the
							// target is the first column of the record found.
							__Skip(1);
							uSaveRecNo = IVarGet(oServer, "RecNo");
							if (uSaveRecNo == 0 || uSaveRecNo == uCurrentRecNoLast)
								break;
							iSkipRecords++;
							if (symCellMode == Symbols._editable)
								iPreviousFreeze = (int)GetNewEditableColumn(Symbols._first, 0, GetRowNo(), uSaveRecNo);
							else
								iPreviousFreeze = (int)GetNewSelectableColumn(Symbols._first, 0, GetRowNo(), uSaveRecNo);
							if (iPreviousFreeze > 0)
								break;
						}
						RecordRestore(uRecNoSave);
						EndSequence();
					}
				}
				if (iPreviousFreeze > 0 &&
					(symCurrentMode != Symbols._firstcell || iPreviousFreeze <= 1))
				{
					if (!InEdit() || EditClose())
					{
						SetCurrentColumn(iPreviousFreeze, false);
						if (iSkipRecords != 0)
						{
							iProcessFlags |= (uint)iSelectFlags;
							if (!(bool)lAutoEdit)
								iProcessFlags |= 2097152u;
							Skip(iSkipRecords);
							iProcessFlags &= ~(uint)iSelectFlags;
							if (!(bool)lAutoEdit)
								iProcessFlags &= ~2097152u;
						}
						else
						{
							SelectionChange((uint)iSelectFlags, iCurrentColumn, uCurrentRow, uCurrentRecNo);
							CellSelect();
							if ((bool)lAutoEdit && (IntPtr)GetFocus() == (IntPtr)((Control)this).Handle())
							{
								if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 2147483648u, false))
								{
									lInProcessBefore = lInProcess;
									lInProcess = true;
									Edit();
									lInProcess = lInProcessBefore;
								}
							}
						}
						return true;
					}
				}
				else if (iLastColumn > 0 && (iLastColumn < iColumnOpenCount || !IsColumnVisible(iLastColumn, false)))
				{
					// This runs when there is no later target and the last shown column is either
					// not the final open column or not fully visible.
					if ((bool)lAutoScroll)
						SendMessage(((Control)this).Handle(), 276u, MAKEWPARAM(1, 0), 0);
				}
			}
			else if (symDirection == Symbols._last)
			{
				if (symCellMode == Symbols._editable)
					iPreviousFreeze = (int)GetNewEditableColumn(Symbols._last);
				else
					iPreviousFreeze = (int)GetNewSelectableColumn(Symbols._last);
				if (iLastColumn > 0 && (iLastColumn < iColumnOpenCount || !IsColumnVisible(iLastColumn, false)))
				{
					// The view scrolls so the last open column is shown before the target column
					// is selected.
					SetLastColumn(iColumnOpenCount);
					if (InEdit())
						EditRecalculate();
				}
				if (iPreviousFreeze > 0 && iCurrentColumn != iPreviousFreeze &&
					(symCurrentMode != Symbols._firstcell || iPreviousFreeze <= 1))
				{
					if (!InEdit() || EditClose())
					{
						SelectionChange((uint)iSelectFlags, iPreviousFreeze, uCurrentRow, uCurrentRecNo);
						SetCurrentColumn(iPreviousFreeze);
						CellSelect();
						if ((bool)lAutoEdit && (IntPtr)GetFocus() == (IntPtr)((Control)this).Handle())
						{
							if (Editable && (bool)IsCellEditable(iCurrentColumn, uCurrentRow, uCurrentRecNo, 2147483648u, false))
							{
								lInProcessBefore = lInProcess;
								lInProcess = true;
								Edit();
								lInProcess = lInProcessBefore;
							}
						}
						return true;
					}
				}
			}
			// false is returned when there is no target column, or when an open edit could not be
			// closed.
			return false;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual unsafe bool SplitClientArea(params __Usual[] args)
		{
			_winRECT rClient, rRectAux;
			int iAdd;
			// These are snapshots of visibility on entry. Further down, the same variables are
			// reused as flags marking a bar that appeared during layout.
			bool lScrollVertical = bwinIsVisible(hScrollbarVertical);
			bool lScrollHorizontal = bwinIsVisible(hScrollbarHorizontal);

			// StabilizeScrollbars
			if (lScrollHorizontal && symScrollbarHorizontalMode == Symbols._auto)
			{
				// A scrollbar in _auto mode is hidden first, so the layout starts without it. The
				// client-coordinate strip to the left of the horizontal bar, at the bar's height,
				// is invalidated.
				ShowWindow(hScrollbarHorizontal, 0);
				GetWindowRect(hScrollbarHorizontal, &rRectAux);
				MapWindowPoints(GetDesktopWindow(), ((Control)this).Handle(), (_winPOINT*)(&rRectAux), 2u);
				rRectAux.right = rRectAux.left;
				rRectAux.left = 0;
				InvalidateRect(((Control)this).Handle(), &rRectAux, false);
			}
			if (lScrollVertical && symScrollbarVerticalMode == Symbols._auto)
			{
				ShowWindow(hScrollbarVertical, 0);
				if (lScrollHorizontal)
				{
					GetWindowRect(hScrollbarHorizontal, &rRectAux);
					MapWindowPoints(GetDesktopWindow(), ((Control)this).Handle(), (_winPOINT*)(&rRectAux), 2u);
					GetClientRect(((Control)this).Handle(), &rClient);
					// When the vertical bar is hidden while the horizontal bar is visible, the
					// corner from the horizontal bar's right end to the client's right edge is
					// invalidated.
					rRectAux.left = rRectAux.right;
					rRectAux.right = rClient.right;
					InvalidateRect(((Control)this).Handle(), &rRectAux, false);
				}
			}
			// Each flag can change from false to true only once. That bounds the loop: pass 1 may
			// set the vertical flag, pass 2 may set the horizontal flag, and pass 3 then breaks.
			lScrollVertical = false;
			lScrollHorizontal = false;
			while (true)
			{
				// The client size is clamped at 0 and reduced by the thickness of each visible
				// scrollbar.
				GetClientRect(((Control)this).Handle(), &rClient);
				rClient.right = (int)Max(0, rClient.right);
				rClient.bottom = (int)Max(0, rClient.bottom);
				if (bwinIsVisible(hScrollbarHorizontal))
					rClient.bottom = (int)Max(0, (rClient.bottom - GetSystemMetrics(3)));
				if (bwinIsVisible(hScrollbarVertical))
					rClient.right = (int)Max(0, (rClient.right - GetSystemMetrics(2)));
				// Areas are cut in order: the title across the top (widened over the vertical
				// bar), then record groups and the selector on the left, the caption, and the
				// footer at the bottom. What remains is data. For example, with height 400, title
				// 20, caption 18 and footer 16, the data area runs from 38 to 384.
				srcTitleArea.left = rClient.left;
				srcTitleArea.top = rClient.top;
				srcTitleArea.right = rClient.right;
				if (bwinIsVisible(hScrollbarVertical))
					srcTitleArea.right += GetSystemMetrics(2);
				srcTitleArea.bottom = rClient.top;
				if ((iFlags & 8u) != 0u)
					AdjustTitleHeight(false);
				srcTitleArea.bottom += iTitleHeight;
				rClient.top = (int)Min(rClient.bottom, srcTitleArea.bottom);
				srcRecordGroupArea.left = rClient.left;
				srcRecordGroupArea.top = rClient.top;
				// The record-group area has zero width when there are no record groups.
				srcRecordGroupArea.right = rClient.left + (!ExistRecordGroups() ? 0 : iRecordGroupWidth);
				srcRecordGroupArea.bottom = rClient.bottom;
				rClient.left = (int)Min(rClient.right, srcRecordGroupArea.right);
				srcSelectorArea.left = rClient.left;
				srcSelectorArea.top = rClient.top;
				// The selector area gets iSelectorWidth only when iFlags bit 1 is set. Otherwise
				// it is empty.
				srcSelectorArea.right = rClient.left + ((iFlags & 1u) > 0u ? iSelectorWidth : 0);
				srcSelectorArea.bottom = rClient.bottom;
				rClient.left = (int)Min(rClient.right, srcSelectorArea.right);
				srcCaptionArea.left = rClient.left;
				srcCaptionArea.top = rClient.top;
				srcCaptionArea.right = rClient.right;
				srcCaptionArea.bottom = rClient.top + iCaptionHeight;
				rClient.top = (int)Min(rClient.bottom, srcCaptionArea.bottom);
				srcFooterArea.left = rClient.left;
				// The footer top never rises above the caption bottom. In a short window the
				// footer shrinks instead of overlapping.
				srcFooterArea.top = (int)Max(srcCaptionArea.bottom, rClient.bottom - iFooterHeight);
				srcFooterArea.right = rClient.right;
				srcFooterArea.bottom = rClient.bottom;
				rClient.bottom = srcFooterArea.top;
				srcDataArea.left = rClient.left;
				srcDataArea.top = rClient.top;
				srcDataArea.right = rClient.right;
				srcDataArea.bottom = rClient.bottom;
				iAdd = 0;
				// The frozen width is the sum of columns 1 to min(iFreeze, iColumnOpenCount),
				// capped at the data width. The dynamic area starts where the frozen area ends.
				if (iFreeze > 0 && iColumnOpenCount > 0)
					iAdd += CalculateWidthOfColumnArea(1, (int)Min(iFreeze, iColumnOpenCount));
				srcFreezeData.left = srcDataArea.left;
				srcFreezeData.top = srcDataArea.top;
				srcFreezeData.right = (int)Min(srcDataArea.right, srcDataArea.left + iAdd);
				srcFreezeData.bottom = srcDataArea.bottom;

				srcDynamicData.left = srcFreezeData.right;
				srcDynamicData.top = srcDataArea.top;
				srcDynamicData.right = srcDataArea.right;
				srcDynamicData.bottom = srcDataArea.bottom;

				if (!Empty(uAutoWidthColumn))
					AdjustAutoWidthColumn(false);
				// These updates can show or hide scrollbars, which change the client size, so the
				// layout is repeated.
				UpdateVerticalScrollValues(true, true);
				if (bwinIsVisible(hScrollbarVertical) && !lScrollVertical)
				{
					lScrollVertical = true;
				}
				else
				{
					UpdateHorizontalScrollValues(true, true);
					if (bwinIsVisible(hScrollbarHorizontal) && !lScrollHorizontal)
						lScrollHorizontal = true;
					else
						break;
				}
			}

			// The horizontal bar is placed under the footer across the dynamic area. The vertical
			// bar goes right of the data area, from the caption top to the footer bottom.
			if (bwinIsVisible(hScrollbarHorizontal))
				SetWindowPos(hScrollbarHorizontal, null, srcDynamicData.left, srcFooterArea.bottom, (srcDataArea.right - srcDynamicData.left), GetSystemMetrics(3), 4u);

			if (bwinIsVisible(hScrollbarVertical))
				SetWindowPos(hScrollbarVertical, null, srcDataArea.right, srcCaptionArea.top, GetSystemMetrics(2), (srcFooterArea.bottom - srcCaptionArea.top), 4u);
			return true;
		}

		public virtual bool StabilizeServer(bool lForwards, ref int iRowCount)
		{
			bool lMoved = false;
			__Array uRecordSave;
			__Usual uServerStartRecNo;
			uint uVPos;
			// The method returns false without touching the server for _sql servers. It does the
			// same for a _bdbserver instance whose RecordInfo(6006) returns true.
			if (symServerType == Symbols._sql)
				return false;
			if (symServerType == Symbols._dbase && IsInstanceOf(oServer, (string)Symbols._bdbserver) && (bool)Send(oServer, "RecordInfo", 6006))
			{
				// For compatibility
				return false;
			}
			// Nothing is done at EoF, and lMoved stays false.
			BeginSequence();
			if (!(bool)IVarGet(oServer, "EoF"))
			{
				uRecordSave = RecordSave();
				uServerStartRecNo = IVarGet(oServer, "RecNo");
				// Skipping 1 tests whether end of file follows this record. If it does, a DBServer
				// goes back to the start record and then to GoBottom, while other servers skip -1.
				// The server counts as moved only if RecNo ends up different from the start.
				Send(oServer, "Skip", 1);
				if (!(bool)IVarGet(oServer, "EoF"))
				{
					Send(oServer, "Skip", -1);
				}
				else
				{
					if (IsInstanceOf(oServer, (string)Symbols._dbserver))
					{
						Send(oServer, "Goto", uServerStartRecNo);
						Send(oServer, "GoBottom");
					}
					else
					{
						Send(oServer, "Skip", -1);
					}
				}
				if (uServerStartRecNo != IVarGet(oServer, "RecNo"))
				{
					lMoved = true;
					// This code treats uVPos as 1-based. auRecord[uVPos, 0] is read as the next
					// displayed row, and auRecord[uVPos - 2, 0] as the previous one.
					uVPos = (uint)GetVisiblePosFromRecNo(uServerStartRecNo);
					if (lForwards)
					{
						if (uVPos < ALen(auRecord))
						{
							if (auRecord[(int)uVPos, 0] == uServerStartRecNo)
							{
								// Forward moves add one to iRowCount and backward moves subtract
								// one, so the caller can track the row shift.
								++iRowCount;
							}
							else
							{
								++iRowCount;
								Send(oServer, "Goto", auRecord[(int)uVPos, 0]);
								// The recursion runs only when Goto landed on the expected record.
								// It re-checks from there and may change iRowCount again.
								if (IVarGet(oServer, "RecNo") == auRecord[(int)uVPos, 0])
								{
									// Search ->
									StabilizeServer(lForwards, ref iRowCount);
								}
							}
						}
						else
						{
							if (uVPos > 1)
							{
								Send(oServer, "Goto", auRecord[(int)uVPos - 2, 0]);
								--iRowCount;
							}
						}
					}
					else
					{
						if (uVPos > 1)
						{
							if (auRecord[(int)uVPos - 2, 0] == uServerStartRecNo)
							{
								--iRowCount;
							}
							else
							{
								--iRowCount;
								Send(oServer, "Goto", auRecord[(int)uVPos - 2, 0]);
								if (IVarGet(oServer, "RecNo") == auRecord[(int)uVPos - 2, 0])
								{
									// Search ->
									StabilizeServer(lForwards, ref iRowCount);
								}
							}
						}
						else
						{
							if (uVPos < ALen(auRecord))
							{
								Send(oServer, "Goto", auRecord[(int)uVPos, 0]);
								++iRowCount;
							}
						}
					}
				}
				// The saved position is restored only when the server did not move. Otherwise the
				// saved record is released, and the server stays on its new record.
				if (!lMoved)
					RecordRestore(uRecordSave);
				else
					RecordRelease(uRecordSave);
			}
			EndSequence();
			return lMoved;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual int SuspendNotification(params __Usual[] args)
		{
			// Each call raises the counter by one and returns the new depth. For example, two
			// calls return 1 and then 2.
			iSuspendNotification++;
			return iSuspendNotification;
		}
	}
}
