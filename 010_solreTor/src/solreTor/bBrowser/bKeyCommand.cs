/*
 * Maps keyboard hot keys to methods sent to an owner object, and evaluates per-cell conditions
 * that pick colors, editability or a font for a grid column. Each condition class stores either a
 * symbol naming a server method or a codeblock; a string condition is compiled into a codeblock
 * taking Server, Column, Row and RecNo. Each list class walks its items in order and stops at the
 * first condition whose result is not empty. During that walk it installs a BreakCodeblock as the
 * error block, so an error inside a condition ends the loop and is absorbed by the empty catch. It
 * then restores the previous error block.
 */
using System;
using XSharp;
using XSharp.Internal;
using XSharp.RT;

namespace solreTor.bBrowser
{
	/// <summary>
	/// Codeblock used as temporary error block; it breaks out of the current sequence.
	/// </summary>
	internal sealed class BreakCodeblock : CodeBlock
	{
		/// <summary>
		/// True only when a non-null delegate was supplied. The parameterless constructor leaves it
		/// false, so Eval then breaks on every call.
		/// </summary>
		private readonly bool lBody;

		/// <summary>
		/// No delegate is passed. The source string only describes the behaviour, because Eval
		/// never runs a body in this case.
		/// </summary>
		public BreakCodeblock() : base((Delegate)null, "{|| _Break(NIL)}")
		{
		}

		public BreakCodeblock(Delegate body, string source) : base(body, source)
		{
			lBody = body != null;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			// Without a body, the arguments (such as the error object handed over by the runtime)
			// are ignored, and _Break(NIL) is raised to leave the surrounding sequence.
			return lBody ? base.Eval(args) : Functions._Break(__Usual._NIL);
		}
	}

	/// <summary>
	/// The bKeyCommand class.  This class implements a function wrapper which can
	/// be used in conjunction with the keyboard hot key logic.
	/// </summary>
	public partial class bKeyCommand : VO.HotKey
	{
		// Fields
		protected object oOwner;
		/// <summary>
		/// Name of the method sent to oOwner when the hot key fires.
		/// </summary>
		protected __Symbol symCommand;
		/// <summary>
		/// Arguments spread into that method call. An empty array means the method is called with
		/// no arguments.
		/// </summary>
		protected __Array auArgument;

		// Properties
		public virtual __Usual ArgumentList
		{
			get
			{
				return auArgument;
			}
		}

		public virtual __Symbol Command
		{
			get
			{
				return symCommand;
			}
		}

		public virtual object Owner
		{
			get
			{
				return oOwner;
			}
		}

		// Methods
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Eval(params __Usual[] args)
		{
			__Usual xRet = default(__Usual);

			// If the owner has no method by that name, nothing is sent and Eval returns the
			// default NIL. The args parameter itself is not used.
			if (Functions.IsMethod(oOwner, (string)symCommand))
			{
				if (Functions.Empty(auArgument))
				{
					// With no stored arguments, the method is sent with an empty argument list.
					xRet = Functions.Send(new __Usual(oOwner), symCommand, new __Usual[0]);
				}
				else
				{
					// Otherwise _SendClassParams passes each element of auArgument as a separate
					// argument.
					xRet = Functions._SendClassParams(oOwner, (string)symCommand, auArgument);
				}
			}
			return xRet;
		}
	}

	public class bKeyCommandList : bItemList
	{
		// Methods
		public override bool Delete(__Usual uItem)
		{
			// if uItem is symbol, then try to delete by command directly
			// else try to call base version
			bool lReturn = false;

			// A non-symbol item is handled by bItemList. A symbol is matched against each
			// command's name instead.
			if (!Functions.IsSymbol(uItem))
			{
				lReturn = base.Delete(uItem);
			}
			else
			{
				for (int i = 1; i <= iItemCount; i++)
				{
					// Each stored item is cast to bKeyCommand, so the list must hold only
					// commands.
					bKeyCommand oCmd = (bKeyCommand)__Usual.ToObject(aoItem[i - 1]);
					if (__Usual.__InexactEquals(oCmd.Command, uItem))
					{
						// base.Delete receives the 1-based position. Only the first command with a
						// matching name is removed, and later duplicates stay. With no match, the
						// result stays false.
						lReturn = base.Delete(i);
						break;
					}
				}
			}
			return lReturn;
		}

