/*
 * Looks up, appends and deletes AdoX keys, wrapping each key it finds in a new AdoKey owned by
 * this collection. Append fills in defaults for NIL arguments before passing them on, and lookups
 * and deletes stop early when AdjustIndex yields NIL.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoKeys : AdoXCollection<Xs2Ado.AdoX.Keys, AdoKey>
	{
		public AdoKeys(object oIf) : base (oIf)
		{
			
		}

		public virtual AdoKey this[__Usual uIndex]
		{
			get
			{
				Xs2Ado.AdoX._Key oKey;
				AdoKey oK = null;
				
				try
				{
					uIndex = AdoObject.AdjustIndex(uIndex);
					// A NIL from AdjustIndex returns null without querying the collection.
					if (uIndex == __Usual._NIL)
					{
						return null;
					}

					oKey = oXColl[__Usual.ToObject(uIndex)];
					
					if (oKey != null)
					{
						oK = new AdoKey(oKey);
						oK.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}

				return oK;
			}
		}

		public virtual bool Append(__Usual uKey, __Usual nType, __Usual cColumn, __Usual cRelTable, __Usual cRelColumn)
		{
			try
			{
				// A NIL type becomes 1, and a NIL related table or column becomes an empty string,
				// while cColumn gets no default; Append("K1", NIL, "ID", NIL, NIL) passes type 1,
				// "ID", "", "".
				XSharp.RT.Functions.Default(ref nType, /* adKeyPrimary */ 1);
				XSharp.RT.Functions.Default(ref cRelTable, "");
				XSharp.RT.Functions.Default(ref cRelColumn, "");
				oXColl.Append(Xs2Ado_Runtime.Functions.AdoUsual2Object(uKey, false), 
					(KeyTypeEnum) (int) nType, __Usual.ToObject(cColumn),
					(string) cRelTable, (string) cRelColumn);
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
