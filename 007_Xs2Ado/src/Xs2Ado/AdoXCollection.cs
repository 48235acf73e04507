/*
 * Generic base for the AdoX collection wrappers, where T is the collection interface and U is the
 * wrapper type for its items. The constructor stores the typed collection, records U as ItemType,
 * and lets Refresh and Count forward to it.
 */
using Xs2Ado.AdoX;
using Xs2Ado.Ado;
using System;

namespace Xs2Ado
{
	public class AdoXCollection<T,U> : AdoCollection where T: Xs2Ado.AdoX._Collection 
																																where U: AdoObject 
	{
		protected T oXColl;

		public AdoXCollection(object oIf) : base (oIf)
		{
			// This cast is outside any try/catch, so a wrong type throws from the constructor,
			// while a null oIf leaves oXColl null.
			oXColl = (T) oIf;
			ItemType = typeof(U);
		}
		
		public override void Refresh()
		{
			if (oXColl != null)
			{
				try
				{
					oXColl.Refresh();
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public override int Count
		{
			get
			{
				// A null collection gives 0, and a failed read also gives 0 after HandleException.
				if (oXColl != null)
				{
					try
					{
						return oXColl.Count;
					}
					catch (System.Exception e)
					{
						HandleException(e);
					}
				}
				return 0;
			}
		}
	}
}
