/*
 * Manages per-record row heights, the selector's brushes and colours, and moving the server's
 * record pointer by rows or pages. SetRowHeight keeps only non-default heights in aiRowHeight,
 * keyed by record number. When a visible row's height changes, it updates the visible-record cache
 * (auRecord), recalculates, redraws and calls RowResize. Skip turns a number or a direction symbol
 * into a row count. For page moves it measures row and group-header heights against the data area,
 * then restores the server position. It then calls __Skip between BeginSequence and EndSequence
 * and handles the top/bottom, append, edit and unselectable-cell cases.
 */
namespace solreTor.bBrowser
{
	public partial class bBrowser : VO.CustomControl
	{
		/// <summary>
		/// Returns false without doing anything unless flag bit 64 is set; otherwise it returns
		/// true even when the height did not change.
		/// </summary>
		public virtual bool SetRowHeight(XSharp.__Usual uRowNo, XSharp.__Usual uRecNo, int iHeight)
		{
			bool lChanged = false;
			int iRowHeightOld;
			uint iRowHeightCountTmp;

			if ((iFlags & 64u) != 0u)
			{
				// A height of 0 asks CalculateRowHeight for the height of this row.
				if (iHeight == 0)
				{
					iHeight = (int)CalculateRowHeight(uRowNo, uRecNo);
				}

				// Searches the first iRowHeightCount entries of aiRowHeight for the record number,
				// comparing inexactly; iRowHeightCountTmp holds the 1-based position found, or 0
				// when the record has no stored height.
				iRowHeightCountTmp = 0;
				for (uint i = 1; i <= iRowHeightCount; i++)
				{
					if (XSharp.__Usual.__InexactEquals(aiRowHeight[(int)i - 1, 0], uRecNo))
					{
						iRowHeightCountTmp = i;
						break;
					}
				}

				// The record has no entry, so its old height is the default iRowHeight. An entry
				// is appended only for a non-default height: with a default of 20, setting 30 adds
				// {uRecNo, 30} and raises the count by one.
				if (iRowHeightCountTmp == 0)
				{
					iRowHeightOld = iRowHeight;
					if (iHeight != iRowHeight) // default value is never saved, cause it's taken from RowHeight property
					{
						++iRowHeightCount;
						XSharp.RT.Functions.AAdd(aiRowHeight, (XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[] { uRecNo, (XSharp.__Usual)iHeight }));
					}
				}
				else
				{
					// The record has an entry. Setting it back to the default removes the entry,
					// and ASize then shrinks the array so its length keeps matching
					// iRowHeightCount.
					iRowHeightOld = (int)aiRowHeight[(int)iRowHeightCountTmp - 1, 1];
					if (iHeight != iRowHeight)
					{
						aiRowHeight[(int)iRowHeightCountTmp - 1, 1] = (XSharp.__Usual)iHeight;
					}
					else
					{
						--iRowHeightCount;
						XSharp.RT.Functions.ADel(aiRowHeight, iRowHeightCountTmp);
						XSharp.RT.Functions.ASize(aiRowHeight, iRowHeightCount);
					}
				}

				// Only a real change of height touches the display, and only when the record is
				// among the visible rows, where GetVisiblePosFromRecNo returns a nonzero position.
				if (iRowHeightOld != iHeight)
				{
					iRowHeightCountTmp = (uint)GetVisiblePosFromRecNo(uRecNo);
					if (iRowHeightCountTmp != 0)
					{
						// The row number passed in is replaced by the one held in column 4 of the
						// visible-record cache, so RowResize gets the cached row number.
						uRowNo = auRecord[(int)iRowHeightCountTmp - 1, 4];
						auRecord[(int)iRowHeightCountTmp - 1, 2] = (XSharp.__Usual)iHeight;
						Recalculate();
						Redraw((XSharp.__Usual)Globals._data);
						if (InEdit())
						{
							EditRecalculate();
						}
						RowResize(uRowNo, uRecNo, iRowHeightOld, iHeight);
					}
				}

				lChanged = true;
			}

			return lChanged;
		}

