/*
 * Maintains the browser's per-row cache and keeps it in step with the data server, and sizes the
 * title row. auRecord holds one entry per visible row, and auData and auFreeze hold one array per
 * scrolling or frozen column, each with one item per row. CacheRowAdd, CacheRowDelete and
 * CacheResize grow or shrink all three together so their row counts stay equal. AutoRefresh works
 * out whether the server data moved or changed, rebuilds or compares the cache, and then repaints.
 * BeginSequence brackets this server work, and its nesting counter must be balanced by
 * EndSequence.
 */
using System;
using VO;
using XSharp;
using RT = XSharp.RT.Functions;
using Win32 = VOWin32APILibrary.Functions;
using BrowserFunctions = welveDor.Functions;

namespace solreTor.bBrowser
{
	public unsafe partial class bBrowser : CustomControl
	{
		/// <summary>
		/// Measures the title content plus any grid frame and stores the result in iTitleHeight. It
		/// returns true only when the height changed. When the title is NIL, iCellSize stays 0, so
		/// the title height drops to 0.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "lRecalculate" })]
		public virtual XSharp.__Usual AdjustTitleHeight(params XSharp.__Usual[] args)
		{
			XSharp.__Usual lRecalculate = (args != null && args.Length > 0) ? args[0] : XSharp.__Usual._NIL;
			bool lChanged = false;
			XSharp.__Usual eTitle;
			XSharp.__Usual uLast;
			Font oFont;
			bGrid oGrid;
			int iTempSize;
			int iCellSize = 0;
			int iPixel;
			Dimension dimSize;
			uint dwOptions;
			object oTitle;

			// Re-entry guard: Recalculate can call back into this method, and the flag stops that
			// from recursing.
			if (lInAdjustTitleHeight)
			{
				return false;
			}
			lInAdjustTitleHeight = true;

			eTitle = Title;
			if (!RT.IsNil(eTitle))
			{
				oFont = (Font)(object)GetTitleFont();
				oGrid = (bGrid)(object)GetTitleGrid();
				// Available text width is the title area minus the grid's left and right borders
				// and spacing. For example, a width of 100 with a line width of 1, outer spacing
				// 2+2 and inner spacing 1+1 gives 100-(2+4+2)=92, clamped at 0.
				iTempSize = srcTitleArea.right - srcTitleArea.left;
				if (oGrid != null)
				{
					// Style 9999 takes the line size from GetWidthOfStyle(4) rather than the
					// grid's own Width.
					if (oGrid.Style == 9999)
					{
						iPixel = oGrid.GetWidthOfStyle(4);
					}
					else
					{
						iPixel = oGrid.Width;
					}

					iTempSize -= (iPixel * 2) + oGrid.OuterSpace.Left + oGrid.OuterSpace.Right +
						oGrid.InnerSpace.Left + oGrid.InnerSpace.Right;
				}
				iTempSize = Math.Max(0, iTempSize);
				if (RT.IsString(eTitle))
				{
					dwOptions = GetTitleOptions();

					// Option bit 8 chooses between plain text measurement and the RTFInterface
					// object. Bit 2 is passed to both as the same boolean measuring flag. The +1
					// adds one pixel to the measured text height.
					if ((dwOptions & 8u) == 0)
					{
						dimSize = BrowserFunctions.bfntSizeText((string)eTitle, new XSharp.__Usual((object)oFont), (dwOptions & 2u) != 0, false, (uint)iTempSize, null);
						iCellSize = Math.Max(0, (int)dimSize.Height + 1);
					}
					else
					{
						oTitle = RTFInterface;
						RT.IVarPut(oTitle, "Value", eTitle);
						RT.IVarPut(oTitle, "Font", (object)oFont);
						dimSize = (Dimension)XSharp.__Usual.ToObject(RT.Send(oTitle, "GetSize", (dwOptions & 2u) != 0, iTempSize));
						iCellSize = Math.Max(0, (int)dimSize.Height + 1);
					}
				}
				else if (RT.IsInstanceOfUsual(eTitle, "BITMAP"))
				{
					dimSize = (Dimension)XSharp.__Usual.ToObject(RT.IVarGet(XSharp.__Usual.ToObject(eTitle), "Size"));
					iCellSize = Math.Max(0, (int)dimSize.Height);
				}
				else if (RT.IsInstanceOfUsual(eTitle, "BDIBIMAGE"))
				{
					dimSize = (Dimension)XSharp.__Usual.ToObject(RT.IVarGet(XSharp.__Usual.ToObject(eTitle), "Size"));
					iCellSize = Math.Max(0, (int)dimSize.Height);
				}
				else if (RT.IsInstanceOfUsual(eTitle, "ICON"))
				{
					dimSize = BrowserFunctions.bicoGetSize(eTitle);
					iCellSize = Math.Max(0, (int)dimSize.Height);
				}
				else if (RT.IsInstanceOfUsual(eTitle, "BCOMPOUNDVALUE"))
				{
					dimSize = (Dimension)XSharp.__Usual.ToObject(RT.Send(eTitle, "GetSize", new XSharp.__Usual((object)oFont)));
					iCellSize = (int)dimSize.Height;
				}
				else if (RT.IsObject(eTitle) && RT.IsAccess(XSharp.__Usual.ToObject(eTitle), "SIZE"))
				{
					uLast = RT.IVarGet(XSharp.__Usual.ToObject(eTitle), "Size");
					if (RT.IsInstanceOfUsual(uLast, "DIMENSION") && !RT.Empty(uLast))
					{
						iCellSize = (int)RT.Max(0, RT.IVarGet(XSharp.__Usual.ToObject(uLast), "Height"));
					}
				}
				// Vertical frame: two lines plus top and bottom spacing, added once to the content
				// height.
				if (oGrid != null)
				{
					if (oGrid.Style == 9999)
					{
						iPixel = oGrid.GetHeightOfStyle(4);
					}
					else
					{
						iPixel = oGrid.Height;
					}
					iCellSize += Math.Max(0, (iPixel * 2) + oGrid.OuterSpace.Top + oGrid.OuterSpace.Bottom +
						oGrid.InnerSpace.Top + oGrid.InnerSpace.Bottom);
				}
			}
			if (iCellSize != iTitleHeight)
			{
				iTitleHeight = iCellSize;
				// A NIL argument counts as true, so callers have to pass false explicitly to skip
				// the layout pass.
				if (RT.IsNil(lRecalculate) || (bool)lRecalculate)
				{
					Recalculate();
				}
				lChanged = true;
			}

			lInAdjustTitleHeight = false;

			return lChanged;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool Append(params XSharp.__Usual[] args)
		{
			bool lAppended = false;

			// Nothing is appended when there is no server or it is not open. An open cell edit
			// must also close successfully first.
			if (oServer == null || !(bool)RT.IVarGet(oServer, "Used"))
			{
				return false;
			}

			if (InEdit() && !EditClose())
			{
				return false;
			}

			// RecordAppend is called with 1 before the server append and can veto it. It is then
			// called with 2 on success or 3 on failure.
			if (RecordAppend(1))
			{
				lAppended = (bool)RT.Send(oServer, "Append");
				if (lAppended)
				{
					RecordAppend(2);
				}
				else
				{
					RecordAppend(3);
				}
			}
			return lAppended;
		}

		/// <summary>
		/// Returns true when the visible data differed from the cache. A full buffer refresh
		/// follows when position, record count or row count moved, and a redraw follows when only
		/// cell contents differed.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual unsafe bool AutoRefresh(params XSharp.__Usual[] args)
		{
			XSharp.__Array aData;
			XSharp.__Array aFreeze;
			XSharp.__Array aRecord;
			XSharp.__Symbol eRefresh = default(XSharp.__Symbol);
			bool lChanged = false;
			uint dwUpdate;
			int iRecPos = 0;
			XSharp.__Usual uRecNo;
			XSharp.__Usual uFirst;
			XSharp.__Usual uLast;
			bool lReset = false;
			XSharp.__Symbol cServerMethod;

			if (lInRecalculate)
			{
				return false;
			}
			if (!Used)
			{
				return false;
			}
			if (InEdit())
			{
				return false;
			}

			// Sets process-state bit 64 only if it was not already set, and lReset makes sure only
			// this call clears it again at the end.
			if ((iProcessState & 64u) != 64u)
			{
				iProcessState = iProcessState | 64u;
				lReset = true;
			}

			lInRecalculate = true;
			BeginSequence();

			// For SQL servers, the query is re-run through a configured method, EXECUTE under flag
			// 0x08000000, or REQUERY for ADO types. The server then returns to its old record,
			// capped at the new last record in case rows disappeared.
			if (symServerType == new XSharp.__Symbol("SQL"))
			{
				cServerMethod = (XSharp.__Symbol)PropertyGet(new XSharp.__Symbol("SQLREQUERYMETHOD"), default(XSharp.__Symbol));
				if (RT.Empty(cServerMethod))
				{
					if ((iFlags & 0x08000000u) != 0)
					{
						cServerMethod = new XSharp.__Symbol("EXECUTE");
					}
					else if (RT.IsInstanceOf(oServer, "ADOSERVER") || RT.IsInstanceOf(oServer, "ADORECORDSET"))
					{
						cServerMethod = new XSharp.__Symbol("REQUERY");
					}
				}
				if (!RT.Empty(cServerMethod) && RT.IsMethod(oServer, (string)cServerMethod))
				{
					uRecNo = RT.IVarGet(oServer, "RecNo");
					RT.Send(oServer, cServerMethod);
					RT.Send(oServer, "Goto", RT.Min(uRecNo, GetLastRec()));
				}
			}

			uRecNo = RT.IVarGet(oServer, "RecNo");
			// In STABLE field-change mode, a pending field change keeps lChanged false here. That
			// leaves it to the cache comparison below, which also passes update bit 2.
			if (symFieldChangeMode == new XSharp.__Symbol("STABLE") && lFieldChanged)
			{
				lChanged = false;
			}
			else if (StabilizeServer(true, ref iRecPos))
			{
				lChanged = true;
			}
			else if (uRecCount != GetLastRec())
			{
				lChanged = true;
			}
			else if (uRowCount != GetRowCount())
			{
				lChanged = true;
			}
			else
			{
				// The current record is saved before the server jumps to the first visible record
				// to recheck the layout. It is restored afterwards so the caller's position is not
				// moved.
				aRecord = RecordSave();

				if (RT.IVarGet(oServer, "RecNo") != uFirstRecNo)
				{
					RT.Send(oServer, "Goto", uFirstRecNo);
				}

				iRecPos = 0;
				if (StabilizeServer(true, ref iRecPos))
				{
					lChanged = true;
				}
				else
				{
					uFirst = GetFirstVisibleRow();
					uLast = GetLastVisibleRow(uFirst);
					if (uFirst != uFirstRow || uLast != uLastRow)
					{
						lChanged = true;
					}
				}

				RecordRestore(aRecord);
			}

			if (lChanged)
			{
				eRefresh = new XSharp.__Symbol("ALL");
			}
			else
			{
				// Copies of the three cache arrays are taken before CacheUpdate reloads them.
				// bArrayCompare then spots whether any record, data or frozen cell actually
				// changed.
				aData = RT.AClone(auData);
				aFreeze = RT.AClone(auFreeze);
				aRecord = RT.AClone(auRecord);
				dwUpdate = 0;
				if (ExistRecordGroupHeaders())
				{
					dwUpdate = dwUpdate | 64u;
				}
				if (symFieldChangeMode == new XSharp.__Symbol("STABLE") && lFieldChanged)
				{
					dwUpdate = dwUpdate | 2u;
				}

				CacheUpdate(XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, dwUpdate);

				if (BrowserFunctions.bArrayCompare(aRecord, auRecord, XSharp.__Usual._NIL, XSharp.__Usual._NIL) != 0)
				{
					lChanged = true;
				}
				else if (BrowserFunctions.bArrayCompare(aData, auData, XSharp.__Usual._NIL, XSharp.__Usual._NIL) != 0)
				{
					lChanged = true;
				}
				else if (BrowserFunctions.bArrayCompare(aFreeze, auFreeze, XSharp.__Usual._NIL, XSharp.__Usual._NIL) != 0)
				{
					lChanged = true;
				}
				else
				{
					// InitRecordScope(7) is reached only when none of the three comparisons found
					// a difference.
					InitRecordScope(7u);
				}

				uCurrentRecNo = RT.IVarGet(oServer, "RecNo");
				// At EoF, unless flag 0x1000 is set, no row is current. Otherwise the current row
				// comes from the cached row entry of the record's visible position, and position 0
				// also means no row.
				if ((bool)RT.IVarGet(oServer, "EoF") && (iFlags & 0x1000u) == 0)
				{
					uCurrentRow = 0;
				}
				else
				{
					iRecPos = (int)GetVisiblePosFromRecNo(RT.IVarGet(oServer, "RecNo"));
					if (iRecPos == 0)
					{
						uCurrentRow = 0;
					}
					else
					{
						uCurrentRow = auRecord[iRecPos - 1, 4];
					}
				}
				if (lChanged)
				{
					eRefresh = new XSharp.__Symbol("REDRAW");
				}
			}

			// The sequence is closed before Refresh or Redraw, so that painting runs with server
			// notifications active again.
			EndSequence();

			if (eRefresh == new XSharp.__Symbol("ALL"))
			{
				Refresh(new XSharp.__Symbol("REFRESHBUFFER"));
			}
			else if (eRefresh == new XSharp.__Symbol("REDRAW"))
			{
				Redraw(new XSharp.__Symbol("DATA"));
				if (InEdit())
				{
					EditRecalculate();
				}
			}
			lInRecalculate = false;

			// Row and cell selection are fired only when the record pointer ended somewhere other
			// than where it started. The WM_COMMAND carries the control ID with notify code 0xF00A
			// to the command owner's window.
			if (lChanged)
			{
				if (uRecNo != RT.IVarGet(oServer, "RecNo"))
				{
					RowSelect();
					CellSelect();
				}
				Win32.SendMessage((void*)(IntPtr)RT.Send(oCommandOwner, "Handle"), 0x0111u, Win32.MAKEWPARAM((ushort)ControlID, (ushort)0xF00A), Handle());
			}
			if (lReset)
			{
				iProcessState = iProcessState & ~64u;
			}
			return lChanged;
		}

		/// <summary>
		/// Calls nest: only the first open (count going to 1) selects the server's work area and
		/// suspends notifications. When flags 0x8000 and 0x20000 are both set, it also suspends
		/// notifications on every child server.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool BeginSequence(params XSharp.__Usual[] args)
		{
			if (oServer != null)
			{
				iSequenceOpen += 1;
				if (iSequenceOpen == 1)
				{
					if (RT.IsInstanceOf(oServer, "DBSERVER"))
					{
						RT.VoDbSelect((uint)RT.Select(RT.IVarGet(oServer, "AliasSym")), out iSequenceSelectArea);
					}
					RT.Send(oServer, "SuspendNotification");
					if ((iFlags & 0x8000u) > 0 && (iFlags & 0x20000u) != 0)
					{
						XSharp.__Array aChildren = (XSharp.__Array)RT.IVarGet(oServer, "Children");
						uint dwChildCount = RT.ALen(aChildren);
						for (uint x = 1; x <= dwChildCount; x++)
						{
							RT.Send(aChildren[(int)x - 1], "SuspendNotification");
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Appends one column to the frozen cache (option bit 1) or the data cache, filled with one
		/// new item per row so it matches auRecord's row count.
		/// </summary>
		public virtual bool CacheColumnAdd(uint iOptions)
		{
			XSharp.__Array aRecord;
			uint dwColPos;
			uint dwRowCount;

			dwRowCount = RT.ALen(auRecord);
			if ((iOptions & 1u) != 0)
			{
				if (auFreeze == null)
				{
					auFreeze = new XSharp.__Array(new XSharp.__Usual[] { new XSharp.__Array(new XSharp.__Usual[0]) });
				}
				else
				{
					RT.AAdd(auFreeze, new XSharp.__Array(new XSharp.__Usual[0]));
				}
				dwColPos = RT.ALen(auFreeze);
				for (uint x = 1; x <= dwRowCount; x++)
				{
					aRecord = CacheRowItemNew(1u);
					RT.AAdd((XSharp.__Array)auFreeze[(int)dwColPos - 1], aRecord);
				}
			}
			else
			{
				if (auData == null)
				{
					auData = new XSharp.__Array(new XSharp.__Usual[] { new XSharp.__Array(new XSharp.__Usual[0]) });
					dwColPos = 1;
				}
				else
				{
					RT.AAdd(auData, new XSharp.__Array(new XSharp.__Usual[0]));
					dwColPos = RT.ALen(auData);
				}
				for (uint x = 1; x <= dwRowCount; x++)
				{
					aRecord = CacheRowItemNew(1u);
					RT.AAdd((XSharp.__Array)auData[(int)dwColPos - 1], aRecord);
				}
			}
			return true;
		}

		/// <summary>
		/// Removes column iColPos and shrinks the array by one. When iColPos is 0 or equals the
		/// length, the ADel step is skipped and the last column is dropped. An empty cache is left
		/// as is.
		/// </summary>
		public virtual bool CacheColumnDelete(uint iColPos, uint iOptions)
		{
			uint dwLength;
			if ((iOptions & 1u) != 0)
			{
				dwLength = RT.ALen(auFreeze);
				if (dwLength != 0)
				{
					if (iColPos > 0 && iColPos < dwLength)
					{
						RT.ADel(auFreeze, iColPos);
					}
					RT.ASize(auFreeze, dwLength - 1);
				}
			}
			else
			{
				dwLength = RT.ALen(auData);
				if (dwLength != 0)
				{
					if (iColPos > 0 && iColPos < dwLength)
					{
						RT.ADel(auData, iColPos);
					}
					RT.ASize(auData, dwLength - 1);
				}
			}
			return true;
		}

		/// <summary>
		/// Option bit 1 adjusts the columns: frozen columns to min(iFreeze, open columns) and data
		/// columns to iColumnCount. Option bit 2 adjusts the rows to iRowCount. Removal works from
		/// the last entry backwards, so earlier positions stay valid. For example, shrinking from 5
		/// to 3 deletes entry 5 and then entry 4.
		/// </summary>
		public virtual bool CacheResize(uint iRowCount, uint iColumnCount, uint iOptions)
		{
			uint dwLength;
			uint x;
			uint dwDif;

			if ((iOptions & 1u) != 0)
			{
				dwLength = RT.ALen(auFreeze);
				x = (uint)Math.Min(iFreeze, iColumnOpenCount);
				if (x < dwLength)
				{
					if (x == 0)
					{
						// A target of 0 replaces the whole array rather than deleting column by
						// column.
						auFreeze = new XSharp.__Array(new XSharp.__Usual[0]);
					}
					else
					{
						dwDif = dwLength;
						while (dwDif >= x + 1)
						{
							CacheColumnDelete(dwDif, 1u);
							dwDif--;
						}
					}
				}
				else if (x > dwLength)
				{
					dwDif = dwLength + 1;
					while (dwDif <= x)
					{
						CacheColumnAdd(1u);
						dwDif++;
					}
				}
				dwLength = RT.ALen(auData);
				x = iColumnCount;
				if (x < dwLength)
				{
					if (x == 0)
					{
						auData = new XSharp.__Array(new XSharp.__Usual[0]);
					}
					else
					{
						dwDif = dwLength;
						while (dwDif >= x + 1)
						{
							CacheColumnDelete(dwDif, 0u);
							dwDif--;
						}
					}
				}
				else if (x > dwLength)
				{
					dwDif = dwLength + 1;
					while (dwDif <= x)
					{
						CacheColumnAdd(0u);
						dwDif++;
					}
				}
			}

			if ((iOptions & 2u) != 0)
			{
				dwLength = RT.ALen(auRecord);

				// Rows are added or removed one at a time through CacheRowAdd and CacheRowDelete,
				// which keep auFreeze, auData and auRecord aligned.
				if (iRowCount < dwLength)
				{
					dwDif = dwLength;
					while (dwDif >= iRowCount + 1)
					{
						CacheRowDelete(dwDif);
						dwDif--;
					}
				}
				else if (iRowCount > dwLength)
				{
					dwDif = dwLength + 1;
					while (dwDif <= iRowCount)
					{
						CacheRowAdd();
						dwDif++;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Adds one row to every cache array. Missing frozen or data columns are created first: for
		/// example, iFirstColumn 3 and iLastColumn 6 give 4 data columns, each of which gets a new
		/// cell item.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool CacheRowAdd(params XSharp.__Usual[] args)
		{
			XSharp.__Array aRecordItem;
			int iCol;
			if (iFreeze > 0)
			{
				iCol = Math.Min(iFreeze, iColumnOpenCount);
				if (iCol == 0)
				{
					auFreeze = new XSharp.__Array(new XSharp.__Usual[0]);
				}
				else
				{
					if (RT.Empty(auFreeze))
					{
						auFreeze = RT.ArrayCreate((uint)iCol);
						for (int x = 1; x <= iCol; x++)
						{
							auFreeze[x - 1] = new XSharp.__Array(new XSharp.__Usual[0]);
						}
					}
					for (int x = 1; x <= iCol; x++)
					{
						aRecordItem = CacheRowItemNew(1u);
						RT.AAdd((XSharp.__Array)auFreeze[x - 1], aRecordItem);
					}
				}
			}

			// Both column bounds at 0 means no visible data columns, so auData is reset to empty.
			if (iFirstColumn == 0 && iLastColumn == 0)
			{
				iCol = 0;
			}
			else
			{
				iCol = iLastColumn - iFirstColumn + 1;
			}
			if (iCol == 0)
			{
				auData = new XSharp.__Array(new XSharp.__Usual[0]);
			}
			else
			{
				if (RT.Empty(auData))
				{
					auData = RT.ArrayCreate((uint)iCol);
					for (int x = 1; x <= iCol; x++)
					{
						auData[x - 1] = new XSharp.__Array(new XSharp.__Usual[0]);
					}
				}
				for (int x = 1; x <= iCol; x++)
				{
					aRecordItem = CacheRowItemNew(1u);
					RT.AAdd((XSharp.__Array)auData[x - 1], aRecordItem);
				}
			}
			if (auRecord == null)
			{
				auRecord = new XSharp.__Array(new XSharp.__Usual[0]);
			}
			// Row entries come from CacheRowItemNew(2), while cell items use CacheRowItemNew(1).
			aRecordItem = CacheRowItemNew(2u);
			RT.AAdd(auRecord, aRecordItem);

			return true;
		}

		/// <summary>
		/// Deletes the row at a 1-based position from every column of auFreeze and auData and from
		/// auRecord, shrinking each by one. Positions out of range are ignored, and it still
		/// returns true.
		/// </summary>
		public virtual bool CacheRowDelete(uint iRowPos)
		{
			uint dwLength;
			dwLength = RT.ALen(auRecord);
			if (iRowPos > 0 && iRowPos <= dwLength)
			{
				uint dwColumns;
				dwColumns = RT.ALen(auFreeze);
				if (dwColumns != 0)
				{
					for (uint x = 1; x <= dwColumns; x++)
					{
						RT.ADel((XSharp.__Array)auFreeze[(int)x - 1], iRowPos);
						RT.ASize((XSharp.__Array)auFreeze[(int)x - 1], dwLength - 1);
					}
				}
				dwColumns = RT.ALen(auData);
				if (dwColumns != 0)
				{
					for (uint x = 1; x <= dwColumns; x++)
					{
						RT.ADel((XSharp.__Array)auData[(int)x - 1], iRowPos);
						RT.ASize((XSharp.__Array)auData[(int)x - 1], dwLength - 1);
					}
				}
				RT.ADel(auRecord, iRowPos);
				RT.ASize(auRecord, dwLength - 1);
			}
			return true;
		}

		/// <summary>
		/// Builds the screen rectangle of a cached row. Top is the data area top plus the heights
		/// (index 2 of each row entry) of all rows above it. For example, a top of 20 with rows of
		/// 18 and 18 puts row 3 at 56. Option bits pick the left edge (1, 4, 16, 64) and the right
		/// edge (2, 8, 32, 128) from the record-group, selector, data or dynamic-data area. The
		/// first matching bit wins, and 0 is used when none is set. Returns false for rows outside
		/// the cache.
		/// </summary>
		public virtual unsafe bool CacheRowGetRect(int iRowPos, uint iOptions, _winRECT* srcArea)
		{
			bool lReturn = false;
			int iLength;
			iLength = (int)RT.ALen(auRecord);
			if (iRowPos > 0 && iRowPos <= iLength)
			{
				int iTop;
				iTop = srcDataArea.top;
				if (iRowPos > 1)
				{
					for (int x = 1; x <= iRowPos - 1; x++)
					{
						iTop += (int)auRecord[x - 1, 2];
					}
				}

				if ((iOptions & 1u) != 0)
				{
					srcArea->left = srcRecordGroupArea.left;
				}
				else if ((iOptions & 4u) != 0)
				{
					srcArea->left = srcSelectorArea.left;
				}
				else if ((iOptions & 16u) != 0)
				{
					srcArea->left = srcDataArea.left;
				}
				else if ((iOptions & 64u) != 0)
				{
					srcArea->left = srcDynamicData.left;
				}
				else
				{
					srcArea->left = 0;
				}
				if ((iOptions & 2u) != 0)
				{
					srcArea->right = srcRecordGroupArea.right;
				}
				else if ((iOptions & 8u) != 0)
				{
					srcArea->right = srcSelectorArea.right;
				}
				else if ((iOptions & 32u) != 0)
				{
					srcArea->right = srcDataArea.right;
				}
				else if ((iOptions & 128u) != 0)
				{
					srcArea->right = srcDynamicData.right;
				}
				else
				{
					srcArea->right = 0;
				}
				srcArea->top = iTop;
				srcArea->bottom = (int)(iTop + auRecord[iRowPos - 1, 2]);
				lReturn = true;
			}
			return lReturn;
		}
	}
}
