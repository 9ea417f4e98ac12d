/*
 * Two multi-split system kinds, 0 and 1, each with a localized resource key.
 */
using util;

namespace model
{
    public enum MultiTypeEnum
    {
        [LocalDescription(ResourceKey = "MultiType_0")]
        大多联 = 0,
        [LocalDescription(ResourceKey = "MultiType_1")]
        小多联 = 1,
    }
}
