/*
 * Reads and writes Middleware_2F_0 rows in the SQLite database through one shared instance that is
 * created lazily. Filters come from a JSON condition string and are appended as optional "and"
 * clauses after "where 1=1", which lets each one be added on its own. Every query here reads this
 * table alone, with no join. Save maps each public property to a column of the same name through
 * named parameters. QueryData, Save and QueryHistoricalData log a failure and rethrow it, while
 * GetMsOnlineCount logs it and returns a possibly partial list.
 */
using log4net;
using Ms.Common.DBHelper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using util;
using helper;
using System.Data.SQLite;
using model;
using dal;

namespace backend.dal.Middleware
{
    public class M_2f_0_DAL
    {
        /// <summary>
        /// Set on the first read of Instance and returned on every later read.
        /// </summary>
        private static M_2f_0_DAL _instance;
        public static M_2f_0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new M_2f_0_DAL();
                }
                return _instance;
            }
        }
        private static ILog log = LogManager.GetLogger("M_2f_0_DAL");

        /// <summary>
        /// Returns an unread reader over Middleware_2F_0 rows in the optional sDate/eDate range;
        /// closing it is left to the caller.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            string sql1 = string.Empty;
            JObject rst = condition.ToJObject();
            // Quotes are doubled so the date stays inside its literal. The comparison is textual,
            // so it works only for text in the yyyy-MM-dd HH:mm:ss form Save produces.
            if (!rst["sDate"].IsEmpty())
            {
                sql1 += string.Format("and a.CreateDateTime >='{0}'", rst["sDate"].ToString().Replace("'", "''"));
            }
            if (!rst["eDate"].IsEmpty())
            {
                sql1 += string.Format("and a.CreateDateTime <='{0}'", rst["eDate"].ToString().Replace("'", "''"));
            }
            // This generic overload builds the column list from a fresh Middleware_2F_0 instance
            // rather than from a table name.
            string columns = SystemCommon.FieldMerging<Middleware_2F_0>(new Middleware_2F_0(), "a");
            string sql = "SELECT a.CreateDateTime as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress,"
                + columns
                + " FROM Middleware_2F_0 a where 1=1 " + sql1;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        public List<Middleware_2F_0> QueryData(string condition)
        {
            try
            {
                string sql1 = string.Empty;
                JObject rst = condition.ToJObject();
                // systemAddress and frames are cast to long before formatting, so only numbers
                // reach the SQL text. A token that cannot convert throws and is logged and
                // rethrown. {"frames":12} alone gives "where 1=1  and DataFrames = 12".
                if (!rst["systemAddress"].IsEmpty())
                {
                    sql1 += string.Format(" and Original_system_address = {0}", (long)rst["systemAddress"]);
                }
                if (!rst["frames"].IsEmpty())
                {
                    sql1 += string.Format(" and DataFrames = {0}", (long)rst["frames"]);
                }
                string sql = "select * from Middleware_2F_0 where 1=1 " + sql1;
                return EntityReaderHelper.GetEntities<Middleware_2F_0>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from Middleware_2F_0 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns each device address under the given system address once, through group by.
        /// Errors are logged and the addresses read so far are returned, so an empty list can also
        /// mean a failed query.
        /// </summary>
        public List<int> GetMsOnlineCount(int systemAddress)
        {
            List<int> list = new List<int>();
            try
            {
                string sql = string.Format("select Original_device_address from Middleware_2F_0 where Original_system_address = {0} group by Original_device_address", systemAddress);
                SQLiteDataReader reader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                while (reader.Read())
                {
                    list.Add(reader.GetInt32(0));
                }
                reader.Close();
                return list;
            }
            catch (Exception e)
            {
                log.Error(e);
                return list;
            }
        }

        /// <summary>
        /// Inserts the entity as one row and reports whether at least one row was affected; a null
        /// entity returns false.
        /// </summary>
        public bool Save(Middleware_2F_0 entity)
        {
            try
            {
                if (entity == null)
                {
                    return false;
                }
                string columns = string.Empty;
                string values = string.Empty;
                string sqlTemplate = "INSERT INTO Middleware_2F_0 (" + columns + "{0}) VALUES(" + values + "{1})";
                string mergedColumns = string.Empty;
                string mergedValues = string.Empty;
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                PropertyInfo[] properties = entity.GetType().GetProperties();
                foreach (var property in properties)
                {
                    // The first property gets no leading comma, so columns and placeholders stay
                    // aligned: A and B yield "A,B" and "@A,@B". Binding by name makes property
                    // order irrelevant.
                    if (mergedColumns.Length > 0)
                    {
                        mergedColumns += "," + property.Name;
                        mergedValues += ",@" + property.Name;
                    }
                    else
                    {
                        mergedColumns += property.Name;
                        mergedValues += "@" + property.Name;
                    }
                    // Nulls become empty strings. DateTime values become yyyy-MM-dd HH:mm:ss text,
                    // which keeps them comparable with the textual date filters.
                    if (property.GetValue(entity) == null)
                    {
                        parameters.Add(new SQLiteParameter("@" + property.Name, ""));
                    }
                    else
                        parameters.Add(new SQLiteParameter("@" + property.Name, property.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(property.GetValue(entity)).ToString(format: "yyyy-MM-dd HH:mm:ss") : property.GetValue(entity)));
                }
                return SQLiteHelper.Db.ExcuteNonQuery(string.Format(sqlTemplate, mergedColumns, mergedValues), parameters.ToArray()) >= 1;
            }
            catch (Exception e)
            {
                log.Error("Save the Middleware_2F_0 data failed.", e);
                throw e;
            }
        }

        /// <summary>
        /// Selects device address, CreateDateTime and each field listed by GetMsChartVisibleFields,
        /// appended as ",a.&lt;field&gt;", for all rows or for one system address.
        /// </summary>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                string column = string.Empty;
                DataTable chartVisibleFields = SystemParameter_DAL.Instance.GetMsChartVisibleFields();
                foreach (DataRow drVisibleFiled in chartVisibleFields.Rows)
                {
                    column += ",a." + drVisibleFiled["fields"].ToString();
                }
                string sql1 = string.Empty;
                JObject rst = condition.ToJObject();
                if (!rst["systemAddress"].IsEmpty())
                {
                    sql1 += string.Format(" and a.Original_system_address = {0}", (long)rst["systemAddress"]);
                }
                string sql = "select a.Original_device_address,CreateDateTime" + column + " from Middleware_2F_0 a where 1=1 " + sql1;
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data table failed.", ex);
                throw ex;
            }
        }
    }
}
