/*
 * Answers state questions for a grid browser control: which behaviour bits are set in iFlags,
 * whether cells, rows, columns and record group items lie in the visible data area, whether a cell
 * can be selected or edited, and whether theme parts can be used. InitVisualStyles builds the
 * auTheme table, and IsThemePartEnabled later checks that it is non-null. The visibility checks
 * walk auRecord and add up row heights from its column 2, then compare the total with the height
 * of srcDataArea. IsCellEditable and IsCellSelectable may move oServer to another record. They
 * save the position with RecordSave inside BeginSequence, and after the check they restore it with
 * RecordRestore and EndSequence.
 */
using XSharp;
using static XSharp.RT.Functions;
using static welveDor.Functions;

namespace solreTor.bBrowser
{
	public partial class bBrowser : VO.CustomControl
	{
		/// <summary>
		/// Fills a 10-by-5 table with zero-based indexes. Column 0 of each row holds a theme
		/// handle. Column 1 is 1u when that row opened the handle itself and 0u when it shares a
		/// handle from another row. Columns 2 to 4 hold four-element arrays or null. Rows 0 to 4
		/// open BUTTON, COMBOBOX, HEADER (row 2), GLOBALS (row 3) and EXPLORERBAR. Rows 5 to 9
		/// reuse those handles. The method always returns true.
		/// </summary>
		public virtual unsafe bool InitVisualStyles(params __Usual[] h)
		{
			void* hwnd;
			if (auTheme == null)
			{
				// On a repeat call the existing table is kept, and CloseVisualStyles runs before
				// its rows are overwritten.
				auTheme = ArrayNew((__Usual)10, (__Usual)5);
			}
			else
			{
				CloseVisualStyles();
			}

			hwnd = Handle();
			auTheme[0, 0] = (__Usual)bvsOpenThemeData(hwnd, "BUTTON");
			auTheme[0, 1] = 1u;
			auTheme[0, 2] = (__Array)null;
			auTheme[0, 3] = (__Array)null;
			auTheme[0, 4] = (__Array)null;

			auTheme[1, 0] = (__Usual)bvsOpenThemeData(hwnd, "COMBOBOX");
			auTheme[1, 1] = 1u;
			auTheme[1, 2] = (__Array)null;
			auTheme[1, 3] = (__Array)null;
			auTheme[1, 4] = (__Array)null;

			auTheme[3, 0] = (__Usual)bvsOpenThemeData(hwnd, "GLOBALS");
			auTheme[3, 1] = 1u;
			auTheme[3, 2] = (__Array)null;
			auTheme[3, 3] = (__Array)null;
			auTheme[3, 4] = (__Array)null;

			auTheme[2, 0] = (__Usual)bvsOpenThemeData(hwnd, "HEADER");
			auTheme[2, 1] = 1u;
			auTheme[2, 2] = (__Array)null;
			auTheme[2, 3] = (__Array)null;
			auTheme[2, 4] = (__Array)null;

			auTheme[4, 0] = (__Usual)bvsOpenThemeData(hwnd, "EXPLORERBAR");
			auTheme[4, 1] = 1u;
			auTheme[4, 2] = (__Array)null;
			auTheme[4, 3] = (__Array)null;
			auTheme[4, 4] = (__Array)null;

			// Row 5 shares the EXPLORERBAR handle from row 4, so its column 1 is 0u.
			auTheme[5, 0] = auTheme[4, 0];
			auTheme[5, 1] = 0u;
			auTheme[5, 2] = new __Array(new __Usual[] { 1, 1, 1, 1 });
			auTheme[5, 3] = (__Array)null;
			auTheme[5, 4] = (__Array)null;

			// The arrays for rows 7 and 8 depend on iOSVersionID, with separate sets for 6, for 7
			// and for any other value.
			auTheme[7, 0] = auTheme[2, 0];
			auTheme[7, 1] = 0u;
			if (iOSVersionID == 6)
			{
				auTheme[7, 2] = new __Array(new __Usual[] { 0, 0, 3, 3 });
				auTheme[7, 3] = new __Array(new __Usual[] { 1, 1, 1, 3 });
				auTheme[7, 4] = new __Array(new __Usual[] { 1, 1, 1, 1 });
			}
			else if (iOSVersionID == 7)
			{
				auTheme[7, 2] = new __Array(new __Usual[] { 1, 1, 1, 2 });
				auTheme[7, 3] = new __Array(new __Usual[] { 1, 1, 1, 1 });
				auTheme[7, 4] = new __Array(new __Usual[] { 1, 1, 1, 1 });
			}
			else
			{
				auTheme[7, 2] = new __Array(new __Usual[] { 1, 1, 1, 1 });
				auTheme[7, 3] = new __Array(new __Usual[] { 1, 1, 1, 1 });
				auTheme[7, 4] = new __Array(new __Usual[] { 1, 1, 1, 1 });
			}

			auTheme[8, 0] = auTheme[2, 0];
			auTheme[8, 1] = 0u;
			if (iOSVersionID == 6)
			{
				auTheme[8, 2] = new __Array(new __Usual[] { 0, 3, 3, 0 });
				auTheme[8, 3] = new __Array(new __Usual[] { 1, 3, 1, 1 });
				auTheme[8, 4] = new __Array(new __Usual[] { 1, 1, 1, 1 });
			}
			else if (iOSVersionID == 7)
			{
				auTheme[8, 2] = new __Array(new __Usual[] { 1, 2, 1, 1 });
				auTheme[8, 3] = new __Array(new __Usual[] { 1, 1, 1, 1 });
				auTheme[8, 4] = new __Array(new __Usual[] { 1, 1, 1, 1 });
			}
			else
			{
				auTheme[8, 2] = new __Array(new __Usual[] { 2, 2, 2, 2 });
				auTheme[8, 3] = new __Array(new __Usual[] { 1, 1, 1, 1 });
				auTheme[8, 4] = new __Array(new __Usual[] { 1, 1, 1, 1 });
			}

			// Rows 6 and 9 also share the HEADER handle from row 2, with fixed arrays.
			auTheme[6, 0] = auTheme[2, 0];
			auTheme[6, 1] = 0u;
			auTheme[6, 2] = new __Array(new __Usual[] { 1, 1, 1, 1 });
			auTheme[6, 3] = (__Array)null;
			auTheme[6, 4] = (__Array)null;

			auTheme[9, 0] = auTheme[2, 0];
			auTheme[9, 1] = 0u;
			auTheme[9, 2] = new __Array(new __Usual[] { 1, 1, 1, 1 });
			auTheme[9, 3] = (__Array)null;
			auTheme[9, 4] = (__Array)null;

			return true;
		}


