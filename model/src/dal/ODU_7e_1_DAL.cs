/*
 * Reads and writes the ODU_7e_1 SQLite table through one lazily created shared instance on
 * SQLiteHelper.Db. A JSON string holds the filters. sDate and eDate become quoted text bounds on
 * CreateDateTime in GetAnyCol, while systemAddress and frames become numeric matches in QueryData.
 * GetAnyCol returns a count with an open reader, QueryData maps rows to a list of entities, and
 * Save builds its insert from the entity's properties.
 */
using log4net;
using helper;
using model;
using Newtonsoft.Json.Linq;
using Ms.Common.DBHelper;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using util;

namespace dal
{
    public class ODU_7e_1_DAL
    {
        private static ILog log = LogManager.GetLogger("ODU_7e_1_DAL");
        private static ODU_7e_1_DAL _instance;

        public static ODU_7e_1_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ODU_7e_1_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 查询报文个数以及数据
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            // Counts and then selects the rows matching one shared where string, so count
            // describes the rows the returned reader yields. The reader is handed back open for
            // the caller to close.
            string where = string.Empty;

            JObject jobj = JsonUtil.ToJObject(condition);
            if (!jobj["sDate"].IsEmpty())
            {
                where += string.Format("and CreateDateTime >='{0}'", jobj["sDate"].ToString().Replace("'", "''"));
            }
            if (!jobj["eDate"].IsEmpty())
            {
                where += string.Format("and CreateDateTime <='{0}'", jobj["eDate"].ToString().Replace("'", "''"));
            }

            // Counting Target_device_address leaves out rows where it is NULL, so count can be
            // smaller than the number of rows the reader returns.
            string countSql = "SELECT COUNT(Target_device_address) AS count from ODU_7e_1 where 1=1 " + where;
            var dr = SQLiteHelper.Db.GetDataReader(countSql) as SQLiteDataReader;
            // The single count row is read and its reader closed before the data reader opens;
            // with no row, count keeps the caller's value.
            while (dr.Read())
            {
                count = dr.GetInt32(0);
            }
            dr.Close();

            string sql = "select * from ODU_7e_1 where 1=1 " + where;

            return SQLiteHelper.Db.GetDataReader(sql) as SQLiteDataReader;
        }

        /// <summary>
        /// 查询7e_1数据
        /// </summary>
        /// <returns></returns>
        public List<ODU_7e_1> QueryData(string condition)
        {
            try
            {
                // Filters are cast to long and so enter the SQL as numbers, and with neither
                // filter the whole table comes back. Conversion and query errors are logged and
                // thrown again.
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

                string sql = "select * from ODU_7e_1 where 1=1 " + where;

                return EntityReaderHelper.GetEntities<ODU_7e_1>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from 7e_1 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public bool Save(ODU_7e_1 entity)
        {
            try
            {
                if (entity == null) { return false; }

                // Column and parameter names both come from the entity's properties, so properties
                // A and B give 'INSERT INTO ODU_7e_1 (A,B) VALUES(@A,@B)'. Nulls are stored as
                // empty strings and DateTime values as 'yyyy-MM-dd HH:mm:ss' text.
                string _sql = "INSERT INTO ODU_7e_1 ({0}) VALUES({1})";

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

                // True when at least one row was affected; a null entity has already returned
                // false, and errors are logged and thrown again.
                return SQLiteHelper.Db.ExcuteNonQuery(string.Format(_sql, _Name, _value), _parlist.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the 7e_1 data failed.", ex);
                throw ex;
            }
        }
    }
}
