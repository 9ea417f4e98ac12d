/*
 * Polls V6-protocol devices over a serial port. It sends query commands, decodes each reply,
 * writes the values into system, outdoor-unit and indoor-unit view tables and status lists, and
 * queues the decoded records for storage. StartTxThread starts up to three workers that share this
 * instance's fields. SendCommandThread sends one command at a time and waits. ReceiveReportThread
 * decodes replies by their command byte and then pulses the sender. SaveData drains the queue into
 * per-type data-access singletons. The connect and online-query methods read the same response
 * queue directly, using the retry counters inherited from MonitorDeviceBase.
 */
using backend.service;
using dal;
using dal.v6;
using frontend;
using helper;
using log4net;
using model;
using static model.CommonEnum;
using model.enums.v6;
using model.v6;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using util;

namespace handler
{
    /// <summary>
    /// The instance is obtained through Instance. Fields such as sys_E0, odu_E1 and idu_D0 are
    /// overwritten by every decoded reply of their kind, so they hold only the most recent frame of
    /// that kind. The view tables, online lists and queues they feed are declared in
    /// MonitorDeviceBase.
    /// </summary>
    public class V6MonitorDeviceHandler : MonitorDeviceBase
    {
        /// <summary>
        /// 日志记录
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("V6MonitorDeviceHandler");

        /// <summary>
        /// Guards only the lazy creation in Instance. The send and receive workers coordinate
        /// through lockSendCommand, not through this object.
        /// </summary>
        private static readonly object _Lock = new object();

        /// <summary>
        /// Null until Instance is first read. After that it is never replaced, so every caller
        /// shares one handler and one set of polling state.
        /// </summary>
        private static V6MonitorDeviceHandler instance;

        public static V6MonitorDeviceHandler Instance
        {
            get
            {
                // Double-checked creation. The outer test avoids taking the lock once the instance
                // exists. The inner test stops a thread that waited on the lock from building a
                // second instance after the first thread has finished.
                if (instance == null)
                {
                    lock (_Lock)
                    {
                        if (instance == null)
                        {
                            instance = new V6MonitorDeviceHandler();
                        }
                    }
                }
                return instance;
            }
        }
        #region 数据点池

        /// <summary>
        /// 系统E0
        /// </summary>
        private model.v6.SYS_E0 sys_E0 = new model.v6.SYS_E0();

        /// <summary>
        /// 系统E3
        /// </summary>
        private model.v6.SYS_E3 sys_E3 = new model.v6.SYS_E3();

        /// <summary>
        /// 系统EA
        /// </summary>
        private model.v6.SYS_EA sys_EA = new model.v6.SYS_EA();

        /// <summary>
        /// 室外机E1
        /// </summary>
        private model.v6.ODU_E1 odu_E1 = new model.v6.ODU_E1();

        /// <summary>
        /// 室内机C0
        /// </summary>
        private model.v6.IDU_C0 idu_C0 = new model.v6.IDU_C0();

        /// <summary>
        /// 室内机C1加湿
        /// </summary>
        private model.v6.IDU_C1_Humidify idu_C1_Humidify = new model.v6.IDU_C1_Humidify();

        /// <summary>
        /// 室内机C1高温水力模块
        /// </summary>
        private model.v6.IDU_C1_Hydraulic idu_C1_Hydraulic = new model.v6.IDU_C1_Hydraulic();

        /// <summary>
        /// 室内机C1其他
        /// </summary>
        private model.v6.IDU_C1_Other idu_C1_Other = new model.v6.IDU_C1_Other();

        /// <summary>
        /// 室内机D0
        /// </summary>
        private model.v6.IDU_D0 idu_D0 = new model.v6.IDU_D0();

        /// <summary>
        /// 室内机D1
        /// </summary>
        private model.v6.IDU_D1x idu_D1 = new model.v6.IDU_D1x();

        /// <summary>
        /// 室内机D2其他
        /// </summary>
        private model.v6.IDU_D2_Other idu_D2_Other = new model.v6.IDU_D2_Other();

        /// <summary>
        /// 室内机D2(0x01~0x08，全热交换器)
        /// </summary>
        private model.v6.IDU_D2_FullHeat idu_D2_FullHeat = new model.v6.IDU_D2_FullHeat();

        /// <summary>
        /// 室内机D2加湿
        /// </summary>
        private model.v6.IDU_D2_Humidify idu_D2_Humidification = new model.v6.IDU_D2_Humidify();

        /// <summary>
        /// 室内机D2高温水力模块
        /// </summary>
        private model.v6.IDU_D2_Hydraulic idu_D2_Hydraulic = new model.v6.IDU_D2_Hydraulic();

        /// <summary>
        /// 主机D8
        /// </summary>
        private model.v6.MS_D8 ms_D8 = new model.v6.MS_D8();
        #endregion
        #region 数据池的实例对象

        /// <summary>
        /// 系统E0数据操作类
        /// </summary>
        private dal.v6.SYS_E0_DAL sys_E0_DAL = SYS_E0_DAL.Instance;

        /// <summary>
        /// 系统E3数据操作类
        /// </summary>
        private dal.v6.SYS_E3_DAL sys_E3_DAL = SYS_E3_DAL.Instance;

        /// <summary>
        /// 系统EA数据操作类
        /// </summary>
        private dal.v6.SYS_EA_DAL sys_EA_DAL = SYS_EA_DAL.Instance;

        /// <summary>
        /// 室外机E1数据操作类
        /// </summary>
        private dal.v6.ODU_E1_DAL odu_E1_DAL = ODU_E1_DAL.Instance;

        /// <summary>
        /// 室内机C0数据操作类
        /// </summary>
        private dal.v6.IDU_C0_DAL idu_C0_DAL = IDU_C0_DAL.Instance;

        /// <summary>
        /// 室内机C1加湿数据操作类
        /// </summary>
        private dal.v6.IDU_C1_Humidify_DAL iDU_C1_Humidify_DAL = IDU_C1_Humidify_DAL.Instance;

        /// <summary>
        /// 室内机C1高温水力模块
        /// </summary>
        private dal.v6.IDU_C1_Hydraulic_DAL iDU_C1_Hydraulic_DAL = IDU_C1_Hydraulic_DAL.Instance;

        /// <summary>
        /// 室内机C1其他数据操作类
        /// </summary>
        private dal.v6.IDU_C1_Other_DAL iDU_C1_Other_DAL = IDU_C1_Other_DAL.Instance;

        /// <summary>
        /// 室内机D0数据操作类
        /// </summary>
        private dal.v6.IDU_D0_DAL idu_D0_DAL = IDU_D0_DAL.Instance;

        /// <summary>
        /// 室内机D1数据操作类
        /// </summary>
        private dal.v6.IDU_D1x_DAL idu_D1x_DAL = IDU_D1x_DAL.Instance;

        /// <summary>
        /// 室内机D2(0x01~0x08，全热交换器)数据操作类
        /// </summary>
        private dal.v6.IDU_D2_FullHeat_DAL idu_D2_FullHeat_DAL = IDU_D2_FullHeat_DAL.Instance;

        /// <summary>
        /// 室内机D2加湿数据操作类
        /// </summary>
        private dal.v6.IDU_D2_Humidify_DAL idu_D2_Humidify_DAL = IDU_D2_Humidify_DAL.Instance;

        /// <summary>
        /// 室内机D2地暖数据操作类
        /// </summary>
        private dal.v6.IDU_D2_Hydraulic_DAL idu_D2_Hydraulic_DAL = IDU_D2_Hydraulic_DAL.Instance;

        /// <summary>
        /// 室内机D2其他(0x00)数据操作类
        /// </summary>
        private dal.v6.IDU_D2_Other_DAL idu_D2_Other_DAL = IDU_D2_Other_DAL.Instance;

        /// <summary>
        /// 主机D8数据操作类
        /// </summary>
        private dal.v6.MS_D8_DAL ms_D8_DAL = MS_D8_DAL.Instance;

        /// <summary>
        /// 中间变量数据处理类
        /// </summary>
        IntermediateVariableHandler intermediateVariableHandler = IntermediateVariableHandler.Instance;
        #endregion

        #region 变量

        /// <summary>
        /// Starts as 大多联 and is not reassigned in this class. It decides whether SendCommandThread
        /// polls E3, which is skipped for 老外机, and it is handed to the E1 decoder so that the
        /// outdoor-unit frame is read with the matching layout.
        /// </summary>
        private model.enums.v6.OduTypeEnum oduTypeEnum = model.enums.v6.OduTypeEnum.大多联;

        /// <summary>
        /// Set by the receive thread on each E0 reply, from the heat-recovery fields, and cleared
        /// by StartTxThread. SendCommandThread reads it per indoor unit to decide whether to add a
        /// D8 query.
        /// </summary>
        private bool isSendD8 = false;

        /// <summary>
        /// The first command of the per-unit pair used for indoor polling and for the
        /// GetIduOnLineInfo sweep. The receive thread sets it to C1 when a C1 reply arrives and
        /// back to D1 when a D1 reply arrives.
        /// </summary>
        private string newOldProtocolCommand1 = "D1";

        /// <summary>
        /// The second command of the indoor pair, kept in step with newOldProtocolCommand1: D0 goes
        /// with D1, and C0 goes with C1.
        /// </summary>
        private string newOldProtocolCommand2 = "D0";

        /// <summary>
        /// Cleared when polling starts and set by the receive thread on any D1 reply.
        /// SendCommandThread checks it after its first D1 sweep to decide whether the 64-address C1
        /// sweep is still needed.
        /// </summary>
        private bool ProtocolConfirm = false;

        /// <summary>
        /// Written only in the parameter-page branch of the receive thread, where each page's
        /// running receive count is stored under a string key built from the page number.
        /// </summary>
        private Dictionary<string, int> commandSendReceived = new Dictionary<string, int>();
        #endregion

