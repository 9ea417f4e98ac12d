using util;

namespace model
{
    /// <summary>
    /// 内机mode设置
    /// </summary>
    public enum IduModeEnum
    {
        /// <summary>
        /// 常规内机
        /// </summary>
        [LocalDescription(ResourceKey = "IduMode_0")]
        普通内机 = 0,
        /// <summary>
        /// 风盘
        /// </summary>
        [LocalDescription(ResourceKey = "IduMode_1")]
        风盘 = 1,
        /// <summary>
        /// 一拖一
        /// </summary>
        [LocalDescription(ResourceKey = "IduMode_2")]
        一拖一机型 = 2,
        /// <summary>
        /// 扩展阀M1/S
        /// </summary>
        [LocalDescription(ResourceKey = "IduMode_3")]
        EXVMS = 3,
        /// <summary>
        /// 电磁阀M1/S
        /// </summary>
        [LocalDescription(ResourceKey = "IduMode_4")]
        电磁阀MS = 4,
        /// <summary>
        /// 冷媒截断装置
        /// </summary>
        [LocalDescription(ResourceKey = "IduMode_5")]
        冷媒截断装置 = 5
    }
}
