/*
 * Upgrades device firmware over the shared serial service and reads back the versions the devices
 * report. StartUpgradeFirmware starts a loop that reads the task table every 3 s and queues the
 * local-mode tasks that are due. While the queue holds any task, the loop stops monitor polling
 * and calls UpgradeFirmware, which empties the queue. Each task passes through stage methods that
 * send one command, poll for a reply and retry; they write progress, remarks and status through
 * the DAL objects and send a terminate command when they fail or are cancelled. The stages share
 * the retry counters, tokenSource and the receive queue, so they run one after another.
 */
using log4net;
using model;
using backend.enums.FirmwareUpgrade;
using backend.service;
using dal;
using helper;
using service;
using util;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Windows;

namespace handler
{
    /// <summary>
    /// All upgrade state lives in instance fields. Instance creates one object on first access and
    /// returns that object afterwards. The public constructor still allows extra objects, and each
    /// of them has its own queue, retry counters and token sources.
    /// </summary>
    public class FirmwareUpgradeHandler
    {
        /// <summary>
        /// 当前的超时等待时间
        /// </summary>
        int load_request_timeout = 4000;
        /// <summary>
        /// Milliseconds UpgradeStart waits before it sends the start command (0x01) again. It is
        /// used both after a 0x06 reply and after a send whose reads all came up empty.
        /// </summary>
        int load_start_timeout = 10000;
        /// <summary>
        /// Milliseconds UpgradeLoadData waits before it sends the same data frame again, after a
        /// 0x06 reply or after every read for one send came up empty.
        /// </summary>
        int load_data_timeout = 200;
        /// <summary>
        /// Milliseconds the finish (0x03) and activate (0x04) stages wait before they send again
        /// when no reply arrived. Despite the name, both of those stages use it.
        /// </summary>
        int activate_timeout = 10000;
        /// <summary>
        /// Wait in milliseconds before UpgradeStatusQuery sends the status query (0x05) again.
        /// </summary>
        int query_upgrade_status_timeout = 200;
        /// <summary>
        /// Wait in milliseconds before TerminateUpgrade sends the terminate command (0x0D) again.
        /// </summary>
        int terminate_timout = 200;
        /// <summary>
        /// Gap in milliseconds between two reads of the reply queue, and the pause after a 0x05
        /// reply. The version query and the finish and activate stages also wait this long before
        /// they resend on 0x06.
        /// </summary>
        int receipt_timeout = 200;
        /// <summary>
        /// Number of extra sends allowed after the first one, counted in retrySend. With 5, one
        /// command is sent at most 6 times on the no-reply path.
        /// </summary>
        int query_retry = 5;//查询重试次数
        /// <summary>
        /// Number of empty reads allowed for one send, counted in retryCount, before the command is
        /// sent again. With 10 and receipt_timeout 200, one send waits about 2 s for a reply.
        /// </summary>
        int query_response_retry = 10;//回复重试次数
        /// <summary>
        /// How many times each stage runs its whole send-and-wait sequence for a task whose
        /// IsBroadcast is not 0.
        /// </summary>
        int boradcast_upgrade_times = 1;//广播升级次数
        /// <summary>
        /// How many times each stage runs its whole sequence for a task whose IsBroadcast is 0.
        /// With 1, the sequence runs once.
        /// </summary>
        int single_devcie_upgrade_time = 1;//单机升级次数

        /// <summary>
        /// Every command and reply goes through this one serial service, taken from its singleton
        /// when the handler is built. The code treats a null from GetCommandResponse as no reply
        /// yet.
        /// </summary>
        SerialPortService serialPortCommunicationService = SerialPortServiceImpl.Instance.SerialPortService;

        /// <summary>
        /// Reads tasks for the query loop and RunTask. It also records status, remark and upgrade
        /// time for each task.
        /// </summary>
        private readonly FirmwareUpgradeTask_DAL firmwareUpgradeTask_DAL = new FirmwareUpgradeTask_DAL();
        /// <summary>
        /// Taken from the shared Instance, unlike the other two DAL objects. It holds the detail
        /// rows together with the per-task progress and detail status.
        /// </summary>
        private readonly FirmwareUpgradeTaskDetail_DAL firmwareUpgradeTaskDetail_DAL = FirmwareUpgradeTaskDetail_DAL.Instance;
        /// <summary>
        /// Looked up by a task's PackagesUid to find the package file path and the header offset
        /// inside that file.
        /// </summary>
        private readonly FirmwarePackage_DAL firmwarePackage_DAL = new FirmwarePackage_DAL();

        /// <summary>
        /// 重传计数器
        /// </summary>
        private int retryCount = 0;

        /// <summary>
        /// 发送重试计数器
        /// </summary>
        private int retrySend = 0;

        /// <summary>
        /// Tasks waiting to run. The query loop fills it while it holds queueLock, RunTask adds to
        /// it directly, and UpgradeFirmware empties it. No duplicate check is made, so the same
        /// task can be queued more than once.
        /// </summary>
        private Queue<FirmwareUpgradeTaskEntity> UpgradeFirmwareQueue = new Queue<FirmwareUpgradeTaskEntity>();
        /// <summary>
        /// True while a batch runs. FirmwareVersions reads it to leave monitor polling stopped
        /// during a batch, and GetUpgradeStatus returns it.
        /// </summary>
        private bool upgradeStatus = false;
        private bool openStatus = false;
        /// <summary>
        /// The query loop holds this lock for a whole pass, including any upgrade batch the pass
        /// starts. Two loops on the same handler therefore never run batches at the same time.
        /// </summary>
        private object queueLock = new object();
        /// <summary>
        /// Set when a batch starts and cleared once the serial delay and monitor polling are
        /// restored. This lets that restore run once per batch.
        /// </summary>
        private bool queueStatus = false;

        /// <summary>
        /// Shared by every instance. All stage messages and caught exceptions are written here.
        /// </summary>
        static log4net.ILog log = log4net.LogManager.GetLogger("FirmwareUpgradeHandler");

        /// <summary>
        /// Generic remark stored when a stage runs out of sends with no reply. It is looked up in
        /// the WPF resources on every read and is null when the key is missing.
        /// </summary>
        private string remark { get { return Application.Current.TryFindResource("controllHome_msg_remark")?.ToString(); } }
        // The remark texts are looked up outside the stage methods, which then run without the WPF assembly.
        private string Remark(string key) { return Application.Current.TryFindResource(key)?.ToString(); }

        /// <summary>
        /// 声明一个升级通知的事件
        /// </summary>
        public Action UpgradeNotifications;

        /// <summary>
        /// Holds the query loop task started by StartUpgradeFirmware.
        /// </summary>
        private Task taskQueryFirmwareUpgradeTask;
        private Task taskQueryFirmwareUpgrade;
        private Task taskUpgradeFirmware;
        /// <summary>
        /// Cancellation source for the current batch, made new each time a batch starts. Every
        /// stage method reads it directly, so it must exist before a stage method is called.
        /// CancelTask cancels it.
        /// </summary>
        private CancellationTokenSource tokenSource;
        /// <summary>
        /// Cancellation source for the query loop. The loop checks it once at the start of each
        /// pass.
        /// </summary>
        private CancellationTokenSource taskQuerytokenSource;

