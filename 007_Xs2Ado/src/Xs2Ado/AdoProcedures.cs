/*
 * Looks up, appends and deletes AdoX procedures, wrapping each procedure it finds in a new
 * AdoProcedure owned by this collection. Append takes a name and an AdoCommand whose Interface
 * becomes the procedure's command.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoProcedures : AdoXCollection<Xs2Ado.AdoX.Procedures, AdoProcedure>
	{
		public AdoProcedures(object oIf) : base (oIf)
		{
			
		}

		public virtual AdoProcedure this[__Usual uIndex]
		{
			get
			{
				Xs2Ado.AdoX.Procedure oProcedure;
				AdoProcedure oP = null;
				
				try
				{
					uIndex = AdoObject.AdjustIndex(uIndex);
					// A NIL from AdjustIndex returns null without querying the collection.
					if (uIndex == __Usual._NIL)
					{
						return null;
					}

					oProcedure = oXColl[__Usual.ToObject(uIndex)];
					
					if (oProcedure != null)
					{
						// A new wrapper is made per lookup; nothing is cached.
						oP = new AdoProcedure(oProcedure);
						oP.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}

				return oP;
			}
		}

		public virtual bool Append(string cName, AdoCommand oCommand)
		{
			try
			{
				// A null oCommand throws here and is caught below, so Append then returns false
				// only if HandleException sets Error.
				oXColl.Append(cName, oCommand.Interface);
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
