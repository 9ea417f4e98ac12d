using util;

namespace model
{
    /// <summary>
    /// 压机启动信号
    /// </summary>
    public enum CompressStartSignalEnum
    {
        /// <summary>
        /// 普通启动
        /// </summary>
        [LocalDescription(ResourceKey = "CompressStartSignal_0")]
        普通启动 = 0,

        /// <summary>
        /// 快速启动
        /// </summary>
        [LocalDescription(ResourceKey = "CompressStartSignal_1")]
        快速启动,

        /// <summary>
        /// 冻机启动
        /// </summary>
        [LocalDescription(ResourceKey = "CompressStartSignal_2")]
        冻机启动,

        /// <summary>
        /// 高温启动
        /// </summary>
        [LocalDescription(ResourceKey = "CompressStartSignal_3")]
        高温启动,

        /// <summary>
        /// PI运转
        /// </summary>
        [LocalDescription(ResourceKey = "CompressStartSignal_7")]
        PI运转 = 7,
    }
}
