using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static VOWin32APILibrary.Functions;

namespace solreTor.bBrowser
{
	/// <summary>Allows Drag drop of cell ranges.</summary>
	public class bDragDropManager
	{
		protected bItemList oClientList;

		[ClipperCallingConvention(new string[] { })]
		public bDragDropManager(params __Usual[] args)
		{
			oClientList = new bItemList();
		}

		~bDragDropManager()
		{
			if (!Empty((object)oClientList))
			{
				for (int i = oClientList.Count; i >= 1; i--)
				{
					UnregisterClient((bDragDropClient)oClientList.Get(i));
				}
				oClientList = null;
			}
		}

		public virtual unsafe bool CellDragDrop(bDragDropClient oClient, uint iMode, void* hDragOwner, void* hDragData)
		{
			bool lReturn = true;
			bCellDragEvent oEvent;
			__Usual uResult;

			if (IsInstanceOf(oClient.Window, "Control"))
			{
				oEvent = new bCellDragEvent(Send(new __Usual(oClient.CommandOwner), "Handle"), (__Usual)273, (__Usual)MAKEWPARAM((ushort)IVarGet(oClient.Window, "ControlID"), (ushort)61454), (__Usual)(int)Send(new __Usual(oClient.Window), "Handle"), __Usual._NIL, (__Usual)iMode, (__Usual)hDragOwner, (__Usual)hDragData);
			}
			else
			{
				oEvent = new bCellDragEvent(Send(new __Usual(oClient.CommandOwner), "Handle"), (__Usual)273, (__Usual)MAKEWPARAM((ushort)0, (ushort)61454), (__Usual)(int)Send(new __Usual(oClient.Window), "Handle"), __Usual._NIL, (__Usual)iMode, (__Usual)hDragOwner, (__Usual)hDragData);
			}

			uResult = Send(new __Usual(oClient.CommandOwner), "CellDragDrop", new __Usual((object)oEvent));
			if (IsLogic(uResult))
			{
				lReturn = (bool)uResult;
			}

			return lReturn;
		}

		[ClipperCallingConvention(new string[] { "oEvent" })]
		public virtual unsafe __Usual EventHandler(params __Usual[] args)
		{
			object oEvent = args != null && args.Length >= 1 ? __Usual.ToObject(args[0]) : __Usual.ToObject(__Usual._NIL);
			int nReturn;
			bDragDropClient oClient;

			switch ((uint)IVarGet(oEvent, "uMsg"))
			{
				case 0x1304:
					nReturn = 0;
					oClient = (bDragDropClient)GetClientFromWindow(__Usual.ToObject(IVarGet(oEvent, "Window")));
					if (!Empty((object)oClient))
					{
						if ((oClient.DragDropMode & 2) != 0)
						{
							if (IsClipboardFormatAvailable((uint)IVarGet(oEvent, "WParam")) && OpenClipboard(GetDesktopWindow()))
							{
								if (CellDragDrop(oClient, 6, (void*)IVarGet(oEvent, "LParam"), GetClipboardData((uint)IVarGet(oEvent, "WParam"))))
								{
									nReturn = 1;
								}
								CloseClipboard();
							}
						}
					}
					return nReturn;

				case 0x1305:
					nReturn = 0;
					oClient = (bDragDropClient)GetClientFromWindow(__Usual.ToObject(IVarGet(oEvent, "Window")));
					if (!Empty((object)oClient))
					{
						if ((oClient.DragDropMode & 2) != 0)
						{
							if (IsClipboardFormatAvailable((uint)IVarGet(oEvent, "WParam")) && OpenClipboard(GetDesktopWindow()))
							{
								if (CellDragDrop(oClient, 7, (void*)IVarGet(oEvent, "LParam"), GetClipboardData((uint)IVarGet(oEvent, "WParam"))))
								{
									nReturn = 1;
								}
								CloseClipboard();
							}
						}
					}
					return nReturn;

				case 0x1301:
					nReturn = 0;
					oClient = (bDragDropClient)GetClientFromWindow(__Usual.ToObject(IVarGet(oEvent, "Window")));
					if (!Empty((object)oClient))
					{
						if ((oClient.DragDropMode & 2) != 0)
						{
							if (IsClipboardFormatAvailable((uint)IVarGet(oEvent, "WParam")) && OpenClipboard(GetDesktopWindow()))
							{
								if (CellDragDrop(oClient, 2, (void*)IVarGet(oEvent, "LParam"), GetClipboardData((uint)IVarGet(oEvent, "WParam"))))
								{
									nReturn = 1;
								}
								CloseClipboard();
							}
						}
					}
					return nReturn;

				case 0x1302:
					nReturn = 1;
					oClient = (bDragDropClient)GetClientFromWindow(__Usual.ToObject(IVarGet(oEvent, "Window")));
					if (!Empty((object)oClient))
					{
						if ((oClient.DragDropMode & 2) != 0)
						{
							if (IsClipboardFormatAvailable((uint)IVarGet(oEvent, "WParam")) && OpenClipboard(GetDesktopWindow()))
							{
								if (CellDragDrop(oClient, 3, (void*)IVarGet(oEvent, "LParam"), GetClipboardData((uint)IVarGet(oEvent, "WParam"))))
								{
									nReturn = 0;
								}
								CloseClipboard();
							}
						}
					}
					return nReturn;
			}

			return __Usual._NIL;
		}

