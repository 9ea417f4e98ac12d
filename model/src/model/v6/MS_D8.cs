/*
 * Holds one parsed record for the MS unit: the shared five-field address and length header, then
 * its address, tube, software version, fault, valve and SV readings, and two temperatures. It
 * derives from BaseEntity and has no logic. Every property passes directly to a nullable field
 * that stays null until assigned. Unlike ODU_E1 and the SYS classes, it declares no collection
 * time or frame count of its own.
 */
using System;
using model.enums.v6;
using model.v6;
namespace model.v6
{  // 主机软件
    public class MS_D8 : BaseEntity
    {      /// <summary>
        /// 地址段低
        /// </summary>
        private Nullable<int> target_low_address;
        public Nullable<int> Target_low_address { get => target_low_address; set => target_low_address = value; }
        /// <summary>
        /// 地址段下高
        /// </summary>
        private Nullable<int> target_high_address;
        public Nullable<int> Target_high_address { get => target_high_address; set => target_high_address = value; }
        /// <summary>
        /// 源高段低
        /// </summary>
        private Nullable<int> original_low_address;
        public Nullable<int> Original_low_address { get => original_low_address; set => original_low_address = value; }
        /// <summary>
        /// 源高段高
        /// </summary>
        private Nullable<int> original_high_address;
        public Nullable<int> Original_high_address { get => original_high_address; set => original_high_address = value; }
        /// <summary>
        /// 长度
        /// </summary>
        private Nullable<int> contentLength;
        public Nullable<int> ContentLength { get => contentLength; set => contentLength = value; }

        /// <summary>
        /// Ms机器地址
        /// </summary>
        private Nullable<int> msAddress;
        public Nullable<int> MsAddress { get => msAddress; set => msAddress = value; }

        /// <summary>
        /// Tube
        /// </summary>
        private Nullable<int> tube;
        public Nullable<int> Tube { get => tube; set => tube = value; }

        /// <summary>
        /// Ms软件版本信息
        /// </summary>
        private Nullable<int> msSoftwareVersion;
        public Nullable<int> MsSoftwareVersion { get => msSoftwareVersion; set => msSoftwareVersion = value; }
        /// <summary>
        /// Ms故障
        /// </summary>
        private Nullable<int> ms_Fault;
        /// <summary>
        /// The fault is a nullable integer here, whereas ODU_E1 and IDU_D2_Other keep their fault
        /// as a string.
        /// </summary>
        public Nullable<int> MsFault { get => ms_Fault; set => ms_Fault = value; }
        /// <summary>
        /// Ms电子膨胀阀
        /// </summary>
        private Nullable<int> msExv;
        public Nullable<int> MsExv { get => msExv; set => msExv = value; }
        /// <summary>
        /// Ms A
        /// </summary>
        private Nullable<int> msSvA;
        /// <summary>
        /// MsSvA, MsSvB and MsSvP are plain nullable integers, not the cast object properties that
        /// ODU_E1 uses for its sv states, so any int is accepted.
        /// </summary>
        public Nullable<int> MsSvA { get => msSvA; set => msSvA = value; }
        /// <summary>
        /// Ms B
        /// </summary>
        private Nullable<int> msSvB;
        public Nullable<int> MsSvB { get => msSvB; set => msSvB = value; }
        /// <summary>
        /// 间接P
        /// </summary>
        private Nullable<int> msSvP;
        public Nullable<int> MsSvP { get => msSvP; set => msSvP = value; }
        /// <summary>
        /// 原始温度启动，露点实测温度快
        /// </summary>
        private Nullable<Double> t1c1;
        /// <summary>
        /// T1c1 and T1c2 are the only floating-point values in this class. Nullable&lt;Double&gt;
        /// and Nullable&lt;double&gt; are the same type, so the field and the property match.
        /// </summary>
        public Nullable<double> T1c1 { get => t1c1; set => t1c1 = value; }
        /// <summary>
        /// 原始温度启动，露点实测温度慢
        /// </summary>
        private Nullable<Double> t1c2;
        public Nullable<double> T1c2 { get => t1c2; set => t1c2 = value; }



    }
}
