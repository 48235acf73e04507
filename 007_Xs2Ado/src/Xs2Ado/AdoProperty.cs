/*
 * Wraps one ADO Property, a provider-specific setting with a name, type, attributes and value.
 * Each member forwards to the cast Property inside try/catch and routes failures through
 * HandleException. Value converts between ADO objects and usuals with AdoObject2Usual and
 * AdoUsual2Object.
 */
using System;
using XSharp;
using Xs2Ado.Ado;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
    public class AdoProperty : AdoObject
    {
        private Property oProp;

        public AdoProperty(object oIf) : base(oIf)
        {
            try
            {
                // An object that is not a Property fails the cast and is reported through
                // HandleException.
                oProp = (Property)oIf;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual int Attributes
        {
            get
            {
                // Stays 0 if an overridden HandleException returns instead of throwing.
                int Result = 0;
                try
                {
                    Result = oProp.Attributes;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return Result;
            }
            set
            {
                try
                {
                    oProp.Attributes = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual string Name
        {
            get
            {
                try
                {
                    return oProp.Name;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return "";
            }
        }

        public virtual int Type
        {
            get
            {
                try
                {
                    // Numeric DataTypeEnum value; there is no setter, so the type can only be read
                    // here.
                    return (int)oProp.Type;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual __Usual Value
        {
            get
            {
                try
                {
                    return AdoObject2Usual(oProp.Value);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                // NIL fallback, as in AdoParameter.Value.
                return __Usual._NIL;
            }
            set
            {
                try
                {
                    oProp.Value = AdoUsual2Object(value, false);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }
    }
}
