/*
 * Holds one flat record of device parameters: addresses and types for a target device and an
 * original device, page values, temperature limits, lock flags, and many numeric options. Numeric
 * settings are int? or double?, so a setting that was never assigned reads as null rather than 0.
 * Flag-like settings are stored as object, and their setters convert the incoming value to a
 * specific enum type, so the getters return that enum boxed as object. No setter checks a range or
 * depends on another property, and the properties can be set in any order.
 */
using System.Security.Cryptography;
using util;

namespace model
{
    public class Ordinary_IDU_2e_1 : BaseEntity
    {
        #region 字段定义
        // 基本设备信息
        private int? target_device_address;
        private int? target_system_address;
        private int? target_device_type;
        private int? original_device_address;
        private int? original_system_address;
        private int? original_device_type;
        /// <summary>
        /// The page fields are stored exactly as given. Nothing relates page_length to
        /// parameter_page, and an unassigned page reads as null, not 0.
        /// </summary>
        private int? page_length;
        private int? parameter_page;
        /// <summary>
        /// idu_mode_support is a single int?, while the per-mode support flags below are separate
        /// object fields. This class never derives one from the other, so a caller that sets both
        /// must keep them consistent.
        /// </summary>
        private int? idu_mode_support;
        /// <summary>
        /// Each support flag is written only through a setter that casts to
        /// CommonEnum.CommonYesEnum. After an assignment the field holds that enum boxed as object;
        /// before any assignment it is null.
        /// </summary>
        private object is_support_cooling;
        private object is_support_heat;
        private object is_support_xeransis;
        private object is_support_fresh;
        private object is_support_supply_air;
        private object is_support_supply_warm;
        private object is_support_auto;
        /// <summary>
        /// Group and binding values are plain int?. A null here means the setting was never
        /// assigned or was cleared, because the setters pass null through unchanged.
        /// </summary>
        private int? idu_group;
        private int? binding_mid_addr;
        private int? binding_mid_num;

        // 温度控制相关
        private double? heat_temp_up_lock;
        private double? heat_temp_down_lock;
        private double? cool_temp_up_lock;
        private double? cool_temp_down_lock;
        private double? cool_temp_down;
        private double? heat_temp_up;

        // 防冷风
        private int? air_outlet_anti_cold_temp;

        // 场景类型
        private int? scene_type;

        // 锁定相关
        private object idu_lock_mode;
        private object idu_lock;
        private object auto_lock;
        private int? wind_speed_lock;
        private int? switch_lock;
        private int? lock_up_down_wind;
        private int? lock_left_right_wind;
        private object wire_control_lock;
        private object remote_control_lock;
        private object wire_temp_key_lock;
        private object wire_mode_key_lock;

        // 电加热
        private double? electric_heat_t4;

        // 绑定关系
        private int? bind_link_addr;
        private int? link_mode_set;
        private int? link_auto_mode;

        // 风速和风向
        private int? wind_speed_gear;
        private int? wind_speed_auto;
        private int? idu_static_pressure;
        private int? auto_mode_D2;
        private int? auto_switch_time;

        // 温度补偿
        private int? heat_temp_compen;
        private int? cool_temp_compen;

        // 停机延时
        private int? termal_stop_time;
        private int? heat_stop_speed;

