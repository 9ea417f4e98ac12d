/*
 * Holds one set of outdoor-unit parameter values as a flat property bag derived from BaseEntity,
 * with a private backing field for each public property. Most settings are nullable ints, a few
 * are nullable doubles, and three are typed object. The object-typed ones cast the incoming value
 * to a named enum type before storing it. Every other accessor stores and returns its value
 * unchanged, with no range check or conversion. No accessor reads another property, so values can
 * be assigned and read back in any order, and a null value stays distinct from zero.
 */
using enums;

namespace model
{
	public class ODU_7e_1 : BaseEntity
	{
		/// <summary>
		/// The target and original fields form three matching pairs: device address, system address
		/// and device type. They are plain nullable ints, so nothing here checks that a target
		/// differs from its original or that an address fits any width. A caller filling them must
		/// supply consistent values itself.
		/// </summary>
		private int? target_device_address;

		private int? target_system_address;

		private int? target_device_type;

		private int? original_device_address;

		private int? original_system_address;

		private int? original_device_type;

		/// <summary>
		/// Page length and parameter page are stored like any other setting. The class does not tie
		/// the number of filled properties to the page length, so the two can disagree if a caller
		/// sets them independently.
		/// </summary>
		private int? page_length;

		private int? parameter_page;

		/// <summary>
		/// From here on, null is the only "no value" state. The class never substitutes a default,
		/// so a reader that wants to treat an unset value as zero must do that conversion itself.
		/// </summary>
		private int? odu_mode_first;

		private int? odu_mode_first_reserve;

		private int? odu_mute_setting1;

		private int? odu_pressure_setting;

		private int? odu_anti_snow;

		private int? odu_rotation_setting;

		private int? idu_vip_addr;

		private int? idu_num_set;

		private int? idu_num_max;

		private int? odu_mode_conflict;

		private int? odu_low_power;

		private int? odu_mpc_power;

		private int? odu_emergency_stop;

		private int? odu_oil_return;

		private int? odu_correction_value;

		private int? odu_sensor_backup;

		private int? odu_compressor_fan_back;

		private int? odu_agreement_type;

		private int? odu_fault_detection;

		private int? odu_ability_first;

		private int? odu_drop_setting;

		private int? odu_compressor_res_time;

		private int? odu_refrigerant_protect;

		private int? odu_reverse_removal;

		private int? odu_pumpdown_set;

		private int? odu_low_pressure_selection;

		private int? odu_overmatch_selection;

		/// <summary>
		/// odu_T4_set is a nullable double, while t4_setting further down is a nullable int. They
		/// are independent fields with no conversion between them, so writing one never updates the
		/// other.
		/// </summary>
		private double? odu_T4_set;

		private int? odu_ke0;

		private int? odu_ke9;

		private int? odu_Kc0;

		private int? odu_TcsP;

		private int? odu_MPC_set1;

		private int? odu_MPC_set2;

		private int? odu_MPC_set3;

		private int? odu_MPC_set4;

		private int? odu_MS_num_set;

		private int? odu_defrost_method;

		private int? odu_defrost_difficulty;

		private int? odu_heat_ex_select;

		private int? odu_fan_power_detect;

		private int? odu_forced_defrost;

		private int? odu_heat_before_defrost;

		private int? odu_defrost_low_noise;

		private int? odu_defrost_changed_direction;

		private int? odu_power_limit_set;

		/// <summary>
		/// The four cooling and heating low/high values are nullable doubles, so fractional values
		/// survive. Nothing enforces that a low value is below its high value: setting low to 30.5
		/// and high to 20 stores both exactly as given.
		/// </summary>
		private double? odu_cool_low_temp;

		private double? odu_cool_high_temp;

		private double? odu_heat_low_temp;

		private double? odu_heat_high_temp;

		private int? odu_CC_set;

		private int? odu_air_heat_conflict;

		private int? odu_attenuation_reminder;

		private int? odu_poweresm_power;

		private int? odu_backup_timeset;

		private int? air_humidity_setting;

		private int? odu_cscr_c;

		private int? odu_cscr_h;

		private int? odu_atte_setting;

		private int? odu_atte_setting2;

		private int? odu_refrig_threshold1;

		private int? odu_refrig_threshold2;

		private int? heat_recovery_use_heat_pump;

		private int? pipe_modify_enable;

		private int? techeat_select;

