/*
 * Lists unit run modes from off through main cooling and main heating, with values 0 to 6 in
 * order, each bound to a localized-text resource key ending in its number.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 机组运行模式
    /// </summary>
    public enum OduRunModeEnum
    {
        /// <summary>
        /// Zero is off, so a default-initialized field of this type reads as off.
        /// </summary>
        [LocalDescription(ResourceKey = "OduRunMode_0")]
        关机 = 0,
        [LocalDescription(ResourceKey = "OduRunMode_1")]
        送风 = 1,
        [LocalDescription(ResourceKey = "OduRunMode_2")]
        制冷 = 2,
        [LocalDescription(ResourceKey = "OduRunMode_3")]
        制热 = 3,
        [LocalDescription(ResourceKey = "OduRunMode_4")]
        强制制冷 = 4,
        /// <summary>
        /// 主制冷
        /// </summary>
        [LocalDescription(ResourceKey = "OduRunMode_5")]
        主制冷 = 5,
        /// <summary>
        /// 主制热
        /// </summary>
        [LocalDescription(ResourceKey = "OduRunMode_6")]
        主制热 = 6,
    }

}
