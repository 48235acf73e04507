/*
 * Keeps per-record edit buffers for a DbServer and writes them back to the work area. RecordInfo
 * is the single entry point for the buffer state held in auRecord: the buffering flag, buffered
 * field values per record number, nested save counts, suspended record numbers and an unbuffered
 * modified flag. The constructor sets up this state through code 16008, which must run before any
 * other branch reads auRecord. RecordFlush reads the current record's buffer, locks the row,
 * writes the fields, clears the buffer and notifies clients. RecordRestore and RecordRelease
 * return to or drop a saved position here and in related servers, lowering the save count that
 * RecordFlush checks.
 */
using System;
using System.Linq;
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

namespace solreTor.bServer
{
	public partial class bDBServer : DbServer
	{
		/// <summary>
		/// Custom kInfoType codes answered by RecordInfo; every other code goes to the base class.
		/// </summary>
		private const int DBR_BUFFEREDDATA_VALID = 6001;
		private const int DBR_BUFFEREDDATA = 6002;
		private const int DBR_BUFFEREDDATA_MODIFIED = 6003;
		private const int DBR_BUFFEREDDATA_SAVED = 6004;
		private const int DBR_BUFFEREDDATA_SUSPENDED = 6005;
		private const int DBR_BUFFEREDDATA_RECORD_RESUMED = 6006;
		private const int DBR_BUFFEREDDATA_OUTSTANDING = 7 + 6000;
		private const int DBR_SUSPENDED_RECORDFILTER_UPDATE = 16008;

		// {buffering on, {{recno, values}}, {{recno, saves}}, {suspended recnos}, modified, NIL}
		protected __Array auRecord;

		[ClipperCallingConvention(new string[] { "cFile", "lShareMode", "lReadOnlyMode", "xDriver" })]
		public bDBServer(params __Usual[] o) : base(o)
		{
			// Creates auRecord with buffering off and empty lists; every other RecordInfo branch
			// indexes into this array.
			this.RecordInfo(DBR_SUSPENDED_RECORDFILTER_UPDATE);
		}

		/// <summary>
		/// After a flush the row may stand elsewhere in the order or outside the filter: the clients re-read it.
		/// </summary>
		[ClipperCallingConvention(new string[] { "lUpdate" })]
		public virtual __Usual RecordFilterOrderUpdate(params __Usual[] o)
		{
			// Notifies only when a first argument is given and is true; the result is true either
			// way.
			if (o != null && o.Length >= 1 && (bool)o[0])
			{
				this.Notify(NOTIFYRECORDCHANGE);
			}
			return true;
		}

