/*
 * Holds one decoded real-time electrical-measurement record. The shared integer header comes
 * first, then AC energy, active and apparent power, three phase voltages and three phase currents,
 * a power factor, three voltage waveform angles, and DC voltage, current, power and energy. There
 * is no behaviour: each property is a get/set over a private nullable field, so values are null
 * until assigned and can be set in any order.
 */
using model;

//0x2.0实时状态数据包实体模型类
namespace model
{
    /// <summary>
    /// Uses the single-underscore Original_device_address spelling, matching ODU_7a_1 and the A6
    /// classes.
    /// </summary>
    public class ODU_7a_2_0 : BaseEntity
    {
        private int? target_device_address;
        /// <summary>
        /// 目标设备地址 0
        /// </summary>
        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }


        private int? target_system_address;
        /// <summary>
        /// 目标系统地址 1
        /// </summary>
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }


        private int? target_device_type;
        /// <summary>
        /// 目标系统类型 2
        /// </summary>
        public int? Target_device_type { get => target_device_type; set => target_device_type = value; }


        private int? original_device_address;
        /// <summary>
        /// 原设备地址 3
        /// </summary>
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }


        private int? original_system_address;
        /// <summary>
        /// 原系统地址 4
        /// </summary>
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }


        private int? original_device_type;
        /// <summary>
        /// 原设备类型 5
        /// </summary>
        public int? Original_device_type { get => original_device_type; set => original_device_type = value; }


        private int? page_length;
        /// <summary>
        /// 页长度 6
        /// </summary>
        public int? Page_length { get => page_length; set => page_length = value; }


        private int? parameter_page;
        /// <summary>
        /// 参数页 7
        /// </summary>
        public int? Parameter_page { get => parameter_page; set => parameter_page = value; }


        /// <summary>
        /// Data_segment is an int? whose summary range, 8-36, spans the same positions as the
        /// measurement properties after it. It is a separate property, so setting it does not fill
        /// or change any of them, and setting them does not change it.
        /// </summary>
        private int? data_segment;
        /// <summary>
        /// 数据段 8-36
        /// </summary>
        public int? Data_segment { get => data_segment; set => data_segment = value; }


        /// <summary>
        /// AC energy is four positions wide (8~11); the power, voltage and current values that
        /// follow take two positions each.
        /// </summary>
        private double? ac_positive_active_power_electric;
        /// <summary>
        /// 交流正向有功电量 8~11
        /// </summary>
        public double? Ac_positive_active_power_electric { get => ac_positive_active_power_electric; set => ac_positive_active_power_electric = value; }


        private double? active_power;
        /// <summary>
        /// 有功功率 12~13
        /// </summary>
        public double? Active_power { get => active_power; set => active_power = value; }


        private double? apparent_power;
        /// <summary>
        /// 视在功率 14~15
        /// </summary>
        public double? Apparent_power { get => apparent_power; set => apparent_power = value; }


        /// <summary>
        /// Phase values come in A, B, C order: the voltages occupy 16~21 and the currents 22~27,
        /// two positions apiece.
        /// </summary>
        private double? a_voltage;
        /// <summary>
        /// A相电压 16~17
        /// </summary>
        public double? A_voltage { get => a_voltage; set => a_voltage = value; }


        private double? b_voltage;
        /// <summary>
        /// B相电压 18~19
        /// </summary>
        public double? B_voltage { get => b_voltage; set => b_voltage = value; }


        private double? c_voltage;
        /// <summary>
        /// C相电压 20~21
        /// </summary>
        public double? C_voltage { get => c_voltage; set => c_voltage = value; }


        private double? a_electricity;
        /// <summary>
        /// A相电流 22~23
        /// </summary>
        public double? A_electricity { get => a_electricity; set => a_electricity = value; }


        private double? b_electricity;
        /// <summary>
        /// B相电流 24~25
        /// </summary>
        public double? B_electricity { get => b_electricity; set => b_electricity = value; }


        private double? c_electricity;
        /// <summary>
        /// C相电流 26~27
        /// </summary>
        public double? C_electricity { get => c_electricity; set => c_electricity = value; }


        /// <summary>
        /// The power factor and the three waveform angles take one position each (28 to 31) but are
        /// stored as double?, so they can hold fractional values if the producer scales them.
        /// </summary>
        private double? power_factor;
        /// <summary>
        /// 功率因数 28
        /// </summary>
        public double? Power_factor { get => power_factor; set => power_factor = value; }


        /// <summary>
        /// The three angles pair A-B, B-C and then A-C; the third pairs A with C, not C with A.
        /// </summary>
        private double? a_b_voltage_waveform_angle;
        /// <summary>
        /// A-B电压波形夹角 29
        /// </summary>
        public double? A_b_voltage_waveform_angle { get => a_b_voltage_waveform_angle; set => a_b_voltage_waveform_angle = value; }


        private double? b_c_voltage_waveform_angle;
        /// <summary>
        /// B-C电压波形夹角 30
        /// </summary>
        public double? B_c_voltage_waveform_angle { get => b_c_voltage_waveform_angle; set => b_c_voltage_waveform_angle = value; }


        private double? a_c_voltage_waveform_angle;
        /// <summary>
        /// A-C电压波形夹角 31
        /// </summary>
        public double? A_c_voltage_waveform_angle { get => a_c_voltage_waveform_angle; set => a_c_voltage_waveform_angle = value; }


        /// <summary>
        /// The DC values follow at 32~39, two positions each. This includes DC energy, which is two
        /// positions wide here, while the AC energy at 8~11 is four.
        /// </summary>
        private double? dc_voltage;
        /// <summary>
        /// 直流电压 32~33
        /// </summary>
        public double? Dc_voltage { get => dc_voltage; set => dc_voltage = value; }


        private double? dc_electricity;
        /// <summary>
        /// 直流电流 34~35
        /// </summary>
        public double? Dc_electricity { get => dc_electricity; set => dc_electricity = value; }


        private double? dc_power;
        /// <summary>
        /// 直流功率 36~37
        /// </summary>
        public double? Dc_power { get => dc_power; set => dc_power = value; }


        private double? dc_positive_active_power_electric;
        /// <summary>
        /// 直流正向有功电量 38~39
        /// </summary>
        public double? Dc_positive_active_power_electric { get => dc_positive_active_power_electric; set => dc_positive_active_power_electric = value; }
    }
}
