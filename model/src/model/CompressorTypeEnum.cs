using util;

namespace model
{
    /// <summary>
    /// 压缩机类型
    /// </summary>
   public enum CompressorTypeEnum
    {
        /// <summary>
        /// 涡旋
        /// </summary>
        [LocalDescription(ResourceKey = "CompressorType_0")]
        涡旋 = 0,
        /// <summary>
        /// 转子
        /// </summary>
        [LocalDescription(ResourceKey = "CompressorType_1")]
        转子 = 1,

    }
}
