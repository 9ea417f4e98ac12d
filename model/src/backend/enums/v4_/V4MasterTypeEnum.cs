using util;

namespace backend.enums.v4_
{
    /// <summary>
    /// 主机类型
    /// </summary>
    public enum V4MasterTypeEnum
    {
        /// <summary>
        /// 定频主机
        /// </summary>
        [LocalDescription(ResourceKey = "V4MasterType_0")]
        定频 = 0,
        /// <summary>
        /// 变频主机
        /// </summary>
        [LocalDescription(ResourceKey = "V4MasterType_1")]
        变频,
        /// <summary>
        /// 数码
        /// </summary>
        [LocalDescription(ResourceKey = "V4MasterType_10")]
        数码 = 10,

        /// <summary>
        /// 水机
        /// </summary>
        [LocalDescription(ResourceKey = "V4MasterType_11")]
        水机,
    }
}
