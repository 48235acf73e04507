// Stand-in for the VO System class DbServer: a data server on a dBase III (.dbf) file.
using System;
using System.IO;
using XSharp;
using XSharp.Internal;

namespace VO
{
	/// <summary>
	/// Opens a .dbf table (shared by default) and works on one record buffer: FieldGet/FieldPut by name
	/// or position, GoTop/GoBottom/GoTo/Skip with BoF/EoF, Append, Delete, record locks (per process and
	/// file), RecordInfo. Changes are written when the record pointer moves, on Commit and on Close.
	/// A filter (SetFilter, an expression or a codeblock) makes GoTop/GoBottom/Skip pass over the records
	/// it rejects. No index is opened: the records keep their natural order (IndexOrd 0).
	/// Every move and change is notified to the registered clients.
	/// </summary>
	public class DbServer : DataServer
	{
		protected uint wWorkArea;
		protected bool lErrorFlag;

		private DbfTable oTable;
		private byte[] aRecordBuffer;
		private bool lDirty;
		private uint nRecNo;
		private bool lBoF = true;
		private bool lEoF = true;
		private Codeblock cbFilter;
		private string cFilterText = "";

		[ClipperCallingConvention(new string[] { "cFileName", "lShareMode", "lReadOnlyMode", "xDriver" })]
		public DbServer(params __Usual[] args) : base(args)
		{
			string cFile = U.Str(U.Arg(args, 0)).Trim();
			if (cFile.Length == 0)
				return;
			object share = __Usual.ToObject(U.Arg(args, 1));
			bool lShared = !(share is bool b) || b;
			bool lReadOnly = U.Logic(U.Arg(args, 2));
			string cPath = FindFile(cFile);
			try
			{
				oTable = new DbfTable(cPath, lShared, lReadOnly);
			}
			catch (Exception e)
			{
				lErrorFlag = true;
				oHLStatus = new HyperLabel(new __Symbol("DBSERVER"), "Datei kann nicht geöffnet werden", cPath + ": " + e.Message);
				return;
			}
			RegisterWorkArea(this);
			symName = new __Symbol(Path.GetFileNameWithoutExtension(cPath).ToUpperInvariant());
			foreach (DbfField f in oTable.Fields)
			{
				var hl = new HyperLabel(new __Symbol(f.Name), f.Name);
				aDataFields.Add(new __Usual(new DataField(new __Usual(hl), new __Usual(new FieldSpec(new __Usual(hl), f.Type.ToString(), f.Length, f.Decimals)))));
			}
			wFieldCount = (uint)oTable.Fields.Count;
			MoveTo(1);
		}

		/// <summary>Serves a free work area of the runtime (its work-area functions then reach this server); NULL frees it.</summary>
		private void RegisterWorkArea(DbServer oServer)
		{
			uint nOld = XSharp.RT.Functions.VoDbGetSelect();
			if (oServer != null)
			{
				wWorkArea = 1;
				XSharp.RT.Functions.VoDbSetSelect(1);
				while (XSharp.RT.Functions.CurrentWorkArea != null)
					XSharp.RT.Functions.VoDbSetSelect((int)++wWorkArea);
			}
			else
				XSharp.RT.Functions.VoDbSetSelect((int)wWorkArea);
			XSharp.RT.Functions.CurrentWorkArea = oServer;
			XSharp.RT.Functions.VoDbSetSelect((int)nOld);
		}

		private static string FindFile(string cFile)
		{
			string cPath = Path.HasExtension(cFile) ? cFile : cFile + ".dbf";
			if (File.Exists(cPath))
				return cPath;
			// file systems that tell case apart: look for the name in any case
			string dir = Path.GetDirectoryName(Path.GetFullPath(cPath));
			if (Directory.Exists(dir))
			{
				foreach (string f in Directory.GetFiles(dir))
					if (string.Equals(Path.GetFileName(f), Path.GetFileName(cPath), StringComparison.OrdinalIgnoreCase))
						return f;
			}
			return cPath;
		}

		// ---- record buffer

		private uint LastRecNo => oTable == null ? 0u : oTable.RecCount;

