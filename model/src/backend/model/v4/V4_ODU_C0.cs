/*
 * Holds one decoded V4 ODU C0 frame as filled by DecoderV4.Decoder_C0. Status fields such as host
 * type, phase, modes, speeds, valves and compressors are typed object, and their setters cast the
 * incoming value to an enum. They therefore hold enum values but accept only a boxed value of that
 * enum or its underlying type. Measured values are nullable and stay null until set. Fault flags
 * are plain ints that default to 0.
 */
using backend.enums.v4_;
using model;
using static model.CommonEnum;

namespace backend.model.v4
{
    /// <summary>
    ///  V4ODU 0通讯协议
    /// </summary>
    public class V4_ODU_C0 : BaseEntity
    {
        /// <summary>
        /// 系统地址
        /// </summary>
        private int system_address;

        /// <summary>
        /// Set from bits 2-5 of byte 4 in Decoder_C0, so the range is 0-15.
        /// </summary>
        public int System_address
        {
            get { return system_address; }
            set { system_address = value; }
        }

        /// <summary>
        /// 设备地址
        /// </summary>
        private int device_address;

        /// <summary>
        /// Set from bits 0-1 of byte 4, so the range is 0-3.
        /// </summary>
        public int Device_address
        {
            get { return device_address; }
            set { device_address = value; }
        }

        /// <summary>
        /// 主机类型
        /// </summary>
        private object masterType;

        /// <summary>
        /// The setter unboxes to V4MasterTypeEnum. A boxed int from Decoder_C0 (bits 0-2 of byte 6,
        /// so 0-7) is stored as that enum. Null throws NullReferenceException, and a boxed value
        /// whose type is neither the enum nor its underlying type throws InvalidCastException.
        /// </summary>
        public object MasterType
        {
            get { return masterType; }
            set { masterType = (V4MasterTypeEnum)value; }
        }

        /// <summary>
        /// 三相电源
        /// </summary>
        private object three_phase_source;

        /// <summary>
        /// Follows the same unboxing rules, casting to AlternatingCurrentEnum. Decoder_C0 supplies
        /// bit 3 of byte 6, so the value is 0 or 1.
        /// </summary>
        public object Three_phase_source
        {
            get { return three_phase_source; }
            set { three_phase_source = (AlternatingCurrentEnum)value; }
        }

        /// <summary>
        /// 型号代码
        /// </summary>
        private int? odu_diacritical_code;

        /// <summary>
        /// Set from bits 4-7 of byte 6, so the range is 0-15.
        /// </summary>
        public int? Odu_diacritical_code
        {
            get { return odu_diacritical_code; }
            set { odu_diacritical_code = value; }
        }

        /// <summary>
        /// 马力
        /// </summary>
        private int? horses;

        /// <summary>
        /// Set from byte 7 as is (0-255); stays null until set.
        /// </summary>
        public int? Horses
        {
            get { return horses; }
            set { horses = value; }
        }

        /// <summary>
        /// 制冷模式
        /// </summary>
        private object cool_mode;

        /// <summary>
        /// Set from bit 0 of byte 8 and stored as CommonYesEnum under the same unboxing rules as
        /// MasterType.
        /// </summary>
        public object Cool_mode
        {
            get { return cool_mode; }
            set { cool_mode = (CommonYesEnum)value; }
        }

        /// <summary>
        /// 制热模式
        /// </summary>
        private object heat_mode;

        /// <summary>
        /// Set from bit 1 of byte 8.
        /// </summary>
        public object Heat_mode
        {
            get { return heat_mode; }
            set { heat_mode = (CommonYesEnum)value; }
        }

        /// <summary>
        /// 锁机标记
        /// </summary>
        private object lock_marking;

        /// <summary>
        /// Set from bit 7 of byte 8.
        /// </summary>
        public object Lock_marking
        {
            get { return lock_marking; }
            set { lock_marking = (CommonYesEnum)value; }
        }

        /// <summary>
        /// 强制标记
        /// </summary>
        private object mandatory_marking;

        /// <summary>
        /// Set from bit 6 of byte 8.
        /// </summary>
        public object Mandatory_marking
        {
            get { return mandatory_marking; }
            set { mandatory_marking = (CommonYesEnum)value; }
        }

        /// <summary>
        /// 低速
        /// </summary>
        private object low_speed;

