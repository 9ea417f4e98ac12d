/*
 * 0 is invalid and 1 to 3 grade from good to poor. AirQuality2Enum reverses this placement, with 优
 * at 0 and 无效 at 3.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 空气等级
    /// </summary>
    public enum AirQualityEnum
    {
        [LocalDescription(ResourceKey = "AirQuality_0")]
        无效 = 0,
        [LocalDescription(ResourceKey = "AirQuality_1")]
        优 = 1,
        [LocalDescription(ResourceKey = "AirQuality_2")]
        良 = 2,
        [LocalDescription(ResourceKey = "AirQuality_3")]
        差 = 3,
    }
}
