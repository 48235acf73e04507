/*
 * Looks up, appends and deletes AdoX columns, wrapping each column it finds in a new AdoColumn
 * owned by this collection. Index and name arguments pass through AdoObject.AdjustIndex first, and
 * a NIL result ends the call early.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoColumns : AdoXCollection<Xs2Ado.AdoX.Columns, AdoColumn>
	{
		public AdoColumns(object oIf) : base (oIf)
		{
			
		}

		public virtual AdoColumn this[__Usual uIndex]
		{
			get 
			{
				Xs2Ado.AdoX._Column oColumn;
				AdoColumn oACol = null;
				
				try
				{
					uIndex = AdoObject.AdjustIndex(uIndex);
					// A NIL from AdjustIndex returns null without touching the collection.
					if (uIndex == __Usual._NIL)
					{
						return null;
					}

					oColumn = oXColl[__Usual.ToObject(uIndex)];
					
					if (oColumn != null)
					{
						// A new wrapper is made per lookup, so two reads of one column give
						// different AdoColumn objects.
						oACol = new AdoColumn(oColumn);
						oACol.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}

				return oACol;
			}
		}

		public virtual bool Append(__Usual uColumn, __Usual nType, __Usual nSize)
		{
			try
			{
				// A NIL type becomes 202 and a NIL size becomes 0 before the casts; Append("ID",
				// NIL, NIL) thus appends with type 202 and size 0.
				XSharp.RT.Functions.Default(ref nType, 202 /* adVarWChar */);
				XSharp.RT.Functions.Default(ref nSize, 0);
				oXColl.Append(Xs2Ado_Runtime.Functions.AdoUsual2Object(uColumn, false), 
					(Xs2Ado.AdoX.DataTypeEnum) (int) nType, (int) nSize);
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
				// Returns false directly, without calling HandleException.
				if (uName == __Usual._NIL)
				{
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
