using util;

namespace backend.enums
{
    /// <summary>
    /// Values skip 3 to 5; casting those numbers yields a value with no member or description. Each
    /// resource key suffix equals the member's value.
    /// </summary>
    public enum PowerOffStateEnum
    {
        /// <summary>
        /// 无掉电
        /// </summary>
        [LocalDescription(ResourceKey = "PowerOffStateEnum_0")]
        无掉电 = 0,

        /// <summary>
        /// EXV需要动作
        /// </summary>
        [LocalDescription(ResourceKey = "PowerOffStateEnum_1")]
        EXV需要动作 = 1,

        /// <summary>
        /// 掉电关阀EXV动作中
        /// </summary>
        [LocalDescription(ResourceKey = "PowerOffStateEnum_2")]
        掉电关阀EXV动作中 = 2,

        /// <summary>
        /// 电源不足
        /// </summary>
        [LocalDescription(ResourceKey = "PowerOffStateEnum_6")]
        电源不足 = 6,

        /// <summary>
        /// 掉电关阀完成
        /// </summary>
        [LocalDescription(ResourceKey = "PowerOffStateEnum_7")]
        掉电关阀完成 = 7,
    }
}