		#region RecordFlush
		/// <summary>
		/// Save the buffered values of the row being edited.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual RecordFlush(params __Usual[] o)
		{
			__Usual uReturn = true;
			__Usual uLocked = __Usual._NIL;

			bool lRLocked = false;
			__Array aUpdRec = null;
			__Array aFilters = null;
			string cOrder = "";
			string cField = "";
			string cChar = "";
			uint nOrder = 0;
			uint nX = 0;
			uint nL = 0;

			bool lFilt = false;

			lErrorFlag = false;
			// Selects this server's work area and keeps the previously selected one in nOrder;
			// bdbRestoreSelect puts it back before the method returns.
			VoDbSelect(wWorkArea, out nOrder);

			var nCurrentRec = (int)VoDbRecno();
			// With buffering off there is nothing to write, so only the current record's suspended
			// mark and the unbuffered modified flag are cleared.
			if (!(bool)this.RecordInfo(DBR_BUFFEREDDATA_VALID))
			{
				this.RecordInfo(DBR_BUFFEREDDATA_SUSPENDED, nCurrentRec, false);
				this.RecordInfo(DBR_BUFFEREDDATA_MODIFIED, nCurrentRec, false);
			}
			else if (!(bool)this.RecordInfo(DBR_BUFFEREDDATA_SAVED, nCurrentRec))
			{
				// Prepare to save changed fields
				aUpdRec = (__Array)this.RecordInfo(DBR_BUFFEREDDATA, nCurrentRec);
				// A record still counted as saved is skipped entirely, and a record without a
				// buffer entry gets back a null array and writes nothing.
				if (!Empty(aUpdRec))
				{
					lFilt = (bool)this.RecordInfo(DBR_BUFFEREDDATA_SUSPENDED, nCurrentRec);
					// A suspended record is written as a new row: VoDbAppend(true) appends first,
					// and if that fails no field is written.
					if (lFilt)
					{
						uReturn = VoDbAppend(true);
					}
					if ((bool)uReturn)
					{
						// A file lock covers the row; otherwise an existing record lock is reused,
						// and only when neither exists is a new record lock taken, which is the
						// only lock released afterwards.
						VoDbInfo((uint)XSharp.RDD.Enums.DbInfo.DBI_ISFLOCK, ref uLocked);
						if (!(bool)uLocked)
						{
							VoDbRecordInfo((uint)XSharp.RDD.Enums.DbRecordInfo.DBRI_LOCKED, nCurrentRec, ref uLocked);
							if (!(bool)uLocked)
							{
								lRLocked = VoDbRlock(nCurrentRec);
							}
						}
						// Without any lock the flush returns false and the buffer stays in place.
						if (!(bool)uLocked && !lRLocked)
						{
							uReturn = false;
						}
						else
						{
							// Use the order and filter expressions to check every field modified.
							aFilters = new __Array();
							// Collects the active order's key and condition expressions (when an
							// order is set) and the filter; these decide whether a written field
							// can move the row in the order or out of the filter.
							if (XSharp.RT.Functions.IndexOrd() > 0)
							{
								AAdd(aFilters, XSharp.RT.Functions.DbOrderInfo((int)XSharp.RDD.Enums.DbOrder_Info.DBOI_EXPRESSION));
								AAdd(aFilters, XSharp.RT.Functions.DbOrderInfo((int)XSharp.RDD.Enums.DbOrder_Info.DBOI_CONDITION));
							}
							AAdd(aFilters, VoDbFilter());
							nL = ALen(aFilters);
							for (nX = 1; nX <= nL; nX++)
							{
								// Uppercases each expression and turns every operator, bracket,
								// quote and separator into ~, leaving field names as plain
								// substrings. Example: UPPER(NAME)>'A' becomes UPPER~NAME~~~A~.
								cOrder = XSharp.Core.Functions.Upper((string)aFilters[(int)nX - 1]);
								uint nX2;
								uint nL2;
								// Stuff swaps one character for one, so the length taken here
								// stays valid for the whole loop.
								nL2 = (uint)(cOrder == null ? 0 : cOrder.Length);
								for (nX2 = 1; nX2 <= nL2; nX2++)
								{
									cChar = XSharp.Core.Functions.CharPos(cOrder, nX2);
									if (XSharp.Core.Functions.Instr(cChar, "()[]+-*\\,.:$%#!<>='\""))
									{
										cOrder = XSharp.Core.Functions.Stuff(cOrder, nX2, 1, "~");
									}
								}
								aFilters[(int)nX - 1] = cOrder;
							}

							lFilt = false;
							nL = ALen(aUpdRec);
							for (nX = 1; nX <= nL; nX++)
							{
								// NIL entries mark fields that were never edited; field numbers
								// are the 1-based array positions.
								if (!IsNil(aUpdRec[(int)nX - 1]))
								{
									if (!VoDbFieldPut(nX, aUpdRec[(int)nX - 1]))
									{
										// A failed put makes the result false, but the remaining
										// fields are still written and the buffer is still
										// cleared.
										uReturn = false;
									}
									else if (!lFilt && !Empty(aFilters))
									{
										// Matching is by substring with At, so a field counts when
										// its name appears anywhere in a masked expression,
										// including inside a longer identifier; after the first
										// match no more names are checked.
										cField = XSharp.RT.Functions.FieldName(nX);
										if (AScanBlock(aFilters, cExpression => XSharp.Core.Functions.At(cField, (string)cExpression) > 0) > 0)
										{
											lFilt = true;
										}
									}
								}
							}

							// Passes a null array to the DBR_BUFFEREDDATA branch, whose
							// empty-array path removes this record's entry.
							this.RecordInfo(DBR_BUFFEREDDATA, nCurrentRec, (__Array)null);
							if (lRLocked)
							{
								VoDbUnlock(nCurrentRec);
							}

							// Notify(-1) goes out only when a written field appears in an order or
							// filter expression; the record-change notice follows on every locked
							// flush.
							if (lFilt)
							{
								this.Notify(-1);
							}
							this.RecordFilterOrderUpdate(true);
						}
					}
				}

				// Clears the suspended mark whether or not anything was written, so a later flush
				// of this record does not append again.
				this.RecordInfo(DBR_BUFFEREDDATA_SUSPENDED, nCurrentRec, false);
			}

			solreTor_bServer.Functions.bdbRestoreSelect(nOrder);

			return uReturn;
		}

		/// <summary>
		/// Returns the 1-based position of the first element that meets the condition, or 0 when
		/// none does or the array is empty, as the callers' tests against 0 expect.
		/// </summary>
		private static uint AScanBlock(__Array aTarget, Func<__Usual, bool> cbCondition)
		{
			uint nLen = ALen(aTarget);
			for (uint nX = 1; nX <= nLen; nX++)
			{
				if (cbCondition(aTarget[(int)nX - 1]))
				{
					return nX;
				}
			}
			return 0;
		}
		#endregion