		public virtual object GetClientFromWindow(object oWindow)
		{
			bDragDropClient uClient;

			for (int i = 1; i <= oClientList.Count; i++)
			{
				uClient = (bDragDropClient)oClientList.Get(i);
				if (uClient.Window == oWindow)
				{
					return uClient;
				}
			}

			return null;
		}

		public virtual unsafe bool RegisterClient(bDragDropClient oClient)
		{
			bool lReturn = false;
			int iPos;

			iPos = oClientList.GetPos(oClient);
			if (iPos == 0)
			{
				lReturn = (bool)oClientList.Add(new __Usual((object)oClient));
			}
			else if (iPos > 0)
			{
				welveDor.Functions.bUnregisterByEventHandler(oClient.Window, new __Usual((object)this));
				lReturn = true;
			}

			if (lReturn)
			{
				welveDor.Functions.bRegisterByEventHandler(oClient.Window, this, new __Symbol("EventHandler"), false);

				if ((oClient.DragDropMode & 2) != 0)
				{
					VOGUIClasses.Functions.DragAcceptFiles((void*)Send(new __Usual(oClient.Window), "Handle"), true);
				}
				else
				{
					VOGUIClasses.Functions.DragAcceptFiles((void*)Send(new __Usual(oClient.Window), "Handle"), false);
				}
			}

			return lReturn;
		}

		public virtual unsafe bool UnregisterClient(bDragDropClient oClient)
		{
			bool lReturn = false;
			int iPos;

			iPos = oClientList.GetPos(oClient);
			if (iPos > 0)
			{
				if (!Empty(oClient.Window))
				{
					welveDor.Functions.bUnregisterByEventHandler(oClient.Window, new __Usual((object)this));
					VOGUIClasses.Functions.DragAcceptFiles((void*)Send(new __Usual(oClient.Window), "Handle"), false);
				}
				lReturn = oClientList.Delete((__Usual)iPos);
			}

			return lReturn;
		}
	}

	/// <summary>This is the event object for the bDragDrop event.</summary>
	/// <var name="DragMode">Returns the drag mode the drop is called for.</var>
	/// <var name="CellList">Returns a 2-dimensional array with all cells that are in the drag area.</var>
	/// <var name="DragOwner">The DragOwner object.</var>
	public partial class bCellDragEvent : ControlEvent
	{
		protected uint iDragMode;
		protected unsafe void* hDragOwner;
		protected unsafe void* hDragData;