        /// <summary>
        /// Bits 0, 1 and 2 of byte 9 feed Low_speed, Middle_speed and High_speed. Each is a
        /// separate 0 or 1 flag, so the decoder can set more than one in the same frame.
        /// </summary>
        public object Low_speed
        {
            get { return low_speed; }
            set { low_speed = (CommonYesEnum)value; }
        }

        /// <summary>
        /// 中速
        /// </summary>
        private object middle_speed;

        public object Middle_speed
        {
            get { return middle_speed; }
            set { middle_speed = (CommonYesEnum)value; }
        }

        /// <summary>
        /// 高速
        /// </summary>
        private object high_speed;

        public object High_speed
        {
            get { return high_speed; }
            set { high_speed = (CommonYesEnum)value; }
        }

        /// <summary>
        /// T4温度
        /// </summary>
        private double? odu_T4;

        /// <summary>
        /// Set from byte 10 as raw / 2 - 20, so raw 0 gives -20.0 and raw 255 gives 107.5.
        /// </summary>
        public double? Odu_T4
        {
            get { return odu_T4; }
            set { odu_T4 = value; }
        }

        /// <summary>
        /// T3温度
        /// </summary>
        private double? odu_T3;

        /// <summary>
        /// Set from byte 11, with the same half-step scaling as Odu_T4.
        /// </summary>
        public double? Odu_T3
        {
            get { return odu_T3; }
            set { odu_T3 = value; }
        }

        /// <summary>
        /// T6温度
        /// </summary>
        private double? odu_T6;

        /// <summary>
        /// Set from byte 12, with the same half-step scaling.
        /// </summary>
        public double? Odu_T6
        {
            get { return odu_T6; }
            set { odu_T6 = value; }
        }

        /// <summary>
        /// 压缩机1排气温度回路1
        /// </summary>
        private double? compressor1_exhaust_temperature;

        /// <summary>
        /// Set from byte 13 minus 20 in whole steps, so the range is -20 to 235. The type is
        /// double?, but the decoder only produces whole numbers.
        /// </summary>
        public double? Compressor1_exhaust_temperature
        {
            get { return compressor1_exhaust_temperature; }
            set { compressor1_exhaust_temperature = value; }
        }

        /// <summary>
        /// 压缩机2排气温度回路1
        /// </summary>
        private double? compressor2_exhaust_temperature;

        /// <summary>
        /// Set from byte 14 minus 20.
        /// </summary>
        public double? Compressor2_exhaust_temperature
        {
            get { return compressor2_exhaust_temperature; }
            set { compressor2_exhaust_temperature = value; }
        }

        /// <summary>
        /// 压缩机3排气温度回路1
        /// </summary>
        private double? compressor3_exhaust_temperature;

        /// <summary>
        /// Set from byte 15 minus 20.
        /// </summary>
        public double? Compressor3_exhaust_temperature
        {
            get { return compressor3_exhaust_temperature; }
            set { compressor3_exhaust_temperature = value; }
        }

        /// <summary>
        /// IDU台数
        /// </summary>
        private int? idu_num;

        /// <summary>
        /// Set from byte 16 as is.
        /// </summary>
        public int? Idu_num
        {
            get { return idu_num; }
            set { idu_num = value; }
        }

        /// <summary>
        /// 压缩机1 电流   主压缩机    
        /// </summary>
        private int? compressor1_electricity;

        /// <summary>
        /// Set from byte 17 as a raw 0-255 value with no scaling.
        /// </summary>
        public int? Compressor1_electricity
        {
            get { return compressor1_electricity; }
            set { compressor1_electricity = value; }
        }

        /// <summary>
        /// 压缩机2 电流
        /// </summary>
        private int? compressor2_electricity;

        /// <summary>
        /// Set from byte 18, unscaled.
        /// </summary>
        public int? Compressor2_electricity
        {
            get { return compressor2_electricity; }
            set { compressor2_electricity = value; }
        }

        /// <summary>
        /// 压缩机3 电流
        /// </summary>
        private int? compressor3_electricity;

        /// <summary>
        /// Set from byte 19, unscaled.
        /// </summary>
        public int? Compressor3_electricity
        {
            get { return compressor3_electricity; }
            set { compressor3_electricity = value; }
        }

        /// <summary>
        /// 压缩机频率
        /// </summary>
        private int? compressor_frequency;

        /// <summary>
        /// Set from byte 20 as is.
        /// </summary>
        public int? Compressor_frequency
        {
            get { return compressor_frequency; }
            set { compressor_frequency = value; }
        }

