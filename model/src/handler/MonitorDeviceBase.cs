/*
 * Holds the shared monitor state for five device kinds (system, ODU, IDU, MS and chopping device)
 * and the common steps that fill, read and reset it. CreateView builds one empty view table per
 * kind from the visible-parameter configuration and copies that schema into a matching storage
 * table. The BaseData helpers then write one row per device address into the storage tables from
 * entity properties, on background tasks serialized by per-kind locks. The Get*ViewData methods
 * build localized, unit-captioned tables filtered by address lists for grid binding, and
 * ClearOldData and StopTxThread reset the lists and tables. GetProtocolVersion asks the device
 * over the serial service, with bounded polling, which protocol to use. Many virtual members only
 * return defaults so that derived monitors can override them.
 */
using backend.dal;
using backend.model;
using backend.model.Middleware;
using dal;
using enums;
using handler;
using helper;
using log4net;
using model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using util;
using backend.service;

namespace handler
{
    /// <summary>
    /// The MonitorDevice base class implements the general methods of the monitor.
    /// </summary>
    public abstract class MonitorDeviceBase : MonitorDeviceService
    {
        // view table
        protected DataTable sysViewTable;
        /// <summary>
        /// View tables: one row per device address, rebuilt with fresh columns by CreateView,
        /// filled by derived classes and read by the Get*ViewData filters. The ODU and IDU key
        /// columns are "odu" and "idu", and the MS and chopping device key column is "address".
        /// </summary>
        protected DataTable iduViewTable;
        protected DataTable oduViewTable;
        protected DataTable msViewTable;
        protected DataTable choppingDeviceViewTable;

        // storage table
        protected DataTable sysDataTable;
        /// <summary>
        /// Storage tables: CreateView makes them as schema copies of the view tables, the BaseData
        /// helpers fill them, and the GetXxxBaseData getters hand them out by reference.
        /// </summary>
        protected DataTable oduDataTable;
        protected DataTable iduDataTable;
        protected DataTable msDataTable;
        protected DataTable choppingDeviceDataTable;

        /// <summary>
        /// StopTxThread cancels both sources before it aborts the worker threads; both may be null,
        /// which the null-conditional calls there allow.
        /// </summary>
        protected CancellationTokenSource saveDataTokenSource;
        protected CancellationTokenSource delaySendTokenSource;

        // Queues for the data storage
        protected ConcurrentQueue<DataSaveQueueList> dataSaveQueueLists = new ConcurrentQueue<DataSaveQueueList>();
        /// <summary>
        /// Set only through SetDataFrames.
        /// </summary>
        protected int frameNumber = 0;
        protected ConcurrentQueue<DeviceFaultInfo> faultDataSaveQueueLists = new ConcurrentQueue<DeviceFaultInfo>();

        /// <summary>
        /// Retry state for GetProtocolVersion. retryCount counts polls of the response queue and
        /// retrySend counts resends, and both are reset at the start of each query. queryRetryMax
        /// of 3 with retryTimeout of 200 ms gives up to four polls with three 200 ms sleeps (about
        /// 600 ms) per send. sendRetryMax of 0 means the command is sent only once.
        /// </summary>
        protected int retryCount = 0;
        protected int retrySend = 0;
        protected int queryRetryMax = 3;
        protected int sendRetryMax = 0;
        protected int retryTimeout = 200;

        /// <summary>
        /// Monitor object for WaitLock. Monitor.Wait on it returns true only when another thread
        /// pulses this object during the wait.
        /// </summary>
        protected object lockSendCommand = new object();
        protected Thread threadSendCommand = null;
        protected Thread threadReceiveReport = null;

        /// <summary>
        /// monitorStatus and isStopSaveData change only through their setters, and StopTxThread
        /// sets pollingStatus back to false.
        /// </summary>
        protected bool monitorStatus = false;
        protected bool pollingStatus = false;
        protected bool isStopSaveData = false;

        /// <summary>
        /// iduOnlineList is the candidate list that ClearOldData(true) can refill with 64
        /// placeholders. iduOnlineList_Practical holds the IDUs actually reported online, and only
        /// SetIduOnlineLists adds to it.
        /// </summary>
        protected List<OnLineIdu> iduOnlineList = new List<OnLineIdu>();
        protected List<OnLineIdu> iduOnlineList_Practical = new List<OnLineIdu>();
        protected List<int> oduOnLineIndex = new List<int>();
        protected List<OnLineMiddleware> middlewareOnlineList = new List<OnLineMiddleware>();
        protected List<int> msOnLineIndex_Practical = new List<int>();
        protected List<int> cdOnLineIndex_Practical = new List<int>();

        /// <summary>
        /// Address lists and per-device info lists. ClearOldData empties both info lists, and
        /// GetOduOnLineInfo and GetIduOnLineInfo return them by reference.
        /// </summary>
        protected List<int> oduQueryList = new List<int>();
        protected List<int> iduQueryList = new List<int>();
        protected List<OduInfoEntity> oduInfoLists = new List<OduInfoEntity>();
        protected List<IduInfoEntity> iduInfoLists = new List<IduInfoEntity>();

        /// <summary>
        /// Filled by LoadParameter with only the entries whose IsVisible or ChartVisible equals 1.
        /// They stay null until that runs and are left unchanged under the Modbus protocol.
        /// </summary>
        protected List<ParametersInfoEntity> sysVisibleParameters = null;
        protected List<ParametersInfoEntity> oduVisibleParameters = null;
        protected List<ParametersInfoEntity> iduVisibleParameters = null;
        protected List<ParametersInfoEntity> msVisibleParameters = null;
        protected List<ParametersInfoEntity> choppingDeviceVisibleParameters = null;

        /// <summary>
        /// Start as null, so the two Clear methods below check for null before clearing.
        /// </summary>
        protected List<ModbusDevicePointInfo> modbusDevicePoints = null;
        /// <summary>
        /// Rebuilt by StartTxThread with one hint per parameter page, and reset to not-hinted by
        /// SetVarHintState.
        /// </summary>
        protected List<backend.model.IntermediateVariableHint> intermediateVariableIndicationHint = new List<backend.model.IntermediateVariableHint>();
        protected List<ModbusDevicePointInfo> modbusTcpDevicePoints = null;

        /// <summary>
        /// The report carries the local host IP, read once when the instance is constructed.
        /// </summary>
        protected backend.model.MonitorReportData monitorReportData = new backend.model.MonitorReportData { Ip = SystemCommon.GetLocalHostIp() };
        protected Queue<Dictionary<string, object>> modbusDevicePointsQueue = new Queue<Dictionary<string, object>>();
        protected Queue<Dictionary<string, double>> modbusTcpDevicePointsQueue = new Queue<Dictionary<string, double>>();

        /// <summary>
        /// Caption tables used for grid binding, built lazily by the Get*ViewData methods.
        /// RefreshParameterView sets them back to null so that the next call rebuilds their columns
        /// and captions, for example after the unit system changes.
        /// </summary>
        protected DataTable sysPara = null;
        protected DataTable iduPara = null;
        protected DataTable oduPara = null;
        protected DataTable msPara = null;
        protected DataTable choppingDevicePara = null;

