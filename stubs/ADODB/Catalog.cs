// Stand-in for the ADOX COM interop (Xs2Ado.AdoX): catalog, tables, columns, keys, indexes, views, procedures, users, groups over MariaDB's information schema and DDL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MySqlConnector;
using Xs2Ado.Ado;
using AdoType = Xs2Ado.Ado.DataTypeEnum;

namespace Xs2Ado.Ado
{
    /// <summary>Type mapping between ADO's DataTypeEnum, .NET and MariaDB column types.</summary>
    internal static class Catalogs
    {
        internal static Type ClrOf(AdoType t)
        {
            switch (t)
            {
                case AdoType.adBoolean: return typeof(bool);
                case AdoType.adTinyInt: return typeof(sbyte);
                case AdoType.adUnsignedTinyInt: return typeof(byte);
                case AdoType.adSmallInt: return typeof(short);
                case AdoType.adInteger: return typeof(int);
                case AdoType.adBigInt: return typeof(long);
                case AdoType.adSingle: return typeof(float);
                case AdoType.adDouble: return typeof(double);
                case AdoType.adCurrency: case AdoType.adNumeric: case AdoType.adDecimal: case AdoType.adVarNumeric: return typeof(decimal);
                case AdoType.adDate: case AdoType.adDBDate: case AdoType.adDBTimeStamp: return typeof(DateTime);
                case AdoType.adDBTime: return typeof(TimeSpan);
                case AdoType.adGUID: return typeof(Guid);
                case AdoType.adBinary: case AdoType.adVarBinary: case AdoType.adLongVarBinary: return typeof(byte[]);
                default: return typeof(string);
            }
        }

        internal static string Ddl(AdoType t, int size, int precision, int scale)
        {
            switch (t)
            {
                case AdoType.adBoolean: return "TINYINT(1)";
                case AdoType.adTinyInt: return "TINYINT";
                case AdoType.adUnsignedTinyInt: return "TINYINT UNSIGNED";
                case AdoType.adSmallInt: return "SMALLINT";
                case AdoType.adInteger: return "INT";
                case AdoType.adBigInt: return "BIGINT";
                case AdoType.adSingle: return "FLOAT";
                case AdoType.adDouble: return "DOUBLE";
                case AdoType.adCurrency: return "DECIMAL(19,4)";
                case AdoType.adNumeric: case AdoType.adDecimal: case AdoType.adVarNumeric: return "DECIMAL(" + (precision > 0 ? precision : 18) + "," + scale + ")";
                case AdoType.adDate: case AdoType.adDBTimeStamp: return "DATETIME";
                case AdoType.adDBDate: return "DATE";
                case AdoType.adDBTime: return "TIME";
                case AdoType.adGUID: return "CHAR(36)";
                case AdoType.adChar: case AdoType.adWChar: return "CHAR(" + (size > 0 ? size : 1) + ")";
                case AdoType.adLongVarChar: case AdoType.adLongVarWChar: return "LONGTEXT";
                case AdoType.adBinary: return "BINARY(" + (size > 0 ? size : 1) + ")";
                case AdoType.adVarBinary: return size > 0 && size <= 8000 ? "VARBINARY(" + size + ")" : "LONGBLOB";
                case AdoType.adLongVarBinary: return "LONGBLOB";
                default: return size > 0 && size <= 16000 ? "VARCHAR(" + size + ")" : size > 0 ? "LONGTEXT" : "VARCHAR(255)";
            }
        }

        /// <summary>SQL expression giving the ADO type number of an information_schema column.</summary>
        internal static string AdoTypeSql(string dataType, string columnType) =>
            "CASE " + dataType + " WHEN 'tinyint' THEN IF(" + columnType + " = 'tinyint(1)', 11, IF(" + columnType + " LIKE '%unsigned', 17, 16)) WHEN 'smallint' THEN 2 WHEN 'mediumint' THEN 3 WHEN 'int' THEN IF(" + columnType + " LIKE '%unsigned', 19, 3) "
            + "WHEN 'bigint' THEN 20 WHEN 'float' THEN 4 WHEN 'double' THEN 5 WHEN 'decimal' THEN 131 WHEN 'date' THEN 133 WHEN 'datetime' THEN 135 WHEN 'timestamp' THEN 135 "
            + "WHEN 'time' THEN 134 WHEN 'char' THEN 130 WHEN 'varchar' THEN 202 WHEN 'binary' THEN 128 WHEN 'varbinary' THEN 204 WHEN 'bit' THEN 11 "
            + "WHEN 'tinytext' THEN 203 WHEN 'text' THEN 203 WHEN 'mediumtext' THEN 203 WHEN 'longtext' THEN 203 WHEN 'tinyblob' THEN 205 WHEN 'blob' THEN 205 WHEN 'mediumblob' THEN 205 WHEN 'longblob' THEN 205 ELSE 202 END";

        internal static string Q(string n) => "`" + (n ?? "").Replace("`", "``") + "`";

        internal static List<object[]> Rows(ConnectionClass c, string sql, params (string, object)[] p)
        {
            var res = c.Run(sql, p.Select(x => new MySqlParameter(x.Item1, x.Item2 ?? DBNull.Value)), 0, out _);
            return res.Count > 0 ? res[0].Rows : new List<object[]>();
        }

        internal static void Exec(ConnectionClass c, string sql) => c.Exec(sql, null, out _);
    }
}

