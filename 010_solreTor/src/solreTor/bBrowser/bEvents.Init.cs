/*
 * Builds bBrowser event objects from positional, Clipper-style argument lists. The helpers in
 * bArguments read each position defensively, so missing or wrongly typed arguments give NIL, 0,
 * null or a default instead of failing. Most constructors hand the base a four-value list rebuilt
 * from the browser handle and then fill hWnd, oWindow and their own fields; the move and resize
 * events pass the raw list to their base and read only their extra positions. bBrush takes a
 * handle, a system colour number or ordinary Brush arguments.
 */
using System;
using VO;
using XSharp;
using XSharp.Internal;

namespace solreTor.bBrowser
{
	// Constructors of the bBrowser events. Every event is built as (hWnd of the owner, uMsg, wParam, lParam = handle
	// of the browser, oWindow) followed by the values of the event; the control is the browser whose handle is lParam.
	// The arguments of the constructors (events, styles, key commands): argument nIndex or NIL, as object, integer or pointer.
	internal static unsafe class bArguments
	{
		/// <summary>
		/// A null list or a list too short for nIndex yields NIL, so callers may omit trailing
		/// arguments.
		/// </summary>
		internal static __Usual Argument(__Usual[] args, int nIndex) => args != null && args.Length > nIndex ? args[nIndex] : __Usual._NIL;
		internal static object ObjectArgument(__Usual[] args, int nIndex) => __Usual.ToObject(Argument(args, nIndex));
		/// <summary>
		/// Any non-numeric value, NIL included, reads as 0.
		/// </summary>
		internal static int IntegerArgument(__Usual[] args, int nIndex) => XSharp.RT.Functions.IsNumeric(Argument(args, nIndex)) ? (int)Argument(args, nIndex) : 0;
		/// <summary>
		/// Accepts a pointer or a number; anything else gives a null pointer.
		/// </summary>
		internal static void* PointerArgument(__Usual[] args, int nIndex) => XSharp.RT.Functions.IsPtr(Argument(args, nIndex)) || XSharp.RT.Functions.IsNumeric(Argument(args, nIndex)) ? (void*)(IntPtr)Argument(args, nIndex) : null;

		/// <summary>The arguments of ControlEvent: the browser (found by its handle), uMsg, wParam, lParam.</summary>
		internal static __Usual[] ControlEventArguments(__Usual[] args)
		{
			void* hControl = PointerArgument(args, 3);
			// A null handle skips the lookup and leaves the control null.
			object oControl = hControl == null ? null : VOGUIClasses.Functions.GetObjectByHandle(hControl);
			// Reorders to (control, uMsg, wParam, lParam), with the handle passed back as an
			// integer in the last position.
			return new __Usual[] { new __Usual(oControl), Argument(args, 1), Argument(args, 2), (__Usual)(int)(long)(IntPtr)hControl };
		}

		internal static void SetWindow(Event oEvent, __Usual[] args)
		{
			// hWnd and oWindow are not in the four values handed to the base, so they are set here
			// after the base constructor has run.
			oEvent.hWnd = PointerArgument(args, 0);
			oEvent.oWindow = ObjectArgument(args, 4);
		}
	}

