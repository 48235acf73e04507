/*
 * Removes things from the grid and releases what it holds. Clear drops every open column,
 * CloseColumn drops one column and then repairs the visible column range, the cache, the scroll
 * values and the current cell, and Destruct lets go of the server, theme handles, context menus
 * and columns. ColumnMove and ColumnResize pass column changes to the command owner as WM_COMMAND
 * events, but only when the matching callback bit is set. Delete asks DeletedRecordsInScope first,
 * because a deleted record that leaves the scope requires the server to be moved onto a
 * neighbouring record afterwards.
 */
using System;
using XSharp;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
	public unsafe partial class bBrowser : VO.CustomControl
	{
		public virtual bool Clear(bool lRedraw)
		{
			// An edit in progress has to be closed first; when it won't close, it is cancelled, so
			// the cleared grid never keeps an open edit.
			if (InEdit() && !EditClose())
			{
				EditCancel();
			}
			// Each open column is marked invisible before the arrays are replaced, so the column
			// objects survive but none of them stays open.
			for (int i = 1; i <= (int)ALen(aoColumnOpen); i++)
			{
				IVarPut(__Usual.ToObject(aoColumnOpen[i - 1]), "Visible", false);
			}
			aoColumnOpen = new __Array(new __Usual[0]);
			iColumnOpenCount = 0;
			iFirstColumn = 0;
			iLastColumn = 0;
			iCurrentColumn = 0;
			auFreeze = new __Array(new __Usual[0]);
			auData = new __Array(new __Usual[0]);
			aiSelect = new __Array(new __Usual[0]);
			iSelectCount = 0;
			auColumnBand = new __Array(new __Usual[0]);
			iColumnBandCount = 0;
			// The scroll values are updated after every count is zeroed, so their ranges describe
			// an empty grid.
			UpdateVerticalScrollValues(true, true);
			UpdateHorizontalScrollValues(true, true);
			if (IsNil(lRedraw) || lRedraw)
			{
				Redraw();
			}
			return true;
		}

		public virtual object CloseColumn(__Usual uColumn, bool lRedraw)
		{
			const uint PS_CLOSECOLUMN = 128u;
			const uint BR_CAPTION_VARIABLE_HEIGHT = 16u;
			const uint BR_FOOTER_VARIABLE_HEIGHT = 32u;
			const uint IL_CELLEDIT = 2u;
			object oColumn = null;
			int iColumnVariableHeightNo = 0;
			int iPosition;
			bool lOffset = false;
			bool lFirstColumnChanged = false;
			int liColumnFirst = 0;
			int liColumnOffset = 0;
			uint uInvalidate;
			bool lProcessState = false;
			// The PS_CLOSECOLUMN bit is cleared at the end only by the call that set it, so a
			// nested CloseColumn leaves the bit of the outer call in place.
			if ((iProcessState & PS_CLOSECOLUMN) != PS_CLOSECOLUMN)
			{
				iProcessState = iProcessState | PS_CLOSECOLUMN;
				lProcessState = true;
			}
			iPosition = GetOpenColumnNo(uColumn);
			// When uColumn names no open column, nothing changes and null is returned.
			if (iPosition > 0)
			{
				oColumn = __Usual.ToObject(aoColumnOpen[iPosition - 1]);
				IVarPut(oColumn, "Visible", false);
				SelectionMove(iPosition, __Usual._NIL, 0, __Usual._NIL, 1); // deselect cells
				iColumnOpenCount--;
				// ADel shifts the later columns down one slot and ASize then trims the array to
				// the new count, so every open column after iPosition is renumbered one lower.
				ADel(aoColumnOpen, (uint)iPosition);
				ASize(aoColumnOpen, (uint)iColumnOpenCount);
				for (int i = 1; i <= iColumnVariableHeightCount; i++)
				{
					if (__Usual.__InexactEquals(aoColumnVariableHeight[i - 1], new __Usual(oColumn)))
					{
						iColumnVariableHeightNo = i;
						break;
					}
				}
				if (iColumnVariableHeightNo > 0)
				{
					iColumnVariableHeightCount--;
					ADel(aoColumnVariableHeight, (uint)iColumnVariableHeightNo);
					ASize(aoColumnVariableHeight, (uint)iColumnVariableHeightCount);
				}
				// lOffset records that the caption or footer height was adjusted, which means the
				// client area must be split again and more parts invalidated.
				if (((iFlags & BR_CAPTION_VARIABLE_HEIGHT) > 0u && (bool)AdjustCaptionHeight(false)) || ((iFlags & BR_FOOTER_VARIABLE_HEIGHT) > 0u && (bool)AdjustFooterHeight(false)))
				{
					lOffset = true;
				}
				// The branches depend on where the closed column was: among the frozen columns,
				// leaving only frozen ones, past the old last visible index, left of the first
				// visible column, inside the visible range, or to the right of it.
				if (iPosition <= iFreeze)
				{
					SplitClientArea();
					if (iColumnOpenCount > iFreeze)
					{
						iLastColumn = GetLastVisibleColumn(iFirstColumn, iFirstColumnOffset);
					}
					else
					{
						iFirstColumnOffset = 0;
						iFirstColumn = 0;
						iLastColumn = 0;
					}
					// Bit 4 is always invalidated here, and 8, 16 and 32 are added when heights
					// changed (4|8|16|32 = 60, the value used below). IL_CELLEDIT is added in
					// #STABLE mode when a field changed.
					uInvalidate = 4u;
					if (iColumnVariableHeightNo > 0 || lOffset)
					{
						uInvalidate = uInvalidate | 8u | 16u | 32u;
					}
					if (symFieldChangeMode == new __Symbol("STABLE") && lFieldChanged)
					{
						uInvalidate = uInvalidate | IL_CELLEDIT;
					}
					CacheUpdate(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, uInvalidate);
				}
				else if (iColumnOpenCount <= iFreeze)
				{
					iFirstColumnOffset = 0;
					iFirstColumn = 0;
					iLastColumn = 0;
					if (lOffset)
					{
						SplitClientArea();
					}
					uInvalidate = 4u;
					if (iColumnVariableHeightNo > 0 || lOffset)
					{
						uInvalidate = uInvalidate | 8u | 16u | 32u;
					}
					if (symFieldChangeMode == new __Symbol("STABLE") && lFieldChanged)
					{
						uInvalidate = uInvalidate | IL_CELLEDIT;
					}
					CacheUpdate(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, uInvalidate);
					AdjustAutoWidthColumn(false, false);
				}
				else if (iLastColumn > iColumnOpenCount)
				{
					iLastColumn = iColumnOpenCount;
					liColumnFirst = iFirstColumn;
					liColumnOffset = iFirstColumnOffset;
					GetFirstVisibleColumn(iLastColumn, ref liColumnFirst, ref liColumnOffset);
					iFirstColumn = liColumnFirst;
					iFirstColumnOffset = liColumnOffset;
					if (lOffset)
					{
						SplitClientArea();
					}
					uInvalidate = 4u;
					if (iColumnVariableHeightNo > 0 || lOffset)
					{
						uInvalidate = uInvalidate | 8u | 16u | 32u;
					}
					if (symFieldChangeMode == new __Symbol("STABLE") && lFieldChanged)
					{
						uInvalidate = uInvalidate | IL_CELLEDIT;
					}
					CacheUpdate(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, uInvalidate);
					AdjustAutoWidthColumn(false, false);
				}
				else if (iPosition < iFirstColumn)
				{
					iFirstColumnOffset = 0;
					iFirstColumn = iFirstColumn - 1;
					iLastColumn = GetLastVisibleColumn(iFirstColumn, iFirstColumnOffset);
					if (iColumnVariableHeightNo > 0 || lOffset)
					{
						if (lOffset)
						{
							SplitClientArea();
						}
						uInvalidate = 60u;
						if (symFieldChangeMode == new __Symbol("STABLE") && lFieldChanged)
						{
							uInvalidate = uInvalidate | IL_CELLEDIT;
						}
						CacheUpdate(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, uInvalidate);
					}
					AdjustAutoWidthColumn(false, false);
				}
				else if (iPosition <= iLastColumn)
				{
					// A partial scroll offset belongs to the removed column, so it is dropped.
					if (iPosition == iFirstColumn)
					{
						iFirstColumnOffset = 0;
					}
					iLastColumn = GetLastVisibleColumn(iFirstColumn, iFirstColumnOffset);
					// When the view now reaches the last column, the first column is recomputed to
					// end the view there. lFirstColumnChanged then chooses between a full cache
					// update and an update from iPosition on.
					if (iLastColumn == iColumnOpenCount && IsColumnVisible(iLastColumn, false))
					{
						GetFirstVisibleColumn(iLastColumn, ref liColumnFirst, ref liColumnOffset);
						if (iFirstColumn == liColumnFirst)
						{
							iFirstColumnOffset = liColumnOffset;
							lFirstColumnChanged = false;
						}
						else
						{
							iFirstColumn = liColumnFirst;
							iFirstColumnOffset = liColumnOffset;
							lFirstColumnChanged = true;
						}
					}
					if (iColumnVariableHeightNo == 0 && !lOffset)
					{
						uInvalidate = 0u; // Prevents the header from being invalidated. Otherwise several paints will occur against various parts of the header, and the last will be the last column
						if (symFieldChangeMode == new __Symbol("STABLE") && lFieldChanged)
						{
							uInvalidate = uInvalidate | IL_CELLEDIT;
						}
						if (lFirstColumnChanged)
						{
							CacheUpdate(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, uInvalidate);
						}
						else
						{
							CacheUpdate(iPosition, __Usual._NIL, __Usual._NIL, __Usual._NIL, uInvalidate);
						}
					}
					else
					{
						if (lOffset)
						{
							SplitClientArea();
						}
						uInvalidate = 60u;
						if (symFieldChangeMode == new __Symbol("STABLE") && lFieldChanged)
						{
							uInvalidate = uInvalidate | IL_CELLEDIT;
						}
						CacheUpdate(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, uInvalidate);
					}
					AdjustAutoWidthColumn(false, false);
				}
				else
				{
					if (lOffset)
					{
						SplitClientArea();
						uInvalidate = 60u;
						if (symFieldChangeMode == new __Symbol("STABLE") && lFieldChanged)
						{
							uInvalidate = uInvalidate | IL_CELLEDIT;
						}
						CacheUpdate(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, uInvalidate);
					}
				}
				UpdateHorizontalScrollValues(true, true);
				UpdateVerticalScrollValues(true, true);
				AdjustColumnBands(lOffset, true);
				if (lRedraw)
				{
					Redraw();
				}
				// A current column after the closed one shifts down by one. The search then goes
				// forward for a selectable cell, and if none is found it goes back from the last
				// column. Example: current 5 and column 3 closed gives 4, then 5 is tried if 4 is
				// not selectable; the result is 0 when no cell qualifies.
				if (iCurrentColumn > iPosition)
				{
					liColumnFirst = iCurrentColumn - 1;
				}
				else
				{
					liColumnFirst = iCurrentColumn;
				}
				while (liColumnFirst <= iColumnOpenCount && !IsCellSelectable(liColumnFirst, uCurrentRow, uCurrentRecNo))
				{
					liColumnFirst++;
				}
				if (liColumnFirst > iColumnOpenCount)
				{
					liColumnFirst = iColumnOpenCount;
					while (liColumnFirst >= 1 && !IsCellSelectable(liColumnFirst, uCurrentRow, uCurrentRecNo))
					{
						liColumnFirst--;
					}
				}
				// Selection and current column are changed only when the search lands on a
				// different index.
				if (liColumnFirst != iCurrentColumn)
				{
					SelectionChange(SelectionFlags(false, true, false), liColumnFirst, uCurrentRow, uCurrentRecNo);
					SetCurrentColumn(liColumnFirst);
					CellSelect();
				}
			}
			if (lProcessState)
			{
				iProcessState = iProcessState & ~PS_CLOSECOLUMN;
			}
			return oColumn;
		}

		/// <summary>
		/// Walks the first 10 theme entries, each holding a handle at index 0 and type flags at
		/// index 1. Visual-style handles that are not empty are closed, and the slot is zeroed so a
		/// second call closes nothing twice. The method returns true.
		/// </summary>
		public virtual unsafe bool CloseVisualStyles(params __Usual[] args)
		{
			const uint BT_VISUALSTYLES = 1u;
			if (auTheme != null)
			{
				int liMaxId = 10;
				uint iType;
				void* hTheme;
				for (int liId = 1; liId <= liMaxId; liId++)
				{
					iType = (uint)auTheme[liId - 1, 1];
					if ((iType & BT_VISUALSTYLES) != 0u)
					{
						hTheme = (void*)auTheme[liId - 1, 0];
						if (!Empty(hTheme))
						{
							welveDor.Functions.bvsCloseThemeData(hTheme);
						}
						auTheme[liId - 1, 0] = IntPtr.Zero;
					}
				}
			}
			return true;
		}

		public virtual bool ColumnMove(object oColumn, int iPositionOld, int iPositionNew)
		{
			const uint BRM_COLUMNMOVE = 32u;
			const int WM_COMMAND = 273;
			const ushort BRC_COLUMNMOVE = 61444;
			// The event carries the owner's handle, WM_COMMAND, a wParam packing ControlID (low
			// word) with the move code (high word), and this control's handle. It is sent to the
			// owner's ColumnMove method. The result is true whether or not the bit is set.
			if ((iCallbackMethods & BRM_COLUMNMOVE) != 0u)
			{
				bColumnMoveEvent oEvent = new bColumnMoveEvent(
										Send(oCommandOwner, "Handle"),
										WM_COMMAND,
										(int)VOWin32APILibrary.Functions.MAKEWPARAM((ushort)ControlID, BRC_COLUMNMOVE),
										Handle(),
										__Usual._NIL,
										new __Usual(oColumn),
										iPositionOld,
										iPositionNew);
				Send(oCommandOwner, "ColumnMove", oEvent);
			}
			return true;
		}

		public virtual bool ColumnResize(object oColumn, int iWidthOld, int iWidthNew)
		{
			const uint BRM_COLUMNRESIZE = 64u;
			const int WM_COMMAND = 273;
			const ushort BRC_COLUMNRESIZE = 61445;
			// Built the same way as ColumnMove, with the resize code and the old and new widths.
			if ((iCallbackMethods & BRM_COLUMNRESIZE) != 0u)
			{
				bColumnResizeEvent oEvent = new bColumnResizeEvent(Send(oCommandOwner, "Handle"),
										WM_COMMAND,
										(int)VOWin32APILibrary.Functions.MAKEWPARAM((ushort)ControlID, BRC_COLUMNRESIZE),
										Handle(),
										__Usual._NIL,
										new __Usual(oColumn),
										iWidthOld,
										iWidthNew);
				Send(oCommandOwner, "ColumnResize", oEvent);
			}
			return true;
		}

		public virtual __Usual Cut(params __Usual[] args)
		{
			// Cut goes to the edit cell only during an edit and only if that cell has a Cut
			// method. The grid itself is returned.
			if (InEdit())
			{
				if (IsMethod(oEditSpec.EditCell, "Cut"))
				{
					Send(oEditSpec.EditCell, "Cut");
				}
			}
			return this;
		}

		public virtual bool Delete(params __Usual[] args)
		{
			__Usual uBufferRecord;
			__Usual uRecNo = __Usual._NIL;
			bool lDeletedRecordsInScope;
			// Returns false when there is no server, the server is not in use, or an open edit
			// refuses to close.
			if (oServer == null || !(bool)IVarGet(oServer, "Used"))
			{
				return false;
			}
			// deletions during EditMode are not permitted
			if (InEdit() && !EditClose())
			{
				return false;
			}
			lDeletedRecordsInScope = DeletedRecordsInScope();
			// When deleted records leave the scope, a neighbour record is found first: one back
			// from the bottom record, one forward otherwise. Example: bottom record 5 gives
			// neighbour 4. RecordSave/RecordRestore put the server back before the delete.
			if (!lDeletedRecordsInScope)
			{
				BeginSequence();
				uBufferRecord = RecordSave();
				if (__Usual.__InexactEquals(IVarGet(oServer, "RecNo"), uBottomRecNo))
				{
					__Skip(-1);
				}
				else
				{
					__Skip(1);
				}
				uRecNo = IVarGet(oServer, "RecNo");
				RecordRestore((__Array)uBufferRecord);
				EndSequence();
			}
			if (!(bool)Send(oServer, "Delete"))
			{
				return false;
			}
			// After the delete, the server is moved to the neighbour if it now stands on a deleted
			// record or at EoF.
			if (!lDeletedRecordsInScope && ((bool)IVarGet(oServer, "Deleted") || (bool)IVarGet(oServer, "EoF")))
			{
				Send(oServer, "Goto", uRecNo);
			}
			return true;
		}

		/// <summary>
		/// Returns whether deleted records stay visible. It writes whether that setting may be
		/// changed into args[0], inside finally, so the value is stored on every return. For an
		/// array server, DeletedScope 1 means true, 2 means false, and anything else means the
		/// inverse of SetDeleted(). SQL servers use DeletedScope = 1 when it exists, otherwise the
		/// flag. RDD ADSADT gives false. All other servers give the inverse of SetDeleted(), with
		/// the setting changeable.
		/// </summary>
		public virtual __Usual DeletedRecordsInScope(params __Usual[] args)
		{
			const uint BR_DELETEDRECORDSINSCOPE = 134217728u;
			int iArgCount = args != null ? args.Length : 0;
			__Usual lSettingChangeable = iArgCount >= 1 ? args[0] : __Usual._NIL;
			try
			{
				bool lRetVal;
				if (IsInstanceOf(oServer, "bArrayServer"))
				{
					if (__Usual.__InexactEquals(IVarGet(oServer, "DeletedScope"), 1))
					{
						lRetVal = true;
					}
					else if (__Usual.__InexactEquals(IVarGet(oServer, "DeletedScope"), 2))
					{
						lRetVal = false;
					}
					else
					{
						lRetVal = !XSharp.Core.Functions.SetDeleted();
					}
					lSettingChangeable = true;
				}
				else if (symServerType == new __Symbol("SQL"))
				{
					if (IsAccess(oServer, "DeletedScope"))
					{
						lRetVal = __Usual.__InexactEquals(IVarGet(oServer, "DeletedScope"), 1);
						lSettingChangeable = true;
					}
					else if ((iFlags & BR_DELETEDRECORDSINSCOPE) != 0u)
					{
						lRetVal = !XSharp.Core.Functions.SetDeleted();
						lSettingChangeable = false;
					}
					else
					{
						lRetVal = false;
						lSettingChangeable = false;
					}
				}
				else if (IsAccess(oServer, "RDDName") && IVarGet(oServer, "RDDName") == "ADSADT")
				{
					lRetVal = false;
					lSettingChangeable = false;
				}
				else
				{
					lRetVal = !XSharp.Core.Functions.SetDeleted();
					lSettingChangeable = true;
				}
				return lRetVal;
			}
			finally
			{
				if (iArgCount >= 1)
				{
					args[0] = lSettingChangeable;
				}
			}
		}

		public override __Usual Destroy(params __Usual[] args)
		{
			// Destruct runs before the base Destroy, while the handle and owner still exist.
			Destruct();
			return base.Destroy();
		}

		public virtual void Destruct(params __Usual[] args)
		{
			// The first call removes this grid from the owner's handlers; the second removes every
			// handler registered on the grid.
			welveDor.Functions.bUnregisterByEventHandler(__Usual.ToObject(Owner), this);
			welveDor.Functions.bUnregisterByEventHandler(this, new __Symbol("ALL"));

			object oContextMenu;
			int i, iMax;
			if (oServer != null)
			{
				// A logical true auto-close unregisters and closes the server, #ONLYWHENLASTCLIENT
				// unregisters passing true, and anything else only unregisters. oServer is then
				// set to null.
				if (IsLogic(uServerAutoClose) && (bool)uServerAutoClose)
				{
					Send(oServer, "UnregisterClient", this, false);
					Send(oServer, "Close");
				}
				else if (IsSymbol(uServerAutoClose) && __Usual.__InexactEquals(uServerAutoClose, new __Symbol("ONLYWHENLASTCLIENT")))
				{
					Send(oServer, "UnregisterClient", this, true);
				}
				else
				{
					Send(oServer, "UnregisterClient", this, false);
				}
				oServer = null;
			}

			if (!Empty(oRTFInterface))
			{
				// oRTFInterface takes whatever Destroy returns.
				oRTFInterface = __Usual.ToObject(Send(oRTFInterface, "Destroy"));
			}

			// destroy visualstyles
			if (auTheme != null)
			{
				CloseVisualStyles();
				auTheme = null;
			}

			// Each context-menu entry holds its menu at index 0; empty slots are skipped.
			if (auContextMenu != null)
			{
				iMax = (int)ALen(auContextMenu);
				for (i = 1; i <= iMax; i++)
				{
					oContextMenu = __Usual.ToObject(auContextMenu[i - 1, 0]);
					if (oContextMenu != null)
					{
						Send(oContextMenu, "Destroy");
					}
				}
			}

			// Every column is destroyed, open or not, because aoColumn holds all of them.
			for (i = 1; i <= iColumnCount; i++)
			{
				bBrowserColumn oBrowserColumn = (bBrowserColumn)__Usual.ToObject(aoColumn[i - 1]);
				if (oBrowserColumn != null)
				{
					oBrowserColumn.Destroy();
				}
			}
		}

		public override unsafe __Usual DisableTheme(params __Usual[] args)
		{
			lThemeEnabled = false;
			// lThemeEnabled is cleared before the call, and the call's result is returned.
			return welveDor.Functions.bvsSetWindowTheme(Handle(), "", "");
		}
	}
}
