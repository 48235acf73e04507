/*
 * Wraps a recordset whose chapter fields (ADO type 136) can be opened as child servers, which
 * makes a parent/child shape. SetRelation builds a child AdoShapeServer from a chapter field's
 * recordset and records a {field position, server} pair in aChildren. Notify forwards the parent's
 * movement and refresh codes to every child as code 20. ClearRelation and __RemoveChild detach
 * children with code 25. lActive and oRs.StayInSync track whether any relation is open, and both
 * are reset once the last child is removed.
 */
using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;

#pragma warning disable CS1591

namespace Vn2Ado
{
	/// <summary>Server class for hierarchical recordsets.</summary>
	public partial class AdoShapeServer : Xs2Ado.AdoServer
	{
		/// <summary>
		/// Each element is a two-item array: [0] holds the 1-based field position of the chapter
		/// column and [1] holds the child AdoShapeServer.
		/// </summary>
		protected __Array aChildren;
		/// <summary>
		/// True while at least one child relation is open; Notify and ClearRelation act on children
		/// only when it is set.
		/// </summary>
		protected bool lActive;
		protected AdoShapeServer oParent;

		#region Constructors and Destructors

		/// <summary>
		/// Closes this server's own relations first, then unregisters from any parent so the parent
		/// no longer forwards notifications to it.
		/// </summary>
		~AdoShapeServer()
		{
			ClearRelation();
			if (oParent != null)
			{
				oParent.__RemoveChild(this);
			}
			oParent = null;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Finds the child by comparing usual-wrapped object references and returns true only if it
		/// was present. Example: with three children, removing the second lets ADel shift the third
		/// down, and ASize then trims the length to 2.
		/// </summary>
		public virtual bool __RemoveChild(AdoShapeServer oChild)
		{
			uint n;
			uint l = ALen(aChildren);
			n = 0;
			for (uint ni = 1; ni <= l; ni++)
			{
				if (aChildren[(int)ni - 1, 1] == new __Usual(oChild))
				{
					n = ni;
					break;
				}
			}
			if (n > 0)
			{
				ADel(aChildren, n);
				// ADel keeps the array length and leaves NIL in the last slot, so ASize is needed
				// to actually drop that slot.
				ASize(aChildren, ALen(aChildren) - 1);
				// Removing the last child switches relation mode off and stops the recordset from
				// keeping chapter rows in sync.
				if (ALen(aChildren) == 0)
				{
					lActive = false;
					aChildren = new __Array(new __Usual[0]);
					oRs.StayInSync = false;
				}
			}
			return n != 0;
		}

		public virtual void __SetParent(AdoShapeServer oServer)
		{
			oParent = oServer;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "symField" })]
		public virtual __Usual ClearRelation(params __Usual[] args)
		{
			// Clipper-style argument unpacking: a missing argument becomes NIL.
			__Usual symField = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
			uint n = 0;
			if (lActive)
			{
				// Without a field symbol, every child is told the relation is closing, and then
				// the whole list is discarded at once.
				if (!IsSymbol(symField))
				{
					for (uint i = 1; i <= ALen(aChildren); i++)
					{
						Send(aChildren[(int)i - 1, 1], SymbolNames._notify, 25);
					}
					lActive = false;
					aChildren = new __Array(new __Usual[0]);
					oRs.StayInSync = false;
				}
				else
				{
					// FieldPos returns 0 for an unknown field, so n stays 0 and the error below is
					// raised.
					uint nField = (uint)FieldPos(symField);
					uint nCount = ALen(aChildren);
					for (uint i = 1; i <= nCount; i++)
					{
						if (aChildren[(int)i - 1, 0] == nField)
						{
							n = i;
							break;
						}
					}
					// Raised when no child is keyed to the given field, for example a symbol that
					// names a non-chapter column.
					if (!lActive || n == 0)
					{
						XSharp.Error oError = Xs2Ado_Runtime.Functions.AdoCreateError(1, "Pad parameter");
						oError.FuncSym = "VN2ADO.ADOSHAPESERVER.CLEARRELATION";
						// The error is stored in oErrorInfo before it is thrown, so the server
						// still holds it after the exception propagates.
						oErrorInfo = new __Usual(oError);
						throw oError;
					}
					AdoShapeServer oChild = (AdoShapeServer)__Usual.ToObject(aChildren[(int)n - 1, 1]);
					// The child first checks its Eof state, then receives code 25, and only then
					// is removed from the list.
					oChild.__CheckEof();
					oChild.Notify(25);
					__RemoveChild(oChild);
				}
			}
			// Returns false once the last relation has been cleared.
			return lActive;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "kNotification", "uDescription" })]
		public override __Usual Notify(params __Usual[] args)
		{
			int nArgs = args != null ? args.Length : 0;
			__Usual kNotification = nArgs >= 1 ? args[0] : __Usual._NIL;
			__Usual uDescription = nArgs >= 2 ? args[1] : __Usual._NIL;
			uint n;
			bool lOk = true;
			// While notifications are suspended nothing is forwarded, and the method returns true.
			if (siSuspendNot == 0)
			{
				// Codes 0 and 1 go to the base class only; children are not told.
				if (kNotification <= 1)
				{
					base.Notify(kNotification, uDescription);
				}
				else if (kNotification == 2)
				{
					// Code 2 works as a veto query: each child is asked in turn, and the loop
					// stops at the first child that refuses.
					lOk = (bool)base.Notify(2, uDescription);
					if (lOk && lActive)
					{
						for (n = 1; lOk && n <= ALen(aChildren); n++)
						{
							lOk = (bool)((DataServer)__Usual.ToObject(aChildren[(int)n - 1, 1])).Notify(2, uDescription);
						}
					}
					return lOk;
				}
				else if (kNotification <= 10)
				{
					// Codes 3 to 10 are handled by the base class, and each child is then told to
					// refresh with code 20.
					base.Notify(kNotification, uDescription);
					if (lActive)
					{
						for (n = 1; n <= ALen(aChildren); n++)
						{
							((DataServer)__Usual.ToObject(aChildren[(int)n - 1, 1])).Notify(20, uDescription);
						}
					}
				}
				else if (kNotification == 20)
				{
					// Code 20 checks Eof before refreshing, then cascades the same code to this
					// server's own children.
					__CheckEof();
					base.Notify(20, uDescription);
					if (lActive)
					{
						for (n = 1; n <= ALen(aChildren); n++)
						{
							((DataServer)__Usual.ToObject(aChildren[(int)n - 1, 1])).Notify(20, uDescription);
						}
					}
				}
				else if (kNotification == 25)
				{
					// Code 25 (relation closing) stays with this server and is not passed further
					// down.
					base.Notify(kNotification, uDescription);
				}
				else
				{
					// Every other code (11–19, 21–24 and above 25) also makes the children refresh
					// with code 20. Example: code 30 reaches the base class as 30 and each child
					// as 20.
					base.Notify(kNotification, uDescription);
					if (lActive)
					{
						for (n = 1; n <= ALen(aChildren); n++)
						{
							((DataServer)__Usual.ToObject(aChildren[(int)n - 1, 1])).Notify(20, uDescription);
						}
					}
				}
			}
			return lOk;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "nRel" })]
		public virtual __Usual Relation(params __Usual[] args)
		{
			__Usual nRel = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
			// nRel is a 1-based index into aChildren. Example: with one child, nRel = 2 fails the
			// check and returns the empty symbol.
			if (IsNumeric(nRel) && nRel > 0 && nRel <= ALen(aChildren))
			{
				return FieldSym(aChildren[(int)nRel - 1, 0]);
			}
			return default(__Symbol);
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public override __Usual ResetNotification(params __Usual[] args)
		{
			// Chapter syncing stays on only if notifications are active and at least one child
			// exists.
			base.ResetNotification();
			if (siSuspendNot == 0 && ALen(aChildren) > 0)
			{
				oRs.StayInSync = true;
			}
			else
			{
				oRs.StayInSync = false;
			}
			return __Usual._NIL;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "symField" })]
		public virtual __Usual SetRelation(params __Usual[] args)
		{
			__Usual symField = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
			Xs2Ado.AdoServer oSubServer = null;
			Xs2Ado.AdoRecordSet oChildRs;
			uint n = (uint)FieldPos(symField);
			// Only a field whose AdoField type is 136 (chapter) can start a relation; otherwise
			// NIL is returned.
			if (n > 0 && ((Xs2Ado.AdoField)__Usual.ToObject(aFields[(int)n - 1])).Type == 136) //chapter
			{
				// StayInSync makes the chapter references follow the parent's current row, so the
				// child recordset tracks the parent.
				oRs.StayInSync = true;
				oChildRs = (Xs2Ado.AdoRecordSet)__Usual.ToObject(FIELDGET(n));
				oSubServer = new AdoShapeServer(new __Usual(oChildRs));
				// There is no check for a relation that already exists, so calling this twice for
				// the same field adds a second entry.
				AAdd(aChildren, new __Array(new __Usual[] { n, new __Usual(oSubServer) }));
				lActive = true;
			}
			return new __Usual(oSubServer);
		}

		public virtual bool StayInSync
		{
			// Passes straight through to the recordset, with no other state kept here.
			get { return oRs.StayInSync; }
			set { oRs.StayInSync = value; }
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public override __Usual SuspendNotification(params __Usual[] args)
		{
			base.SuspendNotification();
			// Applies the same rule as ResetNotification after the base suspends notifications,
			// which turns syncing off whenever notifications are suspended.
			if (siSuspendNot == 0 && ALen(aChildren) > 0)
			{
				oRs.StayInSync = true;
			}
			else
			{
				oRs.StayInSync = false;
			}
			return __Usual._NIL;
		}

		#endregion
	}
}
