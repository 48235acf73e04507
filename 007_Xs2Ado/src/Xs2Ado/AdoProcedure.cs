/*
 * Read-only wrapper over one AdoX procedure that exposes its name, its creation and modification
 * dates as usual values, and its command. Failures go to HandleException, and the getters then
 * return null, NIL or an empty string.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoProcedure : AdoObject
	{
		/// <summary>
		/// Stays null if the constructor cast fails; each getter then throws into its catch and
		/// returns its fallback.
		/// </summary>
		private Xs2Ado.AdoX.Procedure oProcedure;

		public AdoProcedure(object oIf) : base (oIf)
		{
			try
			{
				oProcedure = (Xs2Ado.AdoX.Procedure) oIf;
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
		}

		public virtual AdoCommand ParentCatalog
		{
			get
			{
				try
				{
					// Returns a new AdoCommand that wraps the procedure's Command, built on each
					// read.
					return new AdoCommand(oProcedure.Command);
				}
				catch (System.Exception e)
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
					// Converted with AdoObject2Usual; NIL is returned if the read fails.
					return Xs2Ado_Runtime.Functions.AdoObject2Usual(oProcedure.DateCreated);
				}
				catch (System.Exception e)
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
					return Xs2Ado_Runtime.Functions.AdoObject2Usual(oProcedure.DateModified);
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return __Usual._NIL;
			}
		}

		public virtual  string Name
		{
			get
			{
				try
				{
					// Read-only here, as no setter is defined.
					return oProcedure.Name;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return string.Empty;
			}
		}
	}
}
