/*
 * Holds one decoded parameter message for an indoor unit as a flat set of fields. It starts with
 * an address header for the target and origin devices, the page length and the page number, then
 * lists parameter values grouped into three regions. Each value sits in a private backing field
 * behind a property. The object-typed setters turn the incoming value into an enum as they store
 * it, so their getters return a boxed enum rather than the raw number. Machine mode and unit
 * function series have no setter and are filled through their Set_ methods; every field stays null
 * until assigned, and nothing checks ranges or links fields.
 */
namespace model
{
    /// <summary>
    /// Every property is a thin wrapper over its private field and the setters raise no
    /// notification; the only behaviour beyond storing lives in the casts inside the object-typed
    /// setters and in the two Set_ methods.
    /// </summary>
    public class FullHeat_IDU_2f_0 : BaseEntity
    {
        /// <summary>
        /// The three target_* fields together address the receiving side of the message; they are
        /// nullable ints that stay null until assigned and are stored without any range check.
        /// </summary>
        private int? target_device_address;
        /// <summary>
        ///  目标设备地址
        /// </summary>
        public int? Target_device_address
        {
            get => target_device_address;
            set => target_device_address = value;
        }
        private int? target_system_address;
        /// <summary>
        /// 目标系统地址
        /// </summary>
        public int? Target_system_address
        {
            get => target_system_address;
            set => target_system_address = value;
        }
        private int? target_device_type;
        /// <summary>
        /// 目标设备类型
        /// </summary>
        public int? Target_device_type
        {
            get => target_device_type;
            set => target_device_type =value;
        }
        /// <summary>
        /// The original_* trio mirrors the target_* trio field for field; this class neither
        /// compares the two sets nor swaps them.
        /// </summary>
        private int? original_device_address;
        /// <summary>
        /// 原始设备地址
        /// </summary>
        public int? Original_device_address
        {
            get
            {
                return original_device_address;
            }
            set => original_device_address =value;
        }
        private int? original_system_address;
        /// <summary>
        /// 原始系统地址
        /// </summary>
        public int? Original_system_address
        {
            get
            {
                return original_system_address;
            }
            set => original_system_address = value;
        }
        private int? original_device_type;
        /// <summary>
        /// 原始设备类型
        /// </summary>
        public int? Original_device_type
        {
            get
            {
                return original_device_type;
            }
            set => original_device_type = value;
        }
        /// <summary>
        /// Page_length and Parameter_page are kept as given; nothing here checks that the number of
        /// filled parameter fields matches Page_length, and no property reads Parameter_page to
        /// decide which region's fields apply.
        /// </summary>
        private int? page_length;
        /// <summary>
        /// 本页数据长度
        /// </summary>
        public int? Page_length
        {
            get
            {
                return page_length;
            }
            set => page_length = value;
        }
        private int? parameter_page;
        /// <summary>
        /// 本页页码
        /// </summary>
        public int? Parameter_page
        {
            get => parameter_page;
            set => parameter_page = value;
        }
        #region 内机相关
        /// <summary>
        /// The p-indices in the doc comments restart at p0 in each of the three regions, so a
        /// p-number identifies a value only together with its region; p0 is the major version here
        /// but Voltage_version in the next region.
        /// </summary>
        private int? idu_major_version;
        /// <summary>
        /// p0：主版本号
        /// </summary>
        public int? Idu_major_version
        {
            get
            {
                return idu_major_version;
            }
            set => idu_major_version = value;
        }
        private int? idu_minor_version;
        /// <summary>
        /// p1：次版本号
        /// </summary>
        public int? Idu_minor_version
        {
            get
            {
                return idu_minor_version;
            }
            set => idu_minor_version = value;
        }
        private object idu_machine_type;
        /// <summary>
        /// p20：主板机型
        /// </summary>
        public object Idu_machine_type 
        {
            get => idu_machine_type;
            // The field is object so it can carry an enum, and the setter unboxes value as
            // model.OduTypeEnum, which works for a boxed OduTypeEnum or a boxed value of its
            // underlying integer type. Null throws NullReferenceException, and a string or a boxed
            // integer of another width throws InvalidCastException, leaving the old value in
            // place. The same rule holds for every other object property below that casts in its
            // setter.
            set => idu_machine_type =(model.OduTypeEnum)value;
        }
        /// <summary>
        /// Read-only from outside: there is no setter, and only Set_Idu_machine_mode writes this
        /// field.
        /// </summary>
        private object idu_machine_mode;

