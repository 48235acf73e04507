/*
 * Describes bBrowser columns: their width, caption and look, and for data columns the value of
 * each record and the text shown for it. bBrowserColumn keeps the width and the visual properties.
 * bDataColumn adds a server and either a field or an expression: the constructor resolves the
 * field position once, and FieldName, Value and the caption all read from that cached position.
 * bGroupColumn holds a list of columns. bCompoundValue joins a leading part with values added to
 * it later.
 */
using System;
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
	/// <summary>A column of a bBrowser: caption, width and look.</summary>
	public class bBrowserColumn : XSharp.VObject
	{
		protected object oOwner;
		/// <summary>
		/// Width in pixels; SetWidth, the Width property and GetWidth all read and write this one
		/// field.
		/// </summary>
		protected uint iWidth = 80;

		public virtual __Usual Caption { get; set; } = "";
		public virtual bViewStyle DataView { get; set; }
		public virtual bViewStyle CaptionView { get; set; }
		public virtual uint Flags { get; set; }
		public virtual bGroupColumn GroupColumn { get; set; }
		public virtual uint CaptionSortMarker { get; set; }
		public virtual bool CaptionHighlighted { get; set; }
		public virtual bool Resizable { get; set; } = true;
		public virtual object Owner => oOwner;
		public virtual bool Visible { get; set; }

		/// <summary>Sets the width (in pixels); true when it changed.</summary>
		public virtual bool SetWidth(uint iNewWidth, uint iOptions)
		{
			// Compared before assigning so the caller can tell whether to redraw; iOptions is not
			// consulted.
			bool lChanged = iWidth != iNewWidth;
			iWidth = iNewWidth;
			return lChanged;
		}

		public virtual uint Width
		{
			get => iWidth;
			set => iWidth = value;
		}

		/// <summary>The width of the column; the flags ask for parts of it (here the whole column).</summary>
		public virtual int GetWidth(uint iFlags) => (int)iWidth;

		/// <summary>
		/// Zero when the column has no data view or the view has no grid.
		/// </summary>
		public virtual int GetGridSize(__Symbol symArea, uint iFlags) => DataView?.Grid?.Width ?? 0;

		public virtual Range GetMinMaxWidth() => new Range(0, int.MaxValue);

		/// <summary>The width the column takes when offered iNewWidth (within its minimum and maximum).</summary>
		public virtual int AdjustWidth(int iNewWidth)
		{
			Range r = GetMinMaxWidth();
			// Clamps into the range: with the default range of 0 to int.MaxValue, -5 gives 0 and
			// 120 stays 120.
			return Math.Max((int)r.Min, Math.Min((int)r.Max, iNewWidth));
		}

		public virtual bool Destroy()
		{
			// Only the owner link is cleared; the other properties keep their values.
			oOwner = null;
			return true;
		}
	}

	/// <summary>
	/// A column showing a field of the server (#FIELD) or the value of a codeblock over the server (#EXPRESSION).
	/// </summary>
	public class bDataColumn : bBrowserColumn
	{
		protected object oServer;
		protected __Usual uField;
		protected __Symbol symType;
		protected __Usual uContext;
		/// <summary>
		/// One-based position of uField in the server, cached by UpdateFieldNo; zero means no field
		/// is resolved.
		/// </summary>
		protected uint iFieldNo;
		protected HyperLabel oHyperLabel;

		public virtual __Usual ValueTransformList { get; set; }
		public virtual __Symbol ViewValueAs { get; set; }
		public virtual bool DataHighlighted { get; set; }
		public virtual string ValType { get; set; } = "C";
		public virtual int Alignment { get; set; }
		public virtual bool Editable { get; set; } = true;
		public virtual bool Selectable { get; set; } = true;
		public virtual uint EditStartFlags { get; set; }
		public virtual __Usual Picture { get; set; }

		[ClipperCallingConvention(new string[] { "oOwner", "oServer", "uField", "symType", "uContext" })]
		public bDataColumn(params __Usual[] args)
		{
			int n = args == null ? 0 : args.Length;
			oOwner = n >= 1 ? __Usual.ToObject(args[0]) : null;
			oServer = n >= 2 ? __Usual.ToObject(args[1]) : null;
			uField = n >= 3 ? args[2] : __Usual._NIL;
			// A missing fourth argument, or one that is not a symbol, makes this a #FIELD column.
			symType = n >= 4 && IsSymbol(args[3]) ? (__Symbol)args[3] : new __Symbol("FIELD");
			uContext = n >= 5 ? args[4] : __Usual._NIL;
			// Only field columns with a server get a caption, hyperlabel and type from the server;
			// expression columns keep the defaults ("C", width 80, caption "").
			if (symType == new __Symbol("FIELD") && oServer != null)
			{
				UpdateFieldNo();
				string cName = FieldName;
				oHyperLabel = new HyperLabel(new __Symbol(cName), cName);
				Caption = cName;
				// DBStruct rows are read as {name, type, length, ...}, so index 1 is the type and
				// index 2 the length.
				__Array aStruct = (__Array)__Usual.ToObject(IVarGet(oServer, "DBStruct"));
				if (aStruct != null && iFieldNo >= 1 && iFieldNo <= aStruct.Length)
				{
					__Array aField = (__Array)__Usual.ToObject(aStruct[(int)iFieldNo - 1]);
					ValType = (string)aField[1];
					// Eight pixels per character, clamped to 40..300: length 10 gives 80, length 2
					// gives 40 (not 16) and length 50 gives 300 (not 400).
					iWidth = (uint)Math.Max(40, Math.Min(300, (int)aField[2] * 8));
					// Numeric fields get alignment 1 and all other types get 0.
					Alignment = ValType == "N" ? 1 : 0;
				}
			}
		}

		public virtual HyperLabel HyperLabel
		{
			get => oHyperLabel;
			set
			{
				oHyperLabel = value;
				// Takes the label's caption only while Caption is still an empty string, so an
				// explicit caption is never overwritten.
				if (value != null && IsString(Caption) && Empty(Caption))
				{
					Caption = value.Caption;
				}
			}
		}

		/// <summary>
		/// Prefers the hyperlabel's name, which may differ from the field name once HyperLabel is
		/// replaced.
		/// </summary>
		public virtual __Symbol NameSym => oHyperLabel != null ? oHyperLabel.NameSym : new __Symbol(FieldName);
		public virtual __Symbol FieldSym => new __Symbol(FieldName);

		/// <summary>The server's name of the field shown, empty for an expression column.</summary>
		public virtual string FieldName
		{
			get
			{
				// Any of these cases means there is no resolved field to name.
				if (symType != new __Symbol("FIELD") || oServer == null || iFieldNo == 0)
				{
					return "";
				}
				return XSharp.Core.Functions.AllTrim((string)__InternalSend(oServer, "FieldName", iFieldNo));
			}
		}

		/// <summary>The value of the current record: the field, or the codeblock evaluated with (server, context).</summary>
		public virtual __Usual Value
		{
			get
			{
				if (symType == new __Symbol("FIELD"))
				{
					// An unresolved field position yields NIL rather than a call to the server.
					return iFieldNo == 0 ? __Usual._NIL : __InternalSend(oServer, "FIELDGET", iFieldNo);
				}
				object oBlock = __Usual.ToObject(uField);
				if (oBlock is Codeblock)
				{
					// The codeblock is called with the server and the context given at
					// construction; a non-block uField is returned as a constant.
					return Eval(uField, new __Usual(oServer), uContext);
				}
				return uField;
			}
			set
			{
				// Assignments to expression columns, or to field columns whose position is
				// unresolved, are silently ignored.
				if (symType == new __Symbol("FIELD") && iFieldNo != 0)
				{
					__InternalSend(oServer, "FIELDPUT", iFieldNo, value);
				}
			}
		}

		/// <summary>
		/// Asks the server only if it exposes a Deleted access, so servers without one report
		/// false.
		/// </summary>
		public virtual bool Deleted => oServer != null && IsAccess(oServer, "Deleted") && (bool)IVarGet(oServer, "Deleted");

		/// <summary>The text shown for a value: its entry in ValueTransformList ({text, value} pairs), else its string form.</summary>
		public virtual string Transform(__Usual uValue)
		{
			if (IsArray(ValueTransformList))
			{
				__Array aList = (__Array)ValueTransformList;
				// The first pair whose value matches inexactly wins: with {{"Yes", .T.}, {"No",
				// .F.}}, .T. becomes "Yes"; pairs shorter than two elements are skipped.
				for (int i = 0; i < aList.Length; i++)
				{
					__Array aPair = (__Array)__Usual.ToObject(aList[i]);
					if (aPair != null && aPair.Length >= 2 && __Usual.__InexactEquals(aPair[1], uValue))
					{
						return (string)aPair[0];
					}
				}
			}
			object o = __Usual.ToObject(uValue);
			// With no match, only strings, numbers, dates and logics get text; NIL, codeblocks and
			// other objects give "".
			if (o == null || o is Codeblock || (!IsString(uValue) && !IsNumeric(uValue) && !IsDate(uValue) && !IsLogic(uValue)))
			{
				return "";
			}
			if (IsLogic(uValue))
			{
				// Logics become "T" or "F".
				return (bool)uValue ? "T" : "F";
			}
			return XSharp.Core.Functions.AllTrim(AsString(uValue));
		}

		public virtual bool UpdateFieldNo()
		{
			if (symType == new __Symbol("FIELD") && oServer != null)
			{
				// Re-resolves the position by name, for example after the server changes; a result
				// of zero makes FieldName empty and Value NIL.
				iFieldNo = (uint)__InternalSend(oServer, "FieldPos", uField);
			}
			// Returns true whether or not a position was looked up.
			return true;
		}

		public virtual bool IsHeightVariable() => false;
		/// <summary>
		/// This column reports no conditional colour, font, grid, edit or select rules, so the
		/// Get*Spec methods below return NIL, and GetSelectSpec returns true so that every cell can
		/// be selected.
		/// </summary>
		public virtual bool ExistColorConditions() => false;
		public virtual bool ExistFontConditions() => false;
		public virtual bool ExistGridConditions() => false;
		public virtual bool ExistEditConditions() => false;
		public virtual bool ExistSelectConditions() => false;
		public virtual __Usual GetColorSpec(int iColumn, __Usual uRowNo, __Usual uRecNo) => __Usual._NIL;
		public virtual __Usual GetFontSpec(int iColumn, __Usual uRowNo, __Usual uRecNo) => __Usual._NIL;
		public virtual __Usual GetGridSpec(int iColumn, __Usual uRowNo, __Usual uRecNo) => __Usual._NIL;
		public virtual __Usual GetEditSpec(__Usual iColumn, __Usual uRowNo, __Usual uRecNo) => __Usual._NIL;
		public virtual __Usual GetSelectSpec(int iColumn, __Usual uRecNo) => true;
	}

	/// <summary>A column whose value the column itself holds, not a server field.</summary>
	public class bVirtualColumn : bDataColumn
	{
		public bVirtualColumn(params __Usual[] args) : base(args) { }
	}

	/// <summary>A column that groups other columns under one caption.</summary>
	public class bGroupColumn : bBrowserColumn
	{
		protected __Array aoColumn = new __Array();

		/// <summary>
		/// symKind is not consulted, and the stored array itself is returned.
		/// </summary>
		public virtual __Usual GetColumnList(__Usual symKind) => aoColumn;
	}

	/// <summary>A value made of parts, each drawn at its own place: {value, origin, size, ..., font}.</summary>
	public class bCompoundValue : XSharp.VObject
	{
		protected __Array auValue = new __Array();
		protected __Usual[] auPart;

		public bCompoundValue(params __Usual[] args)
		{
			// A null argument list becomes an empty array so ToString can test Length safely.
			auPart = args ?? new __Usual[0];
		}

		public virtual __Usual AddValue(params __Usual[] args)
		{
			// Only the first argument is stored, and a call without arguments adds NIL.
			auValue.Add(args != null && args.Length >= 1 ? args[0] : __Usual._NIL);
			return true;
		}

		public override string ToString()
		{
			// The first constructor part comes first, then each added value in order: a part of
			// "A" with 1 and "b" added gives "A1b"; null entries add nothing.
			string c = auPart.Length >= 1 ? __Usual.ToObject(auPart[0])?.ToString() ?? "" : "";
			for (int i = 0; i < auValue.Length; i++)
			{
				c += __Usual.ToObject(auValue[i])?.ToString() ?? "";
			}
			return c;
		}
	}
}
