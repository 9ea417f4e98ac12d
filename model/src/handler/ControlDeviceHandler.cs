/*
 * Turns device parameter definitions into control groups, queues the groups whose values a caller
 * sets, and sends them to the device through the serial port service. SetControllerData builds the
 * groups for each command key into wholeController_list. SetControll and SetControllValue write
 * values into a group and queue it in data_set_List. The OnControll methods then encode the queued
 * groups as frames or JSON messages. The unlock and activation methods run a challenge and
 * response exchange, polling the monitor service for replies every 300 ms. Queued groups stay
 * queued until ClearDataSetList runs, and every method that reads data_set_List[0] uses the oldest
 * queued group.
 */
using backend.helper;
using backend.service;
using backend.util;
using constant;
using enums;
using helper;
using log4net;
using model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using util;

namespace handler
{
    public class ControlDeviceHandler
    {
        /// <summary>
        /// Creates the single shared handler on first access; every caller then works on the same
        /// wholeController_list and data_set_List.
        /// </summary>
        public static ControlDeviceHandler Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ControlDeviceHandler();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Returns a new list holding the groups built for key, or an empty list when
        /// SetControllerData has not built that key. The list is a copy, but its group objects are
        /// the shared ones, so changing a group's values affects later sends.
        /// </summary>
        public List<ControlDeviceConfigData> GetControllDataList(string key)
        {
            List<ControlDeviceConfigData> list = new List<ControlDeviceConfigData>();
            if (wholeController_list.ContainsKey(key))
            {
                list.AddRange(wholeController_list[key]);
            }
            return list;
        }

        /// <summary>
        /// Writes value into the group that owns dev through that group's splitting routine, then
        /// queues the group unless the list already contains it, so repeated calls update the same
        /// queued entry.
        /// </summary>
        public void SetControll(DeviceCommandParameterInformation dev, uint value)
        {
            var control_data = dev.controlDeviceConfigData;
            control_data.Seperate_DevParamDbObject_SetValue(value);
            if(!data_set_List.Contains(control_data))
                data_set_List.Add(control_data);
        }

        /// <summary>
        /// Queues dev's group like SetControll, but takes the value from dev.valueToSet and
        /// recomputes the group only when it is a merged group. A name containing the low-byte
        /// marker text is passed as the low-byte flag; non-merged groups are queued without
        /// recomputation.
        /// </summary>
        public void SetControllValue(DeviceCommandParameterInformation dev)
        {
            var control_data = dev.controlDeviceConfigData;
            var lower_dev = false;
            if (control_data.isMerge)
            {
                if (dev.name.Contains("低字节")) lower_dev = true;
                control_data.Seperate_DevParamDbObject_SetValue(dev.valueToSet, lower_dev);
            }
            if (!data_set_List.Contains(control_data))
                data_set_List.Add(control_data);
        }

