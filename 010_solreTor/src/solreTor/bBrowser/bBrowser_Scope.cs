/*
 * Extends the bBrowser control with scope handling: finding buffered rows, moving the data server,
 * reporting handles and edit state, and caching the scope's top, bottom and end-of-file record
 * numbers. The position lookups scan the auRecord buffer and return a 1-based row index, or 0 when
 * there is no match. GoTop, GoBottom and GoTo follow the same order: check the server, close any
 * open edit, ask the server's Notify, move inside BeginSequence/EndSequence, then notify again.
 * They compare against uTopRecNo, uBottomRecNo and uEoFRecNo, which InitRecordScope fills.
 * iSelectFlags are ORed into iProcessFlags only while a move runs.
 */
#pragma warning disable 1591

using XSharp;

namespace solreTor.bBrowser
{
	public partial class bBrowser : VO.CustomControl
	{
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oRecordGroupItem", "iStart", "iCount" })]
		public virtual __Usual GetVisiblePosFromRecordGroupItem(params __Usual[] args)
		{
			// Clipper-style arguments: any argument not passed becomes NIL, so the type checks
			// below decide the defaults.
			int argCount = args != null ? args.Length : 0;
			__Usual oRecordGroupItem = argCount >= 1 ? args[0] : __Usual._NIL;
			__Usual iStart = argCount >= 2 ? args[1] : __Usual._NIL;
			__Usual iCount = argCount >= 3 ? args[2] : __Usual._NIL;
			uint iReturnPos = 0;

			// An empty buffer skips the search and returns 0.
			if (!XSharp.RT.Functions.Empty(auRecord))
			{
				if (!XSharp.RT.Functions.IsNumeric(iStart))
				{
					iStart = 1;
				}
				if (!XSharp.RT.Functions.IsNumeric(iCount))
				{
					// The default count runs from iStart to the last row, and Max keeps it from
					// going negative; with 10 rows and iStart 3 it is 8.
					iCount = XSharp.RT.Functions.Max(0, (__Usual)XSharp.RT.Functions.ALen(auRecord) - iStart + 1);
				}
				uint iSour;
				// When both iStart and iCount are negative the search runs backwards. For iStart
				// -3 and iCount -4, iEnd is 3 and the start becomes 3+4-1 = 6, so rows 6, 5, 4 and
				// 3 are checked in that order.
				if (iStart < 0 && iCount < 0)
				{
					uint iEnd = (uint)XSharp.RT.Functions.Abs(iStart);
					iStart = XSharp.RT.Functions.Abs(iStart) + XSharp.RT.Functions.Abs(iCount) - 1;
					for (iSour = (uint)iStart; iSour >= iEnd; iSour = checked(iSour - 1u))
					{
						// Column 6 of a buffered row is compared with the group item using inexact
						// equality, and the first hit ends the scan.
						if (__Usual.__InexactEquals(auRecord[(int)iSour - 1, 6], oRecordGroupItem))
						{
							iReturnPos = iSour;
							break;
						}
					}
				}
				else
				{
					if (iStart <= 0)
					{
						iStart = 1;
					}
					if (iCount < 0)
					{
						// A negative count leaves that many rows unchecked at the end of the
						// buffer; with 10 rows, iStart 2 and iCount -1 it becomes 8, so rows 2 to
						// 9 are checked.
						iCount = XSharp.RT.Functions.Max(0, (__Usual)XSharp.RT.Functions.ALen(auRecord) + iCount - iStart + 1);
					}
					// In this loop iCount is the number of positions to check from iStart, and positions
					// are 1-based. The result is the first match found, or 0 when there is none.
					for (iSour = (uint)iStart; (__Usual)iSour < iStart + iCount; iSour = checked(iSour + 1u))
					{
						if (__Usual.__InexactEquals(auRecord[(int)iSour - 1, 6], oRecordGroupItem))
						{
							iReturnPos = iSour;
							break;
						}
					}
				}
			}
			return iReturnPos;
		}

