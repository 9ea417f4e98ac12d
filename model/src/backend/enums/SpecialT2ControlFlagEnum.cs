/*
 * Special T2 control flag states: 0 means not entered, and 1 and 2 are the two averaging controls,
 * each localized by a resource key.
 */
using util;

namespace backend.enums
{
    /// <summary>
    /// Values are explicit, and key suffixes 0 to 2 match them.
    /// </summary>
    public enum SpecialT2ControlFlagEnum
    {
        /// <summary>
        ///未进入
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialT2ControlFlagEnum_0")]
        未进入 = 0,
        /// <summary>
        /// 特殊T2平均控制1
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialT2ControlFlagEnum_1")]
        特殊T2平均控制1 = 1,
        /// <summary>
        /// 特殊T2平均控制2
        /// </summary>
        [LocalDescription(ResourceKey = "SpecialT2ControlFlagEnum_2")]
        特殊T2平均控制2 = 2,
    }
}
