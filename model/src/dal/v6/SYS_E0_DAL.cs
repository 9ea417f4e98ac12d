/*
 * Reads and writes the SYS_E0 table through SQLiteHelper.Db. It also scans other tables by name
 * for frame and time ranges. Each method builds its SQL text, then either opens a reader or fills
 * a DataTable, and closes each reader before it opens the next; only GetAnyCol hands an open
 * reader back to the caller. Filters arrive as a JSON string parsed into a JObject. Numeric keys
 * are converted to long, and date keys have their single quotes doubled, before they are spliced
 * into the text. Most read methods log failures and return a fallback value, while QueryData and
 * QueryHistoricalData log and rethrow.
 */
using Ms.Common.DBHelper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data;
using model;
using helper;
using model.v6;
using util;
using log4net;

namespace dal.v6
{
    /// <summary>
    /// SYS_E0
    /// </summary>
    public class SYS_E0_DAL
    {
        /// <summary>
        /// Shared by every method of the class; most caught errors end here rather than reaching
        /// the caller.
        /// </summary>
        private static ILog log = LogManager.GetLogger("SYS_E0_DAL");

        #region 构造单例
        /// <summary>
        /// Backing field for Instance; null until the first read of Instance.
        /// </summary>
        private static SYS_E0_DAL _instance;

