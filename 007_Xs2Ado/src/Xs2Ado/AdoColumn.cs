/*
 * Wraps one AdoX column so its definition can be read and set through int, byte and string values.
 * Enum-typed properties are exposed as int and cast both ways without range checks. Each accessor
 * catches exceptions, passes them to HandleException and returns 0, an empty string or null. A
 * fallback value alone therefore does not tell a failure from a real value. The parameterless
 * constructor creates a new, free-standing column object.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoColumn : AdoObject
	{
		/// <summary>
		/// Stays null if the constructor cast fails; every accessor then throws into its own catch
		/// and returns its fallback.
		/// </summary>
		private Xs2Ado.AdoX._Column oColumn;
		protected AdoProperties			oProperties;
		
		public AdoColumn(object oIf) : base (oIf)
		{
			try
			{
				oColumn = (Xs2Ado.AdoX._Column) oIf;
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
		}
		
		/// <summary>
		/// Creates a fresh ColumnClass object and routes it through the wrapping constructor above.
		/// </summary>
		public AdoColumn() : this(new ColumnClass())
		{
			
		}

		public virtual  int Attributes
		{
			get
			{
				try
				{
					// The int carries the raw enum value, so combined flag bits pass through
					// unchanged in both directions.
					return (int) oColumn.Attributes;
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
					oColumn.Attributes = (ColumnAttributesEnum) value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  int DefinedSize
		{
			get
			{
				try
				{
					return oColumn.DefinedSize;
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
					oColumn.DefinedSize = value;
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
					return oColumn.Name;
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
					oColumn.Name = value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  byte NumericScale
		{
			get
			{
				try
				{
					// A byte, so the scale is limited to 0 through 255 on this wrapper.
					return oColumn.NumericScale;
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
					oColumn.NumericScale = value;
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
					// A new AdoCatalog is built on each read, and its cached collections are not
					// shared with any other catalog wrapper.
					return new AdoCatalog(oColumn.ParentCatalog);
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
					// The double cast requires value.Interface to be a CatalogClass; a null value
					// or any other type throws and is caught below.
					oColumn.ParentCatalog = (Catalog) (CatalogClass) value.Interface;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  int Precision
		{
			get
			{
				try
				{
					return oColumn.Precision;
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
					oColumn.Precision = value;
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
					// Built once and cached with this column as Owner; if fetching the collection
					// throws, null is returned and the next read tries again.
					if (oProperties == null)
					{
						oProperties = new AdoProperties(oColumn.Properties);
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

		public virtual  string RelatedColumn
		{
			get
			{
				try
				{
					return oColumn.RelatedColumn;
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
					oColumn.RelatedColumn = value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  int SortOrder
		{
			get
			{
				try
				{
					return (int) oColumn.SortOrder;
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
					// Any int is accepted by this cast, because this wrapper does no range check
					// of its own.
					oColumn.SortOrder = (SortOrderEnum) value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  int Type
		{
			get
			{
				try
				{
					return (int) oColumn.Type;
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
					// Qualified with the AdoX namespace so the cast targets that DataTypeEnum.
					oColumn.Type = (Xs2Ado.AdoX.DataTypeEnum) value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}
	}
}
