/*
 * Loads the data a fault diagnosis works on from the run-log database, for the system given by
 * SystemInfo.SystemAddress. Each of the four time-series methods finds the newest timestamp in its
 * base table for that system and takes the 30 minutes up to it. It appends that window to a shared
 * select, which left-joins several frame tables on DataFrames (and, for per-device tables, on
 * device address) and renames columns to the model's names. GetSpecialInformation instead builds
 * one table of per-device type and rating data, putting indoor and outdoor units side by side by
 * position. Every method logs a failure and returns null instead of throwing.
 */
using diagnosis_analysis.model;
using helper;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using util;

namespace dal
{
    public class FaultDiagnosisDAL
    {
        private static ILog log = LogManager.GetLogger("FaultDiagnosisDAL");

        private static FaultDiagnosisDAL _instance;
        public static FaultDiagnosisDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FaultDiagnosisDAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Row source is ODU_71, one row per outdoor unit per frame. b and c join on the frame
        /// only, so their system-wide values repeat on each unit's row. d and e also match on
        /// device address. ODU_75's column really is Original__device_address with a double
        /// underscore. Left joins keep every ODU_71 row and leave the joined columns null when a
        /// frame lacks a table. The string ends with a space and no WHERE, so callers append "where
        /// ...".
        /// </summary>
        private const string OduInformationSelect = "select a.Original_device_address as OduAddress," +
            "compressor_speed_1 as Odu_compressor1_speed,compressor_speed_2 as Odu_compressor2_speed," +
            "odu_high_pressure_temp as Odu_pc,odu_low_pressure_temp as Odu_pe,odu_ex_superheat as Odu_dsh," +
            "odu_heat_temp_t4 as Odu_t4,odu_heat_temp_t71 as Odu_t71,odu_heat_temp_t72 as Odu_t72," +
            "odu_heat_temp_t7c1 as Odu_t7c1,odu_heat_temp_t7c2 as Odu_t7c2," +
            "dirty_blocking_level as Odu_blocking_situation,fan_speed_1 as Odu_fan_speed_1," +
            "fan_speed_2 as Odu_fan_speed_2,a.Is_frequency_limit as Odu_frequencyLimitingStatus," +
            "Odu_fault,Odu_EXV1 as Odu_exva,Odu_EXV3 as Odu_exvc," +
            "CreateDateTime as TimeStamp," +
            "b.real_run_mode as System_run_mode,b.teMin as System_teMin,b.tes as System_tes,b.tcs as System_tcs," +
            "b.Over_odu_set as System_super_match,b.T2B as System_t2bAvg,b.Compressor_open_sign as Compressor_start_signal," +
            "b.Backup_run_state as System_backup,b.Special_mode as System_special_mode," +
            "c.odu_power_limit_set as System_power_limit,c.odu_refrig_threshold1 as RefrigerantThreshold1," +
            "c.odu_refrig_threshold2 as RefrigerantThreshold2,c.odu_mute_setting1 as Odu_silent," +
            "d.Odu_Tc_temperature as Odu_tc,d.Odu_Te_temperature as Odu_te,d.Max_T7C as Odu_t7c_max," +
            "d.Odu_temperature_TL as Odu_tl,d.Odu_temperature_Tg as Odu_tg,d.Vac as Odu_vac," +
            "e.Odu_power_supply as Odu_nominal_voltage " +
            "from ODU_71 a left join " +
            "(select DataFrames,real_run_mode,teMin,tes,tcs,Over_odu_set,T2B,Compressor_open_sign,Backup_run_state,Special_mode from ODU_70_0) b " +
            "on b.DataFrames = a.DataFrames " +
            "left join (select DataFrames,odu_power_limit_set,odu_refrig_threshold1,odu_refrig_threshold2,odu_mute_setting1 from ODU_7e_1) c " +
            "on c.DataFrames = a.DataFrames " +
            "left join (select DataFrames,Original__device_address,Odu_Tc_temperature,Odu_Te_temperature,Max_T7C,Odu_temperature_TL,Odu_temperature_Tg,Vac from ODU_75) d " +
            "on d.DataFrames = a.DataFrames and d.Original__device_address = a.Original_device_address " +
            "left join (select DataFrames,Original_device_address,Odu_power_supply from ODU_7f_0) e " +
            "on e.DataFrames = a.DataFrames and e.Original_device_address = a.Original_device_address ";