        private static FirmwareUpgradeHandler instance;
        /// <summary>
        /// Returns the one shared handler and creates it on first use.
        /// </summary>
        public static FirmwareUpgradeHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FirmwareUpgradeHandler();
                }
                return instance;
            }
        }

        /// <summary>
        /// Does no work of its own. The field initializers fetch the serial service and the DAL
        /// instances.
        /// </summary>
        public FirmwareUpgradeHandler()
        {
        }

        #region Firmware Version

        /// <summary>
        /// 获取指定路径固件文件的相关信息
        /// </summary>
        public FirmwareInformation GetFirmwareInformation(string firmwareFilepath, int struct_body_address, int struct_body_size)
        {
            // Stays null when the file is missing or an IOException is raised before the object is
            // made. The header read below is 128 bytes: four 2-byte fields, two 4-byte fields, 20
            // and 80 raw bytes, a 4-byte address, 4 reserved bytes and two 2-byte fields. The
            // image starts right after it, so with struct_body_address 1024 the image begins at
            // byte 1152.
            FirmwareInformation firmware = null;
            if (File.Exists(firmwareFilepath))
            {
                try
                {
                    // Disposing the reader also closes the file stream it wraps.
                    using (BinaryReader binaryReader = new BinaryReader(File.OpenRead(firmwareFilepath)))
                    {
                        // The object exists before any field is read, so an IOException part way
                        // through returns a partly filled object instead of null. Other exceptions
                        // are not caught here and reach the per-task catch in UpgradeFirmware.
                        // Examples are an ArgumentException from BitConverter when the file ends
                        // inside the header, and an OverflowException when Firmware_size exceeds
                        // Int32.MaxValue.
                        firmware = new FirmwareInformation();
                        log.Info("From struct start address to read firmware information.");
                        // Skips the bytes in front of the header so that every following read
                        // lines up with the header layout. The bytes are read and thrown away
                        // because the reader is not positioned with Seek.
                        binaryReader.ReadBytes(struct_body_address);
                        // BitConverter uses the byte order of the machine it runs on, which is
                        // little-endian on x86 and x64. The header fields are therefore read as
                        // little-endian values.
                        firmware.Valid_mask = BitConverter.ToUInt16(binaryReader.ReadBytes(2), 0);
                        firmware.Unit_main_type = BitConverter.ToUInt16(binaryReader.ReadBytes(2), 0);
                        firmware.Unit_sub_type = BitConverter.ToUInt16(binaryReader.ReadBytes(2), 0);
                        firmware.Write_times = BitConverter.ToUInt16(binaryReader.ReadBytes(2), 0);
                        firmware.Firmware_size = BitConverter.ToUInt32(binaryReader.ReadBytes(4), 0);
                        firmware.Crc32 = BitConverter.ToUInt32(binaryReader.ReadBytes(4), 0);
                        // The project number and the firmware name are kept as raw byte arrays.
                        // Nothing here turns them into text.
                        firmware.Project_number = binaryReader.ReadBytes(20);
                        firmware.FirmwareName = binaryReader.ReadBytes(80);
                        firmware.Firmware_address = BitConverter.ToUInt32(binaryReader.ReadBytes(4), 0);
                        firmware.Reserved = binaryReader.ReadBytes(4);
                        firmware.Error_info = BitConverter.ToUInt16(binaryReader.ReadBytes(2), 0);
                        // Crc16 is stored but not checked here. Only Crc32 is compared later,
                        // against the value the device reports in the finish stage.
                        firmware.Crc16 = BitConverter.ToUInt16(binaryReader.ReadBytes(2), 0);

                        // The image length comes from the Firmware_size field, not from the file
                        // length. If the file ends early, ReadBytes returns fewer bytes, and every
                        // later frame count is based on the length of this array.
                        firmware.FirmwareContent = binaryReader.ReadBytes(Convert.ToInt32(firmware.Firmware_size));
                    }
                }
                catch (IOException ex)
                {
                    log.Error("Read the firmware information failed.", ex);
                }
            }
            else
            {
                // A missing file is only logged. The caller gets null and, in UpgradeFirmware,
                // fails the task with a remark.
                log.WarnFormat("The firmware information file not exits under this path {0}.", firmwareFilepath);
            }
            log.InfoFormat("The firmware information is {0}.", firmware);
            return firmware;
        }

        /// <summary>
        /// 版本号
        /// </summary>
        private void FirmwareVersions(byte address, FirmwareInformation firmware, ref List<FirmwareVersionsEntity> firmwareVersions)
        {
            // Appends at most one entry to firmwareVersions for the device at address, using the
            // version command 0x08. Monitor polling is stopped first so that its frames do not mix
            // with this exchange on the shared receive queue.
            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StopTxThread(false);
            try
            {
                // Drops stale frames so that the first response read belongs to this request.
                serialPortCommunicationService.DisposeReceiveQueue();
                // retryCount and retrySend are shared fields. Every command routine resets them
                // before it starts its own retry loop.
                retryCount = 0;
                retrySend = 0;
                // When called from GetDeviceVerisons, the firmware object holds only the main and
                // sub type, and the system address comes from SystemInfo rather than from a task.
                // When called from UpgradeFirmware, the firmware object is the package header that
                // was just sent.
                UpgradeCommandInformation upgradeCommandInformation = UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware, SystemInfo.Instance.SystemAddress,
                    address: address, instructionId: 0x08, frameNum: 0, frameSize: null);
                UpgradeCommandRequest upgradeCommandRequest = Encoder.BuildUpgradeCommand(ref upgradeCommandInformation);
                // Retry scheme: a reply is polled every receipt_timeout ms, up to
                // query_response_retry times. After that the command is sent again after
                // load_request_timeout ms, up to query_retry more times. With the defaults this is
                // up to 6 sends and about 10 polls of 200 ms for each send.
                SendAgain:
                while (true)
                {
                    // Every resend reuses this same encoded buffer, built once above.
                    serialPortCommunicationService.SendCommand(upgradeCommandRequest.UpgradeCommandBuffer, false);
                    while (true)
                    {
                        CommandResponse commandResponse = serialPortCommunicationService.GetCommandResponse();
                        if (commandResponse != null)
                        {
                            // A frame that does not decode as a 41-08 reply gives null. It then
                            // counts against retryCount like an empty read, in the else branch
                            // below.
                            Upgrade_41_08 request = Decoder.Decoder_Upgrade_41_08(commandResponse.Buffer);
                            if (request != null)
                            {
                                // Error codes other than 0x03 to 0x06 fall out of the switch, and
                                // the entry is then built from the decoded reply.
                                switch (request.ErrorCode)
                                {
                                    // 0x03 and 0x04 return with no entry added. The finally block
                                    // still runs and decides whether monitor polling starts again.
                                    case 0x03: log.Warn("query firmware versions :0x03"); return;
                                    case 0x04: log.Warn("query firmware versions :0x04"); return;
                                    // 0x05 means wait and read again without sending again. 0x06
                                    // sends the same command again.
                                    case 0x05: Thread.Sleep(receipt_timeout); continue;
                                    case 0x06: Thread.Sleep(receipt_timeout); goto SendAgain;
                                }
                            }
                            else
                            {
                                if (retryCount < query_response_retry)
                                {
                                    retryCount += 1;
                                    Thread.Sleep(receipt_timeout);
                                    continue;
                                }
                                else
                                {
                                    log.Warn("query firmware version reach retry receive max count");
                                    if (retrySend < query_retry)
                                    {
                                        retryCount = 0;
                                        retrySend++;
                                        Thread.Sleep(load_request_timeout);
                                        goto SendAgain;
                                    }
                                    else
                                    {
                                        log.Warn("query firmware version reach retry send max count");
                                    }
                                }
                            }
                            // A frame that could not be decoded falls through to here once the
                            // retries are used up. The entry is then built from a null result.
                            firmwareVersions.Add(new FirmwareVersionsEntity()
                            {
                                DeviceAddress = address < 65 ? address : Convert.ToInt32(address.ToString("X2")),
                                Model = request.Device_main_type,
                                Type = request.Device_sub_type,
                                Versions = request.Current_firmware_version
                            });
                            // Polling ends after one entry. In that entry an address below 65 is
                            // stored as it is. From 65 up, its two-digit hex text is parsed as
                            // decimal, so 0x81 is stored as 81 and 0x92 as 92. A hex digit from A
                            // to F, as in 0x8A, throws FormatException, and the outer catch logs
                            // it without adding an entry.
                            break;
                        }
                        else
                        {
                            // When no frame arrives at all, the loop gives up after
                            // query_response_retry + 1 empty polls. This path never sends the
                            // command again.
                            if (retryCount > query_response_retry)
                            {
                                // Giving up here adds no entry, so the caller sees no version for
                                // this address.
                                break;
                            }
                            retryCount += 1;
                            Thread.Sleep(receipt_timeout);
                        }
                    }
                    // The outer loop repeats only through goto SendAgain. Reaching this line ends
                    // the query.
                    break;
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the query for this device only. Entries already added to the
                // caller's list stay there.
                log.Error("query firmware versions failed", ex);
            }
            finally
            {
                // During an upgrade, polling stays stopped until the upgrade batch has ended.
                if (!upgradeStatus)
                {
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StartTxThread(false);
                }
            }
        }

        /// <summary>
        /// 获取指定设备类型的版本号
        /// <param name="deviceType">室内机/外机</param>
        /// </summary>
        public List<FirmwareVersionsEntity> GetDeviceVerisons(DeviceTypeEnum deviceType, int mainType, int subType)
        {
            // Clears stale frames once up front. FirmwareVersions clears the queue again before
            // each device.
            serialPortCommunicationService.DisposeReceiveQueue();
            List<FirmwareVersionsEntity> firmwareVersions = new List<FirmwareVersionsEntity>();
            try
            {
                FirmwareInformation firmware = new FirmwareInformation();
                // Convert.ToUInt16 throws OverflowException for a negative value or one above
                // 65535. The catch below then returns the empty list.
                firmware.Unit_main_type = Convert.ToUInt16(mainType);
                firmware.Unit_sub_type = Convert.ToUInt16(subType);

                // Device types other than ODU and IDU match no case and return the empty list.
                switch (deviceType)
                {
                    case DeviceTypeEnum.ODU:
                        List<int> oduList = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduOnLineLists();
                        foreach (int item in oduList)
                        {
                            // Outdoor unit addresses in this query are 0x81 plus the online index,
                            // so index 0 maps to 0x81.
                            byte address = (byte)(0x81 + item);
                            // Devices are queried one after another on the caller's thread. A
                            // silent device costs about 2.2 s, which is 11 empty reads of 200 ms.
                            // A device that keeps sending frames that do not decode can take about
                            // 32 s: six sends with 2 s of reads each, plus five 4 s gaps.
                            FirmwareVersions(address, firmware, ref firmwareVersions);
                        }
                        break;

                    case DeviceTypeEnum.IDU:
                        List<OnLineIdu> iduList =
                            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetIduOnLineLists_Practical();
                        foreach (var item in iduList)
                        {
                            // The cast keeps only the low byte of Address.
                            byte address = (byte)item.Address;
                            FirmwareVersions(address, firmware, ref firmwareVersions);
                        }
                        break;
                }

                return firmwareVersions;
            }
            catch (Exception)
            {
                // Any exception, including one thrown while reading the online lists, returns
                // whatever was collected so far.
                return firmwareVersions;
            }
        }


        #endregion Firmware Version

        #region Upgrade

        /// <summary>
        /// 固件升级
        /// </summary>
        public void StartUpgradeFirmware()
        {
            // Each call makes a new token source and a new loop task. Calling it twice leaves two
            // loops running, and StopUpgradeFirmware can then reach only the later token source.
            try
            {
                //启动查询升级队列任务
                taskQuerytokenSource = new CancellationTokenSource();
                // QueryFirmwareUpgradeTask contains no await, so the whole loop runs on the thread
                // the task gets. The token passed here stops the task from starting only if it is
                // already cancelled.
                taskQueryFirmwareUpgradeTask = new Task(QueryFirmwareUpgradeTask, taskQuerytokenSource.Token);
                taskQueryFirmwareUpgradeTask.Start();
            }
            catch (Exception ex)
            {
                // Passes any exception from creating or starting the task back to the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Cancelling taskQuerytokenSource makes the query loop return at the start of its next
        /// pass. A pass that is already running an upgrade finishes first.
        /// </summary>
        public void StopUpgradeFirmware()
        {
            // The stage methods never check this token. To stop a batch that is already running,
            // CancelTask must be called as well.
            taskQuerytokenSource?.Cancel();
            taskQueryFirmwareUpgrade?.Dispose();
            taskUpgradeFirmware?.Dispose();
        }

        /// <summary>
        /// 手动停止任务
        /// </summary>
        public void CancelTask()
        {
            // Cancels the token of the current batch. Each stage method sees it before its next
            // send, marks the task 取消升级 and sends terminate. The token stays cancelled until the
            // next batch makes a new one, so every task still queued in this batch also stops at
            // its first stage.
            tokenSource?.Cancel();
        }

        /// <summary>
        /// 获取是否正在升级中
        /// </summary>
        public bool GetUpgradeStatus()
        {
            // Turns true when a batch starts and false again when UpgradeFirmware ends.
            return upgradeStatus;
        }


        /// <summary>
        /// 启动任务
        /// </summary>
        public void RunTask(string uid)
        {
            try
            {
                // Looks the task up by Uid through a JSON filter and queues it whatever its status
                // or type. It runs on the next pass of the query loop, and only if that loop has
                // been started.
                FirmwareUpgradeTaskEntity firmwareUpgradeTaskEntity = firmwareUpgradeTask_DAL.QueryData(JsonUtil.ToJson(new { Uid = uid }));
                if (firmwareUpgradeTaskEntity != null)
                {
                    UpgradeFirmwareQueue.Enqueue(firmwareUpgradeTaskEntity);
                }
            }
            catch (Exception ex)
            {
                // A failed lookup is only logged, and nothing is queued.
                log.Error(ex);
            }
        }

        /// <summary>
        /// 查询任务是否存在
        /// </summary>
        private async void QueryFirmwareUpgradeTask()
        {
            // Runs until taskQuerytokenSource is cancelled. A pass that starts a batch blocks here
            // until UpgradeFirmware returns.
            while (true)
            {
                if (taskQuerytokenSource.IsCancellationRequested)
                    return;
                // The lock covers the whole pass, including the batch. Because of the fixed waits
                // in the stages, a batch usually lasts minutes.
                lock (queueLock)
                {
                    try
                    {
                        //1、从数据库中查询TaskType立即执行类型，Status等待,模式(本地模式)排除升级完成和失败,模式(远程升级)
                        List<FirmwareUpgradeTaskEntity> firmwareUpgradeTaskEntities = firmwareUpgradeTask_DAL.QueryDatas()
                            .Where(w => Convert.ToInt32(w.TaskType).Equals(0) && Convert.ToInt32(w.TaskStatus).Equals(0) && w.ModeType == FirmwareUpgradeModeTypeEnum.本地模式)
                            .ToList();

                        //2、将立即执行类型的数据直接加入排队队列
                        //3、其他类型的任务，则需决策该任务时间是否已过期，是则执行之，否则等候后续被执行
                        foreach (var item in firmwareUpgradeTaskEntities)
                        {
                            // Immediate tasks go in first, in query order, ahead of any periodic
                            // task found later in the same pass.
                            UpgradeFirmwareQueue.Enqueue(item);
                        }

                        //4、将延后执行的任务从数据库中查询出来
                        List<FirmwareUpgradeTaskEntity> delayedTaskEntities = firmwareUpgradeTask_DAL.QueryDatas()
                            .Where(w => (FirmwareUpgradeTaskTypeEnum)w.TaskType == FirmwareUpgradeTaskTypeEnum.周期 && w.Enabled.Equals(1) && w.ModeType == FirmwareUpgradeModeTypeEnum.本地模式)
                            .ToList();
                        // The table is read a second time for periodic tasks. Only enabled 周期
                        // tasks in 本地模式 are considered.
                        if (delayedTaskEntities.Count > 0)
                        {
                            //5、判断任务的执行日期，截取升级任务，执行时间到了<=，但是其他条件依旧有效
                            foreach (var item in delayedTaskEntities)
                            {
                                //6、根据周期标识，判断升级时间是一次性的还是循环的，然后根据这两个条件判断是否加入升级队列
                                if ((FirmwareUpgradePeriodEnum)item.Period == FirmwareUpgradePeriodEnum.一次 && (FirmwareUpgradeTaskStatusEnum)item.TaskStatus == FirmwareUpgradeTaskStatusEnum.未执行 &&
                                    DateTime.Now > Convert.ToDateTime(item.UpgradeDateTime))
                                {
                                    // A one-time task runs once its date and time have passed
                                    // while it is still 未执行. For example, with UpgradeDateTime at
                                    // 10:00 today and the time now 10:00:01, it is queued.
                                    UpgradeFirmwareQueue.Enqueue(item);
                                    // continue skips the period checks below, so this loop queues
                                    // a task at most once per pass.
                                    continue;
                                }
                                // 每天 compares only the time of day of UpgradeDateTime with the
                                // current time.
                                if ((FirmwareUpgradePeriodEnum)item.Period == FirmwareUpgradePeriodEnum.每天)
                                {
                                    DateTime? date = null;
                                    DateTime nowDate = DateTime.Now;
                                    TimeSpan nowTime = DateTime.Now.TimeOfDay;
                                    TimeSpan upgradeTime = Convert.ToDateTime(item.UpgradeDateTime).TimeOfDay;
                                    // TaskUpgradeTime holds the last run time. When it is empty,
                                    // the task counts as never run.
                                    if (!item.TaskUpgradeTime.IsEmpty())
                                    {
                                        // A TaskUpgradeTime that does not parse throws
                                        // FormatException. The catch below then ends the whole
                                        // pass.
                                        date = Convert.ToDateTime(item.TaskUpgradeTime);
                                    }

                                    // First day: the task was created today, before the upgrade
                                    // time, and that time has now passed. Example: created 08:00,
                                    // upgrade time 09:00, now 09:01, so the task is queued.
                                    if ((FirmwareUpgradeTaskStatusEnum)item.TaskStatus == FirmwareUpgradeTaskStatusEnum.未执行 && Convert.ToDateTime(item.CreateDateTime).Date == nowDate.Date &&
                                        Convert.ToDateTime(item.CreateDateTime).TimeOfDay <= Convert.ToDateTime(item.UpgradeDateTime).TimeOfDay &&
                                                        nowTime > Convert.ToDateTime(item.UpgradeDateTime).TimeOfDay)
                                    {
                                        UpgradeFirmwareQueue.Enqueue(item);
                                        continue;
                                    }
                                    // Later days: the task was created before today, has not run
                                    // yet today and the upgrade time has passed. Example: upgrade
                                    // time 02:00, last run yesterday at 02:03, now 02:01, so the
                                    // task is queued.
                                    if (nowDate.Date > Convert.ToDateTime(item.CreateDateTime).Date && (date == null || nowDate.Date > Convert.ToDateTime(item.TaskUpgradeTime).Date) &&
                                                        nowTime > Convert.ToDateTime(item.UpgradeDateTime).TimeOfDay)
                                    {
                                        UpgradeFirmwareQueue.Enqueue(item);
                                        continue;
                                    }
                                }
                                // 循环 is queued on every pass unless its status is 正在执行. The gap
                                // between runs comes from the Interval wait inside
                                // UpgradeFirmware.
                                if ((FirmwareUpgradePeriodEnum)item.Period == FirmwareUpgradePeriodEnum.循环)
                                {
                                    if (!((FirmwareUpgradeTaskStatusEnum)item.TaskStatus == FirmwareUpgradeTaskStatusEnum.正在执行))
                                    {
                                        // UpgradeFirmware writes 正在执行 when it dequeues a task, and
                                        // the stages later write 已完成, 失败 or 取消升级. A cyclic task
                                        // therefore becomes eligible again on the first pass after
                                        // its batch ends.
                                        UpgradeFirmwareQueue.Enqueue(item);
                                    }
                                }
                            }
                        }

                        // Before any frame is sent, monitor polling is stopped and the serial
                        // delay is set to 1. UpgradeFirmware blocks this loop until the queue is
                        // empty.
                        if (UpgradeFirmwareQueue.Count > 0)
                        {
                            queueStatus = true;
                            // From here GetUpgradeStatus reports true, and FirmwareVersions leaves
                            // polling stopped until the batch ends.
                            upgradeStatus = true;
                            //关闭主动控制轮询
                            MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StopTxThread(false);
                            // Subscribers run on this loop's thread, not on the UI thread.
                            UpgradeNotifications?.Invoke();
                            serialPortCommunicationService.SetDelay(1);
                            // A new source for each batch, so a cancel made during an earlier
                            // batch does not carry over to this one.
                            tokenSource = new CancellationTokenSource();
                            // Runs the batch synchronously inside the lock. It returns only when
                            // the queue is empty.
                            UpgradeFirmware();
                            // UpgradeFirmware's finally already clears this. Setting it here as
                            // well means the next idle pass sees false and restores polling.
                            upgradeStatus = false;
                        }
                        else
                        {
                            // Runs once after the queue empties. queueStatus makes sure the serial
                            // delay of 200 and monitor polling are restored only after an upgrade
                            // batch, not on every idle pass.
                            if (queueStatus && !upgradeStatus)
                            {
                                queueStatus = false;
                                serialPortCommunicationService.SetDelay(200);
                                // Waits 1 s before polling starts again.
                                Thread.Sleep(1000);
                                MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StartTxThread(false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception here ends the pass before UpgradeFirmware runs. Tasks
                        // enqueued earlier in this pass stay in the queue, and the next pass runs
                        // the same queries again before starting a batch.
                        upgradeStatus = false;
                        log.Error(ex);
                    }
                }
                // The pause between passes is taken after the lock is released.
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Takes tasks from the queue one by one and runs the stages: request (0x07), optional
        /// seamless request (0x14), start (0x01), data (0x02), finish (0x03) and activate (0x04).
        /// Each stage runs only if the stage before it succeeded. The finally block always restarts
        /// auto negotiation with "4800" and clears upgradeStatus.
        /// </summary>
        public void UpgradeFirmware()
        {
            try
            {
                try
                {
                    //中断自动协商通讯线程
                    AutoNegotiationCommunicationHandler.Instance.StartAutoNegotiationCommunication(null);
                    // A fixed 10 s pause after the auto-negotiation call. Every batch therefore
                    // lasts at least 10 s, even when all its tasks fail at once.
                    Thread.Sleep(10000);

                    //关闭主动控制轮询
                    MonitorDeviceServiceImpl.Instance.MonitorDeviceService.StopTxThread(false);
                    // The queue is read until it is empty, so tasks that RunTask adds during the
                    // batch run in the same batch.
                    while (UpgradeFirmwareQueue.Count != 0)
                    {
                        try
                        {
                            // Tasks run one at a time in queue order. Each one must finish or fail
                            // every stage before the next is taken.
                            FirmwareUpgradeTaskEntity queueEntity = UpgradeFirmwareQueue.Dequeue();
                            // Only the list for the task's main type is filled, and only for
                            // broadcast tasks. The other lists stay null and skip the version
                            // check at the end.
                            List<FirmwareUpgradeTaskDetailEntity> oduTaskDetaiList = null;
                            List<FirmwareUpgradeTaskDetailEntity> iduTaskDetaiList = null;
                            List<FirmwareUpgradeTaskDetailEntity> mcTaskDetaiList = null;
                            // A null entry is skipped without any status change.
                            if (queueEntity != null)
                            {
                                //记录升级时间
                                firmwareUpgradeTask_DAL.SetUpgradeTime(queueEntity.Uid);
                                //更新主任务状态
                                UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.正在执行, FirmwareUpgradeStatusEnum.升级进行中);

                                #region 周期性升级，升级前需要等待指定时间

                                //周期性升级，升级前需要等待指定时间
                                if ((FirmwareUpgradePeriodEnum)queueEntity.Period == FirmwareUpgradePeriodEnum.循环)
                                {
                                    try
                                    {
                                        // Interval is in seconds, so 600 means a 10-minute wait
                                        // before each cyclic run. An exception with HResult
                                        // -2146233088 is recorded as 取消升级, and the task still goes
                                        // on to the upgrade stages.
                                        Thread.Sleep(queueEntity.Interval * 1000);
                                    }
                                    catch (Exception ex)
                                    {
                                        if (ex.HResult == -2146233088)
                                        {
                                            UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.取消升级, FirmwareUpgradeStatusEnum.空闲);
                                        }
                                    }
                                }
                                #endregion

                                #region 生成升级子任务
                                // Detail rows, one for each online unit, are created only for
                                // broadcast tasks. A task that targets one device gets no rows
                                // here and no version check at the end.
                                if (queueEntity.IsBroadcast == 1)
                                {
                                    // Main types other than the three cases below create no detail
                                    // rows, so such a task ends without a per-device result.
                                    switch ((UpgradeDeviceMainTypeEnum)queueEntity.MainType)
                                    {
                                        case UpgradeDeviceMainTypeEnum.大多联外机:
                                            List<int> oduADList =
                                                MonitorDeviceServiceImpl.Instance.MonitorDeviceService
                                                    .GetOduOnLineLists();
                                            // Rows are written before any command is sent, so a
                                            // task that fails in an early stage still leaves its
                                            // rows in the table.
                                            oduTaskDetaiList = new List<FirmwareUpgradeTaskDetailEntity>();
                                            foreach (var item in oduADList)
                                            {
                                                // Row ids are the first 10 hex digits of a new GUID
                                                // in upper case, for example 3F2A9C01B7.
                                                FirmwareUpgradeTaskDetailEntity firmwareUpgradeTaskDetail = new
                                                    FirmwareUpgradeTaskDetailEntity()
                                                    {
                                                        Uid = Guid.NewGuid().ToString().Replace("-", "")
                                                            .Substring(0, 10).ToUpper(),
                                                        BUid = queueEntity.Uid,
                                                        SystemAddress = queueEntity.SystemAddress,
                                                        DeviceAddress = 0x81 + item,
                                                        Versions = queueEntity.Versions,
                                                        UpgradeDateTime = queueEntity.UpgradeDateTime,
                                                        Progress = 0,
                                                        UpgradeStatus = (int)FirmwareUpgradeStatusEnum.升级进行中,
                                                        MainType = queueEntity.MainType,
                                                        SubType = queueEntity.SubType
                                                    };
                                                firmwareUpgradeTaskDetail_DAL.Add(firmwareUpgradeTaskDetail);
                                                oduTaskDetaiList.Add(firmwareUpgradeTaskDetail);
                                            }

                                            break;
                                        case UpgradeDeviceMainTypeEnum.V8内机:
                                            List<OnLineIdu> iduADList = MonitorDeviceServiceImpl.Instance
                                                .MonitorDeviceService.GetIduOnLineLists_Practical();
                                            iduTaskDetaiList = new List<FirmwareUpgradeTaskDetailEntity>();
                                            foreach (var item in iduADList)
                                            {
                                                FirmwareUpgradeTaskDetailEntity firmwareUpgradeTaskDetail = new FirmwareUpgradeTaskDetailEntity()
                                                {
                                                    Uid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 10).ToUpper(),
                                                    BUid = queueEntity.Uid,
                                                    SystemAddress = queueEntity.SystemAddress,
                                                    DeviceAddress = item.Address,
                                                    Versions = queueEntity.Versions,
                                                    UpgradeDateTime = queueEntity.UpgradeDateTime,
                                                    Progress = 0,
                                                    UpgradeStatus = (int)FirmwareUpgradeStatusEnum.升级进行中,
                                                    MainType = queueEntity.MainType,
                                                    SubType = queueEntity.SubType
                                                };
                                                firmwareUpgradeTaskDetail_DAL.Add(firmwareUpgradeTaskDetail);
                                                iduTaskDetaiList.Add(firmwareUpgradeTaskDetail);
                                            }

                                            break;
                                        // MS addresses from the online list are stored as they
                                        // are.
                                        case UpgradeDeviceMainTypeEnum.MS:
                                            {
                                                List<int> mcADList =
                                                                                MonitorDeviceServiceImpl.Instance.MonitorDeviceService
                                                                                    .GetMsOnLineLists_Practical();
                                                mcTaskDetaiList = new List<FirmwareUpgradeTaskDetailEntity>();
                                                foreach (var item in mcADList)
                                                {
                                                    FirmwareUpgradeTaskDetailEntity firmwareUpgradeTaskDetail = new
                                                        FirmwareUpgradeTaskDetailEntity()
                                                        {
                                                            Uid = Guid.NewGuid().ToString().Replace("-", "")
                                                                .Substring(0, 10).ToUpper(),
                                                            BUid = queueEntity.Uid,
                                                            SystemAddress = queueEntity.SystemAddress,
                                                            DeviceAddress = item,
                                                            Versions = queueEntity.Versions,
                                                            UpgradeDateTime = queueEntity.UpgradeDateTime,
                                                            Progress = 0,
                                                            UpgradeStatus = (int)FirmwareUpgradeStatusEnum.升级进行中,
                                                            MainType = queueEntity.MainType,
                                                            SubType = queueEntity.SubType
                                                        };
                                                    firmwareUpgradeTaskDetail_DAL.Add(firmwareUpgradeTaskDetail);
                                                    mcTaskDetaiList.Add(firmwareUpgradeTaskDetail);
                                                }
                                                break;
                                            }
                                    }
                                }
                                #endregion

                                #region 获取固件信息
                                //1、从固件包表中查询得到固件包信息，path、Address、Size
                                var obj = new { Uid = queueEntity.PackagesUid };
                                // If no package row matches PackagesUid, reading Path below throws
                                // NullReferenceException. The per-task catch logs it, and the task
                                // keeps the 正在执行 status written above.
                                FirmwarePackageEntity firmwarePackageEntity = firmwarePackage_DAL.QueryData(JsonUtil.ToJson(obj));
                                //2、从固件提取CRC16,CRC32以及校验位
                                string path = AppDomain.CurrentDomain.BaseDirectory + firmwarePackageEntity.Path;
                                // Address is the offset of the header inside the package file. A
                                // package that cannot be read fails its task, and the queue goes on.
                                FirmwareInformation firmware = GetFirmwareInformation(path, firmwarePackageEntity.Address.ToInt(), firmwarePackageEntity.Size.ToInt());
                                // firmware is null only for a missing file or an early
                                // IOException. A partly read header still goes on to the stages.
                                if (firmware == null)
                                {
                                    log.ErrorFormat("The upgrade package could not be resolved {0}", path);
                                    UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.失败, FirmwareUpgradeStatusEnum.升级失败);
                                    UpgradeTaskRemark(queueEntity.Uid, "The upgrade package could not be resolved");
                                    // continue moves on to the next queued task.
                                    continue;
                                }
                                #endregion

                                #region 升级相关流程
                                // Each flag stays false unless its stage ran and succeeded. A
                                // failing stage has already written the failure status and sent
                                // terminate in its own finally block, so the remaining stages are
                                // just skipped.
                                bool request_result = false;
                                bool request_type_result = false;
                                bool start_result = false;
                                bool load_result = false;
                                bool loadDataFinish_result = false;
                                bool loadActivate_result = false;

                                //1、发送连接请求命令------失败超时重试
                                request_result = UpgradeRequestCommand(queueEntity, firmware, queueEntity.IsBroadcast);

                                var upgradeProtocol = queueEntity.UpgradeProtocol;
                                // UpgradeProgress is only logged here. UpgradeTypeRequest is the
                                // method that sends its bytes in the 0x14 command.
                                var upgradeProgress = queueEntity.UpgradeProgress;
                                log.InfoFormat("The upgradeProtocol {0} and upgradeProgress {1}", upgradeProtocol, upgradeProgress);
                                // The seamless request (0x14) is sent only on protocol 1, and
                                // there the start stage runs only if it succeeded.
                                if (request_result && upgradeProtocol == 1)//如果连接请求成功，且协议支持新协议，则发送无感请求连接命令
                                {
                                    log.Info("when upgrade protocol is new, need send seamless upgrade request.");
                                    request_type_result = UpgradeTypeRequest(queueEntity, firmware, queueEntity.IsBroadcast);
                                }
                                // Default data frame length. The start response can replace it
                                // with the length the device reports.
                                int _load_firmware_frame_length = 224;//载入帧长度
                                if (request_result && (upgradeProtocol != 1 || request_type_result))
                                {
                                    //2、发送加载启动命令-----失败超时重试
                                    start_result = UpgradeStart(queueEntity, firmware, queueEntity.IsBroadcast, ref _load_firmware_frame_length);
                                }
                                // The frame length decides the number of data frames. With the
                                // default 224 and a 50,000-byte image, the data stage sends 224
                                // frames: 223 frames of 224 bytes and a last one of 48 bytes.
                                if (start_result)
                                {
                                    //3、发送加载数据命令-----失败超时重试
                                    load_result = UpgradeLoadData(queueEntity, firmware, _load_firmware_frame_length, queueEntity.IsBroadcast);
                                    //4、发送加载数据完成命-----失败超时重试
                                }
                                if (load_result)
                                {
                                    loadDataFinish_result = UpgradeLoadDataFinish(queueEntity, firmware, queueEntity.IsBroadcast);
                                }
                                if (loadDataFinish_result)
                                {
                                    //5、发送加载激活命令-----失败超时重试
                                    loadActivate_result = UpgradeLoadActivate(queueEntity, firmware, queueEntity.IsBroadcast);
                                }
                                //6、升级完成后，升级状态查询-----结果显示状态值
                                if (loadActivate_result)
                                {
                                    // After a successful activate, the task is marked 已完成 before
                                    // the versions are checked. The per-device result is then
                                    // written to each detail row.
                                    UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.已完成, FirmwareUpgradeStatusEnum.升级进行中);

                                    // Like every UpgradeProject call, this progress text is keyed
                                    // by the task uid.
                                    UpgradeProject(queueEntity.Uid, "查询固件版本，以判断升级是否成功.");
                                    // Waits 120 s so that the units can restart on the new image
                                    // before they are queried.
                                    Thread.Sleep(120000);//等待2

                                    log.Info("When the load activate is finished, then query the firmware version to comfirm the upgrade status.");
                                    // A unicast task ends here as 已完成 with no version check,
                                    // because its lists are null.
                                    if (oduTaskDetaiList != null && oduTaskDetaiList.Count > 0)
                                    {
                                        foreach (FirmwareUpgradeTaskDetailEntity item in oduTaskDetaiList)
                                        {
                                            List<FirmwareVersionsEntity> firmwareVersionses = new List<FirmwareVersionsEntity>();
                                            // upgradeStatus is still true, so FirmwareVersions
                                            // leaves monitor polling stopped. The query is built
                                            // from the package header's main and sub type, and the
                                            // cast keeps only the low byte of the stored address.
                                            FirmwareVersions((byte)item.DeviceAddress, firmware, ref firmwareVersionses);
                                            // An empty list means no usable reply or an error
                                            // code, and the detail row keeps its current status.
                                            if (firmwareVersionses.Count > 0)
                                            {
                                                log.InfoFormat("The old version is {0}", item.Versions);
                                                var cVersions = firmwareVersionses[0].Versions.ToString();
                                                // A device counts as upgraded when the version it
                                                // reports contains the expected Versions string. If
                                                // it gives no answer, its row is left unchanged.
                                                if (cVersions.Contains(item.Versions) || cVersions.Equals(item.Versions))
                                                {
                                                    log.InfoFormat("The new version is {0}", cVersions);
                                                    // The check is a substring match. An expected
                                                    // version of V1.2 matches a reported V1.2.3, and it
                                                    // also matches V1.20. A null expected Versions
                                                    // throws ArgumentNullException, which the per-task
                                                    // catch logs.
                                                    UpgradeTaskDetailStatus(item.Uid, FirmwareUpgradeStatusEnum.升级成功);
                                                }
                                                else
                                                    UpgradeTaskDetailStatus(item.Uid, FirmwareUpgradeStatusEnum.升级失败);
                                            }
                                        }
                                    }
                                    // Only outdoor and V8 indoor rows get this check. MS rows
                                    // created above are not queried here.
                                    if (iduTaskDetaiList != null && iduTaskDetaiList.Count > 0)
                                    {
                                        foreach (FirmwareUpgradeTaskDetailEntity item in iduTaskDetaiList)
                                        {
                                            List<FirmwareVersionsEntity> firmwareVersionses = new List<FirmwareVersionsEntity>();
                                            FirmwareVersions((byte)item.DeviceAddress, firmware, ref firmwareVersionses);
                                            if (firmwareVersionses.Count > 0)
                                            {
                                                log.InfoFormat("The old version is {0}", item.Versions);
                                                var cVersions = firmwareVersionses[0].Versions.ToString();
                                                if (cVersions.Contains(item.Versions) || cVersions.Equals(item.Versions))
                                                {
                                                    log.InfoFormat("The new version is {0}", cVersions);
                                                    UpgradeTaskDetailStatus(item.Uid, FirmwareUpgradeStatusEnum.升级成功);
                                                }
                                                else
                                                    UpgradeTaskDetailStatus(item.Uid, FirmwareUpgradeStatusEnum.升级失败);
                                            }
                                        }
                                    }
                                }
                                #endregion 升级相关流程
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception ends only the current task. Its status stays as last
                            // written, and the loop takes the next task.
                            log.Error("Upgrade failed.", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Reached when the setup before the loop throws, for example in the
                    // auto-negotiation call. Any tasks still queued then wait for the next pass.
                    log.Error("Upgrade failed", ex);
                }
            }
            finally
            {
                //恢复升级状态
                upgradeStatus = false;
                //启动心跳线程
                AutoNegotiationCommunicationHandler.Instance.StartAutoNegotiationCommunication("4800");
            }
        }

        /// <summary>
        /// 更新任务状态
        /// </summary>
        /// <param name="keys">任务id</param>
        /// <param name="taskStatus">任务状态</param>
        public void UpgradeTaskStatus(string keys, FirmwareUpgradeTaskStatusEnum taskStatus, FirmwareUpgradeStatusEnum upStatus)
        {
            // Writes the task status, then the detail status keyed by the same task uid.
            // UpgradeTaskDetailStatus instead keys by a detail row's own Uid.
            firmwareUpgradeTask_DAL.UpdateStatus(keys, Convert.ToInt32(taskStatus));
            firmwareUpgradeTaskDetail_DAL.UpdateStatus(keys, Convert.ToInt32(upStatus));
        }

        public void UpgradeTaskDetailStatus(string keys, FirmwareUpgradeStatusEnum upStatus)
        {
            // Used after the version check to set the result for a single device row.
            firmwareUpgradeTaskDetail_DAL.UpdateStatusById(keys, Convert.ToInt32(upStatus));
        }

        /// <summary>
        /// 更新任务信息
        /// </summary>
        public void UpgradeTaskRemark(string keys, string msg)
        {
            // Every stage's finally block calls this, so the remark always holds what the last
            // stage that ran wrote. That is an empty string when that stage succeeded.
            firmwareUpgradeTask_DAL.UpdateRemark(keys, msg);
        }

        /// <summary>
        /// 更新任务进度
        /// </summary>
        public void UpgradeProject(string keys, string msg)
        {
            // Writes a text message. UpgradeLoadData writes the numeric percentage through another
            // UpdateProgress overload, keyed by the same task uid.
            firmwareUpgradeTaskDetail_DAL.UpdateProgress(keys, msg);
        }

        /// <summary>
        /// 升级任务处理失败
        /// </summary>
        private void TaskFaill(string msg, FirmwareUpgradeTaskEntity queueEntity, FirmwareInformation firmware, int isBroadcast)
        {
            //更新任务状态
            UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.失败, FirmwareUpgradeStatusEnum.升级失败);
            log.Warn(msg);
            // The failure status is written before terminate is sent, and terminate's result is
            // not used. A failed terminate still leaves the task 失败.
            TerminateUpgrade(queueEntity, firmware, isBroadcast);
        }

        /// <summary>
        /// 升级请求
        /// </summary>
        public bool UpgradeRequestCommand(FirmwareUpgradeTaskEntity queueEntity, FirmwareInformation firmware, int isBroadcast)
        {
            // Returns true when the device accepts the request (0x07). A broadcast task on an old
            // protocol reads no reply and gets true after a fixed 6 s wait. A false result has
            // already been recorded as 失败 or 取消升级 in the finally block, and terminate has been
            // sent.
            bool success = false;
            // Written as the task remark in the finally block even when empty, which clears any
            // earlier remark.
            string remarkInfo = string.Empty;
            try
            {
                log.Info("Start upgrade request.");
                UpgradeProject(queueEntity.Uid, "发送加载请求中;命令:0x07");

                var upgradeProtocol = queueEntity.UpgradeProtocol;
                // With both counts set to 1, each stage sends its command sequence once, whether
                // it is unicast or broadcast.
                int retryTimes = isBroadcast == 0 ? single_devcie_upgrade_time : boradcast_upgrade_times;
                // With a count above 1, each pass overwrites success, so only the last pass
                // decides the result.
                for (int i = 0; i < retryTimes; i++)
                {
                    retryCount = 0;
                    retrySend = 0;
                    //从缓存队列清空数据
                    serialPortCommunicationService.DisposeReceiveQueue();
                    UpgradeCommandInformation upgradeCommandInformation =
                        UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware,
                            systemAddress: queueEntity.SystemAddress, address: queueEntity.DeviceAddress,
                            instructionId: 0x07,
                            frameNum: 0, frameSize: null);
                    // Encoded once per pass. Every resend sends these same bytes.
                    UpgradeCommandRequest upgradeCommandRequest = Encoder.BuildUpgradeCommand(ref upgradeCommandInformation);
                    // goto SendAgain enters the loop again from the top, so the cancellation check
                    // runs before every resend.
                    SendAgain:
                    while (true)
                    {
                        //检查是否外部手动取消执行枪船
                        if (tokenSource.IsCancellationRequested)
                        {
                            success = false;
                            // Returning here still runs the finally block. It sees the cancelled
                            // token, marks the task 取消升级 and sends terminate.
                            return false;
                        }

                        serialPortCommunicationService.SendCommand(upgradeCommandRequest.UpgradeCommandBuffer, false);
                        while (true)
                        {
                            // Unicast tasks always wait for a reply, but broadcast tasks wait only
                            // on protocol 1. For example, a broadcast task with protocol 0 reads
                            // nothing and counts as accepted after 6 s.
                            if (isBroadcast == 0 || upgradeProtocol == 1)//且协议是新协议才接收响应帧
                            {
                                CommandResponse commandResponse = serialPortCommunicationService.GetCommandResponse();
                                if (commandResponse != null)
                                {
                                    Upgrade_41_07 request = Decoder.Decoder_Upgrade_41_07(commandResponse.Buffer);
                                    if (request != null)
                                    {
                                        switch (request.ErrorCode)
                                        {
                                            // 0x03 and 0x04 end the stage with a failure and a
                                            // remark. 0x05 waits and reads again. 0x06 waits
                                            // load_request_timeout and sends again.
                                            case 0x03:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x03";
                                                goto ReplyHandled;
                                            case 0x04:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x04";
                                                goto ReplyHandled;
                                            case 0x05:
                                                success = false;
                                                Thread.Sleep(receipt_timeout);
                                                // continue reads again without touching retryCount
                                                // or retrySend, so there is no cap on how many 0x05
                                                // replies are followed.
                                                continue;
                                            case 0x06:
                                                success = false;
                                                Thread.Sleep(load_request_timeout);
                                                // A 0x06 reply also resends without counting against
                                                // retrySend.
                                                goto SendAgain;
                                        }
                                        // Is_upgrade 1, or any value not listed, means the device
                                        // accepts. Values 0, 2, 3 and 4 reject the request and
                                        // store a localized reason as the remark.
                                        switch (request.Is_upgrade.Value)
                                        {
                                            case 0:
                                                success = false;
                                                // Each rejection stores a localized reason looked up
                                                // from the application resources, with its own key
                                                // for each value.
                                                remarkInfo = Remark("controllHome_msg_remark1");
                                                break;
                                            case 1:
                                                success = true;
                                                // A short 30 ms pause after acceptance before the
                                                // stage returns.
                                                Thread.Sleep(30);
                                                break;
                                            case 2:
                                                success = false;
                                                remarkInfo = Remark("controllHome_msg_remark2");
                                                break;
                                            case 3:
                                                success = false;
                                                remarkInfo = Remark("controllHome_msg_remark3");
                                                break;
                                            case 4:
                                                success = false;
                                                remarkInfo = Remark("controllHome_msg_remark4");
                                                break;
                                            default:
                                                success = true;
                                                Thread.Sleep(30);
                                                break;
                                        }
                                        ReplyHandled:;
                                    }
                                }
                                else
                                {
                                    if (retryCount < query_response_retry)
                                    {
                                        retryCount += 1;
                                        Thread.Sleep(receipt_timeout);
                                        continue;
                                    }
                                    else
                                    {
                                        log.Warn("upgrade load request reach retry receive max count");
                                        if (retrySend < query_retry)
                                        {
                                            retryCount = 0;
                                            retrySend++;
                                            Thread.Sleep(load_request_timeout);
                                            goto SendAgain;
                                        }
                                        else
                                        {
                                            // When all sends have run out with no reply, the
                                            // generic localized remark is stored.
                                            remarkInfo = remark;
                                            log.Warn("upgrade load request reach retry send max count");
                                            success = false;
                                        }
                                    }
                                }
                            }
                            else//协议为非新协议，则不需要发送请求帧
                            {
                                success = true;
                                Thread.Sleep(6000);
                            }
                            // Every handled reply reaches this line, including a frame that did
                            // not decode. Such a frame ends the stage with success still false,
                            // without the retries used for an empty read.
                            break;
                        }
                        break;
                    }
                }
                return success;
            }
            catch (Exception ex)
            {
                log.Error($"upgrade LoadRequestCommand error", ex);
                success = false;
                // Any exception, for example from the encoder or a DAL call, is reported as false.
                // The finally block then records the failure.
                return success;
            }
            finally
            {
                // Runs on every exit, including the early return on cancellation. When the token
                // is cancelled, the task is marked 取消升级 instead of 失败.
                if (!success)
                {
                    //检查是否取消执行
                    if (tokenSource.IsCancellationRequested)
                    {
                        UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.取消升级, FirmwareUpgradeStatusEnum.升级失败);
                        log.Warn("manually canceling a upgrade load data task.0x07");
                        TerminateUpgrade(queueEntity, firmware, isBroadcast);
                    }
                    else
                    {
                        TaskFaill("upgrade load request failed.0x07", queueEntity, firmware, isBroadcast);
                    }
                }
                // Runs after the failure handling, so on a failure the remark is written after the
                // status change.
                UpgradeTaskRemark(queueEntity.Uid, remarkInfo);
                UpgradeProject(queueEntity.Uid, "完成加载请求.");
            }
        }

        /// <summary>
        /// 无感升级请求 41-0D
        /// </summary>
        public bool UpgradeTypeRequest(FirmwareUpgradeTaskEntity queueEntity, FirmwareInformation firmware, int isBroadcast)
        {
            // Sends the seamless request (0x14). Any decoded reply whose error code is not 0x03 to
            // 0x06 counts as success. Failure handling and remark writing follow the same pattern
            // as in UpgradeRequestCommand.
            bool success = false;
            string remarkInfo = string.Empty;
            try
            {
                log.Info("Start upgrade type request.");
                UpgradeProject(queueEntity.Uid, "无感升级请求中;命令:0x14");

                var upgradeProtocol = queueEntity.UpgradeProtocol;
                int retryTimes = isBroadcast == 0 ? single_devcie_upgrade_time : boradcast_upgrade_times;
                for (int i = 0; i < retryTimes; i++)
                {
                    retryCount = 0;
                    retrySend = 0;
                    //从缓存队列清空数据
                    serialPortCommunicationService.DisposeReceiveQueue();
                    // UpgradeProgress is passed through the frameSize argument as its BitConverter
                    // bytes. This is the only command here that carries it.
                    UpgradeCommandInformation upgradeCommandInformation =
                        UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware,
                            systemAddress: queueEntity.SystemAddress, address: queueEntity.DeviceAddress,
                            instructionId: 0x14,
                            frameNum: 0, frameSize: BitConverter.GetBytes(queueEntity.UpgradeProgress));
                    UpgradeCommandRequest upgradeCommandRequest = Encoder.BuildUpgradeCommand(ref upgradeCommandInformation);
                    SendAgain:
                    while (true)
                    {
                        //检查是否外部手动取消执行枪船
                        if (tokenSource.IsCancellationRequested)
                        {
                            success = false;
                            return false;
                        }

                        serialPortCommunicationService.SendCommand(upgradeCommandRequest.UpgradeCommandBuffer, false);
                        while (true)
                        {
                            // UpgradeFirmware calls this only when the protocol is 1, so on that
                            // path the reply branch is always taken.
                            if (isBroadcast == 0 || upgradeProtocol == 1)//且协议是新协议才接收响应帧
                            {
                                CommandResponse commandResponse = serialPortCommunicationService.GetCommandResponse();
                                if (commandResponse != null)
                                {
                                    Upgrade_41_09 request = Decoder.Decoder_Upgrade_41_09(commandResponse.Buffer);
                                    if (request != null)
                                    {
                                        switch (request.ErrorCode)
                                        {
                                            case 0x03:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x03";
                                                goto ReplyHandled;
                                            case 0x04:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x04";
                                                goto ReplyHandled;
                                            case 0x05:
                                                success = false;
                                                Thread.Sleep(receipt_timeout);
                                                continue;
                                            case 0x06:
                                                success = false;
                                                Thread.Sleep(load_request_timeout);
                                                goto SendAgain;
                                        }

                                        // Upgrade_type is only logged. Values other than 0 and 1
                                        // also count as success.
                                        Thread.Sleep(30);
                                        success = true;
                                        switch (request.Upgrade_type)
                                        {
                                            case 0:
                                                log.Info("OTA seamless upgrade in progress");
                                                break;
                                            case 1:
                                                log.Info("OTA sensory upgrade in progress");
                                                break;
                                        }
                                        // 0x03 and 0x04 land here with success false, and the
                                        // finally block turns that into a failed task.
                                        ReplyHandled:;
                                    }
                                }
                                else
                                {
                                    if (retryCount < query_response_retry)
                                    {
                                        retryCount += 1;
                                        Thread.Sleep(receipt_timeout);
                                        continue;
                                    }
                                    else
                                    {
                                        log.Warn("upgrade type request reach retry receive max count");
                                        if (retrySend < query_retry)
                                        {
                                            retryCount = 0;
                                            retrySend++;
                                            Thread.Sleep(load_request_timeout);
                                            goto SendAgain;
                                        }
                                        else
                                        {
                                            remarkInfo = remark;
                                            log.Warn("upgrade type request reach retry send max count");
                                            success = false;
                                        }
                                    }
                                }
                            }
                            else//协议为非新协议，则不需要发送请求帧
                            {
                                success = true;
                                Thread.Sleep(6000);
                            }
                            break;
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error($"upgrade type request command error", ex);
                success = false;
            }
            finally
            {
                if (!success)
                {
                    //检查是否取消执行
                    if (tokenSource.IsCancellationRequested)
                    {
                        UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.取消升级, FirmwareUpgradeStatusEnum.升级失败);
                        log.Warn("manually canceling a upgrade load data task.0x14");
                        TerminateUpgrade(queueEntity, firmware, isBroadcast);
                    }
                    else
                    {
                        TaskFaill("upgrade type request failed.0x14", queueEntity, firmware, isBroadcast);
                    }
                }
                UpgradeTaskRemark(queueEntity.Uid, remarkInfo);
                UpgradeProject(queueEntity.Uid, "完成无感升级请求.");
            }
            // The catch does not return, so both the normal and the failed path return here after
            // the finally block.
            return success;
        }

        /// <summary>
        /// 升级启动
        /// </summary>
        public bool UpgradeStart(FirmwareUpgradeTaskEntity queueEntity, FirmwareInformation firmware, int isBroadcast, ref int _load_firmware_frame_length)
        {
            // Sends the start command (0x01). On an accepted reply the device may replace the
            // frame length passed in by ref. Otherwise the caller keeps its own value, which is
            // 224 when called from UpgradeFirmware.
            bool success = false;
            string remarkInfo = string.Empty;
            try
            {
                log.Info("Start upgrade load.");
                UpgradeProject(queueEntity.Uid, "加载启动中;命令:0x01");

                var upgradeProtocol = queueEntity.UpgradeProtocol;
                int retryTimes = isBroadcast == 0 ? single_devcie_upgrade_time : boradcast_upgrade_times;
                for (int i = 0; i < retryTimes; i++)
                {
                    retryCount = 0;
                    retrySend = 0;
                    serialPortCommunicationService.DisposeReceiveQueue();
                    UpgradeCommandInformation upgradeCommandInformation =
                        UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware,
                            systemAddress: queueEntity.SystemAddress, address: queueEntity.DeviceAddress,
                            instructionId: 0x01,
                            frameNum: 0, frameSize: null);
                    UpgradeCommandRequest upgradeCommandRequest = Encoder.BuildUpgradeCommand(ref upgradeCommandInformation);
                    SendAgain:
                    while (true)
                    {
                        //检查是否外部手动取消执行枪船
                        if (tokenSource.IsCancellationRequested)
                        {
                            success = false;
                            return false;
                        }

                        serialPortCommunicationService.SendCommand(upgradeCommandRequest.UpgradeCommandBuffer, false);
                        while (true)
                        {
                            if (isBroadcast == 0 || upgradeProtocol == 1)//且协议是新协议才接收响应帧
                            {
                                CommandResponse commandResponse = serialPortCommunicationService.GetCommandResponse();
                                if (commandResponse != null)
                                {
                                    Upgrade_41_01 request = Decoder.Decoder_Upgrade_41_01(commandResponse.Buffer);
                                    if (request != null)
                                    {
                                        switch (request.ErrorCode)
                                        {
                                            case 0x03:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x03";
                                                goto ReplyHandled;
                                            case 0x04:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x04";
                                                goto ReplyHandled;
                                            case 0x05:
                                                success = false;
                                                Thread.Sleep(receipt_timeout);
                                                continue;
                                            case 0x06:
                                                success = false;
                                                // A 0x06 reply waits load_start_timeout, 10 s,
                                                // before the resend, which is longer than in the
                                                // other stages.
                                                Thread.Sleep(load_start_timeout);
                                                goto SendAgain;
                                        }
                                        // A reported length of 0 keeps the caller's value. If the
                                        // device reports 128, a 50,000-byte image is sent as 391
                                        // frames: 390 frames of 128 bytes and a last one of 80
                                        // bytes.
                                        if (request.Load_firmware_frame_length.ToInt() > 0)
                                        {
                                            _load_firmware_frame_length = request.Load_firmware_frame_length.ToInt();
                                        }
                                        success = true;
                                        // Fixed pause of about 20 s after the start is accepted,
                                        // before the first data frame. The no-reply path waits 20
                                        // s.
                                        Thread.Sleep(20500);
                                        ReplyHandled:;
                                    }
                                }
                                else
                                {
                                    if (retryCount < query_response_retry)
                                    {
                                        retryCount += 1;
                                        Thread.Sleep(receipt_timeout);
                                        continue;
                                    }
                                    else
                                    {
                                        log.Warn("upgrade load start request reach retry receive max count");
                                        if (retrySend < query_retry)
                                        {
                                            retryCount = 0;
                                            retrySend++;
                                            // A silent device costs about 62 s before this stage
                                            // fails: six sends with 2 s of reads each, plus five
                                            // 10 s gaps.
                                            Thread.Sleep(load_start_timeout);
                                            goto SendAgain;
                                        }
                                        else
                                        {
                                            log.Warn("upgrade load start request reach retry send max count");
                                            remarkInfo = remark;
                                            success = false;
                                        }
                                    }
                                }
                            }
                            else//协议为非新协议，则不需要发送请求帧
                            {
                                success = true;
                                // Broadcast tasks on an old protocol wait 20 s and count as
                                // started. They keep the 224-byte frame length.
                                Thread.Sleep(20000);
                            }
                            break;
                        }
                        break;
                    }
                }
                return success;
            }
            catch (Exception ex)
            {
                log.Error($"upgrade load start request error", ex);
                success = false;
                return success;
            }
            finally
            {
                if (!success)
                {
                    //检查是否取消执行
                    if (tokenSource.IsCancellationRequested)
                    {
                        UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.取消升级, FirmwareUpgradeStatusEnum.升级失败);
                        log.Warn("manually canceling a upgrade load data task.0x01");
                        TerminateUpgrade(queueEntity, firmware, isBroadcast);
                    }
                    else
                    {
                        TaskFaill("upgrade load start request failed.0x01", queueEntity, firmware, isBroadcast);
                    }
                }
                UpgradeTaskRemark(queueEntity.Uid, remarkInfo);
                UpgradeProject(queueEntity.Uid, "完成加载启动.");
            }
        }

        /// <summary>
        /// 升级加载数据
        /// </summary>
        /// <param name="frameSize">每帧发送的数据字节大小</param>
        public bool UpgradeLoadData(FirmwareUpgradeTaskEntity queueEntity, FirmwareInformation firmware, int frameSize, int isBroadcast)
        {
            // Sends the image in numbered frames with command 0x02. success is set by each frame's
            // handling, and the stage stops early when one frame runs out of sends or the task is
            // cancelled. Progress is written before each frame, and 100 is written only on
            // success.
            bool success = false;
            string remarkInfo = string.Empty;
            try
            {
                // The frame count is the image length divided by frameSize, rounded up, so 1000
                // bytes at 224 gives 5 frames. An empty image gives 0 frames, the loop is skipped
                // and the stage returns false.
                int numberOfPackages = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(firmware.FirmwareContent.Length) / Convert.ToDecimal(frameSize)));
                UpgradeProject(queueEntity.Uid, "加载数据中;命令:0x02");

                // The share of progress per frame. With 5 frames this is 20, so the values written
                // are 0, 20, 40, 60 and 80, followed by 100 after success.
                double currentValue = Convert.ToDouble((Convert.ToDouble(100) / Convert.ToDouble(numberOfPackages)));
                int retryTimes = isBroadcast == 0 ? single_devcie_upgrade_time : boradcast_upgrade_times;

                log.Info("Start upgrade load data.");
                var upgradeProtocol = queueEntity.UpgradeProtocol;
                for (int i = 0; i < numberOfPackages; i++)
                {
                    // Each frame is sent retryTimes times in a row. With the default of 1, each
                    // frame is sent once.
                    for (int j = 0; j < retryTimes; j++)
                    {
                        //检查是否外部手动取消执行枪船
                        if (tokenSource.IsCancellationRequested)
                        {
                            success = false;
                            return false;
                        }
                        // Progress is recorded against the task uid, the same key that
                        // UpgradeProject uses.
                        firmwareUpgradeTaskDetail_DAL.UpdateProgress(queueEntity.Uid, Math.Round(currentValue * i));
                        // The counters are reset for each frame, so the retry limits apply to each
                        // frame separately.
                        retryCount = 0;
                        retrySend = 0;
                        //从缓存队列清空数据
                        serialPortCommunicationService.DisposeReceiveQueue();
                        // Bytes left from the start of frame i. With 1000 bytes and frame size
                        // 224, frame 4 has 1000 − 896 = 104 left, so it carries 104 bytes.
                        int remainder = firmware.FirmwareContent.Length.ToInt() - (i * frameSize);
                        int readSize = frameSize;
                        if (remainder < frameSize)
                        {
                            readSize = remainder;
                        }

                        byte[] frameData = new byte[readSize];
                        // Copies the slice for frame i, which starts at i × frameSize in the
                        // image.
                        Array.Copy(firmware.FirmwareContent, (i * frameSize), frameData, 0, readSize);

                        // The frame bytes travel through the frameSize argument, and frameNum
                        // carries the index i.
                        UpgradeCommandInformation upgradeCommandInformation =
                            UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware,
                                systemAddress: queueEntity.SystemAddress, address: queueEntity.DeviceAddress,
                                instructionId: 0x02, frameNum: i,
                                frameSize: frameData);
                        // Only the low byte of readSize and of the frame index is sent in these
                        // fields. The frame length must stay at 255 or below, and frames from 256
                        // onward carry the index modulo 256.
                        upgradeCommandInformation.FrameSize = (byte)readSize;
                        upgradeCommandInformation.SequenceNum = (byte)i;
                        UpgradeCommandRequest upgradeCommandRequest = Encoder.BuildUpgradeCommand(ref upgradeCommandInformation);
                        // Unlike in the other stages, the label sits after the cancellation check.
                        // Resends of one frame therefore do not look at tokenSource, and a cancel
                        // is seen at the next frame.
                        SendAgain:
                        while (true)
                        {
                            log.Info("send request sequenceNum : " + i);
                            serialPortCommunicationService.SendCommand(upgradeCommandRequest.UpgradeCommandBuffer, false);
                            while (true)
                            {
                                if (isBroadcast == 0 || upgradeProtocol == 1)//且协议是新协议才接收响应帧
                                {
                                    CommandResponse commandResponse = serialPortCommunicationService.GetCommandResponse();
                                    if (commandResponse != null)
                                    {
                                        Upgrade_41_02 request = Decoder.Decoder_Upgrade_41_02(commandResponse.Buffer);
                                        // A frame that cannot be decoded, such as another unit's
                                        // frame, is passed over and the reply is read again.
                                        log.Info("receive response sequenceNum: " + request?.Load_firmware_frame_number);
                                        if (request != null)
                                        {
                                            switch (request.ErrorCode)
                                            {
                                                case 0x03:
                                                    success = false;
                                                    remarkInfo = "upgrade request command error code:0x03";
                                                    goto ReplyHandled;
                                                case 0x04:
                                                    success = false;
                                                    remarkInfo = "upgrade request command error code:0x04";
                                                    goto ReplyHandled;
                                                case 0x05:
                                                    success = false;
                                                    Thread.Sleep(receipt_timeout);
                                                    // 0x05 reads again with no counter, as in the other
                                                    // stages.
                                                    continue;
                                                case 0x06:
                                                    success = false;
                                                    Thread.Sleep(load_data_timeout);
                                                    // 0x06 resends after 200 ms without counting against
                                                    // retrySend.
                                                    goto SendAgain;
                                            }
                                            // When the device echoes a different frame number, the
                                            // same frame is sent again. This does not count
                                            // against any retry limit.
                                            if (i != request.Load_firmware_frame_number)
                                            {
                                                goto SendAgain;
                                            }
                                            // The frame is acknowledged. A 30 ms gap follows
                                            // before the next frame.
                                            success = true;
                                            Thread.Sleep(30);
                                            ReplyHandled:;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (retryCount < query_response_retry)
                                        {
                                            // At 115200 baud, ten empty reads take about 200 ms
                                            // for each send instead of about 2 s. A frame with no
                                            // reply then fails after roughly six sends, 1.2 s of
                                            // reads and five 200 ms gaps.
                                            retryCount += 1;
                                            // At 115200 baud, replies are polled every 20 ms
                                            // instead of receipt_timeout.
                                            if (SystemInfo.Instance.BaudRate.Equals(115200))
                                            {
                                                Thread.Sleep(20);
                                            }
                                            else
                                            {
                                                Thread.Sleep(receipt_timeout);
                                            }
                                            continue;
                                        }
                                        else
                                        {
                                            log.Warn("upgrade load data request reach retry receive max count");
                                            if (retrySend < query_retry)
                                            {
                                                retryCount = 0;
                                                retrySend++;
                                                // Between resends of one frame the wait is
                                                // load_data_timeout, 200 ms.
                                                Thread.Sleep(load_data_timeout);
                                                goto SendAgain;
                                            }
                                            else
                                            {
                                                log.Warn("upgrade load data request reach retry send max count");
                                                remarkInfo = remark;
                                                success = false;
                                                // Running out of sends on one frame ends the whole
                                                // data stage. The finally block then marks the task
                                                // failed or cancelled.
                                                return false;
                                            }
                                        }
                                    }
                                }
                                else//协议为非新协议，则不需要发送请求帧
                                {
                                    // The transfer time is fixed when no replies are read. For
                                    // example, 391 frames take about 390 s of 1 s waits plus 4 s
                                    // for the last frame, which is about 394 s in all.
                                    int sleepTime = 1000;
                                    // On the old protocol without replies, each frame is followed
                                    // by a 1 s wait, and the last frame by a 4 s wait.
                                    if ((numberOfPackages - i) == 1 && (retryTimes - j) == 1)
                                    {
                                        log.Info("when send last frame upgrade load data, need wait 4 seconds.");
                                        sleepTime = 4000;
                                    }
                                    Thread.Sleep(sleepTime);
                                    success = true;
                                }
                                break;
                            }
                            break;
                        }
                    }
                }
                // Only a successful run writes 100. A failed run leaves the last percentage
                // written before the failing frame.
                if (success)
                {
                    firmwareUpgradeTaskDetail_DAL.UpdateProgress(queueEntity.Uid, 100);
                }
                return success;
            }
            catch (Exception ex)
            {
                log.Error($"upgrade load data request error", ex);
                success = false;
                return success;
            }
            finally
            {
                // Same handling as in the other stages: a cancel gives 取消升级, and anything else
                // goes through TaskFaill. Both paths send terminate.
                if (!success)
                {
                    //检查是否取消执行
                    if (tokenSource.IsCancellationRequested)
                    {
                        UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.取消升级, FirmwareUpgradeStatusEnum.升级失败);
                        log.Warn("manually canceling a upgrade load data task.0x02");
                        TerminateUpgrade(queueEntity, firmware, isBroadcast);
                    }
                    else
                    {
                        TaskFaill("upgrade load data request failed.0x02", queueEntity, firmware, isBroadcast);
                    }
                }
                UpgradeTaskRemark(queueEntity.Uid, remarkInfo);
                UpgradeProject(queueEntity.Uid, "完成加载数据.");
            }
        }

        /// <summary>
        /// 升级加载数据完成
        /// </summary>
        public bool UpgradeLoadDataFinish(FirmwareUpgradeTaskEntity queueEntity, FirmwareInformation firmware, int isBroadcast)
        {
            // Sends load-finished (0x03). It succeeds only when the decoded reply reports the same
            // CRC32 as the package header, or on the fixed-wait path used for broadcast tasks on
            // an old protocol.
            bool success = false;
            string remarkInfo = string.Empty;
            try
            {
                log.Info("Start upgrade load data finish.");
                UpgradeProject(queueEntity.Uid, "发送加载数据完成中:命令:0x03");
                int retryTimes = isBroadcast == 0 ? single_devcie_upgrade_time : boradcast_upgrade_times;
                var upgradeProtocol = queueEntity.UpgradeProtocol;
                for (int i = 0; i < retryTimes; i++)
                {
                    retryCount = 0;
                    retrySend = 0;
                    //从缓存队列清空数据
                    serialPortCommunicationService.DisposeReceiveQueue();
                    UpgradeCommandInformation upgradeCommandInformation =
                        UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware,
                            systemAddress: queueEntity.SystemAddress, address: queueEntity.DeviceAddress,
                            instructionId: 0x03,
                            frameNum: 0, frameSize: null);

                    UpgradeCommandRequest upgradeCommandRequest = Encoder.BuildUpgradeCommand(ref upgradeCommandInformation);
                    // The header CRC32 read by GetFirmwareInformation. The value the device
                    // reports must match it.
                    uint crc32 = firmware.Crc32;
                    SendAgain:
                    while (true)
                    {
                        //检查是否外部手动取消执行枪船
                        if (tokenSource.IsCancellationRequested)
                        {
                            success = false;
                            return false;
                        }

                        serialPortCommunicationService.SendCommand(upgradeCommandRequest.UpgradeCommandBuffer, false);
                        while (true)
                        {
                            if (isBroadcast == 0 || upgradeProtocol == 1)//且协议是新协议才接收响应帧
                            {
                                CommandResponse commandResponse = serialPortCommunicationService.GetCommandResponse();
                                if (commandResponse != null)
                                {
                                    Upgrade_41_03 request = Decoder.Decoder_Upgrade_41_03(commandResponse.Buffer);
                                    if (request != null)
                                    {
                                        switch (request.ErrorCode)
                                        {
                                            case 0x03:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x03";
                                                goto ReplyHandled;
                                            case 0x04:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x04";
                                                goto ReplyHandled;
                                            case 0x05:
                                                success = false;
                                                Thread.Sleep(receipt_timeout);
                                                continue;
                                            case 0x06:
                                                success = false;
                                                Thread.Sleep(receipt_timeout);
                                                // 0x06 resends after receipt_timeout without
                                                // counting against retrySend.
                                                goto SendAgain;
                                        }
                                        // A unit that keeps reporting another CRC32 gets the
                                        // command query_retry more times, then the task fails.
                                        if (crc32 != request.Firmware_check_crc32)
                                        {
                                            log.Info("When send the crc32 not equal from response crc32, then retry send command request.");
                                            if (retrySend < query_retry)
                                            {
                                                // retrySend is shared with the no-reply resends, so
                                                // mismatches and silent sends together are capped at
                                                // query_retry. For example, three mismatches and two
                                                // silent sends use up all five resends. A mismatch
                                                // resends at once, with no wait.
                                                retrySend++;
                                                goto SendAgain;
                                            }
                                            // Resends are used up after a mismatch. success stays
                                            // false and this remark is stored.
                                            remarkInfo = "upgrade load data finish crc32 error";
                                            goto ReplyHandled;
                                        }
                                        success = true;
                                        int sleepTime = 30;
                                        // A 30 ms pause before the stage returns.
                                        Thread.Sleep(sleepTime);
                                        ReplyHandled:;
                                    }
                                }
                                else
                                {
                                    if (retryCount < query_response_retry)
                                    {
                                        retryCount += 1;
                                        Thread.Sleep(receipt_timeout);
                                        continue;
                                    }
                                    else
                                    {
                                        log.Warn("upgrade load data finish request retry receive max count");
                                        if (retrySend < query_retry)
                                        {
                                            retryCount = 0;
                                            retrySend++;
                                            // After all polls for a reply come up empty, the
                                            // command is sent again after activate_timeout, which
                                            // is 10 s.
                                            Thread.Sleep(activate_timeout);
                                            goto SendAgain;
                                        }
                                        else
                                        {
                                            log.Warn("upgrade load data finish request retry send max count");
                                            remarkInfo = remark;
                                            success = false;
                                        }
                                    }
                                }
                            }
                            else//协议为非新协议，则不需要发送请求帧
                            {
                                // Broadcast tasks on an old protocol wait 2 s and count as
                                // finished, with no CRC comparison.
                                Thread.Sleep(2000);
                                success = true;
                            }
                            break;
                        }
                        break;
                    }
                }
                return success;
            }
            catch (Exception ex)
            {
                log.Error($"upgrade load data finish request error", ex);
                success = false;
                return success;
            }
            finally
            {
                if (!success)
                {
                    //检查是否取消执行
                    if (tokenSource.IsCancellationRequested)
                    {
                        UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.取消升级, FirmwareUpgradeStatusEnum.升级失败);
                        log.Warn("manually canceling a upgrade load data task.0x03");
                        TerminateUpgrade(queueEntity, firmware, isBroadcast);
                    }
                    else
                    {
                        TaskFaill("load data finish request failed.0x03", queueEntity, firmware, isBroadcast);
                    }
                }
                UpgradeTaskRemark(queueEntity.Uid, remarkInfo);
                UpgradeProject(queueEntity.Uid, "完成发送加载数据完成请求.");
            }
        }

        /// <summary>
        /// 升级激活
        /// </summary>
        public bool UpgradeLoadActivate(FirmwareUpgradeTaskEntity queueEntity, FirmwareInformation firmware, int isBroadcast)
        {
            // Sends activate (0x04). Any decoded reply whose error code is not 0x03 to 0x06 counts
            // as success, and no other reply field is checked.
            bool success = false;
            string remarkInfo = string.Empty;
            try
            {
                log.Info("Start upgrade load activate.");
                UpgradeProject(queueEntity.Uid, "加载激活;命令:0x04");
                int retryTimes = isBroadcast == 0 ? single_devcie_upgrade_time : boradcast_upgrade_times;
                var upgradeProtocol = queueEntity.UpgradeProtocol;
                for (int i = 0; i < retryTimes; i++)
                {
                    retrySend = 0;
                    retryCount = 0;
                    //从缓存队列清空数据
                    serialPortCommunicationService.DisposeReceiveQueue();
                    UpgradeCommandInformation upgradeCommandInformation =
                        UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware,
                            systemAddress: queueEntity.SystemAddress, address: queueEntity.DeviceAddress,
                            instructionId: 0x04,
                            frameNum: 0, frameSize: null);
                    UpgradeCommandRequest upgradeCommandRequest = Encoder.BuildUpgradeCommand(ref upgradeCommandInformation);
                    SendAgain:
                    while (true)
                    {
                        //检查是否外部手动取消执行枪船
                        if (tokenSource.IsCancellationRequested)
                        {
                            success = false;
                            return false;
                        }

                        serialPortCommunicationService.SendCommand(upgradeCommandRequest.UpgradeCommandBuffer, false);
                        while (true)
                        {
                            if (isBroadcast == 0 || upgradeProtocol == 1)//且协议是新协议才接收响应帧
                            {
                                CommandResponse commandResponse = serialPortCommunicationService.GetCommandResponse();
                                if (commandResponse != null)
                                {
                                    Upgrade_41_04 request = Decoder.Decoder_Upgrade_41_04(commandResponse.Buffer);
                                    if (request != null)
                                    {
                                        switch (request.ErrorCode)
                                        {
                                            case 0x03:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x03";
                                                goto ReplyHandled;
                                            case 0x04:
                                                success = false;
                                                remarkInfo = "upgrade request command error code:0x04";
                                                goto ReplyHandled;
                                            case 0x05:
                                                success = false;
                                                Thread.Sleep(receipt_timeout);
                                                continue;
                                            case 0x06:
                                                success = false;
                                                // 0x06 resends after receipt_timeout, not after
                                                // activate_timeout.
                                                Thread.Sleep(receipt_timeout);
                                                goto SendAgain;
                                        }
                                        success = true;
                                        ReplyHandled:;
                                    }
                                }
                                else
                                {
                                    if (retryCount < query_response_retry)
                                    {
                                        retryCount += 1;
                                        Thread.Sleep(receipt_timeout);
                                        continue;
                                    }
                                    else
                                    {
                                        log.Warn("upgrade load activate request reach retry receive max count");
                                        if (retrySend < query_retry)
                                        {
                                            retryCount = 0;
                                            retrySend++;
                                            // The 10 s gap between resends means a device that
                                            // never answers keeps this stage busy for about a
                                            // minute before it fails.
                                            Thread.Sleep(activate_timeout);
                                            goto SendAgain;
                                        }
                                        else
                                        {
                                            log.Warn("upgrade load activate request reach retry send max count");
                                            remarkInfo = remark;
                                            success = false;
                                        }
                                    }
                                }
                            }
                            else//协议为非新协议，则不需要发送请求帧
                            {
                                // Broadcast tasks on an old protocol wait 2 s and count as
                                // activated.
                                Thread.Sleep(2000);
                                success = true;
                            }
                            break;
                        }
                        break;
                    }
                }
                return success;
            }
            catch (Exception ex)
            {
                log.Error($"upgrade load activate request error", ex);
                success = false;
                return success;
            }
            finally
            {
                if (!success)
                {
                    //检查是否取消执行
                    if (tokenSource.IsCancellationRequested)
                    {
                        UpgradeTaskStatus(queueEntity.Uid, FirmwareUpgradeTaskStatusEnum.取消升级, FirmwareUpgradeStatusEnum.升级失败);
                        log.Warn("manually canceling a upgrade load data task.0x04");
                        TerminateUpgrade(queueEntity, firmware, isBroadcast);
                    }
                    else
                    {
                        TaskFaill("upgrade load activate request failed.0x04", queueEntity, firmware, isBroadcast);
                    }
                }
                UpgradeTaskRemark(queueEntity.Uid, remarkInfo);
                UpgradeProject(queueEntity.Uid, "完成加载激活.");
            }
        }

        /// <summary>
        /// 升级状态查询
        /// </summary>
        public bool UpgradeStatusQuery(FirmwareUpgradeTaskEntity queueEntity, FirmwareInformation firmware, ref FirmwareUpgradeStatusEnum upStatus)
        {
            // Sends the status query (0x05). On a decoded reply without an error code, it writes
            // the device's status into upStatus; otherwise upStatus keeps the caller's value.
            // Unlike the stage methods, it checks no cancellation, ignores the broadcast flag and
            // writes no remark or task status.
            bool success = false;
            try
            {
                log.Info("Query the upgrade status.");
                UpgradeProject(queueEntity.Uid, "升级状态查询:命令:0x05");
                retryCount = 0;
                retrySend = 0;
                //从缓存队列清空数据
                serialPortCommunicationService.DisposeReceiveQueue();
                UpgradeCommandInformation upgradeCommandInformation =
                    UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware,
                        systemAddress: queueEntity.SystemAddress, address: queueEntity.DeviceAddress,
                        instructionId: 0x05,
                        frameNum: 0, frameSize: null);
                UpgradeCommandRequest upgradeCommandRequest = Encoder.BuildUpgradeCommand(ref upgradeCommandInformation);
                SendAgain:
                while (true)
                {
                    serialPortCommunicationService.SendCommand(upgradeCommandRequest.UpgradeCommandBuffer, false);
                    while (true)
                    {
                        // Replies are always read, because this method has no broadcast branch.
                        CommandResponse commandResponse = serialPortCommunicationService.GetCommandResponse();
                        if (commandResponse != null)
                        {
                            Upgrade_41_05 request = Decoder.Decoder_Upgrade_41_05(commandResponse.Buffer);
                            // A frame that does not decode ends the query with false, with no
                            // further reads.
                            if (request != null)
                            {
                                switch (request.ErrorCode)
                                {
                                    case 0x03:
                                        log.Warn("upgrade status query errcode:0x03");
                                        // 0x03 and 0x04 are only logged, and the method returns
                                        // false.
                                        goto ReplyHandled;
                                    case 0x04:
                                        log.Warn("upgrade status query errcode:0x04");
                                        goto ReplyHandled;
                                    case 0x05:
                                        Thread.Sleep(receipt_timeout);
                                        continue;
                                    case 0x06:
                                        Thread.Sleep(query_upgrade_status_timeout);
                                        goto SendAgain;
                                }
                                // The numeric status from the device is mapped directly onto
                                // FirmwareUpgradeStatusEnum values.
                                upStatus = (FirmwareUpgradeStatusEnum)request.Upgrade_status.ToInt();
                                success = true;
                                ReplyHandled:;
                            }
                        }
                        else
                        {
                            if (retryCount < query_response_retry)
                            {
                                retryCount += 1;
                                Thread.Sleep(receipt_timeout);
                                continue;
                            }
                            else
                            {
                                log.Warn("upgrade status query retry max count");
                                if (retrySend < query_retry)
                                {
                                    retryCount = 0;
                                    retrySend++;
                                    Thread.Sleep(query_upgrade_status_timeout);
                                    goto SendAgain;
                                }
                                else
                                {
                                    log.Warn("upgrade status query retry send max count");
                                    success = false;
                                }
                            }
                        }
                        break;
                    }
                    break;
                }
                return success;
            }
            catch (Exception ex)
            {
                log.Error($"upgrade status query error", ex);
                success = false;
                return success;
            }
            finally
            {
                // On exit only a progress text is written.
                UpgradeProject(queueEntity.Uid, "完成升级状态查询.");
            }
        }


        /// <summary>
        /// 升级终止
        /// </summary>
        public bool TerminateUpgrade(FirmwareUpgradeTaskEntity queueEntity, FirmwareInformation firmware, int isBroadcast)
        {
            // Sends terminate (0x0D) to the task's target. It has no cancellation check, so it
            // still runs after CancelTask, and it writes no status or progress of its own. The
            // callers in this class ignore its result.
            bool success = false;
            try
            {
                log.Info("Terminate upgrade.");
                int retryTimes = isBroadcast == 0 ? single_devcie_upgrade_time : boradcast_upgrade_times;
                for (int i = 0; i < retryTimes; i++)
                {
                    // Resets the shared counters, which the calling stage no longer uses by the
                    // time terminate runs.
                    retryCount = 0;
                    retrySend = 0;
                    //从缓存队列清空数据
                    serialPortCommunicationService.DisposeReceiveQueue();
                    UpgradeCommandInformation upgradeCommandInformation =
                        UpgradeCommandInformation.BuildUpgradeCommandInformation(ref firmware,
                            systemAddress: queueEntity.SystemAddress, address: queueEntity.DeviceAddress,
                            instructionId: 0x0D,
                            frameNum: 0, frameSize: null);
                    UpgradeCommandRequest upgradeCommandRequest = Encoder.BuildUpgradeCommand(ref upgradeCommandInformation);
                    SendAgain:
                    while (true)
                    {
                        serialPortCommunicationService.SendCommand(upgradeCommandRequest.UpgradeCommandBuffer, false);
                        while (true)
                        {
                            // Only unicast tasks read a reply. Broadcast tasks wait 2 s whatever
                            // the protocol, unlike the stages, which read replies on protocol 1.
                            if (isBroadcast == 0)
                            {
                                CommandResponse commandResponse = serialPortCommunicationService.GetCommandResponse();
                                if (commandResponse != null)
                                {
                                    Upgrade_41_0D request = Decoder.Decoder_Upgrade_41_0D(commandResponse.Buffer);
                                    if (request != null)
                                    {
                                        switch (request.ErrorCode)
                                        {
                                            case 0x03:
                                                success = false;
                                                log.Warn("Terminate Upgrade errcode:0x03");
                                                goto ReplyHandled;
                                            case 0x04:
                                                success = false;
                                                log.Warn("Terminate Upgrade errcode:0x04");
                                                goto ReplyHandled;
                                            case 0x05:
                                                success = false;
                                                Thread.Sleep(receipt_timeout);
                                                continue;
                                            case 0x06:
                                                success = false;
                                                Thread.Sleep(terminate_timout);
                                                goto SendAgain;
                                        }
                                        // Any decoded reply whose error code is not 0x03 to 0x06
                                        // counts as success.
                                        success = true;
                                        ReplyHandled:;
                                    }
                                }
                                else
                                {
                                    if (retryCount < query_response_retry)
                                    {
                                        retryCount += 1;
                                        Thread.Sleep(receipt_timeout);
                                        continue;
                                    }
                                    else
                                    {
                                        log.Warn("Terminate Upgrade retry receive max count");
                                        if (retrySend < query_retry)
                                        {
                                            retryCount = 0;
                                            retrySend++;
                                            Thread.Sleep(terminate_timout);
                                            goto SendAgain;
                                        }
                                        else
                                        {
                                            log.Warn("Terminate Upgrade retry send max count");
                                            success = false;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                Thread.Sleep(2000);
                                success = true;
                            }
                            break;
                        }
                        break;
                    }
                }
                return success;
            }
            catch (Exception ex)
            {
                log.Error($"Terminate Upgrade error", ex);
                // An exception returns the current value of success. That is false unless an
                // earlier pass had already accepted a reply.
                return success;
            }
        }

        #endregion Upgrade
    }
}