        public object Idu_machine_mode
        {
            get => idu_machine_mode;
        }
        /// <summary>
        /// Takes a plain int and converts it with an explicit int-to-enum cast, which never throws
        /// and does no range check; Set_Idu_machine_mode(7) stores (IduTypeEnum)7 whether or not 7
        /// is a named member, and the getter returns it boxed.
        /// </summary>
        public void Set_Idu_machine_mode(int idu_machine_mode_value)
        {
            idu_machine_mode = (model.IduTypeEnum)idu_machine_mode_value;
        }
        private int? idu_power_higher_bit;

        public int? Idu_power_higher_bit
        {
            get => idu_power_higher_bit;
            set => idu_power_higher_bit = value;
        }
        private object idu_mode;

        public object Idu_mode
        {
            get
            {
                return idu_mode;
            }
            // Stores the mode as model.IduModeEnum; Set_idu_serial takes its own mode argument and
            // does not read this field, so the two can disagree.
            set => idu_mode = (model.IduModeEnum)value;
        }
        private object is_elec_lock_mode;

        public object Is_elec_lock_mode
        {
            get => is_elec_lock_mode;
            // Yes/no properties unbox to CommonYesEnum, while on/off properties such as
            // Bypass_mode_enabled unbox to CommonOpenEnum; a caller has to pass either the enum
            // named in each setter or its underlying integer type.
            set => is_elec_lock_mode = (model.CommonEnum.CommonYesEnum)value;
        }
        private object bypass_mode_enabled;

        public object Bypass_mode_enabled
        {
            get => bypass_mode_enabled;
            set => bypass_mode_enabled = (model.CommonEnum.CommonOpenEnum)value;
        }
        private object is_my_home;

        public object Is_my_home
        {
            get => is_my_home;
            set => is_my_home = (model.CommonEnum.CommonYesEnum)value;
        }
        private object is_elec_heat;

        public object Is_elec_heat
        {
            get => is_elec_heat;
            set => is_elec_heat = (model.CommonEnum.CommonYesEnum)value;
        }
        private int? idu_protocol_version;
        /// <summary>
        /// p25：通讯协议版本
        /// </summary>
        public int? Idu_protocol_version
        {
            get
            {
                return idu_protocol_version;
            }
            set => idu_protocol_version = value;
        }
        private object software_platform;
        /// <summary>
        /// p26：软件平台类型
        /// </summary>
        public object Software_platform
        {
            get
            {
                return software_platform;
            }
            // Software and electric control platform use enums from backend.enums rather than the
            // model namespace; the unboxing rule is the same.
            set => software_platform = (backend.enums.SoftwarePlatformEnum)value;
        }
        private object electronic_control_platform;

        /// <summary>
        /// p27：电控平台类型
        /// </summary>
        public object Electronic_control_platform
        {
            get => electronic_control_platform;
            set => electronic_control_platform =(backend.enums.ElectricControlPlatformEnum)value;
        }
        private int? wind_amount;

        public int? Wind_amount 
        {
            get => wind_amount; 
            set => wind_amount = value;
        }
        /// <summary>
        /// A plain int? with no cast, unlike the flag properties above, so any integer is accepted.
        /// </summary>
        private int? double_sigle_director;

        public int? Double_sigle_director
        {
            get => double_sigle_director;
            set => double_sigle_director = value;
        }
        /// <summary>
        /// The nameplate airflow and nameplate director values are separate fields from Wind_amount
        /// and Double_sigle_director above; no code here copies or compares one pair with the
        /// other.
        /// </summary>
        private int? idu_nameplate_wind_amount;

        public int? Idu_nameplate_wind_amount 
        {
            get => idu_nameplate_wind_amount; 
            set => idu_nameplate_wind_amount = value;
        }
        private int? idu_nameplate_double_sigle_director;