		public virtual unsafe __Usual CellList
		{
			get
			{
				__Array aDragCells = null;
				void* pMem;
				string sData;
				uint lOffset;
				uint iDragCells;
				uint iString;
				uint iLen;
				uint nData;
				string cFirst;
				string cSecond;

				lOffset = 1;
				pMem = GlobalLock(hDragData);
				if ((IntPtr)pMem != IntPtr.Zero)
				{
					sData = Mem2String((IntPtr)pMem, GlobalSize(hDragData));
					nData = sData == null ? 0u : (uint)sData.Length;
					iDragCells = Bin2DW(SubStr3(sData, lOffset, 4));
					lOffset += 4;
					iDragCells = Math.Min(iDragCells, RemainingBytes(nData, lOffset) / 4);

					aDragCells = ArrayCreate(iDragCells);

					for (uint i = 1; i <= iDragCells; i++)
					{
						iString = Bin2DW(SubStr3(sData, lOffset, 4));
						lOffset += 4;
						iString = Math.Min(iString, RemainingBytes(nData, lOffset) / 8);

						aDragCells[(int)i - 1] = ArrayNew((__Usual)iString, (__Usual)2);

						for (uint j = 1; j <= iString; j++)
						{
							iLen = Bin2DW(SubStr3(sData, lOffset, 4));
							iLen = Math.Min(iLen, RemainingBytes(nData, lOffset + 4));
							cFirst = SubStr3(sData, lOffset + 4, iLen);
							lOffset += 4 + iLen;

							iLen = Bin2DW(SubStr3(sData, lOffset, 4));
							iLen = Math.Min(iLen, RemainingBytes(nData, lOffset + 4));
							cSecond = SubStr3(sData, lOffset + 4, iLen);
							lOffset += 4 + iLen;

							aDragCells[(int)i - 1, (int)j - 1, 0] = cFirst;
							aDragCells[(int)i - 1, (int)j - 1, 1] = cSecond;
						}
					}

					GlobalUnlock(hDragData);
				}

				return aDragCells;
			}
		}

		private static uint RemainingBytes(uint nData, uint lOffset)
		{
			return lOffset > nData ? 0u : nData - lOffset + 1;
		}

		public virtual uint DragMode => iDragMode;

		public virtual unsafe object DragOwner
		{
			get
			{
				return VOGUIClasses.Functions.GetObjectByHandle(hDragOwner);
			}
		}
	}

	/// <summary>This is the event object for the bCellEdit event.</summary>
	/// <var name="EditArea">The area to which the edit control will be sized.</var>
	/// <var name="EditCell">EditCell is a bCell-Object identifying the cell(column,row,record) that is about to be modified.</var>
	/// <var name="EditControl">The appearing edit control.</var>
	/// <var name="EditFlags">Flags on how to identify the EditCell.</var>
	/// <var name="EditMode">How the cell is requested to be modified.</var>
	public class bCellEditEvent : ControlEvent
	{
		protected int iEditMode;
		protected bCell oEditCell;
		protected object oEdit;
		protected unsafe _winRECT* srcEditArea;
		protected uint iEditFlags;

		public virtual unsafe _winRECT* EditArea => srcEditArea;
		public virtual __Usual EditCell => new __Usual((object)oEditCell);
		public virtual __Usual EditControl
		{
			get { return new __Usual(oEdit); }
			set { oEdit = __Usual.ToObject(value); }
		}
		public virtual uint EditFlags
		{
			get { return iEditFlags; }
			set { iEditFlags = value; }
		}
		public virtual int EditMode => iEditMode;
	}

	/// <summary>bCellGroupEvent is a abstract object for events that deal with bCellgroups.</summary>
	public partial class bCellGroupEvent : ControlEvent
	{
		protected bCellGroupItem ocgiItem;
		public virtual bCellGroupItem CellGroupItem => ocgiItem;
	}

	/// <summary>This is the event object for the bCellGroupMove event.</summary>
	/// <var name="Mode">Determines the mode for moving.</var>
	/// <var name="Cell">The destination cell for the move</var>
	/// <var name="InfoText">Text that will be show as tooltip to describe the current move</var>
	public class bCellGroupMoveEvent : bCellGroupEvent
	{
		protected uint iMode;
		protected bCell oCell;
		protected string cInfo;

		public virtual uint Mode => iMode;
		public virtual bCell Cell => oCell;

		public virtual string InfoText
		{
			get { return cInfo; }
			set { cInfo = value; }
		}
	}

