/*
 * System types: 0 heat pump, 1 heat recovery and 2 cooling only. Each is keyed RecyclingType_ plus
 * its value.
 */
using util;

namespace model
{
    public enum RecyclingTypeEnum
    {
        [LocalDescription(ResourceKey = "RecyclingType_0")]
        热泵 = 0,
        [LocalDescription(ResourceKey = "RecyclingType_1")]
        热回收 = 1,
        [LocalDescription(ResourceKey = "RecyclingType_2")]
        单冷 = 2,
    }
}
