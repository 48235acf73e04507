/*
 * Wraps an AdoX groups collection with an indexer that returns a new owned AdoGroup per lookup,
 * plus Append and Delete that report success as a bool.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoGroups : AdoXCollection<Xs2Ado.AdoX.Groups, AdoGroup>
	{
		public AdoGroups(object oIf) : base (oIf)
		{
			
		}

		public virtual AdoGroup this[__Usual uIndex]
		{
			get
			{
				Xs2Ado.AdoX._Group oGroup;
				AdoGroup oTableG = null;
				
				try
				{
					uIndex = AdoObject.AdjustIndex(uIndex);
					// A NIL from AdjustIndex returns null without querying the collection.
					if (uIndex == __Usual._NIL)
					{
						return null;
					}

					oGroup = oXColl[__Usual.ToObject(uIndex)];
					
					if (oGroup != null)
					{
						// The wrapper is not cached, so each lookup yields a new AdoGroup.
						oTableG = new AdoGroup(oGroup);
						oTableG.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}

				return oTableG;
			}
		}

		public virtual bool Append(__Usual uGroup)
		{
			try
			{
				// The argument is converted with AdoUsual2Object before Append; true is returned
				// when Error is null afterwards.
				oXColl.Append(Xs2Ado_Runtime.Functions.AdoUsual2Object(uGroup, false));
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
