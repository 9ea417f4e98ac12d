using util;

namespace model
{
    /// <summary>
    /// 机组送风方式
    /// </summary>
    public enum DeviceWindTypeEnum
    {


        /// <summary>
        /// 顶出风
        /// </summary>
        [LocalDescription(ResourceKey = "DeviceWindType_0")]
        顶出风 = 0,

        /// <summary>
        /// 侧出风
        /// </summary>
        [LocalDescription(ResourceKey = "DeviceWindType_1")]
        侧出风 = 1

    }
}
