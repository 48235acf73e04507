/*
 * Models one rectangular item of a cell group: a start and end bCell, an optional value, a view
 * style, option bits, named properties and a child bCellGroupList, linked upward to a parent item.
 * Positions are read through GetStartCell and GetEndCell and written through SetPosition. Each of
 * these may convert the cell against the parent with welveDor.Functions.bcgiTransformPosition,
 * depending on the item's own option bit 32 and the caller's bits 1 and 2. CompareCell and
 * IsCellInside use the getters to locate a cell relative to the item, and Move computes a shifted
 * start and end from the current span and hands them to SetPosition. The parent link is set only
 * through __SetParent, and property storage is created on the first PropertyPut.
 */
using XSharp;

namespace solreTor.bBrowser
{
	public class bCellGroupItem : XSharp.VObject
	{
		/// <summary>Last cell reference of item.</summary>
		protected bCell oEndCell;
		/// <summary>Current selection state of cell.</summary>
		protected bool lSelected;
		/// <summary>Cell group which contains this item.</summary>
		protected bCellGroupItem oParent;
		/// <summary>First cell reference of item.</summary>
		protected bCell oStartCell;
		/// <summary>Properties.</summary>
		protected bNameArray onaProperty;
		/// <summary>Options for this item.</summary>
		protected uint iOptions;
		/// <summary>Content of cell.</summary>
		protected __Usual uValue = __Usual._NIL;
		/// <summary>View style of whole item.</summary>
		protected bCellGroupItemStyle oViewStyle;
		/// <summary>Child items of this item.</summary>
		protected bCellGroupList oItemList;

		/// <summary>
		/// This Property returns the current EndCell.
		/// </summary>
		/// <returns>
		/// A value of type 'oEndCell'  depending on the content. 
		/// </returns>
		public virtual bCell EndCell { get { return oEndCell; } set { oEndCell = value; } }

		public virtual bCellGroupList ItemList { get { return oItemList; } }

		/// <summary>
		/// This Property returns the current Options.
		/// </summary>
		/// <returns>
		/// A value of type 'iOptions'  depending on the content. 
		/// </returns>
		public virtual uint Options { get { return iOptions; } set { iOptions = value; } }
		/// <summary>
		/// This Property returns the current Parent.
		/// </summary>
		/// <returns>
		/// A value of type 'oParent'  depending on the content. 
		/// </returns>
		public virtual bCellGroupItem Parent { get { return oParent; } }
		/// <summary>
		/// This Property returns or sets the current Selected.
		/// </summary>
		/// <returns>
		/// A value of type 'lSelected' depending on the content.
		/// </returns>
		public virtual bool Selected { get { return lSelected; } set { lSelected = value; } }
		/// <summary>
		/// This Property returns the current StartCell.
		/// </summary>
		/// <returns>
		/// A value of type 'oStartCell'  depending on the content. 
		/// </returns>
		public virtual bCell StartCell { get { return oStartCell; } set { oStartCell = value; } }
		/// <summary>
		/// This Property returns or sets the current Value.
		/// </summary>
		/// <returns>
		/// A value of type 'uValue' depending on the content.
		/// </returns>
		public virtual __Usual Value { get { return uValue; } set { uValue = value; } }
		/// <summary>
		/// This Property returns or sets the current ViewStyle.
		/// </summary>
		/// <returns>
		/// A value of type 'oViewStyle' depending on the content.
		/// </returns>
		public virtual bCellGroupItemStyle ViewStyle { get { return oViewStyle; } set { oViewStyle = value; } }

