/*
 * Reads and writes rows of the IDU_2a_2 SQLite table through the shared SQLiteHelper.Db
 * connection, and the lazily created Instance is the way in. Filters arrive as a JSON string. Each
 * key that is present adds an "and" clause after "where 1=1", so with no keys the query covers the
 * whole table. GetAnyCol first writes the number of matching rows into its ref argument and then
 * returns an open reader over the same rows. QueryData maps the matching rows to entities, and
 * Save builds an INSERT from the entity's public properties by reflection.
 */
using helper;
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using util;

namespace dal
{
    /// <summary>
    /// 内机2a_2的相关操作
    /// </summary>
    public class IDU_2a_2_DAL
    {
        /// <summary>
        /// Stays null until Instance is first read, then holds the one object that every later read
        /// returns.
        /// </summary>
        private static IDU_2a_2_DAL _instance;
        private static ILog log = log4net.LogManager.GetLogger("IDU_2a_2_DAL");

        /// <summary>
        /// 2a_2单例
        /// </summary>
        public static IDU_2a_2_DAL Instance
        {
            get
            {
                // The object is built on the first call only, and later calls return the same
                // object.
                if (_instance == null)
                {
                    _instance = new IDU_2a_2_DAL();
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
            // Collects optional clauses, each starting with "and", which are appended after "where
            // 1=1" in both queries below so the count and the rows use the same filter.
            string conditions = string.Empty;
            JObject json = JsonUtil.ToJObject(condition);
            if (!json["sDate"].IsEmpty())
            {
                // Single quotes are doubled so the value stays inside the quoted literal, e.g.
                // sDate "2020-01-01" becomes and CreateDateTime >='2020-01-01'.
                conditions += string.Format("and CreateDateTime >='{0}'", json["sDate"].ToString().Replace("'", "''"));
            }
            if (!json["eDate"].IsEmpty())
            {
                conditions += string.Format("and CreateDateTime <='{0}'", json["eDate"].ToString().Replace("'", "''"));
            }
            // COUNT on Target_device_address counts only rows where that column is not NULL, so
            // count can be lower than the number of rows returned below.
            string commandText = "SELECT COUNT(Target_device_address) AS count from IDU_2a_2 where 1=1 " + conditions;
            SQLiteDataReader dt = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
            // The count query yields a single row, so count ends up holding that total.
            while (dt.Read())
            {
                count = dt.GetInt32(0);//记录总数
            }
            // The count reader is closed before the second query opens its own reader.
            dt.Close();
            commandText = "select * from IDU_2a_2 where 1=1 " + conditions;
            // The reader is returned still open, so the caller must read and close it.
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(commandText);
        }

        /// <summary>
        /// 查询数据库数据
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <returns></returns>
        public List<model.IDU_2a_2> QueryData(string condition)
        {
            try
            {
                string whereCondition = string.Empty;
                JObject json = JsonUtil.ToJObject(condition);
                if (!json["systemAddress"].IsEmpty())
                {
                    // systemAddress and frames are cast to long and written into the SQL as bare
                    // numbers, so a value that cannot convert throws into the catch below.
                    whereCondition += string.Format(" and Original_system_address = {0}", (long)json["systemAddress"]);
                }
                //根据数据帧编码查询
                if (!json["frames"].IsEmpty())
                {
                    whereCondition += string.Format(" and DataFrames = {0}", (long)json["frames"]);
                }

                string commandText = "select * from IDU_2a_2 where 1=1 " + whereCondition;
                // Every row of the table that matches becomes one entity in the returned list.
                return EntityReaderHelper.GetEntities<model.IDU_2a_2>(SQLiteHelper.Db.GetTable(commandText));
            }
            catch (Exception ex)
            {
                // The error is logged and then thrown again, so the caller still receives the
                // failure.
                log.Error("Query data from 2a_2 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="entity">实体</param>
        /// <returns></returns>
        public bool Save(model.IDU_2a_2 entity)
        {
            try
            {
                // A null entity returns false without touching the database.
                if (entity == null)
                {
                    return false;
                }

                string commandText = "INSERT INTO IDU_2a_2 ({0}) VALUES({1})";
                string name = string.Empty;
                string pamname = string.Empty;
                List<SQLiteParameter> paramList = new List<SQLiteParameter>();
                //通过反射获取实体类的值，存入数据库中
                foreach (PropertyInfo p in entity.GetType().GetProperties())
                {
                    // The first property is added without a leading comma, and each later one is
                    // prefixed with one.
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
                        // A null property is stored as an empty string rather than as NULL.
                        paramList.Add(new SQLiteParameter("@" + p.Name, ""));
                    }
                    else
                    {
                        // DateTime values are stored as "yyyy-MM-dd HH:mm:ss" text, the same form
                        // the date filters in GetAnyCol compare against. Other values are passed
                        // as they are.
                        paramList.Add(new SQLiteParameter("@" + p.Name, p.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(p.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : p.GetValue(entity)));
                    }
                }
                // Returns true when at least one row was inserted.
                return SQLiteHelper.Db.ExcuteNonQuery(string.Format(commandText, name, pamname), paramList.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the 2a_2 data failed.", ex);
                throw ex;
            }
        }
    }
}
