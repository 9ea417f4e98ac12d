/*
 * Polls an FRM unit over the serial port and turns its replies into saved records and on-screen
 * tables. StartTxThread starts a receive thread, a send thread unless the start is remote, and a
 * save task. The sender cycles through the 0xFE and 0xFF queries and then the
 * intermediate-variable pages, calling WaitLock after each send. The receiver decodes each reply
 * by the byte at index 2, fills the view tables and info lists, queues data and fault records, and
 * pulses lockSendCommand. SaveData writes the queued records to the database under the frame
 * number the sender advances each round; commandSendReceived carries per-page send and reply
 * counts between the two threads.
 */
using handler;
using helper;
using model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using util;

namespace handler
{
    /// <summary>
    /// FRM监控设备处理器
    /// </summary>
    public class FRMMonitorDeviceHandler : MonitorDeviceBase
    {
        #region Field Attribute
        private object sendLock = new object();
        /// <summary>
        /// 内机数据
        /// </summary>
        private FRM_IDU_C0_FE fRM_IDU_C0_FE = new FRM_IDU_C0_FE();
        /// <summary>
        /// 外机数据
        /// </summary>
        private FRM_ODU_C0_FF fRM_ODU_C0_FF = new FRM_ODU_C0_FF();

        /// <summary>
        /// 内机数据表
        /// </summary>
        private backend.dal.frm.FRM_IDU_C0_FE_DAL fRM_IDU_C0_FE_DAL = backend.dal.frm.FRM_IDU_C0_FE_DAL.Instance;

        /// <summary>
        /// 外机数据表
        /// </summary>
        private backend.dal.frm.FRM_ODU_C0_FF_DAL fRM_ODU_C0_FF_DAL = backend.dal.frm.FRM_ODU_C0_FF_DAL.Instance;
        /// <summary>
        /// 记录是否发送成功成功，以至于自动关闭发送，
        /// 例如900发送没有接收到内机数据，但此时已经将内机数据全部关闭
        /// </summary>
        private Dictionary<string, int> commandSendReceived = new Dictionary<string,int>();

        private static log4net.ILog log = log4net.LogManager.GetLogger("FRMMonitorDeviceHandler");

        #endregion