        protected object lockSysLoadView = new object();
        protected object lockOduLoadView = new object();
        protected object lockIduLoadView = new object();
        protected object lockMsLoadView = new object();
        protected object lockChoppingDeviceLoadView = new object();

        /// <summary>
        /// Each lock serializes the background tasks of one BaseData helper, so two updates for the
        /// same kind never edit its storage table at once.
        /// </summary>
        protected object lockSysBaseData = new object();
        protected object lockOduBaseData = new object();
        protected object lockIduBaseData = new object();
        protected object lockMsBaseData = new object();
        protected object lockChoppingDeviceBaseData = new object();

        /// <summary>
        /// SetSystemProtocolCommand and ClearOldData both set all three isSend flags back to true.
        /// </summary>
        protected List<SystemProtocolCommandEntity> systemProtocolCommands = null;
        protected bool[] isSend = new bool[3];
        protected int repetitionNum = 0;

        protected bool run_once = true;

        /// <summary>
        /// Shared DAL singleton that every configuration query in this class goes through.
        /// </summary>
        protected SystemParameter_DAL systemParameter_DAL = SystemParameter_DAL.Instance;
        private static ILog log = LogManager.GetLogger("MonitorDeviceBase");

        /// <summary>
        /// The export state of the fault information.
        /// </summary>
        protected static bool exportFaultInfoState = false;

        /// <summary>
        /// Gets or sets the action that load the parameter entities when is the first startup system, or the unit conversion.
        /// </summary>
        public Action LoadParamListOriginAction { get; set; }

        /// <summary>
        /// Resets the hint state of the intermediate variables.
        /// </summary>
        public void SetVarHintState()
        {
            // Marks every hint as not shown; does nothing when the list is empty.
            intermediateVariableIndicationHint.ForEach(hint => hint.HintState = false);
        }

        /// <summary>
        /// Clear the read Modbus device point list.
        /// </summary>
        public void ClearModbusDevicePoints()
        {
            // The list starts as null until a derived class assigns it, hence the null check.
            if (modbusDevicePoints != null && modbusDevicePoints.Count > 0)
            {
                modbusDevicePoints.Clear();
            }
        }

        /// <summary>
        /// Clear the read Modbus TCP device point list.
        /// </summary>
        public void ClearModbusTcpDevicePoints()
        {
            if (modbusTcpDevicePoints != null && modbusTcpDevicePoints.Count > 0)
            {
                modbusTcpDevicePoints.Clear();
            }
        }

        /// <summary>
        /// The received serial port message.
        /// </summary>
        protected byte[] ReceiveSerialPortData;

        /// <summary>
        /// Gets a copy of the received serial port message and clears it.
        /// </summary>
        /// <returns>Returns result.</returns>
        public virtual byte[] GetSerialReplyMessage()
        {
            // Hands each received message out at most once. The finally block clears the field on
            // every path, so a second call returns null until new data arrives.
            try
            {
                if (ReceiveSerialPortData == null)
                {
                    return null;
                }
                // Returns a separate array, so later writes to the field do not change what the
                // caller holds.
                byte[] data = new byte[ReceiveSerialPortData.Length];
                Array.Copy(ReceiveSerialPortData, 0, data, 0, ReceiveSerialPortData.Length);
                return data;
            }
            catch (Exception)
            {
                // Any failure while copying is reported as "no message", and the field is still
                // cleared by the finally block.
                return null;
            }
            finally
            {
                ReceiveSerialPortData = null;
            }
        }

        /// <summary>
        /// Get all IDU data to monitortabpage.
        /// </summary>
        public virtual DataTable GetIduAllData()
        {
            // Returns the live table, not a copy. It is null before CreateView runs and is
            // replaced whenever CreateView runs again.
            return iduViewTable;
        }

        /// <summary>
        /// Gets the IDU online total.
        /// </summary>
        /// <returns>Return the idu online.</returns>
        public virtual int GetIduOnLineCount()
        {
            // Counts only the IDUs actually reported online, not the candidate list.
            return iduOnlineList_Practical.Count;
        }

        /// <summary>
        /// Gets the IDU online lists.
        /// </summary>
        /// <returns>Return the idu lists properties.</returns>
        public virtual List<IduInfoEntity> GetIduOnLineInfo()
        {
            return iduInfoLists;
        }

        /// <summary>
        /// Returns the candidate list by reference, unlike the practical getter below, which
        /// returns a copy.
        /// </summary>
        public virtual List<OnLineIdu> GetIduOnLineLists()
        {
            return iduOnlineList;
        }

        /// <summary>
        /// Get the post idu lists.
        /// </summary>
        /// <returns>Return the post idu lists properties.</returns>
        public virtual List<OnLineIdu> GetIduOnLineLists_Practical()
        {
            // Returns a new list, so callers can iterate it while ClearOldData empties the field.
            List<OnLineIdu> result = new List<OnLineIdu>();
            result.AddRange(iduOnlineList_Practical);
            return result;
        }

        /// <summary>
        /// Get monitor status.
        /// </summary>
        /// <returns>Returns the value.</returns>
        public virtual bool GetMonitorStatus()
        {
            return monitorStatus;
        }

        /// <summary>
        /// Get all ODU data to monitortabpage.
        /// </summary>
        public virtual DataTable GetOduAllData()
        {
            return oduViewTable;
        }

        /// <summary>
        /// Get all sys data to echarts.
        /// </summary>
        public virtual DataTable GetSysBaseData()
        {
            return sysDataTable;
        }

        /// <summary>
        /// Get all ODU data to echarts.
        /// </summary>
        public virtual DataTable GetOduBaseData()
        {
            return oduDataTable;
        }

        /// <summary>
        /// Get all IDU data to echarts.
        /// </summary>
        public virtual DataTable GetIduBaseData()
        {
            return iduDataTable;
        }

        /// <summary>
        /// GetMsBaseData
        /// </summary>
        public virtual DataTable GetMsBaseData()
        {
            return msDataTable;
        }

        /// <summary>
        /// GetCDBaseData
        /// </summary>
        public virtual DataTable GetCDBaseData()
        {
            return choppingDeviceDataTable;
        }

        /// <summary>
        /// Gets the ODU online total.
        /// </summary>
        /// <returns>Return the odu online.</returns>
        public virtual int GetOduOnLineCount()
        {
            return oduOnLineIndex.Count;
        }

        /// <summary>
        /// Gets the ODU online lists.
        /// </summary>
        /// <returns>Return the odu lists properties.</returns>
        public virtual List<OduInfoEntity> GetOduOnLineInfo()
        {
            return oduInfoLists;
        }

        /// <summary>
        /// Gets the MS online real lists.
        /// </summary>
        /// <returns>Return the MS lists.</returns>
        public virtual List<int> GetMsOnLineLists_Practical()
        {
            return msOnLineIndex_Practical;
        }


        /// <summary>
        /// Gets the chopping device online real lists.
        /// </summary>
        /// <returns>Return the chopping device lists.</returns>
        public virtual List<int> GetCDOnLineLists_Practical()
        {
            return cdOnLineIndex_Practical;
        }

