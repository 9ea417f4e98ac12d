/*
 * Holds one outdoor-unit parameter record: the addressing of the message that carried it, its page
 * length and page number, then version numbers, hardware configuration codes and feature flags.
 * Every value sits in a private field behind a public property, and the class does nothing else.
 * Numeric values are nullable, so an unset field reads as null. About thirty values are typed as
 * object, and their setters convert the incoming value to an enum, so a reader gets a boxed enum
 * back. Instances share no state, and properties can be set in any order.
 */
using backend.enums;
using model.enums;

namespace model
{
    /// <summary>
    /// The class is a mutable container with no constructor logic or validation. The only behaviour
    /// is in the object-typed setters, which can throw on a value of the wrong type, so a caller
    /// that fills properties one by one may leave the instance partly set if an assignment fails.
    /// </summary>
    public class ODU_7f_0 : BaseEntity
    {
        /// <summary>
        /// 目标设备地址
        /// </summary>
        private int? target_device_address;

        /// <summary>
        /// 目标系统地址
        /// </summary>
        private int? target_system_address;

        /// <summary>
        /// 目标设备类型
        /// </summary>
        private int? target_device_type;

        /// <summary>
        /// 源设备地址
        /// </summary>
        private int? original_device_address;

        /// <summary>
        /// 源系统地址
        /// </summary>
        private int? original_system_address;

        /// <summary>
        /// 源设备类型
        /// </summary>
        private int? original_device_type;

        /// <summary>
        /// 数据长度
        /// </summary>
        private int? page_length;

        /// <summary>
        /// 参数页
        /// </summary>
        private int? parameter_page;

        /// <summary>
        /// 软件主版本号
        /// </summary>
        private int? odu_major_version;

        /// <summary>
        /// 软件次版本号
        /// </summary>
        private int? odu_minor_version;

        /// <summary>
        /// 机组类型
        /// </summary>
        private object odu_machine_type;

        /// <summary>
        /// 供电类型
        /// </summary>
        private object odu_power_supply;

        /// <summary>
        /// 主备机型
        /// </summary>
        private object odu_max_min_model;

        /// <summary>
        /// 风向类型
        /// </summary>
        private object odu_wind_way;

        /// <summary>
        /// 是否水机
        /// </summary>
        private object odu_water_model;

        /// <summary>
        /// 回收器类型
        /// </summary>
        private object odu_model_way;

        /// <summary>
        /// 机型系列
        /// </summary>
        private object odu_device_release;

        /// <summary>
        /// 热回收类型0：默认机型（DR机组），1：GT机型
        /// </summary>
        private object heat_recovery_type;

        /// <summary>
        /// 压机配置2
        /// </summary>
        private int? odu_compressor_fit2;

        /// <summary>
        /// 压机配置
        /// </summary>
        private int? odu_compressor_fit;

        /// <summary>
        /// Myhome外机类型： 0：非Myhome机型 1-3：Myhome机型，详见宏定义 OU_TYPE_*
        /// </summary>
        private object odu_myhome;

        /// <summary>
        /// 电源选择
        /// </summary>
        private int? idu_power_choose;

        /// <summary>
        /// 制冷剂类型
        /// </summary>
        private object refrigerant_type;

        /// <summary>
        /// IDU通讯方式
        /// </summary>
        private int? odu_link_way;

        /// <summary>
        /// 绑定室内机
        /// </summary>
        private int? odu_bind_idu;

        /// <summary>
        /// 显示使用
        /// </summary>
        private int? odu_elec_lock;

        /// <summary>
        /// 散热片机型类型
        /// </summary>
        private int? heat_dissipation_type;

        /// <summary>
        /// 变频压机厂家
        /// </summary>
        private object odu_compressor_brand;

        /// <summary>
        /// 变频压机类型
        /// </summary>
        private object odu_compressor_type;

        /// <summary>
        /// 外机风机类型
        /// </summary>
        private object odu_fan_type;

