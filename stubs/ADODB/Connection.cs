// Stand-in for the ADO COM interop (Xs2Ado.Ado.ConnectionClass): an ADO connection handing on to MariaDB through MySqlConnector.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using MySqlConnector;

namespace Xs2Ado.Ado
{
    /// <summary>One buffered result set: column descriptions and rows.</summary>
    internal sealed class ColumnInfo
    {
        internal string Name;
        internal DataTypeEnum Type;
        internal int Size;
        internal byte Precision, Scale;
        internal bool Nullable = true, IsKey, AutoIncrement, IsBit;
        internal string BaseTable, BaseSchema, BaseColumn;
        internal Type ClrType = typeof(object);
    }

    internal sealed class ResultData
    {
        internal List<ColumnInfo> Columns = new List<ColumnInfo>();
        internal List<object[]> Rows = new List<object[]>();
        internal int RecordsAffected = -1;
    }

    public class ConnectionClass : Connection
    {
        private MySqlConnection conn;
        private string connectionString = "";
        private readonly ErrorsClass errors = new ErrorsClass();
        /// <summary>
        /// These provider properties hold fixed SQL Server and SQLOLEDB values whatever server the
        /// connection reaches, whereas ADO fills them from the provider actually in use.
        /// </summary>
        private readonly PropertiesClass props = new PropertiesClass(("Provider Name", "SQLOLEDB.DLL"), ("DBMS Name", "Microsoft SQL Server"));
        private int tranLevel;

        public ConnectionClass() { }
        internal ConnectionClass(string cs) { ConnectionString = cs; }

        public Properties Properties => props;
        public string ConnectionString
        {
            get => connectionString;
            set { if (State != 0) throw AdoUtil.Fail(AdoUtil.E_OPEN, "Operation is not allowed when the object is open."); connectionString = value ?? ""; }
        }
        public int CommandTimeout { get; set; } = 30;
        public int ConnectionTimeout { get; set; } = 15;
        /// <summary>
        /// This is always 2.8 here, whereas ADO reports the version of the installed ADO library.
        /// </summary>
        public string Version => "2.8";
        public Errors Errors => errors;
        /// <summary>
        /// This and the next four properties only store their value, so setting them changes
        /// nothing in this connection; ADO applies IsolationLevel and Attributes to transactions
        /// and uses CursorLocation, Mode and Provider when it opens.
        /// </summary>
        public IsolationLevelEnum IsolationLevel { get; set; } = IsolationLevelEnum.adXactReadCommitted;
        public int Attributes { get; set; }
        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;
        public ConnectModeEnum Mode { get; set; } = ConnectModeEnum.adModeUnknown;
        public string Provider { get; set; } = "SQLOLEDB.1";
        public int State => conn != null && conn.State == ConnectionState.Open ? 1 : 0;

        public string DefaultDatabase
        {
            get => conn?.Database ?? "";
            set { if (State == 1) Guard(() => conn.ChangeDatabase(value)); }
        }

