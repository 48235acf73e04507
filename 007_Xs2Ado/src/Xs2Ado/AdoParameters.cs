/*
 * Exposes an ADO Parameters collection. It looks items up by index and wraps each in a new
 * AdoParameter, appends an existing AdoParameter and deletes by index or name. Indexes pass
 * through AdoObject.AdjustIndex, and the collection object is the oColl of the AdoCollection base.
 */
using System;
using XSharp;
using Xs2Ado.Ado;

namespace Xs2Ado
{
    public class AdoParameters : AdoCollection
    {
        public AdoParameters(object oIf) : base(oIf)
        {
            ItemType = typeof(AdoParameter);
        }

        public virtual AdoParameter this[__Usual uIndex]
        {
            get
            {
                Parameter oPar;
                AdoParameter oPa = null;
                try
                {
                    // Numbers shift by AdoCollectionBase() and symbols become strings; anything
                    // else returns null.
                    uIndex = AdoObject.AdjustIndex(uIndex);
                    if (uIndex == __Usual._NIL)
                    {
                        return null;
                    }
                    oPar = ((Parameters)oColl)[__Usual.ToObject(uIndex)];
                    if (oPar != null)
                    {
                        oPa = new AdoParameter(oPar);
                        oPa.Owner = this;
                    }
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return oPa;
            }
        }

        /// <summary>
        /// Appends the COM object held by oItem, read through Interface, so the wrapper and the
        /// collection share the same ADO parameter. A null oItem, or one whose interface is not a
        /// Parameter, fails inside the try and goes to HandleException.
        /// </summary>
        public virtual bool Append(AdoParameter oItem)
        {
            bool lRes = false;
            try
            {
                ((Parameters)oColl).Append((Parameter)oItem.Interface);
                lRes = true;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            return lRes;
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
                ((Parameters)oColl).Delete(__Usual.ToObject(uName));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            // Reports success as no error being stored in oError.
            return (Error == null);
        }
    }
}