		/// <summary>
		/// Create of bCellGroupItem.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oStartCell", "oEndCell", "oViewStyle", "uValue", "iOptions" })]
		public bCellGroupItem(params __Usual[] args)
		{
			// Arguments are positional in the order of the attribute's name list, and any missing
			// trailing argument is treated as NIL.
			int iCount = (args == null) ? 0 : args.Length;
			__Usual uStartCell = (iCount >= 1) ? args[0] : __Usual._NIL;
			__Usual uEndCell = (iCount >= 2) ? args[1] : __Usual._NIL;
			__Usual uViewStyle = (iCount >= 3) ? args[2] : __Usual._NIL;
			__Usual uValue = (iCount >= 4) ? args[3] : __Usual._NIL;
			__Usual uOptions = (iCount >= 5) ? args[4] : __Usual._NIL;

			if (XSharp.RT.Functions.IsNil(uValue))
				this.uValue = __Usual._NIL;
			else
				this.uValue = uValue;

			// The child list receives this item when it is built, and it is built for every item,
			// so ItemList is not null after this constructor.
			this.oItemList = new bCellGroupList(new __Usual((object)this));
			// The cells are cast and stored as given, unlike SetPosition, which stores new bCell
			// instances. A value holding an object of another type makes the cast throw.
			this.oStartCell = (bCell)__Usual.ToObject(uStartCell);
			this.oEndCell   = (bCell)__Usual.ToObject(uEndCell);

			// An empty style argument leaves oViewStyle null.
			if (!XSharp.RT.Functions.Empty(uViewStyle))
				this.oViewStyle = (bCellGroupItemStyle)__Usual.ToObject(uViewStyle);

			// A non-numeric argument, NIL included, falls back to 16. That value leaves bit 32
			// clear, so the getters convert when asked with bit 1 and SetPosition converts when
			// given bit 1.
			if (XSharp.RT.Functions.IsNumeric(uOptions))
				this.iOptions = (uint)uOptions;
			else
				this.iOptions = 16u;
		}

		/// <summary>
		/// Always returns true and only stores the link; it does not add this item to the parent's
		/// ItemList.
		/// </summary>
		public virtual bool __SetParent(bCellGroupItem oParent)
		{
			this.oParent = oParent;
			return true;
		}

		/// <summary>
		/// Compares oCell with the start (bit 1) or the end (bit 2) through bCell.Compare with mode
		/// 1 or 2. Bit 1 wins when both are set, and with neither the result is 0. Bits 4 and 8
		/// pick getter option 1 or 2, otherwise 0, and bit 16 ignores the percentage parts of both
		/// cells.
		/// </summary>
		public virtual uint CompareCell(bCell oCell, uint iOptions)
		{
			uint iResult;
			bCell oCellGroupCell;
			if ((iOptions & 1u) != 0)
			{
				if ((iOptions & 4u) != 0)
					oCellGroupCell = this.GetStartCell(1u);
				else if ((iOptions & 8u) != 0)
					oCellGroupCell = this.GetStartCell(2u);
				else
					oCellGroupCell = this.GetStartCell(0u);

				if ((iOptions & 16u) != 0)
				{
					// The group cell comes from GetStartCell rather than the oStartCell field, so
					// zeroing it leaves the stored start alone. The argument is replaced by a new
					// bCell before zeroing, so the caller's object is not changed.
					oCellGroupCell.ColumnPercentage = 0.0;
					oCellGroupCell.RowPercentage = 0.0;
					if ((oCell.ColumnPercentage != 0) ||
						(oCell.RowPercentage != 0))
					{
						oCell = new bCell(new __Usual((object)oCell));
						oCell.ColumnPercentage = 0.0;
						oCell.RowPercentage = 0.0;
					}
				}
				iResult = oCellGroupCell.Compare(oCell, 1u);
			}
			else if ((iOptions & 2u) != 0)
			{
				if ((iOptions & 4u) != 0)
					oCellGroupCell = this.GetEndCell(1u);
				else if ((iOptions & 8u) != 0)
					oCellGroupCell = this.GetEndCell(2u);
				else
					oCellGroupCell = this.GetEndCell(0u);

				if ((iOptions & 16u) != 0)
				{
					// Same handling as the start branch, applied to the end cell.
					oCellGroupCell.ColumnPercentage = 0.0;
					oCellGroupCell.RowPercentage = 0.0;
					if ((oCell.ColumnPercentage != 0) ||
						(oCell.RowPercentage != 0))
					{
						oCell = new bCell(new __Usual((object)oCell));
						oCell.ColumnPercentage = 0.0;
						oCell.RowPercentage = 0.0;
					}
				}
				iResult = oCellGroupCell.Compare(oCell, 2u);
			}
			else
			{
				iResult = 0;
			}

			return (iResult);
		}

		/// <summary>
		/// Builds a new bCell from the stored end, so callers may change the result without
		/// touching oEndCell. Bit 1 with the item's bit 32 clear converts with code 9, and bit 2
		/// with bit 32 set converts with code 5. With no parent, or any other combination, the new
		/// cell is returned unconverted. For example, options 3 on an item with options 16 take the
		/// code 9 branch.
		/// </summary>
		public virtual bCell GetEndCell(uint iOptions)
		{
			bCell oCell = new bCell(new __Usual((object)this.oEndCell));

			if (((iOptions & 1u) > 0) && ((this.iOptions & 32u) == 0))
			{
				if (this.oParent != null)
					oCell = welveDor.Functions.bcgiTransformPosition(9u, oCell, this.oParent);
			}
			else if (((iOptions & 2u) > 0) && ((this.iOptions & 32u) != 0))
			{
				if (this.oParent != null)
					oCell = welveDor.Functions.bcgiTransformPosition(5u, oCell, this.oParent);
			}

			return (oCell);
		}

