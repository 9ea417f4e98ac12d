/*
 * Builds provider-specific ADO.NET commands, data adapters and parameters from a DataBaseType, and
 * hands them back as the common base types so callers need not know the provider. MSSql maps to
 * the SqlClient classes, every Access and Excel member maps to OleDb, and Sqlite maps to
 * System.Data.SQLite. The adapter methods read the type from a ConnectionInfo. The command
 * overload casts the command it is given, so that command must have been built for the same type,
 * for instance by NewCommand.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SQLite;

namespace Ms.Common.DBHelper
{
    /// <summary>
    /// All members are static, and only NewParamter is public, so the command and adapter methods
    /// can be called only from within this assembly.
    /// </summary>
    public class DbObjFactory
    {
        /// <summary>
        /// Returns a bare command with no connection, text or parameters, which the caller fills
        /// in; its concrete type decides whether the cast in the command overload of NewAdapter
        /// succeeds.
        /// </summary>
        internal static DbCommand NewCommand(DataBaseType type)
        {
            DbCommand command = null;
            switch (type)
            {
                case DataBaseType.MSSql:
                    command = new SqlCommand();
                    break;
                case DataBaseType.Access2003:
                    command = new OleDbCommand();
                    break;
                case DataBaseType.Access2007:
                    command = new OleDbCommand();
                    break;
                case DataBaseType.Access2010:
                    command = new OleDbCommand();
                    break;
                case DataBaseType.Access2013:
                    command = new OleDbCommand();
                    break;
                case DataBaseType.Excel2003:
                    command = new OleDbCommand();
                    break;
                case DataBaseType.Excel2007:
                    command = new OleDbCommand();
                    break;
                case DataBaseType.Excel2010:
                    command = new OleDbCommand();
                    break;
                case DataBaseType.Excel2013:
                    command = new OleDbCommand();
                    break;
                case DataBaseType.Sqlite:
                    command = new SQLiteCommand();
                    break;
                // Oracle has a case but builds nothing, so the caller gets null rather than an
                // exception.
                case DataBaseType.Oracle:
                    break;
                default:
                    // Only a value outside the eleven members reaches this throw, such as
                    // (DataBaseType)99 from a cast integer.
                    throw new Exception("未设置数据库类型");
            }
            return command;
        }

        /// <summary>
        /// Builds an adapter whose select command runs sql on a fresh connection made from
        /// conInfo.GetConnectionString, not on any connection the caller holds, and Fill opens and
        /// closes that connection itself; with the default empty sql the select command text stays
        /// empty.
        /// </summary>
        internal static DbDataAdapter NewAdapter(ConnectionInfo conInfo, string sql = "")
        {
            DbDataAdapter adapter = null;
            // A null conInfo throws NullReferenceException here, before any case is tried.
            switch (conInfo.DataType)
            {
                case DataBaseType.MSSql:
                    adapter = new SqlDataAdapter(sql,conInfo.GetConnectionString);
                    break;
                case DataBaseType.Access2003:
                    adapter = new OleDbDataAdapter(sql, conInfo.GetConnectionString);
                    break;
                case DataBaseType.Access2007:
                    adapter = new OleDbDataAdapter(sql, conInfo.GetConnectionString);
                    break;
                case DataBaseType.Access2010:
                    adapter = new OleDbDataAdapter(sql, conInfo.GetConnectionString);
                    break;
                case DataBaseType.Access2013:
                    adapter = new OleDbDataAdapter(sql, conInfo.GetConnectionString);
                    break;
                case DataBaseType.Excel2003:
                    adapter = new OleDbDataAdapter(sql, conInfo.GetConnectionString);
                    break;
                // Oracle leaves the adapter null, so the caller gets null back rather
                // than an exception.
                case DataBaseType.Excel2007:
                    adapter = new OleDbDataAdapter(sql, conInfo.GetConnectionString);
                    break;
                case DataBaseType.Excel2010:
                    adapter = new OleDbDataAdapter(sql, conInfo.GetConnectionString);
                    break;
                case DataBaseType.Excel2013:
                    adapter = new OleDbDataAdapter(sql, conInfo.GetConnectionString);
                    break;
                case DataBaseType.Sqlite:
                    adapter = new SQLiteDataAdapter(sql, conInfo.GetConnectionString);
                    break;
                case DataBaseType.Oracle:
                    break;
                default:
                    throw new Exception("未设置数据库类型");
            }
            return adapter;
        }

        /// <summary>
        /// Wraps an existing command, so the adapter runs on whatever connection and transaction
        /// the command already carries.
        /// </summary>
        internal static DbDataAdapter NewAdapter(ConnectionInfo conInfo, DbCommand cmd)
        {
            DbDataAdapter adapter = null;
            switch (conInfo.DataType)
            {
                case DataBaseType.MSSql:
                    // The cast follows conInfo.DataType rather than the command, so passing an
                    // OleDbCommand with an MSSql ConnectionInfo throws InvalidCastException here.
                    adapter = new SqlDataAdapter((SqlCommand)cmd);
                    break;
                case DataBaseType.Access2003:
                    adapter = new OleDbDataAdapter((OleDbCommand)cmd);
                    break;
                case DataBaseType.Access2007:
                    adapter = new OleDbDataAdapter((OleDbCommand)cmd);
                    break;
                case DataBaseType.Access2010:
                    adapter = new OleDbDataAdapter((OleDbCommand)cmd);
                    break;
                case DataBaseType.Access2013:
                    adapter = new OleDbDataAdapter((OleDbCommand)cmd);
                    break;
                case DataBaseType.Excel2003:
                    adapter = new OleDbDataAdapter((OleDbCommand)cmd);
                    break;
                // As in the string overload, Oracle returns null here.
                case DataBaseType.Excel2007:
                    adapter = new OleDbDataAdapter((OleDbCommand)cmd);
                    break;
                case DataBaseType.Excel2010:
                    adapter = new OleDbDataAdapter((OleDbCommand)cmd);
                    break;
                case DataBaseType.Excel2013:
                    adapter = new OleDbDataAdapter((OleDbCommand)cmd);
                    break;
                case DataBaseType.Sqlite:
                    adapter = new SQLiteDataAdapter((SQLiteCommand)cmd);
                    break;
                case DataBaseType.Oracle:
                    break;
                default:
                    throw new Exception("未设置数据库类型");
            }
            return adapter;
        }

        public static DbParameter NewParamter(string pName, Object pValue, DataBaseType type = DataBaseType.MSSql)
        {
            DbParameter dbparam = null;
            switch (type)
            {
                case DataBaseType.MSSql:
                    // This constructor infers the SQL type from the runtime type of pValue.
                    dbparam = new SqlParameter(pName,pValue);
                    break;
                case DataBaseType.Access2003:
                    break;
                case DataBaseType.Access2007:
                    break;
                case DataBaseType.Access2010:
                    break;
                case DataBaseType.Access2013:
                    break;
                case DataBaseType.Excel2003:
                    break;
                case DataBaseType.Excel2007:
                    break;
                case DataBaseType.Excel2010:
                    break;
                case DataBaseType.Excel2013:
                    break;
                case DataBaseType.Sqlite:
                    break;
                case DataBaseType.Oracle:
                    break;
                default:
                    break;
            }
            return dbparam;
        }
    }
}