		#region RecordInfo
		[ClipperCallingConvention(new string[] { "kInfoType", "iRecNo", "uValueNew" })]
		public override __Usual RecordInfo(params __Usual[] o)
		{
			// Missing arguments become NIL; the finally block copies the possibly defaulted record
			// number and the rewritten new value back into the caller's array.
			int nParams = o == null ? 0 : o.Length;
			__Usual kInfoType = nParams >= 1 ? o[0] : __Usual._NIL;
			__Usual iRecNo = nParams >= 2 ? o[1] : __Usual._NIL;
			__Usual uValueNew = nParams >= 3 ? o[2] : __Usual._NIL;

			__Usual uValueOld = __Usual._NIL;
			uint nPos = 0;

			try
			{
				// Returns the buffering flag; a logic value sets it, and turning it off discards
				// every buffered value but keeps save counts and suspended numbers.
				if (__Usual.__InexactEquals(kInfoType, DBR_BUFFEREDDATA_VALID))
				{
					uValueOld = auRecord[0];
					if (IsLogic(uValueNew))
					{
						auRecord[0] = uValueNew;
						if (!(bool)uValueNew)
						{
							auRecord[1] = new __Array();
						}
					}
				}
				else if (__Usual.__InexactEquals(kInfoType, DBR_BUFFEREDDATA))
				{
					// Returns the values array buffered for the record (the current RecNo when
					// none is given), or a null array.
					uValueOld = (__Array)null;
					if (!Empty(auRecord[1]))
					{
						if (IsNil(iRecNo))
						{
							iRecNo = this.RecNo;
						}
						nPos = AScanBlock((__Array)auRecord[1], aEntry => __Usual.__InexactEquals(((__Array)aEntry)[0], iRecNo));
						if (nPos != 0)
						{
							uValueOld = auRecord[1, (int)nPos - 1, 1];
						}
					}
					// Passing true asks for a buffer: an existing one is left as it is, otherwise
					// an FCount-long array of NILs is created, stored below and returned as the
					// same array, so callers can fill it in place.
					if (IsLogic(uValueNew) && (bool)uValueNew)
					{
						if (__Usual.__InexactNotEquals(uValueOld, (__Array)null))
						{
							uValueNew = __Usual._NIL;
						}
						else
						{
							uValueNew = ArrayCreate((uint)this.FCount);
							uValueOld = uValueNew;
						}
					}

					// A non-empty array replaces or adds the entry; an empty one removes an
					// existing entry, shrinking the list with ADel and ASize.
					if (IsArray(uValueNew))
					{
						if (!Empty(uValueNew))
						{
							if (nPos != 0)
							{
								auRecord[1, (int)nPos - 1, 1] = uValueNew;
							}
							else
							{
								if (IsNil(iRecNo))
								{
									iRecNo = this.RecNo;
								}
								AAdd((__Array)auRecord[1], new __Array(new __Usual[] { iRecNo, uValueNew }));
							}
						}
						else if (Empty(uValueNew) && nPos != 0)
						{
							ADel((__Array)auRecord[1], nPos);
							ASize((__Array)auRecord[1], ALen((__Array)auRecord[1]) - 1);
						}
					}
				}
				else if (__Usual.__InexactEquals(kInfoType, DBR_BUFFEREDDATA_SAVED))
				{
					// Nested save count per record: true adds one, false subtracts one and removes
					// the entry at zero. Example: two saves and one release leave a count of 1, so
					// RecordFlush still skips the record.
					uValueOld = false;
					if (!Empty(auRecord[2]))
					{
						if (IsNil(iRecNo))
						{
							iRecNo = this.RecNo;
						}
						nPos = AScanBlock((__Array)auRecord[2], auInfo => __Usual.__InexactEquals(((__Array)auInfo)[0], iRecNo));
						if (nPos != 0)
						{
							uValueOld = true;
						}
					}
					if (IsLogic(uValueNew))
					{
						if ((bool)uValueNew)
						{
							if (nPos != 0)
							{
								auRecord[2, (int)nPos - 1, 1] = auRecord[2, (int)nPos - 1, 1] + 1;
							}
							else
							{
								if (IsNil(iRecNo))
								{
									iRecNo = this.RecNo;
								}
								AAdd((__Array)auRecord[2], new __Array(new __Usual[] { iRecNo, 1 }));
							}
						}
						else if (!(bool)uValueNew && nPos != 0)
						{
							auRecord[2, (int)nPos - 1, 1] = auRecord[2, (int)nPos - 1, 1] - 1;
							if (auRecord[2, (int)nPos - 1, 1] <= 0)
							{
								ADel((__Array)auRecord[2], nPos);
								ASize((__Array)auRecord[2], ALen((__Array)auRecord[2]) - 1);
							}
						}
					}
				}
				else if (__Usual.__InexactEquals(kInfoType, DBR_BUFFEREDDATA_MODIFIED))
				{
					uValueOld = false;
					// With buffering off, auRecord[4] is the modified flag and can be set; with
					// buffering on, modified means the record's buffer holds a non-NIL value, and
					// a new value is ignored.
					if (Empty(auRecord[0]))
					{
						uValueOld = auRecord[4];
						if (IsLogic(uValueNew))
						{
							auRecord[4] = uValueNew;
						}
					}
					else if (!Empty(auRecord[1]))
					{
						if (IsNil(iRecNo))
						{
							iRecNo = this.RecNo;
						}
						nPos = AScanBlock((__Array)auRecord[1], aEntry => __Usual.__InexactEquals(((__Array)aEntry)[0], iRecNo));
						if (nPos != 0)
						{
							if (AScanBlock((__Array)auRecord[1, (int)nPos - 1, 1], uValue => __Usual.__InexactNotEquals(uValue, __Usual._NIL)) != 0)
							{
								uValueOld = true;
							}
						}
					}
				}
				else if (__Usual.__InexactEquals(kInfoType, DBR_BUFFEREDDATA_SUSPENDED))
				{
					// Suspended records are bare record numbers; true adds a number once, false
					// removes it, and the result is the state before the call.
					uValueOld = false;
					if (!Empty(auRecord[3]))
					{
						if (IsNil(iRecNo))
						{
							iRecNo = this.RecNo;
						}
						nPos = AScan((__Array)auRecord[3], iRecNo);
						if (nPos != 0)
						{
							uValueOld = true;
						}
					}
					if (IsLogic(uValueNew))
					{
						if ((bool)uValueNew && nPos == 0)
						{
							// Suspend record
							if (IsNil(iRecNo))
							{
								iRecNo = this.RecNo;
							}
							AAdd((__Array)auRecord[3], iRecNo);
						}
						else if (!(bool)uValueNew && nPos != 0)
						{
							// Resume record
							ADel((__Array)auRecord[3], nPos);
							ASize((__Array)auRecord[3], ALen((__Array)auRecord[3]) - 1);
						}
					}
				}
				else if (__Usual.__InexactEquals(kInfoType, DBR_BUFFEREDDATA_RECORD_RESUMED))
				{
					uValueOld = false;
					// True only with buffering on, when the record is both suspended and has a
					// buffer entry.
					if ((bool)auRecord[0] && !Empty(auRecord[3]) && !Empty(auRecord[1]))
					{
						if (IsNil(iRecNo))
						{
							iRecNo = this.RecNo;
						}
						if (AScan((__Array)auRecord[3], iRecNo) > 0 && AScanBlock((__Array)auRecord[1], aEntry => __Usual.__InexactEquals(((__Array)aEntry)[0], iRecNo)) > 0)
						{
							uValueOld = true;
						}
					}
				}
				else if (__Usual.__InexactEquals(kInfoType, DBR_BUFFEREDDATA_OUTSTANDING))
				{
					uValueOld = 0;
					// Counts suspended numbers that still have a buffer entry. Example: suspended
					// {5, 9} with buffers for 9 and 12 gives 1.
					if ((bool)auRecord[0] && !Empty(auRecord[3]) && !Empty(auRecord[1]))
					{
						uint nX;
						uint nL;
						nL = ALen((__Array)auRecord[3]);
						for (nX = 1; nX <= nL; nX++)
						{
							iRecNo = auRecord[3, (int)nX - 1];
							if (AScanBlock((__Array)auRecord[1], aEntry => __Usual.__InexactEquals(((__Array)aEntry)[0], iRecNo)) > 0)
							{
								uValueOld = uValueOld + 1;
							}
						}
					}
				}
				else if (__Usual.__InexactEquals(kInfoType, DBR_SUSPENDED_RECORDFILTER_UPDATE))
				{
					// Creates the six slots on first use with buffering off; later calls keep the
					// buffering flag and reset the lists, the modified flag and the last slot.
					if (auRecord == null)
					{
						auRecord = ArrayCreate(6);
						auRecord[0] = false;
					}
					auRecord[1] = new __Array();
					auRecord[2] = new __Array();
					auRecord[3] = new __Array();
					auRecord[4] = false;
					auRecord[5] = __Usual._NIL;
				}
				else
				{
					// Any other code goes to the base RecordInfo with the same three arguments.
					uValueOld = base.RecordInfo(kInfoType, iRecNo, uValueNew);
				}
			}
			finally
			{
				// The write-back also runs when a branch throws.
				if (nParams >= 2)
				{
					o[1] = iRecNo;
					if (nParams >= 3)
					{
						o[2] = uValueNew;
					}
				}
			}

			return uValueOld;
		}
		#endregion


