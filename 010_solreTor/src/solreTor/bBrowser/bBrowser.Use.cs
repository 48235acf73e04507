/*
 * Binds the browser to a new data server, or to none. It first releases the old server, destroys
 * the existing columns and resets every cached row, record and scroll position. It then probes the
 * new server's class and members and records what it can do as bits in iFlags. For a used server
 * it does several things inside a saved-position sequence: it measures the record scope, moves
 * record groups into place and picks the first visible record. After that it builds and opens
 * columns and places the current row and scroll bars. The open bit in iProcessState marks the call
 * in progress. The result is false only when a pending edit cannot be closed.
 */
namespace solreTor.bBrowser
{
	public unsafe partial class bBrowser : VO.CustomControl
	{
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oServer", "auField", "auOpen", "auFormat" })]
		public virtual XSharp.__Usual Use(params XSharp.__Usual[] args)
		{
			// These are local copies of the bit masks tested in iFlags and iProcessState, plus the
			// Win32 vertical-scroll message values used further down to step the view one line at
			// a time.
			const uint BrwCell = 0x1u;
			const uint BrwRgDisableCurrent = 0x1000u;
			const uint BrwMultiOrder = 0x4000u;
			const uint BrwParentChildren = 0x8000u;
			const uint BrwManagedServer = 0x10000u;
			const uint BrwMergeServer = 0x20000u;
			const uint BrwManagedFilter = 0x40000u;
			const uint BrwSqlServer = 0x80000u;
			const uint BrwPositionable = 0x200000u;
			const uint BrwRecordExists = 0x4000000u;
			const uint BrwAssignedServer = 0x8000000u;
			const uint ProcessStateOpen = 0x8u;
			const uint WmVScroll = 0x0115u;
			const ushort SbLineDown = 1;
			const ushort SbEndScroll = 8;

			// Arguments are taken by position: server, field list, columns to open and format. Any
			// argument not passed becomes NIL, so calling with no arguments unbinds the browser.
			int argCount = args == null ? 0 : args.Length;
			XSharp.__Usual newServer = argCount < 1 ? XSharp.__Usual._NIL : args[0];
			XSharp.__Usual auField = argCount < 2 ? XSharp.__Usual._NIL : args[1];
			XSharp.__Usual auOpen = argCount < 3 ? XSharp.__Usual._NIL : args[2];
			XSharp.__Usual auFormat = argCount < 4 ? XSharp.__Usual._NIL : args[3];

			bool bExistRecordGroups = false;
			bool bExistRecordGroupHeaders = false;
			bRecordGroupItem orgcRecordGroupItem = null;
			bool logopen = false;
			XSharp.__Usual fReturn;

			try
			{
				// The open bit is set only if it is not already set, and logopen remembers that
				// this call set it. A nested Use call during an outer one therefore leaves
				// clearing the bit to the outer call.
				if ((iProcessState & ProcessStateOpen) != ProcessStateOpen)
				{
					iProcessState = iProcessState | ProcessStateOpen;
					logopen = true;
				}

				// A pending cell edit must be closed before its columns are destroyed. If closing
				// fails, the old server stays bound, the open bit is restored and the call returns
				// false.
				if (InEdit())
				{
					if (!EditClose())
					{
						if (logopen)
						{
							iProcessState = iProcessState & ~ProcessStateOpen;
						}
						fReturn = false;
						return fReturn;
					}
				}

				bool lRedraw = false;
				XSharp.__Symbol symRedrawArea = default(XSharp.__Symbol);

				// The colour and font conditions and the record group are reset before the old
				// server is released, since they were set up for that server's data.
				if (oServer != null)
				{
					if (oColorCondition != null)
					{
						oColorCondition.Clear();
					}

					if (oFontCondition != null)
					{
						oFontCondition.Clear();
					}

					if (oRecordGroup != null)
					{
						oRecordGroup.Use();
					}

					// uServerAutoClose decides how the old server is released. A logical true
					// unregisters it and then sends Close. The symbol for only-when-last-client
					// passes true to UnregisterClient. Any other value only unregisters.
					if (XSharp.RT.Functions.IsLogic(uServerAutoClose) && (bool)uServerAutoClose)
					{
						XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "UnregisterClient", new XSharp.__Usual[] { new XSharp.__Usual((object)this), false });
						XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "Close", new XSharp.__Usual[0]);
					}
					else if (XSharp.RT.Functions.IsSymbol(uServerAutoClose) && XSharp.__Usual.__InexactEquals(uServerAutoClose, Symbols._onlywhenlastclient))
					{
						XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "UnregisterClient", new XSharp.__Usual[] { new XSharp.__Usual((object)this), true });
					}
					else
					{
						XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "UnregisterClient", new XSharp.__Usual[] { new XSharp.__Usual((object)this), false });
					}