        /// <summary>查询室外机特殊采集数据 协议V8
        /// 
        /// </summary>
        public List<OduInformation> GetOduInformationV8()
        {
            try
            {
                // The window ends at the current system's newest ODU_71 row, not at the current
                // time, so data logged long ago can still be analysed. If the system has no rows,
                // MAX returns NULL and the conversion throws, which makes the method return null.
                DataTable dataTable = SQLiteHelper.Db.GetTable("select MAX(CreateDateTime) as time from ODU_71 where Original_system_address = @SystemAddress",
                    new System.Data.SQLite.SQLiteParameter("@SystemAddress", SystemInfo.Instance.SystemAddress));
                // Example: a newest row at 14:45:00 gives a window from 14:15:00 to 14:45:00, with
                // both ends included.
                DateTime endTime = (Convert.ToDateTime(dataTable.Rows[0]["time"]));
                DateTime startTime = endTime.AddMinutes(-30);

                // The bounds are formatted as yyyy-MM-dd HH:mm:ss and compared as text, which
                // orders correctly only if CreateDateTime is stored in that same format. The
                // unqualified CreateDateTime is ODU_71's column, because none of the joined
                // subqueries select one.
                string strSql = OduInformationSelect +
                    $"where a.Original_system_address = {SystemInfo.Instance.SystemAddress} and " +
                    $"CreateDateTime >= '{startTime.ToString("yyyy-MM-dd HH:mm:ss")}' and CreateDateTime <= '{endTime.ToString("yyyy-MM-dd HH:mm:ss")}'";
                // One OduInformation is produced per ODU_71 row in the window, so a unit appears
                // once per logged frame.
                return ConverterUtil<OduInformation>.FillModel(SQLiteHelper.Db.GetTable(strSql));
            }
            catch (Exception ex)
            {
                // The same log text is used by all four time-series methods, so the stack trace is
                // what tells them apart.
                log.Error("QueryRunTime failed.", ex);
                return null;
            }
        }

        /// <summary>
        /// Takes the two table names so that one select serves both indoor table families. IDU_2a_2
        /// and ODU_70_0 are shared by both. The b, c and e subqueries are grouped by their join
        /// keys, so each gives one row per key and cannot multiply a's rows; the values come from
        /// one row of each group. Idu_onoff is derived from run_mode: 0 gives 0, and 3 gives 1. As
        /// with the outdoor select, the caller appends the WHERE.
        /// </summary>
        private static string IduInformationSelect(string tablenameidu_20_0, string tablenameidu_2e_1)
        {
            return "select a.Original_device_address as IduAddress,CreateDateTime as TimeStamp,run_mode as Idu_run_mode," +
                "case when Run_mode > 0 then 1 else 0 end as Idu_onoff," +
                "inner_board_t1 as Indoor_temp_t1,Ret_temp_t1 as Controller_temp_t1,Indoor_temp_t2,Indoor_temp_t2b,Indoor_temp_t2a," +
                "electronic_ex as Electronic_ex,fan_set_speed as Idu_air_damper,dirty_blocking_situation as Idu_blocking_situation," +
                "set_temperature as Idu_set_temp,Is_need_power as Idu_need_power,Idu_fault,Sh as Indoor_sh," +
                "Mode_conflict as Indoor_runMode_conflict," +
                "b.wind_speed_lock as Idu_air_damper_lock," +
                "c.current_static_pressure as Idu_static_pressure," +
                "e.temin as System_teMin,e.TcMax as System_tcMax,e.Tes as System_tes,e.real_run_mode as System_run_mode," +
                "e.compressor_open_sign as Compressor_start_signal,e.backup_run_state as System_backup,e.special_mode as System_special_mode " +
                "from " + tablenameidu_20_0 + " a " +
                "left join (select DataFrames,Original_device_address,wind_speed_lock from " + tablenameidu_2e_1 +
                " group by DataFrames,Original_device_address) b " +
                "on b.DataFrames = a.DataFrames and b.Original_device_address = a.Original_device_address " +
                "left join (select DataFrames,Original__device_address,current_static_pressure from IDU_2a_2 group by DataFrames,Original__device_address) c " +
                "on c.Original__device_address = a.Original_device_address and c.DataFrames = a.DataFrames " +
                "left join (select DataFrames,Original_system_address,teMin,TcMax,Tes,real_run_mode,compressor_open_sign,backup_run_state,special_mode from ODU_70_0 group by DataFrames) e " +
                "on e.Original_system_address = a.Original_system_address and e.DataFrames = a.DataFrames ";
        }

