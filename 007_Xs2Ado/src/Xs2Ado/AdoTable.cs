/*
 * Wraps one AdoX table, exposing its name, type, dates and parent catalog, along with cached
 * Columns, Indexes, Keys and Properties collections. Each collection wrapper is built on first
 * access with this table as Owner and reused afterwards. Dates come back as usual values through
 * AdoObject2Usual. Each accessor catches exceptions, passes them to HandleException and returns
 * null, NIL or an empty string.
 */
using Xs2Ado.Ado;
using Xs2Ado.AdoX;
using XSharp;
using Xs2Ado_Runtime; 

namespace Xs2Ado
{
	public class AdoTable : AdoObject
	{
		/// <summary>
		/// Stays null if the constructor cast fails; accessors then throw into their catch blocks.
		/// </summary>
		private Xs2Ado.AdoX._Table oTable;
		protected AdoColumns		oColumns;
		protected AdoIndexes		oIndexes;
		protected AdoKeys			oKeys;
		protected AdoProperties		oProperties;
		
		public AdoTable(object oIf) : base (oIf)
		{
			try
			{
				oTable = (Xs2Ado.AdoX._Table) oIf;
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
		}
		
		/// <summary>
		/// Creates a fresh TableClass object and wraps it.
		/// </summary>
		public AdoTable() : this(new TableClass())
		{
			
		}

		public virtual  AdoColumns Columns
		{
			get
			{
				try
				{
					if (oColumns == null)
					{
						// Built once and cached; if fetching the collection throws, the field
						// stays null, null is returned, and the next read tries again.
						oColumns = new AdoColumns(oTable.Columns);
						oColumns.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oColumns;
			}
		}

		public virtual  __Usual DateCreated
		{
			get
			{
				try
				{
					// NIL is returned if the read or the conversion fails.
					return Xs2Ado_Runtime.Functions.AdoObject2Usual(oTable.DateCreated);
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return __Usual._NIL;
			}
		}

		public virtual  __Usual DateModified
		{
			get
			{
				try
				{
					return Xs2Ado_Runtime.Functions.AdoObject2Usual(oTable.DateModified);
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return __Usual._NIL;
			}
		}

		public virtual  AdoIndexes Indexes
		{
			get
			{
				try
				{
					if (oIndexes == null)
					{
						// Cached in the same way as Columns.
						oIndexes = new AdoIndexes(oTable.Indexes);
						oIndexes.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oIndexes;
			}
		}

		public virtual  AdoKeys Keys
		{
			get
			{
				try
				{
					if (oKeys == null)
					{
						// Cached in the same way as Columns.
						oKeys = new AdoKeys(oTable.Keys);
						oKeys.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oKeys;
			}
		}

		public virtual  string Name
		{
			get
			{
				try
				{
					return oTable.Name;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return string.Empty;
			}
			set
			{
				try
				{
					oTable.Name = value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  AdoCatalog ParentCatalog
		{
			get
			{
				try
				{
					// A new AdoCatalog is built on each read, separate from any catalog wrapper
					// that handed out this table.
					return new AdoCatalog(oTable.ParentCatalog);
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return null;
			}
			set
			{
				try
				{
					// value.Interface must be a CatalogClass; a null value or any other type
					// throws and is caught below.
					oTable.ParentCatalog = (Catalog) (CatalogClass) value.Interface;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  AdoProperties Properties
		{
			get
			{
				try
				{
					if (oProperties == null)
					{
						oProperties = new AdoProperties(oTable.Properties);
						oProperties.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oProperties;
			}
		}

		public virtual  string Type
		{
			get
			{
				try
				{
					// Read-only, and returned as a string rather than an int code.
					return oTable.Type;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return string.Empty;
			}
		}
	}
}
