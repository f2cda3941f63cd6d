// Part of the SQL Server stand-in (see SqlServerStandInFactory.cs): turns the T-SQL that the site sends
// into MariaDB's, by parsing the calls that MariaDB lacks out of the text.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSql
    {
        private static readonly Regex TopOfSplit = new Regex(@"\bselect\s+top\s+(\d+)\s+\*\s+from\s+split\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex ConvertCall = new Regex(@"\bconvert\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex Varchar = new Regex(@"^varchar\s*\(\s*(\d+)\s*\)$", RegexOptions.IgnoreCase);

        public static string ToMariaDb(string sql)
        {
            // select top N * from split(list, 'c'): the first N items of a delimited list, one row each.
            // MariaDB refuses LIMIT in an IN subquery, so the list becomes a JSON array numbered by JSON_TABLE.
            sql = Rewrite(sql, TopOfSplit, (call, args) => args.Count != 2 ? null :
                "select items.item from JSON_TABLE(CONCAT('[\"', REPLACE(" + args[0] + ", " + args[1] + ", '\",\"'), '\"]'), " +
                "'$[*]' COLUMNS(n FOR ORDINALITY, item VARCHAR(4000) PATH '$')) items where items.n <= " + call.Groups[1].Value);
            // CONVERT(VARCHAR(n), date, 106): the date as 'dd Mon yyyy', cut to n characters.
            sql = Rewrite(sql, ConvertCall, (call, args) =>
            {
                Match varchar = Varchar.Match(args[0]);
                return args.Count != 3 || !varchar.Success || args[2] != "106" ? null :
                    "LEFT(DATE_FORMAT(" + args[1] + ", '%d %b %Y'), " + varchar.Groups[1].Value + ")";
            });
            return sql;
        }

        // Replaces each call that the pattern finds (the pattern ends at the call's opening parenthesis)
        // with what replace makes of its arguments; a null from replace leaves the call as it is.
        private static string Rewrite(string sql, Regex pattern, Func<Match, List<string>, string> replace)
        {
            for (Match call = pattern.Match(sql); call.Success; call = pattern.Match(sql, call.Index + 1))
            {
                int close;
                List<string> args = Arguments(sql, call.Index + call.Length, out close);
                string replacement = args == null ? null : replace(call, args);
                if (replacement != null)
                {
                    sql = sql.Substring(0, call.Index) + replacement + sql.Substring(close + 1);
                }
            }
            return sql;
        }

        // The comma-separated arguments from start up to the matching closing parenthesis, whose index
        // goes to close; null when the parentheses don't close.
        private static List<string> Arguments(string sql, int start, out int close)
        {
            List<string> args = new List<string>();
            int depth = 0;
            int from = start;
            bool quoted = false;
            for (close = start; close < sql.Length; close++)
            {
                char c = sql[close];
                if (c == '\'')
                {
                    quoted = !quoted;
                }
                else if (quoted)
                {
                    continue;
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')' && depth-- == 0)
                {
                    args.Add(sql.Substring(from, close - from).Trim());
                    return args;
                }
                else if (c == ',' && depth == 0)
                {
                    args.Add(sql.Substring(from, close - from).Trim());
                    from = close + 1;
                }
            }
            return null;
        }
    }
}
