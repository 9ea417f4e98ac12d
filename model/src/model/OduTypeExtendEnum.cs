/*
 * One-to-N pairing counts, each keyed OduTypeExtend_ plus its value. The value equals N, so 一拖三 is
 * 3.
 */
using util;

namespace model
{
    public enum OduTypeExtendEnum
    {
        /// <summary>
        /// 0 marks the setting as invalid, not a count of zero.
        /// </summary>
        [LocalDescription(ResourceKey = "OduTypeExtend_0")]
        无效 = 0,
        [LocalDescription(ResourceKey = "OduTypeExtend_1")]
        一拖一 = 1,
        [LocalDescription(ResourceKey = "OduTypeExtend_2")]
        一拖二 = 2,
        [LocalDescription(ResourceKey = "OduTypeExtend_3")]
        一拖三 = 3,
        [LocalDescription(ResourceKey = "OduTypeExtend_4")]
        一拖四 = 4,
        [LocalDescription(ResourceKey = "OduTypeExtend_5")]
        一拖五 = 5,
        [LocalDescription(ResourceKey = "OduTypeExtend_6")]
        一拖六 = 6,
        [LocalDescription(ResourceKey = "OduTypeExtend_7")]
        一拖七 = 7,
        [LocalDescription(ResourceKey = "OduTypeExtend_8")]
        一拖八 = 8,
    }
}
