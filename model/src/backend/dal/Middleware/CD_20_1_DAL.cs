/*
 * Reads and writes ChoppingDevice_20_0 rows in the SQLite database through one shared instance
 * that is created lazily. Query methods turn a JSON condition string into optional SQL filters
 * appended after "where 1=1". GetAnyCol and GetAllData left-join Middleware_2F_0 rows for the same
 * device address. Save maps each public property of an entity to a column of the same name through
 * named parameters. QueryData, Save and QueryHistoricalData log a failure and rethrow it, while
 * GetCdOnlineCount logs it and returns what it has gathered.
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
    public class CD_20_1_DAL
    {
        /// <summary>
        /// Set on the first read of Instance and returned on every later read; the class keeps no
        /// other state besides the static logger.
        /// </summary>
        private static CD_20_1_DAL _instance;
        public static CD_20_1_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CD_20_1_DAL();
                }
                return _instance;
            }
        }
        private static ILog log = LogManager.GetLogger("CD_20_1_DAL");

        /// <summary>
        /// Returns a reader over ChoppingDevice_20_0 rows in the optional sDate/eDate range, with
        /// the matching Middleware_2F_0 columns beside them. The reader comes back unread, and the
        /// caller must close it.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            string sql1 = string.Empty;
            JObject rst = condition.ToJObject();
            // Doubling single quotes keeps the date text inside its SQL literal. The comparison is
            // textual, so it orders correctly only for values in the yyyy-MM-dd HH:mm:ss form that
            // Save writes.
            if (!rst["sDate"].IsEmpty())
            {
                sql1 += string.Format("and a.CreateDateTime >='{0}'", rst["sDate"].ToString().Replace("'", "''"));
            }
            if (!rst["eDate"].IsEmpty())
            {
                sql1 += string.Format("and a.CreateDateTime <='{0}'", rst["eDate"].ToString().Replace("'", "''"));
            }
            string columns = SystemCommon.FieldMerging("ChoppingDevice_20_0", "a");
            // The second FieldMerging call receives the columns already built as its third
            // argument, and its result is appended to them.
            columns += SystemCommon.FieldMerging("Middleware_2F_0", "b", columns);
            // The left join keeps ChoppingDevice_20_0 rows that have no Middleware_2F_0 row with
            // the same DataFrames and device address; their b columns come back null. "where 1=1"
            // lets every filter start with "and", whether or not an earlier filter was added.
            string sql = "SELECT a.CreateDateTime as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress,"
                + columns
                + " FROM ChoppingDevice_20_0 a " +
                "left join Middleware_2F_0 b on a.DataFrames = b.DataFrames and a.Original_device_address = b.Original_device_address where 1=1 " + sql1;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// Loads ChoppingDevice_20_0 rows as entities, optionally narrowed by the systemAddress and
        /// frames values of the JSON condition.
        /// </summary>
        public List<ChoppingDevice_20_0> QueryData(string condition)
        {
            try
            {
                string sql1 = string.Empty;
                JObject rst = condition.ToJObject();
                if (!rst["systemAddress"].IsEmpty())
                {
                    // The (long) cast lets only a number reach the SQL text, and a token that
                    // cannot convert throws, which the catch logs and rethrows. Example:
                    // {"systemAddress":3,"frames":7} gives "where 1=1  and Original_system_address
                    // = 3 and DataFrames = 7".
                    sql1 += string.Format(" and Original_system_address = {0}", (long)rst["systemAddress"]);
                }
                if (!rst["frames"].IsEmpty())
                {
                    sql1 += string.Format(" and DataFrames = {0}", (long)rst["frames"]);
                }
                string sql = "select * from ChoppingDevice_20_0 where 1=1 " + sql1;
                return EntityReaderHelper.GetEntities<ChoppingDevice_20_0>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from ChoppingDevice_20_0 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Lists each device address seen under the given system address, once each because of the
        /// group by. On an error it logs and returns the addresses read so far, possibly none, so
        /// an empty list can mean either no devices or a failed query.
        /// </summary>
        public List<int> GetCdOnlineCount(int systemAddress)
        {
            List<int> list = new List<int>();
            try
            {
                string sql = string.Format("select Original_device_address from ChoppingDevice_20_0 where Original_system_address = {0} group by Original_device_address", systemAddress);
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
        /// Inserts one row built from the entity's public properties and returns true when at least
        /// one row was affected. A null entity returns false without touching the database.
        /// </summary>
        public bool Save(ChoppingDevice_20_0 entity)
        {
            try
            {
                if (entity == null)
                {
                    return false;
                }
                string columns = string.Empty;
                string values = string.Empty;
                // columns and values are empty, so the template reduces to INSERT INTO
                // ChoppingDevice_20_0 ({0}) VALUES({1}), which string.Format fills below.
                string sqlTemplate = "INSERT INTO ChoppingDevice_20_0 (" + columns + "{0}) VALUES(" + values + "{1})";
                string mergedColumns = string.Empty;
                string mergedValues = string.Empty;
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                PropertyInfo[] properties = entity.GetType().GetProperties();
                foreach (var property in properties)
                {
                    // Builds both lists in step, with no comma before the first item: properties A
                    // and B give "A,B" and "@A,@B". Values are bound by parameter name, so the
                    // order GetProperties returns does not matter.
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
                    // A null value is stored as an empty string, not as NULL. A DateTime is
                    // written as yyyy-MM-dd HH:mm:ss text, whose fixed width sorts in time order
                    // for the textual date filters.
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
                log.Error("Save the ChoppingDevice_20_0 data failed.", e);
                throw e;
            }
        }

        /// <summary>
        /// Returns device address, CreateDateTime and the configured chart-visible fields for all
        /// rows, or for one system address; there is no date filter here.
        /// </summary>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                string column = string.Empty;
                DataTable chartVisibleFields = SystemParameter_DAL.Instance.GetChoppingDeviceChartVisibleFields();
                foreach (DataRow drVisibleFiled in chartVisibleFields.Rows)
                {
                    // Each row's fields value becomes ",a.<field>". Rows Temp and Pressure give
                    // "select a.Original_device_address,CreateDateTime,a.Temp,a.Pressure from
                    // ...". With no rows, only the first two columns are selected.
                    column += ",a." + drVisibleFiled["fields"].ToString();
                }
                string sql1 = string.Empty;
                JObject rst = condition.ToJObject();
                if (!rst["systemAddress"].IsEmpty())
                {
                    sql1 += string.Format(" and a.Original_system_address = {0}", (long)rst["systemAddress"]);
                }
                string sql = "select a.Original_device_address,CreateDateTime" + column + " from ChoppingDevice_20_0 a where 1=1 " + sql1;
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns one row per device address: the newest ChoppingDevice_20_0 row in the optional
        /// date range, joined to the newest Middleware_2F_0 row for that device in the same range.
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
            string columns = SystemCommon.FieldMerging("ChoppingDevice_20_0", "a");
            columns += SystemCommon.FieldMerging("Middleware_2F_0", "b", columns);
            // In a query with a single MAX, SQLite takes bare columns from the row that holds the
            // maximum, so both the subquery and the outer query yield the latest row per device.
            // The subquery aliases Middleware_2F_0 as a, so the same sql1 filter applies inside
            // it. The join matches on device address only.
            string sql = "SELECT MAX(a.CreateDateTime) as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress,"
                + columns
                + " FROM ChoppingDevice_20_0 a left join (select MAX(CreateDateTime),* from Middleware_2F_0 a where 1=1 " + sql1 + " group by Original_device_address) b on a.Original_device_address = b.Original_device_address "+ sql2 + " where 1=1 " + sql1 + " GROUP BY a.Original_device_address";
            return SQLiteHelper.Db.GetTable(sql);
        }
    }
}
