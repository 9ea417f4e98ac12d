/*
 * Holds one decoded parameter page (page 200) of an outdoor-unit message. It carries the same
 * eight-field page header as ODU_70_0, followed by diagnostic results, a debug addressing range
 * and a set of pressure and temperature correction coefficients. Every field is a nullable int or
 * double behind a pass-through property, so unset values read as null and nothing is converted,
 * clamped or cross-checked.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.CompilerServices;
using util;

namespace model
{
    /// <summary>
    /// 主机200号参数信息
    /// </summary>
    public class ODU_70_200 : BaseEntity
    {
        #region 页头
        //目标设备的特征地址
        private int? target_device_address;
        //目标设备的系统地址（整合个两个字节  ）
        private int? target_system_address;
        //目标设备的设备类型
        private int? target_device_type;
        //原始设备的特征地址
        private int? original_device_address;
        //原始设备的系统地址（整合个两个字节  ）
        private int? original_system_address;
        //原始设备的设备类型
        private int? original_device_type;
        //接下来的数据长度
        private int? page_length;
        //当前参数页数
        private int? parameter_page;
        #endregion
        /// <summary>
        /// Header properties store values unchanged; nothing here checks Parameter_page against 200
        /// or Page_length against the fields that were filled.
        /// </summary>
        public int? Target_device_address { get => target_device_address; set => target_device_address = value; }
        public int? Target_system_address { get => target_system_address; set => target_system_address = value; }
        public int? Target_device_type { get => target_device_type; set => target_device_type = value; }
        public int? Original_device_address { get => original_device_address; set => original_device_address = value; }
        public int? Original_system_address { get => original_system_address; set => original_system_address = value; }
        public int? Original_device_type { get => original_device_type; set => original_device_type = value; }
        public int? Page_length { get => page_length; set => page_length = value; }
        public int? Parameter_page { get => parameter_page; set => parameter_page = value; }


        /// <summary>
        /// The result fields keep raw ints, except refrigerant_diagnostic_result, which is a double
        /// and so can carry fractional values.
        /// </summary>
        private int? test_result;//压缩机能力测试
        private double? refrigerant_diagnostic_result;//制冷量
        private int? refrigerant_status;//制冷剂状
        private int? dirty_blocking_level;//脏堵程度
        private int? attenuation_level;//衰减程度
        private int? pressure_result;//压力检修结果
        /// <summary>
        /// The start and end addresses are stored independently, so a pair such as start 10 and end
        /// 5 is kept exactly as given.
        /// </summary>
        private int? debug_addressing_set_idu_num;//调试地址范围起始地址
        private int? debug_addressing_end_idu_num;//调试地址范围结束地址
        private double? boot_T2A_avg;//开机时水侧均温
        /// <summary>
        /// The ke and kc fields pair low-pressure and high-pressure coefficients by number (ke0
        /// with kc0 up to ke3 with kc3); ke4 to ke9 have no kc counterpart.
        /// </summary>
        private double? ke1;//2套模块主机低压保护点修正系数
        private double? kc1;//2套模块主机高压保护点修正系数
        private double? t3_min;//3换热器日历温度
        private double? ke0;//变频版主机低压保护压力温度系数
        private double? kc0;//变频版主机高压保护压力温度系数
        private double? ke2;//重叠度不够保护压力温度系数
        private double? kc2;//重叠度不够保护压力温度系数
        private double? ke3;//重叠优先/重叠负载工况低压压力温度系数修正
        private double? kc3;//重叠优先/重叠负载工况高压压力温度系数修正
        private double? ke4;
        private double? ke5;
        private double? ke6;
        private double? ke7;
        private double? ke8;
        private double? ke9;

        /// <summary>
        /// Each property maps one-to-one to the field of the same name and applies no scaling.
        /// </summary>
        public int? Test_result { get => test_result; set => test_result = value; }
        public double? Refrigerant_diagnostic_result { get => refrigerant_diagnostic_result; set => refrigerant_diagnostic_result = value; }
        public int? Refrigerant_status { get => refrigerant_status; set => refrigerant_status = value; }
        public int? Dirty_blocking_level { get => dirty_blocking_level; set => dirty_blocking_level = value; }
        public int? Attenuation_level { get => attenuation_level; set => attenuation_level = value; }
        public int? Pressure_result { get => pressure_result; set => pressure_result = value; }
        public int? Debug_addressing_set_idu_num { get => debug_addressing_set_idu_num; set => debug_addressing_set_idu_num = value; }
        public int? Debug_addressing_end_idu_num { get => debug_addressing_end_idu_num; set => debug_addressing_end_idu_num = value; }
        public double? Boot_T2A_avg { get => boot_T2A_avg; set => boot_T2A_avg = value; }
        public double? Ke1 { get => ke1; set => ke1 = value; }
        public double? Kc1 { get => kc1; set => kc1 = value; }
        public double? T3_min { get => t3_min; set => t3_min = value; }
        public double? Ke0 { get => ke0; set => ke0 = value; }
        public double? Kc0 { get => kc0; set => kc0 = value; }
        public double? Ke2 { get => ke2; set => ke2 = value; }
        public double? Kc2 { get => kc2; set => kc2 = value; }
        public double? Ke3 { get => ke3; set => ke3 = value; }
        public double? Kc3 { get => kc3; set => kc3 = value; }
        /// <summary>
        /// Ke4 to Ke9 store their coefficients with no matching Kc property.
        /// </summary>
        public double? Ke4 { get => ke4; set => ke4 = value; }
        public double? Ke5 { get => ke5; set => ke5 = value; }
        public double? Ke6 { get => ke6; set => ke6 = value; }
        public double? Ke7 { get => ke7; set => ke7 = value; }
        public double? Ke8 { get => ke8; set => ke8 = value; }
        public double? Ke9 { get => ke9; set => ke9 = value; }
    }
}
