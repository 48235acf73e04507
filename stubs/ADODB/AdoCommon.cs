// Stand-in for the ADO COM interop (Xs2Ado.Ado): collections, properties, errors and value helpers shared by the coclasses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Xs2Ado.Ado
{
    internal static class AdoUtil
    {
        internal const int E_FAIL_SQL = unchecked((int)0x80040E14);      // DB_E_ERRORSINCOMMAND
        internal const int E_BOF_EOF = unchecked((int)0x800A0BCD);       // adErrNoCurrentRecord
        internal const int E_NOT_FOUND = unchecked((int)0x800A0CC1);     // adErrItemNotFound
        internal const int E_CLOSED = unchecked((int)0x800A0E78);        // adErrObjectClosed
        internal const int E_ARG = unchecked((int)0x800A0BB9);           // adErrInvalidArgument
        internal const int E_OPEN = unchecked((int)0x800A0E79);          // adErrObjectOpen
        internal const int E_FILE = unchecked((int)0x800A0BBC);          // adErrWriteFile

        internal static COMException Fail(int hr, string msg) => new COMException(msg, hr);

        internal static bool IsMissing(object o) => o == null || o is Missing || o is DBNull;

        /// <summary>Turns X# wrapper values (__Usual, __Array, __Date …) that reach the stand-in into plain .NET values.</summary>
        internal static object Plain(object o)
        {
            if (o == null || o is Missing) return o;
            var t = o.GetType();
            if (t.IsPrimitive || o is string || o is decimal || o is DateTime || o is byte[] || o is DBNull || o is Guid) return o;
            string n = t.Name;
            if (n == "__Usual")
            {
                var m = t.GetMethod("ToObject", BindingFlags.Public | BindingFlags.Static, null, new[] { t }, null);
                return m != null ? Plain(m.Invoke(null, new[] { o })) : o;
            }
            if (n == "__Date")
            {
                var m = t.GetMethod("ToDateTime", Type.EmptyTypes);
                if (m != null) return m.Invoke(o, null);
                var op = t.GetMethod("op_Explicit", new[] { t });
                if (op != null && op.ReturnType == typeof(DateTime)) return op.Invoke(null, new[] { o });
                return o;
            }
            if (n == "__Float" || n == "__Currency")
            {
                var p = t.GetProperty("Value");
                if (p != null) return p.GetValue(o);
            }
            if (n == "__Symbol" || n == "__Psz") return o.ToString();
            return o;
        }

        /// <summary>Values of an array-like argument (object[], __Array, IEnumerable); a single value gives one element.</summary>
        internal static List<object> List(object o)
        {
            var res = new List<object>();
            o = Plain(o);
            if (IsMissing(o)) return res;
            if (o is string || !(o is IEnumerable e)) { res.Add(o); return res; }
            if (o is Array a && a.Rank == 2)
            {
                foreach (var x in a) res.Add(Plain(x));
                return res;
            }
            foreach (var x in e) res.Add(Plain(x));
            return res;
        }

        internal static string Str(object o)
        {
            o = Plain(o);
            if (o == null || o is DBNull || o is Missing) return "";
            if (o is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return o.ToString();
        }

        /// <summary>Compares like SQL Server's default collation: case-insensitive, trailing blanks ignored; numbers and dates by value.</summary>
        internal static int Compare(object a, object b)
        {
            a = Plain(a); b = Plain(b);
            bool an = IsMissing(a), bn = IsMissing(b);
            if (an || bn) return an && bn ? 0 : (an ? -1 : 1);
            if (IsNumber(a) && IsNumber(b)) return Convert.ToDecimal(a).CompareTo(Convert.ToDecimal(b));
            if (a is DateTime da) { var db = ToDate(b); if (db.HasValue) return da.CompareTo(db.Value); }
            if (b is DateTime) return -Compare(b, a);
            if (a is bool ba) return ba.CompareTo(ToBool(b));
            if (b is bool) return -Compare(b, a);
            if (IsNumber(a) && decimal.TryParse(Str(b), NumberStyles.Any, CultureInfo.InvariantCulture, out var nb)) return Convert.ToDecimal(a).CompareTo(nb);
            if (IsNumber(b) && decimal.TryParse(Str(a), NumberStyles.Any, CultureInfo.InvariantCulture, out var na)) return na.CompareTo(Convert.ToDecimal(b));
            // Strings compare by code point after case folding, so unlike SQL Server's
            // culture-aware default collations, "ä" sorts after "z" here rather than next to "a".
            return string.Compare(Str(a).TrimEnd(), Str(b).TrimEnd(), StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsNumber(object o) => o is byte || o is sbyte || o is short || o is ushort || o is int || o is uint
            || o is long || o is ulong || o is float || o is double || o is decimal;

        internal static bool ToBool(object o)
        {
            if (o is bool b) return b;
            if (IsNumber(o)) return Convert.ToDecimal(o) != 0;
            var s = Str(o).Trim();
            return s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "1" || s.Equals("yes", StringComparison.OrdinalIgnoreCase);
        }

        internal static DateTime? ToDate(object o)
        {
            o = Plain(o);
            if (o is DateTime d) return d;
            var s = Str(o).Trim().Trim('#', '\'');
            string[] fmts = { "dd.MM.yyyy", "dd.MM.yyyy HH:mm:ss", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyyMMdd", "MM/dd/yyyy", "MM/dd/yyyy HH:mm:ss", "yyyy-MM-ddTHH:mm:ss" };
            if (DateTime.TryParseExact(s, fmts, CultureInfo.InvariantCulture, DateTimeStyles.None, out var r)) return r;
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out r) ? r : (DateTime?)null;
        }

        /// <summary>Coerces a value to a column's .NET type as ADO coerces variants; leaves it unchanged when that fails.</summary>
        internal static object Coerce(object v, Type t)
        {
            v = Plain(v);
            if (v == null || v is Missing) return DBNull.Value;
            if (v is DBNull || t == null || t == typeof(object) || t.IsInstanceOfType(v)) return v;
            try
            {
                if (t == typeof(DateTime)) { var d = ToDate(v); return d.HasValue ? (object)d.Value : v; }
                if (t == typeof(bool)) return ToBool(v);
                if (t == typeof(Guid)) return Guid.Parse(Str(v));
                if (t == typeof(string)) return Str(v);
                if (v is string s && s.Trim().Length == 0 && t.IsValueType) return DBNull.Value;
                return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            }
            catch (Exception) { return v; }
        }
    }

    /// <summary>Named, ordered collection; the index is a 0-based number or a name (case ignored, as in ADO).</summary>
    public class AdoList<T> : IEnumerable where T : class
    {
        internal readonly List<T> Items = new List<T>();
        private readonly Func<T, string> nameOf;
        internal AdoList(Func<T, string> nameOf) { this.nameOf = nameOf; }

        public virtual int Count => Items.Count;
        /// <summary>
        /// Refresh does nothing in this stub; in ADO it reloads the collection's items from the
        /// provider.
        /// </summary>
        public virtual void Refresh() { }
        public virtual IEnumerator GetEnumerator() => Items.GetEnumerator();

        internal int IndexOf(object index, bool throwIfMissing = true)
        {
            index = AdoUtil.Plain(index);
            if (AdoUtil.IsNumber(index))
            {
                int i = Convert.ToInt32(index);
                if (i >= 0 && i < Items.Count) return i;
            }
            else if (index != null)
            {
                string s = AdoUtil.Str(index);
                for (int i = 0; i < Items.Count; i++)
                    if (string.Equals(nameOf(Items[i]), s, StringComparison.OrdinalIgnoreCase)) return i;
            }
            if (throwIfMissing)
                throw AdoUtil.Fail(AdoUtil.E_NOT_FOUND, "Item cannot be found in the collection corresponding to the requested name or ordinal.");
            return -1;
        }

        internal T Get(object index) => Items[IndexOf(index)];
    }

    public class PropertyClass : Property
    {
        private object value;
        internal PropertyClass(string name, object value, DataTypeEnum type = DataTypeEnum.adVariant) { Name = name; this.value = value; Type = type; Attributes = 1536; }
        public object Value { get => value; set => this.value = AdoUtil.Plain(value); }
        public string Name { get; }
        public DataTypeEnum Type { get; }
        public int Attributes { get; set; }
    }

    public class PropertiesClass : AdoList<Property>, Properties
    {
        internal PropertiesClass(params (string, object)[] props) : base(p => p.Name)
        {
            foreach (var (n, v) in props) Items.Add(new PropertyClass(n, v));
        }
        public Property this[object Index] => Get(Index);
        internal object ValueOf(string name) { int i = IndexOf(name, false); return i < 0 ? null : Items[i].Value; }
        internal void Set(string name, object v)
        {
            int i = IndexOf(name, false);
            if (i < 0) Items.Add(new PropertyClass(name, v)); else Items[i].Value = v;
        }
    }

    public class ErrorClass : Error
    {
        public int Number { get; internal set; }
        public string Source { get; internal set; } = "Microsoft OLE DB Provider for SQL Server";
        public string Description { get; internal set; }
        public string HelpFile { get; internal set; } = "";
        public int HelpContext { get; internal set; }
        public string SQLState { get; internal set; } = "";
        public int NativeError { get; internal set; }
    }

    public class ErrorsClass : AdoList<Error>, Errors
    {
        internal ErrorsClass() : base(e => e.Description) { }
        public Error this[object Index] => Get(Index);
        public void Clear() => Items.Clear();
    }
}