		/// <summary>
		/// A command matches only when its key and its Alt, Shift and Ctrl flags all equal the
		/// arguments. For example, iKey 13 with lCtrl true matches a command with Key 13 and
		/// CtrlKey true only if its AltKey and ShiftKey are false.
		/// </summary>
		public virtual __Usual Eval(byte iKey, bool lAlt = false, bool lShift = false, bool lCtrl = false, bool lExt = false)
		{
			__Usual xRet = default(__Usual);
			bKeyCommand oCurCommand = null;

			for (int i = 1; i <= iItemCount; i++)
			{
				bKeyCommand oCmd = (bKeyCommand)__Usual.ToObject(aoItem[i - 1]);
				if (__Usual.__InexactEquals(oCmd.Key, (__Usual)iKey)
					&& __Usual.__InexactEquals(oCmd.AltKey, (__Usual)lAlt)
					&& __Usual.__InexactEquals(oCmd.ShiftKey, (__Usual)lShift)
					&& __Usual.__InexactEquals(oCmd.CtrlKey, (__Usual)lCtrl))
				{
					// The first matching command wins, so an earlier registration shadows a later
					// one for the same combination.
					oCurCommand = oCmd;
					break;
				}
			}
			// If nothing matches, NIL is returned and no command runs.
			if (oCurCommand != null)
			{
				xRet = oCurCommand.Eval();
			}
			return xRet;
		}

		[ClipperCallingConvention(new string[] { "uItem" })]
		public override __Usual Exist(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			// A missing argument becomes NIL. NIL is not a symbol, so that case falls through to
			// the base lookup.
			__Usual uItem = nArgs >= 1 ? args[0] : __Usual._NIL;
			bool xRet = false;

			if (!Functions.IsSymbol(uItem))
			{
				xRet = (bool)base.Exist(uItem);
			}
			else
			{
				for (int i = 1; i <= iItemCount; i++)
				{
					bKeyCommand oCmd = (bKeyCommand)__Usual.ToObject(aoItem[i - 1]);
					// Names are compared with inexact equality, as in Delete.
					if (__Usual.__InexactEquals(oCmd.Command, uItem))
					{
						xRet = true;
						break;
					}
				}
			}
			return xRet;
		}
	}

	/// <summary>
	/// Stores a value property spec to apply to a column for the given condition in a bBrowser-grid.
	/// </summary>
	/// <seealso cref="bColorConditionList"/>
	public class bColorCondition
	{
		// Fields
		protected object oServer;
		/// <summary>
		/// Each color field stays null unless set. A null field leaves the default color in place
		/// when GetColorSpec applies this condition.
		/// </summary>
		protected VO.Color oForeground;
		protected VO.Brush oBackground;
		protected VO.Color oInactiveSelectedForeground;
		protected VO.Brush oInactiveSelectedBackground;
		protected VO.Color oSelectedForeground;
		protected VO.Brush oSelectedBackground;

		// Properties
		public virtual VO.Brush Background
		{
			get { return oBackground; }
			set { oBackground = value; }
		}

		public virtual VO.Color Foreground
		{
			get { return oForeground; }
			set { oForeground = value; }
		}

		public virtual VO.Brush InactiveSelectedBackground
		{
			get { return oInactiveSelectedBackground; }
			set { oInactiveSelectedBackground = value; }
		}

		public virtual VO.Color InactiveSelectedForeground
		{
			get { return oInactiveSelectedForeground; }
			set { oInactiveSelectedForeground = value; }
		}

		public virtual VO.Brush SelectedBackground
		{
			get { return oSelectedBackground; }
			set { oSelectedBackground = value; }
		}

		public virtual VO.Color SelectedForeground
		{
			get { return oSelectedForeground; }
			set { oSelectedForeground = value; }
		}
		// End Properties

		protected __Usual uCondition = __Usual._NIL;

		/// <summary>
		/// Only the first four parameters are accepted here. The selected and inactive-selected
		/// colors are set through properties.
		/// </summary>
		[ClipperCallingConvention(new string[] { "uCondition", "oServer", "oForeground", "oBackground" })]
		public bColorCondition(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual uCondition = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual oServer = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual oForeground = nArgs >= 3 ? args[2] : __Usual._NIL;
			__Usual oBackground = nArgs >= 4 ? args[3] : __Usual._NIL;

			if (Functions.IsString(uCondition))
			{
				// For example, "Column == 2" becomes {|Server, Column, Row, RecNo| Column == 2}.
				// The condition is compiled once here rather than on every evaluation.
				this.uCondition = Functions.Evaluate("{|Server, Column, Row, RecNo| " + (string)uCondition + "}");
			}
			else
			{
				this.uCondition = uCondition;
			}
			// Arguments that are not objects leave the server and colors null.
			if (Functions.IsObject(oServer))
			{
				this.oServer = __Usual.ToObject(oServer);
			}
			if (Functions.IsObject(oForeground))
			{
				this.oForeground = (VO.Color)__Usual.ToObject(oForeground);
			}
			if (Functions.IsObject(oBackground))
			{
				this.oBackground = (VO.Brush)__Usual.ToObject(oBackground);
			}
		}

