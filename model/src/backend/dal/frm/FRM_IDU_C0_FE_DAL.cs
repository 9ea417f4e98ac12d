/*
 * Reads and writes rows of the FRM_IDU_C0_FE SQLite table through the shared SQLiteHelper.Db
 * connection, using one lazily created instance. Save inserts one entity with named parameters and
 * writes CreateDateTime as "yyyy-MM-dd HH:mm:ss" text. The read methods compare that column
 * against caller text, so that fixed, zero-padded format is what keeps their date ranges in time
 * order. Filters arrive as a JSON string whose optional sDate and eDate keys, or DataFrames key,
 * append "and ..." clauses after a fixed "where 1=1". GetMaxFrames reports the highest stored
 * DataFrames value, and QueryData returns the rows of one frame number as entities.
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
    public class FRM_IDU_C0_FE_DAL
    {
        /// <summary>
        /// Logger shared by all methods here. GetMaxFrames logs and swallows its errors. Save, both
        /// QueryHistoricalData overloads and QueryData log and then rethrow. GetAnyCol and
        /// GetAllData rethrow without logging.
        /// </summary>
        private static ILog log = LogManager.GetLogger("FRM_IDU_C0_FE_DAL");

        /// <summary>
        /// Backing field for Instance. It stays null until the first read of Instance, which
        /// creates the object and returns that same object on every later read.
        /// </summary>
        private static FRM_IDU_C0_FE_DAL _instance;
        public static FRM_IDU_C0_FE_DAL Instance 
        {
            get { 
                if (_instance == null)
                {
                  _instance = new FRM_IDU_C0_FE_DAL();
                }
                return _instance; 
            }
        }

        /// <summary>
        /// Prepares a JSON value for use between single quotes in SQL by doubling each quote, so
        /// a'b becomes a''b and the literal does not end early.
        /// </summary>
        private static string SqlText(JToken token)
        {
            return token.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Wraps a column name in double quotes so it is read as an SQL identifier, doubling any
        /// double quote inside it: Value becomes "Value" and a"b becomes "a""b".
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
        public bool Save(FRM_IDU_C0_FE entity, string tableName = "FRM_IDU_C0_FE", int? groupId = null)
        {
            try
            {
                // A null entity inserts nothing and reports false instead of throwing.
                if (entity == null)
                {
                    return false;
                }
                // The table name is joined in exactly as passed, so a caller can target another
                // table with the same columns. Every @name in VALUES needs a matching entry in the
                // parameter array below.
                string sql = "INSERT INTO " + tableName + "(DeviceAddress," +
                    "Idu_Run_mode," +
                    "In_out_sign_0," +
                    "In_out_sign_1," +
                    "In_out_sign_2," +
                    "In_out_sign_3," +
                    "In_out_sign_4," +
                    "In_out_sign_5," +
                    "In_out_sign_6," +
                    "Quick_system," +
                    "Idu_fan_run_windscreen1," +
                    "Idu_fan_run_speed1," +
                    "Idu_fan_run_windscreen2," +
                    "Idu_fan_run_speed2," +
                    "Electric_heating_gear," +
                    "T1_wind_temperature," +
                    "T2_evaporimeter_temperature," +
                    "T2_coiler_temperature," +
                    "Ts_setting_temperature," +
                    "Idu_fan_power1," +
                    "Idu_fan_power2," +
                    "Idu_fan_module_temperature1," +
                    "Idu_fan_module_temperature2," +
                    "Idu_fan_current1," +
                    "Idu_fan_current2," +
                    "PFC_IGBT_temperature," +
                    "Idu_fault," +
                    "Idu_fan_drive_fault1," +
                    "Idu_fan_drive_fault2," +
                    "Idu_fan_symbol2," +
                    "Ability," +
                    "Idu_Model_version," +
                    "Idu_Major_version," +
                    "Idu_Drive_version," +
                    "CreateDateTime, " +
                    "DataFrames) " +
                    "VALUES (" +
                    "@DeviceAddress," +
                    "@Idu_Run_mode," +
                    "@In_out_sign_0," +
                    "@In_out_sign_1," +
                    "@In_out_sign_2," +
                    "@In_out_sign_3," +
                    "@In_out_sign_4," +
                    "@In_out_sign_5," +
                    "@In_out_sign_6," +
                    "@Quick_system," +
                    "@Idu_fan_run_windscreen1," +
                    "@Idu_fan_run_speed1," +
                    "@Idu_fan_run_windscreen2," +
                    "@Idu_fan_run_speed2," +
                    "@Electric_heating_gear," +
                    "@T1_wind_temperature," +
                    "@T2_evaporimeter_temperature," +
                    "@T2_coiler_temperature," +
                    "@Ts_setting_temperature," +
                    "@Idu_fan_power1," +
                    "@Idu_fan_power2," +
                    "@Idu_fan_module_temperature1," +
                    "@Idu_fan_module_temperature2," +
                    "@Idu_fan_current1," +
                    "@Idu_fan_current2," +
                    "@PFC_IGBT_temperature," +
                    "@Idu_fault," +
                    "@Idu_fan_drive_fault1," +
                    "@Idu_fan_drive_fault2," +
                    "@Idu_fan_symbol2," +
                    "@Ability," +
                    "@Idu_Model_version," +
                    "@Idu_Major_version," +
                    "@Idu_Drive_version," +
                    "@CreateDateTime, " +
                    "@DataFrames)";
                // Parameters bind by name, so the order of this array is free. CreateDateTime goes
                // in as formatted text rather than a DateTime, and year-first zero-padded text
                // sorts in time order, which the >= and <= string comparisons further down depend
                // on.
                SQLiteParameter[] sqlParamFixed =
                {

                new SQLiteParameter("@DeviceAddress",entity.DeviceAddress),
                new SQLiteParameter("@Idu_Run_mode",entity.Idu_Run_mode),
                new SQLiteParameter("@In_out_sign_0",entity.In_out_sign_0),
                new SQLiteParameter("@In_out_sign_1",entity.In_out_sign_1),
                new SQLiteParameter("@In_out_sign_2",entity.In_out_sign_2),
                new SQLiteParameter("@In_out_sign_3",entity.In_out_sign_3),
                new SQLiteParameter("@In_out_sign_4",entity.In_out_sign_4),
                new SQLiteParameter("@In_out_sign_5",entity.In_out_sign_5),
                new SQLiteParameter("@In_out_sign_6",entity.In_out_sign_6),
                new SQLiteParameter("@Quick_system",entity.Quick_system),
                new SQLiteParameter("@Idu_fan_run_windscreen1",entity.Idu_fan_run_windscreen1),
                new SQLiteParameter("@Idu_fan_run_speed1",entity.Idu_fan_run_speed1),
                new SQLiteParameter("@Idu_fan_run_windscreen2",entity.Idu_fan_run_windscreen2),
                new SQLiteParameter("@Idu_fan_run_speed2",entity.Idu_fan_run_speed2),
                new SQLiteParameter("@Electric_heating_gear",entity.Electric_heating_gear),
                new SQLiteParameter("@T1_wind_temperature",entity.T1_wind_temperature),
                new SQLiteParameter("@T2_evaporimeter_temperature",entity.T2_evaporimeter_temperature),
                new SQLiteParameter("@T2_coiler_temperature",entity.T2_coiler_temperature),
                new SQLiteParameter("@Ts_setting_temperature",entity.Ts_setting_temperature),
                new SQLiteParameter("@Idu_fan_power1",entity.Idu_fan_power1),
                new SQLiteParameter("@Idu_fan_power2",entity.Idu_fan_power2),
                new SQLiteParameter("@Idu_fan_module_temperature1",entity.Idu_fan_module_temperature1),
                new SQLiteParameter("@Idu_fan_module_temperature2",entity.Idu_fan_module_temperature2),
                new SQLiteParameter("@Idu_fan_current1",entity.Idu_fan_current1),
                new SQLiteParameter("@Idu_fan_current2",entity.Idu_fan_current2),
                new SQLiteParameter("@PFC_IGBT_temperature",entity.PFC_IGBT_temperature),
                new SQLiteParameter("@Idu_fault",entity.Idu_fault),
                new SQLiteParameter("@Idu_fan_drive_fault1",entity.Idu_fan_drive_fault1),
                new SQLiteParameter("@Idu_fan_drive_fault2",entity.Idu_fan_drive_fault2),
                new SQLiteParameter("@Idu_fan_symbol2",entity.Idu_fan_symbol2),
                new SQLiteParameter("@Ability",entity.Ability),
                new SQLiteParameter("@Idu_Model_version",entity.Idu_Model_version),
                new SQLiteParameter("@Idu_Major_version",entity.Idu_Major_version),
                new SQLiteParameter("@Idu_Drive_version",entity.Idu_Drive_version),
                new SQLiteParameter("@CreateDateTime",entity.CreateDateTime.ToString("yyyy-MM-dd HH:mm:ss")),
                new SQLiteParameter("@DataFrames", entity.DataFrames)
                };
                // The affected-row count from the helper becomes success when it is at least 1. A
                // single-row insert normally reports 1.
                return SQLiteHelper.Db.ExcuteNonQuery(sql, sqlParamFixed) >= 1;
            }
            catch (Exception e)
            {
                // The error is logged with its exception and then rethrown, so callers see the
                // failure rather than a false result.
                log.Error("Save the FRM IDU C0_FE data failed.", e);
                throw e;
            }

        }
        /// <summary>
        /// Returns the largest DataFrames value in the table. An empty table gives 0 because IFNULL
        /// replaces the NULL that MAX yields for no rows. An error is logged and also mapped to 0,
        /// so callers cannot tell failure from an empty table.
        /// </summary>
        public int GetMaxFrames()
        {
            try
            {
                int maxFrame = 0;
                string sql = $"select IFNULL(MAX(DataFrames),0) from FRM_IDU_C0_FE";
                SQLiteDataReader reader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                // An aggregate without GROUP BY yields exactly one row, so this loop runs once.
                while (reader.Read())
                {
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
        /// Counts the rows in an optional CreateDateTime range into count, then returns an open
        /// reader over those rows. The caller owns the reader and must close it. The JSON condition
        /// may carry sDate and eDate, and each bound is inclusive and compared as text.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition, ref int count)
        {
            try
            {
                string sqlwhere = string.Empty;
                JObject obj = JsonUtil.ToJObject(condition);
                // Each bound adds its own clause only when IsEmpty reports a value. With only
                // eDate set, the query ends in where 1=1 and CreateDateTime <='...'. The 1=1 lets
                // every clause start with and.
                if (!obj["sDate"].IsEmpty())
                {
                    sqlwhere += $"and CreateDateTime >='{SqlText(obj["sDate"])}'";
                }
                if (!obj["eDate"].IsEmpty())
                {
                    sqlwhere += $"and CreateDateTime <='{SqlText(obj["eDate"])}'";
                }
                // COUNT of a named column skips rows where that column is NULL, so count covers
                // only rows that have an Idu_Run_mode value.
                string sql = "SELECT COUNT(Idu_Run_mode) AS count from FRM_IDU_C0_FE where 1=1 " + sqlwhere;
                SQLiteDataReader numReader = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                while (numReader.Read())
                {
                    // COUNT always returns one row, so count is assigned even when nothing
                    // matches, in which case it becomes 0.
                    count = numReader.GetInt32(0);
                }
                numReader.Close();
                // CreateDateTime is listed before *, so it sits at ordinal 0 and also appears
                // again among the table's own columns.
                sql = "select CreateDateTime,* from FRM_IDU_C0_FE where 1=1 " + sqlwhere;
                return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Despite its name, yields at most one row: the newest record by CreateDateTime inside the
        /// optional sDate/eDate range from the JSON condition. It yields an empty table when
        /// nothing matches.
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
                // Sorting descending and then LIMIT 1 keeps only the latest record in range.
                string sql = "select * from FRM_IDU_C0_FE where 1=1 " + sqlwhere + " order by CreateDateTime DESC LIMIT 1";
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// query historical data from device
        /// </summary>
        /// <returns></returns>
        public DataTable QueryHistoricalData()
        {
            // Returns every row of the table, with no filter or ordering.
            try
            {
                // sql statement
                string sql = "SELECT * FROM FRM_IDU_C0_FE";
                return SQLiteHelper.Db.GetTable(sql);
            }
            catch (Exception ex)
            {
                log.Error("Query data failed.", ex);
                throw ex;
            }
        }
        /// <summary>
        /// Returns a two-column time series, with CreateDateTime as TimeStamp and the chosen column
        /// as Value. Only rows whose timestamp lies between startTime and endTime, both inclusive,
        /// are included.
        /// </summary>
        public DataTable QueryHistoricalData(string fieldName, DateTime startTime, DateTime endTime)
        {
            try
            {
                // sql statement
                string sql = string.Format("SELECT CreateDateTime as TimeStamp,{0} as Value FROM FRM_IDU_C0_FE where CreateDateTime >= '{1}' and CreateDateTime <= '{2}'",
                    QuoteIdentifier(fieldName), startTime.ToString("yyyy-MM-dd HH:mm:ss"), endTime.ToString("yyyy-MM-dd HH:mm:ss"));
                // Both bounds are formatted exactly as Save writes CreateDateTime, so the text
                // comparison lines up with stored values.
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
        public List<FRM_IDU_C0_FE> QueryData(string condition)
        {
            try
            {
                 
                string sqlwhere = string.Empty;
                // The DataFrames key of the JSON condition selects one frame number. Without that
                // key, every row is returned.
                JObject obj = JsonUtil.ToJObject(condition);
    
                if (!obj["DataFrames"].IsEmpty())
                {
                    // The token is cast to long before it is written into the SQL, so only a
                    // number reaches the query. A value that cannot convert throws, and is logged
                    // and rethrown below.
                    sqlwhere += $" and DataFrames = {(long)obj["DataFrames"]}";
                }
               
                string sql = "select * from FRM_IDU_C0_FE where 1=1 " + sqlwhere;
                // GetEntities maps each row of the result onto a FRM_IDU_C0_FE instance.
                return SQLiteHelper.Db.GetTable(sql).GetEntities<FRM_IDU_C0_FE>();
            }
            catch(Exception e)
            {
                log.Error("Query data from FRM_IDU_C0_FE table failed.", e);
                throw e;
            }
        }
    }
}
