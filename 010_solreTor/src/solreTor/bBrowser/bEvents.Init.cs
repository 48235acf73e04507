using System;
using VO;
using XSharp;
using XSharp.Internal;

namespace solreTor.bBrowser
{
	// Constructors of the bBrowser events. Every event is built as (hWnd of the owner, uMsg, wParam, lParam = handle
	// of the browser, oWindow) followed by the values of the event; the control is the browser whose handle is lParam.
	internal static unsafe class bEventArgs
	{
		internal static __Usual Arg(__Usual[] args, int i) => args != null && args.Length > i ? args[i] : __Usual._NIL;
		internal static object Obj(__Usual[] args, int i) => __Usual.ToObject(Arg(args, i));
		internal static int Int(__Usual[] args, int i) => XSharp.RT.Functions.IsNumeric(Arg(args, i)) ? (int)Arg(args, i) : 0;
		internal static void* Ptr(__Usual[] args, int i) => XSharp.RT.Functions.IsPtr(Arg(args, i)) || XSharp.RT.Functions.IsNumeric(Arg(args, i)) ? (void*)(IntPtr)Arg(args, i) : null;

		/// <summary>The arguments of ControlEvent: the browser (found by its handle), uMsg, wParam, lParam.</summary>
		internal static __Usual[] Std(__Usual[] args)
		{
			void* hCtl = Ptr(args, 3);
			object oCtl = hCtl == null ? null : VOGUIClasses.Functions.GetObjectByHandle(hCtl);
			return new __Usual[] { new __Usual(oCtl), Arg(args, 1), Arg(args, 2), (__Usual)(int)(long)(IntPtr)hCtl };
		}

		internal static void Set(Event e, __Usual[] args)
		{
			e.hWnd = Ptr(args, 0);
			e.oWindow = Obj(args, 4);
		}
	}

	public partial class bColumnEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "oColumn" })]
		public bColumnEvent(params __Usual[] args) : base(bEventArgs.Std(args))
		{
			bEventArgs.Set(this, args);
			oColumn = bEventArgs.Obj(args, 5);
		}
	}

	public partial class bColumnMoveEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "oColumn", "iPositionOld", "iPositionNew" })]
		public bColumnMoveEvent(params __Usual[] args) : base(args)
		{
			iPositionOld = bEventArgs.Int(args, 6);
			iPositionNew = bEventArgs.Int(args, 7);
		}
	}

	public partial class bColumnResizeEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "oColumn", "iWidthOld", "iWidthNew" })]
		public bColumnResizeEvent(params __Usual[] args) : base(args)
		{
			iWidthOld = bEventArgs.Int(args, 6);
			iWidthNew = bEventArgs.Int(args, 7);
		}
	}

	public partial class bRowEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "uRowNo", "uRecNo" })]
		public bRowEvent(params __Usual[] args) : base(bEventArgs.Std(args))
		{
			bEventArgs.Set(this, args);
			uRowNo = bEventArgs.Arg(args, 5);
			uRecNo = bEventArgs.Arg(args, 6);
		}
	}

	public partial class bRowResizeEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "uRowNo", "uRecNo", "iHeightOld", "iHeightNew" })]
		public bRowResizeEvent(params __Usual[] args) : base(args)
		{
			iHeightOld = bEventArgs.Int(args, 7);
			iHeightNew = bEventArgs.Int(args, 8);
		}
	}

	public partial class bRecordGroupEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "uRecNo" })]
		public bRecordGroupEvent(params __Usual[] args) : base(bEventArgs.Std(args))
		{
			bEventArgs.Set(this, args);
			uRecNo = bEventArgs.Arg(args, 5);
		}
	}

	public unsafe partial class bCellDragEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "iDragMode", "hDragOwner", "hDragData" })]
		public bCellDragEvent(params __Usual[] args) : base(bEventArgs.Std(args))
		{
			bEventArgs.Set(this, args);
			iDragMode = (uint)bEventArgs.Int(args, 5);
			hDragOwner = bEventArgs.Ptr(args, 6);
			hDragData = bEventArgs.Ptr(args, 7);
		}
	}

	public partial class bCellGroupEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "ocgiItem" })]
		public bCellGroupEvent(params __Usual[] args) : base(bEventArgs.Std(args))
		{
			bEventArgs.Set(this, args);
			ocgiItem = bEventArgs.Obj(args, 5) as bCellGroupItem;
		}
	}

	public partial class bCellSelectEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "iOptions", "oCell", "oBlockStart", "oBlockEnd" })]
		public bCellSelectEvent(params __Usual[] args) : base(bEventArgs.Std(args))
		{
			bEventArgs.Set(this, args);
			iOptions = (uint)bEventArgs.Int(args, 5);
			oCell = bEventArgs.Obj(args, 6) as bCell;
			oBlockStart = bEventArgs.Obj(args, 7) as bCell;
			oBlockEnd = bEventArgs.Obj(args, 8) as bCell;
		}
	}

	public partial class bCellToolTipEvent
	{
		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "symArea", "oCell", "oPosition", "cToolTip", "oColumn", "oRecordGroupLevel" })]
		public bCellToolTipEvent(params __Usual[] args) : base(bEventArgs.Std(args))
		{
			bEventArgs.Set(this, args);
			symArea = XSharp.RT.Functions.IsSymbol(bEventArgs.Arg(args, 5)) ? (__Symbol)bEventArgs.Arg(args, 5) : default;
			oCell = bEventArgs.Obj(args, 6) as bCell;
			oPosition = bEventArgs.Obj(args, 7) as Point;
			cToolTip = XSharp.RT.Functions.AsString(bEventArgs.Arg(args, 8));
			oColumn = bEventArgs.Obj(args, 9) as bBrowserColumn;
			oRecordGroupLevel = bEventArgs.Obj(args, 10) as bRecordGroupLevel;
		}
	}
}

namespace solreTor.bBrowser
{
	public unsafe partial class bBrush
	{
		/// <summary>A brush over a handle (lSystem: a system brush that is never deleted), over a system colour number, or as VO's Brush.</summary>
		[ClipperCallingConvention(new string[] { "uBrush", "lSystem" })]
		public bBrush(params __Usual[] args) : base(XSharp.RT.Functions.IsPtr(bEventArgs.Arg(args, 0)) || XSharp.RT.Functions.IsNumeric(bEventArgs.Arg(args, 0)) ? new __Usual[0] : args)
		{
			__Usual u = bEventArgs.Arg(args, 0);
			if (XSharp.RT.Functions.IsPtr(u))
			{
				hHandle = (void*)(IntPtr)u;
				lSystem = XSharp.RT.Functions.IsLogic(bEventArgs.Arg(args, 1)) && (bool)bEventArgs.Arg(args, 1);
			}
			else if (XSharp.RT.Functions.IsNumeric(u))
			{
				hHandle = VOWin32APILibrary.Functions.GetSysColorBrush((int)u);
				lSystem = true;
			}
		}

		protected void* hBrush
		{
			get => hHandle;
			set => hHandle = value;
		}
	}
}
