/*
 * Serves rows of an ADO recordset to VO data clients. The constructor opens the source, splitting
 * a SHAPE statement into a parent recordset and child chapter recordsets. SetRecordSet then builds
 * the parallel field lists, with the chapter fields after the recordset's own fields. Moving and
 * editing calls follow one pattern. First, NOTIFYINTENTTOMOVE lets the clients veto the step. Then
 * __Do runs the ADO call and routes any exception to Error. Finally, __Moved re-filters the
 * chapters to the new parent row and sends the notification. The shared state is oRs, the field
 * lists, aChapters, and the flags lBof and lFound.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static Xs2Ado_Runtime.Functions;

#pragma warning disable CS1591

namespace Xs2Ado
{
	/// <summary>
	/// Data server over an AdoRecordSet: fields by name or position, navigation, append, delete, commit,
	/// find/seek, order and filter, with the VO notifications to its clients. The source is a table name,
	/// a SQL statement, a SHAPE statement (parent rows with chapter fields: child recordsets that follow
	/// the parent row through the RELATE fields) or an open AdoRecordSet.
	/// </summary>
	public class AdoServer : DataServer
	{
		protected AdoRecordSet oRs;
		protected AdoConnection oConn;
		/// <summary>
		/// aFields holds the AdoField objects, and aDataFields holds the VO DataFields. Field n
		/// sits at index n-1 in both lists.
		/// </summary>
		protected __Array aFields = new __Array();
		protected __Usual oErrorInfo;
		protected int siSuspendNot;
		/// <summary>
		/// lFound is set only by Find and Seek.
		/// </summary>
		protected bool lFound;
		/// <summary>
		/// lBof is true after Skip went before the first row and was put back on it. Every other
		/// move clears it.
		/// </summary>
		protected bool lBof;
		/// <summary>
		/// cSource holds the source text. OrderBy rebuilds its SQL from it. It stays empty when the
		/// server was given an AdoRecordSet.
		/// </summary>
		protected string cSource = "";
		protected List<AdoChapter> aChapters = new List<AdoChapter>();

		[ClipperCallingConvention(new string[] { "uSource", "uConn", "nCursorType", "nLockType", "nOptions" })]
		public AdoServer(params __Usual[] args) : base()
		{
			// Missing or null arguments become NIL, so the defaults below apply.
			int nArgs = args != null ? args.Length : 0;
			__Usual uSource = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual uConn = nArgs >= 2 ? args[1] : __Usual._NIL;
			__Usual nCursorType = nArgs >= 3 ? args[2] : __Usual._NIL;
			__Usual nLockType = nArgs >= 4 ? args[3] : __Usual._NIL;
			__Usual nOptions = nArgs >= 5 ? args[4] : __Usual._NIL;
			// A NIL source leaves the server without a recordset, so Used is false and every field
			// and move call returns early.
			if (IsNil(uSource))
			{
				return;
			}
			// A second argument that is not an AdoConnection falls back to the default connection.
			oConn = __Usual.ToObject(uConn) as AdoConnection ?? AdoGetConnection();
			Default(ref nCursorType, 1);   // adOpenKeyset
			Default(ref nLockType, 3);     // adLockOptimistic
			// -1 is passed as the Open options of the parent recordset. The chapter recordsets
			// always get -1.
			Default(ref nOptions, -1);
			// When given a recordset, no name is taken from the source text here. SetRecordSet
			// derives it from the recordset's Source instead.
			if (__Usual.ToObject(uSource) is AdoRecordSet oSourceRs)
			{
				SetRecordSet(oSourceRs);
				return;
			}
			cSource = (string)uSource;
			try
			{
				// Example: "SHAPE {SELECT * FROM Orders} APPEND ({SELECT * FROM Items} RELATE
				// OrderID TO OrderID) AS Lines" gives p = "SELECT * FROM Orders" and c = the
				// APPEND part. The parent text ends at its first closing brace. Any other source
				// is opened as it is.
				Match m = Regex.Match(cSource, @"^\s*SHAPE\s*\{(?<p>.*?)\}\s*(AS\s+\w+\s*)?APPEND\s*(?<c>.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
				string cParent = m.Success ? m.Groups["p"].Value : cSource;
				// Only the inner parent SQL reaches ADO, so this code resolves the SHAPE syntax
				// itself.
				AdoRecordSet oNewRs = __OpenRs(cParent, (int)nCursorType, (int)nLockType, (int)nOptions);
				if (m.Success)
				{
					// Each parenthesized child yields its SQL, the parent field (pf), the child
					// field (cf) and an optional AS name. Children use the parent's cursor and
					// lock types.
					foreach (Match c in Regex.Matches(m.Groups["c"].Value, @"\(\s*\{(?<sql>.*?)\}\s*(AS\s+\w+\s*)?RELATE\s+(?<pf>\w+)\s+TO\s+(?<cf>\w+)\s*\)\s*(AS\s+(?<name>\w+))?", RegexOptions.IgnoreCase | RegexOptions.Singleline))
					{
						// Unnamed children are called Chapter1, Chapter2 and so on, in the order
						// they appear.
						string cName = c.Groups["name"].Success ? c.Groups["name"].Value : "Chapter" + (aChapters.Count + 1);
						aChapters.Add(new AdoChapter(cName, __OpenRs(c.Groups["sql"].Value, (int)nCursorType, (int)nLockType, -1), c.Groups["pf"].Value, c.Groups["cf"].Value));
					}
				}
				// The server name is either the whole source as a single word (group 1, brackets
				// or backticks allowed) or the last name after FROM, with prefixes dropped. For
				// example, "SELECT * FROM dbo.[Orders]" gives Orders.
				Match t = Regex.Match(cParent, @"^\s*[\[`]?(\w+)[\]`]?\s*$|\bFROM\s+[\[`]?(?:\w+[\]`]?\.)*[\[`]?(\w+)", RegexOptions.IgnoreCase);
				symName = new __Symbol(t.Success ? (t.Groups[1].Success ? t.Groups[1].Value : t.Groups[2].Value) : "ADOSERVER");
				SetRecordSet(oNewRs);
			}
			catch (Exception e)
			{
				// Any failure while opening goes to Error with the method INIT. Without an error
				// block, Error throws it out of the constructor.
				Error(new __Usual((object)e), "INIT");
			}
		}

		private AdoRecordSet __OpenRs(string cSql, int nCursorType, int nLockType, int nOptions)
		{
			AdoRecordSet oNewRs = new AdoRecordSet();
			oNewRs.CursorLocation = 3; // adUseClient
			// Every recordset, parent or child, is opened on oConn, so oConn has to be set first,
			// as the constructor does.
			oNewRs.Open(cSql, new __Usual((object)oConn), nCursorType, nLockType, nOptions);
			return oNewRs;
		}

		/// <summary>Serves another recordset: its fields become the server's fields (chapters after them).</summary>
		public virtual void SetRecordSet(AdoRecordSet oNewRs)
		{
			oRs = oNewRs;
			aFields = new __Array();
			// Both lists are rebuilt together, so a field keeps the same index in each.
			aDataFields = new __Array();
			if (oRs == null)
			{
				wFieldCount = 0;
				return;
			}
			// A name is derived only while none is set, which is the case when the constructor was
			// given a recordset.
			if (symName.ToString().Length == 0 && oRs.Source is string cSrc)
			{
				Match t = Regex.Match(cSrc, @"\bFROM\s+[\[`]?(?:\w+[\]`]?\.)*[\[`]?(\w+)", RegexOptions.IgnoreCase);
				symName = new __Symbol(t.Success ? t.Groups[1].Value : "ADOSERVER");
			}
			AdoFields oFlds = oRs.Fields;
			// The recordset's fields are read by positions 1 to Count.
			for (int i = 1; i <= oFlds.Count; i++)
			{
				__AddField(oFlds[i]);
			}
			// Chapter fields are added after the real ones. For example, 3 columns plus 1 chapter
			// makes the chapter field 4.
			foreach (AdoChapter oChapter in aChapters)
			{
				__AddField(new AdoField(oChapter));
			}
			wFieldCount = (uint)aFields.Length;
			// The children are filtered at once to the row the recordset now stands on.
			__SyncChapters();
		}

		private void __AddField(AdoField oFld)
		{
			string cType;
			// ADO type codes are grouped into VO types N, D, L, M and O. Any code not listed
			// becomes C.
			switch (oFld.Type)
			{
				case 2: case 3: case 4: case 5: case 6: case 14: case 16: case 17: case 18: case 19: case 20: case 21: case 131: case 139:
					cType = "N"; break;
				case 7: case 133: case 135:
					cType = "D"; break;
				case 11:
					cType = "L"; break;
				case 201: case 203:
					cType = "M"; break;
				case 128: case 204: case 205: case 136:
					cType = "O"; break;
				default:
					cType = "C"; break;
			}
			HyperLabel oHL = new HyperLabel(oFld.Name);
			// Chapter fields report a size and scale of 0.
			FieldSpec oFS = new FieldSpec(new __Usual((object)oHL), cType, oFld.DefinedSize, oFld.NumericScale);
			aFields.Add(new __Usual((object)oFld));
			aDataFields.Add(new __Usual((object)new VO.DataField(new __Usual((object)oHL), new __Usual((object)oFS))));
		}

		/// <summary>Moves every chapter's child rows to those of the current parent row.</summary>
		protected virtual void __SyncChapters()
		{
			// Nothing happens without chapters, without a recordset, or when StayInSync is false.
			if (aChapters.Count == 0 || oRs == null || !oRs.StayInSync)
			{
				return;
			}
			bool lRow = !oRs.EOF && !oRs.BOF;
			foreach (AdoChapter oChapter in aChapters)
			{
				// Without a current parent row, each child gets a null key, and Follow then
				// filters it to no rows.
				oChapter.Follow(lRow ? __Usual.ToObject(oRs.FieldGet(oChapter.ParentField)) : null);
			}
		}

		/// <summary>Puts a child server that stands at EOF/BOF back on its first row.</summary>
		public virtual void __CheckEof()
		{
			// Only a recordset that has rows is moved. lBof is cleared in every case.
			if (Used && (oRs.EOF || oRs.BOF) && oRs.RecordCount > 0)
			{
				oRs.MoveFirst();
			}
			lBof = false;
		}

		/// <summary>The server's error handling: remembers the error, hands it to the error block or throws it.</summary>
		[ClipperCallingConvention(new string[] { "oError", "symMethod" })]
		public virtual __Usual Error(params __Usual[] args)
		{
			object o = __Usual.ToObject(args != null && args.Length >= 1 ? args[0] : __Usual._NIL);
			// An XSharp.Error is used as it is. Other exceptions, and plain values turned into an
			// Exception of their text, go through AdoCreateError.
			XSharp.Error oError = o as XSharp.Error ?? AdoCreateError(o as Exception ?? new Exception(Convert.ToString(o)));
			if (args != null && args.Length >= 2 && !IsNil(args[1]))
			{
				// Example: a failed GoTo is labelled "XS2ADO.ADOSERVER:GOTO".
				oError.FuncSym = "XS2ADO.ADOSERVER:" + (string)args[1];
			}
			oError.MethodSelf = new __Usual((object)this);
			oErrorInfo = new __Usual((object)oError);
			// With an error block set, its result is returned. Without one, the error is thrown,
			// so callers such as __Do only continue when a block exists.
			if (!IsNil(ErrorBlock()))
			{
				return Eval(ErrorBlock(), oErrorInfo);
			}
			throw oError;
		}

		public virtual __Usual ErrorInfo => oErrorInfo;

		/// <summary>
		/// __Do returns false only when Error returned, which needs an error block. Otherwise the
		/// exception leaves the calling method.
		/// </summary>
		private bool __Do(string cMethod, Action a)
		{
			try
			{
				a();
				return true;
			}
			catch (Exception e)
			{
				Error(new __Usual((object)e), cMethod);
				return false;
			}
		}

		/// <summary>
		/// __Moved always returns true, so it can end an &amp;&amp; chain, and the notification is
		/// sent only after every earlier step succeeded.
		/// </summary>
		private bool __Moved(int kNotification)
		{
			__SyncChapters();
			Notify(kNotification);
			return true;
		}

		// ---- notification

		[ClipperCallingConvention(new string[] { })]
		public override __Usual SuspendNotification(params __Usual[] args)
		{
			// The count tracks nested suspends. ResetNotification never lets it drop below zero.
			siSuspendNot++;
			return base.SuspendNotification();
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual ResetNotification(params __Usual[] args)
		{
			if (siSuspendNot > 0)
			{
				siSuspendNot--;
			}
			return base.ResetNotification();
		}

		// ---- fields

		[ClipperCallingConvention(new string[] { "uFieldID" })]
		public override __Usual FIELDGET(params __Usual[] args)
		{
			// A position of 0 is treated as no such field and gives NIL.
			uint n = (uint)FieldPos(args != null && args.Length >= 1 ? args[0] : __Usual._NIL);
			if (n == 0 || !Used)
			{
				return __Usual._NIL;
			}
			// A chapter field returns its child recordset even at EOF or BOF, because this check
			// comes before the row check.
			if (__Usual.ToObject(aFields[(int)n - 1]) is AdoField oFld && oFld.Interface is AdoChapter oChapter)
			{
				return new __Usual((object)oChapter.Rows);
			}
			if (oRs.EOF || oRs.BOF)
			{
				return __Usual._NIL;
			}
			return oRs.FieldGet((int)n);
		}

		[ClipperCallingConvention(new string[] { "uFieldID", "uValue" })]
		public override __Usual FIELDPUT(params __Usual[] args)
		{
			uint n = (uint)FieldPos(args != null && args.Length >= 1 ? args[0] : __Usual._NIL);
			__Usual uValue = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
			// A write without a current row is ignored and returns NIL.
			if (n == 0 || !Used || oRs.EOF || oRs.BOF)
			{
				return __Usual._NIL;
			}
			// Clients hear of the change only when the write succeeded. The value is returned
			// either way.
			if (__Do("FIELDPUT", () => oRs.FieldPut((int)n, uValue)))
			{
				Notify(NOTIFYFIELDCHANGE, FieldSym(n));
			}
			return uValue;
		}

		[ClipperCallingConvention(new string[] { "uFieldID" })]
		public virtual __Usual GetData(params __Usual[] args)
		{
			return FIELDGET(args);
		}

		[ClipperCallingConvention(new string[] { "uFieldID" })]
		public virtual __Usual FieldSym(params __Usual[] args)
		{
			return String2Symbol((string)FieldName(args));
		}

		[ClipperCallingConvention(new string[] { "symField" })]
		public virtual __Usual NoIVarGet(params __Usual[] args)
		{
			return FIELDGET(args);
		}

		[ClipperCallingConvention(new string[] { "symField", "uValue" })]
		public virtual __Usual NoIVarPut(params __Usual[] args)
		{
			return FIELDPUT(args);
		}

		// ---- state

		public virtual AdoRecordSet RecordSet => oRs;
		/// <summary>
		/// Only recordset State 1 counts as open.
		/// </summary>
		public virtual bool Used => oRs != null && oRs.State == 1;
		public virtual __Symbol NameSym => symName;
		public virtual bool Found => lFound;
		public virtual bool Deleted => false;
		public virtual __Usual Filter => Used ? oRs.Filter : __Usual._NIL;
		/// <summary>
		/// An empty recordset reports both EoF and BoF.
		/// </summary>
		public override __Usual EoF => !Used || oRs.EOF || oRs.RecordCount == 0;
		public override __Usual BoF => !Used || lBof || oRs.BOF || oRs.RecordCount == 0;
		public override __Usual RecCount => Used ? oRs.RecordCount : 0;
		public virtual __Usual LastRec => RecCount;		// as a DbServer's: the number of the last row

		public override __Usual RecNo
		{
			get => Used ? oRs.Recno : 0;
			set => GoTo(value);
		}

		public virtual __Usual BookMark
		{
			get => Used && !oRs.EOF && !oRs.BOF ? oRs.BookMark : __Usual._NIL;
			set
			{
				// A client can veto the move by answering NOTIFYINTENTTOMOVE with false. The
				// bookmark is then left unset.
				if (Used && (bool)Notify(NOTIFYINTENTTOMOVE) && __Do("BOOKMARK", () => oRs.BookMark = value))
				{
					lBof = false;
					__Moved(NOTIFYRECORDCHANGE);
				}
			}
		}

		// ---- navigation

		[ClipperCallingConvention(new string[] { })]
		public override __Usual GoTop(params __Usual[] args)
		{
			lBof = false;
			// Each step runs only if the one before it succeeded. An empty recordset, a veto or a
			// failed move returns false without notifying.
			return Used && oRs.RecordCount > 0 && (bool)Notify(NOTIFYINTENTTOMOVE) && __Do("GOTOP", () => oRs.MoveFirst()) && __Moved(NOTIFYGOTOP);
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual GoBottom(params __Usual[] args)
		{
			lBof = false;
			return Used && oRs.RecordCount > 0 && (bool)Notify(NOTIFYINTENTTOMOVE) && __Do("GOBOTTOM", () => oRs.MoveLast()) && __Moved(NOTIFYGOBOTTOM);
		}

		[ClipperCallingConvention(new string[] { "nRecordNumber" })]
		public override __Usual GoTo(params __Usual[] args)
		{
			int n = (int)(args != null && args.Length >= 1 ? args[0] : __Usual._NIL);
			lBof = false;
			if (!Used || !(bool)Notify(NOTIFYINTENTTOMOVE))
			{
				return false;
			}
			bool lOk = __Do("GOTO", () =>
			{
				// A number inside 1..RecordCount is set as AbsolutePosition. Anything else, such
				// as 0 or RecordCount+1, moves past the last row to EOF. An empty recordset does
				// not move.
				if (n >= 1 && n <= oRs.RecordCount)
				{
					oRs.AbsolutePosition = n;
				}
				else if (oRs.RecordCount > 0)
				{
					oRs.MoveLast();
					oRs.MoveNext();
				}
			});
			return lOk && __Moved(NOTIFYRECORDCHANGE);
		}

		[ClipperCallingConvention(new string[] { "nRecordCount" })]
		public override __Usual Skip(params __Usual[] args)
		{
			__Usual nSkip = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			Default(ref nSkip, 1);
			lBof = false;
			if (!Used || oRs.RecordCount == 0 || !(bool)Notify(NOTIFYINTENTTOMOVE))
			{
				return false;
			}
			bool lOk = __Do("SKIP", () =>
			{
				// At EOF only a negative skip moves, so skipping forward from EOF stays at EOF.
				if (!oRs.EOF || (int)nSkip < 0)
				{
					oRs.Skip(nSkip);
				}
				// Going before the first row lands back on row 1 with lBof set. For example,
				// Skip(-1) on row 1 stays on row 1 and BoF reports true.
				if (oRs.BOF)
				{
					oRs.MoveFirst();
					lBof = true;
				}
			});
			return lOk && __Moved(NOTIFYRECORDCHANGE);
		}

		[ClipperCallingConvention(new string[] { "cCriteria", "nSkipRecords", "nSearchDirection" })]
		public virtual __Usual Find(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			string cCriteria = nArgs >= 1 ? (string)args[0] : "";
			int nSkipRecs = nArgs >= 2 && IsNumeric(args[1]) ? (int)args[1] : 0;
			// By default Find skips no rows and searches forward (direction 1) from the current
			// row.
			int nDir = nArgs >= 3 && IsNumeric(args[2]) ? (int)args[2] : 1;
			lFound = false;
			if (Used && oRs.RecordCount > 0 && __Do("FIND", () => oRs.Find(cCriteria, nSkipRecs, nDir)))
			{
				// A miss leaves the cursor at EOF or BOF, so lFound is false, but clients are
				// still notified of the move.
				lFound = !oRs.EOF && !oRs.BOF;
				__Moved(NOTIFYRECORDCHANGE);
			}
			return lFound;
		}

		/// <summary>Seeks the value in the first column of the order (OrderBy/SetOrder); soft seek stops at the next greater one.</summary>
		[ClipperCallingConvention(new string[] { "uSearchExpr", "lSoftSeek" })]
		public override __Usual Seek(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual uValue = nArgs >= 1 ? args[0] : __Usual._NIL;
			bool lSoft = nArgs >= 2 && IsLogic(args[1]) && (bool)args[1];
			// Example: a Sort of "Name DESC, Id" gives "Name DESC", and the next line strips it to
			// "Name".
			string cOrder = Used ? oRs.Sort.Split(',')[0].Trim() : "";
			cOrder = Regex.Replace(cOrder, @"\s+(ASC|DESC)$", "", RegexOptions.IgnoreCase);
			if (cOrder.Length == 0)
			{
				// Without a sort, the first field is searched.
				cOrder = oRs != null && oRs.Fields.Count > 0 ? oRs.Fields[1].Name : "";
			}
			lFound = false;
			if (cOrder.Length == 0 || oRs.RecordCount == 0)
			{
				return false;
			}
			// Find searches from the current row, so the search starts at the first row.
			oRs.MoveFirst();
			// Example: seeking "Smith" by Name runs Find("Name = 'Smith'").
			Find(cOrder + " = " + __Literal(__Usual.ToObject(uValue)), 0, 1);
			if (!lFound && lSoft)
			{
				oRs.MoveFirst();
				Find(cOrder + " > " + __Literal(__Usual.ToObject(uValue)), 0, 1);
				// A soft seek leaves the cursor on the first greater value but still reports not
				// found.
				lFound = false;
			}
			return lFound;
		}

		// ---- editing

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Append(params __Usual[] args)
		{
			if (!Used || !(bool)Notify(NOTIFYINTENTTOMOVE))
			{
				return false;
			}
			lBof = false;
			return __Do("APPEND", () => oRs.AddNew()) && __Moved(NOTIFYAPPEND);
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Commit(params __Usual[] args)
		{
			if (Used && !(bool)Notify(NOTIFYINTENTTOMOVE))		// as a DbServer's Commit: the clients (data windows) write their changes first
			{
				return false;
			}
			// With nothing pending (EditMode 0), or with no recordset, Commit counts as successful
			// without calling Update.
			return !Used || oRs.EditMode == 0 || __Do("COMMIT", () => oRs.Update());
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Delete(params __Usual[] args)
		{
			if (!Used || oRs.EOF || oRs.BOF)
			{
				return false;
			}
			bool lOk = __Do("DELETE", () =>
			{
				oRs.Delete(1);   // adAffectCurrent
				// After the delete, the cursor moves to the next row. When the last row was
				// deleted, it goes back to the new last row. With no rows left, it stays at EOF.
				oRs.MoveNext();
				if (oRs.EOF && oRs.RecordCount > 0)
				{
					oRs.MoveLast();
				}
			});
			return lOk && __Moved(NOTIFYDELETE);
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Requery(params __Usual[] args)
		{
			lBof = false;
			return Used && __Do("REQUERY", () => oRs.Requery()) && __Moved(NOTIFYFILECHANGE);
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Refresh(params __Usual[] args)
		{
			if (Used && oRs.EditMode != 0)
			{
				// Pending edits are discarded, and the clients are told to re-read the row.
				__Do("REFRESH", () => oRs.CancelUpdate());
			}
			Notify(NOTIFYRECORDCHANGE);
			return true;
		}

		[ClipperCallingConvention(new string[] { "cFilter" })]
		public virtual __Usual SetFilter(params __Usual[] args)
		{
			__Usual cFilter = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			lBof = false;
			// A non-string argument sets an empty filter, which clears the filter.
			return Used && __Do("SETFILTER", () => oRs.Filter = IsString(cFilter) ? cFilter : (__Usual)"") && __Moved(NOTIFYFILECHANGE);
		}

		/// <summary>Orders the rows: by the recordset's Sort, or (an expression) by the statement's ORDER BY, read again.</summary>
		[ClipperCallingConvention(new string[] { "cOrder" })]
		public virtual __Usual OrderBy(params __Usual[] args)
		{
			string cOrder = args != null && args.Length >= 1 && IsString(args[0]) ? ((string)args[0]).Trim() : "";
			if (!Used)
			{
				return false;
			}
			try
			{
				// The recordset's Sort is tried first. Rebuilding the SQL happens only when Sort
				// raises an XSharp.Error and both the source and the order text are non-empty.
				oRs.Sort = cOrder;
			}
			catch (XSharp.Error) when (cSource.Length > 0 && cOrder.Length > 0)
			{
				// A bare table name becomes SELECT * FROM name. A trailing ORDER BY without
				// parentheses and trailing spaces or semicolons are cut off. For example,
				// "Customers" with the order "UPPER(Name)" becomes "SELECT * FROM Customers ORDER
				// BY UPPER(Name)".
				string cSql = Regex.Replace(Regex.IsMatch(cSource, @"^\s*\w+\s*$") ? "SELECT * FROM " + cSource : cSource, @"\s+ORDER\s+BY\s+[^)]*$", "", RegexOptions.IgnoreCase).TrimEnd(' ', ';');
				bool lOk = __Do("ORDERBY", () =>
				{
					// The new recordset is opened before the old one is closed, so a failed open
					// leaves the current rows in place.
					AdoRecordSet oNewRs = __OpenRs(cSql + " ORDER BY " + cOrder, oRs.CursorType, oRs.LockType, -1);
					oRs.Close();
					SetRecordSet(oNewRs);
				});
				return lOk && __Moved(NOTIFYFILECHANGE);
			}
			// This point is reached when Sort accepted the text, including an empty text that
			// clears the order.
			return __Moved(NOTIFYFILECHANGE);
		}

		[ClipperCallingConvention(new string[] { "uOrder" })]
		public virtual __Usual SetOrder(params __Usual[] args)
		{
			return OrderBy(args);
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual Close(params __Usual[] args)
		{
			if (Used)
			{
				Commit();		// as a DbServer's Close: pending changes are written first
				__Do("CLOSE", () => oRs.Close());
			}
			// Chapter recordsets are closed even when the parent was not open.
			foreach (AdoChapter oChapter in aChapters)
			{
				if (oChapter.Rows.State == 1)
				{
					oChapter.Rows.Close();
				}
			}
			return base.Close();
		}

		/// <summary>A value as literal of a Filter/Find criteria.</summary>
		internal static string __Literal(object o)
		{
			switch (o)
			{
				case null:
					return "NULL";
				case string s:
					// Quotes are doubled, so O'Brien becomes 'O''Brien'.
					return "'" + s.Replace("'", "''") + "'";
				case __Date d:
					// An empty date becomes NULL. Other dates become #year-month-day#.
					return d.IsEmpty ? "NULL" : "#" + d.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "#";
				case DateTime dt:
					return "#" + dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
				case bool b:
					return b ? "1" : "0";
				case IFormattable f:
					// Numbers use the invariant culture, so 1.5 is never written as 1,5.
					return f.ToString(null, CultureInfo.InvariantCulture);
			}
			// Any other value is quoted as text.
			return "'" + o.ToString().Replace("'", "''") + "'";
		}
	}

	/// <summary>
	/// A chapter field of a SHAPE recordset (adChapter): its value is the child recordset, kept on the child rows
	/// whose RELATE field equals the parent row's.
	/// </summary>
	public class AdoChapter : Xs2Ado.Ado.Field
	{
		private readonly string cName;
		/// <summary>
		/// Rows is the child recordset, which is the chapter field's value.
		/// </summary>
		internal readonly AdoRecordSet Rows;
		internal readonly string ParentField;
		internal readonly string ChildField;

		internal AdoChapter(string cName, AdoRecordSet oRows, string cParentField, string cChildField)
		{
			this.cName = cName;
			Rows = oRows;
			ParentField = cParentField;
			ChildField = cChildField;
		}

		internal void Follow(object oKey)
		{
			// A null key gives a filter that no row can match, so the child shows no rows. A
			// __Date key is compared as its DateTime.
			Rows.Filter = oKey == null || oKey is DBNull
				? ChildField + " IS NULL AND " + ChildField + " IS NOT NULL"
				: ChildField + " = " + AdoServer.__Literal(oKey is __Date d ? (object)d.Value : oKey);
		}

		/// <summary>
		/// Apart from Properties, DataFormat, and Value, OriginalValue and UnderlyingValue (which
		/// return the child recordset), the members return fixed values and ignore writes.
		/// </summary>
		public Xs2Ado.Ado.Properties Properties => ((Xs2Ado.Ado._ADO)Rows.Interface).Properties;
		public int ActualSize => 0;
		public int Attributes { get => 0; set { } }
		public int DefinedSize { get => 0; set { } }
		public string Name => cName;
		public Xs2Ado.Ado.DataTypeEnum Type { get => Xs2Ado.Ado.DataTypeEnum.adChapter; set { } }
		public object Value { get => Rows; set { } }
		public byte Precision { get => 0; set { } }
		public byte NumericScale { get => 0; set { } }
		public object OriginalValue => Rows;
		public object UnderlyingValue => Rows;
		public object DataFormat { get; set; }
		public void AppendChunk(object Data) { }
		public object GetChunk(int Length) => null;
	}
}