        // 滤网提醒
        private int? filter_reminder_time;
        private int? filter_reminder_set;
        private int? powerdown_memory;
        private int? remote_switch_choose;
        private int? board_lighting_sel;
        private int? temp_type;
        private int? constant_air_sel;
        private int? pqe_protocol;
        private int? control_type;
        private int? control_num;
        private int? remote_switch_time;
        private int? self_clean_time;
        private int? sterilize_sel;
        private int? pm25_work_mode;
        private int? human_sel;
        private int? agreement_type;
        private int? idu_CutOff_set;
        private int? idu_beep;
        private int? setBack_enable;
        private int? idu_mpc_enable;
        private int? pm25_choose;
        private int? ide_load_alarm_logic;
        private int? heat_standby_opening;
        private int? shutdown_delay_time;
        private int? wire_control_limit;
        private int? autoDry_enable;
        private int? ceiling_blowing;
        private int? anti_condensation;
        private int? mlink;
        private int? idu_cc_sel;
        private int? is_conflic_wind_heat;
        private int? idu_heat_recovery_type;
        private int? cool_auto_up_wind;
        private int? heat_auto_up_wind;
        private int? cool_standby;
        private int? heat_standby;
        private double? anti_cold_temp;
        private int? hcho_choose;
        private int? link_function_sel;
        private int? pressure_switch_sel;
        private int? co2_sensor_sel;
        private int? setback_heat_sel;
        private int? human_temp_set;
        private int? human_time;
        private int? electric_temp_close_t2;
        private int? electric_temp_open_t1;
        private int? auxh_temp_close_t4;
        private int? auxh_temp_open_t3;
        private double? defend_hot_wind_temp;
        private double? idu_weight_factor;
        private double? hotel_card_set_temp;
        private int? dehumid_standby;
        private int? idu_cool_standby;
        private int? high_patio_repair;
        private int? on_site_correction;
        private int? el_use_heat_cotorl;
        private int? warmup_temp_T4_PreH;
        private int? leave_mode;
        private int? valve_set;
        private int? independent_swing1;
        private int? independent_swing2;
        private int? independent_swing3;
        private int? independent_swing4;
        private double? electric_temp_DT1_AUX;
        private double? leave_higt_limit;
        private double? leave_low_limit;
        private int? smart_panel_height;
        private int? mold_fan_run_time;
        private int? idu_humidifier_addr;
        private int? idu_humidifier_num;
        private int? idu_DT1_Deh;
        /// <summary>
        /// Every field from here through dual_heat_source is written only through a setter that
        /// casts to CommonEnum.CommonOpenEnum. Once assigned, each one can be cast back to that
        /// enum by readers.
        /// </summary>
        private object fan_status_point;
        private object run_point;
        private object axheat_control;
        private object fault_feedback;
        private object humidify_control_point;
        private object unhumidify_control_point;
        private object warm_control;
        private object other_heat_source;
        private object idu_cool_operation_point;
        private object idu_heat_operation_point;
        private object idu_human_status;
        private object idu_defrost;
        private object economizer;
        private object dual_heat_source;
        /// <summary>
        /// The idu_mpc levels and the static pressure difference are plain int?. They are not
        /// enum-backed, even though they sit next to the status points.
        /// </summary>
        private int? idu_mpc_cool_level;
        private int? idu_mpc_heat_level;
        private int? idu_static_pressure_diff;
        private double? idu_oil_return_open;
        private int? area_set;
        /// <summary>
        /// pressure_mode and is_fan_enable are also object fields. Their setters convert to
        /// PressureModeEnum and to CommonEnum.CommonYesEnum respectively, not to the Open enum used
        /// by the fields above.
        /// </summary>
        private object pressure_mode;
        private object is_fan_enable;
        private int? is_link_function;

        /// <summary>
        /// Holds an IduAddressSetWayEnum after assignment. The fields that follow in this block are
        /// plain numeric values again.
        /// </summary>
        private object set_idu_address_way;
        private int? cool_temperature_difference;
        private int? heat_temperature_difference;
        private int? remote_off_activate;
        private int? idu_conflict_setting;
        private int? remote_shutdown_status;
        /// <summary>
        /// Backs both Heating_mode_selection and Heating_mode_selection1, so the two properties
        /// always read the same value.
        /// </summary>
        private int? heating_mode_selection;
        private int? heat_source_delay_set;
        private int? exhaust_fan_interval_start;
        /// <summary>
        /// The set-temperature limits are double?. They are not compared with each other or with
        /// the heat/cool lock limits above.
        /// </summary>
        private double? set_temperature_upper_limit;
        private double? set_temperature_lower_limit;

        #endregion

        #region 属性
        // 基本设备信息
        public int? Target_device_address
        {
            get => target_device_address;
            set => target_device_address = value;
        }

