/*
 * Indoor device power-down states, each localized by a resource key whose suffix equals its value.
 * Values jump from 2 to 6, so 3 to 5 have no member.
 */
using util;

namespace model
{
    /// <summary>
    /// PowerOffStateEnum uses the same numbers 0, 1, 2, 6 and 7 with matching names, but it has its
    /// own resource keys.
    /// </summary>
    public enum IndoorDevicePowerDownTypeEnum
    {
        /// <summary>
        /// 内机无掉电
        /// </summary>
        [LocalDescription(ResourceKey = "IndoorDevicePowerDownType_0")]
        内机无掉电 = 0,

        /// <summary>
        /// 内机EXV需要动作（掉电开启）
        /// </summary>
        [LocalDescription(ResourceKey = "IndoorDevicePowerDownType_1")]
        内机EXV需要动作 = 1,

        /// <summary>
        /// 掉电关阀EXV动作中（掉电开启）
        /// </summary>
        [LocalDescription(ResourceKey = "IndoorDevicePowerDownType_2")]
        掉电关阀EXV动作中 = 2,

        /// <summary>
        /// 内机电源不足
        /// </summary>
        [LocalDescription(ResourceKey = "IndoorDevicePowerDownType_6")]
        内机电源不足 = 6,

        /// <summary>
        /// 内机掉电关阀完成
        /// </summary>
        [LocalDescription(ResourceKey = "IndoorDevicePowerDownType_7")]
        内机掉电关阀完成 = 7,
    }
}
