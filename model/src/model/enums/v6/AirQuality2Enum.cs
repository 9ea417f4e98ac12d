/*
 * Grades run from best at 0, with 3 meaning invalid. AirQualityEnum puts invalid at 0 instead, so
 * the two enums' values are not interchangeable.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 空气等级
    /// </summary>
    public enum AirQuality2Enum
    {
        [LocalDescription(ResourceKey = "AirQuality2_0")]
        优 = 0,
        [LocalDescription(ResourceKey = "AirQuality2_1")]
        良 = 1,
        [LocalDescription(ResourceKey = "AirQuality2_2")]
        差 = 2,
        [LocalDescription(ResourceKey = "AirQuality2_3")]
        无效 = 3
    }
}
