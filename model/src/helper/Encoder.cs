/*
 * Builds the byte frames for device queries, control commands, link negotiation and firmware
 * upgrades. The main family (BuildQueryCommand, BuildControlCommand, BuildControlCommand2D and
 * both BuildControlCommand2B overloads) works the same way. It fills a header of head code,
 * command byte, target device byte, system byte and a length byte at index 6, then puts the page
 * parameter and payload from index 7. The finished buffer and end index go to SetupCotent, which
 * appends CRC16, the tail code and the 0xFE guard bytes. GetByteValue is the shared bit-field
 * writer that places values by byte offset, bit offset and bit count. The V4, V6,
 * intermediate-variable and negotiation builders make fixed-size frames with their own checksums
 * instead.
 */
using constant;
using model;
using enums;
using util;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace helper
{
    public class Encoder
    {
        private static ILog log = LogManager.GetLogger("Encoder");
        /// <summary>
        /// Both flags start true and nothing in this class changes them; SetupCotent reads them to
        /// decide whether to put 0xFE before and after the frame.
        /// </summary>
        private static bool bBeginAddFE = true;
        private static bool bEndAddFE = true;

        /// <summary>
        /// query command
        /// </summary>
        public static CommandRequest BuildQueryCommand(string command, int page_parameter, int targetSystemAddr, int targetDeviceAddr, EncoderDeviceTypeEnum deviceType, int? segment = null)
        {
            // Holds the end index of the frame body passed to SetupCotent; it is set only from a
            // configuration entry at byte offset 6.
            int i = 0;
            int length = 0;
            // The frame must fit in 128 bytes, including the three bytes SetupCotent writes in
            // place past the end index.
            byte[] tx_buffer = new byte[128];

            Array.Clear(tx_buffer, 0, tx_buffer.Length);
            tx_buffer[length++] = CommandConstants.HeadCode;
            
            // The configuration list for the command key supplies the bytes from index 4 onward,
            // including the length byte at offset 6.
            List<DeviceCommandParameterInformation> devParamObjList 
                = DeviceParameterConfigHandler.GetDevParamObjList(command);

            if (null != devParamObjList && devParamObjList.Count > 0)
            {
                byte cmd = CommandCheckHelper.GetCMDFromKey(command);
                tx_buffer[length++] = cmd;

                // The third byte depends on the command class. This group gets 0x80. The next
                // group gets 0x81 plus the device address, but only for EncoderDeviceTypeEnum.外机.
                // Indoor query keys sent to 内机 or 中间件 get the plain device address, and cmd_1F
                // gets 0xFE. Any other combination is logged and returns null.
                if ((CommandConstants.cmd_70 == cmd) || (CommandConstants.cmd_76 == cmd)
                    || (CommandConstants.cmd_7E == cmd) || (CommandConstants.cmd_7A == cmd))
                {
                    tx_buffer[length++] = 0x80;
                }
                else if (((CommandConstants.cmd_71 == cmd) || (CommandConstants.cmd_75 == cmd) || 
                    (CommandConstants.cmd_7F == cmd) || (CommandConstants.cmd_2B == cmd)) && deviceType == EncoderDeviceTypeEnum.外机)
                {
                    // 129 is 0x81, so device address 0 gives 0x81 and device address 3 gives 0x84.
                    tx_buffer[length++] = (byte)(129 + targetDeviceAddr);
                }
                else if (CommandCheckHelper.IsIduQueryKey(command) && (deviceType == EncoderDeviceTypeEnum.内机 || deviceType == EncoderDeviceTypeEnum.中间件))
                {
                    tx_buffer[length++] = (byte)targetDeviceAddr;
                }
                else if (CommandConstants.cmd_1F == cmd)
                {
                    tx_buffer[length++] = 0xFE;
                }
                else
                {
                    log.WarnFormat("pass wrong command {0}", command);
                    return null;
                }

                // Device Type
                tx_buffer[length++] = (byte)(deviceType.ToInt() + targetSystemAddr);

                // setup content
                int value;
                // Entries are written in list order to consecutive bytes from index 4, so byteofs
                // does not place them; the list must already hold one entry per byte in offset
                // order.
                foreach (DeviceCommandParameterInformation par in devParamObjList)
                {
                    // Config value
                    value = par.values;
                    tx_buffer[length++] = (byte)value;

                    // page parameter length 
                    if (6 == par.byteofs)
                    {
                        // The value at offset 6 counts body bytes from index 7, so adding 7 gives
                        // the end index. A length of 2 ends the body at 9, covering indices 7 and
                        // 8.
                        i = par.values + 7;
                    }
                }

                //page parameter
                tx_buffer[7] = (byte)page_parameter;

                // reserve
                if ((CommandConstants.cmd_70 == cmd) || (CommandConstants.cmd_71 == cmd)
                    || (CommandConstants.cmd_7E == cmd) || (CommandConstants.cmd_7F == cmd) || (CommandConstants.cmd_2B == cmd))
                {
                    // For these commands index 8 becomes 0xFF. Like the page parameter written at
                    // index 7 just above, this overwrites whatever byte the configuration put
                    // there.
                    tx_buffer[8] = 0xFF;
                }

                // cmd 7A 第二页搜索段号存储供查询发送时使用
                if (null != segment && command.Equals("7a"))
                {
                    // Only the lowercase key "7a" with a segment takes this path. The length byte
                    // becomes 2, the segment lands at the configured end index, and the end moves
                    // one further. With a configured length of 1 the end is 8, the segment goes to
                    // index 8 and the body ends at 9.
                    tx_buffer[6] = 0x02;
                    tx_buffer[i++] = (byte)segment;
                }

                return SetupCotent(tx_buffer, i);
            }
            else
            {
                log.WarnFormat("can not find this configuration {0}", command);
                return null;
            }
        }

        /// <summary>
        /// create control command
        /// </summary>
        /// <param name="cmdKey"></param>
        /// <param name="page_parameter"></param>
        /// <param name="targetSystemAddr"></param>
        /// <param name="targetDeviceAddr"></param>
        /// <param name="ControllerData_List"></param>
        /// <param name="deviceType"></param>
        /// <returns></returns>
        public static CommandRequest BuildControlCommand(string cmdKey, int page_parameter, int targetSystemAddr, int targetDeviceAddr,
            List<ControlDeviceConfigData> ControllerData_List, EncoderDeviceTypeEnum deviceType = EncoderDeviceTypeEnum.内机)
        {
            // Builds a control frame whose body is the page parameter, a 0xFF reserve for ODU
            // keys, then address/data pairs gathered from every ControlDeviceConfigData. The
            // configuration is looked up with the key of the first list entry, so the list must
            // hold at least one item.
            byte[] tx_buffer = new byte[128];
            tx_buffer[0] = CommandConstants.HeadCode;
            int length = 1;
            int tx_len_end = 0;
            int set_value = 0;
            // This flag changes the target byte, system byte, reserve byte and length count below.
            bool isOduKey = CommandCheckHelper.IsOduControllKey(cmdKey);
            string configKey = ControllerData_List[0].key.ToString();

            List<DeviceCommandParameterInformation> devParamObjList 
                = DeviceParameterConfigHandler.GetDevParamObjList(configKey);

            if (null != devParamObjList && devParamObjList.Count > 0)
            {
                tx_buffer[length++] = CommandCheckHelper.GetCMDFromKey(cmdKey);

                if (isOduKey)
                {
                    // For ODU keys, key_73 or key_74 on page 0 targets 0x81 plus the device
                    // address; every other ODU case uses 0x80.
                    if ((cmdKey.Contains(CommandConstants.key_73) || cmdKey.Contains(CommandConstants.key_74)) && page_parameter == 0) {
                        tx_buffer[length++] = (byte)(129 + targetDeviceAddr);
                    } else
                    {
                        tx_buffer[length++] = 0x80;
                    }
                }
                else {
                    tx_buffer[length++] = (byte)targetDeviceAddr;
                }

                if (isOduKey)
                {
                    // ODU frames use 0x10 plus the system address instead of the device type
                    // value.
                    tx_buffer[length++] = (byte)(0x10 + targetSystemAddr);
                }
                else
                {
                    tx_buffer[length++] = (byte)(deviceType.ToInt() + targetSystemAddr);
                }

                foreach (DeviceCommandParameterInformation par in devParamObjList)
                {
                    // Only entries in the header and page area (offset below 8) are applied here;
                    // the payload is built from the controller data below.
                    if (par.byteofs < 8)
                    {
                        set_value = par.values;
                        // GetByteValue ORs partial-byte fields, which relies on the freshly
                        // allocated buffer starting at zero.
                        Encoder.GetByteValue(tx_buffer, set_value, par.byteofs, par.bitofs, par.bitnum);

                    }

                }
                tx_buffer[7] = (byte)page_parameter;

                if (isOduKey)
                {
                    tx_buffer[8] = 0xFF;
                    // length marks the last header byte. The pair loop pre-increments before
                    // writing, so the first address lands right after it.
                    length = 8;
                }
                else
                {
                    length = 7;
                }


                int TargetAddrNum = 0;
                for (int i = 0; i < ControllerData_List.Count; i++)
                {
                    List<DeviceCommandParameterInformation> myDev_list = ControllerData_List[i].myDev_list;
                    // Reset for each list item, so the same address appearing in two items
                    // produces two separate pairs.
                    int targetAddrBak = -1;

                    for (int j = 0; j < myDev_list.Count; j++)
                    {
                        DeviceCommandParameterInformation par = myDev_list[j];
                        int setValue = par.valueToSet;

                        // A change of address opens a new pair: the address goes one past length,
                        // then length moves on to the data byte. Non-ODU trace: length starts at
                        // 7, the address goes to 8 and data is ORed into 9. The next new address
                        // goes to 10, with its data at 11.
                        if (par.addr != targetAddrBak)
                        {
                            tx_buffer[++length] = (byte)par.addr;
                            targetAddrBak = par.addr;
                            length++;
                            TargetAddrNum++;
                        }
                        // Consecutive entries with the same address share one data byte, each
                        // filling its own bit field.
                        Encoder.GetByteValue(tx_buffer, setValue, length, par.bitofs, par.bitnum);
                    }
                }

                if (isOduKey)
                {
                    // The length byte counts the page byte, the 0xFF reserve and two bytes per
                    // pair, so one pair gives 4. Non-ODU frames have no reserve, so one pair gives
                    // 3.
                    tx_buffer[6] = (byte)(TargetAddrNum * 2 + 2);
                }
                else
                {
                    tx_buffer[6] = (byte)(TargetAddrNum * 2 + 1);
                }

                // Adding the 7 header bytes gives the end index; a non-ODU frame with one pair
                // ends at 10. With 128 bytes and three more written in place, a non-ODU frame
                // holds at most 58 pairs, since 59 pairs would end at 126 and write past 127.
                tx_len_end = tx_buffer[6] + 7;

                return Encoder.SetupCotent(tx_buffer, tx_len_end);
            }
            else
            {
                log.InfoFormat("Can not find the configuartion of the command key {0}.", cmdKey);
                return null;
            }
        }

        /// <summary>
        /// control command V6
        /// </summary>
        /// <param name="cmdKey"></param>
        /// <param name="targetSystemAddr"></param>
        /// <param name="targetDeviceAddr"></param>
        /// <param name="ControllerData_List"></param>
        /// <returns></returns>
        public static CommandRequest BuildControlCommandV6(string cmdKey, int targetSystemAddr, int targetDeviceAddr, List<ControlDeviceConfigData> ControllerData_List)
        {
            // Builds an 18-byte frame: 0xFE 0xAA, the command parsed from the hex key, device
            // byte, system byte, two 0x80 bytes, seven data bytes at 7 to 13, the complemented
            // command at 14, a checksum at 15 and the trailer 0x55 0xFE. Only the first
            // ControlDeviceConfigData is encoded.
            byte[] tx_buffer = new byte[18];
            byte sum = 0xFF;
            byte add = 0x00;
            byte k = 0x01;
            int length = 0;
            tx_buffer[length++] = 0xFE;
            tx_buffer[length++] = 0xAA;
            // Convert.ToByte with base 16 throws for a key that is not one or two hex digits.
            tx_buffer[length++] = Convert.ToByte(cmdKey, 16);
            // "E2" is matched case-sensitively.
            tx_buffer[length++] = cmdKey.Equals("E2") ? (byte)0x80 : (byte)targetDeviceAddr;
            tx_buffer[length++] = (byte)targetSystemAddr;
            tx_buffer[length++] = 0x80;
            tx_buffer[length++] = 0x80;

            if (ControllerData_List.Count > 0)
            {
                List<DeviceCommandParameterInformation> myDev_list = ControllerData_List[0].myDev_list;
                // length advances once per new byteofs and the value is written at length − 1. The
                // first distinct offset fills index 7, the next fills index 8, and entries with
                // equal byteofs share one byte as bit fields.
                int lastByteOfs = -1;
                int setValue = -1;
                for (int i = 0; i < myDev_list.Count; i++)
                {
                    DeviceCommandParameterInformation par = myDev_list[i];
                    // For "B7", setValue carries over between entries and takes an entry's value
                    // only when it is positive at length 7 or 8. While length is 8, a carried
                    // value of 3 or more is raised by one, and a positive value is also written
                    // whole into index 7. An entry without a positive value writes the carried
                    // value, which starts at −1 with all low bits set.
                    if (cmdKey.Equals("B7"))
                    {
                        if (par.valueToSet > 0 && length == 7)
                        {
                            setValue = par.valueToSet;
                        }
                        if (length == 8 && setValue >= 3)
                        {
                            setValue++;
                        }
                        if (par.valueToSet > 0 && length == 8)
                        {
                            setValue = par.valueToSet;
                            Encoder.GetByteValue(tx_buffer, setValue, 7, 0, 8);
                        }
                    }
                    else
                    {
                        setValue = par.valueToSet;
                    }

                    if (par.byteofs != lastByteOfs)
                    {
                        length++;
                    }
                    lastByteOfs = par.byteofs;
                    Encoder.GetByteValue(tx_buffer, setValue, length - 1, par.bitofs, par.bitnum);
                }
            }
            else
            {
                // With no controller data the seven data bytes are zero.
                for (int i = 7; i < 14; i++)
                {
                    tx_buffer[i] = 0x00;
                }
            }

            // Index 14 is the bitwise complement of the command byte; command 0xE2 gives 0x1D.
            tx_buffer[14] = (byte)~tx_buffer[2];
            for (int i = 2; i < 15; i++)
            {
                add += tx_buffer[i];
            }
            // (add ^ 0xFF) + 1 is the two's-complement negation of the byte sum, so bytes 2 to 15
            // add to zero modulo 256. For example, a sum of 0x34 gives 0xCC.
            tx_buffer[15] = (byte)((add ^ sum) + k);
            tx_buffer[16] = 0x55;
            tx_buffer[17] = 0xFE;
            CommandRequest commandRequest = new CommandRequest();
            commandRequest.Buffer = tx_buffer;
            // Buffer_len is always 18; no SetupCotent framing is applied.
            commandRequest.Buffer_len = tx_buffer.Length;
            return commandRequest;
        }

        /// <summary>
        /// command - query
        /// </summary>
        /// <param name="targetSystemAddr"></param>
        /// <param name="targetDeviceAddr"></param>
        /// <returns></returns>
        public static CommandRequest BuildQueryCommandV6(int targetSystemAddr,int targetDeviceAddr,string command)
        {
            //需要搜索地址的指令
            string[] needSearchDeviceAddrCommands = new string[] { "E0", "E1", "E3", "EA" };

            // Uses the same 18-byte layout and checksum as BuildControlCommandV6, with all seven
            // data bytes set to 0xFF.
            CommandRequest commandRequest = new CommandRequest();
            byte[] tx_buffer = new byte[18];
            byte sum = 0xFF;
            byte add = 0x00;
            byte k = 0x01;
            tx_buffer[0] = 0xFE;
            tx_buffer[1] = 0xAA;
            tx_buffer[2] = Convert.ToByte(command, 16);
            // Commands E0, E1, E3 and EA, matched case-sensitively, get 128 added to the device
            // address; other commands carry it unchanged.
            tx_buffer[3] = needSearchDeviceAddrCommands.Contains(command) ? (byte)(targetDeviceAddr + 128) : (byte)targetDeviceAddr;
            tx_buffer[4] = (byte)targetSystemAddr;
            tx_buffer[5] = 0x80;
            tx_buffer[6] = 0x80;
            for (int i = 7; i < 14; i++)
            {
                tx_buffer[i] = 0xFF;
            }
            tx_buffer[14] = (byte)~tx_buffer[2];
            for (int i = 2; i < 15; i++)
            {
                add += tx_buffer[i];
            }
            tx_buffer[15] = (byte)((add ^ sum) + k);
            tx_buffer[16] = 0x55;
            tx_buffer[17] = 0xFE;
            commandRequest.Buffer = tx_buffer;
            commandRequest.Buffer_len = tx_buffer.Length;
            return commandRequest;
        }

        /// <summary>
        /// 查询指令
        /// </summary>
        /// <param name="address">0冷媒支路 2油分</param>
        /// <returns></returns>
        public static CommandRequest BuildQueryCommandIntermediateVariable(int address)
        {
            // Builds a 16-byte query: 0xAA, 0xC0, the address, eight 0xFF bytes, three 0x00 bytes,
            // a checksum and 0x55, with no 0xFE before or after.
            int length = 0;
            byte check_sum = 0x00;
            byte[] tx_buffer = new byte[16];
            Array.Clear(tx_buffer, 0, tx_buffer.Length);
            tx_buffer[length++] = 0xAA;
            tx_buffer[length++] = 0xC0;
            tx_buffer[length++] = (byte)(address);
            tx_buffer[length++] = 0xFF;
            tx_buffer[length++] = 0xFF;
            tx_buffer[length++] = 0xFF;
            tx_buffer[length++] = 0xFF;
            tx_buffer[length++] = 0xFF;
            tx_buffer[length++] = 0xFF;
            tx_buffer[length++] = 0xFF;
            tx_buffer[length++] = 0xFF;
            tx_buffer[length++] = 0x00;
            tx_buffer[length++] = 0x00;
            tx_buffer[length++] = 0x00;
            // Sums bytes 1 to 13 and stores the negation, so bytes 1 to 14 add to zero modulo 256.
            // For address 0, 0xC0 + 8·0xFF = 0x8B8, whose low byte 0xB8 gives checksum 0x48.
            for (int i = 1; i < 14; i++)
            {
                check_sum += tx_buffer[i];
            }
            tx_buffer[length++] = (byte)(((byte)(check_sum ^ 0xFF)) + 0x01);
            tx_buffer[length++] = 0x55;

            CommandRequest req = new CommandRequest();
            req.Buffer = tx_buffer;
            req.Buffer_len = length;
            return req;
        }

        /// <summary>
        /// 设置指令
        /// </summary>
        /// <param name="myDev_list"></param>
        /// <param name="page_parameter"></param>
        /// <param name="address">0冷媒支路 2油分</param>
        /// <returns></returns>
        public static CommandRequest BuildControlCommandIntermediateVariable(List<DeviceCommandParameterInformation> myDev_list, int page_parameter, int address = 0)
        {
            // Only the first list entry is used, so an empty list throws and the exception is
            // passed on.
            try
            {
                byte[] tx_buffer = new byte[18];
                byte check_sum = 0x00;
                int length = 0;
                tx_buffer[length++] = 0xFE;
                tx_buffer[length++] = 0xAA;
                tx_buffer[length++] = 0xED;
                tx_buffer[length++] = (byte)(address);

                // Page 0 puts the address and value at bytes 4 to 7 and fills 8 to 11 with 0xFF;
                // other pages swap the two halves. Address and value are each sent as their low 16
                // bits, low byte first, so address 0x0123 becomes 0x23, 0x01.
                if (page_parameter == 0)
                {
                    //地址
                    tx_buffer[length++] = (byte)(myDev_list[0].addr & 0xFF); //低位
                    tx_buffer[length++] = (byte)((myDev_list[0].addr & 0xFF00) >> 8); //高位
                    //data
                    tx_buffer[length++] = (byte)(myDev_list[0].valueToSet & 0xFF);
                    tx_buffer[length++] = (byte)((myDev_list[0].valueToSet & 0xFF00) >> 8);
                    for (int i = 0; i < 4; i++)
                    {
                        tx_buffer[length++] = 0xFF;
                    }
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        tx_buffer[length++] = 0xFF;
                    };
                    //地址
                    tx_buffer[length++] = (byte)(myDev_list[0].addr & 0xFF); //低位
                    tx_buffer[length++] = (byte)((myDev_list[0].addr & 0xFF00) >> 8); //高位
                                                                                      //data
                    tx_buffer[length++] = (byte)(myDev_list[0].valueToSet & 0xFF);
                    tx_buffer[length++] = (byte)((myDev_list[0].valueToSet & 0xFF00) >> 8);
                }
                for (int i = 0; i < 3; i++)
                {
                    tx_buffer[length++] = 0x00;
                }

                // The checksum covers bytes 2 to 14, from 0xED through the three zero bytes; the
                // finished frame is 18 bytes.
                for (int i = 2; i < length; i++)
                {
                    check_sum += tx_buffer[i];
                }
                tx_buffer[length++] = (byte)(((byte)(check_sum ^ 0xFF)) + 0x01);
                tx_buffer[length++] = 0x55;
                tx_buffer[length++] = 0xFE;
                CommandRequest req = new CommandRequest();
                req.Buffer = tx_buffer;
                req.Buffer_len = length;
                return req;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// 内机、机组内机的设置指令
        /// </summary>
        /// <param name="deviceType">0内机、2机组内机</param>
        /// <param name="myDev_list"></param>
        /// <param name="targetSystemAddr"></param>
        /// <param name="targetDeviceAddr"></param>
        public static CommandRequest BuildControlCommand2D(int deviceType, List<DeviceCommandParameterInformation> myDev_list,  int targetSystemAddr, int targetDeviceAddr)
        {
            try
            {
                // The "2D" configuration supplies the header bytes at offsets 4 to 6; if the
                // lookup returns null, the foreach throws and the exception is passed on.
                List<DeviceCommandParameterInformation> configs = DeviceParameterConfigHandler.GetDevParamObjList("2D");
                byte[] tx_buffer = new byte[18];
                int length = 0;
                tx_buffer[length++] = CommandConstants.HeadCode;
                tx_buffer[length++] = 0x2D;

                //TargetDeviceAddress
                tx_buffer[length++] = deviceType == 2 ? (byte)(0x81 + targetDeviceAddr) : (byte)targetDeviceAddr;
                //SystemAddress
                EncoderDeviceTypeEnum encoderDeviceType = deviceType == 2 ? EncoderDeviceTypeEnum.中间件 : EncoderDeviceTypeEnum.内机;
                // deviceType 2 selects 中间件 and, above, a target byte of 0x81 plus the device
                // address; any other value selects 内机 and the plain address.
                tx_buffer[length++] = (byte)((int)encoderDeviceType + targetSystemAddr);        //System Address
                //page parameter
                foreach (DeviceCommandParameterInformation par in configs)
                {
                    // Stops at the first entry at offset 7 or beyond, so the configuration list
                    // must be ordered by offset.
                    if (par.byteofs >= 7) break;
                    Encoder.GetByteValue(tx_buffer, par.values, par.byteofs, par.bitofs, par.bitnum);
                }
                //设置内容
                length = 7;
                foreach (DeviceCommandParameterInformation par in myDev_list)
                {
                    // Each entry's value becomes one whole byte from index 7, and the length byte
                    // at 6 comes only from the configuration. The 18-byte buffer, with three bytes
                    // appended in place, holds at most eight entries.
                    tx_buffer[length++] = (byte)par.valueToSet;
                }
                //must have
                return Encoder.SetupCotent(tx_buffer, length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a 2B frame holding the header, the configured bytes up to offset 6 and the page
        /// count in the next byte.
        /// </summary>
        public static CommandRequest BuildControlCommand2B(int deviceType, int targetSystemAddr, int targetDeviceAddr, string cmd, int page)
        {
            try
            {
                List<DeviceCommandParameterInformation> configList = DeviceParameterConfigHandler.GetDevParamObjList(cmd);
                byte[] buffer = new byte[18];
                int length = 0;
                int value = 0;

                if (null != configList && configList.Count > 0)
                {
                    buffer[length++] = CommandConstants.HeadCode;
                    buffer[length++] = 0x2B;
                    /* TargetDeviceAddress */
                    buffer[length++] = deviceType == 2 ? (byte)(0x81 + targetDeviceAddr) : (byte)targetDeviceAddr;
                    /* SystemAddress */
                    EncoderDeviceTypeEnum encoderDeviceType = deviceType == 2 ? EncoderDeviceTypeEnum.中间件 : EncoderDeviceTypeEnum.内机;
                    buffer[length++] = (byte)((int)encoderDeviceType + targetSystemAddr);
                    // Entries go to consecutive bytes from index 4, and the loop stops right after
                    // the entry at offset 6. With entries at 4, 5 and 6, the page lands at index 7
                    // and the body ends at 8.
                    foreach (DeviceCommandParameterInformation par in configList)
                    {
                        //配置参数
                        value = par.values;
                        buffer[length++] = (byte)value;
                        if (6 == par.byteofs) break;
                    }
                    /* 参数数量 */
                    buffer[length++] = (byte)page;
                }

                return Encoder.SetupCotent(buffer, length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static CommandRequest BuildControlCommand2B(List<string> signatureData, int deviceType, int targetSystemAddr, int targetDeviceAddr, string cmd)
        {
            try
            {
                List<DeviceCommandParameterInformation> configList = DeviceParameterConfigHandler.GetDevParamObjList(cmd);
                // Sized as 7 header bytes, one configured byte, 64 signature bytes, two CRC bytes
                // and the tail, so at most 64 signature strings fit.
                byte[] buffer = new byte[7 + 1 + 64 + 2 + 1];
                int length = 0;
              
                buffer[length++] = CommandConstants.HeadCode;
                buffer[length++] = 0x2B;
                /* TargetDeviceAddress */
                buffer[length++] = deviceType == 2 ? (byte)(0x81 + targetDeviceAddr) : (byte)targetDeviceAddr;
                /* SystemAddress */
                EncoderDeviceTypeEnum encoderDeviceType = deviceType == 2 ? EncoderDeviceTypeEnum.中间件 : EncoderDeviceTypeEnum.内机;
                buffer[length++] = (byte)((int)encoderDeviceType + targetSystemAddr);
                foreach (DeviceCommandParameterInformation par in configList)
                {
                    //配置参数
                    if (par.byteofs >= 8)
                    {
                        break;
                    }
                    // Entries up to offset 7 are placed by their byteofs, but length moves one per
                    // entry. The entries must therefore cover consecutive bytes from offset 4 for
                    // the signature to start at the right index.
                    Encoder.GetByteValue(buffer, par.values, par.byteofs, par.bitofs, par.bitnum);
                    length++;
                }

                // Signature bytes follow the configured header. The length byte is then set to
                // their count plus one for index 7, so 64 signature bytes give 65.
                foreach (string val in signatureData)
                {
                    // Each string is parsed as hex, so "1F" becomes 0x1F; a non-hex or too-large
                    // string throws.
                    buffer[length++] = Convert.ToByte(val, 16);
                }
                /* 参数数量 */
                buffer[6] = (byte)(signatureData.Count() + 1);

                return Encoder.SetupCotent(buffer, length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// create V4 command
        /// </summary>
        /// <param name="command">0xCB/0xCC/0xCD</param>
        /// <param name="targetSystemAddr"></param>
        /// <param name="targetDeviceAddr"></param>
        /// <param name="controlCode">0x00/0x88</param>
        /// <returns></returns>
        public static CommandRequest BuildQueryCommandV4(byte command,int targetSystemAddr, int targetDeviceAddr, byte controlCode = 0x00)
        {
            // Builds a 16-byte frame: 0xAA, command, packed address, reserve, 0x80, 0x00, control
            // code, seven zero data bytes, checksum and 0x55, with no 0xFE before or after.
            try
            {
                CommandRequest commandRequest = new CommandRequest();
                byte[] tx_buffer = new byte[16];
                byte sum = 0xFF;
                byte add = 0x00;
                byte k = 0x01;
                tx_buffer[0] = 0xAA;           // Head
                tx_buffer[1] = command;           // CMD
                // The system address is shifted left two bits and the device address added, so the
                // device must be 0 to 3; system 1 with device 2 gives 0x06.
                tx_buffer[2] = (byte)((targetSystemAddr << 2) + (byte)targetDeviceAddr);
                tx_buffer[3] = 0X00;   // Reserve
                tx_buffer[4] = 0x80;           // 包序号
                tx_buffer[5] = 0X00;           // 包个数\
                tx_buffer[6] = controlCode;           // 包个数
                for (int i = 7; i < 14; i++)
                {
                    tx_buffer[i] = 0x00;
                }    // 数据
                tx_buffer[13] = 0x00;
                // The sum covers bytes 1 to 14 while index 14 is still zero, so storing the
                // negation makes bytes 1 to 14 add to zero modulo 256.
                for (int i = 1; i < 15; i++)
                {
                    add += tx_buffer[i];
                }
                tx_buffer[14] = (byte)((add ^ sum) + k);
                tx_buffer[15] = 0x55;
                commandRequest.Buffer = tx_buffer;
                commandRequest.Buffer_len = tx_buffer.Length;
                return commandRequest;
            }
            catch (Exception ex)
            {
                // Logs the error before rethrowing; the other builders here rethrow without
                // logging.
                log.Error(ex.Message, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds the fixed 19-byte sync frame: command 0x1D to 0x80 plus the device address,
        /// system byte 0x10 plus the system address, and length byte 8 covering indices 7 to 14. It
        /// frames itself rather than using SetupCotent: CRC16 low byte first, then the tail code
        /// and a single trailing 0xFE, with no leading 0xFE.
        /// </summary>
        public static CommandRequest BuildNegotiationCommunicationSyncCommand(int targetSystemAddr, int targetDeviceAddr)
        {
            CommandRequest commandRequest = new CommandRequest();
            byte[] tx_buffer = new byte[19];
            tx_buffer[0] = CommandConstants.HeadCode;
            tx_buffer[1] = 0x1D;
            tx_buffer[2] = (byte)(0X80 + targetDeviceAddr);
            tx_buffer[3] = (byte)(0x10 + targetSystemAddr);
            tx_buffer[4] = 0xF0;
            tx_buffer[5] = 0x40;
            tx_buffer[6] = 0x08;
            tx_buffer[7] = 0x00;
            tx_buffer[8] = 0x00;
            tx_buffer[9] = 0x00;
            tx_buffer[10] = 0x01;
            tx_buffer[11] = 0x08;
            tx_buffer[12] = 0x01;
            tx_buffer[13] = 0x00;
            tx_buffer[14] = 0x00;
            // 19 − 4 = 15, so the CRC covers indices 0 to 14, leaving out the CRC, tail and 0xFE
            // slots.
            ushort crc = CRC.CheckSumCrc16(tx_buffer, tx_buffer.Length - 4);
            byte crc_lo = (byte)crc;  // 低位 
            byte cre_hi = (byte)(crc >> 8);   // 高位
            tx_buffer[15] = crc_lo;
            tx_buffer[16] = cre_hi;
            tx_buffer[17] = CommandConstants.TailCode;
            tx_buffer[18] = 0xFE;
            commandRequest.Buffer = tx_buffer;
            commandRequest.Buffer_len = tx_buffer.Length;
            return commandRequest;
        }

        /// <summary>
        /// Uses the same framing as the sync frame in 16 bytes. Length byte 5 covers sub-code 0x02
        /// at index 7 and the four serial settings at 8 to 11.
        /// </summary>
        public static CommandRequest BuildNegotiationCommunicationRequestCommand(int targetSystemAddr, int targetDeviceAddr,byte baudRate,byte dataBits,byte stopBits,byte parity)
        {
            CommandRequest commandRequest = new CommandRequest();
            byte[] tx_buffer = new byte[16];
            tx_buffer[0] = CommandConstants.HeadCode;
            tx_buffer[1] = 0x1D;
            tx_buffer[2] = (byte)(0X80 + targetDeviceAddr);
            tx_buffer[3] = (byte)(0x10 + targetSystemAddr);
            tx_buffer[4] = 0xF0;
            tx_buffer[5] = 0x40;
            tx_buffer[6] = 0x05;
            tx_buffer[7] = 0x02;
            tx_buffer[8] = baudRate;
            tx_buffer[9] = dataBits;
            tx_buffer[10] = stopBits;
            tx_buffer[11] = parity;
            // 16 − 4 = 12, so the CRC spans indices 0 to 11.
            ushort crc = CRC.CheckSumCrc16(tx_buffer, tx_buffer.Length - 4);
            byte crc_lo = (byte)crc;  // 低位 
            byte cre_hi = (byte)(crc >> 8);   // 高位
            tx_buffer[12] = crc_lo;
            tx_buffer[13] = cre_hi;
            tx_buffer[14] = CommandConstants.TailCode;
            tx_buffer[15] = 0xFE;
            commandRequest.Buffer = tx_buffer;
            commandRequest.Buffer_len = tx_buffer.Length;
            return commandRequest;
        }

        /// <summary>
        /// Identical to the request frame except for sub-code 0x04 at index 7.
        /// </summary>
        public static CommandRequest BuildNegotiationCommunicationConfirmCommand(int targetSystemAddr, int targetDeviceAddr, byte baudRate, byte dataBits, byte stopBits, byte parity)
        {
            CommandRequest commandRequest = new CommandRequest();
            byte[] tx_buffer = new byte[16];
            tx_buffer[0] = CommandConstants.HeadCode;
            tx_buffer[1] = 0x1D;
            tx_buffer[2] = (byte)(0X80 + targetDeviceAddr);
            tx_buffer[3] = (byte)(0x10 + targetSystemAddr);
            tx_buffer[4] = 0xF0;
            tx_buffer[5] = 0x40;
            tx_buffer[6] = 0x05;
            tx_buffer[7] = 0x04;
            tx_buffer[8] = baudRate;
            tx_buffer[9] = dataBits;
            tx_buffer[10] = stopBits;
            tx_buffer[11] = parity;
            ushort crc = CRC.CheckSumCrc16(tx_buffer, tx_buffer.Length - 4);
            byte crc_lo = (byte)crc;  // 低位 
            byte cre_hi = (byte)(crc >> 8);   // 高位
            tx_buffer[12] = crc_lo;
            tx_buffer[13] = cre_hi;
            tx_buffer[14] = CommandConstants.TailCode;
            tx_buffer[15] = 0xFE;
            commandRequest.Buffer = tx_buffer;
            commandRequest.Buffer_len = tx_buffer.Length;
            return commandRequest;
        }

        /// <summary>
        /// data handle encoder
        /// </summary>
        /// <param name="tx_buffer"></param>
        /// <param name="tx_len_end"></param>
        /// <returns></returns>
        public static CommandRequest SetupCotent(byte[] tx_buffer, int tx_len_end)
        {
            // Computes the CRC16 over bytes 0 up to tx_len_end and appends it low byte first,
            // followed by the tail code, in the caller's buffer. The caller must leave three free
            // bytes past the end index.
            ushort crc = CRC.CheckSumCrc16(tx_buffer, tx_len_end);
            byte crc_lo = (byte)crc;  // 低位 
            byte cre_hi = (byte)(crc >> 8);   // 高位
            tx_buffer[tx_len_end++] = crc_lo;
            tx_buffer[tx_len_end++] = cre_hi;
            tx_buffer[tx_len_end++] = CommandConstants.TailCode;

            // With the leading flag on, the frame is copied one position right into a new array,
            // with room left for the trailing 0xFE. Trace for end index 10: CRC goes to 10 and 11
            // and the tail to 12, giving a count of 13. The new array holds 15 bytes, with the
            // frame at 1..13, 0xFE at 0 and 14, and Buffer_len 15.
            if (bBeginAddFE)
            {
                byte[] newbuf = new byte[(tx_len_end = tx_len_end + 1) + 1];
                newbuf[0] = 0xFE;
                Array.Copy(tx_buffer, 0, newbuf, 1, tx_len_end - 1);
                tx_buffer = newbuf;
            }
            // Without the leading flag, the trailing 0xFE goes into the caller's buffer. Either
            // way, Buffer_len rather than the array length marks the end of the frame.
            if (bEndAddFE)
            {
                tx_buffer[tx_len_end++] = 0xFE;
            }

            CommandRequest req = new CommandRequest();
            req.Buffer = tx_buffer;
            req.Buffer_len = tx_len_end;
            return req;
        }
        /// <summary>
        /// A full byte (bitofs 0, bitnum 8) is assigned outright. Any other field is masked to
        /// bitnum bits, shifted left by bitofs and ORed in, so its target bits must already be
        /// clear. Offsets outside the buffer are skipped silently.
        /// </summary>
        public static void GetByteValue(byte[] tx_buffer, int setvalue, int byteofs, int bitofs, int bitnum)
        {
            int value16;

            if (bitofs == 0 && bitnum == 8)
            {
                if (byteofs < tx_buffer.Length)
                {
                    tx_buffer[byteofs] = (byte)setvalue;
                }
                else
                {
                    /* byteofs overflow */
                }
            }
            else if ((bitofs + bitnum) > 8 && (bitofs + bitnum) < 17)
            {
                // A field ending past bit 8 but within bit 16 spills into the next byte. For
                // example, 0x1FF with bitofs 4 and bitnum 9 becomes 0x1FF0, ORing 0xF0 into
                // byteofs and 0x1F into the next byte.
                if ((byteofs + 1) < tx_buffer.Length)
                {
                    value16 = (((setvalue & (0xFFFF >> (16 - bitnum))) << bitofs)) ;
                    tx_buffer[byteofs] |= (byte)(value16 & 0xFF);
                    tx_buffer[byteofs + 1] |= (byte)((value16 >> 8) & 0xFF);
                }
            }
            else
            {
                if (byteofs < tx_buffer.Length)
                {
                    // A field inside one byte: value 5 with bitofs 2 and bitnum 3 masks to 5,
                    // shifts to 0x14, and that is ORed in.
                    tx_buffer[byteofs] |= (byte)(((setvalue & (0xFF >> (8 - bitnum))) << bitofs));
                }
            }
        }






        /// <summary>
        /// BUILD UPGRADE COMMAND
        /// </summary>
        /// <param name="upgradeCommandInformation"></param>
        /// <returns></returns>
        public static UpgradeCommandRequest BuildUpgradeCommand(ref UpgradeCommandInformation upgradeCommandInformation)
        {
            // Returns null when the information is null; the ref parameter itself is never
            // reassigned.
            UpgradeCommandRequest upgradeCommandRequest = null;
            if (null != upgradeCommandInformation)
            {
                upgradeCommandRequest = new UpgradeCommandRequest();
                // Two bytes longer than LengthOfMessage, leaving room for the 0xFE guard bytes
                // added at the end.
                byte[] buffer = new byte[upgradeCommandInformation.LengthOfMessage + 2];

                buffer[0] = CommandConstants.HeadCode;
                buffer[1] = CommandConstants.cmd_41;
                buffer[2] = (byte)upgradeCommandInformation.TargetDeviceAddr;
                buffer[3] = (byte)upgradeCommandInformation.TargetSystemAddr;
                buffer[4] = 0x80;
                buffer[5] = 0x00;
                // DataSize counts the bytes from index 7: the sub-function, the four type bytes
                // and the OtherData bytes.
                buffer[6] = upgradeCommandInformation.DataSize;
                buffer[7] = upgradeCommandInformation.SubFunctionCode;
                
                // Only the first two bytes of BitConverter's output are used; on little-endian
                // hosts these are the low 16 bits, low byte first.
                byte[] byte_mainType = BitConverter.GetBytes(upgradeCommandInformation.DeviceMainType);
                buffer[8] = byte_mainType[0];
                buffer[9] = byte_mainType[1];
                byte[] byte_subType = BitConverter.GetBytes(upgradeCommandInformation.DeviceSubType);
                buffer[10] = byte_subType[0];
                buffer[11] = byte_subType[1];
                
                // OtherData[0] onward fills indices 12 to DataSize + 6, so OtherData needs at
                // least DataSize − 5 bytes; DataSize 10 copies five.
                for (int i = 12; i < upgradeCommandInformation.DataSize + 7; i++)
                {
                    buffer[i] = upgradeCommandInformation.OtherData[i - 12];
                }
                byte[] byte_crc = CRC.getCRC16(buffer, buffer.Length - 2);
                // CRC and tail sit at LengthOfMessage − 3 to − 1 while the data ends at DataSize +
                // 6, so the two meet only when LengthOfMessage is DataSize + 10.
                buffer[upgradeCommandInformation.LengthOfMessage - 3] = byte_crc[0];
                buffer[upgradeCommandInformation.LengthOfMessage - 2] = byte_crc[1];
                buffer[upgradeCommandInformation.LengthOfMessage - 1] = CommandConstants.TailCode;
                // The frame is shifted one byte right behind a leading 0xFE. The last copied byte
                // is then overwritten with the trailing 0xFE, for LengthOfMessage + 2 bytes in
                // all.
                int bufferLength = buffer.Length;
                byte[] newbuf = new byte[bufferLength];
                newbuf[0] = 0xFE;
                Array.Copy(buffer, 0, newbuf, 1, bufferLength - 1);
                buffer = newbuf;
                buffer[bufferLength - 1] = 0xFE;
                upgradeCommandRequest.UpgradeCommandBuffer = buffer;
                upgradeCommandRequest.UpgradeCommandlength = buffer.Length;
            }
            return upgradeCommandRequest;
        }
    }
}
