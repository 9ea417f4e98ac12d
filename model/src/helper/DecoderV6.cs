/*
 * Turns raw reply frames from the air-conditioning bus into model objects, with a separate static
 * decoder for each reply layout: system E0, EA and E3, outdoor E1, indoor D1, D0 and C0, three C1
 * variants, four D2 variants, and the branch box D8. Two framings occur. Variable frames carry a
 * payload length in byte 6 and must hold 0x55 at index length + 8. The D1, D0, C0 and C1 frames
 * are fixed at 32 bytes with 0x55 at index 31. After framing passes, each decoder copies the
 * address bytes at indices 2–5, then masks and shifts single bytes into properties and scales
 * sensor bytes by fixed offsets, often passing 0xFF or 255 through unchanged. Some layouts depend
 * on a type read earlier in the same frame or on the outdoor type or OnLineIdu passed in, and
 * fault numbers go either to Decoder.get_fault or to the local get_fault and MergeFaultCode, which
 * build codes such as "E1,E3".
 */
using System;
using System.Globalization;
using log4net;
using model.v6;
using model;
using model.enums.v6;
using model.constant;
using util;

namespace helper
{
    /// <summary>
    /// Decodes response frames from the air-conditioning bus into model objects. Every decoder
    /// returns null when the input is null, too short, or fails the frame check. It never throws
    /// for those cases. Fields whose byte lies past the payload end stay at their default values.
    /// </summary>
    public class DecoderV6
    {
        /// <summary>
        /// One log4net logger, created by the static initializer and shared by every static method
        /// in the class under the name "DecoderV6".
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("DecoderV6");
        #region 发送查询系统参数应答的解析方法 SYS_E0
        /// <summary>
        /// 发送查询系统参数应答的解析方法 SYS_E0
        /// </summary>
        /// <param name="response_E0"></param>
        /// <returns></returns>
        public static SYS_E0 Decoder_E0(byte[] response_E0)
        {
            // The result stays null unless the trailer test below passes, so every rejected frame
            // reaches the single return at the end as null and no partly filled object is ever
            // handed back.
            SYS_E0 sysInfo = null;
            // Seven bytes is the least needed to read the length byte at index 6. The null test
            // comes first, so Length is never read on a null array.
            if (response_E0 == null || response_E0.Length < 7)
            {
                return null;
            }
            // Byte 6 holds the payload length, so the payload runs from index 7 to index end. For
            // example, a length byte of 20 gives end = 26, and the 0x55 trailer is expected at
            // index 28. The array must then hold at least 29 bytes.
            int end = response_E0[6] + 6;
            // The length test runs before the trailer index is read. Without it, a length byte
            // larger than the buffer would throw IndexOutOfRangeException instead of returning
            // null.
            if (response_E0.Length > end + 2 && response_E0[end + 2] == 0x55)
            {
                // The object is created only after framing succeeds. From here each block tests
                // end against its own highest index, so a short payload fills the leading fields
                // and leaves the later ones at their defaults.
                sysInfo = new SYS_E0();
                //目标地址
                sysInfo.Target_low_address = Convert.ToInt32(response_E0[2]);
                // Address bytes 2 to 5 are copied as plain 0–255 integers, low byte before high
                // byte for both the target and the source. Nothing here compares them with the
                // address that was queried.
                sysInfo.Target_high_address = Convert.ToInt32(response_E0[3]);
                //源地址
                sysInfo.Original_low_address = Convert.ToInt32(response_E0[4]);
                sysInfo.Original_high_address = Convert.ToInt32(response_E0[5]);
                //后面字节总数
                sysInfo.ContentLength = Convert.ToInt32(response_E0[6]);
                //读取第7个字节：运行模式、预热、回油标志位、除霜
                if (end >= 7)
                {
                    // Byte 7 packs four values: the low nibble is the run mode, bits 5, 6 and 7
                    // are single flags, and bit 4 is not read. For example, 0xA3 gives mode 3,
                    // preheating 1, oil return 0 and defrosting 1.
                    sysInfo.RunningMode = response_E0[7] & 15;
                    sysInfo.Preheating = (response_E0[7] & 32) >> 5;
                    sysInfo.OilReturn = (response_E0[7] & 64) >> 6;
                    sysInfo.Defrosting = (response_E0[7] & 128) >> 7;
                }
                //读取第8个字节：ODU1-8在线状态、错误状态
                if (end >= 8)
                {
                    // Bits 0–3 flag outdoor units 0–3 as online, and bits 4–7 flag the same four
                    // units as in error. Each flag is true only when its isolated bit equals 1.
                    // For example, 0x13 gives units 0 and 1 online and unit 0 in error.
                    sysInfo.Is_odu_online_0 = (response_E0[8] & 1) == 1;
                    sysInfo.Is_odu_online_1 = (response_E0[8] & 2) >> 1 == 1;
                    sysInfo.Is_odu_online_2 = (response_E0[8] & 4) >> 2 == 1;
                    sysInfo.Is_odu_online_3 = (response_E0[8] & 8) >> 3 == 1;
                    sysInfo.Is_odu_error_0 = (response_E0[8] & 16) >> 4 == 1;
                    sysInfo.Is_odu_error_1 = (response_E0[8] & 32) >> 5 == 1;
                    sysInfo.Is_odu_error_2 = (response_E0[8] & 64) >> 6 == 1;
                    sysInfo.Is_odu_error_3 = (response_E0[8] & 128) >> 7 == 1;
                }
                //读取第9个字节：室外机型号
                if (end >= 9)
                {
                    // The low five bits give the unit type. A value of 31 makes the branch below
                    // skip the bytes 9–17 fields, which then keep their defaults.
                    sysInfo.OduDeviceType = response_E0[9] & 31;
                }
                //读取12个字节：室外机运行能需
                if (end >= 12)
                {
                    // The energy need is the raw byte, 0–255, with no scale or offset.
                    sysInfo.OduDeviceOperatingEnergyNeeds = Convert.ToInt32(response_E0[12]);
                }
                //读取14个字节：室外机环境温度
                if (end >= 14)
                {
                    // A temperature byte is stored as (°C × 2) + 50. For example, 90 gives (90 −
                    // 50) / 2 = 20.0, and 0 gives −25.0.
                    sysInfo.OduDeviceEnvironmentTemp = (Convert.ToDouble(response_E0[14]) - 50) / 2;
                }
                //读取17个字节：新老协议位
                if (end >= 17)
                {
                    // NewProtocol sits outside the type-31 branch, so it is decoded for every unit
                    // type. Only bit 1 of byte 17 feeds it, giving 0 or 1.
                    sysInfo.NewProtocol = (Convert.ToInt32(response_E0[17]) & 2) >> 1;
                }
                //读取18个字节：室内机vip地址
                if (end >= 18)
                {
                    // The VIP address is copied as the raw byte.
                    sysInfo.IduVipAddress = Convert.ToInt32(response_E0[18]);
                }
                //读取20个字节：室内机强冷或热强开机系数
                if (end >= 20)
                {
                    // The forced heating or cooling factor is the raw byte, 0–255, with no
                    // scaling.
                    sysInfo.SuperHeatingOrCooling = Convert.ToInt32(response_E0[20]);
                }
                //读取21个字节：模块级差、模块类型
                if (end >= 21)
                {
                    // The low nibble gives the stage and the high nibble the type, each from 0 to
                    // 15. For example, 0x25 gives stage 5 and type 2.
                    sysInfo.ModelStage = Convert.ToInt32(response_E0[21]) & 15;
                    sysInfo.ModelType = (Convert.ToInt32(response_E0[21]) & 240) >> 4;
                }
                //读取22个字节：室外机方明监控信号判断
                if (end >= 22)
                {
                    // Bits 0–4 of byte 22 are five separate 0/1 signals, and bits 5–7 are not
                    // read. For example, 0x12 sets only the heat dissipation protection signal and
                    // the hydraulic start signal.
                    sysInfo.AntiCondensationSignal = Convert.ToInt32(response_E0[22]) & 1;
                    sysInfo.RefrigerantHeatDissipationProtectionSignal = (Convert.ToInt32(response_E0[22]) & 2) >> 1;
                    sysInfo.AbilityDownSignal = (Convert.ToInt32(response_E0[22]) & 4) >> 2;
                    sysInfo.ShutdownOfHydraulicModuleSignal = (Convert.ToInt32(response_E0[22]) & 8) >> 3;
                    sysInfo.StartOfHydraulicModuleSignal = (Convert.ToInt32(response_E0[22]) & 16) >> 4;
                }
                //读取23字节：是否开启室外机自动清潔
                if (end >= 23)
                {
                    // Only bit 0 of byte 23 is used, so OduAutoClean is 0 or 1.
                    sysInfo.OduAutoClean = Convert.ToInt32(response_E0[23]) & 1;
                }

                // The fields below are decoded only when the type bits are not 31. Byte 17 is
                // partly read above regardless of type, and its remaining bits are read here.
                if (Convert.ToInt32(sysInfo.OduDeviceType) != 31)
                {
                    //读取第9个字节：新旧热回收偏移位、室内机是否外机选择
                    if (end >= 9)
                    {
                        // Byte 9 is split. Bits 0–4 were already used for OduDeviceType, and bits
                        // 5–7 are read here.
                        sysInfo.HeatRecoveryMachine = (response_E0[9] & 32) >> 5;
                        // Bits 5, 6 and 7 are each shifted down to 0 or 1. For example, byte 9 =
                        // 0xC8 gives type 8, HeatRecoveryMachine 0, IsAutoModel 1 and
                        // NewHeatRecoveryMachine 1.
                        sysInfo.IsAutoModel = (response_E0[9] & 64) >> 6;
                        sysInfo.NewHeatRecoveryMachine = (response_E0[9] & 128) >> 7;
                    }
                    //读取第10个字节：室外机进水温度
                    if (end >= 10)
                    {
                        // The inlet water temperature uses the same (v − 50) / 2 scale as byte 14
                        // and has no 0xFF test, so a raw 255 becomes 102.5.
                        sysInfo.T2b = (Convert.ToDouble(response_E0[10]) - 50) / 2;
                    }
                    //读取11个字节：室内机开启数量
                    if (end >= 11)
                    {
                        // The count of running indoor units is the raw byte.
                        sysInfo.NumberOfActiveInsideDevice = Convert.ToInt32(response_E0[11]);
                    }
                    //读取13个字节：室外排气温度
                    if (end >= 13)
                    {
                        // The exhaust temperature is the raw byte. It does not get the offset and
                        // halving used for the other temperatures in this frame.
                        sysInfo.ExhaustTemperature = Convert.ToInt32(response_E0[13]);
                    }
                    //读取15个字节：主机优先模式
                    if (end >= 15)
                    {
                        // Bit 4 of byte 15 is not read.
                        sysInfo.PreferredOfMode = Convert.ToInt32(response_E0[15]) & 15;
                        // Bits 5, 6 and 7 of byte 15 are single flags. For example, 0xA2 gives
                        // preferred mode 2, ProhibitHeating 1, ProhibitRefrigeration 0 and
                        // PreferredOfModelFlag 1.
                        sysInfo.ProhibitHeating = (Convert.ToInt32(response_E0[15]) & 32) >> 5;
                        sysInfo.ProhibitRefrigeration = (Convert.ToInt32(response_E0[15]) & 64) >> 6;
                        sysInfo.PreferredOfModelFlag = (Convert.ToInt32(response_E0[15]) & 128) >> 7;
                    }
                    //读取16个字节：节流级别、正常控制失败提示、化霜等级、是否显示模块不匹配、室外机高静压、室内风机类型
                    if (end >= 16)
                    {
                        // Bits 0–1 and bits 3–4 are two separate values from 0 to 3, and the other
                        // bits are single flags. For example, 0x1D gives superheat level 1,
                        // NormalControl 1 and defrosting level 3.
                        sysInfo.DegreeOfSuperheatLevel = Convert.ToInt32(response_E0[16]) & 3;
                        sysInfo.NormalControl = (Convert.ToInt32(response_E0[16]) & 4) >> 2;
                        sysInfo.DefrostingLevel = (Convert.ToInt32(response_E0[16]) & 24) >> 3;
                        sysInfo.IsShowModelConflict = (Convert.ToInt32(response_E0[16]) & 32) >> 5;
                        sysInfo.OduDeviceSuperConfig = (Convert.ToInt32(response_E0[16]) & 64) >> 6;
                        sysInfo.InsideDeviceElectronicAdjustWay = (Convert.ToInt32(response_E0[16]) & 128) >> 7;
                    }
                    //读取17个字节：开外机电调方式、室内机控制方式、室内可以选择运行模式、室内机机器容量对系统运行能需是否有影响	
                    //备用运行、制热调试方式、制冷调试方式
                    if (end >= 17)
                    {
                        // Bit 1 of byte 17 is NewProtocol, read earlier, so this block skips it.
                        sysInfo.OpenIduElectronicAdjustWay = (Convert.ToInt32(response_E0[17])) & 1;
                        // Bits 2–7 are six 0/1 flags read in order. For example, 0x85 gives
                        // OpenIduElectronicAdjustWay 1, IduControlWay 1 and RefrigerationTest 1,
                        // while NewProtocol, read earlier from bit 1, is 0.
                        sysInfo.IduControlWay = (Convert.ToInt32(response_E0[17]) & 4) >> 2;
                        sysInfo.IduReceiveAutoModel = (Convert.ToInt32(response_E0[17]) & 8) >> 3;
                        sysInfo.IduEnergyNeedDependent = (Convert.ToInt32(response_E0[17]) & 16) >> 4;
                        sysInfo.BackupRun = (Convert.ToInt32(response_E0[17]) & 32) >> 5;
                        sysInfo.HeatingTest = (Convert.ToInt32(response_E0[17]) & 64) >> 6;
                        sysInfo.RefrigerationTest = (Convert.ToInt32(response_E0[17]) & 128) >> 7;
                    }
                }
            }
            // Null when framing failed. Otherwise the object holds every field whose byte lay
            // inside the payload, and the type-dependent fields only when the type bits were not
            // 31.
            return sysInfo;
        }
        #endregion

        #region 发送查询机组机器功率参数应答的解析方法 SYS_EA
        /// <summary>
        /// 发送查询机组机器功率参数应答的解析方法 SYS_EA
        /// </summary>
        /// <param name="response_EA"></param>
        /// <returns></returns>
        public static SYS_EA Decoder_EA(byte[] response_EA)
        {
            // Null until framing passes, as in Decoder_E0.
            SYS_EA sysInfo = null;
            // The length byte at index 6 must exist before end can be computed, hence the
            // seven-byte minimum.
            if (response_EA == null || response_EA.Length < 7)
            {
                return null;
            }
            // Same framing rule as Decoder_E0: payload length in byte 6, 0x55 trailer at end + 2.
            int end = response_EA[6] + 6;
            if (response_EA.Length > end + 2 && response_EA[end + 2] == 0x55)
            {
                // From here each power block needs its highest byte inside the payload. For
                // example, a length byte of 8 gives end = 14 and fills only the master and slave 1
                // values.
                sysInfo = new SYS_EA();
                //目标地址
                sysInfo.Target_low_address = Convert.ToInt32(response_EA[2]);
                // Address bytes are copied exactly as in Decoder_E0.
                sysInfo.Target_high_address = Convert.ToInt32(response_EA[3]);
                //源地址
                sysInfo.Original_low_address = Convert.ToInt32(response_EA[4]);
                sysInfo.Original_high_address = Convert.ToInt32(response_EA[5]);
                //后面字节总数
                sysInfo.ContentLength = Convert.ToInt32(response_EA[6]);
                //读取7（低），8（中），9（高），10（小数）个字节：总机功率
                if (end >= 10)
                {
                    // A value is decoded only when none of its four bytes is 0xFF. Otherwise the
                    // property keeps its default.
                    if ((response_EA[7] != 0xFF) && (response_EA[8] != 0xFF) && (response_EA[9] != 0xFF) && (response_EA[10] != 0xFF))
                    {
                        // The bytes are packed BCD: each hex digit pair is read as two decimal
                        // digits. Bytes 10, 9, 8 form the integer part, high to low, and byte 7 is
                        // the fraction. For example, 10=0x00, 9=0x12, 8=0x34, 7=0x25 builds
                        // "001234.25", which gives 1234.25.
                        string number = response_EA[10].ToString("X2").PadLeft(2, '0') + response_EA[9].ToString("X2").PadLeft(2, '0') + response_EA[8].ToString("X2").PadLeft(2, '0') + "." + response_EA[7].ToString("X2").PadLeft(2, '0');
                        sysInfo.MasterDeviceElectricity = Convert.ToDouble(number, CultureInfo.InvariantCulture);
                    }
                }
                //读取11（低），12（中），13（高），14（小数）个字节：从机1功率 
                if (end >= 14)
                {
                    if ((response_EA[11] != 0xFF) && (response_EA[12] != 0xFF) && (response_EA[13] != 0xFF) && (response_EA[14] != 0xFF))
                    {
                        string number = response_EA[14].ToString("X2").PadLeft(2, '0') + response_EA[13].ToString("X2").PadLeft(2, '0') + response_EA[12].ToString("X2").PadLeft(2, '0') + "." + response_EA[11].ToString("X2").PadLeft(2, '0');
                        // Slave 1 repeats the master layout four bytes later. Byte 14 is the high
                        // integer pair, bytes 13 and 12 follow, and byte 11 is the fraction.
                        sysInfo.Slave1DeviceElectricity = Convert.ToDouble(number, CultureInfo.InvariantCulture);
                    }
                }
                //读取15（低），16（中），17（高），18（小数）个字节：从机2功率  
                if (end >= 18)
                {
                    if ((response_EA[15] != 0xFF) && (response_EA[16] != 0xFF) && (response_EA[17] != 0xFF) && (response_EA[18] != 0xFF))
                    {
                        string number = response_EA[18].ToString("X2").PadLeft(2, '0') + response_EA[17].ToString("X2").PadLeft(2, '0') + response_EA[16].ToString("X2").PadLeft(2, '0') + "." + response_EA[15].ToString("X2").PadLeft(2, '0');
                        // Slave 2 uses bytes 18 down to 15 in the same BCD order, so 0x00 0x00
                        // 0x05 0x50 reads as "000005.50", or 5.5.
                        sysInfo.Slave2DeviceElectricity = Convert.ToDouble(number, CultureInfo.InvariantCulture);
                    }
                }
                //读取19（低），20（中），21（高），22（小数）个字节：从机3功率  
                if (end >= 22)
                {
                    if ((response_EA[19] != 0xFF) && (response_EA[20] != 0xFF) && (response_EA[21] != 0xFF) && (response_EA[22] != 0xFF))
                    {
                        string number = response_EA[22].ToString("X2").PadLeft(2, '0') + response_EA[21].ToString("X2").PadLeft(2, '0') + response_EA[20].ToString("X2").PadLeft(2, '0') + "." + response_EA[19].ToString("X2").PadLeft(2, '0');
                        // Slave 3 uses bytes 22 down to 19. A 0xFF in any of them leaves the value
                        // at its default.
                        sysInfo.Slave3DeviceElectricity = Convert.ToDouble(number, CultureInfo.InvariantCulture);
                    }
                }

                //读取23，24个字节：总机能量
                if (end >= 24)
                {
                    // A big-endian 16-bit count scaled by 10. For example, 23=0x01 and 24=0x2C
                    // gives (256 + 44) × 10 = 3000. The largest value is 655350.
                    sysInfo.MasterPower = (response_EA[23] * 256 + response_EA[24]) * 10;
                }
                //读取25，26个字节：从机1能量
                if (end >= 26)
                {
                    // The slave energy values repeat the master formula two bytes apart, high byte
                    // first, times 10. For example, 0x00 and 0x0A give 100.
                    sysInfo.Slave1Power = (response_EA[25] * 256 + response_EA[26]) * 10;
                }
                //读取27，28个字节：从机2能量
                if (end >= 28)
                {
                    sysInfo.Slave2Power = (response_EA[27] * 256 + response_EA[28]) * 10;
                }
                //读取29，30个字节：从机3能量
                if (end >= 30)
                {
                    // Slave 3 energy needs end of at least 30, which means a payload length byte
                    // of 24 or more.
                    sysInfo.Slave3Power = (response_EA[29] * 256 + response_EA[30]) * 10;
                }
            }
            // Null on bad framing. Otherwise each power value is present only when its bytes were
            // in range and, for the BCD values, free of 0xFF.
            return sysInfo;
        }
        #endregion

