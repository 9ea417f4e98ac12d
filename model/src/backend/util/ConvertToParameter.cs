/*
 * Turns a list of SQLite parameters into a literal INSERT statement. Each parameter name without
 * its @ becomes a column, and each value becomes a single-quoted literal in the same order.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using util;

namespace backend.util
{
    public static class ConvertToParameter
    {
        public static string ConvertToInsertSQL(string tableName, List<SQLiteParameter> sqliteParameter)
        {
            var preInstert = "INSERT INTO {0} ({1}) VALUES('{2}')";
            List<string> columns = new List<string>();
            List<string> values = new List<string>();
            foreach (var p in sqliteParameter)
            {
                columns.Add(p.ParameterName.Replace("@", ""));
                // Single quotes are doubled, so O'Neil becomes O''Neil. A null Value adds a null
                // entry, which string.Join writes as an empty string.
                values.Add(p.Value?.ToString()?.Replace("'", "''"));
            }
            // The value separator ',' together with the quotes in the template wraps every value.
            // For example, columns a,b with values 1 and x give INSERT INTO T (a,b)
            // VALUES('1','x'), so numbers are quoted as text too.
            return string.Format(preInstert, tableName, string.Join(",", columns.ToArray()), string.Join("','", values.ToArray()));
        }
    }
}
