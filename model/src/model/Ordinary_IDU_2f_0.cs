/*
 * Stores a flat record of IDU values as nullable ints, nullable doubles and object-typed slots,
 * none of which raise change notification. Every field starts null and stays null until its setter
 * runs, so null reads as not assigned. Most object setters unbox the incoming value into a
 * specific enum, so callers may pass the enum or a boxed number of its underlying type, and
 * readers get the enum back. Serial and machine mode have no public setter. They are filled
 * through Set_ methods, which choose the enum from a mode number passed as an argument.
 */
namespace model
{
    /// <summary>
    /// Adds only storage to BaseEntity. Each public property passes through to its private field,
    /// except where a setter converts the value.
    /// </summary>
    public class Ordinary_IDU_2f_0 : BaseEntity
    {
        /// <summary>
        /// The Target_* values and the Original_* values below form two parallel address, system
        /// and type groups. Nothing here links or checks them against each other, so each must be
        /// set on its own.
        /// </summary>
        int? target_device_address;
        public int? Target_device_address
        {
            get => target_device_address; set => target_device_address = value;
        }

        int? target_system_address;

        public int? Target_system_address
        {
            get => target_system_address; set => target_system_address = value;
        }

        int? target_device_type;
        public int? Target_device_type { get => target_device_type; set => target_device_type = value; }

        int? original_device_address;
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }

