/*
 * Keeps an ordered list of cell group items that belong to one owner item and answers position,
 * area and cell lookups over it, recursing into each item's own sub-list. When the BetaFind option
 * is set, Add places each item by binary search on its start cell through GetPosFromCell. Under
 * the same option, GetPos, Exist, GetFromArea and GetFromCell scan only the index window that
 * GetPosFromCell returns; without it they scan every position. Add and Put make the owner the
 * parent of inserted items and Delete clears it. Items added under BetaFind are also recorded in
 * aoAddList, which ExportItems writes out as comma separated text.
 */
using System;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace solreTor.bBrowser
{
	public partial class bCellGroupList : bItemList
	{
		/// <summary>
		/// Several option bits share the value 1u. Each group is tested only against its own
		/// options argument, so the same bit means different things in Options, GetPosFromCell,
		/// GetFromArea, GetFromCell and the selection methods.
		/// </summary>
		private const uint bCGLOpt_BetaFind = 1u;
		private const uint bCGIOpt_DataGroupItem = 32u;
		private const uint bCGIOpt_Selectable = 128u;
		private const uint bILOpt_Recursive = 1u;
		private const uint bCGLOpt_FromArea_Recursive = 1u;
		private const uint bCGLOpt_FromArea_Intersect = 2u;
		private const uint bCGLOpt_FromCell_FirstCell = 1u;
		private const uint bCGLOpt_FromCell_LastCell = 2u;
		private const uint bCGLOpt_FromCell_WithinArea = 4u;
		private const uint bCGLOpt_FromCell_Recursive = 8u;
		private const uint bCGLOpt_FromCell_SubItems = 16u;
		private const uint bCGLOpt_GetPosMatch = 1u;
		private const uint bCGLOpt_GetPosFirstCG = 2u;
		private const uint bCGLOpt_GetPosLastCG = 4u;
		private const uint bCGLOpt_GetPosExact = 8u;
		private const uint bCGLOpt_GetPosIncludeBnd = 16u;
		private const uint bCGLOpt_GetSelect_Recursive = 1u;
		private const uint bCGLOpt_GetSelect_Selectable = 2u;

		/// <summary>
		/// Add and Put make this item the parent of inserted items, and Add passes it to the start
		/// and end cell transform.
		/// </summary>
		protected bCellGroupItem oOwner;
		protected uint iOptions;
		protected __Array aoAddList; // array that is used to track added cell group items with the iOptions Flag bCGLOpt_BetaFind set in case the export items method is called

		/// <summary>
		/// Changing the BetaFind bit does not reorder existing items; later lookups then binary
		/// search or scan whatever order is present.
		/// </summary>
		public virtual uint Options
		{
			get { return iOptions; }
			set { iOptions = value; }
		}

		public virtual bCellGroupItem Owner
		{
			get { return oOwner; }
		}

		/// <summary>
		/// Returns false when the first argument is empty or the base insert fails. Under BetaFind
		/// the caller's iPosition is ignored and the position is computed from the item's start
		/// cell.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oCellGroupItem", "iPosition" })]
		public override __Usual Add(params __Usual[] args)
		{
			int iArgs = args != null ? args.Length : 0;
			__Usual oCellGroupItem = iArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual iPosition = iArgs >= 2 ? args[1] : __Usual._NIL;
			bool lRetVal = false;
			bCellGroupItem oItem;
			bCell oStartCell;
			uint iPosOptions;

			if (!RT.Empty(oCellGroupItem))
			{
				oItem = (bCellGroupItem)__Usual.ToObject(oCellGroupItem);
				if ((iOptions & bCGLOpt_BetaFind) != 0)
				{
					// The tracking array is recreated whenever the list is empty, so it holds only
					// items added since the list was last empty. Delete never removes entries from
					// it.
					if (iItemCount == 0)
					{
						aoAddList = new __Array(new __Usual[0]);
					}
					RT.AAdd(aoAddList, oCellGroupItem);

					// Data group items are placed with an exact last-position search on
					// GetStartCell(1u); other items use a non-exact search on GetStartCell(2u).
					if ((oItem.Options & bCGIOpt_DataGroupItem) != 0)
					{
						iPosOptions = bCGLOpt_GetPosLastCG | bCGLOpt_GetPosExact;
						oStartCell = oItem.GetStartCell(1u);
					}
					else
					{
						iPosOptions = bCGLOpt_GetPosLastCG;
						oStartCell = oItem.GetStartCell(2u);
					}
					// With LastCG, GetPosFromCell returns 1 on an empty list and Count + 1 when
					// the cell lies past the last item, which appends.
					lRetVal = (bool)base.Add(oCellGroupItem, GetPosFromCell(oStartCell, iPosOptions));
				}
				else
				{
					lRetVal = (bool)base.Add(oCellGroupItem, iPosition);
				}
				if (lRetVal)
				{
					// For non data group items, StartCell and EndCell are rewritten through
					// bcgiTransformPosition against the owner, using modes 5 and 6.
					if ((oItem.Options & bCGIOpt_DataGroupItem) == 0)
					{
						oItem.StartCell = welveDor.Functions.bcgiTransformPosition(5u, oItem.GetStartCell(1u), oOwner);
						oItem.EndCell = welveDor.Functions.bcgiTransformPosition(6u, oItem.GetEndCell(1u), oOwner);
					}
					// The parent is set only after the base insert succeeds.
					oItem.__SetParent(oOwner);
				}
			}

			return lRetVal;
		}

		/// <summary>
		/// Block size and options are copied before any item is added, so each Add places items the
		/// same way the source list did. The items are the same instances, not copies, and Add
		/// resets their parent to the clone's owner.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public override __Usual Clone(params __Usual[] args)
		{
			bCellGroupList oItemList;

			oItemList = (bCellGroupList)RT.CreateInstance(RT.ClassName(this));
			oItemList.BlockSize = iBlockSize;
			oItemList.Options = iOptions;
			for (int n = 1; n <= iItemCount; n++)
			{
				oItemList.Add(aoItem[n - 1]);
			}

			return oItemList;
		}

		/// <summary>
		/// Accepts a 1-based position or a bCellGroupItem instance. Out-of-range numbers, other
		/// types and items that are not found leave iPos at 0, so the method returns false.
		/// </summary>
		public override bool Delete(__Usual uItem)
		{
			bool lRetVal = false;
			bCellGroupItem oItem = null;
			int iPos = 0;

			if (RT.IsNumeric(uItem))
			{
				if (uItem > 0 && uItem <= Count)
				{
					iPos = (int)uItem;
					oItem = (bCellGroupItem)Get(iPos);
				}
			}
			else if (RT.IsInstanceOfUsual(uItem, "bCellGroupItem"))
			{
				oItem = (bCellGroupItem)__Usual.ToObject(uItem);
				iPos = GetPos(oItem);
			}
			if (iPos > 0)
			{
				lRetVal = base.Delete(iPos);
				if (lRetVal)
				{
					// The item's cells are read while its parent is still attached, and only then
					// is the parent cleared. Items without a parent are left as they are.
					if (oItem.Parent != null)
					{
						if ((oItem.Options & bCGIOpt_DataGroupItem) == 0)
						{
							oItem.StartCell = oItem.GetStartCell(1u);
							oItem.EndCell = oItem.GetEndCell(1u);
						}
						oItem.__SetParent(null);
					}
				}
			}

			return lRetVal;
		}

		/// <summary>
		/// Checks this list first. If the Recursive bit is set in the second argument, it then asks
		/// each item's sub-list with the same options, so the whole tree is searched, and it stops
		/// at the first hit.
		/// </summary>
		[ClipperCallingConvention(new string[] { "ocgiItem", "iOptions" })]
		public override __Usual Exist(params __Usual[] args)
		{
			int iArgs = args != null ? args.Length : 0;
			__Usual oCellGroupItem = iArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual iOptions = iArgs >= 2 ? args[1] : __Usual._NIL;
			bool lRetVal;
			bCellGroupItem oItem;
			bCell oCell;
			int iStart, iEnd;

			lRetVal = (bool)base.Exist(oCellGroupItem);
			if (!lRetVal)
			{
				// The local iOptions holds the caller's argument; this.iOptions holds the list's
				// own option bits.
				if (((uint)iOptions & bILOpt_Recursive) != 0)
				{
					if ((this.iOptions & bCGLOpt_BetaFind) != 0)
					{
						oCell = ((bCellGroupItem)__Usual.ToObject(oCellGroupItem)).GetStartCell(1u);
						// A FirstCG result of 0 is raised to 1 so the window starts at the first
						// item.
						iStart = Math.Max(1, GetPosFromCell(oCell, bCGLOpt_GetPosFirstCG | bCGLOpt_GetPosExact | bCGLOpt_GetPosIncludeBnd));
						// LastCG returns one past the last candidate, hence the minus one. For
						// example, with 8 items and a cell beyond item 8 it returns 9, and iEnd is
						// 8.
						iEnd = GetPosFromCell(oCell, bCGLOpt_GetPosLastCG | bCGLOpt_GetPosExact | bCGLOpt_GetPosIncludeBnd) - 1;
					}
					else
					{
						iStart = 1;
						iEnd = Count;
					}
					for (int n = iStart; n <= iEnd; n++)
					{
						oItem = (bCellGroupItem)Get(n);
						if (oItem.ItemList != null)
						{
							if ((bool)oItem.ItemList.Exist(oCellGroupItem, iOptions))
							{
								lRetVal = true;
								break;
							}
						}
					}
				}
			}

			return lRetVal;
		}

		/// <summary>
		/// Writes one header line, then one line per tracked item. Each item line holds the item's
		/// value, then RecNo, Row, RowPercentage, Column and ColumnPercentage of the start cell,
		/// then the same five fields of the end cell. Every line ends with CRLF. Returns false when
		/// FCreate returns a handle of -1, otherwise true.
		/// </summary>
		[ClipperCallingConvention(new string[] { "cFilename" })]
		public virtual __Usual ExportItems(params __Usual[] args)
		{
			int iArgs = args != null ? args.Length : 0;
			__Usual cFilename = iArgs >= 1 ? args[0] : __Usual._NIL;
			bCellGroupItem oCgi;
			bCell oStart, oEnd;
			string cLine = "", cBuffer = "";
			IntPtr dwFileHandle;
			// The maxima start at 0, so a list with no tracked items gets the header "0,0".
			int iEndRow = 0;
			int iEndCol = 0;

			cBuffer = "";

			uint i;
			uint icount = RT.ALen(aoAddList);

			for (i = 1; i <= icount; i++)
			{
				oCgi = (bCellGroupItem)__Usual.ToObject(aoAddList[(int)i - 1]);

				oStart = oCgi.GetStartCell(1u);
				oEnd = oCgi.GetEndCell(1u);

				if (oEnd.Row > iEndRow)
				{
					iEndRow = (int)oEnd.Row;
				}
				if (oEnd.Column > iEndCol)
				{
					iEndCol = oEnd.Column;
				}

				cLine = RT.AsString(oCgi.Value) + "," + RT.NTrim(oStart.RecNo) + "," + RT.NTrim(oStart.Row) + "," + RT.NTrim(oStart.RowPercentage) +
					"," + RT.NTrim(oStart.Column) + "," + RT.NTrim(oStart.ColumnPercentage) + "," + RT.NTrim(oEnd.RecNo) +
					"," + RT.NTrim(oEnd.Row) + "," + RT.NTrim(oEnd.RowPercentage) + "," + RT.NTrim(oEnd.Column) + "," +
					RT.NTrim(oEnd.ColumnPercentage);

				cBuffer = cBuffer + cLine + "\r\n";
			}

			// The header is prepended after the loop because the largest end row and end column
			// are known only then.
			cBuffer = RT.NTrim(iEndRow) + "," + RT.NTrim(iEndCol) + "\r\n" + cBuffer;
			dwFileHandle = Core.FCreate((string)cFilename, 0u);
			if (dwFileHandle == (IntPtr)(-1))
			{
				return false;
			}
			RT.FWriteText(dwFileHandle, cBuffer);
			Core.FClose(dwFileHandle);

			return true;
		}

		/// <summary>
		/// Mode 1 picks the item with the smallest start column value and mode 2 the largest end
		/// column value. Mode 3 picks the smallest start row value and mode 4 the largest end row
		/// value. Any other mode, or an empty list, returns null.
		/// </summary>
		[ClipperCallingConvention(new string[] { "iMode" })]
		public virtual __Usual Find(params __Usual[] args)
		{
			int iArgs = args != null ? args.Length : 0;
			__Usual iMode = iArgs >= 1 ? args[0] : __Usual._NIL;
			bCellGroupItem oItem, oFound = null;
			int iPos, iPosMax;
			double dCompare, dBest = 0;
			bCell oCell;

			if (__Usual.__InexactEquals(iMode, 1))
			{
				iPosMax = Count;
				for (iPos = 1; iPos <= iPosMax; iPos++)
				{
					oItem = (bCellGroupItem)Get(iPos);
					oCell = oItem.GetStartCell(1u);
					dCompare = oCell.GetColumnValue(1u);
					// iPos == 1 seeds dBest from the first item, so its initial 0 never wins. The
					// comparison is strict, so ties keep the earlier item.
					if (iPos == 1 || dCompare < dBest)
					{
						oFound = oItem;
						dBest = dCompare;
					}
				}
			}
			else if (__Usual.__InexactEquals(iMode, 2))
			{
				iPosMax = Count;
				for (iPos = 1; iPos <= iPosMax; iPos++)
				{
					oItem = (bCellGroupItem)Get(iPos);
					oCell = oItem.GetEndCell(1u);
					dCompare = oCell.GetColumnValue(2u);
					if (iPos == 1 || dCompare > dBest)
					{
						oFound = oItem;
						dBest = dCompare;
					}
				}
			}
			else if (__Usual.__InexactEquals(iMode, 3))
			{
				iPosMax = Count;
				for (iPos = 1; iPos <= iPosMax; iPos++)
				{
					oItem = (bCellGroupItem)Get(iPos);
					oCell = oItem.GetStartCell(1u);
					dCompare = oCell.GetRowValue(1u);
					if (iPos == 1 || dCompare < dBest)
					{
						oFound = oItem;
						dBest = dCompare;
					}
				}
			}
			else if (__Usual.__InexactEquals(iMode, 4))
			{
				iPosMax = Count;
				for (iPos = 1; iPos <= iPosMax; iPos++)
				{
					oItem = (bCellGroupItem)Get(iPos);
					oCell = oItem.GetEndCell(1u);
					dCompare = oCell.GetRowValue(2u);
					if (iPos == 1 || dCompare > dBest)
					{
						oFound = oItem;
						dBest = dCompare;
					}
				}
			}

			return oFound;
		}

		/// <summary>
		/// Returns the first item that overlaps the area on both axes. It skips ocgiIgnore and any
		/// item for which IsParentFrom(ocgiIgnore, 1u) is true. With the Recursive bit it descends
		/// into the found item's sub-list and keeps a deeper match if there is one.
		/// </summary>
		public virtual bCellGroupItem GetFromArea(bCell oStartCell, bCell oEndCell, uint iOptions, bCellGroupItem ocgiIgnore)
		{
			bCellGroupItem oItem, oFound = null;
			bCell oCell;
			int iStart, iEnd;
			double dStartColumn, dStartRow, dEndColumn, dEndRow, dColumn, dRow, dItemEndColumn, dItemEndRow;

			if (oStartCell != null && oEndCell != null)
			{
				// The area's start uses mode 1 values and its end uses mode 2 values, matching how
				// each item's own start and end are read below.
				dStartColumn = oStartCell.GetColumnValue(1u);
				dStartRow = oStartCell.GetRowValue(1u);
				dEndColumn = oEndCell.GetColumnValue(2u);
				dEndRow = oEndCell.GetRowValue(2u);
				if ((this.iOptions & bCGLOpt_BetaFind) != 0)
				{
					iStart = Math.Max(1, GetPosFromCell(oStartCell, bCGLOpt_GetPosFirstCG | bCGLOpt_GetPosExact | bCGLOpt_GetPosIncludeBnd));
					iEnd = GetPosFromCell(oEndCell, bCGLOpt_GetPosLastCG | bCGLOpt_GetPosExact | bCGLOpt_GetPosIncludeBnd) - 1;
				}
				else
				{
					iStart = 1;
					iEnd = Count;
				}
				for (int n = iStart; n <= iEnd; n++)
				{
					oItem = (bCellGroupItem)Get(n);
					if (ocgiIgnore == null || ((object)oItem != (object)ocgiIgnore && !oItem.IsParentFrom(ocgiIgnore, 1u)))
					{
						oCell = oItem.GetStartCell(1u);
						dColumn = oCell.GetColumnValue(1u);
						dRow = oCell.GetRowValue(1u);
						oCell = oItem.GetEndCell(1u);
						dItemEndColumn = oCell.GetColumnValue(2u);
						dItemEndRow = oCell.GetRowValue(2u);
						// Items are tested for a match only when the Intersect bit is set.
						if ((iOptions & bCGLOpt_FromArea_Intersect) != 0)
						{
							// An axis overlaps when the area's start falls inside the item, its
							// end falls inside, or it covers the item. For example, area columns
							// 2.0 to 4.0 against an item spanning 3.0 to 5.0 match through the
							// second test. An area of 1.0 to 3.0 only touches that item at its
							// edge and does not match.
							if ((dStartColumn >= dColumn && dStartColumn < dItemEndColumn) || (dEndColumn > dColumn && dEndColumn <= dItemEndColumn) || (dStartColumn <= dColumn && dEndColumn >= dItemEndColumn))
							{
								if ((dStartRow >= dRow && dStartRow < dItemEndRow) || (dEndRow > dRow && dEndRow <= dItemEndRow) || (dStartRow <= dRow && dEndRow >= dItemEndRow))
								{
									oFound = oItem;
									break;
								}
							}
						}
					}
				}
			}

			if (oFound != null)
			{
				if ((iOptions & bCGLOpt_FromArea_Recursive) != 0)
				{
					if (oFound.ItemList != null && oFound.ItemList.Count > 0)
					{
						oItem = oFound.ItemList.GetFromArea(oStartCell, oEndCell, iOptions, ocgiIgnore);
						if (oItem != null)
						{
							oFound = oItem;
						}
					}
				}
			}

			return oFound;
		}

		/// <summary>
		/// Three modes are tried in this order: FirstCell, LastCell and WithinArea; only the first
		/// bit that is set is used. Returns null for a null cell or when nothing matches.
		/// </summary>
		public virtual bCellGroupItem GetFromCell(bCell oCell, uint iOptions)
		{
			bCellGroupItem oItem, oSubFound, oFound = null;
			bCell oCellGrpItem;
			int iStart, iEnd;

			if (oCell != null)
			{
				if ((this.iOptions & bCGLOpt_BetaFind) != 0)
				{
					iStart = Math.Max(1, GetPosFromCell(oCell, bCGLOpt_GetPosFirstCG | bCGLOpt_GetPosExact | bCGLOpt_GetPosIncludeBnd));
					iEnd = GetPosFromCell(oCell, bCGLOpt_GetPosLastCG | bCGLOpt_GetPosExact | bCGLOpt_GetPosIncludeBnd) - 1;
				}
				else
				{
					iStart = 1;
					iEnd = Count;
				}
				for (int n = iStart; n <= iEnd; n++)
				{
					oItem = (bCellGroupItem)Get(n);
					if ((iOptions & bCGLOpt_FromCell_FirstCell) != 0)
					{
						// With SubItems, the sub-list of an item that contains the cell is
						// searched before the item itself, so a deeper match wins.
						if ((iOptions & bCGLOpt_FromCell_SubItems) > 0 && oItem.ItemList != null && oItem.IsCellInside(oCell, 1u) == 1u)
						{
							oSubFound = oItem.ItemList.GetFromCell(oCell, iOptions);
							if (oSubFound != null)
							{
								oFound = oSubFound;
								break;
							}
						}
						oCellGrpItem = oItem.GetStartCell(1u);
						// Matches when the column and row are equal and both percentages are at or
						// after the item's start percentages.
						if (oCell.Column == oCellGrpItem.Column && oCell.GetColumnPercentage(1u) >= oCellGrpItem.GetColumnPercentage(1u) && __Usual.__InexactEquals(oCell.Row, oCellGrpItem.Row) && oCell.GetRowPercentage(1u) >= oCellGrpItem.GetRowPercentage(1u))
						{
							oFound = oItem;
							break;
						}
					}
					else if ((iOptions & bCGLOpt_FromCell_LastCell) != 0)
					{
						if ((iOptions & bCGLOpt_FromCell_SubItems) > 0 && oItem.ItemList != null && oItem.IsCellInside(oCell, 1u) == 1u)
						{
							oSubFound = oItem.ItemList.GetFromCell(oCell, iOptions);
							if (oSubFound != null)
							{
								oFound = oSubFound;
								break;
							}
						}
						oCellGrpItem = oItem.GetEndCell(1u);
						// Matches when the column and row are equal and both percentages are at or
						// before the item's end percentages.
						if (oCell.Column == oCellGrpItem.Column && oCell.GetColumnPercentage(2u) <= oCellGrpItem.GetColumnPercentage(2u) && __Usual.__InexactEquals(oCell.Row, oCellGrpItem.Row) && oCell.GetRowPercentage(2u) <= oCellGrpItem.GetRowPercentage(2u))
						{
							oFound = oItem;
							break;
						}
					}
					else if ((iOptions & bCGLOpt_FromCell_WithinArea) != 0)
					{
						// The first item that contains the cell ends the loop. Its sub-list result
						// is preferred, and the item itself is returned if the sub-list finds
						// nothing.
						if (oItem.IsCellInside(oCell, 1u) == 1u)
						{
							if ((iOptions & bCGLOpt_FromCell_SubItems) > 0 && oItem.ItemList != null)
							{
								oFound = oItem.ItemList.GetFromCell(oCell, iOptions);
							}
							if (oFound == null)
							{
								oFound = oItem;
							}
							break;
						}
					}
				}
				if (oFound != null)
				{
					// Recursive descends once more from the found item and keeps its result only
					// if it is not null.
					if ((iOptions & bCGLOpt_FromCell_Recursive) != 0)
					{
						if (oFound.ItemList != null && oFound.ItemList.Count > 0)
						{
							oItem = oFound.ItemList.GetFromCell(oCell, iOptions);
							if (oItem != null)
							{
								oFound = oItem;
							}
						}
					}
				}
			}

			return oFound;
		}

		/// <summary>
		/// Returns the 1-based position of that exact item, or 0 when it is absent or the list is
		/// empty.
		/// </summary>
		public override int GetPos(object oCellGroupItem)
		{
			int iRetPos = 0;
			bCell oCell;
			int iStart, iEnd;

			if (oCellGroupItem != null && Count > 0)
			{
				if ((iOptions & bCGLOpt_BetaFind) != 0)
				{
					oCell = ((bCellGroupItem)oCellGroupItem).GetStartCell(1u);
					iStart = Math.Max(1, GetPosFromCell(oCell, bCGLOpt_GetPosFirstCG | bCGLOpt_GetPosExact | bCGLOpt_GetPosIncludeBnd));
					iEnd = GetPosFromCell(oCell, bCGLOpt_GetPosLastCG | bCGLOpt_GetPosExact | bCGLOpt_GetPosIncludeBnd) - 1;
				}
				else
				{
					iStart = 1;
					iEnd = Count;
				}
				for (int n = iStart; n <= iEnd; n++)
				{
					if (Get(n) == oCellGroupItem)
					{
						iRetPos = n;
						break;
					}
				}
			}

			return iRetPos;
		}

		/// <summary>
		/// Returns -1 unless BetaFind is set, because only then does Add keep items ordered by
		/// start cell. Each call splits CompareCell and IsCellInside results into a high word and a
		/// low word to steer the search.
		/// </summary>
		public virtual int GetPosFromCell(bCell oCell, uint iOptions)
		{
			int iRetPos = -1;
			bCellGroupItem oItem;
			uint iResult, iFlag_1, iFlag_2;
			uint iInsideFlags, iCompareFlags;
			int iPosMin, iPosMax, iPosMid;

			// first determine the first cellgroupitem within the cellgroublist
			// if cell is in range determine the matching cellgroupitem position with testing the mid position; if our cell is smaller it its in low range (new max) if bigger its in hide range (new min). repeat condition is when min measured to max is greater than one

			if ((this.iOptions & bCGLOpt_BetaFind) != 0)
			{
				// On an empty list, LastCG gives 1 so that Add can insert; every other mode gives
				// 0.
				if (Count == 0)
				{
					if ((iOptions & bCGLOpt_GetPosLastCG) != 0)
					{
						iRetPos = 1;
					}
					else
					{
						iRetPos = 0;
					}
				}
				else if ((iOptions & bCGLOpt_GetPosMatch) != 0)
				{
					if ((iOptions & bCGLOpt_GetPosIncludeBnd) != 0)
					{
						// The cell is copied before its percentages are zeroed, so the caller's
						// cell is not changed.
						oCell = new bCell(oCell);
						oCell.ColumnPercentage = 0;
						oCell.RowPercentage = 0;
					}
					if ((iOptions & bCGLOpt_GetPosExact) != 0)
					{
						// The Exact bit selects compare flags 5 instead of 9, and IncludeBnd adds
						// 16 to either.
						iCompareFlags = 5u;
					}
					else
					{
						iCompareFlags = 9u;
					}
					if ((iOptions & bCGLOpt_GetPosIncludeBnd) != 0)
					{
						iCompareFlags = iCompareFlags | 16u;
					}
					oItem = (bCellGroupItem)Get(1);
					iResult = oItem.CompareCell(oCell, iCompareFlags);
					iFlag_1 = Core.HiWord(iResult);
					iFlag_2 = Core.LoWord(iResult);
					// A result of exactly 1 at the first item returns 1. A high word of 4, or 1
					// with a low word of 4, at the first item returns 0, and so does a high word
					// of 2 (or 1 with low 2) at the last item.
					if (iResult == 1u)
					{
						iRetPos = 1;
					}
					else if (iFlag_1 == 4u || (iFlag_1 == 1u && iFlag_2 == 4u))
					{
						iRetPos = 0;
					}
					else
					{
						oItem = (bCellGroupItem)Get(Count);
						iResult = oItem.CompareCell(oCell, iCompareFlags);
						iFlag_1 = Core.HiWord(iResult);
						iFlag_2 = Core.LoWord(iResult);
						if (iFlag_1 == 2u || (iFlag_1 == 1u && iFlag_2 == 2u))
						{
							iRetPos = 0;
						}
						else
						{
							iPosMin = 1;
							iPosMax = Count;
							// The bounds close in until they are adjacent. For example, with Count
							// 5: min 1 and max 5 give mid 3; if item 3 reports high word 2, min
							// becomes 3, then mid 4 sets min or max, leaving a gap of 1.
							while ((iPosMax - iPosMin) > 1)
							{
								iPosMid = (iPosMin + iPosMax) / 2;
								oItem = (bCellGroupItem)Get(iPosMid);
								iResult = oItem.CompareCell(oCell, iCompareFlags);
								iFlag_1 = Core.HiWord(iResult);
								iFlag_2 = Core.LoWord(iResult);
								if (iFlag_1 == 2u || (iFlag_1 == 1u && iFlag_2 == 2u))
								{
									iPosMin = iPosMid;
								}
								else
								{
									iPosMax = iPosMid;
								}
							}
							// Only the item left at iPosMax is confirmed, and only a CompareCell
							// result of exactly 1 counts as a match; anything else returns 0.
							iRetPos = 0;
							if (iPosMax >= iPosMin)
							{
								oItem = (bCellGroupItem)Get(iPosMax);
								iResult = oItem.CompareCell(oCell, iCompareFlags);
								if (iResult == 1u)
								{
									iRetPos = iPosMax;
								}
							}
						}
					}
				}
				else if ((iOptions & bCGLOpt_GetPosFirstCG) != 0)
				{
					if ((iOptions & bCGLOpt_GetPosIncludeBnd) != 0)
					{
						oCell = new bCell(oCell);
						oCell.ColumnPercentage = 0;
						oCell.RowPercentage = 0;
					}
					if ((iOptions & bCGLOpt_GetPosExact) != 0)
					{
						iInsideFlags = 1u;
						iCompareFlags = 5u;
					}
					else
					{
						iInsideFlags = 2u;
						iCompareFlags = 9u;
					}
					if ((iOptions & bCGLOpt_GetPosIncludeBnd) != 0)
					{
						iInsideFlags = iInsideFlags | 4u;
						iCompareFlags = iCompareFlags | 16u;
					}
					oItem = (bCellGroupItem)Get(1);
					iResult = oItem.IsCellInside(oCell, iInsideFlags);
					iFlag_1 = Core.HiWord(iResult);
					iFlag_2 = Core.LoWord(iResult);
					// Returns 0 when the first item already contains the cell or reports high word
					// 4; callers raise that to 1 with Math.Max.
					if (iResult == 1u || iFlag_1 == 4u || (iFlag_1 == 1u && iFlag_2 == 4u))
					{
						iRetPos = 0;
					}
					else
					{
						oItem = (bCellGroupItem)Get(Count);
						iResult = oItem.IsCellInside(oCell, iInsideFlags);
						iFlag_1 = Core.HiWord(iResult);
						iFlag_2 = Core.LoWord(iResult);
						// Returns Count when the last item reports high word 2.
						if (iFlag_1 == 2u || (iFlag_1 == 1u && iFlag_2 == 2u))
						{
							iRetPos = Count;
						}
						else
						{
							iPosMin = 1;
							iPosMax = Count;
							while ((iPosMax - iPosMin) > 1)
							{
								iPosMid = (iPosMin + iPosMax) / 2;
								oItem = (bCellGroupItem)Get(iPosMid);
								iResult = oItem.IsCellInside(oCell, iInsideFlags);
								iFlag_1 = Core.HiWord(iResult);
								iFlag_2 = Core.LoWord(iResult);
								// A high word of 2 raises min. A high word of 1 is settled by
								// CompareCell. Any other value lowers max.
								if (iFlag_1 == 2u)
								{
									iPosMin = iPosMid;
								}
								else if (iFlag_1 == 1u)
								{
									iResult = oItem.CompareCell(oCell, iCompareFlags);
									iFlag_1 = Core.HiWord(iResult);
									iFlag_2 = Core.LoWord(iResult);
									if (iFlag_1 == 2u || (iFlag_1 == 1u && iFlag_2 == 2u))
									{
										iPosMin = iPosMid;
									}
									else
									{
										iPosMax = iPosMid;
									}
								}
								else
								{
									iPosMax = iPosMid;
								}
							}
							// iPosMin is the last position left on the low side of the cell.
							iRetPos = iPosMin;
						}
					}
				}
				else if ((iOptions & bCGLOpt_GetPosLastCG) != 0)
				{
					if ((iOptions & bCGLOpt_GetPosIncludeBnd) != 0)
					{
						oCell = new bCell(oCell);
						oCell.ColumnPercentage = 0;
						oCell.RowPercentage = 0;
					}
					if ((iOptions & bCGLOpt_GetPosExact) != 0)
					{
						iInsideFlags = 1u;
						iCompareFlags = 5u;
					}
					else
					{
						iInsideFlags = 2u;
						iCompareFlags = 9u;
					}
					if ((iOptions & bCGLOpt_GetPosIncludeBnd) != 0)
					{
						iInsideFlags = iInsideFlags | 4u;
						iCompareFlags = iCompareFlags | 16u;
					}
					oItem = (bCellGroupItem)Get(1);
					iResult = oItem.IsCellInside(oCell, iInsideFlags);
					iFlag_1 = Core.HiWord(iResult);
					iFlag_2 = Core.LoWord(iResult);
					// Returns 1 when the first item reports high word 4, or 1 with a low word of
					// 4.
					if (iFlag_1 == 4u || (iFlag_1 == 1u && iFlag_2 == 4u))
					{
						iRetPos = 1;
					}
					else
					{
						oItem = (bCellGroupItem)Get(Count);
						iResult = oItem.IsCellInside(oCell, iInsideFlags);
						iFlag_1 = Core.HiWord(iResult);
						iFlag_2 = Core.LoWord(iResult);
						// Returns Count + 1 when the last item contains the cell or reports high
						// word 2. This lets Add append and lets range callers subtract one to get
						// Count.
						if (iResult == 1u || iFlag_1 == 2u || (iFlag_1 == 1u && iFlag_2 == 2u))
						{
							iRetPos = Count + 1;
						}
						else
						{
							iPosMin = 1;
							iPosMax = Count;
							while ((iPosMax - iPosMin) > 1)
							{
								iPosMid = (iPosMin + iPosMax) / 2;
								oItem = (bCellGroupItem)Get(iPosMid);
								iResult = oItem.IsCellInside(oCell, iInsideFlags);
								iFlag_1 = Core.HiWord(iResult);
								iFlag_2 = Core.LoWord(iResult);
								// Items that contain the cell, or report high word 2, keep min
								// moving up. The returned max therefore lands after the last
								// containing item.
								if (iResult == 1u || iFlag_1 == 2u || (iFlag_1 == 1u && iFlag_2 == 2u))
								{
									iPosMin = iPosMid;
								}
								else if (iFlag_1 == 1u && iFlag_2 == 4u)
								{
									iResult = oItem.CompareCell(oCell, iCompareFlags);
									iFlag_1 = Core.HiWord(iResult);
									if (iFlag_1 == 2u)
									{
										iPosMin = iPosMid;
									}
									else
									{
										iPosMax = iPosMid;
									}
								}
								else
								{
									iPosMax = iPosMid;
								}
							}
							// iPosMax is one past the last candidate, so callers subtract one.
							iRetPos = iPosMax;
						}
					}
				}
			}

			return iRetPos;
		}

		/// <summary>
		/// Non-numeric options default to both Selectable and Recursive, and a nil array is
		/// replaced with a new empty one. Selected items are appended in list order, each followed
		/// by its sub-list's selected items.
		/// </summary>
		[ClipperCallingConvention(new string[] { "iOptions", "aocgiItem" })]
		public virtual __Usual GetSelectedItems(params __Usual[] args)
		{
			int iArgs = args != null ? args.Length : 0;
			__Usual iOptions = iArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual aocgiItem = iArgs >= 2 ? args[1] : __Usual._NIL;
			bCellGroupItem oItem;
			int i;

			if (!RT.IsNumeric(iOptions))
			{
				iOptions = bCGLOpt_GetSelect_Selectable | bCGLOpt_GetSelect_Recursive;
			}
			if (RT.IsNil(aocgiItem))
			{
				aocgiItem = new __Array(new __Usual[0]);
			}
			for (i = 1; i <= Count; i++)
			{
				oItem = (bCellGroupItem)Get(i);
				if (oItem != null)
				{
					// When the Selectable bit is set, only items whose own Options carry
					// bCGIOpt_Selectable are considered.
					if (((uint)iOptions & bCGLOpt_GetSelect_Selectable) == 0 || (oItem.Options & bCGIOpt_Selectable) != 0)
					{
						if (oItem.Selected)
						{
							RT.AAdd((__Array)__Usual.ToObject(aocgiItem), oItem);
						}
					}
					if (((uint)iOptions & bCGLOpt_GetSelect_Recursive) != 0)
					{
						if (oItem.ItemList != null)
						{
							// The same array is passed down and returned, so results from every
							// depth accumulate in one array.
							aocgiItem = oItem.ItemList.GetSelectedItems(iOptions, aocgiItem);
						}
					}
				}
			}

			return aocgiItem;
		}

		/// <summary>
		/// The old item's parent is cleared only if that parent was this list's owner. The new item
		/// always gets the owner as parent when the base Put succeeds.
		/// </summary>
		public override bool Put(int iItem, object oCellGroupItem)
		{
			bCellGroupItem oOldCgi;
			bool lRetVal;

			oOldCgi = (bCellGroupItem)Get(iItem);
			lRetVal = base.Put(iItem, oCellGroupItem);
			if (lRetVal)
			{
				if (oOldCgi != null && (object)oOldCgi.Parent == (object)oOwner)
				{
					oOldCgi.__SetParent(null);
				}
				((bCellGroupItem)oCellGroupItem).__SetParent(oOwner);
			}

			return lRetVal;
		}

		/// <summary>
		/// Uses the same default options and Selectable filter as GetSelectedItems, and applies
		/// lSelect to every depth when Recursive is set. It returns true whatever it changed.
		/// </summary>
		[ClipperCallingConvention(new string[] { "lSelect", "iOptions" })]
		public virtual __Usual SetSelectState(params __Usual[] args)
		{
			int iArgs = args != null ? args.Length : 0;
			__Usual lSelect = iArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual iOptions = iArgs >= 2 ? args[1] : __Usual._NIL;
			bCellGroupItem oItem;
			int i;

			if (!RT.IsNumeric(iOptions))
			{
				iOptions = bCGLOpt_GetSelect_Selectable | bCGLOpt_GetSelect_Recursive;
			}
			for (i = 1; i <= Count; i++)
			{
				oItem = (bCellGroupItem)Get(i);
				if (oItem != null)
				{
					if (((uint)iOptions & bCGLOpt_GetSelect_Selectable) == 0 || (oItem.Options & bCGIOpt_Selectable) != 0)
					{
						oItem.Selected = (bool)lSelect;
					}
					if (((uint)iOptions & bCGLOpt_GetSelect_Recursive) != 0)
					{
						if (oItem.ItemList != null)
						{
							oItem.ItemList.SetSelectState(lSelect, iOptions);
						}
					}
				}
			}

			return true;
		}
	}
}
