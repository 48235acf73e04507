// Stand-in for the VO System class DataServer: clients and their notifications, fields by name or position.
using System;
using System.Collections.Generic;
using XSharp;
using XSharp.Internal;

namespace VO
{
	/// <summary>
	/// Base of every data server. Keeps the registered clients (windows, browsers) and sends them
	/// Notify(kNotification, uDescription); NOTIFYINTENTTOMOVE (2) asks them and any FALSE vetoes the move.
	/// Navigation and field access are the subclass's; this base holds the DataField list.
	/// </summary>
	public class DataServer : VObject
	{
		public const int NOTIFYFIELDCHANGE = -1;
		protected const int NOTIFYCLOSE = 0;
		public const int NOTIFYINTENTTOMOVE = 2;
		public const int NOTIFYRECORDCHANGE = 3;
		protected const int NOTIFYGOBOTTOM = 4;
		protected const int NOTIFYGOTOP = 5;
		protected const int NOTIFYDELETE = 6;
		protected const int NOTIFYAPPEND = 7;
		protected const int NOTIFYFILECHANGE = 10;

		protected readonly List<object> aClients = new List<object>();
		protected __Array aDataFields = new __Array();
		protected uint wFieldCount;
		protected HyperLabel oHLStatus;
		protected int nSuspendNotification;
		protected __Symbol symName;

		[ClipperCallingConvention(new string[] { })]
		public DataServer(params __Usual[] args)
		{
		}

		// ---- clients and notification

		[ClipperCallingConvention(new string[] { "oClient" })]
		public virtual __Usual RegisterClient(params __Usual[] args)
		{
			object o = __Usual.ToObject(U.Arg(args, 0));
			if (o != null && !aClients.Contains(o)) aClients.Add(o);
			return true;
		}

		[ClipperCallingConvention(new string[] { "oClient", "lAllowClose" })]
		public virtual __Usual UnRegisterClient(params __Usual[] args)
		{
			object o = __Usual.ToObject(U.Arg(args, 0));
			bool removed = o != null && aClients.Remove(o);
			if (removed && aClients.Count == 0 && U.Logic(U.Arg(args, 1)))
				Close();
			return removed;
		}

		[ClipperCallingConvention(new string[] { "kNotification", "uDescription" })]
		public virtual __Usual Notify(params __Usual[] args)
		{
			__Usual kNotification = U.Arg(args, 0);
			__Usual uDescription = U.Arg(args, 1);
			bool intent = U.Int(kNotification) == NOTIFYINTENTTOMOVE;
			bool ok = true;
			if (nSuspendNotification > 0)
				return ok;
			foreach (object client in aClients.ToArray())
			{
				if (U.TryCall(client, "Notify", out __Usual r, kNotification, uDescription) && intent)
				{
					object o = __Usual.ToObject(r);
					if (o is bool b && !b) ok = false;
				}
			}
			return ok;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual SuspendNotification(params __Usual[] args)
		{
			nSuspendNotification++;
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual ResetNotification(params __Usual[] args)
		{
			if (nSuspendNotification > 0) nSuspendNotification--;
			return __Usual._NIL;
		}

		// ---- fields

		[ClipperCallingConvention(new string[] { "nFieldPosition" })]
		public virtual __Usual DataField(params __Usual[] args)
		{
			long n = U.Int(FieldPos(U.Arg(args, 0)));
			return n >= 1 && n <= aDataFields.Length ? aDataFields[(int)n - 1] : __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "uFieldID" })]
		public virtual __Usual FieldPos(params __Usual[] args)
		{
			object id = __Usual.ToObject(U.Arg(args, 0));
			if (id == null) return 0u;
			if (U.IsNumber(id))
			{
				long n = U.Int(id);
				return n >= 1 && n <= wFieldCount ? (uint)n : 0u;
			}
			string name = id is __Symbol s ? (string)s : id.ToString();
			for (int i = 0; i < aDataFields.Length; i++)
			{
				if (__Usual.ToObject(aDataFields[i]) is DataField f && string.Equals(f.Name, name.Trim(), StringComparison.OrdinalIgnoreCase))
					return (uint)(i + 1);
			}
			return 0u;
		}

		[ClipperCallingConvention(new string[] { "nFieldPosition" })]
		public virtual __Usual FieldName(params __Usual[] args)
		{
			long n = U.Int(FieldPos(U.Arg(args, 0)));
			return n >= 1 && __Usual.ToObject(aDataFields[(int)n - 1]) is DataField f ? f.Name : "";
		}

		/// <summary>
		/// Every value is accepted here, unlike VO, whose FieldValidate checks the value against
		/// the validation rules of the field's FieldSpec.
		/// </summary>
		[ClipperCallingConvention(new string[] { "nFieldPosition", "uValue" })]
		public virtual __Usual FieldValidate(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "uFieldID" })]
		public virtual __Usual FieldGetFormatted(params __Usual[] args)
		{
			long n = U.Int(FieldPos(U.Arg(args, 0)));
			if (n == 0) return __Usual._NIL;
			__Usual v = FIELDGET((uint)n);
			return __Usual.ToObject(aDataFields[(int)n - 1]) is DataField f && f.FieldSpec != null ? f.FieldSpec.Transform(v) : v;
		}

		[ClipperCallingConvention(new string[] { "uFieldID" })]
		public virtual __Usual FIELDGET(params __Usual[] args) => __Usual._NIL;

		[ClipperCallingConvention(new string[] { "uFieldID", "uValue" })]
		public virtual __Usual FIELDPUT(params __Usual[] args) => __Usual._NIL;

		public virtual __Usual FCount => wFieldCount;

		public virtual __Usual DBStruct
		{
			get
			{
				var a = new __Array();
				for (int i = 0; i < aDataFields.Length; i++)
				{
					if (__Usual.ToObject(aDataFields[i]) is DataField f)
					{
						FieldSpec fs = f.FieldSpec;
						a.Add(new __Usual(new __Array(f.Name, fs?.ValType ?? "C", fs?.Length ?? 0u, fs?.Decimals ?? 0u)));
					}
				}
				return a;
			}
		}

		public virtual __Usual Name => (string)symName;

		public virtual __Usual Status => oHLStatus == null ? __Usual._NIL : new __Usual(oHLStatus);

		/// <summary>A copy of the array with the same elements.</summary>
		protected __Array ACloneShallow(__Array a) => a == null ? null : new __Array(a.ToArray());

		// ---- navigation and editing (the subclass's)

		public virtual __Usual BoF => true;
		public virtual __Usual EoF => true;
		public virtual __Usual RecCount => 0u;
		public virtual __Usual RecNo { get => 0u; set => GoTo(value); }

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GoTop(params __Usual[] args) => false;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual GoBottom(params __Usual[] args) => false;

		[ClipperCallingConvention(new string[] { "nRecordNumber" })]
		public virtual __Usual GoTo(params __Usual[] args) => false;

		[ClipperCallingConvention(new string[] { "nRecordCount" })]
		public virtual __Usual Skip(params __Usual[] args) => false;

		[ClipperCallingConvention(new string[] { "uSearchExpr", "lSoftSeek" })]
		public virtual __Usual Seek(params __Usual[] args) => false;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Append(params __Usual[] args) => false;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Delete(params __Usual[] args) => false;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Commit(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "nRecordNumber" })]
		public virtual __Usual RLOCK(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { "nRecordNumber" })]
		public virtual __Usual UnLock(params __Usual[] args) => true;

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Close(params __Usual[] args)
		{
			Notify(NOTIFYCLOSE);
			aClients.Clear();
			return true;
		}
	}
}