	/// <summary>This is the event object for the bCellGroupResize event.</summary>
	/// <var name="Mode">Determines the mode for resizing.</var>
	/// <var name="TouchedEdge">The edge of the cell that caused the resizing start.</var>
	/// <var name="StartCell">Current start cell of the CellGroup (upper left)</var>
	/// <var name="EndCell">Current end cell of the CellGroup (lower right)</var>
	/// <var name="StartCellNew">Proposed start cell of the CellGroup</var>
	/// <var name="EndCellNew">Proposed end cell of the CellGroup</var>
	/// <var name="InfoText">Text that will be show as tooltip to describe the current resizing</var>
	public class bCellGroupResizeEvent : bCellGroupEvent
	{
		protected uint iMode;
		protected uint iTouchedEdge;
		protected bCell oStartCell;
		protected bCell oEndCell;
		protected bCell oStartCellNew;
		protected bCell oEndCellNew;
		protected string cInfo;

		public virtual uint Mode => iMode;
		public virtual uint TouchedEdge => iTouchedEdge;
		public virtual bCell StartCell => oStartCell;
		public virtual bCell EndCell => oEndCell;
		public virtual bCell StartCellNew => oStartCellNew;
		public virtual bCell EndCellNew => oEndCellNew;

		public virtual string InfoText
		{
			get { return cInfo; }
			set { cInfo = value; }
		}
	}

	/// <summary>This is the event object for the bCellSelect event.</summary>
	/// <var name="Options">Determines what type of selection should be processed.</var>
	/// <var name="Cell">bCell-Object identifing the cell that is about to be selected.</var>
	/// <var name="BlockStart">Start of currently selected cell area</var>
	/// <var name="BlockEnd">End of currently selected cell area</var>
	public partial class bCellSelectEvent : ControlEvent
	{
		protected uint iOptions;
		protected bCell oCell;
		protected bCell oBlockStart;
		protected bCell oBlockEnd;

		public virtual bCell BlockEnd => oBlockEnd;
		public virtual bCell BlockStart => oBlockStart;
		public virtual bCell Cell => oCell;
		public virtual uint Options => iOptions;
	}

	/// <summary>This is the event object for the bCellToolTip event.</summary>
	/// <var name="Area">Area the mouse is hovering.</var>
	/// <var name="Cell">Cell's position</var>
	/// <var name="Column">Column the mouse is hovering</var>
	/// <var name="Position">Position the mouse is hovering</var>
	/// <var name="RecordGroupLevel">RecordGroup the mouse is hovering</var>
	/// <var name="ToolTipText">Text that will be shown in Tooltip. Content can be changed to a different string.</var>
	public partial class bCellToolTipEvent : ControlEvent
	{
		protected __Symbol symArea;
		protected bCell oCell;
		protected bBrowserColumn oColumn;
		protected Point oPosition;
		protected bRecordGroupLevel oRecordGroupLevel;
		protected string cToolTip;

		public virtual __Symbol Area => symArea;
		public virtual __Usual Cell => new __Usual((object)oCell);
		public virtual bBrowserColumn Column => oColumn;
		public virtual __Usual Position => new __Usual((object)oPosition);
		public virtual bRecordGroupLevel RecordGroupLevel => oRecordGroupLevel;
		public virtual string ToolTipText
		{
			get { return cToolTip; }
			set { cToolTip = value; }
		}
	}

	/// <summary>This is the base event object for column events.</summary>
	public partial class bColumnEvent : ControlEvent
	{
		protected object oColumn;

		public virtual __Usual Column => new __Usual(oColumn);
	}

	/// <summary>Is the event object for the ColumnMove event.</summary>
	/// <var name="PositionOld">Previous position of the column.</var>
	/// <var name="PositionNew">New position of the column.</var>
	public partial class bColumnMoveEvent : bColumnEvent
	{
		protected int iPositionOld;
		protected int iPositionNew;
		public virtual __Usual PositionNew => iPositionNew;
		public virtual __Usual PositionOld => iPositionOld;
	}

	/// <summary>Is the event object for the ColumnResize event.</summary>
	/// <var name="WidthOld">Previous width of the column.</var>
	/// <var name="WidthNew">New width of the column.</var>
	public partial class bColumnResizeEvent : bColumnEvent
	{
		protected int iWidthOld;
		protected int iWidthNew;
		public virtual __Usual WidthNew => iWidthNew;
		public virtual __Usual WidthOld => iWidthOld;
	}

