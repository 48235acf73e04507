/*
 * Wraps an ADOX user so it can be renamed, change its password, report its groups and properties,
 * and read or set permissions on named objects. Each COM failure is passed to HandleException, and
 * ChangePassword and SetPermissions then report success as Error == null. AdoUsers adjusts a usual
 * index or name through AdjustIndex and treats NIL as no user. It then looks up, appends or
 * deletes users in the underlying collection and makes itself the Owner of each user it wraps.
 */
using System;
using XSharp;
using static XSharp.RT.Functions;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
	public class AdoUser : AdoObject
	{
		protected AdoGroups oGroups;
		protected AdoProperties oProperties;
		private Xs2Ado.AdoX._User oUser;
		// Constructors 

		public AdoUser(object oIf) : base(oIf)
		{
			try
			{
				oUser = (Xs2Ado.AdoX._User)oIf;
			}
			catch (Exception e)
			{
				HandleException(e);
			}
		}

		/// <summary>
		/// The parameterless constructor creates a new COM UserClass and wraps it.
		/// </summary>
		public AdoUser() : this((object)new Xs2Ado.AdoX.UserClass())
		{
		}

		// Properties 
		public virtual AdoCatalog ParentCatalog
		{
			get
			{
				try
				{
					// Each read builds a new catalog wrapper; on failure it returns null.
					return new AdoCatalog((object)oUser.ParentCatalog);
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return null;
			}
			set
			{
				try
				{
					// Passes the catalog's Interface cast to CatalogClass.
					oUser.ParentCatalog = (Xs2Ado.AdoX.CatalogClass)value.Interface;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual AdoGroups Groups
		{
			get
			{
				try
				{
					// Built once and reused; a failure leaves it null so the next read retries.
					if (oGroups == null)
					{
						oGroups = new AdoGroups(oUser.Groups);
						oGroups.Owner = this;
					}
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return oGroups;
			}
		}

		public virtual string Name
		{
			get
			{
				try
				{
					return oUser.Name;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return String.Empty;
			}
			set
			{
				try
				{
					oUser.Name = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual AdoProperties Properties
		{
			get
			{
				try
				{
					if (oProperties == null)
					{
						oProperties = new AdoProperties(oUser.Properties);
						oProperties.Owner = this;
					}
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return oProperties;
			}
		}

		// Methods 
		public virtual bool ChangePassword(string cOldPassword, string cNewPassword)
		{
			try
			{
				oUser.ChangePassword(cOldPassword, cNewPassword);
			}
			catch (Exception e)
			{
				HandleException(e);
			}
			return Error == null;
		}

		public virtual int GetPermissions(string cName, int nObjectType, __Usual nObjectTypeId)
		{
			int r = 0;

			try
			{
				// The object type id is passed unwrapped, and the result is 0 when the call fails.
				r = (int)oUser.GetPermissions(cName, (Xs2Ado.AdoX.ObjectTypeEnum)nObjectType, __Usual.ToObject(nObjectTypeId));
			}
			catch (Exception e)
			{
				HandleException(e);
			}
			return r;
		}

		public virtual bool SetPermissions(string cName, int nObjectType, int nAction, int nRights, __Usual nInherit, __Usual nObjectTypeId)
		{
			try
			{
				// An omitted inheritance value defaults to 0, and the object type id is converted
				// with true.
				Default(ref nInherit, 0);

				oUser.SetPermissions(cName, (Xs2Ado.AdoX.ObjectTypeEnum)nObjectType, (Xs2Ado.AdoX.ActionEnum)nAction, (Xs2Ado.AdoX.RightsEnum)nRights, (Xs2Ado.AdoX.InheritTypeEnum)(int)nInherit, AdoUsual2Object(nObjectTypeId, true));
			}
			catch (Exception e)
			{
				HandleException(e);
			}
			return Error == null;
		}
	}

	public class AdoUsers : AdoXCollection<Xs2Ado.AdoX.Users, AdoUser>
	{
		public AdoUsers(object oIf) : base(oIf)
		{
		}

		public virtual AdoUser this[__Usual uIndex]
		{
			get
			{
				Xs2Ado.AdoX._User oUsr = null;
				AdoUser oUser = null;
				try
				{
					uIndex = AdoObject.AdjustIndex(uIndex);

					// NIL after AdjustIndex means no valid index, so null is returned without
					// touching the COM collection.
					if (uIndex == __Usual._NIL)
					{
						return null;
					}
					oUsr = oXColl[__Usual.ToObject(uIndex)];

					if (oUsr != null)
					{
						oUser = new AdoUser((object)oUsr);
						oUser.Owner = this;
					}
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return oUser;
			}
		}

		public virtual bool Append(__Usual uUser, __Usual uPassword)
		{
			try
			{
				// An omitted password defaults to an empty string, and the user goes through
				// AdoUsual2Object with false.
				Default(ref uPassword, "");
				oXColl.Append(AdoUsual2Object(uUser, false), (string)uPassword);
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

				// An index that adjusts to NIL returns false without trying the delete.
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
