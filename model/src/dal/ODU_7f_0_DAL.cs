/*
 * Reads and inserts rows of the ODU_7f_0 SQLite table through helper.SQLiteHelper.Db, with one
 * lazily created instance shared by callers. Query filters arrive as a JSON string, are parsed to
 * a JObject, and become optional "and ..." clauses appended after "where 1=1". GetAnyCol counts
 * matching rows and then streams them, QueryData maps them into ODU_7f_0 entities, and Save builds
 * an INSERT from the entity's public properties.
 */
using helper;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SQLite;
using util;
using Ms.Common.DBHelper;

namespace dal
{
    public class ODU_7f_0_DAL
    {
        private static ODU_7f_0_DAL _instance;
        public static ODU_7f_0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ODU_7f_0_DAL();
                }
                return _instance;
            }
        }

        private static log4net.ILog log = log4net.LogManager.GetLogger("ODU_7f_0_DAL");

        /// <summary>
        /// Runs two queries with the same date filter. The first is a COUNT written into count; the
        /// second is a select * whose reader is returned still open for the caller to read and
        /// close.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            string sqlParam = string.Empty;
            JObject jo = condition.ToJObject();
            if (!util.Extensions.IsEmpty(jo["sDate"]))
            {
                // Single quotes are doubled so the date stays inside its SQL string literal.
                // CreateDateTime is compared as text, so the bound must use the same text layout
                // as the stored values.
                sqlParam += string.Format("and CreateDateTime >='{0}'", jo["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(jo["eDate"]))
            {
                sqlParam += string.Format("and CreateDateTime <='{0}'", jo["eDate"].ToString().Replace("'", "''"));
            }
            string sqlCount = "SELECT COUNT(Target_device_address) AS count from ODU_7f_0 where 1=1 " + sqlParam;
            SQLiteDataReader reader = (SQLiteDataReader)helper.SQLiteHelper.Db.GetDataReader(sqlCount);
            while (reader.Read())
            {
                // COUNT without GROUP BY always yields one row, so count becomes 0 when nothing
                // matches. Rows with a NULL Target_device_address are not counted.
                count = reader.GetInt32(0);
            }
            reader.Close();

            string sql = "select * from ODU_7f_0 where 1=1 " + sqlParam;
            return (SQLiteDataReader)helper.SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// 根据指定条件获取数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<ODU_7f_0> QueryData(string condition)
        {
            try
            {
                string sqlParam = string.Empty;
                JObject jo = condition.ToJObject();
                if (!util.Extensions.IsEmpty(jo["systemAddress"]))
                {
                    // The explicit long cast throws when systemAddress is not numeric; the
                    // exception is logged and rethrown below.
                    sqlParam += string.Format(" and Original_system_address = {0}", (long)jo["systemAddress"]);
                }
                if (!util.Extensions.IsEmpty(jo["frames"]))
                {
                    sqlParam += string.Format(" and DataFrames = {0}", (long)jo["frames"]);
                }

                string sql = "select * from ODU_7f_0 where 1=1 " + sqlParam;
                return EntityReaderHelper.GetEntities<ODU_7f_0>(helper.SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from 7f_0 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存单条数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Save(ODU_7f_0 entity)
        {
            try
            {
                if (entity == null)
                {
                    // A null entity inserts nothing and reports false instead of throwing.
                    return false;
                }
                string sqlCmd = "INSERT INTO ODU_7f_0 ({0}) VALUES({1})";
                string fileds = string.Empty;
                string values = string.Empty;
                var type = entity.GetType();
                var properties = type.GetProperties();
                List<SQLiteParameter> sqlParameter = new List<SQLiteParameter>();
                // Each public property becomes a column of the same name and a parameter @Name.
                // For properties A and B the command is INSERT INTO ODU_7f_0 (A,B) VALUES(@A,@B),
                // so property names must match the table's columns.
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
                        // Null property values are bound as an empty string, not as SQL NULL.
                        sqlParameter.Add(new SQLiteParameter("@" + p.Name, ""));
                        continue;
                    }
                    // DateTime values are stored as text in yyyy-MM-dd HH:mm:ss form; every other
                    // value is bound as it is.
                    sqlParameter.Add(new SQLiteParameter("@" + p.Name, p.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(p.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : p.GetValue(entity)));
                }
                // True when at least one row was inserted.
                return helper.SQLiteHelper.Db.ExcuteNonQuery(string.Format(sqlCmd, fileds, values), sqlParameter.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the 7f_0 data failed.", ex);
                throw ex;
            }
        }
    }
}