        /// <summary>
        /// 电机功率单位
        /// </summary>
        private int? odu_fan_power_unit;

        /// <summary>
        /// 压缩机排量单位
        /// </summary>
        private int? odu_compressor_displacement_unit;

        /// <summary>
        /// 协议版本
        /// </summary>
        private int? odu_protocol_version;

        /// <summary>
        /// 单机运行匹数，不带小数点直接按对应数值只有1个小数点的情况就是除以10  特殊的12.5匹、14.15匹或其他带2位小数的单独判断
        /// </summary>
        private double? odu_run_horses;

        /// <summary>
        /// 单机匹数，不带小数点直接按对应数值只有1个小数点的情况就是除以10  特殊的12.5匹、14.15匹或其他带2位小数的单独判断
        /// </summary>
        private double? odu_nameplate_horses;

        /// <summary>
        /// 分流系数
        /// </summary>
        private int? odu_ka;

        /// <summary>
        /// 压机1参数
        /// </summary>
        private double? odu_compressor_emission1;

        /// <summary>
        /// 压机2参数
        /// </summary>
        private double? odu_compressor_emission2;

        /// <summary>
        /// 压机3参数
        /// </summary>
        private double? odu_compressor_emission3;

        /// <summary>
        /// Fourth value in the same double? series as the three fields above it, exposed unchanged
        /// through Odu_compressor_emission4.
        /// </summary>
        private double? odu_compressor_emission4;

        /// <summary>
        /// 外机风机功率1
        /// </summary>
        private int? odu_fan_power1;

        /// <summary>
        /// 外机风机功率2
        /// </summary>
        private int? odu_fan_power2;

        /// <summary>
        /// 外机风机功率3
        /// </summary>
        private int? odu_fan_power3;

        /// <summary>
        /// 外机风机功率4
        /// </summary>
        private int? odu_fan_power4;

        /// <summary>
        /// EXV1类型
        /// </summary>
        private object odu_type_EXV1;

        /// <summary>
        /// EXV2类型
        /// </summary>
        private object odu_type_EXV2;

        /// <summary>
        /// EXV3类型
        /// </summary>
        private object odu_type_EXV3;

        /// <summary>
        /// EXV4类型
        /// </summary>
        private object odu_type_EXV4;

        /// <summary>
        /// 自清洁功能 12k-24及Vx多联机需设置
        /// </summary>
        private object odu_self_cleaning;

        /// <summary>
        /// 是否有自动模式
        /// </summary>
        private object is_have_auto_mode;

        /// <summary>
        /// 是否有兼顾运行模式
        /// </summary>
        private object is_have_OTA;

        /// <summary>
        /// 是否有地暖功能
        /// </summary>
        private object is_have_underfloor_heating;

        /// <summary>
        /// 非GT机型的热水设备是否使能
        /// </summary>
        private object is_have_water_heating;

        /// <summary>
        /// 是否热回收机型
        /// </summary>
        private object is_dr_heating;

        /// <summary>
        /// DSP模块类型： 1：扩增模块中为DSP1，卡达模块中为DSP1（主），pic正式版 2：扩增模块中为DSP2，卡达模块中为DSP1（从），pic正式版 3：扩增模块中为DSP3，卡达模块中为DSP2（主），pic正式版 4：扩增模块中为DSP4，卡达模块中为DSP2（从），pic正式版 11：扩增模块中为DSP1，卡达模块中为DSP1（主），pic测试版 12：扩增模块中为DSP2，卡达模块中为DSP1（从），pic测试版 13：扩增模块中为DSP3，卡达模块中为DSP2（主），pic测试版 14：扩增模块中为DSP4，卡达模块中为DSP2（从），pic测试版 101-102:扩增模块中作为直流转换模块 257-260:加湿模块
        /// </summary>
        private int? module1_type;

