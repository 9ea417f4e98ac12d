/*
 * Stores and reads rows of the FRM_ODU_C0_FF SQLite table through the shared SQLiteHelper.Db
 * connection, using one lazily created instance. Save binds every entity property to a named
 * parameter and writes CreateDateTime as "yyyy-MM-dd HH:mm:ss" text. The range queries compare
 * that text against caller strings, so the fixed, zero-padded format keeps their ordering correct.
 * Read methods take a JSON string whose optional sDate/eDate or DataFrames keys append "and"
 * clauses after "where 1=1". GetMinFrames and GetMaxFrames give the stored DataFrames span,
 * GetDataTime gives the CreateDateTime span, and QueryData returns the rows of one frame as
 * entities.
 */
using log4net;
using model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using util;
using helper;

namespace backend.dal.frm
{
    public class FRM_ODU_C0_FF_DAL
    {
        /// <summary>
        /// Logger for this class. GetMaxFrames, GetMinFrames and GetDataTime log and swallow their
        /// errors. Save, both QueryHistoricalData overloads and QueryData log and rethrow.
        /// GetAnyCol and GetAllData rethrow without logging.
        /// </summary>
        private static ILog log = LogManager.GetLogger("FRM_ODU_C0_FF_DAL");


        #region singleton instance
        /// <summary>
        /// Holds the one instance handed out by Instance. It is null until the first access, which
        /// creates the instance, and every later access returns that same object.
        /// </summary>
        private static FRM_ODU_C0_FF_DAL _instance;
        public static FRM_ODU_C0_FF_DAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FRM_ODU_C0_FF_DAL();
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Turns a JSON value into text that can sit inside single quotes in SQL by doubling each
        /// single quote, so it's becomes it''s and the literal stays closed where intended.
        /// </summary>
        private static string SqlText(JToken token)
        {
            return token.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Quotes a column name as an SQL identifier by wrapping it in double quotes and doubling
        /// any inside. T4_ambient_temperature becomes "T4_ambient_temperature", and a"b becomes
        /// "a""b".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// save data to database
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        public bool Save(FRM_ODU_C0_FF entity, string tableName = "FRM_ODU_C0_FF", int? groupId = null)
        {
            try
            {
                // A null entity is not an error here: nothing is inserted and false is returned.
                if (entity == null)
                {
                    return false;
                }
                // The table name is concatenated as passed, so the same column set can be written
                // to another table. The column list, the @ placeholders in VALUES and the
                // parameter array below describe the same fields, so any added or removed column
                // has to change all three together.
                string sql = "INSERT INTO " + tableName + " (" +
                    "DeviceAddress," +
                    "Run_mode," +
                    "In_out_sign_Y," +
                    "In_out_sign_B," +
                    "In_out_sign_W," +
                    "Start_system," +
                    "Back_oil_system," +
                    "Frost_finish_system," +
                    "Mandatory_mode_system," +
                    "Quick_system," +
                    "Four_way_valve_Load," +
                    "Electric_heating_of_the_crankcase_Load," +
                    "Electric_chassis_heating_enable_Load," +
                    "SV1_load," +
                    "SV2_load," +
                    "Constant_speed_compressor1_Load," +
                    "Constant_speed_compressor2_Load," +
                    "Frequency_conversion_press_target_rate1," +
                    "Frequency_conversion_press_run_rate1," +
                    "Frequency_conversion_press_target_rate2," +
                    "Frequency_conversion_press_run_rate2," +
                    "External_fan_run_windscreen1," +
                    "External_fan_run_speed1," +
                    "External_fan_run_windscreen2," +
                    "External_fan_run_speed2," +
                    "Odu_Exv1," +
                    "Odu_Exv2," +
                    "T3_condenser_tube_temperature," +
                    "T4_ambient_temperature," +
                    "T5_delivery_temperature," +
                    "Th_returngas_temperature," +
                    "Pe_evaporation_pressure," +
                    "Pc_condensing_pressure," +
                    "Ac_voltage," +
                    "Dc_voltage," +
                    "Compressor_power1," +
                    "Compressor_power2," +
                    "Compressor_module_temperature1," +
                    "Compressor_module_temperature2," +
                    "Compressor_current1," +
                    "Compressor_current2," +
                    "Externalfan_power1," +
                    "Externalfan_power2," +
                    "Externalfan_module_temperature1," +
                    "Externalfan_module_temperature2," +
                    "Externalfan_current1," +
                    "Externalfan_current2," +
                    "PFC_IGBT_temperature," +
                    "Odu_fault," +
                    "Compressor_drive_fault1," +
                    "Compressor_drive_fault2," +
                    "Externalfan_drive_fault1," +
                    "Externalfan_drive_fault2," +
                    "Compressor_symbol1," +
                    "Compressor_symbol2," +
                    "Externalfan_symbol1," +
                    "Externalfan_symbol2," +
                    "Odu_TestMode," +
                    "Ability," +
                    "Odu_Model_version," +
                    "Odu_Major_version," +
                    "Odu_Drive_version," +
                    "Driveparam_version," +
                    "CreateDateTime, " +
                    "DataFrames) " +
                    "VALUES (" +
                    "@DeviceAddress," +
                    "@Run_mode," +
                    "@In_out_sign_Y," +
                    "@In_out_sign_B," +
                    "@In_out_sign_W," +
                    "@Start_system," +
                    "@Back_oil_system," +
                    "@Frost_finish_system," +
                    "@Mandatory_mode_system," +
                    "@Quick_system," +
                    "@Four_way_valve_Load," +
                    "@Electric_heating_of_the_crankcase_Load," +
                    "@Electric_chassis_heating_enable_Load," +
                    "@SV1_load," +
                    "@SV2_load," +
                    "@Constant_speed_compressor1_Load," +
                    "@Constant_speed_compressor2_Load," +
                    "@Frequency_conversion_press_target_rate1," +
                    "@Frequency_conversion_press_run_rate1," +
                    "@Frequency_conversion_press_target_rate2," +
                    "@Frequency_conversion_press_run_rate2," +
                    "@External_fan_run_windscreen1," +
                    "@External_fan_run_speed1," +
                    "@External_fan_run_windscreen2," +
                    "@External_fan_run_speed2," +
                    "@Odu_Exv1," +
                    "@Odu_Exv2," +
                    "@T3_condenser_tube_temperature," +
                    "@T4_ambient_temperature," +
                    "@T5_delivery_temperature," +
                    "@Th_returngas_temperature," +
                    "@Pe_evaporation_pressure," +
                    "@Pc_condensing_pressure," +
                    "@Ac_voltage," +
                    "@Dc_voltage," +
                    "@Compressor_power1," +
                    "@Compressor_power2," +
                    "@Compressor_module_temperature1," +
                    "@Compressor_module_temperature2," +
                    "@Compressor_current1," +
                    "@Compressor_current2," +
                    "@Externalfan_power1," +
                    "@Externalfan_power2," +
                    "@Externalfan_module_temperature1," +
                    "@Externalfan_module_temperature2," +
                    "@Externalfan_current1," +
                    "@Externalfan_current2," +
                    "@PFC_IGBT_temperature," +
                    "@Odu_fault," +
                    "@Compressor_drive_fault1," +
                    "@Compressor_drive_fault2," +
                    "@Externalfan_drive_fault1," +
                    "@Externalfan_drive_fault2," +
                    "@Compressor_symbol1," +
                    "@Compressor_symbol2," +
                    "@Externalfan_symbol1," +
                    "@Externalfan_symbol2," +
                    "@Odu_TestMode," +
                    "@Ability," +
                    "@Odu_Model_version," +
                    "@Odu_Major_version," +
                    "@Odu_Drive_version," +
                    "@Driveparam_version," +
                    "@CreateDateTime, " +
                    "@DataFrames)";
                // Binding is by parameter name, so entries need not follow the column order.
                // CreateDateTime is passed as year-first, zero-padded text instead of a DateTime.
                // Such text sorts in time order, which lets GetAnyCol, GetAllData, GetDataTime and
                // QueryHistoricalData filter with plain string comparisons.
                SQLiteParameter[] sqlParamFixed =
                    {
                    
                    new SQLiteParameter("@DeviceAddress",entity.DeviceAddress),
                    new SQLiteParameter("@Run_mode",entity.Run_mode),
                    new SQLiteParameter("@In_out_sign_Y",entity.In_out_sign_Y),
                    new SQLiteParameter("@In_out_sign_B",entity.In_out_sign_B),
                    new SQLiteParameter("@In_out_sign_W",entity.In_out_sign_W),
                    new SQLiteParameter("@Start_system",entity.Start_system),
                    new SQLiteParameter("@Back_oil_system",entity.Back_oil_system),
                    new SQLiteParameter("@Frost_finish_system",entity.Frost_finish_system),
                    new SQLiteParameter("@Mandatory_mode_system",entity.Mandatory_mode_system),
                    new SQLiteParameter("@Quick_system",entity.Quick_system),
                    new SQLiteParameter("@Four_way_valve_Load",entity.Four_way_valve_Load),
                    new SQLiteParameter("@Electric_heating_of_the_crankcase_Load",entity.Electric_heating_of_the_crankcase_Load),
                    new SQLiteParameter("@Electric_chassis_heating_enable_Load",entity.Electric_chassis_heating_enable_Load),
                    new SQLiteParameter("@SV1_load",entity.SV1_load),
                    new SQLiteParameter("@SV2_load",entity.SV2_load),
                    new SQLiteParameter("@Constant_speed_compressor1_Load",entity.Constant_speed_compressor1_Load),
                    new SQLiteParameter("@Constant_speed_compressor2_Load",entity.Constant_speed_compressor2_Load),
                    new SQLiteParameter("@Frequency_conversion_press_target_rate1",entity.Frequency_conversion_press_target_rate1),
                    new SQLiteParameter("@Frequency_conversion_press_run_rate1",entity.Frequency_conversion_press_run_rate1),
                    new SQLiteParameter("@Frequency_conversion_press_target_rate2",entity.Frequency_conversion_press_target_rate2),
                    new SQLiteParameter("@Frequency_conversion_press_run_rate2",entity.Frequency_conversion_press_run_rate2),
                    new SQLiteParameter("@External_fan_run_windscreen1",entity.External_fan_run_windscreen1),
                    new SQLiteParameter("@External_fan_run_speed1",entity.External_fan_run_speed1),
                    new SQLiteParameter("@External_fan_run_windscreen2",entity.External_fan_run_windscreen2),
                    new SQLiteParameter("@External_fan_run_speed2",entity.External_fan_run_speed2),
                    new SQLiteParameter("@Odu_Exv1",entity.Odu_Exv1),
                    new SQLiteParameter("@Odu_Exv2",entity.Odu_Exv2),
                    new SQLiteParameter("@T3_condenser_tube_temperature",entity.T3_condenser_tube_temperature),
                    new SQLiteParameter("@T4_ambient_temperature",entity.T4_ambient_temperature),
                    new SQLiteParameter("@T5_delivery_temperature",entity.T5_delivery_temperature),
                    new SQLiteParameter("@Th_returngas_temperature",entity.Th_returngas_temperature),
                    new SQLiteParameter("@Pe_evaporation_pressure",entity.Pe_evaporation_pressure),
                    new SQLiteParameter("@Pc_condensing_pressure",entity.Pc_condensing_pressure),
                    new SQLiteParameter("@Ac_voltage",entity.Ac_voltage),
                    new SQLiteParameter("@Dc_voltage",entity.Dc_voltage),
                    new SQLiteParameter("@Compressor_power1",entity.Compressor_power1),
                    new SQLiteParameter("@Compressor_power2",entity.Compressor_power2),
                    new SQLiteParameter("@Compressor_module_temperature1",entity.Compressor_module_temperature1),
                    new SQLiteParameter("@Compressor_module_temperature2",entity.Compressor_module_temperature2),
                    new SQLiteParameter("@Compressor_current1",entity.Compressor_current1),
                    new SQLiteParameter("@Compressor_current2",entity.Compressor_current2),
                    new SQLiteParameter("@Externalfan_power1",entity.Externalfan_power1),
                    new SQLiteParameter("@Externalfan_power2",entity.Externalfan_power2),
                    new SQLiteParameter("@Externalfan_module_temperature1",entity.Externalfan_module_temperature1),
                    new SQLiteParameter("@Externalfan_module_temperature2",entity.Externalfan_module_temperature2),
                    new SQLiteParameter("@Externalfan_current1",entity.Externalfan_current1),
                    new SQLiteParameter("@Externalfan_current2",entity.Externalfan_current2),
                    new SQLiteParameter("@PFC_IGBT_temperature",entity.PFC_IGBT_temperature),
                    new SQLiteParameter("@Odu_fault",entity.Odu_fault),
                    new SQLiteParameter("@Compressor_drive_fault1",entity.Compressor_drive_fault1),
                    new SQLiteParameter("@Compressor_drive_fault2",entity.Compressor_drive_fault2),
                    new SQLiteParameter("@Externalfan_drive_fault1",entity.Externalfan_drive_fault1),
                    new SQLiteParameter("@Externalfan_drive_fault2",entity.Externalfan_drive_fault2),
                    new SQLiteParameter("@Compressor_symbol1",entity.Compressor_symbol1),
                    new SQLiteParameter("@Compressor_symbol2",entity.Compressor_symbol2),
                    new SQLiteParameter("@Externalfan_symbol1",entity.Externalfan_symbol1),
                    new SQLiteParameter("@Externalfan_symbol2",entity.Externalfan_symbol2),
                    new SQLiteParameter("@Odu_TestMode",entity.Odu_TestMode),
                    new SQLiteParameter("@Ability",entity.Ability),
                    new SQLiteParameter("@Odu_Model_version",entity.Odu_Model_version),
                    new SQLiteParameter("@Odu_Major_version",entity.Odu_Major_version),
                    new SQLiteParameter("@Odu_Drive_version",entity.Odu_Drive_version),
                    new SQLiteParameter("@Driveparam_version",entity.Driveparam_version),
                    new SQLiteParameter("@CreateDateTime",entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@DataFrames", entity.DataFrames)
                    };
                // Success means the helper reported at least one affected row, and a single-row
                // insert normally reports 1.
                return SQLiteHelper.Db.ExcuteNonQuery(sql, sqlParamFixed) >= 1;
            }
            catch (Exception e)
            {
                // The exception is logged and rethrown, so a failed insert surfaces to the caller
                // instead of returning false.
                log.Error("Save the FRM ODU C0_FF data failed.", e);
                throw e;
            }

        }
        /// <summary>
        /// Gives the highest DataFrames value stored in the table. Any error is logged and returned
        /// as 0, the same value an empty table gives, so 0 does not tell the two cases apart.
        /// </summary>
        public int GetMaxFrames()
        {
            try
            {
                int maxFrame = 0;
                // MAX over no rows is NULL, which IFNULL turns into 0. Stored frames 3, 5 and 7
                // give 7.
                string sql = $"select IFNULL(MAX(DataFrames),0) from FRM_ODU_C0_FF";
                SQLiteDataReader reader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                while (reader.Read())
                {
                    // The aggregate produces one row, so this loop body runs once and reads its
                    // single column as an int.
                    maxFrame = reader.GetInt32(0);
                }
                reader.Close();
                return maxFrame;
            }
            catch (Exception e)
            {
                log.Error(e);
                return 0;
            }
        }
        /// <summary>
        /// Counterpart of GetMaxFrames that gives the lowest stored DataFrames value. For stored
        /// frames 3, 5 and 7, this returns 3 and GetMaxFrames returns 7. Both return 0 on an empty
        /// table or an error.
        /// </summary>
        public int GetMinFrames()
        {
            try
            {
                int minFrame = 0;
                // SQLite matches column names regardless of case, so dataFrames refers to the
                // DataFrames column.
                string sql = $"select IFNULL(MIN(dataFrames),0) from FRM_ODU_C0_FF";
                SQLiteDataReader reader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                while (reader.Read())
                {
                    minFrame = reader.GetInt32(0);
                }
                reader.Close();
                return minFrame;
            }
            catch (Exception e)
            {
                log.Error(e);
                return 0;
            }
        }


        /// <summary>
        /// Returns an open reader over rows in an optional CreateDateTime range taken from the JSON
        /// condition's sDate and eDate. The caller owns the reader and must close it. This method
        /// runs only the row query and never assigns count, so count keeps whatever value the
        /// caller passed in.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            try
            {
                string sqlwhere = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                // Each bound is added only when IsEmpty reports a value, and both bounds are
                // inclusive text comparisons. With both keys set, the filter reads where 1=1 and
                // CreateDateTime >='...'and CreateDateTime <='...'.
                if (!obj["sDate"].IsEmpty())
                {
                    sqlwhere += $"and CreateDateTime >='{SqlText(obj["sDate"])}'";
                }
                if (!obj["eDate"].IsEmpty())
                {
                    sqlwhere += $"and CreateDateTime <='{SqlText(obj["eDate"])}'";
                }
             
                // Listing CreateDateTime ahead of * puts it at ordinal 0 of each row, and the
                // column appears a second time among the table's own columns.
                string sql = "select CreateDateTime,* from FRM_ODU_C0_FF where 1=1 " + sqlwhere;
                return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
        /// <summary>
        /// Returns a table holding at most one row: the most recent record by CreateDateTime within
        /// the optional sDate/eDate range. It returns no rows when nothing falls in range.
        /// </summary>
        public DataTable GetAllData(string condition)
        {
            try
            {
                string sqlwhere = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                if (!obj["sDate"].IsEmpty())
                {
                    sqlwhere += $"and CreateDateTime >='{SqlText(obj["sDate"])}'";
                }
                if (!obj["eDate"].IsEmpty())
                {
                    sqlwhere += $"and CreateDateTime <='{SqlText(obj["eDate"])}'";
                }
                // Descending order plus LIMIT 1 keeps only the newest matching record.
                string sql = "select * from FRM_ODU_C0_FF where 1=1 " + sqlwhere + " order by CreateDateTime DESC LIMIT 1 ";
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the earliest and latest CreateDateTime within the optional sDate/eDate range of
        /// the JSON condition into the two ref parameters, as strings.
        /// </summary>
        public void GetDataTime(string condition, ref string sDate, ref string eDate)
        {
            try
            {
                string sqlwhere = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                if (!obj["sDate"].IsEmpty())
                {
                    sqlwhere += $"and CreateDateTime >='{SqlText(obj["sDate"])}'";
                }
                if (!obj["eDate"].IsEmpty())
                {
                    sqlwhere += $"and CreateDateTime <='{SqlText(obj["eDate"])}'";
                }
                // Because timestamps are stored as year-first zero-padded text, MIN and MAX over
                // that text give the earliest and latest times.
                string sql = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from FRM_ODU_C0_FF where 1=1 " + sqlwhere;
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                // An aggregate query always returns one row, so this branch runs whenever the
                // query succeeds. When no row matches, both columns hold DBNull and the ref
                // strings are still overwritten.
                if(dt!=null && dt.Rows.Count > 0)
                {
                    sDate = dt.Rows[0]["sDate"].ToString();
                    eDate = dt.Rows[0]["eDate"].ToString();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller gets no signal beyond the
                // ref values, which keep whatever they held before the failing step.
                log.Error(ex.Message, ex);
            }
        }
        /// <summary>
        /// query historical data from device
        /// </summary>
        /// <returns></returns>
        public DataTable QueryHistoricalData()
        {
            try
            {
                // Returns the whole table, unfiltered and unordered.
                string sql = "SELECT * FROM FRM_ODU_C0_FF";
                return SQLiteHelper.Db.GetTable(sql);
               
            }
            catch (Exception ex)
            {
                log.Error("Query data failed.", ex);
                throw ex;
            }
        }
        /// <summary>
        /// Returns a two-column series of TimeStamp (CreateDateTime) and Value (the named column)
        /// for rows between startTime and endTime, both ends inclusive. A fieldName of
        /// T4_ambient_temperature produces SELECT CreateDateTime as
        /// TimeStamp,"T4_ambient_temperature" as Value FROM FRM_ODU_C0_FF followed by the range
        /// filter.
        /// </summary>
        public DataTable QueryHistoricalData(string fieldName, DateTime startTime, DateTime endTime)
        {
            try
            {
                // sql statement
                string sql = string.Format("SELECT  CreateDateTime as TimeStamp,{0} as Value FROM FRM_ODU_C0_FF where CreateDateTime >= '{1}' and CreateDateTime <= '{2}'",
                    QuoteIdentifier(fieldName), startTime.ToString("yyyy-MM-dd HH:mm:ss"), endTime.ToString("yyyy-MM-dd HH:mm:ss"));
                // The bounds use the same "yyyy-MM-dd HH:mm:ss" format that Save writes, so the
                // text comparisons line up with the stored values.
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// read data by data frame
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public List<FRM_ODU_C0_FF> QueryData(string condition)
        {
            try
            {
               
                string sqlwhere = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                // When the condition has no DataFrames value, no filter is added and every row in
                // the table is returned.
                if (!obj["DataFrames"].IsEmpty())
                {
                    // Casting the token to long means only a number is written into the SQL. A
                    // token that cannot convert throws, and the catch below logs and rethrows it.
                    sqlwhere += $" and DataFrames = {(long)obj["DataFrames"]}";
                }
                string sql = "select * from FRM_ODU_C0_FF where 1=1 " + sqlwhere;
                // GetEntities turns each row of the result into a FRM_ODU_C0_FF instance.
                return SQLiteHelper.Db.GetTable(sql).GetEntities<FRM_ODU_C0_FF>();
            }
            catch(Exception e)
            {
                log.Error("Query data from 71 table failed.", e);
                throw e;
            }
        }
    }
}
