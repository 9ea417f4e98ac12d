/*
 * Holds one decoded message snapshot as plain properties that inherit BaseEntity. It carries a
 * routing header (target and original device address, system address and device type, plus page
 * length and page number), software and protocol version numbers, machine type and modes, several
 * yes/no and on/off flags, eight expansion valve openings, slave version numbers and eight
 * combination status values. Most properties just store and return their field. The object-typed
 * ones convert their input into an enum on set, so callers pass a boxed value and read back a
 * boxed enum. M_machine_mode has no setter and changes only through Set_Idu_machine_mode.
 */
using System;

namespace model
{
    /// <summary>  
    /// Middleware_2F_0
    /// </summary>    
    public class Middleware_2F_0 : BaseEntity
    {
        /// <summary>
        /// The header fields are nullable, so null marks a field the message did not fill, kept
        /// apart from an address or type of 0.
        /// </summary>
        private Nullable<int> target_device_address;
        /// <summary>
        /// 目标设备地址
        /// </summary>
        public Nullable<int> Target_device_address
        {
            get { return target_device_address; }
            set { target_device_address = value; }
        }
        private Nullable<int> target_system_address;
        /// <summary>
        /// 目标系统地址
        /// </summary>
        public Nullable<int> Target_system_address
        {
            get { return target_system_address; }
            set { target_system_address = value; }
        }
        private Nullable<int> target_device_type;
        /// <summary>
        /// 目标设备类型
        /// </summary>
        public Nullable<int> Target_device_type
        {
            get { return target_device_type; }
            set { target_device_type = value; }
        }
        private Nullable<int> original_device_address;
        /// <summary>
        /// 原设备地址
        /// </summary>
        public Nullable<int> Original_device_address
        {
            get { return original_device_address; }
            set { original_device_address = value; }
        }
        private Nullable<int> original_system_address;
        /// <summary>
        /// 原系统地址
        /// </summary>
        public Nullable<int> Original_system_address
        {
            get { return original_system_address; }
            set { original_system_address = value; }
        }
        private Nullable<int> original_device_type;
        /// <summary>
        /// 原设备类型
        /// </summary>
        public Nullable<int> Original_device_type
        {
            get { return original_device_type; }
            set { original_device_type = value; }
        }
        /// <summary>
        /// Page length and page number are stored as given; nothing here checks that the page lies
        /// within the length.
        /// </summary>
        private Nullable<int> page_length;
        /// <summary>
        /// 整页长度
        /// </summary>
        public Nullable<int> Page_length
        {
            get { return page_length; }
            set { page_length = value; }
        }
        private Nullable<int> parameter_page;
        /// <summary>
        /// 参数的页码
        /// </summary>
        public Nullable<int> Parameter_page
        {
            get { return parameter_page; }
            set { parameter_page = value; }
        }
        /// <summary>
        /// Unlike the nullable header fields, the version numbers are plain ints, so an unset
        /// version reads as 0 and cannot be told apart from a real 0.
        /// </summary>
        private int m_major_version;
        /// <summary>
        /// 软件版本主版本号
        /// </summary>
        public int M_major_version
        {
            get { return m_major_version; }
            set { m_major_version = value; }
        }
        private int m_minor_version;
        /// <summary>
        /// 软件版本次版本号
        /// </summary>
        public int M_minor_version
        {
            get { return m_minor_version; }
            set { m_minor_version = value; }
        }
        /// <summary>
        /// Declared as object so the property can take a boxed value and hand back the enum; it
        /// stays null until the setter first runs.
        /// </summary>
        private object m_machine_type;
        /// <summary>
        /// 设备类型
        /// </summary>
        public object M_machine_type
        {
            get { return m_machine_type; }
            // This is an unboxing cast: value must be a boxed OduTypeEnum or a box of that enum's
            // underlying integer type, while null or a boxed value of another type, such as a
            // string or a double, throws instead of being stored.
            set { m_machine_type = (OduTypeEnum)value; }
        }
        /// <summary>
        /// Read-only from outside; it is filled as an IduTypeEnum by Set_Idu_machine_mode, whereas
        /// M_machine_type above holds an OduTypeEnum.
        /// </summary>
        private object m_machine_mode;
        /// <summary>
        /// 机器模式
        /// </summary>
        public object M_machine_mode
        {
            // Returns the boxed IduTypeEnum last stored by Set_Idu_machine_mode, or null until a
            // call with a mode of 0, 1 or 2 has run.
            get { return m_machine_mode; }
        }
        /// <summary>
        /// 根据ID、和机器模式值
        /// </summary>
        /// <param name="idu_mode"></param>
        /// <param name="idu_machine_mode_value"></param>
        public void Set_Idu_machine_mode(int idu_mode, int idu_machine_mode_value)
        {
            // Only idu_mode 0, 1 or 2 updates the field; any other mode leaves the earlier value,
            // or null if it was never set. For example, (1, 3) stores (IduTypeEnum)3 and (4, 3)
            // changes nothing.
            if (idu_mode == 0 || idu_mode == 1 || idu_mode == 2)
            {
                // Casting an int to an enum never throws, so a value with no named member is
                // stored as is and shows as its number.
                m_machine_mode = (IduTypeEnum)idu_machine_mode_value;
            }
        }

