/*
 * Decodes two status frames from outdoor and indoor units into FRM_ODU_C0_FF and FRM_IDU_C0_FE
 * objects, and turns a two-byte fault pair into a short fault code string. Each decoder checks
 * that the trailer byte is 0x55 and that the header bytes at index 1 and 2 match its frame, then
 * reads fixed byte offsets, each field only if the array is long enough to hold it. Both decoders
 * call get_fault, which picks a letter prefix from the main code's range and uses appendFault and
 * get_fault_main_code to build the text. All members are static and the only shared state is the
 * logger.
 */
using log4net;
using model;
using System;

namespace helper
{
    public class FRMDecoder
    {
        /// <summary>
        /// Written to only once per call, after a frame has passed its header and trailer checks
        /// and been decoded.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("FRMDecoder");

        /// <summary>
        /// Returns null for a null array, one shorter than 3 bytes, or one whose trailer or header
        /// does not match; otherwise returns a new object holding only the fields whose bytes are
        /// present.
        /// </summary>
        public static FRM_ODU_C0_FF Decoder_ODU_C0_FF(byte[] response_ODU_C0_FF)
        {

            FRM_ODU_C0_FF frm = null;
            // Indexes 1 and 2 are read below, so fewer than 3 bytes cannot be checked.
            if (response_ODU_C0_FF == null || response_ODU_C0_FF.Length < 3)
            {
                return null;
            }
            int length = response_ODU_C0_FF.Length;
            // Byte 0 is never examined; only the last byte and indexes 1 and 2 decide whether the
            // frame is decoded.
            if (response_ODU_C0_FF[length - 1] == 0x55)
            {
                int dm = response_ODU_C0_FF[1];
                int frame_type = response_ODU_C0_FF[2];
                if ((dm == 0xC0) && (frame_type == 0xFF))
                {

                    frm = new FRM_ODU_C0_FF();
                    // Each guard compares the length with the highest index that field reads, so a
                    // short frame leaves every later field at its default value instead of
                    // throwing.
                    if (length > 3) { frm.Run_mode = response_ODU_C0_FF[3]; }//运行模式

                    if (length > 4)
                    {//机组在线状态位
                        // Each status bit is masked and shifted down to 0 or 1; for example byte
                        // 0x05 gives Y = 1, B = 0 and W = 1.
                        frm.In_out_sign_Y = (response_ODU_C0_FF[4] & 0x01);
                        frm.In_out_sign_B = (response_ODU_C0_FF[4] & 0x02) >> 1;
                        frm.In_out_sign_W = (response_ODU_C0_FF[4] & 0x04) >> 2;
                    }

                    if (length > 5)
                    {
                        frm.Start_system = (response_ODU_C0_FF[5] & 0x01);//开机系统
                        frm.Back_oil_system = (response_ODU_C0_FF[5] & 0x02) >> 1;//回油系统
                        frm.Frost_finish_system = (response_ODU_C0_FF[5] & 0x04) >> 2;//除霜结束系统

                        frm.Mandatory_mode_system = (response_ODU_C0_FF[5] & 0x08) >> 3;//强制模式系统
                        // 0x010 is the same as 0x10, so this is bit 4.
                        frm.Quick_system = (response_ODU_C0_FF[5] & 0x010) >> 4;//快冻系统
                    }

                    if (length > 6)
                    {
                        frm.Four_way_valve_Load = (response_ODU_C0_FF[6] & 0x01);//四通阀负载
                        frm.Electric_heating_of_the_crankcase_Load = (response_ODU_C0_FF[6] & 0x02) >> 1;//曲轴箱负载
                        frm.Electric_chassis_heating_enable_Load = (response_ODU_C0_FF[6] & 0x04) >> 2;//底盘负载

                        frm.SV1_load = (response_ODU_C0_FF[6] & 0x08) >> 3;//SV1负载
                        frm.SV2_load = (response_ODU_C0_FF[6] & 0x10) >> 4;//SV2负载
                    }

                    if (length > 7)
                    {
                        frm.Constant_speed_compressor1_Load = (response_ODU_C0_FF[7] & 0x01);//定速压缩机1负载
                        frm.Constant_speed_compressor2_Load = (response_ODU_C0_FF[7] & 0x02) >> 1;//定速压缩机2负载
                    }

                    // Frequencies are stored as raw byte values, 0 to 255, with no scaling.
                    if (length > 8) { frm.Frequency_conversion_press_target_rate1 = response_ODU_C0_FF[8]; }//变频机目标频率1

                    if (length > 9) { frm.Frequency_conversion_press_run_rate1 = response_ODU_C0_FF[9]; }//变频机运行频率1

                    if (length > 10) { frm.Frequency_conversion_press_target_rate2 = response_ODU_C0_FF[10]; }//变频机目标频率2

                    if (length > 11) { frm.Frequency_conversion_press_run_rate2 = response_ODU_C0_FF[11]; }//变频机运行频率2

                    // The conditional yields the byte itself in both branches, so the stored value
                    // is always the raw byte, 255 included.
                    if (length > 12) { frm.External_fan_run_windscreen1 = response_ODU_C0_FF[12] != 255 ? response_ODU_C0_FF[12] : 0xFF; }//外风机1运行风档

                    // Two-byte values are big-endian, high byte first; for example 0x05 0xDC gives
                    // 5 * 256 + 220 = 1500.
                    if (length > 14) { frm.External_fan_run_speed1 = (response_ODU_C0_FF[13] * 256 + response_ODU_C0_FF[14]); }//外风机1运行转速

                    if (length > 15) { frm.External_fan_run_windscreen2 = response_ODU_C0_FF[15] != 255 ? response_ODU_C0_FF[15] : 0xFF; }//外风机2运行风档

                    if (length > 17) { frm.External_fan_run_speed2 = response_ODU_C0_FF[16] * 256 + response_ODU_C0_FF[17]; }//外风机2运行转速

                    if (length > 19) { frm.Odu_Exv1 = response_ODU_C0_FF[18] * 256 + response_ODU_C0_FF[19]; }//膨胀阀1实际开度(步)

                    if (length > 21) { frm.Odu_Exv2 = response_ODU_C0_FF[20] * 256 + response_ODU_C0_FF[21]; }//膨胀阀2实际开度(步)

                    // A raw value of exactly 32767 is kept as 32767 unscaled; any other value is
                    // read as a signed 16-bit number and divided by 10, so 0x01 0x2C gives 30.0
                    // and 0xFF 0xF6 gives -10 / 10 = -1.0.
                    if (length > 23) { frm.T3_condenser_tube_temperature = (response_ODU_C0_FF[22] * 256 + response_ODU_C0_FF[23] == 32767) ? 32767 : (Int16)(response_ODU_C0_FF[22] * 256 + response_ODU_C0_FF[23]) / 10.0; }//T3冷凝器盘管温度

                    if (length > 25) { frm.T4_ambient_temperature = (response_ODU_C0_FF[24] * 256 + response_ODU_C0_FF[25] == 32767) ? 32767 : (Int16)(response_ODU_C0_FF[24] * 256 + response_ODU_C0_FF[25]) / 10.0; }//T4环境温度

                    if (length > 27) { frm.T5_delivery_temperature = (response_ODU_C0_FF[26] * 256 + response_ODU_C0_FF[27] == 32767) ? 32767 : (Int16)(response_ODU_C0_FF[26] * 256 + response_ODU_C0_FF[27]) / 10.0; }//T5排气温度

                    if (length > 29) { frm.Th_returngas_temperature = (response_ODU_C0_FF[28] * 256 + response_ODU_C0_FF[29] == 32767) ? 32767 : (Int16)(response_ODU_C0_FF[28] * 256 + response_ODU_C0_FF[29]) / 10.0; }//Th回气温度

                    // Pressures use the same signed and 32767 rules but are divided by 100, so
                    // 0x01 0xF4 gives 5.00.
                    if (length > 31) { frm.Pe_evaporation_pressure = (response_ODU_C0_FF[30] * 256 + response_ODU_C0_FF[31] == 32767) ? 32767 : (Int16)(response_ODU_C0_FF[30] * 256 + response_ODU_C0_FF[31]) / 100.0; }//Pe蒸发压力

                    if (length > 33) { frm.Pc_condensing_pressure = (response_ODU_C0_FF[32] * 256 + response_ODU_C0_FF[33] == 32767) ? 32767 : (Int16)(response_ODU_C0_FF[32] * 256 + response_ODU_C0_FF[33]) / 100.0; }//Pc冷凝压力

                    // Voltages and powers are unsigned 0 to 65535 with no scaling and no 32767
                    // check.
                    if (length > 35) { frm.Ac_voltage = response_ODU_C0_FF[34] * 256 + response_ODU_C0_FF[35]; }//Ac电压

                    if (length > 37) { frm.Dc_voltage = response_ODU_C0_FF[36] * 256 + response_ODU_C0_FF[37]; }//Dc电压

                    if (length > 39) { frm.Compressor_power1 = response_ODU_C0_FF[38] * 256 + response_ODU_C0_FF[39]; }//压缩机1功率

                    if (length > 41) { frm.Compressor_power2 = response_ODU_C0_FF[40] * 256 + response_ODU_C0_FF[41]; }//压缩机2功率

                    if (length > 42) { frm.Compressor_module_temperature1 = response_ODU_C0_FF[42] != 255 ? response_ODU_C0_FF[42] : 0xFF; }//压缩机模块1温度

                    if (length > 43) { frm.Compressor_module_temperature2 = response_ODU_C0_FF[43] != 255 ? response_ODU_C0_FF[43] : 0xFF; }//压缩机模块2温度

                    // Compressor current is in half units: byte 7 gives 3.5.
                    if (length > 44) { frm.Compressor_current1 = (response_ODU_C0_FF[44] / 2.0); }//压缩机1电流

                    if (length > 45) { frm.Compressor_current2 = (response_ODU_C0_FF[45] / 2.0); }//压缩机2电流

                    if (length > 47) { frm.Externalfan_power1 = response_ODU_C0_FF[46] * 256 + response_ODU_C0_FF[47]; }//外风机1功率

                    if (length > 49) { frm.Externalfan_power2 = response_ODU_C0_FF[48] * 256 + response_ODU_C0_FF[49]; }//外风机2功率

                    if (length > 50) { frm.Externalfan_module_temperature1 = response_ODU_C0_FF[50] != 255 ? response_ODU_C0_FF[50] : 0xFF; }//外风机模块1温度

                    if (length > 51) { frm.Externalfan_module_temperature2 = response_ODU_C0_FF[51] != 255 ? response_ODU_C0_FF[51] : 0xFF; }//外风机模块2温度

                    // Fan current is in tenths, unlike compressor current: byte 25 gives 2.5.
                    if (length > 52) { frm.Externalfan_current1 = (response_ODU_C0_FF[52] / 10.0); }//外风机1电流

                    if (length > 53) { frm.Externalfan_current2 = (response_ODU_C0_FF[53] / 10.0); }//外风机2电流

                    if (length > 54) { frm.PFC_IGBT_temperature = response_ODU_C0_FF[54] != 255 ? response_ODU_C0_FF[54] : 0xFF; }//PFC_IGBT温度

                    // The third argument is 0, so the code has no leading number; for example
                    // bytes 0x3E and 3 give "E13".
                    if (length > 56) { frm.Odu_fault = get_fault(response_ODU_C0_FF[55], response_ODU_C0_FF[56], 0); }//ODU故障码

                    if (length > 57) { frm.Compressor_drive_fault1 = response_ODU_C0_FF[57]; }//压缩机模块1故障码

                    if (length > 58) { frm.Compressor_drive_fault2 = response_ODU_C0_FF[58]; }//压缩机模块2故障码

                    if (length > 59) { frm.Externalfan_drive_fault1 = response_ODU_C0_FF[59]; }//外风机1模块故障码

                    if (length > 60) { frm.Externalfan_drive_fault2 = response_ODU_C0_FF[60]; }//外风机2模块故障码

                    // The big-endian value is at most 65535, so the cast to ushort keeps it
                    // unchanged.
                    if (length > 62) { frm.Compressor_symbol1 = (ushort)(response_ODU_C0_FF[61] * 256 + response_ODU_C0_FF[62]); }//1压缩机符号位

                    if (length > 64) { frm.Compressor_symbol2 = (ushort)(response_ODU_C0_FF[63] * 256 + response_ODU_C0_FF[64]); }//2压缩机符号位

                    if (length > 66) { frm.Externalfan_symbol1 = (ushort)(response_ODU_C0_FF[65] * 256 + response_ODU_C0_FF[66]); }//外风机1模块符号位

                    if (length > 68) { frm.Externalfan_symbol2 = (ushort)(response_ODU_C0_FF[67] * 256 + response_ODU_C0_FF[68]); }//外风机2模块符号位

                    if (length > 69) { frm.Odu_TestMode = response_ODU_C0_FF[69]; }//ODU测试模式

                    // The guards jump from index 69 to 73, so bytes 70 to 72 do not go into any
                    // field.
                    if (length > 73) { frm.Ability = response_ODU_C0_FF[73]; }//能力
                    
                    if (length > 74) { frm.Odu_Model_version = response_ODU_C0_FF[74]; }//ODU机型号

                    if (length > 75) { frm.Odu_Major_version = response_ODU_C0_FF[75]; }//ODU主程序版本号

                    if (length > 76) { frm.Odu_Drive_version = response_ODU_C0_FF[76]; }//ODU驱动版本号

                    if (length > 77) { frm.Driveparam_version = response_ODU_C0_FF[77]; }//ODU驱动参数版本号

                    log.DebugFormat("Finish the FRM_ODU_C0_FF decode");

                }

            }

            // Still null here when the trailer is not 0x55 or the header bytes do not match.
            return frm;
        }