        /// <summary>查询室内机特殊采集数据 协议V8
        /// 
        /// </summary>
        public List<IduInformation> GetIduInformationV8()
        {
            try
            {
                string tablenameidu_20_0 = string.Empty;
                string tablenameidu_2e_1 = string.Empty;
                // The 全热交换器 type reads the FullHeat tables, and every other IduType reads the
                // Ordinary tables.
                switch (SystemInfo.Instance.IduType)
                {
                    case IduTypeEnum.全热交换器:
                        tablenameidu_20_0 = "FullHeat_IDU_20_0";
                        tablenameidu_2e_1 = "FullHeat_IDU_2e_1";
                        break;
                    default:
                        tablenameidu_20_0 = "Ordinary_IDU_20_0";
                        tablenameidu_2e_1 = "Ordinary_IDU_2e_1";
                        break;
                }
                // This query reads the same table family, full heat exchanger or ordinary, that
                // the main query reads. The window's end is the current system's newest indoor
                // frame of that family.
                DataTable dataTable = SQLiteHelper.Db.GetTable("select MAX(CreateDateTime) as time from " + tablenameidu_20_0 + " where Original_system_address = @SystemAddress",
                    new System.Data.SQLite.SQLiteParameter("@SystemAddress", SystemInfo.Instance.SystemAddress));
                DateTime endTime = (Convert.ToDateTime(dataTable.Rows[0]["time"]));
                // Same 30-minute window as the outdoor query, ending at the newest indoor frame
                // instead of the newest outdoor one.
                DateTime startTime = endTime.AddMinutes(-30);

                string mysql = IduInformationSelect(tablenameidu_20_0, tablenameidu_2e_1) +
                    $"where a.Original_system_address = {SystemInfo.Instance.SystemAddress} and " +
                    $"CreateDateTime >= '{startTime.ToString("yyyy-MM-dd HH:mm:ss")}' and CreateDateTime <= '{endTime.ToString("yyyy-MM-dd HH:mm:ss")}'";
                // One IduInformation is returned per indoor frame row in the window.
                return ConverterUtil<IduInformation>.FillModel(SQLiteHelper.Db.GetTable(mysql));
            }
            catch (Exception ex)
            {
                log.Error("QueryRunTime failed.", ex);
                return null;
            }
        }

        /// <summary>查询室外机特殊采集数据 V6-V7.3
        /// 
        /// </summary>
        public List<OduInformation> GetOduInformationV6()
        {
            try
            {
                // Same steps and shared outdoor select as GetOduInformationV8. The V6 to V7.3 data
                // is read from the same tables and columns.
                DataTable dataTable = SQLiteHelper.Db.GetTable("select MAX(CreateDateTime) as time from ODU_71 where Original_system_address = @SystemAddress",
                    new System.Data.SQLite.SQLiteParameter("@SystemAddress", SystemInfo.Instance.SystemAddress));
                DateTime endTime = (Convert.ToDateTime(dataTable.Rows[0]["time"]));
                DateTime startTime = endTime.AddMinutes(-30);

                string strSql = OduInformationSelect + $"where a.Original_system_address = {SystemInfo.Instance.SystemAddress} and" +
                    $" CreateDateTime >= '{startTime.ToString("yyyy-MM-dd HH:mm:ss")}' and CreateDateTime <= '{endTime.ToString("yyyy-MM-dd HH:mm:ss")}'";
                return ConverterUtil<OduInformation>.FillModel(SQLiteHelper.Db.GetTable(strSql));
            }
            catch (Exception ex)
            {
                log.Error("QueryRunTime failed.", ex);
                return null;
            }
        }