		/// <summary>
		/// True when the control's own window has keyboard focus, or when a child window of it has
		/// focus.
		/// </summary>
		public virtual unsafe bool IsActive(params __Usual[] h)
		{
			void* hwnd;
			void* hwndFocus;
			bool lResult = false;
			hwnd = Handle();
			hwndFocus = VOWin32APILibrary.Functions.GetFocus();
			if (hwnd == hwndFocus || VOWin32APILibrary.Functions.IsChild(hwnd, hwndFocus))
			{
				lResult = true;
			}
			return lResult;
		}


		/// <summary>
		/// Each flag query tests one bit of iFlags; for example, 512u is bit 9.
		/// </summary>
		public virtual bool IsCaptionClickable(params __Usual[] h)
		{
			return (iFlags & 512u) != 0u;
		}


		public virtual bool IsCaptionSortMarker(params __Usual[] h)
		{
			return (iFlags & 0x2000000u) != 0u;
		}


		/// <summary>
		/// Works in two stages. In the row stage, the area passes if either corner record has a
		/// visible position above 0, or either corner's Row lies in uFirstRow..uLastRow, or the
		/// area spans that whole window. The column stage then decides alone. If either cell is
		/// empty, the result is false.
		/// </summary>
		public virtual bool IsCellAreaVisible(bCell oStartCell, bCell oEndCell)
		{
			bool lResult = false;
			if (!(Empty((object)oStartCell) || Empty((object)oEndCell)))
			{
				if (GetVisiblePosFromRecNo(oStartCell.RecNo) > (__Usual)0)
				{
					lResult = true;
				}
				else if (GetVisiblePosFromRecNo(oEndCell.RecNo) > (__Usual)0)
				{
					lResult = true;
				}
				else if (oStartCell.Row >= uFirstRow && oStartCell.Row <= uLastRow)
				{
					lResult = true;
				}
				else if (oEndCell.Row >= uFirstRow && oEndCell.Row <= uLastRow)
				{
					lResult = true;
				}
				else if (oStartCell.Row <= uFirstRow && oEndCell.Row >= uLastRow)
				{
					lResult = true;
				}
				if (lResult)
				{
					lResult = false;
					// Frozen columns 1..iFreeze always pass. Example: iFreeze 2, columns 5..8,
					// iFirstColumn 4, iLastColumn 6. The frozen test fails because both 5 and 8
					// are above 2. The next test passes because 5 lies in 4..6.
					if (iFreeze > 0 && (oStartCell.Column <= iFreeze || !(oEndCell.Column > iFreeze)))
					{
						lResult = true;
					}
					else if (oStartCell.Column >= iFirstColumn && !(oStartCell.Column > iLastColumn))
					{
						lResult = true;
					}
					else if (oEndCell.Column >= iFirstColumn && !(oEndCell.Column > iLastColumn))
					{
						lResult = true;
					}
					else if (oStartCell.Column <= iFirstColumn && !(oEndCell.Column < iLastColumn))
					{
						lResult = true;
					}
				}
			}
			return lResult;
		}


