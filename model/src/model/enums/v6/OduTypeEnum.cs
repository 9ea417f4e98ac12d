/*
 * Lists unit type codes, each tagged with a localized-text resource key; values are sparse, with 4
 * and 6 through 30 left undefined.
 */
using util;

namespace model.enums.v6
{
    /// <summary>
    /// 机组类型
    /// </summary>
    public enum OduTypeEnum
    {
        [LocalDescription(ResourceKey = "V6_OduType_0")] //外销小多联
        外销小多联 = 0,
        [LocalDescription(ResourceKey = "V6_OduType_1")]
        大多联 = 1,
        [LocalDescription(ResourceKey = "V6_OduType_2")]
        MyHome小多联 = 2,
        [LocalDescription(ResourceKey = "V6_OduType_3")]
        三管制小多联 = 3,
        [LocalDescription(ResourceKey = "V6_OduType_5")]
        十匹一拖一_十匹一拖二 = 5, // 10匹一拖一/10匹一拖二
        /// <summary>
        /// Uses 31, far from the other codes; casting an unlisted number gives an unnamed value.
        /// </summary>
        [LocalDescription(ResourceKey = "V6_OduType_31")]
        老外机 = 31, // 老外机
    }
}
