/*
 * Holds one decoded system energy record: the shared integer header, an integer device address, a
 * total energy value and a total run time. There is no behaviour: each property wraps a private
 * nullable field and stays null until set.
 */
using model;

//0xA6系统能耗数据实体模型类
namespace model
{
    /// <summary>
    /// The header and DeviceAddress match ODU_7a_A6_IDU field for field, including the
    /// single-underscore Original_device_address, so code that fills the common part can treat both
    /// classes alike by name.
    /// </summary>
    public class ODU_7a_A6_SYS : BaseEntity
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


        private int? deviceAddress;
        /// <summary>
        /// 设备地址 8
        /// </summary>
        public int? DeviceAddress { get => deviceAddress; set => deviceAddress = value; }


        /// <summary>
        /// Both values after the device address are four positions wide, 9~12 and 13~16, the same
        /// positions as the first two values in ODU_7a_A6_IDU.
        /// </summary>
        private double? sys_total_energy_consumption_value;
        /// <summary>
        /// 系统总能耗充电值 9~12
        /// </summary>
        public double? Sys_total_energy_consumption_value { get => sys_total_energy_consumption_value; set => sys_total_energy_consumption_value = value; }


        /// <summary>
        /// Run_total_time is a double? although the summary marks four positions; the class places
        /// no limit on its range and states no unit.
        /// </summary>
        private double? run_total_time;
        /// <summary>
        /// 运行总时间 13~16
        /// </summary>
        public double? Run_total_time { get => run_total_time; set => run_total_time = value; }
    }
}
