/*
 * Wraps one ADO Field of a record set and exposes its metadata, its current, original and
 * underlying values, and chunked access to long data. Each member forwards to the cast Field
 * inside try/catch and routes failures through HandleException, which throws an X# error.
 * Value-like members convert between ADO objects and X# usuals with AdoObject2Usual and
 * AdoUsual2Object, so callers see __Usual values rather than raw COM variants.
 */
using System;
using XSharp;
using Xs2Ado.Ado;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
    public class AdoField : AdoAdo
    {
        /// <summary>
        /// The same object as the base's interface, kept with its ADO type so members need no cast.
        /// </summary>
        private Field oField;

        public AdoField(object oIf) : base(oIf)
        {
            try
            {
                // An object that is not a Field fails the cast here and is reported through
                // HandleException.
                oField = (Field)oIf;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public override void Destroy()
        {
            oField = null;
            base.Destroy();
        }

        /// <summary>
        /// ActualSize is the length of the stored value, which can be smaller than DefinedSize for
        /// variable-length columns.
        /// </summary>
        public virtual int ActualSize
        {
            get
            {
                try
                {
                    return oField.ActualSize;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        /// <summary>
        /// Adds oVal to the end of long text or binary data; unlike Value, oVal is passed to ADO
        /// without AdoUsual2Object conversion.
        /// </summary>
        public virtual void AppendChunk(object oVal)
        {
            try
            {
                oField.AppendChunk(oVal);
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
                try
                {
                    return oField.Attributes;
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
                    oField.Attributes = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual __Usual DataFormat
        {
            get
            {
                try
                {
                    return AdoObject2Usual(oField.DataFormat);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                // The fallback after a non-throwing HandleException override is the number 0, not
                // NIL, unlike AdoParameter.Value.
                return 0;
            }
            set
            {
                try
                {
                    // false is passed as the second argument of AdoUsual2Object here, as in Value,
                    // while AdoFields.Append passes true.
                    oField.DataFormat = AdoUsual2Object(value, false);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual int DefinedSize
        {
            get
            {
                try
                {
                    return oField.DefinedSize;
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
                    oField.DefinedSize = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// lLength is the number of bytes or characters to read from the current position in long
        /// data; the raw result is wrapped in a usual without conversion.
        /// </summary>
        public virtual __Usual GetChunk(int lLength)
        {
            __Usual uRes;
            try
            {
                uRes = new __Usual((object)oField.GetChunk(lLength));
            }
            catch (Exception e)
            {
                // Set to a null-object usual before HandleException so that uRes is assigned on
                // every path; the base handler then throws, so callers see the error and not this
                // value.
                uRes = new __Usual((object)null);
                HandleException(e);
            }
            return uRes;
        }

        public virtual string Name
        {
            get
            {
                try
                {
                    return oField.Name;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return "";
            }
        }

        public virtual byte NumericScale
        {
            get
            {
                try
                {
                    return oField.NumericScale;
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
                    oField.NumericScale = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// The value as first read from the data source, before any local edits to the current
        /// record.
        /// </summary>
        public virtual __Usual OriginalValue
        {
            get
            {
                try
                {
                    return AdoObject2Usual(oField.OriginalValue);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        public virtual byte Precision
        {
            get
            {
                try
                {
                    return oField.Precision;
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
                    oField.Precision = value;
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
                    // Numeric DataTypeEnum value; the setter casts any int back to the enum.
                    return (int)oField.Type;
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
                    oField.Type = (DataTypeEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        /// <summary>
        /// The value currently stored in the data source, which can differ from OriginalValue if it
        /// was changed there after the read.
        /// </summary>
        public virtual __Usual UnderlyingValue
        {
            get
            {
                try
                {
                    return AdoObject2Usual(oField.UnderlyingValue);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        /// <summary>
        /// The main read/write path for column data: reads go through AdoObject2Usual and writes
        /// through AdoUsual2Object.
        /// </summary>
        public virtual __Usual Value
        {
            get
            {
                try
                {
                    return AdoObject2Usual(oField.Value);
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
                    oField.Value = AdoUsual2Object(value, false);
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }
    }
}
