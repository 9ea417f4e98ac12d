/*
 * Fan models by airflow direction and volume. 0 and 1 are two-way at 250 and 350; 2 and 3 are
 * one-way at 150 to 200 and 250 to 300.
 */
using util;

namespace model.enums.v6
{
    public enum FullHeatFanTypeEnum
    {
        [LocalDescription(ResourceKey = "FullHeatFanType_0")]
        双向气流250风量机型 = 0,
        [LocalDescription(ResourceKey = "FullHeatFanType_1")]
        双向气流350风量机型 = 1,
        [LocalDescription(ResourceKey = "FullHeatFanType_2")]
        单向气流150_200风量机型 = 2,
        [LocalDescription(ResourceKey = "FullHeatFanType_3")]
        单向气流250_300风量机型 = 3,
    }
}
