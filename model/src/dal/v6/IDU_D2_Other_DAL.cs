/*
 * Stores one row per decoded IDU_D2_Other frame in a SQLite table and reads rows back, all through
 * the shared SQLiteHelper.Db connection helper. Save binds every entity property to a named
 * placeholder and inserts it. GetAnyCol and QueryData each build a WHERE clause from a JSON
 * condition string: GetAnyCol filters by a CreateDateTime range and returns a count plus an open
 * reader, while QueryData filters by source high address and frame number and maps the rows to
 * entities. Save logs and swallows errors, QueryData logs and rethrows, and GetAnyCol lets them
 * propagate unlogged.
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
    /// 61水位盘管数据接口层
    /// </summary>
    public class IDU_D2_Other_DAL
    {
        /// <summary>
        /// Created on the first read of Instance and returned unchanged on every later read; the
        /// object carries no state of its own beyond this.
        /// </summary>
        private static IDU_D2_Other_DAL _instance;
        public static IDU_D2_Other_DAL Instance => _instance == null ? _instance = new IDU_D2_Other_DAL() : _instance;

        /// <summary>
        /// Save and QueryData report their failures through this logger, which is shared by every
        /// instance.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("IDU_D2_Other_DAL");

        /// <summary>
        /// 将61的数据保存到SQLite数据库
        /// </summary>
        /// <param name="entity"></param>
        public void Save(IDU_D2_Other entity)
        {
            try
            {
                // A null entity writes nothing and returns normally, so the caller cannot tell it
                // from a stored row.
                if (entity == null)
                    return;

                // Nineteen columns, each with a placeholder of the same name; adding a column
                // means adding the column, the placeholder and a matching parameter together,
                // since parameters bind by name rather than by position.
                string saveSql = "INSERT INTO IDU_D2_Other (Target_low_address, Target_high_address, Original_low_address, Original_high_address, ContentLength, IduDeviceType, IduFaultCode, LineHumidityAddress, LineHumidityPipeNo, SetHumidity, IsOpenHumidification, HumidityValue, WindAndHuman, IsEnableSleep, AdoptHumidity, IsHumidityPipe, IsValidForHumidityValue, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @ContentLength, @IduDeviceType, @IduFaultCode, @LineHumidityAddress, @LineHumidityPipeNo, @SetHumidity, @IsOpenHumidification, @HumidityValue, @WindAndHuman, @IsEnableSleep, @AdoptHumidity, @IsHumidityPipe, @IsValidForHumidityValue, @CreateDateTime, @DataFrames)";

                // CreateDateTime is stored as zero-padded, year-first text, so comparing it as a
                // string in GetAnyCol orders rows by time.
                SQLiteParameter[] parameters = new SQLiteParameter[]
                {
                    new SQLiteParameter("@Target_low_address", entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address", entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address", entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address", entity.Original_high_address),
                    new SQLiteParameter("@ContentLength", entity.ContentLength),
                    new SQLiteParameter("@IduDeviceType", entity.IduDeviceType),
                    new SQLiteParameter("@IduFaultCode", entity.IduFaultCode),
                    new SQLiteParameter("@LineHumidityAddress", entity.LineHumidityAddress),
                    new SQLiteParameter("@LineHumidityPipeNo", entity.LineHumidityPipeNo),
                    new SQLiteParameter("@SetHumidity", entity.SetHumidity),
                    new SQLiteParameter("@IsOpenHumidification", entity.IsOpenHumidification),
                    new SQLiteParameter("@HumidityValue", entity.HumidityValue),
                    new SQLiteParameter("@WindAndHuman", entity.WindAndHuman),
                    new SQLiteParameter("@IsEnableSleep", entity.IsEnableSleep),
                    new SQLiteParameter("@AdoptHumidity", entity.AdoptHumidity),
                    new SQLiteParameter("@IsHumidityPipe", entity.IsHumidityPipe),
                    new SQLiteParameter("@IsValidForHumidityValue", entity.IsValidForHumidityValue),
                    new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames", entity.DataFrames)
                };
                // Any exception from the insert is caught and logged below, so a failed write
                // never reaches the caller.
                SQLiteHelper.Db.ExcuteNonQuery(saveSql, parameters);
            }
            catch (Exception ex)
            {
                log.Error("Save the IDU_D2_Other table failed.", ex);
            }
        }

        /// <summary>
        /// 动态获取61数据库中的列数据
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            // The query text ends in "where 1=1 ", so each optional clause can start with "and"
            // and no key at all leaves the whole table selected.
            string where = string.Empty;
            JObject obj = JsonUtil.ToJObject(condition);
            // Single quotes are doubled so the value stays inside one SQL string literal, for
            // example O'X is written as 'O''X'.
            if (!util.Extensions.IsEmpty(obj["sDate"]))
            {
                where += string.Format("and CreateDateTime >='{0}'", obj["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(obj["eDate"]))
            {
                where += string.Format("and CreateDateTime <='{0}'", obj["eDate"].ToString().Replace("'", "''"));
            }
            // COUNT over Original_high_address skips rows where that column is null; with no GROUP
            // BY the query yields exactly one row.
            string sql = "SELECT COUNT(Original_high_address) AS count from IDU_D2_Other where 1=1 " + where;

            SQLiteDataReader dr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
            // Runs once for the single aggregate row and writes the result into the caller's
            // count.
            while (dr.Read())
            {
                count = dr.GetInt32(0);
            }
            // The counting reader is closed before the second reader is opened on the same helper.
            dr.Close();

            // Reuses the same WHERE text so the returned rows are filtered exactly as the count
            // was; the reader is handed back open and the caller must read and close it.
            sql = "select * from IDU_D2_Other where 1=1 " + where;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// 查询历史数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<IDU_D2_Other> QueryData(string condition)
        {
            try
            {
                string where = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                // The values are cast to long before being formatted into the SQL, so a value that
                // cannot convert throws, is logged and rethrown.
                if (!obj["systemAddress"].IsEmpty())
                {
                    where += string.Format(" and Original_high_address = {0}", (long)obj["systemAddress"]);
                }
                if (!obj["frames"].IsEmpty())
                {
                    where += string.Format(" and DataFrames = {0}", (long)obj["frames"]);
                }
                string sql = "select * from IDU_D2_Other where 1=1 " + where;
                return EntityReaderHelper.GetEntities<IDU_D2_Other>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_D2_Other table failed.", ex);
                throw ex;
            }
        }
    }
}
