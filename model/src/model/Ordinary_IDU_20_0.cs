/*
 * Holds a flat set of optional values: addresses, readings, setpoints, timers and many on/off or
 * mode flags. Each value sits in a private field behind a public property, and no method or
 * cross-field rule ties the values together, so they can be read or written in any order. Numbers
 * use Nullable<int> or Nullable<double>, and no constructor or initializer sets a field, so each
 * value starts as null, which stays distinct from zero. Flag and mode values are stored as object,
 * but each such setter unboxes the incoming value to a fixed enum type and boxes it again. The
 * getter therefore returns either null or a boxed member of that enum, and input of the wrong type
 * fails at the moment of assignment.
 */
using System;

namespace model
{
    /// <summary>
    /// Adds only storage to BaseEntity: no validation, no range checks and no derived values.
    /// Readers must treat null on any member as "not supplied" rather than as a zero or a default
    /// member.
    /// </summary>
    public class Ordinary_IDU_20_0 : BaseEntity
    {
        /// <summary>
        /// Addresses and type codes are kept as raw integers. No setter checks a range or looks up
        /// the code, so a negative number or a number outside the referenced table is stored
        /// exactly as given.
        /// </summary>
        private Nullable<int> target_device_address;
        /// <summary>
        /// 32 目标设备地址 
        /// </summary>
        public Nullable<int> Target_device_address
        {
            get { return target_device_address; }
            set { target_device_address = value; }
        }

        private Nullable<int> target_system_address;
        /// <summary>
        /// 32 目标系统(网段)地址 
        /// </summary>
        public Nullable<int> Target_system_address
        {
            get { return target_system_address; }
            set { target_system_address = value; }
        }

        private Nullable<int> target_device_type;
        /// <summary>
        /// 32 目标设备类型 见附录6
        /// </summary>
        public Nullable<int> Target_device_type
        {
            get { return target_device_type; }
            set { target_device_type = value; }
        }

        /// <summary>
        /// The three source fields mirror the three target fields one for one. Nothing in the class
        /// copies, swaps or compares the two groups, so each must be assigned on its own.
        /// </summary>
        private Nullable<int> original_device_address;
        /// <summary>
        /// 33 源设备地址
        /// </summary>
        public Nullable<int> Original_device_address
        {
            get { return original_device_address; }
            set { original_device_address = value; }
        }

        private Nullable<int> original_system_address;
        /// <summary>
        /// 33 源设备系统网段
        /// </summary>
        public Nullable<int> Original_system_address
        {
            get { return original_system_address; }
            set { original_system_address = value; }
        }

        private Nullable<int> original_device_type;
        /// <summary>
        /// 33 源设备类型   见附录6
        /// </summary>
        public Nullable<int> Original_device_type
        {
            get { return original_device_type; }
            set { original_device_type = value; }
        }

        /// <summary>
        /// Stored independently of Parameter_page. Nothing here checks that a page number fits
        /// within the stated length, so the two values can disagree without any error.
        /// </summary>
        private Nullable<int> page_length;
        /// <summary>
        /// 34 扩展数据长度
        /// </summary>
        public Nullable<int> Page_length
        {
            get { return page_length; }
            set { page_length = value; }
        }

        private Nullable<int> parameter_page;
        /// <summary>
        /// 35 参数查询页
        /// </summary>
        public Nullable<int> Parameter_page
        {
            get { return parameter_page; }
            set { parameter_page = value; }
        }
        /// <summary>
        /// The only string-typed value in the class. The setter keeps whatever reference it
        /// receives, null and empty included, and nothing here parses it into separate fault codes.
        /// </summary>
        private string idu_fault;
        /// <summary>
        /// 96 当前室内机设备故障查询
        /// </summary>
        public string Idu_fault
        {
            get { return idu_fault; }
            set { idu_fault = value; }
        }
        /// <summary>
        /// Integer only, because C# has no implicit conversion from double to Nullable&lt;int&gt;.
        /// A fractional reading must be rounded or truncated by the caller before it is assigned.
        /// </summary>
        private Nullable<int> run_power;
        /// <summary>
        /// 97 运行功率
        /// </summary>
        public Nullable<int> Run_power
        {
            get { return run_power; }
            set { run_power = value; }
        }

        /// <summary>
        /// The temperature and sensor readings from here on use Nullable&lt;double&gt;, so a value
        /// like 23.5 keeps its fraction. An int such as 24 converts implicitly and is stored as
        /// 24.0.
        /// </summary>
        private Nullable<double> inner_board_t1;
        /// <summary>
        /// 169 内机板温度(T1)
        /// </summary>
        public Nullable<double> Inner_board_t1
        {
            get { return inner_board_t1; }
            set { inner_board_t1 = value; }
        }

