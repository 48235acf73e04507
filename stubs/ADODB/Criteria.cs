// Stand-in for ADO's client cursor criteria: the Filter/Find expressions (name op value, AND/OR, parentheses, LIKE with * or %).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Xs2Ado.Ado
{
    internal sealed class Criteria
    {
        private readonly string s; private int i;
        private readonly Func<string, int> column;
        private Criteria(string s, Func<string, int> column) { this.s = s; this.column = column; }

        /// <summary>Parses a criteria string into a test of a row's values; column() maps a field name to its index (−1: unknown).</summary>
        internal static Func<object[], bool> Parse(string text, Func<string, int> column)
        {
            var c = new Criteria(text, column);
            var f = c.Or();
            c.Ws();
            if (c.i < c.s.Length) throw c.Bad();
            return f;
        }

        private Exception Bad() => AdoUtil.Fail(AdoUtil.E_ARG, "Arguments are of the wrong type, are out of acceptable range, or are in conflict with one another. (" + s + ")");
        private void Ws() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }
        private bool Word(string w)
        {
            Ws();
            if (string.Compare(s, i, w, 0, w.Length, StringComparison.OrdinalIgnoreCase) == 0
                && (i + w.Length >= s.Length || !char.IsLetterOrDigit(s[i + w.Length])))
            { i += w.Length; return true; }
            return false;
        }

        private Func<object[], bool> Or()
        {
            var l = And();
            // Here AND binds tighter than OR, and any grouping in parentheses is accepted. ADO's
            // Filter gives the two no precedence and refuses an OR group joined to another clause
            // by AND.
            while (Word("OR")) { var a = l; var b = And(); l = r => a(r) || b(r); }
            return l;
        }

        private Func<object[], bool> And()
        {
            var l = Factor();
            while (Word("AND")) { var a = l; var b = Factor(); l = r => a(r) && b(r); }
            return l;
        }

        private Func<object[], bool> Factor()
        {
            Ws();
            if (i < s.Length && s[i] == '(') { i++; var e = Or(); Ws(); if (i >= s.Length || s[i] != ')') throw Bad(); i++; return e; }
            string name = Name();
            int col = column(name);
            if (col < 0) throw AdoUtil.Fail(AdoUtil.E_NOT_FOUND, "Item cannot be found in the collection corresponding to the requested name or ordinal. (" + name + ")");
            Ws();
            if (Word("IS"))
            {
                bool not = Word("NOT");
                if (!Word("NULL")) throw Bad();
                return r => AdoUtil.IsMissing(r[col]) != not;
            }
            bool notLike = false;
            string op;
            if (Word("NOT")) { if (!Word("LIKE")) throw Bad(); notLike = true; op = "LIKE"; }
            else if (Word("LIKE")) op = "LIKE";
            else
            {
                int st = i; while (i < s.Length && "<>=!".IndexOf(s[i]) >= 0) i++;
                op = s.Substring(st, i - st);
                if (op.Length == 0) throw Bad();
            }
            object val = Value();
            if (op == "LIKE")
            {
                // Here * and % may stand anywhere in the pattern, whereas ADO's Filter allows them
                // only at the end of the pattern or at both ends.
                string pat = "^" + Regex.Escape(AdoUtil.Str(val)).Replace("\\*", ".*").Replace("%", ".*").Replace("_", ".") + "$";
                var rx = new Regex(pat, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                return r => !AdoUtil.IsMissing(r[col]) && rx.IsMatch(AdoUtil.Str(r[col]).TrimEnd()) != notLike;
            }
            if (val == null)
                return op == "=" ? (Func<object[], bool>)(r => AdoUtil.IsMissing(r[col])) : r => !AdoUtil.IsMissing(r[col]);
            switch (op)
            {
                case "=": return r => !AdoUtil.IsMissing(r[col]) && AdoUtil.Compare(r[col], val) == 0;
                case "<>": case "!=": return r => AdoUtil.IsMissing(r[col]) || AdoUtil.Compare(r[col], val) != 0;
                case "<": return r => !AdoUtil.IsMissing(r[col]) && AdoUtil.Compare(r[col], val) < 0;
                case ">": return r => !AdoUtil.IsMissing(r[col]) && AdoUtil.Compare(r[col], val) > 0;
                case "<=": return r => !AdoUtil.IsMissing(r[col]) && AdoUtil.Compare(r[col], val) <= 0;
                case ">=": return r => !AdoUtil.IsMissing(r[col]) && AdoUtil.Compare(r[col], val) >= 0;
            }
            throw Bad();
        }

        private string Name()
        {
            Ws();
            if (i < s.Length && (s[i] == '[' || s[i] == '`' || s[i] == '"'))
            {
                char close = s[i] == '[' ? ']' : s[i];
                int e = s.IndexOf(close, i + 1); if (e < 0) throw Bad();
                string n = s.Substring(i + 1, e - i - 1); i = e + 1; return n;
            }
            int st = i; while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '.')) i++;
            if (i == st) throw Bad();
            return s.Substring(st, i - st);
        }

        private object Value()
        {
            Ws();
            if (i >= s.Length) throw Bad();
            char c = s[i];
            if (c == '\'' || c == '"' || c == '#')
            {
                var sb = new StringBuilder(); i++;
                while (i < s.Length)
                {
                    if (s[i] == c) { if (c != '#' && i + 1 < s.Length && s[i + 1] == c) { sb.Append(c); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                if (c == '#') { var d = AdoUtil.ToDate(sb.ToString()); if (!d.HasValue) throw Bad(); return d.Value; }
                return sb.ToString();
            }
            if (Word("NULL")) return null;
            int st = i; while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != ')') i++;
            string t = s.Substring(st, i - st);
            if (decimal.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out var n)) return n;
            return t;
        }
    }
}