		private int? teccool_select;

		private int? t4_setting;

		private int? fanSVEn;

		private int? dry_contact_setting;

		private int? application_way;

		private int? dry_contact_setting1;

		private int? dry_contact_setting2;

		private int? output_dry_contact_setting;

		private int? spray_gear_setting;

		private int? electric_meter_select;

		private int? auto_clean_enable;

		private int? fan_driver_silent_mode;

		private int? mlink_prohibit;

		private int? balance_protect_enable;

		private int? test_run_config;

		private int? system_auto_clean;

		private int? is_spray_enable;

		private int? balance_protect_setting;

		private int? refrigerant_cut_off_setting;

		/// <summary>
		/// spray_temperature_setting and heat_pump_t4 are the only doubles in this later block.
		/// Their int neighbours would need an explicit cast to take a value such as 12.5, and that
		/// cast truncates it to 12.
		/// </summary>
		private double? spray_temperature_setting;

		private double? heat_pump_t4;

		private int? oil_yield_coefficient_setting;

		private int? chassis_electric_heating_enable;

		private int? electric_control_box_heating_enable;

		private int? priority_mode;

		/// <summary>
		/// test_run_status, send_idu_error and pb_detection are typed object rather than nullable
		/// int. Before any set they hold null. After a successful set, each holds the result of its
		/// setter's cast, stored as object.
		/// </summary>
		private object test_run_status;

		private object send_idu_error;

		private int? temperature_display;

		private int? v6_protocol_isAutomode;

		/// <summary>
		/// This backing field keeps the xye_ prefix, but its property is named Port_protocol. Code
		/// that looks the setting up by field name and code that uses the property name therefore
		/// see different names for the same value.
		/// </summary>
		private int? xye_port_protocol;

		private int? night_silent_type;

		private int? time_setting;

		private int? tes_select;

		private int? idu_comfort_preference;

		private int? idu_power_down;

		/// <summary>
		/// pb_detection's setter casts to CommonEnum.CommonOpenEnum, a different type from the ones
		/// used by the other two object fields. A caller must know which type each of the three
		/// expects.
		/// </summary>
		private object pb_detection;

		private int? logic_mode;

		private int? pro_special_control;

		private int? fan_operation_mode;

		private int? chassis_thaw;

		private int? power_limiting_factor;

		private int? reset_control;

		private int? compressor_electromagnetic_heating;

		private int? output_dry_contact_setting2;

		private int? output_dry_contact_setting3;

		private int? fan_eco_set;

		private int? chopping_device_in_site;

		private int? xye_Baudrate;

		private int? central_panel_output1;

		private int? electric_meter_enable;

		private int? coefficient_of_frequency;

		private int? billing_electricity_meter;

		private int? usb_upgrade_mode;

		private int? oud_upgrade_scope;

		private int? upgrade_old_version;

		private int? shielding_low_voltage_crossing_function;

		private int? modbus_address_set;

		private int? wind_imbalance_value;

		private int? electric_meter;

		private int? shielding_error1;

		private int? shielding_error2;

		private int? force_swith_bpf;

		private int? open_short_circuit_detection;

		private int? set_middleware_idu_address;

		private int? set_middleware_address;

		private int? set_middleware_number;

		private int? strong_cooling_mode_control;

		private int? idu_drainage_control;

		/// <summary>
		/// This is the last backing field. Each field above has exactly one public property below
		/// that reads and writes it directly. The properties are not declared in the same order as
		/// the fields.
		/// </summary>
		private int? low_pressure_range_control;

		/// <summary>
		/// Each plain property below is a pass-through: the getter returns the field and the setter
		/// stores value as given. Assigning null clears a setting. Assigning a number such as -1 or
		/// 100000 is kept without complaint, because no property here validates its input.
		/// </summary>
		public int? Target_device_address
		{
			get
			{
				return target_device_address;
			}
			set
			{
				target_device_address = value;
			}
		}

		public int? Target_system_address
		{
			get
			{
				return target_system_address;
			}
			set
			{
				target_system_address = value;
			}
		}

		public int? Target_device_type
		{
			get
			{
				return target_device_type;
			}
			set
			{
				target_device_type = value;
			}
		}

		public int? Original_device_address
		{
			get
			{
				return original_device_address;
			}
			set
			{
				original_device_address = value;
			}
		}