        /// <summary>
        /// Like every int? and double? property in this class, the setter stores the value
        /// unchanged. Writing null clears the setting, and any out-of-range number is kept as
        /// given.
        /// </summary>
        public int? Target_system_address
        {
            get => target_system_address;
            set => target_system_address = value;
        }

        public int? Target_device_type
        {
            get => target_device_type;
            set => target_device_type = value;
        }

        public int? Original_device_address
        {
            get => original_device_address;
            set => original_device_address = value;
        }

        public int? Original_system_address
        {
            get => original_system_address;
            set => original_system_address = value;
        }

        public int? Original_device_type
        {
            get => original_device_type;
            set => original_device_type = value;
        }

        public int? Page_length
        {
            get => page_length;
            set => page_length = value;
        }

        public int? Parameter_page
        {
            get => parameter_page;
            set => parameter_page = value;
        }

        public int? Idu_mode_support
        {
            get => idu_mode_support;
            set => idu_mode_support = value;
        }


        // 温度控制相关
        public double? Heat_temp_up_lock
        {
            get => heat_temp_up_lock;
            set => heat_temp_up_lock = value;
        }

        /// <summary>
        /// Declared among the temperature properties, although its field is in the device block.
        /// Property order does not follow field order, so pair properties with fields by name, not
        /// by position.
        /// </summary>
        public int? Idu_group
        {
            get => idu_group;
            set => idu_group = value;
        }

        public int? Binding_mid_addr
        {
            get => binding_mid_addr;
            set => binding_mid_addr = value;
        }

        public int? Binding_mid_num
        {
            get => binding_mid_num;
            set => binding_mid_num = value;
        }

        public double? Heat_temp_down_lock
        {
            get => heat_temp_down_lock;
            set => heat_temp_down_lock = value;
        }

        public double? Cool_temp_up_lock
        {
            get => cool_temp_up_lock;
            set => cool_temp_up_lock = value;
        }

        public double? Cool_temp_down_lock
        {
            get => cool_temp_down_lock;
            set => cool_temp_down_lock = value;
        }

        public double? Cool_temp_down
        {
            get => cool_temp_down;
            set => cool_temp_down = value;
        }

        public double? Heat_temp_up
        {
            get => heat_temp_up;
            set => heat_temp_up = value;
        }


        /// <summary>
        /// Unlike the other lock setters, this one first passes the incoming object through ToInt
        /// from util, then casts that result to CommonEnum.CommonYesEnum. Inputs that are not
        /// already the enum are accepted as far as ToInt converts them.
        /// </summary>
        public object Idu_lock_mode
        {
            get => idu_lock_mode;
            set => idu_lock_mode = (CommonEnum.CommonYesEnum)value.ToInt();
        }

        /// <summary>
        /// Casts the incoming object straight to LockModeEnum with no ToInt step. A boxed value of
        /// an unrelated type, such as a string, throws InvalidCastException at assignment, and the
        /// field keeps its old value.
        /// </summary>
        public object Idu_lock
        {
            get => idu_lock;
            set => idu_lock = (LockModeEnum)value;
        }

        /// <summary>
        /// Uses CommonEnum.CommonOpenEnum, while the wire and remote locks below use
        /// CommonEnum.CommonYesEnum. Callers reading locks back must cast each result to the enum
        /// its own setter used.
        /// </summary>
        public object Auto_lock
        {
            get => auto_lock;
            set => auto_lock = (CommonEnum.CommonOpenEnum)value;
        }

        /// <summary>
        /// Although it is grouped with the locks, this property and the next three are int?
        /// pass-throughs with no enum conversion, so any integer is accepted.
        /// </summary>
        public int? Wind_speed_lock
        {
            get => wind_speed_lock;
            set => wind_speed_lock = value;
        }

        public int? Switch_lock
        {
            get => switch_lock;
            set => switch_lock = value;
        }

        public int? Lock_up_down_wind
        {
            get => lock_up_down_wind;
            set => lock_up_down_wind = value;
        }

        public int? Lock_left_right_wind
        {
            get => lock_left_right_wind;
            set => lock_left_right_wind = value;
        }

