/*
 * Wraps an AdoX tables collection with an indexer that returns a new owned AdoTable per lookup,
 * plus Append and Delete that report success as a bool.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoTables : AdoXCollection<Xs2Ado.AdoX.Tables, AdoTable>
	{
		public AdoTables(object oIf) : base (oIf)
		{
			
		}

		public virtual AdoTable this[__Usual uIndex]
		{
			get
			{
				Xs2Ado.AdoX._Table oTableX;
				AdoTable oT = null;
				
				try
				{
					uIndex = AdoObject.AdjustIndex(uIndex);
					// A NIL from AdjustIndex returns null without querying the collection.
					if (uIndex == __Usual._NIL)
					{
						return null;
					}

					oTableX = oXColl[__Usual.ToObject(uIndex)];
					
					if (oTableX != null)
					{
						// The wrapper is not cached, so each lookup yields a new AdoTable.
						oT = new AdoTable(oTableX);
						oT.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}

				return oT;
			}
		}

		public virtual bool Append(__Usual oTable)
		{
			try
			{
				// Converted with AdoUsual2Object; true is returned when Error is null afterwards.
				oXColl.Append(Xs2Ado_Runtime.Functions.AdoUsual2Object(oTable, false));
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
			return Error == null;
		}

		public virtual bool Delete(__Usual uName)
		{
			try
			{
				uName = AdjustIndex(uName);
				if (uName == __Usual._NIL)
				{
					// Returns false directly, without calling HandleException.
					return false;
				}
				oXColl.Delete(__Usual.ToObject(uName));
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
			return Error == null;
		}
	}
}
