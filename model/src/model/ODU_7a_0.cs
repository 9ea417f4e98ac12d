/*
 * Holds one decoded real-time status record as plain nullable properties, with no logic of its
 * own. It has eight integer header values, then four energy readings and four power readings, one
 * each for a host and three standby units. Every property is a get/set pair over a private field,
 * so callers can fill or read them in any order. Each value stays null until assigned.
 */
using model;

//0x0实时状态数据包实体模型类
namespace model
{
    /// <summary>
    /// Derives from BaseEntity. The header properties match the other packet classes by name except
    /// Original__device_address, spelled here with a double underscore, so code that maps values by
    /// property name must use this exact spelling for this class.
    /// </summary>
    public class ODU_7a_0 : BaseEntity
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
        /// Energy values are double? although the summaries give each four positions (8~11 covers
        /// 8, 9, 10 and 11). The class stores only the final number, so any conversion from the raw
        /// positions happens before assignment.
        /// </summary>
        private double? host_electric;
        /// <summary>
        /// 主机电量 8~11
        /// </summary>
        public double? Host_electric { get => host_electric; set => host_electric = value; }


        private double? slave1_electric;
        /// <summary>
        /// 备机1电量 12~15
        /// </summary>
        public double? Slave1_electric { get => slave1_electric; set => slave1_electric = value; }


        private double? slave2_electric;
        /// <summary>
        /// 备机2电量 16~19
        /// </summary>
        public double? Slave2_electric { get => slave2_electric; set => slave2_electric = value; }


        /// <summary>
        /// This field and property end in 2, while the matching power property Slave3_power does
        /// not; refer to it by the name as it stands.
        /// </summary>
        private double? slave3_electric2;
        /// <summary>
        /// 备机3电量 20~23
        /// </summary>
        public double? Slave3_electric2 { get => slave3_electric2; set => slave3_electric2 = value; }


        /// <summary>
        /// Power readings span two positions each in the summaries (24~25), half the width of the
        /// energy readings, but are stored in the same double? type.
        /// </summary>
        private double? host_power;
        /// <summary>
        /// 主机功率 24~25
        /// </summary>
        public double? Host_power { get => host_power; set => host_power = value; }


        private double? slave1_power;
        /// <summary>
        /// 备机1功率 26~27
        /// </summary>
        public double? Slave1_power { get => slave1_power; set => slave1_power = value; }


        private double? slave2_power;
        /// <summary>
        /// 备机2功率 28~29
        /// </summary>
        public double? Slave2_power { get => slave2_power; set => slave2_power = value; }


        private double? slave3_power;
        /// <summary>
        /// 备机3功率 30~31
        /// </summary>
        public double? Slave3_power { get => slave3_power; set => slave3_power = value; }
    }
}