        /// <summary>
        /// Reads an ADO/SQL Server connection string (Provider=…;Data Source=host[,port][\instance];Initial Catalog=…;User ID=…;Password=…,
        /// Server=…;Integrated Security=SSPI, Trusted_Connection=yes, (localdb)) into MySqlConnector settings. A trusted login or a
        /// local/instance name uses the settings MARIADB_HOST, MARIADB_PORT, MARIADB_USER, MARIADB_PASSWORD (defaults: the login start.sh creates).
        /// </summary>
        internal static MySqlConnectionStringBuilder Map(string cs, string user, string password, int timeout)
        {
            var env = new Func<string, string, string>((k, d) => { var v = Environment.GetEnvironmentVariable(k); return string.IsNullOrEmpty(v) ? d : v; });
            var b = new MySqlConnectionStringBuilder();
            string host = null, port = null, db = null, uid = null, pwd = null; bool trusted = false;
            foreach (var part in (cs ?? "").Split(';'))
            {
                int eq = part.IndexOf('='); if (eq < 0) continue;
                string k = part.Substring(0, eq).Trim().ToLowerInvariant().Replace(" ", "");
                string v = part.Substring(eq + 1).Trim().Trim('"', '\'');
                switch (k)
                {
                    case "datasource": case "server": case "address": case "addr": case "networkaddress": case "host": host = v; break;
                    case "port": port = v; break;
                    case "initialcatalog": case "database": db = v; break;
                    case "userid": case "uid": case "user": case "username": uid = v; break;
                    case "password": case "pwd": pwd = v; break;
                    case "trusted_connection": case "integratedsecurity": trusted = v.Equals("yes", StringComparison.OrdinalIgnoreCase) || v.Equals("true", StringComparison.OrdinalIgnoreCase) || v.Equals("sspi", StringComparison.OrdinalIgnoreCase); break;
                    case "connecttimeout": case "connectiontimeout": if (int.TryParse(v, out var t)) timeout = t; break;
                }
            }
            if (host != null)
            {
                if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase)) host = host.Substring(4);
                int bs = host.IndexOf('\\'); if (bs >= 0) host = host.Substring(0, bs);        // named instance: the port comes from the settings
                int comma = host.IndexOf(','); if (comma >= 0) { port = host.Substring(comma + 1).Trim(); host = host.Substring(0, comma).Trim(); }
                if (host == "." || host == "" || host.Equals("(local)", StringComparison.OrdinalIgnoreCase) || host.StartsWith("(localdb)", StringComparison.OrdinalIgnoreCase)
                    || host.Equals("localhost", StringComparison.OrdinalIgnoreCase) || host.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                    host = null;
            }
            if (!string.IsNullOrEmpty(user)) uid = user;
            if (!string.IsNullOrEmpty(password)) pwd = password;
            if (trusted || string.IsNullOrEmpty(uid)) { uid = env("MARIADB_USER", "netopac"); pwd = env("MARIADB_PASSWORD", "netopac"); }
            b.Server = host ?? env("MARIADB_HOST", "127.0.0.1");
            b.Port = uint.TryParse(port, out var pn) ? pn : uint.Parse(env("MARIADB_PORT", "13306"));
            b.UserID = uid;
            b.Password = pwd ?? "";
            if (!string.IsNullOrEmpty(db)) b.Database = db;
            b.ConnectionTimeout = (uint)Math.Max(1, timeout);
            b.AllowUserVariables = true;
            b.ConvertZeroDateTime = true;
            b.SslMode = MySqlSslMode.None;
            b.CharacterSet = "utf8mb4";
            b.Pooling = true;
            return b;
        }

        /// <summary>
        /// Options is ignored, so no asynchronous open happens as with ADO's adAsyncConnect.
        /// </summary>
        public void Open(string ConnectionString = "", string UserID = "", string Password = "", int Options = -1)
        {
            if (State == 1) throw AdoUtil.Fail(AdoUtil.E_OPEN, "Operation is not allowed when the object is open.");
            if (!string.IsNullOrEmpty(ConnectionString)) connectionString = ConnectionString;
            var b = Map(connectionString, UserID, Password, ConnectionTimeout);
            Guard(() =>
            {
                conn = new MySqlConnection(b.ConnectionString);
                conn.Open();
                using (var c = conn.CreateCommand())
                {
                    c.CommandText = "SET SESSION sql_mode='MSSQL,NO_ENGINE_SUBSTITUTION,NO_BACKSLASH_ESCAPES'";
                    c.ExecuteNonQuery();
                }
            });
            props.Set("Current Catalog", conn.Database);
            props.Set("Data Source", b.Server);
            props.Set("DBMS Version", conn.ServerVersion);
        }

        public void Close()
        {
            if (conn == null) throw AdoUtil.Fail(AdoUtil.E_CLOSED, "Operation is not allowed when the object is closed.");
            conn.Dispose(); conn = null; tranLevel = 0;
        }

        /// <summary>
        /// This does nothing, whereas ADO's Cancel stops a pending asynchronous Execute or Open.
        /// </summary>
        public void Cancel() { }

        public int BeginTrans()
        {
            Exec("START TRANSACTION", null, out _);
            return ++tranLevel;
        }

        public void CommitTrans()
        {
            if (tranLevel == 0) throw AdoUtil.Fail(unchecked((int)0x8004D00E), "No transaction is active.");
            Exec("COMMIT", null, out _); tranLevel--;
        }

        public void RollbackTrans()
        {
            if (tranLevel == 0) throw AdoUtil.Fail(unchecked((int)0x8004D00E), "No transaction is active.");
            Exec("ROLLBACK", null, out _); tranLevel--;
        }

