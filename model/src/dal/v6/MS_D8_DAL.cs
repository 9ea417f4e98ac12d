/*
 * Persists MS_D8 frame records into a SQLite table and queries them back through SQLiteHelper.Db.
 * Save inserts one row per non-null entity with named parameters and logs instead of throwing on
 * failure. GetAnyCol reads optional sDate and eDate keys from a JSON condition, stores the
 * filtered row count in the caller's variable and then returns a second, open reader over the same
 * rows. QueryData filters by source high address and frame number and converts the resulting table
 * into MS_D8 entities.
 */
using helper;
using model.v6;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using util;

namespace dal.v6
{
    /// <summary>
    /// MS_D8自定义报文数据接口层
    /// </summary>
    public class MS_D8_DAL
    {
        private static MS_D8_DAL _instance;
        /// <summary>
        /// Lazily creates the single instance on first access and reuses it afterwards.
        /// </summary>
        public static MS_D8_DAL Instance => _instance == null ? _instance = new MS_D8_DAL() : _instance;

        /// <summary>
        /// Logger shared by Save and QueryData for their error reports.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("MS_D8_DAL");

        /// <summary>
        /// 将MS_D8报文的数据保存到数据
        /// </summary>
        /// <param name="entity"></param>
        public void Save(MS_D8 entity)
        {
            try
            {
                // Null input is ignored without writing or logging.
                if (entity == null)
                    return;

                // Seventeen columns, each matched by a same-named placeholder; parameters bind by
                // name, so keeping column, placeholder and parameter names in step is what
                // matters, not their order.
                string saveSql = "INSERT INTO MS_D8 (Target_low_address, Target_high_address, Original_low_address, Original_high_address, ContentLength, MsAddress, Tube, MsSoftwareVersion, MsFault, MsExv, MsSvA, MsSvB, MsSvP, T1c1, T1c2, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @ContentLength, @MsAddress, @Tube, @MsSoftwareVersion, @MsFault, @MsExv, @MsSvA, @MsSvB, @MsSvP, @T1c1, @T1c2, @CreateDateTime, @DataFrames)";
                SQLiteParameter[] parameters = new SQLiteParameter[]
                {
                    new SQLiteParameter("@Target_low_address", entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address", entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address", entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address", entity.Original_high_address),
                    new SQLiteParameter("@ContentLength", entity.ContentLength),
                    new SQLiteParameter("@MsAddress", entity.MsAddress),
                    new SQLiteParameter("@Tube", entity.Tube),
                    new SQLiteParameter("@MsSoftwareVersion", entity.MsSoftwareVersion),
                    new SQLiteParameter("@MsFault", entity.MsFault),
                    new SQLiteParameter("@MsExv", entity.MsExv),
                    new SQLiteParameter("@MsSvA", entity.MsSvA),
                    new SQLiteParameter("@MsSvB", entity.MsSvB),
                    new SQLiteParameter("@MsSvP", entity.MsSvP),
                    new SQLiteParameter("@T1c1", entity.T1c1),
                    new SQLiteParameter("@T1c2", entity.T1c2),
                    new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames", entity.DataFrames)
                };
                // A failing insert is logged in the catch below and not rethrown, so the caller
                // sees no error.
                SQLiteHelper.Db.ExcuteNonQuery(saveSql, parameters);
            }
            catch (Exception ex)
            {
                log.Error("Save the MS_D8 table failed.", ex);
            }
        }

        /// <summary>
        /// 动态获取MS_D8数据库中的列数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            string where = string.Empty;
            JObject obj = JsonUtil.ToJObject(condition);
            // The filter value is quoted as text and inner single quotes are doubled; it is
            // compared as a string against the stored "yyyy-MM-dd HH:mm:ss" text.
            if (!util.Extensions.IsEmpty(obj["sDate"]))
            {
                where += string.Format("and CreateDateTime >='{0}'", obj["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(obj["eDate"]))
            {
                where += string.Format("and CreateDateTime <='{0}'", obj["eDate"].ToString().Replace("'", "''"));
            }
            // Counts non-null Original_high_address values under the same filter that the row
            // query below uses; one result row is always produced.
            string sql = "SELECT COUNT(Original_high_address) AS count from MS_D8 where 1=1 " + where;
            
            SQLiteDataReader dr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
            while (dr.Read())
            {
                count = dr.GetInt32(0);
            }
            // Closing here releases the count reader before the row reader is opened.
            dr.Close();
            
            sql = "select * from MS_D8 where 1=1 " + where;
            // The reader is returned open; reading and closing it is the caller's job.
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// 查询历史数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<MS_D8> QueryData(string condition)
        {
            try
            {
                string where = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                // Both filters are cast to long before formatting, so they enter the SQL as
                // numbers; a non-numeric value throws and ends up in the catch.
                if (!obj["systemAddress"].IsEmpty())
                {
                    where += string.Format(" and Original_high_address = {0}", (long)obj["systemAddress"]);
                }
                if (!obj["frames"].IsEmpty())
                {
                    where += string.Format(" and DataFrames = {0}", (long)obj["frames"]);
                }
                string sql = "select * from MS_D8 where 1=1 " + where;
                // Rows come back as a DataTable and are mapped to MS_D8 objects by
                // EntityReaderHelper.
                return EntityReaderHelper.GetEntities<MS_D8>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from MS_D8 table failed.", ex);
                // The error is logged and then passed on to the caller.
                throw ex;
            }
        }
    }
}
