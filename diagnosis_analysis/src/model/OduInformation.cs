/*
 * Holds one timestamped sample of an outdoor unit's readings and status codes as nullable
 * pass-through properties, with no calculation of its own. Paired values each live in separate
 * members: the two compressor speeds, the two fan speeds, the two condensing temperatures and the
 * two refrigerant thresholds. Values that look derived, such as Odu_t7c_max, are stored rather
 * than computed, so the class cannot keep them consistent. Arithmetic across members yields null
 * once any input is missing.
 */
using System;

namespace diagnosis_analysis.model
{
    public class OduInformation
    {
        private Int32? oduAddress;
        /// <summary>
        /// The only key in the sample; unlike IduInformation, it carries no indoor unit address.
        /// </summary>
        public Int32? OduAddress
        {
            get { return oduAddress; }
            set { oduAddress = value; }
        }
        //极限功率
        private Int32? system_power_limit;
        /// <summary>
        /// System_power_limit is an Int32? with no range check, so zero or negative values pass
        /// through as given.
        /// </summary>
        public Int32? System_power_limit
        {
            get { return system_power_limit; }
            set { system_power_limit = value; }
        }

        /// <summary>
        /// Declared without an access modifier, so C# makes the field private by default; the
        /// property below is the only way to reach it.
        /// </summary>
        DateTime? timeStamp;
        public DateTime? TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        //系统的工作模式
        private Int32? system_run_mode;
        public Int32? System_run_mode
        {
            get { return system_run_mode; }
            set { system_run_mode = value; }
        }
        //压缩机1速度
        private Double? odu_compressor1_speed;
        /// <summary>
        /// Each compressor speed is independent. Taking the larger one with Math.Max requires
        /// unwrapping both first with .Value or ??, since Math.Max has no Double? overload.
        /// </summary>
        public Double? Odu_compressor1_speed
        {
            get { return odu_compressor1_speed; }
            set { odu_compressor1_speed = value; }
        }
        //压缩机2速度
        private Double? odu_compressor2_speed;
        public Double? Odu_compressor2_speed
        {
            get { return odu_compressor2_speed; }
            set { odu_compressor2_speed = value; }
        }

        //排气压力
        private Double? odu_pc;
        public Double? Odu_pc
        {
            get { return odu_pc; }
            set { odu_pc = value; }
        }
        //排气温度
        private Double? odu_dsh;
        public Double? Odu_dsh
        {
            get { return odu_dsh; }
            set { odu_dsh = value; }
        }
        //环温
        private Double? odu_t4;
        /// <summary>
        /// This environment value belongs to one outdoor sample. EnvironmentTempInfo keeps its own
        /// T4 readings, and nothing copies values between the two.
        /// </summary>
        public Double? Odu_t4
        {
            get { return odu_t4; }
            set { odu_t4 = value; }
        }

        //系统最低蒸发温度
        private Double? system_teMin;
        public Double? System_teMin
        {
            get { return system_teMin; }
            set { system_teMin = value; }
        }
        //系统最高蒸发温度
        private Double? system_tes;
        public Double? System_tes
        {
            get { return system_tes; }
            set { system_tes = value; }
        }
        //压缩机1热水出口温度
        private Double? odu_t71;
        /// <summary>
        /// Odu_t71 - Odu_t72 gives 5.0 for 45.0 and 40.0, but null if either one is unset.
        /// </summary>
        public Double? Odu_t71
        {
            get { return odu_t71; }
            set { odu_t71 = value; }
        }
        //压缩机1热水进口温度
        private Double? odu_t72;
        public Double? Odu_t72
        {
            get { return odu_t72; }
            set { odu_t72 = value; }
        }
        //压缩机1冷凝温度
        private Double? odu_t7c1;
        public Double? Odu_t7c1
        {
            get { return odu_t7c1; }
            set { odu_t7c1 = value; }
        }
        //压缩机2冷凝温度
        private Double? odu_t7c2;
        public Double? Odu_t7c2
        {
            get { return odu_t7c2; }
            set { odu_t7c2 = value; }
        }

        //室外机是否受堵
        private Int32? odu_blocking_situation;
        public Int32? Odu_blocking_situation
        {
            get { return odu_blocking_situation; }
            set { odu_blocking_situation = value; }
        }

        //风机1转速
        private Double? odu_fan_speed_1;
        public Double? Odu_fan_speed_1
        {
            get { return odu_fan_speed_1; }
            set { odu_fan_speed_1 = value; }
        }
        //风机2转速
        private Double? odu_fan_speed_2;
        public Double? Odu_fan_speed_2
        {
            get { return odu_fan_speed_2; }
            set { odu_fan_speed_2 = value; }
        }

        //液管温度
        private Double? odu_te;
        public Double? Odu_te
        {
            get { return odu_te; }
            set { odu_te = value; }
        }
        //气管温度
        private Double? odu_tc;
        public Double? Odu_tc
        {
            get { return odu_tc; }
            set { odu_tc = value; }
        }