namespace Xs2Ado.AdoX
{
    public enum DataTypeEnum
    {
        adEmpty = 0, adSmallInt = 2, adInteger = 3, adSingle = 4, adDouble = 5, adCurrency = 6, adDate = 7, adBSTR = 8,
        adIDispatch = 9, adError = 10, adBoolean = 11, adVariant = 12, adIUnknown = 13, adDecimal = 14, adTinyInt = 16,
        adUnsignedTinyInt = 17, adUnsignedSmallInt = 18, adUnsignedInt = 19, adBigInt = 20, adUnsignedBigInt = 21,
        adFileTime = 64, adGUID = 72, adBinary = 128, adChar = 129, adWChar = 130, adNumeric = 131, adUserDefined = 132,
        adDBDate = 133, adDBTime = 134, adDBTimeStamp = 135, adChapter = 136, adPropVariant = 138, adVarNumeric = 139,
        adVarChar = 200, adLongVarChar = 201, adVarWChar = 202, adLongVarWChar = 203, adVarBinary = 204, adLongVarBinary = 205
    }
    public enum ColumnAttributesEnum { adColFixed = 1, adColNullable = 2 }
    public enum SortOrderEnum { adSortAscending = 1, adSortDescending = 2 }
    public enum KeyTypeEnum { adKeyPrimary = 1, adKeyForeign = 2, adKeyUnique = 3 }
    public enum RuleEnum { adRINone = 0, adRICascade = 1, adRISetNull = 2, adRISetDefault = 3 }
    public enum AllowNullsEnum { adIndexNullsAllow = 0, adIndexNullsDisallow = 1, adIndexNullsIgnore = 2, adIndexNullsIgnoreAny = 4 }
    public enum ObjectTypeEnum { adPermObjProviderSpecific = -1, adPermObjTable = 1, adPermObjColumn = 2, adPermObjDatabase = 3, adPermObjProcedure = 4, adPermObjView = 5 }
    public enum ActionEnum { adAccessGrant = 1, adAccessSet = 2, adAccessDeny = 3, adAccessRevoke = 4 }
    public enum InheritTypeEnum { adInheritNone = 0, adInheritObjects = 1, adInheritContainers = 2, adInheritBoth = 3, adInheritNoPropogate = 4 }
    public enum RightsEnum
    {
        adRightNone = 0, adRightDrop = 0x100, adRightExclusive = 0x200, adRightReadDesign = 0x400, adRightWriteDesign = 0x800,
        adRightWithGrant = 0x1000, adRightReference = 0x2000, adRightCreate = 0x4000, adRightInsert = 0x8000, adRightDelete = 0x10000,
        adRightReadPermissions = 0x20000, adRightWritePermissions = 0x40000, adRightWriteOwner = 0x80000, adRightMaximumAllowed = 0x2000000,
        adRightFull = 0x10000000, adRightExecute = 0x20000000, adRightUpdate = 0x40000000, adRightRead = unchecked((int)0x80000000)
    }

    public interface _Collection : Xs2Ado.Ado._Collection { }

    // ---------- interfaces ----------

    public interface _Catalog
    {
        Tables Tables { get; }
        object ActiveConnection { get; set; }
        Procedures Procedures { get; }
        Views Views { get; }
        Groups Groups { get; }
        Users Users { get; }
        object Create(string ConnectString);
        string GetObjectOwner(string ObjectName, ObjectTypeEnum ObjectType, object ObjectTypeId = null);
        void SetObjectOwner(string ObjectName, ObjectTypeEnum ObjectType, string UserName, object ObjectTypeId = null);
    }
    public interface Catalog : _Catalog { }

    public interface _Table
    {
        Columns Columns { get; }
        string Name { get; set; }
        string Type { get; }
        Indexes Indexes { get; }
        Keys Keys { get; }
        Properties Properties { get; }
        object DateCreated { get; }
        object DateModified { get; }
        Catalog ParentCatalog { get; set; }
    }
    public interface Table : _Table { }

    public interface _Column
    {
        string Name { get; set; }
        ColumnAttributesEnum Attributes { get; set; }
        int DefinedSize { get; set; }
        byte NumericScale { get; set; }
        int Precision { get; set; }
        string RelatedColumn { get; set; }
        SortOrderEnum SortOrder { get; set; }
        DataTypeEnum Type { get; set; }
        Properties Properties { get; }
        Catalog ParentCatalog { get; set; }
    }
    public interface Column : _Column { }

    public interface _Index
    {
        string Name { get; set; }
        bool Clustered { get; set; }
        AllowNullsEnum IndexNulls { get; set; }
        bool PrimaryKey { get; set; }
        bool Unique { get; set; }
        Columns Columns { get; }
        Properties Properties { get; }
    }
    public interface Index : _Index { }

    public interface _Key
    {
        string Name { get; set; }
        RuleEnum DeleteRule { get; set; }
        KeyTypeEnum Type { get; set; }
        string RelatedTable { get; set; }
        RuleEnum UpdateRule { get; set; }
        Columns Columns { get; }
    }
    public interface Key : _Key { }

    public interface View
    {
        object Command { get; set; }
        string Name { get; }
        object DateCreated { get; }
        object DateModified { get; }
    }

    public interface Procedure
    {
        object Command { get; set; }
        string Name { get; }
        object DateCreated { get; }
        object DateModified { get; }
    }

    public interface _User
    {
        string Name { get; set; }
        RightsEnum GetPermissions(object Name, ObjectTypeEnum ObjectType, object ObjectTypeId = null);
        void SetPermissions(object Name, ObjectTypeEnum ObjectType, ActionEnum Action, RightsEnum Rights, InheritTypeEnum Inherit = InheritTypeEnum.adInheritNone, object ObjectTypeId = null);
        void ChangePassword(string OldPassword, string NewPassword);
        Groups Groups { get; }
        Properties Properties { get; }
        Catalog ParentCatalog { get; set; }
    }
    public interface User : _User { }

