/*
 * Exposes an ADO Errors collection through the AdoCollection base, creating a fresh AdoError
 * wrapper on each indexed read.
 */
using System;
using XSharp;
using Xs2Ado.Ado;

namespace Xs2Ado
{
    public class AdoErrors : AdoCollection
    {
        public AdoErrors(object oIf) : base(oIf)
        {
            // ItemType names the wrapper type used for items built from this collection.
            ItemType = typeof(AdoError);
        }

        public virtual void Clear()
        {
            try
            {
                ((Errors)oColl).Clear();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual AdoError this[__Usual uIndex]
        {
            get
            {
                Ado.Error oEr;
                AdoError oErr = null;
                try
                {
                    // Numeric indexes are shifted by AdoCollectionBase() and symbols become
                    // strings. Any other type gives NIL, which returns null without touching ADO.
                    uIndex = AdoObject.AdjustIndex(uIndex);
                    if (uIndex == __Usual._NIL)
                    {
                        return null;
                    }
                    oEr = ((Errors)oColl)[__Usual.ToObject(uIndex)];
                    if (oEr != null)
                    {
                        oErr = new AdoError(oEr);
                        // Owner links the wrapper back to this collection so FindConnection can
                        // climb from it to the connection.
                        oErr.Owner = this;
                    }
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return oErr;
            }
        }
    }
}
