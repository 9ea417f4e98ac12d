/*
 * Reads and writes the ODU_70_200 SQLite table in the same way as the other DAL singletons.
 * GetAnyCol fills a count and returns an open reader, using date filters taken from a JSON string.
 * QueryData returns a single model built from the first matching row. Save inserts an entity by
 * reflection into the default table or into another named table. When a group id is given, Save
 * adds a groupId column and sends the insert to SQLiteHelper.FaultAnalysisDb instead of
 * SQLiteHelper.Db.
 */
using helper;
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using util;

namespace dal
{
    /// <summary>
    /// 外机70_200的相关操作
    /// </summary>
    public class ODU_70_200_DAL
    {
        private static ILog log = log4net.LogManager.GetLogger("ODU_70_200_DAL");

        /// <summary>
        /// Null until Instance is first read, then reused for every later call.
        /// </summary>
        private static ODU_70_200_DAL _instance;

        /// <summary>
        /// 外机70_200单例
        /// </summary>
        public static ODU_70_200_DAL Instance
        {
            get
            {
                // Only the first call constructs the object, and later calls return the same
                // object.
                if (_instance == null)
                {
                    _instance = new ODU_70_200_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 获取符合多列条件的所有列
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            // Clauses start with "and" and are appended after "where 1=1", so the count and the
            // row query share the same filter.
            string conditions = string.Empty;
            JObject json = JsonUtil.ToJObject(condition);
            if (!json["sDate"].IsEmpty())
            {
                // Doubling single quotes keeps the date inside its SQL literal.
                conditions += string.Format("and CreateDateTime >='{0}'", json["sDate"].ToString().Replace("'", "''"));
            }
            if (!json["eDate"].IsEmpty())
            {
                conditions += string.Format("and CreateDateTime <='{0}'", json["eDate"].ToString().Replace("'", "''"));
            }
            // Rows whose Target_device_address is NULL are not counted.
            string commandText = "SELECT COUNT(Target_device_address) AS count from ODU_70_200 where 1=1 " + conditions;
            SQLiteDataReader dt = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
            while (dt.Read())
            {
                count = dt.GetInt32(0);//记录总数
            }
            // Closes the count reader before the row query opens another reader.
            dt.Close();
            commandText = "select * from ODU_70_200 where 1=1 " + conditions;
            // The caller gets an open reader and is responsible for closing it.
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
        }

        /// <summary>
        /// 查询数据库数据
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <returns></returns>
        public model.ODU_70_200 QueryData(string condition)
        {
            try
            {
                // If no row matches, this fresh, empty model is returned instead of null.
                model.ODU_70_200 model = new model.ODU_70_200();
                string whereCondition = string.Empty;
                JObject json = JsonUtil.ToJObject(condition);
                if (!json["systemAddress"].IsEmpty())
                {
                    // The JSON values are cast to long, so a value that cannot convert throws and
                    // is logged below.
                    whereCondition += string.Format(" and Original_system_address = {0}", (long)json["systemAddress"]);
                }
                //根据数据帧编码查询
                if (!json["frames"].IsEmpty())
                {
                    whereCondition += string.Format(" and DataFrames = {0}", (long)json["frames"]);
                }

                string commandText = "select * from ODU_70_200 where 1=1 " + whereCondition;
                DataTable table = SQLiteHelper.Db.GetTable(commandText);
                if (table.Rows.Count > 0)
                {
                    // Only the first row is used, and with no ORDER BY the choice of row among
                    // several matches is left to SQLite.
                    model = ConverterUtil<model.ODU_70_200>.FillModel(table.Rows[0]);
                }
                return model;
            }
            catch (Exception ex)
            {
                // The error is logged and thrown again to the caller.
                log.Error("Query data from 70_200 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns></returns>
        public bool Save(model.ODU_70_200 entity, string tableName = "ODU_70_200", int? groupId = null)
        {
            try
            {
                if (entity == null)
                {
                    return false;
                }

                // With a groupId, a groupId column and an @groupId placeholder are placed before
                // the property lists.
                var groupName = groupId != null ? "groupId," : "";
                var commandValue = groupId != null ? "@groupId," : "";
                // The doubled braces survive interpolation as {0} and {1} for string.Format below.
                // For example, tableName "T" with groupId 5 gives INSERT INTO T (groupId,{0})
                // VALUES(@groupId,{1}).
                string commandText = $"INSERT INTO {tableName} ({groupName}{{0}}) VALUES({commandValue}{{1}})";
                string name = string.Empty;
                string pamname = string.Empty;
                List<SQLiteParameter> paramList = new List<SQLiteParameter>();
                //通过反射获取实体类的值，存入数据库中
                foreach (PropertyInfo p in entity.GetType().GetProperties())
                {
                    // Builds matching comma-separated column and @parameter lists, one entry for
                    // each public property.
                    if (name.Length > 0)
                    {
                        name += "," + p.Name;
                        pamname += ",@" + p.Name;
                    }
                    else
                    {
                        name += p.Name;
                        pamname += "@" + p.Name;
                    }
                    if (p.GetValue(entity) == null)
                    {
                        // A null property is bound as an empty string.
                        paramList.Add(new SQLiteParameter("@" + p.Name, ""));
                    }
                    else
                    {
                        // A DateTime is bound as "yyyy-MM-dd HH:mm:ss" text to match the date
                        // filters, and other values are bound unchanged.
                        paramList.Add(new SQLiteParameter("@" + p.Name, p.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(p.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : p.GetValue(entity)));
                    }
                }

                if (groupId == null)
                {
                    // Without a groupId the row goes to SQLiteHelper.Db, whatever tableName was
                    // passed, and the method returns true if a row was inserted.
                    return SQLiteHelper.Db.ExcuteNonQuery(string.Format(commandText, name, pamname), paramList.ToArray()) >= 1;
                }

                //只有查找故障的存储需要用到
                paramList.Add(new SQLiteParameter("@groupId", groupId));
                // The @groupId parameter added just above fills the placeholder from the command
                // text, and these grouped rows are written to SQLiteHelper.FaultAnalysisDb.
                return SQLiteHelper.FaultAnalysisDb.ExcuteNonQuery(string.Format(commandText, name, pamname), paramList.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                // The failure is logged and thrown again.
                log.Error("Save the 70_200 data failed.", ex);
                throw ex;
            }
        }
    }
}
