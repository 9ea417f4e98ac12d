/*
 * Main control platforms, each with localized display text found through its LocalDescription
 * resource key.
 */
using util;

namespace backend.enums
{
    /// <summary>
    /// 电控主控平台
    /// </summary>
    public enum ElectricControlPlatformEnum
    {
        [LocalDescription(ResourceKey = "ElectricControlPlatform_0")]
        瑞萨6519 = 0,
        /// <summary>
        /// This member takes the implicit value 1 and the next takes 2.
        /// </summary>
        [LocalDescription(ResourceKey = "ElectricControlPlatform_1")]
        兆易460,
        [LocalDescription(ResourceKey = "ElectricControlPlatform_2")]
        兆易407
    }
}
