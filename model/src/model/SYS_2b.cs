/*
 * Carries one system page: the shared address and paging header, followed by the device serial
 * number held as a string. Every field is null until assigned.
 */
namespace model
{

    /// <summary>
    /// The header repeats the fields of the other message classes; here the origin address is
    /// Original_device_address with one underscore, as in FullHeat_IDU_2f_0, and unlike IDU_2a_0
    /// and IDU_2a_2.
    /// </summary>
    public class SYS_2b : BaseEntity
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
        private int? original_device_address;
        /// <summary>
        /// 原始设备地址
        /// </summary>
        public int? Original_device_address
        {
            get => original_device_address;
            set => original_device_address = value;
        }
        private int? original_system_address;
        /// <summary>
        /// 原始系统地址
        /// </summary>
        public int? Original_system_address
        {
            get => original_system_address;
            set => original_system_address = value;
        }
        private int? original_device_type;
        /// <summary>
        /// 原始设备类型
        /// </summary>
        public int? Original_device_type
        {
            get => original_device_type;
            set => original_device_type = value;
        }
        private int? page_length;
        /// <summary>
        /// 本页数据长度
        /// </summary>
        public int? Page_length
        {
            get => page_length;
            set => page_length = value;
        }
        /// <summary>
        /// Page number and page length are stored as given; nothing here ties the serial number's
        /// length to Page_length.
        /// </summary>
        private int? parameter_page;
        /// <summary>
        /// 本页页码
        /// </summary>
        public int? Parameter_page
        {
            get => parameter_page;
            set => parameter_page = value;
        }
        #region SN号
        /// <summary>
        /// Stored exactly as given, with no length or format check; unlike the numeric pages this
        /// value is text, so it has no int? form here and stays null until assigned.
        /// </summary>
        private string device_SN;
        /// p0:32JIVoG+ESegD73QNIHetWzhcEvEbucCu2s6b0FoPe/m4MPPtL6p81PVU92Vk4S+ p8:cBVDVkQf05s+O0maJp3I4Z26pM7E0AmX2x58XcoFGsFd0BDf16b7Lpomy4zSCUD+
        public string Device_SN
        {
            get => device_SN;
            set => device_SN=value;
        }
        #endregion

    }
}
