/*
 * Wraps one ADO command parameter, either passed in or newly created, and exposes its direction,
 * type, size, precision, scale, attributes and value. Every member casts the stored Parameter to
 * _Parameter and forwards the call inside try/catch, sending failures through HandleException.
 * Value converts with AdoObject2Usual and AdoUsual2Object and is the default member for late-bound
 * calls.
 */
using System;
using XSharp;
using Xs2Ado.Ado;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
    [System.Reflection.DefaultMember("Value")]
    public class AdoParameter : AdoAdo
    {
        /// <summary>
        /// Kept with its ADO type; members reach the data through a _Parameter cast of it.
        /// </summary>
        private Parameter oPar;

        /// <summary>
        /// Creates a new ADO parameter object and wraps it, ready to be added with
        /// AdoParameters.Append.
        /// </summary>
        public AdoParameter() : this((object)new Xs2Ado.Ado.ParameterClass())
        {
        }

        public AdoParameter(object oIf) : base(oIf)
        {
            try
            {
                // An object that is not a Parameter fails this cast and is reported through
                // HandleException.
                oPar = (Parameter)oIf;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Converts the usual with __Usual.ToObject only, not AdoUsual2Object, and appends it to
        /// long text or binary parameter data.
        /// </summary>
        public virtual void AppendChunk(__Usual uVal)
        {
            try
            {
                ((_Parameter)oPar).AppendChunk(__Usual.ToObject(uVal));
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
                // Result stays 0 if HandleException is overridden to return instead of throwing.
                int Result = 0;
                try
                {
                    Result = ((_Parameter)oPar).Attributes;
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
                    ((_Parameter)oPar).Attributes = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual int Direction
        {
            get
            {
                try
                {
                    // Numeric ParameterDirectionEnum value; the setter casts any int back to the
                    // enum.
                    return (int)((_Parameter)oPar).Direction;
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
                    ((_Parameter)oPar).Direction = (ParameterDirectionEnum)value;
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
                    return ((_Parameter)oPar).Name;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return "";
            }
            set
            {
                try
                {
                    ((_Parameter)oPar).Name = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual byte NumericScale
        {
            get
            {
                try
                {
                    return ((_Parameter)oPar).NumericScale;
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
                    ((_Parameter)oPar).NumericScale = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual byte Precision
        {
            get
            {
                try
                {
                    return ((_Parameter)oPar).Precision;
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
                    ((_Parameter)oPar).Precision = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// Maximum size in bytes or characters; for variable-length types it bounds the length of
        /// the value.
        /// </summary>
        public virtual int Size
        {
            get
            {
                try
                {
                    return ((_Parameter)oPar).Size;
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
                    ((_Parameter)oPar).Size = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual int Type
        {
            get
            {
                try
                {
                    // Numeric DataTypeEnum value, cast to and from int in the same way as
                    // Direction.
                    return (int)((_Parameter)oPar).Type;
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
                    ((_Parameter)oPar).Type = (DataTypeEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual __Usual Value
        {
            get
            {
                try
                {
                    return AdoObject2Usual(((_Parameter)oPar).Value);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                // The fallback is NIL here, unlike AdoField.Value, which falls back to 0.
                return __Usual._NIL;
            }
            set
            {
                // false is passed to AdoUsual2Object here, as in AdoField.Value.
                try
                {
                    ((_Parameter)oPar).Value = AdoUsual2Object(value, false);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }
    }
}