		public int? Original_system_address
		{
			get
			{
				return original_system_address;
			}
			set
			{
				original_system_address = value;
			}
		}

		public int? Original_device_type
		{
			get
			{
				return original_device_type;
			}
			set
			{
				original_device_type = value;
			}
		}

		public int? Page_length
		{
			get
			{
				return page_length;
			}
			set
			{
				page_length = value;
			}
		}

		public int? Parameter_page
		{
			get
			{
				return parameter_page;
			}
			set
			{
				parameter_page = value;
			}
		}

		/// <summary>
		/// Odu_mode_first and Odu_mode_first_reserve are two separate stored values. Setting one
		/// leaves the other untouched, and neither is copied into the other.
		/// </summary>
		public int? Odu_mode_first
		{
			get
			{
				return odu_mode_first;
			}
			set
			{
				odu_mode_first = value;
			}
		}

		public int? Odu_mode_first_reserve
		{
			get
			{
				return odu_mode_first_reserve;
			}
			set
			{
				odu_mode_first_reserve = value;
			}
		}

		public int? Odu_mute_setting1
		{
			get
			{
				return odu_mute_setting1;
			}
			set
			{
				odu_mute_setting1 = value;
			}
		}

		public int? Odu_pressure_setting
		{
			get
			{
				return odu_pressure_setting;
			}
			set
			{
				odu_pressure_setting = value;
			}
		}

		public int? Odu_anti_snow
		{
			get
			{
				return odu_anti_snow;
			}
			set
			{
				odu_anti_snow = value;
			}
		}

		public int? Odu_rotation_setting
		{
			get
			{
				return odu_rotation_setting;
			}
			set
			{
				odu_rotation_setting = value;
			}
		}

		public int? Idu_vip_addr
		{
			get
			{
				return idu_vip_addr;
			}
			set
			{
				idu_vip_addr = value;
			}
		}

		public int? Idu_num_set
		{
			get
			{
				return idu_num_set;
			}
			set
			{
				idu_num_set = value;
			}
		}

		public int? Idu_num_max
		{
			get
			{
				return idu_num_max;
			}
			set
			{
				idu_num_max = value;
			}
		}

		public int? Odu_mode_conflict
		{
			get
			{
				return odu_mode_conflict;
			}
			set
			{
				odu_mode_conflict = value;
			}
		}

		public int? Odu_low_power
		{
			get
			{
				return odu_low_power;
			}
			set
			{
				odu_low_power = value;
			}
		}

		public int? Odu_mpc_power
		{
			get
			{
				return odu_mpc_power;
			}
			set
			{
				odu_mpc_power = value;
			}
		}

		public int? Odu_emergency_stop
		{
			get
			{
				return odu_emergency_stop;
			}
			set
			{
				odu_emergency_stop = value;
			}
		}

		public int? Odu_oil_return
		{
			get
			{
				return odu_oil_return;
			}
			set
			{
				odu_oil_return = value;
			}
		}

		public int? Odu_correction_value
		{
			get
			{
				return odu_correction_value;
			}
			set
			{
				odu_correction_value = value;
			}
		}

		public int? Odu_sensor_backup
		{
			get
			{
				return odu_sensor_backup;
			}
			set
			{
				odu_sensor_backup = value;
			}
		}

		public int? Odu_compressor_fan_back
		{
			get
			{
				return odu_compressor_fan_back;
			}
			set
			{
				odu_compressor_fan_back = value;
			}
		}

		public int? Odu_agreement_type
		{
			get
			{
				return odu_agreement_type;
			}
			set
			{
				odu_agreement_type = value;
			}
		}

		public int? Odu_fault_detection
		{
			get
			{
				return odu_fault_detection;
			}
			set
			{
				odu_fault_detection = value;
			}
		}

		public int? Odu_ability_first
		{
			get
			{
				return odu_ability_first;
			}
			set
			{
				odu_ability_first = value;
			}
		}

		public int? Odu_drop_setting
		{
			get
			{
				return odu_drop_setting;
			}
			set
			{
				odu_drop_setting = value;
			}
		}

		public int? Odu_compressor_res_time
		{
			get
			{
				return odu_compressor_res_time;
			}
			set
			{
				odu_compressor_res_time = value;
			}
		}

		public int? Odu_refrigerant_protect
		{
			get
			{
				return odu_refrigerant_protect;
			}
			set
			{
				odu_refrigerant_protect = value;
			}
		}

