/*
 * Stores and reads back rows of the SQLite table IDU_D2_FullHeat through the shared
 * SQLiteHelper.Db connection. Callers reach the one object through Instance and write with Save.
 * They read with GetAnyCol, which filters on a CreateDateTime range and returns an open reader
 * plus a row count, or with QueryData, which filters on Original_high_address and DataFrames and
 * returns a list of entities. Both readers take their filter as one JSON string, and a key that is
 * absent or empty adds no clause, so an empty filter object selects every row. Save logs its
 * errors and drops them, while QueryData logs them and rethrows.
 */
using helper;
using log4net;
using model.v6;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using util;

namespace dal.v6
{
    public class IDU_D2_FullHeat_DAL
    {
        /// <summary>
        /// Logger named after the class; Save and QueryData report their failures through it.
        /// </summary>
        private static ILog log = LogManager.GetLogger("IDU_D2_FullHeat_DAL");
        private static IDU_D2_FullHeat_DAL _instance;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read;
        /// the class keeps no per-instance data, only static fields.
        /// </summary>
        public static IDU_D2_FullHeat_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IDU_D2_FullHeat_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 保存D2机组风盘设备全热交换模组
        /// </summary>
        /// <param name="entity"></param>
        public void Save(IDU_D2_FullHeat entity)
        {
            try
            {
                // A null entity is ignored: nothing is written and nothing is logged.
                if (entity == null)
                {
                    return;
                }
                // Each column named here needs a matching @placeholder in VALUES and a
                // SQLiteParameter of the same name in ps below, so adding or renaming a column
                // means editing all three places; parameters bind by name, not by position.
                string sql = "INSERT INTO IDU_D2_FullHeat (Target_low_address, Target_high_address, Original_low_address, Original_high_address, ContentLength, IduDeviceType, IduFaultCode, RunMode, IsAutoMode, WindSpeedLevel, WindSpeed3, IsAutoSpeed, Fan1Run3WindSpeed, Fan1Run7WindSpeed, Fan2Run3WindSpeed, Fan2Run7WindSpeed, H1Humidity, TcTemperature, T4Temperature, T1Temperature, Pm25Value, Co2Value, HumidityValue, Ch2oValue, AirQuality, IduPm25Level, IduCo2Level, IduHchoLevel, IduTvocLevel, IsFrozenStatus, IsCondensationStatus, IsOpenHumidification, IsElectricAuxiliaryHeatSwitch, IsRemoveDust, IsReplaceHighFilter, IsCleanLowFilter, IsLinkage, IsEnableSleep, IsEconomicRun, IsPreHeat, IsPressure, IsElectricAuxiliaryHeat, HasTvocSensor, HasCo2Sensor, HasHchoSensor, HasRemoveDust, IsHumidity, HasPm25Sensor, HasHumiditySensor, IsPm25UseLife, IsCo2UseLife, IsHchoUseLife, IsTvocUseLife, FreshAirType, IduSoftwareVersion, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @ContentLength, @IduDeviceType, @IduFaultCode, @RunMode, @IsAutoMode, @WindSpeedLevel, @WindSpeed3, @IsAutoSpeed, @Fan1Run3WindSpeed, @Fan1Run7WindSpeed, @Fan2Run3WindSpeed, @Fan2Run7WindSpeed, @H1Humidity, @TcTemperature, @T4Temperature, @T1Temperature, @Pm25Value, @Co2Value, @HumidityValue, @Ch2oValue, @AirQuality, @IduPm25Level, @IduCo2Level, @IduHchoLevel, @IduTvocLevel, @IsFrozenStatus, @IsCondensationStatus, @IsOpenHumidification, @IsElectricAuxiliaryHeatSwitch, @IsRemoveDust, @IsReplaceHighFilter, @IsCleanLowFilter, @IsLinkage, @IsEnableSleep, @IsEconomicRun, @IsPreHeat, @IsPressure, @IsElectricAuxiliaryHeat, @HasTvocSensor, @HasCo2Sensor, @HasHchoSensor, @HasRemoveDust, @IsHumidity, @HasPm25Sensor, @HasHumiditySensor, @IsPm25UseLife, @IsCo2UseLife, @IsHchoUseLife, @IsTvocUseLife, @FreshAirType, @IduSoftwareVersion, @CreateDateTime, @DataFrames)";
                // Field values are bound as parameters, so quotes in them need no escaping.
                // CreateDateTime is stored as zero-padded text in year-month-day
                // hour:minute:second form on a 24-hour clock, so stored values sort and compare as
                // text in time order, which the range filter in GetAnyCol depends on.
                SQLiteParameter[] ps = new SQLiteParameter[] {
                    new SQLiteParameter("@Target_low_address",entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address",entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address",entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address",entity.Original_high_address),
                    new SQLiteParameter("@ContentLength",entity.ContentLength),
                    new SQLiteParameter("@IduDeviceType",entity.IduDeviceType),
                    new SQLiteParameter("@IduFaultCode",entity.IduFaultCode),
                    new SQLiteParameter("@RunMode",entity.RunMode),
                    new SQLiteParameter("@IsAutoMode",entity.IsAutoMode),
                    new SQLiteParameter("@WindSpeedLevel",entity.WindSpeedLevel),
                    new SQLiteParameter("@WindSpeed3",entity.WindSpeed3),
                    new SQLiteParameter("@IsAutoSpeed",entity.IsAutoSpeed),
                    new SQLiteParameter("@Fan1Run3WindSpeed",entity.Fan1Run3WindSpeed),
                    new SQLiteParameter("@Fan1Run7WindSpeed",entity.Fan1Run7WindSpeed),
                    new SQLiteParameter("@Fan2Run3WindSpeed",entity.Fan2Run3WindSpeed),
                    new SQLiteParameter("@Fan2Run7WindSpeed",entity.Fan2Run7WindSpeed),
                    new SQLiteParameter("@H1Humidity",entity.H1Humidity),
                    new SQLiteParameter("@TcTemperature",entity.TcTemperature),
                    new SQLiteParameter("@T4Temperature",entity.T4Temperature),
                    new SQLiteParameter("@T1Temperature",entity.T1Temperature),
                    new SQLiteParameter("@Pm25Value",entity.Pm25Value),
                    new SQLiteParameter("@Co2Value",entity.Co2Value),
                    new SQLiteParameter("@HumidityValue",entity.HumidityValue),
                    new SQLiteParameter("@Ch2oValue",entity.Ch2oValue),
                    new SQLiteParameter("@AirQuality",entity.AirQuality),
                    new SQLiteParameter("@IduPm25Level",entity.IduPm25Level),
                    new SQLiteParameter("@IduCo2Level",entity.IduCo2Level),
                    new SQLiteParameter("@IduHchoLevel",entity.IduHchoLevel),
                    new SQLiteParameter("@IduTvocLevel",entity.IduTvocLevel),
                    new SQLiteParameter("@IsFrozenStatus",entity.IsFrozenStatus),
                    new SQLiteParameter("@IsCondensationStatus",entity.IsCondensationStatus),
                    new SQLiteParameter("@IsOpenHumidification",entity.IsOpenHumidification),
                    new SQLiteParameter("@IsElectricAuxiliaryHeatSwitch",entity.IsElectricAuxiliaryHeatSwitch),
                    new SQLiteParameter("@IsRemoveDust",entity.IsRemoveDust),
                    new SQLiteParameter("@IsReplaceHighFilter",entity.IsReplaceHighFilter),
                    new SQLiteParameter("@IsCleanLowFilter",entity.IsCleanLowFilter),
                    new SQLiteParameter("@IsLinkage",entity.IsLinkage),
                    new SQLiteParameter("@IsEnableSleep",entity.IsEnableSleep),
                    new SQLiteParameter("@IsEconomicRun",entity.IsEconomicRun),
                    new SQLiteParameter("@IsPreHeat",entity.IsPreHeat),
                    new SQLiteParameter("@IsPressure",entity.IsPressure),
                    new SQLiteParameter("@IsElectricAuxiliaryHeat",entity.IsElectricAuxiliaryHeat),
                    new SQLiteParameter("@HasTvocSensor",entity.HasTvocSensor),
                    new SQLiteParameter("@HasCo2Sensor",entity.HasCo2Sensor),
                    new SQLiteParameter("@HasHchoSensor",entity.HasHchoSensor),
                    new SQLiteParameter("@HasRemoveDust",entity.HasRemoveDust),
                    new SQLiteParameter("@IsHumidity",entity.IsHumidity),
                    new SQLiteParameter("@HasPm25Sensor",entity.HasPm25Sensor),
                    new SQLiteParameter("@HasHumiditySensor",entity.HasHumiditySensor),
                    new SQLiteParameter("@IsPm25UseLife",entity.IsPm25UseLife),
                    new SQLiteParameter("@IsCo2UseLife",entity.IsCo2UseLife),
                    new SQLiteParameter("@IsHchoUseLife",entity.IsHchoUseLife),
                    new SQLiteParameter("@IsTvocUseLife",entity.IsTvocUseLife),
                    new SQLiteParameter("@FreshAirType",entity.FreshAirType),
                    new SQLiteParameter("@IduSoftwareVersion",entity.IduSoftwareVersion),
                    new SQLiteParameter("@CreateDateTime",entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames",entity.DataFrames)
                };
                // Any failure in the insert reaches the catch below and is logged but not
                // rethrown, so a caller cannot tell a failed save from one that succeeded.
                SQLiteHelper.Db.ExcuteNonQuery(sql, ps);
            }
            catch (Exception ex)
            {
                log.Error("Save the IDU_D2_FullHeat table failed.", ex);
            }
        }

        /// <summary>
        /// 获得记录集和总条数
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            //查询条件 
            string strWhere = string.Empty;
            // The filter object supplies the keys sDate and eDate, and each is compared as text
            // against the stored CreateDateTime strings, so both should use the format Save
            // writes.
            var dyParams = util.JsonUtil.ToJObject(condition);
            if (!dyParams["sDate"].IsEmpty())
            {
                // Doubling single quotes is the SQL way to write a quote inside a quoted literal,
                // so the value O'x is written as 'O''x'.
                strWhere += string.Format("and CreateDateTime >='{0}'", dyParams["sDate"].ToString().Replace("'", "''"));
            }
            // A bound given as only year-month-day is a prefix of that day's stored values and
            // sorts before them: as sDate it keeps the whole day, but as eDate it leaves out every
            // record from that day.
            if (!dyParams["eDate"].IsEmpty())
            {
                strWhere += string.Format("and CreateDateTime <='{0}'", dyParams["eDate"].ToString().Replace("'", "''"));
            }

            //查询sql 
            string searchSql = "SELECT COUNT(Original_high_address) AS count from IDU_D2_FullHeat where 1=1 " + strWhere;

            //执行查询sql 
            SQLiteDataReader dbReader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(searchSql);
            // COUNT returns exactly one row, so this loop runs once. COUNT over
            // Original_high_address counts only rows where that column is not NULL, so count can
            // be smaller than the number of rows the second query returns.
            while (dbReader.Read())
            {
                count = dbReader.GetInt32(0);
            }
            // The count reader is closed before the row query is issued.
            dbReader.Close();

            //查询sql 
            searchSql = "select * from IDU_D2_FullHeat where 1=1 " + strWhere;
            //记录集 

            SQLiteDataReader reader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(searchSql);
            // The reader is returned open and positioned before the first row, and the caller owns
            // it and must close it. count and these rows come from two separate queries that share
            // the same WHERE text, with no ordering or paging.
            return reader;
        }


        /// <summary>
        /// 获得查询列表
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<IDU_D2_FullHeat> QueryData(string condition)
        {
            try
            {
                string strWhere = string.Empty;
                // systemAddress filters Original_high_address and frames filters DataFrames. For
                // example, {"systemAddress":"5","frames":"12"} yields "select * from
                // IDU_D2_FullHeat where 1=1  and Original_high_address = 5 and DataFrames = 12".
                var dyParams = util.JsonUtil.ToJObject(condition);
                if (!dyParams["systemAddress"].IsEmpty())
                {
                    // long.Parse throws FormatException for text that is not a number and
                    // OverflowException for values outside the long range, and both reach the
                    // catch below. Only the parsed number is written into the SQL.
                    strWhere += string.Format(" and Original_high_address = {0}", long.Parse(dyParams["systemAddress"].ToString()));
                }
                if (!dyParams["frames"].IsEmpty())
                {
                    strWhere += string.Format(" and DataFrames = {0}", long.Parse(dyParams["frames"].ToString()));
                }
                string searchSql = "select * from IDU_D2_FullHeat where 1=1 " + strWhere;
                // The whole matching table is loaded and then converted to entities by
                // GetEntities, with no ordering or paging.
                return SQLiteHelper.Db.GetTable(searchSql).GetEntities<IDU_D2_FullHeat>();
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_D2_FullHeat table failed.", ex);
                // Unlike Save, this method passes failures on after logging them, so callers must
                // handle bad filter values and query errors.
                throw ex;
            }
        }
    }
}
