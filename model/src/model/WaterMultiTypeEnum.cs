/*
 * Water-source flag: 0 means not water-source and 1 means water-source.
 */
using util;

namespace model
{
    public enum WaterMultiTypeEnum
    {
        [LocalDescription(ResourceKey = "WaterMultiType_0")]
        非水源多联 = 0,
        [LocalDescription(ResourceKey = "WaterMultiType_1")]
        水源多联 = 1,
    }
}
