/*
 * Carries one indoor-unit parameter page: the same address and paging header as the other
 * BaseEntity messages, then two values, the expansion valve opening at p0 and an average unit
 * ability at index 1. All fields are nullable ints that stay null until assigned and are stored
 * without range checks.
 */
namespace model
{

    public class IDU_2a_0 : BaseEntity
    {
        private int? target_device_address;
        /// <summary>
        ///  目标设备地址
        /// </summary>
        public int? Target_device_address
        {
            get => target_device_address;
            set => target_device_address = value;
        }
        private int? target_system_address;
        /// <summary>
        /// 目标系统地址
        /// </summary>
        public int? Target_system_address
        {
            get => target_system_address;
            set => target_system_address = value;
        }
        private int? target_device_type;
        /// <summary>
        /// 目标设备类型
        /// </summary>
        public int? Target_device_type
        {
            get => target_device_type;
            set => target_device_type = value;
        }
        /// <summary>
        /// Spelled with a double underscore here, unlike Original_device_address in
        /// FullHeat_IDU_2f_0 and SYS_2b, so anything addressing it by property name must use this
        /// exact spelling.
        /// </summary>
        private int? original__device_address;
        /// <summary>
        /// 原始设备地址
        /// </summary>
        public int? Original__device_address 
        { 
            get => original__device_address; 
            set => original__device_address = value;
        }
        private int? original_system_address;
        /// <summary>
        /// 原始系统地址
        /// </summary>
        public int? Original_system_address 
        { 
            get => original_system_address;
            set => original_system_address =value;
        }
        private int? original_device_type;
        /// <summary>
        /// 原始设备类型
        /// </summary>
        public int? Original_device_type
        {
            get => original_device_type ;
            set => original_device_type = value;
        }
        private int? page_length;
        /// <summary>
        /// 本页数据长度
        /// </summary>
        public int? Page_length
        {
            get =>page_length; 
            set => page_length = value;
        }
        private int? parameter_page;
        /// <summary>
        /// 本页页码
        /// </summary>
        public int? Parameter_page
        {
            get => parameter_page;
            set => parameter_page =value;
        }
        #region 电子膨胀阀体开度
        /// <summary>
        /// Kept as the raw int; no conversion to a percentage or step count happens here.
        /// </summary>
        private int? idu_electric;
        /// <summary>
        /// p0:真实电子膨胀阀体开度
        /// </summary>
        public int? Idu_electric
        {
            get => idu_electric;
            set => idu_electric = value;
        }
        #endregion
        #region 平均机组能力
        private int? idu_ability;
        /// <summary>
        /// 1：平均机组能力
        /// </summary>
        public int? Idu_ability 
        { 
            get => idu_ability; 
            set => idu_ability = value;
        }
        #endregion
    }
}