        /// <summary>
        /// Instance
        /// </summary>
        public static SYS_E0_DAL Instance
        {
            get
            {
                // Created on the first read of Instance and reused for every later call.
                if (_instance == null)
                {
                    _instance = new SYS_E0_DAL();
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Gets the maximum value of dataframes.
        /// </summary>
        /// <returns></returns>
        public int GetMaxFrames()
        {
            try
            {
                // Lists tables whose names start with SYS, IDU, ODU or MS, or with
                // IntermediateVariable_; the escape clause makes that underscore literal rather
                // than a one-character wildcard.
                string selectCmd = "SELECT name from sqlite_master WHERE type = 'table' and name LIKE 'SYS%' OR name LIKE 'IDU%' OR name LIKE 'ODU%' OR name LIKE 'MS%' OR name LIKE 'IntermediateVariable\\_%' escape '\\'";
                var reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                var tables = new List<string>();
                while (reader.Read())
                {
                    tables.Add(reader.GetString(0));
                }
                reader.Close();

                var maxFramesList = new List<int>();
                var maxFramesCmd = string.Empty;
                // Each listed table is queried for a dataFrames column; IFNULL turns an empty
                // table into 0, so every table adds exactly one value, e.g. tables whose largest
                // frames are 120, 0 and 87 give [120, 0, 87].
                foreach (var tb in tables)
                {
                    maxFramesCmd = "select IFNULL(MAX(dataFrames),0) from " + tb;
                    reader = SQLiteHelper.Db.GetDataReader(maxFramesCmd) as SQLiteDataReader;
                    while (reader.Read())
                    {
                        maxFramesList.Add(reader.GetInt32(0));
                    }
                    reader.Close();
                }

                // Largest frame across all tables, 120 in that example; if no table matched, the
                // list is empty, Max throws, and the catch returns 0.
                return maxFramesList.Distinct().Max();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Get monitor time
        /// </summary>
        /// <returns></returns>
        public (string sTime, string eTime) GetMonitorTime()
        {
            try
            {
                // Same table-name query as GetMaxFrames, so both methods scan the same set of
                // tables.
                string selectCmd = "SELECT name from sqlite_master WHERE type = 'table' and name LIKE 'SYS%' OR name LIKE 'IDU%' OR name LIKE 'ODU%' OR name LIKE 'MS%' OR name LIKE 'IntermediateVariable\\_%' escape '\\'";
                var reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                var tables = new List<string>();
                while (reader.Read())
                {
                    tables.Add(reader.GetString(0));
                }
                reader.Close();

                var minDateTimes = new List<DateTime>();
                var maxDateTimes = new List<DateTime>();
                var timeCmd = string.Empty;
                foreach (var tb in tables)
                {
                    // MIN and MAX without GROUP BY return one row even when no row qualifies, with
                    // NULL in both columns.
                    timeCmd = "select MIN(CreateDateTime),MAX(CreateDateTime) from " + tb + " where CreateDateTime is not null";
                    reader = SQLiteHelper.Db.GetDataReader(timeCmd) as SQLiteDataReader;
                    while (reader.Read())
                    {
                        var min = reader.GetValue(0);
                        // A NULL value is DBNull, whose ToString is empty, so tables without
                        // timestamps add nothing to either list.
                        if (!min.ToString().IsEmpty())
                        {
                            // Parses the stored text, which Save writes as yyyy-MM-dd HH:mm:ss;
                            // text that DateTime.Parse rejects throws and ends the whole method
                            // with (null, null).
                            minDateTimes.Add(DateTime.Parse(min.ToString()));
                        }

                        var max = reader.GetValue(1);
                        if (!max.ToString().IsEmpty())
                        {
                            maxDateTimes.Add(DateTime.Parse(max.ToString()));
                        }
                    }
                    reader.Close();
                }

                // Earliest of the per-table minimums and latest of the per-table maximums, e.g.
                // minimums 08:00 and 09:30 with maximums 10:00 and 11:15 give 08:00 and 11:15;
                // with no timestamps at all, Min throws and the catch returns (null, null).
                return (minDateTimes.Distinct().Min().ToString("yyyy-MM-dd HH:mm:ss"), maxDateTimes.Distinct().Max().ToString("yyyy-MM-dd HH:mm:ss"));
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return (null, null);
            }
        }

        /// <summary>
        /// Gets the minimum value of dataframes.
        /// </summary>
        /// <returns></returns>
        public int GetMinFrames()
        {
            try
            {
                var miniFrames = 0;
                // Unlike GetMaxFrames this reads only SYS_E0; IFNULL makes an empty table report
                // 0.
                string selectCmd = "select IFNULL(MIN(dataFrames),0) from SYS_E0";
                var reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                while (reader.Read())
                {
                    miniFrames = reader.GetInt32(0);
                }
                reader.Close();
                return miniFrames;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return 0;
            }
        }

        /// <summary>
        /// Get the total number of systems.
        /// </summary>
        /// <returns></returns>
        public List<int> GetSystemCount()
        {
            // Holds each distinct Original_high_address in SYS_E0 once, so its length is the
            // number of systems.
            var systems = new List<int>();
            try
            {
                string selectCmd = "select Original_high_address from SYS_E0 group by Original_high_address";
                var reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                while (reader.Read())
                {
                    systems.Add(reader.GetInt32(0));
                }
                reader.Close();
                return systems;
            }
            catch (Exception ex)
            {
                // Addresses read before the failure stay in the list, so on error the result can
                // be partial or empty.
                log.Error(ex);
                return systems;
            }
        }

        /// <summary>
        /// Get the online quantity.
        /// </summary>
        /// <returns></returns>
        public List<int> GetOduOnlineCount(int value)
        {
            var units = new List<int>();
            try
            {
                // value is an int formatted into the text, so only digits and a sign reach the
                // SQL; grouping by the one filtered address yields at most one row, with the four
                // flags taken from one row of that group.
                var selectCmd = string.Format("select Is_odu_online_0,Is_odu_online_1,Is_odu_online_2,Is_odu_online_3 from SYS_E0 where Original_high_address = {0} group by Original_high_address", value);
                var reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                while (reader.Read())
                {
                    // Each flag equal to 1 appends the list's current length, not the column
                    // index, so the list becomes 0, 1, 2 and so on, one entry per online flag;
                    // flags 0,1,0,1 give [0, 1].
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (reader.GetInt32(i) == 1)
                        {
                            units.Add(units.Count);
                        }
                    }
                }
                reader.Close();
                return units;
            }
            catch (Exception ex)
            {
                // Entries added before the failure are returned as they are.
                log.Error(ex);
                return units;
            }
        }

        /// <summary>
        /// Get the online quantity.
        /// </summary>
        /// <returns></returns>
        public List<OnLineIdu> GetIduOnlineCount(int value)
        {
            // Filled from four tables in turn, appended without merging, so an address present in
            // more than one table appears once per table.
            var iduList = new List<OnLineIdu>();
            try
            {
                // Grouping by Original_low_address gives one entry per address in this table,
                // carrying the largest IduDeviceType seen for it, cast to IduTypeEnum.
                var selectCmd = string.Format("select Original_low_address,MAX(IduDeviceType) AS IduType from IDU_D1x where Original_high_address = {0} group by Original_low_address", value);
                var reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                while (reader.Read())
                {
                    iduList.Add(new OnLineIdu()
                    {
                        Address = reader.GetInt32(0),
                        IduType = (IduTypeEnum)reader.GetInt32(1)
                    });
                }
                reader.Close();

                // These queries select the address and the largest IduDeviceType, as above, so
                // both columns read below exist. The same applies to the next two queries.
                selectCmd = string.Format("select Original_low_address,MAX(IduDeviceType) AS IduType from IDU_C1_Humidify where Original_high_address = {0} group by Original_low_address", value);
                reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                while (reader.Read())
                {
                    iduList.Add(new OnLineIdu()
                    {
                        Address = reader.GetInt32(0),
                        IduType = (IduTypeEnum)reader.GetInt32(1)
                    });
                }
                reader.Close();

                selectCmd = string.Format("select Original_low_address,MAX(IduDeviceType) AS IduType from IDU_C1_Hydraulic where Original_high_address = {0} group by Original_low_address", value);
                reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                while (reader.Read())
                {
                    iduList.Add(new OnLineIdu()
                    {
                        Address = reader.GetInt32(0),
                        IduType = (IduTypeEnum)reader.GetInt32(1)
                    });
                }
                reader.Close();

                selectCmd = string.Format("select Original_low_address,MAX(IduDeviceType) AS IduType from IDU_C1_Other where Original_high_address = {0} group by Original_low_address", value);
                reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                while (reader.Read())
                {
                    iduList.Add(new OnLineIdu()
                    {
                        Address = reader.GetInt32(0),
                        IduType = (IduTypeEnum)reader.GetInt32(1)
                    });
                }
                reader.Close();

                // Order follows the query order: IDU_D1x, then IDU_C1_Humidify, IDU_C1_Hydraulic
                // and IDU_C1_Other.
                return iduList;
            }
            catch (Exception ex)
            {
                // A failure in a later query still returns the entries gathered from the earlier
                // tables.
                log.Error(ex);
                return iduList;
            }
        }

        /// <summary>
        /// Returns the SYS_E0 rows matching the optional systemAddress and frames keys of the JSON
        /// condition, mapped to entities; with neither key present every row comes back.
        /// </summary>
        public List<SYS_E0> QueryData(string condition)
        {
            try
            {
                // Each key present adds an " and" clause after the fixed 1=1, so any combination
                // of keys, including none, forms valid SQL.
                string filter = string.Empty;
                JObject jo = JsonUtil.ToJObject(condition);
                if (!jo["systemAddress"].IsEmpty())
                {
                    // ToObject<long> turns the value into a number before it is formatted in, so a
                    // non-numeric value throws rather than reaching the SQL.
                    filter += string.Format(" and Original_high_address = {0}", jo["systemAddress"].ToObject<long>());
                }
                if (!jo["frames"].IsEmpty())
                {
                    filter += string.Format(" and DataFrames = {0}", jo["frames"].ToObject<long>());
                }
                string selectCmd = "select * from SYS_E0 where 1=1 " + filter;
                return EntityReaderHelper.GetEntities<SYS_E0>(SQLiteHelper.Db.GetTable(selectCmd));
            }
            catch (Exception ex)
            {
                // Unlike the counting methods above, failures here are logged and then rethrown to
                // the caller.
                log.Error("Query data from SYS_E0 table failed.", ex);
                throw ex;
            }
        }


        /// <summary>
        /// Inserts one SYS_E0 row from the entity; a null entity is ignored, and any failure is
        /// logged and swallowed, so the caller cannot tell whether the row was written.
        /// </summary>
        public void Save(SYS_E0 entity)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }

                // Every @name in VALUES needs a matching entry in the parameter array, so the
                // column list, the placeholders and the array must change together. CreateDateTime
                // is stored as yyyy-MM-dd HH:mm:ss text, the form GetMonitorTime parses and the
                // string range filters in GetDataTime and GetAnyCol compare against.
                string strSql = "INSERT INTO SYS_E0 (Target_low_address, Target_high_address, Original_low_address, Original_high_address, ContentLength, RunningMode, Preheating, OilReturn, Defrosting, Is_odu_online_0, Is_odu_online_1, Is_odu_online_2, Is_odu_online_3, Is_odu_error_0, Is_odu_error_1, Is_odu_error_2, Is_odu_error_3, OduDeviceType, HeatRecoveryMachine, IsAutoModel, NewHeatRecoveryMachine, T2b, NumberOfActiveInsideDevice, OduDeviceOperatingEnergyNeeds, ExhaustTemperature, OduDeviceEnvironmentTemp, PreferredOfMode, ProhibitHeating, ProhibitRefrigeration, PreferredOfModelFlag, DegreeOfSuperheatLevel, NormalControl, DefrostingLevel, IsShowModelConflict, OduDeviceSuperConfig, InsideDeviceElectronicAdjustWay, OpenIduElectronicAdjustWay, NewProtocol, IduControlWay, IduReceiveAutoModel, IduEnergyNeedDependent, BackupRun, HeatingTest, RefrigerationTest, IduVipAddress, SuperHeatingOrCooling, ModelStage, ModelType, AntiCondensationSignal, RefrigerantHeatDissipationProtectionSignal, AbilityDownSignal, ShutdownOfHydraulicModuleSignal, StartOfHydraulicModuleSignal, OduAutoClean, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @ContentLength, @RunningMode, @Preheating, @OilReturn, @Defrosting, @Is_odu_online_0, @Is_odu_online_1, @Is_odu_online_2, @Is_odu_online_3, @Is_odu_error_0, @Is_odu_error_1, @Is_odu_error_2, @Is_odu_error_3, @OduDeviceType, @HeatRecoveryMachine, @IsAutoModel, @NewHeatRecoveryMachine, @T2b, @NumberOfActiveInsideDevice, @OduDeviceOperatingEnergyNeeds, @ExhaustTemperature, @OduDeviceEnvironmentTemp, @PreferredOfMode, @ProhibitHeating, @ProhibitRefrigeration, @PreferredOfModelFlag, @DegreeOfSuperheatLevel, @NormalControl, @DefrostingLevel, @IsShowModelConflict, @OduDeviceSuperConfig, @InsideDeviceElectronicAdjustWay, @OpenIduElectronicAdjustWay, @NewProtocol, @IduControlWay, @IduReceiveAutoModel, @IduEnergyNeedDependent, @BackupRun, @HeatingTest, @RefrigerationTest, @IduVipAddress, @SuperHeatingOrCooling, @ModelStage, @ModelType, @AntiCondensationSignal, @RefrigerantHeatDissipationProtectionSignal, @AbilityDownSignal, @ShutdownOfHydraulicModuleSignal, @StartOfHydraulicModuleSignal, @OduAutoClean, @CreateDateTime, @DataFrames)"; SQLiteParameter[] parameter = new SQLiteParameter[] {
new SQLiteParameter("@Target_low_address", entity.Target_low_address),
new SQLiteParameter("@Target_high_address", entity.Target_high_address),
new SQLiteParameter("@Original_low_address", entity.Original_low_address),
new SQLiteParameter("@Original_high_address", entity.Original_high_address),
new SQLiteParameter("@ContentLength", entity.ContentLength),
new SQLiteParameter("@RunningMode", entity.RunningMode),
new SQLiteParameter("@Preheating", entity.Preheating),
new SQLiteParameter("@OilReturn", entity.OilReturn),
new SQLiteParameter("@Defrosting", entity.Defrosting),
new SQLiteParameter("@Is_odu_online_0", entity.Is_odu_online_0),
new SQLiteParameter("@Is_odu_online_1", entity.Is_odu_online_1),
new SQLiteParameter("@Is_odu_online_2", entity.Is_odu_online_2),
new SQLiteParameter("@Is_odu_online_3", entity.Is_odu_online_3),
new SQLiteParameter("@Is_odu_error_0", entity.Is_odu_error_0),
new SQLiteParameter("@Is_odu_error_1", entity.Is_odu_error_1),
new SQLiteParameter("@Is_odu_error_2", entity.Is_odu_error_2),
new SQLiteParameter("@Is_odu_error_3", entity.Is_odu_error_3),
new SQLiteParameter("@OduDeviceType", entity.OduDeviceType),
new SQLiteParameter("@HeatRecoveryMachine", entity.HeatRecoveryMachine),
new SQLiteParameter("@IsAutoModel", entity.IsAutoModel),
new SQLiteParameter("@NewHeatRecoveryMachine", entity.NewHeatRecoveryMachine),
new SQLiteParameter("@T2b", entity.T2b),
new SQLiteParameter("@NumberOfActiveInsideDevice", entity.NumberOfActiveInsideDevice),
new SQLiteParameter("@OduDeviceOperatingEnergyNeeds", entity.OduDeviceOperatingEnergyNeeds),
new SQLiteParameter("@ExhaustTemperature", entity.ExhaustTemperature),
new SQLiteParameter("@OduDeviceEnvironmentTemp", entity.OduDeviceEnvironmentTemp),
new SQLiteParameter("@PreferredOfMode", entity.PreferredOfMode),
new SQLiteParameter("@ProhibitHeating", entity.ProhibitHeating),
new SQLiteParameter("@ProhibitRefrigeration", entity.ProhibitRefrigeration),
new SQLiteParameter("@PreferredOfModelFlag", entity.PreferredOfModelFlag),
new SQLiteParameter("@DegreeOfSuperheatLevel", entity.DegreeOfSuperheatLevel),
new SQLiteParameter("@NormalControl", entity.NormalControl),
new SQLiteParameter("@DefrostingLevel", entity.DefrostingLevel),
new SQLiteParameter("@IsShowModelConflict", entity.IsShowModelConflict),
new SQLiteParameter("@OduDeviceSuperConfig", entity.OduDeviceSuperConfig),
new SQLiteParameter("@InsideDeviceElectronicAdjustWay", entity.InsideDeviceElectronicAdjustWay),
new SQLiteParameter("@OpenIduElectronicAdjustWay", entity.OpenIduElectronicAdjustWay),
new SQLiteParameter("@NewProtocol", entity.NewProtocol),
new SQLiteParameter("@IduControlWay", entity.IduControlWay),
new SQLiteParameter("@IduReceiveAutoModel", entity.IduReceiveAutoModel),
new SQLiteParameter("@IduEnergyNeedDependent", entity.IduEnergyNeedDependent),
new SQLiteParameter("@BackupRun", entity.BackupRun),
new SQLiteParameter("@HeatingTest", entity.HeatingTest),
new SQLiteParameter("@RefrigerationTest", entity.RefrigerationTest),
new SQLiteParameter("@IduVipAddress", entity.IduVipAddress),
new SQLiteParameter("@SuperHeatingOrCooling", entity.SuperHeatingOrCooling),
new SQLiteParameter("@ModelStage", entity.ModelStage),
new SQLiteParameter("@ModelType", entity.ModelType),
new SQLiteParameter("@AntiCondensationSignal", entity.AntiCondensationSignal),
new SQLiteParameter("@RefrigerantHeatDissipationProtectionSignal", entity.RefrigerantHeatDissipationProtectionSignal),
new SQLiteParameter("@AbilityDownSignal", entity.AbilityDownSignal),
new SQLiteParameter("@ShutdownOfHydraulicModuleSignal", entity.ShutdownOfHydraulicModuleSignal),
new SQLiteParameter("@StartOfHydraulicModuleSignal", entity.StartOfHydraulicModuleSignal),
new SQLiteParameter("@OduAutoClean", entity.OduAutoClean),
new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
new SQLiteParameter("@DataFrames", entity.DataFrames)
}; SQLiteHelper.Db.ExcuteNonQuery(strSql, parameter);
            }
            catch (Exception ex)
            {
                log.Error("Save the SYS_E0 table failed.", ex);
            }
        }

        /// <summary>
        /// Get date time.
        /// </summary>
        /// <param name="condition"></param>
        /// <param name="sDate"></param>
        /// <param name="eDate"></param>
        /// <returns></returns>
        public bool GetDataTime(string condition, ref string sDate, ref string eDate)
        {
            try
            {
                // sDate and eDate become inclusive bounds on CreateDateTime, and doubling single
                // quotes keeps each value inside its SQL literal; since the column is yyyy-MM-dd
                // HH:mm:ss text, bounds in that format compare in time order.
                string filter = string.Empty;
                JObject jo = JsonUtil.ToJObject(condition);
                if (!jo["sDate"].IsEmpty())
                {
                    filter += string.Format(" and a.CreateDateTime >='{0}'", jo["sDate"].ToString().Replace("'", "''"));
                }
                if (!jo["eDate"].IsEmpty())
                {
                    filter += string.Format(" and a.CreateDateTime <='{0}'", jo["eDate"].ToString().Replace("'", "''"));
                }
                // The table is aliased a so that the a.CreateDateTime filter resolves.
                string selectCmd = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from SYS_E0 a where 1=1 " + filter;
                var reader = SQLiteHelper.Db.GetDataReader(selectCmd) as SQLiteDataReader;
                // The aggregate gives a single row; with no matching rows both of its columns are
                // NULL.
                while (reader.Read())
                {
                    sDate = reader.GetString(0);
                    eDate = reader.GetString(1);
                }
                reader.Close();
                return true;
            }
            catch (Exception ex)
            {
                // On failure the ref arguments keep any value assigned before the error, and false
                // is returned.
                log.Error(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Obtain any fields from the SYS_E0 table.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref string sDate, ref string eDate)
        {
            // This method has no try block, so errors while parsing the condition or querying
            // reach the caller.
            string filter = string.Empty;
            JObject jo = JsonUtil.ToJObject(condition);
            if (!jo["sDate"].IsEmpty())
            {
                filter += string.Format(" and a.CreateDateTime >='{0}'", jo["sDate"].ToString().Replace("'", "''"));
            }
            if (!jo["eDate"].IsEmpty())
            {
                filter += string.Format(" and a.CreateDateTime <='{0}'", jo["eDate"].ToString().Replace("'", "''"));
            }
            // Builds one select list for three aliased tables, a for SYS_E0, b for SYS_E3 and c
            // for SYS_EA, each call also receiving the text built so far.
            var field = SystemCommon.FieldMerging(new SYS_E0(), "a", "", 5);
            field += SystemCommon.FieldMerging(new model.v6.SYS_E3(), "b", field, 5);
            field += SystemCommon.FieldMerging(new model.v6.SYS_EA(), "c", field, 5);

            // Fills the ref date range first, using the same filter as the data query that
            // follows.
            string sql = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from SYS_E0 a where 1=1 " + filter;
            var reader = SQLiteHelper.Db.GetDataReader(sql) as SQLiteDataReader;
            while (reader.Read())
            {
                sDate = reader.GetString(0);
                eDate = reader.GetString(1);
            }
            // Closed here because only the second reader is handed back.
            reader.Close();

            // SYS_E3 and SYS_EA rows join on both DataFrames and Original_low_address; the left
            // joins keep every SYS_E0 row, with NULLs where no partner row exists.
            sql = "SELECT a.CreateDateTime as DateTime,a.Original_high_address as SystemAddress,a.Original_low_address as DeviceAddress," + field + " FROM SYS_E0 a left join SYS_E3 b on a.DataFrames = b.DataFrames and a.Original_low_address = b.Original_low_address left join SYS_EA c on a.DataFrames = c.DataFrames and a.Original_low_address = c.Original_low_address where 1=1 " + filter;
            // Returned open; the caller has to read it and close it.
            return SQLiteHelper.Db.GetDataReader(sql) as SQLiteDataReader;
        }


        /// <summary>
        /// Query historical data.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                // e3Fields and eAFields are the column lists for the SYS_E3 and SYS_EA subqueries;
                // e0e3eAFields is the outer select list with alias prefixes.
                string e3Fields = string.Empty;
                string eAFields = string.Empty;
                string e0e3eAFields = string.Empty;
                DataTable dataTable = SystemParameter_DAL.Instance.GetSysChartVisibleFields();
                // Each row's command is tested for E0, E3 and EA separately, so one row can feed
                // several lists; a row with command E3 and fields X adds ",X" to e3Fields and
                // ",b.X" to the outer list.
                foreach (DataRow dr in dataTable.Rows)
                {
                    if (dr["command"].ToString().Contains("E0"))
                    {
                        // Field names come from the table's fields column and go into the SQL text
                        // as they stand, so each must name an existing column.
                        e0e3eAFields += ",a." + dr["fields"];
                    }
                    if (dr["command"].ToString().Contains("E3"))
                    {
                        e3Fields += "," + dr["fields"];
                        e0e3eAFields += ",b." + dr["fields"];
                    }
                    if (dr["command"].ToString().Contains("EA"))
                    {
                        eAFields += "," + dr["fields"];
                        e0e3eAFields += ",c." + dr["fields"];
                    }
                }

                string filter = string.Empty;
                JObject jo = JsonUtil.ToJObject(condition);
                if (!jo["systemAddress"].IsEmpty())
                {
                    filter += string.Format(" and a.Original_high_address = {0}", jo["systemAddress"].ToObject<long>());
                }
                // Subqueries b and c expose only Original_low_address, dataframes and the chosen
                // fields, which is what lets the outer b. and c. names resolve; the left joins
                // keep SYS_E0 rows lacking E3 or EA partners.
                string strTable = "select a.CreateDateTime,a.Original_low_address,oduDeviceType,newProtocol" + e0e3eAFields + " from sys_e0 a left join (select Original_low_address,dataframes" + e3Fields + " from SYS_E3) b on b.dataframes = a.DataFrames and b.Original_low_address = a.Original_low_address left join (select Original_low_address,dataframes" + eAFields + " from SYS_EA) c on c.dataframes = a.DataFrames and c.Original_low_address = a.Original_low_address where 1=1 " + filter;
                // Returned as a filled DataTable, so no reader stays open.
                return SQLiteHelper.Db.GetTable(strTable);
            }
            catch (Exception ex)
            {
                log.Error("Query data from SYS_E0 table failed.", ex);
                throw ex;
            }
        }
    }
}
