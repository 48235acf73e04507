/*
 * Base for the ADO wrapper classes: it keeps the wrapped COM object, the last error and the owner
 * that links item wrappers to their collection. HandleException turns any exception into an X#
 * error, stores it and throws it, and the wrappers' catch blocks route through it. FindConnection
 * climbs the Owner chain to find a connection, and AdjustIndex maps X# index values to what ADO
 * collections expect.
 */
using System;
using XSharp;
using static XSharp.RT.Functions;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
    public class AdoObject : VObject
    {
        protected object oObject;
        protected XSharp.Error oError;
        protected AdoObject oOwner;
        protected bool lDestroyed;

        /// <summary>
        /// Accepts another AdoObject or any value X# treats as an object. Otherwise an EG_ARG error
        /// is built and thrown, then caught below and passed to HandleException, which wraps it
        /// again.
        /// </summary>
        public AdoObject(object oIf)
        {
            try
            {
                if (oIf is AdoObject)
                {
                    oObject = oIf;
                }
                else if (IsObject(new __Usual(oIf)))
                {
                    oObject = oIf;
                }
                else
                {
                    oError = AdoCreateError((uint)Gencode.EG_ARG, "Attempt to create object with wrong interface ptr");
                    oError.Args = new __Array();
                    oError.FuncSym = "XS2ADO.ADOOBJECT.CTOR";
                    oError.CanSubstitute = true;
                    oError.CanDefault = false;
                    oError.MethodSelf = this;
                    oError.SubstituteType = (uint)__UsualType.Ptr;
                    throw oError;
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual XSharp.Error Error
        {
            get { return oError; }
        }

        [Obsolete("'AsOleAutoObject' is not supported and always returns NULL_OBJECT")]
        public virtual object AsOleAutoObject()
        {
            return null;
        }

        [Obsolete("'AsVOComObject' is not supported and always returns NULL_OBJECT")]
        public virtual object AsVoComObject()
        {
            return null;
        }

        public virtual string AsString()
        {
            return (string)ClassName(this);
        }

        /// <summary>
        /// The finalizer runs Destroy only if no explicit call already did; Destroy only drops
        /// references.
        /// </summary>
        ~AdoObject()
        {
            if (!lDestroyed)
            {
                Destroy();
            }
        }

        public virtual void Destroy()
        {
            if (!lDestroyed)
            {
                // Set first so that a second call, including the one from the finalizer, does
                // nothing.
                lDestroyed = true;
                oError = null;
                oOwner = null;
                oObject = null;
            }
        }

        public virtual object FindConnection()
        {
            AdoObject oTop;
            AdoObject oObj;

            // Walks the Owner links to the top, e.g. from a field to its Fields collection to the
            // record set.
            oTop = this;
            while (oTop.Owner != null)
            {
                oTop = oTop.Owner;
            }

            if (!(oTop is AdoConnection))
            {
                if (oTop is AdoRecordSet)
                {
                    // A record set without an active connection gives null, not the global
                    // fallback used for other roots.
                    oObj = ((AdoRecordSet)oTop).ActiveConnection;
                    if (oObj != null)
                    {
                        oTop = oObj;
                    }
                    else
                    {
                        oTop = null;
                    }
                }
                else
                {
                    if (oTop is AdoCommand)
                    {
                        oTop = ((AdoCommand)oTop).ActiveConnection;
                    }
                    else
                    {
                        // A root that is neither a connection, a record set nor a command falls
                        // back to AdoGetConnection().
                        oTop = AdoGetConnection();
                    }
                }
            }

            return oTop;
        }

        public virtual object Interface
        {
            get { return oObject; }
        }

        public virtual AdoObject Owner
        {
            get { return oOwner; }
            set { oOwner = value; }
        }

        public virtual void HandleException(Exception e)
        {
            XSharp.Error oErr;
            oErr = AdoCreateError(e);
            // ProcName(1) names the caller of HandleException, that is the wrapper member that
            // failed, so the error shows where it happened.
            oErr.FuncSym = XSharp.Core.Functions.ProcName(1);
            oError = oErr;
            throw oErr;
        }

        internal static __Usual AdjustIndex(__Usual uIndex)
        {
            if (IsNumeric(uIndex))
            {
                // Shifts the caller's index by AdoCollectionBase(): if that returns 1, index 1
                // becomes ADO's 0.
                uIndex -= AdoCollectionBase();
            }
            else if (IsSymbol(uIndex))
            {
                uIndex = Symbol2String((__Symbol)uIndex);
            }
            else if (!IsString(uIndex))
            {
                // NIL tells each indexer or Delete to give up without calling ADO.
                return __Usual._NIL;
            }

            return uIndex;
        }
    }
}