		/// <summary>
		/// Modes 1 to 6 are accepted and stored at index iMode-1; any other mode returns false and
		/// leaves the array unchanged.
		/// </summary>
		public virtual bool SetSelectorBackground(int iMode, VO.Brush oBrush)
		{
			bool lOk = false;

			if (XSharp.RT.Functions.Between((XSharp.__Usual)iMode, (XSharp.__Usual)1, (XSharp.__Usual)6))
			{
				aoSelectorBackground[iMode - 1] = new XSharp.__Usual((object)oBrush);
				lOk = true;
			}

			return lOk;
		}

		/// <summary>
		/// Same range rule as SetSelectorBackground, storing a colour instead of a brush.
		/// </summary>
		public virtual bool SetSelectorForeground(int iMode, VO.Color oColor)
		{
			bool lOk = false;

			if (XSharp.RT.Functions.Between((XSharp.__Usual)iMode, (XSharp.__Usual)1, (XSharp.__Usual)6))
			{
				aoSelectorForeground[iMode - 1] = new XSharp.__Usual((object)oColor);
				lOk = true;
			}

			return lOk;
		}

		/// <summary>
		/// Arguments arrive in Clipper style, so missing trailing ones become NIL.
		/// </summary>
		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "uSkip", "iSelectFlags" })]
		public virtual unsafe XSharp.__Usual Skip(params XSharp.__Usual[] args)
		{
			int iArgCount = args == null ? 0 : args.Length;
			XSharp.__Usual uSkip = iArgCount < 1 ? XSharp.__Usual._NIL : args[0];
			XSharp.__Usual iSelectFlags = iArgCount < 2 ? XSharp.__Usual._NIL : args[1];

			SkipState skip = new SkipState();
			bool lPosOk;
			bool lEndOfFile;
			XSharp.__Usual uRecNo;
			XSharp.__Array aSeek;
			XSharp.__Usual dRecNo;
			int iHeight;
			int iRowHeightLoop;

			bRecordGroupItem oRecordGroupItem;
			bRecordGroupItem oRecordGroupItemOld;
			bRecordGroupItem oRecordGroupItemTmp;

			// Nothing moves and false is returned when there is no server, the server is not used,
			// an open edit cannot be closed, or the server's Notify(2) refuses.
			if ((object)oServer == null || !(bool)XSharp.RT.Functions.IVarGet((object)oServer, "Used")) // Improvement if bBrowser isn't used
			{
				return false;
			}
			else if (InEdit() && !EditClose() ||
				!(bool)XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)oServer), "Notify", new XSharp.__Usual[] { (XSharp.__Usual)2 })) // skip 2: before skip
			{
				return false;
			}

			// A NIL skip means one row forward, and a number is used as given. The line and page
			// symbols are mapped to a signed row count below.
			if (XSharp.RT.Functions.IsNil(uSkip))
			{
				skip.iSkip = 1;
			}
			else if (XSharp.RT.Functions.IsNumeric(uSkip))
			{
				skip.iSkip = (int)uSkip;
			}
			else if (XSharp.RT.Functions.IsSymbol(uSkip))
			{
				if (XSharp.__Usual.__InexactEquals(uSkip, (XSharp.__Usual)Globals._linebackwards))
				{
					skip.iSkip = -1;
				}
				else if (XSharp.__Usual.__InexactEquals(uSkip, (XSharp.__Usual)Globals._lineforwards))
				{
					skip.iSkip = 1;
				}
				else if (XSharp.__Usual.__InexactEquals(uSkip, (XSharp.__Usual)Globals._pagebackwards))
				{
					// Page backwards with group headers. The server position is saved, and the
					// server then steps back one record at a time toward uTopRecNo. Each step
					// subtracts the height of the rows it passes from the data-area height until
					// that height is used up.
					if (ExistRecordGroupHeaders())
					{
						BeginSequence();
						aSeek = RecordSave();

						oRecordGroupItem = oRecordGroup.ItemList.ItemFromRecNo(XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"), 1u);
						if (XSharp.RT.Functions.Empty((object)oRecordGroupItem))
						{
							oRecordGroupItem = oRecordGroup.Eval(4026531840u);
						}
						// The item is replaced by its nearest ancestor whose parent chain is open,
						// so a record inside a collapsed group counts as that group's header row.
						while (!oRecordGroupItem.IsParentOpen(true))
						{
							oRecordGroupItem = (bRecordGroupItem)oRecordGroupItem.Parent;
						}

						skip.iSkip = 0;
						iHeight = srcDataArea.bottom - srcDataArea.top;
						dRecNo = (XSharp.__Usual)0;

						while (XSharp.__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"), uTopRecNo))
						{
							__Skip((XSharp.__Usual)(-1));
							skip.iSkip--;

							oRecordGroupItemOld = oRecordGroupItem;
							oRecordGroupItem = oRecordGroup.ItemList.ItemFromRecNo(XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"), 1u);
							if (XSharp.RT.Functions.Empty((object)oRecordGroupItem))
							{
								oRecordGroupItem = oRecordGroup.Eval(4026531840u);
							}
							while (!oRecordGroupItem.IsParentOpen(true))
							{
								oRecordGroupItem = (bRecordGroupItem)oRecordGroupItem.Parent;
							}

							oRecordGroupItemTmp = oRecordGroupItem;

							// When the new item is deeper than the previous one, its ancestor at
							// the previous level is used so both are compared at the same level.
							if (oRecordGroupItemTmp.LevelNo > oRecordGroupItemOld.LevelNo)
							{
								oRecordGroupItemTmp = oRecordGroupItemTmp.GetParent(oRecordGroupItemOld.LevelNo);
							}

							// Crossing into a different parent below level 1 means group header
							// rows lie between the two records. The height of one header row is
							// subtracted for each level crossed, walking both items upward until
							// their parents match.
							if (oRecordGroupItemOld.LevelNo > 1 && oRecordGroupItemTmp.Parent != oRecordGroupItemOld.Parent)
							{
								if (!XSharp.RT.Functions.Empty(XSharp.RT.Functions.IVarGet(oRecordGroupItemOld.Parent, "Level")))
								{
									iHeight = (int)((XSharp.__Usual)iHeight - XSharp.RT.Functions.IVarGet((object)XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(oRecordGroupItemOld.Parent, "Level")), "GroupRowHeight"));
								}

								while (oRecordGroupItemOld.LevelNo > 1 &&
									oRecordGroupItemTmp.Parent != oRecordGroupItemOld.Parent)
								{
									if (XSharp.RT.Functions.Empty((object)oRecordGroupItemTmp.Level))
									{
										iRowHeightLoop = (int)GetRowHeight();
									}
									else
									{
										iRowHeightLoop = oRecordGroupItemTmp.Level.GroupRowHeight;
										// A GroupRowHeight of -1 means the level uses the default
										// row height iRowHeight.
										if (iRowHeightLoop == -1)
										{
											iRowHeightLoop = iRowHeight;
										}
									}
									iHeight -= iRowHeightLoop;

									if (oRecordGroupItemTmp.LevelNo == oRecordGroupItemOld.LevelNo)
									{
										oRecordGroupItemTmp = (bRecordGroupItem)oRecordGroupItemTmp.Parent;
									}
									oRecordGroupItemOld = (bRecordGroupItem)oRecordGroupItemOld.Parent;
								}
							}
							else
							{
								// Still inside the same group, so only this item's own row height
								// is subtracted.
								if (XSharp.RT.Functions.Empty((object)oRecordGroupItem.Level))
								{
									iRowHeightLoop = (int)GetRowHeight();
								}
								else
								{
									iRowHeightLoop = oRecordGroupItem.Level.GroupRowHeight;
									if (iRowHeightLoop == -1)
									{
										iRowHeightLoop = iRowHeight;
									}
								}
								iHeight -= iRowHeightLoop;
							}

							// The row that used up the height no longer fits, so one step is given
							// back unless only one row was moved or the previous record was
							// uFirstRecNo. With a data area of 100 and rows of 30, the fourth step
							// leaves -20 and -4 becomes -3.
							if (iHeight <= 0)
							{
								if (XSharp.RT.Functions.Abs((XSharp.__Usual)skip.iSkip) > (XSharp.__Usual)1 && XSharp.__Usual.__InexactNotEquals(dRecNo, uFirstRecNo))
								{
									skip.iSkip++;
								}
								break;
							}

							// dRecNo holds the record reached by this step, for the check on the
							// next pass.
							dRecNo = XSharp.RT.Functions.IVarGet((object)oServer, "RecNo");
						}
						// Restoring the saved position means only the computed count is used for
						// the real move below.
						RecordRestore(aSeek);
						EndSequence();
					}
					else if (ExistRowsWithVariableHeight())
					{
						// Variable row heights without group headers use the same measurement,
						// with GetRowHeight giving the height of each record passed.
						BeginSequence();
						aSeek = RecordSave();

						skip.iSkip = 0;
						iHeight = srcDataArea.bottom - srcDataArea.top;
						dRecNo = (XSharp.__Usual)0;

						while (XSharp.__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"), uTopRecNo))
						{
							__Skip((XSharp.__Usual)(-1));
							skip.iSkip--;

							iHeight = (int)((XSharp.__Usual)iHeight - GetRowHeight());

							if (iHeight <= 0)
							{
								if (XSharp.RT.Functions.Abs((XSharp.__Usual)skip.iSkip) > (XSharp.__Usual)1 && XSharp.__Usual.__InexactNotEquals(dRecNo, uFirstRecNo))
								{
									skip.iSkip++;
								}
								break;
							}
							dRecNo = XSharp.RT.Functions.IVarGet((object)oServer, "RecNo");
						}
						RecordRestore(aSeek);
						EndSequence();
					}
					else
					{
						// With fixed heights, one row of overlap is kept: 10 visible rows give a
						// skip of -9.
						skip.iSkip = -(iRowVisible - 1);
					}

					skip.iSkip = (int)XSharp.RT.Functions.Min((XSharp.__Usual)(-1), (XSharp.__Usual)skip.iSkip); // IF there is a BrowserType like Journal then is the Parent not always visible
				}
				else if (XSharp.__Usual.__InexactEquals(uSkip, (XSharp.__Usual)Globals._pageforwards))
				{
					// Page forwards without group headers moves the visible rows minus one, and at
					// least one row.
					if (!ExistRecordGroupHeaders())
					{
						skip.iSkip = (int)XSharp.RT.Functions.Max((XSharp.__Usual)1, (XSharp.__Usual)(iRowVisible - 1));
					}
					else
					{
						skip.iSkip = 0;
						// With group headers, only the first iRowVisible-1 cached rows whose
						// record-number column is above zero are counted, and a count of 0 becomes
						// one row.
						XSharp.RT.Functions.AEval(auRecord, (XSharp.ICodeblock)new BreakCodeblock(new Transformer<XSharp.__Usual, XSharp.__Usual>(skip.CountSkip), " {|x| iSkip += iif(x[BRI_RECNO] > 0, 1, 0)}"), (XSharp.__Usual)1, (XSharp.__Usual)(iRowVisible - 1));
						if (skip.iSkip == 0)
						{
							skip.iSkip = 1;
						}
					}
				}
			}

			// iSelectFlags is added to iProcessFlags only for the duration of the move and cleared
			// again at the end.
			if (XSharp.RT.Functions.IsNumeric(iSelectFlags) && !XSharp.RT.Functions.Empty(iSelectFlags))
			{
				iProcessFlags |= (uint)iSelectFlags;
			}

			// Every branch below calls EndSequence exactly once, pairing it with this
			// BeginSequence.
			BeginSequence();
			// The start record and EoF state are kept to tell afterwards whether the server really
			// moved.
			uRecNo = XSharp.RT.Functions.IVarGet((object)oServer, "RecNo");
			lEndOfFile = (bool)XSharp.RT.Functions.IVarGet((object)oServer, "EoF");

			if (symServerType == Globals._sql && (iFlags & 134217728u) != 0u) // Not so good, because if a sql notify is sent to the owner (bFormCustom) then the query is opened again
			{
				// The skip is clamped to the range between uTopRecNo and uBottomRecNo using
				// record-number arithmetic: at record 50 with a bottom of 55, a skip of 9 becomes
				// 5.
				if (skip.iSkip > 0 && uRecNo + (XSharp.__Usual)skip.iSkip > uBottomRecNo)
				{
					skip.iSkip = (int)(uBottomRecNo - uRecNo);
				}
				else if (skip.iSkip < 0 && uRecNo + (XSharp.__Usual)skip.iSkip < uTopRecNo)
				{
					skip.iSkip = (int)(uTopRecNo - uRecNo);
				}
			}

			lPosOk = (bool)__Skip((XSharp.__Usual)skip.iSkip);

			if (!lPosOk) // Browser is already at the specific side (top or bottom)
			{
				// When __Skip fails but the record still changed, Notify(10) is sent.
				if (XSharp.__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"), uRecNo))
				{
					Notify((XSharp.__Usual)10);
				}
				EndSequence();
			}
			else if (XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"), uRecNo))
			{
				// For a dBase or untyped server, a move that only changed the EoF state is undone
				// by going back to the start record.
				if (XSharp.RT.Functions.Empty(symServerType) || symServerType == Globals._dbase)
				{
					if (XSharp.__Usual.__InexactNotEquals((XSharp.__Usual)lEndOfFile, XSharp.RT.Functions.IVarGet((object)oServer, "EoF")))
					{
						XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)oServer), "Goto", new XSharp.__Usual[] { uRecNo });
					}
				}
				EndSequence();

				// The position did not change, so the result becomes false. A backward move whose
				// top record is no longer current refreshes the display.
				lPosOk = false;
				if (skip.iSkip < 0 && XSharp.__Usual.__InexactNotEquals(uTopRecNo, XSharp.RT.Functions.IVarGet((object)oServer, "Recno")))
				{
					lFieldChanged = false;
					Refresh();
				}

				// Notify(3) scrolls when the current row is off screen. It also fires when moving
				// up from the top record while the first cached row belongs to a group below level
				// 1, which brings the group's headers into view.
				if (uCurrentRow > (XSharp.__Usual)0 && !IsRowVisible(uCurrentRow, uCurrentRecNo, false))
				{
					Notify((XSharp.__Usual)3, (XSharp.__Usual)skip.iSkip);
				}
				else if (skip.iSkip < 0 && ExistRecordGroupHeaders() && XSharp.__Usual.__InexactEquals(uRecNo, uTopRecNo))
				{
					oRecordGroupItem = (bRecordGroupItem)XSharp.__Usual.ToObject(auRecord[0, 6]);
					if (!XSharp.RT.Functions.Empty((object)oRecordGroupItem) && oRecordGroupItem.LevelNo > 1)
					{
						Notify((XSharp.__Usual)3, (XSharp.__Usual)skip.iSkip);
					}
				}

				// A single step forward appends when flag bits 2048 and 8192 are both set.
				if (skip.iSkip == 1 && (iFlags & 2048u) > 0u && (iFlags & 8192u) != 0u)
				{
					Append();
				}
				else if (!InEdit() && (System.IntPtr)VOWin32APILibrary.Functions.GetFocus() == (System.IntPtr)((VO.Control)this).Handle())
				{
					if (Editable && (bool)IsCellEditable((XSharp.__Usual)iCurrentColumn, uCurrentRow, uCurrentRecNo, (XSharp.__Usual)2147483648u))
					{
						bool lInProcessOld = lInProcess;
						lInProcess = true;
						Edit();
						lInProcess = lInProcessOld;
					}
				}
			}
			else if (XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"), (XSharp.__Usual)0) ||
				XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"), uEoFRecNo))
			{
				// With flag bit 4096 set, the server is notified of the move, then the usual
				// append rule applies.
				if ((iFlags & 4096u) != 0u)
				{
					EndSequence();
					XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)oServer), "Notify", new XSharp.__Usual[] { (XSharp.__Usual)3, (XSharp.__Usual)skip.iSkip });

					if (skip.iSkip == 1 && (iFlags & 2048u) > 0u && (iFlags & 8192u) != 0u)
					{
						Append();
					}
				}
				else
				{
					// Otherwise the pointer is put back on the last record; for dBase or untyped
					// servers, the start record is restored before __GoBottom.
					if (XSharp.RT.Functions.Empty(symServerType) || symServerType == Globals._dbase)
					{
						XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)oServer), "Goto", new XSharp.__Usual[] { uRecNo });
						__GoBottom();
					}
					else
					{
						__GoBottom();
					}
					// When the last record differs from the browser's bottom row, the display is
					// refreshed and the result is false.
					if (XSharp.__Usual.__InexactNotEquals(uBottomRecNo, XSharp.RT.Functions.IVarGet((object)oServer, "Recno")))
					{
						EndSequence();
						lFieldChanged = false;
						Refresh();

						lPosOk = false;
					}
					else if (skip.iSkip == 1 && (iFlags & 2048u) > 0u && (iFlags & 8192u) != 0u)
					{
						EndSequence();
						Append();
					}
					else if (XSharp.__Usual.__InexactNotEquals(uRecNo, XSharp.RT.Functions.IVarGet((object)oServer, "Recno")))
					{
						EndSequence();
						XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)oServer), "Notify", new XSharp.__Usual[] { (XSharp.__Usual)4 });
					}
					else
					{
						EndSequence();
						if (!IsRowVisible(uCurrentRow, uCurrentRecNo, false))
						{
							Notify((XSharp.__Usual)4);
						}
					}
				}
			}
			else
			{
				// With skip option bit 2 set, the pointer keeps stepping one record in the same
				// direction until the current column's cell is selectable. It also stops when the
				// server fails or stops moving. The count grows with each step so the final Notify
				// reports the whole distance.
				uint iSkipOptions = (uint)PropertyGet((XSharp.__Usual)Globals._skipoptions, (XSharp.__Usual)0);
				if ((iSkipOptions & 2u) > 0u && !IsCellSelectable(iCurrentColumn, (XSharp.__Usual)0, XSharp.RT.Functions.IVarGet((object)oServer, "RecNo")))
				{
					bool lSelectable = false;
					while (lPosOk &&
						XSharp.__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"), uRecNo) &&
						!lSelectable)
					{
						uRecNo = XSharp.RT.Functions.IVarGet((object)oServer, "RecNo");
						if (skip.iSkip >= 1)
						{
							++skip.iSkip;
							lPosOk = (bool)XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)oServer), "Skip", new XSharp.__Usual[] { (XSharp.__Usual)1 });
						}
						else
						{
							--skip.iSkip;
							lPosOk = (bool)XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)oServer), "Skip", new XSharp.__Usual[] { (XSharp.__Usual)(-1) });
						}
						lSelectable = IsCellSelectable(iCurrentColumn, (XSharp.__Usual)0, XSharp.RT.Functions.IVarGet((object)oServer, "RecNo"));
					}
				}

				EndSequence();

				// For page symbols, the vertical scrollbar is sent a page message and an
				// end-scroll message; lInScroll is true only while they are sent.
				if (XSharp.RT.Functions.IsSymbol(uSkip))
				{
					if (XSharp.__Usual.__InexactEquals(uSkip, (XSharp.__Usual)Globals._pageforwards))
					{
						lInScroll = true;

						VOWin32APILibrary.Functions.SendMessage(((VO.Control)this).Handle(), 277u /* WM_VSCROLL */, VOWin32APILibrary.Functions.MAKEWPARAM((ushort)3 /* SB_PAGEDOWN */, (ushort)0), hScrollbarVertical);
						VOWin32APILibrary.Functions.SendMessage(((VO.Control)this).Handle(), 277u /* WM_VSCROLL */, VOWin32APILibrary.Functions.MAKEWPARAM((ushort)8 /* SB_ENDSCROLL */, (ushort)0), hScrollbarVertical);

						lInScroll = false;
					}
					else if (XSharp.__Usual.__InexactEquals(uSkip, (XSharp.__Usual)Globals._pagebackwards))
					{
						lInScroll = true;

						VOWin32APILibrary.Functions.SendMessage(((VO.Control)this).Handle(), 277u /* WM_VSCROLL */, VOWin32APILibrary.Functions.MAKEWPARAM((ushort)2 /* SB_PAGEUP */, (ushort)0), hScrollbarVertical);
						VOWin32APILibrary.Functions.SendMessage(((VO.Control)this).Handle(), 277u /* WM_VSCROLL */, VOWin32APILibrary.Functions.MAKEWPARAM((ushort)8 /* SB_ENDSCROLL */, (ushort)0), hScrollbarVertical);

						lInScroll = false;
					}
				}

				// The server is told the final row count that was moved.
				XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)oServer), "Notify", new XSharp.__Usual[] { (XSharp.__Usual)3, (XSharp.__Usual)skip.iSkip });
			}

			if (XSharp.RT.Functions.IsNumeric(iSelectFlags) && !XSharp.RT.Functions.Empty(iSelectFlags))
			{
				// These bits are cleared even if they were already set in iProcessFlags before the
				// call.
				iProcessFlags = ~(uint)iSelectFlags & iProcessFlags;
			}
			// True only when the pointer moved to a new record, or a page move's fallback to the
			// bottom did not need a refresh.
			return lPosOk;
		}
	}
}
