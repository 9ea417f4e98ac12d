

/*
 * Two mutable record types each hold the values decoded from one outdoor-unit frame. Each record
 * starts with a header of addresses, device types, page length and parameter page, followed by
 * measured or status values. Most properties wrap a private field with no logic, so null means the
 * value was never assigned. The object-typed properties in ODU_71 are the exception. Their setters
 * convert the incoming value to an enum, so a read returns a boxed enum, and the runtime type of
 * the value passed in decides whether the assignment succeeds or throws.
 */
using System;

namespace model
{
    /// <summary>
    /// 外机解析结果表
    /// </summary>
    public class ODU_71 : BaseEntity
    {
        #region 设备参数

        /// <summary>
        /// These six address and device-type values plus page length and parameter page form the
        /// same header as ODU_75. The source device address is spelled Original_device_address here
        /// but Original__device_address there, so code that copies headers between the two types by
        /// name must treat them separately.
        /// </summary>
        private int? target_device_address;
        public int? Target_device_address
        {
            get { return target_device_address; }
            set { target_device_address = value; }
        }

        private int? target_system_address;
        public int? Target_system_address
        {
            get { return target_system_address; }
            set { target_system_address = value; }
        }

        private int? target_device_type;
        public int? Target_device_type
        {
            get { return target_device_type; }
            set { target_device_type = value; }
        }

        private int? original_device_address;
        public int? Original_device_address
        {
            get { return original_device_address; }
            set { original_device_address = value; }
        }

        private int? original_system_address;
        public int? Original_system_address
        {
            get { return original_system_address; }
            set { original_system_address = value; }
        }

        private int? original_device_type;
        public int? Original_device_type
        {
            get { return original_device_type; }
            set { original_device_type = value; }
        }

        /// <summary>
        /// Page length and parameter page are stored as given; nothing checks that they agree with
        /// each other or with how many of the following properties were filled.
        /// </summary>
        private int? page_length;
        public int? Page_length
        {
            get { return page_length; }
            set { page_length = value; }
        }

        private int? parameter_page;
        public int? Parameter_page
        {
            get { return parameter_page; }
            set { parameter_page = value; }
        }

        /// <summary>
        /// This is the only string property in the class, so an empty string and null stay distinct
        /// values; whatever the caller assigns is kept unchanged.
        /// </summary>
        private string odu_fault;
        public string Odu_fault
        {
            get { return odu_fault; }
            set { odu_fault = value; }
        }

        /// <summary>
        /// This and the speed values below are plain nullable ints with no range check, so negative
        /// or out-of-range readings are stored as received.
        /// </summary>
        private int? run_need_power;
        public int? Run_need_power
        {
            get { return run_need_power; }
            set { run_need_power = value; }
        }

        /// <summary>
        /// Compressor and fan speeds come in numbered pairs, matching the two compressor groups
        /// that appear later, such as Odu_compressor_current_1 and _2.
        /// </summary>
        private int? compressor_speed_1;
        public int? Compressor_speed_1
        {
            get { return compressor_speed_1; }
            set { compressor_speed_1 = value; }
        }

        private int? compressor_speed_2;
        public int? Compressor_speed_2
        {
            get { return compressor_speed_2; }
            set { compressor_speed_2 = value; }
        }

        private int? fan_speed_1;
        public int? Fan_speed_1
        {
            get { return fan_speed_1; }
            set { fan_speed_1 = value; }
        }

        private int? fan_speed_2;
        public int? Fan_speed_2
        {
            get { return fan_speed_2; }
            set { fan_speed_2 = value; }
        }

        /// <summary>
        /// EXV1 to EXV4 are declared here, while EXV5 and EXV6 appear much later beside the T82 and
        /// TL2 temperatures. Anyone looking for every EXV value must check both places.
        /// </summary>
        private int? odu_EXV1;
        public int? Odu_EXV1
        {
            get { return odu_EXV1; }
            set { odu_EXV1 = value; }
        }

        private int? odu_EXV2;
        public int? Odu_EXV2
        {
            get { return odu_EXV2; }
            set { odu_EXV2 = value; }
        }

        private int? odu_EXV3;
        public int? Odu_EXV3
        {
            get { return odu_EXV3; }
            set { odu_EXV3 = value; }
        }

        private int? odu_EXV4;
        public int? Odu_EXV4
        {
            get { return odu_EXV4; }
            set { odu_EXV4 = value; }
        }

