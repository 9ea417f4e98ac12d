/*
 * Run modes keyed IduRunModeHeat_ plus their value. 0 to 3 are contiguous, 4 and 5 have no member,
 * and 6 is exhaust.
 */
using util;

namespace model.enums.v6
{
    public enum IduRunModeHeatEnum
    {
        [LocalDescription(ResourceKey = "IduRunModeHeat_0")]
        关机 = 0,
        [LocalDescription(ResourceKey = "IduRunModeHeat_1")]
        送风 = 1,
        [LocalDescription(ResourceKey = "IduRunModeHeat_2")]
        热交换 = 2,
        [LocalDescription(ResourceKey = "IduRunModeHeat_3")]
        旁通= 3,
        [LocalDescription(ResourceKey = "IduRunModeHeat_6")]
        排风 = 6
    }
}
