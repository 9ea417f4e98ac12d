/*
 * Reads and writes rows of two SQLite tables named after the ODU_7a_2_0 and ODU_7a_1 model types,
 * one data-access class per table with the same three operations. Each class hands out one shared
 * instance, created on first access. GetAnyCol and QueryData parse a JSON condition string and
 * append " and ..." filters after "where 1=1", so any filter can be added or left out. Filter
 * values pass through SqlLiteral before being placed in the SQL text. Save builds a parameterised
 * INSERT from the entity's public properties by reflection.
 */
using Ms.Common.DBHelper;
using backend.util;
using helper;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using log4net;
using util;

namespace backend.dal
{
    /// <summary>
    /// 拼接查询条件时对取值进行转义
    /// </summary>
    internal static class SqlLiteral
    {
        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. O'x
        /// becomes O''x.
        /// </summary>
        public static string Text(JToken token)
        {
            return token.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Emits the value bare when it parses as a long, otherwise as a quoted, escaped text
        /// literal.
        /// </summary>
        public static string Number(JToken token)
        {
            long number;
            // Example: "12" gives 12, while "12a" fails the parse and gives '12a'.
            return long.TryParse(token.ToString(), out number) ? number.ToString() : "'" + Text(token) + "'";
        }
    }

    /// <summary>
    /// 七类型2.0数据保存数据库类
    /// </summary>
    public class ODU_7a_2_0_DAL
    {

        /// <summary>
        /// Logger shared by all instances of this class; query failures are logged here instead of
        /// being thrown.
        /// </summary>
        static ILog log = LogManager.GetLogger("ODU_7a_2_0_DAL");

        private static ODU_7a_2_0_DAL _instance;

