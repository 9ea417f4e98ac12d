/*
 * Expansion-valve control method: 0 uses the T2B average and 1 uses PI control.
 */
using util;

namespace model.enums.v6
{
    public enum ExpansionValveRegulationEnum
    {
        [LocalDescription(ResourceKey = "ExpansionValveRegulation_0")]
        T2B平均 = 0,
        [LocalDescription(ResourceKey = "ExpansionValveRegulation_1")]
        PI控制 = 1,
    }
}