	/// <summary>This is the event object for the bDrawValue event.</summary>
	/// <var name="Value">The value of the cell to be drawn.</var>
	/// <var name="DeviceContext">Device context with which to display the value.</var>
	/// <var name="Area">Rectangular area in which the object is to be drawn.</var>
	/// <var name="Font">Font to use to display the value.</var>
	/// <var name="Alignment">Alignment to use for positioning the value in the output area.</var>
	/// <var name="Enabled">Indicates whether or not the cell is Enabled.</var>
	/// <var name="Deleted">Indicates whether or not the Row is Deleted.</var>
	/// <var name="Selected">Indicates whether or not the Row is selected.</var>
	/// <var name="Current">Indicates whether or not the Row is the Current Row.</var>
	/// <var name="Foreground">Foreground color with which to display the value.</var>
	/// <var name="Background">Background brush with which to display the value.</var>
	/// <var name="AlphaBlendRatio">Alpha blend ratio used for drawing.</var>
	/// <var name="Cell">The Cell with the information</var>
	public class bDrawValueEvent : ControlEvent
	{
		protected __Usual uValue;
		protected unsafe void* deviceContextHandle;
		protected unsafe _winRECT* srcArea;
		protected Font oFont;
		protected int iAlignment;
		protected bool lEnabled;
		protected bool lDeleted;
		protected bool lSelected;
		protected bool lCurrent;
		protected Color oForeground;
		protected Brush oBackground;
		protected uint iAlphaBlendRatio;
		protected bCell oCell;

		public virtual int Alignment => iAlignment;
		public virtual uint AlphaBlendRatio => iAlphaBlendRatio;
		public virtual unsafe _winRECT* Area => srcArea;
		public virtual Brush Background => oBackground;
		public virtual bCell Cell => oCell;
		public virtual bool Current => lCurrent;
		public virtual bool Deleted => lDeleted;
		public virtual unsafe void* DeviceContext => deviceContextHandle;
		public virtual bool Enabled => lEnabled;
		public virtual Font Font => oFont;
		public virtual Color Foreground => oForeground;
		public virtual bool Selected => lSelected;
		public virtual __Usual Value => uValue;
	}

	/// <summary>This is the event object for the bRecordAppend event.</summary>
	/// <var name="Mode">How the bRecordAppend event was caused.</var>
	/// <var name="Server">The working server of the browser.</var>
	public class bRecordAppendEvent : ControlEvent
	{
		protected int iMode;
		protected object oServer;
		public virtual int Mode => iMode;
		public virtual __Usual Server
		{
			get
			{
				object oReturn = null;

				if (oServer != null)
				{
					oReturn = oServer;
				}
				else if (IsAccess((object)Control, "Server"))
				{
					oReturn = __Usual.ToObject(IVarGet(Control, "Server"));
				}
				return new __Usual(oReturn);
			}
		}
	}

	/// <summary>The abstract event class for any solreTor Browser RecordGroup event.</summary>
	public partial class bRecordGroupEvent : ControlEvent
	{
		protected __Usual uRecNo;
		public virtual __Usual RecNo => uRecNo;
	}

	/// <summary>The abstract event class for any solreTor Browser Row event.</summary>
	public partial class bRowEvent : ControlEvent
	{
		protected __Usual uRowNo;
		protected __Usual uRecNo;

		public virtual __Usual RecNo => uRecNo;
		public virtual __Usual Row => uRowNo;
	}

	/// <summary>RowResize-Event.</summary>
	/// <var name="HeightOld">Existing Row height in pixels.</var>
	/// <var name="HeightNew">New Row height in pixels.</var>
	public partial class bRowResizeEvent : bRowEvent
	{
		protected int iHeightOld;
		protected int iHeightNew;
		public virtual __Usual HeightNew => iHeightNew;
		public virtual __Usual HeightOld => iHeightOld;
	}

	/// <summary>solreTor Browser Brush class.</summary>
	public partial class bBrush : Brush
	{
		protected bool lSystem;

		[ClipperCallingConvention(new string[] { })]
		public override unsafe __Usual Destroy(params __Usual[] args)
		{
			if (lSystem)
			{
				hBrush = null;
			}
			return base.Destroy();
		}
	}

