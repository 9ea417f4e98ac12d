/*
 * Describes one firmware upgrade package: device main and sub type, version text, an unsigned
 * address and size, file path, creation time and remark. The two type properties are typed as
 * object and store whatever Convert.ToInt32 makes of the assigned value as the enum, while the
 * matching name properties return that enum's description text.
 */
using backend.enums;
using System;
using util;

namespace model
{
    /// <summary>
    /// 升级包版本信息
    /// </summary>
    public class FirmwarePackageEntity
    {
        public string Uid { get; set; }
        UpgradeDeviceMainTypeEnum upgradeDeviceTypeEnumCN = UpgradeDeviceMainTypeEnum.大多联外机;
        public object Main_Type
        {
            get { return upgradeDeviceTypeEnumCN; }
            // Convert.ToInt32 turns null into 0 and throws on input it cannot convert; a number
            // outside the enum's members is stored as is.
            set { upgradeDeviceTypeEnumCN = (UpgradeDeviceMainTypeEnum)Convert.ToInt32(value); }
        }
        public string Main_TypeName
        {
            get { return upgradeDeviceTypeEnumCN.GetDescription(); }
        }
        UpgradeDeviceSubTypeEnum UpgradeDeviceSubTypeEnumCN = UpgradeDeviceSubTypeEnum.V8外机;
        public object Sub_Type
        {
            get { return UpgradeDeviceSubTypeEnumCN; }
            set { UpgradeDeviceSubTypeEnumCN = (UpgradeDeviceSubTypeEnum)Convert.ToInt32(value); }
        }
        public string Sub_TypeName
        {
            get { return UpgradeDeviceSubTypeEnumCN.GetDescription(); }
        }
        public string Versions { get; set; }
        public uint Address { get; set; }
        public uint Size { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// 添加日期时间
        /// </summary>
        public DateTime CreateDateTime { get; set; } = DateTime.Now;
        public string Remark { get; set; } = string.Empty;
    }
}