        /// <summary>
        /// Follows the same null, length, trailer and per-field guard rules as the outdoor decoder,
        /// but requires frame type 0xFE at index 2 and fills FRM_IDU_C0_FE.
        /// </summary>
        public static FRM_IDU_C0_FE Decoder_IDU_C0_FF(byte[] response_IDU_C0_FF)
        {

            FRM_IDU_C0_FE frm = null;
            if (response_IDU_C0_FF == null || response_IDU_C0_FF.Length < 3)
            {
                return null;
            }
            int length = response_IDU_C0_FF.Length;
            if (response_IDU_C0_FF[length - 1] == 0x55)
            {
                int dm = response_IDU_C0_FF[1];
                int frame_type = response_IDU_C0_FF[2];
                if ((dm == 0xC0) && (frame_type == 0xFE))
                {

                    frm = new FRM_IDU_C0_FE();

                    if (length > 3) { frm.Idu_Run_mode = response_IDU_C0_FF[3]; }//运行模式

                    if (length > 4)
                    {//机组在线状态位
                        // Bits 0 to 6 become seven 0-or-1 flags; bit 7 is not read.
                        frm.In_out_sign_0 = (response_IDU_C0_FF[4] & 0x01);
                        frm.In_out_sign_1 = (response_IDU_C0_FF[4] & 0x02) >> 1;
                        frm.In_out_sign_2 = (response_IDU_C0_FF[4] & 0x04) >> 2;
                        frm.In_out_sign_3 = (response_IDU_C0_FF[4] & 0x08) >> 3;
                        frm.In_out_sign_4 = (response_IDU_C0_FF[4] & 0x010) >> 4;
                        frm.In_out_sign_5 = (response_IDU_C0_FF[4] & 0x020) >> 5;
                        frm.In_out_sign_6 = (response_IDU_C0_FF[4] & 0x040) >> 6;
                    }

                    if (length > 5)
                    {//快冻系统
                        // Only bit 0 of byte 5 is decoded.
                        frm.Quick_system = (response_IDU_C0_FF[5] & 0x01);
                    }

                    // Byte 6 is not read; fan data starts at index 7.
                    if (length > 7) { frm.Idu_fan_run_windscreen1 = response_IDU_C0_FF[7] != 255 ? response_IDU_C0_FF[7] : 0xFF; }//内风机1运行风档

                    if (length > 9) { frm.Idu_fan_run_speed1 = (response_IDU_C0_FF[8] * 256 + response_IDU_C0_FF[9]); }//内风机1运行转速

                    if (length > 10) { frm.Idu_fan_run_windscreen2 = response_IDU_C0_FF[10] != 255 ? response_IDU_C0_FF[10] : 0xFF; }//内风机2运行风档

                    if (length > 12) { frm.Idu_fan_run_speed2 = response_IDU_C0_FF[11] * 256 + response_IDU_C0_FF[12]; }//内风机2运行转速

                    if (length > 13) { frm.Electric_heating_gear = response_IDU_C0_FF[13]; }//电加热挡位

                    // Same rule as the outdoor temperatures: 32767 is kept as is, other values are
                    // signed tenths, so 0x00 0xFA gives 25.0.
                    if (length > 15) { frm.T1_wind_temperature = (response_IDU_C0_FF[14] * 256 + response_IDU_C0_FF[15] == 32767) ? 32767 : (Int16)(response_IDU_C0_FF[14] * 256 + response_IDU_C0_FF[15]) / 10.0; }//T1风温

                    if (length > 17) { frm.T2_evaporimeter_temperature = (response_IDU_C0_FF[16] * 256 + response_IDU_C0_FF[17] == 32767) ? 32767 : (Int16)(response_IDU_C0_FF[16] * 256 + response_IDU_C0_FF[17]) / 10.0; }//T2蒸发器温度

                    if (length > 19) { frm.T2_coiler_temperature = (response_IDU_C0_FF[18] * 256 + response_IDU_C0_FF[19] == 32767) ? 32767 : (Int16)(response_IDU_C0_FF[18] * 256 + response_IDU_C0_FF[19]) / 10.0; }//T2盘管温度

                    if (length > 21) { frm.Ts_setting_temperature = (response_IDU_C0_FF[20] * 256 + response_IDU_C0_FF[21] == 32767) ? 32767 : (Int16)(response_IDU_C0_FF[20] * 256 + response_IDU_C0_FF[21]) / 10.0; }//Ts设定温度

                    if (length > 23) { frm.Idu_fan_power1 = response_IDU_C0_FF[22] * 256 + response_IDU_C0_FF[23]; }//内风机1功率

                    if (length > 25) { frm.Idu_fan_power2 = response_IDU_C0_FF[24] * 256 + response_IDU_C0_FF[25]; }//内风机2功率

                    if (length > 26) { frm.Idu_fan_module_temperature1 = response_IDU_C0_FF[26] != 255 ? response_IDU_C0_FF[26] : 0xFF; }//内风机模块1温度

                    if (length > 27) { frm.Idu_fan_module_temperature2 = response_IDU_C0_FF[27] != 255 ? response_IDU_C0_FF[27] : 0xFF; }//内风机模块2温度

                    // Indoor fan current uses half units, so byte 5 gives 2.5.
                    if (length > 28) { frm.Idu_fan_current1 = (response_IDU_C0_FF[28] / 2.0); }//内风机1电流

                    if (length > 29) { frm.Idu_fan_current2 = (response_IDU_C0_FF[29] / 2.0); }//内风机2电流

                    if (length > 30) { frm.PFC_IGBT_temperature = response_IDU_C0_FF[30] != 255 ? response_IDU_C0_FF[30] : 0xFF; }//PFC_IGBT温度

                    // Same fault decoding as the outdoor frame, with no leading number.
                    if (length > 32) { frm.Idu_fault = get_fault(response_IDU_C0_FF[31], response_IDU_C0_FF[32], 0); }//IDU故障码

                    if (length > 33) { frm.Idu_fan_drive_fault1 = response_IDU_C0_FF[33]; }//内风机1模块故障码

                    if (length > 34) { frm.Idu_fan_drive_fault2 = response_IDU_C0_FF[34]; }//内风机2模块故障码

                    if (length > 36) { frm.Idu_fan_symbol1 = (ushort)(response_IDU_C0_FF[35] * 256 + response_IDU_C0_FF[36]); }//内风机1符号位

                    if (length > 38) { frm.Idu_fan_symbol2 = (ushort)(response_IDU_C0_FF[37] * 256 + response_IDU_C0_FF[38]); }//内风机2符号位

                    // Bytes 39 to 72 are not read; the ability and version bytes sit at the same
                    // indexes 73 to 76 as in the outdoor frame.
                    if (length > 73) { frm.Ability = response_IDU_C0_FF[73]; }//能力
                    
                    if (length > 74) { frm.Idu_Model_version = response_IDU_C0_FF[74]; }//IDU机型号

                    if (length > 75) { frm.Idu_Major_version = response_IDU_C0_FF[75]; }//IDU主程序版本号

                    if (length > 76) { frm.Idu_Drive_version = response_IDU_C0_FF[76]; }//IDU驱动版本号

                    log.DebugFormat("Finish the FRM_IDU_C0_FE decode");

                }

            }

            return frm;
        }

