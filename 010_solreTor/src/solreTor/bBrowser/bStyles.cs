using VO;
using XSharp;
using XSharp.Internal;

namespace solreTor.bBrowser
{
	/// <summary>How an area of the browser looks: colours, font, grid, alignment and option bits.</summary>
	public class bViewStyle : XSharp.VObject
	{
		public virtual Color Foreground { get; set; }
		public virtual Brush Background { get; set; }
		public virtual Font Font { get; set; }
		public virtual bGrid Grid { get; set; }
		public virtual uint Options { get; set; }
		public virtual int Alignment { get; set; }
		public virtual uint AlphaBlendRatio { get; set; } = uint.MaxValue;

		[ClipperCallingConvention(new string[] { "oForeground", "oBackground", "oFont", "iAlignment", "oGrid", "iOptions" })]
		public bViewStyle(params __Usual[] args)
		{
			Foreground = __Usual.ToObject(bArguments.Argument(args, 0)) as Color;
			Background = __Usual.ToObject(bArguments.Argument(args, 1)) as Brush;
			Font = __Usual.ToObject(bArguments.Argument(args, 2)) as Font;
			Alignment = __Usual.ToObject(bArguments.Argument(args, 3)) == null ? 0 : (int)bArguments.Argument(args, 3);
			Grid = __Usual.ToObject(bArguments.Argument(args, 4)) as bGrid;
			Options = __Usual.ToObject(bArguments.Argument(args, 5)) == null ? 0u : (uint)bArguments.Argument(args, 5);
		}
	}

	/// <summary>Text alignment of an area.</summary>
	public class bTextStyle : bViewStyle
	{
		public bTextStyle(params __Usual[] args) : base(args) { }
	}

	/// <summary>The lines between cells: style, colour, spacing and alternating row backgrounds.</summary>
	public class bGrid : XSharp.VObject
	{
		public virtual int Style { get; set; }
		public virtual Color Foreground { get; set; }
		public virtual bSpacing InnerSpace { get; set; } = new bSpacing();
		public virtual bSpacing OuterSpace { get; set; } = new bSpacing();
		public virtual bItemList BackgroundList { get; } = new bItemList();

		[ClipperCallingConvention(new string[] { "iStyle", "oForeground" })]
		public bGrid(params __Usual[] args)
		{
			Style = __Usual.ToObject(bArguments.Argument(args, 0)) == null ? 0 : (int)bArguments.Argument(args, 0);
			Foreground = __Usual.ToObject(bArguments.Argument(args, 1)) as Color;
		}

		public virtual int Height => GetHeightOfStyle(Style);
		public virtual int Width => GetWidthOfStyle(Style);

		// Style 0 draws no line; every other style takes one pixel plus the spaces around it.
		public virtual int GetHeightOfStyle(int iStyle) => iStyle == 0 ? 0 : 1;
		public virtual int GetWidthOfStyle(int iStyle) => iStyle == 0 ? 0 : 1;
	}

	/// <summary>A frame around an area.</summary>
	public class bBorderStyle : XSharp.VObject
	{
		public virtual int Style { get; set; } = -1;
		public virtual bSpacing Thickness { get; set; }
		public virtual Color Foreground { get; set; }
	}

	/// <summary>Space in pixels on the four sides of an area.</summary>
	public class bSpacing : XSharp.VObject
	{
		public virtual int Left { get; set; }
		public virtual int Top { get; set; }
		public virtual int Right { get; set; }
		public virtual int Bottom { get; set; }
	}

	/// <summary>How the focused cell or row is marked.</summary>
	public class bFocusStyle : XSharp.VObject
	{
		public virtual Color Foreground { get; set; }
		public virtual Brush Background { get; set; }
	}

	/// <summary>How highlighted data is shown.</summary>
	public class bHighlightStyle : bViewStyle
	{
		public bHighlightStyle(params __Usual[] args) : base(args) { }
	}

	/// <summary>How a selected cell group is shown.</summary>
	public class bCellGroupItemStyle : bViewStyle
	{
		public bCellGroupItemStyle(params __Usual[] args) : base(args) { }
	}

	/// <summary>How the info of a record group is shown.</summary>
	public class bRecordGroupInfoStyle : bViewStyle
	{
		public bRecordGroupInfoStyle(params __Usual[] args) : base(args) { }
	}

	/// <summary>Images loaded for cells, by file name.</summary>
	public class bImageCache : XSharp.VObject
	{
		protected readonly bNameArray oImages = new bNameArray();
	}
}
