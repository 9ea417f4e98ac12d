/*
 * Model series: 0 regular, 1 high efficiency and 2 high static pressure. Each is keyed
 * WindSerialType_ plus its value.
 */
using util;

namespace model
{
    /// <summary>
    /// 机型：新机型使用自动检测形式，兼容老机型的机型配置。
    /// </summary>
    public enum WindSerialTypeEnum
    {
        [LocalDescription(ResourceKey = "WindSerialType_0")]
        常规 = 0,
        [LocalDescription(ResourceKey = "WindSerialType_1")]
        高能效 = 1,
        [LocalDescription(ResourceKey = "WindSerialType_2")]
        高静压 = 2,
    }
}
