/*
 * Runs the Modbus RTU polling cycle as a process-wide singleton. A background thread sends any
 * queued parameter list, waits one polling cycle, reads analog and digital values under a shared
 * lock and enqueues them as numbered frames, while a separate task writes those frames to the
 * database. StartTxThread has to run first: it loads the point table, clears old data, resets the
 * frame counter and creates the token that keeps SaveData alive. LoadParameter either replaces the
 * point list or merges settings into it, and the change flag it sets is cleared by the polling
 * loop.
 */
using backend.dal.modbus;
using backend.service;
using helper;
using model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using util;

namespace handler
{
    /// <summary>
    /// Polls the Modbus RTU points (ModbusDevicePoint) over the serial port, or over TCP when a
    /// point carries an ip and port, queues the readings and writes them to the database on
    /// another task.
    /// </summary>
    public class ModbusMonitorDeviceHandler : MonitorDeviceBase
    {
        private ModbusPointDataDAL modbusPointDataDAL = ModbusPointDataDAL.Instance;
        private static log4net.ILog log = log4net.LogManager.GetLogger("ModbusMonitorDeviceHandler");
        /// <summary>
        /// Guards both the one-time creation of the singleton and each read-and-enqueue step of the
        /// polling loop.
        /// </summary>
        private static readonly object _Lock = new object();

        /// <summary>
        /// Recording frame counter; reset to 1 at each start and raised after every completed poll.
        /// </summary>
        private int dataFrames = 1;
        /// <summary>
        /// Set by LoadParameter(false) when a setting is merged into a live point; cleared by
        /// LoadParameter(true) and by the polling loop once a read that began after the change has
        /// completed.
        /// </summary>
        private bool isDevicePointChanged;

