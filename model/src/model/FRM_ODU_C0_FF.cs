/*
 * Holds one snapshot of an outdoor unit's running data as a flat set of auto-properties with no
 * logic, beyond what it inherits from BaseEntity. The data covers run mode, Y, B and W signal
 * values, status flags (start complete, oil return, defrost end, forced mode, quick check) and
 * on/off flags for the four-way valve, crankcase and chassis heaters, SV1, SV2 and two
 * constant-speed compressors. It also covers target and running frequency of two inverter
 * compressors, and two outdoor fans and expansion valves. Temperatures, pressures, voltages,
 * power, current, faults, codes, test mode, capacity and versions complete it. Nullable values
 * read as null when never filled.
 */
namespace model
{
    /// <summary>
    /// Suffixes 1 and 2 index the first and second compressor, outdoor fan or expansion valve
    /// respectively. Frequencies, fan gears, module and PFC_IGBT temperatures, drive faults and
    /// versions are int?, while fan speeds, valve openings, the T3, T4, T5 and Th temperatures, Pe
    /// and Pc pressures, voltages, power, current and compressor and fan codes are double?, and
    /// Odu_fault is a string. Every member except DeviceAddress has a DisplayName label.
    /// DeviceAddress is non-nullable and starts at 129 here, unlike the indoor-unit record's 0, so
    /// an instance built without setting it still carries that value.
    /// </summary>
    public class FRM_ODU_C0_FF : BaseEntity
    {
        /// <summary>
        /// 外机运行模式
        /// </summary>
        [System.ComponentModel.DisplayName("外机运行模式")]
        public int? Run_mode { get; set; }
        /// <summary>
        /// 外机Y输入信号
        /// </summary>
        [System.ComponentModel.DisplayName("外机Y输入信号")]
        public int? In_out_sign_Y { get; set; }
        /// <summary>
        /// 外机B输入信号
        /// </summary>
        [System.ComponentModel.DisplayName("外机B输入信号")]
        public int? In_out_sign_B { get; set; }
        /// <summary>
        /// 外机W输出信号
        /// </summary>
        [System.ComponentModel.DisplayName("外机W输出信号")]
        public int? In_out_sign_W { get; set; }
        /// <summary>
        /// 启动完成标志
        /// </summary>
        [System.ComponentModel.DisplayName("启动完成标志")]
        public int? Start_system { get; set; }
        /// <summary>
        /// 回油标志
        /// </summary>
        [System.ComponentModel.DisplayName("回油标志")]
        public int? Back_oil_system { get; set; }
        /// <summary>
        /// 化霜结束标志
        /// </summary>
        [System.ComponentModel.DisplayName("化霜结束标志")]
        public int? Frost_finish_system { get; set; }
        /// <summary>
        /// 强制模式标志
        /// </summary>
        [System.ComponentModel.DisplayName("强制模式标志")]
        public int? Mandatory_mode_system { get; set; }
        /// <summary>
        /// 快检标志
        /// </summary>
        [System.ComponentModel.DisplayName("快检标志")]
        public int? Quick_system { get; set; }
        /// <summary>
        /// 四通阀开启标志
        /// </summary>
        [System.ComponentModel.DisplayName("四通阀开启标志")]
        public int? Four_way_valve_Load { get; set; }
        /// <summary>
        /// 曲轴箱电加热开启标志
        /// </summary>
        [System.ComponentModel.DisplayName("曲轴箱电加热开启标志")]
        public int? Electric_heating_of_the_crankcase_Load { get; set; }
        /// <summary>
        /// 底盘电加热开启标志
        /// </summary>
        [System.ComponentModel.DisplayName("底盘电加热开启标志")]
        public int? Electric_chassis_heating_enable_Load { get; set; }
        /// <summary>
        /// SV1开启标志
        /// </summary>
        [System.ComponentModel.DisplayName("SV1开启标志")]
        public int? SV1_load { get; set; }
        /// <summary>
        /// SV2开启标志
        /// </summary>
        [System.ComponentModel.DisplayName("SV2开启标志")]
        public int? SV2_load { get; set; }
        /// <summary>
        /// 定速压缩机1开启标志
        /// </summary>
        [System.ComponentModel.DisplayName("定速压缩机1开启标志")]
        public int? Constant_speed_compressor1_Load { get; set; }
        /// <summary>
        /// 定速压缩机2开启标志
        /// </summary>
        [System.ComponentModel.DisplayName("定速压缩机2开启标志")]
        public int? Constant_speed_compressor2_Load { get; set; }
        /// <summary>
        /// 变频压机1目标频率
        /// </summary>
        [System.ComponentModel.DisplayName("变频压机1目标频率")]
        public int? Frequency_conversion_press_target_rate1 { get; set; }
        /// <summary>
        /// 变频压机1运行频率
        /// </summary>
        [System.ComponentModel.DisplayName("变频压机1运行频率")]
        public int? Frequency_conversion_press_run_rate1 { get; set; }
        /// <summary>
        /// 变频压机2目标频率
        /// </summary>
        [System.ComponentModel.DisplayName("变频压机2目标频率")]
        public int? Frequency_conversion_press_target_rate2 { get; set; }
        /// <summary>
        /// 变频压机2运行频率
        /// </summary>
        [System.ComponentModel.DisplayName("变频压机2运行频率")]
        public int? Frequency_conversion_press_run_rate2 { get; set; }
        /// <summary>
        /// 外风机1运行风挡
        /// </summary>
        [System.ComponentModel.DisplayName("外风机1运行风挡")]
        public int? External_fan_run_windscreen1 { get; set; }
        /// <summary>
        /// 外风机1运行风速
        /// </summary>
        [System.ComponentModel.DisplayName("外风机1运行风速")]
        public double? External_fan_run_speed1 { get; set; }
        /// <summary>
        /// 外风机2运行风挡
        /// </summary>
        [System.ComponentModel.DisplayName("外风机2运行风挡")]
        public int? External_fan_run_windscreen2 { get; set; }
        /// <summary>
        /// 外风机2运行风速
        /// </summary>
        [System.ComponentModel.DisplayName("外风机2运行风速")]
        public double? External_fan_run_speed2 { get; set; }
        /// <summary>
        /// 外机电子膨胀阀1开度
        /// </summary>
        [System.ComponentModel.DisplayName("外机电子膨胀阀1开度")]
        public double? Odu_Exv1 { get; set; }
        /// <summary>
        /// 外机电子膨胀阀2开度
        /// </summary>
        [System.ComponentModel.DisplayName("外机电子膨胀阀2开度")]
        public double? Odu_Exv2 { get; set; }
        /// <summary>
        /// T3冷凝器管温
        /// </summary>
        [System.ComponentModel.DisplayName("T3冷凝器管温")]
        public double? T3_condenser_tube_temperature { get; set; }
        /// <summary>
        /// T4环境温度
        /// </summary>
        [System.ComponentModel.DisplayName("T4环境温度")]
        public double? T4_ambient_temperature { get; set; }
        /// <summary>
        /// T5排气温度
        /// </summary>
        [System.ComponentModel.DisplayName("T5排气温度")]
        public double? T5_delivery_temperature { get; set; }
        /// <summary>
        /// Th回气温度
        /// </summary>
        [System.ComponentModel.DisplayName("Th回气温度")]
        public double? Th_returngas_temperature { get; set; }
        /// <summary>
        /// Pe蒸发压力
        /// </summary>
        [System.ComponentModel.DisplayName("Pe蒸发压力")]
        public double? Pe_evaporation_pressure { get; set; }
        /// <summary>
        /// Pc冷凝压力
        /// </summary>
        [System.ComponentModel.DisplayName("Pc冷凝压力")]
        public double? Pc_condensing_pressure { get; set; }
        /// <summary>
        /// AC电压
        /// </summary>
        [System.ComponentModel.DisplayName("AC电压")]
        public double? Ac_voltage { get; set; }
        /// <summary>
        /// DC电压
        /// </summary>
        [System.ComponentModel.DisplayName("DC电压")]
        public double? Dc_voltage { get; set; }
        /// <summary>
        /// 压缩机1功率
        /// </summary>
        [System.ComponentModel.DisplayName("压缩机1功率")]
        public double? Compressor_power1 { get; set; }
        /// <summary>
        /// 压缩机2功率
        /// </summary>
        [System.ComponentModel.DisplayName("压缩机2功率")]
        public double? Compressor_power2 { get; set; }
        /// <summary>
        /// 压缩机1模块温度
        /// </summary>
        [System.ComponentModel.DisplayName("压缩机1模块温度")]
        public int? Compressor_module_temperature1 { get; set; }
        /// <summary>
        /// 压缩机2模块温度
        /// </summary>
        [System.ComponentModel.DisplayName("压缩机2模块温度")]
        public int? Compressor_module_temperature2 { get; set; }
        /// <summary>
        /// 压机1相电流
        /// </summary>
        [System.ComponentModel.DisplayName("压机1相电流")]
        public double? Compressor_current1 { get; set; }
        /// <summary>
        /// 压机2相电流
        /// </summary>
        [System.ComponentModel.DisplayName("压机2相电流")]
        public double? Compressor_current2 { get; set; }
        /// <summary>
        /// 外风机1功率
        /// </summary>
        [System.ComponentModel.DisplayName("外风机1功率")]
        public double? Externalfan_power1 { get; set; }
        /// <summary>
        /// 外风机2功率
        /// </summary>
        [System.ComponentModel.DisplayName("外风机2功率")]
        public double? Externalfan_power2 { get; set; }
        /// <summary>
        /// 外风机1模块温度
        /// </summary>
        [System.ComponentModel.DisplayName("外风机1模块温度")]
        public int? Externalfan_module_temperature1 { get; set; }
        /// <summary>
        /// 外风机2模块温度
        /// </summary>
        [System.ComponentModel.DisplayName("外风机2模块温度")]
        public int? Externalfan_module_temperature2 { get; set; }
        /// <summary>
        /// 外风机1相电流
        /// </summary>
        [System.ComponentModel.DisplayName("外风机1相电流")]
        public double? Externalfan_current1 { get; set; }
        /// <summary>
        /// 外风机2相电流
        /// </summary>
        [System.ComponentModel.DisplayName("外风机2相电流")]
        public double? Externalfan_current2 { get; set; }
        /// <summary>
        /// PFC_IGBT温度
        /// </summary>
        [System.ComponentModel.DisplayName("PFC_IGBT温度")]
        public int? PFC_IGBT_temperature { get; set; }
        /// <summary>
        /// 外机系统故障码
        /// </summary>
        [System.ComponentModel.DisplayName("外机系统故障码")]
        public string Odu_fault { get; set; }
        /// <summary>
        /// 压机1驱动故障
        /// </summary>
        [System.ComponentModel.DisplayName("压机1驱动故障")]
        public int? Compressor_drive_fault1 { get; set; }
        /// <summary>
        /// 压机2驱动故障
        /// </summary>
        [System.ComponentModel.DisplayName("压机2驱动故障")]
        public int? Compressor_drive_fault2 { get; set; }
        /// <summary>
        /// 外风机1驱动故障
        /// </summary>
        [System.ComponentModel.DisplayName("外风机1驱动故障")]
        public int? Externalfan_drive_fault1 { get; set; }
        /// <summary>
        /// 外风机2驱动故障
        /// </summary>
        [System.ComponentModel.DisplayName("外风机2驱动故障")]
        public int? Externalfan_drive_fault2 { get; set; }
        /// <summary>
        /// 压机1代号
        /// </summary>
        [System.ComponentModel.DisplayName("压机1代号")]
        public double? Compressor_symbol1 { get; set; }
        /// <summary>
        /// 压机2代号
        /// </summary>
        [System.ComponentModel.DisplayName("压机2代号")]
        public double? Compressor_symbol2 { get; set; }
        /// <summary>
        /// 外风机1代号
        /// </summary>
        [System.ComponentModel.DisplayName("外风机1代号")]
        public double? Externalfan_symbol1 { get; set; }
        /// <summary>
        /// 外风机2代号
        /// </summary>
        [System.ComponentModel.DisplayName("外风机2代号")]
        public double? Externalfan_symbol2 { get; set; }
        /// <summary>
        /// 外机测试模式
        /// </summary>
        [System.ComponentModel.DisplayName("外机测试模式")]
        public int? Odu_TestMode { get; set; }
        /// <summary>
        /// 外机能力
        /// </summary>
        [System.ComponentModel.DisplayName("外机能力")]
        public int? Ability { get; set; }
        /// <summary>
        /// 外机机型型号
        /// </summary>
        [System.ComponentModel.DisplayName("外机机型型号")]
        public int? Odu_Model_version { get; set; }
        /// <summary>
        /// 外机主控程序版本
        /// </summary>
        [System.ComponentModel.DisplayName("外机主控程序版本")]
        public int? Odu_Major_version { get; set; }
        /// <summary>
        /// 外机驱动程序版本
        /// </summary>
        [System.ComponentModel.DisplayName("外机驱动程序版本")]
        public int? Odu_Drive_version { get; set; }
        /// <summary>
        /// 外机驱动参数版本
        /// </summary>
        [System.ComponentModel.DisplayName("外机驱动参数版本")]
        public int? Driveparam_version { get; set; }
        /// <summary>
        /// 设备地址
        /// </summary>
        public int DeviceAddress { get; set; } = 129;
    }
}
