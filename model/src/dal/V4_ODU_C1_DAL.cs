/*
 * Reads and writes V4_ODU_C1 rows the way V4_ODU_C0_DAL does for C0: one lazily created Instance,
 * a JSON condition turned into numeric filters for QueryData, and a reflection-built INSERT for
 * Save.
 */
using helper;
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using util;

namespace dal
{
    public class V4_ODU_C1_DAL
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterwards.
        /// </summary>
        private static V4_ODU_C1_DAL _instance;
        public static V4_ODU_C1_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new V4_ODU_C1_DAL();
                }
                return _instance;
            }
        }
        private static ILog log = LogManager.GetLogger("V4_ODU_C1_DAL");

        /// <summary>
        /// Optional systemAddress and frames pass through Convert.ToInt32 and are appended as "
        /// and" clauses after where 1=1, so a non-numeric value throws, is logged and rethrown.
        /// Rows are then mapped to V4_ODU_C1 objects by EntityReaderHelper.GetEntities.
        /// </summary>
        public List<backend.model.v4.V4_ODU_C1> QueryData(string condition)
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
                string sql = "select * from V4_ODU_C1 where 1=1 " + sqlCondition;
                return EntityReaderHelper.GetEntities<backend.model.v4.V4_ODU_C1>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from V4_ODU_C1 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Each public property of entity becomes a column and an @-parameter in GetProperties
        /// order, so the target table needs a column for every property. A null entity returns
        /// false without touching the database.
        /// </summary>
        public bool Save(backend.model.v4.V4_ODU_C1 entity, string tableName = "V4_ODU_C1", int? groupId = null)
        {
            try
            {
                if (entity == null)
                {
                    return false;
                }
                // A non-null groupId puts groupId first in both lists and sends the insert to
                // FaultAnalysisDb instead of Db; for properties A and B the text becomes INSERT
                // INTO V4_ODU_C1 (groupId,A,B) VALUES(@groupId,@A,@B).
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
                    // Null values are bound as empty strings, and DateTime values as yyyy-MM-dd
                    // HH:mm:ss text.
                    if (pro.GetValue(entity) == null)
                    {
                        param.Add(new SQLiteParameter("@" + pro.Name, ""));
                        continue;
                    }
                    param.Add(new SQLiteParameter("@" + pro.Name, pro.GetValue(entity).GetType() == typeof(DateTime)
                        ? Convert.ToDateTime(pro.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : pro.GetValue(entity)));
                }
                // True only when the insert affects at least one row; any error is logged and
                // rethrown.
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
                log.Error("Save the V4_ODU_C1 data failed.", ex);
                throw ex;
            }
        }


    }
}
