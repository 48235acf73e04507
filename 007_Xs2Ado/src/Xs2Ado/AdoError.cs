/*
 * Wraps one ADO Error object and exposes its fields as read-only properties. The constructor casts
 * the interface that was passed to the AdoObject base, and each getter forwards to that cast
 * object inside a try block. Failures go to HandleException, which records the error and throws it
 * again as an X# error.
 */
using System;

namespace Xs2Ado
{
    /// <summary>
    /// Description is the member that late-bound calls with an empty member name resolve to.
    /// </summary>
    [System.Reflection.DefaultMember("Description")]
    public class AdoError : AdoObject
    {
        private Ado.Error oErr;

        public AdoError(object oIf) : base(oIf)
        {
            try
            {
                // Throws InvalidCastException if oIf is not an ADO Error; HandleException then
                // turns that into an X# error.
                oErr = (Ado.Error)oIf;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Drops the reference to the COM error before the base clears its own fields; the base's
        /// lDestroyed flag makes repeated calls harmless.
        /// </summary>
        public override void Destroy()
        {
            oErr = null;
            base.Destroy();
        }

        public virtual string Description
        {
            get
            {
                try
                {
                    return oErr.Description;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                // Reached only if an override of HandleException returns instead of throwing; the
                // base version always throws.
                return "";
            }
        }

        public virtual int HelpContext
        {
            get
            {
                try
                {
                    return oErr.HelpContext;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual string HelpFile
        {
            get
            {
                try
                {
                    return oErr.HelpFile;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return "";
            }
        }

        public virtual int NativeError
        {
            get
            {
                try
                {
                    return oErr.NativeError;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual int Number
        {
            get
            {
                try
                {
                    // Number is the ADO error code; NativeError is the provider's own code for the
                    // same failure.
                    return oErr.Number;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual string Source
        {
            get
            {
                try
                {
                    return oErr.Source;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return "";
            }
        }

        public virtual string SQLState
        {
            get
            {
                try
                {
                    return oErr.SQLState;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return "";
            }
        }
    }
}