        public int? Idu_nameplate_double_sigle_director
        {
            get
            {
                return idu_nameplate_double_sigle_director;
            }
            set => idu_nameplate_double_sigle_director=value;
        }
        /// <summary>
        /// Stored as one int; the b-numbered support flags that follow are separate fields assigned
        /// on their own, and this class never splits Mode_support into them. Setting Mode_support
        /// to 5 (bits b0 and b2) leaves Is_support_auto and Is_support_free_cool null until they
        /// are set too, and nothing stops the flags from contradicting the whole value.
        /// </summary>
        private int? mode_support;
        /// <summary>
        /// p28：模式支持
        /// </summary>
        public int? Mode_support
        {
            get => mode_support;
            set => mode_support = value;
        }

        private object is_support_exhaust_air;

        /// <summary>
        /// b12:支持排风
        /// </summary>
        public object Is_support_exhaust_air
        {
            get => is_support_exhaust_air; 
            // Each support flag unboxes to CommonYesEnum, so assigning null throws instead of
            // clearing the flag.
            set => is_support_exhaust_air =(model.CommonEnum.CommonYesEnum)value;
        }
        private object is_support_bypass;
        /// <summary>
        /// b11:支持旁通
        /// </summary>
        public object Is_support_bypass 
        { 
            get => is_support_bypass;
            set => is_support_bypass =(model.CommonEnum.CommonYesEnum)value;
        }
        private object is_support_heat_transfer;
        /// <summary>
        /// b10:支持焓交换
        /// </summary>
        public object Is_support_heat_transfer
        {
            get => is_support_heat_transfer;
            set => is_support_heat_transfer=(model.CommonEnum.CommonYesEnum)value;
        }
        private object is_support_supply_air;
        /// <summary>
        /// b3:支持送风
        /// </summary>
        public object Is_support_supply_air 
        { 
            get => is_support_supply_air;
            set => is_support_supply_air =(model.CommonEnum.CommonYesEnum)value;
        }
        private object is_support_free_cool;
        /// <summary>
        /// b2:支持自由冷
        /// </summary>
        public object Is_support_free_cool
        {
            get => is_support_free_cool;
            set => is_support_free_cool=(model.CommonEnum.CommonYesEnum)value;
        }
        private object is_support_auto;
        /// <summary>
        /// b0:支持自动
        /// </summary>
        public object Is_support_auto 
        { 
            get => is_support_auto;
            set => is_support_auto=(model.CommonEnum.CommonYesEnum)value;
        }
        private int? idu_unit_number;
        /// <summary>
        /// p36:机组外机主机台数
        /// </summary>
        public int? Idu_unit_number
        {
            get => idu_unit_number;
            set => idu_unit_number = value;
        }
        /// <summary>
        /// Fan power comes as three separate ints, p38 to p40, plus the unit value at p45; this
        /// class neither joins them into one number nor applies the unit to them.
        /// </summary>
        private int? idu_fan_power1;
        /// <summary>
        /// p38：风机功率补遗
        /// </summary>
        public int? Idu_fan_power1
        {
            get => idu_fan_power1;
            set => idu_fan_power1 = value;
        }
        private int? idu_fan_power2;
        /// <summary>
        /// p39：风机功率补遗
        /// </summary>
        public int? Idu_fan_power2
        {
            get => idu_fan_power2;
            set => idu_fan_power2 = value;
        }
        private int? idu_fan_power3;
        /// <summary>
        /// p40:风机功率补遗
        /// </summary>
        public int? Idu_fan_power3
        {
            get => idu_fan_power3;
            set => idu_fan_power3 = value;
        }
        /// <summary>
        /// Exposed read-only; its runtime enum type depends on the mode passed to Set_idu_serial,
        /// so a reader has to test whether the returned object is an IduSerialTypeEnum or a
        /// WindSerialTypeEnum, and it is null if the method was never called with mode 0 or 1.
        /// </summary>
        private object idu_serial;
        /// <summary>
        /// p42:机组功能序列
        /// </summary>
        public object Idu_serial
        {
            get => idu_serial;
        }
        /// <summary>
        /// Picks the enum by idu_mode: 0 stores model.IduSerialTypeEnum, 1 stores
        /// model.WindSerialTypeEnum, and any other mode leaves the current value untouched. The
        /// int-to-enum cast does no range check, so Set_idu_serial(1, 5) stores
        /// (WindSerialTypeEnum)5 even if 5 has no named member.
        /// </summary>
        public void Set_idu_serial(int idu_mode,int idu_serial_value)
        {

            if (idu_mode == 0)
            {
                idu_serial = (model.IduSerialTypeEnum)idu_serial_value;
            }
            // Written as a second if rather than else if; since one int cannot be both 0 and 1, at
            // most one branch runs per call.
            if (idu_mode == 1)
            {
                idu_serial = (model.WindSerialTypeEnum)idu_serial_value;
            }
        }
        private int? idu_EXV_type;
        /// <summary>
        /// p43：新风内机电子体积调节阀功能
        /// </summary>
        public int? Idu_EXV_type
        {
            get => idu_EXV_type;
            set => idu_EXV_type = value;
        }

