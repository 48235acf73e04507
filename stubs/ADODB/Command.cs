// Stand-in for the ADO COM interop (Xs2Ado.Ado.CommandClass, Parameters): commands with parameters, run on MariaDB.
using System;
using System.Collections.Generic;
using System.Linq;
using MySqlConnector;

namespace Xs2Ado.Ado
{
    public class ParameterClass : Parameter
    {
        private object value = DBNull.Value;
        private readonly PropertiesClass props = new PropertiesClass();
        public Properties Properties => props;
        public string Name { get; set; } = "";
        public object Value { get => value; set => this.value = AdoUtil.Plain(value) ?? DBNull.Value; }
        public DataTypeEnum Type { get; set; }
        public ParameterDirectionEnum Direction { get; set; } = ParameterDirectionEnum.adParamInput;
        public byte Precision { get; set; }
        public byte NumericScale { get; set; }
        public int Size { get; set; }
        public int Attributes { get; set; }
        public void AppendChunk(object Val)
        {
            var v = AdoUtil.Plain(Val);
            if (v is byte[] b) value = value is byte[] a ? a.Concat(b).ToArray() : b;
            else value = (AdoUtil.IsMissing(value) ? "" : AdoUtil.Str(value)) + AdoUtil.Str(v);
        }
    }

    public class ParametersClass : AdoList<Parameter>, Parameters
    {
        internal ParametersClass() : base(p => p.Name) { }
        public Parameter this[object Index] => Get(Index);
        public void Append(object Object)
        {
            if (!(AdoUtil.Plain(Object) is Parameter p)) throw AdoUtil.Fail(AdoUtil.E_ARG, "Arguments are of the wrong type, are out of acceptable range, or are in conflict with one another.");
            Items.Add(p);
        }
        public void Delete(object Index) => Items.RemoveAt(IndexOf(Index));
    }

    public class CommandClass : Command
    {
        private object activeConnection;
        private readonly ParametersClass parameters = new ParametersClass();
        private readonly PropertiesClass props = new PropertiesClass();

        public Properties Properties => props;
        public object ActiveConnection
        {
            get => activeConnection as ConnectionClass;
            set
            {
                var v = AdoUtil.Plain(value);
                if (v is string cs && cs.Length > 0) { var c = new ConnectionClass(cs); c.Open(); v = c; }
                activeConnection = v;
            }
        }
        public string CommandText { get; set; } = "";
        public int CommandTimeout { get; set; } = 30;
        public bool Prepared { get; set; }
        public Parameters Parameters => parameters;
        public CommandTypeEnum CommandType { get; set; } = CommandTypeEnum.adCmdUnknown;
        public string Name { get; set; } = "";
        /// <summary>
        /// State is fixed at 0 (adStateClosed) in this stub, whereas ADO reports adStateExecuting
        /// while an asynchronous Execute is still running.
        /// </summary>
        public int State => 0;
        /// <summary>
        /// Cancel has an empty body in this stub, whereas in ADO it stops a pending asynchronous
        /// Execute.
        /// </summary>
        public void Cancel() { }
        public object CommandStream { get; set; }
        public string Dialect { get; set; } = "{C8B521FB-5CF3-11CE-ADE5-00AA0044773D}";
        public bool NamedParameters { get; set; }

        public Parameter CreateParameter(string Name = "", DataTypeEnum Type = DataTypeEnum.adEmpty, ParameterDirectionEnum Direction = ParameterDirectionEnum.adParamInput, int Size = 0, object Value = null)
        {
            var p = new ParameterClass { Name = Name ?? "", Type = Type, Direction = Direction, Size = Size };
            if (!AdoUtil.IsMissing(AdoUtil.Plain(Value))) p.Value = Value;
            return p;
        }

        public Recordset Execute(out object RecordsAffected, ref object Parameters, int Options = -1)
        {
            var rs = new RecordsetClass();
            var values = AdoUtil.List(Parameters);
            for (int i = 0; i < values.Count && i < parameters.Count; i++) parameters.Items[i].Value = values[i];
            int n = Run(rs, Options, values.Count > parameters.Count ? values : null);
            RecordsAffected = n;
            return rs;
        }

        internal void OpenInto(RecordsetClass rs, int options) => Run(rs, options, null);

        private int Run(RecordsetClass rs, int options, List<object> extra)
        {
            var conn = activeConnection as ConnectionClass;
            if (conn == null) throw AdoUtil.Fail(unchecked((int)0x800A0E7D), "The connection cannot be used to perform this operation. It is either closed or invalid in this context.");
            string text = CommandText;
            if (CommandStream is StreamClass st) { st.Position = 0; text = st.ReadText(-1); }
            var prms = new List<MySqlParameter>();
            bool positional = Positional(text);
            var list = parameters.Items.Cast<_Parameter>().Select(p => (p.Name, p.Value)).ToList();
            if (extra != null) list = extra.Select(v => ("", v)).ToList();
            foreach (var (name, value) in list)
            {
                var mp = new MySqlParameter { Value = value is null ? DBNull.Value : value };
                if (!positional && !string.IsNullOrEmpty(name)) mp.ParameterName = name.StartsWith("@") ? name : "@" + name;
                prms.Add(mp);
            }
            int type = options >= 0 && (options & 0x30F) != 0 ? options : (int)CommandType;
            rs.OpenOn(conn, text, type, prms, this, out int n);
            return n;
        }

        /// <summary>True when the text holds ? placeholders outside string literals.</summary>
        private static bool Positional(string s)
        {
            bool inStr = false;
            foreach (char c in s ?? "")
            {
                if (c == '\'') inStr = !inStr;
                else if (c == '?' && !inStr) return true;
            }
            return false;
        }
    }
}