        /// <summary>
        /// Like module1_type, this is a plain nullable int with no mapping; any code table applied
        /// to it is up to the caller.
        /// </summary>
        private int? module2_type;

        private int? module3_type;

        private int? module4_type;

        /// <summary>
        /// 15 25KW机型驱动板 1：LG10-60235B-60235A ； 5：LG10-60235B-60235A_支持ZEV及ZSV 2：LG10-60278B-60278A ； 10：LG10-60278B-60278A_支持ZEV及ZSV 3：LG10-60449B-60449A ；6：LG10-60449B-60449A_支持ZEV及ZSV 4:LG10-60262B-60262A ;7：LG10-60262B-60262A_支持ZEV及ZSV 8：其他驱动板 9：600BT1750_支持ZEV及ZSV
        /// </summary>
        private int? driver1_version;

        /// <summary>
        /// Stored and returned as a raw int with no translation, the same as driver1_version.
        /// </summary>
        private int? driver2_version;

        /// <summary>
        /// 变频机型支持喷雾功能 0：禁用 1：启用
        /// </summary>
        private object sprayFunction;

        /// <summary>
        /// 电子膜加热功能是否启用 0：禁用，1：启用
        /// </summary>
        private object is_electric_chassis_heating_enable;

        /// <summary>
        /// 主板电控盒加热功能是否启用 0：禁用，1：启用
        /// </summary>
        private object is_electric_control_box_heating;

        /// <summary>
        /// 扩展板功能是否启用 0：禁用，1：启用
        /// </summary>
        private object is_expansion_board_enbale;

        /// <summary>
        /// 两段式机组 0：VRF普通机种 3：变负荷机型 5：平台机：V5i机组
        /// </summary>
        private int? odu_type_extend;

        /// <summary>
        /// These four fields and their properties pass values through untouched, and each stays
        /// null until a caller assigns it.
        /// </summary>
        private int? chip_type;

        private int? voltage_version;

        private int? mLink_subversion;

        private int? mLink_master_version;

        /// <summary>
        /// EXV5类型
        /// </summary>
        private object odu_type_EXV5;

        /// <summary>
        /// EXV6类型
        /// </summary>
        private object odu_type_EXV6;

        /// <summary>
        /// 机组1IPM主版本
        /// </summary>
        private short? odu_load_software_main_version;

        /// <summary>
        /// 机组1IPM子版本
        /// </summary>
        private short? odu_load_software_sub_version;

        /// <summary>
        /// 驱动3版本号
        /// </summary>
        private short? driver3_software_version;

        /// <summary>
        /// 驱动4版本号
        /// </summary>
        private short? driver4_software_version;

        /// <summary>
        /// 内置电表主版本
        /// </summary>
        private short? built_in_AC_meter_main_version;

        /// <summary>
        /// 内置电表子版本
        /// </summary>
        private short? built_in_AC_meter_sub_version;

        /// <summary>
        /// 外机智能控制盒主版本
        /// </summary>
        private short? smart_control_box_main_version;

        /// <summary>
        /// 外机智能控制盒子版本
        /// </summary>
        private short? smart_control_box_sub_version;