        /// <summary>
        /// This lock and the three that follow all convert to CommonEnum.CommonYesEnum. The getter
        /// returns that enum boxed, so reading it back means casting the object result to that same
        /// enum.
        /// </summary>
        public object Wire_control_lock
        {
            get => wire_control_lock;
            set => wire_control_lock = (CommonEnum.CommonYesEnum)value;
        }

        public object Remote_control_lock
        {
            get => remote_control_lock;
            set => remote_control_lock = (CommonEnum.CommonYesEnum)value;
        }

        public object Wire_temp_key_lock
        {
            get => wire_temp_key_lock;
            set => wire_temp_key_lock = (CommonEnum.CommonYesEnum)value;
        }

        public object Wire_mode_key_lock
        {
            get => wire_mode_key_lock;
            set => wire_mode_key_lock = (CommonEnum.CommonYesEnum)value;
        }


        public double? Electric_heat_t4
        {
            get => electric_heat_t4;
            set => electric_heat_t4 = value;
        }

        // 绑定关系
        public int? Bind_link_addr
        {
            get => bind_link_addr;
            set => bind_link_addr = value;
        }

        public int? Link_mode_set
        {
            get => link_mode_set;
            set => link_mode_set = value;
        }

        public int? Link_auto_mode
        {
            get => link_auto_mode;
            set => link_auto_mode = value;
        }

        // 风速和风向
        public int? Wind_speed_gear
        {
            get => wind_speed_gear;
            set => wind_speed_gear = value;
        }

        public int? Wind_speed_auto
        {
            get => wind_speed_auto;
            set => wind_speed_auto = value;
        }

        public int? Idu_static_pressure
        {
            get => idu_static_pressure;
            set => idu_static_pressure = value;
        }

        public int? Auto_mode_D2
        {
            get => auto_mode_D2;
            set => auto_mode_D2 = value;
        }

        public int? Auto_switch_time
        {
            get => auto_switch_time;
            set => auto_switch_time = value;
        }

        // 温度补偿
        public int? Heat_temp_compen
        {
            get => heat_temp_compen;
            set => heat_temp_compen = value;
        }

        public int? Cool_temp_compen
        {
            get => cool_temp_compen;
            set => cool_temp_compen = value;
        }

        // 停机延时
        public int? Termal_stop_time
        {
            get => termal_stop_time;
            set => termal_stop_time = value;
        }

        public int? Heat_stop_speed
        {
            get => heat_stop_speed;
            set => heat_stop_speed = value;
        }

        // 滤网提醒
        public int? Filter_reminder_time
        {
            get => filter_reminder_time;
            set => filter_reminder_time = value;
        }

        public int? Filter_reminder_set
        {
            get => filter_reminder_set;
            set => filter_reminder_set = value;
        }

        // 以下是直接将字段转换为属性的情况
        public int? Powerdown_memory
        {
            get => powerdown_memory;
            set => powerdown_memory = value;
        }

        public int? Remote_switch_choose
        {
            get => remote_switch_choose;
            set => remote_switch_choose = value;
        }

        public int? Board_lighting_sel
        {
            get => board_lighting_sel;
            set => board_lighting_sel = value;
        }

        public int? Temp_type
        {
            get => temp_type;
            set => temp_type = value;
        }

        public int? Constant_air_sel
        {
            get => constant_air_sel;
            set => constant_air_sel = value;
        }

        public int? Control_type
        {
            get => control_type;
            set => control_type = value;
        }

        public int? Control_num
        {
            get => control_num;
            set => control_num = value;
        }

        public int? Remote_switch_time
        {
            get => remote_switch_time;
            set => remote_switch_time = value;
        }

        public int? Self_clean_time
        {
            get => self_clean_time;
            set => self_clean_time = value;
        }

        public int? Sterilize_sel
        {
            get => sterilize_sel;
            set => sterilize_sel = value;
        }

        public int? Pm25_work_mode
        {
            get => pm25_work_mode;
            set => pm25_work_mode = value;
        }