        /// <summary>
        /// EXV1
        /// </summary>
        private int? exv1;

        /// <summary>
        /// Set from byte 21 as is.
        /// </summary>
        public int? Exv1
        {
            get { return exv1; }
            set { exv1 = value; }
        }

        /// <summary>
        /// EXV2
        /// </summary>
        private int? exv2;

        /// <summary>
        /// Set from byte 22 as is.
        /// </summary>
        public int? Exv2
        {
            get { return exv2; }
            set { exv2 = value; }
        }

        /// <summary>
        /// ST1
        /// </summary>
        private object st1;

        /// <summary>
        /// Set from bit 0 of byte 23 and cast to CommonOpenEnum under the same unboxing rules as
        /// MasterType.
        /// </summary>
        public object St1
        {
            get { return st1; }
            set { st1 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// ST2
        /// </summary>
        private object st2;

        /// <summary>
        /// Set from bit 1 of byte 23.
        /// </summary>
        public object St2
        {
            get { return st2; }
            set { st2 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// SV2
        /// </summary>
        private object sv2;

        /// <summary>
        /// Set from bit 2 of byte 23; in the frame, SV2 comes before SV1.
        /// </summary>
        public object Sv2
        {
            get { return sv2; }
            set { sv2 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// SV1
        /// </summary>
        private object sv1;

        /// <summary>
        /// Set from bit 3 of byte 23.
        /// </summary>
        public object Sv1
        {
            get { return sv1; }
            set { sv1 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// SV3
        /// </summary>
        private object sv3;

        /// <summary>
        /// Bits 4-7 of byte 23 give SV3 to SV6 in order.
        /// </summary>
        public object Sv3
        {
            get { return sv3; }
            set { sv3 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// SV4
        /// </summary>
        private object sv4;

        public object Sv4
        {
            get { return sv4; }
            set { sv4 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// SV5
        /// </summary>
        private object sv5;

        public object Sv5
        {
            get { return sv5; }
            set { sv5 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// SV6
        /// </summary>
        private object sv6;

        public object Sv6
        {
            get { return sv6; }
            set { sv6 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// 压缩机1
        /// </summary>
        private object compressor1;

        /// <summary>
        /// Set from bit 0 of byte 24; Compressor2 and Compressor3 come from bits 1 and 2, all cast
        /// to CommonOpenEnum.
        /// </summary>
        public object Compressor1
        {
            get { return compressor1; }
            set { compressor1 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// 压缩机2
        /// </summary>
        private object compressor2;

        public object Compressor2
        {
            get { return compressor2; }
            set { compressor2 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// 压缩机3
        /// </summary>
        private object compressor3;

        public object Compressor3
        {
            get { return compressor3; }
            set { compressor3 = (CommonOpenEnum)value; }
        }

        /// <summary>
        /// 故障_E9
        /// </summary>
        private int fault_E9;

        /// <summary>
        /// Fault flags hold 0 or 1 from Decoder_C0, and a new object reads 0 for every fault, the
        /// same as a cleared bit. Bits 1, 2, 3, 4, 5 and 7 of byte 25 feed E9, H1, H0, H2, H3 and
        /// FF.
        /// </summary>
        public int Fault_E9
        {
            get { return fault_E9; }
            set { fault_E9 = value; }
        }

        /// <summary>
        /// 故障_H1
        /// </summary>
        private int fault_H1;

        public int Fault_H1
        {
            get { return fault_H1; }
            set { fault_H1 = value; }
        }

        /// <summary>
        /// 故障_H0
        /// </summary>
        private int fault_H0;

        public int Fault_H0
        {
            get { return fault_H0; }
            set { fault_H0 = value; }
        }

        /// <summary>
        /// 故障_H2
        /// </summary>
        private int fault_H2;

        public int Fault_H2
        {
            get { return fault_H2; }
            set { fault_H2 = value; }
        }

        /// <summary>
        /// 故障_H3
        /// </summary>
        private int fault_H3;

        public int Fault_H3
        {
            get { return fault_H3; }
            set { fault_H3 = value; }
        }

        /// <summary>
        /// 故障_FF
        /// </summary>
        private int fault_FF;

        public int Fault_FF
        {
            get { return fault_FF; }
            set { fault_FF = value; }
        }

        /// <summary>
        /// 故障_E0
        /// </summary>
        private int fault_E0;

        /// <summary>
        /// Bits 0, 1, 2, 4 and 6 of byte 26 feed E0, E1, E2, E3 and E6.
        /// </summary>
        public int Fault_E0
        {
            get { return fault_E0; }
            set { fault_E0 = value; }
        }

        /// <summary>
        /// 故障_E1
        /// </summary>
        private int fault_E1;

        public int Fault_E1
        {
            get { return fault_E1; }
            set { fault_E1 = value; }
        }

        /// <summary>
        /// 故障_E2
        /// </summary>
        private int fault_E2;

        public int Fault_E2
        {
            get { return fault_E2; }
            set { fault_E2 = value; }
        }

        /// <summary>
        /// 故障_E3
        /// </summary>
        private int fault_E3;

        public int Fault_E3
        {
            get { return fault_E3; }
            set { fault_E3 = value; }
        }

        /// <summary>
        /// 故障_E6
        /// </summary>
        private int fault_E6;

        public int Fault_E6
        {
            get { return fault_E6; }
            set { fault_E6 = value; }
        }

        /// <summary>
        /// 故障_P8
        /// </summary>
        private int fault_P8;

        /// <summary>
        /// Bits 0, 1, 2, 5, 6 and 7 of byte 27 feed P8, P9, PA, PD, PE and PF.
        /// </summary>
        public int Fault_P8
        {
            get { return fault_P8; }
            set { fault_P8 = value; }
        }

        /// <summary>
        /// 故障_P9
        /// </summary>
        private int fault_P9;

        public int Fault_P9
        {
            get { return fault_P9; }
            set { fault_P9 = value; }
        }

        /// <summary>
        /// 故障_PA
        /// </summary>
        private int fault_PA;

        public int Fault_PA
        {
            get { return fault_PA; }
            set { fault_PA = value; }
        }

        /// <summary>
        /// 故障_PD
        /// </summary>
        private int fault_PD;

        public int Fault_PD
        {
            get { return fault_PD; }
            set { fault_PD = value; }
        }

        /// <summary>
        /// 故障_PE
        /// </summary>
        private int fault_PE;

        public int Fault_PE
        {
            get { return fault_PE; }
            set { fault_PE = value; }
        }

        /// <summary>
        /// 故障_PF
        /// </summary>
        private int fault_PF;

        public int Fault_PF
        {
            get { return fault_PF; }
            set { fault_PF = value; }
        }

        /// <summary>
        /// 故障_P0
        /// </summary>
        private int fault_P0;

        /// <summary>
        /// Bits 0-7 of byte 28 feed P0 to P7 in order.
        /// </summary>
        public int Fault_P0
        {
            get { return fault_P0; }
            set { fault_P0 = value; }
        }

        /// <summary>
        /// 故障_P1
        /// </summary>
        private int fault_P1;

        public int Fault_P1
        {
            get { return fault_P1; }
            set { fault_P1 = value; }
        }

        /// <summary>
        /// 故障_P2
        /// </summary>
        private int fault_P2;

        public int Fault_P2
        {
            get { return fault_P2; }
            set { fault_P2 = value; }
        }

        /// <summary>
        /// 故障_P3
        /// </summary>
        private int fault_P3;

        public int Fault_P3
        {
            get { return fault_P3; }
            set { fault_P3 = value; }
        }

        /// <summary>
        /// 故障_P4
        /// </summary>
        private int fault_P4;

        public int Fault_P4
        {
            get { return fault_P4; }
            set { fault_P4 = value; }
        }

        /// <summary>
        /// 故障_P5
        /// </summary>
        private int fault_P5;

        public int Fault_P5
        {
            get { return fault_P5; }
            set { fault_P5 = value; }
        }

        /// <summary>
        /// 故障_P6
        /// </summary>
        private int fault_P6;

        public int Fault_P6
        {
            get { return fault_P6; }
            set { fault_P6 = value; }
        }

        /// <summary>
        /// 故障_P7
        /// </summary>
        private int fault_P7;

        public int Fault_P7
        {
            get { return fault_P7; }
            set { fault_P7 = value; }
        }

        /// <summary>
        /// 运行需要功率
        /// </summary>
        private int? run_need_power;

        /// <summary>
        /// Set from byte 29 as is.
        /// </summary>
        public int? Run_need_power
        {
            get { return run_need_power; }
            set { run_need_power = value; }
        }

    }
}
