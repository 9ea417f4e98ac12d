/*
 * 0 allows heating and 1 forbids it, each keyed ForbidHeating_ plus its value.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 禁止制热
    /// </summary>
    public enum ForbidHeatingEnum
    {
        [LocalDescription(ResourceKey = "ForbidHeating_0")]
        允许制热 = 0,
        [LocalDescription(ResourceKey = "ForbidHeating_1")]
        禁止制热 = 1,
    }
}