        public int? Human_sel
        {
            get => human_sel;
            set => human_sel = value;
        }

        public int? Agreement_type
        {
            get => agreement_type;
            set => agreement_type = value;
        }

        public int? Idu_CutOff_set
        {
            get => idu_CutOff_set;
            set => idu_CutOff_set = value;
        }

        public int? Idu_beep
        {
            get => idu_beep;
            set => idu_beep = value;
        }

        public int? SetBack_enable
        {
            get => setBack_enable;
            set => setBack_enable = value;
        }

        public int? Idu_mpc_enable
        {
            get => idu_mpc_enable;
            set => idu_mpc_enable = value;
        }

        public int? Pm25_choose
        {
            get => pm25_choose;
            set => pm25_choose = value;
        }

        public int? Ide_load_alarm_logic
        {
            get => ide_load_alarm_logic;
            set => ide_load_alarm_logic = value;
        }

        public int? Heat_standby_opening
        {
            get => heat_standby_opening;
            set => heat_standby_opening = value;
        }

        public int? Shutdown_delay_time
        {
            get => shutdown_delay_time;
            set => shutdown_delay_time = value;
        }

        public int? Wire_control_limit
        {
            get => wire_control_limit;
            set => wire_control_limit = value;
        }

        public int? AutoDry_enable
        {
            get => autoDry_enable;
            set => autoDry_enable = value;
        }

        public int? Ceiling_blowing
        {
            get => ceiling_blowing;
            set => ceiling_blowing = value;
        }

        public int? Anti_condensation
        {
            get => anti_condensation;
            set => anti_condensation = value;
        }

        public int? Mlink
        {
            get => mlink;
            set => mlink = value;
        }

        public int? Idu_cc_sel
        {
            get => idu_cc_sel;
            set => idu_cc_sel = value;
        }

        public int? Is_conflic_wind_heat
        {
            get => is_conflic_wind_heat;
            set => is_conflic_wind_heat = value;
        }

        public int? Idu_heat_recovery_type
        {
            get => idu_heat_recovery_type;
            set => idu_heat_recovery_type = value;
        }

        public int? Cool_auto_up_wind
        {
            get => cool_auto_up_wind;
            set => cool_auto_up_wind = value;
        }

        public int? Heat_auto_up_wind
        {
            get => heat_auto_up_wind;
            set => heat_auto_up_wind = value;
        }

        public int? Cool_standby
        {
            get => cool_standby;
            set => cool_standby = value;
        }

        public int? Heat_standby
        {
            get => heat_standby;
            set => heat_standby = value;
        }

        public int? Hcho_choose
        {
            get => hcho_choose;
            set => hcho_choose = value;
        }

        /// <summary>
        /// Separate from Air_outlet_anti_cold_temp, which is an int? field of its own. Nothing here
        /// keeps the two values in step, so setting one leaves the other unchanged.
        /// </summary>
        public double? Anti_cold_temp
        {
            get => anti_cold_temp;
            set => anti_cold_temp = value;
        }

        public int? Link_function_sel
        {
            get => link_function_sel;
            set => link_function_sel = value;
        }

        public int? Pressure_switch_sel
        {
            get => pressure_switch_sel;
            set => pressure_switch_sel = value;
        }

        public int? Co2_sensor_sel
        {
            get => co2_sensor_sel;
            set => co2_sensor_sel = value;
        }

        public int? Setback_heat_sel
        {
            get => setback_heat_sel;
            set => setback_heat_sel = value;
        }

        public int? Human_temp_set
        {
            get => human_temp_set;
            set => human_temp_set = value;
        }

        public int? Human_time
        {
            get => human_time;
            set => human_time = value;
        }

        /// <summary>
        /// The open and close thresholds are separate properties. Nothing checks that open (t1) and
        /// close (t2) differ or are ordered, and the same holds for the auxh t3/t4 pair below.
        /// </summary>
        public int? Electric_temp_close_t2
        {
            get => electric_temp_close_t2;
            set => electric_temp_close_t2 = value;
        }

