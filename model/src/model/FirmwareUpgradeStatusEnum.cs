/*
 * Firmware upgrade status codes with explicit values: 0 success, 1 failure, 2 in progress, 3 idle,
 * each localized by a resource key.
 */
using util;

namespace model
{
    /// <summary>
    /// Every value is set explicitly, so reordering members keeps the numbers, and the key suffixes
    /// match them.
    /// </summary>
    public enum FirmwareUpgradeStatusEnum
    {
        /// <summary>
        /// 升级成功
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeStatus_0")]
        升级成功 = 0,

        /// <summary>
        /// 升级失败
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeStatus_1")]
        升级失败 = 1,

        /// <summary>
        /// 升级进行中
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeStatus_2")]
        升级进行中 = 2,

        /// <summary>
        /// 空闲
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeStatus_3")]
        空闲 = 3,
    }
}
