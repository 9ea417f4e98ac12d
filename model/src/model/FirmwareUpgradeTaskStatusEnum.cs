/*
 * Firmware upgrade task states with explicit values 0 to 4: not run, running, done, failed and
 * cancelled, each with localized display text from its resource key.
 */
using util;

namespace model
{
    /// <summary>
    /// Zero means not run, so a default-initialized field reads as a task not yet executed.
    /// </summary>
    public enum FirmwareUpgradeTaskStatusEnum
    {
        /// <summary>
        /// 未执行
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeTaskStatus_0")]
        未执行 = 0,

        /// <summary>
        /// 正在执行
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeTaskStatus_1")]
        正在执行 = 1,

        /// <summary>
        /// 已完成
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeTaskStatus_2")]
        已完成 = 2,

        /// <summary>
        /// 失败
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeTaskStatus_3")]
        失败 = 3,

        /// <summary>
        /// 取消升级
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeTaskStatus_4")]
        取消升级 = 4
    }
}