	/// <summary>Is a object to manage cells in a solreTor Browser.</summary>
	/// <var name="Column">column</var>
	/// <var name="ColumnPercentage">percentage</var>
	/// <var name="Row">row</var>
	/// <var name="RecNo">record</var>
	/// <var name="RowPercentage">percentage</var>
	public class bCell : XSharp.VObject
	{
		protected int iColumn;
		protected double rColumnPercentage;
		protected double rRowPercentage;

		public virtual int Column
		{
			get { return iColumn; }
			set { iColumn = value; }
		}

		public virtual double ColumnPercentage
		{
			get
			{
				return rColumnPercentage;
			}
			set
			{
				if (value == -999)
				{
					rColumnPercentage = -999;
				}
				else if (value >= 0)
				{
					rColumnPercentage = (double)Min(100d, value);
				}
				else
				{
					rColumnPercentage = (double)Max(-100d, value);
				}
			}
		}

		public virtual __Usual RecNo
		{
			get { return uRecNo; }
			set { uRecNo = value; }
		}

		public virtual __Usual Row
		{
			get { return uRow; }
			set { uRow = value; }
		}

		public virtual double RowPercentage
		{
			get
			{
				return rRowPercentage;
			}
			set
			{
				if (value == -999)
				{
					rRowPercentage = -999;
				}
				else if (value >= 0)
				{
					rRowPercentage = (double)Min(100d, value);
				}
				else
				{
					rRowPercentage = (double)Max(-100d, value);
				}
			}
		}

		protected __Usual uRow = __Usual._NIL;
		protected __Usual uRecNo = __Usual._NIL;

		[ClipperCallingConvention(new string[] { "iColumn", "uRow", "uRecNo", "rColumnPercentage", "rRowPercentage" })]
		public bCell(params __Usual[] args)
		{
			int iArgs = args != null ? args.Length : 0;
			__Usual uColumnArg = iArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual uRowArg = iArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual uRecNoArg = iArgs >= 3 ? args[2] : __Usual._NIL;
			__Usual uColumnPercentageArg = iArgs >= 4 ? args[3] : __Usual._NIL;
			__Usual uRowPercentageArg = iArgs >= 5 ? args[4] : __Usual._NIL;
			bCell oCell;

			if (IsInstanceOfUsual(uColumnArg, "bCell"))
			{
				oCell = (bCell)__Usual.ToObject(uColumnArg);
				iColumn = oCell.Column;
				uRow = oCell.Row;
				uRecNo = oCell.RecNo;
				rColumnPercentage = oCell.ColumnPercentage;
				rRowPercentage = oCell.RowPercentage;
			}
			else
			{
				if (!IsNil(uColumnArg))
				{
					iColumn = (int)uColumnArg;
				}
				if (!IsNil(uRowArg))
				{
					uRow = uRowArg;
				}
				else
				{
					uRow = 0;
				}
				if (!IsNil(uRecNoArg))
				{
					uRecNo = uRecNoArg;
				}
				else
				{
					uRecNo = 0;
				}
				if (IsNumeric(uColumnPercentageArg))
				{
					rColumnPercentage = (double)uColumnPercentageArg;
				}
				else
				{
					rColumnPercentage = -999;
				}
				if (IsNumeric(uRowPercentageArg))
				{
					rRowPercentage = (double)uRowPercentageArg;
				}
				else
				{
					rRowPercentage = -999;
				}
			}
		}

		public virtual uint Compare(bCell oCell, uint iOptions)
		{
			uint i = 0;
			ushort s1, s2;
			double f1, f2;

			if (!XSharp.RT.Functions.Empty((object)oCell))
			{
				if ((iOptions & 2) != 0)
				{
					f1 = oCell.GetColumnValue(2);
					f2 = GetColumnValue(2);
				}
				else
				{
					f1 = oCell.GetColumnValue(1);
					f2 = GetColumnValue(1);
				}
				if (f1 < f2)
				{
					s1 = 4;
				}
				else if (f1 > f2)
				{
					s1 = 2;
				}
				else
				{
					s1 = 1;
				}

				if ((iOptions & 2) != 0)
				{
					f1 = oCell.GetRowValue(2);
					f2 = GetRowValue(2);
				}
				else
				{
					f1 = oCell.GetRowValue(1);
					f2 = GetRowValue(1);
				}
				if (f1 < f2)
				{
					s2 = 4;
				}
				else if (f1 > f2)
				{
					s2 = 2;
				}
				else
				{
					s2 = 1;
				}

				if (s1 == 1 && s2 == 1)
				{
					i = 1;
				}
				else
				{
					i = MAKEWPARAM(s1, s2);
				}
			}

			return i;
		}

