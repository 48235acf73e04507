/*
 * Wraps ADO COM interfaces in managed classes that turn a failing call into a HandleException call
 * plus a neutral return value (0, empty string, false or null). AdoAdo adds a lazily built, cached
 * Properties collection and name/value listings over it. AdoCollection enumerates a COM collection
 * and wraps each item through CreateItem, using the ItemType a subclass sets. AdoCommand and
 * AdoConnection forward settings and execution to the interface cast in their constructors, and
 * the recordsets and child collections they create take the creating wrapper as Owner.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using XSharp;
using static XSharp.RT.Functions;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
	/// <summary>
	/// Base for wrappers whose interface exposes an ADO Properties collection, adding property
	/// lookup by name and dumps of all name/value pairs.
	/// </summary>
	public class AdoAdo : AdoObject
	{
		protected AdoProperties oProperties;
		private Xs2Ado.Ado._ADO oAdo;
		// Constructors 

		public AdoAdo(object oIf) : base(oIf)
		{
			try
			{
				// A failed cast goes to HandleException and leaves oAdo null, so a later
				// Properties read fails inside its own try block.
				oAdo = (Xs2Ado.Ado._ADO)oIf;
			}
			catch (Exception e)
			{
				HandleException(e);
			}
		}

		/// <summary>
		/// Delegates to the Properties collection's indexer, so uItem accepts whatever that indexer
		/// accepts.
		/// </summary>
		public virtual AdoProperty this[__Usual uItem]
		{
			get
			{
				return this.Properties[uItem];
			}
		}

		// Properties 
		public virtual AdoProperties Properties
		{
			get
			{
				try
				{
					// The wrapper is built once and reused; if building it throws, oProperties
					// stays null and the next read tries again.
					if (oProperties == null)
					{
						oProperties = new AdoProperties(oAdo.Properties);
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

		public virtual void DumpPropertyList()
		{
			__Array aProps;
			uint j;
			// Each element of aProps is a two-item array {name, value}; the loop counts from 1 and
			// subtracts 1 for the zero-based index.
			aProps = this.PropertyList();

			for (j = 1; j <= ALen(aProps); j++)
			{
				DebOut(aProps[(int)j - 1, 0], aProps[(int)j - 1, 1]);
			}
		}

		public virtual __Usual GetProperty(string cName)
		{
			// This starting value, a usual holding a null object, is what comes back when no
			// property matches cName.
			__Usual uRes = new __Usual((object)null);

			try
			{
				AdoProperty oProp;

				oProp = this.Properties[cName];

				if (oProp != null)
				{
					uRes = oProp.Value;
				}
			}
			catch
			{
				// Any exception from the lookup or the value read yields NIL instead of
				// propagating.
				uRes = __Usual._NIL;
			}
			// A pending Error on this object also turns the result into NIL, even when a value was
			// read.
			if (this.Error != null)
			{
				uRes = __Usual._NIL;
			}

			return uRes;
		}

		public virtual __Array PropertyList()
		{
			// The array holds property wrappers; the loop replaces each slot in place with a
			// {Name, Value} pair, so a three-property collection ends as three two-item arrays.
			__Array aProps = this.Properties.AsArray();

			ushort i;

			for (i = 1; i <= ALen(aProps); i++)
			{
				AdoProperty oProp = (AdoProperty)__Usual.ToObject(aProps[i - 1]);
				__Usual uName = oProp.Name;
				__Usual uValue;
				try
				{
					uValue = oProp.Value;
				}
				catch
				{
					// One unreadable value becomes NIL, so the remaining properties are still
					// listed.
					uValue = __Usual._NIL;
				}
				aProps[i - 1] = new __Array(new __Usual[] { uName, uValue });
			}
			return aProps;
		}
	}

	/// <summary>
	/// Subclasses set ItemType to a type with a constructor taking one object; without it, items
	/// come back as null.
	/// </summary>
	public abstract class AdoCollection : AdoObject
	{
		// Fields
		protected static int nCollectionBase;
		/// <summary>
		/// Null when the interface is not a _Collection; each member checks this and then returns 0
		/// or null, or does nothing.
		/// </summary>
		protected Xs2Ado.Ado._Collection oColl;
		protected Type ItemType;

		static AdoCollection()
		{
			nCollectionBase = 1;
		}

		/// <summary>
		/// Static, so one value is shared by every collection. The setter accepts only 0 or 1;
		/// assigning 2 leaves the current value unchanged.
		/// </summary>
		public static int CollectionBase
		{
			get
			{
				return nCollectionBase;
			}
			set
			{
				if (value == 1 || value == 0)
				{
					nCollectionBase = value;
				}
			}
		}

		// Methods 
		public AdoCollection(object oIf) : base(oIf)
		{
			try
			{
				oColl = (Xs2Ado.Ado._Collection)oIf;
			}
			catch
			{
				oColl = null;
			}
		}

		/// <summary>
		/// Builds the wrapper through reflection and makes this collection its Owner. A missing
		/// one-object constructor on ItemType throws here.
		/// </summary>
		internal virtual AdoObject CreateItem(object oObj)
		{
			AdoObject oObject;
			if (ItemType != null)
			{
				oObject = (AdoObject)Activator.CreateInstance(ItemType, new object[] { oObj });
				oObject.Owner = this;
				return oObject;
			}
			return null;
		}

		/// <summary>
		/// Calls uBlock once per item with a fresh wrapper and returns how many items were visited.
		/// A logic false result stops the loop after that item, and any non-logic result continues
		/// it.
		/// </summary>
		public virtual uint ForEach(__Usual uBlock)
		{
			uint i;
			if (oColl == null)
			{
				return 0;
			}
			// Accepts a codeblock, or an object that has an Eval method; any other value raises an
			// argument error that allows substitution but not a default.
			if (!IsCodeBlock(uBlock) && !(IsObject(uBlock) && IsMethod(__Usual.ToObject(uBlock), "Eval")))
			{
				oError = AdoCreateError((uint)Gencode.EG_ARG, "uBlock should be of type CodeBlock or Object");
				oError.Args = new __Array();
				oError.FuncSym = "XS2ADO.ADOCOLLECTION.@@FOREACH";
				oError.CanSubstitute = true;
				oError.CanDefault = false;
				oError.MethodSelf = this;
				oError.SubstituteType = SBST_ObjectToValue;
				throw oError;
			}
			i = 0;

			foreach (object o in oColl)
			{
				object oObj = o;
				AdoObject oAdo = this.CreateItem(oObj);
				// The count is raised before evaluation, so the item that stops the loop is
				// counted: with five items and false returned on the third, the result is 3.
				i++;
				__Usual resValue;
				if (IsCodeBlock(uBlock))
				{
					resValue = Eval(uBlock, new __Usual((object)oAdo));
				}
				else if (IsObject(uBlock))
				{
					resValue = Send(uBlock, "Eval", new __Usual((object)oAdo));
				}
				else
				{
					resValue = false;
				}
				if (IsLogic(resValue) && !(bool)resValue)
				{
					break;
				}
			}

			return i;
		}

		/// <summary>
		/// Returns null when there is no collection; otherwise it returns one wrapper per item, in
		/// enumeration order. These are null entries if ItemType is unset.
		/// </summary>
		public virtual __Array AsArray()
		{
			__Array aRes = null;

			if (oColl != null)
			{
				List<AdoObject> list = new List<AdoObject>();

				foreach (object o in oColl)
				{
					object oObj = o;
					AdoObject oAdoObj = this.CreateItem(oObj);
					list.Add(oAdoObj);
				}

				aRes = new __Array(list.ToArray());
			}

			return aRes;
		}

		public virtual void Refresh()
		{
			if (oColl != null)
			{
				try
				{
					// A failure is passed to HandleException and is not rethrown.
					oColl.Refresh();
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		// Properties 
		public virtual int Count
		{
			get
			{
				if (oColl != null)
				{
					try
					{
						// If reading the count throws, the code falls through to the 0 below, the
						// same as when there is no collection.
						return oColl.Count;
					}
					catch (Exception e)
					{
						HandleException(e);
					}
				}

				return 0;
			}
		}
	}

	[DefaultMember("Parameters")]
	public partial class AdoCommand : AdoAdo
	{
		/// <summary>
		/// Cached parameters wrapper, built on first access to Parameters and dropped by Destroy.
		/// </summary>
		protected AdoParameters oParameters;
		private Xs2Ado.Ado._Command oCmd;

		public AdoCommand() : this((object)null)
		{
		}

		public virtual AdoStream CommandStream
		{
			get
			{
				AdoStream oStream;
				try
				{
					// A new AdoStream is built on each read; on failure it returns null after
					// HandleException.
					oStream = new AdoStream((object)oCmd.CommandStream);
				}
				catch (Exception e)
				{
					oStream = null;
					HandleException(e);
				}
				return oStream;
			}
			set
			{
				try
				{
					// The stream wrapper is converted to its COM form through AdoUsual2Object with
					// false.
					oCmd.CommandStream = AdoUsual2Object(new __Usual((object)value), false);
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual string Dialect
		{
			get
			{
				try
				{
					return oCmd.Dialect;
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
					oCmd.Dialect = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual bool NamedParameters
		{
			get
			{
				try
				{
					return oCmd.NamedParameters;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return false;
			}
			set
			{
				try
				{
					oCmd.NamedParameters = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		/// <summary>
		/// Write-only helper that hands the connection's Interface, cast to ConnectionClass, to the
		/// command, or detaches it on null. It has no try block, so a failure here reaches the
		/// caller of ActiveConnection's setter.
		/// </summary>
		private AdoConnection __ActiveConnection
		{
			set
			{
				if (value != null)
				{
					oCmd.ActiveConnection = (Xs2Ado.Ado.ConnectionClass)value.Interface;
				}
				else
				{
					oCmd.ActiveConnection = null;
				}
			}
		}

		protected virtual string __ActiveConnectionString
		{
			set
			{
				try
				{
					AdoConnection oConn;
					// Builds a connection wrapper from the string, and exceptions from that are
					// passed to HandleException.
					oConn = new AdoConnection(value);
					__ActiveConnection = oConn;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual AdoConnection ActiveConnection
		{
			get
			{
				AdoConnection oConn;
				try
				{
					// Wraps the current COM connection anew on every read, so two reads give two
					// distinct wrappers.
					oConn = new AdoConnection((object)oCmd.ActiveConnection);
				}
				catch (Exception e)
				{
					oConn = null;
					HandleException(e);
				}
				return oConn;
			}
			set
			{
				__ActiveConnection = value;
				// The assigned connection also becomes this command's Owner, even when it is null.
				Owner = value;
			}
		}

		public virtual void Cancel()
		{
			try
			{
				oCmd.Cancel();
			}
			catch (Exception e)
			{
				HandleException(e);
			}
		}

		public virtual string CommandText
		{
			get
			{
				try
				{
					return oCmd.CommandText;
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
					oCmd.CommandText = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual int CommandTimeout
		{
			get
			{
				try
				{
					return oCmd.CommandTimeout;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
			set
			{
				try
				{
					oCmd.CommandTimeout = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		internal virtual string _CommandType
		{
			get
			{
				// Gives the enum member's name; a value with no matching member prints as its
				// number.
				return ((Xs2Ado.Ado.CommandTypeEnum)CommandType).ToString();
			}
		}

		public virtual int CommandType
		{
			get
			{
				try
				{
					return (int)oCmd.CommandType;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
			set
			{
				try
				{
					oCmd.CommandType = (Xs2Ado.Ado.CommandTypeEnum)value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual AdoParameter CreateParameter(__Usual cName, __Usual nType, __Usual nDir, __Usual nSize, __Usual uValue)
		{
			Xs2Ado.Ado._Parameter oPrm;

			AdoParameter oAdoPrm = null;
			try
			{
				// Omitted arguments default to an empty name, type 0, direction 1 and size 0,
				// while uValue is converted through AdoUsual2Object without defaulting.
				Default(ref cName, "");
				Default(ref nType, 0);
				Default(ref nDir, 1);
				Default(ref nSize, 0);

				oPrm = oCmd.CreateParameter((string)cName, (Xs2Ado.Ado.DataTypeEnum)(int)nType, (Xs2Ado.Ado.ParameterDirectionEnum)(int)nDir, (int)nSize, AdoUsual2Object(uValue, false));
				if (oPrm != null)
				{
					oAdoPrm = new AdoParameter((object)oPrm);
				}
			}
			catch (Exception e)
			{
				HandleException(e);
			}

			return oAdoPrm;
		}

		public override void Destroy()
		{
			// Cancel runs before oCmd is cleared because it calls through oCmd. State returns 0
			// when its read fails, which skips the cancel.
			if (this.State == (int)Xs2Ado.Ado.ObjectStateEnum.adStateOpen || (this.State & (int)Xs2Ado.Ado.ObjectStateEnum.adStateExecuting) != 0)
			{
				this.Cancel();
			}
			oParameters = null;
			oCmd = null;
			base.Destroy();
		}

		public virtual AdoRecordSet Execute()
		{
			int lRe;
			// Missing.Value stands for no parameters, and -1 is the options value passed
			// unchanged.
			return this._Execute(out lRe, new __Usual((object)System.Reflection.Missing.Value), -1);
		}

		public virtual AdoRecordSet Execute(out int RecordsEffected, __Usual oParameters = default(__Usual), int uOptions = -1)
		{
			return this._Execute(out RecordsEffected, oParameters, uOptions);
		}

		/// <summary>
		/// Bridges the int count from _Execute into a usual for callers that pass a usual by
		/// reference.
		/// </summary>
		public virtual AdoRecordSet Execute(ref __Usual RecordsEffected, __Usual oParameters = default(__Usual), int uOptions = -1)
		{
			int RecordsEffected1;
			AdoRecordSet oRS = this._Execute(out RecordsEffected1, oParameters, uOptions);
			RecordsEffected = RecordsEffected1;
			return oRS;
		}

		public virtual AdoRecordSet _Execute(out int RecordsEffected, __Usual oParameters, int lOptions)
		{
			object lRe = 0;
			Xs2Ado.Ado._Recordset oRs;

			AdoRecordSet oAdoRs = null;
			object uPrm;
			// Set before the try block so the out parameter holds 0 when Execute throws.
			RecordsEffected = 0;
			try
			{
				// Parameters go through AdoUsual2Object with true before being passed by reference
				// to the COM Execute.
				uPrm = AdoUsual2Object(oParameters, true);
				object uArgs = uPrm;
				oRs = oCmd.Execute(out lRe, ref uArgs, lOptions);
				RecordsEffected = (int)lRe;
				if (oRs != null)
				{
					oAdoRs = new AdoRecordSet((object)oRs);
					// The returned recordset is owned by this command; when the COM call returns
					// no recordset, the result is null.
					oAdoRs.Owner = this;
				}
				oParameters = new __Usual(uPrm);
			}
			catch (Exception e)
			{
				HandleException(e);
			}

			return oAdoRs;
		}

		public virtual string Name
		{
			get
			{
				try
				{
					return oCmd.Name;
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
					oCmd.Name = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual AdoParameters Parameters
		{
			get
			{
				try
				{
					// Built once and reused; a failure leaves it null so the next read retries.
					if (oParameters == null)
					{
						oParameters = new AdoParameters(oCmd.Parameters);
						oParameters.Owner = this;
					}
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return oParameters;
			}
		}

		/// <summary>
		/// Another name for Parameters that returns the same cached instance.
		/// </summary>
		public virtual AdoParameters Parameters_
		{
			get
			{
				return Parameters;
			}
		}

		public virtual bool Prepared
		{
			get
			{
				try
				{
					return oCmd.Prepared;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return false;
			}
			set
			{
				try
				{
					oCmd.Prepared = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual int State
		{
			get
			{
				try
				{
					return oCmd.State;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
		}
	}

	public partial class AdoConnection : AdoAdo
	{
		/// <summary>
		/// Cached errors wrapper built by Errors and cleared in Destroy.
		/// </summary>
		protected AdoErrors oErrors;
		private Xs2Ado.Ado._Connection oConn;

		/// <summary>
		/// The parameterless constructor creates a new COM ConnectionClass and wraps it.
		/// </summary>
		public AdoConnection() : this((object)new Xs2Ado.Ado.ConnectionClass())
		{
		}

		public virtual int Attributes
		{
			get
			{
				try
				{
					return oConn.Attributes;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
			set
			{
				try
				{
					oConn.Attributes = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual int BeginTrans()
		{
			try
			{
				// Returns the value the COM BeginTrans gives, or 0 when it throws.
				return oConn.BeginTrans();
			}
			catch (Exception e)
			{
				HandleException(e);
			}
			return 0;
		}

		public virtual void Cancel()
		{
			try
			{
				oConn.Cancel();
			}
			catch (Exception e)
			{
				HandleException(e);
			}
		}

		public virtual void Close()
		{
			try
			{
				oConn.Close();
			}
			catch (Exception e)
			{
				HandleException(e);
			}
		}

		public virtual int CommandTimeout
		{
			get
			{
				try
				{
					return oConn.CommandTimeout;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
			set
			{
				try
				{
					oConn.CommandTimeout = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual void CommitTrans()
		{
			try
			{
				oConn.CommitTrans();
			}
			catch (Exception e)
			{
				HandleException(e);
			}
		}

		public virtual string ConnectionString
		{
			get
			{
				try
				{
					return oConn.ConnectionString;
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
					oConn.ConnectionString = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual int ConnectionTimeout
		{
			get
			{
				try
				{
					return oConn.ConnectionTimeout;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
			set
			{
				try
				{
					oConn.ConnectionTimeout = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual int CursorLocation
		{
			get
			{
				try
				{
					return (int)oConn.CursorLocation;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
			set
			{
				try
				{
					oConn.CursorLocation = (Xs2Ado.Ado.CursorLocationEnum)value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual string DefaultDatabase
		{
			get
			{
				try
				{
					return oConn.DefaultDatabase;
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
					oConn.DefaultDatabase = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public override void Destroy()
		{
			// If this instance is the one AdoGetConnection returns, that setting is reset to null
			// before the wrapper is torn down.
			if ((object)AdoGetConnection() == (object)this)
			{
				AdoSetConnection(null);
			}
			oErrors = null;
			oConn = null;
			base.Destroy();
		}

		public virtual AdoErrors Errors
		{
			get
			{
				try
				{
					if (oErrors == null)
					{
						oErrors = new AdoErrors(oConn.Errors);
						oErrors.Owner = this;
					}
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return oErrors;
			}
		}

		public virtual AdoRecordSet Execute(string cCommandText, ref __Usual RecordsEffected, int lOptions = -1)
		{
			int RecordsEffected1;
			// Bridges the int count into a usual passed by reference.
			AdoRecordSet oRS = this.Execute(cCommandText, out RecordsEffected1, lOptions);
			RecordsEffected = RecordsEffected1;
			return oRS;
		}

		public virtual AdoRecordSet Execute(string cCommandText, out int RecordsEffected, int lOptions = -1)
		{
			Xs2Ado.Ado._Recordset oRs;

			AdoRecordSet oAdoRs = null;
			object lRe = 0;
			RecordsEffected = 0;
			try
			{
				// The recordset is wrapped and owned by this connection; RecordsEffected stays 0
				// if the call throws.
				oRs = oConn.Execute(cCommandText, out lRe, lOptions);
				if (oRs != null)
				{
					oAdoRs = new AdoRecordSet((object)oRs);
					oAdoRs.Owner = this;
				}
				RecordsEffected = (int)lRe;
			}
			catch (Exception e)
			{
				HandleException(e);
			}

			return oAdoRs;
		}

		internal virtual string _IsolationLevel
		{
			get
			{
				// Gives the enum member's name; a value with no matching member prints as its
				// number.
				return ((Xs2Ado.Ado.IsolationLevelEnum)IsolationLevel).ToString();
			}
		}

		public virtual int IsolationLevel
		{
			get
			{
				try
				{
					return (int)oConn.IsolationLevel;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
			set
			{
				try
				{
					oConn.IsolationLevel = (Xs2Ado.Ado.IsolationLevelEnum)value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual int Mode
		{
			get
			{
				try
				{
					return (int)oConn.Mode;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
			set
			{
				try
				{
					oConn.Mode = (Xs2Ado.Ado.ConnectModeEnum)value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual void Open(string cConnectionString = "", string cUserName = "", string cPassword = "", int lOption = -1)
		{
			// Has no try block, unlike the other members, so a failure to open reaches the caller
			// directly.
			oConn.Open(cConnectionString, cUserName, cPassword, lOption);
		}

		public virtual void Open(__Usual uConnectionString, __Usual uUserName, __Usual uPassword, __Usual uOption)
		{
			string cConnectionString;
			string cUserName;
			string cPassword;
			// A non-numeric uOption gives 0 here, whereas the string overload defaults to -1. The
			// usuals are cast to string as they stand.
			int lOption = 0;

			cConnectionString = (string)uConnectionString;
			cUserName = (string)uUserName;
			cPassword = (string)uPassword;
			if (IsNumeric(uOption))
			{
				lOption = (int)uOption;
			}
			oConn.Open(cConnectionString, cUserName, cPassword, lOption);
		}

		public virtual AdoRecordSet OpenSchema(int lSchema, __Usual aRestrictions, __Usual lSchemaId)
		{
			Xs2Ado.Ado._Recordset adoRs;

			AdoRecordSet oAdoRs = null;
			try
			{
				// Restrictions are converted with false and the schema id with true before the COM
				// call; a null result gives a null wrapper.
				adoRs = oConn.OpenSchema((Xs2Ado.Ado.SchemaEnum)lSchema, AdoUsual2Object(aRestrictions, false), AdoUsual2Object(lSchemaId, true));
				if (adoRs != null)
				{
					oAdoRs = new AdoRecordSet((object)adoRs);
					oAdoRs.Owner = this;
				}
			}
			catch (Exception e)
			{
				HandleException(e);
			}

			return oAdoRs;
		}

		public virtual string Provider
		{
			get
			{
				try
				{
					return oConn.Provider;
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
					oConn.Provider = value;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
			}
		}

		public virtual void RollbackTrans()
		{
			try
			{
				oConn.RollbackTrans();
			}
			catch (Exception e)
			{
				HandleException(e);
			}
		}

		public virtual int State
		{
			get
			{
				try
				{
					return oConn.State;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return 0;
			}
		}

		public virtual string Version
		{
			get
			{
				// Starts empty, so a failed read returns an empty string.
				string cRes = "";
				try
				{
					cRes = oConn.Version;
				}
				catch (Exception e)
				{
					HandleException(e);
				}
				return cRes;
			}
		}
	}
}
