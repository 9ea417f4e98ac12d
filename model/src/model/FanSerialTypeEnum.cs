using util;

namespace model
{
    /// <summary>
    /// 风机机种类型
    /// </summary>
    public enum FanSerialTypeEnum
    {
        /// <summary>
        /// 常规版
        /// </summary>
        [LocalDescription(ResourceKey = "FanSerialType_0")]
        常规版 = 0,
        /// <summary>
        /// 高静压版
        /// </summary>
        [LocalDescription(ResourceKey = "FanSerialType_1")]
        高静压版 = 1,
        /// <summary>
        /// 反转常规版
        /// </summary>
        [LocalDescription(ResourceKey = "FanSerialType_2")]
        反转常规版 = 2,
        /// <summary>
        /// 反转高静压版
        /// </summary>
        [LocalDescription(ResourceKey = "FanSerialType_3")]
        反转高静压版 = 3,

    }
}