        #region 发送查询室外机功能设定的应答的解析方法 SYS_E3
        /// <summary>
        /// 发送查询室外机功能设定的应答的解析方法 SYS_E3
        /// </summary>
        /// <param name="response_E3"></param>
        /// <returns></returns>
        public static SYS_E3 Decoder_E3(byte[] response_E3)
        {
            // Null until framing passes, as in Decoder_E0.
            SYS_E3 sysInfo = null;
            if (response_E3 == null || response_E3.Length < 7)
            {
                return null;
            }
            // Same length and 0x55 trailer framing as Decoder_E0.
            int end = response_E3[6] + 6;
            if (response_E3.Length > end + 2 && response_E3[end + 2] == 0x55)
            {
                // The fields below follow the same per-block end test as in Decoder_E0.
                sysInfo = new SYS_E3();
                //目标地址
                sysInfo.Target_low_address = Convert.ToInt32(response_E3[2]);
                sysInfo.Target_high_address = Convert.ToInt32(response_E3[3]);
                //源地址
                sysInfo.Original_low_address = Convert.ToInt32(response_E3[4]);
                sysInfo.Original_high_address = Convert.ToInt32(response_E3[5]);
                //后面字节总数
                sysInfo.ContentLength = Convert.ToInt32(response_E3[6]);
                //读取7个字节：室外机外机型号功能位
                if (end >= 7)
                {
                    // The detail type is the whole raw byte, with no mask.
                    sysInfo.Odu_detail_type = Convert.ToInt32(response_E3[7]);
                }
                //读取8个字节：优先模式（只读1-4位）、限功率设置
                if (end >= 8)
                {
                    // A whole byte of 15 means "not set". Both nibbles are then left unassigned,
                    // even though the high nibble alone would be 0.
                    if (response_E3[8] != 15) { sysInfo.PreferredOfMode = response_E3[8] & 15; }
                    // For example, 0x32 gave preferred mode 2 on the line above, and gives power
                    // limiting setting 3 here.
                    if (response_E3[8] != 15) { sysInfo.PowerLimitingSettings = (response_E3[8] & 240) >> 4; }
                }
                //读取9个字节：静音设置（只读1-4位）、静压设置
                if (end >= 9)
                {
                    // Same rule as byte 8: a raw value of 15 leaves both settings unassigned.
                    if (response_E3[9] != 15) { sysInfo.SilenceSettings = response_E3[9] & 15; }
                    // For example, 0x41 gives silence setting 1 and static pressure setting 4,
                    // while 0x0F leaves both unset.
                    if (response_E3[9] != 15) { sysInfo.StaticPressureSettings = (response_E3[9] & 240) >> 4; }
                }
                //读取10个字节：是否下雪（只读1-4位）、Eco设置
                if (end >= 10)
                {
                    // Byte 10 has no "not set" value. Both nibbles are always copied.
                    sysInfo.IsSnows = response_E3[10] & 15;
                    // For example, 0x21 gives IsSnows 1 and EcoSettings 2.
                    sysInfo.EcoSettings = (response_E3[10] & 240) >> 4;
                }
            }
            // Null on bad framing. Otherwise settings bytes 8 and 9 may stay unset because of the
            // 15 rule.
            return sysInfo;
        }
        #endregion

        #region 发送查询室外机信息的应答的解析方法 ODU_E1
        /// <summary>
        /// 发送查询室外机信息的应答的解析方法 ODU_E1
        /// </summary>
        /// <param name="response_E1"></param>
        /// <returns></returns>
        public static ODU_E1 Decoder_E1(byte[] response_E1, model.enums.v6.OduTypeEnum oduTypeEnum)
        {
            // Null until framing passes, as in Decoder_E0.
            ODU_E1 oduInfo = null;
            if (response_E1 == null || response_E1.Length < 7)
            {
                return null;
            }

            // Same length and 0x55 trailer framing as Decoder_E0.
            int end = response_E1[6] + 6;
            // Framing uses the payload length and the 0x55 trailer at end + 2.
            if (response_E1.Length > end + 2 && response_E1[end + 2] == 0x55)
            {
                // The outdoor type passed in does not affect framing. It only decides, near the
                // end, whether the extended fields are read.
                oduInfo = new ODU_E1();
                //目标地址
                oduInfo.Target_low_address = Convert.ToInt32(response_E1[2]);
                oduInfo.Target_high_address = Convert.ToInt32(response_E1[3]);
                //源地址
                oduInfo.Original_low_address = Convert.ToInt32(response_E1[4]);
                oduInfo.Original_high_address = Convert.ToInt32(response_E1[5]);
                //后面字节总数
                oduInfo.ContentLength = Convert.ToInt32(response_E1[6]);
                //读取8，9个字节：室外机故障
                if (end >= 8)
                {
                    // The fault number is nine bits: byte 7 plus bit 0 of byte 8 as the 256 bit.
                    // Byte 8 bits 1–4 hold the main sub-code and bits 5–7 the secondary sub-code.
                    // For example, byte 7 = 10 and byte 8 = 0x23 give number 266, main 1, sub 1.
                    int fault_number = Convert.ToInt32(response_E1[7]) + (Convert.ToInt32(response_E1[8]) & 1) * 256;
                    // Masking with 30 keeps bits 1–4, and the shift gives 0–15. Masking with 224
                    // keeps bits 5–7, giving 0–7. The triple passed on is therefore a number
                    // 0–511, a main code 0–15 and a sub code 0–7.
                    int fault_sub_code_main = (Convert.ToInt32(response_E1[8]) & 30) >> 1;
                    int fault_subcode_sub = (Convert.ToInt32(response_E1[8]) & 224) >> 5;

                    // Decoding of this triple is done by Decoder.get_fault, not by the
                    // single-argument get_fault in this class.
                    oduInfo.Odu_fault = Decoder.get_fault(fault_number, fault_sub_code_main, fault_subcode_sub);
                }

                //读取10个字节：T3温度
                if (end >= 10)
                {
                    // 0xFF marks a missing sensor and is passed through as 255 instead of being
                    // scaled. Callers must check for 255 before treating the value as degrees.
                    oduInfo.T3 = (response_E1[10] != 0xFF) ? (Convert.ToDouble(response_E1[10]) - 50) / 2 : Convert.ToInt32(response_E1[10]);
                }
                //读取11个字节：T4温度
                if (end >= 11)
                {
                    // T4 follows the T3 rule: 70 gives (70 − 50) / 2 = 10.0, and 0xFF stays 255.
                    oduInfo.T4 = (response_E1[11] != 0xFF) ? (Convert.ToDouble(response_E1[11]) - 50) / 2 : Convert.ToInt32(response_E1[11]);
                }
                //读取15个字节：运行需能
                if (end >= 15)
                {
                    // The running energy need is the raw byte, with no scale.
                    oduInfo.RunningNeedEnergy = Convert.ToInt32(response_E1[15]);
                }
                //读取16个字节：SV1,SV2,SV3,SV4,SV5,SV6,SV7,SV8
                if (end >= 16)
                {
                    // Byte 16 is eight valve flags, SV1 in bit 0 through SV8 in bit 7. For
                    // example, 0x05 sets SV1 and SV3.
                    oduInfo.Sv1 = Convert.ToInt32(response_E1[16]) & 1;
                    oduInfo.Sv2 = (Convert.ToInt32(response_E1[16]) & 2) >> 1;
                    oduInfo.Sv3 = (Convert.ToInt32(response_E1[16]) & 4) >> 2;
                    oduInfo.Sv4 = (Convert.ToInt32(response_E1[16]) & 8) >> 3;
                    oduInfo.Sv5 = (Convert.ToInt32(response_E1[16]) & 16) >> 4;
                    oduInfo.Sv6 = (Convert.ToInt32(response_E1[16]) & 32) >> 5;
                    oduInfo.Sv7 = (Convert.ToInt32(response_E1[16]) & 64) >> 6;
                    oduInfo.Sv8 = (Convert.ToInt32(response_E1[16]) & 128) >> 7;
                }
                //读取17个字节：ST1,ST2,ST3,SV8,SV9,保留,电辅1,电辅2
                if (end >= 17)
                {
                    // Bits 0–4 and 6–7 of byte 17 are read, and bit 5 is skipped. For example,
                    // 0x41 gives St1 1 and ElectricAuxiliaryHeat1 1.
                    oduInfo.St1 = Convert.ToInt32(response_E1[17]) & 1;
                    oduInfo.St2 = (Convert.ToInt32(response_E1[17]) & 2) >> 1;
                    oduInfo.St3 = (Convert.ToInt32(response_E1[17]) & 4) >> 2;
                    oduInfo.Sv8b = (Convert.ToInt32(response_E1[17]) & 8) >> 3;
                    oduInfo.Sv9 = (Convert.ToInt32(response_E1[17]) & 16) >> 4;
                    oduInfo.ElectricAuxiliaryHeat1 = (Convert.ToInt32(response_E1[17]) & 64) >> 6;
                    oduInfo.ElectricAuxiliaryHeat2 = (Convert.ToInt32(response_E1[17]) & 128) >> 7;
                }
                //读取20个字节：1号机压机频率
                if (end >= 20)
                {
                    // Compressor 1 frequency is the raw byte, with no scale.
                    oduInfo.Compressor1Frequency = Convert.ToInt32(response_E1[20]);
                }
                //读取21个字节：1号机风机档位
                if (end >= 21)
                {
                    // The fan gear of unit 1 is the raw byte.
                    oduInfo.WindProfile1 = Convert.ToInt32(response_E1[21]);
                }
                //读取22个字节：1号机电子膨胀阀
                if (end >= 22)
                {
                    // The valve opening is sent divided by 4. For example, 120 gives 480 steps,
                    // while 0xFF is kept as 255 and not 1020.
                    oduInfo.OduDeviceElectronicExpansion1 = (response_E1[22] != 0xFF) ? response_E1[22] * 4 : response_E1[22];
                }
                //读取23个字节：1号机排气温度
                if (end >= 23)
                {
                    // The exhaust temperature is the raw byte, not the (v − 50) / 2 scale used for
                    // T3.
                    oduInfo.OduDeviceExhaustTemp1 = Convert.ToInt32(response_E1[23]);
                }
                //读取24个字节：1号机压机电流
                if (end >= 24)
                {
                    // The compressor current is the raw byte as a double, with no scaling and no
                    // 0xFF test, so 255 reads as 255.0.
                    oduInfo.CompressorCurrent1 = Convert.ToDouble(response_E1[24]);
                }
                //读取27个字节：2号机电子膨胀阀
                if (end >= 27)
                {
                    // Valve 2 follows valve 1's rule: 50 gives 200 steps, and 0xFF stays 255.
                    oduInfo.OduDeviceElectronicExpansion2 = (response_E1[27] != 0xFF) ? response_E1[27] * 4 : response_E1[27];
                }
                //读取28个字节：2号机排气温度
                if (end >= 28)
                {
                    oduInfo.OduDeviceExhaustTemp2 = Convert.ToInt32(response_E1[28]);
                }
                //读取29个字节：2号机压机电流
                if (end >= 29)
                {
                    // Compressor 2 current is the raw byte, as for compressor 1.
                    oduInfo.CompressorCurrent2 = Convert.ToDouble(response_E1[29]);
                }
                //读取35个字节：T3B温度
                if (end >= 35)
                {
                    // T3b follows the T3 rule. For example, 100 gives 25.0.
                    oduInfo.T3b = (response_E1[35] != 0xFF) ? (Convert.ToDouble(response_E1[35]) - 50) / 2 : Convert.ToInt32(response_E1[35]);
                }
                //读取36个字节：电控输入电压
                if (end >= 36)
                {
                    // The input voltage is sent as (V − 100) / 2. For example, 60 gives 220 V,
                    // while 0xFF is kept as 255.
                    oduInfo.AcVoltage = (response_E1[36] != 0xFF) ? Convert.ToInt32(response_E1[36]) * 2 + 100 : Convert.ToInt32(response_E1[36]);
                }
                //读取37个字节：控制器供电电压1
                if (end >= 37)
                {
                    // The byte is in units of 10. For example, 31 gives 310, while 0xFF is kept as
                    // 255.
                    oduInfo.DcVoltage1 = (response_E1[37] != 0xFF) ? Convert.ToInt32(response_E1[37]) * 10 : Convert.ToInt32(response_E1[37]);
                }
                //读取38个字节：控制器供电电压2
                if (end >= 38)
                {
                    // Supply voltage 2 uses the same ×10 rule as voltage 1. For example, 0 gives 0
                    // and 32 gives 320.
                    oduInfo.DcVoltage2 = (response_E1[38] != 0xFF) ? Convert.ToInt32(response_E1[38]) * 10 : Convert.ToInt32(response_E1[38]);
                }

                if (end >= 39)
                {
                    // Bytes 39–43 are read for every outdoor type, including the type excluded
                    // below, and each uses the T3 rule of (v − 50) / 2 with 0xFF kept as 255. For
                    // example, 40 gives −5.0.
                    oduInfo.T8 = (response_E1[39] != 0xFF) ? (Convert.ToDouble(response_E1[39]) - 50) / 2 : Convert.ToInt32(response_E1[39]);
                }

                if (end >= 40)
                {
                    oduInfo.Tl = (response_E1[40] != 0xFF) ? (Convert.ToDouble(response_E1[40]) - 50) / 2 : Convert.ToInt32(response_E1[40]);
                }

                if (end >= 41)
                {
                    oduInfo.T9 = (response_E1[41] != 0xFF) ? (Convert.ToDouble(response_E1[41]) - 50) / 2 : Convert.ToInt32(response_E1[41]);
                }

                if (end >= 42)
                {
                    oduInfo.Tg = (response_E1[42] != 0xFF) ? (Convert.ToDouble(response_E1[42]) - 50) / 2 : Convert.ToInt32(response_E1[42]);
                }
                if (end >= 43)
                {
                    // T5 at byte 43 needs a payload length byte of at least 37.
                    oduInfo.T5 = (response_E1[43] != 0xFF) ? (Convert.ToDouble(response_E1[43]) - 50) / 2 : Convert.ToInt32(response_E1[43]);
                }


                //非老外机
                if (oduTypeEnum != model.enums.v6.OduTypeEnum.老外机)
                {
                    //读取9个字节：硬件版本
                    if (end >= 9)
                    {
                        // Any byte below 26 (raw × 10 < 260) is reported as 8 HP. Otherwise
                        // integer division rounds (raw × 10) / 28 to the nearest whole number. For
                        // example, 56 gives (560 + 14) / 28 = 20, and 26 gives 274 / 28 = 9.
                        bool isInt = (response_E1[9] * 10) < 260;
                        if (isInt)
                        {
                            oduInfo.OduHp = 8;
                        }
                        else
                        {
                            // The quotient is already an int, so Convert.ToInt32 passes it through
                            // unchanged. For example, 255 gives (2550 + 14) / 28 = 91.
                            oduInfo.OduHp = Convert.ToInt32(Convert.ToInt32(((response_E1[9] * 10) + 14) / 28));
                        }
                    }
                    //读取12个字节：散热器温度
                    if (end >= 12)
                    {
                        // The radiator temperature is the raw byte as a double, not the offset
                        // scale. Like every field in this branch, it keeps its default when the
                        // caller passes 老外机.
                        oduInfo.RadiatorTemp = Convert.ToDouble(response_E1[12]);
                    }
                    //读取13个字节：高压（数值需转换）
                    if (end >= 13)
                    {
                        // High pressure is in tenths and low pressure (next) in hundredths. For
                        // example, 25 gives 2.5 here, and 85 gives 0.85 below. 0xFF is kept as
                        // 255.
                        oduInfo.HighPressure = (response_E1[13] != 0xFF) ? Convert.ToDouble(response_E1[13]) / 10 : Convert.ToInt32(response_E1[13]); ;
                    }
                    //读取14个字节：低压（数值需转换）
                    if (end >= 14)
                    {
                        // Low pressure divides by 100. For example, 150 gives 1.5.
                        oduInfo.LowerPressure = (response_E1[14] != 0xFF) ? Convert.ToDouble(response_E1[14]) / 100 : Convert.ToInt32(response_E1[14]);
                    }
                    //读取18个字节：制冷散热温度
                    if (end >= 18)
                    {
                        // The refrigeration heat dissipation temperature uses the same (v − 50) /
                        // 2 scale and 0xFF rule as T3.
                        oduInfo.RefrigerantHeatDissipationTemp = (response_E1[18] != 0xFF) ? (Convert.ToDouble(response_E1[18]) - 50) / 2 : Convert.ToInt32(response_E1[18]);
                    }
                    //读取19个字节：制热散热温度
                    if (end >= 19)
                    {
                        // SuperHeat is the raw byte, with no offset or 0xFF rule.
                        oduInfo.SuperHeat = Convert.ToInt32(response_E1[19]);
                    }
                    //读取25个字节：2号机压机频率
                    if (end >= 25)
                    {
                        // Compressor 2 frequency and fan gear, at bytes 25 and 26, are read only
                        // in this branch. Compressor 1's values are read for all types.
                        oduInfo.Compressor2Frequency = Convert.ToInt32(response_E1[25]);
                    }
                    //读取26个字节：2号机风机档位
                    if (end >= 26)
                    {
                        oduInfo.WindProfile2 = Convert.ToInt32(response_E1[26]);
                    }
                    //读取30个字节：T6B温度
                    if (end >= 30)
                    {
                        // T6b and T6a follow the T3 rule, with 0xFF kept as 255.
                        oduInfo.T6b = (response_E1[30] != 0xFF) ? (Convert.ToDouble(response_E1[30]) - 50) / 2 : Convert.ToInt32(response_E1[30]);
                    }
                    //读取31个字节：T6A温度
                    if (end >= 31)
                    {
                        oduInfo.T6a = (response_E1[31] != 0xFF) ? (Convert.ToDouble(response_E1[31]) - 50) / 2 : Convert.ToInt32(response_E1[31]);
                    }
                    //读取32个字节：3号机电子膨胀阀
                    if (end >= 32)
                    {
                        // Valve 3 uses the ×4 rule: 100 gives 400, and 0xFF stays 255.
                        oduInfo.OduDeviceElectronicExpansion3 = (response_E1[32] != 0xFF) ? response_E1[32] * 4 : response_E1[32];
                    }
                    //读取33个字节：室外机软件版本号
                    if (end >= 33)
                    {
                        // The software version is the raw byte, and 0 is stored as 0 here.
                        oduInfo.OduDeviceSoftVersion = Convert.ToInt32(response_E1[33]);
                    }
                    //读取34个字节：风冷换热器温度/中央空调和高温水力模块室外机水温度传感器温度
                    if (end >= 34)
                    {
                        // This value is the raw byte as an int, even though the other temperatures
                        // in this frame are scaled.
                        oduInfo.RadiatorOrIHTemp = Convert.ToInt32(response_E1[34]);
                    }
                }
            }
            // Null on bad framing. For 老外机 the object lacks the branch-only fields.
            return oduInfo;
        }