        /// <summary>
        /// M_mode and the flag properties below follow the same pattern as M_machine_type, each
        /// unboxing into its own enum type, so the same rule on what value may be passed holds for
        /// each of them.
        /// </summary>
        private object m_mode;
        /// <summary>
        /// 运行模式
        /// </summary>
        public object M_mode
        {
            get { return m_mode; }
            set { m_mode = (IduModeEnum)value; }
        }
        private object m_is_elec_lock_mode;
        /// <summary>
        /// 是否为电锁/手机APP预约
        /// </summary>
        public object M_is_elec_lock_mode
        {
            get { return m_is_elec_lock_mode; }
            set { m_is_elec_lock_mode = (CommonEnum.CommonYesEnum)value; }
        }
        private object m_customization_enabled;
        /// <summary>
        /// 定制化开关
        /// </summary>
        public object M_customization_enabled
        {
            get { return m_customization_enabled; }
            set { m_customization_enabled = (CommonEnum.CommonOpenEnum)value; }
        }
        private object m_is_my_home;
        /// <summary>
        /// 我的家模式
        /// </summary>
        public object M_is_my_home
        {
            get { return m_is_my_home; }
            set { m_is_my_home = (CommonEnum.CommonYesEnum)value; }
        }
        private object m_is_elec_heat;
        /// <summary>
        /// 是否有电热
        /// </summary>
        public object M_is_elec_heat
        {
            get { return m_is_elec_heat; }
            set { m_is_elec_heat = (CommonEnum.CommonYesEnum)value; }
        }
        /// <summary>
        /// A plain int like the software versions, so it reads as 0 until set.
        /// </summary>
        private int m_protocol_version;
        /// <summary>
        /// 协议版本
        /// </summary>
        public int M_protocol_version
        {
            get { return m_protocol_version; }
            set { m_protocol_version = value; }
        }
        /// <summary>
        /// The eight openings are non-nullable doubles stored without scaling or range checks, so
        /// an opening never written reads as 0.0.
        /// </summary>
        private double exvnA_opening;
        /// <summary>
        /// 主机电子膨胀阀开度1
        /// </summary>
        public double ExvnA_opening
        {
            get { return exvnA_opening; }
            set { exvnA_opening = value; }
        }
        private double exvnB_opening;
        /// <summary>
        /// 主机电子膨胀阀开度2
        /// </summary>
        public double ExvnB_opening
        {
            get { return exvnB_opening; }
            set { exvnB_opening = value; }
        }
        private double exvnC_opening;
        /// <summary>
        /// 主机电子膨胀阀开度3
        /// </summary>
        public double ExvnC_opening
        {
            get { return exvnC_opening; }
            set { exvnC_opening = value; }
        }
        private double exvnD_opening;
        /// <summary>
        /// 主机电子膨胀阀开度4
        /// </summary>
        public double ExvnD_opening
        {
            get { return exvnD_opening; }
            set { exvnD_opening = value; }
        }
        private double exv1_opening;
        /// <summary>
        /// 冷机电子膨胀阀开度1
        /// </summary>
        public double Exv1_opening
        {
            get { return exv1_opening; }
            set { exv1_opening = value; }
        }
        private double exv2_opening;
        /// <summary>
        /// 冷机电子膨胀阀开度2
        /// </summary>
        public double Exv2_opening
        {
            get { return exv2_opening; }
            set { exv2_opening = value; }
        }
        private double exv3_opening;
        /// <summary>
        /// 冷机电子膨胀阀开度3
        /// </summary>
        public double Exv3_opening
        {
            get { return exv3_opening; }
            set { exv3_opening = value; }
        }
        private double exv4_opening;
        /// <summary>
        /// 冷机电子膨胀阀开度4
        /// </summary>
        public double Exv4_opening
        {
            get { return exv4_opening; }
            set { exv4_opening = value; }
        }
        /// <summary>
        /// Slave versions are nullable, unlike M_major_version and M_minor_version, so a slave that
        /// was not reported gives null rather than 0.
        /// </summary>
        private Nullable<int> slave_software_main_version;
        /// <summary>
        /// 从机软件主版本号
        /// </summary>
        public Nullable<int> Slave_software_main_version
        {
            get { return slave_software_main_version; }
            set { slave_software_main_version = value; }
        }
        private Nullable<int> slave_software_sub_version;
        /// <summary>
        /// 从机软件子版本号
        /// </summary>
        public Nullable<int> Slave_software_sub_version
        {
            get { return slave_software_sub_version; }
            set { slave_software_sub_version = value; }
        }

