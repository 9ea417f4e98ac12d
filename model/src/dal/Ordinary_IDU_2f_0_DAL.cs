/*
 * Reads and inserts rows of the Ordinary_IDU_2f_0 SQLite table on helper.SQLiteHelper.Db, through
 * one instance created on first use. Each method takes its filter as JSON text, parses it to a
 * JObject, and adds an "and" clause after "where 1=1" for each key present. GetAnyCol gives a
 * count and an open reader, QueryData gives typed entities, and Save inserts one entity by
 * reflecting over its public properties.
 */
using helper;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using util;
using Ms.Common.DBHelper;

namespace dal
{
    public class Ordinary_IDU_2f_0_DAL
    {
        private static Ordinary_IDU_2f_0_DAL _instance;
        public static Ordinary_IDU_2f_0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Ordinary_IDU_2f_0_DAL();
                }
                return _instance;
            }
        }
        private static log4net.ILog log = log4net.LogManager.GetLogger("Ordinary_IDU_2f_0_DAL");

        /// <summary>
        /// Two queries share one date filter: a COUNT stored into count, and a select * whose open
        /// reader goes back to the caller to read and close.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            string sqlParam = string.Empty;
            JObject jo = condition.ToJObject();
            if (!util.Extensions.IsEmpty(jo["sDate"]))
            {
                // Single quotes are doubled so the value cannot end its literal early.
                // CreateDateTime is compared as a string, so the bound must be written like the
                // stored values.
                sqlParam += string.Format("and CreateDateTime >='{0}'", jo["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(jo["eDate"]))
            {
                sqlParam += string.Format("and CreateDateTime <='{0}'", jo["eDate"].ToString().Replace("'", "''"));
            }

            string sqlCount = "SELECT COUNT(Target_device_address) AS count from Ordinary_IDU_2f_0 where 1=1 " + sqlParam;
            SQLiteDataReader reader = (SQLiteDataReader)helper.SQLiteHelper.Db.GetDataReader(sqlCount);
            while (reader.Read())
            {
                // COUNT returns a single row even for no matches, giving 0; NULL values of
                // Target_device_address are not counted.
                count = reader.GetInt32(0);
            }
            reader.Close();

            string sql = "select * from Ordinary_IDU_2f_0 where 1=1 " + sqlParam;
            return (SQLiteDataReader)helper.SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// 根据指定条件获取数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<Ordinary_IDU_2f_0> QueryData(string condition)
        {
            try
            {
                string sqlParam = string.Empty;
                JObject jo = condition.ToJObject();
                if (!util.Extensions.IsEmpty(jo["systemAddress"]))
                {
                    // systemAddress and frames must be numeric, since the long casts throw
                    // otherwise; the error is logged and rethrown.
                    sqlParam += string.Format(" and Original_system_address = {0}", (long)jo["systemAddress"]);
                }
                if (!util.Extensions.IsEmpty(jo["frames"]))
                {
                    sqlParam += string.Format(" and DataFrames = {0}", (long)jo["frames"]);
                }

                string sql = "select * from Ordinary_IDU_2f_0 where 1=1 " + sqlParam;
                // The matching rows are loaded into a DataTable and converted to Ordinary_IDU_2f_0
                // entities.
                return EntityReaderHelper.GetEntities<Ordinary_IDU_2f_0>(helper.SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from ordinary 2f_0 tabele failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 保存单条数据
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public bool Save(Ordinary_IDU_2f_0 entity)
        {
            try
            {
                if (entity == null)
                {
                    // False for a null entity, without touching the database.
                    return false;
                }
                string sqlCmd = "INSERT INTO Ordinary_IDU_2f_0 ({0}) VALUES({1})";
                string fileds = string.Empty;
                string values = string.Empty;
                var type = entity.GetType();
                var properties = type.GetProperties();
                List<SQLiteParameter> sqlParameter = new List<SQLiteParameter>();
                // Every public property contributes a column and an @-parameter of its own name.
                // Properties A and B produce INSERT INTO Ordinary_IDU_2f_0 (A,B) VALUES(@A,@B).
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
                        // A null value is stored as an empty string instead of SQL NULL.
                        sqlParameter.Add(new SQLiteParameter("@" + p.Name, ""));
                        continue;
                    }
                    // DateTime values are bound as yyyy-MM-dd HH:mm:ss text; all others are bound
                    // as is.
                    sqlParameter.Add(new SQLiteParameter("@" + p.Name, p.GetValue(entity).GetType() == typeof(DateTime) ? Convert.ToDateTime(p.GetValue(entity)).ToString("yyyy-MM-dd HH:mm:ss") : p.GetValue(entity)));
                }
                // True once at least one row has been inserted.
                return helper.SQLiteHelper.Db.ExcuteNonQuery(string.Format(sqlCmd, fileds, values), sqlParameter.ToArray()) >= 1;
            }
            catch (Exception ex)
            {
                log.Error("Save the ordinary 2f_0 data failed.", ex);
                throw ex;
            }
        }
    }
}