	public partial class bColumnEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "oColumn" })]
		public bColumnEvent(params __Usual[] args) : base(bArguments.ControlEventArguments(args))
		{
			bArguments.SetWindow(this, args);
			// Stored without a type check; a missing sixth argument leaves it null.
			oColumn = bArguments.ObjectArgument(args, 5);
		}
	}

	public partial class bColumnMoveEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "oColumn", "iPositionOld", "iPositionNew" })]
		public bColumnMoveEvent(params __Usual[] args) : base(args)
		{
			// The whole raw list went to the base constructor; only positions 6 and 7 are read
			// here, and a non-numeric value gives 0.
			iPositionOld = bArguments.IntegerArgument(args, 6);
			iPositionNew = bArguments.IntegerArgument(args, 7);
		}
	}

	public partial class bColumnResizeEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "oColumn", "iWidthOld", "iWidthNew" })]
		public bColumnResizeEvent(params __Usual[] args) : base(args)
		{
			iWidthOld = bArguments.IntegerArgument(args, 6);
			iWidthNew = bArguments.IntegerArgument(args, 7);
		}
	}

	public partial class bRowEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "uRowNo", "uRecNo" })]
		public bRowEvent(params __Usual[] args) : base(bArguments.ControlEventArguments(args))
		{
			bArguments.SetWindow(this, args);
			// Row and record numbers are kept as usuals of any type.
			uRowNo = bArguments.Argument(args, 5);
			uRecNo = bArguments.Argument(args, 6);
		}
	}

	public partial class bRowResizeEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "uRowNo", "uRecNo", "iHeightOld", "iHeightNew" })]
		public bRowResizeEvent(params __Usual[] args) : base(args)
		{
			// Positions 5 and 6 (row and record) are left to the base constructor, which receives
			// the raw list.
			iHeightOld = bArguments.IntegerArgument(args, 7);
			iHeightNew = bArguments.IntegerArgument(args, 8);
		}
	}

	public partial class bRecordGroupEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "uRecNo" })]
		public bRecordGroupEvent(params __Usual[] args) : base(bArguments.ControlEventArguments(args))
		{
			bArguments.SetWindow(this, args);
			uRecNo = bArguments.Argument(args, 5);
		}
	}

	public unsafe partial class bCellDragEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "iDragMode", "hDragOwner", "hDragData" })]
		public bCellDragEvent(params __Usual[] args) : base(bArguments.ControlEventArguments(args))
		{
			bArguments.SetWindow(this, args);
			// The drag mode is read as a signed integer and then reinterpreted as unsigned.
			iDragMode = (uint)bArguments.IntegerArgument(args, 5);
			hDragOwner = bArguments.PointerArgument(args, 6);
			hDragData = bArguments.PointerArgument(args, 7);
		}
	}

	public partial class bCellGroupEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "ocgiItem" })]
		public bCellGroupEvent(params __Usual[] args) : base(bArguments.ControlEventArguments(args))
		{
			bArguments.SetWindow(this, args);
			// "as" makes an object of any other type null rather than throwing.
			ocgiItem = bArguments.ObjectArgument(args, 5) as bCellGroupItem;
		}
	}

	public partial class bCellSelectEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "iOptions", "oCell", "oBlockStart", "oBlockEnd" })]
		public bCellSelectEvent(params __Usual[] args) : base(bArguments.ControlEventArguments(args))
		{
			bArguments.SetWindow(this, args);
			iOptions = (uint)bArguments.IntegerArgument(args, 5);
			// The cell and block bounds each become null when the argument is not a bCell.
			oCell = bArguments.ObjectArgument(args, 6) as bCell;
			oBlockStart = bArguments.ObjectArgument(args, 7) as bCell;
			oBlockEnd = bArguments.ObjectArgument(args, 8) as bCell;
		}
	}

	public partial class bCellToolTipEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "symArea", "oCell", "oPosition", "cToolTip", "oColumn", "oRecordGroupLevel" })]
		public bCellToolTipEvent(params __Usual[] args) : base(bArguments.ControlEventArguments(args))
		{
			bArguments.SetWindow(this, args);
			// A non-symbol area leaves the default symbol.
			symArea = XSharp.RT.Functions.IsSymbol(bArguments.Argument(args, 5)) ? (__Symbol)bArguments.Argument(args, 5) : default;
			oCell = bArguments.ObjectArgument(args, 6) as bCell;
			oPosition = bArguments.ObjectArgument(args, 7) as Point;
			// The tooltip text is converted with AsString whatever its type.
			cToolTip = XSharp.RT.Functions.AsString(bArguments.Argument(args, 8));
			oColumn = bArguments.ObjectArgument(args, 9) as bBrowserColumn;
			oRecordGroupLevel = bArguments.ObjectArgument(args, 10) as bRecordGroupLevel;
		}
	}
}

namespace solreTor.bBrowser
{
	public unsafe partial class bBrush
	{
		/// <summary>A brush over a handle (lSystem: a system brush that is never deleted), over a system colour number, or as VO's Brush.</summary>
		[ClipperCallingConvention(new string[] { "uBrush", "lSystem" })]
		public bBrush(params __Usual[] args) : base(XSharp.RT.Functions.IsPtr(bArguments.Argument(args, 0)) || XSharp.RT.Functions.IsNumeric(bArguments.Argument(args, 0)) ? new __Usual[0] : args)
		{
			// When uBrush is a pointer or a number the base constructor received no arguments, so
			// the handle is taken here; other values were passed on to the base unchanged.
			__Usual u = bArguments.Argument(args, 0);
			if (XSharp.RT.Functions.IsPtr(u))
			{
				hHandle = (void*)(IntPtr)u;
				// lSystem is true only for an explicit logical true in the second argument.
				lSystem = XSharp.RT.Functions.IsLogic(bArguments.Argument(args, 1)) && (bool)bArguments.Argument(args, 1);
			}
			else if (XSharp.RT.Functions.IsNumeric(u))
			{
				// A number is taken as a system colour index and marks the brush as system-owned.
				hHandle = VOWin32APILibrary.Functions.GetSysColorBrush((int)u);
				lSystem = true;
			}
		}

		/// <summary>
		/// Alias of hHandle, so both names read and write the same handle.
		/// </summary>
		protected void* hBrush
		{
			get => hHandle;
			set => hHandle = value;
		}
	}
}