		/// <summary>
		/// The arguments are positional: column, row number, record number, required edit-start
		/// flags, and an optional precomputed selectable result. A column outside
		/// 1..iColumnOpenCount gives false, and the server is not moved. The result is a logic
		/// value inside a __Usual.
		/// </summary>
		public virtual __Usual IsCellEditable(params __Usual[] h)
		{
			int iCount = h == null ? 0 : h.Length;
			__Usual iColumn = iCount < 1 ? __Usual._NIL : h[0];
			__Usual uRowNo = iCount < 2 ? __Usual._NIL : h[1];
			__Usual uRecNo = iCount < 3 ? __Usual._NIL : h[2];
			__Usual iEditStartFlags = iCount < 4 ? __Usual._NIL : h[3];
			__Usual lSelectableCheck = iCount < 5 ? __Usual._NIL : h[4];

			bool lResult = false;
			__Usual uRecNoSave = __Usual._NIL;

			bDataColumn oDataColumn;

			__Usual uResult;
			uint iEditStart;

			if (iColumn >= (__Usual)1 && iColumn <= (__Usual)iColumnOpenCount)
			{
				// The server moves only when its RecNo differs from uRecNo. Otherwise uRecNoSave
				// stays NIL, and the restore below is skipped.
				if (__Usual.__InexactNotEquals(IVarGet(oServer, "RecNo"), uRecNo))
				{
					BeginSequence();
					uRecNoSave = RecordSave();
					__InternalSend(new __Usual(oServer), "Goto", uRecNo);
				}

				// A logic lSelectableCheck replaces the call to IsCellSelectable.
				if (IsLogic(lSelectableCheck))
				{
					lResult = (bool)lSelectableCheck;
				}
				else
				{
					lResult = IsCellSelectable((int)iColumn, uRowNo, uRecNo);
				}

				if (lResult)
				{
					lResult = false;
					oDataColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[(int)iColumn - 1]);
					if (oDataColumn.Editable)
					{
						// The browser-level spec and then the column-level spec must each be NIL
						// or true. Any other value blocks editing.
						uResult = GetEditSpec(iColumn, uRowNo, uRecNo);
						if (IsNil(uResult) || (IsLogic(uResult) && (bool)uResult))
						{
							uResult = oDataColumn.GetEditSpec(iColumn, uRowNo, uRecNo);
							if (IsNil(uResult) || (IsLogic(uResult) && (bool)uResult))
							{
								// With NIL flags there is no edit-start check.
								if (IsNil(iEditStartFlags))
								{
									lResult = true;
								}
								else
								{
									// When the column's EditStartFlags are 0, the browser's
									// EditStartFlags are used instead. Every requested bit must be
									// present. Example: requested 0x3 against 0x1 gives 0x1 !=
									// 0x3, so the result is false.
									iEditStart = oDataColumn.EditStartFlags;
									if (iEditStart == 0u)
									{
										iEditStart = EditStartFlags;
									}
									if ((iEditStart & (uint)iEditStartFlags) == (uint)iEditStartFlags)
									{
										lResult = true;
									}
								}
							}
						}
					}
				}

				if (!Empty(uRecNoSave))
				{
					RecordRestore((__Array)uRecNoSave);
					EndSequence();
				}
			}
			return lResult;
		}