		#region RecordRelease
		/// <summary>
		/// Releases a previously saved row, also in the related servers
		/// </summary>
		[ClipperCallingConvention(new string[] { "uRecord" })]
		public virtual __Usual RecordRelease(params __Usual[] o)
		{
			__Usual uRecord = o != null && o.Length >= 1 ? o[0] : __Usual._NIL;
			__Array aRecord = null;

			// aRecord[0] is the saved position {recno, BoF, eof}; each later element pairs a
			// related server with the value to pass it.
			aRecord = (__Array)uRecord;
			// Lowers this server's save count for the saved record by one.
			this.RecordInfo(DBR_BUFFEREDDATA_SAVED, aRecord[0, 0], false);
			uint nX = 0, nL;
			nL = ALen(aRecord);
			for (nX = 2; nX <= nL; nX++)
			{
				// Related servers are reached by late-bound calls, only when Used is true; servers
				// without RecordRelease are skipped.
				if ((bool)IVarGet(__Usual.ToObject(aRecord[(int)nX - 1, 0]), "Used"))
				{
					if (IsMethod(__Usual.ToObject(aRecord[(int)nX - 1, 0]), "RecordRelease"))
					{
						__InternalSend(aRecord[(int)nX - 1, 0], "RecordRelease", aRecord[(int)nX - 1, 1]);
					}
				}
			}
			return true;
		}
		#endregion


