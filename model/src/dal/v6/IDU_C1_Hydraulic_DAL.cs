/*
 * Persists hydraulic-unit status records to the IDU_C1_Hydraulic SQLite table and reads them back
 * as an open reader joined to IDU_C0, as a list of entities, or as a chart table. Each read method
 * parses a JSON condition and appends optional "and" clauses after "where 1=1". Both joins pair
 * rows on DataFrames plus Original_low_address. Every call goes through the lazily created
 * Instance and the shared SQLiteHelper.Db.
 */
namespace dal.v6
{
    using helper;
    using log4net;
    using model.v6;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using util;

    public class IDU_C1_Hydraulic_DAL
    {
        private static log4net.ILog log = LogManager.GetLogger("IDU_C1_Hydraulic_DAL");
        /// <summary>
        /// Null until the first read of Instance, then the single shared object.
        /// </summary>
        private static IDU_C1_Hydraulic_DAL _instance;
        public static IDU_C1_Hydraulic_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IDU_C1_Hydraulic_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// A null entity returns at once. Insert failures are only logged, so the caller cannot
        /// tell whether the row was written.
        /// </summary>
        public void Save(IDU_C1_Hydraulic entity)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }

                // Placeholders are bound by name, so each @ name here must have a matching entry
                // in pars.
                string sql = "INSERT INTO IDU_C1_Hydraulic (Target_low_address, Target_high_address, Original_low_address, Original_high_address, EnergyNeed, IsRemoteShutdown, AdoptWarmUpTemperature, LockColdTemperatureDownLimit, IduSoftwareVersion, HeatingLock, HotWaterLock, LineControlGroup, IduDeviceType, IduHp, SetHotWaterTemperature, LockHeatTemperatureUpLimit, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @EnergyNeed, @IsRemoteShutdown, @AdoptWarmUpTemperature, @LockColdTemperatureDownLimit, @IduSoftwareVersion, @HeatingLock, @HotWaterLock, @LineControlGroup, @IduDeviceType, @IduHp, @SetHotWaterTemperature, @LockHeatTemperatureUpLimit, @CreateDateTime, @DataFrames)";