        #endregion

        #region 发送查询室内机一般信息的应答的解析方法 IDU_D1x
        /// <summary>
        /// 发送查询室内机一般信息的应答的解析方法 IDU_D1x
        /// </summary>
        /// <param name="response_D1"></param>
        /// <returns></returns>
        public static IDU_D1x Decoder_D1(byte[] response_D1)
        {
            // Null until the fixed-frame test passes.
            IDU_D1x iduInfo = null;
            if (response_D1 == null || response_D1.Length < 6)
            {   
                return null;
            }
            // D1 frames have a fixed 32-byte layout, with the 0x55 trailer at index 31 and no
            // length byte. Because end is constant, every "end >= n" check below is always true.
            // Each field is read whenever the trailer check passes.
            int end = 32;
            // At least 32 bytes are required. The Length < 6 test above only guards the address
            // reads against null or very short input.
            if (response_D1.Length >= end && response_D1[end - 1] == 0x55)
            {
                // From here the fixed end value makes every block run, so each byte listed below,
                // from 6 to 29, is always decoded.
                iduInfo = new IDU_D1x();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_D1[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_D1[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_D1[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_D1[5]);
                //读取第7个字节：内机类型 风机类弐 舆家
                if (end >= 6)
                {
                    // The low five bits are the indoor type. That value later selects which
                    // meaning bytes 9, 10 and 12 take.
                    iduInfo.IduDeviceType = Convert.ToInt32(response_D1[6]) & 31;
                    // note: FanDeviceType 与 IduFanSpeedType 挥一 （定义确实混乱
                    iduInfo.FanDeviceType = (Convert.ToInt32(response_D1[6]) & 64) >> 6;
                    // MyHome is bit 7, and bit 5 of byte 6 is not read. For example, 0xC3 gives
                    // type 3, FanDeviceType 1 and MyHome 1.
                    iduInfo.MyHome = (Convert.ToInt32(response_D1[6]) & 128) >> 7;
                }
                //读第8个字节：内机容量
                if (end >= 7)
                {
                    // Capacity uses three ranges. Up to 200 it is tenths: 35 gives 3.5. From 201
                    // to 220 it is steps of 1 from 20: 210 gives 30. From 221 to 240 it is steps
                    // of 2 from 40: 230 gives 60. Above 240 it stays 0.
                    double iduHp = Convert.ToDouble(response_D1[7]);
                    double realHp = 0;

                    //实际内机容量数值 = 字段读出数值/10
                    if (iduHp < 201) { realHp = iduHp / 10; }
                    //201-220 内机容量=20+(字段读出数值-200)
                    if (iduHp > 200 && iduHp < 221) { realHp = 20 + (iduHp - 200); }
                    //221-240 内机容量=40+(字段读出数值-220)*2
                    if (iduHp > 220 && iduHp < 241) { realHp = 40 + (iduHp - 220) * 2; }

                    // The ranges join without gaps: 200 gives 20.0, 201 gives 21, 220 gives 40,
                    // 221 gives 42, and 240 gives 80.
                    iduInfo.IduHp = realHp;
                }
                //读取第9个字节最大匹配
                if (end >= 8)
                {
                    // The group number is the raw byte.
                    iduInfo.IduDeviceGroupNum = Convert.ToInt32(response_D1[8]);
                }

                //12    室内机风速锁定
                if (end >= 11)
                {
                    // Bits 0–2 are the high, middle and low speed locks. For example, 0x2B gives
                    // high and middle locked, low unlocked, and DcWindSpeed 5.
                    iduInfo.IsLockHighSpeed = Convert.ToInt32(response_D1[11]) & 1;
                    iduInfo.IsLockMiddleSpeed = (Convert.ToInt32(response_D1[11]) & 2) >> 1;
                    iduInfo.IsLockLowSpeed = (Convert.ToInt32(response_D1[11]) & 4) >> 2;
                    // Bits 3–6 form a four-bit field. Bit 7 is not read.
                    iduInfo.DcWindSpeed = (Convert.ToInt32(response_D1[11]) & 120) >> 3;
                }
                //14    静压机电压档位
                if (end >= 13)
                {
                    // The static pressure gear is the raw byte.
                    iduInfo.StaticPress = Convert.ToInt32(response_D1[13]);
                }
                //15    室内机版本号
                if (end >= 14)
                {
                    // Zero means "not reported". The version property is then left unassigned
                    // rather than set to 0.
                    if (response_D1[14] != 0)
                    {
                        // A nonzero version byte is stored as is.
                        iduInfo.IduSoftwareVersion = Convert.ToInt32(response_D1[14]);
                    }
                }
                //16    风速类型
                if (end >= 15)
                {
                    // The low nibble is always stored, and the high nibble only when it is not 15.
                    // For example, 0x32 gives fan speed type 2 and IduType 3, while 0xF2 gives 2
                    // and leaves IduType unset.
                    iduInfo.IduFanSpeedType = Convert.ToInt32(response_D1[15]) & 15;
                    // A high nibble of 15 means "no type". IduType is then left unassigned.
                    if ((Convert.ToInt32(response_D1[15]) & 240) >> 4 != 15)
                    {
                        iduInfo.IduType = ((response_D1[15]) & 240) >> 4;
                    }
                }
                //27    
                if (end >= 26)
                {
                    // Only bits 0 and 1 of byte 26 are read, and bits 2–7 are ignored.
                    iduInfo.IsSelfClean = Convert.ToInt32(response_D1[26]) & 1;
                    iduInfo.IsDirtyCheck = (Convert.ToInt32(response_D1[26]) & 2) >> 1;
                }
                //28
                if (end >= 27)
                {
                    // note: 加湿 VS 湿度传感器
                    iduInfo.IsHumiditySensor = Convert.ToInt32(response_D1[27]) & 1;
                    iduInfo.IsSetLight = (Convert.ToInt32(response_D1[27]) & 2) >> 1;
                    iduInfo.IsSleep = (Convert.ToInt32(response_D1[27]) & 4) >> 2;
                    iduInfo.IsBuzzer = (Convert.ToInt32(response_D1[27]) & 8) >> 3;
                    iduInfo.IsHumanSensor = (Convert.ToInt32(response_D1[27]) & 16) >> 4;
                    iduInfo.IsTakeWithYou = (Convert.ToInt32(response_D1[27]) & 32) >> 5;
                    // note： IsRefreshing VS IsFreshAirRefresh
                    iduInfo.IsRefreshing = (Convert.ToInt32(response_D1[27]) & 64) >> 6;
                    // Each bit of byte 27 is one 0/1 flag, from the humidity sensor in bit 0 to
                    // the smart eye in bit 7.
                    iduInfo.IsSmartEye = (Convert.ToInt32(response_D1[27]) & 128) >> 7;
                }
                //29
                if (end >= 28)
                {
                    // Byte 28 is eight 0/1 capability flags, bit 0 first. For example, 0x81 gives
                    // IsSubFive 1 and IsHumidity 1.
                    iduInfo.IsSubFive = Convert.ToInt32(response_D1[28]) & 1;
                    iduInfo.IsSevenWind = (Convert.ToInt32(response_D1[28]) & 2) >> 1;
                    iduInfo.IsDownMemory = (Convert.ToInt32(response_D1[28]) & 4) >> 2;
                    iduInfo.IsAloneSwing = (Convert.ToInt32(response_D1[28]) & 8) >> 3;
                    iduInfo.IsFiveAngle = (Convert.ToInt32(response_D1[28]) & 16) >> 4;
                    iduInfo.IsElectricHeat = (Convert.ToInt32(response_D1[28]) & 32) >> 5;
                    iduInfo.IsPanel = (Convert.ToInt32(response_D1[28]) & 64) >> 6;
                    iduInfo.IsHumidity = (Convert.ToInt32(response_D1[28]) & 128) >> 7;
                }
                //31
                if (end >= 29)
                {
                    if (response_D1[29] != 0)
                    {
                        // As with the software version, 0 leaves ProtocolVersion unassigned.
                        iduInfo.ProtocolVersion = Convert.ToInt32(response_D1[29]);
                    }
                }
                // The hydraulic module reuses bytes 9, 10, 12, 16 and 17 with different meanings,
                // so the branch must be chosen from IduDeviceType read above.
                if ((IduTypeEnum)(iduInfo.IduDeviceType) == IduTypeEnum.高温水力模块)
                {
                    //32
                    if (end >= 9)
                    {
                        // note: 是否有小数？
                        iduInfo.SetHotWaterTemperature = Convert.ToDouble((Convert.ToInt32(response_D1[9]) & 63));
                    }
                    //33
                    if (end >= 10)
                    {
                        // 255 means "not set". Otherwise the low six bits are whole degrees and
                        // bit 7 adds 0.5. For example, 0x9A gives 26 + 0.5 = 26.5.
                        if (Convert.ToInt32(response_D1[10]) != 255)
                        {
                            // Whole degrees come first, from the low six bits, 0–63.
                            iduInfo.LockHeatTemperatureUpLimit = Convert.ToDouble((Convert.ToInt32(response_D1[10]) & 63));
                            if ((Convert.ToInt32(response_D1[10]) & 128) >> 7 == 1)
                            {
                                // The half step is added to the value just stored, so these two
                                // statements must stay in this order.
                                iduInfo.LockHeatTemperatureUpLimit = iduInfo.LockHeatTemperatureUpLimit + 0.5;
                            }
                        }
                    }
                    //35
                    // note: 0, 1, 2, 3
                    // {1: '正常', 2: '锁制热温度', 3: '锁关'};
                    // {1: '正常', 2: '锁生活热水', 3: '锁关'}
                    if (end >= 12)
                    {
                        // For example, 0x09 gives HeatingLock 1 and HotWaterLock 2. Bits 4–7 are
                        // not read.
                        iduInfo.HeatingLock = Convert.ToInt32(response_D1[12]) & 3;
                        iduInfo.HotWaterLock = (Convert.ToInt32(response_D1[12]) & 12) >> 2;
                    }
                    //37
                    if (end >= 16)
                    {
                        // In this branch byte 16 is read with a seven-bit mask (0–127), unlike the
                        // six-bit limits on bytes 9 and 10.
                        iduInfo.AdoptWarmUpTemperature = Convert.ToDouble(Convert.ToInt32(response_D1[16]) & 127);
                    }
                    //38
                    if (end >= 17)
                    {
                        if (Convert.ToInt32(response_D1[17]) != 255)
                        {
                            // Bit 7 is masked off before the half step is tested. For example,
                            // 0x94 gives 20 + 0.5 = 20.5.
                            iduInfo.LockColdTemperatureDownLimit = Convert.ToDouble(Convert.ToInt32(response_D1[17]) & 127);
                            if ((Convert.ToInt32(response_D1[17]) & 128) >> 7 == 1)
                            {
                                iduInfo.LockColdTemperatureDownLimit = iduInfo.LockColdTemperatureDownLimit + 0.5;
                            }
                        }
                    }
                }
                else
                {
                    //32
                    if (end >= 9)
                    {
                        // Same encoding as the hydraulic limit: 255 leaves the limit unset, the
                        // low six bits are degrees, and bit 7 adds half a degree.
                        if (Convert.ToInt32(response_D1[9]) != 255)
                        {
                            // For example, 0x91 is not 255, and 0x91 & 63 = 17 with bit 7 set,
                            // giving 17.5.
                            iduInfo.LockColdTemperatureDownLimit = Convert.ToDouble(Convert.ToInt32(response_D1[9]) & 63);
                            if ((Convert.ToInt32(response_D1[9]) & 128) >> 7 == 1)
                            {
                                iduInfo.LockColdTemperatureDownLimit = iduInfo.LockColdTemperatureDownLimit + 0.5;
                            }
                        }
                    }
                    //32
                    if (end >= 10)
                    {
                        if (Convert.ToInt32(response_D1[10]) != 255)
                        {
                            // For example, 0x5A gives 0x5A & 63 = 26, and bit 7 is clear, so 26.0.
                            // Bit 6 is dropped by the mask.
                            iduInfo.LockHeatTemperatureUpLimit = Convert.ToDouble(Convert.ToInt32(response_D1[10]) & 63);
                            if ((Convert.ToInt32(response_D1[10]) & 128) >> 7 == 1)
                            {
                                iduInfo.LockHeatTemperatureUpLimit = iduInfo.LockHeatTemperatureUpLimit + 0.5;
                            }
                        }
                    }
                    //34
                    // note:
                    //    (v & 0x40) >> 6:
                    //        0: unknown
                    //    (v & 0x80) >> 7：
                    //        0: UNLOCK
                    //        1: LOCK
                    if (end >= 12)
                    {
                        // The bits are read from low to high. Bits 3–5 form a three-bit mode lock
                        // value from 0 to 7.
                        iduInfo.IsLineControlLock = Convert.ToInt32(response_D1[12]) & 1;
                        // For example, 0x1B gives line control lock 1, remote lock 1, swing lock 0
                        // and mode lock 3.
                        iduInfo.IsRemoteControlLock = (Convert.ToInt32(response_D1[12]) & 2) >> 1;
                        iduInfo.IsUpDownSwingLock = (Convert.ToInt32(response_D1[12]) & 4) >> 2;
                        iduInfo.ModeLock = (Convert.ToInt32(response_D1[12]) & 56) >> 3;
                        iduInfo.LockClose = (Convert.ToInt32(response_D1[12]) & 64) >> 6;
                        iduInfo.LockOpen = (Convert.ToInt32(response_D1[12]) & 128) >> 7;
                    }
                }
            }
            // Null on bad framing. Otherwise the limit fields come from the branch chosen by
            // IduDeviceType.
            return iduInfo;
        }
        #endregion

        #region 发送查询室内机运行状态的应答的解析方法 IDU_D0
        /// <summary>
        /// 发送查询室内机运行状态的应答的解析方法IDU_D0
        /// </summary>
        /// <param name="response_D0"></param>
        /// <returns></returns>
        public static IDU_D0 Decoder_D0(byte[] response_D0, OnLineIdu devrice)
        {
            // Null until the fixed-frame test passes.
            IDU_D0 iduInfo = null;
            if (response_D0 == null || response_D0.Length < 6)
            {
                return null;
            }
            // Same fixed 32-byte frame as Decoder_D1. The "end >= n" guards always hold.
            int end = 32;
            // The fixed 32-byte frame with its 0x55 trailer at index 31 is required.
            if (response_D0.Length >= end && response_D0[end - 1] == 0x55)
            {
                // After this, the layout is chosen from devrice. A null devrice is never
                // dereferenced, because every type test checks for null first.
                iduInfo = new IDU_D0();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_D0[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_D0[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_D0[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_D0[5]);

                //读取第7个字节： 模式 0:内风 1:自动 2:制冷 3:除湿 4:制热 6:送风
                if (end >= 6)
                {
                    // The low nibble is the run mode, and bits 4–7 are separate flags. For
                    // example, 0x82 gives mode 2 with IsAutoMode 1.
                    iduInfo.RunMode = Convert.ToInt32(response_D0[6]) & 15;
                    iduInfo.EnergyNeedOrMode = (Convert.ToInt32(response_D0[6]) & 16) >> 4;
                    iduInfo.IsEnergyNeed = (Convert.ToInt32(response_D0[6]) & 32) >> 5;
                    iduInfo.IsModeConflict = (Convert.ToInt32(response_D0[6]) & 64) >> 6;
                    iduInfo.IsAutoMode = (Convert.ToInt32(response_D0[6]) & 128) >> 7;
                }
                //读第8个字节风速
                if (end >= 7)
                {
                    //如果所连机组有三档风
                    if (devrice != null && devrice.FanType == FanSpeedTypeEnum._3档风)
                    {
                        //微速
                        iduInfo.IsMicroSpeed = Convert.ToInt32(response_D0[7]) & 1;
                        //低
                        iduInfo.IsLowSpeed = (Convert.ToInt32(response_D0[7]) & 2) >> 1;
                        //中
                        iduInfo.IsMiddleSpeed = (Convert.ToInt32(response_D0[7]) & 4) >> 2;
                        //高
                        iduInfo.IsHighSpeed = (Convert.ToInt32(response_D0[7]) & 8) >> 3;
                        //超高
                        iduInfo.IsSuperSpeed = (Convert.ToInt32(response_D0[7]) & 16) >> 4;
                    }
                    else
                    {
                        // 非三级风速 WindSpeed[D0[9] & 0x0F]
                        iduInfo.WindSpeedLevel = Convert.ToInt32(response_D0[7]) & 15;
                    }
                    //是否自动
                    iduInfo.IsAutoSpeed = (Convert.ToInt32(response_D0[7]) & 128) >> 7;
                }
                //读第9个字节当前设置温度：包括机内温器
                if (end >= 8)
                {
                    // Bit 7 adds half a degree to the six-bit value. For example, 0x98 gives 24 +
                    // 0.5 = 24.5, and 0x18 gives 24.
                    iduInfo.SetTemperature = ((Convert.ToInt32(response_D0[8]) & 128) >> 7) == 1 ? ((Convert.ToInt32(response_D0[8]) & 63)+0.5) : Convert.ToInt32(response_D0[8]) & 63;
                    // HalfTemperature holds bit 7 on its own and is 1 exactly when SetTemperature
                    // carries the 0.5.
                    iduInfo.HalfTemperature = (Convert.ToInt32(response_D0[8]) & 128) >> 7;
                }
                //读取14个字节: 运行标志
                if (end >= 13)
                {
                    iduInfo.IsEconomicRun = Convert.ToInt32(response_D0[13]) & 1;
                    iduInfo.IsElectricAuxiliaryHeatSwitch = (Convert.ToInt32(response_D0[13]) & 2) >> 1;
                    iduInfo.AutoUpDownSwing = (Convert.ToInt32(response_D0[13]) & 4) >> 2;
                    iduInfo.IsLeftRightSwing = (Convert.ToInt32(response_D0[13]) & 8) >> 3;
                    // Bits 4–6 give an angle from 0 to 7. For example, 0x35 gives SwingAngle 3
                    // with IsEconomicRun 1 and AutoUpDownSwing 1.
                    iduInfo.SwingAngle = (Convert.ToInt32(response_D0[13]) & 112) >> 4;
                    iduInfo.InfoChange = (Convert.ToInt32(response_D0[13]) & 128) >> 7;
                }
                //方向1
                if (end >= 15)
                {
                    // This is the single-byte mapping defined at the end of this class. It is a
                    // different lookup from the nine-bit Decoder.get_fault used by the E1 and D2
                    // decoders.
                    iduInfo.IduFaultCode = get_fault(Convert.ToInt32(response_D0[15]));
                }
                //方向2
                if (end >= 17)
                {
                    // Bytes 17 and 18 form a big-endian value scaled by 10. For example, 0x00 and
                    // 0x64 give 1000.
                    iduInfo.EnergyNeed = (Convert.ToInt32(response_D0[17]) * 256 + Convert.ToInt32(response_D0[18])) * 10;
                }
                //如果是加湿器
                if (devrice != null && devrice.IduType == IduTypeEnum.加湿器)
                {
                    //1
                    if (end >= 9)
                    {
                        // This humidifier layout is chosen from the OnLineIdu passed in, not from
                        // the frame. A null devrice skips both special branches and takes the
                        // general layout in the final else.
                        iduInfo.Humidify1Address = Convert.ToInt32(response_D0[9]);
                    }
                    //2
                    if (end >= 10)
                    {
                        iduInfo.Humidify2Address = Convert.ToInt32(response_D0[10]);
                    }
                    //3
                    if (end >= 11)
                    {
                        iduInfo.Humidify3Address = Convert.ToInt32(response_D0[11]);
                    }
                    //4
                    if (end >= 12)
                    {
                        iduInfo.Humidify4Address = Convert.ToInt32(response_D0[12]);
                    }
                    //读取第14个字节
                    if (end >= 14)
                    {
                        // Bits 0–3 are heater states for modules 1–4, and bits 4–7 are the
                        // matching water-off states. For example, 0x21 gives Ptc1Status 1 and
                        // WaterOff2Status 1.
                        iduInfo.Ptc1Status = Convert.ToInt32(response_D0[14]) & 1;
                        iduInfo.Ptc2Status = (Convert.ToInt32(response_D0[14]) & 2) >> 1;
                        iduInfo.Ptc3Status = (Convert.ToInt32(response_D0[14]) & 4) >> 2;
                        iduInfo.Ptc4Status = (Convert.ToInt32(response_D0[14]) & 8) >> 3;
                        iduInfo.WaterOff1Status = (Convert.ToInt32(response_D0[14]) & 16) >> 4;
                        iduInfo.WaterOff2Status = (Convert.ToInt32(response_D0[14]) & 32) >> 5;
                        iduInfo.WaterOff3Status = (Convert.ToInt32(response_D0[14]) & 64) >> 6;
                        iduInfo.WaterOff4Status = (Convert.ToInt32(response_D0[14]) & 128) >> 7;
                    }
                    //读取出16个字节：通道设置
                    if (end >= 16)
                    {
                        // Only bit 0 of byte 16 is read for the channel setting.
                        iduInfo.IsChannelConfig = Convert.ToInt32(response_D0[16]) & 1;
                    }
                    //5
                    if (end >= 20)
                    {
                        // Byte 21 is skipped here because the humidifier layout places no address
                        // there.
                        iduInfo.Humidify5Address = Convert.ToInt32(response_D0[20]);
                    }
                    //6
                    if (end >= 22)
                    {
                        iduInfo.Humidify6Address = Convert.ToInt32(response_D0[22]);
                    }
                    //7
                    if (end >= 23)
                    {
                        iduInfo.Humidify7Address = Convert.ToInt32(response_D0[23]);
                    }
                    //8
                    if (end >= 24)
                    {
                        iduInfo.Humidify8Address = Convert.ToInt32(response_D0[24]);
                    }
                    //D0第26个字节是Room editout_ptc3~6、editout_water3~6
                    if (end >= 25)
                    {
                        // Byte 25 repeats byte 14's layout for modules 5–8.
                        iduInfo.Ptc5Status = Convert.ToInt32(response_D0[25]) & 1;
                        iduInfo.Ptc6Status = (Convert.ToInt32(response_D0[25]) & 2) >> 1;
                        iduInfo.Ptc7Status = (Convert.ToInt32(response_D0[25]) & 4) >> 2;
                        iduInfo.Ptc8Status = (Convert.ToInt32(response_D0[25]) & 8) >> 3;
                        iduInfo.WaterOff5Status = (Convert.ToInt32(response_D0[25]) & 16) >> 4;
                        iduInfo.WaterOff6Status = (Convert.ToInt32(response_D0[25]) & 32) >> 5;
                        iduInfo.WaterOff7Status = (Convert.ToInt32(response_D0[25]) & 64) >> 6;
                        iduInfo.WaterOff8Status = (Convert.ToInt32(response_D0[25]) & 128) >> 7;
                    }
                }
                //如果是一拖一
                else if (devrice != null && devrice.IduType == IduTypeEnum.一拖一)
                {
                    //锁频率档位
                    if (end >= 24)
                    {
                        // In the 一拖一 branch only bytes 24 and 25 are read. The sensor temperatures
                        // and flags of the final branch stay at their defaults, as they do for
                        // humidifiers.
                        iduInfo.LockFrequencyGear = Convert.ToInt32(response_D0[24]);
                    }
                    if (end >= 25)
                    {
                        // Bits 4–7 of byte 25 are four lock flags, and bits 0–3 are not read in
                        // this branch.
                        iduInfo.LockSpeedPlus = (Convert.ToInt32(response_D0[25]) & 16) >> 4;
                        iduInfo.LockSpeedMinus = (Convert.ToInt32(response_D0[25]) & 32) >> 5;
                        iduInfo.LockFrequencyPlus = (Convert.ToInt32(response_D0[25]) & 64) >> 6;
                        iduInfo.LockFrequencyMinus = (Convert.ToInt32(response_D0[25]) & 128) >> 7;
                    }
                }
                else
                {
                    // For the full heat exchanger, byte 21 holds ventilation mode flags and byte
                    // 25 holds supply air temperature. Bits 5 and 6 of byte 21 are not read.
                    if (devrice != null && devrice.IduType == IduTypeEnum.全热交换器)
                    {
                        //如果是正压控制
                        if (end >= 21)
                        {
                            // Bits 0–4 and 7 are read in both this layout and the general one.
                            // Only bits 0–4 go to different properties.
                            iduInfo.LineFullHeatExchangerAirSupplyMode = Convert.ToInt32(response_D0[21]) & 1;//正压
                            iduInfo.LineFullHeatExchangerExhaustMode = (Convert.ToInt32(response_D0[21]) & 2) >> 1;//负压
                            iduInfo.LineFullHeatExchangerBypassMode = (Convert.ToInt32(response_D0[21]) & 4) >> 2;//旁通
                            iduInfo.LineFullHeatExchangerHeatExchangeMode = (Convert.ToInt32(response_D0[21]) & 8) >> 3; //热交换
                            iduInfo.LineFullHeatExchangerAutomaticMode = (Convert.ToInt32(response_D0[21]) & 16) >> 4; //记忆
                            iduInfo.LineControlPower = (Convert.ToInt32(response_D0[21]) & 128) >> 7;
                        }
                        //读取25字节：出风温度
                        if (end >= 25)
                        {
                            // No 0xFF check is made here. A raw 255 decodes as (255 − 50) / 2 =
                            // 102.5.
                            iduInfo.FreshTATemperature = (Convert.ToDouble(response_D0[25]) - 50) / 2;
                        }
                    }
                    else
                    {
                        //读取21个字节：新风状态
                        if (end >= 21)
                        {
                            // Bits 0–4 are mode flags and bit 7 the power flag, the same positions
                            // as in the heat exchanger layout. For example, 0x88 gives ColdMode 1
                            // and power 1.
                            iduInfo.LineControlAirSupplyMode = Convert.ToInt32(response_D0[21]) & 1;
                            iduInfo.LineControlDryMode = (Convert.ToInt32(response_D0[21]) & 2) >> 1;
                            iduInfo.LineControlHeatMode = (Convert.ToInt32(response_D0[21]) & 4) >> 2;
                            iduInfo.LineControlColdMode = (Convert.ToInt32(response_D0[21]) & 8) >> 3;
                            iduInfo.LineControlAutoMode = (Convert.ToInt32(response_D0[21]) & 16) >> 4;
                            iduInfo.LineControlPower = (Convert.ToInt32(response_D0[21]) & 128) >> 7;
                        }
                        //或者如果是新风机/独立控制盒
                        if (devrice != null &&
                                (devrice.IduType == IduTypeEnum.新风机 ||
                                 devrice.IduType == IduTypeEnum.独立控制盒 ||
                                 devrice.IduType == IduTypeEnum.独立控制盒_出风温度控制 ||
                                 devrice.IduType == IduTypeEnum.常温小风量新风机))
                        {
                            //读取25字节：出风温度
                            if (end >= 25)
                            {
                                // Fresh-air types use the (v − 50) / 2 scale on byte 25, with no
                                // 0xFF test.
                                iduInfo.FreshTATemperature = (Convert.ToDouble(response_D0[25]) - 50) / 2;
                            }
                        }
                        else
                        {
                            // note: 除新风机，都需判断是否支援加湿.
                            if (end >= 25)
                            {
                                // The low seven bits give humidity (0–127), and bit 7 gives the
                                // humidify switch.
                                iduInfo.HumidityValue = Convert.ToInt32(response_D0[25]) & 127;
                                // For example, 0xB2 gives HumidityValue 50 with the humidify
                                // switch on.
                                iduInfo.IsOpenHumidification = (Convert.ToInt32(response_D0[25]) & 128) >> 7;
                            }
                        }
                    }

                    //读取9个字节：内机进风传感器
                    if (end >= 9)
                    {
                        // 255 is passed through raw as a "no sensor" value. Any other byte uses
                        // the (v − 50) / 2 temperature scale.
                        iduInfo.IduT1Temperature = (Convert.ToInt32(response_D0[9]) != 255) ? (Convert.ToDouble(response_D0[9]) - 50) / 2 : Convert.ToInt32(response_D0[9]);
                    }
                    //读取10个字节：Tas 内机管温传感器
                    if (end >= 10)
                    {
                        // This temperature follows the same 255 rule and scale as T1. For example,
                        // 86 gives 18.0.
                        iduInfo.IduT2Temperature = (Convert.ToInt32(response_D0[10]) != 255) ? (Convert.ToDouble(response_D0[10]) - 50) / 2 : Convert.ToInt32(response_D0[10]);
                    }
                    //读取11个字节：Tbs 内机管温传感器
                    if (end >= 11)
                    {
                        iduInfo.IduT2bTemperature = (Convert.ToInt32(response_D0[11]) != 255) ? (Convert.ToDouble(response_D0[11]) - 50) / 2 : Convert.ToInt32(response_D0[11]);
                    }
                    //读取12个字节：Twin 进水温度传感器
                    if (end >= 12)
                    {
                        // 255 stays 255, and 50 gives 0.0.
                        iduInfo.IduT2aTemperature = (Convert.ToInt32(response_D0[12]) != 255) ? (Convert.ToDouble(response_D0[12]) - 50) / 2 : Convert.ToInt32(response_D0[12]);
                    }

                    //读取14个字节：是否停机留数据
                    //14
                    if (end >= 14)
                    {
                        // Bits 0–2 give 0–7, bit 3 is a leak flag, bits 4–5 give 0–3, and bits 6–7
                        // are two flags. For example, 0x9D gives HumanSenseTime 5,
                        // IsRefrigerantLeakage 1, WindAndHuman 1 and IsEnableSleep 1.
                        iduInfo.HumanSenseTime = Convert.ToInt32(response_D0[14]) & 7;
                        iduInfo.IsRefrigerantLeakage = (Convert.ToInt32(response_D0[14]) & 8) >> 3;
                        iduInfo.WindAndHuman = (Convert.ToInt32(response_D0[14]) & 48) >> 4;
                        iduInfo.IsDirtyWall = (Convert.ToInt32(response_D0[14]) & 64) >> 6;
                        iduInfo.IsEnableSleep = (Convert.ToInt32(response_D0[14]) & 128) >> 7;
                    }
                    //读取16个字节Exv-高精度
                    if (end >= 16)
                    {
                        // The valve opening is sent divided by 8. For example, 60 gives 480.
                        iduInfo.Exv = Convert.ToInt32(response_D0[16]) * 8;
                    }
                    // Byte 20 is read only in this general branch, so humidifier and 一拖一 units
                    // never set AutoModeHeatTemperature.
                    if (end >= 20)
                    {
                        // Same half-degree encoding as SetTemperature: the low six bits are
                        // degrees and bit 7 adds 0.5.
                        iduInfo.AutoModeHeatTemperature = (Convert.ToInt32(response_D0[20]) & 128) >> 7 == 1 ? Convert.ToDouble(Convert.ToInt32(response_D0[20]) & 63) + 0.5 : Convert.ToInt32(response_D0[20]) & 63;
                    }
                    //读取22个字节：室温小树位
                    if (end >= 22)
                    {
                        // Only the low nibble feeds the tenths digit. Bits 4–7 are read separately
                        // below.
                        int readBit = Convert.ToInt32(response_D0[22]) & 15;
                        // The low nibble gives a tenths digit, and any value of 9 or more is
                        // capped at 0.9. For example, 4 gives 0.4, and 12 gives 0.9.
                        iduInfo.TempRadixPoint = readBit >= 9 ? 0.9 : readBit * 0.1;
                        // note: 旧plasma板卡使用。新plasma driver使用10进制设值。
                        iduInfo.AirQuality = (Convert.ToInt32(response_D0[22]) & 48) >> 4;
                        iduInfo.SelfClean = (Convert.ToInt32(response_D0[22]) & 192) >> 7;
                    }
                    //读取23个字节:是否灭菌开关
                    if (end >= 23)
                    {
                        // Each of the eight bits of byte 23 is a separate 0/1 flag, bit 0 first.
                        iduInfo.SterilizeSwitch = Convert.ToInt32(response_D0[23]) & 1;
                        iduInfo.HumiditySwitch = (Convert.ToInt32(response_D0[23]) & 2) >> 1;
                        iduInfo.HumiditySwitchStatus = (Convert.ToInt32(response_D0[23]) & 4) >> 2;
                        iduInfo.HumidityFaultCode = (Convert.ToInt32(response_D0[23]) & 8) >> 3;
                        iduInfo.HumidityPipelineMatch = (Convert.ToInt32(response_D0[23]) & 16) >> 4;
                        iduInfo.OneKeyWater = (Convert.ToInt32(response_D0[23]) & 32) >> 5;
                        iduInfo.IsRemoteShutdown = (Convert.ToInt32(response_D0[23]) & 64) >> 6;
                        iduInfo.IsRefrigerantSignal = (Convert.ToInt32(response_D0[23]) & 128) >> 7;
                    }
                    //读取24个字节:内机回风温度
                    if (end >= 24)
                    {
                        // The detected temperature is the raw byte, with no offset.
                        iduInfo.DetectTemperature = Convert.ToInt32(response_D0[24]);
                    }
                }
            }
            // Null on bad framing. Otherwise the fields filled depend on the devrice type chosen
            // above.
            return iduInfo;
        }
        #endregion

        #region 发送查询内机C1其它三种类型的应答的解析方法 IDU_C1_Other
        /// <summary>
        /// 发送查询内机C1其它三种类型的应答的解析方法 IDU_C1_Other
        /// </summary>
        /// <param name="response_C1"></param>
        /// <returns></returns>
        public static IDU_C1_Other Decoder_C1_Other(byte[] response_C1)
        {
            // Null until the fixed-frame test passes.
            IDU_C1_Other iduInfo = null;
            if (response_C1 == null || response_C1.Length < 6)
            {
                return null;
            }
            // Same fixed 32-byte frame as Decoder_D1. The "end >= n" guards always hold.
            int end = 32;
            if (response_C1.Length >= end && response_C1[end - 1] == 0x55)
            {
                // This decoder uses the frame alone. Unlike Decoder_D0 it takes no OnLineIdu and
                // reads the unit type from byte 26.
                iduInfo = new IDU_C1_Other();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_C1[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_C1[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_C1[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_C1[5]);

                //读取7个字节：C1_m_RoomTemp 能需
                if (end >= 6)
                {
                    // The value is sent in tenths. For example, 75 gives 7.5, while 0xFF stays
                    // 255.
                    iduInfo.EnergyNeed = response_C1[6] != 0xFF ? Convert.ToDouble(response_C1[6]) / 10 : Convert.ToInt32(response_C1[6]);
                }
                //读取9个字节：C1_m_ExvA 室内机电子膨胀阀
                if (end >= 8)
                {
                    // Steps are ×8. For example, 50 gives 400, while 0xFF stays 255.
                    iduInfo.Exv = Convert.ToInt32(response_C1[8]) != 0xFF ? Convert.ToInt32(response_C1[8]) * 8 : Convert.ToInt32(response_C1[8]);
                }
                //读取10个字节：C1__m_ExvB 室内机电子膨胀阀
                if (end >= 9)
                {
                    // Valve B follows valve A: 0xFF stays 255, and 10 gives 80.
                    iduInfo.Exv2 = Convert.ToInt32(response_C1[9]) != 0xFF ? Convert.ToInt32(response_C1[9]) * 8 : Convert.ToInt32(response_C1[9]);
                }
                //15个字节：开关机
                if (end >= 15)
                {
                    // Bit 6 of byte 15 later decides whether bytes 11–13 are read as humidifier
                    // data.
                    iduInfo.IsHumidity = (Convert.ToInt32(response_C1[15]) & 64) >> 6;
                    iduInfo.IsRemoteShutdown = (Convert.ToInt32(response_C1[15]) & 128) >> 7;
                }
                //16个字节：风机类型
                if (end >= 16)
                {
                    // Only the low nibble of byte 16 is used.
                    iduInfo.IduFanSpeedType = Convert.ToInt32(response_C1[16]) & 15;
                }
                //17个字节：自动制热室温
                if (end >= 17)
                {
                    // Seven bits give whole degrees, 0–127, with no half-degree flag.
                    iduInfo.AutoModeHeatTemperature = Convert.ToInt32(response_C1[17]) & 127;
                }
                //19个字节：室内机出水或回水传感器
                if (end >= 19)
                {
                    // This is the only C1 temperature here using the (v − 50) / 2 scale, and 255
                    // passes through unchanged.
                    iduInfo.IduT2aTemperature = Convert.ToInt32(response_C1[19]) != 255 ? (Convert.ToDouble(response_C1[19]) - 50) / 2 : Convert.ToInt32(response_C1[19]);
                }
                //21个字节：版本号
                if (end >= 20)
                {
                    if (response_C1[20] != 0)
                    {
                        // A version byte of 0 leaves the property unassigned.
                        iduInfo.IduSoftwareVersion = Convert.ToInt32(response_C1[20]);
                    }
                }
                //22个字节：弱/强风
                if (end >= 21)
                {
                    // Bits 1–3 are flags, and bits 4–7 are the protocol version, 0–15. For
                    // example, 0x35 gives version 3 with IsEnableSleep 1 and FanDeviceType 0.
                    iduInfo.FanDeviceType = (Convert.ToInt32(response_C1[21]) & 2) >> 1;
                    iduInfo.IsEnableSleep = (Convert.ToInt32(response_C1[21]) & 4) >> 2;
                    iduInfo.IsLineControlLock = (Convert.ToInt32(response_C1[21]) & 8) >> 3;
                    iduInfo.ProtocolVersion = (Convert.ToInt32(response_C1[21]) & 240) >> 4;
                }
                //23个字节：风器档位读取8个
                if (end >= 22)
                {
                    // The low nibble is the level, bits 6 and 7 flag half degrees, and bits 4–5
                    // are not read. For example, 0xC3 gives level 3 with both half flags set.
                    iduInfo.DcWindSpeed = Convert.ToInt32(response_C1[22]) & 15;
                    iduInfo.HeatHalfTemperature = (Convert.ToInt32(response_C1[22]) & 64) >> 6;
                    iduInfo.ColdHalfTemperature = (Convert.ToInt32(response_C1[22]) & 128) >> 7;
                }
                //24个字节：
                if (end >= 24)
                {
                    // The big match group is the raw byte.
                    iduInfo.BigMatchGroup = Convert.ToInt32(response_C1[24]);
                }
                //25个字节：
                if (end >= 25)
                {
                    // The indoor group number is the raw byte.
                    iduInfo.IduDeviceGroupNum = Convert.ToInt32(response_C1[25]);
                }
                //27个字节：
                if (end >= 26)
                {
                    // IduDeviceType is set here before the type comparisons below, which depend on
                    // it. Moving this line after them would make them compare the default value.
                    iduInfo.IduDeviceType = response_C1[26];
                }
                //读取27个字节
                if (end >= 27)
                {
                    //读取内机容量
                    double iduHp = Convert.ToDouble(response_C1[27]);
                    double realHp = 0;

                    //实际内机容量数值 = 字段读出数值/10
                    if (iduHp < 201) { realHp = iduHp / 10; }
                    //201-220 内机容量=20+(字段读出数值-200)
                    if (iduHp > 200 && iduHp < 221) { realHp = 20 + (iduHp - 200); }
                    //221-240 内机容量=40+(字段读出数值-220)*2
                    if (iduHp > 220 && iduHp < 241) { realHp = 40 + (iduHp - 220) * 2; }

                    // The capacity uses the same three ranges as Decoder_D1, so 35 gives 3.5 and
                    // 230 gives 60.
                    iduInfo.IduHp = realHp;
                }
                //读取28个字节
                if (end >= 28)
                {
                    // The cooling lower limit and the heating upper limit are whole raw bytes,
                    // with no half-degree bit, unlike the limits in Decoder_D1.
                    iduInfo.CoolTempLowerLimit = Convert.ToDouble(response_C1[28]);
                }
                //读取29个字节
                if (end >= 29)
                {
                    iduInfo.HeatTempUpperLimit = Convert.ToDouble(response_C1[29]);
                }
                //如果是机身加湿器
                if ((Convert.ToInt32(iduInfo.IsHumidity) == 1))
                {
                    //edit_humid
                    if (end >= 11)
                    {
                        // Humidifier bytes 11–13 are read only when bit 6 of byte 15 was set. Byte
                        // 11 is also read as fresh-air temperature below for fresh-air types, so
                        // both can come from the same byte.
                        iduInfo.HumidityValue = Convert.ToInt32(response_C1[11]) & 127;
                        iduInfo.IsOpenHumidification = (Convert.ToInt32(response_C1[11]) & 128) >> 7;
                    }
                    if (end >= 12)
                    {
                        // Bits 0–4 of byte 12 are flags, and bits 5–7 are not read.
                        iduInfo.OneKeyWater = Convert.ToInt32(response_C1[12]) & 1;
                        iduInfo.HumidityPipelineMatch = (Convert.ToInt32(response_C1[12]) & 2) >> 1;
                        iduInfo.HumiditySwitchStatus = (Convert.ToInt32(response_C1[12]) & 4) >> 2;
                        iduInfo.HumidityFaultCode = (Convert.ToInt32(response_C1[12]) & 8) >> 3;
                        iduInfo.IsValidForHumidityValue = (Convert.ToInt32(response_C1[12]) & 16) >> 4;
                    }
                    if (end >= 13)
                    {
                        // The detected temperature is the raw byte.
                        iduInfo.DetectTemperature = Convert.ToInt32(response_C1[13]);
                    }

                }
                //如果内机类型是新风机
                if (Convert.ToInt32(iduInfo.IduDeviceType) == (int)DuctlessIduStypeEnums.新风机 || Convert.ToInt32(iduInfo.IduDeviceType) == (int)DuctlessIduStypeEnums.独立控制盒 || Convert.ToInt32(iduInfo.IduDeviceType) == (int)DuctlessIduStypeEnums.常温小风量新风机)
                {
                    //读取11个字节：新风出风温度
                    if (end >= 11)
                    {
                        // No 0xFF check is made. A raw 255 decodes as 102.5.
                        iduInfo.FreshTATemperature = (Convert.ToDouble(response_C1[11]) - 50) / 2;
                    }
                }
                else if (Convert.ToInt32(iduInfo.IduDeviceType) == (int)DuctlessIduStypeEnums.全热交换器)
                {
                    //读取18个字节:全热交换器正负压控制
                    if (end >= 18)
                    {
                        // Byte 18 is read with different field sets for the heat exchanger and for
                        // other types. Only LineControlPower, bit 7, is common to both.
                        iduInfo.LineFullHeatExchangerAirSupplyMode = Convert.ToInt32(response_C1[18]) & 1;//正压
                        iduInfo.LineFullHeatExchangerExhaustMode = (Convert.ToInt32(response_C1[18]) & 2) >> 1;//负压
                        iduInfo.LineFullHeatExchangerBypassMode = (Convert.ToInt32(response_C1[18]) & 4) >> 2;//旁通
                        iduInfo.LineFullHeatExchangerHeatExchangeMode = (Convert.ToInt32(response_C1[18]) & 8) >> 3; //热交换
                        iduInfo.LineFullHeatExchangerAutomaticMode = (Convert.ToInt32(response_C1[18]) & 16) >> 4; //记忆
                        iduInfo.LineControlPower = (Convert.ToInt32(response_C1[18]) & 128) >> 7;
                    }
                }
                else
                {
                    //读取18个字节：继电器控制状态   
                    if (end >= 18)
                    {
                        // For types other than the heat exchanger, byte 18 maps the same bits to
                        // the ordinary line-control modes.
                        iduInfo.LineControlAirSupplyMode = Convert.ToInt32(response_C1[18]) & 1;
                        iduInfo.LineControlDryMode = (Convert.ToInt32(response_C1[18]) & 2) >> 1;
                        iduInfo.LineControlHeatMode = (Convert.ToInt32(response_C1[18]) & 4) >> 2;
                        iduInfo.LineControlColdMode = (Convert.ToInt32(response_C1[18]) & 8) >> 3;
                        iduInfo.LineControlAutoMode = (Convert.ToInt32(response_C1[18]) & 16) >> 4;
                        iduInfo.LineControlPower = (Convert.ToInt32(response_C1[18]) & 128) >> 7;
                    }
                }
            }
            // Null on bad framing. Otherwise the byte 18 fields depend on the type read from byte
            // 26.
            return iduInfo;
        }
        #endregion

        #region 发送查询内机C1水力模块类型的应答的解析方法 IDU_C1_Hydraulic
        /// <summary>
        /// 发送查询内机C1水力模块类型的应答的解析方法 IDU_C1_Hydraulic
        /// </summary>
        /// <param name="response_C1"></param>
        /// <returns></returns>
        public static IDU_C1_Hydraulic Decoder_C1_Hydraulic(byte[] response_C1)
        {
            // Null until the fixed-frame test passes.
            IDU_C1_Hydraulic iduInfo = null;
            if (response_C1 == null || response_C1.Length < 6)
            {
                return null;
            }
            // Same fixed 32-byte frame as Decoder_D1. The "end >= n" guards always hold.
            int end = 32;
            if (response_C1.Length >= end && response_C1[end - 1] == 0x55)
            {
                iduInfo = new IDU_C1_Hydraulic();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_C1[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_C1[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_C1[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_C1[5]);

                //读取7个字节：C1_m_RoomTemp 能需
                if (end >= 6)
                {
                    // The value is sent in tenths. For example, 75 gives 7.5, while 0xFF stays
                    // 255.
                    iduInfo.EnergyNeed = response_C1[6] != 0xFF ? Convert.ToDouble(response_C1[6]) / 10 : Convert.ToInt32(response_C1[6]);
                }
                //16个字节：
                if (end >= 15)
                {
                    // Only bit 7 of byte 15 is read here.
                    iduInfo.IsRemoteShutdown = (Convert.ToInt32(response_C1[15]) & 128) >> 7;
                }
                //17个字节：
                if (end >= 16)
                {
                    // The value is in whole degrees with bit 7 masked off. For example, 0xC5 gives
                    // 69.
                    iduInfo.AdoptWarmUpTemperature = Convert.ToInt32(response_C1[16]) & 127;
                }
                //18个字节：
                if (end >= 17)
                {
                    // The cooling lower limit uses the same seven-bit mask, with no half-degree
                    // step.
                    iduInfo.LockColdTemperatureDownLimit = Convert.ToInt32(response_C1[17]) & 127;
                }
                //21个字节：版本号
                if (end >= 20)
                {
                    if (response_C1[20] != 0)
                    {
                        // A version byte of 0 leaves the property unassigned.
                        iduInfo.IduSoftwareVersion = Convert.ToInt32(response_C1[20]);
                    }
                }
                //23个字节：
                if (end >= 22)
                {
                    // The low two bits hold the heating lock, and bits 2–3 hold the hot-water
                    // lock.
                    iduInfo.HeatingLock = Convert.ToInt32(response_C1[22]) & 3;//ui_radio_room_prior;//ROOM_PRIOR; 房间  23 房间优先, 24 生活热水优先
                    iduInfo.HotWaterLock = (Convert.ToInt32(response_C1[22]) & 12) >> 2;
                }
                //26个字节：
                if (end >= 25)
                {
                    // The line control group is the raw byte.
                    iduInfo.LineControlGroup = Convert.ToInt32(response_C1[25]);
                }
                //27个字节：
                if (end >= 26)
                {
                    // The type is stored, but nothing later in this decoder tests it, so the
                    // layout is the same for every value.
                    iduInfo.IduDeviceType = Convert.ToInt32(response_C1[26]);
                }
                //28个字节：内机容量
                if (end >= 27)
                {
                    //读取内机容量
                    double iduHp = Convert.ToDouble(response_C1[27]);
                    double realHp = 0;

                    //实际内机容量数值 = 字段读出数值/10
                    if (iduHp < 201) { realHp = iduHp / 10; }
                    //201-220 内机容量=20+(字段读出数值-200)
                    if (iduHp > 200 && iduHp < 221) { realHp = 20 + (iduHp - 200); }
                    //221-240 内机容量=40+(字段读出数值-220)*2
                    if (iduHp > 220 && iduHp < 241) { realHp = 40 + (iduHp - 220) * 2; }

                    // For example, 210 gives 20 + 10 = 30.
                    iduInfo.IduHp = realHp;
                }
                //29个个字节：设置热水
                if (end >= 28)
                {
                    // Seven-bit whole degrees with no half-degree flag, unlike Decoder_D1.
                    iduInfo.SetHotWaterTemperature = Convert.ToInt32(response_C1[28]) & 127;
                }
                //30个字节：
                if (end >= 29)
                {
                    // The heating upper limit also drops bit 7, so 0x80 gives 0.
                    iduInfo.LockHeatTemperatureUpLimit = Convert.ToInt32(response_C1[29]) & 127;
                }
            }
            // Null on bad framing. Otherwise the object is filled from fixed byte positions.
            return iduInfo;
        }
        #endregion

        #region 发送查询内机C1加湿模块类型的应答的解析方法 IDU_C1_Humidify
        /// <summary>
        /// 发送查询内机C1加湿模块类型的应答的解析方法 IDU_C1_Humidify
        /// </summary>
        /// <param name="response_C1"></param>
        /// <returns></returns>
        public static IDU_C1_Humidify Decoder_C1_Humidify(byte[] response_C1)
        {
            // Null until the fixed-frame test passes.
            IDU_C1_Humidify iduInfo = null;
            if (response_C1 == null || response_C1.Length < 6)
            {
                return null;
            }
            // Same fixed 32-byte frame as Decoder_D1. The "end >= n" guards always hold.
            int end = 32;
            if (response_C1.Length >= end && response_C1[end - 1] == 0x55)
            {
                iduInfo = new IDU_C1_Humidify();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_C1[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_C1[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_C1[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_C1[5]);

                //读取7个字节：C1_m_RoomTemp 能需
                if (end >= 6)
                {
                    // The value is sent in tenths. For example, 75 gives 7.5, while 0xFF stays
                    // 255.
                    iduInfo.EnergyNeed = response_C1[6] != 0xFF ? (double)response_C1[6] / 10 : response_C1[6];
                }
                if (end >= 7)
                {
                    // In C1, modules 5–8 come first (bytes 7–11) and modules 1–4 follow (bytes
                    // 15–19). This is the reverse of the D0 and D2 order.
                    iduInfo.Humidify5Address = Convert.ToInt32(response_C1[7]);
                }
                if (end >= 8)
                {
                    // Each module address is the raw byte, and 0 is stored as 0.
                    iduInfo.Humidify6Address = Convert.ToInt32(response_C1[8]);
                }
                if (end >= 9)
                {
                    iduInfo.Humidify7Address = Convert.ToInt32(response_C1[9]);
                }
                if (end >= 10)
                {
                    iduInfo.Humidify8Address = Convert.ToInt32(response_C1[10]);
                }
                //读取11个字节
                if (end >= 11)
                {
                    // Byte 11 holds the heater and water-off states for modules 5–8, four bits
                    // each.
                    iduInfo.Ptc5Status = Convert.ToInt32(response_C1[11]) & 1;
                    iduInfo.Ptc6Status = (Convert.ToInt32(response_C1[11]) & 2) >> 1;
                    iduInfo.Ptc7Status = (Convert.ToInt32(response_C1[11]) & 4) >> 2;
                    iduInfo.Ptc8Status = (Convert.ToInt32(response_C1[11]) & 8) >> 3;
                    iduInfo.WaterOff5Status = (Convert.ToInt32(response_C1[11]) & 16) >> 4;
                    iduInfo.WaterOff6Status = (Convert.ToInt32(response_C1[11]) & 32) >> 5;
                    iduInfo.WaterOff7Status = (Convert.ToInt32(response_C1[11]) & 64) >> 6;
                    iduInfo.WaterOff8Status = (Convert.ToInt32(response_C1[11]) & 128) >> 7;
                }
                if (end >= 15)
                {
                    // The addresses of modules 1–4 start at byte 15. Bytes 12–14 are not read.
                    iduInfo.Humidify1Address = Convert.ToInt32(response_C1[15]);
                }
                if (end >= 16)
                {
                    iduInfo.Humidify2Address = Convert.ToInt32(response_C1[16]);
                }
                if (end >= 17)
                {
                    iduInfo.Humidify3Address = Convert.ToInt32(response_C1[17]);
                }
                if (end >= 18)
                {
                    iduInfo.Humidify4Address = Convert.ToInt32(response_C1[18]);
                }
                //读取19个字节
                if (end >= 19)
                {
                    // Byte 19 mirrors byte 11 for modules 1–4. For example, 0x11 gives Ptc1Status
                    // 1 and WaterOff1Status 1.
                    iduInfo.Ptc1Status = Convert.ToInt32(response_C1[19]) & 1;
                    iduInfo.Ptc2Status = (Convert.ToInt32(response_C1[19]) & 2) >> 1;
                    iduInfo.Ptc3Status = (Convert.ToInt32(response_C1[19]) & 4) >> 2;
                    iduInfo.Ptc4Status = (Convert.ToInt32(response_C1[19]) & 8) >> 3;
                    iduInfo.WaterOff1Status = (Convert.ToInt32(response_C1[19]) & 16) >> 4;
                    iduInfo.WaterOff2Status = (Convert.ToInt32(response_C1[19]) & 32) >> 5;
                    iduInfo.WaterOff3Status = (Convert.ToInt32(response_C1[19]) & 64) >> 6;
                    iduInfo.WaterOff4Status = (Convert.ToInt32(response_C1[19]) & 128) >> 7;
                }
                //21个字节：版本号
                if (end >= 20)
                {
                    if (response_C1[20] != 0)
                    {
                        iduInfo.IduSoftwareVersion = Convert.ToInt32(response_C1[20]);
                    }
                }
                //22个字节：故障码
                if (end >= 21)
                {
                    // The raw byte is stored without any lookup. This is unlike the D0 and D2
                    // decoders, which map it to a code string.
                    iduInfo.IduFaultCode = Convert.ToInt32(response_C1[21]);
                }
                if (end >= 22)
                {
                    // Only bit 0 of byte 22 is read.
                    iduInfo.IsChannelConfig = Convert.ToInt32(response_C1[22]) & 1;
                }
                if (end >= 26)
                {
                    // The type is stored raw, and no branch here depends on it.
                    iduInfo.IduDeviceType = Convert.ToInt32(response_C1[26]);
                }
                //读取27个字节
                if (end >= 27)
                {
                    //读取内机容量
                    double iduHp = Convert.ToDouble(response_C1[27]);
                    double realHp = 0;

                    //实际内机容量数值 = 字段读出数值/10
                    if (iduHp < 201) { realHp = iduHp / 10; }
                    //201-220 内机容量=20+(字段读出数值-200)
                    if (iduHp > 200 && iduHp < 221) { realHp = 20 + (iduHp - 200); }
                    //221-240 内机容量=40+(字段读出数值-220)*2
                    if (iduHp > 220 && iduHp < 241) { realHp = 40 + (iduHp - 220) * 2; }

                    // For example, 221 gives 42.
                    iduInfo.IduHp = realHp;
                }
            }
            // Null on bad framing.
            return iduInfo;
        }
        #endregion

        #region 发送查询内机状态的应答的解析方法 IDU_C0
        /// <summary>
        /// 发送查询内机状态的应答的解析方法
        /// </summary>
        /// <param name="response_C0"></param>
        /// <returns></returns>
        public static IDU_C0 Decoder_C0(byte[] response_C0, OnLineIdu devrice)
        {
            // Null until the fixed-frame test passes.
            IDU_C0 iduInfo = null;
            if (response_C0 == null || response_C0.Length < 6)
            {
                return null;
            }
            // Same fixed 32-byte frame as Decoder_D1. The "end >= n" guards always hold.
            int end = 32;
            if (response_C0.Length >= end && response_C0[end - 1] == 0x55)
            {
                // From here every field block runs, because end is fixed at 32 and the highest
                // offset used is bufferIndex + 23 = 29.
                iduInfo = new IDU_C0();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_C0[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_C0[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_C0[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_C0[5]);

                // Offsets below are relative to byte 6, so bufferIndex + 13 is byte 19, for
                // example.
                int bufferIndex = 6;
                //读取7个字节：开关机 等数据
                if (end >= (bufferIndex + 1))
                {
                    //空气大类
                    iduInfo.AirBigCategory = (Convert.ToInt32(response_C0[bufferIndex]) & 240) >> 4;
                    //空气小类
                    iduInfo.AirSmallCategory = (Convert.ToInt32(response_C0[bufferIndex]) & 12) >> 2;
                    //修改次序
                    iduInfo.RevisionOrder = Convert.ToInt32(response_C0[bufferIndex]) & 3;
                }
                //读取8个字节：通过扩展温度设置、加氧等数据
                if (end >= (bufferIndex + 2))
                {
                    // Bit 1 of byte 7 is not read. For example, 0xA1 gives IsSetExtendTemperature
                    // 1, IsFresh 1 and IsColdOrHeat 1.
                    iduInfo.IsSetExtendTemperature = (Convert.ToInt32(response_C0[bufferIndex + 1]) & 128) >> 7;
                    iduInfo.IsPlusOxygen = (Convert.ToInt32(response_C0[bufferIndex + 1]) & 64) >> 6;
                    iduInfo.IsFresh = (Convert.ToInt32(response_C0[bufferIndex + 1]) & 32) >> 5;
                    iduInfo.IsWindSwing = (Convert.ToInt32(response_C0[bufferIndex + 1]) & 16) >> 4;
                    iduInfo.IsAirChange = (Convert.ToInt32(response_C0[bufferIndex + 1]) & 8) >> 3;
                    iduInfo.IsElectricAuxiliaryHeat = (Convert.ToInt32(response_C0[bufferIndex + 1]) & 4) >> 2;
                    iduInfo.IsColdOrHeat = Convert.ToInt32(response_C0[bufferIndex + 1]) & 1;
                }
                //读取9个字节：工作模式，第0位到第3位为工作模式，开关机是第7位
                if (end >= (bufferIndex + 3))
                {
                    // For a full heat exchanger, the mode bits of byte 8 go into the heat
                    // exchanger properties. Otherwise they go into the ordinary mode properties.
                    // IsAutoMode and Power use the same bits in both cases.
                    if (devrice != null && devrice.IduType == IduTypeEnum.全热交换器)
                    {
                        iduInfo.FullHeatExchangerFreeCoolingMode = Convert.ToInt32(response_C0[bufferIndex + 2]) & 1;//送风
                        iduInfo.FullHeatExchangerExhaustMode = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 2) >> 1;//除湿
                        iduInfo.FullHeatExchangerBypassMode = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 4) >> 2;//制热
                        iduInfo.FullHeatExchangerHeatExchangeMode = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 8) >> 3; //制冷
                        iduInfo.IsAutoMode = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 16) >> 4;
                        iduInfo.Power = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 128) >> 7;
                    }
                    else
                    {
                        // Bits 5 and 6 of byte 8 are not read in either branch. For example, 0x84
                        // gives HeatingMode 1 and Power 1.
                        iduInfo.AirSupplyMode = Convert.ToInt32(response_C0[bufferIndex + 2]) & 1;//送风
                        iduInfo.DehumidificationMode = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 2) >> 1;//除湿
                        iduInfo.HeatingMode = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 4) >> 2;//制热
                        iduInfo.CoolingMode = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 8) >> 3; //制冷
                        iduInfo.IsAutoMode = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 16) >> 4;
                        iduInfo.Power = (Convert.ToInt32(response_C0[bufferIndex + 2]) & 128) >> 7;
                    }
                }
                //读取10个字节：风速
                if (end >= (bufferIndex + 4))
                {
                    // The speed bits here run opposite to Decoder_D0, with high in bit 0 and micro
                    // in bit 3. Bits 4–6 are not read.
                    iduInfo.IsHighSpeed = Convert.ToInt32(response_C0[bufferIndex + 3]) & 1;
                    iduInfo.IsMiddleSpeed = (Convert.ToInt32(response_C0[bufferIndex + 3]) & 2) >> 1;
                    iduInfo.IsLowSpeed = (Convert.ToInt32(response_C0[bufferIndex + 3]) & 4) >> 2;
                    iduInfo.IsMicroSpeed = (Convert.ToInt32(response_C0[bufferIndex + 3]) & 8) >> 3;
                    iduInfo.IsAutoSpeed = (Convert.ToInt32(response_C0[bufferIndex + 3]) & 128) >> 7;
                }
                // A null devrice takes the else branch, the same as an old indoor unit.
                if (devrice != null && devrice.IduType != IduTypeEnum.老内机)
                {
                    //D0  24 bit7   显示温度是否高精度
                    //D0 25字节 bit7 高精度温度是否为半度
                    if ((Convert.ToInt32(response_C0[19]) & 128) >> 7 == 1)
                    {
                        //如果有小数
                        iduInfo.SetTemperature = Convert.ToInt32(response_C0[bufferIndex + 4]) + 0.5;
                    }
                    else
                    {
                        //没小数
                        iduInfo.SetTemperature = Convert.ToInt32(response_C0[bufferIndex + 4]);
                    }
                    //读取20个字节
                    if (end >= (bufferIndex + 14))
                    {
                        // Byte 19 is the same byte whose bit 7 chose the half degree above, so
                        // HalfTemperature is 1 exactly when 0.5 was added.
                        iduInfo.SwingAngle = Convert.ToInt32(response_C0[bufferIndex + 13]) & 7;
                        iduInfo.WindSpeedLevel = (Convert.ToInt32(response_C0[bufferIndex + 13]) & 120) >> 3;
                        iduInfo.HalfTemperature = (Convert.ToInt32(response_C0[bufferIndex + 13]) & 128) >> 7;
                    }
                }
                else
                {
                    // An old indoor unit reuses byte 19 as outdoor status flags, so no half-degree
                    // flag exists and the setpoint stays whole.
                    iduInfo.SetTemperature = Convert.ToInt32(response_C0[bufferIndex + 4]);
                    //20个字节
                    if (end >= (bufferIndex + 14))
                    {
                        // Bits 0–5 are outdoor flags. Bits 6 and 7 are not read, so no half-degree
                        // or speed level comes from byte 19 for these units.
                        iduInfo.OutsideStatus = Convert.ToInt32(response_C0[bufferIndex + 13]) & 1;
                        iduInfo.OutsideHighWind = (Convert.ToInt32(response_C0[bufferIndex + 13]) & 2) >> 1;
                        iduInfo.OutsideLowWind = (Convert.ToInt32(response_C0[bufferIndex + 13]) & 4) >> 2;
                        iduInfo.FourWayValve = (Convert.ToInt32(response_C0[bufferIndex + 13]) & 8) >> 3;
                        iduInfo.Crankcase = (Convert.ToInt32(response_C0[bufferIndex + 13]) & 16) >> 4;
                        iduInfo.OilReturn = (Convert.ToInt32(response_C0[bufferIndex + 13]) & 32) >> 5;
                    }
                }
                //读取12个字节
                if (end >= (bufferIndex + 5))
                {
                    // The C0 temperatures use an offset of 40, not 50. For example, 100 gives (100
                    // − 40) / 2 = 30.0. No 0xFF check is made.
                    iduInfo.IduT1Temperature = (Convert.ToDouble(response_C0[bufferIndex + 5]) - 40) / 2;
                }
                //读取13个字节
                if (end >= (bufferIndex + 6))
                {
                    // The same offset-40 scale applies: 60 gives 10.0, and 255 gives 107.5.
                    iduInfo.IduT2Temperature = (Convert.ToDouble(response_C0[bufferIndex + 6]) - 40) / 2;
                }
                //读取14个字节
                if (end >= (bufferIndex + 7))
                {
                    iduInfo.IduT2bTemperature = (Convert.ToDouble(response_C0[bufferIndex + 7]) - 40) / 2;
                }
                //读取15个字节
                if (end >= (bufferIndex + 8))
                {
                    // T3 is the raw byte, with no offset.
                    iduInfo.IduT3Temperature = Convert.ToInt32(response_C0[bufferIndex + 8]);
                }

                //读取16个字节
                if (end >= (bufferIndex + 9))
                {
                    if (devrice != null && devrice.IduType == IduTypeEnum.老内机)
                    {
                        // On an old indoor unit, byte 15 is one value and not a set of bits: 4
                        // means high, 3 middle, 2 low. Any other value leaves all three false.
                        iduInfo.IsLockHighSpeed = (Convert.ToInt32(response_C0[bufferIndex + 9]) == 4);
                        iduInfo.IsLockMiddleSpeed = (Convert.ToInt32(response_C0[bufferIndex + 9]) == 3);
                        iduInfo.IsLockLowSpeed = (Convert.ToInt32(response_C0[bufferIndex + 9]) == 2);
                    }
                }
                //读取17个字节
                if (end >= (bufferIndex + 10))
                {
                    // Bits 0 and 1 of byte 16 are not read. Bits 2–7 are six lock flags.
                    iduInfo.IsUpDownSwingLock = (Convert.ToInt32(response_C0[bufferIndex + 10]) & 4) >> 2;
                    iduInfo.IsWindSpeedLock = (Convert.ToInt32(response_C0[bufferIndex + 10]) & 8) >> 3;
                    iduInfo.HeatTemperatureLock = (Convert.ToInt32(response_C0[bufferIndex + 10]) & 16) >> 4;
                    iduInfo.ColdTemperatureLock = (Convert.ToInt32(response_C0[bufferIndex + 10]) & 32) >> 5;
                    iduInfo.LockOpen = (Convert.ToInt32(response_C0[bufferIndex + 10]) & 64) >> 6;
                    iduInfo.LockClose = (Convert.ToInt32(response_C0[bufferIndex + 10]) & 128) >> 7;
                }
                //读取21个字节
                if (end >= (bufferIndex + 14))
                {
                    // 经济运行，电辅热，自动摆风
                    iduInfo.IsEconomicRun = Convert.ToInt32(response_C0[bufferIndex + 14]) & 1;
                    // Only bits 0–2 of byte 20 are read.
                    iduInfo.IsElectricAuxiliaryHeatSwitch = (Convert.ToInt32(response_C0[bufferIndex + 14]) & 2) >> 1;
                    iduInfo.AutoUpDownSwing = (Convert.ToInt32(response_C0[bufferIndex + 14]) & 4) >> 2;
                }
                //读取22个字节
                if (end >= (bufferIndex + 15))
                {
                    // 左右摆风
                    iduInfo.IsLeftRightSwing = Convert.ToInt32(response_C0[bufferIndex + 15]) & 1;
                    // 制冷添加水
                    iduInfo.IsAddWater = (Convert.ToInt32(response_C0[bufferIndex + 15]) & 2) >> 1;
                    // 自动排水
                    iduInfo.IsDrainPump = (Convert.ToInt32(response_C0[bufferIndex + 15]) & 4) >> 2;
                    // 灭菌开关
                    iduInfo.SterilizeSwitch = (Convert.ToInt32(response_C0[bufferIndex + 15]) & 8) >> 3;
                    // 模式锁
                    iduInfo.ModeLock = (Convert.ToInt32(response_C0[bufferIndex + 15]) & 48) >> 4;
                    // 控制器锁
                    iduInfo.IsLineControlLock = (Convert.ToInt32(response_C0[bufferIndex + 15]) & 64) >> 6;
                    // 遥控器锁
                    iduInfo.IsRemoteControlLock = (Convert.ToInt32(response_C0[bufferIndex + 15]) & 128) >> 7;
                }
                // 室内故障码
                if (end >= (bufferIndex + 16))
                {
                    // Each fault bit that is set is appended to IduFaultCode in bit order. The
                    // order of these calls therefore sets the order of codes in the string.
                    iduInfo.E0 = Convert.ToInt32(response_C0[bufferIndex + 16]) & 1;
                    // IduFaultCode starts null, so this first call turns it into "--" or "E0".
                    // From then on it is never null or empty.
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E0, "E0", iduInfo.IduFaultCode);
                    iduInfo.E1 = (Convert.ToInt32(response_C0[bufferIndex + 16]) & 2) >> 1;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E1, "E1", iduInfo.IduFaultCode);
                    iduInfo.E2 = (Convert.ToInt32(response_C0[bufferIndex + 16]) & 4) >> 2;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E2, "E2", iduInfo.IduFaultCode);
                    iduInfo.E3 = (Convert.ToInt32(response_C0[bufferIndex + 16]) & 8) >> 3;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E3, "E3", iduInfo.IduFaultCode);
                    iduInfo.E4 = (Convert.ToInt32(response_C0[bufferIndex + 16]) & 16) >> 4;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E4, "E4", iduInfo.IduFaultCode);
                    iduInfo.E5 = (Convert.ToInt32(response_C0[bufferIndex + 16]) & 32) >> 5;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E5, "E5", iduInfo.IduFaultCode);
                    iduInfo.E6 = (Convert.ToInt32(response_C0[bufferIndex + 16]) & 64) >> 6;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E6, "E6", iduInfo.IduFaultCode);
                    iduInfo.E7 = (Convert.ToInt32(response_C0[bufferIndex + 16]) & 128) >> 7;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E7, "E7", iduInfo.IduFaultCode);
                }
                if (end >= (bufferIndex + 17))
                {
                    // Bits 2–7 of byte 23 append EA to EF, in upper case.
                    iduInfo.E8 = Convert.ToInt32(response_C0[bufferIndex + 17]) & 1;
                    // Byte 23 continues the same list, so a frame with E1 and E9 set gives
                    // "E1,E9".
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E8, "E8", iduInfo.IduFaultCode);

                    iduInfo.E9 = (Convert.ToInt32(response_C0[bufferIndex + 17]) & 2) >> 1;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.E9, "E9", iduInfo.IduFaultCode);

                    iduInfo.Ea = (Convert.ToInt32(response_C0[bufferIndex + 17]) & 4) >> 2;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.Ea, "EA", iduInfo.IduFaultCode);

                    iduInfo.Eb = (Convert.ToInt32(response_C0[bufferIndex + 17]) & 8) >> 3;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.Eb, "EB", iduInfo.IduFaultCode);

                    iduInfo.Ec = (Convert.ToInt32(response_C0[bufferIndex + 17]) & 16) >> 4;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.Ec, "EC", iduInfo.IduFaultCode);

                    iduInfo.Ed = (Convert.ToInt32(response_C0[bufferIndex + 17]) & 32) >> 5;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.Ed, "ED", iduInfo.IduFaultCode);

                    iduInfo.Ee = (Convert.ToInt32(response_C0[bufferIndex + 17]) & 64) >> 6;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.Ee, "EE", iduInfo.IduFaultCode);

                    iduInfo.Ef = (Convert.ToInt32(response_C0[bufferIndex + 17]) & 128) >> 7;
                    iduInfo.IduFaultCode = MergeFaultCode(iduInfo.Ef, "EF", iduInfo.IduFaultCode);
                }
                if (end >= (bufferIndex + 18))
                {
                    // The P and N flags are stored one per bit but are not merged into
                    // IduFaultCode.
                    iduInfo.P0 = Convert.ToInt32(response_C0[bufferIndex + 18]) & 1;
                    // Bytes 24–26 are kept as separate flags only. IduFaultCode depends on bytes
                    // 22 and 23 alone.
                    iduInfo.P1 = (Convert.ToInt32(response_C0[bufferIndex + 18]) & 2) >> 1;
                    iduInfo.P2 = (Convert.ToInt32(response_C0[bufferIndex + 18]) & 4) >> 2;
                    iduInfo.P3 = (Convert.ToInt32(response_C0[bufferIndex + 18]) & 8) >> 3;
                    iduInfo.P4 = (Convert.ToInt32(response_C0[bufferIndex + 18]) & 16) >> 4;
                    iduInfo.P5 = (Convert.ToInt32(response_C0[bufferIndex + 18]) & 32) >> 5;
                    iduInfo.P6 = (Convert.ToInt32(response_C0[bufferIndex + 18]) & 64) >> 6;
                    iduInfo.P7 = (Convert.ToInt32(response_C0[bufferIndex + 18]) & 128) >> 7;
                }
                if (end >= (bufferIndex + 19))
                {
                    iduInfo.P8 = Convert.ToInt32(response_C0[bufferIndex + 19]) & 1;
                    iduInfo.P9 = (Convert.ToInt32(response_C0[bufferIndex + 19]) & 2) >> 1;
                    iduInfo.Pa = (Convert.ToInt32(response_C0[bufferIndex + 19]) & 4) >> 2;
                    iduInfo.Pb = (Convert.ToInt32(response_C0[bufferIndex + 19]) & 8) >> 3;
                    iduInfo.Pc = (Convert.ToInt32(response_C0[bufferIndex + 19]) & 16) >> 4;
                    iduInfo.Pd = (Convert.ToInt32(response_C0[bufferIndex + 19]) & 32) >> 5;
                    iduInfo.Pe = (Convert.ToInt32(response_C0[bufferIndex + 19]) & 64) >> 6;
                    iduInfo.Pf = (Convert.ToInt32(response_C0[bufferIndex + 19]) & 128) >> 7;
                }

                if (end >= (bufferIndex + 20))
                {
                    iduInfo.N0 = Convert.ToInt32(response_C0[bufferIndex + 20]) & 1;
                    iduInfo.N1 = (Convert.ToInt32(response_C0[bufferIndex + 20]) & 2) >> 1;
                    iduInfo.N2 = (Convert.ToInt32(response_C0[bufferIndex + 20]) & 4) >> 2;
                    iduInfo.N3 = (Convert.ToInt32(response_C0[bufferIndex + 20]) & 8) >> 3;
                    iduInfo.N4 = (Convert.ToInt32(response_C0[bufferIndex + 20]) & 16) >> 4;
                    iduInfo.N5 = (Convert.ToInt32(response_C0[bufferIndex + 20]) & 32) >> 5;
                    iduInfo.N6 = (Convert.ToInt32(response_C0[bufferIndex + 20]) & 64) >> 6;
                    iduInfo.N7 = (Convert.ToInt32(response_C0[bufferIndex + 20]) & 128) >> 7;
                }
                //28个字节:内机容量
                if (end >= (bufferIndex + 21))
                {
                    //实际内机容量数值 = 字段读出数值/10
                    double iduHp = Convert.ToDouble(response_C0[bufferIndex + 21]);
                    double realHp = 0;
                    if (iduHp < 201) { realHp = iduHp / 10; }
                    //201-220 内机容量=20+(字段读出数值-200)
                    if (iduHp > 200 && iduHp < 221) { realHp = 20 + (iduHp - 200); }
                    //221-240 内机容量=40+(字段读出数值-220)*2
                    if (iduHp > 220 && iduHp < 241) { realHp = 40 + (iduHp - 220) * 2; }

                    // The same three capacity ranges as Decoder_D1 apply. For example, 35 gives
                    // 3.5.
                    iduInfo.IduHp = realHp;
                }
                //读取29个字节：制冷温度下限
                if (end >= (bufferIndex + 22))
                {
                    // Both temperature limits are raw whole bytes.
                    iduInfo.CoolTempLowerLimit = Convert.ToInt32(response_C0[bufferIndex + 22]);
                }
                //读取30个字节：制热温度上限
                if (end >= (bufferIndex + 23))
                {
                    iduInfo.HeatTempUpperLimit = Convert.ToInt32(response_C0[bufferIndex + 23]);
                }
            }
            // Null on bad framing. Otherwise IduFaultCode is "--" when no E flag was set.
            return iduInfo;
        }
        #endregion

        /// <summary>
        /// Builds a comma-separated fault list. "--" stands for "no faults". A null or empty input
        /// starts as "--". A flag of 1 replaces "--" or appends ",code". For example, E1 then E3
        /// set gives "E1,E3", and no flags set gives "--". A null flag counts as not set.
        /// </summary>
        private static string MergeFaultCode(int? obj, string faultCode, string str)
        {
            // Strings are immutable, so the input is not changed. Callers must assign the returned
            // string back.
            string str2 = str;
            if (string.IsNullOrEmpty(str))
            {
                str2 = "--";
            }
            // Comparing int? with 1 is false for null and for every other value, so only exactly 1
            // adds the code.
            if (obj == 1)
            {
                if (str2.Equals("--"))
                {
                    // Clearing "--" first means the first real code gets no leading comma.
                    str2 = string.Empty;
                }
                if (!string.IsNullOrEmpty(str2))
                {
                    // For example, with str2 "E0" and faultCode "E3", a comma is added here and
                    // the result is "E0,E3".
                    str2 += ",";
                }
                str2 += faultCode;
            }
            // When obj is not 1, the result is the input unchanged, or "--" if the input was null
            // or empty.
            return str2;
        }

        /// <summary>
        /// 发送查询内机D2其它类型的应答的解析方法 IDU_D2_Other
        /// </summary>
        /// <param name="response_D2"></param>
        /// <returns></returns>
        public static IDU_D2_Other Decoder_D2_Other(byte[] response_D2)
        {
            // Null until framing passes.
            IDU_D2_Other iduInfo = null;
            if (response_D2 == null || response_D2.Length < 7)
            {
                return null;
            }
            // Same length and 0x55 trailer framing as Decoder_E0.
            int end = Convert.ToInt32(response_D2[6]) + 6;
            // Framing uses the payload length and the 0x55 trailer at end + 2.
            if (response_D2.Length > end + 2 && response_D2[end + 2] == 0x55)
            {
                iduInfo = new IDU_D2_Other();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_D2[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_D2[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_D2[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_D2[5]);
                //后面字节总数
                iduInfo.ContentLength = Convert.ToInt32(response_D2[6]);
                //读取第7个字节：内机类型 风机类弐 舆家/OD_IduType
                if (end >= 7)
                {
                    // The whole byte is stored as the type, with no five-bit mask as in
                    // Decoder_D1.
                    iduInfo.IduDeviceType = Convert.ToInt32(response_D2[7]);
                }
                //读取8个字节：内机故障码
                if (end >= 8)
                {
                    // Byte 7 serves both as IduDeviceType and as the low eight bits of the
                    // nine-bit fault number. The bit layout is the same as in Decoder_E1.
                    int fault_number = Convert.ToInt32(response_D2[7]) + (Convert.ToInt32(response_D2[8]) & 1) * 256;
                    int fault_sub_code_main = (Convert.ToInt32(response_D2[8]) & 30) >> 1;
                    int fault_subcode_sub = (Convert.ToInt32(response_D2[8]) & 224) >> 5;

                    iduInfo.IduFaultCode = Decoder.get_fault(fault_number, fault_sub_code_main, fault_subcode_sub);
                }

                //读取10个字节：子机加湿模块地址  //OD_Address1
                if (end >= 10)
                {
                    // The humidifier address is the raw byte.
                    iduInfo.LineHumidityAddress = Convert.ToInt32(response_D2[10]);
                }
                //读取11个字节：子机加湿模块地址  //PipeNo1
                if (end >= 11)
                {
                    // The pipe number is the raw byte.
                    iduInfo.LineHumidityPipeNo = Convert.ToInt32(response_D2[11]);
                }
                //读取12个字节：*目标湿度值低7位、5加湿开关控制强制控制位  //HyT_Value editHumidPipe
                if (end >= 12)
                {
                    // For example, 0xB2 gives target humidity 50 with the switch on.
                    iduInfo.SetHumidity = Convert.ToInt32(response_D2[12]) & 127;
                    iduInfo.IsOpenHumidification = (Convert.ToInt32(response_D2[12]) & 128) >> 7;
                }
                //读取13个字节：1略家2低3中4高5自动6:手动0停机、8强制7高湿（专用）、境外版舍内侧舍器、夫锁器  //HyS_Speed
                if (end >= 13)
                {
                    // The low nibble, bits 4–6 and bit 7 are split into three fields.
                    iduInfo.HumidityValue = Convert.ToInt32(response_D2[13]) & 15;
                    // For example, 0xA3 gives HumidityValue 3, WindAndHuman 2 and IsEnableSleep 1.
                    iduInfo.WindAndHuman = (Convert.ToInt32(response_D2[13]) & 112) >> 4;
                    iduInfo.IsEnableSleep = (Convert.ToInt32(response_D2[13]) & 128) >> 7;
                }
                //读取14个字节：*实际湿度值  //m OD_m_HumidValue adoptHumid
                if (end >= 14)
                {
                    // The actual humidity is the raw byte.
                    iduInfo.AdoptHumidity = Convert.ToInt32(response_D2[14]);
                }
                // 读取15个字节： 是否安装加湿管  //m 是否手动控制参数选择  //bD2[15] & 0x01
                //无水：bD2[15] &0x10
                if (end >= 15)
                {
                    // Only bits 0 and 1 of byte 15 are read. Bit 4 is not decoded.
                    iduInfo.IsHumidityPipe = Convert.ToInt32(response_D2[15]) & 1;
                    iduInfo.IsValidForHumidityValue = (Convert.ToInt32(response_D2[15]) & 2) >> 1;
                }
            }
            // Null on bad framing.
            return iduInfo;
        }

        #region 发送查询内机D2加湿模块类型的应答的解析方法 IDU_D2_Humidify
        /// <summary>
        /// 返回 IDU_D2_Humid2 解析内容“独立控制盒加湿模块”
        /// </summary>
        /// <param name="response_D2"></param>
        /// <returns></returns>
        public static IDU_D2_Humidify Decoder_D2_Humidification(byte[] response_D2)
        {
            // Null until framing passes.
            IDU_D2_Humidify iduInfo = null;
            if (response_D2 == null || response_D2.Length < 7)
            {
                return null;
            }
            // Same length and 0x55 trailer framing as Decoder_E0.
            int end = Convert.ToInt32(response_D2[6]) + 6;
            if (response_D2.Length > end + 2 && response_D2[end + 2] == 0x55)
            {
                iduInfo = new IDU_D2_Humidify();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_D2[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_D2[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_D2[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_D2[5]);
                //后面字节总数
                iduInfo.ContentLength = Convert.ToInt32(response_D2[6]);

                //读取9个字节：室内机外机类型 //OD_IduType
                if (end >= 7)
                {
                    // The whole byte is stored as the type.
                    iduInfo.IduDeviceType = Convert.ToInt32(response_D2[7]);
                }
                //读取10个字节：室内机故障码
                if (end >= 8)
                {
                    // Byte 7 serves both as IduDeviceType and as the low eight bits of the fault
                    // number. Byte 9 is not read.
                    int fault_number = Convert.ToInt32(response_D2[7]) + (Convert.ToInt32(response_D2[8]) & 1) * 256;
                    int fault_sub_code_main = (Convert.ToInt32(response_D2[8]) & 30) >> 1;
                    int fault_subcode_sub = (Convert.ToInt32(response_D2[8]) & 224) >> 5;

                    iduInfo.IduFaultCode = Decoder.get_fault(fault_number, fault_sub_code_main, fault_subcode_sub);
                }
                //读取11个字节：加湿模块1地址  //OD_Address1
                if (end >= 10)
                {
                    // Addresses of modules 1–4 take bytes 10–13, followed by status byte 14.
                    // Modules 5–8 then take bytes 15–18, with status byte 19.
                    iduInfo.Humidify1Address = Convert.ToInt32(response_D2[10]);
                }
                //读取12个字节：加湿模块2地址  //OD_Address2
                if (end >= 11)
                {
                    iduInfo.Humidify2Address = Convert.ToInt32(response_D2[11]);
                }
                //读取13个字节：加湿模块3地址  //OD_Address3
                if (end >= 12)
                {
                    iduInfo.Humidify3Address = Convert.ToInt32(response_D2[12]);
                }
                //读取14个字节：加湿模块4地址  //OD_Address4
                if (end >= 13)
                {
                    iduInfo.Humidify4Address = Convert.ToInt32(response_D2[13]);
                }
                //读取15个字节：加湿模块1加湿管及缺水保护器状态
                if (end >= 14)
                {
                    // For example, 0x90 gives WaterOff1Status 1 and WaterOff4Status 1, with all
                    // four heaters off.
                    iduInfo.Ptc1Status = Convert.ToInt32(response_D2[14]) & 1; //PTC1
                    iduInfo.Ptc2Status = (Convert.ToInt32(response_D2[14]) & 2) >> 1; //PTC2
                    iduInfo.Ptc3Status = (Convert.ToInt32(response_D2[14]) & 4) >> 2; //PTC3
                    iduInfo.Ptc4Status = (Convert.ToInt32(response_D2[14]) & 8) >> 3; //PTC4
                    iduInfo.WaterOff1Status = (Convert.ToInt32(response_D2[14]) & 16) >> 4;//缺水1保护
                    iduInfo.WaterOff2Status = (Convert.ToInt32(response_D2[14]) & 32) >> 5;//缺水2保护
                    iduInfo.WaterOff3Status = (Convert.ToInt32(response_D2[14]) & 64) >> 6;//缺水3保护
                    iduInfo.WaterOff4Status = (Convert.ToInt32(response_D2[14]) & 128) >> 7;//缺水4保护 
                }

                //读取16个字节：加湿模块1地址  //OD_Address5
                if (end >= 15)
                {
                    // Bytes 15–18 fill the addresses of modules 5–8.
                    iduInfo.Humidify5Address = Convert.ToInt32(response_D2[15]);
                }
                //读取17个字节：加湿模块2地址  //OD_Address6
                if (end >= 16)
                {
                    iduInfo.Humidify6Address = Convert.ToInt32(response_D2[16]);
                }
                //读取18个字节：加湿模块3地址  //OD_Address7
                if (end >= 17)
                {
                    iduInfo.Humidify7Address = Convert.ToInt32(response_D2[17]);
                }
                //读取19个字节：加湿模块4地址  //OD_Address8
                if (end >= 18)
                {
                    iduInfo.Humidify8Address = Convert.ToInt32(response_D2[18]);
                }
                //读取20个字节：加湿模块1加湿管及缺水保护器状态
                if (end >= 19)
                {
                    // Byte 19 repeats byte 14's layout for modules 5–8.
                    iduInfo.Ptc5Status = Convert.ToInt32(response_D2[19]) & 1; //PTC5
                    iduInfo.Ptc6Status = (Convert.ToInt32(response_D2[19]) & 2) >> 1; //PTC6
                    iduInfo.Ptc7Status = (Convert.ToInt32(response_D2[19]) & 4) >> 2; //PTC7
                    iduInfo.Ptc8Status = (Convert.ToInt32(response_D2[19]) & 8) >> 3; //PTC8
                    iduInfo.WaterOff5Status = (Convert.ToInt32(response_D2[19]) & 16) >> 4;//缺水5保护
                    iduInfo.WaterOff6Status = (Convert.ToInt32(response_D2[19]) & 32) >> 5;//缺水6保护
                    iduInfo.WaterOff7Status = (Convert.ToInt32(response_D2[19]) & 64) >> 6;//缺水7保护
                    iduInfo.WaterOff8Status = (Convert.ToInt32(response_D2[19]) & 128) >> 7;//缺水8保护 
                }
            }
            // Null on bad framing.
            return iduInfo;
        }
        #endregion

        #region 发送查询内机D2水力模块类型的应答的解析方法 IDU_D2_Hydraulic
        /// <summary>
        /// 返回 IDU_D2_Hydraulic 解析内容“水力模块类型”
        /// </summary>
        /// <param name="response_D2"></param>
        /// <returns></returns>
        public static IDU_D2_Hydraulic Decoder_D2_Hydraulic(byte[] response_D2)
        {
            // Null until framing passes.
            IDU_D2_Hydraulic iduInfo = null;
            if (response_D2 == null || response_D2.Length < 7)
            {
                return null;
            }
            // Same length and 0x55 trailer framing as Decoder_E0.
            int end = Convert.ToInt32(response_D2[6]) + 6;
            // Framing uses the payload length and the 0x55 trailer at end + 2.
            if (response_D2.Length > end + 2 && response_D2[end + 2] == 0x55)
            {
                iduInfo = new IDU_D2_Hydraulic();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_D2[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_D2[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_D2[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_D2[5]);
                //后面字节总数
                iduInfo.ContentLength = Convert.ToInt32(response_D2[6]);

                //读取7个字节：D0_m_RoomTemp 2.4.7
                if (end >= 7)
                {
                    // The byte is assigned directly, so the type is the whole byte, 0–255.
                    iduInfo.IduDeviceType = response_D2[7];
                }
                //读取9个字节：IduD2_10_5:故障码
                if (end >= 9)
                {
                    // Here the fault number starts at byte 8, with its high bit and sub-codes in
                    // byte 9. This is one byte later than in the other D2 decoders.
                    int fault_number = Convert.ToInt32(response_D2[8]) + (Convert.ToInt32(response_D2[9]) & 1) * 256;
                    // For example, byte 8 = 5 and byte 9 = 0x45 give number 261, main sub-code 2
                    // and secondary sub-code 2.
                    int fault_sub_code_main = (Convert.ToInt32(response_D2[9]) & 30) >> 1;
                    int fault_subcode_sub = (Convert.ToInt32(response_D2[9]) & 224) >> 5;

                    iduInfo.IduFaultCode = Decoder.get_fault(fault_number, fault_sub_code_main, fault_subcode_sub);
                }
                //读取10个字节
                if (end >= 10)
                {
                    //读取双循环出水温度 2.5.5
                    iduInfo.SetTwoutsWaterTemperature = Convert.ToDouble(Convert.ToInt32(response_D2[10])) / 2;
                }
                //读取11个字节
                if (end >= 11)
                {
                    //拉拢 2.5.6 / 2.9.1
                    iduInfo.SetTasRoomTemperature = Convert.ToDouble(Convert.ToInt32(response_D2[11])) / 2;
                }
                //读取12个字节 
                if (end >= 12)
                {
                    //读取双循环出水温度 2.5.7 / 2.9.2
                    iduInfo.SetTtanksWaterBoxTemperature = Convert.ToDouble(Convert.ToInt32(response_D2[12])) / 2;
                }
                //读取13个字节 
                if (end >= 13)
                {
                    //读取冷凝压力 2.5.8/2.9.3 oD_m_PC
                    iduInfo.SetPcPressure = Convert.ToDouble(Convert.ToInt32(response_D2[13])) / 10;
                }
                //读取14个字节
                if (end >= 14)
                {
                    //读取蒸散压力 2.5.9/2.9.4 oD_m_PE
                    iduInfo.SetPePressure = Convert.ToDouble(Convert.ToInt32(response_D2[14])) / 100;
                }
                //读取15个字节
                if (end >= 15)
                {
                    //读取冷凝温度 2.6.0 /2.9.5 oD_m_TC
                    iduInfo.SetTcTemperature = Convert.ToDouble(Convert.ToInt32(response_D2[15])) - 25;
                }
                //读取16个字节
                if (end >= 16)
                {
                    //读取蒸散温度 2.6.1 / 2.9.6 oD_m_TE
                    iduInfo.SetTeTemperature = (Convert.ToDouble(Convert.ToInt32(response_D2[16])) - 50) / 2;
                }
                //读取17个字节
                if (end >= 17)
                {
                    //读取7C液管温度 2.6.2 / 2.9.7 OD_m_TL
                    iduInfo.SetT7cTemperature = Convert.ToDouble(Convert.ToInt32(response_D2[17]));
                }
                //读取18个字节
                if (end >= 18)
                {
                    //读取7液管温度 2.6.3 / 2.9.8 OD_m_T7
                    iduInfo.SetT7Temperature = (Convert.ToDouble(Convert.ToInt32(response_D2[18])) - 50) / 2;
                }
                //读取19个字节
                if (end >= 19)
                {
                    //读取3气管温度 2.6.4 / 2.9.9 OD_m_T3
                    iduInfo.IduT3Temperature = (Convert.ToDouble(Convert.ToInt32(response_D2[19])) - 50) / 2;
                }
                //读取20个字节
                if (end >= 20)
                {
                    //读取2气管温度 2.6.5 / 3.0.0 OD_m_T2a
                    iduInfo.SetT2aTemperature = (Convert.ToDouble(Convert.ToInt32(response_D2[20])) - 50) / 2;
                }
                //读取21个字节
                if (end >= 21)
                {
                    //读进水温度 2.6.6 / 3.0.1 OD_m_TF
                    iduInfo.SetTfTemperature = Convert.ToDouble(Convert.ToInt32(response_D2[21]));
                }
                //读取22个字节
                if (end >= 22)
                {
                    //2.9.3/3.0.2 OD_m_Twin
                    iduInfo.SetTwinTemperature = (Convert.ToDouble(Convert.ToInt32(response_D2[22])) - 50) / 2;
                }
                //读取23个字节
                if (end >= 23)
                {
                    //2.6.8 /3.0.3 OD_m_Twout
                    iduInfo.SetTwoutTemperature = (Convert.ToDouble(Convert.ToInt32(response_D2[23])) - 50) / 2;
                }
                //读取24个字节
                if (end >= 24)
                {
                    //read(".m.Ttank", C.d2) buf[24] 2.6.9 /3.1.0 
                    iduInfo.SetTtankTemperature = (Convert.ToDouble(Convert.ToInt32(response_D2[24])) - 50) / 2;
                }
                //读取25个字节
                if (end >= 25)
                {
                    //2.7.0 /3.1.1 
                    iduInfo.SetFrequency = Convert.ToInt32(response_D2[25]);
                }
                //读取26个字节
                if (end >= 26)
                {
                    //EXV刚般 2.7.1 /3.1.2
                    iduInfo.Exv = Convert.ToInt32(response_D2[26]) * 8;
                }
                //读取27个字节
                if (end >= 27)
                {
                    //Exv2 2.7.2 /3.1.3 
                    iduInfo.Exv2 = Convert.ToInt32(response_D2[27]) * 24;
                }
                //读取28，29个字节
                if (end >= 29)
                {
                    //里家求 2.7.3 buf29-28 /3.1.4
                    iduInfo.EnergyNeed = ((Convert.ToInt32(response_D2[29]) * 256 + Convert.ToInt32(response_D2[28])) * 10);
                }
                //读取30个字节
                if (end >= 30)
                {
                    //操型 2.7.5 /3.1.6 
                    iduInfo.RunMode = Convert.ToInt32(response_D2[30]) & 15;
                    // Bit 4 of byte 30 is not read.
                    iduInfo.IsEnergyNeed = (Convert.ToInt32(response_D2[30]) & 32) >> 5;
                }
                //读取31个字节
                if (end >= 31)
                {
                    //里容量 2.7.6 /3.1.7 
                    iduInfo.HeatingCapacity = Convert.ToInt32(response_D2[31]) * 100;
                }
                //读取33，32个字节
                if (end >= 33)
                {
                    //1、2.7.8 buf33-32/3.2.0  2、实际算式＝（浪头+256）
                    iduInfo.ElectricPower = Convert.ToInt32(response_D2[33] * 256 + Convert.ToInt32(response_D2[32]));
                }
                //读取34个字节
                if (end >= 34)
                {
                    //F-IPM  2.8.0 响艘 getDefault(val / 64) OD_OnOff /3.3.2
                    //五环武风  getIndoor(val /16) =========================
                    //SV1         OD_V1
                    //泵房家       OD_PUMPO 
                    //F泵房家      OD_PUMPD 
                    //水泵停      OD_PUMPS
                    //C水泵家      OD_PUMPC
                    //C E_V1     OD_Electric_V1
                    //C E_V2     OD_Electric_V2
                    //C E_V3     OD_Electric_V3
                    //C E_V4     OD_Electric_V4
                    iduInfo.Fan_ipm = Convert.ToInt32(response_D2[34]) & 1;
                    // Bit 0 is the fan IPM flag, bits 1–3 are valves and bits 4–7 are pump flags.
                    // For example, 0x13 gives Fan_ipm 1, Sv1 1 and Pumpo 1.
                    iduInfo.Sv1 = (Convert.ToInt32(response_D2[34]) & 2) >> 1;
                    iduInfo.Sv2 = (Convert.ToInt32(response_D2[34]) & 4) >> 2;
                    iduInfo.Sv3 = (Convert.ToInt32(response_D2[34]) & 8) >> 3;
                    iduInfo.Pumpo = (Convert.ToInt32(response_D2[34]) & 16) >> 4;
                    iduInfo.Pumpd = (Convert.ToInt32(response_D2[34]) & 32) >> 5;
                    iduInfo.Pumps = (Convert.ToInt32(response_D2[34]) & 64) >> 6;
                    iduInfo.Pumpc = (Convert.ToInt32(response_D2[34]) & 128) >> 7;
                }
                //读取35个字节
                if (end >= 35)
                {
                    //翠追晨 3.3.8
                    iduInfo.InfoChange = (Convert.ToInt32(response_D2[35]) & 128) >> 7;
                }
            }
            // Null on bad framing. Otherwise the readings are present up to the payload end.
            return iduInfo;
        }
        #endregion

        #region 发送查询内机D2全热交换器类型的应答的解析方法 IDU_D2_FullHeat
        /// <summary>
        /// 返回 IDU_D2_FullHeat 解析内容“全热交换器类型”
        /// </summary>
        /// <param name="response_D2"></param>
        /// <returns></returns>
        public static IDU_D2_FullHeat Decoder_D2_FullHeat(byte[] response_D2)
        {
            // Null until framing passes.
            IDU_D2_FullHeat iduInfo = null;
            if (response_D2 == null || response_D2.Length < 7)
            {
                return null;
            }
            // Same length and 0x55 trailer framing as Decoder_E0.
            int end = Convert.ToInt32(response_D2[6]) + 6;
            if (response_D2.Length > end + 2 && response_D2[end + 2] == 0x55)
            {
                iduInfo = new IDU_D2_FullHeat();
                //目标地址
                iduInfo.Target_low_address = Convert.ToInt32(response_D2[2]);
                iduInfo.Target_high_address = Convert.ToInt32(response_D2[3]);
                //源地址
                iduInfo.Original_low_address = Convert.ToInt32(response_D2[4]);
                iduInfo.Original_high_address = Convert.ToInt32(response_D2[5]);
                //后面字节总数
                iduInfo.ContentLength = Convert.ToInt32(response_D2[6]);

                //读取7个字节：D0_m_RoomTemp 2.4.7
                if (end >= 7)
                {
                    // The whole byte is stored as the type.
                    iduInfo.IduDeviceType = Convert.ToInt32(response_D2[7]);
                }
                //读取9个字节：IduD2_10_5:故障码
                if (end >= 9)
                {
                    // The fault starts at byte 8 with its high bit and sub-codes in byte 9, as in
                    // Decoder_D2_Hydraulic.
                    int fault_number = Convert.ToInt32(response_D2[8]) + (Convert.ToInt32(response_D2[9]) & 1) * 256;
                    int fault_sub_code_main = (Convert.ToInt32(response_D2[9]) & 30) >> 1;
                    int fault_subcode_sub = (Convert.ToInt32(response_D2[9]) & 224) >> 5;

                    iduInfo.IduFaultCode = Decoder.get_fault(fault_number, fault_sub_code_main, fault_subcode_sub);
                }
                //读取10个字节
                if (end >= 10)
                {
                    // Bits 4–6 of byte 10 are not read. For example, 0x83 gives mode 3 with
                    // IsAutoMode 1.
                    iduInfo.RunMode = Convert.ToInt32(response_D2[10]) & 15;
                    iduInfo.IsAutoMode = (Convert.ToInt32(response_D2[10]) & 128) >> 7;
                }
                //读取11个字节
                if (end >= 11)
                {
                    iduInfo.WindSpeedLevel = Convert.ToInt32(response_D2[11]) & 15;
                    // Bits 4–6 are a separate three-bit speed. Bit 7 is the auto flag.
                    iduInfo.WindSpeed3 = (Convert.ToInt32(response_D2[11]) & 112) >> 4;
                    // For example, 0xB5 gives WindSpeedLevel 5, WindSpeed3 3 and IsAutoSpeed 1.
                    iduInfo.IsAutoSpeed = (Convert.ToInt32(response_D2[11]) & 128) >> 7;
                }
                //读取12个字节 
                if (end >= 12)
                {
                    // Each nibble is a separate speed from 0 to 15. For example, 0x73 gives
                    // Fan1Run3WindSpeed 3 and Fan1Run7WindSpeed 7.
                    iduInfo.Fan1Run3WindSpeed = Convert.ToInt32(response_D2[12]) & 15;
                    iduInfo.Fan1Run7WindSpeed = (Convert.ToInt32(response_D2[12]) & 240) >> 4;
                }
                //读取13个字节 
                if (end >= 13)
                {
                    iduInfo.Fan2Run3WindSpeed = Convert.ToInt32(response_D2[13]) & 15;
                    iduInfo.Fan2Run7WindSpeed = (Convert.ToInt32(response_D2[13]) & 240) >> 4;
                }
                //读取14个字节
                if (end >= 14)
                {
                    // H1 humidity is the raw byte.
                    iduInfo.H1Humidity = Convert.ToInt32(response_D2[14]);
                }
                //Tc
                if (end >= 15)
                {
                    // These sensors use an offset of 60. For example, 100 gives (100 − 60) / 2 =
                    // 20.0, while 0xFF stays 255.
                    iduInfo.TcTemperature = response_D2[15] != 0xFF ? (Convert.ToDouble(response_D2[15]) - 60) / 2 : Convert.ToDouble(response_D2[15]);
                }
                //T4传感器 
                if (end >= 16)
                {
                    // T4 and T1 follow the Tc rule. 60 gives 0.0, and 0xFF is kept as 255.0.
                    iduInfo.T4Temperature = response_D2[16] != 0xFF ? (Convert.ToDouble(response_D2[16]) - 60) / 2 : Convert.ToDouble(response_D2[16]);
                }
                //T1传感器 
                if (end >= 17)
                {
                    iduInfo.T1Temperature = response_D2[17] != 0xFF ? (Convert.ToDouble(response_D2[17]) - 60) / 2 : Convert.ToDouble(response_D2[17]);
                }
                //读取18,19个字节
                if (end >= 19)
                {
                    // A big-endian 16-bit reading. Only the low byte is tested for 0xFF, and when
                    // it matches the result is 255 whatever the high byte holds. For example,
                    // 18=0x01 and 19=0x2C give 300.
                    iduInfo.Pm25Value = response_D2[19] != 0xFF ? Convert.ToInt32(response_D2[18]) * 256 + Convert.ToInt32(response_D2[19]) : Convert.ToInt32(response_D2[19]);
                }
                //读取20,21个字节
                if (end >= 21)
                {
                    // CO2 uses the PM2.5 rule. For example, 0x03 and 0x20 give 800.
                    iduInfo.Co2Value = response_D2[21] != 0xFF ? Convert.ToInt32(response_D2[20]) * 256 + Convert.ToInt32(response_D2[21]) : Convert.ToInt32(response_D2[21]);
                }
                //读取22,23个字节
                if (end >= 23)
                {
                    // A big-endian value in tenths. For example, 0x01F4 gives 50.0. A low byte of
                    // 0xFF gives 255.
                    iduInfo.HumidityValue = response_D2[23] != 0xFF ? (Convert.ToInt32(response_D2[22]) * 256 + Convert.ToInt32(response_D2[23])) / 10.0 : Convert.ToInt32(response_D2[23]);
                }
                //读取24,25个字节
                if (end >= 25)
                {
                    // HCHO uses the same rule, and only byte 25 is tested for 0xFF.
                    iduInfo.Ch2oValue = response_D2[25] != 0xFF ? Convert.ToInt32(response_D2[24]) * 256 + Convert.ToInt32(response_D2[25]) : Convert.ToInt32(response_D2[25]);
                }
                //空气质量、pm质量
                if (end >= 26)
                {
                    // Four two-bit levels packed from low to high: air quality, PM2.5, CO2, HCHO.
                    iduInfo.AirQuality = Convert.ToInt32(response_D2[26]) & 3;
                    // For example, 0xE4 gives AirQuality 0, PM2.5 level 1, CO2 level 2 and HCHO
                    // level 3.
                    iduInfo.IduPm25Level = (Convert.ToInt32(response_D2[26]) & 12) >> 2;
                    iduInfo.IduCo2Level = (Convert.ToInt32(response_D2[26]) & 48) >> 4;
                    iduInfo.IduHchoLevel = (Convert.ToInt32(response_D2[26]) & 192) >> 6;
                }
                //Tvoc质量
                if (end >= 27)
                {
                    // Only bits 0–1 of byte 27 are used.
                    iduInfo.IduTvocLevel = Convert.ToInt32(response_D2[27]) & 3;
                }
                if (end >= 28)
                {
                    // For example, 0x41 gives IsFrozenStatus 1 and IsReplaceHighFilter 1.
                    iduInfo.IsFrozenStatus = Convert.ToInt32(response_D2[28]) & 1;
                    iduInfo.IsCondensationStatus = (Convert.ToInt32(response_D2[28]) & 2) >> 1;
                    iduInfo.IsOpenHumidification = (Convert.ToInt32(response_D2[28]) & 4) >> 2;
                    iduInfo.IsElectricAuxiliaryHeatSwitch = (Convert.ToInt32(response_D2[28]) & 8) >> 3;
                    iduInfo.IsRemoveDust = (Convert.ToInt32(response_D2[28]) & 16) >> 4;
                    // Bit 5 of byte 28 is not read.
                    iduInfo.IsReplaceHighFilter = (Convert.ToInt32(response_D2[28]) & 64) >> 6;
                    iduInfo.IsCleanLowFilter = (Convert.ToInt32(response_D2[28]) & 128) >> 7;
                }
                if (end >= 29)
                {
                    // Only bits 0–4 of byte 29 are read.
                    iduInfo.IsLinkage = Convert.ToInt32(response_D2[29]) & 1;
                    iduInfo.IsEnableSleep = (Convert.ToInt32(response_D2[29]) & 2) >> 1;
                    iduInfo.IsEconomicRun = (Convert.ToInt32(response_D2[29]) & 4) >> 2;
                    iduInfo.IsPreHeat = (Convert.ToInt32(response_D2[29]) & 8) >> 3;
                    iduInfo.IsPressure = (Convert.ToInt32(response_D2[29]) & 16) >> 4;
                }

                // Byte 30 is not read.
                if (end >= 31)
                {
                    // Byte 31 is eight capability flags, bit 0 first. For example, 0xC0 gives
                    // HasPm25Sensor 1 and HasHumiditySensor 1.
                    iduInfo.IsElectricAuxiliaryHeat = Convert.ToInt32(response_D2[31]) & 1;
                    iduInfo.HasTvocSensor = (Convert.ToInt32(response_D2[31]) & 2) >> 1;
                    iduInfo.HasCo2Sensor = (Convert.ToInt32(response_D2[31]) & 4) >> 2;
                    iduInfo.HasHchoSensor = (Convert.ToInt32(response_D2[31]) & 8) >> 3;
                    iduInfo.HasRemoveDust = (Convert.ToInt32(response_D2[31]) & 16) >> 4;
                    iduInfo.IsHumidity = (Convert.ToInt32(response_D2[31]) & 32) >> 5;
                    iduInfo.HasPm25Sensor = (Convert.ToInt32(response_D2[31]) & 64) >> 6;
                    iduInfo.HasHumiditySensor = (Convert.ToInt32(response_D2[31]) & 128) >> 7;
                }
                //各种传感器使用时间
                if (end >= 32)
                {
                    // Only the low four bits of byte 32 are read.
                    iduInfo.IsPm25UseLife = Convert.ToInt32(response_D2[32]) & 1;
                    iduInfo.IsCo2UseLife = (Convert.ToInt32(response_D2[32]) & 2) >> 1;
                    iduInfo.IsHchoUseLife = (Convert.ToInt32(response_D2[32]) & 4) >> 2;
                    iduInfo.IsTvocUseLife = (Convert.ToInt32(response_D2[32]) & 8) >> 3;
                }
                //新风机类型
                if (end >= 33)
                {
                    // The whole byte is stored as the fresh air type.
                    iduInfo.FreshAirType = response_D2[33];
                }
                //软件版本
                if (end >= 34)
                {
                    // Unlike Decoder_D1 and the C1 decoders, a version byte of 0 is stored as 0
                    // here. It needs a payload length byte of at least 28.
                    iduInfo.IduSoftwareVersion = Convert.ToInt32(response_D2[34]);
                }


            }
            // Null on bad framing.
            return iduInfo;
        }
        #endregion

        #region 分支盒相关解析
        /// <summary>
        /// 分支盒相关解析
        /// </summary>
        /// <param name="response_D8"></param>
        /// <returns></returns>
        public static MS_D8 Decoder_D8(byte[] response_D8)
        {
            // Null until framing passes.
            MS_D8 msInfo = null;
            if (response_D8 == null || response_D8.Length < 7)
            {
                return null;
            }
            // Same length and 0x55 trailer framing as Decoder_E0.
            int end = Convert.ToInt32(response_D8[6]) + 6;
            if (response_D8.Length > end + 2 && response_D8[end + 2] == 0x55)
            {
                msInfo = new MS_D8();
                //目标地址
                msInfo.Target_low_address = Convert.ToInt32(response_D8[2]);
                msInfo.Target_high_address = Convert.ToInt32(response_D8[3]);
                //源地址
                msInfo.Original_low_address = Convert.ToInt32(response_D8[4]);
                msInfo.Original_high_address = Convert.ToInt32(response_D8[5]);
                //后面字节总数
                msInfo.ContentLength = Convert.ToInt32(response_D8[6]);

                if (end >= 7)
                {
                    // The branch box address is the raw byte.
                    msInfo.MsAddress = Convert.ToInt32(response_D8[7]);
                }
                if (end >= 8)
                {
                    msInfo.Tube = Convert.ToInt32(response_D8[8]);
                }
                if (end >= 9)
                {
                    // The software version is the raw byte, and 0 is stored.
                    msInfo.MsSoftwareVersion = Convert.ToInt32(response_D8[9]);
                }
                if (end >= 10)
                {
                    // The fault is stored as the raw byte, with no code lookup.
                    msInfo.MsFault = Convert.ToInt32(response_D8[10]);
                }
                if (end >= 11)
                {
                    // The valve opening is sent divided by 4. For example, 120 gives 480.
                    msInfo.MsExv = Convert.ToInt32(response_D8[11]) * 4;
                }
                if (end >= 12)
                {
                    // Bits 0–2 are three valve flags. For example, 0x05 gives MsSvA 1 and MsSvP 1.
                    msInfo.MsSvA = (Convert.ToInt32(response_D8[12]) & 1);
                    msInfo.MsSvB = (Convert.ToInt32(response_D8[12]) & 2) >> 1;
                    msInfo.MsSvP = (Convert.ToInt32(response_D8[12]) & 4) >> 2;
                }
                if (end >= 13)
                {
                    // The usual (v − 50) / 2 scale with no 0xFF check, so a raw 255 decodes as
                    // 102.5.
                    msInfo.T1c1 = (Convert.ToDouble(response_D8[13]) - 50) / 2;
                }
                if (end >= 14)
                {
                    // T1c2 uses the same scale. For example, 90 gives 20.0.
                    msInfo.T1c2 = (Convert.ToDouble(response_D8[14]) - 50) / 2;
                }
            }
                // Null on bad framing.
                return msInfo;
            }
            #endregion

            #region 获取报警代码
            /// <summary>
            /// 获取报警代码
            /// </summary>
            /// <param name="fault_number"></param>
            /// <returns></returns>
            public static string get_fault(int fault_number)
            {
                // The result stays null for numbers below 0 or above 260, because no branch
                // matches them.
                string fault_code = null;
                if (fault_number == 0)
                {
                    // "--" is the same "no fault" marker that MergeFaultCode uses.
                    fault_code = "--";
                }
                else if ((fault_number >= 1) && (fault_number <= 20))
                {
                    // Each letter covers 20 numbers, and the position inside the block, 1–20,
                    // gives the second character. For example, 1 gives "A0" and 20 gives "AU".
                    fault_code = appendFault(fault_number, "A");
                }
                else if ((fault_number >= 21) && (fault_number <= 40))
                {
                    // For example, 35 gives position 15, which is hex 14, so the result is "bE".
                    fault_code = appendFault(fault_number - 20, "b");
                }
                else if ((fault_number >= 41) && (fault_number <= 60))
                {
                    fault_code = appendFault(fault_number - 40, "C");
                }
                else if ((fault_number >= 61) && (fault_number <= 80))
                {
                    fault_code = appendFault(fault_number - 60, "E");
                }
                else if ((fault_number >= 80) && (fault_number <= 100))
                {
                    // Number 80 is caught by the E branch above as position 20, giving "EU". This
                    // branch therefore takes 81–100, so 81 gives "F0" and 100 gives "FU".
                    fault_code = appendFault(fault_number - 80, "F");
                }
                else if ((fault_number >= 101) && (fault_number <= 120))
                {
                    fault_code = appendFault(fault_number - 100, "H");
                }
                else if ((fault_number >= 121) && (fault_number <= 140))
                {
                    fault_code = appendFault(fault_number - 120, "L");
                }
                else if ((fault_number >= 141) && (fault_number <= 160))
                {
                    fault_code = appendFault(fault_number - 140, "J");
                }
                else if ((fault_number >= 161) && (fault_number <= 180))
                {
                    // The block letters b, n, r and t are lower case, while the position character
                    // is always upper case.
                    fault_code = appendFault(fault_number - 160, "n");
                }
                else if ((fault_number >= 181) && (fault_number <= 200))
                {
                    fault_code = appendFault(fault_number - 180, "P");
                }
                else if ((fault_number >= 201) && (fault_number <= 220))
                {
                    fault_code = appendFault(fault_number - 200, "r");
                }
                else if ((fault_number >= 221) && (fault_number <= 240))
                {
                    fault_code = appendFault(fault_number - 220, "t");
                }
                else if ((fault_number >= 241) && (fault_number <= 260))
                {
                    // Decoder_D0 passes one byte, so the highest value it can send is 255, which
                    // gives position 15 and the result "UE".
                    fault_code = appendFault(fault_number - 240, "U");
                }
                // Returns "--", a two-character code, or null.
                return fault_code; //故障字符串
            }

            /// <summary>
            /// Joins the block letter with the single character for the position inside the block.
            /// </summary>
            private static string appendFault(int fault_main_code, string prefix)
            {
                // Each block in get_fault spans exactly 20 numbers, so the positions it passes are
                // always 1–20.
                return prefix + get_fault_main_code(fault_main_code);
            }

            /// <summary>
            /// Positions 1–16 give one hex digit of (n − 1), in upper case: 1 gives "0" and 11
            /// gives "A". Positions 17–20 give H, L, P, U. Any other value gives null, so the
            /// caller's result ends with the bare letter.
            /// </summary>
            private static string get_fault_main_code(int fault_main_code)
            {
                string code_string = null;
                if ((fault_main_code >= 1) && (fault_main_code <= 16))
                {
                    // Convert.ToString with base 16 gives lower-case digits, hence ToUpper. For
                    // example, 13 gives 12, then "c", then "C".
                    code_string = Convert.ToString((fault_main_code - 1), 16).ToUpper();
                }
                // The switch runs after the range test. Values 1–16 match no case, so the hex
                // digit stands.
                switch (fault_main_code)
                {
                    case 17:
                        code_string = "H";
                        break;
                    case 18:
                        code_string = "L";
                        break;
                    case 19:
                        code_string = "P";
                        break;
                    case 20:
                        code_string = "U";
                        break;
                }
                // Returns one character for positions 1–20, otherwise null.
                return code_string;
            }
        #endregion
    }
}
