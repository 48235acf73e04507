/*
 * Wraps one AdoX key, exposing its name, type, related table, and update and delete rules, along
 * with a cached Columns collection. The type and both rules are ints cast to KeyTypeEnum or
 * RuleEnum without range checks. Failures go to HandleException, and getters then return 0, an
 * empty string or null.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoKey : AdoObject
	{
		/// <summary>
		/// Stays null if the constructor cast fails; accessors then throw into their catch blocks.
		/// </summary>
		private Xs2Ado.AdoX._Key oKey;
		protected AdoColumns		oColumns;
		
		public AdoKey(object oIf) : base (oIf)
		{
			try
			{
				oKey = (Xs2Ado.AdoX._Key) oIf;
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
		}
		
		/// <summary>
		/// Creates a fresh KeyClass object and wraps it.
		/// </summary>
		public AdoKey() : this(new KeyClass())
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
						// Built once and cached with this key as Owner; a failed fetch returns
						// null, and the next read tries again.
						oColumns = new AdoColumns(oKey.Columns);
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

		public virtual  int DeleteRule
		{
			get
			{
				try
				{
					// The raw RuleEnum value as an int; 0 is returned on failure.
					return (int) oKey.DeleteRule;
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
					oKey.DeleteRule = (RuleEnum) value;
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
					return oKey.Name;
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
					oKey.Name = value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  string RelatedTable
		{
			get
			{
				try
				{
					return oKey.RelatedTable;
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
					oKey.RelatedTable = value;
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
					return (int) oKey.Type;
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
					// Any int is accepted by this cast, because this wrapper does no range check.
					oKey.Type = (KeyTypeEnum)value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  int UpdateRule
		{
			get
			{
				try
				{
					return (int) oKey.UpdateRule;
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
					// This uses the same RuleEnum cast as DeleteRule.
					oKey.UpdateRule = (RuleEnum)value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}
	}
}
