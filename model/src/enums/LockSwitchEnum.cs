/*
 * Lock switch states are numbered 1 to 3 with no member at 0, so a default-initialized value names
 * none of them.
 */
using util;

namespace enums
{
    /// <summary>
    /// 7RB多功能运控模块锁定开关
    /// </summary>
    public enum LockSwitchEnum
    {
        [LocalDescription(ResourceKey = "LockSwitch_1")]
        锁定开 = 1,

        [LocalDescription(ResourceKey = "LockSwitch_2")]
        锁定关 = 2,

        [LocalDescription(ResourceKey = "LockSwitch_3")]
        无锁定 = 3,
    }
}