        private int? idu_fan_power_unit;
        /// <summary>
        /// p45:新风内机功率unit
        /// </summary>
        public int? Idu_fan_power_unit
        {
            get => idu_fan_power_unit;
            set => idu_fan_power_unit = value;
        }
        private object idu_humidify;
        /// <summary>
        /// p46：内机加湿器功能
        /// </summary>
        public object Idu_humidify
        {
            get => idu_humidify;
            set => idu_humidify =(model.CommonEnum.CommonYesEnum)value;
        }
        private object idu_self_cleaning;
        /// <summary>
        /// p47：内机自清洁功能
        /// </summary>
        public object Idu_self_cleaning
        {
            get => idu_self_cleaning;
            set => idu_self_cleaning =(model.CommonEnum.CommonYesEnum)value;
        }
        /// <summary>
        /// Unlike the humidifier and self-cleaning flags above it, this value is a plain int? with
        /// no cast.
        /// </summary>
        private int? idu_windshield;
        /// <summary>
        /// p48：对风自清洁
        /// </summary>
        public int? Idu_windshield
        {
            get => idu_windshield;
            set => idu_windshield = value;
        }
        private object idu_fan_type;
        /// <summary>
        /// p49:风机控制类型 b0：温升控压 b1：温升控速 b2：转速控压 b3：转速控速
        /// </summary>
        public object Idu_fan_type
        {
            get
            {
                return idu_fan_type;
            }
            // The doc lists b0 to b3, but the setter unboxes the whole value as one
            // model.FanTypeEnum, so a value of 3 (b0 and b1 both set) is stored as (FanTypeEnum)3
            // rather than as two separate flags.
            set => idu_fan_type = (model.FanTypeEnum)value;
        }
        private object idu_support_test;
        /// <summary>
        /// p55:机组是否检测
        /// </summary>
        public object Idu_support_test
        {
            get
            {
                return idu_support_test;
            }
            set => idu_support_test =(model.CommonEnum.CommonYesEnum)value;
        }
        private int? idu_left_right_wind_bar;
        /// <summary>
        /// p66:左/右扫风特性
        /// </summary>
        public int? Idu_left_right_wind_bar
        {
            get => idu_left_right_wind_bar;
            set => idu_left_right_wind_bar = value;
        }
        private int? idu_up_down_wind_bar;
        /// <summary>
        /// p67:上/下扫风特性
        /// </summary>
        public int? Idu_up_down_wind_bar
        {
            get => idu_up_down_wind_bar;
            set => idu_up_down_wind_bar = value;
        }
        /// <summary>
        /// The on/off features from here down to Idu_parameter_memory unbox to CommonOpenEnum; the
        /// counts and Idu_smart_eye in between stay plain ints.
        /// </summary>
        private object idu_human_enable;
        /// <summary>
        /// p70:内机人感功能
        /// </summary>
        public object Idu_human_enable
        {
            get => idu_human_enable;
            set => idu_human_enable =(model.CommonEnum.CommonOpenEnum)value;
        }
        /// <summary>
        /// Has no doc comment of its own but uses the same CommonOpenEnum cast as the neighbouring
        /// switches.
        /// </summary>
        private object idu_wifi_enable;

