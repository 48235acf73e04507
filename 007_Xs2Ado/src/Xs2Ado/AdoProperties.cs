/*
 * Wraps an ADO Properties collection and gives indexed lookup plus the generic collection
 * operations: ForEach with a code block, AsArray, Refresh and Count. The operations override
 * AdoCollection members and work on the inherited oColl, building AdoProperty wrappers through
 * CreateItem with this collection as Owner. A null oColl makes ForEach and Count return 0, AsArray
 * return null and Refresh do nothing.
 */
using System;
using System.Linq;
using XSharp;
using Xs2Ado.Ado;
using System.Collections.Generic;
using static XSharp.RT.Functions;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
    public class AdoProperties : AdoCollection
    {
        public AdoProperties(object oIf) : base(oIf)
        {
            ItemType = typeof(AdoProperty);
        }

        public virtual AdoProperty this[__Usual uIndex]
        {
            get
            {
                Property oProp;
                AdoProperty oPro = null;
                try
                {
                    // Numbers shift by AdoCollectionBase() and symbols become strings; anything
                    // else returns null.
                    uIndex = AdoObject.AdjustIndex(uIndex);
                    if (uIndex == __Usual._NIL)
                    {
                        return null;
                    }
                    oProp = ((Properties)oColl)[__Usual.ToObject(uIndex)];
                    if (oProp != null)
                    {
                        oPro = new AdoProperty(oProp);
                        oPro.Owner = this;
                    }
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return oPro;
            }
        }

        internal override AdoObject CreateItem(object oObj)
        {
            AdoObject oRes;
            if (ItemType != null)
            {
                // ItemType is set to AdoProperty in the constructor, so each item becomes an
                // AdoProperty built from the raw ADO object.
                oRes = (AdoObject)Activator.CreateInstance(ItemType, new object[] { oObj });
                oRes.Owner = this;
                return oRes;
            }
            return null;
        }

        public override uint ForEach(__Usual uBlock)
        {
            uint i = 0;
            __Usual uRes;
            AdoObject oItem;

            if (oColl == null)
            {
                return 0;
            }

            // An argument that is neither a code block nor an object with EVAL raises an EG_ARG
            // error that names this method.
            if (!IsCodeBlock(uBlock) && (!IsObject(uBlock) || !IsMethod(__Usual.ToObject(uBlock), "EVAL")))
            {
                oError = AdoCreateError((uint)Gencode.EG_ARG, "uBlock should be of type CodeBlock or Object");
                oError.Args = new __Array();
                oError.FuncSym = "XS2ADO.ADOPROPERTIES.@@FOREACH";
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
                // Counted before the block runs, so a false result on the second item returns 2;
                // results that are not logic keep the loop going.
                i++;
                if (IsCodeBlock(uBlock))
                {
                    uRes = Eval(uBlock, new __Usual((object)oItem));
                }
                else if (IsObject(uBlock))
                {
                    // An object is called late-bound through its Eval method, with the wrapper as
                    // the argument.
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

        public override __Array AsArray()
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
                // A Properties collection with no items gives an empty array; only a null oColl
                // gives null.
                oArr = new __Array(aRes.ToArray());
            }

            return oArr;
        }

        public override void Refresh()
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

        public override int Count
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
