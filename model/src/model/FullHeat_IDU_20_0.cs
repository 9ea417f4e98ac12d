using model;
namespace model
{
    /// <summary>
    /// Readings and status flags of a full-heat indoor unit. Switch and yes/no fields are stored as
    /// object. Each setter casts its value with an unboxing conversion to RunModeEnum,
    /// CommonYesEnum or CommonOpenEnum and stores the boxed enum. These setters therefore need a
    /// boxed value of that enum or of its underlying integer type, and they throw on null or on any
    /// other type. Until a setter runs, such a field reads back as null. The numeric readings are
    /// nullable and also stay null until they are assigned. Address, page length and page number
    /// are plain int? values and are not checked against any range here.
    /// </summary>
    public class FullHeat_IDU_20_0 : BaseEntity
    {
        /// <summary>
        /// 目标机器地址
        /// </summary>
        private int? target_device_address;
        /// <summary>
        /// Plain pass-through property. A null value is allowed and means the address has not been
        /// set.
        /// </summary>
        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }

        /// <summary>
        /// 目标系统地址
        /// </summary>
        private int? target_system_address;
        /// <summary>
        /// Plain pass-through property with no range check, so any int or null is stored.
        /// </summary>
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }


        /// <summary>
        /// 目标机器类型
        /// </summary>
        private int? target_device_type;
        /// <summary>
        /// Stored as a raw int?. It is not converted to an enum like the switch fields below.
        /// </summary>
        public int? Target_device_type { get => target_device_type; set => target_device_type = value; }

        /// <summary>
        /// 源机器地址
        /// </summary>
        private int? original_device_address;
        /// <summary>
        /// 源机器地址
        /// </summary>
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }

        /// <summary>
        /// 源系统地址
        /// </summary>
        private int? original_system_address;
        /// <summary>
        /// 源系统地址
        /// </summary>
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }

        /// <summary>
        /// 源机器类型 
        /// </summary>
        private int? original_device_type;
        /// <summary>
        /// 源机器类型 
        /// </summary>
        public int? Original_device_type { get => original_device_type; set => original_device_type = value; }

        /// <summary>
        /// 数据包长度（每页返回数据长度）0-200为 200，201-240 为240
        /// </summary>
        private int? page_length;
        /// <summary>
        /// 数据包长度（每页返回数据长度）0-200为 200，201-240 为240
        /// </summary>
        public int? Page_length { get => page_length; set => page_length = value; }

        /// <summary>
        /// 参数页数
        /// </summary>
        private int? parameter_page;
        /// <summary>
        /// 参数页数
        /// </summary> 
        public int? Parameter_page { get => parameter_page; set => parameter_page = value; }

        /// <summary>
        /// 系统故障
        /// </summary>
        private string idu_fault;
        /// <summary>
        /// 系统故障
        /// </summary>
        public string Idu_fault { get => idu_fault; set => idu_fault = value; }

        /// <summary>
        /// T1回风温度
        /// </summary>
        private double? inner_board_t1;
        /// <summary>
        /// T1回风温度
        /// </summary>
        public double? Inner_board_t1 { get => inner_board_t1; set => inner_board_t1 = value; }

        /// <summary>
        /// T1A送风温度
        /// </summary>
        private double? ret_temp_t1;
        /// <summary>
        /// T1A送风温度
        /// </summary>
        public double? Ret_temp_t1 { get => ret_temp_t1; set => ret_temp_t1 = value; }

        /// <summary>
        /// TA内外机连管温度
        /// </summary>
        private double? out_temp_ta;
        /// <summary>
        /// TA内外机连管温度
        /// </summary>
        public double? Out_temp_ta { get => out_temp_ta; set => out_temp_ta = value; }

        /// <summary>
        /// PM2.5
        /// </summary>
        private double? pm25;
        /// <summary>
        /// PM2.5
        /// </summary>
        public double? Pm25 { get => pm25; set => pm25 = value; }

        /// <summary>
        /// CO2
        /// </summary>
        private double? co2;
        /// <summary>
        /// CO2
        /// </summary>
        public double? Co2 { get => co2; set => co2 = value; }

        /// <summary>
        /// 甲醛浓度
        /// </summary>
        private double? formalidehyde_concentration;
        /// <summary>
        /// 甲醛浓度
        /// </summary>
        public double? Formalidehyde_concentration { get => formalidehyde_concentration; set => formalidehyde_concentration = value; }

        /// <summary>
        /// WALL环境温度
        /// </summary>
        private double? outdoor_temp;
        /// <summary>
        /// WALL环境温度
        /// </summary>
        public double? Outdoor_temp { get => outdoor_temp; set => outdoor_temp = value; }

        /// <summary>
        /// 运行模式
        /// </summary>
        private object run_mode;
        /// <summary>
        /// 运行模式
        /// </summary>
        public object Run_mode { get { return run_mode; } set { run_mode = (RunModeEnum)value; } }

        /// <summary>
        /// 是否计算需求MAX
        /// </summary>
        private int? not_calculate_power_need;
        /// <summary>
        /// 是否计算需求MAX
        /// </summary>
        public int? Not_calculate_power_need { get => not_calculate_power_need; set => not_calculate_power_need = value; }

        /// <summary>
        /// 是否需求
        /// </summary>
        private object is_need_power;
        /// <summary>
        /// 是否需求
        /// </summary>
        public object Is_need_power { get => is_need_power; set => is_need_power = (CommonEnum.CommonYesEnum)value; }

        /// <summary>
        /// 是否自动模式
        /// </summary>
        private object is_auto_mode;
        /// <summary>
        /// 是否自动模式
        /// </summary>
        public object Is_auto_mode { get => is_auto_mode; set => is_auto_mode = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 风机转速
        /// </summary>
        private int? fan_speed;
        /// <summary>
        /// 风机转速
        /// </summary>
        public int? Fan_speed { get => fan_speed; set => fan_speed = value; }

        /// <summary>
        /// 是否自动风量
        /// </summary>
        private object is_auto_fan;
        /// <summary>
        /// 是否自动风量
        /// </summary>
        public object Is_auto_fan { get => is_auto_fan; set => is_auto_fan = (CommonEnum.CommonYesEnum)value; }

        /// <summary>
        /// 风量设定值
        /// </summary>
        private int? fan_set_speed;
        /// <summary>
        /// 风量设定值
        /// </summary>
        public int? Fan_set_speed { get => fan_set_speed; set => fan_set_speed = value; }

        /// <summary>
        /// 是否自动风量设定
        /// </summary>
        private object is_auto_fan_set;
        /// <summary>
        /// 是否自动风量设定
        /// </summary>
        public object Is_auto_fan_set { get => is_auto_fan_set; set => is_auto_fan_set = (CommonEnum.CommonYesEnum)value; }

        /// <summary>
        /// 加湿量设定值
        /// </summary>
        private int? humidify_value;
        /// <summary>
        /// 加湿量设定值
        /// </summary>
        public int? Humidify_value { get => humidify_value; set => humidify_value = value; }

        /// <summary>
        /// 室外机管温
        /// </summary>
        private double? tc_temp;
        /// <summary>
        /// 室外机管温
        /// </summary>
        public double? Tc_temp { get => tc_temp; set => tc_temp = value; }

        /// <summary>
        /// 空气质量等级
        /// </summary>
        private int? air_quality;
        /// <summary>
        /// 空气质量等级
        /// </summary>
        public int? Air_quality { get => air_quality; set => air_quality = value; }

        /// <summary>
        /// PM2.5浓度
        /// </summary>
        private int? pm25_concentration;
        /// <summary>
        /// PM2.5浓度
        /// </summary>
        public int? Pm25_concentration { get => pm25_concentration; set => pm25_concentration = value; }

        /// <summary>
        /// CO2浓度
        /// </summary>
        private int? co2_concentration;
        /// <summary>
        /// CO2浓度
        /// </summary>
        public int? Co2_concentration { get => co2_concentration; set => co2_concentration = value; }

        /// <summary>
        /// hcho 浓度
        /// </summary>
        private int? hcho_concentration;
        /// <summary>
        /// hcho 浓度
        /// </summary>
        public int? Hcho_concentration { get => hcho_concentration; set => hcho_concentration = value; }

        /// <summary>
        /// 是否开启防冻开启
        /// </summary>
        private object is_anti_freeze;
        /// <summary>
        /// 是否开启防冻开启
        /// </summary>
        public object Is_anti_freeze { get => is_anti_freeze; set => is_anti_freeze = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否开启防凝露
        /// </summary>
        private object is_condensation;
        /// <summary>
        /// 是否开启防凝露
        /// </summary>
        public object Is_condensation { get => is_condensation; set => is_condensation = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否开启加湿器
        /// </summary>
        private object is_open_humidifier;
        /// <summary>
        /// 是否开启加湿器
        /// </summary>
        public object Is_open_humidifier { get => is_open_humidifier; set => is_open_humidifier = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否开启电加热
        /// </summary>
        private object is_open_elec_heating;
        /// <summary>
        /// 是否开启电加热
        /// </summary>
        public object Is_open_elec_heating { get => is_open_elec_heating; set => is_open_elec_heating = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否开启集尘器
        /// </summary>
        private object is_open_dirt_catcher;
        /// <summary>
        /// 是否开启集尘器
        /// </summary>
        public object Is_open_dirt_catcher { get => is_open_dirt_catcher; set => is_open_dirt_catcher = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否开启压差控制器
        /// </summary>
        private object is_open_diff_pressure;
        /// <summary>
        /// 是否开启压差控制器
        /// </summary>
        public object Is_open_diff_pressure { get => is_open_diff_pressure; set => is_open_diff_pressure = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否更换高效过滤器
        /// </summary>
        private object is_replace_high_efficiency_filter;
        /// <summary>
        /// 是否更换高效过滤器
        /// </summary>
        public object Is_replace_high_efficiency_filter { get => is_replace_high_efficiency_filter; set => is_replace_high_efficiency_filter = (CommonEnum.CommonYesEnum)value; }

        /// <summary>
        /// 是否清洗低效过滤器
        /// </summary>
        private object is_clean_low_efficiency_filter;
        /// <summary>
        /// 是否清洗低效过滤器
        /// </summary>
        public object Is_clean_low_efficiency_filter { get => is_clean_low_efficiency_filter; set => is_clean_low_efficiency_filter = (CommonEnum.CommonYesEnum)value; }

        /// <summary>
        /// 是否联动
        /// </summary>
        private object linkage;
        /// <summary>
        /// 是否联动
        /// </summary>
        public object Linkage { get => linkage; set => linkage = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否睡眠
        /// </summary>
        private object sleep;
        /// <summary>
        /// 是否睡眠
        /// </summary>
        public object Sleep { get => sleep; set => sleep = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否节能模式
        /// </summary>
        private object energy_save;
        /// <summary>
        /// 是否节能模式
        /// </summary>
        public object Energy_save { get => energy_save; set => energy_save = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否预热
        /// </summary>
        private object warm_up;
        /// <summary>
        /// 是否预热
        /// </summary>
        public object Warm_up { get => warm_up; set => warm_up = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 是否正压
        /// </summary>
        private object positive_pressure;
        /// <summary>
        /// 是否正压
        /// </summary>
        public object Positive_pressure { get => positive_pressure; set => positive_pressure = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 用户端配置框架数是否变化
        /// </summary>
        private int? idu_2f_info_changed;
        /// <summary>
        /// 用户端配置框架数是否变化
        /// </summary>
        public int? Idu_2f_info_changed { get => idu_2f_info_changed; set => idu_2f_info_changed = value; }

        /// <summary>
        /// 内机配用户端框架数是否变化
        /// </summary>
        private int? idu_no_odu_config;
        /// <summary>
        /// 内机配用户端框架数是否变化
        /// </summary>
        public int? Idu_no_odu_config { get => idu_no_odu_config; set => idu_no_odu_config = value; }

        /// <summary>
        /// 内机配外机配置数是否变化
        /// </summary>
        private int? idu_2e_info_changed;
        /// <summary>
        /// 内机配外机配置数是否变化
        /// </summary>
        public int? Idu_2e_info_changed { get => idu_2e_info_changed; set => idu_2e_info_changed = value; }

        /// <summary>
        /// PM2.5是否使用寿命到
        /// </summary>
        private object pm25_use_life;
        /// <summary>
        /// PM2.5是否使用寿命到
        /// </summary>
        public object Pm25_use_life { get => pm25_use_life; set => pm25_use_life = (CommonEnum.CommonYesEnum)value; }

        /// <summary>
        /// CO2是否使用寿命到
        /// </summary>
        private object c02_use_life;
        /// <summary>
        /// CO2是否使用寿命到
        /// </summary>
        public object C02_use_life { get => c02_use_life; set => c02_use_life = (CommonEnum.CommonYesEnum)value; }

        /// <summary>
        /// 甲醛是否使用寿命到
        /// </summary>
        private object hcho_use_life;
        /// <summary>
        /// 甲醛是否使用寿命到
        /// </summary>
        public object Hcho_use_life { get => hcho_use_life; set => hcho_use_life = (CommonEnum.CommonYesEnum)value; }

        /// <summary>
        /// 过滤器积灰程度
        /// </summary>
        private int? filter_dirty_deep;
        /// <summary>
        /// 过滤器积灰程度
        /// </summary>
        public int? Filter_dirty_deep { get => filter_dirty_deep; set => filter_dirty_deep = value; }

        /// <summary>
        /// 内机累计运行时间
        /// </summary>
        private int? idu_total_use_time;
        /// <summary>
        /// 内机累计运行时间
        /// </summary>
        public int? Idu_total_use_time { get => idu_total_use_time; set => idu_total_use_time = value; }

        /// <summary>
        /// 总线方式
        /// </summary>
        private int? bus_way;
        /// <summary>
        /// 总线方式
        /// </summary>
        public int? Bus_way { get => bus_way; set => bus_way = value; }

        /// <summary>
        /// 待接收ID号
        /// </summary>
        private int? is_received_id;
        /// <summary>
        /// 待接收ID号
        /// </summary>
        public int? Is_received_id { get => is_received_id; set => is_received_id = value; }

        /// <summary>
        /// 远程开机是否使能
        /// </summary>
        private object is_remote_turn_on;
        /// <summary>
        /// 远程开机是否使能
        /// </summary>
        public object Is_remote_turn_on { get => is_remote_turn_on; set => is_remote_turn_on = (CommonEnum.CommonYesEnum)value; }

        /// <summary>
        /// 新风联动开关
        /// </summary>
        private object is_fan_gate_on;
        /// <summary>
        /// 新风联动开关
        /// </summary>
        public object Is_fan_gate_on { get => is_fan_gate_on; set => is_fan_gate_on = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 防吹冷风间停功能是否开启
        /// </summary>
        private object preventColdWind;
        /// <summary>
        /// 防吹冷风间停功能是否开启
        /// </summary>
        public object PreventColdWind { get => preventColdWind; set => preventColdWind = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// 防吹热风间停功能是否开启
        /// </summary>
        private object preventHeatWind;
        /// <summary>
        /// 防吹热风间停功能是否开启
        /// </summary>
        public object PreventHeatWind { get => preventHeatWind; set => preventHeatWind = (CommonEnum.CommonOpenEnum)value; }
    }
}
