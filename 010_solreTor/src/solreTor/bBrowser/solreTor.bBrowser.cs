/*
 * Small state holders whose methods act as per-entry callbacks over record entries, which are
 * indexable values. Most methods read the entry's item at index 2 and add it to, or subtract it
 * from, an integer field. Others write a field into that item, compare another item, count entries
 * or collect column widths. A caller sets the public fields, invokes a method once per entry, then
 * reads the field back. Each method also returns its new value as a usual, so it fits where a
 * callback result is expected.
 */
using XSharp;
namespace solreTor.bBrowser {
	public partial class bBrowser : VO.CustomControl {
		private sealed partial class RowTopTracker {
			/// <summary>
			/// The sum is formed as a usual and then converted to int before storing; e.g. iTop 10
			/// and an entry whose item 2 is 25 leaves iTop 35 and returns 35.
			/// </summary>
			internal __Usual AddTop(__Usual x) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)x)[2]));
		}

		private sealed class RowEvaluator {
			public int iDataAreaY;
			public bRecordGroupItem orgiTemp;

			internal __Usual AddDataAreaY(__Usual x) => (__Usual)(iDataAreaY = (int)((__Usual)iDataAreaY + ((IIndexer)x)[2]));

			internal __Usual MatchesOriginal(__Usual x) {
				// Inexact comparison of the entry's item at index 6 against orgiTemp wrapped as a
				// usual; the logical result lets this serve as a match test when searching
				// entries.
				return (__Usual)__Usual.__InexactEquals(((IIndexer)x)[6], new __Usual((object)orgiTemp));
			}
		}

		private sealed class BottomAdder {
			public int iBottom;

			internal __Usual AddBottom(__Usual x) => (__Usual)(iBottom = (int)((__Usual)iBottom + ((IIndexer)x)[2]));
		}

		private sealed class HeightAccumulator {
			public int iHeight;

			internal __Usual AddHeight(__Usual x) => (__Usual)(iHeight = (int)((__Usual)iHeight + ((IIndexer)x)[2]));
			internal __Usual AddHeightAgain(__Usual x) => (__Usual)(iHeight = (int)((__Usual)iHeight + ((IIndexer)x)[2]));
		}

		private sealed class RecordTopAdder {
			public int iTop;

			internal __Usual AddTop(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
		}

		private sealed class HeightAssigner {
			public int iHeight;

			/// <summary>
			/// Overwrites item 2 in the entry itself, so every entry passed in ends with the same
			/// height; returns the value written.
			/// </summary>
			internal __Usual SetHeight(__Usual auRecord) => ((IIndexer)auRecord)[2] = (__Usual)iHeight;
		}

		private sealed class ScrollState {
			public int iTop;

			internal __Usual AddTop(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
			internal __Usual AddTopCopy(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
		}

		private sealed class GroupTopHolder {
			public int iTop;

			internal __Usual AddTop(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
		}

		private sealed class RowTopHolder {
			public int iTop;

			internal __Usual AddTop(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
			internal __Usual AddTopCopy(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
		}

		private sealed class RowOffsetState {
			public int iTop;

			internal __Usual AddTop(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
			internal __Usual AddTopCopy(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
		}

		private sealed class HeightTopMover {
			public int iHeight;
			public int iTop;

			/// <summary>
			/// No lower bound is kept: iHeight 100 minus entries of 30 and 80 ends at -10.
			/// </summary>
			internal __Usual SubtractHeight(__Usual x) => (__Usual)(iHeight = (int)((__Usual)iHeight - ((IIndexer)x)[2]));
			internal __Usual AddTop(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
		}

		private sealed class ScrollSizeAccumulator {
			public int iScrollSize;
			public int iTemp;

			internal __Usual AddScrollSize(__Usual auRecord) => (__Usual)(iScrollSize = (int)((__Usual)iScrollSize + ((IIndexer)auRecord)[2]));
			internal __Usual AddScrollSizeCopy(__Usual auRecord) => (__Usual)(iScrollSize = (int)((__Usual)iScrollSize + ((IIndexer)auRecord)[2]));
			internal __Usual AddScrollSizeAlt(__Usual x) => (__Usual)(iScrollSize = (int)((__Usual)iScrollSize + ((IIndexer)x)[2]));
			internal __Usual AddTemp(__Usual x) => (__Usual)(iTemp = (int)((__Usual)iTemp + ((IIndexer)x)[2]));
		}

		private sealed class RowHeightAssigner {
			public __Usual uRecNo;
			public int iRowHeight;

			/// <summary>
			/// Matches on the entry's item at index 0 using inexact equality with uRecNo.
			/// </summary>
			internal __Usual MatchesRecordNumber(__Usual x) => (__Usual)__Usual.__InexactEquals(((IIndexer)x)[0], uRecNo);
			/// <summary>
			/// Typically paired with MatchesRecordNumber, but nothing here enforces that; any entry
			/// passed in gets iRowHeight written to item 2.
			/// </summary>
			internal __Usual SetRowHeight(__Usual auRecord) => ((IIndexer)auRecord)[2] = (__Usual)iRowHeight;
		}

		private sealed class RecordTopIncrementer {
			public int iTop;

			internal __Usual AddTop(__Usual auRecord) => (__Usual)(iTop = (int)((__Usual)iTop + ((IIndexer)auRecord)[2]));
		}

		private sealed class RowMetrics {
			public int iHeight;

			/// <summary>
			/// Reduces iHeight by each entry's item 2; callers read the remaining height
			/// afterwards.
			/// </summary>
			internal __Usual SubtractHeight(__Usual auRecord) => (__Usual)(iHeight = (int)((__Usual)iHeight - ((IIndexer)auRecord)[2]));
		}

		private sealed class MaxPosAccumulator {
			public int iMaxPos;

			internal __Usual AddMaxPos(__Usual x) => (__Usual)(iMaxPos = (int)((__Usual)iMaxPos + ((IIndexer)x)[2]));
		}

		private sealed class ColumnWidthNotifier {
			public __Array auNotify;

			/// <summary>
			/// Appends a pair of the column and its Width, read late-bound by name, so auNotify
			/// must already hold an array and each column must expose Width.
			/// </summary>
			internal __Usual NotifyColumnWidth(__Usual oColumn) => XSharp.RT.Functions.AAdd(auNotify, (__Usual)new __Array(new __Usual[] { oColumn, XSharp.RT.Functions.IVarGet((object)__Usual.ToObject(oColumn), "Width") }));
			internal __Usual NotifyColumnWidthAgain(__Usual oColumn) => XSharp.RT.Functions.AAdd(auNotify, (__Usual)new __Array(new __Usual[] { oColumn, XSharp.RT.Functions.IVarGet((object)__Usual.ToObject(oColumn), "Width") }));
		}

		private sealed class NewHeightAssigner {
			public __Usual iHeightNew;

			/// <summary>
			/// iHeightNew is a usual and is stored as is, without the int conversion HeightAssigner
			/// applies.
			/// </summary>
			internal __Usual SetNewHeight(__Usual auRecord) => ((IIndexer)auRecord)[2] = iHeightNew;
		}

		private sealed class YFrameAccumulator {
			public int iYFrame;

			internal __Usual AddYFrame(__Usual auRecord) => (__Usual)(iYFrame = (int)((__Usual)iYFrame + ((IIndexer)auRecord)[2]));
		}

		private sealed class SkipState {
			public int iSkip;

			/// <summary>
			/// Counts entries whose item 0 is greater than zero, using checked arithmetic so
			/// overflow throws; items 5, 0, -1 and 3 give iSkip 2.
			/// </summary>
			internal __Usual CountSkip(__Usual x) => (__Usual)(iSkip = checked(iSkip + (((IIndexer)x)[0] > (__Usual)0 ? 1 : 0)));
		}

		private sealed class ScrollSizeAdder {
			public int iSizeScroll;

			/// <summary>
			/// The three Add methods here behave identically, each adding item 2 to iSizeScroll.
			/// </summary>
			internal __Usual AddSizeScroll(__Usual auRecord) => (__Usual)(iSizeScroll = (int)((__Usual)iSizeScroll + ((IIndexer)auRecord)[2]));
			internal __Usual AddSizeScrollCopy(__Usual auRecord) => (__Usual)(iSizeScroll = (int)((__Usual)iSizeScroll + ((IIndexer)auRecord)[2]));
			internal __Usual AddSizeScrollAlt(__Usual auRecord) => (__Usual)(iSizeScroll = (int)((__Usual)iSizeScroll + ((IIndexer)auRecord)[2]));
		}
	}
}
