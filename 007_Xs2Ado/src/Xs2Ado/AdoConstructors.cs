/*
 * Each ADO wrapper passes its interface object to the base class, which the cast afterwards reads
 * back as Interface. When no interface is passed (null), a new ADO object of the matching class is
 * created. AdoConnection also takes a string, which becomes the new connection's ConnectionString.
 * AdoFields has no such fallback, so it needs an existing Fields collection.
 */
using System;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	// The wrappers' constructors from an interface pointer (or, where the callers pass one, a connection string or nothing).

	public partial class AdoConnection
	{
		/// <summary>
		/// A string becomes the ConnectionString of a new, unopened connection. A null gives a new,
		/// empty connection.
		/// </summary>
		public AdoConnection(object oIf) : base(oIf is string cConn ? new ConnectionClass { ConnectionString = cConn } : oIf ?? new ConnectionClass())
		{
			oConn = (_Connection)Interface;
		}
	}

	public partial class AdoCommand
	{
		public AdoCommand(object oIf) : base(oIf ?? new CommandClass())
		{
			oCmd = (_Command)Interface;
		}
	}

	public partial class AdoRecordSet
	{
		public AdoRecordSet(object oIf) : base(oIf ?? new RecordsetClass())
		{
			oRs = (_Recordset)Interface;
		}
	}

	public partial class AdoFields
	{
		public AdoFields(object oIf) : base(oIf)
		{
			// AdoFields casts oIf itself instead of reading back Interface. ItemType makes the
			// collection's items AdoField wrappers.
			oColl = (Fields)oIf;
			ItemType = typeof(AdoField);
		}
	}

	public partial class AdoStream
	{
		public AdoStream(object oIf) : base(oIf ?? new StreamClass())
		{
			oStream = (_Stream)Interface;
		}
	}

	public partial class AdoRecord
	{
		public AdoRecord(object oIf) : base(oIf ?? new RecordClass())
		{
			oRecord = (_Record)Interface;
		}
	}
}
