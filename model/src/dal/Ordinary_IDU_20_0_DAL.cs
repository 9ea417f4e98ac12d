/*
 * Reads the Ordinary_IDU_20_0 SQLite table and inserts rows into it. Reads are joined with
 * Ordinary_IDU_2e_1, Ordinary_IDU_2f_0 and IDU_2a_2, and with ODU_7a_A6_IDU when that table
 * exists. Filters arrive as JSON strings parsed to a JObject; the optional sDate, eDate and
 * systemAddress keys become "and" clauses after "where 1=1". GetAnyCol and QueryHistoricalData
 * pair rows by data frame and device address, GetAllData keeps the latest row per device, and
 * GetIduOnlineCount lists a system's units from both the ordinary and the full-heat tables. Save
 * writes to the main database, or to FaultAnalysisDb when a groupId is given.
 */
using helper;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using util;
using Ms.Common.DBHelper;

namespace dal
{
    public class Ordinary_IDU_20_0_DAL
    {
        private static Ordinary_IDU_20_0_DAL _instance;
        public static Ordinary_IDU_20_0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Ordinary_IDU_20_0_DAL();
                }
                return _instance;
            }
        }
        private static log4net.ILog log = log4net.LogManager.GetLogger("Ordinary_IDU_20_0_DAL");

        /// <summary>
        /// Writes the earliest and latest CreateDateTime of Ordinary_IDU_20_0 within the optional
        /// date range into sDate and eDate.
        /// </summary>
        public void GetDataTime(string condition, ref string sDate, ref string eDate)
        {
            try
            {
                string sqlParam = string.Empty;
                JObject jo = condition.ToJObject();
                if (!util.Extensions.IsEmpty(jo["sDate"]))
                {
                    // The filter names alias a, which the FROM clause below gives to
                    // Ordinary_IDU_20_0; quotes are doubled to keep the value inside its literal.
                    sqlParam += string.Format("and a.CreateDateTime >='{0}'", jo["sDate"].ToString().Replace("'", "''"));
                }
                if (!util.Extensions.IsEmpty(jo["eDate"]))
                {
                    sqlParam += string.Format("and a.CreateDateTime <='{0}'", jo["eDate"].ToString().Replace("'", "''"));
                }
                string sql = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from Ordinary_IDU_20_0 a where 1=1 " + sqlParam;
                DataTable dTable = helper.SQLiteHelper.Db.GetTable(sql);
                // MIN and MAX without GROUP BY always return one row. When nothing matches, both
                // are NULL, and ToString on the DBNull gives an empty string.
                if (dTable != null && dTable.Rows.Count > 0)
                {
                    sDate = dTable.Rows[0]["sDate"].ToString();
                    eDate = dTable.Rows[0]["eDate"].ToString();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so sDate and eDate keep whatever values the caller
                // passed in.
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns an open reader over every 20_0 row in the date range, with the 2e_1, 2f_0 and
        /// 2a_2 rows of the same frame and device attached. The caller closes the reader.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            string sqlParam = string.Empty;
            JObject jo = condition.ToJObject();
            if (!util.Extensions.IsEmpty(jo["sDate"]))
            {
                sqlParam += string.Format("and a.CreateDateTime >='{0}'", jo["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(jo["eDate"]))
            {
                sqlParam += string.Format("and a.CreateDateTime <='{0}'", jo["eDate"].ToString().Replace("'", "''"));
            }

            string jtJoin = string.Empty;
            // Each FieldMerging call receives the chunk built so far. The columns come out in the
            // order a, c, b, d, then e.
            string fieldsChunk = SystemCommon.FieldMerging("Ordinary_IDU_20_0", "a", "", 8);
            fieldsChunk += SystemCommon.FieldMerging("Ordinary_IDU_2f_0", "c", fieldsChunk, 8);
            fieldsChunk += SystemCommon.FieldMerging("Ordinary_IDU_2e_1", "b", fieldsChunk, 8);
            fieldsChunk += SystemCommon.FieldMerging("IDU_2a_2", "d", fieldsChunk, 8);
            // ODU_7a_A6_IDU is joined only when the table exists; it matches on DataFrames and on
            // its own DeviceAddress column.
            if (SystemCommon.DataTableExist("ODU_7a_A6_IDU"))
            {
                fieldsChunk += SystemCommon.FieldMerging("ODU_7a_A6_IDU", "e", fieldsChunk, 9);
                jtJoin += @" left join ODU_7a_A6_IDU e on a.DataFrames = e.DataFrames and a.Original_device_address = e.DeviceAddress ";
            }

            // IDU_2a_2 names its device column Original__device_address, with a double underscore,
            // so its join condition differs from the others. The date filter applies only to the
            // 20_0 rows.
            string sql = @"SELECT a.CreateDateTime as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress," + fieldsChunk +
                @" FROM Ordinary_IDU_20_0 a left join Ordinary_IDU_2e_1 b on a.DataFrames = b.DataFrames and a.Original_device_address = b.Original_device_address left join Ordinary_IDU_2f_0 c on a.DataFrames = c.DataFrames and a.Original_device_address = c.Original_device_address left join IDU_2a_2 d on a.DataFrames = d.DataFrames and a.Original_device_address = d.Original__device_address " + jtJoin + " where 1=1 " + sqlParam + "";
            return (SQLiteDataReader)helper.SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// Returns one row per device. Each joined table is first reduced to one row per device
        /// within the same date range, then matched by device address only, not by frame.
        /// </summary>
        public DataTable GetAllData(string condition)
        {
            string sqlParam = string.Empty;
            JObject jo = condition.ToJObject();
            if (!util.Extensions.IsEmpty(jo["sDate"]))
            {
                sqlParam += string.Format(" and a.CreateDateTime >='{0}'", jo["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(jo["eDate"]))
            {
                sqlParam += string.Format(" and a.CreateDateTime <='{0}'", jo["eDate"].ToString().Replace("'", "''"));
            }

            string jtJoin = string.Empty;
            string fieldsChunk = SystemCommon.FieldMerging("Ordinary_IDU_20_0", "a", "", 8);
            fieldsChunk += SystemCommon.FieldMerging("Ordinary_IDU_2e_1", "b", fieldsChunk, 8);
            fieldsChunk += SystemCommon.FieldMerging("Ordinary_IDU_2f_0", "c", fieldsChunk, 8);
            fieldsChunk += SystemCommon.FieldMerging("IDU_2a_2", "d", fieldsChunk, 8);
            if (SystemCommon.DataTableExist("ODU_7a_A6_IDU"))
            {
                fieldsChunk += SystemCommon.FieldMerging("ODU_7a_A6_IDU", "e", fieldsChunk, 9);
                // Inside each subquery the table is aliased a, so the reused sqlParam text
                // "a.CreateDateTime" resolves to that subquery's own table.
                jtJoin += @" left join (select MAX(CreateDateTime),* from ODU_7a_A6_IDU a where 1=1 " + sqlParam + " group by DeviceAddress) e on a.Original_device_address = e.DeviceAddress ";
            }

            // With a bare MAX() aggregate, SQLite takes the other selected columns from the row
            // holding the maximum. Each device therefore shows its latest 20_0 row and the latest
            // joined rows in range.
            string sql = @"SELECT MAX(a.CreateDateTime) as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress," +
                fieldsChunk + @" FROM Ordinary_IDU_20_0 a left join (select MAX(CreateDateTime),* from Ordinary_IDU_2e_1 a where 1=1 " + sqlParam + " group by Original_device_address) b on a.Original_device_address = b.Original_device_address left join (select MAX(CreateDateTime),* from Ordinary_IDU_2f_0 a where 1=1 " + sqlParam + " group by Original_device_address) c on a.Original_device_address = c.Original_device_address left join (select MAX(CreateDateTime),* from IDU_2a_2 a where 1=1 " + sqlParam + " group by Original__device_address) d on a.Original_device_address = d.Original__device_address " + jtJoin + " where 1=1 " + sqlParam + " group by a.Original_device_address";
            return helper.SQLiteHelper.Db.GetTable(sql);
        }

        /// <summary>
        /// 获取指定系统在线的室内机
        /// </summary>
        /// <returns></returns>
        public List<OnLineIdu> GetIduOnlineCount(int value)
        {
            List<OnLineIdu> ret = new List<OnLineIdu>();
            try
            {
                // IFNULL(NULLIF(x,''),0) turns both an empty and a missing Binding_mid_addr into
                // 0, so GetInt32(1) still reads a number. The left join yields NULL when no 2e_1
                // row exists; such a unit keeps Mid_addr -1, as in live monitoring before its
                // first 2e frame.
                string sql = "select a.Original_device_address,Binding_mid_addr from Ordinary_IDU_20_0 a left join " +
                         "(select Original_device_address,IFNULL(NULLIF(Binding_mid_addr, ''),0) Binding_mid_addr,max(CreateDateTime) from Ordinary_IDU_2e_1 c group by Original_device_address) b " +
                         "on b.Original_device_address = a.Original_device_address " + $"where a.Original_system_address = {value} group by a.Original_device_address";
                SQLiteDataReader reader = (SQLiteDataReader)helper.SQLiteHelper.Db.GetDataReader(sql);
                while (reader.Read())
                {
                    // Ordinary units get a null IduType. Mid_addr is -1 when the unit has no 2e_1
                    // row.
                    ret.Add(new OnLineIdu() { Address = reader.GetInt32(0), IduType = null, Mid_addr = reader.IsDBNull(1) ? -1 : reader.GetInt32(1) });
                }
                reader.Close();

                // The same query runs on the full-heat tables, and their units are appended after
                // the ordinary ones with IduType set to 全热交换器.
                sql = "select a.Original_device_address,Binding_mid_addr from FullHeat_IDU_20_0 a left join " +
                             "(select Original_device_address,IFNULL(NULLIF(Binding_mid_addr, ''),0) Binding_mid_addr,max(CreateDateTime) from FullHeat_IDU_2e_1 group by Original_device_address) b " +
                             "on b.Original_device_address = a.Original_device_address " + $"where a.Original_system_address = {value} group by a.Original_device_address";
                reader = (SQLiteDataReader)helper.SQLiteHelper.Db.GetDataReader(sql);
                while (reader.Read())
                {
                    ret.Add(new OnLineIdu() { Address = reader.GetInt32(0), IduType = IduTypeEnum.全热交换器, Mid_addr = reader.IsDBNull(1) ? -1 : reader.GetInt32(1) });
                }
                reader.Close();

                return ret;
            }
            catch (Exception ex)
            {
                // Failures are logged and the units gathered so far are returned, so an error in
                // the second query still leaves the ordinary units in the list.
                log.Error(ex);
                return ret;
            }
        }

        /// <summary>
        /// 根据指定条件获取数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<Ordinary_IDU_20_0> QueryData(string condition)
        {
            try
            {
                string sqlParam = string.Empty;
                JObject jo = condition.ToJObject();
                if (!util.Extensions.IsEmpty(jo["systemAddress"]))
                {
                    // The explicit long casts throw on non-numeric systemAddress or frames values;
                    // the exception is logged and rethrown.
                    sqlParam += string.Format(" and Original_system_address = {0}", (long)jo["systemAddress"]);
                }
                if (!util.Extensions.IsEmpty(jo["frames"]))
                {
                    sqlParam += string.Format(" and DataFrames = {0}", (long)jo["frames"]);
                }

                string sql = "select * from Ordinary_IDU_20_0 where 1=1 " + sqlParam;
                // Rows are read into a DataTable and mapped to Ordinary_IDU_20_0 entities.
                return EntityReaderHelper.GetEntities<Ordinary_IDU_20_0>(helper.SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from ordinary 20_0 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存单条数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Save(Ordinary_IDU_20_0 entity, string tableName = "Ordinary_IDU_20_0", int? groupId = null)
        {
            try
            {
                if (entity == null)
                {
                    return false;
                }
                // When groupId is given, a groupId column and an @groupId parameter are placed
                // before the property columns.
                string key = groupId != null ? "groupId," : "";
                string value = groupId != null ? "@groupId," : "";

                // tableName lets the same entity be inserted into another table whose columns
                // match its properties. For properties A and B with groupId set, the command is
                // INSERT INTO t (groupId,A,B) VALUES(@groupId,@A,@B).
                string sqlCmd = "INSERT INTO " + tableName + " (" + key + "{0}) VALUES(" + value + "{1})";
                string fileds = string.Empty;
                string values = string.Empty;
                var type = entity.GetType();
                var properties = type.GetProperties();
                List<SQLiteParameter> sqlParameter = new List<SQLiteParameter>();
                foreach (var p in properties)
                {
                    if (fileds.Length > 0)
                    {
                        fileds += "," + p.Name;
                        values += ",@" + p.Name;
                    }
                    else
                    {
                        fileds += p.Name;
                        values += "@" + p.Name;
                    }
                    if (p.GetValue(entity) == null)
                    {
                        // Null property values are bound as an empty string rather than SQL NULL.
                        sqlParameter.Add(new SQLiteParameter("@" + p.Name, ""));
                        continue;
                    }
                    // DateTime values are written as yyyy-MM-dd HH:mm:ss text; other values are
                    // bound unchanged.
                    sqlParameter.Add(new SQLiteParameter("@" + p.Name, p.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(p.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : p.GetValue(entity)));
                }
                if (groupId == null)
                {
                    // Without a groupId the row goes to the main database. The result is true when
                    // at least one row was inserted.
                    return helper.SQLiteHelper.Db.ExcuteNonQuery(string.Format(sqlCmd, fileds, values), sqlParameter.ToArray()) >= 1;
                }
                else
                {
                    // The groupId parameter is added last; it is matched by name, so its place in
                    // the list does not matter.
                    sqlParameter.Add(new SQLiteParameter("@groupId", groupId));
                    return helper.SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(string.Format(sqlCmd, fileds, values), sqlParameter.ToArray()) >= 1;
                }
            }
            catch (Exception ex)
            {
                log.Error("Save the ordinary 20_0 data failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 查询历史分析数据视图
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                string field20 = string.Empty;
                string field2e = string.Empty;
                string field2f = string.Empty;
                string field2a = string.Empty;
                string field2a2 = string.Empty;
                // Builds the select list from the visible-field settings. Each row's command picks
                // the join alias whose fields it adds; the full-heat commands 20_FH, 2e_FH and 2f_FH
                // belong to FullHeat_IDU_20_0_DAL.
                var ds = SystemParameter_DAL.Instance.GetIDUChartVisibleFields();
                foreach (DataRow dr in ds.Rows)
                {
                    if (dr["command"].ToString().Equals("20"))
                    {
                        field20 += ",a." + dr["fields"];
                    }
                    if (dr["command"].ToString().Equals("2e"))
                    {
                        field2e += "," + dr["fields"];
                        field20 += ",b." + dr["fields"];
                    }
                    if (dr["command"].ToString().Equals("2f"))
                    {
                        field2f += "," + dr["fields"];
                        field20 += ",c." + dr["fields"];
                    }
                    // A command containing "2a_2" also contains "2a", so its fields are added both
                    // under d and, in the next check, under e.
                    if (dr["command"].ToString().Contains("2a"))
                    {
                        field2a += "," + dr["fields"];
                        field20 += ",d." + dr["fields"];
                    }
                    if (dr["command"].ToString().Contains("2a_2"))
                    {
                        field2a2 += "," + dr["fields"];
                        field20 += ",e." + dr["fields"];
                    }
                }
                string sqlParam = string.Empty;
                JObject jo = condition.ToJObject();
                if (!util.Extensions.IsEmpty(jo["systemAddress"]))
                {
                    // Only systemAddress is read from the condition, and it must be numeric for
                    // the long cast.
                    sqlParam += string.Format(" and a.Original_system_address = {0}", (long)jo["systemAddress"]);
                }
                // Each joined subquery selects only its configured fields plus DataFrames and the
                // device column. d and e both read IDU_2a_2 with the same frame and device keys.
                string sql = "select a.Original_device_address,CreateDateTime" + field20 + " from Ordinary_IDU_20_0 a left join (select Original_device_address,DataFrames" + field2e + " from Ordinary_IDU_2e_1) b on  a.DataFrames = b.DataFrames and a.Original_device_address = b.Original_device_address left join (select Original_device_address,DataFrames" + field2f + " from Ordinary_IDU_2f_0) c on  a.DataFrames = c.DataFrames and a.Original_device_address = c.Original_device_address left join (select Original__device_address,DataFrames" + field2a + " from IDU_2a_2) d on  a.DataFrames = d.DataFrames and a.Original_device_address = d.Original__device_address left join (select Original__device_address,DataFrames" + field2a2 + " from IDU_2a_2) e on  a.DataFrames = e.DataFrames and a.Original_device_address = e.Original__device_address where 1=1 " + sqlParam;
                return helper.SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data from 71 table failed.", ex);
                throw ex;
            }
        }
    }
}
