/*
 * Holds one decoded real-time status record that splits the readings of ODU_7a_0 into AC and DC
 * halves. An eight-value integer header comes first, then AC energy and power for a host and three
 * standby units, then the same set again for DC. The class has no behaviour: each property is a
 * plain get/set over a private nullable field, so unset values read as null and the order of
 * assignment does not matter.
 */
using model;

//0x1实时状态数据包实体模型类
namespace model
{
    /// <summary>
    /// Unlike ODU_7a_0, the fourth header property is spelled Original_device_address with a single
    /// underscore. Name-based mapping shared between the two classes must handle both spellings.
    /// </summary>
    public class ODU_7a_1 : BaseEntity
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
        /// The AC energy block holds four values of four positions each, from 8~11 through 20~23,
        /// laid out back to back with no gap.
        /// </summary>
        private double? host_AC_electric;
        /// <summary>
        /// 主机交流电量 8~11
        /// </summary>
        public double? Host_AC_electric { get => host_AC_electric; set => host_AC_electric = value; }


        private double? slave1_AC_electric;
        /// <summary>
        /// 备机1交流电量 12~15
        /// </summary>
        public double? Slave1_AC_electric { get => slave1_AC_electric; set => slave1_AC_electric = value; }


        private double? slave2_AC_electric;
        /// <summary>
        /// 备机2交流电量 16~19
        /// </summary>
        public double? Slave2_AC_electric { get => slave2_AC_electric; set => slave2_AC_electric = value; }


        /// <summary>
        /// The 2 suffix on this field and property does not appear on Slave3_AC_power; use the
        /// names as they stand.
        /// </summary>
        private double? slave3_AC_electric2;
        /// <summary>
        /// 备机3交流电量 20~23
        /// </summary>
        public double? Slave3_AC_electric2 { get => slave3_AC_electric2; set => slave3_AC_electric2 = value; }


        

        /// <summary>
        /// The AC power block follows directly at 24~25 and advances two positions per unit, ending
        /// at 30~31.
        /// </summary>
        private double? host_AC_power;
        /// <summary>
        /// 主机交流功率 24~25
        /// </summary>
        public double? Host_AC_power { get => host_AC_power; set => host_AC_power = value; }


        private double? slave1_AC_power;
        /// <summary>
        /// 备机1交流功率 26~27
        /// </summary>
        public double? Slave1_AC_power { get => slave1_AC_power; set => slave1_AC_power = value; }


        private double? slave2_AC_power;
        /// <summary>
        /// 备机2交流功率 28~29
        /// </summary>
        public double? Slave2_AC_power { get => slave2_AC_power; set => slave2_AC_power = value; }


        private double? slave3_AC_power;
        /// <summary>
        /// 备机3交流功率 30~31
        /// </summary>
        public double? Slave3_AC_power { get => slave3_AC_power; set => slave3_AC_power = value; }
        


        /// <summary>
        /// The DC block repeats the AC layout shifted by 24 positions. DC energy runs from 32~35
        /// through 44~47 and DC power from 48~49 through 54~55, so AC position p corresponds to p +
        /// 24 here; for example, host energy starts at 8 for AC and at 32 for DC, and host power at
        /// 24 and 48.
        /// </summary>
        private double? host_DC_electric;
        /// <summary>
        /// 主机直流电量 32~35
        /// </summary>
        public double? Host_DC_electric { get => host_DC_electric; set => host_DC_electric = value; }


        private double? slave1_DC_electric;
        /// <summary>
        /// 备机1直流电量 36~39
        /// </summary>
        public double? Slave1_DC_electric { get => slave1_DC_electric; set => slave1_DC_electric = value; }


        private double? slave2_DC_electric;
        /// <summary>
        /// 备机2直流电量 40~43
        /// </summary>
        public double? Slave2_DC_electric { get => slave2_DC_electric; set => slave2_DC_electric = value; }


        /// <summary>
        /// Carries the same 2 suffix as its AC counterpart Slave3_AC_electric2, while
        /// Slave3_DC_power has none.
        /// </summary>
        private double? slave3_DC_electric2;
        /// <summary>
        /// 备机3直流电量 44~47
        /// </summary>
        public double? Slave3_DC_electric2 { get => slave3_DC_electric2; set => slave3_DC_electric2 = value; }


        

        private double? host_DC_power;
        /// <summary>
        /// 主机直流功率 48~49
        /// </summary>
        public double? Host_DC_power { get => host_DC_power; set => host_DC_power = value; }


        private double? slave1_DC_power;
        /// <summary>
        /// 备机1直流功率 50~51
        /// </summary>
        public double? Slave1_DC_power { get => slave1_DC_power; set => slave1_DC_power = value; }


        private double? slave2_DC_power;
        /// <summary>
        /// 备机2直流功率 52~53
        /// </summary>
        public double? Slave2_DC_power { get => slave2_DC_power; set => slave2_DC_power = value; }


        /// <summary>
        /// This is the last value in the record, so per the summaries the record covers positions 0
        /// through 55.
        /// </summary>
        private double? slave3_DC_power;
        /// <summary>
        /// 备机3直流功率 54~55
        /// </summary>
        public double? Slave3_DC_power { get => slave3_DC_power; set => slave3_DC_power = value; }
    }
}
