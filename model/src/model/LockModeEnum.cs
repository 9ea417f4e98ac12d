/*
 * Lists lock-mode codes. Each one is tagged with a resource key made of LockMode_ followed by its
 * numeric value.
 */
using util;

namespace model
{
    public enum LockModeEnum
    {
        [LocalDescription(ResourceKey = "LockMode_0")]
        无锁定 = 0,
        [LocalDescription(ResourceKey = "LockMode_1")]
        锁定送风免费制冷 = 1,
        [LocalDescription(ResourceKey = "LockMode_2")]
        锁定制冷热交换 = 2,
        [LocalDescription(ResourceKey = "LockMode_3")]
        锁定制热旁通 = 3,
        /// <summary>
        /// No member exists for 4 or for 7 through 9. A raw 4 still casts to this enum, but as an
        /// unnamed value with no resource key.
        /// </summary>
        [LocalDescription(ResourceKey = "LockMode_5")]
        锁定清爽 = 5,
        [LocalDescription(ResourceKey = "LockMode_6")]
        锁定除湿排风 = 6,
        [LocalDescription(ResourceKey = "LockMode_10")]
        锁定制热水 = 10,
        [LocalDescription(ResourceKey = "LockMode_11")]
        锁定制冷水 = 11,
        [LocalDescription(ResourceKey = "LockMode_12")]
        锁定采暖 = 12,
        [LocalDescription(ResourceKey = "LockMode_13")]
        锁定制冷制热水 = 13,
        [LocalDescription(ResourceKey = "LockMode_14")]
        锁定制热制热水 = 14,
        [LocalDescription(ResourceKey = "LockMode_15")]
        锁定地暖制热水 = 15,
        [LocalDescription(ResourceKey = "LockMode_16")]
        锁定电加热模式 = 16,
    }
}