		[ClipperCallingConvention(new string[] { "iColumn", "uRowNo", "uRecNo" })]
		public virtual __Usual Eval(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual iColumn = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual uRowNo = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual uRecNo = nArgs >= 3 ? args[2] : __Usual._NIL;
			__Usual xRet;

			// When the condition is a symbol the server implements, the method is sent to the
			// server with column, row and record number. The server is the receiver here, not the
			// first argument.
			if (Functions.IsSymbol(uCondition) && Functions.IsMethodUsual(new __Usual(oServer), (string)uCondition))
			{
				// call method of server
				xRet = Functions.Send(new __Usual(oServer), uCondition, iColumn, uRowNo, uRecNo);
			}
			else
			{
				// Eval valueblock
				xRet = Functions.Eval(uCondition, new __Usual(oServer), iColumn, uRowNo, uRecNo);
			}
			// Any non-empty result counts as a match for the list. An array result can also supply
			// colors directly.
			return xRet;
		}
	}

	public class bColorConditionList : bItemList
	{
		// Methods
		[ClipperCallingConvention(new string[] { "oForeground", "oBackground", "iColumn", "uRowNo", "uRecNo" })]
		public virtual __Usual GetColorSpec(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual oForeground = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual oBackground = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual iColumn = nArgs >= 3 ? args[2] : __Usual._NIL;
			__Usual uRowNo = nArgs >= 4 ? args[3] : __Usual._NIL;
			__Usual uRecNo = nArgs >= 5 ? args[4] : __Usual._NIL;
			int iMatch = 0;
			__Usual xDlgValue = default(__Usual);
			// The six slots are, in order: foreground, background, selected foreground, selected
			// background, inactive selected foreground, inactive selected background.
			__Array aClr = Functions.ArrayCreate(6);

			// pre-init fields
			Functions.AFill(aClr, new __Usual((object)null), __Usual._NIL, __Usual._NIL);
			// The caller's colors are the defaults for the first two slots. The other four slots
			// stay null unless a match supplies them.
			aClr[0] = oForeground;
			aClr[1] = oBackground;

			// cycle thru color-conditions
			if (iItemCount > 0)
			{
				// The returned previous error block is kept so it can be reinstated after the
				// loop.
				__Usual oOldErrorBlock = Functions.ErrorBlock(new BreakCodeblock());
				try
				{
					for (int i = 1; i <= iItemCount; i++)
					{
						// Eval is sent late-bound, so each item only needs an Eval method taking
						// column, row and record number.
						xDlgValue = Functions.Send(aoItem[i - 1], "Eval", iColumn, uRowNo, uRecNo);
						if (!Functions.Empty(xDlgValue))
						{
							iMatch = i;
							break;
						}
					}
				}
				catch (Exception)
				{
				}
				// This runs whether the loop ended normally or through the swallowed exception, so
				// the caller's error handling is always restored.
				Functions.ErrorBlock((Codeblock)__Usual.ToObject(oOldErrorBlock));

				// iMatch is 1-based. When it is zero (empty result everywhere, or an error before
				// any match), the defaults are returned unchanged.
				if (iMatch > 0)
				{
					bColorCondition oMatch = (bColorCondition)__Usual.ToObject(aoItem[iMatch - 1]);
					// Properties of the matching condition override the defaults slot by slot, but
					// only when they are set.
					if (oMatch.Foreground != null)
					{
						aClr[0] = new __Usual(oMatch.Foreground);
					}
					if (oMatch.Background != null)
					{
						aClr[1] = new __Usual(oMatch.Background);
					}
					if (oMatch.SelectedForeground != null)
					{
						aClr[2] = new __Usual(oMatch.SelectedForeground);
					}
					if (oMatch.SelectedBackground != null)
					{
						aClr[3] = new __Usual(oMatch.SelectedBackground);
					}
					if (oMatch.InactiveSelectedForeground != null)
					{
						aClr[4] = new __Usual(oMatch.InactiveSelectedForeground);
					}
					if (oMatch.InactiveSelectedBackground != null)
					{
						aClr[5] = new __Usual(oMatch.InactiveSelectedBackground);
					}
					// An array result overrides again by position, after the properties. For
					// example, a result of {NIL, oBrush} replaces only the background, with oBrush
					// winning over the condition's own Background. A two-element array cannot
					// affect slots 2 to 5.
					if (Functions.IsArray(xDlgValue))
					{
						__Array aValue = (__Array)xDlgValue;
						uint n = Functions.ALen(aValue);
						if (n >= 1 && !Functions.Empty(aValue[0]))
						{
							aClr[0] = aValue[0];
						}
						if (n >= 2 && !Functions.Empty(aValue[1]))
						{
							aClr[1] = aValue[1];
						}
						if (n >= 3 && !Functions.Empty(aValue[2]))
						{
							aClr[2] = aValue[2];
						}
						if (n >= 4 && !Functions.Empty(aValue[3]))
						{
							aClr[3] = aValue[3];
						}
						if (n >= 5 && !Functions.Empty(aValue[4]))
						{
							aClr[4] = aValue[4];
						}
						if (n >= 6 && !Functions.Empty(aValue[5]))
						{
							aClr[5] = aValue[5];
						}
					}
				}
			}
			return aClr;
		}
	}

