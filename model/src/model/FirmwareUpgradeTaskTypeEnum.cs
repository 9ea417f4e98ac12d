using util;

namespace model
{
    /// <summary>
    /// 固件升级任务类型
    /// </summary>
    public enum FirmwareUpgradeTaskTypeEnum
    {
        /// <summary>
        /// 立即执行
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeTaskType_0")]
        立即执行 = 0,
        /// <summary>
        /// 周期
        /// </summary>
        [LocalDescription(ResourceKey = "FirmwareUpgradeTaskType_1")]
        周期 = 1
    }
}
