// Part of the SQL Server stand-in (see Program.cs): rewrites the T-SQL the code's literal statements use
// into PostgreSQL. What can be a function or an operator is one, in tsql.sql; this file rewrites only
// the syntax: [name], TOP (n), AS 'alias' and CONVERT(type, x[, style]).
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class Translator
    {
        public static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\[([^\]]+)\]", m => Regex.IsMatch(m.Groups[1].Value, @"^[A-Za-z_][A-Za-z0-9_]*$") ? m.Groups[1].Value : "\"" + m.Groups[1].Value + "\"");
            sql = Regex.Replace(sql, @"\bAS\s*'([^']*)'", "AS \"$1\"", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"\bTOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = sql.Remove(top.Index, top.Length).TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[1].Value;
            return Convert(sql);
        }

        // CONVERT(type, x) becomes CAST(x AS type); CONVERT(type, x, style) becomes tsql_convert(x, style).
        static string Convert(string sql)
        {
            Match m = Regex.Match(sql, @"\bCONVERT\s*\(", RegexOptions.IgnoreCase);
            if (!m.Success) return sql;
            int start = m.Index + m.Length, depth = 0, i = start;
            List<string> args = new List<string>();
            StringBuilder arg = new StringBuilder();
            for (; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '(') depth++;
                if (c == ')' && depth-- == 0) break;
                if (c == ',' && depth == 0) { args.Add(arg.ToString().Trim()); arg.Clear(); continue; }
                arg.Append(c);
            }
            args.Add(arg.ToString().Trim());
            string inner = Convert(args[1]);
            string replacement = args.Count > 2 ? "tsql_convert(" + inner + ", " + args[2] + ")" : "CAST(" + inner + " AS " + args[0] + ")";
            return sql.Substring(0, m.Index) + replacement + Convert(sql.Substring(i + 1));
        }
    }
}