        /// <summary>
        /// Maps the main code to one of thirteen letters, each covering 20 consecutive values
        /// starting at 0x01, and passes the position within that range, 1 to 20, on to appendFault.
        /// For example 0x3E lies in 0x3D to 0x50, so it becomes index 2 with prefix "E".
        /// </summary>
        public static string get_fault(int fault_main_code, int fault_segmentation, int fault_number)
        {

            string fault = null;
            // Zero means no fault and is shown as "--".
            if (fault_main_code == 0)
            {
                fault = "--";
            }
            else if (fault_main_code >= 0x01 && fault_main_code <= 0x14)
            {
                // Each later branch subtracts the value just below its range so the index passed
                // on always starts at 1; 0x16 becomes 2 with prefix "b".
                fault = appendFault(fault_main_code, fault_segmentation, fault_number, "A");
            }
            else if (fault_main_code >= 0x15 && fault_main_code <= 0x28)
            {
                fault = appendFault(fault_main_code - 0x14, fault_segmentation, fault_number, "b");
            }
            else if (fault_main_code >= 0x29 && fault_main_code <= 0x3C)
            {
                fault = appendFault(fault_main_code - 0x28, fault_segmentation, fault_number, "C");
            }
            else if (fault_main_code >= 0x3D && fault_main_code <= 0x50)
            {
                fault = appendFault(fault_main_code - 0x3C, fault_segmentation, fault_number, "E");
            }
            else if (fault_main_code >= 0x51 && fault_main_code <= 0x64)
            {
                fault = appendFault(fault_main_code - 0x50, fault_segmentation, fault_number, "F");
            }
            else if (fault_main_code >= 0x65 && fault_main_code <= 0x78)
            {
                fault = appendFault(fault_main_code - 0x64, fault_segmentation, fault_number, "H");
            }
            else if (fault_main_code >= 0x79 && fault_main_code <= 0x8C)
            {
                fault = appendFault(fault_main_code - 0x78, fault_segmentation, fault_number, "L");
            }
            else if (fault_main_code >= 0x8D && fault_main_code <= 0xA0)
            {
                fault = appendFault(fault_main_code - 0x8C, fault_segmentation, fault_number, "J");
            }
            else if (fault_main_code >= 0xA1 && fault_main_code <= 0xB4)
            {
                fault = appendFault(fault_main_code - 0xA0, fault_segmentation, fault_number, "n");
            }
            else if (fault_main_code >= 0xB5 && fault_main_code <= 0xC8)
            {
                fault = appendFault(fault_main_code - 0xB4, fault_segmentation, fault_number, "P");
            }
            else if (fault_main_code >= 0xC9 && fault_main_code <= 0xDC)
            {
                fault = appendFault(fault_main_code - 0xC8, fault_segmentation, fault_number, "r");
            }
            else if (fault_main_code >= 0xDD && fault_main_code <= 0xF0)
            {
                fault = appendFault(fault_main_code - 0xDC, fault_segmentation, fault_number, "t");
            }
            else if (fault_main_code >= 0xF1 && fault_main_code <= 0x104)
            {
                // A byte argument tops out at 0xFF, which gives index 15 here and the text "UE".
                fault = appendFault(fault_main_code - 0xF0, fault_segmentation, fault_number, "U");
            }

            // Null only when the main code is negative or above 0x104, which a byte argument
            // cannot produce.
            return fault;
        }

