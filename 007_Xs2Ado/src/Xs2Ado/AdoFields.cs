/*
 * Wraps an ADO Fields collection. It adds and removes columns by name or index, looks items up by
 * index and builds AdoField wrappers, and can walk all items with a code block, return them as an
 * array or give their count. Indexes pass through AdoObject.AdjustIndex first, and every wrapper
 * gets this collection as Owner so it can reach the connection. When oColl is null, ForEach and
 * Count return 0, AsArray returns null and Refresh does nothing; ADO failures go through
 * HandleException.
 */
using System;
using XSharp;
using Xs2Ado.Ado;
using System.Collections.Generic;
using static XSharp.RT.Functions;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
    public partial class AdoFields : AdoObject
    {
        /// <summary>
        /// The ADO collection being wrapped; every member reads or enumerates it directly.
        /// </summary>
        private Fields oColl;
        /// <summary>
        /// The wrapper type that CreateItem builds for each enumerated item; when it is null,
        /// CreateItem returns null entries.
        /// </summary>
        protected System.Type ItemType;

        public virtual bool Append(__Usual cName, __Usual nType, __Usual nSize, __Usual nAttrib)
        {
            return Append(cName, nType, nSize, nAttrib, __Usual._NIL);
        }

        /// <summary>
        /// A non-numeric size becomes 0 and non-numeric attributes become -1 before the call, so
        /// NIL may be passed for both; nType must be numeric and cName a string, or the casts fail.
        /// lRes turns true only after ADO accepts the append.
        /// </summary>
        public virtual bool Append(__Usual cName, __Usual nType, __Usual nSize, __Usual nAttrib, __Usual uValue)
        {
            bool lRes = false;
            try
            {
                if (!IsNumeric(nSize))
                {
                    nSize = 0;
                }
                if (!IsNumeric(nAttrib))
                {
                    nAttrib = -1;
                }
                lRes = false;
                oColl.Append((string)cName, (DataTypeEnum)(int)nType, (int)nSize, (FieldAttributeEnum)(int)nAttrib, AdoUsual2Object(uValue, true));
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
                // If AdoCollectionBase() returns 1, index 3 deletes ADO item 2; a name is passed
                // through unchanged.
                oColl.Delete(__Usual.ToObject(uName));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            // Success is reported as no error being stored in oError.
            return (Error == null);
        }

        public virtual AdoField this[__Usual uIndex]
        {
            get
            {
                Field oFld;
                AdoField oFle = null;
                try
                {
                    uIndex = AdoObject.AdjustIndex(uIndex);
                    if (uIndex == __Usual._NIL)
                    {
                        return null;
                    }
                    oFld = oColl[__Usual.ToObject(uIndex)];
                    if (oFld != null)
                    {
                        oFle = new AdoField(oFld);
                        oFle.Owner = this;
                    }
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return oFle;
            }
        }

        internal virtual AdoObject CreateItem(object oObj)
        {
            AdoObject oRes;
            if (ItemType != null)
            {
                // Builds ItemType through its one-argument constructor with the raw ADO item, so
                // ItemType needs a public constructor that takes an object.
                oRes = (AdoObject)Activator.CreateInstance(ItemType, new object[] { oObj });
                oRes.Owner = this;
                return oRes;
            }
            return null;
        }

        public virtual uint ForEach(__Usual uBlock)
        {
            uint i = 0;
            __Usual uRes;
            AdoObject oItem;

            if (oColl == null)
            {
                return 0;
            }

            // Accepts a code block, or an object that has an EVAL method; anything else raises an
            // EG_ARG error that allows an object as a substitute.
            if (!IsCodeBlock(uBlock) && (!IsObject(uBlock) || !IsMethod(__Usual.ToObject(uBlock), "EVAL")))
            {
                oError = AdoCreateError((uint)Gencode.EG_ARG, "uBlock should be of type CodeBlock or Object");
                oError.Args = new __Array();
                oError.FuncSym = "XS2ADO.ADOFIELDS.@@FOREACH";
                oError.CanSubstitute = true;
                oError.CanDefault = false;
                oError.MethodSelf = this;
                oError.SubstituteType = (uint)__UsualType.Object;
                throw oError;
            }

            i = 0;
            foreach (object oObj in oColl)
            {
                oItem = CreateItem(oObj);
                // The count includes the item whose block returned false: stopping on the third
                // item returns 3. Results that are not logic, such as NIL, let the loop go on.
                i++;
                if (IsCodeBlock(uBlock))
                {
                    uRes = Eval(uBlock, new __Usual((object)oItem));
                }
                else if (IsObject(uBlock))
                {
                    uRes = Send(uBlock, "Eval", new __Usual((object)oItem));
                }
                else
                {
                    uRes = false;
                }
                if (IsLogic(uRes))
                {
                    if (!(bool)uRes)
                    {
                        break;
                    }
                }
            }
            return i;
        }

        public virtual __Array AsArray()
        {
            __Array oArr;
            List<AdoObject> aRes;

            oArr = null;
            if (oColl != null)
            {
                aRes = new List<AdoObject>();
                foreach (object oObj in oColl)
                {
                    aRes.Add(CreateItem(oObj));
                }
                // An empty ADO collection gives an empty array, while a null oColl gives null.
                oArr = new __Array(aRes.ToArray());
            }

            return oArr;
        }

        public virtual void Refresh()
        {
            if (oColl != null)
            {
                try
                {
                    oColl.Refresh();
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual int Count
        {
            get
            {
                if (oColl != null)
                {
                    try
                    {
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
}
