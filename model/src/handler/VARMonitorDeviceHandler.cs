/*
 * Polls a device over a serial port for pages of intermediate variables, decodes the replies,
 * queues them for saving and fills the outdoor and indoor view tables. StartTxThread starts a
 * receive thread and a save task, plus, when not remote, a send thread and the base start. The
 * send loop queries each page in turn and counts sends per page. The receive loop counts replies
 * in the same per-page entities and the same counter dictionary, decodes replies and queues them
 * with the current frame number. The save task dequeues items and writes them to the database,
 * giving every item of one frame the same timestamp.
 */
using backend.dal.modbus;
using backend.dal.System;
using backend.service;
using backend.util;
using dal;
using frontend;
using handler;
using helper;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MsgBox = frontend.MsgBox;

namespace handler
{
    /// <summary>
    /// Singleton VAR handler on MonitorDeviceBase; it uses fields it does not declare, such as the
    /// polling flag, the save queues, the view tables and the lock object the receive loop pulses.
    /// </summary>
    public class VARMonitorDeviceHandler : MonitorDeviceBase
    {
        #region 单例模式

        private static readonly object _Lock = new object();
        private static VARMonitorDeviceHandler instance = null;
        public static VARMonitorDeviceHandler Instance
        {
            get
            {
                // The outer check lets calls after the first creation skip the lock entirely.
                if (instance == null)
                {
                    lock (_Lock)
                    {
                        // Checked again inside the lock so that two threads that both saw null
                        // cannot each build an instance.
                        if (instance == null)
                            instance = new VARMonitorDeviceHandler();
                    }
                }

                return instance;
            }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Public, so instances can also be created apart from Instance.
        /// </summary>
        public VARMonitorDeviceHandler()
        {   
        }
        #endregion

        #region 成员属性
        private static ILog log = LogManager.GetLogger("VARMonitorDeviceHandler");
        private object sendLock = new object();

        /// <summary>
        /// 保存当前查询指令次数集合
        /// </summary>
        private Dictionary<string, int> commandSendReceived = new Dictionary<string, int>();
        #endregion

        #region 接口实现
        /// <summary>
        /// 功能描述:启动发送和接收线程
        /// </summary>
        /// <param name="remote">true:远程监控启动</param>
        public override void StartTxThread(bool remote = false)
        {
            try
            {
                // A second start while polling is already on returns at once, so threads and the
                // save task are not started twice.
                if (pollingStatus)
                    return;

                pollingStatus = true;

                // Numbering restarts at 1 on every start, which is why SaveData begins with -1 as
                // its last-seen frame.
                frameNumber = 1;

                if(intermediateVariableProtocolCommandEntities != null && intermediateVariableProtocolCommandEntities.Count > 0)
                {
                    intermediateVariableProtocolCommandEntities.Clear();
                }

                // A fresh list means every page's Send and Receive counters start at zero after
                // each start.
                intermediateVariableProtocolCommandEntities = new List<IntermediateVariableProtocolCommandEntity>();

                // The receive thread is started in both local and remote mode.
                threadReceiveReport = new Thread(ReceiveReportThread);
                threadReceiveReport.IsBackground = true;
                threadReceiveReport.Start();

                // In remote mode this handler sends no queries of its own and only reads
                // responses.
                if(!remote)
                {
                    threadSendCommand = new Thread(SendCommandTask);
                    threadSendCommand.IsBackground = true;
                    threadSendCommand.Start(null);

                    base.StartTxThread();
                }

                // A new source on each start; SaveData polls its IsCancellationRequested flag to
                // leave its loop.
                saveDataTokenSource = new CancellationTokenSource();

                Task.Run(SaveData, saveDataTokenSource.Token);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 功能描述:查询设备
        /// </summary>
        /// <param name="param">线程参数</param>
        private void SendCommandTask(object param)
        {
            // Runs for the life of the background thread; nothing in this method ends the loop.
            while (true)
            {
                try
                {
                    // The page list is requested again on each pass.
                    List<string> commandpage = IntermediateVariableHandler.Instance.GetRollPolingParameterPage();

                    foreach (var address in commandpage)
                    {
                        // A page string that is not a number throws here; the catch below then
                        // abandons the rest of the pass, so frameNumber is not incremented for it.
                        CommandRequest command = Encoder.BuildQueryCommandIntermediateVariable(Convert.ToInt32(address));

                        // A page with no built command is skipped entirely, including all
                        // counting.
                        if (command != null)
                        {   
                            // Entries are matched by the page string, the same form the receive
                            // thread uses with page.ToString(), so both threads update the same
                            // entry.
                            var commandEntity = intermediateVariableProtocolCommandEntities.FirstOrDefault(f => f.Command.Equals(address));

                            if(commandEntity == null)
                            {
                                commandEntity = new IntermediateVariableProtocolCommandEntity() { Command = address, Send = 1 };
                                intermediateVariableProtocolCommandEntities.Add(commandEntity); 
                            }
                            else
                            {
                                commandEntity.Send += 1;
                            }

                            // Counter keys are the page string plus a suffix, e.g. page "5" uses
                            // "5send" and "5received".
                            string send = address + "send";

                            string received = address + "received";

                            // 检测var查询包, 是否可用在一段时间内不可用的情况将跳过后续查询
                            if ( SystemInfo.Instance.IsAutoCheckVarCommadPoll )
                            {   
                                // These values were stored on earlier queries, so the send count
                                // read here lags the entity's Send by one.
                                int currentSend = 0, currentReceived = 0;

                                if (commandSendReceived.ContainsKey(send))
                                {
                                    currentSend = commandSendReceived[send];
                                }
                                else
                                {
                                    // A page seen for the first time is seeded with zero.
                                    commandSendReceived[send] = 0;
                                }

                                if ( commandSendReceived.ContainsKey(received) )
                                {
                                    currentReceived = commandSendReceived[received];
                                }
                                else
                                {
                                    commandSendReceived[received] = 0;
                                }

                                // Trace for a page that never answers: Send goes 1, 2, 3 while the
                                // stored value goes 0, 1, 2; on the fourth query Send is 4, the
                                // stored value is 3, received is 0, and the page is disabled. The
                                // fourth query is still sent below.
                                if (  currentSend >= 3 && currentReceived == 0 && commandEntity != null)
                                {
                                    // Send is reset and the disabled status is written to the
                                    // database.
                                    commandEntity.Send = 0;
                                    commandEntity.Status = false;
                                    IntermediateVariableProtocolCommandDAL.Instance.UpdateCommand(commandEntity);

                                    // 更新系统命令集
                                    var cachCommand = IntermediateVariableHandler.Instance.GetSystemProtocolCommand().FirstOrDefault(f=>f.Command.Equals(address));

                                    cachCommand.Status = false;
                                    cachCommand.Send = 0;

                                    // Resetting the stored send count lets the three-query count
                                    // start over if the page is later re-enabled.
                                    commandSendReceived[send] = 0;
                                }
                                else
                                {
                                    if (commandSendReceived.ContainsKey(send))
                                    {
                                        // Otherwise the stored value follows the entity's Send,
                                        // feeding the check on the next query.
                                        commandSendReceived[send] = commandEntity == null ? 0 : commandEntity.Send;
                                    }
                                }
                                
                            }
                            else
                            {
                                // With auto-check off both counters are zeroed on each query, so
                                // switching it on starts counting from nothing.
                                commandSendReceived[send] = 0;
                                commandSendReceived[received] = 0;
                            }

                            // 间隔采集所有var参数页
                            if (model.SystemInfo.Instance.PollAllVarCommandIntervals > 0 
                                && model.SystemInfo.Instance.SystemRunMonitorTime > 0
                                && model.SystemInfo.Instance.SystemRunMonitorTime % model.SystemInfo.Instance.PollAllVarCommandIntervals == 0)
                            {
                                log.Info("Collect all var commands with the intervals.");

                                // 还原命令集
                                var commands = IntermediateVariableHandler.Instance.GetSystemProtocolCommand();

                                foreach (var vc in commands)
                                {
                                    // Only disabled commands are re-enabled and written back;
                                    // their Send counts are left alone.
                                    if (vc.Status == false)
                                    {
                                        vc.Status = true;

                                        IntermediateVariableProtocolCommandDAL.Instance.UpdateCommand(vc);
                                    }
                                }

                                // Pauses one second after a restore before this page's query goes
                                // out.
                                Thread.Sleep(1000);
                            }

                            
                            SerialPortServiceImpl.Instance.SerialPortService.SendCommand(command.Buffer, false);

                            // Paces the loop with the configured poll timeout before the next page
                            // is queried.
                            WaitLock(SystemInfo.Instance.PollTimeOut);
                        }
                    }

                    // Once per pass, when Modbus RTU is connected, a snapshot of the Modbus points
                    // is queued with key 239 and this pass's frame number, so SaveData stores it
                    // with the same timestamp as this pass's variable data.
                    if( model.SystemInfo.Instance.ModbusRtuConnectState )
                    {
                        List<ModbusDevicePointInfo> modbusDevicePoints = ModbusMonitorDeviceHandler.Instance.GetModbusDevicePoints();
                        dataSaveQueueLists.Enqueue(new DataSaveQueueList { Keys = 239, Frames = frameNumber, Data = modbusDevicePoints });
                    }

                    // The pass counter "frameNumber" starts at 1 on each start and groups everything saved
                    // in one pass into the same frame.
                    frameNumber++;     
                }
                catch (Exception ex)
                {
                    // Exceptions with this HResult are not logged; any exception ends the current
                    // pass and the loop starts a new one.
                    if (ex.HResult != -2146233040)
                    {
                        log.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// 功能描述:根据消息体,查询设备上报数据线程方法
        /// </summary>
        private void ReceiveReportThread()
        {   
            // Polls for responses about once a millisecond for the life of the background thread.
            while (true)
            {
                Thread.Sleep(1);

                try
                {
                    CommandResponse commandResponse = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();

                    if (commandResponse != null)
                    {
                        // Empty buffers are skipped without counting and without a pulse.
                        if (commandResponse.Buffer.Length > 0)
                        {
                            byte[] data = commandResponse.Buffer;

                            // Byte 1 selects the handling below and byte 2 names the page; a
                            // buffer shorter than three bytes throws and is logged by the catch.
                            int key = data[1];

                            int page = data[2];
                            // A reply for a page this handler never queried still gets its own
                            // counter entry.
                            var commandEntity = intermediateVariableProtocolCommandEntities.FirstOrDefault(f => f.Command.Equals(page.ToString()));

                            if (commandEntity == null)
                            {
                                commandEntity = new IntermediateVariableProtocolCommandEntity() { Command = page.ToString(), Receive = 1 };
                                intermediateVariableProtocolCommandEntities.Add(commandEntity);
                            }
                            else
                            {
                                commandEntity.Receive += 1;
                            }

                            if ( commandEntity != null)
                            {
                                // Storing the receive count under "<page>received" is what keeps
                                // the send loop from disabling a page that has answered at least
                                // once.
                                commandSendReceived[page + "received"] = commandEntity.Receive;
                            }

                            // Only key 192 is decoded; replies with other keys are counted and
                            // pulsed but not saved.
                            switch (key)
                            {
                                case 192:
                                    // The decoder is given only the parameter definitions that
                                    // belong to this page.
                                    var list = DecoderIntermediateVariable.Decoder_IntermediateVariable(data, IntermediateVariableHandler.Instance.GetParameterEntities.Where(w => w.ParametersPage.Equals(page)).ToList());
                                    
                                    // A null decode result skips queueing, fault checks and the
                                    // length check, but the pulse below still happens.
                                    if (list == null)
                                        break;

                                    // Pushes the decoded values to the intermediate-variable
                                    // handler before they are queued for saving.
                                    IntermediateVariableHandler.Instance.SetIntermediateVariableDatas(list);

                                    // In remote debug the frame number and timestamp come from the
                                    // response; otherwise the current pass number is used, and
                                    // SaveData stamps the time itself.
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList { Keys = data[1], Frames = SystemInfo.Instance.RemoteDeviceDebug ? commandResponse.DataFrames : frameNumber, Data = list, CreatedDateTime = commandResponse.TimeStamp });

                                    // 故障检测
                                    foreach (var item in list.Where(w => w.ParametersName.Equals("故障") || w.ParametersName.Equals("故障代码") || w.ParametersName.Equals("故障代码(当前)") || w.ParametersName.Equals("当前故障")))
                                    {
                                        // Any fault-named parameter with a non-zero value is
                                        // queued on every reply, so a fault that persists is
                                        // queued again with each reply.
                                        if (item.Value != null && !item.Value.Equals("0"))
                                        {
                                            // Formatting DateTime.Now to whole seconds and parsing
                                            // it back drops the fractional seconds.
                                            faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo { Serialport = SystemInfo.Instance.PracticalPortName, FaultName = item.ParametersName, FaultCode = item.Value, DeviceType = DeviceTypeEnum.VAR, FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) });
                                        }
                                    }

                                    // 收到信息,确保长度对应
                                    backend.model.IntermediateVariableHint hint = intermediateVariableIndicationHint.FirstOrDefault(f => f.Page.Equals(page));

                                    // Length check, e.g. a 25-byte buffer gives 25 - 5 = 20
                                    // received bytes, compared with the page's ByteLen.
                                    if( hint != null)
                                    {
                                        // 实际接收字节数量
                                        int actualReceivedBytesQuantity = data.Length - 5;

                                        // 期望应收字节数量 
                                        int receivedExpectBytesQuantity = hint.ByteLen;

                                        // 尚未提示且长度不匹配
                                        if (!hint.HintState && actualReceivedBytesQuantity != receivedExpectBytesQuantity)
                                        {
                                            // The flag is set before inserting, so a page's
                                            // mismatch is reported at most once while HintState
                                            // stays true.
                                            hint.HintState = true;

                                            var sysmsg = new backend.model.System.NotifyEntity
                                            {
                                                Content = string.Format("参数页{0} 实际接收长度({1})与期望长度({2})不匹配!",page,actualReceivedBytesQuantity, receivedExpectBytesQuantity),
                                                Source = "中间变量",
                                                DateTime = DateTime.Now,
                                            };

                                            NotifyDAL.Instance.Insert(sysmsg);
                                        }
                                    } 
                                    break;
                            }
                            // Pulses after every non-empty response of any key, waking one thread
                            // waiting on lockSendCommand.
                            lock (lockSendCommand)
                            {
                                Monitor.Pulse(lockSendCommand);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex.HResult != -2146233040)
                    {
                        log.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// 功能描述:保存接收的报文数据
        /// </summary>
        public void SaveData()
        {
            // -1 cannot equal a pass number, which starts at 1, so the first item saved always
            // gets a fresh timestamp.
            int frames = -1;

            DateTime createdDateTime = default(DateTime);

            while (true)
            {
                Thread.Sleep(1);

                // Cancellation is checked once per iteration; breaking here ends the task and
                // leaves any queued items unsaved.
                if( saveDataTokenSource.IsCancellationRequested )
                {
                    log.Info("Cancel save the data in var handler.");
                    break;
                }

                // While exporting, the loop spins without dequeuing, so items build up in the
                // queue until the flag clears.
                if ( isStopSaveData )
                { 
                    // 等待运行
                    log.Debug("Current is running export data in var handler.");
                    continue;
                }
                
                try
                {
                    if (dataSaveQueueLists != null && dataSaveQueueLists.Count > 0 && dataSaveQueueLists.TryDequeue(out DataSaveQueueList saveData))
                    {
                        if (!SystemInfo.Instance.RemoteDeviceDebug)
                        {
                            // A new time is taken only when the frame changes: frames 7, 7, 7, 8
                            // give the three items of frame 7 the time read at the first one.
                            if (frames != saveData.Frames)
                            {
                                createdDateTime = DateTime.Now;
                            }
                        }
                        else
                        {
                            // 远程调试时, 使用远程端的收集时间
                            createdDateTime = saveData.CreatedDateTime;
                        }

                        // The key chosen when queueing decides the cast below, so Data must hold
                        // the matching list type; other keys are dequeued and dropped.
                        switch (saveData.Keys)
                        {
                            // 中间变量
                            case 192:
                                var varData = (List<backend.model.IntermediateVariableConfigEntity>)saveData.Data;
                                IntermediateVariableHandler.Instance.InsertData(saveData.Frames, createdDateTime, varData);
                                break;

                            // modbus点表信息
                            case 239:
                                var mbData = (List<ModbusDevicePointInfo>)saveData.Data;
                                ModbusPointDataDAL.Instance.InsertData(mbData, saveData.Frames, createdDateTime);
                                break;
                        }
                        // Remembered after the switch, so an item whose save throws does not
                        // update it.
                        frames = saveData.Frames;
                    }
                }
                catch (Exception ex)
                {
                    // This HResult triggers the damaged-database dialog and application shutdown;
                    // the error is logged in every case.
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
                // Invoke runs on the UI thread and blocks this save thread until the dialog and
                // shutdown calls return.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // The message text is the resource "system_1", or null if that resource is not
                    // found.
                    MsgBox.ShowError(Application.Current.TryFindResource("system_1")?.ToString(), false);
                    // Both the Windows Forms and the WPF application are told to exit.
                    System.Windows.Forms.Application.Exit();
                    Application.Current.Shutdown();
                });
            }
        }

        /// <summary>
        /// Updates or adds the single view row whose "odu" column equals the address, after the
        /// base handles the entity.
        /// </summary>
        public override void LoadOduViewData<T>(T entity, int address)
        {
            try
            {
                if (entity == null)
                    return;

                OduBaseData(entity, address);

                bool statedNewRow = false;

                DataRow row = null;
                // Field<int> needs the "odu" column to hold ints, which CreateView sets up.
                var vData = oduViewTable.AsEnumerable().Where(w => w.Field<int>("odu").Equals(address));
                // An existing row is updated in place, so repeated loads for one address never add
                // a second row.
                if (vData.ToList().Count > 0)
                {
                    statedNewRow = false;
                    int indexof = oduViewTable.Rows.IndexOf(vData.ToList()[0]);
                    row = oduViewTable.Rows[indexof];
                }
                else
                {
                    statedNewRow = true;
                    // The new row stays detached until it has been filled.
                    row = oduViewTable.NewRow();
                }

                // The key column is written as the address, so the lookup above by "odu"
                // finds this row on later loads.
                row["odu"] = address;

                // Copies each public property whose name appears in the visible parameter list
                // into the column of the same name.
                var pinfos = entity.GetType().GetProperties();
                foreach (var info in pinfos)
                {
                    try
                    {
                        string pName = info.Name;

                        var vParamentity = oduVisibleParameters.Where(w => w.Fields.Equals(pName)).FirstOrDefault();

                        if (vParamentity == null)
                            continue;

                        // A visible property with no matching column, or a value the column cannot
                        // take, throws; the empty catch skips just that property.
                        row[info.Name] = info.GetValue(entity);
                    }
                    catch (Exception)
                    {
                    }
                }

                // Adding only after filling means a detached row abandoned by an exception is
                // never added to the table.
                if (statedNewRow)
                {
                    oduViewTable.Rows.Add(row);
                }

            }
            catch (Exception ex)
            {
                log.Error("load the odu parameter failed.", ex);
                // Failures are logged and then raised to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Same update-or-add for the indoor view, keyed by the "idu" column and filtered by the
        /// indoor visible list.
        /// </summary>
        public override void LoadIduViewData<T>(T entity, int address)
        {
            try
            {
                if (entity == null)
                    return;

                // The base handles the indoor entity before the view row is written.
                IduBaseData(entity, address);

                bool statedNewRow = false;

                DataRow row = null;
                // Field<int> needs the "idu" column to hold ints, which CreateView sets up.
                var vData = iduViewTable.AsEnumerable().Where(w => w.Field<int>("idu").Equals(address));
                if (vData.ToList().Count > 0)
                {
                    statedNewRow = false;
                    int indexof = iduViewTable.Rows.IndexOf(vData.ToList()[0]);
                    row = iduViewTable.Rows[indexof];
                }
                else
                {
                    statedNewRow = true;
                    row = iduViewTable.NewRow();
                }

                // As with the outdoor view, the key column is set to the address.
                row["idu"] = address;

                var pinfos = entity.GetType().GetProperties();
                foreach (var info in pinfos)
                {
                    try
                    {
                        string pName = info.Name;

                        var vParamentity = iduVisibleParameters.Where(w => w.Fields.Equals(pName)).FirstOrDefault();

                        if (vParamentity == null)
                            continue;

                        // A missing column or a value the column cannot take throws and is skipped
                        // for that property only.
                        row[info.Name] = info.GetValue(entity);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (statedNewRow)
                {
                    iduViewTable.Rows.Add(row);
                }

            }
            catch (Exception ex)
            {
                log.Error("load the idu parameter failed.", ex);
                throw ex;
            }
        }



        /// <summary>
        /// Returns oduPara with at most one row, the first row of oduViewTable.
        /// </summary>
        public override DataTable GetOduViewData(List<int> lists)
        {
            try
            {
                if (oduPara == null && oduViewTable != null)
                {
                    // Built once as an empty copy of the view's columns; later calls clear and
                    // reuse this same table instance.
                    oduPara = new DataTable();
                    oduPara = oduViewTable.Clone();
                }
                else
                {
                    oduPara.Rows.Clear();
                }

                if (oduViewTable == null)
                    return oduPara;

                // Select with no filter returns every row of the view.
                var dataRows = oduViewTable.Select();

                if (dataRows.Count() > 0)
                {
                    // ImportRow copies the row's values into oduPara, leaving the view table
                    // unchanged.
                    oduPara.ImportRow(dataRows[0]);
                }

                return oduPara;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 功能描述:加载Odu信息
        /// </summary>
        /// <typeparam name="T">Odu数据</typeparam>
        /// <param name="entity">Odu实体</param>
        /// <param name="address">Odu地址</param>
        public override void LoadOduInfo<T>(T entity, int address, string cmd)
        {
            try
            {
                if (entity == null)
                    return;

                OduInfoEntity oduInfo = null;

                // Finds the stored entry for this address, or starts a new one.
                var olist = oduInfoLists.Where(s => s.OduAddress.Equals(address)).ToList();

                if (olist.Count > 0)
                    oduInfo = olist[0];
                else
                    oduInfo = new OduInfoEntity();

                // For any address other than 1, RunModel is copied from the entry for address 1
                // when one exists, e.g. address 3 takes address 1's RunModel.
                if (address != 1)
                {
                    var newList = oduInfoLists.Where(s => s.OduAddress.Equals(1)).ToList();
                    if (newList.Count > 0)
                        oduInfo.RunModel = newList[0].RunModel;
                }

                oduInfo.OduAddress = address;

                // A new entry is kept only when cmd is not "70"; with "70" it is built and then
                // dropped.
                if (olist.Count == 0 && !cmd.Equals("70"))
                {
                    oduInfoLists.Add(oduInfo);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown.
                log.Error(ex);
            }
        }

        /// <summary>
        /// 功能描述:加载Idu信息
        /// </summary>
        /// <typeparam name="T">Idu实体</typeparam>
        /// <param name="entity">Idu实体</param>
        /// <param name="address">Idu地址</param>
        public override void LoadIduInfo<T>(T entity, int address, string cmd, bool b)
        {
            try
            {
                if (entity == null)
                    return;

                IduInfoEntity iduInfo = null;

                // Finds the stored entry by its device address, or starts a new one.
                var ilist = iduInfoLists.Where(s => s.IduData.Device_Address.Equals(address)).ToList();

                if (ilist.Count > 0)
                    iduInfo = ilist[0];
                else
                    iduInfo = new IduInfoEntity();

                iduInfo.IduData.Device_Address = address;

                // Machine type comes from the online list for this address, and is the default
                // value when the address is not in that list.
                iduInfo.IduData.MachineType = iduOnlineList.Where(w => w.Address.Equals(address)).Select(s => s.IduType).FirstOrDefault();

                // A new entry is added once; later calls update it in place.
                if (ilist.Count == 0)
                {
                    iduInfoLists.Add(iduInfo);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 功能描述: 查询系统信息
        /// </summary>
        /// <returns>true: 查询到系统版本, false:未查询到</returns>
        public override bool QuerySystemInfo(int address)
        {
            // Any non-null response counts as success, whatever it contains.
            try
            {
                // The counters are fields, reset on each call before the query is built.
                retryCount = 0;
                retrySend = 0;

                CommandRequest command = Encoder.BuildQueryCommandIntermediateVariable(address);

                if (command != null)
                {
                    while (true)
                    {
                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(command.Buffer, false);

                        // For each send, the response is checked queryRetryMax + 1 times with
                        // retryTimeout sleeps between; e.g. 3 gives four checks and three sleeps.
                        while (true)
                        {
                            CommandResponse response = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();

                            if (response != null)
                            {
                                return true;
                            }

                            if (retryCount >= queryRetryMax)
                            {
                                break;
                            }
                            Thread.Sleep(retryTimeout);

                            retryCount++;
                        }
                        
                        // The command is sent sendRetryMax + 1 times in all before giving up with
                        // false.
                        if (retrySend >= sendRetryMax)
                        {
                            break;
                        }

                        retryCount = 0;

                        retrySend++;
                    }
                }

                return false;
            }
            catch (Exception)
            {
                // Any exception reports that no system information was found.
                return false;
            }
        }

        /// <summary>
        /// Rebuilds both view tables from the visible-parameter configuration, then copies them
        /// into the data tables.
        /// </summary>
        public override void CreateView()
        {
            try
            {   
                for (int i = 0; i < 2; i++)
                {
                    switch (i)
                    {
                        // 数据视图
                        case 0:
                            oduViewTable = new DataTable();
                            oduViewTable.Columns.Clear();

                            // One column per configured row, in ascending Sort order.
                            foreach (DataRow row in systemParameter_DAL.QueryOduVisibleData().Select().OrderBy(o => o.Field<int>("Sort")))
                            {
                                DataColumn data = new DataColumn();

                                // The caption is the resource looked up by the field key, or null
                                // if none is found.
                                string fieldsName = Application.Current.TryFindResource(row["fields"])?.ToString();

                                // Reads the unit from the configuration column named by the
                                // lower-cased Unit setting.
                                string unit = row[SystemInfo.Instance.Unit.ToString().ToLower()].ToString();

                                // A unit text of "A" becomes "(A)"; a blank unit adds nothing to
                                // the caption.
                                string unitString = unit.Trim().Length > 0 ? "(" + unit + ")" : "";

                                data.Caption = fieldsName + unitString;

                                // The column name is the raw field key, which LoadOduViewData
                                // matches against property names.
                                data.ColumnName = row["fields"].ToString();

                                // Only the "odu" key column is typed int; the others keep
                                // DataColumn's default string type.
                                if (row["fields"].ToString().Equals("odu"))
                                {
                                    data.DataType = typeof(int);
                                }

                                oduViewTable.Columns.Add(data);
                            }
                            break;

                        // 数据视图
                        case 1:
                            iduViewTable = new DataTable();
                            iduViewTable.Columns.Clear();

                            // Indoor columns come from the indoor visible configuration, also in
                            // Sort order.
                            foreach (DataRow row in systemParameter_DAL.QueryIduVisibleData().Select().OrderBy(o => o.Field<int>("Sort")))
                            {
                                DataColumn data = new DataColumn();

                                string fieldsName = Application.Current.TryFindResource(row["fields"])?.ToString();

                                string unit = row[SystemInfo.Instance.Unit.ToString().ToLower()].ToString();

                                string unitString = unit.Trim().Length > 0 ? "(" + unit + ")" : "";

                                data.Caption = fieldsName + unitString;

                                data.ColumnName = row["fields"].ToString();

                                // Only the "idu" key column is typed int, as LoadIduViewData's
                                // lookup needs.
                                if (row["fields"].ToString().Equals("idu"))
                                {
                                    data.DataType = typeof(int);
                                }

                                iduViewTable.Columns.Add(data);
                            }
                            break;
                    }
                }

                oduDataTable = new DataTable();
                iduDataTable = new DataTable();
                sysDataTable = new DataTable();

                // Copy takes the columns and any rows, so the data tables share the view tables'
                // schemas.
                oduDataTable = oduViewTable.Copy();
                iduDataTable = iduViewTable.Copy();
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so a failure can leave the tables only partly
                // built.
                log.Error(ex);
            }
        }

        #endregion
    }

}