        /// <summary>查询室内机特殊采集数据 V6-V7.3
        /// 
        /// </summary>
        public List<IduInformation> GetIduInformationV6()
        {
            try
            {
                string tablenameidu_20_0 = string.Empty;
                string tablenameidu_2e_1 = string.Empty;
                switch (SystemInfo.Instance.IduType)
                {
                    case IduTypeEnum.全热交换器:
                        tablenameidu_20_0 = "FullHeat_IDU_20_0";
                        tablenameidu_2e_1 = "FullHeat_IDU_2e_1";
                        break;
                    default:
                        tablenameidu_20_0 = "Ordinary_IDU_20_0";
                        tablenameidu_2e_1 = "Ordinary_IDU_2e_1";
                        break;
                }
                // Same table choice and window as GetIduInformationV8, with MAX taken over the
                // chosen family's 20_0 table.
                DataTable dataTable = SQLiteHelper.Db.GetTable("select MAX(CreateDateTime) as time from " + tablenameidu_20_0 + " where Original_system_address = @SystemAddress",
                    new System.Data.SQLite.SQLiteParameter("@SystemAddress", SystemInfo.Instance.SystemAddress));
                DateTime endTime = (Convert.ToDateTime(dataTable.Rows[0]["time"]));
                DateTime startTime = endTime.AddMinutes(-30);

                string mysql = IduInformationSelect(tablenameidu_20_0, tablenameidu_2e_1) + $"where a.Original_system_address = {SystemInfo.Instance.SystemAddress} and " +
                    $"CreateDateTime >= '{startTime.ToString("yyyy-MM-dd HH:mm:ss")}' and CreateDateTime <= '{endTime.ToString("yyyy-MM-dd HH:mm:ss")}'";
                return ConverterUtil<IduInformation>.FillModel(SQLiteHelper.Db.GetTable(mysql));
            }
            catch (Exception ex)
            {
                log.Error("QueryRunTime failed.", ex);
                return null;
            }
        }

