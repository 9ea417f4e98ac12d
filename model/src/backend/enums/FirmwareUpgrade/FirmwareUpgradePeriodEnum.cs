/*
 * Firmware upgrade periods, each with localized display text found through a LocalDescription
 * resource key; the first three take implicit values 0, 1 and 2.
 */
using util;

namespace backend.enums.FirmwareUpgrade
{
    /// <summary>
    /// 固件升级周期
    /// </summary>
    public enum FirmwareUpgradePeriodEnum
    {
        /// <summary>
        /// 一次
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradePeriodEnum_0")]
        一次,
        /// <summary>
        /// 每天
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradePeriodEnum_1")]
        每天,
        /// <summary>
        /// 循环
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradePeriodEnum_2")]
        循环,

        /// <summary>
        /// None is set to 99, outside the 0 to 2 range, and its key suffix matches that value.
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradePeriodEnum_99")]
        None = 99
    }
}
