/*
 * Holds the header fields and the active energy that DecoderV4.Decoder_C1 decodes from a V4 ODU C1
 * frame. Nullable values stay null until set.
 */
using backend.enums.v4_;
using model;

namespace backend.model.v4
{
    /// <summary>
    /// V4 ODU 1通讯协议
    /// </summary>
    public class V4_ODU_C1:BaseEntity
    {
        /// <summary>
        /// 系统地址
        /// </summary>
        private int system_address;

        public int System_address
        {
            get { return system_address; }
            set { system_address = value; }
        }

        /// <summary>
        /// 设备地址
        /// </summary>
        private int device_address;

        public int Device_address
        {
            get { return device_address; }
            set { device_address = value; }
        }

        /// <summary>
        /// 主机类型
        /// </summary>
        private object masterType;

        /// <summary>
        /// Unlike V4_ODU_C0, the setter keeps whatever object it receives, so Decoder_C1 leaves a
        /// plain int here (bits 0-2 of byte 6). Three_phase_source likewise holds bit 3 as an int.
        /// </summary>
        public object MasterType
        {
            get { return masterType; }
            set { masterType = value; }
        }

        /// <summary>
        /// 三相电源
        /// </summary>
        private object three_phase_source;

        public object Three_phase_source
        {
            get { return three_phase_source; }
            set { three_phase_source = value; }
        }

        /// <summary>
        /// 型号代码
        /// </summary>
        private int? odu_diacritical_code;

        public int? Odu_diacritical_code
        {
            get { return odu_diacritical_code; }
            set { odu_diacritical_code = value; }
        }

        /// <summary>
        /// 马力
        /// </summary>
        private int? horses;

        public int? Horses
        {
            get { return horses; }
            set { horses = value; }
        }

        /// <summary>
        /// 有功电度
        /// </summary>
        private double? active_electric_energy;

        /// <summary>
        /// Null when any of bytes 8-11 is 0xFF; otherwise it holds the hex-digit reading of those
        /// bytes, for example 1234.5678.
        /// </summary>
        public double? Active_electric_energy
        {
            get { return active_electric_energy; }
            set { active_electric_energy = value; }
        }

    }
}
