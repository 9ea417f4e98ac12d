/*
 * Writes and reads rows of the SYS_2b table in the SQLiteHelper.Db database through one lazily
 * created shared instance. Save maps every public property of a SYS_2b object to a column of the
 * same name and inserts one row. QueryData turns an optional JSON filter into a where clause and
 * converts the resulting table back into entities. Both methods log any failure and rethrow it to
 * the caller.
 */
using helper;
using log4net;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using util;

namespace dal
{
    public class SYS_2B_DAL
    {
        private static ILog log = LogManager.GetLogger("SYS_2B_DAL");

        /// <summary>
        /// Created on the first read of Instance and reused after that.
        /// </summary>
        private static SYS_2B_DAL _instance;

        /// <summary>
        /// 获得实例
        /// </summary>
        public static SYS_2B_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SYS_2B_DAL();
                }
                return SYS_2B_DAL._instance;
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Save(SYS_2b entity)
        {
            try
            {
                // A null entity returns false without touching the database.
                if (entity == null)
                {
                    return false;
                }

                var strsql = "INSERT INTO SYS_2b ({0}) VALUES({1})";
                var dbParameter = new List<SQLiteParameter>();
                var colName = "";
                var sqlvalues = "";

                // The column list and the parameter list are built in the same loop, so their
                // order always matches. A class with properties A and B gives "INSERT INTO SYS_2b
                // (A,B) VALUES(@A,@B)".
                foreach (var item in entity.GetType().GetProperties())
                {
                    if (colName.Length > 0)
                    {
                        colName = colName + "," + item.Name;
                        sqlvalues = sqlvalues + ",@" + item.Name;
                    }
                    else
                    {
                        colName += item.Name;
                        sqlvalues = sqlvalues + "@" + item.Name;
                    }

                    // Null values are stored as empty strings. DateTime values are written as text
                    // in yyyy-MM-dd HH:mm:ss form. Every other value is passed through with its
                    // own type.
                    if (item.GetValue(entity) == null)
                    {
                        dbParameter.Add(new SQLiteParameter("@" + item.Name, ""));
                    }
                    else
                    {

                        dbParameter.Add(new SQLiteParameter("@" + item.Name, item.GetValue(entity).GetType() == typeof(DateTime)
                            ? Convert.ToDateTime(item.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : item.GetValue(entity)));
                    }
                }
                // Returns true only when at least one row was inserted.
                return SQLiteHelper.Db
                    .ExcuteNonQuery(string.Format(strsql, colName, sqlvalues), dbParameter.ToArray()) < 1 ? false : true;
            }
            catch (Exception ex)
            {
                log.Error("Save the SYS_2b data failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <returns></returns>
        public List<SYS_2b> QueryData(string condition)
        {
            try
            {
                string cdt = string.Empty;
                // condition is a JSON object. Only its systemAddress member is read; any other
                // members are ignored.
                JObject jObject = JsonUtil.ToJObject(condition);
                if (!util.Extensions.IsEmpty(jObject["systemAddress"]))
                {
                    // The value is cast to long before it goes into the SQL, so a non-numeric
                    // systemAddress throws and is handled by the catch below. For example,
                    // {"systemAddress": 3} appends " and Original_system_address = 3".
                    cdt += string.Format(" and Original_system_address = {0}", (long)jObject["systemAddress"]);
                }
                // "where 1=1" lets every optional filter begin with " and". With no systemAddress,
                // every row of SYS_2b is returned.
                string strsql = @"select * from SYS_2b where 1=1 " + cdt + "";
                return SQLiteHelper.Db.GetTable(strsql).GetEntities<SYS_2b>();
            }
            catch (Exception ex)
            {
                log.Error("Query data from 2a_2 table failed.", ex);
                throw ex;
            }
        }
    }
}
