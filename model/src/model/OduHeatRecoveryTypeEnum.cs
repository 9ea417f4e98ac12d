/*
 * Heat-recovery type: 0 is normal-temperature and 1 is low-temperature.
 */
using util;

namespace model
{
    public enum OduHeatRecoveryTypeEnum
    {
        [LocalDescription(ResourceKey = "OduHeatRecoveryType_0")]
        常温型 = 0,
        [LocalDescription(ResourceKey = "OduHeatRecoveryType_1")]
        低温型 = 1,
    }
}
