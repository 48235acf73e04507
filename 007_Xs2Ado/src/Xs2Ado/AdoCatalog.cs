/*
 * Wraps an AdoX catalog so callers can read and change schema through collection wrappers for
 * tables, views, groups, users and procedures. Each collection wrapper is built on first access,
 * given this catalog as Owner, and kept until Destroy clears it. Connection changes go through the
 * private setters setAC and setACS. Most members catch exceptions, pass them to HandleException
 * and return a fallback value instead of throwing.
 */
using System;
using XSharp;
using Xs2Ado_Runtime;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoCatalog: AdoObject
	{
		/// <summary>
		/// Typed view of the same object passed to the base constructor; it stays null if the cast
		/// fails, and later calls on it then throw into the surrounding catch blocks.
		/// </summary>
		private Xs2Ado.AdoX._Catalog oCatalog;
		protected AdoTables		oTables;
		protected AdoViews			oViews;
		protected AdoGroups		oGroups;
		protected AdoUsers			oUsers;
		protected AdoProcedures		oProcedures;
		
		public AdoCatalog(object oIf) : base (oIf)
		{
			try
			{
				oCatalog = (Xs2Ado.AdoX._Catalog) oIf;
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
		}

		public virtual AdoConnection ActiveConnection
		{
			set
			{
				// setAC has no try/catch, so a failed cast or assignment reaches the caller of
				// this setter.
				setAC = value;
			}
			get
			{
				try
				{
					// A new wrapper is built on each read, so two reads return distinct
					// AdoConnection objects.
					return new AdoConnection(oCatalog.ActiveConnection);
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return null;
			}
		}

		private AdoConnection setAC 
		{
			set
			{
				// Null detaches the catalog from its connection; any other value must expose a
				// ConnectionClass through Interface, or the cast throws.
				if (value != null)
					oCatalog.ActiveConnection = (Xs2Ado.Ado.ConnectionClass) value.Interface;
				else
					oCatalog.ActiveConnection = null;
			}
		}

		private string setACS 
		{
			set
			{
				try
				{
					// The string is wrapped in a new AdoConnection first; a failure here or inside
					// setAC is caught below, unlike with the ActiveConnection setter.
					AdoConnection oAC = new AdoConnection(value);
					setAC = oAC;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual string ActiveConnectionString
		{
			set
			{
				setACS = value;
			}
		}

		public virtual AdoConnection Create(string cConnectionString)
		{
			AdoConnection oAC = null;
			
			try
			{
				object oIf = oCatalog.Create(cConnectionString);
				// A null result and a failed Create both leave oAC null, so the caller gets null
				// in either case.
				if (oIf != null)
				{
					oAC = new AdoConnection(oIf);
				}
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
			
			return oAC;
		}

		public override void Destroy()
		{
			// Dropping the cached wrappers makes the next access to each collection build a fresh
			// one; oCatalog is not cleared here.
			oTables = null;
			oViews = null;
			oGroups = null;
			oUsers = null;
			oProcedures = null;
			base.Destroy();
		}
		
		public virtual string GetObjectOwner(string cObjectName, int nObjectType, __Usual nObjectTypeId)
		{
			string cRetval = "";
			
			try
			{
				// The int is cast to ObjectTypeEnum without a range check; on failure the empty
				// string set above is returned.
				cRetval = oCatalog.GetObjectOwner(cObjectName, (ObjectTypeEnum) nObjectType, 
					Xs2Ado_Runtime.Functions.AdoUsual2Object(nObjectTypeId, true));
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
			return cRetval;
		}

		public virtual AdoGroups Groups
		{
			get
			{
				try
				{
					// Built once and cached with this catalog as Owner; if fetching the collection
					// throws, the field stays null, null is returned, and the next read tries
					// again.
					if (oGroups == null)
					{
						oGroups = new AdoGroups(oCatalog.Groups);
						oGroups.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oGroups;
			}
		}

		public virtual AdoProcedures Procedures
		{
			get
			{
				try
				{
					if (oProcedures == null)
					{
						oProcedures = new AdoProcedures(oCatalog.Procedures);
						oProcedures.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oProcedures;
			}
		}

		public virtual bool SetObjectOwner(string cObjectName, int nObjectType, string cUsername, 
											__Usual nObjectTypeId)
		{
			try
			{
				oCatalog.SetObjectOwner(cObjectName, (ObjectTypeEnum) nObjectType, cUsername, 
					Xs2Ado_Runtime.Functions.AdoUsual2Object(nObjectTypeId, true));
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
			// True only when Error is null after the call.
			return Error == null;
		}

		public virtual AdoTables Tables 
		{
			get
			{
				try
				{
					if (oTables == null)
					{
						oTables = new AdoTables(oCatalog.Tables);
						oTables.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oTables;
			}
		}

		public virtual AdoUsers Users
		{
			get
			{
				try
				{
					if (oUsers == null)
					{
						oUsers = new AdoUsers(oCatalog.Users);
						oUsers.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oUsers;
			}
		}

		public virtual AdoViews Views
		{
			get
			{
				try
				{
					if (oViews == null)
					{
						oViews = new AdoViews(oCatalog.Views);
						oViews.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oViews;
			}
		}
	}
}
