/*
 * Reads and writes the ODU_71 SQLite table through one lazily created shared instance. It also
 * builds report queries that join ODU_71 with ODU_75, ODU_7f_0, ODU_7e_1, ODU_7a_0, ODU_7a_200
 * and, when that table exists, ModbusRtuPointData. Filters arrive as a JSON string: sDate and
 * eDate become quoted text bounds on CreateDateTime, while systemAddress and frames become numeric
 * matches. Reads go to SQLiteHelper.Db, and Save writes there too unless a groupId sends the
 * insert to SQLiteHelper.FaultAnalysisDb. QueryData, Save and QueryHistoricalData log and rethrow
 * failures, GetDataTime logs and swallows them, and GetAnyCol and GetAllData let them propagate.
 */
using helper;
using model;
using log4net;
using Newtonsoft.Json.Linq;
using Ms.Common.DBHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using util;

namespace dal
{
    public class ODU_71_DAL
    {
        private static ILog log = LogManager.GetLogger("ODU_71_DAL");
        /// <summary>
        /// Created on the first read of Instance and returned on every later read, so all callers
        /// share one object; it has no per-instance state.
        /// </summary>
        private static ODU_71_DAL _instance;

        public static ODU_71_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ODU_71_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取数据表中最小日期和最大日期
        /// </summary>
        public void GetDataTime(string condition, ref string sDate, ref string eDate)
        {
            // Sets sDate and eDate to the earliest and latest CreateDateTime inside the optional
            // range. When no rows match, MIN and MAX still return one row of NULLs, which ToString
            // turns into empty strings. On any exception the error is logged and both ref values
            // keep what the caller passed in.
            try
            {
                string where = string.Empty;

                JObject jobj = JsonUtil.ToJObject(condition);
                // Each bound is added only when present, and doubling single quotes keeps a quote
                // in the value from ending the SQL literal. The comparison is textual, which
                // orders correctly for values in the fixed-width 'yyyy-MM-dd HH:mm:ss' form that
                // Save gives DateTime properties.
                if (!jobj["sDate"].IsEmpty())
                {
                    where += string.Format("and a.CreateDateTime >='{0}'", jobj["sDate"].ToString().Replace("'", "''"));
                }
                if (!jobj["eDate"].IsEmpty())
                {
                    where += string.Format("and a.CreateDateTime <='{0}'", jobj["eDate"].ToString().Replace("'", "''"));
                }

                // 'where 1=1' lets every optional filter begin with 'and' without tracking which
                // one comes first.
                string sql = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from ODU_71 a where 1=1 " + where;
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    sDate = dt.Rows[0]["sDate"].ToString();
                    eDate = dt.Rows[0]["eDate"].ToString();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 获得Value中任意不为空的列
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            // Returns an open reader over every ODU_71 row in the date range, joined row by row to
            // the ODU_75, ODU_7f_0 and optional Modbus records of the same frame. The caller owns
            // the reader and must close it, and parse or query errors reach the caller because
            // there is no try block.
            string where = string.Empty;

            JObject jobj = JsonUtil.ToJObject(condition);
            if (!jobj["sDate"].IsEmpty())
            {
                where += string.Format("and a.CreateDateTime >='{0}'", jobj["sDate"].ToString().Replace("'", "''"));
            }
            if (!jobj["eDate"].IsEmpty())
            {
                where += string.Format("and a.CreateDateTime <='{0}'", jobj["eDate"].ToString().Replace("'", "''"));
            }

            // Each later FieldMerging call receives the column text built so far as its third
            // argument. The aliases a, b, e and c passed here must match the aliases used in the
            // joins below.
            string tempcol = SystemCommon.FieldMerging("ODU_71", "a", "", 8);
            tempcol += SystemCommon.FieldMerging("ODU_75", "b", tempcol, 8);
            tempcol += SystemCommon.FieldMerging("ODU_7f_0", "e", tempcol, 8);
            // ModbusRtuPointData is looked up in sqlite_master because it may be absent. Its
            // columns and its join are both added only when it exists, which keeps the select list
            // and the FROM clause in step.
            bool hasModbusRtu = SQLiteHelper.Db.Exists("select name from sqlite_master where type='table' and name = 'ModbusRtuPointData'");
            if (hasModbusRtu)
            {
                tempcol += SystemCommon.FieldMerging("ModbusRtuPointData", "c", tempcol, 0);
            }

            string sql = "select a.CreateDateTime as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress," + tempcol +
                " from ODU_71 a left join ODU_75 b on a.DataFrames = b.DataFrames and a.Original_device_address = b.Original__device_address " +
                " left join ODU_7f_0 e on a.DataFrames = e.DataFrames and a.Original_device_address = e.Original_device_address ";
            if (hasModbusRtu)
            {
                // Modbus rows are matched on DataFrames alone, while ODU_75 and ODU_7f_0 must also
                // match the device address.
                sql += " left join ModbusRtuPointData c on a.DataFrames = c.DataFrames ";
            }
            sql += " where 1=1 " + where;
            return SQLiteHelper.Db.GetDataReader(sql) as SQLiteDataReader;
        }

        /// <summary>
        /// 查询页面列表数据
        /// </summary>
        public DataTable GetAllData(string condition)
        {
            // Builds one row per device address holding its latest data. In SQLite, when a grouped
            // query has a single MAX aggregate, the bare columns come from the row that holds that
            // maximum. Each group therefore yields the ODU_71 row with the newest CreateDateTime,
            // and the ODU_75 and ODU_7f_0 subqueries use the same behaviour per device.
            string where = string.Empty;

            JObject jobj = JsonUtil.ToJObject(condition);
            if (!jobj["sDate"].IsEmpty())
            {
                where += string.Format("and a.CreateDateTime >='{0}'", jobj["sDate"].ToString().Replace("'", "''"));
            }
            if (!jobj["eDate"].IsEmpty())
            {
                where += string.Format("and a.CreateDateTime <='{0}'", jobj["eDate"].ToString().Replace("'", "''"));
            }

            string tempcol = SystemCommon.FieldMerging("ODU_71", "a", "", 8);
            tempcol += SystemCommon.FieldMerging("ODU_75", "b", tempcol, 8);
            tempcol += SystemCommon.FieldMerging("ODU_7f_0", "e", tempcol, 8);

            // The subqueries alias their table as 'a', so the one where string written for
            // 'a.CreateDateTime' filters them too. Unlike GetAnyCol, the joins use the device
            // address only, not DataFrames. Example: a device with ODU_71 rows at 10:00 and 10:05
            // and one ODU_75 row at 10:02 gives a single row with the 10:05 ODU_71 values and the
            // 10:02 ODU_75 values.
            string sql = "select MAX(a.CreateDateTime) as DateTime,a.Original_system_address as SystemAddress,a.Original_device_address as DeviceAddress," + tempcol +
                " from ODU_71 a left join (select MAX(CreateDateTime),* from ODU_75 a where 1=1 " + where + " group by Original__device_address) b on a.Original_device_address = b.Original__device_address " +
                " left join (select MAX(CreateDateTime),* from ODU_7f_0 a where 1=1 " + where + " group by Original_device_address) e on a.Original_device_address = e.Original_device_address where 1=1 " + where + " group by a.Original_device_address";
            return SQLiteHelper.Db.GetTable(sql);
        }

        /// <summary>
        /// 查询71数据
        /// </summary>
        /// <returns></returns>
        public List<model.ODU_71> QueryData(string condition)
        {
            // Maps every ODU_71 row that matches the optional systemAddress and frames to an
            // entity; with neither filter the whole table is returned. Both filters are cast to
            // long, so they enter the SQL as numbers, and a value that cannot convert throws, is
            // logged and is thrown again.
            try
            {
                string where = string.Empty;

                JObject jobj = JsonUtil.ToJObject(condition);
                if (!jobj["systemAddress"].IsEmpty())
                {
                    where += string.Format(" and Original_system_address = {0}", (long)jobj["systemAddress"]);
                }
                if (!jobj["frames"].IsEmpty())
                {
                    where += string.Format(" and DataFrames = {0}", (long)jobj["frames"]);
                }

                string sql = "select * from ODU_71 where 1=1 " + where;

                return EntityReaderHelper.GetEntities<ODU_71>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from 71 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public bool Save(ODU_71 entity, string tableName = "ODU_71", int? groupId = null)
        {
            // Inserts one row whose column names are the entity's public property names, each
            // bound to a parameter of the same name. Because names pair columns with values,
            // property order does not matter, but every property needs a matching column. Null
            // values are stored as empty strings, DateTime values as 'yyyy-MM-dd HH:mm:ss' text,
            // and other values as they are.
            try
            {
                // A null entity returns false without touching the database.
                if (entity == null) { return false; }

                // With a groupId, 'groupId,' and '@groupId,' lead the column and value lists, and
                // the row goes to FaultAnalysisDb instead of Db. Example: tableName 'ODU_71',
                // groupId 3 and properties A, B give 'INSERT INTO ODU_71 (groupId,A,B)
                // VALUES(@groupId,@A,@B)'.
                string groutName = groupId == null ? "" : "groupId,";
                string groupV = groupId == null ? "" : "@groupId,";
                string _sql = "INSERT INTO " + tableName + " (" + groutName + "{0}) VALUES(" + groupV + "{1})";

                string _Name = string.Empty;
                string _value = string.Empty;
                List<SQLiteParameter> _parlist = new List<SQLiteParameter>();

                PropertyInfo[] propertys = entity.GetType().GetProperties();
                foreach (PropertyInfo pro in propertys)
                {
                    if (_Name.Length > 0)
                    {
                        _Name += "," + pro.Name;
                        _value += ",@" + pro.Name;
                    }
                    else
                    {
                        _Name += pro.Name;
                        _value += "@" + pro.Name;
                    }
                    _parlist.Add(new SQLiteParameter("@" + pro.Name, pro.GetValue(entity) == null ? "" :
                        pro.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(pro.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : pro.GetValue(entity)));
                }

                if (groupId == null)
                {
                    // Success means at least one row was affected. A failed insert is logged and
                    // thrown again rather than returning false.
                    return SQLiteHelper.Db.ExcuteNonQuery(string.Format(_sql, _Name, _value), _parlist.ToArray()) >= 1;
                }
                else
                {
                    // @groupId is bound only on this branch, because only here does the SQL name
                    // it.
                    _parlist.Add(new SQLiteParameter("@groupId", groupId));

                    return SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(string.Format(_sql, _Name, _value), _parlist.ToArray()) >= 1;
                }
            }
            catch (Exception ex)
            {
                log.Error("Save the 71 data failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 查询历史数据
        /// </summary>
        /// <returns></returns>
        public DataTable QueryHistoricalData(string condition)
        {
            // Returns every ODU_71 row for the optional systemAddress, joined by DataFrames and
            // device address to the matching ODU_75, ODU_7e_1, ODU_7f_0, ODU_7a_0 and ODU_7a_200
            // rows. Only the columns that the chart-visible field list enables are included.
            try
            {
                string tempcol = string.Empty;
                string modelcol = string.Empty;
                string modelcol75 = string.Empty;
                string modelcol7e = string.Empty;
                string modelcol7f = string.Empty;
                string modelcol7a = string.Empty;
                string modelcol7a200 = string.Empty;
                DataTable dtSys = SystemParameter_DAL.Instance.GetODUChartVisibleFields();
                // A field for a joined table is added twice: bare to that table's subquery list
                // and alias-qualified to the outer list. The two must stay paired, or the outer
                // select names a column the subquery does not return. Example: command '75' with
                // field 'Temp' gives modelcol ',Temp' and tempcol ',b.Temp'.
                foreach (DataRow dr in dtSys.Rows)
                {
                    // Matching uses Contains, so a command string can add fields to more than one
                    // table; "7a_0" and "7a_200" keep ODU_7a_0 (e) and ODU_7a_200 (f) apart.
                    if (dr["command"].ToString().Contains("71"))
                    {
                        // ODU_71 is the base table 'a', not a subquery, so its fields go only to
                        // the outer list.
                        tempcol = tempcol + ",a." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("75"))
                    {
                        modelcol = modelcol + "," + dr["fields"].ToString();
                        tempcol = tempcol + ",b." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("7e"))
                    {
                        modelcol7e = modelcol7e + "," + dr["fields"].ToString();
                        tempcol = tempcol + ",c." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("7f"))
                    {
                        modelcol7f = modelcol7f + "," + dr["fields"].ToString();
                        tempcol = tempcol + ",d." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("7a_0"))
                    {
                        modelcol7a = modelcol7a + "," + dr["fields"].ToString();
                        tempcol = tempcol + ",e." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("7a_200"))
                    {
                        modelcol7a200 = modelcol7a200 + "," + dr["fields"].ToString();
                        tempcol = tempcol + ",f." + dr["fields"].ToString();
                    }
                }

                string where = string.Empty;

                JObject jobj = JsonUtil.ToJObject(condition);
                if (!jobj["systemAddress"].IsEmpty())
                {
                    where += string.Format(" and a.Original_system_address = {0}", (long)jobj["systemAddress"]);
                }

                // CreateDateTime can stay unqualified because no subquery selects it, which leaves
                // ODU_71 as its only source. Each subquery always returns the address and
                // DataFrames it joins on, so a table with no visible fields still joins but adds
                // no columns.
                string sql = "select a.Original_device_address,CreateDateTime" + tempcol + " from ODU_71 a left join " +
                    "(select Original__device_address,DataFrames" + modelcol + " from ODU_75) b on a.DataFrames = b.DataFrames" +
                    " and a.Original_device_address = b.Original__device_address left join (select Original_device_address,DataFrames" + modelcol7e + " from ODU_7e_1)" +
                    " c on a.DataFrames = c.DataFrames and a.Original_device_address = c.Original_device_address left join" +
                    " (select Original_device_address,DataFrames" + modelcol7f + " from ODU_7f_0) d on a.DataFrames = d.DataFrames" +
                    " and a.Original_device_address = d.Original_device_address left join (select Original__device_address,DataFrames" + modelcol7a + " from ODU_7a_0)" +
                    " e on a.DataFrames = e.DataFrames and a.Original_device_address = e.Original__device_address left join (select Original__device_address,DataFrames" + modelcol7a200 + " from ODU_7a_200)" +
                    " f on a.DataFrames = f.DataFrames and a.Original_device_address = f.Original__device_address" +
                    " where 1=1 " + where;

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
