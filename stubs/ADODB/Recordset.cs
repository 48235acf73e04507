// Stand-in for the ADO COM interop (Xs2Ado.Ado.RecordsetClass): a client-side buffered recordset over MariaDB, written back by key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using MySqlConnector;

namespace Xs2Ado.Ado
{
    internal sealed class Row
    {
        internal object[] Values, Original;
        internal bool[] Changed;
        internal int Id;
        internal bool IsNew, Deleted, Pending;
    }

    /// <summary>What a recordset and its clones share: columns, rows, origin.</summary>
    internal sealed class RsData
    {
        internal List<ColumnInfo> Columns = new List<ColumnInfo>();
        internal List<Row> All = new List<Row>();
        internal int NextId = 1;
        internal ConnectionClass Conn;
        internal string Sql;
        internal List<MySqlParameter> Params;
        internal Queue<ResultData> More = new Queue<ResultData>();
        internal Dictionary<string, List<string>> KeyCache = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        internal void Load(ResultData r)
        {
            Columns = r.Columns; All = new List<Row>(); NextId = 1;	// bookmarks: the rows' numbers in fetch order, anew on each (re)query, as ADO's client cursor gives them
            foreach (var v in r.Rows) All.Add(new Row { Values = v, Id = NextId++, Changed = new bool[v.Length] });
        }