	/// <summary>
	/// Stores an edit property spec to apply to a column for the given condition in a bBrowser-grid.
	/// </summary>
	/// <seealso cref="bEditConditionList"/>
	public class bEditCondition
	{
		// Fields
		protected object oServer;
		/// <summary>
		/// Defaults to false. The constructor sets it only from a logical argument.
		/// </summary>
		protected bool lEditable;

		// Properties
		public virtual bool Editable
		{
			get
			{
				return lEditable;
			}
			set
			{
				lEditable = value;
			}
		}

		protected __Usual uCondition = __Usual._NIL;

		// Methods
		[ClipperCallingConvention(new string[] { "uCondition", "oServer", "lEditable" })]
		public bEditCondition(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual uCondition = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual oServer = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual lEditable = nArgs >= 3 ? args[2] : __Usual._NIL;

			if (Functions.IsString(uCondition))
			{
				// Compiled the same way as in bColorCondition, with parameters Server, Column, Row
				// and RecNo.
				this.uCondition = Functions.Evaluate("{|Server, Column, Row, RecNo| " + (string)uCondition + "}");
			}
			else
			{
				this.uCondition = uCondition;
			}
			if (Functions.IsObject(oServer))
			{
				this.oServer = __Usual.ToObject(oServer);
			}
			if (Functions.IsLogic(lEditable))
			{
				this.lEditable = (bool)lEditable;
			}
		}

		[ClipperCallingConvention(new string[] { "iColumn", "uRowNo", "uRecNo" })]
		public virtual __Usual Eval(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual iColumn = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual uRowNo = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual uRecNo = nArgs >= 3 ? args[2] : __Usual._NIL;
			__Usual xRet;

			// Dispatch rule is identical to bColorCondition.Eval: a server method named by the
			// symbol, otherwise evaluation of the block with the server first.
			if (Functions.IsSymbol(uCondition) && Functions.IsMethodUsual(new __Usual(oServer), (string)uCondition))
			{
				// call method of server
				xRet = Functions.Send(new __Usual(oServer), uCondition, iColumn, uRowNo, uRecNo);
			}
			else
			{
				// Eval valueblock
				xRet = Functions.Eval(uCondition, new __Usual(oServer), iColumn, uRowNo, uRecNo);
			}
			return xRet;
		}
	}

	public class bEditConditionList : bItemList
	{
		[ClipperCallingConvention(new string[] { "iColumn", "uRowNo", "uRecNo" })]
		public virtual __Usual GetEditSpec(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual iColumn = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual uRowNo = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual uRecNo = nArgs >= 3 ? args[2] : __Usual._NIL;
			// Stays NIL when the list is empty, no condition matches, or an error breaks the loop.
			// The caller can therefore tell "no rule" from an explicit false.
			__Usual xRet = default(__Usual);
			__Usual xDlgValue;

			if (iItemCount > 0)
			{
				__Usual oOldErrorBlock = Functions.ErrorBlock(new BreakCodeblock());
				try
				{
					for (int i = 1; i <= iItemCount; i++)
					{
						xDlgValue = Functions.Send(aoItem[i - 1], "Eval", iColumn, uRowNo, uRecNo);
						if (!Functions.Empty(xDlgValue))
						{
							// The stored Editable flag is returned, not the condition's result.
							// The condition only decides whether this rule applies.
							xRet = ((bEditCondition)__Usual.ToObject(aoItem[i - 1])).Editable;
							break;
						}
					}
				}
				catch (Exception)
				{
				}
				// Restored after the try so a failing condition cannot leave the BreakCodeblock
				// installed.
				Functions.ErrorBlock((Codeblock)__Usual.ToObject(oOldErrorBlock));
			}
			return xRet;
		}
	}

