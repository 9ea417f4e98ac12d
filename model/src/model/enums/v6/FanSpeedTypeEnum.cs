/*
 * 0 selects seven fan speeds and 1 selects three. The leading underscores let the names start with
 * a digit.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 风速类型
    /// </summary>
    public enum FanSpeedTypeEnum
    {
        [LocalDescription(ResourceKey = "FanSpeedType_0")]
        _7档风 = 0,
        [LocalDescription(ResourceKey = "FanSpeedType_1")]
        _3档风 = 1
    }
}
