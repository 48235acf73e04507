/*
 * Wraps an ADO _Stream in an Xbase-style object that takes and returns __Usual values. Each member
 * forwards one call or property to oStream inside a try block and passes any exception to
 * HandleException. When HandleException returns, getters and read methods give a neutral value
 * such as 0, false, an empty string or NIL. Optional __Usual arguments get their defaults through
 * Default before being cast to the ADO enums, and binary data crosses through AdoUsual2Object and
 * AdoObject2Usual.
 */
using System;
using XSharp;
using Xs2Ado.Ado;
using static XSharp.RT.Functions;
using static Xs2Ado_Runtime.Functions;

namespace Xs2Ado
{
    public partial class AdoStream : AdoObject
    {
        /// <summary>
        /// The wrapped stream that every member dereferences; it is never checked for null here.
        /// </summary>
        private _Stream oStream;

        /// <summary>
        /// The parameterless constructor creates a new ADO StreamClass and chains to the
        /// constructor that takes a stream.
        /// </summary>
        public AdoStream() : this(new StreamClass())
        {
        }
        /// <summary>
        /// A failed read yields false, the same as "not at end".
        /// </summary>
        public virtual bool EOS
        {
            get
            {
                try
                {
                    return oStream.EOS;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return false;
            }
        }

        public virtual void Flush()
        {
            try
            {
                oStream.Flush();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Line separator crosses as an int cast to and from LineSeparatorEnum; a failed read
        /// yields 0.
        /// </summary>
        public virtual int LineSeparator
        {
            get
            {
                try
                {
                    return (int)oStream.LineSeparator;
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
                    oStream.LineSeparator = (LineSeparatorEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual void LoadFromFile(string cFileName)
        {
            try
            {
                oStream.LoadFromFile(cFileName);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }
        /// <summary>
        /// Access mode as an int cast to and from ConnectModeEnum; a failed read yields 0.
        /// </summary>
        public virtual int Mode
        {
            get
            {
                try
                {
                    return (int)oStream.Mode;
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
                    oStream.Mode = (ConnectModeEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual void Open(__Usual uSource, __Usual liMode, __Usual liOptions, __Usual cUsername, __Usual cPassword)
        {
            try
            {
                // Mode defaults to 0 and options to -1, cast unchanged to ConnectModeEnum and
                // StreamOpenOptionsEnum.
                Default(ref liMode, 0);
                Default(ref liOptions, -1);
                // Username and password are checked as strings; a failed check is handled like an
                // ADO error, and the stream is not opened.
                EnforceType(cUsername, (uint)__UsualType.String);
                EnforceType(cPassword, (uint)__UsualType.String);

                // The source is converted with the flag false, as for single values elsewhere.
                oStream.Open(AdoUsual2Object(uSource, false), (ConnectModeEnum)(int)liMode,
                             (StreamOpenOptionsEnum)(int)liOptions, (string)cUsername, (string)cPassword);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Forwards ADO's stream position; a failed read yields 0.
        /// </summary>
        public virtual int Position
        {
            get
            {
                try
                {
                    return oStream.Position;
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
                    oStream.Position = value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }
        public virtual __Usual Read(__Usual nNumBytes)
        {
            __Usual vRet = __Usual._NIL;
            try
            {
                // A NIL count becomes -1, passed unchanged to ADO. A failure leaves the result
                // NIL.
                Default(ref nNumBytes, -1);
                vRet = AdoObject2Usual(oStream.Read((int)nNumBytes));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            return vRet;
        }

        public virtual string ReadText(__Usual liNumChars)
        {
            string cRet = "";
            try
            {
                // A NIL count becomes -1; a failure returns an empty string.
                Default(ref liNumChars, -1);
                cRet = oStream.ReadText((int)liNumChars);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
            return cRet;
        }

        public virtual void SaveToFile(string cFilename, __Usual liOptions)
        {
            try
            {
                // The options default to 1, cast unchanged to SaveOptionsEnum.
                Default(ref liOptions, 1);
                oStream.SaveToFile(cFilename, (SaveOptionsEnum)(int)liOptions);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Passes straight to ADO's SetEOS on the wrapped stream.
        /// </summary>
        public virtual void SetEos()
        {
            try
            {
                oStream.SetEOS();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Read-only size from ADO; a failed read yields 0.
        /// </summary>
        public virtual int Size
        {
            get
            {
                try
                {
                    return oStream.Size;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        /// <summary>
        /// Passes straight to ADO's SkipLine on the wrapped stream.
        /// </summary>
        public virtual void SkipLine()
        {
            try
            {
                oStream.SkipLine();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual int State
        {
            get
            {
                try
                {
                    return (int)oStream.State;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
                return 0;
            }
        }

        /// <summary>
        /// Stream type as an int cast to and from StreamTypeEnum; a failed read yields 0.
        /// </summary>
        public virtual int Type
        {
            get
            {
                try
                {
                    return (int)oStream.Type;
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
                    oStream.Type = (StreamTypeEnum)value;
                }
                catch (Exception e)
                {
                    HandleException(e);
                }
            }
        }

        public virtual void Write(__Usual uData)
        {
            try
            {
                // Data is converted with the flag false, as in Open, before ADO's Write.
                oStream.Write(AdoUsual2Object(uData, false));
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public virtual void WriteText(string cData, __Usual liOptions)
        {
            try
            {
                // The options default to 0, cast unchanged to StreamWriteEnum.
                Default(ref liOptions, 0);
                oStream.WriteText(cData, (StreamWriteEnum)(int)liOptions);
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }
    }
}
