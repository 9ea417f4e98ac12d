/*
 * Device-type codes, each tagged with the resource key OduType_ plus its value. Values 0 to 10 run
 * without gaps; then 128, 129 and 200 stand alone.
 */
using util;

namespace model
{
    /// <summary>
    /// 设备类型设置
    /// </summary>
    public enum OduTypeEnum
    {
        [LocalDescription(ResourceKey = "OduType_0")]
        多联外机 = 0,
        [LocalDescription(ResourceKey = "OduType_1")]
        多联内机 = 1,
        [LocalDescription(ResourceKey = "OduType_2")]
        商用热水 = 2,
        [LocalDescription(ResourceKey = "OduType_3")]
        模块机 = 3,
        [LocalDescription(ResourceKey = "OduType_4")]
        烈焰 = 4,
        [LocalDescription(ResourceKey = "OduType_5")]
        MS_冷媒截断装置 = 5,
        [LocalDescription(ResourceKey = "OduType_6")]
        风盘 = 6,
        [LocalDescription(ResourceKey = "OduType_7")]
        两联供外机 = 7,
        [LocalDescription(ResourceKey = "OduType_8")]
        V8多联机外机 = 8,
        [LocalDescription(ResourceKey = "OduType_9")]
        V9多联机外机 = 9,
        [LocalDescription(ResourceKey = "OduType_10")]
        V8开利大多联外机 = 10,
        /// <summary>
        /// 128 and 129 are the forced-protocol variants in both directions, V8 running V6 and V6
        /// running V8. They sit well above the contiguous block.
        /// </summary>
        [LocalDescription(ResourceKey = "OduType_128")]
        V8多联外机强制跑V6协议 = 128,
        [LocalDescription(ResourceKey = "OduType_129")]
        V6多联外机强制跑V8协议 = 129,
        [LocalDescription(ResourceKey = "OduType_200")]
        轻商屋顶机 = 200,
    }
}
