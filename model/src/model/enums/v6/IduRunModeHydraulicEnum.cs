/*
 * Run modes keyed IduRunModeHydraulic_ plus their value. 1 has no member, so cooling starts at 2;
 * 5 is hot water and 6 is space heating.
 */
using util;

namespace model.enums.v6
{
    public enum IduRunModeHydraulicEnum
    {
        [LocalDescription(ResourceKey = "IduRunModeHydraulic_0")]
        关机 = 0,
        [LocalDescription(ResourceKey = "IduRunModeHydraulic_2")]
        制冷 = 2,
        [LocalDescription(ResourceKey = "IduRunModeHydraulic_3")]
        制热 = 3,
        [LocalDescription(ResourceKey = "IduRunModeHydraulic_4")]
        强制制冷 = 4,
        [LocalDescription(ResourceKey = "IduRunModeHydraulic_5")]
        制热水 = 5,
        [LocalDescription(ResourceKey = "IduRunModeHydraulic_6")]
        采暖 = 6
    }
}