		public virtual bool IsCellGroupMovable(params __Usual[] h)
		{
			return (iFlags & 4194304u) != 0u;
		}


		public virtual bool IsCellGroupResizable(params __Usual[] h)
		{
			return (iFlags & 8388608u) != 0u;
		}


		public virtual bool IsCellGroupSelectable(params __Usual[] h)
		{
			return (iFlags & 268435456u) != 0u;
		}


		/// <summary>
		/// In FIRSTCELL mode only column 1 can be selected. A selectable column with no select
		/// conditions returns true without moving the server.
		/// </summary>
		public virtual bool IsCellSelectable(int iColumn, __Usual uRowNo, __Usual uRecNo)
		{
			bDataColumn oDataColumn;
			bool lResult = false;
			__Usual uRecNoSave = __Usual._NIL;
			__Usual uSpec;

			if (iColumn >= 1 && iColumn <= iColumnOpenCount)
			{
				if (!(symCurrentMode == new __Symbol("FIRSTCELL") && iColumn > 1))
				{
					oDataColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[iColumn - 1]);
					if (oDataColumn.Selectable)
					{
						if (!(bool)oDataColumn.ExistSelectConditions())
						{
							lResult = true;
						}
						else
						{
							if (__Usual.__InexactNotEquals(IVarGet(oServer, "RecNo"), uRecNo))
							{
								BeginSequence();
								uRecNoSave = RecordSave();
								__InternalSend(new __Usual(oServer), "Goto", uRecNo);
							}
							// Row number 0 is replaced by GetRowNo() before GetSelectSpec is
							// asked. The spec must be NIL or true.
							if (uRowNo == (__Usual)0)
							{
								uRowNo = GetRowNo();
							}

							uSpec = oDataColumn.GetSelectSpec(iColumn, uRowNo);
							if (IsNil(uSpec) || (IsLogic(uSpec) && (bool)uSpec))
							{
								lResult = true;
							}

							if (!Empty(uRecNoSave))
							{
								RecordRestore((__Array)uRecNoSave);
								EndSequence();
							}
						}
					}
				}
			}