    public interface _Group
    {
        string Name { get; set; }
        RightsEnum GetPermissions(object Name, ObjectTypeEnum ObjectType, object ObjectTypeId = null);
        void SetPermissions(object Name, ObjectTypeEnum ObjectType, ActionEnum Action, RightsEnum Rights, InheritTypeEnum Inherit = InheritTypeEnum.adInheritNone, object ObjectTypeId = null);
        Users Users { get; }
        Properties Properties { get; }
        Catalog ParentCatalog { get; set; }
    }
    public interface Group : _Group { }

    public interface Tables : _Collection { Table this[object Item] { get; } void Append(object Item); void Delete(object Item); }
    public interface Columns : _Collection { Column this[object Item] { get; } void Append(object Item, DataTypeEnum Type = DataTypeEnum.adVarWChar, int DefinedSize = 0); void Delete(object Item); }
    public interface Indexes : _Collection { Index this[object Item] { get; } void Append(object Item, object Columns = null); void Delete(object Item); }
    public interface Keys : _Collection { Key this[object Item] { get; } void Append(object Item, KeyTypeEnum Type = KeyTypeEnum.adKeyPrimary, object Column = null, string RelatedTable = "", string RelatedColumn = ""); void Delete(object Item); }
    public interface Views : _Collection { View this[object Item] { get; } void Append(string Name, object Command); void Delete(object Item); }
    public interface Procedures : _Collection { Procedure this[object Item] { get; } void Append(string Name, object Command); void Delete(object Item); }
    public interface Users : _Collection { User this[object Item] { get; } void Append(object Item, string Password = ""); void Delete(object Item); }
    public interface Groups : _Collection { Group this[object Item] { get; } void Append(object Item); void Delete(object Item); }

    // ---------- collections ----------

    /// <summary>A catalog collection: loaded from the information schema on first use and on Refresh.</summary>
    public abstract class XList<T> : AdoList<T> where T : class
    {
        private bool loaded;
        internal XList(Func<T, string> name) : base(name) { }
        protected abstract void Load();
        internal void Ensure() { if (!loaded) { loaded = true; Items.Clear(); Load(); } }
        public override void Refresh() { loaded = false; Ensure(); }
        public override int Count { get { Ensure(); return Items.Count; } }
        public override IEnumerator GetEnumerator() { Ensure(); return Items.GetEnumerator(); }
        internal T At(object i) { Ensure(); return Get(i); }
    }

    // ---------- catalog ----------

    public class CatalogClass : Catalog
    {
        internal ConnectionClass Conn;
        private TablesClass tables; private ViewsClass views; private ProceduresClass procedures; private UsersClass users; private GroupsClass groups;

        internal ConnectionClass C => Conn ?? throw AdoUtil.Fail(unchecked((int)0x800A0E7D), "The connection cannot be used to perform this operation. It is either closed or invalid in this context.");
        internal string Db => C.Native.Database;

        public object ActiveConnection
        {
            get => Conn;
            set
            {
                var v = AdoUtil.Plain(value);
                if (v is string cs) { var c = new ConnectionClass(cs); c.Open(); v = c; }
                Conn = v as ConnectionClass;
                tables = null; views = null; procedures = null; users = null; groups = null;
            }
        }

        public Tables Tables => tables ?? (tables = new TablesClass(this));
        public Views Views => views ?? (views = new ViewsClass(this));
        public Procedures Procedures => procedures ?? (procedures = new ProceduresClass(this));
        public Users Users => users ?? (users = new UsersClass(this, null));
        public Groups Groups => groups ?? (groups = new GroupsClass(this, null));

        /// <summary>Creates the database named in the connection string (Initial Catalog) and connects to it.</summary>
        public object Create(string ConnectString)
        {
            var b = ConnectionClass.Map(ConnectString, null, null, 15);
            string db = b.Database;
            var bare = new ConnectionClass(ConnectString.Replace("Initial Catalog=" + db, "").Replace("Database=" + db, ""));
            bare.Open();
            Catalogs.Exec(bare, "CREATE DATABASE " + Catalogs.Q(db));
            bare.Close();
            ActiveConnection = ConnectString;
            return Conn;
        }

        /// <summary>
        /// Always returns "dbo", whatever the object and type, where ADOX asks the provider for the
        /// owner.
        /// </summary>
        public string GetObjectOwner(string ObjectName, ObjectTypeEnum ObjectType, object ObjectTypeId = null) => "dbo";
        /// <summary>
        /// Does nothing, so the owner never changes, while ADOX passes the new owner to the
        /// provider.
        /// </summary>
        public void SetObjectOwner(string ObjectName, ObjectTypeEnum ObjectType, string UserName, object ObjectTypeId = null) { }
    }

    public class TablesClass : XList<Table>, Tables
    {
        private readonly CatalogClass cat;
        internal TablesClass(CatalogClass cat) : base(t => t.Name) { this.cat = cat; }
        protected override void Load()
        {
            foreach (var r in Catalogs.Rows(cat.C, "SELECT TABLE_NAME, TABLE_TYPE, CREATE_TIME, UPDATE_TIME FROM information_schema.TABLES WHERE TABLE_SCHEMA = @s ORDER BY TABLE_NAME", ("@s", cat.Db)))
                Items.Add(new TableClass
                {
                    name = AdoUtil.Str(r[0]), cat = cat,
                    type = AdoUtil.Str(r[1]) == "BASE TABLE" ? "TABLE" : AdoUtil.Str(r[1]) == "VIEW" ? "VIEW" : "SYSTEM TABLE",
                    created = r[2], modified = r[3], attached = true,
                });
        }
        public Table this[object Item] => At(Item);

