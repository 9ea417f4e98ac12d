/*
 * Lists the heat-recovery series mode-lock options, each tagged with a localized-text resource key
 * whose suffix matches its numeric value.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 热回收系列模式锁定枚举
    /// </summary>
    public enum LockModeHeatEnum
    {
        [LocalDescription(ResourceKey = "LockModeHeat_0")] // 无模式锁定
        无模式锁定 = 0,
        [LocalDescription(ResourceKey = "LockModeHeat_1")] // 锁定免费制冷
        锁定免费制冷 = 1,
        [LocalDescription(ResourceKey = "LockModeHeat_2")] // 锁定热交换
        锁定热交换 = 2,
        [LocalDescription(ResourceKey = "LockModeHeat_3")] // 锁定旁通
        锁定旁通 = 3,
        /// <summary>
        /// Values jump from 3 to 6, so 4 and 5 are not named members.
        /// </summary>
        [LocalDescription(ResourceKey = "LockModeHeat_6")] // 锁定自动
        锁定自动 = 6,
    }
}