        /// <summary>
        /// Builds the control groups for key from the parameter definitions, in definition order.
        /// Address entries carry a device address in their values, and that address is stamped on
        /// the entries that follow them. Non-merged entries are gathered into groups sharing that
        /// address, and merged entries are attached afterwards. Any exception is logged and leaves
        /// the groups built so far in place.
        /// </summary>
        public void SetControllerData(string key)
        {
            try
            {
                var devParamTmpList = DeviceParameterConfigHandler.GetDevParamObjList(key);
                List<DeviceCommandParameterInformation> mergeDev = new List<DeviceCommandParameterInformation>();
                // No definitions for the key means nothing is built, not even an empty dictionary
                // entry.
                if (devParamTmpList == null) return;
                if (!wholeController_list.ContainsKey(key))
                {
                    wholeController_list.Add(key, new List<ControlDeviceConfigData>());
                }
                var control_list = wholeController_list[key];
                // Address carried by the most recent address entry; it stays -1 until one is seen,
                // so entries before the first address entry share address -1.
                var changeDevAddr = -1;
                foreach (var dev_obj in devParamTmpList)
                {
                    var isOdd = false;
                    var startByteIndex = -1;
                    // Picks, per protocol version and key, which byte offsets hold addresses
                    // (isOdd) and the first offset holding parameters. Later checks override
                    // earlier ones, so a 2D key or a key containing the 2B command text wins over
                    // the ODU and IDU rules. Example under V8 with an IDU key: offset 8 is even
                    // and so is an address entry, offset 9 is a parameter, and offsets below 8 are
                    // skipped. A V8 key matching none of the checks keeps startByteIndex at -1 and
                    // has no address entries.
                    switch (SystemInfo.Instance.ProtocolVersion)
                    {
                        case ProtocolVersionEnum.V8:
                            if (CommandCheckHelper.IsOduControllKey(key))
                            {
                                isOdd = dev_obj.byteofs % 2 == 1;
                            }
                            if (CommandCheckHelper.IsIduControllKey(key))
                            {
                                isOdd = dev_obj.byteofs % 2 == 0;
                            }
                            if (CommandCheckHelper.IsOduControllKey(key))
                            {
                                startByteIndex = 9;
                            }
                            if (CommandCheckHelper.IsIduControllKey(key))
                            {
                                startByteIndex = 8;
                            }
                            if (key.Equals(CommandConstants.key_2D))
                            {
                                isOdd = dev_obj.byteofs % 2 == 1;
                                startByteIndex = 7;
                            }
                            if (key.Contains(CommandConstants.cmd_2B.ToString("X2")))
                            {
                                isOdd = dev_obj.byteofs % 2 == 1;
                                startByteIndex = 8;
                            }
                            break;
                        // V6 has no address entries: every entry from offset 6 onwards is a
                        // parameter sharing address -1, unless the key is ED.
                        case ProtocolVersionEnum.V6:
                            startByteIndex = 6;
                            break;
                        case ProtocolVersionEnum.V4:
                            isOdd = dev_obj.byteofs % 2 == 1;
                            startByteIndex = 0;
                            break;
                    }
                    // The ED key uses the odd-offset layout starting at offset 0 whatever the
                    // protocol version.
                    if (key.Equals("ED"))
                    {
                        isOdd = dev_obj.byteofs % 2 == 1;
                        startByteIndex = 0;
                    }
                    var cmdValue = CommandCheckHelper.GetCMDFromKey(key);
                    // Keys that map to no command are skipped entirely, as are header offsets
                    // below startByteIndex.
                    if (cmdValue == 0) continue;
                    if (dev_obj.byteofs < startByteIndex) continue;
                    // Every entry, address entries included, receives the previous address entry's
                    // value before its own is taken. Example with V4 offsets 1 (values 5) and 2:
                    // offset 2 gets addr 5 and is grouped under address 5.
                    dev_obj.addr = changeDevAddr;
                    if (isOdd)
                    {
                        changeDevAddr = dev_obj.values;
                        continue;
                    }
                    // A merge of -1 means the entry joins a group by address now; other entries
                    // wait until every address group exists.
                    if (dev_obj.merge == -1)
                    {
                        ControlDeviceConfigData chkConfigData = null;
                        // For ED, groups are split by page as well as address, so the same address
                        // on two pages gives two groups.
                        if (key.Equals("ED"))
                        {
                            chkConfigData = control_list.Find((o) => o.lastDev_addr == dev_obj.addr && o.page_parameter == dev_obj.page_parameter);
                        }
                        else
                        {
                            chkConfigData = control_list.Find((o) => o.lastDev_addr == dev_obj.addr);
                        }
                        if (chkConfigData != null)
                        {
                            chkConfigData.AddDevParamDbObject(dev_obj);
                            dev_obj.controlDeviceConfigData = chkConfigData;
                            continue;
                        }
                        else
                        {
                            // The first entry with a new address starts a group carrying the key
                            // and command value; the entry records its group so SetControll can
                            // reach it later.
                            var config_data = new ControlDeviceConfigData(dev_obj, key, cmdValue);
                            if (key.Equals("ED"))
                            {
                                config_data.page_parameter = dev_obj.page_parameter;
                            }
                            control_list.Add(config_data);
                            dev_obj.controlDeviceConfigData = config_data;
                        }
                    }
                    else
                    {
                        mergeDev.Add(dev_obj);
                    }
                    
                }

                // Merged entries are attached in ascending merge order to the group whose
                // lastDev_addr equals their merge number; an entry matching no group is left
                // without one.
                mergeDev.Sort((DeviceCommandParameterInformation a, DeviceCommandParameterInformation b) => a.merge - b.merge);
                foreach (var dev in mergeDev)
                {
                    var chkConfigData = control_list.Find((o) => o.lastDev_addr == dev.merge);
                    if (chkConfigData != null)
                    {
                        chkConfigData.AddDevParamDbObject(dev);
                        dev.controlDeviceConfigData = chkConfigData;
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 2D控制命令
        /// </summary>
        /// <param name="deviceType">设备类型</param>
        /// <param name="deviceAddr">设备地址</param>
        /// <param name="systemAddr">系统地址</param>
        public bool OnControll2D(int deviceType, int deviceAddr, int systemAddr)
        {
            try
            {
                // Returns false without sending when nothing is queued; otherwise only the first
                // queued group's parameters are encoded. True means the frame reached the serial
                // service without an exception, not that the device replied.
                if (data_set_List.Count <= 0)
                {
                    return false;
                }

                CommandRequest request = new CommandRequest();
                request = Encoder.BuildControlCommand2D(deviceType, data_set_List[0].myDev_list, systemAddr, deviceAddr);
                SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, false);

                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }


        /// <summary>
        /// 2B控制命令
        /// </summary>
        /// <param name="deviceType">设备类型</param>
        /// <param name="deviceAddr">设备地址</param>
        /// <param name="systemAddr">系统地址</param>
        /// <param name="cmd">功能码</param>
        /// <param name="page">页码</param>
        /// <returns></returns>
        public bool OnControll2B(int deviceType, int deviceAddr, int systemAddr, string cmd, int page)
        {
            try
            {
                // Sends a 2B request for the given sub-command and page; true only means encoding
                // and sending threw nothing.
                CommandRequest request = new CommandRequest();
                request = Encoder.BuildControlCommand2B(deviceType, systemAddr, deviceAddr, cmd, page);
                SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, false);

                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 2B控制命令
        /// </summary>
        /// <param name="signatureData">签名数据</param>
        /// <param name="deviceType">设备类型</param>
        /// <param name="deviceAddr">设备地址</param>
        /// <param name="systemAddr">系统地址</param>
        /// <param name="cmd">功能码</param>
        /// <returns></returns>
        public bool OnControll2B(List<string> signatureData, int deviceType, int deviceAddr, int systemAddr, string cmd)
        {
            try
            {
                // The signature must arrive as exactly 64 entries, such as the two-character
                // pieces of a 128-character hex string; any other count sends nothing.
                if (signatureData.Count != 64)
                {
                    return false;
                }

                CommandRequest request = new CommandRequest();
                request = Encoder.BuildControlCommand2B(signatureData, deviceType, systemAddr, deviceAddr, cmd);
                SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, true);

                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 2D-节能解锁
        /// </summary>
        /// <param name="deviceAddress"></param>
        /// <param name="deviceType"></param>
        public bool DeviceUnlock_2D(int deviceAddress, int deviceType)
        {
            try
            {
                bool isSendOK = false;
                // Requires a built 2D group: with none, cdConfig[0] throws and the method returns
                // false through the catch.
                var cdConfig = GetControllDataList("2D");
                // Four random bytes joined as hex in array order form this side's key; for
                // example, bytes 12 34 AB CD give 0x1234ABCD.
                byte[] randBytes = new byte[4];
                using (RandomNumberGenerator myRan = RandomNumberGenerator.Create())
                {
                    myRan.GetBytes(randBytes);
                }

                string randKey = randBytes[0].ToString("X2")
                                        + randBytes[1].ToString("X2")
                                        + randBytes[2].ToString("X2")
                                        + randBytes[3].ToString("X2");

                uint sjKey = Convert.ToUInt32(randKey, 16);
                uint lockKey = 0x89E39501u;
                // Round one sets the first two parameters to 1, then SetControll writes the random
                // key into the group and queues it. OnControll2D sends data_set_List[0], which is
                // this group only when the queue was empty beforehand.
                cdConfig[0].myDev_list[0].valueToSet = 0x01;
                cdConfig[0].myDev_list[1].valueToSet = 0x01;
                SetControll(cdConfig[0].myDev_list[0], sjKey);
                if (OnControll2D(deviceType, deviceAddress, SystemInfo.Instance.SystemAddress))
                {
                    // The poll runs on a worker task, but Wait blocks the caller. Each loop sleeps
                    // 300 ms before reading, giving five reads over about 1.8 s before giving up.
                    // Exceptions inside the task surface from Wait and end in the catch below.
                    Task.Run(() =>
                    {
                        int index = 0;
                        while (true)
                        {
                            Thread.Sleep(300);
                            if (index >= 5) break;
                            var recvBytes = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSerialReplyMessage();
                            if ((recvBytes != null) && (recvBytes[1] == 0x2D))
                            {
                                // The device key is read from bytes 8 to 11 with byte 11 most
                                // significant; for example, bytes 8..11 = 01 02 03 04 give
                                // 0x04030201. It is XORed with this side's key and lockKey for
                                // round two.
                                string inKey = recvBytes[11].ToString("X2")
                                         + recvBytes[10].ToString("X2")
                                         + recvBytes[9].ToString("X2")
                                         + recvBytes[8].ToString("X2");

                                uint rjKey = Convert.ToUInt32(inKey, 16);
                                uint k = sjKey ^ rjKey ^ lockKey;

                                // Round two sets both parameters to 2 and writes the combined key.
                                cdConfig[0].myDev_list[0].valueToSet = 0x02;
                                cdConfig[0].myDev_list[1].valueToSet = 0x02;
                                SetControll(cdConfig[0].myDev_list[0], k);

                                if (OnControll2D(deviceType, deviceAddress, SystemInfo.Instance.SystemAddress))
                                {
                                    index = 0;
                                    while (true)
                                    {
                                        Thread.Sleep(300);
                                        if (index >= 5) break;
                                        recvBytes = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSerialReplyMessage();
                                        // Any reply whose byte 1 is 0x2D ends the wait; the unlock
                                        // counts as done only when byte 12 of that reply is 0x02.
                                        if ((recvBytes == null) || (recvBytes[1] != 0x2D))
                                        {
                                            index++;
                                            continue;
                                        }
                                        else
                                        {
                                            if (recvBytes[1] == 0x2D && recvBytes[12] == 0x02)
                                            {
                                                isSendOK = true;
                                            }
                                        }
                                        break;
                                    }
                                }
                                // Leaves the outer poll once a first-round reply was handled,
                                // whether or not round two succeeded.
                                break;
                            }
                            else
                            {
                                index++;
                                continue;
                            }
                        }
                    }).Wait();
                }

                return isSendOK;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 2B-升级解锁
        /// </summary>
        /// <param name="deviceAddress"></param>
        /// <param name="deviceType"></param>
        public bool DeviceUnlock_2B(int deviceAddress, int deviceType)
        {
            try
            {
                bool isSendOK = false;
                string device_SN = string.Empty;

                // The serial number comes from the ODU base row whose odu column equals the
                // address, with NUL characters removed. It stays empty when no row matches and is
                // still passed to the signature routine.
                var device_row = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduBaseData().AsEnumerable().FirstOrDefault(w => w.Field<int>("odu").Equals(deviceAddress));
                if (device_row != null)
                {
                    device_SN = device_row["Device_SN"].ToString().Replace("\0","");
                }

                // Step one requests page 8 with 2B_8; the device's reply carries the challenge.
                if (OnControll2B(deviceType, deviceAddress, SystemInfo.Instance.SystemAddress, "2B_8", 8))
                {
                    Task.Run(() =>
                    {
                        int index = 0;
                        while (true)
                        {
                            Thread.Sleep(300);
                            // After five unanswered reads, or on a reply whose byte 7 is 0x64, the
                            // method falls back to the 2D unlock and returns that result.
                            if (index >= 5)
                            {
                                isSendOK = DeviceUnlock_2D(deviceAddress, deviceType);
                                return;
                            }
                            var recvBytes = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSerialReplyMessage();
                            if ((recvBytes != null) && (recvBytes[1] == 0x2B) && ((recvBytes[7] == 0x6C) || (recvBytes[7] == 0x64)))
                            {
                                if (recvBytes[7] == 0x64)
                                {
                                    isSendOK = DeviceUnlock_2D(deviceAddress, deviceType);
                                    return;
                                }
                                // Byte 8 gives the challenge length and the challenge bytes follow
                                // from byte 9, joined as hex. A length running past the end of the
                                // reply ends the task with false.
                                string inKey = string.Empty;
                                for (int i = 0; i < recvBytes[8].ToInt(); i++)
                                {
                                    if (9 + i >= recvBytes.Length) return;
                                    inKey += recvBytes[9 + i].ToString("X2");
                                }

                                // An empty signature ends the task with false.
                                string sigt_data = DeviceSignature.GetSignatureInfo(inKey, device_SN);
                                if(sigt_data.IsEmpty())
                                {
                                    isSendOK = false;
                                    return;
                                }

                                // The signature string is cut into two-character pieces to meet
                                // the 64-entry check in OnControll2B.
                                List<string> data = new List<string>(); for (int i = 0; i < sigt_data.Length; i += 2) { data.Add(sigt_data.Substring(i, 2)); }

                                if (OnControll2B(data, deviceType, deviceAddress, SystemInfo.Instance.SystemAddress, "2B_7"))
                                {
                                    index = 0;
                                    while (true)
                                    {
                                        Thread.Sleep(300);
                                        if (index >= 5) break;
                                        recvBytes = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSerialReplyMessage();
                                        // A reply ends this wait when its byte 1 is 0x2B or its
                                        // byte 7 is 0x6B; success requires byte 1 to be 0x2B and
                                        // byte 8 to be 0x01.
                                        if ((recvBytes == null) || ((recvBytes[1] != 0x2B) && (recvBytes[7] != 0x6B)))
                                        {
                                            index++;
                                            continue;
                                        }
                                        else
                                        {
                                            if (recvBytes[1] == 0x2B && recvBytes[8] == 0x01)
                                            {
                                                isSendOK = true;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                            else
                            {
                                index++;
                                continue;
                            }
                        }
                    }).Wait();
                }

                return isSendOK;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 2B设备激活
        /// </summary>
        /// <param name="deviceAddress"></param>
        /// <param name="deviceType"></param>
        public bool DeviceActivate_2B(int deviceAddress, int deviceType)
        {
            try
            {
                bool isSendOK = false;
                string device_SN = string.Empty;

                var device_row = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetOduBaseData().AsEnumerable().FirstOrDefault(w => w.Field<int>("odu").Equals(deviceAddress));
                if (device_row != null)
                {
                    device_SN = device_row["Device_SN"].ToString().Replace("\0", "");
                }

                // Runs the same challenge and signature exchange as DeviceUnlock_2B, but requests
                // page 10 with 2B_10, expects 0x6E in byte 7, answers with 2B_9 and waits for byte
                // 1 of 0x2B or byte 7 of 0x6D. It allows three reads per wait instead of five and
                // has no 2D fallback, so a missing reply returns false.
                if (OnControll2B(deviceType, deviceAddress, SystemInfo.Instance.SystemAddress, "2B_10", 10))
                {
                    Task.Run(() =>
                    {
                        int index = 0;
                        while (true)
                        {
                            Thread.Sleep(300);
                            if (index >= 3) break;
                            var recvBytes = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSerialReplyMessage();
                            if ((recvBytes != null) && (recvBytes[1] == 0x2B) && (recvBytes[7] == 0x6E))
                            {
                                string inKey = string.Empty;
                                for (int i = 0; i < recvBytes[8].ToInt(); i++)
                                {
                                    if (9 + i >= recvBytes.Length) return;
                                    inKey += recvBytes[9 + i].ToString("X2");
                                }

                                string sigt_data = DeviceSignature.GetSignatureInfo(inKey, device_SN);
                                if (sigt_data.IsEmpty())
                                {
                                    isSendOK = false;
                                    return;
                                }

                                List<string> data = new List<string>(); for (int i = 0; i < sigt_data.Length; i += 2) { data.Add(sigt_data.Substring(i, 2)); }

                                if (OnControll2B(data, deviceType, deviceAddress, SystemInfo.Instance.SystemAddress, "2B_9"))
                                {
                                    index = 0;
                                    while (true)
                                    {
                                        Thread.Sleep(300);
                                        if (index >= 3) break;
                                        recvBytes = MonitorDeviceServiceImpl.Instance.MonitorDeviceService.GetSerialReplyMessage();
                                        if ((recvBytes == null) || ((recvBytes[1] != 0x2B) && (recvBytes[7] != 0x6D)))
                                        {
                                            index++;
                                            continue;
                                        }
                                        else
                                        {
                                            if (recvBytes[1] == 0x2B && recvBytes[8] == 0x01)
                                            {
                                                isSendOK = true;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                            else
                            {
                                index++;
                                continue;
                            }
                        }
                    }).Wait();
                }

                return isSendOK;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Sends only the first queued group. With isJson, it sends that group's first parameter as
        /// a one-field JSON object with a quoted value; for example, cmdMessage mode and value 3
        /// give {"mode":"3"}. Otherwise it sends an intermediate-variable frame for all the group's
        /// parameters with device address 0. Every parameter of that group is then logged; an empty
        /// queue sends and logs nothing.
        /// </summary>
        public void OnControll(bool isJson = false)
        {
            try
            {
                if (data_set_List.Count <= 0) return;
                if (isJson)
                {
                    var jsonSetMsg = @"{""" + data_set_List[0].myDev_list[0].cmdMessage + @""":""" + data_set_List[0].myDev_list[0].valueToSet.ToString() + @"""}";
                    SerialPortServiceImpl.Instance.SerialPortService.SendCommand(jsonSetMsg, true);
                }
                else
                {
                    CommandRequest request = new CommandRequest();
                    request = Encoder.BuildControlCommandIntermediateVariable(data_set_List[0].myDev_list, data_set_List[0].page_parameter, 0);
                    SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, true);
                }

                string logMsg = string.Empty;
                for (int i = 0; i < data_set_List[0].myDev_list.Count; i++)
                {
                    logMsg = string.Format("Control : {0}; SetValue : {1}", data_set_List[0].myDev_list[i].name, data_set_List[0].myDev_list[i].valueToSet);
                    log.Info(logMsg);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// 设备指令控制入口
        /// </summary>
        /// <param name="deviceAddr"></param>
        /// <param name="systemAddr"></param>
        public void OnControll(int deviceAddr, int systemAddr, ref string msg)
        {
            try
            {
                msg = string.Empty;
                // Queued groups are bucketed by key so that each key produces its own command,
                // with one ControlCommand collecting every group of that key.
                Dictionary<string, ControlCommand> ctl_command_dic = new Dictionary<string, ControlCommand>();
                for (int i = 0; i < data_set_List.Count; i++)
                {
                    var key = data_set_List[i].key;
                    if (!ctl_command_dic.ContainsKey(key)) ctl_command_dic.Add(key, new ControlCommand(deviceAddr, systemAddr));
                    ctl_command_dic[key].AddData(data_set_List[i]);
                }

                foreach (var item in ctl_command_dic)
                {
                    ControlCommand ctl_command = item.Value;
                    CommandRequest request = new CommandRequest();
                    // AF and F0 send a V4 query built from the first parameter's values. That
                    // value must fit in a byte, or Convert.ToByte throws and the remaining keys
                    // are not sent.
                    if (ctl_command.Key.Equals("AF") || ctl_command.Key.Equals("F0"))
                    {
                        DeviceCommandParameterInformation dev = ctl_command.ControlDeviceConfigDataList[0].myDev_list[0];
                        request = Encoder.BuildQueryCommandV4(ctl_command.Cmd, systemAddr, deviceAddr, Convert.ToByte(dev.values));
                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, true);
                    }
                    else if (ctl_command.Key.Equals("ED"))
                    {
                        // ED sends one message per parameter. With a cmdMessage, it sends a JSON
                        // write whose value is an unquoted number. Without one, it sends the
                        // intermediate-variable frame for the whole group, so three such
                        // parameters send the same frame three times.
                        foreach (var item1 in ctl_command.ControlDeviceConfigDataList)
                        {
                            for (int dev_index = 0; dev_index < item1.myDev_list.Count; dev_index++)
                            {
                                request = Encoder.BuildControlCommandIntermediateVariable(item1.myDev_list, item1.page_parameter, deviceAddr);
                                var jsonSetMsg = @"{""key"":""" + item1.myDev_list[dev_index].cmdMessage + @""",""ope"":""w"",""value"":" + item1.myDev_list[dev_index].valueToSet.ToString() + @"}";
                                if(string.IsNullOrEmpty(item1.myDev_list[dev_index].cmdMessage)) SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, true);
                                else SerialPortServiceImpl.Instance.SerialPortService.SendCommand(jsonSetMsg, true);
                            }
                        }
                    }
                    else if(ctl_command.Key.Equals("ED_1"))
                    {
                        // ED_1 likewise sends the FRM frame of the whole group once per parameter.
                        foreach (var item1 in ctl_command.ControlDeviceConfigDataList)
                        {
                            for (int dev_index = 0; dev_index < item1.myDev_list.Count; dev_index++)
                            {
                                request = FRMEncoder.BuildControlCommandFRM("", item1.myDev_list);
                                SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, true);
                            }
                        }
                    }
                    else
                    {
                        // Other keys need a cmdByteDic entry; a missing one throws and stops the
                        // loop. Only V8 and V6 build a frame here. Under V8, the MS23_100 and
                        // MS23_1 keys use the 中间件 device type and all other keys use 内机.
                        var cmdByte = CommandConstants.cmdByteDic[ctl_command.Cmd];
                        switch (SystemInfo.Instance.ProtocolVersion)
                        {
                            case ProtocolVersionEnum.V8:
                                EncoderDeviceTypeEnum enType = EncoderDeviceTypeEnum.内机;
                                if (ctl_command.Key.Equals("MS23_100") || ctl_command.Key.Equals("MS23_1"))
                                {
                                    enType = EncoderDeviceTypeEnum.中间件;
                                }
                                request = Encoder.BuildControlCommand(cmdByte, ctl_command.Page_parameter, systemAddr, deviceAddr, ctl_command.ControlDeviceConfigDataList, enType);
                                break;
                            case ProtocolVersionEnum.V6:
                                request = Encoder.BuildControlCommandV6(cmdByte, systemAddr, deviceAddr, ctl_command.ControlDeviceConfigDataList);
                                break;
                        }

                        SerialPortServiceImpl.Instance.SerialPortService.SendCommand(request.Buffer, true);
                    }

                    // Every parameter of every group under the key is logged after its send.
                    string logMsg = string.Empty;
                    foreach (var item2 in item.Value.ControlDeviceConfigDataList)
                    {
                        for (int i = 0; i < item2.myDev_list.Count; i++)
                        {
                            logMsg = string.Format("Control : {0}; SetValue : {1}", item2.myDev_list[i].name, item2.myDev_list[i].valueToSet);
                            log.Info(logMsg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining keys from being sent, and the groups stay
                // queued.
                log.Error(ex);
            }
        }

        /// <summary>
        /// Queued groups persist across sends; clearing lets the next operation's group become
        /// data_set_List[0].
        /// </summary>
        public void ClearDataSetList()
        {
            data_set_List.Clear();
        }

        /// <summary>
        /// Drops every built group. Parameter objects keep their controlDeviceConfigData link, and
        /// GetControllDataList returns empty lists until SetControllerData runs again.
        /// </summary>
        public void ClearWholeControllList()
        {
            wholeController_list.Clear();
        }

        /// <summary>
        /// Maps each command key to its groups; filled by SetControllerData.
        /// </summary>
        private Dictionary<string, List<ControlDeviceConfigData>> wholeController_list = new Dictionary<string, List<ControlDeviceConfigData>>();

        /// <summary>
        /// Groups whose values were set, in the order they were first queued; read by the
        /// OnControll methods.
        /// </summary>
        private List<ControlDeviceConfigData> data_set_List = new List<ControlDeviceConfigData>();
        private static ControlDeviceHandler _instance;
        private static ILog log = LogManager.GetLogger("ControlDeviceHandler");
    }
}
