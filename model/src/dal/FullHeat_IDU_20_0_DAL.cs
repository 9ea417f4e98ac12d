/*
 * Reads and writes FullHeat_IDU_20_0 frames, and joins them with the FullHeat_IDU_2e_1,
 * FullHeat_IDU_2f_0 and IDU_2a_2 tables for combined views. Rows from those tables belong together
 * when they share a DataFrames value and a device address. The date filters take sDate and eDate
 * from a JSON condition and compare them with CreateDateTime as text. This works because Save
 * stores dates as yyyy-MM-dd HH:mm:ss, which sorts in time order. Save builds its INSERT by
 * reflection over the entity's properties, and can send the row to a different table or to the
 * fault-analysis database.
 */
using Ms.Common.DBHelper;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using Newtonsoft.Json.Linq;
using helper;
using util;

namespace dal
{
    public class FullHeat_IDU_20_0_DAL
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("FullHeat_IDU_20_0_DAL");

        /// <summary>
        /// Shared instance, created on first access and then reused.
        /// </summary>
        private static FullHeat_IDU_20_0_DAL _instance;
        public static FullHeat_IDU_20_0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FullHeat_IDU_20_0_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Doubles single quotes so that a date string stays inside its quoted literal. A null
        /// input returns null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取20表的起止时间
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <param name="sDate">起始时间</param>
        /// <param name="eDate">结束时间</param>
        public void GetDataTime(string condition, ref string sDate, ref string eDate)
        {
            try
            {
                string commandText = string.Empty;
                JObject jo = JsonUtil.ToJObject(condition);
                if (!jo["sDate"].IsEmpty())
                {
                    commandText += string.Format("and a.CreateDateTime >='{0}'", EscapeSql(jo["sDate"].ToString()));
                }
                if (!jo["eDate"].IsEmpty())
                {
                    commandText += string.Format("and a.CreateDateTime <='{0}'", EscapeSql(jo["eDate"].ToString()));
                }
                // An aggregate with no GROUP BY always returns one row. On an empty range MIN and
                // MAX are DBNull, and ToString turns them into empty strings.
                string sql = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from FullHeat_IDU_20_0 a where 1=1 " + commandText;
                DataTable data = SQLiteHelper.Db.GetTable(sql);
                if (data != null && data.Rows.Count > 0)
                {
                    sDate = data.Rows[0]["sDate"].ToString();
                    eDate = data.Rows[0]["eDate"].ToString();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns an open reader over every matching 20_0 frame, joined with its 2e_1, 2f_0 and
        /// IDU_2a_2 rows. The caller must read it and close it. Unlike GetDataTime, errors are not
        /// caught here.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            string commandText = string.Empty;
            JObject jo = JsonUtil.ToJObject(condition);
            if (!jo["sDate"].IsEmpty())
            {
                commandText += string.Format("and a.CreateDateTime >='{0}'", EscapeSql(jo["sDate"].ToString()));
            }
            if (!jo["eDate"].IsEmpty())
            {
                commandText += string.Format("and a.CreateDateTime <='{0}'", EscapeSql(jo["eDate"].ToString()));
            }
            // Each FieldMerging call builds the column list for one table alias. The columns built
            // so far are passed to the later calls.
            string column = SystemCommon.FieldMerging("FullHeat_IDU_20_0", "a");
            column += SystemCommon.FieldMerging("FullHeat_IDU_2f_0", "c", column);
            column += SystemCommon.FieldMerging("FullHeat_IDU_2e_1", "b", column);
            column += SystemCommon.FieldMerging("IDU_2a_2", "d", column);
            string sql = "SELECT a.CreateDateTime as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress," + column
                         + " FROM FullHeat_IDU_20_0 a left join FullHeat_IDU_2e_1 b on a.DataFrames = b.DataFrames and a.Original_device_address = b.Original_device_address"
                         + " left join FullHeat_IDU_2f_0 c on a.DataFrames = c.DataFrames and a.Original_device_address = c.Original_device_address "
                         + " left join IDU_2a_2 d on a.DataFrames = d.DataFrames and a.Original_device_address = d.Original__device_address where 1=1 " + commandText;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// Returns one row per device with the latest values in the date range, rather than every
        /// frame.
        /// </summary>
        public DataTable GetAllData(string condition)
        {
            string commandText = string.Empty;
            JObject jo = JsonUtil.ToJObject(condition);
            if (!jo["sDate"].IsEmpty())
            {
                commandText += string.Format("and a.CreateDateTime >='{0}'", EscapeSql(jo["sDate"].ToString()));
            }
            if (!jo["eDate"].IsEmpty())
            {
                commandText += string.Format("and a.CreateDateTime <='{0}'", EscapeSql(jo["eDate"].ToString()));
            }
            string column = util.SystemCommon.FieldMerging("FullHeat_IDU_20_0", "a");
            column += util.SystemCommon.FieldMerging("FullHeat_IDU_2f_0", "c", column);
            column += util.SystemCommon.FieldMerging("FullHeat_IDU_2e_1", "b", column);
            column += util.SystemCommon.FieldMerging("IDU_2a_2", "d", column);
            // Each subquery reuses the same commandText. Inside a subquery the alias a refers to
            // that subquery's own table, so the date filter applies to that table. In SQLite, MAX
            // with GROUP BY takes the other columns from the row that holds the maximum, so each
            // device gets its newest row.
            string sql = "SELECT MAX(a.CreateDateTime) as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress," + column
                        + " FROM FullHeat_IDU_20_0 a left join (select MAX(CreateDateTime),* from FullHeat_IDU_2e_1 a where 1=1 " + commandText + " group by Original_device_address) b on a.Original_device_address = b.Original_device_address"
                        + " left join (select MAX(CreateDateTime),* from FullHeat_IDU_2f_0 a where 1=1 " + commandText + " group by Original_device_address) c on a.Original_device_address = c.Original_device_address "
                        + " left join (select MAX(CreateDateTime),* from IDU_2a_2 a where 1=1 " + commandText + " group by Original__device_address) d on a.Original_device_address = d.Original__device_address where 1=1 " + commandText + " group by a.Original_device_address";
            return SQLiteHelper.Db.GetTable(sql);
        }

        /// <summary>
        /// 获取一条记录
        /// </summary>
        /// <param name="condition">查询条件</param>
        public List<FullHeat_IDU_20_0> QueryData(string condition)
        {
            try
            {
                string commandText = string.Empty;
                JObject jo = JsonUtil.ToJObject(condition);
                if (!jo["systemAddress"].IsEmpty())
                {
                    // The cast to long inserts the address as a number. A value that cannot be
                    // converted makes the cast throw, and the catch below logs the error and
                    // rethrows it.
                    commandText += string.Format(" and Original_system_address = {0}", (long)jo["systemAddress"]);
                }
                if (!jo["frames"].IsEmpty())
                {
                    commandText += string.Format(" and DataFrames = {0}", (long)jo["frames"]);
                }
                string sqlText = "select * from FullHeat_IDU_20_0 where 1=1 " + commandText;
                // Returns every matching frame. With no filters this is the whole table.
                return EntityReaderHelper.GetEntities<FullHeat_IDU_20_0>(SQLiteHelper.Db.GetTable(sqlText));
            }
            catch (Exception ex)
            {
                log.Error("Query data from  full heat 20_0 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Save(FullHeat_IDU_20_0 entity, string tableName = "FullHeat_IDU_20_0", int? groupId = null)
        {
            try
            {
                if (entity == null)
                {
                    return false;
                }

                // With no groupId, both prefixes are empty and the statement lists only the
                // entity's properties.
                string groupIdField = groupId == null ? "" : "groupId,";
                string groupIdValue = groupId == null ? "" : "@groupId,";

                // The {0} and {1} placeholders are filled after the loop. For an entity with
                // properties A and B and groupId 5, the statement becomes INSERT INTO
                // FullHeat_IDU_20_0 (groupId,A,B) VALUES(@groupId,@A,@B).
                string sql = "INSERT INTO " + tableName + " (" + groupIdField + "{0}) VALUES(" + groupIdValue + "{1})";
                string x = string.Empty;
                string y = string.Empty;
                List<SQLiteParameter> p = new List<SQLiteParameter>();
                // Every public property becomes a column of the same name. The target table must
                // therefore have a column for each property.
                foreach (PropertyInfo item in entity.GetType().GetProperties())
                {
                    if (x.Length > 0)
                    {
                        x = x + "," + item.Name;
                        y = y + ",@" + item.Name;
                    }
                    else
                    {
                        x += item.Name;
                        y = y + "@" + item.Name;
                    }

                    // A null property is stored as an empty string, not as SQL NULL.
                    if (item.GetValue(entity) == null)
                    {
                        p.Add(new SQLiteParameter("@" + item.Name, ""));
                    }
                    else
                    {
                        // DateTime values are written as yyyy-MM-dd HH:mm:ss text, which the date
                        // range filters above depend on. All other values are passed as they are.
                        p.Add(new SQLiteParameter("@" + item.Name, item.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(item.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : item.GetValue(entity)));
                    }
                }

                // Without a groupId the row goes to the main database. With one, it goes to
                // FaultAnalysisDb, and groupId is added as an extra parameter.
                if (groupId == null)
                {
                    // The result is true when at least one row was inserted.
                    return SQLiteHelper.Db.ExcuteNonQuery(string.Format(sql, x, y), p.ToArray()) >= 1;
                }

                p.Add(new SQLiteParameter("@groupId", groupId));
                return SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(string.Format(sql, x, y), p.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the full heat 20_0 data failed.", ex);
                throw ex;
            }
        }

        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                string commandText = string.Empty;
                string column2e = string.Empty;
                string column2f = string.Empty;
                string column2a = string.Empty;
                string column2a_2 = string.Empty;
                // Each row of the visible-fields table gives a command tag and a field name. The
                // tags found in the command pick the joined table that supplies the field.
                DataTable fields = SystemParameter_DAL.Instance.GetIDUChartVisibleFields();
                foreach (DataRow dr in fields.Rows)
                {
                    // A tag adds the field to that table's subquery and to the outer select list,
                    // using the table's alias. One command can match more than one tag.
                    if (dr["command"].ToString().Contains("20_FH"))
                    {
                        commandText += ",a." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("2e_FH"))
                    {
                        column2e += "," + dr["fields"].ToString();
                        commandText += ",b." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("2f_FH"))
                    {
                        column2f += "," + dr["fields"].ToString();
                        commandText += ",c." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("2a"))
                    {
                        column2a += "," + dr["fields"].ToString();
                        commandText += ",d." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("2a_2"))
                    {
                        column2a_2 += "," + dr["fields"].ToString();
                        commandText += ",e." + dr["fields"].ToString();
                    }
                }
                string where = string.Empty;
                JObject jo = JsonUtil.ToJObject(condition);
                // Only the system address filters the result, and there is no date range here.
                if (!jo["systemAddress"].IsEmpty())
                {
                    where += string.Format(" and a.Original_system_address = {0}", (long)jo["systemAddress"]);
                }

                // Each subquery selects only the device address, DataFrames and the chosen fields,
                // which keeps the joins narrow. Every join matches on the frame number and the
                // device address.
                string sql = "select a.Original_device_address,CreateDateTime" + commandText
                    + " from FullHeat_IDU_20_0 a left join (select Original_device_address,DataFrames" + column2e + " from FullHeat_IDU_2e_1) b on a.DataFrames = b.DataFrames and a.Original_device_address = b.Original_device_address"
                    + " left join (select Original_device_address,DataFrames" + column2f + " from FullHeat_IDU_2f_0) c on a.DataFrames = c.DataFrames and a.Original_device_address = c.Original_device_address"
                    + " left join (select Original__device_address,DataFrames" + column2a + " from IDU_2a_2) d on a.DataFrames = d.DataFrames and a.Original_device_address = d.Original__device_address"
                    + " left join (select Original__device_address,DataFrames" + column2a_2 + " from IDU_2a_2) e on a.DataFrames = e.DataFrames and a.Original_device_address = e.Original__device_address where 1=1 " + where;
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data from 71 table failed.", ex);
                throw ex;
            }
        }
    }
}