		public int? Odu_reverse_removal
		{
			get
			{
				return odu_reverse_removal;
			}
			set
			{
				odu_reverse_removal = value;
			}
		}

		public int? Odu_pumpdown_set
		{
			get
			{
				return odu_pumpdown_set;
			}
			set
			{
				odu_pumpdown_set = value;
			}
		}

		public int? Odu_low_pressure_selection
		{
			get
			{
				return odu_low_pressure_selection;
			}
			set
			{
				odu_low_pressure_selection = value;
			}
		}

		public int? Odu_overmatch_selection
		{
			get
			{
				return odu_overmatch_selection;
			}
			set
			{
				odu_overmatch_selection = value;
			}
		}

		/// <summary>
		/// Odu_T4_set keeps fractions, so assigning 2.5 reads back as 2.5. T4_setting holds only
		/// whole numbers, and neither property affects the other.
		/// </summary>
		public double? Odu_T4_set
		{
			get
			{
				return odu_T4_set;
			}
			set
			{
				odu_T4_set = value;
			}
		}

		public int? Odu_ke0
		{
			get
			{
				return odu_ke0;
			}
			set
			{
				odu_ke0 = value;
			}
		}

		public int? Odu_ke9
		{
			get
			{
				return odu_ke9;
			}
			set
			{
				odu_ke9 = value;
			}
		}

		public int? Odu_Kc0
		{
			get
			{
				return odu_Kc0;
			}
			set
			{
				odu_Kc0 = value;
			}
		}

		public int? Odu_TcsP
		{
			get
			{
				return odu_TcsP;
			}
			set
			{
				odu_TcsP = value;
			}
		}

		/// <summary>
		/// The four MPC set properties are independent slots. Nothing orders them, requires set1 to
		/// be filled before set2, or relates any of them to Odu_mpc_power.
		/// </summary>
		public int? Odu_MPC_set1
		{
			get
			{
				return odu_MPC_set1;
			}
			set
			{
				odu_MPC_set1 = value;
			}
		}

		public int? Odu_MPC_set2
		{
			get
			{
				return odu_MPC_set2;
			}
			set
			{
				odu_MPC_set2 = value;
			}
		}

		public int? Odu_MPC_set3
		{
			get
			{
				return odu_MPC_set3;
			}
			set
			{
				odu_MPC_set3 = value;
			}
		}

		public int? Odu_MPC_set4
		{
			get
			{
				return odu_MPC_set4;
			}
			set
			{
				odu_MPC_set4 = value;
			}
		}

		public int? Odu_MS_num_set
		{
			get
			{
				return odu_MS_num_set;
			}
			set
			{
				odu_MS_num_set = value;
			}
		}

		public int? Odu_defrost_method
		{
			get
			{
				return odu_defrost_method;
			}
			set
			{
				odu_defrost_method = value;
			}
		}

		public int? Odu_defrost_difficulty
		{
			get
			{
				return odu_defrost_difficulty;
			}
			set
			{
				odu_defrost_difficulty = value;
			}
		}

		public int? Odu_heat_ex_select
		{
			get
			{
				return odu_heat_ex_select;
			}
			set
			{
				odu_heat_ex_select = value;
			}
		}

		public int? Odu_fan_power_detect
		{
			get
			{
				return odu_fan_power_detect;
			}
			set
			{
				odu_fan_power_detect = value;
			}
		}

		public int? Odu_forced_defrost
		{
			get
			{
				return odu_forced_defrost;
			}
			set
			{
				odu_forced_defrost = value;
			}
		}

		public int? Odu_heat_before_defrost
		{
			get
			{
				return odu_heat_before_defrost;
			}
			set
			{
				odu_heat_before_defrost = value;
			}
		}

		public int? Odu_defrost_low_noise
		{
			get
			{
				return odu_defrost_low_noise;
			}
			set
			{
				odu_defrost_low_noise = value;
			}
		}

		public int? Odu_power_limit_set
		{
			get
			{
				return odu_power_limit_set;
			}
			set
			{
				odu_power_limit_set = value;
			}
		}

		public double? Odu_cool_low_temp
		{
			get
			{
				return odu_cool_low_temp;
			}
			set
			{
				odu_cool_low_temp = value;
			}
		}

		public double? Odu_cool_high_temp
		{
			get
			{
				return odu_cool_high_temp;
			}
			set
			{
				odu_cool_high_temp = value;
			}
		}