        public Recordset Execute(string CommandText, out object RecordsAffected, int Options = -1)
        {
            var rs = new RecordsetClass();
            rs.OpenOn(this, CommandText, Options == -1 ? (int)CommandTypeEnum.adCmdText : Options, null, null, out int n);
            RecordsAffected = n;
            return rs;
        }

        /// <summary>
        /// SchemaID is ignored, so adSchemaProviderSpecific is refused like any schema without a
        /// case. Each rowset carries only part of the columns ADO defines for it, with the schema
        /// name fixed to dbo, and the foreign key catalog restrictions are not applied.
        /// </summary>
        public Recordset OpenSchema(SchemaEnum Schema, object Restrictions, object SchemaID)
        {
            var r = AdoUtil.List(Restrictions).Select(x => AdoUtil.IsMissing(x) ? null : AdoUtil.Str(x)).ToList();
            string R(int i) => i < r.Count && !string.IsNullOrEmpty(r[i]) ? r[i] : null;
            var where = new List<string>(); var prms = new List<MySqlParameter>();
            void Add(string col, string v) { if (v != null) { where.Add(col + " = @r" + prms.Count); prms.Add(new MySqlParameter("@r" + prms.Count, v)); } }
            string sql;
            switch (Schema)
            {
                case SchemaEnum.adSchemaCatalogs:
                    sql = "SELECT SCHEMA_NAME AS CATALOG_NAME, CAST(NULL AS CHAR) AS DESCRIPTION FROM information_schema.SCHEMATA"; Add("SCHEMA_NAME", R(0)); break;
                case SchemaEnum.adSchemaTables:
                    sql = "SELECT TABLE_SCHEMA AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, CASE TABLE_TYPE WHEN 'BASE TABLE' THEN 'TABLE' WHEN 'SYSTEM VIEW' THEN 'SYSTEM TABLE' ELSE TABLE_TYPE END AS TABLE_TYPE, CREATE_TIME AS DATE_CREATED, UPDATE_TIME AS DATE_MODIFIED FROM information_schema.TABLES";
                    Add("TABLE_SCHEMA", R(0) ?? conn?.Database); Add("TABLE_NAME", R(2));
                    if (R(3) != null) { where.Add("(CASE TABLE_TYPE WHEN 'BASE TABLE' THEN 'TABLE' ELSE TABLE_TYPE END) = @t"); prms.Add(new MySqlParameter("@t", R(3))); }
                    break;
                case SchemaEnum.adSchemaViews:
                    sql = "SELECT TABLE_SCHEMA AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, VIEW_DEFINITION FROM information_schema.VIEWS";
                    Add("TABLE_SCHEMA", R(0) ?? conn?.Database); Add("TABLE_NAME", R(2)); break;
                case SchemaEnum.adSchemaColumns:
                    sql = "SELECT TABLE_SCHEMA AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, COLUMN_DEFAULT, IS_NULLABLE = 'YES' AS IS_NULLABLE, "
                        + Catalogs.AdoTypeSql("DATA_TYPE", "COLUMN_TYPE") + " AS DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE FROM information_schema.COLUMNS";
                    Add("TABLE_SCHEMA", R(0) ?? conn?.Database); Add("TABLE_NAME", R(2)); Add("COLUMN_NAME", R(3)); break;
                case SchemaEnum.adSchemaPrimaryKeys:
                    sql = "SELECT TABLE_SCHEMA AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION AS ORDINAL, CONSTRAINT_NAME AS PK_NAME FROM information_schema.KEY_COLUMN_USAGE";
                    where.Add("CONSTRAINT_NAME = 'PRIMARY'"); Add("TABLE_SCHEMA", R(0) ?? conn?.Database); Add("TABLE_NAME", R(2)); break;
                case SchemaEnum.adSchemaIndexes:
                    sql = "SELECT TABLE_SCHEMA AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, INDEX_NAME, INDEX_NAME = 'PRIMARY' AS PRIMARY_KEY, NON_UNIQUE = 0 AS `UNIQUE`, COLUMN_NAME, SEQ_IN_INDEX AS ORDINAL_POSITION FROM information_schema.STATISTICS";
                    Add("TABLE_SCHEMA", R(0) ?? conn?.Database); Add("INDEX_NAME", R(2)); Add("TABLE_NAME", R(4)); break;
                case SchemaEnum.adSchemaProcedures:
                    sql = "SELECT ROUTINE_SCHEMA AS PROCEDURE_CATALOG, 'dbo' AS PROCEDURE_SCHEMA, ROUTINE_NAME AS PROCEDURE_NAME, ROUTINE_DEFINITION AS PROCEDURE_DEFINITION, CREATED AS DATE_CREATED, LAST_ALTERED AS DATE_MODIFIED FROM information_schema.ROUTINES";
                    Add("ROUTINE_SCHEMA", R(0) ?? conn?.Database); Add("ROUTINE_NAME", R(2)); break;
                case SchemaEnum.adSchemaForeignKeys:
                    sql = "SELECT k.REFERENCED_TABLE_NAME AS PK_TABLE_NAME, k.REFERENCED_COLUMN_NAME AS PK_COLUMN_NAME, k.TABLE_NAME AS FK_TABLE_NAME, k.COLUMN_NAME AS FK_COLUMN_NAME, k.CONSTRAINT_NAME AS FK_NAME FROM information_schema.KEY_COLUMN_USAGE k";
                    where.Add("k.REFERENCED_TABLE_NAME IS NOT NULL"); Add("k.TABLE_SCHEMA", conn?.Database); Add("k.REFERENCED_TABLE_NAME", R(2)); Add("k.TABLE_NAME", R(5)); break;
                default:
                    throw AdoUtil.Fail(unchecked((int)0x800A0CB3), "Object or provider is not capable of performing requested operation.");
            }
            if (where.Count > 0) sql += " WHERE " + string.Join(" AND ", where);
            var rs = new RecordsetClass();
            rs.OpenRaw(this, sql, prms);
            return rs;
        }

