/*
 * Lists mode-lock settings of the older scheme, each tagged with a resource key suffixed by its
 * number.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 2.5.0及旧系统模式锁定设置枚举
    /// </summary>
    public enum LockModeOtherOldEnum
    {
        [LocalDescription(ResourceKey = "LockModeOtherOld_0")] // 无模式锁定
        无模式锁定 = 0,
        #region 本协议

        /// <summary>
        /// Cooling, heating and fan use 1, 10 and 11 here, unlike 2, 3 and 1 in the newer lock
        /// enum.
        /// </summary>
        [LocalDescription(ResourceKey = "LockModeOtherOld_1")] // 锁定制冷
        锁定制冷 = 1,
        [LocalDescription(ResourceKey = "LockModeOtherOld_10")] // 锁定制热
        锁定制热 = 10,
        [LocalDescription(ResourceKey = "LockModeOtherOld_11")] // 锁定送风
        锁定送风 = 11,
        #endregion
    }
}
