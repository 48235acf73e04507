/*
 * Wraps an ADO Record COM object so X# code can drive it with usual-typed arguments. Each public
 * method checks or defaults its usuals, converts them to ADO enums, strings or objects, and
 * forwards the call to the wrapped _Record. Most members catch failures, pass them to
 * HandleException and then return a fallback such as an empty string, 0, null or NIL. The Fields
 * wrapper is built on first read and cached. The Source and ActiveConnection setters route a
 * string or a wrapper object to private helpers that assign it to the COM record.
 */
using System;

using XSharp;

namespace Xs2Ado
{
    public partial class AdoRecord : AdoAdo
    {
        /// <summary>
        /// Cached Fields wrapper. It stays null until Fields is first read successfully and is
        /// reused after that.
        /// </summary>
        protected AdoFields oFields = null;
        /// <summary>
        /// The wrapped ADO record. Every member below forwards to it.
        /// </summary>
        private Ado._Record oRecord;

        /// <summary>
        /// Creates a fresh RecordClass COM instance and hands it, typed as object, to this class's
        /// object-taking constructor.
        /// </summary>
        public AdoRecord()
            : this((object)new Ado.RecordClass())
        {
        }

        private AdoConnection __ActiveConnection
        {
            set
            {
                // Null clears the connection; otherwise the wrapper's Interface is cast through
                // ConnectionClass to Connection. This setter has no try/catch, so a failed cast
                // reaches the caller of ActiveConnection.
                if (value != null)
                    oRecord.ActiveConnection = (Ado.Connection)(Ado.ConnectionClass)(value.Interface);
                else
                    oRecord.ActiveConnection = null;
            }
        }
        private string __ActiveConnectionString
        {
            set
            {
                try
                {
                    // ADO accepts a connection string here as well as a Connection object.
                    oRecord.ActiveConnection = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        private void __SetSourceObject(AdoObject oSource)
        {
            try
            {
                // The COM record is given the wrapper's underlying interface, not the wrapper
                // itself.
                if (oSource != null)
                    oRecord.Source = oSource.Interface;
                else
                    oRecord.Source = null;

            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        private void __SetSourceString(string cSource)
        {
            try
            {
                oRecord.Source = cSource;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }


        public virtual AdoConnection ActiveConnection
        {
            get
            {
                try
                {
                    // Each read builds a new AdoConnection around the current COM connection.
                    // After a handled failure the getter falls through to return null.
                    return new AdoConnection(oRecord.ActiveConnection);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return null;
            }
            set
            {
                __ActiveConnection = value;
            }
        }

        public virtual string ActiveConnectionString
        {
            // Write-only string counterpart of ActiveConnection.
            set { __ActiveConnectionString = (string)(value); }
        }

        public virtual void Cancel()
        {
            try
            {
                oRecord.Cancel();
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
                oRecord.Close();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual string CopyRecord(__Usual cSource, __Usual cDestination, __Usual cUserName, __Usual cPassword, __Usual liOptions, __Usual lAsync)
        {
            // Stays empty when a type check or the COM call fails, so "" also signals failure.
            string cRetVal = "";
            try
            {
                XSharp.RT.Functions.EnforceType(cSource, (uint)__UsualType.String);
                XSharp.RT.Functions.EnforceType(cDestination, (uint)__UsualType.String);
                XSharp.RT.Functions.EnforceType(cUserName, (uint)__UsualType.String);
                XSharp.RT.Functions.EnforceType(cPassword, (uint)__UsualType.String);
                // Fills liOptions with -1 when no value was passed, then casts it to
                // CopyRecordOptionsEnum.
                XSharp.RT.Functions.Default(ref liOptions, -1);
                XSharp.RT.Functions.EnforceType(lAsync, (uint)__UsualType.Logic);
                // The checked usuals are cast to native types for the COM call.
                cRetVal = oRecord.CopyRecord((string)cSource, (string)cDestination, (string)cUserName, (string)cPassword, (Xs2Ado.Ado.CopyRecordOptionsEnum)((int)liOptions), (bool)lAsync);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            return cRetVal;
        }

        /// <summary>
        /// Checks both arguments before deleting; any failure goes to HandleException and nothing
        /// is returned.
        /// </summary>
        public virtual void DeleteRecord(__Usual cSource, __Usual lAsync)
        {
            try
            {
                XSharp.RT.Functions.EnforceType(cSource, (uint)__UsualType.String);
                XSharp.RT.Functions.EnforceType(lAsync, (uint)__UsualType.Logic);
                oRecord.DeleteRecord((string)cSource, (bool)lAsync);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual AdoFields Fields
        {
            get
            {
                try
                {
                    // If oRecord.Fields throws, oFields stays null and null is returned, so the
                    // next read tries again.
                    if (oFields == null)
                    {
                        oFields = new AdoFields(oRecord.Fields);
                        // The owner is set only once, when the wrapper is first created.
                        oFields.Owner = this;
                    }
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return oFields;
            }
        }

        public virtual AdoRecordSet GetChildren()
        {
            AdoRecordSet oRetVal;
            try
            {
                // A new recordset wrapper is built on each call; on failure null is returned
                // instead.
                oRetVal = new AdoRecordSet(oRecord.GetChildren());
            }
            catch (Exception e)
            {
                oRetVal = null;
                HandleException(e);
            }
            return oRetVal;
        }
        internal virtual string _Mode
        {
            get
            {
                // Converts the numeric Mode back to its ConnectModeEnum name. A value with no
                // matching member prints as its number, and a failed Mode read gives 0.
                return ((Ado.ConnectModeEnum)Mode).ToString();
            }
        }

        public virtual int Mode
        {
            get
            {
                try
                {
                    return (int)oRecord.Mode;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                // The fallback of 0 cannot be told apart from a real mode value of 0.
                return 0;
            }
            set
            {
                try
                {
                    oRecord.Mode = (Ado.ConnectModeEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Follows the same checks and defaults as CopyRecord but passes liOptions as
        /// MoveRecordOptionsEnum.
        /// </summary>
        public virtual string MoveRecord(__Usual cSource, __Usual cDestination, __Usual cUserName, __Usual cPassword, __Usual liOptions, __Usual lAsync)
        {
            string cRetVal = "";
            try
            {
                XSharp.RT.Functions.EnforceType(cSource, (uint)__UsualType.String);
                XSharp.RT.Functions.EnforceType(cDestination, (uint)__UsualType.String);
                XSharp.RT.Functions.EnforceType(cUserName, (uint)__UsualType.String);
                XSharp.RT.Functions.EnforceType(cPassword, (uint)__UsualType.String);
                XSharp.RT.Functions.Default(ref liOptions, -1);
                XSharp.RT.Functions.EnforceType(lAsync, (uint)__UsualType.Logic);
                cRetVal = oRecord.MoveRecord((string)cSource, (string)cDestination, (string)cUserName, (string)cPassword, (Xs2Ado.Ado.MoveRecordOptionsEnum)((int)liOptions), (bool)lAsync);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            return cRetVal;
        }

        public virtual void Open(__Usual uSource, __Usual uActiveConnection, __Usual liMode, __Usual liCreateOptions, __Usual liOptions, __Usual cUsername, __Usual cPassword)
        {
            try
            {
                // With no values passed, liMode becomes 0 and both option arguments become -1,
                // before the casts to their ADO enums.
                XSharp.RT.Functions.Default(ref liMode, 0);
                XSharp.RT.Functions.Default(ref liCreateOptions, -1);
                XSharp.RT.Functions.Default(ref liOptions, -1);
                XSharp.RT.Functions.EnforceType(cUsername, (uint)__UsualType.String);
                XSharp.RT.Functions.EnforceType(cPassword, (uint)__UsualType.String);
                // uSource goes through as a plain object, so strings and COM objects both reach
                // ADO. The connection usual is converted by AdoUsual2Object first.
                oRecord.Open(__Usual.ToObject(uSource), Xs2Ado_Runtime.Functions.AdoUsual2Object(uActiveConnection, true), (Ado.ConnectModeEnum)((int)liMode), (Ado.RecordCreateOptionsEnum)((int)liCreateOptions), (Ado.RecordOpenOptionsEnum)((int)liOptions), (string)cUsername, (string)cPassword);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual string ParentURL
        {
            get
            {
                try
                {
                    return oRecord.ParentURL;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                // Returns an empty string after a handled failure.
                return String.Empty;
            }
        }


        public virtual int RecordType
        {
            get
            {
                try
                {
                    // The COM enum is exposed as an int; 0 is returned on failure.
                    return (int)oRecord.RecordType;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual __Usual Source
        {
            get
            {
                try
                {
                    // Turns the COM source back into a usual; on failure NIL is returned.
                    return Xs2Ado_Runtime.Functions.AdoObject2Usual(oRecord.Source);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return __Usual._NIL;
            }
            set
            {
                try
                {
                    // Strings and AdoObject wrappers are assigned. Any other value, including NIL
                    // or a number, is ignored without an error.
                    if (XSharp.RT.Functions.IsString(value))
                        __SetSourceString((string)value);
                    else if (XSharp.RT.Functions.IsObject(value) && (__Usual.ToObject(value) is AdoObject))
                        __SetSourceObject((AdoObject)__Usual.ToObject(value));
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
                    // Returns 0 when the state cannot be read.
                    return (int)oRecord.State;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }
    }
}