        // ---- used by recordsets, commands and the catalog ----

        internal MySqlConnection Native
        {
            get
            {
                if (State != 1) throw AdoUtil.Fail(AdoUtil.E_CLOSED, "Operation is not allowed when the object is closed.");
                return conn;
            }
        }

        internal void Guard(Action a)
        {
            try { a(); }
            catch (MySqlException e) { throw Record(e); }
            catch (InvalidOperationException e) { throw Record(e); }
        }

        internal Exception Record(Exception e)
        {
            var me = e as MySqlException;
            errors.Clear();
            errors.Items.Add(new ErrorClass
            {
                Number = AdoUtil.E_FAIL_SQL,
                Description = e.Message,
                NativeError = me?.Number ?? 0,
                SQLState = me?.SqlState ?? "42000",
            });
            return AdoUtil.Fail(AdoUtil.E_FAIL_SQL, e.Message);
        }

        /// <summary>Runs SQL (raw: no T-SQL rewrite) and buffers every result set.</summary>
        internal List<ResultData> Run(string sql, IEnumerable<MySqlParameter> prms, int maxRows, out int affected)
        {
            var list = new List<ResultData>();
            int aff = -1;
            Guard(() =>
            {
                using (var cmd = Native.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.CommandTimeout = CommandTimeout;
                    if (prms != null) foreach (var p in prms) cmd.Parameters.Add(p);
                    using (var rd = cmd.ExecuteReader())
                    {
                        do
                        {
                            // Result sets without columns are dropped. ADO yields a closed
                            // Recordset for each statement that returns no rows, but here such
                            // statements leave no entry in the list.
                            if (rd.FieldCount == 0) continue;
                            var res = new ResultData();
                            var schema = rd.GetColumnSchema();
                            for (int i = 0; i < rd.FieldCount; i++) res.Columns.Add(Describe(schema[i], rd, i));
                            while (rd.Read())
                            {
                                if (maxRows > 0 && res.Rows.Count >= maxRows) continue;
                                var row = new object[rd.FieldCount];
                                for (int i = 0; i < row.Length; i++)
                                {
                                    object v;
                                    try { v = rd.GetValue(i); } catch (InvalidCastException) { v = DBNull.Value; }
                                    if (res.Columns[i].IsBit && v is ulong u) v = u != 0;
                                    row[i] = v;
                                }
                                res.Rows.Add(row);
                            }
                            list.Add(res);
                        } while (rd.NextResult());
                        aff = rd.RecordsAffected;
                    }
                    foreach (var p in cmd.Parameters.Cast<MySqlParameter>().ToList()) cmd.Parameters.Remove(p);
                }
            });
            affected = aff;
            return list;
        }