        #region 组合状态

        /// <summary>
        /// Each combination status property is one nullable int covering the index pair in its
        /// name; the class stores it as is and does not split it into per-index values.
        /// </summary>
        private Nullable<int> pipeline_merge_0_1;
        /// <summary>
        /// 组合状态0-1
        /// </summary>
        public Nullable<int> Pipeline_merge_0_1
        {
            get { return pipeline_merge_0_1; }
            set { pipeline_merge_0_1 = value; }
        }
        private Nullable<int> pipeline_merge_2_3;
        /// <summary>
        /// 组合状态2-3
        /// </summary>
        public Nullable<int> Pipeline_merge_2_3
        {
            get { return pipeline_merge_2_3; }
            set { pipeline_merge_2_3 = value; }
        }
        private Nullable<int> pipeline_merge_4_5;
        /// <summary>
        /// 组合状态4-5
        /// </summary>
        public Nullable<int> Pipeline_merge_4_5
        {
            get { return pipeline_merge_4_5; }
            set { pipeline_merge_4_5 = value; }
        }
        private Nullable<int> pipeline_merge_6_7;
        /// <summary>
        /// 组合状态6-7
        /// </summary>
        public Nullable<int> Pipeline_merge_6_7
        {
            get { return pipeline_merge_6_7; }
            set { pipeline_merge_6_7 = value; }
        }
        private Nullable<int> pipeline_merge_8_9;
        /// <summary>
        /// 组合状态8-9
        /// </summary>
        public Nullable<int> Pipeline_merge_8_9
        {
            get { return pipeline_merge_8_9; }
            set { pipeline_merge_8_9 = value; }
        }
        private Nullable<int> pipeline_merge_10_11;
        /// <summary>
        /// 组合状态10-11
        /// </summary>
        public Nullable<int> Pipeline_merge_10_11
        {
            get { return pipeline_merge_10_11; }
            set { pipeline_merge_10_11 = value; }
        }
        private Nullable<int> pipeline_merge_12_13;
        /// <summary>
        /// 组合状态12-13
        /// </summary>
        public Nullable<int> Pipeline_merge_12_13
        {
            get { return pipeline_merge_12_13; }
            set { pipeline_merge_12_13 = value; }
        }
        private Nullable<int> pipeline_merge_14_15;
        /// <summary>
        /// 组合状态14-15
        /// </summary>
        public Nullable<int> Pipeline_merge_14_15
        {
            get { return pipeline_merge_14_15; }
            set { pipeline_merge_14_15 = value; }
        }

        #endregion

    }
}