		public double? Odu_heat_low_temp
		{
			get
			{
				return odu_heat_low_temp;
			}
			set
			{
				odu_heat_low_temp = value;
			}
		}

		public double? Odu_heat_high_temp
		{
			get
			{
				return odu_heat_high_temp;
			}
			set
			{
				odu_heat_high_temp = value;
			}
		}

		public int? Odu_CC_set
		{
			get
			{
				return odu_CC_set;
			}
			set
			{
				odu_CC_set = value;
			}
		}

		public int? Odu_air_heat_conflict
		{
			get
			{
				return odu_air_heat_conflict;
			}
			set
			{
				odu_air_heat_conflict = value;
			}
		}

		public int? Odu_attenuation_reminder
		{
			get
			{
				return odu_attenuation_reminder;
			}
			set
			{
				odu_attenuation_reminder = value;
			}
		}

		public int? Odu_poweresm_power
		{
			get
			{
				return odu_poweresm_power;
			}
			set
			{
				odu_poweresm_power = value;
			}
		}

		public int? Odu_backup_timeset
		{
			get
			{
				return odu_backup_timeset;
			}
			set
			{
				odu_backup_timeset = value;
			}
		}

		public int? Odu_cscr_c
		{
			get
			{
				return odu_cscr_c;
			}
			set
			{
				odu_cscr_c = value;
			}
		}

		public int? Odu_cscr_h
		{
			get
			{
				return odu_cscr_h;
			}
			set
			{
				odu_cscr_h = value;
			}
		}

		public int? Odu_atte_setting
		{
			get
			{
				return odu_atte_setting;
			}
			set
			{
				odu_atte_setting = value;
			}
		}

		public int? Odu_atte_setting2
		{
			get
			{
				return odu_atte_setting2;
			}
			set
			{
				odu_atte_setting2 = value;
			}
		}

		public int? Odu_refrig_threshold1
		{
			get
			{
				return odu_refrig_threshold1;
			}
			set
			{
				odu_refrig_threshold1 = value;
			}
		}

		public int? Odu_refrig_threshold2
		{
			get
			{
				return odu_refrig_threshold2;
			}
			set
			{
				odu_refrig_threshold2 = value;
			}
		}

		public int? Heat_recovery_use_heat_pump
		{
			get
			{
				return heat_recovery_use_heat_pump;
			}
			set
			{
				heat_recovery_use_heat_pump = value;
			}
		}

		public int? Pipe_modify_enable
		{
			get
			{
				return pipe_modify_enable;
			}
			set
			{
				pipe_modify_enable = value;
			}
		}

		public int? Techeat_select
		{
			get
			{
				return techeat_select;
			}
			set
			{
				techeat_select = value;
			}
		}

		public int? Teccool_select
		{
			get
			{
				return teccool_select;
			}
			set
			{
				teccool_select = value;
			}
		}

		/// <summary>
		/// T4_setting reads and writes only t4_setting. Assigning 7 here leaves Odu_T4_set and
		/// Heat_pump_t4 exactly as they were.
		/// </summary>
		public int? T4_setting
		{
			get
			{
				return t4_setting;
			}
			set
			{
				t4_setting = value;
			}
		}

		public int? Dry_contact_setting
		{
			get
			{
				return dry_contact_setting;
			}
			set
			{
				dry_contact_setting = value;
			}
		}

		public int? Application_way
		{
			get
			{
				return application_way;
			}
			set
			{
				application_way = value;
			}
		}

		public int? Dry_contact_setting1
		{
			get
			{
				return dry_contact_setting1;
			}
			set
			{
				dry_contact_setting1 = value;
			}
		}

		public int? Dry_contact_setting2
		{
			get
			{
				return dry_contact_setting2;
			}
			set
			{
				dry_contact_setting2 = value;
			}
		}

		public int? Output_dry_contact_setting
		{
			get
			{
				return output_dry_contact_setting;
			}
			set
			{
				output_dry_contact_setting = value;
			}
		}

		public int? Electric_meter_select
		{
			get
			{
				return electric_meter_select;
			}
			set
			{
				electric_meter_select = value;
			}
		}

		public int? Auto_clean_enable
		{
			get
			{
				return auto_clean_enable;
			}
			set
			{
				auto_clean_enable = value;
			}
		}

