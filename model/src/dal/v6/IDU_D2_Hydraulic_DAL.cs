/*
 * Stores and reads back rows of the SQLite table IDU_D2_Hydraulic, whose columns hold a routing
 * header, a set of temperature, pressure and frequency values, valve and pump fields, and energy
 * figures. The single object comes from Instance. Save inserts one entity with bound parameters,
 * GetAnyCol counts and opens a reader over a CreateDateTime range, and QueryData loads entities
 * matching Original_high_address and DataFrames. Filters arrive as one JSON string, and a key that
 * is absent or empty contributes no clause, so an empty object matches every row.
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
    public class IDU_D2_Hydraulic_DAL
    {
        /// <summary>
        /// The logger name is written with a lowercase idu prefix, so log configuration and filters
        /// must use that exact spelling to catch this class's messages.
        /// </summary>
        private static ILog log = LogManager.GetLogger("idu_D2_Hydraulic_DAL");
        private static IDU_D2_Hydraulic_DAL _instance;
        /// <summary>
        /// Builds the instance on the first read and reuses it on every later read; the class has
        /// no per-instance fields.
        /// </summary>
        public static IDU_D2_Hydraulic_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IDU_D2_Hydraulic_DAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 保存单个设备水力模组
        /// </summary>
        /// <param name="entity"></param>
        public void Save(IDU_D2_Hydraulic entity)
        {
            try
            {
                // A null entity is skipped silently.
                if (entity == null)
                {
                    return;
                }
                // The column list, the @placeholders in VALUES and the names in ps below must
                // agree one for one, and parameters bind by name. IduT3Temperature, Exv, Exv2 and
                // the Sv and Pump columns sit among the Set columns, so adding a column means
                // editing all three lists.
                string sql = "INSERT INTO IDU_D2_Hydraulic (Target_low_address, Target_high_address, Original_low_address, Original_high_address, ContentLength, IduDeviceType, IduFaultCode, SetTwoutsWaterTemperature, SetTasRoomTemperature, SetTtanksWaterBoxTemperature, SetPcPressure, SetPePressure, SetTcTemperature, SetTeTemperature, SetT7cTemperature, SetT7Temperature, IduT3Temperature, SetT2aTemperature, SetTfTemperature, SetTwinTemperature, SetTwoutTemperature, SetTtankTemperature, SetFrequency, Exv, Exv2, EnergyNeed, RunMode, IsEnergyNeed, HeatingCapacity, ElectricPower, Fan_ipm, Sv1, Sv2, Sv3, Pumpo, Pumpd, Pumps, Pumpc, InfoChange, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @ContentLength, @IduDeviceType, @IduFaultCode, @SetTwoutsWaterTemperature, @SetTasRoomTemperature, @SetTtanksWaterBoxTemperature, @SetPcPressure, @SetPePressure, @SetTcTemperature, @SetTeTemperature, @SetT7cTemperature, @SetT7Temperature, @IduT3Temperature, @SetT2aTemperature, @SetTfTemperature, @SetTwinTemperature, @SetTwoutTemperature, @SetTtankTemperature, @SetFrequency, @Exv, @Exv2, @EnergyNeed, @RunMode, @IsEnergyNeed, @HeatingCapacity, @ElectricPower, @Fan_ipm, @Sv1, @Sv2, @Sv3, @Pumpo, @Pumpd, @Pumps, @Pumpc, @InfoChange, @CreateDateTime, @DataFrames)";
                // CreateDateTime is turned into zero-padded year-month-day hour:minute:second
                // text, which keeps text order equal to time order for the range filter in
                // GetAnyCol.
                SQLiteParameter[] ps = new SQLiteParameter[] {
                    new SQLiteParameter("@Target_low_address",entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address",entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address",entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address",entity.Original_high_address),
                    new SQLiteParameter("@ContentLength",entity.ContentLength),
                    new SQLiteParameter("@IduDeviceType",entity.IduDeviceType),
                    new SQLiteParameter("@IduFaultCode",entity.IduFaultCode),
                    new SQLiteParameter("@SetTwoutsWaterTemperature",entity.SetTwoutsWaterTemperature),
                    new SQLiteParameter("@SetTasRoomTemperature",entity.SetTasRoomTemperature),
                    new SQLiteParameter("@SetTtanksWaterBoxTemperature",entity.SetTtanksWaterBoxTemperature),
                    new SQLiteParameter("@SetPcPressure",entity.SetPcPressure),
                    new SQLiteParameter("@SetPePressure",entity.SetPePressure),
                    new SQLiteParameter("@SetTcTemperature",entity.SetTcTemperature),
                    new SQLiteParameter("@SetTeTemperature",entity.SetTeTemperature),
                    new SQLiteParameter("@SetT7cTemperature",entity.SetT7cTemperature),
                    new SQLiteParameter("@SetT7Temperature",entity.SetT7Temperature),
                    new SQLiteParameter("@IduT3Temperature",entity.IduT3Temperature),
                    new SQLiteParameter("@SetT2aTemperature",entity.SetT2aTemperature),
                    new SQLiteParameter("@SetTfTemperature",entity.SetTfTemperature),
                    new SQLiteParameter("@SetTwinTemperature",entity.SetTwinTemperature),
                    new SQLiteParameter("@SetTwoutTemperature",entity.SetTwoutTemperature),
                    new SQLiteParameter("@SetTtankTemperature",entity.SetTtankTemperature),
                    new SQLiteParameter("@SetFrequency",entity.SetFrequency),
                    new SQLiteParameter("@Exv",entity.Exv),
                    new SQLiteParameter("@Exv2",entity.Exv2),
                    new SQLiteParameter("@EnergyNeed",entity.EnergyNeed),
                    new SQLiteParameter("@RunMode",entity.RunMode),
                    new SQLiteParameter("@IsEnergyNeed",entity.IsEnergyNeed),
                    new SQLiteParameter("@HeatingCapacity",entity.HeatingCapacity),
                    new SQLiteParameter("@ElectricPower",entity.ElectricPower),
                    new SQLiteParameter("@Fan_ipm",entity.Fan_ipm),
                    new SQLiteParameter("@Sv1",entity.Sv1),
                    new SQLiteParameter("@Sv2",entity.Sv2),
                    new SQLiteParameter("@Sv3",entity.Sv3),
                    new SQLiteParameter("@Pumpo",entity.Pumpo),
                    new SQLiteParameter("@Pumpd",entity.Pumpd),
                    new SQLiteParameter("@Pumps",entity.Pumps),
                    new SQLiteParameter("@Pumpc",entity.Pumpc),
                    new SQLiteParameter("@InfoChange",entity.InfoChange),
                    new SQLiteParameter("@CreateDateTime",entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames",entity.DataFrames)
                };
                // A failed insert is logged in the catch below and swallowed, and the method
                // returns normally either way.
                SQLiteHelper.Db.ExcuteNonQuery(sql, ps);
            }
            catch (Exception ex)
            {
                log.Error("Save the IDU_D2_Hydraulic table failed.", ex);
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
            // sDate and eDate are compared as text against the stored CreateDateTime strings, so
            // they should follow the format Save writes. A date-only sDate includes the whole day,
            // and a date-only eDate excludes it.
            var dyParams = util.JsonUtil.ToJObject(condition);
            if (!dyParams["sDate"].IsEmpty())
            {
                // Single quotes are doubled so that a quote in the value stays part of the
                // literal.
                strWhere += string.Format("and CreateDateTime >='{0}'", dyParams["sDate"].ToString().Replace("'", "''"));
            }
            if (!dyParams["eDate"].IsEmpty())
            {
                strWhere += string.Format("and CreateDateTime <='{0}'", dyParams["eDate"].ToString().Replace("'", "''"));
            }

            //查询sql 
            string searchSql = "SELECT COUNT(Original_high_address) AS count from IDU_D2_Hydraulic where 1=1 " + strWhere;

            //执行查询sql 
            SQLiteDataReader dbReader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(searchSql);
            // COUNT yields one row, so count is set once. It counts only rows with a non-NULL
            // Original_high_address, while the row query returns all matching rows.
            while (dbReader.Read())
            {
                count = dbReader.GetInt32(0);
            }
            // The count reader is closed so that only the returned reader stays open.
            dbReader.Close();

            //查询sql 
            searchSql = "select * from IDU_D2_Hydraulic where 1=1 " + strWhere;
            //记录集 

            SQLiteDataReader reader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(searchSql);
            // The open reader passes to the caller, who must close it. Rows are neither ordered
            // nor paged, and count comes from a separate query.
            return reader;
        }


        /// <summary>
        /// 获得查询列表
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<IDU_D2_Hydraulic> QueryData(string condition)
        {
            try
            {
                string strWhere = string.Empty;
                // systemAddress maps to Original_high_address and frames to DataFrames. For
                // example, {"systemAddress":"2"} yields "select * from IDU_D2_Hydraulic where 1=1
                // and Original_high_address = 2".
                var dyParams = util.JsonUtil.ToJObject(condition);
                if (!dyParams["systemAddress"].IsEmpty())
                {
                    // long.Parse rejects text that is not a number or falls outside the long range
                    // by throwing, which the catch below logs and rethrows.
                    strWhere += string.Format(" and Original_high_address = {0}", long.Parse(dyParams["systemAddress"].ToString()));
                }
                if (!dyParams["frames"].IsEmpty())
                {
                    strWhere += string.Format(" and DataFrames = {0}", long.Parse(dyParams["frames"].ToString()));
                }
                string searchSql = "select * from IDU_D2_Hydraulic where 1=1 " + strWhere;
                // All matching rows are read into a table and then mapped to entities by
                // GetEntities.
                return SQLiteHelper.Db.GetTable(searchSql).GetEntities<IDU_D2_Hydraulic>();
            }
            catch (Exception ex)
            {
                log.Error("Query data from IDU_D2_Hydraulic table failed.", ex);
                // Errors reach the caller after logging, whereas Save only logs them.
                throw ex;
            }
        }
    }
}