		/// <summary>
		/// Works like GetVisiblePosFromRecordGroupItem, but compares column 4 of each buffered row
		/// with uRowNo.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "uRowNo", "iStart", "iCount" })]
		public virtual __Usual GetVisiblePosFromRowNo(params __Usual[] args)
		{
			int argCount = args != null ? args.Length : 0;
			__Usual uRowNo = argCount >= 1 ? args[0] : __Usual._NIL;
			__Usual iStart = argCount >= 2 ? args[1] : __Usual._NIL;
			__Usual iCount = argCount >= 3 ? args[2] : __Usual._NIL;
			uint iReturnPos = 0;

			if (!XSharp.RT.Functions.Empty(auRecord))
			{
				if (!XSharp.RT.Functions.IsNumeric(iStart))
				{
					iStart = 1;
				}
				if (!XSharp.RT.Functions.IsNumeric(iCount))
				{
					iCount = XSharp.RT.Functions.Max(0, (__Usual)XSharp.RT.Functions.ALen(auRecord) - iStart + 1);
				}
				uint iSour;
				if (iStart < 0 && iCount < 0)
				{
					uint iEnd = (uint)XSharp.RT.Functions.Abs(iStart);
					iStart = XSharp.RT.Functions.Abs(iStart) + XSharp.RT.Functions.Abs(iCount) - 1;
					for (iSour = (uint)iStart; iSour >= iEnd; iSour = checked(iSour - 1u))
					{
						if (__Usual.__InexactEquals(auRecord[(int)iSour - 1, 4], uRowNo))
						{
							iReturnPos = iSour;
							break;
						}
					}
				}
				else
				{
					if (iStart <= 0)
					{
						iStart = 1;
					}
					if (iCount < 0)
					{
						iCount = XSharp.RT.Functions.Max(0, (__Usual)XSharp.RT.Functions.ALen(auRecord) + iCount - iStart + 1);
					}
					for (iSour = (uint)iStart; (__Usual)iSour < iStart + iCount; iSour = checked(iSour + 1u))
					{
						if (__Usual.__InexactEquals(auRecord[(int)iSour - 1, 4], uRowNo))
						{
							iReturnPos = iSour;
							break;
						}
					}
				}
			}
			return iReturnPos;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "iSelectFlags" })]
		public virtual __Usual GoBottom(params __Usual[] args)
		{
			int argCount = args != null ? args.Length : 0;
			__Usual iSelectFlags = argCount >= 1 ? args[0] : __Usual._NIL;
			bool lOk;

			// Returns false without moving when there is no server or it is not in use. This also
			// happens when an open edit will not close or the server's Notify(2) refuses.
			if (oServer == null || !(bool)XSharp.RT.Functions.IVarGet(oServer, "Used"))
			{
				return false;
			}

			if (InEdit())
			{
				if (!EditClose())
				{
					return false;
				}
			}

			if (!(bool)XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 2 }))
			{
				return false;
			}

			// The select flags are added only after all early returns, so every path that sets
			// them also clears them at the end.
			if (XSharp.RT.Functions.IsNumeric(iSelectFlags) && !XSharp.RT.Functions.Empty(iSelectFlags))
			{
				iProcessFlags = iProcessFlags | (uint)iSelectFlags;
			}
			BeginSequence();
			__Usual uPrevRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
			lOk = (bool)__GoBottom();
			if (!lOk)
			{
				EndSequence();
				// Only a failed __GoBottom raises Notify(10) on the browser itself.
				Notify(10);
			}
			else if (__Usual.__InexactNotEquals(uBottomRecNo, XSharp.RT.Functions.IVarGet(oServer, "RecNo")) && !ExistRecordGroups())
			{
				// The server landed on a record other than the cached bottom and there are no
				// record groups, so the whole view is refreshed before the server gets Notify(4).
				EndSequence();
				lFieldChanged = false;
				Refresh();
				XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 4 });
			}
			else if (__Usual.__InexactNotEquals(uPrevRecNo, XSharp.RT.Functions.IVarGet(oServer, "RecNo")))
			{
				EndSequence();
				XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 4 });
			}
			else
			{
				EndSequence();
				// The record did not change, and Notify(4) is sent only when the lookup of the
				// previous record returns 0.
				if (__Usual.__InexactEquals(GetVisiblePosFromRecNo(uPrevRecNo, 1, -1), 0))
				{
					XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 4 });
				}
			}
			if (XSharp.RT.Functions.IsNumeric(iSelectFlags) && !XSharp.RT.Functions.Empty(iSelectFlags))
			{
				// This clears the given bits even if they were already set in iProcessFlags before
				// the call.
				iProcessFlags = ~(uint)iSelectFlags & iProcessFlags;
			}

			return lOk;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "uRecNo", "lCheckForValidRecNo", "iSelectFlags" })]
		public virtual __Usual GoTo(params __Usual[] args)
		{
			int argCount = args != null ? args.Length : 0;
			__Usual uRecNo = argCount >= 1 ? args[0] : __Usual._NIL;
			__Usual lCheckForValidRecNo = argCount >= 2 ? args[1] : __Usual._NIL;
			__Usual iSelectFlags = argCount >= 3 ? args[2] : __Usual._NIL;
			bool lOk = false;

			if (oServer == null || !(bool)XSharp.RT.Functions.IVarGet(oServer, "Used"))
			{
				return false;
			}

			if (InEdit())
			{
				if (!EditClose())
				{
					return false;
				}
			}

			if (XSharp.RT.Functions.IsNumeric(iSelectFlags) && !XSharp.RT.Functions.Empty(iSelectFlags))
			{
				iProcessFlags = iProcessFlags | (uint)iSelectFlags;
			}
			// Without lCheckForValidRecNo the result is simply what the server's Goto returns,
			// with no Notify around it.
			if (XSharp.RT.Functions.Empty(lCheckForValidRecNo))
			{
				lOk = (bool)XSharp.RT.Functions.__InternalSend(oServer, "Goto", new __Usual[] { uRecNo });
			}
			else
			{
				// If Notify(2) refuses, nothing moves and lOk stays false.
				if ((bool)XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 2 }))
				{
					BeginSequence();
					XSharp.RT.Functions.__InternalSend(oServer, "Goto", new __Usual[] { uRecNo });
					// A record number other than 0 and uEoFRecNo is then checked by skipping
					// forward and back. lOk is true only if that lands on the requested record
					// again.
					if (__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(oServer, "RecNo"), 0) && __Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(oServer, "RecNo"), uEoFRecNo))
					{
						XSharp.RT.Functions.__InternalSend(oServer, "Skip", new __Usual[] { 1 });
						XSharp.RT.Functions.__InternalSend(oServer, "Skip", new __Usual[] { -1 });
						if (__Usual.__InexactEquals(uRecNo, XSharp.RT.Functions.IVarGet(oServer, "RecNo")))
						{
							lOk = true;
						}
					}
					else
					{
						// A position at 0 or end of file counts as success when bit 4096 of the
						// iFlags field is set; otherwise the browser goes to the bottom and lOk
						// stays false.
						if ((iFlags & 4096u) != 0u)
						{
							lOk = true;
						}
						else
						{
							__GoBottom();
						}
					}
					EndSequence();
					// Notify(3) is sent after every checked move, whether or not it succeeded.
					XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 3 });
				}
			}
			if (XSharp.RT.Functions.IsNumeric(iSelectFlags) && !XSharp.RT.Functions.Empty(iSelectFlags))
			{
				iProcessFlags = ~(uint)iSelectFlags & iProcessFlags;
			}
			return lOk;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "iSelectFlags" })]
		public virtual __Usual GoTop(params __Usual[] args)
		{
			int argCount = args != null ? args.Length : 0;
			__Usual iSelectFlags = argCount >= 1 ? args[0] : __Usual._NIL;
			bool lOk;

			if (oServer == null || !(bool)XSharp.RT.Functions.IVarGet(oServer, "Used"))
			{
				return false;
			}

			if (InEdit())
			{
				if (!EditClose())
				{
					return false;
				}
			}

			if (!(bool)XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 2 }))
			{
				return false;
			}

			if (XSharp.RT.Functions.IsNumeric(iSelectFlags) && !XSharp.RT.Functions.Empty(iSelectFlags))
			{
				iProcessFlags = iProcessFlags | (uint)iSelectFlags;
			}
			BeginSequence();
			__Usual uPrevRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
			// Mirrors GoBottom, but a failed GoTop only ends the sequence and sends no Notify(10).
			lOk = (bool)XSharp.RT.Functions.__InternalSend(oServer, "GoTop", new __Usual[0]);
			if (!lOk)
			{
				EndSequence();
			}
			else if (__Usual.__InexactNotEquals(uTopRecNo, XSharp.RT.Functions.IVarGet(oServer, "Recno")))
			{
				EndSequence();
				lFieldChanged = false;
				Refresh();
				XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 5 });
			}
			else if (__Usual.__InexactNotEquals(uPrevRecNo, XSharp.RT.Functions.IVarGet(oServer, "RecNo")))
			{
				EndSequence();
				XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 5 });
			}
			else
			{
				EndSequence();
				// The record did not move, but Notify(5) is still sent when the first buffered
				// row's column 0 is not the top record.
				if (__Usual.__InexactNotEquals(auRecord[0, 0], uTopRecNo))
				{
					XSharp.RT.Functions.__InternalSend(oServer, "Notify", new __Usual[] { 5 });
				}
			}
			if (XSharp.RT.Functions.IsNumeric(iSelectFlags) && !XSharp.RT.Functions.Empty(iSelectFlags))
			{
				iProcessFlags = ~(uint)iSelectFlags & iProcessFlags;
			}

			return lOk;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "nHandleType" })]
		public override unsafe void* Handle(params __Usual[] args)
		{
			int argCount = args != null ? args.Length : 0;
			__Usual nHandleType = argCount >= 1 ? args[0] : __Usual._NIL;

			// Vertical ScrollBar Handle
			if (XSharp.RT.Functions.IsNumeric(nHandleType) && __Usual.__InexactEquals(nHandleType, 1))
			{
				return hScrollbarVertical;
			}
			// Horizontal ScrollBar Handle
			else if (XSharp.RT.Functions.IsNumeric(nHandleType) && __Usual.__InexactEquals(nHandleType, 2))
			{
				return hScrollbarHorizontal;
			}

			// Control Handle
			return base.Handle();
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual bool InDrag(params __Usual[] args)
		{
			// Returns the lInDrag field directly.
			return lInDrag;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual unsafe bool InEdit(params __Usual[] args)
		{
			bool lReturnInEdit = false;
			if (lInEdit)
			{
				// lInEdit alone is not enough: the edit spec, its cell and both edit windows must
				// exist. The && order makes sure each object is checked for null before its Handle
				// is sent.
				if (oEditSpec != null && oEditSpec.EditCell != null &&
					oEditSpec.Edit != null &&
					VOWin32APILibrary.Functions.IsWindow((void*)XSharp.RT.Functions.__InternalSend(oEditSpec.Edit, "Handle", new __Usual[0])) &&
					oEditSpec.EditBox != null &&
					VOWin32APILibrary.Functions.IsWindow((void*)XSharp.RT.Functions.__InternalSend(oEditSpec.EditBox, "Handle", new __Usual[0])))
				{
					lReturnInEdit = true;
				}
			}
			return lReturnInEdit;
		}

		public virtual bool InitRecordScope(uint iFlags)
		{
			__Usual uRecNo;
			// If any of the three low bits is set, top, bottom and end-of-file are all recomputed,
			// whatever the bit.
			if ((iFlags & 7u) != 0u)
			{
				if (symServerType == Symbols._sql)
				{
					// For SQL servers the scope is derived from the record count: with GetLastRec
					// returning 50, top is 1, bottom 50 and uEoFRecNo 51.
					uTopRecNo = 1;
					uTopRowNo = 1;
					uBottomRecNo = GetLastRec();
					if (ExistRecordGroups())
					{
						// The bottom group item is looked up first. Only if none is found does the
						// server move to the bottom record, so Eval can build the item, and then
						// return to the saved position.
						orgiBottom = oRecordGroup.ItemList.ItemFromRecNo(uBottomRecNo, 1u);
						if (XSharp.RT.Functions.Empty(orgiBottom))
						{
							BeginSequence();
							uRecNo = RecordSave();
							XSharp.RT.Functions.__InternalSend(oServer, "Goto", new __Usual[] { uBottomRecNo });
							orgiBottom = oRecordGroup.Eval(0xF0000000u);
							RecordRestore((__Array)uRecNo);
							EndSequence();
						}
					}
					uEoFRecNo = uBottomRecNo + 1;
				}
				else
				{
					// For other servers the real position is saved, the server is moved to read
					// the values, and the position is restored at the end.
					BeginSequence();
					uRecNo = RecordSave();
					XSharp.RT.Functions.__InternalSend(oServer, "GoBottom", new __Usual[0]);
					uBottomRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
					if (ExistRecordGroups())
					{
						orgiBottom = oRecordGroup.ItemList.ItemFromRecNo(uBottomRecNo, 1u);
						if (XSharp.RT.Functions.Empty(orgiBottom))
						{
							orgiBottom = oRecordGroup.Eval(0xF0000000u);
						}
					}
					// A server that has an EoFRecNo access gives the end-of-file number directly.
					// For the ADSADT driver it is read by skipping one past the bottom record,
					// which works because the server is still at the bottom. Otherwise it is
					// LastRec + 1.
					if (XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._eofrecno))
					{
						uEoFRecNo = XSharp.RT.Functions.IVarGet(oServer, "EoFRecNo");
					}
					else
					{
						if (XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._rddname) && XSharp.RT.Functions.IVarGet(oServer, "RDDName") == (__Usual)"ADSADT")
						{
							XSharp.RT.Functions.__InternalSend(oServer, "Skip", new __Usual[] { 1 });
							uEoFRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
						}
						else
						{
							uEoFRecNo = GetLastRec() + 1;
						}
					}
					// GoTop runs last, after the end-of-file skip, so the top record and row are
					// read from the first record before the saved position is restored.
					XSharp.RT.Functions.__InternalSend(oServer, "GoTop", new __Usual[0]);
					uTopRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
					uTopRowNo = GetRowNo();

					RecordRestore((__Array)uRecNo);
					EndSequence();
				}
			}
			else
			{
				if (iFlags != 0u)
				{
					if (symServerType == Symbols._sql)
					{
						if ((iFlags & 1u) != 0u)
						{
							uTopRecNo = 1;
							uTopRowNo = 1;
						}
						if ((iFlags & 2u) != 0u)
						{
							uBottomRecNo = GetLastRec();
							if (ExistRecordGroups())
							{
								orgiBottom = oRecordGroup.ItemList.ItemFromRecNo(uBottomRecNo, 1u);
								if (XSharp.RT.Functions.Empty(orgiBottom))
								{
									BeginSequence();
									uRecNo = RecordSave();
									XSharp.RT.Functions.__InternalSend(oServer, "Goto", new __Usual[] { uBottomRecNo });
									orgiBottom = oRecordGroup.Eval(0xF0000000u);
									RecordRestore((__Array)uRecNo);
									EndSequence();
								}
							}
						}
						if ((iFlags & 4u) != 0u)
						{
							uEoFRecNo = GetLastRec() + 1;
						}
					}
					else
					{
						BeginSequence();
						uRecNo = RecordSave();
						if ((iFlags & 4u) != 0u)
						{
							if (XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._eofrecno))
							{
								uEoFRecNo = XSharp.RT.Functions.IVarGet(oServer, "EoFRecNo");
							}
							else
							{
								if (XSharp.RT.Functions.IsAccess(oServer, (string)Symbols._rddname) && XSharp.RT.Functions.IVarGet(oServer, "RDDName") == (__Usual)"ADSADT")
								{
									// The end-of-file skip needs the server at the bottom, so it
									// moves there first.
									XSharp.RT.Functions.__InternalSend(oServer, "GoBottom", new __Usual[0]);
									XSharp.RT.Functions.__InternalSend(oServer, "Skip", new __Usual[] { 1 });
									uEoFRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
								}
								else
								{
									uEoFRecNo = GetLastRec() + 1;
								}
							}
						}
						if ((iFlags & 1u) != 0u)
						{
							XSharp.RT.Functions.__InternalSend(oServer, "GoTop", new __Usual[0]);
							uTopRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
							uTopRowNo = GetRowNo();
						}
						if ((iFlags & 2u) != 0u)
						{
							XSharp.RT.Functions.__InternalSend(oServer, "GoBottom", new __Usual[0]);
							uBottomRecNo = XSharp.RT.Functions.IVarGet(oServer, "RecNo");
							if (ExistRecordGroups())
							{
								orgiBottom = oRecordGroup.ItemList.ItemFromRecNo(uBottomRecNo, 1u);
								if (XSharp.RT.Functions.Empty(orgiBottom))
								{
									orgiBottom = oRecordGroup.Eval(0xF0000000u);
								}
							}
						}

						RecordRestore((__Array)uRecNo);
						EndSequence();
					}
				}
			}

			// The method returns true whatever the flags were.
			return true;
		}
	}
}
