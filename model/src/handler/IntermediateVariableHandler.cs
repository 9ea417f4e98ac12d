/*
 * Keeps the configured intermediate variables, their polling protocol commands and a one-row
 * DataTable of their latest values, and writes those values into per-page SQLite tables.
 * InitIntermediateVariableConfig reloads the variables and commands, then IntViewData rebuilds the
 * table's columns from the variables. SetIntermediateVariableDatas then fills the single row, and
 * GetIntermediateVariableDatas hands out that same table. CreateSql builds one table per parameter
 * page from the same variable list, and InsertData appends a row to the page table of the values
 * passed in. IntViewData, SetIntermediateVariableDatas and GetIntermediateVariableDatas share
 * myLock, so a column rebuild, a value write and a read do not interleave.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using backend.model;
using backend.model.System;
using backend.service;
using helper;
using log4net;
using Ms.Common.DBHelper;
using Newtonsoft.Json;
using util;

namespace handler
{
    public class IntermediateVariableHandler
    {
        private static ILog log = LogManager.GetLogger("IntermediateVariableHandler");
        public Action LoadParamListOriginAction;


        /// <summary>
        /// The configured variables; every column set, page list and page table below is derived
        /// from this list, so it must be reloaded before IntViewData or CreateSql for them to match
        /// a new configuration.
        /// </summary>
        private List<IntermediateVariableConfigEntity> parameterEntities = new List<IntermediateVariableConfigEntity>();

        /// <summary>
        /// Holds at most one row of current values; each column is named by a variable's Keys.
        /// </summary>
        private DataTable intermediateVariableDatas = new DataTable();

        /// <summary>
        /// Stays null until SetSystemProtocolCommand runs, so GetRollPolingParameterPage needs
        /// InitIntermediateVariableConfig or an explicit set first.
        /// </summary>
        protected List<model.IntermediateVariableProtocolCommandEntity>
            intermediateVariableProtocolCommands = null;

        private static IntermediateVariableHandler instance = null;

        public void ClearIntermediateVariableDatas()
        {
            intermediateVariableDatas.Clear();
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static IntermediateVariableHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new IntermediateVariableHandler();
                }

                return instance;
            }
        }


        private readonly object myLock = new object();

        /// <summary>
        /// At construction parameterEntities is still empty, so the table starts with no columns
        /// until InitIntermediateVariableConfig fills the list and rebuilds it.
        /// </summary>
        public IntermediateVariableHandler()
        {
            
            IntViewData();
        }


        public List<IntermediateVariableConfigEntity> GetParameterEntities
        {
            get { return parameterEntities; }
        }

        /// <summary>
        /// Null is turned into an empty list, so CreateSql and IntViewData can read Count without a
        /// null check.
        /// </summary>
        public List<IntermediateVariableConfigEntity> SetParameterEntities
        {
            set
            {
                if (value == null)
                {
                    parameterEntities = new List<IntermediateVariableConfigEntity>();
                }
                else
                {
                    parameterEntities = value;
                }
            }
        }

        public void SetSystemProtocolCommand(List<model.IntermediateVariableProtocolCommandEntity> deviceCommand)
        {
            intermediateVariableProtocolCommands = deviceCommand;
        }

        public List<model.IntermediateVariableProtocolCommandEntity> GetSystemProtocolCommand()
        {
            return intermediateVariableProtocolCommands;
        }

        /// <summary>
        /// Writes each entity's Value into the one shared row, creating that row on the first call;
        /// when Enums is set, the first comma-separated entry starting with the value replaces it,
        /// e.g. Value "2" with Enums "1:Off,2:On" stores "2:On". Any exception is logged, not
        /// thrown.
        /// </summary>
        public void
            SetIntermediateVariableDatas(List<IntermediateVariableConfigEntity> dataEntitys)
        {
            try
            {
                lock (myLock)
                {
                    DataRow dataRow = null;
                    // Only row 0 is ever used, so each call overwrites the previous values instead
                    // of adding history.
                    if (intermediateVariableDatas.Rows.Count == 0)
                    {
                        dataRow = intermediateVariableDatas.NewRow();
                        intermediateVariableDatas.Rows.Add(dataRow);
                    }
                    else
                    {
                        dataRow = intermediateVariableDatas.Rows[0];
                    }

                    foreach (IntermediateVariableConfigEntity parameter in dataEntitys)
                    {
                        // Entities whose Keys has no column, for example ones added after the last
                        // IntViewData, are skipped.
                        if(dataRow.Table.Columns.Contains(parameter.Keys))
                        {
                            dataRow[parameter.Keys] = parameter.Value;
                            string enumMsgs = parameter.Enums;
                            if (!string.IsNullOrEmpty(enumMsgs))
                            {
                                string[] enumMsg = enumMsgs.Split(',');
                                foreach (string s in enumMsg)
                                {
                                    if (!s.IsEmpty() && s.StartsWith(parameter.Value))
                                    {
                                        dataRow[parameter.Keys] = s;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }


        /// <summary>
        /// The order matters: device state and, outside playback, control data are loaded first;
        /// then the variable list and the command list are replaced; only then are the columns
        /// rebuilt from the new list. Failures are logged by stack trace and leave whatever was
        /// already loaded.
        /// </summary>
        public void InitIntermediateVariableConfig(bool createData = true, bool isHistory = false)
        {
            try
            {
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetMonitorStatus();

                if (!isHistory)
                {
                    model.DeviceParameterConfigHandler.SetControlData();
                }
                // The configured variables (of the loaded recording when playing back) and the
                // polled pages, as LoadParameter does for the protocol commands.
                DBDataCache.Instance.ForceRefresh = true;
                // ForceRefresh is set just before this so the cache reads the variables again
                // rather than returning its earlier list.
                SetParameterEntities = DBDataCache.Instance.GetIntermediateVariables();
                SetSystemProtocolCommand(dal.IntermediateVariableProtocolCommandDAL.Instance.QuerySystemSettingInfo());
                // Must follow SetParameterEntities, since the column set is built from that list.
                IntViewData(isHistory);
            }
            catch (Exception e)
            {
                log.Error(e.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Replaces all columns with one per variable: the name is Keys and the caption is Alias,
        /// or ParametersName when Alias is empty, plus the unit for the current unit system, e.g.
        /// ParametersName "Pressure" with Metric "MPa" gives "Pressure(MPa)". Two variables with
        /// the same Keys make AddRange throw a DuplicateNameException, which is caught and logged.
        /// </summary>
        public void IntViewData(bool isHistory = false)
        {
            try
            {
                lock (myLock)
                {
                    List<backend.model.IntermediateVariableConfigEntity> dataList = parameterEntities;
                    if (dataList != null)
                    {
                        intermediateVariableDatas.Columns.Clear();
                        DataColumn[] columns = new DataColumn[dataList.Count];
                        for (int i = 0; i < dataList.Count; i++)
                        {
                            string tmpName = dataList[i].Alias.IsEmpty() ? dataList[i].ParametersName : dataList[i].Alias;
                            string unit = model.SystemInfo.Instance.Unit == model.UnitEnum.Imperial ?
                                dataList[i].Imperial : dataList[i].Metric;
                            // A blank or whitespace-only unit adds no bracketed suffix.
                            string unitHeader = unit.Trim().Length > 0 ? "(" + unit + ")" : "";

                            DataColumn dc = new DataColumn();
                            dc.ColumnName = dataList[i].Keys;
                            dc.Caption = tmpName + unitHeader;
                            columns[i] = dc;
                        }

                        intermediateVariableDatas.Columns.AddRange(columns);
                    }



                }
            }
            catch (Exception e)
            {
                log.Error(e);
            }
        }

        /// <summary>
        /// Returns the live table rather than a copy, so callers see later writes; null is returned
        /// only if an exception is caught.
        /// </summary>
        public DataTable GetIntermediateVariableDatas()
        {
            try
            {
                lock (myLock)
                {

                    // With no configured pages the row is dropped so callers do not show values
                    // from an earlier configuration.
                    if (GetParameterPage().Count == 0)
                    {
                        intermediateVariableDatas.Rows.Clear();
                    }


                    return intermediateVariableDatas;
                }
            }
            catch (Exception e)
            {
                log.Error(e.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Lists the Command text of every protocol command whose Status is true, in stored order.
        /// </summary>
        public List<string> GetRollPolingParameterPage()
        {
            return intermediateVariableProtocolCommands.Where(w => w.Status).Select(s => s.Command).ToList();
        }

        /// <summary>
        /// Yields each distinct ParametersPage once, in order of first appearance; exceptions are
        /// logged and rethrown.
        /// </summary>
        public List<int> GetParameterPage()
        {
            List<int> GetParameterPageList;
            try
            {
                GetParameterPageList = parameterEntities?.GroupBy(g => g.ParametersPage).Select(s => s.Key).ToList();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message, ex);
                throw ex;
            }

            return GetParameterPageList;
        }

        /// <summary>
        /// Creates the fixed export tables, then one table named IntermediateVariable_&lt;page&gt;
        /// per page, with a column per variable: Varchar for decoder sequences, error fields or
        /// DataType 311, Double otherwise, plus page, frame and time columns. For page 3 with keys
        /// A and B, both numeric, it runs "CREATE TABLE [IntermediateVariable_3] (  [A]  Double ,
        /// [B]  Double ,ParametersPage INTEGER,DataFrames INTEGER,CreateDateTime DATETIME);".
        /// </summary>
        public void CreateSql()
        {
            try
            {
                // 配置文件
                DatabaseUtil.CreateExpportTable("IntermediateVariableConfigFile", typeof(ConfigFilesEntity),
                    SQLiteHelper.Db);

                // 配置文件参数
                DatabaseUtil.CreateExpportTable("IntermediateVariableConfig", typeof(IntermediateVariableConfigEntity),
                    SQLiteHelper.Db);

                DatabaseUtil.CreateExpportTable("Command_ED", typeof(model.DeviceCommandParameterInformation), SQLiteHelper.Db);

                DatabaseUtil.CreateExpportTable("IntermediateVariableProtocolCommand", typeof(model.IntermediateVariableProtocolCommandEntity), SQLiteHelper.Db);

                DatabaseUtil.CreateExpportTable("IntermediateVariableArea", typeof(IntermediateVariableAreaEntity),
                    SQLiteHelper.Db);


                // The fixed tables above are created even when no variables are configured; only
                // the page tables need the list.
                if (parameterEntities.Count == 0)
                {
                    return;
                }

                var CollectionDataFrameNameEntities = parameterEntities.GroupBy(g => g.ParametersPage);
                StringBuilder sb = new StringBuilder();
                //清空
                foreach (var keys in CollectionDataFrameNameEntities)
                {
                    sb.Clear();
                    string tableName = string.Format("IntermediateVariable_{0}", keys.Key);

                    sb.AppendFormat("CREATE TABLE [{0}] (", tableName);
                    foreach (var key in keys)
                    {
                        if (key.DecoderSequence || key.IsErrorField || key.DataType == 311)
                        {
                            sb.AppendFormat("  [{0}] {1}", key.Keys, " Varchar ");
                            sb.Append(",");
                        }
                        else
                        {
                            sb.AppendFormat("  [{0}] {1}", key.Keys, " Double ");
                            sb.Append(",");
                        }
                    }

                    sb.Append("ParametersPage INTEGER,");
                    sb.Append("DataFrames INTEGER,");

                    sb.Append("CreateDateTime DATETIME");
                    sb.Append(");");
                    SQLiteHelper.Db.ExcuteNonQuery(sb.ToString());
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds one INSERT from the given entities: each Keys is followed by "],[" so the
        /// format's opening "[" and the trailing "ParametersPage]" close the list. For keys A and B
        /// with values 1.5 and 2 on page 2 and frame 7 it builds "insert into
        /// IntermediateVariable_2 ([A],[B],[ParametersPage],DataFrames,CreateDateTime) values
        /// (1.5,2,2,7,'…')".
        /// </summary>
        public void InsertData(int DataFrames, DateTime dateTime, List<backend.model.IntermediateVariableConfigEntity> datas)
        {
            try
            {
                int pageIndex = -1;
                string field = string.Empty;
                string value = string.Empty;
                foreach (var item in datas)
                {
                    field += item.Keys + "],[";

                    // Uses the same typing rule as CreateSql, so text columns get quoted values
                    // and numeric ones bare values.
                    if (item.DecoderSequence || item.IsErrorField || item.DataType == 311)
                    {
                        value += "'" + item.Value + "',";
                    }
                    else
                    {
                        value += item.Value + ",";
                    }
                    // The page of the last entity names the target table, so all entities passed
                    // in are expected to share one page; with an empty list it stays -1.
                    pageIndex = item.ParametersPage;
                }

                string sql = string.Format("insert into IntermediateVariable_{0} ([{1}ParametersPage],DataFrames,CreateDateTime) values ({2}{3},{4},'{5}')", new object[]
                                {
                                      pageIndex, field,  value, pageIndex, DataFrames, dateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo)
                                });
                SQLiteHelper.Db.ExcuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                // Insert failures are logged and not rethrown, so the caller continues with the
                // next frame.
                log.Error(ex);
            }
        }

        public void CreateControlData(List<model.DeviceCommandParameterInformation> info)
        {
            try
            {
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Reports false whatever the handler's state.
        /// </summary>
        public bool IsExistControl()
        {
            return false;
        }
    }
}
