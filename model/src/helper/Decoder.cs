/*
 * Turns raw reply frames into model objects: function code 0x70 with pages 0x00, 0x02 and 0xC8,
 * and function code 0x71 with page 0x00. Each decoder takes the same path. It rejects a null or
 * too-short array, derives the expected frame length from the page-length byte, checks the tail
 * byte against CommandConstants.TailCode, and matches the function code and page. It then copies
 * the header addresses and decodes payload bytes one by one. A length guard on each field means a
 * short page just leaves later fields unassigned. The methods share no state, so they can be
 * called in any order and each returns null when its frame does not fit.
 */
using System;
using System.Text;
using model;
using util;

namespace helper
{
    public partial class Decoder
    {
        /// <summary>
        /// 70_0
        /// </summary>
        /// <param name="response_70_0"></param>
        /// <returns></returns>
        public static ODU_70_0 Decoder_70_0(byte[] response_70_0)
        {
            // odu stays null unless both the function code and the page match, so a well-formed
            // frame for another command still returns null.
            ODU_70_0 odu = null;
            // Seven bytes is the fewest that let byte 6, the page length, be read. Byte 0 is never
            // examined by this decoder.
            if (response_70_0 == null || response_70_0.Length < 7)
                return null;
            // The whole frame is the page length plus 10 bytes. For example, a page length of 48
            // gives a 58-byte frame whose tail sits at index 57. Because byte 6 is at most 255,
            // len is at most 265.
            int len = response_70_0[6] + 10;
            // The && short-circuits, so index len-1 is read only once the array is known to be
            // that long. Passing this check also puts every guarded read below in range. Longer
            // arrays are accepted and any bytes after the tail are ignored.
            if (response_70_0.Length >= len && response_70_0[len - 1] == constant.CommandConstants.TailCode)
            {
                // Byte 1 is the function code and byte 7 the page. Index 7 is always present here
                // because len is at least 10.
                int Fun_Code = response_70_0[1];
                int Parameter_Page = response_70_0[7];
                if (Fun_Code == 0x70 && Parameter_Page == 0x00)
                {
                    ODU_70_0 odu_70_0 = new ODU_70_0();
                    odu = odu_70_0;
                    // len1 is the last index that belongs to the page: the page byte at 7 plus
                    // page-length minus one payload bytes. With page length 48, len1 is 54, so
                    // indexes 55 and 56 before the tail are not read here.
                    int len1 = response_70_0[6] + 6;

                    odu_70_0.Target_device_address = response_70_0[2];//目标设备地址
                    // The low nibble holds the system address and the high nibble the device type.
                    // For example, 0x3A gives system 10 and type 3.
                    odu_70_0.Target_system_address = response_70_0[3] & 0x0F;//系统地址
                    odu_70_0.Target_device_type = response_70_0[3] >> 4;//设备类型

                    odu_70_0.Original_device_address = response_70_0[4];//原设备地址
                    odu_70_0.Original_system_address = response_70_0[5] & 0x0F;//原系统地址
                    odu_70_0.Original_device_type = response_70_0[5] >> 4;//原设备类型

                    odu_70_0.Page_length = response_70_0[6];//页长
                    odu_70_0.Parameter_page = response_70_0[7];//参数页

                    // len1 >= 8 means the page length is at least 2. A page length of 1 leaves
                    // every payload field below unassigned. Each later guard uses the highest
                    // index its field reads, so a two-byte field needs both of its bytes inside
                    // the page.
                    if (len1 >= 8)
                    {
                        // Bits 0-4 form the run mode and bits 5-7 the special mode. For example,
                        // 0xA3 gives mode 3 and special mode 5.
                        odu_70_0.Real_run_mode = response_70_0[8] & 0B0001_1111;//实际运行模式
                        odu_70_0.Special_mode = response_70_0[8] >> 5;//特殊机模块
                    }
                    if (len1 >= 9)
                    {
                        // Bits 0-3 are online flags for units 0 to 3, and bits 4-7 are error flags
                        // in the same unit order. For example, 0x21 marks unit 0 online and unit 1
                        // in error.
                        odu_70_0.Is_odu_online_0 = (response_70_0[9] & 0B00000001) == 0x01;
                        odu_70_0.Is_odu_online_1 = (response_70_0[9] & 0B00000010) >> 1 == 0x01;
                        odu_70_0.Is_odu_online_2 = (response_70_0[9] & 0B00000100) >> 2 == 0x01;
                        odu_70_0.Is_odu_online_3 = (response_70_0[9] & 0B00001000) >> 3 == 0x01;
                        odu_70_0.Is_odu_error_0 = (response_70_0[9] & 0B00010000) >> 4 == 0x01;
                        odu_70_0.Is_odu_error_1 = (response_70_0[9] & 0B00100000) >> 5 == 0x01;
                        odu_70_0.Is_odu_error_2 = (response_70_0[9] & 0B01000000) >> 6 == 0x01;
                        odu_70_0.Is_odu_error_3 = (response_70_0[9] & 0B10000000) >> 7 == 0x01;
                    }
                    if (len1 >= 10)
                    {
                        odu_70_0.Heat_change_state = response_70_0[10];
                    }
                    if (len1 >= 11)
                    {
                        odu_70_0.Open_count = response_70_0[11];
                    }
                    if (len1 >= 12)
                    {
                        // Bits 7, 6 and 5 are single flags, and bits 0-4 hold the priority mode
                        // value.
                        odu_70_0.Mode_prior_sign = (response_70_0[12] & 0B1000_0000) >> 7 == 0x01;
                        odu_70_0.Cold_forbid = (response_70_0[12] & 0B0100_0000) >> 6 == 0x01;
                        odu_70_0.Heat_forbid = (response_70_0[12] & 0B0010_0000) >> 5 == 0x01;
                        odu_70_0.Mode_prior = response_70_0[12] & 0B0001_1111;
                    }
                    if (len1 >= 13)
                    {
                        odu_70_0.Is_backup_no_satisfy = (response_70_0[13] & 0B1000_0000) >> 7 == 0x01;
                        odu_70_0.Clear_current_error = (response_70_0[13] & 0B0100_0000) >> 6 == 0x01;
                        odu_70_0.Is_idu_show_odu_error = (response_70_0[13] & 0B0010_0000) >> 5 == 0x01;
                        // Byte 13 mixes widths: bit 4 alone, then two-bit fields in bits 2-3 and
                        // bits 0-1. For example, 0x1E gives Power_bus 1, Power_sign 3 and
                        // Force_open_sign 2.
                        odu_70_0.Power_bus = (response_70_0[13] & 0B0001_0000) >> 4;
                        odu_70_0.Power_sign = (response_70_0[13] & 0B0000_1100) >> 2;
                        odu_70_0.Force_open_sign = response_70_0[13] & 0B0000_0011;
                    }
                    if (len1 >= 14)
                    {
                        // Byte 14 splits into two-bit fields in bits 6-7 and 4-5, a single flag in
                        // bit 3 and a three-bit value in bits 0-2.
                        odu_70_0.Over_high_voltage = (response_70_0[14] & 0b1100_0000) >> 6;
                        odu_70_0.Over_low_voltage = (response_70_0[14] & 0b0011_0000) >> 4;
                        odu_70_0.Frequent_open = (response_70_0[14] & 0b0000_1000) >> 3;
                        odu_70_0.Compressor_open_sign = response_70_0[14] & 0B0000_0111;
                    }
                    if (len1 >= 15)
                    {
                        // Byte 15 holds single bits 7, 6, 3 and 2, plus two-bit fields in bits 4-5
                        // and bits 0-1.
                        odu_70_0.Forbid_open = (response_70_0[15] & 0B1000_0000) >> 7;
                        odu_70_0.Other_heat_source = (response_70_0[15] & 0B0100_0000) >> 6;
                        odu_70_0.Over_exhaust_temperature = (response_70_0[15] & 0B0011_0000) >> 4;
                        odu_70_0.Over_odu_set = (response_70_0[15] & 0B0000_1000) >> 3;
                        odu_70_0.Idu_heat_switch = (response_70_0[15] & 0B0000_0100) >> 2;
                        odu_70_0.Over_heat_normal = response_70_0[15] & 0B0000_0011;
                    }
                    if (len1 >= 16)
                    {
                        // Byte 16 holds a flag in bit 7, a two-bit value in bits 5-6 and a
                        // five-bit mode in bits 0-4.
                        odu_70_0.Vip_auto_mode = (response_70_0[16] & 0B1000_0000) >> 7;
                        odu_70_0.Vip_nocheck_mode = (response_70_0[16] & 0B0110_0000) >> 5;
                        odu_70_0.Vip_mode = response_70_0[16] & 0B0001_1111;
                    }
                    if (len1 >= 17)
                    {
                        odu_70_0.Special_mode1 = response_70_0[17];//特殊模式
                    }
                    if (len1 >= 18)
                    {
                        // Only the low nibble is kept, and the upper four bits of byte 18 are
                        // dropped.
                        odu_70_0.Special_mode_stage = response_70_0[18] & 0B0000_1111; //特殊模式阶段
                    }
                    if (len1 >= 19)
                    {
                        // The high nibble is the stage and the low nibble the type. For example,
                        // 0x21 gives stage 2 and type 1.
                        odu_70_0.Start_up_stage = response_70_0[19] >> 4;//启动阶段
                        odu_70_0.Start_up_type = response_70_0[19] & 0b0000_1111;//启动类型
                    }
                    if (len1 >= 21)
                    {
                        // Bytes 20-21 form a little-endian unsigned value with no marker check and
                        // no sign. For example, 0xF4, 0x01 gives 500, stored as 50.0.
                        odu_70_0.Ft = (response_70_0[20] + response_70_0[21] * 256) / 10.0;
                    }
                    if (len1 >= 23)
                    {
                        // This is the pattern for the signed fields that follow. A raw
                        // little-endian value of 0x7FFF is stored unchanged as 32767. Any other
                        // value is reinterpreted as a signed 16-bit number and divided by 10.0.
                        // For example, 0x9C, 0xFF is 65436, which becomes -100 and then -10.0,
                        // while 0xFA, 0x00 gives 25.0.
                        odu_70_0.TeMin = (response_70_0[22] + response_70_0[23] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[22] + response_70_0[23] * 256)) / 10.0;
                    }
                    if (len1 >= 25)
                    {
                        // Same signed-tenths rule applied to bytes 24-25, with 0x7FFF kept as its
                        // own value.
                        odu_70_0.TcMax = (response_70_0[24] + response_70_0[25] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[24] + response_70_0[25] * 256)) / 10.0;
                    }
                    if (len1 >= 27)
                    {
                        // Same signed-tenths rule applied to bytes 26-27.
                        odu_70_0.Max_exhaust_temperature = (response_70_0[26] + response_70_0[27] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[26] + response_70_0[27] * 256)) / 10.0;
                    }
                    if (len1 >= 29)
                    {
                        // Same signed-tenths rule applied to bytes 28-29, so values below zero
                        // come out negative through the short cast.
                        odu_70_0.Outside_temperature = (response_70_0[28] + response_70_0[29] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[28] + response_70_0[29] * 256)) / 10.0;
                    }
                    if (len1 >= 31)
                    {
                        // Bytes 30-35 carry three more signed-tenths values using the same 0x7FFF
                        // rule.
                        odu_70_0.Min_over_heat = (response_70_0[30] + response_70_0[31] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[30] + response_70_0[31] * 256)) / 10.0;
                    }
                    if (len1 >= 33)
                    {
                        odu_70_0.Des_over_heat = (response_70_0[32] + response_70_0[33] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[32] + response_70_0[33] * 256)) / 10.0;
                    }
                    if (len1 >= 35)
                    {
                        odu_70_0.Des_over_cold = (response_70_0[34] + response_70_0[35] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[34] + response_70_0[35] * 256)) / 10.0;
                    }
                    if (len1 >= 37)
                    {
                        // Bytes 36-43 hold four further signed-tenths values, decoded the same
                        // way.
                        odu_70_0.Tcs = (response_70_0[36] + response_70_0[37] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[36] + response_70_0[37] * 256)) / 10.0;
                    }
                    if (len1 >= 39)
                    {
                        odu_70_0.Tes = (response_70_0[38] + response_70_0[39] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[38] + response_70_0[39] * 256)) / 10.0;
                    }
                    if (len1 >= 41)
                    {
                        odu_70_0.T2B = (response_70_0[40] + response_70_0[41] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[40] + response_70_0[41] * 256)) / 10.0;
                    }
                    if (len1 >= 43)
                    {
                        odu_70_0.TPMin = (response_70_0[42] + response_70_0[43] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[42] + response_70_0[43] * 256)) / 10.0;
                    }
                    // From here on the page returns to single-byte and bit-packed fields, each
                    // read raw at its own index.
                    if (len1 >= 44)
                        odu_70_0.Backup_run_time = response_70_0[44];//备机运行时间
                    if (len1 >= 45)
                    {
                        // The high nibble is the backup run type and the low nibble its sub-state.
                        odu_70_0.Backup_run_type = response_70_0[45] >> 4;//备机运行类型
                        odu_70_0.Backup_run_state = response_70_0[45] & 0B0000_1111;//备机运行子状态
                    }
                    if (len1 >= 46)
                    {
                        // Byte 46 packs a four-bit value in bits 0-3, flags in bits 4 and 5, and a
                        // two-bit value in bits 6-7.
                        odu_70_0.Is_special_idu_run = response_70_0[46] & 0B0000_1111;//特殊室内机是否运行
                        odu_70_0.Data_recorder = (response_70_0[46] & 0B0001_0000) >> 4;//数据记录仪
                        odu_70_0.Is_refrigerant_leaks = (response_70_0[46] & 0B0010_0000) >> 5;//制冷剂泄漏
                        odu_70_0.Cut_off_action = (response_70_0[46] & 0B11000000) >> 6;//制冷剂泄漏截止阀动作
                    }
                    if (len1 >= 47)
                        odu_70_0.Special_action_address = response_70_0[47];//特殊动作室内机地址
                    if (len1 >= 48)
                    {
                        odu_70_0.Special_action = response_70_0[48];//特殊动作
                    }
                    if (len1 >= 49)
                    {
                        // Byte 49 holds flags in bits 7, 6, 5 and 2, plus two-bit values in bits
                        // 3-4 and bits 0-1.
                        odu_70_0.Waterway_anti_freeze = (response_70_0[49] & 0B1000_0000) >> 7;//水路防冻
                        odu_70_0.Waterway_opening = (response_70_0[49] & 0B0100_0000) >> 6;//水路开启
                        odu_70_0.Waterway_calefaction = (response_70_0[49] & 0B0010_0000) >> 5;//水路散热
                        odu_70_0.Anti_freeze_cream = (response_70_0[49] & 0B0001_1000) >> 3;//防冻液
                        odu_70_0.Refrigerant_sensor_failure = (response_70_0[49] & 0B0000_0100) >> 2;//制冷剂传感器故障
                        odu_70_0.T2avg_control = response_70_0[49] & 0B0000_0011;//T2avg控制
                    }
                    if (len1 >= 50)
                    {
                        // Byte 50 goes through util.Extensions.ToInt rather than being assigned
                        // directly.
                        odu_70_0.DR_run_state = util.Extensions.ToInt(response_70_0[50]);//DR运行状态
                    }
                    if (len1 >= 51)
                    {
                        // Byte 51 is eight one-bit flags read from bit 0 upward.
                        odu_70_0.Sys_cold_power = response_70_0[51] & 0b0000_0001;//系统制冷Power信号
                        odu_70_0.Sys_heat_power = (response_70_0[51] & 0b000_0010) >> 1;//系统制热Power信号
                        odu_70_0.Sys_heat_power_ordinary = (response_70_0[51] & 0b0000_0100) >> 2;//系统制热优先 //除普通制热时为“1”
                        odu_70_0.Hydrops1 = (response_70_0[51] & 0b0000_1000) >> 3;//积液1
                        odu_70_0.Hydrops2 = (response_70_0[51] & 0b0001_0000) >> 4;//积液2
                        odu_70_0.Hydrops3 = (response_70_0[51] & 0b0010_0000) >> 5;//积液3
                        odu_70_0.Enthalpy_injection_signal = (response_70_0[51] & 0b0100_0000) >> 6;//补气信号
                        odu_70_0.Is_devcie_number_match = (response_70_0[51] & 0b1000_0000) >> 7;//设备数量是否对码完成，当对码完成时为0
                    }
                    if (len1 >= 53)
                    {
                        // Same signed-tenths rule on bytes 52-53. Only 0x7FFF is treated as the
                        // marker; every other pair is decoded as a signed number.
                        odu_70_0.DSHMax = (response_70_0[52] + response_70_0[53] * 256) ==//最大吸气过热度，无效数据 FF FF
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[52] + response_70_0[53] * 256)) / 10.0;
                    }
                    if (len1 >= 55)
                    {
                        // Last field of this page, at bytes 54-55. It needs a page length of at
                        // least 49, and bytes of a longer page past index 55 are ignored.
                        odu_70_0.DSHSMax = (response_70_0[54] + response_70_0[55] * 256) ==//最大吸气饱和过热度（DSHSMax：max Dew Suction Heat Satual），无效数据 FF FF
                            0x7FFF ? 0x7FFF : ((short)(response_70_0[54] + response_70_0[55] * 256)) / 10.0;
                    }
                }
            }

            // null here means the tail, length, function code or page did not match.
            return odu;
        }

        /// <summary>
        /// 70_2
        /// </summary>
        /// <param name="response_70_2"></param>
        /// <returns></returns>
        public static ODU_70_2 Decoder_70_2(byte[] response_70_2)
        {
            // Uses the same framing checks as Decoder_70_0 but accepts only page 0x02.
            ODU_70_2 odu = null;
            if (response_70_2 == null || response_70_2.Length < 7)
                return null;
            // Frame length is again the page length plus 10, with the tail expected at len-1.
            int len = response_70_2[6] + 10;
            if (response_70_2.Length >= len && response_70_2[len - 1] == constant.CommandConstants.TailCode)
            {
                int Fun_Code = response_70_2[1];
                int Parameter_Page = response_70_2[7];
                // Page 0x02 is 2, matching this decoder's name.
                if (Fun_Code == 0x70 && Parameter_Page == 0x02)
                {
                    ODU_70_2 odu_70_2 = new ODU_70_2();
                    odu = odu_70_2;
                    // len1 is the last page index, which limits which fields below get assigned.
                    int len1 = response_70_2[6] + 6;

                    odu_70_2.Target_device_address = response_70_2[2];//目标设备地址
                    odu_70_2.Target_system_address = response_70_2[3] & 0x0F;//系统地址
                    odu_70_2.Target_device_type = response_70_2[3] >> 4;//设备类型

                    odu_70_2.Original_device_address = response_70_2[4];//原设备地址
                    odu_70_2.Original_system_address = response_70_2[5] & 0x0F;//原系统地址
                    odu_70_2.Original_device_type = response_70_2[5] >> 4;//原设备类型

                    odu_70_2.Page_length = response_70_2[6];//页长
                    odu_70_2.Parameter_page = response_70_2[7];//参数页

                    // The first field spans bytes 8-9, so it needs len1 >= 9, that is, a page
                    // length of at least 3.
                    if (len1 >= 9)
                    {
                        // This field is little-endian unsigned with 0xFFFF kept as 65535. The
                        // UInt16 divided by int 100 is integer division, so 1250 yields 12 before
                        // widening to double.
                        odu_70_2.Major_MS_PS1 = (response_70_2[8] + response_70_2[9] * 256) ==
                            0xFFFF ? (double)0xFFFF : (UInt16)(response_70_2[8] + response_70_2[9] * 256) / 100;
                    }
                    if (len1 >= 11)
                    {
                        // Same unsigned rule applied to bytes 10-11, with 0xFFFF kept and other
                        // values divided by 100 as whole numbers.
                        odu_70_2.Major_MS_PS3 = (response_70_2[10] + response_70_2[11] * 256) ==
                             0xFFFF ? 0xFFFF : (UInt16)(response_70_2[10] + response_70_2[11] * 256) / 100;
                    }
                    if (len1 >= 13)
                    {
                        // This field is signed, with 0x7FFF kept. It is multiplied by 0.1 as a
                        // double, so tenths survive. For example, 0x38, 0xFF is -200, which
                        // becomes about -20.
                        odu_70_2.Major_MS_PS2 = (response_70_2[12] + response_70_2[13] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_2[12] + response_70_2[13] * 256)) * 0.1;
                    }
                    if (len1 >= 14)
                    {
                        // Only bit 0 of byte 14 is used, and byte 15 is not read at all.
                        odu_70_2.Major_MS_Exv1MinSign = response_70_2[14] & 0b0000_0001;
                    }
                    if (len1 >= 17)
                    {
                        // Bytes 16-17 are unsigned with 0xFFFF kept. The division by 10 is
                        // integer, so 0x13, 0x01, which is 275, gives 27.
                        odu_70_2.T1_avg_heating = (response_70_2[16] + response_70_2[17] * 256) ==
                            0xFFFF ? 0xFFFF : (UInt16)(response_70_2[16] + response_70_2[17] * 256) / 10;
                    }
                    if (len1 >= 19)
                    {
                        // Same unsigned whole-number rule applied to bytes 18-19.
                        odu_70_2.T2a_avg_heating = (response_70_2[18] + response_70_2[19] * 256) ==
                            0xFFFF ? 0xFFFF : (UInt16)(response_70_2[18] + response_70_2[19] * 256) / 10;
                    }
                }
            }
            // null unless the frame is a well-formed 0x70 reply carrying page 0x02.
            return odu;
        }

        /// <summary>
        /// 70_200
        /// </summary>
        /// <param name="response_70_200"></param>
        /// <returns></returns>
        public static ODU_70_200 Decoder_70_200(byte[] response_70_200)
        {
            // Uses the same framing as the other decoders and accepts only page 0xC8, which is
            // 200.
            ODU_70_200 odu = null;
            if (response_70_200 == null || response_70_200.Length < 7)
                return null;
            int len = response_70_200[6] + 10;
            if (response_70_200.Length >= len && response_70_200[len - 1] == constant.CommandConstants.TailCode)
            {
                int Fun_Code = response_70_200[1];
                int Parameter_Page = response_70_200[7];
                if (Fun_Code == 0x70 && Parameter_Page == 0xC8)
                {
                    ODU_70_200 odu_70_200 = new ODU_70_200();
                    odu = odu_70_200;
                    // len1 is the last page index. Fields here run up to index 37.
                    int len1 = response_70_200[6] + 6;

                    odu_70_200.Target_device_address = response_70_200[2];//目标设备地址
                    odu_70_200.Target_system_address = response_70_200[3] & 0x0F;//系统地址
                    odu_70_200.Target_device_type = response_70_200[3] >> 4;//设备类型

                    odu_70_200.Original_device_address = response_70_200[4];//原设备地址
                    odu_70_200.Original_system_address = response_70_200[5] & 0x0F;//原系统地址
                    odu_70_200.Original_device_type = response_70_200[5] >> 4;//原设备类型

                    odu_70_200.Page_length = response_70_200[6];//页长
                    odu_70_200.Parameter_page = response_70_200[7];//参数页

                    if (len1 >= 8)
                    {
                        // Byte 8 is stored as-is.
                        odu_70_200.Test_result = response_70_200[8];//检测结果
                    }
                    if (len1 >= 9)
                    {
                        //没有协议字段
                    }
                    if (len1 >= 10)
                    {
                        // The raw byte is stored first. Values 60 to 140 are then replaced by (raw
                        // - 100) * 5, so 60 gives -200, 100 gives 0 and 140 gives 200. Values such
                        // as 59 or 141 stay raw.
                        odu_70_200.Refrigerant_status = response_70_200[10];//制冷剂状态
                        if (response_70_200[10] >= 60 && response_70_200[10] <= 140)
                        {
                            odu_70_200.Refrigerant_status = (response_70_200[10] - 100) * 5;
                        }
                    }
                    if (len1 >= 11)
                    {
                        // The low nibble holds attenuation and the high nibble dirty blocking,
                        // each ranging from 0 to 15.
                        odu_70_200.Attenuation_level = response_70_200[11] & 0b0000_1111;//衰减程度0-15
                        odu_70_200.Dirty_blocking_level = response_70_200[11] >> 4;//脏堵程度
                    }
                    if (len1 >= 12)
                    {
                        int pres = response_70_200[12];//系统压力
                        // Readings up to 20 are scaled by 10, so 15 becomes 150. Readings of 21 or
                        // more are stored unscaled, so 21 stays 21.
                        if (pres >= 0 && pres <= 20)
                        {
                            pres *= 10;
                        }
                        odu_70_200.Pressure_result = pres;
                    }
                    if (len1 >= 13)
                    {
                        odu_70_200.Debug_addressing_set_idu_num = response_70_200[13];//调试寻址设定的室内机台数
                    }
                    if (len1 >= 14)
                    {
                        odu_70_200.Debug_addressing_end_idu_num = response_70_200[14];//调试寻址完毕最终的室内机台数
                    }
                    if (len1 >= 16)
                    {
                        // This two-byte field starts at odd index 15. The raw value 0x7FFF is
                        // kept, and any other value is cast to short and divided by int 10 as
                        // integer division, truncating toward zero, so -105 gives -10.
                        odu_70_200.Boot_T2A_avg = (response_70_200[15] + response_70_200[16] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_200[15] + response_70_200[16] * 256)) / 10;
                    }
                    if (len1 >= 18)
                    {
                        // Same signed whole-tenths rule applied to bytes 17-18 and, for the next
                        // fields, bytes 19-26.
                        odu_70_200.Ke1 = (response_70_200[17] + response_70_200[18] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_200[17] + response_70_200[18] * 256)) / 10;
                    }
                    if (len1 >= 20)
                    {
                        odu_70_200.Kc1 = (response_70_200[19] + response_70_200[20] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_200[19] + response_70_200[20] * 256)) / 10;
                    }
                    if (len1 >= 22)
                    {
                        odu_70_200.T3_min = (response_70_200[21] + response_70_200[22] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_200[21] + response_70_200[22] * 256)) / 10;
                    }
                    if (len1 >= 24)
                    {
                        odu_70_200.Ke0 = (response_70_200[23] + response_70_200[24] * 256) ==
                     0x7FFF ? 0x7FFF : ((short)(response_70_200[23] + response_70_200[24] * 256)) / 10;
                    }
                    if (len1 >= 26)
                    {
                        odu_70_200.Kc0 = (response_70_200[25] + response_70_200[26] * 256) ==
                     0x7FFF ? 0x7FFF : ((short)(response_70_200[25] + response_70_200[26] * 256)) / 10;
                    }
                    if (len1 >= 27)
                    {
                        // Single-byte field with 0x7F kept as 127. Any other byte is divided by 10
                        // as an unsigned integer, so 125 gives 12 and 200 gives 20.
                        odu_70_200.Ke2 = response_70_200[27] == 0x7F ? 0x7F : response_70_200[27] / 10;
                    }
                    if (len1 >= 28)
                    {
                        odu_70_200.Kc2 = response_70_200[28] == 0x7F ? 0x7F : response_70_200[28] / 10;
                    }
                    if (len1 >= 29)
                    {
                        odu_70_200.Ke3 = response_70_200[29] == 0x7F ? 0x7F : response_70_200[29] / 10;
                    }
                    if (len1 >= 31)
                    {
                        // A two-byte signed field at bytes 30-31 sits between single-byte fields,
                        // decoded with the same 0x7FFF and integer-tenths rule.
                        odu_70_200.Kc3 = (response_70_200[30] + response_70_200[31] * 256) ==
                            0x7FFF ? 0x7FFF : ((short)(response_70_200[30] + response_70_200[31] * 256)) / 10;
                    }
                    if (len1 >= 32)
                    {
                        // Bytes 32-37 are six single-byte values using the same 0x7F and
                        // divide-by-10 rule.
                        odu_70_200.Ke4 = response_70_200[32] == 0x7F ? 0x7F : response_70_200[32] / 10;
                    }
                    if (len1 >= 33)
                    {
                        odu_70_200.Ke5 = response_70_200[33] == 0x7F ? 0x7F : response_70_200[33] / 10;
                    }
                    if (len1 >= 34)
                    {
                        odu_70_200.Ke6 = response_70_200[34] == 0x7F ? 0x7F : response_70_200[34] / 10;
                    }
                    if (len1 >= 35)
                    {
                        odu_70_200.Ke7 = response_70_200[35] == 0x7F ? 0x7F : response_70_200[35] / 10;
                    }
                    if (len1 >= 36)
                    {
                        odu_70_200.Ke8 = response_70_200[36] == 0x7F ? 0x7F : response_70_200[36] / 10;
                    }
                    if (len1 >= 37)
                    {
                        odu_70_200.Ke9 = response_70_200[37] == 0x7F ? 0x7F : response_70_200[37] / 10;
                    }

                }
            }
            // null unless a 0x70 frame with page 0xC8 passed every check.
            return odu;
        }

        /// <summary>
        /// 71
        /// </summary>
        /// <param name="response_71_0"></param>
        /// <returns></returns>
        public static ODU_71 Decoder_71(byte[] response_71_0)
        {
            // Uses the same framing checks, but with function code 0x71 and page 0x00.
            ODU_71 odu = null;
            if (response_71_0 == null || response_71_0.Length < 7)
                return null;
            int len = response_71_0[6] + 10;
            if (response_71_0.Length >= len && response_71_0[len - 1] == constant.CommandConstants.TailCode)
            {
                int Fun_Code = response_71_0[1];
                int Parameter_Page = response_71_0[7];
                if (Fun_Code == 0x71 && Parameter_Page == 0x00)
                {
                    ODU_71 odu_71 = new ODU_71();
                    odu = odu_71;
                    // len1 is the last page index, and fields here reach index 71.
                    int len1 = response_71_0[6] + 6;

                    odu_71.Target_device_address = response_71_0[2];//目标设备地址
                    odu_71.Target_system_address = response_71_0[3] & 0x0F;//系统地址
                    odu_71.Target_device_type = response_71_0[3] >> 4;//设备类型

                    odu_71.Original_device_address = response_71_0[4];//原设备地址
                    odu_71.Original_system_address = response_71_0[5] & 0x0F;//原系统地址
                    odu_71.Original_device_type = response_71_0[5] >> 4;//原设备类型

                    odu_71.Page_length = response_71_0[6];//页长
                    odu_71.Parameter_page = response_71_0[7];//参数页

                    if (len1 >= 9)
                    {
                        // The lit fault code is nine bits wide: byte 8 plus bit 0 of byte 9 as the
                        // ninth bit. For example, with 0x05 and 0x23 this gives 261. The same 0x23
                        // yields an unlit code of 1 from bits 1-4 and a recorder value of 1 from
                        // bits 5-7.
                        int fault_1 = response_71_0[8] + (response_71_0[9] & 0b0000_0001) * 256;//亮灯故障码
                        int fault_2 = (response_71_0[9] & 0b00011110) >> 1;//不亮灯故障码
                        int fault_3 = (response_71_0[9] & 0b1110_0000) >> 5;//记录仪
                        // The three parts are handed to get_fault, and its result becomes
                        // Odu_fault.
                        odu_71.Odu_fault = get_fault(fault_1, fault_2, fault_3);
                    }
                    if (len1 >= 11)
                    {
                        // Little-endian unsigned value with no marker and no scaling.
                        odu_71.Run_need_power = response_71_0[10] + response_71_0[11] * 256;//Odu当前运行所需功率
                    }
                    if (len1 >= 13)
                    {
                        // Integer division by 60 drops the remainder. For example, 0x10, 0x0E,
                        // which is 3600, gives 60, and so does 3659.
                        odu_71.Compressor_speed_1 = (response_71_0[12] + response_71_0[13] * 256) / 60;
                    }
                    if (len1 >= 15)
                    {
                        odu_71.Compressor_speed_2 = (response_71_0[14] + response_71_0[15] * 256) / 60;
                    }
                    if (len1 >= 17)
                    {
                        // Fan speeds are stored as raw little-endian unsigned values.
                        odu_71.Fan_speed_1 = (response_71_0[16] + response_71_0[17] * 256);
                    }
                    if (len1 >= 19)
                    {
                        odu_71.Fan_speed_2 = (response_71_0[18] + response_71_0[19] * 256);
                    }
                    if (len1 >= 21)
                    {
                        // Bytes 20-27 carry four raw 16-bit valve values, low byte first.
                        odu_71.Odu_EXV1 = (response_71_0[20] + response_71_0[21] * 256);
                    }
                    if (len1 >= 23)
                    {
                        odu_71.Odu_EXV2 = (response_71_0[22] + response_71_0[23] * 256);
                    }
                    if (len1 >= 25)
                    {
                        odu_71.Odu_EXV3 = (response_71_0[24] + response_71_0[25] * 256);
                    }
                    if (len1 >= 27)
                    {
                        odu_71.Odu_EXV4 = (response_71_0[26] + response_71_0[27] * 256);
                    }
                    if (len1 >= 28)
                    {
                        // Byte 28 is eight single-bit flags, from bit 0 for SV1 up to bit 7 for
                        // SV8.
                        odu_71.Odu_SV1 = response_71_0[28] & 0B0000_0001;
                        odu_71.Odu_SV2 = (response_71_0[28] & 0B0000_0010) >> 1;
                        odu_71.Odu_SV3 = (response_71_0[28] & 0B0000_0100) >> 2;
                        odu_71.Odu_SV4 = (response_71_0[28] & 0B0000_1000) >> 3;
                        odu_71.Odu_SV5 = (response_71_0[28] & 0B0001_0000) >> 4;
                        odu_71.Odu_SV6 = (response_71_0[28] & 0B0010_0000) >> 5;
                        odu_71.Odu_SV7 = (response_71_0[28] & 0B0100_0000) >> 6;
                        odu_71.Odu_SV8 = (response_71_0[28] & 0B1000_0000) >> 7;
                    }
                    if (len1 >= 29)
                    {
                        // Byte 29 uses bits 0-5, and bits 6-7 are not read.
                        odu_71.Odu_SV8B = response_71_0[29] & 0B0000_0001;
                        odu_71.Odu_SV9 = (response_71_0[29] & 0B0000_0010) >> 1;
                        odu_71.Odu_SV4B = (response_71_0[29] & 0B0000_0100) >> 2;
                        odu_71.Odu_SV4C = (response_71_0[29] & 0B0000_1000) >> 3;
                        odu_71.Odu_SV10 = (response_71_0[29] & 0B0001_0000) >> 4;
                        odu_71.Spray = (response_71_0[29] & 0B0010_0000) >> 5;

                    }
                    if (len1 >= 30)
                    {
                        // Byte 30 is eight single-bit flags starting at bit 0.
                        odu_71.Odu_ST1 = response_71_0[30] & 0b0000_0001;
                        odu_71.Odu_ST2 = (response_71_0[30] & 0b0000_0010) >> 1;
                        odu_71.Odu_ST3 = (response_71_0[30] & 0b0000_0100) >> 2;
                        odu_71.Is_ota = (response_71_0[30] & 0b0000_1000) >> 3;
                        odu_71.Odu_exterior_pump = (response_71_0[30] & 0b0001_0000) >> 4;
                        odu_71.Odu_water_pump = (response_71_0[30] & 0b0010_0000) >> 5;
                        odu_71.Odu_crank1 = (response_71_0[30] & 0b0100_0000) >> 6;
                        odu_71.Odu_crank2 = (response_71_0[30] & 0b1000_0000) >> 7;
                    }
                    if (len1 >= 31)
                    {
                        odu_71.Odu_heat_ex_status = response_71_0[31];//换热器状态
                    }
                    if (len1 >= 32)
                    {
                        // This is the half-degree byte rule used by many fields below. 0xFF is
                        // kept as 255, and any other byte becomes (raw - 80) / 2.0. For example, 0
                        // gives -40.0, 100 gives 10.0 and 254 gives 87.0.
                        odu_71.Odu_heat_temp_t3 = response_71_0[32] == 0xFF ? 0xFF : (response_71_0[32] - 80) / 2.0;//冷凝器温度
                    }
                    if (len1 >= 33)
                    {
                        odu_71.Odu_heat_temp_t3B = response_71_0[33] == 0xFF ? 0xFF : (response_71_0[33] - 80) / 2.0;//冷凝器温度
                    }
                    if (len1 >= 34)
                    {
                        odu_71.Odu_heat_temp_t4 = response_71_0[34] == 0xFF ? 0xFF : (response_71_0[34] - 80) / 2.0;//环境温度
                    }
                    if (len1 >= 35)
                    {
                        // Whole-degree rule with an offset of 40 instead of halves. For example,
                        // 65 gives 25, while 0xFF is kept.
                        odu_71.Odu_high_saturation_temp = (response_71_0[35] == 0xFF ? 0xFF : response_71_0[35] - 40);//高压饱和温度
                    }
                    if (len1 >= 36)
                    {
                        odu_71.Odu_low_saturation_temp =
                            response_71_0[36] == 0xFF ? 0xFF : (response_71_0[36] - 80) / 2.0;//低压饱和温度
                    }
                    if (len1 >= 37)
                    {
                        // Tenths scale: a byte of 25 gives 2.5. Below, low pressure uses
                        // hundredths, so 85 gives 0.85.
                        odu_71.Odu_high_pressure_temp = response_71_0[37] == 0xFF ? 0xFF : response_71_0[37] / 10.0;//高压压力
                    }
                    if (len1 >= 38)
                    {
                        odu_71.Odu_low_pressure_temp = response_71_0[38] == 0xFF ? 0xFF : response_71_0[38] / 100.0;//低压压力
                    }
                    if (len1 >= 39)
                    {
                        odu_71.Odu_heat_temp_t8 = response_71_0[39] == 0xFF ? 0xFF : (response_71_0[39] - 80) / 2.0;//压机吸气温度
                    }
                    if (len1 >= 40)
                    {
                        odu_71.Odu_heat_temp_tl = response_71_0[40] == 0xFF ? 0xFF : (response_71_0[40] - 80) / 2.0;//冷媒回路总管温度
                    }
                    if (len1 >= 41)
                    {
                        odu_71.Odu_heat_temp_thl = response_71_0[41] == 0xFF ? 0xFF : (response_71_0[41] - 80) / 2.0;//冷媒回路总管过冷后温度
                    }
                    if (len1 >= 42)
                    {
                        odu_71.Odu_heat_temp_t9 = response_71_0[42] == 0xFF ? 0xFF : (response_71_0[42] - 80) / 2.0;//压缩机排气温度
                    }
                    if (len1 >= 43)
                    {
                        odu_71.Odu_heat_temp_tg = response_71_0[43] == 0xFF ? 0xFF : (response_71_0[43] - 80) / 2.0;//气液分离器管道温度
                    }
                    if (len1 >= 44)
                    {
                        odu_71.Odu_heat_temp_t5 = response_71_0[44] == 0xFF ? 0xFF : (response_71_0[44] - 80) / 2.0;//逆止阀前温度
                    }
                    if (len1 >= 45)
                    {
                        odu_71.Odu_heat_temp_t6b = response_71_0[45] == 0xFF ? 0xFF : (response_71_0[45] - 80) / 2.0;//闪发后温度（热回收主路进液温度）
                    }
                    if (len1 >= 46)
                    {
                        odu_71.Odu_heat_temp_t6a = response_71_0[46] == 0xFF ? 0xFF : (response_71_0[46] - 80) / 2.0;//闪发前温度（热回收主路出液温度）
                    }
                    if (len1 >= 47)
                    {
                        // Offset-40 rule as for the saturation value, so 0x28 gives 0.
                        odu_71.Odu_ex_superheat = response_71_0[47] == 0xFF ? 0xFF : (response_71_0[47] - 40);//排气过热度（未修正过）
                    }
                    if (len1 >= 48)
                    {
                        // Both branches yield the same byte, so 0xFF is stored as 255 like any
                        // other reading.
                        odu_71.Odu_current = (response_71_0[48] != 0xFF ? response_71_0[48] : 0xFF);//运输电流，直接是要显示的电流，若数据超过30A则不检测，直接上传0xFF
                    }
                    if (len1 >= 49)
                    {
                        // Two-volt steps from 100, so 110 gives 320, with 0xFF kept.
                        odu_71.Odu_ac_voltage = response_71_0[49] == 0xFF ? 0xFF : (response_71_0[49] * 2 + 100);//交流电压  2V
                    }
                    if (len1 >= 50)
                    {
                        odu_71.Odu_heat_temp_t7c1 = response_71_0[50] == 0xFF ? 0xFF : (response_71_0[50] - 40);//驱动板温度（驱动板散热器1温度） C
                    }
                    if (len1 >= 51)
                    {
                        odu_71.Odu_heat_temp_t71 = response_71_0[51] == 0xFF ? 0xFF : (response_71_0[51] - 80) / 2.0;//1号驱动板进液口温度（1号驱动板冷媒进液温度）
                    }
                    if (len1 >= 52)
                    {
                        // Compressor current is the raw byte, with no marker check.
                        odu_71.Odu_compressor_current_1 = (response_71_0[52]);//压缩机电流
                    }
                    if (len1 >= 53)
                    {
                        odu_71.Odu_radiator_temperature_1 = response_71_0[53] == 0xFF ? 0xFF : (response_71_0[53] - 40);//散热分流器温度1
                    }
                    if (len1 >= 54)
                    {
                        // Four-volt steps, so 135 gives 540, with 0xFF kept.
                        odu_71.Odu_dc_voltage_1 = response_71_0[54] == 0xFF ? 0xFF : (response_71_0[54] * 4);//反馈的直流电压
                    }
                    if (len1 >= 55)
                    {
                        odu_71.Odu_heat_temp_t7c2 = response_71_0[55] == 0xFF ? 0xFF : (response_71_0[55] - 40);//驱动板温度（驱动板散热器2温度） C
                    }
                    if (len1 >= 56)
                    {
                        odu_71.Odu_heat_temp_t72 = response_71_0[56] == 0xFF ? 0xFF : (response_71_0[56] - 80) / 2.0;//2号驱动板进液口温度（2号驱动板冷媒进液温度）
                    }
                    if (len1 >= 57)
                    {
                        odu_71.Odu_compressor_current_2 = (response_71_0[57]);//压缩机电流
                    }
                    if (len1 >= 58)
                    {
                        odu_71.Odu_radiator_temperature_2 = response_71_0[58] == 0xFF ? 0xFF : (response_71_0[58] - 40);//散热分流器温度2
                    }
                    if (len1 >= 59)
                    {
                        odu_71.Odu_dc_voltage_2 = response_71_0[59] == 0xFF ? 0xFF : (response_71_0[59] * 4);//反馈的直流电压
                    }
                    if (len1 >= 60)
                    {
                        // Bits 0-2 form the backup state, and bits 3-7 are five single-bit flags.
                        odu_71.Odu_backup_state = response_71_0[60] & 0b0000_0111;//备机状态
                        odu_71.Odu_backup_condition = (response_71_0[60] & 0b0000_1000) >> 3;//备机累计状态
                        odu_71.Odu_backup_sensor = (response_71_0[60] & 0b0001_0000) >> 4;//有无备机传感器
                        odu_71.Odu_backup_compressor = (response_71_0[60] & 0b0010_0000) >> 5;//有无备机压缩机
                        odu_71.Odu_backup_fan = (response_71_0[60] & 0b0100_0000) >> 6;//有无备机风机
                        odu_71.Odu_init_finish = (response_71_0[60] & 0b1000_0000) >> 7;//初始化是否完成
                    }
                    if (len1 >= 61)
                    {
                        // The high nibble holds dirty blocking and the low nibble attenuation,
                        // each from 0 to 15.
                        odu_71.Dirty_blocking_level = response_71_0[61] >> 4;//脏堵程度0-15，
                        odu_71.Attenuation_level = response_71_0[61] & 0b0000_1111;//0-15衰减程度
                    }
                    if (len1 >= 62)
                    {
                        odu_71.Power_quality = (response_71_0[62]);//供电质量
                    }
                    if (len1 >= 63)
                    {
                        odu_71.Is_frequency_limit = (response_71_0[63]);//为1则为降频限制
                    }
                    if (len1 >= 65)
                    {
                        // Bytes 64-65 form a raw 16-bit value after the single-byte fields at 62
                        // and 63.
                        odu_71.Odu_EXV5 = (response_71_0[64] + response_71_0[65] * 256);
                    }
                    if (len1 >= 66)
                    {
                        // Same half-degree rule with 0xFF kept.
                        odu_71.Odu_heat_temp_t82 = (response_71_0[66] == 0xFF ? 0xFF : (response_71_0[66] - 80) / 2.0);//驱动板温度（驱动板换热器2温度）
                    }
                    if (len1 >= 67)
                    {
                        odu_71.Odu_heat_temp_tl2 = (response_71_0[67] == 0xFF ? 0xFF : (response_71_0[67] - 80) / 2.0);//气液分离器进液口温度（驱动板换热器2温度）
                    }
                    if (len1 >= 69)
                    {
                        // Bytes 68-69 form a raw little-endian value with no marker.
                        odu_71.Odu_EXV6 = response_71_0[68] + response_71_0[69] * 256;
                    }
                    if (len1 >= 70)
                    {
                        // Last two fields, at bytes 70 and 71, using the half-degree rule. They
                        // need a page length of at least 65, and any further page bytes are
                        // ignored.
                        odu_71.Odu_Twin = (response_71_0[70] == 0xFF ? 0xFF : (response_71_0[70] - 80) / 2.0);//逆流管进风温度
                    }
                    if (len1 >= 71)
                    {
                        odu_71.Odu_Twout = (response_71_0[71] == 0xFF ? 0xFF : (response_71_0[71] - 80) / 2.0);//逆流管出风温度
                    }
                }
            }
            // null unless the frame is a well-formed 0x71 reply for page 0x00.
            return odu;
        }
    }
}
