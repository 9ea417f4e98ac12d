/*
 * Stores one device's attributes as nullable numbers behind pass-through properties and does
 * nothing beyond storing them. The Idu and Odu addresses are separate members, so one instance can
 * carry either or both, and nothing checks which one is set.
 */
using System;

namespace diagnosis_analysis.model
{
    public class DeviceShadowInfo
    {
        // 室内机地址
        private Int32? iduAddress;
        public Int32? IduAddress
        {
            get { return iduAddress; }
            set { iduAddress = value; }
        }

        /// <summary>
        /// 室外机地址
        /// </summary>
        private Int32? oduAddress;
        public Int32? OduAddress
        {
            get { return oduAddress; }
            set { oduAddress = value; }
        }

        /// <summary>
        /// 室内机类型
        /// </summary>
        private Int32? indoorType;
        public Int32? IndoorType
        {
            get { return indoorType; }
            set { indoorType = value; }
        }

        /// <summary>
        /// 室外机类型
        /// </summary>
        private Int32? oduType;
        public Int32? OduType
        {
            get { return oduType; }
            set { oduType = value; }
        }

        //室外机马力
        private Double? outdoorHorses;
        /// <summary>
        /// Horsepower is Double?, so fractional ratings keep their decimals. Adding these across
        /// devices with + yields null as soon as any one value is missing, because lifted
        /// arithmetic carries the null through.
        /// </summary>
        public Double? OutdoorHorses
        {
            get { return outdoorHorses; }
            set { outdoorHorses = value; }
        }

        //室内机马力
        private Double? indoorHorses;
        public Double? IndoorHorses
        {
            get { return indoorHorses; }
            set { indoorHorses = value; }
        }

        //系统协议类型
        private Int32? systemProtocolType;
        public Int32? SystemProtocolType
        {
            get { return systemProtocolType; }
            set { systemProtocolType = value; }
        }

        //室内机EXV驱动类型
        private Int32? idu_exv_type;
        public Int32? Idu_exv_type
        {
            get { return idu_exv_type; }
            set { idu_exv_type = value; }
        }

        //室外机EXV驱动类型
        private Int32? exv1Type;
        /// <summary>
        /// Exv1Type and Exv3Type are independent fields; setting one leaves the other untouched and
        /// null by default.
        /// </summary>
        public Int32? Exv1Type
        {
            get { return exv1Type; }
            set { exv1Type = value; }
        }

        //室外机EXV驱动类型
        private Int32? exv3Type;
        public Int32? Exv3Type
        {
            get { return exv3Type; }
            set { exv3Type = value; }
        }

        private Int32? idx;
        /// <summary>
        /// Idx is stored as given, and nothing here relates it to the address fields.
        /// </summary>
        public Int32? Idx
        {
            get { return idx; }
            set { idx = value; }
        }
    }
}
