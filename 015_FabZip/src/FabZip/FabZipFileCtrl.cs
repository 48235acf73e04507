/*
 * Relays DotNetZip extract and save progress events to the control's Owner as OnFabZipProgress
 * calls, each tagged with a ZipSymbols value, a file name and a byte count. The two handlers share
 * lStartNew and nDone. A before-entry event sets lStartNew. The first bytes event of that entry
 * then sends NEW with the entry's total size and zeroes nDone. Each bytes event sends UPDATE with
 * only the bytes added since the previous one, and an after-entry event sends END.
 * OnFabOperationSize reports file and size totals, and OnFabZipDirUpdate forwards a directory
 * refresh to the Owner.
 */
using System;
using System.IO;
using Ionic.Zip;
using XSharp;

namespace FabZip
{
	public partial class FabZipFileCtrl : VO.FixedText
	{
		/// <summary>
		/// Zip archive object, exposed read-only through ZipFile.
		/// </summary>
		protected FabZipFile oZipFile;
		/// <summary>
		/// Set before each entry so the first bytes event of that entry announces the entry once.
		/// </summary>
		protected Boolean lStartNew;
		/// <summary>
		/// Cumulative bytes already reported for the current entry; the next UPDATE sends only the
		/// difference.
		/// </summary>
		protected UInt32 nDone;

		public virtual FabZipFile ZipFile
		{
			get
			{
			return this.oZipFile;
			}
		}

		private void ExtractHandler(Object sender, ExtractProgressEventArgs e)
		{
			__Symbol Msg;
			String strFullPath;
			Int64 lUpdate;
			Msg = default(__Symbol);
			strFullPath = "";
			lUpdate = 0;
			
			// With no Owner there is nobody to notify, so the event is dropped.
			if (__Usual.__InexactNotEquals(this.Owner, new __Usual((object)null)))
			{
				switch (e.EventType)
				{
					case Ionic.Zip.ZipProgressEventType.Extracting_BeforeExtractEntry:
						// Returns without notifying; the announcement waits for the first bytes
						// event, which carries the entry's size.
						this.lStartNew = true;
						return;
					case Ionic.Zip.ZipProgressEventType.Extracting_AfterExtractEntry:
						Msg = ZipSymbols._end;
						strFullPath = "";
						lUpdate = 0;
						break;
					case Ionic.Zip.ZipProgressEventType.Extracting_EntryBytesWritten:
						if (this.lStartNew)  // // BeforeSave event calls this statement always 2 times -> call only once
						{
							// add new File to Progress
							Msg = ZipSymbols._new;
							strFullPath = e.CurrentEntry.FileName;
							lUpdate = e.TotalBytesToTransfer;
							// NEW is sent here directly so that the UPDATE below still goes out in
							// the same event.
							ReflectionLib.InvokeMethod(__Usual.ToObject(this.Owner), "OnFabZipProgress", new object[] { this , Msg, strFullPath, lUpdate });
							this.lStartNew = false;
							this.nDone = 0;
						}
						// add size
						Msg = ZipSymbols._update;
						strFullPath = "";
						// BytesTransferred is cumulative, so events at 4096 and then 8192 bytes
						// each send 4096.
						lUpdate = e.BytesTransferred - this.nDone;
						this.nDone = (UInt32) e.BytesTransferred;
						break;
					// Any other event type sends nothing.
					default:
						return;
				}
				XSharp.RT.Functions.Send(this.Owner, "OnFabZipProgress", new __Usual[] { new __Usual((object)this), Msg, strFullPath, (Int64) lUpdate });
			}
			return ;
		}

		private void SaveHandler(Object sender, SaveProgressEventArgs e)
		{
			__Symbol Msg;
			String strFullPath;
			Int64 lUpdate;
			Msg = default(__Symbol);
			strFullPath = "";
			lUpdate = 0;
			
			if (__Usual.__InexactNotEquals(this.Owner, new __Usual((object)null)))
			{
				switch (e.EventType)
				{
					case Ionic.Zip.ZipProgressEventType.Saving_BeforeWriteEntry:
						this.lStartNew = true;
						return;
					case Ionic.Zip.ZipProgressEventType.Saving_AfterWriteEntry:
						Msg = ZipSymbols._end;
						strFullPath = "";
						lUpdate = 0;
						this.lStartNew = false;
						break;
					case Ionic.Zip.ZipProgressEventType.Saving_EntryBytesRead:
						if (this.lStartNew)  // // BeforeSave event calls this statement always 2 times -> call only once
						{
							// add new File to Progress
							Msg = ZipSymbols._new;
							strFullPath = e.CurrentEntry.FileName;
							lUpdate = e.TotalBytesToTransfer;
							ReflectionLib.InvokeMethod(__Usual.ToObject(this.Owner), "OnFabZipProgress", new object[] { this , Msg, strFullPath, lUpdate });
							this.lStartNew = false;
							this.nDone = 0;  // reset 
						}
						// add size
						Msg = ZipSymbols._update;
						strFullPath = "";
						lUpdate = e.BytesTransferred - this.nDone;
						this.nDone = (UInt32) e.BytesTransferred;
						break;
					default:
						return;
				}
				ReflectionLib.InvokeMethod(__Usual.ToObject(this.Owner), "OnFabZipProgress", new object[] { this , Msg, strFullPath, (Int64) lUpdate });
			}
			return ;
		}

		/// <summary>
		/// Sends TOTALFILES and then TOTALSIZE, each with an empty path and the count in the value
		/// slot.
		/// </summary>
		public virtual void OnFabOperationSize(Int64 nTotalFiles, Int64 nTotalSize)
		{
			if (__Usual.__InexactNotEquals(this.Owner, new __Usual((object)null)))
			{
				XSharp.RT.Functions.Send(this.Owner, "OnFabZipProgress", new __Usual[] { new __Usual((object)this), ZipSymbols._totalfiles, "", nTotalFiles });
				XSharp.RT.Functions.Send(this.Owner, "OnFabZipProgress", new __Usual[] { new __Usual((object)this), ZipSymbols._totalsize, "", nTotalSize });
			}
			return ;
		}

		public virtual void OnFabZipDirUpdate()
		{
			ReflectionLib.InvokeMethod(__Usual.ToObject(this.Owner), "OnFabZipDirUpdate", new object[] { this });
			return ;
		}

	}

}
