/*
 * Copies configuration between the live ConfigDb and the ExportConfigDb database, in the direction
 * chosen by one flag. ExportOrImportConfiig drives the copy. It reads the system settings, the
 * serial-port record, the three parameter tables, the Modbus serial and TCP point lists and the
 * units from the source database, then passes each section to a writer for the target database.
 * The parameter, point and unit writers each open a transaction on the target, clear the matching
 * rows first on import, insert one row per item and then commit. InsertData is the
 * reflection-based insert used for units. ParamConfigDAL is a lazily created singleton with no
 * per-instance state.
 */
using backend.model.System;
using model;
using Ms.Common.DBHelper;
using backend.util;
using helper;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using backend.dal.modbus;
using backend.dal.System;
using dal;
using modbus;
using util;

namespace backend.dal
{
    /// <summary>
    /// 导出导入配置参数
    /// </summary>
    public class ParamConfigDAL
    {
        /// <summary>
        /// Entries from this class are logged under the log4net key "CommonDAL", so log
        /// configuration has to use that name to reach them.
        /// </summary>
        static ILog log = LogManager.GetLogger("CommonDAL");

        private static ParamConfigDAL _instance;

        /// <summary>
        /// There is no lock, so two threads arriving together may each create an instance. The
        /// class keeps no fields per instance, so either instance behaves the same.
        /// </summary>
        public static ParamConfigDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ParamConfigDAL();
                }
                return _instance;
            }
        }

        /// <summary>
        /// When isImpotr is true, data is copied from ExportConfigDb into ConfigDb, and the runtime
        /// SystemInfo is updated to match. When it is false, data is copied from ConfigDb into
        /// ExportConfigDb. Each section runs in its own transaction, so if one section fails, the
        /// sections already committed stay committed.
        /// </summary>
        public void ExportOrImportConfiig(bool isImpotr = false)
        {
            try
            {
                // The settings are read from the source database: ExportConfigDb on import and
                // ConfigDb on export.
                global::model.SystemSettingEntity systemSettingEntity = SystemSetting_DAL.Instance.GetSystemSettingInfo(isImpotr ? SQLiteHelper.ExportConfigDb : SQLiteHelper.ConfigDb);
                if (isImpotr)
                {
                    // On import, the settings are saved first and then copied into SystemInfo, so
                    // the values in memory match what was just stored.
                    SystemSetting_DAL.Instance.SetPollingCycleTime(systemSettingEntity.PollingCycleTime);
                    // The stored setter names and the SystemInfo field names differ. SetIntVar
                    // feeds IsPollTheIntermediateVariable, SetSerialTimeOut feeds PollTimeOut, and
                    // SetCollectAllCommandIntervals feeds PollAllVarCommandIntervals.
                    SystemSetting_DAL.Instance.SetIntVar(systemSettingEntity.PollTheIntermediateVariable);
                    SystemSetting_DAL.Instance.SetAutoCheckVarCommandPoll(systemSettingEntity.AutoCheckCommandPoll);
                    SystemSetting_DAL.Instance.SetSerialTimeOut(systemSettingEntity.SerialTimeOut);
                    SystemSetting_DAL.Instance.SetCollectAllCommandIntervals(systemSettingEntity.CollectAllCommandIntervals);
                    global::model.SystemInfo.Instance.PollingCycleTime = systemSettingEntity.PollingCycleTime;
                    global::model.SystemInfo.Instance.IsPollTheIntermediateVariable = systemSettingEntity.PollTheIntermediateVariable;
                    global::model.SystemInfo.Instance.IsAutoCheckVarCommadPoll = systemSettingEntity.AutoCheckCommandPoll;
                    global::model.SystemInfo.Instance.PollTimeOut = systemSettingEntity.SerialTimeOut;
                    global::model.SystemInfo.Instance.PollAllVarCommandIntervals = systemSettingEntity.CollectAllCommandIntervals;
                }
                else
                {
                    // On export the settings go into ExportConfigDb and SystemInfo is not touched.
                    SystemSetting_DAL.Instance.ExportOrImportInsert(systemSettingEntity, SQLiteHelper.ExportConfigDb);
                }

                SerialPortInfoEntity serialPortInfoEntity;
                if (isImpotr)
                {
                    // On import the serial-port record is read with an empty condition. On export
                    // it is filtered by the current protocol version.
                    serialPortInfoEntity = dal.System.SerialPortInfoDAL.Instance.GetSingleData(SQLiteHelper.ExportConfigDb, "");
                    // The record read from the export file is written into the live ConfigDb.
                    dal.System.SerialPortInfoDAL.Instance.Insert(serialPortInfoEntity, SQLiteHelper.ConfigDb);
                }
                else
                {
                    // The anonymous object is serialized into the JSON condition string that
                    // GetSingleData filters on.
                    var entity = new { ProtocolVersion = SystemInfo.Instance.ProtocolVersion };
                    serialPortInfoEntity = dal.System.SerialPortInfoDAL.Instance.GetSingleData(SQLiteHelper.ConfigDb, JsonUtil.ToJson(entity));
                    dal.System.SerialPortInfoDAL.Instance.Insert(serialPortInfoEntity, SQLiteHelper.ExportConfigDb);
                }

                // On import a section whose writer throws is logged there and not passed up. The
                // catch below only sees failures that escape a writer or come from a read.
                List<ParametersInfoEntity> parameters;
                // QueryParameterData picks its source database from the isImpotr flag, so the
                // parameter tables follow the same direction as the other sections.
                parameters = SystemParameter_DAL.Instance.QueryParameterData(DeviceTypeEnum.SYS, isImpotr);
                // The order is SYS, ODU, IDU. ExportOrImportParam catches its own exceptions, so
                // if one device type fails, the next one still runs and the earlier ones stay
                // committed.
                ExportOrImportParam(DeviceTypeEnum.SYS, parameters, isImpotr);
                parameters = SystemParameter_DAL.Instance.QueryParameterData(DeviceTypeEnum.ODU, isImpotr);
                ExportOrImportParam(DeviceTypeEnum.ODU, parameters, isImpotr);
                parameters = SystemParameter_DAL.Instance.QueryParameterData(DeviceTypeEnum.IDU, isImpotr);
                ExportOrImportParam(DeviceTypeEnum.IDU, parameters, isImpotr);

                // The points are read from the source database. The target passed below is always
                // the other database.
                List<ModbusDevicePointInfo> modbusDevicePoints = ModbusPointDataDAL.Instance.GetModbusDevicePointData(isImpotr ? SQLiteHelper.ExportConfigDb : SQLiteHelper.ConfigDb);
                // A null point list skips that section and leaves the target table as it is.
                if (modbusDevicePoints != null)
                {
                    ExportOrImportModbusDevicePoint(modbusDevicePoints, isImpotr, isImpotr ? SQLiteHelper.ConfigDb : SQLiteHelper.ExportConfigDb);
                }

                // This follows the same pattern for the TCP point table, with its own null guard
                // and target.
                List<ModbusDevicePointInfo> modbusTcpDevicePoints = ModbusTcpPointDataDAL.Instance.GetModbusDevicePointData(isImpotr ? SQLiteHelper.ExportConfigDb : SQLiteHelper.ConfigDb);
                if (modbusTcpDevicePoints != null)
                {
                    ExportOrImportModbusTcpDevicePoint(modbusTcpDevicePoints, isImpotr, isImpotr ? SQLiteHelper.ConfigDb : SQLiteHelper.ExportConfigDb);
                }

                // The units are read from the source, and ExportOrImportUnit writes them into the
                // opposite database.
                var units = dal.System.UnitDAL.Instance.QueryData(isImpotr ? SQLiteHelper.ExportConfigDb : SQLiteHelper.ConfigDb);
                ExportOrImportUnit(units, isImpotr, isImpotr ? SQLiteHelper.ConfigDb : SQLiteHelper.ExportConfigDb);
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, not the message. Any failure stops the sections
                // that come after it.
                log.Error(ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// On import the units are merged with those already in the target, the table is cleared,
        /// and the merged set is inserted. On export the source units are inserted as they are,
        /// with every field except UId and ModifyState.
        /// </summary>
        public void ExportOrImportUnit(IEnumerable<UnitEntity> units, bool isImpotr, DbHelper dbHelper)
        {
            DbTransaction dbTransaction = null;
            try
            {
                // The transaction is opened on the target database, and the delete and every
                // insert run inside it.
                dbTransaction = dbHelper.BeginTran();
                var grantUnit = units;
                if (isImpotr)
                {
                    // The target's current units are read here, before the delete, so they take
                    // part in the merge below.
                    var unit = UnitDAL.Instance.QueryData(dbHelper);
                    // On import, existing and incoming units are merged by UnitStr, so each unit
                    // string appears once. Only UnitStr survives; every other field keeps its
                    // default value. For example, existing {"kPa","℃"} plus incoming {"℃","%"}
                    // gives {"kPa","℃","%"}.
                    grantUnit = unit.Concat(units).GroupBy(g => g.UnitStr).Select(s =>
                     {
                         UnitEntity unitModel = new UnitEntity();
                         unitModel.UnitStr = s.Key;
                         return unitModel;
                     });
                    // The delete runs after the merge query is defined, but the query is lazy and
                    // is only read during InsertData. At that point it enumerates the unit list
                    // that was already loaded, so the delete does not empty it.
                    dbHelper.ExcuteNonQuery("Delete From unit", dbTransaction);
                }
                // {0} and {1} are filled in for each row by InsertData.
                string sql = "INSERT INTO Unit ({0}) VALUES({1})";
                // UId and ModifyState are left out of the insert, so the database fills in the
                // key.
                string[] filtration = { nameof(UnitEntity.UId),nameof(UnitEntity.ModifyState)};
                // On export grantUnit is still the incoming sequence unchanged, so no merge or
                // delete happens.
                InsertData(sql, filtration, grantUnit, dbHelper, dbTransaction);
                // This is reached only when every row was inserted. InsertData rethrows, so any
                // failed row goes to the catch instead.
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // On import the rollback also restores the rows removed by the delete. The error
                // is not rethrown, so the caller carries on with the next section.
                dbTransaction?.Rollback();
                log.Error(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Column names come from the property names and are double-quoted. The caller passes sql
        /// as a template, with {0} for the columns and {1} for the parameters.
        /// </summary>
        private void InsertData<T>(string sql, string[] filtration, IEnumerable<T> models, DbHelper dBHelper, DbTransaction transaction)
        {
            try
            {
                // These are declared outside the loop but reset for each entity, so each row
                // builds its own column and parameter lists.
                string valueKeyStr = string.Empty;
                string columKeyStr = string.Empty;
                List<SQLiteParameter> param = new List<SQLiteParameter>();
                foreach (T entity in models)
                {
                    valueKeyStr = string.Empty;
                    columKeyStr = string.Empty;
                    param = new List<SQLiteParameter>();
                    // The properties come from the runtime type of each entity. If a type had only
                    // UId, UnitStr and ModifyState, filtering would leave INSERT INTO Unit
                    // ("UnitStr") VALUES(@UnitStr).
                    foreach (var property in entity.GetType().GetProperties())
                    {
                        // Excluded names match property names exactly and are case-sensitive.
                        if (filtration.Contains(property.Name)) continue;
                        if (valueKeyStr.Length > 0)
                        {
                            valueKeyStr += ",\"" + property.Name + "\"";
                            columKeyStr += ",@" + property.Name;
                        }
                        else
                        {
                            valueKeyStr += "\"" + property.Name + "\"";
                            columKeyStr += "@" + property.Name;
                        }
                        // A null value is stored as an empty string, not as SQL NULL.
                        if (property.GetValue(entity) == null) param.Add(new SQLiteParameter("@" + property.Name, ""));
                        else
                            param.Add(new SQLiteParameter("@" + property.Name, property.GetValue(entity)));
                    }
                    // One statement is run per entity, all inside the caller's transaction. An
                    // empty sequence runs nothing.
                    dBHelper.ExcuteNonQuery(string.Format(sql, valueKeyStr, columKeyStr), transaction, param.ToArray());
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // The bare throw keeps the original stack trace, so the caller's catch can roll
                // back the whole section.
                throw;
            }
        }

        /// <summary>
        /// 导出或导入Moudbus从设备数据点位
        /// </summary>
        public void ExportOrImportModbusDevicePoint(List<ModbusDevicePointInfo> pointInfos, bool isImpotr, DbHelper dbHelper)
        {
            DbTransaction dbTransaction = null;
            try
            {
                // The transaction is opened on the target database, whichever direction is in use.
                dbTransaction = dbHelper.BeginTran();
                if (isImpotr)
                {
                    // On import the target table is emptied inside the same transaction as the
                    // inserts, so a failure rolls back the delete as well.
                    dbHelper.ExcuteNonQuery("Delete From ModbusDevicePoint", dbTransaction);
                }
                // Id is listed explicitly, so each point keeps the id it had in the source. On
                // export nothing is deleted first, so rows are added to whatever the export table
                // already holds.
                string sql = "INSERT INTO ModbusDevicePoint(Id, DeviceName, SlavedId, FunctionCode, RegisterAddress, RegisterAddressBit, DataType, Factor, ParametersName, isvisible, metric, imperial, colors, minValue, maxValue, chartVisible,  viewVisible, protocolVersion, area, sort, yAxisArea, Operate, CollectMode) VALUES(@Id, @DeviceName, @SlavedId, @FunctionCode, @RegisterAddress, @RegisterAddressBit, @DataType, @Factor, @ParametersName, @isvisible, @metric, @imperial, @colors, @minValue, @maxValue, @chartVisible,  @viewVisible, @protocolVersion, @area, @sort, @yAxisArea, @Operate, @CollectMode)";
                foreach (ModbusDevicePointInfo pointInfo in pointInfos)
                {
                    // Each parameter maps one property to a column. IsVisible binds to @isvisible,
                    // and the other lower-case columns follow the same pattern.
                    SQLiteParameter[] cmdParams = new SQLiteParameter[] {
                                            new SQLiteParameter("@Id",pointInfo.Id),
                                            new SQLiteParameter("@DeviceName",pointInfo.DeviceName),new SQLiteParameter("@SlavedId",pointInfo.SlavedId),
                                            new SQLiteParameter("@FunctionCode",pointInfo.FunctionCode),new SQLiteParameter("@RegisterAddress",pointInfo.RegisterAddress),
                                            new SQLiteParameter("@RegisterAddressBit",pointInfo.RegisterAddressBit), new SQLiteParameter("@DataType",pointInfo.DataType),
                                            new SQLiteParameter("@Factor",pointInfo.Factor),new SQLiteParameter("@ParametersName",pointInfo.ParametersName),
                                            new SQLiteParameter("@isvisible",pointInfo.IsVisible),new SQLiteParameter("@metric",pointInfo.Metric),
                                            new SQLiteParameter("@imperial",pointInfo.Imperial),new SQLiteParameter("@colors",pointInfo.Colors),
                                            new SQLiteParameter("@minValue",pointInfo.MinValue),new SQLiteParameter("@maxValue",pointInfo.MaxValue),
                                            new SQLiteParameter("@chartVisible",pointInfo.ChartVisible),
                                            new SQLiteParameter("@viewVisible",pointInfo.ViewVisible),new SQLiteParameter("@protocolVersion",pointInfo.ProtocolVersion),
                                            new SQLiteParameter("@area",pointInfo.Area),new SQLiteParameter("@sort",pointInfo.Sort),
                                            new SQLiteParameter("@yAxisArea",pointInfo.YAxisArea),new SQLiteParameter("@Operate",pointInfo.Operate),
                                            new SQLiteParameter("@CollectMode",pointInfo.CollectMode)
                    };
                    // Each point is inserted in turn inside the same transaction.
                    dbHelper.ExcuteNonQuery(sql, dbTransaction, cmdParams.ToArray());
                }
                // The points become visible in the target only once this commit succeeds.
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // BeginTran runs inside the try, so if it throws, dbTransaction is still null when
                // this line runs.
                dbTransaction.Rollback();
                // Only the message is logged and the error is not rethrown, so
                // ExportOrImportConfiig goes on to the TCP points.
                log.Error(ex.Message);
            }
        }
        /// <summary>
        /// 导出或导入MoudbusTCP从设备数据点位
        /// </summary>
        public void ExportOrImportModbusTcpDevicePoint(List<ModbusDevicePointInfo> pointInfos, bool isImpotr, DbHelper dbHelper)
        {
            DbTransaction dbTransaction = null;
            try
            {
                dbTransaction = dbHelper.BeginTran();
                if (isImpotr)
                {
                    // On import the whole TCP point table is cleared, not just one protocol's
                    // rows.
                    dbHelper.ExcuteNonQuery("Delete From ModbusTcpDevicePoint", dbTransaction);
                }
                // This matches the serial point insert apart from the extra Ip and Port columns.
                string sql = "INSERT INTO ModbusTcpDevicePoint(Id, Ip, Port, DeviceName, SlavedId, FunctionCode, RegisterAddress, RegisterAddressBit, DataType, Factor, ParametersName, isvisible, metric, imperial, colors, minValue, maxValue, chartVisible,  viewVisible, protocolVersion, area, sort, yAxisArea, Operate, CollectMode) VALUES(@Id, @Ip, @Port,@DeviceName, @SlavedId, @FunctionCode, @RegisterAddress, @RegisterAddressBit, @DataType, @Factor, @ParametersName, @isvisible, @metric, @imperial, @colors, @minValue, @maxValue, @chartVisible,  @viewVisible, @protocolVersion, @area, @sort, @yAxisArea, @Operate, @CollectMode)";
                foreach (ModbusDevicePointInfo pointInfo in pointInfos)
                {
                    SQLiteParameter[] cmdParams = new SQLiteParameter[] {
                                            new SQLiteParameter("@Id",pointInfo.Id),new SQLiteParameter("@Ip",pointInfo.Ip),
                                            new SQLiteParameter("@Port",pointInfo.Port),new SQLiteParameter("@DeviceName",pointInfo.DeviceName),
                                            new SQLiteParameter("@SlavedId",pointInfo.SlavedId),
                                            new SQLiteParameter("@FunctionCode",pointInfo.FunctionCode),new SQLiteParameter("@RegisterAddress",pointInfo.RegisterAddress),
                                            new SQLiteParameter("@RegisterAddressBit",pointInfo.RegisterAddressBit),new SQLiteParameter("@DataType",pointInfo.DataType),
                                            new SQLiteParameter("@Factor",pointInfo.Factor),new SQLiteParameter("@ParametersName",pointInfo.ParametersName),
                                            new SQLiteParameter("@isvisible",pointInfo.IsVisible),new SQLiteParameter("@metric",pointInfo.Metric),
                                            new SQLiteParameter("@imperial",pointInfo.Imperial),new SQLiteParameter("@colors",pointInfo.Colors),
                                            new SQLiteParameter("@minValue",pointInfo.MinValue),new SQLiteParameter("@maxValue",pointInfo.MaxValue),
                                            new SQLiteParameter("@chartVisible",pointInfo.ChartVisible),
                                            new SQLiteParameter("@viewVisible",pointInfo.ViewVisible),new SQLiteParameter("@protocolVersion",pointInfo.ProtocolVersion),
                                            new SQLiteParameter("@area",pointInfo.Area),new SQLiteParameter("@sort",pointInfo.Sort),
                                            new SQLiteParameter("@yAxisArea",pointInfo.YAxisArea),new SQLiteParameter("@Operate",pointInfo.Operate),
                                            new SQLiteParameter("@CollectMode",pointInfo.CollectMode)
                    };
                    dbHelper.ExcuteNonQuery(sql, dbTransaction, cmdParams.ToArray());
                }
                // The commit happens after all TCP points are inserted. A failure jumps to the
                // catch, which rolls back.
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                // As with the serial points, the error is logged but not rethrown.
                log.Error(ex.Message);
            }
        }

        /// <summary>
        /// The device type is mapped to one of three parameter tables. For any other enum value
        /// tableName stays empty, the statements name no table, and the error ends in the catch.
        /// </summary>
        private void ExportOrImportParam(DeviceTypeEnum deviceType, List<ParametersInfoEntity> parameters, bool isImpotr)
        {
            DbTransaction dbTransaction = null;
            try
            {
                string tableName = string.Empty;
                switch (deviceType)
                {
                    case DeviceTypeEnum.ODU:
                        {
                            tableName = "ODUParameter";
                            break;
                        }
                    case DeviceTypeEnum.IDU:
                        {
                            tableName = "IDUParameter";
                            break;
                        }
                    case DeviceTypeEnum.SYS:
                        {
                            tableName = "SystemParameter";
                            break;
                        }
                }
                // On import the target is ConfigDb. On export the target is ExportConfigDb, with
                // no delete, so the inserted rows add to what is there.
                if (isImpotr)
                {
                    // The protocol version for the delete comes from the first parameter. With an
                    // empty list on import, First throws, the transaction is rolled back and no
                    // rows are deleted.
                    dbTransaction = SQLiteHelper.ConfigDb.BeginTran();
                    // The file holds one protocol's parameters; the other protocols' rows stay.
                    SQLiteHelper.ConfigDb.ExcuteNonQuery($"Delete From {tableName} where ProtocolVersion = @ProtocolVersion", dbTransaction, new SQLiteParameter("@ProtocolVersion", parameters.First().ProtocolVersion));
                }
                else
                {
                    dbTransaction = SQLiteHelper.ExportConfigDb.BeginTran();
                }

                // One insert runs per parameter. On export an empty list simply commits nothing.
                foreach (var item in parameters)
                {
                    // On import the visibility column is named "visible". On export it is named
                    // after the IsVisible property, so the two databases use different column
                    // names for the same value.
                    string sql = $"INSERT INTO {tableName} (fields, {(isImpotr ? "visible" : nameof(item.IsVisible))}, metric, imperial, colors, 'minValue', 'maxValue', chartVisible, format, viewVisible, protocolVersion, command, area, sort, yAxisArea) VALUES(@fields, @{(isImpotr ? "visible" : nameof(item.IsVisible))}, @metric, @imperial, @colors, @minValue, @maxValue, @chartVisible, @format, @viewVisible, @protocolVersion, @command, @area, @sort, @yAxisArea)";
                    // protocolVersion is stored as its integer value.
                    SQLiteParameter[] cmdParams = new SQLiteParameter[] { new SQLiteParameter("@fields", item.Fields), new SQLiteParameter($"@{(isImpotr ? "visible" : nameof(item.IsVisible))}", item.IsVisible), new SQLiteParameter("@metric", item.Metric), new SQLiteParameter("@imperial", item.Imperial), new SQLiteParameter("@colors", item.Colors), new SQLiteParameter("@minValue", item.MinValue), new SQLiteParameter("@maxValue", item.MaxValue), new SQLiteParameter("@chartVisible", item.ChartVisible), new SQLiteParameter("@format", item.Format), new SQLiteParameter("@viewVisible", item.ViewVisible), new SQLiteParameter("@protocolVersion", Convert.ToInt32(item.ProtocolVersion)), new SQLiteParameter("@command", item.Command), new SQLiteParameter("@area", item.Area), new SQLiteParameter("@sort", item.Sort), new SQLiteParameter("@yAxisArea", item.YAxisArea) };
                    // Each statement runs on the same database that owns dbTransaction, since the
                    // transaction and the command have to share a connection.
                    if (isImpotr)
                    {
                        SQLiteHelper.ConfigDb.ExcuteNonQuery(sql, dbTransaction, cmdParams.ToArray());
                    }
                    else
                    {
                        SQLiteHelper.ExportConfigDb.ExcuteNonQuery(sql, dbTransaction, cmdParams.ToArray());
                    }
                }
                // This commit makes both the protocol-scoped delete and all the inserts for this
                // table permanent together.
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // The null check covers a failure before any transaction is started.
                dbTransaction?.Rollback();
                log.Error(ex.StackTrace.ToString());
            }
        }

    }
}