	/// <summary>
	/// Stores a font property spec to apply to a column for the given condition in a bBrowser-grid.
	/// </summary>
	/// <seealso cref="bFontConditionList"/>
	public class bFontCondition
	{
		// Fields
		protected object oServer;
		/// <summary>
		/// Font used when the condition result is not itself a font.
		/// </summary>
		protected VO.Font oFont;

		// Properties
		public virtual VO.Font Font
		{
			get { return oFont; }
			set { oFont = value; }
		}
		// end properties

		protected __Usual uCondition = __Usual._NIL;

		[ClipperCallingConvention(new string[] { "uCondition", "oServer", "oFont" })]
		public bFontCondition(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual uCondition = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual oServer = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual oFont = nArgs >= 3 ? args[2] : __Usual._NIL;

			if (Functions.IsString(uCondition))
			{
				// Same compilation as the other condition classes.
				this.uCondition = Functions.Evaluate("{|Server, Column, Row, RecNo| " + (string)uCondition + "}");
			}
			else
			{
				this.uCondition = uCondition;
			}
			if (Functions.IsObject(oServer))
			{
				this.oServer = __Usual.ToObject(oServer);
			}
			if (Functions.IsObject(oFont))
			{
				this.oFont = (VO.Font)__Usual.ToObject(oFont);
			}
		}

		[ClipperCallingConvention(new string[] { "iColumn", "uRowNo", "uRecNo" })]
		public virtual __Usual Eval(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual iColumn = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual uRowNo = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual uRecNo = nArgs >= 3 ? args[2] : __Usual._NIL;
			__Usual xRet;

			// Same dispatch as the other condition classes. The result may itself be a font
			// object, which GetFontSpec uses directly.
			if (Functions.IsSymbol(uCondition) && Functions.IsMethodUsual(new __Usual(oServer), (string)uCondition))
			{
				// call method of server
				xRet = Functions.Send(new __Usual(oServer), uCondition, iColumn, uRowNo, uRecNo);
			}
			else
			{
				// Eval valueblock
				xRet = Functions.Eval(uCondition, new __Usual(oServer), iColumn, uRowNo, uRecNo);
			}
			return xRet;
		}
	}

	public class bFontConditionList : bItemList
	{
		// Methods
		[ClipperCallingConvention(new string[] { "iColumn", "uRowNo", "uRecNo" })]
		public virtual __Usual GetFontSpec(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual iColumn = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual uRowNo = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual uRecNo = nArgs >= 3 ? args[2] : __Usual._NIL;
			// Null means no font was chosen. In that case the returned usual wraps null.
			VO.Font oFont = null;
			__Usual xDlgValue;

			if (iItemCount > 0)
			{
				__Usual oOldErrorBlock = Functions.ErrorBlock(new BreakCodeblock());
				try
				{
					for (int i = 1; i <= iItemCount; i++)
					{
						xDlgValue = Functions.Send(aoItem[i - 1], "Eval", iColumn, uRowNo, uRecNo);
						if (!Functions.Empty(xDlgValue))
						{
							// A condition that returns a Font instance supplies the font directly
							// and takes precedence over the stored one.
							if (Functions.IsInstanceOfUsual(xDlgValue, "FONT"))
							{
								oFont = (VO.Font)__Usual.ToObject(xDlgValue);
							}
							else
							{
								bFontCondition oCondition = (bFontCondition)__Usual.ToObject(aoItem[i - 1]);
								// If the matching condition has no stored font, oFont stays null.
								// The loop still stops, so later conditions are not consulted.
								if (oCondition.Font != null)
								{
									oFont = oCondition.Font;
								}
							}
							break;
						}
					}
				}
				catch (Exception)
				{
				}
				// The previous error block is reinstated here, as in the other list classes.
				Functions.ErrorBlock((Codeblock)__Usual.ToObject(oOldErrorBlock));
			}
			return new __Usual(oFont);
		}
	}
}