        /// <summary>
        /// The addressing and paging properties are plain pass-throughs: nothing checks that a
        /// target or source address is in range or that Page_length matches the data, and null
        /// means the value was never set.
        /// </summary>
        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Target_device_type { get => target_device_type; set => target_device_type = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Original_device_type { get => original_device_type; set => original_device_type = value; }
        public int? Page_length { get => page_length; set => page_length = value; }
        public int? Parameter_page { get => parameter_page; set => parameter_page = value; }
        public int? Odu_major_version { get => odu_major_version; set => odu_major_version = value; }
        public int? Odu_minor_version { get => odu_minor_version; set => odu_minor_version = value; }
        /// <summary>
        /// Unlike its neighbours, this setter does not unbox directly. It first passes the value to
        /// util.Extensions.ToInt, then casts the int result to OduTypeEnum, so what input types it
        /// accepts depends on that helper.
        /// </summary>
        public object Odu_machine_type { get => odu_machine_type; set => odu_machine_type = (OduTypeEnum)util.Extensions.ToInt(value); }
        /// <summary>
        /// Direct unboxing cast: value must be a boxed PowerType or a boxed value of its underlying
        /// integral type. Null throws NullReferenceException, and a boxed value of another numeric
        /// type, such as a long for an int-based enum, throws InvalidCastException. The same rule
        /// holds for every setter written as (SomeEnum)value.
        /// </summary>
        public object Odu_power_supply { get => odu_power_supply; set => odu_power_supply = (CommonEnum.PowerType)value; }
        public object Odu_max_min_model { get => odu_max_min_model; set => odu_max_min_model = (MultiTypeEnum)value; }
        public object Odu_wind_way { get => odu_wind_way; set => odu_wind_way = (DeviceWindTypeEnum)value; }
        public object Odu_water_model { get => odu_water_model; set => odu_water_model = (CommonEnum.CommonYesEnum)value; }
        public object Odu_model_way { get => odu_model_way; set => odu_model_way = (RecyclingTypeEnum)value; }
        public object Odu_device_release { get => odu_device_release; set => odu_device_release = (OduSerialTypeEnum)value; }
        /// <summary>
        /// Odu_compressor_fit2 is declared far below but is a separate, independent value; setting
        /// one never changes the other.
        /// </summary>
        public int? Odu_compressor_fit { get => odu_compressor_fit; set => odu_compressor_fit = value; }
        /// <summary>
        /// The cast does not check range. If the underlying type accepts it, a boxed 2 is stored as
        /// (CommonEnum.CommonYesEnum)2 even when that enum has no member for 2, and ToString on it
        /// then returns "2" instead of a name.
        /// </summary>
        public object Odu_myhome { get => odu_myhome; set => odu_myhome = (CommonEnum.CommonYesEnum)value; }
        public int? Idu_power_choose { get => idu_power_choose; set => idu_power_choose = value; }
        /// <summary>
        /// Same direct-unbox rule as Odu_power_supply; the stored value is a boxed
        /// RefrigerantTypeEnum.
        /// </summary>
        public object Refrigerant_type { get => refrigerant_type; set => refrigerant_type = (CommonEnum.RefrigerantTypeEnum)value; }
        public int? Odu_link_way { get => odu_link_way; set => odu_link_way = value; }
        public int? Odu_bind_idu { get => odu_bind_idu; set => odu_bind_idu = value; }
        public int? Odu_elec_lock { get => odu_elec_lock; set => odu_elec_lock = value; }
        public int? Heat_dissipation_type { get => heat_dissipation_type; set => heat_dissipation_type = value; }
        /// <summary>
        /// The three compressor and fan setters store boxed enums of their own types, so comparing
        /// a read-back value with a plain boxed int through object.Equals gives false even when the
        /// numbers match.
        /// </summary>
        public object Odu_compressor_brand { get => odu_compressor_brand; set => odu_compressor_brand = (CompressorBrandEnum)value; }
        public object Odu_compressor_type { get => odu_compressor_type; set => odu_compressor_type = (CompressorTypeEnum)value; }
        public object Odu_fan_type { get => odu_fan_type; set => odu_fan_type = (FanSerialTypeEnum)value; }
        public int? Odu_fan_power_unit { get => odu_fan_power_unit; set => odu_fan_power_unit = value; }
        public int? Odu_compressor_displacement_unit { get => odu_compressor_displacement_unit; set => odu_compressor_displacement_unit = value; }
        public int? Odu_protocol_version { get => odu_protocol_version; set => odu_protocol_version = value; }
        /// <summary>
        /// The double is stored exactly as assigned. No division by 10 or other scaling happens
        /// here, so a caller that needs a horsepower figure must convert it before setting or after
        /// reading.
        /// </summary>
        public double? Odu_run_horses { get => odu_run_horses; set => odu_run_horses = value; }
        public double? Odu_nameplate_horses { get => odu_nameplate_horses; set => odu_nameplate_horses = value; }
        public int? Odu_ka { get => odu_ka; set => odu_ka = value; }
        /// <summary>
        /// The four emission properties are plain double? pass-throughs with no unit conversion.
        /// </summary>
        public double? Odu_compressor_emission1 { get => odu_compressor_emission1; set => odu_compressor_emission1 = value; }
        public double? Odu_compressor_emission2 { get => odu_compressor_emission2; set => odu_compressor_emission2 = value; }
        public double? Odu_compressor_emission3 { get => odu_compressor_emission3; set => odu_compressor_emission3 = value; }
        public double? Odu_compressor_emission4 { get => odu_compressor_emission4; set => odu_compressor_emission4 = value; }
        /// <summary>
        /// Fan powers are raw ints. Odu_fan_power_unit is a separate property, and nothing here
        /// combines the two.
        /// </summary>
        public int? Odu_fan_power1 { get => odu_fan_power1; set => odu_fan_power1 = value; }
        public int? Odu_fan_power2 { get => odu_fan_power2; set => odu_fan_power2 = value; }
        public int? Odu_fan_power3 { get => odu_fan_power3; set => odu_fan_power3 = value; }
        public int? Odu_fan_power4 { get => odu_fan_power4; set => odu_fan_power4 = value; }
        /// <summary>
        /// Two-step cast: value is first unboxed to int, so it must be a boxed int (or an int-based
        /// enum), then converted to ExvTypeEnum. For example, a boxed 5 becomes ExvTypeEnum 5 with
        /// no range check. Null throws NullReferenceException, and a boxed short or byte throws
        /// InvalidCastException. The EXV2–EXV6 setters use the same pattern.
        /// </summary>
        public object Odu_type_EXV1 { get => odu_type_EXV1; set => odu_type_EXV1 = (backend.enums.ExvTypeEnum)(int)value; }
        public object Odu_type_EXV2 { get => odu_type_EXV2; set => odu_type_EXV2 = (backend.enums.ExvTypeEnum)(int)value; }
        public object Odu_type_EXV3 { get => odu_type_EXV3; set => odu_type_EXV3 = (backend.enums.ExvTypeEnum)(int)value; }
        public object Odu_type_EXV4 { get => odu_type_EXV4; set => odu_type_EXV4 = (backend.enums.ExvTypeEnum)(int)value; }
        /// <summary>
        /// Same unbox-to-int-then-cast pattern as the EXV setters, here ending in CommonYesEnum.
        /// </summary>
        public object Is_have_auto_mode { get => is_have_auto_mode; set => is_have_auto_mode = (CommonEnum.CommonYesEnum)(int)value; }
        public object Odu_self_cleaning { get => odu_self_cleaning; set => odu_self_cleaning = (CommonEnum.CommonYesEnum)(int)value; }
        /// <summary>
        /// Module codes are kept as plain ints; the value table documented on module1_type is not
        /// enforced.
        /// </summary>
        public int? Module1_type { get => module1_type; set => module1_type = value; }
        public int? Module2_type { get => module2_type; set => module2_type = value; }
        public int? Module3_type { get => module3_type; set => module3_type = value; }
        public int? Module4_type { get => module4_type; set => module4_type = value; }
        public int? Driver1_version { get => driver1_version; set => driver1_version = value; }
        public int? Driver2_version { get => driver2_version; set => driver2_version = value; }
        /// <summary>
        /// The four flags from here to Is_expansion_board_enbale use the direct-unbox rule
        /// described at Odu_power_supply, so each accepts only a boxed CommonYesEnum or its
        /// underlying type.
        /// </summary>
        public object SprayFunction { get => sprayFunction; set => sprayFunction = (CommonEnum.CommonYesEnum)value; }
        public object Is_electric_chassis_heating_enable { get => is_electric_chassis_heating_enable; set => is_electric_chassis_heating_enable = (CommonEnum.CommonYesEnum)value; }
        public object Is_electric_control_box_heating { get => is_electric_control_box_heating; set => is_electric_control_box_heating = (CommonEnum.CommonYesEnum)value; }
        public object Is_expansion_board_enbale { get => is_expansion_board_enbale; set => is_expansion_board_enbale = (CommonEnum.CommonYesEnum)value; }
        public int? Odu_type_extend { get => odu_type_extend; set => odu_type_extend = value; }
        public int? Odu_compressor_fit2 { get => odu_compressor_fit2; set => odu_compressor_fit2 = value; }
        public object Is_have_OTA { get => is_have_OTA; set => is_have_OTA = (CommonEnum.CommonYesEnum)value; }
        public object Is_have_underfloor_heating { get => is_have_underfloor_heating; set => is_have_underfloor_heating = (CommonEnum.CommonYesEnum)value; }
        public object Is_have_water_heating { get => is_have_water_heating; set => is_have_water_heating = (CommonEnum.CommonYesEnum)value; }
        /// <summary>
        /// This is the one object-typed property whose setter does no conversion. Whatever object
        /// is assigned, including null or a string, is returned unchanged, so a reader cannot
        /// assume it gets an enum.
        /// </summary>
        public object Is_dr_heating { get => is_dr_heating; set => is_dr_heating = value; }
        public int? Chip_type { get => chip_type; set => chip_type = value; }
        public int? Voltage_version { get => voltage_version; set => voltage_version = value; }
        public int? MLink_subversion { get => mLink_subversion; set => mLink_subversion = value; }
        public int? MLink_master_version { get => mLink_master_version; set => mLink_master_version = value; }
        /// <summary>
        /// EXV5 and EXV6 follow the same int-unbox-then-cast pattern as EXV1–EXV4.
        /// </summary>
        public object Odu_type_EXV5 { get => odu_type_EXV5; set => odu_type_EXV5 = (backend.enums.ExvTypeEnum)(int)value; }
        public object Odu_type_EXV6 { get => odu_type_EXV6; set => odu_type_EXV6 = (backend.enums.ExvTypeEnum)(int)value; }
        /// <summary>
        /// The value is unboxed directly to OduHeatRecoveryTypeEnum. Numbers outside that enum's
        /// members are kept without complaint, just as for the other enum setters.
        /// </summary>
        public object Heat_recovery_type { get => heat_recovery_type; set => heat_recovery_type = (OduHeatRecoveryTypeEnum)value; }
        /// <summary>
        /// The version fields from here on are short?. Widening them to int when reading needs no
        /// check, but a caller narrowing an int into one of these setters must make sure the value
        /// fits in a short.
        /// </summary>
        public short? Odu_load_software_main_version { get => odu_load_software_main_version; set => odu_load_software_main_version = value; }
        public short? Odu_load_software_sub_version { get => odu_load_software_sub_version; set => odu_load_software_sub_version = value; }
        public short? Driver3_software_version { get => driver3_software_version; set => driver3_software_version = value; }
        public short? Driver4_software_version { get => driver4_software_version; set => driver4_software_version = value; }
        public short? Built_in_AC_meter_main_version { get => built_in_AC_meter_main_version; set => built_in_AC_meter_main_version = value; }
        public short? Built_in_AC_meter_sub_version { get => built_in_AC_meter_sub_version; set => built_in_AC_meter_sub_version = value; }
        public short? Smart_control_box_main_version { get => smart_control_box_main_version; set => smart_control_box_main_version = value; }
        public short? Smart_control_box_sub_version { get => smart_control_box_sub_version; set => smart_control_box_sub_version = value; }


    }
}
