/*
 * Pressure modes: 0 positive, 1 negative, 2 balanced and 3 keep unchanged. Each is keyed
 * PressureMode_ plus its value.
 */
using util;

namespace model
{
    public enum PressureModeEnum
    {
        [LocalDescription(ResourceKey = "PressureMode_0")]
        正压 = 0,
        [LocalDescription(ResourceKey = "PressureMode_1")]
        负压 = 1,
        [LocalDescription(ResourceKey = "PressureMode_2")]
        平衡模式 = 2,
        [LocalDescription(ResourceKey = "PressureMode_3")]
        维持不变 = 3,
    }
}