					// symServerType is emptied so that it is detected again from the new server.
					// Every capability flag is cleared here and only set again after the new
					// server has been probed.
					oServer = null;
					symServerType = default(XSharp.__Symbol);

					iFlags = iFlags & ~(BrwMultiOrder | BrwParentChildren | BrwManagedServer | BrwMergeServer | BrwManagedFilter);
					iFlags = iFlags & ~(BrwPositionable | BrwSqlServer | BrwRecordExists | BrwAssignedServer);

					iSequenceOpen = 0;
					iSequenceSelectArea = 0;
				}

				// Each column object is destroyed before the column, open-column, variable-height
				// and row-height arrays are replaced. The whole area is marked for redraw because
				// the old layout is gone.
				if (iColumnCount > 0)
				{
					Clear(false);

					for (int index = 1; index <= iColumnCount; index++)
					{
						bBrowserColumn ctl = (bBrowserColumn)XSharp.__Usual.ToObject(aoColumn[index - 1]);
						if (ctl != null)
						{
							ctl.Destroy();
						}
					}

					aoColumn = new XSharp.__Array(new XSharp.__Usual[0]);
					iColumnCount = 0;
					aoColumnOpen = new XSharp.__Array(new XSharp.__Usual[0]);
					iColumnOpenCount = 0;
					aoColumnVariableHeight = new XSharp.__Array(new XSharp.__Usual[0]);
					iColumnVariableHeightCount = 0;
					aiRowHeight = new XSharp.__Array(new XSharp.__Usual[0]);
					iRowHeightCount = 0;

					lRedraw = true;
					symRedrawArea = Symbols._all;
				}

				if (!XSharp.RT.Functions.Empty(oRTFInterface))
				{
					oRTFInterface = XSharp.__Usual.ToObject(XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oRTFInterface), "Destroy", new XSharp.__Usual[0]));
				}

				// Record, row and column positions all return to 0 so that no record number from
				// the old server survives. With no new server, these zeros describe an empty view.
				auRecord = new XSharp.__Array(new XSharp.__Usual[0]);
				auFreeze = new XSharp.__Array(new XSharp.__Usual[0]);
				auData = new XSharp.__Array(new XSharp.__Usual[0]);
				aiSelect = new XSharp.__Array(new XSharp.__Usual[0]);
				iSelectCount = 0;
				oSelectBlockFrom = null;
				oSelectBlockTo = null;

				uFirstRow = 0;
				uLastRow = 0;
				uFirstRecNo = 0;
				uTopRecNo = 0;
				uTopRowNo = 0;
				uBottomRecNo = 0;
				uBottomRowNo = 0;

				uEoFRecNo = 0;
				uRecCount = 0;
				uRowCount = 0;

				iFirstColumn = 0;
				iFirstColumnOffset = 0;
				iLastColumn = 0;
				iCurrentColumn = 0;
				uCurrentRow = 0;
				uCurrentRecNo = 0;
				lFieldChanged = false;

				// The iInfoVisible values are set per branch. An empty argument sets 1. A server
				// that is not in use sets 2. A scope with no data or no records sets 3. Otherwise
				// it is 0.
				if (XSharp.RT.Functions.Empty(newServer))
				{
					iInfoVisible = 1;
					Recalculate();
					RowSelect();
					CellSelect();
				}
				else
				{
					oServer = XSharp.__Usual.ToObject(newServer);
					// Each flag is either set or cleared explicitly, so nothing carries over from
					// an earlier server. BrwManagedServer needs all three of RecordSave,
					// RecordRestore and RecordRelease. BrwMergeServer is set for any server that
					// is neither bDBServer nor bArrayServer.
					if (XSharp.RT.Functions.IsInstanceOf(oServer, (string)Symbols._bsqlcache))
					{
						iFlags = iFlags | BrwSqlServer;
						if (XSharp.RT.Functions.IsInstanceOf(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(oServer, "DataSource")), (string)Symbols._sqlselect))
						{
							iFlags = iFlags | BrwAssignedServer;
						}
					}
					else
					{
						iFlags = iFlags & ~BrwSqlServer;
						if (XSharp.RT.Functions.IsInstanceOf(oServer, (string)Symbols._sqlselect))
						{
							iFlags = iFlags | BrwAssignedServer;
						}
					}
					if (XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._children))
					{
						iFlags = iFlags | BrwParentChildren;
					}
					else
					{
						iFlags = iFlags & ~BrwParentChildren;
					}
					if (XSharp.RT.Functions.IsMethod(oServer, (string)Symbols._recordsave) && XSharp.RT.Functions.IsMethod(oServer, (string)Symbols._recordrestore) && XSharp.RT.Functions.IsMethod(oServer, (string)Symbols._recordrelease))
					{
						iFlags = iFlags | BrwManagedServer;
					}
					else
					{
						iFlags = iFlags & ~BrwManagedServer;
					}
					if (!XSharp.RT.Functions.IsInstanceOf(oServer, (string)Symbols._bdbserver) && !XSharp.RT.Functions.IsInstanceOf(oServer, (string)Symbols._barrayserver))
					{
						iFlags = iFlags | BrwMergeServer;
					}
					else
					{
						iFlags = iFlags & ~BrwMergeServer;
					}
					if (XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._filter))
					{
						iFlags = iFlags | BrwManagedFilter;
					}
					else
					{
						iFlags = iFlags & ~BrwManagedFilter;
					}
					if (XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._rowno) && XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._lastrow))
					{
						iFlags = iFlags | BrwPositionable;
					}
					else
					{
						iFlags = iFlags & ~BrwPositionable;
					}
					if (XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._recordfilter) && XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._recordfiltermode) && XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._recordfilterflags))
					{
						iFlags = iFlags | BrwRecordExists;
					}
					else
					{
						iFlags = iFlags & ~BrwRecordExists;
					}

					// The server type comes from the underlying data source. For bSQLCache that is
					// its DataSource. For a bVirtualServer with at least one source, it is the
					// Server of source 1. Otherwise it is the server itself. DBServer gives dbase,
					// while SQLSelect, ADOServer and ADORecordset give sql. Any other class leaves
					// the type empty.
					if (XSharp.RT.Functions.Empty(symServerType))
					{
						object dataSource;
						if (XSharp.RT.Functions.IsInstanceOf(oServer, (string)Symbols._bsqlcache))
						{
							dataSource = XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(oServer, "DataSource"));
						}
						else if (XSharp.RT.Functions.IsInstanceOf(oServer, (string)Symbols._bvirtualserver) && XSharp.RT.Functions.IVarGet(oServer, "DataSourceCount") > 0)
						{
							XSharp.__Usual firstSource = XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "DataSourceGet", new XSharp.__Usual[] { 1 });
							dataSource = XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(firstSource), "Server"));
						}
						else
						{
							dataSource = oServer;
						}

						if (XSharp.RT.Functions.IsInstanceOf(dataSource, (string)Symbols._dbserver))
						{
							symServerType = Symbols._dbase;
						}
						else if (XSharp.RT.Functions.IsInstanceOf(dataSource, (string)Symbols._sqlselect))
						{
							symServerType = Symbols._sql;
						}
						else if (XSharp.RT.Functions.IsInstanceOf(dataSource, (string)Symbols._adoserver))
						{
							symServerType = Symbols._sql;
						}
						else if (XSharp.RT.Functions.IsInstanceOf(dataSource, (string)Symbols._adorecordset))
						{
							symServerType = Symbols._sql;
						}
					}

					// Whether groups and group headers exist is captured before the record group
					// is rebound to the new server. Both answers are used later to locate the
					// current record.
					if (oRecordGroup != null)
					{
						bExistRecordGroups = ExistRecordGroups();
						bExistRecordGroupHeaders = ExistRecordGroupHeaders();

						oRecordGroup.Use(new XSharp.__Usual(oServer), false);
					}

					// For a server that is not in use, no records are read and no columns are
					// built, but it is still registered as a client at the end.
					if (!(bool)XSharp.RT.Functions.IVarGet(oServer, "Used"))
					{
						iInfoVisible = 2;
						RowSelect();
						CellSelect();
					}
					else
					{
						// The record position is saved inside a sequence so the skips, scope
						// calculation and group handling below can move the server freely.
						// RecordRestore and EndSequence return it before columns are built.
						BeginSequence();
						XSharp.__Array aSavedRecord = RecordSave();
						// BrwMultiOrder is set only when the server has IndexOrd and that method
						// returns an order above 0.
						if (XSharp.RT.Functions.IsMethod(oServer, (string)Symbols._indexord) && XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "IndexOrd", new XSharp.__Usual[0]) > 0)
						{
							iFlags = iFlags | BrwMultiOrder;
						}
						else
						{
							iFlags = iFlags & ~BrwMultiOrder;
						}
						if (symServerType == Symbols._dbase && (iFlags & BrwManagedFilter) != 0u)
						{
							uFilter = XSharp.RT.Functions.IVarGet(oServer, "Filter");
						}
						// uRecCount and uRowCount are read before InitRecordScope. After that
						// call, uTopRecNo, uBottomRecNo and uEoFRecNo are compared below.
						uRecCount = GetLastRec();
						uRowCount = GetRowCount();
						InitRecordScope(7u);

						// no data in base
						if (XSharp.__Usual.__InexactEquals(uTopRecNo, uBottomRecNo) && XSharp.__Usual.__InexactEquals(uBottomRecNo, uEoFRecNo))
						{
							iInfoVisible = 3;
						}
						// no records in base
						else if (XSharp.__Usual.__InexactEquals(uRecCount, 0))
						{
							iInfoVisible = 3;
						}
						else
						{
							iInfoVisible = 0;
						}

						// This is the height of the data area in rows before any column exists. It
						// is compared with the height after the columns are opened.
						int iMaxPhysicalRow = srcDataArea.bottom - srcDataArea.top + 1;

						// move only a little to guarantee an entered record is in record buffer
						if (XSharp.RT.Functions.Empty(symServerType) || symServerType == Symbols._dbase)
						{
							if (XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(oServer, "RecNo"), 0) || XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(oServer, "RecNo"), uEoFRecNo))
							{
								XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "Skip", new XSharp.__Usual[] { 1 });
							}
							else
							{
								XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "Skip", new XSharp.__Usual[] { 1 });
								XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "Skip", new XSharp.__Usual[] { -1 });
							}
						}

						XSharp.__Usual uRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
						// If no group item lists the current record, and the record is a real one
						// between 0 and EoF, the group is evaluated for it. If that item's parents
						// are closed, the walk climbs through bRecordGroupItem parents to the
						// first one whose level options have bit 2 set. That header is then
						// changed to state 5. The walk stops at the first parent that is not a
						// group item.
						if (bExistRecordGroups)
						{
							orgcRecordGroupItem = oRecordGroup.ItemList.ItemFromRecNo(uRecNo, 1u);
							if (XSharp.RT.Functions.Empty((object)orgcRecordGroupItem))
							{
								if (uRecNo > 0 && uRecNo < uEoFRecNo)
								{
									orgcRecordGroupItem = oRecordGroup.Eval(0xF0000000u);
									if (!XSharp.RT.Functions.Empty((object)orgcRecordGroupItem) && !XSharp.RT.Functions.Empty(orgcRecordGroupItem.Parent) &&
										!orgcRecordGroupItem.IsParentOpen(true))
									{
										bRecordGroupItem orgiCollapseHeader = null;
										bRecordGroupItem orgiParentHeader = orgcRecordGroupItem;
										while (XSharp.RT.Functions.IsInstanceOf(orgiParentHeader.Parent, (string)Symbols._brecordgroupitem))
										{
											orgiParentHeader = (bRecordGroupItem)orgiParentHeader.Parent;
											if ((orgiParentHeader.Level.Options & 2u) != 0u)
											{
												orgiCollapseHeader = orgiParentHeader;
												break;
											}
										}
										if (!XSharp.RT.Functions.Empty((object)orgiCollapseHeader))
										{
											RecordGroupItemChangeState(orgiCollapseHeader, 5u);
										}
									}
								}
							}
						}

						// The visible-row count is stored before the first visible record is
						// chosen. The bottom record of the scope takes mode 0 and every other
						// record takes mode 2.
						iRowVisible = GetCountOfVisibleRows(uRecNo);

						if (XSharp.__Usual.__InexactEquals(uRecNo, uBottomRecNo))
						{
							OptimizeFirstVisibleRecord(0u);
						}
						else
						{
							OptimizeFirstVisibleRecord(2u);
						}

						RecordRestore(aSavedRecord);
						EndSequence();

						// The column class comes from the ColumnClass property, with bDataColumn
						// as the default. If no class of that name exists, bDataColumn is used.
						XSharp.__Symbol symColumnClass = (XSharp.__Symbol)PropertyGet(Symbols._columnclass, Symbols._bdatacolumn);
						if (!XSharp.RT.Functions.IsClass((string)symColumnClass))
						{
							symColumnClass = Symbols._bdatacolumn;
						}
						// With an array in auField, each element is passed to the column
						// constructor as its field. Otherwise DBStruct is read and columns are
						// created by field position. For example, three fields give columns built
						// with 1, 2 and 3.
						if (XSharp.RT.Functions.IsArray(auField))
						{
							iColumnCount = (int)XSharp.RT.Functions.ALen((XSharp.__Array)XSharp.__Usual.ToObject(auField));
							aoColumn = XSharp.RT.Functions.ArrayCreate((uint)iColumnCount);
							for (int index = 1; index <= iColumnCount; index++)
							{
								aoColumn[index - 1] = new XSharp.__Usual(XSharp.RT.Functions.CreateInstance(new XSharp.__Usual[] { symColumnClass, new XSharp.__Usual((object)this), new XSharp.__Usual(oServer), ((XSharp.IIndexer)auField)[index - 1], Symbols._field }));
							}
						}
						else
						{
							auField = XSharp.RT.Functions.IVarGet(oServer, "DBStruct");
							iColumnCount = (int)XSharp.RT.Functions.ALen((XSharp.__Array)XSharp.__Usual.ToObject(auField));
							aoColumn = XSharp.RT.Functions.ArrayCreate((uint)iColumnCount);
							for (int index = 1; index <= iColumnCount; index++)
							{
								aoColumn[index - 1] = new XSharp.__Usual(XSharp.RT.Functions.CreateInstance(new XSharp.__Usual[] { symColumnClass, new XSharp.__Usual((object)this), new XSharp.__Usual(oServer), index, Symbols._field }));
							}
						}

						if (!XSharp.RT.Functions.Empty(auFormat) && iColumnCount > 0)
						{
							FormatColumns(auFormat);
						}

						// A NIL auOpen opens all created columns, and a non-empty array opens only
						// those listed. In every other case, when there are no columns, or when
						// OpenColumn returns false, CacheUpdate fills the buffer instead.
						if (iColumnCount == 0)
						{
							CacheUpdate();
						}
						else if (XSharp.__Usual.__InexactEquals(auOpen, XSharp.__Usual._NIL))
						{
							if (!(bool)OpenColumn(aoColumn, XSharp.__Usual._NIL, false))
							{
								CacheUpdate();
							}
						}
						else if (XSharp.RT.Functions.IsArray(auOpen) && !XSharp.RT.Functions.Empty(auOpen))
						{
							if (!(bool)OpenColumn(auOpen, XSharp.__Usual._NIL, false))
							{
								CacheUpdate();
							}
						}
						else
						{
							CacheUpdate();
						}

						// Opening columns can shrink the data area, for example from 20 to 18
						// rows, which can leave the current record below the last row. The loop
						// then sends line-down and end-scroll pairs, with lInScroll set around
						// each pair. It stops when the record becomes visible, when uFirstRecNo
						// stops changing, or when the group item is missing or closed.
						int iNewPhysicalRow = srcDataArea.bottom - srcDataArea.top + 1;
						if (iMaxPhysicalRow > iNewPhysicalRow)
						{
							XSharp.__Usual uPreviousFirstRecNo = 0;
							while (XSharp.__Usual.__InexactNotEquals(uPreviousFirstRecNo, uFirstRecNo))
							{
								if (IsRecordVisible(XSharp.RT.Functions.IVarGet(oServer, "RecNo"), false))
								{
									break;
								}
								if (bExistRecordGroups && (XSharp.RT.Functions.Empty((object)orgcRecordGroupItem) || !orgcRecordGroupItem.IsParentOpen(false)))
								{
									break;
								}
								uPreviousFirstRecNo = uFirstRecNo;
								lInScroll = true;
								VOWin32APILibrary.Functions.SendMessage(((VO.Control)this).Handle(), WmVScroll, VOWin32APILibrary.Functions.MAKEWPARAM(SbLineDown, (ushort)0), hScrollbarVertical);
								VOWin32APILibrary.Functions.SendMessage(((VO.Control)this).Handle(), WmVScroll, VOWin32APILibrary.Functions.MAKEWPARAM(SbEndScroll, (ushort)0), hScrollbarVertical);
								lInScroll = false;
							}
						}

						// The current row is looked up in auRecord: column 4 of a matching entry
						// holds its row. If the record is not found and group headers exist, a
						// second search passes the negated record number and the negated length of
						// auRecord. The entry found there also supplies orgiCurrentHeader from
						// column 6.
						orgiCurrentHeader = null;
						uCurrentRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
						if ((XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(oServer, "RecNo"), 0) || XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(oServer, "RecNo"), uEoFRecNo)) && (iFlags & BrwRgDisableCurrent) == 0u)
						{
							uCurrentRow = 0;
						}
						else
						{
							uCurrentRow = 0;
							int vismove = (int)GetVisiblePosFromRecNo(uCurrentRecNo);
							if (vismove > 0)
							{
								uCurrentRow = auRecord[vismove - 1, 4];
							}
							else if (bExistRecordGroupHeaders)
							{
								vismove = (int)GetVisiblePosFromRecNo(-uCurrentRecNo, -1, -(long)XSharp.RT.Functions.ALen(auRecord));
								if (vismove > 0)
								{
									uCurrentRow = auRecord[vismove - 1, 4];
									orgiCurrentHeader = (bRecordGroupItem)XSharp.__Usual.ToObject(auRecord[vismove - 1, 6]);
								}
							}
						}
						// The selection change is reported before the scroll values are
						// recomputed, so the thumbs reflect the new current row.
						SelectionChange(5u, iCurrentColumn, uCurrentRow, uCurrentRecNo);

						// calc thumb
						UpdateVerticalScrollValues(true, true);
						UpdateHorizontalScrollValues(true, true);

						// In cell mode the selector needs redrawing. A full redraw already
						// requested because columns were removed is kept, since symRedrawArea is
						// only filled when it is empty.
						if ((iFlags & BrwCell) != 0u)
						{
							lRedraw = true;
							if (XSharp.RT.Functions.Empty(symRedrawArea))
							{
								symRedrawArea = Symbols._selector;
							}
						}

						RowSelect(); // virtuellen Zeiger aktualisieren
						CellSelect();
					}

					XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(oServer), "RegisterClient", new XSharp.__Usual[] { new XSharp.__Usual((object)this) }); // eigene Datenbearbeitung starten
				}

				// A single redraw covers everything collected above: the whole area after columns
				// were removed, or the selector in cell mode.
				if (lRedraw)
				{
					Redraw(symRedrawArea);
				}

				// Only the call that set the open bit clears it.
				if (logopen)
				{
					iProcessState = iProcessState & ~ProcessStateOpen;
				}

				fReturn = true;
			}
			finally
			{
				// auField is written back into args[1], so a caller who passed a second argument
				// sees the field list actually used. For example, it receives the DBStruct array
				// when it passed a non-array. This also runs on the early false return.
				if (argCount >= 2)
				{
					args[1] = auField;
				}
			}

			return fReturn;
		}
	}
}