        public int? Electric_temp_open_t1
        {
            get => electric_temp_open_t1;
            set => electric_temp_open_t1 = value;
        }

        public int? Auxh_temp_close_t4
        {
            get => auxh_temp_close_t4;
            set => auxh_temp_close_t4 = value;
        }

        public int? Auxh_temp_open_t3
        {
            get => auxh_temp_open_t3;
            set => auxh_temp_open_t3 = value;
        }

        public double? Idu_weight_factor
        {
            get => idu_weight_factor;
            set => idu_weight_factor = value;
        }

        public double? Hotel_card_set_temp
        {
            get => hotel_card_set_temp;
            set => hotel_card_set_temp = value;
        }

        public int? Dehumid_standby
        {
            get => dehumid_standby;
            set => dehumid_standby = value;
        }

        public int? Idu_cool_standby
        {
            get => idu_cool_standby;
            set => idu_cool_standby = value;
        }

        public int? High_patio_repair
        {
            get => high_patio_repair;
            set => high_patio_repair = value;
        }

        public int? On_site_correction
        {
            get => on_site_correction;
            set => on_site_correction = value;
        }

        public int? El_use_heat_cotorl
        {
            get => el_use_heat_cotorl;
            set => el_use_heat_cotorl = value;
        }

        public int? Warmup_temp_T4_PreH
        {
            get => warmup_temp_T4_PreH;
            set => warmup_temp_T4_PreH = value;
        }

        public int? Leave_mode
        {
            get => leave_mode;
            set => leave_mode = value;
        }

        public int? Independent_swing1
        {
            get => independent_swing1;
            set => independent_swing1 = value;
        }

        public int? Independent_swing2
        {
            get => independent_swing2;
            set => independent_swing2 = value;
        }

        public int? Independent_swing3
        {
            get => independent_swing3;
            set => independent_swing3 = value;
        }

        public int? Independent_swing4
        {
            get => independent_swing4;
            set => independent_swing4 = value;
        }

        /// <summary>
        /// Stored as double?, unlike the int? t1 to t4 thresholds above, so this delta can carry a
        /// fraction such as 0.5.
        /// </summary>
        public double? Electric_temp_DT1_AUX
        {
            get => electric_temp_DT1_AUX;
            set => electric_temp_DT1_AUX = value;
        }

        /// <summary>
        /// Paired with Leave_low_limit; both are double?. Neither setter looks at the other, so a
        /// high limit below the low limit is stored as given.
        /// </summary>
        public double? Leave_higt_limit
        {
            get => leave_higt_limit;
            set => leave_higt_limit = value;
        }

        public double? Leave_low_limit
        {
            get => leave_low_limit;
            set => leave_low_limit = value;
        }

        public int? Smart_panel_height
        {
            get => smart_panel_height;
            set => smart_panel_height = value;
        }

        public int? Mold_fan_run_time
        {
            get => mold_fan_run_time;
            set => mold_fan_run_time = value;
        }

        public int? Idu_humidifier_addr
        {
            get => idu_humidifier_addr;
            set => idu_humidifier_addr = value;
        }

        public int? Idu_humidifier_num
        {
            get => idu_humidifier_num;
            set => idu_humidifier_num = value;
        }

        public int? Idu_DT1_Deh
        {
            get => idu_DT1_Deh;
            set => idu_DT1_Deh = value;
        }

        /// <summary>
        /// 风机状态
        /// </summary>
        public object Fan_status_point
        {
            get => fan_status_point;
            // The setter casts the incoming object to CommonEnum.CommonOpenEnum before storing it,
            // so the getter returns that enum boxed, not the original object. An input of an
            // unrelated type throws InvalidCastException at assignment.
            set => fan_status_point = (CommonEnum.CommonOpenEnum)value;
        }

        /// <summary>
        /// 运行状态
        /// </summary>
        public object Run_point
        {
            get => run_point;
            set => run_point = (CommonEnum.CommonOpenEnum)value;
        }

        public object Axheat_control
        {
            get => axheat_control;
            set => axheat_control = (CommonEnum.CommonOpenEnum)value;
        }

