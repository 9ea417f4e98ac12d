/*
 * Holds one decoded diagnostic page as a flat set of private fields, each exposed through a
 * property whose getter and setter pass the value straight through. Callers fill an instance by
 * assigning properties one at a time and read them back later. Nothing checks that the header or
 * page fields are set, so no call order is enforced. The only conversion happens in the nine
 * object-typed setters. Power_off_state goes through Convert.ToInt32, and the eight pipeline
 * states go through the ToInt extension. Each result is then cast to an enum before it is stored.
 */
using backend.enums;
using static model.CommonEnum;
using System;
using util;

namespace model
{
    /// <summary>
    /// Record for one diagnostic page of a distribution unit. Every reading is nullable, so a null
    /// means the value was not filled in for this page rather than a zero reading. The enum-backed
    /// members are typed as object so the setters can accept a raw number and store an enum.
    /// </summary>
    public class ChoppingDevice_20_0 : BaseEntity
    {
        /// <summary>
        /// The six address and type fields identify the target and the originating device of the
        /// frame. They are kept apart from the readings that follow.
        /// </summary>
        private int? target_device_address;
        private int? target_system_address;
        private int? target_device_type;
        /// <summary>
        /// The original_ trio repeats the target_ trio field for field, so the sender and the
        /// receiver of a page are described by the same three kinds of number.
        /// </summary>
        private int? original_device_address;
        private int? original_system_address;
        private int? original_device_type;
        /// <summary>
        /// Page_length and Parameter_page tell this page apart from the other parameter pages the
        /// same device sends.
        /// </summary>
        private int? page_length;
        private int? parameter_page;
        /// <summary>
        /// Fault is the only reference-typed value on the page and keeps whatever text is assigned,
        /// with no parsing, trimming or splitting applied here.
        /// </summary>
        private string fault;
        /// <summary>
        /// Only three supercooling readings exist, unlike the sixteen valve pairs, so they have no
        /// matching entries in the later 13 to 16 block.
        /// </summary>
        private double? supercooling_exv1;
        private double? supercooling_exv2;
        private double? supercooling_exv3;
        /// <summary>
        /// Each numbered valve carries a pair of readings, one with the _C suffix and one with _H.
        /// Valves 1 to 12 are declared here and valves 13 to 16 further down, so a change to the
        /// pair layout has to be made in both places.
        /// </summary>
        private double? cd_exv1_C;
        /// <summary>
        /// Each _H field directly follows its _C field, and the properties from Cd_exv1_C onward
        /// keep that same order, so a new pair belongs in both lists at matching positions.
        /// </summary>
        private double? cd_exv1_H;
        private double? cd_exv2_C;
        private double? cd_exv2_H;
        private double? cd_exv3_C;
        private double? cd_exv3_H;
        private double? cd_exv4_C;
        private double? cd_exv4_H;
        private double? cd_exv5_C;
        private double? cd_exv5_H;
        private double? cd_exv6_C;
        private double? cd_exv6_H;
        private double? cd_exv7_C;
        private double? cd_exv7_H;
        private double? cd_exv8_C;
        private double? cd_exv8_H;
        private double? cd_exv9_C;
        private double? cd_exv9_H;
        private double? cd_exv10_C;
        private double? cd_exv10_H;
        private double? cd_exv11_C;
        private double? cd_exv11_H;
        private double? cd_exv12_C;
        private double? cd_exv12_H;
        /// <summary>
        /// Leak-valve states come as an A and B pair per valve number, again split into 1 to 12
        /// here and 13 to 16 below.
        /// </summary>
        private int? refrigerant_leak_valve_1A;
        /// <summary>
        /// Leak-valve states are int? while the valve readings above are double?, so a fractional
        /// value cannot be assigned here. Any conversion into these properties has to produce a
        /// whole number or null first.
        /// </summary>
        private int? refrigerant_leak_valve_1B;
        private int? refrigerant_leak_valve_2A;
        private int? refrigerant_leak_valve_2B;
        private int? refrigerant_leak_valve_3A;
        private int? refrigerant_leak_valve_3B;
        private int? refrigerant_leak_valve_4A;
        private int? refrigerant_leak_valve_4B;
        private int? refrigerant_leak_valve_5A;
        private int? refrigerant_leak_valve_5B;
        private int? refrigerant_leak_valve_6A;
        private int? refrigerant_leak_valve_6B;
        private int? refrigerant_leak_valve_7A;
        private int? refrigerant_leak_valve_7B;
        private int? refrigerant_leak_valve_8A;
        private int? refrigerant_leak_valve_8B;
        private int? refrigerant_leak_valve_9A;
        private int? refrigerant_leak_valve_9B;
        private int? refrigerant_leak_valve_10A;
        private int? refrigerant_leak_valve_10B;
        private int? refrigerant_leak_valve_11A;
        private int? refrigerant_leak_valve_11B;
        private int? refrigerant_leak_valve_12A;
        private int? refrigerant_leak_valve_12B;
        /// <summary>
        /// The three T1C values are whole-number int? fields, not double?, even though they sit
        /// between the double-valued valve groups.
        /// </summary>
        private int? cd_T1C1;
        private int? cd_T1C2;
        private int? cd_T1C3;
        private double? cd_exv13_C;
        private double? cd_exv13_H;
        private double? cd_exv14_C;
        private double? cd_exv14_H;
        private double? cd_exv15_C;
        private double? cd_exv15_H;
        private double? cd_exv16_C;
        private double? cd_exv16_H;
        /// <summary>
        /// Fan_exv4 is a double? placed among int? state fields, so code that groups fields by type
        /// cannot rely on position alone.
        /// </summary>
        private double? fan_exv4;
        private int? refrigerant_leak_valve_13A;
        private int? refrigerant_leak_valve_13B;
        private int? refrigerant_leak_valve_14A;
        private int? refrigerant_leak_valve_14B;
        private int? refrigerant_leak_valve_15A;
        private int? refrigerant_leak_valve_15B;
        private int? refrigerant_leak_valve_16A;
        private int? refrigerant_leak_valve_16B;
        /// <summary>
        /// These seven state fields are plain int? values, and their properties store any number,
        /// including negatives, without checking it against a set of known codes.
        /// </summary>
        private int? cd_ALARM;
        private int? cd_SVME;
        private int? cd_PUMP;
        private int? cd_SVMC2;
        private int? cd_ACFan;
        private int? cd_SVMC1;
        private int? cd_LIGHT;
        /// <summary>
        /// The properties for this group of seven are declared before Fan_exv4 and the cd_ALARM
        /// group, so from here on the property order differs from the field order. Anything that
        /// lists members should match them by name.
        /// </summary>
        private int? cd_refrigerant_leakage;
        private int? cd_sensor_fault;
        private int? cd_not_have_odu_config;
        private int? cd_is_ota;
        private int? cd_water_switch_states;
        private int? cd_pump_feedback;
        private int? cd_init;
        /// <summary>
        /// The field is declared as object, but after any assignment through the property it holds
        /// a PowerOffStateEnum value.
        /// </summary>
        private object power_off_state;

