/*
 * Tracks which records of the server are checked, as a sorted list of inclusive record-number
 * ranges held in auBlock. RecordPut and RecordDelete keep that list sorted and merged and keep
 * iCheckedCount in step. RecordGet looks a record up and caches the last hit in uLastRecNo and
 * iLastBlockPos, which the other methods read and reset. Check, Uncheck, CheckAll and UncheckAll
 * apply these operations and then notify the owner browser.
 */
#pragma warning disable 1591
using System.Windows.Forms;
using XSharp;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
	/// <summary>
	/// The bCheckColumn class.
	/// </summary>
	public class bCheckColumn : bVirtualColumn
	{
		private const int NotifyContentChange = -1;
		private const int NotifyRefresh = 10;

		/// <summary>
		/// Each element is a two-item array {start, end}. Blocks are kept sorted by start and are
		/// neither overlapping nor adjacent.
		/// </summary>
		protected __Array auBlock;
		protected int iBlockCount;
		/// <summary>
		/// Holds a 1-based block index, or 0 when nothing is cached.
		/// </summary>
		protected int iLastBlockPos;
		protected __Usual uLastRecNo;
		protected int iCheckedCount;

		public virtual bool Checked
		{
			get { return RecordGet(IVarGet(oServer, "RecNo")); }
		}

		public virtual int CheckedCount
		{
			get { return iCheckedCount; }
		}

		public virtual __Usual RecordList
		{
			get { return auBlock; }
		}

		/// <summary>
		/// Reading returns whether the current record is checked. Assigning a logic value checks or
		/// unchecks that record, and any other value is ignored.
		/// </summary>
		public override __Usual Value
		{
			get { return Checked; }
			set
			{
				__Usual uValue = value;
				if (IsLogic(uValue))
				{
					if ((bool)uValue)
					{
						this.Check();
					}
					else
					{
						this.Uncheck();
					}
				}
			}
		}

		/// <summary>
		/// Works on the server's current RecNo and sends a single-field content-change notification
		/// only when the put succeeded.
		/// </summary>
		public virtual bool Check(params __Usual[] uRecNo)
		{
			bool lOk;
			lOk = RecordPut(IVarGet(oServer, "RecNo"));
			if (lOk && oOwner != null)
			{
				__InternalSend(new __Usual(oOwner), "Notify", NotifyContentChange, FieldSym);
			}
			return lOk;
		}

		public virtual bool CheckAll(params __Usual[] uRecNo)
		{
			int nLastRec;
			nLastRec = (int)IVarGet(oServer, "LastRec");
			// Replaces every range with the single block {1, LastRec}, so the count equals
			// LastRec.
			this.auBlock = new __Array(new __Usual[] { new __Array(new __Usual[] { 1, nLastRec }) });
			iBlockCount = 1;
			iCheckedCount = nLastRec;
			iLastBlockPos = 0;
			uLastRecNo = 0;
			if (oOwner != null)
			{
				__InternalSend(new __Usual(oOwner), "Notify", NotifyRefresh);
			}
			return true;
		}

		public virtual bool RecordDelete(__Usual uRecNo)
		{
			bool lOk = false;
			int iBlockPos = 0;
			// A cache hit reuses the block found by the last RecordGet or RecordPut and skips the
			// scan.
			if (__Usual.__InexactEquals(uLastRecNo, uRecNo))
			{
				iBlockPos = iLastBlockPos;
			}
			else
			{
				for (int i = 1; i <= iBlockCount; i++)
				{
					if (uRecNo >= auBlock[i - 1, 0] && uRecNo <= auBlock[i - 1, 1])
					{
						iBlockPos = i;
						break;
					}
					else if (auBlock[i - 1, 0] > uRecNo)
					{
						// The blocks are sorted, so once a block starts past the record, no later
						// block can hold it.
						break;
					}
				}
			}
			if (iBlockPos > 0)
			{
				if (__Usual.__InexactEquals(auBlock[iBlockPos - 1, 0], uRecNo) && __Usual.__InexactEquals(auBlock[iBlockPos - 1, 1], uRecNo))  //just one recordnumber
				{
					iBlockCount -= 1;
					// ADel, ASize and AIns take 1-based positions, while the indexer used here is
					// 0-based.
					ADel(auBlock, (uint)iBlockPos);
					ASize(auBlock, (uint)iBlockCount);
				}
				else if (__Usual.__InexactEquals(auBlock[iBlockPos - 1, 0], uRecNo)) //increase start of block
				{
					auBlock[iBlockPos - 1, 0] += 1;
				}
				else if (__Usual.__InexactEquals(auBlock[iBlockPos - 1, 1], uRecNo)) //decrease end of block
				{
					auBlock[iBlockPos - 1, 1] -= 1;
				}
				else  //in between
				{
					// Splits the block. For example, deleting 4 from {1,10} gives {1,3} and
					// {5,10}.
					iBlockCount += 1;
					ASize(auBlock, (uint)iBlockCount);
					AIns(auBlock, (uint)(iBlockPos + 1));
					auBlock[iBlockPos] = new __Array(new __Usual[] { uRecNo + 1, auBlock[iBlockPos - 1, 1] });
					auBlock[iBlockPos - 1, 1] = uRecNo - 1;
				}
				// The cached block position may no longer be valid after any change, so the cache
				// is cleared.
				uLastRecNo = 0;
				iLastBlockPos = 0;
				iCheckedCount--;
				lOk = true;
			}
			return lOk;
		}

		public virtual bool RecordGet(__Usual uRecNo)
		{
			bool lOk = false;
			if (__Usual.__InexactEquals(uLastRecNo, uRecNo))
			{
				lOk = true;
			}
			else
			{
				for (int i = 1; i <= iBlockCount; i++)
				{
					if (uRecNo >= auBlock[i - 1, 0] && uRecNo <= auBlock[i - 1, 1])
					{
						this.iLastBlockPos = i;
						this.uLastRecNo = uRecNo;
						return true;
					}
					else if (auBlock[i - 1, 0] > uRecNo)
					{
						break;
					}
				}
			}
			return lOk;
		}

		public virtual bool RecordListClear(params __Usual[] uValue)
		{
			this.auBlock = new __Array(new __Usual[0]);
			iBlockCount = 0;
			iCheckedCount = 0;
			iLastBlockPos = 0;
			uLastRecNo = 0;
			return true;
		}

		public virtual bool RecordPut(__Usual uRecNo)
		{
			bool lOk = false;
			if (__Usual.__InexactEquals(uLastRecNo, uRecNo))
			{
				lOk = true;
			}
			else
			{
				for (int i = 1; i <= iBlockCount; i++)
				{
					// The range includes end+1, so a record just after a block extends it. With
					// {1,3},{5,7}, putting 4 sets the end of the first block to 7 and removes the
					// second block, leaving {1,7}.
					if (uRecNo >= auBlock[i - 1, 0] && uRecNo <= auBlock[i - 1, 1] + 1)
					{
						if (uRecNo > auBlock[i - 1, 1])
						{
							if (i < iBlockCount && __Usual.__InexactEquals(auBlock[i, 0], uRecNo + 1))
							{
								auBlock[i - 1, 1] = auBlock[i, 1];
								iBlockCount--;
								ADel(auBlock, (uint)(i + 1));
								ASize(auBlock, (uint)iBlockCount);
							}
							else
							{
								auBlock[i - 1, 1] = uRecNo;
							}
							// Counts only a real extension. A record already inside the block
							// changes nothing.
							iCheckedCount++;
						}
						this.uLastRecNo = uRecNo;
						this.iLastBlockPos = i;
						lOk = true;
						break;
					}
					else if (auBlock[i - 1, 0] > uRecNo)
					{
						// With {5,7}, putting 4 moves the start to 4. If the previous block ended
						// at 3, the two blocks then merge.
						if (__Usual.__InexactEquals(auBlock[i - 1, 0], uRecNo + 1))
						{
							auBlock[i - 1, 0] = uRecNo;
							if (i > 1 && __Usual.__InexactEquals(auBlock[i - 2, 1] + 1, auBlock[i - 1, 0]))
							{
								auBlock[i - 2, 1] = auBlock[i - 1, 1];
								iBlockCount--;
								ADel(auBlock, (uint)i);
								ASize(auBlock, (uint)iBlockCount);
								// Steps back so that the cached position points at the merged
								// block.
								i--;
							}
						}
						else
						{
							iBlockCount++;
							ASize(auBlock, (uint)iBlockCount);
							AIns(auBlock, (uint)i);
							// With {5,7}, putting 2 inserts {2,2} in front of it.
							auBlock[i - 1] = new __Array(new __Usual[] { uRecNo, uRecNo });
						}
						iCheckedCount++;
						uLastRecNo = uRecNo;
						this.iLastBlockPos = i;
						lOk = true;
						break;
					}
				}
				if (lOk == false)  //not found
				{
					if (iBlockCount > 0 && __Usual.__InexactEquals(auBlock[iBlockCount - 1, 1], uRecNo - 1))
					{
						auBlock[iBlockCount - 1, 1] = uRecNo;
					}
					else
					{
						iBlockCount++;
						AAdd(auBlock, new __Array(new __Usual[] { uRecNo, uRecNo }));
					}
					iCheckedCount++;
					iLastBlockPos = iBlockCount;
					uLastRecNo = uRecNo;
				}
			}
			// Always reports success, even when the record was already checked.
			return true;
		}

		public virtual bool Uncheck(params __Usual[] uValue)
		{
			bool lOk;
			lOk = RecordDelete(IVarGet(oServer, "RecNo"));
			if (lOk && oOwner != null)
			{
				__InternalSend(new __Usual(oOwner), "Notify", NotifyContentChange, FieldSym);
			}
			return lOk;
		}

		/// <summary>
		/// Empties the list and asks the owner for a full refresh instead of a single-field change.
		/// </summary>
		public virtual bool UncheckAll(params __Usual[] uValue)
		{
			bool lOk;
			lOk = RecordListClear();
			if (lOk && oOwner != null)
			{
				__InternalSend(new __Usual(oOwner), "Notify", NotifyRefresh);
			}
			return lOk;
		}
	}
}
#pragma warning restore 1591
