/*
 * 0 allows cooling and 1 forbids it, each keyed ForbidCooling_ plus its value.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 禁止制冷
    /// </summary>
    public enum ForbidCoolingEnum
    {
        [LocalDescription(ResourceKey = "ForbidCooling_0")]
        允许制冷 = 0,
        [LocalDescription(ResourceKey = "ForbidCooling_1")]
        禁止制冷 = 1,
    }
}