        public object Idu_wifi_enable
        {
            get => idu_wifi_enable;
            set => idu_wifi_enable = (model.CommonEnum.CommonOpenEnum)value;
        }
        private object idu_comfortable_wind_enable;
        /// <summary>
        /// p71:内机舒适风
        /// </summary>
        public object Idu_comfortable_wind_enable
        {
            get => idu_comfortable_wind_enable;
            set => idu_comfortable_wind_enable =(model.CommonEnum.CommonOpenEnum)value;
        }
        private object idu_wind_chasing_enable;
        /// <summary>
        /// p72:内机追风功能
        /// </summary>
        public object Idu_wind_chasing_enable
        {
            get
            {
                return idu_wind_chasing_enable;
            }
            set => idu_wind_chasing_enable = (model.CommonEnum.CommonOpenEnum)value;
        }
        private object idu_wind_shelter_enable;
        /// <summary>
        /// p73:内机防风功能
        /// </summary>
        public object Idu_wind_shelter_enable
        {
            get => idu_wind_shelter_enable;
            set => idu_wind_shelter_enable = (model.CommonEnum.CommonOpenEnum)value;
        }
        private object idu_no_wind_feel_enable;
        /// <summary>
        /// p74：内机无风感
        /// </summary>
        public object Idu_no_wind_feel_enable
        {
            get => idu_no_wind_feel_enable;
            set => idu_no_wind_feel_enable = (model.CommonEnum.CommonOpenEnum)value;
        }
        private object idu_wind_strong_feel_enable;
        /// <summary>
        /// p75：内机强力风
        /// </summary>
        public object Idu_wind_strong_feel_enable
        {
            get => idu_wind_strong_feel_enable;
            set => idu_wind_strong_feel_enable = (model.CommonEnum.CommonOpenEnum)value;
        }

        private object idu_wind_3d_enable;
        /// <summary>
        /// p76：内机3D风
        /// </summary>
        public object Idu_wind_3d_enable
        {
            get => idu_wind_3d_enable;
            set => idu_wind_3d_enable =(model.CommonEnum.CommonOpenEnum)value;
        }
        /// <summary>
        /// Counts are stored as plain ints with no upper bound enforced.
        /// </summary>
        private int? idu_digital_num;
        /// <summary>
        /// p77：数码管数量
        /// </summary>
        public int? Idu_digital_num
        {
            get => idu_digital_num;
            set => idu_digital_num = value;
        }
        private int? idu_display_board;
        /// <summary>
        /// p78:无线显示器/簇设备数量
        /// </summary>
        public int? Idu_display_board
        {
            get => idu_display_board;
            set => idu_display_board = value;
        }
        private int? idu_smart_eye;
        /// <summary>
        /// p80：内机智能眼
        /// </summary>
        public int? Idu_smart_eye
        {
            get => idu_smart_eye;
            set => idu_smart_eye = value;
        }
        private object idu_light_sensitive;
        /// <summary>
        /// p81：内机光感调光
        /// </summary>
        public object Idu_light_sensitive
        {
            get => idu_light_sensitive;
            set => idu_light_sensitive = (model.CommonEnum.CommonOpenEnum)value;
        }
        private object idu_parameter_memory;
        /// <summary>
        /// p82：内机参数记忆
        /// </summary>
        public object Idu_parameter_memory
        { 
            get => idu_parameter_memory;
            set => idu_parameter_memory =(model.CommonEnum.CommonOpenEnum)value;
        }
        /// <summary>
        /// The heating power in watts is independent of Electric_heating_valid below; the class
        /// does not zero or ignore the power when that switch is off.
        /// </summary>
        private int? electric_heating_power;
        /// <summary>
        /// p83：电辅热功率(W)
        /// </summary>
        public int? Electric_heating_power
        {
            get => electric_heating_power;
            set => electric_heating_power = value;
        }
        private object electric_heating_valid;
        /// <summary>
        /// p84：新风内机电辅热功能有效性
        /// </summary>
        public object Electric_heating_valid
        {
            get => electric_heating_valid;
            // The validity flags p84 to p91 all unbox to CommonOpenEnum; each is null until its
            // own setter runs, so a flag that was never set reads as null rather than as off.
            set => electric_heating_valid =(model.CommonEnum.CommonOpenEnum)value;
        }
        private object tvoc_sensor_valid;
        /// <summary>
        /// p85：新风内机TVOC传感器有效性
        /// </summary>
        public object TVOC_sensor_valid
        {
            get => tvoc_sensor_valid;
            set => tvoc_sensor_valid =(model.CommonEnum.CommonOpenEnum)value;
        }
        private object co2_sensor_valid;

        /// <summary>
        /// p86：新风内机CO₂传感器有效性
        /// </summary>
        public object CO2_sensor_valid
        {
            get => co2_sensor_valid;
            set => co2_sensor_valid=(model.CommonEnum.CommonOpenEnum)value;
        }
        private object formaldehyde_sensor_valid;

