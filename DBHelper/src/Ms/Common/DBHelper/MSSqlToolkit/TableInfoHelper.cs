/*
 * Adds extension methods on MsSqlHelper that read SQL Server table metadata and toggle
 * IDENTITY_INSERT. Names spliced into SQL text pass through QuoteTableName, while names used as
 * values go in as parameters or have single quotes doubled. The read methods swallow errors and
 * return null, an empty string or false, whereas GetIdentityNum and the identity toggles let
 * exceptions reach the caller.
 */
using System.Data;

namespace Ms.Common.DBHelper.MSSqlToolkit
{
    public static class TableInfoHelper
    {
        /// <summary>
        /// 获取表数据和列结构
        /// </summary>
        /// <param name="tbName"></param>
        /// <returns></returns>
        public static DataTable GetTableInfo(this MsSqlHelper helper, string tbName)
        {
            try
            {
                if (helper.ExistsObject(tbName))
                {
                    // WHERE 1 = 2 matches no row, so the table comes back empty but with its
                    // column schema filled in.
                    DataTable tb = helper.GetTable("SELECT * FROM " + QuoteTableName(tbName) + " WHERE 1 = 2");
                    // Naming the table lets it go straight to MSSqlSqlBulkCopy, which uses
                    // TableName as the destination and rejects an empty name or Table.
                    tb.TableName = tbName;
                    return tb;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取InsertSQL中SELECT+FROM之间的语句
        /// </summary>
        /// <returns></returns>
        public static string GetInsertFields(this MsSqlHelper helper, string tbName)
        {
            // The name sits in a string literal, so quotes are doubled and a'b becomes 'a''b'; the
            // IsIdentity filter drops identity columns, which an INSERT can fill only while
            // IDENTITY_INSERT is ON.
            string strSql = "SELECT name FROM syscolumns c WHERE id=OBJECT_ID('" + (tbName ?? "").Replace("'", "''") + "') AND COLUMNPROPERTY(c.id,c.name,'IsIdentity') = 0";
            try
            {
                System.Collections.Generic.List<string> cols = helper.GetAnyCol(strSql, 0, "", "");
                if (cols.Count > 0)
                {
                    // Columns Id (identity), Name and Age give a list such as Name,Age, and both
                    // an empty result and an error give an empty string.
                    return string.Join(",", cols);
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 判断是否存在指定的对象。
        /// </summary>
        /// <param name="objName">要判断的对象名</param>
        public static bool ExistsObject(this MsSqlHelper helper, string objName)
        {
            try
            {
                // OBJECT_ID gives NULL for an unknown name; the name is a parameter, so it is
                // neither bracketed nor quoted.
                object val = helper.ExcuteScalar("SELECT OBJECT_ID(@objName)", new System.Data.SqlClient.SqlParameter("@objName", objName));
                if (val == null || val == System.DBNull.Value)
                    return false;
                int temp;
                // Only a value that parses as a positive int counts as existing, and a failed
                // query also reads as not existing.
                if (!int.TryParse(val.ToString(), out temp))
                    return false;
                else
                    return temp > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 关闭标识，执行此命令后才能向指定表插入标识值
        /// </summary>
        /// <param name="tbName">表名</param>
        /// <param name="tran">所在事物</param>
        public static void CloseIdentity(this MsSqlHelper helper, string tbName, System.Data.SqlClient.SqlTransaction tran = null)
        {
            helper.ExcuteNonQuery("SET IDENTITY_INSERT " + QuoteTableName(tbName) + " ON", tran);
        }

        /// <summary>
        /// 重写标识，执行此命令后会按照创建表时定义的开启标识
        /// </summary>
        /// <param name="tbName">表名</param>
        /// <param name="tran">所在事物</param>
        public static void OpenIdentity(this MsSqlHelper helper, string tbName, System.Data.SqlClient.SqlTransaction tran = null)
        {
            helper.ExcuteNonQuery("SET IDENTITY_INSERT " + QuoteTableName(tbName) + " OFF", tran);
        }

        /// <summary>
        /// 获取下一个标识的值
        /// </summary>
        /// <param name="tbName">要获取的表名</param>
        /// <returns>获取指定表中下一个标识的值</returns>
        public static int GetIdentityNum(this MsSqlHelper helper, string tbName)
        {
            // Reads the identity metadata without inserting a row. For example, if the last
            // identity is 41, the result is 42. A table whose identity has never been used
            // returns the seed value.
            string quotedName = QuoteTableName(tbName);
            string sql = "SELECT CASE WHEN last_value IS NULL THEN CAST(seed_value AS bigint) ELSE CAST(last_value AS bigint) + CAST(increment_value AS bigint) END" +
                " FROM sys.identity_columns WHERE object_id = OBJECT_ID(@tbName)";
            // The bracketed name goes in as a parameter, and OBJECT_ID accepts brackets, so
            // [dbo].[T] resolves like dbo.T.
            object val = helper.ExcuteScalar(sql, new System.Data.SqlClient.SqlParameter("@tbName", quotedName));
            // A table without an identity column, or a missing table, returns no row, so the read
            // is null and the exception follows.
            if (val == null || val == System.DBNull.Value)
                throw new System.Exception("获取下一个标识的值时出错，出错语句：\r\n" + sql);
            // The identity value is numeric, so a value beyond int range makes the Parse throw.
            return int.Parse(val.ToString());
        }

        /// <summary>
        /// Splits a name on dots outside [..] or "..." quoting, trims each part and brackets every
        /// non-empty one, so dbo.My Table gives [dbo].[My Table], [a.b].c gives [a.b].[c], and
        /// db..t gives [db]..[t].
        /// </summary>
        private static string QuoteTableName(string tbName)
        {
            string name = tbName ?? "";
            var parts = new System.Collections.Generic.List<string>();
            var part = new System.Text.StringBuilder();
            char close = '\0';
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (close != '\0')
                {
                    // Inside a quoted run a doubled closer is a literal, so "x""y" yields x"y,
                    // while a single closer ends the run.
                    if (c != close)
                        part.Append(c);
                    else if (i + 1 < name.Length && name[i + 1] == close)
                    {
                        part.Append(c);
                        i++;
                    }
                    else
                        close = '\0';
                }
                else if (c == '[')
                    close = ']';
                else if (c == '"')
                    close = '"';
                else if (c == '.')
                {
                    parts.Add(part.ToString().Trim());
                    part.Clear();
                }
                else
                    part.Append(c);
            }
            // Adds the last part; an unclosed quote runs to the end, so [abc gives [abc].
            parts.Add(part.ToString().Trim());
            for (int i = 0; i < parts.Count; i++)
            {
                // Doubling ] keeps a part like a]b as one identifier, [a]]b].
                if (parts[i].Length > 0)
                    parts[i] = "[" + parts[i].Replace("]", "]]") + "]";
            }
            return string.Join(".", parts);
        }
    }
}
