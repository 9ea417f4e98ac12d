using util;

namespace backend.enums.v4_
{
    /// <summary>
    /// 交流电相位枚举
    /// </summary>
    public enum AlternatingCurrentEnum
    {
        /// <summary>
        /// 单相
        /// </summary>
        [LocalDescription(ResourceKey = "AlternatingCurrent_0")]
        单相 = 0,

        /// <summary>
        /// 三相
        /// </summary>
        [LocalDescription(ResourceKey = "AlternatingCurrent_1")]
        三相
    }
}
