/*
 * Polls a serial bus of outdoor, indoor and middleware devices, decodes each reply into an entity,
 * and passes that entity to on-screen tables, summary lists and a save queue. StartTxThread starts
 * three workers: a receive thread, a save task and, unless remote, a sender thread. The sender
 * issues one query at a time and blocks in SendCommand until the receiver pulses lockSendCommand
 * after handling a reply, or until PollTimeOut runs out. Replies to 70, 76, 20 and 2F rebuild or
 * extend the shared online lists that decide which devices the sender asks next, and the unit type
 * learned from 2F picks the decoder for later 20 and 2E frames. Each queued record carries the
 * poll round number, and SaveData drains the queue into one store per command, giving all records
 * of a round the same timestamp. QuerySystemInfo, GetOduOnlineInfo, GetIduOnLineInfo, ConnectOdu
 * and ConnectIdu each send one kind of query and read the reply themselves.
 */
using backend.dal;
using backend.dal.Middleware;
using backend.model;
using backend.model.Middleware;
using backend.service;
using dal;
using enums;
using frontend;
using helper;
using log4net;
using model;
using NPOI.SS.Util;
using NPOI.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using util;

namespace handler
{
    /// <summary>
    /// V8监视处理器
    /// </summary>
    public class V8MonitorDeviceHandler : MonitorDeviceBase
    {
        #region 单例模式
        /// <summary>
        /// Logger shared by every method of the class. Its name is a fixed string, so all entries
        /// appear under MonitorDeviceHandler whatever the class is called.
        /// </summary>
        private static ILog log = LogManager.GetLogger("MonitorDeviceHandler");
        /// <summary>
        /// Created on first access to Instance and then kept. Nothing in this class resets it, so
        /// state such as is_V9 and the entity holders lasts as long as the instance.
        /// </summary>
        private static V8MonitorDeviceHandler instance;
        /// <summary>
        /// Guards only the creation of instance. None of the handler's later state is protected by
        /// it.
        /// </summary>
        private static readonly object _Lock = new object();
        /// <summary>
        /// Double-checked locking. The unlocked test skips the lock once the instance exists, and
        /// the locked test stops two threads that both saw null from each building their own
        /// instance.
        /// </summary>
        public static V8MonitorDeviceHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (_Lock)
                    {
                        // Tested again under the lock because another thread may have created the
                        // instance between the outer test and taking the lock.
                        if (instance == null)
                        {
                            instance = new V8MonitorDeviceHandler();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion

        #region 参数实体
        /// <summary>
        /// Holders for the most recent decoded entity of each frame kind. The receive thread
        /// reassigns them from the decoder on every matching frame, so these initial objects are
        /// replaced by the first decode, and a decode that returns null leaves the field null until
        /// the next good frame.
        /// </summary>
        private ODU_70_0 _ODU_70_0 = new ODU_70_0();
        /// <summary>
        /// Written only by the 70 mode-2 branch of the receiver.
        /// </summary>
        private ODU_70_2 _ODU_70_2 = new ODU_70_2();
        /// <summary>
        /// Filled from 70 mode 0xC8 replies, which the sender asks for only on passes where
        /// isSend[0] has been raised.
        /// </summary>
        private ODU_70_200 _ODU_70_200 = new ODU_70_200();
        private ODU_71 _ODU_71 = new ODU_71();
        /// <summary>
        /// Only 75 replies write this holder. They go to the outdoor view and the save queue and
        /// leave the summary lists alone.
        /// </summary>
        private ODU_75 _ODU_75 = new ODU_75();
        /// <summary>
        /// Each 76 reply is decoded into this holder before RefreshIdu reads its Is_online flags by
        /// reflection.
        /// </summary>
        private ODU_76 _ODU_76 = new ODU_76();
        private ODU_7a_0 _ODU_7a_0 = new ODU_7a_0();
        /// <summary>
        /// 7A mode 1 and 7A mode 2 page 0 are only queried once a 7F reply has set is_V9, so these
        /// two holders stay at their initial objects on other systems.
        /// </summary>
        private ODU_7a_1 _ODU_7a_1 = new ODU_7a_1();
        private ODU_7a_2_0 _ODU_7a_2_0 = new ODU_7a_2_0();
        /// <summary>
        /// The two A6 holders receive 7A mode 0xA6 replies. The receiver tells the per-indoor and
        /// the system frame apart by their payload length.
        /// </summary>
        private ODU_7a_A6_IDU _ODU_7a_A6_IDU = new ODU_7a_A6_IDU();
        private ODU_7a_A6_SYS _ODU_7a_A6_SYS = new ODU_7a_A6_SYS();
        private ODU_7a_200 _ODU_7a_200 = new ODU_7a_200();
        private ODU_7e_1 _ODU_7e_1 = new ODU_7e_1();
        private ODU_7f_0 _ODU_7f_0 = new ODU_7f_0();
        /// <summary>
        /// Ordinary and full heat exchanger variants of 20, 2E and 2F are kept apart because the
        /// receiver chooses the decoder from the IduType stored on the unit's online entry.
        /// </summary>
        private Ordinary_IDU_20_0 _Ordinary_IDU_20_0 = new Ordinary_IDU_20_0();
        private Ordinary_IDU_2e_1 _Ordinary_IDU_2e_1 = new Ordinary_IDU_2e_1();
        private Ordinary_IDU_2f_0 _Ordinary_IDU_2f_0 = new Ordinary_IDU_2f_0();
        private FullHeat_IDU_20_0 _FullHeat_IDU_20_0 = new FullHeat_IDU_20_0();
        private FullHeat_IDU_2e_1 _FullHeat_IDU_2e_1 = new FullHeat_IDU_2e_1();
        private FullHeat_IDU_2f_0 _FullHeat_IDU_2f_0 = new FullHeat_IDU_2f_0();
        private IDU_2a_0 _IDU_2a_0 = new IDU_2a_0();
        private IDU_2a_2 _IDU_2a_2 = new IDU_2a_2();
        /// <summary>
        /// Last 2B reply. Unlike the other holders it is tested with IsEmpty rather than against
        /// null before it is used.
        /// </summary>
        private SYS_2b _SYS_2b = new SYS_2b();
        /// <summary>
        /// Middleware 20 frames use this holder and the next: mode 1 decodes to Ms_20_1 and mode 0
        /// to ChoppingDevice_20_0.
        /// </summary>
        private Ms_20_1 _Ms_20_1 = new Ms_20_1();
        private ChoppingDevice_20_0 _ChoppingDevice_20_0 = new ChoppingDevice_20_0();
        /// <summary>
        /// Holds middleware 2F replies. Their M_mode sets the DeviceType of the matching middleware
        /// entry, which the sender reads to choose between 20 1 and 20 0.
        /// </summary>
        private Middleware_2F_0 _Middleware_2F_0 = new Middleware_2F_0();
        #endregion

        #region dal
        /// <summary>
        /// Singleton data-access objects, one per stored frame kind. SaveData picks one by command
        /// key and entity type, and odu_70_0_DAL also supplies the highest stored frame number when
        /// polling starts.
        /// </summary>
        private FullHeat_IDU_20_0_DAL fullHeat_IDU_20_0_DAL = FullHeat_IDU_20_0_DAL.Instance;
        private FullHeat_IDU_2e_1_DAL fullHeat_IDU_2e_1_DAL = FullHeat_IDU_2e_1_DAL.Instance;
        private FullHeat_IDU_2f_0_DAL fullHeat_IDU_2f_0_DAL = FullHeat_IDU_2f_0_DAL.Instance;

        /// <summary>
        /// SaveData casts every 0x2A record to IDU_2a_2 and saves it through idu_2a_2_DAL.
        /// </summary>
        private IDU_2a_0_DAL idu_2a_0_DAL = IDU_2a_0_DAL.Instance;
        private IDU_2a_2_DAL idu_2a_2_DAL = IDU_2a_2_DAL.Instance;

        /// <summary>
        /// 70 records are split between these two stores by entity type name in SaveData.
        /// </summary>
        private ODU_70_0_DAL odu_70_0_DAL = ODU_70_0_DAL.Instance;
        private ODU_70_200_DAL odu_70_200_DAL = ODU_70_200_DAL.Instance;

        /// <summary>
        /// 71, 75 and 76 records each map to a single store and entity type.
        /// </summary>
        private ODU_71_DAL odu_71_DAL = ODU_71_DAL.Instance;
        private ODU_75_DAL odu_75_DAL = ODU_75_DAL.Instance;
        private ODU_76_DAL odu_76_DAL = ODU_76_DAL.Instance;

        /// <summary>
        /// The 7A stores are chosen by the record's entity type name, because every 7A reply shares
        /// one command key in the save queue.
        /// </summary>
        private ODU_7a_0_DAL odu_7a_0_DAL = ODU_7a_0_DAL.Instance;
        private ODU_7a_1_DAL odu_7a_1_DAL = ODU_7a_1_DAL.Instance;
        private ODU_7a_2_0_DAL odu_7a_2_0_DAL = ODU_7a_2_0_DAL.Instance;
        /// <summary>
        /// A6 per-indoor frames and A6 system frames go to separate stores.
        /// </summary>
        private ODU_7a_A6_DAL odu_7a_A6_DAL = ODU_7a_A6_DAL.Instance;
        private ODU_7a_A6_SYS_DAL odu_7a_A6_SYS_DAL = ODU_7a_A6_SYS_DAL.Instance;
        private ODU_7a_200_DAL odu_7a_200_DAL = ODU_7a_200_DAL.Instance;

        /// <summary>
        /// 7E mode 1 and 7F mode 0 replies each have one store.
        /// </summary>
        private ODU_7e_1_DAL odu_7e_1_DAL = ODU_7e_1_DAL.Instance;
        private ODU_7f_0_DAL odu_7f_0_DAL = ODU_7f_0_DAL.Instance;

        /// <summary>
        /// Ordinary 20 records are saved with an explicit table name, while ordinary 2E and 2F
        /// records use the plain Save overload.
        /// </summary>
        private Ordinary_IDU_20_0_DAL ordinary_IDU_20_0_DAL = Ordinary_IDU_20_0_DAL.Instance;
        private Ordinary_IDU_2e_1_DAL ordinary_IDU_2e_1_DAL = Ordinary_IDU_2e_1_DAL.Instance;
        private Ordinary_IDU_2f_0_DAL ordinary_IDU_2f_0_DAL = Ordinary_IDU_2f_0_DAL.Instance;

        /// <summary>
        /// Middleware stores: ms_20_1_DAL takes Ms_20_1 records, cd_20_1_DAL takes
        /// ChoppingDevice_20_0 records and m_2F_0_DAL takes Middleware_2F_0 records.
        /// </summary>
        private Ms_20_1_DAL ms_20_1_DAL = Ms_20_1_DAL.Instance;
        private CD_20_1_DAL cd_20_1_DAL = CD_20_1_DAL.Instance;
        private M_2f_0_DAL m_2F_0_DAL = M_2f_0_DAL.Instance;
        #endregion

        #region 其它声明
        /// <summary>
        /// 是否热回收机
        /// </summary>
        private bool is_heat_recovery = false;
        /// <summary>
        /// 是否V9级机型
        /// </summary>
        private bool is_V9 = false;
        /// <summary>
        /// Shared singleton. The sender asks it which parameter pages to poll, the receiver gets
        /// page definitions from it and passes it decoded values, and SaveData hands it C0 records
        /// to insert.
        /// </summary>
        private IntermediateVariableHandler intermediateVariableHandler = IntermediateVariableHandler.Instance;
        /// <summary>
        /// 命令发送|接收次数
        /// </summary>
        private Dictionary<string, int> commandSendReceived = new Dictionary<string, int>();
        #endregion

        /// <summary>
        /// Private so that Instance is the only way to obtain the handler.
        /// </summary>
        private V8MonitorDeviceHandler() { }

        #region 继承
        /// <summary>
        /// 开启发送|接收线程
        /// </summary>
        /// <param name="remote"></param>
        public override void StartTxThread(bool remote = false)
        {
            // Any exception raised while starting the workers is passed on to the caller.
            try
            {
                // A second start while polling is a no-op. pollingStatus must be reset elsewhere
                // before polling can start again.
                if (pollingStatus)
                {
                    return;
                }
                // Raised before any worker starts, so a later call during this session stops at
                // the guard above.
                pollingStatus = true;
                // Makes the sender's first pass after this start also send the 2B detail queries.
                // The sender clears it at the end of that pass.
                run_once = true;
                // The views are cleared before frameNumber is read, so a new session starts with empty
                // tables but continues the stored frame numbering.
                ClearOldData(true);
                // frameNumber starts one past the highest DataFrames already stored for ODU_70_0.
                frameNumber = odu_70_0_DAL.GetMaxFrames() + 1;

                // Clearing before replacing means any other holder of the old list also sees it
                // emptied.
                if (intermediateVariableProtocolCommandEntities != null && intermediateVariableProtocolCommandEntities.Count > 0)
                {
                    intermediateVariableProtocolCommandEntities.Clear();
                }
                // A fresh list restarts the per-page reply counts that the C0 branch of the
                // receiver keeps.
                intermediateVariableProtocolCommandEntities = new List<IntermediateVariableProtocolCommandEntity>();
                // The receive thread loops forever. As a background thread it does not keep the
                // process alive when the application exits.
                threadReceiveReport = new Thread(ReceiveReportThread);
                threadReceiveReport.IsBackground = true;
                threadReceiveReport.Start();

                // SaveData checks this token on each iteration and returns once it is cancelled.
                // Passed to Task.Run it only stops a task that has not started yet.
                saveDataTokenSource = new System.Threading.CancellationTokenSource();
                // The saver is started before the sender so that queued frames from the first
                // replies are drained.
                Task.Run(() => { SaveData(); }, saveDataTokenSource.Token);

                // In remote mode only the receive and save side runs. No queries are sent from
                // here.
                if (!remote)
                {
                    // In remote mode this thread is not started, and no sender pass advances
                    // frameNumber.
                    threadSendCommand = new Thread(SendCommandThread);
                    threadSendCommand.IsBackground = true;
                    // The argument is not read by SendCommandThread.
                    threadSendCommand.Start(null);

                    // This token is only passed to Task.Run. The loop body tests
                    // Single_FunctionEnable and never the token.
                    delaySendTokenSource = new System.Threading.CancellationTokenSource();
                    // Sets the three slow-query flags every 300 s until single-function mode is
                    // enabled. In that mode the sender ignores the flags for 7F and 2F.
                    Task.Run(() => {
                        // If single-function mode is already on at start, the loop never runs and
                        // the flags keep whatever values they had.
                        while (!SystemInfo.Instance.Single_FunctionEnable)
                        {
                            // isSend[0] gates the slow system queries (76, 70 200, 7A), isSend[1]
                            // gates the per-outdoor 7F queries, and isSend[2] gates the per-indoor
                            // 2F and 7A 166 queries.
                            isSend[0] = true;
                            isSend[1] = true;
                            isSend[2] = true;
                            // The flags are raised before the first sleep, so the first sender
                            // pass after start already sends the slow queries.
                            Thread.Sleep(300000);
                        }
                    }, delaySendTokenSource.Token);
                    // The base start-up runs only in local mode, and only after this class's own
                    // workers have been started.
                    base.StartTxThread();
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 检查系统地址是否在线
        /// </summary>
        /// <returns></returns>
        public override bool QuerySystemInfo(int address)
        {
            try
            {
                // retryCount counts reads after one send and retrySend counts resends. Both are
                // fields and are reset at the start of each probe.
                retryCount = 0;
                retrySend = 0;
                // Pending sends are dropped first so that the reply read below belongs to this
                // probe.
                SerialPortServiceImpl.Instance.SerialPortService.DisposeSendQueue();
                // Probes with a 70 mode-0 query to the given system, addressed to outdoor unit 0.
                CommandRequest cmd = Encoder.BuildQueryCommand("70", 0, address, 0, EncoderDeviceTypeEnum.外机);
                if (cmd != null)
                {
                    // Worst case: (sendRetryMax+1) sends, each waiting queryRetryMax ×
                    // retryTimeout for a reply.
                    while (true)
                    {
                        // The same request buffer is resent on every attempt.
                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(cmd.Buffer, false);
                        // The first read comes straight after the send with no wait. The inner
                        // loop waits only when that read finds nothing.
                        CommandResponse response =  SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                        // Example: with queryRetryMax 3 and retryTimeout 200 ms, a silent system
                        // is read four times over about 600 ms after each send before the next
                        // resend.
                        while (response ==  null)
                        {
                            if (retryCount >= queryRetryMax)
                            {
                                break;
                            }
                            Thread.Sleep(retryTimeout);
                            retryCount++;
                            response = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                        }

                        if (response != null)
                        {
                            // The reply counts as a match only if its low nibble of byte 5 equals
                            // the queried system address. Any reply from another system gives
                            // false at once, without retrying.
                            int systemAddr = response.Buffer[5] & 0x0F;
                            if (!systemAddr.Equals(address))
                            {
                                return false;
                            }
                            return true;
                        }

                        // Example: with sendRetryMax 2 the query is sent three times in all before
                        // the loop gives up.
                        if (retrySend >= sendRetryMax)
                        {
                            break;
                        }
                        // Each resend gets a fresh read allowance.
                        retryCount = 0;
                        retrySend++;
                    }
                }
                // Reached when the encoder gave no command or when every send went unanswered.
                return false;
            }
            catch (Exception)
            {
                // Any failure during the probe is reported as the system being absent.
                return false;
            }
        }
        /// <summary>
        /// 获取外机地址
        /// </summary>
        /// <returns></returns>
        public override List<int> GetOduOnlineInfo(int systemAddress)
        {
            try
            {
                // The shared oduOnLineIndex is cleared first. A call with no usable reply
                // therefore leaves it empty, and the sender's 71, 75 and 7F loop has no outdoor
                // unit to ask until a 70 reply refills it.
                oduOnLineIndex.Clear();
                // Uses the same 70 mode-0 query as the probe and the sender.
                CommandRequest cmd = Encoder.BuildQueryCommand("70", 0, systemAddress, 0, EncoderDeviceTypeEnum.外机);
                if (cmd != null)
                {
                    // Unlike QuerySystemInfo, the send queue is not disposed before this send.
                    SerialPortServiceImpl.Instance.SerialPortService.SendCommand(cmd.Buffer, false);
                    // A fixed 600 ms wait, then a single read. No reply leaves the list empty.
                    // Only a reply that fails to decode is retried.
                    Thread.Sleep(600);
                    // A null response returns the cleared list without any retry.
                    CommandResponse response = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                    if (response != null)
                    {
                        // A null decode is the only case that triggers a retry.
                        ODU_70_0 odu_70_0 = Decoder.Decoder_70_0(response.Buffer);
                        if (odu_70_0 == null)
                        {
                            if (repetitionNum < 2)
                            {
                                repetitionNum++;
                                // Up to two recursive retries through repetitionNum. The finally
                                // block of the innermost call resets the counter to 0, and the
                                // outer calls return the shared list with whatever the retry
                                // filled in.
                                GetOduOnlineInfo(systemAddress);
                            }
                            return oduOnLineIndex;
                        }

                        // Flags 0 to 3 become indexes in ascending order. For example, flags 0 and
                        // 2 set give [0, 2].
                        if (odu_70_0.Is_odu_online_0) { oduOnLineIndex.Add(0); }
                        if (odu_70_0.Is_odu_online_1) { oduOnLineIndex.Add(1); }
                        if (odu_70_0.Is_odu_online_2) { oduOnLineIndex.Add(2); }
                        if (odu_70_0.Is_odu_online_3) { oduOnLineIndex.Add(3); }
                    }
                }
                // The list returned is the shared field itself, which the receive thread's 70
                // branch also clears and refills.
                return oduOnLineIndex;
            }
            catch (Exception ex)
            {
                // Errors are logged, and the shared list is returned as far as it was filled.
                log.Error("get the odu online information failed", ex);
                return oduOnLineIndex;
            }
            finally
            {
                // The reset also runs after a first-try success, so each top-level call starts
                // with the full retry allowance.
                repetitionNum = 0;
            }
        }
        /// <summary>
        /// 获取内机地址
        /// </summary>
        /// <returns></returns>
        public override List<OnLineIdu> GetIduOnLineInfo(int systemAddress)
        {
            try
            {
                // Stays null unless a reply arrives and decodes.
                ODU_76 oDU_76 = null;
                // The indoor online map comes from a 76 mode-0 query sent with the indoor device
                // type, while the sender's 76 mode-0 query uses the outdoor type.
                CommandRequest cmd = Encoder.BuildQueryCommand("76", 0, systemAddress, 0, EncoderDeviceTypeEnum.内机);
                if (cmd != null)
                {
                    SerialPortServiceImpl.Instance.SerialPortService.SendCommand(cmd.Buffer, false);
                    // Same fixed 600 ms wait and single read as GetOduOnlineInfo.
                    Thread.Sleep(600);
                    CommandResponse response = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                    if (response != null)
                    {

                        oDU_76 = Decoder.Decoder_76(response.Buffer);
                        if (oDU_76 == null)
                        {
                            // Up to two recursive retries, using the same repetitionNum counter as
                            // GetOduOnlineInfo. The nested call's result is ignored because both
                            // calls return the same shared iduOnlineList.
                            if (repetitionNum < 2)
                            {
                                repetitionNum++;
                                GetIduOnLineInfo(systemAddress);
                            }
                            return iduOnlineList;
                        }

                        // RefreshIdu replaces iduOnlineList only when at least one unit is flagged
                        // online and single-function mode is off. Otherwise the previous list is
                        // returned unchanged.
                        RefreshIdu(oDU_76, DeviceTypeEnum.IDU);
                    }
                }
                // Unlike oduOnLineIndex, iduOnlineList is not cleared first, so a silent bus
                // returns the last known list.
                return iduOnlineList;
            }
            catch (Exception ex)
            {
                // Logged without rethrowing. A non-integer Is_online suffix that throws inside
                // RefreshIdu also ends up here.
                log.Error("get the idu online information failed.", ex);
                return iduOnlineList;
            }
            finally
            {
                repetitionNum = 0;
            }
        }
        /// <summary>
        /// 刷新在线内机|中间件列表
        /// </summary>
        /// <param name="oDU_76"></param>
        /// <param name="deviceType"></param>
        private void RefreshIdu(ODU_76 oDU_76, DeviceTypeEnum deviceType = DeviceTypeEnum.IDU)
        {
            // In single-function mode the online lists are never refreshed from 76 replies.
            if (oDU_76 == null || SystemInfo.Instance.Single_FunctionEnable)
            {
                return;
            }
            // Records whether any unit was flagged, so that an all-zero map can be ignored below.
            bool hasOnline = false;
            List<OnLineIdu> onlineList = new List<OnLineIdu>();
            // The flags are found by reflection, so another Is_online_N property on ODU_76 extends
            // the address range without any change here.
            PropertyInfo[] properties = oDU_76.GetType().GetProperties();
            foreach (var item in properties)
            {
                // The test uses Contains, not StartsWith, so any property with Is_online anywhere
                // in its name is parsed as a flag.
                if (!item.Name.Contains("Is_online"))
                {
                    continue;
                }
                // The address is the suffix after the last underscore of each Is_online property.
                // For example, Is_online_12 gives address 12. Every such property must end in an
                // integer.
                int start = item.Name.LastIndexOf("_") + 1;
                // Convert.ToInt32 accepts a bool or a number, so a true flag and a value of 1 both
                // count as online.
                int online = Convert.ToInt32(item.GetValue(oDU_76));
                // A suffix that is not an integer throws FormatException. The exception leaves
                // RefreshIdu before either list is replaced.
                int deviceAddress = Convert.ToInt32(item.Name.Substring(start));
                // Only exactly 1 counts as online. Any other value, such as 2, is treated as
                // offline.
                if (online == 1)
                {
                    onlineList.Add(new OnLineIdu() { Address = deviceAddress });
                    hasOnline = true;
                }
            }
            // A reply with no unit online leaves the previous list unchanged, so units do not
            // disappear on an all-zero map.
            if (hasOnline && deviceType == DeviceTypeEnum.IDU)
            {
                // The list is rebuilt, but each address keeps the IduType learned earlier from 2F,
                // so the type-dependent decoding of 20 and 2E survives a refresh.
                iduOnlineList = onlineList.Select(s => new OnLineIdu()
                {
                    Address = s.Address,
                    IduType = iduOnlineList?.Where(w => w.Address.Equals(s.Address)).Select(sel => sel.IduType).FirstOrDefault()
                }).ToList();
            }
            // A map refreshed as DeviceTypeEnum.Ms replaces only middlewareOnlineList and leaves
            // iduOnlineList alone.
            if (hasOnline && deviceType == DeviceTypeEnum.Ms)
            {
                // Middleware entries are rebuilt without their DeviceType, which stays null until
                // the next 2F reply.
                middlewareOnlineList = onlineList.Select(s => new OnLineMiddleware() { Address = s.Address }).ToList();
            }
        }
        /// <summary>
        /// 加载系统信息到视图表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="systemAddress"></param>
        public override void LoadSystemViewData<T>(T entity, int address)
        {
            try
            {
                // Real_run_mode is written even when it is not among the configured visible system
                // fields.
                string[] strings = new string[] { "Real_run_mode" };
                // ReferenceEquals avoids any overloaded equality on T. A value-type entity passes
                // this test.
                if (Object.ReferenceEquals(entity, null))
                {
                    return;
                }
                // The base summary is updated on the caller's thread. The table write below runs
                // on a pool task under a lock, so rows can be filled in a different order than
                // frames arrive.
                SysBaseData(entity, address);
                // Exceptions thrown inside this task are not seen by the outer catch, which covers
                // only SysBaseData and the scheduling of the task.
                Task.Run(() =>
                {
                    // Every writer to sysViewTable in this class takes this lock, so two frames
                    // for the same system cannot both create a row.
                    lock (lockSysLoadView)
                    {
                        bool isCreateNewRow = false;//是否创建新行
                        DataRow dataRow = null;
                        // One row per system address. It is created on first use and updated in
                        // place afterwards.
                        DataRow[] dataRows = sysViewTable.Select(string.Format("sys='{0}'", address));
                        // Select compares the sys column with the address written as text, for
                        // example sys='3'.
                        if (dataRows.Count() > 0)
                        {
                            isCreateNewRow = false;
                            // IndexOf followed by indexing returns the same row that Select found,
                            // and that row is edited in place.
                            int index = sysViewTable.Rows.IndexOf(dataRows[0]);
                            dataRow = sysViewTable.Rows[index];
                        }
                        else
                        {
                            isCreateNewRow = true;
                            // A new row stays detached while it is filled and is added only at the
                            // end, so a table reader never sees it half written.
                            dataRow = sysViewTable.NewRow();
                            dataRow["sys"] = address;
                        }
                        // The value "--" marks no fault. The first flagged outdoor index replaces
                        // it.
                        string error_code_str = "--";
                        // Collected during the property walk and combined after it into
                        // Mode_forbid.
                        bool cold_forbid = false;
                        bool heat_forbid = false;
                        PropertyInfo[] properties = entity.GetType().GetProperties();
                        foreach (var item in properties)
                        {
                            try
                            {
                                object formatValue = null;
                                string propertyName = item.Name;
                                // Special fields are captured first. They still go on to the
                                // generic visibility test and write below.
                                switch (propertyName)
                                {
                                    case "Is_odu_error_0":
                                    case "Is_odu_error_1":
                                    case "Is_odu_error_2":
                                    case "Is_odu_error_3":
                                        bool value = item.GetValue(entity).ToBool();
                                        if (value)
                                        {
                                            // The first fault flag seen writes its outdoor index,
                                            // and later flags in the same entity append theirs,
                                            // separated by commas.
                                            error_code_str = error_code_str.Length > 0 && !error_code_str.Contains("--") ? $"{error_code_str},{propertyName.Substring(13, 1)}" : propertyName.Substring(13, 1);
                                        }
                                        // The cell is rewritten for each of the four flags, so it
                                        // ends up holding every set index. For example, flags 1
                                        // and 3 set and visited in that order give "1,3", and with
                                        // none set it stays "--".
                                        dataRow["Is_odu_error"] = error_code_str;
                                        break;
                                    case "Cold_forbid":
                                        // Cold_forbid and Heat_forbid feed Mode_forbid. They get
                                        // their own cells only if they also pass the filter below.
                                        cold_forbid = item.GetValue(entity).ToBool();
                                        break;
                                    case "Heat_forbid":
                                        heat_forbid = item.GetValue(entity).ToBool();
                                        break;
                                }

                                // Only configured visible fields plus Real_run_mode are written.
                                // Fields without a table column throw, and the per-property catch
                                // skips them.
                                if (sysVisibleParameters.FirstOrDefault(w => w.Fields.Equals(propertyName)) == null
                                    && !Array.Exists(strings, s => s.Equals(propertyName)))
                                {
                                    // Skipped properties never reach the table, so their cells
                                    // keep the values written by earlier frames.
                                    continue;
                                }

                                // The raw value goes through FieldsFormat with the system
                                // parameter list. For object-typed properties that result is then
                                // discarded in favour of the enum description.
                                formatValue = FieldsFormat(sysVisibleParameters, propertyName, item.GetValue(entity));
                                // Properties declared as object hold an enum and are shown by its
                                // description.
                                dataRow[propertyName] = item.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription((Enum)item.GetValue(entity)) : formatValue;
                            }
                            catch (Exception ex)
                            { log.Debug("Set the system parameter value to datatable failed.", ex); }
                        }

                        // Cold and heat forbid are folded into one column: both give 3, cold only
                        // gives 2, heat only gives 1, neither gives 0.
                        if (entity.GetType().Name.Equals("ODU_70_0"))
                        {
                            int mode_forbid = 0;
                            //判断禁止模式要格外写
                            if (cold_forbid && heat_forbid)
                            {
                                mode_forbid = 3;
                            }
                            else if (cold_forbid && !heat_forbid)
                            {
                                mode_forbid = 2;
                            }
                            else if (!cold_forbid && heat_forbid)
                            {
                                mode_forbid = 1;
                            }
                            // The code from 0 to 3 is cast to ModeForbidEnum and shown by its
                            // description.
                            dataRow["Mode_forbid"] = SystemCommon.GetDescription((ModeForbidEnum)mode_forbid);
                        }

                        if (isCreateNewRow)
                        {
                            // Only a new row is added here. An existing row was already edited in
                            // place.
                            sysViewTable.Rows.Add(dataRow);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Only failures before the task is scheduled reach this catch. They are logged and
                // rethrown, and the receive thread's own catch then logs them again.
                log.Error("load the system parameter failed.", ex);
                throw ex;
            }
        }
        /// <summary>
        /// 加载外机信息到视图表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="oduAddress"></param>
        public override void LoadOduViewData<T>(T entity, int address)
        {
            try
            {
                // These outdoor fields are written even when they are not configured as visible.
                string[] strings = new string[] {
                        "Odu_compressor_brand","Odu_nameplate_horses","Odu_device_release","Odu_wind_way","odu_compressor_fit",
                        "Odu_temperature_T3","Odu_temperature_T4","Odu_temperature_T5","Odu_temperature_T6A","Odu_fault",
                        "Fan_speed_2","Fan_speed_1","Compressor_speed_2","Compressor_speed_1","Is_electric_chassis_heating_enable",
                        "Low_pressure","Hight_pressure","Odu_EXV3","Odu_EXV2","Odu_EXV1",
                        "Odu_SV8B","Odu_SV8","Odu_SV7","Odu_SV6","Odu_SV5",
                        "Odu_temperature_TL","Odu_temperature_Tg","Odu_temperature_T8","T7C2","T7C1",
                        "Odu_temperature_T72","Odu_temperature_T71","Odu_temperature_T6B","Odu_ST1","Odu_max_min_model",
                        "Odu_water_model","Odu_model_way","Refrigerant_type","Odu_link_way","Odu_power_supply"
                    };
                // The incoming address is 1-based, while the outdoor table keys on 0-based
                // indices, so 71 with nibble 1 lands on row 0.
                address = address - 1;
                if (Object.ReferenceEquals(entity, null))
                {
                    return;
                }
                // OduBaseData receives the 0-based index, the same key that the table row uses.
                OduBaseData(entity, address);
                // As in LoadSystemViewData, the table write runs on a pool task under the outdoor
                // view lock.
                Task.Run(() =>
                {
                    lock (lockOduLoadView)
                    {
                        bool isCreateNewRow = false;//是否创建新行
                        DataRow dataRow = null;
                        // The odu column is matched numerically against the 0-based index.
                        DataRow[] dataRows = oduViewTable.Select($"odu={address}");
                        if (dataRows.Count() > 0)
                        {
                            isCreateNewRow = false;
                            int index = oduViewTable.Rows.IndexOf(dataRows[0]);
                            dataRow = oduViewTable.Rows[index];
                        }
                        else
                        {
                            isCreateNewRow = true;
                            dataRow = oduViewTable.NewRow();
                            dataRow["odu"] = address;
                        }

                        PropertyInfo[] properties = entity.GetType().GetProperties();

                        // The three backup flags are summed into an OduBackupTypeEnum index. For
                        // example, sensor 1 and fan 1 give 2.
                        int? backup_run_num = 0;
                        // The value "--" means that no backup sensor in that group is active.
                        string sensor_name1 = "--", sensor_name2 = "--";
                        foreach (var item in properties)
                        {
                            string propertyName = item.Name;
                            try
                            {
                                // Backup flags and sensor names below are only processed for
                                // properties that pass this filter.
                                if (oduVisibleParameters.FirstOrDefault(w => w.Fields.Equals(propertyName)) == null
                                    && !Array.Exists(strings, s => s.Equals(propertyName)))
                                {
                                    continue;
                                }
                                object formatValue = FieldsFormat(oduVisibleParameters, propertyName, item.GetValue(entity));
                                dataRow[propertyName] = item.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription((Enum)item.GetValue(entity)) : formatValue;
                                // This test comes after the cell write in the same try. A backup
                                // flag with no table column throws first and is left out of the
                                // sum.
                                if (propertyName.Equals("Odu_backup_sensor")
                                        || propertyName.Equals("Odu_backup_compressor")
                                        || propertyName.Equals("Odu_backup_fan")
                                    )
                                {
                                    // The unboxing cast needs the value to be a boxed int. Any
                                    // other type throws, and that flag is skipped.
                                    backup_run_num += (int)item.GetValue(entity);
                                }
                                switch (propertyName)
                                {
                                    //备用传感器状态
                                    case "Backup_sensor1_T72":
                                        // Each Backup_sensor1_* case overwrites sensor_name1, so
                                        // the property visited last decides the value. A false
                                        // flag visited after a true one sets it back to "--".
                                        sensor_name1 = (item.GetValue(entity).ToBool().Equals(true) ? "T72" : "--");
                                        break;
                                    case "Backup_sensor1_T71":
                                        sensor_name1 = (item.GetValue(entity).ToBool().Equals(true) ? "T71" : "--");
                                        break;
                                    case "Backup_sensor1_T6B":
                                        sensor_name1 = (item.GetValue(entity).ToBool().Equals(true) ? "T6B" : "--");
                                        break;
                                    case "Backup_sensor1_T6A":
                                        sensor_name1 = (item.GetValue(entity).ToBool().Equals(true) ? "T6A" : "--");
                                        break;
                                    case "Backup_sensor1_T5":
                                        sensor_name1 = (item.GetValue(entity).ToBool().Equals(true) ? "T5" : "--");
                                        break;
                                    case "Backup_sensor1_T4":
                                        sensor_name1 = (item.GetValue(entity).ToBool().Equals(true) ? "T4" : "--");
                                        break;
                                    case "Backup_sensor1_T3B":
                                        sensor_name1 = (item.GetValue(entity).ToBool().Equals(true) ? "T3B" : "--");
                                        break;
                                    case "Backup_sensor1_T3":
                                        sensor_name1 = (item.GetValue(entity).ToBool().Equals(true) ? "T3" : "--");
                                        break;

                                    case "Backup_sensor2_TL":
                                        // Backup_sensor2_* cases work the same way on
                                        // sensor_name2.
                                        sensor_name2 = (item.GetValue(entity).ToBool().Equals(true) ? "TL" : "--");
                                        break;
                                    case "Backup_sensor2_Pe":
                                        sensor_name2 = (item.GetValue(entity).ToBool().Equals(true) ? "Pe" : "--");
                                        break;
                                    case "Backup_sensor2_Pc":
                                        sensor_name2 = (item.GetValue(entity).ToBool().Equals(true) ? "Pc" : "--");
                                        break;
                                    case "Backup_sensor2_T9":
                                        sensor_name2 = (item.GetValue(entity).ToBool().Equals(true) ? "T9" : "--");
                                        break;
                                    case "Backup_sensor2_T8":
                                        sensor_name2 = (item.GetValue(entity).ToBool().Equals(true) ? "T8" : "--");
                                        break;
                                    case "Backup_sensor2_T7C2":
                                        sensor_name2 = (item.GetValue(entity).ToBool().Equals(true) ? "T7C2" : "--");
                                        break;
                                    case "Backup_sensor2_T7C1":
                                        sensor_name2 = (item.GetValue(entity).ToBool().Equals(true) ? "T7C1" : "--");
                                        break;
                                }
                            }
                            catch (Exception) { }
                        }
                        // These three cells are written after the loop on every call. A frame
                        // without backup or sensor fields therefore resets them to the description
                        // of value 0 and to "--".
                        dataRow["Odu_backup_run_type"] = SystemCommon.GetDescription((OduBackupTypeEnum)backup_run_num);
                        dataRow["Sensor1"] = sensor_name1;
                        dataRow["Sensor2"] = sensor_name2;
                        if (isCreateNewRow)
                        {
                            // Only a new row is added. An existing row was edited in place.
                            oduViewTable.Rows.Add(dataRow);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Logged and rethrown, as in LoadSystemViewData.
                log.Error("load the odu parameter failed.", ex);
                throw ex;
            }
        }
        /// <summary>
        /// 加载内机信息到视图表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="iduAddress"></param>
        public override void LoadIduViewData<T>(T entity, int address)
        {
            try
            {
                // These indoor fields are written even when they are not configured as visible.
                string[] strings = new string[] {
                        "Electronic_ex","Inner_board_t1","Indoor_temp_t2","Indoor_temp_t2a",
                        "Indoor_temp_t2b","Run_mode","Fan_speed","Idu_fault"
                    };
                if (Object.ReferenceEquals(entity, null))
                {
                    return;
                }
                // IduBaseData gets the address as received. Unlike the outdoor path, there is no
                // shift to a 0-based index.
                IduBaseData(entity, address);
                Task.Run(() =>
                {
                    lock (lockIduLoadView)
                    {
                        bool isCreateNewRow = false;//是否创建新行
                        DataRow dataRow = null;
                        // The idu column is matched against the raw address from the frame.
                        DataRow[] dataRows = iduViewTable.Select($"idu={address}");
                        if (dataRows.Count() > 0)
                        {
                            isCreateNewRow = false;
                            int index = iduViewTable.Rows.IndexOf(dataRows[0]);
                            dataRow = iduViewTable.Rows[index];
                        }
                        else
                        {
                            isCreateNewRow = true;
                            dataRow = iduViewTable.NewRow();
                            dataRow["idu"] = address;
                        }
                        PropertyInfo[] properties = entity.GetType().GetProperties();
                        foreach (var item in properties)
                        {
                            try
                            {
                                string propertyName = item.Name;
                                // Properties that fail the filter are skipped here. Properties
                                // without a column throw, and the empty catch skips them too.
                                if (iduVisibleParameters.FirstOrDefault(w => w.Fields.Equals(propertyName)) == null
                                    && !Array.Exists(strings, s => s.Equals(propertyName)))
                                {
                                    continue;
                                }

                                object formatValue = FieldsFormat(iduVisibleParameters, propertyName, item.GetValue(entity));
                                dataRow[propertyName] = item.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription((Enum)item.GetValue(entity)) : formatValue;
                            }
                            catch (Exception) { }
                        }
                        if (isCreateNewRow)
                        {
                            // A new indoor row becomes visible only after all its cells are set.
                            iduViewTable.Rows.Add(dataRow);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Logged and rethrown, as in the other view loaders.
                log.Error("load the idu parameter failed.", ex);
                throw ex;
            }
        }
        /// <summary>
        /// 加载外机信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="address"></param>
        public override void LoadOduInfo<T>(T entity, int address, string cmd)
        {
            try
            {
                if (Object.ReferenceEquals(entity, null))
                {
                    return;
                }

                OduInfoEntity oduInfoEntity = null;
                // Only the first summary for an address is used. Duplicates are not removed here.
                List<OduInfoEntity> oduInfoEntities = oduInfoLists.Where(s => s.OduAddress.Equals(address)).ToList();
                if (oduInfoEntities.Count > 0)
                {
                    oduInfoEntity = oduInfoEntities[0];
                }
                else
                {
                    // A new summary joins oduInfoLists only at the end of this method, and never
                    // for a 70 frame.
                    oduInfoEntity = new OduInfoEntity();
                }
                // Non-main outdoor units copy the run mode of address 1, because only 70 (the
                // system frame) carries it.
                if (address != 1)
                {
                    List<OduInfoEntity> tmpOduInfos = oduInfoLists.Where(s => s.OduAddress.Equals(1)).ToList();
                    if (tmpOduInfos.Count > 0)
                    {
                        oduInfoEntity.RunModel = tmpOduInfos[0].RunModel;
                    }
                }
                // Set on new and existing summaries alike. For an existing summary the value does
                // not change.
                oduInfoEntity.OduAddress = address;
                // cmd is the command byte formatted with X2 by the receiver, so the cases are
                // uppercase hex text such as "7F".
                switch (cmd)
                {
                    case "70":
                        // With a wrong entity type the as cast yields null, the next line throws,
                        // and the catch logs the error.
                        ODU_70_0 oDU_70 = entity as ODU_70_0;
                        // Only the run mode is taken from 70. When it is stored for address 1,
                        // later calls for the other addresses copy it.
                        oduInfoEntity.RunModel = Convert.ToInt32(oDU_70.Real_run_mode);
                        break;
                    case "71":
                        ODU_71 oDU_71 = entity as ODU_71;
                        // Compressor speeds and the fault code come from 71.
                        oduInfoEntity.InvRps1 = oDU_71.Compressor_speed_1.ToInt();
                        oduInfoEntity.InvRps2 = oDU_71.Compressor_speed_2.ToInt();
                        oduInfoEntity.ErrorCode = oDU_71.Odu_fault;

                        break;
                    case "7F":
                        ODU_7f_0 odu_7f_0 = entity as ODU_7f_0;
                        // Unit type and horsepower come from 7F. A null Odu_run_horses throws at
                        // .Value and is logged.
                        oduInfoEntity.OduType = Convert.ToInt32(odu_7f_0.Odu_machine_type);
                        // Horsepower is converted when the unit setting is not metric.
                        oduInfoEntity.Hp = (double)(SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? odu_7f_0.Odu_run_horses.Value : odu_7f_0.Odu_run_horses.Value.HorseConversion());
                        break;
                    default:
                        break;
                }
                // A 70 frame never creates a summary. It only updates an existing one, so a unit
                // appears once a 71 or 7F reply arrives.
                if (oduInfoEntities.Count == 0 && !cmd.Equals("70"))
                {
                    oduInfoLists.Add(oduInfoEntity);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so one bad frame does not end the receive
                // thread.
                log.Error(ex);
            }
        }
        /// <summary>
        /// 加载内机信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="address"></param>
        public override void LoadIduInfo<T>(T entity, int address, string cmd, bool b)
        {
            try
            {
                if (Object.ReferenceEquals(entity, null))
                {
                    return;
                }

                IduInfoEntity iduInfoEntity = null;
                // Looks up the summary by the device address stored in its IduData.
                List<IduInfoEntity> iduInfoEntitys = iduInfoLists.Where(s => s.IduData.Device_Address.Equals(address)).ToList();
                if (iduInfoEntitys.Count > 0)
                {
                    iduInfoEntity = iduInfoEntitys[0];
                }
                else
                {
                    iduInfoEntity = new IduInfoEntity();
                }
                // Written on every call so that a new summary gets its address.
                iduInfoEntity.IduData.Device_Address = address;
                // The machine type comes from the online list, so it is null until a 2F reply for
                // this address has set IduType.
                iduInfoEntity.IduData.MachineType = iduOnlineList.Where(w => w.Address.Equals(address)).Select(s => s.IduType).FirstOrDefault();
                // cmd comes from the receiver as X2 hex text: "20", "2E" or "2F".
                switch (cmd)
                {
                    case "20":
                        // The receiver passes true for full heat exchanger units. b chooses which
                        // entity type the value is cast to.
                        if (b)
                        {
                            FullHeat_IDU_20_0 fullHeat_IDU_20_0 = entity as FullHeat_IDU_20_0;
                            // RunModel holds the description text of the mode and RunModelIndex
                            // its number.
                            iduInfoEntity.RunModel = SystemCommon.GetDescription((Enum)fullHeat_IDU_20_0.Run_mode);
                            iduInfoEntity.RunModelIndex = Convert.ToInt32(fullHeat_IDU_20_0.Run_mode);
                            iduInfoEntity.IduData.FanSpeed = fullHeat_IDU_20_0.Fan_speed.ToInt();
                            iduInfoEntity.IduData.RoomTemp = fullHeat_IDU_20_0.Inner_board_t1.ToDouble();
                            iduInfoEntity.IduData.ErrorCode = fullHeat_IDU_20_0.Idu_fault;
                            // The unit is taken to be on, and only mode 0 below switches it off.
                            iduInfoEntity.IduData.SwitchState = SwitchState.On;
                            RunMode runMode = RunMode.Auto;
                            // The full heat exchanger branch has no default, so unlisted modes
                            // stay Auto. The ordinary branch below maps them to Cool.
                            switch (Convert.ToInt32(fullHeat_IDU_20_0.Run_mode))
                            {
                                case 0:
                                    // Mode 0 switches the unit off and leaves RunMode at Auto.
                                    iduInfoEntity.IduData.SwitchState = SwitchState.Off;
                                    break;
                                case 6:
                                    runMode = RunMode.Dry;
                                    break;
                                case 1:
                                case 5:
                                    runMode = RunMode.Fan;
                                    break;
                                case 3:
                                case 10:
                                case 12:
                                case 14:
                                case 15:
                                case 16:
                                case 30:
                                    // Example: run mode 10 maps to Heat, while run mode 4, which
                                    // is not listed, stays Auto.
                                    runMode = RunMode.Heat;
                                    break;
                            }
                            iduInfoEntity.IduData.RunMode = runMode;
                        }
                        else
                        {
                            Ordinary_IDU_20_0 ordinary_IDU_20_0 = entity as Ordinary_IDU_20_0;
                            iduInfoEntity.RunModel = SystemCommon.GetDescription((Enum)ordinary_IDU_20_0.Run_mode);
                            iduInfoEntity.RunModelIndex = Convert.ToInt32(ordinary_IDU_20_0.Run_mode);
                            iduInfoEntity.IduData.FanSpeed = ordinary_IDU_20_0.Fan_speed.ToInt();
                            // Only the ordinary entity carries auto fan, set temperature and swing
                            // fields.
                            iduInfoEntity.IduData.AutoFanSpeed = Convert.ToBoolean(ordinary_IDU_20_0.Is_auto_fan);
                            // The casts of the nullable temperatures throw when no value is
                            // present. The catch then logs the error, and the fields after this
                            // one are not updated in this call.
                            iduInfoEntity.IduData.RoomTemp = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? (double)ordinary_IDU_20_0.Inner_board_t1 : ordinary_IDU_20_0.Inner_board_t1.Value.GetFahrenheit();
                            iduInfoEntity.IduData.SetTemp = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? (double)ordinary_IDU_20_0.Set_temperature : ordinary_IDU_20_0.Set_temperature.ToDouble().GetFahrenheit();
                            iduInfoEntity.IduData.ErrorCode = ordinary_IDU_20_0.Idu_fault;
                            iduInfoEntity.IduData.LeftRightSwing = Convert.ToInt32(ordinary_IDU_20_0.Left_right_swing);
                            // The value 14 in a swing field means automatic swing.
                            iduInfoEntity.IduData.AutoLeftRightSwing = Convert.ToInt32(ordinary_IDU_20_0.Left_right_swing).Equals(14);
                            // SwingAngle takes the raw up-down swing value, including 14 for
                            // automatic swing.
                            iduInfoEntity.IduData.SwingAngle = Convert.ToInt32(ordinary_IDU_20_0.Up_down_swing);
                            iduInfoEntity.IduData.AutoUpDownSwing = Convert.ToInt32(ordinary_IDU_20_0.Up_down_swing).Equals(14);
                            iduInfoEntity.IduData.SwitchState = SwitchState.On;
                            RunMode runMode = RunMode.Auto;
                            switch (Convert.ToInt32(ordinary_IDU_20_0.Run_mode))
                            {
                                case 0:
                                    iduInfoEntity.IduData.SwitchState = SwitchState.Off;
                                    break;
                                case 6:
                                    runMode = RunMode.Dry;
                                    break;
                                case 1:
                                case 5:
                                    runMode = RunMode.Fan;
                                    break;
                                case 3:
                                case 10:
                                case 12:
                                case 14:
                                case 15:
                                case 16:
                                case 30:
                                    runMode = RunMode.Heat;
                                    break;
                                default:
                                    // Any mode not listed, such as 2 or 4, maps to Cool.
                                    runMode = RunMode.Cool;
                                    break;
                            }
                            iduInfoEntity.IduData.RunMode = runMode;
                        }
                        break;
                    case "2E":
                        if (b)
                        {
                            FullHeat_IDU_2e_1 fullHeat_IDU_2e_1 = entity as FullHeat_IDU_2e_1;
                            int isLocked = 0;
                            // Either the wired or the remote lock counts as locked.
                            if (Convert.ToInt32(fullHeat_IDU_2e_1.Wire_control_lock) == 1 || Convert.ToInt32(fullHeat_IDU_2e_1.Remote_control_lock) == 1)
                            {
                                isLocked = 1;
                            }
                            // Lock holds the 0 or 1 flag, and LockState holds the same value cast
                            // to the enum.
                            iduInfoEntity.Lock = isLocked;
                            iduInfoEntity.IduData.LockState = (LockState)isLocked;
                        }
                        else
                        {
                            Ordinary_IDU_2e_1 ordinary_IDU_2e_1 = entity as Ordinary_IDU_2e_1;
                            int isLocked = 0;
                            // Same lock rule for ordinary units.
                            if (Convert.ToInt32(ordinary_IDU_2e_1.Wire_control_lock) == 1 || Convert.ToInt32(ordinary_IDU_2e_1.Remote_control_lock) == 1)
                            {
                                isLocked = 1;
                            }
                            iduInfoEntity.Lock = isLocked;
                            iduInfoEntity.IduData.LockState = (LockState)isLocked;
                        }
                        break;
                    case "2F":
                        if (b)
                        {
                            FullHeat_IDU_2f_0 fullHeat_IDU_2f_0 = entity as FullHeat_IDU_2f_0;
                            // IduType is the machine mode from 2F. Full heat exchanger horsepower
                            // comes from Idu_nameplate_wind_amount, with no unit conversion.
                            iduInfoEntity.IduType = Convert.ToInt32(fullHeat_IDU_2f_0.Idu_machine_mode);
                            iduInfoEntity.IduData.Horse = fullHeat_IDU_2f_0.Idu_nameplate_wind_amount.ToDouble();
                        }
                        else
                        {
                            Ordinary_IDU_2f_0 ordinary_IDU_2f_0 = entity as Ordinary_IDU_2f_0;
                            iduInfoEntity.IduType = Convert.ToInt32(ordinary_IDU_2f_0.Idu_machine_mode);
                            // Ordinary units use the actual power count, converted when the unit
                            // setting is not metric.
                            iduInfoEntity.IduData.Horse = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? (double)ordinary_IDU_2f_0.Idu_actual_power_count : ordinary_IDU_2f_0.Idu_actual_power_count.Value.HorseConversion();
                        }
                        break;
                    default:
                        break;
                }
                // Summaries are added only on first sight of an address and are never removed
                // here.
                if (iduInfoEntitys.Count == 0)
                {
                    // The new summary joins iduInfoLists here, after all its fields for this frame
                    // are set.
                    iduInfoLists.Add(iduInfoEntity);
                }
            }
            catch (Exception ex)
            {
                // Logged only, so the receive thread goes on.
                log.Error(ex);
            }
        }
        /// <summary>
        /// 加载合并器信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="address"></param>
        public override void LoadMsViewData<T>(T entity, int address)
        {
            try
            {
                if (Object.ReferenceEquals(entity, null))
                {
                    return;
                }
                // The EXV opening fields are always written, so the percentage cases below can
                // read them from the same row.
                string[] strings = new string[] {
                        "Exv1_opening","Exv2_opening","Exv3_opening","Exv4_opening",
                        "ExvnA_opening","ExvnB_opening","ExvnC_opening","ExvnD_opening"
                    };
                // MsBaseData receives the address as given.
                MsBaseData(entity, address);
                Task.Run(() =>
                {
                    lock (lockMsLoadView)
                    {
                        bool isCreateNewRow = false;//是否创建新行
                        DataRow dataRow = null;
                        // Field<int> needs the address column to hold non-null int values.
                        // Anything else throws inside the task.
                        EnumerableRowCollection<DataRow> query = from row in msViewTable.AsEnumerable()
                                                                 where row.Field<int>("address").Equals(address)//条件
                                                                 select row;
                        if (query.ToList().Count > 0)
                        {
                            isCreateNewRow = false;
                            // The existing row is edited in place.
                            int index = msViewTable.Rows.IndexOf(query.ToList()[0]);
                            dataRow = msViewTable.Rows[index];
                        }
                        else
                        {
                            isCreateNewRow = true;
                            dataRow = msViewTable.NewRow();
                            // A new row is keyed by the address and added after it is filled.
                            dataRow["address"] = address;
                        }

                        PropertyInfo[] properties = entity.GetType().GetProperties();
                        foreach (var item in properties)
                        {
                            try
                            {
                                object formatValue = null;
                                string propertyName = item.Name;
                                // Same visibility rule as the other loaders, using the MS
                                // parameter list.
                                if (msVisibleParameters.FirstOrDefault(w => w.Fields.Equals(propertyName)) == null
                                && !Array.Exists(strings, s => s.Equals(propertyName)))
                                {
                                    continue;
                                }
                                // Only Ms_20_1 entities get the percentage scaling. 2B and 2F
                                // entities loaded into this table take the plain path in the else
                                // branch.
                                if (entity.GetType().Name.Equals("Ms_20_1"))
                                {
                                    switch (propertyName)
                                    {
                                        case "Ms_exv1":
                                            // EXV percentages are scaled by the opening read from
                                            // the same row. For example, 40 % with an opening of
                                            // 480 gives round(0.4 × 480) = 192. 65535 marks an
                                            // unknown opening and leaves the cell unchanged. The
                                            // opening row must have been filled by an earlier
                                            // frame.
                                            if (dataRow["Exv1_opening"] != null && dataRow["Exv1_opening"].ToInt() != 65535)
                                            {
                                                // An empty value counts as 0 %. Otherwise the
                                                // unboxing cast needs a boxed double.
                                                double exv1 = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                // Math.Round uses round-half-to-even by default. For
                                                // example, 50 % of an opening of 5 gives 2.5, which
                                                // rounds to 2.
                                                dataRow[propertyName] = Math.Round((exv1 * 0.01 * Convert.ToDouble(dataRow["Exv1_opening"])));
                                            }
                                            break;
                                        case "Ms_exv2":
                                            if (dataRow["Exv2_opening"] != null && dataRow["Exv2_opening"].ToInt() != 65535)
                                            {
                                                double exv2 = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exv2 * 0.01 * Convert.ToDouble(dataRow["Exv2_opening"])));
                                            }
                                            break;
                                        case "Ms_exv3":
                                            if (dataRow["Exv3_opening"] != null && dataRow["Exv3_opening"].ToInt() != 65535)
                                            {
                                                double exv3 = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exv3 * 0.01 * Convert.ToDouble(dataRow["Exv3_opening"])));
                                            }
                                            break;
                                        case "Ms_exv4":
                                            if (dataRow["Exv4_opening"] != null && dataRow["Exv4_opening"].ToInt() != 65535)
                                            {
                                                double exv4 = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exv4 * 0.01 * Convert.ToDouble(dataRow["Exv4_opening"])));
                                            }
                                            break;
                                        // All sixteen C-series valves are scaled by the shared
                                        // ExvnC_opening.
                                        case "Ms_exv1_C":
                                        case "Ms_exv2_C":
                                        case "Ms_exv3_C":
                                        case "Ms_exv4_C":
                                        case "Ms_exv5_C":
                                        case "Ms_exv6_C":
                                        case "Ms_exv7_C":
                                        case "Ms_exv8_C":
                                        case "Ms_exv9_C":
                                        case "Ms_exv10_C":
                                        case "Ms_exv11_C":
                                        case "Ms_exv12_C":
                                        case "Ms_exv13_C":
                                        case "Ms_exv14_C":
                                        case "Ms_exv15_C":
                                        case "Ms_exv16_C":
                                            if (dataRow["ExvnC_opening"] != null && dataRow["ExvnC_opening"].ToInt() != 65535)
                                            {
                                                double exvxC = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exvxC * 0.01 * Convert.ToDouble(dataRow["ExvnC_opening"])));
                                            }
                                            break;
                                        // All sixteen D-series valves are scaled by the shared
                                        // ExvnD_opening.
                                        case "Ms_exv1_D":
                                        case "Ms_exv2_D":
                                        case "Ms_exv3_D":
                                        case "Ms_exv4_D":
                                        case "Ms_exv5_D":
                                        case "Ms_exv6_D":
                                        case "Ms_exv7_D":
                                        case "Ms_exv8_D":
                                        case "Ms_exv9_D":
                                        case "Ms_exv10_D":
                                        case "Ms_exv11_D":
                                        case "Ms_exv12_D":
                                        case "Ms_exv13_D":
                                        case "Ms_exv14_D":
                                        case "Ms_exv15_D":
                                        case "Ms_exv16_D":
                                            if (dataRow["ExvnD_opening"] != null && dataRow["ExvnD_opening"].ToInt() != 65535)
                                            {
                                                double exvxD = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exvxD * 0.01 * Convert.ToDouble(dataRow["ExvnD_opening"])));
                                            }
                                            break;
                                        default:
                                            // Fields with no special case are formatted like any
                                            // other visible field.
                                            formatValue = FieldsFormat(msVisibleParameters, propertyName, item.GetValue(entity));
                                            dataRow[propertyName] = item.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription((Enum)item.GetValue(entity)) : formatValue;
                                            break;
                                    }
                                }
                                else
                                {
                                    // 2B and 2F entities take this path.
                                    formatValue = FieldsFormat(msVisibleParameters, propertyName, item.GetValue(entity));
                                    dataRow[propertyName] = item.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription((Enum)item.GetValue(entity)) : formatValue;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (isCreateNewRow)
                        {
                            // A new row becomes visible only after all its cells are set.
                            msViewTable.Rows.Add(dataRow);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Logged only and not rethrown, unlike the system, outdoor and indoor loaders.
                log.Error(ex);
            }
        }
        /// <summary>
        /// 加载冷媒截断装置信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="entity"></param>
        /// <param name="address"></param>
        public override void LoadChoppingDeviceViewData<T>(T entity, int address)
        {
            try
            {
                if (Object.ReferenceEquals(entity, null))
                {
                    return;
                }
                // The same opening fields as in LoadMsViewData are always written.
                string[] strings = new string[] {
                        "Exv1_opening","Exv2_opening","Exv3_opening","Exv4_opening",
                        "ExvnA_opening","ExvnB_opening","ExvnC_opening","ExvnD_opening"
                    };
                // ChoppingDeviceBaseData receives the address as given.
                ChoppingDeviceBaseData(entity, address);
                Task.Run(() =>
                {
                    lock (lockChoppingDeviceLoadView)
                    {
                        bool isCreateNewRow = false;//是否创建新行
                        DataRow dataRow = null;
                        // Same Field<int> rule as LoadMsViewData.
                        EnumerableRowCollection<DataRow> query = from row in choppingDeviceViewTable.AsEnumerable()
                                                                 where row.Field<int>("address").Equals(address)//条件
                                                                 select row;
                        if (query.ToList().Count > 0)
                        {
                            isCreateNewRow = false;
                            int index = choppingDeviceViewTable.Rows.IndexOf(query.ToList()[0]);
                            dataRow = choppingDeviceViewTable.Rows[index];
                        }
                        else
                        {
                            isCreateNewRow = true;
                            dataRow = choppingDeviceViewTable.NewRow();
                            dataRow["address"] = address;
                        }

                        PropertyInfo[] properties = entity.GetType().GetProperties();
                        foreach (var item in properties)
                        {
                            try
                            {
                                object formatValue = null;
                                string propertyName = item.Name;

                                // The filter uses choppingDeviceVisibleParameters, while the
                                // formatting below uses msVisibleParameters.
                                if (choppingDeviceVisibleParameters.FirstOrDefault(w => w.Fields.Equals(propertyName)) == null
                                    && !Array.Exists(strings, s => s.Equals(propertyName)))
                                {
                                    continue;
                                }
                                // Only ChoppingDevice_20_0 entities get the percentage scaling.
                                if (entity.GetType().Name.Equals("ChoppingDevice_20_0"))
                                {
                                    switch (propertyName)
                                    {
                                        // The three supercooling valves are scaled by the Exv1 to
                                        // Exv3 openings in this row. For example, 25 % with an
                                        // opening of 480 gives 120.
                                        case "Supercooling_exv1":
                                            if (dataRow["Exv1_opening"] != null && dataRow["Exv1_opening"].ToInt() != 65535)
                                            {
                                                double exv1 = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exv1 * 0.01 * Convert.ToDouble(dataRow["Exv1_opening"])));
                                            }
                                            break;
                                        case "Supercooling_exv2":
                                            if (dataRow["Exv2_opening"] != null && dataRow["Exv2_opening"].ToInt() != 65535)
                                            {
                                                double exv2 = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exv2 * 0.01 * Convert.ToDouble(dataRow["Exv2_opening"])));
                                            }
                                            break;
                                        case "Supercooling_exv3":
                                            if (dataRow["Exv3_opening"] != null && dataRow["Exv3_opening"].ToInt() != 65535)
                                            {
                                                double exv3 = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exv3 * 0.01 * Convert.ToDouble(dataRow["Exv3_opening"])));
                                            }
                                            break;
                                        // C-series valves use ExvnC_opening.
                                        case "Cd_exv1_C":
                                        case "Cd_exv2_C":
                                        case "Cd_exv3_C":
                                        case "Cd_exv4_C":
                                        case "Cd_exv5_C":
                                        case "Cd_exv6_C":
                                        case "Cd_exv7_C":
                                        case "Cd_exv8_C":
                                        case "Cd_exv9_C":
                                        case "Cd_exv10_C":
                                        case "Cd_exv11_C":
                                        case "Cd_exv12_C":
                                        case "Cd_exv13_C":
                                        case "Cd_exv14_C":
                                        case "Cd_exv15_C":
                                        case "Cd_exv16_C":
                                            if (dataRow["ExvnC_opening"] != null && dataRow["ExvnC_opening"].ToInt() != 65535)
                                            {
                                                double exvxC = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exvxC * 0.01 * Convert.ToDouble(dataRow["ExvnC_opening"])));
                                            }
                                            break;
                                        // H-series valves use ExvnD_opening.
                                        case "Cd_exv1_H":
                                        case "Cd_exv2_H":
                                        case "Cd_exv3_H":
                                        case "Cd_exv4_H":
                                        case "Cd_exv5_H":
                                        case "Cd_exv6_H":
                                        case "Cd_exv7_H":
                                        case "Cd_exv8_H":
                                        case "Cd_exv9_H":
                                        case "Cd_exv10_H":
                                        case "Cd_exv11_H":
                                        case "Cd_exv12_H":
                                        case "Cd_exv13_H":
                                        case "Cd_exv14_H":
                                        case "Cd_exv15_H":
                                        case "Cd_exv16_H":
                                            if (dataRow["ExvnD_opening"] != null && dataRow["ExvnD_opening"].ToInt() != 65535)
                                            {
                                                double exvxD = item.GetValue(entity).IsEmpty() ? 0 : (double)item.GetValue(entity);
                                                dataRow[propertyName] = Math.Round((exvxD * 0.01 * Convert.ToDouble(dataRow["ExvnD_opening"])));
                                            }
                                            break;
                                        default:
                                            // Default chopping-device fields are formatted with
                                            // the MS visibility list.
                                            formatValue = FieldsFormat(msVisibleParameters, propertyName, item.GetValue(entity));
                                            dataRow[propertyName] = item.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription((Enum)item.GetValue(entity)) : formatValue;
                                            break;
                                    }
                                }
                                else
                                {
                                    // 2B and 2F entities take this path.
                                    formatValue = FieldsFormat(msVisibleParameters, propertyName, item.GetValue(entity));
                                    dataRow[propertyName] = item.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription((Enum)item.GetValue(entity)) : formatValue;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        if (isCreateNewRow)
                        {
                            choppingDeviceViewTable.Rows.Add(dataRow);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Logged only, like LoadMsViewData.
                log.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// 命令发送线程方法
        /// </summary>
        /// <param name="param"></param>
        private void SendCommandThread(object param)
        {
            // The loop has no exit. The thread ends only with the process, since it is a
            // background thread.
            while (true)
            {
                try
                {
                    // Reused for every query in the pass, and its previous value matters in the
                    // middleware loop below.
                    CommandRequest cmd = null;
                    // The system address is read once per pass, so a change takes effect from the
                    // next pass.
                    int addr = SystemInfo.Instance.SystemAddress;
                    // While intermediate variables are being polled, the query cycle is skipped
                    // and only their pages are sent (else branch below); with no page to poll the
                    // loop spins without sending.
                    if (!SystemInfo.Instance.IsPollTheIntermediateVariable)
                    {
                        // In single-function mode the 76, 70, 7A and 7E system queries are left
                        // out, and the 7F and 2F queries below are sent on every pass.
                        if (!SystemInfo.Instance.Single_FunctionEnable)
                        {
                            // isSend flags are raised every 300 s by the task in StartTxThread, so
                            // the slow-changing queries (76, 70 200, 7A, 7F, 2F) run about every
                            // five minutes, not every pass.
                            if (isSend[0])
                            {
                                //76命令
                                cmd = Encoder.BuildQueryCommand("76", 0, addr, 0, EncoderDeviceTypeEnum.外机);
                                // A command whose configured Status is false is suppressed. When
                                // no config entry exists, Status is null and the command is sent.
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("76"))?.Status);
                                // The same 76 command with mode 1 to the middleware returns the
                                // middleware online map (handled as mode 0x01 in the receiver).
                                cmd = Encoder.BuildQueryCommand("76", 1, addr, 0, EncoderDeviceTypeEnum.中间件);
                                // The middleware 76 query uses the same 76 config status as the
                                // indoor one.
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("76"))?.Status);
                                //70 200
                                cmd = Encoder.BuildQueryCommand("70", 200, addr, 0, EncoderDeviceTypeEnum.外机);
                                // 70 mode 200 is gated by the same 70 status as the 70 mode-0
                                // query that goes out on every pass.
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("70"))?.Status);
                                //7a
                                cmd = Encoder.BuildQueryCommand("7a", 0, addr, 0, EncoderDeviceTypeEnum.外机);
                                // Every 7A variant, including both 7A 166 queries, is gated by the
                                // single 7A status.
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("7A"))?.Status);
                                cmd = Encoder.BuildQueryCommand("7a", 200, addr, 0, EncoderDeviceTypeEnum.外机);
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("7A"))?.Status);
                                // Mode 1 and mode 2 are added once a 7F reply has marked the
                                // system as V9.
                                if (is_V9)
                                {
                                    cmd = Encoder.BuildQueryCommand("7a", 1, addr, 0, EncoderDeviceTypeEnum.外机);
                                    SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("7A"))?.Status);
                                    cmd = Encoder.BuildQueryCommand("7a", 2, addr, 0, EncoderDeviceTypeEnum.外机, 0);
                                    SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("7A"))?.Status);
                                }
                                //系统监视-压缩机用电量
                                cmd = Encoder.BuildQueryCommand("7a", 166, addr, 0, EncoderDeviceTypeEnum.外机, 128);
                                // 166 is 0xA6. This system query and the per-indoor one below are
                                // told apart in the receiver by payload length.
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("7A"))?.Status);
                                // Cleared after the slow system queries, so they wait for the next
                                // 300 s raise.
                                isSend[0] = false;
                            }
                            //70
                            cmd = Encoder.BuildQueryCommand("70", 0, addr, 0, EncoderDeviceTypeEnum.外机);
                            // 70 mode 0 goes out on every pass. Its reply rebuilds oduOnLineIndex
                            // for the outdoor loop below.
                            SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("70"))?.Status);
                            //7e
                            cmd = Encoder.BuildQueryCommand("7e", 1, addr, 0, EncoderDeviceTypeEnum.外机);
                            // 7E mode 1 also goes out on every pass.
                            SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("7E"))?.Status);
                        }
                        //20命令
                        while (true)
                        {
                            try
                            {
                                // Copies are iterated because the receive thread replaces or edits
                                // these lists while this loop runs. The retry loop restarts the
                                // whole pass if the copy itself fails.
                                foreach (var item in iduOnlineList.Copy())
                                {
                                    // One 20 query is sent to each unit in the 76 online list. A
                                    // unit that answers is added to iduOnlineList_Practical.
                                    cmd = Encoder.BuildQueryCommand("20", 0, addr, item.Address, EncoderDeviceTypeEnum.内机);
                                    SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("20"))?.Status);
                                }
                                // A full pass ends the retry loop.
                                break;
                            }
                            catch (Exception ex)
                            {
                                //内机数量减少时，会拿少一个引起异常
                                if (ex.HResult == -2146233079)
                                {
                                    log.Info("Send IduRetry.", ex);
                                    // continue restarts the whole indoor loop, so units already
                                    // asked in this pass are asked again.
                                    continue;
                                }
                                // Any other error drops the rest of the indoor loop for this pass,
                                // and the outdoor loop still runs.
                                break;
                            }
                        }
                        //71|75|7F
                        while (true)
                        {
                            try
                            {
                                foreach (var item in oduOnLineIndex.Copy())
                                {
                                    // 71 and 75 go to every online outdoor unit on every pass.
                                    cmd = Encoder.BuildQueryCommand("71", 0, addr, item, EncoderDeviceTypeEnum.外机);
                                    SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("71"))?.Status);
                                    //75
                                    cmd = Encoder.BuildQueryCommand("75", 0, addr, item, EncoderDeviceTypeEnum.外机);
                                    SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("75"))?.Status);
                                    //7f
                                    if (isSend[1] || SystemInfo.Instance.Single_FunctionEnable)
                                    {
                                        cmd = Encoder.BuildQueryCommand("7f", 0, addr, item, EncoderDeviceTypeEnum.外机);
                                        SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("7F"))?.Status);
                                    }
                                    // run_once is true only for the first pass after
                                    // StartTxThread, so the 2B detail queries go out once per
                                    // start. They are sent even if disabled in config (status
                                    // true).
                                    if (run_once)
                                    {
                                        //获取命令详情
                                        cmd = Encoder.BuildQueryCommand("2B", 0, addr, item, EncoderDeviceTypeEnum.外机);
                                        SendCommand(cmd, true);
                                    }
                                }
                                // Cleared only after every outdoor unit got its 7F query, so the
                                // next 7F round waits for the 300 s timer.
                                isSend[1] = false;
                                break;
                            }
                            catch (Exception ex)
                            {
                                //外机数量减少时，会拿少一个引起异常
                                if (ex.HResult == -2146233079)
                                {
                                    log.Info("Send OduRetry.", ex);
                                    // Same restart rule as the indoor loop. The restart also
                                    // repeats 71 and 75 for units already asked.
                                    continue;
                                }
                                // Other errors skip the isSend[1] clear, so 7F is tried again on
                                // the next pass.
                                break;
                            }

                        }
                        //2A|2E|2F
                        foreach (var item in iduOnlineList_Practical.Copy())
                        {
                            //2E
                            cmd = Encoder.BuildQueryCommand("2e", 1, addr, item.Address, EncoderDeviceTypeEnum.内机);
                            // 2E mode 1 and 2A mode 2 go to every unit that has answered a 20
                            // query.
                            SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("2E"))?.Status);
                            //2a
                            cmd = Encoder.BuildQueryCommand("2a", 2, addr, item.Address, EncoderDeviceTypeEnum.内机);
                            // Only mode 2 is asked here. The receiver's mode-0 branch handles any
                            // 2A mode-0 frame that arrives.
                            SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("2A"))?.Status);
                            //2f
                            if (isSend[2] || SystemInfo.Instance.Single_FunctionEnable)
                            {
                                // 2F is gated by isSend[2]. Its replies set IduType, which picks
                                // the decoder for later 20 and 2E frames.
                                cmd = Encoder.BuildQueryCommand("2f", 0, addr, item.Address, EncoderDeviceTypeEnum.内机);
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("2F"))?.Status);
                                //系统监视-内机负载百分比
                                cmd = Encoder.BuildQueryCommand("7a", 166, addr, 0, EncoderDeviceTypeEnum.外机, item.Address);
                                // The same 7A 166 query as the system one, with the indoor address
                                // in the last argument.
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("7A"))?.Status);
                            }

                            if (run_once)
                            {
                                //获取命令详情
                                cmd = Encoder.BuildQueryCommand("2B", 0, addr, item.Address, EncoderDeviceTypeEnum.内机);
                                // This loop has no retry wrapper. An exception in it goes to the
                                // outer catch and ends the pass before run_once is cleared and
                                // frameNumber advances.
                                SendCommand(cmd, true);
                            }
                        }
                        //2f
                        try
                        {
                            // The middleware block is wrapped in a try with an empty catch, so a
                            // failure here still lets isSend[2] be cleared.
                            foreach (var item in middlewareOnlineList.Copy())
                            {
                                //2f
                                cmd = Encoder.BuildQueryCommand("2f", 0, addr, item.Address, EncoderDeviceTypeEnum.中间件);
                                // Middleware 2F is sent on every pass, whatever isSend[2] says.
                                // Its reply sets the DeviceType tested below.
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("2F"))?.Status);
                                // cmd still holds the 2F command when DeviceType matches neither
                                // branch (for example, before the first 2F reply). In that case
                                // the 2F is sent a second time under the 20 status.
                                if (item.DeviceType == IduModeEnum.电磁阀MS || item.DeviceType == IduModeEnum.EXVMS)
                                {
                                    //中间层 20 1
                                    cmd = Encoder.BuildQueryCommand("20", 1, addr, item.Address, EncoderDeviceTypeEnum.中间件);
                                }
                                if (item.DeviceType == IduModeEnum.冷媒截断装置)
                                {
                                    //中间层 20 0
                                    cmd = Encoder.BuildQueryCommand("20", 0, addr, item.Address, EncoderDeviceTypeEnum.中间件);
                                }
                                //20
                                SendCommand(cmd, systemProtocolCommands.FirstOrDefault(w => w.Command.Equals("20"))?.Status);

                                if (run_once)
                                {
                                    // Each middleware entry gets a 2B detail query on the first
                                    // pass after a start.
                                    cmd = Encoder.BuildQueryCommand("2B", 0, addr, item.Address, EncoderDeviceTypeEnum.中间件);
                                    SendCommand(cmd, true);
                                }
                            }
                            // Devices that have answered a 20 query get 2B detail queries once per
                            // start, on top of those sent for each middleware entry above.
                            if (run_once && cdOnLineIndex_Practical.Count > 0)
                            {
                                foreach (var item in cdOnLineIndex_Practical.Copy())
                                {
                                    cmd = Encoder.BuildQueryCommand("2B", 0, addr, item, EncoderDeviceTypeEnum.中间件);
                                    SendCommand(cmd, true);
                                }
                            }
                            if (run_once && msOnLineIndex_Practical.Count > 0)
                            {
                                foreach (var item in msOnLineIndex_Practical.Copy())
                                {
                                    cmd = Encoder.BuildQueryCommand("2B", 0, addr, item, EncoderDeviceTypeEnum.中间件);
                                    SendCommand(cmd, true);
                                }
                            }
                        }
                        catch (Exception) { }
                        // Cleared at the end of every pass in query mode, so 2F and the per-indoor
                        // 7A 166 go out on at most one pass per raise.
                        isSend[2] = false;
                    }
                    else
                    {
                        // Intermediate variable mode sends only the rolling parameter pages that
                        // the handler returns.
                        foreach (var page in intermediateVariableHandler.GetRollPolingParameterPage())
                        {
                            // Pages are sent with status true, so the protocol command config does
                            // not apply, and each one waits for a reply or the poll timeout.
                            SendCommand(Encoder.BuildQueryCommandIntermediateVariable(Convert.ToInt32(page)), true);
                        }
                    }
                    // frameNumber numbers the poll rounds and is used as DataFrames when stored.
                    // StartTxThread seeds it past the highest stored frame so rounds continue
                    // across restarts.
                    run_once = false;
                    // Advances once per pass in either mode. A record enqueued during a pass
                    // carries the value current when its reply was read.
                    frameNumber++;
                }
                catch (Exception ex)
                {
                    // One exception HResult ends up back in the loop without being logged. All
                    // others are logged. In both cases the loop goes on.
                    if (ex.HResult != -2146233040)
                    {
                        log.Error("Send command failed.", ex);
                        continue;
                    }
                }
            }
        }
        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="commandRequest"></param>
        /// <param name="status"></param>
        private void SendCommand(CommandRequest commandRequest, bool? status)
        {
            // Exceptions are passed up to the sender loop.
            try
            {
                // Only an explicit false suppresses. Null (no config) and true both send.
                if (status != null && !(bool)status)
                {
                    return;
                }
                // A null request is skipped without waiting.
                if (commandRequest != null)
                {
                    // The query goes out before the wait starts.
                    SerialPortServiceImpl.Instance.SerialPortService.SendCommand(commandRequest.Buffer, false);
                    // Blocks until the receive thread pulses lockSendCommand or PollTimeOut
                    // elapses, which keeps at most one query outstanding on the bus.
                    WaitLock(SystemInfo.Instance.PollTimeOut);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 接收报文线程方法
        /// </summary>
        private void ReceiveReportThread()
        {
            // Runs for the life of the process, and each iteration handles at most one response.
            while (true)
            {
                // A 1 ms pause keeps the loop from spinning when nothing has arrived.
                Thread.Sleep(1);
                try
                {
                    // A null result just ends this iteration.
                    CommandResponse commandResponse = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                    // Frames of 7 bytes or fewer are dropped without pulsing the send lock, so the
                    // sender waits out its full poll timeout for that command.
                    if (commandResponse != null && commandResponse.Buffer.Length > 7)
                    {
                        byte[] buffer = commandResponse.Buffer;
                        // Frame end index, used only by the 2B detail branch and the 2D branch.
                        int index = 0;
                        // Frame layout as read here: byte 1 is the command, byte 4 carries the
                        // device address or port number (its low nibble is the outdoor unit), byte
                        // 5 holds the system address in its low nibble and the middleware flag in
                        // its high nibble, and byte 7 is the sub-mode.
                        int cmd = buffer[1];
                        // The whole of byte 4 serves as the indoor or middleware address.
                        int idu_intPortNum = buffer[4];
                        int oduAddress = (buffer[4] & 0x0F);
                        int systemAddress = (buffer[5] & 0x0F);
                        // This keeps the high nibble unshifted, so it compares against 0, 16 and
                        // 32 rather than 0, 1 and 2. For example, byte 5 = 0x23 gives system 3
                        // with middlewareAddress 32.
                        int middlewareAddress = (buffer[5] & 0xF0);
                        int mode = buffer[7];
                        switch (cmd)
                        {
                            case 0x2b://指令返回
                                #region
                                //判断帧类型
                                if (mode == 107 || mode == 108 || mode == 109 || mode == 110) //详情返回数据帧 (无需处理外机模式)
                                {
                                    // Byte 6 is the payload length. Ten bytes of header and
                                    // trailer are added, so the frame ends at index-1, which must
                                    // be 0x55. For example, payload 8 gives index 18, and
                                    // buffer[17] is checked.
                                    index = buffer[6] + 10;
                                    if (buffer[index - 1] == 0x55)
                                    {
                                        // Detail frames are copied to ReceiveSerialPortData for
                                        // other readers. continue skips the pulse below, so these
                                        // frames do not wake the sender.
                                        ReceiveSerialPortData = new byte[index];
                                        Array.Copy(buffer, 0, ReceiveSerialPortData, 0, index);
                                        //不进行处理
                                        continue;
                                    }
                                    // A detail frame without the 0x55 end byte still reaches the
                                    // pulse below, but it is neither decoded nor stored.
                                    break;
                                }
                                // Any other 2B frame is decoded as a command detail entity.
                                _SYS_2b = Decoder.Decoder_SYS_2b(buffer);
                                // An empty decode breaks out without queueing anything, but the
                                // sender is still pulsed.
                                if (_SYS_2b.IsEmpty())
                                {
                                    break;
                                }
                                // 16 routes the 2B reply to the outdoor table, 0 to the indoor
                                // table, and 32 to the middleware tables. A 32 frame goes to both
                                // the MS and the chopping-device tables when both kinds have been
                                // seen.
                                if (middlewareAddress == 16)
                                {
                                    // LoadOduViewData shifts this address down by one for the
                                    // outdoor table.
                                    LoadOduViewData(_SYS_2b, oduAddress);
                                }
                                if (middlewareAddress == 0)
                                {
                                    // Indoor and middleware rows use the whole of byte 4 as their
                                    // address.
                                    LoadIduViewData(_SYS_2b, idu_intPortNum);
                                }
                                if (middlewareAddress == 32 && msOnLineIndex_Practical.Count > 0)
                                {
                                    LoadMsViewData(_SYS_2b, idu_intPortNum);
                                }
                                if (middlewareAddress == 32 && cdOnLineIndex_Practical.Count > 0)
                                {
                                    LoadChoppingDeviceViewData(_SYS_2b, idu_intPortNum);
                                }
                                // Every enqueued record is stamped with the current poll round frameNumber.
                                // SaveData gives all records of one round the same CreateDateTime.
                                dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                {
                                    Keys = cmd,
                                    Frames = frameNumber,
                                    Data = _SYS_2b
                                });
                                #endregion
                                break;
                            // 2D frames that have the end byte are copied and skip the pulse, like
                            // 2B detail frames. Frames without it reach the break and do pulse the
                            // sender.
                            case 0x2d://指令不推送
                                #region
                                index = buffer[6] + 10;
                                if (buffer[index - 1] == 0x55)
                                {
                                    ReceiveSerialPortData = new byte[index];
                                    Array.Copy(buffer, 0, ReceiveSerialPortData, 0, index);
                                    //不进行处理
                                    continue;
                                }
                                #endregion
                                break;
                            case 0x20://内机上报
                                #region
                                if (middlewareAddress == 0)
                                {
                                    // A 20 frame from an indoor unit missing from the 76 online
                                    // list is ignored. The list must be filled by a 76 reply
                                    // before any indoor data is shown.
                                    OnLineIdu idu = iduOnlineList.Where(w => w.Address.Equals(idu_intPortNum)).FirstOrDefault();
                                    if (idu == null)
                                    {
                                        break;
                                    }
                                    // The unit type learned from an earlier 2F reply chooses the
                                    // decoder. Until 2F has arrived, IduType is null and every
                                    // unit is decoded as ordinary.
                                    if (idu.IduType == IduTypeEnum.全热交换器)
                                    {

                                        // Full heat exchanger frames use their own decoder and
                                        // entity type.
                                        _FullHeat_IDU_20_0 = Decoder.Decoder_FullHeat_IDU_20_0(buffer);
                                        if (_FullHeat_IDU_20_0 == null)
                                        {
                                            break;
                                        }
                                        // Queued before the view update, so the save does not
                                        // depend on the table write.
                                        dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                        {
                                            Keys = cmd,
                                            Frames = frameNumber,
                                            IduType = IduTypeEnum.全热交换器,
                                            Data = _FullHeat_IDU_20_0,
                                            DeviceType = DeviceTypeEnum.IDU
                                        });
                                        //故障集合
                                        if (!_FullHeat_IDU_20_0.Idu_fault.Equals("--"))
                                        {
                                            //dal追加
                                            faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                            {
                                                Serialport = SystemInfo.Instance.PracticalPortName,
                                                FaultCode = _FullHeat_IDU_20_0.Idu_fault,
                                                FaultByte = $"bit8:{buffer[8].ToString("X2")};bit9:{buffer[9].ToString("X2")}",
                                                SystemAddress = systemAddress.ToString(),
                                                DeviceAddress = idu_intPortNum.ToString(),
                                                DeviceType = DeviceTypeEnum.IDU,
                                                FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                                            });
                                        }
                                        // The fault record above stores bytes 8 and 9 as two hex
                                        // digits each, for example "bit8:1A;bit9:00", with a time
                                        // cut to whole seconds by the string round trip.
                                        // LoadIduInfo then gets "20" and true, which selects the
                                        // full heat casts.
                                        LoadIduViewData(_FullHeat_IDU_20_0, idu_intPortNum);
                                        LoadIduInfo(_FullHeat_IDU_20_0, idu_intPortNum, cmd.ToString("X2"), true);
                                    }
                                    else
                                    {
                                        _Ordinary_IDU_20_0 = Decoder.Decoder_Ordinary_IDU_20_0(buffer);
                                        if (_Ordinary_IDU_20_0 == null)
                                        {
                                            break;
                                        }
                                        // IduType here is copied from the online entry and is null
                                        // until a 2F reply. SaveData's 20 branch stores an indoor
                                        // record only when IduType is set, so such frames are
                                        // shown but not stored.
                                        dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                        {
                                            Keys = cmd,
                                            Frames = frameNumber,
                                            Data = _Ordinary_IDU_20_0,
                                            IduType = idu.IduType,
                                            DeviceType = DeviceTypeEnum.IDU
                                        });
                                        //故障集合
                                        if (!_Ordinary_IDU_20_0.Idu_fault.Equals("--"))
                                        {
                                            //dal追加
                                            faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                            {
                                                Serialport = SystemInfo.Instance.PracticalPortName,
                                                FaultCode = _Ordinary_IDU_20_0.Idu_fault,
                                                FaultByte = $"bit8:{buffer[8].ToString("X2")};bit9:{buffer[9].ToString("X2")}",
                                                SystemAddress = systemAddress.ToString(),
                                                DeviceAddress = idu_intPortNum.ToString(),
                                                DeviceType = DeviceTypeEnum.IDU,
                                                FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                                            });
                                        }
                                        LoadIduViewData(_Ordinary_IDU_20_0, idu_intPortNum);
                                        // false selects the ordinary casts in LoadIduInfo.
                                        LoadIduInfo(_Ordinary_IDU_20_0, idu_intPortNum, cmd.ToString("X2"), false);
                                    }

                                    // A unit enters the practical list only after it has answered
                                    // a 20 query. Only those units are then sent the 2E, 2A, 2F
                                    // and 2B queries.
                                    List<OnLineIdu> iduOnLine = iduOnlineList_Practical.Where(w => w.Address.Equals(idu_intPortNum)).ToList();
                                    if (iduOnLine.Count == 0)
                                    {
                                        // The shared OnLineIdu object is added, so later IduType
                                        // and Mid_addr updates show in both lists until a 76
                                        // refresh rebuilds iduOnlineList with new objects. After
                                        // the add, at most one stale unit is dropped per frame;
                                        // when none is stale, Remove gets null and changes
                                        // nothing.
                                        iduOnlineList_Practical.Add(idu);
                                    }
                                    //剔除不在线的内机
                                    iduOnlineList_Practical.Remove(iduOnlineList_Practical.Where(w => !iduOnlineList.Select(s => s.Address).Contains(w.Address)).FirstOrDefault());
                                }
                                // Middleware mode 1 is decoded as an MS frame and mode 0 as a
                                // chopping device, which matches the 20 1 and 20 0 queries the
                                // sender issues by device type.
                                if (middlewareAddress == 32 && mode == 1)
                                {
                                    // Ms_20_1 frames feed msViewTable and msOnLineIndex_Practical,
                                    // which is pruned against middlewareOnlineList like the indoor
                                    // list.
                                    _Ms_20_1 = Decoder.Decoder_Ms_20_1(buffer);
                                    if (_Ms_20_1 == null)
                                    {
                                        break;
                                    }

                                    // No IduType is set, so SaveData routes this record by
                                    // DeviceType alone.
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        DeviceType = DeviceTypeEnum.Ms,
                                        Data = _Ms_20_1
                                    });
                                    LoadMsViewData(_Ms_20_1, idu_intPortNum);
                                    List<int> msOnLine = msOnLineIndex_Practical.Where(w => w.Equals(idu_intPortNum)).ToList();
                                    if (msOnLine.Count == 0)
                                    {
                                        // An address is added on its first 20 1 reply, and from
                                        // then on the sender asks it for 2B details at each start.
                                        msOnLineIndex_Practical.Add(idu_intPortNum);
                                    }
                                    //剔除不在线的合并器
                                    msOnLineIndex_Practical.Remove(msOnLineIndex_Practical.Where(w => !middlewareOnlineList.Select(s => s.Address).Contains(w)).FirstOrDefault());
                                }
                                if (middlewareAddress == 32 && mode == 0)
                                {
                                    // Chopping device frames follow the same pattern with
                                    // cdOnLineIndex_Practical.
                                    _ChoppingDevice_20_0 = Decoder.Decoder_ChoppingDevice_20_0(buffer);
                                    if (_ChoppingDevice_20_0 == null)
                                    {
                                        break;
                                    }

                                    // Queued with DeviceType ChoppingDevice, which SaveData sends
                                    // to cd_20_1_DAL.
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        DeviceType = DeviceTypeEnum.ChoppingDevice,
                                        Data = _ChoppingDevice_20_0
                                    });
                                    LoadChoppingDeviceViewData(_ChoppingDevice_20_0, idu_intPortNum);
                                    List<int> cdOnLine = cdOnLineIndex_Practical.Where(w => w.Equals(idu_intPortNum)).ToList();
                                    if (cdOnLine.Count == 0)
                                    {
                                        cdOnLineIndex_Practical.Add(idu_intPortNum);
                                    }
                                    //剔除不在线的冷媒截断装置
                                    cdOnLineIndex_Practical.Remove(cdOnLineIndex_Practical.Where(w => !middlewareOnlineList.Select(s => s.Address).Contains(w)).FirstOrDefault());
                                }
                                #endregion
                                break;
                            case 0x2a://内机上报
                                #region
                                // Only the 2A modes 0 and 2 are decoded. SaveData casts every 0x2A
                                // record to IDU_2a_2, so a mode-0 record lands in its catch block
                                // and is logged, not saved.
                                if (buffer[7] == 0x00)
                                {
                                    // Mode-0 2A frames are tagged as full heat exchanger data
                                    // whatever the unit's recorded type.
                                    _IDU_2a_0 = Decoder.Decoder_IDU_2a_0(buffer);
                                    if (_IDU_2a_0 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        IduType = IduTypeEnum.全热交换器,
                                        Data = _IDU_2a_0,
                                        DeviceType = DeviceTypeEnum.IDU
                                    });
                                    // The mode-0 entity is shown in the indoor table even though
                                    // SaveData does not store it.
                                    LoadIduViewData(_IDU_2a_0, idu_intPortNum);
                                }
                                else if (0x02 == buffer[7])
                                {
                                    // Mode 2 is the only 2A mode the sender asks for. These frames
                                    // carry no IduType.
                                    _IDU_2a_2 = Decoder.Decoder_IDU_2a_2(buffer);
                                    if (_IDU_2a_2 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _IDU_2a_2,
                                        DeviceType = DeviceTypeEnum.IDU
                                    });
                                    LoadIduViewData(_IDU_2a_2, idu_intPortNum);
                                }
                                #endregion
                                break;
                            case 0x2e://内机上报
                                #region
                                // 2E frames from units missing from the online list are ignored,
                                // as for 20.
                                OnLineIdu idu1 = iduOnlineList.Where(w => w.Address.Equals(idu_intPortNum)).FirstOrDefault();
                                if (idu1 == null)
                                {
                                    break;
                                }
                                // A null IduType, before any 2F reply, selects the ordinary
                                // decoder.
                                if (idu1.IduType == IduTypeEnum.全热交换器)
                                {
                                    _FullHeat_IDU_2e_1 = Decoder.Decoder_FullHeat_IDU_2e_1(buffer);
                                    if (_FullHeat_IDU_2e_1 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        IduType = IduTypeEnum.全热交换器,
                                        Data = _FullHeat_IDU_2e_1,
                                        DeviceType = DeviceTypeEnum.IDU
                                    });
                                    // The binding middleware address is stored on the shared
                                    // OnLineIdu object, so it survives until the next 76 refresh
                                    // rebuilds the list.
                                    idu1.Mid_addr = _FullHeat_IDU_2e_1.Binding_mid_addr.GetValueOrDefault();
                                    LoadIduViewData(_FullHeat_IDU_2e_1, idu_intPortNum);
                                    LoadIduInfo(_FullHeat_IDU_2e_1, idu_intPortNum, cmd.ToString("X2"), true);
                                }
                                else
                                {
                                    // Ordinary 2E frames are decoded with the ordinary entity
                                    // type.
                                    _Ordinary_IDU_2e_1 = Decoder.Decoder_Ordinary_IDU_2e_1(buffer);
                                    if (_Ordinary_IDU_2e_1 == null)
                                    {
                                        break;
                                    }
                                    // No IduType is set on the ordinary record. SaveData's 2E
                                    // branch sends anything not marked full heat to the ordinary
                                    // store.
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _Ordinary_IDU_2e_1,
                                        DeviceType = DeviceTypeEnum.IDU
                                    });
                                    // GetValueOrDefault stores 0 when the frame has no binding
                                    // address.
                                    idu1.Mid_addr = _Ordinary_IDU_2e_1.Binding_mid_addr.GetValueOrDefault();
                                    LoadIduViewData(_Ordinary_IDU_2e_1, idu_intPortNum);
                                    LoadIduInfo(_Ordinary_IDU_2e_1, idu_intPortNum, cmd.ToString("X2"), false);
                                }
                                #endregion
                                break;
                            case 0x2f://内机上报
                                #region
                                if (middlewareAddress == 32)
                                {
                                    // The middleware must already be in the 76-derived list. Its
                                    // reported M_mode then sets DeviceType, which tells the sender
                                    // whether to ask 20 1 or 20 0.
                                    OnLineMiddleware middleware = middlewareOnlineList.Where(w => w.Address.Equals(idu_intPortNum)).FirstOrDefault();
                                    if (middleware == null)
                                    {
                                        break;
                                    }
                                    // A failed decode leaves DeviceType as it was.
                                    _Middleware_2F_0 = Decoder.Decoder_Middleware_2F_0(buffer);
                                    if (_Middleware_2F_0 == null)
                                    {
                                        break;
                                    }
                                    // M_mode is cast straight to IduModeEnum. The sender compares
                                    // the result with 电磁阀MS, EXVMS and 冷媒截断装置.
                                    middleware.DeviceType = (IduModeEnum)_Middleware_2F_0.M_mode;
                                    // Middleware 2F records carry DeviceType Ms and no IduType, so
                                    // SaveData stores them only through m_2F_0_DAL.
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _Middleware_2F_0,
                                        DeviceType = DeviceTypeEnum.Ms
                                    });
                                    LoadMsViewData(_Middleware_2F_0, idu_intPortNum);
                                    // The 2F entity is offered to both middleware tables, and each
                                    // table keeps only the fields that pass its filter and have a
                                    // column.
                                    LoadChoppingDeviceViewData(_Middleware_2F_0, idu_intPortNum);
                                }
                                else
                                {
                                    OnLineIdu idu = iduOnlineList.Where(w => w.Address.Equals(idu_intPortNum)).FirstOrDefault();
                                    if (idu == null)
                                    {
                                        break;
                                    }
                                    // The low 5 bits of byte 11 give the unit generation. 13
                                    // selects the full heat exchanger decoder. The value is
                                    // written into IduType, and later 20 and 2E frames depend on
                                    // it.
                                    int iduGen = buffer[11] & 0x1F;
                                    // IduType is set before decoding, so it changes even when the
                                    // decode below fails. Example: byte 11 = 0x2D gives 0x2D &
                                    // 0x1F = 13, the full heat exchanger case.
                                    idu.IduType = (IduTypeEnum)iduGen;
                                    //全热
                                    if (iduGen == 13)
                                    {
                                        // Full heat exchanger 2F frames use their own decoder.
                                        _FullHeat_IDU_2f_0 = Decoder.Decoder_FullHeat_IDU_2f_0(buffer);
                                        if (_FullHeat_IDU_2f_0 == null)
                                        {
                                            break;
                                        }
                                        dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                        {
                                            Keys = cmd,
                                            Frames = frameNumber,
                                            IduType = IduTypeEnum.全热交换器,
                                            Data = _FullHeat_IDU_2f_0,
                                            DeviceType = DeviceTypeEnum.IDU
                                        });
                                        LoadIduViewData(_FullHeat_IDU_2f_0, idu_intPortNum);
                                        LoadIduInfo(_FullHeat_IDU_2f_0, idu_intPortNum, cmd.ToString("X2"), true);
                                    }
                                    else
                                    {
                                        _Ordinary_IDU_2f_0 = Decoder.Decoder_Ordinary_IDU_2f_0(buffer);
                                        if (_Ordinary_IDU_2f_0 == null)
                                        {
                                            break;
                                        }
                                        // IduType is now non-null and not full heat, so SaveData
                                        // stores this record as ordinary.
                                        dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                        {
                                            Keys = cmd,
                                            Frames = frameNumber,
                                            IduType = idu.IduType,
                                            Data = _Ordinary_IDU_2f_0,
                                            DeviceType = DeviceTypeEnum.IDU
                                        });
                                        LoadIduViewData(_Ordinary_IDU_2f_0, idu_intPortNum);
                                        LoadIduInfo(_Ordinary_IDU_2f_0, idu_intPortNum, cmd.ToString("X2"), false);
                                    }
                                }
                                #endregion
                                break;
                            case 0x70:
                                #region
                                if (buffer[7] == 0x00)
                                {
                                    // 70 mode 0 is the frame sent on every pass.
                                    _ODU_70_0 = Decoder.Decoder_70_0(buffer);
                                    if (_ODU_70_0 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _ODU_70_0,
                                        DeviceType = DeviceTypeEnum.ODU
                                    });
                                    // 70 mode 0 feeds both the system table, keyed by the system
                                    // nibble, and the outdoor summary.
                                    LoadSystemViewData(_ODU_70_0, systemAddress);
                                    // 70 reports the system, so the outdoor summary is keyed at
                                    // oduAddress+1, matching the 1-based address that LoadOduInfo
                                    // treats as the main unit.
                                    LoadOduInfo(_ODU_70_0, oduAddress + 1, cmd.ToString("X2"));
                                    // The online outdoor set is rebuilt from this frame's four
                                    // flags. The sender's 71, 75 and 7F loop follows it on its
                                    // next pass.
                                    oduOnLineIndex.Clear();
                                    if (_ODU_70_0.Is_odu_online_0) { oduOnLineIndex.Add(0); }
                                    if (_ODU_70_0.Is_odu_online_1) { oduOnLineIndex.Add(1); }
                                    if (_ODU_70_0.Is_odu_online_2) { oduOnLineIndex.Add(2); }
                                    if (_ODU_70_0.Is_odu_online_3) { oduOnLineIndex.Add(3); }
                                }
                                // The modes are tested one after another. A frame can match at
                                // most one of them because byte 7 holds a single value.
                                if (0x02 == buffer[7])
                                {
                                    _ODU_70_2 = Decoder.Decoder_70_2(buffer);
                                    if (_ODU_70_2 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _ODU_70_2,
                                        DeviceType = DeviceTypeEnum.ODU
                                    });
                                    // Mode-2 data reaches only the system view and the save queue.
                                    LoadSystemViewData(_ODU_70_2, systemAddress);
                                }
                                // 0xC8 is the 200 mode that the sender asks for when isSend[0] is
                                // raised.
                                if (0xC8 == buffer[7])
                                {
                                    _ODU_70_200 = Decoder.Decoder_70_200(buffer);
                                    if (_ODU_70_200 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _ODU_70_200,
                                        DeviceType = DeviceTypeEnum.ODU
                                    });
                                    LoadSystemViewData(_ODU_70_200, systemAddress);
                                }
                                #endregion
                                break;
                            case 0x71:
                                #region
                                _ODU_71 = Decoder.Decoder_71(buffer);
                                if (_ODU_71 == null)
                                {
                                    break;
                                }
                                // The fault record below writes byte 4 in lowercase hex, for
                                // example 0x1A gives "1a", while indoor faults write their address
                                // in decimal.
                                dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                {
                                    Keys = cmd,
                                    Frames = frameNumber,
                                    Data = _ODU_71,
                                    DeviceType = DeviceTypeEnum.ODU
                                });
                                //故障集合
                                if (!_ODU_71.Odu_fault.Equals("--"))
                                {
                                    //dal追加
                                    faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                    {
                                        Serialport = SystemInfo.Instance.PracticalPortName,
                                        FaultCode = _ODU_71.Odu_fault,
                                        FaultByte = $"bit8:{buffer[8].ToString("X2")};bit9:{buffer[9].ToString("X2")}",
                                        SystemAddress = systemAddress.ToString(),
                                        DeviceAddress = idu_intPortNum.ToString("x2"),
                                        DeviceType = DeviceTypeEnum.ODU,
                                        FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                                    });
                                }
                                // The outdoor view shifts this nibble down by one, while
                                // LoadOduInfo below keys the summary on it unshifted.
                                LoadOduViewData(_ODU_71, oduAddress);
                                LoadOduInfo(_ODU_71, oduAddress, cmd.ToString("X2"));
                                #endregion
                                break;
                            case 0x75:
                                #region
                                // 75 replies update only the outdoor view and the save queue.
                                _ODU_75 = Decoder.Decoder_75(buffer);
                                if (_ODU_75 == null)
                                {
                                    break;
                                }
                                dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                {
                                    Keys = cmd,
                                    Frames = frameNumber,
                                    Data = _ODU_75,
                                    DeviceType = DeviceTypeEnum.ODU
                                });
                                LoadOduViewData(_ODU_75, oduAddress);
                                #endregion
                                break;
                            case 0x76:
                                #region
                                _ODU_76 = Decoder.Decoder_76(buffer);
                                if (_ODU_76 == null)
                                {
                                    break;
                                }
                                // Both 76 modes are queued before the mode decides which list to
                                // refresh.
                                dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                {
                                    Keys = cmd,
                                    Frames = frameNumber,
                                    Data = _ODU_76,
                                    DeviceType = DeviceTypeEnum.ODU
                                });
                                // Mode 0 refreshes the indoor list and mode 1 the middleware list.
                                // Any other mode is only stored.
                                if (mode == 0x00)
                                {
                                    RefreshIdu(_ODU_76);
                                }
                                if (mode == 0x01)
                                {
                                    RefreshIdu(_ODU_76, DeviceTypeEnum.Ms);
                                }
                                #endregion
                                break;
                            case 0x7a:
                                #region
                                // 7A modes 0, 1, 2 and 0xC8 all go to the system table keyed by
                                // the system nibble.
                                if (buffer[7] == 0x00)
                                {
                                    _ODU_7a_0 = Decoder.Decoder_ODU_7a_0(buffer);
                                    if (_ODU_7a_0 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _ODU_7a_0,
                                        DeviceType = DeviceTypeEnum.ODU
                                    });
                                    LoadSystemViewData(_ODU_7a_0, systemAddress);
                                }
                                if (0xC8 == buffer[7])
                                {
                                    _ODU_7a_200 = Decoder.Decoder_ODU_7a_200(buffer);
                                    if (_ODU_7a_200 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _ODU_7a_200,
                                        DeviceType = DeviceTypeEnum.ODU
                                    });
                                    LoadSystemViewData(_ODU_7a_200, systemAddress);
                                }
                                // Mode 1 is only asked for once is_V9 is set.
                                if (0x01 == buffer[7])
                                {
                                    _ODU_7a_1 = Decoder.Decoder_ODU_7a_1(buffer);
                                    if (_ODU_7a_1 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _ODU_7a_1,
                                        DeviceType = DeviceTypeEnum.ODU
                                    });
                                    LoadSystemViewData(_ODU_7a_1, systemAddress);
                                }
                                // For 7A mode 2, only sub-page 0 in byte 8 is handled.
                                if (0x02 == buffer[7] && buffer[8] == 0x00)
                                {
                                    // Page 0 of mode 2 is decoded into ODU_7a_2_0.
                                    _ODU_7a_2_0 = Decoder.Decoder_ODU_7a_2_0(buffer);
                                    if (_ODU_7a_2_0 == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _ODU_7a_2_0,
                                        DeviceType = DeviceTypeEnum.ODU
                                    });
                                    LoadSystemViewData(_ODU_7a_2_0, systemAddress);
                                }
                                // 7A mode A6 is told apart by payload length: 0x12 is a per-indoor
                                // load frame whose unit address is byte 8, and 0x0A is the system
                                // frame.
                                if (0xA6 == buffer[7] && buffer[6] == 0x12)
                                {
                                    _ODU_7a_A6_IDU = Decoder.Decoder_ODU_7a_A6_Idu(buffer);
                                    if (_ODU_7a_A6_IDU == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _ODU_7a_A6_IDU,
                                        DeviceType = DeviceTypeEnum.IDU
                                    });
                                    // The per-indoor A6 frame is keyed by byte 8, not by byte 4.
                                    LoadIduViewData(_ODU_7a_A6_IDU, buffer[8]);
                                }
                                if (0xA6 == buffer[7] && buffer[6] == 0x0A)
                                {
                                    _ODU_7a_A6_SYS = Decoder.Decoder_ODU_7a_A6_Sys(buffer);
                                    if (_ODU_7a_A6_SYS == null)
                                    {
                                        break;
                                    }
                                    dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                    {
                                        Keys = cmd,
                                        Frames = frameNumber,
                                        Data = _ODU_7a_A6_SYS,
                                        DeviceType = DeviceTypeEnum.SYS
                                    });
                                    // The A6 system frame is queued with DeviceType SYS and goes
                                    // to the system view.
                                    LoadSystemViewData(_ODU_7a_A6_SYS, systemAddress);
                                }
                                #endregion
                                break;
                            case 0x7e:
                                #region
                                // 7E replies go to the system table, keyed by the outdoor nibble.
                                _ODU_7e_1 = Decoder.Decoder_ODU_7e_1(buffer);
                                if (_ODU_7e_1 == null)
                                {
                                    break;
                                }
                                dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                {
                                    Keys = cmd,
                                    Frames = frameNumber,
                                    Data = _ODU_7e_1,
                                    DeviceType = DeviceTypeEnum.ODU
                                });
                                // The 7E reply is written to the system table keyed by the outdoor
                                // nibble, not by systemAddress.
                                LoadSystemViewData(_ODU_7e_1, oduAddress);
                                #endregion
                                break;
                            case 0x7f:
                                #region
                                _ODU_7f_0 = Decoder.Decoder_ODU_7f_0(buffer);
                                if (_ODU_7f_0 == null)
                                {
                                    break;
                                }
                                dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                {
                                    Keys = cmd,
                                    Frames = frameNumber,
                                    Data = _ODU_7f_0,
                                    DeviceType = DeviceTypeEnum.ODU
                                });
                                //判断机型
                                if ((RecyclingTypeEnum)_ODU_7f_0.Odu_model_way == RecyclingTypeEnum.热回收)
                                {
                                    is_heat_recovery = true;
                                }
                                else
                                {
                                    is_heat_recovery = false;
                                }
                                // is_V9 is only ever set here, never cleared, so the extra 7A 1
                                // and 7A 2 queries continue after one V9 outdoor unit has been
                                // seen, until the instance is rebuilt.
                                if ((OduTypeEnum)_ODU_7f_0.Odu_machine_type == OduTypeEnum.V9多联机外机)
                                {
                                    is_V9 = true;
                                }
                                // 7F updates the outdoor view and the summary's type and
                                // horsepower.
                                LoadOduViewData(_ODU_7f_0, oduAddress);
                                LoadOduInfo(_ODU_7f_0, oduAddress, cmd.ToString("X2"));
                                #endregion
                                break;
                            case 0xC0:
                                #region
                                // For C0 frames, byte 2 is the parameter page, and replies are
                                // counted per page for commandSendReceived.
                                int page = buffer[2];
                                // Reply counts are kept per page, with the page number as text
                                // keys in intermediateVariableProtocolCommandEntities.
                                IntermediateVariableProtocolCommandEntity command = intermediateVariableProtocolCommandEntities.FirstOrDefault(f => f.Command.Equals(page.ToString()));
                                if (command == null)
                                {
                                    // The first reply for a page starts its count at 1.
                                    command = new IntermediateVariableProtocolCommandEntity { Command = page.ToString(), Receive = 1 };
                                    intermediateVariableProtocolCommandEntities.Add(command);
                                }
                                else
                                {
                                    command.Receive++;
                                }
                                // command is always non-null at this point.
                                if (command != null)
                                {
                                    // The key joins the page and "received". For example, page 5
                                    // gives "5received".
                                    commandSendReceived[page.ToString() + "received"] = command.Receive;
                                }
                                // Only the configured parameters of this page are passed to the
                                // decoder.
                                List<IntermediateVariableConfigEntity> intermediateVariableConfigEntities = DecoderIntermediateVariable.Decoder_IntermediateVariable(buffer,
                                    intermediateVariableHandler.GetParameterEntities.Where(w => w.ParametersPage.Equals(page)).ToList());

                                // A null decode has still been counted as received, and it still
                                // pulses the sender.
                                if (intermediateVariableConfigEntities == null)
                                {
                                    break;
                                }
                                //设置列表值
                                intermediateVariableHandler.SetIntermediateVariableDatas(intermediateVariableConfigEntities);
                                //数据保存队列
                                dataSaveQueueLists.Enqueue(new DataSaveQueueList()
                                {
                                    Keys = cmd,
                                    Frames = frameNumber,
                                    Data = intermediateVariableConfigEntities,
                                    DeviceType = DeviceTypeEnum.VAR
                                });
                                //故障集合
                                foreach (var configEntity in intermediateVariableConfigEntities.Where(
                                    w => (w.ParametersName.Equals("故障") || w.ParametersName.Equals("故障代码") || w.ParametersName.Equals("故障代码(当前)")) || w.ParametersName.Equals("当前故障")
                                    ))
                                {
                                    // A value of "0" means no fault. Each non-zero fault parameter
                                    // is queued on every frame.
                                    if (configEntity.Value != null && !configEntity.Value.Equals("0"))
                                    {
                                        //dal追加
                                        faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                        {
                                            ParametersPage = configEntity.ParametersPage,
                                            Serialport = SystemInfo.Instance.PracticalPortName,
                                            FaultName = configEntity.ParametersName,
                                            FaultCode = configEntity.Value,
                                            DeviceType = DeviceTypeEnum.VAR,
                                            FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                                        });
                                    }
                                }
                                // The length check runs only for pages that have a hint entry.
                                IntermediateVariableHint hint = intermediateVariableIndicationHint.FirstOrDefault(f => f.Page.Equals(page));
                                if (hint != null)
                                {
                                    // The received length minus 5 is compared with the page's
                                    // configured byte length. The notice is raised once per page,
                                    // because HintState latches.
                                    int realHint = buffer.Length - 5;
                                    // Example: a 25-byte frame gives 20. With a ByteLen of 20, no
                                    // notice is raised.
                                    int byteLen = hint.ByteLen;
                                    if (!hint.HintState && realHint != byteLen)
                                    {
                                        // Latched before the insert, so a failing insert is not
                                        // retried for this page.
                                        hint.HintState = true;
                                        backend.model.System.NotifyEntity notify = new backend.model.System.NotifyEntity
                                        {
                                            Content = $"参数页{page} 实际接收长度({realHint})与期望长度({byteLen})不匹配!",
                                            Source = "中间变量",
                                            DateTime = DateTime.Now
                                        };
                                        // The notice is stored through NotifyDAL.
                                        backend.dal.System.NotifyDAL.Instance.Insert(notify);
                                    }
                                }
                                #endregion
                                break;
                            default:
                                // Unknown commands skip the pulse as well, so the sender keeps
                                // waiting for a reply it recognises or for its timeout.
                                continue;
                        }
                        // Each handled frame, including one whose decode failed and broke out,
                        // wakes SendCommand's WaitLock so the next query goes out straight away
                        // instead of after PollTimeOut.
                        lock (lockSendCommand)
                        {
                            // Pulse wakes one thread waiting on lockSendCommand. It has an effect
                            // only if the sender is already waiting, because a pulse with no
                            // waiter is lost.
                            Monitor.Pulse(lockSendCommand);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors with this HResult are not logged. All others are logged with their
                    // stack trace, and the loop carries on.
                    if (ex.HResult != -2146233040)
                    {
                        log.Error(ex);
                        log.Error(ex.StackTrace.ToString());
                    }
                }
            }
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveData()
        {
            // Frame number of the last saved record. It starts at 0.
            int frames = 0;
            // new DateTime() is DateTime.MinValue. A first record with Frames 0 would keep this
            // value.
            DateTime currentTime = new DateTime();
            while (true)
            {
                // Polled every 1 ms, and one record is saved per iteration.
                Thread.Sleep(1);

                //判断任务是否已取消 如果Cancel被调用的话这个值将返回true
                if (saveDataTokenSource.IsCancellationRequested)
                {
                    // Returning ends the save task. Records still queued are left in the queue.
                    log.Info("Cancel save the data in v8 handler.");
                    return;
                }
                // While an export runs, records stay queued and are saved afterwards.
                if (isStopSaveData)
                {
                    log.Debug("Current is running export data in v8 handler.");
                    // continue skips dequeuing but keeps the 1 ms pause, so the loop polls until
                    // the export flag clears.
                    continue;
                }
                try
                {
                    if (dataSaveQueueLists?.Count > 0)
                    {
                        // If TryDequeue fails, this iteration does nothing.
                        if (dataSaveQueueLists.TryDequeue(out DataSaveQueueList dataSaveQueueList))
                        {
                            // The timestamp is refreshed only when the frame number changes, so
                            // all records of one poll round share a CreateDateTime. The first
                            // record after a start compares with 0.
                            if (frames != dataSaveQueueList.Frames)
                            {
                                currentTime = DateTime.Now;
                            }
                            // Keys is the raw command byte, so the cases use hex literals.
                            switch (dataSaveQueueList.Keys)
                            {
                                // Every record gets the round's shared timestamp and its frame
                                // number before it is saved.
                                case 0x2b:
                                    SYS_2b sys_2b = (SYS_2b)dataSaveQueueList.Data;
                                    sys_2b.CreateDateTime = currentTime;
                                    sys_2b.DataFrames = dataSaveQueueList.Frames;
                                    SYS_2B_DAL.Instance.Save(sys_2b);
                                    break;
                                case 0x20:
                                    // 20 records are told apart by IduType for indoor units and by
                                    // DeviceType for middleware. Middleware records carry a null
                                    // IduType and reach only the Ms or ChoppingDevice branch.
                                    if (dataSaveQueueList.IduType != null && dataSaveQueueList.IduType == IduTypeEnum.全热交换器)
                                    {
                                        FullHeat_IDU_20_0 fullHeat_IDU_20_0 = (FullHeat_IDU_20_0)dataSaveQueueList.Data;
                                        fullHeat_IDU_20_0.CreateDateTime = currentTime;
                                        fullHeat_IDU_20_0.DataFrames = dataSaveQueueList.Frames;
                                        fullHeat_IDU_20_0_DAL.Save(fullHeat_IDU_20_0, "FullHeat_IDU_20_0");
                                    }
                                    // .Equals on the nullable enum is true only for a non-null
                                    // value other than full heat.
                                    if (dataSaveQueueList.IduType != null && !dataSaveQueueList.IduType.Equals(IduTypeEnum.全热交换器))
                                    {
                                        Ordinary_IDU_20_0 ordinary_IDU_20_0 = (Ordinary_IDU_20_0)dataSaveQueueList.Data;
                                        ordinary_IDU_20_0.CreateDateTime = currentTime;
                                        ordinary_IDU_20_0.DataFrames = dataSaveQueueList.Frames;
                                        ordinary_IDU_20_0_DAL.Save(ordinary_IDU_20_0, "Ordinary_IDU_20_0");
                                    }
                                    // The Ms and ChoppingDevice tests are separate ifs. Indoor
                                    // records carry DeviceType IDU and match neither of them.
                                    if (dataSaveQueueList.DeviceType == DeviceTypeEnum.Ms)
                                    {
                                        Ms_20_1 ms_20_1 = (Ms_20_1)dataSaveQueueList.Data;
                                        ms_20_1.CreateDateTime = currentTime;
                                        ms_20_1.DataFrames = dataSaveQueueList.Frames;
                                        ms_20_1_DAL.Save(ms_20_1);
                                    }
                                    if (dataSaveQueueList.DeviceType == DeviceTypeEnum.ChoppingDevice)
                                    {
                                        ChoppingDevice_20_0 chopping_20_0 = (ChoppingDevice_20_0)dataSaveQueueList.Data;
                                        chopping_20_0.CreateDateTime = currentTime;
                                        chopping_20_0.DataFrames = dataSaveQueueList.Frames;
                                        cd_20_1_DAL.Save(chopping_20_0);
                                    }
                                    break;
                                case 0x2e:
                                    // A null IduType goes to the else branch, so ordinary 2E
                                    // records are saved without a type.
                                    if (dataSaveQueueList.IduType == IduTypeEnum.全热交换器)
                                    {
                                        FullHeat_IDU_2e_1 fullHeat_IDU_2e_1 = (FullHeat_IDU_2e_1)dataSaveQueueList.Data;
                                        fullHeat_IDU_2e_1.CreateDateTime = currentTime;
                                        fullHeat_IDU_2e_1.DataFrames = dataSaveQueueList.Frames;
                                        fullHeat_IDU_2e_1_DAL.Save(fullHeat_IDU_2e_1);
                                    }
                                    else
                                    {
                                        Ordinary_IDU_2e_1 ordinary_IDU_2e_1 = (Ordinary_IDU_2e_1)dataSaveQueueList.Data;
                                        ordinary_IDU_2e_1.CreateDateTime = currentTime;
                                        ordinary_IDU_2e_1.DataFrames = dataSaveQueueList.Frames;
                                        ordinary_IDU_2e_1_DAL.Save(ordinary_IDU_2e_1);
                                    }
                                    break;
                                case 0x2f:
                                    // 2F uses the same split as 20: indoor records by IduType,
                                    // middleware records by DeviceType.
                                    if (dataSaveQueueList.IduType != null && dataSaveQueueList.IduType == IduTypeEnum.全热交换器)
                                    {
                                        FullHeat_IDU_2f_0 fullHeat_IDU_2f_0 = (FullHeat_IDU_2f_0)dataSaveQueueList.Data;
                                        fullHeat_IDU_2f_0.CreateDateTime = currentTime;
                                        fullHeat_IDU_2f_0.DataFrames = dataSaveQueueList.Frames;
                                        fullHeat_IDU_2f_0_DAL.Save(fullHeat_IDU_2f_0);
                                    }
                                    if (dataSaveQueueList.IduType != null && !dataSaveQueueList.IduType.Equals(IduTypeEnum.全热交换器))
                                    {
                                        Ordinary_IDU_2f_0 ordinary_IDU_2f_0 = (Ordinary_IDU_2f_0)dataSaveQueueList.Data;
                                        ordinary_IDU_2f_0.CreateDateTime = currentTime;
                                        ordinary_IDU_2f_0.DataFrames = dataSaveQueueList.Frames;
                                        ordinary_IDU_2f_0_DAL.Save(ordinary_IDU_2f_0);
                                    }
                                    if (dataSaveQueueList.DeviceType == DeviceTypeEnum.Ms)
                                    {
                                        Middleware_2F_0 middleware_2F_0 = (Middleware_2F_0)dataSaveQueueList.Data;
                                        middleware_2F_0.CreateDateTime = currentTime;
                                        middleware_2F_0.DataFrames = dataSaveQueueList.Frames;
                                        m_2F_0_DAL.Save(middleware_2F_0);
                                    }
                                    break;
                                case 0x2a:
                                    IDU_2a_2 idu_2a_2 = (IDU_2a_2)dataSaveQueueList.Data;
                                    idu_2a_2.CreateDateTime = currentTime;
                                    idu_2a_2.DataFrames = dataSaveQueueList.Frames;
                                    idu_2a_2_DAL.Save(idu_2a_2);
                                    break;
                                case 0x70:
                                    // Anything other than ODU_70_0 is cast to ODU_70_200, so a 70
                                    // mode-2 record fails the cast and is logged, not saved.
                                    if (dataSaveQueueList.Data.GetType().Name.Equals("ODU_70_0"))
                                    {
                                        ODU_70_0 oDU_70 = (ODU_70_0)dataSaveQueueList.Data;
                                        oDU_70.CreateDateTime = currentTime;
                                        oDU_70.DataFrames = dataSaveQueueList.Frames;
                                        // 70 mode 0 and 71 records are saved with an explicit
                                        // table name.
                                        odu_70_0_DAL.Save(oDU_70, "ODU_70_0");
                                    }
                                    else
                                    {
                                        ODU_70_200 oDU_70_200 = (ODU_70_200)dataSaveQueueList.Data;
                                        oDU_70_200.CreateDateTime = currentTime;
                                        oDU_70_200.DataFrames = dataSaveQueueList.Frames;
                                        odu_70_200_DAL.Save(oDU_70_200, "ODU_70_200");
                                    }
                                    break;
                                case 0x71:
                                    ODU_71 odu_71 = (ODU_71)dataSaveQueueList.Data;
                                    odu_71.CreateDateTime = currentTime;
                                    odu_71.DataFrames = dataSaveQueueList.Frames;
                                    odu_71_DAL.Save(odu_71, "ODU_71");
                                    break;
                                case 0x75:
                                    ODU_75 oDU_75 = (ODU_75)dataSaveQueueList.Data;
                                    oDU_75.CreateDateTime = currentTime;
                                    oDU_75.DataFrames = dataSaveQueueList.Frames;
                                    odu_75_DAL.Save(oDU_75);
                                    break;
                                case 0x76:
                                    ODU_76 oDU_76 = (ODU_76)dataSaveQueueList.Data;
                                    oDU_76.CreateDateTime = currentTime;
                                    oDU_76.DataFrames = dataSaveQueueList.Frames;
                                    odu_76_DAL.Save(oDU_76);
                                    break;
                                case 0x7e:
                                    ODU_7e_1 odu_7e_1 = (ODU_7e_1)dataSaveQueueList.Data;
                                    odu_7e_1.CreateDateTime = currentTime;
                                    odu_7e_1.DataFrames = dataSaveQueueList.Frames;
                                    odu_7e_1_DAL.Save(odu_7e_1);
                                    break;
                                case 0x7f:
                                    ODU_7f_0 odu_7f_0 = (ODU_7f_0)dataSaveQueueList.Data;
                                    odu_7f_0.CreateDateTime = currentTime;
                                    odu_7f_0.DataFrames = dataSaveQueueList.Frames;
                                    odu_7f_0_DAL.Save(odu_7f_0);
                                    break;
                                case 0x7a:
                                    // 7A records are matched by entity type name. A record that
                                    // matches none of these names is passed over without being
                                    // saved.
                                    if (dataSaveQueueList.Data.GetType().Name.Equals("ODU_7a_0"))
                                    {
                                        ODU_7a_0 odu_7a_0 = (ODU_7a_0)dataSaveQueueList.Data;
                                        odu_7a_0.CreateDateTime = currentTime;
                                        odu_7a_0.DataFrames = dataSaveQueueList.Frames;
                                        odu_7a_0_DAL.Save(odu_7a_0);
                                    }
                                    if (dataSaveQueueList.Data.GetType().Name.Equals("ODU_7a_1"))
                                    {
                                        ODU_7a_1 odu_7a_1 = (ODU_7a_1)dataSaveQueueList.Data;
                                        odu_7a_1.CreateDateTime = currentTime;
                                        odu_7a_1.DataFrames = dataSaveQueueList.Frames;
                                        odu_7a_1_DAL.Save(odu_7a_1);
                                    }
                                    if (dataSaveQueueList.Data.GetType().Name.Equals("ODU_7a_2_0"))
                                    {
                                        ODU_7a_2_0 odu_7a_2_0 = (ODU_7a_2_0)dataSaveQueueList.Data;
                                        odu_7a_2_0.CreateDateTime = currentTime;
                                        odu_7a_2_0.DataFrames = dataSaveQueueList.Frames;
                                        odu_7a_2_0_DAL.Save(odu_7a_2_0);
                                    }
                                    if (dataSaveQueueList.Data.GetType().Name.Equals("ODU_7a_A6_IDU"))
                                    {
                                        ODU_7a_A6_IDU oDU_7a_A6_IDU = (ODU_7a_A6_IDU)dataSaveQueueList.Data;
                                        oDU_7a_A6_IDU.CreateDateTime = currentTime;
                                        oDU_7a_A6_IDU.DataFrames = dataSaveQueueList.Frames;
                                        odu_7a_A6_DAL.Save(oDU_7a_A6_IDU);
                                    }
                                    if (dataSaveQueueList.Data.GetType().Name.Equals("ODU_7a_A6_SYS"))
                                    {
                                        ODU_7a_A6_SYS oDU_7a_A6_SYS = (ODU_7a_A6_SYS)dataSaveQueueList.Data;
                                        oDU_7a_A6_SYS.CreateDateTime = currentTime;
                                        oDU_7a_A6_SYS.DataFrames = dataSaveQueueList.Frames;
                                        odu_7a_A6_SYS_DAL.Save(oDU_7a_A6_SYS);
                                    }
                                    if (dataSaveQueueList.Data.GetType().Name.Equals("ODU_7a_200"))
                                    {
                                        ODU_7a_200 odu_7a_200 = (ODU_7a_200)dataSaveQueueList.Data;
                                        odu_7a_200.CreateDateTime = currentTime;
                                        odu_7a_200.DataFrames = dataSaveQueueList.Frames;
                                        odu_7a_200_DAL.Save(odu_7a_200);
                                    }
                                    break;
                                case 0xC0:
                                    // C0 records hold the decoded parameter list, and they are
                                    // inserted with the round's frame number and time.
                                    List<IntermediateVariableConfigEntity> entities = (List<IntermediateVariableConfigEntity>)dataSaveQueueList.Data;
                                    intermediateVariableHandler.InsertData(dataSaveQueueList.Frames, currentTime, entities);
                                    break;
                                // The 0xEF records are queued outside this class.
                                case 0xEF:
                                    // Modbus point lists are inserted with the same frame and time
                                    // scheme.
                                    List<ModbusDevicePointInfo> modbusDevicePointInfos = (List<ModbusDevicePointInfo>)dataSaveQueueList.Data;
                                    backend.dal.modbus.ModbusPointDataDAL.Instance.InsertData(modbusDevicePointInfos, dataSaveQueueList.Frames, currentTime);
                                    break;
                                default:
                                    break;
                            }
                            // Updated only after a successful save. If a save throws, the next
                            // record is compared with the older frame number and may refresh the
                            // timestamp.
                            frames = dataSaveQueueList.Frames;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // One specific HResult is treated as fatal: the user is shown the system_1
                    // message and the application shuts down. Other errors are only logged and the
                    // loop continues.
                    if (ex.HResult == -2147477505)
                    {
                        // The dialog and shutdown run first, then the error is logged, and the
                        // loop continues until the process exits.
                        ShowDatabaseDamaged();
                    }
                    log.Error(ex);
                }
            }

            // Kept out of the loop's own body, so the save loop needs no WPF assembly until it is called.
            void ShowDatabaseDamaged()
            {
                // Dispatcher.Invoke runs the delegate on the UI thread and blocks the save task
                // until the delegate returns.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // TryFindResource returns null for a missing key, which leaves the message
                    // null.
                    MsgBox.ShowError(Application.Current.TryFindResource("system_1")?.ToString());
                    // Both the WinForms and the WPF exit calls are made.
                    System.Windows.Forms.Application.Exit();
                    Application.Current.Shutdown();
                }));
            }
        }
        /// <summary>
        /// 匹配外机
        /// </summary>
        /// <returns></returns>
        public override bool ConnectOdu(int systemAddress, int oduAddress)
        {
            try
            {
                // Counters are reset as in QuerySystemInfo.
                retryCount = 0;
                retrySend = 0;
                // Pending sends are dropped before the probe, as in QuerySystemInfo.
                SerialPortServiceImpl.Instance.SerialPortService.DisposeSendQueue();
                // The link counts as found on any reply at all. The address in the reply is not
                // checked.
                CommandRequest cmd = Encoder.BuildQueryCommand("71", 0, systemAddress, oduAddress, EncoderDeviceTypeEnum.外机);
                if (cmd != null)
                {
                    while (true)
                    {
                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(cmd.Buffer, false);
                        CommandResponse response = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                        // Same read and resend loop as QuerySystemInfo.
                        while (response == null)
                        {
                            if (retryCount >= queryRetryMax)
                            {
                                break;
                            }
                            Thread.Sleep(retryTimeout);
                            retryCount++;
                            response = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                        }

                        if (response != null)
                        {
                            return true;
                        }

                        if (retrySend >= sendRetryMax)
                        {
                            break;
                        }
                        retryCount = 0;
                        retrySend++;
                    }
                }
                // Reached when the encoder gave no command or when every send went unanswered.
                return false;
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as not connected.
                log.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// 匹配内机
        /// </summary>
        /// <returns></returns>
        public override bool ConnectIdu(int systemAddress, int iduAddress)
        {
            try
            {
                // Counters are reset, and pending sends are dropped, as in the other probes.
                retryCount = 0;
                retrySend = 0;
                SerialPortServiceImpl.Instance.SerialPortService.DisposeSendQueue();
                // As with ConnectOdu, any reply after the 20 query counts as success.
                CommandRequest cmd = Encoder.BuildQueryCommand("20", 0, systemAddress, iduAddress, EncoderDeviceTypeEnum.内机);
                if (cmd != null)
                {
                    while (true)
                    {
                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(cmd.Buffer, false);
                        CommandResponse response = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                        // Same read and resend loop. Example: with queryRetryMax 2 and
                        // sendRetryMax 1 there are at most 2 sends and 6 reads.
                        while (response == null)
                        {
                            if (retryCount >= queryRetryMax)
                            {
                                break;
                            }
                            Thread.Sleep(retryTimeout);
                            retryCount++;
                            response = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                        }

                        if (response != null)
                        {
                            return true;
                        }

                        if (retrySend >= sendRetryMax)
                        {
                            break;
                        }
                        retryCount = 0;
                        retrySend++;
                    }
                }
                // No reply after all attempts means the unit is not connected.
                return false;
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as not connected.
                log.Error(ex);
                return false;
            }
        }
    }
}
