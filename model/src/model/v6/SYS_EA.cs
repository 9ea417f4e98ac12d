/*
 * Holds one parsed record of electrical readings for a master unit and three slave units: the
 * shared address and length header, four currents, four powers, and its own collection time and
 * frame count. It does not derive from BaseEntity and has no logic; each property passes straight
 * through to a field. Currents are nullable doubles and powers are nullable integers, so every
 * reading is null until assigned.
 */
using model.v6;
using System;

namespace model.v6
{
    public class SYS_EA
    {
        /// <summary>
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
        /// 主机电流
        /// </summary>
        private Nullable<double> masterDeviceElectricity;
        /// <summary>
        /// The four currents are separate fields with no stored total. A caller summing them with
        /// lifted Nullable&lt;double&gt; addition gets null if any one current is null.
        /// </summary>
        public Nullable<double> MasterDeviceElectricity { get => masterDeviceElectricity; set => masterDeviceElectricity = value; }
        /// <summary>
        /// 从机1电流
        /// </summary>
        private Nullable<double> slave1DeviceElectricity;
        public Nullable<double> Slave1DeviceElectricity { get => slave1DeviceElectricity; set => slave1DeviceElectricity = value; }
        /// <summary>
        /// 从机2电流
        /// </summary>
        private Nullable<double> slave2DeviceElectricity;
        public Nullable<double> Slave2DeviceElectricity {get=>slave2DeviceElectricity;   set=>slave2DeviceElectricity=value; }
        /// <summary>
        /// 从机3电流
        /// </summary>
        private Nullable<double> slave3DeviceElectricity;
        public Nullable<double> Slave3DeviceElectricity { get => slave3DeviceElectricity; set => slave3DeviceElectricity = value; }

        /// <summary>
        /// 主机功率
        /// </summary>
        private Nullable<int> masterPower;
        /// <summary>
        /// Powers are whole numbers, while currents are doubles. Assigning a computed double power
        /// needs an explicit conversion, which truncates the fraction toward zero.
        /// </summary>
        public Nullable<int> MasterPower { get => masterPower; set => masterPower = value; }
        /// <summary>
        /// 从机1功率
        /// </summary>
        private Nullable<int> slave1Power;
        public Nullable<int> Slave1Power { get => slave1Power; set => slave1Power = value; }
        /// <summary>
        /// 从机2功率
        /// </summary>
        private Nullable<int> slave2Power;
        public Nullable<int> Slave2Power{ get=>slave2Power;  set=>slave2Power= value; }
        /// <summary>
        /// 从机3功率
        /// </summary>
        private Nullable<int> slave3Power;
        public Nullable<int> Slave3Power { get => slave3Power; set => slave3Power = value; }
        /// <summary>
        ///采集数据时间
        /// </summary>
        private DateTime createDateTime;
        /// <summary>
        /// Reads DateTime.MinValue until assigned, because DateTime is a value type and this field
        /// is not nullable.
        /// </summary>
        public DateTime CreateDateTime { get => createDateTime; set => createDateTime = value; }

        /// <summary>
        /// Null until assigned, and not derived from any reading in this class.
        /// </summary>
        private Nullable<int> dataFrames;
        public Nullable<int> DataFrames { get => dataFrames; set => dataFrames = value; }
    }
}
