/*
 * Lists mode-lock options for the older heat-recovery system, each tagged with a resource key
 * ending in its number.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 热回收旧系统模式锁定枚举
    /// </summary>
    public enum LockModeHeatOldEnum
    {
        [LocalDescription(ResourceKey = "LockModeHeatOld_0")] // 无模式锁定
        无模式锁定 = 0,
        /// <summary>
        /// Heat exchange is 1 here but 2 in the newer heat enum, so the two enums' values are not
        /// interchangeable.
        /// </summary>
        [LocalDescription(ResourceKey = "LockModeHeatOld_1")] // 锁定热交换
        锁定热交换 = 1,

        [LocalDescription(ResourceKey = "LockModeHeatOld_10")] // 锁定旁通
        锁定旁通 = 10,
        [LocalDescription(ResourceKey = "LockModeHeatOld_11")] // 锁定免费制冷
        锁定免费制冷 = 11,
    }
}