        /// <summary>Creates a table from its Name, Columns, Keys and Indexes (CREATE TABLE).</summary>
        public void Append(object Item)
        {
            var t = AdoUtil.Plain(Item) as TableClass ?? throw AdoUtil.Fail(AdoUtil.E_ARG, "Arguments are of the wrong type, are out of acceptable range, or are in conflict with one another.");
            t.cat = cat;
            var parts = t.columns.Items.Cast<ColumnClass>().Select(c => c.Definition()).ToList();
            foreach (KeyClass k in t.keys.Items) parts.Add(k.Definition());
            Catalogs.Exec(cat.C, "CREATE TABLE " + Catalogs.Q(t.Name) + " (" + string.Join(", ", parts) + ")");
            foreach (IndexClass i in t.indexes.Items) Catalogs.Exec(cat.C, i.CreateSql(t.Name));
            t.attached = true;
            Refresh();
        }

        public void Delete(object Item)
        {
            var t = (TableClass)At(Item);
            Catalogs.Exec(cat.C, (t.Type == "VIEW" ? "DROP VIEW " : "DROP TABLE ") + Catalogs.Q(t.Name));
            Refresh();
        }
    }

    public class TableClass : Table
    {
        internal string name = "", type = "TABLE";
        internal object created = DBNull.Value, modified = DBNull.Value;
        internal CatalogClass cat;
        internal bool attached;
        internal readonly ColumnsClass columns;
        internal readonly IndexesClass indexes;
        internal readonly KeysClass keys;
        private readonly PropertiesClass props = new PropertiesClass();

        public TableClass() { columns = new ColumnsClass(this, null); indexes = new IndexesClass(this); keys = new KeysClass(this); }

        public string Name
        {
            get => name;
            set
            {
                if (attached && cat != null && value != name) Catalogs.Exec(cat.C, "RENAME TABLE " + Catalogs.Q(name) + " TO " + Catalogs.Q(value));
                name = value;
            }
        }
        public string Type => type;
        public Columns Columns => columns;
        public Indexes Indexes => indexes;
        public Keys Keys => keys;
        public Properties Properties => props;
        public object DateCreated => created;
        public object DateModified => modified;
        public Catalog ParentCatalog { get => cat; set => cat = value as CatalogClass; }
    }

    public class ColumnClass : Column
    {
        private string name = "";
        internal TableClass table;
        internal CatalogClass cat;
        private readonly PropertiesClass props = new PropertiesClass(("Autoincrement", false), ("Default", null), ("Nullable", false), ("Description", ""));
        /// <summary>
        /// Setting Name only changes this object, even for a column of a table that already exists;
        /// ADOX renames such a column in the database.
        /// </summary>
        public string Name { get => name; set => name = value; }
        public ColumnAttributesEnum Attributes { get; set; }
        public int DefinedSize { get; set; }
        public byte NumericScale { get; set; }
        public int Precision { get; set; }
        public string RelatedColumn { get; set; } = "";
        public SortOrderEnum SortOrder { get; set; } = SortOrderEnum.adSortAscending;
        public DataTypeEnum Type { get; set; } = DataTypeEnum.adVarWChar;
        public Properties Properties => props;
        public Catalog ParentCatalog { get => cat ?? table?.cat; set => cat = value as CatalogClass; }

        internal string Definition()
        {
            string d = Catalogs.Q(Name) + " " + Catalogs.Ddl((AdoType)(int)Type, DefinedSize, Precision, NumericScale);
            bool nullable = (Attributes & ColumnAttributesEnum.adColNullable) != 0 || AdoUtil.ToBool(props.ValueOf("Nullable"));
            d += nullable ? " NULL" : " NOT NULL";
            if (AdoUtil.ToBool(props.ValueOf("Autoincrement"))) d += " AUTO_INCREMENT";
            var def = props.ValueOf("Default");
            if (!AdoUtil.IsMissing(def)) d += " DEFAULT " + (AdoUtil.IsNumber(def) ? AdoUtil.Str(def) : "'" + AdoUtil.Str(def).Replace("'", "''") + "'");
            // An Autoincrement column is also made the table's primary key here, which ADOX's
            // Autoincrement property does not do by itself.
            if (AdoUtil.ToBool(props.ValueOf("Autoincrement"))) d += " PRIMARY KEY";
            return d;
        }
    }

    /// <summary>Columns of a table, index or key; on an existing table Append/Delete alter it.</summary>
    public class ColumnsClass : XList<Column>, Columns
    {
        private readonly TableClass table; private readonly object owner;
        internal ColumnsClass(TableClass table, object owner) : base(c => c.Name) { this.table = table; this.owner = owner; }
        private bool Live => owner == null && table != null && table.attached && table.cat != null;
        protected override void Load()
        {
            if (!Live) { Items.AddRange(pendingItems); return; }
            foreach (var r in Catalogs.Rows(table.cat.C, "SELECT COLUMN_NAME, " + Catalogs.AdoTypeSql("DATA_TYPE", "COLUMN_TYPE") + ", CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, IS_NULLABLE, EXTRA, COLUMN_DEFAULT FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = @s AND TABLE_NAME = @t ORDER BY ORDINAL_POSITION",
                ("@s", table.cat.Db), ("@t", table.Name)))
            {
                var c = new ColumnClass
                {
                    Name = AdoUtil.Str(r[0]), table = table,
                    Type = (DataTypeEnum)Convert.ToInt32(r[1]),
                    DefinedSize = AdoUtil.IsMissing(r[2]) ? 0 : (int)Math.Min(int.MaxValue, Convert.ToInt64(r[2])),
                    Precision = AdoUtil.IsMissing(r[3]) ? 0 : Convert.ToInt32(r[3]),
                    NumericScale = AdoUtil.IsMissing(r[4]) ? (byte)0 : Convert.ToByte(r[4]),
                    Attributes = AdoUtil.Str(r[5]) == "YES" ? ColumnAttributesEnum.adColNullable : 0,
                };
                var p = (PropertiesClass)c.Properties;
                p.Set("Autoincrement", AdoUtil.Str(r[6]).Contains("auto_increment"));
                p.Set("Nullable", AdoUtil.Str(r[5]) == "YES");
                p.Set("Default", r[7]);
                Items.Add(c);
            }
        }
        internal readonly List<Column> pendingItems = new List<Column>();
        public Column this[object Item] => At(Item);

