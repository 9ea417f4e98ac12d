/*
 * Writes rows to the IDU_D0 SQLite table and reads them back through one lazily created shared
 * instance. Save binds each property of an IDU_D0 entity to a named parameter of a single INSERT
 * and hands both to SQLiteHelper.Db.ExcuteNonQuery, logging any exception without rethrowing it.
 * QueryData parses a JSON condition, turns its optional systemAddress and frames keys into
 * equality filters on Original_high_address and DataFrames, and maps the resulting table back to
 * IDU_D0 objects. Rows written by Save carry those two columns, so a saved frame can be found
 * again by its system address and frame number.
 */
using helper;
using log4net;
using Newtonsoft.Json.Linq;
using Ms.Common.DBHelper;
using model.v6;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using util;

namespace dal.v6
{
    /// <summary>
    /// Data access object for IDU_D0; its only fields are the shared instance and the logger, so
    /// all callers can use the object returned by Instance.
    /// </summary>
    public class IDU_D0_DAL
    {
        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance and from then
        /// on holds the object created there.
        /// </summary>
        private static IDU_D0_DAL _instance;
        
        public static IDU_D0_DAL Instance
        {
            get
            {
                // The object is created on the first access only; later reads skip this branch and
                // get the same instance back.
                if (_instance == null)
                {
                    _instance = new IDU_D0_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Logger named after this class and shared by both methods; Save and QueryData report
        /// their failures here.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("IDU_D0_DAL");

        /// <summary>
        /// 保存数据到表IDU_D0
        /// </summary>
        /// <param name="entity"></param>
        public void Save(IDU_D0 entity)
        {
            // Any exception thrown while building the parameters or running the INSERT is caught
            // below and only logged, so the caller cannot tell from the return whether the row was
            // stored.
            try
            {
                // A null entity is ignored without logging: nothing is inserted and nothing is
                // thrown.
                if (entity == null) return;
                // The column list and the VALUES list are in the same order and every value is a
                // named placeholder, so entity values travel as parameters rather than as SQL
                // text; a new column must be added to both lists and to the parameter array.
                string sql = @"INSERT INTO IDU_D0 (Target_low_address, Target_high_address, Original_low_address, Original_high_address, RunMode, EnergyNeedOrMode, IsEnergyNeed, IsModeConflict, IsAutoMode, IsMicroSpeed, IsLowSpeed, IsMiddleSpeed, IsHighSpeed, IsSuperSpeed, IsAutoSpeed, WindSpeedLevel, SetTemperature, HalfTemperature, IduT1Temperature, Humidify1Address, IduT2Temperature, Humidify2Address, IduT2bTemperature, Humidify3Address, IduT2aTemperature, Humidify4Address, IsEconomicRun, IsElectricAuxiliaryHeatSwitch, AutoUpDownSwing, IsLeftRightSwing, SwingAngle, InfoChange, HumanSenseTime, IsRefrigerantLeakage, WindAndHuman, IsDirtyWall, IsEnableSleep, Ptc1Status, Ptc2Status, Ptc3Status, Ptc4Status, WaterOff1Status, WaterOff2Status, WaterOff3Status, WaterOff4Status, IduFaultCode, Exv, IsChannelConfig, EnergyNeed, AutoModeHeatTemperature, Humidify5Address, LineControlAirSupplyMode, LineControlDryMode, LineControlHeatMode, LineControlColdMode, LineControlAutoMode, LineControlPower, LineFullHeatExchangerAirSupplyMode, LineFullHeatExchangerExhaustMode, LineFullHeatExchangerBypassMode, LineFullHeatExchangerHeatExchangeMode, LineFullHeatExchangerAutomaticMode, TempRadixPoint, AirQuality, SelfClean, Humidify6Address, SterilizeSwitch, HumiditySwitch, HumiditySwitchStatus, HumidityFaultCode, HumidityPipelineMatch, OneKeyWater, IsRemoteShutdown, IsRefrigerantSignal, Humidify7Address, DetectTemperature, LockFrequencyGear, Humidify8Address, FreshTATemperature, LockSpeedPlus, LockSpeedMinus, LockFrequencyPlus, LockFrequencyMinus, Ptc5Status, Ptc6Status, Ptc7Status, Ptc8Status, WaterOff5Status, WaterOff6Status, WaterOff7Status, WaterOff8Status, HumidityValue, IsOpenHumidification, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @RunMode, @EnergyNeedOrMode, @IsEnergyNeed, @IsModeConflict, @IsAutoMode, @IsMicroSpeed, @IsLowSpeed, @IsMiddleSpeed, @IsHighSpeed, @IsSuperSpeed, @IsAutoSpeed, @WindSpeedLevel, @SetTemperature, @HalfTemperature, @IduT1Temperature, @Humidify1Address, @IduT2Temperature, @Humidify2Address, @IduT2bTemperature, @Humidify3Address, @IduT2aTemperature, @Humidify4Address, @IsEconomicRun, @IsElectricAuxiliaryHeatSwitch, @AutoUpDownSwing, @IsLeftRightSwing, @SwingAngle, @InfoChange, @HumanSenseTime, @IsRefrigerantLeakage, @WindAndHuman, @IsDirtyWall, @IsEnableSleep, @Ptc1Status, @Ptc2Status, @Ptc3Status, @Ptc4Status, @WaterOff1Status, @WaterOff2Status, @WaterOff3Status, @WaterOff4Status, @IduFaultCode, @Exv, @IsChannelConfig, @EnergyNeed, @AutoModeHeatTemperature, @Humidify5Address, @LineControlAirSupplyMode, @LineControlDryMode, @LineControlHeatMode, @LineControlColdMode, @LineControlAutoMode, @LineControlPower, @LineFullHeatExchangerAirSupplyMode, @LineFullHeatExchangerExhaustMode, @LineFullHeatExchangerBypassMode, @LineFullHeatExchangerHeatExchangeMode, @LineFullHeatExchangerAutomaticMode, @TempRadixPoint, @AirQuality, @SelfClean, @Humidify6Address, @SterilizeSwitch, @HumiditySwitch, @HumiditySwitchStatus, @HumidityFaultCode, @HumidityPipelineMatch, @OneKeyWater, @IsRemoteShutdown, @IsRefrigerantSignal, @Humidify7Address, @DetectTemperature, @LockFrequencyGear, @Humidify8Address, @FreshTATemperature, @LockSpeedPlus, @LockSpeedMinus, @LockFrequencyPlus, @LockFrequencyMinus, @Ptc5Status, @Ptc6Status, @Ptc7Status, @Ptc8Status, @WaterOff5Status, @WaterOff6Status, @WaterOff7Status, @WaterOff8Status, @HumidityValue, @IsOpenHumidification, @CreateDateTime, @DataFrames)";
                // Parameters bind to placeholders by name, so this array need not follow the
                // column order, but every placeholder in the VALUES list needs an entry with the
                // same name. CreateDateTime is stored as text in the fixed-width form yyyy-MM-dd
                // HH:mm:ss, 24-hour and zero-padded, so comparing two stored values as strings
                // orders them by time; IDU_D1x_DAL writes its CreateDateTime the same way and
                // compares it as text in GetAnyCol.
                SQLiteParameter[] parameter = new SQLiteParameter[] {
                       new SQLiteParameter("@Target_low_address", entity.Target_low_address),
                       new SQLiteParameter("@Target_high_address", entity.Target_high_address),
                       new SQLiteParameter("@Original_low_address", entity.Original_low_address),
                       new SQLiteParameter("@Original_high_address", entity.Original_high_address),
                       new SQLiteParameter("@RunMode", entity.RunMode),
                       new SQLiteParameter("@EnergyNeedOrMode", entity.EnergyNeedOrMode),
                       new SQLiteParameter("@IsEnergyNeed", entity.IsEnergyNeed),
                       new SQLiteParameter("@IsModeConflict", entity.IsModeConflict),
                       new SQLiteParameter("@IsAutoMode", entity.IsAutoMode),
                       new SQLiteParameter("@IsMicroSpeed", entity.IsMicroSpeed),
                       new SQLiteParameter("@IsLowSpeed", entity.IsLowSpeed),
                       new SQLiteParameter("@IsMiddleSpeed", entity.IsMiddleSpeed),
                       new SQLiteParameter("@IsHighSpeed", entity.IsHighSpeed),
                       new SQLiteParameter("@IsSuperSpeed", entity.IsSuperSpeed),
                       new SQLiteParameter("@IsAutoSpeed", entity.IsAutoSpeed),
                       new SQLiteParameter("@WindSpeedLevel", entity.WindSpeedLevel),
                       new SQLiteParameter("@SetTemperature", entity.SetTemperature),
                       new SQLiteParameter("@HalfTemperature", entity.HalfTemperature),
                       new SQLiteParameter("@IduT1Temperature", entity.IduT1Temperature),
                       new SQLiteParameter("@Humidify1Address", entity.Humidify1Address),
                       new SQLiteParameter("@IduT2Temperature", entity.IduT2Temperature),
                       new SQLiteParameter("@Humidify2Address", entity.Humidify2Address),
                       new SQLiteParameter("@IduT2bTemperature", entity.IduT2bTemperature),
                       new SQLiteParameter("@Humidify3Address", entity.Humidify3Address),
                       new SQLiteParameter("@IduT2aTemperature", entity.IduT2aTemperature),
                       new SQLiteParameter("@Humidify4Address", entity.Humidify4Address),
                       new SQLiteParameter("@IsEconomicRun", entity.IsEconomicRun),
                       new SQLiteParameter("@IsElectricAuxiliaryHeatSwitch", entity.IsElectricAuxiliaryHeatSwitch),
                       new SQLiteParameter("@AutoUpDownSwing", entity.AutoUpDownSwing),
                       new SQLiteParameter("@IsLeftRightSwing", entity.IsLeftRightSwing),
                       new SQLiteParameter("@SwingAngle", entity.SwingAngle),
                       new SQLiteParameter("@InfoChange", entity.InfoChange),
                       new SQLiteParameter("@HumanSenseTime", entity.HumanSenseTime),
                       new SQLiteParameter("@IsRefrigerantLeakage", entity.IsRefrigerantLeakage),
                       new SQLiteParameter("@WindAndHuman", entity.WindAndHuman),
                       new SQLiteParameter("@IsDirtyWall", entity.IsDirtyWall),
                       new SQLiteParameter("@IsEnableSleep", entity.IsEnableSleep),
                       new SQLiteParameter("@Ptc1Status", entity.Ptc1Status),
                       new SQLiteParameter("@Ptc2Status", entity.Ptc2Status),
                       new SQLiteParameter("@Ptc3Status", entity.Ptc3Status),
                       new SQLiteParameter("@Ptc4Status", entity.Ptc4Status),
                       new SQLiteParameter("@WaterOff1Status", entity.WaterOff1Status),
                       new SQLiteParameter("@WaterOff2Status", entity.WaterOff2Status),
                       new SQLiteParameter("@WaterOff3Status", entity.WaterOff3Status),
                       new SQLiteParameter("@WaterOff4Status", entity.WaterOff4Status),
                       new SQLiteParameter("@IduFaultCode", entity.IduFaultCode),
                       new SQLiteParameter("@IsLeftRightSwing", entity.IsLeftRightSwing),
                       new SQLiteParameter("@Exv", entity.Exv),
                       new SQLiteParameter("@IsChannelConfig", entity.IsChannelConfig),
                       new SQLiteParameter("@EnergyNeed", entity.EnergyNeed),
                       new SQLiteParameter("@AutoModeHeatTemperature", entity.AutoModeHeatTemperature),
                       new SQLiteParameter("@Humidify5Address", entity.Humidify5Address),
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
                       new SQLiteParameter("@TempRadixPoint", entity.TempRadixPoint),
                       new SQLiteParameter("@AirQuality", entity.AirQuality),
                       new SQLiteParameter("@SelfClean", entity.SelfClean),
                       new SQLiteParameter("@Humidify6Address", entity.Humidify6Address),
                       new SQLiteParameter("@SterilizeSwitch", entity.SterilizeSwitch),
                       new SQLiteParameter("@HumiditySwitch", entity.HumiditySwitch),
                       new SQLiteParameter("@HumiditySwitchStatus", entity.HumiditySwitchStatus),
                       new SQLiteParameter("@HumidityFaultCode", entity.HumidityFaultCode),
                       new SQLiteParameter("@HumidityPipelineMatch", entity.HumidityPipelineMatch),
                       new SQLiteParameter("@OneKeyWater", entity.OneKeyWater),
                       new SQLiteParameter("@IsRemoteShutdown", entity.IsRemoteShutdown),
                       new SQLiteParameter("@IsRefrigerantSignal", entity.IsRefrigerantSignal),
                       new SQLiteParameter("@Humidify7Address", entity.Humidify7Address),
                       new SQLiteParameter("@DetectTemperature", entity.DetectTemperature),
                       new SQLiteParameter("@LockFrequencyGear", entity.LockFrequencyGear),
                       new SQLiteParameter("@Humidify8Address", entity.Humidify8Address),
                       new SQLiteParameter("@FreshTATemperature", entity.FreshTATemperature),
                       new SQLiteParameter("@LockSpeedPlus", entity.LockSpeedPlus),
                       new SQLiteParameter("@LockSpeedMinus", entity.LockSpeedMinus),
                       new SQLiteParameter("@LockFrequencyPlus", entity.LockFrequencyPlus),
                       new SQLiteParameter("@LockFrequencyMinus", entity.LockFrequencyMinus),
                       new SQLiteParameter("@Ptc5Status", entity.Ptc5Status),
                       new SQLiteParameter("@Ptc6Status", entity.Ptc6Status),
                       new SQLiteParameter("@Ptc7Status", entity.Ptc7Status),
                       new SQLiteParameter("@Ptc8Status", entity.Ptc8Status),
                       new SQLiteParameter("@WaterOff5Status", entity.WaterOff5Status),
                       new SQLiteParameter("@WaterOff6Status", entity.WaterOff6Status),
                       new SQLiteParameter("@WaterOff7Status", entity.WaterOff7Status),
                       new SQLiteParameter("@WaterOff8Status", entity.WaterOff8Status),
                       new SQLiteParameter("@HumidityValue", entity.HumidityValue),
                       new SQLiteParameter("@IsOpenHumidification", entity.IsOpenHumidification),
                       new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                       new SQLiteParameter("@DataFrames", entity.DataFrames)
                       };
                // Runs the INSERT once with the bound parameters; one call stores at most one row
                // for one entity, and this method makes no check for an existing row with the same
                // DataFrames and address.
                SQLiteHelper.Db.ExcuteNonQuery(sql, parameter);
            }
            catch (Exception e)
            {
                // The exception is logged with its details and then dropped; unlike QueryData,
                // Save does not rethrow.
                log.Error("Save the IDU_D0 table failed.", e);
            }
        }

        /// <summary>
        /// 根据条件查询表IDU_D0
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<IDU_D0> QueryData(string condition)
        {
            // Errors in parsing the condition, converting a value or reading the table are logged
            // below and then passed on to the caller.
            try
            {
                // Collects the optional filters; it stays empty when neither key is set, and then
                // every row of IDU_D0 is returned.
                string sqlCondition = string.Empty;
                // condition is JSON object text; only its systemAddress and frames keys are read
                // and any other keys are ignored.
                JObject o_condition = JsonUtil.ToJObject(condition);
                // The filter is added only when IsEmpty returns false for the token under the key.
                if (!o_condition["systemAddress"].IsEmpty())
                {
                    // Convert.ToInt64 turns the token into a whole number before it is formatted
                    // in, so only a number is written into the SQL text and a non-numeric value
                    // throws; systemAddress is compared with Original_high_address as given, with
                    // no offset, whereas IDU_D1x_DAL.QueryHistoricalData adds 128.
                    sqlCondition += string.Format(" and Original_high_address = {0}", Convert.ToInt64(o_condition["systemAddress"]));
                }
                if (!o_condition["frames"].IsEmpty())
                {
                    // frames selects the rows of one data frame number; when systemAddress is also
                    // given, both conditions must hold.
                    sqlCondition += string.Format(" and DataFrames = {0}", Convert.ToInt64(o_condition["frames"]));
                }
                // where 1=1 lets each filter start with " and" wherever it falls; for example
                // {"systemAddress":3,"frames":7} gives select * from IDU_D0 where 1=1  and
                // Original_high_address = 3 and DataFrames = 7.
                string sql = "select * from IDU_D0 where 1=1 " + sqlCondition;
                // There is no ORDER BY, so the list follows the order SQLite returns;
                // EntityReaderHelper turns each row of the table into an IDU_D0.
                return EntityReaderHelper.GetEntities<IDU_D0>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception e)
            {
                log.Error("Query data from IDU_D0 table failed.", e);
                // The caller receives the exception after it has been logged here, so a caller
                // that also logs it records the failure twice.
                throw e;
            }
        }
    }
}