        /// <summary>
        /// p87:新风内机甲醛传感器有效性
        /// </summary>
        public object Formaldehyde_sensor_valid
        {
            get => formaldehyde_sensor_valid; 
            set => formaldehyde_sensor_valid =(model.CommonEnum.CommonOpenEnum)value;
        }
        private object ele_pro_valid;
        /// <summary>
        /// p88：新风内机静电净化有效性
        /// </summary>
        public object Ele_pro_valid
        {
            get => ele_pro_valid;
            set => ele_pro_valid =(model.CommonEnum.CommonOpenEnum)value;
        }
        private object humidify_valid;


        /// <summary>
        /// p89：新风内机加湿件有效性
        /// </summary>
        public object Humidify_valid
        {
            get => humidify_valid;
            set => humidify_valid =(model.CommonEnum.CommonOpenEnum)value;
        }
        /// <summary>
        /// The backing field is named PM_sensor_valid while its property is PM_sensor_valid1;
        /// anything reaching the value by property name has to use PM_sensor_valid1.
        /// </summary>
        private object PM_sensor_valid;
        /// <summary>
        /// p90：新风内机PM传感器有效性
        /// </summary>
        public object PM_sensor_valid1 
        {
            get => PM_sensor_valid;
            set => PM_sensor_valid =(model.CommonEnum.CommonOpenEnum)value;
        }
        private object humidity_sensor_valid;
        /// <summary>
        /// p91：新风内机湿度传感器有效性
        /// </summary>
        public object Humidity_sensor_valid
        {
            get => humidity_sensor_valid;
            set => humidity_sensor_valid =(model.CommonEnum.CommonOpenEnum)value;
        }
        private int? module1_type;
        /// <summary>
        /// p92：遥控器模块1类型
        /// </summary>
        public int? Module1_type
        {
            get => module1_type;
            set =>module1_type = value;
        }
        private int? module2_type;
        /// <summary>
        /// p93：遥控器模块2类型
        /// </summary>
        public int? Module2_type
        {
            get => module2_type;
            set => module2_type = value;
        }
        private int? driver_version;
        /// <summary>
        /// p99：驱动电路版本号
        /// </summary>
        public int? Driver_version
        {
            get => driver_version;
            set => driver_version = value;
        }
        private int? tunnel_count;
        /// <summary>
        /// p100：室内机个数
        /// </summary>
        public int? Tunnel_count
        {
            get => tunnel_count;
            set => tunnel_count = value;
        }

        /// <summary>
        /// V8_support_auto_clean and Is_support_heat_water store whatever object they are given,
        /// with no cast, so unlike the flags above they accept null and the caller decides their
        /// runtime type.
        /// </summary>
        private object v8_support_auto_clean;

        public object V8_support_auto_clean
        {
            get => v8_support_auto_clean;
            set => v8_support_auto_clean = value;
        }
        private object is_support_heat_water;
        public object Is_support_heat_water
        {
            get => is_support_heat_water;
            set => is_support_heat_water = value;
        }
        private int? extented_num;

        public int? Extented_num
        {
            get => extented_num;
            set => extented_num = value;
        }
        /// <summary>
        /// AutoModeWindSpeelCanSet and the two properties after it go back to CommonYesEnum
        /// unboxing, so assigning null to them throws.
        /// </summary>
        private object autoModeWindSpeelCanSet;

        public object AutoModeWindSpeelCanSet
        {
            get => autoModeWindSpeelCanSet;
            set => autoModeWindSpeelCanSet = (model.CommonEnum.CommonYesEnum)value;
        }
        private object is_dual_heat_source_control;