        private Nullable<double> ret_temp_t1;
        /// <summary>
        /// 170 回风温度(T1) 
        /// </summary>
        public Nullable<double> Ret_temp_t1
        {
            get { return ret_temp_t1; }
            set { ret_temp_t1 = value; }
        }

        private Nullable<double> out_temp_ta;
        /// <summary>
        /// 172 出风温度(TA)
        /// </summary>
        public Nullable<double> Out_temp_ta
        {
            get { return out_temp_ta; }
            set { out_temp_ta = value; }
        }

        private Nullable<double> pm25;
        /// <summary>
        /// 05 PM2.5
        /// </summary>
        public Nullable<double> Pm25
        {
            get { return pm25; }
            set { pm25 = value; }
        }

        /// <summary>
        /// This reading is independent of Co2_concentration_set_value near the end of the class.
        /// Nothing compares the measured value with that setpoint or reacts when one exceeds the
        /// other.
        /// </summary>
        private Nullable<double> co2;
        /// <summary>
        /// 09 CO2浓度;
        /// </summary>
        public Nullable<double> Co2
        {
            get { return co2; }
            set { co2 = value; }
        }
        /// <summary>
        /// Its summary carries the number 35, which Parameter_page and Is_open_humidifier also
        /// carry. The class never reads or checks these summary numbers, so they cannot be used to
        /// find a property in code.
        /// </summary>
        private Nullable<double> electronic_ex;
        /// <summary>
        /// 35 电子膨胀阀开度
        /// </summary>
        public Nullable<double> Electronic_ex
        {
            get { return electronic_ex; }
            set { electronic_ex = value; }
        }

        /// <summary>
        /// Typed object, although the setter lets only RunModeEnum values through. A reader must
        /// unbox it, for example with "is RunModeEnum m". A direct (RunModeEnum) cast throws
        /// NullReferenceException while the field is still null.
        /// </summary>
        private object run_mode;
        /// <summary>
        /// 98 运行模式
        /// </summary>
        public object Run_mode
        {
            // Returns the boxed value stored by the setter, or null if the property was never set.
            // Comparing the result with == against another object compares references, not values,
            // so unbox it first or use Equals.
            get { return run_mode; }
            // The cast is an unboxing conversion. It accepts a boxed RunModeEnum or a boxed value
            // of that enum's underlying integral type, and it stores the value even when no named
            // member has that number. A string or other unrelated type throws
            // InvalidCastException, and null throws NullReferenceException. In both cases the old
            // value is kept.
            set { run_mode = (RunModeEnum)value; }
        }