		/// <summary>
		/// Same selection as GetEndCell, applied to the start cell. Where these getters use code 9,
		/// SetPosition uses codes 5 and 6, and where they use 5, it uses 9 and 10.
		/// </summary>
		public virtual bCell GetStartCell(uint iOptions)
		{
			bCell oCell = new bCell(new __Usual((object)this.oStartCell));

			if (((iOptions & 1u) > 0) && ((this.iOptions & 32u) == 0))
			{
				if (this.oParent != null)
					oCell = welveDor.Functions.bcgiTransformPosition(9u, oCell, this.oParent);
			}
			else if (((iOptions & 2u) > 0) && ((this.iOptions & 32u) != 0))
			{
				if (this.oParent != null)
					oCell = welveDor.Functions.bcgiTransformPosition(5u, oCell, this.oParent);
			}

			return (oCell);
		}

		/// <summary>
		/// Classifies oCell against the item's bounds on each axis. The result is 4 when the cell's
		/// value with argument 2 is at or before the start's value with argument 1, and 2 when the
		/// cell's value with argument 1 is at or after the end's value with argument 2. Otherwise
		/// it is 1.
		/// </summary>
		public virtual uint IsCellInside(bCell oCell, uint iOptions)
		{
			uint iResult;
			ushort wCellColumn, wCellRow;
			bCell oCellGroupStart, oCellGroupEnd;

			if ((iOptions & 2u) != 0)
			{
				oCellGroupStart = this.GetStartCell(2u);
				oCellGroupEnd = this.GetEndCell(2u);
			}
			else
			{
				oCellGroupStart = this.GetStartCell(1u);
				oCellGroupEnd = this.GetEndCell(1u);
			}

			// Bit 4 drops the percentage parts, using a new bCell for the argument so the caller's
			// cell keeps its percentages.
			if ((iOptions & 4u) != 0)
			{
				oCellGroupStart.RowPercentage = 0.0;
				oCellGroupStart.ColumnPercentage = 0.0;
				oCellGroupEnd.RowPercentage = 0.0;
				oCellGroupEnd.ColumnPercentage = 0.0;
				if ((oCell.ColumnPercentage != 0) ||
					(oCell.RowPercentage != 0))
				{
					oCell = new bCell(new __Usual((object)oCell));
					oCell.RowPercentage = 0.0;
					oCell.ColumnPercentage = 0.0;
				}
			}

			// Equality counts as outside, so a cell that only touches the start edge gets 4.
			if (oCell.GetColumnValue(2u) <= oCellGroupStart.GetColumnValue(1u))
			{
				wCellColumn = 4;
			}
			else
			{
				if (oCell.GetColumnValue(1u) >= oCellGroupEnd.GetColumnValue(2u))
					wCellColumn = 2;
				else
					wCellColumn = 1;
			}

			if (oCell.GetRowValue(2u) <= oCellGroupStart.GetRowValue(1u))
			{
				wCellRow = 4;
			}
			else
			{
				if (oCell.GetRowValue(1u) >= oCellGroupEnd.GetRowValue(2u))
					wCellRow = 2;
				else
					wCellRow = 1;
			}

			// A cell fully inside returns 1 rather than MAKEWPARAM(1, 1). Otherwise the column
			// code is the low word and the row code the high word, so column 4 and row 1 give 4 +
			// 1 * 65536 = 65540.
			if ((wCellColumn == 1) && (wCellRow == 1))
				iResult = 1;
			else
				iResult = VOWin32APILibrary.Functions.MAKEWPARAM(wCellColumn, wCellRow);

			return (iResult);
		}

		/// <summary>
		/// True for the same item. Otherwise it asks ocgiItem's child list whether it holds this
		/// item, passing 1 to Exist when bit 1 is set and 0 otherwise. A null ocgiItem gives false.
		/// </summary>
		public virtual bool IsChildFrom(bCellGroupItem ocgiItem, uint iOptions)
		{
			bool lFound = false;

			if (ocgiItem != null)
			{
				if (this == ocgiItem)
				{
					lFound = true;
				}
				else if (ocgiItem.ItemList != null)
				{
					uint dwOptions;

					if ((iOptions & 1u) == 0)
						dwOptions = 0u;
					else
						dwOptions = 1u;

					lFound = ocgiItem.ItemList.Exist(new __Usual((object)this), (__Usual)dwOptions);
				}
			}

			return (lFound);
		}

