/*
 * Writes SYS_E3 rows and reads them back through SQLiteHelper.Db, filtered by a JSON condition.
 * Save inserts one entity using parameters. GetAnyCol stores the count of matching rows in its ref
 * argument and then returns an open reader over the same filter. QueryData maps matching rows to
 * SYS_E3 entities and rethrows on failure.
 */
using Ms.Common.DBHelper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using System.Data;
using model;
using helper;
using util;
using log4net;

namespace dal.v6
{
    /// <summary>
    /// SYS_E3
    /// </summary>
    public class SYS_E3_DAL
    {
        private static ILog log = LogManager.GetLogger("SYS_E3_DAL");

        #region 构造单例
        private static SYS_E3_DAL _instance;

        /// <summary>
        /// Instance
        /// </summary>
        public static SYS_E3_DAL Instance
        {
            get
            {
                // Created on the first read of Instance and reused for every later call.
                if (_instance == null)
                {
                    _instance = new SYS_E3_DAL();
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// A null entity is ignored; errors are logged and not rethrown, so a failed insert is
        /// invisible to the caller.
        /// </summary>
        public void Save(model.v6.SYS_E3 entity)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                // CreateDateTime is written as yyyy-MM-dd HH:mm:ss text, the same form as SYS_E0,
                // so the string range filters in GetAnyCol compare in time order.
                string strSql = "INSERT INTO SYS_E3 (Target_low_address, Target_high_address, Original_low_address, Original_high_address, ContentLength, Odu_detail_type, PreferredOfMode, PowerLimitingSettings, SilenceSettings, StaticPressureSettings, IsSnows, EcoSettings, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @ContentLength, @Odu_detail_type, @PreferredOfMode, @PowerLimitingSettings, @SilenceSettings, @StaticPressureSettings, @IsSnows, @EcoSettings, @CreateDateTime, @DataFrames)";
                SQLiteParameter[] parameter = new SQLiteParameter[] {
new SQLiteParameter("@Target_low_address", entity.Target_low_address),
new SQLiteParameter("@Target_high_address", entity.Target_high_address),
new SQLiteParameter("@Original_low_address", entity.Original_low_address),
new SQLiteParameter("@Original_high_address", entity.Original_high_address),
new SQLiteParameter("@ContentLength", entity.ContentLength),
new SQLiteParameter("@Odu_detail_type", entity.Odu_detail_type),
new SQLiteParameter("@PreferredOfMode", entity.PreferredOfMode),
new SQLiteParameter("@PowerLimitingSettings", entity.PowerLimitingSettings),
new SQLiteParameter("@SilenceSettings", entity.SilenceSettings),
new SQLiteParameter("@StaticPressureSettings", entity.StaticPressureSettings),
new SQLiteParameter("@IsSnows", entity.IsSnows),
new SQLiteParameter("@EcoSettings", entity.EcoSettings),
new SQLiteParameter("@CreateDateTime",entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
new SQLiteParameter("@DataFrames",entity.DataFrames)
};SQLiteHelper.Db.ExcuteNonQuery(strSql, parameter);
            }
            catch (Exception ex)
            {
                log.Error("Save the SYS_E3 table failed.", ex);
            }
        }

        /// <summary>
        /// Obtain any fields from the SYS_E3 table.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            // This method has no try block, so errors reach the caller; the count and the returned
            // reader use the same filter, so count matches the reader's rows unless the table
            // changes in between.
            string filter = string.Empty;
            JObject jo = JsonUtil.ToJObject(condition);
            if (!jo["sDate"].IsEmpty())
            {
                // Doubling single quotes keeps the supplied value inside its SQL string literal.
                filter += string.Format("and CreateDateTime >='{0}'", jo["sDate"].ToString().Replace("'", "''"));
            }
            if (!jo["eDate"].IsEmpty())
            {
                filter += string.Format("and CreateDateTime <='{0}'", jo["eDate"].ToString().Replace("'", "''"));
            }
            string sql = "SELECT COUNT(Original_high_address) AS count from SYS_E3 where 1=1 " + filter;
            var reader = SQLiteHelper.Db.GetDataReader(sql) as SQLiteDataReader;
            while (reader.Read())
            {
                count = reader.GetInt32(0);
            }
            reader.Close();

            // Returned open; the caller has to read it and close it.
            sql = "select * from SYS_E3 where 1=1 " + filter;
            return SQLiteHelper.Db.GetDataReader(sql) as SQLiteDataReader;
        }

        public List<model.v6.SYS_E3> QueryData(string condition)
        {
            try
            {
                string filter = string.Empty;
                JObject jo = JsonUtil.ToJObject(condition);
                // Converted to long before formatting, so only a number reaches the SQL; a
                // non-numeric value throws, is logged and is rethrown.
                if (!jo["systemAddress"].IsEmpty())
                {
                    filter += string.Format(" and Original_high_address = {0}", jo["systemAddress"].ToObject<long>());
                }
                if (!jo["frames"].IsEmpty())
                {
                    filter += string.Format(" and DataFrames = {0}", jo["frames"].ToObject<long>());
                }
                string selectCmd = "select * from SYS_E3 where 1=1 " + filter;
                return EntityReaderHelper.GetEntities<model.v6.SYS_E3>(SQLiteHelper.Db.GetTable(selectCmd));
            }
            catch (Exception ex)
            {
                log.Error("Query data from SYS_E3 table failed.", ex);
                throw ex;
            }
        }
    }
}
