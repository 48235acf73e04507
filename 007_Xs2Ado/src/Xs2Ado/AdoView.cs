/*
 * Wraps an ADOX view, giving its name, its creation and modification dates as usuals, and its
 * command as an AdoCommand. AdoViews looks views up and deletes them by a usual adjusted through
 * AdjustIndex, with NIL giving null or false. It appends a view from a command's Interface, and it
 * reports success as Error == null.
 */
using System;
using XSharp;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
	public class AdoView : AdoObject
	{
		private Xs2Ado.AdoX.View oView;
		// Constructors 

		public AdoView(object oIf) : base(oIf)
		{
			try
			{
				oView = (Xs2Ado.AdoX.View)oIf;
			}
			catch (Exception e)
			{
				HandleException(e);
			}
		}

		// Properties 

		public virtual AdoCommand ParentCatalog
		{
			get
			{
				try
				{
					// Returns a new AdoCommand around the view's Command on each read, or null on
					// failure.
					return new AdoCommand((object)oView.Command);
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return null;
			}
		}

		public virtual __Usual DateCreated
		{
			get
			{
				try
				{
					// Converted through AdoObject2Usual, with NIL when the read throws.
					return AdoObject2Usual((object)oView.DateCreated);
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return __Usual._NIL;
			}
		}

		public virtual __Usual DateModified
		{
			get
			{
				try
				{
					return AdoObject2Usual((object)oView.DateModified);
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return __Usual._NIL;
			}
		}

		public virtual string Name
		{
			get
			{
				try
				{
					return oView.Name;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return String.Empty;
			}
		}
	}

	public class AdoViews : AdoXCollection<Xs2Ado.AdoX.Views, AdoView>
	{
		public AdoViews(object oIf) : base(oIf)
		{
		}

		public virtual AdoView this[__Usual uIndex]
		{
			get
			{
				Xs2Ado.AdoX.View oViw = null;
				AdoView oView = null;
				try
				{
					uIndex = AdoObject.AdjustIndex(uIndex);

					if (uIndex == __Usual._NIL)
					{
						return null;
					}
					oViw = oXColl[__Usual.ToObject(uIndex)];

					if (oViw != null)
					{
						oView = new AdoView(oViw);
						oView.Owner = this;
					}
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return oView;
			}
		}

		public virtual bool Append(string cName, AdoCommand oCommand)
		{
			try
			{
				// Passes the command's underlying Interface, not the wrapper itself.
				oXColl.Append(cName, oCommand.Interface);
			}
			catch (Exception e)
			{
				HandleException(e);
			}
			return Error == null;
		}

		public virtual bool Delete(__Usual uName)
		{
			try
			{
				uName = AdoObject.AdjustIndex(uName);

				if (uName == __Usual._NIL)
				{
					return false;
				}
				oXColl.Delete(__Usual.ToObject(uName));
			}
			catch (Exception e)
			{
				HandleException(e);
			}
			return Error == null;
		}
	}
}
