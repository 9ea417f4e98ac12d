/*
 * Software platforms with explicit values 0 and 1, each shown through a localized resource key.
 */
using util;

namespace backend.enums
{
    /// <summary>
    /// 电控平台
    /// </summary>
    public enum SoftwarePlatformEnum
    {
        [LocalDescription(ResourceKey = "SoftwarePlatform_0")]
        基准 = 0,
        [LocalDescription(ResourceKey = "SoftwarePlatform_1")]
        msp = 1
    }
}
