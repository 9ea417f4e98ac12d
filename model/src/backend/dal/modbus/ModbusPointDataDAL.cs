/*
 * Reads and writes Modbus point definitions and their sampled values in SQLite through
 * SQLiteHelper, which offers two databases. ConfigDb holds the point definitions for the current
 * protocol version. Db, used on the history paths, holds a copy of the definitions plus the
 * recorded values. Definitions are replaced in bulk by a delete-then-insert in one transaction,
 * edited by Id, and read back filtered by Operate, where 0 is read, 1 is write and 2 is both, as
 * the export query shows. Sampled values go either as one row per point into ModbusDevicePointData
 * or as one wide row per frame into ModbusRtuPointData, and the query methods build WHERE clauses
 * from a JSON condition string. Most methods log and swallow errors, returning null, empty or
 * default values, while InsertDb, GetAnyCol and GetModbusRtuData rethrow.
 */
using log4net;
using Ms.Common.DBHelper;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using helper;
using model;
using util;
using System;
using System.Data.Common;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace backend.dal.modbus
{
    /// <summary>
    /// The class holds no instance state, so every call works directly on the static SQLiteHelper
    /// connections and the current SystemInfo protocol version.
    /// </summary>
    public class ModbusPointDataDAL
    {

        private static ILog log = LogManager.GetLogger("ModbusPointDataDAL");

        /// <summary>
        /// Created lazily on the first read of Instance, with a plain null check and no lock.
        /// </summary>
        private static ModbusPointDataDAL _instance;
        public static ModbusPointDataDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ModbusPointDataDAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: it's becomes
        /// it''s. A null value gives null, which string.Format then writes as an empty string.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value?.ToString().Replace("'", "''");
        }

        /// <summary>
        /// If the delete fails, the transaction is rolled back here.
        /// </summary>
        public void DeleteModbusRtuPoints()
        {
            try
            {
                SQLiteHelper.ConfigDb.BeginTran();
                // Removes only rows whose protocolVersion equals the current system version, so
                // definitions stored for other versions stay. Errors are logged and not rethrown,
                // so the caller cannot tell a failed delete from a successful one.
                string sql = string.Format("DELETE FROM ModbusDevicePoint WHERE protocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
                SQLiteHelper.ConfigDb.ExcuteNonQuery(sql);
                SQLiteHelper.ConfigDb.CommitTran();
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace.ToString(), ex);
                SQLiteHelper.ConfigDb.RollBackTran();
            }
        }

        /// <summary>
        /// Replaces the current version's point definitions with the given list. The delete and all
        /// inserts run in one ConfigDb transaction, so any failing row rolls back everything and
        /// the old definitions remain. An empty list just clears the current version.
        /// </summary>
        public void Insert(List<ModbusDevicePointInfo> modbusConfigList)
        {
            // BeginTran sits outside the try, so a failure to open the transaction propagates to
            // the caller instead of being logged.
            SQLiteHelper.ConfigDb.BeginTran();
            try
            {
                string sql = string.Format("DELETE FROM ModbusDevicePoint WHERE protocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
                SQLiteHelper.ConfigDb.ExcuteNonQuery(sql);

                // The stored protocolVersion comes from each item, not from SystemInfo. Rows whose
                // item version differs from the current one are therefore not removed by the next
                // Insert and not returned by the version-filtered reads.
                sql = "INSERT INTO ModbusDevicePoint(Id, DeviceName, SlavedId, FunctionCode, RegisterAddress, RegisterAddressBit, DataType, Factor, ParametersName, isvisible, metric, imperial, colors, minValue, maxValue, chartVisible, viewVisible, protocolVersion, area, sort, yAxisArea, Operate, Formula, CollectMode,Ip,Port) VALUES(@Id, @DeviceName, @SlavedId, @FunctionCode, @RegisterAddress, @RegisterAddressBit, @DataType, @Factor, @ParametersName, @isvisible, @metric, @imperial, @colors, @minValue, @maxValue, @chartVisible,  @viewVisible, @protocolVersion, @area, @sort, @yAxisArea, @Operate, @Formula, @CollectMode, @Ip,@Port)";
                foreach (var item in modbusConfigList)
                {
                    SQLiteParameter[] parameters ={
                        new SQLiteParameter("@Id", item.Id),
                        new SQLiteParameter("@DeviceName", item.DeviceName),                       
                        new SQLiteParameter("@SlavedId",item.SlavedId),
                        new SQLiteParameter("@FunctionCode", item.FunctionCode),
                        new SQLiteParameter("@RegisterAddress", item.RegisterAddress),
                        new SQLiteParameter("@RegisterAddressBit",item.RegisterAddressBit),
                        new SQLiteParameter("@DataType",item.DataType),
                        new SQLiteParameter("@Factor", item.Factor),
                        new SQLiteParameter("@ParametersName", item.ParametersName),
                        new SQLiteParameter("@isvisible", item.IsVisible),
                        new SQLiteParameter("@metric",item.Metric),
                        new SQLiteParameter("@imperial",item.Imperial),
                        new SQLiteParameter("@colors", item.Colors),
                        new SQLiteParameter("@minValue", item.MinValue),
                        new SQLiteParameter("@maxValue", item.MaxValue),
                        new SQLiteParameter("@chartVisible", item.ChartVisible),
                        new SQLiteParameter("@viewVisible", item.ViewVisible),
                        new SQLiteParameter("@protocolVersion", item.ProtocolVersion),
                        new SQLiteParameter("@area", item.Area),
                        new SQLiteParameter("@sort", item.Sort),
                        new SQLiteParameter("@yAxisArea", item.YAxisArea),
                        new SQLiteParameter("@Operate", item.Operate),
                        new SQLiteParameter("@Formula", item.Formula),
                        new SQLiteParameter("@CollectMode", item.CollectMode),
                        new SQLiteParameter("@Ip", item.Ip),
                        new SQLiteParameter("@Port", item.Port),
                    };
                    SQLiteHelper.ConfigDb.ExcuteNonQuery(sql, parameters);
                }
                SQLiteHelper.ConfigDb.CommitTran();
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace.ToString(), ex);
                SQLiteHelper.ConfigDb.RollBackTran();
            }
        }

        /// <summary>
        /// Reads every row from whichever database the caller passes, with no protocol-version or
        /// Operate filter, and maps columns to properties through ConverterUtil. Returns null on
        /// any error rather than an empty list.
        /// </summary>
        public List<ModbusDevicePointInfo> GetModbusDevicePointData(DbHelper dbHelper)
        {
            try
            {
                string sql = "select * from ModbusDevicePoint";
                DataTable dt = dbHelper.GetTable(sql);
                return ConverterUtil<ModbusDevicePointInfo>.FillModel(dt);
            }
            catch (Exception e)
            {
                log.Error(e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns readable points (Operate 0 for read-only or 2 for read/write) of the current
        /// protocol version. With isHistory the rows come from Db, after a sqlite_master check for
        /// the table; otherwise they come from ConfigDb. The result is never null: a missing table,
        /// no rows or an error all give an empty list.
        /// </summary>
        public List<ModbusDevicePointInfo> GetParameterData(bool isHistory = false)
        {
            List<ModbusDevicePointInfo> modbusDevicePointInfos = new List<ModbusDevicePointInfo>();
            try
            {
                DataTable dt;
                string sql = string.Format("select * from ModbusDevicePoint where Operate in (0,2) and ProtocolVersion = {0}", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion));
                if (isHistory)
                {
                    bool tableExists = SQLiteHelper.Db.Exists("select 1 from sqlite_master WHERE name = 'ModbusDevicePoint'");
                    if (!tableExists)
                    {
                        return modbusDevicePointInfos;
                    }
                    dt = SQLiteHelper.Db.GetTable(sql);
                }
                else
                {
                    dt = SQLiteHelper.ConfigDb.GetTable(sql);
                }

                // FillModel is called only when rows exist; otherwise the empty list created above
                // is returned unchanged.
                if (dt.Rows.Count > 0)
                {
                    modbusDevicePointInfos = ConverterUtil<ModbusDevicePointInfo>.FillModel(dt);
                }
                return modbusDevicePointInfos;
            }
            catch (Exception e)
            {
                log.Error(e);
                log.Error(e.StackTrace);
                return modbusDevicePointInfos;
            }
        }

        /// <summary>
        /// Writes the editable display and collection settings of each item back by Id, restricted
        /// to the current protocol version; name, register, factor and formula columns are not
        /// touched. An Id with no matching row updates nothing and raises no error. All items share
        /// one transaction on the chosen database, so one failure rolls back the whole batch and is
        /// only logged.
        /// </summary>
        public void Update(List<ModbusDevicePointInfo> modbusDevicePointInfos,bool isHistory = false)
        {
            DbHelper dbHelper;
            if (isHistory)
            {
                dbHelper = SQLiteHelper.Db;
            }
            else
            {
                dbHelper = SQLiteHelper.ConfigDb;
            }
            try
            {
                dbHelper.BeginTran();
                // HiLightTag is set here but is not among the columns Insert and InsertDb write,
                // so this method is the only place in this class that stores it.
                string sql = string.Format("UPDATE ModbusDevicePoint SET IsVisible=@IsVisible, ChartVisible=@ChartVisible, MinValue=@MinValue, MaxValue=@MaxValue, Area=@Area, Sort=@Sort, YAxisArea=@YAxisArea, Imperial=@Imperial, Metric=@Metric, DataType=@DataType, CollectMode=@CollectMode, HiLightTag = @HiLightTag WHERE Id = @Id and ProtocolVersion = {0}", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion));

                foreach (var item in modbusDevicePointInfos)
                {
                    SQLiteParameter[] parameters ={
                            new SQLiteParameter("@Id", item.Id),
                            new SQLiteParameter("@IsVisible", item.IsVisible),
                            new SQLiteParameter("@ChartVisible", item.ChartVisible),
                            new SQLiteParameter("@MinValue", item.MinValue),
                            new SQLiteParameter("@MaxValue", item.MaxValue),
                            new SQLiteParameter("@Area", item.Area),
                            new SQLiteParameter("@Sort", item.Sort),                           
                            new SQLiteParameter("@YAxisArea", item.YAxisArea),
                            new SQLiteParameter("@Imperial", item.Imperial),
                            new SQLiteParameter("@Metric", item.Metric),
                            new SQLiteParameter("@DataType", item.DataType),
                            new SQLiteParameter("@CollectMode", item.CollectMode),
                            new SQLiteParameter("@HiLightTag", item.HiLightTag),
                        };
                    dbHelper.ExcuteNonQuery(sql, parameters);
                }
                dbHelper.CommitTran();
            }
            catch (Exception e)
            {
                log.Error(e);
                dbHelper.RollBackTran();
            }
        }

        /// <summary>
        /// Writes one ModbusDevicePointData row per point value. data maps a slave id to a
        /// Dictionary&lt;string, object&gt; of point id to value. No transaction is opened here, so
        /// if one insert throws, the rows written earlier stay, the rest of the batch is dropped,
        /// and the error is only logged.
        /// </summary>
        public void InsertPointData(Dictionary<int, object> data, int frames, DateTime dateTime)
        {
            if (data == null)
            {
                return;
            }
            try
            {
                string sqlString = "INSERT INTO ModbusDevicePointData (SlavedId, Id, Value, ErrorCode, DataFrames, CreateDateTime) VALUES(@SlavedId, @Id, @Value,@ErrorCode, @DataFrames, @CreateDateTime);";
                foreach (var kvp in data)
                {

                    // Only a Dictionary<string, object> value is read; any other object stored
                    // under a slave id adds no rows.
                    if (kvp.Value is Dictionary<string, object> dict)
                    {
                        foreach (var entry in dict)
                        {
                            object obj = entry.Value;
                            // Numeric readings qualify only as boxed double or int, so a float,
                            // long or decimal value is stored neither here nor in the string
                            // branch below. The ErrorCode column gets an empty string for these
                            // rows.
                            if (obj is double || obj is int)
                            {
                                // Timestamps are stored as zero-padded text in yyyy-MM-dd
                                // HH:mm:ss.fff form, for example 14:05:09.042 for the time part.
                                // That layout lets the text comparisons in GetAnyCol and
                                // GetDataTime order the rows correctly.
                                SQLiteParameter[] parameters ={
                                 new SQLiteParameter("@SlavedId",kvp.Key),
                                 new SQLiteParameter("@Id", entry.Key),
                                 new SQLiteParameter("@Value", entry.Value),
                                 new SQLiteParameter("@ErrorCode", string.Empty),
                                 new SQLiteParameter("@DataFrames", frames),
                                 new SQLiteParameter("@CreateDateTime", Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd HH:mm:ss.fff"))
                                };
                                SQLiteHelper.Db.ExcuteNonQuery(sqlString, parameters);
                            }

                            // A string value is treated as an error reading: it goes into
                            // ErrorCode, and the @Value parameter is built with only a DbType and
                            // no value assigned.
                            if (obj is string)
                            {
                                SQLiteParameter[] parameters ={
                                 new SQLiteParameter("@SlavedId",kvp.Key),
                                 new SQLiteParameter("@Id", entry.Key),
                                 new SQLiteParameter("@Value",DbType.AnsiString),
                                 new SQLiteParameter("@ErrorCode", entry.Value),
                                 new SQLiteParameter("@DataFrames", frames),
                                 new SQLiteParameter("@CreateDateTime", Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd HH:mm:ss.fff"))
                                };
                                SQLiteHelper.Db.ExcuteNonQuery(sqlString, parameters);
                            }
                        }
                    }

                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Returns all stored readings for one point id, matched as a quoted text literal after
        /// EscapeSql doubles its quotes. Returns null on error.
        /// </summary>
        public List<ModbusDevicePointData> QueryHistoricalData(string value)
        {
            try
            {
                string sql = "select * from ModbusDevicePointData where id = '" + EscapeSql(value) + "'";
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                return ConverterUtil<ModbusDevicePointData>.FillModel(dt);
            }
            catch (Exception e)
            {
                log.Error(e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns writable points (Operate 1 for write-only or 2 for read/write) of the current
        /// version from ConfigDb, or null on error.
        /// </summary>
        public List<ModbusDevicePointInfo> GetControllDataList()
        {
            try
            {
                string sql = string.Format("select * from ModbusDevicePoint where Operate in (1,2) and ProtocolVersion = {0}", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion));
                DataTable dt = SQLiteHelper.ConfigDb.GetTable(sql);
                return ConverterUtil<ModbusDevicePointInfo>.FillModel(dt);
            }
            catch (Exception e)
            {
                log.Error(e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Builds a filtered query over ModbusDevicePointData from a JSON condition with optional
        /// sDate, eDate, slavedId and frames keys; each present key appends one AND clause. For
        /// example, {"slavedId":3,"frames":12} gives where 1=1 and slavedId =3 and DataFrames = 12.
        /// Dates are compared as text, so they must use the stored CreateDateTime layout. The open
        /// reader is handed to the caller, who must close it, and errors are rethrown.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            try
            {
                string appendString = string.Empty;
                JObject jObject = JsonUtil.ToJObject(condition);
                if (!jObject["sDate"].IsEmpty())
                {
                    appendString += string.Format("and CreateDateTime >='{0}'", EscapeSql(jObject["sDate"]));
                }
                if (!jObject["eDate"].IsEmpty())
                {
                    appendString += string.Format("and CreateDateTime <='{0}'", EscapeSql(jObject["eDate"]));
                }
                if (!jObject["slavedId"].IsEmpty())
                {
                    // slavedId and frames go through Convert.ToInt64 rather than quoting, so a
                    // non-numeric value throws and the exception reaches the caller.
                    appendString += string.Format("and slavedId ={0}", Convert.ToInt64(jObject["slavedId"]));
                }
                if (!jObject["frames"].IsEmpty())
                {
                    appendString += string.Format(" and DataFrames = {0}", Convert.ToInt64(jObject["frames"]));
                }

                // CreateDateTime is listed before the asterisk, so it is column 0 of the reader
                // and also appears again among the table's own columns. The 1=1 lets every
                // appended clause start with and.
                string sql = "select CreateDateTime,* from ModbusDevicePointData where 1=1 " + appendString;
                return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Applies the same pattern to the wide ModbusRtuPointData table written by InsertData,
        /// with frames as the only filter. The caller owns the reader and must close it.
        /// </summary>
        public SQLiteDataReader GetModbusRtuData(string condition)
        {
            try
            {
                string appendString = string.Empty;
                JObject jObject = JsonUtil.ToJObject(condition);
                if (!jObject["frames"].IsEmpty())
                {
                    appendString += string.Format(" and DataFrames = {0}", Convert.ToInt64(jObject["frames"]));
                }

                string sql = "select CreateDateTime,* from ModbusRtuPointData where 1=1 " + appendString;
                return (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Reads readable points (Operate 0 or 2) from Db with no protocol-version filter,
        /// optionally narrowed by slavedId from a JSON condition; an empty condition skips parsing.
        /// Unlike GetParameterData, it returns null both when no rows match and on error.
        /// </summary>
        public List<ModbusDevicePointInfo> QueryAllData_dataFiles(string condition = "")
        {
            try
            {
                string appendString = string.Empty;
                if (!string.IsNullOrEmpty(condition))
                {
                    JObject dataJsonObj = JsonUtil.ToJObject(condition);

                    if (!dataJsonObj["slavedId"].IsEmpty())
                    {
                        appendString += string.Format(" and slavedId ={0}", Convert.ToInt64(dataJsonObj["slavedId"]));
                    }
                }

                string sql = "select * from ModbusDevicePoint where Operate in (0,2) " + appendString;
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                if (dt.Rows.Count > 0)
                {
                    return ConverterUtil<ModbusDevicePointInfo>.FillModel(dt);
                }
                return null;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Appends the given definitions to Db inside an explicit transaction object, and nothing
        /// is deleted first. A null list returns before any transaction starts. Failures roll back,
        /// are logged and are rethrown, so unlike Insert the caller must handle them.
        /// </summary>
        public void InsertDb(List<ModbusDevicePointInfo> expParameterList)
        {
            try
            {
                if (expParameterList == null)
                {
                    return;
                }

                // The transaction is passed into every ExcuteNonQuery call and is committed or
                // rolled back on this object directly. The ConfigDb methods instead use the
                // helper's BeginTran, CommitTran and RollBackTran calls.
                var tran = SQLiteHelper.Db.BeginTran();
                try
                {
                    string sql = "INSERT INTO ModbusDevicePoint(Id, DeviceName,SlavedId, FunctionCode, RegisterAddress, RegisterAddressBit, DataType, Factor, ParametersName, isvisible, metric, imperial, colors, minValue, maxValue, chartVisible,  viewVisible, protocolVersion, area, sort, yAxisArea, Operate, Formula, CollectMode, Ip, Port) VALUES(@Id, @DeviceName, @SlavedId, @FunctionCode, @RegisterAddress, @RegisterAddressBit, @DataType, @Factor, @ParametersName, @isvisible, @metric, @imperial, @colors, @minValue, @maxValue, @chartVisible,  @viewVisible, @protocolVersion, @area, @sort, @yAxisArea, @Operate, @Formula, @CollectMode, @Ip, @Port)";
                    foreach (var item in expParameterList)
                    {
                        SQLiteParameter[] parameters ={
                      new SQLiteParameter("@Id", item.Id),
                      new SQLiteParameter("@DeviceName", item.DeviceName),
                      new SQLiteParameter("@SlavedId",item.SlavedId),
                      new SQLiteParameter("@FunctionCode", item.FunctionCode),
                      new SQLiteParameter("@RegisterAddress", item.RegisterAddress),
                      new SQLiteParameter("@RegisterAddressBit",item.RegisterAddressBit),
                      new SQLiteParameter("@DataType",item.DataType),
                      new SQLiteParameter("@Factor", item.Factor),
                      new SQLiteParameter("@ParametersName", item.ParametersName),
                      new SQLiteParameter("@isvisible", item.IsVisible),
                      new SQLiteParameter("@metric",item.Metric),
                      new SQLiteParameter("@imperial",item.Imperial),
                      new SQLiteParameter("@colors", item.Colors),
                      new SQLiteParameter("@minValue", item.MinValue),
                      new SQLiteParameter("@maxValue", item.MaxValue),
                      new SQLiteParameter("@chartVisible", item.ChartVisible),
                      new SQLiteParameter("@viewVisible", item.ViewVisible),
                      new SQLiteParameter("@protocolVersion", item.ProtocolVersion),
                      new SQLiteParameter("@area", item.Area),
                      new SQLiteParameter("@sort", item.Sort),
                      new SQLiteParameter("@yAxisArea", item.YAxisArea),
                      new SQLiteParameter("@Operate", item.Operate),
                      new SQLiteParameter("@Formula", item.Formula),
                      new SQLiteParameter("@CollectMode", item.CollectMode),
                      new SQLiteParameter("@Ip", item.Ip),
                      new SQLiteParameter("@Port", item.Port),
                  };
                        SQLiteHelper.Db.ExcuteNonQuery(sql, tran, parameters);
                    }
                    tran.Commit();
                }
                catch (Exception ex)
                {
                    // The inner catch rolls back and rethrows, so the outer catch logs the same
                    // exception and rethrows it once more.
                    tran.Rollback();
                    throw ex;
                }
            }
            catch (Exception e)
            {
                log.Error(e);
                log.Error(e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// IFNULL turns the empty-table case into zeros, so a table with no readings gives (0, 0),
        /// the same pair returned on error, and callers cannot tell the two apart. The aggregate
        /// yields exactly one row, so the loop body runs once.
        /// </summary>
        public (int dataFrameMin, int dataFrameMax) GetDataFrames()
        {
            int dataFrameMin = 0;
            int dataFrameMax = 0;
            try
            {
                string sql = "select IFNULL(MIN(dataFrames),0),IFNULL(MAX(dataFrames),0) from ModbusDevicePointData";
                SQLiteDataReader sdr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                while (sdr.Read())
                {
                    dataFrameMin = sdr.GetInt32(0);
                    dataFrameMax = sdr.GetInt32(1);
                }
                sdr.Close();
                return (dataFrameMin, dataFrameMax);
            }
            catch (Exception e)
            {
                log.Error(e);
                return (0, 0);
            }
        }

        /// <summary>
        /// Without IFNULL, an empty table gives DBNull for both aggregates. DBNull.ToString() is an
        /// empty string, which leaves both results null. Otherwise the earliest and latest
        /// CreateDateTime are returned as their stored text.
        /// </summary>
        public (string minTime, string maxTime) GetMonitorTime()
        {
            string minTime = null;
            string maxTime = null;
            try
            {
                string sql = "select MIN(CreateDateTime),MAX(CreateDateTime) from ModbusDevicePointData";
                SQLiteDataReader sdr = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                while (sdr.Read())
                {
                    object o = sdr.GetValue(0);
                    if (!o.ToString().IsEmpty())
                    {
                        minTime = o.ToString();
                    }
                    object o1 = sdr.GetValue(1);
                    if (!o1.ToString().IsEmpty())
                    {
                        maxTime = o1.ToString();
                    }
                }
                sdr.Close();
                return (minTime, maxTime);
            }
            catch (Exception e)
            {
                log.Error(e);
                return (null, null);
            }
        }

        /// <summary>
        /// Finds the earliest and latest CreateDateTime within the optional sDate and eDate bounds
        /// from the JSON condition and writes them to the ref arguments. The aggregate always
        /// returns one row, so when nothing matches, both are set to empty strings through
        /// DBNull.ToString(). On error they keep the caller's values.
        /// </summary>
        public void GetDataTime(string condition, ref string sDate, ref string eDate)
        {
            try
            {
                string appendString = string.Empty;
                JObject jObject = JsonUtil.ToJObject(condition);
                if (!jObject["sDate"].IsEmpty())
                {
                    appendString += string.Format(" and CreateDateTime >='{0}'", EscapeSql(jObject["sDate"]));
                }
                if (!jObject["eDate"].IsEmpty())
                {
                    appendString += string.Format(" and CreateDateTime <='{0}'", EscapeSql(jObject["eDate"]));
                }

                string sql = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from ModbusDevicePointData where 1=1 " + appendString;
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                if (dt != null && dt.Rows.Count > 0)
                {
                    sDate = dt.Rows[0]["sDate"].ToString();
                    eDate = dt.Rows[0]["eDate"].ToString();
                }
            }
            catch (Exception e)
            {
                log.Error(e.Message, e);
            }
        }

        /// <summary>
        /// With isHistory, it first checks sqlite_master in Db, so a database without the table
        /// gives false instead of an error, and then tests for any row of any protocol version.
        /// Otherwise it checks ConfigDb for a row of the current version. There is no try here, so
        /// database errors reach the caller.
        /// </summary>
        public bool IsExistModbusPoint(bool isHistory = false)
        {
            if (isHistory)
            {
                bool tableExists = SQLiteHelper.Db.Exists("select 1 from sqlite_master WHERE name = 'ModbusDevicePoint'");
                if (!tableExists)
                {
                    return false;
                }
                return SQLiteHelper.Db.Exists("select 1 from ModbusDevicePoint");
            }
            else
            {
                return SQLiteHelper.ConfigDb.Exists(string.Format("select 1 from ModbusDevicePoint where ProtocolVersion = {0}", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion)));
            }
        }

        /// <summary>
        /// Returns the current version's definitions with export columns, mapping Operate to text:
        /// 0 gives R, 1 gives W, and any other value, including 2, gives R/W. On error, an empty
        /// DataTable with no columns is returned instead of null.
        /// </summary>
        public DataTable GetExportTemplateData()
        {
            DataTable dtParameters = new DataTable();
            try
            {
                string sql = string.Format("select SlavedId,FunctionCode,RegisterAddress,RegisterAddressBit,DataType,Factor,Metric,Imperial,ParametersName,MinValue,MaxValue,CASE WHEN Operate = 0 THEN 'R' WHEN Operate = 1 THEN 'W' ELSE 'R/W' END AS Operate,DeviceName,Formula,Ip,Port from ModbusDevicePoint where ProtocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
                dtParameters = SQLiteHelper.ConfigDb.GetTable(sql);
                return dtParameters;
            }
            catch (Exception exc)
            {
                log.Error(exc);                
                return dtParameters;
            }
        }

        public void InsertData(List<ModbusDevicePointInfo> pointInfos, int DataFrames, DateTime dateTime)
        {
            try
            {

                List<string> columnList = new List<string>();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                foreach (ModbusDevicePointInfo item in pointInfos)
                {
                    // Ids are written into the SQL unquoted as column names, so each must be a
                    // valid identifier that exists as a column. With an empty list, the column
                    // list starts with a comma and the statement fails, and that failure is only
                    // logged.
                    columnList.Add(item.Id);
                    parameters.Add(new SQLiteParameter("@" + item.Id, item.Value));
                }

                // These two parameters are added after the point parameters, so the placeholders
                // joined from the list come out in the same order as the column list.
                parameters.Add(new SQLiteParameter("@DataFrames", DataFrames));
                // The timestamp is stored with seconds precision here, unlike the millisecond text
                // that InsertPointData writes.
                parameters.Add(new SQLiteParameter("@CreateDateTime", Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd HH:mm:ss")));

                string sql = "insert into ModbusRtuPointData ({0},DataFrames, CreateDateTime) VALUES({1})";
                SQLiteHelper.Db.ExcuteNonQuery(string.Format(sql, string.Join(",", columnList), string.Join(",", parameters.Select(s => s.ParameterName).ToList())), parameters.ToArray());
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
    }
}
