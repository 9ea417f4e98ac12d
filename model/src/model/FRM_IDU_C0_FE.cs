/*
 * Holds one snapshot of an indoor unit's running data as a flat set of auto-properties with no
 * logic of its own, beyond what it inherits from BaseEntity. The data covers run mode, seven
 * input-signal values, and gear, speed, power, module temperature, phase current, drive fault and
 * code for each of two fans. It also covers air, coil and set temperatures, a PFC_IGBT
 * temperature, a fault-code string, a capacity value and three version numbers. Nearly every value
 * is nullable, so a field that was never filled reads as null rather than as zero. Each of those
 * properties carries a System.ComponentModel DisplayName attribute holding its label text.
 */
namespace model
{
    /// <summary>
    /// Numbered members pair up by fan: suffix 1 belongs to the first indoor fan and suffix 2 to
    /// the second. In_out_sign_0 to In_out_sign_6 follow the order of the Y1, Y2, B, G, W1, W2 and
    /// DH inputs named in their own comments. Gears, flags, fan and PFC_IGBT module temperatures
    /// and version numbers are int?, while fan speeds, fan codes, power, current and the T1, T2,
    /// T2B and Ts temperatures are double?, so the two kinds of temperature differ in precision.
    /// DeviceAddress is the only non-nullable member and the only one without a DisplayName; it
    /// starts at 0 until set.
    /// </summary>
    public class FRM_IDU_C0_FE : BaseEntity
    {
        /// <summary>
        /// 内机运行模式
        /// </summary>
        [System.ComponentModel.DisplayName("内机运行模式")]
        public int? Idu_Run_mode { get; set; }
        /// <summary>
        /// 内机Y1输入信号
        /// </summary>
        [System.ComponentModel.DisplayName("内机Y1输入信号")]
        public int? In_out_sign_0 { get; set; }
        /// <summary>
        /// 内机Y2输入信号
        /// </summary>
        [System.ComponentModel.DisplayName("内机Y2输入信号")]
        public int? In_out_sign_1 { get; set; }
        /// <summary>
        /// 内机B输入信号
        /// </summary>
        [System.ComponentModel.DisplayName("内机B输入信号")]
        public int? In_out_sign_2 { get; set; }
        /// <summary>
        /// 内机G输入信号
        /// </summary>
        [System.ComponentModel.DisplayName("内机G输入信号")]
        public int? In_out_sign_3 { get; set; }
        /// <summary>
        /// 内机W1输入信号
        /// </summary>
        [System.ComponentModel.DisplayName("内机W1输入信号")]
        public int? In_out_sign_4 { get; set; }
        /// <summary>
        /// 内机W2输入信号
        /// </summary>
        [System.ComponentModel.DisplayName("内机W2输入信号")]
        public int? In_out_sign_5 { get; set; }
        /// <summary>
        /// 内机DH输入信号
        /// </summary>
        [System.ComponentModel.DisplayName("内机DH输入信号")]
        public int? In_out_sign_6 { get; set; }
        /// <summary>
        /// 快检标志
        /// </summary>
        [System.ComponentModel.DisplayName("快检标志")]
        public int? Quick_system { get; set; }
        /// <summary>
        /// 内风机1运行档位
        /// </summary>
        [System.ComponentModel.DisplayName("内风机1运行档位")]
        public int? Idu_fan_run_windscreen1 { get; set; }
        /// <summary>
        /// 内风机1运行风速
        /// </summary>
        [System.ComponentModel.DisplayName("内风机1运行风速")]
        public double? Idu_fan_run_speed1 { get; set; }
        /// <summary>
        /// 内风机2运行档位
        /// </summary>
        [System.ComponentModel.DisplayName("内风机2运行档位")]
        public int? Idu_fan_run_windscreen2 { get; set; }
        /// <summary>
        /// 内风机2运行风速
        /// </summary>
        [System.ComponentModel.DisplayName("内风机2运行风速")]
        public double? Idu_fan_run_speed2 { get; set; }
        /// <summary>
        /// 内机电加热档位
        /// </summary>
        [System.ComponentModel.DisplayName("内机电加热档位")]
        public int? Electric_heating_gear { get; set; }
        /// <summary>
        /// T1回风温度
        /// </summary>
        [System.ComponentModel.DisplayName("T1回风温度")]
        public double? T1_wind_temperature { get; set; }
        /// <summary>
        /// T2蒸发器出口温度
        /// </summary>
        [System.ComponentModel.DisplayName("T2蒸发器出口温度")]
        public double? T2_evaporimeter_temperature { get; set; }
        /// <summary>
        /// T2B盘管换热温度
        /// </summary>
        [System.ComponentModel.DisplayName("T2B盘管换热温度")]
        public double? T2_coiler_temperature { get; set; }
        /// <summary>
        /// Ts设定温度
        /// </summary>
        [System.ComponentModel.DisplayName("Ts设定温度")]
        public double? Ts_setting_temperature { get; set; }
        /// <summary>
        /// 内风机1功率
        /// </summary>
        [System.ComponentModel.DisplayName("内风机1功率")]
        public double? Idu_fan_power1 { get; set; }
        /// <summary>
        /// 内风机2功率
        /// </summary>
        [System.ComponentModel.DisplayName("内风机2功率")]
        public double? Idu_fan_power2 { get; set; }
        /// <summary>
        /// 内风机1模块温度
        /// </summary>
        [System.ComponentModel.DisplayName("内风机1模块温度")]
        public int? Idu_fan_module_temperature1 { get; set; }
        /// <summary>
        /// 内风机2模块温度
        /// </summary>
        [System.ComponentModel.DisplayName("内风机2模块温度")]
        public int? Idu_fan_module_temperature2 { get; set; }
        /// <summary>
        /// 内风机1相电流
        /// </summary>
        [System.ComponentModel.DisplayName("内风机1相电流")]
        public double? Idu_fan_current1 { get; set; }
        /// <summary>
        /// 内风机2相电流
        /// </summary>
        [System.ComponentModel.DisplayName("内风机2相电流")]
        public double? Idu_fan_current2 { get; set; }
        /// <summary>
        /// PFC_IGBT温度
        /// </summary>
        [System.ComponentModel.DisplayName("PFC_IGBT温度")]
        public int? PFC_IGBT_temperature { get; set; }
        /// <summary>
        /// 内机系统故障码
        /// </summary>
        [System.ComponentModel.DisplayName("内机系统故障码")]
        public string Idu_fault { get; set; }
        /// <summary>
        /// 内风机1驱动故障
        /// </summary>
        [System.ComponentModel.DisplayName("内风机1驱动故障")]
        public int? Idu_fan_drive_fault1 { get; set; }
        /// <summary>
        /// 内风机2驱动故障
        /// </summary>
        [System.ComponentModel.DisplayName("内风机2驱动故障")]
        public int? Idu_fan_drive_fault2 { get; set; }
        /// <summary>
        /// 内风机1代号
        /// </summary>
        [System.ComponentModel.DisplayName("内风机1代号")]
        public double? Idu_fan_symbol1 { get; set; }
        /// <summary>
        /// 内风机2代号
        /// </summary>
        [System.ComponentModel.DisplayName("内风机2代号")]
        public double? Idu_fan_symbol2 { get; set; }
        /// <summary>
        /// 外机能力
        /// </summary>
        [System.ComponentModel.DisplayName("外机能力")]
        public int? Ability { get; set; }
        /// <summary>
        /// 内机机型号
        /// </summary>
        [System.ComponentModel.DisplayName("内机机型号")]
        public int? Idu_Model_version { get; set; }
        /// <summary>
        /// 内机主控程序版本
        /// </summary>
        [System.ComponentModel.DisplayName("内机主控程序版本")]
        public int? Idu_Major_version { get; set; }
        /// <summary>
        /// 内机驱动程序版本
        /// </summary>
        [System.ComponentModel.DisplayName("内机驱动程序版本")]
        public int? Idu_Drive_version { get; set; }
        /// <summary>
        /// 内机设备地址
        /// </summary>
        public int DeviceAddress { get; set; } = 0;
    }
}