        /// <summary>
        /// Follows the same unboxing rule as Run_mode, but targets CommonEnum.CommonYesEnum. A bool
        /// such as true is not an enum value and throws InvalidCastException, so callers must pass
        /// an enum member, not a flag.
        /// </summary>
        private object not_calculate_power_need;
        /// <summary>
        /// 1 不参与能力需求计算 
        /// </summary>
        public object Not_calculate_power_need
        {
            get { return not_calculate_power_need; }
            set { not_calculate_power_need = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// Independent of Not_calculate_power_need above. Both fields can hold the same member at
        /// once, because nothing here makes them exclusive or derives one from the other.
        /// </summary>
        private object is_need_power;
        /// <summary>
        /// 2 能力需求 
        /// </summary>
        public object Is_need_power
        {
            get { return is_need_power; }
            set { is_need_power = (CommonEnum.CommonYesEnum)value; }
        }

        private object is_auto_mode;
        /// <summary>
        /// 3 自动运行 
        /// </summary>
        public object Is_auto_mode
        {
            get { return is_auto_mode; }
            set { is_auto_mode = (CommonEnum.CommonYesEnum)value; }
        }
        /// <summary>
        /// A plain integer, unlike the enum-typed flags around it. Setting Is_auto_fan neither
        /// clears nor overrides this number, and this number does not change that flag.
        /// </summary>
        private Nullable<int> fan_speed;
        /// <summary>
        /// 99 风机运行控制   
        /// </summary>
        public Nullable<int> Fan_speed
        {
            get { return fan_speed; }
            set { fan_speed = value; }
        }
        private object is_auto_fan;
        /// <summary>
        /// 4 风机运行 
        /// </summary>
        public object Is_auto_fan
        {
            get { return is_auto_fan; }
            set { is_auto_fan = (CommonEnum.CommonYesEnum)value; }
        }
        /// <summary>
        /// The requested level is stored apart from Fan_speed. Nothing copies one into the other,
        /// so a reader sees both values exactly as separately assigned.
        /// </summary>
        private Nullable<int> fan_set_speed;
        /// <summary>
        /// 100 风机档位设置   
        /// </summary>
        public Nullable<int> Fan_set_speed
        {
            get { return fan_set_speed; }
            set { fan_set_speed = value; }
        }

        private object is_auto_fan_set;
        /// <summary>
        /// 5 风速设置 
        /// </summary>
        public object Is_auto_fan_set
        {
            get { return is_auto_fan_set; }
            set { is_auto_fan_set = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// No bounds are applied, so 26.5 or -40.0 is stored as given. The value is also not
        /// checked against the automatic cooling and heating setpoints that follow.
        /// </summary>
        private Nullable<double> set_temperature;
        /// <summary>
        /// 9 设置温度 
        /// </summary>
        public Nullable<double> Set_temperature
        {
            get { return set_temperature; }
            set { set_temperature = value; }
        }

        /// <summary>
        /// The automatic cooling and heating setpoints are not ordered against each other. For
        /// example, a cooling setpoint of 20.0 with a heating setpoint of 24.0 is stored without
        /// complaint.
        /// </summary>
        private Nullable<double> set_auto_cold_temp;
        /// <summary>
        /// 10 自动制冷设定温度 
        /// </summary>
        public Nullable<double> Set_auto_cold_temp
        {
            get { return set_auto_cold_temp; }
            set { set_auto_cold_temp = value; }
        }

        private Nullable<double> set_auto_heat_temp;
        /// <summary>
        /// 11 自动制热设定温度 
        /// </summary>
        public Nullable<double> Set_auto_heat_temp
        {
            get { return set_auto_heat_temp; }
            set { set_auto_heat_temp = value; }
        }
        /// <summary>
        /// A whole number with no clamp. It is independent of Humidify_value further down, and
        /// neither field is derived from the other.
        /// </summary>
        private Nullable<int> humidify_set_value;
        /// <summary>
        /// 105 加湿设定值
        /// </summary>
        public Nullable<int> Humidify_set_value
        {
            get { return humidify_set_value; }
            set { humidify_set_value = value; }
        }

        /// <summary>
        /// Unboxes to CommonEnum.CommonOpenEnum, which is a different enum from the CommonYesEnum
        /// used by the flags above. Pass a CommonOpenEnum member here. Most flags from here on use
        /// this enum.
        /// </summary>
        private object is_open_humidifier;
        /// <summary>
        /// 35 开启加湿器 
        /// </summary>
        public object Is_open_humidifier
        {
            get { return is_open_humidifier; }
            set { is_open_humidifier = (CommonEnum.CommonOpenEnum)value; }
        }

        private Nullable<int> out_humidify_set_value;
        /// <summary>
        /// 36 室外加湿设定值 
        /// </summary>
        public Nullable<int> Out_humidify_set_value
        {
            get { return out_humidify_set_value; }
            set { out_humidify_set_value = value; }
        }

        /// <summary>
        /// Stored separately from Is_open_humidifier. Turning either flag on or off leaves the
        /// other flag and both humidity setpoints unchanged.
        /// </summary>
        private object is_out_humidify_set_on;
        /// <summary>
        /// 37 开启室外机加湿 
        /// </summary>
        public object Is_out_humidify_set_on
        {
            get { return is_out_humidify_set_on; }
            set { is_out_humidify_set_on = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// The room reading and the T2B and T2A readings below are three separate doubles. No
        /// average, difference or fallback between them is computed here.
        /// </summary>
        private Nullable<double> indoor_temp_t2;
        /// <summary>
        /// 038 房间温度(T2)
        /// </summary>
        public Nullable<double> Indoor_temp_t2
        {
            get { return indoor_temp_t2; }
            set { indoor_temp_t2 = value; }
        }

        private Nullable<double> indoor_temp_t2b;
        /// <summary>
        /// 173 设备高位温度(T2B)
        /// </summary>
        public Nullable<double> Indoor_temp_t2b
        {
            get { return indoor_temp_t2b; }
            set { indoor_temp_t2b = value; }
        }
        private Nullable<double> indoor_temp_t2a;
        /// <summary>
        /// 174 设备低位温度(T2A) 
        /// </summary>
        public Nullable<double> Indoor_temp_t2a
        {
            get { return indoor_temp_t2a; }
            set { indoor_temp_t2a = value; }
        }

        /// <summary>
        /// A whole-number percentage with no clamp to 0–100. A reading such as 45.7 has to be
        /// converted to an integer by the caller before assignment.
        /// </summary>
        private Nullable<int> humidify_value;
        /// <summary>
        /// 175 室内机加湿    %
        /// </summary>
        public Nullable<int> Humidify_value
        {
            get { return humidify_value; }
            set { humidify_value = value; }
        }

        /// <summary>
        /// Unboxes to SwingEnum, like Left_right_swing and the four numbered swing states later.
        /// Setting this property does not touch Inde_swing_func_1 to Inde_swing_func_4.
        /// </summary>
        private object up_down_swing;
        /// <summary>
        /// 44 上下摆风状态 
        /// </summary>
        public object Up_down_swing
        {
            get { return up_down_swing; }
            set { up_down_swing = (SwingEnum)value; }
        }

        private object left_right_swing;
        /// <summary>
        /// 45 左右摆风 
        /// </summary>
        public object Left_right_swing
        {
            get { return left_right_swing; }
            set { left_right_swing = (SwingEnum)value; }
        }

        /// <summary>
        /// Cooling demand and heating demand are separate integers. Both may be non-null at once,
        /// because nothing here selects one of them according to Run_mode.
        /// </summary>
        private Nullable<int> cold_power;
        /// <summary>
        /// 46 制冷需求容量 
        /// </summary>
        public Nullable<int> Cold_power
        {
            get { return cold_power; }
            set { cold_power = value; }
        }

        private Nullable<int> heat_power;
        /// <summary>
        /// 47 制热需求容量 
        /// </summary>
        public Nullable<int> Heat_power
        {
            get { return heat_power; }
            set { heat_power = value; }
        }

        /// <summary>
        /// This flag and every CommonOpenEnum flag below follow the same rule: a boxed
        /// CommonOpenEnum member or a value of its underlying type is stored, other types throw
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        private object quick_check;
        /// <summary>
        /// 48 试机 
        /// </summary>
        public object Quick_check
        {
            get { return quick_check; }
            set { quick_check = (CommonEnum.CommonOpenEnum)value; }
        }

        private object energy_saving;
        /// <summary>
        /// 49 节能 
        /// </summary>
        public object Energy_saving
        {
            get { return energy_saving; }
            set { energy_saving = (CommonEnum.CommonOpenEnum)value; }
        }

        private object defrost_prohibit;
        /// <summary>
        /// 57 室内机自行禁除霜设定 
        /// </summary>
        public object Defrost_prohibit
        {
            get { return defrost_prohibit; }
            set { defrost_prohibit = (CommonEnum.CommonOpenEnum)value; }
        }

        private object humidify_act;
        /// <summary>
        /// 58 加湿运行 
        /// </summary>
        public object Humidify_act
        {
            get { return humidify_act; }
            set { humidify_act = (CommonEnum.CommonOpenEnum)value; }
        }

        private object sterilize;
        /// <summary>
        /// 59 杀菌运行 
        /// </summary>
        public object Sterilize
        {
            get { return sterilize; }
            set { sterilize = (CommonEnum.CommonOpenEnum)value; }
        }

        private object water_level_switch;
        /// <summary>
        /// 64 浮子开关 
        /// </summary>
        public object Water_level_switch
        {
            get { return water_level_switch; }
            set { water_level_switch = (CommonEnum.CommonOpenEnum)value; }
        }

        private object remote_shutdown;
        /// <summary>
        /// 65 远程待机 
        /// </summary>
        public object Remote_shutdown
        {
            get { return remote_shutdown; }
            set { remote_shutdown = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// Water_pump and Draining_operation further down are separate fields of the same enum.
        /// Setting one leaves the other unchanged, so a reader may find them disagreeing.
        /// </summary>
        private object water_pump;
        /// <summary>
        /// 66 是否排水运行 
        /// </summary>
        public object Water_pump
        {
            get { return water_pump; }
            set { water_pump = (CommonEnum.CommonOpenEnum)value; }
        }

        private object mode_conflict;
        /// <summary>
        /// 67 模式冲突 
        /// </summary>
        public object Mode_conflict
        {
            get { return mode_conflict; }
            set { mode_conflict = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// Information_change2F and Information_change2E are stored independently. Nothing clears
        /// either flag after it is read, so a set value stays until a caller assigns it again.
        /// </summary>
        private object information_change2F;
        /// <summary>
        /// 68 上报信息变化2F 
        /// </summary>
        public object Information_change2F
        {
            get { return information_change2F; }
            set { information_change2F = (CommonEnum.CommonOpenEnum)value; }
        }

        private object indoor_no_config;
        /// <summary>
        /// 69 内机未配置头码参数 
        /// </summary>
        public object Indoor_no_config
        {
            get { return indoor_no_config; }
            set { indoor_no_config = (CommonEnum.CommonOpenEnum)value; }
        }

        private object information_change2E;
        /// <summary>
        /// 70 上报信息变化2E 
        /// </summary>
        public object Information_change2E
        {
            get { return information_change2E; }
            set { information_change2E = (CommonEnum.CommonOpenEnum)value; }
        }

        private object run_ECO;
        /// <summary>
        /// 71 是否为ECO运行 
        /// </summary>
        public object Run_ECO
        {
            get { return run_ECO; }
            set { run_ECO = (CommonEnum.CommonOpenEnum)value; }
        }

        private object electric_auxiliary_heating;
        /// <summary>
        /// 72 电辅热开关
        /// </summary>
        public object Electric_auxiliary_heating
        {
            get { return electric_auxiliary_heating; }
            set { electric_auxiliary_heating = (CommonEnum.CommonOpenEnum)value; }
        }

        private object self_cleaning_reminder;
        /// <summary>
        /// 73 清扫信息送风提醒 
        /// </summary>
        public object Self_cleaning_reminder
        {
            get { return self_cleaning_reminder; }
            set { self_cleaning_reminder = (CommonEnum.CommonOpenEnum)value; }
        }

        private object sleep_function;
        /// <summary>
        /// 74 睡眠功能 
        /// </summary>
        public object Sleep_function
        {
            get { return sleep_function; }
            set { sleep_function = (CommonEnum.CommonOpenEnum)value; }
        }

        private object outdoor_V6;
        /// <summary>
        /// 75 室外机自身6号功能 
        /// </summary>
        public object Outdoor_V6
        {
            get { return outdoor_V6; }
            set { outdoor_V6 = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// Unboxes to PeopleStatusEnum, the same enum used by Human_dry_contact. The two properties
        /// do not update each other.
        /// </summary>
        private object human_status;
        /// <summary>
        /// 81 人在无人感应状态 
        /// </summary>
        public object Human_status
        {
            get { return human_status; }
            set { human_status = (PeopleStatusEnum)value; }
        }

        private object patterns_from_home;
        /// <summary>
        /// 82 从家模式 
        /// </summary>
        public object Patterns_from_home
        {
            get { return patterns_from_home; }
            set { patterns_from_home = (CommonEnum.CommonOpenEnum)value; }
        }

        private object prohibit_use_v8_priority_control;
        /// <summary>
        /// 83 禁用6号8号优先控制 
        /// </summary>
        public object Prohibit_use_v8_priority_control
        {
            get { return prohibit_use_v8_priority_control; }
            set { prohibit_use_v8_priority_control = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// Is_ota, Is_pump_feedback and Is_rec_sys_id take CommonEnum.CommonYesEnum, not
        /// CommonOpenEnum. Callers must pick the member from the enum named in each setter.
        /// </summary>
        private object is_ota;
        /// <summary>
        /// 86 进入ota 
        /// </summary>
        public object Is_ota
        {
            get { return is_ota; }
            set { is_ota = (CommonEnum.CommonYesEnum)value; }
        }
        private object is_pump_feedback;
        /// <summary>
        /// 87 水泵反馈信号 
        /// </summary>
        public object Is_pump_feedback
        {
            get { return is_pump_feedback; }
            set { is_pump_feedback = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// Unboxes to CommonEnum.BusTypeEnum, the only property in the class that uses this enum.
        /// </summary>
        private object bus_mode;
        /// <summary>
        /// 91 内机为总线制进入 
        /// </summary>
        public object Bus_mode
        {
            get { return bus_mode; }
            set { bus_mode = (CommonEnum.BusTypeEnum)value; }
        }

        private object is_rec_sys_id;
        /// <summary>
        /// 92 收系统 ID 
        /// </summary>
        public object Is_rec_sys_id
        {
            get { return is_rec_sys_id; }
            set { is_rec_sys_id = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// Stored as a raw integer and not limited to the listed codes. For example, 0x10 is stored
        /// as 16 and 0x04 as 4, but 0x06 is also stored as 6 even though the summary does not list
        /// it.
        /// </summary>
        private Nullable<int> types_of_T1;
        /// <summary>
        /// 95 室内机（T1能力类型）
        /// 0x00 超频最大
        /// 0x02 制冷最大
        /// 0x04 制热最大
        /// 0x10 高性能    
        /// </summary>
        public Nullable<int> Types_of_T1
        {
            get { return types_of_T1; }
            set { types_of_T1 = value; }
        }
        /// <summary>
        /// Unboxes to IndoorDevicePowerDownTypeEnum, the only property in the class that uses this
        /// enum. As with the other enum setters, a number with no named member is stored as is.
        /// </summary>
        private object indoor_power_down;
        /// <summary>
        /// 108 内机主动掉电
        /// </summary>
        public object Indoor_power_down
        {
            get { return indoor_power_down; }
            set { indoor_power_down = (IndoorDevicePowerDownTypeEnum)value; }
        }

        private object draining_operation;
        /// <summary>
        /// 112 排水运行
        /// </summary>
        public object Draining_operation
        {
            get { return draining_operation; }
            set { draining_operation = (CommonEnum.CommonOpenEnum)value; }
        }

        private object meta_state;
        /// <summary>
        /// 113 系统地址较大设备投入运行
        /// </summary>
        public object Meta_state
        {
            get { return meta_state; }
            set { meta_state = (CommonEnum.CommonOpenEnum)value; }
        }

        private object anti_freeze;
        /// <summary>
        /// 114 防冻结保护
        /// </summary>
        public object Anti_freeze
        {
            get { return anti_freeze; }
            set { anti_freeze = (CommonEnum.CommonOpenEnum)value; }
        }

        private object cold_wind;
        /// <summary>
        /// 115 防冷风
        /// </summary>
        public object Cold_wind
        {
            get { return cold_wind; }
            set { cold_wind = (CommonEnum.CommonOpenEnum)value; }
        }

        private object refrigerant_leak;
        /// <summary>
        /// 116 制冷剂泄漏安全阀
        /// </summary>
        public object Refrigerant_leak
        {
            get { return refrigerant_leak; }
            set { refrigerant_leak = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// A raw integer with no mapping to levels here. Any value, including a negative one, is
        /// stored unchanged.
        /// </summary>
        private Nullable<int> dirty_blocking_situation;
        /// <summary>
        /// 118 脏堵情况
        /// </summary>
        public Nullable<int> Dirty_blocking_situation
        {
            get { return dirty_blocking_situation; }
            set { dirty_blocking_situation = value; }
        }
        /// <summary>
        /// Unboxes to WindInformationeEnum, the only property in the class that uses this enum.
        /// Until it is set, the getter returns null.
        /// </summary>
        private object wind_information;
        /// <summary>
        /// 119 送风信息
        /// </summary>
        public object Wind_information
        {
            get { return wind_information; }
            set { wind_information = (WindInformationeEnum)value; }
        }

        /// <summary>
        /// The function stage, type and remaining time are three independent properties. Setting
        /// Special_function_type resets neither the stage nor the time, so a caller changing the
        /// function must update all three.
        /// </summary>
        private Nullable<int> special_function_stage;
        /// <summary>
        /// 120 特殊功能阶段
        /// </summary>
        public Nullable<int> Special_function_stage
        {
            get { return special_function_stage; }
            set { special_function_stage = value; }
        }

        private object special_function_type;
        /// <summary>
        /// 121 特殊功能类型
        /// </summary>
        public object Special_function_type
        {
            get { return special_function_type; }
            set { special_function_type = (SpecialModelEnum)value; }
        }

        private Nullable<int> special_function_remaining_time;
        /// <summary>
        /// 122 特殊功能剩余时间
        /// </summary>
        public Nullable<int> Special_function_remaining_time
        {
            get { return special_function_remaining_time; }
            set { special_function_remaining_time = value; }
        }

        /// <summary>
        /// Uses RunModeEnum, like Run_mode, but is stored separately. The two mode values are never
        /// synchronised, so each reflects only its own last assignment.
        /// </summary>
        private object wire_set_mode;
        /// <summary>
        /// 126 有线控制器设定模式
        /// </summary>
        public object Wire_set_mode
        {
            get { return wire_set_mode; }
            set { wire_set_mode = (RunModeEnum)value; }
        }

        private object wire_power;
        /// <summary>
        /// 127 有线控制器开关机
        /// </summary>
        public object Wire_power
        {
            get { return wire_power; }
            set { wire_power = (CommonEnum.CommonOpenEnum)value; }
        }

        private object wire_automatic_mode;
        /// <summary>
        /// 128 有线控制器自动运行
        /// </summary>
        public object Wire_automatic_mode
        {
            get { return wire_automatic_mode; }
            set { wire_automatic_mode = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// Each of the four numbered swing states holds its own SwingEnum and shares nothing with
        /// the others. One can stay null while the others hold values.
        /// </summary>
        private object inde_swing_func_1;
        /// <summary>
        /// 129 上下扫风1状态
        /// </summary>
        public object Inde_swing_func_1
        {
            get { return inde_swing_func_1; }
            set { inde_swing_func_1 = (SwingEnum)value; }
        }

        private object inde_swing_func_2;
        /// <summary>
        /// 130 上下扫风2状态
        /// </summary>
        public object Inde_swing_func_2
        {
            get { return inde_swing_func_2; }
            set { inde_swing_func_2 = (SwingEnum)value; }
        }

        private object inde_swing_func_3;
        /// <summary>
        /// 131 上下扫风3状态
        /// </summary>
        public object Inde_swing_func_3
        {
            get { return inde_swing_func_3; }
            set { inde_swing_func_3 = (SwingEnum)value; }
        }

        private object inde_swing_func_4;
        /// <summary>
        /// 132 上下扫风4状态
        /// </summary>
        public object Inde_swing_func_4
        {
            get { return inde_swing_func_4; }
            set { inde_swing_func_4 = (SwingEnum)value; }
        }

        /// <summary>
        /// The dry-contact outputs from here to Dual_heat_source_heating_dry_contact all use
        /// CommonOpenEnum, except Human_dry_contact, which takes PeopleStatusEnum.
        /// </summary>
        private object fan_dry_contact;
        /// <summary>
        /// 135 送风干接点输出
        /// </summary>
        public object Fan_dry_contact
        {
            get { return fan_dry_contact; }
            set { fan_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object run_dry_contact;
        /// <summary>
        /// 136 运行干接点输出
        /// </summary>
        public object Run_dry_contact
        {
            get { return run_dry_contact; }
            set { run_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object auxiliary_heat_dry_contact;
        /// <summary>
        /// 137 辅热干接点输出
        /// </summary>
        public object Auxiliary_heat_dry_contact
        {
            get { return auxiliary_heat_dry_contact; }
            set { auxiliary_heat_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object fault_dry_contact;
        /// <summary>
        /// 138 故障干接点输出
        /// </summary>
        public object Fault_dry_contact
        {
            get { return fault_dry_contact; }
            set { fault_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object humidifier_dry_contact;
        /// <summary>
        /// 139 加湿干接点输出
        /// </summary>
        public object Humidifier_dry_contact
        {
            get { return humidifier_dry_contact; }
            set { humidifier_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object dehumidifier_dry_contact;
        /// <summary>
        /// 140 除湿干接点输出
        /// </summary>
        public object Dehumidifier_dry_contact
        {
            get { return dehumidifier_dry_contact; }
            set { dehumidifier_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object warm_up_dry_contact;
        /// <summary>
        /// 141 预热干接点输出
        /// </summary>
        public object Warm_up_dry_contact
        {
            get { return warm_up_dry_contact; }
            set { warm_up_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object other_dry_contact;
        /// <summary>
        /// 142 其他干接点输出
        /// </summary>
        public object Other_dry_contact
        {
            get { return other_dry_contact; }
            set { other_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object cooling_dry_contact;
        /// <summary>
        /// 143 制冷干接点输出
        /// </summary>
        public object Cooling_dry_contact
        {
            get { return cooling_dry_contact; }
            set { cooling_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object heating_dry_contact;
        /// <summary>
        /// 144 制热干接点输出
        /// </summary>
        public object Heating_dry_contact
        {
            get { return heating_dry_contact; }
            set { heating_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object human_dry_contact;
        /// <summary>
        /// 145 有人状态干接点输出
        /// </summary>
        public object Human_dry_contact
        {
            get { return human_dry_contact; }
            // Unboxes to PeopleStatusEnum, unlike its CommonOpenEnum neighbours. Callers must pass
            // a PeopleStatusEnum member here.
            set { human_dry_contact = (PeopleStatusEnum)value; }
        }

        private object sterilization_dry_contact;
        /// <summary>
        /// 146 杀菌干接点输出
        /// </summary>
        public object Sterilization_dry_contact
        {
            get { return sterilization_dry_contact; }
            set { sterilization_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object fresh_air_dry_contact;
        /// <summary>
        /// 147 新风干接点输出
        /// </summary>
        public object Fresh_air_dry_contact
        {
            get { return fresh_air_dry_contact; }
            set { fresh_air_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        private object dual_heat_source_heating_dry_contact;
        /// <summary>
        /// 148 双热源制热干接点输出
        /// </summary>
        public object Dual_heat_source_heating_dry_contact
        {
            get { return dual_heat_source_heating_dry_contact; }
            set { dual_heat_source_heating_dry_contact = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// Minutes per the summary, stored as given with no conversion, so 90 stays 90. Null means
        /// no timer value was supplied, which differs from 0.
        /// </summary>
        private Nullable<int> timed_on;
        /// <summary>
        /// 149 开机定时(min)
        /// </summary>
        public Nullable<int> Timed_on
        {
            get { return timed_on; }
            set { timed_on = value; }
        }

        private Nullable<int> timed_off;
        /// <summary>
        /// 150 关机定时(min)
        /// </summary>
        public Nullable<int> Timed_off
        {
            get { return timed_off; }
            set { timed_off = value; }
        }

        /// <summary>
        /// A raw integer, stored without any unit conversion or countdown. The value changes only
        /// when a caller assigns it again.
        /// </summary>
        private Nullable<int> backup_time_remaining;
        /// <summary>
        /// 151 备用剩余运行时间
        /// </summary>
        public Nullable<int> Backup_time_remaining
        {
            get { return backup_time_remaining; }
            set { backup_time_remaining = value; }
        }

        /// <summary>
        /// The state uses BackupRunStatusEnum at namespace level, while the type below uses
        /// CommonEnum.BackupTypeEnum. Two different enums are involved, so each setter needs its
        /// own member.
        /// </summary>
        private object backup_operation_state;
        /// <summary>
        /// 152 备用运行状态
        /// </summary>
        public object Backup_operation_state
        {
            get { return backup_operation_state; }
            set { backup_operation_state = (BackupRunStatusEnum)value; }
        }

        private object backup_operation_type;
        /// <summary>
        /// 153 备用运行类型
        /// </summary>
        public object Backup_operation_type
        {
            get { return backup_operation_type; }
            set { backup_operation_type = (CommonEnum.BackupTypeEnum)value; }
        }

        /// <summary>
        /// An accumulated total held in a Nullable&lt;int&gt;. Nothing here adds to it, so it
        /// changes only when a new value is assigned.
        /// </summary>
        private Nullable<int> idu_run_time;
        /// <summary>
        ///  167 室内机运行累计时间
        /// </summary>
        public Nullable<int> Idu_run_time
        {
            get { return idu_run_time; }
            set { idu_run_time = value; }
        }

        private Nullable<double> sh;
        /// <summary>
        /// 168 SH
        /// </summary>
        public Nullable<double> Sh
        {
            get { return sh; }
            set { sh = value; }
        }

        private Nullable<int> pump_speed;
        /// <summary>
        /// 171 水泵转速
        /// </summary>
        public Nullable<int> Pump_speed
        {
            get { return pump_speed; }
            set { pump_speed = value; }
        }

        /// <summary>
        /// Unboxes to CommonYesEnum, whereas Refrigerant_leak above uses CommonOpenEnum. Pass the
        /// member of the enum each setter names.
        /// </summary>
        private object is_refrigerant_sensor_fault ;
        /// <summary>
        /// 183 制冷剂泄漏传感器故障
        /// </summary>
        public object Is_refrigerant_sensor_fault
        {
            get { return is_refrigerant_sensor_fault; }
            set { is_refrigerant_sensor_fault = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// System_constraint and Infotip are stored as raw integer codes. Nothing here splits them
        /// into bits or maps them to messages.
        /// </summary>
        private Nullable<int> system_constraint;
        /// <summary>
        /// 192 系统制约
        /// </summary>
        public Nullable<int> System_constraint
        {
            get { return system_constraint; }
            set { system_constraint = value; }
        }

        private Nullable<int> infotip;
        /// <summary>
        /// 193 信息提示
        /// </summary>
        public Nullable<int> Infotip
        {
            get { return infotip; }
            set { infotip = value; }
        }

        private object valve_ground_key;
        /// <summary>
        /// 195 阀门接地键
        /// </summary>
        public object Valve_ground_key
        {
            get { return valve_ground_key; }
            set { valve_ground_key = (CommonEnum.CommonOpenEnum)value; }
        }

        private object dual_heat_source_heating;
        /// <summary>
        /// 196 双热源制热
        /// </summary>
        public object Dual_heat_source_heating
        {
            get { return dual_heat_source_heating; }
            set { dual_heat_source_heating = (CommonEnum.CommonOpenEnum)value; }
        }

        private object powerful;
        /// <summary>
        /// 197 强劲
        /// </summary>
        public object Powerful
        {
            get { return powerful; }
            set { powerful = (CommonEnum.CommonOpenEnum)value; }
        }

        private Nullable<double> idu_temp_t0;
        /// <summary>
        /// 198 室内机管温（T0）
        /// </summary>
        public Nullable<double> Idu_temp_t0
        {
            get { return idu_temp_t0; }
            set { idu_temp_t0 = value; }
        }

        /// <summary>
        /// A raw integer. No parsing into separate network fields happens here.
        /// </summary>
        private Nullable<int> netstat;
        /// <summary>
        /// 199 室内机组网信息
        /// </summary>
        public Nullable<int> Netstat
        {
            get { return netstat; }
            set { netstat = value; }
        }

        private object gas_switch;
        /// <summary>
        /// 200 燃气开关
        /// </summary>
        public object Gas_switch
        {
            get { return gas_switch; }
            set { gas_switch = (CommonEnum.CommonOpenEnum)value; }
        }

        private object differential_pressure_switch;
        /// <summary>
        /// 201 压差开关
        /// </summary>
        public object Differential_pressure_switch
        {
            get { return differential_pressure_switch; }
            set { differential_pressure_switch = (CommonEnum.CommonOpenEnum)value; }
        }

        private object filter_cleaning_reminder;
        /// <summary>
        /// 202 滤网清洁提醒
        /// </summary>
        public object Filter_cleaning_reminder
        {
            get { return filter_cleaning_reminder; }
            set { filter_cleaning_reminder = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// Unboxes to CommonYesEnum. Nothing ties this flag to Co2 or Co2_concentration_set_value,
        /// so those can be set whatever this flag holds.
        /// </summary>
        private object co2_sensors_enabled ;
        /// <summary>
        /// 203 CO₂传感器启用
        /// </summary>
        public object Co2_sensors_enabled
        {
            get { return co2_sensors_enabled; }
            set { co2_sensors_enabled = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// A double with no bounds. It is independent of the Co2 reading and is not compared with
        /// it anywhere in the class.
        /// </summary>
        private Nullable<double> co2_concentration_set_value;
        /// <summary>
        /// 207 CO₂浓度设定值
        /// </summary>
        public Nullable<double> Co2_concentration_set_value
        {
            get { return co2_concentration_set_value; }
            set { co2_concentration_set_value = value; }
        }
    }
}
