/*
 * Reads and writes Ms_20_1 rows in the SQLite database through one shared instance that is created
 * lazily. A JSON condition string supplies optional filters, each appended as an "and" clause
 * after "where 1=1". GetAnyCol and GetAllData also left-join Middleware_2F_0 rows by device
 * address. Save turns each public property of an entity into a parameterized column. QueryData,
 * Save and QueryHistoricalData log and rethrow failures, and GetMsOnlineCount logs them and
 * returns what it has.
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
    public class Ms_20_1_DAL
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards; no other state lives on the
        /// instance.
        /// </summary>
        private static Ms_20_1_DAL _instance;
        public static Ms_20_1_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Ms_20_1_DAL();
                }
                return _instance;
            }
        }
        private static ILog log = LogManager.GetLogger("Ms_20_1_DAL");

        /// <summary>
        /// Returns an unread reader over Ms_20_1 rows in the optional sDate/eDate range, each with
        /// the Middleware_2F_0 columns of the matching frame; the caller closes it.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            string sql1 = string.Empty;
            JObject rst = condition.ToJObject();
            // Doubled quotes keep the value inside its literal. Because CreateDateTime is compared
            // as text, the bounds must use the yyyy-MM-dd HH:mm:ss form Save writes.
            if (!rst["sDate"].IsEmpty())
            {
                sql1 += string.Format("and a.CreateDateTime >='{0}'", rst["sDate"].ToString().Replace("'", "''"));
            }
            if (!rst["eDate"].IsEmpty())
            {
                sql1 += string.Format("and a.CreateDateTime <='{0}'", rst["eDate"].ToString().Replace("'", "''"));
            }
            string columns = SystemCommon.FieldMerging("Ms_20_1", "a");
            // The Middleware_2F_0 columns are built with the Ms_20_1 columns passed in as the
            // third argument, and then appended.
            columns += SystemCommon.FieldMerging("Middleware_2F_0", "b", columns);
            // Rows without a Middleware_2F_0 match on both DataFrames and device address still
            // appear, with null b columns.
            string sql = "SELECT a.CreateDateTime as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress,"
                + columns
                + " FROM Ms_20_1 a " +
                "left join Middleware_2F_0 b on a.DataFrames = b.DataFrames and a.Original_device_address = b.Original_device_address where 1=1 " + sql1;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        public List<Ms_20_1> QueryData(string condition)
        {
            try
            {
                string sql1 = string.Empty;
                JObject rst = condition.ToJObject();
                // Casting to long keeps anything but a number out of the SQL text. A token that
                // cannot convert throws, and the catch logs and rethrows it. {"systemAddress":2}
                // gives "where 1=1  and Original_system_address = 2".
                if (!rst["systemAddress"].IsEmpty())
                {
                    sql1 += string.Format(" and Original_system_address = {0}", (long)rst["systemAddress"]);
                }
                if (!rst["frames"].IsEmpty())
                {
                    sql1 += string.Format(" and DataFrames = {0}", (long)rst["frames"]);
                }
                string sql = "select * from Ms_20_1 where 1=1 " + sql1;
                return EntityReaderHelper.GetEntities<Ms_20_1>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from Ms_20_1 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Each device address that has reported under the system address appears once. On failure
        /// the partial list is returned after logging, so emptiness does not prove there are no
        /// devices.
        /// </summary>
        public List<int> GetMsOnlineCount(int systemAddress)
        {
            List<int> list = new List<int>();
            try
            {
                string sql = string.Format("select Original_device_address from Ms_20_1 where Original_system_address = {0} group by Original_device_address", systemAddress);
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
        /// Inserts one Ms_20_1 row and returns true when at least one row changed; a null entity
        /// gives false with no database call.
        /// </summary>
        public bool Save(Ms_20_1 entity)
        {
            try
            {
                if (entity == null)
                {
                    return false;
                }
                string columns = string.Empty;
                string values = string.Empty;
                // With columns and values empty, string.Format fills the parentheses only with the
                // merged property names and placeholders.
                string sqlTemplate = "INSERT INTO Ms_20_1 (" + columns + "{0}) VALUES(" + values + "{1})";
                string mergedColumns = string.Empty;
                string mergedValues = string.Empty;
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                PropertyInfo[] properties = entity.GetType().GetProperties();
                foreach (var property in properties)
                {
                    // Names and placeholders grow together, with a comma before every item but the
                    // first: properties A and B become "A,B" and "@A,@B". Parameters match by
                    // name, so property order is free.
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
                    // An empty string stands in for null. A DateTime becomes yyyy-MM-dd HH:mm:ss
                    // text, whose fixed width keeps lexical and time order the same.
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
                log.Error("Save the Ms_20_1 data failed.", e);
                throw e;
            }
        }

        /// <summary>
        /// Returns device address, CreateDateTime and the chart-visible fields for every row or for
        /// one system address, without date limits.
        /// </summary>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                string column = string.Empty;
                // Each configured field is appended as ",a.<field>". If the table of fields has no
                // rows, only device address and CreateDateTime are selected.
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
                string sql = "select a.Original_device_address,CreateDateTime" + column + " from Ms_20_1 a where 1=1 " + sql1;
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Gives one row per device address: its newest Ms_20_1 row in the date range alongside the
        /// newest Middleware_2F_0 row for that device in the same range.
        /// </summary>
        public DataTable GetAllData(string condition)
        {
            string sql1 = string.Empty;
            JObject rst = condition.ToJObject();
            if (!rst["sDate"].IsEmpty())
            {
                sql1 += string.Format(" and a.CreateDateTime >='{0}'", rst["sDate"].ToString().Replace("'", "''"));
            }
            if (!rst["eDate"].IsEmpty())
            {
                sql1 += string.Format(" and a.CreateDateTime <='{0}'", rst["eDate"].ToString().Replace("'", "''"));
            }
            string sql2 = string.Empty;
            string columns = SystemCommon.FieldMerging("Ms_20_1", "a");
            columns += SystemCommon.FieldMerging("Middleware_2F_0", "b", columns);
            // With a single MAX in the select, SQLite fills bare columns from the row holding the
            // maximum, in both the subquery and the outer query. The inner alias a lets sql1
            // filter Middleware_2F_0 too. The join uses device address alone.
            string sql = "SELECT MAX(a.CreateDateTime) as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress,"
                + columns
                + " FROM Ms_20_1 a left join (select MAX(CreateDateTime),* from Middleware_2F_0 a where 1=1 " + sql1 + " group by Original_device_address) b on a.Original_device_address = b.Original_device_address "+ sql2 + " where 1=1 " + sql1 + " GROUP BY a.Original_device_address";
            return SQLiteHelper.Db.GetTable(sql);
        }
    }
}