        public object Fault_feedback
        {
            get => fault_feedback;
            set => fault_feedback = (CommonEnum.CommonOpenEnum)value;
        }

        /// <summary>
        /// 加湿控制点
        /// </summary>
        public object Humidify_control_point
        {
            get => humidify_control_point;
            set => humidify_control_point = (CommonEnum.CommonOpenEnum)value;
        }

        /// <summary>
        /// Backed by the unhumidify_control_point field. Code that looks up this property by name,
        /// such as reflection or column mapping, must use Unhumidify_control_poInt32 as written.
        /// </summary>
        public object Unhumidify_control_poInt32
        {
            get => unhumidify_control_point;
            set => unhumidify_control_point = (CommonEnum.CommonOpenEnum)value;
        }

        public object Warm_control
        {
            get => warm_control;
            set => warm_control = (CommonEnum.CommonOpenEnum)value;
        }

        public object Other_heat_source
        {
            get => other_heat_source;
            set => other_heat_source = (CommonEnum.CommonOpenEnum)value;
        }

        public object Idu_cool_operation_point
        {
            get => idu_cool_operation_point;
            set => idu_cool_operation_point = (CommonEnum.CommonOpenEnum)value;
        }

        public object Idu_heat_operation_point
        {
            get => idu_heat_operation_point;
            set => idu_heat_operation_point = (CommonEnum.CommonOpenEnum)value;
        }

        public object Idu_human_status
        {
            get => idu_human_status;
            set => idu_human_status = (CommonEnum.CommonOpenEnum)value;
        }

        /// <summary>
        /// 是否经济器
        /// </summary>
        public object Economizer
        {
            get => economizer;
            set => economizer = (CommonEnum.CommonOpenEnum)value;
        }

        public object Idu_defrost
        {
            get => idu_defrost;
            set => idu_defrost = (CommonEnum.CommonOpenEnum)value;
        }

        /// <summary>
        /// Plain int? pass-through, with no link to the Idu_mpc_enable flag. Setting a level does
        /// not turn that flag on, and clearing the flag leaves the level unchanged.
        /// </summary>
        public int? Idu_mpc_cool_level
        {
            get => idu_mpc_cool_level;
            set => idu_mpc_cool_level = value;
        }

        public int? Idu_mpc_heat_level
        {
            get => idu_mpc_heat_level;
            set => idu_mpc_heat_level = value;
        }

        public int? Idu_static_pressure_diff
        {
            get => idu_static_pressure_diff;
            set => idu_static_pressure_diff = value;
        }

        /// <summary>
        /// Reads and writes defend_hot_wind_temp. The property name drops the _temp suffix, so
        /// search for both names when tracing where this value is used.
        /// </summary>
        public double? Defend_hot_wind
        {
            get => defend_hot_wind_temp;
            set => defend_hot_wind_temp = value;
        }

        public int? Valve_set
        {
            get => valve_set;
            set => valve_set = value;
        }

        /// <summary>
        /// Reading any Is_support_* property before it is set yields null. A caller that casts the
        /// result straight to CommonEnum.CommonYesEnum should handle null first.
        /// </summary>
        public object Is_support_cooling
        {
            get => is_support_cooling;
            set => is_support_cooling = (CommonEnum.CommonYesEnum)value;
        }

        public object Is_support_heat
        {
            get => is_support_heat;
            set => is_support_heat = (CommonEnum.CommonYesEnum)value;
        }

        public object Is_support_xeransis
        {
            get => is_support_xeransis;
            set => is_support_xeransis = (CommonEnum.CommonYesEnum)value;
        }

        public object Is_support_fresh
        {
            get => is_support_fresh;
            set => is_support_fresh = (CommonEnum.CommonYesEnum)value;
        }

        public object Is_support_supply_air
        {
            get => is_support_supply_air;
            set => is_support_supply_air = (CommonEnum.CommonYesEnum)value;
        }

        public object Is_support_supply_warm
        {
            get => is_support_supply_warm;
            set => is_support_supply_warm = (CommonEnum.CommonYesEnum)value;
        }

