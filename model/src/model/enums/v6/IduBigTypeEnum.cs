/*
 * Two main types, 0 and 1, each keyed IduBigType_ plus its value.
 */
using util;

namespace model.enums.v6
{
    public enum IduBigTypeEnum
    {
        [LocalDescription(ResourceKey = "IduBigType_0")]
        V6内机 = 0,
        [LocalDescription(ResourceKey = "IduBigType_1")]
        lennox二代 = 1
    }
}
