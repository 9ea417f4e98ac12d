/*
 * Specializes DbHelper for SQL Server and adds bulk inserts through SqlBulkCopy, forwarding each
 * copy's progress notifications to the helper's own SqlRowsCopied event. The DataTable and
 * row-array overloads open their own connection from the connection string, so they run outside
 * any transaction. The transaction overload writes on the helper's current connection. The
 * DataTable overloads let errors propagate, while the row-array overload returns false.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Configuration;

namespace Ms.Common.DBHelper
{
    public class MsSqlHelper : DbHelper
    {
        public MsSqlHelper(ConnectionInfo ConnInfo)
            : base(ConnInfo)
        { }

        /// <summary>
        /// Reads the connection string from the appSettings key cnStr; a missing key gives null.
        /// </summary>
        public MsSqlHelper()
            : base(new ConnectionInfo(DataBaseType.MSSql, ConfigurationManager.AppSettings["cnStr"]))
        { }

        /// <summary>
        /// Raised once per copied row, since every copy sets NotifyAfter to 1.
        /// </summary>
        public event SqlRowsCopiedEventHandler SqlRowsCopied;
        /// <summary>
        /// 批量插入
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public bool MSSqlSqlBulkCopy(DataTable tb, SqlBulkCopyOptions option)
        {
            // DataAdapter.Fill names an unnamed result Table, so this check stops such a table
            // from being copied into a table literally called Table.
            if (tb.TableName.Trim().ToLower() == "table" || string.IsNullOrEmpty(tb.TableName))
            {
                throw new Exception("伙计你还没设置TableName");
            }
            try
            {
                using (var copy = new SqlBulkCopy(CurrentConnection.GetConnectionString, option))
                {
                    {
                        copy.DestinationTableName = tb.TableName;
                        copy.NotifyAfter = 1;
                        // The handler is attached before WriteToServer runs, so it fires for
                        // this copy.
                        copy.SqlRowsCopied += (sender, e) =>
                           {
                               // Checking for null first skips the call when no one has
                               // subscribed.
                               if (SqlRowsCopied != null)
                               {
                                   SqlRowsCopied(sender, e);
                               }
                           };
                        copy.WriteToServer(tb);
                        return true;
                    }
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// Rows commit or roll back with tran, which must belong to CurrentConnection.Conn; this
        /// overload skips the table-name check.
        /// </summary>
        public bool MSSqlSqlBulkCopy(DataTable tb, SqlBulkCopyOptions option, SqlTransaction tran)
        {
            try
            {
                using (SqlBulkCopy copy = new SqlBulkCopy(CurrentConnection.Conn as SqlConnection, option, tran))
                {
                    copy.DestinationTableName = tb.TableName;
                    copy.NotifyAfter = 1;
                    copy.SqlRowsCopied += (sender, e) =>
                    {
                        if (SqlRowsCopied != null)
                        {
                            SqlRowsCopied(sender, e);
                        }
                    };
                    copy.WriteToServer(tb);
                    return true;
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// 批量插入
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        public bool MSSqlSqlBulkCopy(string tableName, DataRow[] rows, SqlBulkCopyOptions option)
        {
            try
            {
                using (var copy = new SqlBulkCopy(CurrentConnection.GetConnectionString, option))
                {
                    {
                        copy.DestinationTableName = tableName;
                        copy.NotifyAfter = 1;
                        copy.SqlRowsCopied += (sender, e) =>
                        {
                            if (SqlRowsCopied != null)
                            {
                                SqlRowsCopied(sender, e);
                            }
                        };
                        copy.WriteToServer(rows);
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