		/// <summary>
		/// Mirror of IsChildFrom that searches this item's own list for ocgiItem. It has no
		/// identity shortcut, so passing this item itself is decided by Exist alone.
		/// </summary>
		public virtual bool IsParentFrom(bCellGroupItem ocgiItem, uint iOptions)
		{
			bool lFound = false;

			if ((this.ItemList != null) && (ocgiItem != null))
			{
				uint dwOptions;

				if ((iOptions & 1u) == 0)
					dwOptions = 0u;
				else
					dwOptions = 1u;

				lFound = this.ItemList.Exist(new __Usual((object)ocgiItem), (__Usual)dwOptions);
			}

			return (lFound);
		}

		/// <summary>
		/// Moves the item so its start becomes oCell while keeping the span between start and end,
		/// then stores both through SetPosition. A percentage of -999 acts as a marker: the start
		/// reads it as 0 and the end as 99. When both the source and the end carried it on an axis,
		/// the new end keeps -999 there.
		/// </summary>
		public virtual bool Move(bCell oCell, uint iOptions)
		{
			bCell oCellStart, oCellSource, oCellTarget;
			bool lSourceColumn = false, lSourceRow = false, lTargetColumn = false, lTargetRow = false;
			int wRow;
			double dPercentage;

			oCellStart = this.GetStartCell(1u);
			if (oCellStart.ColumnPercentage == -999.0)
				oCellStart.ColumnPercentage = 0.0;
			if (oCellStart.RowPercentage == -999.0)
				oCellStart.RowPercentage = 0.0;

			oCellTarget = this.GetEndCell(1u);
			if (oCellTarget.ColumnPercentage == -999.0)
			{
				oCellTarget.ColumnPercentage = 99.0;
				lTargetColumn = true;
			}
			if (oCellTarget.RowPercentage == -999.0)
			{
				oCellTarget.RowPercentage = 99.0;
				lTargetRow = true;
			}

			// With bit 2 and a parent, oCell is converted with code 25. Its markers are read from
			// oCell itself, and the converted percentages are used as returned.
			if (((iOptions & 2u) > 0) && (this.oParent != null))
			{
				oCellSource = welveDor.Functions.bcgiTransformPosition(25u, oCell, this.Parent);
				if (oCell.ColumnPercentage == -999.0)
					lSourceColumn = true;
				if (oCell.RowPercentage == -999.0)
					lSourceRow = true;
			}
			else
			{
				// The argument is rebuilt, so replacing its markers with 0 does not alter the
				// caller's cell.
				oCellSource = new bCell(new __Usual((object)oCell));
				if (oCellSource.ColumnPercentage == -999.0)
				{
					oCellSource.ColumnPercentage = 0.0;
					lSourceColumn = true;
				}
				if (oCellSource.RowPercentage == -999.0)
				{
					oCellSource.RowPercentage = 0.0;
					lSourceRow = true;
				}
			}

			// The span is whole columns plus a percentage, and a non-positive percentage borrows
			// one column. For start 3/60 and end 5/20 this gives 2 and -40, which become 1 and 60.
			// A source of 10/50 then gives column 11 at 110, which carries to column 12 at 10.
			// Equal percentages give one column fewer at 100, and 100 does not carry.
			wRow = (oCellTarget.Column - oCellStart.Column);
			dPercentage = oCellTarget.ColumnPercentage - oCellStart.ColumnPercentage;
			if (dPercentage <= 0.0)
			{
				wRow--;
				dPercentage = 100.0 - System.Math.Abs(dPercentage);
			}

			oCellTarget.Column = (oCellSource.Column + wRow);

			dPercentage = oCellSource.ColumnPercentage + dPercentage;

			if (lSourceColumn && lTargetColumn)
			{
				oCellTarget.ColumnPercentage = -999.0;
			}
			else if (dPercentage > 100.0)
			{
				oCellTarget.Column += 1;
				oCellTarget.ColumnPercentage = dPercentage - 100.0;
			}
			else
			{
				oCellTarget.ColumnPercentage = dPercentage;
			}

			// Rows use the same arithmetic, and RecNo moves by the same offset and carry as Row.
			wRow = (int)(oCellTarget.Row - oCellStart.Row);
			dPercentage = oCellTarget.RowPercentage - oCellStart.RowPercentage;
			if (dPercentage <= 0.0)
			{
				wRow--;
				dPercentage = 100.0 - System.Math.Abs(dPercentage);
			}

			oCellTarget.Row = (oCellSource.Row + (__Usual)wRow);
			oCellTarget.RecNo = (oCellSource.RecNo + (__Usual)wRow);

			dPercentage = oCellSource.RowPercentage + dPercentage;

			if (lSourceRow && lTargetRow)
			{
				oCellTarget.RowPercentage = -999.0;
			}
			else if (dPercentage > 100.0)
			{
				oCellTarget.Row = oCellTarget.Row + (__Usual)1;
				oCellTarget.RecNo = oCellTarget.RecNo + (__Usual)1;
				oCellTarget.RowPercentage = dPercentage - 100.0;
			}
			else
			{
				oCellTarget.RowPercentage = dPercentage;
			}

			// The markers are put back on the source before it is stored as the new start.
			if (lSourceColumn)
				oCellSource.ColumnPercentage = -999.0;

			if (lSourceRow)
				oCellSource.RowPercentage = -999.0;

			// With the item's bit 32 clear and a parent present, option 1 makes SetPosition pass
			// both cells through codes 5 and 6 before storing them.
			return (this.SetPosition(oCellSource, oCellTarget, 1u));
		}

