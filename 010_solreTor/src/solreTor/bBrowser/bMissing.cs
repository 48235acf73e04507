using System;
using VO;
using XSharp;
using XSharp.Internal;

namespace solreTor.bBrowser
{
	/// <summary>The record groups of a browser (levels of group headers over the records).</summary>
	public class bRecordGroup : XSharp.VObject
	{
		protected object oServer;

		public virtual bRecordGroupItemList ItemList { get; } = new bRecordGroupItemList();
		public virtual bItemList LevelList { get; } = new bItemList();
		public virtual int GroupHeaderCount => ItemList.GetGroupHeaderCount(0u);

		[ClipperCallingConvention(new string[] { "oServer", "lRead" })]
		public bRecordGroup(params __Usual[] args)
		{
			oServer = args != null && args.Length >= 1 ? __Usual.ToObject(args[0]) : null;
		}

		public bRecordGroup(object oServer, bool lRead)
		{
			this.oServer = oServer;
		}

		public virtual bool Use(params __Usual[] args)
		{
			oServer = args != null && args.Length >= 1 ? __Usual.ToObject(args[0]) : null;
			ItemList.Clear();
			return true;
		}

		public virtual bool Empty() => LevelList.Count == 0;
		public virtual bool ExistGroupHeaders() => LevelList.Count > 0 && ItemList.Count > 0;

		/// <summary>The group item of the current record, made or found for the given options.</summary>
		public virtual bRecordGroupItem Eval(uint iOptions) => null;

		public virtual __Usual Goto(__Usual iType, __Usual uRecNo, __Usual iLevelNo) => __Usual._NIL;

		public virtual bool RemoveItemFromGroup(__Usual uRecNo)
		{
			bRecordGroupItem oItem = ItemList.ItemFromRecNo(uRecNo, 1u);
			return oItem != null && ItemList.Delete(new __Usual(oItem));
		}
	}

	/// <summary>A level of record groups: how its group rows look and what they show.</summary>
	public class bRecordGroupLevel : XSharp.VObject
	{
		public virtual uint Options { get; set; }
		public virtual int GroupRowHeight { get; set; }
		public virtual bRecordGroupHeader GroupHeader { get; set; }
		public virtual bRecordGroupInfo GroupInfo { get; set; }
		public virtual __Usual GroupValue { get; set; }
		public virtual bViewStyle GroupView { get; set; }
		public virtual __Usual SubGroupValue { get; set; }
		public virtual bViewStyle SubGroupView { get; set; }
		public virtual __Usual SubRootValue { get; set; }

		public virtual bRecordGroupHeader GetGroupHeader() => GroupHeader;
		public virtual __Usual Info(int iInfo, __Usual uValue) => false;
	}

	/// <summary>The edit controls of the cell being edited.</summary>
	public class bCellEditSpec : XSharp.VObject
	{
		public virtual object Edit { get; set; }
		public virtual bCell EditCell { get; set; }
		public virtual object EditBox { get; set; }
	}

	/// <summary>A window registered for drag and drop of cells.</summary>
	public class bDragDropClient : XSharp.VObject
	{
		public virtual object Window { get; set; }
		public virtual uint DragDropMode { get; set; }
		public virtual object CommandOwner { get; set; }
	}

	/// <summary>Event of a mouse selection of a cell block.</summary>
	public class bCellDragSelectEvent : ControlEvent
	{
		protected __Usual[] auArgs;

		[ClipperCallingConvention(new string[] { "hWnd", "uMsg", "wParam", "lParam", "oWindow", "iOptions", "oCell", "oFrom", "oTo" })]
		public bCellDragSelectEvent(params __Usual[] args) : base(args)
		{
			auArgs = args;
		}
	}

	/// <summary>An edit with a drop-down choice list.</summary>
	public class bComboEdit : SingleLineEdit
	{
		[ClipperCallingConvention(new string[] { "oOwner", "uID", "oPoint", "oSize", "nStyle" })]
		public bComboEdit(params __Usual[] args) : base(args) { }

		public virtual int OnChoiceOpen(params __Usual[] args) => 0;
		public virtual int OnChoiceClose(params __Usual[] args) => 0;
	}
}

/// <summary>Codeblock over a two-argument comparison (sort blocks).</summary>
internal sealed class ColumnSortBlock : XSharp.CodeBlock
{
	public ColumnSortBlock(Delegate body, string source) : base(body, source) { }
}

/// <summary>Error handler delegate of a codeblock built by the compiler (error blocks).</summary>
internal delegate TResult ErrorHandler<T1, TResult>(T1 p0);

namespace solreTor.bBrowser
{
	public partial class bBrowser
	{
		private sealed partial class RowTopTracker
		{
			public int iTop;
		}
	}

	public partial class bCellGroupList
	{
		[ClipperCallingConvention(new string[] { "oOwner" })]
		public bCellGroupList(params __Usual[] args) : base()
		{
			oOwner = args != null && args.Length >= 1 ? __Usual.ToObject(args[0]) as bCellGroupItem : null;
		}
	}
}