                // The time is written as yyyy-MM-dd HH:mm:ss text so that the textual date bounds
                // in GetAnyCol order it correctly.
                SQLiteParameter[] pars =
                {
                    new SQLiteParameter("@Target_low_address", entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address", entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address", entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address", entity.Original_high_address),
                    new SQLiteParameter("@EnergyNeed", entity.EnergyNeed),
                    new SQLiteParameter("@IsRemoteShutdown", entity.IsRemoteShutdown),
                    new SQLiteParameter("@AdoptWarmUpTemperature", entity.AdoptWarmUpTemperature),
                    new SQLiteParameter("@LockColdTemperatureDownLimit", entity.LockColdTemperatureDownLimit),
                    new SQLiteParameter("@IduSoftwareVersion", entity.IduSoftwareVersion),
                    new SQLiteParameter("@HeatingLock", entity.HeatingLock),
                    new SQLiteParameter("@HotWaterLock", entity.HotWaterLock),
                    new SQLiteParameter("@LineControlGroup", entity.LineControlGroup),
                    new SQLiteParameter("@IduDeviceType", entity.IduDeviceType),
                    new SQLiteParameter("@IduHp", entity.IduHp),
                    new SQLiteParameter("@SetHotWaterTemperature", entity.SetHotWaterTemperature),
                    new SQLiteParameter("@LockHeatTemperatureUpLimit", entity.LockHeatTemperatureUpLimit),
                    new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames", entity.DataFrames),
                };
                SQLiteHelper.Db.ExcuteNonQuery(sql, pars);
            }
            catch (Exception e)
            {
                log.Error("Save the IDU_C1_Hydraulic table failed.", e);
            }
        }

        /// <summary>
        /// Optional sDate and eDate give inclusive bounds on a.CreateDateTime. Any exception
        /// escapes to the caller, who also has to close the returned reader.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            string topicMsgWhere = string.Empty;
            JObject searchWhere = JsonUtil.ToJObject(condition);
            if (!util.Extensions.IsEmpty(searchWhere["sDate"]))
            {
                // Each quote in the value is doubled so it cannot end the literal early.
                topicMsgWhere += string.Format("and a.CreateDateTime >='{0}'", searchWhere["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(searchWhere["eDate"]))
            {
                topicMsgWhere += string.Format("and a.CreateDateTime <='{0}'", searchWhere["eDate"].ToString().Replace("'", "''"));
            }

            // The IDU_C0 column list is given the hydraulic list as its third argument and is
            // appended to it.
            string fields = SystemCommon.FieldMerging(new IDU_C1_Hydraulic(), "a", "", 4);
            fields += SystemCommon.FieldMerging(new IDU_C0(), "b", fields, 4);

            // Left join: a hydraulic row with no IDU_C0 match on frame and low address is still
            // returned, with null b columns.
            string sql = "SELECT a.CreateDateTime as DateTime,a.Original_high_address as SystemAddress,a.Original_low_address as DeviceAddress," + fields + " FROM IDU_C1_Hydraulic a left join IDU_C0 b on a.DataFrames = b.DataFrames and a.Original_low_address = b.Original_low_address where 1=1 " + topicMsgWhere;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// Maps matching rows to entities. Failures are logged, then thrown on to the caller.
        /// </summary>
        public List<IDU_C1_Hydraulic> QueryData(string condition)
        {
            try
            {
                string where = string.Empty;
                JObject searchWhere = JsonUtil.ToJObject(condition);
                // systemAddress is used as the raw Original_high_address value, and a non-integer
                // throws inside Convert.ToInt64.
                if (!util.Extensions.IsEmpty(searchWhere["systemAddress"]))
                {
                    where += string.Format(" and Original_high_address = {0}", Convert.ToInt64(searchWhere["systemAddress"]));
                }
                if (!util.Extensions.IsEmpty(searchWhere["frames"]))
                {
                    where += string.Format(" and DataFrames = {0}", Convert.ToInt64(searchWhere["frames"]));
                }

                string sql = "select * from IDU_C1_Hydraulic where 1=1 " + where;
                return EntityReaderHelper.GetEntities<IDU_C1_Hydraulic>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_C1_Hydraulic table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds the chart table from the configured visible fields. Errors are logged and
        /// rethrown.
        /// </summary>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                string tableField = string.Empty;
                string tableField2 = string.Empty;
                DataTable fields = SystemParameter_DAL.Instance.GetIDUChartVisibleFields();
                foreach (DataRow row in fields.Rows)
                {
                    // Only commands containing C1_HY add hydraulic columns. C0 rows add a column
                    // both to the subquery and to the outer select under alias b.
                    if (row["command"].ToString().Contains("C1_HY"))
                    {
                        tableField += ",a." + row["fields"];
                    }
                    if (row["command"].ToString().Contains("C0"))
                    {
                        tableField2 += "," + row["fields"];
                        tableField += ",b." + row["fields"];
                    }
                }

                string where = string.Empty;
                JObject searchWhere = JsonUtil.ToJObject(condition);
                // Filters on system number plus 128, e.g. systemAddress 5 becomes
                // Original_high_address = 133. Values above 255 throw in Convert.ToByte.
                if (!util.Extensions.IsEmpty(searchWhere["systemAddress"]))
                {
                    where += string.Format(" and Original_high_address = {0}", 128 + Convert.ToByte(searchWhere["systemAddress"]));
                }

                // The subquery keeps Original_low_address and DataFrames so the join condition can
                // use them.
                string sql = "select a.Original_low_address,CreateDateTime" + tableField + " from IDU_C1_Hydraulic a left join (select Original_low_address,DataFrames" + tableField2 + " from IDU_C0) b on b.DataFrames = a.DataFrames and b.Original_low_address = a.Original_low_address where 1=1 " + where;
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_C1_Hydraulic table failed.", ex);
                throw ex;
            }
        }
    }
}
