/*
 * Writes and reads outdoor-unit ODU_E1 frame records in a SQLite table through SQLiteHelper.Db.
 * Save inserts one row per entity from named parameters. GetAnyCol builds a wide result set for a
 * CreateDateTime range: it lists ODU_E1 columns under alias a and, when a ModbusRtuPointData table
 * exists, joins that table under alias b on DataFrames and adds its columns. QueryData returns
 * filtered rows as entities, and QueryHistoricalData selects only the columns that a parameter
 * table marks as visible for E1 commands. Save swallows errors after logging them; the query
 * methods log and rethrow, except GetAnyCol, which does neither.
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
    /// 71主板数据接口层
    /// </summary>
    public class ODU_E1_DAL
    {
        private static ODU_E1_DAL _instance;
        /// <summary>
        /// The first access creates the instance and later accesses return that same object.
        /// </summary>
        public static ODU_E1_DAL Instance => _instance == null ? _instance = new ODU_E1_DAL() : _instance;

        /// <summary>
        /// Logger used by Save, QueryData and QueryHistoricalData to record failures.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("ODU_E1_DAL");

        /// <summary>
        /// 将71的数据保存到SQLite数据库
        /// </summary>
        /// <param name="entity"></param>
        public void Save(ODU_E1 entity)
        {
            try
            {
                // A null entity causes an early return with nothing written and nothing logged.
                if (entity == null)
                    return;

                // Fifty-six columns, each with a same-named placeholder; the parameter array lists
                // Sv8b and Sv9 before St1 while the column list puts them after St3, which works
                // because binding goes by name.
                string saveSql = "INSERT INTO ODU_E1 (Target_low_address, Target_high_address, Original_low_address, Original_high_address, ContentLength, Odu_fault, OduHp, T3, T4, RadiatorTemp, HighPressure, LowerPressure, RunningNeedEnergy, Sv1, Sv2, Sv3, Sv4, Sv5, Sv6, Sv7, Sv8, St1, St2, St3, Sv8b, Sv9, ElectricAuxiliaryHeat1, ElectricAuxiliaryHeat2, RefrigerantHeatDissipationTemp, SuperHeat, Compressor1Frequency, WindProfile1, OduDeviceElectronicExpansion1, OduDeviceExhaustTemp1, CompressorCurrent1, Compressor2Frequency, WindProfile2, OduDeviceElectronicExpansion2, OduDeviceExhaustTemp2, CompressorCurrent2, T6b, T6a, OduDeviceElectronicExpansion3, OduDeviceSoftVersion, RadiatorOrIHTemp, T3b, AcVoltage, DcVoltage1, DcVoltage2, T8, Tl, T9, Tg, T5, CreateDateTime, DataFrames) VALUES(@Target_low_address, @Target_high_address, @Original_low_address, @Original_high_address, @ContentLength, @Odu_fault, @OduHp, @T3, @T4, @RadiatorTemp, @HighPressure, @LowerPressure, @RunningNeedEnergy, @Sv1, @Sv2, @Sv3, @Sv4, @Sv5, @Sv6, @Sv7, @Sv8, @St1, @St2, @St3, @Sv8b, @Sv9, @ElectricAuxiliaryHeat1, @ElectricAuxiliaryHeat2, @RefrigerantHeatDissipationTemp, @SuperHeat, @Compressor1Frequency, @WindProfile1, @OduDeviceElectronicExpansion1, @OduDeviceExhaustTemp1, @CompressorCurrent1, @Compressor2Frequency, @WindProfile2, @OduDeviceElectronicExpansion2, @OduDeviceExhaustTemp2, @CompressorCurrent2, @T6b, @T6a, @OduDeviceElectronicExpansion3, @OduDeviceSoftVersion, @RadiatorOrIHTemp, @T3b, @AcVoltage, @DcVoltage1, @DcVoltage2, @T8, @Tl, @T9, @Tg, @T5, @CreateDateTime, @DataFrames)";

                // CreateDateTime is formatted as "yyyy-MM-dd HH:mm:ss" text, which keeps string
                // comparison of dates in time order.
                SQLiteParameter[] parameters = new SQLiteParameter[]
                {
                    new SQLiteParameter("@Target_low_address", entity.Target_low_address),
                    new SQLiteParameter("@Target_high_address", entity.Target_high_address),
                    new SQLiteParameter("@Original_low_address", entity.Original_low_address),
                    new SQLiteParameter("@Original_high_address", entity.Original_high_address),
                    new SQLiteParameter("@ContentLength", entity.ContentLength),
                    new SQLiteParameter("@Odu_fault", entity.Odu_fault),
                    new SQLiteParameter("@OduHp", entity.OduHp),
                    new SQLiteParameter("@T3", entity.T3),
                    new SQLiteParameter("@T4", entity.T4),
                    new SQLiteParameter("@RadiatorTemp", entity.RadiatorTemp),
                    new SQLiteParameter("@HighPressure", entity.HighPressure),
                    new SQLiteParameter("@LowerPressure", entity.LowerPressure),
                    new SQLiteParameter("@RunningNeedEnergy", entity.RunningNeedEnergy),
                    new SQLiteParameter("@Sv1", entity.Sv1),
                    new SQLiteParameter("@Sv2", entity.Sv2),
                    new SQLiteParameter("@Sv3", entity.Sv3),
                    new SQLiteParameter("@Sv4", entity.Sv4),
                    new SQLiteParameter("@Sv5", entity.Sv5),
                    new SQLiteParameter("@Sv6", entity.Sv6),
                    new SQLiteParameter("@Sv7", entity.Sv7),
                    new SQLiteParameter("@Sv8", entity.Sv8),
                    new SQLiteParameter("@Sv8b", entity.Sv8b),
                    new SQLiteParameter("@Sv9", entity.Sv9),
                    new SQLiteParameter("@St1", entity.St1),
                    new SQLiteParameter("@St2", entity.St2),
                    new SQLiteParameter("@St3", entity.St3),
                    new SQLiteParameter("@ElectricAuxiliaryHeat1", entity.ElectricAuxiliaryHeat1),
                    new SQLiteParameter("@ElectricAuxiliaryHeat2", entity.ElectricAuxiliaryHeat2),
                    new SQLiteParameter("@RefrigerantHeatDissipationTemp", entity.RefrigerantHeatDissipationTemp),
                    new SQLiteParameter("@SuperHeat", entity.SuperHeat),
                    new SQLiteParameter("@Compressor1Frequency", entity.Compressor1Frequency),
                    new SQLiteParameter("@WindProfile1", entity.WindProfile1),
                    new SQLiteParameter("@OduDeviceElectronicExpansion1", entity.OduDeviceElectronicExpansion1),
                    new SQLiteParameter("@OduDeviceExhaustTemp1", entity.OduDeviceExhaustTemp1),
                    new SQLiteParameter("@CompressorCurrent1", entity.CompressorCurrent1),
                    new SQLiteParameter("@Compressor2Frequency", entity.Compressor2Frequency),
                    new SQLiteParameter("@WindProfile2", entity.WindProfile2),
                    new SQLiteParameter("@OduDeviceElectronicExpansion2", entity.OduDeviceElectronicExpansion2),
                    new SQLiteParameter("@OduDeviceExhaustTemp2", entity.OduDeviceExhaustTemp2),
                    new SQLiteParameter("@CompressorCurrent2", entity.CompressorCurrent2),
                    new SQLiteParameter("@T6b", entity.T6b),
                    new SQLiteParameter("@T6a", entity.T6a),
                    new SQLiteParameter("@OduDeviceElectronicExpansion3", entity.OduDeviceElectronicExpansion3),
                    new SQLiteParameter("@OduDeviceSoftVersion", entity.OduDeviceSoftVersion),
                    new SQLiteParameter("@RadiatorOrIHTemp", entity.RadiatorOrIHTemp),
                    new SQLiteParameter("@T3b", entity.T3b),
                    new SQLiteParameter("@AcVoltage", entity.AcVoltage),
                    new SQLiteParameter("@DcVoltage1", entity.DcVoltage1),
                    new SQLiteParameter("@DcVoltage2", entity.DcVoltage2),
                    new SQLiteParameter("@T8", entity.T8),
                    new SQLiteParameter("@Tl", entity.Tl),
                    new SQLiteParameter("@T9", entity.T9),
                    new SQLiteParameter("@Tg", entity.Tg),
                    new SQLiteParameter("@T5", entity.T5),
                    new SQLiteParameter("@CreateDateTime", entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames", entity.DataFrames)
                };
                // Insert errors go to the catch below and are logged, not rethrown, so the caller
                // is not told of a failed save.
                SQLiteHelper.Db.ExcuteNonQuery(saveSql, parameters);
            }
            catch (Exception ex)
            {
                log.Error("Save the ODU_E1 table failed.", ex);
            }
        }

        /// <summary>
        /// 动态获取取71数据库中的列数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            // Range clauses start with "and" and attach to "where 1=1 " further down; an absent
            // key adds no clause.
            string where = string.Empty;
            JObject obj = JsonUtil.ToJObject(condition);
            // The column is qualified with a so it names the ODU_E1 column whether or not table b
            // is joined in; quotes in the value are doubled to keep it a single literal.
            if (!util.Extensions.IsEmpty(obj["sDate"]))
            {
                where += string.Format("and a.CreateDateTime >='{0}'", obj["sDate"].ToString().Replace("'", "''"));
            }
            if (!util.Extensions.IsEmpty(obj["eDate"]))
            {
                where += string.Format("and a.CreateDateTime <='{0}'", obj["eDate"].ToString().Replace("'", "''"));
            }

            //获取类的属性名字(列名)
            string fields = SystemCommon.FieldMerging(new ODU_E1(), "a", "", 5);

            // Checks sqlite_master for a table of that name, so the join below is added only when
            // the table exists.
            bool t1 = SQLiteHelper.Db.Exists("select name from sqlite_master where type='table' and name = 'ModbusRtuPointData'");

            if (t1)
            {
                // The b columns are appended to the a list, and the a list built so far is passed
                // in as well.
                fields += SystemCommon.FieldMerging("ModbusRtuPointData", "b", fields, 0);
            }

            // Three fixed columns come first under the aliases DateTime, SystemAddress and
            // DeviceAddress, followed by the merged list, so the reader's first three columns are
            // always these.
            string sql = "SELECT a.CreateDateTime as DateTime,a.Original_high_address as SystemAddress,a.Original_low_address as DeviceAddress," + fields + " FROM ODU_E1 a ";

            if (t1)
            {
                // A left join keeps every ODU_E1 row even when no ModbusRtuPointData row shares
                // its DataFrames value; the b columns are then null.
                sql += "left join ModbusRtuPointData b on a.DataFrames = b.DataFrames ";
            }

            // The WHERE clause must come after the optional join, so it is appended last.
            sql += "where 1=1 " + where;

            // Unlike the IDU and MS variants, no count is computed; the reader is returned open
            // for the caller to consume and close.
            return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
        }

        /// <summary>
        /// 查询历史数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<ODU_E1> QueryData(string condition)
        {
            try
            {
                string where = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                // The cast to long puts the address into the SQL as a number; a value that cannot
                // convert throws and is logged and rethrown below.
                if (!obj["systemAddress"].IsEmpty())
                {
                    where += string.Format(" and Original_high_address = {0}", (long)obj["systemAddress"]);
                }
                if (!obj["frames"].IsEmpty())
                {
                    where += string.Format(" and DataFrames = {0}", (long)obj["frames"]);
                }
                string sql = "select * from ODU_E1 where 1=1 " + where;
                // The table is mapped row by row into ODU_E1 entities.
                return EntityReaderHelper.GetEntities<ODU_E1>(SQLiteHelper.Db.GetTable(sql));
            }
            catch (Exception ex)
            {
                log.Error("Query data from 71 table failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// 查询71历史数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DataTable QueryHistoricalData(string condition)
        {
            try
            {
                string fields = string.Empty;
                // Each row of this table carries a command text and a fields text that names
                // columns to show.
                DataTable dt = SystemParameter_DAL.Instance.GetODUChartVisibleFields();
                foreach (DataRow item in dt.Rows)
                {
                    // Substring match, so any command text that contains E1 anywhere is taken.
                    if (item["command"].ToString().Contains("E1"))
                    {
                        // Each accepted value is prefixed with a comma; for matching rows with
                        // fields T3 and T4 the result is ",T3,T4".
                        fields = fields + "," + item["fields"].ToString();
                    }
                }

                string where = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                // Only the system address filters this query; there is no date range or frame
                // filter here.
                if (!obj["systemAddress"].IsEmpty())
                {
                    where += string.Format(" and Original_high_address = {0}", (long)obj["systemAddress"]);
                }

                // The comma-prefixed list follows CreateDateTime directly, giving for example
                // "select Original_low_address,CreateDateTime,T3,T4 from ODU_E1"; with no matching
                // rows only those two columns are selected.
                string sql = "select Original_low_address,CreateDateTime" + fields + " from ODU_E1 where 1=1 " + where;
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data from ODU_E1 table failed.", ex);
                // The exception is logged and then passed on to the caller.
                throw ex;
            }
        }
    }
}