        internal int Exec(string sql, IEnumerable<MySqlParameter> prms, out int affected)
        {
            Run(sql, prms, 0, out affected);
            return affected;
        }

        private static ColumnInfo Describe(DbColumn c, MySqlDataReader rd, int i)
        {
            var mc = c as MySqlDbColumn;
            var ci = new ColumnInfo
            {
                Name = c.ColumnName,
                Size = c.ColumnSize ?? 0,
                Precision = (byte)Math.Min(255, c.NumericPrecision ?? 0),
                Scale = (byte)Math.Min(255, c.NumericScale ?? 0),
                Nullable = c.AllowDBNull ?? true,
                IsKey = c.IsKey ?? false,
                AutoIncrement = c.IsAutoIncrement ?? false,
                BaseTable = c.BaseTableName,
                BaseSchema = c.BaseSchemaName ?? c.BaseCatalogName,
                BaseColumn = string.IsNullOrEmpty(c.BaseColumnName) ? c.ColumnName : c.BaseColumnName,
                ClrType = c.DataType ?? typeof(object),
            };
            var pt = mc?.ProviderType ?? MySqlDbType.VarString;
            switch (pt)
            {
                case MySqlDbType.Bool: ci.Type = DataTypeEnum.adBoolean; break;
                case MySqlDbType.Bit: ci.IsBit = ci.Size <= 1; ci.Type = ci.IsBit ? DataTypeEnum.adBoolean : DataTypeEnum.adBinary; if (ci.IsBit) ci.ClrType = typeof(bool); break;
                case MySqlDbType.Byte: ci.Type = DataTypeEnum.adTinyInt; break;
                case MySqlDbType.UByte: ci.Type = DataTypeEnum.adUnsignedTinyInt; break;
                case MySqlDbType.Int16: ci.Type = DataTypeEnum.adSmallInt; break;
                case MySqlDbType.UInt16: ci.Type = DataTypeEnum.adUnsignedSmallInt; break;
                case MySqlDbType.Int24: case MySqlDbType.Int32: case MySqlDbType.Year: ci.Type = DataTypeEnum.adInteger; break;
                case MySqlDbType.UInt24: case MySqlDbType.UInt32: ci.Type = DataTypeEnum.adUnsignedInt; break;
                case MySqlDbType.Int64: ci.Type = DataTypeEnum.adBigInt; break;
                case MySqlDbType.UInt64: ci.Type = DataTypeEnum.adUnsignedBigInt; break;
                case MySqlDbType.Float: ci.Type = DataTypeEnum.adSingle; break;
                case MySqlDbType.Double: ci.Type = DataTypeEnum.adDouble; break;
                case MySqlDbType.Decimal: case MySqlDbType.NewDecimal: ci.Type = DataTypeEnum.adNumeric; break;
                case MySqlDbType.Date: case MySqlDbType.Newdate: ci.Type = DataTypeEnum.adDBDate; break;
                case MySqlDbType.DateTime: case MySqlDbType.Timestamp: ci.Type = DataTypeEnum.adDBTimeStamp; break;
                case MySqlDbType.Time: ci.Type = DataTypeEnum.adDBTime; break;
                case MySqlDbType.Guid: ci.Type = DataTypeEnum.adGUID; break;
                case MySqlDbType.String: ci.Type = DataTypeEnum.adWChar; break;
                case MySqlDbType.TinyText: case MySqlDbType.Text: case MySqlDbType.MediumText: case MySqlDbType.LongText: case MySqlDbType.JSON:
                    ci.Type = DataTypeEnum.adLongVarWChar; break;
                case MySqlDbType.Binary: ci.Type = DataTypeEnum.adBinary; break;
                case MySqlDbType.VarBinary: ci.Type = DataTypeEnum.adVarBinary; break;
                case MySqlDbType.TinyBlob: case MySqlDbType.Blob: case MySqlDbType.MediumBlob: case MySqlDbType.LongBlob: ci.Type = DataTypeEnum.adLongVarBinary; break;
                default: ci.Type = DataTypeEnum.adVarWChar; break;
            }
            return ci;
        }
    }
}