		/// <summary>
		/// Returns false while no property has been put, since only PropertyPut creates the name
		/// array.
		/// </summary>
		public virtual bool PropertyDelete(__Symbol symProperty)
		{
			bool lDelete = false;

			if (this.onaProperty != null)
				lDelete = this.onaProperty.Delete((__Usual)symProperty);

			return (lDelete);
		}

		public virtual bool PropertyExist(__Symbol symProperty)
		{
			bool lExist = false;

			if (this.onaProperty != null)
				lExist = this.onaProperty.Exist((__Usual)symProperty);

			return (lExist);
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "symProperty", "uDefault" })]
		public virtual __Usual PropertyGet(params __Usual[] args)
		{
			// A stored NIL and a missing property look the same, and both yield uDefault when one
			// is given.
			int iCount = (args == null) ? 0 : args.Length;
			__Usual symProperty = (iCount >= 1) ? args[0] : __Usual._NIL;
			__Usual uDefault = (iCount >= 2) ? args[1] : __Usual._NIL;
			__Usual uResult = __Usual._NIL;

			if (this.onaProperty != null)
				uResult = this.onaProperty.Get(symProperty);

			if (XSharp.RT.Functions.IsNil(uResult) && (!XSharp.RT.Functions.IsNil(uDefault)))
				uResult = uDefault;

			return (uResult);
		}

		public virtual bool PropertyPut(__Symbol symProperty, __Usual uProperty)
		{
			bool lPut;

			// The name array is created on first use, and the result of its Put is returned
			// unchanged.
			if (this.onaProperty == null)
				this.onaProperty = new bNameArray();

			lPut = this.onaProperty.Put(symProperty, uProperty);

			return (lPut);
		}

		/// <summary>
		/// This method set the postition of a cellgroup item, depending of the given options.
		/// </summary>
		public virtual bool SetPosition(bCell oStartCell, bCell oEndCell, uint iOptions)
		{
			bool lSetPosition = true;

			// When the item's bit 32 is clear, caller bit 1 converts start and end with codes 5
			// and 6. When it is set, caller bit 2 converts them with 9 and 10. Without a parent,
			// the cells are stored as given.
			if ((this.iOptions & 32u) == 0)
			{
				if ((iOptions & 1u) != 0)
				{
					if (this.oParent != null)
					{
						oStartCell = welveDor.Functions.bcgiTransformPosition(5u, oStartCell, this.oParent);
						oEndCell   = welveDor.Functions.bcgiTransformPosition(6u, oEndCell, this.oParent);
					}
				}
			}
			else
			{
				if ((iOptions & 2u) != 0)
				{
					if (this.oParent != null)
					{
						oStartCell = welveDor.Functions.bcgiTransformPosition(9u, oStartCell, this.oParent);
						oEndCell   = welveDor.Functions.bcgiTransformPosition(10u, oEndCell, this.oParent);
					}
				}
			}

			// New bCell instances are stored rather than the arguments, so this item does not keep
			// references to the objects the caller passed.
			this.oStartCell = new bCell(new __Usual((object)oStartCell));
			this.oEndCell = new bCell(new __Usual((object)oEndCell));

			return (lSetPosition);
		}
	}
}
