/*
 * Stores and reads indoor-unit records in the SQLite table IDU_C0 through SQLiteHelper.Db, reached
 * via one lazily created Instance. Save writes one entity with a fixed column list and a named
 * parameter per column, logging rather than throwing on failure. GetAnyCol hands back a row count
 * through its ref argument and then an open reader over the same date-filtered rows. QueryData
 * filters by numeric fields and maps the resulting rows into IDU_C0 objects.
 */
using helper;
using log4net;
using Ms.Common.DBHelper;
using System.Collections.Generic;
using System.Data.SQLite;
using System;
using model.v6;
using Newtonsoft.Json.Linq;
using util;
using System.Data;

namespace dal.v6
{
    public class IDU_C0_DAL
    {
        /// <summary>
        /// Created on the first read of Instance and kept in the static field from then on.
        /// </summary>
        private static IDU_C0_DAL _instance;
        public static IDU_C0_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IDU_C0_DAL();
                }
                return _instance;
            }
        }
        private static ILog log = LogManager.GetLogger("IDU_C0_DAL");

        /// <summary>
        /// Returns void, so callers get no result: a null entity, a failed insert and a successful
        /// one all return normally, and the affected-row count from ExcuteNonQuery is discarded.
        /// </summary>
        public void Save(IDU_C0 entity)
        {
            try
            {
                // A null entity is skipped without any log entry.
                if (entity == null)
                {
                    return;
                }
                // Every column named here needs a parameter of the same name in para and a
                // matching column in IDU_C0; adding a field means editing the column list, the
                // value list and the parameter array together.
                string sqlText = "INSERT INTO IDU_C0 (" +
                    "Target_low_address, Target_high_address, Original_low_address, Original_high_address, AirBigCategory, AirSmallCategory, RevisionOrder, IsSetExtendTemperature, IsPlusOxygen, IsFresh, IsWindSwing, IsAirChange, " +
                    "IsElectricAuxiliaryHeat, IsColdOrHeat, AirSupplyMode, DehumidificationMode, HeatingMode, CoolingMode, IsAutoMode, Power,  FullHeatExchangerFreeCoolingMode,  FullHeatExchangerExhaustMode,  FullHeatExchangerBypassMode,  FullHeatExchangerHeatExchangeMode, " +
                    "IsHighSpeed, IsMiddleSpeed, IsLowSpeed, IsMicroSpeed, IsAutoSpeed, SetTemperature, IduT1Temperature, IduT2Temperature, IduT2bTemperature, IduT3Temperature,IsUpDownSwingLock, IsWindSpeedLock, HeatTemperatureLock , ColdTemperatureLock, LockClose, LockOpen, OutsideStatus, OutsideHighWind, OutsideLowWind, FourWayValve, Crankcase, OilReturn, SwingAngle, WindSpeedLevel, HalfTemperature, " +
                    "IsEconomicRun, IsElectricAuxiliaryHeatSwitch, AutoUpDownSwing, IsLeftRightSwing, IsAddWater, IsDrainPump, SterilizeSwitch, ModeLock, IsLineControlLock, IsRemoteControlLock, E0, E1, E2, E3, E4, E5, E6, E7, E8, E9, Ea, Eb, Ec, Ed, Ee, Ef, " +
                    "P0, P1, P2, P3, P4, P5, P6, P7, P8, P9, Pa, Pb, Pc, Pd, Pe, Pf, N0, N1, N2, N3, N4, N5, N6, N7, IduHp, CoolTempLowerLimit, HeatTempUpperLimit,CreateDateTime, DataFrames, IsLockHighSpeed, IsLockMiddleSpeed, IsLockLowSpeed) VALUES(" +
                    "@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @AirBigCategory, @AirSmallCategory, @RevisionOrder, @IsSetExtendTemperature, @IsPlusOxygen, @IsFresh, @IsWindSwing, @IsAirChange, " +
                    "@IsElectricAuxiliaryHeat, @IsColdOrHeat, @AirSupplyMode, @DehumidificationMode, @HeatingMode, @CoolingMode, @IsAutoMode, @Power, @FullHeatExchangerFreeCoolingMode, @FullHeatExchangerExhaustMode, @FullHeatExchangerBypassMode, @FullHeatExchangerHeatExchangeMode, " +
                    "@IsHighSpeed, @IsMiddleSpeed, @IsLowSpeed, @IsMicroSpeed, @IsAutoSpeed, @SetTemperature, @IduT1Temperature, @IduT2Temperature, @IduT2bTemperature, @IduT3Temperature, @IsUpDownSwingLock, @IsWindSpeedLock, @HeatTemperatureLock, @ColdTemperatureLock, @LockClose, @LockOpen, @OutsideStatus, @OutsideHighWind, @OutsideLowWind, @FourWayValve, @Crankcase, @OilReturn, @SwingAngle, @WindSpeedLevel, @HalfTemperature," +
                    "@IsEconomicRun, @IsElectricAuxiliaryHeatSwitch, @AutoUpDownSwing, @IsLeftRightSwing, @IsAddWater, @IsDrainPump, @SterilizeSwitch, @ModeLock, @IsLineControlLock, @IsRemoteControlLock, @E0, @E1, @E2, @E3, @E4, @E5, @E6, @E7, @E8, @E9, @Ea, @Eb, @Ec, @Ed, @Ee, @Ef," +
                    "@P0, @P1, @P2, @P3, @P4, @P5, @P6, @P7, @P8, @P9, @Pa, @Pb, @Pc, @Pd, @Pe, @Pf, @N0, @N1, @N2, @N3, @N4, @N5, @N6, @N7, @IduHp, @CoolTempLowerLimit, @HeatTempUpperLimit, @CreateDateTime, @DataFrames, @IsLockHighSpeed, @IsLockMiddleSpeed, @IsLockLowSpeed)";

                // System.Data.SQLite binds named parameters by name, so array order need not
                // follow the column list; here the IsLock speed parameters come before
                // @CreateDateTime and @DataFrames while the SQL lists them after. CreateDateTime
                // is bound as yyyy-MM-dd HH:mm:ss text rather than as a DateTime.
                SQLiteParameter[] para = {
                    new SQLiteParameter("@Target_low_address", entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address", entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address", entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address", entity.Original_high_address),
                    new SQLiteParameter("@AirBigCategory", entity.AirBigCategory),
                    new SQLiteParameter("@AirSmallCategory", entity.AirSmallCategory),
                    new SQLiteParameter("@RevisionOrder", entity.RevisionOrder),
                    new SQLiteParameter("@IsSetExtendTemperature", entity.IsSetExtendTemperature),
                    new SQLiteParameter("@IsPlusOxygen", entity.IsPlusOxygen),

                    new SQLiteParameter("@IsFresh", entity.IsFresh),
                    new SQLiteParameter("@IsWindSwing", entity.IsWindSwing),
                    new SQLiteParameter("@IsAirChange", entity.IsAirChange),
                    new SQLiteParameter("@IsElectricAuxiliaryHeat", entity.IsElectricAuxiliaryHeat),
                    new SQLiteParameter("@IsColdOrHeat", entity.IsColdOrHeat),
                    new SQLiteParameter("@AirSupplyMode", entity.AirSupplyMode),
                    new SQLiteParameter("@DehumidificationMode", entity.DehumidificationMode),
                    new SQLiteParameter("@HeatingMode", entity.HeatingMode),
                    new SQLiteParameter("@CoolingMode", entity.CoolingMode),
                    new SQLiteParameter("@IsAutoMode", entity.IsAutoMode),
                    new SQLiteParameter("@Power", entity.Power),
                    new SQLiteParameter("@FullHeatExchangerFreeCoolingMode", entity.FullHeatExchangerFreeCoolingMode),
                    new SQLiteParameter("@FullHeatExchangerExhaustMode", entity.FullHeatExchangerExhaustMode),
                    new SQLiteParameter("@FullHeatExchangerBypassMode", entity.FullHeatExchangerBypassMode),
                    new SQLiteParameter("@FullHeatExchangerHeatExchangeMode", entity.FullHeatExchangerHeatExchangeMode),
                    new SQLiteParameter("@IsHighSpeed", entity.IsHighSpeed),
                    new SQLiteParameter("@IsMiddleSpeed", entity.IsMiddleSpeed),
                    new SQLiteParameter("@IsLowSpeed", entity.IsLowSpeed),
                    new SQLiteParameter("@IsMicroSpeed", entity.IsMicroSpeed),
                    new SQLiteParameter("@IsAutoSpeed", entity.IsAutoSpeed),
                    new SQLiteParameter("@SetTemperature", entity.SetTemperature),
                    new SQLiteParameter("@IduT1Temperature", entity.IduT1Temperature),

                    new SQLiteParameter("@IduT2Temperature", entity.IduT2Temperature),
                    new SQLiteParameter("@IduT2bTemperature", entity.IduT2bTemperature),
                    new SQLiteParameter("@IduT3Temperature", entity.IduT3Temperature),
                    new SQLiteParameter("@IsUpDownSwingLock", entity.IsUpDownSwingLock),
                    new SQLiteParameter("@IsWindSpeedLock",entity.IsWindSpeedLock),
                    new SQLiteParameter("@HeatTemperatureLock", entity.HeatTemperatureLock),
                    new SQLiteParameter("@ColdTemperatureLock", entity.ColdTemperatureLock),
                    new SQLiteParameter("@LockClose", entity.LockClose),
                    new SQLiteParameter("@LockOpen", entity.LockOpen),
                    new SQLiteParameter("@OutsideStatus", entity.OutsideStatus),
                    new SQLiteParameter("@OutsideHighWind", entity.OutsideHighWind),
                    new SQLiteParameter("@OutsideLowWind", entity.OutsideLowWind),
                    new SQLiteParameter("@FourWayValve", entity.FourWayValve),
                    new SQLiteParameter("@Crankcase", entity.Crankcase),
                    new SQLiteParameter("@OilReturn", entity.OilReturn),
                    new SQLiteParameter("@SwingAngle", entity.SwingAngle),
                    new SQLiteParameter("@WindSpeedLevel", entity.WindSpeedLevel),
                    new SQLiteParameter("@HalfTemperature", entity.HalfTemperature),
                    new SQLiteParameter("@IsEconomicRun", entity.IsEconomicRun),
                    new SQLiteParameter("@IsElectricAuxiliaryHeatSwitch", entity.IsElectricAuxiliaryHeatSwitch),

                    new SQLiteParameter("@AutoUpDownSwing", entity.AutoUpDownSwing),
                    new SQLiteParameter("@IsLeftRightSwing", entity.IsLeftRightSwing),
                    new SQLiteParameter("@IsAddWater", entity.IsAddWater),
                    new SQLiteParameter("@IsDrainPump", entity.IsDrainPump),
                    new SQLiteParameter("@SterilizeSwitch", entity.SterilizeSwitch),
                    new SQLiteParameter("@ModeLock", entity.ModeLock),
                    new SQLiteParameter("@IsLineControlLock", entity.IsLineControlLock),
                    new SQLiteParameter("@IsRemoteControlLock", entity.IsRemoteControlLock),
                    new SQLiteParameter("@E0", entity.E0),
                    new SQLiteParameter("@E1", entity.E1),

                    new SQLiteParameter("@E2", entity.E2),
                    new SQLiteParameter("@E3", entity.E3),
                    new SQLiteParameter("@E4", entity.E4),
                    new SQLiteParameter("@E5", entity.E5),
                    new SQLiteParameter("@E6", entity.E6),
                    new SQLiteParameter("@E7", entity.E7),
                    new SQLiteParameter("@E8", entity.E8),
                    new SQLiteParameter("@E9", entity.E9),
                    new SQLiteParameter("@Ea", entity.Ea),
                    new SQLiteParameter("@Eb", entity.Eb),

                    new SQLiteParameter("@Ec", entity.Ec),
                    new SQLiteParameter("@Ed", entity.Ed),
                    new SQLiteParameter("@Ee", entity.Ee),
                    new SQLiteParameter("@Ef", entity.Ef),

                    new SQLiteParameter("@P0", entity.P0),
                    new SQLiteParameter("@P1", entity.P1),
                    new SQLiteParameter("@P2", entity.P2),
                    new SQLiteParameter("@P3", entity.P3),
                    new SQLiteParameter("@P4", entity.P4),
                    new SQLiteParameter("@P5", entity.P5),

                    new SQLiteParameter("@P6", entity.P6),
                    new SQLiteParameter("@P7", entity.P7),
                    new SQLiteParameter("@P8", entity.P8),
                    new SQLiteParameter("@P9", entity.P9),
                    new SQLiteParameter("@Pa", entity.Pa),
                    new SQLiteParameter("@Pb", entity.Pb),
                    new SQLiteParameter("@Pc", entity.Pc),
                    new SQLiteParameter("@Pd", entity.Pd),
                    new SQLiteParameter("@Pe", entity.Pe),
                    new SQLiteParameter("@Pf", entity.Pf),

                    new SQLiteParameter("@N0", entity.N0),
                    new SQLiteParameter("@N1", entity.N1),
                    new SQLiteParameter("@N2", entity.N2),
                    new SQLiteParameter("@N3", entity.N3),
                    new SQLiteParameter("@N4", entity.N4),
                    new SQLiteParameter("@N5", entity.N5),
                    new SQLiteParameter("@N6", entity.N6),
                    new SQLiteParameter("@N7", entity.N7),
                    new SQLiteParameter("@IduHp", entity.IduHp),

                    new SQLiteParameter("@CoolTempLowerLimit", entity.CoolTempLowerLimit),
                    new SQLiteParameter("@HeatTempUpperLimit", entity.HeatTempUpperLimit),
                    new SQLiteParameter("@IsLockHighSpeed", entity.IsLockHighSpeed),
                    new SQLiteParameter("@IsLockMiddleSpeed", entity.IsLockMiddleSpeed),
                    new SQLiteParameter("@IsLockLowSpeed", entity.IsLockLowSpeed),

                    new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames", entity.DataFrames)
                };

                // Always writes to SQLiteHelper.Db and the IDU_C0 table; there is no table-name or
                // group argument as in the V4 Save methods.
                SQLiteHelper.Db.ExcuteNonQuery(sqlText, para);

            }
            catch (Exception ex)
            {
                // The exception is logged with the message and then dropped, so the method still
                // returns normally.
                log.Error("Save the IDU_C0 table failed.", ex);
            }
        }

        /// <summary>
        /// Optional sDate and eDate become quoted text bounds on CreateDateTime, each single quote
        /// doubled so O'x becomes O''x. No exceptions are caught here, and the returned reader is
        /// open, so the caller must close it.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            var sqlCondition = string.Empty;
            JObject obj = JsonUtil.ToJObject(condition);
            if (!obj["sDate"].IsEmpty())
            {
                sqlCondition += string.Format("and CreateDateTime >='{0}'", obj["sDate"].ToString().Replace("'", "''"));
            }
            if (!obj["eDate"].IsEmpty())
            {
                sqlCondition += string.Format("and CreateDateTime <='{0}'", obj["eDate"].ToString().Replace("'", "''"));
            }
            // COUNT(Original_high_address) counts only rows where that column is not null, under
            // the same filter the returned reader uses.
            string sql0 = "SELECT COUNT(Original_high_address) AS count from IDU_C0 where 1=1 " + sqlCondition;
            SQLiteDataReader sdr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql0);

            // An aggregate query always yields one row, so count is always overwritten, with 0
            // when nothing matches.
            while (sdr.Read())
            {
                count = sdr.GetInt32(0);
            }
            // The count reader is closed before the row reader is opened.
            sdr.Close();

            string sql = "select * from IDU_C0 where 1=1 " + sqlCondition;
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// Optional systemAddress is matched against Original_high_address rather than a
        /// system_address column, and frames against DataFrames; both go through Convert.ToInt32,
        /// so a non-numeric value throws, is logged and rethrown. For
        /// {"systemAddress":2,"frames":9} the query is select * from IDU_C0 where 1=1 and
        /// Original_high_address = 2 and DataFrames = 9.
        /// </summary>
        public List<IDU_C0> QueryData(string condition)
        {
            try
            {
                var sqlCondition = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                if (!obj["systemAddress"].IsEmpty())
                {
                    sqlCondition += string.Format(" and Original_high_address = {0}", Convert.ToInt32(obj["systemAddress"]));
                }
                if (!obj["frames"].IsEmpty())
                {
                    sqlCondition += string.Format(" and DataFrames = {0}", Convert.ToInt32(obj["frames"]));
                }
                string sql = "select * from IDU_C0 where 1=1 " + sqlCondition;
                // GetTable loads the rows into a DataTable, and EntityReaderHelper.GetEntities
                // maps them to IDU_C0 objects.
                return EntityReaderHelper.GetEntities<IDU_C0>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_C0 table failed.", ex);
                throw ex;
            }
        }
    }
}
