/*
 * Polls the outdoor units of the V4 system selected in SystemInfo, shows each reply in the outdoor
 * view table and saves it. The handler is a lazily created singleton. StartTxThread must run
 * first: it starts a receiver thread, a save task and, unless remote, a sender thread. The sender
 * sends C0 and C1 queries on the shared serial port. The receiver decodes each reply into a row of
 * oduViewTable and into dataSaveQueueLists, which SaveData drains into the C0 and C1 tables. The
 * sender calls WaitLock after each command, and the receiver pulses lockSendCommand after each
 * non-empty reply. ConnectOdu and QuerySystemInfo do not use these threads; each sends one C0
 * query and waits for its reply.
 */
using backend.helper;
using backend.model.v4;
using backend.service;
using dal;
using helper;
using log4net;
using model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using util;

namespace handler
{
    /// <summary>
    /// V4 ("NON V8(ODU)") monitor: polls C0 and C1 of the outdoor units (device address 0..3) of
    /// the selected system, fills the outdoor view and saves the frames to V4_ODU_C0/V4_ODU_C1.
    /// </summary>
    public class V4MonitorDeviceHandler : MonitorDeviceBase
    {
        private static readonly ILog log = LogManager.GetLogger("V4MonitorDeviceHandler");

        private static readonly object _Lock = new object();

        private static V4MonitorDeviceHandler instance;

