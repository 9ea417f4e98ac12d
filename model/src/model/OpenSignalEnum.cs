using util;

namespace model
{
    /// <summary>
    /// 强制开关机命令的取值范围。
    /// </summary>
    public enum OpenSignalEnum
    {
        /// <summary>
        /// 无控制
        /// </summary>
        [LocalDescription(ResourceKey = "OpenSignal_0")]
        无控制 = 0,
        /// <summary>
        /// 强制开机
        /// </summary>
        [LocalDescription(ResourceKey = "OpenSignal_1")]
        强制开机 = 1,
        /// <summary>
        /// 强制关机
        /// </summary>
        [LocalDescription(ResourceKey = "OpenSignal_2")]
        强制关机 = 2,
    }
}
