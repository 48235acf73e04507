/*
 * Serves an in-memory array of rows as a data server. The constructor builds one DataField per
 * structure entry and goes to the first row. Every move goes through Move or Skip, which first ask
 * listeners via NOTIFYINTENTTOMOVE, then let SetPosition set the record pointer and the BoF/EoF
 * flags. Field access reads and writes the current row in place.
 */
using System;
using VO;
using XSharp;
using XSharp.Internal;

namespace solreTor.bServer
{
	/// <summary>
	/// A data server over an X# array: each row an array of field values, the structure in the DBStruct
	/// form {name, type, length, decimals}. Rows are 1-based; after the last row stands the EoF row.
	/// </summary>
	public class bArrayServer : DataServer
	{
		protected __Array aData;
		protected int nRecNo = 1;
		protected bool lBoF;
		protected bool lEoF;

		[ClipperCallingConvention(new string[] { "aStruct", "aData" })]
		public bArrayServer(params __Usual[] args) : base()
		{
			__Array aStruct = args != null && args.Length >= 1 ? __Usual.ToObject(args[0]) as __Array : null;
			aData = args != null && args.Length >= 2 ? __Usual.ToObject(args[1]) as __Array : null;
			aData = aData ?? new __Array();
			aDataFields = new __Array();
			if (aStruct != null)
			{
				for (int i = 0; i < aStruct.Length; i++)
				{
					__Array aField = (__Array)__Usual.ToObject(aStruct[i]);
					// Missing structure entries fall back as follows: no name gives an empty name
					// with a NIL symbol, no type gives "C", no length gives 10 and no decimals
					// gives 0.
					string cName = aField.Length >= 1 ? __Usual.ToObject(aField[0])?.ToString() ?? "" : "";
					HyperLabel oHL = new HyperLabel(cName.Length > 0 ? new __Usual(new __Symbol(cName)) : __Usual._NIL, cName);
					aDataFields.Add(new __Usual(new DataField(new __Usual(oHL),
						new __Usual(new FieldSpec(new __Usual(oHL), aField.Length >= 2 ? aField[1] : "C", aField.Length >= 3 ? aField[2] : 10, aField.Length >= 4 ? aField[3] : 0)))));
				}
			}
			wFieldCount = (uint)aDataFields.Length;
			GoTop();
		}

		public virtual __Usual Used => true;
		public override __Usual RecCount => (uint)aData.Length;
		public virtual __Usual LastRec => (uint)aData.Length;
		public override __Usual RecNo { get => nRecNo; set => GoTo(value); }
		public override __Usual BoF => lBoF;
		public override __Usual EoF => lEoF;
		public virtual __Usual Deleted => false;
		public virtual __Usual AsArray => aData;

		[ClipperCallingConvention(new string[] { "uFieldID" })]
		public override __Usual FIELDGET(params __Usual[] args)
		{
			int nField = (int)(uint)FieldPos(args != null && args.Length >= 1 ? args[0] : __Usual._NIL);
			// Field 0 means FieldPos found no such field. NIL is returned for it and on the EoF
			// row, where there is no row to read.
			if (nField == 0 || lEoF || nRecNo > aData.Length)
			{
				return __Usual._NIL;
			}
			__Array aRow = (__Array)__Usual.ToObject(aData[nRecNo - 1]);
			// A row shorter than the structure gives NIL for fields past its end.
			return nField <= aRow.Length ? aRow[nField - 1] : __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "uFieldID", "uValue" })]
		public override __Usual FIELDPUT(params __Usual[] args)
		{
			int nField = (int)(uint)FieldPos(args != null && args.Length >= 1 ? args[0] : __Usual._NIL);
			if (nField == 0 || lEoF || nRecNo > aData.Length)
			{
				return __Usual._NIL;
			}
			__Array aRow = (__Array)__Usual.ToObject(aData[nRecNo - 1]);
			aRow[nField - 1] = args[1];
			Notify(NOTIFYFIELDCHANGE, FieldName(nField));
			return args[1];
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual GoTop(params __Usual[] args)
		{
			return Move(1, NOTIFYGOTOP);
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual GoBottom(params __Usual[] args)
		{
			// With an empty array, Move(1) lands on EoF because 1 exceeds the length 0, so
			// GoBottom returns false.
			return Move(aData.Length == 0 ? 1 : aData.Length, NOTIFYGOBOTTOM);
		}

		[ClipperCallingConvention(new string[] { "nRecordNumber" })]
		public override __Usual GoTo(params __Usual[] args)
		{
			// Without an argument 0 is used, which SetPosition turns into the EoF row.
			return Move((int)(args != null && args.Length >= 1 ? args[0] : (__Usual)0), NOTIFYRECORDCHANGE);
		}

		[ClipperCallingConvention(new string[] { "nRecordCount" })]
		public override __Usual Skip(params __Usual[] args)
		{
			int nSkip = args != null && args.Length >= 1 && __Usual.ToObject(args[0]) != null ? (int)args[0] : 1;
			if (!(bool)Notify(NOTIFYINTENTTOMOVE))
			{
				return false;
			}
			int nNew = nRecNo + nSkip;
			// Example with three rows, standing on row 2: Skip(-5) gives nNew -3, so the server
			// stops on row 1 with BoF set. Skip(5) gives 7, which SetPosition turns into the EoF
			// row 4.
			bool lNewBoF = nNew < 1 || aData.Length == 0;
			SetPosition(lNewBoF ? 1 : nNew);
			lBoF = lNewBoF;
			Notify(NOTIFYRECORDCHANGE, nSkip);
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Append(params __Usual[] args)
		{
			aData.Add(new __Usual(new __Array(new __Usual[wFieldCount])));
			SetPosition(aData.Length);
			Notify(NOTIFYAPPEND);
			return true;
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Delete(params __Usual[] args)
		{
			if (lEoF)
			{
				return false;
			}
			// ADel shifts the later rows up and ASize drops the freed slot. Keeping nRecNo then
			// lands on the next row, or on EoF when the last row was removed: deleting row 3 of
			// three leaves length 2, and SetPosition(3) gives EoF.
			XSharp.RT.Functions.ADel(aData, (uint)nRecNo);
			XSharp.RT.Functions.ASize(aData, (uint)aData.Length - 1);
			SetPosition(nRecNo);
			Notify(NOTIFYDELETE);
			return true;
		}

		private __Usual Move(int nNew, int kNotify)
		{
			// A listener answering false vetoes the move: position and flags stay unchanged and
			// the caller gets false.
			if (!(bool)Notify(NOTIFYINTENTTOMOVE))
			{
				return false;
			}
			SetPosition(nNew);
			Notify(kNotify);
			return !lEoF;
		}

		private void SetPosition(int nNew)
		{
			// Beyond the last row (or below the first) the server stands on the EoF row LastRec+1.
			lEoF = nNew < 1 || nNew > aData.Length;
			nRecNo = lEoF ? aData.Length + 1 : nNew;
			lBoF = aData.Length == 0;
		}
	}
}
