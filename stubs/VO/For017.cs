// Stand-in for the VO GUI classes: what 017 calls that the stand-in lacked (ToolBar:AddTipText/EnableDrag/EnableBands/AddBand/SetBandBackground, DataListView, the picture-edit helper of SingleLineEdit).
using XSharp;
using XSharp.Internal;

namespace VO
{
	public partial class ToolBar
	{
		private readonly System.Collections.Generic.Dictionary<int, string> aTipTexts = new System.Collections.Generic.Dictionary<int, string>();

		/// <summary>AddTipText(nButtonID, nMenuItemID, cText): the tool tip of a button (kept per button id).</summary>
		[ClipperCallingConvention(new string[] { "nButtonID", "nMenuItemID", "cText" })]
		public virtual __Usual AddTipText(params __Usual[] args)
		{
			aTipTexts[G.Int(G.Arg(args, 0))] = G.Str(G.Arg(args, 2));
			return true;
		}

		/// <summary>The tool tip AddTipText stored for a button id ("" if none).</summary>
		public virtual string __TipText(int nButtonID) => aTipTexts.TryGetValue(nButtonID, out var s) ? s : "";

		/// <summary>EnableDrag(lEnable): bands can be dragged; nothing to do without a screen.</summary>
		[ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableDrag(params __Usual[] args) => true;

		/// <summary>EnableBands(lEnable): the tool bar is a rebar with bands (or not).</summary>
		[ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableBands(params __Usual[] args)
		{
			lEnableBands = G.Arg(args, 0).IsNil || G.Logic(G.Arg(args, 0));
			return true;
		}

		/// <summary>AddBand(symBand, oControl, nPos, nMinWidth, nMinHeight, cText): a control in a band of the rebar (the control is already the tool bar's child).</summary>
		[ClipperCallingConvention(new string[] { "symBand", "oControl", "nPos", "nMinWidth", "nMinHeight", "cText" })]
		public virtual __Usual AddBand(params __Usual[] args)
		{
			aChildren.Add(new __VOToolBarChild(G.Arg(args, 0)));
			return true;
		}

		/// <summary>SetBandBackground(symTB, oBitmap): a band's background picture; nothing is drawn here.</summary>
		[ClipperCallingConvention(new string[] { "symTB", "oBitmap" })]
		public virtual __Usual SetBandBackground(params __Usual[] args) => true;
	}

	/// <summary>VO's picture-edit helper of a SingleLineEdit (oEditString); the stand-in edits without a picture, so a control has none.</summary>
	public class __FormattedString : VObject
	{
		public bool lEndKey;
		public virtual bool IsEditPos(int nPos) => true;
		public virtual int NextEditPos(int nPos) => nPos + 1;
		public virtual int PrevEditPos(int nPos) => System.Math.Max(nPos - 1, 0);
	}

	/// <summary>A list view that shows the rows of a data server (VO DataListView): columns from the server's fields, rows cached by index.</summary>
	public class DataListView : ListView
	{
		protected new __Array aColumns = new __Array();
		protected __Array aCache = new __Array();
		protected DataServer oDLVServer;

		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
		public DataListView(params __Usual[] args) : base(args) { }

		/// <summary>Fills the cache entry of a row (1-based) from the server's record.</summary>
		public virtual void __FillCacheItem(int iIndex) { }

		/// <summary>A field of the server's current record.</summary>
		public virtual __Usual FIELDGET(__Usual uField) => oDLVServer == null ? __Usual._NIL : oDLVServer.FIELDGET(uField);
	}
}
