/*
 * Wraps one AdoX index, exposing its name, uniqueness, primary key, clustering and null handling,
 * along with cached Columns and Properties collections. IndexNulls is exposed as an int and cast
 * to AllowNullsEnum without a range check. Each accessor catches exceptions, passes them to
 * HandleException and returns false, 0, an empty string or null. A fallback alone therefore does
 * not tell a failure from a real value.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoIndex : AdoObject
	{
		/// <summary>
		/// Stays null if the constructor cast fails; accessors then throw into their catch blocks
		/// and return fallbacks.
		/// </summary>
		private Xs2Ado.AdoX._Index oIndex;
		protected AdoProperties		oProperties;
		protected AdoColumns		oColumns;
		
		public AdoIndex(object oIf) : base (oIf)
		{
			try
			{
				oIndex = (Xs2Ado.AdoX._Index) oIf;
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
		}
		
		/// <summary>
		/// Creates a fresh IndexClass object, so a new index can be configured before it is
		/// appended.
		/// </summary>
		public AdoIndex() : this(new IndexClass())
		{
			
		}

		public virtual  bool Clustered
		{
			get
			{
				try
				{
					// false is also what a failed read returns.
					return oIndex.Clustered;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return false;
			}
			set
			{
				try
				{
					oIndex.Clustered = value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  AdoColumns Columns
		{
			get
			{
				try
				{
					// Built once and cached with this index as Owner; if fetching fails, null is
					// returned and the next read tries again.
					if (oColumns == null)
					{
						oColumns = new AdoColumns(oIndex.Columns);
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

		public virtual  int IndexNulls
		{
			get
			{
				try
				{
					// The raw enum value as an int; 0 is returned on failure.
					return (int) oIndex.IndexNulls;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
			set
			{
				try
				{
					oIndex.IndexNulls = (AllowNullsEnum) value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  string Name
		{
			get
			{
				try
				{
					return oIndex.Name;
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
					oIndex.Name = value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}
		
		public virtual  bool PrimaryKey
		{
			get
			{
				try
				{
					return oIndex.PrimaryKey;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return false;
			}
			set
			{
				try
				{
					oIndex.PrimaryKey = value;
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
						// Cached after the first successful read, in the same way as Columns.
						oProperties = new AdoProperties(oIndex.Properties);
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

		public virtual  bool Unique
		{
			get
			{
				try
				{
					return oIndex.Unique;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return false;
			}
			set
			{
				try
				{
					oIndex.Unique = value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}
	}
}
