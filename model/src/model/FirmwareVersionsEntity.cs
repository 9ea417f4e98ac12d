/*
 * Records the firmware version of one device kind at a device address, with main and sub type kept
 * as enums behind object properties plus their description text. DeviceAddress starts at -1 and
 * DateTime at creation time until set.
 */
using System;
using util;

namespace model
{
    public class FirmwareVersionsEntity
    {
        UpgradeDeviceMainTypeEnum upgradeDeviceTypeEnumCN;
        /// <summary>
        /// 机型类型
        /// </summary>
        public object Model
        {
            get { return upgradeDeviceTypeEnumCN; }
            // Unlike the package entity, this is a plain unboxing cast, not Convert.ToInt32: the
            // value must be a boxed enum or a boxed number of the enum's underlying type, and null
            // throws.
            set { upgradeDeviceTypeEnumCN = (UpgradeDeviceMainTypeEnum)value; }
        }
        /// <summary>
        /// 机型类型
        /// </summary>
        public string ModelName
        {
            get { return upgradeDeviceTypeEnumCN.GetDescription(); }
        }

        UpgradeDeviceSubTypeEnum upgradeDeviceSubTypeEnumCN;
        /// <summary>
        /// 机型类型
        /// </summary>
        public object Type
        {
            get { return upgradeDeviceSubTypeEnumCN; }
            set { upgradeDeviceSubTypeEnumCN = (UpgradeDeviceSubTypeEnum)value; }
        }
        /// <summary>
        /// 机型类型
        /// </summary>
        public string TypeName
        {
            get { return upgradeDeviceSubTypeEnumCN.GetDescription(); }
        }
        /// <summary>
        /// 版本
        /// </summary>
        public string Versions { get; set; }
        /// <summary>
        /// 设备地址
        /// </summary>
        public int DeviceAddress { get; set; } = -1;
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DateTime { get; set; } = DateTime.Now;
    }
}
