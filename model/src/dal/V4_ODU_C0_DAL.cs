/*
 * Reads and writes outdoor-unit records in the SQLite tables V4_ODU_C0 and V4_ODU_C1 through the
 * shared SQLiteHelper connections, reached via one lazily created Instance. Query methods take a
 * JSON condition string and turn its optional fields into " and ..." fragments appended after a
 * "where 1=1" base. GetAnyCol and QueryHistoricalData left-join C1 rows onto C0 rows by frame,
 * device and system address, so every C0 row appears even when it has no C1 partner. GetMaxFrames
 * and GetMinFrames report frame bounds, and Save inserts an entity by reflecting over its
 * properties.
 */
using helper;
using log4net;
using Ms.Common.DBHelper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Text;
using util;

namespace dal
{
    public class V4_ODU_C0_DAL
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards; the class keeps no other
        /// per-instance state.
        /// </summary>
        private static V4_ODU_C0_DAL _instance;
        public static V4_ODU_C0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new V4_ODU_C0_DAL();
                }
                return _instance;
            }
        }
        private static ILog log = LogManager.GetLogger("V4_ODU_C0_DAL");

        /// <summary>
        /// Returns an open reader that the caller must close, and nothing here catches exceptions.
        /// Optional sDate and eDate become quoted text bounds on a.CreateDateTime with each single
        /// quote doubled, so O'x is written as O''x.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            var sqlCondition = string.Empty;
            JObject obj = JsonUtil.ToJObject(condition);
            if (!obj["sDate"].IsEmpty())
            {
                sqlCondition += string.Format("and a.CreateDateTime >='{0}'", obj["sDate"].ToString().Replace("'", "''"));
            }
            if (!obj["eDate"].IsEmpty())
            {
                sqlCondition += string.Format("and a.CreateDateTime <='{0}'", obj["eDate"].ToString().Replace("'", "''"));
            }

            // The C0 model's columns are merged under alias a, then the C1 model's under alias b
            // with the a list passed in; the result sits between the fixed leading columns and
            // DataFrames.
            string colList = SystemCommon.FieldMerging(new backend.model.v4.V4_ODU_C0(), "a");
            colList += SystemCommon.FieldMerging(new backend.model.v4.V4_ODU_C1(), "b", colList);
            // The join needs DataFrames, device_address and System_address to match together, so
            // the b columns are null for any C0 row without such a C1 row.
            string sql = "SELECT a.CreateDateTime as DateTime,a.system_address as SystemAddress,a.device_address as DeviceAddress," + colList + ",a.DataFrames AS DataFrames FROM V4_ODU_C0 a left join V4_ODU_C1 b on a.DataFrames = b.DataFrames and a.device_address = b.device_address and a.System_address = b.System_address where 1=1 " + sqlCondition;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        public int GetMaxFrames()
        {
            try
            {
                // AND binds tighter than OR, so type = 'table' applies only to the ODU pattern,
                // while any sqlite_master name starting with IntermediateVariable_ also matches;
                // the escape makes that underscore literal instead of a one-character wildcard.
                string sql = "SELECT name from sqlite_master WHERE type = 'table' and name LIKE '%ODU%' OR name LIKE 'IntermediateVariable\\_%' escape '\\'";
                SQLiteDataReader dr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                List<String> tableNameList = new List<String>();
                while (dr.Read())
                {
                    tableNameList.Add(dr.GetString(0));
                }
                dr.Close();

                List<int> maxFrames = new List<int>();
                string sqlText = string.Empty;
                foreach (var table in tableNameList)
                {
                    // IFNULL turns an empty table's null MAX into 0, so each table adds exactly
                    // one value; for tables with maxima 12, 0 and 12 the list is 12, 0, 12 and the
                    // result is 12.
                    sqlText = "select IFNULL(MAX(dataFrames),0) from " + table;
                    dr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sqlText);
                    while (dr.Read())
                    {
                        maxFrames.Add(dr.GetInt32(0));
                    }
                    dr.Close();
                }
                // With no matching tables the list is empty, Max throws InvalidOperationException,
                // and the catch returns 0.
                return maxFrames.Distinct().Max();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Reads only V4_ODU_C0; an empty table yields 0 through IFNULL, and any failure is logged
        /// and also returns 0.
        /// </summary>
        public int GetMinFrames()
        {
            try
            {
                int minFrames = 0;
                string sql = "select IFNULL(MIN(dataFrames),0) from V4_ODU_C0";
                SQLiteDataReader dr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                while (dr.Read())
                {
                    minFrames = dr.GetInt32(0);
                }
                dr.Close();
                return minFrames;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Each present field goes through Convert.ToInt32 and enters the SQL as a number, so a
        /// non-numeric value throws, is logged and rethrown. For {"systemAddress":3,"frames":7} the
        /// query is select * from V4_ODU_C0 where 1=1 and system_address = 3 and DataFrames = 7.
        /// </summary>
        public List<backend.model.v4.V4_ODU_C0> QueryData(string condition)
        {
            try
            {
                var sqlCondition = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                if (!obj["systemAddress"].IsEmpty())
                {
                    sqlCondition += string.Format(" and system_address = {0}", Convert.ToInt32(obj["systemAddress"]));
                }
                if (!obj["frames"].IsEmpty())
                {
                    sqlCondition += string.Format(" and DataFrames = {0}", Convert.ToInt32(obj["frames"]));
                }
                string sql = "select * from V4_ODU_C0 where 1=1 " + sqlCondition;
                return EntityReaderHelper.GetEntities<backend.model.v4.V4_ODU_C0>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from ordinary 20_0 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Every public property of entity becomes a column, so property names must match columns
        /// of tableName. Returns false for a null entity, true when at least one row is affected,
        /// and rethrows failures after logging.
        /// </summary>
        public bool Save(backend.model.v4.V4_ODU_C0 entity, string tableName = "V4_ODU_C0", int? groupId = null)
        {
            try
            {
                if (entity == null)
                {
                    return false;
                }
                // A non-null groupId puts groupId first in both lists and sends the insert to
                // FaultAnalysisDb instead of Db; for properties A and B with groupId 5 the text
                // becomes INSERT INTO V4_ODU_C0 (groupId,A,B) VALUES(@groupId,@A,@B).
                string key = groupId == null ? "" : "groupId,";
                string value = groupId == null ? "" : "@groupId,";
                string sqlText = "INSERT INTO " + tableName + " (" + key + "{0}) VALUES(" + value + "{1})";
                string _strFieldName = string.Empty;
                string _strFiledValue = string.Empty;
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                PropertyInfo[] mes = entity.GetType().GetProperties();
                foreach (var pro in mes)//循环每一个对象的属性
                {
                    if (_strFieldName.Length > 0)
                    {
                        _strFieldName = _strFieldName + "," + pro.Name;
                        _strFiledValue = _strFiledValue + ",@" + pro.Name;
                    }
                    else
                    {
                        _strFieldName = _strFieldName + pro.Name;
                        _strFiledValue = _strFiledValue + "@" + pro.Name;
                    }
                    // Null properties are bound as empty strings rather than database nulls, and
                    // DateTime values as yyyy-MM-dd HH:mm:ss text.
                    if (pro.GetValue(entity) == null)
                    {
                        param.Add(new SQLiteParameter("@" + pro.Name, ""));
                        continue;
                    }
                    param.Add(new SQLiteParameter("@" + pro.Name, pro.GetValue(entity).GetType() == typeof(DateTime)
                        ? Convert.ToDateTime(pro.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : pro.GetValue(entity)));
                }
                if (groupId == null)
                {
                    return SQLiteHelper.Db.ExcuteNonQuery(string.Format(sqlText, _strFieldName, _strFiledValue), param.ToArray()) >= 1;
                }
                else
                {
                    param.Add(new SQLiteParameter("@GroupId", groupId));
                    return SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(string.Format(sqlText, _strFieldName, _strFiledValue), param.ToArray()) >= 1;
                }
            }
            catch (Exception ex)
            {
                log.Error("Save the V4_ODU_C0 data failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// A visible-field row whose command contains C0 adds a.field to the outer select; one
        /// containing C1 adds the field to the C1 subquery and b.field to the outer select; one
        /// containing both does both. For rows (C0, X) and (C1, Y) the outer list ends ,a.X,b.Y and
        /// the subquery selects system_address,device_address,DataFrames,Y.
        /// </summary>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                var c0Fileds = string.Empty;
                var c1Fileds = string.Empty;
                DataTable dt = SystemParameter_DAL.Instance.GetODUChartVisibleFields();
                foreach (DataRow row in dt.Rows)
                {
                    if (row["command"].ToString().Contains("C0"))
                    {
                        c0Fileds += "," + "a." + row["fields"].ToString();
                    }
                    if (row["command"].ToString().Contains("C1"))
                    {
                        c1Fileds += "," + row["fields"].ToString();
                        c0Fileds += "," + "b." + row["fields"].ToString();
                    }
                }

                var sqlCondition = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                // Only systemAddress narrows this query; no date range is applied.
                if (!obj["systemAddress"].IsEmpty())
                {
                    sqlCondition += string.Format(" and a.System_address = {0}", Convert.ToInt32(obj["systemAddress"]));
                }

                string sql = "select a.device_address,CreateDateTime" + c0Fileds + " from V4_ODU_C0 a left join (select system_address,device_address,DataFrames" + c1Fileds + " from V4_ODU_C1) b on a.DataFrames = b.DataFrames and a.device_address = b.device_address and a.System_address = b.System_address where 1=1 " + sqlCondition;
                return SQLiteHelper.Db.GetTable(sql);

            }
            catch (Exception ex)
            {
                log.Error("Query data from 71 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the distinct system addresses in V4_ODU_C0, not a count; on failure it logs and
        /// returns whatever was read before the error.
        /// </summary>
        public List<int> GetSystemCount()
        {
            List<int> systemAddress = new List<int>();
            try
            {
                string sql = "select system_address from V4_ODU_C0 group by system_address";
                SQLiteDataReader dr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                while (dr.Read())
                {
                    systemAddress.Add(dr.GetInt32(0));
                }
                dr.Close();
                return systemAddress;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return systemAddress;
            }
        }
        /// <summary>
        /// Returns the distinct device addresses under system address value, which enters the SQL
        /// as a number; on failure it logs and returns the addresses read so far.
        /// </summary>
        public List<int> GetOduOnlineCount(int value)
        {
            List<int> deviceAddress = new List<int>();
            try
            {
                string sql = string.Format("select device_address from V4_ODU_C0 WHERE System_address = {0} group by device_address", value);
                SQLiteDataReader dr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                while (dr.Read())
                {
                    deviceAddress.Add(dr.GetInt32(0));
                }
                dr.Close();
                return deviceAddress;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return deviceAddress;
            }
        }
    }
}