        private static ModbusMonitorDeviceHandler instance;
        public static ModbusMonitorDeviceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (_Lock)
                    {
                        if (instance == null)
                        {
                            instance = new ModbusMonitorDeviceHandler();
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
        /// Pending writes, each a whole list sent in one WriteParametes call; filled by
        /// SendCommands and drained by the polling thread at one list per cycle.
        /// </summary>
        private ConcurrentQueue<List<ModbusDevicePointInfo>> modbusCommand = new ConcurrentQueue<List<ModbusDevicePointInfo>>();

        private ModbusMonitorDeviceHandler()
        {
        }

        public override void StartTxThread(bool remote = false)
        {
            if (pollingStatus)
            {
                return;
            }

            pollingStatus = true;
            // The point table is loaded before old data is cleared and before either worker
            // starts, so the first poll already reads the current points.
            LoadParameter();
            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.LoadParamListOriginAction?.Invoke();
            ClearOldData(true);
            dataFrames = 1;
            // A new source is created on every start so SaveData, which loops until this source is
            // cancelled, gets a live token; passing the token to Task.Run only keeps the task from
            // starting if it is already cancelled.
            saveDataTokenSource = new CancellationTokenSource();

            Task.Run(() =>
            {
                SaveData();
            }, saveDataTokenSource.Token);

            // With remote set only the save task runs; no polling thread is created, so nothing in
            // this class fills the save queue.
            if (!remote)
            {
                threadSendCommand = new Thread(SendCommandThread);
                threadSendCommand.IsBackground = true;
                threadSendCommand.Start(null);
            }
        }

        /// <summary>
        /// Any analog or digital value read counts as a single online unit, reported as address 1.
        /// </summary>
        public override List<int> GetOduOnlineInfo(int systemAddress)
        {
            try
            {
                var serialPort = SerialPortServiceImpl.Instance.SerialPortService.GetSerialPort();
                var analogValues = ModbusHelper.Instance.ReadAnalogValue(serialPort, ref modbusDevicePoints);
                var digitalValues = ModbusHelper.Instance.ReadDigitalValue(serialPort, ref modbusDevicePoints);
                // One read of all points is made; a non-empty analog or digital result yields the
                // list [1], both empty yield null, and any exception is logged and also yields
                // null.
                if (analogValues.Count > 0 || digitalValues.Count > 0)
                {
                    return new List<int>() { 1 };
                }
                return null;
            }
            catch (Exception ex)
            {
                log.Error("Failed to read the modbus rtu device points info", ex);
                return null;
            }
        }

        /// <summary>
        /// The Modbus protocol's monitor service loads both point tables: the RTU points here and
        /// the TCP points of ModbusTcpMonitorDeviceHandler, from the configuration database or,
        /// while a recording is loaded, from the recording.
        /// </summary>
        public override void LoadParameter(bool load = true)
        {
            try
            {
                // The base load always receives true, whatever load is, before this point table is
                // reloaded or merged.
                base.LoadParameter(true);
                bool isHistory = HistoricalDataHandlerModbus.Instance.GetSystemLoadDataTag();
                if (load)
                {
                    isDevicePointChanged = false;
                    modbusDevicePoints = modbusPointDataDAL.GetParameterData(isHistory);
                }
                else
                {
                    // Keeps the live point objects and copies only display and collect settings.
                    foreach (var item in modbusPointDataDAL.GetParameterData(isHistory))
                    {
                        // Matched by Id: points in the new data that are missing from the current
                        // list are not added, current points absent from the data are kept, and a
                        // null current list makes every lookup null, so nothing is merged.
                        var lv = modbusDevicePoints?.FirstOrDefault(f => f.Id.Equals(item.Id));
                        if (lv != null)
                        {
                            // Set on every match and never reset here; for example, merging three
                            // matching points leaves it true, and only the polling loop or a full
                            // load clears it.
                            isDevicePointChanged = true;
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
                        }
                    }
                }
                // The TCP handler gets the same load flag; it is skipped when anything above
                // throws, because the catch covers both.
                ModbusTcpMonitorDeviceHandler.Instance.LoadParameter(load);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public override List<ModbusDevicePointInfo> GetModbusDevicePoints()
        {
            return modbusDevicePoints;
        }

        private void SendCommandThread(object param)
        {
            while (true)
            {
                try
                {
                    var serialPort = SerialPortServiceImpl.Instance.SerialPortService.GetSerialPort();
                    // Queued writes are sent before each read, at most one list per cycle.
                    if (modbusCommand.TryDequeue(out List<ModbusDevicePointInfo> devicePointInfos))
                    {
                        ModbusHelper.Instance.WriteParametes(serialPort, devicePointInfos);
                    }

                    // The pause between cycles is SystemInfo.PollingCycles milliseconds when
                    // positive; zero or a negative value falls back to 100.
                    Thread.Sleep(SystemInfo.Instance.PollingCycles > 0 ? SystemInfo.Instance.PollingCycles : 100);

                    lock (_Lock)
                    {
                        // A change made during the reads survives into the next cycle.
                        bool isDevicePointChanged_repetition = isDevicePointChanged;
                        Dictionary<int, object> analogValues = ModbusHelper.Instance.ReadAnalogValue(serialPort, ref modbusDevicePoints);
                        Dictionary<int, object> digitalValues = ModbusHelper.Instance.ReadDigitalValue(serialPort, ref modbusDevicePoints);
                        // Example: if LoadParameter(false) sets the flag while the two reads are
                        // running, the snapshot taken before them is false, so the flag is not
                        // cleared here and is still true on the next cycle.
                        if (isDevicePointChanged_repetition)
                        {
                            isDevicePointChanged = false;
                        }

                        // Analog and digital entries from one poll share the frame number and time.
                        DateTime saveDataDateTime = DateTime.Now;
                        foreach (var values in new[] { analogValues, digitalValues })
                        {
                            if (values.Count > 0)
                            {
                                dataSaveQueueLists.Enqueue(new DataSaveQueueList
                                {
                                    Frames = dataFrames,
                                    Data = values,
                                    CreatedDateTime = saveDataDateTime,
                                    DeviceType = DeviceTypeEnum.Modbus
                                });
                            }
                        }
                        // The frame number advances after every completed poll even when both
                        // dictionaries were empty, so stored frame numbers can have gaps.
                        dataFrames++;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions with this HResult are dropped silently and all others are logged
                    // at Info level; either way the loop continues, so the thread never ends on
                    // its own.
                    if (ex.HResult != -2146233040)
                    {
                        log.Info("Send command failed.", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Background writer for queued readings; it stops only when saveDataTokenSource is
        /// cancelled.
        /// </summary>
        public virtual void SaveData()
        {
            while (!saveDataTokenSource.IsCancellationRequested)
            {
                // The 1 ms sleep keeps the loop from spinning on an empty queue; at most one entry
                // is written per iteration.
                Thread.Sleep(1);
                // While isStopSaveData is true nothing is dequeued, so readings build up in the
                // queue until saving resumes.
                if (isStopSaveData)
                {
                    continue;
                }
                try
                {
                    // An entry whose Data is not a Dictionary<int, object> is dequeued and dropped
                    // without being written.
                    if (dataSaveQueueLists.TryDequeue(out DataSaveQueueList dataSaveQueueList) && dataSaveQueueList?.Data is Dictionary<int, object> data)
                    {
                        modbusPointDataDAL.InsertPointData(data, dataSaveQueueList.Frames, dataSaveQueueList.CreatedDateTime);
                    }
                }
                catch (Exception ex)
                {
                    // The entry has already been dequeued, so a failed insert loses it and the
                    // loop moves on to the next one.
                    log.Error(ex);
                }
            }
        }

        public void SendCommands(List<ModbusDevicePointInfo> modbusDevicePointInfos)
        {
            // Null or empty lists are ignored; otherwise the list reference is queued, so any
            // changes the caller makes before the polling thread dequeues it are what gets
            // written.
            if (modbusDevicePointInfos != null && modbusDevicePointInfos.Count > 0)
            {
                modbusCommand.Enqueue(modbusDevicePointInfos);
            }
        }
    }
}