        /// <summary>
        /// 线程锁定
        /// </summary>
        private static readonly object _Lock = new object();
        /// <summary>
        /// Created on first read of Instance; the lock is taken only while it is still null, so
        /// later reads skip locking.
        /// </summary>
        private static FRMMonitorDeviceHandler instance;
        /// <summary>
        /// 线程安全的单例模式的设备监控处理器
        /// </summary>
        public static FRMMonitorDeviceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (_Lock)
                    {
                        if (instance == null)
                        {
                            instance = new FRMMonitorDeviceHandler();
                        }
                    }
                }
                return instance;
            }
        }
        #region Constructor

        public FRMMonitorDeviceHandler()
        {

        }
        #endregion

        #region Override Methods

        /// <summary>
        /// 开始主动发送消息线程 负责发送,监听,保存三个任务
        /// </summary>
        public override void StartTxThread(bool remote = false)
        {
            try
            {
                // A second call while polling is already running returns at once, so duplicate
                // threads and save tasks are never started.
                if (pollingStatus)
                {
                    return;
                }
                // Old data is cleared before the frame counter and queues are set up for the new
                // run.
                ClearOldData(false);
                pollingStatus = true;
                // Numbering continues after the largest frame already stored, so new records never
                // reuse a frame number. For example, a stored maximum of 250 makes the first frame
                // of this run 251.
                frameNumber = fRM_ODU_C0_FF_DAL.GetMaxFrames() + 1;
                // The save loop checks this source itself on every pass; the token given to
                // Task.Run only keeps the task from starting if cancellation was already
                // requested.
                saveDataTokenSource = new CancellationTokenSource();
                if (this.intermediateVariableProtocolCommandEntities != null && intermediateVariableProtocolCommandEntities.Count > 0)
                {
                    this.intermediateVariableProtocolCommandEntities.Clear();
                }
                // A fresh list is created for each run, so send and receive counts from an earlier
                // run are not carried over.
                this.intermediateVariableProtocolCommandEntities = new List<IntermediateVariableProtocolCommandEntity>();
                // The receive thread runs in both modes, because replies still have to be decoded
                // and saved when sending is done elsewhere.
                threadReceiveReport = new Thread(ReceiveReportThread);
                threadReceiveReport.IsBackground = true;
                threadReceiveReport.Start();
                // A remote start runs only the receive thread and the save task; the send thread
                // and the base start run only when collecting locally.
                if (!remote)
                {
                    //服务端采集
                    threadSendCommand = new Thread(new ParameterizedThreadStart(SendCommandTask));
                    threadSendCommand.IsBackground = true;
                    threadSendCommand.Start(null);
                    base.StartTxThread();
                }
                // Saving runs on the thread pool and is fed only through dataSaveQueueLists, so
                // decoding never waits on database writes.
                Task.Run(SaveData, saveDataTokenSource.Token);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// FRM发送指令任务
        /// </summary>
        /// <param name="param"></param>
        void SendCommandTask(object param)
        {
            while (true)
            {
                try
                {
                    CommandRequest request;
                    // When the intermediate-variable-only setting is on, the 0xFE and 0xFF queries
                    // are skipped and each round sends only the parameter pages.
                    if (!SystemInfo.Instance.IsPollTheIntermediateVariable)
                    {
                        #region 查询指令 0xFE,0xFF

                        //330,360查询
                        request = backend.helper.FRMEncoder.BuildQueryCommand(0xFE);
                        if (request != null)
                        {
                            backend.service.SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, false);
                            // WaitLock is called with PollTimeOut after each send, so queries go
                            // out one at a time with a pause between them.
                            WaitLock(SystemInfo.Instance.PollTimeOut);
                        }

                        //工况查询
                        request = backend.helper.FRMEncoder.BuildQueryCommand(0xFF);
                        if (request != null)
                        {
                            backend.service.SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, false);
                            WaitLock(SystemInfo.Instance.PollTimeOut);
                        }

                        #endregion
                    }

                    #region 中间变量 192

                    // The page list is read again at the start of every round, so pages switched
                    // on or off take effect in the next round.
                    List<string> parameterPages = IntermediateVariableHandler.Instance.GetRollPolingParameterPage();
                    foreach (var address in parameterPages)
                    {
                        // The page address is parsed as an integer. Non-numeric text throws, and
                        // the outer catch then ends the round before frameNumber is incremented.
                        request = helper.Encoder.BuildQueryCommandIntermediateVariable(Convert.ToInt32(address));
                        if (request != null)
                        {
                            // Entities are matched by the address text. The receive side looks
                            // them up by page.ToString(), so counts only line up when the stored
                            // address is in that plain decimal form.
                            var intermediateVariableEntity = intermediateVariableProtocolCommandEntities.FirstOrDefault(f => f.Command.Equals(address));
                            if (intermediateVariableEntity == null)
                            {
                                intermediateVariableEntity = new IntermediateVariableProtocolCommandEntity
                                {
                                    Command = address,
                                    Send = 1
                                };
                                intermediateVariableProtocolCommandEntities.Add(intermediateVariableEntity);
                            }
                            else
                            {
                                intermediateVariableEntity.Send++;
                            }
                            // Each page has two counters in commandSendReceived: address+"send",
                            // kept by this thread, and address+"received", set by the receive
                            // thread from the entity's Receive count.
                            var sendKeys = address + "send";
                            var receivedKeys = address + "received";
                            if (SystemInfo.Instance.IsAutoCheckVarCommadPoll)
                            {
                                //检查是否有应答
                                int sendTimes = 0, receiveTimes = 0;
                                // Missing counters are created as zero, so a page seen for the
                                // first time reads sendTimes 0 and receiveTimes 0.
                                if (commandSendReceived.ContainsKey(sendKeys))
                                {
                                    sendTimes = commandSendReceived[sendKeys];
                                }
                                else
                                {
                                    commandSendReceived[sendKeys] = 0;
                                }
                                if (commandSendReceived.ContainsKey(receivedKeys))
                                {
                                    receiveTimes = commandSendReceived[receivedKeys];
                                }
                                else
                                {
                                    commandSendReceived[receivedKeys] = 0;
                                }
                                //覆盖之前数据
                                if (sendTimes >= 3 && receiveTimes == 0 && intermediateVariableEntity != null)
                                {
                                    // A page is switched off when it has been sent at least three
                                    // times and no reply was ever recorded. With no replies, sends
                                    // one to three store Send 1, 2 and 3, and the fourth pass
                                    // reads sendTimes 3 and disables the page. Its Send and the
                                    // send counter go back to zero, and the change is saved.
                                    intermediateVariableEntity.Send = 0;
                                    intermediateVariableEntity.Status = false;
                                    dal.IntermediateVariableProtocolCommandDAL.Instance.UpdateCommand(intermediateVariableEntity);
                                    var dr = IntermediateVariableHandler.Instance.GetSystemProtocolCommand().FirstOrDefault(f => f.Command.Equals(address));
                                    // The matching system command entry is updated in memory as
                                    // well, so both the database and the in-memory list show the
                                    // page as stopped.
                                    dr.Status = false;
                                    dr.Send = 0;
                                    commandSendReceived[sendKeys] = 0;
                                }
                                else
                                {
                                    if (commandSendReceived.ContainsKey(sendKeys))
                                    {
                                        // The send counter lags one round behind: it stores the
                                        // entity's current Send count, which the next round
                                        // compares against the limit of three.
                                        commandSendReceived[sendKeys] = intermediateVariableEntity == null ? 0 : intermediateVariableEntity.Send;
                                    }
                                }
                            }
                            else
                            {
                                // With auto-checking off, both counters are reset on every send,
                                // so no page can reach the disable condition.
                                commandSendReceived[sendKeys] = 0;
                                commandSendReceived[receivedKeys] = 0;
                            }
                            //每隔间隔时间 所有的中间变量参数页重测
                            if (SystemInfo.Instance.PollAllVarCommandIntervals > 0 && SystemInfo.Instance.SystemRunMonitorTime > 0 && (SystemInfo.Instance.SystemRunMonitorTime % SystemInfo.Instance.PollAllVarCommandIntervals) == 0)
                            {
                                // When the monitor time is an exact multiple of the interval,
                                // every stopped page is switched back on and saved. For example,
                                // an interval of 60 and a run time of 120 gives 120 % 60 = 0, so
                                // paused pages are retried. A zero interval or zero run time skips
                                // this step.
                                foreach (var item in IntermediateVariableHandler.Instance.GetSystemProtocolCommand())
                                {
                                    //停止轮询后  Command设置为true
                                    if (!item.Status)
                                    {
                                        item.Status = true;
                                        dal.IntermediateVariableProtocolCommandDAL.Instance.UpdateCommand(item);
                                    }
                                }
                                // Pauses one second after the re-enable pass before this page's
                                // request is sent.
                                Thread.Sleep(1000);
                            }
                            // The request for the current page is still sent on this pass, even
                            // when it was just switched off above.
                            backend.service.SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, false);
                            WaitLock(SystemInfo.Instance.PollTimeOut);
                        }
                    }

                    #endregion
                    // frameNumber is the frame number written into every saved record; one full round of
                    // sends counts as one frame.
                    frameNumber++;
                }
                catch (Exception ex)
                {
                    // Errors with this HResult are swallowed silently; all others are logged. In
                    // either case the loop starts a new round.
                    if (ex.HResult != -2146233040)
                    {
                        log.Error(ex);
                    }
                }
            }
        }


        /// <summary>
        /// 接收报文线程
        /// </summary>
        void ReceiveReportThread()
        {
            while (true)
            {
                // The one-millisecond sleep keeps this polling loop from spinning a core when the
                // response queue is empty.
                Thread.Sleep(1);
                try
                {
                    // GetCommandResponse is called without blocking; a null result just leads to
                    // the next pass.
                    CommandResponse entity = backend.service.SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                    if (entity != null)
                    {
                        if (entity.Buffer.Length > 0)
                        {
                            byte[] buffer = entity.Buffer;
                            // 获取报文帧 类型标识 C0
                            var key = buffer[2];
                            // Replies are dispatched on the byte at index 2. The values 0xFE and
                            // 0xFF pick the indoor and outdoor frames; every other value goes to
                            // the intermediate-variable branch, which also checks index 1.
                            switch (key)
                            {
                                #region 330
                                case 0xFE://330
                                    // The decoded indoor frame replaces the shared field. A null
                                    // decode skips saving and view updates, but the switch still
                                    // falls through to the pulse below.
                                    fRM_IDU_C0_FE = FRMDecoder.Decoder_IDU_C0_FF(buffer);
                                    if (fRM_IDU_C0_FE == null)
                                    {
                                        break;
                                    }
                                    // Each indoor frame is queued under key 0xFE together with the
                                    // current frameNumber, which SaveData later writes into the
                                    // record.
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        IduType = IduTypeEnum.AHU美式风管机,
                                        Data = fRM_IDU_C0_FE
                                    });
                                    //异常故障解码保存
                                    if (fRM_IDU_C0_FE.Idu_fault.IsEmpty() == false && fRM_IDU_C0_FE.Idu_fault.Equals("--") == false)
                                    {
                                        // A device fault record is queued with the two raw bytes
                                        // at indexes 31 and 32 in hex. The timestamp goes through
                                        // a formatted string, which drops fractions of a second.
                                        faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                        {
                                            Serialport = SystemInfo.Instance.PracticalPortName,
                                            FaultCode = fRM_IDU_C0_FE.Idu_fault,
                                            FaultByte = "bit31:" + buffer[31].ToString("X2") + ";bit32:" + buffer[32].ToString("X2"),
                                            DeviceType = DeviceTypeEnum.IDU,
                                            FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                        });
                                    }
                                    // The view row and the info list both use address 0, because
                                    // this handler tracks a single indoor unit.
                                    LoadIduViewData(fRM_IDU_C0_FE, 0);
                                    LoadIduInfo(fRM_IDU_C0_FE, 0, "FE", false);
                                    // The first indoor reply adds a single online entry at address
                                    // 0; later replies add nothing.
                                    if (iduOnlineList_Practical.Count <= 0)
                                    {
                                        iduOnlineList_Practical.Add(new OnLineIdu { Address = 0, IduType = IduTypeEnum.AHU美式风管机 });
                                    }
                                    break;
                                #endregion

                                #region 900
                                case 0xFF://900
                                    // Same flow as the indoor case, with the outdoor decoder, key
                                    // 0xFF, and fault bytes taken from indexes 55 and 56.
                                    fRM_ODU_C0_FF = FRMDecoder.Decoder_ODU_C0_FF(buffer);
                                    if (fRM_ODU_C0_FF == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        IduType = IduTypeEnum.AHU美式风管机,
                                        Data = fRM_ODU_C0_FF
                                    });
                                    //异常故障解码保存
                                    if (fRM_ODU_C0_FF.Odu_fault.IsEmpty() == false && fRM_ODU_C0_FF.Odu_fault.Equals("--") == false)
                                    {
                                        faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                        {
                                            Serialport = SystemInfo.Instance.PracticalPortName,
                                            FaultCode = fRM_ODU_C0_FF.Odu_fault,
                                            FaultByte = "bit55:" + buffer[55].ToString("X2") + ";bit56:" + buffer[56].ToString("X2"),
                                            DeviceType = DeviceTypeEnum.ODU,
                                            FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                        });
                                    }
                                    LoadOduViewData(fRM_ODU_C0_FF, 0);
                                    // The outdoor info entry is stored under address 1, while the
                                    // view row uses address 0.
                                    LoadOduInfo(fRM_ODU_C0_FF, 1, "FF");
                                    // The first outdoor reply records index 0 as online; later
                                    // replies add nothing.
                                    if (oduOnLineIndex.Count <= 0)
                                    {
                                        oduOnLineIndex.Add(0);
                                    }
                                    break; 
                                #endregion
                                default:
                                    //中间变量 0xC0
                                    if (buffer[1] == 0xC0)
                                    {
                                        // For intermediate-variable frames, the byte at index 2 is
                                        // the parameter page number.
                                        int page = buffer[2];
                                        // A reply for a page that was never sent still gets an
                                        // entity, with Receive starting at 1.
                                        var v = intermediateVariableProtocolCommandEntities.FirstOrDefault(f => f.Command.Equals(page.ToString()));
                                        if (v == null)
                                        {
                                            v = new IntermediateVariableProtocolCommandEntity
                                            {
                                                Command = page.ToString(),
                                                Receive = 1
                                            };
                                            intermediateVariableProtocolCommandEntities.Add(v);
                                        }
                                        else
                                        {
                                            v.Receive++;
                                        }
                                        if (v != null)
                                        {
                                            // Copying the reply count into commandSendReceived is
                                            // what stops the sender from switching this page off:
                                            // any nonzero value prevents the disable condition.
                                            commandSendReceived[page + "received"] = v.Receive;
                                        }
                                        // Only the parameter definitions of this page are passed
                                        // to the decoder. A null result skips storing, saving and
                                        // the length check.
                                        var list = helper.DecoderIntermediateVariable.Decoder_IntermediateVariable(buffer, IntermediateVariableHandler.Instance.GetParameterEntities.Where(w => w.ParametersPage.Equals(page)).ToList());
                                        if (list == null)
                                        {
                                            break;
                                        }
                                        // The decoded values are handed to
                                        // IntermediateVariableHandler before the copy is queued
                                        // for saving.
                                        IntermediateVariableHandler.Instance.SetIntermediateVariableDatas(list);
                                        //记录报文 传输数据
                                        dataSaveQueueLists.Enqueue(new DataSaveQueueList { Keys = buffer[1], Frames = frameNumber, Data = list });

                                        //故障解码保存
                                        foreach (var item in list.Where(w => w.ParametersName.Equals("故障") || w.ParametersName.Equals("故障代码") || w.ParametersName.Equals("故障代码(当前)") || w.ParametersName.Equals("当前故障")))
                                        {
                                            // Only parameters whose names match the listed fault
                                            // labels are checked. A null value or the text "0"
                                            // queues no fault record.
                                            if (item.Value != null && item.Value.Equals("0") == false)
                                            {
                                                faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                                {
                                                    Serialport = SystemInfo.Instance.PracticalPortName,
                                                    FaultName = item.ParametersName,
                                                    FaultCode = item.Value,
                                                    DeviceType = DeviceTypeEnum.VAR,
                                                    FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                                });
                                            }
                                        }
                                        var intermediateVariableHint = intermediateVariableIndicationHint.FirstOrDefault(f => f.Page.Equals(page));
                                        if (intermediateVariableHint != null)
                                        {
                                            // The payload length is the frame length minus five
                                            // bytes. For example, a 45-byte frame gives 40, and
                                            // against an expected ByteLen of 38 it raises a
                                            // mismatch notice.
                                            var dataLen = buffer.Length - 5;
                                            var currentByteLen = intermediateVariableHint.ByteLen;
                                            // HintState is set before the notice is inserted, so
                                            // each page reports a length mismatch at most once.
                                            if (intermediateVariableHint.HintState == false && dataLen != currentByteLen)
                                            {
                                                intermediateVariableHint.HintState = true;
                                                var o = new backend.model.System.NotifyEntity
                                                {
                                                    Content = string.Format("参数页{0} 实际接收长度({1})与期望长度({2})不匹配!", page, dataLen, currentByteLen),
                                                    Source = "中间变量",
                                                    DateTime = DateTime.Now
                                                };
                                                backend.dal.System.NotifyDAL.Instance.Insert(o);
                                            }
                                        }
                                    }
                                    break;
                            }
                            // Runs after every non-empty frame, including frames that failed to
                            // decode, because each break above only leaves the switch. Pulse wakes
                            // one thread blocked in Monitor.Wait on lockSendCommand.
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
        /// 保存数据
        /// </summary>
        public void SaveData()
        {
            // Remembers the frame of the previous record, so that records from the same frame
            // share one timestamp.
            var oldFrmaes = 0;
            var dateTime = new DateTime();
            while (true)
            {
                Thread.Sleep(1);
                // Cancellation is checked at the top of every pass, so the task ends within about
                // one sleep interval of being cancelled.
                if (saveDataTokenSource.IsCancellationRequested)
                {
                    log.Info("Cancel save the data in frm handler.");
                    return;
                }
                // While export is running, the loop keeps spinning without dequeuing, so decoded
                // records build up in the queue until the flag is cleared.
                if (isStopSaveData)
                {
                    log.Debug("Current is running export data in frm handler.");
                    continue;
                }
                try
                {
                    if (dataSaveQueueLists?.Count > 0)
                    {
                        // The entry is removed before it is saved, so after a save error the loop
                        // moves on to the next entry.
                        if (dataSaveQueueLists.TryDequeue(out var item))
                        {
                            // A new timestamp is taken only when the frame number changes. For
                            // example, records from frames 7, 7 and 8 get times t1, t1 and t2.
                            if (oldFrmaes != item.Frames)
                            {
                                dateTime = DateTime.Now;
                            }
                            // Keys holds the byte set by ReceiveReportThread: 0xFE and 0xFF for
                            // the device frames, 0xC0 for parameter-page lists. Other keys are
                            // dropped.
                            switch (item.Keys)
                            {
                                // FE,FF,C0
                                case 0xFE:
                                    var iduEntity = (FRM_IDU_C0_FE)item.Data;
                                    iduEntity.CreateDateTime = dateTime;
                                    iduEntity.DataFrames = item.Frames;
                                    fRM_IDU_C0_FE_DAL.Save(iduEntity, "FRM_IDU_C0_FE");
                                    break;
                                case 0xFF:
                                    var oduEntity = (FRM_ODU_C0_FF)item.Data;
                                    oduEntity.CreateDateTime = dateTime;
                                    oduEntity.DataFrames = item.Frames;
                                    fRM_ODU_C0_FF_DAL.Save(oduEntity, "FRM_ODU_C0_FF");
                                    break;
                                case 0xC0:
                                    // Parameter-page values are written through
                                    // IntermediateVariableHandler with the frame and timestamp
                                    // instead of through a table handler here.
                                    List<backend.model.IntermediateVariableConfigEntity> list = (List<backend.model.IntermediateVariableConfigEntity>)item.Data;
                                    IntermediateVariableHandler.Instance.InsertData(item.Frames, dateTime, list);
                                    break;
                                default:
                                    break;
                            }
                            oldFrmaes = item.Frames;
                        }
                    }
                }
                catch (Exception ex)
                {
                    //磁盘空间不足
                    if (ex.HResult == -2147477505)
                    {
                        // After this HResult the application is closed from the UI thread; the
                        // error is still logged below.
                        ShowDatabaseDamaged();
                    }
                    log.Error(ex);
                }
            }

            // Kept out of the loop's own body, so the save loop needs no WPF assembly until it is called.
            void ShowDatabaseDamaged()
            {
                // Invoke runs synchronously on the UI thread: it shows the resource text
                // "system_1" as an error, then exits both the Windows Forms and the WPF
                // application.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    frontend.MsgBox.ShowError(   System.Windows.Application.Current.TryFindResource("system_1")?.ToString());
                    System.Windows.Forms.Application.Exit();
                    System.Windows.Application.Current.Shutdown();
                });
            }
        }

        /// <summary>
        /// 加载OduView的数据
        /// </summary>
        /// <typeparam name="T">类型T，转换成物理地址同类型的数据格式</typeparam>
        /// <param name="entity">分析后的通讯报文数值</param>
        /// <param name="address">物理地址</param>
        public override void LoadOduViewData<T>(T entity, int address)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                // Base outdoor data is updated first, and only then the view row.
                OduBaseData(entity, address);

                var s = false;
                DataRow dr = null;
                // The existing row is looked up by the integer "odu" column, which CreateView
                // types as int so that Field<int> can read it.
                var ss = oduViewTable.AsEnumerable().Where(w => w.Field<int>("odu").Equals(address));
                if (ss.ToList().Count > 0)
                {
                    s = false;
                    var page = oduViewTable.Rows.IndexOf(ss.ToList()[0]);
                    dr = oduViewTable.Rows[page];
                }
                else
                {
                    s = true;
                    dr = oduViewTable.NewRow();
                }
                // The address column is always written as 0, so lookups only find the row again
                // when the address passed in is 0, as it is in this handler.
                dr["odu"] = 0;
                var v = entity.GetType().GetProperties();
                // Only properties named in oduVisibleParameters are copied into columns of the
                // same name. A property that fails to copy, for example because no such column
                // exists, is skipped and the rest still load.
                foreach (var item in v)
                {
                    try
                    {
                        var strPropertyName = item.Name;
                        var b = oduVisibleParameters.Where(w => w.Fields.Equals(strPropertyName)).FirstOrDefault();
                        if (b == null)
                            continue;
                        else
                            dr[item.Name] = item.GetValue(entity, null);
                    }
                    catch (Exception)
                    {

                    }
                }
                // A new row is added only after all its fields are filled, so the table never
                // holds a half-built row.
                if (s)
                {
                    oduViewTable.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                log.Error("load the odu parameter failed.", ex);
                throw ex;
            }

        }
        /// <summary>
        /// 加载 IduViewData
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="address"></param>
        public override void LoadIduViewData<T>(T entity, int address)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                // Mirrors LoadOduViewData for the indoor table: update base data, find or create
                // the row keyed by the integer "idu" column, and copy the visible properties.
                IduBaseData(entity, address);

                var s = false;
                DataRow dr = null;

                var ss = iduViewTable.AsEnumerable().Where(w => w.Field<int>("idu").Equals(address));
                if (ss.ToList().Count > 0)
                {
                    s = false;
                    var page = iduViewTable.Rows.IndexOf(ss.ToList()[0]);
                    dr = iduViewTable.Rows[page];
                }
                else
                {
                    s = true;
                    dr = iduViewTable.NewRow();
                }
                // The row key is always 0, so reuse works only when address is 0, as it is in this
                // handler.
                dr["idu"] = 0;
                
                var v = entity.GetType().GetProperties();
                foreach (var item in v)
                {
                    try
                    {
                        var strPropertyName = item.Name;
                        var b = iduVisibleParameters.Where(w => w.Fields.Equals(strPropertyName)).FirstOrDefault();
                        if (b == null)
                            continue;
                        else
                            dr[item.Name] = item.GetValue(entity, null);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (s)
                {
                    iduViewTable.Rows.Add(dr);
                }
            }
            catch (Exception ex)
            {
                log.Error("load the idu parameter failed.", ex);
                throw ex;
            }
        }
        /// <summary>
        /// 获取OduViewdata
        /// </summary>
        /// <param name="lists"></param>
        /// <returns></returns>
        public override DataTable GetOduViewData(List<int> lists)
        {
            try
            {
                // The first call creates oduPara as a copy of the view table's columns without
                // rows; later calls only empty it. If both tables are null, null is returned.
                if (oduPara == null && oduViewTable != null)
                {
                    oduPara = new DataTable();
                    oduPara = oduViewTable.Clone();
                }
                else
                {
                    oduPara?.Rows.Clear();
                }
                if (oduViewTable == null)
                {
                    return oduPara;
                }
                // Only the first row of the view table is copied, so the result holds at most one
                // outdoor row, whatever list is passed in.
                DataRow[] dr = oduViewTable.Select();
                if (dr.Count() > 0)
                {
                    oduPara.ImportRow(dr[0]);
                }
             
                return oduPara;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 加载外机信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="address"></param>
        /// <param name="cmd">命令字</param>
        public override void LoadOduInfo<T>(T entity, int address, string cmd)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                OduInfoEntity collecttionData = null;
                // Reuses the entry for this address if one exists. Otherwise a new entry is built
                // and added only at the end, after its fields are set.
                var collect = oduInfoLists.Where(s => s.OduAddress.Equals(address)).ToList();
                if (collect.Count > 0)
                {
                    collecttionData = collect[0];
                }
                else
                {
                    collecttionData = new OduInfoEntity();
                }
                // Every address other than 1 inherits the run mode of the address-1 entry before
                // its own data is applied.
                if (address != 1)
                {
                    var b1 = oduInfoLists.Where(s => s.OduAddress.Equals(1)).ToList();
                    if (b1.Count > 0)
                    {
                        collecttionData.RunModel = b1[0].RunModel;
                    }
                }
                collecttionData.OduAddress = address;
                switch (cmd)
                {
                    case "FF":
                        var en = entity as FRM_ODU_C0_FF;
                        // Run mode 5 is stored as 6; any other value is kept as is. For example, 5
                        // becomes 6 and 3 stays 3.
                        collecttionData.RunModel = Convert.ToInt32(en.Run_mode) == 5 ? 6 : Convert.ToInt32(en.Run_mode);
                        collecttionData.InvRps1 = en.Frequency_conversion_press_run_rate1.ToInt();
                        collecttionData.InvRps2 = en.Frequency_conversion_press_run_rate2.ToInt();
                        collecttionData.ErrorCode = en.Odu_fault;
                        collecttionData.Hp = Convert.ToDouble(en.Ability);
                        break;
                    default:
                        break;
                }
                // New entries are added unless the command is "70". Errors are logged and not
                // rethrown, so one bad frame cannot stop the receive thread.
                if (collect.Count == 0 && !cmd.Equals("70"))
                {
                    oduInfoLists.Add(collecttionData);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// 加载内机信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="address"></param>
        /// <param name="cmd">命令字</param>
        public override void LoadIduInfo<T>(T entity, int address, string cmd,bool b)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                IduInfoEntity collecttionData = null;
                // Entries are keyed by IduData.Device_Address. The machine type is taken from
                // iduOnlineList and becomes the type's default value when no online entry has this
                // address.
                var collect = iduInfoLists.Where(s => s.IduData.Device_Address.Equals(address)).ToList();
                if (collect.Count > 0)
                {
                    collecttionData = collect[0];
                }
                else
                {
                    collecttionData = new IduInfoEntity();
                }
                collecttionData.IduData.Device_Address = address;
                collecttionData.IduData.MachineType = iduOnlineList.Where(w => w.Address.Equals(address)).Select(s => s.IduType).FirstOrDefault();
                switch (cmd)
                {
                    case "FE":
                        var en = entity as FRM_IDU_C0_FE;
                        // The run mode is stored twice: as the description text of RunModeEnum and
                        // as its integer index.
                        collecttionData.RunModel = ((RunModeEnum)en.Idu_Run_mode.Value).GetDescription();
                        collecttionData.RunModelIndex = Convert.ToInt32(en.Idu_Run_mode);
                        break;
                    default:
                        break;
                }
                if (collect.Count == 0)
                {
                    iduInfoLists.Add(collecttionData);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 查询外机系统数据 - 系统运行参数
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public override bool QuerySystemInfo(int address)
        {
            try
            {
                // Both counters are reset on each call. Each send polls for a response
                // queryRetryMax + 1 times with retryTimeout between polls, and up to sendRetryMax
                // resends follow. For example, values of 3 and 2 give four polls per send and
                // three sends in all.
                retryCount = 0;
                retrySend = 0;
                var request = backend.helper.FRMEncoder.BuildQueryCommand(0xFF);
                if (request != null)
                {
                    while (true)
                    {
                        backend.service.SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, false);
                        while (true)
                        {
                            CommandResponse entity = backend.service.SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                            if (entity != null)
                            {
                                // Any response ends the query with true. Its contents are not
                                // checked, and the response is taken from the queue.
                                return true;
                            }
                            if (retryCount >= queryRetryMax)
                            {
                                break;
                            }
                            else
                            {
                                Thread.Sleep(retryTimeout);
                                ++retryCount;
                            }
                        }

                        if (retrySend >= sendRetryMax)
                        {
                            break;
                        }
                        else
                        {
                            retryCount = 0;
                            ++retrySend;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // Any exception, for example from the serial service, reports the query as failed
                // instead of being thrown.
                return false;
            }
        }


        /// <summary>
        /// 创建视图表
        /// </summary>
        public override void CreateView()
        {
            try
            {
                // The first pass builds the outdoor table and the second the indoor one, each from
                // its visible-parameter rows ordered by Sort.
                for (int i = 0; i < 2; i++)
                {
                    //外机参数
                    if (i == 0)
                    {
                        oduViewTable = new DataTable();
                        oduViewTable.Columns.Clear();
                        foreach (DataRow dr in systemParameter_DAL.QueryOduVisibleData().Select().OrderBy(o => o.Field<int>("Sort")))
                        {
                            DataColumn dc = new DataColumn();
                            // The column caption is the resource text found under the field name,
                            // plus the unit from the column named after the lowercase unit
                            // setting. For example, a unit text of "Hz" adds "(Hz)"; a blank unit
                            // adds nothing.
                            string strCaption = System.Windows.Application.Current.TryFindResource(dr["fields"])?.ToString();
                            string strUnits = dr[model.SystemInfo.Instance.Unit.ToString().ToLower()].ToString();
                            string strUnit = strUnits.Trim().Length > 0 ? "(" + strUnits + ")" : "";
                            dc.Caption = strCaption + strUnit;
                            dc.ColumnName = dr["fields"].ToString();
                            // Only the key column is typed as int, which the Field<int> lookups in
                            // the Load*ViewData methods need. All other columns keep DataColumn's
                            // default type.
                            if (dr["fields"].ToString().Equals("odu"))
                            {
                                dc.DataType = typeof(int);
                            }
                            oduViewTable.Columns.Add(dc);
                        }
                    }
                    //内机参数
                    else if (i ==1)
                    {
                        iduViewTable = new DataTable();
                        iduViewTable.Columns.Clear();
                        foreach (DataRow dr in systemParameter_DAL.QueryIduVisibleData().Select().OrderBy(o => o.Field<int>("Sort")))
                        {
                            DataColumn dc = new DataColumn();
                            string strCaption = System.Windows.Application.Current.TryFindResource(dr["fields"])?.ToString();
                            string strUnits = dr[model.SystemInfo.Instance.Unit.ToString().ToLower()].ToString();
                            string strUnit = strUnits.Trim().Length > 0 ? "(" + strUnits + ")" : "";
                            dc.Caption = strCaption + strUnit;
                            dc.ColumnName = dr["fields"].ToString();
                            if (dr["fields"].ToString().Equals("idu"))
                            {
                                dc.DataType = typeof(int);
                            }
                            iduViewTable.Columns.Add(dc);
                        }
                    }
                }
                oduDataTable = new DataTable();
                iduDataTable = new DataTable();
                sysDataTable = new DataTable();
                // The data tables are copies of the freshly built view tables, which hold columns
                // only at this point. Errors anywhere above are logged, not thrown.
                oduDataTable = oduViewTable.Copy();
                iduDataTable = iduViewTable.Copy();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion
    }
}
