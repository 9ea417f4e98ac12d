/*
 * Stores IDU_D1x rows and reads them back, either alone or joined with the matching rows of other
 * IDU tables. Save writes one IDU_D1x entity through a parameterized INSERT and logs rather than
 * throws on failure, and QueryData filters IDU_D1x by the same JSON keys as IDU_D0_DAL.QueryData.
 * GetAnyCol and QueryHistoricalData each build a SELECT that left-joins other tables to IDU_D1x on
 * DataFrames and Original_low_address, so each IDU_D1x row appears once per matching joined row,
 * with NULLs where a table has no match. GetAnyCol filters by a date range and returns an open
 * reader, while QueryHistoricalData takes its columns from a configuration table and returns a
 * DataTable.
 */
using helper;
using log4net;
using Newtonsoft.Json.Linq;
using Ms.Common.DBHelper;
using model.v6;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using util;

namespace dal.v6
{
    /// <summary>
    /// Data access object for IDU_D1x and for the joined history queries built on it; like
    /// IDU_D0_DAL, it keeps only the shared instance and the logger.
    /// </summary>
    public class IDU_D1x_DAL
    {
        private static IDU_D1x_DAL _instance;

        /// <summary>
        /// Returns one shared object, creating it on the first read.
        /// </summary>
        public static IDU_D1x_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new IDU_D1x_DAL();
                }
                return _instance;
            }
        }
        private static readonly ILog log = LogManager.GetLogger("IDU_D1x_DAL");

        /// <summary>
        /// 保存数据到表IDU_D1x
        /// </summary>
        /// <param name="entity"></param>
        public void Save(IDU_D1x entity)
        {
            // Any exception while building the parameters or running the INSERT is caught below
            // and only logged, so Save returns normally even when no row was stored.
            try
            {
                // A null entity is skipped silently.
                if (entity == null) return;
                // Both lists must stay in the same order and length, and each @ name needs a
                // matching parameter; DataFrames and Original_low_address are the keys the join
                // queries in this class use to link rows across tables.
                string sql = @"INSERT INTO IDU_D1x (Target_low_address, Target_high_address, Original_low_address, Original_high_address, IduDeviceType, FanDeviceType, MyHome, IduHp, IduDeviceGroupNum, LockColdTemperatureDownLimit, LockHeatTemperatureUpLimit, IsLockHighSpeed, IsLockMiddleSpeed, IsLockLowSpeed, DcWindSpeed, IsLineControlLock, IsRemoteControlLock, IsUpDownSwingLock, ModeLock, LockClose, LockOpen, StaticPress, IduSoftwareVersion, IduFanSpeedType, IduType, IsSelfClean, IsDirtyCheck, IsHumiditySensor, IsSetLight, IsSleep, IsBuzzer, IsHumanSensor, IsTakeWithYou, IsRefreshing, IsSmartEye, IsSubFive, IsSevenWind, IsDownMemory, IsAloneSwing, IsFiveAngle, IsElectricHeat, IsPanel, IsHumidity, ProtocolVersion, SetHotWaterTemperature, HeatingLock, HotWaterLock, AdoptWarmUpTemperature, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @IduDeviceType, @FanDeviceType, @MyHome, @IduHp, @IduDeviceGroupNum, @LockColdTemperatureDownLimit, @LockHeatTemperatureUpLimit, @IsLockHighSpeed, @IsLockMiddleSpeed, @IsLockLowSpeed, @DcWindSpeed, @IsLineControlLock, @IsRemoteControlLock, @IsUpDownSwingLock, @ModeLock, @LockClose, @LockOpen, @StaticPress, @IduSoftwareVersion, @IduFanSpeedType, @IduType, @IsSelfClean, @IsDirtyCheck, @IsHumiditySensor, @IsSetLight, @IsSleep, @IsBuzzer, @IsHumanSensor, @IsTakeWithYou, @IsRefreshing, @IsSmartEye, @IsSubFive, @IsSevenWind, @IsDownMemory, @IsAloneSwing, @IsFiveAngle, @IsElectricHeat, @IsPanel, @IsHumidity, @ProtocolVersion, @SetHotWaterTemperature, @HeatingLock, @HotWaterLock, @AdoptWarmUpTemperature, @CreateDateTime, @DataFrames)";
                // CreateDateTime is written as fixed-width yyyy-MM-dd HH:mm:ss text, so the string
                // comparisons in GetAnyCol order rows by time, provided sDate and eDate use the
                // same format.
                SQLiteParameter[] parameter = new SQLiteParameter[] {
                       new SQLiteParameter("@Target_low_address", entity.Target_low_address),
                       new SQLiteParameter("@Target_high_address", entity.Target_high_address),
                       new SQLiteParameter("@Original_low_address", entity.Original_low_address),
				       new SQLiteParameter("@Original_high_address", entity.Original_high_address),
				       new SQLiteParameter("@IduDeviceType", entity.IduDeviceType),
				       new SQLiteParameter("@FanDeviceType", entity.FanDeviceType),
				       new SQLiteParameter("@MyHome", entity.MyHome),
				       new SQLiteParameter("@IduHp", entity.IduHp),
				       new SQLiteParameter("@IduDeviceGroupNum", entity.IduDeviceGroupNum),
				       new SQLiteParameter("@LockColdTemperatureDownLimit", entity.LockColdTemperatureDownLimit),
				       new SQLiteParameter("@LockHeatTemperatureUpLimit", entity.LockHeatTemperatureUpLimit),
				       new SQLiteParameter("@IsLockHighSpeed", entity.IsLockHighSpeed),
				       new SQLiteParameter("@IsLockMiddleSpeed", entity.IsLockMiddleSpeed),
				       new SQLiteParameter("@IsLockLowSpeed", entity.IsLockLowSpeed),
				       new SQLiteParameter("@DcWindSpeed", entity.DcWindSpeed),
				       new SQLiteParameter("@IsLineControlLock", entity.IsLineControlLock),
				       new SQLiteParameter("@IsRemoteControlLock", entity.IsRemoteControlLock),
				       new SQLiteParameter("@IsUpDownSwingLock", entity.IsUpDownSwingLock),
				       new SQLiteParameter("@ModeLock", entity.ModeLock),
				       new SQLiteParameter("@LockClose", entity.LockClose),
				       new SQLiteParameter("@LockOpen", entity.LockOpen),
				       new SQLiteParameter("@StaticPress", entity.StaticPress),
				       new SQLiteParameter("@IduSoftwareVersion", entity.IduSoftwareVersion),
				       new SQLiteParameter("@IduFanSpeedType", entity.IduFanSpeedType),
				       new SQLiteParameter("@IduType", entity.IduType),
				       new SQLiteParameter("@IsSelfClean", entity.IsSelfClean),
				       new SQLiteParameter("@IsDirtyCheck", entity.IsDirtyCheck),
				       new SQLiteParameter("@IsHumiditySensor", entity.IsHumiditySensor),
				       new SQLiteParameter("@IsSetLight", entity.IsSetLight),
				       new SQLiteParameter("@IsSleep", entity.IsSleep),
				       new SQLiteParameter("@IsBuzzer", entity.IsBuzzer),
				       new SQLiteParameter("@IsHumanSensor", entity.IsHumanSensor),
				       new SQLiteParameter("@IsTakeWithYou", entity.IsTakeWithYou),
				       new SQLiteParameter("@IsRefreshing", entity.IsRefreshing),
				       new SQLiteParameter("@IsSmartEye", entity.IsSmartEye),
				       new SQLiteParameter("@IsSubFive", entity.IsSubFive),
				       new SQLiteParameter("@IsSevenWind", entity.IsSevenWind),
				       new SQLiteParameter("@IsDownMemory", entity.IsDownMemory),
				       new SQLiteParameter("@IsAloneSwing", entity.IsAloneSwing),
				       new SQLiteParameter("@IsFiveAngle", entity.IsFiveAngle),
				       new SQLiteParameter("@IsElectricHeat", entity.IsElectricHeat),
				       new SQLiteParameter("@IsPanel", entity.IsPanel),
				       new SQLiteParameter("@IsHumidity", entity.IsHumidity),
				       new SQLiteParameter("@ProtocolVersion", entity.ProtocolVersion),
				       new SQLiteParameter("@SetHotWaterTemperature", entity.SetHotWaterTemperature),
				       new SQLiteParameter("@HeatingLock", entity.HeatingLock),
				       new SQLiteParameter("@HotWaterLock", entity.HotWaterLock),
				       new SQLiteParameter("@AdoptWarmUpTemperature", entity.AdoptWarmUpTemperature),
                       new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                       new SQLiteParameter("@DataFrames", entity.DataFrames)
                       };
                SQLiteHelper.Db.ExcuteNonQuery(sql, parameter);
            }
            catch (Exception e)
            {
                // The error is logged and dropped; no exception reaches the caller.
                log.Error("Save the IDU_D0 table failed.", e);
            }
        }

        /// <summary>
        /// 获取IDU所有的历史数据用于导出excel文件
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            #region sql条件
            // Date filters appended after "where 1=1 "; when neither sDate nor eDate is given this
            // stays empty and every IDU_D1x row is exported.
            string sqlCondition = string.Empty;
            JObject oCondition = JsonUtil.ToJObject(condition);
            if (!oCondition["sDate"].IsEmpty())
            {
                // The value goes into a quoted SQL literal with each single quote doubled, so a
                // quote in the input stays part of the text; the bound is inclusive and compared
                // as a string.
                sqlCondition += string.Format("and a.CreateDateTime >='{0}'", oCondition["sDate"].ToString().Replace("'", "''"));
            }

            if (!oCondition["eDate"].IsEmpty())
            {
                // Because the comparison is textual, an eDate holding only the yyyy-MM-dd part is
                // a prefix of, and so smaller than, every stored time on that day, which leaves
                // that whole day out of the result.
                sqlCondition += string.Format("and a.CreateDateTime <='{0}'", oCondition["eDate"].ToString().Replace("'", "''"));
            }
            #endregion

            #region 拼接SQL语句

            //指定所有字段名加前缀
            string commonCol = "";
            // Each FieldMerging call returns column text for the given entity type under the given
            // table alias; the text built so far is passed into the later calls, and the results
            // are appended in a, b, c order.
            commonCol += SystemCommon.FieldMerging<IDU_D1x>(new IDU_D1x(), "a", "", 4);
            commonCol += SystemCommon.FieldMerging<IDU_D0>(new IDU_D0(), "b", commonCol, 4);
            commonCol += SystemCommon.FieldMerging<IDU_D2_Hydraulic>(new IDU_D2_Hydraulic(), "c", commonCol, 5);

            // The merged columns sit between "as DeviceAddress," and " FROM", so commonCol must be
            // a comma-separated list with no leading or trailing comma; DateTime, SystemAddress
            // and DeviceAddress come from a, so they are filled even when b or c has no match.
            var sql = "SELECT a.CreateDateTime as DateTime,a.Original_high_address as SystemAddress,a.Original_low_address as DeviceAddress," +
                commonCol +
                " FROM IDU_D1x a left join IDU_D0 b on a.DataFrames = b.DataFrames " +
                "and a.Original_low_address = b.Original_low_address left join IDU_D2_Hydraulic c on a.DataFrames = c.DataFrames and a.Original_low_address = c.Original_low_address where 1=1 " + sqlCondition;

            #endregion

            // Without a try/catch here, a failing query throws straight to the caller; this method
            // does not close the returned reader, so the caller reads it and disposes it.
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// 根据条件查询表IDU_D1x
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<IDU_D1x> QueryData(string condition)
        {
            try
            {
                // Same filter scheme as IDU_D0_DAL.QueryData, applied to IDU_D1x: with neither key
                // set, every row is returned.
                string sqlCondition = string.Empty;
                JObject o_condition = JsonUtil.ToJObject(condition);
                if (!o_condition["systemAddress"].IsEmpty())
                {
                    // The address is compared as given, without the 128 offset that
                    // QueryHistoricalData adds.
                    sqlCondition += string.Format(" and Original_high_address = {0}", Convert.ToInt64(o_condition["systemAddress"]));
                }
                if (!o_condition["frames"].IsEmpty())
                {
                    sqlCondition += string.Format(" and DataFrames = {0}", Convert.ToInt64(o_condition["frames"]));
                }
                // For example, {"frames":7} alone gives select * from IDU_D1x where 1=1  and
                // DataFrames = 7.
                string sql = "select * from IDU_D1x where 1=1 " + sqlCondition;
                return EntityReaderHelper.GetEntities<IDU_D1x>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception e)
            {
                log.Error("Query data from IDU_D1x table failed.", e);
                // The exception is logged above and then passed on, so the caller must handle it.
                throw e;
            }
        }

        /// <summary>
        /// 根据条件查询表IDU内机历史数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                #region 获取要查询的字段

                // Outer select list: each configured field carries its table alias and a leading
                // comma, so the list can follow CreateDateTime directly.
                string sqlCol = string.Empty;       //拼接的SQL语句字段
                // One inner select list per joined subquery; a field must be in its subquery's
                // list for the outer alias.field to resolve.
                string sqlCol_D0 = string.Empty;
                string sqlCol_OT = string.Empty;
                string sqlCol_FH = string.Empty;
                string sqlCol_HU = string.Empty;
                string sqlCol_HY = string.Empty;
                // Each row gives a column name in "fields" and, in "command", the text that
                // decides which table alias the column belongs to.
                DataTable dt = SystemParameter_DAL.Instance.GetIDUChartVisibleFields();
                // Configured names are written into the SQL text as they are, so each must be a
                // column of the table its command maps to, or the query fails and the error is
                // rethrown.
                foreach (DataRow dr in dt.Rows)
                {
                    // These are separate substring checks, not exclusive branches, so a command
                    // text containing more than one marker adds the field under every matching
                    // alias.
                    if (dr["command"].ToString().Contains("D1"))
                    {
                        // D1 fields come straight from IDU_D1x a, which is not a subquery, so they
                        // need no inner list.
                        sqlCol += "," + "a." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("D0"))
                    {
                        sqlCol_D0 += "," + dr["fields"].ToString();
                        // The name goes into the D0 subquery and, prefixed with b., into the outer
                        // list; for an IDU_D1x row without a D0 match the column is NULL.
                        sqlCol += "," + "b." + dr["fields"].ToString();
                    }
                    // The markers map as D2_OT to IDU_D2_Other c, D2_FH to IDU_D2_FullHeat d,
                    // D2_HU to IDU_D2_Humidify e and D2_HY to IDU_D2_Hydraulic f.
                    if (dr["command"].ToString().Contains("D2_OT"))
                    {
                        sqlCol_OT += "," + dr["fields"].ToString();
                        sqlCol += "," + "c." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("D2_FH"))
                    {
                        sqlCol_FH += "," + dr["fields"].ToString();
                        sqlCol += "," + "d." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("D2_HU"))
                    {
                        sqlCol_HU += "," + dr["fields"].ToString();
                        sqlCol += "," + "e." + dr["fields"].ToString();
                    }
                    if (dr["command"].ToString().Contains("D2_HY"))
                    {
                        sqlCol_HY += "," + dr["fields"].ToString();
                        sqlCol += "," + "f." + dr["fields"].ToString();
                    }
                }

                #endregion

                #region 拼接SQL语句

                // Only systemAddress is read here; there is no frames or date filter.
                string sqlCondition = string.Empty;                 //拼接的SQL条件
                JObject o_condition = JsonUtil.ToJObject(condition);
                if (!o_condition["systemAddress"].IsEmpty())
                {
                    // Convert.ToByte accepts 0 to 255 and throws outside that range; 128 is then
                    // added, so systemAddress 3 gives a.Original_high_address = 131 and 255 gives
                    // 383.
                    sqlCondition += string.Format(" and a.Original_high_address = {0}", 128 + Convert.ToByte(o_condition["systemAddress"]));
                }
                // Each subquery exposes Original_low_address and DataFrames for its join plus its
                // configured fields; a table with no configured field still joins but adds no
                // output column, and the unqualified CreateDateTime resolves to a's column unless
                // a subquery lists a field of that name.
                string sql = "select " + "a.Original_low_address,CreateDateTime" + sqlCol +
                    " from IDU_D1x a left join " +
                    "(select Original_low_address,DataFrames" + sqlCol_D0 + " from IDU_D0) b on b.DataFrames = a.DataFrames and b.Original_low_address = a.Original_low_address left join " +
                    "(select Original_low_address,DataFrames" + sqlCol_OT + " from IDU_D2_Other) c on c.DataFrames = a.DataFrames and c.Original_low_address = a.Original_low_address left join " +
                    "(select Original_low_address,DataFrames" + sqlCol_FH + " from IDU_D2_FullHeat) d on d.DataFrames = a.DataFrames and d.Original_low_address = a.Original_low_address left join " +
                    "(select Original_low_address,DataFrames" + sqlCol_HU + " from IDU_D2_Humidify) e on e.DataFrames = a.DataFrames and e.Original_low_address = a.Original_low_address left join " +
                    "(select Original_low_address,DataFrames" + sqlCol_HY + " from IDU_D2_Hydraulic) f on f.DataFrames = a.DataFrames and f.Original_low_address = a.Original_low_address where 1=1 " + sqlCondition;
                #endregion

                // Returns the whole result as a DataTable; with no ORDER BY, row order is whatever
                // SQLite produces.
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception e)
            {
                log.Error("Query data from ODU_E1 table failed.", e);
                // The caller receives the exception after it has been logged here.
                throw e;
            }
        }
    }
}