        public void Append(object Item, DataTypeEnum Type = DataTypeEnum.adVarWChar, int DefinedSize = 0)
        {
            var v = AdoUtil.Plain(Item);
            var c = v as ColumnClass ?? new ColumnClass { Name = AdoUtil.Str(v), Type = Type, DefinedSize = DefinedSize };
            c.table = table;
            if (Live)
            {
                Catalogs.Exec(table.cat.C, "ALTER TABLE " + Catalogs.Q(table.Name) + " ADD COLUMN " + c.Definition());
                Refresh();
                return;
            }
            pendingItems.Add(c); Refresh();
        }

        public void Delete(object Item)
        {
            var c = At(Item);
            if (Live) { Catalogs.Exec(table.cat.C, "ALTER TABLE " + Catalogs.Q(table.Name) + " DROP COLUMN " + Catalogs.Q(c.Name)); Refresh(); return; }
            pendingItems.Remove(c); Refresh();
        }

        internal IEnumerable<string> Names { get { Ensure(); return Items.Select(c => c.Name); } }
    }

    public class IndexClass : Index
    {
        internal TableClass table;
        private readonly ColumnsClass columns;
        private readonly PropertiesClass props = new PropertiesClass();
        public IndexClass() { columns = new ColumnsClass(null, this); }
        public string Name { get; set; } = "";
        public bool Clustered { get; set; }
        public AllowNullsEnum IndexNulls { get; set; }
        public bool PrimaryKey { get; set; }
        public bool Unique { get; set; }
        public Columns Columns => columns;
        public Properties Properties => props;
        internal string CreateSql(string t) => PrimaryKey
            ? "ALTER TABLE " + Catalogs.Q(t) + " ADD PRIMARY KEY (" + string.Join(", ", columns.Names.Select(Catalogs.Q)) + ")"
            : "CREATE " + (Unique ? "UNIQUE " : "") + "INDEX " + Catalogs.Q(Name) + " ON " + Catalogs.Q(t) + " (" + string.Join(", ", columns.Names.Select(Catalogs.Q)) + ")";
    }

    public class IndexesClass : XList<Index>, Indexes
    {
        private readonly TableClass table;
        internal readonly List<Index> pendingItems = new List<Index>();
        internal IndexesClass(TableClass table) : base(i => i.Name) { this.table = table; }
        private bool Live => table.attached && table.cat != null;
        protected override void Load()
        {
            if (!Live) { Items.AddRange(pendingItems); return; }
            foreach (var g in Catalogs.Rows(table.cat.C, "SELECT INDEX_NAME, NON_UNIQUE, COLUMN_NAME, NULLABLE FROM information_schema.STATISTICS WHERE TABLE_SCHEMA = @s AND TABLE_NAME = @t ORDER BY INDEX_NAME, SEQ_IN_INDEX",
                ("@s", table.cat.Db), ("@t", table.Name)).GroupBy(r => AdoUtil.Str(r[0])))
            {
                var i = new IndexClass { Name = g.Key, table = table, PrimaryKey = g.Key == "PRIMARY", Unique = Convert.ToInt32(g.First()[1]) == 0, Clustered = g.Key == "PRIMARY" };
                foreach (var r in g) ((ColumnsClass)i.Columns).Append(AdoUtil.Str(r[2]));
                Items.Add(i);
            }
        }
        public Index this[object Item] => At(Item);

        public void Append(object Item, object Columns = null)
        {
            var v = AdoUtil.Plain(Item);
            var i = v as IndexClass ?? new IndexClass { Name = AdoUtil.Str(v) };
            foreach (var c in AdoUtil.List(Columns)) i.Columns.Append(AdoUtil.Str(c));
            i.table = table;
            if (Live) { Catalogs.Exec(table.cat.C, i.CreateSql(table.Name)); Refresh(); return; }
            pendingItems.Add(i); Refresh();
        }

        public void Delete(object Item)
        {
            var i = At(Item);
            if (Live) { Catalogs.Exec(table.cat.C, i.PrimaryKey ? "ALTER TABLE " + Catalogs.Q(table.Name) + " DROP PRIMARY KEY" : "DROP INDEX " + Catalogs.Q(i.Name) + " ON " + Catalogs.Q(table.Name)); Refresh(); return; }
            pendingItems.Remove(i); Refresh();
        }
    }

    public class KeyClass : Key
    {
        private readonly ColumnsClass columns;
        public KeyClass() { columns = new ColumnsClass(null, this); }
        public string Name { get; set; } = "";
        public RuleEnum DeleteRule { get; set; }
        public KeyTypeEnum Type { get; set; } = KeyTypeEnum.adKeyPrimary;
        public string RelatedTable { get; set; } = "";
        public RuleEnum UpdateRule { get; set; }
        public Columns Columns => columns;

        private static string Rule(RuleEnum r) => r == RuleEnum.adRICascade ? "CASCADE" : r == RuleEnum.adRISetNull ? "SET NULL" : r == RuleEnum.adRISetDefault ? "SET DEFAULT" : "NO ACTION";