        internal int Col(string name)
        {
            for (int i = 0; i < Columns.Count; i++) if (string.Equals(Columns[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }
    }

    public class RecordsetClass : Recordset
    {
        internal RsData data;
        private List<Row> view = new List<Row>();
        private int pos;
        private bool gap;
        private int state;
        private EditModeEnum editMode;
        private int beforeAdd;
        private object filter = "";
        private string sort = "", index = "";
        private object activeConnection, source;
        private CommandClass activeCommand;
        private readonly FieldsClass fields;
        internal readonly List<ColumnInfo> pending = new List<ColumnInfo>();
        private readonly PropertiesClass props = new PropertiesClass(("Update Criteria", 0), ("Unique Table", ""), ("Resync Command", ""));

        public RecordsetClass() { fields = new FieldsClass(this); }

        // ---------- opening ----------

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified, LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, int Options = -1)
        {
            if (state == 1) throw AdoUtil.Fail(AdoUtil.E_OPEN, "Operation is not allowed when the object is open.");
            // CursorType and CursorLocation are only stored, since every result is buffered in
            // memory. All movement methods work the same for each cursor type, whereas ADO's
            // forward-only cursor raises an error on MovePrevious.
            if (CursorType != CursorTypeEnum.adOpenUnspecified) this.CursorType = CursorType;
            if (LockType != LockTypeEnum.adLockUnspecified) this.LockType = LockType;
            object src = Unwrap(AdoUtil.IsMissing(Source) ? source : Source);
            object ac = Unwrap(AdoUtil.IsMissing(ActiveConnection) ? activeConnection : ActiveConnection);
            if (src is CommandClass cmd)
            {
                activeCommand = cmd;
                cmd.OpenInto(this, Options);
                return;
            }
            ConnectionClass conn = ac as ConnectionClass;
            if (conn == null && ac is string cs && cs.Length > 0) { conn = new ConnectionClass(cs); conn.Open(); }
            if (conn == null)
            {
                // Only files in the XML form that Save writes can be read here, whereas ADO opens
                // its own ADTG and XML persisted files.
                if (src is string file && File.Exists(file)) { LoadXml(File.ReadAllText(file)); return; }
                if (src is StreamClass st) { LoadXml(st.ReadText(-1)); return; }
                if (AdoUtil.IsMissing(src) || (src as string) == "")
                {
                    data = new RsData { Columns = pending.ToList() };
                    Opened();
                    return;
                }
                throw AdoUtil.Fail(unchecked((int)0x800A0E7D), "The connection cannot be used to perform this operation. It is either closed or invalid in this context.");
            }
            OpenOn(conn, AdoUtil.Str(src), Options, null, null, out _);
        }

        private static object Unwrap(object o)
        {
            o = AdoUtil.Plain(o);
            if (o == null || o is string || o is ConnectionClass || o is CommandClass || o is StreamClass) return o;
            var p = o.GetType().GetProperty("Interface", BindingFlags.Public | BindingFlags.Instance);
            return p != null ? p.GetValue(o) : o;
        }

        /// <summary>Runs a statement, table name or procedure on a connection and takes its first result set.</summary>
        internal void OpenOn(ConnectionClass conn, string text, int options, List<MySqlParameter> prms, CommandClass cmd, out int affected)
        {
            int type = options < 0 ? (int)CommandTypeEnum.adCmdUnknown : options & 0x30F;
            string sql;
            string t = (text ?? "").Trim();
            bool bare = System.Text.RegularExpressions.Regex.IsMatch(t, @"^(\[[^\]]+\]|`[^`]+`|[\w$#@]+)(\.(\[[^\]]+\]|`[^`]+`|[\w$#@]+))*$")
                        && !t.Equals("select", StringComparison.OrdinalIgnoreCase);
            if ((type & ((int)CommandTypeEnum.adCmdTable | (int)CommandTypeEnum.adCmdTableDirect)) != 0 || ((type & 0xF) == (int)CommandTypeEnum.adCmdUnknown && bare && !IsKeywordStatement(t)))
            {
                sql = "SELECT * FROM " + t;
                props.Set("Unique Table", t.Trim('[', ']', '`'));
            }
            else if ((type & (int)CommandTypeEnum.adCmdStoredProc) != 0)
                sql = "CALL " + t + "(" + string.Join(", ", (prms ?? new List<MySqlParameter>()).Select(_ => "?")) + ")";
            else
                sql = TSql.Translate(text);
            data = new RsData { Conn = conn, Sql = sql, Params = prms };
            activeConnection = conn;
            source = text;
            var res = conn.Run(sql, Clone(prms), MaxRecords, out affected);
            if (res.Count == 0) { state = 0; return; }
            data.Load(res[0]);
            foreach (var r in res.Skip(1)) data.More.Enqueue(r);
            Opened();
        }

        private static bool IsKeywordStatement(string t) =>
            new[] { "commit", "rollback", "begin", "go" }.Contains(t.ToLowerInvariant());

        internal void OpenRaw(ConnectionClass conn, string sql, List<MySqlParameter> prms)
        {
            data = new RsData { Conn = conn, Sql = sql, Params = prms };
            activeConnection = conn;
            source = sql;
            var res = conn.Run(sql, Clone(prms), 0, out _);
            if (res.Count > 0) data.Load(res[0]); else data.Columns = new List<ColumnInfo>();
            Opened();
        }

        internal void OpenData(RsData d, ConnectionClass conn)
        {
            data = d; activeConnection = conn; Opened();
        }

        private static List<MySqlParameter> Clone(List<MySqlParameter> p) =>
            p?.Select(x => new MySqlParameter { ParameterName = x.ParameterName, Value = x.Value, Direction = x.Direction }).ToList();

        private void Opened()
        {
            state = 1; editMode = EditModeEnum.adEditNone;
            fields.Build();
            RebuildView(); pos = 0; gap = false;
        }

        public void Close()
        {
            if (state == 0) throw AdoUtil.Fail(AdoUtil.E_CLOSED, "Operation is not allowed when the object is closed.");
            state = 0; editMode = EditModeEnum.adEditNone; view = new List<Row>(); data = null; fields.Build();
        }

        // ---------- properties ----------

        public Properties Properties => props;
        public object ActiveConnection
        {
            get => activeConnection as ConnectionClass;
            set
            {
                var v = Unwrap(value);
                if (state == 1 && data?.Conn != null) throw AdoUtil.Fail(AdoUtil.E_OPEN, "Operation is not allowed when the object is open.");
                activeConnection = v;
            }
        }
        public Command ActiveCommand => activeCommand;
        public object Source
        {
            get => activeCommand != null ? (object)activeCommand : source;
            set { var v = Unwrap(value); if (v is CommandClass c) activeCommand = c; else source = v; }
        }
        public int State => state;
        public bool BOF { get { Open1(); return view.Count == 0 || pos < 0; } }
        public bool EOF { get { Open1(); return view.Count == 0 || pos >= view.Count; } }
        /// <summary>
        /// This is counted from the buffered rows for every cursor type, whereas ADO gives -1 for a
        /// forward-only cursor.
        /// </summary>
        public int RecordCount { get { Open1(); return view.Count(r => !r.Deleted); } }
        public Fields Fields => fields;
        public CursorTypeEnum CursorType { get; set; } = CursorTypeEnum.adOpenForwardOnly;
        /// <summary>
        /// The default is adLockUnspecified, which SetValue, AddNew and Supports do not treat as
        /// read-only, so a recordset opened without a lock type can be edited. ADO's default is
        /// adLockReadOnly.
        /// </summary>
        public LockTypeEnum LockType { get; set; } = LockTypeEnum.adLockUnspecified;
        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;
        /// <summary>
        /// This is only stored: the whole result is fetched at once, so it sets no fetch batch size
        /// as it does in ADO.
        /// </summary>
        public int CacheSize { get; set; } = 1;
        public int MaxRecords { get; set; }
        public int PageSize { get; set; } = 10;
        public int PageCount { get { Open1(); return PageSize <= 0 ? -1 : (RecordCount + PageSize - 1) / PageSize; } }
        public EditModeEnum EditMode => editMode;
        /// <summary>
        /// This and the next three properties only store their value and have no effect on the
        /// recordset here.
        /// </summary>
        public MarshalOptionsEnum MarshalOptions { get; set; }
        public bool StayInSync { get; set; } = true;
        public string DataMember { get; set; } = "";
        public object DataSource { get; set; }

        public int Status
        {
            get
            {
                var r = Current();
                if (r.Deleted) return (int)RecordStatusEnum.adRecDeleted;
                if (r.IsNew) return (int)RecordStatusEnum.adRecNew;
                if (r.Pending || editMode == EditModeEnum.adEditInProgress) return (int)RecordStatusEnum.adRecModified;
                return (int)RecordStatusEnum.adRecUnmodified;
            }
        }

        public object Bookmark
        {
            get => (double)Current().Id;
            set
            {
                Open1(); BeforeMove();
                int id = Convert.ToInt32(AdoUtil.Plain(value), CultureInfo.InvariantCulture);
                int p = view.FindIndex(r => r.Id == id);
                if (p < 0) throw AdoUtil.Fail(AdoUtil.E_ARG, "Bookmark is invalid.");
                pos = p;
            }
        }

        public PositionEnum AbsolutePosition
        {
            get
            {
                Open1();
                if (view.Count == 0) return PositionEnum.PosUnknown;
                if (pos < 0) return PositionEnum.PosBOF;
                if (pos >= view.Count) return PositionEnum.PosEOF;
                return (PositionEnum)(pos + 1);
            }
            set
            {
                Open1(); BeforeMove();
                int n = (int)value;
                if (n < 1 || n > view.Count) throw AdoUtil.Fail(AdoUtil.E_ARG, "Arguments are of the wrong type, are out of acceptable range, or are in conflict with one another.");
                pos = n - 1;
            }
        }

        public PositionEnum AbsolutePage
        {
            get
            {
                var p = AbsolutePosition;
                return (int)p < 1 ? p : (PositionEnum)(((int)p - 1) / Math.Max(1, PageSize) + 1);
            }
            set => AbsolutePosition = (PositionEnum)(((int)value - 1) * Math.Max(1, PageSize) + 1);
        }

        public string Index
        {
            get => index;
            set { index = value ?? ""; if (state == 1) { BeforeMove(); RebuildView(); pos = 0; gap = false; } }
        }

        public string Sort
        {
            get => sort;
            set { sort = value ?? ""; if (state == 1) { BeforeMove(); RebuildView(); pos = 0; gap = false; } }
        }

        public object Filter
        {
            get => filter;
            set
            {
                Open1(); BeforeMove();
                var v = AdoUtil.Plain(value);
                filter = AdoUtil.IsMissing(v) ? "" : v;
                RebuildView(); pos = 0; gap = false;
            }
        }

        // ---------- view ----------

        private void Open1()
        {
            if (state != 1) throw AdoUtil.Fail(AdoUtil.E_CLOSED, "Operation is not allowed when the object is closed.");
        }

        private Row CurrentOrNull() => state == 1 && pos >= 0 && pos < view.Count && !gap ? view[pos] : null;

        internal Row Current()
        {
            Open1();
            if (gap || pos < 0 || pos >= view.Count || view[pos].Deleted)
                throw AdoUtil.Fail(AdoUtil.E_BOF_EOF, "Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
            return view[pos];
        }

        private void RebuildView()
        {
            IEnumerable<Row> rows = data.All.Where(r => !r.Deleted || r.Pending);
            var f = filter;
            if (f is string fs && fs.Trim().Length > 0)
            {
                var pred = Criteria.Parse(fs, data.Col);
                rows = rows.Where(r => pred(r.Values));
            }
            else if (AdoUtil.IsNumber(f))
            {
                int g = Convert.ToInt32(f);
                if (g == (int)FilterGroupEnum.adFilterPendingRecords || g == (int)FilterGroupEnum.adFilterAffectedRecords) rows = rows.Where(r => r.Pending);
            }
            else if (f is System.Collections.IEnumerable && !(f is string))
            {
                var ids = new HashSet<int>(AdoUtil.List(f).Select(x => Convert.ToInt32(x, CultureInfo.InvariantCulture)));
                rows = rows.Where(r => ids.Contains(r.Id));
            }
            var list = rows.Where(r => !r.Deleted).ToList();
            var order = OrderColumns();
            if (order.Count > 0)
            {
                var keyed = list.Select((r, n) => (r, n)).ToList();
                keyed.Sort((a, b) =>
                {
                    foreach (var (c, desc) in order)
                    {
                        int x = AdoUtil.Compare(a.r.Values[c], b.r.Values[c]);
                        if (x != 0) return desc ? -x : x;
                    }
                    return a.n.CompareTo(b.n);
                });
                list = keyed.Select(k => k.r).ToList();
            }
            view = list;
        }

        private List<(int, bool)> OrderColumns()
        {
            var res = new List<(int, bool)>();
            if (index.Length > 0) foreach (var c in IndexColumns()) res.Add((c, false));
            foreach (var part in sort.Split(','))
            {
                var p = part.Trim(); if (p.Length == 0) continue;
                bool desc = false;
                var m = System.Text.RegularExpressions.Regex.Match(p, @"^(.*?)\s+(ASC|DESC)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (m.Success) { p = m.Groups[1].Value.Trim(); desc = m.Groups[2].Value.Equals("DESC", StringComparison.OrdinalIgnoreCase); }
                int c = data.Col(p.Trim('[', ']', '`'));
                if (c < 0) throw AdoUtil.Fail(AdoUtil.E_NOT_FOUND, "Item cannot be found in the collection corresponding to the requested name or ordinal. (" + p + ")");
                res.Add((c, desc));
            }
            return res;
        }

        /// <summary>The columns of Index: an index of the base table, else a column of that name.</summary>
        private List<int> IndexColumns()
        {
            var res = new List<int>();
            if (index.Length == 0) return res;
            int direct = data.Col(index);
            var tbl = data.Columns.FirstOrDefault(c => !string.IsNullOrEmpty(c.BaseTable));
            if (tbl != null && data.Conn != null && data.Conn.State == 1)
            {
                string key = "idx:" + tbl.BaseTable + ":" + index;
                if (!data.KeyCache.TryGetValue(key, out var cols))
                {
                    cols = new List<string>();
                    var r = data.Conn.Run("SELECT COLUMN_NAME FROM information_schema.STATISTICS WHERE TABLE_SCHEMA = @s AND TABLE_NAME = @t AND INDEX_NAME = @i ORDER BY SEQ_IN_INDEX",
                        new[] { new MySqlParameter("@s", tbl.BaseSchema ?? data.Conn.Native.Database), new MySqlParameter("@t", tbl.BaseTable), new MySqlParameter("@i", index == "PrimaryKey" ? "PRIMARY" : index) }, 0, out _);
                    if (r.Count > 0) foreach (var row in r[0].Rows) cols.Add(AdoUtil.Str(row[0]));
                    data.KeyCache[key] = cols;
                }
                foreach (var c in cols)
                {
                    int i = data.Columns.FindIndex(x => string.Equals(x.BaseColumn, c, StringComparison.OrdinalIgnoreCase) && string.Equals(x.BaseTable, tbl.BaseTable, StringComparison.OrdinalIgnoreCase));
                    if (i >= 0) res.Add(i);
                }
            }
            if (res.Count == 0 && direct >= 0) res.Add(direct);
            if (res.Count == 0) throw AdoUtil.Fail(AdoUtil.E_NOT_FOUND, "Item cannot be found in the collection corresponding to the requested name or ordinal. (" + index + ")");
            return res;
        }

        // ---------- navigation ----------

        private void BeforeMove()
        {
            if (editMode != EditModeEnum.adEditNone) Update(Missing.Value, Missing.Value);
            if (pos >= 0 && pos < view.Count && view[pos].Deleted && !gap) { view.RemoveAt(pos); gap = true; }
            view.RemoveAll(r => r.Deleted && !ReferenceEquals(r, CurrentOrNull()));
        }

        public void MoveFirst() { Open1(); BeforeMove(); pos = 0; gap = false; }
        public void MoveLast() { Open1(); BeforeMove(); pos = Math.Max(0, view.Count - 1); gap = false; }

        public void MoveNext()
        {
            Open1();
            if (!gap && (view.Count == 0 || pos >= view.Count)) throw AdoUtil.Fail(AdoUtil.E_BOF_EOF, "Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
            BeforeMove();
            pos = gap ? pos : pos + 1; gap = false;
            if (pos > view.Count) pos = view.Count;
        }

        public void MovePrevious()
        {
            Open1();
            if (!gap && (view.Count == 0 || pos < 0)) throw AdoUtil.Fail(AdoUtil.E_BOF_EOF, "Either BOF or EOF is True, or the current record has been deleted. Requested operation requires a current record.");
            BeforeMove();
            pos = pos - 1; gap = false;
            if (pos < -1) pos = -1;
        }

        public void Move(int NumRecords, object Start = null)
        {
            Open1(); BeforeMove();
            int b = StartPos(Start);
            if (gap && NumRecords > 0) b--;
            gap = false;
            pos = Math.Max(-1, Math.Min(view.Count, b + NumRecords));
        }

        private int StartPos(object start)
        {
            start = AdoUtil.Plain(start);
            if (AdoUtil.IsMissing(start)) return pos;
            int v = Convert.ToInt32(start, CultureInfo.InvariantCulture);
            if (!(start is double))
            {
                if (v == (int)BookmarkEnum.BookmarkCurrent) return pos;
                if (v == (int)BookmarkEnum.BookmarkFirst) return 0;
                if (v == (int)BookmarkEnum.BookmarkLast) return view.Count - 1;
            }
            int p = view.FindIndex(r => r.Id == v);
            if (p < 0) throw AdoUtil.Fail(AdoUtil.E_ARG, "Bookmark is invalid.");
            return p;
        }

        /// <summary>
        /// Criteria goes through the same parser as Filter, so AND, OR and parentheses are accepted
        /// here, whereas ADO's Find takes only a single column comparison.
        /// </summary>
        public void Find(string Criteria, int SkipRecords = 0, SearchDirectionEnum SearchDirection = SearchDirectionEnum.adSearchForward, object Start = null)
        {
            Open1();
            var pred = Ado.Criteria.Parse(Criteria, data.Col);
            BeforeMove();
            int dir = SearchDirection == SearchDirectionEnum.adSearchBackward ? -1 : 1;
            int p = AdoUtil.IsMissing(AdoUtil.Plain(Start)) ? pos : StartPos(Start);
            if (gap && dir > 0) p--;
            gap = false;
            if (p < 0 && dir > 0) p = 0; else if (p >= view.Count && dir < 0) p = view.Count - 1; else p += SkipRecords * dir;
            for (; p >= 0 && p < view.Count; p += dir)
                if (pred(view[p].Values)) { pos = p; return; }
            pos = dir > 0 ? view.Count : -1;
        }

        /// <summary>
        /// This works on any open recordset, and when Index is empty it falls back to the Sort
        /// columns. ADO's Seek needs a server-side cursor on a provider with index support and a
        /// set Index.
        /// </summary>
        public void Seek(object KeyValues, SeekEnum SeekOption = SeekEnum.SeekFirstEQ)
        {
            Open1(); BeforeMove(); gap = false;
            var keys = AdoUtil.List(KeyValues);
            var cols = index.Length > 0 ? IndexColumns() : OrderColumns().Select(c => c.Item1).ToList();
            if (cols.Count == 0) throw AdoUtil.Fail(unchecked((int)0x800A0CB3), "Current provider does not support the necessary interface for Index functionality.");
            int Cmp(Row r)
            {
                for (int k = 0; k < keys.Count && k < cols.Count; k++)
                {
                    int x = AdoUtil.Compare(r.Values[cols[k]], keys[k]);
                    if (x != 0) return x;
                }
                return 0;
            }
            int found = -1;
            switch (SeekOption)
            {
                case SeekEnum.SeekFirstEQ: found = view.FindIndex(r => Cmp(r) == 0); break;
                case SeekEnum.SeekLastEQ: found = view.FindLastIndex(r => Cmp(r) == 0); break;
                case SeekEnum.SeekAfterEQ: found = view.FindIndex(r => Cmp(r) >= 0); break;
                case SeekEnum.SeekAfter: found = view.FindIndex(r => Cmp(r) > 0); break;
                case SeekEnum.SeekBeforeEQ: found = view.FindLastIndex(r => Cmp(r) <= 0); break;
                case SeekEnum.SeekBefore: found = view.FindLastIndex(r => Cmp(r) < 0); break;
            }
            pos = found >= 0 ? found : view.Count;
        }

        public CompareEnum CompareBookmarks(object Bookmark1, object Bookmark2)
        {
            Open1();
            int a = data.All.FindIndex(r => r.Id == Convert.ToInt32(AdoUtil.Plain(Bookmark1), CultureInfo.InvariantCulture));
            int b = data.All.FindIndex(r => r.Id == Convert.ToInt32(AdoUtil.Plain(Bookmark2), CultureInfo.InvariantCulture));
            if (a < 0 || b < 0) return CompareEnum.adCompareNotComparable;
            return a < b ? CompareEnum.adCompareLessThan : a > b ? CompareEnum.adCompareGreaterThan : CompareEnum.adCompareEqual;
        }

        // ---------- values and changes ----------

        public object get_Collect(object Index) => fields[Index].Value;
        public void set_Collect(object Index, object value) => fields[Index].Value = value;

        internal object GetValue(int i) => Current().Values[i];

        internal void SetValue(int i, object v)
        {
            var r = Current();
            if (LockType == LockTypeEnum.adLockReadOnly) throw AdoUtil.Fail(unchecked((int)0x800A0CB3), "Current Recordset does not support updating. This may be a limitation of the provider, or of the selected locktype.");
            if (editMode == EditModeEnum.adEditNone)
            {
                r.Original = r.Original ?? (object[])r.Values.Clone();
                editMode = EditModeEnum.adEditInProgress;
            }
            r.Values[i] = AdoUtil.Coerce(v, data.Columns[i].ClrType);
            r.Changed[i] = true;
        }

        public void AddNew(object FieldList, object Values)
        {
            Open1(); BeforeMove();
            if (LockType == LockTypeEnum.adLockReadOnly) throw AdoUtil.Fail(unchecked((int)0x800A0CB3), "Current Recordset does not support updating. This may be a limitation of the provider, or of the selected locktype.");
            int n = data.Columns.Count;
            var row = new Row { Values = Enumerable.Repeat((object)DBNull.Value, n).ToArray(), Changed = new bool[n], Id = data.NextId++, IsNew = true };
            beforeAdd = pos;
            data.All.Add(row); view.Add(row); pos = view.Count - 1; gap = false;
            editMode = EditModeEnum.adEditAdd;
            if (!AdoUtil.IsMissing(AdoUtil.Plain(FieldList))) Update(FieldList, Values);
        }

        public void Update(object Fields, object Values)
        {
            Open1();
            var f = AdoUtil.Plain(Fields);
            if (!AdoUtil.IsMissing(f))
            {
                var names = AdoUtil.List(f); var vals = AdoUtil.List(Values);
                if (!(f is string) && f is System.Collections.IEnumerable) { for (int k = 0; k < names.Count; k++) fields[names[k]].Value = k < vals.Count ? vals[k] : null; }
                else fields[f].Value = AdoUtil.Plain(Values);
            }
            if (editMode == EditModeEnum.adEditNone) return;
            var r = Current();
            if (LockType == LockTypeEnum.adLockBatchOptimistic) r.Pending = true;
            else Write(r);
            editMode = EditModeEnum.adEditNone;
        }

        public void CancelUpdate()
        {
            Open1();
            if (editMode == EditModeEnum.adEditAdd)
            {
                var r = view[pos]; data.All.Remove(r); view.Remove(r); pos = beforeAdd;
            }
            else if (editMode == EditModeEnum.adEditInProgress)
            {
                var r = view[pos];
                if (r.Original != null && !r.Pending) { r.Values = (object[])r.Original.Clone(); r.Original = null; }
                r.Changed = new bool[r.Values.Length];
            }
            editMode = EditModeEnum.adEditNone;
        }

        public void Delete(AffectEnum AffectRecords = AffectEnum.AffectCurrent)
        {
            Open1();
            if (editMode == EditModeEnum.adEditAdd) { CancelUpdate(); return; }
            editMode = EditModeEnum.adEditNone;
            var rows = AffectRecords == AffectEnum.AffectCurrent ? new List<Row> { Current() } : view.ToList();
            foreach (var r in rows)
            {
                if (LockType == LockTypeEnum.adLockBatchOptimistic) { r.Deleted = true; r.Pending = !r.IsNew; if (r.IsNew) data.All.Remove(r); continue; }
                if (!r.IsNew) WriteDelete(r);
                r.Deleted = true; data.All.Remove(r);
            }
            if (AffectRecords != AffectEnum.AffectCurrent) { view.Clear(); pos = 0; }
        }

        public void UpdateBatch(AffectEnum AffectRecords = AffectEnum.AffectAll)
        {
            // AffectRecords is ignored, so every pending row is written. ADO writes only the
            // current row for adAffectCurrent and only the filtered rows for adAffectGroup.
            Open1();
            if (editMode != EditModeEnum.adEditNone) Update(Missing.Value, Missing.Value);
            foreach (var r in data.All.Where(x => x.Pending).ToList())
            {
                if (r.Deleted) { WriteDelete(r); data.All.Remove(r); }
                else Write(r);
                r.Pending = false;
            }
        }

        public void CancelBatch(AffectEnum AffectRecords = AffectEnum.AffectAll)
        {
            // AffectRecords is ignored here too: every pending or new row is undone, whatever
            // scope ADO would limit it to.
            Open1();
            CancelUpdate();
            foreach (var r in data.All.ToList().Where(x => x.Pending || x.IsNew))
            {
                if (r.IsNew) { data.All.Remove(r); continue; }
                if (r.Original != null) r.Values = (object[])r.Original.Clone();
                r.Original = null; r.Deleted = false; r.Pending = false; r.Changed = new bool[r.Values.Length];
            }
            RebuildView(); pos = 0; gap = false;
        }

        /// <summary>
        /// This does nothing, whereas ADO's Cancel stops a pending asynchronous operation.
        /// </summary>
        public void Cancel() { }

        // ---------- writing back ----------

        private static string Q(string n) => "`" + n.Replace("`", "``") + "`";

        private string TableOf(ColumnInfo c) => (string.IsNullOrEmpty(c.BaseSchema) ? "" : Q(c.BaseSchema) + ".") + Q(c.BaseTable);

        private List<int> KeyColumns(string table, string schema)
        {
            var idx = Enumerable.Range(0, data.Columns.Count).Where(i => data.Columns[i].BaseTable == table).ToList();
            var keys = idx.Where(i => data.Columns[i].IsKey).ToList();
            if (keys.Count > 0) return keys;
            if (data.Conn != null)
            {
                string ck = "pk:" + schema + "." + table;
                if (!data.KeyCache.TryGetValue(ck, out var names))
                {
                    names = new List<string>();
                    var r = data.Conn.Run("SELECT COLUMN_NAME FROM information_schema.KEY_COLUMN_USAGE WHERE CONSTRAINT_NAME = 'PRIMARY' AND TABLE_SCHEMA = @s AND TABLE_NAME = @t ORDER BY ORDINAL_POSITION",
                        new[] { new MySqlParameter("@s", schema ?? data.Conn.Native.Database), new MySqlParameter("@t", table) }, 0, out _);
                    if (r.Count > 0) foreach (var row in r[0].Rows) names.Add(AdoUtil.Str(row[0]));
                    data.KeyCache[ck] = names;
                }
                keys = idx.Where(i => names.Any(n => string.Equals(n, data.Columns[i].BaseColumn, StringComparison.OrdinalIgnoreCase))).ToList();
                if (keys.Count == names.Count && keys.Count > 0) return keys;
            }
            return idx;
        }

        private string Where(List<int> keys, object[] vals, List<MySqlParameter> prms)
        {
            var parts = new List<string>();
            foreach (int k in keys)
            {
                string p = "@w" + prms.Count;
                prms.Add(new MySqlParameter(p, Param(vals[k])));
                parts.Add(Q(data.Columns[k].BaseColumn) + " <=> " + p);
            }
            return string.Join(" AND ", parts);
        }

        private static object Param(object v)
        {
            v = AdoUtil.Plain(v);
            return v == null || v is Missing ? DBNull.Value : v;
        }

        private void Write(Row r)
        {
            if (data.Conn == null) { Accept(r); return; }
            var tables = Enumerable.Range(0, data.Columns.Count).Where(i => !string.IsNullOrEmpty(data.Columns[i].BaseTable) && (r.IsNew ? r.Changed[i] : r.Changed[i]))
                .GroupBy(i => data.Columns[i].BaseTable).ToList();
            if (r.IsNew && tables.Count == 0)
                tables = Enumerable.Range(0, data.Columns.Count).Where(i => !string.IsNullOrEmpty(data.Columns[i].BaseTable)).GroupBy(i => data.Columns[i].BaseTable).Take(1).ToList();
            foreach (var g in tables)
            {
                var first = data.Columns[g.First()];
                var prms = new List<MySqlParameter>();
                var cols = g.Where(i => r.Changed[i]).ToList();
                if (r.IsNew)
                {
                    string sql = "INSERT INTO " + TableOf(first) + " (" + string.Join(", ", cols.Select(i => Q(data.Columns[i].BaseColumn))) + ") VALUES ("
                        + string.Join(", ", cols.Select(i => { string p = "@v" + prms.Count; prms.Add(new MySqlParameter(p, Param(r.Values[i]))); return p; })) + "); SELECT LAST_INSERT_ID()";
                    var res = data.Conn.Run(sql, prms, 0, out _);
                    int ai = data.Columns.FindIndex(c => c.BaseTable == first.BaseTable && c.AutoIncrement);
                    if (ai >= 0 && !r.Changed[ai] && res.Count > 0 && res[0].Rows.Count > 0)
                        r.Values[ai] = AdoUtil.Coerce(res[0].Rows[0][0], data.Columns[ai].ClrType);
                    Reread(r, first);
                }
                else
                {
                    if (cols.Count == 0) continue;
                    string set = string.Join(", ", cols.Select(i => { string p = "@v" + prms.Count; prms.Add(new MySqlParameter(p, Param(r.Values[i]))); return Q(data.Columns[i].BaseColumn) + " = " + p; }));
                    var keys = KeyColumns(first.BaseTable, first.BaseSchema);
                    string sql = "UPDATE " + TableOf(first) + " SET " + set + " WHERE " + Where(keys, r.Original ?? r.Values, prms) + " LIMIT 1";
                    data.Conn.Exec(sql, prms, out int n);
                    if (n == 0) throw data.Conn.Record(new InvalidOperationException("Row cannot be located for updating. Some values may have been changed since it was last read."));
                }
            }
            Accept(r);
        }

        /// <summary>Reads an inserted row back by its key, so defaults and computed values show.</summary>
        private void Reread(Row r, ColumnInfo first)
        {
            var keys = KeyColumns(first.BaseTable, first.BaseSchema);
            if (keys.Count == 0 || keys.Any(k => AdoUtil.IsMissing(r.Values[k]))) return;
            var cols = Enumerable.Range(0, data.Columns.Count).Where(i => data.Columns[i].BaseTable == first.BaseTable).ToList();
            var prms = new List<MySqlParameter>();
            string sql = "SELECT " + string.Join(", ", cols.Select(i => Q(data.Columns[i].BaseColumn))) + " FROM " + TableOf(first) + " WHERE " + Where(keys, r.Values, prms) + " LIMIT 1";
            var res = data.Conn.Run(sql, prms, 0, out _);
            if (res.Count == 0 || res[0].Rows.Count == 0) return;
            for (int k = 0; k < cols.Count; k++) r.Values[cols[k]] = res[0].Rows[0][k];
        }

        private void Accept(Row r)
        {
            r.IsNew = false; r.Original = null; r.Pending = false; r.Changed = new bool[r.Values.Length];
        }

        private void WriteDelete(Row r)
        {
            if (data.Conn == null) return;
            foreach (var g in Enumerable.Range(0, data.Columns.Count).Where(i => !string.IsNullOrEmpty(data.Columns[i].BaseTable)).GroupBy(i => data.Columns[i].BaseTable).Take(1))
            {
                var first = data.Columns[g.First()];
                var prms = new List<MySqlParameter>();
                string sql = "DELETE FROM " + TableOf(first) + " WHERE " + Where(KeyColumns(first.BaseTable, first.BaseSchema), r.Original ?? r.Values, prms) + " LIMIT 1";
                data.Conn.Exec(sql, prms, out int n);
                if (n == 0) throw data.Conn.Record(new InvalidOperationException("Row cannot be located for updating. Some values may have been changed since it was last read."));
            }
        }

        // ---------- re-reading, copies, more results ----------

        public void Requery(int Options = -1)
        {
            Open1();
            if (data.Conn == null || data.Sql == null) return;
            editMode = EditModeEnum.adEditNone;
            var res = data.Conn.Run(data.Sql, Clone(data.Params), MaxRecords, out _);
            data.KeyCache.Clear();
            if (res.Count > 0) data.Load(res[0]);
            fields.Build();
            RebuildView(); pos = 0; gap = false;
        }

        /// <summary>
        /// This re-runs the whole query through Requery, so new rows appear, all unsent changes are
        /// dropped and the position is kept only by index; AffectRecords and ResyncValues are
        /// ignored. ADO's Resync re-reads the existing rows without re-executing the command.
        /// </summary>
        public void Resync(AffectEnum AffectRecords = AffectEnum.AffectAll, ResyncEnum ResyncValues = ResyncEnum.ResyncAllValues)
        {
            int p = pos;
            Requery();
            pos = Math.Min(p, view.Count);
        }

        /// <summary>
        /// Any LockType is accepted here, whereas ADO's Clone takes only adLockUnspecified or
        /// adLockReadOnly.
        /// </summary>
        public Recordset Clone(LockTypeEnum LockType = LockTypeEnum.adLockUnspecified)
        {
            Open1();
            var c = new RecordsetClass { LockType = LockType == LockTypeEnum.adLockUnspecified ? this.LockType : LockType, source = source };
            c.OpenData(data, data.Conn);
            return c;
        }

        /// <summary>
        /// RecordsAffected is always -1 here, whereas ADO reports the count for the statement that
        /// produced the next result.
        /// </summary>
        public Recordset NextRecordset(out object RecordsAffected)
        {
            RecordsAffected = -1;
            if (data == null || data.More.Count == 0) return null;
            var rs = new RecordsetClass();
            var d = new RsData { Conn = data.Conn };
            d.Load(data.More.Dequeue());
            while (data.More.Count > 0) d.More.Enqueue(data.More.Dequeue());
            rs.OpenData(d, data.Conn);
            return rs;
        }

        /// <summary>
        /// Every option counts as supported except the updating ones on a read-only lock, so
        /// adMovePrevious, adBookmark, adSeek and the rest are true for any cursor. ADO answers per
        /// cursor type and provider.
        /// </summary>
        public bool Supports(CursorOptionEnum CursorOptions) =>
            (CursorOptions & (CursorOptionEnum.adAddNew | CursorOptionEnum.adDelete | CursorOptionEnum.adUpdate)) == 0 || LockType != LockTypeEnum.adLockReadOnly;

        public object GetRows(int Rows = -1, object Start = null, object Fields = null)
        {
            Open1(); BeforeMove();
            pos = StartPos(Start); gap = false;
            var cols = AdoUtil.IsMissing(AdoUtil.Plain(Fields)) ? Enumerable.Range(0, data.Columns.Count).ToList()
                     : AdoUtil.List(Fields).Select(f => data.Columns.IndexOf(((FieldClass)fields[f]).Column)).ToList();
            int n = Rows < 0 ? view.Count - Math.Max(pos, 0) : Math.Min(Rows, view.Count - Math.Max(pos, 0));
            if (pos < 0) pos = 0;
            var res = new object[cols.Count, Math.Max(n, 0)];
            for (int r = 0; r < n; r++, pos++)
                for (int c = 0; c < cols.Count; c++) res[c, r] = view[pos].Values[cols[c]];
            return res;
        }

        public string GetString(StringFormatEnum StringFormat = StringFormatEnum.ClipString, int NumRows = -1, string ColumnDelimeter = null, string RowDelimeter = null, string NullExpr = null)
        {
            Open1(); BeforeMove();
            string cd = ColumnDelimeter ?? "\t", rd = RowDelimeter ?? "\r", ne = NullExpr ?? "";
            var sb = new StringBuilder();
            if (pos < 0) pos = 0;
            for (int n = 0; pos < view.Count && (NumRows < 0 || n < NumRows); n++, pos++)
            {
                var v = view[pos].Values;
                sb.Append(string.Join(cd, v.Select(x => AdoUtil.IsMissing(x) ? ne : AdoUtil.Str(x)))).Append(rd);
            }
            return sb.ToString();
        }

        // ---------- persistence (Save/Open of a file: an XML rowset) ----------

        public void Save(object Destination, PersistFormatEnum PersistFormat = PersistFormatEnum.PersistADTG)
        {
            // PersistFormat is ignored: the output is always this plain XML of fields and rows,
            // neither ADTG nor ADO's XML rowset format.
            Open1();
            var d = Unwrap(Destination);
            var sb = new StringBuilder();
            using (var w = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true }))
            {
                w.WriteStartElement("recordset");
                foreach (var c in data.Columns)
                {
                    w.WriteStartElement("field");
                    w.WriteAttributeString("name", c.Name);
                    w.WriteAttributeString("type", ((int)c.Type).ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("clr", c.ClrType.FullName);
                    w.WriteAttributeString("size", c.Size.ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                }
                // Every undeleted buffered row is written, whatever the Filter, whereas ADO saves
                // only the rows the current Filter lets through.
                foreach (var r in data.All.Where(x => !x.Deleted))
                {
                    w.WriteStartElement("row");
                    foreach (var v in r.Values)
                    {
                        w.WriteStartElement("v");
                        if (AdoUtil.IsMissing(v)) w.WriteAttributeString("null", "1");
                        else if (v is byte[] b) w.WriteString(Convert.ToBase64String(b));
                        else if (v is DateTime dt) w.WriteString(dt.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture));
                        else w.WriteString(AdoUtil.Str(v));
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            if (d is StreamClass st) { st.WriteText(sb.ToString()); return; }
            string file = AdoUtil.Str(d);
            if (file.Length == 0) file = AdoUtil.Str(source);
            if (File.Exists(file)) throw AdoUtil.Fail(AdoUtil.E_FILE, "File '" + file + "' already exists.");
            File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
        }

        private void LoadXml(string xml)
        {
            var doc = new XmlDocument(); doc.LoadXml(xml);
            var d = new RsData();
            foreach (XmlElement f in doc.DocumentElement.SelectNodes("field"))
                d.Columns.Add(new ColumnInfo
                {
                    Name = f.GetAttribute("name"),
                    Type = (DataTypeEnum)int.Parse(f.GetAttribute("type"), CultureInfo.InvariantCulture),
                    ClrType = Type.GetType(f.GetAttribute("clr")) ?? typeof(string),
                    Size = int.Parse(f.GetAttribute("size"), CultureInfo.InvariantCulture),
                });
            foreach (XmlElement r in doc.DocumentElement.SelectNodes("row"))
            {
                var vals = new List<object>();
                int k = 0;
                foreach (XmlElement v in r.SelectNodes("v"))
                {
                    var t = d.Columns[k++].ClrType;
                    if (v.GetAttribute("null") == "1") vals.Add(DBNull.Value);
                    else if (t == typeof(byte[])) vals.Add(Convert.FromBase64String(v.InnerText));
                    else vals.Add(AdoUtil.Coerce(v.InnerText, t));
                }
                d.All.Add(new Row { Values = vals.ToArray(), Changed = new bool[vals.Count], Id = d.NextId++ });
            }
            OpenData(d, null);
        }
    }

    // ---------- fields ----------

    public class FieldClass : Field
    {
        private readonly RecordsetClass rs;
        internal readonly ColumnInfo Column;
        private readonly PropertiesClass props;
        private int chunk; private int chunkRow;
        internal FieldClass(RecordsetClass rs, ColumnInfo c)
        {
            this.rs = rs; Column = c;
            props = new PropertiesClass(("BASETABLENAME", c.BaseTable ?? ""), ("BASECOLUMNNAME", c.BaseColumn ?? c.Name), ("KEYCOLUMN", c.IsKey), ("ISAUTOINCREMENT", c.AutoIncrement));
        }
        private int Idx => rs.data.Columns.IndexOf(Column);

        public Properties Properties => props;
        public string Name => Column.Name;
        public DataTypeEnum Type { get => Column.Type; set => Column.Type = value; }
        public int DefinedSize { get => Column.Size; set => Column.Size = value; }
        public byte Precision { get => Column.Precision; set => Column.Precision = value; }
        public byte NumericScale { get => Column.Scale; set => Column.Scale = value; }
        public object DataFormat { get; set; }
        public int Attributes
        {
            get
            {
                var a = FieldAttributeEnum.adFldUnknownUpdatable | FieldAttributeEnum.adFldUpdatable;
                if (Column.Nullable) a |= FieldAttributeEnum.adFldIsNullable | FieldAttributeEnum.adFldMayBeNull;
                if (Column.IsKey) a |= FieldAttributeEnum.adFldKeyColumn;
                if (Column.Type == DataTypeEnum.adLongVarWChar || Column.Type == DataTypeEnum.adLongVarBinary) a |= FieldAttributeEnum.adFldLong;
                else if (Column.Type != DataTypeEnum.adVarWChar && Column.Type != DataTypeEnum.adVarBinary) a |= FieldAttributeEnum.adFldFixed;
                return (int)a;
            }
            set { Column.Nullable = (value & (int)FieldAttributeEnum.adFldIsNullable) != 0; }
        }
        public object Value { get => rs.GetValue(Idx); set => rs.SetValue(Idx, value); }
        public object OriginalValue { get { var r = rs.Current(); return (r.Original ?? r.Values)[Idx]; } }
        /// <summary>
        /// This returns the buffered value from before the edit, whereas ADO's UnderlyingValue is
        /// the value currently stored in the database.
        /// </summary>
        public object UnderlyingValue => OriginalValue;
        public int ActualSize
        {
            get
            {
                var v = Value;
                if (AdoUtil.IsMissing(v)) return 0;
                if (v is string s) return s.Length;
                if (v is byte[] b) return b.Length;
                return Column.Size;
            }
        }
        public void AppendChunk(object Data)
        {
            var d = AdoUtil.Plain(Data); var v = Value;
            if (d is byte[] b) Value = AdoUtil.IsMissing(v) ? b : ((byte[])v).Concat(b).ToArray();
            else Value = (AdoUtil.IsMissing(v) ? "" : AdoUtil.Str(v)) + AdoUtil.Str(d);
        }
        public object GetChunk(int Length)
        {
            var r = rs.Current();
            if (chunkRow != r.Id) { chunkRow = r.Id; chunk = 0; }
            var v = r.Values[Idx];
            if (AdoUtil.IsMissing(v)) return DBNull.Value;
            if (v is byte[] b) { var part = b.Skip(chunk).Take(Length).ToArray(); chunk += part.Length; return part.Length == 0 ? (object)DBNull.Value : part; }
            var s = AdoUtil.Str(v);
            if (chunk >= s.Length) return DBNull.Value;
            var t = s.Substring(chunk, Math.Min(Length, s.Length - chunk)); chunk += t.Length; return t;
        }
    }

    public class FieldsClass : AdoList<Field>, Fields
    {
        private readonly RecordsetClass rs;
        internal FieldsClass(RecordsetClass rs) : base(f => f.Name) { this.rs = rs; }

        internal void Build()
        {
            Items.Clear();
            var cols = rs.data?.Columns ?? rs.pending;
            foreach (var c in cols) Items.Add(new FieldClass(rs, c));
        }

        public Field this[object Index] => Get(Index);

        public void Append(string Name, DataTypeEnum Type, int DefinedSize = 0, FieldAttributeEnum Attrib = FieldAttributeEnum.adFldUnspecified, object FieldValue = null)
        {
            // Only an open recordset is refused here, whereas ADO also raises an error once
            // ActiveConnection has been set. FieldValue is ignored.
            if (rs.State == 1) throw AdoUtil.Fail(AdoUtil.E_OPEN, "Operation is not allowed when the object is open.");
            var c = new ColumnInfo { Name = Name, Type = Type, Size = DefinedSize, ClrType = Catalogs.ClrOf(Type) };
            if (Attrib != FieldAttributeEnum.adFldUnspecified) c.Nullable = (Attrib & FieldAttributeEnum.adFldIsNullable) != 0;
            rs.pending.Add(c);
            Build();
        }

        public void Delete(object Index)
        {
            if (rs.State == 1) throw AdoUtil.Fail(AdoUtil.E_OPEN, "Operation is not allowed when the object is open.");
            rs.pending.RemoveAt(IndexOf(Index));
            Build();
        }
    }
}
