/*
 * Lists mode-lock settings (none, fan, cooling, heating, dehumidify), each tagged with a
 * localized-text resource key whose suffix is its numeric value.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 3.0及2.5.0a(大多联不支持送风制冷制热除湿模式回差设置)、
    /// AX及热泵LX机组模式锁定设置枚举
    /// </summary>
    public enum LockModeOtherEnum
    {
        [LocalDescription(ResourceKey = "LockModeOther_0")] // 无模式锁定
        无模式锁定 = 0,
        [LocalDescription(ResourceKey = "LockModeOther_1")] // 锁定送风
        锁定送风 = 1,
        [LocalDescription(ResourceKey = "LockModeOther_2")] // 锁定制冷
        锁定制冷 = 2,
        [LocalDescription(ResourceKey = "LockModeOther_3")] // 锁定制热
        锁定制热 = 3,
        /// <summary>
        /// Dehumidify is 6, so a raw 4 or 5 cast to this type is not a named member.
        /// </summary>
        [LocalDescription(ResourceKey = "LockModeOther_6")] // 锁定除湿
        锁定除湿 = 6,
    }
}
