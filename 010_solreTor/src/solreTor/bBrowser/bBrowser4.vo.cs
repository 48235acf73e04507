/*
 * Sets and clears behaviour bits in the browser's iFlags and iThemeParts masks, and answers yes/no
 * questions about conditions, record groups, records and variable-height rows. Each Enable method
 * treats a missing or NIL argument as true; true sets the bit and false clears it.
 * EnableRowHeightVariable also rebuilds or empties the cached lists of variable-height columns and
 * row heights that ExistRowsWithVariableHeight reads. The Exist*Conditions methods pick scopes
 * from the bits of iMode and return true on the first column or list that has conditions.
 * EndSequence closes one level of a nested sequence and does its reset work only when the
 * outermost level closes.
 */
using System;
using XSharp;

namespace solreTor.bBrowser
{
	public partial class bBrowser : VO.CustomControl
	{
		/// <summary>
		/// Bit values ORed into iFlags; each Enable method toggles one of them without touching the
		/// others.
		/// </summary>
		private const uint HGB_SELECTOR = 1u;
		private const uint HGB_VARIABLEHEIGHT = 64u;
		private const uint HGB_ROWRESIZE = 1024u;
		private const uint HGB_SKIPEOF = 4096u;
		private const uint HGB_AUTOCHILDSERVER = 32768u;
		private const uint HGB_UPDATECHILDASNOTIFIED = 131072u;
		private const uint HGB_RECORDGROUP_VARIABLEHEIGHT = 16777216u;

		/// <summary>
		/// Scope bits for the iMode argument of the Exist*Conditions methods; they can be combined,
		/// so iMode 6 checks the fixed columns and then the open columns.
		/// </summary>
		private const uint EXIST_CONDITION_BROWSER = 1u;
		private const uint EXIST_CONDITION_FIXED = 2u;
		private const uint EXIST_CONDITION_OPEN = 4u;
		private const uint EXIST_CONDITION_SELECTEDCOLUMN = 8u;

		/// <summary>
		/// BRI_ values are 1-based element positions inside each auRecord row, so the code
		/// subtracts 1 when indexing; BRF_GROUPHEADER is a bit inside the record-flags element.
		/// </summary>
		private const int BRI_RECORDGROUPITEM = 7;
		private const int BRI_RECORDFLAGS = 11;
		private const uint BRF_GROUPHEADER = 8u;

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableRowHeightVariable(params __Usual[] args)
		{
			// A null or empty args array yields NIL, which the test below treats the same as true.
			__Usual lEnable = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			bDataColumn x;

			if (XSharp.RT.Functions.IsNil(lEnable) || (bool)lEnable)
			{
				iFlags = iFlags | HGB_VARIABLEHEIGHT;

				// The list is rebuilt from zero on each call, so enabling twice does not add the
				// same column twice.
				iColumnVariableHeightCount = 0;
				aoColumnVariableHeight = new __Array(new __Usual[0]);

				// The open-column arrays are indexed 1-based here, hence the -1 on each access.
				for (int i = 1; i <= iColumnOpenCount; i++)
				{
					x = (bDataColumn)__Usual.ToObject(aoColumnOpen[i - 1]);
					if (x.IsHeightVariable())
					{
						iColumnVariableHeightCount = iColumnVariableHeightCount + 1;
						XSharp.RT.Functions.AAdd(aoColumnVariableHeight, new __Usual(x));
					}
				}
			}
			else
			{
				iFlags = iFlags & ~HGB_VARIABLEHEIGHT;

				// The current uniform row height is copied into a local that the code block
				// captures; the block writes it into the row-height element of every cached record
				// row. The string argument is the block's source text.
				int iHeight = iRowHeight;
				XSharp.RT.Functions.AEval(auRecord, new CodeBlock(new Transformer<__Usual, __Usual>(record =>
				{
					__Array row = (__Array)record;
					row[welveDor.Functions.BRI_ROWHEIGHT - 1] = iHeight;
					return iHeight;
				}), " {|auRecord| auRecord[BRI_ROWHEIGHT] := iHeight}"));

				// The variable-height column list and the per-row height list are both emptied, so
				// no stale heights remain once the feature is off.
				iColumnVariableHeightCount = 0;
				aoColumnVariableHeight = new __Array(new __Usual[0]);

				iRowHeightCount = 0u;
				aiRowHeight = new __Array(new __Usual[0]);
			}

			return __Usual._NIL;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableRowResize(params __Usual[] args)
		{
			__Usual lEnable = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			if (XSharp.RT.Functions.IsNil(lEnable) || (bool)lEnable)
			{
				iFlags = iFlags | HGB_ROWRESIZE;
			}
			else
			{
				iFlags = iFlags & ~HGB_ROWRESIZE;
			}
			return __Usual._NIL;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableSelector(params __Usual[] args)
		{
			__Usual lEnable = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			if (XSharp.RT.Functions.IsNil(lEnable) || (bool)lEnable)
			{
				iFlags = iFlags | HGB_SELECTOR;
			}
			else
			{
				iFlags = iFlags & ~HGB_SELECTOR;
			}
			return __Usual._NIL;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "lEnable" })]
		public virtual __Usual EnableSkipEoF(params __Usual[] args)
		{
			__Usual lEnable = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			if (XSharp.RT.Functions.IsNil(lEnable) || (bool)lEnable)
			{
				iFlags = iFlags | HGB_SKIPEOF;
			}
			else
			{
				iFlags = iFlags & ~HGB_SKIPEOF;
			}
			return __Usual._NIL;
		}