		public int? Fan_driver_silent_mode
		{
			get
			{
				return fan_driver_silent_mode;
			}
			set
			{
				fan_driver_silent_mode = value;
			}
		}

		public int? Mlink_prohibit
		{
			get
			{
				return mlink_prohibit;
			}
			set
			{
				mlink_prohibit = value;
			}
		}

		public int? Balance_protect_enable
		{
			get
			{
				return balance_protect_enable;
			}
			set
			{
				balance_protect_enable = value;
			}
		}

		/// <summary>
		/// Test_run_config is an ordinary nullable int. It is unrelated to the object-typed
		/// Test_run_status further down, and setting one does not change the other.
		/// </summary>
		public int? Test_run_config
		{
			get
			{
				return test_run_config;
			}
			set
			{
				test_run_config = value;
			}
		}

		public int? Balance_protect_setting
		{
			get
			{
				return balance_protect_setting;
			}
			set
			{
				balance_protect_setting = value;
			}
		}

		/// <summary>
		/// Property declaration order does not follow field order. Air_humidity_setting sits among
		/// the balance and spray properties, although its field is declared just before odu_cscr_c.
		/// Find a property by name rather than by position.
		/// </summary>
		public int? Air_humidity_setting
		{
			get
			{
				return air_humidity_setting;
			}
			set
			{
				air_humidity_setting = value;
			}
		}

		public int? Refrigerant_cut_off_setting
		{
			get
			{
				return refrigerant_cut_off_setting;
			}
			set
			{
				refrigerant_cut_off_setting = value;
			}
		}

		public double? Spray_temperature_setting
		{
			get
			{
				return spray_temperature_setting;
			}
			set
			{
				spray_temperature_setting = value;
			}
		}

		public int? Spray_gear_setting
		{
			get
			{
				return spray_gear_setting;
			}
			set
			{
				spray_gear_setting = value;
			}
		}

		public int? Is_spray_enable
		{
			get
			{
				return is_spray_enable;
			}
			set
			{
				is_spray_enable = value;
			}
		}

		/// <summary>
		/// Heat_pump_t4 holds a nullable double, so a value such as -7.5 keeps its fraction. It is
		/// not linked to either of the other T4 properties.
		/// </summary>
		public double? Heat_pump_t4
		{
			get
			{
				return heat_pump_t4;
			}
			set
			{
				heat_pump_t4 = value;
			}
		}

		public int? System_auto_clean
		{
			get
			{
				return system_auto_clean;
			}
			set
			{
				system_auto_clean = value;
			}
		}

		/// <summary>
		/// The property name only capitalises the first letter of its field and otherwise keeps its
		/// mixed case as it stands.
		/// </summary>
		public int? FanSVEn
		{
			get
			{
				return fanSVEn;
			}
			set
			{
				fanSVEn = value;
			}
		}

		public int? Oil_yield_coefficient_setting
		{
			get
			{
				return oil_yield_coefficient_setting;
			}
			set
			{
				oil_yield_coefficient_setting = value;
			}
		}

		public int? Chassis_electric_heating_enable
		{
			get
			{
				return chassis_electric_heating_enable;
			}
			set
			{
				chassis_electric_heating_enable = value;
			}
		}

		public int? Electric_control_box_heating_enable
		{
			get
			{
				return electric_control_box_heating_enable;
			}
			set
			{
				electric_control_box_heating_enable = value;
			}
		}

		public int? Priority_mode
		{
			get
			{
				return priority_mode;
			}
			set
			{
				priority_mode = value;
			}
		}

		/// <summary>
		/// Because this property is typed object, a caller reading Test_run_status must cast the
		/// result back to use it. Before any set, it returns null.
		/// </summary>
		public object Test_run_status
		{
			get
			{
				return test_run_status;
			}
			set
			{
				// The cast runs on every assignment. If the value's runtime type cannot be cast to
				// TestDefaultStatusEnum, the setter throws InvalidCastException before the
				// assignment, so the field keeps its previous content.
				test_run_status = (TestDefaultStatusEnum)value;
			}
		}

		public object Send_idu_error
		{
			get
			{
				return send_idu_error;
			}
			set
			{
				// This follows the same pattern with SendIduSerrorEnum. Since the stored object is
				// the cast result, a caller can cast what the getter returns straight back to
				// SendIduSerrorEnum.
				send_idu_error = (SendIduSerrorEnum)value;
			}
		}

