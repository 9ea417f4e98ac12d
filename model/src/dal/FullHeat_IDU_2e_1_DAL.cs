/*
 * Reads and writes FullHeat_IDU_2e_1 frames in the main database, which is shared through one
 * lazily created instance. GetAnyCol first counts the rows in an optional CreateDateTime range and
 * returns that count through a ref parameter, then hands back an open reader over the same rows.
 * QueryData filters by system address and frame number taken from a JSON condition. Save builds
 * its INSERT from the entity's public properties, and rethrows any failure after logging it.
 */
using Ms.Common.DBHelper;
using model;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Reflection;
using Newtonsoft.Json.Linq;
using helper;
using util;

namespace dal
{
    public class FullHeat_IDU_2e_1_DAL
    {
        private static log4net.ILog log = log4net.LogManager.GetLogger("FullHeat_IDU_2e_1_DAL");

        /// <summary>
        /// Created on first access and then reused.
        /// </summary>
        private static FullHeat_IDU_2e_1_DAL _instance;
        public static FullHeat_IDU_2e_1_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FullHeat_IDU_2e_1_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Doubles single quotes for the quoted date literals. A null input returns null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// The count and the reader are two separate queries run one after the other. The caller
        /// sees the count before reading any rows.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            string commandText = string.Empty;
            JObject jo = JsonUtil.ToJObject(condition);
            if (!jo["sDate"].IsEmpty())
            {
                commandText += string.Format("and CreateDateTime >='{0}'", EscapeSql(jo["sDate"].ToString()));
            }
            if (!jo["eDate"].IsEmpty())
            {
                commandText += string.Format("and CreateDateTime <='{0}'", EscapeSql(jo["eDate"].ToString()));
            }
            // COUNT of Target_device_address skips rows where that column is null. The aggregate
            // always returns exactly one row.
            string sql = "SELECT COUNT(Target_device_address) AS count from FullHeat_IDU_2e_1 where 1=1 " + commandText;
            SQLiteDataReader dr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
            while (dr.Read())
            {
                count = dr.GetInt32(0);
            }
            // The count reader is closed before the second reader is opened. The caller must close
            // the returned reader.
            dr.Close();
            sql = "select * from FullHeat_IDU_2e_1 where 1=1 " + commandText;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// 获取一条记录
        /// </summary>
        /// <param name="condition">查询条件</param>
        public List<FullHeat_IDU_2e_1> QueryData(string condition)
        {
            try
            {
                string commandText = string.Empty;
                JObject jo = JsonUtil.ToJObject(condition);
                if (!jo["systemAddress"].IsEmpty())
                {
                    // Both filters are cast to long and inserted as numbers. A value that cannot
                    // be converted throws, and the error is logged and rethrown.
                    commandText += string.Format(" and Original_system_address = {0}", (long)jo["systemAddress"]);
                }
                if (!jo["frames"].IsEmpty())
                {
                    commandText += string.Format(" and DataFrames = {0}", (long)jo["frames"]);
                }
                string sqlText = "select * from FullHeat_IDU_2e_1 where 1=1 " + commandText;
                return EntityReaderHelper.GetEntities<FullHeat_IDU_2e_1>(SQLiteHelper.Db.GetTable(sqlText));
            }
            catch (Exception ex)
            {
                log.Error("Query data from  full heat 2e_1 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Save(FullHeat_IDU_2e_1 entity)
        {
            try
            {
                if (entity == null)
                {
                    return false;
                }
                string sql = "INSERT INTO FullHeat_IDU_2e_1 ({0}) VALUES({1})";
                string x = string.Empty;
                string y = string.Empty;
                List<SQLiteParameter> p = new List<SQLiteParameter>();
                // The column list and the parameter list both come from the property names, so
                // they always match one to one.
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

                    if (item.GetValue(entity) == null)
                    {
                        // A null property is stored as an empty string.
                        p.Add(new SQLiteParameter("@" + item.Name, ""));
                    }
                    else
                    {
                        // DateTime values are stored as yyyy-MM-dd HH:mm:ss text so that the
                        // string range filters in GetAnyCol compare them in time order.
                        p.Add(new SQLiteParameter("@" + item.Name, item.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(item.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : item.GetValue(entity)));
                    }
                }
                return SQLiteHelper.Db.ExcuteNonQuery(string.Format(sql, x, y), p.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the full heat 2e_1 data failed.", ex);
                throw ex;
            }
        }
    }
}
