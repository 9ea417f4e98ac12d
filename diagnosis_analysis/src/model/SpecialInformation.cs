using System;

namespace diagnosis_analysis.model
{
    /// <summary>
    /// Holds the identity and protocol details of one indoor and outdoor unit pair; every value is
    /// nullable, so an unknown address or type stays null instead of defaulting to 0.
    /// </summary>
    public class SpecialInformation
    {
        /// <summary>
        /// Private backing fields serve only the property pairs below, which neither validate nor
        /// convert, so any value written, including null, is stored as given.
        /// </summary>
        private Int32? iduAddress;
        private Int32? oduAddress;
        private Int32? iduType;
        private Int32? oduType;
        /// <summary>
        /// The run-time fields are double? while the addresses and type IDs are int?, so fractional
        /// durations are kept here without rounding.
        /// </summary>
        private Double? odu_run_horse;
        private Double? idu_run_horse;
        /// <summary>
        /// A null protocol version and the code 0 are distinct states; code that branches on the
        /// version has to handle both.
        /// </summary>
        private Int32? protocol_version;
        private Int32? idu_exv_type;
        private Int32? odu_exv1_type;
        private Int32? odu_exv3_type;

        /// <summary>
        /// 室内机地址
        /// </summary>
        public int? IduAddress {
            get => iduAddress;
            set => iduAddress = value;
        }

        /// <summary>
        /// 室外机地址
        /// </summary>
        public int? OduAddress {
            get => oduAddress;
            set => oduAddress = value;
        }

        /// <summary>
        /// 室内机类型ID
        /// </summary>
        public int? IduType {
            get => iduType;
            set => iduType = value;
        }

        /// <summary>
        ///  室外机类型ID
        /// </summary>
        public int? OduType
        {
            get => oduType;
            set => oduType = value;
        }

        /// <summary>
        ///  压缩机上次关机之后的实际运行时长
        /// </summary>
        public double? Odu_run_horse { get => odu_run_horse; set => odu_run_horse = value; }

        /// <summary>
        ///  压缩机上次关机之后的实际运行时长
        /// </summary>
        public double? Idu_run_horse { get => idu_run_horse; set => idu_run_horse = value; }

        /// <summary>
        /// 协议 1-3协议 0-其他未知
        /// 1 V1.8及V2
        /// 2 V3
        /// </summary>
        public int? Protocol_version { get => protocol_version; set => protocol_version = value; }

        /// <summary>
        /// 室内机膨胀阀类型 1exv 2pmv 0未知
        /// </summary>
        public int? Idu_exv_type { get => idu_exv_type; set => idu_exv_type = value; }

        /// <summary>
        /// 室外机膨胀阀1类型 1exv 2pmv 0未知
        /// </summary>
        public int? Odu_exv1_type { get => odu_exv1_type; set => odu_exv1_type = value; }

        /// <summary>
        /// 室外机膨胀阀3类型 1exv 2pmv 0未知
        /// </summary>
        public int? Odu_exv3_type { get => odu_exv3_type; set => odu_exv3_type = value; }
    }
}
