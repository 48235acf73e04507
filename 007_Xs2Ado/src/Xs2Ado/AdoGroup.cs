/*
 * Wraps one AdoX group, exposing its name, parent catalog and permissions, along with cached Users
 * and Properties collections. Permission calls take the object type, action and rights as ints and
 * cast them to the AdoX enums without range checks. Failures go to HandleException. Getters then
 * return a fallback, and SetPermissions reports success as Error being null.
 */
using System;
using XSharp;
using Xs2Ado.AdoX;
using Xs2Ado.Ado;

namespace Xs2Ado
{
	public class AdoGroup : AdoObject
	{
		private Xs2Ado.AdoX._Group oGroup;
		protected AdoUsers			oUsers;
		protected AdoProperties		oProperties;

		public AdoGroup(object oIf) : base (oIf)
		{
			try
			{
				oGroup = (Xs2Ado.AdoX._Group) oIf;
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
		}
		
		/// <summary>
		/// Creates a fresh GroupClass object and wraps it through the constructor above.
		/// </summary>
		public AdoGroup() : this(new GroupClass())
		{
		}

		public virtual AdoCatalog ParentCatalog
		{
			get
			{
				try
				{
					// A new AdoCatalog wrapper is built on each read.
					return new AdoCatalog(oGroup.ParentCatalog);
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return null;
			}
			set
			{
				try
				{
					// value.Interface must be a CatalogClass; a null value or any other type
					// throws and is caught below.
					oGroup.ParentCatalog = (Catalog) (CatalogClass) value.Interface;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual int GetPermissions(string cName, int nObjectType, __Usual nObjectTypeId)
		{
			int nRetVal = 0;
			
			try
			{
				// The rights come back as an int; 0 is returned if the call fails.
				nRetVal = (int) oGroup.GetPermissions(cName, (ObjectTypeEnum) nObjectType, 
					__Usual.ToObject(nObjectTypeId));
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
			return nRetVal;
		}

		public virtual  string Name
		{
			get
			{
				try
				{
					return oGroup.Name;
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
					oGroup.Name = value;
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual  AdoProperties Properties
		{
			get
			{
				try
				{
					if (oProperties == null)
					{
						oProperties = new AdoProperties(oGroup.Properties);
						oProperties.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oProperties;
			}
		}

		public virtual bool SetPermissions(string cName, int nObjectType, int nAction, int nRights, 
											__Usual nInherit, __Usual nObjectTypeId)
		{
			try
			{
				// A NIL nInherit becomes 0 before it is cast to InheritTypeEnum.
				XSharp.RT.Functions.Default(ref nInherit, 0 /* adInheritNone */);
				oGroup.SetPermissions(cName, (ObjectTypeEnum) nObjectType, (ActionEnum) nAction,
					(RightsEnum) nRights, (InheritTypeEnum) (int) nInherit, 
					Xs2Ado_Runtime.Functions.AdoUsual2Object(nObjectTypeId, true));
			}
			catch (System.Exception e)
			{
				HandleException(e);
			}
			return Error == null;
		}

		public virtual  AdoUsers Users
		{
			get
			{
				try
				{
					// Built once and cached with this group as Owner; if fetching fails, null is
					// returned and the next read tries again.
					if (oUsers == null)
					{
						oUsers = new AdoUsers(oGroup.Users);
						oUsers.Owner = this;
					}
				}
				catch (System.Exception e)
				{
					HandleException(e);
				}
				return oUsers;
			}
		}
	}
}