        public object Is_dual_heat_source_control
        {
            get => is_dual_heat_source_control;
            set => is_dual_heat_source_control = (model.CommonEnum.CommonYesEnum)value;
        }
        private object is_heating_water_valve_control;
        public object Is_heating_water_valve_control
        {
            get => is_heating_water_valve_control;
            set =>is_heating_water_valve_control = (model.CommonEnum.CommonYesEnum)value;
        }
        /// <summary>
        /// Stored uncast like V8_support_auto_clean, so it can hold any object, including null, in
        /// contrast to the CommonYesEnum flags just above it.
        /// </summary>
        private object is_support_refrigerant_sensor;
        public object Is_support_refrigerant_sensor
        {
            get => is_support_refrigerant_sensor;
            set =>is_support_refrigerant_sensor = value;
        }
        #endregion
        #region 系统软硬件相关
        /// <summary>
        /// This region's p-numbering starts again at p0 and is independent of the indoor-unit
        /// region above; all version and chip fields here are plain ints.
        /// </summary>
        private int? voltage_version;
        /// <summary>
        /// p0：电源版本
        /// </summary>
        public int? Voltage_version
        {
            get => voltage_version;
            set => voltage_version = value;
        }
        private int? chip_model;
        /// <summary>
        /// p2：用的芯片型号
        /// </summary>
        public int? Chip_model
        {
            get => chip_model;
            set => chip_model = value;
        }
        private int? program_main_version;
        /// <summary>
        /// p3：程序的大版本
        /// </summary>
        public int? Program_main_version
        {
            get => program_main_version;
            set => program_main_version = value;
        }
        private int? program_sub_version;
        /// <summary>
        /// p4：程序小版本
        /// </summary>
        public int? Program_sub_version
        {
            get => program_sub_version;
            set => program_sub_version = value;
        }
        /// <summary>
        /// Stored uncast, so any object or null is accepted, unlike Refrigerant_sensor_manufacturer
        /// below, which unboxes to backend.enums.ManufacturerEnum.
        /// </summary>
        private object is_supports_gas_control;
        /// <summary>
        /// p5：燃气温控器控制热泉生活热水
        /// </summary>
        public object Is_supports_gas_control
        {
            get => is_supports_gas_control;
            set => is_supports_gas_control = value;
        }
        private int? software_version;
        /// <summary>
        /// p6：控制软件版本号
        /// </summary>
        public int? Software_version
        {
            get => software_version;
            set => software_version = value;
        }
        private object refrigerant_sensor_manufacturer;
        /// <summary>
        /// p7：空调器制冷剂传感器厂商
        /// </summary>
        public object Refrigerant_sensor_manufacturer
        {
            get => refrigerant_sensor_manufacturer;
            set => refrigerant_sensor_manufacturer = (backend.enums.ManufacturerEnum)value;
        }
        /// <summary>
        /// Communication board and refrigerant sensor versions come as main/sub pairs of separate
        /// ints; no combined value such as main.sub is built here.
        /// </summary>
        private int? communication_board_main_version;
        /// <summary>
        /// p8：室内机通讯主版本
        /// </summary>
        public int? Communication_board_main_version
        {
            get => communication_board_main_version;
            set => communication_board_main_version = value;
        }
        private int? communication_board_sub_version;
        /// <summary>
        /// p9：室内机通讯子版本
        /// </summary>
        public int? Communication_board_sub_version
        {
            get => communication_board_sub_version;
            set => communication_board_sub_version = value;
        }
        private int? refrigerant_sensor_main_version;
        /// <summary>
        /// p10：室内机制冷剂侧主版本
        /// </summary>
        public int? Refrigerant_sensor_main_version
        {
            get => refrigerant_sensor_main_version;
            set => refrigerant_sensor_main_version = value;
        }
        private int? refrigerant_sensor_sub_version;
        /// <summary>
        /// p11：室内机制冷剂侧子版本
        /// </summary>
        public int? Refrigerant_sensor_sub_version
        {
            get => refrigerant_sensor_sub_version;
            set => refrigerant_sensor_sub_version = value;
        }

        #endregion
        #region 水机内机独有
        /// <summary>
        /// Third region, with its own numbering: its p1 and p2 are separate fields from
        /// Idu_minor_version and Chip_model even though the indices repeat.
        /// </summary>
        private int? pump_software_version;
        /// <summary>
        /// p1:室内机控制中循环水泵芯片的软件版本号
        /// </summary>
        public int? Pump_software_version
        {
            get => pump_software_version;
            set => pump_software_version = value;
        }
        private int? water_pump_chip_ID;
        /// <summary>
        /// p2：室内机控制中循环水泵芯片的ID
        /// </summary>
        public int? Water_pump_chip_ID
        {
            get => water_pump_chip_ID;
            set => water_pump_chip_ID = value;
        }
        #endregion


    }
}