        /// <summary>
        /// Gets the ODU online lists.
        /// </summary>
        /// <returns>Return the odu lists.</returns>
        public virtual List<int> GetOduOnLineLists()
        {
            return oduOnLineIndex;
        }

        /// <summary>
        /// Gets the polling status.
        /// </summary>
        /// <returns>Returns the value.</returns>
        public virtual bool GetPollingStatus()
        {
            return pollingStatus;
        }


        /// <summary>
        /// Gets all system view data.
        /// </summary>
        /// <returns>Returns the system view table.</returns>
        public virtual DataTable GetSystemAllData()
        {
            return sysViewTable;
        }

        /// <summary>
        /// Set the monitor status.
        /// </summary>
        /// <param name="value">The input value.</param>
        public virtual void SetMonitorStatus(bool value)
        {
            monitorStatus = value;
        }

        /// <summary>
        /// Load the parameter properties.
        /// </summary>
        public virtual void LoadParameter(bool isLoad = true)
        {
            // Under Modbus none of the parameter lists or commands are reloaded, so they keep
            // their previous values, which are null at startup.
            if (SystemInfo.Instance.ProtocolVersion != ProtocolVersionEnum.Modbus)
            {
                // If the query returns null, the null-conditional chain leaves the list null
                // instead of throwing.
                sysVisibleParameters = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.SYS, false)?.Where(w => w.IsVisible.Equals(1) || w.ChartVisible.Equals(1)).ToList();
                oduVisibleParameters = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ODU, false)?.Where(w => w.IsVisible.Equals(1) || w.ChartVisible.Equals(1)).ToList();
                iduVisibleParameters = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.IDU, false)?.Where(w => w.IsVisible.Equals(1) || w.ChartVisible.Equals(1)).ToList();
                msVisibleParameters = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.Ms, false)?.Where(w => w.IsVisible.Equals(1) || w.ChartVisible.Equals(1)).ToList();
                choppingDeviceVisibleParameters = systemParameter_DAL.QuerySystemAllData(DeviceTypeEnum.ChoppingDevice, false)?.Where(w => w.IsVisible.Equals(1) || w.ChartVisible.Equals(1)).ToList();
                systemProtocolCommands = SystemProtocolCommandDAL.Instance.QuerySystemSettingInfo();
            }
        }

        /// <summary>
        /// Set the ODU online lists.
        /// </summary>
        /// <param name="lists">The input lists.</param>
        public virtual void SetOduOnlineLists(List<int> lists)
        {
            // AddRange appends without removing duplicates. SetOduList adds to this same list, so
            // ODU addresses from both setters pile up until ClearOldData empties it.
            oduOnLineIndex.AddRange(lists);
        }

        /// <summary>
        /// Set the IDU online lists.
        /// </summary>
        /// <param name="lists">The input lists.</param>
        public virtual void SetIduOnlineLists(List<OnLineIdu> lists)
        {
            // Fills the practical list. SetIduList fills the candidate list iduOnlineList instead.
            iduOnlineList_Practical.AddRange(lists);
        }

        /// <summary>
        /// Set the MS online lists.
        /// </summary>
        /// <param name="lists">The input lists.</param>
        public virtual void SetMsOnlineLists(List<int> lists)
        {
            msOnLineIndex_Practical.AddRange(lists);
        }

        /// <summary>
        /// Set the chopping device online lists.
        /// </summary>
        /// <param name="lists">The input lists.</param>
        public virtual void SetChoppingDeviceOnlineLists(List<int> lists)
        {
            cdOnLineIndex_Practical.AddRange(lists);
        }

        /// <summary>
        /// Set the ODU lists.
        /// </summary>
        /// <param name="address">The input lists.</param>
        public virtual void SetOduList(List<int> address)
        {
            // Same target list as SetOduOnlineLists.
            oduOnLineIndex.AddRange(address);
        }

        /// <summary>
        /// Set the IDU lists.
        /// </summary>
        /// <param name="onLineIdus">The input lists.</param>
        public virtual void SetIduList(List<OnLineIdu> onLineIdus)
        {
            iduOnlineList.AddRange(onLineIdus);
        }

        /// <summary>
        /// Create the view table title..
        /// </summary>
        public virtual void CreateView()
        {
            try
            {
                #region Create Grid view datatable.
                // Drops the cached caption tables first, so the grid tables are rebuilt against
                // the new view columns on their next request.
                RefreshParameterView();
                DataColumn dc;
                // i runs from 0 to 4 for ODU, IDU, SYS, Ms and ChoppingDevice; the default branch
                // handles i = 4.
                for (int i = 0; i < 5; i++)
                {
                    DeviceTypeEnum deviceType = DeviceTypeEnum.ODU;
                    switch (i)
                    {
                        case 0:
                            {
                                // Each pass assigns a brand-new table, so any reference obtained
                                // earlier through a getter keeps pointing at the old table.
                                oduViewTable = new DataTable();
                                oduViewTable.Columns.Clear();
                                deviceType = DeviceTypeEnum.ODU;
                                break;
                            }
                        case 1:
                            {
                                iduViewTable = new DataTable();
                                iduViewTable.Columns.Clear();
                                deviceType = DeviceTypeEnum.IDU;
                                break;
                            }
                        case 2:
                            {
                                sysViewTable = new DataTable();
                                sysViewTable.Columns.Clear();
                                deviceType = DeviceTypeEnum.SYS;
                                break;
                            }
                        case 3:
                            {
                                msViewTable = new DataTable();
                                msViewTable.Columns.Clear();
                                deviceType = DeviceTypeEnum.Ms;
                                break;
                            }
                        default:
                            {
                                choppingDeviceViewTable = new DataTable();
                                choppingDeviceViewTable.Columns.Clear();
                                deviceType = DeviceTypeEnum.ChoppingDevice;
                                break;
                            }
                    }

                    // If the configuration query throws or returns null, the catch below logs it.
                    // Tables already replaced keep their new empty schema, the later kinds are not
                    // rebuilt, and the storage copies are skipped.
                    DataTable dt = ReadConfigTable(deviceType);
                    foreach (DataRow row in dt.Rows)
                    {
                        // One column per configuration row, named by its "fields" value. Without a
                        // DataType it defaults to string.
                        dc = new DataColumn
                        {
                            ColumnName = row["fields"].ToString(),
                        };
                        switch (i)
                        {
                            case 0:
                                {
                                    // The key column is typed as int, which lets OduBaseData read
                                    // it with Field<int?> and lets filters like "odu='5'" compare
                                    // numerically.
                                    if (row["fields"].ToString().Equals("odu"))
                                    {
                                        dc.DataType = typeof(int);
                                    }
                                    oduViewTable.Columns.Add(dc);
                                    break;
                                }
                            case 1:
                                {
                                    // The IDU key must be an int column, because IduBaseData reads
                                    // it with Field<int>, which throws on a string column.
                                    if (row["fields"].ToString().Equals("idu"))
                                    {
                                        dc.DataType = typeof(int);
                                    }
                                    iduViewTable.Columns.Add(dc);
                                    break;
                                }
                            case 2:
                                {
                                    // The system table gets no typed key column; SysBaseData looks
                                    // rows up with a string filter on "sys".
                                    sysViewTable.Columns.Add(dc);
                                    break;
                                }
                            case 3:
                                {
                                    // MsBaseData reads "address" with Field<int>, so the column
                                    // needs the int type.
                                    if (row["fields"].ToString().Equals("address"))
                                    {
                                        dc.DataType = typeof(int);
                                    }
                                    msViewTable.Columns.Add(dc);
                                    break;
                                }
                            case 4:
                                {
                                    // Same int key requirement as for MS, for
                                    // ChoppingDeviceBaseData.
                                    if (row["fields"].ToString().Equals("address"))
                                    {
                                        dc.DataType = typeof(int);
                                    }
                                    choppingDeviceViewTable.Columns.Add(dc);
                                    break;
                                }
                        }
                    }
                }
                #endregion

                #region Create echarts datatable.
                // These empty tables are replaced immediately by the copies below.
                oduDataTable = new DataTable();
                iduDataTable = new DataTable();
                sysDataTable = new DataTable();
                msDataTable = new DataTable();
                choppingDeviceDataTable = new DataTable();

                // DataTable.Copy takes both schema and rows. The view tables have no rows yet, so
                // each storage table starts empty with the same columns.
                oduDataTable = oduViewTable.Copy();
                iduDataTable = iduViewTable.Copy();
                sysDataTable = sysViewTable.Copy();
                msDataTable = msViewTable.Copy();
                choppingDeviceDataTable = choppingDeviceViewTable.Copy();
                #endregion
            }
            catch (Exception ex)
            {
                // Failures are only logged, so callers cannot tell whether the tables were
                // rebuilt.
                log.Error("create the view table failed.", ex);
            }
        }

        /// <summary>
        /// Reads the config table.
        /// </summary>
        /// <param name="type">The device type.</param>
        /// <returns>Returns result.</returns>
        private DataTable ReadConfigTable(DeviceTypeEnum type)
        {
            // Maps each device kind to its visible-data query and returns null for any other
            // value.
            switch (type)
            {
                case DeviceTypeEnum.SYS: return systemParameter_DAL.QuerySystemVisibleData(false);
                case DeviceTypeEnum.ODU: return systemParameter_DAL.QueryOduVisibleData();
                case DeviceTypeEnum.IDU: return systemParameter_DAL.QueryIduVisibleData();
                case DeviceTypeEnum.Ms: return systemParameter_DAL.QueryMsVisibleData();
                case DeviceTypeEnum.ChoppingDevice: return systemParameter_DAL.QueryChoppingDeviceVisibleData();
            }
            return null;
        }

        /// <summary>
        /// Only drops the cached caption tables; the view and storage tables are untouched.
        /// </summary>
        public virtual void RefreshParameterView()
        {
            //view table
            sysPara = null;
            iduPara = null;
            oduPara = null;
            msPara = null;
            choppingDevicePara = null;
        }

        /// <summary>
        /// Get the system view data to gridview bind table.
        /// </summary>
        /// <returns>Returns result.</returns>
        public virtual DataTable GetSystemViewData()
        {
            try
            {
                // The caption table is built once: only rows with visible='1', ordered by their
                // integer Sort value. On later calls only its rows are cleared and its columns are
                // reused.
                if (sysPara == null)
                {
                    sysPara = new DataTable();
                    // The unit column is picked by the lower-cased name of the current unit enum.
                    // If that cell holds text U, the caption becomes the localized name followed
                    // by "(U)"; blank text adds nothing.
                    foreach (DataRow row in systemParameter_DAL.QuerySystemVisibleData(false).Select("visible='1'").OrderBy(o => o.Field<int>("Sort")).ToList())
                    {
                        DataColumn dc = new DataColumn();
                        // TryFindResource returns null for a missing key, so an unknown field
                        // gives a caption made of the unit part only. This line needs a running
                        // WPF Application.Current.
                        string fieldName = System.Windows.Application.Current.TryFindResource(row["fields"])?.ToString();
                        string unit = row[SystemInfo.Instance.Unit.ToString().ToLower()].ToString();
                        string unitString = unit.Trim().Length > 0 ? "(" + unit + ")" : "";
                        dc.Caption = fieldName + unitString;
                        dc.ColumnName = row["fields"].ToString();
                        sysPara.Columns.Add(dc);
                    }
                }
                else
                {
                    sysPara.Rows.Clear();
                }

                // Before CreateView this returns a table with captions but no rows.
                if (sysViewTable == null) return sysPara;

                // The grid always gets exactly one row: a blank one when no system data has
                // arrived yet, otherwise the first system row only.
                if (sysViewTable.Rows.Count == 0)
                {
                    //add blank data
                    sysPara.Rows.Add(sysPara.NewRow());
                }
                else
                {
                    sysPara.ImportRow(sysViewTable.Rows[0]);
                }

                return sysPara;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get the ODU View data to GridView bind datatable.
        /// </summary>
        /// <param name="lists">The input odu address list.</param>
        /// <returns>Returns result.</returns>
        public virtual DataTable GetOduViewData(List<int> lists)
        {
            try
            {
                // Same lazy caption build as GetSystemViewData, taken from the ODU visible data.
                if (oduPara == null)
                {
                    oduPara = new DataTable();
                    foreach (DataRow row in systemParameter_DAL.QueryOduVisibleData().Select("visible='1'").OrderBy(o => o.Field<int>("Sort")).ToList())
                    {
                        DataColumn dc = new DataColumn();
                        string fieldName = System.Windows.Application.Current.TryFindResource(row["fields"])?.ToString();
                        string unit = row[SystemInfo.Instance.Unit.ToString().ToLower()].ToString();
                        string unitString = unit.Trim().Length > 0 ? "(" + unit + ")" : "";
                        dc.Caption = fieldName + unitString;
                        dc.ColumnName = row["fields"].ToString();
                        oduPara.Columns.Add(dc);
                    }
                }
                else
                {
                    oduPara.Rows.Clear();
                }

                // With no view table, or with an empty or null address list, the result has
                // columns but no rows. This differs from the IDU, MS and chopping device variants,
                // which add one blank row for an empty list.
                if (oduViewTable == null) return oduPara;

                if (lists != null && lists.Count > 0)
                {
                    // Rows follow the order of the input list. Addresses without a row are
                    // skipped, and a repeated address imports its row twice. For example, [3, 1]
                    // gives the row for ODU 3 and then the row for ODU 1.
                    foreach (var item in lists)
                    {
                        DataRow[] rows = oduViewTable.Select($"odu='{item}'");
                        if (rows.Count() > 0)
                        {
                            oduPara.ImportRow(rows[0]);
                        }
                    }
                }

                return oduPara;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get the IDU View data to GridView bind datatable.
        /// </summary>
        /// <param name="lists">The input idu address list.</param>
        /// <returns>Returns result.</returns>
        public virtual DataTable GetIduViewData(List<int> lists)
        {
            try
            {
                // Same lazy caption build as GetSystemViewData, taken from the IDU visible data.
                if (iduPara == null)
                {
                    iduPara = new DataTable();
                    foreach (DataRow row in systemParameter_DAL.QueryIduVisibleData().Select("visible='1'").OrderBy(o => o.Field<int>("Sort")).ToList())
                    {
                        DataColumn dc = new DataColumn();
                        string fieldName = System.Windows.Application.Current.TryFindResource(row["fields"])?.ToString();
                        string unit = row[SystemInfo.Instance.Unit.ToString().ToLower()].ToString();
                        string unitString = unit.Trim().Length > 0 ? "(" + unit + ")" : "";
                        dc.Caption = fieldName + unitString;
                        dc.ColumnName = row["fields"].ToString();
                        iduPara.Columns.Add(dc);
                    }
                }
                else
                {
                    iduPara.Rows.Clear();
                }

                // A null or empty list yields one blank row so the grid is never empty.
                if (lists != null && lists.Count > 0)
                {
                    foreach (var item in lists)
                    {
                        // A missing view table stops at the first address and returns the captions
                        // with no rows.
                        if (iduViewTable == null)
                            break;
                        DataRow[] rows = iduViewTable.Select($"idu='{item}'");
                        if (rows.Count() > 0)
                        {
                            iduPara.ImportRow(rows[0]);
                        }
                    }
                }
                else
                {
                    iduPara.Rows.Add(iduPara.NewRow());
                }

                return iduPara;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get the MS View data to GridView bind datatable.
        /// </summary>
        /// <param name="lists">The input ms address list.</param>
        /// <returns>Returns result.</returns>
        public virtual DataTable GetMsViewData(List<int> lists)
        {
            try
            {
                // Same lazy caption build as GetSystemViewData, taken from the MS visible data.
                if (msPara == null)
                {
                    msPara = new DataTable();
                    foreach (DataRow row in systemParameter_DAL.QueryMsVisibleData().Select("visible='1'").OrderBy(o => o.Field<int>("Sort")).ToList())
                    {
                        DataColumn dc = new DataColumn();
                        string fieldName = System.Windows.Application.Current.TryFindResource(row["fields"])?.ToString();
                        string unit = row[SystemInfo.Instance.Unit.ToString().ToLower()].ToString();
                        string unitString = unit.Trim().Length > 0 ? "(" + unit + ")" : "";
                        dc.Caption = fieldName + unitString;
                        dc.ColumnName = row["fields"].ToString();
                        msPara.Columns.Add(dc);
                    }
                }
                else
                {
                    msPara.Rows.Clear();
                }

                // Same filter rules as GetIduViewData, keyed on the MS "address" column.
                if (lists != null && lists.Count > 0)
                {
                    foreach (var item in lists)
                    {
                        if (msViewTable == null)
                            break;
                        DataRow[] rows = msViewTable.Select($"address='{item}'");
                        if (rows.Count() > 0)
                        {
                            msPara.ImportRow(rows[0]);
                        }
                    }
                }
                else
                {
                    msPara.Rows.Add(msPara.NewRow());
                }

                return msPara;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get the Chopping device View data to GridView bind datatable.
        /// </summary>
        /// <param name="lists">The input chopping device address list.</param>
        /// <returns>Returns result.</returns>
        public virtual DataTable GetChoppingDeviceViewData(List<int> lists)
        {
            try
            {
                // Same lazy caption build as GetSystemViewData, taken from the chopping device
                // visible data.
                if (choppingDevicePara == null)
                {
                    choppingDevicePara = new DataTable();
                    foreach (DataRow row in systemParameter_DAL.QueryChoppingDeviceVisibleData().Select("visible='1'").OrderBy(o => o.Field<int>("Sort")).ToList())
                    {
                        DataColumn dc = new DataColumn();
                        string fieldName = System.Windows.Application.Current.TryFindResource(row["fields"])?.ToString();
                        string unit = row[SystemInfo.Instance.Unit.ToString().ToLower()].ToString();
                        string unitString = unit.Trim().Length > 0 ? "(" + unit + ")" : "";
                        dc.Caption = fieldName + unitString;
                        dc.ColumnName = row["fields"].ToString();
                        choppingDevicePara.Columns.Add(dc);
                    }
                }
                else
                {
                    choppingDevicePara.Rows.Clear();
                }

                // Same filter rules as GetIduViewData, keyed on the chopping device "address"
                // column.
                if (lists != null && lists.Count > 0)
                {
                    foreach (var item in lists)
                    {
                        if (choppingDeviceViewTable == null)
                            break;
                        DataRow[] rows = choppingDeviceViewTable.Select($"address='{item}'");
                        if (rows.Count() > 0)
                        {
                            choppingDevicePara.ImportRow(rows[0]);
                        }
                    }
                }
                else
                {
                    choppingDevicePara.Rows.Add(choppingDevicePara.NewRow());
                }

                return choppingDevicePara;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stop the monitor work.
        /// </summary>
        public virtual void StopTxThread(bool refresh = true)
        {
            try
            {
                // Cancellation is signalled before the threads are aborted, and the 500 ms pause
                // gives them time to wind down before the shared lists and tables are cleared. Any
                // exception is logged and skips the remaining steps, leaving pollingStatus as it
                // was.
                delaySendTokenSource?.Cancel();
                saveDataTokenSource?.Cancel();

                threadReceiveReport?.Abort();
                threadSendCommand?.Abort();
                Thread.Sleep(500);
                // Passing refresh = false stops polling but keeps the collected data visible.
                if (refresh) ClearOldData(false);
                pollingStatus = false;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// In multi-unit mode, replaces the candidate list with 64 placeholders for addresses 0 to
        /// 63, each with a null IduType. In single-function mode the list is left as it is.
        /// </summary>
        private void InitIduOnLineList()
        {
            if (!SystemInfo.Instance.Single_FunctionEnable)
            {
                iduOnlineList = new List<OnLineIdu>();
                for (int i = 0; i < 64; i++)
                {
                    OnLineIdu idu = new OnLineIdu();
                    idu.Address = i;
                    idu.IduType = null;
                    iduOnlineList.Add(idu);
                }
            }
        }

        /// <summary>
        /// Clears the old data to start the system byte comm msg.
        /// </summary>
        /// <param name="isStart">Is start the system</param>
        public virtual void ClearOldData(bool isStart = false)
        {
            // A stop (isStart false) empties the candidate IDU, ODU and middleware lists. A start
            // keeps the ODU and middleware lists and refills the IDU candidates instead.
            if (!isStart)
            {
                iduOnlineList?.Clear();
                oduOnLineIndex?.Clear();
                middlewareOnlineList?.Clear();
            }
            else
            {
                InitIduOnLineList();
            }

            // On both paths the practical lists, info lists and the rows of all ten tables are
            // emptied. DataTable.Clear keeps the columns, so CreateView is not needed again.
            msOnLineIndex_Practical?.Clear();
            cdOnLineIndex_Practical?.Clear();
            iduOnlineList_Practical?.Clear();
            oduInfoLists?.Clear();
            iduInfoLists?.Clear();
            sysViewTable?.Clear();
            iduViewTable?.Clear();
            oduViewTable?.Clear();
            msViewTable?.Clear();
            choppingDeviceViewTable?.Clear();
            sysDataTable?.Clear();
            oduDataTable?.Clear();
            iduDataTable?.Clear();
            msDataTable?.Clear();
            choppingDeviceDataTable?.Clear();
            // A fresh queue replaces the old one, so any save items still pending are dropped.
            dataSaveQueueLists = new ConcurrentQueue<DataSaveQueueList>();
            // Re-arms all three send flags, as SetSystemProtocolCommand also does.
            isSend[0] = true;
            isSend[1] = true;
            isSend[2] = true;
        }

        /// <summary>
        /// Format the monitor properties.
        /// </summary>
        /// <param name="entities">The source entities.</param>
        /// <param name="propertyName">The field name.</param>
        /// <param name="value">The value.</param>
        /// <returns>Return the format value.</returns>
        protected object FieldsFormat(List<ParametersInfoEntity> entities, string propertyName, object value)
        {
            // Field names are matched case-insensitively, and each metric test converts from the
            // original value. A Celsius field is converted to Fahrenheit only in Imperial, a MPa
            // field always goes through the unit's pressure conversion, and an Hp field is
            // converted only in Imperial.
            object data = value;
            if (entities.Where(w => w.Fields.ToLower().Equals(propertyName.ToLower()) && w.Metric.Equals("℃")).FirstOrDefault() != null)
            {
                if (SystemInfo.Instance.Unit == UnitEnum.Imperial)
                {
                    data = Convert.ToDouble(value).GetFahrenheit();
                }
            }

            if (entities.Where(w => w.Fields.ToLower().Equals(propertyName.ToLower()) && w.Metric.Equals("MPa")).FirstOrDefault() != null)
            {
                data = SystemInfo.Instance.Unit.PressureConversion(Convert.ToDouble(value));
            }

            if (entities.Where(w => w.Fields.ToLower().Equals(propertyName.ToLower()) && w.Metric.Equals("Hp")).FirstOrDefault() != null)
            {
                if (SystemInfo.Instance.Unit == UnitEnum.Imperial)
                {
                    data = Convert.ToDouble(value).HorseConversion();
                }

            }

            // Null or empty results, for example an empty string on a field with no unit match,
            // are shown as "--".
            if (string.IsNullOrEmpty(data?.ToString()))
            {
                data = "--";
            }
            return data;
        }

        /// <summary>
        /// Set the stop save data status.
        /// </summary>
        /// <param name="value">The input value.</param>
        public virtual void SetSaveDataStatus(bool value)
        {
            isStopSaveData = value;
        }

        /// <summary>
        /// Waits the data lock to delay next write port.
        /// </summary>
        /// <param name="delayTime">The delay time.</param>
        public virtual void WaitLock(int delayTime)
        {
            // Blocks for up to delayTime ms waiting for a pulse. When pulsed, it also sleeps one
            // polling cycle while still holding the lock, which delays any other thread trying to
            // enter lockSendCommand.
            lock (lockSendCommand)
            {
                bool result = Monitor.Wait(lockSendCommand, delayTime);
                if (result)
                {
                    Thread.Sleep(SystemInfo.Instance.PollingCycleTime);
                }
                else
                {
                    // On timeout it only logs and returns at once, without the extra polling
                    // delay.
                    log.Warn("No message received within the timeout range.");
                }
            }
        }

        /// <summary>
        /// Load the base parameters to system cache datatable for echarts.
        /// </summary>
        /// <typeparam name="T">The target class properties.</typeparam>
        /// <param name="entity">The properties data.</param>
        /// <param name="address">The system address.</param>
        protected void SysBaseData<T>(T entity, int address)
        {
            try
            {
                // Fire-and-forget: the method returns before the row is written, and exceptions
                // inside the task, such as sysDataTable being null before CreateView, are not seen
                // by the outer catch.
                Task.Run(() =>
                {
                    lock (lockSysBaseData)
                    {
                        bool isSys = false;
                        DataRow row = null;
                        // Finds the row for this system address with a string filter on "sys". If
                        // found, it is updated in place; otherwise a new row is prepared.
                        var cache = sysDataTable.Select(string.Format("sys='{0}'", address));
                        if (cache.ToList().Count > 0)
                        {
                            isSys = false;
                            int index = sysDataTable.Rows.IndexOf(cache.ToList()[0]);
                            row = sysDataTable.Rows[index];
                        }
                        else
                        {
                            isSys = true;
                            row = sysDataTable.NewRow();
                            row["sys"] = address;
                        }

                        // Copies every public property of the entity's runtime type into the
                        // column with the same name. A property without a matching column, or with
                        // a value the column rejects, throws and is skipped on its own.
                        foreach (var pi in entity.GetType().GetProperties())
                        {
                            try
                            {
                                // Properties declared as object are converted to Int32. For
                                // example, a boxed 2.0 stores 2 and a boxed "7" stores 7, while a
                                // null stores 0.
                                row[pi.Name] = pi.PropertyType.Name.Equals("Object") ? Convert.ToInt32(pi.GetValue(entity)) : pi.GetValue(entity);
                            }
                            catch (Exception)
                            {

                            }
                        }

                        // A new row is attached only after all its values are set, so readers
                        // never see a half-filled new row.
                        if (isSys)
                        {
                            sysDataTable.Rows.Add(row);
                        }
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Load the base parameters to ODU cache datatable for echarts.
        /// </summary>
        /// <typeparam name="T">The target class properties.</typeparam>
        /// <param name="entity">The properties data.</param>
        /// <param name="address">The ODU address.</param>
        protected void OduBaseData<T>(T entity, int address)
        {
            try
            {
                Task.Run(() =>
                {
                    lock (lockOduBaseData)
                    {
                        bool isOdu = false;
                        DataRow row = null;
                        // Field<int?> lets rows with a null "odu" cell be skipped instead of
                        // throwing; the other kinds use Field<int>, which throws on a null cell.
                        var cache = oduDataTable.AsEnumerable().Where(w => w.Field<int?>("odu").Equals(address));
                        if (cache.ToList().Count > 0)
                        {
                            isOdu = false;
                            int index = oduDataTable.Rows.IndexOf(cache.ToList()[0]);
                            row = oduDataTable.Rows[index];
                        }
                        else
                        {
                            isOdu = true;
                            row = oduDataTable.NewRow();
                            row["odu"] = address;
                        }

                        // Same property-to-column copy as SysBaseData, with the same Int32
                        // conversion for object properties.
                        foreach (var pi in entity.GetType().GetProperties())
                        {
                            try
                            {
                                row[pi.Name] = pi.PropertyType.Name.Equals("Object") ? Convert.ToInt32(pi.GetValue(entity)) : pi.GetValue(entity);
                            }
                            catch (Exception)
                            {

                            }
                        }

                        if (isOdu)
                        {
                            oduDataTable.Rows.Add(row);
                        }
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Load the base parameters to IDU cache datatable for echarts.
        /// </summary>
        /// <typeparam name="T">The target class properties.</typeparam>
        /// <param name="entity">The properties data.</param>
        /// <param name="address">The IDU address.</param>
        protected void IduBaseData<T>(T entity, int address)
        {
            try
            {
                Task.Run(() =>
                {
                    lock (lockIduBaseData)
                    {
                        bool isIdu = false;
                        DataRow row = null;
                        // Field<int> needs the "idu" column typed as int, which CreateView
                        // ensures; a null cell would throw inside the task.
                        var cache = iduDataTable.AsEnumerable().Where(w => w.Field<int>("idu").Equals(address));
                        if (cache.ToList().Count > 0)
                        {
                            isIdu = false;
                            int index = iduDataTable.Rows.IndexOf(cache.ToList()[0]);
                            row = iduDataTable.Rows[index];
                        }
                        else
                        {
                            isIdu = true;
                            row = iduDataTable.NewRow();
                            row["idu"] = address;
                        }

                        foreach (var pi in entity.GetType().GetProperties())
                        {
                            try
                            {
                                row[pi.Name] = pi.PropertyType.Name.Equals("Object") ? Convert.ToInt32(pi.GetValue(entity)) : pi.GetValue(entity);
                            }
                            catch (Exception)
                            {

                            }
                        }

                        if (isIdu)
                        {
                            iduDataTable.Rows.Add(row);
                        }
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same upsert as IduBaseData for MS rows, keyed on the int "address" column and serialized
        /// by lockMsBaseData.
        /// </summary>
        protected void MsBaseData<T>(T entity, int address)
        {
            try
            {
                Task.Run(() =>
                {
                    lock (lockMsBaseData)
                    {
                        bool isMs = false;
                        DataRow row;
                        var cache = msDataTable.AsEnumerable().Where(w => w.Field<int>("address").Equals(address));
                        if (cache.ToList().Count > 0)
                        {
                            isMs = false;
                            int index = msDataTable.Rows.IndexOf(cache.ToList()[0]);
                            row = msDataTable.Rows[index];
                        }
                        else
                        {
                            isMs = true;
                            row = msDataTable.NewRow();
                            row["address"] = address;
                        }

                        foreach (var pi in entity.GetType().GetProperties())
                        {
                            try
                            {
                                row[pi.Name] = pi.PropertyType.Name.Equals("Object") ? Convert.ToInt32(pi.GetValue(entity)) : pi.GetValue(entity);
                            }
                            catch (Exception)
                            {

                            }
                        }

                        if (isMs)
                        {
                            msDataTable.Rows.Add(row);
                        }
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same upsert as MsBaseData for chopping device rows, serialized by its own lock.
        /// </summary>
        protected void ChoppingDeviceBaseData<T>(T entity, int address)
        {
            try
            {
                Task.Run(() =>
                {
                    lock (lockChoppingDeviceBaseData)
                    {
                        bool isDevice = false;
                        DataRow row;
                        var cache = choppingDeviceDataTable.AsEnumerable().Where(w => w.Field<int>("address").Equals(address));
                        if (cache.ToList().Count > 0)
                        {
                            isDevice = false;
                            int index = choppingDeviceDataTable.Rows.IndexOf(cache.ToList()[0]);
                            row = choppingDeviceDataTable.Rows[index];
                        }
                        else
                        {
                            isDevice = true;
                            row = choppingDeviceDataTable.NewRow();
                            row["address"] = address;
                        }

                        foreach (var pi in entity.GetType().GetProperties())
                        {
                            try
                            {
                                row[pi.Name] = pi.PropertyType.Name.Equals("Object") ? Convert.ToInt32(pi.GetValue(entity)) : pi.GetValue(entity);
                            }
                            catch (Exception)
                            {

                            }
                        }

                        if (isDevice)
                        {
                            choppingDeviceDataTable.Rows.Add(row);
                        }
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Connect the IDU by main board address.
        /// </summary>
        /// <param name="systemAddress">The input MB address.</param>
        /// <param name="iduAddress">The IDU address.</param>
        /// <returns>Return the connect is successful.</returns>
        public virtual bool ConnectIdu(int systemAddress, int iduAddress)
        {
            // Base default reports success without doing anything; derived monitors override it.
            return true;
        }

        /// <summary>
        /// Connect the ODU by main board address.
        /// </summary>
        /// <param name="systemAddress">The input MB address.</param>
        /// <param name="oduAddress">The ODU address.</param>
        /// <returns>Return the connect is successful.</returns>
        public virtual bool ConnectOdu(int systemAddress, int oduAddress)
        {
            // Base default reports success without doing anything.
            return true;
        }

        /// <summary>
        /// Get the IDU online lists by main board address.
        /// </summary>
        /// <param name="systemAddress">The input MB address.</param>
        /// <returns>Return the IDU online lists.</returns>
        public virtual List<OnLineIdu> GetIduOnLineInfo(int systemAddress)
        {
            // Base default: no IDUs online.
            return new List<OnLineIdu>();
        }

        /// <summary>
        /// Load the IDU View data to GridView bind datatable.
        /// </summary>
        /// <typeparam name="T">The target class properties.</typeparam>
        /// <param name="entity">The properties data.</param>
        /// <param name="address">The input idu address.</param>
        public virtual void LoadIduViewData<T>(T entity, int address)
        {
        }

        /// <summary>
        /// Get the ODU online lists by main board address.
        /// </summary>
        /// <param name="systemAddress">The input MB address.</param>
        /// <returns>Return the ODU online lists.</returns>
        public virtual List<int> GetOduOnlineInfo(int systemAddress)
        {
            // Base default: no ODUs online.
            return new List<int>();
        }

        /// <summary>
        /// Load the ODU View data to GridView bind datatable.
        /// </summary>
        /// <typeparam name="T">The target class properties.</typeparam>
        /// <param name="entity">The properties data.</param>
        /// <param name="address">The input odu address.</param>
        public virtual void LoadOduViewData<T>(T entity, int address)
        {
        }

        /// <summary>
        /// Load the System View data to GridView bind datatable.
        /// </summary>
        /// <param name="entity">The input entity.</param>
        /// <param name="address">The input system address.</param>
        public virtual void LoadSystemViewData<T>(T entity, int address)
        {
        }

        /// <summary>
        /// Query the invalid data and fill the view data.
        /// </summary>
        /// <param name="address">The input ODU or IDU address.</param>
        /// <returns>result.</returns>
        public virtual bool QuerySystemInfo(int address)
        {
            // Base default reports success without querying.
            return true;
        }

        /// <summary>
        /// Start the monitor thread.
        /// </summary>
        public virtual void StartTxThread(bool r = false)
        {
            // The base only rebuilds the hint list: one hint per parameter page, with ByteLen
            // summing the Bytes of the first entity for each distinct Bitnum. For example, entries
            // (Bitnum 0, 2 bytes), (Bitnum 0, 2 bytes) and (Bitnum 1, 1 byte) give ByteLen 3.
            intermediateVariableIndicationHint = IntermediateVariableHandler.Instance.GetParameterEntities.GroupBy(s => s.ParametersPage).Select(g => new backend.model.IntermediateVariableHint
            {
                Page = g.Key,
                ByteLen = g.GroupBy(x => x.Bitnum).Sum(x => x.First().Bytes),
                HintState = false
            }).ToList();
        }

        /// <summary>
        /// Load the ODU editor data.
        /// </summary>
        /// <typeparam name="T">The target entity.</typeparam>
        /// <param name="entity">The target entity.</param>
        /// <param name="address">The ODU address.</param>
        /// <param name="cmd">the command indentification.</param>
        public virtual void LoadOduInfo<T>(T entity, int address, string cmd)
        {
        }

        /// <summary>
        /// Load the IDU editor data.
        /// </summary>
        /// <typeparam name="T">The target entity.</typeparam>
        /// <param name="entity">The target entity.</param>
        /// <param name="address">The IDU address.</param>
        /// <param name="cmd">the command indentification.</param>
        public virtual void LoadIduInfo<T>(T entity, int address, string cmd, bool b)
        {
        }

        /// <summary>
        /// Set the custom protocol command.
        /// </summary>
        /// <param name="deviceCommand">The input device command.</param>
        public void SetSystemProtocolCommand(List<SystemProtocolCommandEntity> deviceCommand)
        {
            // Replaces the command list by reference and re-arms every send flag.
            systemProtocolCommands = deviceCommand;
            for (int index = 0; index < isSend.Length; index++)
            {
                isSend[index] = true;
            }
        }

        /// <summary>
        /// The intermediate variable protocol commands.
        /// </summary>
        protected List<IntermediateVariableProtocolCommandEntity> intermediateVariableProtocolCommandEntities;

        public virtual List<IntermediateVariableProtocolCommandEntity> GetIntermediateVariableCommandTransceiverData()
        {
            // Returns the field itself, which stays null until a derived class assigns it.
            return intermediateVariableProtocolCommandEntities;
        }


        /// <summary>
        /// 获取数据点收发包
        /// </summary>
        public virtual List<ModbusDevicePointInfo> GetModbusDevicePoints()
        {
            // The base returns a new empty list, not the modbusDevicePoints field.
            return new List<ModbusDevicePointInfo>();
        }

        /// <summary>
        /// Load the MS View data to GridView bind datatable.
        /// </summary>
        /// <typeparam name="T">The target class properties.</typeparam>
        /// <param name="entity">The properties data.</param>
        /// <param name="address">The input ms address.</param>
        public virtual void LoadMsViewData<T>(T entity, int address)
        {
        }

        /// <summary>
        /// Load the chopping device View data to GridView bind datatable.
        /// </summary>
        /// <typeparam name="T">The target class properties.</typeparam>
        /// <param name="entity">The properties data.</param>
        /// <param name="address">The input device address.</param>
        public virtual void LoadChoppingDeviceViewData<T>(T entity, int address)
        {
        }

        /// <summary>
        /// Gets the Modbus TCP device points.
        /// </summary>
        public virtual List<ModbusDevicePointInfo> GetModbusTcpDevicePoints()
        {
            // The base returns a new empty list, not the modbusTcpDevicePoints field.
            return new List<ModbusDevicePointInfo>();
        }

        /// <summary>
        /// Get the custom protocol version from device.
        /// </summary>
        /// <param name="protocolVersion">protocol version</param>
        /// <returns>is successful</returns>
        public ProtocolVersionEnum GetProtocolVersion(ProtocolVersionEnum protocolVersion)
        {
            log.InfoFormat("The user select protocol is: {0}.", protocolVersion);
            // The user's choice is the fallback: it is returned unchanged when no reply arrives,
            // the reply cannot be decoded, or an exception occurs.
            ProtocolVersionEnum result = protocolVersion;
            try
            {
                retryCount = 0;
                retrySend = 0;

                // Pending commands are discarded first, so the next response read belongs to this
                // query.
                backend.service.SerialPortServiceImpl.Instance.SerialPortService.DisposeSendQueue();
                // If the command cannot be built, nothing is sent and the user's choice is
                // returned.
                CommandRequest requestVersion = Encoder.BuildQueryCommand("1f", 0, 0, 0, EncoderDeviceTypeEnum.外机, null);
                if (requestVersion != null)
                {
                    bool received = false;
                    while (true) //Retry the send times.
                    {
                        backend.service.SerialPortServiceImpl.Instance.SerialPortService.SendCommand(requestVersion.Buffer, false);
                        while (true)
                        {
                            // The first non-null response ends polling and counts as received even
                            // when decoding fails; in that case the result stays unchanged.
                            var response = backend.service.SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                            if (response != null)
                            {
                                var device = Decoder.Decoder_ODU_7f_0(response.Buffer);
                                if (device != null)
                                {
                                    var protocol = device.Odu_protocol_version;
                                    var machineType = (OduTypeEnum)device.Odu_machine_type;

                                    // Protocol field 1 maps to V4, 2 to V6 and 3 to V8, and any
                                    // other value keeps the user's choice.
                                    if (protocol == 1)
                                    {
                                        result = ProtocolVersionEnum.V4;
                                    }
                                    else if (protocol == 2)
                                    {
                                        result = ProtocolVersionEnum.V6;
                                    }
                                    else if (protocol == 3)
                                    {
                                        result = ProtocolVersionEnum.V8;
                                    }

                                    // Machine type checks run after the protocol field and
                                    // override it. For example, protocol 2 with machine type
                                    // V8多联机外机 ends as V8.
                                    if (machineType == OduTypeEnum.V8多联外机强制跑V6协议)
                                    {
                                        result = ProtocolVersionEnum.V6;
                                    }

                                    if (machineType == OduTypeEnum.V8多联机外机 || machineType == OduTypeEnum.V8开利大多联外机)
                                    {
                                        result = ProtocolVersionEnum.V8;
                                    }

                                    log.InfoFormat("The protocol is: {0} and machine type is: {1} from device.", protocol, machineType);
                                }
                                received = true;
                                break;
                            }

                            // With no response, waits retryTimeout and polls again until
                            // retryCount reaches queryRetryMax. With 3 and 200 ms this means four
                            // polls over about 600 ms.
                            if (retryCount < queryRetryMax)
                            {
                                Thread.Sleep(retryTimeout);
                                retryCount++;
                                continue;
                            }

                            break;
                        }

                        if (received)
                        {
                            break;
                        }

                        // A resend happens only while retrySend is below sendRetryMax; with the
                        // base value 0 the loop exits after the first send.
                        if (retrySend < sendRetryMax)
                        {
                            retryCount = 0;
                            retrySend++;
                            continue;
                        }

                        break;
                    }
                }
                log.InfoFormat("The final protocol is: {0}.", result);
                return result;
            }
            catch (Exception ex)
            {
                // The result may already reflect a decoded reply when the exception occurs later,
                // for example in logging.
                log.Error(ex);
                return result;
            }
        }

        /// <summary>
        /// Sets the data frames.
        /// </summary>
        /// <param name="frames">The input data.</param>
        public void SetDataFrames(int frames)
        {
            frameNumber = frames;
        }
    }
}