        public object Is_support_auto
        {
            get => is_support_auto;
            set => is_support_auto = (CommonEnum.CommonYesEnum)value;
        }

        public double? Idu_oil_return_open
        {
            get => idu_oil_return_open;
            set => idu_oil_return_open = value;
        }

        public int? Area_set
        {
            get => area_set;
            set => area_set = value;
        }

        public int? Pqe_protocol
        {
            get => pqe_protocol;
            set => pqe_protocol = value;
        }

        /// <summary>
        /// The only setter that converts to PressureModeEnum. Its getter returns that enum boxed as
        /// object, or null before the first assignment.
        /// </summary>
        public object Pressure_mode
        {
            get => pressure_mode;
            set => pressure_mode = (PressureModeEnum)value;
        }

        /// <summary>
        /// Converts to CommonEnum.CommonYesEnum, like the Is_support_* flags, even though it is
        /// declared next to Pressure_mode.
        /// </summary>
        public object Is_fan_enable
        {
            get => is_fan_enable;
            set => is_fan_enable = (CommonEnum.CommonYesEnum)value;
        }

        public int? Is_link_function
        {
            get => is_link_function;
            set => is_link_function = value;
        }

        /// <summary>
        /// The only setter that converts to IduAddressSetWayEnum. The same casting rules apply as
        /// for the other object-typed properties: an unrelated type throws at assignment.
        /// </summary>
        public object Set_idu_address_way
        {
            get => set_idu_address_way;
            set => set_idu_address_way = (IduAddressSetWayEnum)value;
        }

        public int? Air_outlet_anti_cold_temp
        {
            get => air_outlet_anti_cold_temp;
            set => air_outlet_anti_cold_temp = value;
        }

        public int? Scene_type
        {
            get => scene_type;
            set => scene_type = value;
        }

        /// <summary>
        /// Converts to CommonEnum.CommonOpenEnum, the same enum as the status points whose fields
        /// it is declared with.
        /// </summary>
        public object Dual_heat_source
        {
            get => dual_heat_source;
            set => dual_heat_source = (CommonEnum.CommonOpenEnum)value;
        }

        public int? Cool_temperature_difference
        {
            get => heat_temperature_difference;
            set => heat_temperature_difference = value;
        }

        public int? Heat_temperature_difference
        {
            get => cool_temperature_difference;
            set => cool_temperature_difference = value;
        }

        public int? Idu_conflict_setting
        {
            get => idu_conflict_setting;
            set => idu_conflict_setting = value;
        }

        public int? Remote_shutdown_status
        {
            get => remote_shutdown_status;
            set => remote_shutdown_status = value;
        }

        /// <summary>
        /// Shares its backing field with Heating_mode_selection1, so writing through either
        /// property changes what both return. For example, assigning 2 to Heating_mode_selection1
        /// makes Heating_mode_selection read 2.
        /// </summary>
        public int? Heating_mode_selection
        {
            get => heating_mode_selection;
            set => heating_mode_selection = value;
        }

        public int? Heating_mode_selection1
        {
            get => heating_mode_selection;
            set => heating_mode_selection = value;
        }

        public int? Heat_source_delay_set
        {
            get => heat_source_delay_set;
            set => heat_source_delay_set = value;
        }

        public int? Remote_off_activate
        {
            get => remote_off_activate;
            set => remote_off_activate = value;
        }

        public int? Exhaust_fan_interval_start
        {
            get => exhaust_fan_interval_start;
            set => exhaust_fan_interval_start = value;
        }

        /// <summary>
        /// Plain pass-through. The value is not clamped against Set_temperature_lower_limit, so an
        /// upper limit of 16 with a lower limit of 30 is stored exactly as written.
        /// </summary>
        public double? Set_temperature_upper_limit
        {
            get => set_temperature_upper_limit;
            set => set_temperature_upper_limit = value;
        }

        public double? Set_temperature_lower_limit
        {
            get => set_temperature_lower_limit;
            set => set_temperature_lower_limit = value;
        }
        #endregion
    }
}