        /// <summary>
        /// Lazily creates the single instance on first access and returns the same object
        /// afterwards.
        /// </summary>
        public static ODU_7a_2_0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ODU_7a_2_0_DAL();
                }
                return _instance;
            }
        }
        /// <summary>
        /// 根据查询条件返回数据读取器及记录数
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            // Holds the optional date filters, which are reused unchanged by both the count query
            // and the data query below.
            string sql = string.Empty;

            //将cond字符串解析Json
            JObject json = JsonUtil.ToJObject(condition);
            // Dates are compared as quoted text against CreateDateTime, so they must be in the
            // same string format that Save writes.
            if (!json["sDate"].IsEmpty())
            {
                sql += string.Format("and CreateDateTime >='{0}'", SqlLiteral.Text(json["sDate"]));
            }
            if (!json["eDate"].IsEmpty())
            {
                sql += string.Format("and CreateDateTime <='{0}'", SqlLiteral.Text(json["eDate"]));
            }
            // COUNT over Target_device_address counts only rows where that column is not null.
            string countsSql = $"SELECT COUNT(Target_device_address) AS count from {nameof(ODU_7a_2_0)} where 1=1 " + sql;
            SQLiteDataReader sQLiteDataReader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(countsSql);
            // The aggregate yields a single row, so the loop assigns count once.
            while (sQLiteDataReader.Read())
            {
                count = sQLiteDataReader.GetInt32(0);
            }
            // The count reader is closed before the second reader is opened.
            sQLiteDataReader.Close();

            // The returned reader is still open and holds every matching column; the caller must
            // read and close it.
            string dataSql = $"select * from {nameof(ODU_7a_2_0)} where 1=1 " + sql;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(dataSql);
        }

        public ODU_7a_2_0 QueryData(string condition)
        {
            // Starts as an empty model, so callers get a blank object rather than null when
            // nothing matches or the query fails.
            ODU_7a_2_0 model = new ODU_7a_2_0();
            try
            {
                string sql = string.Empty;

                //将cond字符串解析Json
                JObject json = JsonUtil.ToJObject(condition);
                // Address and frame filters are numeric comparisons; a non-numeric value turns
                // into a quoted literal through SqlLiteral.Number.
                if (!json["systemAddress"].IsEmpty())
                {
                    sql += string.Format(" and Original_system_address = {0}", SqlLiteral.Number(json["systemAddress"]));
                }
                if (!json["frames"].IsEmpty())
                {
                    sql += string.Format(" and DataFrames = {0}", SqlLiteral.Number(json["frames"]));
                }
                string result = "select * from " + nameof(ODU_7a_2_0) + " where 1=1 " + sql;
                DataTable dt = SQLiteHelper.Db.GetTable(result);
                // Only the first matching row is mapped; any further rows are ignored.
                if (dt.Rows.Count > 0)
                {
                    model = ConverterUtil<ODU_7a_2_0>.FillModel(dt.Rows[0]);
                }
                return model;
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, returning whatever model held at that point.
                log.Error("Query data from 7a_2_0 table failed.", ex);
                return model;
            }
        }
        /// <summary>
        /// Returns false for a null entity, true when at least one row was inserted.
        /// </summary>
        public bool Save(ODU_7a_2_0 entity)
        {
            try
            {
                if (entity == null) return false;
                // The doubled braces survive interpolation as {0} and {1}, which string.Format
                // later fills with the column list and the parameter list.
                string sql = $"INSERT INTO {nameof(ODU_7a_2_0)} ({{0}}) VALUES({{1}})";
                string valueKeyStr = string.Empty;
                string columKeyStr = string.Empty;
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                foreach (PropertyInfo property in entity.GetType().GetProperties())
                {
                    // Despite their names, valueKeyStr collects column names and columKeyStr
                    // collects the matching @ placeholders; properties A and B give "(A,B)
                    // VALUES(@A,@B)".
                    if (valueKeyStr.Length > 0)
                    {
                        valueKeyStr += "," + property.Name;
                        columKeyStr += ",@" + property.Name;
                    }
                    else
                    {
                        valueKeyStr += property.Name;
                        columKeyStr += "@" + property.Name;
                    }
                    // Every property needs a parameter because every property is listed as a
                    // column; null values are stored as an empty string.
                    if (property.GetValue(entity) == null) param.Add(new SQLiteParameter("@" + property.Name, ""));
                    else
                        param.Add(new SQLiteParameter("@" + property.Name, property.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(property.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : property.GetValue(entity)));
                }
                // DateTime values are stored as "yyyy-MM-dd HH:mm:ss" text, the form the date
                // filters in GetAnyCol compare against.
                return SQLiteHelper.Db.ExcuteNonQuery(string.Format(sql, valueKeyStr, columKeyStr), param.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the 7a_2_0 data failed.", ex);
                // Save logs and then rethrows, unlike QueryData, so callers see insert failures.
                throw ex;
            }
        }
    }

    /// <summary>
    /// 七类型1数据保存数据库类
    /// </summary>
    public class ODU_7a_1_DAL
    {

        /// <summary>
        /// Logger for the ODU_7a_1 table, used the same way as in the 7a_2_0 class.
        /// </summary>
        static ILog log = LogManager.GetLogger("ODU_7a_1_DAL");

        private static ODU_7a_1_DAL _instance;

        /// <summary>
        /// Same lazy single-instance pattern as ODU_7a_2_0_DAL, with its own separate instance.
        /// </summary>
        public static ODU_7a_1_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ODU_7a_1_DAL();
                }
                return _instance;
            }
        }
        /// <summary>
        /// 根据查询条件返回数据读取器及记录数
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            string sql = string.Empty;

            //将cond字符串解析Json
            JObject json = JsonUtil.ToJObject(condition);
            // Same date filtering as the 7a_2_0 version, applied to the ODU_7a_1 table.
            if (!json["sDate"].IsEmpty())
            {
                sql += string.Format("and CreateDateTime >='{0}'", SqlLiteral.Text(json["sDate"]));
            }
            if (!json["eDate"].IsEmpty())
            {
                sql += string.Format("and CreateDateTime <='{0}'", SqlLiteral.Text(json["eDate"]));
            }
            string countsSql = $"SELECT COUNT(Target_device_address) AS count from {nameof(ODU_7a_1)} where 1=1 " + sql;
            SQLiteDataReader sQLiteDataReader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(countsSql);
            while (sQLiteDataReader.Read())
            {
                count = sQLiteDataReader.GetInt32(0);
            }
            // Closed before the data reader is opened; the data reader returned below is left open
            // for the caller.
            sQLiteDataReader.Close();

            string dataSql = $"select * from {nameof(ODU_7a_1)} where 1=1 " + sql;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(dataSql);
        }

        public ODU_7a_1 QueryData(string condition)
        {
            // Blank model returned when no row matches or an error occurs.
            ODU_7a_1 model = new ODU_7a_1();
            try
            {
                string sql = string.Empty;

                //将cond字符串解析Json
                JObject json = JsonUtil.ToJObject(condition);
                if (!json["systemAddress"].IsEmpty())
                {
                    sql += string.Format(" and Original_system_address = {0}", SqlLiteral.Number(json["systemAddress"]));
                }
                if (!json["frames"].IsEmpty())
                {
                    sql += string.Format(" and DataFrames = {0}", SqlLiteral.Number(json["frames"]));
                }
                string result = "select * from " + nameof(ODU_7a_1) + " where 1=1 " + sql;
                DataTable dt = SQLiteHelper.Db.GetTable(result);
                // Only the first matching row is converted to the model.
                if (dt.Rows.Count > 0)
                {
                    model = ConverterUtil<ODU_7a_1>.FillModel(dt.Rows[0]);
                }
                return model;
            }
            catch (Exception ex)
            {
                log.Error("Query data from 7a_1 table failed.", ex);
                return model;
            }
        }
        public bool Save(ODU_7a_1 entity)
        {
            try
            {
                if (entity == null) return false;
                string sql = $"INSERT INTO {nameof(ODU_7a_1)} ({{0}}) VALUES({{1}})";
                string valueKeyStr = string.Empty;
                string columKeyStr = string.Empty;
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                // Each public property of the entity becomes one column and one @ parameter of the
                // same name.
                foreach (PropertyInfo property in entity.GetType().GetProperties())
                {
                    if (valueKeyStr.Length > 0)
                    {
                        valueKeyStr += "," + property.Name;
                        columKeyStr += ",@" + property.Name;
                    }
                    else
                    {
                        valueKeyStr += property.Name;
                        columKeyStr += "@" + property.Name;
                    }
                    // Null property values are written as empty strings, and DateTime values as
                    // formatted text.
                    if (property.GetValue(entity) == null) param.Add(new SQLiteParameter("@" + property.Name, ""));
                    else
                        param.Add(new SQLiteParameter("@" + property.Name, property.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(property.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : property.GetValue(entity)));
                }
                return SQLiteHelper.Db.ExcuteNonQuery(string.Format(sql, valueKeyStr, columKeyStr), param.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the 7a_1 data failed.", ex);
                // Logged and rethrown to the caller.
                throw ex;
            }
        }
    }

}
