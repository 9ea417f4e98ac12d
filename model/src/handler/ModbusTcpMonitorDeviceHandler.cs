/*
 * Polls Modbus TCP points on a background thread and stores each poll as a numbered frame.
 * StartTxThread loads the point list, clears old data and starts two loops. SaveData drains the
 * base class's save queue into ModbusTcpPointDataDAL. Unless the start is remote,
 * SendCommandThread sends one queued write batch per cycle, sleeps for the polling interval, reads
 * analog and digital values under _Lock, and enqueues them along with any nonzero fault points.
 * SendCommands feeds the write queue, while LoadParameter and SetModbusDevicePoints change the
 * shared modbusTcpDevicePoints list that the reads also use.
 */
using helper;
using util;
using modbus;
using model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using backend.dal.modbus;
using System.Windows;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace handler
{
    public class ModbusTcpMonitorDeviceHandler : MonitorDeviceBase
    {
        private ModbusTcpPointDataDAL modbusTcpPointDataDAL = ModbusTcpPointDataDAL.Instance;
        private static log4net.ILog log = log4net.LogManager.GetLogger("ModbusTcpMonitorDeviceHandler");
        /// <summary>
        /// Shared by singleton creation and by each polling cycle's read-and-enqueue step.
        /// </summary>
        private static readonly object _Lock = new object();
        
        /// <summary>
        /// Timestamp put on both the analog and the digital batch of one cycle.
        /// </summary>
        private DateTime saveDataDateTime;

        /// <summary>
        /// Frame number for the next poll; reset to 1 on each start and incremented once per cycle
        /// in which the reads do not both return null, so frames run 1, 2, 3 in order.
        /// </summary>
        private int dataFrames = 1;
        /// <summary>
        /// Raised by LoadParameter(false) when settings are merged; the polling loop clears it
        /// after the read that follows.
        /// </summary>
        private bool isDevicePointChanged;

        private static ModbusTcpMonitorDeviceHandler instance;
        public static ModbusTcpMonitorDeviceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    // Double-checked: the second null test keeps two threads that both passed the
                    // first test from creating two instances.
                    lock(_Lock)
                    {
                        if (instance == null)
                        {
                            instance = new ModbusTcpMonitorDeviceHandler();
                        }
                    }
                    
                }
                return instance;
            }
        }

        public bool IsDevicePointChanged
        {
            get { return isDevicePointChanged; }
            set { isDevicePointChanged = value; }
        }


        /// <summary>
        /// Pending write batches from SendCommands, consumed one batch per polling cycle by
        /// SendCommandThread.
        /// </summary>
        private ConcurrentQueue<List<ModbusDevicePointInfo>> modbusTcpCommand = new ConcurrentQueue<List<ModbusDevicePointInfo>>();

        private ModbusTcpMonitorDeviceHandler()
        {
            
        }

        public override void StartTxThread(bool remote = false)
        {
            try
            {
                // Repeated starts are no-ops while pollingStatus stays true.
                if (pollingStatus)
                {
                    return;
                }

                pollingStatus = true;
                // The default argument is true, so the point list is fully reloaded from the
                // database.
                LoadParameter();
                //Refresh the title
                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParamListOriginAction?.Invoke();
                ClearOldData(true);
                dataFrames = 1;
                // A fresh token is made on each start. The token passed to Task.Run only stops the
                // task from starting if it is already cancelled, so SaveData checks
                // IsCancellationRequested itself.
                saveDataTokenSource = new CancellationTokenSource(); 

                Task.Run(() => { 
                    SaveData(); 
                }, saveDataTokenSource.Token);

                // A remote start only saves data; no local polling or write thread is created.
                if (!remote)
                {
                    threadSendCommand = new Thread(SendCommandThread);
                    threadSendCommand.IsBackground = true;
                    threadSendCommand.Start(null);
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override List<int> GetOduOnlineInfo(int systemAddress)
        {
            try
            {
                var analogWaveList = ModbusHelper.Instance.ReadAnalogValueByIp(ref modbusTcpDevicePoints);
                var digitalWaveList = ModbusHelper.Instance.ReadDigitalValueByIp(ref modbusTcpDevicePoints);

                // Example: one analog value and no digital values still returns a one-element list
                // holding 1; two empty results return null, as does any exception.
                if (analogWaveList.Count > 0 || digitalWaveList.Count > 0)
                {
                    return new List<int>() { 1 };
                }
                return null;
            }
            catch (Exception ex)
            {
                log.Error("Failed to read the modbus tcp device points info", ex);
                return null;
            }
            finally
            {
                // Runs on success, on an empty result and on failure alike, resetting the base
                // repetitionNum counter.
                repetitionNum = 0;
            }
        }

        public override void LoadParameter(bool load = true)
        {
            try
            {
                // The base load always runs with true, whatever load is.
                base.LoadParameter(true);

                if (load)
                {   
                    isDevicePointChanged = false;
                    // A full reload replaces the list object, so references obtained earlier from
                    // GetModbusTcpDevicePoints still hold the old points.
                    modbusTcpDevicePoints = modbusTcpPointDataDAL.GetParameterData(HistoricalDataHandlerModbus.Instance.GetSystemLoadDataTag());
                }
                else
                {
                    // Merge path: copies display and range settings from a fresh read onto the
                    // existing points matched by Id. The existing objects, with their Value and
                    // ErrorCode, stay in place.
                    List<ModbusDevicePointInfo> modbusTcpPointInfo = modbusTcpPointDataDAL.GetParameterData(HistoricalDataHandlerModbus.Instance.GetSystemLoadDataTag());
                    if (!modbusTcpPointInfo.IsEmpty())
                    {
                        foreach (var item in modbusTcpPointInfo)
                        {
                            foreach (var lv in modbusTcpDevicePoints)
                            {
                                isDevicePointChanged = true;
                                if (item.Id.Equals(lv.Id))
                                {
                                    lv.HiLightTag = item.HiLightTag;
                                    lv.IsVisible = item.IsVisible;
                                    lv.ChartVisible = item.ChartVisible;
                                    lv.Metric = item.Metric;
                                    lv.Imperial = item.Imperial;
                                    lv.Area = item.Area;
                                    lv.Sort = item.Sort;
                                    lv.MinValue = item.MinValue;
                                    lv.MaxValue = item.MaxValue;
                                    lv.YAxisArea = item.YAxisArea;
                                    lv.CollectMode = item.CollectMode;
                                    // Ids are treated as unique; only the first matching point is
                                    // updated.
                                    break;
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

        public override void CreateView()
        {
            try
            {
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public override List<ModbusDevicePointInfo> GetModbusTcpDevicePoints()
        {
            // Returns the live list itself, so callers share it with polling and with the merge in
            // LoadParameter.
            return modbusTcpDevicePoints;
        }

        public void SetModbusDevicePoints(Dictionary<string, object> modbusDevices)
        {
            try
            {
                // Does nothing while the list is unset; keys with no matching Id are skipped.
                if (modbusTcpDevicePoints != null)
                {
                    foreach (var item in modbusDevices)
                    {
                        ModbusDevicePointInfo device = modbusTcpDevicePoints.FirstOrDefault(f => f.Id.Equals(item.Key));
                        if (device != null)
                        {
                            if (item.Value is string)
                            {
                                device.ErrorCode = item.Value.ToString();
                            }
                            else
                            {
                                device.Value = Convert.ToDouble(item.Value);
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

        public override void LoadOduViewData<T>(T entity, int address)
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                log.Error("load the odu parameter failed.", ex);
                throw ex;
            }
        }

        private void SendCommandThread(object param)
        {
            while (true)
            {
                try
                {
                    if (modbusTcpCommand.Count > 0)
                    {
                        // At most one batch is sent per cycle; null or empty batches are dequeued
                        // and dropped.
                        if(modbusTcpCommand.TryDequeue(out List<ModbusDevicePointInfo> devicePointInfos) && devicePointInfos != null && devicePointInfos.Count > 0)
                        {
                            ModbusHelper.Instance.WriteParametesByIp(devicePointInfos);
                        }
                    }

                    // Thread.Sleep takes milliseconds, so the pause is 100 ms unless PollingCycles
                    // is positive, in which case that value is used as is.
                    int seconds = 100;
                    if (SystemInfo.Instance.PollingCycles > 0)
                    {
                        seconds = SystemInfo.Instance.PollingCycles;
                    }
                    Thread.Sleep(seconds);

                    int systemAddress = SystemInfo.Instance.SystemAddress;
                    lock (_Lock)
                    {
                        // The change flag is snapshotted before reading and cleared only if it was
                        // already set, so a change raised during the reads survives to the next
                        // cycle.
                        bool isDevicePointChanged_repetition = false;
                        
                        if (isDevicePointChanged)
                        {
                            isDevicePointChanged_repetition = true;
                        }
                        Dictionary<string, Object> AnalogValues = ModbusHelper.Instance.ReadAnalogValueByIp(ref modbusTcpDevicePoints);
                        Dictionary<string, Object> DigitalValues = ModbusHelper.Instance.ReadDigitalValueByIp(ref modbusTcpDevicePoints);

                        if (isDevicePointChanged_repetition)
                        {
                            isDevicePointChanged = false;
                        }
                        // When both reads return null the cycle ends here: nothing is enqueued and
                        // dataFrames is not incremented.
                        if (AnalogValues == null && DigitalValues == null)
                        {
                            continue;
                        }

                        saveDataDateTime = DateTime.Now;
                        if (AnalogValues.Count > 0)
                        {
                            // The analog and digital batches of one cycle share the same frame
                            // number and timestamp, so they are saved as one frame.
                            dataSaveQueueLists.Enqueue(new DataSaveQueueList 
                            { 
                                Frames = dataFrames, 
                                Data = AnalogValues, 
                                CreatedDateTime = saveDataDateTime, 
                                DeviceType = DeviceTypeEnum.Modbus_TCP 
                            });
                        }
                        if (DigitalValues.Count > 0)
                        {
                            dataSaveQueueLists.Enqueue(new DataSaveQueueList
                            {
                                Frames = dataFrames,
                                Data = DigitalValues,
                                CreatedDateTime = saveDataDateTime,
                                DeviceType = DeviceTypeEnum.Modbus_TCP
                            });
                        }
                        //保存故障点位数据到队列中
                        var faultPoints = modbusTcpDevicePoints?.Where(w => (
                        w.ParametersName.Equals("故障")
                        || w.ParametersName.Equals("故障代码")
                        || w.ParametersName.Equals("故障代码(当前)")
                        || w.ParametersName.Equals("当前故障")));
                        // Points whose ParametersName is one of the four fixed fault names; only
                        // those with a nonzero Value are queued, tagged with Ip and Port joined by
                        // a colon.
                        foreach (var x in faultPoints)
                        {
                            if (x.Value != 0)
                            {
                                // FaultDateTime is formatted and parsed back, which drops the
                                // fractional seconds from the current time.
                                faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo()
                                {
                                    Serialport = x.Ip + ":" + x.Port,
                                    FaultName = x.ParametersName,
                                    FaultCode = x.Value.ToString(),
                                    DeviceType = DeviceTypeEnum.Modbus_TCP,
                                    FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                }) ;
                            }
                        }
                        
                        // Incremented inside the lock after both batches are queued, so the next
                        // cycle's data gets the next frame number.
                        dataFrames++;  
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions with this one HResult are dropped silently; any other is logged
                    // at Info, and the loop keeps running.
                    if(ex.HResult != -2146233040)
                    {
                        log.Info("Send command failed.", ex);
                    }
                }
            }
        }

        public virtual void SaveData()
        {
            int framesCache = 0;
            DateTime superClock = default;
            while (true)
            {
                // The 1 ms pause on every pass keeps the loop from spinning while the queue is
                // empty.
                Thread.Sleep(1);
                if (saveDataTokenSource.IsCancellationRequested)
                {
                    return;
                }

                // While saving is stopped, queued items are kept rather than dequeued.
                if (isStopSaveData)
                {
                    continue;
                }
                try
                {
                    // Checkpoints whenever the monitor time is a multiple of 600, then pauses one
                    // second; while the value stays on such a multiple, including 0, every pass
                    // repeats this.
                    if(SystemInfo.Instance.SystemRunMonitorTime  % 600 == 0)
                    {
                        log.Info("Auto check modbus tcp point to database.");
                        SQLiteHelper.CheckPoint();
                        Thread.Sleep(1000);
                    }

                    if (dataSaveQueueLists?.Count > 0)
                    {
                        log.DebugFormat("Current modbus tcp data queue list number is: {0}", dataSaveQueueLists.Count);
                        // Only one item is saved per pass.
                        if (dataSaveQueueLists.TryDequeue(out DataSaveQueueList dataSaveQueueList))
                        {
                            if (dataSaveQueueList == null) continue;
                            if (framesCache != dataSaveQueueList.Frames)
                            {
                                superClock = DateTime.Now;
                            }
                            
                            // Items of any other device type are dequeued here and not saved.
                            if (dataSaveQueueList.DeviceType == DeviceTypeEnum.Modbus_TCP)
                            {
                                Dictionary<string, object> d = (Dictionary<string, object>)dataSaveQueueList.Data;
                                if (d != null)
                                    ModbusTcpPointDataDAL.Instance.InsertPointData(d, dataSaveQueueList.Frames, dataSaveQueueList.CreatedDateTime);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception with this HResult shows the database-damaged message and shuts
                    // the application down; every exception is then logged and the loop continues.
                    if (ex.HResult == -2147477505)
                    {
                        ShowDatabaseDamaged();
                    }
                    log.Error(ex);
                }
            }

            // Kept out of the loop's own body, so the save loop needs no WPF assembly until it is called.
            void ShowDatabaseDamaged()
            {
                // Invoke blocks the save thread until the UI thread has shown the message and
                // started the shutdown.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    // The message text comes from the resource key system_1 and is null if the key
                    // is not found.
                    frontend.MsgBox.ShowError(System.Windows.Application.Current.TryFindResource("system_1")?.ToString(), false, 3, null);
                    System.Windows.Forms.Application.Exit();
                    System.Windows.Application.Current.Shutdown();
                });
            }
        }

        public void SendCommands(List<ModbusDevicePointInfo> modbusDevicePointInfos)
        {
            // Null or empty lists are ignored; the rest wait for SendCommandThread, so nothing is
            // sent after a remote start.
            if(modbusDevicePointInfos != null && modbusDevicePointInfos.Count > 0)
            {
                modbusTcpCommand.Enqueue(modbusDevicePointInfos);
            }
        }
    }
}
