/*
 * Sub-type codes written in hex and listed out of numeric order. Each resource key uses the
 * decimal value, so 0x60 gives UpgradeDeviceSubType_96.
 */
using util;

namespace model
{
    public enum UpgradeDeviceSubTypeEnum
    {
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_96")]
        V6外机 = 0x60,
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_112")]
        V7外机 = 0x70,
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_128")]
        V8外机 = 0x80,
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_0")]
        MS_4G = 0x00,
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_1")]
        V8内机_外销蓝牙 = 0x01,
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_2")]
        喷淋旧改 = 0x02,
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_97")]
        V8天氟地水 = 0x61,
        /// <summary>
        /// 0x105 is 261 and needs more than one byte. So do 0x8001 (32769), 0xF001 (61441) and
        /// 0xF002 (61442).
        /// </summary>
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_261")]
        变频小精密 = 0x105,
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_32769")]
        MAX线控器 = 0x8001,
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_61441")]
        扩展板 = 0xF001,
        [LocalDescription(ResourceKey = "UpgradeDeviceSubType_61442")]
        负载中枢板 = 0xF002
    }
}