			return lResult;
		}


		public virtual bool IsCellSelected(int iColumn, __Usual uRowNo, __Usual uRecNo)
		{
			return __IsCellSelected(iColumn, uRowNo, uRecNo, SelectionBlockMode, aiSelect, iSelectCount);
		}


		/// <summary>
		/// Both the column and the row must be visible, and lFractal is passed on to both checks.
		/// </summary>
		public virtual bool IsCellVisible(int iColumn, __Usual uRowNo, __Usual uRecNo, bool lFractal)
		{
			bool lResult = false;
			if (IsColumnVisible(iColumn, lFractal))
			{
				if (IsRowVisible(uRowNo, uRecNo, lFractal))
				{
					lResult = true;
				}
			}

			return lResult;
		}


		public virtual bool IsColumnMovable(params __Usual[] h)
		{
			return (iFlags & 128u) != 0u;
		}


		public virtual bool IsColumnResizable(params __Usual[] h)
		{
			return (iFlags & 256u) != 0u;
		}


		/// <summary>
		/// iContextMenu is 1-based, and element 1 of the matching auContextMenu row is read as a
		/// logic value. An empty table or an index out of range gives false.
		/// </summary>
		public virtual bool IsContextMenuEnabled(int iContextMenu)
		{
			bool lResult = false;
			if (!Empty(auContextMenu) && Between(iContextMenu, 1, ALen(auContextMenu)))
			{
				lResult = (bool)auContextMenu[iContextMenu - 1, 1];
			}
			return lResult;
		}


		public virtual bool IsDragSelectionEnabled(params __Usual[] h)
		{
			return (iFlags & 1048576u) != 0u;
		}


		public virtual unsafe bool IsHorizontalScrollbarVisible(params __Usual[] h)
		{
			return bwinIsVisible(hScrollbarHorizontal);
		}


		public virtual bool IsInactiveSelectionEnabled(params __Usual[] h)
		{
			return (iFlags & 4u) != 0u;
		}


		/// <summary>
		/// Strings are tested with IsNullOrEmpty, so a string of spaces counts as a value here. All
		/// other types go through Empty.
		/// </summary>
		public virtual bool IsInfoValueEmpty(__Usual uValue)
		{
			bool lResult;
			if (IsString(uValue))
			{
				lResult = string.IsNullOrEmpty((string)uValue);
			}
			else
			{
				lResult = Empty(uValue);
			}
			return lResult;
		}


		/// <summary>
		/// iInfoVisible is a 1-based index into auInfo. The entry must be a non-empty four-element
		/// array, and its first element must not be empty.
		/// </summary>
		public virtual bool IsInfoVisible(params __Usual[] h)
		{
			bool lResult = false;
			if (!Empty(auInfo) && iInfoVisible >= 1 && !(iInfoVisible > (int)ALen(auInfo)))
			{
				if (IsArray(auInfo[iInfoVisible - 1]) && !Empty(auInfo[iInfoVisible - 1]) && ALen((__Array)auInfo[iInfoVisible - 1]) == 4u)
				{
					if (!IsInfoValueEmpty(auInfo[iInfoVisible - 1, 0]))
					{
						lResult = true;
					}
				}
			}
			return lResult;
		}


		/// <summary>
		/// Returns true if the browser's own data view grid has any background entries. Otherwise
		/// it scans the open columns and returns true at the first one whose data view grid has
		/// some.
		/// </summary>
		public virtual bool IsMultipleColorInGrid(params __Usual[] h)
		{
			bBrowserColumn oColumn;
			__Array aiLoop = null;
			uint iBrowserColumn;
			int iColumnLoop, iColumnLoops;

			if (oDataView != null && oDataView.Grid != null && oDataView.Grid.BackgroundList.Count > 0)
			{
				return true;
			}
			else
			{
				// Each aiLoop row holds a start and an end column number, both 1-based into
				// aoColumnOpen.
				iColumnLoops = GetColumnLoops(ref aiLoop);
				for (iColumnLoop = 1; iColumnLoop <= iColumnLoops; iColumnLoop++)
				{
					iBrowserColumn = (uint)aiLoop[iColumnLoop - 1, 0];
					while ((__Usual)iBrowserColumn <= aiLoop[iColumnLoop - 1, 1])
					{
						oColumn = (bBrowserColumn)__Usual.ToObject(aoColumnOpen[(int)iBrowserColumn - 1]);
						if (oColumn.DataView != null && oColumn.DataView.Grid != null && oColumn.DataView.Grid.BackgroundList.Count > 0)
						{
							return true;
						}
						iBrowserColumn++;
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Each auRecord row's height is added before the match test, so iSum includes the matched
		/// row. Example: heights 20, 20 and 20 with a data area from top 0 to bottom 49 give a
		/// height of 50. For the third item iSum is 60, which is more than 50, so the result is
		/// false unless lFractal is true. The loop stops at the first match.
		/// </summary>
		public virtual bool IsRecordGroupItemVisible(bRecordGroupItem oRecordGroupItem, bool lFractal)
		{
			bool lResult = false;
			int iSum = 0;
			int iLoop = 0, iLoops = 0;
			if (!Empty(auRecord))
			{
				iSum = 0;
				iLoops = (int)ALen(auRecord);
				for (iLoop = 1; iLoop <= iLoops; iLoop++)
				{
					iSum = (int)((__Usual)iSum + auRecord[iLoop - 1, 2]);
					if (__Usual.ToObject(auRecord[iLoop - 1, 6]) == oRecordGroupItem)
					{
						if (lFractal)
						{
							lResult = true;
						}
						else
						{
							if (iSum <= (srcDataArea.bottom - srcDataArea.top + 1))
							{
								lResult = true;
							}
						}
						break;
					}
				}
			}

			return lResult;
		}


		/// <summary>
		/// True while lFieldChanged is false.
		/// </summary>
		public virtual bool IsRecordStable(params __Usual[] h)
		{
			bool lResult = false;
			if (!lFieldChanged)
			{
				lResult = true;
			}
			return lResult;
		}


		/// <summary>
		/// Without lFractal, the last auRecord entry is left out of the search. With a single
		/// entry, nothing counts as visible. Max keeps the length from going below 0.
		/// </summary>
		public virtual bool IsRecordVisible(__Usual uRecNo, bool lFractal)
		{
			bool lResult = false;
			int iLength;

			if (!Empty(auRecord))
			{
				iLength = (int)ALen(auRecord);
				if (!lFractal)
				{
					iLength = (int)Max((__Usual)0, (__Usual)(iLength - 1));
				}
				if (iLength > 0)
				{
					// GetVisiblePosFromRecNo searches positions 1..iLength, and a non-zero result
					// means the record was found.
					if ((uint)GetVisiblePosFromRecNo(uRecNo, 1, iLength) != 0u)
					{
						lResult = true;
					}
				}
			}
			return lResult;
		}


		public virtual bool IsRowHeightVariable(params __Usual[] h)
		{
			return (iFlags & 64u) != 0u;
		}


		public virtual bool IsRowResizable(params __Usual[] h)
		{
			return (iFlags & 0x400u) != 0u;
		}


		public virtual bool IsRowSelected(__Usual uRowNo, __Usual uRecNo)
		{
			return __IsRowSelected(uRowNo, uRecNo, SelectionBlockMode, aiSelect, iSelectCount);
		}


		/// <summary>
		/// Matches on the record number in auRecord column 0, using the same height sum and the
		/// same lFractal rule as IsRecordGroupItemVisible.
		/// </summary>
		public virtual bool IsRowVisible(__Usual uRowNo, __Usual uRecNo, bool lFractal)
		{
			bool lResult = false;
			int iSum;
			int iLoop, iLoops;
			if (!Empty(auRecord))
			{
				iSum = 0;
				iLoops = (int)ALen(auRecord);
				for (iLoop = 1; iLoop <= iLoops; iLoop++)
				{
					iSum = (int)((__Usual)iSum + auRecord[iLoop - 1, 2]);
					if (__Usual.__InexactEquals(auRecord[iLoop - 1, 0], uRecNo))
					{
						if (lFractal)
						{
							lResult = true;
						}
						else
						{
							if (iSum <= (srcDataArea.bottom - srcDataArea.top + 1))
							{
								lResult = true;
							}
						}
						break;
					}
				}
			}

			return lResult;
		}


		public virtual bool IsSelectorEnabled(params __Usual[] h)
		{
			return (iFlags & 1u) != 0u;
		}


		public virtual bool IsSkipEoFEnabled(params __Usual[] h)
		{
			return (iFlags & 0x1000u) != 0u;
		}


		/// <summary>
		/// Every bit of iPart must be set in iThemeParts. Example: with iThemeParts 0x5, iPart 0x4
		/// passes, but iPart 0x6 gives 0x4 != 0x6 and fails. With lCheckForThemeSupport, themes
		/// must also be supported and enabled, and auTheme must already be built by
		/// InitVisualStyles.
		/// </summary>
		public virtual bool IsThemePartEnabled(uint iPart, bool lCheckForThemeSupport)
		{
			bool lResult = false;
			if ((iThemeParts & iPart) == iPart)
			{
				if (!lCheckForThemeSupport)
				{
					lResult = true;
				}
				else if (lThemeSupported && lThemeEnabled && auTheme != null)
				{
					lResult = true;
				}
			}
			return lResult;
		}


		/// <summary>
		/// Asks bwinIsVisible about the vertical scrollbar handle, in the same way as the
		/// horizontal check.
		/// </summary>
		public virtual unsafe bool IsVerticalScrollbarVisible(params __Usual[] h)
		{
			return bwinIsVisible(hScrollbarVertical);
		}
	}
}