        internal string Definition()
        {
            var cols = columns.Items.Cast<ColumnClass>().ToList();
            string list = string.Join(", ", cols.Select(c => Catalogs.Q(c.Name)));
            switch (Type)
            {
                case KeyTypeEnum.adKeyPrimary: return "PRIMARY KEY (" + list + ")";
                case KeyTypeEnum.adKeyUnique: return "CONSTRAINT " + Catalogs.Q(Name) + " UNIQUE (" + list + ")";
                default:
                    return "CONSTRAINT " + Catalogs.Q(Name) + " FOREIGN KEY (" + list + ") REFERENCES " + Catalogs.Q(RelatedTable) + " ("
                        + string.Join(", ", cols.Select(c => Catalogs.Q(string.IsNullOrEmpty(c.RelatedColumn) ? c.Name : c.RelatedColumn))) + ") ON DELETE " + Rule(DeleteRule) + " ON UPDATE " + Rule(UpdateRule);
            }
        }
    }

    public class KeysClass : XList<Key>, Keys
    {
        private readonly TableClass table;
        internal readonly List<Key> pendingItems = new List<Key>();
        internal KeysClass(TableClass table) : base(k => k.Name) { this.table = table; }
        private bool Live => table.attached && table.cat != null;
        protected override void Load()
        {
            if (!Live) { Items.AddRange(pendingItems); return; }
            var rules = Catalogs.Rows(table.cat.C, "SELECT CONSTRAINT_NAME, DELETE_RULE, UPDATE_RULE FROM information_schema.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_SCHEMA = @s AND TABLE_NAME = @t", ("@s", table.cat.Db), ("@t", table.Name))
                .ToDictionary(r => AdoUtil.Str(r[0]), r => (AdoUtil.Str(r[1]), AdoUtil.Str(r[2])));
            RuleEnum R(string s) => s == "CASCADE" ? RuleEnum.adRICascade : s == "SET NULL" ? RuleEnum.adRISetNull : s == "SET DEFAULT" ? RuleEnum.adRISetDefault : RuleEnum.adRINone;
            foreach (var g in Catalogs.Rows(table.cat.C, "SELECT k.CONSTRAINT_NAME, c.CONSTRAINT_TYPE, k.COLUMN_NAME, k.REFERENCED_TABLE_NAME, k.REFERENCED_COLUMN_NAME FROM information_schema.KEY_COLUMN_USAGE k JOIN information_schema.TABLE_CONSTRAINTS c ON c.CONSTRAINT_SCHEMA = k.CONSTRAINT_SCHEMA AND c.TABLE_NAME = k.TABLE_NAME AND c.CONSTRAINT_NAME = k.CONSTRAINT_NAME WHERE k.TABLE_SCHEMA = @s AND k.TABLE_NAME = @t ORDER BY k.CONSTRAINT_NAME, k.ORDINAL_POSITION",
                ("@s", table.cat.Db), ("@t", table.Name)).GroupBy(r => AdoUtil.Str(r[0])))
            {
                string ct = AdoUtil.Str(g.First()[1]);
                var k = new KeyClass { Name = g.Key, Type = ct == "PRIMARY KEY" ? KeyTypeEnum.adKeyPrimary : ct == "UNIQUE" ? KeyTypeEnum.adKeyUnique : KeyTypeEnum.adKeyForeign, RelatedTable = AdoUtil.Str(g.First()[3]) };
                if (rules.TryGetValue(g.Key, out var ru)) { k.DeleteRule = R(ru.Item1); k.UpdateRule = R(ru.Item2); }
                foreach (var r in g)
                {
                    k.Columns.Append(AdoUtil.Str(r[2]));
                    ((ColumnClass)k.Columns[AdoUtil.Str(r[2])]).RelatedColumn = AdoUtil.Str(r[4]);
                }
                Items.Add(k);
            }
        }
        public Key this[object Item] => At(Item);

        public void Append(object Item, KeyTypeEnum Type = KeyTypeEnum.adKeyPrimary, object Column = null, string RelatedTable = "", string RelatedColumn = "")
        {
            var v = AdoUtil.Plain(Item);
            var k = v as KeyClass;
            if (k == null)
            {
                k = new KeyClass { Name = AdoUtil.Str(v), Type = Type, RelatedTable = RelatedTable ?? "" };
                foreach (var c in AdoUtil.List(Column)) k.Columns.Append(AdoUtil.Str(c));
                if (!string.IsNullOrEmpty(RelatedColumn)) foreach (ColumnClass c in ((ColumnsClass)k.Columns).Items) c.RelatedColumn = RelatedColumn;
            }
            if (Live) { Catalogs.Exec(table.cat.C, "ALTER TABLE " + Catalogs.Q(table.Name) + " ADD " + k.Definition()); Refresh(); return; }
            pendingItems.Add(k); Refresh();
        }

        public void Delete(object Item)
        {
            var k = At(Item);
            if (Live)
            {
                string sql = k.Type == KeyTypeEnum.adKeyPrimary ? "DROP PRIMARY KEY" : k.Type == KeyTypeEnum.adKeyForeign ? "DROP FOREIGN KEY " + Catalogs.Q(k.Name) : "DROP INDEX " + Catalogs.Q(k.Name);
                Catalogs.Exec(table.cat.C, "ALTER TABLE " + Catalogs.Q(table.Name) + " " + sql); Refresh(); return;
            }
            pendingItems.Remove(k); Refresh();
        }
    }

    // ---------- views and procedures ----------

    public class ViewClass : View, Procedure
    {
        internal string name; internal object created = DBNull.Value, modified = DBNull.Value; internal string text; internal ConnectionClass conn;
        public string Name => name;
        public object DateCreated => created;
        public object DateModified => modified;
        public object Command
        {
            get => new CommandClass { CommandText = text, ActiveConnection = conn };
            // Assignments are dropped, so a view's or procedure's definition cannot be changed
            // through Command here, unlike ADOX, where setting Command replaces the definition.
            set { }
        }
    }