		public int? Temperature_display
		{
			get
			{
				return temperature_display;
			}
			set
			{
				temperature_display = value;
			}
		}

		public int? V6_protocol_isAutomode
		{
			get
			{
				return v6_protocol_isAutomode;
			}
			set
			{
				v6_protocol_isAutomode = value;
			}
		}

		/// <summary>
		/// Port_protocol reads and writes xye_port_protocol. The property drops the prefix its
		/// field carries, so there is no field named port_protocol.
		/// </summary>
		public int? Port_protocol
		{
			get
			{
				return xye_port_protocol;
			}
			set
			{
				xye_port_protocol = value;
			}
		}

		public int? Night_silent_type
		{
			get
			{
				return night_silent_type;
			}
			set
			{
				night_silent_type = value;
			}
		}

		public int? Time_setting
		{
			get
			{
				return time_setting;
			}
			set
			{
				time_setting = value;
			}
		}

		public int? Tes_select
		{
			get
			{
				return tes_select;
			}
			set
			{
				tes_select = value;
			}
		}

		public int? Idu_comfort_preference
		{
			get
			{
				return idu_comfort_preference;
			}
			set
			{
				idu_comfort_preference = value;
			}
		}

		public int? Idu_power_down
		{
			get
			{
				return idu_power_down;
			}
			set
			{
				idu_power_down = value;
			}
		}

		public object Pb_detection
		{
			get
			{
				return pb_detection;
			}
			set
			{
				// The stored value is the result of this cast. Once a set has succeeded, reading
				// Pb_detection yields an object of type CommonEnum.CommonOpenEnum. A failed cast
				// throws and leaves the previous value in place.
				pb_detection = (CommonEnum.CommonOpenEnum)value;
			}
		}

		/// <summary>
		/// This property is declared far from the other defrost properties, although its field sits
		/// next to odu_defrost_low_noise. It behaves like any other pass-through int.
		/// </summary>
		public int? Odu_defrost_changed_direction
		{
			get
			{
				return odu_defrost_changed_direction;
			}
			set
			{
				odu_defrost_changed_direction = value;
			}
		}

		public int? Logic_mode
		{
			get
			{
				return logic_mode;
			}
			set
			{
				logic_mode = value;
			}
		}

		public int? Pro_special_control
		{
			get
			{
				return pro_special_control;
			}
			set
			{
				pro_special_control = value;
			}
		}

		public int? Fan_operation_mode
		{
			get
			{
				return fan_operation_mode;
			}
			set
			{
				fan_operation_mode = value;
			}
		}

		public int? Power_limiting_factor
		{
			get
			{
				return power_limiting_factor;
			}
			set
			{
				power_limiting_factor = value;
			}
		}

		public int? Chassis_thaw
		{
			get
			{
				return chassis_thaw;
			}
			set
			{
				chassis_thaw = value;
			}
		}

		public int? Compressor_electromagnetic_heating
		{
			get
			{
				return compressor_electromagnetic_heating;
			}
			set
			{
				compressor_electromagnetic_heating = value;
			}
		}

		/// <summary>
		/// The three output dry contact values are separate ints, and setting the second or third
		/// does not touch Output_dry_contact_setting. The same holds for the three input dry
		/// contact properties above.
		/// </summary>
		public int? Output_dry_contact_setting2
		{
			get
			{
				return output_dry_contact_setting2;
			}
			set
			{
				output_dry_contact_setting2 = value;
			}
		}

		public int? Output_dry_contact_setting3
		{
			get
			{
				return output_dry_contact_setting3;
			}
			set
			{
				output_dry_contact_setting3 = value;
			}
		}

		public int? Fan_eco_set
		{
			get
			{
				return fan_eco_set;
			}
			set
			{
				fan_eco_set = value;
			}
		}

		public int? Chopping_device_in_site
		{
			get
			{
				return chopping_device_in_site;
			}
			set
			{
				chopping_device_in_site = value;
			}
		}

		/// <summary>
		/// Xye_Baudrate stores whatever int it is given. It is not checked against any list of
		/// allowed values, so 0 or a negative number is kept as is.
		/// </summary>
		public int? Xye_Baudrate
		{
			get
			{
				return xye_Baudrate;
			}
			set
			{
				xye_Baudrate = value;
			}
		}