        /// <summary>
        /// Returns each device's type, rating and EXV type. Indoor data fills the rows first, and
        /// outdoor data is laid over them row by row.
        /// </summary>
        public List<SpecialInformation> GetSpecialInformation()
        {
            try
            {
                string tablenameidu_20_0 = string.Empty;
                string tablenameidu_2f_0 = string.Empty;
                switch (SystemInfo.Instance.IduType)
                {
                    case IduTypeEnum.全热交换器:
                        tablenameidu_20_0 = "FullHeat_IDU_20_0";
                        tablenameidu_2f_0 = "FullHeat_IDU_2f_0";
                        break;
                    default:
                        tablenameidu_20_0 = "Ordinary_IDU_20_0";
                        tablenameidu_2f_0 = "Ordinary_IDU_2f_0";
                        break;
                }
                // The result table gets one column per public property of SpecialInformation. A
                // DataColumn defaults to the string type, so each copied value is stored as text,
                // and DBNull stays DBNull.
                Type type = typeof(SpecialInformation);
                PropertyInfo[] pArray = type.GetProperties();
                DataTable dataTable = new DataTable();
                foreach (PropertyInfo item in pArray)
                {
                    DataColumn dataColumn = new DataColumn();
                    dataColumn.ColumnName = item.Name;
                    dataTable.Columns.Add(dataColumn);
                }
                // One row per indoor device of the system, taken from the group each device forms
                // in the 20_0 table. The 2f_0 subquery gives one row per device for the type,
                // rating and EXV data. Devices without 2f_0 rows keep null there.
                string mystr = "select a.Original_device_address as IduAddress,idu_machine_mode as IduType,b.idu_nameplate_power_count as Idu_run_horse" +
                    ",b.idu_EXV_type as Idu_exv_type from " + tablenameidu_20_0 + " a " +
                    " left join (select Original_device_address,idu_machine_mode,idu_nameplate_power_count,idu_EXV_type from " + tablenameidu_2f_0 +
                    " group by Original_device_address HAVING MAX(CreateDateTime)) b " +
                    "on  b.Original_device_address = a.Original_device_address " +
                    $" where a.Original_system_address = {SystemInfo.Instance.SystemAddress} group by a.Original_device_address HAVING MAX(CreateDateTime)";
                DataTable data = SQLiteHelper.Db.GetTable(mystr);
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    DataRow dr = dataTable.NewRow();
                    // These column names must match SpecialInformation properties. An unknown name
                    // throws ArgumentException, and the method then returns null.
                    dr["IduAddress"] = data.Rows[i]["IduAddress"];
                    dr["IduType"] = data.Rows[i]["IduType"];
                    dr["Idu_run_horse"] = data.Rows[i]["Idu_run_horse"];
                    dr["Idu_exv_type"] = data.Rows[i]["Idu_exv_type"];
                    // Each row built here gets Protocol_version "0", as do the outdoor-only rows
                    // added below.
                    dr["Protocol_version"] = "0";
                    dataTable.Rows.Add(dr);
                }

                // Same one-row-per-device shape for the outdoor units, from ODU_71 and ODU_7f_0.
                // odu_type_EXV2 is reported as Odu_exv3_type.
                mystr = $"select a.Original_device_address as OduAddress,odu_machine_type as OduType,odu_nameplate_horses as Odu_run_horse," +
                    $"odu_type_EXV1 as Odu_exv1_type,odu_type_EXV2 as Odu_exv3_type " +
                    $"from ODU_71 a left join (select Original_device_address,odu_machine_type,odu_nameplate_horses,odu_type_EXV1,odu_type_EXV2 " +
                    $"from ODU_7f_0 group by Original_device_address HAVING MAX(CreateDateTime)) b " +
                    $"on b.Original_device_address = a.Original_device_address " +
                    $" where a.Original_system_address = {SystemInfo.Instance.SystemAddress} group by a.Original_device_address HAVING MAX(CreateDateTime)";
                data = SQLiteHelper.Db.GetTable(mystr);
                // Pairs units by position only. With 3 indoor and 5 outdoor rows, outdoor 0 to 2
                // fill rows 0 to 2, and outdoor 3 and 4 become new rows holding outdoor data only.
                // Once temp is true it stays true, which holds because every later index is also
                // past the indoor rows. With fewer outdoor rows, the extra indoor rows keep empty
                // outdoor fields.
                bool temp = false;
                for (int i = 0; i < data.Rows.Count; i++)
                {
                    DataRow dr;
                    if (dataTable.Rows.Count > i)
                    {
                        dr = dataTable.Rows[i];
                    }
                    else
                    {
                        dr = dataTable.NewRow();
                        dr["Protocol_version"] = "0";
                        temp = true;
                    }
                    dr["OduAddress"] = data.Rows[i]["OduAddress"];
                    dr["OduType"] = data.Rows[i]["OduType"];
                    dr["Odu_run_horse"] = data.Rows[i]["Odu_run_horse"];
                    dr["Odu_exv1_type"] = data.Rows[i]["Odu_exv1_type"];
                    dr["Odu_exv3_type"] = data.Rows[i]["Odu_exv3_type"];
                    if (temp)
                        dataTable.Rows.Add(dr);
                }
                // The table built here, not the raw query results, is what becomes the list.
                return ConverterUtil<SpecialInformation>.FillModel(dataTable);
            }
            catch (Exception e)
            {
                log.Error(e);
                return null;
            }
        }
    }
}
