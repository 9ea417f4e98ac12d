/*
 * Holds one decoded system-status record. The eight-value integer header comes first, then
 * system-wide totals for power and for cooling and heating capacity, eight per-compressor power
 * values, theoretical and true cooling and heating values with their averages, and finally DC, AC
 * and computed system power. It has no logic: every property wraps a private nullable field, so a
 * consumer sees null for anything the producer did not set.
 */
using model;

//0x200系统状态数据包实体模型类
namespace model
{
    /// <summary>
    /// Uses the double-underscore spelling Original__device_address, as ODU_7a_0 and ODU_76 do,
    /// rather than the single-underscore spelling of ODU_7a_1 and the A6 classes.
    /// </summary>
    public class ODU_7a_200 : BaseEntity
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


        private int? original__device_address;
        /// <summary>
        /// 原设备地址 3
        /// </summary>
        public int? Original__device_address { get => original__device_address; set => original__device_address = value; }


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
        /// System power takes two positions (8~9), while the two capacity totals after it take
        /// eight each (10~17 and 18~25). All three are held as double? regardless of width.
        /// </summary>
        private double? system_power;
        /// <summary>
        /// 系统总功率 8~9
        /// </summary>
        public double? System_power { get => system_power; set => system_power = value; }


        /// <summary>
        /// System_Qc and System_Qh are the eight-position totals; use the names as they stand.
        /// </summary>
        private double? system_Qc;
        /// <summary>
        /// 系统总制冷能力 10~17
        /// </summary>
        public double? System_Qc { get => system_Qc; set => system_Qc = value; }


        private double? system_Qh;
        /// <summary>
        /// 系统总制热能力 18~25
        /// </summary>
        public double? System_Qh { get => system_Qh; set => system_Qh = value; }


        /// <summary>
        /// The compressor power values are declared in numeric order, 1 through 8, and each is a
        /// double? with a two-position range in its summary.
        /// </summary>
        private double? compressor1_power;
        /// <summary>
        /// 压缩机1设备功率 26~27
        /// </summary>
        public double? Compressor1_power { get => compressor1_power; set => compressor1_power = value; }


        private double? compressor2_power;
        /// <summary>
        /// 压缩机2设备功率 28~29
        /// </summary>
        public double? Compressor2_power { get => compressor2_power; set => compressor2_power = value; }


        private double? compressor3_power;
        /// <summary>
        /// 压缩机3设备功率 30~31
        /// </summary>
        public double? Compressor3_power { get => compressor3_power; set => compressor3_power = value; }


        

        private double? compressor4_power;
        /// <summary>
        /// 压缩机4设备功率 24~25
        /// </summary>
        public double? Compressor4_power { get => compressor4_power; set => compressor4_power = value; }


        private double? compressor5_power;
        /// <summary>
        /// 压缩机5设备功率 26~27
        /// </summary>
        public double? Compressor5_power { get => compressor5_power; set => compressor5_power = value; }


        private double? compressor6_power;
        /// <summary>
        /// 压缩机6设备功率 28~29
        /// </summary>
        public double? Compressor6_power { get => compressor6_power; set => compressor6_power = value; }


        private double? compressor7_power;
        /// <summary>
        /// 压缩机7设备功率 30~31
        /// </summary>
        public double? Compressor7_power { get => compressor7_power; set => compressor7_power = value; }


        private double? compressor8_power;
        /// <summary>
        /// 压缩机8设备功率 32~33
        /// </summary>
        public double? Compressor8_power { get => compressor8_power; set => compressor8_power = value; }


        /// <summary>
        /// Cooling_cv and Heating_cv take two positions each, 34~35 and 36~37, and sit between the
        /// compressor values and the true-value totals.
        /// </summary>
        private double? cooling_cv;
        /// <summary>
        /// 制冷理论数值 34~35
        /// </summary>
        public double? Cooling_cv { get => cooling_cv; set => cooling_cv = value; }


        private double? heating_cv;
        /// <summary>
        /// 制热理论数值 36~37
        /// </summary>
        public double? Heating_cv { get => heating_cv; set => heating_cv = value; }


        /// <summary>
        /// The true-value totals take eight positions each, 38~45 and 46~53, the same width as
        /// System_Qc and System_Qh.
        /// </summary>
        private double? total_system_Qc;
        /// <summary>
        /// 总系统制冷真值 38~45
        /// </summary>
        public double? Total_system_Qc { get => total_system_Qc; set => total_system_Qc = value; }


        private double? total_system_Qh;
        /// <summary>
        /// 总系统制热真值 46~53
        /// </summary>
        public double? Total_system_Qh { get => total_system_Qh; set => total_system_Qh = value; }


        /// <summary>
        /// The two averages are two positions each, 54~55 and 56~57, placed directly after the
        /// eight-position totals.
        /// </summary>
        private double? avg_system_Qc;
        /// <summary>
        /// 平均系统制冷数值 54~55
        /// </summary>
        public double? Avg_system_Qc { get => avg_system_Qc; set => avg_system_Qc = value; }


        private double? avg_system_Qh;
        /// <summary>
        /// 平均系统制热数值 56~57
        /// </summary>
        public double? Avg_system_Qh { get => avg_system_Qh; set => avg_system_Qh = value; }


        /// <summary>
        /// DC, AC and computed system power close the record at 58~63, two positions each, so the
        /// summaries put the last value at position 63.
        /// </summary>
        private double? system_dc_power;
        /// <summary>
        /// 系统直流功率 58~59
        /// </summary>
        public double? System_dc_power { get => system_dc_power; set => system_dc_power = value; }


        private double? system_ac_power;
        /// <summary>
        /// 系统交流功率 60~61
        /// </summary>
        public double? System_ac_power { get => system_ac_power; set => system_ac_power = value; }


        private double? system_computer_power;
        /// <summary>
        /// 系统能耗计算功率 62~63
        /// </summary>
        public double? System_computer_power { get => system_computer_power; set => system_computer_power = value; }
    }
}
