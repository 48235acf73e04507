/*
 * Looks up, appends and deletes AdoX indexes, wrapping each index it finds in a new AdoIndex owned
 * by this collection. Arguments pass through AdjustIndex, and a NIL result stops the call early.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoIndexes : AdoXCollection<Xs2Ado.AdoX.Indexes, AdoIndex>
	{
		public AdoIndexes(object oIf) : base (oIf)
		{
			
		}

		public virtual AdoIndex this[__Usual uIndex]
		{
			get
			{
				Xs2Ado.AdoX.Index oIndex;
				AdoIndex oI = null;
				
				try
				{
					uIndex = AdoObject.AdjustIndex(uIndex);
					// A NIL from AdjustIndex returns null without querying the collection.
					if (uIndex == __Usual._NIL)
					{
						return null;
					}

					oIndex = oXColl[__Usual.ToObject(uIndex)];
					
					if (oIndex != null)
					{
						// A new wrapper is made per lookup; nothing is cached here.
						oI = new AdoIndex(oIndex);
						oI.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}

				return oI;
			}
		}

		public virtual bool Append(__Usual uIndex, __Usual uColumns)
		{
			try
			{
				// uIndex is converted with AdoUsual2Object, while uColumns goes through
				// __Usual.ToObject.
				oXColl.Append(Xs2Ado_Runtime.Functions.AdoUsual2Object(uIndex, false), 
					__Usual.ToObject(uColumns));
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
