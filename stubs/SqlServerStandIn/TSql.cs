// Stand-in for SQL Server: rewrites the T-SQL forms that the parts' SQL uses into SQLite's, and adds SQL Server's functions to SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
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
            // CREATE PROCEDURE name @p type, ... AS body: the body is kept, for ProcedureBody.
            Match procedure = Regex.Match(sql, @"^(?:\s*--[^\n]*\n)*\s*create\s+proc(?:edure)?\s+(?:dbo\.)?(\w+)\b.*?\bas\b(.*)$", IC | RegexOptions.Singleline);
            if (procedure.Success)
                return "create table if not exists tsql_procedure (name text primary key collate nocase, body text); "
                    + "insert or replace into tsql_procedure values ('" + procedure.Groups[1].Value + "', '" + procedure.Groups[2].Value.Replace("'", "''") + "')";

            List<string> literals = new List<string>();
            string s = Regex.Replace(sql, "'(?:[^']|'')*'", m => { literals.Add(m.Value); return "\u0001" + (literals.Count - 1) + "\u0002"; });

            // bigint IDENTITY(1,1) -> SQLite's own row id, which numbers new rows the same way.
            s = Regex.Replace(s, @"\b(?:big)?int\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", IC);
            s = Regex.Replace(s, @"\bdbo\.", "", IC);
            // varchar(max) -> varchar: SQLite's text has no length.
            s = Regex.Replace(s, @"\b(n?varchar)\s*\(\s*max\s*\)", "$1", IC);
            // isnull is a keyword in SQLite; ifnull is its two-argument function.
            s = Regex.Replace(s, @"\bisnull\s*\(", "ifnull(", IC);
            // SCOPE_IDENTITY(): the id of the row that this batch inserted last.
            s = Regex.Replace(s, @"\bscope_identity\s*\(\s*\)", "last_insert_rowid()", IC);
            s = Top(s);
            s = Convert(s);
            // [name =] STUFF((SELECT 'c' + x FROM ... [ORDER BY ...] FOR XML PATH('')), 1, 1, ''): x of the rows, in their order, joined by c.
            s = Regex.Replace(s, @"(?:\b(\w+)\s*=\s*)?\bstuff\s*\(\s*\(\s*select\s+(\u0001\d+\u0002)\s*\+\s*(.+?)\s+from\s+(.+?)\s+for\s+xml\s+path\s*\(\s*\u0001\d+\u0002\s*\)\s*\)\s*,\s*1\s*,\s*1\s*,\s*\u0001\d+\u0002\s*\)",
                m => "(select group_concat(v, " + m.Groups[2].Value + ") from (select " + m.Groups[3].Value + " as v from " + m.Groups[4].Value + "))" + (m.Groups[1].Success ? " as " + m.Groups[1].Value : ""), IC | RegexOptions.Singleline);
            // + beside a string literal joins strings.
            s = Regex.Replace(s, @"\+(?=\s*\u0001)|(?<=\u0002\s*)\+", "||");

            return Regex.Replace(s, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>
        /// SELECT [DISTINCT] TOP n ... -> SELECT [DISTINCT] ... LIMIT n, the LIMIT put where that
        /// SELECT ends: at the bracket that closes its sub-query, a ';', a UNION or the end.
        /// </summary>
        static string Top(string s)
        {
            Regex top = new Regex(@"\bselect(\s+distinct)?\s+top\s*\(?\s*(\d+)\s*\)?\s", IC);
            for (Match m = top.Match(s); m.Success; m = top.Match(s))
            {
                int end = m.Index + m.Length, depth = 0;
                for (; end < s.Length; end++)
                {
                    char c = s[end];
                    if (c == '(') depth++;
                    else if (c == ')' && depth-- == 0) break;
                    else if (depth == 0 && (c == ';' || Regex.IsMatch(s.Substring(end), @"^\bunion\b", IC))) break;
                }
                s = s.Substring(0, m.Index) + "select" + m.Groups[1].Value + " " + s.Substring(m.Index + m.Length, end - m.Index - m.Length).TrimEnd()
                    + " LIMIT " + m.Groups[2].Value + " " + s.Substring(end);
            }
            return s;
        }

        /// <summary>
        /// CONVERT(type, value[, style]) -> tsql_convert('type', value[, style]).
        /// </summary>
        static string Convert(string s)
        {
            Regex convert = new Regex(@"\bconvert\s*\(\s*(\w+(?:\s*\(\s*[\w,\s]+\))?)\s*,", IC);
            return convert.Replace(s, m => "tsql_convert('" + m.Groups[1].Value.ToLowerInvariant() + "',");
        }

        /// <summary>
        /// The statements of a stored procedure that CREATE PROCEDURE kept, split at the ';' outside
        /// string literals; SQL Server's error when there is none.
        /// </summary>
        public static IEnumerable<string> ProcedureBody(SqliteConnection connection, string name)
        {
            SqliteCommand cmd = new SqliteCommand("select body from tsql_procedure where name = @name", connection);
            cmd.Parameters.Add(new SqliteParameter("@name", Regex.Replace(name.Trim(), @"^dbo\.", "", IC)));
            object body;
            try { body = cmd.ExecuteScalar(); }
            catch (SqliteException) { body = null; }
            if (body == null) throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            foreach (string statement in Regex.Split((string)body, ";(?=(?:[^']*'[^']*')*[^']*$)"))
                if (statement.Trim() != "") yield return statement;
        }

        internal static void RegisterFunctions()
        {
            SqliteFunction.RegisterFunction(typeof(GetDate));
            SqliteFunction.RegisterFunction(typeof(CharIndex));
            SqliteFunction.RegisterFunction(typeof(TsqlConvert2));
            SqliteFunction.RegisterFunction(typeof(TsqlConvert3));
        }

        const string DateFormat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// SQL Server's CONVERT for the types and styles that the parts use: to text (dates in style
        /// 101 mm/dd/yyyy, 112 yyyymmdd, else "mon dd yyyy hh:miAM"; cut to the type's length), to
        /// datetime (text read in style 101 or as ISO), and to the number types.
        /// </summary>
        public static object ConvertValue(string type, object value, int style)
        {
            if (value == null || value is DBNull) return DBNull.Value;
            string text = System.Convert.ToString(value, Invariant);
            string baseType = Regex.Match(type, @"^\w+").Value;
            switch (baseType)
            {
                case "varchar": case "nvarchar": case "char": case "nchar":
                    DateTime date;
                    if (!(value is string) || !Regex.IsMatch(text, @"^\d{4}-\d{2}-\d{2}") || !DateTime.TryParse(text, Invariant, DateTimeStyles.None, out date))
                    {
                        Match n = Regex.Match(type, @"\(\s*(\d+)\s*\)");
                        int length = n.Success ? int.Parse(n.Groups[1].Value) : 30;
                        return text.Length > length ? text.Substring(0, length) : text;
                    }
                    if (style == 101) return date.ToString("MM/dd/yyyy", Invariant);
                    if (style == 112) return date.ToString("yyyyMMdd", Invariant);
                    return date.ToString("MMM dd yyyy h:mmtt", Invariant);
                case "datetime": case "date": case "smalldatetime":
                    DateTime parsed = style == 101 && DateTime.TryParseExact(text.Trim(), "MM/dd/yyyy", Invariant, DateTimeStyles.None, out parsed)
                        ? parsed : DateTime.Parse(text, Invariant);
                    return (baseType == "date" ? parsed.Date : parsed).ToString(DateFormat, Invariant);
                case "int": case "bigint": case "smallint": case "bit":
                    return (long)decimal.Parse(text.Trim(), NumberStyles.Float, Invariant);
                case "float": case "real":
                    return double.Parse(text.Trim(), NumberStyles.Float, Invariant);
                default: // money, decimal, numeric
                    return (double)decimal.Parse(text.Trim(), NumberStyles.Float, Invariant);
            }
        }

        [SqliteFunction(Name = "tsql_convert", Arguments = 2, FuncType = FunctionType.Scalar)]
        public class TsqlConvert2 : SqliteFunction
        {
            public override object Invoke(object[] args) { return ConvertValue((string)args[0], args[1], 0); }
        }

        [SqliteFunction(Name = "tsql_convert", Arguments = 3, FuncType = FunctionType.Scalar)]
        public class TsqlConvert3 : SqliteFunction
        {
            public override object Invoke(object[] args) { return ConvertValue((string)args[0], args[1], System.Convert.ToInt32(args[2])); }
        }

        /// <summary>
        /// CHARINDEX(find, text): where find first starts in text, from 1, case aside; 0 if it is not there.
        /// </summary>
        [SqliteFunction(Name = "charindex", Arguments = 2, FuncType = FunctionType.Scalar)]
        public class CharIndex : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] == null || args[0] is DBNull || args[1] == null || args[1] is DBNull) return DBNull.Value;
                return (long)System.Convert.ToString(args[1], Invariant).IndexOf(System.Convert.ToString(args[0], Invariant), StringComparison.OrdinalIgnoreCase) + 1;
            }
        }

        /// <summary>
        /// GETDATE(): the server's local date and time.
        /// </summary>
        [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class GetDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return DateTime.Now.ToString(DateFormat, Invariant);
            }
        }
    }
}