		/// <summary>Writes the buffer if changed, then loads record nRec (or the empty record after the last one).</summary>
		private void MoveTo(uint nRec)
		{
			Flush();
			uint nCount = LastRecNo;
			if (oTable == null || nRec < 1 || nRec > nCount)
			{
				nRecNo = nCount + 1;
				lEoF = true;
				lBoF = nCount == 0;
				aRecordBuffer = oTable?.BlankRecord();
			}
			else
			{
				nRecNo = nRec;
				lEoF = false;
				lBoF = false;
				aRecordBuffer = oTable.Read(nRec);
			}
		}

		private void Flush()
		{
			if (lDirty && oTable != null && !lEoF)
				oTable.Write(nRecNo, aRecordBuffer);
			lDirty = false;
		}

		private bool IntentToMove() => U.Logic(Notify(NOTIFYINTENTTOMOVE));

		/// <summary>Whether the loaded record passes the filter (evaluated in this server's work area, the server as argument).</summary>
		private bool Passes()
		{
			if (cbFilter == null || lEoF) return true;
			XSharp.RT.Functions.VoDbSelect(wWorkArea, out uint nOld);
			try { return U.Logic(cbFilter.Eval(new __Usual(this))); }
			finally { XSharp.RT.Functions.VoDbSetSelect((int)nOld); }
		}

		/// <summary>The first record that passes the filter (EoF and BoF when none does).</summary>
		private void MoveToTop()
		{
			MoveTo(1);
			while (!lEoF && !Passes()) MoveTo(nRecNo + 1);
			lBoF |= lEoF;
		}

		/// <summary>The last record that passes the filter (EoF when none does).</summary>
		private void MoveToBottom()
		{
			MoveTo(LastRecNo);
			while (!lEoF && !Passes()) MoveTo(nRecNo > 1 ? nRecNo - 1 : LastRecNo + 1);
		}

		/// <summary>The next (nDirection 1) or previous (-1) record that passes the filter; before the first one: the first one, with BoF.</summary>
		private void Step(int nDirection)
		{
			do
			{
				if (nDirection < 0 && nRecNo <= 1) { MoveToTop(); lBoF = true; return; }
				MoveTo((uint)(nRecNo + nDirection));
			} while (!lEoF && !Passes());
		}

		private uint RecArg(__Usual u) => U.IsNil(u) ? nRecNo : (uint)U.Int(u);

		// ---- state

		public virtual __Usual Used => oTable != null;
		public virtual __Usual WorkArea => wWorkArea;
		public virtual __Usual Alias => (string)symName;
		public virtual __Usual AliasSym => symName;
		public override __Usual BoF => lBoF;
		public override __Usual EoF => lEoF;
		public override __Usual RecCount => LastRecNo;
		public virtual __Usual LastRec => LastRecNo;
		public virtual __Usual Deleted => aRecordBuffer != null && !lEoF && aRecordBuffer[0] == (byte)'*';
		public virtual __Usual Filter => VoDbFilter();

		public override __Usual RecNo
		{
			get => nRecNo;
			set => GoTo(value);
		}

		// ---- navigation

