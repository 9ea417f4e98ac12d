/*
 * Persists the mixed status fields of an indoor unit (humidity, line-control modes, heat-exchanger
 * modes, temperature limits and more) to the IDU_C1_Other SQLite table and reads them back. Save
 * writes one parameterised row per entity. GetAnyCol, QueryData and QueryHistoricalData each turn
 * a JSON condition string into optional "and" clauses after "where 1=1", so any missing key simply
 * widens the result. The two join queries attach the IDU_C0 row that has the same DataFrames
 * counter and Original_low_address, leaving nulls when there is none. All access goes through the
 * lazily built Instance and the shared SQLiteHelper.Db.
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

    public class IDU_C1_Other_DAL
    {
        private static log4net.ILog log = LogManager.GetLogger("IDU_C1_Other_DAL");
        /// <summary>
        /// Remains null until Instance is first read. After that it is the single object all
        /// callers use.
        /// </summary>
        private static IDU_C1_Other_DAL _instance;
        public static IDU_C1_Other_DAL Instance
        {
            get
            {
                // The object is built on the first access only, and each later read returns the
                // same one.
                if (_instance == null)
                {
                    _instance = new IDU_C1_Other_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Inserts one row for the entity. Passing null does nothing, and any exception during the
        /// insert is written to the log and not rethrown, so a failed save looks the same to the
        /// caller as a successful one.
        /// </summary>
        public void Save(IDU_C1_Other entity)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }

                // This is the widest of the insert statements. Values are bound by the @ names,
                // not by position, so every placeholder here needs an entry with the same name in
                // pars, and a new column has to be added in the column list, the VALUES list and
                // pars.
                string sql = "INSERT INTO IDU_C1_Other (Target_low_address, Target_high_address, Original_low_address, Original_high_address, EnergyNeed, Exv, Exv2, HumidityValue, IsOpenHumidification, FreshTATemperature, OneKeyWater, HumidityPipelineMatch, HumiditySwitchStatus, HumidityFaultCode, IsValidForHumidityValue, DetectTemperature, IsHumidity, IsRemoteShutdown, IduFanSpeedType, AutoModeHeatTemperature, LineControlAirSupplyMode, LineControlDryMode, LineControlHeatMode, LineControlColdMode, LineControlAutoMode, LineControlPower, LineFullHeatExchangerAirSupplyMode, LineFullHeatExchangerExhaustMode, LineFullHeatExchangerBypassMode, LineFullHeatExchangerHeatExchangeMode, LineFullHeatExchangerAutomaticMode, IduT2aTemperature, IduSoftwareVersion, FanDeviceType, IsEnableSleep, IsLineControlLock, ProtocolVersion, DcWindSpeed, HeatHalfTemperature, ColdHalfTemperature, BigMatchGroup, IduDeviceGroupNum, IduDeviceType, IduHp, CoolTempLowerLimit, HeatTempUpperLimit, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @EnergyNeed, @Exv, @Exv2, @HumidityValue, @IsOpenHumidification, @FreshTATemperature, @OneKeyWater, @HumidityPipelineMatch, @HumiditySwitchStatus, @HumidityFaultCode, @IsValidForHumidityValue, @DetectTemperature, @IsHumidity, @IsRemoteShutdown, @IduFanSpeedType, @AutoModeHeatTemperature, @LineControlAirSupplyMode, @LineControlDryMode, @LineControlHeatMode, @LineControlColdMode, @LineControlAutoMode, @LineControlPower, @LineFullHeatExchangerAirSupplyMode, @LineFullHeatExchangerExhaustMode, @LineFullHeatExchangerBypassMode, @LineFullHeatExchangerHeatExchangeMode, @LineFullHeatExchangerAutomaticMode, @IduT2aTemperature, @IduSoftwareVersion, @FanDeviceType, @IsEnableSleep, @IsLineControlLock, @ProtocolVersion, @DcWindSpeed, @HeatHalfTemperature, @ColdHalfTemperature, @BigMatchGroup, @IduDeviceGroupNum, @IduDeviceType, @IduHp, @CoolTempLowerLimit, @HeatTempUpperLimit, @CreateDateTime, @DataFrames)";

                // CreateDateTime is converted to yyyy-MM-dd HH:mm:ss text before binding. The
                // fixed width of that format lets the date bounds in GetAnyCol compare stored
                // values as strings and still get time order.
                SQLiteParameter[] pars =
                {
                    new SQLiteParameter("@Target_low_address", entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address", entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address", entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address", entity.Original_high_address),
                    new SQLiteParameter("@EnergyNeed", entity.EnergyNeed),
                    new SQLiteParameter("@Exv", entity.Exv),
                    new SQLiteParameter("@Exv2", entity.Exv2),
                    new SQLiteParameter("@HumidityValue", entity.HumidityValue),
                    new SQLiteParameter("@IsOpenHumidification", entity.IsOpenHumidification),
                    new SQLiteParameter("@FreshTATemperature", entity.FreshTATemperature),
                    new SQLiteParameter("@OneKeyWater", entity.OneKeyWater),
                    new SQLiteParameter("@HumidityPipelineMatch", entity.HumidityPipelineMatch),
                    new SQLiteParameter("@HumiditySwitchStatus", entity.HumiditySwitchStatus),
                    new SQLiteParameter("@HumidityFaultCode", entity.HumidityFaultCode),
                    new SQLiteParameter("@IsValidForHumidityValue", entity.IsValidForHumidityValue),
                    new SQLiteParameter("@DetectTemperature", entity.DetectTemperature),
                    new SQLiteParameter("@IsHumidity", entity.IsHumidity),
                    new SQLiteParameter("@IsRemoteShutdown", entity.IsRemoteShutdown),
                    new SQLiteParameter("@IduFanSpeedType", entity.IduFanSpeedType),
                    new SQLiteParameter("@AutoModeHeatTemperature", entity.AutoModeHeatTemperature),
                    new SQLiteParameter("@LineControlAirSupplyMode", entity.LineControlAirSupplyMode),
                    new SQLiteParameter("@LineControlDryMode", entity.LineControlDryMode),
                    new SQLiteParameter("@LineControlHeatMode", entity.LineControlHeatMode),
                    new SQLiteParameter("@LineControlColdMode", entity.LineControlColdMode),
                    new SQLiteParameter("@LineControlAutoMode", entity.LineControlAutoMode),
                    new SQLiteParameter("@LineControlPower", entity.LineControlPower),
                    new SQLiteParameter("@LineFullHeatExchangerAirSupplyMode", entity.LineFullHeatExchangerAirSupplyMode),
                    new SQLiteParameter("@LineFullHeatExchangerExhaustMode", entity.LineFullHeatExchangerExhaustMode),
                    new SQLiteParameter("@LineFullHeatExchangerBypassMode", entity.LineFullHeatExchangerBypassMode),
                    new SQLiteParameter("@LineFullHeatExchangerHeatExchangeMode", entity.LineFullHeatExchangerHeatExchangeMode),
                    new SQLiteParameter("@LineFullHeatExchangerAutomaticMode", entity.LineFullHeatExchangerAutomaticMode),
                    new SQLiteParameter("@IduT2aTemperature", entity.IduT2aTemperature),
                    new SQLiteParameter("@IduSoftwareVersion", entity.IduSoftwareVersion),
                    new SQLiteParameter("@FanDeviceType", entity.FanDeviceType),
                    new SQLiteParameter("@IsEnableSleep", entity.IsEnableSleep),
                    new SQLiteParameter("@IsLineControlLock", entity.IsLineControlLock),
                    new SQLiteParameter("@ProtocolVersion", entity.ProtocolVersion),
                    new SQLiteParameter("@DcWindSpeed", entity.DcWindSpeed),
                    new SQLiteParameter("@HeatHalfTemperature", entity.HeatHalfTemperature),
                    new SQLiteParameter("@ColdHalfTemperature", entity.ColdHalfTemperature),
                    new SQLiteParameter("@BigMatchGroup", entity.BigMatchGroup),
                    new SQLiteParameter("@IduDeviceGroupNum", entity.IduDeviceGroupNum),
                    new SQLiteParameter("@IduDeviceType", entity.IduDeviceType),
                    new SQLiteParameter("@IduHp", entity.IduHp),
                    new SQLiteParameter("@CoolTempLowerLimit", entity.CoolTempLowerLimit),
                    new SQLiteParameter("@HeatTempUpperLimit", entity.HeatTempUpperLimit),
                    new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames", entity.DataFrames),
                };
                SQLiteHelper.Db.ExcuteNonQuery(sql, pars);
            }
            catch (Exception e)
            {
                // The exception is logged together with the message, and control then leaves Save
                // normally.
                log.Error("Save the IDU_C1_Other_DAL table failed.", e);
            }
        }

        /// <summary>
        /// Returns an open reader over every IDU_C1_Other row, optionally limited by date, with the
        /// matching IDU_C0 columns. There is no catch here: parse and SQL errors go to the caller,
        /// who also owns the reader and must close it.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            string topicMsgWhere = string.Empty;
            JObject searchWhere = JsonUtil.ToJObject(condition);
            if (!util.Extensions.IsEmpty(searchWhere["sDate"]))
            {
                // The lower bound is inclusive. Any single quote in it is doubled, e.g. x'y
                // becomes 'x''y', so the value stays one literal.
                topicMsgWhere += string.Format("and a.CreateDateTime >='{0}'", searchWhere["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(searchWhere["eDate"]))
            {
                // The upper bound is inclusive too, and with both keys set the rows returned lie
                // between the two text values.
                topicMsgWhere += string.Format("and a.CreateDateTime <='{0}'", searchWhere["eDate"].ToString().Replace("'", "''"));
            }

            // Column lists come from FieldMerging on empty model instances. The a list is passed
            // in when building the b list, and the b list is appended after it.
            string fields = SystemCommon.FieldMerging(new IDU_C1_Other(), "a", "", 4);
            fields += SystemCommon.FieldMerging(new IDU_C0(), "b", fields, 4);

            // The first three output columns get the fixed names DateTime, SystemAddress and
            // DeviceAddress ahead of the merged lists. The left join keeps rows without an IDU_C0
            // partner.
            string sql = "SELECT a.CreateDateTime as DateTime,a.Original_high_address as SystemAddress,a.Original_low_address as DeviceAddress," + fields + " FROM IDU_C1_Other a left join IDU_C0 b on a.DataFrames = b.DataFrames and a.Original_low_address = b.Original_low_address where 1=1 " + topicMsgWhere;
            // This cast fails with InvalidCastException if GetDataReader returns a reader of
            // another type.
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// Loads matching rows into IDU_C1_Other entities through EntityReaderHelper. Any failure
        /// is logged and passed on to the caller.
        /// </summary>
        public List<IDU_C1_Other> QueryData(string condition)
        {
            try
            {
                string where = string.Empty;
                JObject searchWhere = JsonUtil.ToJObject(condition);
                // systemAddress is converted with Convert.ToInt64 and compared directly with
                // Original_high_address. A non-numeric value throws, and the exception reaches the
                // catch below.
                if (!util.Extensions.IsEmpty(searchWhere["systemAddress"]))
                {
                    where += string.Format(" and Original_high_address = {0}", Convert.ToInt64(searchWhere["systemAddress"]));
                }
                // frames restricts the result to one DataFrames counter. Without either key, the
                // whole table is loaded.
                if (!util.Extensions.IsEmpty(searchWhere["frames"]))
                {
                    where += string.Format(" and DataFrames = {0}", Convert.ToInt64(searchWhere["frames"]));
                }

                string sql = "select * from IDU_C1_Other where 1=1 " + where;
                return EntityReaderHelper.GetEntities<IDU_C1_Other>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_C1_Other table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// The returned columns come from the chart-visible field list, so changing that list
        /// changes the shape of this table without any code change.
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
                    // A command containing C1_OT adds the field from IDU_C1_Other. A command
                    // containing C0 adds it to both the subquery and the outer select, and a
                    // command containing both strings does both.
                    if (row["command"].ToString().Contains("C1_OT"))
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
                // The filter adds 128 to the byte value of systemAddress, e.g. 2 becomes
                // Original_high_address = 130, while QueryData uses the raw value. Input above 255
                // throws during conversion.
                if (!util.Extensions.IsEmpty(searchWhere["systemAddress"]))
                {
                    where += string.Format(" and Original_high_address = {0}", 128 + Convert.ToByte(searchWhere["systemAddress"]));
                }

                // Original_low_address and DataFrames are always selected in the subquery because
                // the join compares them. An empty visible list yields only the low address and
                // CreateDateTime.
                string sql = "select a.Original_low_address,CreateDateTime" + tableField + " from IDU_C1_Other a left join (select Original_low_address,DataFrames" + tableField2 + " from IDU_C0) b on b.DataFrames = a.DataFrames and b.Original_low_address = a.Original_low_address where 1=1 " + where;
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_C1_Other table failed.", ex);
                throw ex;
            }
        }
    }
}