        /// <summary>
        /// Each object-typed switch property stores a boxed CommonEnum.CommonOpenEnum. The setter
        /// unboxes with a cast rather than converting, so the value passed in must be a boxed value
        /// the runtime can unbox to that enum. A boxed long or a string throws
        /// InvalidCastException, and null throws NullReferenceException. Once set, a property of
        /// this kind can therefore never be cleared back to null through its setter.
        /// </summary>
        private object odu_SV1;
        public object Odu_SV1
        {
            get { return odu_SV1; }
            // Worked case: assigning CommonEnum.CommonOpenEnum values directly succeeds and the
            // getter returns the same boxed enum. Assigning the string "1" fails at this cast
            // before the field changes, so the previous value remains.
            set { odu_SV1 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV2;
        public object Odu_SV2
        {
            get { return odu_SV2; }
            set { odu_SV2 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV3;
        public object Odu_SV3
        {
            get { return odu_SV3; }
            set { odu_SV3 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV4;
        public object Odu_SV4
        {
            get { return odu_SV4; }
            set { odu_SV4 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV5;
        public object Odu_SV5
        {
            get { return odu_SV5; }
            set { odu_SV5 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV6;
        public object Odu_SV6
        {
            get { return odu_SV6; }
            set { odu_SV6 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV7;
        public object Odu_SV7
        {
            get { return odu_SV7; }
            set
            {
                // This setter is written over several lines but does the same single unboxing cast
                // as the SV setters around it.
                odu_SV7 = (CommonEnum.CommonOpenEnum)value;
            }
        }

        private object odu_SV8;
        public object Odu_SV8
        {
            get { return odu_SV8; }
            set { odu_SV8 = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// SV8B, SV4B and SV4C are declared out of numeric order, after SV8 and SV9. Their setters
        /// are otherwise identical to the other SV entries.
        /// </summary>
        private object odu_SV8B;
        public object Odu_SV8B
        {
            get { return odu_SV8B; }
            set { odu_SV8B = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV9;
        public object Odu_SV9
        {
            get { return odu_SV9; }
            set { odu_SV9 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV4B;
        public object Odu_SV4B
        {
            get { return odu_SV4B; }
            set { odu_SV4B = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV4C;
        public object Odu_SV4C
        {
            get { return odu_SV4C; }
            set { odu_SV4C = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_SV10;
        public object Odu_SV10
        {
            get { return odu_SV10; }
            set { odu_SV10 = (CommonEnum.CommonOpenEnum)value; }
        }

        /// <summary>
        /// The ST entries reuse the same open-state enum and unboxing rule as the SV entries above,
        /// including the exception on null.
        /// </summary>
        private object odu_ST1;
        public object Odu_ST1
        {
            get { return odu_ST1; }
            set { odu_ST1 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_ST2;
        public object Odu_ST2
        {
            get { return odu_ST2; }
            set { odu_ST2 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object odu_ST3;
        public object Odu_ST3
        {
            get { return odu_ST3; }
            set { odu_ST3 = (CommonEnum.CommonOpenEnum)value; }
        }

        private object is_ota;
        /// <summary>
        /// 是否支持OTA升级
        /// </summary>
        public object Is_ota
        {
            get { return is_ota; }
            // Unlike the switch properties, this one unboxes to CommonEnum.CommonYesEnum, so a
            // caller filling it must supply a value of that enum rather than an open-state value.
            set { is_ota = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// The pump and crank values are nullable ints, not enums, so any integer is accepted even
        /// though the neighbouring switch values are enum-typed.
        /// </summary>
        private int? odu_exterior_pump;
        public int? Odu_exterior_pump
        {
            get { return odu_exterior_pump; }
            set { odu_exterior_pump = value; }
        }

        private int? odu_water_pump;
        public int? Odu_water_pump
        {
            get { return odu_water_pump; }
            set { odu_water_pump = value; }
        }

        private int? odu_crank1;
        public int? Odu_crank1
        {
            get { return odu_crank1; }
            set { odu_crank1 = value; }
        }

        private int? odu_crank2;
        public int? Odu_crank2
        {
            get { return odu_crank2; }
            set { odu_crank2 = value; }
        }

        /// <summary>
        /// The heat-exchanger status is kept as a raw nullable int; no enum conversion is applied,
        /// unlike the backup state further down.
        /// </summary>
        private int? odu_heat_ex_status;
        public int? Odu_heat_ex_status
        {
            get { return odu_heat_ex_status; }
            set { odu_heat_ex_status = value; }
        }

        /// <summary>
        /// Temperatures in this class are mostly double?, so fractional readings are kept. The
        /// property Odu_heat_temp_t3B differs in letter case from its field odu_heat_temp_t3b,
        /// which matters only for lookups by name.
        /// </summary>
        private double? odu_heat_temp_t3;
        public double? Odu_heat_temp_t3
        {
            get { return odu_heat_temp_t3; }
            set { odu_heat_temp_t3 = value; }
        }

        private double? odu_heat_temp_t3b;
        public double? Odu_heat_temp_t3B
        {
            get { return odu_heat_temp_t3b; }
            set { odu_heat_temp_t3b = value; }
        }

        private double? odu_heat_temp_t4;
        public double? Odu_heat_temp_t4
        {
            get { return odu_heat_temp_t4; }
            set { odu_heat_temp_t4 = value; }
        }

        /// <summary>
        /// The saturation and pressure temperature values are independent fields; nothing derives
        /// one from another or checks that the high value exceeds the low one.
        /// </summary>
        private double? odu_high_saturation_temp;
        public double? Odu_high_saturation_temp
        {
            get { return odu_high_saturation_temp; }
            set { odu_high_saturation_temp = value; }
        }

        private double? odu_low_saturation_temp;
        public double? Odu_low_saturation_temp
        {
            get { return odu_low_saturation_temp; }
            set { odu_low_saturation_temp = value; }
        }

        private double? odu_high_pressure_temp;
        public double? Odu_high_pressure_temp
        {
            get { return odu_high_pressure_temp; }
            set { odu_high_pressure_temp = value; }
        }

        private double? odu_low_pressure_temp;
        public double? Odu_low_pressure_temp
        {
            get { return odu_low_pressure_temp; }
            set { odu_low_pressure_temp = value; }
        }

        private double? odu_heat_temp_t8;
        public double? Odu_heat_temp_t8
        {
            get { return odu_heat_temp_t8; }
            set { odu_heat_temp_t8 = value; }
        }

        private double? odu_heat_temp_tl;
        public double? Odu_heat_temp_tl
        {
            get { return odu_heat_temp_tl; }
            set { odu_heat_temp_tl = value; }
        }

        private double? odu_heat_temp_thl;
        public double? Odu_heat_temp_thl
        {
            get { return odu_heat_temp_thl; }
            set { odu_heat_temp_thl = value; }
        }

        private double? odu_heat_temp_t9;
        public double? Odu_heat_temp_t9
        {
            get { return odu_heat_temp_t9; }
            set { odu_heat_temp_t9 = value; }
        }

        private double? odu_heat_temp_tg;
        public double? Odu_heat_temp_tg
        {
            get { return odu_heat_temp_tg; }
            set { odu_heat_temp_tg = value; }
        }

        private double? odu_heat_temp_t5;
        public double? Odu_heat_temp_t5
        {
            get { return odu_heat_temp_t5; }
            set { odu_heat_temp_t5 = value; }
        }

        private double? odu_heat_temp_t6b;
        public double? Odu_heat_temp_t6b
        {
            get { return odu_heat_temp_t6b; }
            set { odu_heat_temp_t6b = value; }
        }

        private double? odu_heat_temp_t6a;
        public double? Odu_heat_temp_t6a
        {
            get { return odu_heat_temp_t6a; }
            set { odu_heat_temp_t6a = value; }
        }

        /// <summary>
        /// Superheat is stored as int? here, while ODU_75 stores Over_heat as double?. A fractional
        /// value must be converted explicitly before it can be assigned here.
        /// </summary>
        private int? odu_ex_superheat;
        public int? Odu_ex_superheat
        {
            get { return odu_ex_superheat; }
            set { odu_ex_superheat = value; }
        }

        /// <summary>
        /// Current and AC voltage are int? in this class but double? (Iac, Vac) in ODU_75, so
        /// copying between the two needs an explicit conversion in one direction.
        /// </summary>
        private int? odu_current;
        public int? Odu_current
        {
            get { return odu_current; }
            set { odu_current = value; }
        }

        private int? odu_ac_voltage;
        public int? Odu_ac_voltage
        {
            get { return odu_ac_voltage; }
            set { odu_ac_voltage = value; }
        }

        /// <summary>
        /// T7C1 is int? while the T71 value right after it is double?. Within one compressor group,
        /// the T7C and T7x values therefore take different numeric types.
        /// </summary>
        private int? odu_heat_temp_t7c1;
        public int? Odu_heat_temp_t7c1
        {
            get { return odu_heat_temp_t7c1; }
            set { odu_heat_temp_t7c1 = value; }
        }

        private double? odu_heat_temp_t71;
        public double? Odu_heat_temp_t71
        {
            get { return odu_heat_temp_t71; }
            set { odu_heat_temp_t71 = value; }
        }

        /// <summary>
        /// The three values from here, current, radiator temperature and DC voltage, belong to
        /// compressor 1. The block at t7c2 repeats the same shape for compressor 2.
        /// </summary>
        private int? odu_compressor_current_1;
        public int? Odu_compressor_current_1
        {
            get { return odu_compressor_current_1; }
            set { odu_compressor_current_1 = value; }
        }

        private int? odu_radiator_temperature_1;
        public int? Odu_radiator_temperature_1
        {
            get { return odu_radiator_temperature_1; }
            set { odu_radiator_temperature_1 = value; }
        }

        private int? odu_dc_voltage_1;
        public int? Odu_dc_voltage_1
        {
            get { return odu_dc_voltage_1; }
            set { odu_dc_voltage_1 = value; }
        }

        /// <summary>
        /// This is the compressor 2 group: the same field types and order as the group starting at
        /// t7c1, with the suffix 2.
        /// </summary>
        private int? odu_heat_temp_t7c2;
        public int? Odu_heat_temp_t7c2
        {
            get { return odu_heat_temp_t7c2; }
            set { odu_heat_temp_t7c2 = value; }
        }

        private double? odu_heat_temp_t72;
        public double? Odu_heat_temp_t72
        {
            get { return odu_heat_temp_t72; }
            set { odu_heat_temp_t72 = value; }
        }

        private int? odu_compressor_current_2;
        public int? Odu_compressor_current_2
        {
            get { return odu_compressor_current_2; }
            set { odu_compressor_current_2 = value; }
        }

        private int? odu_radiator_temperature_2;
        public int? Odu_radiator_temperature_2
        {
            get { return odu_radiator_temperature_2; }
            set { odu_radiator_temperature_2 = value; }
        }

        private int? odu_dc_voltage_2;
        public int? Odu_dc_voltage_2
        {
            get { return odu_dc_voltage_2; }
            set { odu_dc_voltage_2 = value; }
        }

        private object odu_backup_state;
        public object Odu_backup_state
        {
            get { return odu_backup_state; }
            // This setter unboxes to BackupRunStatusEnum, a different enum from the switch
            // properties. It has the same rule: null throws NullReferenceException and a boxed
            // value of another type throws InvalidCastException.
            set { odu_backup_state = (BackupRunStatusEnum)value; }
        }

        private object odu_backup_condition;
        public object Odu_backup_condition
        {
            get { return odu_backup_condition; }
            // The backup condition uses CommonEnum.CommonYesEnum, the same target as Is_ota, so it
            // follows the same unboxing rule.
            set { odu_backup_condition = (CommonEnum.CommonYesEnum)value; }
        }

        /// <summary>
        /// The backup sensor, compressor and fan values are plain int?, unlike the enum-typed
        /// backup state and condition above them.
        /// </summary>
        private int? odu_backup_sensor;
        public int? Odu_backup_sensor
        {
            get { return odu_backup_sensor; }
            set { odu_backup_sensor = value; }
        }

        private int? odu_backup_compressor;
        public int? Odu_backup_compressor
        {
            get { return odu_backup_compressor; }
            set { odu_backup_compressor = value; }
        }

        private int? odu_backup_fan;
        public int? Odu_backup_fan
        {
            get { return odu_backup_fan; }
            set { odu_backup_fan = value; }
        }

        /// <summary>
        /// Initialisation-finished is a nullable int, not a yes/no enum, so any integer is stored
        /// as given.
        /// </summary>
        private int? odu_init_finish;
        public int? Odu_init_finish
        {
            get { return odu_init_finish; }
            set { odu_init_finish = value; }
        }

        /// <summary>
        /// The level and quality values below are stored unchecked as nullable ints; any range
        /// applied to them must be enforced by whoever assigns them.
        /// </summary>
        private int? dirty_blocking_level;
        /// <summary>
        /// 积污阻塞级别
        /// </summary>
        public int? Dirty_blocking_level
        {
            get { return dirty_blocking_level; }
            set { dirty_blocking_level = value; }
        }

        private int? attenuation_level;
        /// <summary>
        /// 衰减级别
        /// </summary>
        public int? Attenuation_level
        {
            get { return attenuation_level; }
            set { attenuation_level = value; }
        }

        private int? power_quality;
        /// <summary>
        /// 供电质量
        /// </summary>
        public int? Power_quality
        {
            get { return power_quality; }
            set { power_quality = value; }
        }

        /// <summary>
        /// This is the only object property whose setter converts instead of unboxing, so it
        /// accepts a wider range of inputs than the other object properties.
        /// </summary>
        private object is_frequency_limit;
        /// <summary>
        /// 是否运行降频
        /// </summary>
        public object Is_frequency_limit
        {
            get { return is_frequency_limit; }
            // Convert.ToInt32 runs first, then an unchecked enum cast. For example, 1, 1L, "1" and
            // true all store value 1, and null stores value 0 instead of throwing. A boxed 2.5
            // rounds to even and stores 2, while "abc" throws FormatException and a number beyond
            // the int range throws OverflowException. The enum cast never throws, so integers with
            // no named member are kept.
            set { is_frequency_limit = (FrequencyLimitStateEnum)Convert.ToInt32(value); }
        }
        /// <summary>
        /// EXV5 and EXV6 are plain int? like EXV1 to EXV4 but sit apart from them in this class.
        /// </summary>
        private int? odu_EXV5;
        public int? Odu_EXV5
        {
            get { return odu_EXV5; }
            set { odu_EXV5 = value; }
        }

        /// <summary>
        /// T82 and TL2 are double? values kept next to T8 and TL; nothing links each pair.
        /// </summary>
        private double? odu_heat_temp_t82;
        public double? Odu_heat_temp_t82
        {
            get { return odu_heat_temp_t82; }
            set { odu_heat_temp_t82 = value; }
        }

        private double? odu_heat_temp_tl2;
        public double? Odu_heat_temp_tl2
        {
            get { return odu_heat_temp_tl2; }
            set { odu_heat_temp_tl2 = value; }
        }

        private int? odu_EXV6;
        public int? Odu_EXV6
        {
            get { return odu_EXV6; }
            set { odu_EXV6 = value; }
        }

        private object spray;
        public object Spray
        {
            get { return spray; }
            // Spray uses the same open-state unboxing as the SV entries, so null or a non-enum
            // value throws here too.
            set { spray = (CommonEnum.CommonOpenEnum)value; }
        }
        /// <summary>
        /// The water inlet and outlet temperatures are independent double? values; no difference
        /// between them is computed or stored.
        /// </summary>
        private double? odu_Twin;
        /// <summary>
        /// 水流进口水温
        /// </summary>
        public double? Odu_Twin
        {
            get { return odu_Twin; }
            set { odu_Twin = value; }
        }

        private double? odu_Twout;
        /// <summary>
        /// 水流出水温
        /// </summary>
        public double? Odu_Twout
        {
            get { return odu_Twout; }
            set { odu_Twout = value; }
        }
        #endregion 设备参数

        /// <summary>
        /// The empty constructor only allows parameterless creation and leaves every property
        /// declared here null.
        /// </summary>
        public ODU_71()
        {
        }
    }
    /// <summary>
    /// Unlike ODU_71, every property here is a plain nullable number with a pass-through setter, so
    /// no assignment can throw. Temperatures use the Odu_temperature_ prefix, and several values
    /// that ODU_71 stores as int? are double? here.
    /// </summary>
    public class ODU_75 : BaseEntity
    {
        private int? target_device_address;
        /// <summary>
        /// 目标设备地址
        /// </summary>
        public int? Target_device_address
        {
            get { return target_device_address; }
            set { target_device_address = value; }
        }

        private int? target_system_address;
        /// <summary>
        /// 目标系统地址
        /// </summary>
        public int? Target_system_address
        {
            get { return target_system_address; }
            set { target_system_address = value; }
        }

        private int? target_device_type;
        /// <summary>
        /// 目标设备类型
        /// </summary>
        public int? Target_device_type
        {
            get { return target_device_type; }
            set { target_device_type = value; }
        }

        /// <summary>
        /// The double underscore is part of the property name and must be used exactly when binding
        /// by name.
        /// </summary>
        private int? original__device_address;
        /// <summary>
        /// 源设备地址
        /// </summary>
        public int? Original__device_address
        {
            get { return original__device_address; }
            set { original__device_address = value; }
        }

        private int? original_system_address;
        /// <summary>
        /// 源系统地址
        /// </summary>
        public int? Original_system_address
        {
            get { return original_system_address; }
            set { original_system_address = value; }
        }

        private int? original_device_type;
        /// <summary>
        /// 源设备类型
        /// </summary>
        public int? Original_device_type
        {
            get { return original_device_type; }
            set { original_device_type = value; }
        }

        /// <summary>
        /// As in ODU_71, page length and parameter page are stored without any check against the
        /// fields that follow.
        /// </summary>
        private int? page_length;
        /// <summary>
        /// 页长度
        /// </summary>
        public int? Page_length
        {
            get { return page_length; }
            set { page_length = value; }
        }

        private int? parameter_page;
        /// <summary>
        /// 参数域
        /// </summary>
        public int? Parameter_page
        {
            get { return parameter_page; }
            set { parameter_page = value; }
        }

        #region 解析改动 部分字段废弃
        /// <summary>
        /// Every temperature in this region is double?. Each value is assigned as a single
        /// already-reduced number, and no aggregation across compressors is done in this class.
        /// </summary>
        private double? odu_temperature_T3;
        /// <summary>
        /// 系統所有運轉壓縮機端室外盤管溫度的最大值
        /// </summary>
        public double? Odu_temperature_T3
        {
            get { return odu_temperature_T3; }
            set { odu_temperature_T3 = value; }
        }

        private double? odu_temperature_T3B;
        /// <summary>
        /// 系統所有運轉壓縮機端室外盤管B溫度的最大值
        /// </summary>
        public double? Odu_temperature_T3B
        {
            get { return odu_temperature_T3B; }
            set { odu_temperature_T3B = value; }
        }

        private double? odu_temperature_T4;
        /// <summary>
        /// 系統所有運轉壓縮機端外氣溫度的最大值
        /// </summary>
        public double? Odu_temperature_T4
        {
            get { return odu_temperature_T4; }
            set { odu_temperature_T4 = value; }
        }

        private double? odu_temperature_T5;
        /// <summary>
        /// 系統所有運轉壓縮機端熱交出口溫度的最大值
        /// </summary>
        public double? Odu_temperature_T5
        {
            get { return odu_temperature_T5; }
            set { odu_temperature_T5 = value; }
        }

        private double? odu_temperature_T6A;
        /// <summary>
        /// 系統所有運轉壓縮機端低溫板管溫度的最大值
        /// </summary>
        public double? Odu_temperature_T6A
        {
            get { return odu_temperature_T6A; }
            set { odu_temperature_T6A = value; }
        }

        private double? odu_temperature_T6B;
        /// <summary>
        /// 系統所有運轉壓縮機端低溫板管溫度的最大值
        /// </summary>
        public double? Odu_temperature_T6B
        {
            get { return odu_temperature_T6B; }
            set { odu_temperature_T6B = value; }
        }

        private double? odu_temperature_T8;
        /// <summary>
        /// 系統所有運轉壓縮機端氣液分離器回氣溫度的最大值
        /// </summary>
        public double? Odu_temperature_T8
        {
            get { return odu_temperature_T8; }
            set { odu_temperature_T8 = value; }
        }

        private double? odu_temperature_T9;
        /// <summary>
        /// 系統所有運轉壓縮機端壓縮機排氣溫度的最大值
        /// </summary>
        public double? Odu_temperature_T9
        {
            get { return odu_temperature_T9; }
            set { odu_temperature_T9 = value; }
        }

        private double? odu_temperature_Tg;
        /// <summary>
        /// 系統所有運轉壓縮機端中間冷卻器的最大值
        /// </summary>
        public double? Odu_temperature_Tg
        {
            get { return odu_temperature_Tg; }
            set { odu_temperature_Tg = value; }
        }

        private double? odu_temperature_T71;
        /// <summary>
        /// 系統所有運轉壓縮機端過冷器姜溫度(C/H管中間)最大值
        /// </summary>
        public double? Odu_temperature_T71
        {
            get { return odu_temperature_T71; }
            set { odu_temperature_T71 = value; }
        }

        private double? odu_temperature_T72;
        /// <summary>
        /// 系統所有運轉壓縮機端過冷器CH管出口溫度的最大值
        /// </summary>
        public double? Odu_temperature_T72
        {
            get { return odu_temperature_T72; }
            set { odu_temperature_T72 = value; }
        }

        private double? odu_temperature_TL;
        /// <summary>
        /// 系統所有運轉壓縮機端熱液管溫度的最大值
        /// </summary>
        public double? Odu_temperature_TL
        {
            get { return odu_temperature_TL; }
            set { odu_temperature_TL = value; }
        }

        private double? odu_temperature_THL;
        /// <summary>
        /// 系統所有運轉壓縮機端熱液管溫度的最大值
        /// </summary>
        public double? Odu_temperature_THL
        {
            get { return odu_temperature_THL; }
            set { odu_temperature_THL = value; }
        }

        /// <summary>
        /// T7C1 and T7C2 are double? here although ODU_71 stores its T7C values as int?, so
        /// converting from this type to that one loses any fraction.
        /// </summary>
        private double? t7c1;
        /// <summary>
        /// 系統1過冷器出口溫度
        /// </summary>
        public double? T7C1
        {
            get { return t7c1; }
            set { t7c1 = value; }
        }

        private double? t7c2;
        /// <summary>
        /// 系統2過冷器出口溫度
        /// </summary>
        public double? T7C2
        {
            get { return t7c2; }
            set { t7c2 = value; }
        }

        /// <summary>
        /// The property name Hight_pressure is spelled this way in the code, and that spelling is
        /// what any name-based mapping must use.
        /// </summary>
        private double? hight_pressure;
        /// <summary>
        /// 系統所有運轉壓縮機端高壓壓力
        /// </summary>
        public double? Hight_pressure
        {
            get { return hight_pressure; }
            set { hight_pressure = value; }
        }

        private double? low_pressure;
        /// <summary>
        /// 系統所有運轉壓縮機端低壓壓力
        /// </summary>
        public double? Low_pressure
        {
            get { return low_pressure; }
            set { low_pressure = value; }
        }

        /// <summary>
        /// The saturation temperatures are stored independently of the pressures above; no
        /// conversion between them happens here.
        /// </summary>
        private double? odu_Tc_temperature;
        /// <summary>
        /// 系統所有運轉壓縮機端高壓飽和溫度的最大值
        /// </summary>
        public double? Odu_Tc_temperature
        {
            get { return odu_Tc_temperature; }
            set { odu_Tc_temperature = value; }
        }

        private double? odu_Te_temperature;
        /// <summary>
        /// 系統所有運轉壓縮機端低壓飽和溫度的最大值
        /// </summary>
        public double? Odu_Te_temperature
        {
            get { return odu_Te_temperature; }
            set { odu_Te_temperature = value; }
        }

        /// <summary>
        /// Max_T7C and Min_T7C are separate fields. Nothing keeps Min_T7C at or below Max_T7C, or
        /// recomputes either from T7C1 and T7C2 when those change.
        /// </summary>
        private double? max_T7C;
        /// <summary>
        /// 過冷器出口溫度最大值
        /// </summary>
        public double? Max_T7C
        {
            get { return max_T7C; }
            set { max_T7C = value; }
        }

        private double? min_T7C;
        /// <summary>
        /// 過冷器出口溫度最小值
        /// </summary>
        public double? Min_T7C
        {
            get { return min_T7C; }
            set { min_T7C = value; }
        }

        /// <summary>
        /// Superheat is double? here, which allows fractional values that ODU_71's int?
        /// Odu_ex_superheat cannot hold.
        /// </summary>
        private double? over_heat;
        /// <summary>
        /// 系統所有運轉壓縮機端過熱度
        /// </summary>
        public double? Over_heat
        {
            get { return over_heat; }
            set { over_heat = value; }
        }

        private double? max_NTC;
        /// <summary>
        /// NTC熱水出水溫度
        /// </summary>
        public double? Max_NTC
        {
            get { return max_NTC; }
            set { max_NTC = value; }
        }

        /// <summary>
        /// AC voltage and current are double? in this class; the matching ODU_71 values are int?.
        /// </summary>
        private double? vac;
        /// <summary>
        /// AC電壓
        /// </summary>
        public double? Vac
        {
            get { return vac; }
            set { vac = value; }
        }

        private double? iac;
        /// <summary>
        /// AC電流
        /// </summary>
        public double? Iac
        {
            get { return iac; }
            set { iac = value; }
        }

        /// <summary>
        /// Run times are nullable ints with no unit conversion or overflow handling; values are
        /// stored exactly as assigned.
        /// </summary>
        private int? compressor1_run_time;
        /// <summary>
        /// 壓縮機1運轉時間
        /// </summary>
        public int? Compressor1_run_time
        {
            get { return compressor1_run_time; }
            set { compressor1_run_time = value; }
        }

        private int? compressor2_run_time;
        /// <summary>
        /// 壓縮機2運轉時間
        /// </summary>
        public int? Compressor2_run_time
        {
            get { return compressor2_run_time; }
            set { compressor2_run_time = value; }
        }

        /// <summary>
        /// Every backup sensor field from here to T7C1 is int?, unlike the double? temperatures
        /// above, so a fractional reading must be converted explicitly before assignment.
        /// </summary>
        private int? backup_sensor1_T72;
        /// <summary>
        /// 備份感溫器1過冷器出口備份感溫器1溫度
        /// </summary>
        public int? Backup_sensor1_T72
        {
            get { return backup_sensor1_T72; }
            set { backup_sensor1_T72 = value; }
        }

        private int? backup_sensor1_T71;
        /// <summary>
        /// 備份感溫器1過冷器C/H管中間
        /// </summary>
        public int? Backup_sensor1_T71
        {
            get { return backup_sensor1_T71; }
            set { backup_sensor1_T71 = value; }
        }

        private int? backup_sensor1_T6B;
        /// <summary>
        /// 備份感溫器1低溫板管
        /// </summary>
        public int? Backup_sensor1_T6B
        {
            get { return backup_sensor1_T6B; }
            set { backup_sensor1_T6B = value; }
        }

        private int? backup_sensor1_T6A;
        /// <summary>
        /// 備份感溫器1低溫板管A
        /// </summary>
        public int? Backup_sensor1_T6A
        {
            get { return backup_sensor1_T6A; }
            set { backup_sensor1_T6A = value; }
        }

        private int? backup_sensor1_T5;
        /// <summary>
        /// 備份感溫器1熱交出口
        /// </summary>
        public int? Backup_sensor1_T5
        {
            get { return backup_sensor1_T5; }
            set { backup_sensor1_T5 = value; }
        }

        private int? backup_sensor1_T4;
        /// <summary>
        /// 備份感溫器1外氣
        /// </summary>
        public int? Backup_sensor1_T4
        {
            get { return backup_sensor1_T4; }
            set { backup_sensor1_T4 = value; }
        }

        private int? backup_sensor1_T3B;
        /// <summary>
        /// 備份感溫器1室外盤管B
        /// </summary>
        public int? Backup_sensor1_T3B
        {
            get { return backup_sensor1_T3B; }
            set { backup_sensor1_T3B = value; }
        }

        private int? backup_sensor1_T3;
        /// <summary>
        /// 備份感溫器1室外盤管
        /// </summary>
        public int? Backup_sensor1_T3
        {
            get { return backup_sensor1_T3; }
            set { backup_sensor1_T3 = value; }
        }

        private int? backup_sensor2_TL;
        /// <summary>
        /// 備份感溫器2熱液體
        /// </summary>
        public int? Backup_sensor2_TL
        {
            get { return backup_sensor2_TL; }
            set { backup_sensor2_TL = value; }
        }

        /// <summary>
        /// The backup sensor 2 pressure readings are ints as well, while the main Hight_pressure
        /// and Low_pressure values are double?.
        /// </summary>
        private int? backup_sensor2_Pe;
        /// <summary>
        /// 備份感溫器2低壓
        /// </summary>
        public int? Backup_sensor2_Pe
        {
            get { return backup_sensor2_Pe; }
            set { backup_sensor2_Pe = value; }
        }

        private int? backup_sensor2_Pc;
        /// <summary>
        /// 備份感溫器2高壓
        /// </summary>
        public int? Backup_sensor2_Pc
        {
            get { return backup_sensor2_Pc; }
            set { backup_sensor2_Pc = value; }
        }

        private int? backup_sensor2_T9;
        /// <summary>
        /// 備份感溫器2壓縮機吐出溫
        /// </summary>
        public int? Backup_sensor2_T9
        {
            get { return backup_sensor2_T9; }
            set { backup_sensor2_T9 = value; }
        }

        private int? backup_sensor2_T8;
        /// <summary>
        /// 備份感溫器2壓縮機吸入溫
        /// </summary>
        public int? Backup_sensor2_T8
        {
            get { return backup_sensor2_T8; }
            set { backup_sensor2_T8 = value; }
        }

        private int? backup_sensor2_T7C2;
        /// <summary>
        /// 備份感溫器2系統2 過冷器出口
        /// </summary>
        public int? Backup_sensor2_T7C2
        {
            get { return backup_sensor2_T7C2; }
            set { backup_sensor2_T7C2 = value; }
        }

        private int? backup_sensor2_T7C1;
        /// <summary>
        /// 備份感溫器2系統1 過冷器出口
        /// </summary>
        public int? Backup_sensor2_T7C1
        {
            get { return backup_sensor2_T7C1; }
            set { backup_sensor2_T7C1 = value; }
        }

        /// <summary>
        /// T82 and TL2 repeat the doubled-sensor pattern of ODU_71 using this class's
        /// Odu_temperature_ naming.
        /// </summary>
        private double? odu_temperature_T82;
        /// <summary>
        /// 系統所有運轉壓縮機端氣液分離器回氣溫度的最大值
        /// </summary>
        public double? Odu_temperature_T82
        {
            get { return odu_temperature_T82; }
            set { odu_temperature_T82 = value; }
        }

        private double? odu_temperature_TL2;
        /// <summary>
        /// 系統所有運轉壓縮機端熱液管溫度的最大值
        /// </summary>
        public double? Odu_temperature_TL2
        {
            get { return odu_temperature_TL2; }
            set { odu_temperature_TL2 = value; }
        }

        /// <summary>
        /// Water inlet and outlet temperatures match ODU_71's Odu_Twin and Odu_Twout by meaning but
        /// not by name, so a name-based copy between the classes will not pair them.
        /// </summary>
        private double? odu_temperature_Twin;
        /// <summary>
        /// 水流進口水溫
        /// </summary>
        public double? Odu_temperature_Twin
        {
            get { return odu_temperature_Twin; }
            set { odu_temperature_Twin = value; }
        }

        private double? odu_temperature_Twout;
        /// <summary>
        /// 水流出口水溫
        /// </summary>
        public double? Odu_temperature_Twout
        {
            get { return odu_temperature_Twout; }
            set { odu_temperature_Twout = value; }
        }
        #endregion 解析改动 部分字段废弃

        /// <summary>
        /// As in ODU_71, the constructor does nothing, so every property declared in this class
        /// starts null.
        /// </summary>
        public ODU_75()
        {
        }
    }
}