		public int? Central_panel_output1
		{
			get
			{
				return central_panel_output1;
			}
			set
			{
				central_panel_output1 = value;
			}
		}

		public int? Electric_meter_enable
		{
			get
			{
				return electric_meter_enable;
			}
			set
			{
				electric_meter_enable = value;
			}
		}

		public int? Coefficient_of_frequency
		{
			get
			{
				return coefficient_of_frequency;
			}
			set
			{
				coefficient_of_frequency = value;
			}
		}

		public int? Billing_electricity_meter
		{
			get
			{
				return billing_electricity_meter;
			}
			set
			{
				billing_electricity_meter = value;
			}
		}

		public int? Usb_upgrade_mode
		{
			get
			{
				return usb_upgrade_mode;
			}
			set
			{
				usb_upgrade_mode = value;
			}
		}

		/// <summary>
		/// The setter stores the value exactly as given, like every other int property here.
		/// </summary>
		public int? Oud_upgrade_scope
		{
			get
			{
				return oud_upgrade_scope;
			}
			set
			{
				oud_upgrade_scope = value;
			}
		}

		public int? Modbus_address_set
		{
			get
			{
				return modbus_address_set;
			}
			set
			{
				modbus_address_set = value;
			}
		}

		public int? Wind_imbalance_value
		{
			get
			{
				return wind_imbalance_value;
			}
			set
			{
				wind_imbalance_value = value;
			}
		}

		public int? Electric_meter
		{
			get
			{
				return electric_meter;
			}
			set
			{
				electric_meter = value;
			}
		}

		/// <summary>
		/// Upgrade_old_version, Usb_upgrade_mode and Oud_upgrade_scope are separate ints. None is
		/// derived from the others, so a caller must set each one it needs.
		/// </summary>
		public int? Upgrade_old_version
		{
			get
			{
				return upgrade_old_version;
			}
			set
			{
				upgrade_old_version = value;
			}
		}
		
		public int? Reset_control
		{
			get
			{
				return reset_control;
			}
			set
			{
				reset_control = value;
			}
		}

		/// <summary>
		/// Shielding_error1 and Shielding_error2 are separate ints. The class does not combine them
		/// into one value, so a caller that needs both must read both.
		/// </summary>
		public int? Shielding_error1
		{
			get
			{
				return shielding_error1;
			}
			set
			{
				shielding_error1 = value;
			}
		}

		public int? Shielding_error2
		{
			get
			{
				return shielding_error2;
			}
			set
			{
				shielding_error2 = value;
			}
		}

		public int? Force_swith_bpf
		{
			get
			{
				return force_swith_bpf;
			}
			set
			{
				force_swith_bpf = value;
			}
		}

		public int? Open_short_circuit_detection
		{
			get
			{
				return open_short_circuit_detection;
			}
			set
			{
				open_short_circuit_detection = value;
			}
		}

		public int? Shielding_low_voltage_crossing_function
		{
			get
			{
				return shielding_low_voltage_crossing_function;
			}
			set
			{
				shielding_low_voltage_crossing_function = value;
			}
		}

		/// <summary>
		/// The three middleware properties are stored independently. Nothing relates
		/// Set_middleware_number to the two address values, and assigning one leaves the other two
		/// unchanged.
		/// </summary>
		public int? Set_middleware_idu_address
		{
			get
			{
				return set_middleware_idu_address;
			}
			set
			{
				set_middleware_idu_address = value;
			}
		}

		public int? Set_middleware_address
		{
			get
			{
				return set_middleware_address;
			}
			set
			{
				set_middleware_address = value;
			}
		}

		public int? Set_middleware_number
		{
			get
			{
				return set_middleware_number;
			}
			set
			{
				set_middleware_number = value;
			}
		}

		public int? Strong_cooling_mode_control
		{
			get
			{
				return strong_cooling_mode_control;
			}
			set
			{
				strong_cooling_mode_control = value;
			}
		}

		public int? Idu_drainage_control
		{
			get
			{
				return idu_drainage_control;
			}
			set
			{
				idu_drainage_control = value;
			}
		}

		/// <summary>
		/// This is the last property. Like the others, it has no side effects, so the object can be
		/// filled and read back in any order.
		/// </summary>
		public int? Low_pressure_range_control
		{
			get
			{
				return low_pressure_range_control;
			}
			set
			{
				low_pressure_range_control = value;
			}
		}
	}
}