        int? original_system_address;
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }

        int? original_device_type;
        public int? Original_device_type { get => original_device_type; set => original_device_type = value; }

        /// <summary>
        /// Page_length and Parameter_page are stored as given, with no range check and no check of
        /// one against the other.
        /// </summary>
        int? page_length;
        public int? Page_length { get => page_length; set => page_length = value; }

        int? parameter_page;
        public int? Parameter_page { get => parameter_page; set => parameter_page = value; }


        /// <summary>
        /// Major and minor version are separate nullable ints, so one can be set while the other
        /// stays null. This class never combines them.
        /// </summary>
        int? idu_major_version;
        public int? Idu_major_version { get => idu_major_version; set => idu_major_version = value; }

        int? idu_minor_version;
        public int? Idu_minor_version { get => idu_minor_version; set => idu_minor_version = value; }


        /// <summary>
        /// Once set, this holds a boxed OduTypeEnum, not an IDU-named enum, so code reading it must
        /// cast to OduTypeEnum.
        /// </summary>
        object idu_machine_type;
        public object Idu_machine_type
        {
            get
            {
                return idu_machine_type;
            }
            set
            {
                // This is an unboxing cast. Value must be a boxed OduTypeEnum or a boxed value of
                // that enum's underlying integer type. For example, if that type is int, a boxed 3
                // becomes (OduTypeEnum)3 even when no member has that value. Null, or a boxed
                // value of another numeric type such as long, throws.
                idu_machine_type = (OduTypeEnum)value;
            }
        }

        int? idu_protocol_version;
        public int? Idu_protocol_version { get => idu_protocol_version; set => idu_protocol_version = value; }


        object software_platform;
        /// <summary>
        /// Follows the same unboxing rule as Idu_machine_type, with the enum named in full from
        /// backend.enums. Electronic_control_platform below does the same with
        /// ElectricControlPlatformEnum.
        /// </summary>
        public object Software_platform { get => software_platform; set => software_platform = (backend.enums.SoftwarePlatformEnum)value; }

        object electronic_control_platform;
        public object Electronic_control_platform { get => electronic_control_platform; set => electronic_control_platform = (backend.enums.ElectricControlPlatformEnum)value; }

        int? mode_support;
        public int? Mode_support { get => mode_support; set => mode_support = value; }

        int? idu_unit_number;
        public int? Idu_unit_number { get => idu_unit_number; set => idu_unit_number = value; }

        /// <summary>
        /// Three fan power slots are kept side by side. Idu_fan_power_unit further down is a
        /// separate value, and nothing here applies it to these.
        /// </summary>
        int? idu_fan_power1;
        public int? Idu_fan_power1 { get => idu_fan_power1; set => idu_fan_power1 = value; }

        int? idu_fan_power2;
        public int? Idu_fan_power2 { get => idu_fan_power2; set => idu_fan_power2 = value; }

        int? idu_fan_power3;
        public int? Idu_fan_power3 { get => idu_fan_power3; set => idu_fan_power3 = value; }

        /// <summary>
        /// There is no public setter; Set_idu_serial is the only way to fill this. Which enum ends
        /// up stored depends on the mode argument given there.
        /// </summary>
        object idu_serial;
        public object Idu_serial { get => idu_serial; }
        /// <summary>
        /// Mode 0 stores the value as IduSerialTypeEnum and mode 1 as WindSerialTypeEnum. Any other
        /// mode, such as 2, leaves the previous value (null at first) untouched. The int parameter
        /// idu_mode hides the object field of the same name, so the stored Idu_mode is never
        /// consulted.
        /// </summary>
        public void Set_idu_serial(int idu_mode, int idu_serial_value)
        {
            if (idu_mode == 0)
            {
                // This is a plain int-to-enum conversion, with no check that the value names a
                // defined member.
                idu_serial = (IduSerialTypeEnum)idu_serial_value;
            }
            if (idu_mode == 1)
            {
                idu_serial = (WindSerialTypeEnum)idu_serial_value;
            }
        }


        int? idu_EXV_type;
        public int? Idu_EXV_type { get => idu_EXV_type; set => idu_EXV_type = value; }

        int? idu_fan_power_unit;
        public int? Idu_fan_power_unit { get => idu_fan_power_unit; set => idu_fan_power_unit = value; }


        /// <summary>
        /// Uses CommonYesEnum, while Humidify_valid further down uses CommonOpenEnum. They are
        /// separate fields, and setting one leaves the other as it was.
        /// </summary>
        object idu_humidify;
        public object Idu_humidify { get => idu_humidify; set => idu_humidify = (CommonEnum.CommonYesEnum)value; }

        object idu_self_cleaning;
        public object Idu_self_cleaning { get => idu_self_cleaning; set => idu_self_cleaning = (CommonEnum.CommonYesEnum)value; }



        int? idu_windshield;
        public int? Idu_windshield { get => idu_windshield; set => idu_windshield = value; }

        object idu_fan_type;
        public object Idu_fan_type
        {
            get
            {
                return idu_fan_type;
            }
            set
            {
                idu_fan_type = (FanTypeEnum)value;
            }
        }

        int? idu_left_right_wind_bar;
        public int? Idu_left_right_wind_bar { get => idu_left_right_wind_bar; set => idu_left_right_wind_bar = value; }

        int? idu_up_down_wind_bar;
        public int? Idu_up_down_wind_bar { get => idu_up_down_wind_bar; set => idu_up_down_wind_bar = value; }

        /// <summary>
        /// This flag and the *_enable flags that follow all unbox into CommonEnum.CommonOpenEnum.
        /// Null, or a boxed long, throws instead of storing.
        /// </summary>
        object idu_human_enable;
        public object Idu_human_enable { get => idu_human_enable; set => idu_human_enable = (CommonEnum.CommonOpenEnum)value; }

        object idu_wifi_enable;
        public object Idu_wifi_enable { get => idu_wifi_enable; set => idu_wifi_enable = (CommonEnum.CommonOpenEnum)value; }

        object idu_comfortable_wind_enable;
        public object Idu_comfortable_wind_enable { get => idu_comfortable_wind_enable; set => idu_comfortable_wind_enable = (CommonEnum.CommonOpenEnum)value; }

        object idu_wind_chasing_enable;
        public object Idu_wind_chasing_enable { get => idu_wind_chasing_enable; set => idu_wind_chasing_enable = (CommonEnum.CommonOpenEnum)value; }

        object idu_wind_shelter_enable;
        public object Idu_wind_shelter_enable { get => idu_wind_shelter_enable; set => idu_wind_shelter_enable = (CommonEnum.CommonOpenEnum)value; }



        object idu_no_wind_feel_enable;
        public object Idu_no_wind_feel_enable { get => idu_no_wind_feel_enable; set => idu_no_wind_feel_enable = (CommonEnum.CommonOpenEnum)value; }


        object idu_wind_strong_feel_enable;
        public object Idu_wind_strong_feel_enable { get => idu_wind_strong_feel_enable; set => idu_wind_strong_feel_enable = (CommonEnum.CommonOpenEnum)value; }


        object idu_wind_3d_enable;
        public object Idu_wind_3d_enable { get => idu_wind_3d_enable; set => idu_wind_3d_enable = (CommonEnum.CommonOpenEnum)value; }


        int? idu_digital_num;
        public int? Idu_digital_num { get => idu_digital_num; set => idu_digital_num = value; }

        int? idu_display_board;
        public int? Idu_display_board { get => idu_display_board; set => idu_display_board = value; }

        int? idu_smart_eye;
        public int? Idu_smart_eye { get => idu_smart_eye; set => idu_smart_eye = value; }


        object idu_light_sensitive;
        public object Idu_light_sensitive { get => idu_light_sensitive; set => idu_light_sensitive = (CommonEnum.CommonOpenEnum)value; }


        object idu_parameter_memory;
        public object Idu_parameter_memory { get => idu_parameter_memory; set => idu_parameter_memory = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// Heating power is a plain number, independent of the Electric_heating_valid flag below.
        /// Setting the power does not set the flag.
        /// </summary>
        int? electric_heating_power;
        public int? Electric_heating_power { get => electric_heating_power; set => electric_heating_power = value; }


        object electric_heating_valid;
        public object Electric_heating_valid { get => electric_heating_valid; set => electric_heating_valid = (CommonEnum.CommonOpenEnum)value; }

        object tvoc_sensor_valid;
        public object TVOC_sensor_valid { get => tvoc_sensor_valid; set => tvoc_sensor_valid = (CommonEnum.CommonOpenEnum)value; }

        object co2_sensor_valid;
        public object CO2_sensor_valid { get => co2_sensor_valid; set => co2_sensor_valid = (CommonEnum.CommonOpenEnum)value; }



        object formaldehyde_sensor_valid;
        public object Formaldehyde_sensor_valid { get => formaldehyde_sensor_valid; set => formaldehyde_sensor_valid = (CommonEnum.CommonOpenEnum)value; }


        object ele_pro_valid;
        public object Ele_pro_valid { get => ele_pro_valid; set => ele_pro_valid = (CommonEnum.CommonOpenEnum)value; }

        object humidify_valid;
        public object Humidify_valid { get => humidify_valid; set => humidify_valid = (CommonEnum.CommonOpenEnum)value; }

        /// <summary>
        /// The property is named PM_sensor_valid1 because the private field already holds the name
        /// PM_sensor_valid, and two members can't share a name. Bind and assign through
        /// PM_sensor_valid1.
        /// </summary>
        object PM_sensor_valid;
        public object PM_sensor_valid1 { get => PM_sensor_valid; set => PM_sensor_valid = (CommonEnum.CommonOpenEnum)value; }

        object humidity_sensor_valid;
        public object Humidity_sensor_valid { get => humidity_sensor_valid; set => humidity_sensor_valid = (CommonEnum.CommonOpenEnum)value; }

        int? module1_type;
        public int? Module1_type { get => module1_type; set => module1_type = value; }

        int? module2_type;
        public int? Module2_type { get => module2_type; set => module2_type = value; }

        /// <summary>
        /// Actual and nameplate power counts are the only double-typed values here, so unlike the
        /// int? slots they can carry fractions.
        /// </summary>
        double? idu_actual_power_count;
        public double? Idu_actual_power_count { get => idu_actual_power_count; set => idu_actual_power_count = value; }

        double? idu_nameplate_power_count;
        public double? Idu_nameplate_power_count { get => idu_nameplate_power_count; set => idu_nameplate_power_count = value; }

        object idu_support_test;
        public object Idu_support_test { get => idu_support_test; set => idu_support_test = (CommonEnum.CommonYesEnum)value; }

        int? wind_amount;
        public int? Wind_amount { get => wind_amount; set => wind_amount = value; }

        /// <summary>
        /// Unboxes into WindPlateTypeEnum, the same enum Nameplate_wind_tunnel uses. The two are
        /// stored separately and never compared.
        /// </summary>
        object wind_tunnel;
        public object Wind_tunnel
        {
            get
            {
                return wind_tunnel;
            }
            set
            {
                wind_tunnel = (WindPlateTypeEnum)value;
            }
        }

        int? idu_nameplate_wind_amount;
        public int? Idu_nameplate_wind_amount { get => idu_nameplate_wind_amount; set => idu_nameplate_wind_amount = value; }

        object nameplate_wind_tunnel;
        public object Nameplate_wind_tunnel
        {
            get
            {
                return nameplate_wind_tunnel;
            }
            set
            {
                nameplate_wind_tunnel = (WindPlateTypeEnum)value;
            }
        }


        int? tunnel_count;
        public int? Tunnel_count { get => tunnel_count; set => tunnel_count = value; }


        /// <summary>
        /// Setting Idu_mode stores an IduModeEnum. However, Set_Idu_machine_mode and Set_idu_serial
        /// take their mode as an int argument and never read this field, so the mode must be passed
        /// to each of them.
        /// </summary>
        object idu_mode;
        public object Idu_mode
        {
            get
            {
                return idu_mode;
            }
            set
            {
                idu_mode = (IduModeEnum)value;
            }
        }

        /// <summary>
        /// This property is read-only. Only Set_Idu_machine_mode writes the field.
        /// </summary>
        object idu_machine_mode;
        public object Idu_machine_mode
        {
            get
            {
                return idu_machine_mode;
            }
        }
        public void Set_Idu_machine_mode(int idu_mode, int idu_machine_mode_value)
        {
            // Modes 0, 1 and 2 all map the value to IduTypeEnum. Any other mode, such as 3, keeps
            // the previous value, which is null if the field was never set. As in Set_idu_serial,
            // the parameter hides the idu_mode field.
            if (idu_mode == 0 || idu_mode == 1 || idu_mode == 2)
            {
                idu_machine_mode = (IduTypeEnum)idu_machine_mode_value;
            }
        }


        /// <summary>
        /// Stored on its own; nothing in this class joins it with another power value.
        /// </summary>
        int? idu_power_higher_bit;
        public int? Idu_power_higher_bit { get => idu_power_higher_bit; set => idu_power_higher_bit = value; }


        object is_elec_lock_mode;
        public object Is_elec_lock_mode { get => is_elec_lock_mode; set => is_elec_lock_mode = (CommonEnum.CommonYesEnum)value; }


        object customization_enabled;
        public object Customization_enabled { get => customization_enabled; set => customization_enabled = (CommonEnum.CommonOpenEnum)value; }

        object is_my_home;
        public object Is_my_home { get => is_my_home; set => is_my_home = (CommonEnum.CommonYesEnum)value; }

        object is_elec_heat;
        public object Is_elec_heat { get => is_elec_heat; set => is_elec_heat = (CommonEnum.CommonYesEnum)value; }


        object is_support_cooling;
        public object Is_support_cooling { get => is_support_cooling; set => is_support_cooling = (CommonEnum.CommonYesEnum)value; }


        object is_support_heat;
        public object Is_support_heat { get => is_support_heat; set => is_support_heat = (CommonEnum.CommonYesEnum)value; }


        object is_support_xeransis;
        public object Is_support_xeransis { get => is_support_xeransis; set => is_support_xeransis = (CommonEnum.CommonYesEnum)value; }


        object is_support_fresh;
        public object Is_support_fresh { get => is_support_fresh; set => is_support_fresh = (CommonEnum.CommonYesEnum)value; }


        object is_support_supply_air;
        public object Is_support_supply_air { get => is_support_supply_air; set => is_support_supply_air = (CommonEnum.CommonYesEnum)value; }


        object is_support_supply_warm;
        public object Is_support_supply_warm { get => is_support_supply_warm; set => is_support_supply_warm = (CommonEnum.CommonYesEnum)value; }


        object is_support_auto;
        public object Is_support_auto { get => is_support_auto; set => is_support_auto = (CommonEnum.CommonYesEnum)value; }


        int? driver_version;
        public int? Driver_version { get => driver_version; set => driver_version = value; }

        /// <summary>
        /// Unlike the neighbouring CommonYesEnum flags, this setter keeps whatever object it
        /// receives without a cast. Null and any type are accepted, so code reading it can't assume
        /// an enum.
        /// </summary>
        object v8_support_auto_clean;
        public object V8_support_auto_clean { get => v8_support_auto_clean; set => v8_support_auto_clean = value; }

        object is_support_heat_water;
        public object Is_support_heat_water { get => is_support_heat_water; set => is_support_heat_water = (CommonEnum.CommonYesEnum)value; }

        int? extented_num;
        public int? Extented_num { get => extented_num; set => extented_num = value; }


        object autoModeWindSpeelCanSet;
        public object AutoModeWindSpeelCanSet { get => autoModeWindSpeelCanSet; set => autoModeWindSpeelCanSet = (CommonEnum.CommonYesEnum)value; }

        object is_dual_heat_source_control;
        public object Is_dual_heat_source_control { get => is_dual_heat_source_control; set => is_dual_heat_source_control = (CommonEnum.CommonYesEnum)value; }

        object is_heating_water_valve_control;
        public object Is_heating_water_valve_control { get => is_heating_water_valve_control; set => is_heating_water_valve_control = (CommonEnum.CommonYesEnum)value; }

        object is_support_refrigerant_sensor;
        public object Is_support_refrigerant_sensor { get => is_support_refrigerant_sensor; set => is_support_refrigerant_sensor = (CommonEnum.CommonYesEnum)value; }


        int? voltage_version;
        public int? Voltage_version { get => voltage_version; set => voltage_version = value; }

        int? chip_model;
        public int? Chip_model { get => chip_model; set => chip_model = value; }

        int? program_main_version;
        public int? Program_main_version { get => program_main_version; set => program_main_version = value; }

        int? program_sub_version;
        public int? Program_sub_version { get => program_sub_version; set => program_sub_version = value; }

        /// <summary>
        /// Also stored without conversion, the same as V8_support_auto_clean.
        /// </summary>
        object is_supports_gas_control;
        public object Is_supports_gas_control { get => is_supports_gas_control; set => is_supports_gas_control = value; }

        int? software_version;
        public int? Software_version { get => software_version; set => software_version = value; }

        /// <summary>
        /// Unboxes into backend.enums.ManufacturerEnum under the same rule as the other enum
        /// setters.
        /// </summary>
        object refrigerant_sensor_manufacturer;
        public object Refrigerant_sensor_manufacturer { get => refrigerant_sensor_manufacturer; set => refrigerant_sensor_manufacturer = (backend.enums.ManufacturerEnum)value; }


        /// <summary>
        /// The communication board and refrigerant sensor each keep a main and a sub version as
        /// separate nullable ints. Either part can be missing.
        /// </summary>
        int? communication_board_main_version;
        public int? Communication_board_main_version { get => communication_board_main_version; set => communication_board_main_version = value; }


        int? communication_board_sub_version;
        public int? Communication_board_sub_version { get => communication_board_sub_version; set => communication_board_sub_version = value; }


        int? refrigerant_sensor_main_version;
        public int? Refrigerant_sensor_main_version { get => refrigerant_sensor_main_version; set => refrigerant_sensor_main_version = value; }


        int? refrigerant_sensor_sub_version;
        public int? Refrigerant_sensor_sub_version { get => refrigerant_sensor_sub_version; set => refrigerant_sensor_sub_version = value; }

        int? pump_software_version;

        public int? Pump_software_version { get => pump_software_version; set => pump_software_version = value; }

        int? water_pump_chip_ID;
        public int? Water_pump_chip_ID { get => water_pump_chip_ID; set => water_pump_chip_ID = value; }

    }
}