        /// <summary>
        /// Builds the text as optional number, then prefix, then main code character, then optional
        /// segmentation.
        /// </summary>
        private static string appendFault(int fault_main_code, int fault_segmentation, int fault_number, string prefix)
        {
            string fault = null;
            if (fault_number > 0)
            {
                // A positive number is written in decimal at the front, so 2 with prefix "C" and
                // index 17 gives "2CH".
                fault = fault_number + "";
            }

            // When fault_number is 0 the string is still null, and C# concatenation treats null as
            // empty, so the text starts with the prefix.
            fault = fault + prefix + get_fault_main_code(fault_main_code);
            // Segmentation is appended in decimal only when positive, so 0 adds nothing and 12
            // turns "A3" into "A312".
            if (fault_segmentation > 0)
            {
                fault = fault + fault_segmentation;
            }
            return fault;
        }

        /// <summary>
        /// Turns an index from 1 to 20 into one character: 1 to 16 become the hex digits 0 to F,
        /// and 17 to 20 become H, L, P and U.
        /// </summary>
        private static string get_fault_main_code(int fault_main_code)
        {
            string fault = null;
            if (fault_main_code >= 0x1 && fault_main_code <= 0x10)
            {
                // Subtracts 1 before the hex conversion, so 1 gives "0", 11 gives "A" and 16 gives
                // "F".
                fault = Convert.ToString(fault_main_code - 0x01, 16).ToUpper();
            }
            // The switch only matches 17 to 20, so it does not overwrite the hex digit set above.
            switch (fault_main_code)
            {
                case 0x11:
                    {
                        fault = "H";
                        break;
                    }
                case 0x12:
                    {
                        fault = "L";
                        break;
                    }
                case 0x13:
                    {
                        fault = "P";
                        break;
                    }
                case 0x14:
                    {
                        fault = "U";
                        break;
                    }
            }
            // Null for any index outside 1 to 20; appendFault only passes 1 to 20, so from there
            // it is never null.
            return fault;
        }
    }
}