		#region RecordRestore
		/// <summary>
		/// Returns to a previously saved row position, also in the related servers
		/// </summary>
		[ClipperCallingConvention(new string[] { "uRecord" })]
		public virtual __Usual RecordRestore(params __Usual[] o)
		{
			__Usual uRecord = o != null && o.Length >= 1 ? o[0] : __Usual._NIL;
			__Array aRecord = null;
			bool lReturn = true;

			aRecord = (__Array)uRecord;
			// Notifications stay suspended while moving and are reset at the end, even when GoTo
			// fails.
			this.SuspendNotification();

			// GoTo is skipped when record number, BoF and EoF already match the saved state.
			if (__Usual.__InexactEquals(this.RecNo, aRecord[0, 0]) && __Usual.__InexactEquals(this.BoF, aRecord[0, 1]) && __Usual.__InexactEquals(this.EoF, aRecord[0, 2]))
			{
				lReturn = true;
			}
			else
			{
				lReturn = (bool)this.GoTo(aRecord[0, 0]);
			}

			if (lReturn)
			{
				// A saved BoF is re-created with Skip(-1): on the first row this sets BoF without
				// moving; on any other row it moves back, so GoTo returns to the saved record.
				if ((bool)aRecord[0, 1] && !(bool)this.BoF)
				{
					this.Skip(-1);
					if (__Usual.__InexactNotEquals(this.RecNo, aRecord[0, 0]))
					{
						this.GoTo(aRecord[0, 0]);
					}
				}
				// The save count drops only after a successful move, so a failed restore leaves
				// the record counted as saved.
				this.RecordInfo(DBR_BUFFEREDDATA_SAVED, aRecord[0, 0], false);
				uint nX = 0, nL;
				nL = ALen(aRecord);
				for (nX = 2; nX <= nL; nX++)
				{
					// Related servers without RecordRestore are moved with Goto inside their own
					// suspended notifications.
					if ((bool)IVarGet(__Usual.ToObject(aRecord[(int)nX - 1, 0]), "Used"))
					{
						if (IsMethod(__Usual.ToObject(aRecord[(int)nX - 1, 0]), "RecordRestore"))
						{
							__InternalSend(aRecord[(int)nX - 1, 0], "RecordRestore", aRecord[(int)nX - 1, 1]);
						}
						else
						{
							__InternalSend(aRecord[(int)nX - 1, 0], "SuspendNotification");
							__InternalSend(aRecord[(int)nX - 1, 0], "Goto", aRecord[(int)nX - 1, 1]);
							__InternalSend(aRecord[(int)nX - 1, 0], "ResetNotification");
						}
					}
				}
			}

			this.ResetNotification();

			return lReturn;
		}
		#endregion
	}
}
