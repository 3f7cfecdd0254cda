// Stand-in for SQL Server Compact's SQL dialect: turns the statements the program sends into
// SQLite's. Dates are stored as text 'yyyy-MM-dd HH:mm:ss', which sorts and compares in time order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeTranslate
    {
        internal const string DateForm = "yyyy-MM-dd HH:mm:ss";

        // The forms of the dates in the program's SQL: {ts '...'}, {d '...'} and SqlHelper's
        // 'yyyyMMdd HH:mm:ss'.
        private static readonly string[] DateForms = { DateForm, "yyyy-MM-dd", "yyyyMMdd HH:mm:ss" };

        // One pass, left to right: a string literal is taken whole, so nothing inside it changes.
        private static readonly Regex Token = new Regex(
            @"'(?:[^']|'')*'" +                                 // 'literal'
            @"|\{\s*(?:ts|d)\s*'(?<escaped>[^']*)'\s*\}" +      // {ts '...'} or {d '...'}
            @"|\binformation_schema\.tables\b",
            RegexOptions.IgnoreCase);

        private static readonly Regex SqlHelperDate = new Regex(@"^'\d{8} \d\d:\d\d:\d\d'$");

        private static readonly Regex TableDefinition = new Regex(@"^\s*create\s+table\b", RegexOptions.IgnoreCase);

        private static readonly Regex Identity = new Regex(
            @"\bint\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)\s+primary\s+key", RegexOptions.IgnoreCase);

        // A column name and its type, e.g. "(sent BIT" or ", contractid nchar(7)".
        private static readonly Regex ColumnType = new Regex(
            @"(?<head>[(,]\s*\w+\s+)(?<type>[a-z]+)(?:\s*\(\s*\d+\s*\))?", RegexOptions.IgnoreCase);

        // The program's SQL Server Compact types to SQLite's. Text compares without case, as in
        // SQL Server Compact.
        private static readonly Dictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "nchar", "TEXT COLLATE NOCASE" }, { "nvarchar", "TEXT COLLATE NOCASE" }, { "datetime", "TEXT" },
            { "bit", "INTEGER" }, { "int", "INTEGER" }, { "float", "REAL" }, { "image", "BLOB" },
        };

        internal static string Sql(string sql)
        {
            sql = Token.Replace(sql ?? "", m =>
            {
                if (m.Groups["escaped"].Success)
                    return Quote(m.Groups["escaped"].Value);
                if (m.Value.StartsWith("'"))
                    return SqlHelperDate.IsMatch(m.Value) ? Quote(m.Value.Substring(1, m.Value.Length - 2)) : m.Value;
                return "(SELECT name COLLATE NOCASE AS table_name FROM sqlite_master WHERE type = 'table')";
            });

            if (TableDefinition.IsMatch(sql))
            {
                sql = Identity.Replace(sql, "INTEGER PRIMARY KEY AUTOINCREMENT");
                sql = ColumnType.Replace(sql, m =>
                {
                    string type;
                    return Types.TryGetValue(m.Groups["type"].Value, out type) ? m.Groups["head"].Value + type : m.Value;
                });
            }
            return sql;
        }

        // A date written in the stored form; text that is not a date stays as it is.
        private static string Quote(string text)
        {
            DateTime date;
            if (TryParseDate(text, out date))
                text = date.ToString(DateForm, CultureInfo.InvariantCulture);
            return "'" + text + "'";
        }

        // A parameter value as SQLite is to store it.
        internal static object Value(object value)
        {
            if (value is DateTime)
                return ((DateTime)value).ToString(DateForm, CultureInfo.InvariantCulture);
            if (value is bool)
                return (bool)value ? 1 : 0;
            return value ?? DBNull.Value;
        }

        private static bool TryParseDate(string text, out DateTime date)
        {
            return DateTime.TryParseExact(text.Trim(), DateForms, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }
    }
}
