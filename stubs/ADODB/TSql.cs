// Stand-in for SQL Server's dialect: rewrites the few T-SQL forms the project sends that MariaDB (sql_mode=MSSQL) lacks.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Xs2Ado.Ado
{
    /// <summary>
    /// TOP (n) → LIMIT n; CONVERT(type, x [, style 104/108]) → CAST/STR_TO_DATE/DATE_FORMAT; DATEDIFF(unit, a, b) → TIMESTAMPDIFF;
    /// IF [NOT] EXISTS (q) BEGIN s END → BEGIN NOT ATOMIC IF … THEN s; END IF; END (also IF [NOT] EXISTS (q) s1 ELSE s2); xDATUM ± n → DATE_ADD(xDATUM, INTERVAL ±n DAY);
    /// GETDATE() → NOW(); NEWID() → UUID(); IIF → IF; CHARINDEX → LOCATE; FORMAT(d, 'dd.MM.yyyy') → DATE_FORMAT;
    /// SERVERPROPERTY('ProductVersion') → VERSION(); SUBSTRING(x, 0, n) → LEFT(x, n-1); sp_pkeys 'table' → its key columns;
    /// INFORMATION_SCHEMA.TABLES/COLUMNS → those of the current database; declare @v …; SELECT @v = … (no rows); if c set @v = e → user variables;
    /// STUFF(x, start, len, s) → INSERT, where x may be (SELECT [DISTINCT] a + b FROM … FOR XML PATH('')[, TYPE])[.value(…)]
    /// → (SELECT GROUP_CONCAT([DISTINCT] CONCAT(a, b) SEPARATOR '') FROM …). Schema: IDENTITY(1,1) → AUTO_INCREMENT; varchar(max) → LONGTEXT;
    /// CREATE OR ALTER → CREATE OR REPLACE; SET IDENTITY_INSERT t ON|OFF → DO 0 (MariaDB takes given keys as they are); a + ' ' + b (a string
    /// literal among the terms) → CONCAT(a, ' ', b). String literals are left untouched. A trigger AFTER UPDATE whose statements are
    /// UPDATE a SET c = i.k FROM t a JOIN deleted d ON a.c = d.k JOIN inserted i ON i.key = d.key → FOR EACH ROW UPDATE t SET c = NEW.k WHERE c = OLD.k.
    /// </summary>
    internal static class TSql
    {
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))\s*", RegexOptions.IgnoreCase);

        private static readonly Regex IfExists = new Regex(@"^\s*IF\s+(NOT\s+)?EXISTS\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex BeginEnd = new Regex(@"^\s*BEGIN\s+(.*?);?\s*END\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex DayOffset = new Regex(@"\G\s*([-+])\s*(\d+)(?![\w.])");

        private static readonly Regex PKeys = new Regex(@"^\s*(?:EXEC(?:UTE)?\s+)?sp_pkeys\s+('(?:[^']|'')*')\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex Declare = new Regex(@"^\s*DECLARE\s+(@\w+)\s+(\w+)(\s*\([^)]*\))?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex SelectVar = new Regex(@"^(\s*SELECT\s+)(@\w+)\s*=(?!=)", RegexOptions.IgnoreCase);
        private static readonly Regex IfSet = new Regex(@"^\s*IF\s+(.+?)\s+SET\s+(@\w+)\s*=\s*(.+?)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex SchemaView = new Regex(@"\G\.(TABLES|COLUMNS)\b", RegexOptions.IgnoreCase);
        private static readonly Regex OrAlter = new Regex(@"\G\s+OR\s+ALTER\b", RegexOptions.IgnoreCase);
        private static readonly Regex IdentityInsert = new Regex(@"\G\s+IDENTITY_INSERT\s+[\w.\[\]]+\s+(ON|OFF)\b", RegexOptions.IgnoreCase);
        private static readonly Regex Trigger = new Regex(@"^(?:\s*--[^\n]*\n)*\s*CREATE\s+(OR\s+ALTER\s+)?TRIGGER\s+(\w+)\s+ON\s+(\w+)\s+AFTER\s+UPDATE\s+AS\s+(.+?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex TriggerUpdate = new Regex(@"\G\s*UPDATE\s+(\w+)\s+SET\s+(\w+)\s*=\s*i\.(\w+)\s+FROM\s+(\w+)\s+\1\s+JOIN\s+deleted\s+d\s+ON\s+\1\.\2\s*=\s*d\.(\w+)\s+JOIN\s+inserted\s+i\s+ON\s+i\.(\w+)\s*=\s*d\.\6\s*;?",
            RegexOptions.IgnoreCase);
        private static readonly Regex AliasNext = new Regex(@"\G\s+(?:AS\s+)?(?!(?:WHERE|ORDER|GROUP|HAVING|UNION|JOIN|INNER|LEFT|RIGHT|CROSS|ON)\b)[A-Za-z_]", RegexOptions.IgnoreCase);

        internal static string Translate(string sql)
        {
            if (string.IsNullOrEmpty(sql)) return sql;
            var pk = PKeys.Match(sql);
            if (pk.Success)
                return "SELECT COLUMN_NAME, ORDINAL_POSITION AS KEY_SEQ FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = "
                    + pk.Groups[1].Value + " AND CONSTRAINT_NAME = 'PRIMARY' ORDER BY ORDINAL_POSITION";
            var tr = Trigger.Match(sql);
            if (tr.Success)
            {
                // T-SQL's trigger sees the changed rows in inserted/deleted; MariaDB's runs per row with NEW/OLD
                var sb = new StringBuilder("CREATE " + (tr.Groups[1].Success ? "OR REPLACE " : "") + "TRIGGER " + tr.Groups[2].Value + " AFTER UPDATE ON " + tr.Groups[3].Value + " FOR EACH ROW BEGIN ");
                string body = tr.Groups[4].Value;
                int at = 0;
                for (Match u = TriggerUpdate.Match(body, 0); u.Success && u.Index == at; u = TriggerUpdate.Match(body, at))
                {
                    sb.Append("UPDATE " + u.Groups[4].Value + " SET " + u.Groups[2].Value + " = NEW." + u.Groups[3].Value + " WHERE " + u.Groups[2].Value + " = OLD." + u.Groups[5].Value + "; ");
                    at = u.Index + u.Length;
                }
                if (at > 0 && body.Substring(at).Trim().Length == 0) return sb.Append("END").ToString();
            }
            if (Declare.IsMatch(SplitTop(sql, ';')[0].TrimEnd(';'))) return Variables(sql);
            // IF [NOT] EXISTS (q) BEGIN stmt END → a compound statement (MariaDB runs IF only inside BEGIN NOT ATOMIC … END)
            var m = IfExists.Match(sql);
            if (m.Success)
            {
                int close = Close(sql, m.Length - 1);
                string rest = sql.Substring(close + 1);
                var b = BeginEnd.Match(rest);
                if (b.Success)
                    return "BEGIN NOT ATOMIC IF " + m.Groups[1].Value.ToUpperInvariant() + "EXISTS (" + Seq(sql.Substring(m.Length, close - m.Length)) + ") THEN "
                        + Seq(b.Groups[1].Value) + "; END IF; END";
                int e = TopWord(rest, "ELSE");		// IF … s1 ELSE s2 (single statements)
                if (e >= 0)
                    return "BEGIN NOT ATOMIC IF " + m.Groups[1].Value.ToUpperInvariant() + "EXISTS (" + Seq(sql.Substring(m.Length, close - m.Length)) + ") THEN "
                        + Seq(rest.Substring(0, e).Trim()) + "; ELSE " + Seq(rest.Substring(e + 4).Trim().TrimEnd(';')) + "; END IF; END";
            }
            return Seq(sql);
        }

        /// <summary>A batch with T-SQL variables → MariaDB user variables: declare @v t → SET @v = NULL (of type CHAR for a text type); SELECT @v = x FROM … → SELECT x INTO @v FROM …;
        /// if c set @v = e → SET @v = IF(c, e, @v).</summary>
        private static string Variables(string sql)
        {
            var sb = new StringBuilder();
            foreach (string piece in SplitTop(sql, ';'))
            {
                string st = piece.Trim();
                bool semi = st.EndsWith(";");
                if (semi) st = st.Substring(0, st.Length - 1);
                Match m;
                if ((m = Declare.Match(st)).Success)	// a text variable is text (MariaDB takes an untyped NULL variable as binary)
                    st = "SET " + m.Groups[1].Value + (Regex.IsMatch(m.Groups[2].Value, "^n?(var)?char$|^n?text$", RegexOptions.IgnoreCase) ? " = CAST(NULL AS CHAR)" : " = NULL");
                else if ((m = IfSet.Match(st)).Success) st = "SET " + m.Groups[2].Value + " = IF(" + Seq(m.Groups[1].Value) + ", " + Seq(m.Groups[3].Value) + ", " + m.Groups[2].Value + ")";
                else st = SelectInto(Seq(st));
                if (st.Length > 0) sb.Append(st).Append(semi ? "; " : "");
            }
            return sb.ToString().TrimEnd();
        }

        /// <summary>SELECT @v = expr [FROM …] → SELECT expr INTO @v [FROM …]: assigns and returns no rows, as on SQL Server.</summary>
        private static string SelectInto(string st)
        {
            var m = SelectVar.Match(st);
            if (!m.Success) return st;
            string rest = st.Substring(m.Length);
            int from = TopWord(rest, "FROM");
            return m.Groups[1].Value + (from < 0 ? rest.Trim() + " INTO " + m.Groups[2].Value
                : rest.Substring(0, from).Trim() + " INTO " + m.Groups[2].Value + " " + rest.Substring(from));
        }

        private static string Seq(string s)
        {
            var sb = new StringBuilder();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '\'' || c == '"' || c == '[' || c == '`')
                {
                    int e = SkipQuoted(s, i);
                    sb.Append(s, i, e - i); i = e; continue;
                }
                if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    int e = s.IndexOf('\n', i); if (e < 0) e = s.Length;
                    sb.Append(s, i, e - i); i = e; continue;
                }
                if (c == '(')
                {
                    int e = Close(s, i);
                    sb.Append('(').Append(Seq(s.Substring(i + 1, e - i - 1))).Append(')');
                    i = e + 1; continue;
                }
                if (char.IsLetter(c) || c == '_')
                {
                    int e = i; while (e < s.Length && (char.IsLetterOrDigit(s[e]) || s[e] == '_' || s[e] == '@' || s[e] == '#' || s[e] == '$')) e++;
                    string word = s.Substring(i, e - i);
                    bool qualified = i > 0 && s[i - 1] == '.';
                    // INFORMATION_SCHEMA.TABLES/COLUMNS: SQL Server's views show the current database only
                    var v = !qualified && word.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase) ? SchemaView.Match(s, e) : null;
                    if (v != null && v.Success)
                    {
                        sb.Append("(SELECT * FROM information_schema." + v.Groups[1].Value + " WHERE TABLE_SCHEMA = DATABASE())"
                            + (AliasNext.IsMatch(s, e + v.Length) ? "" : " AS " + v.Groups[1].Value));
                        i = e + v.Length; continue;
                    }
                    Match k;
                    if (!qualified && word.Equals("CREATE", StringComparison.OrdinalIgnoreCase) && (k = OrAlter.Match(s, e)).Success)
                    { sb.Append("CREATE OR REPLACE"); i = e + k.Length; continue; }
                    if (!qualified && word.Equals("SET", StringComparison.OrdinalIgnoreCase) && (k = IdentityInsert.Match(s, e)).Success)
                    { sb.Append("DO 0"); i = e + k.Length; continue; }
                    int p = e; while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
                    if (!qualified && p < s.Length && s[p] == '(')
                    {
                        int q = Close(s, p);
                        var args = Split(s.Substring(p + 1, q - p - 1));
                        string rep = Function(word, args);
                        if (rep != null) { sb.Append(rep); i = q + 1; continue; }
                    }
                    // <…DATUM> ± n: days added to a date column (T-SQL date arithmetic)
                    var d = word.EndsWith("DATUM", StringComparison.OrdinalIgnoreCase) && !qualified ? DayOffset.Match(s, e) : null;
                    if (d != null && d.Success) { sb.Append("DATE_ADD(" + word + ", INTERVAL " + (d.Groups[1].Value == "-" ? "-" : "") + d.Groups[2].Value + " DAY)"); i = e + d.Length; continue; }
                    sb.Append(word); i = e; continue;
                }
                sb.Append(c); i++;
            }
            return Tops(Concats(sb.ToString()));
        }

        /// <summary>a + b + … at this level where one of the terms is a string literal: T-SQL joins strings with +, MariaDB adds numbers → CONCAT(a, b, …).</summary>
        private static string Concats(string s)
        {
            if (s.IndexOf('+') < 0 || s.IndexOf('\'') < 0) return s;
            var sb = new StringBuilder();
            int i = 0;
            while (i < s.Length)
            {
                int e = Term(s, i);
                if (e == i) { sb.Append(s[i]); i++; continue; }
                var terms = new List<string> { s.Substring(i, e - i) };
                bool text = s[i] == '\'';
                int end = e;
                while (true)
                {
                    int p = end; while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
                    if (p >= s.Length || s[p] != '+') break;
                    p++; while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
                    int q = Term(s, p);
                    if (q == p) break;
                    terms.Add(s.Substring(p, q - p));
                    text |= s[p] == '\'';
                    end = q;
                }
                sb.Append(terms.Count > 1 && text ? "CONCAT(" + string.Join(", ", terms) + ")" : s.Substring(i, end - i));
                i = end;
            }
            return sb.ToString();
        }

        /// <summary>The end of the term starting at i (a string literal, a name or number with its call parentheses, a parenthesis), else i.</summary>
        private static int Term(string s, int i)
        {
            if (i >= s.Length) return i;
            char c = s[i];
            if (c == '\'' || c == '"' || c == '[' || c == '`') return SkipQuoted(s, i);
            if (c == '(') return Close(s, i) + 1;
            if (!char.IsLetterOrDigit(c) && c != '_' && c != '@') return i;
            int e = i; while (e < s.Length && (char.IsLetterOrDigit(s[e]) || s[e] == '_' || s[e] == '@' || s[e] == '#' || s[e] == '$' || s[e] == '.')) e++;
            int p = e; while (p < s.Length && char.IsWhiteSpace(s[p])) p++;
            return p < s.Length && s[p] == '(' && !Keywords.Contains(s.Substring(i, e - i)) ? Close(s, p) + 1 : e;
        }

        private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SELECT", "DISTINCT", "FROM", "WHERE", "AND", "OR", "NOT", "IN", "ON", "AS", "IS", "LIKE", "BETWEEN", "EXISTS", "VALUES", "SET",
              "CASE", "WHEN", "THEN", "ELSE", "END", "BY", "HAVING", "JOIN", "INTO", "UNION", "ALL", "ANY", "SOME", "IF", "RETURN" };

        private static string Function(string name, List<string> a)
        {
            switch (name.ToUpperInvariant())
            {
                case "GETDATE": return a.Count == 0 ? "NOW()" : null;
                case "NEWID": return a.Count == 0 ? "UUID()" : null;
                case "IIF": return a.Count == 3 ? "IF(" + Seq(a[0]) + "," + Seq(a[1]) + "," + Seq(a[2]) + ")" : null;
                case "CHARINDEX": return a.Count >= 2 ? "LOCATE(" + string.Join(",", a.ConvertAll(Seq)) + ")" : null;
                case "SERVERPROPERTY": return "VERSION()";
                case "IDENTITY": return "AUTO_INCREMENT";
                case "VARCHAR": case "NVARCHAR": return a.Count == 1 && a[0].Trim().Equals("max", StringComparison.OrdinalIgnoreCase) ? "LONGTEXT" : null;
                case "STUFF":
                    if (a.Count != 4) return null;
                    return "INSERT(" + (ForXmlPath(a[0]) ?? Seq(a[0])) + "," + Seq(a[1]) + "," + Seq(a[2]) + "," + Seq(a[3]) + ")";
                case "SUBSTRING":
                    // T-SQL counts a start below 1 into the length; MariaDB returns '' there.
                    if (a.Count == 3 && int.TryParse(a[1].Trim(), out int st) && st < 1 && int.TryParse(a[2].Trim(), out int ln))
                        return "LEFT(" + Seq(a[0]) + "," + Math.Max(0, st + ln - 1) + ")";
                    return null;
                case "DATEDIFF":
                    if (a.Count != 3) return null;
                    return "TIMESTAMPDIFF(" + Unit(a[0]) + "," + Seq(a[1]) + "," + Seq(a[2]) + ")";
                case "FORMAT":
                    if (a.Count != 2 || !a[1].Trim().StartsWith("'")) return null;
                    return "DATE_FORMAT(" + Seq(a[0]) + ",'" + DateFormat(a[1].Trim().Trim('\'')) + "')";
                case "CONVERT":
                    if (a.Count < 2) return null;
                    string type = a[0].Trim();
                    var tm = Regex.Match(type, @"^\[?(\w+)\]?\s*(\(\s*(\d+|max)\s*(,\s*\d+\s*)?\))?$", RegexOptions.IgnoreCase);
                    if (!tm.Success) return null;
                    string bt = tm.Groups[1].Value.ToLowerInvariant();
                    string len = tm.Groups[3].Value;
                    string x = Seq(a[1]);
                    string style = a.Count > 2 ? a[2].Trim() : "";
                    bool isChar = bt.Contains("char") || bt == "text";
                    if (style.Length > 0)
                    {
                        string fmt = style == "104" ? "%d.%m.%Y" : style == "108" ? "%H:%i:%s" : style == "112" ? "%Y%m%d"
                                   : style == "120" ? "%Y-%m-%d %H:%i:%s" : style == "103" ? "%d/%m/%Y" : null;
                        if (fmt != null)
                        {
                            if (isChar)
                            {
                                string r = "DATE_FORMAT(" + x + ",'" + fmt + "')";
                                return len != "" && len != "max" ? "LEFT(" + r + "," + len + ")" : r;
                            }
                            if (bt == "date") return "STR_TO_DATE(" + x + ",'" + fmt + "')";
                            if (bt.StartsWith("datetime") || bt == "smalldatetime") return "STR_TO_DATE(" + x + ",'" + fmt + "')";
                        }
                    }
                    return "CAST(" + x + " AS " + CastType(bt, len, tm.Groups[4].Value) + ")";
            }
            return null;
        }

        private static readonly Regex XmlPath = new Regex(@"^\s*\(\s*SELECT\s+(DISTINCT\s+)?(.+?)\s+(FROM\s.+?)\s+FOR\s+XML\s+PATH\s*\(\s*''\s*\)\s*(?:,\s*TYPE\s*)?\)\s*(?:\.\s*value\s*\(.*\))?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>(SELECT [DISTINCT] a + b FROM … FOR XML PATH('')[, TYPE])[.value('.', …)]: the rows' texts joined without separator.</summary>
        private static string ForXmlPath(string x)
        {
            var m = XmlPath.Match(x);
            if (!m.Success) return null;
            var parts = SplitTop(m.Groups[2].Value, '+').ConvertAll(t => Seq(t.EndsWith("+") ? t.Substring(0, t.Length - 1) : t).Trim());
            string expr = parts.Count > 1 ? "CONCAT(" + string.Join(", ", parts) + ")" : parts[0];
            return "(SELECT GROUP_CONCAT(" + m.Groups[1].Value.ToUpperInvariant() + expr + " ORDER BY " + expr + " SEPARATOR '') " + Seq(m.Groups[3].Value) + ")";
        }

        private static string CastType(string bt, string len, string scale)
        {
            switch (bt)
            {
                case "date": return "DATE";
                case "datetime": case "datetime2": case "smalldatetime": return "DATETIME";
                case "time": return "TIME";
                case "int": case "bigint": case "smallint": case "tinyint": case "bit": return "SIGNED";
                case "float": case "real": return "DOUBLE";
                case "decimal": case "numeric": case "money": return "DECIMAL" + (len != "" ? "(" + len + scale + ")" : "(19,4)");
                default: return len != "" && len != "max" ? "CHAR(" + len + ")" : "CHAR";
            }
        }

        private static string Unit(string u)
        {
            switch (u.Trim().ToLowerInvariant())
            {
                case "dd": case "d": case "day": return "DAY";
                case "mm": case "m": case "month": return "MONTH";
                case "yy": case "yyyy": case "year": return "YEAR";
                case "hh": case "hour": return "HOUR";
                case "mi": case "n": case "minute": return "MINUTE";
                case "ss": case "s": case "second": return "SECOND";
                case "wk": case "ww": case "week": return "WEEK";
                default: return u.Trim().ToUpperInvariant();
            }
        }

        private static string DateFormat(string f) =>
            f.Replace("yyyy", "%Y").Replace("yy", "%y").Replace("MM", "%m").Replace("dd", "%d")
             .Replace("HH", "%H").Replace("mm", "%i").Replace("ss", "%s");

        /// <summary>SELECT [DISTINCT] TOP n … of each statement at this level → … LIMIT n.</summary>
        private static string Tops(string s)
        {
            if (s.IndexOf("top", StringComparison.OrdinalIgnoreCase) < 0) return s;
            var sb = new StringBuilder();
            foreach (var stmt in SplitTop(s, ';'))
            {
                var m = Top.Match(stmt);
                if (!m.Success) { sb.Append(stmt); continue; }
                string n = m.Groups[2].Success && m.Groups[2].Value != "" ? m.Groups[2].Value : m.Groups[3].Value;
                string rest = stmt.Substring(m.Length);
                bool semi = rest.TrimEnd().EndsWith(";");
                string body = rest.TrimEnd(); if (semi) body = body.Substring(0, body.Length - 1);
                sb.Append(m.Groups[1].Value).Append(body).Append(" LIMIT ").Append(n).Append(semi ? ";" : "");
            }
            return sb.ToString();
        }

        private static int SkipQuoted(string s, int i)
        {
            char open = s[i], close = open == '[' ? ']' : open;
            int j = i + 1;
            while (j < s.Length)
            {
                if (s[j] == close)
                {
                    if (close != ']' && j + 1 < s.Length && s[j + 1] == close) { j += 2; continue; }
                    return j + 1;
                }
                j++;
            }
            return s.Length;
        }

        private static int Close(string s, int open)
        {
            int depth = 0;
            for (int j = open; j < s.Length; j++)
            {
                char c = s[j];
                if (c == '\'' || c == '"' || c == '[' || c == '`') { j = SkipQuoted(s, j) - 1; continue; }
                if (c == '(') depth++;
                else if (c == ')' && --depth == 0) return j;
            }
            return s.Length - 1;
        }

        /// <summary>The position of the keyword at top level (outside quotes and parentheses), or -1.</summary>
        private static int TopWord(string s, string word)
        {
            int depth = 0;
            for (int j = 0; j < s.Length; j++)
            {
                char c = s[j];
                if (c == '\'' || c == '"' || c == '[' || c == '`') { j = SkipQuoted(s, j) - 1; continue; }
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (depth == 0 && string.Compare(s, j, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && (j == 0 || !NameChar(s[j - 1])) && (j + word.Length == s.Length || !NameChar(s[j + word.Length]))) return j;
            }
            return -1;
        }

        private static bool NameChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@';

        /// <summary>Splits at top-level commas (outside quotes and parentheses).</summary>
        private static List<string> Split(string s)
        {
            var res = SplitTop(s, ',');
            for (int i = 0; i < res.Count; i++) if (res[i].EndsWith(",")) res[i] = res[i].Substring(0, res[i].Length - 1);
            if (res.Count == 1 && res[0].Trim() == "") res.Clear();
            return res;
        }

        /// <summary>Splits after each top-level separator (kept at the end of its piece).</summary>
        private static List<string> SplitTop(string s, char sep)
        {
            var res = new List<string>();
            int depth = 0, start = 0;
            for (int j = 0; j < s.Length; j++)
            {
                char c = s[j];
                if (c == '\'' || c == '"' || c == '[' || c == '`') { j = SkipQuoted(s, j) - 1; continue; }
                if (c == '(') depth++;
                else if (c == ')') depth--;
                else if (c == sep && depth == 0) { res.Add(s.Substring(start, j - start + 1)); start = j + 1; }
            }
            res.Add(s.Substring(start));
            return res;
        }
    }
}
