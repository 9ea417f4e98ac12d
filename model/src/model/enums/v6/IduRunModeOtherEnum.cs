/*
 * Run modes keyed IduRunModeOther_ plus their value. Values 0, 2, 3 and 4 match
 * IduRunModeHydraulicEnum, 5 has no member, and dehumidify is 6.
 */
using util;

namespace model.enums.v6
{
    public enum IduRunModeOtherEnum
    {
        [LocalDescription(ResourceKey = "IduRunModeOther_0")]
        关机 = 0,
        [LocalDescription(ResourceKey = "IduRunModeOther_1")]
        送风 = 1,
        [LocalDescription(ResourceKey = "IduRunModeOther_2")]
        制冷 = 2,
        [LocalDescription(ResourceKey = "IduRunModeOther_3")]
        制热 = 3,
        [LocalDescription(ResourceKey = "IduRunModeOther_4")]
        强制制冷 = 4,
        [LocalDescription(ResourceKey = "IduRunModeOther_6")]
        除湿 = 6
    }
}
