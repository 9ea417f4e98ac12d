/*
 * Defrost modes 0, 1 and 3, each keyed Defrosting_ plus its value. Value 2 has no member.
 */
using util;

namespace model.enums.v6
{
    public enum DefrostingEnum
    {
        [LocalDescription(ResourceKey = "Defrosting_0")]
        正常化霜 = 0,
        [LocalDescription(ResourceKey = "Defrosting_1")]
        轮换化霜1 = 1,
        [LocalDescription(ResourceKey = "Defrosting_3")]
        轮换化霜3 = 3,
    }
}