        //频率受限状态
        private Int32? odu_frequencyLimitingStatus;
        public Int32? Odu_frequencyLimitingStatus
        {
            get { return odu_frequencyLimitingStatus; }
            set { odu_frequencyLimitingStatus = value; }
        }

        //压缩机组运行启动
        private Int32? compressor_start_signal;
        public Int32? Compressor_start_signal
        {
            get { return compressor_start_signal; }
            set { compressor_start_signal = value; }
        }

        // 单冷媒诊断公式中T7C-max
        private Double? odu_t7c_max;
        /// <summary>
        /// Stored as its own value rather than derived from Odu_t7c1 and Odu_t7c2; setting those
        /// does not change it.
        /// </summary>
        public Double? Odu_t7c_max
        {
            get { return odu_t7c_max; }
            set { odu_t7c_max = value; }
        }

        // 单冷媒诊断公式中Tl
        private Double? odu_tl;
        public Double? Odu_tl
        {
            get { return odu_tl; }
            set { odu_tl = value; }
        }

        private Double? system_t2bAvg;
        public Double? System_t2bAvg
        {
            get { return system_t2bAvg; }
            set { system_t2bAvg = value; }
        }

        // 供电额定电压
        private Int32? odu_nominal_voltage;
        /// <summary>
        /// Both voltages are Int32?, so a ratio needs a cast first. 198 / 220 in integer division
        /// is 0, while (double)198 / 220 is 0.9.
        /// </summary>
        public Int32? Odu_nominal_voltage
        {
            get { return odu_nominal_voltage; }
            set { odu_nominal_voltage = value; }
        }

        // 室外机供电电压
        private Int32? odu_vac;
        public Int32? Odu_vac
        {
            get { return odu_vac; }
            set { odu_vac = value; }
        }

        /// <summary>
        /// 冷媒量判定条件中的参数
        /// </summary>
        private Double? refrigerantThreshold1;

        /// <summary>
        /// The two thresholds are independent fields. Nothing checks that one is below the other or
        /// that either is set before it is read.
        /// </summary>
        public Double? RefrigerantThreshold1
        {
            get { return refrigerantThreshold1; }
            set { refrigerantThreshold1 = value; }
        }

        /// <summary>
        /// 冷媒量判定条件中的参数
        /// </summary>
        private Double? refrigerantThreshold2;

        public Double? RefrigerantThreshold2
        {
            get { return refrigerantThreshold2; }
            set { refrigerantThreshold2 = value; }
        }

        /// <summary>
        /// 室外机静音开关
        /// </summary>
        private Int32? odu_silent;
        /// <summary>
        /// Stored as an integer switch state; only the reader's comparison decides which values
        /// count as on.
        /// </summary>
        public Int32? Odu_silent
        {
            get { return odu_silent; }
            set { odu_silent = value; }
        }
        /// <summary>
        /// 全匹配数量
        /// </summary>
        private Int32? system_super_match;

        /// <summary>
        /// System_super_match is a stored count with no check against any number of units.
        /// </summary>
        public Int32? System_super_match
        {
            get { return system_super_match; }
            set { system_super_match = value; }
        }
        /// <summary>
        /// 过冷度
        /// </summary>
        private Double? odu_tg;
        public Double? Odu_tg
        {
            get { return odu_tg; }
            set { odu_tg = value; }
        }

        /// <summary>
        /// 备机信号
        /// </summary>
        private Int32? system_backup;

        public Int32? System_backup
        {
            get { return system_backup; }
            set { system_backup = value; }
        }

        /// <summary>
        /// 设备状态码
        /// </summary>
        private String odu_fault;

        /// <summary>
        /// The status code is text, so a value differing in case or padding is a different value
        /// under ==.
        /// </summary>
        public String Odu_fault
        {
            get { return odu_fault; }
            set { odu_fault = value; }
        }

        /// <summary>
        /// 系统特殊模式
        /// </summary>
        private Int32? system_special_mode;

        public Int32? System_special_mode
        {
            get { return system_special_mode; }
            set { system_special_mode = value; }
        }
        // EVD1的阀开度比值
        private Double? odu_exva;
        /// <summary>
        /// Both valve-opening values are Double? with no range check, so any value passes through
        /// unchanged.
        /// </summary>
        public Double? Odu_exva
        {
            get { return odu_exva; }
            set { odu_exva = value; }
        }
        // EVD3的阀开度比值
        private Double? odu_exvc;
        public Double? Odu_exvc
        {
            get { return odu_exvc; }
            set { odu_exvc = value; }
        }


        private Double? system_tcs;
        /// <summary>
        /// Like System_tes and System_teMin above, a plain stored value with no link to Odu_tc.
        /// </summary>
        public Double? System_tcs
        {
            get { return system_tcs; }
            set { system_tcs = value; }
        }
    }
}