		public virtual bool Empty()
		{
			bool lReturn = false;

			if (iColumn == 0 && __Usual.__InexactEquals(uRow, 0) && __Usual.__InexactEquals(uRecNo, 0))
			{
				if (rColumnPercentage == -999 || rColumnPercentage == 0)
				{
					if (rRowPercentage == -999 || rRowPercentage == 0)
					{
						lReturn = true;
					}
				}
			}

			return lReturn;
		}

		public virtual bool Equal(bCell oCell)
		{
			bool lReturn = false;

			if (!XSharp.RT.Functions.Empty((object)oCell))
			{
				if (iColumn == oCell.Column && __Usual.__InexactEquals(uRow, oCell.Row) && __Usual.__InexactEquals(uRecNo, oCell.RecNo))
				{
					if (rColumnPercentage == oCell.ColumnPercentage && rRowPercentage == oCell.RowPercentage)
					{
						lReturn = true;
					}
				}
			}

			return lReturn;
		}

		public virtual double GetColumnPercentage(uint iOptions)
		{
			double rValue = rColumnPercentage;

			if (rValue == -999)
			{
				if ((iOptions & 1) != 0)
				{
					rValue = 0;
				}
				else if ((iOptions & 2) != 0)
				{
					rValue = 100;
				}
				else
				{
					rValue = 100;
				}
			}

			return rValue;
		}

		public virtual double GetColumnValue(uint iOptions)
		{
			double rValue = iColumn;

			if ((iOptions & 1) != 0)
			{
				if (rColumnPercentage != -999 && rColumnPercentage < 100)
				{
					rValue += Math.Abs(rColumnPercentage) / 100;
				}
			}
			else if ((iOptions & 2) != 0)
			{
				if (rColumnPercentage == -999 || rColumnPercentage == 100)
				{
					rValue += 0.99;
				}
				else
				{
					rValue += Math.Abs(rColumnPercentage) / 100;
				}
			}

			return rValue;
		}

		public virtual double GetRowPercentage(uint iOptions)
		{
			double rValue = rRowPercentage;

			if (rValue == -999)
			{
				if ((iOptions & 1) != 0)
				{
					rValue = 0;
				}
				else if ((iOptions & 2) != 0)
				{
					rValue = 100;
				}
				else
				{
					rValue = 100;
				}
			}

			return rValue;
		}

		public virtual double GetRowValue(uint iOptions)
		{
			double rValue = (double)uRow;

			if ((iOptions & 1) != 0)
			{
				if (rRowPercentage != -999 && rRowPercentage < 100)
				{
					rValue += Math.Abs(rRowPercentage) / 100;
				}
			}
			else if ((iOptions & 2) != 0)
			{
				if (rRowPercentage == -999 || rRowPercentage == 100)
				{
					rValue += 0.99;
				}
				else
				{
					rValue += Math.Abs(rRowPercentage) / 100;
				}
			}

			return rValue;
		}
	}

	/// <summary>Object to manage a block of cells.</summary>
	public class bCellBlock
	{
		public int FromColumn;
		public int ToColumn;
		public __Usual FromRow = __Usual._NIL;
		public __Usual FromRecNo = __Usual._NIL;
		public __Usual ToRow = __Usual._NIL;
		public __Usual ToRecNo = __Usual._NIL;

		[ClipperCallingConvention(new string[] { })]
		public bCellBlock(params __Usual[] args)
		{
			FromColumn = 0;
			FromRow = 0;
			FromRecNo = 0;
			ToColumn = 0;
			ToRow = 0;
			ToRecNo = 0;
		}
	}
}
