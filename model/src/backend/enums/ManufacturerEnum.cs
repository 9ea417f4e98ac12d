/*
 * Manufacturers carry explicit codes 3031 to 3039, each with localized display text keyed
 * Manufacturer_0 to Manufacturer_8.
 */
using util;

namespace backend.enums
{
    /// <summary>
    /// Key suffixes start at 0 while values start at 3031, so the key index is the value minus
    /// 3031; for example, 3034 uses Manufacturer_3.
    /// </summary>
    public enum ManufacturerEnum {
        [LocalDescription(ResourceKey = "Manufacturer_0")]
        盛思锐 = 3031,
        [LocalDescription(ResourceKey = "Manufacturer_1")]
        四方 = 3032,
        [LocalDescription(ResourceKey = "Manufacturer_2")]
        森萨塔 = 3033,
        [LocalDescription(ResourceKey = "Manufacturer_3")]
        三花 = 3034,
        [LocalDescription(ResourceKey = "Manufacturer_4")]
        华工高理 = 3035,
        [LocalDescription(ResourceKey = "Manufacturer_5")]
        玮盛 = 3036,
        [LocalDescription(ResourceKey = "Manufacturer_6")]
        美的 = 3037,
        [LocalDescription(ResourceKey = "Manufacturer_7")]
        博思发 = 3038,
        [LocalDescription(ResourceKey = "Manufacturer_8")]
        安培龙 = 3039
    }
}
