/*
 * Keeps Modbus TCP point definitions (ModbusTcpDevicePoint) and their sampled values
 * (ModbusTcpDevicePointData) in two SQLite databases. SQLiteHelper.ConfigDb holds point
 * configuration, filtered by the current SystemInfo protocol version. SQLiteHelper.Db holds
 * recorded values and also a copy of the point definitions, used when isHistory is set or by
 * InsertDb and QueryAllData_dataFiles. List writes run inside one transaction per call, so a
 * failing row undoes the whole batch. Most reads log failures and return null, an empty list or
 * zeros instead of throwing. Query filters come from optional keys in a JSON condition string,
 * escaped by SqlText and SqlNumber and appended after "where 1=1".
 */
using helper;
using model;
using util;
using log4net;
using Ms.Common.DBHelper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Security.AccessControl;

namespace modbus
{
    public class ModbusTcpPointDataDAL
    {
        /// <summary>
        /// Shared logger; most catch blocks below write the exception or its stack trace here.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger("ModbusTcpPointDataDAL");

        private static ModbusTcpPointDataDAL _instance;

        /// <summary>
        /// Created on the first read and then reused for every call.
        /// </summary>
        public static ModbusTcpPointDataDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ModbusTcpPointDataDAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 删除模块数据
        /// </summary>
        public void DeleteModbusTcpPoints()
        {
            // Removes only the current protocol version's points from ConfigDb; points of other
            // versions stay. On failure the delete is rolled back and logged, and the caller is
            // not told.
            try
            {
                SQLiteHelper.ConfigDb.BeginTran();
                // The version is formatted as an integer, so it needs no quoting.
                string sql = string.Format("DELETE FROM ModbusTcpDevicePoint WHERE protocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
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
        /// 插入模块数据
        /// </summary>
        /// <param name="modbusConfigList"></param>
        public void Insert(List<ModbusDevicePointInfo> modbusConfigList)
        {
            // Replaces the current version's point set. The delete and every insert share one
            // transaction, so if any row fails, the earlier rows are kept as they were.
            try
            {
                SQLiteHelper.ConfigDb.BeginTran();
               
                // Clearing first makes the list the whole set for this version instead of adding
                // to it. Inserted rows take each item's own ProtocolVersion, so an item carrying
                // another version is not removed by the next call.
                string sql = string.Format("DELETE FROM ModbusTcpDevicePoint WHERE protocolVersion = {0}", SystemInfo.Instance.ProtocolVersion.ToInt());
                SQLiteHelper.ConfigDb.ExcuteNonQuery(sql);

                sql = "INSERT INTO ModbusTcpDevicePoint(Id, Ip, Port, DeviceName, SlavedId, FunctionCode, RegisterAddress, RegisterAddressBit, DataType, Factor, ParametersName, isvisible, metric, imperial, colors, minValue, maxValue, chartVisible,  viewVisible, protocolVersion, area, sort, yAxisArea, Operate, CollectMode) VALUES(@Id, @Ip, @Port,@DeviceName, @SlavedId, @FunctionCode, @RegisterAddress, @RegisterAddressBit, @DataType, @Factor, @ParametersName, @isvisible, @metric, @imperial, @colors, @minValue, @maxValue, @chartVisible,  @viewVisible, @protocolVersion, @area, @sort, @yAxisArea, @Operate, @CollectMode)";
                // An empty list deletes the version's points and commits nothing new. A null list
                // throws here, which rolls back the delete.
                foreach (ModbusDevicePointInfo item in modbusConfigList)
                {
                    SQLiteParameter[] sqlParameters = new SQLiteParameter[] {
                    new SQLiteParameter("@Id",item.Id),
                    new SQLiteParameter("@Ip",item.Ip),
                    new SQLiteParameter("@Port",item.Port),
                    new SQLiteParameter("@DeviceName",item.DeviceName),
                    new SQLiteParameter("@SlavedId",item.SlavedId),
                    new SQLiteParameter("@FunctionCode",item.FunctionCode),
                    new SQLiteParameter("@RegisterAddress",item.RegisterAddress),
                    new SQLiteParameter("@RegisterAddressBit",item.RegisterAddressBit),
                    new SQLiteParameter("@DataType",item.DataType),
                    new SQLiteParameter("@Factor",item.Factor),
                    new SQLiteParameter("@ParametersName",item.ParametersName),
                    new SQLiteParameter("@isvisible",item.IsVisible),
                    new SQLiteParameter("@metric",item.Metric),
                    new SQLiteParameter("@imperial",item.Imperial),
                    new SQLiteParameter("@colors",item.Colors),
                    new SQLiteParameter("@minValue",item.MinValue),
                    new SQLiteParameter("@maxValue",item.MaxValue),
                    new SQLiteParameter("@chartVisible",item.ChartVisible),
                    new SQLiteParameter("@viewVisible",item.ViewVisible),
                    new SQLiteParameter("@protocolVersion",item.ProtocolVersion),
                    new SQLiteParameter("@area",item.Area),
                    new SQLiteParameter("@sort",item.Sort),
                    new SQLiteParameter("@yAxisArea",item.YAxisArea),
                    new SQLiteParameter("@Operate",item.Operate),
                    new SQLiteParameter("@CollectMode",item.CollectMode),
                    };
                    // The same SQL text runs once per item with a fresh parameter array.
                    SQLiteHelper.ConfigDb.ExcuteNonQuery(sql, sqlParameters);
                }
                SQLiteHelper.ConfigDb.CommitTran();
                
            }
            catch (Exception ex)
            {
                // The error is logged and the transaction rolled back; nothing is rethrown.
                log.Error(ex.StackTrace.ToString(), ex);
                SQLiteHelper.ConfigDb.RollBackTran();
            }
        }

        /// <summary>
        /// The caller picks the database. All rows are returned whatever their version or Operate
        /// value, and the result is null on failure.
        /// </summary>
        public List<ModbusDevicePointInfo> GetModbusDevicePointData(DbHelper dbHelper)
        {
            try
            {
                string sql = "select * from ModbusTcpDevicePoint";
                DataTable dt = dbHelper.GetTable(sql);
                return ConverterUtil<ModbusDevicePointInfo>.FillModel(dt);
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns the readable points of the current version; GetExportTemplateData shows Operate
        /// 0 as R and 2 as R/W. The list comes from Db when isHistory is set and from ConfigDb
        /// otherwise. It is never null: a missing table, no rows or an error all yield an empty
        /// list.
        /// </summary>
        public List<ModbusDevicePointInfo> GetParameterData(bool isHistory = false)
        {
            List<ModbusDevicePointInfo> lis= new List<ModbusDevicePointInfo>();
            try
            {
                string sql = $"select * from ModbusTcpDevicePoint where Operate in (0,2) and ProtocolVersion = {Convert.ToInt32(SystemInfo.Instance.ProtocolVersion)}";
                DataTable dt;
                if (isHistory)
                {
                    // A history database may not contain the definitions table. Checking
                    // sqlite_master first returns an empty list instead of running a query that
                    // would fail.
                    bool flag = SQLiteHelper.Db.Exists($"select 1 from sqlite_master WHERE name = 'ModbusTcpDevicePoint'");
                    if (!flag)
                    {
                        return lis;
                    }
                    dt = SQLiteHelper.Db.GetTable(sql);
                }
                else
                {
                    dt = SQLiteHelper.ConfigDb.GetTable(sql);
                }
                // Rows are mapped only when there are any, so the pre-built empty list is returned
                // otherwise.
                if (dt.Rows.Count > 0)
                    lis = ConverterUtil<ModbusDevicePointInfo>.FillModel(dt);
                return lis;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace);
                return lis;
            }
        }

        /// <summary>
        /// Rewrites the display and collection settings of existing points, matched by Id, in Db or
        /// ConfigDb. Connection and register fields are left unchanged, and an Id with no matching
        /// row updates nothing without error.
        /// </summary>
        public void Update(List<ModbusDevicePointInfo> modbusDevicePointInfos, bool isHistory = false)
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
                // Only this statement writes HiLightTag; the insert statements in this class do
                // not set it.
                string sql = "UPDATE ModbusTcpDevicePoint SET IsVisible=@IsVisible, ChartVisible=@ChartVisible, MinValue=@MinValue, MaxValue=@MaxValue, Area=@Area, Sort=@Sort, YAxisArea=@YAxisArea, Imperial=@Imperial, Metric=@Metric, DataType=@DataType, CollectMode=@CollectMode, HiLightTag = @HiLightTag WHERE Id = @Id";
                // All updates share one transaction. A failing item, or a null list, rolls back
                // every update in the call and is only logged.
                foreach (var item in modbusDevicePointInfos)
                {
                    SQLiteParameter[] sqlParameters = new SQLiteParameter[] {
                    new SQLiteParameter("@Id",item.Id),
                    new SQLiteParameter("@IsVisible",item.IsVisible),
                    new SQLiteParameter("@ChartVisible",item.ChartVisible),
                    new SQLiteParameter("@MinValue",item.MinValue),
                    new SQLiteParameter("@MaxValue",item.MaxValue),
                    new SQLiteParameter("@Area",item.Area),
                    new SQLiteParameter("@Sort",item.Sort),
                    new SQLiteParameter("@YAxisArea",item.YAxisArea),
                    new SQLiteParameter("@Imperial",item.Imperial),
                    new SQLiteParameter("@Metric",item.Metric),
                    new SQLiteParameter("@DataType",item.DataType),
                    new SQLiteParameter("@CollectMode",item.CollectMode),
                    new SQLiteParameter("@HiLightTag",item.HiLightTag)
                    };
                    dbHelper.ExcuteNonQuery(sql, sqlParameters);
                }
                dbHelper.CommitTran();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                dbHelper.RollBackTran();
            }
          
        }

        /// <summary>
        /// The data dictionary is keyed by slave id, and each value must be a Dictionary&lt;string,
        /// double&gt; mapping point Id to reading. Each reading becomes one row, and every row in a
        /// call gets the same frame number and timestamp.
        /// </summary>
        public void InsertPointData(Dictionary<string, Object> data, int frames, DateTime dateTime)
        {
            if (data == null)
                return;
            try
            {
                string sql = "INSERT INTO ModbusTcpDevicePointData (SlavedId, Id, Value, DataFrames, CreateDateTime) VALUES(@SlavedId, @Id, @Value, @DataFrames, @CreateDateTime);";
                foreach (var item in data)
                {
                    // Values of any other type, including dictionaries with other value types,
                    // fail the pattern match and are skipped without notice.
                    if (item.Value is Dictionary<string, double> mDictionary)
                    {
                        foreach (var item2 in mDictionary)
                        {
                            // The timestamp keeps milliseconds, so 2:05:09.25 PM is written as
                            // "14:05:09.250". Rows are inserted without a transaction, so an error
                            // stops the loop and leaves the rows already written.
                            SQLiteParameter[] sqlParameters = new SQLiteParameter[] {
                            new SQLiteParameter("@SlavedId",item.Key),
                            new SQLiteParameter("@Id",item2.Key),
                            new SQLiteParameter("@Value",item2.Value),
                            new SQLiteParameter("@DataFrames",frames),
                            new SQLiteParameter("@CreateDateTime",Convert.ToDateTime(dateTime).ToString("yyyy-MM-dd HH:mm:ss.fff"))
                            };
                            SQLiteHelper.Db.ExcuteNonQuery(sql, sqlParameters);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is only logged; the caller cannot tell how many rows were stored.
                log.Error(ex);
            }
        }

        /// <summary>
        /// 根据位号关联，查询历史信息
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public List<ModbusDevicePointData> QueryHistoricalData(string value)
        {
            // Returns every recorded value for one point Id from Db, in no stated order. The Id is
            // quote-escaped before it is spliced in, and the result is null on failure.
            try
            {
                string sql = "select * from ModbusTcpDevicePointData where id = '" + SqlText(value) + "'";
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                return ConverterUtil<ModbusDevicePointData>.FillModel(dt);
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns the writable points of the current version (Operate 1 = W, 2 = R/W) from
        /// ConfigDb, or null on failure.
        /// </summary>
        public List<ModbusDevicePointInfo> GetControllDataList()
        {
            try
            {
                string sql = string.Format("select * from ModbusTcpDevicePoint where Operate in (1,2) and ProtocolVersion = {0}", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion));
                DataTable dt = SQLiteHelper.ConfigDb.GetTable(sql);
                return ConverterUtil<ModbusDevicePointInfo>.FillModel(dt);
            }
            catch (Exception ex)
            {
                log.Error(ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Keys: sDate and eDate are inclusive text bounds on CreateDateTime, slavedId is compared
        /// as quoted text, and frames goes through SqlNumber. The reader is returned open for the
        /// caller to close, and errors are rethrown.
        /// </summary>
        public SQLiteDataReader GetAnyCol(string condition)
        {
            try
            {
                //开始时间，结束时间，slavedid，dataframes，规则
                string strWhere = string.Empty;
                JObject cond = JsonUtil.ToJObject(condition);
                if (!cond["sDate"].IsEmpty())
                {
                    strWhere += string.Format("and CreateDateTime >='{0}'", SqlText(cond["sDate"]));
                }
                if (!cond["eDate"].IsEmpty())
                {
                    strWhere += string.Format("and CreateDateTime <='{0}'", SqlText(cond["eDate"]));
                }
                if (!cond["slavedId"].IsEmpty())
                {
                    strWhere += string.Format("and slavedId = '{0}'", SqlText(cond["slavedId"]));
                }
                if (!cond["frames"].IsEmpty())
                {
                    strWhere += string.Format(" and DataFrames = {0}", SqlNumber(cond["frames"]));
                }
                // Selecting CreateDateTime before * places it at column 0, so readers can take the
                // timestamp by ordinal; it also appears again among the * columns.
                string sql = "select CreateDateTime,* from ModbusTcpDevicePointData where 1=1 " + strWhere;
                SQLiteDataReader result = (SQLiteDataReader)SQLiteHelper.Db.GetDataReader(sql);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads readable points (Operate 0 or 2) from the point table in Db without a version
        /// filter. An optional slavedId narrows the result. It returns null both when no row
        /// matches and on error, unlike GetParameterData.
        /// </summary>
        public List<ModbusDevicePointInfo> QueryAllData_dataFiles(string condition = "")
        {
            try
            {
                string strWhere = string.Empty;
                if (!string.IsNullOrEmpty(condition))
                {
                    JObject cond = JsonUtil.ToJObject(condition);
                    if (!cond["slavedId"].IsEmpty())
                    {
                        // SqlNumber keeps "3" bare, giving slavedId =3, but quotes "A", giving
                        // slavedId ='A'.
                        strWhere += $" and slavedId ={SqlNumber(cond["slavedId"])}";
                    }
                }
                string sql = $"select * from ModbusTcpDevicePoint where Operate in (0,2) " + strWhere;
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
        /// Appends the list to the point table in Db without deleting rows already there. A null
        /// list returns before any transaction starts.
        /// </summary>
        public void InsertDb(List<ModbusDevicePointInfo> expParameterList)
        {
            try
            {
                if (expParameterList == null)
                {
                    return;
                }
                // The transaction object is passed to every insert so they all commit or roll back
                // together.
                var tran = SQLiteHelper.Db.BeginTran();
                try
                {
                    string sql = "INSERT INTO ModbusTcpDevicePoint(Id, Ip, Port, DeviceName, SlavedId, FunctionCode, RegisterAddress, RegisterAddressBit, DataType, Factor, ParametersName, isvisible, metric, imperial, colors, minValue, maxValue, chartVisible,  viewVisible, protocolVersion, area, sort, yAxisArea, Operate, CollectMode) VALUES(@Id, @Ip, @Port,@DeviceName, @SlavedId, @FunctionCode, @RegisterAddress, @RegisterAddressBit, @DataType, @Factor, @ParametersName, @isvisible, @metric, @imperial, @colors, @minValue, @maxValue, @chartVisible,  @viewVisible, @protocolVersion, @area, @sort, @yAxisArea, @Operate, @CollectMode)";
                    foreach (ModbusDevicePointInfo item in expParameterList)
                    {
                        SQLiteParameter[] sqlParameters = new SQLiteParameter[] {
                    new SQLiteParameter("@Id",item.Id),
                    new SQLiteParameter("@Ip",item.Ip),
                    new SQLiteParameter("@Port",item.Port),
                    new SQLiteParameter("@DeviceName",item.DeviceName),
                    new SQLiteParameter("@SlavedId",item.SlavedId),
                    new SQLiteParameter("@FunctionCode",item.FunctionCode),
                    new SQLiteParameter("@RegisterAddress",item.RegisterAddress),
                    new SQLiteParameter("@RegisterAddressBit",item.RegisterAddressBit),
                    new SQLiteParameter("@DataType",item.DataType),
                    new SQLiteParameter("@Factor",item.Factor),
                    new SQLiteParameter("@ParametersName",item.ParametersName),
                    new SQLiteParameter("@isvisible",item.IsVisible),
                    new SQLiteParameter("@metric",item.Metric),
                    new SQLiteParameter("@imperial",item.Imperial),
                    new SQLiteParameter("@colors",item.Colors),
                    new SQLiteParameter("@minValue",item.MinValue),
                    new SQLiteParameter("@maxValue",item.MaxValue),
                    new SQLiteParameter("@chartVisible",item.ChartVisible),
                    new SQLiteParameter("@viewVisible",item.ViewVisible),
                    new SQLiteParameter("@protocolVersion",item.ProtocolVersion),
                    new SQLiteParameter("@area",item.Area),
                    new SQLiteParameter("@sort",item.Sort),
                    new SQLiteParameter("@yAxisArea",item.YAxisArea),
                    new SQLiteParameter("@Operate",item.Operate),
                    new SQLiteParameter("@CollectMode",item.CollectMode),
                    };
                        SQLiteHelper.Db.ExcuteNonQuery(sql, tran, sqlParameters);
                    }
                    tran.Commit();

                }
                catch (Exception ex)
                {
                    // Any failing row rolls back the whole batch. The error then goes to the outer
                    // catch, which logs it and rethrows it to the caller.
                    tran.Rollback();
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the lowest and highest frame numbers recorded in Db. IFNULL turns the NULL
        /// aggregates of an empty table into 0, which GetInt32 could not read. Note that an error
        /// also returns (0,0), the same as an empty table.
        /// </summary>
        public (int,int) GetDataFrames()
        {
            try
            {
                int minDataFrames = 0, maxDataFrames = 0;
                string sql = "select IFNULL(MIN(dataFrames),0),IFNULL(MAX(dataFrames),0) from ModbusTcpDevicePointData";
                var result = SQLiteHelper.Db.GetDataReader(sql) as SQLiteDataReader;
                while (result.Read())
                {
                    minDataFrames = result.GetInt32(0);
                    maxDataFrames = result.GetInt32(1);
                }
                result.Close();
                return (minDataFrames,maxDataFrames);
            }
            catch (Exception ex)
            {

                log.Error(ex);
                return (0,0);
            }
        }

        /// <summary>
        /// Returns the earliest and latest CreateDateTime strings as stored. An empty table yields
        /// (null, null), and so does an error.
        /// </summary>
        public (string, string) GetMonitorTime()
        {
            try
            {
                string minDataFrames = null, maxDataFrames = null;
                string sql = "select MIN(CreateDateTime),MAX(CreateDateTime) from ModbusTcpDevicePointData";
                var result = SQLiteHelper.Db.GetDataReader(sql) as SQLiteDataReader;
                while (result.Read())
                {
                    var val = result.GetValue(0);
                    // An empty table yields DBNull, whose ToString is an empty string, so the
                    // value stays null.
                    if (!val.ToString().IsEmpty())
                    {
                        minDataFrames = val.ToString();
                    }
                    var val1 = result.GetValue(1);
                    if (!val1.ToString().IsEmpty())
                    {
                        maxDataFrames = val1.ToString();
                    }

                }
                result.Close();
                return (minDataFrames, maxDataFrames);
            }
            catch (Exception ex)
            {

                log.Error(ex);
                return (null, null);
            }
        }

        /// <summary>
        /// Narrows the data to the optional inclusive range and writes the first and last
        /// timestamps actually found into sDate and eDate. When nothing matches, both become empty
        /// strings; on error they keep the values passed in.
        /// </summary>
        public void GetDataTime(string condition,ref string sDate,ref string eDate)
        {
            try
            {
                string strWhere = string.Empty;
                JObject cond = JsonUtil.ToJObject(condition);
                if (!cond["sDate"].IsEmpty())
                {
                    strWhere += string.Format(" and CreateDateTime >='{0}'", SqlText(cond["sDate"]));
                }
                if (!cond["eDate"].IsEmpty())
                {
                    strWhere += string.Format(" and CreateDateTime <='{0}'", SqlText(cond["eDate"]));
                }
                string sql = "SELECT MIN(CreateDateTime) AS sDate,MAX(CreateDateTime) AS eDate from ModbusTcpDevicePointData where 1=1 " + strWhere;
                DataTable dt = SQLiteHelper.Db.GetTable(sql);
                if (dt!=null && dt.Rows.Count>0)
                {
                    sDate = dt.Rows[0]["sDate"].ToString();
                    eDate = dt.Rows[0]["eDate"].ToString();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// For history, the definitions table must exist in Db and hold at least one row of any
        /// version. For configuration, ConfigDb must hold a row of the current version.
        /// </summary>
        public bool IsExistModbusPoint(bool isHistory = false)
        {
            if (isHistory)
            {
                bool flag = SQLiteHelper.Db.Exists($"select 1 from sqlite_master WHERE name = 'ModbusTcpDevicePoint'");
                if (!flag)
                {
                    return false;
                }
                return SQLiteHelper.Db.Exists("select 1 from ModbusTcpDevicePoint");
            }
            else
            {
                return SQLiteHelper.ConfigDb.Exists(string.Format("select 1 from ModbusTcpDevicePoint where ProtocolVersion = {0}", Convert.ToInt32(SystemInfo.Instance.ProtocolVersion)));
            }
        }

        /// <summary>
        /// Scans table names and stops at the first one containing "ModbusTcpDevicePoint". The
        /// match is by substring, so ModbusTcpDevicePointData also matches, but the query always
        /// reads ModbusTcpDevicePoint. If that table is absent, the error is logged and an empty
        /// list is returned.
        /// </summary>
        public List<ParamComboBoxEntity> QueryParameterBoxList(DbHelper dbHelper)
        {
            List<ParamComboBoxEntity> lis = new List<ParamComboBoxEntity>();
            try
            {
                DataTable dtCount = dbHelper.GetTable("select name from sqlite_master where type='table'");
                foreach (DataRow row in dtCount.Rows)
                {
                    string v = row["name"].ToString();
                    if (v.Contains("ModbusTcpDevicePoint"))
                    {
                        string sql = $"select Id AS Fields,ParametersName AS Name,Imperial,Metric, Area from" +
                            $" ModbusTcpDevicePoint where ProtocolVersion = {Convert.ToInt32(SystemInfo.Instance.ProtocolVersion)}";
                        DataTable dt = dbHelper.GetTable(sql);
                        if (dt.Rows.Count>0)
                            lis = ConverterUtil<ParamComboBoxEntity>.FillModel(dt);
                        // At most one query runs, however many names match.
                        break;
                    }
                }   
                return lis;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace);
                return lis;
            }
        }

        /// <summary>
        /// Checks ConfigDb for the Id in any protocol version, and returns false on error.
        /// </summary>
        public bool Exists(string field)
        {
            try
            {
                string sql = "select 1 from ModbusTcpDevicePoint where id = '" + SqlText(field) + "'";
                return SQLiteHelper.ConfigDb.Exists(sql);
            }
            catch (Exception ex)
            {
                log.Error(ex);
                log.Error(ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Takes comma-separated Ids, so "A,B" becomes IN ('A','B') LIMIT 2 and returns the two
        /// newest rows among those Ids. The limit counts rows, not Ids, so one Id's recent rows can
        /// fill it.
        /// </summary>
        public List<ModbusDevicePointData> QueryData(string pField)
        {
            try
            {
                List<ModbusDevicePointData> result = new List<ModbusDevicePointData>();
                // Quotes are doubled before splitting so each Id stays inside its own literal. A
                // null pField throws here and the method returns null.
                string[] arr = pField.Replace("'", "''").Split(',');

                string sql = $"select Id,Value from ModbusTcpDevicePointData WHERE Id IN ('{string.Join("','",arr)}') order by CreateDateTime DESC LIMIT {arr.Length}" ;
                DataTable dt = new DataTable();
                    dt = SQLiteHelper.Db.GetTable(sql);
                if(dt.Rows.Count>0)
                {
                    result = ConverterUtil<ModbusDevicePointData>.FillModel(dt);
                }
                return result;

            }
            catch (System.Exception ex)
            {
                log.Error(ex);
                return null;
            }

        }
        /// <summary>
        /// Produces the export layout for the current version's points, with Operate rendered as R,
        /// W or R/W. An empty table is returned on failure.
        /// </summary>
        public DataTable GetExportTemplateData()
        {
            DataTable dataTable = new DataTable();
            try
            {
                string sql = $"select SlavedId,FunctionCode,RegisterAddress,RegisterAddressBit,DataType,Factor,Metric,Imperial,ParametersName,MinValue,MaxValue,CASE WHEN Operate = 0 THEN 'R' WHEN Operate = 1 THEN 'W' ELSE 'R/W' END AS Operate,DeviceName,Ip,Port from ModbusTcpDevicePoint where ProtocolVersion = {SystemInfo.Instance.ProtocolVersion.ToInt()}";
                dataTable = SQLiteHelper.ConfigDb.GetTable(sql);
                return dataTable;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return dataTable;
            }
        }

        /// <summary>
        /// Same escaping as in SYS_EA_DAL: a single quote becomes two, so it's becomes it''s.
        /// </summary>
        private static string SqlText(object value)
        {
            return string.Format("{0}", value).Replace("'", "''");
        }

        /// <summary>
        /// A plain signed decimal such as "7" or "-0.5" is returned unquoted; any other text
        /// becomes an escaped quoted literal.
        /// </summary>
        private static string SqlNumber(object value)
        {
            string text = string.Format("{0}", value);
            decimal number;
            if (decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
            {
                return text;
            }
            return "'" + text.Replace("'", "''") + "'";
        }

    }
}
