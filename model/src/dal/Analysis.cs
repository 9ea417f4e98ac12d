/*
 * Reads and writes two SQLite tables, ODU_7a_A6_SYS and ODU_7a_A6_IDU, through two classes of the
 * same shape. Each class is reached through a lazily created shared Instance, and callers pass
 * their filters as a JSON string. GetAnyCol turns optional sDate and eDate values into
 * CreateDateTime bounds, runs a count query and then returns an open reader over the matching
 * rows. QueryData filters by system address and frame number and maps the rows into entities. Save
 * builds an INSERT whose column list comes from the entity's public properties by reflection, so
 * property names have to match column names, and all database access goes through SQLiteHelper.Db.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using log4net;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Data.SQLite;
using util;
using helper;
using System.Reflection;

namespace dal
{
    /// <summary>
    /// 存储室外机日志数据文件
    /// </summary>
    public class ODU_7a_A6_SYS_DAL
    {
        /// <summary>
        /// One logger per class, named after the class, so errors from the two tables can be told
        /// apart in the log output even though both use the same 7a_a6 message wording.
        /// </summary>
        private static ILog log = LogManager.GetLogger("ODU_7a_A6_SYS_DAL");

        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read, and nothing here
        /// ever resets it.
        /// </summary>
        static ODU_7a_A6_SYS_DAL _instance;
        /// <summary>
        /// Creates one object on first access and returns that same object on every later access;
        /// the class has no instance fields, so callers share nothing but the static logger and the
        /// database helper.
        /// </summary>
        public static ODU_7a_A6_SYS_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ODU_7a_A6_SYS_DAL();
                }
                return _instance;
            }
        }
        /// <summary>
        /// 获取指定条件的行数以及查询结果
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            // Each filter fragment is appended after the fixed 'where 1=1 ', so every optional
            // condition can begin with 'and' whether or not another condition came before it.
            string filter = string.Empty;
            JObject param = JsonUtil.ToJObject(condition);
            // The date goes inside a quoted SQL literal with each single quote doubled, so a'b
            // becomes 'a''b'; bounds written in the same yyyy-MM-dd HH:mm:ss form that Save uses
            // line up with the stored text.
            if (!util.Extensions.IsEmpty(param["sDate"]))
            {
                filter += string.Format("and CreateDateTime >='{0}'", param["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(param["eDate"]))
            {
                filter += string.Format("and CreateDateTime <='{0}'", param["eDate"].ToString().Replace("'", "''"));
            }
            // COUNT of a named column counts only rows where Target_device_address is not null, so
            // count can be smaller than the number of rows the reader later returns.
            string sql = "SELECT COUNT(Target_device_address) AS count from ODU_7a_A6_SYS where 1=1 " + filter;

            var countReader = SQLiteHelper.Db.GetDataReader(sql);
            // The count query yields a single row, so the loop assigns count once; the reader is
            // closed before the second query is opened on the same helper.
            while (countReader.Read())
            {
                count = countReader.GetInt32(0);
            }
            countReader.Close();
            // The row query reuses the same filter string, so the count and the returned rows
            // cover the same date range.
            sql = "select * from ODU_7a_A6_SYS where 1=1 " + filter;
            // The returned reader is still open; the caller owns it and must read it and close it.
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }
        /// <summary>
        /// 查询记录
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public ODU_7a_A6_SYS QueryData(string condition)
        {
            // Starts as an empty entity, so both the no-match path and the error path return a
            // non-null object; the result alone does not tell "not found" apart from "failed".
            ODU_7a_A6_SYS entity = new ODU_7a_A6_SYS();
            try
            {
                string filter = string.Empty;
                JObject param = JsonUtil.ToJObject(condition);
                // Both values are parsed with long.Parse and written as bare numbers, so
                // {"systemAddress":"3","frames":"12"} yields ' and Original_system_address = 3 and
                // DataFrames = 12'; a non-numeric value throws FormatException, which the catch
                // logs before returning the empty entity.
                if (!util.Extensions.IsEmpty(param["systemAddress"]))
                {
                    filter += string.Format(" and Original_system_address = {0}", long.Parse(param["systemAddress"].ToString()));
                }
                if (!util.Extensions.IsEmpty(param["frames"]))
                {
                    filter += string.Format(" and DataFrames = {0}", long.Parse(param["frames"].ToString()));
                }
                string sql = "select * from ODU_7a_A6_SYS where 1=1 " + filter;
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                // Only the first row is mapped, even when several rows match; with no filters at
                // all it is simply the first row the query returns.
                if (dt.Rows.Count > 0)
                {
                    entity = ConverterUtil<ODU_7a_A6_SYS>.FillModel(dt.Rows[0]);
                }
                return entity;
            }
            catch (Exception ex)
            {
                log.Error("Query data from 7a_a6 table failed.", ex);
                return entity;
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Save(ODU_7a_A6_SYS entity)
        {
            try
            {
                // A null entity is reported as false without touching the database; any other
                // failure is logged and rethrown, so callers see an exception rather than false.
                if (entity == null) return false;
                string sql = @"INSERT INTO ODU_7a_A6_SYS ({0}) VALUES({1})";
                string kCols = string.Empty;
                string pCols = string.Empty;
                List<SQLiteParameter> ps = new List<SQLiteParameter>();
                // Column names and parameter placeholders are appended in the same pass, so they
                // stay in matching order whatever order GetProperties yields; for properties A and
                // B the statement becomes INSERT INTO ODU_7a_A6_SYS (A,B) VALUES(@A,@B). The
                // properties come from the entity's runtime type, so a subclass would add its own
                // columns.
                foreach (PropertyInfo item in entity.GetType().GetProperties())
                {
                    if (kCols.Length > 0)
                    {
                        kCols += "," + item.Name;
                        pCols += ",@" + item.Name;
                    }
                    else
                    {
                        kCols += item.Name;
                        pCols += "@" + item.Name;
                    }
                    // Null property values are bound as an empty string rather than a database
                    // NULL, and DateTime values are bound as yyyy-MM-dd HH:mm:ss text, which drops
                    // fractional seconds; every other value is bound as it is.
                    if (item.GetValue(entity) == null)
                    {
                        ps.Add(new SQLiteParameter("@" + item.Name, ""));
                    }
                    else
                        ps.Add(new SQLiteParameter("@" + item.Name, item.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(item.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : item.GetValue(entity)));
                }
                // Returns true when the helper reports one or more affected rows for the single
                // INSERT.
                return SQLiteHelper.Db.ExcuteNonQuery(string.Format(sql, kCols, pCols), ps.ToArray()) >= 1;
            }
            catch (Exception e)
            {
                log.Error("Save the 7a_a6 data failed.", e);
                throw e;
            }
        }
    }
    /// <summary>
    /// 存储室内机日志数据文件
    /// </summary>
    public class ODU_7a_A6_DAL
    {
        /// <summary>
        /// Follows the same pattern as the system-table class; because the log messages reuse the
        /// 7a_a6 wording, only this logger name identifies the IDU table.
        /// </summary>
        private static ILog log = LogManager.GetLogger("ODU_7a_A6_DAL");

        static ODU_7a_A6_DAL _instance;
        public static ODU_7a_A6_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ODU_7a_A6_DAL();
                }
                return _instance;
            }
        }
        /// <summary>
        /// 获取指定条件的行数以及查询结果
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            string filter = string.Empty;
            JObject param = JsonUtil.ToJObject(condition);
            if (!util.Extensions.IsEmpty(param["sDate"]))
            {
                filter += string.Format("and CreateDateTime >='{0}'", param["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(param["eDate"]))
            {
                filter += string.Format("and CreateDateTime <='{0}'", param["eDate"].ToString().Replace("'", "''"));
            }
            // Runs the same two-step count-then-rows sequence as the system table, here against
            // ODU_7a_A6_IDU; the count again leaves out rows with a null Target_device_address.
            string sql = "SELECT COUNT(Target_device_address) AS count from ODU_7a_A6_IDU where 1=1 " + filter;

            var countReader = SQLiteHelper.Db.GetDataReader(sql);
            while (countReader.Read())
            {
                count = countReader.GetInt32(0);
            }
            countReader.Close();
            sql = "select * from ODU_7a_A6_IDU where 1=1 " + filter;
            // The caller owns this open reader and must close it.
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }
        /// <summary>
        /// 查询记录
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<ODU_7a_A6_IDU> QueryData(string condition)
        {
            // Unlike the system-table query, every matching row is mapped. An empty list rather
            // than null comes back when nothing matches or on any error, including a non-numeric
            // systemAddress or frames.
            List<ODU_7a_A6_IDU> lst = new List<ODU_7a_A6_IDU>();
            try
            {
                string filter = string.Empty;
                JObject param = JsonUtil.ToJObject(condition);
                if (!util.Extensions.IsEmpty(param["systemAddress"]))
                {
                    filter += string.Format(" and Original_system_address = {0}", long.Parse(param["systemAddress"].ToString()));
                }
                if (!util.Extensions.IsEmpty(param["frames"]))
                {
                    filter += string.Format(" and DataFrames = {0}", long.Parse(param["frames"].ToString()));
                }
                string sql = "select * from ODU_7a_A6_IDU where 1=1 " + filter;
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                if (dt.Rows.Count > 0)
                {
                    lst = ConverterUtil<ODU_7a_A6_IDU>.FillModel(dt);
                }
                return lst;
            }
            catch (Exception ex)
            {
                log.Error("Query data from 7a_a6 table failed.", ex);
                return lst;
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Save(ODU_7a_A6_IDU entity)
        {
            try
            {
                if (entity == null) return false;
                string sql = @"INSERT INTO ODU_7a_A6_IDU ({0}) VALUES({1})";
                string kCols = string.Empty;
                string pCols = string.Empty;
                List<SQLiteParameter> ps = new List<SQLiteParameter>();
                // Builds the INSERT for ODU_7a_A6_IDU under the same reflection rules as the
                // system-table Save: property names become columns, nulls bind as empty strings,
                // and DateTime values bind as yyyy-MM-dd HH:mm:ss text.
                foreach (PropertyInfo item in entity.GetType().GetProperties())
                {
                    if (kCols.Length > 0)
                    {
                        kCols += "," + item.Name;
                        pCols += ",@" + item.Name;
                    }
                    else
                    {
                        kCols += item.Name;
                        pCols += "@" + item.Name;
                    }
                    if (item.GetValue(entity) == null)
                    {
                        ps.Add(new SQLiteParameter("@" + item.Name, ""));
                    }
                    else
                        ps.Add(new SQLiteParameter("@" + item.Name, item.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(item.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : item.GetValue(entity)));
                }
                return SQLiteHelper.Db.ExcuteNonQuery(string.Format(sql, kCols, pCols), ps.ToArray()) >= 1;
            }
            catch (Exception e)
            {
                // The error is logged under this class's logger and then rethrown to the caller.
                log.Error("Save the 7a_a6 data failed.", e);
                throw e;
            }
        }
    }
}
