using util;

namespace model.enums.v6
{
    /// <summary>
    /// 机组模式
    /// </summary>
    public enum ModeTypeEnum
    {
        /// <summary>
        /// 无特殊模式
        /// </summary>
        [LocalDescription(ResourceKey = "ModeType_0")]
        无特殊模式 = 0,
        /// <summary>
        /// 自检
        /// </summary>
        [LocalDescription(ResourceKey = "ModeType_1")]
        自检 = 1,
        /// <summary>
        /// 测试模式
        /// </summary>
        [LocalDescription(ResourceKey = "ModeType_2")]
        测试模式 = 2,
    }
}