        /// <summary>
        /// The null test is repeated inside the lock so that two threads that both saw null before
        /// locking still create only one instance.
        /// </summary>
        public static V4MonitorDeviceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (_Lock)
                    {
                        if (instance == null)
                        {
                            instance = new V4MonitorDeviceHandler();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// These two data-access singletons are used by StartTxThread, which reads the highest
        /// stored frame number, and by SaveData, which writes the decoded entities.
        /// </summary>
        private V4_ODU_C0_DAL v4_ODU_C0_DAL = V4_ODU_C0_DAL.Instance;

        private V4_ODU_C1_DAL v4_ODU_C1_DAL = V4_ODU_C1_DAL.Instance;

        #region 通讯指令
        /// <summary>
        /// 连接室外机: any C0 reply counts as connected.
        /// </summary>
        public override bool ConnectOdu(int systemAddress, int oduAddress)
        {
            // Only the presence of a reply is tested here. Its bytes are not checked, so any
            // non-null response counts as a connected unit.
            return Query(systemAddress, oduAddress) != null;
        }

        /// <summary>
        /// 查询系统: C0 to outdoor unit 0; the reply's system address (byte 4, bits 2-5) must match.
        /// </summary>
        public override bool QuerySystemInfo(int address)
        {
            var response = Query(address, 0);
            // Bits 2–5 of byte 4 carry the system address. For example, byte 4 = 0x14 gives (0x14
            // & 0x3C) >> 2 = 5, which matches a requested address of 5.
            return response != null && ((response.Buffer[4] & 0x3C) >> 2) == address;
        }

        /// <summary>
        /// Sends one C0 query and polls for its reply like the V6 probes (queryRetryMax polls of
        /// retryTimeout ms).
        /// </summary>
        private CommandResponse Query(int systemAddress, int oduAddress)
        {
            try
            {
                // retryCount is a field shared with the base class. It is reset here so that each
                // call gets the full queryRetryMax polls.
                retryCount = 0;
                // DisposeSendQueue runs before the probe is sent, so the C0 query does not wait
                // behind commands queued earlier.
                SerialPortServiceImpl.Instance.SerialPortService.DisposeSendQueue();
                var commandRequest = Encoder.BuildQueryCommandV4(0xC0, systemAddress, oduAddress);
                SerialPortServiceImpl.Instance.SerialPortService.SendCommand(commandRequest.Buffer);
                // The response is read once before the first sleep, so the loop makes at most
                // queryRetryMax + 1 reads and queryRetryMax sleeps. For example, queryRetryMax 3
                // and retryTimeout 100 give up after about 300 ms.
                while (true)
                {
                    var cmdResult = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                    if (cmdResult != null)
                        return cmdResult;
                    if (retryCount >= queryRetryMax)
                        return null;
                    Thread.Sleep(retryTimeout);
                    retryCount++;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Any exception is logged and treated as "no reply", so ConnectOdu and
                // QuerySystemInfo return false instead of throwing.
                return null;
            }
        }
        #endregion

        #region 显示
        /// <summary>
        /// ODU结果解析并赋值DataTable; address is the V4 device address (0..3).
        /// </summary>
        public override void LoadOduViewData<T>(T entity, int address)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                // OduBaseData receives the entity before the row lookup and the property copy
                // below run.
                OduBaseData(entity, address);
                bool isAdd = false;
                DataRow oduRow = null;
                // There is one row per outdoor address. It is found by the odu column and reused
                // on later frames, so the C0 and C1 replies of the same unit fill the same row.
                var rows = oduViewTable.Select(string.Format("odu='{0}'", address));
                if (rows.Count() > 0)
                {
                    oduRow = rows[0];
                }
                else
                {
                    isAdd = true;
                    oduRow = oduViewTable.NewRow();
                    oduRow["odu"] = address;
                }
                foreach (var entityProperty in entity.GetType().GetProperties())
                {
                    // Each property is copied inside its own try. A failure on one column is
                    // swallowed, and the loop moves on to the next property.
                    try
                    {
                        var propertyName = entityProperty.Name;
                        // Only properties listed in oduVisibleParameters are copied. oduViewTable
                        // therefore needs a column for each listed field, or the assignment throws
                        // and is swallowed above.
                        if (oduVisibleParameters.Where(w => w.Fields.Equals(propertyName)).FirstOrDefault() == null)
                        {
                            continue;
                        }
                        object viewValue = FieldsFormat(oduVisibleParameters, propertyName, entityProperty.GetValue(entity));
                        // When a property of type Object holds an enum, the enum's description is
                        // stored in place of the formatted value.
                        oduRow[propertyName] = entityProperty.PropertyType.Name.Equals("Object") && entityProperty.GetValue(entity) is Enum ? SystemCommon.GetDescription(entityProperty.GetValue(entity) as Enum) : viewValue;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (isAdd)
                {
                    // A new row is added only after its columns are filled, so the table never
                    // holds a new row that this call has only partly set.
                    oduViewTable.Rows.Add(oduRow);
                }
            }
            catch (Exception ex)
            {
                log.Error("load the odu parameter failed.", ex);
                throw ex;
            }
        }
        #endregion

        #region 显示数据逻辑处理
        /// <summary>
        /// 加载数据到数据池，开启发送数据的线程
        /// </summary>
        public override void StartTxThread(bool remote = false)
        {
            // A second call while polling is active returns at once, so threads are never started
            // twice.
            if (pollingStatus)
            {
                return;
            }
            pollingStatus = true;
            ClearOldData(SystemInfo.Instance.Single_FunctionEnable);
            // Numbering continues from the stored data. For example, a highest stored frame of 41
            // makes the first pass frame 42.
            frameNumber = v4_ODU_C0_DAL.GetMaxFrames() + 1;

            // Both loops run as background threads, so they do not keep the process alive when the
            // application exits.
            threadReceiveReport = new Thread(ReceiveReportThread)
            {
                IsBackground = true
            };
            threadReceiveReport.Start();
            saveDataTokenSource = new CancellationTokenSource();
            // The token is checked only inside the SaveData loop, which returns when cancellation
            // is requested.
            Task.Run(SaveData, saveDataTokenSource.Token);
            // In remote mode no sender thread is started, so this handler only receives, shows and
            // saves replies that arrive on the port.
            if (!remote)
            {
                threadSendCommand = new Thread(SendCommandThread)
                {
                    IsBackground = true
                };
                threadSendCommand.Start(null);
                base.StartTxThread(false);
            }
        }

        /// <summary>
        /// 发送命令线程: the first pass probes outdoor units 0..3 (the set given by SetOduList in
        /// single-function mode), later passes query the units that answered.
        /// </summary>
        private void SendCommandThread(object param)
        {
            // In single-function mode first starts false, so the first pass already uses
            // oduOnLineIndex instead of probing addresses 0–3.
            bool first = !SystemInfo.Instance.Single_FunctionEnable;
            while (true)
            {
                // As in the receive loops: a pass that sends nothing (flag set, no unit online)
                // must not hold a core.
                Thread.Sleep(1);
                try
                {
                    int systemAddr = SystemInfo.Instance.SystemAddress;
                    // While IsPollTheIntermediateVariable is set, no queries are sent, but
                    // frameNumber still advances on each pass.
                    if (!SystemInfo.Instance.IsPollTheIntermediateVariable)
                    {
                        List<int> odus = first ? new List<int> { 0, 1, 2, 3 } : oduOnLineIndex.ToList();
                        first = false;
                        foreach (var item in odus)
                        {
                            // For each unit, C0 is sent before C1. Each command's Status entry in
                            // systemProtocolCommands can turn it off, and a missing entry leaves
                            // it on.
                            SendCommand(Encoder.BuildQueryCommandV4(0xC0, systemAddr, item), systemProtocolCommands?.Where(w => w.Command.Equals("C0")).FirstOrDefault()?.Status);
                            SendCommand(Encoder.BuildQueryCommandV4(0xC1, systemAddr, item), systemProtocolCommands?.Where(w => w.Command.Equals("C1")).FirstOrDefault()?.Status);
                        }
                    }
                    // frameNumber advances once per pass. Replies handled during a pass take its
                    // number, and SaveData gives all of them one timestamp.
                    frameNumber++;
                }
                catch (Exception ex)
                {
                    // Exceptions with this HResult are skipped without logging, and the loop
                    // continues.
                    if (ex.HResult == -2146233040)
                    {
                        continue;
                    }
                    log.Info(@"Send command failed.", ex);
                }
            }
        }

        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="status">如果为null或true，则发送，否则不发送。</param>
        private void SendCommand(CommandRequest commandRequest, bool? status)
        {
            // A null request is skipped without sending and without waiting.
            if ((status == true || status == null) && commandRequest != null)
            {
                SerialPortServiceImpl.Instance.SerialPortService.SendCommand(commandRequest.Buffer);
                // WaitLock receives the poll timeout. The receiver's Pulse on lockSendCommand
                // after each reply lets the next command go out.
                WaitLock(SystemInfo.Instance.PollTimeOut);
            }
        }

        /// <summary>
        /// 接收数据线程
        /// </summary>
        private void ReceiveReportThread()
        {
            while (true)
            {
                Thread.Sleep(1);
                try
                {
                    CommandResponse commandResult = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                    // An empty or missing response only restarts the loop. The sender is not
                    // pulsed in that case.
                    if (commandResult == null || commandResult.Buffer.Length == 0)
                    {
                        continue;
                    }
                    // Byte 1 holds the command code. Only C0 and C1 replies are decoded; any other
                    // code only pulses the sender.
                    int key = commandResult.Buffer[1];
                    BaseEntity result = null;
                    int address = 0;
                    switch (key)
                    {
                        case 0xC0:
                            var c0 = DecoderV4.Decoder_C0(commandResult.Buffer);
                            if (c0 != null)
                            {
                                address = c0.Device_address;
                                // Only C0 replies add a unit to oduOnLineIndex. A unit that
                                // answers only C1 is therefore never queried on later passes.
                                if (!oduOnLineIndex.Contains(address))
                                {
                                    oduOnLineIndex.Add(address);
                                }
                                result = c0;
                            }
                            break;
                        case 0xC1:
                            var c1 = DecoderV4.Decoder_C1(commandResult.Buffer);
                            // When the C1 decode fails, result stays null. The zero address is
                            // then unused, and nothing is loaded or saved.
                            address = c1?.Device_address ?? 0;
                            result = c1;
                            break;
                    }
                    if (result != null)
                    {
                        LoadOduViewData(result, address);
                        // The queue entry takes frameNumber as it stands when the reply is
                        // handled, not the number current when the query was sent.
                        dataSaveQueueLists.Enqueue(new DataSaveQueueList { Keys = key, Frames = frameNumber, Data = result });
                    }
                    // The pulse is sent for every non-empty reply, including unknown codes and
                    // failed decodes.
                    lock (lockSendCommand)
                    {
                        Monitor.Pulse(lockSendCommand);
                    }
                }
                catch (Exception ex)
                {
                    if (ex.HResult == -2146233040)
                    {
                        continue;
                    }
                    log.Error(ex);
                }
            }
        }

        /// <summary>
        /// 执行保存数据: frames of one pass share one timestamp.
        /// </summary>
        public void SaveData()
        {
            // frames starts at 0 and frameNumber starts at 1 or more, so the first entry dequeued
            // always gets a new timestamp.
            int frames = 0;
            DateTime createDateTime = new DateTime();
            while (true)
            {
                Thread.Sleep(1);
                if (saveDataTokenSource.IsCancellationRequested)
                {
                    log.Info("Cancel save the data in v4 handler.");
                    return;
                }
                // While isStopSaveData is set, entries stay in the queue. They are saved after the
                // flag clears, unless the token is cancelled first.
                if (isStopSaveData)
                {
                    continue;
                }
                try
                {
                    if (dataSaveQueueLists.TryDequeue(out DataSaveQueueList result))
                    {
                        // A timestamp is taken whenever the frame number changes. For example, the
                        // C0 and C1 of frame 42 share one time, and the first entry of frame 43
                        // gets a new one.
                        if (frames != result.Frames)
                        {
                            createDateTime = DateTime.Now;
                        }
                        var entity = (BaseEntity)result.Data;
                        entity.CreateDateTime = createDateTime;
                        entity.DataFrames = result.Frames;
                        // Any key other than C0 goes to the C1 table. The receiver only enqueues
                        // C0 and C1 entries.
                        if (result.Keys == 0xC0)
                        {
                            v4_ODU_C0_DAL.Save((V4_ODU_C0)entity);
                        }
                        else
                        {
                            v4_ODU_C1_DAL.Save((V4_ODU_C1)entity);
                        }
                        frames = result.Frames;
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }
        #endregion
    }
}