        /// <summary>
        /// After any assignment through the properties, these hold CommonYesEnum values. Until then
        /// they stay null.
        /// </summary>
        private object pipeline_1_connect_state;
        /// <summary>
        /// Pipelines 2 to 8 follow exactly the same conversion rules as pipeline 1, and each is
        /// stored independently of the others.
        /// </summary>
        private object pipeline_2_connect_state;
        private object pipeline_3_connect_state;
        private object pipeline_4_connect_state;
        private object pipeline_5_connect_state;
        private object pipeline_6_connect_state;
        private object pipeline_7_connect_state;
        private object pipeline_8_connect_state;


        /// <summary>
        /// The header properties accept any int or null. No relation between the target and
        /// original values is checked, so a page whose sender equals its receiver is stored as
        /// given.
        /// </summary>
        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Target_device_type { get => target_device_type; set => target_device_type = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Original_device_type { get => original_device_type; set => original_device_type = value; }
        /// <summary>
        /// Setting Page_length does not resize, validate or count the readings that are filled in.
        /// It is stored as a plain number alongside them.
        /// </summary>
        public int? Page_length { get => page_length; set => page_length = value; }
        public int? Parameter_page { get => parameter_page; set => parameter_page = value; }
        public string Fault { get => fault; set => fault = value; }
        public double? Supercooling_exv1 { get => supercooling_exv1; set => supercooling_exv1 = value; }
        public double? Supercooling_exv2 { get => supercooling_exv2; set => supercooling_exv2 = value; }
        public double? Supercooling_exv3 { get => supercooling_exv3; set => supercooling_exv3 = value; }
        /// <summary>
        /// The C and H readings of a pair are set independently, so one can hold a number while the
        /// other stays null. Readers have to test each half of a pair separately.
        /// </summary>
        public double? Cd_exv1_C { get => cd_exv1_C; set => cd_exv1_C = value; }
        public double? Cd_exv1_H { get => cd_exv1_H; set => cd_exv1_H = value; }
        public double? Cd_exv2_C { get => cd_exv2_C; set => cd_exv2_C = value; }
        public double? Cd_exv2_H { get => cd_exv2_H; set => cd_exv2_H = value; }
        public double? Cd_exv3_C { get => cd_exv3_C; set => cd_exv3_C = value; }
        public double? Cd_exv3_H { get => cd_exv3_H; set => cd_exv3_H = value; }
        public double? Cd_exv4_C { get => cd_exv4_C; set => cd_exv4_C = value; }
        public double? Cd_exv4_H { get => cd_exv4_H; set => cd_exv4_H = value; }
        public double? Cd_exv5_C { get => cd_exv5_C; set => cd_exv5_C = value; }
        public double? Cd_exv5_H { get => cd_exv5_H; set => cd_exv5_H = value; }
        public double? Cd_exv6_C { get => cd_exv6_C; set => cd_exv6_C = value; }
        public double? Cd_exv6_H { get => cd_exv6_H; set => cd_exv6_H = value; }
        public double? Cd_exv7_C { get => cd_exv7_C; set => cd_exv7_C = value; }
        public double? Cd_exv7_H { get => cd_exv7_H; set => cd_exv7_H = value; }
        public double? Cd_exv8_C { get => cd_exv8_C; set => cd_exv8_C = value; }
        public double? Cd_exv8_H { get => cd_exv8_H; set => cd_exv8_H = value; }
        public double? Cd_exv9_C { get => cd_exv9_C; set => cd_exv9_C = value; }
        public double? Cd_exv9_H { get => cd_exv9_H; set => cd_exv9_H = value; }
        public double? Cd_exv10_C { get => cd_exv10_C; set => cd_exv10_C = value; }
        public double? Cd_exv10_H { get => cd_exv10_H; set => cd_exv10_H = value; }
        public double? Cd_exv11_C { get => cd_exv11_C; set => cd_exv11_C = value; }
        public double? Cd_exv11_H { get => cd_exv11_H; set => cd_exv11_H = value; }
        public double? Cd_exv12_C { get => cd_exv12_C; set => cd_exv12_C = value; }
        public double? Cd_exv12_H { get => cd_exv12_H; set => cd_exv12_H = value; }
        /// <summary>
        /// Each leak-valve A and B state is stored exactly as given, with null kept as null rather
        /// than turned into a zero state.
        /// </summary>
        public int? Refrigerant_leak_valve_1A { get => refrigerant_leak_valve_1A; set => refrigerant_leak_valve_1A = value; }
        public int? Refrigerant_leak_valve_1B { get => refrigerant_leak_valve_1B; set => refrigerant_leak_valve_1B = value; }
        public int? Refrigerant_leak_valve_2A { get => refrigerant_leak_valve_2A; set => refrigerant_leak_valve_2A = value; }
        public int? Refrigerant_leak_valve_2B { get => refrigerant_leak_valve_2B; set => refrigerant_leak_valve_2B = value; }
        public int? Refrigerant_leak_valve_3A { get => refrigerant_leak_valve_3A; set => refrigerant_leak_valve_3A = value; }
        public int? Refrigerant_leak_valve_3B { get => refrigerant_leak_valve_3B; set => refrigerant_leak_valve_3B = value; }
        public int? Refrigerant_leak_valve_4A { get => refrigerant_leak_valve_4A; set => refrigerant_leak_valve_4A = value; }
        public int? Refrigerant_leak_valve_4B { get => refrigerant_leak_valve_4B; set => refrigerant_leak_valve_4B = value; }
        public int? Refrigerant_leak_valve_5A { get => refrigerant_leak_valve_5A; set => refrigerant_leak_valve_5A = value; }
        public int? Refrigerant_leak_valve_5B { get => refrigerant_leak_valve_5B; set => refrigerant_leak_valve_5B = value; }
        public int? Refrigerant_leak_valve_6A { get => refrigerant_leak_valve_6A; set => refrigerant_leak_valve_6A = value; }
        public int? Refrigerant_leak_valve_6B { get => refrigerant_leak_valve_6B; set => refrigerant_leak_valve_6B = value; }
        public int? Refrigerant_leak_valve_7A { get => refrigerant_leak_valve_7A; set => refrigerant_leak_valve_7A = value; }
        public int? Refrigerant_leak_valve_7B { get => refrigerant_leak_valve_7B; set => refrigerant_leak_valve_7B = value; }
        public int? Refrigerant_leak_valve_8A { get => refrigerant_leak_valve_8A; set => refrigerant_leak_valve_8A = value; }
        public int? Refrigerant_leak_valve_8B { get => refrigerant_leak_valve_8B; set => refrigerant_leak_valve_8B = value; }
        public int? Refrigerant_leak_valve_9A { get => refrigerant_leak_valve_9A; set => refrigerant_leak_valve_9A = value; }
        public int? Refrigerant_leak_valve_9B { get => refrigerant_leak_valve_9B; set => refrigerant_leak_valve_9B = value; }
        public int? Refrigerant_leak_valve_10A { get => refrigerant_leak_valve_10A; set => refrigerant_leak_valve_10A = value; }
        public int? Refrigerant_leak_valve_10B { get => refrigerant_leak_valve_10B; set => refrigerant_leak_valve_10B = value; }
        public int? Refrigerant_leak_valve_11A { get => refrigerant_leak_valve_11A; set => refrigerant_leak_valve_11A = value; }
        public int? Refrigerant_leak_valve_11B { get => refrigerant_leak_valve_11B; set => refrigerant_leak_valve_11B = value; }
        public int? Refrigerant_leak_valve_12A { get => refrigerant_leak_valve_12A; set => refrigerant_leak_valve_12A = value; }
        public int? Refrigerant_leak_valve_12B { get => refrigerant_leak_valve_12B; set => refrigerant_leak_valve_12B = value; }
        /// <summary>
        /// These three properties pass their values through unchanged. Null stays null, as with the
        /// other int? readings.
        /// </summary>
        public int? Cd_T1C1 { get => cd_T1C1; set => cd_T1C1 = value; }
        public int? Cd_T1C2 { get => cd_T1C2; set => cd_T1C2 = value; }
        public int? Cd_T1C3 { get => cd_T1C3; set => cd_T1C3 = value; }

        /// <summary>
        /// Valves 13 to 16 repeat the C/H property pattern of valves 1 to 12 with no shared code.
        /// Adding a valve means writing a new field and a new property pair by hand.
        /// </summary>
        public double? Cd_exv13_C { get => cd_exv13_C; set => cd_exv13_C = value; }
        public double? Cd_exv13_H { get => cd_exv13_H; set => cd_exv13_H = value; }
        public double? Cd_exv14_C { get => cd_exv14_C; set => cd_exv14_C = value; }
        public double? Cd_exv14_H { get => cd_exv14_H; set => cd_exv14_H = value; }
        public double? Cd_exv15_C { get => cd_exv15_C; set => cd_exv15_C = value; }
        public double? Cd_exv15_H { get => cd_exv15_H; set => cd_exv15_H = value; }
        public double? Cd_exv16_C { get => cd_exv16_C; set => cd_exv16_C = value; }
        public double? Cd_exv16_H { get => cd_exv16_H; set => cd_exv16_H = value; }

        /// <summary>
        /// The leak-valve properties for 13 to 16 behave exactly like those for 1 to 12, but they
        /// sit after the 13 to 16 valve pairs rather than next to the first leak-valve group.
        /// </summary>
        public int? Refrigerant_leak_valve_13A { get => refrigerant_leak_valve_13A; set => refrigerant_leak_valve_13A = value; }
        public int? Refrigerant_leak_valve_13B { get => refrigerant_leak_valve_13B; set => refrigerant_leak_valve_13B = value; }
        public int? Refrigerant_leak_valve_14A { get => refrigerant_leak_valve_14A; set => refrigerant_leak_valve_14A = value; }
        public int? Refrigerant_leak_valve_14B { get => refrigerant_leak_valve_14B; set => refrigerant_leak_valve_14B = value; }
        public int? Refrigerant_leak_valve_15A { get => refrigerant_leak_valve_15A; set => refrigerant_leak_valve_15A = value; }
        public int? Refrigerant_leak_valve_15B { get => refrigerant_leak_valve_15B; set => refrigerant_leak_valve_15B = value; }
        public int? Refrigerant_leak_valve_16A { get => refrigerant_leak_valve_16A; set => refrigerant_leak_valve_16A = value; }
        public int? Refrigerant_leak_valve_16B { get => refrigerant_leak_valve_16B; set => refrigerant_leak_valve_16B = value; }



        /// <summary>
        /// Unlike Power_off_state and the pipeline states, these status properties store the raw
        /// int? directly, so no enum is applied and null is preserved.
        /// </summary>
        public int? Cd_refrigerant_leakage { get => cd_refrigerant_leakage; set => cd_refrigerant_leakage = value; }
        public int? Cd_sensor_fault { get => cd_sensor_fault; set => cd_sensor_fault = value; }
        public int? Cd_not_have_odu_config { get => cd_not_have_odu_config; set => cd_not_have_odu_config = value; }
        public int? Cd_is_ota { get => cd_is_ota; set => cd_is_ota = value; }
        public int? Cd_water_switch_states { get => cd_water_switch_states; set => cd_water_switch_states = value; }
        public int? Cd_pump_feedback { get => cd_pump_feedback; set => cd_pump_feedback = value; }
        public int? Cd_init { get => cd_init; set => cd_init = value; }

        /// <summary>
        /// Fan_exv4 is the only double? among the properties that follow, and it is stored without
        /// rounding.
        /// </summary>
        public double? Fan_exv4 { get => fan_exv4; set => fan_exv4 = value; }
        /// <summary>
        /// Each of these seven properties writes straight into its own field, and reading one back
        /// returns exactly what was last assigned.
        /// </summary>
        public int? Cd_ALARM { get => cd_ALARM; set => cd_ALARM = value; }
        public int? Cd_SVME { get => cd_SVME; set => cd_SVME = value; }
        public int? Cd_PUMP { get => cd_PUMP; set => cd_PUMP = value; }
        public int? Cd_SVMC2 { get => cd_SVMC2; set => cd_SVMC2 = value; }
        public int? Cd_ACFan { get => cd_ACFan; set => cd_ACFan = value; }
        public int? Cd_SVMC1 { get => cd_SVMC1; set => cd_SVMC1 = value; }
        public int? Cd_LIGHT { get => cd_LIGHT; set => cd_LIGHT = value; }
        /// <summary>
        /// Convert.ToInt32 turns a null into 0, so assigning null stores the enum member with value
        /// 0 instead of clearing the field. The enum cast does not check the number, so an
        /// undefined code is kept as it is. A value that cannot be converted to an int throws.
        /// </summary>
        public object Power_off_state { get => power_off_state; set => this.power_off_state = (PowerOffStateEnum)Convert.ToInt32(value); }


        /// <summary>
        /// Any number is cast to CommonYesEnum without a range check, so codes outside the enum's
        /// members are stored unchanged. Assigning null passes the null to ToInt, and the result
        /// depends on that helper.
        /// </summary>
        public object Pipeline_1_connect_state { get => pipeline_1_connect_state; set => pipeline_1_connect_state = (CommonYesEnum)(value.ToInt()); }
        /// <summary>
        /// The getter returns the stored object, which is either null or a boxed CommonYesEnum.
        /// Equals between a boxed enum and a boxed int is false, so callers should compare against
        /// CommonYesEnum members or cast before comparing numbers.
        /// </summary>
        public object Pipeline_2_connect_state { get => pipeline_2_connect_state; set => pipeline_2_connect_state = (CommonYesEnum)(value.ToInt()); }
        public object Pipeline_3_connect_state { get => pipeline_3_connect_state; set => pipeline_3_connect_state = (CommonYesEnum)(value.ToInt()); }
        public object Pipeline_4_connect_state { get => pipeline_4_connect_state; set => pipeline_4_connect_state = (CommonYesEnum)(value.ToInt()); }
        public object Pipeline_5_connect_state { get => pipeline_5_connect_state; set => pipeline_5_connect_state = (CommonYesEnum)(value.ToInt()); }
        public object Pipeline_6_connect_state { get => pipeline_6_connect_state; set => pipeline_6_connect_state = (CommonYesEnum)(value.ToInt()); }
        public object Pipeline_7_connect_state { get => pipeline_7_connect_state; set => pipeline_7_connect_state = (CommonYesEnum)(value.ToInt()); }
        public object Pipeline_8_connect_state { get => pipeline_8_connect_state; set => pipeline_8_connect_state = (CommonYesEnum)(value.ToInt()); }

    }
}