        #region 通讯指令
        /// <summary>
        /// 连接室内机
        /// </summary>
        /// <returns></returns>
        public override bool ConnectIdu(int systemAddress, int iduAddress)
        {
            // Tries D1 first. If there is no reply after queryRetryMax polls, it tries C1 once.
            // Any reply at all counts as connected.
            try
            {
                // Both counters are fields inherited from the base class and shared with the other
                // probes, so each probe zeroes them before its own polling starts.
                retryCount = 0;
                retrySend = 0;
                string cmd = "D1";
                // Pending commands are dropped first so that the first response read belongs to
                // this probe.
                SerialPortServiceImpl.Instance.SerialPortService.DisposeSendQueue();
                while (true)
                {
                    // The request is rebuilt on each outer pass because cmd may have changed from
                    // D1 to C1. If the encoder returns null, the loop ends and the method reports
                    // not connected.
                    var commandRequest = Encoder.BuildQueryCommandV6(systemAddress, iduAddress, cmd);
                    if (commandRequest == null)
                    {
                        break;
                    }
                    // Each send is followed by at most queryRetryMax + 1 reads of the response
                    // queue. For example, with queryRetryMax 3 and retryTimeout 100, there are
                    // four reads and three sleeps, about 300 ms, before the fallback step.
                    SerialPortServiceImpl.Instance.SerialPortService.SendCommand(commandRequest.Buffer);
                    while (true)
                    {
                        // The reply is not decoded or checked against iduAddress, so whatever
                        // response is next in the queue decides the result.
                        var cmdResult = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                        if (cmdResult != null)
                            return true;
                        if (retryCount >= queryRetryMax)
                            break;
                        Thread.Sleep(retryTimeout);
                        retryCount++;
                    }
                    //如果是因为重试完成，而还没有返回结果，则转C1
                    if (retrySend < 1)
                    {
                        cmd = "C1";
                        retrySend++;
                        retryCount = 0;
                    }
                    else
                    {
                        break;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Exceptions from encoding or the serial service are logged and turned into a
                // false result, so callers see a timeout and a failure the same way.
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 连接室外机
        /// </summary>
        /// <returns></returns>
        public override bool ConnectOdu(int systemAddress, int oduAddress)
        {
            try
            {
                // The counters are reset before the queue is cleared so that the retry budget
                // below starts from zero for this outdoor address.
                retryCount = 0;
                retrySend = 0;
                SerialPortServiceImpl.Instance.SerialPortService.DisposeSendQueue();
                string cmd = "E1";
                // The request is built once and its buffer is resent unchanged on every retry. A
                // null request skips the loop, and the method returns false.
                var commandRequest = Encoder.BuildQueryCommandV6(systemAddress, oduAddress, cmd);
                if (commandRequest != null)
                {
                    while (true)
                    {
                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(commandRequest.Buffer);
                        while (true)
                        {
                            var cmdResult = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                            // As in ConnectIdu, the first non-null response of any kind counts as
                            // success. Its address is not compared with oduAddress.
                            if (cmdResult != null)
                                return true;
                            if (retryCount >= queryRetryMax)
                                break;
                            Thread.Sleep(retryTimeout);
                            retryCount++;
                        }
                        //如果是因为重试完成，而还没有返回结果，则重新发送
                        if (retrySend < sendRetryMax)
                        {
                            retryCount = 0;
                            retrySend++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 获取室内机在线状态
        /// </summary>
        /// <returns></returns>
        public override List<OnLineIdu> GetIduOnLineInfo(int systemAddress)
        {
            try
            {
                // retryCount is reset for each address, so every address gets the full retry
                // budget.
                retryCount = 0;
                // Clears pending commands so that the sweep's own commands are not queued behind
                // older ones.
                SerialPortServiceImpl.Instance.SerialPortService.DisposeSendQueue();
                //在线室内机集合
                List<OnLineIdu> entities = new List<OnLineIdu>();
                // Probes addresses 0 to 63 with the currently selected protocol command. An
                // address counts as online if any response arrives.
                for (var i = 0; i < 64; i++)
                {
                    retryCount = 0;
                    // Uses the current protocol pair's first command. After a C1 reply has
                    // switched the pair, the sweep asks with C1 instead of D1.
                    var commandRequest = Encoder.BuildQueryCommandV6(systemAddress, i, newOldProtocolCommand1);
                    if (commandRequest != null)
                    {
                        // The worst case is 64 × (queryRetryMax + 1) reads. For example, with
                        // queryRetryMax 3 and retryTimeout 100 ms, a system with no units
                        // answering takes about 64 × 300 ms ≈ 19 s.
                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(commandRequest.Buffer);
                        while (true)
                        {
                            var cmdResult = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                            if (cmdResult != null)
                            {
                                // The entry carries only the address. Fan and device type stay
                                // unset until a D1 or C1 reply is handled by the receive thread,
                                // which replaces an entry at the same address.
                                entities.Add(new OnLineIdu { Address = i });
                                break;
                            }
                            if (retryCount >= queryRetryMax)
                                break;
                            Thread.Sleep(retryTimeout);
                            retryCount++;
                        }
                    }
                }
                // Returns a new list that belongs to the caller. Neither iduOnlineList nor any
                // other shared list is changed by the sweep.
                return entities;
            }
            catch (Exception ex)
            {
                log.Error("get the idu online information failed.", ex);
                // On failure, the existing online list is returned in place of a partial sweep.
                return iduOnlineList;
            }
            finally
            {
                // repetitionNum is shared with GetOduOnlineInfo's re-query counter, so finishing
                // this sweep also resets that count.
                repetitionNum = 0;
            }
        }

        /// <summary>
        /// 获取室外机在线状态
        /// </summary>
        /// <returns></returns>
        public override List<int> GetOduOnlineInfo(int systemAddress)
        {
            try
            {
                // The shared oduOnLineIndex is emptied up front and then refilled from the E0
                // flags. If no reply arrives, the caller gets an empty list.
                oduOnLineIndex.Clear();
                retryCount = 0;
                // System-level queries use device address 0, as SendCommandThread does for E0, EA
                // and E3.
                var commandRequest = Encoder.BuildQueryCommandV6(systemAddress, 0, "E0");
                if (commandRequest != null)
                {
                    // Unlike QuerySystemInfo, this sends once and does not resend after the read
                    // budget runs out.
                    SerialPortServiceImpl.Instance.SerialPortService.SendCommand(commandRequest.Buffer);
                    while (true)
                    {
                        var cmdResult = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                        if (cmdResult != null)
                        {
                            //对返回值进行整理成对象
                            var entity = DecoderV6.Decoder_E0(cmdResult.Buffer);
                            // A null decode triggers up to two recursive retries. repetitionNum is
                            // reset in finally, so the count restarts on every outer call.
                            if (entity == null)
                            {
                                //System内存池中E0为null，重新查询GetOduInfo方法
                                if (repetitionNum < 2)
                                {
                                    repetitionNum++;
                                    // The nested call clears and refills the same shared list. Its
                                    // return value is not needed, because the outer call breaks
                                    // out next and returns that list.
                                    GetOduOnlineInfo(systemAddress);
                                }
                            }
                            else
                            {
                                //解析是否存在室外机在线
                                if (entity.Is_odu_online_0)
                                {
                                    // Each of the four online flags maps to an index from 0 to 3.
                                    // For example, flags 0 and 2 set give [0, 2], which
                                    // SendCommandThread later queries at E1 addresses 1 and 3.
                                    oduOnLineIndex.Add(0);
                                }
                                if (entity.Is_odu_online_1)
                                {
                                    oduOnLineIndex.Add(1);
                                }
                                if (entity.Is_odu_online_2)
                                {
                                    oduOnLineIndex.Add(2);
                                }
                                if (entity.Is_odu_online_3)
                                {
                                    oduOnLineIndex.Add(3);
                                }
                            }
                            break;
                        }
                        if (retryCount >= queryRetryMax)
                            break;
                        Thread.Sleep(retryTimeout);
                        retryCount++;
                    }
                }
                // Returns the shared field itself, not a copy. The receive thread clears and
                // rebuilds it on every E0 reply, so the caller's view can change afterwards.
                return oduOnLineIndex;
            }
            catch (Exception ex)
            {
                log.Error("get the odu online information failed", ex);
                return oduOnLineIndex;
            }
            finally
            {
                repetitionNum = 0;
            }
        }

        #endregion

        #region 显示
        /// <summary>
        /// IDU结果解析（带有十六进制）并赋值DataTable
        /// </summary>
        public override void LoadIduViewData<T>(T entity, int address)
        {
            try
            {
                // These fields are written to the row even when they are not in the
                // visible-parameter list, because the mode and wind-speed logic below reads them
                // back.
                string[] notVisibilityParameters = { "RunMode", "Power", "IsAutoMode", "HumidityValue", "ModeLock", "WindSpeed", "IsMicroSpeed", "IsLowSpeed", "IsMiddleSpeed", "IsHighSpeed", "IsSuperSpeed", "IduFanSpeedType", "WindSpeedLevel", "IsAutoSpeed", "SetTemperature", "IsEconomicRun", "IsElectricAuxiliaryHeatSwitch", "AutoUpDownSwing", "SwingAngle", "HalfTemperature", "FullHeatExchangerFreeCoolingMode", "FullHeatExchangerExhaustMode", "FullHeatExchangerBypassMode", "FullHeatExchangerHeatExchangeMode", "AirSupplyMode", "DehumidificationMode", "HeatingMode", "CoolingMode" };
                // A null entity leaves the table untouched and skips IduBaseData.
                if (entity == null)
                {
                    return;
                }
                // The base hook runs before the row lookup and receives the same entity and
                // address.
                IduBaseData(entity, address);
                bool isAdd = false;
                // The default shutdown text is used only by the C0 path below. It stays in place
                // when power is off or no mode flag is set.
                string runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.关机);
                // Looked up lazily from iduOnlineList and reused across properties of the same
                // entity. It stays null if the address is not in the online list.
                IduTypeEnum? iDUTtpeEnum = null;
                DataRow iduRow = null;//给空行数据初始值
                // These five flags are collected while the properties are visited and are used
                // only after the loop, where they build the C0 run mode.
                bool isReceive_CODEBIT = false;
                bool isReceive_SYS1BIT = false;
                bool isReceive_SYS2BIT = false;
                bool isReceive_SYS3BIT = false;
                bool isReceive_POWER = false;

                // Rows are keyed by address, so each indoor unit keeps one row and is updated in
                // place.
                var rows = iduViewTable.Select(string.Format("idu='{0}'", address));
                // For example, address 5 selects rows with idu='5'. If a row exists, it is updated
                // in place. Otherwise a detached new row is filled and added at the end.
                if (rows.Count() > 0)//datatable中存在数据
                {
                    isAdd = false;
                    int index = iduViewTable.Rows.IndexOf(rows[0]);//修改IDU数据
                    iduRow = iduViewTable.Rows[index];

                }
                else//datatable不存在数据
                {
                    isAdd = true;
                    // The new row is attached to the table only after every column has been
                    // written. If the outer try fails, no partial row is added.
                    iduRow = iduViewTable.NewRow();
                    iduRow["idu"] = address;
                }
                //反射获取实体类里的属性
                var entityProperties = entity.GetType().GetProperties();
                //循环属性
                foreach (var entityProperty in entityProperties)
                {
                    // A property that fails to format or convert is skipped, so one bad field does
                    // not stop the rest of the row.
                    try
                    {
                        object viewValue = null;
                        var propertyName = entityProperty.Name;
                        //判断是否在显示字段表中，赋值给相应字段 
                        var entityParameter = iduVisibleParameters.Where(w => w.Fields.Equals(propertyName)).FirstOrDefault();
                        if (entityParameter == null && !notVisibilityParameters.Contains(propertyName))
                        {
                            continue;
                        }
                        //数据类型格式化
                        viewValue = FieldsFormat(iduVisibleParameters, propertyName, entityProperty.GetValue(entity));
                        // Enum-valued properties show their description text. Everything else
                        // shows the formatted value.
                        iduRow[propertyName] = entityProperty.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription(entityProperty.GetValue(entity) as Enum) : viewValue;
                        //显示半H
                        if (propertyName.Equals("HumidityValue"))
                        {
                            // The raw humidity is stored at twice the percentage. For example, 90
                            // is shown as "45H".
                            int hum = viewValue.ToInt() / 2;
                            iduRow["HumidityValue"] = string.Format("{0}H", hum);
                        }
                        //容错
                        if (entity.GetType().Name.Equals("IDU_D0") || entity.GetType().Name.Equals("IDU_D1x") || entity.GetType().Name.Equals("IDU_D2_FullHeat"))
                        {
                            switch (propertyName)
                            {
                                case "RunMode"://运行模式需要严格限制,传入整型
                                    // Looked up afresh here even if set earlier. A missing address
                                    // gives null, and null falls to the non-full-heat enum.
                                    iDUTtpeEnum = iduOnlineList.Where(w => w.Address.Equals(address)).Select(s => s.IduType).FirstOrDefault();
                                    // Equals(0) on an object is true only when the formatted value
                                    // is a boxed Int32 zero. A zero of another type, or a string,
                                    // takes the type-based branch instead.
                                    if (viewValue.Equals(0))
                                    {
                                        iduRow["RunMode"] = SystemCommon.GetDescription((IduRunModeOtherEnum)viewValue);
                                    }
                                    else
                                    {
                                        if (iDUTtpeEnum.HasValue && iDUTtpeEnum == IduTypeEnum.全热交换器)
                                        {
                                            // These casts unbox viewValue, so they succeed only
                                            // when it holds the enum's underlying integer type.
                                            // Otherwise the per-property catch keeps the generic
                                            // value written earlier.
                                            iduRow["RunMode"] = SystemCommon.GetDescription((IduRunModeHeatEnum)viewValue);
                                        }
                                        else
                                        {
                                            iduRow["RunMode"] = SystemCommon.GetDescription((IduRunModeOtherEnum)viewValue);
                                        }
                                    }
                                    break;
                                case "WindSpeedLevel":
                                case "IsMicroSpeed":
                                case "IsLowSpeed":
                                case "IsMiddleSpeed":
                                case "IsHighSpeed":
                                case "IsSuperSpeed":
                                    // In three-speed mode, the speed flags are mapped to levels 1
                                    // to 5. WindSpeedLevel overrides them whenever it is present.
                                    if (!propertyName.Equals("WindSpeedLevel") && (FanSpeedTypeEnum)SystemCommon.GetEnum(typeof(FanSpeedTypeEnum), iduRow["IduFanSpeedType"].ToString()) == FanSpeedTypeEnum._3档风)
                                    {
                                        // Reads back the value already written to the row, so the
                                        // flag must have been stored just above.
                                        if (!viewValue.Equals("--") && (CommonYesEnum)Enum.Parse(typeof(CommonYesEnum), iduRow[propertyName].ToString()) == CommonYesEnum.YES)
                                        {
                                            if (propertyName.Equals("IsMicroSpeed"))
                                            {
                                                // For example, in three-speed mode with IsLowSpeed
                                                // stored as YES, WindSpeed becomes 2. If a later
                                                // speed flag is also YES, its level overwrites this
                                                // one.
                                                iduRow["WindSpeed"] = 1;
                                            }
                                            if (propertyName.Equals("IsLowSpeed"))
                                            {
                                                iduRow["WindSpeed"] = 2;
                                            }
                                            if (propertyName.Equals("IsMiddleSpeed"))
                                            {
                                                iduRow["WindSpeed"] = 3;
                                            }
                                            if (propertyName.Equals("IsHighSpeed"))
                                            {
                                                iduRow["WindSpeed"] = 4;
                                            }
                                            if (propertyName.Equals("IsSuperSpeed"))
                                            {
                                                iduRow["WindSpeed"] = 5;
                                            }
                                        }
                                    }
                                    if (propertyName.Equals("WindSpeedLevel"))
                                    {
                                        // A non-numeric value such as "--" makes Convert throw.
                                        // The catch then leaves WindSpeed as the flags set it.
                                        iduRow["WindSpeed"] = Convert.ToInt32(viewValue);
                                    }
                                    break;
                                case "ModeLock"://模式锁需要严格限制,传入整型
                                    var lockIduType = iduOnlineList.Where(w => w.Address.Equals(address)).Select(s => s.IduType).FirstOrDefault();
                                    // The full-heat exchanger uses its own lock-mode enum. Any
                                    // other type, or an unknown one, uses the other enum.
                                    if (lockIduType.HasValue && lockIduType == IduTypeEnum.全热交换器)
                                    {
                                        iduRow["ModeLock"] = SystemCommon.GetDescription((LockModeHeatEnum)viewValue);
                                    }
                                    else
                                    {
                                        iduRow["ModeLock"] = SystemCommon.GetDescription((LockModeOtherEnum)viewValue);
                                    }
                                    break;
                            }
                        }
                        if (entity.GetType().Name.Equals("IDU_D2_Hydraulic"))
                        {
                            switch (propertyName)
                            {
                                case "RunMode"://运行模式需要严格限制,传入整型
                                    // The D2 hydraulic run mode is cast without the zero or type
                                    // checks used for D0/D1x, so the hydraulic enum must cover
                                    // every value the decoder emits.
                                    iduRow["RunMode"] = SystemCommon.GetDescription((IduRunModeHydraulicEnum)viewValue);
                                    break;
                            }
                        }
                        //老版本IDU_C0 解析
                        if (entity.GetType().Name.Equals("IDU_C0"))
                        {
                            switch (propertyName)
                            {
                                case "WindSpeedLevel":
                                case "IsMicroSpeed":
                                case "IsLowSpeed":
                                case "IsMiddleSpeed":
                                case "IsHighSpeed":
                                case "IsSuperSpeed":
                                    // The condition matches the D0/D1x branch. The IsSuperSpeed
                                    // case reaches here, but no level is assigned for it.
                                    if (!propertyName.Equals("WindSpeedLevel") && (FanSpeedTypeEnum)SystemCommon.GetEnum(typeof(FanSpeedTypeEnum), iduRow["IduFanSpeedType"].ToString()) == FanSpeedTypeEnum._3档风)
                                    {
                                        if (!viewValue.Equals("--") && (CommonYesEnum)Enum.Parse(typeof(CommonYesEnum), iduRow[propertyName].ToString()) == CommonYesEnum.YES)
                                        {
                                            if (propertyName.Equals("IsMicroSpeed"))
                                            {
                                                iduRow["WindSpeed"] = 1;
                                            }
                                            if (propertyName.Equals("IsLowSpeed"))
                                            {
                                                iduRow["WindSpeed"] = 2;
                                            }
                                            if (propertyName.Equals("IsMiddleSpeed"))
                                            {
                                                iduRow["WindSpeed"] = 3;
                                            }
                                            // In the older C0 layout, high speed maps to 5 and
                                            // super speed sets no level.
                                            if (propertyName.Equals("IsHighSpeed"))
                                            {
                                                iduRow["WindSpeed"] = 5;
                                            }
                                        }
                                    }
                                    if (propertyName.Equals("WindSpeedLevel"))
                                    {
                                        // As in the newer branch, a present WindSpeedLevel
                                        // overwrites any level derived from the flags in the same
                                        // pass.
                                        iduRow["WindSpeed"] = Convert.ToInt32(viewValue);
                                    }
                                    break;
                            }
                            // Filled once per call if the D0/D1x branch did not set it. The
                            // post-loop run-mode step relies on this value.
                            if (iDUTtpeEnum == null)
                            {
                                iDUTtpeEnum = iduOnlineList.Where(w => w.Address.Equals(address)).Select(s => s.IduType).FirstOrDefault();
                            }
                            // The full-heat exchanger reports four exchanger modes. They are
                            // mapped onto the same four flags as the cooling, heating, dehumidify
                            // and supply modes, so one rule after the loop serves both.
                            if (iDUTtpeEnum.HasValue && iDUTtpeEnum == IduTypeEnum.全热交换器)
                            {
                                switch (propertyName)
                                {
                                    case "FullHeatExchangerFreeCoolingMode":
                                        // A value of 1 marks the mode as active. A value that
                                        // fails Convert.ToInt32 throws and leaves the flag false.
                                        if (Convert.ToInt32(viewValue) == 1)
                                        {
                                            isReceive_SYS1BIT = true;
                                        }
                                        break;
                                    case "FullHeatExchangerExhaustMode":
                                        if (Convert.ToInt32(viewValue) == 1)
                                        {
                                            isReceive_SYS2BIT = true;
                                        }
                                        break;
                                    case "FullHeatExchangerBypassMode":
                                        if (Convert.ToInt32(viewValue) == 1)
                                        {
                                            isReceive_SYS3BIT = true;
                                        }
                                        break;
                                    case "FullHeatExchangerHeatExchangeMode":
                                        if (Convert.ToInt32(viewValue) == 1)
                                        {
                                            isReceive_CODEBIT = true;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                switch (propertyName)
                                {
                                    case "AirSupplyMode":
                                        if (Convert.ToInt32(viewValue) == 1)
                                        {
                                            isReceive_SYS1BIT = true;
                                        }
                                        break;
                                    case "DehumidificationMode":
                                        if (Convert.ToInt32(viewValue) == 1)
                                        {
                                            isReceive_SYS2BIT = true;
                                        }
                                        break;
                                    case "HeatingMode":
                                        if (Convert.ToInt32(viewValue) == 1)
                                        {
                                            isReceive_SYS3BIT = true;
                                        }
                                        break;
                                    case "CoolingMode":
                                        if (Convert.ToInt32(viewValue) == 1)
                                        {
                                            isReceive_CODEBIT = true;
                                        }
                                        break;
                                }
                            }
                            // These cases apply to both device kinds. Power feeds the post-loop
                            // step, and the other two overwrite the generic column value.
                            switch (propertyName)
                            {
                                case "Power":
                                    if (Convert.ToInt32(viewValue) == 1)
                                    {
                                        isReceive_POWER = true;
                                    }
                                    break;
                                case "IsAutoMode":
                                    if (Convert.ToInt32(viewValue) == 1)
                                    {
                                        // Only a value of 1 rewrites the column. Otherwise
                                        // IsAutoMode keeps whatever the generic assignment stored.
                                        iduRow["IsAutoMode"] = SystemCommon.GetDescription(CommonYesEnum.YES);
                                    }
                                    break;
                                case "ModeLock":
                                    // Repeats the type lookup because ModeLock may be visited
                                    // before the lookup at the top of this block had a value to
                                    // reuse.
                                    iDUTtpeEnum = iduOnlineList.Where(w => w.Address.Equals(address)).Select(s => s.IduType).FirstOrDefault();

                                    if (iDUTtpeEnum.HasValue && iDUTtpeEnum == IduTypeEnum.全热交换器)
                                    {
                                        iduRow["ModeLock"] = SystemCommon.GetDescription((LockModeHeatOldEnum)viewValue);
                                    }
                                    else
                                    {
                                        iduRow["ModeLock"] = SystemCommon.GetDescription((LockModeOtherOldEnum)viewValue);
                                    }
                                    break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // The C0 run mode is derived from bit flags. If several are set, the last one
                // checked wins, in the order: supply, second, third, then CODE. With power off, it
                // shows shutdown.
                if (entity.GetType().Name.Equals("IDU_C0"))
                {
                    // For example, power on, a non-full-heat unit, and HeatingMode and CoolingMode
                    // both 1 give the cooling description, because the CODE flag is checked last.
                    if (isReceive_POWER)//接收到开关机标志
                    {
                        if (iDUTtpeEnum.HasValue && iDUTtpeEnum == IduTypeEnum.全热交换器)
                        {
                            if (isReceive_SYS1BIT) runModel = SystemCommon.GetDescription(IduRunModeHeatEnum.送风);
                            if (isReceive_SYS2BIT) runModel = SystemCommon.GetDescription(IduRunModeHeatEnum.排风);
                            if (isReceive_SYS3BIT) runModel = SystemCommon.GetDescription(IduRunModeHeatEnum.旁通);
                            if (isReceive_CODEBIT) runModel = SystemCommon.GetDescription(IduRunModeHeatEnum.热交换);
                        }
                        else
                        {
                            if (isReceive_SYS1BIT) runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.送风);
                            if (isReceive_SYS2BIT) runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.除湿);
                            if (isReceive_SYS3BIT) runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.制热);
                            if (isReceive_CODEBIT) runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.制冷);
                        }
                    }
                    // Written for every C0 entity, so an earlier RunMode column value from the
                    // generic loop is always replaced here.
                    iduRow["RunMode"] = runModel;//运行模式赋值
                }
                if (isAdd)
                {
                    iduViewTable.Rows.Add(iduRow);
                }
            }
            catch (Exception ex)
            {
                log.Error("load the idu parameter failed.", ex);
                // The error is passed on after logging. In the receive thread it lands in that
                // loop's catch and is logged a second time.
                throw ex;
            }
        }

        /// <summary>
        /// ODU结果解析（带有十六进制）并赋值DataTable
        /// </summary>
        public override void LoadOduViewData<T>(T entity, int address)
        {
            try
            {
                // The caller's address starts at 1 while the table row key starts at 0. For
                // example, the E1 call with address 1 fills row "odu=0".
                address -= 1;
                if (entity == null)
                {
                    return;
                }
                // The base hook receives the already-adjusted zero-based address.
                OduBaseData(entity, address);

                // These outdoor fields are written even when they are not in the visible list. The
                // indoor list at the top of LoadIduViewData serves the same purpose.
                string[] notVisibilityParameters = { "Odu_fault", "OduHp", "T3", "T4", "RadiatorTemp", "HighPressure", "LowerPressure", "Sv1", "Sv2", "Sv3", "Sv4", "Sv5", "Sv6", "Sv7", "Sv8", "Sv8b", "Sv9", "St1", "St2", "St3", "ElectricAuxiliaryHeat1", "ElectricAuxiliaryHeat2", "Compressor1Frequency", "Compressor2Frequency", "WindProfile1", "WindProfile2", "OduDeviceElectronicExpansion1", "OduDeviceElectronicExpansion2", "OduDeviceElectronicExpansion3", "OduDeviceExhaustTemp1", "OduDeviceExhaustTemp2", "T6a", "T6b" };

                bool isAdd = false;
                DataRow oduRow = null;//给空行数据初始值
                // Rows are keyed by the zero-based address. Each outdoor unit therefore keeps one
                // row that is overwritten by each E1 reply.
                var rows = oduViewTable.Select(string.Format("odu='{0}'", address));
                if (rows.Count() > 0)//datatable中存在数据
                {
                    isAdd = false;
                    //修改ODU数据
                    int index = oduViewTable.Rows.IndexOf(rows[0]);
                    oduRow = oduViewTable.Rows[index];
                }
                else//datatable不存在数据
                {
                    isAdd = true;
                    oduRow = oduViewTable.NewRow();
                    oduRow["odu"] = address;
                }
                //反射获取实体类里的属性
                var entityProperties = entity.GetType().GetProperties();
                //循环属性
                foreach (var entityProperty in entityProperties)
                {
                    try
                    {
                        object viewValue = null;
                        var propertyName = entityProperty.Name;
                        //判断是否在显示字段表中，赋值给相应字段 
                        var entityParameter = oduVisibleParameters.Where(w => w.Fields.Equals(propertyName)).FirstOrDefault();
                        if (entityParameter == null && !notVisibilityParameters.Contains(propertyName))
                        {
                            continue;
                        }
                        //数据类型格式化
                        viewValue = FieldsFormat(oduVisibleParameters, propertyName, entityProperty.GetValue(entity));
                        // Enum-valued properties show their description, and everything else shows
                        // the formatted value. A failure on one property is swallowed so that the
                        // other columns are still written.
                        oduRow[propertyName] = entityProperty.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription(entityProperty.GetValue(entity) as Enum) : viewValue;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (isAdd)
                {
                    oduViewTable.Rows.Add(oduRow);
                }
            }
            catch (Exception ex)
            {
                log.Error("load the odu parameter failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// System结果解析（带有十六进制）并赋值DataTable
        /// </summary>
        public override void LoadSystemViewData<T>(T entity, int address)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                // The base hook runs for every non-null entity, even if none of its fields turn
                // out to be visible.
                SysBaseData(entity, address);
                bool isAdd = false;
                DataRow sysRow = null;//给空行数据初始值
                // E0, EA and E3 replies from the same system all write into one row keyed by the
                // system address, each filling its own columns.
                var rows = sysViewTable.Select(string.Format("sys='{0}'", address));
                if (rows.Count() > 0)//datatable中存在数据
                {
                    isAdd = false;
                    //修改系统数据
                    int index = sysViewTable.Rows.IndexOf(rows[0]);
                    sysRow = sysViewTable.Rows[index];
                }
                else//datatable不存在数据
                {
                    isAdd = true;
                    sysRow = sysViewTable.NewRow();
                    sysRow["sys"] = address;
                }
                //反射获取实体类里的属性
                var entityProperties = entity.GetType().GetProperties();
                //循环属性
                foreach (var entityProperty in entityProperties)
                {
                    try
                    {
                        object viewValue = null;
                        var propertyName = entityProperty.Name;
                        //判断是否在显示字段表中，赋值给相应字段 
                        var entityParameter = sysVisibleParameters.Where(w => w.Fields.Equals(propertyName)).FirstOrDefault();
                        // Unlike the indoor and outdoor tables, system rows show only the listed
                        // visible parameters.
                        if (entityParameter == null)
                        {
                            continue;
                        }
                        //数据类型格式化
                        viewValue = FieldsFormat(sysVisibleParameters, propertyName, entityProperty.GetValue(entity));
                        // The same description-or-formatted rule as the indoor and outdoor tables
                        // applies here.
                        sysRow[propertyName] = entityProperty.PropertyType.Name.Equals("Object") ? SystemCommon.GetDescription(entityProperty.GetValue(entity) as Enum) : viewValue;
                    }
                    catch (Exception)
                    {
                    }
                }
                if (isAdd)
                {
                    sysViewTable.Rows.Add(sysRow);
                }
            }
            catch (Exception ex)
            {
                log.Error("load the sys parameter failed.", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Sends E0 to the given system address and checks which system answered. Timeouts, a reply
        /// from another system and exceptions all return false, and exceptions are not logged.
        /// </summary>
        public override bool QuerySystemInfo(int address)
        {
            try
            {
                retryCount = 0;
                retrySend = 0;
                SerialPortServiceImpl.Instance.SerialPortService.DisposeSendQueue();
                // Device address 0 is used because E0 is a system-level query.
                var commandRequest = Encoder.BuildQueryCommandV6(address, 0, "E0");
                if (commandRequest != null)
                {
                    while (true)
                    {
                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(commandRequest.Buffer);
                        while (true)
                        {
                            var cmdResult = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                            if (cmdResult != null)
                            {
                                // Byte 5 of the reply holds the system address. A reply from any
                                // other system counts as not found.
                                int sys_addr = cmdResult.Buffer[5];
                                // For example, with address 2, a reply whose byte 5 is 1 returns
                                // false at once, without any resend, because only a timeout
                                // triggers a resend.
                                if (!sys_addr.Equals(address))
                                {
                                    return false;
                                }
                                else
                                {
                                    return true;
                                }
                            }
                            if (retryCount >= queryRetryMax)
                                break;
                            Thread.Sleep(retryTimeout);
                            retryCount++;
                        }
                        //如果是因为重试完成，而还没有返回结果，则重新发送
                        if (retrySend < sendRetryMax)
                        {
                            retryCount = 0;
                            retrySend++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region 显示数据逻辑处理

        /// <summary>
        /// 加载数据到数据池，开启发送数据的线程
        /// </summary>
        public override void StartTxThread(bool remote = false)
        {
            try
            {
                // Repeated calls are ignored while polling is running. The caller must clear
                // pollingStatus before restarting.
                if (pollingStatus)
                {
                    return;
                }
                // Set before the workers start, so a second call made while these threads are
                // starting returns early.
                pollingStatus = true;
                // Protocol detection and D8 polling start fresh each run. The first D1 sweep and
                // the E0 replies decide them again.
                ProtocolConfirm = false;
                isSendD8 = false;
                // ClearOldData receives the Single_FunctionEnable setting directly as its flag.
                if (SystemInfo.Instance.Single_FunctionEnable)
                {
                    ClearOldData(true);
                }
                else
                {
                    ClearOldData(false);
                }
                // Frame numbering continues from the highest frame stored, so new records never
                // reuse an existing frame number.
                frameNumber = sys_E0_DAL.GetMaxFrames() + 1;


                // The old list is cleared and then replaced with a new one, so any code still
                // holding the old reference sees it empty.
                if (intermediateVariableProtocolCommandEntities != null && intermediateVariableProtocolCommandEntities.Count > 0)
                {
                    intermediateVariableProtocolCommandEntities.Clear();
                }
                intermediateVariableProtocolCommandEntities = new List<IntermediateVariableProtocolCommandEntity>();

                //接收
                threadReceiveReport = new Thread(ReceiveReportThread)
                {
                    IsBackground = true
                };
                threadReceiveReport.Start();
                //保存
                saveDataTokenSource = new CancellationTokenSource();
                // The token is checked inside SaveData's loop. Cancelling saveDataTokenSource ends
                // the save worker at its next pass.
                Task task = Task.Run(SaveData, saveDataTokenSource.Token);
                // In remote mode, only the receive and save workers run, and no commands are sent
                // from here.
                if (!remote)
                {
                    //发送
                    threadSendCommand = new Thread(SendCommandThread)
                    {
                        IsBackground = true
                    };
                    // Started with a null argument, which SendCommandThread does not use.
                    threadSendCommand.Start(null);
                    base.StartTxThread(false);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 发送命令线程,单机版
        /// </summary>
        /// <param name="param"></param>
        private void SendCommandThread(object param)
        {
            // The full 64-address sweep runs only on the first pass. Later passes query only units
            // already known to be online.
            bool first = true;
            // The loop has no break or return. It runs for as long as the background thread lives.
            while (true)
            {
                try
                {
                    CommandRequest commandRequest;
                    // Configuration is read at the start of each pass, so a change to the system
                    // address or the polling switches takes effect from the next pass.
                    int systemAddr = SystemInfo.Instance.SystemAddress;
                    // While intermediate-variable polling is on, this thread sends only their
                    // pages (else branch below). The frame counter still advances.
                    if (!SystemInfo.Instance.IsPollTheIntermediateVariable)
                    {
                        //DEBUG功能关闭，则开启询问系统级信息
                        if (!SystemInfo.Instance.Single_FunctionEnable)
                        {
                            //E0
                            commandRequest = Encoder.BuildQueryCommandV6(systemAddr, 0, "E0");
                            // The status comes from the first configured entry for E0. A missing
                            // entry gives null, and SendCommand then still sends.
                            SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals("E0")).FirstOrDefault()?.Status);
                            //EA
                            commandRequest = Encoder.BuildQueryCommandV6(systemAddr, 0, "EA");
                            SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals("EA")).FirstOrDefault()?.Status);
                            //E3 不适用于老外机
                            if (oduTypeEnum != model.enums.v6.OduTypeEnum.老外机)
                            {
                                commandRequest = Encoder.BuildQueryCommandV6(systemAddr, 0, "E3");
                                SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals("E3")).FirstOrDefault()?.Status);
                            }
                        }

                        //E1
                        while (true)
                        {
                            try
                            {
                                // oduOnLineIndex is rebuilt by the receive thread on every E0
                                // reply. An E0 reply handled during this loop changes the list
                                // while it is being enumerated.
                                foreach (var item in oduOnLineIndex)
                                {
                                    // Indexes in oduOnLineIndex start at 0, while E1 addresses
                                    // start at 1. For example, index 0 is queried at address 1.
                                    commandRequest = Encoder.BuildQueryCommandV6(systemAddr, item + 1, "E1");
                                    SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals("E1")).FirstOrDefault()?.Status);
                                }
                                break;
                            }
                            catch (Exception ex)
                            {
                                // This HResult means the online list changed during enumeration.
                                // The E1 pass then restarts from the first unit.
                                if (ex.HResult == -2146233079)
                                {
                                    log.Info(@"Send OduRetry.", ex);
                                    continue;
                                }
                                // Any other exception ends the E1 step for this pass only. The
                                // indoor queries below still run.
                                break;
                            }
                        }

                        bool sendPartD0 = false;
                        // The sweep is tied to first, so if Single_FunctionEnable is on during the
                        // first pass, the sweep is put off until a pass runs with it off.
                        if (!SystemInfo.Instance.Single_FunctionEnable && first)
                        {
                            // Each of the 64 sends waits for a reply pulse or the poll timeout. A
                            // silent address therefore costs a full PollTimeOut.
                            for (int i = 0; i < 64; i++)
                            {
                                //D1
                                commandRequest = Encoder.BuildQueryCommandV6(systemAddr, i, "D1");
                                SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals("D1")).FirstOrDefault()?.Status);
                            }
                            //有D1返回，则不发送C1
                            if (!ProtocolConfirm)
                            {
                                for (int i = 0; i < 64; i++)
                                {
                                    //C1解析
                                    commandRequest = Encoder.BuildQueryCommandV6(systemAddr, i, "C1");
                                    SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals("C1")).FirstOrDefault()?.Status);
                                }
                            }
                            first = false;
                            // Marks this pass as the sweep pass. The per-unit loop then skips its
                            // D1/C1 query, because every address was just asked.
                            sendPartD0 = true;
                        }

                        // After the first sweep, each known unit gets D1/C1, an optional D2, D0/C0
                        // and an optional D8. The D1/C1 step is skipped only in the pass that just
                        // swept.
                        foreach (var item in iduOnlineList)
                        {
                            if (!sendPartD0)
                            {
                                //D1或C1
                                commandRequest = Encoder.BuildQueryCommandV6(systemAddr, item.Address, newOldProtocolCommand1);
                                SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals(newOldProtocolCommand1)).FirstOrDefault()?.Status);
                            }
                            //D2解析
                            if (item.IduType.Equals(IduTypeEnum.高温水力模块))
                            {
                                commandRequest = Encoder.BuildQueryCommandV6(systemAddr, item.Address, "D2");
                                SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals("D2")).FirstOrDefault()?.Status);
                            }
                            //D0或C0
                            commandRequest = Encoder.BuildQueryCommandV6(systemAddr, item.Address, newOldProtocolCommand2);
                            SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals(newOldProtocolCommand2)).FirstOrDefault()?.Status);
                            //D8
                            if (isSendD8)
                            {
                                commandRequest = Encoder.BuildQueryCommandV6(systemAddr, item.Address, "D8");
                                SendCommand(commandRequest, systemProtocolCommands.Where(w => w.Command.Equals("D8")).FirstOrDefault()?.Status);
                            }

                        }
                    }
                    else
                    {
                        // Intermediate-variable pages are always sent, without a status check, and
                        // each is converted from its stored form to an integer page number.
                        foreach (var page in intermediateVariableHandler.GetRollPolingParameterPage())
                        {
                            SendCommand(Encoder.BuildQueryCommandIntermediateVariable(Convert.ToInt32(page)), true);
                        }
                    }
                    // One frame number covers a full pass over all queried devices. SaveData gives
                    // every record with the same frame number a single timestamp.
                    frameNumber++;
                }
                catch (Exception ex)
                {
                    // This HResult is swallowed without logging, and the loop continues with the
                    // next pass.
                    if (ex.HResult == -2146233040)
                    {
                        continue;
                    }
                    // Other failures are logged, and the loop starts a new pass immediately. The
                    // failed pass's remaining commands are not resent.
                    log.Info(@"Send command failed.", ex);
                }
            }
        }
        /// <summary>
        /// 发送命令
        /// </summary>
        /// <param name="commandRequest">命令对象</param>
        /// <param name="status">如果为null或true，则发送，否则不发送。</param>
        private void SendCommand(CommandRequest commandRequest, bool? status)
        {
            try
            {
                // A null status means the command has no configuration entry. That case is treated
                // the same as enabled.
                if (status == true || status == null)
                {
                    // A null request is skipped with no wait. A missing encoding therefore costs
                    // no time in the pass.
                    if (commandRequest != null)
                    {
                        //发送命令
                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(commandRequest.Buffer);
                        // Blocks this thread until the receive thread pulses the lock or the poll
                        // timeout runs out. This keeps at most one command waiting on the line at
                        // a time.
                        WaitLock(SystemInfo.Instance.PollTimeOut);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown to SendCommandThread's loop, where it ends the current pass.
                throw ex;
            }
        }

        /// <summary>
        /// 接收数据线程
        /// </summary>
        private void ReceiveReportThread()
        {
            // A one-millisecond sleep on each pass keeps this loop from spinning a core when no
            // response is queued.
            while (true)
            {
                // result is shared by the D2 and C1 branches. Resetting it on each read keeps an
                // earlier frame's entity from being reused.
                BaseEntity result = null;
                Thread.Sleep(1);
                try
                {
                    CommandResponse commandResult = SerialPortServiceImpl.Instance.SerialPortService.GetCommandResponse();
                    if (commandResult != null)
                    {
                        // An empty buffer is skipped before the lock below. The sender then waits
                        // out its full poll timeout for that command.
                        if (commandResult.Buffer.Length > 0)
                        {
                            //获取到V6协议命令类型 
                            int key = commandResult.Buffer[1];
                            //获取室内机地址;
                            int e_idu_addr = commandResult.Buffer[4];
                            //获取室外机地址
                            int e_odu_addr = (commandResult.Buffer[4] & 0x0f);
                            //获取系统地址
                            int e_sys_addr = commandResult.Buffer[5];
                            // A break inside any case leaves only the switch. The pulse after it
                            // still runs, so failed decodes also release the waiting sender.
                            switch (key)
                            {
                                #region 系统
                                //E0
                                case (byte)ProtocolCommandEnum.Query_E0:
                                    // The decode result overwrites the field. If it is null, this
                                    // reply adds no view row and no record.
                                    sys_E0 = DecoderV6.Decoder_E0(commandResult.Buffer);
                                    if (sys_E0 == null)
                                    {
                                        break;
                                    }
                                    //解析数据进行显示,室内机地址由系统测试指令返回
                                    LoadSystemViewData(sys_E0, e_sys_addr);
                                    //解析室外机数据
                                    LoadOduInfo(sys_E0, e_odu_addr + 1, key.ToString("X2"));

                                    //解析是否存在室外机在线
                                    oduOnLineIndex.Clear();
                                    // The list is cleared and refilled from the four flags on
                                    // every E0 reply, so the E1 step follows the latest E0.
                                    if (sys_E0.Is_odu_online_0)
                                    {
                                        oduOnLineIndex.Add(0);
                                    }
                                    if (sys_E0.Is_odu_online_1)
                                    {
                                        oduOnLineIndex.Add(1);
                                    }
                                    if (sys_E0.Is_odu_online_2)
                                    {
                                        oduOnLineIndex.Add(2);
                                    }
                                    if (sys_E0.Is_odu_online_3)
                                    {
                                        oduOnLineIndex.Add(3);
                                    }
                                    // D8 polling is switched on only while the last E0 reports a
                                    // heat-recovery machine. It is re-evaluated on every E0 reply.
                                    if ((sys_E0.NewHeatRecoveryMachine == 1) || (sys_E0.HeatRecoveryMachine == 1))
                                    {
                                        isSendD8 = true;
                                    }
                                    else
                                    {
                                        isSendD8 = false;
                                    }
                                    // Each record is stamped with the send thread's current frame
                                    // number, which groups it with the other replies of the same
                                    // pass.
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        Data = sys_E0
                                    });
                                    break;
                                //系统EA
                                case (byte)ProtocolCommandEnum.Query_EA:
                                    // EA updates only the system view and the save queue. It
                                    // touches no online list.
                                    sys_EA = DecoderV6.Decoder_EA(commandResult.Buffer);
                                    if (sys_EA == null)
                                    {
                                        break;
                                    }
                                    //解析数据进行显示,室内机地址由系统测试指令返回
                                    LoadSystemViewData(sys_EA, e_sys_addr);
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        Data = sys_EA
                                    });
                                    break;
                                //E3
                                case (byte)ProtocolCommandEnum.Query_E3:
                                    // E3 is handled the same way as EA. The send thread does not
                                    // request it for 老外机.
                                    sys_E3 = DecoderV6.Decoder_E3(commandResult.Buffer);
                                    if (sys_E3 == null)
                                    {
                                        break;
                                    }
                                    //解析数据进行显示,室内机地址由系统测试指令返回
                                    LoadSystemViewData(sys_E3, e_sys_addr);
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        Data = sys_E3
                                    });
                                    break;
                                #endregion

                                #region Odu
                                //E1
                                case (byte)ProtocolCommandEnum.Query_E1:
                                    // Decoded with the outdoor type field, so the layout matches
                                    // what oduTypeEnum selects.
                                    odu_E1 = DecoderV6.Decoder_E1(commandResult.Buffer, oduTypeEnum);
                                    if (odu_E1 == null)
                                    {
                                        break;
                                    }
                                    //解析故障代码
                                    if (!odu_E1.Odu_fault.Equals("--"))
                                    {
                                        faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                        {
                                            Serialport = SystemInfo.Instance.PracticalPortName,
                                            FaultCode = odu_E1.Odu_fault,
                                            FaultByte = "bit7:" + commandResult.Buffer[7].ToString("X2") + ";bit8:" + commandResult.Buffer[8].ToString("X2"),
                                            SystemAddress = e_sys_addr.ToString(),
                                            DeviceAddress = e_odu_addr.ToString(),
                                            DeviceType = DeviceTypeEnum.ODU,
                                            FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                        });
                                    }
                                    //解析数据进行显示
                                    LoadOduViewData(odu_E1, e_odu_addr);
                                    LoadOduInfo(odu_E1, e_odu_addr, key.ToString("X2"));
                                    //解析数据类存放在内存中
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        Data = odu_E1
                                    });
                                    break;
                                #endregion

                                #region Idu
                                //D0
                                case (byte)ProtocolCommandEnum.Query_D0:
                                    // The decoder receives the online entry for this address, or
                                    // null if the unit has not registered yet.
                                    idu_D0 = DecoderV6.Decoder_D0(commandResult.Buffer, iduOnlineList.Where(w => w.Address.Equals(e_idu_addr)).FirstOrDefault());
                                    if (idu_D0 == null)
                                    {
                                        break;
                                    }
                                    //解析故障代码
                                    if (!idu_D0.IduFaultCode.Equals("--"))
                                    {
                                        faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                        {
                                            Serialport = SystemInfo.Instance.PracticalPortName,
                                            FaultCode = idu_D0.IduFaultCode,
                                            FaultByte = "bit15:" + commandResult.Buffer[15].ToString("X2"),
                                            SystemAddress = e_sys_addr.ToString(),
                                            DeviceAddress = e_idu_addr.ToString(),
                                            DeviceType = DeviceTypeEnum.IDU,
                                            FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                        });
                                    }
                                    //解析数据进行显示
                                    LoadIduViewData(idu_D0, e_idu_addr);
                                    LoadIduInfo(idu_D0, e_idu_addr, key.ToString("X2"));
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        Data = idu_D0
                                    });
                                    break;
                                //D1
                                case (byte)ProtocolCommandEnum.Query_D1:
                                    // A D1 reply confirms the newer protocol. The send loop then
                                    // skips the C1 sweep, and the per-unit command pair is
                                    // switched back to D1/D0.
                                    ProtocolConfirm = true;
                                    newOldProtocolCommand1 = "D1";
                                    newOldProtocolCommand2 = "D0";
                                    // The protocol flags are set before decoding, so even a D1
                                    // reply that fails to decode confirms the newer protocol.
                                    idu_D1 = DecoderV6.Decoder_D1(commandResult.Buffer);
                                    if (idu_D1 == null)
                                    {
                                        break;
                                    }
                                    // An indoor unit is registered only the first time it answers.
                                    // Later D1 replies do not refresh its fan or device type.
                                    var entity = iduOnlineList_Practical.Where(w => w.Address.Equals(e_idu_addr)).FirstOrDefault();
                                    if (entity == null)
                                    {
                                        OnLineIdu item = new OnLineIdu();
                                        item.Address = e_idu_addr;
                                        // The fan and device types are cast straight from the
                                        // decoded numbers. Later decoders and views compare
                                        // against these stored values.
                                        item.FanType = (FanSpeedTypeEnum)idu_D1.IduFanSpeedType;
                                        item.IduType = (IduTypeEnum)idu_D1.IduDeviceType;
                                        iduOnlineList_Practical.Add(item);

                                        OnLineIdu idu = iduOnlineList.Where(w => w.Address.Equals(e_idu_addr)).FirstOrDefault();
                                        if (idu == null)
                                        {
                                            // The same item object is placed in both lists, so a
                                            // later change to it is seen through both.
                                            iduOnlineList.Add(item);
                                        }
                                        else
                                        {
                                            // Replaces any entry at that address, for example one
                                            // left by GetIduOnLineInfo that has no type, with the
                                            // entry carrying the decoded type.
                                            iduOnlineList.Remove(idu);
                                            iduOnlineList.Add(item);
                                        }
                                    }
                                    //解析数据进行显示
                                    LoadIduViewData(idu_D1, e_idu_addr);
                                    LoadIduInfo(idu_D1, e_idu_addr, key.ToString("X2"));
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        Data = idu_D1
                                    });
                                    break;
                                //D2
                                case (byte)ProtocolCommandEnum.Query_D2:
                                    // Stays "--" when the matching decoder returns null, so no
                                    // fault is queued for a failed decode.
                                    string acqTypeCode = "--";
                                    // Byte 7 holds the device type that selects the D2 decoder.
                                    // The same byte is stored as IduType so that SaveData casts to
                                    // the matching class.
                                    switch (commandResult.Buffer[7])
                                    {
                                        //全热交换器
                                        case (byte)IduTypeEnum.全热交换器:
                                            idu_D2_FullHeat = DecoderV6.Decoder_D2_FullHeat(commandResult.Buffer);
                                            if (idu_D2_FullHeat == null)
                                            {
                                                break;
                                            }
                                            result = idu_D2_FullHeat;
                                            acqTypeCode = idu_D2_FullHeat.IduFaultCode;
                                            break;
                                        case (byte)IduTypeEnum.加湿器:
                                            //加湿
                                            idu_D2_Humidification = DecoderV6.Decoder_D2_Humidification(commandResult.Buffer);
                                            if (idu_D2_Humidification == null)
                                            {
                                                break;
                                            }
                                            result = idu_D2_Humidification;
                                            acqTypeCode = idu_D2_Humidification.IduFaultCode;
                                            break;
                                        case (byte)IduTypeEnum.高温水力模块:
                                            //高温水力模块
                                            idu_D2_Hydraulic = DecoderV6.Decoder_D2_Hydraulic(commandResult.Buffer);
                                            if (idu_D2_Hydraulic == null)
                                            {
                                                break;
                                            }
                                            result = idu_D2_Hydraulic;
                                            acqTypeCode = idu_D2_Hydraulic.IduFaultCode;
                                            break;
                                        default:
                                            //D2其他(1匹机组 D2协议，模式带0x00)
                                            idu_D2_Other = DecoderV6.Decoder_D2_Other(commandResult.Buffer);
                                            if (idu_D2_Other == null)
                                            {
                                                break;
                                            }
                                            result = idu_D2_Other;
                                            acqTypeCode = idu_D2_Other.IduFaultCode;
                                            break;
                                    }
                                    //解析故障代码
                                    if (!acqTypeCode.Equals("--"))
                                    {
                                        faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                        {
                                            Serialport = SystemInfo.Instance.PracticalPortName,
                                            FaultCode = acqTypeCode,
                                            FaultByte = "bit8:" + commandResult.Buffer[8].ToString("X2") + ";bit9:" + commandResult.Buffer[9].ToString("X2"),
                                            SystemAddress = e_sys_addr.ToString(),
                                            DeviceAddress = e_idu_addr.ToString(),
                                            DeviceType = DeviceTypeEnum.IDU,
                                            FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                        });
                                    }
                                    //解析数据进行显示
                                    if (result != null)
                                    {
                                        // Only a decoded entity is shown. The view and status
                                        // methods would return early on null anyway.
                                        LoadIduViewData(result, e_idu_addr);
                                        LoadIduInfo(result, e_idu_addr, key.ToString("X2"));
                                    }
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        IduType = (IduTypeEnum)(int)commandResult.Buffer[7],
                                        Data = result
                                    });
                                    break;
                                #endregion

                                #region 主机D8
                                //D8
                                case (byte)ProtocolCommandEnum.Query_D8:
                                    ms_D8 = DecoderV6.Decoder_D8(commandResult.Buffer);
                                    if (ms_D8 == null)
                                    {
                                        break;
                                    }
                                    //存储主机数据
                                    if (!msOnLineIndex_Practical.Contains(ms_D8.MsAddress.GetValueOrDefault()))
                                    {
                                        msOnLineIndex_Practical.Add(ms_D8.MsAddress.GetValueOrDefault());
                                    }
                                    //解析数据进行显示
                                    LoadIduViewData(ms_D8, e_idu_addr);
                                    LoadIduInfo(ms_D8, e_idu_addr, key.ToString("X2"));
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        Data = ms_D8
                                    });
                                    break;
                                #endregion
                                #region B0
                                //协议类型不明确，需要进行协议判断类靠D1x或C1/C2/C3功能，在进行存储和辨别使用B0进行存储
                                case (byte)ProtocolCommandEnum.Query_C0:
                                    idu_C0 = DecoderV6.Decoder_C0(commandResult.Buffer, iduOnlineList.Where(w => w.Address.Equals(e_idu_addr)).FirstOrDefault());
                                    if (idu_C0 == null)
                                    {
                                        // When the C0 decoder returns null, the frame is handled
                                        // as a parameter-page reply. Byte 2 gives the page number,
                                        // which selects which configured parameters to decode.
                                        int page = commandResult.Buffer[2];
                                        // Only configured parameters whose page matches byte 2 are
                                        // passed to the decoder. A page with no configured
                                        // parameters still reaches the decoder with an empty list.
                                        var entities = DecoderIntermediateVariable.Decoder_IntermediateVariable(commandResult.Buffer, intermediateVariableHandler.GetParameterEntities.Where(w => w.ParametersPage.Equals(page)).ToList());
                                        if (entities == null)
                                        {
                                            break;
                                        }
                                        // The handler receives the decoded values before they are
                                        // queued, so its display is updated ahead of the database
                                        // write.
                                        intermediateVariableHandler.SetIntermediateVariableDatas(entities);
                                        //解析数据进行显示
                                        dataSaveQueueLists.Enqueue(
                                        new DataSaveQueueList()
                                        {
                                            Keys = (int)ProtocolCommandEnum.Query_IntermediateCommand,
                                            Frames = frameNumber,
                                            Data = entities
                                        });

                                        // Only parameters with one of these four exact names are
                                        // logged as faults. The value "0" means no fault.
                                        foreach (var item in entities.Where(w => w.ParametersName.Equals("故障") || w.ParametersName.Equals("故障代码") || w.ParametersName.Equals("故障代码(当前)") || w.ParametersName.Equals("当前故障")))
                                        {
                                            if (!item.Value.Equals("0"))
                                            {
                                                faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                                {
                                                    ParametersPage = item.ParametersPage,
                                                    Serialport = SystemInfo.Instance.PracticalPortName,
                                                    FaultName = item.ParametersName,
                                                    FaultCode = item.Value,
                                                    DeviceType = DeviceTypeEnum.VAR,
                                                    FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                                });
                                            }
                                        }

                                        // Receive counts are kept per page, keyed by the page
                                        // number as a string, in the list that StartTxThread
                                        // replaces on each start.
                                        var commandEntity = intermediateVariableProtocolCommandEntities.FirstOrDefault(f => f.Command.Equals(page.ToString()));

                                        //如果没有, 加入
                                        if (commandEntity == null)
                                        {
                                            commandEntity = new IntermediateVariableProtocolCommandEntity()
                                            {
                                                Command = page.ToString(),
                                                Receive = 1
                                            };
                                            intermediateVariableProtocolCommandEntities.Add(commandEntity);
                                        }
                                        //增加 接收 次数
                                        else
                                        {
                                            commandEntity.Receive++;
                                        }
                                        if (commandEntity != null)
                                        {
                                            // The key is the page number followed by "received",
                                            // for example "12received". It holds the running
                                            // receive count for that page.
                                            commandSendReceived[page.ToString() + "received"] = commandEntity.Receive;
                                        }

                                        var indicationHint = intermediateVariableIndicationHint.FirstOrDefault(f => f.Page.Equals(page));
                                        if (indicationHint != null)
                                        {
                                            // The received length is the whole frame minus five
                                            // bytes. For example, a 45-byte frame is compared with
                                            // an expected ByteLen of 40.
                                            int receciveLen = commandResult.Buffer.Length - 5;
                                            int expectedLen = indicationHint.ByteLen;
                                            // HintState is set on the first mismatch and is never
                                            // cleared here, so each page is reported at most once
                                            // per hint entry.
                                            if (!indicationHint.HintState && receciveLen != expectedLen)
                                            {
                                                indicationHint.HintState = true;
                                                backend.model.System.NotifyEntity notify = new backend.model.System.NotifyEntity()
                                                {
                                                    Content = $"参数页{page} 实际接收长度({receciveLen})与期望长度({expectedLen})不匹配!",
                                                    Source = "中间变量",
                                                    DateTime = DateTime.Now
                                                };
                                                // The mismatch notice is written straight to the
                                                // notification store from the receive thread, after
                                                // HintState is set.
                                                backend.dal.System.NotifyDAL.Instance.Insert(notify);
                                            }
                                        }
                                        break;
                                    }
                                    // The idu_C0 system address is taken from the configured
                                    // SystemAddress, not from byte 5 of the frame.
                                    if (!idu_C0.IduFaultCode.Equals("--"))
                                    {
                                        faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                        {
                                            Serialport = SystemInfo.Instance.PracticalPortName,
                                            FaultCode = idu_C0.IduFaultCode,
                                            FaultByte = "bit22:" + commandResult.Buffer[22].ToString("X2") + ";bit23:" + commandResult.Buffer[23].ToString("X2"),
                                            SystemAddress = SystemInfo.Instance.SystemAddress.ToString(),
                                            DeviceAddress = e_idu_addr.ToString(),
                                            DeviceType = DeviceTypeEnum.IDU,
                                            FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                        });
                                    }
                                    //解析数据进行显示
                                    LoadIduViewData(idu_C0, e_idu_addr);
                                    // C0 and C1 pass false for the last argument, while D0, D1, D2
                                    // and D8 use the default.
                                    LoadIduInfo(idu_C0, e_idu_addr, key.ToString("X2"), false);
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        Data = idu_C0
                                    });
                                    break;
                                #endregion
                                #region B1
                                // The pair is switched before the decode, so a C1 frame that fails
                                // to decode still moves polling to C1/C0.
                                case (byte)ProtocolCommandEnum.Query_C1:
                                    // A C1 reply switches the per-unit command pair to the older
                                    // C1/C0 protocol. A later D1 reply switches it back.
                                    newOldProtocolCommand1 = "C1";
                                    newOldProtocolCommand2 = "C0";
                                    IduTypeEnum? iDUTtpeEnum = null;
                                    FanSpeedTypeEnum? fanSpeedTypeEnum = null;
                                    // Byte 26 holds the device type in a C1 reply. It is stored as
                                    // IduType so that SaveData picks the matching C1 class.
                                    switch (commandResult.Buffer[26])
                                    {
                                        case (byte)IduTypeEnum.加湿器:
                                            //加湿
                                            idu_C1_Humidify = DecoderV6.Decoder_C1_Humidify(commandResult.Buffer);
                                            if (idu_C1_Humidify == null)
                                            {
                                                break;
                                            }
                                            // The humidify and hydraulic branches set only the
                                            // device type. Their registered entry keeps a null fan
                                            // type.
                                            iDUTtpeEnum = (IduTypeEnum)idu_C1_Humidify.IduDeviceType.Value;
                                            result = idu_C1_Humidify;
                                            // This branch logs a fault whenever the code is
                                            // non-empty. It does not compare with "--" as the
                                            // other decoders do.
                                            if (!string.IsNullOrEmpty(idu_C1_Humidify.IduFaultCode.ToString()))
                                            {
                                                faultDataSaveQueueLists.Enqueue(new DeviceFaultInfo
                                                {
                                                    Serialport = SystemInfo.Instance.PracticalPortName,
                                                    FaultCode = idu_C1_Humidify.IduFaultCode.ToString(),
                                                    FaultByte = "bit21:" + commandResult.Buffer[21].ToString("X2"),
                                                    SystemAddress = e_sys_addr.ToString(),
                                                    DeviceAddress = e_idu_addr.ToString(),
                                                    DeviceType = DeviceTypeEnum.IDU,
                                                    FaultDateTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                                                });
                                            }
                                            break;
                                        case (byte)IduTypeEnum.高温水力模块:
                                            //高温水力模块
                                            idu_C1_Hydraulic = DecoderV6.Decoder_C1_Hydraulic(commandResult.Buffer);
                                            if (idu_C1_Hydraulic == null)
                                            {
                                                break;
                                            }
                                            iDUTtpeEnum = (IduTypeEnum)idu_C1_Hydraulic.IduDeviceType.Value;
                                            result = idu_C1_Hydraulic;
                                            break;
                                        default:
                                            //C1其他(1匹机组 C1协议，模式带0x00)
                                            idu_C1_Other = DecoderV6.Decoder_C1_Other(commandResult.Buffer);
                                            if (idu_C1_Other == null)
                                            {
                                                break;
                                            }
                                            // Only the "other" layout supplies a fan-speed type,
                                            // which the three-speed display logic reads through
                                            // iduOnlineList.
                                            iDUTtpeEnum = (IduTypeEnum)idu_C1_Other.IduDeviceType;
                                            fanSpeedTypeEnum = (FanSpeedTypeEnum)idu_C1_Other.IduFanSpeedType;
                                            result = idu_C1_Other;
                                            break;
                                    }
                                    if (result == null)
                                    {
                                        // A failed decode stops here, before registration and
                                        // queueing. The pulse after the switch still runs.
                                        break;
                                    }
                                    // Registration works as in the D1 case: first reply only, and
                                    // an entry at the same address in iduOnlineList is replaced.
                                    var e = iduOnlineList_Practical.Where(w => w.Address.Equals(e_idu_addr)).FirstOrDefault();
                                    if (e == null)
                                    {
                                        OnLineIdu item = new OnLineIdu();
                                        item.Address = e_idu_addr;
                                        item.FanType = fanSpeedTypeEnum;
                                        item.IduType = iDUTtpeEnum;
                                        iduOnlineList_Practical.Add(item);

                                        OnLineIdu idu = iduOnlineList.Where(w => w.Address.Equals(e_idu_addr)).FirstOrDefault();
                                        if (idu == null)
                                        {
                                            iduOnlineList.Add(item);
                                        }
                                        else
                                        {
                                            iduOnlineList.Remove(idu);
                                            iduOnlineList.Add(item);
                                        }
                                    }
                                    //解析数据进行显示
                                    LoadIduViewData(result, e_idu_addr);
                                    LoadIduInfo(result, e_idu_addr, key.ToString("X2"), false);
                                    dataSaveQueueLists.Enqueue(
                                    new DataSaveQueueList()
                                    {
                                        Keys = key,
                                        Frames = frameNumber,
                                        IduType=(IduTypeEnum)(int)commandResult.Buffer[26],
                                        Data = result
                                    });
                                    break;
                                #endregion
                            }
                            // Monitor.Pulse must be called while holding the lock. It wakes one
                            // waiting thread, and a pulse sent when no thread is waiting is not
                            // kept for later.
                            lock (lockSendCommand)
                            {
                                // Releases the send thread from its wait after one command, so the
                                // next command goes out as soon as a reply is handled rather than
                                // after the full poll timeout.
                                Monitor.Pulse(lockSendCommand);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ex.HResult == -2146233040)
                    {
                        continue;
                    }
                    // Errors from decoding or the view methods are logged, and the loop moves on
                    // to the next response. For that reply no pulse is sent, so the sender waits
                    // out its timeout.
                    log.Error(ex);
                }
            }
        }
        
        /// <summary>
        /// 执行保存数据
        /// </summary>
        public void SaveData()
        {
            // Starts at 0, so the first dequeued record gets a fresh timestamp unless its frame
            // number is 0.
            int frames = 0;
            DateTime createDateTime = new DateTime();
            while (true)
            {
                // One record is taken per pass after a short sleep, so a large backlog drains one
                // record at a time.
                Thread.Sleep(1);
                // The token is checked here inside the loop. Cancelling before Task.Run starts
                // only stops the task from being scheduled.
                if (saveDataTokenSource.IsCancellationRequested)
                {
                    // Cancellation is the only exit from this loop. Records still queued at that
                    // point stay in the queue.
                    log.Info("Cancel save the data in v6 handler.");
                    return;
                }
                // While an export is running, the queue is left alone so it keeps growing. Saving
                // resumes when the flag clears.
                if (isStopSaveData)
                {
                    log.Debug("Current is running export data in v6 handler.");
                    continue;
                }
                try
                {
                    if (dataSaveQueueLists?.Count > 0)
                    {
                        // TryDequeue can come back empty even after the count check, in which case
                        // the pass does nothing.
                        if (dataSaveQueueLists.TryDequeue(out DataSaveQueueList result))
                        {
                            //不相同，则赋值，否则不赋值
                            if (frames != result.Frames)
                            {
                                // For example, records of frames 7, 7 and 8 in a row get the
                                // timestamps T, T and T′. All replies of one polling pass
                                // therefore share the time of their first saved record.
                                createDateTime = DateTime.Now;
                            }
                            // The key sets the runtime type of Data. If the key and the payload
                            // type disagree, the cast throws and the record is dropped in the
                            // catch below.
                            switch (result.Keys)
                            {
                                //系统
                                case (int)ProtocolCommandEnum.Query_E0:
                                    // Each branch stamps the record with the shared timestamp and
                                    // its frame number just before handing it to the matching
                                    // singleton.
                                    var _sys_E0 = (model.v6.SYS_E0)result.Data;
                                    _sys_E0.CreateDateTime = createDateTime;
                                    _sys_E0.DataFrames = result.Frames;
                                    sys_E0_DAL.Save(_sys_E0);
                                    break;
                                case (int)ProtocolCommandEnum.Query_E3:
                                    var _sys_E3 = (model.v6.SYS_E3)result.Data;
                                    _sys_E3.CreateDateTime = createDateTime;
                                    _sys_E3.DataFrames = result.Frames;
                                    sys_E3_DAL.Save(_sys_E3);
                                    break;
                                case (int)ProtocolCommandEnum.Query_EA:
                                    var _sys_EA = (model.v6.SYS_EA)result.Data;
                                    _sys_EA.CreateDateTime = createDateTime;
                                    _sys_EA.DataFrames = result.Frames;
                                    sys_EA_DAL.Save(_sys_EA);
                                    break;
                                //室外机
                                case (int)ProtocolCommandEnum.Query_E1:
                                    var _odu_E1 = (model.v6.ODU_E1)result.Data;
                                    _odu_E1.CreateDateTime = createDateTime;
                                    _odu_E1.DataFrames = result.Frames;
                                    odu_E1_DAL.Save(_odu_E1);
                                    break;
                                //室内机
                                case (int)ProtocolCommandEnum.Query_C0:
                                    var _idu_C0 = (model.v6.IDU_C0)result.Data;
                                    _idu_C0.CreateDateTime = createDateTime;
                                    _idu_C0.DataFrames = result.Frames;
                                    idu_C0_DAL.Save(_idu_C0);
                                    break;
                                case (int)ProtocolCommandEnum.Query_C1:
                                    // The nested switch relies on the IduType that the receive
                                    // thread copied from byte 26. Any unlisted type is treated as
                                    // the C1 "other" class.
                                    switch (result.IduType)
                                    {
                                        case IduTypeEnum.加湿器:
                                            var _iDU_C1_Humidify = (model.v6.IDU_C1_Humidify)result.Data;
                                            _iDU_C1_Humidify.CreateDateTime = createDateTime;
                                            _iDU_C1_Humidify.DataFrames = result.Frames;
                                            iDU_C1_Humidify_DAL.Save(_iDU_C1_Humidify);
                                            break;
                                        case IduTypeEnum.高温水力模块:
                                            var _iDU_C1_Hydraulic = (model.v6.IDU_C1_Hydraulic)result.Data;
                                            _iDU_C1_Hydraulic.CreateDateTime = createDateTime;
                                            _iDU_C1_Hydraulic.DataFrames = result.Frames;
                                            iDU_C1_Hydraulic_DAL.Save(_iDU_C1_Hydraulic);
                                            break;
                                        default:
                                            var _iDU_C1_Other = (model.v6.IDU_C1_Other)result.Data;
                                            _iDU_C1_Other.CreateDateTime = createDateTime;
                                            _iDU_C1_Other.DataFrames = result.Frames;
                                            iDU_C1_Other_DAL.Save(_iDU_C1_Other);
                                            break;
                                    }
                                    break;
                                case (int)ProtocolCommandEnum.Query_D0:
                                    var _idu_D0 = (model.v6.IDU_D0)result.Data;
                                    _idu_D0.CreateDateTime = createDateTime;
                                    _idu_D0.DataFrames = result.Frames;
                                    idu_D0_DAL.Save(_idu_D0);
                                    break;
                                case (int)ProtocolCommandEnum.Query_D1:
                                    var _idu_D1x = (model.v6.IDU_D1x)result.Data;
                                    _idu_D1x.CreateDateTime = createDateTime;
                                    _idu_D1x.DataFrames = result.Frames;
                                    idu_D1x_DAL.Save(_idu_D1x);
                                    break;
                                case (int)ProtocolCommandEnum.Query_D2:
                                    // IduType here comes from byte 7 of the D2 frame. Unlisted
                                    // values fall to the D2 "other" class.
                                    switch (result.IduType)
                                    {
                                        //全热交换器
                                        case IduTypeEnum.全热交换器:
                                            var _idu_D2_FullHeat = (model.v6.IDU_D2_FullHeat)result.Data;
                                            _idu_D2_FullHeat.CreateDateTime = createDateTime;
                                            _idu_D2_FullHeat.DataFrames = result.Frames;
                                            idu_D2_FullHeat_DAL.Save(_idu_D2_FullHeat);
                                            break;
                                        case IduTypeEnum.加湿器:
                                            var _idu_D2_Humidify = (model.v6.IDU_D2_Humidify)result.Data;
                                            _idu_D2_Humidify.CreateDateTime = createDateTime;
                                            _idu_D2_Humidify.DataFrames = result.Frames;
                                            idu_D2_Humidify_DAL.Save(_idu_D2_Humidify);
                                            break;
                                        case IduTypeEnum.高温水力模块:
                                            var _idu_D2_Hydraulic = (model.v6.IDU_D2_Hydraulic)result.Data;
                                            _idu_D2_Hydraulic.CreateDateTime = createDateTime;
                                            _idu_D2_Hydraulic.DataFrames = result.Frames;
                                            idu_D2_Hydraulic_DAL.Save(_idu_D2_Hydraulic);
                                            break;
                                        default:
                                            //D2其他(1匹机组 D2协议，模式带0x00)
                                            var _idu_D2_Other = (model.v6.IDU_D2_Other)result.Data;
                                            _idu_D2_Other.CreateDateTime = createDateTime;
                                            _idu_D2_Other.DataFrames = result.Frames;
                                            idu_D2_Other_DAL.Save(_idu_D2_Other);
                                            break;
                                    }
                                    break;
                                //主机
                                case (int)ProtocolCommandEnum.Query_D8:
                                    var _ms_D8 = (model.v6.MS_D8)result.Data;
                                    _ms_D8.CreateDateTime = createDateTime;
                                    _ms_D8.DataFrames = result.Frames;
                                    ms_D8_DAL.Save(_ms_D8);
                                    break;
                                case (int)ProtocolCommandEnum.Query_IntermediateCommand:
                                    // Intermediate-variable records are passed as a list, together
                                    // with the frame and timestamp, instead of being stamped one
                                    // by one.
                                    var entities = (List<backend.model.IntermediateVariableConfigEntity>)result.Data;
                                    intermediateVariableHandler.InsertData(result.Frames, createDateTime, entities);
                                    break;
                                // This class does not queue this key. Records with it are still
                                // written with the shared frame number and timestamp.
                                case (int)ProtocolCommandEnum.Query_ModbusPoint:
                                    var modbusEntities = (List<ModbusDevicePointInfo>)result.Data;
                                    backend.dal.modbus.ModbusPointDataDAL.Instance.InsertData(modbusEntities, result.Frames, createDateTime);
                                    break;
                                // Records with any other key are dequeued and discarded.
                                default:
                                    break;
                            }
                            //更新帧
                            frames = result.Frames;
                        }
                    }
                }
                catch (Exception ex)
                {
                    //数据库文件损坏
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
                // Invoke blocks the save worker until the UI thread has run the delegate, so no
                // more records are saved while the message is shown.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MsgBox.ShowError(System.Windows.Application.Current.TryFindResource("system_1")?.ToString(), false, 3);
                    // Both the Windows Forms and the WPF application objects are told to exit,
                    // covering whichever of them is running the process.
                    System.Windows.Forms.Application.Exit();
                    System.Windows.Application.Current.Shutdown();
                });
            }
        }

        #endregion

        #region 在线获取运行状态

        /// <summary>
        /// 获取室外机在线状态
        /// </summary>
        /// <param name="address"></param>
        public override void LoadOduInfo<T>(T entity, int address, string cmd)
        {
            try
            {
                // A null entity changes nothing and adds no entry.
                if (entity == null)
                {
                    return;
                }
                OduInfoEntity oduEntity = null;
                // Outdoor entries are matched by address. Only the first match is updated if
                // duplicates exist.
                List<OduInfoEntity> oduInfos = oduInfoLists.Where(s => s.OduAddress.Equals(address)).ToList();
                if (oduInfos.Count > 0)
                {
                    oduEntity = oduInfos[0];
                }
                else
                {
                    oduEntity = new OduInfoEntity();
                }

                // A unit other than the first inherits the run mode and, under V6, the type from
                // unit 1. The E0 case, which carries these values, is stored on unit address 1
                // only if that entry already exists.
                if (address != 1)
                {
                    var ss = oduInfoLists.Where(s => s.OduAddress.Equals(1)).ToList();
                    if (ss.Count > 0)
                    {
                        oduEntity.RunModel = ss[0].RunModel;
                        if (SystemInfo.Instance.ProtocolVersion == ProtocolVersionEnum.V6)
                        {
                            oduEntity.OduType = ss[0].OduType;
                        }
                    }
                }

                // The address is written even on an existing entry, so the entry keeps the address
                // it was last loaded with.
                oduEntity.OduAddress = address;
                switch (cmd)
                {
                    case "E0":
                        var E0 = entity as SYS_E0;
                        // E0 supplies the run mode and outdoor type. The entry it updates is the
                        // unit-1 entry that an earlier E1 reply created.
                        oduEntity.RunModel = Convert.ToInt32(E0.RunningMode);
                        oduEntity.OduType = Convert.ToInt32(E0.OduDeviceType);
                        break;
                    case "E1":
                        var E1 = entity as ODU_E1;
                        // Compressor frequencies go through ToInt, and the horsepower is converted
                        // when the display unit is not metric.
                        oduEntity.InvRps1 = E1.Compressor1Frequency.ToInt();
                        oduEntity.InvRps2 = E1.Compressor2Frequency.ToInt();
                        oduEntity.ErrorCode = E1.Odu_fault;
                        oduEntity.Hp = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? E1.OduHp.Value : Extensions.HorseConversion(E1.OduHp.Value);
                        break;
                }
                // E0 never creates a new entry. It only updates an entry that already exists for
                // that address.
                if (oduInfos.Count == 0 && !cmd.Equals("E0"))
                {
                    oduInfoLists.Add(oduEntity);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 获取室内机在线状态
        /// </summary>
        /// <param name="address"></param>
        public override void LoadIduInfo<T>(T entity, int address, string cmd, bool b = false)
        {
            try
            {
                if (entity == null)
                {
                    return;
                }
                IduInfoEntity iduEntity = null;
                // Indoor entries are found by the device address inside IduData, so each entry is
                // expected to carry a non-null IduData.
                var iduInfo = iduInfoLists.Where(s => s.IduData.Device_Address.Equals(address)).FirstOrDefault();
                if (iduInfo != null)
                {
                    iduEntity = iduInfo;
                }
                else
                {
                    iduEntity = new IduInfoEntity();
                }
                
                iduEntity.IduData.Device_Address = address;
                // MachineType comes from the online list. If the unit is missing there, it is
                // null, and the full-heat checks below treat it as another type.
                iduEntity.IduData.MachineType = iduOnlineList.Where(w => w.Address.Equals(address)).Select(s => s.IduType).FirstOrDefault();

                // The indoor type mirrors MachineType, so both are refreshed from the online list
                // on every call.
                iduEntity.IduType = iduEntity.IduData.MachineType;

                // Auto stays as the run mode only in the D8 and C1 paths, and in the C0 path when
                // no mode flag is set.
                model.RunMode runMode = model.RunMode.Auto;
                //运行模式下标
                int runModelOff = 0;
                //示教器的模式锁
                int isLock = 0;
                //示教器的风速
                int windSpeed = 0;
                //示教器运行模式关机
                string runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.关机);
                switch (cmd)
                {
                    case "D0":
                        var D0 = entity as IDU_D0;
                        // Full-heat units describe the same number with their own enum, so the
                        // text depends on the type registered in the online list.
                        iduEntity.RunModel = iduEntity.IduData.MachineType == IduTypeEnum.全热交换器 ? SystemCommon.GetDescription((IduRunModeHeatEnum)D0.RunMode) : SystemCommon.GetDescription((IduRunModeOtherEnum)D0.RunMode); 
                        iduEntity.RunModelIndex = Convert.ToInt32(D0.RunMode);
                        // Without a level value, the speed flags map to levels 1, 2, 4, 6 and 7.
                        // When several are set, the highest one wins.
                        if (D0.WindSpeedLevel == null)
                        {
                            if (Convert.ToInt32(D0.IsMicroSpeed) == 1)
                            {
                                windSpeed = 1;
                            }
                            if (Convert.ToInt32(D0.IsLowSpeed) == 1)
                            {
                                windSpeed = 2;
                            }
                            if (Convert.ToInt32(D0.IsMiddleSpeed) == 1)
                            {
                                windSpeed = 4;
                            }
                            if (Convert.ToInt32(D0.IsHighSpeed) == 1)
                            {
                                windSpeed = 6;
                            }
                            if (Convert.ToInt32(D0.IsSuperSpeed) == 1)
                            {
                                windSpeed = 7;
                            }
                        }
                        else
                        {
                            // When a level value is present, it is used directly and no flag is
                            // checked.
                            windSpeed = D0.WindSpeedLevel.ToInt();
                        }
                        iduEntity.IduData.FanSpeed = windSpeed;
                        // AutoFanSpeed is read from the field idu_D0, the latest D0 decoded,
                        // rather than from the entity passed in.
                        iduEntity.IduData.AutoFanSpeed = Convert.ToBoolean(idu_D0.IsAutoSpeed);//自动风速
                        // Temperatures are shown in Celsius when the unit setting is metric, and
                        // converted to Fahrenheit otherwise.
                        iduEntity.IduData.RoomTemp = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? D0.IduT1Temperature.Value : Extensions.GetFahrenheit(D0.IduT1Temperature.Value);
                        iduEntity.IduData.SetTemp = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? D0.SetTemperature.Value : Extensions.GetFahrenheit(D0.SetTemperature.Value);
                        iduEntity.IduData.ErrorCode = D0.IduFaultCode;
                        // Switched on by default and turned off below only when the run mode is 0.
                        iduEntity.IduData.SwitchState = SwitchState.On;
                        iduEntity.IduData.LeftRightSwing = Convert.ToInt32(D0.IsLeftRightSwing);
                        iduEntity.IduData.SwingAngle = Convert.ToInt32(D0.SwingAngle);
                        iduEntity.IduData.AutoUpDownSwing = Convert.ToInt32(D0.AutoUpDownSwing) == 1 ? true : false;

                        runModelOff = Convert.ToInt32(D0.RunMode);
                        // Run mode 0 means off, 6 is Dry, 1 is Fan and 3 is Heat. Any other value,
                        // including 2, is shown as Cool.
                        if (runModelOff.Equals(0))
                        {
                            iduEntity.IduData.SwitchState = SwitchState.Off;
                        }
                        else if (runModelOff.Equals(6))
                        {
                            // For example, RunMode 6 gives Dry, while RunMode 4 falls to the final
                            // else and is shown as Cool.
                            runMode = model.RunMode.Dry;
                        }
                        else if (runModelOff.Equals(1))
                        {
                            runMode = model.RunMode.Fan;
                        }
                        else if(runModelOff.Equals(3))
                        {
                            runMode = model.RunMode.Heat;
                        }
                        else
                        {
                            runMode = model.RunMode.Cool;
                        }
                        iduEntity.IduData.RunMode = runMode;
                        break;
                    case "D1":
                        var D1 = entity as IDU_D1x;
                        //mlock赋值
                        if (Convert.ToInt32(D1.IsLineControlLock) == 1 || Convert.ToInt32(D1.IsRemoteControlLock) == 1)
                        {
                            isLock = 1;
                        }
                        iduEntity.Lock = isLock;
                        iduEntity.IduData.LockState = (LockState)isLock;
                        iduEntity.IduData.Horse = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? D1.IduHp.Value : Extensions.HorseConversion(D1.IduHp.Value);
                        break;
                    case "C0":
                        var C0 = entity as IDU_C0;
                        // C0 always takes the fan level from WindSpeedLevel. Unlike D0, it has no
                        // flag-based fallback.
                        iduEntity.IduData.FanSpeed = C0.WindSpeedLevel.ToInt();
                        iduEntity.IduData.AutoFanSpeed = Convert.ToBoolean(C0.IsAutoSpeed);//自动风速
                        iduEntity.IduData.RoomTemp = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? C0.IduT1Temperature.Value : Extensions.GetFahrenheit(C0.IduT1Temperature.Value);
                        iduEntity.IduData.SetTemp = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? C0.SetTemperature.Value : Extensions.GetFahrenheit(C0.SetTemperature.Value);
                        iduEntity.IduData.ErrorCode = C0.IduFaultCode;
                        iduEntity.IduData.SwitchState = SwitchState.On;
                        iduEntity.IduData.LeftRightSwing = Convert.ToInt32(C0.IsLeftRightSwing);
                        iduEntity.IduData.SwingAngle = Convert.ToInt32(C0.SwingAngle);
                        iduEntity.IduData.AutoUpDownSwing = Convert.ToInt32(C0.AutoUpDownSwing) == 1 ? true : false;
                        if (Convert.ToInt32(C0.IsLineControlLock) == 1 || Convert.ToInt32(C0.IsRemoteControlLock) == 1)
                        {
                            isLock = 1;
                        }
                        iduEntity.Lock = isLock;
                        iduEntity.IduData.LockState = (LockState)isLock;
                        iduEntity.IduData.Horse = SystemInfo.Instance.Unit.Equals(UnitEnum.Metric) ? C0.IduHp.Value : Extensions.HorseConversion(C0.IduHp.Value);
                        runMode = model.RunMode.Auto;
                        //关机
                        if (Extensions.ToInt(C0.Power) == 0)
                        {
                            iduEntity.IduData.SwitchState = SwitchState.Off;
                            iduEntity.RunModelIndex = 0;
                        }
                        if(iduEntity.IduData.MachineType != IduTypeEnum.全热交换器)
                        {
                            // For non-full-heat units, the first flag that is set wins, checked in
                            // the order: dehumidify, supply air, heat, cool.
                            if (Extensions.ToInt(C0.DehumidificationMode) == 1)
                            {
                                runMode = model.RunMode.Dry;
                                runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.除湿);
                                iduEntity.RunModelIndex = 6;
                            }
                            else if (Extensions.ToInt(C0.AirSupplyMode) == 1)
                            {
                                runMode = model.RunMode.Fan;
                                runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.送风);
                                iduEntity.RunModelIndex = 1;
                            }
                            else if (Extensions.ToInt(C0.HeatingMode) == 1)
                            {
                                runMode = model.RunMode.Heat;
                                runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.制热);
                                iduEntity.RunModelIndex = 3;
                            }
                            else if (Extensions.ToInt(C0.CoolingMode) == 1)
                            {
                                runMode = model.RunMode.Cool;
                                runModel = SystemCommon.GetDescription(IduRunModeOtherEnum.制冷);
                                iduEntity.RunModelIndex = 2;
                            }
                        }
                        else
                        {
                            // The full-heat order is free cooling, exhaust, bypass, then heat
                            // exchange. The first three map to Fan with index 1, and heat exchange
                            // to Heat with index 3. The first flag that is set wins.
                            if (Extensions.ToInt(C0.FullHeatExchangerFreeCoolingMode) == 1)
                            {
                                runMode = model.RunMode.Fan;
                                runModel = SystemCommon.GetDescription(IduRunModeHeatEnum.送风);
                                iduEntity.RunModelIndex = 1;
                            }
                            else if (Extensions.ToInt(C0.FullHeatExchangerExhaustMode) == 1)
                            {
                                runMode = model.RunMode.Fan;
                                runModel = SystemCommon.GetDescription(IduRunModeHeatEnum.排风);
                                iduEntity.RunModelIndex = 1;
                            }
                            else if (Extensions.ToInt(C0.FullHeatExchangerBypassMode) == 1)
                            {
                                runMode = model.RunMode.Fan;
                                runModel = SystemCommon.GetDescription(IduRunModeHeatEnum.旁通);
                                iduEntity.RunModelIndex = 1;
                            }
                            else if (Extensions.ToInt(C0.FullHeatExchangerHeatExchangeMode) == 1)
                            {
                                runMode = model.RunMode.Heat;
                                runModel = SystemCommon.GetDescription(IduRunModeHeatEnum.热交换);
                                iduEntity.RunModelIndex = 3;
                            }
                        }
                        iduEntity.IduData.RunMode = runMode;
                        // Stays as the shutdown text when no flag is set.
                        iduEntity.RunModel = runModel;
                        break;
                    case "C1":
                        // C1 changes no fields. A first C1 reply still creates an entry holding
                        // only the address and type.
                        break;
                }
                if (iduInfo == null)
                {
                    // A new entry is added only after every field has been set, so a failing
                    // conversion above leaves no half-filled entry in the list.
                    iduInfoLists.Add(iduEntity);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        #endregion
    }
}
