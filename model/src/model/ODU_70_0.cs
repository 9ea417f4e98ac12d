/*
 * Holds one decoded parameter page (page 0) of an outdoor-unit message. The page opens with an
 * eight-field header naming the target and source device, followed by status flags, modes,
 * temperatures and counters. Plain values are nullable ints or doubles and bools behind
 * pass-through properties, so an unset number reads as null rather than zero and an unset bool
 * reads false. Fields typed object are assigned only in setters that turn the incoming value into
 * an int with ToInt and cast it to a specific enum, so once set they hold a boxed enum and before
 * that they hold null. No property checks ranges or depends on the order of assignment.
 */
using backend.enums;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;
using util;
using static model.CommonEnum;

namespace model
{
    /// <summary>
    /// 主机0号参数信息
    /// </summary>
    public class ODU_70_0 : BaseEntity
    {
        #region 页头
        //目标设备的特征地址
        private int? target_device_address;
        //目标设备的系统地址（整合个两个字节  ）
        private int? target_system_address;
        //目标设备的设备类型
        private int? target_device_type;
        //原始设备的特征地址
        private int? original_device_address;
        //原始设备的系统地址（整合个两个字节  ）
        private int? original_system_address;
        //原始设备的设备类型
        private int? original_device_type;
        //接下来的数据长度
        private int? page_length;
        //当前参数页数
        private int? parameter_page;
        #endregion
        /// <summary>
        /// Header properties store whatever they are given, with no check that Parameter_page is 0
        /// or that Page_length matches the fields that were filled.
        /// </summary>
        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Target_device_type { get => target_device_type; set => target_device_type = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Original_device_type { get => original_device_type; set => original_device_type = value; }
        /// <summary>
        /// Page_length and Parameter_page stay null until assigned, which lets a reader tell a
        /// header that was never filled from one that carries a zero.
        /// </summary>
        public int? Page_length { get => page_length; set => page_length = value; }
        public int? Parameter_page { get => parameter_page; set => parameter_page = value; }

        //机组是否在线（共4个连通情况）
        private bool is_odu_online_0;
        /// <summary>
        /// The online flags 0 to 3 default to false, so a page that never sets them reports every
        /// connection as offline.
        /// </summary>
        private bool is_odu_online_1;
        private bool is_odu_online_2;
        private bool is_odu_online_3;
        /// <summary>
        /// Each error flag shares its index with the online flag of the same number, pairing
        /// is_odu_error_2 with is_odu_online_2; the class does not link a pair's values to each
        /// other.
        /// </summary>
        private bool is_odu_error_0;
        private bool is_odu_error_1;
        private bool is_odu_error_2;
        private bool is_odu_error_3;
        //机组实际运行模式
        private object real_run_mode;
        //特种工况下运行状态
        private object run_mode;
        /// <summary>
        /// heat_change_state and open_count keep raw ints with no enum applied, unlike the
        /// object-typed fields around them.
        /// </summary>
        private int? heat_change_state;
        private int? open_count;
        /// <summary>
        /// 模式优先级标识
        /// </summary>
        private bool mode_prior_sign;
        /// <summary>
        /// cold_forbid and heat_forbid are set independently, and neither is tied by this class to
        /// mode_prior or mode_prior_sign.
        /// </summary>
        private bool cold_forbid;
        private bool heat_forbid;
        /// <summary>
        /// mode_prior holds a boxed ModePriorityEnum once Mode_prior is assigned and null before
        /// that.
        /// </summary>
        private object mode_prior;
        private bool is_backup_no_satisfy;
        private bool clear_current_error;
        private bool is_idu_show_odu_error;
        /// <summary>
        /// power_bus, power_sign and force_open_sign are filled only through enum-casting setters
        /// (BusTypeEnum, AbilitySignalEnum, OpenSignalEnum), so a reader should test for null
        /// before casting back.
        /// </summary>
        private object power_bus;
        private object power_sign;
        private object force_open_sign;
        /// <summary>
        /// over_high_voltage through over_odu_set keep plain int values; no enum is applied, so
        /// interpreting each number is left to the code that reads them.
        /// </summary>
        private int? over_high_voltage;
        private int? over_low_voltage;
        private int? frequent_open;
        private object compressor_open_sign;
        private int? forbid_open;
        private int? other_heat_source;
        private int? over_exhaust_temperature;
        private int? over_odu_set;
        private int? idu_heat_switch;
        /// <summary>
        /// over_heat_normal receives an OverHeatEnum through Over_heat_normal.
        /// </summary>
        private object over_heat_normal;
        /// <summary>
        /// The three vip_* fields are plain ints and are not combined with special_mode or run_mode
        /// anywhere in this class.
        /// </summary>
        private int? vip_auto_mode;
        private int? vip_nocheck_mode;
        private int? vip_mode;
        /// <summary>
        /// special_mode is reached only through Special_mode1, while the property named
        /// Special_mode reads and writes run_mode.
        /// </summary>
        private int? special_mode;//机组强制特种功能，给界面显示使用
        private int? special_mode_stage;
        private int? start_up_stage;

        /// <summary>
        /// 机组开机阶段
        /// </summary>
        public int? Start_up_stage
        {
            // Returns the stored stage unchanged, or null until a value is assigned.
            get
            {
                return start_up_stage;
            }
            set
            {
                start_up_stage = value;
            }
        }


        /// <summary>
        /// start_up_type is cast to OduRunModelEnum by its setter, the same enum Special_mode
        /// applies to run_mode, so the two can be compared directly.
        /// </summary>
        private object start_up_type; // 机组开机类型
        /// <summary>
        /// ft through tPMin are nullable doubles stored exactly as assigned, with no scaling, unit
        /// change or rounding in this class.
        /// </summary>
        private double? ft;
        private double? teMin;
        private double? tcMax;
        private double? max_exhaust_temperature;
        private double? outside_temperature;
        private double? min_over_heat;
        private double? des_over_heat;
        private double? des_over_cold;
        private double? tcs;
        private double? tes;
        private double? t2B;
        private double? tPMin;
        /// <summary>
        /// backup_run_time is a plain int count, while backup_run_type and backup_run_state become
        /// SystemBackupTypeEnum and BackupRunStatusEnum through their setters.
        /// </summary>
        private int? backup_run_time;
        private object backup_run_type;
        private object backup_run_state;
        /// <summary>
        /// is_special_idu_run is an int rather than a bool, so it can hold values other than 0 and
        /// 1.
        /// </summary>
        private int? is_special_idu_run;
        /// <summary>
        /// data_recorder, is_refrigerant_leaks, waterway_anti_freeze and is_devcie_number_match all
        /// go through CommonYesEnum, whereas waterway_opening and waterway_calefaction use
        /// SwitchEnum.
        /// </summary>
        private object data_recorder;
        private object is_refrigerant_leaks;
        /// <summary>
        /// cut_off_action, special_action_address and special_action are plain ints; the address is
        /// stored without being checked against any device list.
        /// </summary>
        private int? cut_off_action;
        private int? special_action_address;
        private int? special_action;
        private object waterway_anti_freeze;
        private object waterway_opening;
        private object waterway_calefaction;
        private object anti_freeze_cream;
        /// <summary>
        /// refrigerant_sensor_failure keeps the whole int of detail bits, so any test of individual
        /// bits is done by the code that reads it.
        /// </summary>
        private int? refrigerant_sensor_failure;
        /// <summary>
        /// t2avg_control takes SpecialT2ControlFlagEnum and dR_run_state takes DrRunStateEnum in
        /// their setters.
        /// </summary>
        private object t2avg_control;
        private object dR_run_state;
        /// <summary>
        /// sys_cold_power, sys_heat_power, sys_heat_power_ordinary, hydrops1 to hydrops3 and
        /// enthalpy_injection_signal all pass through CommonOpenEnum in their setters.
        /// </summary>
        private object sys_cold_power;
        private object sys_heat_power;
        private object sys_heat_power_ordinary;
        private object hydrops1;
        private object hydrops2;
        private object hydrops3;
        private object enthalpy_injection_signal;
        private object is_devcie_number_match;
        /// <summary>
        /// dSHMax and dSHSMax are nullable doubles exposed as DSHMax and DSHSMax with no
        /// conversion.
        /// </summary>
        private double? dSHMax;
        private double? dSHSMax;

        /// <summary>
        /// 机组开机类型
        /// </summary>
        public object Start_up_type { get
            {
                // Returns the boxed OduRunModelEnum stored by the setter, or null if it was never
                // set, so callers that cast the result must allow for null.
                return start_up_type;
            }
            set
            {
                // The value is converted to an int by ToInt and then cast. A C# enum cast accepts
                // any int, so a number with no named member is stored as well; for example, 99 is
                // kept as (OduRunModelEnum)99.
                start_up_type = (OduRunModelEnum)value.ToInt();
            }
        }
        
        /// <summary>
        /// 机组实际运行模式
        /// </summary>
        public object Real_run_mode { get
            {
                return real_run_mode;
            } 
            set {
                // Uses the same pattern with RunModeEnum. Because the property type is object, the
                // compiler accepts any argument, and whether it can be stored depends only on what
                // ToInt does with it.
                real_run_mode = (RunModeEnum)value.ToInt();
            }
        }
        /// <summary>
        /// 特种工况下运行状态
        /// </summary>
        public object Special_mode
        {
            get
            {
                return run_mode;
            }
            set
            {
                // Stores into run_mode as OduRunModelEnum; the int field special_mode is left
                // untouched by this setter.
                run_mode = (OduRunModelEnum)value.ToInt();
            }
        }

        //机组是否在线（共4个连通情况）
        public bool Is_odu_online_0 { get => is_odu_online_0; set => is_odu_online_0 = value; }
        /// <summary>
        /// The online and error properties are index-aligned with their fields and pass bools
        /// through unchanged.
        /// </summary>
        public bool Is_odu_online_1 { get => is_odu_online_1; set => is_odu_online_1 = value; }
        public bool Is_odu_online_2 { get => is_odu_online_2; set => is_odu_online_2 = value; }
        public bool Is_odu_online_3 { get => is_odu_online_3; set => is_odu_online_3 = value; }
        public bool Is_odu_error_0 { get => is_odu_error_0; set => is_odu_error_0 = value; }
        public bool Is_odu_error_1 { get => is_odu_error_1; set => is_odu_error_1 = value; }
        public bool Is_odu_error_2 { get => is_odu_error_2; set => is_odu_error_2 = value; }
        public bool Is_odu_error_3 { get => is_odu_error_3; set => is_odu_error_3 = value; }
        /// <summary>
        /// Heat_change_state and Open_count pass ints through without conversion.
        /// </summary>
        public int? Heat_change_state { get => heat_change_state; set => heat_change_state = value; }
        public int? Open_count { get => open_count; set => open_count = value; }

        /// <summary>
        /// 模式优先级标识
        /// </summary>
        public bool Mode_prior_sign { get => mode_prior_sign; set => mode_prior_sign = value; }
        /// <summary>
        /// Cold_forbid and Heat_forbid pass bools straight through, so both can be true at the same
        /// time.
        /// </summary>
        public bool Cold_forbid { get => cold_forbid; set => cold_forbid = value; }
        public bool Heat_forbid { get => heat_forbid; set => heat_forbid = value; }
        public object Mode_prior { 
            get
            {
                return mode_prior;
            }
            set {
                // Once set, the stored value is a boxed ModePriorityEnum, so calling Equals on it
                // with a boxed int of the same number returns false; compare against the enum type
                // instead.
                mode_prior = (ModePriorityEnum)value.ToInt();
            }
        }
        /// <summary>
        /// if（不满足备份）
        /// </summary> 
        public bool Is_backup_no_satisfy { get => is_backup_no_satisfy; set => is_backup_no_satisfy = value; }
    
        /// <summary>
        /// 清除当前故障
        /// </summary>
        public bool Clear_current_error { get => clear_current_error; set => clear_current_error = value; }
     
        /// <summary>
        /// Is_idu_show_odu_error is a plain bool pass-through.
        /// </summary>
        public bool Is_idu_show_odu_error { get => is_idu_show_odu_error; set => is_idu_show_odu_error = value; }
        /// <summary>
        /// Power_bus and Power_sign use the same ToInt-then-cast pattern in expression-bodied
        /// setters, and their getters return null until assigned.
        /// </summary>
        public object Power_bus { get => power_bus; set => power_bus = (BusTypeEnum)value.ToInt(); }
        public object Power_sign { get => power_sign; set => power_sign = (AbilitySignalEnum)value.ToInt(); }
        public object Force_open_sign { 
            get
            {
                return force_open_sign;
            }
            set {
                // Stores OpenSignalEnum; as with the other enum casts, any int is accepted even if
                // it names no member.
                force_open_sign = (OpenSignalEnum)value.ToInt();
            } 
        }
        /// <summary>
        /// Over_high_voltage, Over_low_voltage and Frequent_open store ints unchanged.
        /// </summary>
        public int? Over_high_voltage { get => over_high_voltage; set => over_high_voltage = value; }
        public int? Over_low_voltage { get => over_low_voltage; set => over_low_voltage = value; }
        public int? Frequent_open { get => frequent_open; set => frequent_open = value; }

        /// <summary>
        /// 接受主板启停标识，用于处理和保护部分功能
        /// </summary>
        public object Compressor_open_sign { 
            get
            {
                return compressor_open_sign;
            } 
            set {
                // Converts to CompressStartSignalEnum in the same way as the other enum-backed
                // properties.
                compressor_open_sign = (CompressStartSignalEnum)value.ToInt(); } }
        /// <summary>
        /// Forbid_open through Idu_heat_switch store ints unchanged.
        /// </summary>
        public int? Forbid_open { get => forbid_open; set => forbid_open = value; }
        public int? Other_heat_source { get => other_heat_source; set => other_heat_source = value; }
        public int? Over_exhaust_temperature { get => over_exhaust_temperature; set => over_exhaust_temperature = value; }
        public int? Over_odu_set { get => over_odu_set; set => over_odu_set = value; }
        public int? Idu_heat_switch { get => idu_heat_switch; set => idu_heat_switch = value; }
        public object Over_heat_normal { get
            {
                return over_heat_normal;
            } 
            set {
                // Stores OverHeatEnum; the getter returns null until this setter has run.
                over_heat_normal = (OverHeatEnum)value.ToInt();
            }
        }
        public int? Vip_auto_mode { get => vip_auto_mode; set => vip_auto_mode = value; }
        public int? Vip_nocheck_mode { get => vip_nocheck_mode; set => vip_nocheck_mode = value; }
        public int? Vip_mode { get => vip_mode; set => vip_mode = value; }
        /// <summary>
        /// Special_mode1 is the only accessor for the int special_mode and keeps the value as
        /// given, whereas Special_mode converts its value to OduRunModelEnum and writes it into
        /// run_mode.
        /// </summary>
        public int? Special_mode1 { get => special_mode; set => special_mode = value; }
        /// <summary>
        /// 特种工况阶段
        /// </summary>
        public int? Special_mode_stage { get => special_mode_stage; set => special_mode_stage = value; }

        /// <summary>
        /// Ft through Tes are double pass-throughs that apply no scaling.
        /// </summary>
        public double? Ft { get => ft; set => ft = value; }
        public double? TeMin { get => teMin; set => teMin = value; }
        public double? TcMax { get => tcMax; set => tcMax = value; }
        public double? Max_exhaust_temperature { get => max_exhaust_temperature; set => max_exhaust_temperature = value; }
        public double? Outside_temperature { get => outside_temperature; set => outside_temperature = value; }
        public double? Min_over_heat { get => min_over_heat; set => min_over_heat = value; }
        public double? Des_over_heat { get => des_over_heat; set => des_over_heat = value; }
        public double? Des_over_cold { get => des_over_cold; set => des_over_cold = value; }
        public double? Tcs { get => tcs; set => tcs = value; }
        public double? Tes { get => tes; set => tes = value; }

        /// <summary>
        /// 室内机最大温度
        /// </summary>
        public double? T2B { get => t2B; set => t2B = value; }

        /// <summary>
        /// 防冻保护温度
        /// </summary>
        public double? TPMin { get => tPMin; set => tPMin = value; }

        /// <summary>
        /// 备用机组开机次数统计
        /// </summary>
        public int? Backup_run_time { get => backup_run_time; set => backup_run_time = value; }

        /// <summary>
        /// 备用运行类型
        /// </summary>
        public object Backup_run_type {
            get
            {
                return backup_run_type;
            } 
            set
            {
                // Stores SystemBackupTypeEnum, which is a different enum from the one
                // Backup_run_state uses.
                backup_run_type = (SystemBackupTypeEnum)value.ToInt();
            }
        
        }

        /// <summary>
        /// 备用运行状态
        /// </summary>
        public object Backup_run_state {
            get
            {
                return backup_run_state;
            } 
            set
            {
                // Stores BackupRunStatusEnum, so a reader must unbox the value as that enum and
                // not as SystemBackupTypeEnum.
                backup_run_state = (BackupRunStatusEnum)value.ToInt();
            }
        }

        /// <summary>
        /// 是否在运行特种在线设备
        /// </summary>
        public int? Is_special_idu_run { get => is_special_idu_run; set => is_special_idu_run = value; }

        /// <summary>
        /// 数据记录仪状态
        /// </summary>
        public object Data_recorder { get => data_recorder; set => data_recorder = (CommonYesEnum)value.ToInt(); }

        /// <summary>
        /// 制冷剂泄漏状态
        /// </summary>
        public object Is_refrigerant_leaks { get => is_refrigerant_leaks; set => is_refrigerant_leaks = (CommonYesEnum)value.ToInt(); }

        /// <summary>
        /// (特种机组,验证动作函数使用)
        /// 执行此特殊机组的截止动作
        /// </summary> 
        public int? Cut_off_action { get => cut_off_action; set => cut_off_action = value; }

        /// <summary>
        /// 当前特种机组影响的室内机地址
        /// </summary>
        public int? Special_action_address { get => special_action_address; set => special_action_address = value; }

        /// <summary>
        /// 当前执行特种功能编码（在线特种功能）
        /// </summary>
        public int? Special_action { get => special_action; set => special_action = value; }

        /// <summary>
        /// 水路防冻标识，
        /// </summary>
        public object Waterway_anti_freeze { get => waterway_anti_freeze; set =>waterway_anti_freeze = (CommonYesEnum)value.ToInt(); }

        /// <summary>
        /// 水路开启状态，用于开泵
        /// </summary>
        public object Waterway_opening { get => waterway_opening; set => waterway_opening =(SwitchEnum)value.ToInt(); }

        /// <summary>
        /// 水路升温状态，用于开泵
        /// </summary>
        public object Waterway_calefaction { get => waterway_calefaction; set => waterway_calefaction = (SwitchEnum)value.ToInt(); }

        /// <summary>
        ///防冻液标标识
        /// </summary>
        public object Anti_freeze_cream { get => anti_freeze_cream; set => anti_freeze_cream = (AntiFreezeWayEnum)value.ToInt(); }

        /// <summary>
        /// 特种T2控制标识
        /// </summary>
        public object T2avg_control { get => t2avg_control; set => t2avg_control = (SpecialT2ControlFlagEnum)value.ToInt(); }

        /// <summary>
        /// 制冷剂传感器故障详细位
        /// </summary>
        public int? Refrigerant_sensor_failure { get => refrigerant_sensor_failure; set => refrigerant_sensor_failure = value; }

        /// <summary>
        /// 采样周期的实际SH最大值
        /// </summary>
        public double? DSHMax { get => dSHMax; set => dSHMax = value; }

        /// <summary>
        ///  采样周期的实际SH计算值最大值
        /// </summary>
        public double? DSHSMax { get => dSHSMax; set => dSHSMax = value; }

        /// <summary>
        /// 制冷大功率
        /// </summary>
        public object Sys_cold_power { get => sys_cold_power; set => sys_cold_power = (CommonOpenEnum)value.ToInt(); }

        /// <summary>
        /// 制热大功率
        /// </summary>
        public object Sys_heat_power { get => sys_heat_power; set => sys_heat_power = (CommonOpenEnum)value.ToInt(); }

        /// <summary>
        /// 制热大功率略过
        /// </summary>
        public object Sys_heat_power_ordinary { get => sys_heat_power_ordinary; set => sys_heat_power_ordinary = (CommonOpenEnum)value.ToInt(); }

        /// <summary>
        /// 需求响应状态
        /// </summary>
        public object DR_run_state { get => dR_run_state; set => dR_run_state = (DrRunStateEnum)value.ToInt(); }

        /// <summary>
        /// 水箱水位感应1
        /// </summary>
        public object Hydrops1 { get => hydrops1; set => hydrops1 = (CommonOpenEnum)value.ToInt(); }

        /// <summary>
        /// 水箱水位感应2
        /// </summary>
        public object Hydrops2 { get => hydrops2; set => hydrops2 = (CommonOpenEnum)value.ToInt(); }

        /// <summary>
        /// 水箱水位感应3
        /// </summary>
        public object Hydrops3 { get => hydrops3; set => hydrops3 = (CommonOpenEnum)value.ToInt(); }

        /// <summary>
        /// 房修补气标
        /// </summary>
        public object Enthalpy_injection_signal { get => enthalpy_injection_signal; set => enthalpy_injection_signal = (CommonOpenEnum)value.ToInt(); }

        /// <summary>
        ///  室内机和主板上电，室内机不断网的情况下无故复位，记录无标识
        /// </summary>
        public object Is_devcie_number_match { get => is_devcie_number_match; set => is_devcie_number_match = (CommonYesEnum)value.ToInt(); }
    }
}