    public class ViewsClass : XList<View>, Views
    {
        private readonly CatalogClass cat;
        internal ViewsClass(CatalogClass cat) : base(v => v.Name) { this.cat = cat; }
        protected override void Load()
        {
            foreach (var r in Catalogs.Rows(cat.C, "SELECT v.TABLE_NAME, v.VIEW_DEFINITION, t.CREATE_TIME, t.UPDATE_TIME FROM information_schema.VIEWS v LEFT JOIN information_schema.TABLES t ON t.TABLE_SCHEMA = v.TABLE_SCHEMA AND t.TABLE_NAME = v.TABLE_NAME WHERE v.TABLE_SCHEMA = @s ORDER BY v.TABLE_NAME", ("@s", cat.Db)))
                Items.Add(new ViewClass { name = AdoUtil.Str(r[0]), text = AdoUtil.Str(r[1]), created = r[2], modified = r[3], conn = cat.C });
        }
        public View this[object Item] => At(Item);
        public void Append(string Name, object Command)
        {
            var c = AdoUtil.Plain(Command) as CommandClass;
            Catalogs.Exec(cat.C, "CREATE VIEW " + Catalogs.Q(Name) + " AS " + TSqlOf(c));
            Refresh();
        }
        internal static string TSqlOf(CommandClass c) => c == null ? "" : TSql.Translate(c.CommandText);
        public void Delete(object Item) { Catalogs.Exec(cat.C, "DROP VIEW " + Catalogs.Q(At(Item).Name)); Refresh(); }
    }

    public class ProceduresClass : XList<Procedure>, Procedures
    {
        private readonly CatalogClass cat;
        internal ProceduresClass(CatalogClass cat) : base(p => p.Name) { this.cat = cat; }
        protected override void Load()
        {
            foreach (var r in Catalogs.Rows(cat.C, "SELECT ROUTINE_NAME, ROUTINE_DEFINITION, CREATED, LAST_ALTERED FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = @s AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ROUTINE_NAME", ("@s", cat.Db)))
                Items.Add(new ViewClass { name = AdoUtil.Str(r[0]), text = AdoUtil.Str(r[1]), created = r[2], modified = r[3], conn = cat.C });
        }
        public Procedure this[object Item] => At(Item);
        public void Append(string Name, object Command)
        {
            string body = ViewsClass.TSqlOf(AdoUtil.Plain(Command) as CommandClass).Trim().TrimEnd(';');
            Catalogs.Exec(cat.C, "CREATE PROCEDURE " + Catalogs.Q(Name) + "() BEGIN " + body + "; END");
            Refresh();
        }
        public void Delete(object Item) { Catalogs.Exec(cat.C, "DROP PROCEDURE " + Catalogs.Q(At(Item).Name)); Refresh(); }
    }

    // ---------- users and groups (MariaDB accounts and roles) ----------

    public class UserClass : User, Group
    {
        internal string name = ""; internal CatalogClass cat; internal bool role;
        private readonly PropertiesClass props = new PropertiesClass();
        public string Name { get => name; set => name = value; }
        public Properties Properties => props;
        public Catalog ParentCatalog { get => cat; set => cat = value as CatalogClass; }
        internal string Account => role ? Catalogs.Q(name) : "'" + name.Replace("'", "''") + "'@'%'";
        public Groups Groups => new GroupsClass(cat, this);
        public Users Users => new UsersClass(cat, this);

        /// <summary>
        /// OldPassword is never read and the account simply gets NewPassword (empty when null),
        /// while ADOX hands the old password to the provider so it can be checked.
        /// </summary>
        public void ChangePassword(string OldPassword, string NewPassword)
        {
            var c = cat.C; var prms = new[] { new MySqlParameter("@p", NewPassword ?? "") };
            c.Exec("ALTER USER " + Account + " IDENTIFIED BY @p", prms, out _);
        }

        private static string Obj(object name, ObjectTypeEnum t, CatalogClass cat) =>
            t == ObjectTypeEnum.adPermObjDatabase ? Catalogs.Q(AdoUtil.IsMissing(AdoUtil.Plain(name)) || AdoUtil.Str(name) == "" ? cat.Db : AdoUtil.Str(name)) + ".*"
            : t == ObjectTypeEnum.adPermObjProcedure ? "PROCEDURE " + Catalogs.Q(cat.Db) + "." + Catalogs.Q(AdoUtil.Str(name))
            : Catalogs.Q(cat.Db) + "." + Catalogs.Q(AdoUtil.Str(name));

        private static readonly (RightsEnum, string)[] Map =
        {
            (RightsEnum.adRightRead, "SELECT"), (RightsEnum.adRightInsert, "INSERT"), (RightsEnum.adRightUpdate, "UPDATE"), (RightsEnum.adRightDelete, "DELETE"),
            (RightsEnum.adRightCreate, "CREATE"), (RightsEnum.adRightDrop, "DROP"), (RightsEnum.adRightExecute, "EXECUTE"), (RightsEnum.adRightReference, "REFERENCES"),
            (RightsEnum.adRightWriteDesign, "ALTER"),
        };

