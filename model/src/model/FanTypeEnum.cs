using util;

namespace model
{
    /// <summary>
    /// 风机电源类型
    /// </summary>
  public enum FanTypeEnum
    {
        /// <summary>
        /// 交流
        /// </summary>
        [LocalDescription(ResourceKey = "FanType_0")]
        交流 = 0,
        /// <summary>
        /// 直流
        /// </summary>
        [LocalDescription(ResourceKey = "FanType_1")]
        直流 = 1
    }
}
