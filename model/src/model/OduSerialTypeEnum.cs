/*
 * Product-series codes 0 through 10 with no gaps, each tagged with the resource key OduSerialType_
 * plus its value. Any integer from 0 to 10 therefore casts to a named member that has a key.
 */
using util;

namespace model
{
    public enum OduSerialTypeEnum
    {
        [LocalDescription(ResourceKey = "OduSerialType_0")]
        基准版 = 0,
        [LocalDescription(ResourceKey = "OduSerialType_1")]
        多联王 = 1,
        [LocalDescription(ResourceKey = "OduSerialType_2")]
        印度版本 = 2,
        [LocalDescription(ResourceKey = "OduSerialType_3")]
        欧盟版 = 3,
        [LocalDescription(ResourceKey = "OduSerialType_4")]
        Pro系列 = 4,
        [LocalDescription(ResourceKey = "OduSerialType_5")]
        一拖N套机 = 5,
        [LocalDescription(ResourceKey = "OduSerialType_6")]
        韩国 = 6,
        [LocalDescription(ResourceKey = "OduSerialType_7")]
        欧盟高能效 = 7,
        [LocalDescription(ResourceKey = "OduSerialType_8")]
        科威特版本 = 8,
        [LocalDescription(ResourceKey = "OduSerialType_9")]
        新加坡 = 9,
        /// <summary>
        /// 10 is the highest value. Anything above it has no name and no key.
        /// </summary>
        [LocalDescription(ResourceKey = "OduSerialType_10")]
        旧改新生 = 10,
    }
}