        /// <summary>
        /// ObjectType and ObjectTypeId are not read: a grant counts when it names all databases,
        /// this database, or this database plus Name, so a column or procedure name is matched as
        /// if it were a table.
        /// </summary>
        public RightsEnum GetPermissions(object Name, ObjectTypeEnum ObjectType, object ObjectTypeId = null)
        {
            var grants = Catalogs.Rows(cat.C, "SHOW GRANTS FOR " + Account).Select(r => AdoUtil.Str(r[0])).ToList();
            string obj = AdoUtil.Str(Name);
            RightsEnum res = RightsEnum.adRightNone;
            foreach (var g in grants)
            {
                // names come in backticks, or in double quotes under sql_mode MSSQL/ANSI_QUOTES; in lower case under lower_case_table_names=1
                string quote = g.Contains(" TO \"") ? "\"" : "`";
                Func<string, string> quoted = n => quote + n.Replace(quote, quote + quote) + quote;
                Func<string, bool> names = on => g.IndexOf(" ON " + on + " ", StringComparison.OrdinalIgnoreCase) >= 0;
                string db = quoted(cat.Db);
                bool applies = names("*.*") || names(db + ".*") || (obj != "" && names(db + "." + quoted(obj)));
                if (!applies) continue;
                if (g.Contains("ALL PRIVILEGES")) return RightsEnum.adRightFull;
                foreach (var (r, s) in Map) if (g.Contains(s)) res |= r;
            }
            return res;
        }

        /// <summary>
        /// Inherit and ObjectTypeId are not used here, while ADOX passes them on to the provider.
        /// </summary>
        public void SetPermissions(object Name, ObjectTypeEnum ObjectType, ActionEnum Action, RightsEnum Rights, InheritTypeEnum Inherit = InheritTypeEnum.adInheritNone, object ObjectTypeId = null)
        {
            var privs = (Rights & RightsEnum.adRightFull) != 0 ? new List<string> { "ALL PRIVILEGES" } : Map.Where(m => (Rights & m.Item1) != 0).Select(m => m.Item2).ToList();
            // Rights with no entry in Map, such as adRightReadDesign or adRightWithGrant, are
            // dropped; if nothing is left the call returns without any statement, while ADOX would
            // pass those rights to the provider.
            if (privs.Count == 0) return;
            string on = Obj(Name, ObjectType, cat);
            // adAccessDeny runs a plain REVOKE, and adAccessSet, like adAccessGrant, only adds
            // privileges with GRANT and keeps the others; in ADOX Deny denies the rights outright
            // and Set replaces the existing ones.
            if (Action == ActionEnum.adAccessRevoke || Action == ActionEnum.adAccessDeny)
                Catalogs.Exec(cat.C, "REVOKE " + string.Join(", ", privs) + " ON " + on + " FROM " + Account);
            else
                Catalogs.Exec(cat.C, "GRANT " + string.Join(", ", privs) + " ON " + on + " TO " + Account);
        }
    }

    public class UsersClass : XList<User>, Users
    {
        private readonly CatalogClass cat; private readonly UserClass ofGroup;
        internal UsersClass(CatalogClass cat, UserClass ofGroup) : base(u => u.Name) { this.cat = cat; this.ofGroup = ofGroup; }
        protected override void Load()
        {
            var sql = ofGroup == null ? "SELECT DISTINCT User FROM mysql.user WHERE is_role = 'N' AND User <> '' ORDER BY User"
                                      : "SELECT DISTINCT User FROM mysql.roles_mapping WHERE Role = @r ORDER BY User";
            foreach (var r in Catalogs.Rows(cat.C, sql, ("@r", ofGroup?.Name)))
                Items.Add(new UserClass { name = AdoUtil.Str(r[0]), cat = cat });
        }
        public User this[object Item] => At(Item);
        public void Append(object Item, string Password = "")
        {
            var v = AdoUtil.Plain(Item);
            string name = v is UserClass u ? u.Name : AdoUtil.Str(v);
            if (ofGroup != null) Catalogs.Exec(cat.C, "GRANT " + ofGroup.Account + " TO '" + name.Replace("'", "''") + "'@'%'");
            else cat.C.Exec("CREATE USER '" + name.Replace("'", "''") + "'@'%' IDENTIFIED BY @p", new[] { new MySqlParameter("@p", Password ?? "") }, out _);
            Refresh();
        }
        public void Delete(object Item)
        {
            var u = (UserClass)At(Item);
            Catalogs.Exec(cat.C, ofGroup != null ? "REVOKE " + ofGroup.Account + " FROM " + u.Account : "DROP USER " + u.Account);
            Refresh();
        }
    }

    public class GroupClass : UserClass { public GroupClass() { role = true; } }

    public class GroupsClass : XList<Group>, Groups
    {
        private readonly CatalogClass cat; private readonly UserClass ofUser;
        internal GroupsClass(CatalogClass cat, UserClass ofUser) : base(g => g.Name) { this.cat = cat; this.ofUser = ofUser; }
        protected override void Load()
        {
            var sql = ofUser == null ? "SELECT DISTINCT User FROM mysql.user WHERE is_role = 'Y' ORDER BY User"
                                     : "SELECT DISTINCT Role FROM mysql.roles_mapping WHERE User = @u ORDER BY Role";
            foreach (var r in Catalogs.Rows(cat.C, sql, ("@u", ofUser?.Name)))
                Items.Add(new GroupClass { name = AdoUtil.Str(r[0]), cat = cat });
        }
        public Group this[object Item] => At(Item);
        public void Append(object Item)
        {
            var v = AdoUtil.Plain(Item);
            string name = v is UserClass g ? g.Name : AdoUtil.Str(v);
            if (ofUser != null) Catalogs.Exec(cat.C, "GRANT " + Catalogs.Q(name) + " TO " + ofUser.Account);
            else Catalogs.Exec(cat.C, "CREATE ROLE " + Catalogs.Q(name));
            Refresh();
        }
        public void Delete(object Item)
        {
            var g = (UserClass)At(Item);
            Catalogs.Exec(cat.C, ofUser != null ? "REVOKE " + g.Account + " FROM " + ofUser.Account : "DROP ROLE " + g.Account);
            Refresh();
        }
    }
}
