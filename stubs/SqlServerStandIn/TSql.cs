// Stand-in for SQL Server: rewrites the T-SQL forms that the parts' SQL uses into SQLite's, and adds SQL Server's functions to SQLite.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class TSql
    {
        const RegexOptions IC = RegexOptions.IgnoreCase;

        /// <summary>
        /// Rewrites one batch. String literals are set aside first so that no rewrite touches them.
        /// </summary>
        public static string Translate(string sql)
        {
            List<string> literals = new List<string>();
            string s = Regex.Replace(sql, "'(?:[^']|'')*'", m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0002"; });

            // bigint IDENTITY(1,1) -> SQLite's own row id, which numbers new rows the same way.
            s = Regex.Replace(s, @"\b(?:big)?int\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", IC);
            s = Regex.Replace(s, @"\bdbo\.", "", IC);
            // isnull is a keyword in SQLite; ifnull is its two-argument function.
            s = Regex.Replace(s, @"\bisnull\s*\(", "ifnull(", IC);

            return Regex.Replace(s, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        internal static void RegisterFunctions()
        {
            SqliteFunction.RegisterFunction(typeof(GetDate));
        }

        /// <summary>
        /// GETDATE(): the server's local date and time.
        /// </summary>
        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class GetDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
        }
    }
}
