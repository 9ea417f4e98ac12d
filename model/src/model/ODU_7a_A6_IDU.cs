/*
 * Holds one decoded indoor-unit energy record. It has the shared integer header, an integer device
 * address, two estimated values for capacity and energy demand, and cooling and heating on and
 * standby durations. There is no behaviour: each property wraps a private nullable field and reads
 * null until set.
 */
using model;

//0xA6室内机能耗数据实体模型类
namespace model
{
    /// <summary>
    /// Shares its header, including Original_device_address, and its DeviceAddress at position 8
    /// with ODU_7a_A6_SYS; the two classes differ only in what follows position 8.
    /// </summary>
    public class ODU_7a_A6_IDU : BaseEntity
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
        /// 目标设备类型 2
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
        /// DeviceAddress is a separate property from Target_device_address and
        /// Original_device_address. The summary places it right after the header at position 8,
        /// which moves every later value up by one, so the four-position ranges start at 9 (9~12,
        /// 13~16, and so on).
        /// </summary>
        private int? deviceAddress;
        /// <summary>
        /// 设备地址 8
        /// </summary>
        public int? DeviceAddress { get => deviceAddress; set => deviceAddress = value; }


        /// <summary>
        /// The two estimated values are four positions wide each, 9~12 and 13~16, and are stored as
        /// double?.
        /// </summary>
        private double? cc_energy_consumption_values;
        /// <summary>
        /// 容量测算数值 9~12
        /// </summary>
        public double? Cc_energy_consumption_values { get => cc_energy_consumption_values; set => cc_energy_consumption_values = value; }


        private double? energyNeed_energy_consumption_values;
        /// <summary>
        /// 能量需求测算数值 13~16
        /// </summary>
        public double? EnergyNeed_energy_consumption_values { get => energyNeed_energy_consumption_values; set => energyNeed_energy_consumption_values = value; }


        /// <summary>
        /// The durations come in on and standby pairs, cooling first and then heating, covering
        /// 17~32 at four positions each. They are held as double?, and this class states no unit.
        /// </summary>
        private double? cool_power_on_duration;
        /// <summary>
        /// 制冷开机时长 17~20
        /// </summary>
        public double? Cool_power_on_duration { get => cool_power_on_duration; set => cool_power_on_duration = value; }


        private double? cool_downtime_duration;
        /// <summary>
        /// 制冷待机时长 21~24
        /// </summary>
        public double? Cool_downtime_duration { get => cool_downtime_duration; set => cool_downtime_duration = value; }


        private double? heat_power_on_duration;
        /// <summary>
        /// 制热开机时长 25~28
        /// </summary>
        public double? Heat_power_on_duration { get => heat_power_on_duration; set => heat_power_on_duration = value; }


        private double? heat_downtime_duration;
        /// <summary>
        /// 制热待机时长 29~32
        /// </summary>
        public double? Heat_downtime_duration { get => heat_downtime_duration; set => heat_downtime_duration = value; }
    }
}