		/// <inheritdoc />
		public virtual void EnableThemePart(uint iPart, bool lEnable)
		{
			if (lEnable)
			{
				iThemeParts = iThemeParts | iPart;
			}
			else
			{
				// ANDing with the complement clears only the bits in iPart. For example,
				// iThemeParts 1011b with iPart 0010b gives 1001b.
				iThemeParts = ~iPart & iThemeParts;
			}
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool EndSequence(params __Usual[] args)
		{
			// With no server attached the call does nothing but still returns true.
			if ((object)oServer != null)
			{
				// iSequenceOpen counts nested open sequences; the work below runs only when this
				// call closes the outermost one and the count reaches zero.
				iSequenceOpen = iSequenceOpen - 1;

				if (iSequenceOpen == 0)
				{
					// The work area stored in iSequenceSelectArea is re-selected only for servers
					// that are DBSERVER instances.
					if (XSharp.RT.Functions.IsInstanceOf((object)oServer, "DBSERVER"))
					{
						XSharp.RT.Functions.VoDbSetSelect((int)iSequenceSelectArea);
					}

					XSharp.RT.Functions.__InternalSend(new __Usual((object)oServer), "ResetNotification", new __Usual[0]);

					// Child servers are reset only when both the auto-child-server and
					// update-child-as-notified bits are set; the children come from the server's
					// Children property, and each one gets ResetNotification.
					if ((iFlags & HGB_AUTOCHILDSERVER) > 0 && (iFlags & HGB_UPDATECHILDASNOTIFIED) != 0)
					{
						__Array aChildren = (__Array)__Usual.ToObject(XSharp.RT.Functions.IVarGet((object)oServer, "Children"));
						XSharp.RT.Functions.AEval(aChildren, new CodeBlock(new Transformer<__Usual, __Usual>(
							child => XSharp.RT.Functions.__InternalSend(child, "ResetNotification", new __Usual[0])),
							" {|oServer| oServer:ResetNotification()}"));
					}
				}
			}

			return true;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "iMode" })]
		public virtual __Usual ExistColorConditions(params __Usual[] args)
		{
			__Usual iMode = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			bDataColumn oColumn;

			int ii;
			int jj;
			int kk;

			int j;
			int k;

			__Array aColumnLoops = null;

			// With no argument only the browser-level list is checked. The scopes are then tested
			// in a fixed order: browser, fixed columns, open columns, selected columns.
			XSharp.RT.Functions.Default(ref iMode, EXIST_CONDITION_BROWSER);
			try
			{
				if (((uint)iMode & EXIST_CONDITION_BROWSER) > 0 &&
					(oColorCondition != null && oColorCondition.Count > 0))
				{
					return true;
				}

				if (((uint)iMode & EXIST_CONDITION_FIXED) > 0)
				{
					// Fixed columns live in aoColumn, counted by iColumnCount, separate from the
					// open columns in aoColumnOpen.
					for (ii = 1; ii <= iColumnCount; ii++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumn[ii - 1]);
						if ((bool)oColumn.ExistColorConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_OPEN) > 0)
				{
					for (jj = 1; jj <= iColumnOpenCount; jj++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[jj - 1]);
						if ((bool)oColumn.ExistColorConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_SELECTEDCOLUMN) > 0)
				{
					// GetColumnLoops fills aColumnLoops with j rows of inclusive from/to indexes
					// into aoColumnOpen and returns j. Rows {2,4} and {7,7} would test open
					// columns 2, 3, 4 and 7.
					j = GetColumnLoops(ref aColumnLoops);
					for (k = 1; k <= j; k++)
					{
						for (kk = (int)aColumnLoops[k - 1, 0]; kk <= (int)aColumnLoops[k - 1, 1]; kk++)
						{
							oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[kk - 1]);
							if ((bool)oColumn.ExistColorConditions())
							{
								return true;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Any exception raised during the scan, such as a failed cast of a column entry,
				// is reported as false instead of being passed to the caller.
				return false;
			}

			return false;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "iMode" })]
		public virtual __Usual ExistEditConditions(params __Usual[] args)
		{
			__Usual iMode = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			bDataColumn oColumn;

			int ii;
			int jj;
			int kk;

			int j;
			int k;

			__Array aColumnLoops = null;

			// Same scopes, order and exception handling as ExistColorConditions, applied to edit
			// conditions and the browser's oEditCondition list.
			XSharp.RT.Functions.Default(ref iMode, EXIST_CONDITION_BROWSER);
			try
			{
				if (((uint)iMode & EXIST_CONDITION_BROWSER) > 0 &&
					(oEditCondition != null && oEditCondition.Count > 0))
				{
					return true;
				}

				if (((uint)iMode & EXIST_CONDITION_FIXED) > 0)
				{
					for (ii = 1; ii <= iColumnCount; ii++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumn[ii - 1]);
						if ((bool)oColumn.ExistEditConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_OPEN) > 0)
				{
					for (jj = 1; jj <= iColumnOpenCount; jj++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[jj - 1]);
						if ((bool)oColumn.ExistEditConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_SELECTEDCOLUMN) > 0)
				{
					j = GetColumnLoops(ref aColumnLoops);
					for (k = 1; k <= j; k++)
					{
						for (kk = (int)aColumnLoops[k - 1, 0]; kk <= (int)aColumnLoops[k - 1, 1]; kk++)
						{
							oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[kk - 1]);
							if ((bool)oColumn.ExistEditConditions())
							{
								return true;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				return false;
			}

			return false;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "iMode" })]
		public virtual __Usual ExistFontConditions(params __Usual[] args)
		{
			__Usual iMode = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			bDataColumn oColumn;

			int ii;
			int jj;
			int kk;

			int j;
			int k;

			__Array aColumnLoops = null;

			// Same scan as ExistColorConditions, applied to font conditions and oFontCondition.
			XSharp.RT.Functions.Default(ref iMode, EXIST_CONDITION_BROWSER);
			try
			{
				if (((uint)iMode & EXIST_CONDITION_BROWSER) > 0 &&
					(oFontCondition != null && oFontCondition.Count > 0))
				{
					return true;
				}

				if (((uint)iMode & EXIST_CONDITION_FIXED) > 0)
				{
					for (ii = 1; ii <= iColumnCount; ii++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumn[ii - 1]);
						if ((bool)oColumn.ExistFontConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_OPEN) > 0)
				{
					for (jj = 1; jj <= iColumnOpenCount; jj++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[jj - 1]);
						if ((bool)oColumn.ExistFontConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_SELECTEDCOLUMN) > 0)
				{
					j = GetColumnLoops(ref aColumnLoops);
					for (k = 1; k <= j; k++)
					{
						for (kk = (int)aColumnLoops[k - 1, 0]; kk <= (int)aColumnLoops[k - 1, 1]; kk++)
						{
							oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[kk - 1]);
							if ((bool)oColumn.ExistFontConditions())
							{
								return true;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				return false;
			}

			return false;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "iMode" })]
		public virtual __Usual ExistGridConditions(params __Usual[] args)
		{
			__Usual iMode = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			bDataColumn oColumn;

			int ii;
			int jj;
			int kk;

			int j;
			int k;

			__Array aColumnLoops = null;

			// Same scan as ExistColorConditions, applied to grid conditions and oGridCondition.
			XSharp.RT.Functions.Default(ref iMode, EXIST_CONDITION_BROWSER);
			try
			{
				if (((uint)iMode & EXIST_CONDITION_BROWSER) > 0 &&
					(oGridCondition != null && oGridCondition.Count > 0))
				{
					return true;
				}

				if (((uint)iMode & EXIST_CONDITION_FIXED) > 0)
				{
					for (ii = 1; ii <= iColumnCount; ii++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumn[ii - 1]);
						if ((bool)oColumn.ExistGridConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_OPEN) > 0)
				{
					for (jj = 1; jj <= iColumnOpenCount; jj++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[jj - 1]);
						if ((bool)oColumn.ExistGridConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_SELECTEDCOLUMN) > 0)
				{
					j = GetColumnLoops(ref aColumnLoops);
					for (k = 1; k <= j; k++)
					{
						for (kk = (int)aColumnLoops[k - 1, 0]; kk <= (int)aColumnLoops[k - 1, 1]; kk++)
						{
							oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[kk - 1]);
							if ((bool)oColumn.ExistGridConditions())
							{
								return true;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				return false;
			}

			return false;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool ExistRecordGroupHeaders(params __Usual[] args)
		{
			// Delegates to the record group object, answering false when no group object exists.
			if (oRecordGroup != null && oRecordGroup.ExistGroupHeaders())
			{
				return true;
			}

			return false;
		}

		/// <inheritdoc />
		/// <param name="iOptionsActive">If iOptionsActive is specified, the method will return T if the GroupHeader visibility will
		/// be at least one in iOptionsActive</param>
		/// <param name="iOptionsInactive">If iOptionsInactive is specified, the method will return F if the GroupHeader visibility will
		/// be at least one in iOptionsInactive</param>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "iOptionsActive", "iOptionsInactive" })]
		public virtual __Usual ExistRecordGroupHeaderVisible(params __Usual[] args)
		{
			__Usual iOptionsActive = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			__Usual iOptionsInactive = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;

			bool lResult = false;
			uint uCount;
			bRecordGroupItem oRecordGroupItem;
			bRecordGroupHeader oGroupHeader;

			// Only the cached record rows in auRecord are scanned, so only headers currently held
			// there can count.
			if (ExistRecordGroupHeaders())
			{
				uint uLen = XSharp.RT.Functions.ALen(auRecord);
				for (uCount = 1u; uCount <= uLen; uCount++)
				{
					// Rows without the group-header bit in their flags element are skipped.
					if (((uint)auRecord[(int)uCount - 1, BRI_RECORDFLAGS - 1] & BRF_GROUPHEADER) != 0u)
					{
						// Each header starts as a match and is then vetoed by the option filters;
						// a non-numeric filter is ignored. With iOptionsActive 4 and header
						// Options 2, 2 AND 4 is 0, so the header is rejected and the scan
						// continues.
						lResult = true;
						oRecordGroupItem = (bRecordGroupItem)__Usual.ToObject(auRecord[(int)uCount - 1, BRI_RECORDGROUPITEM - 1]);
						oGroupHeader = oRecordGroupItem.Level.GroupHeader;
						if (XSharp.RT.Functions.IsNumeric(iOptionsActive) && (oGroupHeader.Options & (uint)iOptionsActive) == 0u)
						{
							lResult = false;
						}
						if (XSharp.RT.Functions.IsNumeric(iOptionsInactive) && (oGroupHeader.Options & (uint)iOptionsInactive) != 0u)
						{
							lResult = false;
						}
						// The scan stops at the first header that passes both filters. If none
						// passes, lResult is false from the last header tested.
						if (lResult)
						{
							break;
						}
					}
				}
			}

			return lResult;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool ExistRecordGroups(params __Usual[] args)
		{
			// True only when a group object exists and reports itself as not empty.
			if (oRecordGroup != null && !oRecordGroup.Empty())
			{
				return true;
			}

			return false;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool ExistRecordGroupsWithVariableHeight(params __Usual[] args)
		{
			// Reads a flag bit that is not set anywhere in this code.
			if ((iFlags & HGB_RECORDGROUP_VARIABLEHEIGHT) > 0)
			{
				return true;
			}

			return false;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool ExistRecords(params __Usual[] args)
		{
			// The records are taken to exist whenever the first record number differs, under
			// inexact comparison, from the end-of-file record number; equal values mean an empty
			// source.
			if (__Usual.__InexactNotEquals(uFirstRecNo, uEoFRecNo))
			{
				return true;
			}

			return false;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool ExistRowsWithVariableHeight(params __Usual[] args)
		{
			// The flag decides first: when it is cleared the answer is false whatever the counts
			// hold. When it is set, variable-height columns are enough, and otherwise recorded
			// per-row heights must exist.
			if ((iFlags & HGB_VARIABLEHEIGHT) == 0)
			{
				return false;
			}
			else if (iColumnVariableHeightCount > 0)
			{
				return true;
			}
			else if (iRowHeightCount == 0)
			{
				return false;
			}

			return true;
		}

		/// <inheritdoc />
		[XSharp.Internal.ClipperCallingConvention(new string[] { "iMode" })]
		public virtual __Usual ExistSelectConditions(params __Usual[] args)
		{
			__Usual iMode = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			bDataColumn oColumn;

			int ii;
			int jj;
			int kk;

			int j;
			int k;

			__Array aColumnLoops = null;

			// Unlike the other Exist*Conditions methods this one has no browser-level list. The
			// default iMode therefore selects no scope and the call returns false unless another
			// scope bit is passed.
			XSharp.RT.Functions.Default(ref iMode, EXIST_CONDITION_BROWSER);
			try
			{
				if (((uint)iMode & EXIST_CONDITION_FIXED) > 0)
				{
					for (ii = 1; ii <= iColumnCount; ii++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumn[ii - 1]);
						if ((bool)oColumn.ExistSelectConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_OPEN) > 0)
				{
					for (jj = 1; jj <= iColumnOpenCount; jj++)
					{
						oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[jj - 1]);
						if ((bool)oColumn.ExistSelectConditions())
						{
							return true;
						}
					}
				}

				if (((uint)iMode & EXIST_CONDITION_SELECTEDCOLUMN) > 0)
				{
					j = GetColumnLoops(ref aColumnLoops);
					for (k = 1; k <= j; k++)
					{
						for (kk = (int)aColumnLoops[k - 1, 0]; kk <= (int)aColumnLoops[k - 1, 1]; kk++)
						{
							oColumn = (bDataColumn)__Usual.ToObject(aoColumnOpen[kk - 1]);
							if ((bool)oColumn.ExistSelectConditions())
							{
								return true;
							}
						}
					}
				}
			}
			catch (Exception)
			{
				return false;
			}

			return false;
		}
	}
}