		[ClipperCallingConvention(new string[] { })]
		public override __Usual GoTop(params __Usual[] args)
		{
			if (oTable == null || !IntentToMove()) return false;
			MoveToTop();
			Notify(NOTIFYGOTOP);
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual GoBottom(params __Usual[] args)
		{
			if (oTable == null || !IntentToMove()) return false;
			MoveToBottom();
			Notify(NOTIFYGOBOTTOM);
			return true;
		}

		[ClipperCallingConvention(new string[] { "nRecordNumber" })]
		public override __Usual GoTo(params __Usual[] args)
		{
			if (oTable == null || !IntentToMove()) return false;
			MoveTo((uint)Math.Max(0, U.Int(U.Arg(args, 0))));
			Notify(NOTIFYRECORDCHANGE);
			return true;
		}

		[ClipperCallingConvention(new string[] { "nRecordCount" })]
		public override __Usual Skip(params __Usual[] args)
		{
			if (oTable == null || !IntentToMove()) return false;
			__Usual n = U.Arg(args, 0);
			long nSkip = U.IsNil(n) ? 1 : U.Int(n);
			long nNew = nRecNo + nSkip;
			uint nCount = LastRecNo;
			if (nSkip == 0)
				MoveTo(nRecNo);
			else if (cbFilter != null)
				for (long i = 0; i < Math.Abs(nSkip) && !(nSkip > 0 ? lEoF : lBoF); i++)
					Step(Math.Sign(nSkip));
			else if (nNew < 1)
			{
				MoveTo(1);
				lBoF = true;
			}
			else
				MoveTo(nNew > nCount ? nCount + 1 : (uint)nNew);
			Notify(NOTIFYRECORDCHANGE);
			return true;
		}

		// ---- fields

		[ClipperCallingConvention(new string[] { "uFieldID" })]
		public override __Usual FIELDGET(params __Usual[] args)
		{
			long n = U.Int(FieldPos(U.Arg(args, 0)));
			if (n == 0 || oTable == null) return __Usual._NIL;
			return oTable.GetValue(aRecordBuffer, (int)n - 1);
		}

		[ClipperCallingConvention(new string[] { "uFieldID", "uValue" })]
		public override __Usual FIELDPUT(params __Usual[] args)
		{
			__Usual uValue = U.Arg(args, 1);
			long n = U.Int(FieldPos(U.Arg(args, 0)));
			if (n == 0 || !VoDbFieldPut((uint)n, uValue))
				return __Usual._NIL;
			Notify(NOTIFYFIELDCHANGE, new __Symbol(oTable.Fields[(int)n - 1].Name));
			return uValue;
		}

		/// <summary>Puts a value into field nPos of the current record, without notification.</summary>
		public virtual bool VoDbFieldPut(uint nPos, __Usual uValue)
		{
			if (oTable == null || oTable.ReadOnly || lEoF || nPos < 1 || nPos > wFieldCount)
				return false;
			if (!oTable.PutValue(aRecordBuffer, (int)nPos - 1, uValue))
				return false;
			lDirty = true;
			return true;
		}

		public override __Usual DBStruct
		{
			get
			{
				var a = new __Array();
				if (oTable != null)
					foreach (DbfField f in oTable.Fields)
						a.Add(new __Usual(new __Array(f.Name, f.Type.ToString(), f.Length, f.Decimals)));
				return a;
			}
		}

		// ---- changes

		[ClipperCallingConvention(new string[] { "lReleaseLocks" })]
		public override __Usual Append(params __Usual[] args)
		{
			if (oTable == null || !IntentToMove()) return false;
			if (!VoDbAppend(U.IsNil(U.Arg(args, 0)) || U.Logic(U.Arg(args, 0)))) return false;
			Notify(NOTIFYAPPEND);
			return true;
		}

		/// <summary>Adds an empty record, makes it current and locks it; without notification.</summary>
		public virtual bool VoDbAppend(bool lReleaseLocks)
		{
			if (oTable == null || oTable.ReadOnly) return false;
			Flush();
			if (lReleaseLocks) oTable.Unlock(0, this);
			aRecordBuffer = oTable.BlankRecord();
			nRecNo = oTable.Append(aRecordBuffer);
			oTable.Lock(nRecNo, this);
			lEoF = false;
			lBoF = false;
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Delete(params __Usual[] args)
		{
			if (oTable == null || oTable.ReadOnly || lEoF) return false;
			aRecordBuffer[0] = (byte)'*';
			lDirty = true;
			Flush();
			Notify(NOTIFYDELETE);
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Commit(params __Usual[] args)
		{
			Flush();
			return oTable != null;
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Close(params __Usual[] args)
		{
			if (oTable == null) return false;
			Flush();
			oTable.Unlock(0, this);
			oTable.Dispose();
			oTable = null;
			RegisterWorkArea(null);
			return base.Close();
		}

		// ---- locks, record info, filter

		[ClipperCallingConvention(new string[] { "nRecordNumber" })]
		public override __Usual RLOCK(params __Usual[] args) => VoDbRlock(U.Arg(args, 0));

		[ClipperCallingConvention(new string[] { "nRecordNumber" })]
		public override __Usual UnLock(params __Usual[] args) => VoDbUnlock(U.IsNil(U.Arg(args, 0)) ? (__Usual)0 : U.Arg(args, 0));

		/// <summary>Locks a record (the current one when NIL); FALSE when another server holds it.</summary>
		public virtual bool VoDbRlock(__Usual uRecId)
		{
			uint n = RecArg(uRecId);
			return oTable != null && n >= 1 && n <= LastRecNo && oTable.Lock(n, this);
		}

		/// <summary>Writes the record's pending changes (as VO's DBUnlock), then releases the lock of a record, or all locks of this server for 0.</summary>
		public virtual bool VoDbUnlock(__Usual uRecId)
		{
			if (oTable == null) return false;
			Flush();
			oTable.Unlock(U.IsNil(uRecId) ? 0 : (uint)U.Int(uRecId), this);
			return true;
		}

		public virtual uint VoDbRecno() => nRecNo;

		// ---- what the runtime's work-area functions ask of the current area

		[ClipperCallingConvention(new string[] { "symField" })]
		public virtual __Usual FieldGetSym(params __Usual[] args) => FIELDGET(args);

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual IndexOrd(params __Usual[] args) => 0u;

		[ClipperCallingConvention(new string[] { "kInfoType", "uValue" })]
		public virtual __Usual Info(params __Usual[] args)
		{
			switch ((XSharp.RDD.Enums.DbInfo)U.Int(U.Arg(args, 0)))
			{
				case XSharp.RDD.Enums.DbInfo.DBI_ISFLOCK: return false;
				case XSharp.RDD.Enums.DbInfo.DBI_FULLPATH: return oTable?.FullPath ?? "";
				default: return __Usual._NIL;
			}
		}

		public virtual string VoDbFilter() => cFilterText;

		/// <summary>Sets the filter, a codeblock (with its text) or an expression text, and goes to the first record it passes.</summary>
		[ClipperCallingConvention(new string[] { "cbFilterBlock", "cFilterText" })]
		public virtual __Usual SetFilter(params __Usual[] args)
		{
			__Usual uFilter = U.Arg(args, 0);
			if (U.IsNil(uFilter)) return ClearFilter();
			if (oTable == null || !IntentToMove()) return false;
			cFilterText = U.IsNil(U.Arg(args, 1)) && uFilter.IsString ? (string)uFilter : U.Str(U.Arg(args, 1));
			cbFilter = uFilter.IsString ? XSharp.RT.Functions.MCompile("{||" + (string)uFilter + "}") : (Codeblock)__Usual.ToObject(uFilter);
			MoveToTop();
			Notify(NOTIFYFILECHANGE);
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual ClearFilter(params __Usual[] args)
		{
			if (oTable == null) return false;
			cbFilter = null;
			cFilterText = "";
			Notify(NOTIFYFILECHANGE);
			return true;
		}

		/// <summary>Order information (DbOrderInfo): no order is open, so no expression, condition or name.</summary>
		[ClipperCallingConvention(new string[] { "kOrderInfoType", "oFSIndexFile", "uOrder", "uOrdVal" })]
		public virtual __Usual OrderInfo(params __Usual[] args)
		{
			switch ((XSharp.RDD.Enums.DbOrder_Info)U.Int(U.Arg(args, 0)))
			{
				case XSharp.RDD.Enums.DbOrder_Info.DBOI_NUMBER: return 0;
				case XSharp.RDD.Enums.DbOrder_Info.DBOI_EXPRESSION:
				case XSharp.RDD.Enums.DbOrder_Info.DBOI_CONDITION:
				case XSharp.RDD.Enums.DbOrder_Info.DBOI_NAME: return "";
				default: return __Usual._NIL;
			}
		}

		[ClipperCallingConvention(new string[] { "kInfoType", "nRecordNumber", "uValue" })]
		public virtual __Usual RecordInfo(params __Usual[] args)
		{
			if (oTable == null) return __Usual._NIL;
			uint n = RecArg(U.Arg(args, 1));
			bool current = n == nRecNo;
			byte[] rec = current ? aRecordBuffer : (n >= 1 && n <= LastRecNo ? oTable.Read(n) : null);
			switch (U.Int(U.Arg(args, 0)))
			{
				case (int)XSharp.RDD.Enums.DbRecordInfo.DBRI_DELETED:
					return rec != null && rec[0] == (byte)'*';
				case (int)XSharp.RDD.Enums.DbRecordInfo.DBRI_LOCKED:
					return oTable.IsLocked(n, this);
				case (int)XSharp.RDD.Enums.DbRecordInfo.DBRI_RECSIZE:
					return oTable.RecordLength;
				case (int)XSharp.RDD.Enums.DbRecordInfo.DBRI_RECNO:
					return nRecNo;
				case (int)XSharp.RDD.Enums.DbRecordInfo.DBRI_UPDATED:
					return current && lDirty;
				default:
					return __Usual._NIL;
			}
		}
	}
}
